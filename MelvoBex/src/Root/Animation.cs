/*
 * Plays a frame sequence by drawing the current image at (X, Y) at its own size; callers alternate
 * draw and next, and every method returns this for chaining.
 */
using System.Drawing;

namespace MelvoBex.Root
{
    class Animation
    {
        public int X { get { return x; } set { x = value; } }
        public int Y { get { return y; } set { y = value; } }
        private Image[] animation;
        private int pos, x, y;
        public Animation(Image[] images)
        {
            animation = images;
        }
        public Animation setImages(Image[] images)
        {
            animation = images;
            // The position resets because the new array may be shorter than the old one.
            pos = 0;
            return this;
        }
        public Animation delImages()
        {
            // The position is kept, so draw and next do nothing until setImages is called.
            animation = null;
            return this;
        }
        public Animation draw(Graphics g)
        {
            if (animation == null || animation[pos] == null) return this;
            g.DrawImage(animation[pos], x, y, animation[pos].Width, animation[pos].Height);
            return this;
        }
        public Animation next()
        {
            if (animation != null)
            {
                pos++;
                // The position wraps around: with 3 frames it goes 0, 1, 2, 0.
                pos %= animation.Length;
            }
            return this;
        }
    }
}
