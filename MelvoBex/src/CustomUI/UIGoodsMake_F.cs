/*
 * Runs an editor for one shop item card. The item's parts (name text, price text with a flower
 * icon, preview image, description text and buy-button image) are placed on a screen-sized canvas
 * bitmap and dragged around on the UIGoodsMake form's preview box. Inite sets up a new item and
 * IniteEdite reloads a saved one. The mouse handlers and the z_x/z_y number boxes then move the
 * selected part, and the font, colour and size controls restyle it. btnOkClick writes the layout
 * back to the CustomUIGoodItem, adds the named game variables, and appends the item's buy button,
 * bought-image and price-variable controls to the CustomUIData control list.
 */
using System;
using System.Drawing;
using MelvoBex.Root;
using DataStructure;
using MelvoBex.Control.SystemData;
using MelvoBex.Game;
using System.Windows.Forms;

namespace MelvoBex.CustomUI
{
    public class UIGoodsMake_F
    {
        /// <summary>
        /// Owning form; every control this class reads or updates (text boxes, spinners, colour
        /// box, preview box) is reached through it.
        /// </summary>
        private UIGoodsMake main;
        /// <summary>
        /// One movable layer per item part, each holding a bitmap and its canvas position;
        /// flourImageView is only the flower icon stamped into the price bitmap and is never drawn
        /// on its own.
        /// </summary>
        private ViewportBitmap nameImageView, flourImageView, priceImageView, preImageView, extraImageView;
        public ViewportBitmap buyImageView;
        private Image imageF = global::MelvoBex.Properties.Resources.icon_color_flower;
        public Bitmap bitmap;
        CustomUIGood cuigs;
        public CustomUIGoodItem cuitem;
        private CustomUIFontStyle cuifs;
        private string buyedName = "";
        private int buy_x = 0;
        private int buy_y = 0;
        /// <summary>
        /// Top-left corner of the item area on the canvas; the constructor centres it, e.g. a
        /// 1600x900 canvas and a 400x200 item give gx=600, gy=350. Saved positions are stored
        /// relative to this point.
        /// </summary>
        private int gx = 0, gy = 0;
        private int gwidth = 50, gheight = 50;
        private int cuIndex = 0;
        /// <summary>
        /// Scale from canvas pixels to preview-box pixels and the letterbox offsets, all set by
        /// changeZoomU on each paint and passed to every hit test and move call.
        /// </summary>
        private float zoomU;
        private int d_x, d_y;
        /// <summary>
        /// Size of the preview-image area inside the item, set by preSize from G_count and never
        /// below 1.
        /// </summary>
        private int nw = 0, nh = 0;
        private Rectangle rect;
        private DateTime before_dt = new DateTime();//记录鼠标移动应该刷新画面的感应器
        private bool canFresh = false;//由before_dt计算得出
        private int selectIndex = 0;//0：无选中   1：选中题目  2：选中价格    3：选中简介
        /// <summary>
        /// Canvas-space positions of each part; the views are built at these points and the
        /// mouse-up handler copies the dragged result back into them.
        /// </summary>
        private int namebefore_x = 0, namebefore_y = 0;
        private int pricebefore_x = 0, pricebefore_y = 0;
        private int prebefore_x = 0, prebefore_y = 0;
        private int extrabefore_x = 0, extrabefore_y = 0;
        private int bugbefore_x = 0, bugbefore_y = 0;
        private bool isChangeXY = false;//判断xy的数值是否由xy分别改变引起，不改变刷新
        GameVar gameData = null;
        GameVar gameExData = null;
        GameStr strData = null;
        private CustomUIItem Rdata;
        public CustomUIData mainData;

        /// <summary>
        /// Builds the canvas at screen size, sizes the preview area, centres the item, and records
        /// the bought-image file name when a path is set; Inite or IniteEdite must follow before
        /// the views exist.
        /// </summary>
        public UIGoodsMake_F(UIGoodsMake ui, CustomUIGood cuigs, CustomUIGoodItem cuig, CustomUIData uiData, int index)
        {
            main = ui; mainData = uiData; this.cuigs = cuigs; this.cuitem = cuig;
            this.bitmap = new Bitmap(TempVar.Pdata.Screen_hash.Width, TempVar.Pdata.Screen_hash.Height);
            main.fontSize.Value = 30;
            gwidth = cuitem.Width;
            gheight = cuitem.Height;
            flourImageView = new ViewportBitmap((Bitmap)imageF, 0, 0);
            gameData = TempVar.Pdata.GameVar;
            gameExData = TempVar.Pdata.GameVarEx;
            strData = TempVar.Pdata.GameStr;
            // preSize has to run before gx/gy and initeLocation because both layouts read nw/nh.
            preSize();
            gx = (bitmap.Width - gwidth) / 2;
            gy = (bitmap.Height - gheight) / 2;
            cuifs = new CustomUIFontStyle();
            this.cuIndex = index;
            if (cuigs.BuyedImagePath != "") buyedName = FileClass.getFileName(cuigs.BuyedImagePath);
            if (cuitem.Id == 1)
            {
                this.buy_x = cuitem.X;
                this.buy_y = cuitem.Y;
            }
        }
        /// <summary>
        /// Gives a new item its default layout: the name, price and description positions come from
        /// initeLocation, and the preview starts as a white nw x nh placeholder with a caption. The
        /// buy image is loaded from the shared BuyImagePath, or a 1x1 placeholder is used when that
        /// path is empty.
        /// </summary>
        public void Inite()
        {
            initeLocation(1);
            main.TextName.Text = "商品" + cuitem.Id;
            initeLocation(2);
            main.price.Value = 1;
            prebefore_x = gx; prebefore_y = gy;
            // Placeholder preview at the full preview-area size so it can be clicked and dragged
            // before a real image is chosen.
            Bitmap pre = new Bitmap(nw, nh);
            Graphics gg = Graphics.FromImage(pre);
            gg.FillRectangle(new SolidBrush(Color.White), 0, 0, nw, nh);
            gg.DrawString("商品预览图", new Font("黑体", 30), new SolidBrush(Color.Black), new Point(10, nh / 2 - 10));
            preImageView = new ViewportBitmap(pre, prebefore_x, prebefore_y);
            initeLocation(3);
            main.TextExtra.Text = "简介";
            TextExtraTextChanged();
            if (cuigs.BuyImagePath != "")
            {
                // The stored path is split on backslash into a folder part and a file part for
                // SpeedLoadImage, so it is expected to hold at least one separator.
                string[] s_name = cuigs.BuyImagePath.Split('\\');
                buyImageView = new ViewportBitmap((Bitmap)ImageClass.SpeedLoadImage(s_name[0], s_name[1]), 0, 0);
                // initeLocation(4) reads buyImageView.width/height to right- and bottom-align the
                // button, so it must run after the view is created.
                initeLocation(4);
                buyImageView.x = bugbefore_x;
                buyImageView.y = bugbefore_y;
            }
            else buyImageView = new ViewportBitmap(new Bitmap(1, 1), 0, 0);
            if (cuitem.FrameColor != "") main.checkFram.Checked = true;
            else main.checkFram.Checked = false;
            main.picUIGood.Refresh();
        }

