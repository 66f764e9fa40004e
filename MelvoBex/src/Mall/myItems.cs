/*
 * Holds ItemDoll and PGoods. PGoods is an owner-drawn ListView that splits a list of Good entries
 * into pages of MAX_PAGE and shows one page at a time. BulidList fills one page. It takes
 * thumbnails from TempVar.Cache or uses a placeholder, then starts downloads that run as four
 * chains sharing LoadIndex. Painting uses a style chosen by type. Selecting an item fills
 * mp.cGoods1 from the cached resource list of that good. Otherwise it queries TempVar.Mall and
 * fills the list when the reply for the still-selected good arrives.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using static MelvoBex.Mall.MallClass;
using RENVALOR.AsyncTask;
using MelvoBex.Root;
using MelvoBex.LoadForm;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
namespace MelvoBex.Mall
{
    /// <summary>
    /// Plain record; the three-argument constructor stores id shifted up by 20, so new ItemDoll(5,
    /// ...) keeps id 25.
    /// </summary>
    public class ItemDoll
    {
        public int id;
        public string name;
        public Hashtable hash;

        public ItemDoll() { }

        public ItemDoll(int id, string name, Hashtable hash)
        {
            this.id = id + 20;
            this.name = name;
            this.hash = hash;
        }
    }

    public class PGoods : ListView
    {
        #region 属性
        //列表框特性
        public int MAX_PAGE = 20; //最大项数
        /// <summary>
        /// Packed into the LVM_SETICONSPACING lParam: 0x10000 * 78 + 114 puts SPAN (114) in the low
        /// word as horizontal spacing and CSPAN (78) in the high word as vertical spacing.
        /// </summary>
        public int SPAN = 114;
        public int CSPAN = 78;

        #region 内部全变量
        public int PageIndex = 0; //当前的页数
        public int SelectIndex = 0; // 选择的项
        /// <summary>
        /// BulidList resets this to -1, so selecting item 0 of a new page still counts as a change
        /// even when item 0 was also selected on the previous page.
        /// </summary>
        public int TempSelectIndex = -1; //单项修改结束内部变量
        /// <summary>
        /// Downloads running for the shown page; LoadImage stops and clears them before a page
        /// starts its own.
        /// </summary>
        List<AsyncCacheTask> acts = new List<AsyncCacheTask>(); //异步加载块
        /// <summary>
        /// Position of the most recently started download in the current page, shared by all four
        /// chains; each completion advances it by one.
        /// </summary>
        int LoadIndex;
        int LVM_SETICONSPACING = 0x1000 + 53;//设置间距消息和获取间距消息  

        //图片缓存
        private System.Collections.Hashtable s_images;
        private System.Collections.Hashtable b_images;
        /// <summary>
        /// s_images maps a good Id to the image its item draws. s_hash holds the cache key only for
        /// thumbnails that were missing from TempVar.Cache when the page was built, and only those
        /// are written back after download.
        /// </summary>
        private System.Collections.Hashtable s_hash;
        private System.Collections.Hashtable b_hash;

        //加载的图片替代
        private System.Drawing.Image null_image = Properties.Resources.loading;

        //加载的模式
        public string type="";//oui/background,half

        //数据列表
        public List<List<Good>> Data;
        /// <summary>
        /// Its no_pic, price and cGoods1 are dereferenced by the selection handlers, and BulidList
        /// selects item 0, so it must be set before a page is built.
        /// </summary>
        public MallPanel mp;//对应的显示面板
        #endregion

        [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);

        protected override void OnNotifyMessage(Message m)
        {
            //Filter out the WM_ERASEBKGND message
            if (m.Msg != 0x14)
            {
                base.OnNotifyMessage(m);
            }
        }
        
        /// <summary>
        /// Thumbnail size read by the draw methods; nothing in this class assigns them.
        /// </summary>
        public int PWidth;
        public int PHeight;
        #endregion

        public PGoods()
        {
            InitializeComponent();

            this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.EnableNotifyMessage, true);
        }

        //初始化列表控件
        public void init(List<Good> list)
        {
            Scrollable = false;
            SendMessage(this.Handle, LVM_SETICONSPACING, 0, 0x10000 * CSPAN + SPAN);  
            // The placeholder depends on type, so type must be set before init: background and oui
            // use RES_load_back, any other type RES_load_half.
            this.null_image = type == "background" || type == "oui" ? Properties.Resources.RES_load_back : Properties.Resources.RES_load_half;
            // An empty list leaves Data with no pages, so any index passed to ToIndex is then out
            // of range.
            if (list.Count <= 0)
            {
                Data = new List<List<Good>>();
                this.Items.Clear();
                return;
            }
            SplitData(list);
            PageIndex = 0;
            if (Data.Count == 0) return;
            BulidList(Data[PageIndex]);
        }

        //构造列表
        public void BulidList(List<Good> list)
        {
            s_images = new Hashtable();
            b_images = new Hashtable();
            s_hash = new Hashtable();
            b_hash = new Hashtable();
            this.Items.Clear();
            for (int i = 0; i < list.Count; i++)
            {
                Good g = list[i];
                if (g == null) continue;
                // A good whose Base_url GetBrowseImage rejects gets no s_images entry, and the
                // draw methods skip its picture.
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
                ListViewItem item = new ListViewItem(g.Name);
                item.Tag = g;
                this.ListViewItemSorter = null;
                this.Items.Insert(this.Items.Count, item);
            }
            LoadImage();
            if (this.Items.Count > 0)
            {
                TempSelectIndex = -1;
                TempG = (Good)this.Items[0].Tag;
                // Selecting raises SelectedIndexChanged, which loads the resources of this first
                // good into mp.
                this.Items[0].Focused = true;
                this.Items[0].Selected = true;
            }
        }

        //内容加载函数
        public void LoadImage()
        {
            // LoadIndex goes from -1 to 3 here, so items 0 to 3 are requested at once and each
            // completion starts the next index.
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

        //简单的内容加载
        public bool LoadImageSimple()
        {
            try
            {
                // Past the last item the chain ends with a repaint; any exception returns false
                // without advancing LoadIndex, which also ends this chain.
                if (LoadIndex >= Data[PageIndex].Count)
                {
                    this.Refresh();
                    return false;
                }
                Good g = Data[PageIndex][LoadIndex];
                if (g != null)
                {
                    string[] url = GetBrowseImage(g.Base_url);
                    AsyncCacheTask ac = new AsyncCacheTask();
                    // The good Id in Tag is the key the event handlers use for s_images and
                    // s_hash.
                    ac.Tag = g.Id;
                    ac.eventSuccess += new RENVALOR.AsyncTaskEvent.TaskEventHandler(ac_eventSuccess);
                    ac.eventError += new RENVALOR.AsyncTaskEvent.TaskEventHandler(ac_eventError);
                    ac.load(TempVar.uInfo.SessionId, url[1], (uint)g.Id, "s", true);
                    acts.Add(ac);
                }
                else { LoadIndex++; LoadImageSimple(); }
                return true;
            }
            catch { return false; }
        }

        //内容加载错误
        void ac_eventError(RENVALOR.AsyncTaskEvent.TaskEvent t)
        {
            // A failed download keeps the placeholder but still frees its slot for the next item.
            AsyncCacheTask ac = (AsyncCacheTask)t.Task;
            acts.Remove(ac);
            LoadIndex++;
            LoadImageSimple();
        }

        //内容加载成功
        void ac_eventSuccess(RENVALOR.AsyncTaskEvent.TaskEvent t)
        {
            // Decodes the bytes into the thumbnail and caches them only for goods listed in
            // s_hash, then repaints and continues the chain.
            s_images[(int)t.Task.Tag] = ImageClass.BytesToBitmap(((RENVALOR.AsyncTaskEvent.TaskEventFetchurlRaw)t).content);
            string key = s_hash[(int)t.Task.Tag] as string;
            if (key != null)
                TempVar.Cache.Add_Image(key, ((RENVALOR.AsyncTaskEvent.TaskEventFetchurlRaw)t).content);
            this.Refresh();
            AsyncCacheTask ac = (AsyncCacheTask)t.Task;
            acts.Remove(ac);
            LoadIndex++;
            LoadImageSimple();
        }

        //获取图片路径
        public string[] GetBrowseImage(string url)
        {
            // Split always yields at least one part. "a.png" gives {"", "a.png"}, and "t|a.png" is
            // returned as split. An empty string gives null, and so do three or more parts, as in
            // "a|b|c". Callers use element 1 as the image key.
            string[] str = url.Split('|');
            if (str.Length <= 1)
            {
                if (str[0] == "") return null;
                return new string[] { "", str[0] };
            }
            else if (str.Length == 2) return str;
            else return null;
        }

        //换页，从Index=0开始
        public void ToIndex(int index)
        {
            // index must lie between 0 and Data.Count - 1; nothing checks it, so other values
            // throw from the list indexer.
            SendMessage(this.Handle, LVM_SETICONSPACING, 0, 0x10000 * CSPAN + SPAN);
            PageIndex = index;
            BulidList(Data[PageIndex]);
        }

        //分页
        public void SplitData(List<Good> list)
        {
            int index = 0;
            Data = new List<List<Good>>();
            List<Good> temp = new List<Good>();
            foreach (Good g in list)
            {
                // Goods with Show false are dropped, but null entries are kept and count toward
                // the page size; BulidList and the loaders skip them later.
                if (g != null && !g.Show) continue;
                // index counts the items on the open page, and the MAX_PAGE-th item closes it. The
                // leftover page is added after the loop, so 45 visible goods with MAX_PAGE 20 give
                // pages of 20, 20 and 5.
                if (index < MAX_PAGE - 1)
                {
                    temp.Add(g);
                    index++;
                }
                else
                {
                    temp.Add(g);
                    index = 0;
                    Good[] gs = new Good[temp.Count];
                    temp.CopyTo(gs);
                    List<Good> _l = new List<Good>();
                    _l.AddRange(gs);
                    Data.Add(_l);
                    temp.Clear();
                }
            } if (temp.Count > 0)
            {
                Good[] gs = new Good[temp.Count];
                temp.CopyTo(gs);
                List<Good> _l = new List<Good>();
                _l.AddRange(gs);
                Data.Add(_l);
                temp.Clear();
            }
        }

        //制作
        private void PGoods_DrawItem(object sender, DrawListViewItemEventArgs e)
        {
            if (e.ItemIndex == -1) return;//如果没有值的话，不进行操作 
            try
            {
                Rectangle rect = e.Bounds;
                bool isSelect = e.ItemIndex == Items.IndexOf(FocusedItem);
                bool isMove = (e.State == ListViewItemStates.Hot);
                // bgm and se share one style, any other type draws nothing, and an exception
                // leaves that item undrawn.
                if (type == "background")
                {
                    DrawMainBackground(e.Graphics, rect, e.ItemIndex, isSelect, isMove);
                }
                else if (type == "half")
                {
                    DrawMainHalf(e.Graphics, rect, e.ItemIndex, isSelect, isMove);
                }
                else if (type == "bgm" || type == "se")
                {
                    DrawMainBGM(e.Graphics, rect, e.ItemIndex, isSelect, isMove);
                }
                else if (type == "oui")
                {
                    DrawMainOUI(e.Graphics, rect, e.ItemIndex, isSelect, isMove);
                }
            }
            catch { }
        }

        //绘制OUI
        private void DrawMainOUI(Graphics g, Rectangle rect, int index, bool isSelect, bool IsMoveing)
        {
            Good good = (Good)this.Items[index].Tag;
            // The picture fills PWidth - 5 by PHeight - 5, offset 3 right and 7 down, with a
            // 20-pixel caption bar over its bottom. Unlike the background style, this bar is drawn
            // even for a blank caption.
            Rectangle bounds = new Rectangle(rect.X + 3, rect.Y + 7, rect.Width - 2, rect.Height - 2);
            int pWidth = PWidth - 5;
            int pHeight = PHeight - 5;
            if (this.s_images[good.Id] != null) g.DrawImage((Image)this.s_images[good.Id], bounds.X, bounds.Y, pWidth, pHeight);

            Font f = new Font("宋体", 11);
            // Captions are shortened by FileClass.getStringByLength with a limit of 26 and centred
            // across the bounds width.
            string text = FileClass.getStringByLength(Items[index].Text, 26, true);
            Size tSize = ImageClass.getTextSize(g, text, f);
            if (isSelect || IsMoveing) //选择之后所做的修饰
            {
                g.DrawRectangle(new Pen(Color.Black), new Rectangle(bounds.X - 1, bounds.Y - 1, pWidth + 1, pHeight + 1));
            }

            g.FillRectangle(new SolidBrush(Color.FromArgb(170, Color.Black)), new Rectangle(bounds.X, bounds.Y + pHeight - 20, pWidth, 20));
            g.DrawString(text, f, new SolidBrush(Color.White),
                   new System.Drawing.Point(bounds.X + (bounds.Width - tSize.Width) / 2 - 2,
                       bounds.Y + pHeight - 17));
        }

        //绘制音效/音频
        private void DrawMainBGM(Graphics g, Rectangle rect, int index, bool isSelect, bool IsMoveing)
        {
            Good good = (Good)this.Items[index].Tag;
            Rectangle bounds = new Rectangle(rect.X + 3, rect.Y + 2, rect.Width - 2, rect.Height - 2);
            int pWidth = PWidth;
            int pHeight = PHeight;
            Size tSize = ImageClass.getTextSize(g, good.Name, new Font("宋体", 10));
            // The highlight is 26 pixels wider than the name, covering the 16-pixel icon at X + 2
            // and the text starting at X + 22.
            tSize.Width += 26;

            if (isSelect) //选择之后所做的修饰
            {
                g.FillRectangle(new SolidBrush(Color.FromArgb(192, 220, 252)),
                   new Rectangle(bounds.X, bounds.Y, tSize.Width, bounds.Height - 1));
                g.DrawRectangle(
                   new Pen(new SolidBrush(Color.FromArgb(127, 162, 206)), 1),
                   new Rectangle(bounds.X, bounds.Y, tSize.Width, bounds.Height - 1));
            }
            else if (IsMoveing) //移动时所做的修饰
            {
                g.FillRectangle(new SolidBrush(Color.FromArgb(100, 192, 220, 252)), bounds);
                g.DrawRectangle(
                  new Pen(new SolidBrush(Color.FromArgb(100, 127, 162, 206)), 1),
                  bounds);
            }
            g.DrawImage(Properties.Resources.ICO_sound, bounds.X+2, bounds.Y + 8, 16, 16);
            g.DrawString(good.Name, new Font("宋体", 10), new SolidBrush(Color.Black),
                   new Point(bounds.X+22, bounds.Y+10));
        }

        //绘制背景图
        private void DrawMainBackground(Graphics g, Rectangle rect, int index, bool isSelect, bool IsMoveing)
        {
            Good good = (Good)this.Items[index].Tag;
            Rectangle bounds = new Rectangle(rect.X + 3, rect.Y + 7, rect.Width - 2, rect.Height - 2);
            int pWidth = PWidth - 5;
            int pHeight = PHeight - 5;

            // The outline is drawn one pixel outside the picture, before it, and a blank caption
            // skips the dark bar.
            if (isSelect || IsMoveing) //选择之后所做的修饰
            {
                g.DrawRectangle(new Pen(Color.Black), new Rectangle(bounds.X - 1, bounds.Y - 1, pWidth+1, pHeight+1));
            }
            if (this.s_images[good.Id] != null)
            {
                g.DrawImage((Image)this.s_images[good.Id], bounds.X, bounds.Y, pWidth, pHeight);
            }
            Font f = new Font("宋体", 11);
            string text = FileClass.getStringByLength(Items[index].Text, 26, true);
            Size tSize = ImageClass.getTextSize(g, text, f);
            if (text.Trim() == "") return;
            g.FillRectangle(new SolidBrush(Color.FromArgb(150, Color.Black)), 
                new Rectangle(bounds.X, bounds.Y+pHeight-20, pWidth, 20));
            g.DrawString(text, f, new SolidBrush(Color.White), 
                   new System.Drawing.Point(bounds.X + (bounds.Width - tSize.Width) / 2 - 4, 
                       bounds.Y + pHeight - 17));
        }

        //绘制半身图
        private void DrawMainHalf(Graphics g, Rectangle rect, int index, bool isSelect, bool IsMoveing)
        {
            Good good = (Good)this.Items[index].Tag;
            Rectangle bounds = new Rectangle(rect.X + 3, rect.Y + 2, rect.Width - 2, rect.Height - 2);
            int pWidth = PWidth - 5;
            int pHeight = PHeight - 5;
            // Differs from the background style by a faint 25-alpha fill under the picture when
            // selected or hovered, and by a caption limit of 10.
            if (isSelect || IsMoveing) //选择之后所做的修饰
            {
                g.FillRectangle(new SolidBrush(Color.FromArgb(25, Color.Black)), new Rectangle(bounds.X, bounds.Y, pWidth, pHeight));
                g.DrawRectangle(new Pen(Color.Black), new Rectangle(bounds.X - 1, bounds.Y - 1, pWidth + 1, pHeight + 1));
            }
            if (this.s_images[good.Id] != null)
            {
                g.DrawImage((Image)this.s_images[good.Id], bounds.X, bounds.Y, pWidth, pHeight);
            }
            Font f = new Font("宋体", 11);
            string text = FileClass.getStringByLength(Items[index].Text, 10, true);
            Size tSize = ImageClass.getTextSize(g, text, f);
            if (text.Trim() == "") return;
            g.FillRectangle(new SolidBrush(Color.FromArgb(150, Color.Black)), 
                new Rectangle(bounds.X, bounds.Y + pHeight - 20, pWidth, 20));
            g.DrawString(text, f, new SolidBrush(Color.White), new System.Drawing.Point(bounds.X + (bounds.Width - tSize.Width) / 2 - 4, bounds.Y + pHeight - 17));
        }

        /// <summary>
        /// Good whose resources are shown or awaited; Mall_QueryResOver compares reply ids against
        /// it.
        /// </summary>
        public Good TempG;
        //修改
        private void PGoods_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (SelectedItems == null) return;
            if (SelectedItems.Count <= 0) return;
            // Resources are reloaded only when the focused index differs from the last handled
            // one; the price label and count refresh every time.
            SelectIndex = Items.IndexOf(FocusedItem);
            if (TempSelectIndex != SelectIndex)
            {
                mp.no_pic.Visible = false;
                TempG = (MallClass.Good)SelectedItems[0].Tag;
                // Uses the same "gid_" key that Mall_QueryResOver writes, so a good whose reply is
                // cached is not queried again.
                object obj = TempVar.Cache.Get_Msg("gid_" + TempG.Id);
                mp.cGoods1.GID = TempG.Id;
                if (obj != null)
                {
                    RList = (List<MallClass.Resources>)obj;
                    mp.cGoods1.init(RList, TempG);
                }
                else 
                {
                    mp.cGoods1.Visible = false;
                    TempVar.Mall.QueryResGid(TempG.Id);
                    // The handler is subscribed once and removes itself after the reply for the current good.
                    TempVar.Mall.QueryResOver -= new MallClass.QueryResOverEvent(Mall_QueryResOver);
                    TempVar.Mall.QueryResOver += new MallClass.QueryResOverEvent(Mall_QueryResOver);
                }
                TempSelectIndex = SelectIndex;
            }
            mp.price.Visible = true;
            mp.price.Visible = mp.cGoods1.Items.Count > 0;
            showCount();
            if (mp.cGoods1.Items.Count > 0)
            {
                mp.cGoods1.Items[0].Focused = true;
                mp.cGoods1.Items[0].Selected = true;
            }
        }

        //显示总数
        private void showCount()
        {
            // Counts only resources whose hash holds more than one entry: hash sizes 1, 2 and 3
            // give a count of 2. For oui, the label shows only the bracketed name.
            int copy = 0;
            foreach (CGoods_F.ResItem r in mp.cGoods1.ResHash)
            {
                if (r.hash.Count <= 1) continue;
                copy++;
            }
            mp.price.Text = "【" + TempG.Name + "】"+(type=="oui"?"": " 共 " + copy + " " + GetUnit());
        }

        //获取单位
        public string GetUnit()
        {
            if (type == "background")
            {
                return "张背景图";
            }
            else if (type == "half") { return "张立绘"; }
            else if (type == "bgm") { return "首音乐"; }
            else if (type == "se") { return "首音效"; }
            else return "个作品皮肤";
        }

        //资源加载完毕
        private void Mall_QueryResOver(object sender,List<MallClass.Resources> e)
        {
            // sender carries the good Id as a boxed int; only non-null lists are cached.
            if (e != null)
            {
                TempVar.Cache.Add_Msg("gid_" + (int)sender, e);
            }
            // A reply for an earlier selection is only cached; the handler keeps waiting for the current good.
            if ((int)sender != TempG.Id) return;
            // A null reply for the current good updates nothing but still ends the subscription.
            RList = e;
            if (e != null) updateCData();
            TempVar.Mall.QueryResOver -= new MallClass.QueryResOverEvent(Mall_QueryResOver);
        }

        List<MallClass.Resources> RList = new List<MallClass.Resources>();

        /// <summary>
        /// 刷新资源
        /// </summary>
        public void updateCData()
        {
            // RList and TempG must describe the same good; the price label shows only if cGoods1
            // received items.
            mp.cGoods1.init(RList, TempG);
            mp.price.Visible = true;
            mp.price.Visible = mp.cGoods1.Items.Count > 0;
            showCount();
            mp.cGoods1.Focus();
            mp.cGoods1.Refresh();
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
        /// OwnerDraw sends all item painting to PGoods_DrawItem, and with MultiSelect off
        /// SelectedItems[0] is the single selection.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PGoods));
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "am_back_3-2.png");
            // 
            // PGoods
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
