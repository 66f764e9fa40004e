/*
 * Drives a page for editing a fixed number of person favour entries: it fills the page's list box
 * from a shared list, keeps a field-by-field snapshot for Cancel, and writes each edit straight
 * back into the shared items. A preview composite is painted into a bitmap sized to the picture
 * box: a background scaled by one zoom factor, with the selected person's art drawn over it at its
 * stored offset and dragged with the mouse. Each paint keeps a copy of the composite for the
 * selected person, and Building later enlarges those copies by the inverse of the zoom and saves
 * them as et_ image files. Loading must run before painting or saving, because it allocates the
 * per-person arrays.
 */
using MelvoBex.Root;
using DataStructure;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace MelvoBex.Control.SystemData {
    public class FavoutDetailsPage_F {
        FavoutDetailsPage _ctlDetails;
        /// <summary>
        /// Shared with the caller: edits change these items in place, and Canceling restores them
        /// from _tempFavourList.
        /// </summary>
        IList<PersonFavourItem> _currentFavourList = null;
        /// <summary>
        /// Snapshot taken at the end of Loading, so it also holds any items Loading appended.
        /// </summary>
        IList<PersonFavourItem> _tempFavourList = null;

        ViewportBitmap _backImageView;

        /// <summary>
        /// Art for the selected person. Setting it to null makes the next GetBitmap rebuild it from
        /// the text box path and the stored ExtractX/ExtractY.
        /// </summary>
        ViewportBitmap _etImageView;

        Bitmap _bitmap;
        /// <summary>
        /// One composite per person slot, set by drawUI for whichever slot is selected. Building
        /// skips slots that are still null.
        /// </summary>
        Bitmap[] _extractImages;

        Point[] _extractLocations;

        int _personCount;

        bool _isMoving;
        bool _isLoading;

        /// <summary>
        /// Scale from source images to preview pixels. It is never above 1, and Building divides by
        /// it to get back to source size.
        /// </summary>
        float _zoomU;

        public FavoutDetailsPage_F(FavoutDetailsPage ctlDetails, IList<PersonFavourItem> currentFavourList, ViewportBitmap backImageView) {
            _ctlDetails = ctlDetails;
            _backImageView = backImageView;
            _currentFavourList = currentFavourList;
            _bitmap = new Bitmap(_ctlDetails.picExtract.Width, _ctlDetails.picExtract.Height);
            _isMoving = false;
            _isLoading = false;

            // The background is shrunk to fit the preview bitmap, and the same factor is later
            // applied to each person's art so both stay at one scale.
            _zoomU = ChangeZoomU(_backImageView, _bitmap);
            _backImageView.width = (int)(_backImageView.width * _zoomU);
            _backImageView.height = (int)(_backImageView.height * _zoomU);
        }

        public void Loading() {
            // The person count comes from the control's Tag, which must hold a boxed int; it sizes
            // the list box and both arrays.
            _personCount = (int)_ctlDetails.Tag;

            _extractLocations = new Point[_personCount];
            _extractImages = new Bitmap[_personCount];
            _ctlDetails.picFaceNameColor.BackColor = Color.White;
            for(int i = 0; i < _personCount; i++) {
                // Pads the shared list up to the person count. Each new item's ID is its 1-based
                // position, e.g. a list of 2 padded to 4 gets IDs 3 and 4.
                if(_currentFavourList.Count < _personCount) {
                    _currentFavourList.Add(new PersonFavourItem() { ID = _currentFavourList.Count + 1 });
                }
                _ctlDetails.lbxPersonList.Items.Add(string.Empty);
            }
            if(_currentFavourList != null && _currentFavourList.Count > 0) {
                for(int i = 0; i < _currentFavourList.Count; i++) {
                    _ctlDetails.lbxPersonList.Items[i] = _currentFavourList[i].Name;
                }
                // NameColor is stored as A, R, G, B (see SetNameColor), matching the argument
                // order of Color.FromArgb.
                _ctlDetails.picFaceNameColor.BackColor = Color.FromArgb(_currentFavourList[0].NameColor[0], _currentFavourList[0].NameColor[1], _currentFavourList[0].NameColor[2], _currentFavourList[0].NameColor[3]);
            }

            // The snapshot is taken after padding, so a later undo also resets the padded items.
            RecordTempList();
            _ctlDetails.lbxPersonList.SelectedIndex = 0;
        }
        /// <summary>
        /// Discards the page's state and rolls the shared list back to the snapshot from Loading.
        /// After this the object holds no control or arrays and cannot be reused.
        /// </summary>
        public void Canceling() {
            _personCount = 0;
            _extractLocations = null;
            _extractImages = null;
            _bitmap = null;
            _backImageView = null;

            _ctlDetails = null;
            UndoTempList();
            _tempFavourList = null;
        }

        /// <summary>
        /// Saves a full-size copy of every painted composite. For each one it moves the item's path
        /// to an Other\...\et_ file name and overwrites any file already at that path.
        /// </summary>
        public void Building() {
            string filePath, imageName, imagePath;

            Bitmap stitchingBitmap;
            Graphics stitchingGraphics;
            for(int i = 0; i < _extractImages.Length; i++) {
                if(_extractImages[i] == null) {
                    continue;
                }
                if(string.IsNullOrEmpty(_currentFavourList[i].ExtractImage.ImagePath)) {
                    continue;
                }
                // A path without et_ still points at the source art, so an et_ name under Other is
                // derived and written back into the item. For example, Half\b.png whose file name
                // part is b.png becomes Other\et_b.png. A path that already has et_ is reused as
                // it is.
                if(!_currentFavourList[i].ExtractImage.ImagePath.Contains("et_")) {
                    imagePath = _currentFavourList[i].ExtractImage.ImagePath.Replace("Half\\", "").Replace(FileClass.getFileName(_currentFavourList[i].ExtractImage.ImagePath), "");
                    imageName = "Other" + ((imagePath == "") ? "" : "\\" + imagePath) + "\\et_" + FileClass.getFileName(_currentFavourList[i].ExtractImage.ImagePath);
                    _currentFavourList[i].ExtractImage.ImagePath = imageName;
                } else {
                    imageName = _currentFavourList[i].ExtractImage.ImagePath;
                }

                filePath = TempVar.ProjectPath + "\\Graphics\\" + imageName;
                FileClass.BulidDir(FileClass.getFilePath(filePath));

                //如果目标图片已存在，则删除
                if(System.IO.File.Exists(filePath)) {
                    System.IO.File.Delete(filePath);
                }

                //开始拼图
                stitchingBitmap = new Bitmap((int)(_extractImages[i].Width / _zoomU), (int)(_extractImages[i].Height / _zoomU));
                stitchingGraphics = Graphics.FromImage(stitchingBitmap);
                //设置高质量插值法
                stitchingGraphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                //设置高质量,低速度呈现平滑程度
                stitchingGraphics.SmoothingMode = SmoothingMode.HighQuality;

                stitchingGraphics.Clear(Color.Transparent);
                //对缩小后的图进行拼图
                stitchingGraphics.DrawImage(_extractImages[i], new Rectangle(0, 0, stitchingBitmap.Width, stitchingBitmap.Height), new Rectangle(0, 0, _extractImages[i].Width, _extractImages[i].Height), GraphicsUnit.Pixel);
                stitchingGraphics.Dispose();

                //创建目标文件夹
                imageName = FileClass.getFilePath(filePath);
                if(!Directory.Exists(imageName)) {
                    Directory.CreateDirectory(imageName);
                }
                //保存拼图
                ImageClass.SaveImage(stitchingBitmap, filePath);
            }
            stitchingBitmap = null;
            stitchingGraphics = null;
            filePath = null;
            imageName = null;
            imagePath = null;
        }

        /// <summary>
        /// Shows the chosen person in the editors. _isLoading stays true throughout and is exposed
        /// through IsLoading. An out-of-range index only repaints the preview.
        /// </summary>
        public void ShowPersonInfo(int index) {
            _isLoading = true;

            if(index >= 0 && index <= _currentFavourList.Count - 1) {
                // Clearing the view makes the next paint load this person's art at its own stored
                // offsets instead of keeping the previous person's.
                _etImageView = null;
                _ctlDetails.tbName.Text = _currentFavourList[index].Name;
                _ctlDetails.picFaceNameColor.BackColor = Color.FromArgb(_currentFavourList[index].NameColor[0], _currentFavourList[index].NameColor[1], _currentFavourList[index].NameColor[2], _currentFavourList[index].NameColor[3]);
                _ctlDetails.tbFace.setText(_currentFavourList[index].FaceImage.ImagePath, true, -1);
                _ctlDetails.tbFace.returns = string.IsNullOrEmpty(_currentFavourList[index].FaceImage.ImagePath) ? null : new string[] { _currentFavourList[index].FaceImage.ImagePath };
                // Turns a saved et_ path back into the source path the editor works with, e.g.
                // Other\et_b.png becomes Half\b.png. Building reverses this mapping.
                if(_currentFavourList[index].ExtractImage.ImagePath.Contains("et_")) {
                    _currentFavourList[index].ExtractImage.ImagePath = _currentFavourList[index].ExtractImage.ImagePath.Replace("et_", string.Empty).Replace("Other", "Half");
                }
                _ctlDetails.tbExtract.setText(_currentFavourList[index].ExtractImage.ImagePath, true, -1);
                _ctlDetails.tbExtract.returns = new string[] { _currentFavourList[index].ExtractImage.ImagePath };
                _ctlDetails.nubExtractX.Value = _currentFavourList[index].ExtractX;
                _ctlDetails.nubExtractY.Value = _currentFavourList[index].ExtractY;
                int value;
                if(_currentFavourList[index].CurrentFavoutValue != null && _currentFavourList[index].CurrentFavoutValue != "") {
                    value = 0;
                    // A value of the form n:rest is shown as n-1, e.g. "3:x" gives 2. A plain
                    // number is shown as it is. Text that is not numeric makes Convert.ToInt32
                    // throw.
                    if(_currentFavourList[index].CurrentFavoutValue.IndexOf(":") >= 0) {
                        string[] rows = _currentFavourList[index].CurrentFavoutValue.Split(':');
                        value = Convert.ToInt32(rows[0]) - 1;
                    } else {
                        value = Convert.ToInt32(_currentFavourList[index].CurrentFavoutValue);
                    }
                    _ctlDetails.tbFavour.setText(value);
                }
                if(_currentFavourList[index].MaxFavoutValue != null && _currentFavourList[index].MaxFavoutValue != "") {
                    value = 0;
                    if(_currentFavourList[index].MaxFavoutValue.IndexOf(":") >= 0) {
                        string[] rows = _currentFavourList[index].MaxFavoutValue.Split(':');
                        value = Convert.ToInt32(rows[0]) - 1;
                    } else {
                        value = Convert.ToInt32(_currentFavourList[index].MaxFavoutValue);
                    }
                    _ctlDetails.tbMaxFavour.setText(value);
                }
            }
            _ctlDetails.picExtract.Refresh();

            _isLoading = false;
        }
        public void InputName(int index, string value) {
            _ctlDetails.lbxPersonList.Items[index] = value;
            _currentFavourList[index].Name = value;
        }
        /// <summary>
        /// Ignores null or empty names, unlike InputName, which stores whatever it receives.
        /// </summary>
        public void SetName(int index, string value) {
            if(!string.IsNullOrEmpty(value)) {
                _currentFavourList[index].Name = value;
            }
        }
        public void SetNameColor(int index, Color nameColor) {
            // A new array is assigned rather than the old one changed, so the snapshot that shares
            // the previous array keeps its original colour.
            _currentFavourList[index].NameColor = new byte[] { nameColor.A, nameColor.R, nameColor.G, nameColor.B };
        }
        public void SetFace(int index, string value) {
            if(!string.IsNullOrEmpty(value)) {
                _currentFavourList[index].FaceImage.ImagePath = value;
            } else {
                _currentFavourList[index].FaceImage.ImagePath = string.Empty;
            }
        }
        /// <summary>
        /// Both branches drop the current art view, so the next paint reloads the art. GetBitmap
        /// reads the path from tbExtract.returns, not from this item.
        /// </summary>
        public void SetExtract(int index, string value) {
            if(!string.IsNullOrEmpty(value)) {
                if(_etImageView != null) {
                    _etImageView = null;
                }
                _currentFavourList[index].ExtractImage.ImagePath = value;
            } else {
                _etImageView = null;
                _currentFavourList[index].ExtractImage.ImagePath = value;
            }
            _ctlDetails.picExtract.Refresh();
        }
        public void SetExtractX(int index, int value) {
            // Offsets can only change once art has been loaded into a view; until then the call
            // does nothing and the item keeps its old value.
            if(_etImageView == null) {
                return;
            }
            _etImageView.x = value;
            _currentFavourList[index].ExtractX = value;
            _ctlDetails.picExtract.Refresh();
        }
        public void SetExtractY(int index, int value) {
            if(_etImageView == null) {
                return;
            }
            _etImageView.y = value;
            _currentFavourList[index].ExtractY = value;
            _ctlDetails.picExtract.Refresh();
        }
        public void SetCurrentFavourValue(int index, string value) {
            if(!string.IsNullOrEmpty(value)) {
                _currentFavourList[index].CurrentFavoutValue = value;
            } else {
                _currentFavourList[index].CurrentFavoutValue = string.Empty;
            }
        }
        public void SetMaxFavourValue(int index, string value) {
            if(!string.IsNullOrEmpty(value)) {
                _currentFavourList[index].MaxFavoutValue = value;
            } else {
                _currentFavourList[index].MaxFavoutValue = string.Empty;
            }
        }

        /// <summary>
        /// Paint handler. It redraws the composite, shows it, then replaces the selected slot's
        /// stored copy and disposes the old one. Only persons painted while selected have anything
        /// for Building to save.
        /// </summary>
        public void drawUI(object sender, PaintEventArgs e) {
            GetBitmap();
            e.Graphics.DrawImage(_bitmap, 0, 0, _bitmap.Width, _bitmap.Height);
            if(_extractImages[_ctlDetails.lbxPersonList.SelectedIndex] != null) {
                _extractImages[_ctlDetails.lbxPersonList.SelectedIndex].Dispose();
            }
            _extractImages[_ctlDetails.lbxPersonList.SelectedIndex] = (Bitmap)_bitmap.Clone();
        }
        public void MouseDownPictureBox(object sender, MouseEventArgs e) {
            _isMoving = true;
            // The position is copied to the arrays, the item and the numeric boxes only when the
            // view's MouseClick returns true.
            if(_etImageView != null && _etImageView.MouseClick(_ctlDetails.picExtract, e, 1, false, _etImageView.x, _etImageView.y, true, 0, 0)) {
                _extractLocations[_ctlDetails.lbxPersonList.SelectedIndex].X = _etImageView.x;
                _extractLocations[_ctlDetails.lbxPersonList.SelectedIndex].Y = _etImageView.y;
                _currentFavourList[_ctlDetails.lbxPersonList.SelectedIndex].ExtractX = _etImageView.x;
                _currentFavourList[_ctlDetails.lbxPersonList.SelectedIndex].ExtractY = _etImageView.y;
                _ctlDetails.nubExtractX.Value = _etImageView.x;
                _ctlDetails.nubExtractY.Value = _etImageView.y;
                _ctlDetails.picExtract.Refresh();
            }
        }
        public void MouseMovePictureBox(object sender, MouseEventArgs e) {
            // Dragging only moves the art once MouseClick has marked the view as selected.
            if(_etImageView != null && _etImageView.IsSelect) {
                //移动控件
                if(_etImageView.MouseMoveIng(_ctlDetails.picExtract, e, 1, 0, 0)) {
                    _extractLocations[_ctlDetails.lbxPersonList.SelectedIndex].X = _etImageView.x;
                    _extractLocations[_ctlDetails.lbxPersonList.SelectedIndex].Y = _etImageView.y;
                    _currentFavourList[_ctlDetails.lbxPersonList.SelectedIndex].ExtractX = _etImageView.x;
                    _currentFavourList[_ctlDetails.lbxPersonList.SelectedIndex].ExtractY = _etImageView.y;
                    _ctlDetails.nubExtractX.Value = _etImageView.x;
                    _ctlDetails.nubExtractY.Value = _etImageView.y;
                    _ctlDetails.picExtract.Refresh();
                }
            }
        }
        public void MouseUpPictureBox(object sender, MouseEventArgs e) {
            // Commits the final position to the item and the numeric boxes, then deselects the
            // view. _isMoving is reset even when nothing was selected.
            if(_etImageView != null && _etImageView.IsSelect) {
                _extractLocations[_ctlDetails.lbxPersonList.SelectedIndex].X = _etImageView.x;
                _extractLocations[_ctlDetails.lbxPersonList.SelectedIndex].Y = _etImageView.y;
                _currentFavourList[_ctlDetails.lbxPersonList.SelectedIndex].ExtractX = _etImageView.x;
                _currentFavourList[_ctlDetails.lbxPersonList.SelectedIndex].ExtractY = _etImageView.y;
                _ctlDetails.nubExtractX.Value = _etImageView.x;
                _ctlDetails.nubExtractY.Value = _etImageView.y;

                _etImageView.MouseUp(_ctlDetails.picExtract);
                _etImageView.IsSelect = false;
                _ctlDetails.picExtract.Refresh();
            }
            _isMoving = false;
        }

        /// <summary>
        /// Rebuilds _bitmap from scratch: a transparent clear, the scaled background, then the
        /// selected person's art if its path loads.
        /// </summary>
        void GetBitmap() {
            Graphics grap = Graphics.FromImage(this._bitmap);
            grap.Clear(Color.Transparent);
            grap.SmoothingMode = SmoothingMode.HighQuality;

            if(_backImageView != null) {
                _backImageView.draw(grap, 0, 0, 0, 0);
            }

            // The path is made relative to the fileIn folder. For example,
            // ProjectPath\Graphics\Half\b.png with fileIn Half becomes b.png before loading.
            string path = _ctlDetails.tbExtract.returns == null ? "" : _ctlDetails.tbExtract.returns[0];
            path = path.Replace(TempVar.ProjectPath + "\\Graphics\\", "");
            if(path.StartsWith(_ctlDetails.tbExtract.fileIn)) {
                path = path.Replace(_ctlDetails.tbExtract.fileIn + "\\", string.Empty);
            }
            Image imagetravel = ImageClass.SpeedLoadImage(_ctlDetails.tbExtract.fileIn, path);

            if(imagetravel != null) {
                // An existing view is kept so its dragged position survives repaints. A new one
                // starts at the item's ExtractX/ExtractY and gets the same zoom as the background.
                if(_etImageView == null) {
                    _etImageView = new ViewportBitmap(new Bitmap(imagetravel), _currentFavourList[_ctlDetails.lbxPersonList.SelectedIndex].ExtractX, _currentFavourList[_ctlDetails.lbxPersonList.SelectedIndex].ExtractY);

                    _etImageView.width = (int)(_etImageView.width * _zoomU);
                    _etImageView.height = (int)(_etImageView.height * _zoomU);
                }
                _etImageView.draw(grap, 0, 0, 0, 0);
            }
            imagetravel = null;
            path = null;

            grap.Dispose();
            grap = null;
        }

        public bool IsMoving {
            get { return _isMoving; }
            set { _isMoving = value; }
        }
        public bool IsLoading {
            get { return _isLoading; }
            set { _isLoading = value; }
        }

        /// <summary>
        /// Checks the fields in a fixed order: name, face, art, current value, maximum value. It
        /// returns false with the message for the first empty one, or true with an empty message.
        /// </summary>
        public bool CheckValue(out string msg) {
            if(string.IsNullOrEmpty(_ctlDetails.tbName.Text)) {
                msg = "请输入名称！";
                return false;
            }
            if(_ctlDetails.tbFace.returns == null || _ctlDetails.tbFace.returns.Length == 0) {
                msg = "请人物头像！";
                return false;
            }
            if(_ctlDetails.tbExtract.returns == null || _ctlDetails.tbExtract.returns.Length == 0) {
                msg = "请人物立绘！";
                return false;
            }
            if(string.IsNullOrEmpty(_ctlDetails.tbFavour.TextEX)) {
                msg = "请选择当前人物好感度数值！";
                return false;
            }
            if(string.IsNullOrEmpty(_ctlDetails.tbMaxFavour.TextEX)) {
                msg = "请选择当前人物好感度最大值！";
                return false;
            }
            msg = string.Empty;
            return true;
        }

        /// <summary>
        /// Copies each field into a new item, so later edits to the shared items leave the snapshot
        /// unchanged. NameColor is the only field that shares its array.
        /// </summary>
        void RecordTempList() {
            if(_tempFavourList == null) {
                _tempFavourList = new List<PersonFavourItem>();
            } else {
                _tempFavourList.Clear();
            }
            PersonFavourItem item;
            for(int i = 0; i < _currentFavourList.Count; i++) {
                item = new PersonFavourItem();
                item.ID = _currentFavourList[i].ID;
                item.Name = _currentFavourList[i].Name;
                item.NameColor = _currentFavourList[i].NameColor;
                item.FaceImage.ImagePath = _currentFavourList[i].FaceImage.ImagePath;
                item.FaceImage.X = _currentFavourList[i].FaceImage.X;
                item.FaceImage.Y = _currentFavourList[i].FaceImage.Y;
                item.ExtractImage.ImagePath = _currentFavourList[i].ExtractImage.ImagePath;
                item.ExtractImage.X = _currentFavourList[i].ExtractImage.X;
                item.ExtractImage.Y = _currentFavourList[i].ExtractImage.Y;
                item.ExtractX = _currentFavourList[i].ExtractX;
                item.ExtractY = _currentFavourList[i].ExtractY;
                item.CurrentFavoutValue = _currentFavourList[i].CurrentFavoutValue;
                item.MaxFavoutValue = _currentFavourList[i].MaxFavoutValue;
                _tempFavourList.Add(item);
            }
        }
        /// <summary>
        /// Writes the snapshot back into the existing shared items by position instead of replacing
        /// the list, so the caller's item references see the restored values.
        /// </summary>
        void UndoTempList() {
            if(_tempFavourList == null || _tempFavourList.Count == 0) {
                return;
            }
            for(int i = 0; i < _tempFavourList.Count; i++) {
                _currentFavourList[i].ID = _tempFavourList[i].ID;
                _currentFavourList[i].Name = _tempFavourList[i].Name;
                _currentFavourList[i].NameColor = _tempFavourList[i].NameColor;
                _currentFavourList[i].FaceImage.ImagePath = _tempFavourList[i].FaceImage.ImagePath;
                _currentFavourList[i].FaceImage.X = _tempFavourList[i].FaceImage.X;
                _currentFavourList[i].FaceImage.Y = _tempFavourList[i].FaceImage.Y;
                _currentFavourList[i].ExtractImage.ImagePath = _tempFavourList[i].ExtractImage.ImagePath;
                _currentFavourList[i].ExtractImage.X = _tempFavourList[i].ExtractImage.X;
                _currentFavourList[i].ExtractImage.Y = _tempFavourList[i].ExtractImage.Y;
                _currentFavourList[i].ExtractX = _tempFavourList[i].ExtractX;
                _currentFavourList[i].ExtractY = _tempFavourList[i].ExtractY;
                _currentFavourList[i].CurrentFavoutValue = _tempFavourList[i].CurrentFavoutValue;
                _currentFavourList[i].MaxFavoutValue = _tempFavourList[i].MaxFavoutValue;
            }
        }

        /// <summary>
        /// Returns 1 when the view already fits inside the bitmap. Otherwise it returns the smaller
        /// of the width and height ratios, so the whole view fits. For example, an 800x450 view in
        /// a 400x300 bitmap gives ratios 0.5 and 0.667, so 0.5 is used and the view becomes
        /// 400x225.
        /// </summary>
        float ChangeZoomU(ViewportBitmap currentExtractView, Bitmap backImg) {
            if(currentExtractView.width <= backImg.Width && currentExtractView.height <= backImg.Height) {
                return 1;
            }
            //计算出宽和高缩小的比例
            float zoomU1 = (float)backImg.Width / currentExtractView.width;
            float zoomU2 = (float)backImg.Height / currentExtractView.height;

            //缩放率选最小的
            float forus;
            if(zoomU1 < zoomU2) {
                forus = zoomU1;
            } else {
                forus = zoomU2;
            }
            return forus;
        }
    }
}
