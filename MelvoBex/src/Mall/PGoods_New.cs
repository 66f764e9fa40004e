/*
 * Shows one page of store goods as an owner-drawn icon grid, loads their thumbnails in the
 * background, and, when a goods item is selected, fetches that item's resource list into the store
 * window's detail panel. init or ToIndex split the goods into pages and pass one page to
 * BulidList, which fills s_images from the image cache or a placeholder and records missing
 * thumbnail URLs in s_hash. LoadImage then downloads those URLs a few at a time, and
 * PGoods_DrawItem paints from s_images. Selection goes through PGoods_SelectedIndexChanged, which
 * reads resources from the message cache or queries TempVar.MallNew and finishes in updateCData.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using RENVALOR.AsyncTask;
using MelvoBex.Root;
using MelvoBex.Mall_New;
using static MelvoBex.Mall_New.MallClassNew;

namespace MelvoBex.Mall
{
    /// <summary>
    /// The goods grid of the new store (MallMain_New): PGoods of myItems.cs for MallClassNew goods.
    /// The store pages on the server, so a list handed to init is one page; selecting a goods item
    /// loads its resources into the detail panel (cGoods_New1, or paperDoll1 for a half-body doll).
    /// </summary>
    public class PGoods_New : ListView
    {
        #region 属性
        /// <summary>
        /// Page size used by SplitData: 45 shown goods become pages of 20, 20 and 5.
        /// </summary>
        public int MAX_PAGE = 20; //最大项数
        /// <summary>
        /// SPAN is the horizontal icon spacing and CSPAN the vertical one, both sent through
        /// LVM_SETICONSPACING.
        /// </summary>
        public int SPAN = 114;
        public int CSPAN = 78;

        public int PageIndex = 0; //当前的页数
        public int SelectIndex = 0; // 选择的项
        public int TempSelectIndex = -1; //单项修改结束内部变量
        /// <summary>
        /// Downloads still running; LoadImage stops and clears them before a new page starts.
        /// </summary>
        List<AsyncCacheTask> acts = new List<AsyncCacheTask>(); //异步加载块
        /// <summary>
        /// Shared cursor into loadList for every download chain; each finished, failed or skipped
        /// item moves it forward by one.
        /// </summary>
        int LoadIndex;
        int LVM_SETICONSPACING = 0x1000 + 53;

        //图片缓存
        private System.Collections.Hashtable s_images = new System.Collections.Hashtable();
        /// <summary>
        /// Goods id to the thumbnail URL still to download; an entry here is what makes
        /// LoadImageSimple start a task.
        /// </summary>
        private System.Collections.Hashtable s_hash = new System.Collections.Hashtable();

        /// <summary>
        /// Placeholder drawn until a thumbnail arrives; init replaces it according to type.
        /// </summary>
        private System.Drawing.Image null_image = Properties.Resources.loading;

        public string type = "";//oui/background,half,bgm,se
        private bool isMerge = false;

        /// <summary>
        /// Pages built by SplitData; ToIndex rebuilds the grid from these only when there is more
        /// than one page.
        /// </summary>
        public List<List<Good>> Data = new List<List<Good>>();
        public MallMain_New main;//所在的素材库窗口
        /// <summary>
        /// Goods item currently shown in the detail panel; Mall_QueryResOver compares replies
        /// against its Id.
        /// </summary>
        public Good TempG;
        List<Resources> RList = new List<Resources>();

        public int PWidth;
        public int PHeight;
        #endregion

        [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);

        /// <summary>
        /// This override only runs because the constructor turns on
        /// ControlStyles.EnableNotifyMessage.
        /// </summary>
        protected override void OnNotifyMessage(Message m)
        {
            //Filter out the WM_ERASEBKGND message
            if (m.Msg != 0x14)
            {
                base.OnNotifyMessage(m);
            }
        }

        public PGoods_New()
        {
            InitializeComponent();
            this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.EnableNotifyMessage, true);
        }

        /// <summary>
        /// Shows the first page of list; page is the number of that page in the whole category.
        /// </summary>
        public void init(List<Good> list, int page, bool isMerge = false)
        {
            this.isMerge = isMerge;
            Scrollable = false;
            // LVM_SETICONSPACING takes the horizontal spacing in the low word and the vertical one
            // in the high word, so this packs 0x10000 * 78 + 114.
            SendMessage(this.Handle, LVM_SETICONSPACING, 0, 0x10000 * CSPAN + SPAN);
            // The placeholder is chosen before the empty check, so it is set even when the list is
            // empty.
            this.null_image = type == "background" || type == "oui" ? Properties.Resources.RES_load_back : Properties.Resources.RES_load_half;
            if (list == null || list.Count <= 0)
            {
                Data = new List<List<Good>>();
                this.Items.Clear();
                return;
            }
            // Only Data[0] is shown even when list splits into several pages; PageIndex still
            // records the caller's page number.
            SplitData(list);
            PageIndex = page;
            if (Data.Count == 0) return;
            BulidList(Data[0]);
        }

        public void Clear()
        {
            Data = new List<List<Good>>();
            TempSelectIndex = -1;
            this.Items.Clear();
        }

        //构造列表
        public void BulidList(List<Good> list)
        {
            // Fresh tables drop the previous page's images, so only this page's goods are drawn or
            // downloaded.
            s_images = new System.Collections.Hashtable();
            s_hash = new System.Collections.Hashtable();
            this.Items.Clear();
            int select = 0;
            for (int i = 0; i < list.Count; i++)
            {
                Good g = list[i];
                // Null goods kept by SplitData are skipped here, so an item's index in Items can
                // be lower than its index in list.
                if (g == null) continue;
                // url[1] is both the download URL and the image cache key; goods with no usable
                // Base_url get no image entry and draw no thumbnail.
                string[] url = GetBrowseImage(g.Base_url);
                if (url != null)
                {
                    if (TempVar.Cache.Get_Image(url[1]) != null)
                    {
                        s_images[g.Id] = TempVar.Cache.Get_Image(url[1]);
                    }
                    else
                    {
                        s_images[g.Id] = null_image;
                        s_hash[g.Id] = url[1];
                    }
                }
                // A located goods item (classify jump) is selected instead of the first one.
                if (Main_F_New.isClassify && g.Id == Main_F_New.cfgid)
                    select = this.Items.Count;
                ListViewItem item = new ListViewItem(g.Name);
                item.Tag = g;
                this.ListViewItemSorter = null;
                this.Items.Insert(this.Items.Count, item);
            }
            LoadImage(list);
            if (this.Items.Count > 0)
            {
                // Resetting this first makes PGoods_SelectedIndexChanged handle the selection even
                // when the index matches the previous page's choice.
                TempSelectIndex = -1;
                TempG = (Good)this.Items[select].Tag;
                this.Items[select].Focused = true;
                this.Items[select].Selected = true;
            }
        }

        //内容加载函数
        private List<Good> loadList;
        /// <summary>
        /// Starts four download chains. Each call to LoadImageSimple begins one task, and each
        /// finished task starts the next one, so about four thumbnails download at once.
        /// </summary>
        public void LoadImage(List<Good> list)
        {
            loadList = list;
            // Starts at -1 because the loop increments before each call, giving indexes 0 to 3.
            LoadIndex = -1;
            foreach (AsyncCacheTask ac in acts)
                ac.stop();
            acts.Clear();
            for (int i = 0; i < 4; i++)
            {
                LoadIndex++;
                LoadImageSimple();
            }
        }

        public bool LoadImageSimple()
        {
            try
            {
                // Past the end of the page, the grid is repainted and this chain stops.
                if (LoadIndex >= loadList.Count)
                {
                    this.Refresh();
                    return false;
                }
                Good g = loadList[LoadIndex];
                if (g != null && s_hash[g.Id] != null)
                {
                    AsyncCacheTask ac = new AsyncCacheTask();
                    ac.Tag = g.Id;
                    ac.eventSuccess += new RENVALOR.AsyncTaskEvent.TaskEventHandler(ac_eventSuccess);
                    ac.eventError += new RENVALOR.AsyncTaskEvent.TaskEventHandler(ac_eventError);
                    ac.load(TempVar.uInfo.SessionId, (string)s_hash[g.Id], (uint)g.Id, "s", true);
                    acts.Add(ac);
                }
                else { LoadIndex++; LoadImageSimple(); }
                return true;
            }
            catch { return false; }
        }

        void ac_eventError(RENVALOR.AsyncTaskEvent.TaskEvent t)
        {
            // A failed thumbnail keeps null_image; the chain simply moves on to the next goods
            // item.
            acts.Remove((AsyncCacheTask)t.Task);
            LoadIndex++;
            LoadImageSimple();
        }

        void ac_eventSuccess(RENVALOR.AsyncTaskEvent.TaskEvent t)
        {
            // The task's Tag holds the goods id it was started for, set in LoadImageSimple.
            s_images[(int)t.Task.Tag] = ImageClass.BytesToBitmap(((RENVALOR.AsyncTaskEvent.TaskEventFetchurlRaw)t).content);
            string key = s_hash[(int)t.Task.Tag] as string;
            // The downloaded bytes are cached under the URL, so BulidList finds them the next time
            // this page is built.
            if (key != null)
                TempVar.Cache.Add_Image(key, ((RENVALOR.AsyncTaskEvent.TaskEventFetchurlRaw)t).content);
            this.Refresh();
            acts.Remove((AsyncCacheTask)t.Task);
            LoadIndex++;
            LoadImageSimple();
        }

        //获取图片路径
        public string[] GetBrowseImage(string url)
        {
            // "a|b" returns both parts, "b" returns { "", "b" }, and an empty string or three or
            // more parts return null.
            string[] str = url.Split('|');
            if (str.Length <= 1)
            {
                if (str[0] == "") return null;
                return new string[] { "", str[0] };
            }
            else if (str.Length == 2) return str;
            else return null;
        }

        /// <summary>
        /// Moves to page index. Only a list split into several pages here (ResultPanel) is rebuilt;
        /// the store's pages come from the server through BulidList. gid, when not 0, is selected.
        /// </summary>
        public void ToIndex(int index, int gid = 0)
        {
            SendMessage(this.Handle, LVM_SETICONSPACING, 0, 0x10000 * CSPAN + SPAN);
            PageIndex = index;
            // With a single page, the grid built by BulidList stays as it is and only PageIndex
            // changes.
            if (Data.Count > 1 && index < Data.Count)
                BulidList(Data[index]);
            if (gid == 0) return;
            foreach (ListViewItem item in this.Items)
            {
                // Only the first goods item whose Id matches gid is selected.
                if (((Good)item.Tag).Id != gid) continue;
                item.Focused = true;
                item.Selected = true;
                break;
            }
        }

        //分页
        public void SplitData(List<Good> list)
        {
            int index = 0;
            Data = new List<List<Good>>();
            List<Good> temp = new List<Good>();
            foreach (Good g in list)
            {
                // Goods with Show false are dropped before counting, and null entries are kept.
                if (g != null && !g.Show) continue;
                temp.Add(g);
                // index counts up to MAX_PAGE - 1; the item that reaches it closes the page, so
                // every full page holds exactly MAX_PAGE goods.
                if (index < MAX_PAGE - 1)
                    index++;
                else
                {
                    index = 0;
                    Data.Add(new List<Good>(temp));
                    temp.Clear();
                }
            }
            if (temp.Count > 0)
                Data.Add(new List<Good>(temp));
        }

        //制作
        private void PGoods_DrawItem(object sender, DrawListViewItemEventArgs e)
        {
            if (e.ItemIndex == -1) return;
            try
            {
                Rectangle rect = e.Bounds;
                // The focused item, not the hot one, is drawn as selected; Hot only gives the
                // hover look.
                bool isSelect = e.ItemIndex == Items.IndexOf(FocusedItem);
                bool isMove = (e.State == ListViewItemStates.Hot);
                // The last two arguments are the name length passed to getStringByLength and the
                // top offset; for any other type nothing is drawn.
                if (type == "background" || type == "oui")
                    DrawMainPic(e.Graphics, rect, e.ItemIndex, isSelect, isMove, 26, 7);
                else if (type == "half" || type == "face")
                    DrawMainPic(e.Graphics, rect, e.ItemIndex, isSelect, isMove, 10, 2);
                else if (type == "bgm" || type == "se")
                    DrawMainBGM(e.Graphics, rect, e.ItemIndex, isSelect, isMove);
            }
            catch { }
        }

        //绘制音效/音频
        private void DrawMainBGM(Graphics g, Rectangle rect, int index, bool isSelect, bool IsMoveing)
        {
            Good good = (Good)this.Items[index].Tag;
            Rectangle bounds = new Rectangle(rect.X + 3, rect.Y + 2, rect.Width - 2, rect.Height - 2);
            Size tSize = ImageClass.getTextSize(g, good.Name, new Font("宋体", 10));
            // The highlight is widened by 26 to cover the 16 px icon at +2 and the text that
            // starts at +22.
            tSize.Width += 26;
            if (isSelect)
            {
                g.FillRectangle(new SolidBrush(Color.FromArgb(192, 220, 252)), new Rectangle(bounds.X, bounds.Y, tSize.Width, bounds.Height - 1));
                g.DrawRectangle(new Pen(new SolidBrush(Color.FromArgb(127, 162, 206)), 1), new Rectangle(bounds.X, bounds.Y, tSize.Width, bounds.Height - 1));
            }
            else if (IsMoveing)
            {
                // Hover uses the same colours at alpha 100 over the whole item bounds, while the
                // selection box only spans the text width.
                g.FillRectangle(new SolidBrush(Color.FromArgb(100, 192, 220, 252)), bounds);
                g.DrawRectangle(new Pen(new SolidBrush(Color.FromArgb(100, 127, 162, 206)), 1), bounds);
            }
            g.DrawImage(Properties.Resources.ICO_sound, bounds.X + 2, bounds.Y + 8, 16, 16);
            g.DrawString(good.Name, new Font("宋体", 10), new SolidBrush(Color.Black), new Point(bounds.X + 22, bounds.Y + 10));
        }

        //绘制背景图/皮肤/半身图：缩略图加底部名称条
        private void DrawMainPic(Graphics g, Rectangle rect, int index, bool isSelect, bool IsMoveing, int nameLength, int top)
        {
            Good good = (Good)this.Items[index].Tag;
            Rectangle bounds = new Rectangle(rect.X + 3, rect.Y + top, rect.Width - 2, rect.Height - 2);
            // The thumbnail size comes from PWidth and PHeight, not from the item bounds, so the
            // caller must set both before drawing.
            int pWidth = PWidth - 5;
            int pHeight = PHeight - 5;
            if (isSelect || IsMoveing)
                g.DrawRectangle(new Pen(Color.Black), new Rectangle(bounds.X - 1, bounds.Y - 1, pWidth + 1, pHeight + 1));
            if (this.s_images[good.Id] != null)
                g.DrawImage((Image)this.s_images[good.Id], bounds.X, bounds.Y, pWidth, pHeight);
            Font f = new Font("宋体", 11);
            string text = FileClass.getStringByLength(Items[index].Text, nameLength, true);
            Size tSize = ImageClass.getTextSize(g, text, f);
            // A blank name gets no caption bar at all.
            if (text.Trim() == "") return;
            // A 20 px translucent bar along the bottom of the thumbnail; the text is centred
            // horizontally and placed 3 px below the bar's top.
            g.FillRectangle(new SolidBrush(Color.FromArgb(150, Color.Black)), new Rectangle(bounds.X, bounds.Y + pHeight - 20, pWidth, 20));
            g.DrawString(text, f, new SolidBrush(Color.White), new Point(bounds.X + (pWidth - tSize.Width) / 2, bounds.Y + pHeight - 17));
        }

        //修改
        private void PGoods_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (SelectedItems == null || SelectedItems.Count <= 0 || main == null) return;
            // MultiSelect is off, so the focused item is the only selected one.
            SelectIndex = Items.IndexOf(FocusedItem);
            // Repeated events for the same item are ignored, so resources are not queried twice.
            if (TempSelectIndex == SelectIndex) return;
            TempSelectIndex = SelectIndex;
            TempG = (Good)SelectedItems[0].Tag;
            main.no_pic.Visible = false;
            main.labRelate.Tag = TempG;
            main.labRelate.Visible = false;
            main.lab_AuthorName.Text = TempG.Extra == null || TempG.Extra == "" ? "" : "作者：" + TempG.Extra;
            main.function.getRelateData(TempG.Id);
            // Resource lists are cached per goods item under "gid_" plus its id.
            object obj = TempVar.Cache.Get_Msg("gid_" + TempG.Id);
            main.cGoods_New1.GID = TempG.Id;
            if (obj != null)
            {
                RList = (List<Resources>)obj;
                updateCData();
            }
            else
            {
                main.cGoodLabel.Visible = true;
                // Removing before adding keeps at most one subscription from this control, however
                // many items are selected.
                TempVar.MallNew.QueryResOver -= new QueryResOverEvent(Mall_QueryResOver);
                TempVar.MallNew.QueryResOver += new QueryResOverEvent(Mall_QueryResOver);
                TempVar.MallNew.QueryResGid(TempG.Id);
            }
        }

        //资源加载完毕
        private void Mall_QueryResOver(object sender, List<Resources> e)
        {
            // sender carries the goods id the resources belong to, and non-null results are cached
            // even if the user has moved on.
            if (e != null) TempVar.Cache.Add_Msg("gid_" + (int)sender, e);
            // A reply for a goods item that is no longer selected only fills the cache.
            if (TempG == null || TempG.Id != (int)sender) return;
            // The handler is removed only when the reply matches the current item; replies for
            // earlier items leave it subscribed.
            TempVar.MallNew.QueryResOver -= new QueryResOverEvent(Mall_QueryResOver);
            // A null result leaves cGoodLabel visible and the detail panel unchanged.
            if (e == null) return;
            RList = e;
            updateCData();
        }

        /// <summary>
        /// 刷新资源：半身人偶进纸娃娃面板，其余进资源列表
        /// </summary>
        public void updateCData()
        {
            main.cGoodLabel.Visible = false;
            // Only half-body goods with HasDoll go to paperDoll1; doll goods of other types still
            // go to cGoods_New1 with HasDoll passed on.
            bool isDoll = TempG.HasDoll && type == "half";
            main.paperDoll1.Visible = isDoll;
            if (isDoll)
                main.paperDoll1.BindResources(RList, TempG);
            else
                main.cGoods_New1.init(RList, TempG, TempG.HasDoll, isMerge);
            // The count is always read from cGoods_New1's items.
            main.lab_counts.Text = "共 " + main.cGoods_New1.Items.Count + " " + GetUnit();
            main.cGoods_New1.Refresh();
        }

        //获取单位
        public string GetUnit()
        {
            // Any type not listed here, including "oui" and "face", gets the last unit.
            if (type == "background") return "张背景图";
            else if (type == "half") return "张立绘";
            else if (type == "bgm") return "首音乐";
            else if (type == "se") return "首音效";
            else return "个作品皮肤";
        }

        private System.ComponentModel.IContainer components = null;
        public System.Windows.Forms.ImageList imageList1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// OwnerDraw makes PGoods_DrawItem do all item painting, and MultiSelect off lets the
        /// selection handler read SelectedItems[0] alone.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // PGoods_New
            // 
            this.AutoArrange = false;
            this.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.FullRowSelect = true;
            this.GridLines = true;
            this.LargeImageList = this.imageList1;
            this.MultiSelect = false;
            this.OwnerDraw = true;
            this.Scrollable = false;
            this.Size = new System.Drawing.Size(121, 91);
            this.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.PGoods_DrawItem);
            this.SelectedIndexChanged += new System.EventHandler(this.PGoods_SelectedIndexChanged);
            this.ResumeLayout(false);
        }
    }
}
