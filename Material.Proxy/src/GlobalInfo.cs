/*
 * Keeps the application's shared settings in static fields: resource subfolder paths, version,
 * resolution, project root, the current user's login data, service URL templates and a table of
 * goods ids. Load picks where the values come from by the "owner" entry. With "game_main" it
 * starts from embedded resource defaults, then overlays them with a per-user config file and an
 * optional URL template file in the working directory. With "maingame" the values are taken from
 * the passed parameters. Save writes the current state back as base64 XML wrapped in a second
 * base64 layer, with the password protected by DPAPI.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml;

using Material.Data;

namespace Material.Proxy
{
    /// <summary>
    /// Every member is static, so all callers share one copy of this state; the properties return
    /// null until Load or a setter fills them.
    /// </summary>
    public class GlobalInfo
    {
        #region 资源路径
        /// <summary>
        /// Each path begins with a backslash so it can be appended straight to
        /// ProjectRootDirectory, e.g. root "D:\Game" plus AUDIO_BGM gives "D:\Game\Audio\BGM".
        /// </summary>
        public const string AUDIO = "\\Audio";

        public const string AUDIO_BGM = AUDIO + "\\BGM";

        public const string AUDIO_SE = AUDIO + "\\SE";

        public const string AUDIO_VOICE = AUDIO + "\\Voice";

        public const string GRAPHICS = "\\Graphics";

        public const string GRAPHICS_BACKGROUND = GRAPHICS + "\\Background";

        public const string GRAPHICS_FACE = GRAPHICS + "\\Face";

        public const string GRAPHICS_HALF = GRAPHICS + "\\Half";

        public const string GRAPHICS_MOOD = GRAPHICS + "\\Mood";

        public const string GRAPHICS_UI = GRAPHICS + "\\UI";
        #endregion

        #region 数据声明
        private static string _version = null;

        private static string _resolution = null;

        private static string _projectRootDirectory = null;

        /// <summary>
        /// Filled by Load from the goods record file, or with an empty table when that file does
        /// not exist.
        /// </summary>
        private static Hashtable _historyGoodsGidsTable = null;

        private static bool _isUserExist = false;

        private static bool _isIndependent = false;

        private static bool _isFirstLoading = false;

        private static UserInfo _currentUserInfo = null;

        private static string _urlTemplateFileName = null;

        private static string _appBaseUrl = null;

        private static UrlInfo _appUrlInfo = null;

        /// <summary>
        /// The template DOM and its root exist only while InitConfigOfURL runs; GetUrlTemplateValue
        /// reads the root, and both are cleared afterwards.
        /// </summary>
        private static XmlDocument _xmlUrlTemplate = null;

        private static XmlElement _xmlUrlTemplateRootElement = null;

        private static string _configPath = null;

        private static string _configFileName = null;

        private static string _configContent = null;

        /// <summary>
        /// Same pattern for the user config: InitConfigOfUser sets these before calling
        /// GetConfigValue and clears them at the end.
        /// </summary>
        private static XmlDocument _xmlConfig = null;

        private static XmlElement _xmlConfigRootElement = null;

        /// <summary>
        /// Stays open between calls. InitConfigData leaves a read-only handle, and every
        /// WriteConfig replaces it with a read-write handle that stays open after the write.
        /// </summary>
        private static Stream _configFileStream = null;
        #endregion

        #region 全局方法
        /// <summary>
        /// Indexing paramList throws KeyNotFoundException if "owner" is missing, and in the
        /// "maingame" branch if any key it reads is missing. An owner matching neither branch
        /// leaves every field unchanged except the history table.
        /// </summary>
        public static void Load(IDictionary<string, string> paramList)
        {
            if (paramList["owner"] == "game_main")
            {
                // Order matters: InitConfigData resets defaults and fills _configContent and
                // _urlTemplateFileName, InitConfigOfUser parses that content, and InitConfigOfURL
                // then overrides the URLs when a template file was found.
                InitConfigData();

                InitConfigOfUser();

                InitConfigOfURL();
            }

            if (paramList["owner"] == "maingame")
            {
                // Called first so AppUrlInfo is non-null and holds the resource defaults; the base
                // URL it sets is then replaced by the "URL" parameter.
                CreateUrlInfo();

                _version = paramList["project_version"];
                _resolution = paramList["Resolution"];
                _projectRootDirectory = paramList["ResourceManager_Root"];

                AppBaseUrl = paramList["URL"];

                // IsFirstLoading true with IsIndependent false marks this launch mode; the
                // "game_main" path, through CreateUserInfo, sets the opposite pair.
                _isUserExist = false;
                _isIndependent = false;
                _isFirstLoading = true;
                _currentUserInfo = new UserInfo();
                // UserName and Password arrive base64-encoded and are decoded here; UID and
                // SessionID are stored exactly as given.
                _currentUserInfo.UserName = UiFunctions.GetBase64ToString(paramList["UserName"]);
                _currentUserInfo.Password = UiFunctions.GetBase64ToString(paramList["Password"]);
                _currentUserInfo.UID = paramList["UID"];
                _currentUserInfo.SessionID = paramList["SessionID"];
                _currentUserInfo.FaceFullPath = "";
                _currentUserInfo.IsRemember = false;
                _currentUserInfo.IsAuto = false;
            }

            // Runs for every owner, so after Load HistoryGoodsGidsTable is a table read from the
            // file or a new empty one.
            if (File.Exists(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\SE.materialGirl.goodsrecord"))
            {
                _historyGoodsGidsTable = UiFunctions.GetHashtableFromFile(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\SE.materialGirl.goodsrecord");
            }
            else
            {
                _historyGoodsGidsTable = new Hashtable();
            }
        }

        /// <summary>
        /// WriteConfig uses _configFileName, which only InitConfigData assigns, so saving needs an
        /// earlier Load with owner "game_main".
        /// </summary>
        public static void Save()
        {
            WriteConfig();
        }

        /// <summary>
        /// Returns without creating anything when no root is set. Otherwise it creates the root and
        /// then each audio and graphics subfolder, skipping any that already exist.
        /// </summary>
        public static void BuildProjectDirectory()
        {
            if (string.IsNullOrEmpty(_projectRootDirectory)) return;

            if (!Directory.Exists(_projectRootDirectory)) { Directory.CreateDirectory(_projectRootDirectory); }

            if (!Directory.Exists(_projectRootDirectory + AUDIO)) { Directory.CreateDirectory(_projectRootDirectory + AUDIO); }
            if (!Directory.Exists(_projectRootDirectory + AUDIO_BGM)) { Directory.CreateDirectory(_projectRootDirectory + AUDIO_BGM); }
            if (!Directory.Exists(_projectRootDirectory + AUDIO_SE)) { Directory.CreateDirectory(_projectRootDirectory + AUDIO_SE); }
            if (!Directory.Exists(_projectRootDirectory + AUDIO_VOICE)) { Directory.CreateDirectory(_projectRootDirectory + AUDIO_VOICE); }

            if (!Directory.Exists(_projectRootDirectory + GRAPHICS)) { Directory.CreateDirectory(_projectRootDirectory + GRAPHICS); }
            if (!Directory.Exists(_projectRootDirectory + GRAPHICS_BACKGROUND)) { Directory.CreateDirectory(_projectRootDirectory + GRAPHICS_BACKGROUND); }
            if (!Directory.Exists(_projectRootDirectory + GRAPHICS_FACE)) { Directory.CreateDirectory(_projectRootDirectory + GRAPHICS_FACE); }
            if (!Directory.Exists(_projectRootDirectory + GRAPHICS_HALF)) { Directory.CreateDirectory(_projectRootDirectory + GRAPHICS_HALF); }
            if (!Directory.Exists(_projectRootDirectory + GRAPHICS_MOOD)) { Directory.CreateDirectory(_projectRootDirectory + GRAPHICS_MOOD); }
            if (!Directory.Exists(_projectRootDirectory + GRAPHICS_UI)) { Directory.CreateDirectory(_projectRootDirectory + GRAPHICS_UI); }
        }
        #endregion

        #region 私有方法
        /// <summary>
        /// Resets every field to its default before reading the file. The defaults survive only
        /// when the file content is empty, because InitConfigOfUser turns any missing entry into an
        /// empty string.
        /// </summary>
        private static void InitConfigData()
        {
            CreateUserInfo();
            CreateUrlInfo();

            // The path and file name are worked out only once, so a later Load reuses them.
            if (string.IsNullOrEmpty(_configPath))
            {
                _configPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "//materialGirl";
            }

            if (string.IsNullOrEmpty(_configFileName))
            {
                _configFileName = _configPath + "//material.config";
            }

            if (!Directory.Exists(_configPath))
            {
                Directory.CreateDirectory(_configPath);
            }

            // First run: the new handle from File.Create is closed at once by WriteConfig, which
            // writes the defaults. Because _configContent stays empty, InitConfigOfUser skips
            // parsing.
            if (!File.Exists(_configFileName))
            {
                _configFileStream = File.Create(_configFileName);
                _configContent = string.Empty;
                WriteConfig();
            }
            else
            {
                // The read-only handle is kept in _configFileStream, and ReadConfig reads from it
                // straight away.
                _configFileStream = File.Open(_configFileName, FileMode.Open, FileAccess.Read);
                _configContent = ReadConfig();
            }

            // An empty name, when the template file is absent, makes InitConfigOfURL do nothing.
            _urlTemplateFileName = GetUrlTemplateFile();
        }

        private static void InitConfigOfURL()
        {
            if (!string.IsNullOrEmpty(_urlTemplateFileName))
            {
                _xmlUrlTemplate = new XmlDocument();
                // A null XmlResolver stops the loader from fetching external DTDs or entities
                // referenced by the file.
                _xmlUrlTemplate.XmlResolver = null;
                _xmlUrlTemplate.Load(_urlTemplateFileName);
                _xmlUrlTemplateRootElement = _xmlUrlTemplate.DocumentElement;

                // An entry missing from the template yields an empty string, not the resource
                // default. Commas become '&', so "a=1,b=2" turns into "a=1&b=2"; this lets the
                // file store query strings without escaping & in the attribute.
                _appBaseUrl = GetUrlTemplateValue("URL");
                _appUrlInfo.Category1 = GetUrlTemplateValue("Category1").Replace(',', '&');
                _appUrlInfo.Category2 = GetUrlTemplateValue("Category2").Replace(',', '&');
                _appUrlInfo.GoodsByCID = GetUrlTemplateValue("GoodsByCID").Replace(',', '&');
                _appUrlInfo.GoodsCountByCID = GetUrlTemplateValue("GoodsCountByCID").Replace(',', '&');
                _appUrlInfo.GoodsCategoryID = GetUrlTemplateValue("GoodsCategoryID").Replace(',', '&');
                _appUrlInfo.SearchGoodsCount = GetUrlTemplateValue("SearchGoodsCount").Replace(',', '&');
                _appUrlInfo.SearchGoodsList = GetUrlTemplateValue("SearchGoodsList").Replace(',', '&');
                _appUrlInfo.GoodsInPage = GetUrlTemplateValue("GoodsInPage").Replace(',', '&');
                _appUrlInfo.GoodsByHistory = GetUrlTemplateValue("GoodsByHistory").Replace(',', '&');
                _appUrlInfo.GoodsByRelated = GetUrlTemplateValue("GoodsByRelated").Replace(',', '&');
                _appUrlInfo.GoodsByResource = GetUrlTemplateValue("GoodsByResource").Replace(',', '&');
                _appUrlInfo.UpdateResDownCount = GetUrlTemplateValue("UpdateResDownCount").Replace(',', '&');
                _appUrlInfo.SignIn = GetUrlTemplateValue("SignIn").Replace(',', '&');
                _appUrlInfo.UserFace = GetUrlTemplateValue("UserFace").Replace(',', '&');
                _appUrlInfo.MiniOss = GetUrlTemplateValue("MiniOss").Replace(',', '&');
                _appUrlInfo.DownloadGoods = GetUrlTemplateValue("DownloadGoods").Replace(',', '&');

                _xmlUrlTemplate = null;
                _xmlUrlTemplateRootElement = null;
            }
        }

        /// <summary>
        /// Parses only when raw content exists. _currentUserInfo is non-null at this point because
        /// InitConfigData has already run CreateUserInfo.
        /// </summary>
        private static void InitConfigOfUser()
        {
            if (!string.IsNullOrEmpty(_configContent))
            {
                _xmlConfig = new XmlDocument();
                _xmlConfig.XmlResolver = null;
                // LoadXml throws XmlException when the decoded text is not well-formed XML, and
                // nothing here catches it.
                _xmlConfig.LoadXml(_configContent);
                _xmlConfigRootElement = _xmlConfig.DocumentElement;

                // Each value is a base64 attribute, and invalid base64 makes GetContentFromBase64
                // throw FormatException.
                _version = GetContentFromBase64(GetConfigValue("version"));
                _resolution = GetContentFromBase64(GetConfigValue("Resolution"));
                _projectRootDirectory = GetContentFromBase64(GetConfigValue("ProjectRootDirectory"));

                // Only the exact text "true" counts as true; any other value, including an empty
                // or missing one, reads as false.
                _isUserExist = GetContentFromBase64(GetConfigValue("userInfo/IsUserExist")) == "true";
                _currentUserInfo.UserName = GetContentFromBase64(GetConfigValue("userInfo/UserName"));
                // The password goes through the protected reader, which also accepts the older
                // plain base64 form.
                _currentUserInfo.Password = GetContentFromProtected(GetConfigValue("userInfo/Password"));
                _currentUserInfo.UID = GetContentFromBase64(GetConfigValue("userInfo/UID"));
                _currentUserInfo.SessionID = GetContentFromBase64(GetConfigValue("userInfo/SessionID"));
                _currentUserInfo.FaceFullPath = GetContentFromBase64(GetConfigValue("userInfo/FaceFullPath"));
                _currentUserInfo.IsRemember = GetContentFromBase64(GetConfigValue("userInfo/IsRemember")) == "true";
                _currentUserInfo.IsAuto = GetContentFromBase64(GetConfigValue("userInfo/IsAuto")) == "true";

                _xmlConfigRootElement = null;
                _xmlConfig = null;
            }
        }

        /// <summary>
        /// Reuses an existing UrlInfo instance, so any code holding the AppUrlInfo reference sees
        /// the refreshed values.
        /// </summary>
        private static void CreateUrlInfo()
        {
            _appBaseUrl = Properties.Resources.BaseUrl;

            if (_appUrlInfo == null)
            {
                _appUrlInfo = new UrlInfo();
            }
            _appUrlInfo.Category1 = Properties.Resources.Category1;
            _appUrlInfo.Category2 = Properties.Resources.Category2;
            _appUrlInfo.GoodsByCID = Properties.Resources.GoodsByCID;
            _appUrlInfo.GoodsCountByCID = Properties.Resources.GoodsCountByCID;
            _appUrlInfo.GoodsCategoryID = Properties.Resources.GoodsCategoryID;
            _appUrlInfo.SearchGoodsCount = Properties.Resources.SearchGoodsCount;
            _appUrlInfo.SearchGoodsList = Properties.Resources.SearchGoodsList;
            _appUrlInfo.GoodsInPage = Properties.Resources.GoodsInPage;
            _appUrlInfo.GoodsByHistory = Properties.Resources.GoodsByHistory;
            _appUrlInfo.GoodsByRelated = Properties.Resources.GoodsByRelated;
            _appUrlInfo.GoodsByResource = Properties.Resources.GoodsByResource;
            _appUrlInfo.UpdateResDownCount = Properties.Resources.UpdateResDownCount;
            _appUrlInfo.SignIn = Properties.Resources.SignIn;
            _appUrlInfo.UserFace = Properties.Resources.UserFace;
            _appUrlInfo.MiniOss = Properties.Resources.MiniOss;
            _appUrlInfo.DownloadGoods = Properties.Resources.DownloadGoods;
        }

        /// <summary>
        /// Resets the user fields on the existing UserInfo object rather than replacing it, and
        /// marks the session as independent.
        /// </summary>
        private static void CreateUserInfo()
        {
            _version = Properties.Resources.Version;
            _resolution = Properties.Resources.Resolution;
            _projectRootDirectory = string.Empty;

            _isUserExist = false;
            _isIndependent = true;
            _isFirstLoading = false;
            if (_currentUserInfo == null)
            {
                _currentUserInfo = new UserInfo();
            }
            _currentUserInfo.UserName = string.Empty;
            _currentUserInfo.Password = string.Empty;
            _currentUserInfo.UID = string.Empty;
            _currentUserInfo.SessionID = string.Empty;
            _currentUserInfo.FaceFullPath = string.Empty;
            _currentUserInfo.IsRemember = false;
            _currentUserInfo.IsAuto = false;
        }

        /// <summary>
        /// Null or empty input gives an empty string; otherwise standard base64 is decoded as
        /// UTF-8, so "YWJj" yields "abc".
        /// </summary>
        private static string GetContentFromBase64(string base64Content)
        {
            string result;

            if (string.IsNullOrEmpty(base64Content))
            {
                result = string.Empty;
            }
            else
            {
                byte[] base64Bytes = Convert.FromBase64String(base64Content);
                result = Encoding.UTF8.GetString(base64Bytes);
            }

            return result;
        }

        /// <summary>
        /// Inverse of GetContentFromBase64: "abc" becomes "YWJj", and null or empty input gives an
        /// empty string.
        /// </summary>
        private static string SetContentToBase64(string srcContent)
        {
            string result;

            if (string.IsNullOrEmpty(srcContent))
            {
                result = string.Empty;
            }
            else
            {
                byte[] srcContentBytes = Encoding.UTF8.GetBytes(srcContent);
                result = Convert.ToBase64String(srcContentBytes);
            }

            return result;
        }

        /// <summary>
        /// The password is kept encrypted for the current user (DPAPI), not in plain base64 that anyone can reverse.
        /// </summary>
        private static string SetContentToProtected(string srcContent)
        {
            string result;

            if (string.IsNullOrEmpty(srcContent))
            {
                result = string.Empty;
            }
            else
            {
                // With no extra entropy and CurrentUser scope, only the same Windows account can
                // unprotect the bytes. The result is base64 so it can sit in an XML attribute.
                byte[] protectedBytes = ProtectedData.Protect(Encoding.UTF8.GetBytes(srcContent), null, DataProtectionScope.CurrentUser);
                result = Convert.ToBase64String(protectedBytes);
            }

            return result;
        }

        /// <summary>
        /// A config written before the password was encrypted holds it in plain base64; that is still read.
        /// </summary>
        private static string GetContentFromProtected(string base64Content)
        {
            string result;

            // Plain base64 text that was never protected makes Unprotect throw
            // CryptographicException, which sends it to the plain decoder. A FormatException from
            // invalid base64 is not caught.
            try
            {
                result = string.IsNullOrEmpty(base64Content) ? string.Empty
                    : Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(base64Content), null, DataProtectionScope.CurrentUser));
            }
            catch (CryptographicException)
            {
                result = GetContentFromBase64(base64Content);
            }

            return result;
        }

        /// <summary>
        /// Reads through the public properties, so values set by callers are what get saved, and
        /// CurrentUserInfo must be non-null. Base64 output uses only letters, digits, '+', '/' and
        /// '=', so it can go inside the quoted attributes without escaping.
        /// </summary>
        private static void WriteConfig()
        {
            /*创建xml模板*/
            StringBuilder content = new StringBuilder();
            content.Append("<?xml version=\"1.0\" encoding=\"utf-8\" ?><root>");
            content.Append("<version xval=\"" + SetContentToBase64(GlobalInfo.Version) + "\"/>");
            content.Append("<Resolution xval=\"" + SetContentToBase64(GlobalInfo.Resolution) + "\"/>");
            content.Append("<ProjectRootDirectory xval=\"" + SetContentToBase64(GlobalInfo.ProjectRootDirectory) + "\"/>");
            content.Append("<userInfo><IsUserExist xval=\"" + SetContentToBase64(GlobalInfo.IsUserExist ? "true" : "false") + "\"/>");
            content.Append("<UserName xval=\"" + SetContentToBase64(GlobalInfo.CurrentUserInfo.UserName) + "\"/>");
            content.Append("<Password xval=\"" + SetContentToProtected(GlobalInfo.CurrentUserInfo.Password) + "\"/>");
            content.Append("<UID xval=\"" + SetContentToBase64(GlobalInfo.CurrentUserInfo.UID) + "\"/>");
            content.Append("<SessionID xval=\"" + SetContentToBase64(GlobalInfo.CurrentUserInfo.SessionID) + "\"/>");
            content.Append("<FaceFullPath xval=\"" + SetContentToBase64(GlobalInfo.CurrentUserInfo.FaceFullPath) + "\"/>");
            content.Append("<IsRemember xval=\"" + SetContentToBase64(GlobalInfo.CurrentUserInfo.IsRemember ? "true" : "false") + "\"/>");
            content.Append("<IsAuto xval=\"" + SetContentToBase64(GlobalInfo.CurrentUserInfo.IsAuto ? "true" : "false") + "\"/>");
            content.Append("</userInfo>");
            content.Append("</root>");
            // The whole document is base64-encoded again, so the file holds a single line of
            // base64. ReadConfig removes this outer layer, and the per-value layer is decoded
            // later.
            string configContent = SetContentToBase64(content.ToString());

            byte[] configBytes = Encoding.UTF8.GetBytes(configContent);

            // The earlier handle was opened with File.Open's default of no sharing, so reopening
            // the file for writing while it is still open would throw IOException.
            if (_configFileStream != null)
            {
                _configFileStream.Close();
                _configFileStream.Dispose();
            }
            // FileMode.Create truncates any existing content. The stream is flushed but left open
            // for the next WriteConfig.
            _configFileStream = File.Open(_configFileName, FileMode.Create, FileAccess.ReadWrite);
            _configFileStream.Write(configBytes, 0, configBytes.Length);
            _configFileStream.Flush();

            configBytes = null;
            configContent = null;
            content.Clear();
            content = null;
        }

        /// <summary>
        /// Reads the whole stream from the start and removes the outer base64 layer, giving the XML
        /// text; an empty file gives an empty string.
        /// </summary>
        private static string ReadConfig()
        {
            string result;

            byte[] configBytes = new byte[_configFileStream.Length];
            _configFileStream.Seek(0, SeekOrigin.Begin);
            _configFileStream.Read(configBytes, 0, configBytes.Length);
            result = Encoding.UTF8.GetString(configBytes);
            result = GetContentFromBase64(result);

            configBytes = null;

            return result;
        }

        /// <summary>
        /// The path is relative to the root element, so "userInfo/UserName" selects
        /// root/userInfo/UserName. A missing element or a missing xval attribute gives an empty
        /// string.
        /// </summary>
        private static string GetConfigValue(string xPath)
        {
            string result;

            XmlElement element = (XmlElement)_xmlConfigRootElement.SelectSingleNode(xPath);
            if (element != null && element.Attributes["xval"] != null)
            {
                result = element.Attributes["xval"].Value;
            }
            else
            {
                result = string.Empty;
            }
            element = null;

            return result;
        }

        private static string GetUrlTemplateFile()
        {
            // Looked up in the current working directory, so the result depends on where the
            // process was started.
            string urlTemplateFile = Environment.CurrentDirectory + "\\urlTemplate.Config";

            if (!File.Exists(urlTemplateFile))
            {
                urlTemplateFile = string.Empty;
            }

            return urlTemplateFile;
        }

        /// <summary>
        /// Same lookup as GetConfigValue but against the template root. It is valid only while
        /// InitConfigOfURL has _xmlUrlTemplateRootElement set.
        /// </summary>
        private static string GetUrlTemplateValue(string xPath)
        {
            string result;

            XmlElement element = (XmlElement)_xmlUrlTemplateRootElement.SelectSingleNode(xPath);
            if (element != null && element.Attributes["xval"] != null)
            {
                result = element.Attributes["xval"].Value;
            }
            else
            {
                result = string.Empty;
            }
            element = null;

            return result;
        }
        #endregion

        #region 属性数据
        /// <summary>
        /// Plain pass-through properties with no checks; values assigned here are what the next
        /// Save writes.
        /// </summary>
        public static string Version { get => _version; set => _version = value; }

        public static string Resolution { get => _resolution; set => _resolution = value; }

        public static string ProjectRootDirectory { get => _projectRootDirectory; set => _projectRootDirectory = value; }

        public static bool IsUserExist { get => _isUserExist; set => _isUserExist = value; }

        public static bool IsIndependent { get => _isIndependent; set => _isIndependent = value; }

        public static bool IsFirstLoading { get => _isFirstLoading; set => _isFirstLoading = value; }

        public static UserInfo CurrentUserInfo { get => _currentUserInfo; set => _currentUserInfo = value; }

        public static string AppBaseUrl { get => _appBaseUrl; set => _appBaseUrl = value; }

        public static UrlInfo AppUrlInfo { get => _appUrlInfo; set => _appUrlInfo = value; }

        public static Hashtable HistoryGoodsGidsTable { get => _historyGoodsGidsTable; set => _historyGoodsGidsTable = value; }
        #endregion
    }
}
