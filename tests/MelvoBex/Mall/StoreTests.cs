/*
 * Drives the editor's material store window on the shared UI thread, as a user would. Each test
 * calls Open, which signs a new account in at the WebStandInFixture service, points the editor's
 * web settings at it, opens a fresh project, builds and shows the store, and waits for the first
 * goods. The helpers click controls through the protected OnClick, read the goods grid's item
 * texts, and pick categories by their Category tag or MallTitle1 text. The store fills itself from
 * window messages and async task replies, so Until pumps both while it waits. Each test ends with
 * Close, which resets the static store state for the next test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DataStructure;
using MelvoBex.Mall;
using MelvoBex.Mall_New;
using MelvoBex.Root;
using RENVALOR;
using RENVALOR.OSS;
using Tests.WebStandIn;
using Xunit;

namespace Tests.MelvoBex.Mall
{
    /// <summary>
    /// The editor's material store against the web stand-in: signed in, a project open, the store
    /// window made and shown as Menu_F.supermarket does, its controls clicked as a user would.
    /// </summary>
    [Collection("editor")]
    public class StoreTests : IClassFixture<WebStandInFixture>
    {
        /// <summary>
        /// The class fixture shared by every test here. It provides SignIn and BaseUrl.
        /// </summary>
        private readonly WebStandInFixture web;
        /// <summary>
        /// Static, so it counts across all tests in the process. Interlocked.Increment gives each
        /// Open its own phone number: the first call turns 0 into 1, formats it as "0001" and signs
        /// in as 13900000001.
        /// </summary>
        private static int accounts;

        public StoreTests(WebStandInFixture web)
        {
            this.web = web;
        }

        /// <summary>
        /// Follows the store's set-up order. The task manager and web endpoints come first, then
        /// the signed-in user, then a new project, a new cache and a new MallClassNew. Only then is
        /// the form created. The method returns once the goods grid has items and cGoodLabel is
        /// hidden.
        /// </summary>
        private MallMain_New Open()
        {
            string phone = "1390000" + Interlocked.Increment(ref accounts).ToString("0000");
            Dictionary<string, object> user = web.SignIn(phone, "secret");
            // Rebinds the async task manager to the editor window with the fixture's API URL.
            // Reading EditorHost.Window also creates the window on first use if no earlier test
            // has.
            AsyncTaskManager.Instance().InitFromMainHandle(16, 0x777, EditorHost.Window.Handle, web.BaseUrl + "api/");
            EditorHost.UseWeb(web.BaseUrl);
            // The uid and session id come from the sign-in reply, so the store's requests are made
            // as this account.
            TempVar.uInfo = new UserInfo(phone, "secret", Convert.ToInt32(user["uid"]), (string)user["session_id"]);
            EditorHost.NewProject("商店");
            TempVar.Cache = new ResCache();
            TempVar.MallNew = new MallClassNew();
            TempVar.MallNew.deleteOldGoods();
            TempVar.MallNew.oldGoodsRemberInit();
            // These flags are static and outlive the form. They are cleared here and again in
            // Close, so a search or category mode left by one test cannot change what the next
            // test's store lists.
            Main_F_New.isSearch = Main_F_New.isOldSearch = Main_F_New.isClassify = false;
            TempVar.NewMallForm = new MallMain_New();
            TempVar.NewMallForm.Show();
            Until(() => TempVar.NewMallForm.pGoods_New1.Items.Count > 0 && !TempVar.NewMallForm.cGoodLabel.Visible);
            return TempVar.NewMallForm;
        }

        /// <summary>Runs the message loop and the async tasks' replies until done() holds.</summary>
        private static void Until(Func<bool> done)
        {
            // Polls every 10 ms for at most 20 seconds. Each pass pumps window messages and then
            // dispatches queued async replies. The closing assert checks done once more, so a
            // timeout fails the test instead of returning silently.
            for (DateTime end = DateTime.Now.AddSeconds(20); !done() && DateTime.Now < end; Thread.Sleep(10))
            {
                Application.DoEvents();
                AsyncTaskManager.Instance().DispatchAll();
            }
            Assert.True(done());
        }

        private static void Click(System.Windows.Forms.Control c)
        {
            // OnClick is protected on Control, so it is invoked by reflection. This raises Click
            // on labels and custom controls that have no PerformClick.
            typeof(System.Windows.Forms.Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { EventArgs.Empty });
        }

        private static void Close(MallMain_New store)
        {
            // Tells the mall class first, then clears the static mode flags, and only then closes
            // the form.
            TempVar.MallNew.CloseMallForm();
            Main_F_New.isSearch = Main_F_New.isOldSearch = Main_F_New.isClassify = false;
            store.Close();
        }

        private static string[] Goods(MallMain_New store)
        {
            // The texts of the grid's items in display order, which the tests compare against
            // expected goods names.
            return store.pGoods_New1.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
        }

        private static void Choose(MallMain_New store, string third)
        {
            // Each control in panel_Author must carry a MallClassNew.Category as its Tag. If no
            // control has the given name, First throws and the test fails.
            Click(store.panel_Author.Controls.Cast<System.Windows.Forms.Control>().First(a => ((MallClassNew.Category)a.Tag).Name == third));
        }

        private static void ChooseTop(MallMain_New store, string first)
        {
            // Top categories are the MallTitle1 controls in panel_Title1, matched by TitleText.
            Click(store.panel_Title1.Controls.OfType<MallTitle1>().First(t => t.TitleText == first));
        }

        [Fact]
        public void Open_ListsTheCategoriesAndTheGoodsOfTheFirst()
        {
            EditorHost.Run(() =>
            {
                MallMain_New store = Open();
                // The four top categories in order. The second-level lists and goods shown below
                // belong to the first of them.
                Assert.Equal(new[] { "立绘", "背景", "音效", "音乐" }, store.panel_Title1.Controls.OfType<MallTitle1>().Select(t => t.TitleText).ToArray());
                Assert.Equal(new[] { "校园", "人偶" }, store.panel_Author.Controls.Cast<System.Windows.Forms.Control>().Select(a => ((MallClassNew.Category)a.Tag).Name).ToArray());
                Assert.Equal(new[] { "学生", "老师" }, Goods(store));
                // The first goods item is selected and its resources are listed.
                Until(() => store.cGoods_New1.Items.Count == 1);
                // The author label of the selected goods item, filled from the fixture's reply.
                Assert.Equal("作者：stand-in", store.lab_AuthorName.Text);
                Close(store);
            });
        }

        [Fact]
        public void Pages_OfACategory_AreFetchedPageByPage()
        {
            EditorHost.Run(() =>
            {
                MallMain_New store = Open();
                ChooseTop(store, "背景");
                Until(() => Goods(store).Contains("天空"));
                // 全部 of 场景 holds 天空 and 街景1..12; a page is as many as the grid shows.
                string[] all = new[] { "天空" }.Concat(Enumerable.Range(1, 12).Select(i => "街景" + i)).ToArray();
                // MAX_PAGE is read from the grid, so the test holds for any page size. With 13
                // goods and a page size of 8, page one shows 天空 and 街景1..7, and page two shows
                // 街景8..12.
                int size = store.pGoods_New1.MAX_PAGE;
                Assert.Equal(all.Take(size), Goods(store));
                // Page labels: 首 < 1 2 … > 尾.
                Label two = store.panel_Package.Controls.OfType<Label>().First(l => l.Text == "2");
                Click(two);
                Until(() => Goods(store).SequenceEqual(all.Skip(size).Take(size)));
                // PageIndex is zero-based, so the label "2" gives 1.
                Assert.Equal(1, store.function.PageIndex);
                Close(store);
            });
        }

        [Fact]
        public void Pages_Redrawn_OnAPageBeyondTheFirstLabels_MarkThatPage()
        {
            EditorHost.Run(() =>
            {
                MallMain_New store = Open();
                // A category of 20 pages, redrawn (as after maximizing) on its ninth page.
                store.function.currentTitle3.Goods_count = store.pGoods_New1.MAX_PAGE * 20;
                store.function.isUpdate = true;
                store.function.MakerPGoodPage(8);
                // Among the labels whose Tag is a non-negative int, exactly one may be drawn
                // white, and its text must be 9, the one-based number of index 8.
                Assert.Equal(new[] { "9" }, store.panel_Package.Controls.OfType<Label>()
                    .Where(l => l.Tag is int && (int)l.Tag >= 0 && l.ForeColor.ToArgb() == System.Drawing.Color.White.ToArgb()).Select(l => l.Text).ToArray());
                Close(store);
            });
        }

        [Fact]
        public void GoodsReply_OfACategoryNoLongerChosen_OnlyFillsTheCache()
        {
            EditorHost.Run(() =>
            {
                MallMain_New store = Open();
                ChooseTop(store, "背景");
                Until(() => Goods(store).Contains("天空"));
                string[] shown = Goods(store);
                // 校园's goods reply comes in after 背景 was chosen and shown.
                object cached = TempVar.Cache.Get_Msg("c_11_111_page_0");
                store.function.QueryGoodsByCid(111, 11, store.pGoods_New1.MAX_PAGE);
                Until(() => TempVar.Cache.Get_Msg("c_11_111_page_0") != cached);
                // The grid is unchanged after that reply, so a reply for a category no longer
                // chosen only updates the cache.
                Assert.Equal(shown, Goods(store));
                Close(store);
            });
        }

        [Fact]
        public void Search_ListsTheMatchingGoods()
        {
            EditorHost.Run(() =>
            {
                MallMain_New store = Open();
                ChooseTop(store, "背景");
                Until(() => Goods(store).Contains("天空"));
                store.txtSearchText.Text = "街景1";
                store.function.searchGoods();
                Until(() => store.lblShowText.Text == "【街景1】 搜索结果");
                // The matches are the goods whose names contain 街景1: 街景1, 10, 11 and 12. Take caps
                // them at one page.
                Assert.Equal(new[] { "街景1", "街景10", "街景11", "街景12" }.Take(store.pGoods_New1.MAX_PAGE), Goods(store));
                Close(store);
            });
        }

        [Fact]
        public void Search_AfterACountTheServiceRefused_ListsTheMatchingGoods()
        {
            EditorHost.Run(() =>
            {
                MallMain_New store = Open();
                ChooseTop(store, "背景");
                Until(() => Goods(store).Contains("天空"));
                // The count of the first search is refused (its session is not known).
                string session = TempVar.uInfo.SessionId;
                // The session is broken only for this one searchGoods call and restored right
                // after it. Only that request is refused, and later searches go out with the valid
                // session.
                TempVar.uInfo.SessionId = "lost";
                store.txtSearchText.Text = "街景1";
                store.function.searchGoods();
                TempVar.uInfo.SessionId = session;
                // Searched again once that reply is in, the goods are listed.
                Until(() =>
                {
                    // searchGoods is called again on every poll until the result label shows. The
                    // test then checks that the refused first search did not leave the search box
                    // disabled.
                    store.function.searchGoods();
                    return store.lblShowText.Text == "【街景1】 搜索结果";
                });
                Assert.True(store.txtSearchText.Enabled);
                Close(store);
            });
        }

        [Fact]
        public void Search_InAnotherTopCategory_CountsTheGoodsItLists()
        {
            EditorHost.Run(() =>
            {
                MallMain_New store = Open();
                store.txtSearchText.Text = "街景";
                store.function.searchGoods();
                // The search in the first top category finds nothing. Choosing 背景 while search
                // mode is still on must run the same text again in that category.
                Until(() => store.lblShowText.Text.StartsWith("【街景】没有找到"));
                // Still searching, 背景 is chosen: the same text is searched there.
                ChooseTop(store, "背景");
                Until(() => store.lblShowText.Text == "【街景】 搜索结果");
                int size = store.pGoods_New1.MAX_PAGE;
                // 12 goods match 街景. The grid shows at most one page, for example 8 of them when
                // the page size is 8.
                Assert.Equal(Math.Min(12, size), Goods(store).Length);
                // DataMax is the page count by ceiling division: with a size of 8, (12 + 7) / 8 =
                // 2 pages.
                Assert.Equal((12 + size - 1) / size, store.function.DataMax);
                Close(store);
            });
        }

        [Fact]
        public void Preview_ShowsTheBigPicture_AndDownloadWritesItIntoTheProject_AndHistoryListsIt()
        {
            EditorHost.Run(() =>
            {
                MallMain_New store = Open();
                ChooseTop(store, "背景");
                Until(() => Goods(store).Contains("天空"));
                // 天空 comes first in 全部 and is selected.
                Until(() => store.cGoods_New1.Items.Count == 1 && store.cGoods_New1.good.Name == "天空");

                // A click on the resource opens its preview, with the sizes to download.
                store.cGoods_New1.Items[0].Focused = store.cGoods_New1.Items[0].Selected = true;
                // Sets the resource's selection, lvi included, as a click would, then calls
                // ShowBigBrowse directly. F is the preview form it opens.
                store.cGoods_New1.lvi = store.cGoods_New1.Items[0];
                store.cGoods_New1.function.ShowBigBrowse();
                Form preview = store.cGoods_New1.function.F;
                Until(() => preview.Controls.OfType<PicInfo>().Any());
                PicInfo info = preview.Controls.OfType<PicInfo>().First();
                // The first size option is checked by default, so the download writes the _540
                // file checked below.
                Assert.True(info.chbSize1.Checked);

                info.btnDown.PerformClick();
                // Backgrounds go under Graphics/Background, named from the preview's name box plus
                // the size suffix.
                string file = Path.Combine(TempVar.ProjectPath, "Graphics", "Background", info.txtPicName.Text + "_540.png");
                Until(() => File.Exists(file));
                preview.Close();

                // The download is in the history of 背景.
                Click(store.lblUserRecord);
                // The history view is recognised by its label text. It must list exactly the one
                // downloaded goods item.
                Until(() => store.lblShowText.Text == "上次使用过的素材");
                Assert.Equal(new[] { "天空" }, Goods(store));
                Close(store);
            });
        }

        [Fact]
        public void Preview_OfMusicWhoseNameIsInTheProject_OffersANewName()
        {
            EditorHost.Run(() =>
            {
                MallMain_New store = Open();
                // A one-byte morning.wav already in the project's Audio/BGM folder clashes with
                // the music's file name.
                File.WriteAllBytes(Path.Combine(TempVar.ProjectPath, "Audio", "BGM", "morning.wav"), new byte[1]);
                ChooseTop(store, "音乐");
                Until(() => store.cGoods_New1.Items.Count == 1 && store.cGoods_New1.good.Name == "晨曲");
                store.cGoods_New1.Items[0].Focused = store.cGoods_New1.Items[0].Selected = true;
                store.cGoods_New1.lvi = store.cGoods_New1.Items[0];
                store.cGoods_New1.function.ShowBigBrowse();
                Form preview = store.cGoods_New1.function.F;
                TextBox name = preview.Controls.OfType<TextBox>().First();
                // The name box is filled after the preview opens, so the test waits for it. The
                // clash must produce the numbered name.
                Until(() => name.Text != "");
                Assert.Equal("morning(2)", name.Text);
                preview.Close();
                Close(store);
            });
        }

        [Fact]
        public void RelatedGoods_AreListed_AndChoosingOneJumpsToIt()
        {
            EditorHost.Run(() =>
            {
                MallMain_New store = Open();
                Until(() => store.labRelate.Visible);
                // The test expects Click on labRelate not to return while GoodRelate is shown.
                // This timer ticks in that dialog's message loop. Once the dialog is visible, the
                // timer records the listed names, presses btnClassfy and stops, so listed is
                // already filled when Click returns.
                System.Windows.Forms.Timer choose = new System.Windows.Forms.Timer { Interval = 100 };
                List<string> listed = new List<string>();
                choose.Tick += (s, e) =>
                {
                    GoodRelate dialog = Application.OpenForms.OfType<GoodRelate>().FirstOrDefault(f => f.Visible);
                    if (dialog == null) return;
                    choose.Stop();
                    ListBox list = dialog.Controls.Find("listBoxR", true).OfType<ListBox>().First();
                    listed.AddRange(list.Items.Cast<itemEx>().Select(i => i.Name));
                    dialog.Controls.Find("btnClassfy", true).OfType<Button>().First().PerformClick();
                };
                choose.Start();
                Click(store.labRelate);
                Assert.Equal(new[] { "老师" }, listed);
                // Choosing the related goods selects 老师 in the goods grid.
                Until(() => store.pGoods_New1.SelectedItems.Count == 1 && store.pGoods_New1.SelectedItems[0].Text == "老师");
                Close(store);
            });
        }

        [Fact]
        public void PaperDoll_ComposesThePartsIntoAHalfBodyPicture()
        {
            EditorHost.Run(() =>
            {
                MallMain_New store = Open();
                Choose(store, "人偶");
                // Waits until the paper doll panel is visible and its part image slots have loaded
                // far enough for the checks below.
                Until(() => store.paperDoll1.Visible && store.paperDoll1.partImagesDoll != null && store.paperDoll1.partImagesDoll[20] != null);
                // The second hair of the parts panel, then the generate button.
                Panel middle = (Panel)store.paperDoll1.Controls.Find("panelMiddle", true)[0];
                // The hair buttons in panelMiddle carry an ItemDoll as their Tag. The one named
                // "2" is chosen.
                Button hair = middle.Controls.OfType<Button>().First(b => ((ItemDoll)b.Tag).name == "2");
                hair.PerformClick();
                Until(() => store.paperDoll1.partImagesDoll[21] != null);
                // Armed before the generate handler runs, so its timer presses OK on the next
                // message box that handler shows.
                EditorHost.Answer(DialogResult.OK);
                // btnOkDowm is a private handler, so it is invoked by reflection, as the generate
                // button would.
                typeof(PaperDoll).GetMethod("btnOkDowm", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(store.paperDoll1, null);
                string file = Path.Combine(TempVar.ProjectPath, "Graphics", "Half", "纸娃娃_540.png");
                Until(() => File.Exists(file));
                using (System.Drawing.Bitmap made = new System.Drawing.Bitmap(file))
                {
                    // Body and the chosen hair: the hair's colour over the head.
                    Assert.Equal(60, made.Width);
                    // Checks one pixel of the hair area and one of the body area, which the
                    // composed picture must contain.
                    Assert.Equal(System.Drawing.Color.FromArgb(0xe8, 0xc0, 0x3a).ToArgb(), made.GetPixel(30, 8).ToArgb());
                    Assert.Equal(System.Drawing.Color.FromArgb(0x3b, 0x6f, 0xb6).ToArgb(), made.GetPixel(30, 60).ToArgb());
                }
                Close(store);
            });
        }
    }
}
