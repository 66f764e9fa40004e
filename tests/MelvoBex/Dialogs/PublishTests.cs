using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DataStructure;
using MelvoBex.Control_F;
using MelvoBex.Dialog._1;
using MelvoBex.Dialog._10;
using MelvoBex.Dialog._11;
using MelvoBex.Dialog._8;
using MelvoBex.Dialog._9;
using MelvoBex.Dialog_F._8;
using MelvoBex.Mall;
using MelvoBex.Root;
using CommunicationLibrary.SocketCommunication;
using RENVALOR.OSS;
using Tests.Common;
using Tests.WebStandIn;
using Xunit;
using static Tests.MelvoBex.Dialogs.DialogKit;

namespace Tests.MelvoBex.Dialogs
{
    /// <summary>
    /// Signing in, publishing (the new and the old way) and the cloud disk, against the web
    /// stand-in: the editor signed in through its sign-in window, a project open.
    /// </summary>
    [Collection("editor")]
    public class PublishTests : IClassFixture<WebStandInFixture>
    {
        private readonly WebStandInFixture web;
        private static int accounts;
        private string phone;

        public PublishTests(WebStandInFixture web)
        {
            this.web = web;
        }

        /// <summary>
        /// Every service of the editor pointed at the stand-in; a new account signed in through the
        /// sign-in window (which then loads the cloud disk's list); a project with one dialogue.
        /// </summary>
        private string signedInWithProject(string name)
        {
            EditorHost.UseWeb(web.BaseUrl);
            TempVar.Cache = new ResCache();
            phone = "1370000" + Interlocked.Increment(ref accounts).ToString("0000");
            web.SignIn(phone, "secret");               // registers the account
            TempVar.uInfo = null;

            string dir = EditorHost.NewProject(name);
            TempVar.Pdata.Story_tree.List[0].List.Add(new EventCommand(EventCommand.EventID.xs显示文章, 0,
                new[] { "Alice", "255,255,255", "你好。", "", "0", "2", "2", "1", "2" }, 0, 0));

            SignIn(phone);
            Menu_F.saveProject();                      // signed in: the new project gets its id
            TempVar.BuryingPointSocketClient = new SocketClientHelper("127.0.0.1", web.TrackingPort);
            return dir;
        }

        /// <summary>
        /// Publishes from the 发布 dialog (its 测试版, its 安全打包 when asked) and returns the message it ends with.
        /// </summary>
        private static string publish(bool testVersion, bool safe = false)
        {
            MakePack_New d = new MakePack_New();
            d.Show();
            try
            {
                Until(() => !Field<Thread>(d, "checkThread").IsAlive);   // the content check
                d.rab_No.Checked = testVersion;
                d.cboSavePublish.Checked = safe;
                Until(() => d.lblPublish.Enabled);                      // 素材上传 at 100 %
                using (AnswerBoxes(DialogResult.Cancel, 60))            // 没有填写作品详情，是否去立即填写？
                {
                    Press(d, "lblPublish");
                    Until(() => d.lblMessage.Text.StartsWith("发布完成"), 60);
                }
                return d.lblMessage.Text;
            }
            finally { if (!Closed(d)) d.Close(); }
        }

        /// <summary>
        /// The project's data files backed up to the cloud disk, as the timers after sign-in do
        /// with 开启工程及素材远程存储 on; their entries (Shared "0") are returned.
        /// </summary>
        private static List<FileItem> backedUp()
        {
            string guid = TempVar.Pdata.ProjectHard.ID;
            TempVar.UserTR.IsOpenCloudDisk = true;
            CloudWeb.isUpSysFile = false;              // as in a new start of the editor
            CloudWeb.UpdateSysFile();                  // the main window's timer: Game.bin, Story.bin, Story*.data
            TempVar.Files.ScanGameUsedFiles();         // the sign-in's timer, which starts the queue
            Until(() => !TempVar.Files.IsHaveUploadTask, 30);
            MakePake_F.missedProjFiles = null;         // the scan's missing stock files (no RTP here), which the old publish would read
            return TempVar.Files.NetDiskFileList.Where(f => f.Name.StartsWith(guid + "/")).ToList();
        }

