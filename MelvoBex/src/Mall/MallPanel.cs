/*
 * A user control with a goods list on the left and a detail list with price and Buy button on the
 * right. All loading, paging and buying is delegated to a MallPanel_F created with this panel and
 * the owning MallMain.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace MelvoBex.Mall
{
    public partial class MallPanel : UserControl
    {
        public MallPanel_F function;
        private MallMain main;
        public MallPanel(MallMain main)
        {
            InitializeComponent();
            this.main = main;
            function = new MallPanel_F(this,main);
        }
        /// <summary>
        /// Loads a category by id; the goods appear later, when the asynchronous query returns.
        /// </summary>
        public void init(MallClass.Category c)
        {
            function.init(c);
        }
        /// <summary>
        /// Shows a goods list the caller already has, with no query.
        /// </summary>
        public void init(List<MallClass.Good> gl, MallClass.Category c)
        {
            function.init(gl, c);
        }

        private void Buy_Click(object sender, EventArgs e)
        {
            function.BuyGoods();
        }



        private void MallPanel_Load(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Re-centres the price label each time its text changes width.
        /// </summary>
        private void price_TextChanged(object sender, EventArgs e)
        {
            function.updateTextLocation();
        }

        /// <summary>
        /// Draws a DarkGray left border down cGoods1's height and a line just below cGoods1.
        /// </summary>
        private void panel2_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.DrawLine(new Pen(Color.DarkGray), new Point(0, 0), new Point(0, cGoods1.Height - 1));
            e.Graphics.DrawLine(new Pen(Color.DarkGray), new Point(0, cGoods1.Height), new Point(cGoods1.Width, cGoods1.Height));
        }

        private void panel1_Paint(object sender, PaintEventArgs e)
        {
            // Draws a DarkGray line directly under pGoods1, above the pager row.
            e.Graphics.DrawLine(new Pen(Color.DarkGray), new Point(0, pGoods1.Height), new Point(pGoods1.Width, pGoods1.Height));
        }
    }
}
