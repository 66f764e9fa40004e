/*
 * Previews the images of a list of resource items and saves chosen resolutions of the current one
 * to disk. BindData stores the list, current item, type and category, sets up the resolution check
 * boxes, and then UpdateImgBtnAndShowImg starts the preview. The preview bitmap is downloaded on a
 * worker thread by LoadOrDownRes and cached in _preImages under its md5, while picBox.Tag holds
 * that md5 so picBox_Paint can find it. The arrow buttons drawn over the picture move
 * _currentIndex through the list. The download and use buttons start one concurrent LoadOrDownRes
 * per checked resolution, sharing downResList and downCount; the task that saves the last file
 * raises OnDownResource and closes the parent form through ShowResult.
 */
namespace Material.UI.Logic
{
    using Material.Data;
    using Material.Proxy;
    using Material.UI.Logic.Properties;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Threading.Tasks;
    using System.Windows.Forms;

    public class ResPreviewPic : UserControl
    {
        /// <summary>
        /// Raised once per batch, after the last file is saved; the sender is an object array of
        /// goods ID, resource ID, type and first category ID, and the args are null.
        /// </summary>
        public event MouseEventHandler OnDownResource;

        /// <summary>
        /// Raised with null arguments instead of downloading when ProjectRootDirectory is empty;
        /// with no handler attached, the download goes ahead regardless.
        /// </summary>
        public event MouseEventHandler SavePathIsNull;

        private IContainer components = null;
        private ExecEnter _execEnter;
        private string _type;
        private Category _firstCategory;
        private ImageButton[] _imgBtnsLeftRight;
        /// <summary>
        /// Index of the arrow under the mouse: 0 for left, 1 for right and -1 for none;
        /// picBox_Click acts on it.
        /// </summary>
        private int _selectBtnIndex;
        private List<ResItem> _resItemList;
        private ResItem _resItem;
        /// <summary>
        /// Item from the last binding; BindData returns early when the same item is passed again,
        /// so the current preview and check box state are kept.
        /// </summary>
        private ResItem _beforeItem;
        private int _currentIndex;
        /// <summary>
        /// Preview bitmaps keyed by md5, replaced on each new binding and written from worker
        /// threads.
        /// </summary>
        private Hashtable _preImages;
        /// <summary>
        /// Resources of the current batch and how many have been saved; the batch is complete when
        /// the two counts match.
        /// </summary>
        private List<GoodsResources> downResList;
        private int downCount;
        /// <summary>
        /// Set by the use button; it chooses the captions, the messages and whether a link update
        /// is sent.
        /// </summary>
        private bool isUse = false;
        private PictureBox picBox;
        public GroupBox gbPic;
        public CheckBox chbSize4;
        public Button btnDown;
        public CheckBox chbSize3;
        public CheckBox chbSize2;
        public CheckBox chbSize1;
        public TextBox txtPicName;
        private Label label2;
        private Label label1;
        private FlowLayoutPanel flpanelResoluction;
        private TableLayoutPanel tlpPic;
        public Button btnUse;
        public CheckBox chbSize5;

        /// <summary>
        /// Double buffering with user paint keeps the arrows and the picture from flickering on
        /// each Refresh.
        /// </summary>
        public ResPreviewPic(bool isOui = false)
        {
            InitializeComponent();
            base.SetStyle(ControlStyles.UserPaint, true);
            base.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            base.SetStyle(ControlStyles.DoubleBuffer, true);
            // Must follow InitializeComponent, because the arrow positions are computed from
            // picBox's size.
            InitImageButtons();
            btnUse.Visible = !GlobalInfo.IsIndependent && isOui;
        }

        private void InitImageButtons()
        {
            // Each ImageButton receives a pair of images.
            Image[] planImagesLeft = new Image[2] { Resources.doll_lelft_btn1, Resources.doll_lelft_btn2 };
            // next
            Image[] planImagesRight = new Image[2] { Resources.doll_right_btn1, Resources.doll_right_btn2 };

            _imgBtnsLeftRight = new ImageButton[2];
            // Left arrow at x 0, centred vertically: for a picBox height of 317 and an image
            // height h, y is (317 - h) / 2. UpdateSize repositions both arrows once a preview
            // arrives.
            _imgBtnsLeftRight[0] = new ImageButton(planImagesLeft, 0, (picBox.Height - Resources.doll_lelft_btn1.Height) / 2, true, false);
            _imgBtnsLeftRight[1] = new ImageButton(planImagesRight, picBox.Width - Resources.doll_lelft_btn1.Width, (picBox.Height - Resources.doll_right_btn1.Height) / 2, true, false);
            _imgBtnsLeftRight[0].isVisible = false;
            _imgBtnsLeftRight[0].isVisible = false;
        }

