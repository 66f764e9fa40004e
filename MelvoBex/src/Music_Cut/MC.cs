/*
 * The handlers share one WaveOutEvent player and one AudioFileReader, which InitWaveOut creates
 * together and CloseWaveOut releases together; both fields being null means no file is open. The
 * chosen path lives in lblOpen.Tag. Opening a file only reads its length into totalTime, and
 * playback, cut-point setting, previewing and cutting each reopen the file through InitWaveOut.
 * While playing, a timer turns the reader's CurrentTime into a 0–100 track-bar value and a
 * playhead X on a 556-pixel timeline. The cut-point handlers read that position, or a typed time,
 * to place the red markers. Cutting and previewing copy a byte range of the source, found by
 * scaling CutPosition results to the file length, into the output file or a cache file.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using MelvoBex.Control;
using MelvoBex.Properties;
using MelvoBex.Root;
using NAudio.Wave;
using NAudio.Wave.SampleProviders;

namespace MelvoBex.Music_Cut
{
    /// <summary>
    /// This window trims an MP3 with NAudio. It plays the file with a two-channel level display and
    /// a timeline, lets the user set start and end points, previews the segment from a cache file,
    /// and writes the segment as a new MP3. Cut points are kept in seconds in cut_pA and cut_pB.
    /// </summary>
    public class MC : Form
    {
        /// <summary>
        /// A failed load in InitWaveOut leaves waveOut set and audioFileReader null, which is why
        /// most handlers test both fields.
        /// </summary>
        private IWavePlayer waveOut;
        private AudioFileReader audioFileReader;
        private Label labCurrentTime;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private ToolTip toolTip1;
        private Label labTotalTime;
        private Label label8;
        private Label labPause;
        private Label lblCutPositionA;
        private Label lblCutPositionB;
        private Label lblPlayCutMusic;
        private Label labCut;
        public Panel panelClose;
        private Label label7;
        private Button button2;
        private Button button1;
        public Label labPlay;
        /// <summary>
        /// The timer is started by play and resume, and stopped by pause, by stop, and by its own
        /// tick when nothing is open. The designer sets no interval, so it ticks at the default 100
        /// ms.
        /// </summary>
        private Timer timerCurrentTime;
        private TrackBar tBPosition;
        private Label lblOpen;
        private Label lblOutput;
        private Label label1;
        private TextBox txtMusicName;
        private Label label6;
        private Panel panel1;
        private Label label9;
        private Label label10;
        private Label lblRed;
        private Label lblpB_p;
        private Label lblpA_p;
        /// <summary>
        /// Both painters receive values only through AddMax, from the pre-volume meter, while audio
        /// plays.
        /// </summary>
        private WaveformPainter waveformPainter1;
        private WaveformPainter waveformPainter2;
        private Label lblpA_t;
        private Label lblpB_t;
        private TextBox txtPositionA;
        private Label lblCutTime;
        private TextBox txtPositionB;
        private Label label11;
        /// <summary>
        /// ReleaseCapture and SendMessage come from user32 and are called only by
        /// FormDrag_MouseDown.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();

        [DllImport("user32.dll")]
        public static extern bool SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);
        /// <summary>
        /// A null, empty or missing path leaves lblOpen.Tag null, so every handler that needs a
        /// file shows the no-music message until one is chosen in the open dialog.
        /// </summary>
        public MC(string musicName)
        {
            InitializeComponent();
            // The button outline is 5 px smaller than labCut in width and height, leaving space
            // free on the right and bottom.
            roundedRect1 = getRetPath(
                new Rectangle(0, 0, this.labCut.Width - 5, this.labCut.Height - 5), 5);
            if(musicName != null && musicName != "" && File.Exists(musicName))
            {
                lblpA_p.Visible = false;
                lblpA_t.Visible = false;
                lblpB_p.Visible = false;
                lblpB_t.Visible = false;
                lblOpen.Text = CutLblOpen(musicName);
                txtPositionA.Text = "00:00:00.000";
                txtPositionB.Text = "00:00:00.000";
                cut_pA = 0;
                cut_pB = 0;
                lblCutTime.Text = "00:00:00.000";
                labCurrentTime.Text = "00:00:00.000";// 当前位置
                // X 4 is the playhead's start on the timeline panel, the same offset the timer
                // adds to its computed position.
                this.lblRed.Location = new Point(4, 0);
                // The reader is opened only to read the total length and is then closed again;
                // playback reopens the file from lblOpen.Tag.
                InitWaveOut(musicName);
                if (audioFileReader != null)
                    labTotalTime.Text = TimerFormat(audioFileReader.TotalTime);
                // If the reader could not be opened, labTotalTime keeps its old text and totalTime
                // copies it.
                totalTime = labTotalTime.Text;
                CloseWaveOut();
            }
  
        }
        /// <summary>
        /// Only *.mp3 files are offered, starting in the project's Audio folder. Cancelling, or
        /// choosing a file that no longer exists, changes nothing; otherwise the form is reset just
        /// as the constructor does it.
        /// </summary>
        private void OpenDialog_Click(object sender, EventArgs e)
        {
            OpenFileDialog Openfile = new OpenFileDialog();
            Openfile.Title = "选择音乐";
            Openfile.InitialDirectory = TempVar.Pdata.Project_path + @"\Audio\";
            Openfile.Filter = @"音乐文件|*.mp3";
            Openfile.FilterIndex = 1;
            if (Openfile.ShowDialog() == DialogResult.OK)
            {
                if (Openfile.FileName != null && Openfile.FileName != "" && File.Exists(Openfile.FileName))
                {
                    // The previous file's player and reader are released before the form is reset
                    // for the new file.
                    CloseWaveOut();
                    // Hiding all four markers marks both cut points as unset for the cut, preview
                    // and end-point checks.
                    lblpA_p.Visible = false;
                    lblpA_t.Visible = false;
                    lblpB_p.Visible = false;
                    lblpB_t.Visible = false;
                    lblOpen.Text = CutLblOpen(Openfile.FileName);
                    txtPositionA.Text = "00:00:00.000";
                    txtPositionB.Text = "00:00:00.000";
                    cut_pA = 0;
                    cut_pB = 0;
                    lblCutTime.Text = "00:00:00.000";
                    labCurrentTime.Text = "00:00:00.000";// 当前位置
                    this.lblRed.Location = new Point(4, 0);
                    InitWaveOut(Openfile.FileName);
                    if (audioFileReader != null)
                        labTotalTime.Text = TimerFormat(audioFileReader.TotalTime);
                    totalTime = labTotalTime.Text;
                    CloseWaveOut();
                }
            }
        }
        /// <summary>
        /// If InitWaveOut fails, nothing plays and the timer is left as it was.
        /// </summary>
        private void PlayWaveOut(string musicName)
        {
            if (InitWaveOut(musicName))
            {
                waveOut.Play();
                labPlay.Image = Resources.Pause;
                // For a preview this shows the cache file's length, which lblPlayCutMusic_Click
                // then replaces with the segment length.
                labTotalTime.Text = TimerFormat(audioFileReader.TotalTime);
                this.timerCurrentTime.Start(); // 音乐进度计时器
            }
        }
        /// <summary>
        /// The order is device, then reader, then Init. Each failure shows the exception message
        /// and returns false. A reader failure also re-enables the cut controls, shows the markers
        /// and clears isCutMusic, as happens at the end of a preview.
        /// </summary>
        private bool InitWaveOut(string musicName)
        {
            try
            {
                // CreateWaveOut closes any open player and reader before making a new device, so
                // each call starts from scratch.
                CreateWaveOut();
            }
            catch (Exception driverCreateException)
            {
                // After a device failure no reader has been opened yet, so audioFileReader is null
                // on return.
                MessageBox.Show(String.Format("{0}", driverCreateException.Message));
                return false;
            }


            ISampleProvider sampleChannel = null;
            try
            {
                sampleChannel = CreateInputStream(musicName);
            }
            catch (Exception createException)
            {
                MessageBox.Show(String.Format("{0}", createException.Message), "错误加载文件提示");
                lblpA_p.Visible = true;
                lblpA_t.Visible = true;
                lblpB_p.Visible = true;
                lblpB_t.Visible = true;
                this.lblCutPositionA.Enabled = true;
                this.lblCutPositionB.Enabled = true;
                this.lblPlayCutMusic.Enabled = true;
                this.labCut.Enabled = true;
                this.isCutMusic = false;
                labCurrentTime.Text = "00:00:00.000";// 当前位置
                labTotalTime.Text = totalTime;
                this.labPlay.Image = Resources.Play;
                return false;
            }

            try
            {
                // Init binds the metering chain to the device, and the player then stays Stopped
                // until Play is called.
                waveOut.Init(sampleChannel);
            }
            catch (Exception DevInitException)
            {
                MessageBox.Show(String.Format("{0}", DevInitException.Message), "初始化错误提示");
                return false;
            }
            return true;
        }
        /// <summary>
        /// Side effect: lblOpen.Tag receives the full path, and every other handler reads the file
        /// from Tag, not from the label text. The returned text is a prefix sized for the label.
        /// ASCII letters, digits and the listed path symbols count half, and any other character
        /// (such as CJK) counts one. The loop stops once the weighted count reaches 27. An
        /// all-letter path is cut at 54 characters and an all-CJK one at 27; a shorter path is
        /// returned whole.
        /// </summary>
        private string CutLblOpen(string musicName)
        {
            int i = 0, o = 0, p = 0;
            lblOpen.Tag = musicName;
            // The loop reads the path back from Tag, which was just set to musicName.
            for (int j = 0; j < lblOpen.Tag.ToString().Length; j++)
            {
                char c = lblOpen.Tag.ToString()[j];
                // 97–122 and 65–90 are ASCII a–z and A–Z, and 48–57 are ASCII 0–9.
                if ((c >= 97 && c <= 122) || (c >= 65 && c <= 90))
                {
                    i++;
                }
                else if (c >= 48 && c <= 57)
                {
                    o++;
                }
                else if (c == '\\' || c == '.' || c == ':' || c == '_' || c == '~' || c == '@' || c == '#' || c == '%' || c == '&' || c == '+' || c == '=' || c == '-' || c == '{' || c == '}')
                {
                    o++;
                }
                else
                {
                    p++;
                }
                // Halves use integer division: 30 letters and 24 digits give 15 + 12 = 27, which
                // stops the loop after the 54th character.
                if (i / 2 + o / 2 + p >= 27)
                {
                    break;
                }
            }
            // i + o + p is the number of characters examined, including the one that reached the
            // limit, so the prefix ends with that character.
            return lblOpen.Tag.ToString().Substring(0, i + o + p);
        }
        private void CreateWaveOut()
        {
            // Closing first releases any previous player and reader, so only one file is held open
            // at a time.
            CloseWaveOut();
            waveOut = CreateDevice();
            // The handler is attached to each new device; CloseWaveOut has already disposed the
            // previous one.
            waveOut.PlaybackStopped += OnPlaybackStopped;
        }
        private IWavePlayer CreateDevice()
        {
            IWavePlayer waveOut = new WaveOutEvent();
            return waveOut;
        }
        private ISampleProvider CreateInputStream(string fileName)
        {
            audioFileReader = new AudioFileReader(fileName);
            // forceStereo is true, so mono files also yield two channels and OnPreVolumeMeter can
            // read MaxSampleValues[1].
            var SampleChannel = new SampleChannel(audioFileReader, true);
            SampleChannel.PreVolumeMeter += OnPreVolumeMeter;
            // The device plays this MeteringSampleProvider. Its own StreamVolume event is not
            // subscribed, so the display uses only the pre-volume meter.
            var postVolumeMeter = new MeteringSampleProvider(SampleChannel);
            return postVolumeMeter;
        }
        private void OnPreVolumeMeter(object sender, StreamVolumeEventArgs e)
        {
            // Index 0 feeds waveformPainter1 and index 1 feeds waveformPainter2, which carry the
            // left and right channel.
            waveformPainter1.AddMax(e.MaxSampleValues[0]);
            waveformPainter2.AddMax(e.MaxSampleValues[1]);
        }
        private void OnPlaybackStopped(object sender, StoppedEventArgs e)
        {
            // Any exception in this handler is swallowed, so a failure part-way leaves the
            // remaining UI updates undone.
            try
            {
                // A device error is reported, and the rewind and preview handling below still run
                // after it.
                if (e.Exception != null)
                {
                    MessageBox.Show(e.Exception.Message, "回放设备错误提示");
                }

                if (audioFileReader != null)
                {
                    // Rewinding on every stop means that a later Play in the Stopped state starts
                    // from 0 s.
                    audioFileReader.Position = 0;
                    tBPosition.Value = 0;
                    this.labPlay.Image = Resources.Play; // 音乐结束UI
                }
                // isCutMusic marks a preview of the cut segment. With it set, a stop while
                // isCutMusicPlayed is false only sets that flag and keeps the pause icon. The next
                // stop, with the flag true, closes the player, re-enables the cut controls, shows
                // the markers again, restores totalTime and clears both flags.
                if (isCutMusic)
                {
                    if (isCutMusicPlayed == true && isCutMusic == true)
                    {
                        lblpA_p.Visible = true;
                        lblpA_t.Visible = true;
                        lblpB_p.Visible = true;
                        lblpB_t.Visible = true;
                        CloseWaveOut();
                        this.lblCutPositionA.Enabled = true;
                        this.lblCutPositionB.Enabled = true;
                        this.lblPlayCutMusic.Enabled = true;
                        this.labCut.Enabled = true;
                        this.isCutMusic = false;
                        labCurrentTime.Text = "00:00:00.000";// 当前位置
                        this.labTotalTime.Text = totalTime;
                    }
                    this.labPlay.Image = Resources.Pause; // 音乐结束UI
                    isCutMusicPlayed = true;
                    if (isCutMusic == false)
                    {
                        this.labPlay.Image = Resources.Play; // 音乐结束UI
                        isCutMusicPlayed = false;
                    }
                }
            }
            catch { }
        }
        private void CloseWaveOut()
        {
            // The player is stopped before the reader is disposed, so playback no longer reads
            // from it. Both fields are then set to null, which the handlers treat as "nothing
            // open".
            if (waveOut != null)
            {
                waveOut.Stop();
            }
            if (audioFileReader != null)
            {
                audioFileReader.Dispose();
                audioFileReader = null;
            }
            if (waveOut != null)
            {
                waveOut.Dispose();
                waveOut = null;
            }
        }
        private void FolderDialog_Click(object sender, EventArgs e)
        {
            // The chosen folder goes into lblOutput.Text, and cancelling keeps the previous one.
            // labCut_Click appends a backslash, the name and .mp3 to it.
            FolderBrowserDialog folderDialog = new FolderBrowserDialog();
            folderDialog.Description = "请选择文件路径";
            if (folderDialog.ShowDialog() == DialogResult.OK)
            {
                this.lblOutput.Text = folderDialog.SelectedPath;
            }
        }                             
        private void labPause_Click(object sender, EventArgs e)
        {
            // Nothing happens when no file is open.
            if (this.waveOut == null || this.audioFileReader == null)
                return;
            this.lblRed.Location = new Point(4, 0);
            // Stop, unlike the Pause used in labPlay_Click, raises PlaybackStopped, whose handler
            // rewinds the reader to 0.
            waveOut.Stop();
            this.labPlay.Image = Resources.Play; // 暂停 停止
            this.timerCurrentTime.Stop(); // 音乐进度暂停
        }

        private void labPlay_Click(object sender, EventArgs e)
        {
            // Without a path in Tag, no player is created.
            if (lblOpen.Tag == null)
            {
                MessageBox.Show("打开木有音乐=。=", "提示");
                return;
            }
            else if (lblOpen.Tag.ToString() == "")
            {
                MessageBox.Show("打开木有音乐=。=", "提示");
                return;
            }
            // If both are null, no player is open, so one is created and started; otherwise both
            // are taken to be set.
            if (waveOut == null && audioFileReader == null)
            {
                // The first click opens a new player on the file and starts it from 0 s.
                PlayWaveOut(lblOpen.Tag.ToString());
            }
            else
            {
                // Pause keeps the position and raises no PlaybackStopped, so a later click resumes
                // where it left off.
                if (waveOut.PlaybackState == PlaybackState.Playing)
                {
                    waveOut.Pause();
                    this.labPlay.Image = Resources.Play; // 暂停停止图标变换
                    this.timerCurrentTime.Stop(); // 音乐进度暂停
                }
                else if (waveOut.PlaybackState == PlaybackState.Paused)
                {
                    // If the file has gone from disk, the click leaves the paused player as it is.
                    if (lblOpen.Tag.ToString() != null
                        && lblOpen.Tag.ToString() != "" && File.Exists(lblOpen.Tag.ToString()))
                    {
                        waveOut.Play();
                        this.labPlay.Image = Resources.Pause; // 播放停止图标变换
                        this.timerCurrentTime.Start(); // 音乐进度计时器
                    }
                }
                else if (waveOut.PlaybackState == PlaybackState.Stopped)
                {
                    // The Stopped state follows labPause or the end of the track, where
                    // OnPlaybackStopped has rewound the reader, so Play restarts at 0 s.
                    if (lblOpen.Tag.ToString() != null
                        && lblOpen.Tag.ToString() != "" && File.Exists(lblOpen.Tag.ToString()))
                    {
                        try
                        {
                            // If Play fails on the stopped player, the player is rebuilt from the
                            // file and started once more.
                            waveOut.Play();
                        }
                        catch
                        {
                            if (InitWaveOut(lblOpen.Tag.ToString()))
                                waveOut.Play();
                        }

                        this.labPlay.Image = Resources.Pause; // 播放停止图标变换
                        this.timerCurrentTime.Start(); // 音乐进度计时器
                    }
                }
            }
        }
        /// <summary>
        /// This paints labCut as a rounded button. While btnClick is set by MouseMove it shows an
        /// orange fill with white text; after MouseLeave it shows a grey fill with a silver outline
        /// and silver text. The text is centred, shifted 4 px left and 1 px up.
        /// </summary>
        private void btnPaint(object sender, PaintEventArgs e)
        {
            Point mousePoint = new Point(0, 0);
            // The 470 × 300 bitmap is larger than labCut. It is drawn at full size, and the
            // label's paint area clips it to 102 × 57.
            Bitmap bitmap = new Bitmap(470, 300);
            Graphics bitmapG = Graphics.FromImage(bitmap);
            Font font2 = new Font("黑体", 14.0f);
            Size size = ImageClass.getTextSize(bitmapG,
                                    ((Label)sender).Text,
                                    font2);
            if (this.btnClick == true)
            {
                bitmapG.FillPath(new SolidBrush(Color.FromArgb(255, 172, 40)), this.roundedRect1);
                e.Graphics.DrawImage(bitmap, new Rectangle(
                                         0,
                                         0,
                                         bitmap.Width,
                                         bitmap.Height));
                e.Graphics.DrawString(
                                    ((Label)sender).Text,
                                    new Font("黑体", 14.0f),
                                    new SolidBrush(Color.White),
                                    (((Label)sender).Width - size.Width) / 2 - 4,
                                    (((Label)sender).Height - size.Height) / 2 - 1
                                   );
            }
            else
            {
                bitmapG.FillPath(new SolidBrush(Color.FromArgb(63, 67, 70)), this.roundedRect1);
                bitmapG.DrawPath(Pens.Silver, this.roundedRect1);
                e.Graphics.DrawImage(bitmap, new Rectangle(
                                         0,
                                         0,
                                         bitmap.Width,
                                         bitmap.Height));
                e.Graphics.DrawString(
                                    ((Label)sender).Text,
                                    new Font("黑体", 14.0f),
                                    new SolidBrush(Color.Silver),
                                    (((Label)sender).Width - size.Width) / 2 - 4,
                                    (((Label)sender).Height - size.Height) / 2 - 1
                                   );

            }
            // The bitmap and its Graphics are created and disposed on every paint.
            bitmapG.Dispose();
            bitmap.Dispose();
        }
        /// <summary>
        /// MouseMove sets btnClick and MouseLeave clears it. Each change is followed by Refresh, so
        /// btnPaint redraws at once.
        /// </summary>
        private bool btnClick = false;
        /// <summary>
        /// The constructor replaces this empty path with the one getRetPath builds for labCut.
        /// </summary>
        private GraphicsPath roundedRect1 = new GraphicsPath();
        private void btnMouseLeave(object sender, EventArgs e)
        {
            this.btnClick = false;
            this.labCut.Refresh();
        }

        private void btnMouseMove(object sender, MouseEventArgs e)
        {
            this.btnClick = true;
            this.labCut.Refresh();
        }
        /// <summary>
        /// This builds a closed rounded rectangle whose corner arcs each have a diameter of 2 *
        /// cornerRadius. For labCut (102 × 57) the path spans 97 × 52 with 10-pixel corner arcs.
        /// </summary>
        public GraphicsPath getRetPath(Rectangle rect, int cornerRadius)
        {
            // Segments are added clockwise from the top-left: an arc from 180°, the top edge, an
            // arc from 270°, the right edge, an arc from 0°, the bottom edge, an arc from 90° and
            // the left edge. GraphicsPath joins each end to the next start with a line, and
            // CloseFigure closes the last gap.
            GraphicsPath roundedRect = new GraphicsPath();
            roundedRect.AddArc(rect.X, rect.Y, cornerRadius * 2, cornerRadius * 2, 180, 90);
            roundedRect.AddLine(rect.X + cornerRadius, rect.Y, rect.Right - cornerRadius * 2, rect.Y);
            roundedRect.AddArc(rect.X + rect.Width - cornerRadius * 2, rect.Y, cornerRadius * 2, cornerRadius * 2, 270, 90);
            roundedRect.AddLine(rect.Right, rect.Y + cornerRadius * 2, rect.Right, rect.Y + rect.Height - cornerRadius * 2);
            roundedRect.AddArc(rect.X + rect.Width - cornerRadius * 2, rect.Y + rect.Height - cornerRadius * 2, cornerRadius * 2, cornerRadius * 2, 0, 90);
            roundedRect.AddLine(rect.Right - cornerRadius * 2, rect.Bottom, rect.X + cornerRadius * 2, rect.Bottom);
            roundedRect.AddArc(rect.X, rect.Bottom - cornerRadius * 2, cornerRadius * 2, cornerRadius * 2, 90, 90);
            roundedRect.AddLine(rect.X, rect.Bottom - cornerRadius * 2, rect.X, rect.Y + cornerRadius * 2);
            roundedRect.CloseFigure();
            return roundedRect;
        }
        /// <summary>
        /// Components are zero-padded to 2 digits, or 3 for milliseconds. Days are not shown,
        /// because t.Hours only runs 0–23, so 25 h formats as "01:...".
        /// </summary>
        private string TimerFormat(TimeSpan t)
        {
            // Each part is padded by its string length: 5 h gives "05", 7 ms gives "007" and 45 ms
            // gives "045".
            string hours = t.Hours.ToString().Length == 2 ? t.Hours.ToString() : "0" + t.Hours.ToString();
            string minutes = t.Minutes.ToString().Length == 2 ? t.Minutes.ToString() : "0" + t.Minutes.ToString();
            string seconds = t.Seconds.ToString().Length == 2 ? t.Seconds.ToString() : "0" + t.Seconds.ToString();
            string finalTime = t.Milliseconds.ToString().Length == 3 ? t.Milliseconds.ToString() : t.Milliseconds.ToString().Length == 2 ? "0" + t.Milliseconds.ToString() : "00" + t.Milliseconds.ToString();
            return hours + ":" + minutes + ":" + seconds + "." + finalTime;
        }

        private void timerCurrentTime_Tick(object sender, EventArgs e)
        {
            // Each tick recomputes the position from the reader rather than counting, so seeks and
            // rewinds show at the next tick.
            if (waveOut != null && audioFileReader != null)
            {
                // A stopped player reports time zero, so the bar and playhead return to the start.
                var t = waveOut.PlaybackState == PlaybackState.Stopped ? TimeSpan.Zero : audioFileReader.CurrentTime;
                // The track bar runs 0–100 as a percentage, clamped at 100. At 30 s of 120 s the
                // value is 25, and the playhead sits at 25 * 550 / 100 + 4 = 141 with integer
                // division.
                tBPosition.Value = Math.Min(tBPosition.Maximum, (int)(100 * t.TotalSeconds / audioFileReader.TotalTime.TotalSeconds));
                labCurrentTime.Text = TimerFormat(t);
                this.lblRed.Location = new Point(tBPosition.Value * 550 / tBPosition.Maximum + 4,
                    lblRed.Location.Y);
            }
            else
            {
                // With no open player, the timer stops itself and resets the playhead.
                tBPosition.Value = 0;
                this.timerCurrentTime.Stop(); // 音乐进度暂停
                this.labPlay.Image = Resources.Play; //UI换成暂停
                this.lblRed.Location = new Point(4, 0);
            }
        }

        /// <summary>
        /// Dragging seeks the reader in proportion to the bar: value 25 on a 120 s track sets
        /// CurrentTime to 30 s. The next timer tick then moves the playhead.
        /// </summary>
        private void tBPosition_Scroll(object sender, EventArgs e)
        {
            if (waveOut != null)
                audioFileReader.CurrentTime = TimeSpan.FromSeconds(audioFileReader.TotalTime.TotalSeconds * tBPosition.Value / 100.0);
        }

        private void lblCutPositionA_Click(object sender, EventArgs e)
        {
            if(lblOpen.Tag == null)
            {
                MessageBox.Show("打开木有音乐=。=", "提示");
            }
            else if (lblOpen.Tag.ToString() == "")
            {
                MessageBox.Show("打开木有音乐=。=", "提示");
            }
            else
            {
                // isPlayByCutPosition records whether this call opened the player, so that the
                // player is rewound and closed again at the end.
                bool isPlayByCutPosition = false;
                if (waveOut == null || audioFileReader == null)
                {
                    InitWaveOut(lblOpen.Tag.ToString());
                    // When InitWaveOut failed, it has already shown its own message; this one
                    // follows it.
                    if(waveOut == null || audioFileReader == null)
                    {
                        MessageBox.Show("没有音频播放设备~=。=", "提示");
                        return;
                    }
                    isPlayByCutPosition = true;
                }
                // A player created just above for this call has been initialised but not started,
                // so it is Stopped. This click then only shows the stopped message, and the player
                // is closed again below.
                if (waveOut.PlaybackState != PlaybackState.Stopped)
                {
                    // The start/end order is checked only while all four markers are visible, that
                    // is, after both points have been set. Before that, cut_pB is still 0 and the
                    // check would reject every start.
                    if (audioFileReader.CurrentTime.TotalSeconds > cut_pB
                        && lblpA_p.Visible && lblpA_t.Visible && lblpB_p.Visible && lblpB_t.Visible)
                    {
                        MessageBox.Show("开始比结束大哦~,,Ծ‸Ծ,,", "提示");
                        return;
                    }
                    // cut_pA comes straight from the reader, while the shown text comes from
                    // labCurrentTime as the last tick formatted it.
                    cut_pA = audioFileReader.CurrentTime.TotalSeconds;
                    lblpA_p.Visible = true;
                    lblpA_t.Visible = true;
                    txtPositionA.Text = labCurrentTime.Text;
                    // The time label follows the playhead but is clamped to X 15 near the left end
                    // and X 493 near the right, so it stays within the timeline.
                    lblpA_t.Location = (lblRed.Location.X) > 503 ?
                                        new Point((491 + 2), 240)
                                        :
                                        (lblRed.Location.X < 35 ?
                                        new Point(15, 240)
                                        : new Point((lblRed.Location.X) - 10, 240));
                    lblpA_p.Location = new Point(lblRed.Location.X + 14, 258);// 显示
                    // This keeps the right edge of the A–B bar fixed while its left edge moves to
                    // A. A bar at X 300 with width 100 (right edge 400), with A moved to 200,
                    // becomes X 200 with width 200.
                    lblpB_p.Width = lblpB_p.Width + lblpB_p.Location.X - lblpA_p.Location.X;
                    lblpB_p.Location = new Point(lblpA_p.Location.X, 258);// 显示
                    lblpA_t.Text = txtPositionA.Text;
                    // The length label is recomputed from both stored points after each change of
                    // either point.
                    lblCutTime.Text = TxtCutTimeText(cut_pA, cut_pB);
                }
                else
                {
                    MessageBox.Show("当前停止播放音乐，无法设置剪切点=。=", "提示");
                }
                // Only a player opened by this call is rewound and closed; one the user was
                // playing keeps running.
                if (isPlayByCutPosition)
                {
                    audioFileReader.Position = 0;
                    tBPosition.Value = 0;
                    CloseWaveOut();
                }
            }
        }

        /// <summary>
        /// Same flow as the start point, but the value goes into cut_pB and the bar is stretched
        /// from A's dot to the playhead.
        /// </summary>
        private void lblCutPositionB_Click(object sender, EventArgs e)
        {
            if (lblOpen.Tag == null)
            {
                MessageBox.Show("打开木有音乐=。=", "提示");
            }
            else if (lblOpen.Tag.ToString() == "")
            {
                MessageBox.Show("打开木有音乐=。=", "提示");
            }
            else
            {
                bool isPlayByCutPosition = false;
                if (waveOut == null || audioFileReader == null)
                {
                    InitWaveOut(lblOpen.Tag.ToString());
                    if (waveOut == null || audioFileReader == null)
                    {
                        MessageBox.Show("没有音频播放设备~=。=", "提示");
                        return;
                    }
                    isPlayByCutPosition = true;
                }
                if (waveOut.PlaybackState != PlaybackState.Stopped)
                {
                    // Once all markers show, an end before the start is refused.
                    if (cut_pA > audioFileReader.CurrentTime.TotalSeconds
                        && lblpA_p.Visible && lblpA_t.Visible && lblpB_p.Visible && lblpB_t.Visible)
                    {
                        MessageBox.Show("开始比结束大哦~,,Ծ‸Ծ,,", "提示");
                        return;
                    }
                    // An end point needs a start point first. The start counts as unset only while
                    // cut_pA is 0 and all markers are hidden, so a start set at 0 s still passes.
                    if (cut_pA == 0 && !lblpA_p.Visible && !lblpA_t.Visible && !lblpB_p.Visible && !lblpB_t.Visible)
                    {
                        MessageBox.Show("请先设置开始剪切点~,,Ծ‸Ծ,,", "提示");
                        return;
                    }
                    cut_pB = audioFileReader.CurrentTime.TotalSeconds;
                    lblpB_p.Visible = true;
                    lblpB_t.Visible = true;
                    txtPositionB.Text = labCurrentTime.Text;
                    // The end label uses the same clamping as the start label, one row lower at Y
                    // 270.
                    lblpB_t.Location = (lblRed.Location.X) > 503 ?
                                        new Point((491 + 2), 270)
                                        :
                                        (lblRed.Location.X < 35 ?
                                        new Point(15, 270)
                                        : new Point((lblRed.Location.X) - 10, 270));
                    lblpB_p.Location = new Point(lblpA_p.Location.X, 258);// 显示
                    // The bar runs from A's dot to the playhead. With A's dot at 150 and the
                    // playhead at 300, the width is 300 + 14 - 150 = 164.
                    lblpB_p.Width = lblRed.Location.X + 14 - lblpB_p.Location.X;
                    lblpB_t.Text = txtPositionB.Text;
                    lblCutTime.Text = this.TxtCutTimeText(cut_pA, cut_pB);
                }
                else
                {
                    MessageBox.Show("当前停止播放音乐，无法设置剪切点=。=", "提示");
                }
                if (isPlayByCutPosition)
                {
                    audioFileReader.Position = 0;
                    tBPosition.Value = 0;
                    CloseWaveOut();
                }
            }
        }
        private void txtPositionA_KeyDown(object sender, KeyEventArgs e)
        {
            // The try covers the whole handler, so any exception, not only a parse error, shows
            // the format message and restores the box from the marker label.
            try
            {
                if (lblOpen.Tag == null)
                {
                    MessageBox.Show("打开木有音乐=。=", "提示");
                    return;
                }
                else if (lblOpen.Tag.ToString() == "")
                {
                    MessageBox.Show("打开木有音乐=。=", "提示");
                    return;
                }
                bool isPlayByCutPosition = false;
                if (waveOut == null || audioFileReader == null)
                {
                    InitWaveOut(lblOpen.Tag.ToString());
                    if (waveOut == null || audioFileReader == null)
                    {
                        MessageBox.Show("没有音频播放设备~=。=", "提示");
                        return;
                    }
                    isPlayByCutPosition = true;
                }
                // The open-file and player checks run on every key press, while parsing and
                // cleanup run only for Return.
                if (e.KeyCode == Keys.Return)
                {
                    if (waveOut.PlaybackState != PlaybackState.Stopped)
                    {
                        // Input must be exactly "HH:MM:SS.mmm" (12 characters). Minutes and
                        // seconds must be below 60; hours are not bounded. "00:01:30.250" gives
                        // 90.25 s. Any parse failure lands in the catch, which restores the last
                        // accepted time from lblpA_t.
                        if (txtPositionA.Text.Length == 12)
                        {
                            string strA = this.txtPositionA.Text;
                            string[] strArr = strA.Split(':');
                            string[] strDoB = strArr[2].Split('.');
                            if (Convert.ToInt32(strArr[1]) < 60 && Convert.ToInt32(strDoB[0]) < 60)
                            {
                                double value = Convert.ToDouble(strArr[0]) * 3600 + Convert.ToDouble(strArr[1]) * 60 + Convert.ToDouble(strDoB[0]) + Convert.ToDouble(strDoB[1]) * 0.001;
                                // A typed time past the track's end is refused; a time equal to
                                // the end is accepted.
                                if(value > audioFileReader.TotalTime.TotalSeconds)
                                {
                                    MessageBox.Show("不能比总播放时间还大啊,,Ծ‸Ծ,,");
                                    return;
                                }
                                else if (value > cut_pB
                                    && lblpA_p.Visible && lblpA_t.Visible && lblpB_p.Visible && lblpB_t.Visible)
                                {
                                    // As with a clicked start, the order against cut_pB is checked
                                    // only once all four markers are visible.
                                    MessageBox.Show("开始比结束大哦~,,Ծ‸Ծ,,", "提示");
                                    return;
                                }
                                else
                                {
                                    cut_pA = value;
                                    lblpA_p.Visible = true;
                                    lblpA_t.Visible = true;
                                    // Seconds are mapped onto the 556-pixel timeline: 90.25 s of a
                                    // 180 s track gives 278.
                                    int location = (int)(this.cut_pA * 556 / audioFileReader.TotalTime.TotalSeconds);
                                    lblpA_t.Location = (location) > 503 ?
                                                     new Point((491 + 2), 240)
                                                     :
                                                     ((location) < 35 ?
                                                     new Point(15, 240)
                                                     : new Point((location) - 10, 240));
                                    lblpA_p.Location = new Point(location + 14, 258);// 显示
                                    // As with a clicked start, the bar keeps its right edge and
                                    // moves its left edge to the new dot.
                                    lblpB_p.Width = lblpB_p.Width + lblpB_p.Location.X - lblpA_p.Location.X;
                                    lblpB_p.Location = new Point(lblpA_p.Location.X, 258);// 显示
                                    // The marker label keeps the accepted text, which the catch
                                    // block copies back into the box after a bad entry.
                                    lblpA_t.Text = txtPositionA.Text;
                                    this.lblCutTime.Text = TxtCutTimeText(cut_pA, cut_pB);
                                }
                            }
                            else
                            {
                                MessageBox.Show("输入格式不太正确呀,,Ծ‸Ծ,,");
                                return;
                            }
                        }
                        else
                        {
                            MessageBox.Show("输入格式不太正确呀,,Ծ‸Ծ,,");
                            return;
                        }
                    }
                    else
                    {
                        MessageBox.Show("当前停止播放音乐，无法设置剪切点=。=", "提示");
                    }
                    // A player opened for this key press is rewound and closed, as in the click
                    // handlers.
                    if (isPlayByCutPosition)
                    {
                        audioFileReader.Position = 0;
                        tBPosition.Value = 0;
                        CloseWaveOut();
                    }
                }
            }
            catch
            {
                MessageBox.Show("输入格式不太正确呀,,Ծ‸Ծ,,");
                txtPositionA.Text = lblpA_t.Text;
            }
        }
        /// <summary>
        /// Uses the same checks and limits as txtPositionA_KeyDown, applied to the end point and
        /// cut_pB.
        /// </summary>
        private void txtPositionB_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (lblOpen.Tag == null)
                {
                    MessageBox.Show("打开木有音乐=。=", "提示");
                    return;
                }
                else if (lblOpen.Tag.ToString() == "")
                {
                    MessageBox.Show("打开木有音乐=。=", "提示");
                    return;
                }
                bool isPlayByCutPosition = false;
                if (waveOut == null || audioFileReader == null)
                {
                    InitWaveOut(lblOpen.Tag.ToString());
                    if (waveOut == null || audioFileReader == null)
                    {
                        MessageBox.Show("没有音频播放设备~=。=", "提示");
                        return;
                    }
                    isPlayByCutPosition = true;
                }
                if (e.KeyCode == Keys.Return)
                {
                    if (waveOut.PlaybackState != PlaybackState.Stopped)
                    {
                        // The format and limits are the same as for txtPositionA; a parse failure
                        // restores the text from lblpB_t.
                        if (txtPositionB.Text.Length == 12)
                        {
                            string strA = this.txtPositionB.Text;
                            string[] strArr = strA.Split(':');
                            string[] strDoB = strArr[2].Split('.');
                            if (Convert.ToInt32(strArr[1]) < 60 && Convert.ToInt32(strDoB[0]) < 60)
                            {
                                double value = Convert.ToDouble(strArr[0]) * 3600 + Convert.ToDouble(strArr[1]) * 60 + Convert.ToDouble(strDoB[0]) + Convert.ToDouble(strDoB[1]) * 0.001;
                                if (value > audioFileReader.TotalTime.TotalSeconds)
                                {
                                    MessageBox.Show("不能比总播放时间还大啊,,Ծ‸Ծ,,");
                                    return;
                                }
                                else
                                if (cut_pA > value
                                    && lblpA_p.Visible && lblpA_t.Visible && lblpB_p.Visible && lblpB_t.Visible)
                                {
                                    MessageBox.Show("开始比结束大哦~,,Ծ‸Ծ,,", "提示");
                                    return;
                                }
                                // As with the clicked end point, a start must exist first; cut_pA
                                // of 0 with visible markers counts as set.
                                if (this.cut_pA == 0 && !lblpA_p.Visible
                                    && !lblpA_t.Visible && !lblpB_p.Visible && !lblpB_t.Visible)
                                {
                                    MessageBox.Show("请先设置开始剪切点~,,Ծ‸Ծ,,", "提示");
                                    return;
                                }
                                else
                                {
                                    // The typed end is applied only after passing the range, order
                                    // and start-exists checks above.
                                    cut_pB = value;
                                    lblpB_p.Visible = true;
                                    lblpB_t.Visible = true;
                                    // The end point uses the same 556-pixel mapping; the bar then
                                    // stretches from A's dot to this point plus 14.
                                    int location = (int)(this.cut_pB * 556 / audioFileReader.TotalTime.TotalSeconds);
                                    lblpB_t.Location = (location) > 503 ?
                                                     new Point((491 + 2), 270)
                                                     :
                                                     ((location) < 35 ?
                                                     new Point(15, 270)
                                                     : new Point((location) - 10, 270));
                                    lblpB_p.Location = new Point(lblpA_p.Location.X, 258);// 显示
                                    // The bar runs from A's dot to 14 px right of the end's
                                    // timeline X: with the dot at 150 and the end at 278, the
                                    // width is 142.
                                    lblpB_p.Width = location + 14 - lblpB_p.Location.X;
                                    lblpB_t.Text = txtPositionB.Text;
                                    this.lblCutTime.Text = this.TxtCutTimeText(cut_pA, cut_pB);
                                }
                            }
                            else
                            {
                                MessageBox.Show("输入格式不太正确呀,,Ծ‸Ծ,,");
                                return;
                            }
                        }
                        else
                        {
                            MessageBox.Show("输入格式不太正确呀,,Ծ‸Ծ,,");
                            return;
                        }
                    }
                    else
                    {
                        MessageBox.Show("当前停止播放音乐，无法设置剪切点=。=", "提示");
                    }
                    if (isPlayByCutPosition)
                    {
                        audioFileReader.Position = 0;
                        tBPosition.Value = 0;
                        CloseWaveOut();
                    }
                }
            }
            catch
            {
                MessageBox.Show("输入格式不太正确呀,,Ծ‸Ծ,,");
                txtPositionB.Text = lblpB_t.Text;

            }
        }
        /// <summary>
        /// isCutMusic means the cache segment is playing; isCutMusicPlayed means the first stop of
        /// that preview has been seen, or that none is coming.
        /// </summary>
        bool isCutMusic = false;
        bool isCutMusicPlayed = false;
        /// <summary>
        /// Cut points are in seconds from the start of the track; while the markers are hidden, 0
        /// also means "not set".
        /// </summary>
        private double cut_pA = 0;
        private double cut_pB = 0;
        /// <summary>
        /// This holds the formatted length of the whole file, which is restored to labTotalTime
        /// after a preview.
        /// </summary>
        private string totalTime = "";
        private string TxtCutTimeText(double A, double B)
        {
            // t is the segment length in seconds, and milliseconds are truncated, not rounded.
            // 3725.5 s gives "01:02:05.500".
            double t = B - A;
            // Unlike TimerFormat, hours are not limited to 0–23, so 25 h gives "25".
            string hours = ((int)(t / 3600)).ToString();
            string minutes = ((int)((t % 3600) / 60)).ToString();
            string seconds = ((int)((t % 3600) % 60)).ToString();
            string milliseconds = ((int)(((t % 3600) % 60 - (int)((t % 3600) % 60)) * 1000)).ToString();
            hours = hours.Length == 2 ? hours : "0" + hours;
            minutes = minutes.Length == 2 ? minutes : "0" + minutes;
            seconds = seconds.Length == 2 ? seconds : "0" + seconds;
            milliseconds = milliseconds.Length == 3 ? milliseconds : (milliseconds.Length == 2 ? "0" + milliseconds.ToString() : "00" + milliseconds);
            return hours + ":" + minutes + ":" + seconds + "." + milliseconds;
        }

        /// <summary>
        /// A cut needs an open file, both markers set with the start before the end, a valid name
        /// and an output folder. Each failed check shows its own message and writes nothing.
        /// </summary>
        private void labCut_Click(object sender, EventArgs e)
        {
            if (lblOpen.Tag == null)
            {
                MessageBox.Show("打开木有音乐=。=", "提示");
                return;
            }
            else if (lblOpen.Tag.ToString() == "")
            {
                MessageBox.Show("打开木有音乐=。=", "提示");
                return;
            }
            // The reader is needed here for its Length and for CutPosition, so a player is opened
            // if none is open.
            if (waveOut == null || audioFileReader == null)
            {
                InitWaveOut(lblOpen.Tag.ToString());
                if (waveOut == null || audioFileReader == null)
                {
                    MessageBox.Show("没有音频播放设备~=。=", "提示");
                    return;
                }
            }
            // A start strictly before the end is required, and all four markers must be visible,
            // meaning both points have been set since the file was opened.
            if (this.cut_pA >= this.cut_pB
                || !lblpA_p.Visible || !lblpA_t.Visible || !lblpB_p.Visible || !lblpB_t.Visible)
            {
                MessageBox.Show("剪切点设置得有问题~咳咳咳~=。=", "提示");
            }
            else if (txtMusicName.Text == null || txtMusicName.Text == "" || txtMusicName.Text.Contains("\\") ||
                txtMusicName.Text.Contains("/") || txtMusicName.Text.Contains(":") || txtMusicName.Text.Contains("*") ||
                txtMusicName.Text.Contains("?") || txtMusicName.Text.Contains("\"") || txtMusicName.Text.Contains("<") ||
                txtMusicName.Text.Contains(">") || txtMusicName.Text.Contains("|"))
            {
                // Reached when the name is empty or contains one of \ / : * ? " < > |, the
                // characters Windows rejects in file names.
                MessageBox.Show("音乐名称有问题~咳咳咳~=。=", "提示");
            }
            else if (lblOutput.Text == null || lblOutput.Text == "")
            {
                // lblOutput starts empty and only FolderDialog_Click fills it, so a folder has to
                // be chosen first.
                MessageBox.Show("输出路径有问题~咳咳咳~=。=", "提示");
            }
            else if(this.lblOutput.Text + "\\" + this.txtMusicName.Text + ".mp3" == this.lblOpen.Tag.ToString())
            {
                // Reached when the output path equals, as text, the path of the open file.
                MessageBox.Show("剪切输出的和正在播放的名字和路径都一样是不行滴~=。=", "提示");
            }
            else
            {
                // FileMode.Create overwrites an existing file of that name.
                FileStream fs = new FileStream(
                    lblOutput.Text + "\\" + txtMusicName.Text + ".mp3",
                    FileMode.Create,
                    FileAccess.ReadWrite,
                    FileShare.ReadWrite);
                // The source is read as raw bytes through its own stream, separately from the
                // reader.
                var source = System.IO.File.OpenRead(this.lblOpen.Tag.ToString());
                // The segment is copied as raw bytes. Each cut time goes through CutPosition, and
                // the result is scaled from the reader's Length to the file's byte length by
                // simple proportion. With CutPosition giving 2,000,000 of a Length of 10,000,000
                // and a 4,000,000-byte file, dataStart is 800,000.
                int dataStart = (int)(this.audioFileReader.CutPosition(cut_pA) * source.Length / this.audioFileReader.Length);
                int dataEnd = (int)(this.audioFileReader.CutPosition(cut_pB) * source.Length / this.audioFileReader.Length);
                // cut_pA < cut_pB was required above, and the mapping never decreases with time,
                // so the length is never negative.
                byte[] output = new byte[dataEnd - dataStart];
                source.Position = dataStart;
                source.Read(output, 0, dataEnd - dataStart);
                fs.Write(output, 0, output.Length);

                // After the segment, the last 128 bytes of the source file are appended unchanged,
                // whatever they hold.
                byte[] finalData = new byte[128];
                source.Position = source.Length - 128;
                source.Read(finalData, 0, 128);
                fs.Write(finalData, 0, 128);

                // Both streams are closed before the player. The player is then rewound and
                // released, so the next action reopens the source.
                fs.Close();
                source.Close();
                audioFileReader.Position = 0;
                tBPosition.Value = 0;
                CloseWaveOut();
                MessageBox.Show("成功剪切，打开听听看吧<(▰˘◡˘▰)>", "提示");
            }
        }

        private void lblPlayCutMusic_Click(object sender, EventArgs e)
        {
            try
            {
                if (lblOpen.Tag == null)
                {
                    MessageBox.Show("打开木有音乐=。=", "提示");
                    return;
                }
                else if (lblOpen.Tag.ToString() == "")
                {
                    MessageBox.Show("打开木有音乐=。=", "提示");
                    return;
                }
                // The preview runs the same cut-point check as the cut button, so it needs both
                // markers visible.
                if (this.cut_pA >= this.cut_pB
                    || !lblpA_p.Visible || !lblpA_t.Visible || !lblpB_p.Visible || !lblpB_t.Visible)
                {
                    MessageBox.Show("剪切点设置得有问题~=。=", "提示");
                    return;
                }
                if (waveOut == null || audioFileReader == null)
                {
                    InitWaveOut(lblOpen.Tag.ToString());
                    // This is set when the player had to be created here, or below when it was
                    // already stopped: closing it then raises no stop, so the next PlaybackStopped
                    // is taken as the end of the preview rather than as its first stop.
                    isCutMusicPlayed = true;
                    if (waveOut == null || audioFileReader == null)
                    {
                        MessageBox.Show("没有音频播放设备~=。=", "提示");
                        return;
                    }
                }
                else if (waveOut.PlaybackState == PlaybackState.Stopped)
                    isCutMusicPlayed = true;
                FileStream fs = new FileStream(
                    MelvoBex.Root.TempVar.Cache.getSavePath() + "剪切音乐文件缓存.mp3",
                    FileMode.Create,
                    FileAccess.Write,
                    FileShare.ReadWrite);
                var source = System.IO.File.OpenRead(this.lblOpen.Tag.ToString());
                // This uses the same proportional byte mapping as labCut_Click. The result goes to
                // a fixed cache file, which is overwritten on each preview.
                int dataStart = (int)(this.audioFileReader.CutPosition(cut_pA) * source.Length / this.audioFileReader.Length);
                int dataEnd = (int)(this.audioFileReader.CutPosition(cut_pB) * source.Length / this.audioFileReader.Length);
                byte[] output = new byte[dataEnd - dataStart];
                source.Position = dataStart;
                source.Read(output, 0, dataEnd - dataStart);
                fs.Write(output, 0, output.Length);

                byte[] finalData = new byte[128];
                source.Position = source.Length - 128;
                source.Read(finalData, 0, 128);
                fs.Write(finalData, 0, 128);

                fs.Close();
                source.Close();
                // The cut controls stay disabled while the preview plays; OnPlaybackStopped, or a
                // failed load in InitWaveOut, re-enables them.
                lblCutPositionA.Enabled = false;
                lblCutPositionB.Enabled = false;
                lblPlayCutMusic.Enabled = false;
                labCut.Enabled = false;
                // This releases the player on the source file before PlayWaveOut opens a new one
                // on the cache file.
                CloseWaveOut();
                // isCutMusic is set before playback starts, so OnPlaybackStopped treats the coming
                // stops as part of the preview.
                isCutMusic = true;
                // Hiding the markers, on top of disabling the controls, makes the cut-point checks
                // fail until OnPlaybackStopped shows them again.
                lblpA_p.Visible = false;
                lblpA_t.Visible = false;
                lblpB_p.Visible = false;
                lblpB_t.Visible = false;
                PlayWaveOut(MelvoBex.Root.TempVar.Cache.getSavePath() + "剪切音乐文件缓存.mp3");
                // During a preview the total-time label shows the segment length. The full length
                // is kept in totalTime and put back when the preview ends.
                labTotalTime.Text = lblCutTime.Text;
            }
            catch
            {
                // Whatever the exception, it is reported as the cache file being in use.
                MessageBox.Show("【" + MelvoBex.Root.TempVar.Cache.getSavePath() + "】路径下的\n"
                    + "【剪切音乐文件缓存.mp3】文件被程序占用无法释放，请删除后重试。", "提示");

            }
        }
        /// <summary>
        /// The form is borderless, so this MouseDown handler on the form is what moves it; only the
        /// left button is handled.
        /// </summary>
        private void FormDrag_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // ReleaseCapture drops the mouse capture taken by the press before the message is
                // sent to the form's own handle.
                ReleaseCapture();
                SendMessage(this.Handle, 0xa1, 0x02, 0);
            }
        }

        /// <summary>
        /// The form's MouseDown is wired to this handler, which passes the event on unchanged.
        /// </summary>
        private void panelBtn_MouseDown(object sender, MouseEventArgs e)
        {
            this.FormDrag_MouseDown(sender, e);
        }

        private void panelClose_Paint(object sender, PaintEventArgs e)
        {
            // The close image is drawn at its own size from the panel's top-left corner.
            e.Graphics.DrawImage(closeImage, 0, 0, closeImage.Width, closeImage.Height);
        }

        /// <summary>
        /// The image is loaded once per form from the resources and reused by every repaint.
        /// </summary>
        private Image closeImage = Resources.pack_Close1_2;
        private void panelClose_MouseClick(object sender, MouseEventArgs e)
        {
            // Playback is stopped only when both the player and the reader are open; then the form
            // closes.
            if (this.waveOut != null && this.audioFileReader != null)
                this.waveOut.Stop();
            Close();
        }
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // components holds the tool tip and the timer, both created with it in
            // InitializeComponent, so disposing it releases them.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.labCurrentTime = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.labPlay = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.labTotalTime = new System.Windows.Forms.Label();
            this.labPause = new System.Windows.Forms.Label();
            this.lblCutPositionA = new System.Windows.Forms.Label();
            this.lblCutPositionB = new System.Windows.Forms.Label();
            this.lblPlayCutMusic = new System.Windows.Forms.Label();
            this.labCut = new System.Windows.Forms.Label();
            this.tBPosition = new System.Windows.Forms.TrackBar();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblRed = new System.Windows.Forms.Label();
            this.txtPositionA = new System.Windows.Forms.TextBox();
            this.lblCutTime = new System.Windows.Forms.Label();
            this.txtPositionB = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.panelClose = new System.Windows.Forms.Panel();
            this.label7 = new System.Windows.Forms.Label();
            this.button2 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.timerCurrentTime = new System.Windows.Forms.Timer(this.components);
            this.lblOpen = new System.Windows.Forms.Label();
            this.lblOutput = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.txtMusicName = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.lblpB_p = new System.Windows.Forms.Label();
            this.lblpA_p = new System.Windows.Forms.Label();
            this.lblpA_t = new System.Windows.Forms.Label();
            this.lblpB_t = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.waveformPainter2 = new MelvoBex.Control.WaveformPainter();
            this.waveformPainter1 = new MelvoBex.Control.WaveformPainter();
            ((System.ComponentModel.ISupportInitialize)(this.tBPosition)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // labCurrentTime
            // 
            this.labCurrentTime.AutoSize = true;
            this.labCurrentTime.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labCurrentTime.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(172)))), ((int)(((byte)(40)))));
            this.labCurrentTime.Location = new System.Drawing.Point(175, 313);
            this.labCurrentTime.Name = "labCurrentTime";
            this.labCurrentTime.Size = new System.Drawing.Size(91, 14);
            this.labCurrentTime.TabIndex = 5;
            this.labCurrentTime.Text = "00:00:00.000";
            this.toolTip1.SetToolTip(this.labCurrentTime, "当前播放时间");
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label2.Location = new System.Drawing.Point(265, 313);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(14, 14);
            this.label2.TabIndex = 6;
            this.label2.Text = "/";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label3.Location = new System.Drawing.Point(19, 380);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(77, 14);
            this.label3.TabIndex = 7;
            this.label3.Text = "开始剪切：";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label4.Location = new System.Drawing.Point(185, 380);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(77, 14);
            this.label4.TabIndex = 8;
            this.label4.Text = "结束剪切：";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label5.Location = new System.Drawing.Point(350, 380);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(77, 14);
            this.label5.TabIndex = 9;
            this.label5.Text = "剪切时间：";
            // 
            // labPlay
            // 
            this.labPlay.Image = global::MelvoBex.Properties.Resources.Play;
            this.labPlay.Location = new System.Drawing.Point(180, 340);
            this.labPlay.Name = "labPlay";
            this.labPlay.Size = new System.Drawing.Size(22, 22);
            this.labPlay.TabIndex = 13;
            this.labPlay.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip1.SetToolTip(this.labPlay, "播放/暂停");
            this.labPlay.Click += new System.EventHandler(this.labPlay_Click);
            // 
            // labTotalTime
            // 
            this.labTotalTime.AutoSize = true;
            this.labTotalTime.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labTotalTime.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(172)))), ((int)(((byte)(40)))));
            this.labTotalTime.Location = new System.Drawing.Point(360, 313);
            this.labTotalTime.Name = "labTotalTime";
            this.labTotalTime.Size = new System.Drawing.Size(91, 14);
            this.labTotalTime.TabIndex = 14;
            this.labTotalTime.Text = "00:00:00.000";
            this.toolTip1.SetToolTip(this.labTotalTime, "总播放时间");
            // 
            // labPause
            // 
            this.labPause.Image = global::MelvoBex.Properties.Resources.Stop;
            this.labPause.Location = new System.Drawing.Point(210, 340);
            this.labPause.Name = "labPause";
            this.labPause.Size = new System.Drawing.Size(22, 22);
            this.labPause.TabIndex = 19;
            this.toolTip1.SetToolTip(this.labPause, "停止(不能设置剪切点，不能播放剪切段落)");
            this.labPause.Click += new System.EventHandler(this.labPause_Click);
            // 
            // lblCutPositionA
            // 
            this.lblCutPositionA.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblCutPositionA.Location = new System.Drawing.Point(240, 341);
            this.lblCutPositionA.Name = "lblCutPositionA";
            this.lblCutPositionA.Size = new System.Drawing.Size(22, 22);
            this.lblCutPositionA.TabIndex = 20;
            this.lblCutPositionA.Text = "[";
            this.lblCutPositionA.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip1.SetToolTip(this.lblCutPositionA, "设置开始剪切点");
            this.lblCutPositionA.Click += new System.EventHandler(this.lblCutPositionA_Click);
            // 
            // lblCutPositionB
            // 
            this.lblCutPositionB.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblCutPositionB.Location = new System.Drawing.Point(270, 341);
            this.lblCutPositionB.Name = "lblCutPositionB";
            this.lblCutPositionB.Size = new System.Drawing.Size(22, 22);
            this.lblCutPositionB.TabIndex = 21;
            this.lblCutPositionB.Text = "]";
            this.lblCutPositionB.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip1.SetToolTip(this.lblCutPositionB, "设置结束剪切点");
            this.lblCutPositionB.Click += new System.EventHandler(this.lblCutPositionB_Click);
            // 
            // lblPlayCutMusic
            // 
            this.lblPlayCutMusic.Image = global::MelvoBex.Properties.Resources.Shuffle;
            this.lblPlayCutMusic.Location = new System.Drawing.Point(300, 340);
            this.lblPlayCutMusic.Name = "lblPlayCutMusic";
            this.lblPlayCutMusic.Size = new System.Drawing.Size(22, 22);
            this.lblPlayCutMusic.TabIndex = 22;
            this.toolTip1.SetToolTip(this.lblPlayCutMusic, "播放剪切段落（播放的时候不能再剪切啦）");
            this.lblPlayCutMusic.Click += new System.EventHandler(this.lblPlayCutMusic_Click);
            // 
            // labCut
            // 
            this.labCut.Location = new System.Drawing.Point(450, 415);
            this.labCut.Name = "labCut";
            this.labCut.Size = new System.Drawing.Size(102, 57);
            this.labCut.TabIndex = 23;
            this.labCut.Text = "剪切";
            this.toolTip1.SetToolTip(this.labCut, "来剪我吧(｡◕ˇ∀ˇ◕｡)");
            this.labCut.Click += new System.EventHandler(this.labCut_Click);
            this.labCut.Paint += new System.Windows.Forms.PaintEventHandler(this.btnPaint);
            this.labCut.MouseLeave += new System.EventHandler(this.btnMouseLeave);
            this.labCut.MouseMove += new System.Windows.Forms.MouseEventHandler(this.btnMouseMove);
            // 
            // tBPosition
            // 
            this.tBPosition.BackColor = System.Drawing.Color.Black;
            this.tBPosition.LargeChange = 10;
            this.tBPosition.Location = new System.Drawing.Point(-8, 20);
            this.tBPosition.Maximum = 100;
            this.tBPosition.Name = "tBPosition";
            this.tBPosition.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.tBPosition.Size = new System.Drawing.Size(575, 45);
            this.tBPosition.TabIndex = 30;
            this.tBPosition.TickFrequency = 5;
            this.tBPosition.TickStyle = System.Windows.Forms.TickStyle.None;
            this.toolTip1.SetToolTip(this.tBPosition, "音乐播放时间轴");
            this.tBPosition.Scroll += new System.EventHandler(this.tBPosition_Scroll);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Black;
            this.panel1.Controls.Add(this.lblRed);
            this.panel1.Controls.Add(this.tBPosition);
            this.panel1.ForeColor = System.Drawing.Color.DimGray;
            this.panel1.Location = new System.Drawing.Point(15, 230);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(556, 70);
            this.panel1.TabIndex = 39;
            this.toolTip1.SetToolTip(this.panel1, "音乐播放时间轴");
            // 
            // lblRed
            // 
            this.lblRed.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(172)))), ((int)(((byte)(40)))));
            this.lblRed.Location = new System.Drawing.Point(4, 0);
            this.lblRed.Name = "lblRed";
            this.lblRed.Size = new System.Drawing.Size(2, 70);
            this.lblRed.TabIndex = 31;
            this.toolTip1.SetToolTip(this.lblRed, "当前音乐播放位置");
            // 
            // txtPositionA
            // 
            this.txtPositionA.Location = new System.Drawing.Point(93, 378);
            this.txtPositionA.Name = "txtPositionA";
            this.txtPositionA.Size = new System.Drawing.Size(87, 21);
            this.txtPositionA.TabIndex = 53;
            this.txtPositionA.Text = "00:00:00.000";
            this.toolTip1.SetToolTip(this.txtPositionA, "按格式输入时间后点回车哦(,,• ₃ •,,) ");
            this.txtPositionA.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtPositionA_KeyDown);
            // 
            // lblCutTime
            // 
            this.lblCutTime.BackColor = System.Drawing.SystemColors.Window;
            this.lblCutTime.Location = new System.Drawing.Point(423, 377);
            this.lblCutTime.Name = "lblCutTime";
            this.lblCutTime.Size = new System.Drawing.Size(87, 21);
            this.lblCutTime.TabIndex = 38;
            this.lblCutTime.Text = "00:00:00.000";
            this.lblCutTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolTip1.SetToolTip(this.lblCutTime, "这就是剪切出来的音乐啦 (,,• ₃ •,,) ");
            // 
            // txtPositionB
            // 
            this.txtPositionB.Location = new System.Drawing.Point(258, 378);
            this.txtPositionB.Name = "txtPositionB";
            this.txtPositionB.Size = new System.Drawing.Size(87, 21);
            this.txtPositionB.TabIndex = 54;
            this.txtPositionB.Text = "00:00:00.000";
            this.toolTip1.SetToolTip(this.txtPositionB, "按格式输入时间后点回车哦(,,• ₃ •,,) ");
            this.txtPositionB.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtPositionB_KeyDown);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label8.Location = new System.Drawing.Point(18, 462);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(77, 14);
            this.label8.TabIndex = 15;
            this.label8.Text = "输出路径：";
            // 
            // panelClose
            // 
            this.panelClose.Location = new System.Drawing.Point(557, 0);
            this.panelClose.Name = "panelClose";
            this.panelClose.Size = new System.Drawing.Size(25, 25);
            this.panelClose.TabIndex = 24;
            this.panelClose.Paint += new System.Windows.Forms.PaintEventHandler(this.panelClose_Paint);
            this.panelClose.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panelClose_MouseClick);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label7.ForeColor = System.Drawing.Color.Black;
            this.label7.Location = new System.Drawing.Point(20, 20);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(77, 14);
            this.label7.TabIndex = 25;
            this.label7.Text = "打开音乐：";
            // 
            // button2
            // 
            this.button2.BackColor = System.Drawing.Color.White;
            this.button2.Location = new System.Drawing.Point(408, 19);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(25, 18);
            this.button2.TabIndex = 28;
            this.button2.Text = "......";
            this.button2.UseVisualStyleBackColor = false;
            this.button2.Click += new System.EventHandler(this.OpenDialog_Click);
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.Color.White;
            this.button1.Location = new System.Drawing.Point(406, 461);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(25, 18);
            this.button1.TabIndex = 29;
            this.button1.Text = "......";
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new System.EventHandler(this.FolderDialog_Click);
            // 
            // timerCurrentTime
            // 
            this.timerCurrentTime.Tick += new System.EventHandler(this.timerCurrentTime_Tick);
            // 
            // lblOpen
            // 
            this.lblOpen.BackColor = System.Drawing.SystemColors.Window;
            this.lblOpen.Location = new System.Drawing.Point(95, 17);
            this.lblOpen.Name = "lblOpen";
            this.lblOpen.Size = new System.Drawing.Size(340, 21);
            this.lblOpen.TabIndex = 31;
            this.lblOpen.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblOutput
            // 
            this.lblOutput.BackColor = System.Drawing.SystemColors.Window;
            this.lblOutput.Location = new System.Drawing.Point(93, 459);
            this.lblOutput.Name = "lblOutput";
            this.lblOutput.Size = new System.Drawing.Size(340, 21);
            this.lblOutput.TabIndex = 32;
            this.lblOutput.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new System.Drawing.Point(19, 423);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(77, 14);
            this.label1.TabIndex = 33;
            this.label1.Text = "音乐名称：";
            // 
            // txtMusicName
            // 
            this.txtMusicName.Location = new System.Drawing.Point(93, 419);
            this.txtMusicName.Name = "txtMusicName";
            this.txtMusicName.Size = new System.Drawing.Size(256, 21);
            this.txtMusicName.TabIndex = 34;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(349, 423);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(29, 12);
            this.label6.TabIndex = 35;
            this.label6.Text = ".mp3";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label9.Location = new System.Drawing.Point(80, 313);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(105, 14);
            this.label9.TabIndex = 40;
            this.label9.Text = "当前播放时间：";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label10.Location = new System.Drawing.Point(279, 313);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(91, 14);
            this.label10.TabIndex = 41;
            this.label10.Text = "总播放时间：";
            // 
            // lblpB_p
            // 
            this.lblpB_p.BackColor = System.Drawing.Color.Red;
            this.lblpB_p.Location = new System.Drawing.Point(491, 339);
            this.lblpB_p.Name = "lblpB_p";
            this.lblpB_p.Size = new System.Drawing.Size(4, 4);
            this.lblpB_p.TabIndex = 44;
            this.lblpB_p.Visible = false;
            // 
            // lblpA_p
            // 
            this.lblpA_p.BackColor = System.Drawing.Color.Red;
            this.lblpA_p.Location = new System.Drawing.Point(491, 315);
            this.lblpA_p.Name = "lblpA_p";
            this.lblpA_p.Size = new System.Drawing.Size(4, 4);
            this.lblpA_p.TabIndex = 46;
            this.lblpA_p.Visible = false;
            // 
            // lblpA_t
            // 
            this.lblpA_t.AutoSize = true;
            this.lblpA_t.BackColor = System.Drawing.Color.Black;
            this.lblpA_t.ForeColor = System.Drawing.Color.Red;
            this.lblpA_t.Location = new System.Drawing.Point(485, 315);
            this.lblpA_t.Name = "lblpA_t";
            this.lblpA_t.Size = new System.Drawing.Size(0, 12);
            this.lblpA_t.TabIndex = 49;
            this.lblpA_t.Visible = false;
            // 
            // lblpB_t
            // 
            this.lblpB_t.AutoSize = true;
            this.lblpB_t.BackColor = System.Drawing.Color.Black;
            this.lblpB_t.ForeColor = System.Drawing.Color.Red;
            this.lblpB_t.Location = new System.Drawing.Point(495, 307);
            this.lblpB_t.Name = "lblpB_t";
            this.lblpB_t.Size = new System.Drawing.Size(0, 12);
            this.lblpB_t.TabIndex = 50;
            this.lblpB_t.Visible = false;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.BackColor = System.Drawing.Color.Transparent;
            this.label11.ForeColor = System.Drawing.Color.White;
            this.label11.Location = new System.Drawing.Point(436, 41);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(137, 12);
            this.label11.TabIndex = 55;
            this.label11.Text = "当前音频解析(左右声道)";
            // 
            // waveformPainter2
            // 
            this.waveformPainter2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(172)))), ((int)(((byte)(40)))));
            this.waveformPainter2.ForeColor = System.Drawing.Color.Black;
            this.waveformPainter2.Location = new System.Drawing.Point(15, 140);
            this.waveformPainter2.Name = "waveformPainter2";
            this.waveformPainter2.Size = new System.Drawing.Size(556, 80);
            this.waveformPainter2.TabIndex = 48;
            this.toolTip1.SetToolTip(this.waveformPainter2, "当前右声道播放音频解析频谱");
            // 
            // waveformPainter1
            // 
            this.waveformPainter1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(172)))), ((int)(((byte)(40)))));
            this.waveformPainter1.ForeColor = System.Drawing.Color.Black;
            this.waveformPainter1.Location = new System.Drawing.Point(15, 56);
            this.waveformPainter1.Name = "waveformPainter1";
            this.waveformPainter1.Size = new System.Drawing.Size(556, 80);
            this.waveformPainter1.TabIndex = 47;
            this.toolTip1.SetToolTip(this.waveformPainter1, "当前左声道播放音频解析频谱");
            // 
            // MC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(63)))), ((int)(((byte)(67)))), ((int)(((byte)(70)))));
            this.ClientSize = new System.Drawing.Size(585, 499);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.txtPositionB);
            this.Controls.Add(this.txtPositionA);
            this.Controls.Add(this.lblpB_t);
            this.Controls.Add(this.lblpA_t);
            this.Controls.Add(this.waveformPainter2);
            this.Controls.Add(this.waveformPainter1);
            this.Controls.Add(this.lblpA_p);
            this.Controls.Add(this.lblpB_p);
            this.Controls.Add(this.txtMusicName);
            this.Controls.Add(this.labCurrentTime);
            this.Controls.Add(this.labTotalTime);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.lblCutTime);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.lblOutput);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.lblOpen);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.panelClose);
            this.Controls.Add(this.labCut);
            this.Controls.Add(this.lblPlayCutMusic);
            this.Controls.Add(this.lblCutPositionB);
            this.Controls.Add(this.lblCutPositionA);
            this.Controls.Add(this.labPause);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.labPlay);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "MC";
            this.Opacity = 0.99D;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "MusicCut";
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panelBtn_MouseDown);
            ((System.ComponentModel.ISupportInitialize)(this.tBPosition)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
