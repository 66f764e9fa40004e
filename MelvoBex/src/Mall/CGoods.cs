/*
 * A ListView that owner-draws goods as icons. It passes drawing, the resource list and the
 * enlarged preview to a CGoods_F helper made in the constructor. Callers pass resources and a good
 * to init. Mouse movement records the item under the cursor, a mouse release opens the preview,
 * and leaving the control hides the tooltip.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace MelvoBex.Mall
{
    public partial class CGoods : ListView
    {
        [DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);

        /// <summary>
        /// Horizontal icon spacing; CSPAN is the vertical spacing. Both are packed into one message
        /// argument in init.
        /// </summary>
        public int SPAN = 114;
        public int CSPAN = 78;

        public Button buy;
        public MallMain main = null;

        public MallClass.Good good = null;
        public int GID = 0;

        public CGoods_F function = null;

        public string type = "";
        
        public List<CGoods_F.ResItem> ResHash
        {
            get
            {
                return this.function.ResList;
            }
        }
        Image null_bitmap = MelvoBex.Properties.Resources.loading;

        int LVM_SETICONSPACING = 0x1015;

        public bool isInit = false;

        public ListViewItem lvi = null;
        ToolTip tips = new ToolTip();
        public CGoods()
        {
            InitializeComponent();

            this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.EnableNotifyMessage, true);
            this.function = new CGoods_F(this);
        }

        /// <summary>
        /// Message 0x14 is dropped here, so the base notification handling never sees it.
        /// </summary>
        protected override void OnNotifyMessage(Message m)
        {
            if (m.Msg != 0x14)
                base.OnNotifyMessage(m);
        }

        public void init(List<MallClass.Resources> g, MallClass.Good good)
        {
            // The low word holds SPAN and the high word holds CSPAN, so 65536*78+114 gives
            // 5111922. Spacing is applied even when g is null.
            SendMessage(this.Handle, LVM_SETICONSPACING, 0, 65536 * this.CSPAN + this.SPAN);
            if (g == null)
                return;

            this.good = good;
            // When g is not null, good must not be null, because its Id is read here.
            this.function.init(g, good.Id);
            this.Refresh();
        }

        private void CGoods_DrawItem(object sender, DrawListViewItemEventArgs e)
        {
            if (e.ItemIndex == -1)
            {
                return;
            }
            try
            {
                Rectangle bounds = e.Bounds;
                // With no focused item, IndexOf returns -1, which never matches a drawn index.
                bool selected = (e.ItemIndex == this.Items.IndexOf(FocusedItem));
                bool hot = e.State == ListViewItemStates.Hot;

                // Any exception thrown while drawing is swallowed inside this handler.
                this.function.DrawMain(e.Graphics, bounds, e.ItemIndex, selected, hot);
            }
            catch
            {
            }
        }

        private void CGoods_MouseUp(object sender, MouseEventArgs e)
        {
            this.function.ShowBigBrowse();
        }

        private void CGoods_MouseMove(object sender, MouseEventArgs e)
        {
            // This stays null while the cursor is over empty space.
            this.lvi = this.GetItemAt(e.X, e.Y);
        }

        private void CGoods_ItemMouseHover(object sender, ListViewItemMouseHoverEventArgs e)
        {
            
        }

        private void CGoods_Leave(object sender, EventArgs e)
        {
            this.tips.Hide(this);
        }
    }
}
