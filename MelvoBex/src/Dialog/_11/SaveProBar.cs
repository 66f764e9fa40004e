/*
 * A borderless window showing an animated picture while the project is saved or opened on a worker
 * thread. The caller sets isSave, or isInite with openFile, before showing it; the constructor
 * registers the instance in TempVar.savebar. Load copies the animation's frames into im and starts
 * saveProject or loadProject. The timer repaints the form on each tick, and Paint alternates the
 * picture and, while loading, grows the label from load. Workers report completion through
 * SaveSetBar or SaveSetBar1, which add to a total capped at 100 and then call CloseAllThread;
 * isClose, set when the form closes, keeps it from closing twice.
 */
using MelvoBex.Properties;
using MelvoBex.Root;
using System;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;


namespace MelvoBex.Dialog._11
{
    public partial class SaveProBar : Form
    {
        private AnimateImageClass image;
        private Image[] im;
        private Thread thread;
        public Label lblShow_Save;
        public Label lblMsg_Save;
        /// <summary>
        /// SaveSetBar adds to count and SaveSetBar1 to count1; neither is reset in this class.
        /// </summary>
        private int count = 0;//进度条计数
        private int currentcount = 0;//图片的current计数
        private int loadcount = 0;//图片发生变化时计数
        private int count1 = 0;//进度条计数

        public bool isInite = false;
        public bool isSave = false;
        public bool isClose = false;
        public string openFile = "";
        /// <summary>
        /// Paint reads slots 1 to 9 in turn; null slots are skipped and slot 0 is never read.
        /// </summary>
        public string[] load = new string[10];

        private bool _isAutoSave = false;
        private System.Windows.Forms.Timer timer1;
        private System.ComponentModel.IContainer components = null;
        private PictureBox pBoxLoad;

        public SaveProBar(bool isAutoSave = false)
        {
            InitializeComponent();
            _isAutoSave = isAutoSave;
            Inite();
        }

        /// <summary>
        /// Runs on the worker thread and reports 100 whether or not the save succeeded, so the
        /// window closes either way.
        /// </summary>
        public void saveProject()
        {

            if (ProjectClass.saveProject())
            {
                LogClass.AddLog(LogClass.操作类型.鼠标单击, "保存工程", "工程-保存-成功");
            }
            else
            {
                LogClass.AddLog(LogClass.操作类型.鼠标单击, "保存工程", "工程-保存-失败");
            }
            // SaveSetBar does not marshal: from this thread CloseAllThread sees InvokeRequired and
            // goes through SaveSetBar1, which runs on the window's thread, brings count1 to 100
            // and calls CloseAllThread again there to close.
            SaveSetBar("", 100);

        }

        public void loadProject()
        {
            // openProject leaves TempVar.Pdata null when the project couldn't be opened, which
            // takes the else branch.
            ProjectClass.openProject(openFile);
            if (TempVar.Pdata != null)
            {
                SaveSetBar1("", 100);
            }
            else
            {
                TempVar.MainForm.setProjectActive(false);
                TempVar.savebar.CloseAllThread();
            }
        }
        public void Inite()
        {//初始化
            TempVar.savebar = this;
            image = new AnimateImageClass(Resources.加载);   //动画
            // Sized to the animation's frame count; the frames themselves are filled in by Load.
            im = new Image[image.mFrameCount];
            Rectangle workingArea = Screen.GetBounds(this);

            currentcount = 0;
            loadcount = 0;
        }

        private delegate void Flush1(String msg, int savecount);
        public void SaveSetBar(String msg, int savecount)
        {//设置并关闭保存窗体

            // Added values are capped, e.g. 60 then 60 gives 120, stored as 100.
            count += savecount;
            if (count > 100) count = 100;

            if (count == 100)
            {
                isSave = false;
                if (TempVar.savebar != null && !TempVar.savebar.isClose)
                    CloseAllThread();
            }
        }
        public void SaveSetBar1(string msg, int savecount)
        {//设置并关闭保存窗体
            try
            {
                if (this.lblMsg_Save.InvokeRequired)
                {
                    this.lblMsg_Save.Invoke(
                        new Flush1(SaveSetBar1),
                        new object[] { msg, savecount });
                }
                else if (this.lblShow_Save.InvokeRequired)
                {
                    this.lblShow_Save.Invoke(
                        new Flush1(SaveSetBar1),
                        new object[] { msg, savecount });
                }
                else
                {
                    count1 += savecount;
                    if (count1 > 100) count1 = 100;
                    lblShow_Save.Text = msg;
                    // Labels are repositioned after the text changes because AutoSize changes
                    // their width.
                    lblMsg_Save.Location = new Point(this.Width / 2 + 15, this.Height / 2 + 50);
                    lblShow_Save.Location = new Point(this.Width / 2 - lblShow_Save.Width / 2 + image.Image.Width / 2, this.Height / 2 + 70);

                    if (count1 == 100)
                    {
                        isInite = false;
                        if (TempVar.savebar != null && !TempVar.savebar.isClose)
                            CloseAllThread();
                    }
                }
            }
            catch { }
        }

