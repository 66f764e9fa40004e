/*
 * Keeps an editable layout of an attributes screen for one CustomUIData. Its ChaAttributes record
 * supplies image paths, text, counts and positions, and the class turns them into ViewportBitmap
 * views placed on a canvas the size of the game screen. The constructor binds the page and the
 * record, and Init must run next: it builds the views, fills the page's controls and creates the
 * grid lists that later calls index. Painting runs drawUI, then GetBitmap, then ChangeZoomU, and
 * the zoomU, d_x and d_y found there are passed to the mouse handlers. The mouse and number-box
 * handlers move views, then write the new positions back into the shared record, keeping the cell,
 * name, value and bar lists aligned by index with ChaAttributesList.
 */
using MelvoBex.Dialog._5;
using MelvoBex.Root;
using DataStructure;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace MelvoBex.Control.SystemData
{
    /// <summary>
    /// Each element exists twice: as a ViewportBitmap field that is drawn and hit-tested, and as a
    /// record inside chaAttributes that is kept with the project data. The handlers here change the
    /// view first and then copy its position into the record. The two therefore agree only after
    /// those copies have run, for example on mouse up or after a typed coordinate.
    /// </summary>
    class AttributesPage_F
    {
        #region private Field

        /// <summary>
        /// 属性背景罩图片
        /// </summary>
        ViewportBitmap attImageView;
        /// <summary>
        /// 背景图片
        /// </summary>
        ViewportBitmap bgImageView;
        /// <summary>
        /// 立绘图片
        /// </summary>
        ViewportBitmap halfImageView;
        /// <summary>
        /// 返回按钮
        /// </summary>
        ViewportBitmap cbtnImageView;
        /// <summary>
        /// 属性名背景
        /// </summary>
        ViewportBitmap nameImageView;
        /// <summary>
        /// 属性名
        /// </summary>
        ViewportBitmap nameTextImageView;
        /// <summary>
        /// 属性区域图片,用于加背景颜色方便调试
        /// </summary>
        Bitmap attAreaImageView;
        /// <summary>
        ///属性区域列表
        /// </summary> 
        List<ViewportBitmap> attAreaImageList;
        /// <summary>
        ///属性名列表
        /// </summary> 
        List<ViewportBitmap> attNameImageList;
        /// <summary>
        ///属性值列表
        /// </summary> 
        List<ViewportBitmap> attValueImageList;
        /// <summary>
        /// 属性值条图片
        /// </summary> 
        Bitmap varBarImageView;
        /// <summary>
        /// 属性值条背景列表
        /// </summary> 
        List<ViewportBitmap> varBarBgImageList;
        /// <summary>
        /// 存钱的钱名
        /// </summary>
        ViewportBitmap moneyNameImageView;
        /// <summary>
        /// 存钱的价钱
        /// </summary>
        ViewportBitmap moneyValueImageView;
        /// <summary>
        /// 存储位置
        /// </summary>
        Point attBgStartLocation, HalfBgStartLocation, HalfStartLocation, NameStartLocation, cloStartLocation;
        /// <summary>
        /// Off-screen canvas that GetBitmap clears and redraws on each paint before drawUI scales
        /// it into picUI. Its size fixes the coordinate space for every view, and ChangeZoomU
        /// divides the picture box size by its width and height.
        /// </summary>
        private Bitmap bitmap;
        /// <summary>
        /// Scale from canvas pixels to picture-box pixels. The constructor seeds it from the height
        /// ratio alone, and ChangeZoomU replaces it on each paint with the smaller of the two
        /// ratios. Every MouseClick and MouseMoveIng call receives it together with d_x and d_y.
        /// </summary>
        private float zoomU = 1.0F;
        /// <summary>
        /// Centring offsets set by ChangeZoomU, where each branch sets one of them to 0. They stay
        /// 0 until the first paint, and they are passed with zoomU to every hit test and move call.
        /// </summary>
        private int d_x, d_y;
        /// <summary>
        /// Set to true at the start of every mouse down and back to false at the end of every mouse
        /// up. Inside this class it is only exposed through IsMouseDraging. The drag logic itself
        /// works from each view's IsSelect flag.
        /// </summary>
        private bool isMouseDraging = false;
        /// <summary>
        /// True only while Init is writing saved values into the page's controls. It is exposed
        /// through IsLoading and is not read anywhere else in this class.
        /// </summary>
        private bool isLoading = false;
        /// <summary>
        /// Position of the dragged element as of the previous mouse event. Mouse down seeds it for
        /// elements that carry others along. Each successful move compares the new position with it
        /// and then overwrites it, and mouse up sets it back to 0 whenever one of the grid lists
        /// has items.
        /// </summary>
        private int mouseMoveStartX = 0;
        private int mouseMoveStartY = 0;
        /// <summary>
        /// Movement of the dragged element during the latest move event, that is, its new position
        /// minus mouseMoveStart. This delta, not the mouse position, is what gets added to linked
        /// views such as the portrait, the name text, the money value or the other grid labels.
        /// </summary>
        private int mouseMoveVarX = 0;
        private int mouseMoveVarY = 0;
        /// <summary>
        /// The page whose picture box is painted and refreshed, and whose picker text boxes, number
        /// boxes, check boxes and colour swatches are read and written throughout.
        /// </summary>
        private AttributesPage attributesPage;
        /// <summary>
        /// The record being edited, the same object as currentCustomUIData.ChaAttributes. The
        /// constructor takes it from there, and AddAttInfo stores it back into both places. It is
        /// null only when the constructor got a null CustomUIData.
        /// </summary>
        private ChaAttributes chaAttributes;
        /// <summary>
        /// Holds the record for the page. AddAttInfo assigns its ChaAttributes so that the page
        /// data and chaAttributes point at the same record after a rebuild.
        /// </summary>
        public CustomUIData currentCustomUIData;
        #endregion

        #region public Property

        /// <summary>
        /// Gives callers the very object this class mutates, so what they read already includes
        /// every edit made here.
        /// </summary>
        public ChaAttributes ChaAttributes
        {
            get { return chaAttributes; }
        }
        /// <summary>
        /// Source bitmap that AddVarBarOrArea copies into each bar cell. It is null until a bar
        /// image loads in Init or textOver, and DoChange rebuilds the bars only while it is set.
        /// </summary>
        public Bitmap VarBarImageView
        {
            get
            {
                return varBarImageView;
            }
        }
        public bool IsMouseDraging
        {
            get
            {
                return isMouseDraging;
            }

            set
            {
                isMouseDraging = value;
            }
        }
        public bool IsLoading
        {
            get
            {
                return isLoading;
            }

            set
            {
                isLoading = value;
            }
        }

        #endregion

        #region Public Method
        /// <summary>
        /// If cUIData is null, the constructor returns early and the fields stay unset. Init and
        /// drawUI then return immediately because chaAttributes is null.
        /// </summary>
        public AttributesPage_F(AttributesPage window, CustomUIData cUIData)
        {
            if (cUIData == null) return;
            // Default start points used by textOver. A first image for an element is placed at its
            // start point, and clearing an element resets its saved position to that point. All
            // start at the origin except the name box, which starts at (30,400).
            this.attBgStartLocation = new Point(0, 0);
            this.HalfBgStartLocation = new Point(0, 0);
            this.HalfStartLocation = new Point(0, 0);
            this.NameStartLocation = new Point(30, 400);
            this.cloStartLocation = new Point(0, 0);
            this.attributesPage = window;
            this.currentCustomUIData = cUIData;
            // A missing record is created and stored on cUIData itself. From here on, the page
            // data and chaAttributes share one object.
            if (cUIData.ChaAttributes == null)
                cUIData.ChaAttributes = new ChaAttributes();
            this.chaAttributes = cUIData.ChaAttributes;
            // The off-screen canvas matches the game screen size. Every element position is in
            // these game pixels, and zoomU maps them onto the picture box.
            bitmap = new Bitmap(TempVar.Pdata.Screen_hash.Width, TempVar.Pdata.Screen_hash.Height);
            // First estimate of the scale, taken from the height ratio only and before any paint.
            // For example, a canvas 720 pixels high in a box 360 pixels high gives 0.5.
            // ChangeZoomU works it out again from both axes on each paint.
            this.zoomU = (float)attributesPage.picUI.Height / bitmap.Height;
            this.isMouseDraging = false;
            this.isLoading = false;
        }
        /// <summary>
        /// Rebuilds the whole editor from the saved record in this order: the single images, the
        /// name text, the number boxes and colour swatches, the grid cells with their name and
        /// value labels and bars, and finally the money labels. It must run after the constructor,
        /// because the grid lists are first created here and other methods index them. Calling it
        /// again clears and refills the lists. A view whose image fails to load keeps whatever it
        /// held before.
        /// </summary>
        public void Init()
        {
            if (chaAttributes == null)
                return;
            // isLoading stays true while controls are filled from the saved data, and goes back to
            // false at the end.
            isLoading = true;
            string filename;
            Image image = null;
            #region 属性背景图片
            // Saved paths have the picker's folder first, in the form fileIn + "\" + name. A
            // leading backslash is added before FileClass.getSubFileName, and the result is loaded
            // relative to the picker's fileIn folder. When SpeedLoadImage returns null, both the
            // view and the picker's text stay as they were.
            if (chaAttributes.AttributesImage != null && !string.IsNullOrEmpty(chaAttributes.AttributesImage.ImagePath))
            {
                filename = FileClass.getSubFileName("\\" + chaAttributes.AttributesImage.ImagePath);
                image = ImageClass.SpeedLoadImage(attributesPage.tbAttributesImage.fileIn, filename);
                if (image != null)
                {
                    attributesPage.tbAttributesImage.setText(chaAttributes.AttributesImage.ImagePath);
                    // The view gets its own Bitmap made from the loaded image and sits at the
                    // saved X and Y. The background, the portrait and the name box below follow
                    // the same load-and-place steps.
                    attImageView = new ViewportBitmap(new Bitmap(image), chaAttributes.AttributesImage.X, chaAttributes.AttributesImage.Y);
                }
            }
            #endregion
            #region 背景图片
            if (chaAttributes.BgImage != null && !string.IsNullOrEmpty(chaAttributes.BgImage.ImagePath))
            {
                filename = FileClass.getSubFileName("\\" + chaAttributes.BgImage.ImagePath);
                image = ImageClass.SpeedLoadImage(attributesPage.tbBgImage.fileIn, filename);
                if (image != null)
                {
                    attributesPage.tbBgImage.setText(chaAttributes.BgImage.ImagePath);
                    // The background's rectangle later becomes the clip region for the portrait,
                    // both in GetBitmap and in MakeHalfImage, so the portrait is visible only
                    // where it overlaps this image.
                    bgImageView = new ViewportBitmap(new Bitmap(image), chaAttributes.BgImage.X, chaAttributes.BgImage.Y);
                }
            }
            #endregion
            #region 立绘图片
            if (chaAttributes.HalfImage != null && !string.IsNullOrEmpty(chaAttributes.HalfImage.ImagePath))
            {
                filename = FileClass.getSubFileName("\\" + chaAttributes.HalfImage.ImagePath);
                image = ImageClass.SpeedLoadImage(attributesPage.tbHalfImage.fileIn, filename);
                if (image != null)
                {
                    attributesPage.tbHalfImage.setText(chaAttributes.HalfImage.ImagePath);
                    // The portrait's saved position is also copied into nubHalfX and nubHalfY
                    // further down, even when no portrait image loads.
                    halfImageView = new ViewportBitmap(new Bitmap(image), chaAttributes.HalfImage.X, chaAttributes.HalfImage.Y);
                }
            }
            #endregion
            #region  属性名图片
            if (chaAttributes.NameImage != null && !string.IsNullOrEmpty(chaAttributes.NameImage.ImagePath))
            {
                filename = FileClass.getSubFileName("\\" + chaAttributes.NameImage.ImagePath);
                image = ImageClass.SpeedLoadImage(attributesPage.tbNameImage.fileIn, filename);
                if (image != null)
                {
                    attributesPage.tbNameImage.setText(chaAttributes.NameImage.ImagePath);
                    // The name box image. InputName can place new name text relative to it, and
                    // moving the box carries the name text along.
                    nameImageView = new ViewportBitmap(new Bitmap(image), chaAttributes.NameImage.X, chaAttributes.NameImage.Y);
                }
            }
            #endregion
            #region 属性名
            // The name text is rendered into a bitmap using a colour built from the four NameColor
            // bytes, then placed at the saved AttNameX and AttNameY. The same text is put into
            // tbNameText.
            if (!string.IsNullOrEmpty(chaAttributes.AttName))
            {
                image = DrawTextToViewportBitmap(chaAttributes.AttName, Color.FromArgb(chaAttributes.NameColor[0], chaAttributes.NameColor[1], chaAttributes.NameColor[2], chaAttributes.NameColor[3]));
                if (image != null)
                {
                    attributesPage.tbNameText.Text = chaAttributes.AttName;
                    nameTextImageView = new ViewportBitmap(new Bitmap(image), chaAttributes.AttNameX, chaAttributes.AttNameY);
                }
            }
            #endregion
            #region 属性值图片
            // The drag image is only a path in the record and has no view on the canvas. This step
            // just mirrors it into the picker, and blanks the picker when the path is empty.
            if (!string.IsNullOrEmpty(chaAttributes.VarBarDragImage))
                attributesPage.tbVarBarDragImage.setText(chaAttributes.VarBarDragImage);
            else attributesPage.tbVarBarDragImage.setText("");
            #endregion

            attributesPage.nudAttributeCount.Value = chaAttributes.AttributeCount;
            // A negative maximum is shown as 0 in the text box, but the saved AttributeMax itself
            // is not changed here.
            attributesPage.tbAttributeMax.setText(chaAttributes.AttributeMax < 0 ? 0 : chaAttributes.AttributeMax);
            #region 返回按钮图片
            // The close button is not a file of its own. Its saved Index selects one of the
            // project's system buttons, and that button's NoneImage file is what gets shown. The
            // block needs both a saved path and a non-null system button list.
            if (chaAttributes.CloseButtonImage != null && !string.IsNullOrEmpty(chaAttributes.CloseButtonImage.ImagePath))
            {
                if (TempVar.Pdata.System.Buttons != null)//确保系统返回按钮存在
                {
                    // The saved close-button index is clamped to the last system button. For
                    // example, index 5 with 3 buttons becomes 2. If there are no buttons at all,
                    // the index becomes -1 and the lookup below fails.
                    if (TempVar.Pdata.System.Buttons.Count <= chaAttributes.CloseButtonImage.Index)//限定存储范围
                        chaAttributes.CloseButtonImage.Index = TempVar.Pdata.System.Buttons.Count - 1;
                    filename = TempVar.Pdata.System.Buttons[chaAttributes.CloseButtonImage.Index].NoneImage.name;
                    image = ImageClass.SpeedLoadImage(attributesPage.tbCloseButtonImage.fileIn, filename);
                    if (image != null)
                    {
                        // The picker shows the index, and returns is set to a one-item array
                        // holding the index as text. textOver parses that same form with int.Parse
                        // when a close button is picked again.
                        attributesPage.tbCloseButtonImage.setText(chaAttributes.CloseButtonImage.Index);
                        attributesPage.tbCloseButtonImage.returns = new string[1] { chaAttributes.CloseButtonImage.Index.ToString() };
                        cbtnImageView = new ViewportBitmap(new Bitmap(image), chaAttributes.CloseButtonImage.X, chaAttributes.CloseButtonImage.Y);
                    }
                }
            }
            #endregion
            // A stored ColumnCount of 0 is shown as 1 so that the layout division has a valid
            // divisor once the control feeds it back.
            attributesPage.nudColumnCount.Value = chaAttributes.ColumnCount == 0 ? 1 : chaAttributes.ColumnCount;//列数,最小为1
            // Negative spacings are shown as 0. As with the maximum, only the control gets the
            // clamped value.
            attributesPage.nubRowSpacing.Value = chaAttributes.RowSpacing < 0 ? 0 : chaAttributes.RowSpacing;//行间距
            attributesPage.nubColumnSpacing.Value = chaAttributes.ColumnSpacing < 0 ? 0 : chaAttributes.ColumnSpacing;//列间距
            // The portrait coordinates are copied into nubHalfX and nubHalfY whether or not a
            // portrait loaded, so these boxes show the saved HalfImage position.
            attributesPage.nubHalfX.Value = chaAttributes.HalfImage.X;//立绘图片X坐标
            attributesPage.nubHalfY.Value = chaAttributes.HalfImage.Y;//立绘图片Y坐标
            // A missing colour shows as fully transparent black in the swatch. The value swatch
            // set just below matters beyond display, because its BackColor is the colour used to
            // render the attribute name, value and money labels.
            if (chaAttributes.NameColor != null)
            {
                attributesPage.picNameColor.BackColor = Color.FromArgb(chaAttributes.NameColor[0], chaAttributes.NameColor[1], chaAttributes.NameColor[2], chaAttributes.NameColor[3]);
            }
            else
                attributesPage.picNameColor.BackColor = Color.FromArgb(0, 0, 0, 0);
            if (chaAttributes.ValueColor != null)
            {
                attributesPage.picValueColor.BackColor = Color.FromArgb(chaAttributes.ValueColor[0], chaAttributes.ValueColor[1], chaAttributes.ValueColor[2], chaAttributes.ValueColor[3]);
            }
            else
                attributesPage.picValueColor.BackColor = Color.FromArgb(0, 0, 0, 0);
            #region 属性值部分
            // These two boxes are restored before the grid is built. The label loop reads
            // chbShowMax to choose the value text, and GetBitmap reads chbShowVarBar to decide
            // whether bars are drawn.
            attributesPage.chbShowVarBar.Checked = chaAttributes.IsShowVarBar;
            attributesPage.chbShowMax.Checked = chaAttributes.IsShowMax;
            // Both selection boxes are zeroed, since no view is selected right after a load.
            attributesPage.nubSelectX.Value = 0;
            attributesPage.nubSelectY.Value = 0;
            // Each list is created once and cleared on later calls. Every grid list is therefore
            // non-null and empty before rebuilding, so the loops below can call Add and the paint
            // and mouse code can test Count even when the attribute count is zero.
            if (attAreaImageList == null) attAreaImageList = new List<ViewportBitmap>();
            else
                attAreaImageList.Clear();
            if (attNameImageList == null) attNameImageList = new List<ViewportBitmap>();
            else
                attNameImageList.Clear();
            if (attValueImageList == null) attValueImageList = new List<ViewportBitmap>();
            else
                attValueImageList.Clear();
            if (varBarBgImageList == null) varBarBgImageList = new List<ViewportBitmap>();
            else
                varBarBgImageList.Clear();
            // This translucent fill makes each attribute cell visible on the canvas. The width and
            // height come from SingleWidth and SingleHeigth, which must both be positive for the
            // Bitmap to be created.
            attAreaImageView = new Bitmap(chaAttributes.SingleWidth, chaAttributes.SingleHeigth);
            // The fill covers the whole cell bitmap. AddVarBarOrArea copies this bitmap into each
            // cell, so every cell shows the same tint.
            Graphics g = Graphics.FromImage(attAreaImageView);
            g.FillRectangle(new SolidBrush(Color.FromArgb(150, 255, 250, 160)), new Rectangle(0, 0, chaAttributes.SingleWidth, chaAttributes.SingleHeigth));
            g.Dispose();
            #region 创建属性名和属性框
            if (chaAttributes.ChaAttributesList != null)
            {
                // The saved item list is grown with empty items or trimmed from the end until it
                // matches AttributeCount. Every later loop can then index items, name images and
                // value images with the same i.
                while (chaAttributes.ChaAttributesList.Count != chaAttributes.AttributeCount)//是否保持数目同步，若不保持false则存储有错误！！
                {
                    // Each pass either removes one item from the end or appends one empty
                    // ChaAttributesItem. Items past AttributeCount are dropped from the end, along
                    // with their names and values.
                    if (chaAttributes.ChaAttributesList.Count > chaAttributes.AttributeCount)
                        chaAttributes.ChaAttributesList.RemoveAt(chaAttributes.ChaAttributesList.Count - 1);
                    if (chaAttributes.ChaAttributesList.Count < chaAttributes.AttributeCount)
                        chaAttributes.ChaAttributesList.Add(new ChaAttributesItem());
                }
            }
            // The grid and its labels are built only from item 0's saved offsets. The other items
            // are laid out again from AttStart and the spacing, so per-item positions saved for
            // items 1 and up are not used here.
            if (chaAttributes.AttributeCount >= 0)
            {
                // Cells and labels are built only when at least one item exists. With none, every
                // grid list stays empty after the clearing above.
                if (chaAttributes.ChaAttributesList.Count > 0)
                {
                    // Cells start at the saved grid origin AttStartX, AttStartY. Because isArea is
                    // true, they are marked movable and resizable.
                    attAreaImageList = AddVarBarOrArea(chaAttributes.AttStartX, chaAttributes.AttStartY, attAreaImageView, true);
                    #region 创建属性名图片列表

                    // One name label and one value label are made per item, in item order, so
                    // label i belongs to item i. A null item is skipped and adds no labels.
                    for (int i = 0; i < chaAttributes.ChaAttributesList.Count; i++)
                    {
                        ChaAttributesItem chaAttItem = chaAttributes.ChaAttributesList[i];
                        if (chaAttItem == null) continue;
                        // An item with no name shows the fixed default label text. DoChange and
                        // AddAttInfo use the same text for unnamed items.
                        if (!string.IsNullOrEmpty(chaAttItem.Name))
                            filename = chaAttItem.Name;
                        else filename = "属性";
                        // Names are drawn in the colour of the value swatch picValueColor, the
                        // same colour as the values, not in NameColor.
                        image = DrawTextToViewportBitmap(filename, attributesPage.picValueColor.BackColor);
                        if (image != null)
                            attNameImageList.Add(new ViewportBitmap((Bitmap)image, 0, 0));
                        #region 创建属性值图片列表
                        if (attributesPage.chbShowMax.Checked)
                        {
                            // Values show as placeholders made of the number plus one, zero-padded
                            // to three digits. For example, Attribute 4 with AttributeMax 99 gives
                            // "[V005]/[V100]".
                            filename = "[V" + string.Format("{0:D3}", chaAttItem.Attribute + 1) + "]" + "/" + "[V" + string.Format("{0:D3}", chaAttributes.AttributeMax + 1) + "]";
                            image = DrawTextToViewportBitmap(filename, attributesPage.picValueColor.BackColor);
                            if (image != null)
                                attValueImageList.Add(new ViewportBitmap((Bitmap)image, 0, 0));
                        }
                        else
                        {
                            // Without the maximum, only the item's own placeholder is drawn. For
                            // example, Attribute 4 shows "[V005]".
                            filename = "[V" + string.Format("{0:D3}", chaAttItem.Attribute + 1) + "]";
                            image = DrawTextToViewportBitmap(filename, attributesPage.picValueColor.BackColor);
                            if (image != null)
                                attValueImageList.Add(new ViewportBitmap((Bitmap)image, 0, 0));
                        }
                        #endregion
                    }
                    #endregion
                    // AddOther lays the labels out with the same row and column steps as the
                    // cells, starting from item 0's saved name and value offsets. It indexes up to
                    // AttributeCount - 1, so each label list needs that many entries.
                    attNameImageList = AddOther(chaAttributes.ChaAttributesList[0].AttNameX, chaAttributes.ChaAttributesList[0].AttNameY, attNameImageList);
                    attValueImageList = AddOther(chaAttributes.ChaAttributesList[0].AttValueX, chaAttributes.ChaAttributesList[0].AttValueY, attValueImageList);
                    #region 属性背景进度条
                    if (chaAttributes.VarBarBgImage != null && !string.IsNullOrEmpty(chaAttributes.VarBarBgImage.ImagePath))
                    {
                        filename = FileClass.getSubFileName("\\" + chaAttributes.VarBarBgImage.ImagePath);
                        image = ImageClass.SpeedLoadImage(attributesPage.tbVarBarBgImage.fileIn, filename);
                        if (image != null)
                        {
                            // The loaded bar image is copied into varBarImageView. AddVarBarOrArea
                            // copies it again for each cell, and DoChange reuses it when the count
                            // changes. Bar cells are built with isArea false, so they are not made
                            // resizable.
                            varBarImageView = new Bitmap((Bitmap)image);
                            attributesPage.tbVarBarBgImage.setText(chaAttributes.VarBarBgImage.ImagePath);
                            // The bar grid starts from item 0's saved bar position rather than
                            // AttStart, so a bar layout moved by the user is restored.
                            varBarBgImageList = AddVarBarOrArea(chaAttributes.ChaAttributesList[0].VarBarX, chaAttributes.ChaAttributesList[0].VarBarY, varBarImageView, false);
                        }
                    }
                    #endregion
                }
            }

            #endregion
            #endregion
            #region 钱包部分
            // Money labels are built only while IsUseMoney is set. The name label needs a
            // non-empty MoneyName, but the value placeholder is drawn either way, at MoneyValueX
            // and MoneyValueY.
            if (chaAttributes.IsUseMoney)
            {
                if (!string.IsNullOrEmpty(chaAttributes.MoneyName))
                {
                    image = DrawTextToViewportBitmap(chaAttributes.MoneyName, attributesPage.picValueColor.BackColor);
                    if (image != null)
                        moneyNameImageView = new ViewportBitmap((Bitmap)image, chaAttributes.MoneyNameX, chaAttributes.MoneyNameY);
                }
                // The placeholder follows the same rule as the attribute values: MoneyValue + 1,
                // padded to three digits. A MoneyValue of 11 shows "[V012]".
                filename = "[V" + string.Format("{0:D3}", chaAttributes.MoneyValue + 1) + "]";
                image = DrawTextToViewportBitmap(filename, attributesPage.picValueColor.BackColor);
                if (image != null)
                    moneyValueImageView = new ViewportBitmap((Bitmap)image, chaAttributes.MoneyValueX, chaAttributes.MoneyValueY);
            }
            #endregion
            filename = null;
            image = null;
            // Loading ends before the repaint is requested, so the flag is already false while
            // picUI repaints.
            isLoading = false;
            attributesPage.picUI.Refresh();
        }

        /// <summary>
        /// 创建属性和属性值条区域
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="currentImage"></param>
        /// <param name="isArea">  属性的一个区域和属性值条的区别.</param>
        /// <returns></returns>
        List<ViewportBitmap> AddVarBarOrArea(int x, int y, Bitmap currentImage, bool isArea = true)
        {
            // Builds one ViewportBitmap per attribute, in row-major order from the given top-left
            // point, each holding its own copy of currentImage. The result replaces the caller's
            // list, so the earlier views and their selection state are discarded. ColumnCount is
            // used as a divisor and must not be 0.
            List<ViewportBitmap> vbList = new List<ViewportBitmap>();
            // row counts the full rows and col counts the cells left over for a last, partial row.
            // For example, 5 attributes in 2 columns gives row = 2 and col = 1.
            int row = chaAttributes.AttributeCount / chaAttributes.ColumnCount;//行
            int col = chaAttributes.AttributeCount % chaAttributes.ColumnCount;//列
            // pointX and poinY hold the top-left of the next cell to add.
            int pointX = x, poinY = y;
            if (vbList == null)
                vbList = new List<ViewportBitmap>();
            else vbList.Clear();
            for (int i = 1; i <= row; i++)
            {
                // The first cell of each new row goes back to the left edge x.
                if (i > 1)
                    pointX = x;
                // j runs from 1, so after placing cell j the next cell sits j steps to the right
                // of x.
                for (int j = 1; j <= chaAttributes.ColumnCount; j++)
                {
                    // Each cell gets its own copy of the bitmap, so resizing or disposing one cell
                    // does not touch the others.
                    vbList.Add(new ViewportBitmap(new Bitmap(currentImage), pointX, poinY));
                    // The horizontal step is SingleWidth + RowSpacing and the vertical step is
                    // SingleHeigth + ColumnSpacing. With x = 20, width 100 and spacing 10, the
                    // columns start at 20 and 130. With y = 30, height 40 and spacing 5, the rows
                    // start at 30, 75 and 120, so the fifth of 5 cells sits at (20,120).
                    pointX = x + (chaAttributes.SingleWidth + chaAttributes.RowSpacing) * j;//下一行的开始点
                }
                // After a full row, y moves down i row steps from the origin, not from the
                // previous row.
                poinY = y + (chaAttributes.SingleHeigth + chaAttributes.ColumnSpacing) * i;//下一个开始点
            }
            // The leftover cells form one more row below the full rows, starting again at x. With
            // 5 items in 2 columns, this adds a single cell at the start of row three.
            if (col != 0)
            {
                pointX = x;
                for (int j = 1; j <= col; j++)
                {
                    vbList.Add(new ViewportBitmap(new Bitmap(currentImage), pointX, poinY));
                    pointX = x + (chaAttributes.SingleWidth + chaAttributes.RowSpacing) * j;
                }
            }
            // Only attribute areas can be dragged and resized. Bars keep the flags that
            // ViewportBitmap gives them by default.
            if (isArea) //属性区域处理
            {
                for (int i = 0; i < vbList.Count; i++)
                {
                    vbList[i].CanMove = true;
                    vbList[i].openSize = true;//属性区域支持缩放  
                }
            }
            return vbList;
        }
        /// <summary>
        /// 为属性区域和属性值条生成坐标
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="vbList"></param>
        /// <returns></returns>
        List<ViewportBitmap> AddOther(int x, int y, List<ViewportBitmap> vbList)
        {
            // Repositions an existing list onto the grid in place instead of making new views, so
            // the labels keep their bitmaps and only get a new x and y. It walks the same
            // row-major order with the same steps as AddVarBarOrArea, so label i sits at the same
            // offset from (x,y) as cell i does from its own origin. For example, with origin
            // (40,30), width 100 and spacing 10, label 2 goes to (150,30).
            int vbIndex = 0;
            int row = chaAttributes.AttributeCount / chaAttributes.ColumnCount;//行
            int col = chaAttributes.AttributeCount % chaAttributes.ColumnCount;//列
            int pointX = x, poinY = y;
            for (int i = 1; i <= row; i++)
            {
                if (i > 1)
                    pointX = x;
                for (int j = 1; j <= chaAttributes.ColumnCount; j++)
                {
                    // vbIndex counts the views placed so far. The list must hold at least
                    // AttributeCount entries, and any entries beyond that are left where they
                    // were.
                    vbList[vbIndex].x = pointX;
                    vbList[vbIndex].y = poinY;
                    pointX = x + (chaAttributes.SingleWidth + chaAttributes.RowSpacing) * j;//下一行的开始点
                    vbIndex++;
                }
                poinY = y + (chaAttributes.SingleHeigth + chaAttributes.ColumnSpacing) * i;//下一个开始点
            }
            if (col != 0)
            {
                pointX = x;
                for (int j = 1; j <= col; j++)
                {
                    vbList[vbIndex].x = pointX;
                    vbList[vbIndex].y = poinY;
                    pointX = x + (chaAttributes.SingleWidth + chaAttributes.RowSpacing) * j;
                    vbIndex++;
                }
            }
            // The same list object comes back, and callers assign it to their field again.
            return vbList;
        }

        /// <summary>
        /// 获得选择的文件名路径
        /// </summary>
        /// <param name="currentImageFile"></param>
        /// <param name="type"></param>
        public void textOver(TextButton currentImageFile, AttImageType type)
        {
            // Applies a file or button chosen in a picker to the matching element. An empty or
            // failed load clears that element and resets its saved position to a default.
            string filename;
            Image image;
            int btnIndex;
            // Only the close-button type reads a system button. The file loaded for it is that
            // button's MoveImage, whereas Init displays the NoneImage of the same index. Every
            // other type takes a file path from returns[0].
            if (type == AttImageType.CloseButtonImage)
            {
                // For the close button, returns[0] holds a system button index, not a path. That
                // index selects which button's image is loaded.
                btnIndex = int.Parse(currentImageFile.returns[0]);
                filename = TempVar.Pdata.System.Buttons[btnIndex].MoveImage.name;
                // The project's Graphics prefix and the picker's own folder are stripped so
                // filename is relative to fileIn. The saved path is then rebuilt as fileIn + "\" +
                // filename.
                filename = filename.Replace(TempVar.ProjectPath + "\\Graphics\\", "");
                // For example, ProjectPath\Graphics\Face\a.png with fileIn Face becomes Face\a.png
                // after the first Replace and a.png after the second. A name that is already
                // relative to fileIn passes through both steps unchanged.
                if (filename.StartsWith(currentImageFile.fileIn))
                {
                    filename = filename.Replace(currentImageFile.fileIn + "\\", string.Empty);
                }
                image = ImageClass.SpeedLoadImage(currentImageFile.fileIn, filename);
            }
            else
            {
                // Only the close button records an index. The -1 set here is never stored, because
                // no other case reads btnIndex.
                btnIndex = -1;
                // With no picker result the name is empty, and it goes through the same stripping
                // and loading. If nothing loads, the switch below clears the element.
                filename = currentImageFile.returns == null ? "" : currentImageFile.returns[0];
                filename = filename.Replace(TempVar.ProjectPath + "\\Graphics\\", "");
                if (filename.StartsWith(currentImageFile.fileIn))
                {
                    filename = filename.Replace(currentImageFile.fileIn + "\\", string.Empty);
                }
                image = ImageClass.SpeedLoadImage(currentImageFile.fileIn, filename);
            }

            // Each case either clears the element when image is null (view removed, path emptied,
            // saved position reset to that element's start point) or installs the new image. Paths
            // are saved as fileIn + "\" + filename, the same form Init later passes to
            // getSubFileName.
            switch (type)
            {
                case AttImageType.BackImage:
                    if (image == null)
                    {
                        bgImageView = null;
                        chaAttributes.BgImage.ImagePath = string.Empty;
                        chaAttributes.BgImage.X = HalfBgStartLocation.X;
                        chaAttributes.BgImage.Y = HalfBgStartLocation.Y;
                    }
                    else
                    {
                        // An element that already had an image keeps its current position. A
                        // first-time image uses the remembered start location instead.
                        if (!string.IsNullOrEmpty(chaAttributes.BgImage.ImagePath))
                            HalfBgStartLocation = new Point(chaAttributes.BgImage.X, chaAttributes.BgImage.Y);
                        // The view gets its own copy of the loaded image at the chosen start
                        // point. The record's X and Y are set to that same point, so the view and
                        // the record agree.
                        bgImageView = new ViewportBitmap(new Bitmap(image), HalfBgStartLocation.X, HalfBgStartLocation.Y);
                        chaAttributes.BgImage.ImagePath = currentImageFile.fileIn + "\\" + filename;
                        chaAttributes.BgImage.X = HalfBgStartLocation.X;
                        chaAttributes.BgImage.Y = HalfBgStartLocation.Y;
                    }
                    break;
                case AttImageType.HalfImage:
                    if (image == null)
                    {
                        halfImageView = null;
                        chaAttributes.HalfImage.ImagePath = string.Empty;
                        chaAttributes.HalfImage.X = HalfStartLocation.X;
                        chaAttributes.HalfImage.Y = HalfStartLocation.Y;
                    }
                    else
                    {
                        // A portrait that already had an image keeps its current place. A first
                        // portrait starts at the background's saved corner, so it begins aligned
                        // with the region that clips it.
                        if (!string.IsNullOrEmpty(chaAttributes.HalfImage.ImagePath))
                            HalfStartLocation = new Point(chaAttributes.HalfImage.X, chaAttributes.HalfImage.Y);
                        else
                            HalfStartLocation = new Point(chaAttributes.BgImage.X, chaAttributes.BgImage.Y);
                        halfImageView = new ViewportBitmap(new Bitmap(image), HalfStartLocation.X, HalfStartLocation.Y);
                        chaAttributes.HalfImage.ImagePath = currentImageFile.fileIn + "\\" + filename;
                        chaAttributes.HalfImage.X = HalfStartLocation.X;
                        chaAttributes.HalfImage.Y = HalfStartLocation.Y;
                    }
                    break;
                case AttImageType.AttImage:
                    if (image == null)
                    {
                        attImageView = null;
                        chaAttributes.AttributesImage.ImagePath = string.Empty;
                        chaAttributes.AttributesImage.X = attBgStartLocation.X;
                        chaAttributes.AttributesImage.Y = attBgStartLocation.Y;
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(chaAttributes.AttributesImage.ImagePath))
                            attBgStartLocation = new Point(chaAttributes.AttributesImage.X, chaAttributes.AttributesImage.Y);
                        attImageView = new ViewportBitmap(new Bitmap(image), attBgStartLocation.X, attBgStartLocation.Y);
                        chaAttributes.AttributesImage.ImagePath = currentImageFile.fileIn + "\\" + filename;
                        chaAttributes.AttributesImage.X = attBgStartLocation.X;
                        chaAttributes.AttributesImage.Y = attBgStartLocation.Y;
                    }
                    break;
                case AttImageType.NameImage:
                    if (image == null)
                    {
                        nameImageView = null;
                        chaAttributes.NameImage.ImagePath = string.Empty;
                        chaAttributes.NameImage.X = NameStartLocation.X;
                        chaAttributes.NameImage.Y = NameStartLocation.Y;
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(chaAttributes.NameImage.ImagePath))
                            NameStartLocation = new Point(chaAttributes.NameImage.X, chaAttributes.NameImage.Y);
                        // A first name box starts at NameStartLocation, which is (30,400) unless
                        // an earlier name box image has updated the field.
                        nameImageView = new ViewportBitmap(new Bitmap(image), NameStartLocation.X, NameStartLocation.Y);
                        chaAttributes.NameImage.ImagePath = currentImageFile.fileIn + "\\" + filename;
                        chaAttributes.NameImage.X = NameStartLocation.X;
                        chaAttributes.NameImage.Y = NameStartLocation.Y;
                    }
                    break;
                case AttImageType.VarBarBackImage:
                    if (image == null)
                    {
                        // Clearing the bar image drops every bar view by replacing the list with a
                        // new empty one. It also nulls the source bitmap, so DoChange will not
                        // rebuild bars. The record's X and Y go to the grid origin.
                        varBarBgImageList = new List<ViewportBitmap>();
                        varBarImageView = null;
                        chaAttributes.VarBarBgImage.ImagePath = string.Empty;
                        chaAttributes.VarBarBgImage.X = chaAttributes.AttStartX;
                        chaAttributes.VarBarBgImage.Y = chaAttributes.AttStartY;
                    }
                    else
                    {
                        // Here the loaded image itself becomes the bar source, without the copy
                        // that Init makes. AddVarBarOrArea still gives each bar cell its own copy.
                        varBarImageView = (Bitmap)image;
                        // A newly chosen bar image is laid out from AttStart, two thirds down the
                        // cell. For example, a height of 60 puts it at AttStartY + 40. Item 0's
                        // bar position is set to the same point so that Init rebuilds it there.
                        varBarBgImageList = AddVarBarOrArea(chaAttributes.AttStartX, chaAttributes.AttStartY + chaAttributes.SingleHeigth * 2 / 3, (Bitmap)image, false);
                        chaAttributes.VarBarBgImage.ImagePath = currentImageFile.fileIn + "\\" + filename;
                        // Only item 0's bar position is written here. The other items' bar
                        // positions are written when the bars are next moved or when MakeAttItemXY
                        // runs.
                        if (chaAttributes.ChaAttributesList != null && chaAttributes.ChaAttributesList.Count > 0)
                        {
                            chaAttributes.ChaAttributesList[0].VarBarX = chaAttributes.AttStartX;
                            chaAttributes.ChaAttributesList[0].VarBarY = chaAttributes.AttStartY + chaAttributes.SingleHeigth * 2 / 3;
                        }
                        chaAttributes.VarBarBgImage.X = chaAttributes.AttStartX;
                        chaAttributes.VarBarBgImage.Y = chaAttributes.AttStartY;
                    }
                    break;
                case AttImageType.VarBarDragImage:
                    // The drag image has no view, so only the record's path changes.
                    if (image == null)
                        chaAttributes.VarBarDragImage = string.Empty;
                    else
                        chaAttributes.VarBarDragImage = currentImageFile.fileIn + "\\" + filename;
                    break;
                case AttImageType.CloseButtonImage:
                    if (image == null)
                    {
                        cbtnImageView = null;
                        chaAttributes.CloseButtonImage.ImagePath = string.Empty;
                        chaAttributes.CloseButtonImage.X = cloStartLocation.X;
                        chaAttributes.CloseButtonImage.Y = cloStartLocation.Y;
                        // Clearing the close button also resets its index to the first system
                        // button.
                        chaAttributes.CloseButtonImage.Index = 0;
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(chaAttributes.CloseButtonImage.ImagePath))
                            cloStartLocation = new Point(chaAttributes.CloseButtonImage.X, chaAttributes.CloseButtonImage.Y);
                        cbtnImageView = new ViewportBitmap(new Bitmap(image), cloStartLocation.X, cloStartLocation.Y);
                        chaAttributes.CloseButtonImage.ImagePath = currentImageFile.fileIn + "\\" + filename;
                        chaAttributes.CloseButtonImage.X = cloStartLocation.X;
                        chaAttributes.CloseButtonImage.Y = cloStartLocation.Y;
                        // The chosen system button index is saved along with the path, and Init
                        // uses it to reload the button.
                        chaAttributes.CloseButtonImage.Index = btnIndex;
                    }
                    break;
            }
            // A single repaint after whichever case ran shows the change.
            attributesPage.picUI.Refresh();
        }
        /// <summary>
        /// 设置属性最大值
        /// </summary>
        /// <param name="value"></param>
        public void SetAttributeMax(int value)
        {
            // Changing the maximum rebuilds every value label, because the maximum is part of the
            // "[Vnnn]/[Vmmm]" text.
            chaAttributes.AttributeMax = value;
            // AddAttInfo rebuilds the labels from their current positions. Raising the maximum
            // from 99 to 199 turns "[V005]/[V100]" into "[V005]/[V200]" without moving anything.
            AddAttInfo(chaAttributes);
            attributesPage.picUI.Refresh();
        }
        /// <summary>
        /// 属性名输入
        /// </summary>
        /// <param name="text"></param>
        public void InputName(string text)
        {
            // Re-rendered text keeps the old text's position when one exists. Otherwise it goes to
            // the middle and upper quarter of the name box: a box at (30,400) sized 200x80 puts
            // the text at (130,420). With no box either, it goes to NameStartLocation.
            chaAttributes.AttName = text;
            // The text is stored in the record at once, but its position is not. AttNameX and
            // AttNameY are written later, by mouse up or by ChangeOtherLayout. The new text is
            // drawn in the picNameColor swatch colour.
            if (nameTextImageView != null)
                nameTextImageView = new ViewportBitmap(DrawTextToViewportBitmap(text, attributesPage.picNameColor.BackColor), nameTextImageView.x, nameTextImageView.y);
            else
            {
                if (nameImageView != null)
                    nameTextImageView = new ViewportBitmap(DrawTextToViewportBitmap(text, attributesPage.picNameColor.BackColor), nameImageView.x + nameImageView.width / 2, nameImageView.y + nameImageView.height / 4);
                else
                    nameTextImageView = new ViewportBitmap(DrawTextToViewportBitmap(text, attributesPage.picNameColor.BackColor), NameStartLocation.X, NameStartLocation.Y);
            }
            attributesPage.picUI.Refresh();
        }
        /// <summary>
        /// 按下鼠标
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void MouseDownPictureBox(object sender, MouseEventArgs e)
        {
            // Hit-testing runs from the elements drawn last to the elements drawn first, so a
            // click picks the topmost item and stops at the first match.
            ClearAllSelect();
            // The flag is set before any hit test, so it stays true until mouse up even when
            // nothing is hit.
            isMouseDraging = true;
            // Every hit test gets the box, the event, zoomU, the view's own x and y, and the
            // offsets d_x and d_y. Each branch that hits copies the view's position into
            // nubSelectX and nubSelectY, and ChangeOtherLayout applies typed values from there to
            // the selected view.
            if (nameTextImageView != null && nameTextImageView.MouseClick(attributesPage.picUI, e, zoomU, false, nameTextImageView.x, nameTextImageView.y, true, d_x, d_y))
            {
                attributesPage.nubSelectX.Value = nameTextImageView.x;
                attributesPage.nubSelectY.Value = nameTextImageView.y;
                attributesPage.picUI.Refresh();
                return;
            }
            else if (moneyValueImageView != null && moneyValueImageView.MouseClick(attributesPage.picUI, e, zoomU, false, moneyValueImageView.x, moneyValueImageView.y, true, d_x, d_y))
            {
                // The money value and the name text move alone, so they record no start position.
                // The money name does record one, because moving it drags the money value along.
                attributesPage.nubSelectX.Value = moneyValueImageView.x;
                attributesPage.nubSelectY.Value = moneyValueImageView.y;
                attributesPage.picUI.Refresh();
                return;
            }
            else if (moneyNameImageView != null && moneyNameImageView.MouseClick(attributesPage.picUI, e, zoomU, false, moneyNameImageView.x, moneyNameImageView.y, true, d_x, d_y))
            {
                attributesPage.nubSelectX.Value = moneyNameImageView.x;
                attributesPage.nubSelectY.Value = moneyNameImageView.y;
                // mouseMoveStart records where the dragged item began. The move handler turns this
                // into a per-event delta that carries the linked items along with it.
                mouseMoveStartX = moneyNameImageView.x;
                mouseMoveStartY = moneyNameImageView.y;
                attributesPage.picUI.Refresh();
                return;
            }
            else
            {
                // Within the grid, labels and bars are tested before the cells, so a click on a
                // label lying over a cell picks the label.
                if (attValueImageList != null && attValueImageList.Count > 0)
                {
                    for (int i = 0; i < attValueImageList.Count; i++)
                    {
                        if (attValueImageList[i] != null && attValueImageList[i].MouseClick(attributesPage.picUI, e, zoomU, false, attValueImageList[i].x, attValueImageList[i].y, true, d_x, d_y))
                        {
                            attributesPage.nubSelectX.Value = attValueImageList[i].x;
                            attributesPage.nubSelectY.Value = attValueImageList[i].y;
                            // The dragged label's start is recorded so the move handler can shift
                            // the other labels by the same amount.
                            mouseMoveStartX = attValueImageList[i].x;
                            mouseMoveStartY = attValueImageList[i].y;
                            attributesPage.picUI.Refresh();
                            return;
                        }
                    }
                }
                if (attNameImageList != null && attNameImageList.Count > 0)
                {
                    for (int i = 0; i < attNameImageList.Count; i++)
                    {
                        if (attNameImageList[i] != null && attNameImageList[i].MouseClick(attributesPage.picUI, e, zoomU, false, attNameImageList[i].x, attNameImageList[i].y, true, d_x, d_y))
                        {
                            attributesPage.nubSelectX.Value = attNameImageList[i].x;
                            attributesPage.nubSelectY.Value = attNameImageList[i].y;
                            mouseMoveStartX = attNameImageList[i].x;
                            mouseMoveStartY = attNameImageList[i].y;
                            attributesPage.picUI.Refresh();
                            return;
                        }
                    }
                }
                if (varBarBgImageList != null && varBarBgImageList.Count > 0)
                {
                    for (int i = 0; i < varBarBgImageList.Count; i++)
                    {
                        if (varBarBgImageList[i] != null && varBarBgImageList[i].MouseClick(attributesPage.picUI, e, zoomU, false, varBarBgImageList[i].x, varBarBgImageList[i].y, true, d_x, d_y))
                        {
                            attributesPage.nubSelectX.Value = varBarBgImageList[i].x;
                            attributesPage.nubSelectY.Value = varBarBgImageList[i].y;
                            mouseMoveStartX = varBarBgImageList[i].x;
                            mouseMoveStartY = varBarBgImageList[i].y;
                            attributesPage.picUI.Refresh();
                            return;
                        }
                    }
                }
                if (attAreaImageList != null && attAreaImageList.Count > 0)
                {
                    for (int i = 0; i < attAreaImageList.Count; i++)
                    {
                        if (attAreaImageList[i] != null && attAreaImageList[i].MouseClick(attributesPage.picUI, e, zoomU, false, attAreaImageList[i].x, attAreaImageList[i].y, true, d_x, d_y))
                        {
                            attributesPage.nubSelectX.Value = attAreaImageList[i].x;
                            attributesPage.nubSelectY.Value = attAreaImageList[i].y;
                            mouseMoveStartX = attAreaImageList[i].x;
                            mouseMoveStartY = attAreaImageList[i].y;
                            attributesPage.picUI.Refresh();
                            return;
                        }
                    }
                }
                // From here on the tests are chained with else-if and no return, so at most one of
                // the remaining single views is picked. The name box records a start because the
                // name text follows it.
                if (nameImageView != null && nameImageView.MouseClick(attributesPage.picUI, e, zoomU, false, nameImageView.x, nameImageView.y, true, d_x, d_y))
                {
                    attributesPage.nubSelectX.Value = nameImageView.x;
                    attributesPage.nubSelectY.Value = nameImageView.y;
                    mouseMoveStartX = nameImageView.x;
                    mouseMoveStartY = nameImageView.y;
                    attributesPage.picUI.Refresh();
                }
                else if (cbtnImageView != null && cbtnImageView.MouseClick(attributesPage.picUI, e, zoomU, false, cbtnImageView.x, cbtnImageView.y, true, d_x, d_y))
                {
                    // The close button, the portrait and the attributes overlay record no start
                    // position, because each of them moves alone.
                    attributesPage.nubSelectX.Value = cbtnImageView.x;
                    attributesPage.nubSelectY.Value = cbtnImageView.y;
                    attributesPage.picUI.Refresh();
                }
                else if (halfImageView != null && halfImageView.MouseClick(attributesPage.picUI, e, zoomU, false, halfImageView.x, halfImageView.y, true, d_x, d_y))
                {
                    attributesPage.nubSelectX.Value = halfImageView.x;
                    attributesPage.nubSelectY.Value = halfImageView.y;
                    attributesPage.picUI.Refresh();
                }
                else if (bgImageView != null && bgImageView.MouseClick(attributesPage.picUI, e, zoomU, false, bgImageView.x, bgImageView.y, true, d_x, d_y))
                {
                    attributesPage.nubSelectX.Value = bgImageView.x;
                    attributesPage.nubSelectY.Value = bgImageView.y;
                    // The background records its start because its moves are turned into a delta
                    // for the portrait.
                    mouseMoveStartX = bgImageView.x;
                    mouseMoveStartY = bgImageView.y;
                    attributesPage.picUI.Refresh();
                }
                else if (attImageView != null && attImageView.MouseClick(attributesPage.picUI, e, zoomU, false, attImageView.x, attImageView.y, true, d_x, d_y))
                {
                    attributesPage.nubSelectX.Value = attImageView.x;
                    attributesPage.nubSelectY.Value = attImageView.y;
                    attributesPage.picUI.Refresh();
                }
            }
        }
        /// <summary>
        /// 拖动鼠标中
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void MouseMovePictureBox(object sender, MouseEventArgs e)
        {
            // Each single view is checked in turn. A view is updated only if it is selected and
            // its MouseMoveIng returns true, and the first such view returns, so one view moves
            // per event.
            if (attImageView != null && attImageView.IsSelect)
            {
                if (attImageView.MouseMoveIng(attributesPage.picUI, e, zoomU, d_x, d_y))
                {
                    attributesPage.nubSelectX.Value = attImageView.x;
                    attributesPage.nubSelectY.Value = attImageView.y;
                    attributesPage.picUI.Refresh();
                    return;
                }
            }
            if (halfImageView != null && halfImageView.IsSelect)
            {
                if (halfImageView.MouseMoveIng(attributesPage.picUI, e, zoomU, d_x, d_y))
                {
                    // The portrait also updates nubHalfX and nubHalfY, which hold its position
                    // separately from the selection boxes.
                    attributesPage.nubHalfX.Value = halfImageView.x;
                    attributesPage.nubHalfY.Value = halfImageView.y;
                    attributesPage.nubSelectX.Value = halfImageView.x;
                    attributesPage.nubSelectY.Value = halfImageView.y;
                    attributesPage.picUI.Refresh();
                    return;
                }
            }
            if (bgImageView != null && bgImageView.IsSelect)
            {
                if (bgImageView.MouseMoveIng(attributesPage.picUI, e, zoomU, d_x, d_y))
                {
                    // Moving the background moves the portrait by the same delta. For example, if
                    // the background goes from x=100 to x=104, the portrait goes from 150 to 154,
                    // and the portrait's number boxes follow.
                    mouseMoveVarX = bgImageView.x - mouseMoveStartX;
                    mouseMoveVarY = bgImageView.y - mouseMoveStartY;
                    mouseMoveStartX = bgImageView.x;
                    mouseMoveStartY = bgImageView.y;
                    attributesPage.nubSelectX.Value = bgImageView.x;
                    attributesPage.nubSelectY.Value = bgImageView.y;
                    if (halfImageView != null)
                    {
                        halfImageView.setXY(halfImageView.x + mouseMoveVarX, halfImageView.y + mouseMoveVarY);
                        attributesPage.nubHalfX.Value = halfImageView.x;
                        attributesPage.nubHalfY.Value = halfImageView.y;
                    }
                    attributesPage.picUI.Refresh();
                    return;
                }
            }
            if (cbtnImageView != null && cbtnImageView.IsSelect)
            {
                if (cbtnImageView.MouseMoveIng(attributesPage.picUI, e, zoomU, d_x, d_y))
                {
                    attributesPage.nubSelectX.Value = cbtnImageView.x;
                    attributesPage.nubSelectY.Value = cbtnImageView.y;
                    attributesPage.picUI.Refresh();
                    return;
                }
            }
            if (nameImageView != null && nameImageView.IsSelect)
            {
                if (nameImageView.MouseMoveIng(attributesPage.picUI, e, zoomU, d_x, d_y))
                {
                    // The name text follows the box by the same delta, but only its view moves
                    // now. The record's AttNameX and AttNameY are updated on mouse up.
                    mouseMoveVarX = nameImageView.x - mouseMoveStartX;
                    mouseMoveVarY = nameImageView.y - mouseMoveStartY;
                    mouseMoveStartX = nameImageView.x;
                    mouseMoveStartY = nameImageView.y;
                    attributesPage.nubSelectX.Value = nameImageView.x;
                    attributesPage.nubSelectY.Value = nameImageView.y;
                    if (nameTextImageView != null)
                        nameTextImageView.setXY(nameTextImageView.x + mouseMoveVarX, nameTextImageView.y + mouseMoveVarY);
                    attributesPage.picUI.Refresh();
                    return;
                }
            }
            // Dragging the name text alone changes only its view during the move. The record is
            // written on mouse up.
            if (nameTextImageView != null && nameTextImageView.IsSelect)
            {
                if (nameTextImageView.MouseMoveIng(attributesPage.picUI, e, zoomU, d_x, d_y))
                {
                    attributesPage.nubSelectX.Value = nameTextImageView.x;
                    attributesPage.nubSelectY.Value = nameTextImageView.y;
                    attributesPage.picUI.Refresh();
                    return;
                }
            }
            if (moneyNameImageView != null && moneyNameImageView.IsSelect)
            {
                if (moneyNameImageView.MouseMoveIng(attributesPage.picUI, e, zoomU, d_x, d_y))
                {
                    // Moving the money name drags the money value with it and writes the value's
                    // new position straight into the saved data.
                    mouseMoveVarX = moneyNameImageView.x - mouseMoveStartX;
                    mouseMoveVarY = moneyNameImageView.y - mouseMoveStartY;
                    mouseMoveStartX = moneyNameImageView.x;
                    mouseMoveStartY = moneyNameImageView.y;
                    attributesPage.nubSelectX.Value = moneyNameImageView.x;
                    attributesPage.nubSelectY.Value = moneyNameImageView.y;
                    if (moneyValueImageView != null)
                    {
                        // Unlike the other followers, the money value's record is updated during
                        // the move, from the view's old position plus the delta, before setXY
                        // moves the view.
                        chaAttributes.MoneyValueX = moneyValueImageView.x + mouseMoveVarX;
                        chaAttributes.MoneyValueY = moneyValueImageView.y + mouseMoveVarY;
                        moneyValueImageView.setXY(moneyValueImageView.x + mouseMoveVarX, moneyValueImageView.y + mouseMoveVarY);
                    }
                    attributesPage.picUI.Refresh();
                    return;
                }
            }
            if (moneyValueImageView != null && moneyValueImageView.IsSelect)
            {
                if (moneyValueImageView.MouseMoveIng(attributesPage.picUI, e, zoomU, d_x, d_y))
                {
                    attributesPage.nubSelectX.Value = moneyValueImageView.x;
                    attributesPage.nubSelectY.Value = moneyValueImageView.y;
                    attributesPage.picUI.Refresh();
                    return;
                }
            }
            // Dragging one label in a list shifts every other unselected label by the same delta,
            // so the whole column moves as one. The selection boxes show item 0's position because
            // that is the anchor saved for the grid.
            if (attValueImageList != null && attValueImageList.Count > 0)
            {
                for (int i = 0; i < attValueImageList.Count; i++)
                {
                    // The list loops do not check IsSelect first. They call MouseMoveIng on each
                    // label and treat the first one that returns true as the dragged one.
                    if (attValueImageList[i] != null && attValueImageList[i].MouseMoveIng(attributesPage.picUI, e, zoomU, d_x, d_y))
                    {
                        mouseMoveVarX = attValueImageList[i].x - mouseMoveStartX;
                        mouseMoveVarY = attValueImageList[i].y - mouseMoveStartY;
                        mouseMoveStartX = attValueImageList[i].x;
                        mouseMoveStartY = attValueImageList[i].y;
                        attributesPage.nubSelectX.Value = attValueImageList[0].x;
                        attributesPage.nubSelectY.Value = attValueImageList[0].y;
                        // UpdateAttValue shifts only the unselected labels, because the dragged
                        // label has already moved.
                        UpdateAttValue(mouseMoveVarX, mouseMoveVarY);
                        return;
                    }
                }
            }
            if (attNameImageList != null && attNameImageList.Count > 0)
            {
                for (int i = 0; i < attNameImageList.Count; i++)
                {
                    if (attNameImageList[i] != null && attNameImageList[i].MouseMoveIng(attributesPage.picUI, e, zoomU, d_x, d_y))
                    {
                        mouseMoveVarX = attNameImageList[i].x - mouseMoveStartX;
                        mouseMoveVarY = attNameImageList[i].y - mouseMoveStartY;
                        mouseMoveStartX = attNameImageList[i].x;
                        mouseMoveStartY = attNameImageList[i].y;
                        attributesPage.nubSelectX.Value = attNameImageList[0].x;
                        attributesPage.nubSelectY.Value = attNameImageList[0].y;
                        UpdateAttName(mouseMoveVarX, mouseMoveVarY);
                        return;
                    }
                }
            }
            if (varBarBgImageList != null && varBarBgImageList.Count > 0)
            {
                for (int i = 0; i < varBarBgImageList.Count; i++)
                {
                    if (varBarBgImageList[i] != null && varBarBgImageList[i].MouseMoveIng(attributesPage.picUI, e, zoomU, d_x, d_y))
                    {
                        mouseMoveVarX = varBarBgImageList[i].x - mouseMoveStartX;
                        mouseMoveVarY = varBarBgImageList[i].y - mouseMoveStartY;
                        mouseMoveStartX = varBarBgImageList[i].x;
                        mouseMoveStartY = varBarBgImageList[i].y;
                        attributesPage.nubSelectX.Value = varBarBgImageList[0].x;
                        attributesPage.nubSelectY.Value = varBarBgImageList[0].y;
                        UpdateVarBarBg(mouseMoveVarX, mouseMoveVarY);
                        return;
                    }
                }
            }
            if (attAreaImageList != null && attAreaImageList.Count > 0)
            {
                for (int i = 0; i < attAreaImageList.Count; i++)
                {
                    // Dragging an attribute cell moves the whole grid: the other cells, the names,
                    // the values and the bars. The dragged cell's size becomes the size of every
                    // other cell and the saved SingleWidth and SingleHeigth.
                    if (attAreaImageList[i] != null && attAreaImageList[i].MouseMoveIng(attributesPage.picUI, e, zoomU, d_x, d_y))
                    {
                        mouseMoveVarX = attAreaImageList[i].x - mouseMoveStartX;
                        mouseMoveVarY = attAreaImageList[i].y - mouseMoveStartY;
                        mouseMoveStartX = attAreaImageList[i].x;
                        mouseMoveStartY = attAreaImageList[i].y;
                        // Unlike the label lists, the selection boxes here show the dragged cell's
                        // own position.
                        attributesPage.nubSelectX.Value = attAreaImageList[i].x;
                        attributesPage.nubSelectY.Value = attAreaImageList[i].y;
                        UpdateAttArea(mouseMoveVarX, mouseMoveVarY, attAreaImageList[i].width, attAreaImageList[i].height);
                        // The names, values and bars follow by the same delta. Their records are
                        // written on mouse up.
                        UpdateAttName(mouseMoveVarX, mouseMoveVarY);
                        UpdateAttValue(mouseMoveVarX, mouseMoveVarY);
                        UpdateVarBarBg(mouseMoveVarX, mouseMoveVarY);
                        return;
                    }
                }
            }
        }
        /// <summary>
        /// 释放鼠标
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void MouseUpPictureBox(object sender, MouseEventArgs e)
        {
            // On release, on-screen positions are written back to the saved data only for elements
            // that have an image or text. This keeps an empty element from saving a position.
            if (attImageView != null && attImageView.IsSelect)
            {
                if (chaAttributes.AttributesImage != null && !string.IsNullOrEmpty(chaAttributes.AttributesImage.ImagePath))
                {
                    chaAttributes.AttributesImage.X = attImageView.x;
                    chaAttributes.AttributesImage.Y = attImageView.y;
                }
                // MouseUp is called on every selected view, whether or not its position was saved,
                // so each selected view gets its MouseUp call.
                attImageView.MouseUp(attributesPage.picUI);
            }

            if (halfImageView != null && halfImageView.IsSelect)
            {
                if (chaAttributes.HalfImage != null && !string.IsNullOrEmpty(chaAttributes.HalfImage.ImagePath))
                {
                    chaAttributes.HalfImage.X = halfImageView.x;
                    chaAttributes.HalfImage.Y = halfImageView.y;
                }
                halfImageView.MouseUp(attributesPage.picUI);
            }

            if (bgImageView != null && bgImageView.IsSelect)
            {
                if (chaAttributes.BgImage != null && !string.IsNullOrEmpty(chaAttributes.BgImage.ImagePath))
                {
                    chaAttributes.BgImage.X = bgImageView.x;
                    chaAttributes.BgImage.Y = bgImageView.y;
                }
                bgImageView.MouseUp(attributesPage.picUI);
                // The portrait was moved together with the background during the drag, so its
                // position is saved and its drag state is ended here as well.
                if (halfImageView != null)
                {
                    if (chaAttributes.HalfImage != null && !string.IsNullOrEmpty(chaAttributes.HalfImage.ImagePath))
                    {
                        chaAttributes.HalfImage.X = halfImageView.x;
                        chaAttributes.HalfImage.Y = halfImageView.y;
                    }
                    halfImageView.MouseUp(attributesPage.picUI);
                }
            }

            if (cbtnImageView != null && cbtnImageView.IsSelect)
            {
                if (chaAttributes.CloseButtonImage != null && !string.IsNullOrEmpty(chaAttributes.CloseButtonImage.ImagePath))
                {
                    chaAttributes.CloseButtonImage.X = cbtnImageView.x;
                    chaAttributes.CloseButtonImage.Y = cbtnImageView.y;
                }
                cbtnImageView.MouseUp(attributesPage.picUI);
            }

            if (nameImageView != null && nameImageView.IsSelect)
            {
                if (chaAttributes.NameImage != null && !string.IsNullOrEmpty(chaAttributes.NameImage.ImagePath))
                {
                    chaAttributes.NameImage.X = nameImageView.x;
                    chaAttributes.NameImage.Y = nameImageView.y;
                }
                nameImageView.MouseUp(attributesPage.picUI);
                // The name text moved with the box, so its position is saved here as well. The
                // check here is for a null AttName, not an empty one.
                if (nameTextImageView != null)
                {
                    if (chaAttributes.AttName != null)
                    {
                        chaAttributes.AttNameX = nameTextImageView.x;
                        chaAttributes.AttNameY = nameTextImageView.y;
                    }
                    nameTextImageView.MouseUp(attributesPage.picUI);
                }
            }
            if (nameTextImageView != null && nameTextImageView.IsSelect)
            {
                if (chaAttributes.AttName != null)
                {
                    chaAttributes.AttNameX = nameTextImageView.x;
                    chaAttributes.AttNameY = nameTextImageView.y;
                }
                nameTextImageView.MouseUp(attributesPage.picUI);
            }

            if (moneyNameImageView != null && moneyNameImageView.IsSelect)
            {
                if (chaAttributes.MoneyName != null)
                {
                    chaAttributes.MoneyNameX = moneyNameImageView.x;
                    chaAttributes.MoneyNameY = moneyNameImageView.y;
                }
                moneyNameImageView.MouseUp(attributesPage.picUI);
            }

            // The money value's position is saved with no text check.
            if (moneyValueImageView != null && moneyValueImageView.IsSelect)
            {
                chaAttributes.MoneyValueX = moneyValueImageView.x;
                chaAttributes.MoneyValueY = moneyValueImageView.y;
                moneyValueImageView.MouseUp(attributesPage.picUI);
            }

            // The grid origin AttStart is taken from the first cell. Every later layout rebuilds
            // the grid from that point.
            if (attAreaImageList != null && attAreaImageList.Count > 0)
            {
                // MouseUp runs for every cell, selected or not. UpdateAttArea already changed
                // SingleWidth and SingleHeigth during the drag, so only the origin is written
                // here.
                for (int i = 0; i < attAreaImageList.Count; i++)
                {
                    if (i == 0)
                    {
                        chaAttributes.AttStartX = attAreaImageList[i].x;
                        chaAttributes.AttStartY = attAreaImageList[i].y;
                    }
                    attAreaImageList[i].MouseUp(attributesPage.picUI);
                }
                // The drag deltas are reset so that the next drag measures from the item's own
                // start position rather than a stale one.
                this.mouseMoveStartX = 0;
                this.mouseMoveStartY = 0;
                this.mouseMoveVarX = 0;
                this.mouseMoveVarY = 0;
            }
            // Every label's position is saved by index, whether it moved or not, so after a mouse
            // up each item holds its label's current position. A null item keeps its old values.
            if (attNameImageList != null && attNameImageList.Count > 0)
            {
                for (int i = 0; i < attNameImageList.Count; i++)
                {
                    // Positions are saved per item by index, which assumes the saved item list is
                    // at least as long as each image list.
                    if (chaAttributes.ChaAttributesList[i] != null)
                    {
                        chaAttributes.ChaAttributesList[i].AttNameX = attNameImageList[i].x;
                        chaAttributes.ChaAttributesList[i].AttNameY = attNameImageList[i].y;
                    }
                    attNameImageList[i].MouseUp(attributesPage.picUI);
                }
                this.mouseMoveStartX = 0;
                this.mouseMoveStartY = 0;
                this.mouseMoveVarX = 0;
                this.mouseMoveVarY = 0;
            }
            if (attValueImageList != null && attValueImageList.Count > 0)
            {
                for (int i = 0; i < attValueImageList.Count; i++)
                {
                    if (chaAttributes.ChaAttributesList[i] != null)
                    {
                        chaAttributes.ChaAttributesList[i].AttValueX = attValueImageList[i].x;
                        chaAttributes.ChaAttributesList[i].AttValueY = attValueImageList[i].y;
                    }
                    attValueImageList[i].MouseUp(attributesPage.picUI);
                }
                this.mouseMoveStartX = 0;
                this.mouseMoveStartY = 0;
                this.mouseMoveVarX = 0;
                this.mouseMoveVarY = 0;
            }
            if (varBarBgImageList != null && varBarBgImageList.Count > 0)
            {
                for (int i = 0; i < varBarBgImageList.Count; i++)
                {
                    if (chaAttributes.ChaAttributesList[i] != null)
                    {
                        chaAttributes.ChaAttributesList[i].VarBarX = varBarBgImageList[i].x;
                        chaAttributes.ChaAttributesList[i].VarBarY = varBarBgImageList[i].y;
                    }
                    varBarBgImageList[i].MouseUp(attributesPage.picUI);
                }
                this.mouseMoveStartX = 0;
                this.mouseMoveStartY = 0;
                this.mouseMoveVarX = 0;
                this.mouseMoveVarY = 0;
            }
            // The flag is cleared and a repaint is requested on every mouse up, even when nothing
            // was selected.
            isMouseDraging = false;
            attributesPage.picUI.Refresh();
        }
        /// <summary>
        /// 属性总数值变化
        /// </summary>
        /// <param name="Count"></param> 
        /// <param name="colValue"></param> 
        public void ChangeAttLayout(decimal Count, decimal colValue)
        {
            // The decimals from the number boxes are cut to int, and DoChange then resizes the
            // item list and rebuilds the grid. For example, 5 and 2 give two full rows and a
            // single cell in a third row.
            chaAttributes.AttributeCount = (int)Count;
            chaAttributes.ColumnCount = (int)colValue;
            DoChange();
        }
        /// <summary>
        /// 行列间距值变化
        /// </summary>
        /// <param name="rowValue"></param> 
        /// <param name="colValue"></param> 
        public void ChangeRowColumnSpacing(decimal rowValue, decimal colValue)
        {
            // Spacing only changes the steps used by the layout, so DoChange rebuilds every list
            // from its current anchor.
            chaAttributes.RowSpacing = (int)rowValue;
            chaAttributes.ColumnSpacing = (int)colValue;
            DoChange();
        }
        /// <summary>
        /// 改变其他图片值
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        public void ChangeOtherLayout(decimal x, decimal y)
        {
            // Applies the coordinates typed into the selection boxes to whichever view is
            // selected. Every block is checked in turn, and MouseDown clears all selections before
            // picking one. A view moves even when it has no image, but the record changes only
            // where the block's own check passes.
            if (attImageView != null && attImageView.IsSelect)
            {
                attImageView.x = (int)x;
                attImageView.y = (int)y;
                if (chaAttributes.AttributesImage != null && !string.IsNullOrEmpty(chaAttributes.AttributesImage.ImagePath))
                {
                    chaAttributes.AttributesImage.X = (int)x;
                    chaAttributes.AttributesImage.Y = (int)y;
                }
            }
            if (halfImageView != null && halfImageView.IsSelect)
            {
                halfImageView.x = (int)x;
                halfImageView.y = (int)y;
                if (chaAttributes.HalfImage != null && !string.IsNullOrEmpty(chaAttributes.HalfImage.ImagePath))
                {
                    // The portrait's number boxes are kept in step with the typed position.
                    attributesPage.nubHalfX.Value = x;
                    attributesPage.nubHalfY.Value = y;
                    chaAttributes.HalfImage.X = (int)x;
                    chaAttributes.HalfImage.Y = (int)y;
                }
            }
            if (bgImageView != null && bgImageView.IsSelect)
            {
                // The portrait's new position is its saved position plus the background's shift,
                // computed before BgImage is overwritten. For example, a background moved from 100
                // to 130 takes the portrait from 150 to 180.
                if (halfImageView != null)
                {
                    halfImageView.x = chaAttributes.HalfImage.X + (int)x - chaAttributes.BgImage.X;
                    halfImageView.y = chaAttributes.HalfImage.Y + (int)y - chaAttributes.BgImage.Y;
                }
                if (chaAttributes.HalfImage != null && !string.IsNullOrEmpty(chaAttributes.HalfImage.ImagePath))
                {
                    attributesPage.nubHalfX.Value = chaAttributes.HalfImage.X + (int)x - chaAttributes.BgImage.X;
                    attributesPage.nubHalfY.Value = chaAttributes.HalfImage.Y + (int)y - chaAttributes.BgImage.Y;
                    chaAttributes.HalfImage.X = chaAttributes.HalfImage.X + (int)x - chaAttributes.BgImage.X;
                    chaAttributes.HalfImage.Y = chaAttributes.HalfImage.Y + (int)y - chaAttributes.BgImage.Y;
                }
                bgImageView.x = (int)x;
                bgImageView.y = (int)y;
                if (chaAttributes.BgImage != null && !string.IsNullOrEmpty(chaAttributes.BgImage.ImagePath))
                {
                    chaAttributes.BgImage.X = (int)x;
                    chaAttributes.BgImage.Y = (int)y;
                }
            }
            if (cbtnImageView != null && cbtnImageView.IsSelect)
            {
                cbtnImageView.x = (int)x;
                cbtnImageView.y = (int)y;
                // The close button's record is written without a path check, unlike the background
                // and the portrait.
                if (chaAttributes.CloseButtonImage != null)
                {
                    chaAttributes.CloseButtonImage.X = (int)x;
                    chaAttributes.CloseButtonImage.Y = (int)y;
                }
            }
            if (nameImageView != null && nameImageView.IsSelect)
            {
                // The name text keeps its offset from the name box in the same way, using the
                // box's old saved position.
                if (nameTextImageView != null)
                {
                    nameTextImageView.x = chaAttributes.AttNameX + (int)x - chaAttributes.NameImage.X;
                    nameTextImageView.y = chaAttributes.AttNameY + (int)y - chaAttributes.NameImage.Y;
                }
                if (!string.IsNullOrEmpty(chaAttributes.AttName))
                {
                    chaAttributes.AttNameX = chaAttributes.AttNameX + (int)x - chaAttributes.NameImage.X;
                    chaAttributes.AttNameY = chaAttributes.AttNameY + (int)y - chaAttributes.NameImage.Y;
                }
                nameImageView.x = (int)x;
                nameImageView.y = (int)y;
                if (chaAttributes.NameImage != null)
                {
                    chaAttributes.NameImage.X = (int)x;
                    chaAttributes.NameImage.Y = (int)y;
                }
            }
            if (nameTextImageView != null && nameTextImageView.IsSelect)
            {
                nameTextImageView.x = (int)x;
                nameTextImageView.y = (int)y;
                if (!string.IsNullOrEmpty(chaAttributes.AttName))
                {
                    chaAttributes.AttNameX = (int)x;
                    chaAttributes.AttNameY = (int)y;
                }
            }

            if (moneyNameImageView != null && moneyNameImageView.IsSelect)
            {
                // The money value follows the money name by the same shift. It is computed from
                // the saved positions before MoneyName is overwritten.
                moneyValueImageView.x = chaAttributes.MoneyValueX + (int)x - chaAttributes.MoneyNameX;
                moneyValueImageView.y = chaAttributes.MoneyValueY + (int)y - chaAttributes.MoneyNameY;
                chaAttributes.MoneyValueX = chaAttributes.MoneyValueX + (int)x - chaAttributes.MoneyNameX;
                chaAttributes.MoneyValueY = chaAttributes.MoneyValueY + (int)y - chaAttributes.MoneyNameY;

                moneyNameImageView.x = (int)x;
                moneyNameImageView.y = (int)y;
                chaAttributes.MoneyNameX = (int)x;
                chaAttributes.MoneyNameY = (int)y;
            }
            if (moneyValueImageView != null && moneyValueImageView.IsSelect)
            {
                moneyValueImageView.x = (int)x;
                moneyValueImageView.y = (int)y;
                chaAttributes.MoneyValueX = (int)x;
                chaAttributes.MoneyValueY = (int)y;
            }
            if (attAreaImageList != null && attAreaImageList.Count > 0)
            {
                int dx = 0, dy = 0;
                bool isSelect = false;
                for (int i = 0; i < attAreaImageList.Count; i++)
                {
                    // The first selected cell is found, and the shift from that cell to the typed
                    // point is applied to every cell. AttStart becomes item 0's position plus that
                    // shift. For example, item 0 at (20,30) with cell 2 selected at (130,30) and
                    // typed (140,30) gives dx 10 and AttStart (30,30).
                    if (attAreaImageList[i].IsSelect)
                    {
                        isSelect = true;
                        chaAttributes.AttStartX = attAreaImageList[0].x + (int)x - attAreaImageList[i].x;
                        chaAttributes.AttStartY = attAreaImageList[0].y + (int)y - attAreaImageList[i].y;
                        if (attAreaImageList[0] != null)
                        {
                            // The shift is measured from the selected cell and then applied to the
                            // cells, names, values and bars, so the grid moves as one block.
                            dx = (int)x - attAreaImageList[i].x;
                            dy = (int)y - attAreaImageList[i].y;
                        }
                        break;
                    }

                }
                // The names, values and bars shift by the same dx and dy, and their records are
                // written per index. These loops rely on ChaAttributesList having at least as many
                // items as each list.
                if (isSelect)
                {
                    for (int i = 0; i < attAreaImageList.Count; i++)
                    {
                        attAreaImageList[i].x = attAreaImageList[i].x + dx;
                        attAreaImageList[i].y = attAreaImageList[i].y + dy;
                    }
                    for (int i = 0; i < attNameImageList.Count; i++)
                    {
                        attNameImageList[i].x = attNameImageList[i].x + dx;
                        attNameImageList[i].y = attNameImageList[i].y + dy;
                        chaAttributes.ChaAttributesList[i].AttNameX = attNameImageList[i].x;
                        chaAttributes.ChaAttributesList[i].AttNameY = attNameImageList[i].y;
                    }
                    for (int i = 0; i < attValueImageList.Count; i++)
                    {
                        attValueImageList[i].x = attValueImageList[i].x + dx;
                        attValueImageList[i].y = attValueImageList[i].y + dy;
                        chaAttributes.ChaAttributesList[i].AttValueX = attValueImageList[i].x;
                        chaAttributes.ChaAttributesList[i].AttValueY = attValueImageList[i].y;
                    }
                    for (int i = 0; i < varBarBgImageList.Count; i++)
                    {
                        varBarBgImageList[i].x = varBarBgImageList[i].x + dx;
                        varBarBgImageList[i].y = varBarBgImageList[i].y + dy;
                        chaAttributes.ChaAttributesList[i].VarBarX = varBarBgImageList[i].x;
                        chaAttributes.ChaAttributesList[i].VarBarY = varBarBgImageList[i].y;
                    }
                }
            }
            if (attNameImageList != null && attNameImageList.Count > 0)//标记的属性名修改
            {
                int dx = 0, dy = 0;
                bool isSelect = false;
                for (int i = 0; i < attNameImageList.Count; i++)
                {
                    if (attNameImageList[i].IsSelect)
                    {
                        isSelect = true;
                        if (attNameImageList[0] != null)
                        {
                            // For name and value labels, the typed coordinates set item 0's
                            // position, whichever label is selected. Every label then shifts by
                            // that same amount.
                            dx = (int)x - attNameImageList[0].x;
                            dy = (int)y - attNameImageList[0].y;
                        }
                        break;
                    }

                }
                if (isSelect)
                {
                    for (int i = 0; i < attNameImageList.Count; i++)
                    {
                        attNameImageList[i].x = attNameImageList[i].x + dx;
                        attNameImageList[i].y = attNameImageList[i].y + dy;
                        chaAttributes.ChaAttributesList[i].AttNameX = attNameImageList[i].x;
                        chaAttributes.ChaAttributesList[i].AttNameY = attNameImageList[i].y;
                    }
                }
            }
            if (attValueImageList != null && attValueImageList.Count > 0)//标记的属性值修改，与属性名修改一致
            {
                int dx = 0, dy = 0;
                bool isSelect = false;
                for (int i = 0; i < attValueImageList.Count; i++)
                {
                    if (attValueImageList[i].IsSelect)
                    {
                        isSelect = true;
                        if (attValueImageList[0] != null)
                        {
                            dx = (int)x - attValueImageList[0].x;
                            dy = (int)y - attValueImageList[0].y;
                        }
                        break;
                    }
                }
                if (isSelect)
                {
                    for (int i = 0; i < attValueImageList.Count; i++)
                    {
                        attValueImageList[i].x = attValueImageList[i].x + dx;
                        attValueImageList[i].y = attValueImageList[i].y + dy;
                        chaAttributes.ChaAttributesList[i].AttValueX = attValueImageList[i].x;
                        chaAttributes.ChaAttributesList[i].AttValueY = attValueImageList[i].y;
                    }
                }
            }
            // Bars follow the same rule as the labels: the typed point places bar 0, and every
            // other bar shifts by the same amount. Bar 0 at (20,70) with typed (20,80) moves every
            // bar 10 pixels down.
            if (varBarBgImageList != null && varBarBgImageList.Count > 0) //标记的属性值条图片，与属性值修改一致
            {
                int dx = 0, dy = 0;
                bool isSelect = false;
                for (int i = 0; i < varBarBgImageList.Count; i++)
                {
                    if (varBarBgImageList[i].IsSelect)
                    {
                        isSelect = true;
                        if (varBarBgImageList[0] != null)
                        {
                            dx = (int)x - varBarBgImageList[0].x;
                            dy = (int)y - varBarBgImageList[0].y;
                        }
                        break;
                    }

                }
                if (isSelect)
                {
                    for (int i = 0; i < varBarBgImageList.Count; i++)
                    {
                        varBarBgImageList[i].x = varBarBgImageList[i].x + dx;
                        varBarBgImageList[i].y = varBarBgImageList[i].y + dy;
                        chaAttributes.ChaAttributesList[i].VarBarX = varBarBgImageList[i].x;
                        chaAttributes.ChaAttributesList[i].VarBarY = varBarBgImageList[i].y;
                    }
                }
            }

            attributesPage.picUI.Refresh();
        }
        public void ChangeHalfLayout(decimal x, decimal y)
        {
            // Places the portrait at the given point without checking selection, so it acts
            // whenever a portrait view exists. The record changes only when the portrait has a
            // path.
            if (halfImageView != null)
            {
                halfImageView.x = (int)x;
                halfImageView.y = (int)y;
                if (chaAttributes.HalfImage != null && !string.IsNullOrEmpty(chaAttributes.HalfImage.ImagePath))
                {
                    chaAttributes.HalfImage.X = (int)x;
                    chaAttributes.HalfImage.Y = (int)y;
                }
            }
            attributesPage.picUI.Refresh();
        }
        /// <summary>
        /// 属性总数变化
        /// </summary>
        public void DoChange()
        {
            // A negative count skips all rebuilding and only repaints.
            if (chaAttributes.AttributeCount >= 0)
            {
                bool stInfo = false;
                #region 数目不匹配的处理
                // stInfo marks a list that was empty before this change. In that case the first
                // labels are placed from AttStart with default offsets, because there is no
                // previous item 0 to copy.
                if (chaAttributes.ChaAttributesList.Count == 0)
                {
                    stInfo = true;
                }
                // Items are removed from the end, or empty items appended, until the list matches
                // AttributeCount. Trimming and padding are done in two separate loops here.
                if (chaAttributes.ChaAttributesList != null && chaAttributes.ChaAttributesList.Count >= 0)
                {
                    while (chaAttributes.ChaAttributesList.Count > chaAttributes.AttributeCount)
                        chaAttributes.ChaAttributesList.RemoveAt(chaAttributes.ChaAttributesList.Count - 1);
                    while (chaAttributes.ChaAttributesList.Count < chaAttributes.AttributeCount)
                        chaAttributes.ChaAttributesList.Add(new ChaAttributesItem());
                }
                #endregion
                // When items remain, the cells are rebuilt from AttStart. When there are none,
                // every list is emptied in the else branch.
                if (chaAttributes.ChaAttributesList.Count > 0)
                {
                    // The size of the first cell is kept and applied to the rebuilt cells, so a
                    // resize made by dragging survives a change in count or spacing.
                    Size currentSize = attAreaImageList.Count > 0 ? new Size(attAreaImageList[0].width, attAreaImageList[0].height) : new Size(chaAttributes.SingleWidth, chaAttributes.SingleHeigth);
                    // The new cells are copies of attAreaImageView, the tint bitmap that Init
                    // built at the saved size. The loop below then sets each cell's width and
                    // height to currentSize.
                    attAreaImageList = AddVarBarOrArea(chaAttributes.AttStartX, chaAttributes.AttStartY, attAreaImageView, true);
                    for (int i = 0; i < attAreaImageList.Count; i++)
                    {
                        attAreaImageList[i].width = currentSize.Width;
                        attAreaImageList[i].height = currentSize.Height;
                    }
                    #region 增加或者删除属性名图片
                    // Existing name labels keep their text. Extra labels are dropped from the end,
                    // and new ones use the default label text. AddOther then lays all of them out
                    // again from label 0's position, or from AttStart when the item list was empty
                    // before.
                    if (attNameImageList != null && attNameImageList.Count >= 0)
                    {
                        while (attNameImageList.Count > chaAttributes.AttributeCount)
                            attNameImageList.RemoveAt(attNameImageList.Count - 1);
                        while (attNameImageList.Count < chaAttributes.AttributeCount)
                            attNameImageList.Add(new ViewportBitmap(DrawTextToViewportBitmap("属性", attributesPage.picValueColor.BackColor), 0, 0));
                    }
                    #endregion
                    attNameImageList = AddOther(stInfo ? chaAttributes.AttStartX : attNameImageList[0].x, stInfo ? chaAttributes.AttStartY : attNameImageList[0].y, attNameImageList);
                    #region 增加或者删除属性值图片
                    // New value labels show the placeholder [V001] whatever the item's Attribute
                    // is. With show-max on and AttributeMax 99 they read "[V001]/[V100]". With it
                    // off the text is "[V001]" followed by spaces.
                    if (attributesPage.chbShowMax.Checked)//[V001]/[V100]
                    {
                        if (attValueImageList != null && attValueImageList.Count >= 0)
                        {
                            while (attValueImageList.Count > chaAttributes.AttributeCount)
                                attValueImageList.RemoveAt(attValueImageList.Count - 1);
                            while (attValueImageList.Count < chaAttributes.AttributeCount)
                                attValueImageList.Add(new ViewportBitmap(DrawTextToViewportBitmap("[V001]" + "/" + "[V" + string.Format("{0:D3}", chaAttributes.AttributeMax + 1) + "]", attributesPage.picValueColor.BackColor), 0, 0));
                        }
                    }
                    else//[V001]
                    {
                        if (attValueImageList != null && attValueImageList.Count >= 0)
                        {
                            while (attValueImageList.Count > chaAttributes.AttributeCount)
                                attValueImageList.RemoveAt(attValueImageList.Count - 1);
                            while (attValueImageList.Count < chaAttributes.AttributeCount)
                                attValueImageList.Add(new ViewportBitmap(DrawTextToViewportBitmap("[V001]" + "       ", attributesPage.picValueColor.BackColor), 0, 0));
                        }
                    }
                    #endregion
                    // The default value column starts half a cell right of the name. For example,
                    // a width of 100 gives AttStartX + 50.
                    attValueImageList = AddOther(stInfo ? chaAttributes.AttStartX + chaAttributes.SingleWidth / 2 : attValueImageList[0].x, stInfo ? chaAttributes.AttStartY : attValueImageList[0].y, attValueImageList);
                    // Bars are rebuilt from bar 0's current place or, when the item list was empty
                    // before, from AttStart three quarters of the way down the cell: a height of
                    // 60 puts them at AttStartY + 45. With no bar source image, the bar list is
                    // emptied instead.
                    if (varBarImageView != null)
                        varBarBgImageList = AddVarBarOrArea(
                            stInfo ? chaAttributes.AttStartX : varBarBgImageList[0].x,
                            stInfo ? chaAttributes.AttStartY + 3 * chaAttributes.SingleHeigth / 4 : varBarBgImageList[0].y,
                            varBarImageView, false);
                    else
                        varBarBgImageList.Clear();
                }
                else
                {
                    // A count of zero clears the saved items together with every on-canvas list,
                    // so nothing stale is drawn or saved.
                    if (chaAttributes.ChaAttributesList != null)
                        chaAttributes.ChaAttributesList.Clear();
                    if (attAreaImageList != null)
                        attAreaImageList.Clear();
                    if (attNameImageList != null)
                        attNameImageList.Clear();
                    if (attValueImageList != null)
                        attValueImageList.Clear();
                    if (varBarBgImageList != null)
                        varBarBgImageList.Clear();
                }

            }
            // A repaint is requested whichever branch ran, including for a negative count.
            attributesPage.picUI.Refresh();
        }
        /// <summary>
        /// 属性区域修改
        /// </summary>
        /// <param name="dx"></param>
        /// <param name="dy"></param>
        void UpdateAttArea(int dx, int dy, int w, int h)
        {
            // Moves every unselected cell by dx,dy and gives it the size w by h. The saved
            // SingleWidth and SingleHeigth are set inside that loop, so they change only when at
            // least one cell besides the dragged one exists.
            if (attAreaImageList != null && attAreaImageList.Count > 0)
            {
                for (int i = 0; i < attAreaImageList.Count; i++)
                {
                    if (!attAreaImageList[i].IsSelect)
                    {
                        attAreaImageList[i].setXY(attAreaImageList[i].x + dx, attAreaImageList[i].y + dy);
                        attAreaImageList[i].width = w;
                        attAreaImageList[i].height = h;
                        chaAttributes.SingleWidth = w;
                        chaAttributes.SingleHeigth = h;
                    }
                }
            }
            attributesPage.picUI.Refresh();
        }
        /// <summary>
        /// 属性名区域修改
        /// </summary>
        /// <param name="dx"></param>
        /// <param name="dy"></param>
        void UpdateAttName(int dx, int dy)
        {
            // Shifts the unselected name labels by the drag delta, because the dragged label has
            // already moved itself. Records are not touched here, and mouse up writes them.
            if (attNameImageList != null && attNameImageList.Count > 0)
            {
                for (int i = 0; i < attNameImageList.Count; i++)
                {
                    if (!attNameImageList[i].IsSelect)
                        attNameImageList[i].setXY(attNameImageList[i].x + dx, attNameImageList[i].y + dy);
                }
            }
            attributesPage.picUI.Refresh();
        }
        /// <summary>
        ///  属性值修改
        /// </summary>
        /// <param name="dx"></param>
        /// <param name="dy"></param>
        void UpdateAttValue(int dx, int dy)
        {
            // Same shift for the value labels. Their records are also left for mouse up.
            if (attValueImageList != null && attValueImageList.Count > 0)
            {
                for (int i = 0; i < attValueImageList.Count; i++)
                {
                    if (!attValueImageList[i].IsSelect)
                        attValueImageList[i].setXY(attValueImageList[i].x + dx, attValueImageList[i].y + dy);
                }
            }
            attributesPage.picUI.Refresh();
        }
        /// <summary>
        /// 属性值条区域修改
        /// </summary>
        /// <param name="dx"></param>
        /// <param name="dy"></param>
        void UpdateVarBarBg(int dx, int dy)
        {
            // Same shift for the bars. Their per-item VarBarX and VarBarY are written on mouse up.
            if (varBarBgImageList != null && varBarBgImageList.Count > 0)
            {
                for (int i = 0; i < varBarBgImageList.Count; i++)
                {
                    if (!varBarBgImageList[i].IsSelect)
                        varBarBgImageList[i].setXY(varBarBgImageList[i].x + dx, varBarBgImageList[i].y + dy);
                }
            }
            attributesPage.picUI.Refresh();
        }
        /// <summary>
        /// 设置属性条
        /// </summary>
        /// <param name="attNameImageList"></param>
        /// <param name="varBarBgImageView"></param>
        List<ViewportBitmap> SetAttVarBar(List<ViewportBitmap> attNameImageList, ViewportBitmap varBarBgImageView)
        {
            Bitmap bitmap;
            List<ViewportBitmap> list = new List<ViewportBitmap>();
            if (attNameImageList != null && attNameImageList.Count > 0)
            {
                for (int i = 0; i < attNameImageList.Count; i++)
                {
                    bitmap = attNameImageList[0].bitmap;
                    Graphics g = Graphics.FromImage(bitmap);
                    g.DrawImage(varBarBgImageView.bitmap, 0, 0);
                }
            }

            bitmap = null;
            return null;
        }
        /// <summary>
        /// 清除所有被选择标记
        /// </summary>
        void ClearAllSelect()
        {
            // Clears IsSelect on every single view and every grid entry. MouseDown calls this
            // first, so each click starts with nothing selected.
            if (attImageView != null)
                attImageView.IsSelect = false;
            if (bgImageView != null)
                bgImageView.IsSelect = false;
            if (halfImageView != null)
                halfImageView.IsSelect = false;
            if (cbtnImageView != null)
                cbtnImageView.IsSelect = false;
            if (nameImageView != null)
                nameImageView.IsSelect = false;
            if (nameTextImageView != null)
                nameTextImageView.IsSelect = false;
            if (moneyNameImageView != null)
                moneyNameImageView.IsSelect = false;
            if (moneyValueImageView != null)
                moneyValueImageView.IsSelect = false;
            if (attAreaImageList != null && attAreaImageList.Count > 0)
            {
                for (int i = 0; i < attAreaImageList.Count; i++)
                {
                    attAreaImageList[i].IsSelect = false;
                }
            }
            if (attNameImageList != null && attNameImageList.Count > 0)
            {
                for (int i = 0; i < attNameImageList.Count; i++)
                {
                    attNameImageList[i].IsSelect = false;
                }
            }
            if (attValueImageList != null && attValueImageList.Count > 0)
            {
                for (int i = 0; i < attValueImageList.Count; i++)
                {
                    attValueImageList[i].IsSelect = false;
                }
            }
            if (varBarBgImageList != null && varBarBgImageList.Count > 0)
            {
                for (int i = 0; i < varBarBgImageList.Count; i++)
                {
                    varBarBgImageList[i].IsSelect = false;
                }
            }

        }
        /// <summary>
        /// 把文字转化为位图
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="c"></param>
        /// <returns></returns>
        private Bitmap DrawTextToViewportBitmap(string msg, Color c)
        {
            // Every text label in the editor comes through here, so all of them share this font.
            // The colour is whatever the caller passes.
            Font currentFont = ProjectClass.getCorrectFont(true);
            return ImageClass.DrawTextToViewportBitmap(attributesPage.picUI.CreateGraphics(), msg, currentFont, c);
        }
        /// <summary>
        /// 设置名称颜色
        /// </summary>
        /// <param name="nameColor"></param>
        public void SetNameColor(Color nameColor)
        {
            // Colours are stored as A, R, G, B bytes in the order that Color.FromArgb takes them
            // when they are loaded.
            this.chaAttributes.NameColor = new byte[4] { nameColor.A, nameColor.R, nameColor.G, nameColor.B };
        }
        /// <summary>
        /// 设置属性颜色
        /// </summary>
        /// <param name="attColor"></param>
        public void SetAttColor(Color attColor)
        {
            // The labels are rebuilt before the new colour is stored, and they are drawn with the
            // colour of the picture swatch.
            AddAttInfo(chaAttributes);
            this.chaAttributes.ValueColor = new byte[4] { attColor.A, attColor.R, attColor.G, attColor.B };
            attributesPage.picUI.Refresh();
        }
        /// <summary>
        /// 绘制画面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void drawUI(object sender, PaintEventArgs e)
        {
            if (chaAttributes == null)
                return;
            // The canvas is redrawn and the scale recomputed on every paint, so mouse events that
            // follow a resize use the current zoomU, d_x and d_y.
            GetBitmap();
            ChangeZoomU(bitmap);
            float zoomU_WIDTH = bitmap.Width * zoomU;
            float zoomU_HEIGHT = bitmap.Height * zoomU;
            // startX repeats the horizontal centring offset for painting. The strips left and
            // right of the scaled canvas are then tinted to mark them as outside the game window.
            int startX = (attributesPage.picUI.Width - (int)(bitmap.Width * zoomU)) / 2;
            e.Graphics.DrawImage(bitmap, startX, 0, bitmap.Width * zoomU, bitmap.Height * zoomU);
            //游戏窗口以外的区域用颜色遮盖 
            e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(150, 255, 150, 60)), new Rectangle(0, 0, startX, attributesPage.picUI.Height));
            // The right strip starts where the scaled canvas ends and has the same width as the
            // left strip.
            e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(150, 255, 150, 60)), new Rectangle(startX + (int)(bitmap.Width * zoomU), 0, startX, attributesPage.picUI.Height));
            // The safe-line guides are fixed rectangles in picture-box pixels, not canvas pixels.
            // They only line up with the canvas at the box size they were chosen for.
            if (ToolSet.SafeLineRatio == "16:9")
            {
                // Only the three listed ratios draw a guide. Any other SafeLineRatio value draws
                // none.
                e.Graphics.DrawRectangle(new Pen(Color.White), new Rectangle(0, 0, 541, 303));
            }
            else if (ToolSet.SafeLineRatio == "4:3")
            {
                e.Graphics.DrawRectangle(new Pen(Color.White), new Rectangle(67, 0, 408, 303));
            }
            else if (ToolSet.SafeLineRatio == "9:16")
            {
                e.Graphics.DrawRectangle(new Pen(Color.White), new Rectangle(186, 0, 172, 303));
            }
        }
        /// <summary>
        /// 绘制图片
        /// </summary>
        private void GetBitmap()
        {
            // With no canvas there is nothing to draw into.
            if (bitmap == null)
                return;
            // Draw order sets the stacking. The attributes overlay is drawn first, at the bottom.
            // The background and portrait go above it, then the close button, the name box and
            // name text, then each grid cell, and the money readout goes on top.
            Graphics g = Graphics.FromImage(bitmap);
            // Clearing to transparent erases the previous frame, so moved or removed views leave
            // nothing behind.
            g.Clear(Color.Transparent);
            g.SmoothingMode = SmoothingMode.HighQuality;
            if (attImageView != null)
                attImageView.draw(g, 0, 0, 0, 0);
            if (bgImageView != null)
            {
                bgImageView.draw(g, 0, 0, 0, 0);
                // The portrait is drawn through a second Graphics whose clip is the background's
                // rectangle. This way the portrait never shows outside its background, which
                // matches the baked image from MakeHalfImage.
                Graphics g2 = Graphics.FromImage(bitmap);
                g2.SmoothingMode = SmoothingMode.HighQuality;
                g2.Clip = new Region(bgImageView.getRect());
                if (halfImageView != null)
                    halfImageView.draw(g2, 0, 0, 0, 0);
                g2.Dispose();
            }
            if (cbtnImageView != null)
                cbtnImageView.draw(g, 0, 0, 0, 0);
            if (nameImageView != null)
                nameImageView.draw(g, 0, 0, 0, 0);
            if (nameTextImageView != null)
                nameTextImageView.draw(g, 0, 0, 0, 0);
            if (attAreaImageList != null)
            {
                // The grid is drawn cell by cell from the area list, and the name, value and bar
                // lists are indexed with the same i. These lists therefore have to be at least as
                // long as the area list whenever they are not empty.
                for (int i = 0; i < attAreaImageList.Count; i++)
                {
                    attAreaImageList[i].draw(g, 0, 0, 0, 0);
                    if (attNameImageList != null && attNameImageList.Count > 0 && attNameImageList[i] != null)
                        attNameImageList[i].draw(g, 0, 0, 0, 0);
                    if (attValueImageList != null && attValueImageList.Count > 0 && attValueImageList[i] != null)
                        attValueImageList[i].draw(g, 0, 0, 0, 0);
                    // Bars are drawn only while the show-bar box is checked. Hiding them keeps
                    // their positions, so the positions are not lost.
                    if (varBarBgImageList != null && varBarBgImageList.Count > 0 && varBarBgImageList[i] != null && attributesPage.chbShowVarBar.Checked)
                        varBarBgImageList[i].draw(g, 0, 0, 0, 0);
                }
            }
            // The money readout is drawn only while money is enabled, even if its bitmaps still
            // exist from an earlier load.
            if (chaAttributes.IsUseMoney)
            {
                if (moneyNameImageView != null)
                    moneyNameImageView.draw(g, 0, 0, 0, 0);
                if (moneyValueImageView != null)
                    moneyValueImageView.draw(g, 0, 0, 0, 0);
            }
            // Only the Graphics is released here. The canvas itself is kept for drawUI and the
            // next paint.
            g.Dispose();
        }
        /// <summary>
        /// 改变绘画画面center
        /// </summary>
        /// <param name="bmp"></param>
        private void ChangeZoomU(Bitmap bmp)
        {
            // Fits the canvas inside the picture box on its tighter axis and centres it on the
            // other axis. For example, a 1280x720 canvas in a 1000x450 box gives zoomU = 450/720 =
            // 0.625. The drawn width is then 800, so d_x = (1000-800)/2 = 100 and d_y = 0. The
            // offsets are clamped at 0 so a rounding overshoot cannot push the canvas off the left
            // or top edge.
            var zoomUWidth = (float)attributesPage.picUI.Width / bmp.Width;
            var zoomUHeight = (float)attributesPage.picUI.Height / bmp.Height;
            // When the width ratio is the smaller one, the canvas fills the width and is centred
            // vertically instead. For example, 1280x720 in a 1000x800 box gives zoomU 0.78125, a
            // drawn height of 562 and d_y = (800 - 562) / 2 = 119.
            if (zoomUWidth < zoomUHeight)
            {
                zoomU = zoomUWidth;
                d_x = 0;
                d_y = (attributesPage.picUI.Height - (int)(bmp.Height * zoomU)) / 2;
                d_y = d_y < 0 ? 0 : d_y;
            }
            else
            {
                zoomU = zoomUHeight;
                d_y = 0;
                d_x = (attributesPage.picUI.Width - (int)(bmp.Width * zoomU)) / 2;
                d_x = d_x < 0 ? 0 : d_x;
            }
        }

        /// <summary>
        /// Rebuilds every attribute name and value label, plus the money readout. The grid anchor
        /// is item 0's current on-screen position, or AttStart when no labels exist yet. Item 0
        /// must exist, and the item list must hold AttributeCount entries.
        /// </summary>
        public void AddAttInfo(ChaAttributes chaAtt)
        {
            Bitmap bitmap;
            int i;
            string msg;
            if (chaAtt.ChaAttributesList != null && chaAtt.ChaAttributesList.Count > 0)
            {
                #region 生成属性名和属性值
                // A null label list means none were ever built, so item 0's name offset is reset
                // to the grid origin.
                if (attNameImageList == null)
                {
                    chaAtt.ChaAttributesList[0].AttNameX = chaAttributes.AttStartX;
                    chaAtt.ChaAttributesList[0].AttNameY = chaAttributes.AttStartY;
                    attNameImageList = new List<ViewportBitmap>();
                }
                else
                {
                    // An existing list supplies the anchor from label 0's current position, so it
                    // must hold at least one label. The old labels are then discarded.
                    chaAtt.ChaAttributesList[0].AttNameX = attNameImageList[0].x;
                    chaAtt.ChaAttributesList[0].AttNameY = attNameImageList[0].y;
                    attNameImageList.Clear();
                }
                if (attValueImageList == null)
                {
                    // With no earlier labels, values default to half a cell right of the names.
                    chaAtt.ChaAttributesList[0].AttValueX = chaAttributes.AttStartX + chaAttributes.SingleWidth / 2;
                    chaAtt.ChaAttributesList[0].AttValueY = chaAttributes.AttStartY;
                    attValueImageList = new List<ViewportBitmap>();
                }
                else
                {
                    chaAtt.ChaAttributesList[0].AttValueX = attValueImageList[0].x;
                    chaAtt.ChaAttributesList[0].AttValueY = attValueImageList[0].y;
                    attValueImageList.Clear();
                }
                // One name label and one value label are rendered per index up to AttributeCount,
                // reading each item's Name and Attribute and using the current show-max setting.
                for (i = 0; i < chaAttributes.AttributeCount; i++)
                {
                    if (!string.IsNullOrEmpty(chaAtt.ChaAttributesList[i].Name))
                        bitmap = DrawTextToViewportBitmap(chaAtt.ChaAttributesList[i].Name, attributesPage.picValueColor.BackColor);
                    else
                        bitmap = DrawTextToViewportBitmap("属性", attributesPage.picValueColor.BackColor);
                    attNameImageList.Add(new ViewportBitmap(bitmap, 0, 0));
                    if (attributesPage.chbShowMax.Checked)
                    {
                        msg = "[V" + string.Format("{0:D3}", chaAtt.ChaAttributesList[i].Attribute + 1) + "]" + "/" + "[V" + string.Format("{0:D3}", chaAtt.AttributeMax + 1) + "]";
                        bitmap = DrawTextToViewportBitmap(msg, attributesPage.picValueColor.BackColor);
                        attValueImageList.Add(new ViewportBitmap(bitmap, 0, 0));
                    }
                    else
                    {
                        msg = "[V" + string.Format("{0:D3}", chaAtt.ChaAttributesList[i].Attribute + 1) + "]";
                        bitmap = DrawTextToViewportBitmap(msg, attributesPage.picValueColor.BackColor);
                        attValueImageList.Add(new ViewportBitmap(bitmap, 0, 0));
                    }
                }
                // The new labels are placed back on the grid from the anchors recorded above, so a
                // rebuild leaves the layout where it was.
                attNameImageList = AddOther(chaAtt.ChaAttributesList[0].AttNameX, chaAtt.ChaAttributesList[0].AttNameY, attNameImageList);
                attValueImageList = AddOther(chaAtt.ChaAttributesList[0].AttValueX, chaAtt.ChaAttributesList[0].AttValueY, attValueImageList);
                #endregion
            }
            #region 生成钱包的文本
            // While money is enabled, both money labels are replaced and placed at their saved
            // positions.
            if (chaAtt.IsUseMoney)
            {
                bitmap = DrawTextToViewportBitmap(chaAtt.MoneyName, attributesPage.picValueColor.BackColor);
                moneyNameImageView = new ViewportBitmap(bitmap, chaAtt.MoneyNameX, chaAtt.MoneyNameY);
                msg = "[V" + string.Format("{0:D3}", chaAtt.MoneyValue + 1) + "]";
                bitmap = DrawTextToViewportBitmap(msg, attributesPage.picValueColor.BackColor);
                moneyValueImageView = new ViewportBitmap(bitmap, chaAtt.MoneyValueX, chaAtt.MoneyValueY);
            }
            #endregion
            bitmap = null;
            // The passed record is stored in both chaAttributes and the page data. Passing a
            // different object makes it the record that this class edits from then on.
            chaAttributes = currentCustomUIData.ChaAttributes = chaAtt;
            attributesPage.picUI.Refresh();
        }
        /// <summary>
        /// Rebuilds the value labels when the show-max setting changes, keeping item 0's on-screen
        /// position as the anchor.
        /// </summary>
        public void IsShowMax()
        {
            if (chaAttributes.ChaAttributesList != null && chaAttributes.ChaAttributesList.Count > 0)
            {
                // Item 0's value offset is taken from the current value label 0, so an existing
                // list must hold at least one label before it is cleared.
                if (attValueImageList != null)
                {
                    chaAttributes.ChaAttributesList[0].AttValueX = attValueImageList[0].x;
                    chaAttributes.ChaAttributesList[0].AttValueY = attValueImageList[0].y;
                    attValueImageList.Clear();
                }
                else
                    attValueImageList = new List<ViewportBitmap>();
                Bitmap bitmap;
                // Value labels are rendered again for every index up to AttributeCount, with or
                // without the "/[Vmmm]" part according to chbShowMax.
                for (int i = 0; i < chaAttributes.AttributeCount; i++)
                {
                    string msg;
                    if (attributesPage.chbShowMax.Checked)
                    {
                        msg = "[V" + string.Format("{0:D3}", chaAttributes.ChaAttributesList[i].Attribute + 1) + "]" + "/" + "[V" + string.Format("{0:D3}", chaAttributes.AttributeMax + 1) + "]";
                        bitmap = DrawTextToViewportBitmap(msg, attributesPage.picValueColor.BackColor);
                        attValueImageList.Add(new ViewportBitmap(bitmap, 0, 0));
                    }
                    else
                    {
                        msg = "[V" + string.Format("{0:D3}", chaAttributes.ChaAttributesList[i].Attribute + 1) + "]";
                        bitmap = DrawTextToViewportBitmap(msg, attributesPage.picValueColor.BackColor);
                        attValueImageList.Add(new ViewportBitmap(bitmap, 0, 0));
                    }
                }
                attValueImageList = AddOther(chaAttributes.ChaAttributesList[0].AttValueX, chaAttributes.ChaAttributesList[0].AttValueY, attValueImageList);
            }
            attributesPage.picUI.Refresh();
            return;
        }
        /// <summary>
        /// Copies every on-screen label and bar position into the saved items by index, so each
        /// item keeps its own position.
        /// </summary>
        public void MakeAttItemXY()
        {
            // Only lists that hold labels are copied. Each loop indexes the item list by label
            // index, so the item list must be at least as long as the label list.
            if (attNameImageList != null && chaAttributes.ChaAttributesList != null && attNameImageList.Count > 0 && chaAttributes.ChaAttributesList.Count > 0)
            {
                for (int i = 0; i < attNameImageList.Count; i++)
                {
                    chaAttributes.ChaAttributesList[i].AttNameX = attNameImageList[i].x;
                    chaAttributes.ChaAttributesList[i].AttNameY = attNameImageList[i].y;
                }
            }
            if (attValueImageList != null && chaAttributes.ChaAttributesList != null && attValueImageList.Count > 0 && chaAttributes.ChaAttributesList.Count > 0)
            {
                for (int i = 0; i < attValueImageList.Count; i++)
                {
                    chaAttributes.ChaAttributesList[i].AttValueX = attValueImageList[i].x;
                    chaAttributes.ChaAttributesList[i].AttValueY = attValueImageList[i].y;
                }
            }
            if (varBarBgImageList != null && chaAttributes.ChaAttributesList != null && varBarBgImageList.Count > 0 && chaAttributes.ChaAttributesList.Count > 0)
            {
                for (int i = 0; i < varBarBgImageList.Count; i++)
                {
                    chaAttributes.ChaAttributesList[i].VarBarX = varBarBgImageList[i].x;
                    chaAttributes.ChaAttributesList[i].VarBarY = varBarBgImageList[i].y;
                }
            }
        }
        /// <summary>
        /// Composites the portrait onto the background and saves the result as a PNG named "sx_"
        /// plus the portrait's file name, under Graphics\Other in the project. This runs only when
        /// both the portrait and the background have a path. The saved record takes the
        /// background's position, because the composite has the same size and origin as the
        /// background.
        /// </summary>
        public void MakeHalfImage()
        {
            string path, dirpath;
            Graphics g;
            // Runs only when both paths are set, and then reads bgImageView.bitmap, so a
            // background view must exist in that case.
            if (!string.IsNullOrEmpty(chaAttributes.HalfImage.ImagePath) && !string.IsNullOrEmpty(chaAttributes.BgImage.ImagePath))
            {
                // The absolute output path and the saved relative path share the same Other\sx_
                // name. Only the saved one leaves out the project path and the Graphics folder.
                path = TempVar.ProjectPath + "\\Graphics\\Other\\sx_" + FileClass.getFileName(chaAttributes.HalfImage.ImagePath);
                chaAttributes.HalfMakedImage.ImagePath = "Other\\sx_" + FileClass.getFileName(chaAttributes.HalfImage.ImagePath);
                chaAttributes.HalfMakedImage.X = chaAttributes.BgImage.X;
                chaAttributes.HalfMakedImage.Y = chaAttributes.BgImage.Y;
                // Any earlier composite is deleted before the new one is written, so each call
                // overwrites the previous output.
                if (System.IO.File.Exists(path))
                    System.IO.File.Delete(path);
                // The composite has the background's pixel size.
                Bitmap bitmap = new Bitmap(bgImageView.bitmap.Width, bgImageView.bitmap.Height);
                g = Graphics.FromImage(bitmap);
                g.Clear(Color.Transparent);
                g.SmoothingMode = SmoothingMode.HighQuality;
                if (bgImageView != null)
                {
                    // The background is drawn at (0,0) in a temporary view, and that view's
                    // rectangle at the same origin becomes the clip.
                    ViewportBitmap vp = new ViewportBitmap(bgImageView.bitmap, 0, 0);
                    vp.draw(g, 0, 0, 0, 0);
                    Graphics g2 = Graphics.FromImage(bitmap);
                    g2.SmoothingMode = SmoothingMode.HighQuality;
                    g2.Clip = new Region(vp.getRect());
                    if (halfImageView != null)
                    {
                        // The portrait is placed relative to the background's top-left corner. For
                        // example, background at (100,50) and portrait at (160,80) draws the
                        // portrait at (60,30) inside the composite. Anything outside the
                        // background's bounds is clipped away by the region set above.
                        vp = new ViewportBitmap(halfImageView.bitmap, halfImageView.x - bgImageView.x, halfImageView.y - bgImageView.y);
                        vp.draw(g2, 0, 0, 0, 0);
                    }
                    g2.Dispose();
                }
                g.Dispose();
                dirpath = FileClass.getFilePath(path);
                // The Other folder may not exist yet in a new project, so it is created before
                // saving.
                if (!Directory.Exists(dirpath))
                    Directory.CreateDirectory(dirpath);
                // The composite is written to the absolute path, and the bitmap is released right
                // after. The views' own bitmaps are untouched.
                ImageClass.SaveImage(bitmap, path);
                bitmap.Dispose();
            }
            g = null;
            path = null;
            dirpath = null;
        }
        public void CancelSelsect()
        {
            // Clears IsSelect on every view and grid entry, as ClearAllSelect does. It also skips
            // null entries in the lists, and it does not request a repaint.
            if (attImageView != null && attImageView.IsSelect)
                attImageView.IsSelect = false;
            if (bgImageView != null && bgImageView.IsSelect)
                bgImageView.IsSelect = false;
            if (halfImageView != null && halfImageView.IsSelect)
                halfImageView.IsSelect = false;
            if (cbtnImageView != null && cbtnImageView.IsSelect)
                cbtnImageView.IsSelect = false;
            if (nameImageView != null && nameImageView.IsSelect)
                nameImageView.IsSelect = false;
            if (nameTextImageView != null && nameTextImageView.IsSelect)
                nameTextImageView.IsSelect = false;
            if (moneyNameImageView != null && moneyNameImageView.IsSelect)
                moneyNameImageView.IsSelect = false;
            if (moneyValueImageView != null && moneyValueImageView.IsSelect)
                moneyValueImageView.IsSelect = false;
            ViewportBitmap varBitmap;
            if (attAreaImageList != null)
            {
                foreach (ViewportBitmap vb in attAreaImageList)
                {
                    varBitmap = vb;
                    if (varBitmap != null && varBitmap.IsSelect)
                        varBitmap.IsSelect = false;
                }
            }
            if (attNameImageList != null)
            {
                foreach (ViewportBitmap vb in attNameImageList)
                {
                    varBitmap = vb;
                    if (varBitmap != null && varBitmap.IsSelect)
                        varBitmap.IsSelect = false;
                }
            }
            if (attValueImageList != null)
            {
                foreach (ViewportBitmap vb in attValueImageList)
                {
                    varBitmap = vb;
                    if (varBitmap != null && varBitmap.IsSelect)
                        varBitmap.IsSelect = false;
                }
            }
            if (varBarBgImageList != null)
            {
                foreach (ViewportBitmap vb in varBarBgImageList)
                {
                    varBitmap = vb;
                    if (varBitmap != null && varBitmap.IsSelect)
                        varBitmap.IsSelect = false;
                }
            }
        }
        #endregion
    }
}
