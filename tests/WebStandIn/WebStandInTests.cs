/*
 * Runs the editor's dialogs and network tasks against the fixture's local web server and checks
 * what both sides end up holding. The constructor points the editor at the fixture's base URL, and
 * each test signs in a fresh account through phone() and signedIn(). signedIn() sets
 * TempVar.uInfo, the global session that later calls read. Most tests run inside EditorHost.Run
 * and poll with Until for asynchronous results. They also read files the server writes under
 * web.DataDir, such as the SMS code and state.json. The catalogue test instead loads GlobalInfo
 * and calls Business synchronously.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DataStructure;
using Material.Logic;
using Material.Proxy;
using MelvoBex.Dialog._1;
using MelvoBex.Dialog._2;
using MelvoBex.Dialog._9;
using MelvoBex.Mall;
using MelvoBex.Root;
using RENVALOR;
using RENVALOR.AsyncTask;
using RENVALOR.AsyncTaskEvent;
using RENVALOR.OSS;
using Tests.MelvoBex;
using Xunit;
using static Tests.MelvoBex.Dialogs.DialogKit;

namespace Tests.WebStandIn
{
    /// <summary>
    /// The editor's own calls to the web stand-in that no dialog test makes: registration, the session
    /// check, the service hosts (o_load_url.php) and the cloud project list; and the material browser's
    /// catalogue module in its own envelope.
    /// </summary>
    [Collection("editor")]
    public class WebStandInTests : IClassFixture<WebStandInFixture>
    {
        /// <summary>
        /// Shared by every test in the class through IClassFixture; supplies BaseUrl, DataDir and
        /// SignIn.
        /// </summary>
        private readonly WebStandInFixture web;
        /// <summary>
        /// Static so numbers stay unique across the separate instances xUnit creates for each test.
        /// </summary>
        private static int accounts;

        public WebStandInTests(WebStandInFixture web)
        {
            this.web = web;
            // Runs before every test, so each one talks to this fixture's server.
            EditorHost.UseWeb(web.BaseUrl);
        }

        private static string phone()
        {
            // The first call yields "1360000" + "0001" = "13600000001"; Interlocked keeps
            // concurrent calls from sharing a number.
            return "1360000" + Interlocked.Increment(ref accounts).ToString("0000");
        }

        /// <summary>A new account, signed in as the editor keeps it.</summary>
        private UserInfo signedIn()
        {
            string p = phone();
            Dictionary<string, object> user = web.SignIn(p, "secret");
            // The assignment replaces the editor's global session; uid arrives as an object and is
            // converted to int.
            return TempVar.uInfo = new UserInfo(p, "secret", Convert.ToInt32(user["uid"]), (string)user["session_id"]);
        }

        private static void Leave(Control c)
        {
            // OnLeave is protected, so reflection calls it to run what each field does on losing
            // focus without moving real focus.
            typeof(Control).GetMethod("OnLeave", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { EventArgs.Empty });
        }

        [Fact]
        public void Registration_TheCodeSentMakesTheAccount_AndATakenNumberIsRefused()
        {
            EditorHost.Run(() =>
            {
                string p = phone();
                RegistrationWin r = new RegistrationWin();
                r.Show();
                try
                {
                    r.tbPhoneNumber.Text = p;
                    // Asking for a code makes the server write it to sms/<phone>.txt under
                    // DataDir, which is read back below.
                    Press(r, "btnGetCode");
                    // An enabled button1 shows the new number was accepted.
                    Assert.True(r.button1.Enabled);
                    r.tbIdentifyCode.Text = File.ReadAllText(Path.Combine(web.DataDir, "sms", p + ".txt"));
                    r.tbNickName.Text = "Alice";
                    r.tbPassword.Text = r.tbVerifyPassword.Text = "secret";
                    // Every field is left after all texts are set, so each leave handler sees the
                    // finished form.
                    foreach (Control c in new Control[] { r.tbPhoneNumber, r.tbIdentifyCode, r.tbNickName, r.tbPassword, r.tbVerifyPassword })
                        Leave(c);
                    using (AnswerBoxes(DialogResult.OK))   // 注册成功
                        r.function.upToRun();              // what 注册 runs on its thread
                    Assert.True(r.function.upTo);
                    Assert.True(Closed(r));
                }
                finally { if (!Closed(r)) r.Close(); }
                // Signing in with the new number proves the server created the account.
                Assert.NotNull(web.SignIn(p, "secret")["session_id"]);

                RegistrationWin again = new RegistrationWin();
                again.Show();
                try
                {
                    again.tbPhoneNumber.Text = p;
                    using (AnswerBoxes(DialogResult.OK))   // 该账号已存在
                        Press(again, "btnGetCode");
                    // A number that is already registered leaves button1 disabled.
                    Assert.False(again.button1.Enabled);
                }
                finally { again.Close(); }
            });
        }

        [Fact]
        public void SessionCheck_KeepsAKnownSession_AndSignsOutOnALostOne()
        {
            EditorHost.Run(() =>
            {
                UserInfo user = signedIn();
                TempVar.NewMallForm = null;
                SignInWin s = new SignInWin(false);
                // The check is private on SignInWin_F, so it is found by reflection and invoked on
                // s.function.
                MethodInfo check = typeof(global::MelvoBex.Dialog_F._1.SignInWin_F).GetMethod("process_sessionnext", BindingFlags.NonPublic | BindingFlags.Instance);
                try
                {
                    check.Invoke(s.function, null);        // the eight-minute tick
                    // Pumps for two seconds, letting window messages and finished async tasks run
                    // on this thread before the session is compared.
                    for (DateTime end = DateTime.Now.AddSeconds(2); DateTime.Now < end; Thread.Sleep(10))
                    {
                        Application.DoEvents();
                        AsyncTaskManager.Instance().DispatchAll();
                    }
                    // Same reference: a known session leaves uInfo untouched.
                    Assert.Same(user, TempVar.uInfo);

                    // Prefixing "lost" gives an id the server never issued, e.g. "abc" becomes
                    // "lostabc".
                    TempVar.uInfo = new UserInfo(user.UserName, "secret", user.UID, "lost" + user.SessionId);
                    using (AnswerBoxes(DialogResult.OK))   // 连接中断
                    {
                        check.Invoke(s.function, null);
                        // Signing out is observed as uInfo becoming null.
                        Until(() => TempVar.uInfo == null);
                    }
                }
                finally { s.Dispose(); }
            });
        }

        [Fact]
        public void ServiceHosts_PointTheObjectStoreAndCloudHostAtTheServer()
        {
            EditorHost.Run(() =>
            {
                UserInfo user = signedIn();
                // Cleared first so the wait below can only pass once the hosts response has set
                // them again.
                MiniOSS.URL = MiniOSS.OSS_HOST = WebClass.CLOUD_BASE_URL = "";
                AsyncFetchurlTask hosts = new AsyncFetchurlTask();
                hosts.eventSuccess += (TaskEventHandler)Delegate.CreateDelegate(typeof(TaskEventHandler), EditorHost.Window.function, "aft_eventSuccess");
                hosts.load(WebClass.getBaseUrl() + "o_load_url.php", false, false);
                Until(() => MiniOSS.OSS_HOST != "");
                // MiniOSS.URL is the base URL plus "api/", and the cloud host is the base URL with
                // its trailing slash removed.
                Assert.Equal(web.BaseUrl + "api/", MiniOSS.URL);
                Assert.Equal(web.BaseUrl.TrimEnd('/'), WebClass.CLOUD_BASE_URL);

                // A file uploaded to the object store it named comes back from the cloud host.
                byte[] data = Encoding.UTF8.GetBytes("a shared picture " + user.UID);
                AsyncUploadTask up = new AsyncUploadTask();
                bool uploaded = false;
                up.eventSuccess += t => uploaded = true;
                up.upload(user.SessionId, data, "Graphics/Other/shared.png", true);
                Until(() => uploaded);
                // The lowercase MD5 hex addresses the file as shareres/<first two hex
                // characters>/<full hash>.
                string md5 = Utils.MD5(data).ToLower();
                AsyncFetchurlTask down = new AsyncFetchurlTask();
                byte[] got = null;
                down.eventSuccess += t => got = ((TaskEventFetchurlRaw)t).content;
                down.load(WebClass.CLOUD_BASE_URL + "/shareres/" + md5.Substring(0, 2) + "/" + md5, true, false);
                Until(() => got != null);
                Assert.Equal(data, got);
            });
        }

        [Fact]
        public void CloudOpen_ListsTheProjectUnderItsNewTitle_WithTheLastSave()
        {
            EditorHost.Run(() =>
            {
                signedIn();
                // A new file manager and an empty project list keep earlier tests' projects out of
                // the listing.
                TempVar.Files = new UserFileManager();
                TempVar.ProjectList.Clear();
                EditorHost.NewProject("云工程");
                // Kept to check that the listed cloud project is this one.
                string guid = TempVar.Pdata.ProjectHard.ID;
                SystemWin win = new SystemWin(0);
                win.Show();
                // main1 is a private field, read through Field.
                Field<global::MelvoBex.Control.SystemData.Main>(win, "main1").txtTitle.Text = "云上的故事";
                ((Button)win.Controls.Find("btnOk", true)[0]).PerformClick();   // o_proj_modify.php
                // Polls the server's saved state until the new title appears, showing the modify
                // request arrived.
                Until(() => File.Exists(Path.Combine(web.DataDir, "state.json")) && File.ReadAllText(Path.Combine(web.DataDir, "state.json")).Contains("云上的故事"));

                CloudOpen d = new CloudOpen();
                d.Show();
                try
                {
                    Until(() => d.cloudProjceItem1.Items.Cast<itemEx>().Any(i => i.Name == "云上的故事"));
                    itemEx listed = d.cloudProjceItem1.Items.Cast<itemEx>().First(i => i.Name == "云上的故事");
                    Assert.Equal(guid, ((ProjectItem)listed.Tag).Guid);
                    // Selecting the item makes the dialog load its versions into
                    // cloudProjectItemC1.
                    d.cloudProjceItem1.SelectedItem = listed;  // asks for its published versions
                    CloudProjectItemC versions = Field<CloudProjectItemC>(d, "cloudProjectItemC1");
                    Until(() => versions.Items.Count > 0);
                    // At least one listed version must carry Guid2 "-1".
                    Assert.Contains(versions.Items.OfType<itemEx>(), i => ((ProjectItem2)i.Tag).Guid2 == "-1");
                }
                finally { d.Close(); }
            });
        }
    
        [Fact]
        public void MaterialCatalogue_CategoriesGoodsAndResources_InTheBrowsersEnvelope()
        {
            // Runs outside EditorHost.Run; the Business calls below return their lists directly.
            UserInfo user = signedIn();
            string uid = user.UID.ToString();
            // User name and password are Base64 encoded, as GlobalInfo expects them; URL points at
            // the server's material path.
            GlobalInfo.Load(new Dictionary<string, string>
            {
                { "owner", "maingame" }, { "project_version", "1.0" }, { "Resolution", "1280*720" },
                { "ResourceManager_Root", Path.GetTempPath() }, { "URL", web.BaseUrl + "material" },
                { "UserName", UiFunctions.SetStringToBase64(user.UserName) }, { "Password", UiFunctions.SetStringToBase64("secret") },
                { "UID", uid }, { "SessionID", user.SessionId },
            });
            Business business = new Business { ToolVersion = GlobalInfo.Version };
            // Each template is the application base URL joined with one entry of AppUrlInfo.
            business.CategoryListUrlTemplate = GlobalInfo.AppBaseUrl + GlobalInfo.AppUrlInfo.Category2;
            business.GoodsListUrlTemplate = GlobalInfo.AppBaseUrl + GlobalInfo.AppUrlInfo.GoodsByCID;
            business.ResourcesListByGIDUrlTemplate = GlobalInfo.AppBaseUrl + GlobalInfo.AppUrlInfo.GoodsByResource;

            // Names must arrive in exactly this order.
            Assert.Equal(new[] { "校园", "人偶" }, business.GetCategoryListByPID(11, 3, uid, user.SessionId).Select(c => c.Name).ToArray());
            List<global::Material.Data.Goods> goods = business.GetGoodsListByCID(111, 10, 1, 0, uid, user.SessionId);
            Assert.Equal(new[] { "学生", "老师" }, goods.Select(g => g.Name).ToArray());
            // This call takes the session before the uid, the reverse of the two calls above.
            Assert.Equal(4, business.GetResourcesListByGID(goods[0].ID, user.SessionId, uid).Count);
        }
    }
}
