using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using TitleTool.Model;

namespace TitleTool
{
    /// <summary>
    /// 文字图层：按字体和文字特效把文字画成图像。每改一项都重画，图层大小随之改变。
    /// </summary>
    public class TextImageEx : ImageViewEx
    {
        #region 属性
        private string text;
        private Font textFont;
        private Color foreBrush = Color.Black;
        private Color gradientColor1;
        private Color gradientColor2;
        private bool isGradientEffect;
        private bool isLiberalArts;
        private Image liberalArtsImage;
        private bool isOutLight;
        private Color outLightColor;
        private int outLightLength;
        private bool isStrokeEffect;
        private Color strokeColor;
        private int strokeWidth;
        private bool isShadow;
        private Color shadowColor;

        /// <summary>
        /// 文字
        /// </summary>
        public string Text { get { return text; } set { text = value; DrawText(); } }
        /// <summary>
        /// 字体，字号按像素画
        /// </summary>
        public Font TextFont { get { return textFont; } set { textFont = value; DrawText(); } }
        /// <summary>
        /// 颜色
        /// </summary>
        public Color ForeBrush { get { return foreBrush; } set { foreBrush = value; DrawText(); } }
        /// <summary>
        /// 渐变字
        /// </summary>
        public bool IsGradientEffect { get { return isGradientEffect; } set { isGradientEffect = value; DrawText(); } }
        public Color GradientColor1 { get { return gradientColor1; } set { gradientColor1 = value; DrawText(); } }
        public Color GradientColor2 { get { return gradientColor2; } set { gradientColor2 = value; DrawText(); } }
        /// <summary>
        /// 图片艺术字
        /// </summary>
        public bool IsLiberalArts { get { return isLiberalArts; } set { isLiberalArts = value; DrawText(); } }
        public Image LiberalArtsImage { get { return liberalArtsImage; } set { liberalArtsImage = value; DrawText(); } }
        /// <summary>
        /// 外发光
        /// </summary>
        public bool IsOutLight { get { return isOutLight; } set { isOutLight = value; DrawText(); } }
        public Color OutLightColor { get { return outLightColor; } set { outLightColor = value; DrawText(); } }
        public int OutLightLength { get { return outLightLength; } set { outLightLength = value; DrawText(); } }
        /// <summary>
        /// 描边
        /// </summary>
        public bool IsStrokeEffect { get { return isStrokeEffect; } set { isStrokeEffect = value; DrawText(); } }
        public Color StrokeColor { get { return strokeColor; } set { strokeColor = value; DrawText(); } }
        public int StrokeWidth { get { return strokeWidth; } set { strokeWidth = value; DrawText(); } }
        /// <summary>
        /// 投影
        /// </summary>
        public bool IsShadow { get { return isShadow; } set { isShadow = value; DrawText(); } }
        public Color ShadowColor { get { return shadowColor; } set { shadowColor = value; DrawText(); } }
        #endregion

        public TextImageEx(string text, PictureBoxEx parent, bool isFloat)
            : base(1, 1, parent, isFloat)
        {
            this.text = text;
        }

        /// <summary>
        /// 取回保存的图片艺术字
        /// </summary>
        public void SetLiberalArtsImage(TextImageView view)
        {
            LiberalArtsImage = view.LiberalArtsImage;
        }

        /// <summary>
        /// Draws the text as a path at the font's size in pixels, so a 120 font gives a character 120 pixels wide,
        /// as the form's layout of one character per font size expects. Shadow, glow and stroke reach past the
        /// glyphs, so the image keeps that much room on every side; the fill is the image, the gradient or the
        /// colour, in that order.
        /// </summary>
        private void DrawText()
        {
            if (string.IsNullOrEmpty(text) || textFont == null)
                return;
            int glow = isOutLight ? Math.Max(outLightLength, 1) : 0;
            int pad = glow + (isStrokeEffect ? strokeWidth : 0) + (isShadow ? 4 : 0);
            Size size;
            using (Font font = new Font(textFont.FontFamily, textFont.Size, textFont.Style, GraphicsUnit.Pixel))
            {
                size = TextRenderer.MeasureText(text, font, new Size(0, 0), TextFormatFlags.NoPadding);
            }
            Bitmap bmp = new Bitmap(size.Width + pad * 2, size.Height + pad * 2);
            using (Graphics g = Graphics.FromImage(bmp))
            using (GraphicsPath path = new GraphicsPath())
            {
                g.SmoothingMode = SmoothingMode.HighQuality;
                path.AddString(text, textFont.FontFamily, (int)textFont.Style, textFont.Size, new Point(pad, pad), StringFormat.GenericTypographic);
                if (isShadow)
                {
                    g.TranslateTransform(4, 4);
                    g.FillPath(new SolidBrush(shadowColor), path);
                    g.ResetTransform();
                }
                // Rings from the widest in, each faint, add up to a glow that fades outwards.
                for (int i = glow; i > 0; i--)
                {
                    g.DrawPath(new Pen(Color.FromArgb(Math.Min(255, 400 / glow), outLightColor), i * 2) { LineJoin = LineJoin.Round }, path);
                }
                // The fill covers the inner half of the pen, so the outline shows StrokeWidth wide.
                if (isStrokeEffect)
                {
                    g.DrawPath(new Pen(strokeColor, strokeWidth * 2) { LineJoin = LineJoin.Round }, path);
                }
                Brush brush;
                if (isLiberalArts && liberalArtsImage != null)
                    brush = new TextureBrush(liberalArtsImage);
                else if (isGradientEffect)
                    brush = new LinearGradientBrush(new Rectangle(0, pad, bmp.Width, size.Height), gradientColor1, gradientColor2, LinearGradientMode.Vertical);
                else
                    brush = new SolidBrush(foreBrush);
                g.FillPath(brush, path);
                brush.Dispose();
            }
            this.Width = bmp.Width;
            this.Height = bmp.Height;
            this.Image = bmp;
        }
    }
}
