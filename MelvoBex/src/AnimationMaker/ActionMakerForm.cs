/*
 * Edits one action of an ORGAnimationFormat: a list of frames, each holding image bytes and a
 * Waitframe count. Each constructor deep-copies the incoming object, and the helper when one is
 * given, so edits only touch the copies. On OK, btnOk_Click stores the copies in the public
 * beforeoaf and beforeUploadHelper fields, and the caller reads them back from there. Three lists
 * are kept index-aligned: the action's Frames in oaf, the same action's Frames in uploadHelper,
 * and showBit. The move, delete and add handlers change all three at the same index and then call
 * RefreshShowPanel, which rebuilds the tiles. timerPlay steps framepos through showBit for the
 * preview box, and timer1 slides the form wider or narrower to show or hide that preview.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;



using DataStructure;
using MelvoBex.Root;
using MelvoBex.Properties;
using Newtonsoft.Json;
using System.IO;
namespace MelvoBex.AnimationMaker {
    public partial class ActionMakerForm : Form {
        ORGAnimationFormat oaf;//相当于在编辑器里面弄一个编辑后的oaf副本，不影响之前的oaf。
        /// <summary>
        /// Holds the caller's object until OK, when it is replaced by a reference to the edited
        /// copy. Assigning this field does not change any variable the caller holds, so the caller
        /// must read it after the form closes.
        /// </summary>
        public ORGAnimationFormat beforeoaf;
        /// <summary>
        /// Index into oaf.Actions, and into uploadHelper.Actions, of the action being edited.
        /// </summary>
        int actionIndex;
        /// <summary>
        /// One tile per frame whose showBit entry is non-null. It is rebuilt from scratch by
        /// RefreshShowPanel.
        /// </summary>
        List<FrameControl> showcontrols;
        /// <summary>
        /// -1 means no tile is selected. Item_Click sets it to the index of the clicked tile.
        /// </summary>
        int selectIndex = -1;
        /// <summary>
        /// After RefreshShowPanel, X and Y hold the panel cell just after the last tile.
        /// panelFrames_Paint draws the "+" slot there, and MoveIn tests against it.
        /// </summary>
        int X;//计算当前控件的位置信息
        int Y;
        /// <summary>
        /// Counts timerPlay ticks spent on the frame currently shown in the preview.
        /// </summary>
        int nowtime = 0;
        /// <summary>
        /// Position of the play/stop button inside the preview box.
        /// </summary>
        int Xp;
        int Yp;
        /// <summary>
        /// Index of the bitmap the preview box is drawing.
        /// </summary>
        int framepos = 0;
        /// <summary>
        /// Full-size bitmaps for the preview, one per frame at the same index. Entries loaded from
        /// a file carry the file path in Tag.
        /// </summary>
        List<Bitmap> showBit;
        /// <summary>
        /// Second working copy, kept in step with oaf by every frame edit. It is null when a
        /// constructor without a helper was used.
        /// </summary>
        public OAFSaveAndUploaHelper uploadHelper=null;
        public OAFSaveAndUploaHelper beforeUploadHelper = null;
        /// <summary>
        /// 编辑已有动作
        /// </summary>
        /// <param name="_oaf"></param>
        /// <param name="_actionIndex"></param>
        public ActionMakerForm(ORGAnimationFormat _oaf,int _actionIndex) {
            InitializeComponent();
            // The deep copy keeps edits away from _oaf, which is only swapped for the copy in
            // btnOk_Click.
            oaf = (ORGAnimationFormat)ProjectClass.DeepCopy(_oaf);//深拷贝
            beforeoaf = _oaf;
            actionIndex = _actionIndex;
            // Setting Text raises txbName_TextChanged, which writes the same name back into oaf.
            // For that reason oaf must already be assigned here, while uploadHelper may still be
            // null, which that handler checks.
            txbName.Text = oaf.Actions[actionIndex].Name;
            showcontrols = new List<FrameControl>();

            showBit = new List<Bitmap>();
            // Decodes every frame once, so showBit has one bitmap per frame before the tiles are
            // built.
            for (int i = 0; i < oaf.Actions[actionIndex].Frames.Count; i++)
                showBit.Add(ImageClass.BytesToBitmap(oaf.GetImageBytes(actionIndex, i)));
            // Inite creates the add and play buttons that the paint handlers draw, so it runs
            // before RefreshShowPanel repaints.
            Inite();

            RefreshShowPanel();
        }
    
        /// <summary>
        /// 编辑已有动作
        /// </summary>
        /// <param name="_oaf"></param>
        /// <param name="_actionIndex"></param>
        public ActionMakerForm(ORGAnimationFormat _oaf, int _actionIndex, OAFSaveAndUploaHelper _helper) {
            InitializeComponent();
            oaf = (ORGAnimationFormat)ProjectClass.DeepCopy(_oaf);//深拷贝
            // The helper is deep-copied as well, so both copies change together and are handed
            // back together on OK.
            uploadHelper = (OAFSaveAndUploaHelper)ProjectClass.DeepCopy(_helper);

            beforeoaf = _oaf;
            beforeUploadHelper = _helper;
            actionIndex = _actionIndex;
            txbName.Text = oaf.Actions[actionIndex].Name;
            showcontrols = new List<FrameControl>();

            showBit = new List<Bitmap>();
            for (int i = 0; i < oaf.Actions[actionIndex].Frames.Count; i++)
                showBit.Add(ImageClass.BytesToBitmap(oaf.GetImageBytes(actionIndex, i)));
            Inite();

            RefreshShowPanel();
        }

        /// <summary>
        /// 创建新的动作//生成一个新的oaf
        /// </summary>
        public ActionMakerForm(ORGAnimationFormat _oaf, OAFSaveAndUploaHelper _helper) {

            InitializeComponent();
            oaf = (ORGAnimationFormat)ProjectClass.DeepCopy(_oaf);//深拷贝
            uploadHelper = (OAFSaveAndUploaHelper)ProjectClass.DeepCopy(_helper);

            beforeoaf = _oaf;
            beforeUploadHelper = _helper;

            showcontrols = new List<FrameControl>();

            // Both the header bytes and the header text get the same string. Encoding.Default is
            // the system's current ANSI code page.
            oaf.Header = System.Text.Encoding.Default.GetBytes("OAIF00");
            oaf.HeaderText = "OAIF00";
            // A missing description gets an Author entry taken from the current user name. The
            // fallback text is used when the user info or the user name is null.
            if (oaf.Description == null) {
                oaf.Description = new Hashtable();
                oaf.Description.Add("Author", TempVar.uInfo == null || TempVar.uInfo.UserName == null ? "未知作者" : TempVar.uInfo.UserName);
            }
            if (oaf.Name == null)
                oaf.Name = "";
            // A new empty action is appended and actionIndex points at it. The same empty action
            // is appended to uploadHelper so that actionIndex names it in both copies.
            if (oaf.Actions == null) {
                oaf.Actions = new List<ORGAnimationFormat.Action>();
                uploadHelper.Actions = new List<ORGAnimationFormat.Action>();


                oaf.AddAction("", new List<byte[]>(), new List<int>());
                uploadHelper.AddAction("", new List<byte[]>(), new List<int>());
                actionIndex = 0;
            }
            else {
                oaf.AddAction("", new List<byte[]>(), new List<int>());
                uploadHelper.AddAction("", new List<byte[]>(), new List<int>());
                actionIndex = oaf.Actions.Count - 1;
            }
            if (oaf.ImageByteData == null)
                oaf.ImageByteData = new List<byte[]>();
            // With no frames yet, the "+" slot sits in the top-left cell. RefreshShowPanel is not
            // called, so the panel starts empty.
            X = 0;
            Y = 0;
            showBit = new List<Bitmap>();
            Inite();
        }

        /// <summary>
        /// Creates a new empty action like the constructor above, but without a helper, so
        /// uploadHelper stays null.
        /// </summary>
        public ActionMakerForm(ORGAnimationFormat _oaf) {

            InitializeComponent();
            oaf = (ORGAnimationFormat)ProjectClass.DeepCopy(_oaf);//深拷贝
            beforeoaf = _oaf;

            showcontrols = new List<FrameControl>();

            oaf.Header = System.Text.Encoding.Default.GetBytes("OAIF00");
            oaf.HeaderText = "OAIF00";
            if (oaf.Description == null) {
                oaf.Description = new Hashtable();
                oaf.Description.Add("Author", TempVar.uInfo == null || TempVar.uInfo.UserName == null ? "未知作者" : TempVar.uInfo.UserName);
            }
            if (oaf.Name == null)
                oaf.Name = "";
            if (oaf.Actions == null) {
                oaf.Actions = new List<ORGAnimationFormat.Action>();


                oaf.AddAction("", new List<byte[]>(), new List<int>());
                actionIndex = 0;
            } else {
                oaf.AddAction("", new List<byte[]>(), new List<int>());
                actionIndex = oaf.Actions.Count - 1;
            }
            if (oaf.ImageByteData == null)
                oaf.ImageByteData = new List<byte[]>();
            X = 0;
            Y = 0;
            showBit = new List<Bitmap>();
            Inite();
        }

        private void Inite() {
            Xp = 350;
            Yp = 300;
            // Two images for the preview's play button, which is placed at Xp, Yp.
            Image[] imageApp =
                {
                    Resources.a_play2,
                    Resources.a_play1
                };
            btnActionPlay = new ImageButton(imageApp, Xp, Yp, true, false);
            imageAdd =
                new Image[]
                {
                    Resources.btn_add_1,
                    Resources.btn_add_0
                };
            btnActionAdd = new ImageButton(imageAdd, X, Y, true, false);
        }

        /// <summary>
        /// Rebuilds the tiles from the current action, four per row, 160 px apart across and 120 px
        /// apart down. It then moves X,Y to the cell after the last tile. Every handler that
        /// changes frames or wait counts calls it afterwards.
        /// </summary>
        void RefreshShowPanel() {
            // The old frame controls and their thumbnails were made for this panel alone, so they
            // are disposed; showBit and the frame bytes stay.
            foreach (FrameControl old in showcontrols) {
                Image thumb = old.pbShow.Image;
                old.Dispose();
                if (thumb != null)
                    thumb.Dispose();
            }
            showcontrols.Clear();
            panelFrames.Controls.Clear();

            // When showBit holds fewer bitmaps than there are frames, the panel is left empty
            // rather than indexing past the end of showBit.
            if (actionIndex > oaf.Actions.Count || showBit.Count < oaf.Actions[actionIndex].Frames.Count)
                return;
            for (int i = 0; i < oaf.Actions[actionIndex].Frames.Count; i++)
            {
                // A null bitmap skips its tile, so every later tile sits one position earlier than
                // its frame index.
                if (showBit[i] == null)
                    continue;
                FrameControl frameCtrl = new FrameControl();
                // The thumbnail is decoded from the frame bytes and scaled to the picture box
                // size. The full-size decoded bitmap is disposed once the scaled copy exists.
                using (Bitmap decoded = ImageClass.BytesToBitmap(oaf.GetImageBytes(actionIndex, i)))
                    frameCtrl.pbShow.Image = ImageClass.AutoChangeBitmap(decoded, frameCtrl.pbShow.Size);
                // The thumbnail's Tag keeps the raw frame bytes, and the box's Tag takes the file
                // path stored on the showBit entry.
                frameCtrl.pbShow.Image.Tag = oaf.GetImageBytes(actionIndex, i);
                frameCtrl.pbShow.Tag = showBit[i].Tag;
                // Text is set before ValueChanged is attached further down, so building a tile
                // never writes a wait count back.
                frameCtrl.txbFrame.Text = oaf.Actions[actionIndex].Frames[i].Waitframe.ToString();
                frameCtrl.txbFrame.Tag = i;
                frameCtrl.labCount.Text="图 "+(i+1);
                showcontrols.Add(frameCtrl);
            }
            //初始化动作面板
            for (int i = 0; i < showcontrols.Count; i++) {
                panelFrames.Controls.Add(showcontrols[i]);
                // Example: tile i=5 gets column 5%4=1, so Left=160, and Top=5/4*120=120.
                switch (i % 4) {
                    case 0:
                        showcontrols[i].Left = 0;
                        break;
                    case 1:
                        showcontrols[i].Left = 160;
                        break;
                    case 2:
                        showcontrols[i].Left = 320;
                        break;
                    case 3:
                        showcontrols[i].Left = 480;
                        break;
                    case 4:
                        showcontrols[i].Left = 640;
                        break;
                    case 5:
                        showcontrols[i].Left = 800;
                        break;
                    default:
                        showcontrols[i].Left = 0;
                        break;
                }
                showcontrols[i].Top = i / 4 * 120;
                // Example: after tile i=3 (Left 480), (3+1)%4==0 gives X=0 and Y=4/4*120=120, the
                // start of the next row. After i=5, X=160+160=320 and Y=6/4*120=120.
                X = (i+1) % 4 == 0 ? 0 : showcontrols[i].Left + 160; //计算图片上面+按钮应该所在的位置的坐标
                Y = (i+1) / 4 * 120;
                // Removing each handler before adding it keeps it attached at most once per
                // control.
                showcontrols[i].Click -= Item_Click;
                showcontrols[i].txbFrame.Click -= Item_Click;
                showcontrols[i].label1.Click -= Item_Click;
                showcontrols[i].pbShow.Click -= Item_Click;
                showcontrols[i].txbFrame.ValueChanged -= txbFrame_ValueChanged;
                showcontrols[i].Click += Item_Click;
                showcontrols[i].txbFrame.Click += Item_Click;
                showcontrols[i].label1.Click += Item_Click;
                showcontrols[i].pbShow.Click += Item_Click;
                showcontrols[i].txbFrame.ValueChanged += txbFrame_ValueChanged;
                // txbFrame_ValueChanged parses this Name to find which frame's wait count to
                // change.
                showcontrols[i].txbFrame.Name = i.ToString();
                showcontrols[i].DoubleClick -= Item_Double;
                showcontrols[i].txbFrame.DoubleClick -= Item_Double;
                showcontrols[i].label1.DoubleClick -= Item_Double;
                showcontrols[i].pbShow.DoubleClick -= Item_Double;
                showcontrols[i].DoubleClick += Item_Double;
                showcontrols[i].txbFrame.DoubleClick += Item_Double;
                showcontrols[i].label1.DoubleClick += Item_Double;
                showcontrols[i].pbShow.DoubleClick += Item_Double;
                showcontrols[i].MouseHandedCurrentImageEvent += ActionMakerForm_MouseHandedCurrentImageEvent;
            }
            if (showcontrols.Count == 0) {
                X = 0;
                Y = 0;
            }
            pbPlayEdite.Refresh();
            panelFrames.Refresh();
        }

        /// <summary>
        /// A single hover window is created lazily and then reused. It is moved to one pixel right
        /// of the reported mouse position and shown. Item_Click hides it again.
        /// </summary>
        void ActionMakerForm_MouseHandedCurrentImageEvent(object sender, MouseHandEventArgs e) {
            if (_viewWindow == null) {
                _viewWindow = new ImageViewWindow();
                _viewWindow.StartPosition = FormStartPosition.Manual;
            }
            _viewWindow.CurrentViewImage = e.ViewImage;
            _viewWindow.Location = new Point(e.CurrentMousePostion.X + 1, e.CurrentMousePostion.Y);
            _viewWindow.TopLevel = true;
            _viewWindow.Visible = true;
            _viewWindow.Show();
        }

        /// <summary>
        /// The sender's Name holds the frame index set in RefreshShowPanel. The new value is
        /// written into the same frame of both copies.
        /// </summary>
        void txbFrame_ValueChanged(object sender, EventArgs e) {
            oaf.Actions[actionIndex].Frames[Convert.ToInt32(((NumericUpDown)sender).Name)].Waitframe = Convert.ToInt32(((NumericUpDown)sender).Value);
            uploadHelper.Actions[actionIndex].Frames[Convert.ToInt32(((NumericUpDown)sender).Name)].Waitframe = Convert.ToInt32(((NumericUpDown)sender).Value);
        }


        /// <summary>
        /// Clears the highlight on every tile and finds the tile that owns the clicked part:
        /// picture, label, number box or the tile itself. It then sets selectIndex and highlights
        /// that tile with a translucent colour (alpha 90). The move handlers call it directly with
        /// a tile's pbShow to move the selection.
        /// </summary>
        private void Item_Click(object sender, EventArgs e) {
            for (int i = 0; i < showcontrols.Count; i++) {
                showcontrols[i].BackColor = Color.Transparent;
                if (sender is PictureBox) {
                    if (((PictureBox)sender).Equals(showcontrols[i].pbShow)) {
                        selectIndex = i;
                    }
                } else if (sender is Label) {
                    if (((Label)sender).Equals(showcontrols[i].label1)) {
                        selectIndex = i;
                    }
                } else if (sender is NumericUpDown) {
                    if (((NumericUpDown)sender).Equals(showcontrols[i].txbFrame)) {
                        selectIndex = i;
                    }
                } else if (sender is FrameControl) {
                    if (((FrameControl)sender).Equals(showcontrols[i])) {
                        selectIndex = i;
                    }
                }
            }
            // The highlight uses selectIndex as it stands after the loop, so it needs a prior
            // selection whenever no tile matches the sender.
            showcontrols[selectIndex].BackColor = Color.FromArgb(90, 160, 210, 210);
            if (_viewWindow != null)
                _viewWindow.Hide();
        }

        string[] fileNames;    //创建字符串数组，用来存储用户所选文件名

        #region 双击图片进行图片添加

        /// <summary>
        /// A double-click first raises Click on the same part, so selectIndex already names the
        /// tile. The picked image goes to AddFrame at selectIndex with the insert flag set, on both
        /// copies. The file's bitmap replaces showBit at that index, with its path in Tag.
        /// </summary>
        private void Item_Double(object sender, EventArgs e) {

            fileNames = null;
            OpenFileDialog fd = new OpenFileDialog();
            fd.Title = "请选择文件";
            fd.Filter = "图片文件(*.jpg,*.png,*.bmp)|*.jpg;*.png;*.bmp";
            if (Directory.Exists(TempVar.ProjectPath + "\\Graphics\\oafs"))
                fd.InitialDirectory = TempVar.ProjectPath + "\\Graphics\\oafs";
            else if (Directory.Exists(TempVar.ProjectPath + "\\Graphics"))
                fd.InitialDirectory = TempVar.ProjectPath + "\\Graphics";
            if (fd.ShowDialog() == DialogResult.OK && fd.FileName != null) {
                // ProcessImage can return null, and then the else branch encodes the file image
                // unprocessed.
                Bitmap tempBit = ImageClass.ProcessImage((Bitmap)Image.FromFile(fd.FileName));
                           
               
                if (tempBit != null) {
                    // The PNG flag for BitmapToBytes is true when the file name contains ".png" or
                    // ".PNG".
                    oaf.AddFrame(actionIndex, 1, ImageClass.BitmapToBytes(tempBit, fd.FileName.Contains(".png") || fd.FileName.Contains(".PNG") ? true : false), true, selectIndex);//插入图片文件内容
                    uploadHelper.AddFrame(actionIndex, 1, ImageClass.BitmapToBytes(tempBit, fd.FileName.Contains(".png") || fd.FileName.Contains(".PNG") ? true : false), true, selectIndex);//插入图片文件内容
                }
                else {
                    oaf.AddFrame(actionIndex, 1, ImageClass.BitmapToBytes((Bitmap)Image.FromFile(fd.FileName), fd.FileName.Contains(".png") || fd.FileName.Contains(".PNG") ? true : false), true, selectIndex);//插入图片文件内容
                    uploadHelper.AddFrame(actionIndex, 1, ImageClass.BitmapToBytes((Bitmap)Image.FromFile(fd.FileName), fd.FileName.Contains(".png") || fd.FileName.Contains(".PNG") ? true : false), true, selectIndex);//插入图片文件内容
                }
                showBit[selectIndex] = (Bitmap)Image.FromFile(fd.FileName);
 
                showBit[selectIndex].Tag = fd.FileName;//插入图片地址
            }
            // The panel is rebuilt even when the dialog is cancelled.
            RefreshShowPanel();
          
        }
        #endregion

        /// <summary>
        /// Swaps the selected frame with the one before it. Example with selectIndex=2: the frame
        /// at 1 is removed, so the selected frame shifts to 1, and the removed frame is reinserted
        /// at 2. Selection then follows the moved frame to index 1.
        /// </summary>
        private void btnMoveToBefore_Click(object sender, EventArgs e) {
            if (selectIndex != -1 && selectIndex > 0) {
                if (selectIndex - 1 >= oaf.Actions[actionIndex].Frames.Count && selectIndex - 1 < 0)
                    return;
                // The oaf frame is deep-copied before removal, while the helper's frame object is
                // moved as it is. Either way the same content comes back one place later.
                ORGAnimationFormat.Frame temframe = (ORGAnimationFormat.Frame)ProjectClass.DeepCopy(oaf.Actions[actionIndex].Frames[selectIndex - 1]);
                ORGAnimationFormat.Frame helperframe = uploadHelper.Actions[actionIndex].Frames[selectIndex - 1];
                oaf.Actions[actionIndex].Frames.RemoveAt(selectIndex - 1);
                uploadHelper.Actions[actionIndex].Frames.RemoveAt(selectIndex - 1);
                oaf.Actions[actionIndex].Frames.Insert(selectIndex, temframe);
                uploadHelper.Actions[actionIndex].Frames.Insert(selectIndex, helperframe);
                Bitmap bit = showBit[selectIndex - 1];
                showBit.RemoveAt(selectIndex - 1);
                showBit.Insert(selectIndex, bit);
                RefreshShowPanel();
                // Item_Click sets selectIndex to selectIndex-1 here, keeping the highlight on the
                // frame that moved.
                Item_Click(showcontrols[selectIndex - 1].pbShow, null);
            }
        }

        /// <summary>
        /// Swaps the selected frame with the next one. Example with selectIndex=1: the frame at 1
        /// is removed and reinserted at 2, so the old frame 2 ends at 1. The selection follows to
        /// index 2.
        /// </summary>
        private void btnMoveToAfter_Click(object sender, EventArgs e) {
            if (selectIndex != -1 && selectIndex < showcontrols.Count - 1) {
                if (!(selectIndex < oaf.Actions[actionIndex].Frames.Count)) return;
                ORGAnimationFormat.Frame temframe = (ORGAnimationFormat.Frame)ProjectClass.DeepCopy(oaf.Actions[actionIndex].Frames[selectIndex]);
                ORGAnimationFormat.Frame helperframe = uploadHelper.Actions[actionIndex].Frames[selectIndex];
                oaf.Actions[actionIndex].Frames.RemoveAt(selectIndex);
                uploadHelper.Actions[actionIndex].Frames.RemoveAt(selectIndex);
                oaf.Actions[actionIndex].Frames.Insert(selectIndex + 1, temframe);
                uploadHelper.Actions[actionIndex].Frames.Insert(selectIndex + 1, helperframe);
                Bitmap bit = showBit[selectIndex];
                showBit.RemoveAt(selectIndex);
                showBit.Insert(selectIndex + 1, bit);
                RefreshShowPanel();
                Item_Click(showcontrols[selectIndex + 1].pbShow, null);
            }
        }

        /// <summary>
        /// Lets the user pick several images, then loads them through backGroundWork while a
        /// progress dialog blocks the editor.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e) {

            fileNames = null;
            OpenFileDialog fd = new OpenFileDialog();
            fd.Title = "请选择文件";
            fd.Filter = "图片文件(*.jpg,*.png,*.bmp)|*.jpg;*.png;*.bmp";
            fd.Multiselect = true;
            if (Directory.Exists(TempVar.ProjectPath + "\\Graphics\\oafs"))
                fd.InitialDirectory = TempVar.ProjectPath + "\\Graphics\\oafs";
            else if (Directory.Exists(TempVar.ProjectPath + "\\Graphics"))
                fd.InitialDirectory = TempVar.ProjectPath + "\\Graphics";
            if (fd.ShowDialog() == DialogResult.OK && fd.FileName != null) {
                fileNames = fd.FileNames;
                backGroundWork();
            }

        }
        /// <summary>
        /// backgroundWork线程，异步加载本地图片，解决图片加载时的卡顿问题
        /// </summary>
        private void backGroundWork() {
            // A fresh worker and progress form are made on each call. RunWorkerAsync starts before
            // ShowDialog because ShowDialog only returns when CompleteWork closes the form.
            notifyForm = new ProgressBarForm();
            bkWorker = new BackgroundWorker();
            bkWorker.WorkerReportsProgress = true; //设置报告进度
            bkWorker.WorkerSupportsCancellation = true; //设置取消功能
            bkWorker.DoWork += DoWork; //核心工作的处理
            bkWorker.ProgressChanged += ProgessChanged; //进度报告
            bkWorker.RunWorkerCompleted += CompleteWork; //进度完成后处理
            notifyForm.StartPosition = FormStartPosition.CenterParent;
            bkWorker.RunWorkerAsync(); //执行
            notifyForm.ShowDialog();
        }

        /// <summary>
        /// Runs on the worker thread and appends each chosen file as a new last frame (insert flag
        /// false) to both copies and to showBit. Progress goes up 10 per file until it reaches 80,
        /// then jumps to 99. Example with three files: reports 0, 10, 20, 30 and then 99.
        /// </summary>
        private void DoWork(object sender, DoWorkEventArgs e) {
            e.Result = ProcessProgress(bkWorker, e);

            #region Ind处理时间

            if (fileNames == null)
                return;
            for (int i = 0; i < fileNames.Length; i++) {
                Bitmap tempBit = ImageClass.ProcessImage((Bitmap)Image.FromFile(fileNames[i]));
                if (tempBit != null) {
                    oaf.AddFrame(actionIndex, 1, ImageClass.BitmapToBytes(tempBit, fileNames[i].Contains(".png") || fileNames[i].Contains(".PNG") ? true : false), false, 0);
                    uploadHelper.AddFrame(actionIndex, 1, ImageClass.BitmapToBytes(tempBit, fileNames[i].Contains(".png") || fileNames[i].Contains(".PNG") ? true : false), false, 0);
                } else {
                    Bitmap bitmap = (Bitmap)Image.FromFile(fileNames[i]);
                    oaf.AddFrame(actionIndex, 1, ImageClass.BitmapToBytes(bitmap, fileNames[i].Contains(".png") || fileNames[i].Contains(".PNG") ? true : false), false, 0);
                    uploadHelper.AddFrame(actionIndex, 1, ImageClass.BitmapToBytes(bitmap, fileNames[i].Contains(".png") || fileNames[i].Contains(".PNG") ? true : false), false, 0);
                }

                // The file is decoded again for the preview bitmap, with the same fallback to the
                // unprocessed image when ProcessImage returns null.
                currentBitmap = ImageClass.ProcessImage((Bitmap)Image.FromFile(fileNames[i])) ?? (Bitmap)Image.FromFile(fileNames[i]);
                currentBitmap.Tag = fileNames[i];
                showBit.Add(currentBitmap);
                if(nowValue < 80)
                {
                    nowValue = nowValue + 10;
                    e.Result = ProcessProgress(bkWorker, e);
                }
            }
            nowValue = 99;
            GC.Collect();
             e.Result = ProcessProgress(bkWorker, e);
            nowValue = 100;
            #endregion

        }
        /// <summary>
        /// BackgroundWorker raises this on the thread that started the worker, so the progress form
        /// can be updated directly.
        /// </summary>
        private void ProgessChanged(object sender, ProgressChangedEventArgs e) {
            notifyForm.Increase(e.ProgressPercentage);
        }

        /// <summary>
        /// Closing the progress form ends the ShowDialog in backGroundWork. nowValue is reset so
        /// the next load starts from 0, and the tiles are rebuilt with the new frames.
        /// </summary>
        private void CompleteWork(object sender, RunWorkerCompletedEventArgs e) {
            currentBitmap = null;
            notifyForm.Close();
            nowValue = 0;
            RefreshShowPanel();
        }

        /// <summary>
        /// Reports nowValue to the progress form and pauses for 1 ms. It returns -1 once nowValue
        /// is 100, otherwise the value itself.
        /// </summary>
        private int ProcessProgress(object sender, DoWorkEventArgs e) {
            bkWorker.ReportProgress(nowValue);
            System.Threading.Thread.Sleep(1); //进度会比真实程度进行更新，更像真的那样
            if (nowValue == 100)
                return -1;
            return nowValue;
        }

        /// <summary>
        /// Removes the selected frame from both copies and from showBit. After the rebuild the same
        /// index names the next frame, so it is selected. When the last tile was deleted the index
        /// is past the end and selection is cleared. Example: with 3 tiles, deleting index 2 leaves
        /// 2 tiles, and 2 &gt; 1 gives -1.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e) {
            if (selectIndex != -1 && selectIndex <= showcontrols.Count - 1 && selectIndex >= 0) {
                if (!(selectIndex < oaf.Actions[actionIndex].Frames.Count)) return;
                ORGAnimationFormat.Frame temframe = (ORGAnimationFormat.Frame)ProjectClass.DeepCopy(oaf.Actions[actionIndex].Frames[selectIndex]);
                oaf.Actions[actionIndex].Frames.RemoveAt(selectIndex);
                uploadHelper.Actions[actionIndex].Frames.RemoveAt(selectIndex);
                showBit.RemoveAt(selectIndex);
                RefreshShowPanel();
                if (selectIndex != -1 && selectIndex <= showcontrols.Count - 1 && selectIndex >= 0)
                    Item_Click(showcontrols[selectIndex].pbShow, null);
                else
                    selectIndex = -1;
            }
        }

        private void btnOk_Click(object sender, EventArgs e) {
            // An action with no frames cannot be confirmed, so the form stays open with a message.
            if (oaf.Actions[actionIndex].Frames.Count == 0) {
                MessageBox.Show("您插入的动作帧为空！~");
            } else {
                // Only now do the public fields point at the edited copies. Cancel leaves them
                // holding the originals.
                beforeoaf = oaf;//这样才能影响之前的oaf
                beforeUploadHelper = uploadHelper;
                this.Close();
            }
        }

        private void btnCancel_Click(object sender, EventArgs e) {
            this.Close();
        }

        /// <summary>
        /// Keeps the action name in both copies equal to the text box. The helper is checked for
        /// null because it is absent when a constructor without a helper was used.
        /// </summary>
        private void txbName_TextChanged(object sender, EventArgs e) {
            oaf.Actions[actionIndex].Name = txbName.Text.ToString();
            if (uploadHelper != null)
                uploadHelper.Actions[actionIndex].Name = txbName.Text.ToString();
        }

        /// <summary>
        /// Plays the working copy in a modal FramePlayer titled with the current name, with its
        /// save button hidden.
        /// </summary>
        private void btnPlay_Click(object sender, EventArgs e) {
            if (oaf.Actions.Count == 0 || oaf.Actions[actionIndex].Frames.Count == 0) {
                MessageBox.Show("没有任何帧呢~~");
            } else {
                FramePlayer instance = new FramePlayer(oaf, actionIndex, "");
                instance.uploadHelper = uploadHelper;
                instance.Text = txbName.Text;//从编辑窗口显示动画名称
                instance.btnSavee.Visible = false;//不显示保存按钮

                instance.ShowDialog();
            }
        }

        /// <summary>
        /// Starts the slide that timerHide_Tick performs; it shows the preview or hides it
        /// depending on isHide.
        /// </summary>
        private void button1_Click(object sender, EventArgs e) {
            timer1.Start();
        }

        /// <summary>
        /// Draws a 152x116 rounded frame at the "+" slot, shifted by AutoScrollPosition.Y, which is
        /// negative when scrolled down, so the frame stays on its cell. btnActionAdd is rebuilt on
        /// each paint at that shifted point, so the hit test in panelFrames_MouseMove uses the
        /// scrolled position.
        /// </summary>
        private void panelFrames_Paint(object sender, PaintEventArgs e) {
            GraphicsPath path = new GraphicsPath();
           
            
            Rectangle temp=new Rectangle(X,Y+panelFrames.AutoScrollPosition.Y,152,116);
            path = ImageClass.CreateRoundedRectanglePath(temp, 20);
            e.Graphics.DrawPath(new Pen(new SolidBrush(Color.OrangeRed)), path);//画添加关于动作的方框
            btnActionAdd = new ImageButton(imageAdd, X, Y + panelFrames.AutoScrollPosition.Y, true, false);//重新被初始化其X，Y的值
           
            btnActionAdd.drawButton(e.Graphics, 0, 0);
           
        }

        /// <summary>
        /// A click adds images only if the last mouse move left btnAddindex at 1, meaning the
        /// pointer was over the "+" button.
        /// </summary>
        private void panelFrames_MouseClick(object sender, MouseEventArgs e) {
            if (btnAddindex == 1)
                btnAdd_Click(null, null);
        }

        /// <summary>
        /// Marks whether the pointer is over the "+" button and shows a hand cursor while it is.
        /// </summary>
        private void panelFrames_MouseMove(object sender, MouseEventArgs e) {

            if (btnActionAdd.moveIn(e, 1, 0, 0))
            {
                btnAddindex = 1;
                panelFrames.Cursor = Cursors.Hand;
            }
            else
            {
                btnAddindex = 0;
                panelFrames.Cursor = Cursors.Default;
            } 
        }
        //测试鼠标区域是否进入+按钮图片区域
        public bool MoveIn(MouseEventArgs e) {
            return (e.X > X && e.X < X + 152 && e.Y > Y && e.Y < Y + 118);
        }

        /// <summary>
        /// Each 20 ms tick while opening shows the preview, moves the form 10 px left and widens it
        /// 30 px. That puts the right edge 20 px further right on each tick, until the width
        /// reaches 444+740=1184. Closing reverses the steps until the width is 740 or less, then
        /// hides the preview.
        /// </summary>
        private void timerHide_Tick(object sender, EventArgs e) {
            if (isHide) {
                if (this.Width >= pbPlayEdite.Width + 740) {
                    timer1.Stop();
                    isHide = false;
                    button1.Text = "<<关闭";
                } else {
                    pbPlayEdite.Visible = true;
                    Location = new Point(this.Location.X - 10, this.Location.Y);
                    Width += 30;
                }
            } else {
                if (Width <= 740) {
                    timer1.Stop();
                    pbPlayEdite.Visible = false;
                    isHide = true;
                    button1.Text = "预览>>";
                } else {
                    Location = new Point(this.Location.X + 10, this.Location.Y);
                    Width -= 30;
                }
            }
        }
        /// <summary>
        /// 1 while the pointer is over the "+" button, otherwise 0.
        /// </summary>
        int btnAddindex = 0;
        private float zoom = 1;          //缩放系数
        private int d_x = 0;             //画图像时左上角点横坐标
        private int d_y = 0;             //画图像时左上角点纵坐标
        /// <summary>
        /// Scales the current frame to fit the preview box while keeping its aspect, centred along
        /// the other axis. Example: an 888x384 frame gives zoom1=0.5 and zoom2=1, so zoom=0.5,
        /// d_x=0 and d_y=(384-192)/2=96, drawn 444x192.
        /// </summary>
        private void pbPlayEdite_Paint(object sender, PaintEventArgs e) {
            if (showBit == null || showBit.Count == 0 || framepos >= showBit.Count || showBit[framepos] == null)
                return;
            float zoom1 = (float)pbPlayEdite.Width / showBit[framepos].Width;
            float zoom2 = (float)pbPlayEdite.Height / showBit[framepos].Height;
            if (zoom1 < zoom2)
            {
                zoom = zoom1;
                d_x = 0;
                d_y = (pbPlayEdite.Height - (int)(showBit[framepos].Height * zoom)) / 2;
                d_y = d_y < 0 ? 0 : d_y;
            } else {
                zoom = zoom2;
                d_y = 0;
                d_x = (pbPlayEdite.Width - (int)(showBit[framepos].Width * zoom)) / 2;
                d_x = d_x < 0 ? 0 : d_x;
            }

            // An image smaller than the box in both directions is drawn at its own size, centred.
            // Example: 222x192 gives zoom 2 and is drawn at (111,96).
            if (zoom > 1) {
                d_x = (pbPlayEdite.Width - showBit[framepos].Width) / 2;
                d_y = (pbPlayEdite.Height - showBit[framepos].Height) / 2;
                e.Graphics.DrawImage(showBit[framepos], d_x, d_y, showBit[framepos].Width, showBit[framepos].Height);
            } else
                e.Graphics.DrawImage(showBit[framepos], d_x, d_y, showBit[framepos].Width * zoom, showBit[framepos].Height * zoom);

            // The play/stop button is drawn last, over the frame.
            btnActionPlay.drawButton(e.Graphics, 0, 0);
        }

        /// <summary>
        /// Doubles every frame's wait count in both copies. The rebuild then shows the new numbers.
        /// </summary>
        private void btnChangeSpeed_Click(object sender, EventArgs e) {
            for (int i = 0; i < oaf.Actions[actionIndex].Frames.Count; i++) {
                oaf.Actions[actionIndex].Frames[i].Waitframe = oaf.Actions[actionIndex].Frames[i].Waitframe * 2;
                uploadHelper.Actions[actionIndex].Frames[i].Waitframe = uploadHelper.Actions[actionIndex].Frames[i].Waitframe * 2;
            }
            RefreshShowPanel();
        }

        /// <summary>
        /// Halves with integer division, so 3 becomes 1 and 1 becomes 0.
        /// </summary>
        private void btnDeSpeed_Click(object sender, EventArgs e) {
            for (int i = 0; i < oaf.Actions[actionIndex].Frames.Count; i++) {
                oaf.Actions[actionIndex].Frames[i].Waitframe = oaf.Actions[actionIndex].Frames[i].Waitframe / 2;
                uploadHelper.Actions[actionIndex].Frames[i].Waitframe = uploadHelper.Actions[actionIndex].Frames[i].Waitframe / 2;
            }
            RefreshShowPanel();
        }

        /// <summary>
        /// NumDialog returns -1 when no value is chosen. Any other value becomes every frame's wait
        /// count.
        /// </summary>
        private void button2_Click(object sender, EventArgs e) {
            NumDialog dialog = new NumDialog();
            dialog.ShowDialog();
            if (dialog.RETURN != -1) {
                for (int i = 0; i < oaf.Actions[actionIndex].Frames.Count; i++) {
                    oaf.Actions[actionIndex].Frames[i].Waitframe = dialog.RETURN;
                    uploadHelper.Actions[actionIndex].Frames[i].Waitframe = dialog.RETURN;
                }
                RefreshShowPanel();
            }
        }

        /// <summary>
        /// 1 while the pointer is over the preview's play button, otherwise 0.
        /// </summary>
        int btnClickindex = 0;

        /// <summary>
        /// Each move redoes the hit test and repaints, so the button can change its look under the
        /// pointer.
        /// </summary>
        private void pbPlayEdite_MouseMove(object sender, MouseEventArgs e) {
            if (btnActionPlay.moveIn(e, 1, 0, 0)) {
                btnClickindex = 1;
            } else
                btnClickindex = 0;
            pbPlayEdite.Refresh();
        }

        private void pbPlayEdite_MouseLeave(object sender, EventArgs e) {
            btnClickindex = 0;
            pbPlayEdite.Refresh();
        }

        /// <summary>
        /// Only a click while the pointer is over the play button toggles playback.
        /// </summary>
        private void pbPlayEdite_MouseClick(object sender, MouseEventArgs e) {
            if (btnClickindex == 1) {
                ActionPlay_Click();
            }
        }

        /// <summary>
        /// Toggles preview playback. Stopping swaps in the play images and rewinds to frame 0, and
        /// starting swaps in the stop images and resets the tick counter. The button is rebuilt at
        /// Xp,Yp each time so the new images take effect.
        /// </summary>
        private void ActionPlay_Click() {
            Image[] imageApp;
            if (oaf == null)
                return;
            if (timerPlay.Enabled) {
                imageApp =
                        new Image[]
                {
                    Resources.a_play2,
                    Resources.a_play1
                };
                btnActionPlay = new ImageButton(imageApp, Xp, Yp, true, true);
                timerPlay.Stop();
                timerPlay.Enabled = false;
                framepos = 0;
            } else {
                imageApp =
                       new Image[]
                {
                    Resources.a_stop2,
                    Resources.a_stop1
                };
                btnActionPlay = new ImageButton(imageApp, Xp, Yp, true, true);
                timerPlay.Enabled = true;
                nowtime = 0;
                framepos = 0;
                timerPlay.Start();
            }
        }

        /// <summary>
        /// Every 16 ms tick adds one to nowtime, and the preview moves on once nowtime reaches the
        /// current frame's Waitframe. It wraps to 0 past the last frame. Example with waits [2,3]:
        /// frame 0 shows for 2 ticks and frame 1 for 3, then it loops back. A wait of 0 advances on
        /// every tick.
        /// </summary>
        private void timerPlay_Tick(object sender, EventArgs e) {
            nowtime++;
            if (actionIndex >= oaf.Actions.Count || oaf.Actions[actionIndex].Frames.Count == 0)
                return;
            if (!(framepos < oaf.Actions[actionIndex].Frames.Count))
                framepos = 0;
            if (nowtime >= oaf.Actions[actionIndex].Frames[framepos].Waitframe) {

                framepos++;
                nowtime = 0;
            }
            if (!(framepos < oaf.Actions[actionIndex].Frames.Count))
                framepos = 0;

            pbPlayEdite.Refresh();

        }



    }
}
