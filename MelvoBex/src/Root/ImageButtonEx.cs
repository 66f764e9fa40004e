/*
 * Models a button that isn't a control but is painted by its owner: it keeps a rectangle, a normal
 * and a hover image, and optional centred text. The owner forwards mouse moves to MoveUpdate,
 * which swaps the image when the pointer crosses the rectangle and raises OnStyleChange. The owner
 * then repaints by calling DrawSelf with its Graphics. The Set methods return the same instance so
 * their calls can be chained.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using ControlExample;

namespace MelvoBex.Root
{
    public class ImageButtonEx
    {
        public event EventHandler OnStyleChange;
        /// <summary>
        /// This is true while the last position passed to MoveUpdate was inside rect.
        /// </summary>
        public bool MoveIn = false;

        private Image NoneImage;
        private Image MoveImage;
        private Image MainImage;
        private object tag;
        public object Tag
        {
            get { return tag; }
            set { tag = value; }
        }
        private Rectangle rect = new Rectangle();
        private int mouse_x = 0;
        private int mouse_y = 0;

        public ImageButtonEx()
        {
        }

        public ImageButtonEx(String text, Font font, Color font_color, Graphics g) : this()
        {
            Text = text;
            Font = font;

            FontColor = font_color;

            // The size comes from the measured text; the position stays 0,0 until SetXY, SetRect
            // or Rect sets it.
            rect.Size = ImageClass.getTextSize(g,Text,Font);
        }
        public ImageButtonEx(Image none, Image move)
            : this()
        {
            NoneImage = none;
            MoveImage = move;
            MainImage = NoneImage;
            if (autoRect)
            {
                rect.Size = MainImage==null?new Size():MainImage.Size;
            }

        }
        /// <summary>
        /// Unlike the text-only overload, this leaves rect empty, so a size must come from SetRect,
        /// SetWH or Rect.
        /// </summary>
        public ImageButtonEx(String text, Font font, Image none, Image move, Color font_color, Graphics g)
            : this()
        {
            // The Graphics is not stored.
            Text = text;
            Font = font;
            NoneImage = none;
            MoveImage = move;
            MainImage = NoneImage;
            FontColor = font_color;
        }
        public ImageButtonEx SetText(String text, Font font,Color color)
        {
            Text = text;
            Font = font;
            FontColor = color;
            return this;
        }

        public ImageButtonEx SetImage(Image none, Image move)
        {
            NoneImage = none;
            MoveImage = move;
            MainImage = NoneImage;
            if (autoRect)
            {
                rect.Size = MainImage==null?new Size():MainImage.Size;
            }
            return this;
        }

        /// <summary>
        /// While AutoRect is on, SetRect and SetWH leave rect alone, so the image size taken in
        /// SetImage stays; SetXY and the Rect property still change it.
        /// </summary>
        public ImageButtonEx SetRect(Rectangle rect)
        {
            if (autoRect)
            {
                return this;
            }
            this.rect = rect;
            return this;
        }
        public ImageButtonEx SetXY(int x, int y)
        {
            rect.X = x;
            rect.Y = y;
            return this;
        }
        public ImageButtonEx SetWH(int width, int height)
        {
            if (autoRect) return this;
            rect.Width = width;
            rect.Height = height;
            return this;
        }

        public void DrawSelf(Graphics g)
        {
            if (MainImage != null)
            {
                g.DrawImage(MainImage,rect);
            }

            Size s = new Size();
            if (Text != "")
            {
                s = ImageClass.getTextSize(g,Text,Font);
            }
            // Text is centred with integer division: a 100-wide rect at X 10 with 40-wide text
            // puts the text at X 40. When Text is "", the measured size stays 0 and the string is
            // placed at the rect's centre.
            g.DrawString(Text,Font,new SolidBrush(FontColor), 
                                         new PointF(rect.X+(rect.Width-s.Width)/2,rect.Y+(rect.Height-s.Height)/2));
        }

        public void MoveUpdate(MouseEventArgs e)
        {
            mouse_x = e.X;
            mouse_y = e.Y;

            // State changes only when the pointer crosses the rect edge, so OnStyleChange fires
            // once per entry or exit rather than on every move, and it passes null event args.
            if (MoveIn != ViewportBitmap.IsInThis(mouse_x, mouse_y, rect))
            {
                MoveIn = ViewportBitmap.IsInThis(mouse_x, mouse_y, rect);

                MainImage = MoveIn ? MoveImage : NoneImage;
                
                if (OnStyleChange != null)
                    OnStyleChange(this, null);
            }
        }
        private String text;
        public String Text
        {
            get { return text; }
            set { text = value; }
        }
        private Font font;
        public Font Font
        {
            get { return font; }
            set { font = value; }
        }
        private bool autoRect = false;
        public bool AutoRect
        {
            get { return autoRect; }
            set { autoRect = value; }
        }
        public Rectangle Rect { get { return rect; } set { rect = value; } }
        /// <summary>
        /// This stays the default Color, whose alpha is 0, unless a constructor that takes a colour
        /// or SetText sets it.
        /// </summary>
        private Color FontColor;
    }
}
