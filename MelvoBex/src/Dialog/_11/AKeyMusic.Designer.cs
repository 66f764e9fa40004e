namespace MelvoBex.Dialog._11 {
    partial class AKeyMusic {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AKeyMusic));
            this.txtText = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.chbBGM = new System.Windows.Forms.CheckBox();
            this.chbBGS = new System.Windows.Forms.CheckBox();
            this.chbSE = new System.Windows.Forms.CheckBox();
            this.chbVoice = new System.Windows.Forms.CheckBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.label31 = new System.Windows.Forms.Label();
            this.lblClickShowMsg = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.label34 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.txtBtnNewMusic = new MelvoBex.Control.SystemData.TextButton();
            this.txtBtnOldMusic = new MelvoBex.Control.SystemData.TextButton();
            this.panel4 = new System.Windows.Forms.Panel();
            this.rdoVioce = new System.Windows.Forms.RadioButton();
            this.rdoBGS = new System.Windows.Forms.RadioButton();
            this.rdoSE = new System.Windows.Forms.RadioButton();
            this.rdoBGM = new System.Windows.Forms.RadioButton();
            this.label28 = new System.Windows.Forms.Label();
            this.btnChangeName = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label30 = new System.Windows.Forms.Label();
            this.lblMusicExMsg = new System.Windows.Forms.Label();
            this.btnAllHard = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label36 = new System.Windows.Forms.Label();
            this.label35 = new System.Windows.Forms.Label();
            this.txtBtnNewPic = new MelvoBex.Control.SystemData.TextButton();
            this.label5 = new System.Windows.Forms.Label();
            this.txtBtnOldPic = new MelvoBex.Control.SystemData.TextButton();
            this.btnChangeNamePic = new System.Windows.Forms.Button();
            this.txtNewPic = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.panel6 = new System.Windows.Forms.Panel();
            this.rdoOaf2 = new System.Windows.Forms.RadioButton();
            this.rdoFbData = new System.Windows.Forms.RadioButton();
            this.rdoCustomeUI = new System.Windows.Forms.RadioButton();
            this.rdoMood = new System.Windows.Forms.RadioButton();
            this.rdoFace2 = new System.Windows.Forms.RadioButton();
            this.rdoHalf2 = new System.Windows.Forms.RadioButton();
            this.rdoBack2 = new System.Windows.Forms.RadioButton();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.label27 = new System.Windows.Forms.Label();
            this.label32 = new System.Windows.Forms.Label();
            this.txtTextPic = new System.Windows.Forms.TextBox();
            this.btnOKPic = new System.Windows.Forms.Button();
            this.chbFBData = new System.Windows.Forms.CheckBox();
            this.chbCUI = new System.Windows.Forms.CheckBox();
            this.label8 = new System.Windows.Forms.Label();
            this.chbMode = new System.Windows.Forms.CheckBox();
            this.chbFace = new System.Windows.Forms.CheckBox();
            this.chbHalf = new System.Windows.Forms.CheckBox();
            this.chbBack = new System.Windows.Forms.CheckBox();
            this.chbButton = new System.Windows.Forms.CheckBox();
            this.btnChangePicEvents = new System.Windows.Forms.GroupBox();
            this.label25 = new System.Windows.Forms.Label();
            this.panel5 = new System.Windows.Forms.Panel();
            this.chbTypeShowOaf = new System.Windows.Forms.CheckBox();
            this.chbTypeShow = new System.Windows.Forms.CheckBox();
            this.chbTypeMove = new System.Windows.Forms.CheckBox();
            this.label16 = new System.Windows.Forms.Label();
            this.txtBtnPicPathNew = new MelvoBex.Control.SystemData.TextButton();
            this.label24 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.rdoAddXY = new System.Windows.Forms.RadioButton();
            this.rdoReplaceXY = new System.Windows.Forms.RadioButton();
            this.label23 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.chbChangeZoom = new System.Windows.Forms.CheckBox();
            this.chbChangePicName = new System.Windows.Forms.CheckBox();
            this.chbChangeXY = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.rdoOaf = new System.Windows.Forms.RadioButton();
            this.rdoBack = new System.Windows.Forms.RadioButton();
            this.rdoHalf = new System.Windows.Forms.RadioButton();
            this.txtBtnPicPath = new MelvoBex.Control.SystemData.TextButton();
            this.nudPicY = new System.Windows.Forms.NumericUpDown();
            this.nudPicsizeY = new System.Windows.Forms.NumericUpDown();
            this.nudPicX = new System.Windows.Forms.NumericUpDown();
            this.btnChangepicevent = new System.Windows.Forms.Button();
            this.nudPicsizeX = new System.Windows.Forms.NumericUpDown();
            this.label14 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.rdoAddWH = new System.Windows.Forms.RadioButton();
            this.rdoReplaceWH = new System.Windows.Forms.RadioButton();
            this.label9 = new System.Windows.Forms.Label();
            this.picColor = new System.Windows.Forms.PictureBox();
            this.btnChangeColor = new System.Windows.Forms.Button();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.label26 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.picTextColor = new System.Windows.Forms.PictureBox();
            this.btnChangeTextColor = new System.Windows.Forms.Button();
            this.chbNoTalk = new System.Windows.Forms.CheckBox();
            this.chbHaveTalkBoder = new System.Windows.Forms.CheckBox();
            this.groupBox9 = new System.Windows.Forms.GroupBox();
            this.btnChangeXY = new System.Windows.Forms.Button();
            this.label11 = new System.Windows.Forms.Label();
            this.nupTalkX = new System.Windows.Forms.NumericUpDown();
            this.btnClearMusic = new System.Windows.Forms.Button();
            this.btnSetSpeed = new System.Windows.Forms.Button();
            this.btnDelAuto = new System.Windows.Forms.Button();
            this.btnClearNameSpace = new System.Windows.Forms.Button();
            this.groupBox10 = new System.Windows.Forms.GroupBox();
            this.label18 = new System.Windows.Forms.Label();
            this.chbText = new System.Windows.Forms.CheckBox();
            this.chbName = new System.Windows.Forms.CheckBox();
            this.label33 = new System.Windows.Forms.Label();
            this.btnReplace = new System.Windows.Forms.Button();
            this.txtReplace = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.txtSearchText = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.chbDiff = new System.Windows.Forms.CheckBox();
            this.label17 = new System.Windows.Forms.Label();
            this.btnClearN = new System.Windows.Forms.Button();
            this.btnClearNull = new System.Windows.Forms.Button();
            this.btnClearNote = new System.Windows.Forms.Button();
            this.btnOutBGM = new System.Windows.Forms.Button();
            this.AdjustContent = new System.Windows.Forms.Button();
            this.lblMusicMsg = new System.Windows.Forms.Label();
            this.lblReplaceMsg = new System.Windows.Forms.Label();
            this.lblPicExMsg = new System.Windows.Forms.Label();
            this.lblPicMsg = new System.Windows.Forms.Label();
            this.lblChangeColorMsg = new System.Windows.Forms.Label();
            this.lblChangePicEventMsg = new System.Windows.Forms.Label();
            this.btnMsg = new System.Windows.Forms.ToolTip(this.components);
            this.lblMSG = new System.Windows.Forms.Label();
            this.panelMSG = new System.Windows.Forms.Panel();
            this.groupBox7.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.panel4.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel6.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.btnChangePicEvents.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudPicY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudPicsizeY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudPicX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudPicsizeX)).BeginInit();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picColor)).BeginInit();
            this.groupBox8.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picTextColor)).BeginInit();
            this.groupBox9.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nupTalkX)).BeginInit();
            this.groupBox10.SuspendLayout();
            this.panelMSG.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtText
            // 
            this.txtText.Location = new System.Drawing.Point(78, 92);
            this.txtText.Name = "txtText";
            this.txtText.Size = new System.Drawing.Size(88, 21);
            this.txtText.TabIndex = 1;
            this.txtText.Text = "mp3";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(16, 96);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "新后辍名：";
            // 
            // chbBGM
            // 
            this.chbBGM.AutoSize = true;
            this.chbBGM.Checked = true;
            this.chbBGM.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chbBGM.Location = new System.Drawing.Point(18, 47);
            this.chbBGM.Name = "chbBGM";
            this.chbBGM.Size = new System.Drawing.Size(72, 16);
            this.chbBGM.TabIndex = 0;
            this.chbBGM.Text = "背景音乐";
            this.chbBGM.UseVisualStyleBackColor = true;
            // 
            // chbBGS
            // 
            this.chbBGS.AutoSize = true;
            this.chbBGS.Checked = true;
            this.chbBGS.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chbBGS.Location = new System.Drawing.Point(18, 70);
            this.chbBGS.Name = "chbBGS";
            this.chbBGS.Size = new System.Drawing.Size(72, 16);
            this.chbBGS.TabIndex = 1;
            this.chbBGS.Text = "背景音效";
            this.chbBGS.UseVisualStyleBackColor = true;
            // 
            // chbSE
            // 
            this.chbSE.AutoSize = true;
            this.chbSE.Checked = true;
            this.chbSE.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chbSE.Location = new System.Drawing.Point(122, 47);
            this.chbSE.Name = "chbSE";
            this.chbSE.Size = new System.Drawing.Size(48, 16);
            this.chbSE.TabIndex = 2;
            this.chbSE.Text = "音效";
            this.chbSE.UseVisualStyleBackColor = true;
            // 
            // chbVoice
            // 
            this.chbVoice.AutoSize = true;
            this.chbVoice.Checked = true;
            this.chbVoice.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chbVoice.Location = new System.Drawing.Point(122, 70);
            this.chbVoice.Name = "chbVoice";
            this.chbVoice.Size = new System.Drawing.Size(48, 16);
            this.chbVoice.TabIndex = 3;
            this.chbVoice.Text = "语音";
            this.chbVoice.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(172, 92);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "修改";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(847, 475);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "关闭";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.label31);
            this.groupBox7.Controls.Add(this.lblClickShowMsg);
            this.groupBox7.Controls.Add(this.chbVoice);
            this.groupBox7.Controls.Add(this.txtText);
            this.groupBox7.Controls.Add(this.chbSE);
            this.groupBox7.Controls.Add(this.label1);
            this.groupBox7.Controls.Add(this.chbBGM);
            this.groupBox7.Controls.Add(this.chbBGS);
            this.groupBox7.Controls.Add(this.btnOK);
            this.groupBox7.Location = new System.Drawing.Point(13, 14);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(267, 141);
            this.groupBox7.TabIndex = 4;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "替换音乐后辍名";
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Location = new System.Drawing.Point(16, 23);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(65, 12);
            this.label31.TabIndex = 38;
            this.label31.Text = "修改类型：";
            // 
            // lblClickShowMsg
            // 
            this.lblClickShowMsg.AutoSize = true;
            this.lblClickShowMsg.ForeColor = System.Drawing.Color.Blue;
            this.lblClickShowMsg.Location = new System.Drawing.Point(6, 119);
            this.lblClickShowMsg.Name = "lblClickShowMsg";
            this.lblClickShowMsg.Size = new System.Drawing.Size(89, 12);
            this.lblClickShowMsg.TabIndex = 37;
            this.lblClickShowMsg.Tag = "lblMusicExMsg";
            this.lblClickShowMsg.Text = "点我看使用说明";
            this.lblClickShowMsg.Click += new System.EventHandler(this.lblClickShowMsg_Click);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.label34);
            this.groupBox4.Controls.Add(this.label4);
            this.groupBox4.Controls.Add(this.txtBtnNewMusic);
            this.groupBox4.Controls.Add(this.txtBtnOldMusic);
            this.groupBox4.Controls.Add(this.panel4);
            this.groupBox4.Controls.Add(this.label28);
            this.groupBox4.Controls.Add(this.btnChangeName);
            this.groupBox4.Controls.Add(this.label3);
            this.groupBox4.Controls.Add(this.label2);
            this.groupBox4.Location = new System.Drawing.Point(13, 168);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(267, 184);
            this.groupBox4.TabIndex = 5;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "替换音乐";
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.ForeColor = System.Drawing.Color.Blue;
            this.label34.Location = new System.Drawing.Point(6, 160);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(89, 12);
            this.label34.TabIndex = 43;
            this.label34.Tag = "lblMusicMsg";
            this.label34.Text = "点我看使用说明";
            this.label34.Click += new System.EventHandler(this.lblClickShowMsg_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(16, 191);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(119, 12);
            this.label4.TabIndex = 42;
            this.label4.Text = "* 图片名为名字.后辍";
            // 
            // txtBtnNewMusic
            // 
            this.txtBtnNewMusic.fileIn = "BGM";
            this.txtBtnNewMusic.Location = new System.Drawing.Point(78, 129);
            this.txtBtnNewMusic.Name = "txtBtnNewMusic";
            this.txtBtnNewMusic.openType = 2;
            this.txtBtnNewMusic.Size = new System.Drawing.Size(169, 22);
            this.txtBtnNewMusic.TabIndex = 41;
            // 
            // txtBtnOldMusic
            // 
            this.txtBtnOldMusic.fileIn = "BGM";
            this.txtBtnOldMusic.Location = new System.Drawing.Point(78, 104);
            this.txtBtnOldMusic.Name = "txtBtnOldMusic";
            this.txtBtnOldMusic.openType = 2;
            this.txtBtnOldMusic.Size = new System.Drawing.Size(169, 22);
            this.txtBtnOldMusic.TabIndex = 40;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.rdoVioce);
            this.panel4.Controls.Add(this.rdoBGS);
            this.panel4.Controls.Add(this.rdoSE);
            this.panel4.Controls.Add(this.rdoBGM);
            this.panel4.Location = new System.Drawing.Point(18, 34);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(162, 64);
            this.panel4.TabIndex = 39;
            // 
            // rdoVioce
            // 
            this.rdoVioce.AutoSize = true;
            this.rdoVioce.Location = new System.Drawing.Point(101, 36);
            this.rdoVioce.Name = "rdoVioce";
            this.rdoVioce.Size = new System.Drawing.Size(47, 16);
            this.rdoVioce.TabIndex = 3;
            this.rdoVioce.Text = "语音";
            this.rdoVioce.UseVisualStyleBackColor = true;
            // 
            // rdoBGS
            // 
            this.rdoBGS.AutoSize = true;
            this.rdoBGS.Location = new System.Drawing.Point(3, 36);
            this.rdoBGS.Name = "rdoBGS";
            this.rdoBGS.Size = new System.Drawing.Size(71, 16);
            this.rdoBGS.TabIndex = 2;
            this.rdoBGS.Text = "背景音效";
            this.rdoBGS.UseVisualStyleBackColor = true;
            this.rdoBGS.CheckedChanged += new System.EventHandler(this.rdoBGM_CheckedChanged);
            // 
            // rdoSE
            // 
            this.rdoSE.AutoSize = true;
            this.rdoSE.Location = new System.Drawing.Point(101, 13);
            this.rdoSE.Name = "rdoSE";
            this.rdoSE.Size = new System.Drawing.Size(47, 16);
            this.rdoSE.TabIndex = 1;
            this.rdoSE.Text = "音效";
            this.rdoSE.UseVisualStyleBackColor = true;
            this.rdoSE.CheckedChanged += new System.EventHandler(this.rdoBGM_CheckedChanged);
            // 
            // rdoBGM
            // 
            this.rdoBGM.AutoSize = true;
            this.rdoBGM.Checked = true;
            this.rdoBGM.Location = new System.Drawing.Point(3, 13);
            this.rdoBGM.Name = "rdoBGM";
            this.rdoBGM.Size = new System.Drawing.Size(71, 16);
            this.rdoBGM.TabIndex = 0;
            this.rdoBGM.TabStop = true;
            this.rdoBGM.Text = "背景音乐";
            this.rdoBGM.UseVisualStyleBackColor = true;
            this.rdoBGM.CheckedChanged += new System.EventHandler(this.rdoBGM_CheckedChanged);
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(16, 20);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(65, 12);
            this.label28.TabIndex = 4;
            this.label28.Text = "替换类型：";
            // 
            // btnChangeName
            // 
            this.btnChangeName.Location = new System.Drawing.Point(172, 155);
            this.btnChangeName.Name = "btnChangeName";
            this.btnChangeName.Size = new System.Drawing.Size(75, 23);
            this.btnChangeName.TabIndex = 4;
            this.btnChangeName.Text = "修改";
            this.btnChangeName.UseVisualStyleBackColor = true;
            this.btnChangeName.Click += new System.EventHandler(this.btnChangeName_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(16, 134);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 12);
            this.label3.TabIndex = 1;
            this.label3.Text = "新音乐名：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(16, 107);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 12);
            this.label2.TabIndex = 0;
            this.label2.Text = "原音乐名：";
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.ForeColor = System.Drawing.Color.Blue;
            this.label30.Location = new System.Drawing.Point(4, 113);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(89, 12);
            this.label30.TabIndex = 38;
            this.label30.Tag = "lblChangeColorMsg";
            this.label30.Text = "点我看使用说明";
            this.label30.Click += new System.EventHandler(this.lblClickShowMsg_Click);
            // 
            // lblMusicExMsg
            // 
            this.lblMusicExMsg.AutoSize = true;
            this.lblMusicExMsg.Location = new System.Drawing.Point(967, 21);
            this.lblMusicExMsg.Name = "lblMusicExMsg";
            this.lblMusicExMsg.Size = new System.Drawing.Size(287, 240);
            this.lblMusicExMsg.TabIndex = 37;
            this.lblMusicExMsg.Text = resources.GetString("lblMusicExMsg.Text");
            this.lblMusicExMsg.Click += new System.EventHandler(this.lblMusicMsg_Click);
            // 
            // btnAllHard
            // 
            this.btnAllHard.Location = new System.Drawing.Point(593, 419);
            this.btnAllHard.Name = "btnAllHard";
            this.btnAllHard.Size = new System.Drawing.Size(151, 23);
            this.btnAllHard.TabIndex = 6;
            this.btnAllHard.Text = "剧情转换为高级模式";
            this.btnAllHard.UseVisualStyleBackColor = true;
            this.btnAllHard.Click += new System.EventHandler(this.btnAllHard_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label36);
            this.groupBox1.Controls.Add(this.label35);
            this.groupBox1.Controls.Add(this.txtBtnNewPic);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.txtBtnOldPic);
            this.groupBox1.Controls.Add(this.btnChangeNamePic);
            this.groupBox1.Controls.Add(this.txtNewPic);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.panel6);
            this.groupBox1.Location = new System.Drawing.Point(304, 165);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(267, 187);
            this.groupBox1.TabIndex = 8;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "替换图片";
            // 
            // label36
            // 
            this.label36.AutoSize = true;
            this.label36.ForeColor = System.Drawing.Color.Blue;
            this.label36.Location = new System.Drawing.Point(4, 163);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(89, 12);
            this.label36.TabIndex = 44;
            this.label36.Tag = "lblPicMsg";
            this.label36.Text = "点我看使用说明";
            this.label36.Click += new System.EventHandler(this.lblClickShowMsg_Click);
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.Location = new System.Drawing.Point(11, 21);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(65, 12);
            this.label35.TabIndex = 43;
            this.label35.Text = "替换类型：";
            // 
            // txtBtnNewPic
            // 
            this.txtBtnNewPic.fileIn = "Background";
            this.txtBtnNewPic.Location = new System.Drawing.Point(76, 132);
            this.txtBtnNewPic.Name = "txtBtnNewPic";
            this.txtBtnNewPic.openType = 1;
            this.txtBtnNewPic.Size = new System.Drawing.Size(176, 22);
            this.txtBtnNewPic.TabIndex = 41;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(11, 205);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(119, 12);
            this.label5.TabIndex = 5;
            this.label5.Text = "* 图片名为名字.后辍";
            // 
            // txtBtnOldPic
            // 
            this.txtBtnOldPic.fileIn = "Background";
            this.txtBtnOldPic.Location = new System.Drawing.Point(76, 105);
            this.txtBtnOldPic.Name = "txtBtnOldPic";
            this.txtBtnOldPic.openType = 1;
            this.txtBtnOldPic.Size = new System.Drawing.Size(176, 22);
            this.txtBtnOldPic.TabIndex = 40;
            // 
            // btnChangeNamePic
            // 
            this.btnChangeNamePic.Location = new System.Drawing.Point(177, 158);
            this.btnChangeNamePic.Name = "btnChangeNamePic";
            this.btnChangeNamePic.Size = new System.Drawing.Size(75, 23);
            this.btnChangeNamePic.TabIndex = 4;
            this.btnChangeNamePic.Text = "修改";
            this.btnChangeNamePic.UseVisualStyleBackColor = true;
            this.btnChangeNamePic.Click += new System.EventHandler(this.btnChangeNamePic_Click);
            // 
            // txtNewPic
            // 
            this.txtNewPic.Location = new System.Drawing.Point(16, 313);
            this.txtNewPic.Name = "txtNewPic";
            this.txtNewPic.Size = new System.Drawing.Size(151, 21);
            this.txtNewPic.TabIndex = 3;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(11, 137);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(65, 12);
            this.label6.TabIndex = 1;
            this.label6.Text = "新图片名：";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(11, 110);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(65, 12);
            this.label7.TabIndex = 0;
            this.label7.Text = "原图片名：";
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.rdoOaf2);
            this.panel6.Controls.Add(this.rdoFbData);
            this.panel6.Controls.Add(this.rdoCustomeUI);
            this.panel6.Controls.Add(this.rdoMood);
            this.panel6.Controls.Add(this.rdoFace2);
            this.panel6.Controls.Add(this.rdoHalf2);
            this.panel6.Controls.Add(this.rdoBack2);
            this.panel6.Location = new System.Drawing.Point(10, 43);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(251, 59);
            this.panel6.TabIndex = 42;
            // 
            // rdoOaf2
            // 
            this.rdoOaf2.AutoSize = true;
            this.rdoOaf2.Location = new System.Drawing.Point(3, 30);
            this.rdoOaf2.Name = "rdoOaf2";
            this.rdoOaf2.Size = new System.Drawing.Size(59, 16);
            this.rdoOaf2.TabIndex = 6;
            this.rdoOaf2.Text = "动态图";
            this.rdoOaf2.UseVisualStyleBackColor = true;
            this.rdoOaf2.CheckedChanged += new System.EventHandler(this.rdoBack2_CheckedChanged);
            // 
            // rdoFbData
            // 
            this.rdoFbData.AutoSize = true;
            this.rdoFbData.Location = new System.Drawing.Point(136, 30);
            this.rdoFbData.Name = "rdoFbData";
            this.rdoFbData.Size = new System.Drawing.Size(71, 16);
            this.rdoFbData.TabIndex = 5;
            this.rdoFbData.Text = "悬浮组件";
            this.rdoFbData.UseVisualStyleBackColor = true;
            // 
            // rdoCustomeUI
            // 
            this.rdoCustomeUI.AutoSize = true;
            this.rdoCustomeUI.Location = new System.Drawing.Point(76, 30);
            this.rdoCustomeUI.Name = "rdoCustomeUI";
            this.rdoCustomeUI.Size = new System.Drawing.Size(59, 16);
            this.rdoCustomeUI.TabIndex = 4;
            this.rdoCustomeUI.Text = "高级UI";
            this.rdoCustomeUI.UseVisualStyleBackColor = true;
            this.rdoCustomeUI.CheckedChanged += new System.EventHandler(this.rdoBack2_CheckedChanged);
            // 
            // rdoMood
            // 
            this.rdoMood.AutoSize = true;
            this.rdoMood.Location = new System.Drawing.Point(198, 5);
            this.rdoMood.Name = "rdoMood";
            this.rdoMood.Size = new System.Drawing.Size(47, 16);
            this.rdoMood.TabIndex = 3;
            this.rdoMood.Text = "心情";
            this.rdoMood.UseVisualStyleBackColor = true;
            this.rdoMood.CheckedChanged += new System.EventHandler(this.rdoBack2_CheckedChanged);
            // 
            // rdoFace2
            // 
            this.rdoFace2.AutoSize = true;
            this.rdoFace2.Location = new System.Drawing.Point(137, 5);
            this.rdoFace2.Name = "rdoFace2";
            this.rdoFace2.Size = new System.Drawing.Size(47, 16);
            this.rdoFace2.TabIndex = 2;
            this.rdoFace2.Text = "头像";
            this.rdoFace2.UseVisualStyleBackColor = true;
            this.rdoFace2.CheckedChanged += new System.EventHandler(this.rdoBack2_CheckedChanged);
            // 
            // rdoHalf2
            // 
            this.rdoHalf2.AutoSize = true;
            this.rdoHalf2.Location = new System.Drawing.Point(76, 5);
            this.rdoHalf2.Name = "rdoHalf2";
            this.rdoHalf2.Size = new System.Drawing.Size(47, 16);
            this.rdoHalf2.TabIndex = 1;
            this.rdoHalf2.Text = "立绘";
            this.rdoHalf2.UseVisualStyleBackColor = true;
            this.rdoHalf2.CheckedChanged += new System.EventHandler(this.rdoBack2_CheckedChanged);
            // 
            // rdoBack2
            // 
            this.rdoBack2.AutoSize = true;
            this.rdoBack2.Checked = true;
            this.rdoBack2.Location = new System.Drawing.Point(3, 5);
            this.rdoBack2.Name = "rdoBack2";
            this.rdoBack2.Size = new System.Drawing.Size(59, 16);
            this.rdoBack2.TabIndex = 0;
            this.rdoBack2.TabStop = true;
            this.rdoBack2.Text = "背景图";
            this.rdoBack2.UseVisualStyleBackColor = true;
            this.rdoBack2.CheckedChanged += new System.EventHandler(this.rdoBack2_CheckedChanged);
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.label27);
            this.groupBox6.Controls.Add(this.label32);
            this.groupBox6.Controls.Add(this.txtTextPic);
            this.groupBox6.Controls.Add(this.btnOKPic);
            this.groupBox6.Controls.Add(this.chbFBData);
            this.groupBox6.Controls.Add(this.chbCUI);
            this.groupBox6.Controls.Add(this.label8);
            this.groupBox6.Controls.Add(this.chbMode);
            this.groupBox6.Controls.Add(this.chbFace);
            this.groupBox6.Controls.Add(this.chbHalf);
            this.groupBox6.Controls.Add(this.chbBack);
            this.groupBox6.Controls.Add(this.chbButton);
            this.groupBox6.Location = new System.Drawing.Point(304, 14);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(267, 141);
            this.groupBox6.TabIndex = 3;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "修改图片后辍名";
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.ForeColor = System.Drawing.Color.Blue;
            this.label27.Location = new System.Drawing.Point(6, 119);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(89, 12);
            this.label27.TabIndex = 40;
            this.label27.Tag = "lblPicExMsg";
            this.label27.Text = "点我看使用说明";
            this.label27.Click += new System.EventHandler(this.lblClickShowMsg_Click);
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Location = new System.Drawing.Point(13, 23);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(65, 12);
            this.label32.TabIndex = 39;
            this.label32.Text = "修改类型：";
            // 
            // txtTextPic
            // 
            this.txtTextPic.Location = new System.Drawing.Point(83, 91);
            this.txtTextPic.Name = "txtTextPic";
            this.txtTextPic.Size = new System.Drawing.Size(88, 21);
            this.txtTextPic.TabIndex = 1;
            this.txtTextPic.Text = "jpg";
            // 
            // btnOKPic
            // 
            this.btnOKPic.Location = new System.Drawing.Point(177, 88);
            this.btnOKPic.Name = "btnOKPic";
            this.btnOKPic.Size = new System.Drawing.Size(75, 23);
            this.btnOKPic.TabIndex = 1;
            this.btnOKPic.Text = "修改";
            this.btnOKPic.UseVisualStyleBackColor = true;
            this.btnOKPic.Click += new System.EventHandler(this.btnOKPic_Click);
            // 
            // chbFBData
            // 
            this.chbFBData.AutoSize = true;
            this.chbFBData.Checked = true;
            this.chbFBData.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chbFBData.Location = new System.Drawing.Point(144, 67);
            this.chbFBData.Name = "chbFBData";
            this.chbFBData.Size = new System.Drawing.Size(72, 16);
            this.chbFBData.TabIndex = 6;
            this.chbFBData.Text = "悬浮组件";
            this.chbFBData.UseVisualStyleBackColor = true;
            // 
            // chbCUI
            // 
            this.chbCUI.AutoSize = true;
            this.chbCUI.Checked = true;
            this.chbCUI.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chbCUI.Location = new System.Drawing.Point(87, 68);
            this.chbCUI.Name = "chbCUI";
            this.chbCUI.Size = new System.Drawing.Size(60, 16);
            this.chbCUI.TabIndex = 5;
            this.chbCUI.Text = "高级UI";
            this.chbCUI.UseVisualStyleBackColor = true;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(13, 95);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(65, 12);
            this.label8.TabIndex = 0;
            this.label8.Text = "新后辍名：";
            // 
            // chbMode
            // 
            this.chbMode.AutoSize = true;
            this.chbMode.Checked = true;
            this.chbMode.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chbMode.Location = new System.Drawing.Point(201, 47);
            this.chbMode.Name = "chbMode";
            this.chbMode.Size = new System.Drawing.Size(48, 16);
            this.chbMode.TabIndex = 4;
            this.chbMode.Text = "心情";
            this.chbMode.UseVisualStyleBackColor = true;
            // 
            // chbFace
            // 
            this.chbFace.AutoSize = true;
            this.chbFace.Checked = true;
            this.chbFace.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chbFace.Location = new System.Drawing.Point(18, 68);
            this.chbFace.Name = "chbFace";
            this.chbFace.Size = new System.Drawing.Size(48, 16);
            this.chbFace.TabIndex = 3;
            this.chbFace.Text = "头像";
            this.chbFace.UseVisualStyleBackColor = true;
            // 
            // chbHalf
            // 
            this.chbHalf.AutoSize = true;
            this.chbHalf.Checked = true;
            this.chbHalf.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chbHalf.Location = new System.Drawing.Point(87, 46);
            this.chbHalf.Name = "chbHalf";
            this.chbHalf.Size = new System.Drawing.Size(48, 16);
            this.chbHalf.TabIndex = 2;
            this.chbHalf.Text = "立绘";
            this.chbHalf.UseVisualStyleBackColor = true;
            // 
            // chbBack
            // 
            this.chbBack.AutoSize = true;
            this.chbBack.Checked = true;
            this.chbBack.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chbBack.Location = new System.Drawing.Point(18, 46);
            this.chbBack.Name = "chbBack";
            this.chbBack.Size = new System.Drawing.Size(60, 16);
            this.chbBack.TabIndex = 0;
            this.chbBack.Text = "背景图";
            this.chbBack.UseVisualStyleBackColor = true;
            // 
            // chbButton
            // 
            this.chbButton.AutoSize = true;
            this.chbButton.Checked = true;
            this.chbButton.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chbButton.Location = new System.Drawing.Point(144, 46);
            this.chbButton.Name = "chbButton";
            this.chbButton.Size = new System.Drawing.Size(48, 16);
            this.chbButton.TabIndex = 1;
            this.chbButton.Text = "按钮";
            this.chbButton.UseVisualStyleBackColor = true;
            // 
            // btnChangePicEvents
            // 
            this.btnChangePicEvents.Controls.Add(this.label25);
            this.btnChangePicEvents.Controls.Add(this.panel5);
            this.btnChangePicEvents.Controls.Add(this.txtBtnPicPathNew);
            this.btnChangePicEvents.Controls.Add(this.label24);
            this.btnChangePicEvents.Controls.Add(this.panel2);
            this.btnChangePicEvents.Controls.Add(this.label23);
            this.btnChangePicEvents.Controls.Add(this.label22);
            this.btnChangePicEvents.Controls.Add(this.chbChangeZoom);
            this.btnChangePicEvents.Controls.Add(this.chbChangePicName);
            this.btnChangePicEvents.Controls.Add(this.chbChangeXY);
            this.btnChangePicEvents.Controls.Add(this.panel1);
            this.btnChangePicEvents.Controls.Add(this.txtBtnPicPath);
            this.btnChangePicEvents.Controls.Add(this.nudPicY);
            this.btnChangePicEvents.Controls.Add(this.nudPicsizeY);
            this.btnChangePicEvents.Controls.Add(this.nudPicX);
            this.btnChangePicEvents.Controls.Add(this.btnChangepicevent);
            this.btnChangePicEvents.Controls.Add(this.nudPicsizeX);
            this.btnChangePicEvents.Controls.Add(this.label14);
            this.btnChangePicEvents.Controls.Add(this.label21);
            this.btnChangePicEvents.Controls.Add(this.label20);
            this.btnChangePicEvents.Controls.Add(this.label19);
            this.btnChangePicEvents.Controls.Add(this.label15);
            this.btnChangePicEvents.Controls.Add(this.panel3);
            this.btnChangePicEvents.Location = new System.Drawing.Point(591, 14);
            this.btnChangePicEvents.Name = "btnChangePicEvents";
            this.btnChangePicEvents.Size = new System.Drawing.Size(331, 305);
            this.btnChangePicEvents.TabIndex = 23;
            this.btnChangePicEvents.TabStop = false;
            this.btnChangePicEvents.Text = "批量调整图片事件";
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.ForeColor = System.Drawing.Color.Blue;
            this.label25.Location = new System.Drawing.Point(7, 276);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(89, 12);
            this.label25.TabIndex = 41;
            this.label25.Tag = "lblChangePicEventMsg";
            this.label25.Text = "点我看使用说明";
            this.label25.Click += new System.EventHandler(this.lblClickShowMsg_Click);
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.chbTypeShowOaf);
            this.panel5.Controls.Add(this.chbTypeShow);
            this.panel5.Controls.Add(this.chbTypeMove);
            this.panel5.Controls.Add(this.label16);
            this.panel5.Location = new System.Drawing.Point(3, 85);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(266, 10);
            this.panel5.TabIndex = 39;
            this.panel5.Visible = false;
            // 
            // chbTypeShowOaf
            // 
            this.chbTypeShowOaf.AutoSize = true;
            this.chbTypeShowOaf.Enabled = false;
            this.chbTypeShowOaf.Location = new System.Drawing.Point(160, 10);
            this.chbTypeShowOaf.Name = "chbTypeShowOaf";
            this.chbTypeShowOaf.Size = new System.Drawing.Size(96, 16);
            this.chbTypeShowOaf.TabIndex = 4;
            this.chbTypeShowOaf.Text = "显示动态图片";
            this.chbTypeShowOaf.UseVisualStyleBackColor = true;
            // 
            // chbTypeShow
            // 
            this.chbTypeShow.AutoSize = true;
            this.chbTypeShow.Checked = true;
            this.chbTypeShow.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chbTypeShow.Location = new System.Drawing.Point(83, 10);
            this.chbTypeShow.Name = "chbTypeShow";
            this.chbTypeShow.Size = new System.Drawing.Size(72, 16);
            this.chbTypeShow.TabIndex = 2;
            this.chbTypeShow.Text = "显示图片";
            this.chbTypeShow.UseVisualStyleBackColor = true;
            // 
            // chbTypeMove
            // 
            this.chbTypeMove.AutoSize = true;
            this.chbTypeMove.Location = new System.Drawing.Point(161, 10);
            this.chbTypeMove.Name = "chbTypeMove";
            this.chbTypeMove.Size = new System.Drawing.Size(72, 16);
            this.chbTypeMove.TabIndex = 3;
            this.chbTypeMove.Text = "移动图片";
            this.chbTypeMove.UseVisualStyleBackColor = true;
            this.chbTypeMove.Visible = false;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(7, 12);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(65, 12);
            this.label16.TabIndex = 28;
            this.label16.Text = "修改对象：";
            // 
            // txtBtnPicPathNew
            // 
            this.txtBtnPicPathNew.fileIn = "Half";
            this.txtBtnPicPathNew.Location = new System.Drawing.Point(86, 100);
            this.txtBtnPicPathNew.Name = "txtBtnPicPathNew";
            this.txtBtnPicPathNew.openType = 1;
            this.txtBtnPicPathNew.Size = new System.Drawing.Size(140, 22);
            this.txtBtnPicPathNew.TabIndex = 37;
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(10, 31);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(65, 12);
            this.label24.TabIndex = 36;
            this.label24.Text = "图片类型：";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.rdoAddXY);
            this.panel2.Controls.Add(this.rdoReplaceXY);
            this.panel2.Location = new System.Drawing.Point(81, 166);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(241, 30);
            this.panel2.TabIndex = 8;
            // 
            // rdoAddXY
            // 
            this.rdoAddXY.AutoSize = true;
            this.rdoAddXY.Location = new System.Drawing.Point(120, 5);
            this.rdoAddXY.Name = "rdoAddXY";
            this.rdoAddXY.Size = new System.Drawing.Size(107, 16);
            this.rdoAddXY.TabIndex = 1;
            this.rdoAddXY.Text = "原基础坐标增加";
            this.rdoAddXY.UseVisualStyleBackColor = true;
            // 
            // rdoReplaceXY
            // 
            this.rdoReplaceXY.AutoSize = true;
            this.rdoReplaceXY.Checked = true;
            this.rdoReplaceXY.Location = new System.Drawing.Point(7, 5);
            this.rdoReplaceXY.Name = "rdoReplaceXY";
            this.rdoReplaceXY.Size = new System.Drawing.Size(107, 16);
            this.rdoReplaceXY.TabIndex = 0;
            this.rdoReplaceXY.TabStop = true;
            this.rdoReplaceXY.Text = "直接用这个坐标";
            this.rdoReplaceXY.UseVisualStyleBackColor = true;
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(231, 12);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(89, 12);
            this.label23.TabIndex = 35;
            this.label23.Text = "* 适用高级模式";
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(219, 219);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(11, 12);
            this.label22.TabIndex = 34;
            this.label22.Text = "%";
            // 
            // chbChangeZoom
            // 
            this.chbChangeZoom.AutoSize = true;
            this.chbChangeZoom.Location = new System.Drawing.Point(9, 217);
            this.chbChangeZoom.Name = "chbChangeZoom";
            this.chbChangeZoom.Size = new System.Drawing.Size(72, 16);
            this.chbChangeZoom.TabIndex = 9;
            this.chbChangeZoom.Text = "修改缩放";
            this.chbChangeZoom.UseVisualStyleBackColor = true;
            // 
            // chbChangePicName
            // 
            this.chbChangePicName.AutoSize = true;
            this.chbChangePicName.Checked = true;
            this.chbChangePicName.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chbChangePicName.Location = new System.Drawing.Point(10, 103);
            this.chbChangePicName.Name = "chbChangePicName";
            this.chbChangePicName.Size = new System.Drawing.Size(72, 16);
            this.chbChangePicName.TabIndex = 5;
            this.chbChangePicName.Text = "替换图片";
            this.chbChangePicName.UseVisualStyleBackColor = true;
            // 
            // chbChangeXY
            // 
            this.chbChangeXY.AutoSize = true;
            this.chbChangeXY.Location = new System.Drawing.Point(9, 146);
            this.chbChangeXY.Name = "chbChangeXY";
            this.chbChangeXY.Size = new System.Drawing.Size(72, 16);
            this.chbChangeXY.TabIndex = 5;
            this.chbChangeXY.Text = "修改坐标";
            this.chbChangeXY.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.rdoOaf);
            this.panel1.Controls.Add(this.rdoBack);
            this.panel1.Controls.Add(this.rdoHalf);
            this.panel1.Location = new System.Drawing.Point(85, 17);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(182, 42);
            this.panel1.TabIndex = 0;
            // 
            // rdoOaf
            // 
            this.rdoOaf.AutoSize = true;
            this.rdoOaf.Location = new System.Drawing.Point(115, 14);
            this.rdoOaf.Name = "rdoOaf";
            this.rdoOaf.Size = new System.Drawing.Size(59, 16);
            this.rdoOaf.TabIndex = 2;
            this.rdoOaf.Text = "动态图";
            this.rdoOaf.UseVisualStyleBackColor = true;
            // 
            // rdoBack
            // 
            this.rdoBack.AutoSize = true;
            this.rdoBack.Location = new System.Drawing.Point(59, 14);
            this.rdoBack.Name = "rdoBack";
            this.rdoBack.Size = new System.Drawing.Size(47, 16);
            this.rdoBack.TabIndex = 1;
            this.rdoBack.Text = "背景";
            this.rdoBack.UseVisualStyleBackColor = true;
            this.rdoBack.CheckedChanged += new System.EventHandler(this.rdoHalf_CheckedChanged);
            // 
            // rdoHalf
            // 
            this.rdoHalf.AutoSize = true;
            this.rdoHalf.Checked = true;
            this.rdoHalf.Location = new System.Drawing.Point(3, 13);
            this.rdoHalf.Name = "rdoHalf";
            this.rdoHalf.Size = new System.Drawing.Size(47, 16);
            this.rdoHalf.TabIndex = 0;
            this.rdoHalf.TabStop = true;
            this.rdoHalf.Text = "立绘";
            this.rdoHalf.UseVisualStyleBackColor = true;
            this.rdoHalf.CheckedChanged += new System.EventHandler(this.rdoHalf_CheckedChanged);
            // 
            // txtBtnPicPath
            // 
            this.txtBtnPicPath.fileIn = "Half";
            this.txtBtnPicPath.Location = new System.Drawing.Point(86, 62);
            this.txtBtnPicPath.Name = "txtBtnPicPath";
            this.txtBtnPicPath.openType = 1;
            this.txtBtnPicPath.Size = new System.Drawing.Size(140, 22);
            this.txtBtnPicPath.TabIndex = 1;
            // 
            // nudPicY
            // 
            this.nudPicY.Location = new System.Drawing.Point(176, 144);
            this.nudPicY.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.nudPicY.Minimum = new decimal(new int[] {
            9999,
            0,
            0,
            -2147483648});
            this.nudPicY.Name = "nudPicY";
            this.nudPicY.Size = new System.Drawing.Size(41, 21);
            this.nudPicY.TabIndex = 7;
            // 
            // nudPicsizeY
            // 
            this.nudPicsizeY.Location = new System.Drawing.Point(176, 215);
            this.nudPicsizeY.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.nudPicsizeY.Name = "nudPicsizeY";
            this.nudPicsizeY.Size = new System.Drawing.Size(41, 21);
            this.nudPicsizeY.TabIndex = 11;
            // 
            // nudPicX
            // 
            this.nudPicX.Location = new System.Drawing.Point(105, 144);
            this.nudPicX.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.nudPicX.Minimum = new decimal(new int[] {
            9999,
            0,
            0,
            -2147483648});
            this.nudPicX.Name = "nudPicX";
            this.nudPicX.Size = new System.Drawing.Size(41, 21);
            this.nudPicX.TabIndex = 6;
            // 
            // btnChangepicevent
            // 
            this.btnChangepicevent.Location = new System.Drawing.Point(233, 271);
            this.btnChangepicevent.Name = "btnChangepicevent";
            this.btnChangepicevent.Size = new System.Drawing.Size(75, 23);
            this.btnChangepicevent.TabIndex = 13;
            this.btnChangepicevent.Text = "修改";
            this.btnChangepicevent.UseVisualStyleBackColor = true;
            this.btnChangepicevent.Click += new System.EventHandler(this.btnChangepicevent_Click);
            // 
            // nudPicsizeX
            // 
            this.nudPicsizeX.Location = new System.Drawing.Point(105, 215);
            this.nudPicsizeX.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.nudPicsizeX.Name = "nudPicsizeX";
            this.nudPicsizeX.Size = new System.Drawing.Size(41, 21);
            this.nudPicsizeX.TabIndex = 10;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(10, 67);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(65, 12);
            this.label14.TabIndex = 17;
            this.label14.Text = "图片名字：";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(156, 148);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(23, 12);
            this.label21.TabIndex = 27;
            this.label21.Text = "Y：";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(146, 219);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(35, 12);
            this.label20.TabIndex = 27;
            this.label20.Text = "% H：";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(86, 219);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(23, 12);
            this.label19.TabIndex = 27;
            this.label19.Text = "W：";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(86, 148);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(23, 12);
            this.label15.TabIndex = 27;
            this.label15.Text = "X：";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.rdoAddWH);
            this.panel3.Controls.Add(this.rdoReplaceWH);
            this.panel3.Location = new System.Drawing.Point(81, 237);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(241, 28);
            this.panel3.TabIndex = 12;
            // 
            // rdoAddWH
            // 
            this.rdoAddWH.AutoSize = true;
            this.rdoAddWH.Location = new System.Drawing.Point(122, 6);
            this.rdoAddWH.Name = "rdoAddWH";
            this.rdoAddWH.Size = new System.Drawing.Size(107, 16);
            this.rdoAddWH.TabIndex = 1;
            this.rdoAddWH.Text = "原基础缩放增加";
            this.rdoAddWH.UseVisualStyleBackColor = true;
            // 
            // rdoReplaceWH
            // 
            this.rdoReplaceWH.AutoSize = true;
            this.rdoReplaceWH.Checked = true;
            this.rdoReplaceWH.Location = new System.Drawing.Point(7, 6);
            this.rdoReplaceWH.Name = "rdoReplaceWH";
            this.rdoReplaceWH.Size = new System.Drawing.Size(107, 16);
            this.rdoReplaceWH.TabIndex = 0;
            this.rdoReplaceWH.TabStop = true;
            this.rdoReplaceWH.Text = "直接用这个缩放";
            this.rdoReplaceWH.UseVisualStyleBackColor = true;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label9.Location = new System.Drawing.Point(13, 83);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(65, 12);
            this.label9.TabIndex = 6;
            this.label9.Text = "姓名颜色：";
            // 
            // picColor
            // 
            this.picColor.BackColor = System.Drawing.Color.White;
            this.picColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picColor.Location = new System.Drawing.Point(85, 79);
            this.picColor.Name = "picColor";
            this.picColor.Size = new System.Drawing.Size(21, 21);
            this.picColor.TabIndex = 5;
            this.picColor.TabStop = false;
            this.picColor.Click += new System.EventHandler(this.picColor_Click);
            // 
            // btnChangeColor
            // 
            this.btnChangeColor.Location = new System.Drawing.Point(168, 78);
            this.btnChangeColor.Name = "btnChangeColor";
            this.btnChangeColor.Size = new System.Drawing.Size(75, 23);
            this.btnChangeColor.TabIndex = 7;
            this.btnChangeColor.Text = "修改";
            this.btnChangeColor.UseVisualStyleBackColor = true;
            this.btnChangeColor.Click += new System.EventHandler(this.btnChangeColor_Click);
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.label26);
            this.groupBox8.Controls.Add(this.label9);
            this.groupBox8.Controls.Add(this.label10);
            this.groupBox8.Controls.Add(this.picColor);
            this.groupBox8.Controls.Add(this.btnChangeColor);
            this.groupBox8.Controls.Add(this.label30);
            this.groupBox8.Controls.Add(this.picTextColor);
            this.groupBox8.Controls.Add(this.btnChangeTextColor);
            this.groupBox8.Controls.Add(this.chbNoTalk);
            this.groupBox8.Controls.Add(this.chbHaveTalkBoder);
            this.groupBox8.Location = new System.Drawing.Point(304, 359);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(267, 139);
            this.groupBox8.TabIndex = 10;
            this.groupBox8.TabStop = false;
            this.groupBox8.Text = "修改颜色";
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(13, 28);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(65, 12);
            this.label26.TabIndex = 44;
            this.label26.Text = "修改类型：";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label10.Location = new System.Drawing.Point(13, 56);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(65, 12);
            this.label10.TabIndex = 13;
            this.label10.Text = "对话颜色：";
            // 
            // picTextColor
            // 
            this.picTextColor.BackColor = System.Drawing.Color.White;
            this.picTextColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picTextColor.Location = new System.Drawing.Point(85, 52);
            this.picTextColor.Name = "picTextColor";
            this.picTextColor.Size = new System.Drawing.Size(21, 21);
            this.picTextColor.TabIndex = 12;
            this.picTextColor.TabStop = false;
            this.picTextColor.Click += new System.EventHandler(this.picTextColor_Click);
            // 
            // btnChangeTextColor
            // 
            this.btnChangeTextColor.Location = new System.Drawing.Point(168, 51);
            this.btnChangeTextColor.Name = "btnChangeTextColor";
            this.btnChangeTextColor.Size = new System.Drawing.Size(75, 23);
            this.btnChangeTextColor.TabIndex = 14;
            this.btnChangeTextColor.Text = "修改";
            this.btnChangeTextColor.UseVisualStyleBackColor = true;
            this.btnChangeTextColor.Click += new System.EventHandler(this.btnChangeTextColor_Click);
            // 
            // chbNoTalk
            // 
            this.chbNoTalk.AutoSize = true;
            this.chbNoTalk.Checked = true;
            this.chbNoTalk.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chbNoTalk.Location = new System.Drawing.Point(171, 26);
            this.chbNoTalk.Name = "chbNoTalk";
            this.chbNoTalk.Size = new System.Drawing.Size(72, 16);
            this.chbNoTalk.TabIndex = 11;
            this.chbNoTalk.Text = "无对话框";
            this.chbNoTalk.UseVisualStyleBackColor = true;
            // 
            // chbHaveTalkBoder
            // 
            this.chbHaveTalkBoder.AutoSize = true;
            this.chbHaveTalkBoder.Checked = true;
            this.chbHaveTalkBoder.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chbHaveTalkBoder.Location = new System.Drawing.Point(86, 26);
            this.chbHaveTalkBoder.Name = "chbHaveTalkBoder";
            this.chbHaveTalkBoder.Size = new System.Drawing.Size(72, 16);
            this.chbHaveTalkBoder.TabIndex = 8;
            this.chbHaveTalkBoder.Text = "有对话框";
            this.chbHaveTalkBoder.UseVisualStyleBackColor = true;
            // 
            // groupBox9
            // 
            this.groupBox9.Controls.Add(this.btnChangeXY);
            this.groupBox9.Controls.Add(this.label11);
            this.groupBox9.Controls.Add(this.nupTalkX);
            this.groupBox9.Location = new System.Drawing.Point(12, 543);
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.Size = new System.Drawing.Size(275, 61);
            this.groupBox9.TabIndex = 11;
            this.groupBox9.TabStop = false;
            this.groupBox9.Text = "选项框位置";
            this.groupBox9.Visible = false;
            // 
            // btnChangeXY
            // 
            this.btnChangeXY.Location = new System.Drawing.Point(155, 20);
            this.btnChangeXY.Name = "btnChangeXY";
            this.btnChangeXY.Size = new System.Drawing.Size(75, 23);
            this.btnChangeXY.TabIndex = 15;
            this.btnChangeXY.Text = "修改";
            this.btnChangeXY.UseVisualStyleBackColor = true;
            this.btnChangeXY.Click += new System.EventHandler(this.btnChangeXY_Click);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(10, 24);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(23, 12);
            this.label11.TabIndex = 1;
            this.label11.Text = "X：";
            // 
            // nupTalkX
            // 
            this.nupTalkX.Location = new System.Drawing.Point(37, 20);
            this.nupTalkX.Maximum = new decimal(new int[] {
            960,
            0,
            0,
            0});
            this.nupTalkX.Minimum = new decimal(new int[] {
            960,
            0,
            0,
            -2147483648});
            this.nupTalkX.Name = "nupTalkX";
            this.nupTalkX.Size = new System.Drawing.Size(70, 21);
            this.nupTalkX.TabIndex = 0;
            this.nupTalkX.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // btnClearMusic
            // 
            this.btnClearMusic.Location = new System.Drawing.Point(771, 390);
            this.btnClearMusic.Name = "btnClearMusic";
            this.btnClearMusic.Size = new System.Drawing.Size(151, 23);
            this.btnClearMusic.TabIndex = 12;
            this.btnClearMusic.Text = "清除多余音乐音效文件";
            this.btnClearMusic.UseVisualStyleBackColor = true;
            this.btnClearMusic.Click += new System.EventHandler(this.btnClearMusic_Click);
            // 
            // btnSetSpeed
            // 
            this.btnSetSpeed.Location = new System.Drawing.Point(593, 334);
            this.btnSetSpeed.Name = "btnSetSpeed";
            this.btnSetSpeed.Size = new System.Drawing.Size(151, 23);
            this.btnSetSpeed.TabIndex = 13;
            this.btnSetSpeed.Text = "一键设置语速";
            this.btnSetSpeed.UseVisualStyleBackColor = true;
            this.btnSetSpeed.Click += new System.EventHandler(this.btnSetSpeed_Click);
            // 
            // btnDelAuto
            // 
            this.btnDelAuto.Location = new System.Drawing.Point(771, 418);
            this.btnDelAuto.Name = "btnDelAuto";
            this.btnDelAuto.Size = new System.Drawing.Size(151, 23);
            this.btnDelAuto.TabIndex = 14;
            this.btnDelAuto.Text = "清除自动播放事件";
            this.btnDelAuto.UseVisualStyleBackColor = true;
            this.btnDelAuto.Click += new System.EventHandler(this.btnDelAuto_Click);
            // 
            // btnClearNameSpace
            // 
            this.btnClearNameSpace.Location = new System.Drawing.Point(771, 362);
            this.btnClearNameSpace.Name = "btnClearNameSpace";
            this.btnClearNameSpace.Size = new System.Drawing.Size(151, 23);
            this.btnClearNameSpace.TabIndex = 16;
            this.btnClearNameSpace.Text = "清除姓名内空格";
            this.btnClearNameSpace.UseVisualStyleBackColor = true;
            this.btnClearNameSpace.Click += new System.EventHandler(this.btnClearNameSpace_Click);
            // 
            // groupBox10
            // 
            this.groupBox10.Controls.Add(this.label18);
            this.groupBox10.Controls.Add(this.chbText);
            this.groupBox10.Controls.Add(this.chbName);
            this.groupBox10.Controls.Add(this.label33);
            this.groupBox10.Controls.Add(this.btnReplace);
            this.groupBox10.Controls.Add(this.txtReplace);
            this.groupBox10.Controls.Add(this.label12);
            this.groupBox10.Controls.Add(this.txtSearchText);
            this.groupBox10.Controls.Add(this.label13);
            this.groupBox10.Controls.Add(this.chbDiff);
            this.groupBox10.Controls.Add(this.label17);
            this.groupBox10.Location = new System.Drawing.Point(13, 359);
            this.groupBox10.Name = "groupBox10";
            this.groupBox10.Size = new System.Drawing.Size(267, 139);
            this.groupBox10.TabIndex = 17;
            this.groupBox10.TabStop = false;
            this.groupBox10.Text = "快速替换";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(22, 140);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(233, 24);
            this.label18.TabIndex = 20;
            this.label18.Text = "* 使用情况：\r\n可以单独替换文字选项、对话或姓名里内容";
            // 
            // chbText
            // 
            this.chbText.AutoSize = true;
            this.chbText.Checked = true;
            this.chbText.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chbText.Location = new System.Drawing.Point(151, 78);
            this.chbText.Name = "chbText";
            this.chbText.Size = new System.Drawing.Size(48, 16);
            this.chbText.TabIndex = 18;
            this.chbText.Text = "对话";
            this.chbText.UseVisualStyleBackColor = true;
            // 
            // chbName
            // 
            this.chbName.AutoSize = true;
            this.chbName.Checked = true;
            this.chbName.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chbName.Location = new System.Drawing.Point(200, 78);
            this.chbName.Name = "chbName";
            this.chbName.Size = new System.Drawing.Size(48, 16);
            this.chbName.TabIndex = 19;
            this.chbName.Text = "姓名";
            this.chbName.UseVisualStyleBackColor = true;
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.ForeColor = System.Drawing.Color.Blue;
            this.label33.Location = new System.Drawing.Point(6, 109);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(89, 12);
            this.label33.TabIndex = 38;
            this.label33.Tag = "lblReplaceMsg";
            this.label33.Text = "点我看使用说明";
            this.label33.Click += new System.EventHandler(this.lblClickShowMsg_Click);
            // 
            // btnReplace
            // 
            this.btnReplace.Location = new System.Drawing.Point(172, 104);
            this.btnReplace.Name = "btnReplace";
            this.btnReplace.Size = new System.Drawing.Size(75, 23);
            this.btnReplace.TabIndex = 15;
            this.btnReplace.Text = "替换";
            this.btnReplace.UseVisualStyleBackColor = true;
            this.btnReplace.Click += new System.EventHandler(this.btnReplace_Click);
            // 
            // txtReplace
            // 
            this.txtReplace.Location = new System.Drawing.Point(78, 49);
            this.txtReplace.Name = "txtReplace";
            this.txtReplace.Size = new System.Drawing.Size(169, 21);
            this.txtReplace.TabIndex = 12;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(28, 52);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(53, 12);
            this.label12.TabIndex = 14;
            this.label12.Text = "替换为：";
            // 
            // txtSearchText
            // 
            this.txtSearchText.Location = new System.Drawing.Point(78, 20);
            this.txtSearchText.Name = "txtSearchText";
            this.txtSearchText.Size = new System.Drawing.Size(169, 21);
            this.txtSearchText.TabIndex = 11;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(16, 23);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(65, 12);
            this.label13.TabIndex = 13;
            this.label13.Text = "查找内容：";
            // 
            // chbDiff
            // 
            this.chbDiff.AutoSize = true;
            this.chbDiff.Checked = true;
            this.chbDiff.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chbDiff.Location = new System.Drawing.Point(78, 78);
            this.chbDiff.Name = "chbDiff";
            this.chbDiff.Size = new System.Drawing.Size(72, 16);
            this.chbDiff.TabIndex = 17;
            this.chbDiff.Text = "文字选项";
            this.chbDiff.UseVisualStyleBackColor = true;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(16, 80);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(65, 12);
            this.label17.TabIndex = 14;
            this.label17.Text = "替换范围：";
            // 
            // btnClearN
            // 
            this.btnClearN.Location = new System.Drawing.Point(593, 362);
            this.btnClearN.Name = "btnClearN";
            this.btnClearN.Size = new System.Drawing.Size(151, 23);
            this.btnClearN.TabIndex = 18;
            this.btnClearN.Text = "一键改头像位置";
            this.btnClearN.UseVisualStyleBackColor = true;
            this.btnClearN.Click += new System.EventHandler(this.btnClearN_Click);
            // 
            // btnClearNull
            // 
            this.btnClearNull.Location = new System.Drawing.Point(771, 447);
            this.btnClearNull.Name = "btnClearNull";
            this.btnClearNull.Size = new System.Drawing.Size(151, 23);
            this.btnClearNull.TabIndex = 19;
            this.btnClearNull.Text = "清除空显示文本";
            this.btnClearNull.UseVisualStyleBackColor = true;
            this.btnClearNull.Click += new System.EventHandler(this.btnClearNull_Click);
            // 
            // btnClearNote
            // 
            this.btnClearNote.Location = new System.Drawing.Point(771, 334);
            this.btnClearNote.Name = "btnClearNote";
            this.btnClearNote.Size = new System.Drawing.Size(151, 23);
            this.btnClearNote.TabIndex = 21;
            this.btnClearNote.Text = "清除系统注释";
            this.btnClearNote.UseVisualStyleBackColor = true;
            this.btnClearNote.Click += new System.EventHandler(this.btnClearNote_Click);
            // 
            // btnOutBGM
            // 
            this.btnOutBGM.Location = new System.Drawing.Point(593, 390);
            this.btnOutBGM.Name = "btnOutBGM";
            this.btnOutBGM.Size = new System.Drawing.Size(151, 23);
            this.btnOutBGM.TabIndex = 22;
            this.btnOutBGM.Text = "批量修改淡出背景音乐";
            this.btnOutBGM.UseVisualStyleBackColor = true;
            this.btnOutBGM.Click += new System.EventHandler(this.btnOutBGM_Click);
            // 
            // AdjustContent
            // 
            this.AdjustContent.Location = new System.Drawing.Point(593, 448);
            this.AdjustContent.Name = "AdjustContent";
            this.AdjustContent.Size = new System.Drawing.Size(151, 23);
            this.AdjustContent.TabIndex = 24;
            this.AdjustContent.Text = "快速调整对话";
            this.AdjustContent.UseVisualStyleBackColor = true;
            this.AdjustContent.Click += new System.EventHandler(this.AdjustContent_Click);
            // 
            // lblMusicMsg
            // 
            this.lblMusicMsg.AutoSize = true;
            this.lblMusicMsg.Location = new System.Drawing.Point(967, 38);
            this.lblMusicMsg.Name = "lblMusicMsg";
            this.lblMusicMsg.Size = new System.Drawing.Size(251, 108);
            this.lblMusicMsg.TabIndex = 38;
            this.lblMusicMsg.Text = "*功能说明：将工程中使用指定原音乐的事件，\r\n\r\n替换为新音乐事件。\r\n\r\n*使用方法：选择替换类型后，选择原音乐和要\r\n\r\n替换的新音乐，点击修改完成替换。\r\n\r\n【点我关闭】";
            this.lblMusicMsg.Click += new System.EventHandler(this.lblMusicMsg_Click);
            // 
            // lblReplaceMsg
            // 
            this.lblReplaceMsg.AutoSize = true;
            this.lblReplaceMsg.Location = new System.Drawing.Point(967, 57);
            this.lblReplaceMsg.Name = "lblReplaceMsg";
            this.lblReplaceMsg.Size = new System.Drawing.Size(293, 72);
            this.lblReplaceMsg.TabIndex = 39;
            this.lblReplaceMsg.Text = "*功能说明：可实现在指定替换范围，进行内容替换。\r\n\r\n*使用方法：输入查找内容，输入要替换的内容，\r\n\r\n                勾选替换范围，点击替换即可完成。\r\n【点我关闭】";
            this.lblReplaceMsg.Click += new System.EventHandler(this.lblMusicMsg_Click);
            // 
            // lblPicExMsg
            // 
            this.lblPicExMsg.AutoSize = true;
            this.lblPicExMsg.Location = new System.Drawing.Point(967, 76);
            this.lblPicExMsg.Name = "lblPicExMsg";
            this.lblPicExMsg.Size = new System.Drawing.Size(287, 156);
            this.lblPicExMsg.TabIndex = 40;
            this.lblPicExMsg.Text = "*功能说明：根据勾选的图片类型，\r\n\r\n替换工程中使用此类型的图片事件内容\r\n\r\n*使用场合：通过图片处理软件，修改过图片类型后，\r\n\r\n可以使用此功能来替换工程旧数据。\r\n\r\n*注意：此功能并不能修改图片的实际类型。\r\n\r\n*使用方法：同替换音乐后辍名。\r\n\r\n【点我关闭】";
            this.lblPicExMsg.Click += new System.EventHandler(this.lblMusicMsg_Click);
            // 
            // lblPicMsg
            // 
            this.lblPicMsg.AutoSize = true;
            this.lblPicMsg.Location = new System.Drawing.Point(967, 93);
            this.lblPicMsg.Name = "lblPicMsg";
            this.lblPicMsg.Size = new System.Drawing.Size(251, 108);
            this.lblPicMsg.TabIndex = 40;
            this.lblPicMsg.Text = "*功能说明：将工程中使用指定原图片的事件，\r\n\r\n替换为新图片事件。\r\n\r\n*使用方法：选择替换类型后，选择原图片和要\r\n\r\n替换的新图片，点击修改完成替换。\r\n\r\n【点我关闭】";
            this.lblPicMsg.Click += new System.EventHandler(this.lblMusicMsg_Click);
            // 
            // lblChangeColorMsg
            // 
            this.lblChangeColorMsg.AutoSize = true;
            this.lblChangeColorMsg.Location = new System.Drawing.Point(967, 110);
            this.lblChangeColorMsg.Name = "lblChangeColorMsg";
            this.lblChangeColorMsg.Size = new System.Drawing.Size(305, 108);
            this.lblChangeColorMsg.TabIndex = 40;
            this.lblChangeColorMsg.Text = "*功能说明：可实现快速批量替换对话颜色、姓名颜色。\r\n\r\n*使用方法：勾选显示文本替换类型，点击对话颜色框，\r\n\r\n选择新的颜色，点击修改完成对话颜色的修改；\r\n\r\n姓名颜色框，选择新颜色，点击修改完成姓名颜色修改。\r\n\r\n【点我关闭】";
            this.lblChangeColorMsg.Click += new System.EventHandler(this.lblMusicMsg_Click);
            // 
            // lblChangePicEventMsg
            // 
            this.lblChangePicEventMsg.AutoSize = true;
            this.lblChangePicEventMsg.Location = new System.Drawing.Point(967, 124);
            this.lblChangePicEventMsg.Name = "lblChangePicEventMsg";
            this.lblChangePicEventMsg.Size = new System.Drawing.Size(299, 156);
            this.lblChangePicEventMsg.TabIndex = 40;
            this.lblChangePicEventMsg.Text = "*功能说明：可实现快速批量修改指定图片事件内容。\r\n\r\n*使用方法：选择图片类型，选择修改事件对应的图片。\r\n\r\n若要替换图片，勾选替换图片项，选择要替换的图片。\r\n\r\n若要修改坐标，勾选修改坐标项，输入修改坐标值。\r\n\r\n坐标和缩放的修改有两种方式，\r\n\r\n直接使用新值和原基础坐标增加，可根据需要来选择。\r\n\r\n【点我关闭】";
            this.lblChangePicEventMsg.Click += new System.EventHandler(this.lblMusicMsg_Click);
            // 
            // lblMSG
            // 
            this.lblMSG.AutoSize = true;
            this.lblMSG.BackColor = System.Drawing.SystemColors.ControlLight;
            this.lblMSG.Location = new System.Drawing.Point(5, 5);
            this.lblMSG.Margin = new System.Windows.Forms.Padding(0);
            this.lblMSG.Name = "lblMSG";
            this.lblMSG.Size = new System.Drawing.Size(41, 12);
            this.lblMSG.TabIndex = 41;
            this.lblMSG.Text = "lblMSG\r\n";
            this.lblMSG.TextChanged += new System.EventHandler(this.lblMSG_TextChanged);
            this.lblMSG.Click += new System.EventHandler(this.lblMusicMsg_Click);
            // 
            // panelMSG
            // 
            this.panelMSG.Controls.Add(this.lblMSG);
            this.panelMSG.Location = new System.Drawing.Point(977, 335);
            this.panelMSG.Margin = new System.Windows.Forms.Padding(0);
            this.panelMSG.Name = "panelMSG";
            this.panelMSG.Size = new System.Drawing.Size(124, 78);
            this.panelMSG.TabIndex = 42;
            this.panelMSG.Visible = false;
            this.panelMSG.Paint += new System.Windows.Forms.PaintEventHandler(this.panelMSG_Paint);
            // 
            // AKeyMusic
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(935, 512);
            this.Controls.Add(this.panelMSG);
            this.Controls.Add(this.lblChangePicEventMsg);
            this.Controls.Add(this.lblChangeColorMsg);
            this.Controls.Add(this.lblPicMsg);
            this.Controls.Add(this.lblPicExMsg);
            this.Controls.Add(this.lblReplaceMsg);
            this.Controls.Add(this.lblMusicMsg);
            this.Controls.Add(this.groupBox6);
            this.Controls.Add(this.groupBox7);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.lblMusicExMsg);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.AdjustContent);
            this.Controls.Add(this.btnChangePicEvents);
            this.Controls.Add(this.btnOutBGM);
            this.Controls.Add(this.btnClearNote);
            this.Controls.Add(this.btnClearNull);
            this.Controls.Add(this.btnClearN);
            this.Controls.Add(this.groupBox10);
            this.Controls.Add(this.btnClearNameSpace);
            this.Controls.Add(this.btnDelAuto);
            this.Controls.Add(this.btnSetSpeed);
            this.Controls.Add(this.btnClearMusic);
            this.Controls.Add(this.groupBox9);
            this.Controls.Add(this.groupBox8);
            this.Controls.Add(this.btnAllHard);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AKeyMusic";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "批量快捷处理";
            this.Load += new System.EventHandler(this.AKeyMusic_Load);
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel6.ResumeLayout(false);
            this.panel6.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.btnChangePicEvents.ResumeLayout(false);
            this.btnChangePicEvents.PerformLayout();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudPicY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudPicsizeY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudPicX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudPicsizeX)).EndInit();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picColor)).EndInit();
            this.groupBox8.ResumeLayout(false);
            this.groupBox8.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picTextColor)).EndInit();
            this.groupBox9.ResumeLayout(false);
            this.groupBox9.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nupTalkX)).EndInit();
            this.groupBox10.ResumeLayout(false);
            this.groupBox10.PerformLayout();
            this.panelMSG.ResumeLayout(false);
            this.panelMSG.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public System.Windows.Forms.CheckBox chbBGM;
        public System.Windows.Forms.CheckBox chbBGS;
        public System.Windows.Forms.CheckBox chbSE;
        public System.Windows.Forms.CheckBox chbVoice;
        public System.Windows.Forms.Button btnOK;
        public System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Label label1;
        public System.Windows.Forms.TextBox txtText;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        public System.Windows.Forms.Button btnChangeName;
        private System.Windows.Forms.Button btnAllHard;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label5;
        public System.Windows.Forms.Button btnChangeNamePic;
        public System.Windows.Forms.TextBox txtNewPic;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        public System.Windows.Forms.TextBox txtTextPic;
        private System.Windows.Forms.GroupBox groupBox6;
        public System.Windows.Forms.CheckBox chbFace;
        public System.Windows.Forms.CheckBox chbHalf;
        public System.Windows.Forms.CheckBox chbBack;
        public System.Windows.Forms.CheckBox chbButton;
        private System.Windows.Forms.Label label8;
        public System.Windows.Forms.Button btnOKPic;
        public System.Windows.Forms.CheckBox chbMode;
        public System.Windows.Forms.CheckBox chbCUI;
        private System.Windows.Forms.PictureBox picColor;
        private System.Windows.Forms.Label label9;
        public System.Windows.Forms.Button btnChangeColor;
        private System.Windows.Forms.GroupBox groupBox8;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.PictureBox picTextColor;
        public System.Windows.Forms.Button btnChangeTextColor;
        private System.Windows.Forms.CheckBox chbNoTalk;
        private System.Windows.Forms.CheckBox chbHaveTalkBoder;
        private System.Windows.Forms.GroupBox groupBox9;
        private System.Windows.Forms.NumericUpDown nupTalkX;
        private System.Windows.Forms.Label label11;
        public System.Windows.Forms.Button btnChangeXY;
        private System.Windows.Forms.Button btnClearMusic;
        private System.Windows.Forms.Button btnSetSpeed;
        private System.Windows.Forms.Button btnDelAuto;
        private System.Windows.Forms.Button btnClearNameSpace;
        private System.Windows.Forms.GroupBox groupBox10;
        public System.Windows.Forms.TextBox txtReplace;
        private System.Windows.Forms.Label label12;
        public System.Windows.Forms.TextBox txtSearchText;
        private System.Windows.Forms.Label label13;
        public System.Windows.Forms.Button btnReplace;
        public System.Windows.Forms.Button btnClearN;
        public System.Windows.Forms.Button btnClearNull;
        private System.Windows.Forms.Button btnClearNote;
        private System.Windows.Forms.Button btnOutBGM;
        private System.Windows.Forms.GroupBox btnChangePicEvents;
        private System.Windows.Forms.Label label14;
        public System.Windows.Forms.Button btnChangepicevent;
        private System.Windows.Forms.NumericUpDown nudPicsizeX;
        private System.Windows.Forms.NumericUpDown nudPicsizeY;
        private System.Windows.Forms.Button AdjustContent;
        public System.Windows.Forms.CheckBox chbDiff;
        public System.Windows.Forms.CheckBox chbText;
        public System.Windows.Forms.CheckBox chbName;
        public System.Windows.Forms.CheckBox chbFBData;
        private System.Windows.Forms.Label label17;
        private MelvoBex.Control.SystemData.TextButton txtBtnPicPath;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RadioButton rdoBack;
        private System.Windows.Forms.RadioButton rdoHalf;
        private System.Windows.Forms.RadioButton rdoOaf;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.NumericUpDown nudPicY;
        private System.Windows.Forms.NumericUpDown nudPicX;
        private System.Windows.Forms.CheckBox chbChangeZoom;
        private System.Windows.Forms.CheckBox chbChangeXY;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label16;
        public System.Windows.Forms.CheckBox chbTypeShow;
        public System.Windows.Forms.CheckBox chbTypeMove;
        public System.Windows.Forms.CheckBox chbTypeShowOaf;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.RadioButton rdoAddXY;
        private System.Windows.Forms.RadioButton rdoReplaceXY;
        private System.Windows.Forms.RadioButton rdoAddWH;
        private System.Windows.Forms.RadioButton rdoReplaceWH;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label24;
        private MelvoBex.Control.SystemData.TextButton txtBtnPicPathNew;
        private System.Windows.Forms.CheckBox chbChangePicName;
        private System.Windows.Forms.GroupBox groupBox7;
        private System.Windows.Forms.Label lblMusicExMsg;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.Label lblClickShowMsg;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.RadioButton rdoBGS;
        private System.Windows.Forms.RadioButton rdoSE;
        private System.Windows.Forms.RadioButton rdoBGM;
        private System.Windows.Forms.RadioButton rdoVioce;
        private MelvoBex.Control.SystemData.TextButton txtBtnOldMusic;
        private MelvoBex.Control.SystemData.TextButton txtBtnNewMusic;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label32;
        private MelvoBex.Control.SystemData.TextButton txtBtnNewPic;
        private MelvoBex.Control.SystemData.TextButton txtBtnOldPic;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.RadioButton rdoMood;
        private System.Windows.Forms.RadioButton rdoFace2;
        private System.Windows.Forms.RadioButton rdoHalf2;
        private System.Windows.Forms.RadioButton rdoBack2;
        private System.Windows.Forms.RadioButton rdoFbData;
        private System.Windows.Forms.RadioButton rdoCustomeUI;
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.RadioButton rdoOaf2;
        private System.Windows.Forms.Label label36;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Label lblMusicMsg;
        private System.Windows.Forms.Label lblReplaceMsg;
        private System.Windows.Forms.Label lblPicExMsg;
        private System.Windows.Forms.Label lblPicMsg;
        private System.Windows.Forms.Label lblChangeColorMsg;
        private System.Windows.Forms.Label lblChangePicEventMsg;
        private System.Windows.Forms.ToolTip btnMsg;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label lblMSG;
        private System.Windows.Forms.Panel panelMSG;
    }
}
