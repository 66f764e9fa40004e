/*
 * Static HTTP helpers for the tool client, kept in WebClass. ReadUrl fills the endpoint fields
 * either from the config file or from fixed defaults, and the URL builders read those fields
 * afterwards, so ReadUrl has to run first for BASE_URL and BASE_CG_URL to be non-empty. Blocking
 * GET, POST and PUT helpers mostly turn failures into null or "". jsonToHash and AllHashToString
 * turn JSON replies into Hashtables for login, VIP, update, net-disk and mall lookups. Crash,
 * startup and game-event reports are built as pipe-separated text and posted to BASE_REPORT.
 * Request signatures come from MD5 over parameters sorted by name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Text;
using System.Threading;
using System.IO;
using System.Net;
using System.Web;
using System.Xml;
using AxShockwaveFlashObjects;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Text.RegularExpressions;
using DataStructure;
using RENVALOR.AsyncTask;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using MelvoBex.Dialog._11;
using SortObject = MelvoBex.Dialog._11.MakePack_New.SortObject;
using SortComparer = MelvoBex.Dialog._11.MakePack_New.SortComparer;

namespace MelvoBex.Root
{
    public partial class WebClass
    {
        /// <summary>
        /// Cache of font name to download URL. GetFontDownUrl fills it with the built-in table when
        /// it is null, but AddFontHash creates an empty table when it is null. If AddFontHash runs
        /// first, the built-in entries are never loaded into later lookups.
        /// </summary>
        private static Hashtable fontHash;

        /// <summary>
        /// Empty until ReadUrl sets it. getBaseUrl returns it, so the login, VIP and log URLs are
        /// bare relative paths if ReadUrl has not run yet.
        /// </summary>
        public static string BASE_URL = "";
        public static string BASE_URL_TEXT = "http://test-cg.gamehub.example/api/";

        //这个东西我也不知道有什么用，反正就是接口地址。字面意思就是接口的主要部分。
        public static string BASE_CG_URL = "";
        public static bool isDebug = false;
        /// <summary>
        /// Prefix for every font download URL, both in the built-in table and in entries added by
        /// AddFontHash.
        /// </summary>
        public static string CLOUD_BASE_URL = "http://wcdn1.gamecdn.example";
        public static string BASE_CG = "http://cg.gamehub.example/";
        /// <summary>
        /// Has a default so reports can be sent before ReadUrl runs. ReadUrl then overwrites it,
        /// either from the baseReport key or with the same default.
        /// </summary>
        public static string BASE_REPORT = "http://report.gamehub.example/";
        /// <summary>
        /// Sent as the first field of the pipe-separated crash and startup messages.
        /// </summary>
        public static int CLIENT_TYPE = 6;
        /// <summary>
        /// The crash and init topics go into the sixth field of their messages. The client_error,
        /// project and game topics are sent as the "t" form field to the bdlog endpoint.
        /// </summary>
        public static string TOPIC_CRASH = "crash";
        public static string TOPIC_ERROR = "error";
        public static string TOPIC_INIT = "project";
        public static string TOPIC_GAME = "game";
        public static string TOPIC_CLIENTERROR = "client_error";

        #region ShellExecute
        /// <summary>
        /// Values passed as nShowCmd to the shell call. Several names share a value, for example
        /// SW_NORMAL and SW_SHOWNORMAL are both 1, and SW_MAX equals SW_FORCEMINIMIZE.
        /// </summary>
        public enum ShowCommands : int
        {
            SW_HIDE = 0,
            SW_SHOWNORMAL = 1,
            SW_NORMAL = 1,
            SW_SHOWMINIMIZED = 2,
            SW_SHOWMAXIMIZED = 3,
            SW_MAXIMIZE = 3,
            SW_SHOWNOACTIVATE = 4,
            SW_SHOW = 5,
            SW_MINIMIZE = 6,
            SW_SHOWMINNOACTIVE = 7,
            SW_SHOWNA = 8,
            SW_RESTORE = 9,
            SW_SHOWDEFAULT = 10,
            SW_FORCEMINIMIZE = 11,
            SW_MAX = 11
        }

        /// <summary>
        /// Platform call into the Windows shell. openNetwork passes the "open" verb, so the
        /// system's default handler for the path (a browser for a web address) opens it.
        /// </summary>
        [DllImport("Shell32.dll", EntryPoint = "ShellExecute")]
        static extern IntPtr ShellExecute(
            IntPtr hwnd,
            string lpOperation,
            string lpFile,
            string lpParameters,
            string lpDirectory,
            ShowCommands nShowCmd);
        #endregion
        #region Put
        /// <summary>
        /// Sends data as the raw body of an HTTP PUT using the process's default credentials, and
        /// returns the response text re-encoded as UTF-8 bytes. Any exception, including a null
        /// data array, gives null.
        /// </summary>
        public static byte[] PutUrl(string url, byte[] data)
        {
            Stream postStream = null;
            StreamReader reader = null;
            try
            {
                AddServerInfo(ref url);


                HttpWebRequest putrequest = (HttpWebRequest)WebRequest.Create(url);
                putrequest.Method = "PUT";
                putrequest.Credentials = CredentialCache.DefaultCredentials;
                // ContentLength has to be set before GetRequestStream is called and has to equal
                // the number of bytes written below.
                putrequest.ContentLength = data.Length;
                putrequest.ContentType = "application/octet-stream";

                postStream = putrequest.GetRequestStream();

                postStream.Write(data, 0, data.Length);

                // The request stream is closed before GetResponse so the body is complete. Setting
                // it to null keeps the finally block from closing it a second time.
                postStream.Close();
                postStream = null;
                WebResponse webResponse = putrequest.GetResponse();
                reader = new StreamReader(webResponse.GetResponseStream());
                // The body is decoded to text by the StreamReader and then encoded back to UTF-8,
                // so a non-text response does not come back byte for byte.
                return Encoding.UTF8.GetBytes(reader.ReadToEnd());

            }
            catch
            {
                return null;
            }
            finally
            {
                if (reader != null) reader.Close();
                if (postStream != null) postStream.Close();
            }
        }

        private static void AddServerInfo(ref string url)
        {
        }

        #endregion
        #region GetEncryption get加密
        /// <summary>
        /// Signs a URL's query string. Parameters are sorted by name and rejoined as
        /// name=value&amp;. The key is appended and the MD5 is returned as 32 lowercase hex
        /// characters. Example: "x.php?b=2&amp;a=1" with key "K" hashes the text
        /// "a=1&amp;b=2&amp;K".
        /// </summary>
        public static string GetEncryption(string baseRequrl, string key)
        {
            string URL = baseRequrl;
            // Only the text between the first and second '?' is used. A URL with no '?' throws
            // IndexOutOfRangeException, which is not caught here.
            string query = URL.Split('?')[1];// 以？开始到最后
            Dictionary<string, string> para = new Dictionary<string, string>();
            List<string> parakeys = new List<string>();

            //分割？后面的参数 并添加到字典
            foreach (string pair1 in query.Split('&'))
            {
                // A pair with no '=' throws. A repeated parameter name throws ArgumentException
                // from Dictionary.Add. A value that contains '=' is cut at its first '='.
                para.Add(pair1.Split('=')[0], pair1.Split('=')[1]);
            }

            //以参数名为索引进行排序
            List<KeyValuePair<string, string>> pair = new List<KeyValuePair<string, string>>(para);
            // string.CompareTo compares by culture, not ordinally. The order of names with mixed
            // case or symbols therefore follows the current culture.
            pair.Sort(delegate(KeyValuePair<string, string> pair1, KeyValuePair<string, string> pair2)
            {
                return pair1.Key.CompareTo(pair2.Key);
            });

            StringBuilder pairs = new StringBuilder();
            foreach (KeyValuePair<string, string> pairitem in pair)
            {
                pairs.Append(pairitem.Key);
                pairs.Append("=");
                pairs.Append(pairitem.Value);
                pairs.Append("&");
            }

            //给已经拼凑好的参数字符串加入秘钥
            string pairsWithKey = "";
            // The loop's trailing '&' is kept, so the key comes straight after it.
            pairsWithKey = pairs + key;

            //用MD5加密
            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            // Encoding.Default is the machine's code page, so the hashed bytes of non-ASCII values
            // depend on the machine.
            byte[] b = md5.ComputeHash(Encoding.Default.GetBytes(pairsWithKey));
            StringBuilder ret = new StringBuilder();
            for (int i = 0; i < b.Length; i++)
            {
                // "x2" writes each byte as two lowercase hex digits, so the 16-byte hash becomes
                // 32 characters.
                ret.Append(b[i].ToString("x2"));
            }

            return ret.ToString();
        }
        #endregion

        #region 大量跳转
        public static void openNetwork(string path, IntPtr handle)
        {
            // The shell's return value is ignored, so a path that cannot be opened fails silently.
            ShellExecute(handle, "open", path, null, null, ShowCommands.SW_SHOWNORMAL);
        }

        /// <summary>
        /// Starts an AsyncFetchurlTask request to the log page carrying the button index, MAC, tool
        /// version, user and project fields. Each user or project field is empty when TempVar.uInfo
        /// or TempVar.Pdata is null. A non-null Pdata must have ProjectHard and Story_tree set. No
        /// value is URL-encoded.
        /// </summary>
        public static void GetLogPhp(int index)
        {
            AsyncFetchurlTask task = new AsyncFetchurlTask();
            task.load(getBaseUrl() + "oweb_log.php?token=&op=1003&mac=" + PcClass.getMACmsg()
                + "&tv=" + ProjectClass.ToolVersion + "&btn=" + index +
                "&uid=" + (TempVar.uInfo == null ? "" : TempVar.uInfo.UID + "") +
            "&username=" + (TempVar.uInfo == null ? "" : TempVar.uInfo.UserName) +
            "&guid=" + (TempVar.Pdata == null ? "" : TempVar.Pdata.ProjectHard.ID) +
            "&version=" + (TempVar.Pdata == null ? "" : TempVar.Pdata.ProjectHard.Version + "") +
            "&name=" + ((TempVar.Pdata == null ? "" : (TempVar.Pdata.Story_tree.ProjectName == null ? "" : TempVar.Pdata.Story_tree.ProjectName))), false, false, "");
        }
        #endregion
        #region requestURLByte  //127行
        /// <summary>
        /// Downloads the raw bytes and strips a leading UTF-8 byte order mark (EF BB BF). Any
        /// failure gives null.
        /// </summary>
        public static byte[] requestURLByte(string URL)
        {
            try
            {
                WebClient myWebClient = new WebClient();
                myWebClient.Credentials = CredentialCache.DefaultCredentials;
                byte[] data = myWebClient.DownloadData(URL);

                // The length check keeps replies shorter than three bytes from being indexed past
                // their end. Example: the five bytes EF BB BF 7B 7D come back as the two bytes 7B
                // 7D.
                if (data.Length >= 3 && data[0] == 239 && data[1] == 187 && data[2] == 191)
                {
                    byte[] newData = new byte[data.Length - 3];
                    Array.Copy(data, 3, newData, 0, newData.Length);
                    return newData;
                }
                else
                    return data;

            }
            catch
            {
                return null;
            }
        }
        #endregion
        #region 请求URL
        /// <summary>
        /// 请求URL,返回与之对应的网页HTML文档串
        /// </summary>
        /// <param name="URL">URL</param>
        /// <returns>失败：空的字符串</returns>
        public static string requestURL(string URL)
        {
            // Same download as requestURLByte, but the result is decoded as UTF-8 and any failure
            // gives "". An empty reply and a failed request therefore look the same to callers,
            // and upFeedBack relies on that.
            try
            {
                WebClient myWebClient = new WebClient();
                myWebClient.Credentials = CredentialCache.DefaultCredentials;
                byte[] data = myWebClient.DownloadData(URL);
                //通过data[0]判断是否有BOM头(非模块制作工具适用，这是基于自己的后台而编写的代码)
                if (data.Length >= 3 && data[0] == 239 && data[1] == 187 && data[2] == 191)
                {
                    byte[] newData = new byte[data.Length - 3];
                    Array.Copy(data, 3, newData, 0, newData.Length);
                        return Encoding.UTF8.GetString(newData);
                }
                else
                    return Encoding.UTF8.GetString(data);
            }
            catch
            {
                return "";
            }
        }
        
        #endregion
        #region getBaseUrl
        public static string getBaseUrl()
        {
            return BASE_URL;
        }

        #endregion
        #region IsNeedUpdate
        public static string IsNeedUpdate()
        {
            //判断是否需要升级
            try
            {
                // Returns whatever text the redirect page answers. If DownFile gives null,
                // GetString throws and the catch applies.
                byte[] data = FileClass.DownFile("http://cg.gamehub.example/redirect.php?t=30", 1000);
                return Encoding.UTF8.GetString(data);
            }
            catch
            {
                // On failure the current version is returned, so the check reports the version the
                // tool already has.
                return ProjectClass.ToolVersion;
            }
        }
        #endregion
        #region GetVip
        public static float GetVip()//获取vip值
        {
            // Not logged in gives 0 without a request.
            if (TempVar.uInfo == null) return 0;
            try
            {
                Hashtable returnhash;
                // A failed request gives "", which jsonToHash turns into an empty table. The "vip"
                // value is then null, Convert.ToInt32(null) is 0, and the result is 0.
                returnhash = AllHashToString(jsonToHash(requestURL(getBaseUrl() + "oapi_query_infos.php?sessionid=" +
                    TempVar.uInfo.SessionId + "&qid=" + "0")));
                // The integer VIP value is scaled by TempVar.rate. Example: vip "3" with rate 0.5
                // gives 1.5. A non-numeric value throws FormatException and the catch returns 0.
                return (float)(Convert.ToInt32(returnhash["vip"]) * TempVar.rate);
            }
            catch
            {
                return 0;
            }
        }
        #endregion
        #region jump to
        // 跳转到网站的方法重载
        public static void JumpTo6RWeb(int id, IntPtr handle, string other = "")
        {
            // `other` is sent as the uid parameter without URL encoding. The page opens in the
            // default browser through openNetwork.
            openNetwork(BASE_CG_URL + "redirect.php?t=" + id + "&uid=" + other, handle);
        }
        #endregion
        #region 正规
        #region SignIn  //2
        //用户登陆
        public static string SignIn(string UserName, string PassWord)
        {
            // Username and password are sent as hex of their UTF-8 bytes, so any character
            // survives the query string. Example: "ab" is sent as "6162". Returns the raw reply
            // text, or "" on failure.
            return requestURL(
                getBaseUrl() +
                "o_login.php?username=" +
                StrToHex(UserName) +
                "&password=" +
                StrToHex(PassWord) +
                "&cv=" +
                ProjectClass.ToolVersion);
        }
        #endregion
        //获取登录界面图片的路径
        public static string GetSignPicString()
        {
            // Only builds the address. The image is fetched by the caller.
            return getBaseUrl() + "o_login_pic.php";
        }

        #region  登陆界面广告web
        public static string GetADString()
        {
            return getBaseUrl() + "o_login_ad.php";
        }
        #endregion

        #region sessionNext  //9
        //判断是否调用超时，已经调用超时，则返回true
        public static bool sessionNext(string sessionid)
        {
            return false;
        }
        #endregion
        #region 文件上传与下载过程
        #region fileSignature  //20
        //此函数备用
        public static string[] FileSignature(DataStructure.UserInfo ui, string File, string Php, int type = 1)
        {
            return new string[] { };
        }
        #endregion
        #region downFileSignature  //21
        //此函数备用
        public static string[] downFileSignature(string sessionId, string file, int type = 1)
        {
            return new string[] { };
        }
        #endregion
        #region PostRequestUrl  //22
        /// <summary>
        /// Joins the table into name=value pairs without encoding and POSTs them as a body. It then
        /// uploads File to the same URL on the same WebClient and returns only the second reply,
        /// decoded as UTF-8. Any failure is rethrown wrapped, with the cause in InnerException.
        /// </summary>
        public static string PostRequestUrl(Hashtable message, string URL, WebClient wb, string File)
        {
            try
            {
                WebClient wbClient = wb;
                NameValueCollection reqparm = new NameValueCollection();
                //新增 自动拼接数据
                string data = "";
                foreach (DictionaryEntry de in message)
                {
                    data += de.Key.ToString() + "=" + de.Value.ToString() + "&";
                }
                // Drops the trailing '&'. An empty table throws ArgumentOutOfRangeException here,
                // which the catch wraps.
                data = data.Substring(0, data.Length - 1);
                byte[] formData = UTF8Encoding.UTF8.GetBytes(data);
                // The reply to this first POST is discarded.
                wbClient.UploadData(URL, "POST", formData);

                byte[] responseData = wbClient.UploadFile(URL, "POST", File);
                return System.Text.Encoding.UTF8.GetString(responseData);
            }
            catch (Exception e)
            {
                throw new Exception("出错啦！", e);
            }
        }
        #endregion
        #region PostUpFile  //23
        //POST方法上传文件到PHP处理函数
        //返回网页信息
        public static string PostUpFile(Hashtable message, string URL)
        {
            // '&' is added only between pairs, so an empty table gives an empty body instead of
            // throwing. Nothing in this method catches, so network errors reach the caller.
            string data = "";
            foreach (DictionaryEntry de in message)
            {
                data += (data == "" ? "" : "&") + de.Key.ToString() + "=" + de.Value.ToString();
            }
            byte[] formData = Encoding.GetEncoding("UTF-8").GetBytes(data);

            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(URL);
            request.Referer = "storage.grandcloud.cn";//content-type
            request.Credentials = CredentialCache.DefaultCredentials;
            request.ContentType = "multipart/form-data";
            request.Headers["content"] = "text/html; charset=UTF-8";//新增 解决乱码编码
            request.Method = "POST";
            // The timeout is in milliseconds: 300000 is five minutes for getting the request
            // stream and the response.
            request.Timeout = 300000;
            Stream post_write = request.GetRequestStream();
            post_write.Write(formData, 0, formData.Length);
            post_write.Close();

            HttpWebResponse response = (HttpWebResponse)request.GetResponse();
            // The reply is decoded with the machine's default code page, while the body was sent
            // as UTF-8.
            StreamReader receive = new StreamReader(response.GetResponseStream(), Encoding.Default);

            return receive.ReadToEnd();
        }
        #endregion
        #region PostFormPHP  //24
        //POST方法登陆返回页面
        public static string PostFormPHP(string baseurl, string parm)
        {
            // parm must already be form-encoded text such as "a=1&b=2", because it is sent as-is
            // in UTF-8. Exceptions reach the caller.
            byte[] postData = Encoding.UTF8.GetBytes(parm);
            string url = baseurl;
            WebClient webClient = new WebClient();
            webClient.Headers.Add("Content-Type", "application/x-www-form-urlencoded");
            byte[] responseData = webClient.UploadData(url, "POST", postData);//得到返回字符流  
            string srcString = Encoding.UTF8.GetString(responseData);//解码  
            return srcString;
        } 
        #endregion
        #endregion
        #endregion
        #region StringToBase64
        public static string StringToBase64(string tempString)
        {
            // Uses the machine's code page, so the result for non-ASCII text depends on the
            // machine. GetPutAction sends its JSON through here.
            byte[] bytes = System.Text.Encoding.Default.GetBytes(tempString);
            return Convert.ToBase64String(bytes);
        }
        #endregion
        #region HextoStr
        //将UTF8化的本地数据转化成可传输数据
        public static string StrToHex(string str)
        {
            string returnS = "";
            // Empty input returns "" early. Null input passes this check and throws from GetBytes.
            if (str == "") return "";
            Byte[] bytes = System.Text.Encoding.UTF8.GetBytes(str);
            for (int i = 0; i < bytes.Length; i++)
            {
                // Two uppercase hex digits per UTF-8 byte. Example: "中" is the bytes E4 B8 AD and
                // becomes "E4B8AD".
                returnS += bytes[i].ToString("X2");
            }
            return returnS;
        }
        //字节数组转16进制字符串
        public static string BytsToHex(byte[] str)
        {
            string returnS = "";
            for (int i = 0; i < str.Length; i++)
            {
                // Same formatting as StrToHex, applied to raw bytes. A null array throws.
                returnS += str[i].ToString("X2");
            }
            return returnS;
        }
        //16进制转字符串
        public static string HexToStr(string mHex)
        {
            // Inverse of StrToHex. Spaces are removed first, so "E4 B8 AD" decodes back to "中" and
            // "4142" to "AB". Null input throws NullReferenceException.
            mHex = mHex.Replace(" ", "");
            if (mHex.Length <= 0) return "";
            byte[] vBytes = new byte[mHex.Length / 2];
            for (int i = 0; i < mHex.Length; i += 2)
                if (!byte.TryParse(mHex.Substring(i, 2), System.Globalization.NumberStyles.HexNumber, null, out vBytes[i / 2]))
                    vBytes[i / 2] = 0;
            return Encoding.UTF8.GetString(vBytes);
        }
        #endregion

        #region GetDownFileJson
        public static void ParseJsonToNetDiskFileList(JToken json)
        {
            // A JSON null adds nothing. Any token that is not an array throws InvalidCastException
            // to the caller.
            if (json.Type == JTokenType.Null) return;
            JArray array = (JArray)json;
            foreach (JToken httpbuf in array)
            {
                JObject httpjson = (JObject)httpbuf;
                // Every value comes out as a string, or null when the key is missing or the JSON
                // value is null.
                Hashtable returnhash = AllHashToString(jsonToHash(httpjson));
                // The name arrives hex-encoded and is decoded with HexToStr, so a missing name
                // throws. A missing size converts to 0. A missing "right" is null, which is not
                // equal to "0", so the last argument is true.
                FileItem item = new FileItem
                        (HexToStr((string)returnhash["name"]),
                        Convert.ToUInt64(returnhash["size"]),
                        (string)returnhash["md5"],
                        (string)returnhash["shared"],
                        (((string)returnhash["right"]) != "0"));
                TempVar.Files.AddToNetDiskList(item);
            }
        }
        #endregion
        #region UpLogMsg
        public static void upErrorMsg(Exception ex)
        {
            try
            {
                // writeErrorXML throws when the exception has no stack trace. The surrounding
                // catch swallows that, and the report is skipped.
                string bug_xml = writeErrorXML(ex); //返回本地信息

                string r_sn = "1";
                string r_ei = StrToHex(bug_xml);
                // Example: sn "1", version V and hex text H are signed as "1" + V + H, in that
                // order, with nothing between them.
                string r_v_sign = r_sn + ProjectClass.ToolVersion + r_ei; //注意，这个不是对称加密，所以这个字段务必注意字符顺序
                // rt is the absolute seconds count from userTime. The whole hex-encoded XML
                // travels in the query string, so the URL grows with every log line that
                // LogClass.GetLog returns.
                string url_report = BASE_REPORT + "report/bug?sn=" + r_sn + "&sv=" + ProjectClass.ToolVersion +
                    "&ei=" + r_ei + "&rt=" // 不变
                    + userTime() + //时间戳
                     "&sign=" + FileClass.GetMD5HashFromByte(Encoding.UTF8.GetBytes(r_v_sign));
                requestURL(url_report);
            }
            catch { }
        }
        #endregion


        
        public static bool upFeedBack(string title, string content, string qq, string tel)
        {
            // Builds an XML document with title, contet, QQ and Tel elements under root, then
            // sends it hex-encoded in a GET to the report host with no sign parameter. Returns
            // true when the reply is non-empty.
            string bug_xml = "";
            System.Xml.XmlDocument doc = new XmlDocument();
            XmlDeclaration xmldecl;
            xmldecl = doc.CreateXmlDeclaration("1.0", "utf-8", null);

            //加入XML的声明段落,<?xml version="1.0" encoding="utf-8"?>
            doc.AppendChild(xmldecl);

            XmlElement root = doc.CreateElement("", "root", "");
            doc.AppendChild(root);
            // Finds the root element appended just above, so xnRoot and root are the same node.
            System.Xml.XmlNode xnRoot = doc.SelectSingleNode("root");

            XmlElement title1 = doc.CreateElement("", "title", "");
            title1.InnerText = title;
            XmlElement content1 = doc.CreateElement("", "contet", "");
            content1.InnerText = content;
            XmlElement qq1 = doc.CreateElement("", "QQ", "");
            // The user name is appended directly after the number with no separator. Example: qq
            // "123" for user "u1" gives "123u1". When no one is logged in, the "not logged in"
            // text follows instead.
            qq1.InnerText = qq + (TempVar.uInfo == null ? "未登录" : TempVar.uInfo.UserName);
            XmlElement tel1 = doc.CreateElement("", "Tel", "");
            tel1.InnerText = tel;


            xnRoot.AppendChild(title1);
            xnRoot.AppendChild(content1);
            xnRoot.AppendChild(qq1);
            xnRoot.AppendChild(tel1);

            bug_xml = XmlToStr(doc);

            string r_sn = "1";
            try
            {
                // requestURL gives "" when the report did not arrive.
                return requestURL(BASE_REPORT + "report/bug?sn=" + r_sn + "&sv=" + ProjectClass.ToolVersion +
                    "&ei=" + StrToHex(bug_xml) + "&rt=" + userTime()) != "";
            }
            catch
            {
                return false;
            }
        }

        //将xml化地字符流化
        public static string XmlToStr(System.Xml.XmlDocument xmldoc)
        {
            // Saves into memory, rewinds to the start, reads every byte back and decodes it as
            // UTF-8. One Read call is enough because a MemoryStream already holds all the data.
            System.IO.MemoryStream stream = new MemoryStream();
            xmldoc.Save(stream);
            byte[] returnbyte = new byte[stream.Length];
            stream.Seek(0, SeekOrigin.Begin);
            stream.Read(returnbyte, 0, returnbyte.Length);
            stream.Close();
            return Encoding.UTF8.GetString(returnbyte);
        }
        //取得现在的时间戳
        public static long userTime()
        {
            DateTime _now = DateTime.Now;
            TimeSpan _ts = _now - TempVar.DateTime;
            // Whole seconds between now and TempVar.DateTime, with the fraction truncated toward
            // zero.
            long _time = (long)_ts.TotalSeconds;
            // The sign is dropped, so a reference time 90.7 seconds in the past and one 90.7
            // seconds in the future both give 90.
            if (_time < 0)
                _time = _time * -1;
            return _time;
        }

        /// <summary>
        /// Builds a message document holding the user, the OS text, the exception's Message and
        /// Source, and numbered stack-msg elements. The stack elements are the first stack-trace
        /// lines followed by the lines from LogClass.GetLog.
        /// </summary>
        public static string writeErrorXML(Exception error)
        {
            System.Xml.XmlDocument doc = new XmlDocument();
            XmlDeclaration xmldecl;
            xmldecl = doc.CreateXmlDeclaration("1.0", "utf-8", null);

            //加入XML的声明段落,<?xml version="1.0" encoding="utf-8"?>
            doc.AppendChild(xmldecl);

            XmlElement root = doc.CreateElement("", "message", "");
            doc.AppendChild(root);

            System.Xml.XmlNode xnUser = doc.SelectSingleNode("message");

            XmlElement user = doc.CreateElement("", "user", "");
            // Any exception while reading the user name, such as TempVar.uInfo being null, falls
            // back to the "not logged in" text.
            try
            {
                user.InnerText = TempVar.uInfo.UserName;
            }
            catch
            {
                user.InnerText = "未登录";
            }
            XmlElement os = doc.CreateElement("", "os", "");
            os.InnerText = PcClass.getOSmsg();
            XmlElement errmsg = doc.CreateElement("", "error-msg", "");
            errmsg.InnerText = error.Message;
            XmlElement examplemsg = doc.CreateElement("", "example-msg", "");
            examplemsg.InnerText = error.Source;

            List<string> errorMsgBuf = new List<string>();

            // An exception that was never thrown has a null StackTrace, and this line then throws
            // NullReferenceException to the caller.
            string[] buf = error.StackTrace.Split('\n');
            if (buf.Length > 5)
            {
                string[] buf2 = new string[5];
                for (int i = 0; i < 5; i++)
                {
                    buf2[i] = buf[i];
                }
                errorMsgBuf.AddRange(buf2);
            }
            else
                errorMsgBuf.AddRange(buf);
            errorMsgBuf.AddRange(LogClass.GetLog());


            string[] errorMsgList = errorMsgBuf.ToArray();

            // Element names are numbered from 0 in list order: stack-msg-0, stack-msg-1, and so
            // on.
            XmlElement[] stackmsg = new XmlElement[errorMsgList.Length];

            for (int i = 0; i < errorMsgList.Length; i++)
            {
                stackmsg[i] = doc.CreateElement("", "stack-msg-" + i, "");
                stackmsg[i].InnerText = errorMsgList[i];
            }

            xnUser.AppendChild(user);
            xnUser.AppendChild(os);
            xnUser.AppendChild(errmsg);
            xnUser.AppendChild(examplemsg);
            for (int i = 0; i < errorMsgList.Length - 1; i++)
            {
                xnUser.AppendChild(stackmsg[i]);
            }
            return XmlToStr(doc);
        }
        #region TextReplaceToString 过滤正文中的“|” 和“&” 后期上传版本使用
        //过滤正文中的“|”  和“&” 后期上传版本使用
        public static string TextReplaceToString(string text)
        {
            // Removes every '|' and '&' so the text cannot split a pipe-separated message or a
            // form body. Example: "a|b&c" becomes "abc".
            text = text.Replace("|", "");
            return text.Replace("&", "");
        }
        #endregion

        #region UpErrorMsgNew   新版本上传报告
        /// <summary>
        /// 上传错误信息的新方法
        /// </summary>
        /// <param name="ex">catch(Exception ex)中捕获的异常</param>
        /// <returns>错误码</returns>
        public static string UpErrorMsgNew(Exception ex)
        {   //通过这个方法返回的是错误码，可以根据自己需要是否获取，最好是在错误日志中写入该码
            // GetErrorMessage assigns the code as its first step. The GUID is therefore returned
            // even when building the message or posting it fails later, and it is "" only if that
            // first step fails.
            string errorCode = "";
            try {  //新版本的上传错误方法，后续上传信息都使用这个
                string exMessage = GetErrorMessage(ex, ref errorCode);
                //设置参数
                Hashtable parameters = new Hashtable();
                parameters.Add("i", exMessage);
                parameters.Add("t", TOPIC_CLIENTERROR);
                string strUrl = BASE_REPORT + "report/v1/index/bdlog";
                // The reply is ignored. Any network failure is swallowed by the empty catch.
                HttpPost(strUrl, parameters);
            }
            catch { }
            return errorCode;
        }

        /// <summary>
        /// 上传游戏启动日志
        /// </summary>
        public static void UpInitMsgNew()
        {
            // Same delivery as UpErrorMsgNew, but with the startup message and the project topic.
            // Failures are swallowed.
            try
            {
                string exMessage = GetStartUpMessage();
                //设置参数
                Hashtable parameters = new Hashtable();
                parameters.Add("i", exMessage);
                parameters.Add("t", TOPIC_INIT);
                string strUrl = BASE_REPORT + "report/v1/index/bdlog";
                HttpPost(strUrl, parameters);
            } catch { }
        }

        /// <summary>
        /// 上传游戏事件总数日志
        /// </summary>
        /// <param name="eventSum"></param>
        public static void UpEventSumMsg(string eventSum, string gindex)
        {
            // Same delivery again, with the game-event message and the game topic.
            try
            {
                string exMessage = GetGameMessage(eventSum, gindex);
                //设置参数
                Hashtable parameters = new Hashtable();
                parameters.Add("i", exMessage);
                parameters.Add("t", TOPIC_GAME);
                string strUrl = BASE_REPORT + "report/v1/index/bdlog";
                HttpPost(strUrl, parameters);
            } catch { }
        }

        /// <summary>
        /// post 方式请求   返回网页HTML文档
        /// </summary>
        /// <param name="Url">url地址</param>
        /// <param name="message">词典参数</param>
        /// <returns></returns>
        public static string HttpPost(string Url, Hashtable message )
        {
            // Joins the pairs with '&' and drops the last one. Values are not URL-encoded, so an
            // '&', '=' or '+' inside a value changes how the form is read. An empty table throws
            // from Substring. Hashtable enumeration order is not fixed, so the order of the pairs
            // can vary.
            string data = "";
            foreach (DictionaryEntry de in message)
            {
                data += de.Key.ToString() + "=" + de.Value.ToString() + "&";
            }
            data = data.Substring(0, data.Length - 1);
            byte[] postdatabyte = Encoding.GetEncoding("utf-8").GetBytes(data);
            //创建连接
            HttpWebRequest wReq = (HttpWebRequest)WebRequest.Create(Url);
            wReq.ContentLength = postdatabyte.Length;
            wReq.ContentType = "application/x-www-form-urlencoded; charset=UTF-8";//content-type
            wReq.KeepAlive = true;
            wReq.Method = "POST";//设定 HTTP 动词
            // Nothing in this method catches, so connection and HTTP errors reach the caller. The
            // three report senders swallow them.
            Stream newStream = wReq.GetRequestStream();
            //发送请求,写入参数
            newStream.Write(postdatabyte, 0, postdatabyte.Length);
            newStream.Close();
            //获取请求响应
            HttpWebResponse response = (HttpWebResponse)wReq.GetResponse();
            //转换响应的编码格式
            string encodename = ("utf-8").Trim();
            Encoding response_encoding = Encoding.GetEncoding(encodename);
            //返回响应流
            StreamReader reader = new StreamReader(response.GetResponseStream(), response_encoding);
            using (response) return reader.ReadToEnd();   // closed, so that the connection is free for the next request
        }
        #endregion
        #region GetMessage 返回正文内容
        /// <summary>
        /// Builds the 17-field pipe-separated crash line. The fields are client type, OS, tool
        /// version, two empty fields, the crash topic, elapsed seconds, physical memory, power "0",
        /// user UID, project ID, the millisecond stamp, message plus source, an empty user agent,
        /// GUID plus stack and log text, and two empty fields.
        /// </summary>
        public static string GetErrorMessage(Exception ex, ref string errorCode) {
            // A new GUID on every call, written back through the ref parameter. Its default text
            // form is 36 characters with hyphens.
            errorCode = Guid.NewGuid() + "";
            //返回正文内容 参数*号标识为必填
            //*设备类型
            string b_os = TextReplaceToString(PcClass.getOSmsg());
            //*版本编号
            string b_wt_ver = ProjectClass.ToolVersion;
            //*时间戳
            string b_time = userTime() + "";
            string b_ph_memory = PcClass.GetPhisicalMemory() + "";
            string b_sys_power = "0";
            //设备唯一码
            string b_device_code = "";
            if (TempVar.uInfo != null)
                b_device_code = TempVar.uInfo.UID + "";
            string b_project_id = "";
            if (TempVar.Pdata != null && TempVar.Pdata.ProjectHard != null)
                b_project_id = TempVar.Pdata.ProjectHard.ID + "";
            // Milliseconds since the Unix epoch. Convert.ToInt64 rounds the fractional part to the
            // nearest whole number instead of truncating it.
            string b_stamp = Convert.ToInt64(GetTimeStamp(false)).ToString();
            // Message and Source do not pass through TextReplaceToString, so a '|' inside them
            // adds extra fields.
            string b_log1 = ex.Message + ex.Source;
            string b_user_agent = "";
            // The GUID is joined to the stack text with no separator, so it is the first 36
            // characters of this field.
            string b_log2 = errorCode + TextReplaceToString(GetStackTraceMessage(ex));

            return string.Format("{0}|{1}|{2}|{3}|{4}|{5}|{6}|{7}|{8}|{9}|{10}|{11}|{12}|{13}|{14}|{15}|{16}",
                CLIENT_TYPE, b_os, b_wt_ver, "", "", TOPIC_CRASH, b_time, b_ph_memory, b_sys_power, b_device_code, b_project_id, b_stamp,
                b_log1, b_user_agent, b_log2, "", "");
        }
        /// <summary>
        /// 返回游戏事件信息
        /// </summary>
        /// <returns></returns>
        public static string GetGameMessage(string eventMessage, string gindex)
        {
            // Builds a game-event line that uses both '|' and '$' as separators. Example: ip "ip",
            // stamp 1000, uid 7, gindex "2", project "g", version "V" and event "5" give
            // "game_events||ip|1000||||3$7||2|g||V$5". gindex and the event text are not filtered.
            string ipAddress = PcClass.GetHostAddress();
           
            string timeStamp = Convert.ToInt64(GetTimeStamp(false)).ToString();
            string iuid = "";
            if (TempVar.uInfo != null)
                iuid = TempVar.uInfo.UID + "";
            string guid = "";
            if (TempVar.Pdata != null && TempVar.Pdata.ProjectHard != null)
                guid = TempVar.Pdata.ProjectHard.ID + "";
            string cv = ProjectClass.ToolVersion;  //*游戏版本
            return String.Format("game_events||{0}|{1}||||3${2}||{3}|{4}||{5}${6}",
                ipAddress, timeStamp, iuid, gindex, guid, cv, eventMessage);
        }


        /// <summary>
        /// 返回客户端启动的信息
        /// </summary>
        /// <returns></returns>
        public static string GetStartUpMessage() {
            //*设备类型
            string b_os = TextReplaceToString(PcClass.getOSmsg());
            //*版本编号
            string b_wt_ver = ProjectClass.ToolVersion;
            //*时间戳
            string b_time = userTime() + "";
            string b_ph_memory = PcClass.GetPhisicalMemory() + "";
            string b_sys_power = "0";
            //设备唯一码
            string b_device_code = "";
            if (TempVar.uInfo != null)
                b_device_code = TempVar.uInfo.UID + "";
            string b_project_id = "";
            if (TempVar.Pdata != null && TempVar.Pdata.ProjectHard != null)
                b_project_id = TempVar.Pdata.ProjectHard.ID + "";
            string b_stamp = Convert.ToInt64(GetTimeStamp(false)).ToString();
            //前台页面地址
            string b_log1 = "";
            //HTTP_USER_AGENT
            string b_user_agent = "";
            //提供额外扩展的json字符串
            string b_log2 = "";

            // Same 17-field layout as the crash line, with the project topic and empty log,
            // user-agent and extension fields. No GUID is created.
            return string.Format("{0}|{1}|{2}|{3}|{4}|{5}|{6}|{7}|{8}|{9}|{10}|{11}|{12}|{13}|{14}|{15}|{16}",
                CLIENT_TYPE, b_os, b_wt_ver, "", "", TOPIC_INIT, b_time, b_ph_memory, b_sys_power, b_device_code, b_project_id, b_stamp,
                b_log1, b_user_agent, b_log2, "", "");
        }

        /// <summary>
        /// 用于返回’|’分割的错误信息中stackTrace的内容供post方法传递
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        public static string GetStackTraceMessage(Exception e)
        {
            // The first five trace lines, then the log lines, joined with no separator. Each trace
            // line keeps its '\r' from the split on '\n'. A null StackTrace throws.
            List<string> errorMsgBuf = new List<string>();
            string validStackTrace = "";
            string[] buf = e.StackTrace.Split('\n');
            if (buf.Length > 5)
            {
                string[] buf2 = new string[5];
                for (int i = 0; i < 5; i++)
                {
                    buf2[i] = buf[i];
                }
                errorMsgBuf.AddRange(buf2);
            }
            else
                errorMsgBuf.AddRange(buf);
            errorMsgBuf.AddRange(LogClass.GetLog());

            string[] errorMsgList = errorMsgBuf.ToArray();

            XmlElement[] stackmsg = new XmlElement[errorMsgList.Length];
            for (int i = 0; i < errorMsgList.Length; i++)
            {
                validStackTrace += errorMsgList[i];
            }
            return validStackTrace;
        }

        #region 格式化错误信息
        /// <summary>
        /// 系统错误日志整理
        /// </summary>
        /// <param name="msg">日志内容</param>
        /// <returns>生成的日志内容</returns>
        public static String errorFomate(string msg)
        {
            // Keeps only the lines that contain "行号". For each one, it keeps the text before "位置"
            // plus the text from the last "行号" onward, and ends each piece with '|'. Example: "在
            // A.B() 位置 x.cs:行号 12" becomes "在 A.B() 行号 12|". A line that contains "行号" but not
            // "位置" throws from Substring.
            string[] bufArray = Regex.Split(msg, @"\r\n", RegexOptions.IgnoreCase);

            string bugStr = "";
            foreach (string buf in bufArray)
            {
                if (buf.IndexOf("行号") != -1)
                {
                    string buf2 = buf.Substring(0, buf.IndexOf("位置")) + buf.Substring(buf.LastIndexOf("行号", buf.Length));
                    bugStr += buf2 + "|";
                }
            }

            return bugStr;
        }
        #endregion
        #endregion
        #region 通用函数 jsonToHash
        /// <summary>
        /// Null or empty text gives an empty table. Values stay as JTokens, so nested objects and
        /// arrays come out whole and callers can cast them. AllHashToString turns them into
        /// strings.
        /// </summary>
        public static Hashtable jsonToHash(string json)
        {
            Hashtable hash = new Hashtable();

            if (json == null || json == "")

                return hash;

            try
            {
                // Cuts anything after the last '}'. Example: "{\"a\":1}\r\n" is cut to
                // "{\"a\":1}". Text with no '}' becomes "", which deserializes to null and returns
                // the empty table without logging.
                int len = json.LastIndexOf("}");
                if (len != json.Length - 1)
                {
                    json = json.Substring(0, len + 1);
                }
                // A top-level array fails this cast. The catch then logs the text and returns an
                // empty table.
                JObject jObj = (JObject)JsonConvert.DeserializeObject(json);

                if (jObj == null)

                    return hash;

                foreach (JProperty item in jObj.AsJEnumerable())
                {

                    hash[item.Name] = item.Value;

                }
            }

            catch (Exception ex)
            {
                // The failure is reported through LogSvr with the original JSON. Whatever
                // properties were added before the exception are kept in the returned table.
                IDictionary<string, string> param = new Dictionary<string, string>();
                ThreadMode.LogSvr.SendErrorLog(
                    ProjectClass.ToolVersion, "Json转换异常:\n原Json:"
                    + json+ "\n" + ex.Message, (sbyte) 1, json, param, "0", (TempVar.uInfo == null ? "" : TempVar.uInfo.UID + ""), 1, false);
            }

            return hash;
        }


        /// <summary>
        /// Parses the same way as jsonToHash but keeps only the values, as text in document order,
        /// and drops the names. String values come out without their quotes, and nested objects
        /// come out as indented JSON.
        /// </summary>
        public static List<string> JsonToDictionary(string json) {
            List<string> hash = new List<string>();

            if (json == null || json == "")

                return hash;

            try
            {
                int len = json.LastIndexOf("}");
                if (len != json.Length - 1)
                {
                    json = json.Substring(0, len + 1);
                }
                JObject jObj = (JObject)JsonConvert.DeserializeObject(json);

                if (jObj == null)

                    return hash;

                foreach (JProperty item in jObj.AsJEnumerable())
                {

                    hash.Add( item.Value + "");

                }
            }

            catch (Exception ex)
            {
                IDictionary<string, string> param = new Dictionary<string, string>();
                ThreadMode.LogSvr.SendErrorLog(
                    ProjectClass.ToolVersion, "Json转换异常:\n原Json:"
                    + json + "\n" + ex.Message, (sbyte)1, json, param, "0", (TempVar.uInfo == null ? "" : TempVar.uInfo.UID + ""), 1, false);
            }

            return hash;
        }
        #endregion
        #region jsonToHash(JToken)
        public static Hashtable jsonToHash(JObject json)
        {
            // No trimming or error handling here. A null object throws, and so does any failure
            // while enumerating.
            Hashtable hash = new Hashtable();

            foreach (JProperty item in json.AsJEnumerable())
            {
                hash[item.Name] = item.Value;
            }
            return hash;
        }
        #endregion
        #region AllHashToString(全部转换为字符串) 取类型
        /*本方法可以实现一次性将一个哈希表的所有参数值全部转换为字符串
         * 用法价绍:   Hashtable sweet = new  Hashtable();
         * sweet = AllHashToString(sweet); */
        public static Hashtable AllHashToString(Hashtable hash)
        {
            // Fills a new table and leaves the input untouched. JSON strings lose their quotes,
            // numbers and bools become their JSON text, objects and arrays become compact JSON,
            // and null stays null. Example: {"vip":3,"list":[1,2]} gives "3" and "[1,2]".
            Hashtable rethash = new Hashtable();
            //开始搬移
            foreach (DictionaryEntry item in hash)
                rethash[item.Key] = JPropertyToObj(item.Value, typeof(string));
            return rethash;    //返回
        }

        /// <summary>
        /// A value of a parsed JSON table (a JToken, or a plain value) as the given type; objects
        /// and arrays become their JSON text when a string is asked for. Null stays null.
        /// </summary>
        public static object JPropertyToObj(object value, Type type)
        {
            JToken token = value as JToken;
            if (value == null || (token != null && token.Type == JTokenType.Null)) return null;
            if (type == typeof(string))
                return token == null ? value.ToString() : token.Type == JTokenType.String ? (string)token : token.ToString(Newtonsoft.Json.Formatting.None);
            // For types other than string, a token goes through ToObject and a plain value through
            // Convert.ChangeType. Either one throws when the value cannot convert.
            return token != null ? token.ToObject(type) : Convert.ChangeType(value, type);
        }
        #endregion
        #region jsonItemToHash
        /// <summary>
        /// Splits a JSON list of flat objects as text, not by parsing. CR, LF and optionally spaces
        /// are removed, spaces inside values included. Every '[' and ']' is removed, then the text
        /// is split on "},". Example: [{"a":1},{"a":2}] gives two tables. A nested object ending in
        /// "}," inside an item also splits it.
        /// </summary>
        public static List<Hashtable> jsonItemToHash(string datatext, bool isTrimspace = true)
        {
            datatext = datatext.Replace("\r", "");
            datatext = datatext.Replace("\n", "");
            if (isTrimspace)
                datatext = datatext.Replace(" ", "");
            //截取items后面的
            datatext = datatext.Replace("{[", "");
            datatext = datatext.Replace("[", "");
            datatext = datatext.Replace("]}", "");
            datatext = datatext.Replace("]", "");
            string[] splittext = Regex.Split(datatext, "},");

            List<Hashtable> data = new List<Hashtable>();
            //创建list

            for (int i = 0; i < splittext.Length; i++)
            {
                //开始读取标签
                if (i != splittext.Length - 1)
                    data.Add(jsonToHash(splittext[i] + "}"));
                // The last piece keeps its own closing '}', so nothing is added to it. Empty input
                // gives one piece and therefore one empty table.
                if (i == splittext.Length - 1) //需要加入括号
                    data.Add(jsonToHash(splittext[i]));
            }
            return data;
        }
        #endregion

        #region 版本升级
        #region 下载包值代码
        /// <summary>
        /// Its single object parameter fits a thread start. obj must be an object[] whose first
        /// element is the list from getUpdatePack. Nothing here catches, so any exception ends the
        /// call.
        /// </summary>
        public static void downLoadUpdate(object obj)//版本升级 
        {
            //文件保存目录路径 
            String savePath = TempVar.Cache.getSavePath() + "\\Update";


            // Each table needs "filename" and "version" keys, or ToString on a null value throws.
            List<System.Collections.Hashtable> hash = (List<System.Collections.Hashtable>)((object[])obj)[0];
            //创建文件夹
            if (Directory.Exists(savePath) == false)
            {
                FileClass.BulidDir(savePath);
            }
            //开始下载文件
            foreach (Hashtable returnhash in hash)
            {

                //下载地址
                string filename = returnhash["filename"].ToString();
                //下载版本
                string ver = returnhash["version"].ToString();
                //下载文件体
                if (VersionCompare(ProjectClass.ToolVersion, ver))
                {
                    byte[] data = FileClass.DownFile(TempVar.base66Url + "avg/update/" + filename, 1000);


                    #region 创建OUP文件，写回Json数据
                    // Example: version "1.2.3" is saved as update_123.oup. Versions "1.23" and
                    // "12.3" both map to the same file name.
                    FileClass.ByteToFile(savePath + "\\update_" + ver.Replace(".", "") + ".oup", data);
                }
                #endregion
                //操作mod下的注册表，曝光的高债耦合。
                RegistryUser reg = new RegistryUser();
                // Runs for every entry, including ones that were not downloaded. That reads an
                // .oup file left from an earlier run, and when none exists getOUPData gives null
                // and the UpdateInfo access throws.
                reg.writeREG(
                    "ORGVersionMsg",//设计要求必须带值，就得写死
                    getOUPData(savePath + "\\update_" + ver.Replace(".", "") + ".oup").UpdateInfo);
                // Set inside the loop, so it becomes true after the first entry. getUpdatePack
                // hands over at most one entry.
                TempVar.DownUpdateFileEnd = true; //线程升级完成
            }
        }

        /// <summary>
        /// Reads the .oup header: a 4-byte Int32 length in the machine's byte order, then that many
        /// bytes, which are handed to ReadData and OUPItem. Any failure, such as a missing file or
        /// a negative length, gives null. Closing twice in the catch and finally is harmless for
        /// these streams.
        /// </summary>
        private static OUPItem getOUPData(string file)
        {
            FileStream stream = null;
            BinaryReader reader = null;
            try
            {
                stream = new FileStream(file, FileMode.Open, FileAccess.Read,
                    FileShare.Read);
                reader = new BinaryReader(stream);
                stream.Seek(0x00, SeekOrigin.Begin);
                //获取json数据
                byte[] infostrlen = new byte[4];
                reader.Read(infostrlen, 0, infostrlen.Length);
                int intstrlen = BitConverter.ToInt32(infostrlen, 0);
                byte[] infoByte = new byte[intstrlen];
                // Read can return fewer bytes than asked for, for example when the file is shorter
                // than the stated length. The missing tail then stays zero.
                reader.Read(infoByte, 0, infoByte.Length);
                //byte[] 转换位 OUPItem
                OUPItem items = new OUPItem(new ReadData(infoByte));
                return items;
            }
            catch
            {
                if (stream != null)
                    stream.Close();
                if (reader != null)
                    reader.Close();
                return null;
            }
            finally
            {
                if (stream != null)
                    stream.Close();
                if (reader != null)
                    reader.Close();
            }

        }
        #endregion
        #region 在线取升级包
        /// <summary>
        ///  获取升级包 
        /// </summary>
        /// <returns></returns>
        public static List<Hashtable> getUpdatePack()
        {
            // Returns null when the server's "srv" version is not newer than the tool's, or on any
            // failure. Otherwise it returns a list holding only the highest-version entry of
            // "list", with every value converted to a string. An empty "list" gives an empty list,
            // not null.
            List<Hashtable> hash = new List<Hashtable>();
            try
            {
                string url = "";
                url = TempVar.base66Url + "avg/renvalor_version_orange.php?cv=" + ProjectClass.ToolVersion;
                Hashtable returnHash = jsonToHash(requestURL(url));
                // A missing "srv" key throws NullReferenceException here, and the catch turns it
                // into null.
                string ver = returnHash["srv"].ToString(); //引导是根据返回的srv是否比本地版本新来进行升级，
                //srv返回的是一个最大新版本，如本地比srv高，是不需要升级的（已经在比较版本前做了判断）
                if (!VersionCompare(ProjectClass.ToolVersion, ver))
                {
                    return null;
                }
                // "list" has to be a JSON array of objects. If it is missing or null, the loop
                // throws, and the catch gives null.
                JToken httpbuf = (JToken)returnHash["list"];
                {
                    JArray array = (JArray)httpbuf;
                    foreach (JObject httpjson in array)
                    {
                        hash.Add(AllHashToString(jsonToHash(httpjson)));
                    }
                }
            }
            catch { return null; }
            // Runs after the try block, so an entry without a "version" key throws to the caller
            // instead of giving null.
            return getMaxVer(hash);
        }

        public static string getNeedVersions(List<Hashtable> hash)
        {
            // Each table becomes "{name=value,...}" and the tables are joined with ';'. The order
            // of names follows Hashtable enumeration. An empty list gives "", and a null value
            // throws.
            string versionInfo = "";
            List<string> verList = new List<string>();

            for (int i = 0; i < hash.Count; i++)
            {
                string vertext = "{";
                foreach (DictionaryEntry d in hash[i])
                {
                    vertext = vertext + d.Key.ToString() + "=" + d.Value.ToString() + ",";
                }
                // For an empty table this removes the opening '{', so that table comes out as just
                // "}".
                vertext = vertext.Remove(vertext.Length - 1); //去掉最后的","
                vertext = vertext + "}";
                verList.Add(vertext);
            }
            versionInfo = String.Join(";", verList.ToArray());
            return versionInfo;
        }
        #endregion

        /// <summary>
        /// 字符串转URL编码
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string URLEncode(string str)
        {
            // Writes every UTF-8 byte as '%' plus lowercase hex without zero padding, so "a"
            // becomes "%61" and a newline becomes "%a". The Base64 text from GetPutAction contains
            // no characters below 0x2B, so every byte there gets two digits.
            StringBuilder sb = new StringBuilder();
            byte[] byStr = System.Text.Encoding.UTF8.GetBytes(str);
            for (int i = 0; i < byStr.Length; i++)
            {
                sb.Append(@"%" + Convert.ToString(byStr[i], 16));
            }

            return (sb.ToString());
        }

        #region VersionCompare比较版本号大小，后者比前者大返回true，否则返回false
        /// <summary>
        /// Compares the versions segment by segment as integers, and the first segment that differs
        /// decides. Example: "1.9.0" against "1.10.0" compares 9 with 10 and returns true. Equal
        /// versions give false.
        /// </summary>
        public static bool VersionCompare(string verNow, string verWeb)
        {
            string[] now = verNow.Split('.');
            string[] web = verWeb.Split('.');
            // The loop follows verNow's segment count, so extra segments in verWeb are ignored:
            // "1.2" against "1.2.1" gives false. A shorter verWeb or a non-numeric segment throws,
            // and the catch returns false.
            for (int i = 0; i < now.Length; i++)
            {
                try
                {
                    int na = Convert.ToInt32(now[i]);
                    int nb = Convert.ToInt32(web[i]);
                    if (na < nb) return true;
                    if (na > nb) return false;
                }
                catch
                {
                    return false;
                }
            }

            return false;
        }
        #endregion
        #region 返回值最大的版本
        private static List<Hashtable> getMaxVer(List<Hashtable> hash)
        {
            // One entry returns the same list instance, not a copy.
            if (hash.Count == 0) return new List<Hashtable>();
            if (hash.Count == 1) return hash;

            Hashtable h = hash[0];
            for (int i = 1; i < hash.Count; i++)
            {
                // The current best is replaced only by a strictly newer version, so when versions
                // tie the earliest entry wins. A missing "version" key throws.
                if (VersionCompare(h["version"].ToString(), hash[i]["version"].ToString()))
                {
                    h = hash[i];
                }
            }
            return new List<Hashtable> { h };
        }
        #endregion
        #endregion
        #region 购买素材
        /// <summary>
        /// Returns null unless the reply parses and its status is exactly 1. Otherwise the table
        /// holds status as an int, msg as a string, and data parsed again into its own table.
        /// </summary>
        public static Hashtable getUpdateMall()//素材商城商品
        {
            //创建返回Hashtable
            Hashtable returnHash = new Hashtable();
            try
            {
                string url = "";
                url = TempVar.baseurl + "action=res_store_v";
                Hashtable hash = jsonToHash(requestURL(url));

                // A missing status or a non-integer status throws, and the catch gives null.
                int status = int.Parse(hash["status"].ToString());
                if (status != 1) return null;
                returnHash.Add("status", status);

                string msg = hash["msg"].ToString();
                returnHash.Add("msg", msg);

                // The data token's text is parsed again. If data is not a JSON object, jsonToHash
                // logs the failure and gives an empty table, not null.
                Hashtable data = jsonToHash(hash["data"].ToString());
                returnHash.Add("data", data);
            }
            catch { return null; }
            return returnHash;
        }
        #endregion

        #region 域名读取与路径规划代码部分
        public static void ReadUrl()
        {
            // With a config file present, isTest == "true" picks the Test_ keys and anything else
            // picks the production keys. The report host uses the baseReport key in both cases.
            // CloudClass.HOST is set only from the config file.
            if (ReadXMLClass.ExistsConfig())
            {
                if (ReadXMLClass.ReadXML("//WebSet", "isTest") == "true")
                {
                    BASE_URL = ReadXMLClass.ReadXML("//WebSet", "Test_BASE_URL");
                    BASE_CG_URL = ReadXMLClass.ReadXML("//WebSet", "Test_BASE_CG_URL");
                    BASE_REPORT = ReadXMLClass.ReadXML("//WebSet", "baseReport");
                    TempVar.baseurl = ReadXMLClass.ReadXML("//WebSet", "Test_baseurl");
                    TempVar.base66Url = ReadXMLClass.ReadXML("//WebSet", "Test_base66Url");
                    TempVar.cgUrl = ReadXMLClass.ReadXML("//WebSet", "Test_cgUrl");
                }
                else
                {
                    BASE_URL = ReadXMLClass.ReadXML("//WebSet", "BASE_URL");
                    BASE_CG_URL = ReadXMLClass.ReadXML("//WebSet", "BASE_CG_URL");
                    BASE_REPORT = ReadXMLClass.ReadXML("//WebSet", "baseReport");
                    TempVar.baseurl = ReadXMLClass.ReadXML("//WebSet", "baseurl");
                    TempVar.base66Url = ReadXMLClass.ReadXML("//WebSet", "base66Url");
                    TempVar.cgUrl = ReadXMLClass.ReadXML("//WebSet", "cgUrl");
                }
                CloudClass.HOST = ReadXMLClass.ReadXML("//WebSet", "OSS_URL");
            }
            else
            {
                // Fixed defaults used when there is no config file. CloudClass.HOST is left as it
                // was in this case.
                BASE_URL = "http://cg.gamehub.example/api/";
                BASE_CG_URL = "http://cg.gamehub.example/";
                BASE_REPORT = "http://report.gamehub.example/";
                TempVar.baseurl = @"http://www.gamehub.example/api/tool?";
                TempVar.base66Url = "http://www.gamehub.example/";
                TempVar.cgUrl = "http://cg.gamehub.example";
            }
        }
        #endregion
        #region 字体
        #region 官方字体网址
        private static Hashtable getOfficialFontsPath()
        {
            // Builds a new fixed table of font name to URL on every call. GetFontDownUrl calls it
            // once, while fontHash is still null.
            return new Hashtable
            {
            {"方正粗倩简体", CLOUD_BASE_URL+"/spec/font/FZCQJW.TTF"},
			{"方正粗谭黑简体", CLOUD_BASE_URL+"/spec/font/FZCTHJW.TTF"},
            {"方正粗金陵简体", CLOUD_BASE_URL+"/spec/font/FZCuJinLJW.ttf"},
            {"方正大标宋简体", CLOUD_BASE_URL+"/spec/font/FZDBSJW.TTF"},
            {"方正大草简体", CLOUD_BASE_URL+"/spec/font/FZDCJW.TTF"},
            {"方正古仿简体", CLOUD_BASE_URL+"/spec/font/FZGuFangJW.ttf"},
            {"方正黄草简体", CLOUD_BASE_URL+"/spec/font/FZHCJW.TTF"},
            {"方正华隶简体", CLOUD_BASE_URL+"/spec/font/FZHLJW.TTF"},
            {"方正琥珀简体", CLOUD_BASE_URL+"/spec/font/FZHPJW.TTF"},
            {"方正静蕾简体", CLOUD_BASE_URL+"/spec/font/FZJLJW.TTF"},
            {"方正俊黑简体_纤", CLOUD_BASE_URL+"/spec/font/FZJunHJW_Xian.TTF"},
            {"方正剪纸简体", CLOUD_BASE_URL+"/spec/font/FZJZJW.TTF"},
            {"方正卡通简体", CLOUD_BASE_URL+"/spec/font/FZKATJW.TTF"},
            {"方正楷体拼音字库01", CLOUD_BASE_URL+"/spec/font/FZKTPY.TTC"},
            {"方正兰亭圆简体", CLOUD_BASE_URL+"/spec/font/FZLanTYJW.ttf"},
            {"方正隶变繁体", CLOUD_BASE_URL+"/spec/font/FZLBFW.TTF"},
            {"方正兰亭黑简体", CLOUD_BASE_URL+"/spec/font/FZLTHJW.TTF"},
            {"方正喵呜简体", CLOUD_BASE_URL+"/spec/font/FZMiaoWuJ.TTF"},
            {"方正品尚黑简体", CLOUD_BASE_URL+"/spec/font/FZPSHJW.TTF"},
            {"方正胖娃简体", CLOUD_BASE_URL+"/spec/font/FZPWJW.TTF"},
            {"方正咆哮简体", CLOUD_BASE_URL+"/spec/font/FZPXJW.ttf"},
            {"方正清刻本悦宋简体", CLOUD_BASE_URL+"/spec/font/FZQKBYSJW.TTF"},
            {"方正少儿简体", CLOUD_BASE_URL+"/spec/font/FZSEJW.TTF"},
            {"方正尚酷简体", CLOUD_BASE_URL+"/spec/font/FZShangKJW.TTF"},
            {"方正水云简体_中", CLOUD_BASE_URL+"/spec/font/FZShuiYJW_Zhong.TTF"},
            {"方正瘦金书简体", CLOUD_BASE_URL+"/spec/font/FZSJSJW.TTF"},
            {"方正宋刻本秀楷简体", CLOUD_BASE_URL+"/spec/font/FZSKBXKJW.TTF"},
            {"方正舒体简体", CLOUD_BASE_URL+"/spec/font/FZSTJW.TTF"},
            {"方正苏新诗柳楷简体", CLOUD_BASE_URL+"/spec/font/FZSXSLKJW.TTF"},
            {"方正魏碑简体", CLOUD_BASE_URL+"/spec/font/FZWBJW.TTF"},
            {"方正行黑简体", CLOUD_BASE_URL+"/spec/font/FZXHJW.TTF"},
            {"方正像素14", CLOUD_BASE_URL+"/spec/font/FZXIANGSU14.TTF"},
            {"方正显仁简体", CLOUD_BASE_URL+"/spec/font/FZXRJW.TTF"},
            {"方正细珊瑚简体", CLOUD_BASE_URL+"/spec/font/FZXSHJW.TTF"},
            {"方正小篆体", CLOUD_BASE_URL+"/spec/font/FZXZTFW.TTF"},
            {"方正颜宋简体", CLOUD_BASE_URL+"/spec/font/FZYanSJW.ttf"},
            {"方正硬笔行书简体", CLOUD_BASE_URL+"/spec/font/FZYBXSJW.TTF"},
            {"方正韵动特黑简体", CLOUD_BASE_URL+"/spec/font/FZYDTHJW.TTF"},
            {"方正艺黑简体", CLOUD_BASE_URL+"/spec/font/FZYHJW.TTF"},
            {"方正姚体简体", CLOUD_BASE_URL+"/spec/font/FZYTJW.TTF"},
            {"方正稚艺简体", CLOUD_BASE_URL+"/spec/font/FZZHYJW.TTF"},
            {"方正字迹-佛君包装简体", CLOUD_BASE_URL+"/spec/font/FZZJ-FJBZJW.TTF"},
            {"方正字迹-管峻楷书简体", CLOUD_BASE_URL+"/spec/font/fzzj-gjksjw.ttf"},
            {"方正字迹-洪俊硬笔行草简体", CLOUD_BASE_URL+"/spec/font/FZZJ-HJYBXCJW.ttf"},
            {"方正字迹-吕建德行楷简体", CLOUD_BASE_URL+"/spec/font/FZZJ-LJDXKJW.ttf"},
            {"方正字迹-邢体草书简体", CLOUD_BASE_URL+"/spec/font/FZZJ-XTCSJW.ttf"},
            {"方正字迹－曾正国行楷简体", CLOUD_BASE_URL+"/spec/font/FZZJ-ZZGXKJW.ttf"},
            {"方正藏意汉体简体", CLOUD_BASE_URL+"/spec/font/FZZYHTJW.TTF"},
            {"方正综艺简体", CLOUD_BASE_URL+"/spec/font/FZZYJW.TTF"},
            {"方正正中黑简体", CLOUD_BASE_URL+"/spec/font/FZZZHONGJW.TTF"},
            };
        }
        #endregion
        #region 新方法添加字体字典项
        /// <summary>
        /// 添加新字体下载地址
        /// </summary>
        /// <param name="fontName">字体名称</param>
        /// <param name="fontFile">字体后台下载地址后半部</param>
        public static void AddFontHash(string fontName, string fontFile)
        {
            if (fontHash == null)
            {
                fontHash = new Hashtable();
            }
            // The first URL registered for a name wins, and later calls with the same name are
            // ignored.
            if (!fontHash.ContainsKey(fontName))
            {
                fontHash.Add(fontName, CLOUD_BASE_URL + "/spec/font/" + fontFile);
            }
        }
        #endregion
        #region 根据输入字体名查出字体路径
        public static string GetFontDownUrl(string _fontname)
        {
            if (fontHash == null) { fontHash = getOfficialFontsPath(); }
            // A known name gives its download URL. Lookup is by exact, case-sensitive name.
            if (fontHash.ContainsKey(_fontname))
                return fontHash[_fontname].ToString();
            else
            {
                // An unknown name gives a web-search address for that name, with no scheme and no
                // URL encoding, not a font file.
                return "www.baidu.com/s?wd=" + _fontname;
            }
        }
        #endregion
        #endregion
        #region 素材管理通过
        //工程文件列表信息
        public static string GetDownFileInfoUrl()
        {
            // TempVar.uInfo must be set, meaning someone is logged in, or this throws
            // NullReferenceException.
            return BASE_CG_URL + "interapi/project/v1/list/get_filelist_count?sessionid=" + TempVar.uInfo.SessionId +"&source=0";
        }
        //工程文件列表
        public static string GetDownFileUrl(int page, int limit, int modnum)
        {
            // page, limit and modnum are sent as leftnum without checks. Same login requirement as
            // the count URL above.
            return BASE_CG_URL + "interapi/project/v1/list/get_filelist?sessionid=" + TempVar.uInfo.SessionId + "&source=0" +
                "&page=" + page + "&limit=" + limit + "&leftnum=" + modnum;
        }
        #endregion
        #region 在线客服api
        public static string GetOpenCustom()
        {
            return TempVar.base66Url + "interapi/tool/v1/tool/get_call_center_url_pc";
        }
        #endregion

        #region 签名
        //时间戳
        public static double GetTimeStamp(bool inSeconds = true)
        {
            //以1970年1月1日为基点，得到服务器时间戳
            TimeSpan ts = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
            // Time since the Unix epoch in UTC, fraction included: seconds by default,
            // milliseconds when inSeconds is false.
            double ret;
            if (inSeconds)//判断是否精确到秒
            {
                ret = ts.TotalSeconds;
            }
            else
            {
                ret = ts.TotalMilliseconds;
            }
            return ret;
        }

        //获取url和sign
        public static object[] GetPutUrl(string request)
        {
            //获取设备类型
            string device_code = System.Environment.OSVersion.ToString();
            //获取版本号
            string tool_cur_ver = ProjectClass.ToolVersion;
            //获取时间戳
            string baseTime = GetTimeStamp(true).ToString();
            // Returns {timestamp text, full URL}. The eight parameters are signed through
            // GetSignMd5, and the same baseTime text goes into both the signature and the query,
            // so they match. The query is written in fixed order with only device_code
            // URL-encoded.
            List<SortObject> waitforsort = new List<SortObject>();
            waitforsort.Add(new SortObject("device_code", device_code));
            waitforsort.Add(new SortObject("sv", ""));
            waitforsort.Add(new SortObject("tool_cur_ver", tool_cur_ver));
            waitforsort.Add(new SortObject("skey", ""));
            waitforsort.Add(new SortObject("nt", "get"));
            waitforsort.Add(new SortObject("ts", baseTime.ToString()));
            waitforsort.Add(new SortObject("token", ""));
            waitforsort.Add(new SortObject("source", "0"));
            // GetSignMd5 sorts the list again, so this sort does not change the signature.
            waitforsort.Sort(new SortComparer());
            //获取字符串
            string str = "device_code=" + HttpUtility.UrlEncode(device_code) + "&sv="
                 + "&tool_cur_ver=" + tool_cur_ver + "&skey=" + "&nt=get&ts=" + baseTime + "&token=" + "&source=0";
            //sign参数
            string finalStr = TempVar.cgUrl + request + str + "&sign=" + GetSignMd5(waitforsort);
            object[] result = new object[] { baseTime, finalStr };
            return result;
        }
        /// <summary>
        /// 将上传信息序列化为json字符串
        /// </summary>
        /// <param name="ht"></param>
        /// <param name="time"></param>
        /// <returns></returns>
        public static string GetPutAction(Hashtable ht, String time)
        {
            // Returns just "auth=" when the MD5 text is shorter than ten characters.
            if (FileClass.GetMD5HashFromByte(Encoding.UTF8.GetBytes(time)).Length < 10)
            {
                return "auth=";
            }
            // Changes the caller's table: "r" is set to the first ten characters of the MD5 of the
            // timestamp text.
            ht["r"] = FileClass.GetMD5HashFromByte(Encoding.UTF8.GetBytes(time)).Substring(0, 10);
            // Goes to JSON, then code-page Base64, then the percent-encoding of URLEncode.
            return "auth=" + URLEncode(StringToBase64(HashToJson(ht)));
        }
        /// <summary>
        /// 将ht（哈希表）序列化为json字符串
        /// </summary>
        /// <param name="ht"></param>
        /// <returns></returns>
        public static string HashToJson(Hashtable ht)
        {
            // Builds flat JSON by hand, with every value written as a quoted string from ToString.
            // Example: {a=1} gives {"a":"1"}. Quotes and backslashes are not escaped. Non-string
            // keys or null values throw.
            ArrayList jsonList = new ArrayList();
            StringBuilder sb = new StringBuilder();
            sb.Append("{");
            foreach (string key in ht.Keys)
            {
                sb.Append("\"" + key + "\":\"" + ht[key].ToString() + "\",");
            }

            // Removes the last ','. For an empty table it removes the opening '{' instead, so the
            // result is just "}".
            sb.Remove(sb.Length - 1, 1);
            sb.Append("}");
            return sb.ToString();
        }

        //生成sign
        public static string GetSignMd5(List<SortObject> waitforsort)
        {
            // Sorts the caller's list in place. Each value is encoded character by character, and
            // the pairs are joined as key=value with '&' between them. The text is hashed by
            // MakePack_New.makeMd5. Keys are not encoded, and an empty value contributes "key=".
            string md5Sign = "";
            //调用排序函数
            waitforsort.Sort(new SortComparer());
            //关键部分，将参数拼装成字符串，必须使用UTF8编码
            for (int i = 0; i < waitforsort.Count; i++)
            {
                string value = waitforsort[i].Value;
                StringBuilder result = new StringBuilder();
                //循环转换值中的特殊字符
                for (int j = 0; j < value.Length; j++)
                {
                    string charS = value[j].ToString();
                    // A character that UrlEncode leaves alone is kept. Changed ones are
                    // upper-cased, so "a/b c" becomes "a%2Fb+c": the space turns into '+', which
                    // upper-casing does not change.
                    string Encodeing = HttpUtility.UrlEncode(charS, Encoding.UTF8);
                    if (charS == Encodeing)
                        result.Append(charS);
                    else
                        result.Append(Encodeing.ToUpper());
                }

                md5Sign += (i == 0 ? "" : "&") + waitforsort[i].Key + "=" + result;
            }
            return MakePack_New.makeMd5(md5Sign);//返回md5加密形式的 sign
        }
        #endregion

    }
}
