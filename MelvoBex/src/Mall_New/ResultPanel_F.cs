/*
 * Loads a list of goods into the result panel's controls and builds the page-number bar under the
 * main list. init stores the list, type and search text and resets to the first page.
 * GetPGoodsData then applies size settings for the type to both lists, loads the data, rebuilds
 * the bar from the page count the main list reports, and selects an item. Each page label stores
 * its page index in Tag, and the first, previous and next labels use -2, -1 and -3. Clicks go
 * through updateLabeIndex, which moves PageIndex, restyles the labels and tells pGoods_New1 which
 * page to show. When there are fewer than PageMax pages, every number is shown; otherwise only a
 * window of PageMax numbers is shown.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using MelvoBex.Properties;
using MelvoBex.Mall;

namespace MelvoBex.Mall_New
{
    /// <summary>
    /// 处理功能的类
    /// </summary>
    public class ResultPanel_F
    {
        /// <summary>
        /// The owning control. Every method here reads and changes its public child controls
        /// through this reference.
        /// </summary>
        private ResultPanel main;

        /// <summary>
        /// 素材数据集
        /// </summary>
        private List<MallClassNew.Good> goodList;

        /// <summary>
        /// 搜索框文字
        /// </summary>
        private string showText = "";
        /// <summary>
        /// Type key set by init. GetPGoodsData and updateCGWidth switch on it, and it is also
        /// copied to both list controls.
        /// </summary>
        private string type = "";

        /// <summary>
        /// 素材分页集
        /// </summary>
        private List<Label> page = new List<Label>();

        /// <summary>
        /// 动态计算的当前页面集
        /// </summary>
        private List<Label> tempLabelList = new List<Label>();

        /// <summary>
        /// 页码下标
        /// </summary>
        private int PageIndex = 0;
        /// <summary>
        /// 页数范围值
        /// </summary>
        private int PageMax = 16;
        /// <summary>
        /// 数据总量
        /// </summary>
        private int DataMax = 0;
        /// <summary>
        /// 页面显示 Y轴
        /// </summary>
        private int LabelY = 395;

        /// <summary>
        /// 是否在更新
        /// </summary>
        private bool isUpdate = false;

        public ResultPanel_F(ResultPanel rp)
        {
            this.main = rp;
        }
        /// <summary>
        /// 外部调用初始化：根据条件获取对应资源数据
        /// </summary>
        /// <param name="list"></param>
        /// <param name="type"></param>
        /// <param name="searchText"></param>
        public void init(List<MallClassNew.Good> list, String type, string searchText)
        {
            // A null list returns before anything changes, so the previous list, page and labels
            // stay. An empty list is still processed and clears the detail list.
            if (list == null) return;
            
            this.goodList = list;
            this.main.pGoodLabel.Visible = true;
            this.showText = searchText;
            // Reset before the rebuild because MakerPGoodPage highlights page[PageIndex] when the
            // bar is long.
            this.PageIndex = 0;

            this.type = type;
            this.GetPGoodsData();

            // "background" gets a 347 px detail list and every other type gets 357 px.
            this.updateCGWidth();

            // Focus and Refresh make the detail list repaint at once with the new type settings.
            this.main.cGoods_New1.Focus();
            this.main.cGoods_New1.Refresh();

        }

    
        private void updateCGWidth()
        {
            // Only "background" moves the main list 3 px to the right. Every other type places it
            // at the origin.
            if (type == "background")
            {
                main.pGoods_New1.Location = new Point(3, 0);
                main.cGoods_New1.Width = 347;
            }
            else
            {
                main.pGoods_New1.Location = new Point(0, 0);
                main.cGoods_New1.Width = 357;
            }
        }
        /// <summary>
        /// 清空页面
        /// </summary>
        void ClearPage()
        {
            //清空 untracked panel 导致的内存泄漏

            foreach (Label item in page)
            {
                Label l = item;
                // Each label is detached from panel_Package before it is disposed, so the panel
                // does not keep it.
                this.main.panel_Package.Controls.Remove(l);
                l.Dispose();//释放资源
            }
            // In the long-bar case this list holds the window of page labels and the three
            // navigation labels, which are never added to page.
            foreach (Label item in tempLabelList)
            {
                Label l = item;
                this.main.panel_Package.Controls.Remove(l);
                l.Dispose();
            }
            page.Clear();
        }
        /// <summary>
        /// 获取包含间距的label集合宽度
        /// </summary>
        /// <param name="ls"></param>
        /// <param name="span"></param>
        /// <returns></returns>
        private int GetLableWidth(Label[] ls, int span)
        {
            int w = 0;
            // Adds span after every label except the last. Widths 29, 29, 40 with span 6 give
            // 29+6+29+6+40 = 110. An empty array gives 0.
            for (int i = 0; i < ls.Length; i++)
            {
                if (i == ls.Length - 1)
                {
                    w += ls[i].Width;
                }
                else
                {
                    w += ls[i].Width + span;
                }

            }
            return w;
        }

        /// <summary>
        /// 生成大图片页码组件并加至主窗口里
        /// </summary>
        public void MakerPGoodPage()
        {

            // With the designer height of 60 px for panel_Package, this gives y = 20, so the 32 px
            // labels end at 52.
            LabelY = this.main.panel_Package.Height - 40;

            // The old labels are removed first so that rebuilding does not stack a second bar.
            this.ClearPage();

            //更新data长度
            this.DataMax = this.main.pGoods_New1.Data.Count;

            //构建数据
            for (int i = 0; i < this.DataMax; i++)
            {
                // Labels show 1-based numbers but store the 0-based page index in Tag.
                page.Add(this.MakerLablePage((i + 1) + "", i));
            }


            // Gap in pixels between neighbouring labels.
            int s = 6;
            // With zero or one page, no bar is placed on the panel. A single page label is still
            // created in page.
            if (this.DataMax > 1)
            {
                if (this.DataMax < this.PageMax)
                {
                    // Inserting "上一页" and then "首页" at the front gives the order 首页, 上一页, page
                    // labels, 下一页. Page index i therefore sits at page[i + 2], and updateLabeIndex
                    // relies on this offset.
                    this.page.Insert(0, this.MakerLablePage("上一页", -1, true));

                    this.page.Insert(0, this.MakerLablePage("首页", -2, true));
                    this.page.Add(this.MakerLablePage("下一页", -3, true));

                    int totalWidth = this.GetLableWidth(this.page.ToArray(), s);

                    // Centres the bar: a 679 px panel and a total width of 300 give x = 189.
                    int x = (this.main.panel_Package.Width - totalWidth) / 2;

                    for (int i = 0; i < page.Count; i++)
                    {
                        Label h = page[i];

                        h.Location = new Point(x, LabelY);
                        x += h.Width + s;

                        this.main.panel_Package.Controls.Add(h);
                    }

                    // page[2] is page index 0, the first page after the two leading navigation
                    // labels.
                    lBeSelect(page[2], true);


                }
                else
                {

                    //当前下标大于剩余数据
                    int up = ((this.page.Count - this.PageIndex <= this.PageMax) ? (this.page.Count - this.PageMax) : PageIndex);

                    // The window start keeps the current page second where possible. With 20
                    // pages, PageMax 16 and PageIndex 2: 18 > 16 gives up = 2, then 1, so pages
                    // 1–16 are shown. With PageIndex 6: 14 ≤ 16 gives up = 4, which is the last
                    // window, so it stays 4 and pages 4–19 are shown.
                    up = (up >= 1 && up != this.page.Count - this.PageMax) ? up - 1 : up;

                    // A fresh list, so the next ClearPage finds exactly this window and its
                    // navigation labels.
                    this.tempLabelList = new List<Label>();

                    for (int i = 0; i < PageMax; i++)
                    {

                        // up never exceeds page.Count − PageMax, so up + i stays inside page.
                        Label h = page[up + i];

                        tempLabelList.Add(h);
                    }
                    // The navigation labels go only into tempLabelList. In this branch page[i] is
                    // page index i, with no +2 offset.
                    this.tempLabelList.Insert(0, this.MakerLablePage("上一页", -1, true));
                    this.tempLabelList.Insert(0, this.MakerLablePage("首页", -2, true));
                    this.tempLabelList.Add(this.MakerLablePage("下一页", -3, true));

                    this.lBeSelect(this.page[PageIndex], true);
                    int totalWidth = this.GetLableWidth(this.tempLabelList.ToArray(), s);

                    int x = (this.main.panel_Package.Width - totalWidth) / 2;

                    // Only the window and the navigation labels are added to the panel. The other
                    // page labels stay off it.
                    for (int i = 0; i < tempLabelList.Count; i++)
                    {
                        Label h = tempLabelList[i];
                        h.Location = new Point(x, LabelY);
                        x += h.Width + s;
                        this.main.panel_Package.Controls.Add(h);
                    }
                }

            }

        }


        private void updatePageMax()
        {
        
        }


        /// <summary>
        /// 图片浏览页面的下标显示样式控制
        /// </summary>
        /// <param name="l"></param>
        /// <param name="isOpen"></param>
        private void lBeSelect(Label l, bool isOpen)
        {
            // Tag is unboxed to int, so every label passed here must come from MakerLablePage.
            int index = (int)l.Tag;
            if (isOpen)
            {
                l.ForeColor = Color.White;
                // Background images are set only when Tag is above zero. Navigation labels and the
                // page-0 label change only their text colour.
                if (index > 0)
                {
                    l.Image = Resources.fanye_bg1;
                }
            }
            else
            {
                l.ForeColor = Color.FromArgb(126, 137, 146);
                if (index > 0)
                {
                    l.Image = Resources.fanye_bg2;
                }

            }

        }
        /// <summary>
        /// 生成页码组件
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="index"></param>
        /// <param name="isText"></param>
        /// <returns></returns>
        private Label MakerLablePage(String msg, int index, Boolean isText = false)
        {
            Label l = new Label();
            l.Text = msg;
            l.Font = new Font("宋体", 11);
            l.ForeColor = Color.White;
            l.AutoSize = true;
            // Text labels get their preferred width plus 10 px while AutoSize is on. Number labels
            // get a fixed 29 px. AutoSize is turned off afterwards so that this width and the 32
            // px height stay fixed.
            l.Width = isText ? l.PreferredSize.Width + 10 : 29;
            l.Height = 32;
            l.Tag = index;
            l.AutoSize = false;
            l.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // New labels start in the unselected style.
            this.lBeSelect(l, false);
            l.Cursor = Cursors.Hand;
            l.Click += l_Click;
            return l;
        }

        void l_Click(object sender, EventArgs e)
        {
            Label l = (Label)sender;

            // Tag holds either a page index or one of the navigation codes -1, -2, -3.
            int index = (int)l.Tag;

            this.updateLabeIndex(index);
        }

        /// <summary>
        /// 点击翻页之后，对图集进行刷新
        /// </summary>
        /// <param name="index"></param>
        public void updateLabeIndex(int index)
        {
            // Every label in page is unselected first, and then at most one is highlighted again
            // below.
            foreach (Label l0 in this.page)
            {
                this.lBeSelect(l0, false);
            }
            if (index >= 0)
            {
                
                this.PageIndex = index;
                // 16 equals PageMax's initial value. Only in the short-bar layout is the clicked
                // number highlighted here, using the +2 offset.
                if (this.DataMax < 16)
                {
                    this.lBeSelect(this.page[index + 2], true);
                }
            }
            else if (index == -1)
            {
                // Previous stops at page 0. The +2 offset is used only in the short-bar layout.
                if (this.PageIndex > 0) this.PageIndex--;
                this.lBeSelect(this.page[this.DataMax < this.PageMax ? this.PageIndex + 2 : this.PageIndex], true);

            }
            else if (index == -2)
            { 
                this.PageIndex = 0;
                this.lBeSelect(this.page[this.DataMax < this.PageMax ? this.PageIndex + 2 : this.PageIndex], true);

            }
            else if (index == -3)
            {
                // Next stops at the last page. With DataMax 5 and PageIndex 4, the index stays 4
                // and page[6], the last number label, is highlighted.
                if (this.PageIndex < this.DataMax - 1) this.PageIndex++;
                this.lBeSelect(this.page[this.DataMax < this.PageMax ? this.PageIndex + 2 : this.PageIndex], true);

            }
            // The main list is told to show the page at PageIndex.
            this.main.pGoods_New1.ToIndex(this.PageIndex, 0);
            
        }

        private void GetPGoodsData()
        {

            this.main.pGoods_New1.Visible = true;
            // Both lists get the same type.
            this.main.pGoods_New1.type = this.main.cGoods_New1.type = type;

            // For a type not listed here, both lists keep whatever size settings they had before.
            switch (type)
            {
                case "background":
                    this.UpdateBackGround();
                    break;
                //半身立绘
                case "half":
                    this.UpdateHalf();
                    break;
                case "bgm":
                    this.UpdateBGM();
                    break;
                case "se":
                    this.UpdateSE();
                    break;
                case "oui":
                    this.UPdateOUI();
                    break;
                default:
                    break;
            }

            // MakerPGoodPage reads pGoods_New1.Data, so the list is given goodList before the bar
            // is built.
            this.main.pGoods_New1.init(goodList, 0, false);
            
            this.MakerPGoodPage();

            if (this.goodList == null || this.goodList.Count == 0)
            {
                this.main.cGoods_New1.Items.Clear();
            }


            if (this.goodList != null && this.goodList.Count > 0)
            {
                // isUpdate starts false, so unless it is changed the first item, index 0, is
                // selected.
                int first = isUpdate ? this.main.pGoods_New1.SelectIndex : 0;

                // These early returns leave pGoodLabel visible, because it is hidden only at the
                // end.
                if (first == -1) return;
                if (this.main.pGoods_New1.Items.Count <= 0) return;
                this.main.pGoods_New1.Items[first].Selected = true;
                this.main.pGoods_New1.Items[first].Focused = true;
                
            }

            this.main.pGoodLabel.Visible = false;
        }


        /// <summary>
        /// 点击之前还需要重置各个素材面板的配置
        /// </summary>
        private void UpdateBGM()
        {
            this.main.pGoods_New1.View = View.LargeIcon;
            this.main.cGoods_New1.View = View.LargeIcon;

            this.main.pGoods_New1.MAX_PAGE = 51;//调高最大分页值，一次性显示全部元素， 下同
            // Wide, flat 224×15 icons for the audio entries. In these settings, SPAN and CSPAN act
            // as the horizontal and vertical cell steps, since updateMAX_PAGE divides the list's
            // width and height by them.
            this.main.pGoods_New1.imageList1.ImageSize = new Size(224, 15);

            this.main.pGoods_New1.SPAN = 226;
            this.main.pGoods_New1.CSPAN = 30;
            this.main.pGoods_New1.PWidth = 224;
            this.main.pGoods_New1.PHeight = 126;

            this.main.pGoods_New1.Scrollable = false;

            //右边面板也要放大， 255 * 20
            this.main.cGoods_New1.SPAN = 355;
            this.main.cGoods_New1.CSPAN = 5;
            this.main.cGoods_New1.imageList1.ImageSize = new Size(255,20);

        }
        /// <summary>
        /// 点击之前还需要重置各个素材面板的配置
        /// </summary>
        private void UpdateSE()
        {
            // Same main-list settings as UpdateBGM. Only the detail list differs, with 162 px
            // cells and a 35 px row step.
            this.main.pGoods_New1.View = View.LargeIcon;
            this.main.cGoods_New1.View = View.LargeIcon;

            this.main.pGoods_New1.MAX_PAGE = 51;
            this.main.pGoods_New1.imageList1.ImageSize = new Size(224, 15);

            this.main.pGoods_New1.SPAN = 226;
            this.main.pGoods_New1.CSPAN = 30;
            this.main.pGoods_New1.PWidth = 224;
            this.main.pGoods_New1.PHeight = 126;

            this.main.pGoods_New1.Scrollable = false;

            //右边面板也要放大， 162 * 20
            this.main.cGoods_New1.SPAN = 162;
            this.main.cGoods_New1.CSPAN = 35;
            this.main.cGoods_New1.imageList1.ImageSize = new Size(162, 20);

        }


        /// <summary>
        /// 点击之前还需要重置各个素材面板的配置
        /// </summary>
        private void UpdateBackGround()
        {
            this.main.pGoods_New1.View = View.LargeIcon;
            this.main.cGoods_New1.View = View.LargeIcon;

            // Twelve 224×126 images per page, with a 2 px step beyond each image in both
            // directions.
            this.main.pGoods_New1.MAX_PAGE = 12;

            this.main.pGoods_New1.imageList1.ImageSize = new Size(224, 126);

            this.main.pGoods_New1.SPAN = 226;
            this.main.pGoods_New1.CSPAN = 128;
            this.main.pGoods_New1.PWidth = 224;
            this.main.pGoods_New1.PHeight = 126;

            this.main.pGoods_New1.Scrollable = false;

            //右边面板也要放大
            this.main.cGoods_New1.SPAN = 325;
            this.main.cGoods_New1.CSPAN = 4;
            this.main.cGoods_New1.imageList1.ImageSize = new Size(256, 170);
        
        }


        /// <summary>
        /// 半身立绘
        /// </summary>
        private void UpdateHalf()
        {
            this.main.pGoods_New1.View = View.LargeIcon;
            this.main.cGoods_New1.View = View.LargeIcon;
            this.main.pGoods_New1.Scrollable = false;
            
            // This value is replaced by updateMAX_PAGE at the end of the method.
            this.main.pGoods_New1.MAX_PAGE = 18;
            this.main.pGoods_New1.imageList1.ImageSize = new Size(112, 168);

            this.main.pGoods_New1.SPAN = 114;
            this.main.pGoods_New1.CSPAN = 170;
            this.main.pGoods_New1.PWidth = 112;
            this.main.pGoods_New1.PHeight = 168;

            this.main.cGoods_New1.SPAN = 85;
            this.main.cGoods_New1.CSPAN = 130;
            this.main.cGoods_New1.imageList1.ImageSize = new Size(80, 110);
            // Computes the per-page count from the list's size. At the designer's 679×500: 679/114
            // = 5 columns and 500/170 = 2 rows, so 10 per page.
            this.updateMAX_PAGE();

        }

        private void UPdateOUI()
        {
            this.main.pGoods_New1.View = View.LargeIcon;
            this.main.cGoods_New1.View = View.LargeIcon;//use view
            // Uses the same values as UpdateBackGround for both lists.
            this.main.pGoods_New1.MAX_PAGE = 12;

            this.main.pGoods_New1.imageList1.ImageSize = new Size(224, 126);

            this.main.pGoods_New1.SPAN = 226;
            this.main.pGoods_New1.CSPAN = 128;
            this.main.pGoods_New1.PWidth = 224;
            this.main.pGoods_New1.PHeight = 126;

            this.main.pGoods_New1.Scrollable = false;

            //右边面板也要放大
            this.main.cGoods_New1.SPAN = 325;
            this.main.cGoods_New1.CSPAN = 4;
            this.main.cGoods_New1.imageList1.ImageSize = new Size(256, 170);
        
        }


        /// <summary>
        /// Static, so a single value is shared by every ResultPanel_F.
        /// </summary>
        public static Boolean GoodsOver = false;

        /// <summary>
        /// 根据高度自动计算 MAX_PAGE
        /// </summary>
        public void updateMAX_PAGE()
        {
            // Integer division drops partial cells, so only whole cells count toward MAX_PAGE.
            int x = this.main.pGoods_New1.Width / this.main.pGoods_New1.SPAN;
            int y = this.main.pGoods_New1.Height / this.main.pGoods_New1.CSPAN;

            this.main.pGoods_New1.MAX_PAGE = x * y;


             x = this.main.cGoods_New1.Width / this.main.pGoods_New1.SPAN;
             y = this.main.cGoods_New1.Height / this.main.pGoods_New1.CSPAN;

        }

    }
}
