/*
 * On a button click, each font name is drawn in its own font file into a 196×25 tile, and the
 * tiles are copied into one 1960×150 sheet that is saved as a PNG. The name array and the file
 * array pair up by index, so entry i of one must match entry i of the other. Both arrays hold 60
 * entries, which at 10 tiles per row fill 6 rows of 25 pixels, exactly the sheet's height. Each
 * font is loaded from its file through a PrivateFontCollection, so it need not be installed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MelvoBex.temp
{
    public partial class CreateFontPicture : Form
    {
        /// <summary>
        /// InitializeComponent creates button1 and attaches button1_Click to its Click event.
        /// </summary>
        public CreateFontPicture()
        {
            InitializeComponent();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            string[] tempw ={"方正藏意汉体简体","方正粗金陵简体","方正粗倩简体","方正粗谭黑简体",
                     "方正大标宋简体","方正大草简体","方正古仿简体","方正行黑简体","方正琥珀简体",
                     "方正华隶简体","方正黄草简体","方正剪纸简体","方正静蕾简体","方正俊黑简体_纤",
                     "方正卡通简体","方正楷体拼音字库01","方正兰亭黑简体","方正兰亭圆简体",
                     "方正隶变繁体","方正喵呜简体","方正胖娃简体","方正咆哮简体","方正品尚黑简体",
                     "方正清刻本悦宋简体","方正尚酷简体","方正少儿简体","方正瘦金书简体",
                     "方正舒体简体","方正水云简体_中","方正宋刻本秀楷简体","方正苏新诗柳楷简体",
                     "方正魏碑简体","方正细珊瑚简体","方正显仁简体","方正像素14","方正小篆体",
                     "方正颜宋简体","方正姚体简体","方正艺黑简体","方正硬笔行书简体","方正韵动特黑简体",
                     "方正正中黑简体","方正稚艺简体","方正字迹－曾正国行楷简体","方正字迹-佛君包装简体",
                     "方正字迹-管峻楷书简体","方正字迹-洪俊硬笔行草简体","方正字迹-吕建德行楷简体",
                     "方正字迹-邢体草书简体","方正综艺简体","汉仪乐喵体简","汉仪南宫体简","汉仪小隶书简",
                     "汉仪晴空体简","汉仪润园-55","汉仪菱心体简","汉仪蝶语体简","汉仪锦昌体简",
                     "汉仪雪君体简","汉仪颜楷繁"
                                 };
            // Every font file is read from this one folder; if a file is missing, AddFontFile
            // throws and the whole sheet stops.
            string path = @"D:\下载\示例官方字体字体\字体\";
            string[] files ={path+"FZZYHTJW.TTF",path+"FZCuJinLJW.ttf",path+"FZCQJW.TTF",path+"FZCTHJW.TTF",
                     path+"FZDBSJW.TTF",path+"FZDCJW.TTF",path+"FZGuFangJW.ttf",path+"FZXHJW.TTF",
                     path+"FZHPJW.TTF",path+"FZHLJW.TTF",path+"FZHCJW.TTF",path+"FZJZJW.TTF",
                     path+"FZJLJW.TTF",path+"FZJunHJW_Xian.TTF",path+"FZKATJW.TTF",path+"FZKTPY.TTC",
                     path+"FZLTHJW.TTF",path+"FZLanTYJW.ttf",path+"FZLBFW.TTF",path+"FZMiaoWuJ.TTF",
                     path+"FZPWJW.TTF",path+"FZPXJW.ttf",path+"FZPSHJW.TTF",path+"FZQKBYSJW.TTF",path+"FZShangKJW.TTF",
                     path+"FZSEJW.TTF",path+"FZSJSJW.TTF",path+"FZSTJW.TTF",path+"FZShuiYJW_Zhong.TTF",
                     path+"FZSKBXKJW.TTF",path+"FZSXSLKJW.TTF",path+"FZWBJW.TTF",path+"FZXSHJW.TTF",
                     path+"FZXRJW.TTF",path+"FZXIANGSU14.TTF",path+"FZXZTFW.TTF",path+"FZYanSJW.ttf",
                     path+"FZYTJW.TTF",path+"FZYHJW.TTF",path+"FZYBXSJW.TTF",path+"FZYDTHJW.TTF",
                     path+"FZZHYJW.TTF",path+"FZZYJW.TTF",path+"FZZJ-ZZGXKJW.ttf",path+"FZZJ-FJBZJW.TTF",
                     path+"fzzj-gjksjw.ttf",path+"FZZJ-HJYBXCJW.ttf",path+"FZZJ-LJDXKJW.ttf",path+"FZZJ-XTCSJW.ttf",
                     path+"FZZZHONGJW.TTF",path+"汉仪乐喵体简.ttf",path+"汉仪南宫体简.ttf",path+"汉仪小隶书简.ttf",
                     path+"HYQingKongTiJ.ttf",path+"HYRunYuan-55W.ttf",path+"汉仪菱心体简.ttf",path+"汉仪蝶语体简.ttf",
                     path+"HYJinChangTiJ.ttf",path+"汉仪雪君体简.ttf",path+"汉仪颜楷繁.ttf"
                                 };
            // The sheet is ten 196-pixel columns by six 25-pixel rows; pixels that no text covers
            // keep the new bitmap's transparent start.
            Bitmap photo = new Bitmap(196*10, 150);
            Graphics g = Graphics.FromImage(photo);
            Point ps = new Point(0, 0);
            // The loop runs over the name array's length, so the file array needs at least as many
            // entries.
            for (int i = 0; i < tempw.Length; i++)
            {
                Bitmap photo1 = new Bitmap(196, 25);
                Graphics g1 = Graphics.FromImage(photo1);
                Point p1 = new Point(0, 0);
                // A new collection is made for each file, and Families[0] takes its first family;
                // for the .TTC collection file, that is the first family it holds.
                System.Drawing.Text.PrivateFontCollection pfc = new System.Drawing.Text.PrivateFontCollection();
                pfc.AddFontFile(files[i]);
                System.Drawing.FontFamily ff = pfc.Families[0];
                System.Drawing.Font tTittleFont_1 = new System.Drawing.Font(ff, 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);

                Size size = Root.ImageClass.getTextSize(g1, tempw[i], tTittleFont_1);
                g1.FillPath(new SolidBrush(Color.Transparent), getRetPath(new Rectangle((i % 10) * 196, (i / 10) * 25, 196, 25)));
                g1.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                // The text starts 20 pixels from the left edge and is centred vertically, plus 2
                // pixels, with integer division: a measured height of 16 gives y = (25 − 16) / 2 +
                // 2 = 6.
                g1.DrawString(tempw[i], tTittleFont_1, new SolidBrush(Color.Black), 20f, (25 - size.Height) / 2 + 2);


                Rectangle ls = new Rectangle((i % 10) * 196, (i / 10) * 25, 196, 25);
                Rectangle ls1 = new Rectangle(0, 0, 196, 25);
                GraphicsUnit units = GraphicsUnit.Pixel;
                // The whole tile (source ls1) is copied to its grid cell at column i % 10 and row
                // i / 10, so i = 13 lands at x = 588, y = 25.
                g.DrawImage(photo1, ls, ls1, units);

                // The tile and its Graphics are released on every pass, so the per-font bitmaps do
                // not pile up across the loop.
                g1.Dispose();
                photo1.Dispose();
            }
            // The sheet is written to a fixed path, and the target folder must already exist or
            // Save throws.
            photo.Save(@"D:\下载\示例官方字体字体\字体透明图片\全部字体图片.png");
            g.Dispose();
            photo.Dispose();
        }

        public System.Drawing.Drawing2D.GraphicsPath getRetPath(System.Drawing.Rectangle rect)
        {
            // The four edges are traced clockwise from the top-left corner and then closed, giving
            // the rectangle's outline: for (0,25,196,25), the corners run (0,25), (196,25),
            // (196,50), (0,50).
            System.Drawing.Drawing2D.GraphicsPath CloseRect = new System.Drawing.Drawing2D.GraphicsPath();
            CloseRect.AddLine(rect.X, rect.Y, rect.Right, rect.Y);
            CloseRect.AddLine(rect.Right, rect.Y, rect.Right, rect.Y + rect.Height);
            CloseRect.AddLine(rect.Right, rect.Bottom, rect.X, rect.Bottom);
            CloseRect.AddLine(rect.X, rect.Bottom, rect.X, rect.Y);
            CloseRect.CloseFigure();
            return CloseRect;
        }
    
    }
}
