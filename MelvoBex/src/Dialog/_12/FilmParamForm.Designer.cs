namespace MelvoBex.Dialog._12
{
    partial class FilmParamForm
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
            this.ContentPanel = new System.Windows.Forms.Panel();
            this.WarningLabel = new System.Windows.Forms.Label();
            this.CancelBtn = new System.Windows.Forms.Button();
            this.SureBtn = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.SpeedNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.TerminalYnumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.label9 = new System.Windows.Forms.Label();
            this.TerminalXnumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.StartYnumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.StartXnumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.TerminalYlabel = new System.Windows.Forms.Label();
            this.TerminalXlabel = new System.Windows.Forms.Label();
            this.StartYlabel = new System.Windows.Forms.Label();
            this.StartXlabel = new System.Windows.Forms.Label();
            this.TerminalYComboBox = new System.Windows.Forms.ComboBox();
            this.TerminalXComboBox = new System.Windows.Forms.ComboBox();
            this.StartYComboBox = new System.Windows.Forms.ComboBox();
            this.StartXComboBox = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.ContentPanel.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SpeedNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TerminalYnumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TerminalXnumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.StartYnumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.StartXnumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // ContentPanel
            // 
            this.ContentPanel.Controls.Add(this.WarningLabel);
            this.ContentPanel.Controls.Add(this.CancelBtn);
            this.ContentPanel.Controls.Add(this.SureBtn);
            this.ContentPanel.Controls.Add(this.groupBox1);
            this.ContentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ContentPanel.Location = new System.Drawing.Point(0, 0);
            this.ContentPanel.Name = "ContentPanel";
            this.ContentPanel.Size = new System.Drawing.Size(214, 234);
            this.ContentPanel.TabIndex = 1;
            // 
            // WarningLabel
            // 
            this.WarningLabel.AutoSize = true;
            this.WarningLabel.ForeColor = System.Drawing.Color.Red;
            this.WarningLabel.Location = new System.Drawing.Point(5, 175);
            this.WarningLabel.Name = "WarningLabel";
            this.WarningLabel.Size = new System.Drawing.Size(209, 12);
            this.WarningLabel.TabIndex = 3;
            this.WarningLabel.Text = "(此功能会覆盖对话框、姓名框等内容)";
            // 
            // CancelBtn
            // 
            this.CancelBtn.Location = new System.Drawing.Point(127, 199);
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.Size = new System.Drawing.Size(75, 23);
            this.CancelBtn.TabIndex = 2;
            this.CancelBtn.Text = "取消";
            this.CancelBtn.UseVisualStyleBackColor = true;
            this.CancelBtn.Click += new System.EventHandler(this.CancelBtn_Click);
            // 
            // SureBtn
            // 
            this.SureBtn.Location = new System.Drawing.Point(45, 199);
            this.SureBtn.Name = "SureBtn";
            this.SureBtn.Size = new System.Drawing.Size(75, 23);
            this.SureBtn.TabIndex = 2;
            this.SureBtn.Text = "确定";
            this.SureBtn.UseVisualStyleBackColor = true;
            this.SureBtn.Click += new System.EventHandler(this.SureBtn_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.SpeedNumericUpDown);
            this.groupBox1.Controls.Add(this.TerminalYnumericUpDown);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.TerminalXnumericUpDown);
            this.groupBox1.Controls.Add(this.StartYnumericUpDown);
            this.groupBox1.Controls.Add(this.StartXnumericUpDown);
            this.groupBox1.Controls.Add(this.TerminalYlabel);
            this.groupBox1.Controls.Add(this.TerminalXlabel);
            this.groupBox1.Controls.Add(this.StartYlabel);
            this.groupBox1.Controls.Add(this.StartXlabel);
            this.groupBox1.Controls.Add(this.TerminalYComboBox);
            this.groupBox1.Controls.Add(this.TerminalXComboBox);
            this.groupBox1.Controls.Add(this.StartYComboBox);
            this.groupBox1.Controls.Add(this.StartXComboBox);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(214, 158);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // SpeedNumericUpDown
            // 
            this.SpeedNumericUpDown.Location = new System.Drawing.Point(90, 127);
            this.SpeedNumericUpDown.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.SpeedNumericUpDown.Name = "SpeedNumericUpDown";
            this.SpeedNumericUpDown.Size = new System.Drawing.Size(86, 21);
            this.SpeedNumericUpDown.TabIndex = 1;
            this.SpeedNumericUpDown.Value = new decimal(new int[] {
            60,
            0,
            0,
            0});
            // 
            // TerminalYnumericUpDown
            // 
            this.TerminalYnumericUpDown.Location = new System.Drawing.Point(263, 101);
            this.TerminalYnumericUpDown.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.TerminalYnumericUpDown.Minimum = new decimal(new int[] {
            9999,
            0,
            0,
            -2147483648});
            this.TerminalYnumericUpDown.Name = "TerminalYnumericUpDown";
            this.TerminalYnumericUpDown.Size = new System.Drawing.Size(73, 21);
            this.TerminalYnumericUpDown.TabIndex = 8;
            this.TerminalYnumericUpDown.Visible = false;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(49, 129);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(35, 12);
            this.label9.TabIndex = 0;
            this.label9.Text = "帧数:";
            // 
            // TerminalXnumericUpDown
            // 
            this.TerminalXnumericUpDown.Location = new System.Drawing.Point(263, 73);
            this.TerminalXnumericUpDown.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.TerminalXnumericUpDown.Minimum = new decimal(new int[] {
            9999,
            0,
            0,
            -2147483648});
            this.TerminalXnumericUpDown.Name = "TerminalXnumericUpDown";
            this.TerminalXnumericUpDown.Size = new System.Drawing.Size(73, 21);
            this.TerminalXnumericUpDown.TabIndex = 7;
            this.TerminalXnumericUpDown.Visible = false;
            // 
            // StartYnumericUpDown
            // 
            this.StartYnumericUpDown.Location = new System.Drawing.Point(263, 45);
            this.StartYnumericUpDown.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.StartYnumericUpDown.Minimum = new decimal(new int[] {
            9999,
            0,
            0,
            -2147483648});
            this.StartYnumericUpDown.Name = "StartYnumericUpDown";
            this.StartYnumericUpDown.Size = new System.Drawing.Size(73, 21);
            this.StartYnumericUpDown.TabIndex = 6;
            this.StartYnumericUpDown.Visible = false;
            // 
            // StartXnumericUpDown
            // 
            this.StartXnumericUpDown.Location = new System.Drawing.Point(263, 17);
            this.StartXnumericUpDown.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.StartXnumericUpDown.Minimum = new decimal(new int[] {
            9999,
            0,
            0,
            -2147483648});
            this.StartXnumericUpDown.Name = "StartXnumericUpDown";
            this.StartXnumericUpDown.Size = new System.Drawing.Size(73, 21);
            this.StartXnumericUpDown.TabIndex = 5;
            this.StartXnumericUpDown.Visible = false;
            // 
            // TerminalYlabel
            // 
            this.TerminalYlabel.AutoSize = true;
            this.TerminalYlabel.Location = new System.Drawing.Point(192, 103);
            this.TerminalYlabel.Name = "TerminalYlabel";
            this.TerminalYlabel.Size = new System.Drawing.Size(65, 12);
            this.TerminalYlabel.TabIndex = 12;
            this.TerminalYlabel.Text = "终点位置Y:";
            this.TerminalYlabel.Visible = false;
            // 
            // TerminalXlabel
            // 
            this.TerminalXlabel.AutoSize = true;
            this.TerminalXlabel.Location = new System.Drawing.Point(192, 75);
            this.TerminalXlabel.Name = "TerminalXlabel";
            this.TerminalXlabel.Size = new System.Drawing.Size(65, 12);
            this.TerminalXlabel.TabIndex = 11;
            this.TerminalXlabel.Text = "终点位置X:";
            this.TerminalXlabel.Visible = false;
            // 
            // StartYlabel
            // 
            this.StartYlabel.AutoSize = true;
            this.StartYlabel.Location = new System.Drawing.Point(192, 47);
            this.StartYlabel.Name = "StartYlabel";
            this.StartYlabel.Size = new System.Drawing.Size(65, 12);
            this.StartYlabel.TabIndex = 10;
            this.StartYlabel.Text = "起始位置Y:";
            this.StartYlabel.Visible = false;
            // 
            // StartXlabel
            // 
            this.StartXlabel.AutoSize = true;
            this.StartXlabel.Location = new System.Drawing.Point(192, 19);
            this.StartXlabel.Name = "StartXlabel";
            this.StartXlabel.Size = new System.Drawing.Size(65, 12);
            this.StartXlabel.TabIndex = 9;
            this.StartXlabel.Text = "起始位置X:";
            this.StartXlabel.Visible = false;
            // 
            // TerminalYComboBox
            // 
            this.TerminalYComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.TerminalYComboBox.FormattingEnabled = true;
            this.TerminalYComboBox.Items.AddRange(new object[] {
            "上侧",
            "中间",
            "下侧",
            "自定义..."});
            this.TerminalYComboBox.Location = new System.Drawing.Point(90, 101);
            this.TerminalYComboBox.Name = "TerminalYComboBox";
            this.TerminalYComboBox.Size = new System.Drawing.Size(86, 20);
            this.TerminalYComboBox.TabIndex = 4;
            this.TerminalYComboBox.SelectedIndexChanged += new System.EventHandler(this.StartXComboBox_SelectedIndexChanged);
            // 
            // TerminalXComboBox
            // 
            this.TerminalXComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.TerminalXComboBox.FormattingEnabled = true;
            this.TerminalXComboBox.Items.AddRange(new object[] {
            "左侧",
            "中间",
            "右侧",
            "自定义..."});
            this.TerminalXComboBox.Location = new System.Drawing.Point(90, 73);
            this.TerminalXComboBox.Name = "TerminalXComboBox";
            this.TerminalXComboBox.Size = new System.Drawing.Size(86, 20);
            this.TerminalXComboBox.TabIndex = 3;
            this.TerminalXComboBox.SelectedIndexChanged += new System.EventHandler(this.StartXComboBox_SelectedIndexChanged);
            // 
            // StartYComboBox
            // 
            this.StartYComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.StartYComboBox.FormattingEnabled = true;
            this.StartYComboBox.Items.AddRange(new object[] {
            "上侧",
            "中间",
            "下侧",
            "自定义..."});
            this.StartYComboBox.Location = new System.Drawing.Point(90, 45);
            this.StartYComboBox.Name = "StartYComboBox";
            this.StartYComboBox.Size = new System.Drawing.Size(86, 20);
            this.StartYComboBox.TabIndex = 2;
            this.StartYComboBox.SelectedIndexChanged += new System.EventHandler(this.StartXComboBox_SelectedIndexChanged);
            // 
            // StartXComboBox
            // 
            this.StartXComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.StartXComboBox.FormattingEnabled = true;
            this.StartXComboBox.Items.AddRange(new object[] {
            "左侧",
            "中间",
            "右侧",
            "自定义..."});
            this.StartXComboBox.Location = new System.Drawing.Point(90, 17);
            this.StartXComboBox.Name = "StartXComboBox";
            this.StartXComboBox.Size = new System.Drawing.Size(86, 20);
            this.StartXComboBox.TabIndex = 1;
            this.StartXComboBox.SelectedIndexChanged += new System.EventHandler(this.StartXComboBox_SelectedIndexChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(19, 104);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(65, 12);
            this.label4.TabIndex = 0;
            this.label4.Text = "终点位置Y:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(19, 76);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 12);
            this.label3.TabIndex = 0;
            this.label3.Text = "终点位置X:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(19, 46);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 12);
            this.label2.TabIndex = 0;
            this.label2.Text = "起始位置Y:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(19, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "起始位置X:";
            // 
            // FilmParamForm
            // 
            this.AcceptButton = this.SureBtn;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(214, 234);
            this.Controls.Add(this.ContentPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FilmParamForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "电影字幕参数";
            this.Load += new System.EventHandler(this.FilmParamForm_Load);
            this.ContentPanel.ResumeLayout(false);
            this.ContentPanel.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SpeedNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TerminalYnumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TerminalXnumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.StartYnumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.StartXnumericUpDown)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel ContentPanel;
        private System.Windows.Forms.Button CancelBtn;
        private System.Windows.Forms.Button SureBtn;
        private System.Windows.Forms.NumericUpDown SpeedNumericUpDown;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.NumericUpDown TerminalYnumericUpDown;
        private System.Windows.Forms.NumericUpDown TerminalXnumericUpDown;
        private System.Windows.Forms.NumericUpDown StartYnumericUpDown;
        private System.Windows.Forms.NumericUpDown StartXnumericUpDown;
        private System.Windows.Forms.Label TerminalYlabel;
        private System.Windows.Forms.Label TerminalXlabel;
        private System.Windows.Forms.Label StartYlabel;
        private System.Windows.Forms.Label StartXlabel;
        private System.Windows.Forms.ComboBox TerminalYComboBox;
        private System.Windows.Forms.ComboBox TerminalXComboBox;
        private System.Windows.Forms.ComboBox StartYComboBox;
        private System.Windows.Forms.ComboBox StartXComboBox;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        public System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label WarningLabel;
    }
}
