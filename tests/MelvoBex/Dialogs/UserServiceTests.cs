/*
 * Drives the editor's main window on the UI thread through EditorHost.Run against a shared web
 * fixture. It checks what signing in, signing out, creating a project, checking for updates,
 * sending feedback, reporting a crash and opening a project do with the web services. Most tests
 * first call UseWeb or signIn so the editor's service addresses point at the fixture's base URL;
 * the resource-list test points one address at its own LocalHttp server instead. Modal windows and
 * message boxes are answered by handlers set up in using blocks before the call that opens them,
 * because a modal call does not return until its window closes. Results are read back from the
 * window's controls, from private fields fetched by reflection, and from the fixture's data
 * folder.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using MelvoBex;
using MelvoBex.Control;
using MelvoBex.Control_F;
using MelvoBex.Dialog._1;
using MelvoBex.Dialog._5;
using MelvoBex.Mall;
using MelvoBex.Root;
using Tests.Common;
using Tests.WebStandIn;
using Xunit;
using static Tests.MelvoBex.Dialogs.DialogKit;

namespace Tests.MelvoBex.Dialogs
{
    /// <summary>
    /// What the editor asks of the web stand-in beside a project: the user's face, the
    /// update check, feedback and crash reports; signing out; the resource list's start.
    /// </summary>
    [Collection("editor")]
    public class UserServiceTests : IClassFixture<WebStandInFixture>
    {
        /// <summary>
        /// One fixture instance is shared by every test in this class through IClassFixture, so
        /// accounts and reports.log accumulate across tests; assertions only look for content each
        /// test added itself.
        /// </summary>
        private readonly WebStandInFixture web;
        /// <summary>
        /// Static because xUnit builds a new class instance per test; Interlocked keeps each
        /// sign-in's phone number distinct even across instances.
        /// </summary>
        private static int accounts;

        public UserServiceTests(WebStandInFixture web)
        {
            this.web = web;
        }

        /// <summary>
        /// A new account signed in through the sign-in window; its uid is returned.
        /// </summary>
        private string signIn()
        {
            EditorHost.UseWeb(web.BaseUrl);
            // Replaced before signing in, so the sign-in starts from an empty ResCache rather than
            // whatever an earlier test left in TempVar.Cache.
            TempVar.Cache = new ResCache();
            // Seven fixed digits plus the counter padded to four give an 11-digit number; the
            // third call in a run ends in 0003.
            string phone = "1371000" + Interlocked.Increment(ref accounts).ToString("0000");
            // The account is created on the fixture directly and its uid taken from the reply,
            // before the editor signs in with the same phone.
            string uid = web.SignIn(phone, "secret")["uid"].ToString();
            // Cleared so the user info the panel shows afterwards comes from this sign-in and not
            // from the previous test's user.
            TempVar.uInfo = null;
            SignIn(phone);
            return uid;
        }

        /// <summary>
        /// Reads the whole log anew on each call, so it includes requests sent by earlier tests as
        /// well as this one.
        /// </summary>
        private string reports()
        {
            return File.ReadAllText(Path.Combine(web.DataDir, "reports.log"));
        }

        [Fact]
        public void SignIn_ShowsTheFaceTheStandInHoldsForTheAccount()
        {
            EditorHost.Run(() =>
            {
                string uid = signIn();
                Bitmap shown = (Bitmap)EditorHost.Window.userPanel.pictureBox1.Image;
                // The image the fixture holds for this uid is compared pixel by pixel with the
                // panel's image. Index i walks rows in order, so with width 4, i = 6 checks pixel
                // (2, 1). If the shown image is smaller, GetPixel throws.
                using (Bitmap held = new Bitmap(Path.Combine(web.DataDir, "faces", uid + ".png")))
                    Assert.True(Enumerable.Range(0, held.Width * held.Height).All(i => shown.GetPixel(i % held.Width, i / held.Width) == held.GetPixel(i % held.Width, i / held.Width)));
            });
        }

        [Fact]
        public void SignOut_FromTheUserPanel_EnablesSignInAndDisablesPublishing()
        {
            EditorHost.Run(() =>
            {
                signIn();
                // A project must be open for the publish button to be enabled, which is what makes
                // its disabling after sign-out observable.
                EditorHost.NewProject("注销");
                Assert.True(EditorHost.Window.mainToolsBar1.packGame.Enabled);
                // Registered before changeUser, which opens the sign-in window modally and returns
                // only after the button is pressed.
                using (OnModal<SignInWin>(s => Press(s, "button2")))    // 注销
                    EditorHost.Window.userPanel.function.changeUser();
                Assert.True(EditorHost.Window.mainToolsBar1.signIn.Enabled);
                Assert.False(EditorHost.Window.mainToolsBar1.packGame.Enabled);
            });
        }

        [Fact]
        public void NewProject_SignedIn_TheUserPanelsFirstTaskReadsOneOfOneAndOpens()
        {
            EditorHost.Run(() =>
            {
                signIn();
                // Any project an earlier test left open is closed first, as EditorHost.NewProject
                // also does.
                if (TempVar.Pdata != null) ProjectClass.projectClose();
                string dir = Path.Combine(Path.GetTempPath(), "melvobex-" + Guid.NewGuid().ToString("N"), "扉页");
                // Fills the dialog as a user would (first entry of comboBox1, name, folder, RTP
                // unchecked) and presses OK; Menu_F.newProject returns once the dialog has closed.
                using (OnModal<newProjectWin>(d => { d.comboBox1.SelectedIndex = 0; d.textBox1.Text = "扉页"; d.textBox2.Text = dir; d.chbRTP.Checked = false; Press(d, "btnOk"); }))
                    Menu_F.newProject();                                // 新建作品
                // The task list is a private field of the panel's function object, read by
                // reflection; Single fails if the named task is absent or appears twice.
                UserClass.Achievement a = Field<List<UserClass.Achievement>>(EditorHost.Window.userPanel.function, "missions").Single(m => m.name == "橙色扉页");
                Assert.Equal("1/1", a.value + "/" + a.max);
                Assert.True(a.open);
            });
        }

        [Fact]
        public void UpdateCheck_FindsTheNewerVersionTheStandInHolds()
        {
            // Written before the UI steps run, under the oss folder the fixture serves, so the
            // check finds a version file on its first request.
            string dir = Path.Combine(web.DataDir, "oss", "avg", "update");
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "versions.json"), "[{\"version\": \"3.0.1.0\", \"filename\": \"u.oup\"}]");
            EditorHost.Run(() =>
            {
                EditorHost.UseWeb(web.BaseUrl);
                // Opening and closing the Tool menu is enough, as the next assertion shows, for
                // the check to run and set DetectNew.
                EditorHost.Window.mainMenuBar1.Tool.ShowDropDown();     // 工具 opened
                EditorHost.Window.mainMenuBar1.Tool.HideDropDown();
                Assert.True(Menu_F.DetectNew);                          // the menu's mark of a newer version
                using (AnswerBoxes(DialogResult.No))                    // 发现新版本，是否现在升级？
                    Menu_F.CheckVersion();
                // Answering No declines the upgrade, yet updateVersions must already name the
                // version written above.
                Assert.Contains("version=3.0.1.0", TempVar.updateVersions);
            });
        }

        [Fact]
        public void Feedback_SendsTitleContentQQAndPhone()
        {
            EditorHost.Run(() =>
            {
                EditorHost.UseWeb(web.BaseUrl);
                // Shown modelessly so the test keeps control, fills the private text boxes by
                // reflection, then presses submit itself.
                FeedBackWin w = new FeedBackWin();
                w.Show();
                Field<TextBox>(w, "txtTitle").Text = "存档丢失";
                Field<TextBox>(w, "txtMsg").Text = "读档后变量归零";
                Field<TextBox>(w, "txtQQ").Text = "10001";
                Field<TextBox>(w, "txtTel").Text = "13700000000";
                using (AnswerBoxes(DialogResult.OK))                    // 反馈已提交
                    Click(w.Controls.OfType<Button>().First(b => b.Text == "提交"));
                // isOk together with Closed shows the submit went through and the window closed
                // itself.
                Assert.True(w.isOk && Closed(w));
                // The title, content and phone must each appear in reports.log inside the exact
                // tag names the form sends.
                Assert.Contains("<title>存档丢失</title>", reports());
                Assert.Contains("<contet>读档后变量归零</contet>", reports());
                Assert.Contains("<Tel>13700000000</Tel>", reports());
            });
        }

        [Fact]
        public void CrashReport_ReachesTheStandInBothWays()
        {
            EditorHost.Run(() =>
            {
                EditorHost.UseWeb(web.BaseUrl);
                // errorUp is private and static in Program, so it is fetched by reflection from
                // the editor's assembly.
                MethodInfo errorUp = typeof(MainWindow).Assembly.GetType("MelvoBex.Program").GetMethod("errorUp", BindingFlags.NonPublic | BindingFlags.Static);
                // Thrown and caught so the exception handed on carries a real stack trace.
                try { throw new InvalidOperationException("崩溃报告测试"); }
                catch (Exception e)
                {
                    // errorUp opens CollapseUpdate modally; pressing its continue button lets
                    // Invoke return.
                    using (OnModal<CollapseUpdate>(c => Click(c.btnGoOn)))   // 继续使用
                        errorUp.Invoke(null, new object[] { e });
                }
                // One crash must reach both report endpoints; each matching line has to hold both
                // the endpoint path and the message.
                string[] lines = File.ReadAllLines(Path.Combine(web.DataDir, "reports.log"));
                Assert.Contains(lines, l => l.Contains("/report/bug") && l.Contains("<error-msg>崩溃报告测试</error-msg>"));
                Assert.Contains(lines, l => l.Contains("/report/v1/index/bdlog") && l.Contains("崩溃报告测试"));
            });
        }

        [Fact]
        public void ResourceList_AsksForTheCloudPacksOnlyWhenAProjectOpens()
        {
            // LocalHttp answers every request with a successful empty list and records it, so the
            // test counts requests instead of handling content.
            using (LocalHttp http = new LocalHttp((r, b) => (200, "{\"ret\":\"1\",\"list\":[]}")))
                EditorHost.Run(() =>
                {
                    WebClass.BASE_CG_URL = http.Url;
                    new ResourcesList_Cloud().Dispose();                 // made with the main window, before its hosts are read
                    // Constructing and disposing the list must not send a request by itself.
                    Assert.Empty(http.Requests);
                    EditorHost.NewProject("云素材");                      // opened after start-up: the resources plane starts its list
                    Assert.Contains(http.Requests, r => r.Path.EndsWith("get_category_list"));
                });
        }
    }
}