        /// <summary>
        /// Rebuilds the views of a saved item. Each stored offset is relative to the item, so
        /// adding gx/gy turns it back into canvas coordinates. A part whose style or image is
        /// missing gets a 1x1 placeholder, which keeps every view non-null for the paint, hit-test
        /// and getVar code.
        /// </summary>
        public void IniteEdite()
        {
            if (cuitem.Namef != null)
            {
                namebefore_x = cuitem.Namef.X + gx; namebefore_y = cuitem.Namef.Y + gy;
                main.TextName.Text = cuitem.Name;
                textChanged();
            }
            else
                nameImageView = new ViewportBitmap(new Bitmap(1, 1), namebefore_x, namebefore_y);
            if (cuitem.Pricef != null)
            {
                pricebefore_x = cuitem.Pricef.X + gx; pricebefore_y = cuitem.Pricef.Y + gy;
                main.price.Value = cuitem.Price;
                priceChanged();
            }
            else
                priceImageView = new ViewportBitmap(new Bitmap(1, 1), pricebefore_x, pricebefore_y);
            // A stored preview whose bytes fail to decode (BytesToBitmap returns null) also falls
            // back to a 1x1 placeholder.
            if (cuitem.PreImge != null)
            {
                prebefore_x = cuitem.Pre_x + gx; prebefore_y = cuitem.Pre_y + gy;
                Image pre = ImageClass.BytesToBitmap(cuitem.PreImge);
                if (pre == null) preImageView = new ViewportBitmap(new Bitmap(1, 1), prebefore_x, prebefore_y);
                else preImageView = new ViewportBitmap(ImageClass.BytesToBitmap(cuitem.PreImge), prebefore_x, prebefore_y);
            }
            else
                preImageView = new ViewportBitmap(new Bitmap(1, 1), prebefore_x, prebefore_y);
            main.btnPre.setText(cuitem.PreName, true, -1);
            if (cuitem.Extralf != null)
            {
                extrabefore_x = cuitem.Extralf.X + gx; extrabefore_y = cuitem.Extralf.Y + gy;
                main.TextExtra.Text = cuitem.Extral;
                TextExtraTextChanged();
            }
            else
                extraImageView = new ViewportBitmap(new Bitmap(1, 1), extrabefore_x, extrabefore_y);
            // Before loading, the item's button path is brought in line with the shared
            // BuyImagePath whenever that path is set, so every item of the set shows the same
            // button image.
            if (cuitem.BuyImage != null)
            {
                if ((cuigs.BuyImagePath != "") && (!cuitem.BuyImage.ImagePath.Equals(cuigs.BuyImagePath)))
                    cuitem.BuyImage.ImagePath = cuigs.BuyImagePath;
                bugbefore_x = cuitem.BuyImage.X + gx;
                bugbefore_y = cuitem.BuyImage.Y + gy;
                string[] s_name = cuitem.BuyImage.ImagePath.Split('\\');

                // A path without a backslash cannot be split into folder and file and gets the
                // placeholder instead.
                if (s_name.Length > 1) buyImageView = new ViewportBitmap((Bitmap)ImageClass.SpeedLoadImage(s_name[0], s_name[1]), bugbefore_x, bugbefore_y);
                else buyImageView = new ViewportBitmap(new Bitmap(1, 1), bugbefore_x, bugbefore_y);
            }
            else
                buyImageView = new ViewportBitmap(new Bitmap(1, 1), bugbefore_x, bugbefore_y);
            if (cuitem.FrameColor != "") main.checkFram.Checked = true;
            else main.checkFram.Checked = false;
            // The font button is reset to 黑体 for display only; the styles stored on the item are
            // not changed here.
            main.txtBtnFont.setText("黑体", false, -1);
            main.txtBtnFont.objs = new object[] { "黑体" };
            main.picUIGood.Refresh();
        }

