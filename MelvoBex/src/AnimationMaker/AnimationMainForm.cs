/*
 * A three-page wizard that turns a GIF, an existing OAF animation or several still images into a
 * list of frames, applies a timing mode, lets each frame's wait be edited, and saves the result as
 * an OAF file. The shared state is frames. The page-one loaders replace it, changeStep2_3 reshapes
 * it for the chosen mode, and bindControlsToPanelFrame mirrors it as controls whose edits write
 * back into it. btnSave_Click then serializes it and closes the form. Each page is a panel brought
 * to the front by the step change methods, which also color the numbered step buttons.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Windows.Forms;

using MelvoBex.Root;
using MelvoBex.Properties;

using DataStructure;

namespace MelvoBex.AnimationMaker {
    public class AnimationMainForm : Form {
        public enum Status { Files, Gif, Oaf }
        /// <summary>
        /// Decoded GIF frames, set only by btnFIlechoose_Click. frames keeps PNG copies of them,
        /// and the close handler drops this reference.
        /// </summary>
        private Bitmap[] bitmapsFromFile;
        private int status = 0;
        /// <summary>
        /// The working animation in play order, one entry per displayed frame. Each page-one loader
        /// replaces it. changeStep2_3 and btnAdd_Click grow it, and btnSave_Click reads it. It
        /// stays null in the default constructor until a file is loaded.
        /// </summary>
        private List<makeFrame> frames;

        /// <summary>
        /// Starts the wizard with step button 1 highlighted in orange and no frames loaded.
        /// </summary>
        public AnimationMainForm ()
        {
            InitializeComponent();
            Icon = Resources.TOOL_ICO;
            button1.ForeColor = Color.White;
            button1.BackColor = Color.Orange;
        }

        /// <summary>
        /// Opens an existing animation directly on page three. step and mode are set to 3, so no
        /// automatic rhythm is applied and the frames keep the waits stored in the OAF. The OAF
        /// must yield at least one frame, because bindControlsToPanelFrame previews the first one.
        /// </summary>
        public AnimationMainForm (ORGAnimationFormat _oaf )
        {
            InitializeComponent();
            Icon = Resources.TOOL_ICO;
            ORGAnimationFormat source = _oaf;
            frames = framesOf(source);
            step = 3;
            mode = 3;
            button1.ForeColor = Color.Black;
            button1.BackColor = Color.White;
            button2.ForeColor = Color.Black;
            button2.BackColor = Color.White;
            button3.ForeColor = Color.White;
            button3.BackColor = Color.Orange;
            bindControlsToPanelFrame();
            panelThird.BringToFront();
        }

        /// <summary>
        /// Every frame of every action, in order, as its picture's bytes with its wait.
        /// </summary>
        private static List<makeFrame> framesOf(ORGAnimationFormat source)
        {
            List<makeFrame> list = new List<makeFrame>();
            // Action boundaries are not kept. Frames from all actions are joined into one list,
            // each frame's Dataindex picks its bytes from ImageByteData, and its Waitframe becomes
            // WaitFrame.
            foreach (ORGAnimationFormat.Action action in source.Actions)
                foreach (ORGAnimationFormat.Frame frame in action.Frames)
                    list.Add(new makeFrame(source.ImageByteData[frame.Dataindex], frame.Waitframe));
            return list;
        }

        #region Step控件响应
        private void button1_Click(object sender, EventArgs e) {
        }
        private void button2_Click(object sender, EventArgs e) {
        }
        private void button3_Click(object sender, EventArgs e) {

        }
        #endregion

        #region 打开文件控件，cboReplay用于辨别是否在第三页重选文件
        /// <summary>
        /// Loads one animation file and moves to page two. The type is chosen by whether the file
        /// name contains ".oaf", which is checked first, or ".gif" anywhere in the name. For
        /// example, a name such as a.oaf.gif is loaded as OAF.
        /// </summary>
        private void btnFIlechoose_Click(object sender, EventArgs e) {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Title = "请选择文件";
            ofd.Filter = "动画文件(*.gif,*.oaf)|*.gif;*.oaf";

            // Prefers the project's oafs folder, then Graphics. If neither exists, the dialog
            // keeps its default folder.
            if (Directory.Exists(TempVar.ProjectPath + "\\Graphics\\oafs"))
                ofd.InitialDirectory = TempVar.ProjectPath + "\\Graphics\\oafs";
            else if (Directory.Exists(TempVar.ProjectPath + "\\Graphics"))
                ofd.InitialDirectory = TempVar.ProjectPath + "\\Graphics";

            // Cancelling the dialog leaves frames and the current page unchanged.
            if (ofd.ShowDialog() == DialogResult.OK) {
                string _path = ofd.FileName;
                if (ofd.FileName.Contains(".oaf")) {
                    frames = framesOf(new ORGAnimationFormat(_path));
                    changeStep1_2();
                }
                else if (ofd.FileName.Contains(".gif")) {
                    bitmapsFromFile = ImageClass.ChangeGifToImages(_path);
                    frames = new List<makeFrame>();
                    // Each GIF frame is kept as PNG bytes with a wait of 0, so step three and
                    // export work from memory and not from the GIF file.
                    for (int i = 0; i < bitmapsFromFile.Length; i++) {
                        using (MemoryStream ms = new MemoryStream()) {       //使用内存流保存图片文件，不占用用户的空间
                            bitmapsFromFile[i].Save(ms, System.Drawing.Imaging.ImageFormat.Png);    //将截图放到内存流里
                            // The buffer is sized from the stream length and filled after seeking
                            // back to the start, because Save leaves the stream position at the
                            // end.
                            Byte[] bmpBytes = new Byte[ms.Length];
                            ms.Seek(0, SeekOrigin.Begin);
                            ms.Read(bmpBytes, 0, Convert.ToInt32(ms.Length));

                            frames.Add(new makeFrame(bmpBytes, 0));
                        }
                    }
                    changeStep1_2();
                }
                else {
                    MessageBox.Show("文件格式错误！","提示");
                }
            }
        }

        /// <summary>
        /// Loads several still images as frames in the order the dialog returns them, replacing any
        /// frames already loaded, then moves to page two. The starting folder follows the same
        /// preference as the animation loader.
        /// </summary>
        private void button4_Click(object sender, EventArgs e) {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Title = "请选择文件";
            ofd.Filter = "图片文件(*.jpg,*.png,*.bmp)|*.jpg;*.png;*.bmp";
            ofd.Multiselect = true;

            if (Directory.Exists(TempVar.ProjectPath + "\\Graphics\\oafs"))
                ofd.InitialDirectory = TempVar.ProjectPath + "\\Graphics\\oafs";
            else if (Directory.Exists(TempVar.ProjectPath + "\\Graphics"))
                ofd.InitialDirectory = TempVar.ProjectPath + "\\Graphics";

            if (ofd.ShowDialog() == DialogResult.OK) {
                string[] pathes = ofd.FileNames;
                frames = new List<makeFrame>();
                for (int i = 0; i < pathes.Length; i++) {
                    // Still images are kept by path with a wait of 5 and are only read when shown
                    // or exported.
                    frames.Add(new makeFrame(pathes[i], 5));
                }
                changeStep1_2();
            }
        }
        /// <summary>
        /// 打开文件后换步
        /// </summary>
        private void changeStep1_2() {
            // step records page two. Only button2 is colored orange, so the step strip marks the
            // current page.
            step = 2;
            button1.ForeColor = Color.Black;
            button1.BackColor = Color.White;
            button2.ForeColor = Color.White;
            button2.BackColor = Color.Orange;
            button3.ForeColor = Color.Black;
            button3.BackColor = Color.White;
            panelSecond.BringToFront();
        }
        #endregion

        #region 调节制作参数的控件
        /// <summary>
        /// Highlights only the pressed mode button. "Next" stays disabled until a mode has been
        /// picked.
        /// </summary>
        private void SecondButtonClick(Button _btn) {
            btnSecondtothird.Enabled = true;
            btnAutoTalk.BackColor = Color.White;
            btnAutoBlink.BackColor = Color.White;
            btnManual.BackColor = Color.White;
            btnAutoTalk.ForeColor = Color.Black;
            btnAutoBlink.ForeColor = Color.Black;
            btnManual.ForeColor = Color.Black;
            _btn.BackColor = Color.Orange;
            _btn.ForeColor = Color.White;
        }
        /// <summary>
        /// Applies the chosen rhythm to frames before the third page is built. Both automatic modes
        /// read frames[0], so at least one frame is needed. Mode 3 leaves the frames and their
        /// waits untouched.
        /// </summary>
        private void changeStep2_3() {
            step = 3;
            // Talk: every frame waits 3, then a copy of the first frame waiting 20 closes the
            // loop. Three frames give 1,2,3,1 with waits 3,3,3,20.
            if (mode == 1) {
                for (int i = 0; i < frames.Count; i++) {
                    frames[i].WaitFrame = 3;
                }
                // A frame carries either Bytes or FullPath, and the copy uses whichever is set,
                // checking Bytes first.
                if (frames[0].Bytes != null) {
                    makeFrame mf = new makeFrame(frames[0].Bytes, 20);
                    frames.Add(mf);
                }
                else if (frames[0].FullPath != null) {
                    makeFrame mf = new makeFrame(frames[0].FullPath, 20);
                    frames.Add(mf);
                }
            }
            else if (mode == 2) {
                // mfs is filled from the back, so it holds the frames reversed. Each copy uses
                // Bytes when set and otherwise FullPath. Three frames 1,2,3 give 3,2,1, and after
                // AddRange the list is 1,2,3,3,2,1. After the wait loop and the closing frame
                // below it becomes 1,2,3,3,2,1,1 with waits 2,2,2,2,2,2,60.
                makeFrame[] mfs = new makeFrame[frames.Count];
                for (int i = 0; i < frames.Count; i++) {
                    mfs[frames.Count - 1 - i] = frames[i].Bytes != null ? new makeFrame(frames[i].Bytes) : new makeFrame(frames[i].FullPath);
                }
                frames.AddRange(mfs);
                // This runs after AddRange so the reversed copies, built with the default wait of
                // 5, also get 2. The closing frame is added afterwards, so it keeps 60.
                for (int i = 0; i < frames.Count; i++) {
                    frames[i].WaitFrame = 2;
                }
                if (frames[0].Bytes != null) {
                    makeFrame mf = new makeFrame(frames[0].Bytes, 60);
                    frames.Add(mf);
                } else if (frames[0].FullPath != null) {
                    makeFrame mf = new makeFrame(frames[0].FullPath, 60);
                    frames.Add(mf);
                }
            }
            // Only button3 is highlighted, marking page three as current.
            button1.ForeColor = Color.Black;
            button1.BackColor = Color.White;
            button2.ForeColor = Color.Black;
            button2.BackColor = Color.White;
            button3.ForeColor = Color.White;
            button3.BackColor = Color.Orange;
            bindControlsToPanelFrame();
            panelThird.BringToFront();
        }
        private int step = 0;               // 步骤，1 - 导入图片。 2 - 制作模式选择。3 - 精试化内容选择
        private int mode = 0;               // 制作模式。1 - 自动，模拟说话，2 - 自动，随机眨眼，3 - 手动逐帧制作。
        /// <summary>
        /// Kept equal to tkbQu.Value by tkbQu_ValueChanged. The designer gives the track bar the
        /// same starting value of 80 and a maximum of 100.
        /// </summary>
        private int quality = 80;           // 压缩后图片质量（100最佳）
        /// <summary>
        /// Matches cboQu, which the designer sets as checked.
        /// </summary>
        private bool isQu = true;           // 是否进行图片压缩
        private bool ispaperdoll = false;   // 是否自动进行图片分层拆解
        #region 三个按钮读取和提示部分
        /// <summary>
        /// Each mode button stores its number in mode before highlighting itself. The cast assumes
        /// the handler is attached only to Buttons.
        /// </summary>
        private void btnAutoTalk_Click(object sender, EventArgs e) {
            mode = 1;
            SecondButtonClick((Button)sender);
        }
        private void btnAutoBlink_Click(object sender, EventArgs e) {
            mode = 2;
            SecondButtonClick((Button)sender);
        }
        private void btnManual_Click(object sender, EventArgs e) {
            mode = 3;
            SecondButtonClick((Button)sender);
        }
        private void tkbQu_ValueChanged(object sender, EventArgs e) {
            quality = tkbQu.Value;
        }
        private void cboQu_CheckedChanged(object sender, EventArgs e) {
            isQu = cboQu.Checked;
        }
        private void cboIspaperdoll_CheckedChanged(object sender, EventArgs e) {
            ispaperdoll = cboIspaperdoll.Checked;
        }
        /// <summary>
        /// Next is enabled only by SecondButtonClick, so mode is already 1, 2 or 3 when this runs.
        /// </summary>
        private void btnSecondtothird_Click(object sender, EventArgs e) {
            changeStep2_3();
        }
        /// <summary>
        /// Each MouseEnter handler shows its own tip in lblShowtips, and showTipsEnd_MouseLeave
        /// hides it again.
        /// </summary>
        private void btnAutoTalk_MouseEnter(object sender, EventArgs e) {
            lblShowtips.Visible = true;
            lblShowtips.Text = "适合配合人物说话时使用，约每张图片停顿3帧后播放下一张。\n播放至最后一张时会等待一段时间。";
        }
        private void btnAutoBlink_MouseEnter(object sender, EventArgs e) {
            lblShowtips.Visible = true;
            lblShowtips.Text = "适合在人物闲时使用，约每张图片停顿2帧后播放下一帧。\n播放至最后一张时逆序播放至第一张并等待一段时间。";
        }
        private void btnManual_MouseEnter(object sender, EventArgs e) {
            lblShowtips.Visible = true;
            lblShowtips.Text = "逐帧调整，可以自行设置显示的间隔。";
        }
        private void cboQu_MouseEnter(object sender, EventArgs e) {
            lblShowtips.Visible = true;
            lblShowtips.Text = "压缩图片体积，有助于游戏流畅。（建议勾选）";
        }

        private void cboIspaperdoll_MouseEnter(object sender, EventArgs e) {
            lblShowtips.Visible = true;
            lblShowtips.Text = "自动分析图片，并将其转换为类似于纸娃娃的效果。";
        }

        private void tkbQu_MouseEnter(object sender, EventArgs e) {
            lblShowtips.Visible = true;
            lblShowtips.Text = "调整压缩图片后的质量，建议设置区间为50至80范围内。";
        }
        /// <summary>
        /// The tip wording depends on whether manual mode is chosen, because only manual mode leads
        /// to editing rather than direct generation.
        /// </summary>
        private void btnSecondtothird_MouseEnter(object sender, EventArgs e) {
            lblShowtips.Visible = true;
            lblShowtips.Text = mode == 3 ? "进入下一步进行细节调整" : "调整完毕，开始生成图片";
        }
        private void showTipsEnd_MouseLeave(object sender, EventArgs e) {
            lblShowtips.Visible = false;
        }
        #endregion
        #endregion

        /// <summary>
        /// Holds the FrameControl for each entry of frames at the same index.
        /// bindControlsToPanelFrame rebuilds it, and the close handler clears it.
        /// </summary>
        private List<FrameControl> showcontrols;
        /// <summary>
        /// Rebuilds every frame control from frames, so it must run after any change to the list.
        /// Each Tag stores the frame's index, which stays valid only because all controls are
        /// recreated here. frames must not be empty, because pbEnd shows the first frame's image.
        /// </summary>
        private void bindControlsToPanelFrame() {
            showcontrols = new List<FrameControl>();
            panelFrames.Controls.Clear();
            for (int i = 0; i < frames.Count; i++) {
                FrameControl fc = new FrameControl();
                Bitmap _bmp;
                // A frame backed by bytes is decoded through a stream and copied into a new
                // Bitmap. The stream and the decoded Image can then be disposed at the end of
                // these using blocks while the copy stays usable.
                if (frames[i].Bytes != null) {
                    byte[] bytes = frames[i].Bytes;
                    using (MemoryStream ms = new MemoryStream(bytes)) {
                        using (Image _img = Image.FromStream(ms)) {
                            _bmp = new Bitmap(_img);
                        }
                    }
                }
                else {
                    // A frame backed by a path is read from disk each time the panel is rebuilt.
                    _bmp = (Bitmap)Image.FromFile(frames[i].FullPath);
                }
                fc.pbShow.Image = _bmp;
                fc.txbFrame.Text = frames[i].WaitFrame.ToString();
                fc.txbFrame.Tag = i;
                fc.txbFrame.ValueChanged += new EventHandler(txbFrame_ValueChanged);
                // Labels count from 1, so the frame at index 0 is shown as picture 1.
                fc.labCount.Text = "图 " + (i + 1);
                showcontrols.Add(fc);
            }
            // A new preview box is made on each rebuild. It shows the first frame's Bitmap itself,
            // not a copy.
            pbEnd = new PictureBox();
            pbEnd.Width = 133;
            pbEnd.Height = 75;
            pbEnd.SizeMode = PictureBoxSizeMode.Zoom;
            panelFrames.Controls.Add(pbEnd);
            pbEnd.Image = showcontrols[0].pbShow.Image;
            // Four controls per row, 200 px apart, with rows 100 px tall. pbEnd takes the slot
            // after the last frame, shifted by 2 px, and wraps to the next row when the last frame
            // is in column 3. With 4 frames it sits at Left 2, Top 112; with 5 frames at Left 202,
            // Top 112.
            for (int i = 0; i < showcontrols.Count; i++) {
                panelFrames.Controls.Add(showcontrols[i]);
                switch (i % 4) {
                    case 0:
                        showcontrols[i].Left = 0;
                        if (i == showcontrols.Count - 1) pbEnd.Left = 202; break;
                    case 1:
                        showcontrols[i].Left = 200;
                        if (i == showcontrols.Count - 1) pbEnd.Left = 402; break;
                    case 2:
                        showcontrols[i].Left = 400;
                        if (i == showcontrols.Count - 1) pbEnd.Left = 602; break;
                    case 3:
                        showcontrols[i].Left = 600;
                        if (i == showcontrols.Count - 1) pbEnd.Left = 2; break;
                    default:
                        showcontrols[i].Left = 0; break;
                }
                // Integer division gives the row. For example, i = 5 gives 5 / 4 * 100 = 100,
                // which is the second row.
                showcontrols[i].Top = i / 4 * 100;
            }
            pbEnd.Top = showcontrols.Count / 4 * 100 + 12;
            panelFrames.Refresh();
        }

        /// <summary>
        /// Writes the edited value back to the frame whose index is stored in Tag.
        /// </summary>
        private void txbFrame_ValueChanged(object sender, EventArgs e) {
            // NumericUpDown.Value is a decimal. Convert.ToInt32 rounds it to the nearest integer
            // with ties to even, so 2.5 becomes 2.
            frames[Convert.ToInt32(((NumericUpDown)sender).Tag)].WaitFrame = Convert.ToInt32(((NumericUpDown)sender).Value);
        }

        private void panelFrames_DragOver(object sender, DragEventArgs e) {
        }

        /// <summary>
        /// Appends one image by path and rebuilds page three so that indexes and Tags stay in step.
        /// This dialog sets no starting folder.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e) {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Title = "请选择文件";
            ofd.Filter = "图片文件(*.jpg,*.png,*.bmp)|*.jpg;*.png;*.bmp";
            ofd.Multiselect = false;

            if (ofd.ShowDialog() == DialogResult.OK) {
                // The added picture goes after any closing frame the automatic modes appended,
                // with a wait of 5.
                frames.Add(new makeFrame(ofd.FileName,5));
                bindControlsToPanelFrame();
            }
        }

        private void btnPlay_Click(object sender, EventArgs e) {
        }

        /// <summary>
        /// Replaced by a new PictureBox each time bindControlsToPanelFrame runs, before being added
        /// to panelFrames.
        /// </summary>
        private PictureBox pbEnd = new PictureBox();
        /// <summary>
        /// Serializes frames into the OAF layout in memory, writes it to the chosen file, then
        /// closes the form. Cancelling the save dialog returns before anything is built.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e) {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.InitialDirectory = TempVar.ProjectPath + "\\Graphics\\Oafs\\";
            sfd.Filter = "oaf动画文件(*.oaf)|*.oaf";
            sfd.Title = "导出晨星动画文件";
            string fullpath = "晨星游戏";
            if (sfd.ShowDialog() == DialogResult.OK) {
                fullpath = sfd.FileName;
            } else {
                return;
            }
                List<byte> byteAll = new List<byte>();
            // The six magic bytes use the system default encoding. Everything after them is laid
            // out by WriteData.
            byteAll.AddRange(Encoding.Default.GetBytes("OAIF00"));
            string[] _pathsplit = fullpath.Split('\\');
            // File layout: the "OAIF00" magic, the title, a version, an author label and the
            // author name, then the frame table, then the picture table. The title is the last
            // path segment with ".oaf" removed, so "...\\smile.oaf" gives "smile".
            WriteData.writeString(byteAll, _pathsplit[_pathsplit.Length - 1].Replace(".oaf", ""));           //写标题
            WriteData.writeInt(byteAll, 1);                                             //写版本号
            WriteData.writeString(byteAll, "作者：");
            // Falls back to a fixed name when there is no user info or it has no user name.
            WriteData.writeString(byteAll, TempVar.uInfo != null && TempVar.uInfo.UserName != null ? TempVar.uInfo.UserName : "晨星游戏");

            // allPics holds each distinct picture once. picID always gets key n with value n, so
            // IDs run 0..n-1 in first-seen order and equal the slot in allPics.
            List<byte[]> allPics = new List<byte[]>();
            Hashtable picID = new Hashtable();         //  映射图像真实位置索引
            // Each frame record is three ints: its position, its wait frames and its picture ID.
            // Frames A, B, A get IDs 0, 1, 0, and only two pictures are stored.
            WriteData.writeInt(byteAll, frames.Count);
            for (int i = 0; i < frames.Count; i++) {
                WriteData.writeInt(byteAll, i);                     // 写入多组连环画
                WriteData.writeInt(byteAll, frames[i].WaitFrame);   // 写入每组连环画的等待帧
                // GIF frames already hold PNG bytes, so they are compared as they are, and an
                // equal byte array reuses the earlier ID.
                if (frames[i].Bytes != null) {      //Orgs->Oaf
                    // 获得是否和前面的重复，如果重复则利用面的。
                    if (AlgorithmClass.FindBytesIndexInByteList(allPics, frames[i].Bytes) != -1) {
                        // Any result other than -1 is written directly as the picture ID. This is
                        // correct only because each picture's slot in allPics equals its ID.
                        WriteData.writeInt(byteAll, AlgorithmClass.FindBytesIndexInByteList(allPics, frames[i].Bytes)); //写入每组单张图对应的图片ID
                    } else {
                        allPics.Add(frames[i].Bytes);
                        // picID.Count before Add is the new key, so after Add the new ID is Count
                        // - 1. For example, the third distinct picture gets key 2 and writes 2.
                        picID.Add(picID.Count, picID.Count);
                        WriteData.writeInt(byteAll, (picID.Count - 1));                   //写入每组单张图对应的图片ID
                    }
                } else {        // Files->Oaf
                    // File frames are re-encoded by extension (jpg to JPEG, bmp to BMP, anything
                    // else to PNG) before the comparison. Two frames share an ID only when the
                    // encoded bytes match exactly.
                    Bitmap _bmp = new Bitmap(Bitmap.FromFile(frames[i].FullPath));
                    byte[] bytes;
                    using (MemoryStream ms = new MemoryStream()) {
                        // The extension is lowercased, so JPG and jpg both select JPEG encoding.
                        string _endwith = MelvoBex.Root.FileClass.getEndFile(frames[i].FullPath).ToLower();
                        if (_endwith.Contains("jpg")||_endwith.Contains("jpg")) _bmp.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
                        else if (_endwith.Contains("bmp")) _bmp.Save(ms, System.Drawing.Imaging.ImageFormat.Bmp);
                        else _bmp.Save(ms, System.Drawing.Imaging.ImageFormat.Png); //将截图放到内存流里
                        // ToArray copies the whole stream whatever its position, so no rewind is
                        // needed here, unlike in the GIF loader.
                        bytes = ms.ToArray();
                    }
                    if (AlgorithmClass.FindBytesIndexInByteList(allPics, bytes) != -1) {
                        WriteData.writeInt(byteAll, AlgorithmClass.FindBytesIndexInByteList(allPics, bytes)); //写入每组单张图对应的图片ID
                    }
                    else {
                        allPics.Add(bytes);
                        picID.Add(picID.Count, picID.Count);
                        WriteData.writeInt(byteAll, (picID.Count - 1));                   //写入每组单张图对应的图片ID
                    }
                }
            }

            // Picture table: the count, then each picture as a length followed by its bytes, in ID
            // order. The loop keeps that order because picID[i] is i.
            WriteData.writeInt(byteAll, picID.Count);                                   //写入图片数量
            for (int i = 0; i < picID.Count; i++) {                                         //写入每个图片
                // Each picture is written as a length prefix followed by its raw bytes, so a
                // reader knows where each one ends.
                WriteData.writeInt(byteAll, allPics[Convert.ToInt32(picID[i])].Length);
                byteAll.AddRange(allPics[Convert.ToInt32(picID[i])]);
            }

            // The whole file is built in memory first and then written in one call.
            WriteData.writeFile(WriteData.listToByte(byteAll), fullpath);
            MessageBox.Show("生成成功！>_<");
            // Closing runs AnimationMainForm_FormClosed, which clears frames, the controls and the
            // panels.
            Close();
        }

        /// <summary>
        /// Drops the image and list references before forcing a collection, so the decoded bitmaps
        /// can be reclaimed once the form closes.
        /// </summary>
        private void AnimationMainForm_FormClosed(object sender, FormClosedEventArgs e) {
            if (bitmapsFromFile != null) bitmapsFromFile = null;
            if (frames != null) frames.Clear();
            if (showcontrols != null) {
                for (int i = 0; i < showcontrols.Count; i++) {
                    showcontrols[i].pbShow.Image = null;
                }
                showcontrols.Clear();
                panelFrames.Controls.Clear();
            }

            panelFIrst.Controls.Clear();
            panelSecond.Controls.Clear();
            panelThird.Controls.Clear();
            GC.Collect();
        }

        /// <summary>
        /// One frame of the animation. The constructors set exactly one of FullPath or Bytes, and
        /// code reading a frame checks Bytes first. WaitFrame defaults to 5.
        /// </summary>
        public class makeFrame {
            public string FullPath;
            public int WaitFrame;
            public byte[] Bytes;
            /// <summary>
            /// The wait defaults to 5 when not given. The reversed copies in blink mode are built
            /// with this default before their wait is reset to 2.
            /// </summary>
            public makeFrame(string _fullpath, int _waitframe = 5) {
                FullPath = _fullpath;
                WaitFrame = _waitframe;
            }
            public makeFrame(byte[] _bytes, int _waitframe = 5) {
                WaitFrame = _waitframe;
                Bytes = _bytes;
            }
        }

        #region 窗体设计器生成的代码
        private SplitContainer splitContainer1;
        private Button button3;
        private Button button2;
        private Button button1;
        private Label label2;
        private Label label1;
        private Panel panelThird;
        private Panel panelSecond;
        private Panel panelFIrst;
        private Label label3;
        private Button btnFIlechoose;
        private Button button4;
        private Label label4;
        private Label label5;
        private Button btnAutoTalk;
        private Button btnAutoBlink;
        private TrackBar tkbQu;
        private Label label6;
        private Label lblShowtips;
        private Label label7;
        private Button btnManual;
        private Button btnSecondtothird;
        private CheckBox cboIspaperdoll;
        private CheckBox cboQu;
        private Panel panelFrames;
        private Label label8;
        private Button btnSave;
        private Button btnAdd;
        private Button btnPlay;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the components container only when disposing is true and the container exists.
        /// base.Dispose then disposes the form and its child controls.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the three page panels in the upper half of splitContainer1 and the step buttons
        /// in the lower half, with layout suspended while controls are added and resumed at the
        /// end. The quality and layering options start disabled, and Next starts disabled until a
        /// mode is picked.
        /// </summary>
        private void InitializeComponent() {
            this.splitContainer1 = new SplitContainer();
            this.panelFIrst = new Panel();
            this.label4 = new Label();
            this.button4 = new Button();
            this.btnFIlechoose = new Button();
            this.label3 = new Label();
            this.panelSecond = new Panel();
            this.cboIspaperdoll = new CheckBox();
            this.cboQu = new CheckBox();
            this.btnSecondtothird = new Button();
            this.btnManual = new Button();
            this.lblShowtips = new Label();
            this.tkbQu = new TrackBar();
            this.label6 = new Label();
            this.btnAutoBlink = new Button();
            this.btnAutoTalk = new Button();
            this.label5 = new Label();
            this.panelThird = new Panel();
            this.btnSave = new Button();
            this.btnAdd = new Button();
            this.btnPlay = new Button();
            this.label8 = new Label();
            this.panelFrames = new Panel();
            this.label7 = new Label();
            this.label2 = new Label();
            this.label1 = new Label();
            this.button3 = new Button();
            this.button2 = new Button();
            this.button1 = new Button();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.panelFIrst.SuspendLayout();
            this.panelSecond.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tkbQu)).BeginInit();
            this.panelThird.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.Location = new Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = Orientation.Horizontal;
            this.splitContainer1.Panel1.Controls.Add(this.panelThird);
            this.splitContainer1.Panel1.Controls.Add(this.panelFIrst);
            this.splitContainer1.Panel1.Controls.Add(this.panelSecond);
            this.splitContainer1.Panel2.Controls.Add(this.label2);
            this.splitContainer1.Panel2.Controls.Add(this.label1);
            this.splitContainer1.Panel2.Controls.Add(this.button3);
            this.splitContainer1.Panel2.Controls.Add(this.button2);
            this.splitContainer1.Panel2.Controls.Add(this.button1);
            this.splitContainer1.Size = new Size(926, 656);
            this.splitContainer1.SplitterDistance = 497;
            this.splitContainer1.TabIndex = 0;
            // 
            // panelFIrst
            // 
            this.panelFIrst.Controls.Add(this.label4);
            this.panelFIrst.Controls.Add(this.button4);
            this.panelFIrst.Controls.Add(this.btnFIlechoose);
            this.panelFIrst.Controls.Add(this.label3);
            this.panelFIrst.Dock = DockStyle.Fill;
            this.panelFIrst.Location = new Point(0, 0);
            this.panelFIrst.Name = "panelFIrst";
            this.panelFIrst.Size = new Size(926, 497);
            this.panelFIrst.TabIndex = 0;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new Font("黑体", 24F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.label4.Location = new Point(435, 227);
            this.label4.Name = "label4";
            this.label4.Size = new Size(47, 33);
            this.label4.TabIndex = 4;
            this.label4.Text = "或";
            // 
            // button4
            // 
            this.button4.Font = new Font("黑体", 18F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.button4.Location = new Point(548, 137);
            this.button4.Name = "button4";
            this.button4.Size = new Size(200, 200);
            this.button4.TabIndex = 3;
            this.button4.Text = "导入多张图片";
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new EventHandler(this.button4_Click);
            // 
            // btnFIlechoose
            // 
            this.btnFIlechoose.Font = new Font("黑体", 18F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.btnFIlechoose.Location = new Point(168, 137);
            this.btnFIlechoose.Name = "btnFIlechoose";
            this.btnFIlechoose.Size = new Size(200, 200);
            this.btnFIlechoose.TabIndex = 2;
            this.btnFIlechoose.Text = "导入单张动图";
            this.btnFIlechoose.UseVisualStyleBackColor = true;
            this.btnFIlechoose.Click += new EventHandler(this.btnFIlechoose_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new Font("黑体", 18F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.label3.Location = new Point(24, 9);
            this.label3.Name = "label3";
            this.label3.Size = new Size(202, 24);
            this.label3.TabIndex = 0;
            this.label3.Text = "第一步，选择素材";
            // 
            // panelSecond
            // 
            this.panelSecond.Controls.Add(this.cboIspaperdoll);
            this.panelSecond.Controls.Add(this.cboQu);
            this.panelSecond.Controls.Add(this.btnSecondtothird);
            this.panelSecond.Controls.Add(this.btnManual);
            this.panelSecond.Controls.Add(this.lblShowtips);
            this.panelSecond.Controls.Add(this.tkbQu);
            this.panelSecond.Controls.Add(this.label6);
            this.panelSecond.Controls.Add(this.btnAutoBlink);
            this.panelSecond.Controls.Add(this.btnAutoTalk);
            this.panelSecond.Controls.Add(this.label5);
            this.panelSecond.Dock = DockStyle.Fill;
            this.panelSecond.Location = new Point(0, 0);
            this.panelSecond.Name = "panelSecond";
            this.panelSecond.Size = new Size(926, 497);
            this.panelSecond.TabIndex = 1;
            // 
            // cboIspaperdoll
            // 
            this.cboIspaperdoll.AutoSize = true;
            this.cboIspaperdoll.Enabled = false;
            this.cboIspaperdoll.Font = new Font("黑体", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.cboIspaperdoll.Location = new Point(351, 269);
            this.cboIspaperdoll.Name = "cboIspaperdoll";
            this.cboIspaperdoll.Size = new Size(218, 23);
            this.cboIspaperdoll.TabIndex = 13;
            this.cboIspaperdoll.Text = "处理为底图+配件模式";
            this.cboIspaperdoll.UseVisualStyleBackColor = true;
            this.cboIspaperdoll.CheckedChanged += new EventHandler(this.cboIspaperdoll_CheckedChanged);
            this.cboIspaperdoll.MouseEnter += new EventHandler(this.cboIspaperdoll_MouseEnter);
            this.cboIspaperdoll.MouseLeave += new EventHandler(this.showTipsEnd_MouseLeave);
            // 
            // cboQu
            // 
            this.cboQu.AutoSize = true;
            this.cboQu.Checked = true;
            this.cboQu.CheckState = CheckState.Checked;
            this.cboQu.Enabled = false;
            this.cboQu.Font = new Font("黑体", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.cboQu.Location = new Point(215, 269);
            this.cboQu.Name = "cboQu";
            this.cboQu.Size = new Size(108, 23);
            this.cboQu.TabIndex = 12;
            this.cboQu.Text = "处理画质";
            this.cboQu.UseVisualStyleBackColor = true;
            this.cboQu.CheckedChanged += new EventHandler(this.cboQu_CheckedChanged);
            this.cboQu.MouseEnter += new EventHandler(this.cboQu_MouseEnter);
            this.cboQu.MouseLeave += new EventHandler(this.showTipsEnd_MouseLeave);
            // 
            // btnSecondtothird
            // 
            this.btnSecondtothird.Enabled = false;
            this.btnSecondtothird.Location = new Point(747, 428);
            this.btnSecondtothird.Name = "btnSecondtothird";
            this.btnSecondtothird.Size = new Size(130, 44);
            this.btnSecondtothird.TabIndex = 11;
            this.btnSecondtothird.Text = "下一步";
            this.btnSecondtothird.UseVisualStyleBackColor = true;
            this.btnSecondtothird.Click += new EventHandler(this.btnSecondtothird_Click);
            this.btnSecondtothird.MouseEnter += new EventHandler(this.btnSecondtothird_MouseEnter);
            // 
            // btnManual
            // 
            this.btnManual.BackColor = Color.White;
            this.btnManual.FlatAppearance.BorderSize = 0;
            this.btnManual.FlatStyle = FlatStyle.Flat;
            this.btnManual.Font = new Font("黑体", 15F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.btnManual.Location = new Point(531, 81);
            this.btnManual.Name = "btnManual";
            this.btnManual.Size = new Size(150, 150);
            this.btnManual.TabIndex = 10;
            this.btnManual.Text = "手动";
            this.btnManual.UseVisualStyleBackColor = false;
            this.btnManual.Click += new EventHandler(this.btnManual_Click);
            this.btnManual.MouseEnter += new EventHandler(this.btnManual_MouseEnter);
            this.btnManual.MouseLeave += new EventHandler(this.showTipsEnd_MouseLeave);
            // 
            // lblShowtips
            // 
            this.lblShowtips.AutoSize = true;
            this.lblShowtips.Font = new Font("黑体", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.lblShowtips.Location = new Point(211, 394);
            this.lblShowtips.Name = "lblShowtips";
            this.lblShowtips.Size = new Size(129, 19);
            this.lblShowtips.TabIndex = 9;
            this.lblShowtips.Text = "我是一句提醒";
            this.lblShowtips.Visible = false;
            // 
            // tkbQu
            // 
            this.tkbQu.Enabled = false;
            this.tkbQu.Location = new Point(351, 335);
            this.tkbQu.Maximum = 100;
            this.tkbQu.Name = "tkbQu";
            this.tkbQu.Size = new Size(330, 45);
            this.tkbQu.TabIndex = 8;
            this.tkbQu.Value = 80;
            this.tkbQu.ValueChanged += new EventHandler(this.tkbQu_ValueChanged);
            this.tkbQu.MouseEnter += new EventHandler(this.tkbQu_MouseEnter);
            this.tkbQu.MouseLeave += new EventHandler(this.showTipsEnd_MouseLeave);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Enabled = false;
            this.label6.Font = new Font("黑体", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.label6.Location = new Point(211, 335);
            this.label6.Name = "label6";
            this.label6.Size = new Size(109, 19);
            this.label6.TabIndex = 7;
            this.label6.Text = "图片质量：";
            this.label6.MouseEnter += new EventHandler(this.tkbQu_MouseEnter);
            this.label6.MouseLeave += new EventHandler(this.showTipsEnd_MouseLeave);
            // 
            // btnAutoBlink
            // 
            this.btnAutoBlink.BackColor = Color.White;
            this.btnAutoBlink.FlatAppearance.BorderSize = 0;
            this.btnAutoBlink.FlatStyle = FlatStyle.Flat;
            this.btnAutoBlink.Font = new Font("黑体", 15F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.btnAutoBlink.Location = new Point(373, 81);
            this.btnAutoBlink.Name = "btnAutoBlink";
            this.btnAutoBlink.Size = new Size(150, 150);
            this.btnAutoBlink.TabIndex = 6;
            this.btnAutoBlink.Text = "自动\r\n(眨眼频率)";
            this.btnAutoBlink.UseVisualStyleBackColor = false;
            this.btnAutoBlink.Click += new EventHandler(this.btnAutoBlink_Click);
            this.btnAutoBlink.MouseEnter += new EventHandler(this.btnAutoBlink_MouseEnter);
            this.btnAutoBlink.MouseLeave += new EventHandler(this.showTipsEnd_MouseLeave);
            // 
            // btnAutoTalk
            // 
            this.btnAutoTalk.BackColor = Color.White;
            this.btnAutoTalk.FlatAppearance.BorderSize = 0;
            this.btnAutoTalk.FlatStyle = FlatStyle.Flat;
            this.btnAutoTalk.Font = new Font("黑体", 15F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.btnAutoTalk.Location = new Point(215, 81);
            this.btnAutoTalk.Name = "btnAutoTalk";
            this.btnAutoTalk.Size = new Size(150, 150);
            this.btnAutoTalk.TabIndex = 3;
            this.btnAutoTalk.Text = "自动\r\n(说话频率)";
            this.btnAutoTalk.UseVisualStyleBackColor = false;
            this.btnAutoTalk.Click += new EventHandler(this.btnAutoTalk_Click);
            this.btnAutoTalk.MouseEnter += new EventHandler(this.btnAutoTalk_MouseEnter);
            this.btnAutoTalk.MouseLeave += new EventHandler(this.showTipsEnd_MouseLeave);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new Font("黑体", 18F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.label5.Location = new Point(24, 9);
            this.label5.Name = "label5";
            this.label5.Size = new Size(250, 24);
            this.label5.TabIndex = 1;
            this.label5.Text = "第二步，选择处理方式";
            // 
            // panelThird
            // 
            this.panelThird.Controls.Add(this.btnSave);
            this.panelThird.Controls.Add(this.btnAdd);
            this.panelThird.Controls.Add(this.btnPlay);
            this.panelThird.Controls.Add(this.label8);
            this.panelThird.Controls.Add(this.panelFrames);
            this.panelThird.Controls.Add(this.label7);
            this.panelThird.Dock = DockStyle.Fill;
            this.panelThird.Location = new Point(0, 0);
            this.panelThird.Name = "panelThird";
            this.panelThird.Size = new Size(926, 497);
            this.panelThird.TabIndex = 1;
            // 
            // btnSave
            // 
            this.btnSave.FlatAppearance.BorderSize = 0;
            this.btnSave.FlatStyle = FlatStyle.Flat;
            this.btnSave.Image = Resources.a_btn_save;
            this.btnSave.Location = new Point(487, 448);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(45, 45);
            this.btnSave.TabIndex = 7;
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.FlatAppearance.BorderSize = 0;
            this.btnAdd.FlatStyle = FlatStyle.Flat;
            this.btnAdd.Image = Resources.a_btn_add;
            this.btnAdd.Location = new Point(385, 448);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new Size(45, 45);
            this.btnAdd.TabIndex = 6;
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
            // 
            // btnPlay
            // 
            this.btnPlay.FlatAppearance.BorderSize = 0;
            this.btnPlay.FlatStyle = FlatStyle.Flat;
            this.btnPlay.Image = Resources.a_btn_play;
            this.btnPlay.Location = new Point(436, 448);
            this.btnPlay.Name = "btnPlay";
            this.btnPlay.Size = new Size(45, 45);
            this.btnPlay.TabIndex = 5;
            this.btnPlay.UseVisualStyleBackColor = true;
            this.btnPlay.Click += new EventHandler(this.btnPlay_Click);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new Font("黑体", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.label8.Location = new Point(39, 40);
            this.label8.Name = "label8";
            this.label8.Size = new Size(232, 16);
            this.label8.TabIndex = 4;
            this.label8.Text = "已自动为您分隔图片为如下形式";
            // 
            // panelFrames
            // 
            this.panelFrames.AllowDrop = true;
            this.panelFrames.AutoScroll = true;
            this.panelFrames.Location = new Point(43, 62);
            this.panelFrames.Name = "panelFrames";
            this.panelFrames.Size = new Size(834, 384);
            this.panelFrames.TabIndex = 3;
            this.panelFrames.DragOver += new DragEventHandler(this.panelFrames_DragOver);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new Font("黑体", 18F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.label7.Location = new Point(24, 9);
            this.label7.Name = "label7";
            this.label7.Size = new Size(202, 24);
            this.label7.TabIndex = 2;
            this.label7.Text = "第三步，微调内容";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(512, 72);
            this.label2.Name = "label2";
            this.label2.Size = new Size(269, 12);
            this.label2.TabIndex = 4;
            this.label2.Text = "· · · · · · · · · · · · · · ·";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(135, 72);
            this.label1.Name = "label1";
            this.label1.Size = new Size(269, 12);
            this.label1.TabIndex = 3;
            this.label1.Text = "· · · · · · · · · · · · · · ·";
            // 
            // button3
            // 
            this.button3.BackColor = Color.White;
            this.button3.FlatAppearance.BorderSize = 0;
            this.button3.FlatStyle = FlatStyle.Flat;
            this.button3.Font = new Font("微软雅黑", 24F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.button3.Location = new Point(792, 39);
            this.button3.Name = "button3";
            this.button3.Size = new Size(85, 85);
            this.button3.TabIndex = 2;
            this.button3.Text = "3";
            this.button3.UseVisualStyleBackColor = false;
            this.button3.Click += new EventHandler(this.button3_Click);
            // 
            // button2
            // 
            this.button2.BackColor = Color.White;
            this.button2.FlatAppearance.BorderSize = 0;
            this.button2.FlatStyle = FlatStyle.Flat;
            this.button2.Font = new Font("微软雅黑", 24F);
            this.button2.Location = new Point(415, 39);
            this.button2.Name = "button2";
            this.button2.Size = new Size(85, 85);
            this.button2.TabIndex = 1;
            this.button2.Text = "2";
            this.button2.UseVisualStyleBackColor = false;
            this.button2.Click += new EventHandler(this.button2_Click);
            // 
            // button1
            // 
            this.button1.BackColor = Color.White;
            this.button1.FlatAppearance.BorderSize = 0;
            this.button1.FlatStyle = FlatStyle.Flat;
            this.button1.Font = new Font("微软雅黑", 24F);
            this.button1.Location = new Point(43, 39);
            this.button1.Name = "button1";
            this.button1.Size = new Size(85, 85);
            this.button1.TabIndex = 0;
            this.button1.Text = "1";
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // AnimationMainForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(926, 656);
            this.Controls.Add(this.splitContainer1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AnimationMainForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "动态图片制作器";
            this.FormClosed += new FormClosedEventHandler(this.AnimationMainForm_FormClosed);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            this.splitContainer1.ResumeLayout(false);
            this.panelFIrst.ResumeLayout(false);
            this.panelFIrst.PerformLayout();
            this.panelSecond.ResumeLayout(false);
            this.panelSecond.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tkbQu)).EndInit();
            this.panelThird.ResumeLayout(false);
            this.panelThird.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

    }
}
