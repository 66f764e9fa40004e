/*
 * Provides two static toolkits for System.Drawing images. ImageHandle resizes and rotates:
 * MakeThumbnail scales to a longest side, MakeSmallImage stretches to a fixed box, and GetNewSize
 * and RotateImage work out the bounding box of a rotated rectangle, both passing it through the
 * private NewSize aspect fit. ImageColorHandle applies per-pixel colour and neighbourhood filters
 * that write into a clone or a new bitmap rather than into the input. ChangeAlpha shares one
 * static ImageAttributes between calls, and many of the methods return null instead of throwing
 * when something inside them fails.
 */
using System;
using System.Text;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

namespace TitleTool
{
    /// <summary>
    /// Stateless helpers: nothing is kept between calls, and each bitmap result is a new object
    /// except where MakeThumbnail hands back its input.
    /// </summary>
    public static class ImageHandle
    {
        /// <summary>
        /// /生成缩略图函数
        /// </summary>
        /// <param name="originalImage">原始图片</param>
        /// <param name="maxPx">长或宽的最大值</param>
        /// <returns>缩略图</returns>
        public static System.Drawing.Bitmap MakeThumbnail(System.Drawing.Image originalImage,  double maxPx)
        {
            int newHeight = 0;
            int newWidth = 0;

            int oldWidth = originalImage.Width;
            int oldHeight = originalImage.Height;
            // An image that already fits is returned as the same instance, not a copy, so
            // disposing the result disposes the original too; the cast throws InvalidCastException
            // for an Image that is not a Bitmap.
            if (Math.Max(oldWidth, oldHeight) <= maxPx)
            {
                return (System.Drawing.Bitmap)originalImage;
            }
            double scale = 1;
            // Both branches divide maxPx by the longer side, since for a square the width is that
            // side.
            if (oldWidth == oldHeight)
            {
                scale = maxPx / oldWidth;
            }
            else
            {
                scale = maxPx / Math.Max(oldWidth, oldHeight);
            }
            // The casts truncate: 1000x333 with maxPx 100 gives 100x33 (333 x 0.1 = 33.3), and a
            // side that truncates to 0, as with 1000x5, makes the Bitmap constructor throw.
            newHeight = (int)(oldHeight * scale);
            newWidth = (int)(oldWidth * scale);

            System.Drawing.Bitmap newImage = new System.Drawing.Bitmap(newWidth, newHeight);
            System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(newImage);

            // Quality settings must be set before DrawImage to take effect, and the canvas is
            // cleared to transparent so any edge the draw leaves uncovered stays clear.
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            g.Clear(Color.Transparent);
            // The whole source rectangle is mapped onto the whole new bitmap, so DrawImage itself
            // performs the scaling.
            g.DrawImage(originalImage, new Rectangle(0, 0, newWidth, newHeight),
                new Rectangle(0, 0, oldWidth, oldHeight), GraphicsUnit.Pixel);
            try
            {
                ImageFormat format = ImageFormat.Jpeg;
                 format = ImageFormat.Jpeg;
               
                 return newImage;
            }
            catch (System.Exception e)
            {
                throw e;
            }
            finally
            {
                // Only the Graphics is disposed here; the returned bitmap belongs to the caller.
                g.Dispose();
            }
        }
        /// <summary>
        /// Stretches the whole image to exactly maxWidth x maxHeight with no regard for aspect
        /// ratio: a 400x100 image in a 100x100 box is squeezed to a quarter of its width while its
        /// height stays 100. Any exception, such as a zero box size rejected by the Bitmap
        /// constructor, yields null.
        /// </summary>
        public static System.Drawing.Image MakeSmallImage(System.Drawing.Image originalImage, int maxHeight, int maxWidth)
        {
            try
            {
                ImageFormat format = originalImage.RawFormat;
                Bitmap graph = new Bitmap(maxWidth, maxHeight);
                Graphics g = Graphics.FromImage(graph);
                g.CompositingQuality = CompositingQuality.HighQuality;
                g.SmoothingMode = SmoothingMode.HighQuality;
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.DrawImage(originalImage, new Rectangle(0, 0, maxWidth, maxHeight), 0, 0, originalImage.Width, originalImage.Height, GraphicsUnit.Pixel);
                g.Dispose();
                // 以下代码为保存图片时，设置压缩质量      
                EncoderParameters encoderParams = new EncoderParameters();
                long[] quality = new long[1];
                quality[0] = 100;

                EncoderParameter encoderParam = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, quality);
                encoderParams.Param[0] = encoderParam;
                //获得包含有关内置图像编码解码器的信息的ImageCodecInfo 对象。      
                ImageCodecInfo[] arrayICI = ImageCodecInfo.GetImageEncoders();
                for (int i = 0; i < arrayICI.Length; i++)
                {
                    if (arrayICI[i].FormatDescription.Equals("JPEG"))
                    {
                        break;
                    }
                }
                return graph;
            }
            catch (Exception ex)
            {
                return null;
            }

        }

