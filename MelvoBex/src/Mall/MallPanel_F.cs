/*
 * Drives one goods tab of the library. It loads a category's goods, either directly or through an
 * asynchronous query, and sizes both list views for the category type. It also builds the row of
 * clickable page labels under pGoods1. Every load ends in GetPGoodsData, which calls
 * MakerPGoodPage. Page-label clicks go through updateLabeIndex, which moves PageIndex, may rebuild
 * the pager and tells pGoods1 which page to show.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using MelvoBex.Root;

namespace MelvoBex.Mall
{
    public class MallPanel_F
    {
        private MallPanel main;
        private MallMain Mmain;
        private List<MallClass.Good> GList;
        private MallClass.Category cat;
        /// <summary>
        /// Set by UpdatePData and never cleared here, so every later GetPGoodsData restores
        /// pGoods1.SelectIndex instead of picking the first item.
        /// </summary>
        private bool isUpdate = false;
        private string type = "";
        /// <summary>
        /// Labels from the last MakerPGoodPage. Below PageMax pages this also holds the first,
        /// previous and next labels, two at the front and one at the end. Otherwise it holds only
        /// the numbered labels.
        /// </summary>
        private List<Label> page = new List<Label>();
        /// <summary>
        /// In the windowed layout, the labels actually placed on panel1: the visible run of
        /// numbered labels plus their own navigation labels.
        /// </summary>
        private List<Label> tempLabelList = new List<Label>();
        private int PageIndex = 0;
        /// <summary>
        /// At this many pages or more, only this many numbered labels are shown at once.
        /// </summary>
        private int PageMax = 16;
        private int DataMax = 0;
        /// <summary>
        /// Top of the pager row; MakerPGoodPage resets it to 30 pixels above panel1's bottom, and
        /// the price label reuses it.
        /// </summary>
        private int LabelY = 395;
        public MallPanel_F(MallPanel mp,MallMain ma)
        {
            main = mp;
            Mmain = ma;
            GList = new List<MallClass.Good>();
        }
        /// <summary>
        /// Empties GList, starts the query for c.Id and waits for Mall_QueryCGoodsOver before
        /// showing anything.
        /// </summary>
        public void init(MallClass.Category c)
        {
            GList = new List<MallClass.Good>();
            cat = c;
            type = c.Extra;
            TempVar.Mall.QueryGoodsCid(c.Id);
            // Any earlier subscription is dropped first, so repeated calls do not stack
            // subscriptions; the handler removes itself when the current category's result arrives.
            TempVar.Mall.QueryCGoodsOver -= new MallClass.QueryCGoodsOverEvent(Mall_QueryCGoodsOver);
            TempVar.Mall.QueryCGoodsOver += new MallClass.QueryCGoodsOverEvent(Mall_QueryCGoodsOver);
            updateCGWidth();
        }
        public void init(List<MallClass.Good> gl, MallClass.Category c)
        {
            // A deep copy is taken, so changes to GList never reach the caller's list.
            GList = (List<MallClass.Good>)ProjectClass.DeepCopy(gl);
            cat = c;
            type = c.Extra;
            GetPGoodsData();
            updateCGWidth();
        }
        /// <summary>
        /// Background tabs narrow cGoods1 to 347 and move pGoods1 three pixels right; other types
        /// use 357 at the origin.
        /// </summary>
        private void updateCGWidth()
        {
            if (type == "background")
            {
                main.pGoods1.Location = new Point(3, 0);
                main.cGoods1.Width = 347;
            }
            else
            {
                main.pGoods1.Location = new Point(0, 0);
                main.cGoods1.Width = 357;
            }
        }
        /// <summary>
        /// sender is the category id as a boxed int, and a null id list counts as empty. Every
        /// reply is cached under "c_" plus its id, even for a category no longer shown. Only a
        /// reply for the current category unsubscribes and refreshes the view.
        /// </summary>
        void Mall_QueryCGoodsOver(object sender, List<int> e)
        {
            int cid = (int)sender;
            List<MallClass.Good> gl = new List<MallClass.Good>();
            List<int> lid = e == null ? new List<int>() : e;
            foreach (var i in lid)
            {
                gl.Add(TempVar.Mall.GetGoodById(i));
            }
            TempVar.Cache.Add_Msg("c_" + cid, gl);
            if (cid == cat.Id)
            {
                TempVar.Mall.QueryCGoodsOver -= new MallClass.QueryCGoodsOverEvent(Mall_QueryCGoodsOver);
                GList = gl;
                GetPGoodsData();
            }
        }
        /// <summary>
        /// Removes and disposes the labels in both lists. Only page is emptied; tempLabelList keeps
        /// its entries until the windowed branch replaces it.
        /// </summary>
        private void ClearPage()
        {
            foreach (var label in page)
            {
                var l = label;
                main.panel1.Controls.Remove(l);
                l.Dispose();
            }
            foreach (var label in tempLabelList)
            {
                var l = label;
                main.panel1.Controls.Remove(l);
                l.Dispose();
            }
            page.Clear();
        }
        /// <summary>
        /// Widths plus span between neighbours, none after the last. For example, 30, 20 and 40
        /// with span 6 give 102; an empty array gives 0.
        /// </summary>
        private int GetLableWidth(Label[] ls, int span)
        {
            int allWidth = 0;
            for (int i = 0; i < ls.Length; i++)
            {
                if (i == ls.Length - 1)
                {
                    allWidth += ls[i].Width;
                }
                else allWidth += ls[i].Width + span;
            }
            return allWidth;
        }
        /// <summary>
        /// Rebuilds the pager with one numbered label per entry of pGoods1.Data and centres it in
        /// panel1. With one page or none, nothing is placed.
        /// </summary>
        public void MakerPGoodPage()
        {
            LabelY = main.panel1.Height - 30;
            main.price.Location = new Point(main.price.Location.X, LabelY + 3);
            ClearPage();
            DataMax = main.pGoods1.Data.Count;
            for (int i = 0; i < DataMax; i++)
            {
                page.Add(MakerLablePage((i + 1) + "", i));
            }
            if (DataMax > 1)
            {
                int span = 6;
                if (DataMax < PageMax)
                {
                    // Short case: page number i sits at page[i + 2] because two navigation labels
                    // come first.
                    page.Insert(0, MakerLablePage("上一页", -1));
                    page.Insert(0, MakerLablePage("首页", -2));
                    page.Add(MakerLablePage("下一页", -3));
                    int allWidth = GetLableWidth(page.ToArray(), span);
                    int X = (main.panel1.Width - allWidth) / 2;
                    for (int i = 0; i < page.Count; i++)
                    {
                        Label l = page[i];
                        l.Location = new Point(X, LabelY);
                        X += l.Width + span;
                        main.panel1.Controls.Add(l);
                    }
                    lBeSelect(page[PageIndex + 2], true);
                }
                else
                {
                    // With 20 pages, PageIndex 0 gives Start 0 (pages 1-16). PageIndex 3 gives 3,
                    // reduced to 2, so the current page is second in the run. PageIndex 4 or more
                    // pins Start at 4 (pages 5-20).
                    int Start = page.Count - PageIndex <= PageMax ? page.Count - PageMax : PageIndex;
                    Start = (Start >= 1 && Start != page.Count - PageMax) ? Start - 1 : Start;
                    tempLabelList = new List<Label>();

                    for (int i = 0; i < PageMax; i++)
                    {
                        Label l = page[Start + i];
                        tempLabelList.Add(l);
                    }
                    tempLabelList.Insert(0, MakerLablePage("上一页", -1));
                    tempLabelList.Insert(0, MakerLablePage("首页", -2));
                    tempLabelList.Add(MakerLablePage("下一页", -3));
                    // Here page holds only numbered labels, so there is no +2 offset.
                    lBeSelect(page[PageIndex], true);
                    int allWidth = GetLableWidth(tempLabelList.ToArray(), span);
                    int X = (main.panel1.Width - allWidth) / 2;
                    for (int i = 0; i < tempLabelList.Count; i++)
                    {
                        Label l = tempLabelList[i];
                        l.Location = new Point(X, LabelY);
                        X += l.Width + span;
                        main.panel1.Controls.Add(l);
                    }
                }
            }
        }
        private void lBeSelect(Label l, bool isOpen)
        {
            if (isOpen)
            {
                l.BackColor = Color.DarkRed;
                l.ForeColor = Color.White;
            }
            else
            {
                l.BackColor = Color.LightGray;
                l.ForeColor = Color.Black;
            }
        }
        /// <summary>
        /// AutoSize is on only to measure the text; the size plus a margin is then fixed so the
        /// text can be centred. Tag values are: 0 or more for a page index, -1 previous, -2 first,
        /// -3 next.
        /// </summary>
        private Label MakerLablePage(string msg, int index)
        {
            Label l = new Label();
            l.Text = msg;
            l.Font = new Font("宋体", 11f);
            l.ForeColor = Color.White;
            l.AutoSize = true;
            l.Width = l.PreferredSize.Width + 2;
            l.Height = l.PreferredSize.Height + 4;
            l.Tag = index;
            l.AutoSize = false;
            l.TextAlign = ContentAlignment.MiddleCenter;
            lBeSelect(l, false);
            l.Cursor = Cursors.Hand;
            l.Click += new EventHandler(l_Click);
            return l;
        }
        void l_Click(object sender, EventArgs e)
        {
            Label b = (Label)sender;
            LogClass.AddLog(LogClass.操作类型.鼠标按下, b.Text, "翻页-素材库-" + cat.Extra + ":" + cat.Name);
            int index = (int)b.Tag;
            updateLabeIndex(index);
        }
        /// <summary>
        /// A page index is taken as given. Previous and next stay within 0 to DataMax - 1, and
        /// first goes to 0. The +2 offset applies only in the short case.
        /// </summary>
        public void updateLabeIndex(int index)
        {

            foreach (Label l in page)
            {
                lBeSelect(l, false);
            }

            if (index >= 0)
            {
                PageIndex = index;
                if (DataMax < PageMax)
                {
                    lBeSelect(page[index + 2], true);
                }
            }
            else if (index == -1)
            {
                if (PageIndex > 0) PageIndex--;
                lBeSelect(page[DataMax < PageMax ? PageIndex + 2 : PageIndex], true);
            }
            else if (index == -2)
            {
                PageIndex = 0;
                lBeSelect(page[DataMax < PageMax ? PageIndex + 2 : PageIndex], true);
            }
            else if (index == -3)
            {
                if (PageIndex < DataMax - 1) PageIndex++;
                lBeSelect(page[DataMax < PageMax ? PageIndex + 2 : PageIndex], true);
            }
            // Rebuilds whenever page holds at least PageMax labels. That is always true in the
            // windowed case, and in the short case once DataMax reaches 13, because the three
            // navigation labels count too.
            if (page.Count >= PageMax) MakerPGoodPage();
            main.pGoods1.ToIndex(PageIndex);
        }
        public void updateTextLocation()
        {
            // Centres the price horizontally in panel2; background tabs shift it 20 pixels left.
            int X = (main.panel2.Width - main.price.PreferredWidth) / 2;
            if (type == "background") X -= 20;
            main.price.Location = new Point(X, LabelY + 3);
        }
        /// <summary>
        /// Wires both views to this tab, applies the layout for type, fills pGoods1, resets to the
        /// first page and rebuilds the pager. An unrecognised type keeps the views' earlier layout.
        /// </summary>
        private void GetPGoodsData()
        {
            main.cGoods1.main = Mmain;
            main.pGoods1.mp = main;
            main.pGoods1.Visible = true;
            main.pGoods1.type = main.cGoods1.type = type;
            switch (type)
            {
                case "background":
                    UpdateBackGround();
                    break;
                case "half":
                    UpdateHalf();
                    break;
                case "bgm":
                    UpdateBGM();
                    break;
                case "se":
                    UpdateSE();
                    break;
                case "oui":
                    UPdateOUI();
                    break;
            }
            main.cGoods1.buy = main.Buy;
            main.pGoods1.init(GList);
            PageIndex = 0;
            MakerPGoodPage();
            if (GList.Count > 0)
            {
                int index = isUpdate ? main.pGoods1.SelectIndex : 0;
                // A SelectIndex of -1 means nothing to reselect.
                if (index == -1) return;
                if (main.pGoods1.Items.Count > 0)
                {
                    main.pGoods1.Items[index].Selected = true;
                    main.pGoods1.Items[index].Focused = true;
                }
            }
        }
        /// <summary>
        /// bgm and se use the same pGoods1 settings and differ only in cGoods1 spacing and image
        /// size.
        /// </summary>
        private void UpdateBGM()
        {
            main.pGoods1.View = View.LargeIcon;
            main.cGoods1.View = View.LargeIcon;
            main.pGoods1.MAX_PAGE = 51;
            main.pGoods1.imageList1.ImageSize = new System.Drawing.Size(224, 15);
            main.pGoods1.SPAN = 226;
            main.pGoods1.CSPAN = 30;
            main.pGoods1.PWidth = 224;
            main.pGoods1.PHeight = 126;
            main.pGoods1.Scrollable = false;
            main.cGoods1.SPAN = 355;
            main.cGoods1.CSPAN = 5;
            main.cGoods1.imageList1.ImageSize =
                new System.Drawing.Size(255, 20);
        }
        private void UpdateSE()
        {
            main.pGoods1.View = View.LargeIcon;
            main.cGoods1.View = View.LargeIcon;
            main.pGoods1.MAX_PAGE = 51;
            main.pGoods1.imageList1.ImageSize = new System.Drawing.Size(224, 15);
            main.pGoods1.SPAN = 226;
            main.pGoods1.CSPAN = 30;
            main.pGoods1.PWidth = 224;
            main.pGoods1.PHeight = 126;
            main.pGoods1.Scrollable = false;
            main.cGoods1.SPAN = 162;
            main.cGoods1.CSPAN = 35;
            main.cGoods1.imageList1.ImageSize = new Size(162, 20);
        }
        /// <summary>
        /// Same values as UPdateOUI. Here and in UpdateHalf, pGoods1 SPAN and CSPAN equal the image
        /// width and height plus 2.
        /// </summary>
        private void UpdateBackGround()
        {
            main.pGoods1.View = View.LargeIcon;
            main.cGoods1.View = View.LargeIcon;
            main.pGoods1.MAX_PAGE = 12;
            main.pGoods1.imageList1.ImageSize = new System.Drawing.Size(224, 126);
            main.pGoods1.SPAN = 226;
            main.pGoods1.CSPAN = 128;
            main.pGoods1.PWidth = 224;
            main.pGoods1.PHeight = 126;
            main.pGoods1.Scrollable = false;
            main.cGoods1.SPAN = 325;
            main.cGoods1.CSPAN = 4;
            main.cGoods1.imageList1.ImageSize =
                new System.Drawing.Size(256, 170);
        }
        private void UpdateHalf()
        {
            main.pGoods1.View = View.LargeIcon;
            main.cGoods1.View = View.LargeIcon;
            main.pGoods1.Scrollable = false;
            main.pGoods1.MAX_PAGE = 18;
            main.pGoods1.imageList1.ImageSize =
                new System.Drawing.Size(112, 168);
            main.pGoods1.SPAN = 114;
            main.pGoods1.CSPAN = 170;
            main.pGoods1.PWidth = 112;
            main.pGoods1.PHeight = 168;
            main.cGoods1.SPAN = 85;
            main.cGoods1.CSPAN = 130;
            main.cGoods1.imageList1.ImageSize =
                new System.Drawing.Size(80, 110);
        }
        private void UPdateOUI()
        {
            main.pGoods1.View = View.LargeIcon;
            main.cGoods1.View = View.LargeIcon;
            main.pGoods1.MAX_PAGE = 12;
            main.pGoods1.imageList1.ImageSize =
                new System.Drawing.Size(224, 126);
            main.pGoods1.SPAN = 226;
            main.pGoods1.CSPAN = 128;
            main.pGoods1.PWidth = 224;
            main.pGoods1.PHeight = 126;
            main.pGoods1.Scrollable = false;
            main.cGoods1.SPAN = 325;
            main.cGoods1.CSPAN = 4;
            main.cGoods1.imageList1.ImageSize =
                new System.Drawing.Size(256, 170);
        }
        /// <summary>
        /// Reloads the current goods and keeps the selection in pGoods1.
        /// </summary>
        public void UpdatePData()
        {
            isUpdate = true;
            init(GList, cat);
        }
        public void BuyGoods()
        {
            main.cGoods1.function.F.Hide();
            // The dialog gets the good cGoods1.GID, the category and the count of cGoods1.ResHash.
            BuyGoods buy = new BuyGoods(TempVar.Mall.GetGoodById(main.cGoods1.GID), cat, main.cGoods1.ResHash.Count);
            buy.ShowDialog();
            if (buy.ok)
            {
                // pGoods1 is redrawn only after a confirmed purchase; a cancel is logged instead.
                main.pGoods1.Refresh();
            }
            else LogClass.AddLog(LogClass.操作类型.鼠标按下, "素材库购买", "取消");
        }
    }
}