        //gwidth，gheight默认分为两种，一种左侧为预览图，右侧为其他，另一种上侧为预览图，下侧为其他
        //设计显示图形为1,6的为左右的结构
        public void initeLocation(int id)
        {
            // G_count 1 and 6 use the side-by-side layout with text right of the preview column;
            // every other count stacks the text below the preview row. For example, G_count 1 with
            // gx=600, gy=350 and nw=200 puts the name at (820,350) and the price at (820,
            // 350+nh-35).
            if (cuigs.G_count == 1 || cuigs.G_count == 6)
            {
                switch (id)
                {
                    case 1:
                        namebefore_x = gx + nw + 20; namebefore_y = gy; break;
                    case 2:
                        pricebefore_x = gx + nw + 20; pricebefore_y = gy + nh - 35; break;
                    case 3:
                        extrabefore_x = gx + nw + 30; extrabefore_y = gy + 50; break;
                    case 4:
                        // Both layouts place the buy button flush with the item's bottom-right
                        // corner, using the current buyImageView size.
                        bugbefore_x = gx + gwidth - buyImageView.width;
                        bugbefore_y = gy + gheight - buyImageView.height;
                        break;
                }
            }
            else
            {
                switch (id)
                {
                    case 1:
                        namebefore_x = gx; namebefore_y = gy + nh; break;
                    case 2:
                        pricebefore_x = gx; pricebefore_y = gy + gheight - 20; break;
                    case 3:
                        extrabefore_x = gx; extrabefore_y = gy + nh + 30; break;
                    case 4:
                        bugbefore_x = gx + gwidth - buyImageView.width;
                        bugbefore_y = gy + gheight - buyImageView.height;
                        break;
                }
            }
        }

        /// <summary>
        /// Re-renders the name text with the item's name style at the stored name position and
        /// repaints; the view is replaced, so a drag is kept only through namebefore_x/y.
        /// </summary>
        public void textChanged()
        {
            nameImageView = new ViewportBitmap(stringToBitmap(cuitem.Namef, main.TextName.Text), namebefore_x, namebefore_y);
            main.picUIGood.Refresh();
        }

        /// <summary>
        /// Renders the price caption, then stamps the flower icon centred on that bitmap before
        /// wrapping it in the price view; the live price number is drawn later by the variable
        /// control that MakeBuyEvent places at two-thirds of this width.
        /// </summary>
        public void priceChanged()
        {
            Bitmap price = stringToBitmap(cuitem.Pricef, "售价   朵");
            Graphics gg = Graphics.FromImage(price);
            flourImageView.draw(gg, (price.Width - flourImageView.width) / 2, (price.Height - flourImageView.height) / 2, 0, 0);
            priceImageView = new ViewportBitmap(price, pricebefore_x, pricebefore_y);
            main.picUIGood.Refresh();
        }
        /// <summary>
        /// FontCor holds "R,G,B" decimal text, e.g. "255,0,0" for red; fewer than three parts or
        /// non-numeric text makes the index or Convert.ToInt32 throw.
        /// </summary>
        private Bitmap stringToBitmap(CustomUIFontStyle fontStyle, string str)
        {
            Font font = new Font(fontStyle.FontName, fontStyle.FontSize);
            string[] sArray = fontStyle.FontCor.Split(',');
            Color color = Color.FromArgb(Convert.ToInt32(sArray[0]), Convert.ToInt32(sArray[1]), Convert.ToInt32(sArray[2]));
            return ImageClass.DrawTextToViewportBitmap(main.picUIGood.CreateGraphics(), str, font, color);
        }

        /// <summary>
        /// Loads the chosen preview file; a null returns array gives an empty name, and a failed
        /// load gives a 1x1 image. The bytes are kept as PNG or JPEG by a case-sensitive extension
        /// substring check, and any other extension leaves PreImge as it was.
        /// </summary>
        public void btnPreTextSetOver(TextButton fileName)
        {
            string file_name = FileClass.getFileName(fileName.returns == null ? "" : fileName.returns[0]);
            Image img = ImageClass.SpeedLoadImage(fileName.fileIn, file_name);
            if (img == null) img = new Bitmap(1, 1);
            preImageView = new ViewportBitmap(new Bitmap(img), prebefore_x, prebefore_y);
            if (file_name.Contains(".png") || file_name.Contains(".PNG"))
                cuitem.PreImge = ImageClass.BitmapToBytes(new Bitmap(img), true);
            else if (file_name.Contains(".jpg") || file_name.Contains(".JPG") || file_name.Contains(".jpeg") || file_name.Contains(".Jpeg") || file_name.Contains(".JPEG"))
                cuitem.PreImge = ImageClass.BitmapToBytes(new Bitmap(img), false);
            // Pre_x/Pre_y are written here in canvas coordinates; getVar overwrites them with
            // item-relative values on confirm.
            cuitem.Pre_x = prebefore_x; cuitem.Pre_y = prebefore_y;
            main.picUIGood.Refresh();
        }

        /// <summary>
        /// Same as textChanged but for the description text and its style.
        /// </summary>
        public void TextExtraTextChanged()
        {
            extraImageView = new ViewportBitmap(stringToBitmap(cuitem.Extralf, main.TextExtra.Text), extrabefore_x, extrabefore_y);
            main.picUIGood.Refresh();
        }

