namespace MelvoBex.Control.SystemData
{
    partial class AttributesPage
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

        #region 组件设计器生成的代码

        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tbAttributesImage = new TextButton();
            this.tbBgImage = new TextButton();
            this.label2 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.tbNameText = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.tbHalfImage = new TextButton();
            this.tbNameImage = new TextButton();
            this.label5 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.label15 = new System.Windows.Forms.Label();
            this.tbCloseButtonImage = new TextButton();
            this.picUI = new System.Windows.Forms.PictureBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.chbShowMax = new System.Windows.Forms.CheckBox();
            this.chbShowVarBar = new System.Windows.Forms.CheckBox();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.btnDetail = new System.Windows.Forms.Button();
            this.label16 = new System.Windows.Forms.Label();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.label18 = new System.Windows.Forms.Label();
            this.picValueColor = new System.Windows.Forms.PictureBox();
            this.label17 = new System.Windows.Forms.Label();
            this.picNameColor = new System.Windows.Forms.PictureBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.nubSelectX = new System.Windows.Forms.NumericUpDown();
            this.nubSelectY = new System.Windows.Forms.NumericUpDown();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label19 = new System.Windows.Forms.Label();
            this.tbAttributeMax = new TextButton();
            this.label3 = new System.Windows.Forms.Label();
            this.nudAttributeCount = new System.Windows.Forms.NumericUpDown();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.tbVarBarDragImage = new TextButton();
            this.tbVarBarBgImage = new TextButton();
            this.nudColumnCount = new System.Windows.Forms.NumericUpDown();
            this.label8 = new System.Windows.Forms.Label();
            this.nubRowSpacing = new System.Windows.Forms.NumericUpDown();
            this.nubColumnSpacing = new System.Windows.Forms.NumericUpDown();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.nubHalfX = new System.Windows.Forms.NumericUpDown();
            this.label20 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.nubHalfY = new System.Windows.Forms.NumericUpDown();
            this.groupBox9 = new System.Windows.Forms.GroupBox();
            this.groupBox1.SuspendLayout();
            this.groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picUI)).BeginInit();
            this.groupBox5.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.groupBox7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picValueColor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picNameColor)).BeginInit();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nubSelectX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nubSelectY)).BeginInit();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudAttributeCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudColumnCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nubRowSpacing)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nubColumnSpacing)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nubHalfX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nubHalfY)).BeginInit();
            this.groupBox9.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.tbAttributesImage);
            this.groupBox1.Controls.Add(this.tbBgImage);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.tbNameText);
            this.groupBox1.Controls.Add(this.label13);
            this.groupBox1.Controls.Add(this.tbHalfImage);
            this.groupBox1.Controls.Add(this.tbNameImage);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(8, 9);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(172, 161);
            this.groupBox1.TabIndex = 30;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "图片设置";
            // 
            // tbAttributesImage
            // 
            this.tbAttributesImage.fileIn = "Other";
            this.tbAttributesImage.Location = new System.Drawing.Point(89, 18);
            this.tbAttributesImage.Name = "tbAttributesImage";
            this.tbAttributesImage.openType = 1;
            this.tbAttributesImage.Size = new System.Drawing.Size(77, 22);
            this.tbAttributesImage.TabIndex = 42;
            this.tbAttributesImage.TextSetOver += new TextButton.TextSetOverEvent(this.tbAttributesImage_TextSetOver);
            // 
            // tbBgImage
            // 
            this.tbBgImage.fileIn = "Other";
            this.tbBgImage.Location = new System.Drawing.Point(89, 45);
            this.tbBgImage.Name = "tbBgImage";
            this.tbBgImage.openType = 1;
            this.tbBgImage.Size = new System.Drawing.Size(77, 22);
            this.tbBgImage.TabIndex = 45;
            this.tbBgImage.TextSetOver += new TextButton.TextSetOverEvent(this.tbBgImage_TextSetOver);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(18, 24);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 12);
            this.label2.TabIndex = 41;
            this.label2.Text = "属性背景：";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(18, 52);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(65, 12);
            this.label4.TabIndex = 44;
            this.label4.Text = "立绘背景：";
            // 
            // tbNameText
            // 
            this.tbNameText.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbNameText.Location = new System.Drawing.Point(89, 132);
            this.tbNameText.Name = "tbNameText";
            this.tbNameText.Size = new System.Drawing.Size(77, 21);
            this.tbNameText.TabIndex = 43;
            this.tbNameText.TextChanged += new System.EventHandler(this.tbNameText_TextChanged);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(42, 134);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(41, 12);
            this.label13.TabIndex = 42;
            this.label13.Text = "姓名：";
            // 
            // tbHalfImage
            // 
            this.tbHalfImage.fileIn = "Half";
            this.tbHalfImage.Location = new System.Drawing.Point(89, 73);
            this.tbHalfImage.Name = "tbHalfImage";
            this.tbHalfImage.openType = 1;
            this.tbHalfImage.Size = new System.Drawing.Size(77, 22);
            this.tbHalfImage.TabIndex = 9;
            this.tbHalfImage.TextSetOver += new TextButton.TextSetOverEvent(this.tbHalfImage_TextSetOver);
            // 
            // tbNameImage
            // 
            this.tbNameImage.fileIn = "Other";
            this.tbNameImage.Location = new System.Drawing.Point(89, 102);
            this.tbNameImage.Name = "tbNameImage";
            this.tbNameImage.openType = 1;
            this.tbNameImage.Size = new System.Drawing.Size(77, 22);
            this.tbNameImage.TabIndex = 9;
            this.tbNameImage.TextSetOver += new TextButton.TextSetOverEvent(this.tbNameImage_TextSetOver);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(18, 108);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(65, 12);
            this.label5.TabIndex = 8;
            this.label5.Text = "姓名背景：";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(42, 80);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 12);
            this.label1.TabIndex = 8;
            this.label1.Text = "立绘：";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.label15);
            this.groupBox4.Controls.Add(this.tbCloseButtonImage);
            this.groupBox4.Location = new System.Drawing.Point(8, 310);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(172, 47);
            this.groupBox4.TabIndex = 37;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "关闭按钮";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(18, 20);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(65, 12);
            this.label15.TabIndex = 8;
            this.label15.Text = "关闭按钮：";
            // 
            // tbCloseButtonImage
            // 
            this.tbCloseButtonImage.fileIn = "Button";
            this.tbCloseButtonImage.Location = new System.Drawing.Point(89, 16);
            this.tbCloseButtonImage.Name = "tbCloseButtonImage";
            this.tbCloseButtonImage.openType = 4;
            this.tbCloseButtonImage.Size = new System.Drawing.Size(77, 22);
            this.tbCloseButtonImage.TabIndex = 9;
            this.tbCloseButtonImage.TextSetOver += new TextButton.TextSetOverEvent(this.tbCloseButtonImage_TextSetOver);
            // 
            // picUI
            // 
            this.picUI.BackgroundImage = global::MelvoBex.Properties.Resources.back_open;
            this.picUI.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picUI.Location = new System.Drawing.Point(184, 9);
            this.picUI.Name = "picUI";
            this.picUI.Size = new System.Drawing.Size(555, 314);
            this.picUI.TabIndex = 26;
            this.picUI.TabStop = false;
            this.picUI.Paint += new System.Windows.Forms.PaintEventHandler(this.picUI_Paint);
            this.picUI.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picUI_MouseDown);
            this.picUI.MouseMove += new System.Windows.Forms.MouseEventHandler(this.picUI_MouseMove);
            this.picUI.MouseUp += new System.Windows.Forms.MouseEventHandler(this.picUI_MouseUp);
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.chbShowMax);
            this.groupBox5.Controls.Add(this.chbShowVarBar);
            this.groupBox5.Location = new System.Drawing.Point(186, 364);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(115, 69);
            this.groupBox5.TabIndex = 35;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "数值显示方式";
            // 
            // chbShowMax
            // 
            this.chbShowMax.AutoSize = true;
            this.chbShowMax.Location = new System.Drawing.Point(12, 42);
            this.chbShowMax.Name = "chbShowMax";
            this.chbShowMax.Size = new System.Drawing.Size(84, 16);
            this.chbShowMax.TabIndex = 10;
            this.chbShowMax.Text = "显示最大值";
            this.chbShowMax.UseVisualStyleBackColor = true;
            this.chbShowMax.CheckedChanged += new System.EventHandler(this.chbShowMax_CheckedChanged);
            // 
            // chbShowVarBar
            // 
            this.chbShowVarBar.AutoSize = true;
            this.chbShowVarBar.Location = new System.Drawing.Point(12, 20);
            this.chbShowVarBar.Name = "chbShowVarBar";
            this.chbShowVarBar.Size = new System.Drawing.Size(84, 16);
            this.chbShowVarBar.TabIndex = 9;
            this.chbShowVarBar.Text = "显示数值条";
            this.chbShowVarBar.UseVisualStyleBackColor = true;
            this.chbShowVarBar.CheckedChanged += new System.EventHandler(this.chbShowVarBar_CheckedChanged);
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.btnDetail);
            this.groupBox6.Controls.Add(this.label16);
            this.groupBox6.Location = new System.Drawing.Point(567, 326);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(174, 107);
            this.groupBox6.TabIndex = 38;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "属性详细设置";
            // 
            // btnDetail
            // 
            this.btnDetail.Location = new System.Drawing.Point(40, 78);
            this.btnDetail.Name = "btnDetail";
            this.btnDetail.Size = new System.Drawing.Size(100, 23);
            this.btnDetail.TabIndex = 1;
            this.btnDetail.Text = "详细设置";
            this.btnDetail.UseVisualStyleBackColor = true;
            this.btnDetail.Click += new System.EventHandler(this.btnDetail_Click);
            // 
            // label16
            // 
            this.label16.Location = new System.Drawing.Point(11, 17);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(151, 60);
            this.label16.TabIndex = 0;
            this.label16.Text = "点击详细设置后，可以在设置界面中，对每个属性名、对应数值进行编辑设置，也可对金钱属性进行单独设置。";
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.label18);
            this.groupBox7.Controls.Add(this.picValueColor);
            this.groupBox7.Controls.Add(this.label17);
            this.groupBox7.Controls.Add(this.picNameColor);
            this.groupBox7.Location = new System.Drawing.Point(8, 365);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(172, 68);
            this.groupBox7.TabIndex = 39;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "颜色设置";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(18, 46);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(65, 12);
            this.label18.TabIndex = 11;
            this.label18.Text = "属性颜色：";
            // 
            // picValueColor
            // 
            this.picValueColor.BackColor = System.Drawing.Color.White;
            this.picValueColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picValueColor.Location = new System.Drawing.Point(89, 39);
            this.picValueColor.Name = "picValueColor";
            this.picValueColor.Size = new System.Drawing.Size(22, 22);
            this.picValueColor.TabIndex = 12;
            this.picValueColor.TabStop = false;
            this.picValueColor.Click += new System.EventHandler(this.picValueColor_Click);
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(18, 19);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(65, 12);
            this.label17.TabIndex = 8;
            this.label17.Text = "姓名颜色：";
            // 
            // picNameColor
            // 
            this.picNameColor.BackColor = System.Drawing.Color.Red;
            this.picNameColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picNameColor.Location = new System.Drawing.Point(89, 13);
            this.picNameColor.Name = "picNameColor";
            this.picNameColor.Size = new System.Drawing.Size(22, 22);
            this.picNameColor.TabIndex = 10;
            this.picNameColor.TabStop = false;
            this.picNameColor.Click += new System.EventHandler(this.picNameColor_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.nubSelectX);
            this.groupBox3.Controls.Add(this.nubSelectY);
            this.groupBox3.Controls.Add(this.label12);
            this.groupBox3.Controls.Add(this.label11);
            this.groupBox3.Location = new System.Drawing.Point(439, 365);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(122, 68);
            this.groupBox3.TabIndex = 36;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "所选内容坐标";
            // 
            // nubSelectX
            // 
            this.nubSelectX.BackColor = System.Drawing.Color.White;
            this.nubSelectX.Location = new System.Drawing.Point(54, 15);
            this.nubSelectX.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            this.nubSelectX.Minimum = new decimal(new int[] { 9999, 0, 0, -2147483648 });
            this.nubSelectX.Name = "nubSelectX";
            this.nubSelectX.ReadOnly = true;
            this.nubSelectX.Size = new System.Drawing.Size(51, 21);
            this.nubSelectX.TabIndex = 11;
            this.nubSelectX.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nubSelectX.ValueChanged += new System.EventHandler(this.nubSelectX_ValueChanged);
            // 
            // nubSelectY
            // 
            this.nubSelectY.BackColor = System.Drawing.Color.White;
            this.nubSelectY.Location = new System.Drawing.Point(54, 39);
            this.nubSelectY.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            this.nubSelectY.Minimum = new decimal(new int[] { 9999, 0, 0, -2147483648 });
            this.nubSelectY.Name = "nubSelectY";
            this.nubSelectY.ReadOnly = true;
            this.nubSelectY.Size = new System.Drawing.Size(51, 21);
            this.nubSelectY.TabIndex = 11;
            this.nubSelectY.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nubSelectY.ValueChanged += new System.EventHandler(this.nubSelectY_ValueChanged);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(24, 42);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(23, 12);
            this.label12.TabIndex = 8;
            this.label12.Text = "Y：";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(24, 20);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(23, 12);
            this.label11.TabIndex = 8;
            this.label11.Text = "X：";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label19);
            this.groupBox2.Controls.Add(this.tbAttributeMax);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.nudAttributeCount);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.tbVarBarDragImage);
            this.groupBox2.Controls.Add(this.tbVarBarBgImage);
            this.groupBox2.Location = new System.Drawing.Point(8, 175);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(172, 131);
            this.groupBox2.TabIndex = 34;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "属性设置";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(6, 78);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(77, 12);
            this.label19.TabIndex = 36;
            this.label19.Text = "属性最大值：";
            // 
            // tbAttributeMax
            // 
            this.tbAttributeMax.fileIn = "Other";
            this.tbAttributeMax.Location = new System.Drawing.Point(89, 74);
            this.tbAttributeMax.Name = "tbAttributeMax";
            this.tbAttributeMax.openType = 6;
            this.tbAttributeMax.Size = new System.Drawing.Size(77, 22);
            this.tbAttributeMax.TabIndex = 37;
            this.tbAttributeMax.TextSetOver += new TextButton.TextSetOverEvent(this.tbAttributeMax_TextSetOver);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(18, 106);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 12);
            this.label3.TabIndex = 34;
            this.label3.Text = "属性总数：";
            // 
            // nudAttributeCount
            // 
            this.nudAttributeCount.BackColor = System.Drawing.Color.White;
            this.nudAttributeCount.Location = new System.Drawing.Point(89, 102);
            this.nudAttributeCount.Maximum = new decimal(new int[] { 20, 0, 0, 0 });
            this.nudAttributeCount.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudAttributeCount.Name = "nudAttributeCount";
            this.nudAttributeCount.ReadOnly = true;
            this.nudAttributeCount.Size = new System.Drawing.Size(77, 21);
            this.nudAttributeCount.TabIndex = 35;
            this.nudAttributeCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nudAttributeCount.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudAttributeCount.ValueChanged += new System.EventHandler(this.nudAttributeCount_ValueChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(6, 50);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(77, 12);
            this.label7.TabIndex = 8;
            this.label7.Text = "数值条拖动：";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(6, 22);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(77, 12);
            this.label6.TabIndex = 8;
            this.label6.Text = "数值条背景：";
            // 
            // tbVarBarDragImage
            // 
            this.tbVarBarDragImage.fileIn = "Other";
            this.tbVarBarDragImage.Location = new System.Drawing.Point(89, 46);
            this.tbVarBarDragImage.Name = "tbVarBarDragImage";
            this.tbVarBarDragImage.openType = 1;
            this.tbVarBarDragImage.Size = new System.Drawing.Size(77, 22);
            this.tbVarBarDragImage.TabIndex = 9;
            this.tbVarBarDragImage.TextSetOver += new TextButton.TextSetOverEvent(this.tbVarBarDrogImage_TextSetOver);
            // 
            // tbVarBarBgImage
            // 
            this.tbVarBarBgImage.fileIn = "Other";
            this.tbVarBarBgImage.Location = new System.Drawing.Point(89, 18);
            this.tbVarBarBgImage.Name = "tbVarBarBgImage";
            this.tbVarBarBgImage.openType = 1;
            this.tbVarBarBgImage.Size = new System.Drawing.Size(77, 22);
            this.tbVarBarBgImage.TabIndex = 9;
            this.tbVarBarBgImage.TextSetOver += new TextButton.TextSetOverEvent(this.tbVarBarBgImage_TextSetOver);
            // 
            // nudColumnCount
            // 
            this.nudColumnCount.BackColor = System.Drawing.Color.White;
            this.nudColumnCount.Location = new System.Drawing.Point(250, 330);
            this.nudColumnCount.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            this.nudColumnCount.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudColumnCount.Name = "nudColumnCount";
            this.nudColumnCount.ReadOnly = true;
            this.nudColumnCount.Size = new System.Drawing.Size(51, 21);
            this.nudColumnCount.TabIndex = 46;
            this.nudColumnCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nudColumnCount.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudColumnCount.ValueChanged += new System.EventHandler(this.nudColumnCount_ValueChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(182, 334);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(65, 12);
            this.label8.TabIndex = 43;
            this.label8.Text = "属性列数：";
            // 
            // nubRowSpacing
            // 
            this.nubRowSpacing.BackColor = System.Drawing.Color.White;
            this.nubRowSpacing.Location = new System.Drawing.Point(493, 331);
            this.nubRowSpacing.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            this.nubRowSpacing.Minimum = new decimal(new int[] { 9999, 0, 0, -2147483648 });
            this.nubRowSpacing.Name = "nubRowSpacing";
            this.nubRowSpacing.ReadOnly = true;
            this.nubRowSpacing.Size = new System.Drawing.Size(51, 21);
            this.nubRowSpacing.TabIndex = 45;
            this.nubRowSpacing.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nubRowSpacing.ValueChanged += new System.EventHandler(this.nubRowSpacing_ValueChanged);
            // 
            // nubColumnSpacing
            // 
            this.nubColumnSpacing.BackColor = System.Drawing.Color.White;
            this.nubColumnSpacing.Location = new System.Drawing.Point(371, 330);
            this.nubColumnSpacing.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            this.nubColumnSpacing.Minimum = new decimal(new int[] { 9999, 0, 0, -2147483648 });
            this.nubColumnSpacing.Name = "nubColumnSpacing";
            this.nubColumnSpacing.ReadOnly = true;
            this.nubColumnSpacing.Size = new System.Drawing.Size(51, 21);
            this.nubColumnSpacing.TabIndex = 44;
            this.nubColumnSpacing.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nubColumnSpacing.ValueChanged += new System.EventHandler(this.nubColumnSpacing_ValueChanged);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(434, 334);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(53, 12);
            this.label10.TabIndex = 41;
            this.label10.Text = "列间距：";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(316, 334);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(53, 12);
            this.label9.TabIndex = 42;
            this.label9.Text = "行间距：";
            // 
            // nubHalfX
            // 
            this.nubHalfX.BackColor = System.Drawing.Color.White;
            this.nubHalfX.Location = new System.Drawing.Point(64, 15);
            this.nubHalfX.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            this.nubHalfX.Minimum = new decimal(new int[] { 9999, 0, 0, -2147483648 });
            this.nubHalfX.Name = "nubHalfX";
            this.nubHalfX.ReadOnly = true;
            this.nubHalfX.Size = new System.Drawing.Size(51, 21);
            this.nubHalfX.TabIndex = 11;
            this.nubHalfX.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nubHalfX.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.nubHalfX.ValueChanged += new System.EventHandler(this.nubHalfX_ValueChanged);
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(15, 20);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(47, 12);
            this.label20.TabIndex = 8;
            this.label20.Text = "立绘X：";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(15, 43);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(47, 12);
            this.label14.TabIndex = 8;
            this.label14.Text = "立绘Y：";
            // 
            // nubHalfY
            // 
            this.nubHalfY.BackColor = System.Drawing.Color.White;
            this.nubHalfY.Location = new System.Drawing.Point(64, 39);
            this.nubHalfY.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            this.nubHalfY.Minimum = new decimal(new int[] { 9999, 0, 0, -2147483648 });
            this.nubHalfY.Name = "nubHalfY";
            this.nubHalfY.ReadOnly = true;
            this.nubHalfY.Size = new System.Drawing.Size(51, 21);
            this.nubHalfY.TabIndex = 11;
            this.nubHalfY.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nubHalfY.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.nubHalfY.ValueChanged += new System.EventHandler(this.nubHalfY_ValueChanged);
            // 
            // groupBox9
            // 
            this.groupBox9.Controls.Add(this.label20);
            this.groupBox9.Controls.Add(this.nubHalfY);
            this.groupBox9.Controls.Add(this.nubHalfX);
            this.groupBox9.Controls.Add(this.label14);
            this.groupBox9.Location = new System.Drawing.Point(307, 364);
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.Size = new System.Drawing.Size(126, 68);
            this.groupBox9.TabIndex = 41;
            this.groupBox9.TabStop = false;
            this.groupBox9.Text = "立绘位置";
            // 
            // AttributesPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.nudColumnCount);
            this.Controls.Add(this.groupBox9);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.nubRowSpacing);
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.nubColumnSpacing);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox6);
            this.Controls.Add(this.groupBox7);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.picUI);
            this.Name = "AttributesPage";
            this.Size = new System.Drawing.Size(748, 442);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picUI)).EndInit();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picValueColor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picNameColor)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nubSelectX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nubSelectY)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudAttributeCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudColumnCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nubRowSpacing)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nubColumnSpacing)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nubHalfX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nubHalfY)).EndInit();
            this.groupBox9.ResumeLayout(false);
            this.groupBox9.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        public TextButton tbNameImage;
        public TextButton tbHalfImage;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label label15;
        public TextButton tbCloseButtonImage;
        public System.Windows.Forms.PictureBox picUI;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.Button btnDetail;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.GroupBox groupBox7;
        private System.Windows.Forms.Label label17;
        public System.Windows.Forms.PictureBox picNameColor;
        private System.Windows.Forms.GroupBox groupBox3;
        public System.Windows.Forms.NumericUpDown nubSelectX;
        public System.Windows.Forms.NumericUpDown nubSelectY;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        public TextButton tbVarBarDragImage;
        public TextButton tbVarBarBgImage;
        private System.Windows.Forms.Label label19;
        public TextButton tbAttributeMax;
        private System.Windows.Forms.Label label3;
        public System.Windows.Forms.NumericUpDown nudAttributeCount;
        public System.Windows.Forms.CheckBox chbShowMax;
        public System.Windows.Forms.CheckBox chbShowVarBar;
        public System.Windows.Forms.TextBox tbNameText;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label18;
        public System.Windows.Forms.PictureBox picValueColor;
        public System.Windows.Forms.NumericUpDown nubHalfY;
        private System.Windows.Forms.Label label14;
        public TextButton tbAttributesImage;
        public TextButton tbBgImage;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label4;
        public System.Windows.Forms.NumericUpDown nudColumnCount;
        public System.Windows.Forms.NumericUpDown nubHalfX;
        public System.Windows.Forms.NumericUpDown nubRowSpacing;
        public System.Windows.Forms.NumericUpDown nubColumnSpacing;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.GroupBox groupBox9;
    }
}
