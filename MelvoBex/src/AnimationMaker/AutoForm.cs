/*
 * Turns a set of still images into a one-action animation and lets the user preview and export it.
 * Step 1 fills FilePaths and step 2 stores a mode code. Leaving step 2 starts bkWorker: DoWork
 * splits the images into a shared background and per-image difference parts, and CompleteWork
 * passes them to BindDataToPRAF. BindDataToPRAF serializes everything into bytes, builds oraf from
 * them and sets bgBitmap. MakeFrame needs both oraf and bgBitmap, so it can only run after that.
 * The precomposed frames are then cycled by timerPlay until the finish button writes oraf to a
 * file.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.IO;
using System.Threading;
using System.Drawing.Imaging;
using System.Windows.Forms;
using MelvoBex.Properties;
using MelvoBex.Root;
using System.Text;
using DataStructure;

namespace MelvoBex.AnimationMaker
{
    /// <summary>
    /// A three-step wizard. The step panels share one area and BringToFront picks the visible one,
    /// while buttons 1 to 3 mark the current step in orange.
    /// </summary>
    public class AutoForm : Form
    {
        /// <summary>
        /// The raw common background from DoWork. CompleteWork hands it to BindDataToPRAF, which
        /// encodes it.
        /// </summary>
        private Bitmap _bgBitmap = null;
        /// <summary>
        /// The animation built from the serialized bytes. MakeFrame, the timer and the export
        /// button all read it, so none of them can run before CompleteWork has.
        /// </summary>
        private ORGAnimationFormat oraf;

        /// <summary>
        /// Null until a dialog closes with OK. DoWork and CompleteWork index it directly and rely
        /// on step 1 having listed two or more files.
        /// </summary>
        public string[] FilePaths = null;
        /// <summary>
        /// The decoded background that MakeFrame paints under every part. It is set inside
        /// BindDataToPRAF, not in DoWork.
        /// </summary>
        public Bitmap bgBitmap;
        /// <summary>
        /// Default name offered by the save dialog, taken from the first selected file.
        /// </summary>
        public string oafName = null;

        /// <summary>
        /// Image sets for the overlay button drawn on pbShow. pbShow_Click installs imagePause when
        /// playback stops and imagePlay when it starts.
        /// </summary>
        private Image[] imagePlay = { new Bitmap(123, 123), Resources.auto_play };
        private Image[] imagePause = { Resources.auto_pause, Resources.auto_play };
        private ImageButton imageBtnP = null;

        /// <summary>
        /// One worker for the form's lifetime. Its options and handlers are set in
        /// BringStep2ToStep3 just before it starts.
        /// </summary>
        private BackgroundWorker bkWorker = new BackgroundWorker();
        private ProgressBarForm notifyForm = new ProgressBarForm();
        /// <summary>
        /// Progress counter written by DoWork on the worker thread and read by ProgessChanged on
        /// the UI thread.
        /// </summary>
        private int nowValue = 0;

        /// <summary>
        /// Holds the difference parts from DoWork until CompleteWork has serialized them, then it
        /// is cleared.
        /// </summary>
        private List<Bitmap> bitmaps = new List<Bitmap>();

        /// <summary>
        /// Set by DoWork when any input file has a png extension. It selects PNG over JPEG for
        /// every stored image.
        /// </summary>
        private bool isPng = false;
        private bool isPlay = false;

        /// <summary>
        /// Preview frames, one per frame of oraf's first action, indexed by the same position as
        /// framepos.
        /// </summary>
        private List<Bitmap> ShowBitmaps = new List<Bitmap>();
        /// <summary>
        /// Timer ticks spent on the current frame. It is compared with that frame's Waitframe.
        /// </summary>
        private int nowtime = 0;
        private int framepos = 0;

        /// <summary>
        /// -1 until a mode button is clicked, then 0 (default), 1 (talk) or 2 (blink).
        /// BindDataToPRAF uses it to choose the frame layout.
        /// </summary>
        public int mode = -1;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Panel panelStep1;
        private System.Windows.Forms.Panel panelStep3;
        private System.Windows.Forms.Panel panelStep2;
        private System.Windows.Forms.Label lblStep1Name;
        private System.Windows.Forms.Label lblStep1Show;
        private System.Windows.Forms.Button btnStep1to2;
        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.Button btnFIlesChoose;
        private System.Windows.Forms.Button btnStep2To3;
        private System.Windows.Forms.Label lblStep2Name;
        private System.Windows.Forms.Button btnManual;
        private System.Windows.Forms.Label lblShowtips;
        private System.Windows.Forms.Button btnAutoBlink;
        private System.Windows.Forms.Button btnAutoTalk;
        private System.Windows.Forms.Button btnStep3ToEnd;
        private System.Windows.Forms.Label lblStep3Name;
        private System.Windows.Forms.PictureBox pbShow;
        private System.Windows.Forms.Timer timerPlay;

        public AutoForm()
        {
            InitializeComponent();

            // Step 1 is marked as current on open.
            button1.ForeColor = System.Drawing.Color.White;
            button1.BackColor = System.Drawing.Color.Orange;
            button2.ForeColor = System.Drawing.Color.Black;
            button2.BackColor = System.Drawing.Color.White;
            button3.ForeColor = System.Drawing.Color.Black;
            button3.BackColor = System.Drawing.Color.White;

            // Creates the overlay that pbShow_Paint draws over the preview.
            imageBtnP = new ImageButton(imagePlay, 419, 208, true);
        }
        /// <summary>
        /// With two or more files, loads thumbnails, shows the count and estimated size, and
        /// enables the next step. With one file, FilePaths still holds that file, but the next
        /// button stays disabled and the list is left untouched.
        /// </summary>
        private void btnFIlesChoose_Click(object sender, EventArgs e)
        {
            OpenFileDialog fbd = new OpenFileDialog();
            fbd.Title = "请选择文件";
            fbd.Filter = "图片文件(*.jpg,*.png,*.bmp)|*.jpg;*.png;*.bmp";
            fbd.Multiselect = true;
            // Cleared first, so cancelling the dialog leaves no earlier selection behind.
            FilePaths = null;
            btnStep1to2.Enabled = false;

            if (fbd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                FilePaths = fbd.FileNames;
                // One image cannot be animated. Only two or more files are listed and enable the
                // next step.
                if (FilePaths.Length == 1)
                {
                    MessageBox.Show("您只选择了一张图片橙娘没办法把它弄动啦(╯>□<)╯︵┻━┻", "提示");
                }
                else
                {
                    long length = 0;

                    // Clear removes earlier items and columns, so a reselection replaces the list
                    // instead of appending to it.
                    listView1.Clear();
                    ImageList imageList = new ImageList();
                    imageList.ImageSize = new Size(160, 90);

                    for (int i = 0; i < FilePaths.Length; i++)
                    {
                        // Every file is decoded here once for its thumbnail. The ImageList stores
                        // each image at its 160x90 ImageSize.
                        imageList.Images.Add(Image.FromFile(FilePaths[i]));
                        length += FileClass.FileSizeByte(FilePaths[i]);
                    }
                    listView1.SmallImageList = imageList;
                    listView1.LargeImageList = imageList;
                    for (int i = 0; i < imageList.Images.Count; i++)
                    {
                        ListViewItem listViewItem = new ListViewItem();
                        listViewItem.ImageIndex = i;
                        // The item text is the file's position, which is also its frame order in
                        // the animation.
                        listViewItem.Text = i.ToString();
                        listView1.Items.Add(listViewItem);
                    }
                    listView1.Visible = true;

                    // The size estimate is the sum of the input file sizes in MB with two
                    // decimals. For example, 3,145,728 bytes shows as "3.00".
                    string lengths = string.Format("{0:F}", length / 1024.0 / 1024.0);
                    lblStep1Show.Visible = true;
                    lblStep1Show.Text = "您共选择了" + FilePaths.Length + "个文件，生成大小约" + lengths + "mb";
                    btnStep1to2.Enabled = true;

                    // After a valid selection the choose button shrinks, moves to the bottom row
                    // beside the next button at (843, 520), and is relabeled for reselecting.
                    btnFIlesChoose.Size = new Size(105, 39);
                    btnFIlesChoose.Location = new Point(730, 520);
                    btnFIlesChoose.Text = "重新选择";

                    // The first selected file supplies the default name offered on export.
                    oafName = FileClass.getFileNameEx(FilePaths[0]);

                }

            }
        }
        /// <summary>
        /// Marks step 2 in the indicator and raises panelStep2, which covers the other docked
        /// panels.
        /// </summary>
        private void BringStep1ToStep2()
        {
            button1.ForeColor = System.Drawing.Color.Black;
            button1.BackColor = System.Drawing.Color.White;
            button2.ForeColor = System.Drawing.Color.White;
            button2.BackColor = System.Drawing.Color.Orange;
            button3.ForeColor = System.Drawing.Color.Black;
            button3.BackColor = System.Drawing.Color.White;
            panelStep2.BringToFront();
        }
        private void btnStep1to2_Click(object sender, EventArgs e)
        {
            BringStep1ToStep2();
        }
        /// <summary>
        /// The three mode handlers differ only in the code they store: 1 here, 2 for blink and 0
        /// for default. SecondButtonClick then does the shared highlighting.
        /// </summary>
        private void btnAutoTalk_Click(object sender, EventArgs e)
        {
            mode = 1;
            SecondButtonClick((Button)sender);
        }

        private void btnAutoBlink_Click(object sender, EventArgs e)
        {
            mode = 2;
            SecondButtonClick((Button)sender);
        }

        private void btnManual_Click(object sender, EventArgs e)
        {
            mode = 0;
            SecondButtonClick((Button)sender);
        }
        /// <summary>
        /// Enables step 3 and highlights only the clicked mode button.
        /// </summary>
        private void SecondButtonClick(Button _btn)
        {
            btnStep2To3.Enabled = true;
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
        /// Hovering shows the tip for that mode. showTipsEnd_MouseLeave switches it back to the
        /// clicked mode's tip.
        /// </summary>
        private void btnAutoTalk_MouseEnter(object sender, EventArgs e)
        {
            lblShowtips.Visible = true;
            lblShowtips.Text = "适合配合人物说话时使用，约每张图片停顿3帧后播放下一张。\n播放至最后一张时会等待一段时间。";
        }

        private void btnAutoBlink_MouseEnter(object sender, EventArgs e)
        {
            lblShowtips.Visible = true;
            lblShowtips.Text = "适合在人物闲时使用，约每张图片停顿2帧后播放下一帧。\n播放至最后一张时逆序播放至第一张并等待一段时间。";
        }

        private void btnManual_MouseEnter(object sender, EventArgs e)
        {
            lblShowtips.Visible = true;
            lblShowtips.Text = "默认帧速，适合循环播放。";
        }

        /// <summary>
        /// Restores the tip of the mode that was clicked. While mode is still -1, none matches and
        /// the last hover text stays.
        /// </summary>
        private void showTipsEnd_MouseLeave(object sender, EventArgs e)
        {
            switch (mode)
            {
                case 0:
                    lblShowtips.Text = "默认帧速，适合循环播放。";
                    break;
                case 1:
                    lblShowtips.Text = "适合配合人物说话时使用，约每张图片停顿3帧后播放下一张。\n播放至最后一张时会等待一段时间。";
                    break;
                case 2:
                    lblShowtips.Text = "适合在人物闲时使用，约每张图片停顿2帧后播放下一帧。\n播放至最后一张时逆序播放至第一张并等待一段时间。";
                    break;
            }
        }

        /// <summary>
        /// Runs on the worker thread and only fills _bgBitmap, bitmaps and isPng. All serialization
        /// and UI work waits for CompleteWork. Any exception here, such as an unreadable file, ends
        /// the run and reaches CompleteWork as e.Error. e.Result is overwritten on every report and
        /// ends as 99; CompleteWork does not read it.
        /// </summary>
        public void DoWork(object sender, DoWorkEventArgs e)
        {
            // The first report carries the counter's current value, which is 0 on a fresh run.
            e.Result = ProcessProgress(bkWorker, e);

            bitmaps = new List<Bitmap>();
            isPng = false;
            for (int i = 0; i < FilePaths.Length; i++)
            {
                bitmaps.Add(new Bitmap(FilePaths[i]));
            }
            // The shared background has to exist before any difference part is computed, because
            // each part is taken against it. That is why the files are read twice.
            _bgBitmap = ImageClass.AnalysisSamePartFormBitmaps(bitmaps);
            bitmaps.Clear();
            for (int i = 0; i < FilePaths.Length; i++)
            {
                // Only the exact lower-case and upper-case spellings of the extension are tested,
                // so any mixed-case spelling keeps JPEG output.
                if (FileClass.getEndFile(FilePaths[i]).Contains("png") || FileClass.getEndFile(FilePaths[i]).Contains("PNG"))
                    isPng = true;
                // Each stored part is that image's difference against the shared background, so
                // the parts stay in file order, which is also frame order.
                bitmaps.Add(ImageClass.AnalysisDifferentPartFormBitmaps(_bgBitmap, new Bitmap(FilePaths[i]), null));
                // Progress rises by 10 per image but stops at 80. Three images report 10, 20 and
                // 30, and eight or more reach 80. After the loop it jumps to 99. The final 100 is
                // never reported.
                if (nowValue < 80)
                {
                    nowValue += 10;
                    e.Result = ProcessProgress(bkWorker, e);
                }
            }
            nowValue = 99;
            GC.Collect();
            e.Result = ProcessProgress(bkWorker, e);

            nowValue = 100;
        }

        public void ProgessChanged(object sender, ProgressChangedEventArgs e)
        {
            // Reads the shared counter instead of the event's percentage. Both carry the same
            // value, since ReportProgress is always passed nowValue.
            notifyForm.Increase(nowValue);
        }

        /// <summary>
        /// Runs on the UI thread. On error it closes the progress dialog, which lets
        /// BringStep2ToStep3's ShowDialog return, and leaves the wizard on step 2.
        /// </summary>
        public void CompleteWork(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                notifyForm.Close();
                MessageBox.Show(e.Error.Message, "提示");
                nowValue = 0;
                return;
            }
            // This runs on the UI thread after DoWork. The file name of the first image becomes
            // the animation name, and mode is 0, 1 or 2 here because step 3 is only enabled after
            // a mode is picked.
            BindDataToPRAF(FileClass.getFileNameEx(FilePaths[0]), _bgBitmap, bitmaps, isPng, mode, "星河游戏");
            bitmaps.Clear();

            // The first frame is shown right away, before the full preview list is built.
            pbShow.Image = MakeFrame(0);
            ShowBitmaps.Clear();
            // A fresh list replaces the old one, so frames from an earlier run are not kept.
            ShowBitmaps = new List<Bitmap>();
            // Every preview frame is composed once up front, so the timer only swaps bitmaps and
            // never decodes.
            for (int i = 0; i < oraf.Actions[0].Frames.Count; i++)
            {
                ShowBitmaps.Add(MakeFrame(i));
            }

            GC.Collect();
            MessageBox.Show("处理完毕!");
            notifyForm.Close();

            button1.ForeColor = System.Drawing.Color.Black;
            button1.BackColor = System.Drawing.Color.White;
            button2.ForeColor = System.Drawing.Color.Black;
            button2.BackColor = System.Drawing.Color.White;
            button3.ForeColor = System.Drawing.Color.White;
            button3.BackColor = System.Drawing.Color.Orange;
            panelStep3.BringToFront();
            // Refresh repaints the preview and, through pbShow_Paint, the overlay button.
            pbShow.Refresh();

            // Resets the counter so a later run starts its progress from zero.
            nowValue = 0;
        }
        /// <summary>
        /// Returns -1 once the counter reaches 100, otherwise the current value.
        /// </summary>
        private int ProcessProgress(object sender, DoWorkEventArgs e)
        {
            // ReportProgress needs WorkerReportsProgress to be true, which BringStep2ToStep3 sets
            // before starting the worker.
            bkWorker.ReportProgress(nowValue);
            Thread.Sleep(1);

            if (nowValue == 100) return -1;
            else return nowValue;
        }
        /// <summary>
        /// Sets the worker's options and handlers, starts it, then blocks in the progress dialog.
        /// The dialog's modal loop keeps pumping messages, so ProgressChanged and
        /// RunWorkerCompleted still reach the UI thread while it is open.
        /// </summary>
        private void BringStep2ToStep3()
        {
            bkWorker.WorkerReportsProgress = true;
            bkWorker.WorkerSupportsCancellation = true;
            bkWorker.DoWork += new DoWorkEventHandler(DoWork);
            bkWorker.ProgressChanged += new ProgressChangedEventHandler(ProgessChanged);
            bkWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(CompleteWork);
            notifyForm.StartPosition = FormStartPosition.CenterParent;
            // The worker starts before the dialog is shown, because ShowDialog does not return
            // until CompleteWork closes the dialog.
            bkWorker.RunWorkerAsync();

            // ShowDialog blocks here until CompleteWork closes the progress form, so the user
            // cannot touch the wizard while the images are processed.
            notifyForm.ShowDialog();
        }

        private void btnStep2To3_Click(object sender, EventArgs e)
        {
            BringStep2ToStep3();
        }

        /// <summary>
        /// Serializes the whole animation: the check code, version 1, "Author", the author, the
        /// name, the background's size and bytes, one action (name, frame count, then a wait and
        /// image index per frame), and last the image table (count, then a length and bytes per
        /// image). The image table is built before the frames but appended after them, so it ends
        /// up last in the file.
        /// </summary>
        public void BindDataToPRAF(string _name, Bitmap _bg, List<Bitmap> parts, bool isPng = false, int _mode = 0, string _author = "星河游戏")
        {
            List<byte> b = new List<byte>();
            lock (b)
            {
                const string QcheckCode = "OAIF00";
                b.AddRange(Encoding.Default.GetBytes(QcheckCode));//写入OAIF验证码
                WriteData.writeInt(b, 1);//写入大版本号
                WriteData.writeString(b, "Author");
                WriteData.writeString(b, _author);
                WriteData.writeString(b, _name);

                using (MemoryStream stream = new MemoryStream())
                {
                    // A single .png among the inputs makes every image, background and parts
                    // alike, be encoded as PNG. Otherwise all of them are encoded as JPEG.
                    if (isPng)
                        _bg.Save(stream, ImageFormat.Png);
                    else
                        _bg.Save(stream, ImageFormat.Jpeg);
                    // The encoded background bytes, written after their length.
                    byte[] buffer = stream.ToArray();
                    WriteData.writeInt(b, buffer.Length);//写入大小
                    using (MemoryStream decodeStream = new MemoryStream(buffer))
                    {
                        // The preview background is decoded from the same encoded bytes that go
                        // into the file, so the preview shows any JPEG loss exactly as it will be
                        // saved.
                        using (Image decoded = Image.FromStream(decodeStream))
                        {
                            bgBitmap = new Bitmap(decoded);
                        }
                        decodeStream.Flush();
                    }
                    b.AddRange(buffer);//写入背景图
                }
                //写入动作列表
                WriteData.writeInt(b, 1);
                //写入图片列表
                List<byte[]> imglist = new List<byte[]>();
                // The image table is built in its own list so it can be appended after the frame
                // list at the end.
                List<byte> imgtemp = new List<byte>();
                // Maps each part index to an image slot in imglist. The blink layout adds mirrored
                // keys to it later.
                Hashtable indexht = new Hashtable();

                for (int i = 0; i < parts.Count; i++)
                {
                    using (MemoryStream streams = new MemoryStream())
                    {
                        if (isPng)
                            parts[i].Save(streams, ImageFormat.Png);
                        else
                            parts[i].Save(streams, ImageFormat.Jpeg);
                        byte[] buffer = streams.ToArray();
                        // Parts whose encoded bytes match an earlier one share its image slot.
                        // Parts A, B, A give imglist [A, B] and indexht {0:0, 1:1, 2:0}, so
                        // indexht always has one key per part, in part order.
                        int findindex = AlgorithmClass.FindBytesIndexInByteList(imglist, buffer);
                        if (findindex == -1)
                        {
                            imglist.Add(buffer);
                            indexht.Add(i, imglist.Count - 1);
                        }
                        else
                        {
                            indexht.Add(i, findindex);
                        }
                        streams.Flush();
                    }
                }
                // The table starts with the number of distinct images, which can be fewer than the
                // number of parts.
                WriteData.writeInt(imgtemp, imglist.Count);
                for (int i = 0; i < imglist.Count; i++)
                {
                    WriteData.writeInt(imgtemp, imglist[i].Length);
                    imgtemp.AddRange(imglist[i]);
                }
                //写入帧列表
                int waittimes = 5;
                string actionname = "默认";
                switch (_mode)
                {
                    case 0: waittimes = 5; actionname = "默认";
                        WriteData.writeString(b, actionname);
                        WriteData.writeInt(b, indexht.Count);//帧个数
                        for (int i = 0; i < parts.Count; i++)
                        {
                            WriteData.writeInt(b, waittimes);//停顿速率
                            WriteData.writeInt(b, Convert.ToInt32(indexht[i]));
                        }
                        break;
                    // Every part is shown for 3 ticks, then one extra frame goes back to the first
                    // part's image and holds it for 20 ticks. With 3 parts that is 4 frames.
                    case 1: waittimes = 3; actionname = "说话";
                        WriteData.writeString(b, actionname);
                        WriteData.writeInt(b, indexht.Count + 1);//帧个数
                        for (int i = 0; i < indexht.Count; i++)
                        {
                            WriteData.writeInt(b, waittimes);//停顿速率
                            WriteData.writeInt(b, Convert.ToInt32(indexht[i]));
                        }
                        WriteData.writeInt(b, 20);
                        WriteData.writeInt(b, Convert.ToInt32(indexht[0]));
                        break;
                    case 2: waittimes = 2; actionname = "眨眼";
                        for (int i = 0; i < parts.Count; i++)
                        {
                            // Appends the parts in reverse to get a ping-pong. With 3 parts, keys
                            // 3, 4, 5 take the slots of parts 2, 1, 0, which gives 6 frames plus
                            // the closing pause frame, 7 in all.
                            indexht.Add(parts.Count + i, indexht[parts.Count - i - 1]);
                        }
                        WriteData.writeString(b, actionname);
                        WriteData.writeInt(b, indexht.Count + 1);//帧个数
                        // For parts A, B and C the blink frames are A B C C B A, each held for 2
                        // ticks, followed by A held for 40.
                        for (int i = 0; i < indexht.Count; i++)
                        {
                            WriteData.writeInt(b, waittimes);//停顿速率
                            WriteData.writeInt(b, Convert.ToInt32(indexht[i]));
                        }
                        WriteData.writeInt(b, 40);
                        WriteData.writeInt(b, Convert.ToInt32(indexht[0]));
                        break;
                    default: waittimes = 5; actionname = "默认";
                        WriteData.writeString(b, actionname);
                        WriteData.writeInt(b, indexht.Count);//帧个数
                        for (int i = 0; i < parts.Count; i++)
                        {
                            WriteData.writeInt(b, waittimes);//停顿速率
                            WriteData.writeInt(b, Convert.ToInt32(indexht[i]));
                        }
                        break;
                }
                // The image table goes last, after the single action's frame list.
                b.AddRange(imgtemp);
                // From here on, preview and export read everything back from oraf, not from parts.
                oraf = new ORGAnimationFormat(WriteData.listToByte(b));

            }
        }
        /// <summary>
        /// Draws the background and then the frame's part on top, both at the origin. The result
        /// always has the background's size.
        /// </summary>
        public Bitmap MakeFrame(int _index = 0)
        {
            Bitmap resultBitmap = new Bitmap(bgBitmap.Width, bgBitmap.Height);
            Graphics graphics = Graphics.FromImage(resultBitmap);

            using (MemoryStream streams = new MemoryStream(oraf.GetImageBytes(0, _index)))
            {
                // The stored part is decoded from its bytes in oraf, so the preview shows the
                // encoded image as it will be saved.
                Bitmap _bitmap = (Bitmap)Image.FromStream(streams);
                graphics.DrawImage(bgBitmap, new System.Drawing.Point(0, 0));
                graphics.DrawImage(_bitmap, new System.Drawing.Point(0, 0));
                streams.Flush();
            }
            return resultBitmap;
        }

        private void pbShow_Click(object sender, EventArgs e)
        {
            // Stopping also rewinds to the first frame, and starting always plays from the first
            // frame with a fresh tick count.
            if (isPlay)
            {
                timerPlay.Stop();
                timerPlay.Enabled = false;
                framepos = 0;
                isPlay = false;
                // Stopping installs the imagePause set and starting installs the imagePlay set.
                // The overlay reflects the change on the Refresh below.
                imageBtnP = new ImageButton(imagePause, 419, 208, true);
            }
            else
            {
                timerPlay.Enabled = true;
                nowtime = 0;
                framepos = 0;
                timerPlay.Start();
                isPlay = true;
                imageBtnP = new ImageButton(imagePlay, 419, 208, true);
            }
            pbShow.Refresh();
        }

        /// <summary>
        /// With mode 1 and 3 parts the waits are 3, 3, 3 and 20. One full cycle is therefore 29
        /// ticks, which is 1.45 s at the 50 ms interval.
        /// </summary>
        private void timerPlay_Tick(object sender, EventArgs e)
        {
            nowtime++;

            // Waitframe counts timer ticks of 50 ms. A wait of 3 shows a frame for 150 ms, 5 for
            // 250 ms, 20 for 1 s and 40 for 2 s. After the last frame playback wraps to the first.
            if (nowtime == oraf.Actions[0].Frames[framepos].Waitframe)
            {
                framepos++;
                nowtime = 0;
            }
            // Wraps before indexing, so ShowBitmaps is never read past its last frame.
            if (framepos >= oraf.Actions[0].Frames.Count)
            {
                framepos = 0;
            }
            pbShow.Image = ShowBitmaps[framepos];
            pbShow.Refresh();
        }

        /// <summary>
        /// PictureBox draws its image before raising Paint, so the overlay appears on top of the
        /// current frame.
        /// </summary>
        private void pbShow_Paint(object sender, PaintEventArgs e)
        {
            imageBtnP.drawButton(e.Graphics, 0, 0);
        }

        /// <summary>
        /// Repaints on every move so the overlay is redrawn after moveIn has handled the pointer
        /// position.
        /// </summary>
        private void pbShow_MouseMove(object sender, MouseEventArgs e)
        {
            if (imageBtnP.moveIn(e, 1, 0, 0))
            {
            }
            pbShow.Refresh();
        }

        /// <summary>
        /// Cancelling the save dialog writes nothing and keeps the wizard open on the preview.
        /// </summary>
        private void btnStep3ToEnd_Click(object sender, EventArgs e)
        {
            SaveFileDialog fbd = new SaveFileDialog();
            // Creates the project's Oafs folder first so the dialog can open in it. The wizard
            // closes only after a file has been written.
            FileClass.BulidDir(TempVar.ProjectPath + "\\Graphics\\Oafs\\");
            fbd.InitialDirectory = TempVar.ProjectPath + "\\Graphics\\Oafs\\";
            fbd.Filter = "oaf动画文件(*.oaf)|*.oaf";
            fbd.Title = "导出星河动画文件";
            fbd.FileName = oafName;

            string path = "";
            if (fbd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                path = fbd.FileName;
                // The bytes built by BindDataToPRAF are written through oraf.
                oraf.ToFile(path);
                MessageBox.Show("生成成功！>_<");
                Close();
            }

        }

        /// <summary>
        /// components holds timerPlay, because the timer was created with that container, so
        /// disposing it here also releases the timer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the controls. All three step panels are docked Fill in
        /// splitContainer1.Panel1. panelStep1 is added first, which puts it at the front, so step 1
        /// shows on open without any BringToFront. Panel2 holds the numbered indicator buttons and
        /// their dotted separators. The indicator buttons have no click handlers and only show the
        /// current step. timerPlay ticks every 50 ms and is registered in components.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AutoForm));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.panelStep3 = new System.Windows.Forms.Panel();
            this.btnStep3ToEnd = new System.Windows.Forms.Button();
            this.lblStep3Name = new System.Windows.Forms.Label();
            this.pbShow = new System.Windows.Forms.PictureBox();
            this.panelStep2 = new System.Windows.Forms.Panel();
            this.btnManual = new System.Windows.Forms.Button();
            this.lblShowtips = new System.Windows.Forms.Label();
            this.btnAutoBlink = new System.Windows.Forms.Button();
            this.btnAutoTalk = new System.Windows.Forms.Button();
            this.btnStep2To3 = new System.Windows.Forms.Button();
            this.lblStep2Name = new System.Windows.Forms.Label();
            this.panelStep1 = new System.Windows.Forms.Panel();
            this.btnFIlesChoose = new System.Windows.Forms.Button();
            this.listView1 = new System.Windows.Forms.ListView();
            this.btnStep1to2 = new System.Windows.Forms.Button();
            this.lblStep1Show = new System.Windows.Forms.Label();
            this.lblStep1Name = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.button3 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.timerPlay = new System.Windows.Forms.Timer(this.components);
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.panelStep3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbShow)).BeginInit();
            this.panelStep2.SuspendLayout();
            this.panelStep1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.panelStep1);
            this.splitContainer1.Panel1.Controls.Add(this.panelStep3);
            this.splitContainer1.Panel1.Controls.Add(this.panelStep2);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.label2);
            this.splitContainer1.Panel2.Controls.Add(this.label1);
            this.splitContainer1.Panel2.Controls.Add(this.button3);
            this.splitContainer1.Panel2.Controls.Add(this.button2);
            this.splitContainer1.Panel2.Controls.Add(this.button1);
            this.splitContainer1.Size = new System.Drawing.Size(960, 741);
            this.splitContainer1.SplitterDistance = 568;
            this.splitContainer1.TabIndex = 0;
            // 
            // panelStep3
            // 
            this.panelStep3.Controls.Add(this.btnStep3ToEnd);
            this.panelStep3.Controls.Add(this.lblStep3Name);
            this.panelStep3.Controls.Add(this.pbShow);
            this.panelStep3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelStep3.Location = new System.Drawing.Point(0, 0);
            this.panelStep3.Name = "panelStep3";
            this.panelStep3.Size = new System.Drawing.Size(960, 568);
            this.panelStep3.TabIndex = 2;
            // 
            // btnStep3ToEnd
            // 
            this.btnStep3ToEnd.Location = new System.Drawing.Point(843, 520);
            this.btnStep3ToEnd.Name = "btnStep3ToEnd";
            this.btnStep3ToEnd.Size = new System.Drawing.Size(105, 39);
            this.btnStep3ToEnd.TabIndex = 7;
            this.btnStep3ToEnd.Text = "完成";
            this.btnStep3ToEnd.UseVisualStyleBackColor = true;
            this.btnStep3ToEnd.Click += new System.EventHandler(this.btnStep3ToEnd_Click);
            // 
            // lblStep3Name
            // 
            this.lblStep3Name.AutoSize = true;
            this.lblStep3Name.Font = new System.Drawing.Font("黑体", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblStep3Name.Location = new System.Drawing.Point(12, 9);
            this.lblStep3Name.Name = "lblStep3Name";
            this.lblStep3Name.Size = new System.Drawing.Size(202, 24);
            this.lblStep3Name.TabIndex = 6;
            this.lblStep3Name.Text = "第三步，预览输出";
            // 
            // pbShow
            // 
            this.pbShow.Location = new System.Drawing.Point(0, 37);
            this.pbShow.Name = "pbShow";
            this.pbShow.Size = new System.Drawing.Size(960, 540);
            this.pbShow.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbShow.TabIndex = 8;
            this.pbShow.TabStop = false;
            this.pbShow.Click += new System.EventHandler(this.pbShow_Click);
            this.pbShow.Paint += new System.Windows.Forms.PaintEventHandler(this.pbShow_Paint);
            this.pbShow.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pbShow_MouseMove);
            // 
            // panelStep2
            // 
            this.panelStep2.Controls.Add(this.btnManual);
            this.panelStep2.Controls.Add(this.lblShowtips);
            this.panelStep2.Controls.Add(this.btnAutoBlink);
            this.panelStep2.Controls.Add(this.btnAutoTalk);
            this.panelStep2.Controls.Add(this.btnStep2To3);
            this.panelStep2.Controls.Add(this.lblStep2Name);
            this.panelStep2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelStep2.Location = new System.Drawing.Point(0, 0);
            this.panelStep2.Name = "panelStep2";
            this.panelStep2.Size = new System.Drawing.Size(960, 568);
            this.panelStep2.TabIndex = 1;
            // 
            // btnManual
            // 
            this.btnManual.BackColor = System.Drawing.Color.White;
            this.btnManual.FlatAppearance.BorderSize = 0;
            this.btnManual.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnManual.Font = new System.Drawing.Font("黑体", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnManual.Location = new System.Drawing.Point(576, 131);
            this.btnManual.Name = "btnManual";
            this.btnManual.Size = new System.Drawing.Size(200, 200);
            this.btnManual.TabIndex = 14;
            this.btnManual.Text = "默认模式";
            this.btnManual.UseVisualStyleBackColor = false;
            this.btnManual.Click += new System.EventHandler(this.btnManual_Click);
            this.btnManual.MouseEnter += new System.EventHandler(this.btnManual_MouseEnter);
            this.btnManual.MouseLeave += new System.EventHandler(this.showTipsEnd_MouseLeave);
            // 
            // lblShowtips
            // 
            this.lblShowtips.AutoSize = true;
            this.lblShowtips.Font = new System.Drawing.Font("黑体", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblShowtips.Location = new System.Drawing.Point(167, 425);
            this.lblShowtips.Name = "lblShowtips";
            this.lblShowtips.Size = new System.Drawing.Size(129, 19);
            this.lblShowtips.TabIndex = 13;
            this.lblShowtips.Text = "我是一句提醒";
            this.lblShowtips.Visible = false;
            // 
            // btnAutoBlink
            // 
            this.btnAutoBlink.BackColor = System.Drawing.Color.White;
            this.btnAutoBlink.FlatAppearance.BorderSize = 0;
            this.btnAutoBlink.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAutoBlink.Font = new System.Drawing.Font("黑体", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnAutoBlink.Location = new System.Drawing.Point(370, 131);
            this.btnAutoBlink.Name = "btnAutoBlink";
            this.btnAutoBlink.Size = new System.Drawing.Size(200, 200);
            this.btnAutoBlink.TabIndex = 12;
            this.btnAutoBlink.Text = "眨眼模式";
            this.btnAutoBlink.UseVisualStyleBackColor = false;
            this.btnAutoBlink.Click += new System.EventHandler(this.btnAutoBlink_Click);
            this.btnAutoBlink.MouseEnter += new System.EventHandler(this.btnAutoBlink_MouseEnter);
            this.btnAutoBlink.MouseLeave += new System.EventHandler(this.showTipsEnd_MouseLeave);
            // 
            // btnAutoTalk
            // 
            this.btnAutoTalk.BackColor = System.Drawing.Color.White;
            this.btnAutoTalk.FlatAppearance.BorderSize = 0;
            this.btnAutoTalk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAutoTalk.Font = new System.Drawing.Font("黑体", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnAutoTalk.Location = new System.Drawing.Point(164, 131);
            this.btnAutoTalk.Name = "btnAutoTalk";
            this.btnAutoTalk.Size = new System.Drawing.Size(200, 200);
            this.btnAutoTalk.TabIndex = 11;
            this.btnAutoTalk.Text = "说话模式";
            this.btnAutoTalk.UseVisualStyleBackColor = false;
            this.btnAutoTalk.Click += new System.EventHandler(this.btnAutoTalk_Click);
            this.btnAutoTalk.MouseEnter += new System.EventHandler(this.btnAutoTalk_MouseEnter);
            this.btnAutoTalk.MouseLeave += new System.EventHandler(this.showTipsEnd_MouseLeave);
            // 
            // btnStep2To3
            // 
            this.btnStep2To3.Enabled = false;
            this.btnStep2To3.Location = new System.Drawing.Point(843, 520);
            this.btnStep2To3.Name = "btnStep2To3";
            this.btnStep2To3.Size = new System.Drawing.Size(105, 39);
            this.btnStep2To3.TabIndex = 5;
            this.btnStep2To3.Text = "下一步";
            this.btnStep2To3.UseVisualStyleBackColor = true;
            this.btnStep2To3.Click += new System.EventHandler(this.btnStep2To3_Click);
            // 
            // lblStep2Name
            // 
            this.lblStep2Name.AutoSize = true;
            this.lblStep2Name.Font = new System.Drawing.Font("黑体", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblStep2Name.Location = new System.Drawing.Point(12, 9);
            this.lblStep2Name.Name = "lblStep2Name";
            this.lblStep2Name.Size = new System.Drawing.Size(202, 24);
            this.lblStep2Name.TabIndex = 4;
            this.lblStep2Name.Text = "第二步，选择方式";
            // 
            // panelStep1
            // 
            this.panelStep1.Controls.Add(this.btnFIlesChoose);
            this.panelStep1.Controls.Add(this.listView1);
            this.panelStep1.Controls.Add(this.btnStep1to2);
            this.panelStep1.Controls.Add(this.lblStep1Show);
            this.panelStep1.Controls.Add(this.lblStep1Name);
            this.panelStep1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelStep1.Location = new System.Drawing.Point(0, 0);
            this.panelStep1.Name = "panelStep1";
            this.panelStep1.Size = new System.Drawing.Size(960, 568);
            this.panelStep1.TabIndex = 0;
            // 
            // btnFIlesChoose
            // 
            this.btnFIlesChoose.Location = new System.Drawing.Point(404, 254);
            this.btnFIlesChoose.Name = "btnFIlesChoose";
            this.btnFIlesChoose.Size = new System.Drawing.Size(210, 68);
            this.btnFIlesChoose.TabIndex = 5;
            this.btnFIlesChoose.Text = "选择文件";
            this.btnFIlesChoose.UseVisualStyleBackColor = true;
            this.btnFIlesChoose.Click += new System.EventHandler(this.btnFIlesChoose_Click);
            // 
            // listView1
            // 
            this.listView1.LabelWrap = false;
            this.listView1.Location = new System.Drawing.Point(4, 83);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(953, 418);
            this.listView1.TabIndex = 4;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.Visible = false;
            // 
            // btnStep1to2
            // 
            this.btnStep1to2.Enabled = false;
            this.btnStep1to2.Location = new System.Drawing.Point(843, 520);
            this.btnStep1to2.Name = "btnStep1to2";
            this.btnStep1to2.Size = new System.Drawing.Size(105, 39);
            this.btnStep1to2.TabIndex = 3;
            this.btnStep1to2.Text = "下一步";
            this.btnStep1to2.UseVisualStyleBackColor = true;
            this.btnStep1to2.Click += new System.EventHandler(this.btnStep1to2_Click);
            // 
            // lblStep1Show
            // 
            this.lblStep1Show.AutoSize = true;
            this.lblStep1Show.Font = new System.Drawing.Font("黑体", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblStep1Show.Location = new System.Drawing.Point(12, 520);
            this.lblStep1Show.Name = "lblStep1Show";
            this.lblStep1Show.Size = new System.Drawing.Size(214, 24);
            this.lblStep1Show.TabIndex = 2;
            this.lblStep1Show.Text = "您共选择了X个文件";
            this.lblStep1Show.Visible = false;
            // 
            // lblStep1Name
            // 
            this.lblStep1Name.AutoSize = true;
            this.lblStep1Name.Font = new System.Drawing.Font("黑体", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblStep1Name.Location = new System.Drawing.Point(12, 9);
            this.lblStep1Name.Name = "lblStep1Name";
            this.lblStep1Name.Size = new System.Drawing.Size(202, 24);
            this.lblStep1Name.TabIndex = 1;
            this.lblStep1Name.Text = "第一步，选择素材";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(532, 93);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(269, 12);
            this.label2.TabIndex = 9;
            this.label2.Text = "· · · · · · · · · · · · · · ·";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(155, 93);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(269, 12);
            this.label1.TabIndex = 8;
            this.label1.Text = "· · · · · · · · · · · · · · ·";
            // 
            // button3
            // 
            this.button3.BackColor = System.Drawing.Color.White;
            this.button3.FlatAppearance.BorderSize = 0;
            this.button3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button3.Font = new System.Drawing.Font("微软雅黑", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.button3.Location = new System.Drawing.Point(812, 60);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(85, 85);
            this.button3.TabIndex = 7;
            this.button3.Text = "3";
            this.button3.UseVisualStyleBackColor = false;
            // 
            // button2
            // 
            this.button2.BackColor = System.Drawing.Color.White;
            this.button2.FlatAppearance.BorderSize = 0;
            this.button2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button2.Font = new System.Drawing.Font("微软雅黑", 24F);
            this.button2.Location = new System.Drawing.Point(435, 60);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(85, 85);
            this.button2.TabIndex = 6;
            this.button2.Text = "2";
            this.button2.UseVisualStyleBackColor = false;
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.Color.White;
            this.button1.FlatAppearance.BorderSize = 0;
            this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button1.Font = new System.Drawing.Font("微软雅黑", 24F);
            this.button1.Location = new System.Drawing.Point(63, 60);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(85, 85);
            this.button1.TabIndex = 5;
            this.button1.Text = "1";
            this.button1.UseVisualStyleBackColor = false;
            // 
            // timerPlay
            // 
            this.timerPlay.Interval = 50;
            this.timerPlay.Tick += new System.EventHandler(this.timerPlay_Tick);
            // 
            // AutoForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(960, 741);
            this.Controls.Add(this.splitContainer1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AutoForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "动态图片制作器";
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            this.splitContainer1.ResumeLayout(false);
            this.panelStep3.ResumeLayout(false);
            this.panelStep3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbShow)).EndInit();
            this.panelStep2.ResumeLayout(false);
            this.panelStep2.PerformLayout();
            this.panelStep1.ResumeLayout(false);
            this.panelStep1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
