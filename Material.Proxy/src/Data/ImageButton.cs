/*
 * Draws a button straight onto another control's Graphics. moveIn sets isMove from the mouse
 * position, and drawButton then picks the hover image from isMove, so calling moveIn before a
 * redraw makes the hover state show.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Material.Data
{
    /// <summary>
    /// 画在控件上的图片按钮（不是控件）：images[0] 常态，images[1] 鼠标移入。
    /// </summary>
    public class ImageButton
    {
        private Image[] _images;
        private int _x;
        private int _y;

        public bool isVisible;
        public bool isMove;

        public ImageButton(Image[] imgs, int x, int y, bool visible, bool move)
        {
            _images = imgs;
            _x = x;
            _y = y;
            isVisible = visible;
            isMove = move;
        }

        public void setXY(int x, int y)
        {
            _x = x;
            _y = y;
        }

        public Rectangle getRect(float scale, int offset)
        {
            // Size comes from images[0] only, so the hover image is hit-tested as if it had the
            // same size.
            Image img = _images[0];
            // Position and size are scaled, and offset is added to both x and y after scaling. For
            // example, x 10, y 20, scale 1.5, offset 4 and a 40x30 image give (19, 34, 60, 45).
            return new Rectangle((int)(_x * scale) + offset, (int)(_y * scale) + offset, (int)(img.Width * scale), (int)(img.Height * scale));
        }

        public void drawButton(Graphics g)
        {
            drawButton(g, 0, 0);
        }

        public void drawButton(Graphics g, int offsetX, int offsetY)
        {
            if (!isVisible) return;
            // A single-image button keeps images[0] while hovered.
            Image img = isMove && _images.Length > 1 ? _images[1] : _images[0];
            // Drawing uses the unscaled position and size, unlike getRect.
            g.DrawImage(img, _x + offsetX, _y + offsetY, img.Width, img.Height);
        }

        public bool moveIn(MouseEventArgs e)
        {
            return moveIn(e, 1, 0, 0);
        }

        /// <summary>
        /// Whether the pointer is over the button (visible or not); the button shows its hover image while it is.
        /// </summary>
        public bool moveIn(MouseEventArgs e, float scale, int offsetX, int offsetY)
        {
            // Separate x and y offsets are applied after scaling, and isVisible is not checked.
            Rectangle rect = getRect(scale, 0);
            rect.Offset(offsetX, offsetY);
            isMove = rect.Contains(e.X, e.Y);
            return isMove;
        }

        public void moveOff()
        {
            isMove = false;
        }
    }
}