        [Fact]
        public void CloudDisk_TheCurrentProjectListsItsBackedUpDataFiles()
        {
            EditorHost.Run(() =>
            {
                signedInWithProject("云盘");
                backedUp();
                CloudDisk disk = new CloudDisk(true);  // 仅显示当前工程
                disk.Show();
                try
                {
                    Until(() => disk.FileData.Rows.Count > 0);
                    string[] names = disk.FileData.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells["showName"].Value).ToArray();
                    Assert.Contains("bin/Game.bin", names);
                    Assert.Contains("bin/Story.bin", names);
                }
                finally { if (!Closed(disk)) disk.Close(); }
            });
        }

        [Fact]
        public void CloudOpen_TheLastSaveOfDataFilesOnly_IsDownloadedAndOpenedInTheChosenFolder()
        {
            EditorHost.Run(() =>
            {
                signedInWithProject("云端备份");
                string guid = TempVar.Pdata.ProjectHard.ID;
                List<FileItem> files = backedUp();
                ProjectClass.projectClose();
                // As CloudOpen's 打开 on 最后一次保存: the chosen folder plus the project's name.
                string dir = Path.Combine(Path.GetTempPath(), "melvobex-" + Guid.NewGuid().ToString("N"), "云端备份");
                DownPro d = new DownPro(TempVar.uInfo.UID, "-1", "", dir + "\\", true, new ProjectItem(guid, "云端备份", files, ""), false);
                using (AnswerBoxes(DialogResult.OK, 60))
                    d.ShowDialog();
                Assert.True(d.isOk);
                Assert.True(File.Exists(Path.Combine(dir, "Data", "Game.bin")));
                Assert.Equal(guid, TempVar.Pdata.ProjectHard.ID);
                Assert.Equal("你好。", TempVar.Pdata.Story_tree.List[0].List[0].Parameter[2]);
            });
        }

        [Fact]
        public void CloudOpen_TheLastSaveWithASharedPicture_DownloadsThePictureToo()
        {
            EditorHost.Run(() =>
            {
                signedInWithProject("云端共享");
                string guid = TempVar.Pdata.ProjectHard.ID;
                List<FileItem> files = backedUp();
                // A shared material (Shared "1") in the object store under its md5, fewer than the data files.
                byte[] picture = new byte[] { 1, 2, 3, 4 };
                string h = BitConverter.ToString(System.Security.Cryptography.MD5.Create().ComputeHash(picture)).Replace("-", "").ToLower();
                string stored = Path.Combine(web.DataDir, "oss", "shareres", h.Substring(0, 2), h);
                Directory.CreateDirectory(Path.GetDirectoryName(stored));
                File.WriteAllBytes(stored, picture);
                files.Add(new FileItem(guid + "/graphics/background/shared.png", (ulong)picture.Length, h, "1", false));
                ProjectClass.projectClose();
                string dir = Path.Combine(Path.GetTempPath(), "melvobex-" + Guid.NewGuid().ToString("N"), "云端共享");
                DownPro d = new DownPro(TempVar.uInfo.UID, "-1", "", dir + "\\", true, new ProjectItem(guid, "云端共享", files, ""), false);
                using (AnswerBoxes(DialogResult.OK, 60))
                {
                    d.Show();
                    Until(() => Closed(d), 60);
                }
                Assert.True(d.isOk);
                Assert.Equal(picture, File.ReadAllBytes(Path.Combine(dir, "Graphics", "Background", "shared.png")));
            });
        }

        /// <summary>
        /// The listing of bucket "b" by CloudClass.list_file_all from an object store that answers its
        /// first page with first and the page after marker "a" with second (null: a failed request).
        /// </summary>
        private static List<CloudClass.OObject> listed(string first, string second)
        {
            using (LocalHttp http = new LocalHttp((r, body) =>
            {
                string reply = r.QueryString["marker"] == "a" ? second : first;
                return (reply == null ? 500 : 200, reply);
            }))
            {
                string host = CloudClass.HOST;
                CloudClass.HOST = http.Url + "oss/";
                try { return new CloudClass().list_file_all("b"); }
                finally { CloudClass.HOST = host; }
            }
        }

