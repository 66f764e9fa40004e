using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace MelvoBex.Control
{
    /// <summary>
    /// One vertical tab of a BladeEvent: drawn with the owner's colours and images, its text one
    /// character per line; the owner moves it by setting rect.X.
    /// </summary>
    public class BladeButton
    {
        public Rectangle rect;
        private BladeEvent owner;
        private Image noneImage, moveImage;
        private bool isMove = false;

        public BladeButton(BladeEvent owner, Rectangle rect, Image none, Image move)
        {
            this.owner = owner;
            this.rect = rect;
            noneImage = none;
            moveImage = move;
        }

        public void DrawThis(Graphics g, string text)
        {
            Color c1 = isMove ? owner.mouseColor1 : owner.blackColor1, c2 = isMove ? owner.mouseColor2 : owner.blackColor2;
            using (LinearGradientBrush b = new LinearGradientBrush(new Rectangle(rect.X, rect.Y, rect.Width + 1, rect.Height + 1), c1, c2, LinearGradientMode.Horizontal))
                g.FillRectangle(b, rect);
            Image img = isMove ? moveImage : noneImage;
            if (img != null) g.DrawImage(img, rect.X + (rect.Width - img.Width) / 2, rect.Y + 2, img.Width, img.Height);
            if (owner.frameCoarse > 0)
                using (Pen p = new Pen(owner.frameColor, owner.frameCoarse)) g.DrawRectangle(p, rect);
            Font f = owner.bladeFont ?? owner.Font;
            string vertical = string.Join("\n", text.Replace(" ", "").ToCharArray());
            SizeF s = g.MeasureString(vertical, f);
            using (SolidBrush b = new SolidBrush(owner.fontColor))
                g.DrawString(vertical, f, b, rect.X + (rect.Width - s.Width) / 2, rect.Y + (rect.Height - s.Height) / 2);
        }

        /// <summary>
        /// Hover test, called on every mouse move over the owner.
        /// </summary>
        public void IsMouse(object sender, MouseEventArgs e)
        {
            isMove = rect.Contains(e.X, e.Y);
        }

        public bool IsClick(object sender, MouseEventArgs e)
        {
            return e.Button == MouseButtons.Left && rect.Contains(e.X, e.Y);
        }

        public void moveStart(int x)
        {
            rect.X = x;
        }

        public void MoveOff()
        {
            isMove = false;
        }

        /// <summary>
        /// Lays out the buttons of a blade page in columns of four, in the order given.
        /// </summary>
        public static void AddButtons(System.Windows.Forms.Control page, string[] texts, EventHandler[] clicks)
        {
            for (int i = 0; i < texts.Length; i++)
            {
                System.Windows.Forms.Button b = new System.Windows.Forms.Button();
                b.Location = new Point(12 + (i / 4) * 101, 3 + (i % 4) * 29);
                b.Size = new Size(95, 23);
                b.Name = "button" + (i + 1);
                b.Text = texts[i];
                b.TabIndex = i;
                b.UseVisualStyleBackColor = true;
                b.Click += clicks[i];
                page.Controls.Add(b);
            }
        }
    }
}