        /// <summary>
        /// Takes the picked colour (or the current swatch if the dialog is cancelled) as "R,G,B".
        /// With nothing selected it becomes the frame colour; otherwise it goes to the selected
        /// text part's style and that part is re-rendered.
        /// </summary>
        public void fontColorChange()
        {
            Dialog._2.ColorDialogEX c = new Dialog._2.ColorDialogEX(true);
            c.ShowDialog();
            if (c.ok)
            {
                main.picColor.BackColor = c.returnColor;
            }
            string color = main.picColor.BackColor.R + "," + main.picColor.BackColor.G + "," + main.picColor.BackColor.B;
            if (selectIndex == 0)
            {
                cuitem.FrameColor = color;
                main.picUIGood.Refresh();
            }
            else
            {
                if (selectIndex == 1)
                    cuitem.Namef.FontCor = color;
                else if (selectIndex == 2)
                    cuitem.Pricef.FontCor = color;
                else if (selectIndex == 3)
                    cuitem.Extralf.FontCor = color;
                refreshView();
            }
        }
        /// <summary>
        /// Applies the size spinner to the selected text style; with selectIndex 0 nothing is
        /// stored and refreshView does nothing.
        /// </summary>
        public void fontSizeValueChanged()
        {
            int size = (int)main.fontSize.Value;
            if (selectIndex == 1)
                cuitem.Namef.FontSize = size;
            else if (selectIndex == 2)
                cuitem.Pricef.FontSize = size;
            else if (selectIndex == 3)
                cuitem.Extralf.FontSize = size;
            refreshView();
        }
        /// <summary>
        /// Takes the first returned font name, shows it on the button, and applies it to the
        /// selected text style.
        /// </summary>
        public void txtBtnFontTextSetOver()
        {
            string name = main.txtBtnFont.returns[0];
            main.txtBtnFont.setText(name, false, -1);
            main.txtBtnFont.objs = new object[] { main.txtBtnFont.returns[0] };
            if (selectIndex == 1)
                cuitem.Namef.FontName = name;
            else if (selectIndex == 2)
                cuitem.Pricef.FontName = name;
            else if (selectIndex == 3)
                cuitem.Extralf.FontName = name;
            refreshView();
        }
        /// <summary>
        /// Rebuilds only the bitmap of the selected text part (1 name, 2 price, 3 description) so
        /// style edits show at once.
        /// </summary>
        public void refreshView()
        {
            if (selectIndex == 1)
                textChanged();
            else if (selectIndex == 2)
                priceChanged();
            else if (selectIndex == 3)
                TextExtraTextChanged();
        }
        /// <summary>
        /// Loads the selected part's font name, colour and size into the toolbar controls; for any
        /// other selectIndex it returns before touching them.
        /// </summary>
        public void refreshShow()
        {
            if (selectIndex == 1)
            {
                cuifs = cuitem.Namef;
            }
            else if (selectIndex == 2)
            {
                cuifs = cuitem.Pricef;
            }
            else if (selectIndex == 3)
            {
                cuifs = cuitem.Extralf;
            }
            else return;
            main.txtBtnFont.setText(cuifs.FontName, false, -1);
            main.txtBtnFont.objs = new object[] { cuifs.FontName };
            string[] sArray = cuifs.FontCor.Split(',');
            main.picColor.BackColor = Color.FromArgb(Convert.ToInt32(sArray[0]), Convert.ToInt32(sArray[1]), Convert.ToInt32(sArray[2]));
            // Setting fontSize.Value can raise the spinner's change event, so this line comes
            // after cuifs has been fully read.
            main.fontSize.Value = cuifs.FontSize;
        }

        /// <summary>
        /// Turning the frame on with no colour stored copies the current swatch colour, so drawGood
        /// has three parts to parse.
        /// </summary>
        public void framCheckChange()
        {
            if (cuitem.FrameColor == "")
                cuitem.FrameColor = main.picColor.BackColor.R + "," + main.picColor.BackColor.G + "," + main.picColor.BackColor.B;

            main.picUIGood.Refresh();
        }