        private static string page(string key, string size, string next)
        {
            return "<ListBucketResult>" + (next == null ? "" : "<NextMarker>" + next + "</NextMarker>")
                + "<Contents><Key>" + key + "</Key><LastModified>2024-01-01T00:00:00.000Z</LastModified><ETag>\"e\"</ETag><Size>" + size
                + "</Size></Contents></ListBucketResult>";
        }

        [Fact]
        public void CloudListing_WithAnObjectOver2GB_ListsEveryPage()
        {
            List<CloudClass.OObject> all = listed(page("big.bin", "3000000000", "a"), page("small.txt", "5", null));
            Assert.Equal(new[] { "big.bin", "small.txt" }, all.Select(o => o.key));
            Assert.Equal(3000000000L, all[0].size);
        }

        [Fact]
        public void CloudListing_WhenALaterPageFails_IsNoListing()
        {
            Assert.Null(listed(page("one.txt", "5", "a"), null));
        }

        [Fact]
        public void CloudBackup_OfTheNextProjectOpened_UploadsItsDataFiles()
        {
            EditorHost.Run(() =>
            {
                signedInWithProject("第一个");
                backedUp();
                EditorHost.NewProject("第二个");
                Menu_F.saveProject();
                string guid = TempVar.Pdata.ProjectHard.ID;
                CloudWeb.UpdateSysFile();                  // the main window's next cloud backup
                Until(() => TempVar.Files.NetDiskFileList.Any(f => f.Name.StartsWith(guid + "/other/Story")));
            });
        }

        [Fact]
        public void PublishTestVersion_AgainAndAgainInOneSession_EachPublishEnds()
        {
            EditorHost.Run(() =>
            {
                signedInWithProject("再发布");
                for (int i = 0; i < 5; i++)                // each sends its event report to the same host
                    Assert.Contains("/game/debug/", publish(true));
            });
        }

        [Fact]
        public void PublishTestVersion_Safe_ChecksTheUploadedFilesAndEnds()
        {
            EditorHost.Run(() =>
            {
                string dir = signedInWithProject("安全打包");
                using (Bitmap title = new Bitmap(960, 540))     // listed in the published map as graphics/background/title.png
                    title.Save(Path.Combine(dir, "Graphics", "Background", "Title.png"), ImageFormat.Png);
                TempVar.Pdata.System.Title.TitlePic = new FileName(FileName.DEF_TYPE, "Title.png");
                Assert.Contains("/game/debug/", publish(true, true));
            });
        }

        [Fact]
        public void PublishTestVersion_WithTheCloudStorageOff_EndsInTheFirstWindow()
        {
            EditorHost.Run(() =>
            {
                string dir = signedInWithProject("远程存储关");
                using (Bitmap title = new Bitmap(960, 540))     // a picture of the project's own, to upload
                    title.Save(Path.Combine(dir, "Graphics", "Background", "标题.png"), ImageFormat.Png);
                TempVar.Pdata.System.Title.TitlePic = new FileName(FileName.DEF_TYPE, "标题.png");
                TempVar.UserTR.IsOpenCloudDisk = false;    // 工具设置: 开启工程及素材远程存储 off
                Assert.Contains("/game/debug/", publish(true));
            });
        }

        [Fact]
        public void PublishCheck_ListsAPictureTooBigForPhones()
        {
            EditorHost.Run(() =>
            {
                string dir = signedInWithProject("大图");
                using (Bitmap big = new Bitmap(2000, 2000))
                    big.Save(Path.Combine(dir, "Graphics", "Background", "大图.png"), ImageFormat.Png);
                MakePack_New d = new MakePack_New();
                d.Show();
                try
                {
                    Until(() => !Field<Thread>(d, "checkThread").IsAlive);
                    Press(d, "label_tab2");                // 内容检查
                    Assert.Contains(d.dataGridView1.Rows.Cast<DataGridViewRow>(), r => (string)r.Cells["file"].Value == "Graphics\\Background\\大图.png"
                        && ((string)r.Cells["msg"].Value).StartsWith("图片素材过大"));
                }
                finally { if (!Closed(d)) d.Close(); }
            });
        }

