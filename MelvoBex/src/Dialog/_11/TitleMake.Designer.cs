namespace MelvoBex.Dialog._11
{
    partial class TitleMake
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
            this.txtGameName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnOk = new System.Windows.Forms.Button();
            this.gbPre = new System.Windows.Forms.GroupBox();
            this.panelPre = new System.Windows.Forms.Panel();
            this.lblMoreSet = new System.Windows.Forms.Label();
            this.panelMore = new System.Windows.Forms.Panel();
            this.label12 = new System.Windows.Forms.Label();
            this.ghHalf = new System.Windows.Forms.GroupBox();
            this.nudZoom = new System.Windows.Forms.NumericUpDown();
            this.label13 = new System.Windows.Forms.Label();
            this.nudHalfY = new System.Windows.Forms.NumericUpDown();
            this.panelHalf = new System.Windows.Forms.Panel();
            this.txtBtnHalf = new MelvoBex.Control.SystemData.TextButton();
            this.btnGuess = new System.Windows.Forms.Button();
            this.nudHalfX = new System.Windows.Forms.NumericUpDown();
            this.rdoHalfSelf = new System.Windows.Forms.RadioButton();
            this.label10 = new System.Windows.Forms.Label();
            this.cboHalf = new System.Windows.Forms.ComboBox();
            this.label11 = new System.Windows.Forms.Label();
            this.rdoHalfDefault = new System.Windows.Forms.RadioButton();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.txtBg = new MelvoBex.Control.SystemData.TextButton();
            this.rdoBgSelf = new System.Windows.Forms.RadioButton();
            this.rdoBgDefault = new System.Windows.Forms.RadioButton();
            this.gbText = new System.Windows.Forms.GroupBox();
            this.cboFont = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.picColor = new System.Windows.Forms.PictureBox();
            this.nudTextY = new System.Windows.Forms.NumericUpDown();
            this.nudSize = new System.Windows.Forms.NumericUpDown();
            this.nudTextX = new System.Windows.Forms.NumericUpDown();
            this.txtBtnFont = new MelvoBex.Control.SystemData.TextButton();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.gbButton = new System.Windows.Forms.GroupBox();
            this.panelBtnXY = new System.Windows.Forms.Panel();
            this.nudBtnY = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.nudBtnX = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.panelBtn = new System.Windows.Forms.Panel();
            this.chbExit = new System.Windows.Forms.CheckBox();
            this.chbGameSet = new System.Windows.Forms.CheckBox();
            this.txtBtnExit = new MelvoBex.Control.SystemData.TextButton();
            this.txtBtnGameSet = new MelvoBex.Control.SystemData.TextButton();
            this.chbBGM = new System.Windows.Forms.CheckBox();
            this.chbCG = new System.Windows.Forms.CheckBox();
            this.txtBtnBGM = new MelvoBex.Control.SystemData.TextButton();
            this.txtBtnCG = new MelvoBex.Control.SystemData.TextButton();
            this.txtBtnReload = new MelvoBex.Control.SystemData.TextButton();
            this.txtBtnStart = new MelvoBex.Control.SystemData.TextButton();
            this.chbReload = new System.Windows.Forms.CheckBox();
            this.chbStart = new System.Windows.Forms.CheckBox();
            this.rdoSelfBtn = new System.Windows.Forms.RadioButton();
            this.rdoDefaultBtn = new System.Windows.Forms.RadioButton();
            this.lblHalf = new System.Windows.Forms.Label();
            this.btnPreview = new System.Windows.Forms.Button();
            this.gbPre.SuspendLayout();
            this.panelMore.SuspendLayout();
            this.ghHalf.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudZoom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudHalfY)).BeginInit();
            this.panelHalf.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudHalfX)).BeginInit();
            this.groupBox4.SuspendLayout();
            this.gbText.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picColor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudTextY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudTextX)).BeginInit();
            this.gbButton.SuspendLayout();
            this.panelBtnXY.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudBtnY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudBtnX)).BeginInit();
            this.panelBtn.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtGameName
            // 
            this.txtGameName.Location = new System.Drawing.Point(74, 407);
            this.txtGameName.Name = "txtGameName";
            this.txtGameName.Size = new System.Drawing.Size(276, 21);
            this.txtGameName.TabIndex = 3;
            this.txtGameName.TextChanged += new System.EventHandler(this.txtGameName_TextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(14, 411);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 2;
            this.label1.Text = "作品名称：";
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(620, 406);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 4;
            this.btnOk.Text = "就用他了";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // gbPre
            // 
            this.gbPre.Controls.Add(this.panelPre);
            this.gbPre.Location = new System.Drawing.Point(6, 2);
            this.gbPre.Margin = new System.Windows.Forms.Padding(0);
            this.gbPre.Name = "gbPre";
            this.gbPre.Padding = new System.Windows.Forms.Padding(0);
            this.gbPre.Size = new System.Drawing.Size(689, 396);
            this.gbPre.TabIndex = 5;
            this.gbPre.TabStop = false;
            this.gbPre.Text = "预览";
            // 
            // panelPre
            // 
            this.panelPre.Location = new System.Drawing.Point(9, 13);
            this.panelPre.Margin = new System.Windows.Forms.Padding(0);
            this.panelPre.Name = "panelPre";
            this.panelPre.Size = new System.Drawing.Size(672, 378);
            this.panelPre.TabIndex = 0;
            // 
            // lblMoreSet
            // 
            this.lblMoreSet.AutoSize = true;
            this.lblMoreSet.Location = new System.Drawing.Point(462, 411);
            this.lblMoreSet.Name = "lblMoreSet";
            this.lblMoreSet.Size = new System.Drawing.Size(77, 12);
            this.lblMoreSet.TabIndex = 6;
            this.lblMoreSet.Text = "↓更多设置↓";
            this.lblMoreSet.Click += new System.EventHandler(this.lblMoreSet_Click);
            // 
            // panelMore
            // 
            this.panelMore.Controls.Add(this.label12);
            this.panelMore.Controls.Add(this.ghHalf);
            this.panelMore.Controls.Add(this.groupBox4);
            this.panelMore.Controls.Add(this.gbText);
            this.panelMore.Controls.Add(this.gbButton);
            this.panelMore.Location = new System.Drawing.Point(7, 438);
            this.panelMore.Name = "panelMore";
            this.panelMore.Size = new System.Drawing.Size(688, 210);
            this.panelMore.TabIndex = 7;
            this.panelMore.Visible = false;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(19, 171);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(179, 12);
            this.label12.TabIndex = 22;
            this.label12.Text = "*请选择对应的内容进行详细设置";
            // 
            // ghHalf
            // 
            this.ghHalf.Controls.Add(this.nudZoom);
            this.ghHalf.Controls.Add(this.label13);
            this.ghHalf.Controls.Add(this.nudHalfY);
            this.ghHalf.Controls.Add(this.panelHalf);
            this.ghHalf.Controls.Add(this.nudHalfX);
            this.ghHalf.Controls.Add(this.rdoHalfSelf);
            this.ghHalf.Controls.Add(this.label10);
            this.ghHalf.Controls.Add(this.cboHalf);
            this.ghHalf.Controls.Add(this.label11);
            this.ghHalf.Controls.Add(this.rdoHalfDefault);
            this.ghHalf.Location = new System.Drawing.Point(238, 3);
            this.ghHalf.Name = "ghHalf";
            this.ghHalf.Size = new System.Drawing.Size(219, 191);
            this.ghHalf.TabIndex = 6;
            this.ghHalf.TabStop = false;
            this.ghHalf.Text = "人物";
            // 
            // nudZoom
            // 
            this.nudZoom.Location = new System.Drawing.Point(79, 162);
            this.nudZoom.Maximum = new decimal(new int[] { 200, 0, 0, 0 });
            this.nudZoom.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudZoom.Name = "nudZoom";
            this.nudZoom.Size = new System.Drawing.Size(54, 21);
            this.nudZoom.TabIndex = 23;
            this.nudZoom.Value = new decimal(new int[] { 100, 0, 0, 0 });
            this.nudZoom.ValueChanged += new System.EventHandler(this.nudZoom_ValueChanged);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(20, 166);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(53, 12);
            this.label13.TabIndex = 24;
            this.label13.Text = "缩放率：";
            // 
            // nudHalfY
            // 
            this.nudHalfY.Location = new System.Drawing.Point(79, 135);
            this.nudHalfY.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            this.nudHalfY.Minimum = new decimal(new int[] { 9999, 0, 0, -2147483648 });
            this.nudHalfY.Name = "nudHalfY";
            this.nudHalfY.Size = new System.Drawing.Size(54, 21);
            this.nudHalfY.TabIndex = 20;
            this.nudHalfY.ValueChanged += new System.EventHandler(this.nudHlafX_ValueChanged);
            // 
            // panelHalf
            // 
            this.panelHalf.Controls.Add(this.txtBtnHalf);
            this.panelHalf.Controls.Add(this.btnGuess);
            this.panelHalf.Enabled = false;
            this.panelHalf.Location = new System.Drawing.Point(5, 71);
            this.panelHalf.Name = "panelHalf";
            this.panelHalf.Size = new System.Drawing.Size(208, 30);
            this.panelHalf.TabIndex = 19;
            // 
            // txtBtnHalf
            // 
            this.txtBtnHalf.fileIn = "Half";
            this.txtBtnHalf.Location = new System.Drawing.Point(14, 5);
            this.txtBtnHalf.Name = "txtBtnHalf";
            this.txtBtnHalf.openType = 1;
            this.txtBtnHalf.Size = new System.Drawing.Size(144, 22);
            this.txtBtnHalf.TabIndex = 17;
            this.txtBtnHalf.TextSetOver += new MelvoBex.Control.SystemData.TextButton.TextSetOverEvent(this.txtBtnHalf_TextSetOver);
            // 
            // btnGuess
            // 
            this.btnGuess.Location = new System.Drawing.Point(162, 5);
            this.btnGuess.Name = "btnGuess";
            this.btnGuess.Size = new System.Drawing.Size(29, 23);
            this.btnGuess.TabIndex = 8;
            this.btnGuess.Text = "猜猜看";
            this.btnGuess.UseVisualStyleBackColor = true;
            this.btnGuess.Click += new System.EventHandler(this.button1_Click);
            // 
            // nudHalfX
            // 
            this.nudHalfX.Location = new System.Drawing.Point(79, 108);
            this.nudHalfX.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            this.nudHalfX.Minimum = new decimal(new int[] { 9999, 0, 0, -2147483648 });
            this.nudHalfX.Name = "nudHalfX";
            this.nudHalfX.Size = new System.Drawing.Size(54, 21);
            this.nudHalfX.TabIndex = 19;
            this.nudHalfX.ValueChanged += new System.EventHandler(this.nudHlafX_ValueChanged);
            // 
            // rdoHalfSelf
            // 
            this.rdoHalfSelf.AutoSize = true;
            this.rdoHalfSelf.Location = new System.Drawing.Point(113, 52);
            this.rdoHalfSelf.Name = "rdoHalfSelf";
            this.rdoHalfSelf.Size = new System.Drawing.Size(59, 16);
            this.rdoHalfSelf.TabIndex = 16;
            this.rdoHalfSelf.Text = "本工程";
            this.rdoHalfSelf.UseVisualStyleBackColor = true;
            this.rdoHalfSelf.CheckedChanged += new System.EventHandler(this.rdoHalfSelf_CheckedChanged);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(26, 139);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(47, 12);
            this.label10.TabIndex = 21;
            this.label10.Text = "Y坐标：";
            // 
            // cboHalf
            // 
            this.cboHalf.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboHalf.FormattingEnabled = true;
            this.cboHalf.Location = new System.Drawing.Point(19, 25);
            this.cboHalf.Name = "cboHalf";
            this.cboHalf.Size = new System.Drawing.Size(144, 20);
            this.cboHalf.TabIndex = 18;
            this.cboHalf.SelectedIndexChanged += new System.EventHandler(this.cboHalf_SelectedIndexChanged);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(26, 112);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(47, 12);
            this.label11.TabIndex = 22;
            this.label11.Text = "X坐标：";
            // 
            // rdoHalfDefault
            // 
            this.rdoHalfDefault.AutoSize = true;
            this.rdoHalfDefault.Checked = true;
            this.rdoHalfDefault.Location = new System.Drawing.Point(21, 52);
            this.rdoHalfDefault.Name = "rdoHalfDefault";
            this.rdoHalfDefault.Size = new System.Drawing.Size(71, 16);
            this.rdoHalfDefault.TabIndex = 15;
            this.rdoHalfDefault.TabStop = true;
            this.rdoHalfDefault.Text = "模板自带";
            this.rdoHalfDefault.UseVisualStyleBackColor = true;
            this.rdoHalfDefault.CheckedChanged += new System.EventHandler(this.RdoHalfDefaultCheckedChanged);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.txtBg);
            this.groupBox4.Controls.Add(this.rdoBgSelf);
            this.groupBox4.Controls.Add(this.rdoBgDefault);
            this.groupBox4.Location = new System.Drawing.Point(9, 3);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(200, 81);
            this.groupBox4.TabIndex = 5;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "背景";
            // 
            // txtBg
            // 
            this.txtBg.Enabled = false;
            this.txtBg.fileIn = "background";
            this.txtBg.Location = new System.Drawing.Point(25, 47);
            this.txtBg.Name = "txtBg";
            this.txtBg.openType = 1;
            this.txtBg.Size = new System.Drawing.Size(144, 22);
            this.txtBg.TabIndex = 14;
            this.txtBg.TextSetOver += new MelvoBex.Control.SystemData.TextButton.TextSetOverEvent(this.txtBg_TextSetOver);
            // 
            // rdoBgSelf
            // 
            this.rdoBgSelf.AutoSize = true;
            this.rdoBgSelf.Location = new System.Drawing.Point(111, 22);
            this.rdoBgSelf.Name = "rdoBgSelf";
            this.rdoBgSelf.Size = new System.Drawing.Size(59, 16);
            this.rdoBgSelf.TabIndex = 3;
            this.rdoBgSelf.Text = "本工程";
            this.rdoBgSelf.UseVisualStyleBackColor = true;
            this.rdoBgSelf.CheckedChanged += new System.EventHandler(this.rdoBgSelf_CheckedChanged);
            // 
            // rdoBgDefault
            // 
            this.rdoBgDefault.AutoSize = true;
            this.rdoBgDefault.Checked = true;
            this.rdoBgDefault.Location = new System.Drawing.Point(25, 22);
            this.rdoBgDefault.Name = "rdoBgDefault";
            this.rdoBgDefault.Size = new System.Drawing.Size(71, 16);
            this.rdoBgDefault.TabIndex = 2;
            this.rdoBgDefault.TabStop = true;
            this.rdoBgDefault.Text = "模板自带";
            this.rdoBgDefault.UseVisualStyleBackColor = true;
            // 
            // gbText
            // 
            this.gbText.Controls.Add(this.cboFont);
            this.gbText.Controls.Add(this.label8);
            this.gbText.Controls.Add(this.picColor);
            this.gbText.Controls.Add(this.nudTextY);
            this.gbText.Controls.Add(this.nudSize);
            this.gbText.Controls.Add(this.nudTextX);
            this.gbText.Controls.Add(this.txtBtnFont);
            this.gbText.Controls.Add(this.label7);
            this.gbText.Controls.Add(this.label6);
            this.gbText.Controls.Add(this.label9);
            this.gbText.Controls.Add(this.label5);
            this.gbText.Controls.Add(this.label4);
            this.gbText.Location = new System.Drawing.Point(477, 3);
            this.gbText.Name = "gbText";
            this.gbText.Size = new System.Drawing.Size(204, 191);
            this.gbText.TabIndex = 3;
            this.gbText.TabStop = false;
            this.gbText.Text = "当前文字信息";
            // 
            // cboFont
            // 
            this.cboFont.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboFont.FormattingEnabled = true;
            this.cboFont.Location = new System.Drawing.Point(82, 25);
            this.cboFont.Name = "cboFont";
            this.cboFont.Size = new System.Drawing.Size(91, 20);
            this.cboFont.TabIndex = 20;
            this.cboFont.SelectedIndexChanged += new System.EventHandler(this.cboHalf_SelectedIndexChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(13, 29);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(65, 12);
            this.label8.TabIndex = 19;
            this.label8.Text = "文字列表：";
            // 
            // picColor
            // 
            this.picColor.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.picColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picColor.Location = new System.Drawing.Point(82, 79);
            this.picColor.Name = "picColor";
            this.picColor.Size = new System.Drawing.Size(20, 20);
            this.picColor.TabIndex = 18;
            this.picColor.TabStop = false;
            this.picColor.Click += new System.EventHandler(this.picColor_Click);
            // 
            // nudTextY
            // 
            this.nudTextY.Location = new System.Drawing.Point(82, 160);
            this.nudTextY.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            this.nudTextY.Minimum = new decimal(new int[] { 9999, 0, 0, -2147483648 });
            this.nudTextY.Name = "nudTextY";
            this.nudTextY.Size = new System.Drawing.Size(54, 21);
            this.nudTextY.TabIndex = 7;
            this.nudTextY.ValueChanged += new System.EventHandler(this.nudSize_ValueChanged);
            // 
            // nudSize
            // 
            this.nudSize.Location = new System.Drawing.Point(82, 106);
            this.nudSize.Maximum = new decimal(new int[] { 300, 0, 0, 0 });
            this.nudSize.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudSize.Name = "nudSize";
            this.nudSize.Size = new System.Drawing.Size(54, 21);
            this.nudSize.TabIndex = 3;
            this.nudSize.Value = new decimal(new int[] { 24, 0, 0, 0 });
            this.nudSize.ValueChanged += new System.EventHandler(this.nudSize_ValueChanged);
            // 
            // nudTextX
            // 
            this.nudTextX.Location = new System.Drawing.Point(82, 133);
            this.nudTextX.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            this.nudTextX.Minimum = new decimal(new int[] { 9999, 0, 0, -2147483648 });
            this.nudTextX.Name = "nudTextX";
            this.nudTextX.Size = new System.Drawing.Size(54, 21);
            this.nudTextX.TabIndex = 5;
            this.nudTextX.ValueChanged += new System.EventHandler(this.nudSize_ValueChanged);
            // 
            // txtBtnFont
            // 
            this.txtBtnFont.fileIn = null;
            this.txtBtnFont.Location = new System.Drawing.Point(82, 51);
            this.txtBtnFont.Name = "txtBtnFont";
            this.txtBtnFont.openType = 3;
            this.txtBtnFont.Size = new System.Drawing.Size(91, 22);
            this.txtBtnFont.TabIndex = 1;
            this.txtBtnFont.TextSetOver += new MelvoBex.Control.SystemData.TextButton.TextSetOverEvent(this.txtBtnFont_TextSetOver);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(29, 164);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(47, 12);
            this.label7.TabIndex = 13;
            this.label7.Text = "Y坐标：";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(31, 137);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(47, 12);
            this.label6.TabIndex = 14;
            this.label6.Text = "X坐标：";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(13, 110);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(65, 12);
            this.label9.TabIndex = 15;
            this.label9.Text = "字体大小：";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(13, 83);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(65, 12);
            this.label5.TabIndex = 16;
            this.label5.Text = "字体颜色：";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(13, 56);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(65, 12);
            this.label4.TabIndex = 17;
            this.label4.Text = "字体设置：";
            // 
            // gbButton
            // 
            this.gbButton.Controls.Add(this.panelBtnXY);
            this.gbButton.Controls.Add(this.panelBtn);
            this.gbButton.Controls.Add(this.rdoSelfBtn);
            this.gbButton.Controls.Add(this.rdoDefaultBtn);
            this.gbButton.Location = new System.Drawing.Point(9, 97);
            this.gbButton.Name = "gbButton";
            this.gbButton.Size = new System.Drawing.Size(199, 51);
            this.gbButton.TabIndex = 2;
            this.gbButton.TabStop = false;
            this.gbButton.Text = "标题按钮";
            // 
            // panelBtnXY
            // 
            this.panelBtnXY.Controls.Add(this.nudBtnY);
            this.panelBtnXY.Controls.Add(this.label2);
            this.panelBtnXY.Controls.Add(this.nudBtnX);
            this.panelBtnXY.Controls.Add(this.label3);
            this.panelBtnXY.Location = new System.Drawing.Point(9, 57);
            this.panelBtnXY.Name = "panelBtnXY";
            this.panelBtnXY.Size = new System.Drawing.Size(159, 58);
            this.panelBtnXY.TabIndex = 29;
            this.panelBtnXY.Visible = false;
            // 
            // nudBtnY
            // 
            this.nudBtnY.Location = new System.Drawing.Point(57, 34);
            this.nudBtnY.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            this.nudBtnY.Minimum = new decimal(new int[] { 9999, 0, 0, -2147483648 });
            this.nudBtnY.Name = "nudBtnY";
            this.nudBtnY.Size = new System.Drawing.Size(55, 21);
            this.nudBtnY.TabIndex = 28;
            this.nudBtnY.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(16, 38);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(47, 12);
            this.label2.TabIndex = 27;
            this.label2.Text = "Y坐标：";
            // 
            // nudBtnX
            // 
            this.nudBtnX.Location = new System.Drawing.Point(57, 6);
            this.nudBtnX.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            this.nudBtnX.Minimum = new decimal(new int[] { 9999, 0, 0, -2147483648 });
            this.nudBtnX.Name = "nudBtnX";
            this.nudBtnX.Size = new System.Drawing.Size(55, 21);
            this.nudBtnX.TabIndex = 26;
            this.nudBtnX.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(16, 10);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(47, 12);
            this.label3.TabIndex = 25;
            this.label3.Text = "X坐标：";
            // 
            // panelBtn
            // 
            this.panelBtn.Controls.Add(this.chbExit);
            this.panelBtn.Controls.Add(this.chbGameSet);
            this.panelBtn.Controls.Add(this.txtBtnExit);
            this.panelBtn.Controls.Add(this.txtBtnGameSet);
            this.panelBtn.Controls.Add(this.chbBGM);
            this.panelBtn.Controls.Add(this.chbCG);
            this.panelBtn.Controls.Add(this.txtBtnBGM);
            this.panelBtn.Controls.Add(this.txtBtnCG);
            this.panelBtn.Controls.Add(this.txtBtnReload);
            this.panelBtn.Controls.Add(this.txtBtnStart);
            this.panelBtn.Controls.Add(this.chbReload);
            this.panelBtn.Controls.Add(this.chbStart);
            this.panelBtn.Enabled = false;
            this.panelBtn.Location = new System.Drawing.Point(3, 58);
            this.panelBtn.Name = "panelBtn";
            this.panelBtn.Size = new System.Drawing.Size(226, 10);
            this.panelBtn.TabIndex = 24;
            this.panelBtn.Visible = false;
            // 
            // chbExit
            // 
            this.chbExit.AutoSize = true;
            this.chbExit.Checked = true;
            this.chbExit.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chbExit.Location = new System.Drawing.Point(7, 150);
            this.chbExit.Name = "chbExit";
            this.chbExit.Size = new System.Drawing.Size(72, 16);
            this.chbExit.TabIndex = 22;
            this.chbExit.Tag = "5";
            this.chbExit.Text = "离开";
            this.chbExit.UseVisualStyleBackColor = true;
            // 
            // chbGameSet
            // 
            this.chbGameSet.AutoSize = true;
            this.chbGameSet.Checked = true;
            this.chbGameSet.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chbGameSet.Location = new System.Drawing.Point(7, 123);
            this.chbGameSet.Name = "chbGameSet";
            this.chbGameSet.Size = new System.Drawing.Size(72, 16);
            this.chbGameSet.TabIndex = 20;
            this.chbGameSet.Tag = "4";
            this.chbGameSet.Text = "设置";
            this.chbGameSet.UseVisualStyleBackColor = true;
            // 
            // txtBtnExit
            // 
            this.txtBtnExit.fileIn = null;
            this.txtBtnExit.Location = new System.Drawing.Point(85, 147);
            this.txtBtnExit.Name = "txtBtnExit";
            this.txtBtnExit.openType = 4;
            this.txtBtnExit.Size = new System.Drawing.Size(127, 22);
            this.txtBtnExit.TabIndex = 23;
            // 
            // txtBtnGameSet
            // 
            this.txtBtnGameSet.fileIn = null;
            this.txtBtnGameSet.Location = new System.Drawing.Point(85, 120);
            this.txtBtnGameSet.Name = "txtBtnGameSet";
            this.txtBtnGameSet.openType = 4;
            this.txtBtnGameSet.Size = new System.Drawing.Size(127, 22);
            this.txtBtnGameSet.TabIndex = 21;
            // 
            // chbBGM
            // 
            this.chbBGM.AutoSize = true;
            this.chbBGM.Checked = true;
            this.chbBGM.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chbBGM.Location = new System.Drawing.Point(7, 96);
            this.chbBGM.Name = "chbBGM";
            this.chbBGM.Size = new System.Drawing.Size(66, 16);
            this.chbBGM.TabIndex = 18;
            this.chbBGM.Tag = "3";
            this.chbBGM.Text = "BGM鉴赏";
            this.chbBGM.UseVisualStyleBackColor = true;
            // 
            // chbCG
            // 
            this.chbCG.AutoSize = true;
            this.chbCG.Checked = true;
            this.chbCG.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chbCG.Location = new System.Drawing.Point(7, 69);
            this.chbCG.Name = "chbCG";
            this.chbCG.Size = new System.Drawing.Size(60, 16);
            this.chbCG.TabIndex = 16;
            this.chbCG.Tag = "2";
            this.chbCG.Text = "CG鉴赏";
            this.chbCG.UseVisualStyleBackColor = true;
            // 
            // txtBtnBGM
            // 
            this.txtBtnBGM.fileIn = null;
            this.txtBtnBGM.Location = new System.Drawing.Point(85, 93);
            this.txtBtnBGM.Name = "txtBtnBGM";
            this.txtBtnBGM.openType = 4;
            this.txtBtnBGM.Size = new System.Drawing.Size(127, 22);
            this.txtBtnBGM.TabIndex = 19;
            // 
            // txtBtnCG
            // 
            this.txtBtnCG.fileIn = null;
            this.txtBtnCG.Location = new System.Drawing.Point(85, 66);
            this.txtBtnCG.Name = "txtBtnCG";
            this.txtBtnCG.openType = 4;
            this.txtBtnCG.Size = new System.Drawing.Size(127, 22);
            this.txtBtnCG.TabIndex = 17;
            // 
            // txtBtnReload
            // 
            this.txtBtnReload.fileIn = null;
            this.txtBtnReload.Location = new System.Drawing.Point(85, 39);
            this.txtBtnReload.Name = "txtBtnReload";
            this.txtBtnReload.openType = 4;
            this.txtBtnReload.Size = new System.Drawing.Size(127, 22);
            this.txtBtnReload.TabIndex = 15;
            // 
            // txtBtnStart
            // 
            this.txtBtnStart.fileIn = null;
            this.txtBtnStart.Location = new System.Drawing.Point(85, 12);
            this.txtBtnStart.Name = "txtBtnStart";
            this.txtBtnStart.openType = 4;
            this.txtBtnStart.Size = new System.Drawing.Size(127, 22);
            this.txtBtnStart.TabIndex = 13;
            // 
            // chbReload
            // 
            this.chbReload.AutoSize = true;
            this.chbReload.Checked = true;
            this.chbReload.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chbReload.Location = new System.Drawing.Point(7, 42);
            this.chbReload.Name = "chbReload";
            this.chbReload.Size = new System.Drawing.Size(72, 16);
            this.chbReload.TabIndex = 14;
            this.chbReload.Tag = "1";
            this.chbReload.Text = "读取进度";
            this.chbReload.UseVisualStyleBackColor = true;
            // 
            // chbStart
            // 
            this.chbStart.AutoSize = true;
            this.chbStart.Checked = true;
            this.chbStart.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chbStart.Enabled = false;
            this.chbStart.Location = new System.Drawing.Point(7, 15);
            this.chbStart.Name = "chbStart";
            this.chbStart.Size = new System.Drawing.Size(72, 16);
            this.chbStart.TabIndex = 12;
            this.chbStart.Tag = "0";
            this.chbStart.Text = "开始";
            this.chbStart.UseVisualStyleBackColor = true;
            // 
            // rdoSelfBtn
            // 
            this.rdoSelfBtn.AutoSize = true;
            this.rdoSelfBtn.Location = new System.Drawing.Point(110, 24);
            this.rdoSelfBtn.Name = "rdoSelfBtn";
            this.rdoSelfBtn.Size = new System.Drawing.Size(59, 16);
            this.rdoSelfBtn.TabIndex = 1;
            this.rdoSelfBtn.Text = "本工程";
            this.rdoSelfBtn.UseVisualStyleBackColor = true;
            this.rdoSelfBtn.CheckedChanged += new System.EventHandler(this.rdoSelfBtn_CheckedChanged);
            // 
            // rdoDefaultBtn
            // 
            this.rdoDefaultBtn.AutoSize = true;
            this.rdoDefaultBtn.Checked = true;
            this.rdoDefaultBtn.Location = new System.Drawing.Point(24, 24);
            this.rdoDefaultBtn.Name = "rdoDefaultBtn";
            this.rdoDefaultBtn.Size = new System.Drawing.Size(71, 16);
            this.rdoDefaultBtn.TabIndex = 0;
            this.rdoDefaultBtn.TabStop = true;
            this.rdoDefaultBtn.Text = "模板自带";
            this.rdoDefaultBtn.UseVisualStyleBackColor = true;
            // 
            // lblHalf
            // 
            this.lblHalf.AutoSize = true;
            this.lblHalf.Location = new System.Drawing.Point(585, 681);
            this.lblHalf.Name = "lblHalf";
            this.lblHalf.Size = new System.Drawing.Size(53, 12);
            this.lblHalf.TabIndex = 18;
            this.lblHalf.Text = "我是主角";
            // 
            // btnPreview
            // 
            this.btnPreview.Location = new System.Drawing.Point(539, 406);
            this.btnPreview.Name = "btnPreview";
            this.btnPreview.Size = new System.Drawing.Size(75, 23);
            this.btnPreview.TabIndex = 20;
            this.btnPreview.Text = "预览";
            this.btnPreview.UseVisualStyleBackColor = true;
            this.btnPreview.Click += new System.EventHandler(this.btnPreview_Click);
            // 
            // TitleMake
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(707, 436);
            this.Controls.Add(this.btnPreview);
            this.Controls.Add(this.lblHalf);
            this.Controls.Add(this.panelMore);
            this.Controls.Add(this.lblMoreSet);
            this.Controls.Add(this.gbPre);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.txtGameName);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TitleMake";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "封面制作";
            this.gbPre.ResumeLayout(false);
            this.panelMore.ResumeLayout(false);
            this.panelMore.PerformLayout();
            this.ghHalf.ResumeLayout(false);
            this.ghHalf.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudZoom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudHalfY)).EndInit();
            this.panelHalf.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.nudHalfX)).EndInit();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.gbText.ResumeLayout(false);
            this.gbText.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picColor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudTextY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudTextX)).EndInit();
            this.gbButton.ResumeLayout(false);
            this.gbButton.PerformLayout();
            this.panelBtnXY.ResumeLayout(false);
            this.panelBtnXY.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudBtnY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudBtnX)).EndInit();
            this.panelBtn.ResumeLayout(false);
            this.panelBtn.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public System.Windows.Forms.TextBox txtGameName;
        private System.Windows.Forms.Label label1;
        public System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.RadioButton rdoSelfBtn;
        public System.Windows.Forms.RadioButton rdoDefaultBtn;
        private System.Windows.Forms.GroupBox gbButton;
        public System.Windows.Forms.PictureBox picColor;
        public System.Windows.Forms.NumericUpDown nudTextY;
        public System.Windows.Forms.NumericUpDown nudSize;
        public System.Windows.Forms.NumericUpDown nudTextX;
        public MelvoBex.Control.SystemData.TextButton txtBtnFont;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button btnGuess;
        public System.Windows.Forms.Label lblHalf;
        public System.Windows.Forms.CheckBox chbExit;
        public System.Windows.Forms.CheckBox chbGameSet;
        public MelvoBex.Control.SystemData.TextButton txtBtnExit;
        public MelvoBex.Control.SystemData.TextButton txtBtnGameSet;
        public System.Windows.Forms.CheckBox chbBGM;
        public System.Windows.Forms.CheckBox chbCG;
        public MelvoBex.Control.SystemData.TextButton txtBtnBGM;
        public MelvoBex.Control.SystemData.TextButton txtBtnCG;
        public MelvoBex.Control.SystemData.TextButton txtBtnReload;
        public MelvoBex.Control.SystemData.TextButton txtBtnStart;
        public System.Windows.Forms.CheckBox chbReload;
        public System.Windows.Forms.CheckBox chbStart;
        public System.Windows.Forms.Panel panelBtn;
        public System.Windows.Forms.NumericUpDown nudBtnY;
        private System.Windows.Forms.Label label2;
        public System.Windows.Forms.NumericUpDown nudBtnX;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.GroupBox groupBox4;
        public System.Windows.Forms.RadioButton rdoBgDefault;
        public MelvoBex.Control.SystemData.TextButton txtBg;
        public System.Windows.Forms.RadioButton rdoBgSelf;
        public System.Windows.Forms.GroupBox gbText;
        private System.Windows.Forms.Panel panelBtnXY;
        private System.Windows.Forms.GroupBox ghHalf;
        public MelvoBex.Control.SystemData.TextButton txtBtnHalf;
        public System.Windows.Forms.RadioButton rdoHalfSelf;
        public System.Windows.Forms.RadioButton rdoHalfDefault;
        public System.Windows.Forms.ComboBox cboHalf;
        public System.Windows.Forms.Button btnPreview;
        public System.Windows.Forms.GroupBox gbPre;
        public System.Windows.Forms.Panel panelPre;
        public System.Windows.Forms.Panel panelHalf;
        public System.Windows.Forms.Panel panelMore;
        private System.Windows.Forms.Label label8;
        public System.Windows.Forms.ComboBox cboFont;
        public System.Windows.Forms.NumericUpDown nudHalfY;
        public System.Windows.Forms.NumericUpDown nudHalfX;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        public System.Windows.Forms.Label lblMoreSet;
        private System.Windows.Forms.Label label12;
        public System.Windows.Forms.NumericUpDown nudZoom;
        private System.Windows.Forms.Label label13;
    }
}
