/*
 * Paints a category tile whose background shade follows its state: selected wins over hovered, and
 * hovered wins over idle. The Category kept in Tag supplies the text drawn beside an optional
 * image on the left; with no Category, only the background and image appear. Moving the mouse onto
 * the tile sets the hover state and repaints once. Leaving clears that state and hides the
 * tooltip, and resting the mouse shows TitleText as a tooltip. Setting IsSelect does not repaint,
 * so callers refresh the control themselves.
 */
using System;
using static MelvoBex.Mall_New.MallClassNew;
using System.Windows.Forms;
using System.Drawing;
using MelvoBex.Root;

namespace MelvoBex.Mall
{
    public class Author : UserControl
    {
        private string titleText;
        private int count;
        private string style;
        private System.Drawing.Image authorImage;
        private ToolTip toolTip1;
        private bool isSelect = false;
        private bool isMoving = false;
        private System.ComponentModel.IContainer components = null;

        public Author()
        {
            InitializeComponent();
        }
        public string TitleText
        {
            get { return titleText; }
            set { titleText = value; }
        }
        public int Count
        {
            get { return count; }
            set { count = value; }
        }
        public Image AuthorImage
        {
            set { authorImage = value; }
        }
        public bool IsSelect
        {
            get { return isSelect; }
            set { isSelect = value; }
        }
        public bool IsMoving
        {
            get { return isMoving; }
            set { isMoving = value; }
        }
        public string Style
        {
            get { return style; }
            set { style = value; }
        }

        #region 绘制代码
        private void Author_Paint(object sender, PaintEventArgs e)
        {
            Graphics graph = e.Graphics;

            if (isSelect)
            {
                graph.FillRectangle(new SolidBrush(Color.FromArgb(65, 78, 93)), new Rectangle(0, 0, this.Width, this.Height));
            }
            else if (isMoving)
            {
                graph.FillRectangle(new SolidBrush(Color.FromArgb(49, 59, 69)), new Rectangle(0, 0, this.Width, this.Height));
            }
            else
            {
                graph.FillRectangle(new SolidBrush(Color.FromArgb(33, 39, 44)), new Rectangle(0, 0, this.Width, this.Height));
            }

            if (authorImage != null)
            {
                // The image keeps its own size and is centred vertically at x = 5, while the text
                // column starts at x = 66.
                graph.DrawImage(authorImage, 5, (this.Height - authorImage.Height) / 2, authorImage.Width, authorImage.Height);
            }

            int y = 14;
            // Tag must hold a Category or null; any other object makes this cast throw.
            Category cate = (Category)Tag;
            if (cate != null)
            {
                string cname = cate.Name;
                // Names longer than seven characters are cut to seven and get dots chosen by how
                // many were cut: a 10-character name loses 3, 3 % 3 = 0, so one dot is added.
                if (cname.Length > 7) cname = cname.Substring(0, 7) + Getdoler(cname.Length - 7);
                if (cate.Extra != null && cate.Extra != "") graph.DrawString("风格：" + cate.Extra, new Font("宋体", 10), new SolidBrush(isSelect ? Color.White : Color.Gray), 66, 55);
                else y += 10;
                graph.DrawString(cname, new Font("宋体", 11f, System.Drawing.FontStyle.Bold), new SolidBrush(isSelect ? Color.White : Color.LightGray), 66, y);
                graph.DrawString("数量：" + cate.Goods_count + "个", new Font("宋体", 10), new SolidBrush(isSelect ? Color.White : Color.Gray), 66, y + 23);
                graph.DrawLine(new Pen(new SolidBrush(Color.FromArgb(48, 57, 62))), new Point(1, this.Height - 1), new Point(this.Width - 1, this.Height - 1));
            }
        }
        private string Getdoler(int time)
        {
            // For the positive counts passed from painting, the remainder is 0, 1 or 2, which
            // gives one, two or three dots.
            int v = time % 3;
            if (v == 0) return ".";
            else if (v == 1) return "..";
            else if (v == 2) return "...";
            else return "....";
        }

        private void Author_MouseMove(object sender, MouseEventArgs e)
        {
            this.Focus();
            // Returning when the tile is already selected or hovered avoids a repaint on every
            // mouse-move message.
            if (IsSelect || isMoving) return;
            isMoving = true;
            this.Refresh();
        }
        private void Author_MouseLeave(object sender, EventArgs e)
        {
            this.Focus();
            // A selected tile keeps its state and its tooltip when the mouse leaves.
            if (IsSelect) return;
            isMoving = false;

            toolTip1.Hide(this);
            this.Refresh();
        }
        private void Author_MouseHover(object sender, EventArgs e)
        {
            toolTip1.Show(titleText, this);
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
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // Author
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(39)))), ((int)(((byte)(44)))));
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "Author";
            this.Size = new System.Drawing.Size(180, 80);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.Author_Paint);
            this.MouseLeave += new System.EventHandler(this.Author_MouseLeave);
            this.MouseHover += new System.EventHandler(this.Author_MouseHover);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Author_MouseMove);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
