namespace MelvoBex.Dialog._11
{
    partial class AkeyText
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
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.chbSpace = new System.Windows.Forms.CheckBox();
            this.chbEnter = new System.Windows.Forms.CheckBox();
            this.checkBox5 = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.chbStar = new System.Windows.Forms.CheckBox();
            this.chbSplit = new System.Windows.Forms.CheckBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.chbNo = new System.Windows.Forms.CheckBox();
            this.chbHave = new System.Windows.Forms.CheckBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.chbAddEnd = new System.Windows.Forms.CheckBox();
            this.txtStrX = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.chbStrEnter = new System.Windows.Forms.CheckBox();
            this.chbReplace = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.panelBar = new System.Windows.Forms.Panel();
            this.label5 = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.label4 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.panelBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.chbSpace);
            this.groupBox1.Controls.Add(this.chbEnter);
            this.groupBox1.Location = new System.Drawing.Point(12, 92);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(308, 51);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "请选择要删除的版式";
            // 
            // chbSpace
            // 
            this.chbSpace.AutoSize = true;
            this.chbSpace.Checked = true;
            this.chbSpace.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chbSpace.Location = new System.Drawing.Point(175, 20);
            this.chbSpace.Name = "chbSpace";
            this.chbSpace.Size = new System.Drawing.Size(48, 16);
            this.chbSpace.TabIndex = 1;
            this.chbSpace.Text = "空格";
            this.chbSpace.UseVisualStyleBackColor = true;
            // 
            // chbEnter
            // 
            this.chbEnter.AutoSize = true;
            this.chbEnter.Checked = true;
            this.chbEnter.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chbEnter.Location = new System.Drawing.Point(20, 23);
            this.chbEnter.Name = "chbEnter";
            this.chbEnter.Size = new System.Drawing.Size(48, 16);
            this.chbEnter.TabIndex = 0;
            this.chbEnter.Text = "换行";
            this.chbEnter.UseVisualStyleBackColor = true;
            // 
            // checkBox5
            // 
            this.checkBox5.AutoSize = true;
            this.checkBox5.Checked = true;
            this.checkBox5.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox5.Enabled = false;
            this.checkBox5.Location = new System.Drawing.Point(20, 20);
            this.checkBox5.Name = "checkBox5";
            this.checkBox5.Size = new System.Drawing.Size(144, 16);
            this.checkBox5.TabIndex = 0;
            this.checkBox5.Text = "在正确处理位置加换行";
            this.checkBox5.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.chbStar);
            this.groupBox2.Controls.Add(this.chbSplit);
            this.groupBox2.Location = new System.Drawing.Point(12, 315);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(308, 68);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "如果遇到意外这样处理";
            // 
            // chbStar
            // 
            this.chbStar.AutoSize = true;
            this.chbStar.Checked = true;
            this.chbStar.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chbStar.Location = new System.Drawing.Point(20, 22);
            this.chbStar.Name = "chbStar";
            this.chbStar.Size = new System.Drawing.Size(264, 16);
            this.chbStar.TabIndex = 1;
            this.chbStar.Text = "若处理完结束，有出框，末尾加★▲符号标识\r\n";
            this.chbStar.UseVisualStyleBackColor = true;
            // 
            // chbSplit
            // 
            this.chbSplit.AutoSize = true;
            this.chbSplit.Location = new System.Drawing.Point(20, 45);
            this.chbSplit.Name = "chbSplit";
            this.chbSplit.Size = new System.Drawing.Size(276, 16);
            this.chbSplit.TabIndex = 0;
            this.chbSplit.Text = "若出框并且为高级模式，则自动变成两个剧情段\r\n";
            this.chbSplit.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.chbNo);
            this.groupBox3.Controls.Add(this.chbHave);
            this.groupBox3.Location = new System.Drawing.Point(12, 259);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(308, 47);
            this.groupBox3.TabIndex = 2;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "请选择要处理对象的所属";
            // 
            // chbNo
            // 
            this.chbNo.AutoSize = true;
            this.chbNo.Location = new System.Drawing.Point(166, 22);
            this.chbNo.Name = "chbNo";
            this.chbNo.Size = new System.Drawing.Size(72, 16);
            this.chbNo.TabIndex = 2;
            this.chbNo.Text = "无对话框";
            this.chbNo.UseVisualStyleBackColor = true;
            // 
            // chbHave
            // 
            this.chbHave.AutoSize = true;
            this.chbHave.Checked = true;
            this.chbHave.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chbHave.Location = new System.Drawing.Point(20, 22);
            this.chbHave.Name = "chbHave";
            this.chbHave.Size = new System.Drawing.Size(72, 16);
            this.chbHave.TabIndex = 1;
            this.chbHave.Text = "有对话框";
            this.chbHave.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(163, 410);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 3;
            this.btnOk.Text = "确定";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(244, 410);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 4;
            this.btnClose.Text = "取消";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.chbAddEnd);
            this.groupBox4.Controls.Add(this.txtStrX);
            this.groupBox4.Controls.Add(this.label1);
            this.groupBox4.Controls.Add(this.chbStrEnter);
            this.groupBox4.Controls.Add(this.chbReplace);
            this.groupBox4.Controls.Add(this.checkBox5);
            this.groupBox4.Location = new System.Drawing.Point(12, 152);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(308, 98);
            this.groupBox4.TabIndex = 5;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "请选择要处理的内容";
            // 
            // chbAddEnd
            // 
            this.chbAddEnd.AutoSize = true;
            this.chbAddEnd.Location = new System.Drawing.Point(20, 77);
            this.chbAddEnd.Name = "chbAddEnd";
            this.chbAddEnd.Size = new System.Drawing.Size(156, 16);
            this.chbAddEnd.TabIndex = 7;
            this.chbAddEnd.Text = "在分号“、”前加结束符";
            this.chbAddEnd.UseVisualStyleBackColor = true;
            // 
            // txtStrX
            // 
            this.txtStrX.Enabled = false;
            this.txtStrX.Location = new System.Drawing.Point(54, 37);
            this.txtStrX.Name = "txtStrX";
            this.txtStrX.Size = new System.Drawing.Size(31, 21);
            this.txtStrX.TabIndex = 6;
            this.txtStrX.Text = "】";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(88, 41);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(89, 12);
            this.label1.TabIndex = 5;
            this.label1.Text = "符号后自动换行";
            // 
            // chbStrEnter
            // 
            this.chbStrEnter.AutoSize = true;
            this.chbStrEnter.Location = new System.Drawing.Point(20, 39);
            this.chbStrEnter.Name = "chbStrEnter";
            this.chbStrEnter.Size = new System.Drawing.Size(36, 16);
            this.chbStrEnter.TabIndex = 4;
            this.chbStrEnter.Text = "在";
            this.chbStrEnter.UseVisualStyleBackColor = true;
            this.chbStrEnter.CheckedChanged += new System.EventHandler(this.chbStrEnter_CheckedChanged);
            // 
            // chbReplace
            // 
            this.chbReplace.AutoSize = true;
            this.chbReplace.Location = new System.Drawing.Point(20, 58);
            this.chbReplace.Name = "chbReplace";
            this.chbReplace.Size = new System.Drawing.Size(132, 16);
            this.chbReplace.TabIndex = 3;
            this.chbReplace.Text = "替换。。(n)为 ……";
            this.chbReplace.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(18, 29);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(293, 12);
            this.label3.TabIndex = 12;
            this.label3.Text = "确保对话框的文字显示区域已经调整为合适的尺寸，再";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(18, 9);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(293, 12);
            this.label2.TabIndex = 11;
            this.label2.Text = "本功能会根据对话框的文字显示区域进行自动排版，请";
            // 
            // panelBar
            // 
            this.panelBar.BackColor = System.Drawing.Color.Transparent;
            this.panelBar.Controls.Add(this.label5);
            this.panelBar.Controls.Add(this.progressBar1);
            this.panelBar.Location = new System.Drawing.Point(20, 386);
            this.panelBar.Name = "panelBar";
            this.panelBar.Size = new System.Drawing.Size(279, 31);
            this.panelBar.TabIndex = 13;
            this.panelBar.Visible = false;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(11, 18);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(113, 12);
            this.label5.TabIndex = 6;
            this.label5.Text = "优化中，请稍候……";
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(9, 5);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(267, 10);
            this.progressBar1.TabIndex = 5;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(18, 49);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(293, 12);
            this.label4.TabIndex = 14;
            this.label4.Text = "请选择【设置】→【对话框】进行对话框的文字显";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(18, 69);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(77, 12);
            this.label6.TabIndex = 15;
            this.label6.Text = "示区域调整。";
            // 
            // AkeyText
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(331, 440);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.panelBar);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AkeyText";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "一键自动排版文本";
            this.Load += new System.EventHandler(this.AkeyText_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.panelBar.ResumeLayout(false);
            this.panelBar.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox checkBox5;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.CheckBox chbStar;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.CheckBox chbHave;
        public System.Windows.Forms.Button btnOk;
        public System.Windows.Forms.Button btnClose;
        public System.Windows.Forms.CheckBox chbSpace;
        public System.Windows.Forms.CheckBox chbEnter;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.CheckBox chbNo;
        public System.Windows.Forms.CheckBox chbReplace;
        public System.Windows.Forms.CheckBox chbStrEnter;
        private System.Windows.Forms.Label label1;
        public System.Windows.Forms.TextBox txtStrX;
        public System.Windows.Forms.CheckBox chbSplit;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel panelBar;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label6;
        public System.Windows.Forms.CheckBox chbAddEnd;
    }
}
