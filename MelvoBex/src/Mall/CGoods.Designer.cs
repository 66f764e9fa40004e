namespace MelvoBex.Mall
{
    partial class CGoods
    {
        public System.Windows.Forms.ImageList imageList1;

        private System.ComponentModel.IContainer components = null;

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
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(50, 58);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // CGoods
            // 
            this.AutoArrange = false;
            this.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.Cursor = System.Windows.Forms.Cursors.Hand;
            this.FullRowSelect = true;
            this.GridLines = true;
            this.LargeImageList = this.imageList1;
            this.MultiSelect = false;
            this.OwnerDraw = true;
            this.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.CGoods_DrawItem);
            this.ItemMouseHover += new System.Windows.Forms.ListViewItemMouseHoverEventHandler(this.CGoods_ItemMouseHover);
            this.Leave += new System.EventHandler(this.CGoods_Leave);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.CGoods_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.CGoods_MouseUp);
            this.ResumeLayout(false);
        }
    }
}