        /// <summary>
        /// Composes the canvas, fits it to the preview box, draws it scaled at the offset, and
        /// shades the side margins with a half-transparent band of width d_x on each side.
        /// </summary>
        public void drawUIGood(object sender, PaintEventArgs e)
        {
            getImage();
            // changeZoomU caps zoomU at 1, so the scaled branch below is the one used after this
            // call.
            changeZoomU(bitmap);
            float width = bitmap.Width * zoomU;
            float height = bitmap.Height * zoomU;
            if (zoomU > 1)
            {
                e.Graphics.DrawImage(bitmap, d_x, d_y, bitmap.Width, bitmap.Height);
                e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(150, 255, 150, 60)),
                    new Rectangle(d_x + bitmap.Width, 0, d_x, main.picUIGood.Height));
            }
            else
            {
                e.Graphics.DrawImage(bitmap, d_x, d_y, width, height);
                e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(150, 255, 150, 60)),
                    new Rectangle(d_x + (int)width, 0, d_x, main.picUIGood.Height));
            }
            e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(150, 255, 150, 60)),
                new Rectangle(0, 0, d_x, main.picUIGood.Height));
        }
        /// <summary>
        /// Draws a 1-pixel black outline of the item area, then, if the frame box is checked, a
        /// 3-pixel rounded frame inset by 5 pixels with corner radius 7.
        /// </summary>
        private void drawGood(Graphics g)
        {
            g.DrawRectangle(new Pen(new SolidBrush(Color.Black), 1), gx, gy, gwidth, gheight);
            if (main.checkFram.Checked)
            {
                System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
                path = getRetPath(new Rectangle(gx + 5, gy + 5, gwidth - 10, gheight - 10), 7);
                if (cuitem.FrameColor != "")
                {
                    string[] cor = cuitem.FrameColor.Split(',');
                    // An empty colour part skips the frame, while a non-numeric part still reaches
                    // Convert.ToInt32.
                    if (cor[0] != "" && cor[1] != "" && cor[2] != "")
                    {
                        Color framcolor = System.Drawing.Color.FromArgb(Convert.ToInt32(cor[0]), Convert.ToInt32(cor[1]), Convert.ToInt32(cor[2]));
                        g.DrawPath(new Pen(framcolor, 3), path);
                    }
                }
            }
        }
        /// <summary>
        /// Redraws every layer onto the shared canvas in a fixed order (preview, name, price,
        /// description, buy button, then outline), so later layers cover earlier ones where they
        /// overlap.
        /// </summary>
        private void getImage()
        {
            if (bitmap == null) return;
            Graphics g = Graphics.FromImage(bitmap);
            // Clearing to transparent removes each layer's previous position before redrawing.
            g.Clear(Color.Transparent);
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            if (preImageView != null)
            {
                preImageView.draw(g, 0, 0, 0, 0);
            }
            if (nameImageView != null)
            {
                nameImageView.draw(g, 0, 0, 0, 0);
            }
            if (priceImageView != null)
            {
                priceImageView.draw(g, 0, 0, 0, 0);
            }
            if (extraImageView != null)
            {
                extraImageView.draw(g, 0, 0, 0, 0);
            }
            if (buyImageView != null) buyImageView.draw(g, 0, 0, 0, 0);
            drawGood(g);
        }

        /// <summary>
        /// Clears every selection, then hit-tests the parts in order name, price, preview,
        /// description, buy button; the first hit wins when parts overlap. A miss sets selectIndex
        /// 0 and disables the position spinners.
        /// </summary>
        public void picUIGoodMouseDown(object sender, MouseEventArgs e)
        {
            if (nameImageView != null) nameImageView.IsSelect = false;
            if (priceImageView != null) priceImageView.IsSelect = false;
            if (preImageView != null) preImageView.IsSelect = false;
            if (extraImageView != null) extraImageView.IsSelect = false;
            if (buyImageView != null) buyImageView.IsSelect = false;
            if (nameImageView != null && nameImageView.MouseClick(main.picUIGood, e, zoomU, false, nameImageView.x, nameImageView.y, true, d_x, d_y))
            {
                // isChangeXY makes z_xyValueChanged return early while z_x alone is written, and
                // it is cleared before z_y is written so the next change applies both new values
                // together.
                isChangeXY = true;
                main.z_x.Value = namebefore_x;
                isChangeXY = false;
                main.z_y.Value = namebefore_y;
                selectIndex = 1;
            }
            else if (priceImageView != null && priceImageView.MouseClick(main.picUIGood, e, zoomU, false, priceImageView.x, priceImageView.y, true, d_x, d_y))
            {
                isChangeXY = true;
                main.z_x.Value = pricebefore_x;
                isChangeXY = false;
                main.z_y.Value = pricebefore_y;
                selectIndex = 2;
            }
            else if (preImageView != null && preImageView.MouseClick(main.picUIGood, e, zoomU, false, preImageView.x, preImageView.y, true, d_x, d_y))
            {
                isChangeXY = true;
                main.z_x.Value = prebefore_x;
                isChangeXY = false;
                main.z_y.Value = prebefore_y;
            }
            else if (extraImageView != null && extraImageView.MouseClick(main.picUIGood, e, zoomU, false, extraImageView.x, extraImageView.y, true, d_x, d_y))
            {
                isChangeXY = true;
                main.z_x.Value = extrabefore_x;
                isChangeXY = false;
                main.z_y.Value = extrabefore_y;
                selectIndex = 3;
            }
            else if (buyImageView != null && buyImageView.MouseClick(main.picUIGood, e, zoomU, false, buyImageView.x, buyImageView.y, true, d_x, d_y))
            {
                isChangeXY = true;
                main.z_x.Value = bugbefore_x;
                isChangeXY = false;
                main.z_y.Value = bugbefore_y;
            }
            else
            {
                selectIndex = 0;
                main.z_x.Enabled = false; main.z_y.Enabled = false;
                return;
            }
            // Loads the selected part's style into the toolbar, then re-enables the position
            // spinners.
            refreshShow();
            main.z_x.Enabled = true; main.z_y.Enabled = true;
        }

        /// <summary>
        /// While a part is selected, a drag moves only that part; when the view reports a move, its
        /// new canvas x/y is mirrored into the spinners using the same isChangeXY sequence as on
        /// mouse-down.
        /// </summary>
        public void picUIGoodMouseMove(object sender, MouseEventArgs e)
        {
            if (nameImageView != null && nameImageView.IsSelect)
            {
                if (nameImageView.MouseMoveIng(main.picUIGood, e, zoomU, d_x, d_y))
                {
                    isChangeXY = true;
                    main.z_x.Value = nameImageView.x;
                    isChangeXY = false;
                    main.z_y.Value = nameImageView.y;
                }
            }
            else if (priceImageView != null && priceImageView.IsSelect)
            {
                if (priceImageView.MouseMoveIng(main.picUIGood, e, zoomU, d_x, d_y))
                {
                    isChangeXY = true;
                    main.z_x.Value = priceImageView.x;
                    isChangeXY = false;
                    main.z_y.Value = priceImageView.y;
                }
            }
            else if (preImageView != null && preImageView.IsSelect)
            {
                if (preImageView.MouseMoveIng(main.picUIGood, e, zoomU, d_x, d_y))
                {
                    isChangeXY = true;
                    main.z_x.Value = preImageView.x;
                    isChangeXY = false;
                    main.z_y.Value = preImageView.y;
                }
            }
            else if (extraImageView != null && extraImageView.IsSelect)
            {
                if (extraImageView.MouseMoveIng(main.picUIGood, e, zoomU, d_x, d_y))
                {
                    isChangeXY = true;
                    main.z_x.Value = extraImageView.x;
                    isChangeXY = false;
                    main.z_y.Value = extraImageView.y;
                }
            }
            else if (buyImageView != null && buyImageView.IsSelect)
            {
                if (buyImageView.MouseMoveIng(main.picUIGood, e, zoomU, d_x, d_y))
                {
                    isChangeXY = true;
                    main.z_x.Value = buyImageView.x;
                    isChangeXY = false;
                    main.z_y.Value = buyImageView.y;
                }
            }
        }

        /// <summary>
        /// Ends the drag on the selected part and stores the spinner values as its new canvas
        /// position, which the later re-render and layout code read.
        /// </summary>
        public void picUIGoodMouseUp(object sender, MouseEventArgs e)
        {
            if (nameImageView != null && nameImageView.IsSelect)
            {
                nameImageView.MouseUp(main.picUIGood);
                namebefore_x = (int)main.z_x.Value;
                namebefore_y = (int)main.z_y.Value;
            }
            else if (priceImageView != null && priceImageView.IsSelect)
            {
                priceImageView.MouseUp(main.picUIGood);
                pricebefore_x = (int)main.z_x.Value;
                pricebefore_y = (int)main.z_y.Value;
            }
            else if (preImageView != null && preImageView.IsSelect)
            {
                preImageView.MouseUp(main.picUIGood);
                prebefore_x = (int)main.z_x.Value;
                prebefore_y = (int)main.z_y.Value;
            }
            else if (extraImageView != null && extraImageView.IsSelect)
            {
                extraImageView.MouseUp(main.picUIGood);
                extrabefore_x = (int)main.z_x.Value;
                extrabefore_y = (int)main.z_y.Value;
            }
            else if (buyImageView != null && buyImageView.IsSelect)
            {
                buyImageView.MouseUp(main.picUIGood);
                bugbefore_x = (int)main.z_x.Value;
                bugbefore_y = (int)main.z_y.Value;
            }
        }
        /// <summary>
        /// Moves the selected part to the spinner values when the user edits them; price is checked
        /// before name here, unlike the mouse handlers.
        /// </summary>
        public void z_xyValueChanged()
        {
            if (isChangeXY) return;
            if (priceImageView != null && priceImageView.IsSelect)
            {
                priceImageView.setXY((int)main.z_x.Value, (int)main.z_y.Value, zoomU, d_x, d_y);
            }
            else if (nameImageView != null && nameImageView.IsSelect)
            {
                nameImageView.setXY((int)main.z_x.Value, (int)main.z_y.Value, zoomU, d_x, d_y);
            }
            else if (preImageView != null && preImageView.IsSelect)
            {
                preImageView.setXY((int)main.z_x.Value, (int)main.z_y.Value, zoomU, d_x, d_y);
            }
            else if (extraImageView != null && extraImageView.IsSelect)
            {
                extraImageView.setXY((int)main.z_x.Value, (int)main.z_y.Value, zoomU, d_x, d_y);
            }
            else if (buyImageView != null && buyImageView.IsSelect)
            {
                buyImageView.setXY((int)main.z_x.Value, (int)main.z_y.Value, zoomU, d_x, d_y);
            }
            // Repaints at most once per 100 ms while the spinners are changing.
            canFresh = isCanRefresh();
            if (canFresh) main.picUIGood.Refresh();
        }
        /// <summary>
        /// Returns true when at least 100 ms have passed since the last accepted refresh, and then
        /// moves the mark to now. The first call compares against DateTime's default value, so it
        /// always passes.
        /// </summary>
        private bool isCanRefresh()
        {
            bool retBool = false;
            retBool = true;
            DateTime now = DateTime.Now;
            TimeSpan interval = now - before_dt;
            if (interval.TotalMilliseconds < 100) return false;
            else before_dt = now;
            return retBool;
        }
        /// <summary>
        /// Appends three runtime controls for this item to mainData. The first is an image button
        /// carrying the purchase event list, the second an image bound to the item's bought-string
        /// index at the same spot, and the third a variable display for the price. Each position is
        /// cuitem.X/Y plus the part's offset from gx/gy, which turns canvas coordinates into
        /// item-relative ones. It reads the indices that addVarData assigns, so addVarData must run
        /// first.
        /// </summary>
        private void MakeBuyEvent()
        {
            if (buyImageView == null) return;
            Rdata = new CustomUIItem(CustomUIItem.controlType.ImageButton);
            Rdata.IsUserIndex = true;
            Rdata.Index = cuitem.BuyVarIndex;
            Rdata.IsUserVar = false; Rdata.X = cuitem.X + buyImageView.x - gx;
            Rdata.Y = cuitem.Y + buyImageView.y - gy;
            Rdata.Type = CustomUIItem.controlType.ImageButton;
            // The event list is filled in sequence by makeEvent, so the order of the calls below
            // is the order of the commands in the button's list.
            Rdata.EventList.Clear();
            UIExClass.makeEvent(Rdata, EventCommand.EventID.set, 0, 6, "剩余鲜花数_" + cuIndex, "商品价格_" + cuIndex + "_" + cuitem.Id, cuigs.FlowerIndex, cuitem.PricVarIndex, 0);
          UIExClass.makeEvent(Rdata, EventCommand.EventID.k_jump, 1, 6, "购买按钮_" + cuIndex + "_" + cuitem.Id, "空", cuitem.BuyVarIndex, cuigs.KongIndex, 0);
            UIExClass.makeEvent(Rdata, EventCommand.EventID.showString, 1, 2, "已购买_" + cuIndex + "_" + cuitem.Id, buyedName, cuitem.BuyedIndex, 0, 0);
            UIExClass.makeEvent(Rdata, EventCommand.EventID.exdata, 1, 6, "商品_" + cuIndex + "_" + cuitem.Id, "", cuitem.GoodExIndex, 0, 1);
            UIExClass.makeEvent(Rdata, EventCommand.EventID.exdata, 1, 6, "已花费鲜花数", "商品价格_" + cuIndex + "_" + cuitem.Id, cuigs.FlowerExIndex, cuitem.PricVarIndex, 0);
            UIExClass.makeEvent(Rdata, EventCommand.EventID.subt, 1, 9, "剩余鲜花数_" + cuIndex, "商品价格_" + cuIndex + "_" + cuitem.Id, cuigs.FlowerIndex, cuitem.PricVarIndex, 0);
            UIExClass.makeEvent(Rdata, EventCommand.EventID.change_image, 0, 1, "", "", 0, 0, 0);
            UIExClass.makeEvent(Rdata, EventCommand.EventID.showString, 1, 2, "已购买_" + cuIndex + "_" + cuitem.Id, "kong.png", cuitem.BuyedIndex, 0, 0);
            UIExClass.makeEvent(Rdata, EventCommand.EventID.k_jump, 1, 6, "购买按钮_" + cuIndex + "_" + cuitem.Id, "购买按钮_" + cuIndex, cuitem.BuyVarIndex, cuigs.BuyBtnIndex, 0);
            UIExClass.makeEvent(Rdata, EventCommand.EventID.exdata, 1, 6, "商品_" + cuIndex + "_" + cuitem.Id, "", cuitem.GoodExIndex, 0, 0);
            // A tips step is added only when both of this set's tip images are set. It points at
            // TipsUIIndex when that entry in CUIList exists and has both tip images, and otherwise
            // at CUIList.Count, one past the last entry.
            if (cuigs.TipsF.ImagePath != "" && cuigs.TipsOk.ImagePath != "")
            {
                EventCommand ev = new EventCommand(EventCommand.EventID.createcui, 0, new string[] { "" }, 0, 0);
                if (TempVar.Pdata.System.CUIList.Count > cuigs.TipsUIIndex &&
                    TempVar.Pdata.System.CUIList[cuigs.TipsUIIndex].Cuigs != null &&
                    TempVar.Pdata.System.CUIList[cuigs.TipsUIIndex].Cuigs.TipsF != null &&
                    TempVar.Pdata.System.CUIList[cuigs.TipsUIIndex].Cuigs.TipsF.ImagePath != ""&&
                     TempVar.Pdata.System.CUIList[cuigs.TipsUIIndex].Cuigs.TipsOk != null &&
                    TempVar.Pdata.System.CUIList[cuigs.TipsUIIndex].Cuigs.TipsOk.ImagePath != ""
                    ) ev.Parameter[0] = cuigs.TipsUIIndex.ToString();
                else ev.Parameter[0] = TempVar.Pdata.System.CUIList.Count.ToString();
                Rdata.EventList.Add(ev);
            }
            UIExClass.makeEvent(Rdata, EventCommand.EventID.goto_ui, 0, 1, "", "", 0, 0, 0);
            mainData.ControlList.Add(Rdata);
            Rdata = new CustomUIItem(CustomUIItem.controlType.图片);
            Rdata.IsUserString = true;
            Rdata.StringIndex = cuitem.BuyedIndex;
            Rdata.X = cuitem.X + buyImageView.x - gx;
            Rdata.Y = cuitem.Y + buyImageView.y - gy;
            mainData.ControlList.Add(Rdata);
            Rdata = new CustomUIItem(CustomUIItem.controlType.变量);
            Rdata.Color = Game_Message.ColorToString(main.picColor.BackColor, true);
            Rdata.Index = cuitem.PricVarIndex;
            // The price number is drawn two-thirds of the way across the price caption bitmap, 5
            // pixels to the left, e.g. a 90-pixel caption at canvas x 820 with gx 600 gives
            // cuitem.X + 275.
            Rdata.X = cuitem.X + priceImageView.x + priceImageView.width * 2 / 3 - 5 - gx;
            Rdata.Y = cuitem.Y + priceImageView.y - gy;
            mainData.ControlList.Add(Rdata);
        }
        /// <summary>
        /// Registers the named variables and extra-data entries for this item and its set, storing
        /// the returned indices on the item and the set. Names carry cuIndex and the item Id so
        /// each item gets its own entries, while the flower-count names are shared per set.
        /// </summary>
        private void addVarData()
        {
            cuitem.BuyVarIndex = UIExClass.addData(gameData, strData, "购买按钮_" + cuIndex + "_" + cuitem.Id, true);
            cuitem.PricVarIndex = UIExClass.addData(gameData, strData, "商品价格_" + cuIndex + "_" + cuitem.Id, true);
            cuigs.FlowerIndex = UIExClass.addData(gameData, strData, "剩余鲜花数_" + cuIndex, true);
            cuitem.BuyedIndex = UIExClass.addData(gameData, strData, "已购买_" + cuIndex + "_" + cuitem.Id, false);
            cuitem.GoodExIndex = UIExClass.addExData(gameExData, "商品_" + cuIndex + "_" + cuitem.Id);
            cuigs.FlowerExIndex = UIExClass.addExData(gameExData, "已花费鲜花数");
        }
        /// <summary>
        /// Order matters: getVar fixes the item-relative positions, addVarData assigns the indices,
        /// and MakeBuyEvent reads both to build the controls.
        /// </summary>
        public void btnOkClick()
        {
            getVar();
            addVarData();
            MakeBuyEvent();
            // Width or height of zero is raised to 1 after the controls are built.
            if (gwidth == 0) gwidth = 1; if (gheight == 0) gheight = 1;
        }

        /// <summary>
        /// Copies the edited text, price and the position of every part into the item as offsets
        /// from gx/gy. It reads Namef, Pricef, Extralf, BuyImage and all five views without null
        /// checks, so they must exist, as Inite and IniteEdite leave them. An unchecked frame
        /// clears FrameColor.
        /// </summary>
        public void getVar()
        {
            cuitem.Name = main.TextName.Text;
            cuitem.Price = (int)main.price.Value;
            cuitem.Extral = main.TextExtra.Text;
            cuitem.Namef.X = nameImageView.x - gx;
            cuitem.Namef.Y = nameImageView.y - gy;
            cuitem.Pricef.X = priceImageView.x - gx;
            cuitem.Pricef.Y = priceImageView.y - gy;
            cuitem.PreName = main.btnPre.TextEX;
            cuitem.Pre_x = preImageView.x - gx;
            cuitem.Pre_y = preImageView.y - gy;
            cuitem.Extralf.X = extraImageView.x - gx;
            cuitem.Extralf.Y = extraImageView.y - gy;
            cuitem.BuyImage.ImagePath = cuigs.BuyImagePath;
            cuitem.BuyImage.X = buyImageView.x - gx;
            cuitem.BuyImage.Y = buyImageView.y - gy;
            if (!main.checkFram.Checked) cuitem.FrameColor = "";
        }
        //放缩系数--原始的大小
        private void changeZoomU(Bitmap bmp)
        {
            // Picks the smaller axis ratio so the whole canvas fits, and centres it on the other
            // axis. For example, a 800x600 box and a 1600x900 canvas give zoomX 0.5 and zoomY
            // 0.667, so zoomU is 0.5, d_x is 0 and d_y is (600-450)/2 = 75.
            float zoomX = (float)main.picUIGood.Width / bmp.Width;
            float zoomY = (float)main.picUIGood.Height / bmp.Height;
            if (zoomX < zoomY)//x轴比应当小于y轴比（x为长边）
            {
                zoomU = zoomX;
                d_x = 0;
                d_y = (main.picUIGood.Height - (int)(bmp.Height * zoomU)) / 2;
                d_y = d_y < 0 ? 0 : d_y;
            }
            else
            {
                zoomU = zoomY;
                d_y = 0;
                d_x = (main.picUIGood.Width - (int)(bmp.Width * zoomU)) / 2;
                d_x = d_x < 0 ? 0 : d_x;
            }
            // Canvases smaller than the box are never enlarged: the scale stays 1 and the image is
            // centred, e.g. a 2000x1200 box and a 1600x900 canvas give d_x 200 and d_y 150.
            if (zoomU > 1)
            {
                zoomU = 1;
                d_x = (main.picUIGood.Width - bmp.Width) / 2;
                d_y = (main.picUIGood.Height - bmp.Height) / 2;
            }
        }
        /// <summary>
        /// Sizes the preview area from the layout count: half the width for 1, a quarter of the
        /// width for 6, half the height for 2 to 4, and a third of the height for 5. For example, a
        /// 400x200 item with count 1 gives a 200x200 area. Other counts leave nw/nh at their
        /// previous values, and zero is raised to 1 so the placeholder bitmap can be created.
        /// </summary>
        private void preSize()
        {
            if (cuigs.G_count == 1)
            {
                nw = cuitem.Width / 2;
                nh = cuitem.Height;
            }
            else if (cuigs.G_count == 2)
            {
                nw = cuitem.Width;
                nh = cuitem.Height / 2;
            }
            else if (cuigs.G_count == 3)
            {
                nw = cuitem.Width;
                nh = cuitem.Height / 2;
            }
            else if (cuigs.G_count == 4)
            {
                nw = cuitem.Width;
                nh = cuitem.Height / 2;
            }
            else if (cuigs.G_count == 5)
            {
                nw = cuitem.Width;
                nh = cuitem.Height / 3;
            }
            else if (cuigs.G_count == 6)
            {
                nw = cuitem.Width / 4;
                nh = cuitem.Height;
            }
            nw = nw == 0 ? 1 : nw;
            nh = nh == 0 ? 1 : nh;
        }
        //圆角矩形路径
        public System.Drawing.Drawing2D.GraphicsPath getRetPath(Rectangle rect, int cornerRadius)
        {
            // Builds the outline clockwise from the top-left. Each corner is a 90-degree arc in a
            // square of side 2 x cornerRadius, starting at 180, 270, 0 and 90 degrees, with
            // straight edges between them, and CloseFigure joins the last edge back to the first
            // arc. With radius 7 each corner square is 14 pixels.
            System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
            int diameter = cornerRadius * 2;
            path.AddArc(rect.X, rect.Y, diameter, diameter, 180, 90);
            path.AddLine(rect.X + cornerRadius, rect.Y, rect.Right - diameter, rect.Y);
            path.AddArc(rect.Right - diameter, rect.Y, diameter, diameter, 270, 90);
            path.AddLine(rect.Right, rect.Y + diameter, rect.Right, rect.Bottom - diameter);
            path.AddArc(rect.Right - diameter, rect.Bottom - diameter, diameter, diameter, 0, 90);
            path.AddLine(rect.Right - diameter, rect.Bottom, rect.X + diameter, rect.Bottom);
            path.AddArc(rect.X, rect.Bottom - diameter, diameter, diameter, 90, 90);
            path.AddLine(rect.X, rect.Bottom - diameter, rect.X, rect.Y + diameter);
            path.CloseFigure();
            return path;
        }
    }
}