        /// <summary>
        /// Fits width x height inside maxWidth x maxHeight keeping the aspect ratio, and keeps a
        /// size that is already smaller on both sides. Example: 400x200 into 100x100 has ratio 2
        /// &gt; 1, so the width becomes 100 and the height 100 x 200 / 400 = 50.
        /// </summary>
        private static System.Drawing.Size NewSize(int maxWidth, int maxHeight, int width, int height)
        {
            double w = 0.0;
            double h = 0.0;
            double sw = Convert.ToDouble(width);
            double sh = Convert.ToDouble(height);
            double mw = Convert.ToDouble(maxWidth);
            double mh = Convert.ToDouble(maxHeight);

            // The test is strict: a side equal to its limit falls through to the ratio branches,
            // which for equal ratios take the height branch and give the same size back. Both
            // callers here pass the same values as limit and size, so they get their input back.
            if (sw < mw && sh < mh)
            {
                w = sw;
                h = sh;
            }
            else if ((sw / sh) > (mw / mh))
            {
                w = maxWidth;
                h = (w * sh) / sw;
            }
            else 
            {
                h = maxHeight;
                w = (h * sw) / sh;
            }
            // Convert.ToInt32 rounds to the nearest integer, sending halves to the even neighbour;
            // with width and height both 0 the ratio is NaN, w becomes NaN and this conversion
            // throws OverflowException.
            return new Size(Convert.ToInt32(w), Convert.ToInt32(h));
        }


