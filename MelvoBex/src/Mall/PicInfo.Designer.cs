namespace MelvoBex.Mall
{
    partial class PicInfo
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

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.chbSize4 = new System.Windows.Forms.CheckBox();
            this.btnDown = new System.Windows.Forms.Button();
            this.chbSize3 = new System.Windows.Forms.CheckBox();
            this.chbSize2 = new System.Windows.Forms.CheckBox();
            this.chbSize1 = new System.Windows.Forms.CheckBox();
            this.txtPicName = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.chbSize4);
            this.groupBox1.Controls.Add(this.btnDown);
            this.groupBox1.Controls.Add(this.chbSize3);
            this.groupBox1.Controls.Add(this.chbSize2);
            this.groupBox1.Controls.Add(this.chbSize1);
            this.groupBox1.Controls.Add(this.txtPicName);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(310, 127);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "下载";
            this.groupBox1.Resize += new System.EventHandler(this.groupBox1_Resize);
            // 
            // chbSize4
            // 
            this.chbSize4.AutoSize = true;
            this.chbSize4.BackColor = System.Drawing.Color.Transparent;
            this.chbSize4.Location = new System.Drawing.Point(252, 79);
            this.chbSize4.Name = "chbSize4";
            this.chbSize4.Size = new System.Drawing.Size(48, 16);
            this.chbSize4.TabIndex = 7;
            this.chbSize4.Text = "原图";
            this.chbSize4.UseVisualStyleBackColor = false;
            this.chbSize4.CheckedChanged += new System.EventHandler(this.chbSize1_CheckedChanged);
            // 
            // btnDown
            // 
            this.btnDown.Location = new System.Drawing.Point(210, 98);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(90, 23);
            this.btnDown.TabIndex = 6;
            this.btnDown.Text = "下载并使用";
            this.btnDown.UseVisualStyleBackColor = true;
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
            // 
            // chbSize3
            // 
            this.chbSize3.AutoSize = true;
            this.chbSize3.BackColor = System.Drawing.Color.Transparent;
            this.chbSize3.Location = new System.Drawing.Point(168, 79);
            this.chbSize3.Name = "chbSize3";
            this.chbSize3.Size = new System.Drawing.Size(66, 16);
            this.chbSize3.TabIndex = 5;
            this.chbSize3.Text = "800*600";
            this.chbSize3.UseVisualStyleBackColor = false;
            this.chbSize3.CheckedChanged += new System.EventHandler(this.chbSize1_CheckedChanged);
            // 
            // chbSize2
            // 
            this.chbSize2.AutoSize = true;
            this.chbSize2.BackColor = System.Drawing.Color.Transparent;
            this.chbSize2.Location = new System.Drawing.Point(78, 79);
            this.chbSize2.Name = "chbSize2";
            this.chbSize2.Size = new System.Drawing.Size(72, 16);
            this.chbSize2.TabIndex = 4;
            this.chbSize2.Text = "1280*720";
            this.chbSize2.UseVisualStyleBackColor = false;
            this.chbSize2.CheckedChanged += new System.EventHandler(this.chbSize1_CheckedChanged);
            // 
            // chbSize1
            // 
            this.chbSize1.AutoSize = true;
            this.chbSize1.BackColor = System.Drawing.Color.Transparent;
            this.chbSize1.Checked = true;
            this.chbSize1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chbSize1.Location = new System.Drawing.Point(78, 54);
            this.chbSize1.Name = "chbSize1";
            this.chbSize1.Size = new System.Drawing.Size(114, 16);
            this.chbSize1.TabIndex = 3;
            this.chbSize1.Text = "960*540（默认）";
            this.chbSize1.UseVisualStyleBackColor = false;
            this.chbSize1.CheckedChanged += new System.EventHandler(this.chbSize1_CheckedChanged);
            // 
            // txtPicName
            // 
            this.txtPicName.Location = new System.Drawing.Point(78, 22);
            this.txtPicName.Name = "txtPicName";
            this.txtPicName.Size = new System.Drawing.Size(222, 21);
            this.txtPicName.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(13, 56);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 12);
            this.label2.TabIndex = 1;
            this.label2.Text = "图片尺寸：";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(13, 26);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "图片名称：";
            // 
            // PicInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Name = "PicInfo";
            this.Size = new System.Drawing.Size(310, 127);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        public System.Windows.Forms.GroupBox groupBox1;
        public System.Windows.Forms.CheckBox chbSize3;
        public System.Windows.Forms.CheckBox chbSize2;
        public System.Windows.Forms.CheckBox chbSize1;
        public System.Windows.Forms.TextBox txtPicName;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        public System.Windows.Forms.Button btnDown;
        public System.Windows.Forms.CheckBox chbSize4;
    }
}
