/*
 * A form with one button that renders a sample of each font in a fixed list into a single PNG
 * image. The click handler loads each font file into a private font collection and draws the
 * font's own name on a 196 by 25 tile. Each tile is copied into a grid of ten columns on a larger
 * bitmap, which is saved to disk when the loop ends. Fonts and FontPaths are parallel arrays
 * matched by index, and any exception ends the run with no message.
 */
using MelvoBex.Root;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace MelvoBex.temp
{
    public class CreateFontPicture : Form
    {
        public CreateFontPicture()
        {
            InitializeComponent();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                // Fonts[i] is the text drawn with the file at FontPaths[i], so both arrays must
                // keep the same length and order.
                string[] Fonts ={ "方正藏意汉体简体", "方正粗金陵简体", "方正粗倩简体", "方正粗谭黑简体", "方正大标宋简体", "方正大草简体", "方正古仿简体", "方正行黑简体", "方正琥珀简体", "方正幼线简体", "方正黄草简体", "方正剪纸简体", "方正静蕾简体", "方正俊黑简体_纤", "方正卡通简体", "方正特粗光辉", "方正兰亭黑简体", "方正兰亭圆简体", "方正隶变繁体", "方正喵呜简体", "方正胖娃简体", "方正咆哮简体", "方正品尚黑简体", "方正清刻本悦宋简体", "方正尚酷简体", "方正博雅宋简体", "方正美黑简体", "方正舒体简体", "方正水云简体_中", "方正宋刻本秀楷简体", "方正苏新诗柳楷简体", "方正魏碑简体", "方正古隶简体", "方正显仁简体", "方正像素14", "方正小篆体", "方正颜宋简体", "方正姚体简体", "方正艺黑简体", "方正硬笔行书简体", "方正韵动特黑简体", "方正正中黑简体", "方正稚艺简体", "方正字迹－曾正国行楷简体", "方正字迹-佛君包装简体", "方正字迹-管峻楷书简体", "方正字迹-洪俊硬笔行草简体", "方正字迹-吕建德行楷简体", "方正字迹-邢体草书简体", "方正综艺简体", "汉仪小隶书简", "汉仪南宫体简", "汉仪雪君体简", "汉仪颜楷繁", "汉仪菱心体简", "汉仪铁线黑75", "汉仪书魂体", "汉仪锦昌体简", "汉仪小麦体", "汉仪趣黑体", "理杏黑简 EL", "理杏黑简 L", "理杏黑简 R", "理杏美琉简体 L", "理杏美琉简体 M", "理杏美琉简体 R", "理杏美琉圆简体 R", "理杏美琉圆简体 L" };
                string FontPath = @"D:\02需求\示例字体文件\2017示例正版字体-目前包含汉仪，方正只修改5个\2017示例正版字体-目前包含汉仪，方正只修改5个\2017示例正版字体\";
                string[] FontPaths ={ FontPath + "FZZYHTJW.TTF", FontPath + "FZCuJinLJW.ttf", FontPath + "FZCQJW.TTF", FontPath + "FZCTHJW.TTF", FontPath + "FZDBSJW.TTF", FontPath + "FZDCJW.TTF", FontPath + "FZGuFangJW.ttf", FontPath + "FZXHJW.TTF", FontPath + "FZHPJW.TTF", FontPath + "FZYXJW.TTF", FontPath + "FZHCJW.TTF", FontPath + "FZJZJW.TTF", FontPath + "FZJLJW.TTF", FontPath + "FZJunHJW_Xian.TTF", FontPath + "FZKATJW.TTF", FontPath + "FZTCGHJW.TTF", FontPath + "FZLTHJW.TTF", FontPath + "FZLanTYJW.ttf", FontPath + "FZLBFW.TTF", FontPath + "FZMiaoWuJ.TTF", FontPath + "FZPWJW.TTF", FontPath + "FZPXJW.ttf", FontPath + "FZPSHJW.TTF", FontPath + "FZQKBYSJW.TTF", FontPath + "FZShangKJW.TTF", FontPath + "FZBYSJW.TTF", FontPath + "FZMHJW.TTF", FontPath + "FZSTJW.TTF", FontPath + "FZShuiYJW_Zhong.TTF", FontPath + "FZSKBXKJW.TTF", FontPath + "FZSXSLKJW.TTF", FontPath + "FZWBJW.TTF", FontPath + "FZGLJW.TTF", FontPath + "FZXRJW.TTF", FontPath + "FZXIANGSU14.TTF", FontPath + "FZXZTFW.TTF", FontPath + "FZYanSJW.ttf", FontPath + "FZYTJW.TTF", FontPath + "FZYHJW.TTF", FontPath + "FZYBXSJW.TTF", FontPath + "FZYDTHJW.TTF", FontPath + "FZZHYJW.TTF", FontPath + "FZZYJW.TTF", FontPath + "FZZJ-ZZGXKJW.ttf", FontPath + "FZZJ-FJBZJW.TTF", FontPath + "fzzj-gjksjw.ttf", FontPath + "FZZJ-HJYBXCJW.ttf", FontPath + "FZZJ-LJDXKJW.ttf", FontPath + "FZZJ-XTCSJW.ttf", FontPath + "FZZZHONGJW.TTF", FontPath + "HYXiaoLiShuJ.ttf", FontPath + "HYNanGongTiJ.ttf", FontPath + "HYXueJunTiJ.ttf", FontPath + "HYYanKaiF.ttf", FontPath + "HYLingXinTiJ.ttf", FontPath + "HYTieXianHei-75J.ttf", FontPath + "HYShuHunTiJ.ttf", FontPath + "HYJinChangTiJ.ttf", FontPath + "HYXiaoMaiTiJ.ttf", FontPath + "HYQuHeiJ.ttf", FontPath + "LEXISFONTHei-GB-EL.otf", FontPath + "LEXISFONTHei-GB-L.otf", FontPath + "LEXISFONTHei-GB-R.otf", FontPath + "LEXISFONTMeiliu-GB-L.otf", FontPath + "LEXISFONTMeiliu-GB-M.otf", FontPath + "LEXISFONTMeiliu-GB-R.otf", FontPath + "LEXISFONTMeiliuYuan-GB-R.otf", FontPath + "LEXISFONTMeiliuYuan-GB-L.otf" };
                // The canvas is ten 196-pixel columns wide and seven 25-pixel rows high, so it
                // holds up to 70 tiles.
                Bitmap bitmap = new Bitmap(196 * 10, 150 + 25);
                Graphics g = Graphics.FromImage(bitmap);
                for (int i = 0; i < Fonts.Length; i++)
                {
                    // Each name is drawn on its own small bitmap, which is then copied into the
                    // grid.
                    Bitmap tempBmp = new Bitmap(196, 25);
                    Graphics tempG = Graphics.FromImage(tempBmp);
                    PrivateFontCollection pfc = new PrivateFontCollection();
                    // AddFontFile loads the file without installing it, and the first family in
                    // the collection is used as the face.
                    pfc.AddFontFile(FontPaths[i]);
                    FontFamily newfont = pfc.Families[0];
                    Font userFont = new Font(newfont, 12, FontStyle.Regular, GraphicsUnit.Point);
                    Size s = ImageClass.getTextSize(tempG, Fonts[i], userFont);
                    tempG.FillPath(new SolidBrush(Color.Transparent), getRetPath(new Rectangle(i % 10 * 196, i / 10 * 25, 196, 25)));
                    tempG.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                    // Uses the measured height to centre the text vertically with a 2-pixel
                    // downward shift, e.g. a height of 17 gives (25 - 17) / 2 + 2 = 6.
                    tempG.DrawString(Fonts[i], userFont, new System.Drawing.SolidBrush(Color.Black), 20, (25 - s.Height) / 2 + 2);
                    // Column i % 10 and row i / 10, e.g. i = 23 goes to x 588, y 50.
                    Rectangle destRect = new Rectangle(i % 10 * 196, i / 10 * 25, 196, 25);
                    Rectangle srcRect = new Rectangle(0, 0, 196, 25);
                    GraphicsUnit units = GraphicsUnit.Pixel;
                    g.DrawImage(tempBmp, destRect, srcRect, units);
                    // The tile's graphics and bitmap are released in every pass so they do not
                    // build up across the loop.
                    tempG.Dispose();
                    tempBmp.Dispose();
                }
                bitmap.Save(@"D:\全部字体图片.png");
                g.Dispose();
                bitmap.Dispose();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Builds a closed path that traces the rectangle's four edges clockwise from its top-left
        /// corner.
        /// </summary>
        public System.Drawing.Drawing2D.GraphicsPath getRetPath(Rectangle rect)
        {
            System.Drawing.Drawing2D.GraphicsPath gp = new System.Drawing.Drawing2D.GraphicsPath();
            gp.AddLine(rect.X, rect.Y, rect.Right, rect.Y);
            gp.AddLine(rect.Right, rect.Y, rect.Right, rect.Y + rect.Height);
            gp.AddLine(rect.Right, rect.Bottom, rect.X, rect.Bottom);
            gp.AddLine(rect.X, rect.Bottom, rect.X, rect.Y);
            // CloseFigure joins the last point to the first, so the four lines make one closed
            // shape that can be filled.
            gp.CloseFigure();
            return gp;
        }

        /// <summary>
        /// Releases the designer's component container before the base form's own cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private IContainer components = null;
        private Button button1;

        /// <summary>
        /// Designer layout: one button near the bottom of a 284 by 261 client area, with its click
        /// handler attached.
        /// </summary>
        private void InitializeComponent()
        {
            this.button1 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.button1.Location = new System.Drawing.Point(80, 167);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(119, 23);
            this.button1.TabIndex = 0;
            this.button1.Text = "点击生成字体图片";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 261);
            this.Controls.Add(this.button1);
            this.Name = "CreateFontPicture";
            this.Text = "CreateFontPicture";
            this.ResumeLayout(false);
        }
    }
}
