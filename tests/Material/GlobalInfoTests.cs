/*
 * Covers GlobalInfo.Load in its two start modes, each followed by assertions on GlobalInfo's
 * static state. "game_main" reads a base64-encoded XML config from the user's materialGirl folder
 * and an urlTemplate.Config from the working folder. "maingame" takes its values from the argument
 * dictionary and the saved download-history record. Each test moves any existing user file aside
 * to a ".testbackup" name, writes its own file, and puts the original back in finally, so a run
 * leaves the user's files as they were. Both tests share GlobalInfo's static fields, so each
 * asserts right after its own Load.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using Material.Proxy;
using Xunit;

namespace Tests.Material
{
    /// <summary>The browser's start-up state (Material.Proxy's GlobalInfo) in its two start modes.</summary>
    public class GlobalInfoTests
    {
        /// <summary>
        /// Encodes text as UTF-8 and then base64. The config file as a whole and each xval inside
        /// it are encoded this way; for example, B64("9") gives "OQ==".
        /// </summary>
        static string B64(string s) { return Convert.ToBase64String(Encoding.UTF8.GetBytes(s)); }

        /// <summary>
        /// Started on its own ("game_main"): the saved config (Documents/materialGirl/material.config,
        /// base64 of the XML that Save writes) and urlTemplate.Config in the working folder are read,
        /// then the project folders are built. Only one game_main load can run per process: the
        /// config file stays open.
        /// </summary>
        [Fact]
        public void StandaloneStart_ReadsSavedConfigAndUrlTemplates_ThenBuildsProjectFolders()
        {
            string configDir = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "/materialGirl";
            string config = configDir + "/material.config";
            string backup = config + ".testbackup";
            // A fresh folder named from a GUID keeps parallel or repeated runs apart. The "N"
            // format writes the GUID as 32 hex digits without hyphens.
            string work = Path.Combine(Path.GetTempPath(), "mg" + Guid.NewGuid().ToString("N"));
            string root = Path.Combine(work, "project");
            string oldDir = Environment.CurrentDirectory;
            Directory.CreateDirectory(configDir);
            Directory.CreateDirectory(work);
            // Moves the user's real config aside so that Load reads only the file written below;
            // the finally block moves it back.
            if (File.Exists(config)) File.Move(config, backup);
            try
            {
                // The XML is encoded twice: the whole document is base64, and each xval inside it
                // is base64 again. SessionID and FaceFullPath get empty xvals, so Load must accept
                // empty values.
                File.WriteAllText(config, B64("<?xml version=\"1.0\" encoding=\"utf-8\" ?><root>"
                    + "<version xval=\"" + B64("2.5") + "\"/><Resolution xval=\"" + B64("1280*720") + "\"/>"
                    + "<ProjectRootDirectory xval=\"" + B64(root) + "\"/>"
                    + "<userInfo><IsUserExist xval=\"" + B64("true") + "\"/><UserName xval=\"" + B64("小明") + "\"/>"
                    + "<Password xval=\"" + B64("pw") + "\"/><UID xval=\"" + B64("9") + "\"/><SessionID xval=\"\"/>"
                    + "<FaceFullPath xval=\"\"/><IsRemember xval=\"" + B64("true") + "\"/><IsAuto xval=\"" + B64("false") + "\"/></userInfo></root>"));
                // Unlike the config, the URL template is plain XML. Category1 separates its query
                // parameters with a comma, and the assertion on Category1 below expects "&" after
                // loading.
                File.WriteAllText(Path.Combine(work, "urlTemplate.Config"),
                    "<urls><URL xval=\"http://127.0.0.1:1\"/><Category1 xval=\"/top?uid={0},sessionid={1}\"/></urls>");
                // Load reads urlTemplate.Config from the current directory, so the directory is
                // switched to the temp folder before the call.
                Environment.CurrentDirectory = work;

                // Load must come first, because BuildProjectDirectory creates its folders under
                // the ProjectRootDirectory that Load read from the config.
                GlobalInfo.Load(new Dictionary<string, string> { { "owner", "game_main" } });
                GlobalInfo.BuildProjectDirectory();

                Assert.True(GlobalInfo.IsIndependent);
                Assert.Equal("2.5", GlobalInfo.Version);
                Assert.Equal("1280*720", GlobalInfo.Resolution);
                // The width is parsed from the "W*H" resolution string, so "1280*720" gives 1280.
                Assert.Equal(1280, UiFunctions.GetResolutionWidth());
                Assert.Equal(root, GlobalInfo.ProjectRootDirectory);
                Assert.True(GlobalInfo.IsUserExist);
                Assert.Equal("小明", GlobalInfo.CurrentUserInfo.UserName);
                Assert.Equal("9", GlobalInfo.CurrentUserInfo.UID);
                Assert.Equal("pw", GlobalInfo.CurrentUserInfo.Password);
                Assert.True(GlobalInfo.CurrentUserInfo.IsRemember);
                Assert.False(GlobalInfo.CurrentUserInfo.IsAuto);
                Assert.Equal("http://127.0.0.1:1", GlobalInfo.AppBaseUrl);
                Assert.Equal("/top?uid={0}&sessionid={1}", GlobalInfo.AppUrlInfo.Category1);
                // Eight folders are expected under the root, two levels deep, for example
                // Audio/BGM and Graphics/UI.
                foreach (string dir in new[] { "Audio/BGM", "Audio/SE", "Audio/Voice", "Graphics/Background", "Graphics/Face", "Graphics/Half", "Graphics/Mood", "Graphics/UI" })
                    Assert.True(Directory.Exists(Path.Combine(root, dir)), dir);

                // Saved again, the remembered password is kept encrypted for this user, not in plain base64.
                GlobalInfo.Save();
                // The browser keeps the config open while it runs; the test closes it to read it.
                ((Stream)typeof(GlobalInfo).GetField("_configFileStream", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Close();
                // Reading the saved file reverses the save: base64 of the whole file, then UTF-8,
                // then XML, then the xval attribute.
                XmlDocument saved = new XmlDocument();
                saved.LoadXml(Encoding.UTF8.GetString(Convert.FromBase64String(File.ReadAllText(config))));
                string password = saved.SelectSingleNode("root/userInfo/Password/@xval").Value;
                // B64("pw") is "cHc=", so a password saved the old way would be this value.
                Assert.NotEqual(B64("pw"), password);
                // The value is base64 of the DPAPI-protected bytes, with no extra entropy and
                // CurrentUser scope, so only the same Windows user can unprotect it back to "pw".
                Assert.Equal("pw", Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(password), null, DataProtectionScope.CurrentUser)));
            }
            finally
            {
                // The working directory is restored first, because the temp folder cannot be
                // deleted while it is still the current directory on Windows.
                Environment.CurrentDirectory = oldDir;
                File.Delete(config);
                if (File.Exists(backup)) File.Move(backup, config);
                // The recursive delete removes the project folders that BuildProjectDirectory
                // created under the temp folder.
                Directory.Delete(work, true);
            }
        }

        /// <summary>Started by the editor ("maingame"): everything comes from the arguments, the
        /// name and password in base64, and the download history from its record file.</summary>
        [Fact]
        public void EditorStart_TakesItsArguments_AndTheSavedHistory()
        {
            // The download-history record sits under the roaming ApplicationData folder, apart
            // from the config.
            string record = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "/SE.materialGirl.goodsrecord";
            string backup = record + ".testbackup";
            if (File.Exists(record)) File.Move(record, backup);
            try
            {
                // The record is written with the same UiFunctions helper that Load uses to read it
                // back. Its key "3_bgm" maps to the gid list "11,12".
                UiFunctions.SaveHashtableToFile(record, new Hashtable { { "3_bgm", "11,12" } });
                // "bad" is not in "W*H" form, so it exercises the resolution fallback. The user
                // name and password are passed base64-encoded, while UID and SessionID are passed
                // as plain text.
                GlobalInfo.Load(new Dictionary<string, string>
                {
                    { "owner", "maingame" }, { "project_version", "3.1" }, { "Resolution", "bad" },
                    { "ResourceManager_Root", "/tmp/p" }, { "URL", "http://127.0.0.1:2" },
                    { "UserName", UiFunctions.SetStringToBase64("小明") }, { "Password", UiFunctions.SetStringToBase64("pw") },
                    { "UID", "7" }, { "SessionID", "abc" },
                });

                // An editor start is not independent and counts as a first load.
                Assert.False(GlobalInfo.IsIndependent);
                Assert.True(GlobalInfo.IsFirstLoading);
                Assert.Equal("3.1", GlobalInfo.Version);
                Assert.Equal("/tmp/p", GlobalInfo.ProjectRootDirectory);
                Assert.Equal("http://127.0.0.1:2", GlobalInfo.AppBaseUrl);
                Assert.Equal("小明", GlobalInfo.CurrentUserInfo.UserName);
                Assert.Equal("pw", GlobalInfo.CurrentUserInfo.Password);
                Assert.Equal("abc", GlobalInfo.CurrentUserInfo.SessionID);
                // In this mode the history comes from the record file, not from the arguments.
                Assert.Equal("11,12", GlobalInfo.HistoryGoodsGidsTable["3_bgm"]);
                // A resolution that is not "W*H" falls back to 960x540.
                Assert.Equal(960, UiFunctions.GetResolutionWidth());
                Assert.Equal(540, UiFunctions.GetResolutionHeight());
            }
            finally
            {
                // The record written by the test is removed before any backup is moved back, so
                // File.Move does not hit an existing file.
                File.Delete(record);
                if (File.Exists(backup)) File.Move(backup, record);
            }
        }
    }
}