        /// <summary>
        /// The object parameters are cast directly, so arguments of the wrong type throw. A control
        /// smaller than 300 pixels gets a default size first: 440 by 679 for "doll", otherwise 640
        /// by 500.
        /// </summary>
        public void BindData(object resItemList, object currentItem, string type, object firstCategory)
        {
            this._resItemList = (List<ResItem>)resItemList;
            this._resItem = (ResItem)currentItem;
            this._type = type;
            this._firstCategory = (Category)firstCategory;

            if (_resItem == _beforeItem)
                return;

            if (this.Width < 300)
            {
                this.Width = type == "doll" ? 440 : 640;
            }
            if (this.Height < 300)
            {
                this.Height = type == "doll" ? 679 : 500;
            }

            _beforeItem = _resItem;
            // IndexOf returns -1 for an item missing from the list; UpdateImgBtnAndShowImg then
            // clamps the index to 0.
            _currentIndex = _resItemList.IndexOf(_resItem);
            // A fresh cache per binding drops the previews of the previous list.
            _preImages = new Hashtable();
            tlpPic.Dock = DockStyle.Bottom;
            InitResolutionInfo();
            UpdateImgBtnAndShowImg();
        }

        /// <summary>
        /// Enables each check box whose Tag exists as a key in the item's Hash and checks the one
        /// matching the screen height. For example, with a 720 screen and a "720" entry, 720P is
        /// checked; without it, 1080P is checked if available. Boxes are never unchecked here.
        /// </summary>
        private void InitResolutionInfo()
        {
            if (_resItem != null)
            {
                bool per1080CanCheck = false;
                string currHeight = UiFunctions.GetResolutionHeight() + string.Empty;

                foreach (Control ctl in flpanelResoluction.Controls)
                {
                    if (ctl.GetType() == (typeof(CheckBox)))
                    {
                        CheckBox ctlCheckBox = ((CheckBox)ctl);
                        ctlCheckBox.Enabled = _resItem.Hash[ctlCheckBox.Tag.ToString()] != null;

                        if (currHeight == ctlCheckBox.Tag.ToString() && ctlCheckBox.Enabled)
                        {
                            ctlCheckBox.Checked = true;
                            per1080CanCheck = true;
                        }
                    }
                }

                if (!per1080CanCheck && chbSize1.Enabled)
                {
                    chbSize1.Checked = true;
                }
            }
            else
            {
                // With no item nothing can be saved, so the download button is disabled.
                this.btnDown.Enabled = false;
            }

            if (_type == "resRec")
            {
                chbSize4.Visible = false;
            }
        }

        /// <summary>
        /// Loads the preview of the item at _currentIndex from the "manifest1080" entry, or
        /// "rec1080" for resRec. If the item has no such entry, the name and picture of the
        /// previous item stay.
        /// </summary>
        private async Task ShowImage()
        {
            this._resItem = this._resItemList[this._currentIndex];
            string key = "manifest1080";
            if (this._type == "resRec")
            {
                key = "rec1080";
            }

            GoodsResources resourceParam = (GoodsResources)this._resItem.Hash[key];
            if (resourceParam != null)
            {
                string md5 = resourceParam.Md5ByResource;
                string fileName = UiFunctions.GetFileNameEx(this.GetName(resourceParam.Extra));
                // resRec items show their Key; others show a name taken from Extra by GetName.
                this.txtPicName.Text = this._type == "resRec" ? this._resItem.Key : fileName;
                // Tag is set before loading, so until the bitmap is cached, Paint finds no image
                // and draws only the arrows.
                this.picBox.Tag = md5;
                await this.LoadOrDownRes(resourceParam, false, "", false);
            }
        }

        /// <summary>
        /// Re-enters itself on the UI thread when called from a worker, because controls may only
        /// be touched there.
        /// </summary>
        private void RefreshPic()
        {
            if (this.picBox.InvokeRequired)
            {
                this.picBox.Invoke(new FlushRefreshPictureBox(this.RefreshPic));
            }
            else
            {
                this.picBox.Refresh();
            }
        }

