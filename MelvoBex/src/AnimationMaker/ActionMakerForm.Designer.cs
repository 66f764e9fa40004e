namespace MelvoBex.AnimationMaker
{
    partial class ActionMakerForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ActionMakerForm));
            this.panelFrames = new System.Windows.Forms.Panel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnMoveToBefore = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnPlay = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnMoveToAfter = new System.Windows.Forms.Button();
            this.lblName = new System.Windows.Forms.Label();
            this.txbName = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.pbPlayEdite = new System.Windows.Forms.PictureBox();
            this.btnChangeSpeed = new System.Windows.Forms.Button();
            this.btnDeSpeed = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.timerPlay = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pbPlayEdite)).BeginInit();
            this.SuspendLayout();
            // 
            // panelFrames
            // 
            this.panelFrames.AllowDrop = true;
            this.panelFrames.AutoScroll = true;
            this.panelFrames.Location = new System.Drawing.Point(12, 37);
            this.panelFrames.Name = "panelFrames";
            this.panelFrames.Size = new System.Drawing.Size(706, 384);
            this.panelFrames.TabIndex = 4;
            this.panelFrames.Paint += new System.Windows.Forms.PaintEventHandler(this.panelFrames_Paint);
            this.panelFrames.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panelFrames_MouseClick);
            this.panelFrames.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panelFrames_MouseMove);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(638, 458);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 30);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(552, 458);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(80, 30);
            this.btnOk.TabIndex = 6;
            this.btnOk.Text = "确定";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnMoveToBefore
            // 
            this.btnMoveToBefore.Location = new System.Drawing.Point(126, 428);
            this.btnMoveToBefore.Name = "btnMoveToBefore";
            this.btnMoveToBefore.Size = new System.Drawing.Size(75, 23);
            this.btnMoveToBefore.TabIndex = 7;
            this.btnMoveToBefore.Text = "前移一项";
            this.btnMoveToBefore.UseVisualStyleBackColor = true;
            this.btnMoveToBefore.Click += new System.EventHandler(this.btnMoveToBefore_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(207, 428);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(75, 23);
            this.btnAdd.TabIndex = 8;
            this.btnAdd.Text = "插入新项";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnPlay
            // 
            this.btnPlay.Location = new System.Drawing.Point(288, 428);
            this.btnPlay.Name = "btnPlay";
            this.btnPlay.Size = new System.Drawing.Size(75, 23);
            this.btnPlay.TabIndex = 9;
            this.btnPlay.Text = "立即播放";
            this.btnPlay.UseVisualStyleBackColor = true;
            this.btnPlay.Click += new System.EventHandler(this.btnPlay_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Location = new System.Drawing.Point(369, 427);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(75, 23);
            this.btnDelete.TabIndex = 10;
            this.btnDelete.Text = "删除此帧";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnMoveToAfter
            // 
            this.btnMoveToAfter.Location = new System.Drawing.Point(450, 427);
            this.btnMoveToAfter.Name = "btnMoveToAfter";
            this.btnMoveToAfter.Size = new System.Drawing.Size(75, 23);
            this.btnMoveToAfter.TabIndex = 11;
            this.btnMoveToAfter.Text = "后移一项";
            this.btnMoveToAfter.UseVisualStyleBackColor = true;
            this.btnMoveToAfter.Click += new System.EventHandler(this.btnMoveToAfter_Click);
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(13, 13);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(65, 12);
            this.lblName.TabIndex = 12;
            this.lblName.Text = "动作名称：";
            // 
            // txbName
            // 
            this.txbName.Location = new System.Drawing.Point(84, 10);
            this.txbName.Name = "txbName";
            this.txbName.Size = new System.Drawing.Size(188, 21);
            this.txbName.TabIndex = 13;
            this.txbName.TextChanged += new System.EventHandler(this.txbName_TextChanged);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(643, 427);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 14;
            this.button1.Text = "预览>>";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // timer1
            // 
            this.timer1.Interval = 20;
            this.timer1.Tick += new System.EventHandler(this.timerHide_Tick);
            // 
            // pbPlayEdite
            // 
            this.pbPlayEdite.BackgroundImage = global::MelvoBex.Properties.Resources.back_open;
            this.pbPlayEdite.Location = new System.Drawing.Point(724, 37);
            this.pbPlayEdite.Name = "pbPlayEdite";
            this.pbPlayEdite.Size = new System.Drawing.Size(444, 384);
            this.pbPlayEdite.TabIndex = 15;
            this.pbPlayEdite.TabStop = false;
            this.pbPlayEdite.Visible = false;
            this.pbPlayEdite.Paint += new System.Windows.Forms.PaintEventHandler(this.pbPlayEdite_Paint);
            this.pbPlayEdite.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pbPlayEdite_MouseClick);
            this.pbPlayEdite.MouseLeave += new System.EventHandler(this.pbPlayEdite_MouseLeave);
            this.pbPlayEdite.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pbPlayEdite_MouseMove);
            // 
            // btnChangeSpeed
            // 
            this.btnChangeSpeed.Location = new System.Drawing.Point(207, 456);
            this.btnChangeSpeed.Name = "btnChangeSpeed";
            this.btnChangeSpeed.Size = new System.Drawing.Size(75, 23);
            this.btnChangeSpeed.TabIndex = 18;
            this.btnChangeSpeed.Text = "帧数*2";
            this.btnChangeSpeed.UseVisualStyleBackColor = true;
            this.btnChangeSpeed.Click += new System.EventHandler(this.btnChangeSpeed_Click);
            // 
            // btnDeSpeed
            // 
            this.btnDeSpeed.Location = new System.Drawing.Point(369, 456);
            this.btnDeSpeed.Name = "btnDeSpeed";
            this.btnDeSpeed.Size = new System.Drawing.Size(75, 23);
            this.btnDeSpeed.TabIndex = 19;
            this.btnDeSpeed.Text = "帧数/2";
            this.btnDeSpeed.UseVisualStyleBackColor = true;
            this.btnDeSpeed.Click += new System.EventHandler(this.btnDeSpeed_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(288, 456);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 20;
            this.button2.Text = "全部改为";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // timerPlay
            // 
            this.timerPlay.Interval = 16;
            this.timerPlay.Tick += new System.EventHandler(this.timerPlay_Tick);
            // 
            // ActionMakerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(722, 491);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.btnDeSpeed);
            this.Controls.Add(this.btnChangeSpeed);
            this.Controls.Add(this.pbPlayEdite);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.txbName);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.btnMoveToAfter);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnPlay);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.btnMoveToBefore);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.panelFrames);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ActionMakerForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "编辑动作";
            ((System.ComponentModel.ISupportInitialize)(this.pbPlayEdite)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel panelFrames;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnMoveToBefore;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnPlay;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Button btnMoveToAfter;
        private System.Windows.Forms.Label lblName;
        public System.Windows.Forms.TextBox txbName;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.PictureBox pbPlayEdite;
        private System.Windows.Forms.Button btnChangeSpeed;
        private System.Windows.Forms.Button btnDeSpeed;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Timer timerPlay;
        private MelvoBex.Root.ImageButton btnActionPlay;
        private MelvoBex.Root.ImageButton btnActionAdd;
        private System.Drawing.Image[] imageAdd;
        private ImageViewWindow _viewWindow;
        System.Drawing.Bitmap currentBitmap;
        int nowValue = 0;
        System.ComponentModel.BackgroundWorker bkWorker = new System.ComponentModel.BackgroundWorker();
        ProgressBarForm notifyForm = new ProgressBarForm();
        bool isHide = true;
    }
}