        [Fact]
        public void PublishNew_UploadsTheGameAndShowsItsAddress_ThenTheCloudDiskListsAndDeletesItsFiles()
        {
            EditorHost.Run(() =>
            {
                string dir = signedInWithProject("发布");
                string guid = TempVar.Pdata.ProjectHard.ID;
                Assert.Contains("/game/", publish(false));
                Assert.True(File.Exists(Path.Combine(web.DataDir, "oss", "web", guid.ToLower(), "1", "map.bin")));
                Assert.True(File.Exists(Path.Combine(web.DataDir, "oss", "cover", guid + "_1.jpg")));
                // The story map and the release's tracking packet (actId 103) follow the publish.
                string reports = Path.Combine(web.DataDir, "reports.log");
                Until(() => File.Exists(reports) && File.ReadAllText(reports).Contains("/game_map/upload")
                    && File.ReadAllText(reports).Contains("tracking ") && File.ReadAllText(reports).Contains("\\\"actId\\\":103"));

                // The files the game shares (Game.bin, Story.bin, …) are now the account's cloud files,
                // listed once the author signs in again.
                TempVar.uInfo = null;
                SignIn(phone);
                Until(() => TempVar.Files.NetDiskFileList.Count > 0);
                CloudDisk disk = new CloudDisk(false);
                disk.Show();
                try
                {
                    Until(() => disk.FileData.Rows.Count > 0);
                    string[] names = disk.FileData.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells["showName"].Value).ToArray();
                    Assert.Contains("bin/Game.bin", names);
                    int before = names.Length;
                    disk.FileData.ClearSelection();
                    disk.FileData.Rows[Array.IndexOf(names, "bin/Game.bin")].Selected = true;
                    using (OnModal<MessageBoxEx>(m => Press(m, "btnOk")))   // 确定删除所选文件？
                        disk.function.Del();
                    Until(() => disk.FileData.Rows.Count == before - 1);
                    Assert.DoesNotContain("bin/Game.bin", disk.FileData.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells["showName"].Value));
                }
                finally { if (!Closed(disk)) disk.Close(); }
            });
        }

        [Fact]
        public void OpenPublishedVersion_FromTheCloud_ReadsItsStoryFromTheObjectStore()
        {
            EditorHost.Run(() =>
            {
                signedInWithProject("云端版本");
                string guid = TempVar.Pdata.ProjectHard.ID;
                publish(false);                            // version 1; the dialog turns the cloud storage on
                CloudWeb.UpdateSysFile();                  // the main window's 5-minute cloud backup: Story.data
                Until(() => TempVar.Files.NetDiskFileList.Any(f => f.Name.Contains("other/Story")));

                CloudOpen c = new CloudOpen();
                c.Show();
                try
                {
                    Until(() => c.cloudProjceItem1.Items.Cast<itemEx>().Any(i => ((ProjectItem)i.Tag).Guid == guid));
                    c.cloudProjceItem1.SelectedItem = c.cloudProjceItem1.Items.Cast<itemEx>().First(i => ((ProjectItem)i.Tag).Guid == guid);
                    CloudProjectItemC versions = Field<CloudProjectItemC>(c, "cloudProjectItemC1");
                    Until(() => versions.Items.OfType<itemEx>().Any(i => ((ProjectItem2)i.Tag).Version2 == "1"));
                    c.cbhDownStory.Checked = true;         // 只下载工程数据文件
                    // As its 打开 does once a folder is chosen.
                    string dir = Path.Combine(Path.GetTempPath(), "melvobex-" + Guid.NewGuid().ToString("N")) + "/";
                    DownPro down = new DownPro(TempVar.uInfo.UID, guid, "1", dir, false, Field<ProjectItem>(c, "currentPI"), c.cbhDownStory.Checked);
                    bool failed = false;
                    using (OnModal<MessageBoxEx>(m => { failed = true; Press(m, "btnOk"); }))   // 打开失败
                    {
                        down.Show();
                        Until(() => Closed(down), 60);
                    }
                    Assert.False(failed);
                    ProjectMain opened = (ProjectMain)ProjectClass.loadEntity(dir + "Data/Story.data");
                    Assert.Equal(guid, opened.ProjectHard.ID);
                    Assert.Equal("你好。", opened.Story_tree.List[0].List[0].Parameter[2]);
                }
                finally { if (!Closed(c)) c.Close(); }
            });
        }

        /// <summary>
        /// The 发布 dialog's 投稿详情 once the project's publish status is read: choose() picks what
        /// its user would, 确定 is pressed, and the message boxes' texts are returned.
        /// </summary>
        private static List<string> saveDetails(Action<MakePack_New> choose)
        {
            MakePack_New d = new MakePack_New();
            d.Show();
            try
            {
                Until(() => !Field<Thread>(d, "checkThread").IsAlive && !d.lblMessage.Text.Contains("正在读取打包状态"));
                Press(d, "label_tab1");                    // 投稿详情
                choose(d);
                List<string> said = new List<string>();
                using (AnswerBoxes(DialogResult.OK, 30, said))
                    Press(d, "labelOk");                   // 确定
                return said;
            }
            finally { if (!Closed(d)) d.Close(); }
        }

        [Fact]
        public void PublishDetails_AfterATestVersion_SavesTheCategoryTagAndActivityToTheGame_AndANeverPublishedProjectIsRefused()
        {
            EditorHost.Run(() =>
            {
                signedInWithProject("投稿详情");
                publish(true);
                List<string> said = saveDetails(d =>
                {
                    Click(Field<global::MelvoBex.Control.WorldText[]>(d, "worldText").First(w => w.name == "奇幻"));   // the 所属大类 tile
                    Click(d.panelTag.Controls.OfType<CheckBox>().First(c => c.Text == "恋爱"));   // its 标签 box
                    d.cboActivity.SelectedItem = "夏日活动";
                });
                Assert.Contains("保存成功！", said);
                Assert.Contains("\"tags\": [\"恋爱\", \"奇幻\", \"夏日活动\"]", File.ReadAllText(Path.Combine(web.DataDir, "state.json")));

                // A second project of the same user, never published: its 投稿详情 is refused, and
                // the game published before keeps its tags.
                EditorHost.NewProject("未发布");
                Menu_F.saveProject();
                string before = File.ReadAllText(Path.Combine(web.DataDir, "state.json"));
                said = saveDetails(d => Click(d.panelTag.Controls.OfType<CheckBox>().First(c => c.Text == "恋爱")));
                Assert.Contains("您尚未发布过作品呢，请先发布一下吧！", said);
                Assert.Equal(before, File.ReadAllText(Path.Combine(web.DataDir, "state.json")));
            });
        }

        [Fact]
        public void WorkTags_AGivenTagThatNamesACategory_IsRefused()
        {
            EditorHost.Run(() =>
            {
                AuditInfo a = new AuditInfo("");
                try
                {
                    global::MelvoBex.Control.TagTextbox tag;
                    using (AnswerBoxes(DialogResult.OK, 5))         // 该标签与所属大类重复了
                        tag = new global::MelvoBex.Control.TagTextbox("古风", a);
                    Assert.False(tag.Visible);
                }
                finally { a.Close(); }
            });
        }

        [Fact]
        public void PublishOld_PacksForTheWebAndShowsTheAddress()
        {
            EditorHost.Run(() =>
            {
                signedInWithProject("旧版发布");
                string guid = TempVar.Pdata.ProjectHard.ID;
                ProjectClass.TestMapID = -1;                  // as the menu's 旧版发布 does: the game data saved
                ProjectClass.IsNeedMakeData = true;
                Menu_F.saveProject();
                MakePack d = new MakePack();
                Assert.True(d.function.IsToPackGameInit());
                d.Show();
                try
                {
                    using (OnModal<PackWarrayFileList>(w => Press(w, "btnGo")))   // the files and their sizes: 继续
                    using (OnModal<MessageBoxEx_Big>(b => Press(b, "button2")))    // the story ends without a jump: 继续打包
                    using (OnModal<AuditInfo>(a => { a.cboWorlds.SelectedItem = "奇幻"; Press(a, "btnOk"); }))   // the game's tags: 奇幻, 确定
                    using (AnswerBoxes(DialogResult.OK, 60))
                    {
                        Press(d.function.web, "btnStart");
                        Until(() => d.function.web.txtWebURL.Text.Contains("/game/"), 60);
                    }
                }
                finally { if (!Closed(d)) d.Close(); }
                Assert.True(File.Exists(Path.Combine(web.DataDir, "oss", "web", guid.ToLower(), "1", "map.bin")));
                Assert.Contains("\"tags\": [\"奇幻\"]", File.ReadAllText(Path.Combine(web.DataDir, "state.json")));   // the tag reached the game
            });
        }

        [Fact]
        public void PublishOldIOS_AnUploadThatFails_IsReported_AndOkUploadsAgain()
        {
            EditorHost.Run(() =>
            {
                string dir = signedInWithProject("iOS参数");
                string big = Path.Combine(dir, "big.png"), small = Path.Combine(dir, "small.png");
                using (Bitmap b = new Bitmap(512, 512)) b.Save(big, ImageFormat.Png);
                using (Bitmap b = new Bitmap(152, 152)) b.Save(small, ImageFormat.Png);
                using (Bitmap b = new Bitmap(960, 540)) b.Save(Path.Combine(dir, "Graphics", "System", "web.jpg"), ImageFormat.Jpeg);   // the cover, the preview when none is added
                TempVar.ios = null;
                IOSParameter d = new IOSParameter();      // the old publish's 发布IOS端
                d.Show();
                try
                {
                    d.txtIconBig.Text = big;
                    d.txtIconSmall.Text = small;
                    d.txtDirecte.Text = "一个游戏。";
                    d.txtDirecte.ForeColor = Color.Black;
                    List<string> said = okFailsThenUploads(d, d.btnOk, () => Assert.False(d.isOk));
                    Assert.Single(said);
                    Assert.True(d.isOk);
                    Assert.Equal(TempVar.Pdata.Project_path + "\\Pack\\P_IOS\\Icons\\small-Icon-152.png", TempVar.ios.SmallIcon);
                }
                finally { if (!Closed(d)) d.Close(); }
            });
        }

        [Fact]
        public void PublishOldAndroid_AnUploadThatFails_IsReported_AndOkUploadsAgain()
        {
            EditorHost.Run(() =>
            {
                string dir = signedInWithProject("安卓参数");
                string shot = Path.Combine(dir, "shot.jpg");
                using (Bitmap b = new Bitmap(960, 540)) b.Save(shot, ImageFormat.Jpeg);
                AndroidParameter d = new AndroidParameter();      // the old publish's 发布安卓端
                d.Show();
                try
                {
                    d.txtName.Text = "安卓游戏";
                    d.txtDirecte.Text = "一个游戏。";
                    d.txtDirecte.ForeColor = Color.Black;
                    d.previewPic1.AddItem(shot);
                    List<string> said = okFailsThenUploads(d, d.btnOK, null);
                    Assert.Single(said);
                    Assert.True(d.isOk);
                }
                finally { if (!Closed(d)) d.Close(); }
            });
        }

        /// <summary>
        /// Presses the publish dialog's 确定 while the network is down: the failure is said and 确定 comes back
        /// (then afterFailure checks the rest). With the network back, 确定 once more, until the dialog closes or
        /// something more is said. Gives what was said.
        /// </summary>
        private static List<string> okFailsThenUploads(Form d, Button ok, Action afterFailure)
        {
            string api = MiniOSS.API_BASE_URL;
            MiniOSS.API_BASE_URL = "http://127.0.0.1:1/api/";   // the network is down
            List<string> said = new List<string>();
            using (AnswerBoxes(DialogResult.OK, 90, said))
            {
                Click(ok);
                Until(() => said.Count > 0 && ok.Enabled);
                Assert.StartsWith("上传失败", said[0]);
                afterFailure?.Invoke();

                MiniOSS.API_BASE_URL = api;        // back up: 确定 once more
                Click(ok);
                Until(() => Closed(d) || said.Count > 1, 60);
            }
            return said;
        }
    }
}
