/*
 * Drives MainWindow through the static Browser helpers. Run hands each job a Browser b; b.Open
 * builds the signed-in main window; b.Goods() and b.Paths() report the goods IDs on show and the
 * request paths sent. Get, Find, Call and Click reach private fields, child controls and handlers
 * by name. Loads run asynchronously, so each step waits with Until before asserting. Dialogs are
 * answered by When actions registered before the call that shows them. Jobs started after b.Open
 * send the uid=9 and sessionid=s9 pair in their queries.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Material;
using Material.Data;
using Material.Proxy;
using Material.UI.Logic;
using Material.UI.Search;
using Material.UI.User;
using Xunit;
using static Tests.MaterialUI.Browser;

namespace Tests.MaterialUI
{
    /// <summary>The jobs of the material browser, each from MainWindow the way the user starts it.</summary>
    public class BrowserJobTests
    {
        [Fact]
        public void SignIn_FromTheUserBar_AWrongPasswordIsRefused_ThenTheUserIsCurrentWithFaceAndSession()
        {
            Run(b =>
            {
                // The window is built directly instead of through b.Open, so the job begins from
                // the sign-in path instead of an already-signed-in user.
                MainWindow w = new MainWindow();
                b.Window = w;
                SignInWindow signIn = null;
                // The handler is registered before the Call below, because the sign-in window is
                // shown from inside that call. The nested When waits for the refusal message after
                // the wrong password, then enters the right one and clicks again.
                When(() => (signIn = (SignInWindow)Shown("SignInWindow")) != null, () =>
                {
                    Find(signIn, "txtUserName").Text = "小明";
                    Find(signIn, "txtPassword").Text = "bad";
                    ((Button)Find(signIn, "btnSignIn")).PerformClick();
                    When(() => Find(signIn, "labMessage").Text == "用户名或密码错误", () =>
                    {
                        Find(signIn, "txtPassword").Text = "secret1";
                        ((Button)Find(signIn, "btnSignIn")).PerformClick();
                    });
                });
                // The handler is invoked by name with a null sender and null args.
                Call(w, "userViewBar_ReSignin", null, null);

                UserView view = Get<UserView>(w, "_userViewBar");
                // The correct password brings back uid 501 with session "sess501", which replace
                // the previous user info.
                Assert.Equal("sess501", GlobalInfo.CurrentUserInfo.SessionID);
                Assert.Equal("501", GlobalInfo.CurrentUserInfo.UID);
                Assert.True(GlobalInfo.IsUserExist);
                Assert.Equal("小明", Find(view, "labUserName").Text);
                // A 20-pixel-wide face picture shows that the face was downloaded and set after
                // sign-in.
                Assert.Equal(20, ((PictureBox)Find(view, "picFace")).Image.Width);
                Assert.NotNull(Get<object>(view, "_sessionUser"));
                // The session lease that sign-in started is released here, so it does not keep
                // running past this job.
                view.ReleaseSessionLease();
                // The face request carries the new uid and session, not the earlier ones.
                Assert.Contains(b.Paths(), p => p.EndsWith("get_user_face?uid=501&sessionid=sess501"));
            });
        }

        [Fact]
        public void Categories_ThreeLevels_CascadeToTheGoodsOfTheFirstThirdLevelCategory()
        {
            Run(b =>
            {
                MainWindow w = b.Open();
                FirstCategory first = Get<FirstCategory>(w, "_firstCategoryBar");
                SecondCategory second = Get<SecondCategory>(w, "_secondCategoryBar");
                ThirdCategory third = Get<ThirdCategory>(w, "_thirdCategoryBar");
                // After Open, the first first-level label is selected and cascades to its only
                // second-level and third-level entries, whose goods are [1001].
                Assert.Equal(new[] { "网页", "画纸" }, first.Controls.Cast<Control>().Select(c => c.Text));
                Assert.Equal(new[] { "网页模板" }, second.Controls.Cast<Control>().Select(c => c.Text));
                Assert.Equal(new[] { "模板" }, third.Controls.Cast<CategoryItem>().Select(c => c.CategoryTitle));
                Assert.Equal(new[] { 1001 }, b.Goods());

                // Index 1 selects the second first-level category. The cascade reloads
                // asynchronously, so the job waits for its goods, [5001].
                first.SetCategoryLabelShow(1);
                Until(() => b.Goods().SequenceEqual(new[] { 5001 }));
                Assert.Equal(new[] { "纸娃娃" }, second.Controls.Cast<Control>().Select(c => c.Text));
                Assert.Equal(new[] { "人物" }, third.Controls.Cast<CategoryItem>().Select(c => c.CategoryTitle));
                // Each level is requested with the cid picked on the level above: cid 5 for level
                // 2, then cid 51 for level 3.
                Assert.Contains(b.Paths(), p => p.Contains("get_child_category_list?uid=9&sessionid=s9&cid=5&level=2"));
                Assert.Contains(b.Paths(), p => p.Contains("get_child_category_list?uid=9&sessionid=s9&cid=51&level=3"));
            });
        }

        [Fact]
        public void Goods_AnItemWithoutAPicture_IsListedWithTheOthers()
        {
            Run(b =>
            {
                MainWindow w = b.Open();
                // Goods 1003 has an empty base_url. Goods 1002 has a base_url that carries the
                // thumbnail's MD5 after the bar.
                var goods = new List<object> { new Goods(new Hashtable { { "gid", "1003" }, { "name", "无图" }, { "base_url", "" } }),
                    new Goods(new Hashtable { { "gid", "1002" }, { "name", "湖边" }, { "base_url", "x|" + Md5(Thumb) } }) };
                // Inite returns a Task, and it takes the goods list together with the Tag of the
                // selected third-level item.
                System.Threading.Tasks.Task load = Get<GoodShow>(w, "_goodShow").Inite(goods, Get<CategoryItem>(w, "_thirdSelectCategoryItem").Tag);
                Until(() => load.IsCompleted);
                // The tile without a picture stays in the list and keeps its place: 1003 comes
                // before 1002.
                Assert.Equal(new[] { 1003, 1002 }, b.Goods());
            });
        }

        [Fact]
        public void Paging_APageLabelLoadsThatPage_AndTheArrowGoesBack()
        {
            Run(b =>
            {
                MainWindow w = b.Open();
                Pagination pagination = Get<Pagination>(w, "_pagination");
                // Picks the page label whose Tag is 2; page labels carry their page number in Tag.
                Click(pagination.panelPage1.Controls.Cast<Control>().Single(c => (int)c.Tag == 2));
                Until(() => b.Goods().SequenceEqual(new[] { 1002 }));
                // The page number goes into the goods query as page=2.
                Assert.Contains(b.Paths(), p => p.Contains("get_goodsinfo_by_categoryid?uid=9&sessionid=s9&page=2&"));

                // Controls[0] is the "<" arrow. From page 2 it goes back to page 1, whose goods
                // are [1001].
                Click(pagination.panelPage1.Controls[0]);
                Until(() => b.Goods().SequenceEqual(new[] { 1001 }));
            });
        }

        [Fact]
        public void Search_ShowsTheFoundGoodsOfTheChosenType()
        {
            Run(b =>
            {
                MainWindow w = b.Open();
                Get<SearchPanel>(w, "_searchPanel").SearchText.Text = "湖";
                Call(w, "Search_MouseClick", null, null);
                Until(() => b.Goods().SequenceEqual(new[] { 1002 }));
                // The caption quotes the search text.
                Assert.Equal("查询'湖'的结果如下", w.labShowText.Text);
                // The search carries the type and cid of the current first-level category (WEB, 1)
                // along with the search text.
                Assert.Contains(b.Paths(), p => p.Contains("get_search_list?uid=9&sessionid=s9&search=湖&belong_type=WEB&cid=1&"));
            });
        }

        /// <summary>
        /// Opens the browser with goods 1002 in the download history of category 1 (WEB), shows that history and
        /// waits for its one tile.
        /// </summary>
        private static HistoryGoodShow ShowHistory(Browser b, out MainWindow w)
        {
            w = b.Open();
            // History keys have the form "<cid>_<type>". The entry is set after Open and before
            // the history is shown, so the history view reads it.
            GlobalInfo.HistoryGoodsGidsTable["1_WEB"] = "1002";
            Call(w, "lblUserRecord_Click", null, EventArgs.Empty);
            HistoryGoodShow history = Get<HistoryGoodShow>(w, "_historyGoodShow");
            // The history loads asynchronously; the wait ends when exactly one tile is in the
            // history flow panel.
            Until(() => Get<Control>(history, "flowLayoutHistoryGood").Controls.Count == 1);
            return history;
        }

        [Fact]
        public void History_ShowsTheDownloadedGoods_AndItsButtonJumpsToItsCategoryPage()
        {
            Run(b =>
            {
                MainWindow w;
                HistoryGoodShow history = ShowHistory(b, out w);
                Control flow = Get<Control>(history, "flowLayoutHistoryGood");
                HistoryGoodsPicture tile = (HistoryGoodsPicture)flow.Controls[0];
                // A history tile's picture keeps its Goods object in Tag.
                Assert.Equal(1002, ((Goods)tile.picGoodShow.Tag).ID);

                Click(tile.panelClassfy);
                // The jump is done when the goods view shows [1002] and GoodShow's _gid is set to
                // 1002.
                Until(() => b.Goods().SequenceEqual(new[] { 1002 }) && Get<GoodShow>(w, "_goodShow")._gid == 1002);
                Assert.False(w.labShowText.Visible);
                // Before jumping, the goods' page position is requested for goods 1002 in
                // third-level category 111.
                Assert.Contains(b.Paths(), p => p.Contains("get_goods_page_postion?uid=9&sessionid=s9&gid=1002&cid=111&"));
            });
        }

        [Fact]
        public void History_ARefreshKeepsItsPages_AndAnotherTypeOfTheCategoryShowsItsOwnHistory()
        {
            Run(b =>
            {
                MainWindow w;
                HistoryGoodShow history = ShowHistory(b, out w);
                Control flow = Get<Control>(history, "flowLayoutHistoryGood");

                // The refresh reloads the first page of the history already shown and rebuilds the page bar from it.
                Call(w, "pnlRefrush_MouseClick", null, null);
                // _isRefrush drops back to false once the refresh has finished.
                Until(() => !Get<bool>(w, "_isRefrush"));
                Assert.Equal(1, history._historyPagesCount);
                Assert.Contains(Get<Pagination>(w, "_pagination").panelPage1.Controls.Cast<Control>(), c => (int)c.Tag == 1);

                // Type "se" has no history entry for this category, so the reload leaves the flow
                // panel empty.
                System.Threading.Tasks.Task load = history.Inite(Get<Control>(w, "_firstCategoryLabel").Tag, 1, "se");
                Until(() => load.IsCompleted);
                Assert.Empty(flow.Controls);
            });
        }

        [Fact]
        public void Search_FromTheHistoryView_ShowsTheFoundGoodsInTheGoodsView()
        {
            Run(b =>
            {
                MainWindow w;
                HistoryGoodShow history = ShowHistory(b, out w);

                Get<SearchPanel>(w, "_searchPanel").SearchText.Text = "湖";
                Call(w, "Search_MouseClick", null, null);
                Until(() => b.Goods().SequenceEqual(new[] { 1002 }));
                // A search started from the history view switches back to the goods view and
                // detaches the history view from its parent.
                Assert.True(Get<GoodShow>(w, "_goodShow").Visible);
                Assert.Null(history.Parent);
            });
        }

        [Fact]
        public void Resources_PreviewShowsTheLargePicture_AndDownloadSavesTheChosenSizeAndCountsIt()
        {
            Run(b =>
            {
                string oldDir = Environment.CurrentDirectory;
                // The download is saved against the current directory, which is pointed at the
                // project root and restored in finally.
                Environment.CurrentDirectory = b.ProjectRoot;
                try
                {
                    MainWindow w = b.Open();
                    // The resource tiles sit in flpResources, which is nested in resourcesShow1
                    // inside _resourcesShowPanel. This goods has two tiles.
                    Control tiles = Get<Control>(Get<object>(Get<object>(w, "_resourcesShowPanel"), "resourcesShow1"), "flpResources");
                    Assert.Equal(2, tiles.Controls.Count);

                    Click(tiles.Controls[0]);
                    PreviewResWindow preview = Get<PreviewResWindow>(w, "_previewResWindow");
                    ResPreviewPic pic = (ResPreviewPic)preview.Controls[0];
                    // The preview is done when picBox reaches the 400-pixel width of the large
                    // picture.
                    Until(() => Find(pic, "picBox").Width == 400);

                    Click(tiles.Controls[1]);
                    // Choosing the second tile enables and checks the size-1 option before the
                    // download starts.
                    Until(() => pic.chbSize1.Enabled && pic.chbSize1.Checked);
                    // The message box shown on download is closed by this handler, which is
                    // registered before the click.
                    When(() => Shown("MessageBoxForm") != null, () => Shown("MessageBoxForm").Close());
                    pic.btnDown.PerformClick();
                    // The preview window is disposed once the download completes.
                    Until(() => preview.IsDisposed);
                    // The save folder and the file name come from hidden strings (README): "" + "_1080_" + "".
                    Assert.Equal(Full, File.ReadAllBytes(Path.Combine(b.ProjectRoot, "_1080_")));
                    // The download is added to the history of category 1 (WEB) as gid 1001.
                    Until(() => (string)GlobalInfo.HistoryGoodsGidsTable["1_WEB"] == "1001");
                    // The download is counted with op=5 for resource 100103.
                    Assert.Contains(b.Paths(), p => p.EndsWith("oapi_goods_resource.php?sessionid=s9&op=5&rid=100103"));
                }
                finally
                {
                    Environment.CurrentDirectory = oldDir;
                }
            });
        }

        [Fact]
        public void PaperDoll_ShowsTheBodyOnTheCanvasAndAButtonPerPart()
        {
            Run(b =>
            {
                MainWindow w = b.Open();
                // Selecting the second first-level category leads to the paper-doll view.
                Get<FirstCategory>(w, "_firstCategoryBar").SetCategoryLabelShow(1);
                PaperDoll doll = Get<PaperDoll>(Get<object>(w, "_resourcesShowPanel"), "paperDoll1");
                // The wait lasts until the doll is visible and part image 20 is loaded; the image
                // is then checked to be 120 pixels wide.
                Until(() => doll.Visible && doll._partImagesDoll != null && doll._partImagesDoll[20] != null);
                Assert.Equal(120, doll._partImagesDoll[20].Width);
                Assert.Equal("小红", doll.txtNewName.Text);
                // flpanelTop gets one button per part, and this doll has a single part.
                Assert.Equal(new[] { "头发" }, Find(doll, "flpanelTop").Controls.Cast<Control>().Select(c => c.Text));
            });
        }

        [Fact]
        public void RelatedGoods_FromTheDoll_ClassifyJumpsToTheChosenGoods()
        {
            Run(b =>
            {
                MainWindow w = b.Open();
                Get<FirstCategory>(w, "_firstCategoryBar").SetCategoryLabelShow(1);
                PaperDoll doll = Get<PaperDoll>(Get<object>(w, "_resourcesShowPanel"), "paperDoll1");
                Control relate = Find(doll, "lbl_Relate");
                Until(() => doll.Visible && relate.Visible);

                Form dialog = null;
                // The dialog's button is clicked only after its list has filled with the one
                // related goods, so Classify acts on a chosen item.
                When(() => (dialog = Shown("GoodRelateDialog")) != null && ((ListBox)Find(dialog, "listBoxR")).Items.Count == 1,
                    () => ((Button)Find(dialog, "btnClassify")).PerformClick());
                // Raising OnClick directly fires the label's Click handlers, which open the dialog
                // modally.
                Call(relate, "OnClick", EventArgs.Empty);
                Assert.True(((GoodRelateDialog)dialog)._isClassify);
                Until(() => b.Goods().SequenceEqual(new[] { 1002 }) && Get<GoodShow>(w, "_goodShow")._gid == 1002);
            });
        }

        [Fact]
        public void Sound_APlayedMusicRowShowsThePlayer_AndPlayingItAgainStopsIt()
        {
            Run(b =>
            {
                MainWindow w = b.Open();
                ResourcesShow list = Get<ResourcesShow>(Get<object>(w, "_resourcesShowPanel"), "resourcesShow1");
                // The resource is matched to the played file by resmd5.
                GoodsResources wav = new GoodsResources(new Hashtable { { "id", "300101" }, { "goods_id", "3001" }, { "resmd5", Md5(Wav) }, { "extra", "雨声" } });
                // ResItem maps a display name to its resource; AddMusicToPanel adds a MusicItem
                // row for it.
                Call(list, "AddMusicToPanel", new ResItem("雨声", new Hashtable { { "雨声", wav } }));
                MusicItem row = Get<Control>(list, "flpResources").Controls.OfType<MusicItem>().Single();
                MusicPlayList player = Get<MusicPlayList>(w, "_musicPlayList");

                Click(Find(row, "btnPlay"));
                // Playing first stores the sound in the temp folder under its MD5 name.
                Until(() => File.Exists(Path.Combine(Path.GetTempPath(), Md5(Wav))));
                Assert.True(row.IsPlaying);
                Assert.True(player.Visible);
                Assert.Equal("雨声", Find(player, "labName").Text);
                // The list remembers the playing item as the row's own Tag object.
                Assert.Same(row.Tag, list.CurrentPlayMusicResItem);

                // A second click on the playing row stops it, hides the player and clears the
                // current item.
                Click(Find(row, "btnPlay"));
                Assert.False(player.Visible);
                Assert.Null(list.CurrentPlayMusicResItem);
            });
        }

        [Fact]
        public void Settings_TheChosenProjectFolderGetsItsFolderTree()
        {
            Run(b =>
            {
                MainWindow w = new MainWindow();
                b.Window = w;
                // The chosen folder does not exist yet, so confirming the dialog has to create it.
                string root = Path.Combine(b.ProjectRoot, "新项目");
                Form dialog = null;
                // The handler is registered before opening the settings, because the dialog is
                // shown from inside the handler call.
                When(() => (dialog = Shown("SettingDialog")) != null, () =>
                {
                    Find(dialog, "txtProjectRoot").Text = root;
                    ((Button)Find(dialog, "btnOK")).PerformClick();
                });
                Call(w, "pnlSetting_MouseClick", null, null);

                Assert.Equal(root, GlobalInfo.ProjectRootDirectory);
                // Confirming builds the project folder tree under the new root, for example
                // Graphics/Background and Audio/BGM.
                Assert.True(Directory.Exists(Path.Combine(root, "Graphics", "Background")));
                Assert.True(Directory.Exists(Path.Combine(root, "Audio", "BGM")));
            });
        }

        [Fact]
        public void WindowButtons_MaximiseRestoresOnTheSecondClick_MinimiseAndDragDoNotFail()
        {
            Run(b =>
            {
                MainWindow w = new MainWindow();
                b.Window = w;
                Control max = Find(w, "pnlMax");
                // The clicked panel is passed as sender; the handler tells the buttons apart by
                // it, and pnlMax toggles between maximised and normal.
                Call(w, "console_MouseClick", max, null);
                Assert.Equal(FormWindowState.Maximized, w.WindowState);
                Call(w, "console_MouseClick", max, null);
                Assert.Equal(FormWindowState.Normal, w.WindowState);
                Call(w, "console_MouseClick", Find(w, "pnlMin"), null);
                Assert.Equal(FormWindowState.Minimized, w.WindowState);
                // A left-button press at (5, 5) on the title panel starts a drag. Only the absence
                // of an exception is checked.
                Call(w, "console_MouseDown", Find(w, "pnlOperator"), new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            });
        }
    }
}
