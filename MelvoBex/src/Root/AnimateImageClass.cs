using System.Drawing;
using System.Drawing.Imaging;

namespace MelvoBex.Root
{
    /// <summary>
    /// An animated image (GIF) and the number of its frames.
    /// </summary>
    public class AnimateImageClass
    {
        public Image Image;
        public int mFrameCount;

        public AnimateImageClass(Image img)
        {
            Image = img;
            mFrameCount = img.GetFrameCount(new FrameDimension(img.FrameDimensionsList[0]));
        }
    }
}
