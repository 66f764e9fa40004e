using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace MelvoBex.Root
{
    /// <summary>
    /// A button drawn onto the owner's Graphics: images[0] normally, images[1] while the mouse is
    /// over it (isMove), selected (IsSelect) or drawn once in the moved state (tempMove).
    /// Hit tests take the owner's zoom and offset.
    /// </summary>
    public class ImageButton
    {
        private Image[] images;
        private int x, y;
        public bool isVisible = true;
        public bool isMove = false;
        public bool IsSelect = false;
        public bool tempMove = false;
        public object Tag;

        public ImageButton(Image[] images, int x, int y, bool isVisible, bool isMove = false)
        {
            this.images = images;
            this.x = x;
            this.y = y;
            this.isVisible = isVisible;
            this.isMove = isMove;
        }

        public ImageButton(Image image, int x, int y) : this(new Image[] { image }, x, y, true)
        {
        }

        public int X { get { return x; } }
        public int Y { get { return y; } }

        public void setImages(params Image[] images)
        {
            this.images = images;
        }

        public void setXY(int x, int y)
        {
            this.x = x;
            this.y = y;
        }

        private Image getImage()
        {
            if (images == null || images.Length == 0) return null;
            return (isMove || IsSelect || tempMove) && images.Length > 1 && images[1] != null ? images[1] : images[0];
        }

        public Rectangle getRect(float zoom = 1f, int dx = 0, int dy = 0)
        {
            Image img = images == null || images.Length == 0 ? null : images[0];
            int w = img == null ? 0 : img.Width, h = img == null ? 0 : img.Height;
            return new Rectangle(dx + (int)(x * zoom), dy + (int)(y * zoom), (int)(w * zoom), (int)(h * zoom));
        }

        public void drawButton(Graphics g, int dx = 0, int dy = 0)
        {
            Image img = getImage();
            tempMove = false;
            if (!isVisible || img == null) return;
            g.DrawImage(img, x + dx, y + dy, img.Width, img.Height);
            if (IsSelect)
                using (Pen p = new Pen(Color.Red) { DashStyle = DashStyle.Dash })
                    g.DrawRectangle(p, x + dx, y + dy, img.Width - 1, img.Height - 1);
        }

        /// <summary>
        /// Hover test: isMove follows whether the mouse is over the button.
        /// </summary>
        public bool moveIn(MouseEventArgs e, float zoom = 1f, int dx = 0, int dy = 0)
        {
            isMove = isVisible && getRect(zoom, dx, dy).Contains(e.X, e.Y);
            return isMove;
        }

        public void moveOff()
        {
            isMove = false;
        }

        /// <summary>
        /// Click test: a hit selects the button.
        /// </summary>
        public bool Click(MouseEventArgs e, float zoom = 1f, int dx = 0, int dy = 0)
        {
            if (!isVisible || !getRect(zoom, dx, dy).Contains(e.X, e.Y)) return false;
            IsSelect = true;
            return true;
        }
    }
}
