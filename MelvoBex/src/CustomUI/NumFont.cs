/*
 * Draws integers with a strip image from the Other folder, treated as ten equal-width glyphs;
 * DrawNum places one glyph per digit, left to right.
 */
using System.Drawing;
using System;
using System.Windows.Forms;
using MelvoBex.Root;

namespace MelvoBex.CustomUI
{
    public class NumFont
    {
        public Bitmap bitmap;
        public NumFont(string path)
        {
            bitmap = (Bitmap)ImageClass.SpeedLoadImage("Other", path);//数值图片
        }
        Rectangle GetIndex(int num)
        {
            // Example: a 200-pixel-wide strip gives 20-pixel glyphs, so digit 7 is taken from x =
            // 140.
            return new Rectangle(num * bitmap.Width / 10, 0, bitmap.Width / 10, bitmap.Height);
        }
        public void DrawNum(Graphics g,int x,int y, int num)
        {
            int tempx = x;
            string numstr = num + "";
            // Example: 305 draws glyphs 3, 0 and 5 at x, x+20 and x+40.
            for (int i = 0; i < numstr.Length; i++)
            {
                int index = Convert.ToInt32(numstr.Substring(i, 1));
                g.DrawImage(bitmap, new Rectangle(tempx, y, bitmap.Width /10,bitmap.Height), GetIndex(index), GraphicsUnit.Pixel);
                tempx += bitmap.Width / 10;
            }

        }

    }
}