        public void CloseAllThread()
        {
            try
            {
                // Stops the repaints that drive the animation.
                timer1.Stop();

                TempVar.MainForm.eventPanel.eventListEasy2.function.isCtrl = false;
                TempVar.MainForm.eventPanel.eventListHard.isCtrl = false;
                // Off the window's thread the form can't be closed directly, so SaveSetBar1
                // marshals and closes it.
                if(this.InvokeRequired)
                {
                    SaveSetBar1("", 100);
                }
                else
                {
                    this.Close();
                }
                Thread.Sleep(500);
            }
            catch { }
        }

        /// <summary>
        /// Each Refresh raises Paint, so SaveWin_Paint runs once per tick.
        /// </summary>
        private void SaveBar_Tick(object sender, EventArgs e)
        {
            this.Refresh();
        }

        private delegate void Flush2(Object sender, PaintEventArgs e);
        private delegate void Flush3();

        private void SaveWin_Paint(object sender, PaintEventArgs e)
        {
            if (this.pBoxLoad.InvokeRequired)
            {
                this.pBoxLoad.Invoke(
                    new Flush2(SaveWin_Paint),
                    new object[] { sender, e });
            }
            else
            {
                // Alternates 0 and 1, so only the first two frames are shown.
                currentcount = currentcount + 1 >= 2 ? 0 : currentcount + 1;
                if (isInite)
                {
                    // Counts 1 to 9 then wraps to 0; at 0 the text resets to its base, otherwise
                    // load[loadcount] is appended if set.
                    loadcount = loadcount + 1 >= 10 ? 0 : loadcount + 1;
                    if (loadcount == 0)
                        lblShow_Save.Text = "玩命加载中.";
                    else if (load[loadcount] != null)
                    {
                        lblShow_Save.Text += load[loadcount];
                    }
                }

                // Slots stay null until Load has copied the frames.
                if (im[currentcount] != null)
                {
                    this.pBoxLoad.Image = im[currentcount];
                    pBoxLoad.SizeMode = PictureBoxSizeMode.StretchImage;
                }
            }
        }
        /// <summary>
        /// Takes the animation's frames for the painter, then saves (isSave) or opens openFile
        /// (isInite) on a worker thread; SaveSetBar/SaveSetBar1 close the window when it is done.
        /// </summary>
        private void SaveProBar_Load(object sender, EventArgs e)
        {
            // Each frame is copied into its own Bitmap because SelectActiveFrame changes the one
            // shared image.
            System.Drawing.Imaging.FrameDimension frames = new System.Drawing.Imaging.FrameDimension(image.Image.FrameDimensionsList[0]);
            for (int i = 0; i < im.Length; i++)
            {
                image.Image.SelectActiveFrame(frames, i);
                im[i] = new Bitmap(image.Image);
            }
            lblShow_Save.Text = isInite ? "玩命加载中." : "正在保存……";
            // With neither flag set only the animation runs and nothing closes the window from
            // here.
            if (!isSave && !isInite) return;
            thread = new Thread(isSave ? new ThreadStart(saveProject) : new ThreadStart(loadProject));
            thread.IsBackground = true;
            thread.Start();
        }

        private void Save_Closed(object sender, FormClosedEventArgs e)
        {
            // Read by SaveSetBar and SaveSetBar1 so CloseAllThread isn't run on a closed window.
            isClose = true;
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
            this.components = new System.ComponentModel.Container();
            this.lblShow_Save = new Label();
            this.lblMsg_Save = new Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.pBoxLoad = new PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pBoxLoad)).BeginInit();
            this.SuspendLayout();
            // 
            // lblShow_Save
            // 
            this.lblShow_Save.AutoSize = true;
            this.lblShow_Save.Font = new Font("宋体", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.lblShow_Save.ForeColor = Color.FromArgb(255, 128, 0);
            this.lblShow_Save.Location = new Point(12, 32);
            this.lblShow_Save.Name = "lblShow_Save";
            this.lblShow_Save.Size = new Size(0, 16);
            this.lblShow_Save.TabIndex = 5;
            // 
            // lblMsg_Save
            // 
            this.lblMsg_Save.AutoSize = true;
            this.lblMsg_Save.ForeColor = Color.FromArgb(255, 128, 0);
            this.lblMsg_Save.Location = new Point(298, 9);
            this.lblMsg_Save.Name = "lblMsg_Save";
            this.lblMsg_Save.Size = new Size(0, 12);
            this.lblMsg_Save.TabIndex = 4;
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Tick += new EventHandler(this.SaveBar_Tick);
            // 
            // pBoxLoad
            // 
            this.pBoxLoad.Location = new Point(91, 4);
            this.pBoxLoad.Name = "pBoxLoad";
            this.pBoxLoad.Size = new Size(55, 55);
            this.pBoxLoad.TabIndex = 6;
            this.pBoxLoad.TabStop = false;
            // 
            // SaveProBar
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(333, 93);
            this.Controls.Add(this.pBoxLoad);
            this.Controls.Add(this.lblShow_Save);
            this.Controls.Add(this.lblMsg_Save);
            this.ForeColor = Color.White;
            this.FormBorderStyle = FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SaveProBar";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "保存进度";
            this.TransparencyKey = Color.White;
            this.FormClosed += new FormClosedEventHandler(this.Save_Closed);
            this.Load += new EventHandler(this.SaveProBar_Load);
            this.Paint += new PaintEventHandler(this.SaveWin_Paint);
            ((System.ComponentModel.ISupportInitialize)(this.pBoxLoad)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}
