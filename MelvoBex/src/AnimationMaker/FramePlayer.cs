/*
 * Previews one action of an animation and saves the animation. The constructor decodes the
 * background once and starts the 16 ms timer only when the action exists and has frames. Each tick
 * counts toward the current frame's Waitframe, then moves to the next frame, wrapping to the
 * first. Each paint decodes the current frame and draws it over the background at one shared
 * scale. Save writes the .oaf file, and a .oafx through uploadHelper when one is set, then sets
 * isOK and closes. Closing stops the timer.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DataStructure;
using MelvoBex.Root;

namespace MelvoBex.AnimationMaker
{
    /// <summary>
    /// Plays one action of an animation over its background, looping, each frame held for its
    /// Waitframe ticks of 16 ms. btnSavee writes the animation as Graphics\Oafs\name.oaf (or to
    /// path when one is given) and, through uploadHelper, as .oafx beside it; isOK is then true.
    /// </summary>
    public class FramePlayer : Form
    {
        /// <summary>
        /// Set by the caller before showing; when null, no .oafx is written.
        /// </summary>
        public OAFSaveAndUploaHelper uploadHelper = null;
        /// <summary>
        /// Read by the caller after the window closes; true only after a save.
        /// </summary>
        public bool isOK = false;

        private ORGAnimationFormat oaf;
        private int actionIndex;
        private string path;
        private Bitmap bgBitmap;
        /// <summary>
        /// Index of the frame shown; ticks spent on it are counted in nowtime.
        /// </summary>
        private int framepos = 0;
        private int nowtime = 0;

        private PictureBox pbPlay;
        public Button btnSavee;
        private Button btnClose;
        private Label label1;
        private TextBox txbName;
        private Timer timerPlay;
        private IContainer components = null;

        public FramePlayer(ORGAnimationFormat _oaf, int _actionIndex, string _path)
        {
            InitializeComponent();
            oaf = _oaf;
            actionIndex = _actionIndex;
            path = _path;
            txbName.Text = oaf.Name;
            // Background data of two bytes or fewer is treated as no background.
            bgBitmap = oaf.BGImageData != null && oaf.BGImageData.Length > 2 ? ImageClass.BytesToBitmap(oaf.BGImageData) : null;
            // Without this check, Tick would index an empty frame list.
            if (actionIndex >= 0 && actionIndex < oaf.Actions.Count && oaf.Actions[actionIndex].Frames.Count > 0)
                timerPlay.Start();
        }

        private void timerPlay_Tick(object sender, EventArgs e)
        {
            nowtime++;
            // With Waitframe 3, the frame changes on the third tick, about 48 ms; 0 or 1 changes
            // it every tick. With three frames, framepos 2 wraps to (2+1)%3 = 0.
            if (nowtime >= oaf.Actions[actionIndex].Frames[framepos].Waitframe)
            {
                framepos = (framepos + 1) % oaf.Actions[actionIndex].Frames.Count;
                nowtime = 0;
            }
            pbPlay.Invalidate();
        }

        /// <summary>
        /// Fits the background (or, without one, the frame) into the box, never enlarging it, and
        /// draws the current frame over it at the same scale and offset.
        /// </summary>
        private void pbPlay_Paint(object sender, PaintEventArgs e)
        {
            // Paint can run before the timer or with no frames, so it checks the same conditions
            // the constructor does.
            if (actionIndex < 0 || actionIndex >= oaf.Actions.Count || oaf.Actions[actionIndex].Frames.Count == 0) return;
            Bitmap frame = ImageClass.BytesToBitmap(oaf.GetImageBytes(actionIndex, framepos));
            Bitmap size = bgBitmap ?? frame;
            if (size == null) return;
            // Example: a 1124x600 background in the 562x434 box gives zoom min(1, 0.5, 0.72) =
            // 0.5, drawn at 562x300 with d_x 0 and d_y 67. A 200x100 image stays at zoom 1, at
            // 181,167.
            float zoom = Math.Min(1f, Math.Min((float)pbPlay.Width / size.Width, (float)pbPlay.Height / size.Height));
            int d_x = (pbPlay.Width - (int)(size.Width * zoom)) / 2;
            int d_y = (pbPlay.Height - (int)(size.Height * zoom)) / 2;
            // The frame shares the background's origin and zoom, so their top-left corners line
            // up.
            if (bgBitmap != null) e.Graphics.DrawImage(bgBitmap, d_x, d_y, bgBitmap.Width * zoom, bgBitmap.Height * zoom);
            if (frame != null)
            {
                e.Graphics.DrawImage(frame, d_x, d_y, frame.Width * zoom, frame.Height * zoom);
                // Decoded anew on each paint, so it is released here to avoid holding a bitmap per
                // tick.
                frame.Dispose();
            }
        }

        private void btnSavee_Click(object sender, EventArgs e)
        {
            string name = txbName.Text.Trim();
            if (name == "")
            {
                MessageBox.Show("请输入文件名啦~");
                return;
            }
            // A given path wins and ignores the typed name for the file name; otherwise the file
            // goes under the project's Graphics\Oafs.
            string file = string.IsNullOrEmpty(path) ? TempVar.ProjectPath + "\\Graphics\\Oafs\\" + name + ".oaf" : path;
            // Only Yes overwrites; No leaves the window open and nothing is written.
            if (File.Exists(file) && MessageBox.Show("已存在同名文件\"" + FileClass.getFileName(file) + "\"，是否覆盖？", "提示", MessageBoxButtons.YesNo) != DialogResult.Yes)
                return;
            // Creates the folder first so writing the file does not fail on a missing folder.
            FileClass.BulidDir(Path.GetDirectoryName(file));
            // Set before ToFile so the stored name matches the file name.
            oaf.Name = name;
            oaf.ToFile(file);
            if (uploadHelper != null)
            {
                uploadHelper.Name = name;
                uploadHelper.Header = oaf.Header;
                uploadHelper.Description = oaf.Description;
                uploadHelper.SaveDataToByteArray();
                // Written beside the .oaf file; for example, walk.oaf gives walk.oafx.
                uploadHelper.SaveFile(file + "x");
            }
            MessageBox.Show("保存成功！~", "提示");
            isOK = true;
            // Closing stops the timer through OnFormClosed.
            Close();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// A closed modal window is not disposed, so its timer would go on ticking over an
        /// animation the caller edits afterwards.
        /// </summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            timerPlay.Stop();
            base.OnFormClosed(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The timer ticks every 16 ms, which sets the unit of Waitframe; btnClose is also the Esc
        /// key's button.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.pbPlay = new PictureBox();
            this.btnSavee = new Button();
            this.btnClose = new Button();
            this.label1 = new Label();
            this.txbName = new TextBox();
            this.timerPlay = new Timer(this.components);
            ((ISupportInitialize)(this.pbPlay)).BeginInit();
            this.SuspendLayout();
            // pbPlay
            this.pbPlay.BackgroundImage = global::MelvoBex.Properties.Resources.back_open;
            this.pbPlay.BorderStyle = BorderStyle.FixedSingle;
            this.pbPlay.Location = new Point(12, 12);
            this.pbPlay.Name = "pbPlay";
            this.pbPlay.Size = new Size(562, 434);
            this.pbPlay.TabIndex = 0;
            this.pbPlay.TabStop = false;
            this.pbPlay.Paint += new PaintEventHandler(this.pbPlay_Paint);
            // label1
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 461);
            this.label1.Name = "label1";
            this.label1.TabIndex = 1;
            this.label1.Text = "文件名：";
            // txbName
            this.txbName.Location = new Point(65, 457);
            this.txbName.Name = "txbName";
            this.txbName.Size = new Size(200, 21);
            this.txbName.TabIndex = 2;
            // btnSavee
            this.btnSavee.Location = new Point(413, 455);
            this.btnSavee.Name = "btnSavee";
            this.btnSavee.Size = new Size(75, 25);
            this.btnSavee.TabIndex = 3;
            this.btnSavee.Text = "保存";
            this.btnSavee.UseVisualStyleBackColor = true;
            this.btnSavee.Click += new EventHandler(this.btnSavee_Click);
            // btnClose
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Location = new Point(499, 455);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(75, 25);
            this.btnClose.TabIndex = 4;
            this.btnClose.Text = "关闭";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // timerPlay
            this.timerPlay.Interval = 16;
            this.timerPlay.Tick += new EventHandler(this.timerPlay_Tick);
            // FramePlayer
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(586, 492);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnSavee);
            this.Controls.Add(this.txbName);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pbPlay);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FramePlayer";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "预览";
            ((ISupportInitialize)(this.pbPlay)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
