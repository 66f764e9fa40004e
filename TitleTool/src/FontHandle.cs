/*
 * Static helpers that draw a string onto a caller's bitmap with one effect each: plain, flattened
 * projection, raised cameo, stacked plate, mirrored reflection, drop shadow, texture fill, shear,
 * vertical gradient, blurred shadow and outline. Each takes the bitmap, text and font plus
 * colours, a brush or an image, opens a Graphics on the bitmap and draws straight onto it, so the
 * result is added to whatever the bitmap already holds. Some methods centre the text by measuring
 * it and halving the spare space; others draw at fixed offsets. Nothing is returned, and the only
 * shared member is the blurAmount constant.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace TitleTool
{
    public static class FontHandle
    {
        /// <summary>
        /// ImageFromText redraws the bitmap onto itself at every offset from 0 to this value on
        /// each axis, which gives 36 copies.
        /// </summary>
        private const int blurAmount = 5;

        /// <summary>
        /// 无效果正常字体
        /// </summary>
        /// <param name="bmp"></param>
        /// <param name="text"></param>
        /// <param name="font"></param>
        /// <param name="fontColor"></param>
        public static void DrawNoneEffectText(Bitmap bmp, String text, Font font, Color fontColor) 
        {
            // The text is drawn at a fixed point 30 pixels down, the same point DrawProjectionText
            // uses.
            Graphics g = Graphics.FromImage(bmp);
            // 字体渲染设置
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.DrawString(text, font, new SolidBrush(fontColor), new PointF(0, 30));
        }
        /// <summary>
        /// 图像投影字体
        /// </summary>
        /// <param name="bmp"></param>
        /// <param name="text"></param>
        /// <param name="font"></param>
        /// <param name="fontColor"></param>
        /// <param name="projectionColor"></param>
        public static void DrawProjectionText(Bitmap bmp, String text, Font font, Color projectionColor, Color fontColor)
        {
            Graphics g = Graphics.FromImage(bmp);

            // 字体渲染设置
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            g.SmoothingMode = SmoothingMode.AntiAlias;

            // Scale and Translate are prepended by default, so points are shifted by (120,88) and
            // then halved vertically. Text at (0,30) therefore lands at (120,59) at half height.
            Matrix mat = new Matrix();
            mat.Shear( 0, 0);
            // 水平投影
            mat.Scale(1, 0.5F);
            mat.Translate(120, 88);
            g.Transform = mat;

            SolidBrush shadowBrush = new SolidBrush(projectionColor);
            // 绘制

            g.DrawString(text, font, shadowBrush, new PointF(0, 30)); 

            // 重设变换参数
            g.ResetTransform();
            // Once the transform is reset, the foreground copy is drawn full size at the original
            // point, above its flattened shadow.
            g.DrawString(text, font, new SolidBrush(fontColor), new PointF(0, 30));
        }

        /// <summary>
        /// 浮雕立体字体
        /// </summary>
        /// <param name="bmp"></param>
        /// <param name="text"></param>
        /// <param name="font"></param>
        /// <param name="backColor"></param>
        /// <param name="foreColor"></param>
        public static void DrawCameoText(Bitmap bmp, String text, Font font, Color backColor, Color foreColor)
        {
            // The back colour is drawn one pixel right and down, then the fore colour on top,
            // leaving a one-pixel rim on the lower right.
            Brush lightBrush = new SolidBrush(backColor);
            Brush darkBrush = new SolidBrush(foreColor);
            Graphics g = Graphics.FromImage(bmp);
            
            SizeF textSize = g.MeasureString(text, font);
            // Integer arithmetic happens before the float: width 201 with text 120 gives 81 / 2 =
            // 40.
            float shift_x = (bmp.Width - Convert.ToInt16(textSize.Width)) / 2;
            float shift_y = (bmp.Height - Convert.ToInt16(textSize.Height)) / 2;
            g.DrawString(text, font, lightBrush, shift_x + 1, shift_y + 1);
            g.DrawString(text, font, darkBrush, shift_x, shift_y);
        }

        /// <summary>
        /// 车牌字体
        /// </summary>
        /// <param name="bmp"></param>
        /// <param name="text"></param>
        /// <param name="font"></param>
        /// <param name="backColor"></param>
        /// <param name="foreColor"></param>
        public static void DrawPlateText(Bitmap bmp, String text, Font font, Color backColor, Color foreColor)
        {
            Graphics g = Graphics.FromImage(bmp);
          
            // Twenty back-colour copies step one pixel left and down each, building a slanted
            // block. The fore-colour copy at the start point covers the top of that block.
            int i = 0;
            Brush whiteBrush = new SolidBrush(backColor);
            Brush blueBrush = new SolidBrush(foreColor);
            SizeF textSize = g.MeasureString(text, font);
            // 起始点
            float shift_x = (bmp.Width - Convert.ToInt16(textSize.Width)) / 2;
            // Vertically the text sits at a third of the spare space, not half, which leaves room
            // for the block below.
            float shift_y = (bmp.Height - Convert.ToInt16(textSize.Height)) / 3;
            for (i = 0; i < Convert.ToInt16(20); i++)
            {
                g.DrawString(text, font, whiteBrush, shift_x - i, shift_y + i);
            }
            g.DrawString(text, font, blueBrush, shift_x, shift_y); 
        }
        /// <summary>
        /// 反转投射字体
        /// </summary>
        /// <param name="bmp"></param>
        /// <param name="text"></param>
        /// <param name="font"></param>
        /// <param name="backColor"></param>
        /// <param name="foreColor"></param>
        public static void DrawInvertedText(Bitmap bmp, String text, Font font, Color backColor, Color foreColor) 
        {
            // The origin is moved to the centred text position, and both copies are then drawn
            // relative to it.
            Graphics g = Graphics.FromImage(bmp);
            Brush whiteBrush = new SolidBrush(backColor);
            Brush blueBrush = new SolidBrush(foreColor);
            SizeF textSize = g.MeasureString(text, font);
            int shift_x = (bmp.Width - Convert.ToInt16(textSize.Width)) / 2;
            int shift_y = (bmp.Height - Convert.ToInt16(textSize.Height)) / 2;
            g.TranslateTransform(shift_x, shift_y);
            int ascent = font.FontFamily.GetCellAscent(font.Style);
            int lineSpace = font.FontFamily.GetLineSpacing(font.Style);
            int lineSpacePixel = Convert.ToInt16(font.GetHeight(g));
            // Converts the design-unit ascent to pixels: height 20 px, ascent 1600, spacing 2000
            // gives 16.
            int ascentPixel = lineSpacePixel * ascent / lineSpace;
            System.Drawing.Drawing2D.GraphicsState transState = g.Save();
            // After the flip, drawing at -ascentPixel puts the baseline at the origin. The
            // mirrored glyphs hang below it, while the upright copy drawn after Restore rises
            // above it.
            g.ScaleTransform(1, -1);
            g.DrawString(text, font, whiteBrush, 0, (-ascentPixel));

            g.Restore(transState);
            g.DrawString(text, font, blueBrush, 0, (-ascentPixel));
        }
        /// <summary>
        /// 投影字体
        /// </summary>
        /// <param name="bmp"></param>
        /// <param name="text"></param>
        /// <param name="font"></param>
        /// <param name="shadowColor"></param>
        /// <param name="foreColor"></param>
        public static void DrawShadowText(Bitmap bmp, string text, Font font, Color shadowColor, Color foreColor) 
        {
            // The shadow is drawn 4 pixels right and down, then the foreground at the origin
            // covers it.
            Graphics g = Graphics.FromImage(bmp);
            Brush bkBrush = new SolidBrush(shadowColor);
            Brush foreBrush = new SolidBrush(foreColor);
            SizeF textSize = g.MeasureString(text, font);

            g.DrawString(text, font, bkBrush, 4, 4);
            g.DrawString(text, font, foreBrush, 0, 0);
        }
        /// <summary>
        /// 艺术字
        /// </summary>
        /// <param name="bmp"></param>
        /// <param name="text"></param>
        /// <param name="font"></param>
        /// <param name="img"></param>
        public static void DrawLiberalArtsText(Bitmap bmp, string text, Font font, Image img) 
        {
            // The image is tiled through the glyph shapes; the brush is disposed once drawing
            // finishes.
            Graphics g = Graphics.FromImage(bmp);

            TextureBrush style = new TextureBrush(img);
            g.DrawString(text, font, style, new PointF(0, 0));
            style.Dispose();
        }
        /// <summary>
        /// 倾斜字体
        /// </summary>
        /// <param name="bmp"></param>
        /// <param name="text"></param>
        /// <param name="font"></param>
        /// <param name="backColor"></param>
        /// <param name="foreColor"></param>
        public static void DrawTiltText(Bitmap bmp, string text, Font font, Color backColor, Color foreColor) 
        {
            // Only the fore colour is drawn.
            Graphics g = Graphics.FromImage(bmp);
            Brush lightBrush = new SolidBrush(backColor);
            Brush darkBrush = new SolidBrush(foreColor);
            SizeF textSize = g.MeasureString(text, font);
            float shift_x = (bmp.Width - Convert.ToInt16(textSize.Width)) / 2;
            float shift_y = (bmp.Height - Convert.ToInt16(textSize.Height)) / 2;
            g.TranslateTransform(shift_x, shift_y);
            Matrix mat = g.Transform;
            float shear_x = 0.55f; 
            float shear_y = 0.1f; 
            // Shear is prepended after the centring move, so in local space x gains 0.55*y and y
            // gains 0.1*x. A glyph point at (0,20) shifts 11 right, and one at (100,0) shifts 10
            // down.
            mat.Shear(shear_x, shear_y);
            g.Transform = mat;
            g.DrawString(text, font, darkBrush, 0, 0);
        }
        /// <summary>
        /// 渐变字
        /// </summary>
        /// <param name="bmp"></param>
        /// <param name="text"></param>
        /// <param name="font"></param>
        /// <param name="gradientColor1"></param>
        /// <param name="gradientColor2"></param>
        public static void DrawGradientText(Bitmap bmp, string text, Font font, Color gradientColor1, Color gradientColor2) 
        {
            Graphics g = Graphics.FromImage(bmp);
            PointF gradientPoint = new PointF(0, 0);
            SizeF textSize = g.MeasureString(text, font);
            RectangleF gradientArea = new RectangleF(gradientPoint, textSize);
            // The gradient spans the measured text box from the origin, running from the first
            // colour at the top to the second at the bottom, and the text is drawn in that same
            // box.
            Brush gradientBrush = new LinearGradientBrush(gradientArea, gradientColor1,
                gradientColor2, LinearGradientMode.Vertical); // 设置样式
            g.DrawString(text, font, gradientBrush, 0, 0);

        }

        public static void ImageFromText(Bitmap bmp, string strText, Font fnt, Color clrFore, Color clrBack)
        {
            // Alpha 50 out of 255 keeps each shadow copy faint, so overlapping offsets build
            // density toward the shadow's centre.
            int intAlpha = 50;
            using (Graphics graph = Graphics.FromImage(bmp))
            using (SolidBrush sbrshBack = new SolidBrush(Color.FromArgb(intAlpha,
                clrBack.R, clrBack.G, clrBack.B)))
            using (SolidBrush sbrshFore = new SolidBrush(clrFore))
            {
                // The smoothing mode is to only really make the edges of the blurred
                // shadow look smooth.
                graph.SmoothingMode = SmoothingMode.HighQuality;
                graph.InterpolationMode = InterpolationMode.HighQualityBilinear;
                graph.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
                // Draw the background shadow. 
                graph.DrawString(strText, fnt, sbrshBack, 0, 0);
                // Both bounds are inclusive, so offsets 0 to 5 are used, and everything already on
                // the bitmap is smeared down and to the right, not only the shadow.
                for (int x = 0; x <= blurAmount; x++)
                {
                    for (int y = 0; y <= blurAmount; y++)
                    {
                        graph.DrawImageUnscaled(bmp, x, y);
                    }
                }
                // Draw the final text that will be sitting on top of the shadow.
                graph.DrawString(strText, fnt, sbrshFore, 2, 2);
            }

        }

        /// <summary>
        /// 描边
        /// </summary>
        /// <param name="text"></param>
        /// <param name="font"></param>
        /// <param name="foreBrush"></param>
        /// <param name="borderColor"></param>
        /// <param name="borderWidth"></param>
        public static void DrawStroke(Bitmap bmp, string text, Font font, Brush foreBrush, Color borderColor, float borderWidth)
        {
            Graphics g = Graphics.FromImage(bmp);
            // The path is laid out in a rectangle covering the whole bitmap, starting at its
            // top-left.
            RectangleF rect = new RectangleF(0, 0, bmp.Width, bmp.Height);
            Size size = TextRenderer.MeasureText(text, font);
            GraphicsPath path = new GraphicsPath();
            // The em size is the TextRenderer line height in pixels rather than font.Size; the
            // style enum is cast to the int the method expects.
            path.AddString(text, font.FontFamily, (int)font.Style, size.Height, rect, StringFormat.GenericDefault);
            g.SmoothingMode = SmoothingMode.HighQuality;
            // The pen is centred on the outline and the fill is drawn afterwards over the inner
            // half, so about half of borderWidth stays visible outside the glyphs, for example 2
            // pixels for a width of 4.
            g.DrawPath(new Pen(borderColor, borderWidth), path);
            g.FillPath(foreBrush, path);
            
            path.Dispose();
            g.Dispose();
        }

    }

}
