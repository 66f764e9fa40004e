/*
 * Checks rules of single controls outside the MainWindow jobs: Pagination's nine-page window and
 * its arrows, the tile size ResourcesShow uses for VS_BACK goods, SignInWindow's prefill chosen by
 * its Tag, and UserView's session and history handling. Each case runs inside Browser.Run. The
 * history case moves the ApplicationData folder aside and restores it in finally.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Material.Data;
using Material.Proxy;
using Material.UI.Logic;
using Material.UI.User;
using Xunit;
using static Tests.MaterialUI.Browser;

namespace Tests.MaterialUI
{
    /// <summary>Rules of the browser's own controls that the jobs rest on.</summary>
    public class ControlRuleTests
    {
        /// <summary>
        /// Lists the labels' Tags in display order, with the arrows as Pagination.PREVIOUS and
        /// NEXT.
        /// </summary>
        static int[] Tags(Pagination p) { return p.panelPage1.Controls.Cast<Control>().Select(c => (int)c.Tag).ToArray(); }

        /// <summary>
        /// The current page is the one label drawn in white. SingleOrDefault gives 0 when none is
        /// marked.
        /// </summary>
        static int Marked(Pagination p) { return p.panelPage1.Controls.Cast<Control>().Where(c => c.ForeColor == System.Drawing.Color.White).Select(c => (int)c.Tag).SingleOrDefault(); }

        [Fact]
        public void Pagination_ShowsNinePagesAroundTheCurrentOne_AndTheArrowsStopAtTheEnds()
        {
            Run(b => {
            Pagination p = new Pagination();
            // With 20 pages and page 15 current, the window runs from 15−4 to 15+4, that is
            // 11..19, between the arrows.
            p.InitializeOfCustom(20, 15, false);
            Assert.Equal(new[] { Pagination.PREVIOUS, 11, 12, 13, 14, 15, 16, 17, 18, 19, Pagination.NEXT }, Tags(p));
            Assert.Equal(15, Marked(p));
            // pagSelected returns the page it moves to, so "<" from 15 gives 14.
            Assert.Equal(14, p.pagSelected(Pagination.PREVIOUS));

            // The window cannot pass page 20, so with 20 current it shifts back to 12..20.
            p.InitializeOfCustom(20, 20, false);
            Assert.Equal(12, Tags(p)[1]);
            // ">" on the last page stays on page 20.
            Assert.Equal(20, p.pagSelected(Pagination.NEXT));
            // Selecting page 3 rebuilds the window as 1..9, because 3−4 falls below page 1.
            Assert.Equal(3, p.pagSelected(3));
            Assert.Equal(new[] { Pagination.PREVIOUS, 1, 2, 3, 4, 5, 6, 7, 8, 9, Pagination.NEXT }, Tags(p));

            // A history jump marks no page until the caller selects one; before that "<" gives page 1.
            p.InitializeOfCustom(3, 2, true);
            Assert.Equal(new[] { Pagination.PREVIOUS, 1, 2, 3, Pagination.NEXT }, Tags(p));
            Assert.Equal(0, Marked(p));
            Assert.Equal(1, p.pagSelected(Pagination.PREVIOUS));

            // With no pages there are no labels, not even the arrows, and ">" gives 0.
            p.InitializeOfCustom(0, 0, false);
            Assert.Empty(Tags(p));
            Assert.Equal(0, p.pagSelected(Pagination.NEXT));
            });
        }

        [Fact]
        public void ResourcesShow_BoundFirstWithVsBackGoods_ListsThemInWideTiles()
        {
            Run(b =>
            {
                ResourcesShow list = new ResourcesShow();
                Goods goods = new Goods(new Hashtable { { "gid", "1001" }, { "name", "森林" }, { "base_url", "x|" + Md5(Thumb) } });
                var res = new List<GoodsResources> { new GoodsResources(new Hashtable { { "id", "100101" }, { "goods_id", "1001" }, { "resmd5", Md5(Thumb) }, { "extra", "ACTIVE_1_a.png" } }) };
                // BindResources runs asynchronously and returns a Task; any exception it throws is
                // kept on the task, which the next lines check.
                System.Threading.Tasks.Task bind = list.BindResources(res, goods, "VS_BACK", 1);
                Until(() => bind.IsCompleted);
                Assert.Null(bind.Exception);
                // VS_BACK goods use wide 230×132 tiles.
                Assert.Equal(new Size(230, 132), Get<Size>(list, "_showItemSize"));
                Assert.Equal("共【1】项资源", Find(list, "lbl_countsMsg").Text);
            });
        }

        [Fact]
        public void SignInWindow_FillsInTheRememberedUserOnly_WhenOpenedForIt()
        {
            Run(b =>
            {
                GlobalInfo.CurrentUserInfo.UserName = "小明";
                GlobalInfo.CurrentUserInfo.Password = "pw";
                // The window's Tag selects the fill: 0 fills nothing, 1 fills name and password
                // and checks Remember, 2 fills the name only.
                foreach (var (tag, name, password) in new[] { (0, "", ""), (1, "小明", "pw"), (2, "小明", "") })
                {
                    using (SignInWindow signIn = new SignInWindow { Tag = tag })
                    {
                        // The Load handler is called by name, because the window is never shown.
                        Call(signIn, "SignInWindow_Load", null, EventArgs.Empty);
                        Assert.Equal(name, Find(signIn, "txtUserName").Text);
                        Assert.Equal(password, Find(signIn, "txtPassword").Text);
                        Assert.Equal(tag == 1, ((CheckBox)Find(signIn, "chbRemember")).Checked);
                    }
                }
            });
        }

        [Fact]
        public void UserView_WithNoUser_KeepsNoSession()
        {
            Run(b =>
            {
                GlobalInfo.IsUserExist = false;
                UserView view = new UserView();
                // With no user, starting the lease monitor leaves _sessionUser null.
                view.MonitorSessionLease();
                Assert.Null(Get<object>(view, "_sessionUser"));
                // SetCurrentUserInfo(true) without a user leaves the face picture empty.
                view.SetCurrentUserInfo(true);
                Assert.Null(((PictureBox)Find(view, "picFace")).Image);
            });
        }

        [Fact]
        public void UserView_SavesTheHistory_OnAHomeWithoutItsConfigFolder()
        {
            Run(b =>
            {
                string config = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), aside = config + ".aside";
                // Moving the ApplicationData folder aside means the save has to create the folder
                // itself.
                Directory.Move(config, aside);
                try
                {
                    GlobalInfo.HistoryGoodsGidsTable["3_bgm"] = "11";
                    new UserView().SavedHistoryGoodsGid();
                    Assert.Equal("11", UiFunctions.GetHashtableFromFile(config + "/SE.materialGirl.goodsrecord")["3_bgm"]);
                }
                finally
                {
                    // The folder the save created is deleted first, so that moving the original
                    // back does not collide with it.
                    if (Directory.Exists(config)) Directory.Delete(config, true);
                    Directory.Move(aside, config);
                }
            });
        }
    }
}