        /// <summary>
        /// Fits the control to a preview. The width is at least 380, so a 300 by 200 image gives a
        /// 380 by 200 picBox. The control height is the picture plus the download panel plus 20.
        /// </summary>
        private void UpdateSize(Bitmap preImage)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new FlushUpdateSize(this.UpdateSize), new object[] { preImage });
            }
            else
            {
                if (preImage != null)
                {
                    picBox.Width = preImage.Width > 380 ? preImage.Width : 380;
                    picBox.Height = preImage.Height;
                    this.Width = picBox.Width;

                    int tempHeight = 22;
                    // The panel height is the lowest check box bottom plus 5, never less than 22:
                    // a box at Y 3 with height 16 gives 24.
                    for (int i = 0; i < flpanelResoluction.Controls.Count; i++)
                    {
                        // The direct cast holds because the panel contains only the five check
                        // boxes added by the designer.
                        CheckBox ctl = (CheckBox)flpanelResoluction.Controls[i];
                        if (ctl.Location.Y + ctl.Height + 5 > tempHeight)
                        {
                            tempHeight = ctl.Location.Y + ctl.Height + 5;
                        }
                    }

                    flpanelResoluction.Height = tempHeight;
                    tlpPic.Height = btnDown.Location.Y + btnDown.Height + 15;
                    this.Height = picBox.Height + tlpPic.Height + 20;
                    _imgBtnsLeftRight[0].setXY(0, (picBox.Height - _imgBtnsLeftRight[0].getRect(1, 0).Height) / 2);
                    _imgBtnsLeftRight[1].setXY(picBox.Width - _imgBtnsLeftRight[1].getRect(1, 0).Width, (picBox.Height - _imgBtnsLeftRight[1].getRect(1, 0).Height) / 2);
                    RefreshPic();
                }
            }
        }

        private void btnDown_Click(object sender, EventArgs e)
        {
            if (this._resItem == null)
                return;

            if( this.SavePathIsNull != null && string.IsNullOrEmpty(GlobalInfo.ProjectRootDirectory))
            {
                SavePathIsNull( null,null);
                return ;
            }

            // Reset for every click, since each batch counts its own completions.
            this.downResList = new List<GoodsResources>();
            this.downCount = 0;

            if (this.isUse)
                this.btnUse.Text = "正在使用.";
            else
                btnDown.Text = "正在下载.";

            // Both buttons stay disabled until ShowResult or the error handler re-enables them,
            // which blocks a second batch.
            this.btnDown.Enabled = this.btnUse.Enabled = false;
            List<string> chooseRes = this.DownScr();

            // The full list is built before any download starts, so a task that finishes early
            // compares its count against the final total rather than a partial one.
            foreach (string scrSize in chooseRes)
            {
                if (_resItem.Hash[scrSize] != null)
                    downResList.Add((GoodsResources)_resItem.Hash[scrSize]);
            }

            foreach (string scrSize in chooseRes)
            {
                if (_resItem.Hash[scrSize] == null)
                    continue;

                GoodsResources goodsResource = (GoodsResources)_resItem.Hash[scrSize];
                // Not awaited: each resolution downloads on its own pool thread, and completion is
                // detected through downCount. The isOui flag is true only for resRec.
                LoadOrDownRes(goodsResource, true, scrSize, (_type == "resRec"));
            }

            // No checked resolution had an entry, so the captions and buttons are restored at
            // once.
            if (this.downResList.Count == 0)
            {
                if (isUse)
                {
                    MessageBox.Show("目前没有可用的分辨率.", "提示");
                    this.btnUse.Text = "使用(&O)";
                }
                else
                {
                    MessageBox.Show("目前没有可用的分辨率.", "提示");
                    this.btnDown.Text = "下载(&S)";
                }

                this.btnDown.Enabled = this.btnUse.Enabled = true;
            }
        }

        /// <summary>
        /// Downloads a resource by md5 on the thread pool, then either saves it or caches it as a
        /// preview. The file name is built here on the calling thread because it reads txtPicName:
        /// a name "a" with src "720" gives "a_720_" followed by GetEndFile of Extra.
        /// </summary>
        private Task<Bitmap> LoadOrDownRes(GoodsResources res, bool isDown = false, string src = "", bool isOui = false)
        {
            string md5 = res.Md5ByResource;
            string saveFileName = "";
            string fileName = "";
            if (isDown)
            {
                fileName = txtPicName.Text + "_" + src + "_" + UiFunctions.GetEndFile(res.Extra);
                saveFileName = UiFunctions.GetNewNamePath(UiFunctions.GetSaveFloder(_type) + fileName);
            }
            return Task.Run(() =>
            {
                Bitmap result = null;
                try
                {
                    _execEnter = ExecEnter.Create();
                    _execEnter.BusinessFuncHandle.DownloadGoodsUrlTemplate = GlobalInfo.AppBaseUrl + GlobalInfo.AppUrlInfo.DownloadGoods;
                    _execEnter.BusinessFuncHandle.MiniOssUrlTemplate = GlobalInfo.AppBaseUrl + GlobalInfo.AppUrlInfo.MiniOss;
                    _execEnter.BusinessFuncHandle.ToolVersion = GlobalInfo.Version;
                    byte[] resByte = _execEnter.BusinessFuncHandle.DownloadGoods(GlobalInfo.CurrentUserInfo.UID, GlobalInfo.CurrentUserInfo.SessionID, md5);

                    if (isDown)
                    {
                        bool isSave = UiFunctions.ByteToFile(saveFileName, resByte);
                        if (isSave)
                        {
                            // Interlocked because the batch's tasks run in parallel; only the task
                            // whose increment reaches the list size finishes the batch. A failed
                            // save does not increment the count.
                            int doneCount = System.Threading.Interlocked.Increment(ref downCount);
                            if (doneCount == downResList.Count)
                            {
                                if (isOui && isUse && !GlobalInfo.IsIndependent)
                                {
                                    // Only in use mode, outside independent mode and for resRec,
                                    // the path of the last saved file is sent as a link update.
                                    UiFunctions.SendMessage(saveFileName, InteractType.UpdateLink);
                                }

                                if (OnDownResource != null)
                                {
                                    OnDownResource(new object[] { res.GoodsID, res.ID, _type, _firstCategory.ID }, null);
                                }
                                ShowResult();
                            }
                        }
                        else
                        {
                            MessageBox.Show("资源" + fileName + "保存不成功," + (isUse ? "使用" : "下载") + "失败!", "信息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                    }
                    else
                    {
                        // resRec previews are scaled to 640 by 360; other types are shown at their
                        // own size.
                        result = _type == "resRec" ? UiFunctions.ZoomBitmapEX(UiFunctions.GetBytesToBitmap(resByte), 640, 360) : UiFunctions.GetBytesToBitmap(resByte);
                        // Cached before refreshing, so Paint and UpdateSize see the new bitmap.
                        _preImages[md5] = result;
                        this.RefreshPic();
                        this.UpdateSize(result);
                    }
                }
                catch (Exception ex)
                {
                    result = null;
                    MessageBox.Show("资源" + fileName + (isDown ? (isUse ? "使用" : "下载") : "预览") + "失败!" + ex.Message, "信息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    // The message box appears on the worker thread; the buttons are reset through
                    // BeginInvoke, and only while the control still has a handle.
                    if (isDown && this.IsHandleCreated)
                    {
                        this.BeginInvoke(new MethodInvoker(() =>
                        {
                            btnDown.Text = "下载(&S)";
                            btnUse.Text = "使用(&O)";
                            btnDown.Enabled = btnUse.Enabled = true;
                        }));
                    }
                }
                return result;
            });
        }

        /// <summary>
        /// Restores the captions, re-enables both buttons and closes the hosting form; in download
        /// mode it first reports that the files were saved.
        /// </summary>
        private void ShowResult()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new FlushResult(this.ShowResult));
            }
            else
            {
                if (isUse)
                {
                    this.btnUse.Text = "使用(&O)";
                }
                else
                {
                    MessageBox.Show("资源已经保存到指定路径!", "信息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    btnDown.Text = "下载(&S)";
                }

                btnDown.Enabled = btnUse.Enabled = true;
                this.ParentForm.Close();
            }
        }

        /// <summary>
        /// Returns the Tags of enabled, checked boxes in panel order: 1080, 880, 720, 640, 480.
        /// Visibility is not checked.
        /// </summary>
        public List<string> DownScr()
        {
            List<String> chooseRes = new List<String>();

            foreach (Control ctl in flpanelResoluction.Controls)
            {
                if (ctl.GetType() != typeof(CheckBox))
                {
                    continue;
                }

                CheckBox ctlCheckBox = (CheckBox)ctl;
                if (ctlCheckBox.Enabled && ctlCheckBox.Checked)
                {
                    chooseRes.Add(ctlCheckBox.Tag.ToString());
                }
            }

            return chooseRes;
        }

        /// <summary>
        /// Clamps _currentIndex to the list and shows an arrow only where a neighbour exists. With
        /// three items, moving right from index 2 gives 3, which is clamped back to 2 with the
        /// right arrow hidden.
        /// </summary>
        private async void UpdateImgBtnAndShowImg()
        {
            if (_currentIndex > 0)
            {
                _imgBtnsLeftRight[0].isVisible = true;
            }
            else
            {
                _currentIndex = 0;
                _imgBtnsLeftRight[0].isVisible = false;
            }

            if (_currentIndex < (_resItemList.Count - 1))
            {
                _imgBtnsLeftRight[1].isVisible = true;
            }
            else
            {
                _currentIndex = _resItemList.Count - 1;
                _imgBtnsLeftRight[1].isVisible = false;
            }

            this.RefreshPic();
            await this.ShowImage();
        }

        /// <summary>
        /// Draws the cached preview centred in picBox and then the arrows on top. voice and bubble
        /// previews also get an overlay image in the bottom-right corner.
        /// </summary>
        private void picBox_Paint(object sender, PaintEventArgs e)
        {
            if (picBox.Tag == null || _preImages == null)
                return;

            string key = picBox.Tag.ToString();
            Bitmap image = (Bitmap)_preImages[key];
            if (image != null)
            {
                e.Graphics.DrawImage(image, (picBox.Width - image.Width) / 2, (picBox.Height - image.Height) / 2, image.Width, image.Height);
                if (_type == "voice" || _type == "bubble")
                {
                    Bitmap currImage = _type == "bubble" ? Resources.shuiyin_half : Resources.shuiyin_background;
                    e.Graphics.DrawImage(currImage, picBox.Width - currImage.Width, picBox.Height - currImage.Height, currImage.Width, currImage.Height);
                }
            }

            foreach (ImageButton item in _imgBtnsLeftRight)
            {
                if (item != null)
                {
                    item.drawButton(e.Graphics);
                }
            }
        }

        /// <summary>
        /// Uses the selection set by MouseMove; -1 makes the click do nothing.
        /// </summary>
        private void picBox_Click(object sender, EventArgs e)
        {
            if (this._selectBtnIndex == 0)
            {
                _currentIndex--;
                UpdateImgBtnAndShowImg();
            }
            else if (this._selectBtnIndex == 1)
            {
                _currentIndex++;
                UpdateImgBtnAndShowImg();
            }
        }

        /// <summary>
        /// An arrow counts as selected only while visible, so clicking a hidden arrow's area cannot
        /// move past either end of the list.
        /// </summary>
        private void picBox_MouseMove(object sender, MouseEventArgs e)
        {
            for (int i = 0; i < _imgBtnsLeftRight.Length; i++)
            {
                if (_imgBtnsLeftRight[i].moveIn(e))
                {
                    if (_imgBtnsLeftRight[i].isVisible)
                    {
                        this.picBox.Cursor = Cursors.Hand;
                        _selectBtnIndex = i;
                        picBox.Refresh();
                        return;
                    }
                }
            }

            this.picBox.Cursor = Cursors.Default;
            _selectBtnIndex = -1;
            picBox.Refresh();
        }

        /// <summary>
        /// Clears the hover state of both arrows so none stays highlighted or selected after the
        /// mouse leaves.
        /// </summary>
        private void picBox_MouseLeave(object sender, EventArgs e)
        {
            foreach (ImageButton imgBtn in _imgBtnsLeftRight)
            {
                imgBtn.moveOff();
            }

            this.picBox.Cursor = Cursors.Default;
            _selectBtnIndex = -1;
            picBox.Refresh();
        }

        /// <summary>
        /// Leaves room for the caption label and a 20 pixel margin.
        /// </summary>
        private void ResPreviewPic_SizeChanged(object sender, EventArgs e)
        {
            flpanelResoluction.Width = gbPic.Width - label2.Width - 20;
        }

        /// <summary>
        /// Stretches the name box to 15 pixels short of the group box edge.
        /// </summary>
        private void gbPic_SizeChanged(object sender, EventArgs e)
        {
            txtPicName.Width = gbPic.Width - txtPicName.Location.X - 15;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            picBox = new PictureBox();
            gbPic = new GroupBox();
            btnUse = new Button();
            btnDown = new Button();
            flpanelResoluction = new FlowLayoutPanel();
            chbSize1 = new CheckBox();
            chbSize3 = new CheckBox();
            chbSize2 = new CheckBox();
            chbSize5 = new CheckBox();
            chbSize4 = new CheckBox();
            txtPicName = new TextBox();
            label2 = new Label();
            label1 = new Label();
            tlpPic = new TableLayoutPanel();
            ((ISupportInitialize)(picBox)).BeginInit();
            gbPic.SuspendLayout();
            flpanelResoluction.SuspendLayout();
            tlpPic.SuspendLayout();
            SuspendLayout();
            // 
            // picBox
            // 
            picBox.Location = new System.Drawing.Point(0, 0);
            picBox.Margin = new Padding(0);
            picBox.Name = "picBox";
            picBox.Size = new System.Drawing.Size(424, 317);
            picBox.SizeMode = PictureBoxSizeMode.CenterImage;
            picBox.TabIndex = 0;
            picBox.TabStop = false;
            picBox.Click += new EventHandler(picBox_Click);
            picBox.Paint += new PaintEventHandler(picBox_Paint);
            picBox.MouseLeave += new EventHandler(picBox_MouseLeave);
            picBox.MouseMove += new MouseEventHandler(picBox_MouseMove);
            // 
            // gbPic
            // 
            this.gbPic.Controls.Add(this.btnUse);
            this.gbPic.Controls.Add(this.btnDown);
            this.gbPic.Controls.Add(this.flpanelResoluction);
            this.gbPic.Controls.Add(this.txtPicName);
            this.gbPic.Controls.Add(this.label2);
            this.gbPic.Controls.Add(this.label1);
            this.gbPic.Dock = DockStyle.Fill;
            this.gbPic.Location = new System.Drawing.Point(5, 0);
            this.gbPic.Margin = new Padding(0, 0, 0, 3);
            this.gbPic.Name = "gbPic";
            this.gbPic.Size = new System.Drawing.Size(214, 113);
            this.gbPic.TabIndex = 1;
            this.gbPic.TabStop = false;
            this.gbPic.Text = "下载";
            this.gbPic.SizeChanged += new EventHandler(gbPic_SizeChanged);
            // 
            // btnUse
            // 
            this.btnUse.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnUse.Location = new System.Drawing.Point(18, 78);
            this.btnUse.Name = "btnUse";
            this.btnUse.Size = new System.Drawing.Size(90, 23);
            this.btnUse.TabIndex = 9;
            this.btnUse.Text = "使用(&O)";
            this.btnUse.UseVisualStyleBackColor = true;
            this.btnUse.Visible = false;
            this.btnUse.Click += new EventHandler(btnUse_Click);
            // 
            // btnDown
            // 
            this.btnDown.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnDown.Location = new System.Drawing.Point(111, 78);
            this.btnDown.Margin = new Padding(0);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(90, 23);
            this.btnDown.TabIndex = 6;
            this.btnDown.Text = "下载(&S)";
            this.btnDown.UseVisualStyleBackColor = true;
            this.btnDown.Click += new EventHandler(btnDown_Click);
            // 
            // flpanelResoluction
            // 
            this.flpanelResoluction.Controls.Add(this.chbSize1);
            this.flpanelResoluction.Controls.Add(this.chbSize3);
            this.flpanelResoluction.Controls.Add(this.chbSize2);
            this.flpanelResoluction.Controls.Add(this.chbSize5);
            this.flpanelResoluction.Controls.Add(this.chbSize4);
            this.flpanelResoluction.Location = new System.Drawing.Point(78, 51);
            this.flpanelResoluction.Name = "flpanelResoluction";
            this.flpanelResoluction.Size = new System.Drawing.Size(357, 27);
            this.flpanelResoluction.TabIndex = 8;
            // 
            // chbSize1
            // 
            this.chbSize1.AutoSize = true;
            this.chbSize1.BackColor = System.Drawing.Color.Transparent;
            this.chbSize1.Location = new System.Drawing.Point(3, 3);
            this.chbSize1.Name = "chbSize1";
            this.chbSize1.Size = new System.Drawing.Size(66, 16);
            this.chbSize1.TabIndex = 3;
            this.chbSize1.Tag = "1080";
            this.chbSize1.Text = "1080P";
            this.chbSize1.UseVisualStyleBackColor = false;
            // 
            // chbSize3
            // 
            this.chbSize3.AutoSize = true;
            this.chbSize3.BackColor = System.Drawing.Color.Transparent;
            this.chbSize3.Location = new System.Drawing.Point(75, 3);
            this.chbSize3.Name = "chbSize3";
            this.chbSize3.Size = new System.Drawing.Size(66, 16);
            this.chbSize3.TabIndex = 5;
            this.chbSize3.Tag = "880";
            this.chbSize3.Text = "880P";
            this.chbSize3.UseVisualStyleBackColor = false;
            // 
            // chbSize2
            // 
            this.chbSize2.AutoSize = true;
            this.chbSize2.BackColor = System.Drawing.Color.Transparent;
            this.chbSize2.Location = new System.Drawing.Point(147, 3);
            this.chbSize2.Name = "chbSize2";
            this.chbSize2.Size = new System.Drawing.Size(72, 16);
            this.chbSize2.TabIndex = 4;
            this.chbSize2.Tag = "720";
            this.chbSize2.Text = "720P/HD";
            this.chbSize2.UseVisualStyleBackColor = false;
            // 
            // chbSize5
            // 
            this.chbSize5.AutoSize = true;
            this.chbSize5.BackColor = System.Drawing.Color.Transparent;
            this.chbSize5.Location = new System.Drawing.Point(225, 3);
            this.chbSize5.Name = "chbSize5";
            this.chbSize5.Size = new System.Drawing.Size(48, 16);
            this.chbSize5.TabIndex = 8;
            this.chbSize5.Tag = "640";
            this.chbSize5.Text = "640P";
            this.chbSize5.UseVisualStyleBackColor = false;
            // 
            // chbSize4
            // 
            this.chbSize4.AutoSize = true;
            this.chbSize4.BackColor = System.Drawing.Color.Transparent;
            this.chbSize4.Location = new System.Drawing.Point(279, 3);
            this.chbSize4.Name = "chbSize4";
            this.chbSize4.Size = new System.Drawing.Size(48, 16);
            this.chbSize4.TabIndex = 7;
            this.chbSize4.Tag = "480";
            this.chbSize4.Text = "480P";
            this.chbSize4.UseVisualStyleBackColor = false;
            // 
            // txtPicName
            // 
            this.txtPicName.Location = new System.Drawing.Point(78, 22);
            this.txtPicName.Name = "txtPicName";
            this.txtPicName.Size = new System.Drawing.Size(207, 21);
            this.txtPicName.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(13, 56);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 12);
            this.label2.TabIndex = 1;
            this.label2.Text = "选择分辨率";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(13, 26);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "自定义名称";
            // 
            // tlpPic
            // 
            this.tlpPic.ColumnCount = 3;
            this.tlpPic.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 5F));
            this.tlpPic.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tlpPic.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 5F));
            this.tlpPic.Controls.Add(this.gbPic, 1, 0);
            this.tlpPic.Dock = DockStyle.Bottom;
            this.tlpPic.Location = new System.Drawing.Point(0, 130);
            this.tlpPic.Margin = new Padding(0, 0, 0, 3);
            this.tlpPic.Name = "tlpPic";
            this.tlpPic.RowCount = 1;
            this.tlpPic.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tlpPic.Size = new System.Drawing.Size(224, 116);
            this.tlpPic.TabIndex = 4;
            // 
            // ResPreviewPic
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.tlpPic);
            this.Controls.Add(this.picBox);
            this.Margin = new Padding(0);
            this.Name = "ResPreviewPic";
            this.Size = new System.Drawing.Size(224, 246);
            this.SizeChanged += new EventHandler(ResPreviewPic_SizeChanged);
            ((ISupportInitialize)(picBox)).EndInit();
            gbPic.ResumeLayout(false);
            gbPic.PerformLayout();
            flpanelResoluction.ResumeLayout(false);
            flpanelResoluction.PerformLayout();
            tlpPic.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Delegates used by Invoke to marshal ShowResult, RefreshPic and UpdateSize back to the UI
        /// thread.
        /// </summary>
        private delegate void FlushResult();

        private delegate void FlushRefreshPictureBox();

        private delegate void FlushUpdateSize(Bitmap preImage);

        /// <summary>
        /// Runs the same path as download, with isUse selecting the use captions and the link
        /// update.
        /// </summary>
        private void btnUse_Click(object sender, EventArgs e)
        {
            isUse = true;
            btnDown_Click(null, null);
        }

        /// <summary>
        /// Picks part of an underscore-separated file name according to _type. For instance,
        /// "sq_x_y" outside resRec gives "y", while for resRec names of three or more parts, the
        /// parts from the fourth on are joined without separators.
        /// </summary>
        private string GetMain(string filename)
        {
            string[] namesplit = filename.Split(new char[] { '_' });
            if (_type == "resRec")
            {
                if (namesplit[0] == "sq")
                    return namesplit[0];
                if (namesplit.Length >= 3)
                {
                    string name = "";
                    for (int i = 3; i < namesplit.Length; i++)
                    {
                        name += namesplit[i];
                    }
                    return UiFunctions.GetFileNameEx(name);
                }
                try
                {
                    // A resRec name with a single part has no second element; the catch turns that
                    // into an empty string.
                    return UiFunctions.GetFileNameEx(namesplit[1]);
                }
                catch
                {
                    return "";
                }
            }
            if (namesplit[0] == "sq")
            {
                string main = "";
                if (namesplit.Length > 2)
                    main = namesplit[2];
                else
                    main = namesplit[1];
                if (_type == "propToy")
                {
                    main = UiFunctions.GetFileNameEx(main);
                }
                return main;
            }
            else
            {
                if (namesplit.Length > 1)
                {
                    if ((_type == "propToy" || _type == "musicFrame" || _type == "propAct")
                         && namesplit[1] == "main")
                    {
                        if (_type == "propToy")
                        {
                            return UiFunctions.GetFileNameEx(namesplit[2]);
                        }
                        else
                            return namesplit[2];
                    }
                    else if (_type == "propToy")
                    {
                        return UiFunctions.GetFileNameEx(namesplit[1]);
                    }
                    else
                        return namesplit[1];
                }
                else
                {
                    return namesplit[0];
                }
            }
        }

        /// <summary>
        /// Removes any directory before the last backslash and then splits on underscores. For
        /// resRec, "a_b_c_d" gives "c" and "a_b" gives "a_b"; a name starting with "sq" gives "sq"
        /// for expression and eyebrow, and otherwise the first two parts joined.
        /// </summary>
        private string GetKey(string filename)
        {
            if (filename.Contains(@"\"))
                filename = filename.Substring(filename.LastIndexOf(@"\") + 1);
            string[] namesplit = filename.Split(new char[] { '_' });
            if (_type == "resRec")
            {
                if (namesplit.Length > 3)
                    return namesplit[2];
                else
                    return namesplit[0] + "_" + namesplit[1];
            }
            else if (namesplit[0] == "sq")
            {
                if (_type == "expression" || _type == "eyebrow")
                {
                    return namesplit[0];
                }
                else
                {
                    return namesplit[0] + "_" + namesplit[1];
                }

            }
            else
            {
                return namesplit[0];
            }
        }

        /// <summary>
        /// Gives the display name used by ShowImage. "sq_a_b_c" gives "c"; "x_y" gives "y"; a
        /// musicFrame name "x_y_z" gives "z"; a name without underscores is returned whole.
        /// </summary>
        private string GetName(string fileName)
        {
            string[] fs = fileName.Split(new char[] { '_' });
            if (fs[0] == "sq")
            {
                if (fs.Length > 3)
                    return fs[3];
                if (_type == "resRec" || _type == "propToy")
                    return fs[2];
                return fs[1];
            }
            else
            {
                if (fs.Length > 1)
                {
                    if (_type == "musicFrame")
                    {
                        return fs[2];
                    }
                    return fs[1];
                }
                else
                {
                    return fs[0];
                }
            }
        }
    }
}
