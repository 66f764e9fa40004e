/*
 * Shows a good's resources as owner-drawn large icons. Filling the list, painting items, the big
 * preview and audio timer ticks are all handed to a CGoods_F_New helper, which the constructor
 * creates with a reference back to this list. init first sets the icon spacing through a Win32
 * message. It then either clears the items, when the resource list or good is null, or stores the
 * good and passes the list and the good's id to the helper. Mouse movement keeps the item under
 * the cursor in lvi, and releasing a mouse button asks the helper to show the big preview.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

//新素材
using MelvoBex.Mall_New;
using static MelvoBex.Mall_New.MallClassNew;

namespace MelvoBex.Mall
{
    /// <summary>
    /// 在素材商店界面，大貨物展示的ListView Control
    /// </summary>
    public class CGoods_New : ListView
    {
        [DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);

        public Button buy;
        public MallMain_New main;
        public Good good;
        public CGoods_F_New function;

        /// <summary>
        /// Horizontal icon spacing in pixels; CSPAN is the vertical spacing, and init packs both
        /// into one message parameter.
        /// </summary>
        public int SPAN = 114;
        public int CSPAN = 78;
        public int GID = 0;
        public string type = "";

        public bool isSearch = false;
        public string searchText = "";

        private Image null_bitmap = MelvoBex.Properties.Resources.loading;
        private int LVM_SETICONSPACING = 0x1035;
        public ImageList imageList1;
        public System.Collections.Generic.List<CGoods_F_New.ResItem> ResHash
        {
            get { return function.ResList; }
        }

        public bool isInit = false;
        public ListViewItem lvi = null;
        ToolTip tips = new System.Windows.Forms.ToolTip();
        public System.Windows.Forms.Timer AudioTimer;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// listview默认构造函数
        /// </summary>
        public CGoods_New()
        {
            InitializeComponent();
            //防止ListView闪烁
            this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            // Without this style OnNotifyMessage below is not called.
            this.SetStyle(ControlStyles.EnableNotifyMessage, true);

            function = new CGoods_F_New(this);
        }

        protected override void OnNotifyMessage(Message m)
        {
            //Filter out the WM_ERASEBKGND message
            if (m.Msg != 0x14)
            {
                base.OnNotifyMessage(m);
            }
        }

        public void init(List<Resources> g, Good good,bool isDoll=false,bool isVoice=false)
        {
            // LVM_SETICONSPACING takes cx in the low word and cy in the high word, so 65536 * 78 +
            // 114 gives 114 px across and 78 px down.
            SendMessage(this.Handle, LVM_SETICONSPACING, 0, 65536 * CSPAN + SPAN);
            
            if (g == null || good == null)
            {
                // Only the items are cleared; the good field keeps its previous value.
                Items.Clear();
            }
            else
            {
                this.good = good;
                function.init(g, good.Id,isDoll, isVoice);
                this.Refresh();
            }
        }

        /// <summary>
        /// 全貨物Listview ，小貨物的绘图程序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CGoods_DrawItem(object sender, DrawListViewItemEventArgs e)
        {
            if (e.ItemIndex == -1)
            {
                return;
            }
            // The helper paints each item; any exception is swallowed so that one failing item
            // does not stop the list from painting.
            try
            {
                Rectangle rect = e.Bounds;
                bool isFocus = e.ItemIndex == Items.IndexOf(this.FocusedItem); // 獲取聚焦對象
                bool isHot = (e.State == ListViewItemStates.Hot);

                function.DrawMain(e.Graphics, rect, e.ItemIndex, isFocus, isHot);
            }
            catch { }
        }

        private void AcurrateListView_MouseUp(object sender, MouseEventArgs e)
        {
            // Runs on release of any mouse button, not only the left one.
            function.ShowBigBrowse();            
        }

        private void AcurrateListView_MouseMove(object sender, MouseEventArgs e)
        {
            // lvi becomes null when the cursor is over empty space.
            lvi = GetItemAt(e.X, e.Y);
        }

        /// <summary>
        /// 这个是当鼠标在ListView Item上面浮动时的事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AcurrateListView_ItemMouseHover(object sender, ListViewItemMouseHoverEventArgs e)
        {

        }

        private void AcurrateListView_Leave(object sender, EventArgs e)
        {
            tips.Hide(this);
        }

        private void CGoods_New_SizeChanged(object sender, EventArgs e)
        {

        }

        //按照指定时间循环自动播放
        private void AudioTimer_Tick(object sender, EventArgs e)
        {
            function.AudioTimerTick();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.AudioTimer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(50, 58);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // AudioTimer
            // 
            this.AudioTimer.Tick += new System.EventHandler(this.AudioTimer_Tick);
            // 
            // CGoods_New
            // 
            this.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.Cursor = System.Windows.Forms.Cursors.Hand;
            this.FullRowSelect = true;
            this.GridLines = true;
            this.LargeImageList = this.imageList1;
            this.Margin = new System.Windows.Forms.Padding(0);
            this.MultiSelect = false;
            this.OwnerDraw = true;
            this.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.CGoods_DrawItem);
            this.ItemMouseHover += new System.Windows.Forms.ListViewItemMouseHoverEventHandler(this.AcurrateListView_ItemMouseHover);
            this.SizeChanged += new System.EventHandler(this.CGoods_New_SizeChanged);
            this.Leave += new System.EventHandler(this.AcurrateListView_Leave);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.AcurrateListView_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.AcurrateListView_MouseUp);
            this.ResumeLayout(false);

        }
 
    }
}
