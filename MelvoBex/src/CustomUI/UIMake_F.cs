/*
 * Edits an advanced shop page on a scaled preview of the game screen and turns it into saved shop
 * data. The host form forwards its control and mouse events here. Picked images become draggable
 * views, and drawUI recomposes them into one screen-sized bitmap and splits the goods area into
 * cells on each call. The goods grid keeps cuigs.GoodList, the three-per-good controls in gdData,
 * viewList and htBitmap in step. btnOkClick runs getVar, makeControl, makeUIEvent and makeTipF in
 * that order, which fills mainData and registers buttons and variables in the project's shared
 * system data; export and import move the shop and its images through one binary file.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using MelvoBex.Control.SystemData;
using MelvoBex.Dialog._1;
using MelvoBex.Dialog._2;
using MelvoBex.Root;
using DataStructure;
using MelvoBex.Properties;
using MelvoBex.Game;

namespace MelvoBex.CustomUI
{
    /// <summary>
    /// 高级商城页面事件
    /// </summary>
    class UIMake_F
    {
        /// <summary>
        /// Font size, in points, for the remaining-flowers label; getVar stores this value, not the
        /// fontSize control.
        /// </summary>
        public int font = 20;  //显示鲜花个数的字体大小
        /// <summary>
        /// Font family for the remaining-flowers label; it is replaced by the stored font when an
        /// existing shop is edited.
        /// </summary>
        public string FontName = "黑体";  //显示鲜花个数的字体类型
        /// <summary>
        /// Host editor form. Every control this class reads or sets, from picUI to the numeric
        /// boxes and the goods grid, is reached through it.
        /// </summary>
        UIMake main;//主窗体
        /// <summary>
        /// Starts as the shared 1x1 placeholder. textOver(0, ...) replaces it with the chosen
        /// image, placed at the committed close position.
        /// </summary>
        ViewportBitmap closeImageView;//关闭高级商城按钮对象
        ViewportBitmap bgImageView;//底图对象
        /// <summary>
        /// Rendered "remaining flowers" label. getSurFlourImage rebuilds it from the current font
        /// and colour.
        /// </summary>
        ViewportBitmap surFlowerView;//鲜花个数对象
        public ViewportBitmap goodImageView;//商品物件对象
        /// <summary>
        /// Index of this shop in the custom UI list. It is part of every generated button, variable
        /// and image name, so two shops never share names.
        /// </summary>
        private int cuIndex = 0; //OUI游戏数据、文本数据下标
        /// <summary>
        /// Column gap in screen pixels, subtracted between cells in drawGood. Only dgxyValueChanged
        /// sets it, so it stays 0 until that handler runs with the guard off.
        /// </summary>
        private int dg_xConst = 0;//商品列间距
        private int dg_yConst = 0;//商品行间距
        /// <summary>
        /// Guard used while code sets paired numeric controls. When true, the ValueChanged handlers
        /// return at once.
        /// </summary>
        private bool isChangeXY = false;//是否交换X,Y值
        /// <summary>
        /// Size of the goods area in screen pixels. inite centres the area using these defaults,
        /// and g_whValueChanged overwrites them from the size boxes.
        /// </summary>
        private int g_width = 500;//商品容器宽度
        private int g_height = 300;//商品容器高度
        /// <summary>
        /// Ids of deleted goods. addGood reuses the first one so ids stay dense.
        /// </summary>
        List<int> delIDList = new List<int>();//删除的商品ID
        /// <summary>
        /// Canvas letterbox offset in screen pixels, set by changeZoomU.
        /// </summary>
        int d_x;//画布偏移量
        int d_y;//画布偏移量
        /// <summary>
        /// Composition target with the size of the project screen, so canvas coordinates equal game
        /// coordinates. getBitmap redraws every view into it before drawUI scales it onto picUI.
        /// </summary>
        private Bitmap bitmap; //背景图
        /// <summary>
        /// Maps a good Id to its rendered cell bitmap. proGoodImage fills it, and goodBitmap reads
        /// it to write the PNG files.
        /// </summary>
        private Hashtable htBitmap; //保存所有区域图

        /// <summary>
        /// Built by proGoodImage in GoodList order. delGood removes entries by grid row, which
        /// works because the rows follow the same order.
        /// </summary>
        private List<ViewportBitmap> viewList;//商品图像容器
        /// <summary>
        /// Two slots indexed by the getKey key: slot 0 is the OK button view and slot 1 is the tip
        /// picture view.
        /// </summary>
        private ViewportBitmap[] btnTipList;//保存提示描述按钮
        /// <summary>
        /// Shop settings being edited. initeEdite deep-copies them from mainData.Cuigs, readUI
        /// replaces them, and getVar assigns them back to mainData.
        /// </summary>
        public CustomUIGood cuigs;//商城数据
        /// <summary>
        /// Template for the next good. drawGood writes the current cell size into it, addGood
        /// writes the Id and cell corner, and a new item is then copied from it.
        /// </summary>
        CustomUIGoodItem cuitem = new CustomUIGoodItem(0, 0, 0, 0, 0);//商品数据
        Hashtable btnHash;//保存按钮对象
        Hashtable chbHash;//保存复选框对象
        /// <summary>
        /// Maps a one-based cell number to an int[] {x, y} holding the cell's top-left corner. Each
        /// drawGood call rebuilds it, so it reflects the last paint.
        /// </summary>
        Hashtable xyHt;//商品X,Y值容器
        /// <summary>
        /// Screen-to-canvas scale. It is recalculated on every paint by changeZoomU.
        /// </summary>
        float zoomU;//画布缩放系数
        /// <summary>
        /// The *before_* pairs hold the last committed position of the close button, background and
        /// flower label. picUIMouseUp commits them, and they feed the saved data and the relative
        /// moves in z_xyValueChanged.
        /// </summary>
        private int closebefore_x;
        private int closebefore_y;
        private int bgbefore_x;
        private int bgbefore_y;
        private int sfbefore_x;
        private int sfbefore_y;
        /// <summary>
        /// Time of the last refresh allowed by isCanRefresh. It starts at the default DateTime, so
        /// the first check always passes.
        /// </summary>
        private DateTime before_dt;
        private bool canFresh;

        /// <summary>
        /// Top-left corner of the goods area in screen pixels. drawGood places the first cell here.
        /// </summary>
        private int g_x = 0;
        private int g_y = 0;
        /// <summary>
        /// Cell size from the last drawGood call. It is copied into the cuitem template there.
        /// </summary>
        private int gwidth;
        private int gheight;
        /// <summary>
        /// Scratch item shared by closeEvent, addControl, makeTipF and loadGoodEvent. Each of them
        /// assigns a new object before adding it to a list, so earlier entries are not overwritten.
        /// </summary>
        private CustomUIItem Rdata;
        /// <summary>
        /// Project variable tables. gameData is taken in the constructor; gameExData and strData
        /// are taken when loadGoodEvent runs.
        /// </summary>
        GameVar gameData;
        GameVar gameExData;
        GameStr strData;
        /// <summary>
        /// initeEdite without isLoad, getVar, makeControl, makeUIEvent and outGoodUI all
        /// dereference it, so the caller must assign it before using them.
        /// </summary>
        public CustomUIData mainData;//商城控件数据
        /// <summary>
        /// Controls for the goods, three per good in GoodList order: buy button, bought picture and
        /// price number.
        /// </summary>
        CustomUIData gdData;//商品CUI数据
        /// <summary>
        /// Filled together with filePath by imageToByte or readUI. Entry i of each list belongs to
        /// the same image.
        /// </summary>
        List<byte[]> imageData;//图片数据
        List<String> filePath;//资源路径
        /// <summary>
        /// Export buffer. outGoodUI fills it and writeUI writes it to disk.
        /// </summary>
        List<byte> data;//数据流

        //构造函数
        public UIMake_F(UIMake um, int index)
        {
            main = um; //画布PictureBox

            gameData = TempVar.Pdata.GameVar;
            // The canvas bitmap takes the project screen size, so view positions can be saved as
            // game coordinates without conversion.
            bitmap = new Bitmap(TempVar.Pdata.Screen_hash.Width, TempVar.Pdata.Screen_hash.Height);//背景图
            zoomU = (float)main.picUI.Height / bitmap.Height; //画布缩放系数
            htBitmap = new Hashtable();
            viewList = new List<ViewportBitmap>();
            btnTipList = new ViewportBitmap[2];
            cuigs = new CustomUIGood();
            gdData = new CustomUIData(CustomUIData.customUIType.CUI类型_初始化);
            cuIndex = index;
            // Each placeholder view shares one 1x1 bitmap, so drawing and hit tests work before
            // any image is chosen.
            Bitmap b = new Bitmap(1, 1);
            // Both tables read controls from main, so they are built after main is assigned.
            btnHash = getBtnHash();
            chbHash = getChbHash();
            closeImageView = new ViewportBitmap(b, 0, 0);
            bgImageView = new ViewportBitmap(b, 0, 0);
            surFlowerView = new ViewportBitmap(b, 0, 0);
            goodImageView = new ViewportBitmap(b, 0, 0);
            // Modify and delete stay disabled until a row exists and is selected;
            // dataView_goodCellMouseClick and addDataView enable them.
            main.btnModGood.Enabled = false;
            main.btnDel.Enabled = false;
        }
        //初始化窗口
        public void inite()
        {
            // The font picker shows the default FontName, and the same name is stored in its objs
            // array.
            main.txtBtnFont.setText(FontName, false);
            main.txtBtnFont.objs = new object[] { FontName };
            // A fresh CustomUIGood gives a new shop an empty goods list.
            cuigs = new CustomUIGood();
            // Centres the goods area. For example, a 1280x720 screen with a 500x300 area gives g_x
            // = 390 and g_y = 210.
            g_x = (bitmap.Width - g_width) / 2;
            g_y = (bitmap.Height - g_height) / 2;
            // The flag is true only while the first control of a pair is set, so its handler
            // returns. Setting the second control with the flag false then fires one handler that
            // reads both values, already current.
            isChangeXY = true;
            main.g_width.Value = g_width;
            isChangeXY = false;
            main.g_height.Value = g_height;
            isChangeXY = true;
            main.g_x.Value = g_x;
            isChangeXY = false;
            main.g_y.Value = g_y;
            // Column and row gaps stay disabled for a new shop.
            main.dg_x.Enabled = false;
            main.dg_y.Enabled = false;
        }
        //初始化编辑
        public void initeEdite(bool isLoad = false)
        {
            // With isLoad true, readUI has already filled cuigs, and copying mainData here would
            // discard the imported data.
            if (!isLoad)
            {
                // The copy is deep, so edits stay out of mainData.Cuigs until getVar assigns cuigs
                // back.
                cuigs = (CustomUIGood)ProjectClass.DeepCopy(mainData.Cuigs);
            }
            #region 数据判断
            // A zero or negative size would give an invalid Bitmap in the later drawing code, so
            // 100 is used instead.
            if (cuigs.Width <= 0) cuigs.Width = 100;
            if (cuigs.Height <= 0) cuigs.Height = 100;
            #endregion
            // Each image is restored only when it was stored. For the close image, textOver also
            // registers the button and the close variable again.
            if (cuigs.CloseImage != null)
            {
                main.btnClose.setText(cuigs.CloseImage.ImagePath, true);
                main.btnClose.returns = new string[] { cuigs.CloseImage.ImagePath };
                closebefore_x = cuigs.CloseImage.X;
                closebefore_y = cuigs.CloseImage.Y;
                textOver(0, main.btnClose);
            }
            if (cuigs.BuyImagePath != "")
            {
                main.btnBuy.setText(cuigs.BuyImagePath, true);
                main.btnBuy.returns = new string[] { cuigs.BuyImagePath };
                textOver(1, main.btnBuy);
            }
            if (cuigs.BuyedImagePath!="")
            {
                main.btnBuyed.setText(cuigs.BuyedImagePath, true);
                main.btnBuyed.returns = new string[] { cuigs.BuyedImagePath };
                textOver(2, main.btnBuyed);
            }
            if (cuigs.Flower != null)
            {
                sfbefore_x = cuigs.Flower.X;
                sfbefore_y = cuigs.Flower.Y;
                main.fontSize.Value = cuigs.Flower.FontSize;
                main.txtBtnFont.setText(cuigs.Flower.FontName, false);
                main.txtBtnFont.objs = new object[] { cuigs.Flower.FontName };
                String[] colorStr = cuigs.Flower.FontCor.Split(',');
                // FontName is updated too, so the next getSurFlourImage call draws with the stored
                // font.
                FontName = cuigs.Flower.FontName;
                // FontCor holds "R,G,B". A string with fewer than three parts throws here.
                main.picColor.BackColor = Color.FromArgb(Convert.ToInt32(colorStr[0]), Convert.ToInt32(colorStr[1]), Convert.ToInt32(colorStr[2]));
            }
            if (cuigs.BgImage != null)
            {
                main.btnBgImage.setText(cuigs.BgImage.ImagePath, true);
                main.btnBgImage.returns = new string[] { cuigs.BgImage.ImagePath };
                bgbefore_x = cuigs.BgImage.X;
                bgbefore_y = cuigs.BgImage.Y;
                textOver(3, main.btnBgImage);
            }
            // g_count must be set before the goods area, because drawGood, run on the next paint,
            // reads it to lay out the cells.
            main.g_count.Value = cuigs.G_count;
            isChangeXY = true;
            main.g_width.Value = cuigs.Width;
            isChangeXY = false;
            main.g_height.Value = cuigs.Height;
            isChangeXY = true;
            main.g_x.Value = cuigs.G_x;
            isChangeXY = false;
            main.g_y.Value = cuigs.G_y;
            // The gap pair is loaded with the same guard pattern as the size and position pairs
            // above.
            isChangeXY = true;
            main.dg_x.Value = cuigs.D_x;
            isChangeXY = false;
            main.dg_y.Value = cuigs.D_y;
            // The goods count is locked once a shop exists, because goods ids map to cells.
            main.g_count.Enabled = false;
            // proGoodImage must run before loadGoodEvent: both walk GoodList, and loadGoodEvent
            // rebuilds that list from the same items.
            proGoodImage();
            // With the default index 0, the first good's row is selected.
            addDataView(cuigs.GoodList);
            if (cuigs.TipsF != null)
            {
                // The checkbox is ticked only when a tip path is stored. When the style is
                // missing, the else branches put in an empty style, so later ImagePath reads in
                // addGood and loadGoodEvent find an object.
                main.chbTipsF.Checked = cuigs.TipsF.ImagePath != "";
                main.btnTipsF.setText(cuigs.TipsF.ImagePath, true);
                main.btnTipsF.returns = new string[] { cuigs.TipsF.ImagePath };
                tipsTextSetOver(main.btnTipsF);
            }
            else cuigs.TipsF = new CustomUIImageStyle();
            if (cuigs.TipsOk != null)
            {
                main.chbTipsOk.Checked = cuigs.TipsOk.ImagePath != "";
                main.btnTipOk.setText(cuigs.TipsOk.ImagePath, true);
                main.btnTipOk.returns = new string[] { cuigs.TipsOk.ImagePath };
                tipsTextSetOver(main.btnTipOk, true);
            }
            else cuigs.TipsOk = new CustomUIImageStyle();
            // Registers each good's variables again and appends its three controls to gdData.
            loadGoodEvent();
            main.picUI.Refresh();
        }
        //文本选中响应函数
        public void textOver(int id, TextButton fileName)
        {
            // The stored path is cut to a file name and loaded with the button's fileIn. A load
            // that returns null falls back to a 1x1 bitmap, so no view below is built from null.
            String fileNameEX = FileClass.getFileName(fileName.returns == null ? "" : fileName.returns[0]);
            //格式：图像格式+"_"+图片路径
            Image temp = ImageClass.SpeedLoadImage(fileName.fileIn, fileNameEX);
            if (temp == null) temp = new Bitmap(1, 1);
            // id picks the piece: 0 close, 1 buy, 2 bought, 3 background, matching the calls in
            // initeEdite.
            if (id == 0)
            {
                // The view is placed at the last committed close position, so choosing another
                // image does not move the button.
                closeImageView = new ViewportBitmap(new Bitmap(temp), 0, 0);
                closeImageView.x = closebefore_x;
                closeImageView.y = closebefore_y;
                // The button name carries cuIndex, so each shop gets its own close button entry in
                // the system button list.
                cuigs.CloseBtnIndex = addButtonEvent(fileName, "关闭商城_" + cuIndex, closebefore_x, closebefore_y);
                closeVarEvent();
            }
            else if (id == 1)//购买响应函数
            {
                //距离零点的偏移量
                cuigs.BuyBtnIndex = addButtonEvent(fileName, "购买_" + cuIndex);
                // The buy image gets no canvas view. Only its button index and relative path,
                // Other\ plus the file name, are kept.
                cuigs.BuyImagePath = "Other\\" + FileClass.getFileName(fileName.TextEX);
            }
            else if (id == 2)//已购买响应函数
            {
                // The empty "kong" image must exist; the generated events switch the bought slot
                // to it.
                kongBitmap("\\Graphics\\Other\\kong.png");
                ViewportBitmap v = new ViewportBitmap(new Bitmap(temp), 0, 0);
                v.Tag = fileName.TextEX;
                cuigs.BuyedImagePath = "Other\\" + FileClass.getFileName(fileName.TextEX);
            }
            else if (id == 3)//背景响应函数
            {
                // Changing the background also redraws and re-saves the flower label image, so the
                // label keeps the current font and colour.
                getSurFlourImage();
                // The background view is built after the label, at the last committed background
                // position.
                bgImageView = new ViewportBitmap(new Bitmap(temp), 0, 0);
                bgImageView.x = bgbefore_x;
                bgImageView.y = bgbefore_y;
            }
            main.picUI.Refresh();
        }

        //获取剩余鲜花图
        public void getSurFlourImage()
        {
            // The label text holds spaces where the icon goes. It is drawn in the current font
            // size, font family and picColor colour.
            Bitmap fontBmp = stringToBitmap(main.picUI.CreateGraphics(), font, FontName, (main.picColor).BackColor, "剩余    朵");//剩余鲜花图
            Image flowerImage = Resources.icon_color_flower;
            Graphics fontGraphics = Graphics.FromImage(fontBmp);
            // The icon is centred over the gap in the text, where the count is drawn at run time.
            fontGraphics.DrawImage(flowerImage, (fontBmp.Width - flowerImage.Width) / 2, (fontBmp.Height - flowerImage.Height) / 2);
            // Written into the project's Other folder under a fixed name. makeControl later adds
            // this file as a picture control.
            ImageClass.SaveImagePng(fontBmp, TempVar.ProjectPath + "\\Graphics\\Other\\剩余鲜花.png");
            // The label view is rebuilt and put back at its committed position.
            surFlowerView = new ViewportBitmap(fontBmp, 0, 0);
            surFlowerView.x = sfbefore_x;
            surFlowerView.y = sfbefore_y;
            main.picUI.Refresh();
        }

        //打开颜色对话框
        public void fontColorChange()
        {
            // The colour is applied only on OK. The flower label image is not redrawn here; that
            // happens the next time getSurFlourImage runs.
            ColorDialogEX cdEx = new ColorDialogEX(true);
            cdEx.ShowDialog();
            if (cdEx.ok)
            {
                main.picColor.BackColor = cdEx.returnColor;
            }
        }

        //制作商品图片
        public void proGoodImage()
        {
            // Clearing first is required, because the loop below only adds to viewList and
            // htBitmap.
            clearUI();
            foreach (CustomUIGoodItem gbmp in cuigs.GoodList)
            {
                // Each bitmap has the good's cell size. The good is drawn at gbmp.X and gbmp.Y on
                // the screen bitmap.
                Bitmap gdbitmap = new Bitmap(gbmp.Width, gbmp.Height); //必须和背景图片一样大
                Graphics g = Graphics.FromImage(gdbitmap);
                // The good's preview image is drawn at its own offset inside the cell. A null
                // result from the byte conversion skips it.
                Image pgimg = ImageClass.BytesToBitmap(gbmp.PreImge);
                if (pgimg != null) g.DrawImage(pgimg, gbmp.Pre_x, gbmp.Pre_y, pgimg.Width, pgimg.Height);

                /***价格***/
                Graphics g1 = Graphics.FromImage(gdbitmap);
                // The price label is built like the flower label: text with a gap, then the icon
                // centred into it, then the whole label pasted at the Pricef offset.
                String[] pricef = gbmp.Pricef.FontCor.Split(',');
                Bitmap pricebmp = stringToBitmap(g1, gbmp.Pricef.FontSize, gbmp.Pricef.FontName, Color.FromArgb(Convert.ToInt32(pricef[0]), Convert.ToInt32(pricef[1]), Convert.ToInt32(pricef[2])), "售价   朵");
                Image flowerImage = Resources.icon_color_flower;
                Graphics fontGraphics = Graphics.FromImage(pricebmp);
                fontGraphics.DrawImage(flowerImage, (pricebmp.Width - flowerImage.Width) / 2, (pricebmp.Height - flowerImage.Height) / 2);
                g.DrawImage(pricebmp, gbmp.Pricef.X, gbmp.Pricef.Y, pricebmp.Width, pricebmp.Height);
                String[] namef = gbmp.Namef.FontCor.Split(',');
                // The name and the extra text are drawn straight onto the cell with their own
                // font, size and R,G,B colour.
                g.DrawString(gbmp.Name, new Font(gbmp.Namef.FontName, gbmp.Namef.FontSize), new SolidBrush(Color.FromArgb(Convert.ToInt32(namef[0])
                    , Convert.ToInt32(namef[1]), Convert.ToInt32(namef[2]))), gbmp.Namef.X, gbmp.Namef.Y);

                /***额外值文本***/
                String[] extf = gbmp.Extralf.FontCor.Split(',');
                g.DrawString(gbmp.Extral, new Font(gbmp.Extralf.FontName, gbmp.Extralf.FontSize), new SolidBrush(Color.FromArgb(Convert.ToInt32(extf[0])
                    , Convert.ToInt32(extf[1]), Convert.ToInt32(extf[2]))), gbmp.Extralf.X, gbmp.Extralf.Y);
                // An empty FrameColor means the cell has no frame.
                if (gbmp.FrameColor != "")
                {
                    /***边框***/
                    String[] fcolor = gbmp.FrameColor.Split(',');
                    GraphicsPath gPath = new GraphicsPath();
                    // Rounded rectangle inset 5 px with a 7 px corner radius. For example, a
                    // 160x93 cell gives a 150x83 frame at (5,5).
                    gPath = getRetPath(new Rectangle(5, 5, gbmp.Width - 10, gbmp.Height - 10), 7);
                    // The inner area is copied before clearing, because Clear wipes the text and
                    // picture already drawn. Only the 5 px margin outside the frame stays
                    // transparent.
                    Image img = gdbitmap.Clone(new Rectangle(5, 5, gbmp.Width - 10, gbmp.Height - 10), PixelFormat.Undefined);
                    g.Clear(Color.Transparent);
                    // Any empty colour part skips the border, but the inner image is still
                    // redrawn.
                    if (fcolor[0] != "" && fcolor[1] != "" && fcolor[2] != "")
                        g.DrawPath(new Pen(Color.FromArgb(Convert.ToInt32(fcolor[0]), Convert.ToInt32(fcolor[1]), Convert.ToInt32(fcolor[2])), 3), gPath);

                    g.DrawImage(img, new Rectangle(5, 5, gbmp.Width - 10, gbmp.Height - 10));
                }

                ViewportBitmap viewBmp = new ViewportBitmap(gdbitmap, 0, 0);
                // The view starts at the good's stored X and Y; gdBitmapChange later snaps it to
                // its cell.
                viewBmp.x = gbmp.X;
                viewBmp.y = gbmp.Y;
                // The Tag keeps the item, so gdBitmapChange can read its Id.
                viewBmp.Tag = gbmp;
                viewList.Add(viewBmp);
                if (htBitmap != null && gdbitmap != null)
                {
                    // htBitmap is keyed by good Id, not list position. goodBitmap looks images up
                    // by Id.
                    if (htBitmap[gbmp.Id] != null) htBitmap[gbmp.Id] = gdbitmap;
                    else htBitmap.Add(gbmp.Id, gdbitmap);
                }
            }
        }

        //提示描述文本选中响应函数
        public void tipsTextSetOver(TextButton fileName, bool isBtn = false)
        {
            String fileNameEX = FileClass.getFileName(fileName.returns == null ? "" : fileName.returns[0]);
            //格式：图像格式+"_"+图片路径
            Image temp = ImageClass.SpeedLoadImage(fileName.fileIn, fileNameEX);
            // A null load returns with nothing changed here, unlike textOver, which falls back to
            // a 1x1 bitmap.
            if (temp == null) return;
            // fileName must be one of the two tip buttons, because the key indexes btnTipList,
            // btnHash and chbHash.
            int key = getKey(fileName);
            btnTipList[key] = new ViewportBitmap(new Bitmap(temp), 0, 0);
            btnTipList[key].openMove = true;
            if (isBtn)//确定按钮
            {
                cuigs.TipsOkBtnIndex = addButtonEvent(fileName, FileClass.getFileNameEx(fileName.TextEX) + "_" + cuIndex);
                // The OK button is always placed at a fixed spot near the screen centre: 90 px
                // left of it and 30 px below it.
                btnTipList[key].x = bitmap.Width / 2 - 90;
                btnTipList[key].y = bitmap.Height / 2 + 30;
            }
            // The path is read from the button stored under the same key, so it names the file
            // just loaded. It is "" when no file is chosen.
            String varPath = FileClass.getFileName((btnHash[key] as TextButton).TextEX) == "" ? "" : "Other\\" + FileClass.getFileName((btnHash[key] as TextButton).TextEX);
            // The style is stored only while its checkbox is ticked. Unticked, the old style in
            // cuigs stays.
            if ((chbHash[key] as CheckBox).Checked)
            {
                // Key 0 fills TipsOk and key 1 fills TipsF, the same pairing as getBtnHash. The
                // tip picture keeps the view's default position 0,0.
                switch (key)
                {
                    case 0:
                        cuigs.TipsOk = new CustomUIImageStyle(varPath, btnTipList[key].x, btnTipList[key].y); break;
                    case 1: cuigs.TipsF = new CustomUIImageStyle(varPath, btnTipList[key].x, btnTipList[key].y); break;
                }
            }
            main.picUI.Refresh();
        }

        //复选框改变
        public void chbChanged(CheckBox chb)
        {
            // Unticking disables only the matching tip button. The style already stored in cuigs
            // is kept.
            bool check = chb.Checked;
            int key = getKey(chb);
            (btnHash[key] as TextButton).Enabled = check;
            main.picUI.Refresh();
        }

        //绘制界面
        public void drawUI(object sender, PaintEventArgs e)
        {
            // The bitmap is recomposed first. changeZoomU then sets zoomU, d_x and d_y, which the
            // drawing below and the mouse handlers use.
            getBitmap();
            changeZoomU(bitmap);
            float picuiwidth = bitmap.Width * zoomU;
            float picuiheight = bitmap.Height * zoomU;
            // Above 1x the bitmap is drawn at its natural size rather than scaled up.
            if (zoomU > 1)
            {
                e.Graphics.DrawImage(bitmap, d_x, d_y, bitmap.Width, bitmap.Height);
                // A translucent band starts just right of the drawn image and is d_x wide, so it
                // mirrors the left band drawn after the if.
                e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(150, 255, 150, 60)), new Rectangle(d_x + bitmap.Width, 0, d_x, main.picUI.Height));
            }
            else
            {
                e.Graphics.DrawImage(bitmap, d_x, d_y, picuiwidth, picuiheight);
                e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(150, 255, 150, 60)), new Rectangle(d_x + (int)picuiwidth, 0, d_x, main.picUI.Height));

            }
            e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(150, 255, 150, 60)), new Rectangle(0, 0, d_x, main.picUI.Height));
        }
        //商品指示区域
        public void drawGood(Graphics g)
        {
            // The cell layout is read from g_count on every call, not from cuigs.
            int count = (int)main.g_count.Value;
            xyHt = new Hashtable();//商品X,Y值容器
            int n = 0;
            // Any count but 6 is one row. For example, width 500, 3 goods and gap 10 give cells
            // (500-20)/3 = 160 wide, at g_x+0, g_x+170 and g_x+340.
            if (main.g_count.Value != 6)
            {
                gwidth = (g_width - dg_xConst * (count - 1)) / count; gheight = g_height;
                for (int i = 0; i < main.g_count.Value; i++)
                {
                    int[] rectXY = { g_x + ((g_width - dg_xConst * (count - 1)) / count) * i + dg_xConst * i,
                                     g_y };
                    g.DrawRectangle(new Pen(new SolidBrush(Color.White), 1), rectXY[0], rectXY[1], gwidth, gheight);
                    // Keys are one-based cell numbers, matching the good Ids that addGood gives
                    // out.
                    xyHt.Add(i + 1, rectXY);
                }
            }
            else if (main.g_count.Value == 6)
            {
                // Six goods form 2 columns by 3 rows. For example, 500x300 with gaps 10 gives
                // cells 245 wide and (300-20)/3 = 93 high.
                gwidth = (g_width - dg_xConst) / 2; gheight = (g_height - dg_yConst * 2) / 3;
                for (int i = 0; i < 3; i++)
                {
                    for (int j = 0; j < 2; j++)
                    {
                        int[] rectXY = { g_x + (gwidth + dg_xConst) * j,
                                         g_y + (gheight + dg_yConst) * i };
                        // Cells are numbered row by row: 1 and 2 in the first row, 3 and 4 in the
                        // second, 5 and 6 in the third.
                        n++;
                        xyHt.Add(n, rectXY);
                        g.DrawRectangle(new Pen(new SolidBrush(Color.White), 1), rectXY[0], rectXY[1], gwidth, gheight);
                    }
                }
            }
            // Records the current cell size so the next added good gets it. The goods views are
            // then snapped to their cells.
            cuitem.Width = gwidth; cuitem.Height = gheight;
            gdBitmapChange();
        }
        //获取相应位图
        public void getBitmap()
        {
            // The layers are drawn from the bottom up: background, close button, goods, flower
            // label, then the white cell outlines on top.
            if (bitmap == null) return;
            Graphics g = Graphics.FromImage(bitmap);
            g.Clear(Color.Transparent);
            g.SmoothingMode = SmoothingMode.HighQuality; //用于确定直线、曲线和已填充区域的边缘的平滑处理
            if (bgImageView != null) bgImageView.draw(g, 0, 0, 0, 0);//底图
            if (closeImageView != null) closeImageView.draw(g, 0, 0, 0, 0); //关闭按钮
            for (int i = 0; i < viewList.Count; i++) { if (viewList[i] != null) viewList[i].draw(g, 0, 0, 0, 0); } //商品图
            if (surFlowerView != null) surFlowerView.draw(g, 0, 0, 0, 0);//剩余鲜花
            drawGood(g);//商品指示区
        }

        #region 画布操作
        //画布点击
        public void picUIMouseDown(object sender, MouseEventArgs e)
        {
            // Only the first view whose MouseClick returns true, tested in the order close,
            // flower, background, shows its committed position in the boxes, so the close button
            // wins where views overlap.
            if (closeImageView != null) closeImageView.IsSelect = false;
            if (bgImageView != null) bgImageView.IsSelect = false;
            if (surFlowerView != null) surFlowerView.IsSelect = false;
            if (closeImageView != null && closeImageView.MouseClick(main.picUI, e, zoomU, false, closeImageView.x, closeImageView.y, true, d_x, d_y))
            {
                isChangeXY = true;
                // The boxes show the committed before_ values, not the view's live position.
                main.z_x.Value = closebefore_x;
                isChangeXY = false;
                main.z_y.Value = closebefore_y;
            }
            else if (surFlowerView != null && surFlowerView.MouseClick(main.picUI, e, zoomU, false, surFlowerView.x, surFlowerView.y, true, d_x, d_y))
            {
                isChangeXY = true;
                main.z_x.Value = sfbefore_x;
                isChangeXY = false;
                main.z_y.Value = sfbefore_y;
            }
            else if (bgImageView != null && bgImageView.MouseClick(main.picUI, e, zoomU, false, bgImageView.x, bgImageView.y, true, d_x, d_y))
            {
                isChangeXY = true;
                main.z_x.Value = bgbefore_x;
                isChangeXY = false;
                main.z_y.Value = bgbefore_y;
            }
        }
        //画布移动
        public void picUIMouseMove(object sender, MouseEventArgs e)
        {
            if ((closeImageView != null) && (closeImageView.IsSelect))
            {
                // While a view is dragged, the boxes follow it. The guard stops z_xyValueChanged
                // from moving the view back to the box value.
                if (closeImageView.MouseMoveIng(main.picUI, e, zoomU, d_x, d_y))
                {
                    isChangeXY = true;
                    main.z_x.Value = closeImageView.x;
                    isChangeXY = false;
                    main.z_y.Value = closeImageView.y;
                }
            }
            else if ((bgImageView != null) && (bgImageView.IsSelect))
            {
                if (bgImageView.MouseMoveIng(main.picUI, e, zoomU, d_x, d_y))
                {
                    isChangeXY = true;
                    main.z_x.Value = bgImageView.x;
                    isChangeXY = false;
                    main.z_y.Value = bgImageView.y;
                }
            }
            else if ((surFlowerView != null) && (surFlowerView.IsSelect))
            {
                if (surFlowerView.MouseMoveIng(main.picUI, e, zoomU, d_x, d_y))
                {
                    isChangeXY = true;
                    main.z_x.Value = surFlowerView.x;
                    isChangeXY = false;
                    main.z_y.Value = surFlowerView.y;
                }
            }

        }
        //画布放开
        public void picUIMouseUp(object sender, MouseEventArgs e)
        {
            // With checAll ticked, a group move has shifted all three views, so each drag is ended
            // and every committed position is read back from the views.
            if (main.checAll.Checked)
            {
                closeImageView.MouseUp(main.picUI);
                bgImageView.MouseUp(main.picUI);
                surFlowerView.MouseUp(main.picUI);
                closebefore_x = closeImageView.x;
                closebefore_y = closeImageView.y;
                bgbefore_x = bgImageView.x;
                bgbefore_y = bgImageView.y;
                sfbefore_x = surFlowerView.x;
                sfbefore_y = surFlowerView.y;
            }
            else if ((closeImageView != null) && (closeImageView.IsSelect))
            {
                closeImageView.MouseUp(main.picUI);
                // The position is committed from the boxes, which picUIMouseMove kept equal to the
                // view's position.
                closebefore_x = (int)main.z_x.Value;
                closebefore_y = (int)main.z_y.Value;
            }
            else if ((bgImageView != null) && (bgImageView.IsSelect))
            {
                bgImageView.MouseUp(main.picUI);
                bgbefore_x = (int)main.z_x.Value;
                bgbefore_y = (int)main.z_y.Value;
            }
            else if ((surFlowerView != null) && (surFlowerView.IsSelect))
            {
                surFlowerView.MouseUp(main.picUI);
                sfbefore_x = (int)main.z_x.Value;
                sfbefore_y = (int)main.z_y.Value;
            }
            main.picUI.Refresh();
        }
        //X，Y值改变
        public void z_xyValueChanged()
        {
            if (isChangeXY) return;
            // Group move: the background goes to the box values, and each goods view moves to its
            // cell corner plus the background position. Close and flower are placed at the
            // background position plus their committed values. For example, background (100,50)
            // and committed close (20,10) put the close button at (120,60).
            if (main.checAll.Checked)
            {
                if (bgImageView != null)
                {
                    bgImageView.setXY((int)main.z_x.Value, (int)main.z_y.Value, zoomU, d_x, d_y);
                    gdBitmapChange(bgImageView.x, bgImageView.y);
                }
                if (closeImageView != null) closeImageView.setXY(bgImageView.x + closebefore_x, bgImageView.y + closebefore_y, zoomU, d_x, d_y);
                if (surFlowerView != null) surFlowerView.setXY(bgImageView.x + sfbefore_x, bgImageView.y + sfbefore_y, zoomU, d_x, d_y);
            }
            else if ((bgImageView != null) && (bgImageView.IsSelect))
            {
                bgImageView.setXY((int)main.z_x.Value, (int)main.z_y.Value, zoomU, d_x, d_y);
            }
            else if ((closeImageView != null) && (closeImageView.IsSelect))
            {
                closeImageView.setXY((int)main.z_x.Value, (int)main.z_y.Value, zoomU, d_x, d_y);
            }
            else if ((surFlowerView != null) && (surFlowerView.IsSelect))
            {
                surFlowerView.setXY((int)main.z_x.Value, (int)main.z_y.Value, zoomU, d_x, d_y);
            }
            // Repaints at most every 100 ms while the boxes change quickly.
            canFresh = isCanRefresh();
            if (canFresh) main.picUI.Refresh();
        }
        //商品区域改变
        public void g_whValueChanged()
        {
            if (isChangeXY) return;
            // Both boxes are read, so a change in either updates the whole size. The next paint
            // recomputes the cells in drawGood.
            g_width = (int)main.g_width.Value;
            g_height = (int)main.g_height.Value;
            main.picUI.Refresh();
        }
        public void g_xyValueChanged()
        {
            if (isChangeXY) return;
            // The area corner is read from both boxes; the cells follow it on the next paint.
            g_x = (int)main.g_x.Value;
            g_y = (int)main.g_y.Value;
            main.picUI.Refresh();
        }
        public void dgxyValueChanged()
        {
            if (isChangeXY) return;
            // Gaps take effect on the next paint, when drawGood recomputes the cells.
            dg_xConst = (int)main.dg_x.Value;
            dg_yConst = (int)main.dg_y.Value;
            main.picUI.Refresh();
        }
        //调整商品区域
        public void gdBitmapChange(int x = 0, int y = 0)
        {
            // Each goods view goes to its cell corner from the last drawGood, shifted by (x, y). A
            // good whose Id has no cell keeps its position.
            for (int i = 0; i < viewList.Count; i++)
            {
                // This local cuitem hides the field of the same name; the template field is not
                // touched here.
                CustomUIGoodItem cuitem = (CustomUIGoodItem)viewList[i].Tag;
                if (xyHt[cuitem.Id] != null) viewList[i].setXY(x + ((int[])xyHt[cuitem.Id])[0], y + ((int[])xyHt[cuitem.Id])[1], zoomU, d_x, d_y);
            }
        }
        #endregion

        //检测范围
        private bool isCanRefresh()
        {
            // Allows a refresh only when at least 100 ms have passed since the last allowed one,
            // and a true result resets the clock. For example, changes at 0, 40 and 120 ms refresh
            // at 0 and 120 but not at 40; a skipped change shows on the next paint.
            DateTime now_dt;
            TimeSpan ts;
            now_dt = DateTime.Now; ;
            ts = now_dt - before_dt;
            if (ts.TotalMilliseconds < 100) return false;
            else
            {
                before_dt = now_dt;
                return true;
            }
        }

        //数据表格操作
        //添加商品
        public void addGood()
        {
            // The limit is the cell count chosen in g_count.
            if (cuigs.GoodList.Count + 1 > (int)main.g_count.Value)
            {
                MessageBox.Show("亲，商品数已达上限了哦>_<!");
                return;
            }
            // The count is confirmed first, because it is locked after the first good is added.
            if (MessageBox.Show("亲，您确定商品个数：" + main.g_count.Value + "个", "友情提示", MessageBoxButtons.YesNo) == DialogResult.No) return;

            // The first deleted Id is reused, otherwise Count+1. For example, with goods 1, 2 and
            // 3, deleting 2 leaves delIDList [2], and the next good gets Id 2.
            if (delIDList.Count > 0) cuitem.Id = delIDList[0];
            else cuitem.Id = cuigs.GoodList.Count + 1;
            cuigs.G_count = (int)main.g_count.Value;
            // The good takes its cell corner from the last paint. When that Id has no cell, X and
            // Y keep the template's earlier values.
            if (xyHt[cuitem.Id] != null) { int[] arr = (int[])xyHt[cuitem.Id]; cuitem.X = arr[0]; cuitem.Y = arr[1]; }
            // At least one tip image is required before goods can be added. The check comes after
            // the id was chosen, so leaving here changes nothing in the list.
            if (cuigs.TipsF.ImagePath == "" && cuigs.TipsOk.ImagePath == "")
            {
                MessageBox.Show("亲，【鲜花不足提示】是必填项哦!", "友情提示");
                main.tabControl1.SelectedIndex = 1;
                return;
            }
            // A separate item is built from the template, so the dialog works on its own object.
            CustomUIGoodItem cuitemTemp = new CustomUIGoodItem(cuitem.Id, cuitem.Width, cuitem.Height, cuitem.X, cuitem.Y);
            //处理商品后返回
            CustomUIData temdata = new CustomUIData(CustomUIData.customUIType.CUI类型_初始化);
            // The dialog fills temdata with the good's controls. The final false marks adding;
            // modGood passes true.
            UIGoodsMake modGood = new UIGoodsMake(cuigs, cuitemTemp, temdata, cuIndex, false);
            modGood.ShowDialog();
            #region 写入新增的商品数据
            if (!modGood.isOk) return;
            cuitemTemp = modGood.cuitem;
            // The goods dialog yields three controls per good (button, bought image, price text),
            // so gdData holds good i at positions i*3 to i*3+2.
            int ctrlPos = (delIDList.Count > 0 && cuigs.GoodList.Count >= cuitem.Id) ? Math.Min((cuitem.Id - 1) * 3, gdData.ControlList.Count) : gdData.ControlList.Count;
            for (int i = 0; i < 3; i++)
            {
                // After OK, temdata must hold at least three controls, because all three are
                // copied.
                gdData.ControlList.Insert(ctrlPos + i, temdata.ControlList[i]);
            }
            #endregion
            main.g_count.Enabled = false;
            if (delIDList.Count > 0)
            {
                // A reused id is inserted at position Id-1, so list order keeps following ids.
                if (cuigs.GoodList.Count >= cuitem.Id) cuigs.GoodList.Insert(cuitem.Id - 1, cuitemTemp);
                else cuigs.GoodList.Add(cuitemTemp);
                delIDList.RemoveAt(0);
            }
            else cuigs.GoodList.Add(cuitemTemp);
            //添加商品后重新绘制商品图片列表
            proGoodImage();
            // The grid is rebuilt with the last row selected.
            addDataView(cuigs.GoodList, cuigs.GoodList.Count - 1);
            main.picUI.Refresh();
        }
        //修改商品
        public void modGood()
        {
            if (main.dataView_good.SelectedRows.Count == 0) return;
            // The row index equals the good's position in GoodList and its control triple, because
            // addDataView adds rows in list order.
            int index = main.dataView_good.SelectedRows[0].Index;
            // The row Tag holds a deep copy, so the dialog edits a copy, and GoodList changes only
            // when the edit is confirmed.
            CustomUIGoodItem cuitemTemp = (CustomUIGoodItem)main.dataView_good.Rows[index].Tag;
            CustomUIData temdata = new CustomUIData(CustomUIData.customUIType.CUI类型_初始化);
            UIGoodsMake modGood = new UIGoodsMake(cuigs, cuitemTemp, temdata, cuIndex, true);
            modGood.ShowDialog();
            #region 替换修改后的商品数据
            if (!modGood.isOk) return;
            cuitemTemp = modGood.cuitem;
            // Replaces the three control slots index*3 to index*3+2 with the dialog's new
            // controls, where both lists have them.
            for (int i = index * 3; i < index * 3 + 3; i++)
            {
                if (i < gdData.ControlList.Count && temdata.ControlList.Count > (i - index * 3))
                {
                    if (gdData.ControlList[i] != null) gdData.ControlList[i] = temdata.ControlList[i - index * 3];
                    else gdData.ControlList.Add(temdata.ControlList[i]);
                }
            }
            #endregion
            if (cuigs.GoodList.Count > index) cuigs.GoodList[index] = cuitemTemp;
            //修改商品后重新绘制商品图片列表
            proGoodImage();
            addDataView(cuigs.GoodList, index);
            main.picUI.Refresh();
        }
        //删除商品
        public void delGood()
        {
            if (main.dataView_good.SelectedRows.Count == 0) return;
            CustomUIGoodItem cuitemTemp = (CustomUIGoodItem)main.dataView_good.SelectedRows[0].Tag;
            if (MessageBox.Show("亲，您确定删除商品：【" + cuitemTemp.Name + "】", "友情提示", MessageBoxButtons.YesNo) == DialogResult.No) return;
            int index = main.dataView_good.SelectedRows[0].Index;
            for (int i = index * 3; i < index * 3 + 3; i++)
            {
                // Nothing is removed when the triple's start lies past the end of the list, for
                // example when there are fewer controls than goods.
                if (index * 3 >= gdData.ControlList.Count) continue;
                // The same position is removed each time, because later entries shift down; this
                // takes out the three controls of this good.
                gdData.ControlList.RemoveAt(index * 3);
            }
            // viewList is kept in step by grid row; a removed good's Id stays free in htBitmap
            // only if it matched index+1.
            if (index < viewList.Count && viewList[index] != null) { viewList.RemoveAt(index); }
            // This looks up by index+1, which matches the Id only while ids follow list order.
            if (htBitmap[index + 1] != null) htBitmap.Remove(index + 1);
            if (index < cuigs.GoodList.Count) cuigs.GoodList.RemoveAt(index);
            // The Id is kept so addGood can hand it out again.
            delIDList.Add(cuitemTemp.Id);
            // Selects the row at the same place, or the new last row when the deleted row was
            // last.
            addDataView(cuigs.GoodList, index == cuigs.GoodList.Count ? index - 1 : index);
            main.picUI.Refresh();
        }
        //表格点击单元格
        public void dataView_goodCellMouseClick()
        {
            if (main.dataView_good.SelectedRows.Count > 0 && main.dataView_good.SelectedRows[0].Tag != null)
            {
                main.btnModGood.Enabled = true;
                main.btnDel.Enabled = true;
            }
        }
        //数据表格双击编辑
        public void dataView_goodCellMouseDoubleClick()
        {
            if (main.dataView_good.SelectedRows.Count <= 0 || main.dataView_good.SelectedRows[0].Tag == null) return;
            modGood();
        }
        //添加表格数据
        public void addDataView(List<CustomUIGoodItem> gdList, int index = 0)
        {
            // All rows are rebuilt. Each row's Tag gets a deep copy of its good, so grid edits
            // never reach the list directly.
            main.dataView_good.Rows.Clear();
            for (int i = 0; i < gdList.Count; i++)
            {
                main.dataView_good.Rows.Add(gdList[i].Name, gdList[i].Price, gdList[i].Extral);
                main.dataView_good.Rows[i].Tag = ProjectClass.DeepCopy(gdList[i]);
            }
            if (main.dataView_good.Rows.Count > 0)
            {
                // index must be inside the new row range; callers pass positions they know are
                // valid.
                main.dataView_good.Rows[index].Selected = true;
                main.btnModGood.Enabled = true;
                main.btnDel.Enabled = true;
            }
        }

        //变量操作
        //添加按钮事件
        private int addButtonEvent(TextButton btn, String strName, int x = 0, int y = 0)
        {
            // 0 is returned when there is no button or the image copy fails, and callers store
            // that 0 as the button index.
            if (btn == null) return 0;
            // The chosen image is copied from Graphics\Other into Graphics\Button. The button
            // entries are created only when copyImage reports success.
            if (ImageClass.copyImage(TempVar.ProjectPath + "\\Graphics\\Other\\" + FileClass.getFileName(btn.TextEX), TempVar.ProjectPath + "\\Graphics\\Button\\"))
            {
                // Makes sure the 1x1 image used by the empty button exists.
                kongBitmap("\\Graphics\\Button\\1-kong.png");
                //查找变量库是否含有空随时间切换按钮在返回序号，没有添加并返回序号
                int count = 0;
                // KongIndex ends up pointing at an existing button named "空", or at the new one
                // appended below.
                for (int i = 0; i < TempVar.Pdata.System.Buttons.Count; i++)
                {
                    // With several buttons named "空", the last one wins.
                    if (TempVar.Pdata.System.Buttons[i].Name == "空")
                    {
                        cuigs.KongIndex = i;
                        count++;
                    }
                }
                if (count == 0)
                {
                    AvgButton kongBtn = new AvgButton(new FileName[2] { new FileName(FileName.typeF.按钮选项, "1-kong.png"), new FileName(FileName.typeF.按钮选项, "1-kong.png") }, "空", x, y);
                    if (!TempVar.Pdata.System.Buttons.Contains(kongBtn)) TempVar.Pdata.System.Buttons.Add(kongBtn);
                    cuigs.KongIndex = TempVar.Pdata.System.Buttons.Count - 1;
                }
                // 查找是否含有相应的按钮没有就添加相应的按钮
                String varName = FileClass.getFileName(btn.TextEX);
                // An existing button with the same name is reused as it is: its image and position
                // are not updated, and no duplicate is added.
                for (int i = 0; i < TempVar.Pdata.System.Buttons.Count; i++)
                {
                    if (TempVar.Pdata.System.Buttons[i].Name == strName)
                    {
                        return i;
                    }
                }
                // Both image slots of the new button use the same file.
                AvgButton confirm = new AvgButton(new FileName[2] { new FileName(FileName.typeF.按钮选项, varName), new FileName(FileName.typeF.按钮选项, varName) }, strName, x, y);
                if (!TempVar.Pdata.System.Buttons.Contains(confirm)) TempVar.Pdata.System.Buttons.Add(confirm);
                return TempVar.Pdata.System.Buttons.Count - 1;
            }
            return 0;
        }
        //添加关闭商城定变量
        private void closeVarEvent()
        {
            //添加记录关闭商城的变量
            for (int i = 0; i < gameData.Data.Count; i++)
            {
                if (gameData.Data[i].Name == "关闭商城_" + cuIndex)
                {
                    cuigs.CloseIndex = i;
                    return;
                }
            }
            gameData.Data.Add(new GameVar.var(gameData.Data.Count + 1, "关闭商城_" + cuIndex));
            cuigs.CloseIndex = gameData.Data.Count - 1;
        }
        //制作高级UI UIMake_E关闭商城按钮事件
        private void closeEvent()
        {
            int count = 0;
            // The jump target in Parameter[0] is filled in below.
            EventCommand de = new EventCommand(EventCommand.EventID.系统_随时间延迟跳转UI, 0, new string[1] { "" });
            Rdata = new CustomUIItem(CustomUIItem.controlType.按键);
            Rdata.IsUserIndex = true;//暂时设为true 以后读取自定义变量
            Rdata.Index = cuigs.CloseIndex;
            Rdata.IsUserVar = false;
            Rdata.X = closebefore_x;
            Rdata.Y = closebefore_y;
            Rdata.Type = CustomUIItem.controlType.按键;
            //查找跳转到的界面
            for (int i = 0; i < TempVar.Pdata.System.CUIList.Count; i++)
            {
                // The last UI whose name contains "菜单" wins; when none matches, the fixed value
                // 10001 is used.
                if (TempVar.Pdata.System.CUIList[i].Name.Contains("菜单"))
                {
                    de.Parameter[0] = i + "";
                    count++;
                }
            }
            if (count == 0)
            {
                de.Parameter[0] = "10001";
            }
            #region 制作按键事件
            if (de != null) Rdata.EventList.Add(de);
            #endregion
            // Appended to mainData, so this must run after makeControl has cleared the control
            // list.
            mainData.ControlList.Add(Rdata);
        }
        //添加控件
        private void addControl(CustomUIItem.controlType index, string path = "", int x = 0, int y = 0)
        {
            // Only picture and number-text types are built. A picture keeps just the file name of
            // path.
            if (index == CustomUIItem.controlType.图片)
            {
                Rdata = new CustomUIItem(CustomUIItem.controlType.图片);
                Rdata.IsUserString = false;
                Rdata.ImagePath1 = FileClass.getFileName(path);
                Rdata.IsUserVar = false;
                Rdata.X = x;
                Rdata.Y = y;
            }
            else if (index == CustomUIItem.controlType.数值滚动文本)
            {
                Rdata = new CustomUIItem(CustomUIItem.controlType.数值滚动文本);
                Rdata.Color = Game_Message.ColorToString(main.picColor.BackColor, true);
                // FlowerIndex comes from loadGoodEvent, which registers the remaining-flowers
                // variable.
                Rdata.Index = cuigs.FlowerIndex;
                Rdata.X = x;
                Rdata.Y = y;
            }
            mainData.ControlList.Add(Rdata);
        }
        //制作商城控件
        private void makeControl()
        {
            // The list is rebuilt from scratch in this order: background, close button, goods
            // pictures, good control triples, then the flower label and its number.
            mainData.ControlList.Clear();
            if (main.btnBgImage.TextEX != "")
                addControl(CustomUIItem.controlType.图片, main.btnBgImage.TextEX, bgbefore_x, bgbefore_y);
            if (main.btnClose.TextEX != "")
                closeEvent();
            // Writes each good's PNG and adds it as a picture control at the good's position.
            goodBitmap();
            for (int i = 0; i < gdData.ControlList.Count; i++)
            {
                mainData.ControlList.Add(gdData.ControlList[i]);
            }
            // The flower label and its number are added only when a background image is chosen.
            if (main.btnBgImage.TextEX != "")
            {
                addControl(CustomUIItem.controlType.图片, TempVar.ProjectPath + "\\Graphics\\Other\\剩余鲜花.png", surFlowerView.x, surFlowerView.y);
                // The count is drawn two-thirds of the way across the label, 5 px to the left,
                // over the gap in "剩余    朵".
                addControl(CustomUIItem.controlType.数值滚动文本, "", surFlowerView.x + (surFlowerView.width) * 2 / 3 - 5, surFlowerView.y);
            }
        }
        //制作商城事件
        private void makeUIEvent()
        {
            // The bought image's file name feeds the switch events for each good.
            String buyedName = FileClass.getFileName(main.btnBuyed.TextEX);
            // Load events are rebuilt on every OK, so old events are not kept.
            mainData.LoadEvent.Clear();
            //商品->已购买
            foreach (CustomUIGoodItem gd in cuigs.GoodList)
            {
                //商品数量计数器

                UIExClass.makeEvent(mainData, EventCommand.EventID.系统_Ex系统数据赋值类, 0, (int)VarComputeUnit.Computer.绑定, "商品_" + cuIndex + "_" + gd.Id, "", gd.GoodExIndex, 0, 1);
                // For each good, the events bind its counter, show the bought image and swap its
                // buy button for the empty one. The IF block switches the slot back to kong.png
                // and restores the buy button, and the price variable is bound last.
                UIExClass.makeEvent(mainData, EventCommand.EventID.系统_商城切换显示, 1, (int)VarComputeUnit.Computer.等于, "已购买_" + cuIndex + "_" + gd.Id, buyedName, gd.BuyedIndex);
                UIExClass.makeEvent(mainData, EventCommand.EventID.系统_随时间换UI按键, 1, (int)VarComputeUnit.Computer.绑定, "购买按钮_" + cuIndex + "_" + gd.Id, "空", gd.BuyVarIndex, cuigs.KongIndex);
                UIExClass.makeEvent(mainData, EventCommand.EventID.IF语句开始);
                {
                    UIExClass.makeEvent(mainData, EventCommand.EventID.系统_商城切换显示, 1, (int)VarComputeUnit.Computer.等于, "已购买_" + cuIndex + "_" + gd.Id, "kong.png", gd.BuyedIndex);
                    UIExClass.makeEvent(mainData, EventCommand.EventID.系统_随时间换UI按键, 1, (int)VarComputeUnit.Computer.绑定, "购买按钮_" + cuIndex + "_" + gd.Id, "购买", gd.BuyVarIndex, cuigs.BuyBtnIndex);
                    UIExClass.makeEvent(mainData, EventCommand.EventID.IF语句结束);
                }
                UIExClass.makeEvent(mainData, EventCommand.EventID.系统_随时间换UI按键, 0, (int)VarComputeUnit.Computer.绑定, "商品价格_" + cuIndex + "_" + gd.Id, "", gd.PricVarIndex, 0, gd.Price);
            }
            UIExClass.makeEvent(mainData, EventCommand.EventID.系统_随时间换UI按键, 0, (int)VarComputeUnit.Computer.绑定, "关闭商城_" + cuIndex, "关闭商城按钮_" + cuIndex, cuigs.CloseIndex, cuigs.CloseBtnIndex); //按钮->关闭商城按钮
            UIExClass.makeEvent(mainData, EventCommand.EventID.系统_商城注销数字, 0, (int)VarComputeUnit.Computer.减, "剩余鲜花数_" + cuIndex, "鲜花数", cuigs.FlowerIndex, 0);//鲜花数滚动文本
            UIExClass.makeEvent(mainData, EventCommand.EventID.系统_商城注销数字, 0, (int)VarComputeUnit.Computer.减, "剩余鲜花数_" + cuIndex, "已花费鲜花数", cuigs.FlowerIndex, cuigs.FlowerExIndex);//已花费鲜花数

            // This command is built by hand instead of through makeEvent. Entry 0 is the flower
            // variable index and entry 5 is the condition text.
            string[] strArr = new string[6];
            strArr[0] = cuigs.FlowerIndex + "";
            strArr[1] = "4";
            strArr[2] = "0";
            strArr[3] = "0";
            strArr[4] = "0";
            // The condition text uses FlowerIndex+1, which is the one-based variable number shown
            // to the user.
            strArr[5] = "数值：[" + ((cuigs.FlowerIndex) + 1) + ":剩余鲜花数_" + cuIndex + "] < 0";
            EventCommand de = new EventCommand(EventCommand.EventID.系统_Ex系统数据赋值类, 0, strArr);
            if (de != null) mainData.LoadEvent.Add(de);
            UIExClass.makeEvent(mainData, EventCommand.EventID.系统_随时间换UI按键, 0, (int)VarComputeUnit.Computer.绑定, "剩余鲜花数_" + cuIndex, "", cuigs.FlowerIndex, 0);//鲜花数滚动文本
            UIExClass.makeEvent(mainData, EventCommand.EventID.IF语句结束);
        }
        //制作提示描述工程
        private void makeTipF()
        {
            // Leaves unless both checkboxes are ticked and both tip buttons have a file, so a tip
            // UI is made only with both parts.
            for (int i = 0; i < chbHash.Count; i++)
            {
                if (!(chbHash[i] as CheckBox).Checked)
                    return;
            }
            for (int i = 0; i < btnHash.Count; i++)
            {
                if ((btnHash[i] as TextButton).TextEX == "")
                    return;
            }
            CustomUIData gddata = new CustomUIData(CustomUIData.customUIType.CUI类型_横向);
            // The tip UI is a deep copy of this shop with the tip picture and OK button added on
            // top. Its OK event returns to this shop, cuIndex.
            gddata = (CustomUIData)ProjectClass.DeepCopy(mainData);
            gddata.Type = CustomUIData.customUIType.CUI类型_横向;
            gddata.Name = mainData.Name + "_鲜花不足";
            Rdata = new CustomUIItem(CustomUIItem.controlType.图片);
            Rdata.ImagePath1 = FileClass.getFileName(gddata.Cuigs.TipsF.ImagePath);
            Rdata.X = gddata.Cuigs.TipsF.X;
            Rdata.Y = gddata.Cuigs.TipsF.Y;
            gddata.ControlList.Add(Rdata);
            //点击确定按钮 
            EventCommand de = new EventCommand(EventCommand.EventID.系统_UI我来调你, 0, new string[1] { "" });
            Rdata = new CustomUIItem(CustomUIItem.controlType.按键);
            Rdata.Index = cuigs.TipsOkBtnIndex;
            Rdata.IsUserVar = false;
            Rdata.X = gddata.Cuigs.TipsOk.X;
            Rdata.Y = gddata.Cuigs.TipsOk.Y;
            Rdata.Type = CustomUIItem.controlType.按键;
            //返回到购买商品界面
            de.Parameter[0] = cuIndex + "";
            if (de != null) Rdata.EventList.Add(de);
            gddata.ControlList.Add(Rdata);

            //保存工程
            if ((TempVar.Pdata.System.CUIList.Count > cuigs.TipsUIIndex && TempVar.Pdata.System.CUIList[cuigs.TipsUIIndex].Cuigs != null && TempVar.Pdata.System.CUIList[cuigs.TipsUIIndex].Cuigs.TipsF != null
                && TempVar.Pdata.System.CUIList[cuigs.TipsUIIndex].Cuigs.TipsF.ImagePath != "")
                  && (TempVar.Pdata.System.CUIList[cuigs.TipsUIIndex].Cuigs.TipsOk != null && TempVar.Pdata.System.CUIList[cuigs.TipsUIIndex].Cuigs.TipsOk.ImagePath != ""))
            {
                TempVar.Pdata.System.CUIList[cuigs.TipsUIIndex] = gddata;
            }
            else
            {
                cuigs.TipsUIIndex = TempVar.Pdata.System.CUIList.Count;
                TempVar.Pdata.System.CUIList.Add(gddata);
            }
            // The copy's TipsUIIndex points back to this shop.
            gddata.Cuigs.TipsUIIndex = cuIndex;
            cuigs.TipsOkBtnIndex = 0;
        }
        //确定按钮事件
        public bool btnOkClick()
        {
            String nullStr = "";
            // The missing images are listed, joined by "、", and the user may still go on.
            if (main.btnClose.TextEX == "" || main.btnBuy.TextEX == "" || main.btnBuyed.TextEX == "" || main.btnBgImage.TextEX == "")
            {
                if (main.btnClose.TextEX == "") nullStr += "【关闭】";
                if (main.btnBuy.TextEX == "") nullStr += nullStr == "" ? "【购买】" : "、" + "【购买】";
                if (main.btnBuyed.TextEX == "") nullStr += nullStr == "" ? "【已购买】" : "、" + "【已购买】";
                if (main.btnBgImage.TextEX == "") nullStr += nullStr == "" ? "【底图】" : "、" + "【底图】";
                if (MessageBox.Show("缺少参数：" + nullStr + "\n" + "确定生成商城？", "提示", MessageBoxButtons.YesNo) == DialogResult.No)
                {
                    return false;
                }
            }
            // Fewer rows than cells asks again before going on.
            if (main.dataView_good.RowCount < main.g_count.Value)
            {
                if (MessageBox.Show("商品个数不够，确定生成商城？", "提示", MessageBoxButtons.YesNo) == DialogResult.No)
                {
                    return false;
                }
            }
            // The order matters: getVar writes cuigs into mainData before the builders read it,
            // and makeTipF runs last because it copies the finished mainData.
            getVar();
            makeControl();
            makeUIEvent();
            makeTipF();
            return true;
        }

        //加载资源&&保存&&导出和导入
        //存储数据
        public void getVar()
        {
            // Paths are saved as Other\ plus the file name, or "" when nothing is chosen.
            // Positions come from the views' live x and y.
            String strPath = FileClass.getFileName(main.btnClose.TextEX) == "" ? "" : "Other\\" + FileClass.getFileName(main.btnClose.TextEX);
            cuigs.CloseImage = new CustomUIImageStyle(strPath, closeImageView.x, closeImageView.y);
            strPath = FileClass.getFileName(main.btnBgImage.TextEX) == "" ? "" : "Other\\" + FileClass.getFileName(main.btnBgImage.TextEX);
            cuigs.BgImage = new CustomUIImageStyle(strPath, bgImageView.x, bgImageView.y);
            // The colour is saved as R,G,B, the format initeEdite and proGoodImage split.
            String strCor = main.picColor.BackColor.R + "," + main.picColor.BackColor.G + "," + main.picColor.BackColor.B;
            cuigs.Flower = new CustomUIFontStyle(font, FontName, strCor, surFlowerView.x, surFlowerView.y);
            cuigs.G_count = (int)main.g_count.Value;
            cuigs.Width = (int)main.g_width.Value;
            cuigs.Height = (int)main.g_height.Value;
            cuigs.G_x = (int)main.g_x.Value;
            cuigs.G_y = (int)main.g_y.Value;
            cuigs.D_x = (int)main.dg_x.Value;
            cuigs.D_y = (int)main.dg_y.Value;
            mainData.Cuigs = cuigs;
        }
        //保存商品位图
        public void goodBitmap()
        {
            for (int i = 0; i < cuigs.GoodList.Count; i++)
            {
                // File names use list position i+1, but the bitmap lookup uses the good's Id; a
                // good with no bitmap is skipped.
                String strPath = TempVar.ProjectPath + "\\Graphics\\Other\\商品_" + cuIndex + "_" + (i + 1) + ".png";
                if (htBitmap[cuigs.GoodList[i].Id] == null) continue;
                Image temp = (Image)htBitmap[cuigs.GoodList[i].Id];
                ImageClass.SaveImagePng(temp, strPath);
                // Each saved image becomes a picture control at the good's stored X and Y.
                addControl(CustomUIItem.controlType.图片, strPath, cuigs.GoodList[i].X, cuigs.GoodList[i].Y);
            }
        }
        //导出商城UI
        public void outGoodUI()
        {
            filePath = new List<string>();
            imageData = new List<byte[]>();
            getVar(); //重新获取UI数据
            //获取图片数据
            imageToByte(cuigs.CloseImage.ImagePath); imageToByte(cuigs.BgImage.ImagePath);
            imageToByte(cuigs.BuyImagePath); imageToByte(cuigs.BuyedImagePath);
            imageToByte(cuigs.TipsF.ImagePath); imageToByte(cuigs.TipsOk.ImagePath);
            //写入数据
            data = new List<byte>();
            // Layout: shop data, path count and paths, image count and length-prefixed images,
            // then tips data.
            data.AddRange(cuigs.writeData());
            DataStructure.WriteData.writeInt(data, filePath.Count);
            for (int i = 0; i < filePath.Count; i++)
            {
                DataStructure.WriteData.writeString(data, filePath[i]);
            }
            DataStructure.WriteData.writeInt(data, imageData.Count);
            for (int i = 0; i < imageData.Count; i++)
            {
                DataStructure.WriteData.writeInt(data, imageData[i].Length);
                data.AddRange(imageData[i]);
            }
            data.AddRange(cuigs.writeTipsData());
            // The total length is written at position 0: the first 4 bytes, which readUI reads
            // before the rest.
            DataStructure.WriteData.writeInt(data, data.Count, 0);
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "商城OUI文件(*.ouiexg)|*.ouiexg";
            sfd.FileName = mainData.Name;
            sfd.Title = "保存商城";
            if (sfd.ShowDialog() == DialogResult.OK)
            {
                if (writeUI(sfd.FileName))
                    MessageBox.Show("导出成功！", "导出商城", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                else
                    MessageBox.Show("导出失败！", "导出商城", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
        //导入商城UI
        public void inputGoodUI()
        {
            filePath = new List<string>();
            imageData = new List<byte[]>();
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "高级OUI文件(*.ouiexg)|*.ouiexg";
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                //检测读取是否成功
                if (readUI(ofd.FileName))
                {
                    // The tip UI is expected right after this shop in the list.
                    cuigs.TipsUIIndex = cuIndex + 1;//重新设置提示商城地址
                    //得到路径和图片数组
                    int len = filePath.Count <= imageData.Count ? filePath.Count : imageData.Count;
                    //创建文件夹
                    FileClass.BulidDir(TempVar.ProjectPath + "\\Graphics\\Other");
                    Boolean ok = false;
                    Boolean isSame = false;
                    for (int i = 0; i < len; i++)
                    {
                        //判断图片是否存在
                        string path = TempVar.ProjectPath + "\\Graphics\\" + filePath[i];
                        // Paths from the file are rejected when they resolve outside the project
                        // Graphics folder, for example through "..".
                        if (!isInGraphicsDir(path)) continue;
                        if (System.IO.File.Exists(path))
                        {
                            // A file with the same MD5 asks nothing and keeps ok's earlier answer.
                            // Once the dialog returns isSame true, later conflicts reuse the first
                            // answer without asking.
                            if (FileClass.GetMD5HashFromFile(path) != FileClass.GetMD5HashFromByte(imageData[i]))
                            {
                                if (!isSame)
                                {
                                    MessageBoxEx me = new MessageBoxEx("提示", "导入素材冲突", "素材文件：\n\n" + "  " + FileClass.getFileName(path) + " 已存在\n\n是否替换？ ", 0, 1);
                                    me.ShowDialog();
                                    ok = me.ok; isSame = me.isSame;
                                }

                            }
                            if (!ok) continue;
                        }
                        // The file is replaced by deleting it and writing the imported bytes.
                        FileClass.DelFile(path);
                        FileClass.ByteToFile(path, imageData[i]);
                    }
                    // gdData is reset so that initeEdite(true), through loadGoodEvent, rebuilds
                    // the control triples from the imported goods.
                    gdData = new CustomUIData(CustomUIData.customUIType.CUI类型_横向);
                    initeEdite(true);//刷新窗口
                    MessageBox.Show("导入成功！", "导入商城", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                    MessageBox.Show("导入失败！", "导入商城", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
        //图片转为字节数据
        public void imageToByte(String path)
        {
            // path is relative to Graphics and is split into folder and file name, so it has to be
            // exactly "folder\name".
            if (System.IO.File.Exists(TempVar.ProjectPath + "\\Graphics\\" + path))
            {
                filePath.Add(path);
                String[] fileArr = path.Split('\\');
                // PNG is detected by a substring in either case. Any other format is redrawn onto
                // a new Bitmap before conversion.
                Boolean isPng = (path.Contains(".png") || path.Contains(".PNG"));
                if (isPng)
                    imageData.Add(ImageClass.BitmapToBytes((Bitmap)ImageClass.SpeedLoadImage(fileArr[0], fileArr[1]), isPng));
                else
                {
                    Image image = ImageClass.SpeedLoadImage(fileArr[0], fileArr[1]);
                    if (image == null) return;
                    Bitmap bitmaptemp = new Bitmap(image.Width, image.Height);
                    Graphics g = Graphics.FromImage(bitmaptemp);
                    g.DrawImage(image, 0, 0, image.Width, image.Height);
                    imageData.Add(ImageClass.BitmapToBytes(bitmaptemp, isPng));
                    bitmaptemp.Dispose();
                }
            }
        }
        //读取写入图片
        public void loadImage(string path, byte[] imageData)
        {
            FileClass.BulidDir(TempVar.ProjectPath + "\\Graphics\\Other");
            // The flags are local, so each call asks on its own. An identical file leaves ok false
            // and is kept as it is.
            Boolean ok = false;//是否替换全部
            Boolean isSame = false;//是否重复
            string mypath = TempVar.ProjectPath + "\\Graphics\\" + path;
            if (!isInGraphicsDir(mypath)) return;
            if (System.IO.File.Exists(mypath))
            {
                if (FileClass.GetMD5HashFromFile(mypath) != FileClass.GetMD5HashFromByte(imageData))
                {
                    if (!isSame)
                    {
                        MessageBoxEx me = new MessageBoxEx("提示", "导入素材冲突", "素材文件：\n\n" + "  " + FileClass.getFileName(mypath) + " 已存在\n\n是否替换？ ", 0, 1);
                        me.ShowDialog();
                        ok = me.ok; isSame = me.isSame;
                    }
                }
                if (!ok) return;
            }
            FileClass.DelFile(mypath);
            FileClass.ByteToFile(mypath, imageData);
        }
        //判断路径是否位于工程Graphics目录内
        private static bool isInGraphicsDir(string path)
        {
            try
            {
                // The trailing separator stops a sibling folder such as "Graphics2" from matching
                // the prefix.
                string baseDir = Path.GetFullPath(TempVar.ProjectPath + "\\Graphics\\");
                // GetFullPath resolves "..", so the prefix test sees the real target. Any
                // exception counts as outside.
                string fullPath = Path.GetFullPath(path);
                return fullPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase);
            }
            catch
            { return false; }
        }
        //导出商品UI
        public bool writeUI(String name)
        {
            try
            {
                // FileMode.Create replaces an existing file. Any exception makes the method return
                // false.
                FileStream fs = new FileStream(name, FileMode.Create);
                BinaryWriter bw = new BinaryWriter(fs);
                bw.Seek(0, SeekOrigin.Begin);
                bw.Write(WriteData.listToByte(data));
                bw.Flush();
                bw.Close();
                fs.Close();
                return true;
            }
            catch
            { return false; }

        }
        //导入商品UI
        public bool readUI(string name)
        {
            try
            {
                StreamReader sr = new StreamReader(name);
                BinaryReader br = new BinaryReader(sr.BaseStream);
                byte[] writeDataLength = new byte[4];
                // The first 4 bytes hold the body length written by outGoodUI; the body is then
                // read in the same order it was written.
                br.Read(writeDataLength, 0, writeDataLength.Length);//读取保存数据长度
                int len = BitConverter.ToInt32(writeDataLength, 0);
                byte[] readData = new byte[len];
                br.Read(readData, 0, readData.Length);//读取历史的保存值
                ReadData rd = new ReadData(readData);
                // cuigs is replaced, and filePath and imageData must already be fresh lists, as
                // inputGoodUI makes them.
                cuigs = new CustomUIGood(rd);
                int n = rd.ReadInt();
                for (int i = 0; i < n; i++)
                {
                    filePath.Add(rd.ReadString());
                }
                n = rd.ReadInt();
                for (int i = 0; i < n; i++)
                {
                    len = rd.ReadInt();
                    byte[] arr = rd.ReadByte(len);
                    imageData.Add(arr);
                }
                // Tips data is read only when bytes remain, so a file that ends before it still
                // loads.
                if (!rd.isReadEnd()) cuigs.readTipsData(rd, cuigs); //为兼容老版本
                return true;
            }
            catch
            { return false; }
        }
        //清空画布
        public void clearUI()
        {
            // Clears the control's surface at once. Emptying both collections lets proGoodImage
            // rebuild them without duplicates.
            main.picUI.CreateGraphics().Clear(Color.Transparent);
            viewList.Clear();
            htBitmap.Clear();
        }
        //加载商品事件和变量
        private void loadGoodEvent()
        {
            gameExData = TempVar.Pdata.GameVarEx;
            strData = TempVar.Pdata.GameStr;
            List<CustomUIGoodItem> gbmptemlist = new List<CustomUIGoodItem>();
            foreach (CustomUIGoodItem item in cuigs.GoodList)
            {
                CustomUIGoodItem gbmp = item;
                // Sizes are floored at 100 here too, because the bitmap below needs a positive
                // size.
                if (gbmp.Width <= 0) gbmp.Width = 100;
                if (gbmp.Height <= 0) gbmp.Height = 100;
                // This bitmap serves only as the drawing surface for measuring the price label,
                // whose width places the price number.
                Bitmap gdbitmap = new Bitmap(gbmp.Width, gbmp.Height); //必须和背景图片一样大
                Graphics g = Graphics.FromImage(gdbitmap);
                String[] pricef = gbmp.Pricef.FontCor.Split(',');
                Bitmap pricebmp = stringToBitmap(g, gbmp.Pricef.FontSize, gbmp.Pricef.FontName, Color.FromArgb(Convert.ToInt32(pricef[0]), Convert.ToInt32(pricef[1]), Convert.ToInt32(pricef[2])), "售价   朵");
                // Every variable name carries cuIndex and the good Id, so names differ per shop
                // and good. The two flower indexes are set again on each pass with the same names.
                gbmp.BuyVarIndex = UIExClass.addData(gameData, strData, "购买按钮_" + cuIndex + "_" + gbmp.Id, true);
                gbmp.PricVarIndex = UIExClass.addData(gameData, strData, "商品价格_" + cuIndex + "_" + gbmp.Id, true);
                cuigs.FlowerIndex = UIExClass.addData(gameData, strData, "剩余鲜花数_" + cuIndex, true);
                gbmp.BuyedIndex = UIExClass.addData(gameData, strData, "已购买_" + cuIndex + "_" + gbmp.Id, false);
                gbmp.GoodExIndex = UIExClass.addExData(gameExData, "商品_" + cuIndex + "_" + gbmp.Id);
                cuigs.FlowerExIndex = UIExClass.addExData(gameExData, "已花费鲜花数");
                //填充事件
                if (gbmp.BuyImage == null) return;
                // Three controls are added per good, in triple order: buy button, bought picture,
                // then price number.
                Rdata = new CustomUIItem(CustomUIItem.controlType.按键);
                Rdata.IsUserIndex = true;
                Rdata.Index = gbmp.BuyVarIndex;
                Rdata.IsUserVar = false;
                Rdata.X = gbmp.X + gbmp.BuyImage.X;
                Rdata.Y = gbmp.Y + gbmp.BuyImage.Y;
                Rdata.Type = CustomUIItem.controlType.按键;
                UIExClass.makeEvent(Rdata, EventCommand.EventID.系统_Ex系统数据赋值类, 0, (int)VarComputeUnit.Computer.绑定, "剩余鲜花数_" + cuIndex, "商品价格_" + cuIndex + "_" + gbmp.Id, cuigs.FlowerIndex, gbmp.PricVarIndex, 0);
                UIExClass.makeEvent(Rdata, EventCommand.EventID.系统_随时间换UI按键, 1, (int)VarComputeUnit.Computer.绑定, "购买按钮_" + cuIndex + "_" + gbmp.Id, "空", gbmp.BuyVarIndex, cuigs.KongIndex);
                UIExClass.makeEvent(Rdata, EventCommand.EventID.系统_商城切换显示, 1, (int)VarComputeUnit.Computer.等于, "已购买_" + cuIndex + "_" + gbmp.Id, FileClass.getFileName(cuigs.BuyedImagePath), gbmp.BuyedIndex);
                UIExClass.makeEvent(Rdata, EventCommand.EventID.系统_随时间数字数组_更新_寒必胜, 1, (int)VarComputeUnit.Computer.绑定, "商品_" + cuIndex + "_" + gbmp.Id, "", gbmp.GoodExIndex, 0, 1);
                UIExClass.makeEvent(Rdata, EventCommand.EventID.系统_随时间数字数组_更新_寒必胜, 1, (int)VarComputeUnit.Computer.绑定, "已花费鲜花数", "商品价格_" + cuIndex + "_" + gbmp.Id, cuigs.FlowerExIndex, gbmp.PricVarIndex);
                UIExClass.makeEvent(Rdata, EventCommand.EventID.系统_商城注销数字, 1, (int)VarComputeUnit.Computer.减, "剩余鲜花数_" + cuIndex, "商品价格_" + cuIndex + "_" + gbmp.Id, cuigs.FlowerIndex, gbmp.PricVarIndex);
                UIExClass.makeEvent(Rdata, EventCommand.EventID.IF语句开始); //IF(变量==数值){
                {
                    UIExClass.makeEvent(Rdata, EventCommand.EventID.系统_商城切换显示, 1, (int)VarComputeUnit.Computer.等于, "已购买_" + cuIndex + "_" + gbmp.Id, "kong.png", gbmp.BuyedIndex);
                    UIExClass.makeEvent(Rdata, EventCommand.EventID.系统_随时间换UI按键, 1, (int)VarComputeUnit.Computer.绑定, "购买按钮_" + cuIndex + "_" + gbmp.Id, "购买按钮_" + cuIndex, gbmp.BuyVarIndex, cuigs.BuyBtnIndex);
                    UIExClass.makeEvent(Rdata, EventCommand.EventID.系统_随时间数字数组_更新_寒必胜, 1, (int)VarComputeUnit.Computer.绑定, "商品_" + cuIndex + "_" + gbmp.Id, "", gbmp.GoodExIndex);

                    // The jump to the tip UI is added only when both tip images are set.
                    if (cuigs.TipsF.ImagePath != "" && cuigs.TipsOk.ImagePath != "")
                    {
                        EventCommand de = new EventCommand(EventCommand.EventID.系统_UI我来调你, 0, new string[1] { "" });
                        de.Parameter[0] = cuigs.TipsUIIndex.ToString();
                        Rdata.EventList.Add(de);
                    }
                    UIExClass.makeEvent(Rdata, EventCommand.EventID.IF语句结束);
                }

                gdData.ControlList.Add(Rdata);
                Rdata = new CustomUIItem(CustomUIItem.controlType.图片);
                Rdata.IsUserString = true;
                Rdata.StringIndex = gbmp.BuyedIndex;// 已购买文本
                Rdata.X = gbmp.X + gbmp.BuyImage.X;
                Rdata.Y = gbmp.Y + gbmp.BuyImage.Y;
                gdData.ControlList.Add(Rdata);
                Rdata = new CustomUIItem(CustomUIItem.controlType.数值滚动文本);
                Rdata.Color = Game_Message.ColorToString(main.picColor.BackColor, true);
                Rdata.Index = gbmp.PricVarIndex;//售价
                // The price number sits over the gap in "售价   朵", two-thirds across and 5 px left.
                Rdata.X = gbmp.X + gbmp.Pricef.X + pricebmp.Width * 2 / 3 - 5;
                Rdata.Y = gbmp.Y + gbmp.Pricef.Y;

                gdData.ControlList.Add(Rdata);
                gbmptemlist.Add(gbmp); //获取临时值
            }
            // GoodList is refilled with the same items, now carrying the variable indexes set
            // above.
            cuigs.GoodList.Clear();
            for (int i = 0; i < gbmptemlist.Count; i++)
            {
                cuigs.GoodList.Add(gbmptemlist[i]);
            }
        }
        //改变显示变量u值
        private void changeZoomU(Bitmap bmp)
        {
            // The smaller ratio fits the whole screen, and the other axis gets the centring
            // offset. For example, a 1000x400 box with a 1280x720 screen gives ratios 0.78 and
            // 0.56, so zoomU is 0.56, the drawn width is 711, and d_x is (1000-711)/2 = 144.
            float zoomU1 = (float)main.picUI.Width / bmp.Width;//对比宽高,取宽度接近的缩放系数
            float zoomU2 = (float)main.picUI.Height / bmp.Height;
            if (zoomU1 < zoomU2)
            {
                zoomU = zoomU1;
                d_x = 0;
                d_y = (main.picUI.Height - (int)(bmp.Height * zoomU)) / 2;
                d_y = d_y < 0 ? 0 : d_y;
            }
            else
            {
                zoomU = zoomU2;
                d_y = 0;
                d_x = (main.picUI.Width - (int)(bmp.Width * zoomU)) / 2;
                d_x = d_x < 0 ? 0 : d_x;
            }
            // Scaling up is capped at 1, and the full-size image is centred on both axes.
            if (zoomU > 1)
            {
                zoomU = 1;
                d_x = (main.picUI.Width - bmp.Width) / 2;
                d_y = (main.picUI.Height - bmp.Height) / 2;
            }
        }
        //制作空按钮
        private void kongBitmap(String path)
        {
            // The 1x1 image is written only when the file is missing, so an existing file is kept.
            if (!System.IO.File.Exists(TempVar.ProjectPath + path))
            {
                Bitmap bitmap = new Bitmap(1, 1);
                ImageClass.SaveImagePng(bitmap, TempVar.ProjectPath + path);
            }
        }
        //转换文字成图片
        private Bitmap stringToBitmap(Graphics g, int fot, string fontName, Color cor, string str)
        {
            // The font size is in points, the default unit of this Font constructor.
            Font font = new Font(fontName, fot);
            return ImageClass.DrawTextToViewportBitmap(g, str, font, cor);
        }
        //绘制圆角
        public GraphicsPath getRetPath(Rectangle rect, int cornerRadius)
        {
            // The corners are arcs of diameter 2r, starting at the top-left and going clockwise,
            // joined by straight edges. For example, rect (5,5,150,83) with radius 7 uses 14x14
            // arc boxes.
            GraphicsPath path = new GraphicsPath();
            path.AddArc(rect.X, rect.Y, cornerRadius * 2, cornerRadius * 2, 180, 90);
            path.AddLine(rect.X + cornerRadius, rect.Y, rect.Right - cornerRadius * 2, rect.Y);
            path.AddArc(rect.X + rect.Width - cornerRadius * 2, rect.Y, cornerRadius * 2, cornerRadius * 2, 270, 90);
            path.AddLine(rect.Right, rect.Y + cornerRadius * 2, rect.Right, rect.Y + rect.Height - cornerRadius * 2);
            path.AddArc(rect.X + rect.Width - cornerRadius * 2, rect.Y + rect.Height - cornerRadius * 2, cornerRadius * 2, cornerRadius * 2, 0, 90);
            path.AddLine(rect.Right - cornerRadius * 2, rect.Bottom, rect.X + cornerRadius * 2, rect.Bottom);
            path.AddArc(rect.X, rect.Bottom - cornerRadius * 2, cornerRadius * 2, cornerRadius * 2, 90, 90);
            path.AddLine(rect.X, rect.Bottom - cornerRadius * 2, rect.X, rect.Y + cornerRadius * 2);
            path.CloseFigure();
            return path;
        }

        //Hashtable的封装
        public Hashtable getBtnHash()
        {
            // Key 0 is the OK button and key 1 is the tip picture. getKey and tipsTextSetOver
            // depend on this pairing.
            return new Hashtable() { { 0, main.btnTipOk }, { 1, main.btnTipsF } };
        }
        public Hashtable getChbHash()
        {
            // Uses the same keys as getBtnHash, so a checkbox and its tip button share one index.
            return new Hashtable() { { 0, main.chbTipsOk }, { 1, main.chbTipsF } };
        }
        /// <summary>
        /// Returns -1 for a control not in the table.
        /// </summary>
        public int getKey(CheckBox cb)
        {
            for (int i = 0; i < chbHash.Count; i++)
            {
                if (chbHash[i] == cb) return i;
            }
            return -1;
        }
        /// <summary>
        /// Compares by reference, like the CheckBox overload, and returns -1 when the button is not
        /// in the table.
        /// </summary>
        public int getKey(TextButton tb)
        {
            for (int i = 0; i < btnHash.Count; i++)
            {
                if (btnHash[i] == (object)tb) return i;
            }
            return -1;
        }
    }
}
