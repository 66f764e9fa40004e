namespace MelvoBex.Mall_New
{
    partial class BgPaperDoll
    {
        private System.ComponentModel.IContainer components = null;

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
            this.picBoxBg = new System.Windows.Forms.PictureBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnDown = new System.Windows.Forms.Button();
            this.btnRand = new System.Windows.Forms.Button();
            this.chbl2 = new System.Windows.Forms.CheckBox();
            this.chb720 = new System.Windows.Forms.CheckBox();
            this.chb540 = new System.Windows.Forms.CheckBox();
            this.picName = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.checkBox2 = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.panelTop = new System.Windows.Forms.Panel();
            this.labInfor = new System.Windows.Forms.Label();
            this.combInfor = new System.Windows.Forms.ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxBg)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // picBoxBg
            // 
            this.picBoxBg.Cursor = System.Windows.Forms.Cursors.Default;
            this.picBoxBg.Location = new System.Drawing.Point(12, 34);
            this.picBoxBg.Name = "picBoxBg";
            this.picBoxBg.Size = new System.Drawing.Size(640, 360);
            this.picBoxBg.TabIndex = 0;
            this.picBoxBg.TabStop = false;
            this.picBoxBg.Click += new System.EventHandler(this.picBoxBg_Click);
            this.picBoxBg.Paint += new System.Windows.Forms.PaintEventHandler(this.picBoxBg_Paint);
            this.picBoxBg.MouseLeave += new System.EventHandler(this.picBoxBg_MouseLeave);
            this.picBoxBg.MouseMove += new System.Windows.Forms.MouseEventHandler(this.picBoxBg_MouseMove);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnDown);
            this.groupBox1.Controls.Add(this.btnRand);
            this.groupBox1.Controls.Add(this.chbl2);
            this.groupBox1.Controls.Add(this.chb720);
            this.groupBox1.Controls.Add(this.chb540);
            this.groupBox1.Controls.Add(this.picName);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(12, 400);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(640, 63);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "生成背景";
            // 
            // btnDown
            // 
            this.btnDown.BackColor = System.Drawing.Color.Silver;
            this.btnDown.BackgroundImage = global::MelvoBex.Properties.Resources.bgDollDown_1;
            this.btnDown.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnDown.Location = new System.Drawing.Point(542, 15);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(84, 43);
            this.btnDown.TabIndex = 8;
            this.btnDown.UseVisualStyleBackColor = false;
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
            this.btnDown.MouseLeave += new System.EventHandler(this.btnDown_MouseLeave);
            this.btnDown.MouseMove += new System.Windows.Forms.MouseEventHandler(this.btnDown_MouseMove);
            // 
            // btnRand
            // 
            this.btnRand.BackColor = System.Drawing.Color.Silver;
            this.btnRand.BackgroundImage = global::MelvoBex.Properties.Resources.bgDollRandom_1;
            this.btnRand.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnRand.Location = new System.Drawing.Point(437, 15);
            this.btnRand.Name = "btnRand";
            this.btnRand.Size = new System.Drawing.Size(84, 43);
            this.btnRand.TabIndex = 7;
            this.btnRand.UseVisualStyleBackColor = false;
            this.btnRand.Click += new System.EventHandler(this.btnRand_Click);
            this.btnRand.MouseLeave += new System.EventHandler(this.btnRand_MouseLeave);
            this.btnRand.MouseMove += new System.Windows.Forms.MouseEventHandler(this.btnRand_MouseMove);
            // 
            // chbl2
            // 
            this.chbl2.AutoSize = true;
            this.chbl2.Location = new System.Drawing.Point(364, 42);
            this.chbl2.Name = "chbl2";
            this.chbl2.Size = new System.Drawing.Size(48, 16);
            this.chbl2.TabIndex = 6;
            this.chbl2.Tag = "l2";
            this.chbl2.Text = "原图";
            this.chbl2.UseVisualStyleBackColor = true;
            // 
            // chb720
            // 
            this.chb720.AutoSize = true;
            this.chb720.Location = new System.Drawing.Point(213, 42);
            this.chb720.Name = "chb720";
            this.chb720.Size = new System.Drawing.Size(72, 16);
            this.chb720.TabIndex = 5;
            this.chb720.Tag = "720";
            this.chb720.Text = "1280*720";
            this.chb720.UseVisualStyleBackColor = true;
            // 
            // chb540
            // 
            this.chb540.AutoSize = true;
            this.chb540.Location = new System.Drawing.Point(86, 42);
            this.chb540.Name = "chb540";
            this.chb540.Size = new System.Drawing.Size(66, 16);
            this.chb540.TabIndex = 3;
            this.chb540.Tag = "540";
            this.chb540.Text = "960*540";
            this.chb540.UseVisualStyleBackColor = true;
            // 
            // picName
            // 
            this.picName.Location = new System.Drawing.Point(86, 15);
            this.picName.Name = "picName";
            this.picName.Size = new System.Drawing.Size(326, 21);
            this.picName.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(16, 43);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 12);
            this.label2.TabIndex = 1;
            this.label2.Text = "图片尺寸：";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(16, 21);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "图片名称：";
            // 
            // checkBox2
            // 
            this.checkBox2.AutoSize = true;
            this.checkBox2.Location = new System.Drawing.Point(58, 487);
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Size = new System.Drawing.Size(66, 16);
            this.checkBox2.TabIndex = 4;
            this.checkBox2.Text = "800*600";
            this.checkBox2.UseVisualStyleBackColor = true;
            this.checkBox2.Visible = false;
            // 
            // groupBox2
            // 
            this.groupBox2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(235)))), ((int)(((byte)(236)))));
            this.groupBox2.Controls.Add(this.panelBottom);
            this.groupBox2.Controls.Add(this.panelTop);
            this.groupBox2.Location = new System.Drawing.Point(662, 5);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(191, 458);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "组件";
            // 
            // panelBottom
            // 
            this.panelBottom.AutoScroll = true;
            this.panelBottom.BackColor = System.Drawing.Color.Transparent;
            this.panelBottom.Location = new System.Drawing.Point(6, 103);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(185, 347);
            this.panelBottom.TabIndex = 1;
            // 
            // panelTop
            // 
            this.panelTop.BackColor = System.Drawing.Color.Transparent;
            this.panelTop.Location = new System.Drawing.Point(6, 17);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(185, 80);
            this.panelTop.TabIndex = 0;
            // 
            // labInfor
            // 
            this.labInfor.AutoSize = true;
            this.labInfor.Location = new System.Drawing.Point(14, 15);
            this.labInfor.Name = "labInfor";
            this.labInfor.Size = new System.Drawing.Size(0, 12);
            this.labInfor.TabIndex = 3;
            // 
            // combInfor
            // 
            this.combInfor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.combInfor.FormattingEnabled = true;
            this.combInfor.Location = new System.Drawing.Point(149, 10);
            this.combInfor.Name = "combInfor";
            this.combInfor.Size = new System.Drawing.Size(121, 20);
            this.combInfor.Sorted = true;
            this.combInfor.TabIndex = 4;
            this.combInfor.SelectedIndexChanged += new System.EventHandler(this.combInfor_SelectedIndexChange);
            // 
            // BgPaperDoll
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(861, 470);
            this.Controls.Add(this.combInfor);
            this.Controls.Add(this.labInfor);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.checkBox2);
            this.Controls.Add(this.picBoxBg);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BgPaperDoll";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "背景选择";
            ((System.ComponentModel.ISupportInitialize)(this.picBoxBg)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public System.Windows.Forms.PictureBox picBoxBg;
        public System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        public System.Windows.Forms.Button btnDown;
        public System.Windows.Forms.Button btnRand;
        public System.Windows.Forms.CheckBox chbl2;
        public System.Windows.Forms.CheckBox chb720;
        private System.Windows.Forms.CheckBox checkBox2;
        public System.Windows.Forms.CheckBox chb540;
        public System.Windows.Forms.GroupBox groupBox2;
        public System.Windows.Forms.Panel panelBottom;
        public System.Windows.Forms.Panel panelTop;
        public System.Windows.Forms.Label labInfor;
        public System.Windows.Forms.ComboBox combInfor;
        public System.Windows.Forms.TextBox picName;
    }
}
