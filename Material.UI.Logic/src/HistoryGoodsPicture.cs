/*
 * Builds a WinForms control that shows a picture box above a small rounded-border label panel.
 * IniteSize resizes the picture from a type string matched against string-table entries, then
 * either hides the panel and fits the control to the picture, or stacks the panel under the
 * picture and grows the control to enclose both. The panel paints its own border through
 * getRetPath and turns gray while the mouse is over it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using Material.Proxy;

namespace Material.UI.Logic
{
    public class HistoryGoodsPicture : UserControl
    {
        private IContainer components = null;
        public PictureBox picGoodShow;
        public Panel panelClassfy;

        public HistoryGoodsPicture()
        {
            InitializeComponent();
        }
        /// <summary>
        /// The first two checks only set the picture size; a type matching neither keeps the
        /// current size. The last branch decides the layout. Example: a 189x105 picture puts the
        /// panel at y=110 and makes the control 195 x (110+30+7)=147.
        /// </summary>
        public void IniteSize(string type)
        {
            if (type == StringTable.StringTable.Get(1070))
            {
                picGoodShow.Size = new Size(129, 186);
            }
            if (type == StringTable.StringTable.Get(1036) || type == StringTable.StringTable.Get(1060))
            {
                picGoodShow.Size = new Size(189, 105);
            }
            if (type == StringTable.StringTable.Get(1270) || type == StringTable.StringTable.Get(1280))
            {
                picGoodShow.Size = new Size(195, 40);
                picGoodShow.Location = new Point(0, 0);
                // A zero-size panel hides the label, and the control shrinks to exactly the
                // picture.
                panelClassfy.Size = new Size(0, 0);
                this.Size = new Size(picGoodShow.Width, picGoodShow.Height);
                this.Margin = new Padding(0, 0, 0, 0);
            }
            else
            {
                picGoodShow.Location = new Point(0, 0);
                panelClassfy.Width = picGoodShow.Width;
                panelClassfy.Location = new Point(picGoodShow.Location.X, picGoodShow.Location.Y + picGoodShow.Height + 5);
                this.Size = new Size(picGoodShow.Width + 6, panelClassfy.Location.Y + panelClassfy.Height + 7);
            }
        }
        private void panelClassfy_Paint(object sender, PaintEventArgs e)
        {
            GraphicsPath gp = new GraphicsPath();
            Font fontSmall = new Font(StringTable.StringTable.Get(34), 11);
            SizeF strSize = UiFunctions.GetStringSize(e.Graphics, StringTable.StringTable.Get(1374), fontSmall);
            // The rectangle is one pixel smaller than the panel so the right and bottom edges of
            // the border stay inside the painted area.
            gp = getRetPath(new Rectangle(0, 0, panelClassfy.Width - 1, panelClassfy.Height - 1), 7);
            Pen freepen = new Pen(Color.FromArgb(203, 201, 202));
            e.Graphics.DrawPath(freepen, gp);
            // The text is centred in the panel and then nudged 3 px down.
            e.Graphics.DrawString(StringTable.StringTable.Get(1374), fontSmall, new SolidBrush(Color.Black), (panelClassfy.Width - strSize.Width) / 2, (panelClassfy.Height - strSize.Height) / 2+3);

        }
        private void panelClassfy_MouseMove(object sender, MouseEventArgs e)
        {
            this.panelClassfy.BackColor = Color.Gray;
        }

        private void panelClassfy_MouseLeave(object sender, EventArgs e)
        {
            this.panelClassfy.BackColor = Color.White;
        }
        //画矩形边框，得到路径对象
        public GraphicsPath getRetPath(Rectangle rect, int cornerRadius)
        {
            // Each corner arc uses a square of side 2*cornerRadius, and the corners go clockwise
            // from the top-left; CloseFigure joins the last edge back to the first arc.
            GraphicsPath path = new GraphicsPath();
            //左上角
            path.AddArc(rect.X, rect.Y, cornerRadius * 2, cornerRadius * 2, 180, 90);
            path.AddLine(rect.X + cornerRadius, rect.Y, rect.Right - (cornerRadius * 2), rect.Y);
             //右上角
            path.AddArc(rect.X + rect.Width - (cornerRadius * 2), rect.Y, cornerRadius * 2, cornerRadius * 2, 270, 90);
            path.AddLine(rect.Right, rect.Y + cornerRadius * 2, rect.Right, rect.Y + rect.Height - (cornerRadius * 2));
            // 右下角
            path.AddArc(rect.X + rect.Width - (cornerRadius * 2), rect.Y + rect.Height - (cornerRadius * 2), cornerRadius * 2, cornerRadius * 2, 0, 90);
            path.AddLine(rect.Right - (cornerRadius * 2), rect.Bottom, rect.X + (cornerRadius * 2), rect.Bottom);
             // 左下角
            path.AddArc(rect.X, rect.Bottom - (cornerRadius * 2), cornerRadius * 2, cornerRadius * 2, 90, 90);
            path.AddLine(rect.X, rect.Bottom - (cornerRadius * 2), rect.X, rect.Y + (cornerRadius * 2));
            path.CloseFigure();
            return path;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The default layout stacks the panel 5 px under the picture: 3+186+5 gives y=194.
        /// </summary>
        private void InitializeComponent()
        {
            this.picGoodShow = new PictureBox();
            this.panelClassfy = new Panel();
            ((ISupportInitialize)(this.picGoodShow)).BeginInit();
            this.SuspendLayout();
            // 
            // picGoodShow
            // 
            this.picGoodShow.Cursor = Cursors.Hand;
            this.picGoodShow.Location = new Point(7, 3);
            this.picGoodShow.Name = StringTable.StringTable.Get(1386);
            this.picGoodShow.Size = new Size(129, 186);
            this.picGoodShow.TabIndex = 0;
            this.picGoodShow.TabStop = false;
            // 
            // panelClassfy
            // 
            this.panelClassfy.Cursor = Cursors.Hand;
            this.panelClassfy.Location = new Point(7, 194);
            this.panelClassfy.Name = StringTable.StringTable.Get(1412);
            this.panelClassfy.Size = new Size(129, 30);
            this.panelClassfy.TabIndex = 1;
            this.panelClassfy.Paint += new PaintEventHandler(this.panelClassfy_Paint);
            this.panelClassfy.MouseLeave += new EventHandler(this.panelClassfy_MouseLeave);
            this.panelClassfy.MouseMove += new MouseEventHandler(this.panelClassfy_MouseMove);
            // 
            // HistoryGoodsPicture
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Transparent;
            this.Controls.Add(this.panelClassfy);
            this.Controls.Add(this.picGoodShow);
            this.Name = StringTable.StringTable.Get(1440);
            this.Size = new Size(142, 231);
            ((ISupportInitialize)(this.picGoodShow)).EndInit();
            this.ResumeLayout(false);
        }

    }
}
