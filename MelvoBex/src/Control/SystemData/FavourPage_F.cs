/*
 * Backs a WinForms editor where a template's favour-screen layout is built, previewed and arranged
 * by mouse and numeric controls, with every change written back into the template's PersonFavour
 * data. The constructor binds the form and the template's PersonFavour; Init then loads the stored
 * images and labels into ViewportBitmap views and fills the form controls. On each paint, drawUI
 * composites every view onto one off-screen canvas and scales it into picUI. The scale and offsets
 * computed there (_zoomU, _d_x, _d_y) are the ones the mouse handlers pass to hit-testing and
 * dragging. Mouse-down selects one element, mouse-move shifts it (grid members move as a group),
 * and mouse-up copies the final view positions into PersonFavour.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

using MelvoBex.Dialog._5;
using MelvoBex.Root;

using DataStructure;

namespace MelvoBex.Control.SystemData
{
    /// <summary>
    /// 好感界面功能类
    /// </summary>
    public class FavourPage_F
    {
        #region 变量定义

        /// <summary>
        /// 背景图片显示区域
        /// </summary>
        private ViewportBitmap _bgImageView;

        /// <summary>
        /// 展示区域图片
        /// </summary>
        private ViewportBitmap _etImageView;

        /// <summary>
        /// 人物头像列表显示区域
        /// </summary>
        private List<ViewportBitmap> _fcImageViewList;

        /// <summary>
        /// 选择框图片显示区域
        /// </summary>
        private ViewportBitmap _sfcImageView;

        /// <summary>
        /// 好感值背景图片显示区域
        /// </summary>
        private ViewportBitmap _fbgImageView;

        /// <summary>
        /// 好感值拖动图片显示区域
        /// </summary>
        private ViewportBitmap _fdgImageView;

        /// <summary>
        /// 关闭按钮图片显示区域
        /// </summary>
        private ViewportBitmap _cbtnImageView;

        /// <summary>
        /// 人物头像列表对应的立绘信息区域
        /// </summary>
        private List<ViewportBitmap> _fcImageInfoList;

        /// <summary>
        /// 人物头像列表对应的名称信息区域
        /// </summary>
        private List<ViewportBitmap> _fcNameInfoList;

        /// <summary>
        /// 立绘名称信息区域
        /// </summary>
        private ViewportBitmap _etNameInfo;

        /// <summary>
        /// 立绘好感度信息区域
        /// </summary>
        private ViewportBitmap _etFavourInfo;

        /// <summary>
        /// 显示用位图变量
        /// </summary>
        private Bitmap _bitmap;

        /// <summary>
        /// 绘图RectangleF尺度
        /// </summary>
        private Single _zoomU;

        /// <summary>
        /// x方向像素偏移量
        /// </summary>
        private Int32 _d_x;

        /// <summary>
        /// y方向像素偏移量
        /// </summary>
        private Int32 _d_y;

        /// <summary>
        /// Set true on mouse down and false on mouse up; apart from that it is only read and
        /// written through the IsMouseMoving property.
        /// </summary>
        private Boolean _isMouseMoving;

        /// <summary>
        /// 是否正在加载
        /// </summary>
        private Boolean _isLoading;

        /// <summary>
        /// 鼠标移动起始x位置
        /// </summary>
        private Int32 _mouseMoveStartX;

        /// <summary>
        /// 鼠标移动起始y位置
        /// </summary>
        private Int32 _mouseMoveStartY;

        /// <summary>
        /// 鼠标移动x方向变量
        /// </summary>
        private Int32 _mouseMoveVarX;

        /// <summary>
        /// 鼠标移动y方向变量
        /// </summary>
        private Int32 _mouseMoveVarY;

        /// <summary>
        /// 立绘显示区默认读取坐标
        /// </summary>
        private readonly Point _extractStartLocation;

        /// <summary>
        /// 头像起始读取坐标
        /// </summary>
        private readonly Point _faceStartLocation;

        /// <summary>
        /// 头像-立绘名称区域X方向固定偏移量
        /// </summary>
        private readonly Int32 _faceNameFixedSpaceX;

        /// <summary>
        /// 头像-立绘名称区域Y方向固定偏移量
        /// </summary>
        private readonly Int32 _faceNameFixedSpaceY;

        /// <summary>
        /// 头像-立绘信息区域X方向固定偏移量
        /// </summary>
        private readonly Int32 _faceInfoFixedSpaceX;

        /// <summary>
        /// 头像-立绘信息区域Y方向固定偏移量
        /// </summary>
        private readonly Int32 _faceInfoFixedSpaceY;

        /// <summary>
        /// 立绘信息区域X方向默认固定偏移量
        /// </summary>
        private readonly Int32 _etNameFixedSpaceValue;

        /// <summary>
        /// 主窗口
        /// </summary>
        private FavourPage _favourPage;

        /// <summary>
        /// 好感界面数据结构
        /// </summary>
        private PersonFavour _personFavour;

        /// <summary>
        /// 界面模板数据结构
        /// </summary>
        private CustomUIData _currentCustomUIData;
        #endregion

        #region 初始化
        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="window">主窗口</param>
        /// <param name="cUIData">界面模板数据</param>
        public FavourPage_F(FavourPage window, CustomUIData cUIData)
        {
            // Returning here leaves every field at its default. _personFavour stays null, so Init
            // does nothing. _bitmap stays null, so drawUI paints nothing. The readonly offsets
            // below also stay zero.
            if (cUIData == null)
            {
                return;
            }

            // Fixed layout defaults in canvas pixels. textOver places a newly chosen portrait at
            // _extractStartLocation. _faceStartLocation is the fallback origin for the avatar grid
            // and for the select frame when no grid exists.
            _extractStartLocation = new Point(10, 10);
            _faceStartLocation = new Point(428, 36);
            _faceNameFixedSpaceX = 10;
            _faceNameFixedSpaceY = 190;
            _faceInfoFixedSpaceX = 10;
            _faceInfoFixedSpaceY = 10;
            // Vertical gap used only when a portrait name label is first created: it appears 420
            // pixels below the portrait's top edge.
            _etNameFixedSpaceValue = 420;

            _favourPage = window;
            _currentCustomUIData = cUIData;

            // Writing the new object into cUIData and then holding the same reference means later
            // edits made by this class land in the template itself, not in a separate copy.
            if (cUIData.PsnFavour == null)
            {
                cUIData.PsnFavour = new PersonFavour();
            }

            _personFavour = cUIData.PsnFavour;

            // A stored zero is treated as unset. For example, FaceStartX 0 becomes 428, FaceStartY
            // 0 becomes 36, MaxFaceCount 0 becomes 6 and FaceColumnCount 0 becomes 3. As a result,
            // a grid origin of exactly 0 can never be kept.
            _personFavour.FaceStartX = _personFavour.FaceStartX == 0 ? _faceStartLocation.X : _personFavour.FaceStartX;

            _personFavour.FaceStartY = _personFavour.FaceStartY == 0 ? _faceStartLocation.Y : _personFavour.FaceStartY;

            _personFavour.MaxFaceCount = _personFavour.MaxFaceCount == 0 ? 6 : _personFavour.MaxFaceCount;

            _personFavour.FaceColumnCount = _personFavour.FaceColumnCount == 0 ? 3 : _personFavour.FaceColumnCount;

            // The off-screen canvas has the project's screen size, and every element coordinate in
            // this class is measured in these canvas pixels, not in picUI pixels.
            _bitmap = new Bitmap(TempVar.Pdata.Screen_hash.Width, TempVar.Pdata.Screen_hash.Height);

            // Initial height-based scale only; ChangeZoomU recomputes _zoomU, _d_x and _d_y on
            // every paint.
            _zoomU = (Single)_favourPage.picUI.Height / _bitmap.Height;

            _isMouseMoving = false;

            _isLoading = false;
        }

        /// <summary>
        /// 初始化并赋值好感界面数据
        /// </summary>
        public void Init()
        {
            // Also guards against the constructor having returned early because no template data
            // was given.
            if (_personFavour == null)
            {
                return;
            }

            // Stays true while this method pushes stored values into form controls, and is cleared
            // near the end; outside code can read it through IsLoading.
            _isLoading = true;

            String fileName;
            Image currentImage;

            if (_personFavour.BackImage != null && !string.IsNullOrEmpty(_personFavour.BackImage.ImagePath))
            {
                // Stored paths are relative. Each is prefixed with a backslash, passed through
                // FileClass.getSubFileName, and then loaded from the folder held by the matching
                // text box's fileIn.
                fileName = FileClass.getSubFileName("\\" + _personFavour.BackImage.ImagePath);
                currentImage = ImageClass.SpeedLoadImage(_favourPage.tbBgImage.fileIn, fileName);

                if (currentImage != null)
                {
                    _favourPage.tbBgImage.setText(_personFavour.BackImage.ImagePath);
                    // new Bitmap(Image) draws the loaded image into a fresh bitmap, so the view
                    // owns its own pixels. If loading fails, the view stays null and the text box
                    // is left untouched.
                    _bgImageView = new ViewportBitmap(new Bitmap(currentImage), _personFavour.BackImage.X, _personFavour.BackImage.Y);
                }
            }

            if (_personFavour.ExtractImage != null && !string.IsNullOrEmpty(_personFavour.ExtractImage.ImagePath))
            {
                fileName = FileClass.getSubFileName("\\" + _personFavour.ExtractImage.ImagePath);
                currentImage = ImageClass.SpeedLoadImage(_favourPage.tbExtractImage.fileIn, fileName);

                if (currentImage != null)
                {
                    _favourPage.tbExtractImage.setText(_personFavour.ExtractImage.ImagePath);
                    _etImageView = new ViewportBitmap(new Bitmap(currentImage), _personFavour.ExtractImage.X, _personFavour.ExtractImage.Y);
                }
            }

            // The name label is built only when a portrait view exists. Stored colours are four
            // bytes read as A, R, G, B, the same order SetExtractNameColor writes them in.
            if (_personFavour.ExtractName != null && _etImageView != null)
            {
                fileName = "当前立绘名称";

                // Without a stored name colour, the colour shown in the form is used.
                currentImage = DrawTextToViewportBitmap(
                    fileName,
                    _personFavour.FavourNameColor == null ? _favourPage.picFavourNameColor.BackColor : Color.FromArgb(
                        _personFavour.FavourNameColor[0],
                        _personFavour.FavourNameColor[1],
                        _personFavour.FavourNameColor[2],
                        _personFavour.FavourNameColor[3]
                    )
               );

                if (currentImage != null)
                {
                    _etNameInfo = new ViewportBitmap(
                        new Bitmap(currentImage),
                        _personFavour.ExtractName.X,
                        _personFavour.ExtractName.Y
                    );
                }
            }

            // Only the first stored avatar entry is consulted. Its Index selects a system button,
            // and that button's NoneImage becomes the single image shared by every grid cell. The
            // bounds check keeps a stale index from throwing.
            if (_personFavour.FaceImageList != null && _personFavour.FaceImageList.Count > 0)
            {
                if (
                    TempVar.Pdata.System.Buttons != null
                    &&
                    TempVar.Pdata.System.Buttons.Count > _personFavour.FaceImageList[0].Index
                    &&
                    TempVar.Pdata.System.Buttons[_personFavour.FaceImageList[0].Index] != null
                   )
                {
                    fileName = TempVar.Pdata.System.Buttons[_personFavour.FaceImageList[0].Index].NoneImage.name;

                    currentImage = ImageClass.SpeedLoadImage(_favourPage.tbFaceImage.fileIn, fileName);

                    if (currentImage != null)
                    {
                        // The button index is kept as text in returns[0]; DoChange later parses it
                        // back with Int32.Parse, so it must stay numeric.
                        _favourPage.tbFaceImage.setText(_personFavour.FaceImageList[0].Index);
                        _favourPage.tbFaceImage.returns = new[] { _personFavour.FaceImageList[0].Index.ToString() };
                        AddFaceButton(currentImage);
                    }
                }
            }

            // One portrait is rebuilt per stored FaceShowList entry. An entry whose image fails to
            // load is skipped, so _fcImageInfoList can end up shorter than FaceShowList.
            if (_personFavour.FaceShowList != null && _personFavour.FaceShowList.Count > 0)
            {
                if (_fcImageInfoList == null)
                {
                    _fcImageInfoList = new List<ViewportBitmap>();
                }
                else
                {
                    _fcImageInfoList.Clear();
                }

                for (Int32 i = 0; i < _personFavour.FaceShowList.Count; ++i)
                {
                    fileName = _personFavour.FaceShowList[i].ImagePath;

                    fileName = "\\" + fileName;

                    fileName = FileClass.getSubFileName(fileName);

                    currentImage = ImageClass.SpeedLoadImage(_favourPage.tbExtractImage.fileIn, fileName);

                    if (currentImage != null)
                    {
                        // Unlike the other views, the loaded image is cast to Bitmap and used
                        // as-is instead of being drawn into a new Bitmap.
                        _fcImageInfoList.Add(
                            new ViewportBitmap(
                                (Bitmap)currentImage,
                                _personFavour.FaceShowList[i].X,
                                _personFavour.FaceShowList[i].Y)
                        );
                    }
                }
            }

            if (_personFavour.FaceNameList != null && _personFavour.FaceNameList.Count > 0)
            {
                if (_fcNameInfoList == null)
                {
                    _fcNameInfoList = new List<ViewportBitmap>();
                }
                else
                {
                    _fcNameInfoList.Clear();
                }

                for (Int32 i = 0; i < _personFavour.FaceNameList.Count; ++i)
                {
                    // When person entries exist, PersonFavoutList[i] is indexed in step with
                    // FaceNameList. It therefore needs at least as many entries, and each
                    // NameColor needs four bytes.
                    if (_personFavour.PersonFavoutList != null && _personFavour.PersonFavoutList.Count > 0)
                    {
                        if (String.IsNullOrEmpty(_personFavour.PersonFavoutList[i].Name))
                        {
                            fileName = "名称";
                        }
                        else
                        {
                            fileName = _personFavour.PersonFavoutList[i].Name;
                        }

                        currentImage = DrawTextToViewportBitmap(
                            fileName,
                            Color.FromArgb(
                                _personFavour.PersonFavoutList[i].NameColor[0],
                                _personFavour.PersonFavoutList[i].NameColor[1],
                                _personFavour.PersonFavoutList[i].NameColor[2],
                                _personFavour.PersonFavoutList[i].NameColor[3]
                            )
                        );
                    }
                    else
                    {
                        // With no person entries at all, every label gets the same placeholder
                        // text, drawn in white.
                        fileName = "名称";

                        currentImage = DrawTextToViewportBitmap(fileName, Color.White);
                    }

                    if (currentImage != null)
                    {
                        _fcNameInfoList.Add(
                            new ViewportBitmap(
                                (Bitmap)currentImage,
                                _personFavour.FaceNameList[i].X,
                                _personFavour.FaceNameList[i].Y)
                        );
                    }
                }
            }

            // Handled after the avatar grid on purpose: AddSelectFace anchors the frame to the
            // first grid cell when one exists, and otherwise falls back to _faceStartLocation.
            if (_personFavour.SelectImage != null && !string.IsNullOrEmpty(_personFavour.SelectImage.ImagePath))
            {
                fileName = FileClass.getSubFileName("\\" + _personFavour.SelectImage.ImagePath);
                currentImage = ImageClass.SpeedLoadImage(_favourPage.tbSelectFaceImage.fileIn, fileName);

                if (currentImage != null)
                {
                    _favourPage.tbSelectFaceImage.setText(_personFavour.SelectImage.ImagePath);
                    AddSelectFace(currentImage);
                }
            }

            if (_personFavour.ExtractBackImage != null && !string.IsNullOrEmpty(_personFavour.ExtractBackImage.ImagePath))
            {
                fileName = FileClass.getSubFileName("\\" + _personFavour.ExtractBackImage.ImagePath);
                currentImage = ImageClass.SpeedLoadImage(_favourPage.tbFavourBackImage.fileIn, fileName);

                if (currentImage != null)
                {
                    _favourPage.tbFavourBackImage.setText(_personFavour.ExtractBackImage.ImagePath);

                    _fbgImageView = new ViewportBitmap(new Bitmap(currentImage), _personFavour.ExtractBackImage.X, _personFavour.ExtractBackImage.Y);
                }
            }

            // The favour value label exists only alongside the favour background view. The colour
            // rule is the same as for the portrait name.
            if (_personFavour.ExtractFavourValue != null && _fbgImageView != null)
            {
                fileName = "好感度当前值与最大值";

                currentImage = DrawTextToViewportBitmap(
                    fileName, 
                    _personFavour.FavourValueColor == null ? _favourPage.picFavourValueColor.BackColor : Color.FromArgb(
                        _personFavour.FavourValueColor[0],
                        _personFavour.FavourValueColor[1],
                        _personFavour.FavourValueColor[2],
                        _personFavour.FavourValueColor[3]
                ));

                if (currentImage != null)
                {
                    _etFavourInfo = new ViewportBitmap(
                        new Bitmap(currentImage),
                        _personFavour.ExtractFavourValue.X,
                        _personFavour.ExtractFavourValue.Y
                    );
                }
            }

            if (_personFavour.ExtractDrogImage != null && !string.IsNullOrEmpty(_personFavour.ExtractDrogImage.ImagePath))
            {
                fileName = FileClass.getSubFileName("\\" + _personFavour.ExtractDrogImage.ImagePath);
                currentImage = ImageClass.SpeedLoadImage(_favourPage.tbFavourDrogImage.fileIn, fileName);

                if (currentImage != null)
                {
                    _favourPage.tbFavourDrogImage.setText(_personFavour.ExtractDrogImage.ImagePath);

                    _fdgImageView = new ViewportBitmap(new Bitmap(currentImage), _personFavour.ExtractDrogImage.X, _personFavour.ExtractDrogImage.Y);
                }
            }

            if (_personFavour.CloseButtonImage != null && !string.IsNullOrEmpty(_personFavour.CloseButtonImage.ImagePath))
            {
                if (
                    TempVar.Pdata.System.Buttons != null
                    &&
                    TempVar.Pdata.System.Buttons.Count > _personFavour.CloseButtonImage.Index
                    &&
                    TempVar.Pdata.System.Buttons[_personFavour.CloseButtonImage.Index] != null
                   )
                {
                    fileName = TempVar.Pdata.System.Buttons[_personFavour.CloseButtonImage.Index].NoneImage.name;

                    currentImage = ImageClass.SpeedLoadImage(_favourPage.tbCloseButtonImage.fileIn, fileName);

                    if (currentImage != null)
                    {
                        _favourPage.tbCloseButtonImage.setText(_personFavour.CloseButtonImage.Index);

                        _favourPage.tbCloseButtonImage.returns = new[] { _personFavour.CloseButtonImage.Index.ToString() };

                        _cbtnImageView = new ViewportBitmap(
                            new Bitmap(currentImage),
                            _personFavour.CloseButtonImage.X,
                            _personFavour.CloseButtonImage.Y
                        );
                    }
                }
            }

            // Copies the stored colours into the colour swatches, so later text redraws that read
            // the swatches use the saved colours.
            if (_personFavour.FavourNameColor != null)
            {
                _favourPage.picFavourNameColor.BackColor = Color.FromArgb(
                    _personFavour.FavourNameColor[0],
                    _personFavour.FavourNameColor[1],
                    _personFavour.FavourNameColor[2],
                    _personFavour.FavourNameColor[3]
                );
            }

            if (_personFavour.FavourValueColor != null)
            {
                _favourPage.picFavourValueColor.BackColor = Color.FromArgb(
                    _personFavour.FavourValueColor[0],
                    _personFavour.FavourValueColor[1],
                    _personFavour.FavourValueColor[2],
                    _personFavour.FavourValueColor[3]
                );
            }

            #region 头像列表布局赋值
            // The same zero-means-default rule as the constructor, with both spacings defaulting
            // to 8. The selection coordinates reset to 0 because nothing is selected after
            // loading.
            _favourPage.nudMaxFaceCount.Value = _personFavour.MaxFaceCount == 0 ? 6 : _personFavour.MaxFaceCount;

            _favourPage.nudFaceColumnCount.Value = _personFavour.FaceColumnCount == 0 ? 3 : _personFavour.FaceColumnCount;

            _favourPage.nubRowSpacing.Value = _personFavour.RowSpacing == 0 ? 8 : _personFavour.RowSpacing;

            _favourPage.nubColumnSpacing.Value = _personFavour.ColumnSpacing == 0 ? 8 : _personFavour.ColumnSpacing;

            _favourPage.nubFaceStartX.Value = _personFavour.FaceStartX == 0 ? _faceStartLocation.X : _personFavour.FaceStartX;

            _favourPage.nubFaceStartY.Value = _personFavour.FaceStartY == 0 ? _faceStartLocation.Y : _personFavour.FaceStartY;

            _favourPage.nubFaceSelectX.Value = 0;

            _favourPage.nubFaceSelectY.Value = 0;
            #endregion

            //释放资源
            fileName = null;
            currentImage = null;

            _isLoading = false;

            // Forces picUI to repaint with everything that was just loaded.
            _favourPage.picUI.Refresh();
        }
        #endregion

        #region 完成拖动

        /// <summary>
        /// 鼠标按下事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void MouseDownPictureBox(Object sender, MouseEventArgs e)
        {
            // Clearing first guarantees that at most one element is selected: the one hit by this
            // press.
            ClearAllSelect();

            _isMouseMoving = true;

            // Elements are tested in a fixed priority: close button, portrait name, favour value,
            // favour background, portrait, then the name labels, then the avatar cells. The first
            // view whose MouseClick returns true wins. The background, the select frame and the
            // drag image are never tested, so they cannot be picked with the mouse.
            if (_cbtnImageView != null && _cbtnImageView.MouseClick(_favourPage.picUI, e, _zoomU, false, _cbtnImageView.x, _cbtnImageView.y, true, _d_x, _d_y))
            {
                //当前图片被选中
                _favourPage.nubFaceSelectX.Value = _cbtnImageView.x;
                _favourPage.nubFaceSelectY.Value = _cbtnImageView.y;
                _favourPage.picUI.Refresh();
            }
            else if (_etNameInfo != null && _etNameInfo.MouseClick(_favourPage.picUI, e, _zoomU, false, _etNameInfo.x, _etNameInfo.y, true, _d_x, _d_y))
            {
                //当前图片被选中
                _favourPage.nubFaceSelectX.Value = _etNameInfo.x;
                _favourPage.nubFaceSelectY.Value = _etNameInfo.y;
                _favourPage.picUI.Refresh();
            }
            else if (_etFavourInfo != null && _etFavourInfo.MouseClick(_favourPage.picUI, e, _zoomU, false, _etFavourInfo.x, _etFavourInfo.y, true, _d_x, _d_y))
            {
                //当前图片被选中
                _favourPage.nubFaceSelectX.Value = _etFavourInfo.x;
                _favourPage.nubFaceSelectY.Value = _etFavourInfo.y;
                _favourPage.picUI.Refresh();
            }
            else if (_fbgImageView != null && _fbgImageView.MouseClick(_favourPage.picUI, e, _zoomU, false, _fbgImageView.x, _fbgImageView.y, true, _d_x, _d_y))
            {
                //当前图片被选中
                _favourPage.nubFaceSelectX.Value = _fbgImageView.x;
                _favourPage.nubFaceSelectY.Value = _fbgImageView.y;
                _favourPage.picUI.Refresh();
            }
            else if (_etImageView != null && _etImageView.MouseClick(_favourPage.picUI, e, _zoomU, false, _etImageView.x, _etImageView.y, true, _d_x, _d_y))
            {
                //当前图片被选中
                _favourPage.nubFaceSelectX.Value = _etImageView.x;
                _favourPage.nubFaceSelectY.Value = _etImageView.y;
                _favourPage.picUI.Refresh();
            }
            else
            {
                // Grid labels and cells are tested with _d_x but with 0 as the vertical offset,
                // unlike the single elements above, which receive _d_y.
                if (_fcNameInfoList != null && _fcNameInfoList.Count > 0)
                {
                    for (Int32 i = 0; i < _fcNameInfoList.Count; ++i)
                    {
                        if (
                            _fcNameInfoList[i] != null && _fcNameInfoList[i].MouseClick(_favourPage.picUI, e, _zoomU, false, _fcNameInfoList[i].x, _fcNameInfoList[i].y, true, _d_x, 0)
                           )
                        {
                            // The label's position at press time becomes the reference point for
                            // the deltas computed in MouseMovePictureBox. This branch returns
                            // without updating the selection controls.
                            _mouseMoveStartX = _fcNameInfoList[i].x;
                            _mouseMoveStartY = _fcNameInfoList[i].y;

                            _favourPage.picUI.Refresh();
                            return;
                        }
                    }
                }

                if (_fcImageViewList != null && _fcImageViewList.Count > 0)
                {
                    for (Int32 i = 0; i < _fcImageViewList.Count; ++i)
                    {
                        // A hit cell shows its own position in the selection controls. Its start
                        // point seeds the drag delta in the same way as a label hit.
                        if (_fcImageViewList[i] != null && _fcImageViewList[i].MouseClick(_favourPage.picUI, e, _zoomU, false, _fcImageViewList[i].x, _fcImageViewList[i].y, true, _d_x, 0))
                        {
                            //当前图片被选中
                            _favourPage.nubFaceSelectX.Value = _fcImageViewList[i].x;
                            _favourPage.nubFaceSelectY.Value = _fcImageViewList[i].y;

                            _mouseMoveStartX = _fcImageViewList[i].x;
                            _mouseMoveStartY = _fcImageViewList[i].y;

                            _favourPage.picUI.Refresh();

                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 鼠标移动事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void MouseMovePictureBox(Object sender, MouseEventArgs e)
        {
            //立绘文字
            if (_etNameInfo != null && _etNameInfo.IsSelect)
            {
                // Each selected single element is checked in turn. When its MouseMoveIng returns
                // true, the element's new x and y are mirrored into the selection controls, and
                // the method returns so that only one element reacts per move event.
                if (_etNameInfo.MouseMoveIng(_favourPage.picUI, e, _zoomU, _d_x, _d_y))
                {
                    _favourPage.nubFaceSelectX.Value = _etNameInfo.x;
                    _favourPage.nubFaceSelectY.Value = _etNameInfo.y;
                    _favourPage.picUI.Refresh();
                    return;
                }
            }

            //立绘图片
            if (_etImageView != null && _etImageView.IsSelect)
            {
                if (_etImageView.MouseMoveIng(_favourPage.picUI, e, _zoomU, _d_x, _d_y))
                {
                    _favourPage.nubFaceSelectX.Value = _etImageView.x;
                    _favourPage.nubFaceSelectY.Value = _etImageView.y;
                    _favourPage.picUI.Refresh();
                    return;
                }
            }

            //头像列表对应名称
            if (_fcNameInfoList != null && _fcNameInfoList.Count > 0)
            {
                // Dragging one label moves every label. Example: if the label was at x 428 and is
                // now at x 438, the delta is 10 and the start point becomes 438. UpdateFaceName
                // then shifts every unselected label by 10, and the dragged label has already
                // moved itself.
                for (Int32 i = 0; i < _fcNameInfoList.Count; ++i)
                {
                    if (_fcNameInfoList[i] != null && _fcNameInfoList[i].MouseMoveIng(_favourPage.picUI, e, _zoomU, _d_x, 0))
                    {
                        _mouseMoveVarX = _fcNameInfoList[i].x - _mouseMoveStartX;
                        _mouseMoveVarY = _fcNameInfoList[i].y - _mouseMoveStartY;

                        //下一次起始点
                        _mouseMoveStartX = _fcNameInfoList[i].x;
                        _mouseMoveStartY = _fcNameInfoList[i].y;

                        _favourPage.nubFaceSelectX.Value = _fcNameInfoList[i].x;
                        _favourPage.nubFaceSelectY.Value = _fcNameInfoList[i].y;

                        UpdateFaceName(_mouseMoveVarX, _mouseMoveVarY);

                        return;
                    }
                }
            }

            //头像列表
            if (_fcImageViewList != null && _fcImageViewList.Count > 0)
            {
                for (Int32 i = 0; i < _fcImageViewList.Count; ++i)
                {
                    // Dragging any avatar cell moves the whole grid, the select frame, all name
                    // labels and all portraits by the same delta. The start controls always show
                    // cell 0, since that cell defines the stored grid origin.
                    if (_fcImageViewList[i] != null && _fcImageViewList[i].MouseMoveIng(_favourPage.picUI, e, _zoomU, _d_x, 0))
                    {
                        _mouseMoveVarX = _fcImageViewList[i].x - _mouseMoveStartX;
                        _mouseMoveVarY = _fcImageViewList[i].y - _mouseMoveStartY;

                        //下一次起始点
                        _mouseMoveStartX = _fcImageViewList[i].x;
                        _mouseMoveStartY = _fcImageViewList[i].y;

                        // Cell 0 is reported even when a different cell is the one being dragged.
                        _favourPage.nubFaceStartX.Value = _fcImageViewList[0].x;

                        _favourPage.nubFaceStartY.Value = _fcImageViewList[0].y;

                        _favourPage.nubFaceSelectX.Value = _fcImageViewList[0].x;

                        _favourPage.nubFaceSelectY.Value = _fcImageViewList[0].y;

                        UpdateFaceButton(_mouseMoveVarX, _mouseMoveVarY);

                        UpdateFaceName(_mouseMoveVarX, _mouseMoveVarY);

                        UpdateFaceImage(_mouseMoveVarX, _mouseMoveVarY);

                        return;
                    }
                }
            }

            //好感度当前值
            if (_etFavourInfo != null && _etFavourInfo.IsSelect)
            {
                // Checked only after the list branches, so a list that reacts to the move takes
                // precedence over these selected elements.
                if (_etFavourInfo.MouseMoveIng(_favourPage.picUI, e, _zoomU, _d_x, _d_y))
                {
                    _favourPage.nubFaceSelectX.Value = _etFavourInfo.x;
                    _favourPage.nubFaceSelectY.Value = _etFavourInfo.y;
                    _favourPage.picUI.Refresh();
                    return;
                }
            }

            //好感度当前背景框
            if (_fbgImageView != null && _fbgImageView.IsSelect)
            {
                if (_fbgImageView.MouseMoveIng(_favourPage.picUI, e, _zoomU, _d_x, _d_y))
                {
                    _favourPage.nubFaceSelectX.Value = _fbgImageView.x;
                    _favourPage.nubFaceSelectY.Value = _fbgImageView.y;
                    _favourPage.picUI.Refresh();
                    return;
                }
            }

            //关闭按钮
            if (_cbtnImageView != null && _cbtnImageView.IsSelect)
            {
                if (_cbtnImageView.MouseMoveIng(_favourPage.picUI, e, _zoomU, _d_x, _d_y))
                {
                    _favourPage.nubFaceSelectX.Value = _cbtnImageView.x;
                    _favourPage.nubFaceSelectY.Value = _cbtnImageView.y;
                    _favourPage.picUI.Refresh();
                }
            }
        }

        /// <summary>
        /// 鼠标抬起事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void MouseUpPictureBox(Object sender, MouseEventArgs e)
        {
            //立绘文字
            if (_etNameInfo != null && _etNameInfo.IsSelect)
            {
                // On release, each selected element's final view position is copied into its
                // stored style, and then the view's MouseUp is called.
                if (_personFavour.ExtractName != null)
                {
                    _personFavour.ExtractName.X = _etNameInfo.x;
                    _personFavour.ExtractName.Y = _etNameInfo.y;
                }

                _etNameInfo.MouseUp(_favourPage.picUI);
            }

            //立绘图片
            if (_etImageView != null && _etImageView.IsSelect)
            {
                if (_personFavour.ExtractImage != null && !string.IsNullOrEmpty(_personFavour.ExtractImage.ImagePath))
                {
                    _personFavour.ExtractImage.X = _etImageView.x;
                    _personFavour.ExtractImage.Y = _etImageView.y;
                }

                _etImageView.MouseUp(_favourPage.picUI);
            }

            //头像列表
            if (_fcImageViewList != null && _fcImageViewList.Count > 0)
            {
                // Every cell is written back on release, selected or not. Cell 0 becomes the
                // stored grid origin and the select frame's stored position. FaceImageList is
                // indexed in step with the views, so it must have at least as many entries.
                for (Int32 i = 0; i < _fcImageViewList.Count; ++i)
                {
                    if (i == 0)
                    {
                        _personFavour.FaceStartX = _fcImageViewList[i].x;

                        _personFavour.FaceStartY = _fcImageViewList[i].y;
                    }

                    if (_personFavour.SelectImage != null && !string.IsNullOrEmpty(_personFavour.SelectImage.ImagePath))
                    {
                        _personFavour.SelectImage.X = _fcImageViewList[0].x;

                        _personFavour.SelectImage.Y = _fcImageViewList[0].y;
                    }

                    if (_personFavour.FaceImageList[i] != null && !string.IsNullOrEmpty(_personFavour.FaceImageList[i].ImagePath))
                    {
                        _personFavour.FaceImageList[i].X = _fcImageViewList[i].x;

                        _personFavour.FaceImageList[i].Y = _fcImageViewList[i].y;
                    }

                    _fcImageViewList[i].MouseUp(_favourPage.picUI);
                }

                // Resets the drag bookkeeping so the next drag starts from the next press, not
                // from leftovers of this one.
                _mouseMoveStartX = 0;
                _mouseMoveStartY = 0;

                _mouseMoveVarX = 0;
                _mouseMoveVarY = 0;
            }

            //名称
            if (_fcNameInfoList != null && _fcNameInfoList.Count > 0)
            {
                for (Int32 i = 0; i < _fcNameInfoList.Count; ++i)
                {
                    // Labels are written back in step with FaceNameList, which must be at least as
                    // long as _fcNameInfoList.
                    if (_personFavour.FaceNameList[i] != null)
                    {
                        _personFavour.FaceNameList[i].X = _fcNameInfoList[i].x;

                        _personFavour.FaceNameList[i].Y = _fcNameInfoList[i].y;
                    }

                    _fcNameInfoList[i].MouseUp(_favourPage.picUI);
                }

                _mouseMoveStartX = 0;
                _mouseMoveStartY = 0;

                _mouseMoveVarX = 0;
                _mouseMoveVarY = 0;
            }

            //好感度值
            if (_etFavourInfo != null && _etFavourInfo.IsSelect)
            {
                if (_personFavour.ExtractFavourValue != null)
                {
                    _personFavour.ExtractFavourValue.X = _etFavourInfo.x;

                    _personFavour.ExtractFavourValue.Y = _etFavourInfo.y;
                }

                _etFavourInfo.MouseUp(_favourPage.picUI);
            }

            //好感度背景
            if (_fbgImageView != null && _fbgImageView.IsSelect)
            {
                if (_personFavour.ExtractBackImage != null && !string.IsNullOrEmpty(_personFavour.ExtractBackImage.ImagePath))
                {
                    _personFavour.ExtractBackImage.X = _fbgImageView.x;
                    _personFavour.ExtractBackImage.Y = _fbgImageView.y;

                    // The drag image's stored position is taken from its own view.
                    // ChangeOtherLayout is what moves that view together with the favour
                    // background.
                    if (_fdgImageView != null)
                    {
                        _personFavour.ExtractDrogImage.X = _fdgImageView.x;
                        _personFavour.ExtractDrogImage.Y = _fdgImageView.y;
                    }
                }

                _fbgImageView.MouseUp(_favourPage.picUI);
            }

            //关闭按钮
            if (_cbtnImageView != null && _cbtnImageView.IsSelect)
            {
                if (_personFavour.CloseButtonImage != null && !string.IsNullOrEmpty(_personFavour.CloseButtonImage.ImagePath))
                {
                    _personFavour.CloseButtonImage.X = _cbtnImageView.x;
                    _personFavour.CloseButtonImage.Y = _cbtnImageView.y;
                }

                _cbtnImageView.MouseUp(_favourPage.picUI);
            }

            // Cleared unconditionally, even when no element was selected.
            _isMouseMoving = false;

            _favourPage.picUI.Refresh();
        }
        #endregion

        #region 设置
        /// <summary>
        /// 修改头像列表布局数据
        /// </summary>
        /// <param name="maxFaceCount">最大选项数</param>
        /// <param name="colValue">每列选项数</param>
        public void ChangeFaceLayout(Decimal maxFaceCount, Decimal colValue)
        {
            // With no grid built yet, the new counts are neither applied nor stored.
            if (_fcImageViewList != null && _fcImageViewList.Count > 0)
            {
                // Casting Decimal to Int32 truncates the fraction, so a value of 6.9 is stored as
                // 6.
                _personFavour.MaxFaceCount = (Int32)maxFaceCount;

                _personFavour.FaceColumnCount = (Int32)colValue;

                DoChange();
            }
        }

        /// <summary>
        /// 修改立绘、好感度、按钮等布局
        /// </summary>
        /// <param name="x">x方向偏移量</param>
        /// <param name="y">y方向偏移量</param>
        public void ChangeOtherLayout(Decimal x, Decimal y)
        {
            // Applies typed coordinates to whichever single element is selected. After
            // ClearAllSelect, at most one of them is selected at a time.
            if (_etImageView != null && _etImageView.IsSelect)
            {
                _etImageView.x = (Int32)x;

                _etImageView.y = (Int32)y;

                if (_personFavour.ExtractImage != null && !string.IsNullOrEmpty(_personFavour.ExtractImage.ImagePath))
                {
                    _personFavour.ExtractImage.X = (Int32)x;

                    _personFavour.ExtractImage.Y = (Int32)y;
                }
            }

            if (_fbgImageView != null && _fbgImageView.IsSelect)
            {
                _fbgImageView.x = (Int32)x;

                _fbgImageView.y = (Int32)y;

                if (_personFavour.ExtractBackImage != null && !string.IsNullOrEmpty(_personFavour.ExtractBackImage.ImagePath))
                {
                    _personFavour.ExtractBackImage.X = (Int32)x;

                    _personFavour.ExtractBackImage.Y = (Int32)y;
                }

                // The drag image has no selection of its own here; it is moved to exactly the
                // favour background's new position.
                if (_fdgImageView != null)
                {
                    _fdgImageView.x = (Int32)x;
                    _fdgImageView.y = (Int32)y;

                    if (_personFavour.ExtractDrogImage != null)
                    {
                        _personFavour.ExtractDrogImage.X = (Int32)x;

                        _personFavour.ExtractDrogImage.Y = (Int32)y;
                    }
                }
            }

            if (_cbtnImageView != null && _cbtnImageView.IsSelect)
            {
                _cbtnImageView.x = (Int32)x;

                _cbtnImageView.y = (Int32)y;

                if (_personFavour.CloseButtonImage != null && !string.IsNullOrEmpty(_personFavour.CloseButtonImage.ImagePath))
                {
                    _personFavour.CloseButtonImage.X = (Int32)x;

                    _personFavour.CloseButtonImage.Y = (Int32)y;
                }
            }

            // For text labels, only the stored position changes; the label bitmap is left as it
            // is.
            if (_etNameInfo != null && _etNameInfo.IsSelect)
            {
                _etNameInfo.x = (Int32)x;

                _etNameInfo.y = (Int32)y;

                if (_personFavour.ExtractName != null)
                {
                    _personFavour.ExtractName.X = (Int32)x;

                    _personFavour.ExtractName.Y = (Int32)y;
                }
            }

            if (_etFavourInfo != null && _etFavourInfo.IsSelect)
            {
                _etFavourInfo.x = (Int32)x;

                _etFavourInfo.y = (Int32)y;

                if (_personFavour.ExtractFavourValue != null)
                {
                    _personFavour.ExtractFavourValue.X = (Int32)x;

                    _personFavour.ExtractFavourValue.Y = (Int32)y;
                }
            }

            _favourPage.picUI.Refresh();
        }

        /// <summary>
        /// 修改列表行列间隔
        /// </summary>
        /// <param name="rowValue">行间隔</param>
        /// <param name="colValue">列间隔</param>
        public void ChangeRowColumnSpacing(Decimal rowValue, Decimal colValue)
        {
            // As in ChangeFaceLayout, the values are ignored and not stored when no grid exists.
            if (_fcImageViewList != null && _fcImageViewList.Count > 0)
            {
                _personFavour.RowSpacing = (Int32)rowValue;

                _personFavour.ColumnSpacing = (Int32)colValue;

                DoChange();
            }
        }

        /// <summary>
        /// 修改列表起始位置
        /// </summary>
        /// <param name="x">起始x位置</param>
        /// <param name="y">起始y位置</param>
        public void ChangeFaceLocation(Decimal x, Decimal y)
        {
            if (_fcImageViewList != null && _fcImageViewList.Count > 0)
            {
                _personFavour.FaceStartX = (Int32)x;

                _personFavour.FaceStartY = (Int32)y;

                DoChange();
            }

            // The select frame goes exactly to the typed origin, without the one-pixel inset that
            // AddSelectFace applies. Unlike the grid, it moves even when no grid exists.
            if (_sfcImageView != null)
            {
                _sfcImageView.x = (Int32)x;

                _sfcImageView.y = (Int32)y;
            }
        }

        /// <summary>
        /// 按当前布局数据重建头像列表及其名称、立绘区域
        /// </summary>
        private void DoChange()
        {
            // Cell 0's bitmap has to be captured before AddFaceButton clears _fcImageViewList,
            // because it is reused as the image for every rebuilt cell. This method is only
            // reached when the grid has at least one cell.
            ViewportBitmap[] faceViews = new ViewportBitmap[_fcImageViewList.Count];

            // UpdateFaceCount trims longer lists to the count but adds at most one entry per list
            // per call, which matches a numeric control stepping by one; a larger increase leaves
            // the side lists shorter than the avatar count.
            UpdateFaceCount(_personFavour.MaxFaceCount);

            _fcImageViewList.CopyTo(faceViews);

            AddFaceButton(faceViews[0].bitmap);

            // Stores the rebuilt cells with the text box's current path and the button index
            // parsed from returns[0]. Int32.Parse throws if returns is null or its first entry is
            // not numeric.
            SetFaceInfo(_favourPage.tbFaceImage.getShowTextEx(), Int32.Parse(_favourPage.tbFaceImage.returns[0]));

            // Passing an empty name keeps the existing labels and their text. They are only
            // realigned under the new cells, and any bitmap-less label added by UpdateFaceCount
            // gets placeholder text.
            AddFaceName(String.Empty, Color.White);

            SetFaceNameInfo(String.Empty);

            if (_fcImageInfoList != null && _fcImageInfoList.Count > 0 && _personFavour.FaceShowList != null && _personFavour.FaceShowList.Count > 0)
            {
                for (Int32 i = 0; i < _fcImageInfoList.Count; ++i)
                {
                    // Portrait i sits at cell i plus (10, 10), and the stored style follows. This
                    // assumes the grid has at least as many cells as there are portraits and
                    // FaceShowList entries.
                    _fcImageInfoList[i].x = _fcImageViewList[i].x + _faceInfoFixedSpaceX;

                    _fcImageInfoList[i].y = _fcImageViewList[i].y + _faceInfoFixedSpaceY;

                    _personFavour.FaceShowList[i].X = _fcImageViewList[i].x + _faceInfoFixedSpaceX;

                    _personFavour.FaceShowList[i].Y = _fcImageViewList[i].y + _faceInfoFixedSpaceY;
                }
            }

            faceViews = null;

            _favourPage.picUI.Refresh();
        }
        #endregion

        #region 添加显示元素方法

        /// <summary>
        /// 添加点选框显示区域
        /// </summary>
        /// <param name="currentImage">固定显示点选框</param>
        private void AddSelectFace(Image currentImage)
        {
            // A null image removes the select frame entirely, so CheckTemplate will then report it
            // as missing.
            if (currentImage == null)
            {
                _sfcImageView = null;
            }
            else
            {
                if (_fcImageViewList != null && _fcImageViewList.Count > 0)
                {
                    // The frame sits one pixel up and left of the first cell, e.g. a first cell at
                    // (428, 36) puts the frame at (427, 35).
                    _sfcImageView = new ViewportBitmap(new Bitmap(currentImage), _fcImageViewList[0].x - 1, _fcImageViewList[0].y - 1);
                }
                else
                {
                    _sfcImageView = new ViewportBitmap(new Bitmap(currentImage), _faceStartLocation.X - 1, _faceStartLocation.Y - 1);
                }
            }
        }

        /// <summary>
        /// 添加头像列表显示区域
        /// </summary>
        /// <param name="currentImage">默认显示的头像</param>
        private void AddFaceButton(Image currentImage)
        {
            // Grid shape: MaxFaceCount 7 with FaceColumnCount 3 gives count 2 full rows and
            // remainder 1, so 3+3+1 = 7 cells. FaceColumnCount must be non-zero here or the
            // division throws; the constructor seeds a stored 0 to 3.
            var count = _personFavour.MaxFaceCount / _personFavour.FaceColumnCount;

            var remainder = _personFavour.MaxFaceCount % _personFavour.FaceColumnCount;

            var startX = _personFavour.FaceStartX;

            var startY = _personFavour.FaceStartY;

            if (_fcImageViewList == null)
            {
                _fcImageViewList = new List<ViewportBitmap>();
            }
            else
            {
                _fcImageViewList.Clear();
            }

            // Each full row lays out FaceColumnCount cells. Example: start (428, 36), image 80x60,
            // RowSpacing 8, ColumnSpacing 8 gives x = 428, 516, 604 on the first row and y = 36,
            // then 104 for the second row. The horizontal step uses RowSpacing and the vertical
            // step uses ColumnSpacing.
            for (var j = 1; j <= count; ++j)
            {
                // After the inner loop, startX points past the last column, so every row after the
                // first has to restart at the grid origin.
                if (j > 1)
                {
                    startX = _personFavour.FaceStartX;
                }

                for (var k = 1; k <= _personFavour.FaceColumnCount; ++k)
                {
                    _fcImageViewList.Add(new ViewportBitmap(new Bitmap(currentImage), startX, startY));
                    startX = _personFavour.FaceStartX + ((currentImage.Width + _personFavour.RowSpacing) * k);
                }

                startY = _personFavour.FaceStartY + ((currentImage.Height + _personFavour.ColumnSpacing) * j);
            }

            // The leftover cells form one shorter row at the startY left by the last full row. If
            // MaxFaceCount is smaller than FaceColumnCount, count is 0 and this becomes the only
            // row, at FaceStartY.
            if (remainder != 0)
            {
                startX = _personFavour.FaceStartX;

                for (var j = 1; j <= remainder; ++j)
                {
                    _fcImageViewList.Add(new ViewportBitmap(new Bitmap(currentImage), startX, startY));
                    startX = _personFavour.FaceStartX + ((currentImage.Width + _personFavour.RowSpacing) * j);
                }
            }
        }

        /// <summary>
        /// 添加头像列表名称信息显示区域
        /// </summary>
        /// <param name="name">默认显示名称</param>
        /// <param name="nameColor">默认显示名称颜色</param>
        private void AddFaceName(String name, Color nameColor)
        {
            // Empty name: the existing labels are kept, given placeholder text only where the
            // bitmap is missing, and moved to cell position plus (10, 190). The grid needs at
            // least as many cells as there are labels.
            if (String.IsNullOrEmpty(name))
            {
                if (_fcNameInfoList != null && _fcNameInfoList.Count > 0)
                {
                    for (Int32 i = 0; i < _fcNameInfoList.Count; ++i)
                    {
                        if (_fcNameInfoList[i].bitmap == null)
                        {
                            _fcNameInfoList[i].bitmap = DrawTextToViewportBitmap("名称", nameColor);

                            _fcNameInfoList[i].width = _fcNameInfoList[i].bitmap.Width;

                            _fcNameInfoList[i].height = _fcNameInfoList[i].bitmap.Height;
                        }

                        _fcNameInfoList[i].x = _fcImageViewList[i].x + _faceNameFixedSpaceX;

                        _fcNameInfoList[i].y = _fcImageViewList[i].y + _faceNameFixedSpaceY;
                    }
                }
            }
            else
            {
                // Non-empty name: all labels are discarded and one new label per cell is drawn,
                // each with the same text and colour.
                if (_fcNameInfoList == null)
                {
                    _fcNameInfoList = new List<ViewportBitmap>();
                }
                else
                {
                    _fcNameInfoList.Clear();
                }

                Bitmap bitmap;

                for (Int32 i = 0; i < _fcImageViewList.Count; ++i)
                {
                    bitmap = DrawTextToViewportBitmap(name, nameColor);

                    _fcNameInfoList.Add(
                        new ViewportBitmap(
                            bitmap,
                            _fcImageViewList[i].x + _faceNameFixedSpaceX, 
                            _fcImageViewList[i].y + _faceNameFixedSpaceY)
                   );
                }

                bitmap = null;
            }
        }

        /// <summary>
        /// 添加立绘名称显示区域
        /// </summary>
        /// <param name="name">默认立绘名称</param>
        /// <param name="nameColor">默认显示颜色</param>
        private void AddExtractName(String name, Color nameColor)
        {
            // Empty name removes the label and resets the stored style to an empty path at (0, 0).
            if (string.IsNullOrEmpty(name))
            {
                _etNameInfo = null;
                if (_personFavour.ExtractName != null)
                {
                    _personFavour.ExtractName.ImagePath = string.Empty;
                    _personFavour.ExtractName.X = 0;
                    _personFavour.ExtractName.Y = 0;
                }
            }
            else
            {
                Bitmap bitmap = DrawTextToViewportBitmap(name, nameColor);

                // When a label already exists, its position is kept so a redraw in a new colour
                // doesn't undo a drag. Otherwise the label is placed under the portrait, which
                // must exist at that point.
                if (_etNameInfo != null)
                {
                    var currentX = _etNameInfo.x;
                    var currentY = _etNameInfo.y;

                    _etNameInfo = new ViewportBitmap(bitmap, currentX, currentY);
                }
                else
                {
                    _etNameInfo = new ViewportBitmap(bitmap, _etImageView.x, _etImageView.y + _etNameFixedSpaceValue);
                }

                if (_personFavour.ExtractName == null)
                {
                    _personFavour.ExtractName = new CustomUIImageStyle();
                }

                // A text label stores no image, so its path is always empty and only its position
                // is kept.
                _personFavour.ExtractName.ImagePath = string.Empty;

                // The stored position follows the view, so a kept dragged position is saved too.
                _personFavour.ExtractName.X = _etNameInfo.x;

                _personFavour.ExtractName.Y = _etNameInfo.y;
            }
        }

        /// <summary>
        /// 添加好感度当前值显示区域
        /// </summary>
        /// <param name="value">默认显示值</param>
        /// <param name="nameColor">默认值显示颜色</param>
        private void AddExtractFavour(String value, Color nameColor)
        {
            Bitmap bitmap;

            // Empty value removes the favour label and resets its stored style, mirroring
            // AddExtractName.
            if (String.IsNullOrEmpty(value))
            {
                _etFavourInfo = null;

                if (_personFavour.ExtractFavourValue != null)
                {
                    _personFavour.ExtractFavourValue.ImagePath = string.Empty;
                    _personFavour.ExtractFavourValue.X = 0;
                    _personFavour.ExtractFavourValue.Y = 0;
                }
            }
            else
            {
                bitmap = DrawTextToViewportBitmap(value, nameColor);

                if (_etFavourInfo != null)
                {
                    var currentX = _etFavourInfo.x;

                    var currentY = _etFavourInfo.y;

                    _etFavourInfo = new ViewportBitmap(bitmap, currentX, currentY);
                }
                else
                {
                    // A new favour label starts one pixel inside the favour background's corner,
                    // so the background must exist when no label exists yet.
                    _etFavourInfo = new ViewportBitmap(bitmap, _fbgImageView.x + 1, _fbgImageView.y + 1);
                }

                if (_personFavour.ExtractFavourValue == null)
                {
                    _personFavour.ExtractFavourValue = new CustomUIImageStyle();
                }

                _personFavour.ExtractFavourValue.ImagePath = string.Empty;

                // As with the name, the stored position follows the view.
                _personFavour.ExtractFavourValue.X = _etFavourInfo.x;

                _personFavour.ExtractFavourValue.Y = _etFavourInfo.y;
            }

            bitmap = null;
        }

        /// <summary>
        /// 添加好感度成员设置列表
        /// 【执行时机】：刷新人物列表信息
        /// </summary>
        /// <param name="currentFavourList"></param>
        public void AddPersonFavourInfo(IList<PersonFavourItem> currentFavourList)
        {
            // Rebuilds the portraits and labels from a new person list. Each person is matched to
            // the cell and label with the same index, so the list must not be longer than the grid
            // or the current label list. Every item needs a FaceImage and a four-byte NameColor.
            if (_fcImageViewList == null || _fcImageViewList.Count == 0)
            {
                return;
            }

            if (_personFavour.FaceShowList == null)
            {
                _personFavour.FaceShowList = new List<CustomUIImageStyle>();
            }
            else
            {
                _personFavour.FaceShowList.Clear();
            }

            if (_personFavour.FaceNameList == null)
            {
                _personFavour.FaceNameList = new List<CustomUIImageStyle>();
            }
            else
            {
                _personFavour.FaceNameList.Clear();
            }

            // Existing portrait views are dropped, not reused.
            _fcImageInfoList = new List<ViewportBitmap>();

            var fileName = String.Empty;

            Image currentImage;

            Bitmap bitmap;

            List<ViewportBitmap> temp = new List<ViewportBitmap>();

            for (Int32 i = 0; i < currentFavourList.Count; ++i)
            {
                if (!string.IsNullOrEmpty(currentFavourList[i].FaceImage.ImagePath))
                {
                    fileName = currentFavourList[i].FaceImage.ImagePath;

                    fileName = "\\" + fileName;

                    fileName = FileClass.getSubFileName(fileName);

                    currentImage = ImageClass.SpeedLoadImage(_favourPage.tbExtractImage.fileIn, fileName);

                    // The path is made fileIn-relative for loading and then prefixed with fileIn
                    // for storage. This is the same form textOver stores, and Init strips it again
                    // through getSubFileName.
                    if (!fileName.StartsWith(_favourPage.tbExtractImage.fileIn))
                    {
                        fileName = _favourPage.tbExtractImage.fileIn + "\\" + fileName;
                    }

                    // A person without an image or with a failed load gets no portrait, so
                    // FaceShowList can be shorter than the person list.
                    if (currentImage != null)
                    {
                        _fcImageInfoList.Add(new ViewportBitmap(
                            (Bitmap)currentImage,
                            _fcImageViewList[i].x + _faceInfoFixedSpaceX,
                            _fcImageViewList[i].y + _faceInfoFixedSpaceY)
                        );

                        _personFavour.FaceShowList.Add(new CustomUIImageStyle(fileName, _fcImageViewList[i].x + _faceInfoFixedSpaceX, _fcImageViewList[i].y + _faceInfoFixedSpaceY));
                    }
                }

                if (!String.IsNullOrEmpty(currentFavourList[i].Name))
                {
                    bitmap = DrawTextToViewportBitmap(currentFavourList[i].Name,
                        Color.FromArgb(
                            currentFavourList[i].NameColor[0],
                            currentFavourList[i].NameColor[1],
                            currentFavourList[i].NameColor[2],
                            currentFavourList[i].NameColor[3]
                        )
                  );
                }
                else
                {
                    bitmap = DrawTextToViewportBitmap(
                        "名称",
                        Color.FromArgb(
                            currentFavourList[i].NameColor[0],
                            currentFavourList[i].NameColor[1],
                            currentFavourList[i].NameColor[2],
                            currentFavourList[i].NameColor[3]
                        )
                  );
                }

                // New labels are collected in a separate list because _fcNameInfoList is still
                // being read for positions in this loop; the swap happens only after the loop.
                temp.Add(new ViewportBitmap(bitmap, _fcNameInfoList[i].x, _fcNameInfoList[i].y));

                _personFavour.FaceNameList.Add(new CustomUIImageStyle(string.Empty, _fcNameInfoList[i].x, _fcNameInfoList[i].y));
            }

            _fcNameInfoList = null;
            _fcNameInfoList = temp;

            temp = null;

            //释放资源
            bitmap = null;
            currentImage = null;

            _favourPage.picUI.Refresh();
        }
        #endregion

        #region 按钮文字事件

        /// <summary>
        /// 完成文字编辑
        /// </summary>
        /// <param name="currentImageFile">当前按钮</param>
        /// <param name="type">按钮类型</param>
        public void textOver(TextButton currentImageFile, ImageType type)
        {
            String fileName;

            Int32 currentIndex;

            Image currentImage;

            #region 按钮类型获取当前显示图片
            // Avatar and close-button choices store a system button index in returns[0], and the
            // image shown is that button's MoveImage, whereas Init loads its NoneImage.
            if (type == ImageType.FaceImage || type == ImageType.CloseButtonImage)
            {
                currentIndex = Int32.Parse(currentImageFile.returns[0]);

                fileName = TempVar.Pdata.System.Buttons[currentIndex].MoveImage.name;

                // Both prefixes are stripped so that SpeedLoadImage receives a name relative to
                // fileIn. For example, with fileIn F, the path ProjectPath\Graphics\F\a.png
                // becomes a.png.
                fileName = fileName.Replace(TempVar.ProjectPath + "\\Graphics\\", "");

                if (fileName.StartsWith(currentImageFile.fileIn))
                {
                    fileName = fileName.Replace(currentImageFile.fileIn + "\\", String.Empty);
                }

                currentImage = ImageClass.SpeedLoadImage(currentImageFile.fileIn, fileName);
            }
            else
            {
                currentIndex = -1;

                // No selection yields an empty name. The resulting load result then decides the
                // cleared branch in the switch below.
                fileName = currentImageFile.returns == null ? "" : currentImageFile.returns[0];

                fileName = fileName.Replace(TempVar.ProjectPath + "\\Graphics\\", "");

                if (fileName.StartsWith(currentImageFile.fileIn))
                {
                    fileName = fileName.Replace(currentImageFile.fileIn + "\\", String.Empty);
                }

                currentImage = ImageClass.SpeedLoadImage(currentImageFile.fileIn, fileName);
            }
            #endregion

            #region 更新背景图片
            switch (type)
            {
                // Each case either clears the view and resets the stored style when nothing
                // loaded, or builds the view and stores fileIn\fileName with the view's position.
                case ImageType.BackImage:

                    if (currentImage == null)
                    {
                        _bgImageView = null;
                        _personFavour.BackImage.ImagePath = string.Empty;
                        _personFavour.BackImage.X = 0;
                        _personFavour.BackImage.Y = 0;
                    }
                    else
                    {
                        // The background always fills from the canvas origin, regardless of any
                        // position stored earlier.
                        _bgImageView = new ViewportBitmap(new Bitmap(currentImage), 0, 0);
                        _personFavour.BackImage.ImagePath = currentImageFile.fileIn + "\\" + fileName;
                        _personFavour.BackImage.X = 0;
                        _personFavour.BackImage.Y = 0;
                    }

                    break;
                case ImageType.ExtractImage:

                    if (currentImage == null)
                    {
                        _etImageView = null;
                        AddExtractName(string.Empty, Color.White);
                        _personFavour.ExtractImage.ImagePath = string.Empty;
                        _personFavour.ExtractImage.X = 0;
                        _personFavour.ExtractImage.Y = 0; 
                    }
                    else
                    {
                        // A newly chosen portrait goes to the default start (10, 10). The name
                        // label is then rebuilt in the swatch colour; if the label already exists,
                        // its position is kept.
                        _etImageView = new ViewportBitmap(new Bitmap(currentImage), _extractStartLocation.X, _extractStartLocation.Y);
                        AddExtractName("当前立绘名称", _favourPage.picFavourNameColor.BackColor);
                        _personFavour.ExtractImage.ImagePath = currentImageFile.fileIn + "\\" + fileName;
                        _personFavour.ExtractImage.X = _etImageView.x;
                        _personFavour.ExtractImage.Y = _etImageView.y;
                    }

                    break;

                case ImageType.FaceImage:

                    if (currentImage == null)
                    {
                        // Clearing the avatar image drops the grid and its labels but leaves the
                        // portraits in _fcImageInfoList. Both stored lists must be non-null here.
                        _fcImageViewList = null;
                        _personFavour.FaceImageList.Clear();

                        _fcNameInfoList = null;
                        _personFavour.FaceNameList.Clear();
                    }
                    else
                    {
                        // Rebuild order matters: the cells must exist before SetFaceInfo stores
                        // them, and before the labels are placed under them.
                        AddFaceButton(currentImage);
                        SetFaceInfo(currentImageFile.fileIn + "\\" + fileName, currentIndex);
                        AddFaceName("名称", Color.White);
                        SetFaceNameInfo("名称");
                    }

                    break;

                case ImageType.SelectFaceImage:

                    // Called before the branch so the frame view is already updated when its
                    // position is stored below.
                    AddSelectFace(currentImage);

                    if (currentImage == null)
                    {
                        _personFavour.SelectImage.ImagePath = string.Empty;
                        _personFavour.SelectImage.X = 0;
                        _personFavour.SelectImage.Y = 0; 
                    }
                    else
                    {
                        _personFavour.SelectImage.ImagePath = currentImageFile.fileIn + "\\" + fileName;
                        _personFavour.SelectImage.X = _sfcImageView.x;
                        _personFavour.SelectImage.Y = _sfcImageView.y;
                    }

                    break;

                case ImageType.FavourBackImage:

                    if (currentImage == null)
                    {
                        _fbgImageView = null;
                        AddExtractFavour(string.Empty, Color.White);
                        _personFavour.ExtractBackImage.ImagePath = string.Empty;
                        _personFavour.ExtractBackImage.X = 0;
                        _personFavour.ExtractBackImage.Y = 0;
                    }
                    else
                    {
                        // The favour background needs a portrait for its placement. Returning here
                        // skips both the stored path and the repaint.
                        if (_etImageView == null || _etImageView.bitmap == null)
                        {
                            MessageBox.Show("请添加立绘框，再添加此项！", "提示");
                            _favourPage.tbFavourBackImage.setText(string.Empty);
                            return;
                        }

                        // x is one pixel right of the default portrait start, and y aligns the
                        // image's bottom with the portrait's bottom when the portrait sits at (10,
                        // 10). Example: portrait height 400 and image height 40 give y = 400 + 10
                        // - 40 = 370.
                        _fbgImageView = new ViewportBitmap(new Bitmap(currentImage), _extractStartLocation.X + 1, _etImageView.bitmap.Height + _extractStartLocation.Y - currentImage.Height);
                        AddExtractFavour("好感度值与好感度最大值", _favourPage.picFavourValueColor.BackColor);
                        _personFavour.ExtractBackImage.ImagePath = currentImageFile.fileIn + "\\" + fileName;
                        _personFavour.ExtractBackImage.X = _fbgImageView.x;
                        _personFavour.ExtractBackImage.Y = _fbgImageView.y;
                    }

                    break;

                case ImageType.FavourDrogImage:

                    if (currentImage == null)
                    {
                        _fdgImageView = null;
                        _personFavour.ExtractDrogImage.ImagePath = string.Empty;
                        _personFavour.ExtractDrogImage.X = 0;
                        _personFavour.ExtractDrogImage.Y = 0;
                    }
                    else
                    {
                        if (_etImageView == null || _etImageView.bitmap == null)
                        {
                            MessageBox.Show("请添加立绘框，再添加此项！", "提示");
                            _favourPage.tbFavourDrogImage.setText(string.Empty);
                            return;
                        }

                        // Placed by the same rule as the favour background, so both start on the
                        // same spot.
                        _fdgImageView = new ViewportBitmap(new Bitmap(currentImage), _extractStartLocation.X + 1, _etImageView.bitmap.Height + _extractStartLocation.Y - currentImage.Height);
                        _personFavour.ExtractDrogImage.ImagePath = currentImageFile.fileIn + "\\" + fileName;
                        _personFavour.ExtractDrogImage.X = _fdgImageView.x;
                        _personFavour.ExtractDrogImage.Y = _fdgImageView.y;
                    }

                    break;

                case ImageType.CloseButtonImage:

                    if (currentImage == null)
                    {
                        _cbtnImageView = null;
                        _personFavour.CloseButtonImage.ImagePath = string.Empty;
                        _personFavour.CloseButtonImage.X = 0;
                        _personFavour.CloseButtonImage.Y = 0;
                        _personFavour.CloseButtonImage.Index = 0;
                    }
                    else
                    {
                        // A newly chosen close button starts at the canvas origin, and its button
                        // index is stored so Init can look up the same system button later.
                        _cbtnImageView = new ViewportBitmap(new Bitmap(currentImage), 0, 0);
                        _personFavour.CloseButtonImage.ImagePath = currentImageFile.fileIn + "\\" + fileName;
                        _personFavour.CloseButtonImage.X = _cbtnImageView.x;
                        _personFavour.CloseButtonImage.Y = _cbtnImageView.y;
                        _personFavour.CloseButtonImage.Index = currentIndex;
                    }

                    break;
            }
            #endregion

            _favourPage.picUI.Refresh();
        }
        #endregion

        #region 绘制方法
        /// <summary>
        /// 显示区域
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void drawUI(Object sender, PaintEventArgs e)
        {
            // Compositing happens first. ChangeZoomU then refreshes the scale and offsets that
            // both this paint and the next mouse hit tests use.
            GetBitmap();

            if (_bitmap == null) return;

            ChangeZoomU(_bitmap);

            var w = _bitmap.Width * _zoomU;

            var h = _bitmap.Height * _zoomU;

            // The scaled canvas is centred horizontally and always drawn from the top. Example:
            // picUI 800x300 with a 1280x720 canvas gives zoom 0.4167, a scaled width of 533 and x
            // = (800 - 533) / 2 = 133.
            var x = (_favourPage.picUI.Width - (Int32)(_bitmap.Width * _zoomU)) / 2;

            e.Graphics.DrawImage(_bitmap, x, 0, _bitmap.Width * _zoomU,
                                     _bitmap.Height * _zoomU);

            // Fills the strips left and right of the canvas with a translucent colour.
            e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(150, 255, 150, 60)), new Rectangle(0, 0, x, _favourPage.picUI.Height));

            e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(150, 255, 150, 60)), new Rectangle(x + (Int32)(_bitmap.Width * _zoomU), 0, x, _favourPage.picUI.Height));

            // Draws a fixed white outline chosen by ToolSet.SafeLineRatio. These rectangles are in
            // picUI pixels, not canvas pixels, so they ignore the current zoom.
            if (ToolSet.SafeLineRatio == "16:9")
            {
                e.Graphics.DrawRectangle(new Pen(Color.White, 1), new Rectangle(0, 0, 541, 303));
            }
            else if (ToolSet.SafeLineRatio == "4:3")
            {
                e.Graphics.DrawRectangle(new Pen(Color.White, 1), new Rectangle(67, 0, 408, 303));
            }
            else if (ToolSet.SafeLineRatio == "9:16")
            {
                e.Graphics.DrawRectangle(new Pen(Color.White, 1), new Rectangle(186, 0, 172, 303));
            }
        }

        /// <summary>
        /// 获取立绘区域图片
        /// </summary>
        /// <returns>以立绘图片为内容的显示区域，无立绘时为空</returns>
        public ViewportBitmap GetBackImageView()
        {
            if (_etImageView != null)
            {
                // Wraps the portrait's bitmap in a new view at the origin, or returns null when
                // there is no portrait.
                return new ViewportBitmap(_etImageView.bitmap, 0, 0);
            }

            return null;
        }

        /// <summary>
        /// 获取显示位图
        /// </summary>
        private void GetBitmap()
        {
            // Redraws every view onto the shared canvas from scratch. The call order sets the
            // stacking: background, portrait, portrait name, avatar cells, select frame, grid
            // portraits, grid names, favour background, favour value, close button.
            if (_bitmap == null) return;

            Graphics g = Graphics.FromImage(_bitmap);

            // Clearing to transparent first stops moved elements from leaving old copies on the
            // reused canvas.
            g.Clear(Color.Transparent);

            g.SmoothingMode = SmoothingMode.HighQuality;

            if (_bgImageView != null)
            {
                _bgImageView.draw(g, 0, 0, 0, 0);
            }

            if (_etImageView != null)
            {
                _etImageView.draw(g, 0, 0, 0, 0);
            }

            if (_etNameInfo != null)
            {
                _etNameInfo.draw(g, 0, 0, 0, 0);
            }

            if (_fcImageViewList != null && _fcImageViewList.Count > 0)
            {
                for (Int32 i = 0; i < _fcImageViewList.Count; ++i)
                {
                    if (_fcImageViewList[i] != null)
                    {
                        _fcImageViewList[i].draw(g, 0, 0, 0, 0);
                    }
                }
            }

            if (_sfcImageView != null)
            {
                _sfcImageView.draw(g, 0, 0, 0, 0);
            }

            if (_fcImageInfoList != null && _fcImageInfoList.Count > 0)
            {
                for (Int32 i = 0; i < _fcImageInfoList.Count; ++i)
                {
                    if (_fcImageInfoList[i] != null)
                    {
                        _fcImageInfoList[i].draw(g, 0, 0, 0, 0);
                    }
                }
            }

            if (_fcNameInfoList != null && _fcNameInfoList.Count > 0)
            {
                for (Int32 i = 0; i < _fcNameInfoList.Count; ++i)
                {
                    if (_fcNameInfoList[i] != null)
                    {
                        _fcNameInfoList[i].draw(g, 0, 0, 0, 0);
                    }
                }
            }

            if (_fbgImageView != null)
            {
                _fbgImageView.draw(g, 0, 0, 0, 0);
            }

            if (_etFavourInfo != null)
            {
                _etFavourInfo.draw(g, 0, 0, 0, 0);
            }

            if (_cbtnImageView != null)
            {
                _cbtnImageView.draw(g, 0, 0, 0, 0);
            }

            g.Dispose();
        }

        /// <summary>
        /// 获取合适被缩比例
        /// </summary>
        /// <param name="bmp"></param>
        private void ChangeZoomU(Bitmap bmp)
        {
            // Picks the smaller ratio so the whole canvas fits, and centres it on the other axis.
            // Example: 800x300 against 1280x720 gives 0.625 and 0.4167, so zoom = 0.4167, _d_y = 0
            // and _d_x = 133.
            Single xSpacing = (Single)_favourPage.picUI.Width / bmp.Width;

            Single ySpacing = (Single)_favourPage.picUI.Height / bmp.Height;

            if (xSpacing < ySpacing)
            {
                _zoomU = xSpacing;

                _d_x = 0;

                _d_y = (_favourPage.picUI.Height - (Int32)(bmp.Height * _zoomU)) / 2;

                // Clamped so a rounding case can never yield a negative offset.
                _d_y = _d_y < 0 ? 0 : _d_y;
            }
            else
            {
                _zoomU = ySpacing;

                _d_y = 0;

                _d_x = (_favourPage.picUI.Width - (Int32)(bmp.Width * _zoomU)) / 2;

                _d_x = _d_x < 0 ? 0 : _d_x;
            }
        }
        #endregion

        #region 更新位置方法

        /// <summary>
        /// 更新头像列表布局
        /// </summary>
        /// <param name="dx">x方向偏移量</param>
        /// <param name="dy">y方向偏移量</param>
        private void UpdateFaceButton(Int32 dx, Int32 dy)
        {
            // Every cell except the dragged one is shifted, because the dragged cell's own move is
            // what produced dx and dy. The select frame is always shifted.
            if (_fcImageViewList != null && _fcImageViewList.Count > 0)
            {
                for (Int32 i = 0; i < _fcImageViewList.Count; ++i)
                {
                    if (!_fcImageViewList[i].IsSelect)
                    {
                        _fcImageViewList[i].setXY(_fcImageViewList[i].x + dx, _fcImageViewList[i].y + dy);
                    }
                }
            }

            if (_sfcImageView != null)
            {
                _sfcImageView.setXY(_sfcImageView.x + dx, _sfcImageView.y + dy);
            }

            _favourPage.picUI.Refresh();
        }

        /// <summary>
        /// 更新低栏名称布局
        /// </summary>
        /// <param name="dx">x方向偏移量</param>
        /// <param name="dy">y方向偏移量</param>
        private void UpdateFaceName(Int32 dx, Int32 dy)
        {
            if (_fcNameInfoList != null && _fcNameInfoList.Count > 0)
            {
                for (Int32 i = 0; i < _fcNameInfoList.Count; ++i)
                {
                    // Same rule as UpdateFaceButton: the selected label already moved itself.
                    if (!_fcNameInfoList[i].IsSelect)
                    {
                        _fcNameInfoList[i].setXY(_fcNameInfoList[i].x + dx, _fcNameInfoList[i].y + dy);
                    }
                }
            }

            _favourPage.picUI.Refresh();
        }

        /// <summary>
        /// 更新立绘区域布局
        /// </summary>
        /// <param name="dx">x方向偏移量</param>
        /// <param name="dy">y方向偏移量</param>
        private void UpdateFaceImage(Int32 dx, Int32 dy)
        {
            if (_fcImageInfoList != null && _fcImageInfoList.Count > 0)
            {
                for (Int32 i = 0; i < _fcImageInfoList.Count; ++i)
                {
                    // Shifts each unselected portrait and records a position for it in
                    // FaceShowList, which must be at least as long as _fcImageInfoList.
                    if (!_fcImageInfoList[i].IsSelect)
                    {
                        _fcImageInfoList[i].setXY(_fcImageInfoList[i].x + dx, _fcImageInfoList[i].y + dy);

                        _personFavour.FaceShowList[i].X = _fcImageInfoList[i].x + dx;

                        _personFavour.FaceShowList[i].Y = _fcImageInfoList[i].y + dy;
                    }   
                }
            }

            _favourPage.picUI.Refresh();
        }
        #endregion

        #region 状态更新方法
        /// <summary>
        /// 状态更新方法
        /// 【执行时机】：设置界面共列表数
        /// </summary>
        /// <param name="count"></param>
        private void UpdateFaceCount(Int32 count)
        {
            // Each list shrinks to the count or grows by one only when it is already non-empty; an
            // empty list stays empty. Added portrait and name views have no bitmap; AddFaceName fills missing
            // name bitmaps later.
            if (_fcImageInfoList != null && _fcImageInfoList.Count > 0)
            {
                while (_fcImageInfoList.Count > count)
                {
                    _fcImageInfoList.RemoveAt(_fcImageInfoList.Count - 1);
                }

                if (_fcImageInfoList.Count < count)
                {
                    _fcImageInfoList.Add(new ViewportBitmap(null, 0, 0));
                }
            }

            if (_fcNameInfoList != null && _fcNameInfoList.Count > 0)
            {
                while (_fcNameInfoList.Count > count)
                {
                    _fcNameInfoList.RemoveAt(_fcNameInfoList.Count - 1);
                }

                if (_fcNameInfoList.Count < count)
                {
                    _fcNameInfoList.Add(new ViewportBitmap(null, 0, 0));
                }
            }

            if (_personFavour.FaceShowList != null && _personFavour.FaceShowList.Count > 0)
            {
                while (_personFavour.FaceShowList.Count > count)
                {
                    _personFavour.FaceShowList.RemoveAt(_personFavour.FaceShowList.Count - 1);
                }

                if (_personFavour.FaceShowList.Count < count)
                {
                    _personFavour.FaceShowList.Add(new CustomUIImageStyle());
                }
            }

            if (_personFavour.FaceNameList != null && _personFavour.FaceNameList.Count > 0)
            {
                while (_personFavour.FaceNameList.Count > count)
                {
                    _personFavour.FaceNameList.RemoveAt(_personFavour.FaceNameList.Count - 1);
                }

                if (_personFavour.FaceNameList.Count < count)
                {
                    _personFavour.FaceNameList.Add(new CustomUIImageStyle());
                }
            }

            // Shrinking the count also deletes stored person entries beyond it; growing adds at
            // most one empty entry per call.
            if (_personFavour.PersonFavoutList != null && _personFavour.PersonFavoutList.Count > 0)
            {
                while (_personFavour.PersonFavoutList.Count > count)
                {
                    _personFavour.PersonFavoutList.RemoveAt(_personFavour.PersonFavoutList.Count - 1);
                }

                if (_personFavour.PersonFavoutList.Count < count)
                {
                    _personFavour.PersonFavoutList.Add(new PersonFavourItem());
                }
            }
        }

        /// <summary>
        /// 状态更新方法
        /// 【执行时机】：设置按钮图片位置
        /// </summary>
        /// <param name="fileName">图片位置</param>
        /// <param name="index">按钮对应索引</param>
        private void SetFaceInfo(String fileName, Int32 index = -1)
        {
            // Replaces FaceImageList with one entry per cell, all sharing the same path. Index is
            // set only when a real index is passed; the default -1 leaves each entry's Index at
            // its initial value. FaceImageList must already exist.
            CustomUIImageStyle info = null;

            if (_fcImageViewList != null && _fcImageViewList.Count > 0)
            {
                _personFavour.FaceImageList.Clear();

                for (Int32 i = 0; i < _fcImageViewList.Count; ++i)
                {
                    info = new CustomUIImageStyle();
                    info.ImagePath = fileName;
                    info.X = _fcImageViewList[i].x;
                    info.Y = _fcImageViewList[i].y;

                    if (index != -1)
                    {
                        info.Index = index;
                    }

                    _personFavour.FaceImageList.Add(info);
                }
            }

            info = null;
        }

        /// <summary>
        /// 状态更新方法
        /// 【执行时机】：添加名称位置信息时用
        /// </summary>
        /// <param name="name">头像初始名</param>
        private void SetFaceNameInfo(String name)
        {
            // Empty name: only refreshes the positions of existing stored entries, which requires
            // at least as many labels as stored entries.
            if (String.IsNullOrEmpty(name))
            {
                if (_personFavour.FaceNameList != null && _personFavour.FaceNameList.Count > 0)
                {
                    for (Int32 i = 0; i < _personFavour.FaceNameList.Count; ++i)
                    {
                        _personFavour.FaceNameList[i].ImagePath = string.Empty;
                        _personFavour.FaceNameList[i].X = _fcNameInfoList[i].x;
                        _personFavour.FaceNameList[i].Y = _fcNameInfoList[i].y;
                    }
                }
            }
            else
            {
                // Non-empty name: rebuilds the stored list with one entry per label. Only
                // positions are kept; the text itself is not stored here.
                if (_personFavour.FaceNameList == null)
                {
                    _personFavour.FaceNameList = new List<CustomUIImageStyle>();
                }
                else
                {
                    _personFavour.FaceNameList.Clear();
                }

                for (Int32 i = 0; i < _fcNameInfoList.Count; ++i)
                {
                    _personFavour.FaceNameList.Add(new CustomUIImageStyle(string.Empty, _fcNameInfoList[i].x, _fcNameInfoList[i].y));
                }
            }
        }

        /// <summary>
        /// 设置立绘名称颜色
        /// </summary>
        /// <param name="nameColor"></param>
        public void SetExtractNameColor(Color nameColor)
        {
            // Redraws the portrait name in the new colour, keeping its position, and stores the
            // colour as A, R, G, B bytes, which is the order Init reads. With no existing label, a
            // portrait must exist.
            AddExtractName("当前立绘名称", nameColor);
            _personFavour.FavourNameColor = new Byte[] { nameColor.A, nameColor.R, nameColor.G, nameColor.B };
            _favourPage.picUI.Refresh();
        }

        /// <summary>
        /// 设置好感度值显示颜色
        /// </summary>
        /// <param name="favourColor">颜色</param>
        public void SetExtractFavourColor(Color favourColor)
        {
            // The same pattern for the favour value: redraw in place, then store the ARGB bytes
            // that Init reads back.
            AddExtractFavour("好感度值与好感度最大值", favourColor);
            _personFavour.FavourValueColor = new Byte[] { favourColor.A, favourColor.R, favourColor.G, favourColor.B };
            _favourPage.picUI.Refresh();
        }
        #endregion

        #region 单个
        /// <summary>
        /// 清除所有选中
        /// </summary>
        private void ClearAllSelect()
        {
            // Resets the selection flag on every view, including those the mouse handlers never
            // hit-test.
            if (_bgImageView != null)
            {
                _bgImageView.IsSelect = false;
            }

            if (_etNameInfo != null)
            {
                _etNameInfo.IsSelect = false;
            }

            if (_etImageView != null)
            {
                _etImageView.IsSelect = false;
            }

            if (_fcImageViewList != null && _fcImageViewList.Count > 0)
            {
                for (Int32 i = 0; i < _fcImageViewList.Count; ++i)
                {
                    _fcImageViewList[i].IsSelect = false;
                }
            }

            if (_fcImageInfoList != null && _fcImageInfoList.Count > 0)
            {
                for (Int32 i = 0; i < _fcImageInfoList.Count; ++i)
                {
                    _fcImageInfoList[i].IsSelect = false;
                }
            }

            if (_fcNameInfoList != null && _fcNameInfoList.Count > 0)
            {
                for (Int32 i = 0; i < _fcNameInfoList.Count; ++i)
                {
                    _fcNameInfoList[i].IsSelect = false;
                }
            }

            if (_sfcImageView != null)
            {
                _sfcImageView.IsSelect = false;
            }

            if (_etFavourInfo != null)
            {
                _etFavourInfo.IsSelect = false;
            }

            if (_fbgImageView != null)
            {
                _fbgImageView.IsSelect = false;
            }

            if (_cbtnImageView != null)
            {
                _cbtnImageView.IsSelect = false;
            }
        }

        /// <summary>
        /// 绘制文字成位图
        /// </summary>
        /// <param name="msg">要绘制文字信息</param>
        /// <param name="c">颜色</param>
        /// <returns>绘制成功的位图</returns>
        private Bitmap DrawTextToViewportBitmap(String msg, Color c)
        {
            // Text is rendered with the project font through a Graphics obtained from
            // picUI.CreateGraphics, and the result is returned as a standalone bitmap.
            Font font = ProjectClass.getCorrectFont(true);

            return ImageClass.DrawTextToViewportBitmap(_favourPage.picUI.CreateGraphics(), msg, font, c);
        }
        #endregion

        #region 属性
        /// <summary>
        /// 鼠标是否移动
        /// </summary>
        public Boolean IsMouseMoving
        {
            get { return _isMouseMoving; }
            set { _isMouseMoving = value; }
        }

        /// <summary>
        /// 界面是否正在加载
        /// </summary>
        public Boolean IsLoading
        {
            get { return _isLoading; }
            set { _isLoading = value; }
        }

        /// <summary>
        /// 检验模板是否正确
        /// </summary>
        public Boolean CheckTemplate(out String message)
        {
            // Checks the required elements in a fixed order and reports only the first one
            // missing. The portrait name and the favour value labels are not required.
            if (_bgImageView == null)
            {
                message = "请添加好感界面背景";
                return false;
            }

            if (_etImageView == null)
            {
                message = "请添加好感立绘框";
                return false;
            }

            if (_fcImageViewList == null || _fcImageViewList.Count == 0)
            {
                message = "请添加头像框按钮";
                return false;
            }

            if (_sfcImageView == null)
            {
                message = "请选择人物选择框";
                return false;
            }

            if (_fbgImageView == null)
            {
                message = "请选择好感值背景图片";
                return false;
            }

            if (_fdgImageView == null)
            {
                message = "请选择好感值拖动图片";
                return false;
            }

            if (_cbtnImageView == null)
            {
                message = "请选择关闭按钮";
                return false;
            }

            message = String.Empty;

            return true;
        }

        /// <summary>
        /// 检验按钮是否是自定义按钮
        /// </summary>
        /// <param name="currentImageFile"></param>
        /// <returns></returns>
        public Boolean CheckButton(TextButton currentImageFile)
        {
            // False when no button was chosen or the chosen index is 0; Int32.Parse throws if the
            // first entry is not numeric.
            if (currentImageFile.returns == null)
            {
                return false;
            }

            var index = Int32.Parse(currentImageFile.returns[0]);

            if (index == 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 检验图片初始值
        /// 【执行时机】：设置界面显示图片时
        /// </summary>
        /// <param name="currentImageFile">当前图片文本框</param>
        /// <returns></returns>
        public Boolean CheckFavourValue(TextButton currentImageFile)
        {
            // True only when the text box's TextEX holds non-empty text.
            if (String.IsNullOrEmpty(currentImageFile.TextEX))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 获取好感界面数据
        /// </summary>
        public PersonFavour PersonFavour
        {
            // Returns the same object held inside the template, so callers see every edit made by
            // this class.
            get { return _personFavour; }
        }
        #endregion
    }
}