        /// <summary>
        /// 根据角度获取新图片大小
        /// </summary>
        public static System.Drawing.Size GetNewSize(int Width, int Height, float angle)
        {
            // Returns the box that holds a Width x Height rectangle rotated by angle degrees:
            // width = |cos|·w + |sin|·h and height = |sin|·w + |cos|·h, each rounded up. Example:
            // 100x50 at 30 degrees gives 86.6 + 25 = 111.6, so 112, by 43.3 + 50 = 93.3, so 94.
            double w = Width;
            double h = Height;
            double radian = (angle * Math.PI) / 180;
            double alpha = radian;
            // Only negative angles are normalised; angles of 2π or more go to the else branch,
            // which still gives the right box because sin and cos repeat every 2π.
            while (alpha < 0)
                alpha += 2 * Math.PI;

            double alpha1;
            double alpha2;
            // The two branches name their terms differently but compute the same width and height
            // formulas, so the quadrant test does not change the result.
            if (alpha >= 0 && alpha < Math.PI / 2 || alpha >= Math.PI && alpha < 3.0 / 2 * Math.PI)
            {
                alpha1 = Math.Abs(Math.Cos(alpha)) * w;
                alpha2 = Math.Abs(Math.Sin(alpha)) * w;
                double hSr = Math.Abs(Math.Cos(alpha)) * h;
                double wSr = Math.Abs(Math.Sin(alpha)) * h;
                double ow = alpha1 + wSr;
                double oh = alpha2 + hSr;
                int owc = (int)Math.Ceiling(ow);
                int ohc = (int)Math.Ceiling(oh);
                // NewSize with the size as its own limit returns that size unchanged, so this is
                // the rounded-up box.
                return NewSize(owc, ohc, owc, ohc);
            }
            else
            {
                alpha1 = Math.Abs(Math.Sin(alpha)) * h;
                alpha2 = Math.Abs(Math.Cos(alpha)) * h;
                double hsr = Math.Abs(Math.Sin(alpha)) * w;
                double wSr = Math.Abs(Math.Cos(alpha)) * w;
                double ow = alpha1 + wSr;
                double oh = alpha2 + hsr;
                int owc = (int)Math.Ceiling(ow);
                int ohc = (int)Math.Ceiling(oh);
                return NewSize(owc, ohc, owc, ohc);
            }
        }
        /// <summary>
        /// 根据角度旋转图片
        /// </summary>
        public static System.Drawing.Bitmap RotateImage(System.Drawing.Image image, float angle,out System.Drawing.Size newSize)
        {
            // Draws the image rotated clockwise on screen by angle degrees onto a new canvas with
            // the same size GetNewSize gives, and reports that size through newSize.
            try
            {
                // The exception is thrown inside the try, so a null image also ends in the catch
                // below and yields null with a 0x0 size rather than an exception.
                if (image == null)
                    throw new ArgumentNullException("image");
                double w = image.Width;
                double h = image.Height;
                double radian = (angle * Math.PI) / 180;
                double alpha = radian;
                // Both loops bring alpha into [0, 2π), so -90 degrees becomes 3π/2 and 450 degrees
                // becomes π/2; the point selection below depends on the angle's quadrant.
                while (alpha < 0)
                    alpha += 2 * Math.PI;
                while (alpha >= 2 * Math.PI)
                    alpha -= 2 * Math.PI;

                double alpha1;
                double alpha2;
                double hSr;
                double wSr;
                int widthInParenthese;
                int heightInParenthese;
                if (alpha >= 0 && alpha < Math.PI / 2 || alpha >= Math.PI && alpha < 3.0 / 2 * Math.PI)
                {
                    alpha1 = Math.Abs(Math.Cos(alpha)) * w;
                    alpha2 = Math.Abs(Math.Sin(alpha)) * w;
                    hSr = Math.Abs(Math.Cos(alpha)) * h;
                    wSr = Math.Abs(Math.Sin(alpha)) * h;
                    double ow = alpha1 + wSr;
                    double oh = alpha2 + hSr;
                    int owc = (int)Math.Ceiling(ow);
                    int ohc = (int)Math.Ceiling(oh);
                    widthInParenthese = owc;
                    heightInParenthese = ohc;
                }
                else
                {
                    alpha1 = Math.Abs(Math.Sin(alpha)) * h;
                    alpha2 = Math.Abs(Math.Cos(alpha)) * h;
                    hSr = Math.Abs(Math.Sin(alpha)) * w;
                    wSr = Math.Abs(Math.Cos(alpha)) * w;
                    double ow = alpha1 + wSr;
                    double oh = alpha2 + hSr;
                    int owc = (int)Math.Ceiling(ow);
                    int ohc = (int)Math.Ceiling(oh);
                    widthInParenthese = owc;
                    heightInParenthese = ohc;
                }

                // A new Bitmap starts fully transparent, so the corners outside the rotated image
                // stay clear.
                Bitmap bmp = new Bitmap(widthInParenthese, heightInParenthese);

                // The three-point DrawImage maps the source's upper-left, upper-right and
                // lower-left corners onto these points and infers the fourth, so each quadrant
                // lists where those corners land on the canvas edges. Example: 100x50 at 30
                // degrees on a 112x94 canvas places them near (25, 0), (112, 50) and (0, 43), with
                // the int casts truncating.
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    Point[] points;
                    if (alpha >=0 && alpha < Math.PI / 2)
                    {
                        points = new Point[] { new Point((int)wSr, 0), new Point(widthInParenthese, (int)alpha2), new Point(0, (int)hSr) };
                    }
                    else if (alpha >= Math.PI / 2 && alpha < Math.PI)
                    {
                        points = new Point[] { new Point(widthInParenthese, (int)alpha2), new Point((int)alpha1, heightInParenthese), new Point((int)wSr, 0) };
                    }
                    else if (alpha >= Math.PI && alpha < 3.0 / 2 * Math.PI)
                    {
                        points = new Point[] { new Point((int)alpha1, heightInParenthese), new Point(0, (int)hSr), new Point(widthInParenthese, (int)alpha2) };
                    }
                    else
                    {
                        points= new Point[] { new Point(0, (int)hSr), new Point((int)wSr, 0), new Point((int)alpha1, heightInParenthese) };
                    }
                    g.DrawImage(image, points);
                }
                // Because limit and size are equal, newSize matches the canvas size.
                newSize = NewSize(widthInParenthese, heightInParenthese, widthInParenthese, heightInParenthese);

                return bmp;
            }
            catch (Exception ex)
            {
                // Callers get a 0x0 size together with the null bitmap and must check for it.
                newSize =new Size( 0,0);
                return null;
            }
        }
    }

    /// <summary>
    /// Most filters here read and write one pixel at a time with GetPixel and SetPixel on a clone
    /// of the input. Where an opacity argument is taken, several filters use it as a ceiling on
    /// each pixel's own alpha, and others assign it outright.
    /// </summary>
    public static class ImageColorHandle
    {
        /// <summary>
        ///图片是指定透明度
        /// </summary>
        /// <param name="image">图片</param>
        /// <param name="aValue">0-255</param>
        public static System.Drawing.Image ChangeAlpha(System.Drawing.Image image, int aValue)
        {
            // Multiplies each pixel's alpha by aValue / 255 through a colour matrix and leaves
            // red, green and blue as they are; aValue 128 turns alpha 255 into about 128 and alpha
            // 128 into about 64. At 255 the input itself is returned, not a copy.
            if (aValue == 255) return image;
            float alphaFormFloat = (float)aValue / (float)(255);
            float[][] point = { new float[] { 1, 0, 0, 0, 0 }, // red
                 new float[] { 0, 1, 0, 0, 0 }, // green
                 new float[] { 0, 0, 1, 0, 0 }, // blue
                 new float[] { 0, 0, 0, alphaFormFloat, 0 }, // alpha
                 new float[] { 0, 0, 0, 0, 1 }};
            ColorMatrix colorMatrix = new ColorMatrix(point);
            // imgAttributes is a single static instance, and each call replaces its matrix just
            // before drawing, so the matrix in use is the one set by the latest call.
            imgAttributes.SetColorMatrix(colorMatrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
            Bitmap bitmap = new Bitmap(image.Width, image.Height);
            Graphics g = Graphics.FromImage(bitmap);
            g.DrawImage(image, new Rectangle(0, 0, image.Width, image.Height), 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, imgAttributes);
            return (Image)bitmap.Clone();
        }
        /// <summary>
        /// Shared by every ChangeAlpha call and created once by the static initialiser.
        /// </summary>
        private static ImageAttributes imgAttributes = new ImageAttributes();

        #region 设置亮度
        /// <summary>
        /// 设置亮度
        /// </summary>
        /// <param name="brightness">-255 到 255</param>
        public static System.Drawing.Image SetBrightness(System.Drawing.Bitmap image, int brightness)
        {
            // Adds brightness, first clamped to [-255, 255], to each channel; sums above 255
            // become 255, sums below zero become 1, and an exact zero stays 0. Example: brightness
            // 60 turns (200, 100, 0) into (255, 160, 60), and -60 turns it into (140, 40, 1).
            System.Drawing.Bitmap newBitmap = (Bitmap)image.Clone();
            if (brightness < -255)
                brightness = -255;
            if (brightness > 255)
                brightness = 255;

            Color c; //原图颜色
            for (int i = 0; i < newBitmap.Width; i++)
            {
                for (int j = 0; j < newBitmap.Height; j++)
                {
                    c = newBitmap.GetPixel(i, j);
                    int R = c.R + brightness;
                    int G = c.G + brightness;
                    int B = c.B + brightness;
                    if (R < 0)
                        R = 1;
                    if (R > 255)
                        R = 255;

                    if (G < 0)
                        G = 1;
                    if (G > 255)
                        G = 255;

                    if (B < 0)
                        B = 1;
                    if (B > 255)
                        B = 255;
                    // Every pixel is written with its original alpha.
                    newBitmap.SetPixel(i, j, Color.FromArgb(c.A, (byte)R, (byte)G, (byte)B));
                }
            }
            return newBitmap;
        }
        #endregion

         /// 设置图片对比度
        /// <param name="contrast">-100 到 100</param>
        public static System.Drawing.Bitmap SetContrast(System.Drawing.Image image, double contrast)
        {
            // Moves each channel away from mid-grey 0.5 by the factor ((100 + contrast) / 100)
            // squared after clamping contrast to [-100, 100]: 0 gives factor 1, 50 gives 2.25, and
            // -100 gives 0, which sets every channel to 127.5, cut to 127. Example at 50: R 100
            // gives ((100 / 255 - 0.5) x 2.25 + 0.5) x 255 = 65.6, cut by the byte cast to 65,
            // while R 200 goes past 255 and is clamped.
            try
            {
                System.Drawing.Bitmap imgProcessed = (Bitmap)image.Clone();
                if (contrast < -100)
                    contrast = -100;
                if (contrast > 100)
                    contrast = 100;
                contrast = (100.0 + contrast) / 100.0;
                contrast *= contrast;
                Color c;
                for (int i = 0; i < imgProcessed.Width; i++)
                {
                    for (int j = 0; j < imgProcessed.Height; j++)
                    {
                        c = imgProcessed.GetPixel(i, j);
                        double pR = c.R / 255.0;
                        pR -= 0.5;
                        pR *= contrast;
                        pR += 0.5;
                        pR *= 255;
                        if (pR < 0) pR = 0;
                        if (pR > 255) pR = 255;

                        double pG = c.G / 255.0;
                        pG -= 0.5;
                        pG *= contrast;
                        pG += 0.5;
                        pG *= 255;
                        if (pG < 0) pG = 0;
                        if (pG > 255) pG = 255;

                        double pB = c.B / 255.0;
                        pB -= 0.5;
                        pB *= contrast;
                        pB += 0.5;
                        pB *= 255.0;
                        if (pB < 0) pB = 0;
                        if (pB > 255) pB = 255;
                        // As in SetBrightness, every pixel keeps its original alpha.
                        imgProcessed.SetPixel(i, j, Color.FromArgb(c.A, (byte)pR, (byte)pG, (byte)pB));
                    }
                }
                return imgProcessed;
            }
            catch
            {
                return null;
            }
        }


        #region 黑白特效
        /// <summary>
        /// 黑白特效
        /// </summary>
        /// <param name="img">图片</param>
        /// <param name="opacity">透明显示</param>
        public static System.Drawing.Bitmap SetDarkWhite(System.Drawing.Image img, int opacity = 255)
        {
            try
            {
                // Replaces each pixel with a grey made of 0.7 red + 0.2 green + 0.1 blue, each
                // term truncated before the sum; (200, 100, 50) gives 140 + 20 + 5 = 165. The
                // terms top out at 178 + 51 + 25 = 254, so the grey always fits FromArgb's range.
                Bitmap newImg = (Bitmap)img.Clone();
                int height = img.Height;
                int width = img.Width;
                for (int x = 0; x < width; x++)
                {
                    for (int y = 0; y < height; y++)
                    {
                        Color pixel = newImg.GetPixel(x, y);
                        var tempValue = 0;
                        var avg = 0;
                        var r = pixel.R;
                        var g = pixel.G;
                        var b = pixel.B;

                        // type is fixed at 2, so the weighted sum is the grey that gets used.
                        int type = 2;
                        switch (type)
                        {
                            case 0:
                                avg = (r + g + b) / 3;

                                break;
                            case 1:
                                avg = r > g ? r : g;
                                avg = avg > b ? avg : b;
                                break;
                            case 2:
                                avg = (int)(0.7 * r) + (int)(0.2 * g) + (int)(0.1 * b);
                                break;
                            default:
                                break;
                        }
                        // Alpha becomes the smaller of opacity and the pixel's own, so the default
                        // 255 keeps each pixel's alpha.
                        if (opacity < pixel.A)
                            tempValue = opacity;
                        else
                            tempValue = pixel.A;

                        newImg.SetPixel(x, y, Color.FromArgb(tempValue, avg, avg, avg));
                    }
                }
                return newImg;
            }
            catch (Exception ex)
            {
                return null;
            }


        }
        #endregion

        #region 底片
        /// <summary>
        /// 底片
        /// </summary>
        /// <param name="opacity">透明显示</param>
        public static System.Drawing.Bitmap SetNegative(System.Drawing.Image img, int opacity = 255)
        {
            // A null image gives null; otherwise each channel becomes 255 minus itself, so (30,
            // 200, 255) turns into (225, 55, 0), with alpha capped at opacity. There is no try
            // here, so other exceptions reach the caller.
            if (img == null) return null;
            Bitmap newImg = (Bitmap)img.Clone();
            int tValue = 0;
            Color pixel;
            for (int x = 0; x < newImg.Width; x++)
            {
                for (int y = 0; y < newImg.Height; y++)
                {
                    pixel = newImg.GetPixel(x, y);
                    // Every pixel is inverted.
                    {
                        if (pixel.A < opacity)
                            tValue = pixel.A;
                        else
                            tValue = opacity;
                        newImg.SetPixel(x, y, Color.FromArgb(tValue, 255 - pixel.R, 255 - pixel.G, 255 - pixel.B));
                    }
                }
            }
            return newImg;
        }
        #endregion

        #region 浮雕
        /// <summary>
        /// 浮雕
        /// </summary>
        public static System.Drawing.Bitmap SetCameo(System.Drawing.Image img, int opacity = 255)
        {
            try
            {
                // Embosses by comparing each pixel with its lower-right neighbour: each channel
                // becomes |own - neighbour + 128|, clamped to 255. R 100 against 60 gives 168, 60
                // against 100 gives 88, and flat areas come out as mid-grey 128.
                int tValue = opacity;
                Bitmap newImg = (Bitmap)img.Clone();
                Color pixel, pixelNext;
                int width = newImg.Width;
                int height = newImg.Height;
                // The loops stop one short of the last column and row because the neighbour sits
                // at (x + 1, y + 1), so those pixels keep their values. Columns go left to right,
                // so each neighbour read has not yet been rewritten.
                for (int x = 0; x < width - 1; x++)
                {
                    for (int y = 0; y < height - 1; y++)
                    {
                        int r = 0, g = 0, b = 0, alpha = 0;
                        pixel = newImg.GetPixel(x, y);
                        pixelNext = newImg.GetPixel(x + 1, y + 1);
                        r = Math.Abs(pixel.R - pixelNext.R + 128);
                        g = Math.Abs(pixel.G - pixelNext.G + 128);
                        b = Math.Abs(pixel.B - pixelNext.B + 128);
                        alpha = pixel.A;
                        // opacity is reused as the output alpha: fully transparent pixels stay at
                        // 0, and every other pixel gets the value that was passed in, saved in
                        // tValue.
                        if (alpha == 0) opacity = alpha; else opacity = tValue;
                        if (r > 255)
                            r = 255;
                        if (r < 0)
                            r = 0;
                        if (g > 255)
                            g = 255;
                        if (g < 0)
                            g = 0;
                        if (b > 255)
                            b = 255;
                        if (b < 0)
                            b = 0;
                        newImg.SetPixel(x, y, Color.FromArgb(opacity, r, g, b));
                    }
                }
                return newImg;
            }
            catch (Exception ex)
            {

                return null;
            }
        }
        #endregion

        #region 柔化
        /// <summary>
        /// 柔化
        /// </summary>
        public static System.Drawing.Bitmap SetSoften(System.Drawing.Image img, int opacity = 255)
        {
            try
            {
                // Blurs with the 3x3 kernel 1-2-1 / 2-4-2 / 1-2-1, whose weights total 16, so a
                // flat area with R 100 stays 100 (1600 / 16). The value centred on (x, y) is
                // written to (x - 1, y - 1). With columns left to right and rows top to bottom, no
                // pixel is rewritten before the last read that uses it, and the last two columns
                // and rows keep their original colours.
                int height = img.Height;
                int width = img.Width;
                Bitmap newImg = (Bitmap)img.Clone();
                Color pixel;
                int[] weights = new int[] { 1, 2, 1, 2, 4, 2, 1, 2, 1 };
                for (int x = 1; x < width - 1; x++)
                {
                    for (int y = 1; y < height - 1; y++)
                    {
                        int r = 0, g = 0, b = 0, n = 0;
                        for (int i = -1; i <= 1; i++)
                        {
                            for (int j = -1; j <= 1; j++)
                            {
                                pixel = newImg.GetPixel(x + j, y + i);
                                r = r + pixel.R * weights[n];
                                g = g + pixel.G * weights[n];
                                b = b + pixel.B * weights[n];
                                n++;
                            }
                        }
                        r /= 16;
                        g /= 16;
                        b /= 16;
                        r = r > 255 ? 255 : r;
                        r = r < 0 ? 0 : r;
                        g = g > 255 ? 255 : g;
                        g = g < 0 ? 0 : g;
                        b = b > 255 ? 255 : b;
                        b = b < 0 ? 0 : b;
                        // Each written pixel gets opacity as its alpha, whatever its own alpha
                        // was.
                        newImg.SetPixel(x - 1, y - 1, Color.FromArgb(opacity, r, g, b));
                    }
                }
                return newImg;
            }
            catch (Exception ex)
            {
                return null;
            }
        }
        #endregion

        #region 锐化
        /// <summary>
        /// 锐化
        /// </summary>
        public static System.Drawing.Bitmap SetSharpen(System.Drawing.Image img, int opacity = 255)
        {
            try
            {
                // Sharpens with 9 at the centre and -1 around it, weights totalling 1: a flat area
                // with R 100 stays 100 (900 - 800), while a centre of 150 among neighbours of 100
                // gives 1350 - 800 = 550, clamped to 255. Results are written one pixel up and
                // left, as in SetSoften.
                int height = img.Height;
                int width = img.Width;
                Bitmap newImg = (Bitmap)img.Clone();
                Color pixel, tempPixel;
                int[] weights = new int[] { -1, -1, -1, -1, 9, -1, -1, -1, -1 };
                for (int x = 1; x < width - 1; x++)
                {
                    for (int y = 1; y < height - 1; y++)
                    {
                        int r = 0, g = 0, b = 0, n = 0, alpha = 0;
                        for (int i = -1; i <= 1; i++)
                        {
                            for (int j = -1; j <= 1; j++)
                            {
                                tempPixel = newImg.GetPixel(x + j, y + i);
                                r = r + tempPixel.R * weights[n];
                                g = g + tempPixel.G * weights[n];
                                b = b + tempPixel.B * weights[n];
                                n++;
                                // alpha is reassigned on every one of the nine reads, so the value
                                // kept comes from the last one, the lower-right neighbour (x + 1,
                                // y + 1), capped at opacity.
                                if (tempPixel.A < opacity)
                                    alpha = tempPixel.A;
                                else
                                    alpha = opacity;
                            }
                        }
                        r = r > 255 ? 255 : r;
                        r = r < 0 ? 0 : r;
                        g = g > 255 ? 255 : g;
                        g = g < 0 ? 0 : g;
                        b = b > 255 ? 255 : b;
                        b = b < 0 ? 0 : b;
                        newImg.SetPixel(x - 1, y - 1, Color.FromArgb(alpha, r, g, b));
                    }
                }
                return newImg;
            }
            catch
            {
                return null;
            }

        }
        #endregion

        #region 日光照射
        /// <summary>
        /// 日光照射
        /// </summary>
        public static System.Drawing.Bitmap SetSun(System.Drawing.Image img, int opacity = 255)
        {
            try
            {
                // Brightens a disc centred on the image, with a radius of half the shorter side,
                // by adding 70 x (1 - distance / radius), truncated, to each channel. Example on
                // 200x100: the radius is 50, the pixel at (100, 50) gains 70, one 25 pixels away
                // gains 35, and pixels 50 or more away are unchanged.
                Bitmap newImg = (Bitmap)img.Clone();
                int width = newImg.Width;
                int height = newImg.Height;
                int halfX = width / 2;
                int halfY = height / 2;
                Point pivot = new Point(width / 2, height / 2);
                var minWidth = Math.Min(width / 2, height / 2);
                Color pixel;
                // The loops skip column 0 and row 0, which lie at least a radius from the centre
                // and so are never inside the disc anyway. Each pixel depends only on itself, so
                // the reverse order does not change the result.
                for (int x = width - 1; x >= 1; x--)
                {
                    for (int y = height - 1; y >= 1; y--)
                    {
                        float distence = (float)Math.Sqrt(Math.Pow(x - pivot.X, 2) + Math.Pow(y - pivot.Y, 2));
                        if (distence < minWidth)
                        {
                            pixel = newImg.GetPixel(x, y);
                            float factor = 70 * (1.0f - distence / minWidth);
                            int R = pixel.R + (int)factor;
                            R = Math.Max(0, Math.Min(R, 255));
                            int G = pixel.G + (int)factor;
                            G = Math.Max(0, Math.Min(G, 255));
                            int B = pixel.B + (int)factor;
                            B = Math.Max(0, Math.Min(B, 255));
                            int alpha;
                            // Alpha is capped at opacity only inside the disc; pixels outside keep
                            // their own.
                            if (opacity > pixel.A)
                                alpha = pixel.A;
                            else
                                alpha = opacity;
                            Color newColor = Color.FromArgb(alpha, R, G, B);
                            newImg.SetPixel(x, y, newColor);
                        }
                    }
                }
                return newImg;
            }
            catch
            {
                return null;
            }
        }
        #endregion

        #region 镜像
        /// <summary>
        /// 镜像
        /// </summary>
        public static System.Drawing.Bitmap SetFlip(System.Drawing.Image img,int opacity=255)
        {
            try
            {
                // Caps each pixel's alpha at opacity, then mirrors the whole bitmap left to right
                // with RotateFlip. The alpha change does not depend on position, so doing it
                // before the flip gives the same result as after.
                Color pixel;
                Bitmap newImg = (Bitmap)img.Clone();
                for (int x = 0; x < newImg.Width; x++)
                {
                    for (int y = 0; y < newImg.Height; y++)
                    {
                        pixel = newImg.GetPixel(x, y);
                        int r = pixel.R;
                        int g = pixel.G;
                        int b = pixel.B;
                        int alpha = 0;
                        if (opacity > pixel.A)
                            alpha = pixel.A;
                        else
                            alpha = opacity;
                        Color newColor = Color.FromArgb(alpha, r, g, b);
                        newImg.SetPixel(x, y, newColor);
                    }
                }
                newImg.RotateFlip(RotateFlipType.RotateNoneFlipX);
                return newImg;
            }
            catch (System.Exception)
            {
                return null;
            }
        }
        #endregion

        #region 雾化
        /// <summary>
        /// 雾化
        /// </summary>
        public static System.Drawing.Bitmap SetAtomize(System.Drawing.Image img,int opacity=255)
        {
            try
            {
                // Scatters pixels: each takes the colour of the pixel k steps right and k steps
                // down, where k = random % 19 is between 0 and 18 and is the same on both axes,
                // clamped to the last column and row. Its alpha is replaced by opacity.
                Bitmap newImg = (Bitmap)img.Clone();
                int width = newImg.Width;
                int height = newImg.Height;
                // A new Random is created on each call, so repeated calls give different scatters.
                Random tempRandom = new Random();
                // The last column and row are not rewritten. Sources lie to the right of the
                // current column or are the pixel itself, so each colour copied is still the
                // original one.
                for (int x = 0; x < width - 1; x++)
                {
                    for (int y = 0; y < height - 1; y++)
                    {
                        int randomValue = tempRandom.Next(123456);
                        int xx = x + randomValue % 19;
                        int yy = y + randomValue % 19;
                        if (xx >= width)
                            xx = width - 1;
                        if (yy >= height)
                            yy = height - 1;
                        Color newSetColor = Color.FromArgb(opacity, newImg.GetPixel(xx, yy));
                        newImg.SetPixel(x, y, newSetColor);
                    }
                }
                return newImg;
            }
            catch
            {
                return null;
            }
        }
        #endregion

    }
}
