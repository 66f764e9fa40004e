/*
 * Shows the result area as a user control: a paged main goods list with a page-number bar under
 * it, a detail list on the right, and a panel whose scroll position follows a custom scrollbar.
 * The constructor builds the child controls and then creates a ResultPanel_F helper, which does
 * all data loading and paging; init only forwards to it. The other handlers draw separator lines
 * or move the author panel.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MelvoBex.Properties;
using MelvoBex.Mall;

namespace MelvoBex.Mall_New
{
    /// <summary>
    ///实现 拆分 售货机界面 上的 结果呈现区 的view模型
    /// </summary>
    public partial class ResultPanel : UserControl
    {
        public ResultPanel_F function;
        public ResultPanel()
        {
            InitializeComponent();
            // Created after InitializeComponent so that the child controls the helper reaches
            // through its back-reference already exist when init is called.
            this.function = new ResultPanel_F(this);
        }
        public void init(List<MallClassNew.Good> list, String type, string searchText)
        {
            this.function.init(list, type, searchText);
        }

        private void panel_PicShow_Paint(object sender, PaintEventArgs e)
        {
            // The vertical line stops one pixel above cGoods_New1's height and the horizontal one
            // runs along that height, so the border follows the detail list's size, not the size
            // of the panel being painted.
            e.Graphics.DrawLine(new System.Drawing.Pen(System.Drawing.Color.DarkGray), new Point(0, 0),
                   new Point(0, cGoods_New1.Height-1));
            e.Graphics.DrawLine(new System.Drawing.Pen(System.Drawing.Color.DarkGray), new Point(0, cGoods_New1.Height),
         new Point(cGoods_New1.Width, cGoods_New1.Height));
    }

        private void panel_Package_Paint(object sender, PaintEventArgs e)
        {
            // Draws one line across the top edge, separating the page bar from the goods list
            // above it.
            e.Graphics.DrawLine(new System.Drawing.Pen(System.Drawing.Color.DarkGray), new Point(0, 0),
                   new Point(this.panel_Package.Width, 0));
        }


        private void panel_Author_Paint(object sender, PaintEventArgs e)
        {
          
        }
        /// <summary>
        /// Because base.OnPaint is not called, this control's own Paint event is not raised; child
        /// controls still paint themselves.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
        }

        private void vScrollBar1_Scroll(object sender, ScrollEventArgs e)
        {
         
        }

        private void customScrollbar1_Scroll(object sender, EventArgs e)
        {
            // The scrollbar value becomes the vertical scroll offset directly, so with Maximum 100
            // the author panel moves between 0 and 100 pixels.
            this.panel_Author.AutoScrollPosition = new Point(0, customScrollbar1.Value);
        }

        private void pGoods_New1_SelectedIndexChanged(object sender, EventArgs e)
        {
           
        }

    }
}
