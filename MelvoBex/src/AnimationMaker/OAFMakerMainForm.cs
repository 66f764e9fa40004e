/*
 * Lets the user turn a set of still images into a looping OAF animation in one of three automatic
 * modes, or hand off to a manual editor. Choosing a mode and pressing a "use" button opens a
 * multi-select file dialog. A BackgroundWorker then loads the images and extracts the region they
 * all share as a background plus each image's differing part, while a modal progress form shows
 * nowValue. On completion, BindDataToPRAF serialises the background, a frame table and the
 * deduplicated part images into one OAF byte stream for a preview player. It also writes a
 * parallel stream without image data into uploadHelper, which keeps the image bytes in separate
 * lists. FilePaths, bitmaps, _bgBitmap, isPng and nowValue are written on the worker thread and
 * read by UI-thread handlers, so nothing may touch them while a build runs.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using DataStructure;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using MelvoBex.Root;
using System.Drawing.Imaging;
using System.Threading;
using System.Media;
using MelvoBex.Properties;
namespace MelvoBex.AnimationMaker
{
    public class OAFMakerMainForm : Form
    {
        /// <summary>
        /// Selected mode: 1 is written under the mode name 眨眼, 2 under 说话, and any other value
        /// under 默认, while 4 opens ManualForm instead; the value is -1 until a mode is chosen.
        /// </summary>
        int typeChoose = -1;
        BackgroundWorker bkWorker;
        /// <summary>
        /// Reused across builds: BindDataToPRAF refills it and CompleteWork hands it to the
        /// FramePlayer.
        /// </summary>
        public OAFSaveAndUploaHelper uploadHelper = new OAFSaveAndUploaHelper();
        /// <summary>
        /// One progress dialog serves every build; MakeOAFAuto shows it modally and CompleteWork
        /// closes it.
        /// </summary>
        ProgressBarForm notifyForm = new ProgressBarForm();
        /// <summary>
        /// Progress percent written on the worker thread and read in ProgessChanged; reset to 0
        /// after each build or error.
        /// </summary>
        int nowValue = 0;
        /// <summary>
        /// Part common to all selected images, computed in DoWork and embedded once as the OAF
        /// background.
        /// </summary>
        Bitmap _bgBitmap = null;
        /// <summary>
        /// After DoWork this holds each file's difference part in file order; it is cleared once
        /// serialised.
        /// </summary>
        List<Bitmap> bitmaps = new List<Bitmap>();
        /// <summary>
        /// Set by the file dialog and null after a cancel; the first entry names the animation.
        /// </summary>
        string[] FilePaths = null;
        /// <summary>
        /// The built animation, replaced on every BindDataToPRAF call and passed to the preview
        /// player.
        /// </summary>
        ORGAnimationFormat oraf = null;
        bool isPng = false;
        string finalName = "";
        Bitmap gifbitmap = null;
        bool current = false;//是否正在播放gif
        int currentFrame = 0;//当前播放的帧

        private IContainer components = null;
        private Panel panel1;
        private Panel panel2;
        private Panel panel3;
        private Panel panel4;
        private Button btnManual;
        private Button btnDefault;
        private Button btnTalk;
        private Button btnShink;
        private Button btnNext;
        private PictureBox pbShow;
        private Button button1;
        private Panel panel5;
        private Button btnNext4;
        private Button btnNext3;
        private Button btnNext2;
        private Button button5;
        private Label label1;
        private Label label5;
        private Label label3;
        private Label label6;
        private Label label8;
        private Label label10;
        private Label label14;
        private Label label13;
        private Label label15;
        private Label label16;
        private Label label17;
        private Label label18;
        private Label label19;
        private PictureBox pictureBox1;
        private Label label4;
        private CheckBox cbZipOaf;

        /// <summary>
        /// Double-clicking a mode picture runs the matching "use" handler directly, and the
        /// compression checkbox starts from the saved user setting rather than its designer value.
        /// </summary>
        public OAFMakerMainForm()
        {
            InitializeComponent();
            current = false;
            button1.Focus();
            cbZipOaf.Checked = TempVar.UserTR.CompressRate;
            btnTalk.MouseDoubleClick += new MouseEventHandler(btnNext_Click);
            btnShink.MouseDoubleClick += new MouseEventHandler(btnNext2_Click);
            btnDefault.MouseDoubleClick += new MouseEventHandler(btnNext3_Click);
            btnManual.MouseDoubleClick += new MouseEventHandler(btnNext4_Click);
        }

        /// <summary>
        /// Forces mode 2 whatever mode was last clicked and saves the checkbox back to the user
        /// setting. The switch then sends modes 1–3 to MakeOAFAuto and mode 4 to ManualForm,
        /// closing this form if the editor ends with isEnd set.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            typeChoose = 2;
            TempVar.UserTR.CompressRate = cbZipOaf.Checked;
            switch (typeChoose)
            {
                case 1:
                case 2:
                case 3:
                    MakeOAFAuto(typeChoose);
                    break;
                case 4:
                    ManualForm mf = new ManualForm();
                    mf.ShowDialog();
                    if (mf.isEnd)
                        this.Close();
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Runs on the worker thread and reports 0 first. It loads every selected file, asks
        /// ImageClass for the part shared by all of them, then rebuilds bitmaps as each file's
        /// differing part against that background.
        /// </summary>
        public void DoWork(object sender, DoWorkEventArgs e)
        {
           
            e.Result = ProcessProgress(bkWorker, e);
            bitmaps = new List<Bitmap>();
            isPng = false;
            // With no paths it stops after the initial report, leaving bitmaps empty.
            if (FilePaths == null) return;
            for (int i = 0; i < FilePaths.Length; i++)//找出最大部分
            {
                bitmaps.Add(new Bitmap(FilePaths[i]));
            }
            _bgBitmap = ImageClass.AnalysisSamePartFormBitmaps(bitmaps);
            // The ProcessImage result replaces the background only when it is non-null; the
            // per-part call below follows the same rule.
            if (ImageClass.ProcessImage(_bgBitmap) != null) _bgBitmap = ImageClass.ProcessImage(_bgBitmap);
            bitmaps.Clear();
            for (int i = 0; i < FilePaths.Length; i++)
            {
                // isPng becomes true if any extension contains "png" in all-lower or all-upper
                // case.
                if (FileClass.getEndFile(FilePaths[i]).Contains("png") || FileClass.getEndFile(FilePaths[i]).Contains("PNG"))
                    isPng = true;
                Bitmap bit = ImageClass.ProcessImage(ImageClass.AnalysisDifferentPartFormBitmaps(_bgBitmap, new Bitmap(FilePaths[i]), null));
                if (bit != null)
                    bitmaps.Add(bit);
                else
                    bitmaps.Add(ImageClass.AnalysisDifferentPartFormBitmaps(_bgBitmap, new Bitmap(FilePaths[i]), null));
                // Progress rises by 10 per file but stops at 80; for example, 3 files reach 30,
                // while 12 files stop climbing after the eighth.
                if (nowValue < 80)
                {
                    nowValue += 10;
                    e.Result = ProcessProgress(bkWorker, e);
                }
            }
            // Only 99 is reported and stored in e.Result; 100 is set afterwards without a report.
            nowValue = 99;
            GC.Collect();
            e.Result = ProcessProgress(bkWorker, e);
            nowValue = 100;

        }
        /// <summary>
        /// BackgroundWorker raises this on the UI thread; it reads the shared nowValue rather than
        /// the event's percentage.
        /// </summary>
        public void ProgessChanged(object sender, ProgressChangedEventArgs e)
        {
            notifyForm.Increase(nowValue);
        }
        /// <summary>
        /// Runs on the UI thread after DoWork. On error it discards the parts, closes the progress
        /// dialog (ending the ShowDialog call in MakeOAFAuto) and shows the message. Otherwise it
        /// serialises the parts under the first file's name and the current typeChoose, then shows
        /// the preview modally; if the player sets isOK, this form closes too.
        /// </summary>
        public void CompleteWork(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                bitmaps.Clear();
                notifyForm.Close();
                nowValue = 0;
                MessageBox.Show(e.Error.Message, "提示");
                return;
            }
            string name = FileClass.getFileNameEx(FilePaths[0]);
            BindDataToPRAF(name, _bgBitmap, bitmaps, isPng: isPng, _mode: this.typeChoose);
            bitmaps.Clear();
            GC.Collect();
            notifyForm.Close();
            nowValue = 0;
            FramePlayer fp = new FramePlayer(oraf, 0, "");
            fp.uploadHelper = uploadHelper;
            fp.Text = name;
            fp.StartPosition = FormStartPosition.CenterParent;
            fp.ShowDialog();
            GC.Collect();
            if (fp.isOK)
                this.Close();
        }

        /// <summary>
        /// Sends nowValue to the worker, which raises ProgessChanged on the UI thread; returns -1
        /// once nowValue is 100, otherwise nowValue itself.
        /// </summary>
        private int ProcessProgress(object sender, DoWorkEventArgs e)
        {
            this.bkWorker.ReportProgress(this.nowValue);
            System.Threading.Thread.Sleep(1);
            if (this.nowValue == 100)
                return -1;
            else
                return this.nowValue;
        }
        /// <summary>
        /// Stops any running preview animation, then lets the user pick images, starting in
        /// Graphics\oafs under the project, else Graphics, when those folders exist.
        /// </summary>
        private void MakeOAFAuto(int _type = 3)
        {
            ImageAnimator.StopAnimate(gifbitmap, OnFrameChanged);
            current = false;
            OpenFileDialog OFG = new OpenFileDialog();
            OFG.Title = "请选择文件";
            OFG.Filter = "图片文件(*.jpg,*.png,*.bmp)|*.jpg;*.png;*.bmp";
            OFG.Multiselect = true;
            if (Directory.Exists(TempVar.ProjectPath + @"\Graphics\oafs"))
                OFG.InitialDirectory = TempVar.ProjectPath + @"\Graphics\oafs";
            else if (Directory.Exists(TempVar.ProjectPath + @"\Graphics"))
                OFG.InitialDirectory = TempVar.ProjectPath + @"\Graphics";
            // Cleared so a cancelled dialog leaves no paths from an earlier build.
            FilePaths = null;
            if (OFG.ShowDialog() == DialogResult.OK)
            {
                FilePaths = OFG.FileNames;
                // An animation needs at least two frames, so a single file is refused with a
                // message.
                if (FilePaths.Length == 1)
                {
                    MessageBox.Show("您只选择了一张图片橙娘没办法把它弄动啦(╯>□<)╯︵┻━┻", "提示");
                    return;
                }
                else
                {
                    bkWorker = new System.ComponentModel.BackgroundWorker();
                    bkWorker.WorkerReportsProgress = true;
                    bkWorker.WorkerSupportsCancellation = true;
                    bkWorker.DoWork += new DoWorkEventHandler(DoWork);
                    bkWorker.ProgressChanged += new ProgressChangedEventHandler(ProgessChanged);
                    bkWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(CompleteWork);
                    notifyForm.StartPosition = FormStartPosition.CenterParent;
                    // The worker must start before ShowDialog, which blocks here until
                    // CompleteWork closes the dialog.
                    bkWorker.RunWorkerAsync();
                    notifyForm.ShowDialog();
                }

            }
        }
        /// <summary>
        /// Builds two streams in step. The bytes list is the full OAF: "OAIF00", int 1, "Author",
        /// author, name, length-prefixed background PNG, mode count 1, one mode (name, frame count,
        /// then a repeat and image index per frame), then the image count and each length-prefixed
        /// PNG. The upload list carries the same fields minus the background and image bytes,
        /// ending at the image count; those PNGs go to BGImageData and ImageByteData.
        /// </summary>
        public void BindDataToPRAF(string _name, Bitmap _bg, List<Bitmap> parts, bool isPng = false, int _mode = 0, string _author = "蓝星工坊")
        {
            List<byte> bytes = new List<byte>();
            lock (bytes)
            {
                bytes.AddRange(System.Text.Encoding.Default.GetBytes("OAIF00"));
                // The helper is created once per form, so oafFileByteList and ImageByteData are
                // reset here before each build.
                uploadHelper.oafFileByteList.Clear();
                uploadHelper.ImageByteData = null;
                uploadHelper.oafFileByteList.AddRange(System.Text.Encoding.Default.GetBytes("OAIF00"));
                WriteData.writeInt(bytes, 1);//重复类型
                WriteData.writeInt(uploadHelper.oafFileByteList, 1);
                WriteData.writeString(bytes, "Author");
                WriteData.writeString(uploadHelper.oafFileByteList, "Author");
                WriteData.writeString(bytes, _author);
                WriteData.writeString(uploadHelper.oafFileByteList, _author);
                WriteData.writeString(bytes, _name);
                WriteData.writeString(uploadHelper.oafFileByteList, _name);
                using (MemoryStream ms = new MemoryStream())
                {
                    // The background is always stored as PNG with a length prefix, ahead of the
                    // mode section.
                    _bg.Save(ms, ImageFormat.Png);
                    byte[] _bgdata = ms.ToArray();
                    WriteData.writeInt(bytes, _bgdata.Length);
                    bytes.AddRange(_bgdata);
                    uploadHelper.ValidateFileContains(_bgdata);
                    uploadHelper.BGImageData = _bgdata;
                }
                WriteData.writeInt(bytes, 1);//模式数量
                WriteData.writeInt(uploadHelper.oafFileByteList, 1);//模式数量
                List<byte[]> ImageByte = new List<byte[]>();
                List<byte> PartListbyte = new List<byte>();
                Hashtable ht = new Hashtable();
                // Each part is re-encoded as PNG and looked up among earlier ones; -1 means no
                // stored copy. ht maps frame index to stored image index, so parts A, B, A give
                // ImageByte [A, B] and ht {0→0, 1→1, 2→0}.
                for (int i = 0; i < parts.Count; i++)
                {
                    parts[i] = ImageClass.ChangeBitmapQuality(parts[i], 0, 100);
                    using (MemoryStream ms = new MemoryStream())
                    {

                        parts[i].Save(ms, ImageFormat.Png);//转换为png方式，保证透明度
                        byte[] _patdata = ms.ToArray();
                        int chongfuindex = AlgorithmClass.FindBytesIndexInByteList(ImageByte, _patdata);
                        if (chongfuindex == -1)
                        {
                            ImageByte.Add(_patdata);
                            ht.Add(i, ImageByte.Count - 1);
                        }
                        else
                            ht.Add(i, chongfuindex);
                        ms.Flush();
                    }
                }
                // The image table is built now but appended to the full stream only after the mode
                // section.
                WriteData.writeInt(PartListbyte, ImageByte.Count);
                for (int i = 0; i < ImageByte.Count; i++)
                {
                    WriteData.writeInt(PartListbyte, ImageByte[i].Length);
                    PartListbyte.AddRange(ImageByte[i]);
                }
                // diedai is the repeat count written before each frame's image index; each mode
                // sets its own value.
                int diedai = 5;
                string modename = "默认";
                switch (_mode)
                {
#region 3
                    // Same table as the default branch: every part in order, 15 repeats each.
                    case 3:
                        diedai = 15;
                        WriteData.writeString(bytes, modename);//模式名称
                        WriteData.writeString(uploadHelper.oafFileByteList, modename);//模式名称
                        WriteData.writeInt(bytes, ht.Count);//帧数量
                        WriteData.writeInt(uploadHelper.oafFileByteList, ht.Count);//帧数量

                        for (int i = 0; i < parts.Count; i++)
                        {
                            WriteData.writeInt(bytes, diedai);//重复
                            WriteData.writeInt(uploadHelper.oafFileByteList, diedai);//重复
                            WriteData.writeInt(bytes, Convert.ToInt32(ht[i]));
                            WriteData.writeInt(uploadHelper.oafFileByteList, Convert.ToInt32(ht[i]));
                        }
                        break;
#endregion
#region 1
                    // Each part gets 9 repeats, then an extra frame shows ht[0] for 20, hence
                    // ht.Count + 1 frames; 3 parts give indices 0,1,2,0 with repeats 9,9,9,20.
                    case 2:
                        diedai = 9;
                        modename = "说话";
                        WriteData.writeString(bytes, modename);//模式名称
                        WriteData.writeString(uploadHelper.oafFileByteList, modename);//模式名称
                        WriteData.writeInt(bytes, ht.Count + 1);//帧数量
                        WriteData.writeInt(uploadHelper.oafFileByteList, ht.Count + 1);//帧数量

                        for (int i = 0; i < ht.Count; i++)
                        {
                            WriteData.writeInt(bytes, diedai);//重复
                            WriteData.writeInt(uploadHelper.oafFileByteList, diedai);//重复
                            WriteData.writeInt(bytes, Convert.ToInt32(ht[i]));
                            WriteData.writeInt(uploadHelper.oafFileByteList, Convert.ToInt32(ht[i]));
                        }
                        WriteData.writeInt(bytes, 20);//重复//缓冲帧
                        WriteData.writeInt(uploadHelper.oafFileByteList, 20);//缓冲帧
                        WriteData.writeInt(bytes, Convert.ToInt32(ht[0]));
                        WriteData.writeInt(uploadHelper.oafFileByteList, Convert.ToInt32(ht[0]));
                        break;
#endregion
#region 2
                    // Extends ht to 3n frames for n parts: a forward pass, a second forward pass,
                    // a backward pass without the last part, then the last part again. For parts a
                    // b c d, the frames are a b c d a b c d c b a d.
                    case 1:
                        diedai = 2;
                        modename = "眨眼";

                        for (int i = 0; i < parts.Count; i++)
                        {
                            ht.Add(parts.Count + i, ht[i]);
                        }

                        for (int i = 0; i < parts.Count; i++)
                        {
                            if (i == 0)
                                continue;
                            // i = 1 adds key 2n with the image of part n-2; i = n-1 adds key 3n-2
                            // with the image of part 0.
                            ht.Add(parts.Count * 2 + i - 1, ht[parts.Count - i - 1]);
                        }

                        // ht.Count is 3n-1 here, so the new key is the final frame index.
                        ht.Add(ht.Count, ht[parts.Count - 1]);
                        WriteData.writeString(bytes, modename);//模式名称
                        WriteData.writeString(uploadHelper.oafFileByteList, modename);//模式名称
                        WriteData.writeInt(bytes, ht.Count);//帧数量
                        WriteData.writeInt(uploadHelper.oafFileByteList, ht.Count);//帧数量

                        for (int i = 0; i < ht.Count; i++)
                        {
                            // Repeats: 20 on the end of the first pass (n-1), 200 on the ends of
                            // the second pass (2n-1) and the whole table (3n-1), 2 elsewhere; with
                            // n = 4, index 3 gets 20 and indices 7 and 11 get 200.
                            if (i == parts.Count - 1)
                            {
                                WriteData.writeInt(bytes, 20);
                                WriteData.writeInt(uploadHelper.oafFileByteList, 20);
                                WriteData.writeInt(bytes, Convert.ToInt32(ht[i]));
                                WriteData.writeInt(uploadHelper.oafFileByteList, Convert.ToInt32(ht[i]));
                            }
                            else if (i == parts.Count * 2 - 1 || i == parts.Count * 3 - 1)
                            {
                                WriteData.writeInt(bytes, 200);//重复
                                WriteData.writeInt(uploadHelper.oafFileByteList, 200);//重复
                                WriteData.writeInt(bytes, Convert.ToInt32(ht[i]));
                                WriteData.writeInt(uploadHelper.oafFileByteList, Convert.ToInt32(ht[i]));
                            }
                            else
                            {
                                WriteData.writeInt(bytes, diedai);//重复
                                WriteData.writeInt(uploadHelper.oafFileByteList, diedai);//重复
                                WriteData.writeInt(bytes, Convert.ToInt32(ht[i]));
                                WriteData.writeInt(uploadHelper.oafFileByteList, Convert.ToInt32(ht[i]));
                            }
                        }
                        break;
#endregion
#region 0
                    // Mode 0 or any unrecognised mode: 15 repeats for each part in order.
                    default:
                        diedai = 15;
                        WriteData.writeString(bytes, modename);//模式名称
                        WriteData.writeString(uploadHelper.oafFileByteList, modename);//模式名称
                        WriteData.writeInt(bytes, ht.Count);//帧数量
                        WriteData.writeInt(uploadHelper.oafFileByteList, ht.Count);//帧数量

                        for (int i = 0; i < parts.Count; i++)
                        {
                            WriteData.writeInt(bytes, diedai);//重复
                            WriteData.writeInt(uploadHelper.oafFileByteList, diedai);//重复
                            WriteData.writeInt(bytes, Convert.ToInt32(ht[i]));
                            WriteData.writeInt(uploadHelper.oafFileByteList, Convert.ToInt32(ht[i]));
                        }
                        break;
#endregion
                }
                bytes.AddRange(PartListbyte);
                // The upload stream ends with just the count; the images are added to
                // ImageByteData in the same order, so frame-table indices are positions in that
                // list.
                WriteData.writeInt(uploadHelper.oafFileByteList, ImageByte.Count);//重复
                for (int i = 0; i < ImageByte.Count; i++)
                {
                    uploadHelper.ValidateFileContains(ImageByte[i]);
                    if (uploadHelper.ImageByteData == null)
                    {
                        // Created on first use after the reset above, then appended to.
                        uploadHelper.ImageByteData = new List<byte[]>();
                    }
                    uploadHelper.ImageByteData.Add(ImageByte[i]);
                }
                // The preview parses the full stream, while the upload helper is initialised from
                // the reduced one.
                oraf = new ORGAnimationFormat(WriteData.listToByte(bytes));
                uploadHelper.InitOAFData(WriteData.listToByte(uploadHelper.oafFileByteList));
            }
        }
        /// <summary>
        /// Picking a mode only records typeChoose and reveals btnNext; the build starts from a
        /// "use" button or a double-click.
        /// </summary>
        private void btnShink_Click(object sender, EventArgs e)
        {
            current = false;
            typeChoose = 1;
            btnNext.Enabled = true;
            btnNext.Visible = true;
        }

        private void btnTalk_Click(object sender, EventArgs e)
        {
            current = false;
            typeChoose = 2;
            btnNext.Enabled = true;
            btnNext.Visible = true;
        }

        private void btnDefault_Click(object sender, EventArgs e)
        {
            current = false;
            typeChoose = 3;
            btnNext.Enabled = true;
            btnNext.Visible = true;
        }

        private void btnManual_Click(object sender, EventArgs e)
        {
            current = false;
            current = false;
            typeChoose = 4;
            btnNext.Enabled = true;
            btnNext.Visible = true;
        }
        /// <summary>
        /// Starts ImageAnimator on gifbitmap only when current is false, so OnFrameChanged is not
        /// subscribed twice; mode clicks and MakeOAFAuto reset the flag.
        /// </summary>
        public void PlayImage()
        {
            currentFrame = 0;
            #region 播放模式
            if (!current)
            {
                ImageAnimator.Animate(gifbitmap, OnFrameChanged);
                current = true;
            }
            #endregion
        }
        /// <summary>
        /// ImageAnimator calls this as frames advance; it repaints pbShow and counts currentFrame
        /// up to the frame count of the first frame dimension, swallowing any exception.
        /// </summary>
        private void OnFrameChanged(object o, EventArgs e)
        {
            pbShow.Invalidate();
            try
            {
                lock (this.gifbitmap)//gif播放控制
                {
                    if (currentFrame < this.gifbitmap.GetFrameCount(new FrameDimension(gifbitmap.FrameDimensionsList[0])))
                    {
                        currentFrame++;
                    }
                }
            }
            catch { ;}
        }

        private void pbShow_Paint(object sender, PaintEventArgs e)
        {
            
        }
        #region 控件

        /// <summary>
        /// Saves the checkbox to the user setting before closing.
        /// </summary>
        private void button5_Click(object sender, EventArgs e)
        {
            TempVar.UserTR.CompressRate = cbZipOaf.Checked;
           
            this.Close();
        }
        /// <summary>
        /// Builds in mode 1 through the same path as btnNext_Click.
        /// </summary>
        private void btnNext2_Click(object sender, EventArgs e)
        {
            typeChoose = 1;
            TempVar.UserTR.CompressRate = cbZipOaf.Checked;
            switch (typeChoose)
            {
                case 1:
                case 2:
                case 3:
                    MakeOAFAuto(typeChoose);
                    break;
                case 4:
                    ManualForm mf = new ManualForm();
                    mf.ShowDialog();
                    if (mf.isEnd)
                        this.Close();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Builds in mode 3 through the same path as btnNext_Click.
        /// </summary>
        private void btnNext3_Click(object sender, EventArgs e)
        {
            typeChoose = 3;
            TempVar.UserTR.CompressRate = cbZipOaf.Checked;
            switch (typeChoose)
            {
                case 1:
                case 2:
                case 3:
                    MakeOAFAuto(typeChoose);
                    break;
                case 4:
                    ManualForm mf = new ManualForm();
                    mf.ShowDialog();
                    if (mf.isEnd)
                        this.Close();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Mode 4 opens ManualForm with its name box prefilled by projectName.
        /// </summary>
        private void btnNext4_Click(object sender, EventArgs e)
        {
            typeChoose = 4;
            TempVar.UserTR.CompressRate = cbZipOaf.Checked;
            switch (typeChoose)
            {
                case 1:
                case 2:
                case 3:
                    MakeOAFAuto(typeChoose);
                    break;
                case 4:
                    ManualForm mf = new ManualForm();
                    mf.txbName.Text = projectName();
                    mf.ShowDialog();
                    if (mf.isEnd)
                        this.Close();
                    break;
                default:
                    break;
            }
        }
        #endregion
        /// <summary>
        /// Returns 动态立绘n for the smallest n from 1 with no matching .oaf in the project's
        /// Graphics\Oafs folder; if 1 and 2 exist, it returns 动态立绘3.
        /// </summary>
        public string projectName()//获得最优文件名，如动态立绘1
        {
            int n = 1;
            string name = TempVar.ProjectPath + @"\Graphics\Oafs";
            string Save;
            Save = name + @"\动态立绘" + n + ".oaf";
            while (true)
            {
                if (!File.Exists(name + @"\动态立绘" + n + ".oaf"))
                {
                    return "动态立绘" + n;
                }
                n++;
            }
        }

        private void label1_Click(object sender, EventArgs e)
        {
            WebClass.JumpTo6RWeb(66, this.Handle, "");
        }

        private void pictureBox1_Click(object sender, EventArgs e)
        {
            WebClass.JumpTo6RWeb(68, this.Handle, "");
        }

        /// <summary>
        /// Disposes the designer component container when disposing, then the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: panel4 holds all the mode controls, and panel1–3 are empty fill-docked
        /// panels. button1 is a 1×1 button placed below the 561-pixel client area and receives
        /// focus in the constructor. cbZipOaf starts checked here, but the constructor replaces
        /// that with the saved setting.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(OAFMakerMainForm));
            this.panel1 = new Panel();
            this.panel2 = new Panel();
            this.panel3 = new Panel();
            this.panel4 = new Panel();
            this.label4 = new Label();
            this.label15 = new Label();
            this.label16 = new Label();
            this.label17 = new Label();
            this.label14 = new Label();
            this.label13 = new Label();
            this.label8 = new Label();
            this.label10 = new Label();
            this.label6 = new Label();
            this.label5 = new Label();
            this.label3 = new Label();
            this.btnNext4 = new Button();
            this.btnNext3 = new Button();
            this.btnNext2 = new Button();
            this.btnNext = new Button();
            this.panel5 = new Panel();
            this.pictureBox1 = new PictureBox();
            this.label18 = new Label();
            this.button5 = new Button();
            this.label19 = new Label();
            this.label1 = new Label();
            this.btnManual = new Button();
            this.btnDefault = new Button();
            this.btnTalk = new Button();
            this.btnShink = new Button();
            this.button1 = new Button();
            this.pbShow = new PictureBox();
            this.cbZipOaf = new CheckBox();
            this.panel4.SuspendLayout();
            this.panel5.SuspendLayout();
            ((ISupportInitialize)this.pictureBox1).BeginInit();
            ((ISupportInitialize)this.pbShow).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(884, 561);
            this.panel1.TabIndex = 0;
            // 
            // panel2
            // 
            this.panel2.Dock = DockStyle.Fill;
            this.panel2.Location = new Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(884, 561);
            this.panel2.TabIndex = 1;
            // 
            // panel3
            // 
            this.panel3.Dock = DockStyle.Fill;
            this.panel3.Location = new Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(884, 561);
            this.panel3.TabIndex = 2;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.label4);
            this.panel4.Controls.Add(this.label15);
            this.panel4.Controls.Add(this.label16);
            this.panel4.Controls.Add(this.label17);
            this.panel4.Controls.Add(this.label14);
            this.panel4.Controls.Add(this.label13);
            this.panel4.Controls.Add(this.label8);
            this.panel4.Controls.Add(this.label10);
            this.panel4.Controls.Add(this.label6);
            this.panel4.Controls.Add(this.label5);
            this.panel4.Controls.Add(this.label3);
            this.panel4.Controls.Add(this.btnNext4);
            this.panel4.Controls.Add(this.btnNext3);
            this.panel4.Controls.Add(this.btnNext2);
            this.panel4.Controls.Add(this.btnNext);
            this.panel4.Controls.Add(this.panel5);
            this.panel4.Controls.Add(this.btnManual);
            this.panel4.Controls.Add(this.btnDefault);
            this.panel4.Controls.Add(this.btnTalk);
            this.panel4.Controls.Add(this.btnShink);
            this.panel4.Controls.Add(this.button1);
            this.panel4.Controls.Add(this.pbShow);
            this.panel4.Dock = DockStyle.Fill;
            this.panel4.Location = new Point(0, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new Size(884, 561);
            this.panel4.TabIndex = 3;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(238, 375);
            this.label4.Name = "label4";
            this.label4.Size = new Size(215, 12);
            this.label4.TabIndex = 26;
            this.label4.Text = "· 分别为：微闭、闭眼、微睁、睁眼。";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new Point(648, 375);
            this.label15.Name = "label15";
            this.label15.Size = new Size(203, 12);
            this.label15.TabIndex = 25;
            this.label15.Text = "· 适合对图片有一定掌控力的作者。";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new Point(648, 351);
            this.label16.Name = "label16";
            this.label16.Size = new Size(155, 12);
            this.label16.TabIndex = 24;
            this.label16.Text = "· 以逐帧的形式调整图片，";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new Point(648, 327);
            this.label17.Name = "label17";
            this.label17.Size = new Size(131, 12);
            this.label17.TabIndex = 23;
            this.label17.Text = "· 完全手动进行调整。";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new Point(443, 351);
            this.label14.Name = "label14";
            this.label14.Size = new Size(173, 12);
            this.label14.TabIndex = 22;
            this.label14.Text = "· 会以5帧的间隔播放至最后。";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new Point(443, 327);
            this.label13.Name = "label13";
            this.label13.Size = new Size(95, 12);
            this.label13.TabIndex = 20;
            this.label13.Text = "· 默认的样式。";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new Point(238, 351);
            this.label8.Name = "label8";
            this.label8.Size = new Size(161, 12);
            this.label8.TabIndex = 17;
            this.label8.Text = "· 最好选择4张图效果最佳，";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new Point(238, 327);
            this.label10.Name = "label10";
            this.label10.Size = new Size(143, 12);
            this.label10.TabIndex = 15;
            this.label10.Text = "· 适合人物眨眼的样式。";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new Point(35, 375);
            this.label6.Name = "label6";
            this.label6.Size = new Size(119, 12);
            this.label6.TabIndex = 14;
            this.label6.Text = "· 并停止在第一帧。";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new Point(35, 351);
            this.label5.Name = "label5";
            this.label5.Size = new Size(173, 12);
            this.label5.TabIndex = 13;
            this.label5.Text = "· 会以3帧的间隔播放至最后，";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(35, 327);
            this.label3.Name = "label3";
            this.label3.Size = new Size(143, 12);
            this.label3.TabIndex = 11;
            this.label3.Text = "· 适合人物说话的样式。";
            // 
            // btnNext4
            // 
            this.btnNext4.Location = new Point(650, 279);
            this.btnNext4.Name = "btnNext4";
            this.btnNext4.Size = new Size(199, 37);
            this.btnNext4.TabIndex = 10;
            this.btnNext4.Text = "使用";
            this.btnNext4.UseVisualStyleBackColor = true;
            this.btnNext4.Click += new EventHandler(this.btnNext4_Click);
            // 
            // btnNext3
            // 
            this.btnNext3.Location = new Point(445, 279);
            this.btnNext3.Name = "btnNext3";
            this.btnNext3.Size = new Size(199, 37);
            this.btnNext3.TabIndex = 9;
            this.btnNext3.Text = "使用";
            this.btnNext3.UseVisualStyleBackColor = true;
            this.btnNext3.Click += new EventHandler(this.btnNext3_Click);
            // 
            // btnNext2
            // 
            this.btnNext2.Location = new Point(240, 279);
            this.btnNext2.Name = "btnNext2";
            this.btnNext2.Size = new Size(199, 37);
            this.btnNext2.TabIndex = 8;
            this.btnNext2.Text = "使用";
            this.btnNext2.UseVisualStyleBackColor = true;
            this.btnNext2.Click += new EventHandler(this.btnNext2_Click);
            // 
            // btnNext
            // 
            this.btnNext.Location = new Point(35, 279);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new Size(199, 37);
            this.btnNext.TabIndex = 6;
            this.btnNext.Text = "使用";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new EventHandler(this.btnNext_Click);
            // 
            // panel5
            // 
            this.panel5.BackColor = Color.White;
            this.panel5.BorderStyle = BorderStyle.FixedSingle;
            this.panel5.Controls.Add(this.cbZipOaf);
            this.panel5.Controls.Add(this.pictureBox1);
            this.panel5.Controls.Add(this.label18);
            this.panel5.Controls.Add(this.button5);
            this.panel5.Controls.Add(this.label19);
            this.panel5.Controls.Add(this.label1);
            this.panel5.Location = new Point(-13, 456);
            this.panel5.Name = "panel5";
            this.panel5.Size = new Size(922, 119);
            this.panel5.TabIndex = 7;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Cursor = Cursors.Hand;
            this.pictureBox1.Image = Resources.oafshow5;
            this.pictureBox1.Location = new Point(16, 2);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(112, 112);
            this.pictureBox1.TabIndex = 28;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new EventHandler(this.pictureBox1_Click);
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new Point(134, 39);
            this.label18.Name = "label18";
            this.label18.Size = new Size(263, 12);
            this.label18.TabIndex = 27;
            this.label18.Text = "· 基本原理和逐帧动画接近，但可以进行扩展。";
            // 
            // button5
            // 
            this.button5.Location = new Point(809, 69);
            this.button5.Name = "button5";
            this.button5.Size = new Size(75, 23);
            this.button5.TabIndex = 2;
            this.button5.Text = "关闭";
            this.button5.UseVisualStyleBackColor = true;
            this.button5.Click += new EventHandler(this.button5_Click);
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new Point(134, 15);
            this.label19.Name = "label19";
            this.label19.Size = new Size(137, 12);
            this.label19.TabIndex = 26;
            this.label19.Text = "· OAF为蓝星动画格式。";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Cursor = Cursors.Hand;
            this.label1.Font = new Font("宋体", 9F, FontStyle.Underline, GraphicsUnit.Point, ((byte)(134)));
            this.label1.ForeColor = Color.Blue;
            this.label1.Location = new Point(732, 74);
            this.label1.Name = "label1";
            this.label1.Size = new Size(53, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "查看教学";
            this.label1.Click += new EventHandler(this.label1_Click);
            // 
            // btnManual
            // 
            this.btnManual.BackgroundImage = Resources.oafshow4;
            this.btnManual.Location = new Point(650, 25);
            this.btnManual.Name = "btnManual";
            this.btnManual.Size = new Size(199, 248);
            this.btnManual.TabIndex = 5;
            this.btnManual.UseVisualStyleBackColor = true;
            this.btnManual.Click += new EventHandler(this.btnManual_Click);
            // 
            // btnDefault
            // 
            this.btnDefault.BackgroundImage = Resources.oafshow3;
            this.btnDefault.Image = Resources.oafshow3;
            this.btnDefault.Location = new Point(445, 25);
            this.btnDefault.Name = "btnDefault";
            this.btnDefault.Size = new Size(199, 248);
            this.btnDefault.TabIndex = 4;
            this.btnDefault.UseVisualStyleBackColor = true;
            this.btnDefault.Click += new EventHandler(this.btnDefault_Click);
            // 
            // btnTalk
            // 
            this.btnTalk.BackgroundImage = Resources.oafshow2;
            this.btnTalk.BackgroundImageLayout = ImageLayout.None;
            this.btnTalk.Location = new Point(35, 25);
            this.btnTalk.Name = "btnTalk";
            this.btnTalk.Size = new Size(199, 248);
            this.btnTalk.TabIndex = 2;
            this.btnTalk.UseVisualStyleBackColor = true;
            this.btnTalk.Click += new EventHandler(this.btnTalk_Click);
            // 
            // btnShink
            // 
            this.btnShink.BackgroundImage = Resources.oafshow1;
            this.btnShink.Location = new Point(240, 25);
            this.btnShink.Name = "btnShink";
            this.btnShink.Size = new Size(199, 248);
            this.btnShink.TabIndex = 3;
            this.btnShink.UseVisualStyleBackColor = true;
            this.btnShink.Click += new EventHandler(this.btnShink_Click);
            // 
            // button1
            // 
            this.button1.Location = new Point(183, 999);
            this.button1.Name = "button1";
            this.button1.Size = new Size(1, 1);
            this.button1.TabIndex = 0;
            this.button1.Text = "精灵";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // pbShow
            // 
            this.pbShow.Location = new Point(362, 25);
            this.pbShow.Name = "pbShow";
            this.pbShow.Size = new Size(456, 536);
            this.pbShow.TabIndex = 5;
            this.pbShow.TabStop = false;
            this.pbShow.Paint += new PaintEventHandler(this.pbShow_Paint);
            // 
            // cbZipOaf
            // 
            this.cbZipOaf.AutoSize = true;
            this.cbZipOaf.Checked = true;
            this.cbZipOaf.CheckState = CheckState.Checked;
            this.cbZipOaf.Location = new Point(618, 73);
            this.cbZipOaf.Name = "cbZipOaf";
            this.cbZipOaf.Size = new Size(96, 16);
            this.cbZipOaf.TabIndex = 29;
            this.cbZipOaf.Text = "动态图片压缩";
            this.cbZipOaf.UseVisualStyleBackColor = true;
            // 
            // OAFMakerMainForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(884, 561);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OAFMakerMainForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "动态图片编辑器";
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            ((ISupportInitialize)this.pictureBox1).EndInit();
            ((ISupportInitialize)this.pbShow).EndInit();
            this.ResumeLayout(false);
        }
    }
}
