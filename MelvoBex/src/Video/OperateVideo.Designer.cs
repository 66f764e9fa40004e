namespace MelvoBex.Video
{
    partial class OperateVideo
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
            this.btnClose = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label12 = new System.Windows.Forms.Label();
            this.rdoClose = new System.Windows.Forms.RadioButton();
            this.rdoShow = new System.Windows.Forms.RadioButton();
            this.rdoHide = new System.Windows.Forms.RadioButton();
            this.panelGetTime = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.txtVar = new MelvoBex.Control.SystemData.TextButton();
            this.rdoSec = new System.Windows.Forms.RadioButton();
            this.rdoMin = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.panelGoto = new System.Windows.Forms.Panel();
            this.label10 = new System.Windows.Forms.Label();
            this.nudStartms = new System.Windows.Forms.NumericUpDown();
            this.label11 = new System.Windows.Forms.Label();
            this.nudStartSecond = new System.Windows.Forms.NumericUpDown();
            this.label5 = new System.Windows.Forms.Label();
            this.nudStartMinute = new System.Windows.Forms.NumericUpDown();
            this.rdoContinue = new System.Windows.Forms.RadioButton();
            this.rdoPause = new System.Windows.Forms.RadioButton();
            this.rdoGetTime = new System.Windows.Forms.RadioButton();
            this.rdoGoto = new System.Windows.Forms.RadioButton();
            this.rdoMove = new System.Windows.Forms.RadioButton();
            this.panelMove = new System.Windows.Forms.Panel();
            this.txtBtnH = new MelvoBex.Control.SystemData.TextButton();
            this.nudH = new System.Windows.Forms.NumericUpDown();
            this.label9 = new System.Windows.Forms.Label();
            this.txtBtnW = new MelvoBex.Control.SystemData.TextButton();
            this.txtBtnY = new MelvoBex.Control.SystemData.TextButton();
            this.txtBtnX = new MelvoBex.Control.SystemData.TextButton();
            this.rdoXYVar = new System.Windows.Forms.RadioButton();
            this.rdoXY = new System.Windows.Forms.RadioButton();
            this.label6 = new System.Windows.Forms.Label();
            this.nudMoveTime = new System.Windows.Forms.NumericUpDown();
            this.nudWidth = new System.Windows.Forms.NumericUpDown();
            this.nudY = new System.Windows.Forms.NumericUpDown();
            this.nudX = new System.Windows.Forms.NumericUpDown();
            this.label8 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.rdoWHVar = new System.Windows.Forms.RadioButton();
            this.rdoWH = new System.Windows.Forms.RadioButton();
            this.groupBox1.SuspendLayout();
            this.panelGetTime.SuspendLayout();
            this.panelGoto.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudStartms)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudStartSecond)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudStartMinute)).BeginInit();
            this.panelMove.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudH)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMoveTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudX)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(305, 492);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 14;
            this.btnClose.Text = "取消";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Location = new System.Drawing.Point(224, 492);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 13;
            this.btnOk.Text = "确定";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label12);
            this.groupBox1.Controls.Add(this.rdoClose);
            this.groupBox1.Controls.Add(this.rdoShow);
            this.groupBox1.Controls.Add(this.rdoHide);
            this.groupBox1.Controls.Add(this.panelGetTime);
            this.groupBox1.Controls.Add(this.panelGoto);
            this.groupBox1.Controls.Add(this.rdoContinue);
            this.groupBox1.Controls.Add(this.rdoPause);
            this.groupBox1.Controls.Add(this.rdoGetTime);
            this.groupBox1.Controls.Add(this.rdoGoto);
            this.groupBox1.Controls.Add(this.rdoMove);
            this.groupBox1.Controls.Add(this.panelMove);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(368, 474);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "操作";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(311, 255);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(29, 12);
            this.label12.TabIndex = 35;
            this.label12.Text = "播放";
            // 
            // rdoClose
            // 
            this.rdoClose.AutoSize = true;
            this.rdoClose.Checked = true;
            this.rdoClose.Location = new System.Drawing.Point(35, 446);
            this.rdoClose.Name = "rdoClose";
            this.rdoClose.Size = new System.Drawing.Size(47, 16);
            this.rdoClose.TabIndex = 7;
            this.rdoClose.TabStop = true;
            this.rdoClose.Text = "关闭";
            this.rdoClose.UseVisualStyleBackColor = true;
            // 
            // rdoShow
            // 
            this.rdoShow.AutoSize = true;
            this.rdoShow.Location = new System.Drawing.Point(35, 424);
            this.rdoShow.Name = "rdoShow";
            this.rdoShow.Size = new System.Drawing.Size(47, 16);
            this.rdoShow.TabIndex = 6;
            this.rdoShow.Text = "显示";
            this.rdoShow.UseVisualStyleBackColor = true;
            // 
            // rdoHide
            // 
            this.rdoHide.AutoSize = true;
            this.rdoHide.Location = new System.Drawing.Point(35, 402);
            this.rdoHide.Name = "rdoHide";
            this.rdoHide.Size = new System.Drawing.Size(47, 16);
            this.rdoHide.TabIndex = 5;
            this.rdoHide.Text = "隐藏";
            this.rdoHide.UseVisualStyleBackColor = true;
            // 
            // panelGetTime
            // 
            this.panelGetTime.Controls.Add(this.label2);
            this.panelGetTime.Controls.Add(this.txtVar);
            this.panelGetTime.Controls.Add(this.rdoSec);
            this.panelGetTime.Controls.Add(this.rdoMin);
            this.panelGetTime.Controls.Add(this.label1);
            this.panelGetTime.Enabled = false;
            this.panelGetTime.Location = new System.Drawing.Point(51, 300);
            this.panelGetTime.Name = "panelGetTime";
            this.panelGetTime.Size = new System.Drawing.Size(311, 52);
            this.panelGetTime.TabIndex = 34;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ForeColor = System.Drawing.Color.Blue;
            this.label2.Location = new System.Drawing.Point(111, 7);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(131, 12);
            this.label2.TabIndex = 9;
            this.label2.Text = "*视频播完后返回值为-1";
            // 
            // txtVar
            // 
            this.txtVar.fileIn = null;
            this.txtVar.Location = new System.Drawing.Point(82, 27);
            this.txtVar.Name = "txtVar";
            this.txtVar.openType = MelvoBex.Control.SystemData.TextButton.OpenType.NumInt;
            this.txtVar.Size = new System.Drawing.Size(138, 22);
            this.txtVar.TabIndex = 7;
            // 
            // rdoSec
            // 
            this.rdoSec.AutoSize = true;
            this.rdoSec.Location = new System.Drawing.Point(42, 3);
            this.rdoSec.Name = "rdoSec";
            this.rdoSec.Size = new System.Drawing.Size(47, 16);
            this.rdoSec.TabIndex = 6;
            this.rdoSec.Text = "毫秒";
            this.rdoSec.UseVisualStyleBackColor = true;
            // 
            // rdoMin
            // 
            this.rdoMin.AutoSize = true;
            this.rdoMin.Checked = true;
            this.rdoMin.Location = new System.Drawing.Point(3, 3);
            this.rdoMin.Name = "rdoMin";
            this.rdoMin.Size = new System.Drawing.Size(35, 16);
            this.rdoMin.TabIndex = 5;
            this.rdoMin.TabStop = true;
            this.rdoMin.Text = "秒";
            this.rdoMin.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 32);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(77, 12);
            this.label1.TabIndex = 8;
            this.label1.Text = "赋值给数值：";
            // 
            // panelGoto
            // 
            this.panelGoto.Controls.Add(this.label10);
            this.panelGoto.Controls.Add(this.nudStartms);
            this.panelGoto.Controls.Add(this.label11);
            this.panelGoto.Controls.Add(this.nudStartSecond);
            this.panelGoto.Controls.Add(this.label5);
            this.panelGoto.Controls.Add(this.nudStartMinute);
            this.panelGoto.Enabled = false;
            this.panelGoto.Location = new System.Drawing.Point(98, 247);
            this.panelGoto.Name = "panelGoto";
            this.panelGoto.Size = new System.Drawing.Size(210, 29);
            this.panelGoto.TabIndex = 33;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(181, 8);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(29, 12);
            this.label10.TabIndex = 27;
            this.label10.Text = "毫秒";
            // 
            // nudStartms
            // 
            this.nudStartms.Location = new System.Drawing.Point(131, 3);
            this.nudStartms.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.nudStartms.Name = "nudStartms";
            this.nudStartms.Size = new System.Drawing.Size(44, 21);
            this.nudStartms.TabIndex = 4;
            this.nudStartms.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nudStartms.Enter += new System.EventHandler(this.nud_Enter);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(108, 7);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(17, 12);
            this.label11.TabIndex = 25;
            this.label11.Text = "秒";
            // 
            // nudStartSecond
            // 
            this.nudStartSecond.Location = new System.Drawing.Point(67, 3);
            this.nudStartSecond.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
            this.nudStartSecond.Name = "nudStartSecond";
            this.nudStartSecond.Size = new System.Drawing.Size(40, 21);
            this.nudStartSecond.TabIndex = 2;
            this.nudStartSecond.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nudStartSecond.Enter += new System.EventHandler(this.nud_Enter);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(44, 7);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(17, 12);
            this.label5.TabIndex = 23;
            this.label5.Text = "分";
            // 
            // nudStartMinute
            // 
            this.nudStartMinute.Location = new System.Drawing.Point(3, 3);
            this.nudStartMinute.Maximum = new decimal(new int[] {
            5000,
            0,
            0,
            0});
            this.nudStartMinute.Name = "nudStartMinute";
            this.nudStartMinute.Size = new System.Drawing.Size(40, 21);
            this.nudStartMinute.TabIndex = 0;
            this.nudStartMinute.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nudStartMinute.Enter += new System.EventHandler(this.nud_Enter);
            // 
            // rdoContinue
            // 
            this.rdoContinue.AutoSize = true;
            this.rdoContinue.Location = new System.Drawing.Point(35, 380);
            this.rdoContinue.Name = "rdoContinue";
            this.rdoContinue.Size = new System.Drawing.Size(71, 16);
            this.rdoContinue.TabIndex = 4;
            this.rdoContinue.Text = "继续播放";
            this.rdoContinue.UseVisualStyleBackColor = true;
            // 
            // rdoPause
            // 
            this.rdoPause.AutoSize = true;
            this.rdoPause.Location = new System.Drawing.Point(35, 358);
            this.rdoPause.Name = "rdoPause";
            this.rdoPause.Size = new System.Drawing.Size(47, 16);
            this.rdoPause.TabIndex = 3;
            this.rdoPause.Text = "暂停";
            this.rdoPause.UseVisualStyleBackColor = true;
            // 
            // rdoGetTime
            // 
            this.rdoGetTime.AutoSize = true;
            this.rdoGetTime.Location = new System.Drawing.Point(35, 278);
            this.rdoGetTime.Name = "rdoGetTime";
            this.rdoGetTime.Size = new System.Drawing.Size(119, 16);
            this.rdoGetTime.TabIndex = 2;
            this.rdoGetTime.Text = "获取当前播放时间";
            this.rdoGetTime.UseVisualStyleBackColor = true;
            this.rdoGetTime.CheckedChanged += new System.EventHandler(this.rdoMove_CheckedChanged);
            // 
            // rdoGoto
            // 
            this.rdoGoto.AutoSize = true;
            this.rdoGoto.Location = new System.Drawing.Point(35, 253);
            this.rdoGoto.Name = "rdoGoto";
            this.rdoGoto.Size = new System.Drawing.Size(59, 16);
            this.rdoGoto.TabIndex = 1;
            this.rdoGoto.Text = "跳转至";
            this.rdoGoto.UseVisualStyleBackColor = true;
            this.rdoGoto.CheckedChanged += new System.EventHandler(this.rdoMove_CheckedChanged);
            // 
            // rdoMove
            // 
            this.rdoMove.AutoSize = true;
            this.rdoMove.Location = new System.Drawing.Point(35, 20);
            this.rdoMove.Name = "rdoMove";
            this.rdoMove.Size = new System.Drawing.Size(83, 16);
            this.rdoMove.TabIndex = 0;
            this.rdoMove.Text = "移动视频：";
            this.rdoMove.UseVisualStyleBackColor = true;
            this.rdoMove.CheckedChanged += new System.EventHandler(this.rdoMove_CheckedChanged);
            // 
            // panelMove
            // 
            this.panelMove.Controls.Add(this.txtBtnH);
            this.panelMove.Controls.Add(this.nudH);
            this.panelMove.Controls.Add(this.label9);
            this.panelMove.Controls.Add(this.txtBtnW);
            this.panelMove.Controls.Add(this.txtBtnY);
            this.panelMove.Controls.Add(this.txtBtnX);
            this.panelMove.Controls.Add(this.rdoXYVar);
            this.panelMove.Controls.Add(this.rdoXY);
            this.panelMove.Controls.Add(this.label6);
            this.panelMove.Controls.Add(this.nudMoveTime);
            this.panelMove.Controls.Add(this.nudWidth);
            this.panelMove.Controls.Add(this.nudY);
            this.panelMove.Controls.Add(this.nudX);
            this.panelMove.Controls.Add(this.label8);
            this.panelMove.Controls.Add(this.label4);
            this.panelMove.Controls.Add(this.label3);
            this.panelMove.Controls.Add(this.label7);
            this.panelMove.Controls.Add(this.panel1);
            this.panelMove.Enabled = false;
            this.panelMove.Location = new System.Drawing.Point(51, 37);
            this.panelMove.Name = "panelMove";
            this.panelMove.Size = new System.Drawing.Size(296, 204);
            this.panelMove.TabIndex = 5;
            // 
            // txtBtnH
            // 
            this.txtBtnH.Enabled = false;
            this.txtBtnH.fileIn = null;
            this.txtBtnH.Location = new System.Drawing.Point(137, 135);
            this.txtBtnH.Name = "txtBtnH";
            this.txtBtnH.openType = MelvoBex.Control.SystemData.TextButton.OpenType.NumInt;
            this.txtBtnH.Size = new System.Drawing.Size(141, 22);
            this.txtBtnH.TabIndex = 9;
            // 
            // nudH
            // 
            this.nudH.Location = new System.Drawing.Point(38, 136);
            this.nudH.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.nudH.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudH.Name = "nudH";
            this.nudH.Size = new System.Drawing.Size(74, 21);
            this.nudH.TabIndex = 7;
            this.nudH.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudH.Enter += new System.EventHandler(this.nud_Enter);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(13, 138);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(29, 12);
            this.label9.TabIndex = 22;
            this.label9.Text = "高：";
            // 
            // txtBtnW
            // 
            this.txtBtnW.Enabled = false;
            this.txtBtnW.fileIn = null;
            this.txtBtnW.Location = new System.Drawing.Point(137, 108);
            this.txtBtnW.Name = "txtBtnW";
            this.txtBtnW.openType = MelvoBex.Control.SystemData.TextButton.OpenType.NumInt;
            this.txtBtnW.Size = new System.Drawing.Size(141, 22);
            this.txtBtnW.TabIndex = 8;
            // 
            // txtBtnY
            // 
            this.txtBtnY.Enabled = false;
            this.txtBtnY.fileIn = null;
            this.txtBtnY.Location = new System.Drawing.Point(137, 53);
            this.txtBtnY.Name = "txtBtnY";
            this.txtBtnY.openType = MelvoBex.Control.SystemData.TextButton.OpenType.NumInt;
            this.txtBtnY.Size = new System.Drawing.Size(141, 22);
            this.txtBtnY.TabIndex = 5;
            // 
            // txtBtnX
            // 
            this.txtBtnX.Enabled = false;
            this.txtBtnX.fileIn = null;
            this.txtBtnX.Location = new System.Drawing.Point(137, 26);
            this.txtBtnX.Name = "txtBtnX";
            this.txtBtnX.openType = MelvoBex.Control.SystemData.TextButton.OpenType.NumInt;
            this.txtBtnX.Size = new System.Drawing.Size(141, 22);
            this.txtBtnX.TabIndex = 4;
            // 
            // rdoXYVar
            // 
            this.rdoXYVar.AutoSize = true;
            this.rdoXYVar.Location = new System.Drawing.Point(137, 5);
            this.rdoXYVar.Name = "rdoXYVar";
            this.rdoXYVar.Size = new System.Drawing.Size(71, 16);
            this.rdoXYVar.TabIndex = 1;
            this.rdoXYVar.Text = "数值指定";
            this.rdoXYVar.UseVisualStyleBackColor = true;
            // 
            // rdoXY
            // 
            this.rdoXY.AutoSize = true;
            this.rdoXY.Checked = true;
            this.rdoXY.Location = new System.Drawing.Point(16, 5);
            this.rdoXY.Name = "rdoXY";
            this.rdoXY.Size = new System.Drawing.Size(71, 16);
            this.rdoXY.TabIndex = 0;
            this.rdoXY.TabStop = true;
            this.rdoXY.Text = "直接指定";
            this.rdoXY.UseVisualStyleBackColor = true;
            this.rdoXY.CheckedChanged += new System.EventHandler(this.rdoXY_CheckedChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(95, 167);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(17, 12);
            this.label6.TabIndex = 5;
            this.label6.Text = "帧";
            // 
            // nudMoveTime
            // 
            this.nudMoveTime.Location = new System.Drawing.Point(38, 165);
            this.nudMoveTime.Maximum = new decimal(new int[] {
            5000,
            0,
            0,
            0});
            this.nudMoveTime.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudMoveTime.Name = "nudMoveTime";
            this.nudMoveTime.Size = new System.Drawing.Size(50, 21);
            this.nudMoveTime.TabIndex = 10;
            this.nudMoveTime.Value = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.nudMoveTime.Enter += new System.EventHandler(this.nud_Enter);
            // 
            // nudWidth
            // 
            this.nudWidth.Location = new System.Drawing.Point(38, 109);
            this.nudWidth.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.nudWidth.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudWidth.Name = "nudWidth";
            this.nudWidth.Size = new System.Drawing.Size(74, 21);
            this.nudWidth.TabIndex = 6;
            this.nudWidth.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudWidth.Enter += new System.EventHandler(this.nud_Enter);
            // 
            // nudY
            // 
            this.nudY.Location = new System.Drawing.Point(38, 54);
            this.nudY.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.nudY.Minimum = new decimal(new int[] {
            9999,
            0,
            0,
            -2147483648});
            this.nudY.Name = "nudY";
            this.nudY.Size = new System.Drawing.Size(74, 21);
            this.nudY.TabIndex = 3;
            this.nudY.Enter += new System.EventHandler(this.nud_Enter);
            // 
            // nudX
            // 
            this.nudX.Location = new System.Drawing.Point(38, 27);
            this.nudX.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.nudX.Minimum = new decimal(new int[] {
            9999,
            0,
            0,
            -2147483648});
            this.nudX.Name = "nudX";
            this.nudX.Size = new System.Drawing.Size(74, 21);
            this.nudX.TabIndex = 2;
            this.nudX.Enter += new System.EventHandler(this.nud_Enter);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(0, 167);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(41, 12);
            this.label8.TabIndex = 7;
            this.label8.Text = "时间：";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(19, 56);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(23, 12);
            this.label4.TabIndex = 2;
            this.label4.Text = "Y：";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(19, 29);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(23, 12);
            this.label3.TabIndex = 1;
            this.label3.Text = "X：";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(13, 111);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(29, 12);
            this.label7.TabIndex = 6;
            this.label7.Text = "宽：";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.rdoWHVar);
            this.panel1.Controls.Add(this.rdoWH);
            this.panel1.Location = new System.Drawing.Point(6, 75);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(235, 33);
            this.panel1.TabIndex = 20;
            // 
            // rdoWHVar
            // 
            this.rdoWHVar.AutoSize = true;
            this.rdoWHVar.Location = new System.Drawing.Point(130, 12);
            this.rdoWHVar.Name = "rdoWHVar";
            this.rdoWHVar.Size = new System.Drawing.Size(71, 16);
            this.rdoWHVar.TabIndex = 1;
            this.rdoWHVar.Text = "数值指定";
            this.rdoWHVar.UseVisualStyleBackColor = true;
            // 
            // rdoWH
            // 
            this.rdoWH.AutoSize = true;
            this.rdoWH.Checked = true;
            this.rdoWH.Location = new System.Drawing.Point(9, 12);
            this.rdoWH.Name = "rdoWH";
            this.rdoWH.Size = new System.Drawing.Size(71, 16);
            this.rdoWH.TabIndex = 0;
            this.rdoWH.TabStop = true;
            this.rdoWH.Text = "直接指定";
            this.rdoWH.UseVisualStyleBackColor = true;
            this.rdoWH.CheckedChanged += new System.EventHandler(this.rdoZoom_CheckedChanged);
            // 
            // OperateVideo
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(398, 527);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OperateVideo";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "操作视频";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panelGetTime.ResumeLayout(false);
            this.panelGetTime.PerformLayout();
            this.panelGoto.ResumeLayout(false);
            this.panelGoto.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudStartms)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudStartSecond)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudStartMinute)).EndInit();
            this.panelMove.ResumeLayout(false);
            this.panelMove.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudH)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMoveTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudX)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton rdoMove;
        private System.Windows.Forms.RadioButton rdoGoto;
        private System.Windows.Forms.RadioButton rdoPause;
        private System.Windows.Forms.RadioButton rdoGetTime;
        private System.Windows.Forms.Panel panelMove;
        private System.Windows.Forms.RadioButton rdoContinue;
        private System.Windows.Forms.Panel panelGoto;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.NumericUpDown nudStartSecond;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.NumericUpDown nudStartMinute;
        private System.Windows.Forms.Panel panelGetTime;
        private System.Windows.Forms.RadioButton rdoSec;
        private System.Windows.Forms.RadioButton rdoMin;
        private System.Windows.Forms.Label label1;
        private Control.SystemData.TextButton txtVar;
        private System.Windows.Forms.RadioButton rdoClose;
        private System.Windows.Forms.RadioButton rdoShow;
        private System.Windows.Forms.RadioButton rdoHide;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown nudY;
        private System.Windows.Forms.NumericUpDown nudX;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown nudMoveTime;
        private System.Windows.Forms.NumericUpDown nudWidth;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.RadioButton rdoXYVar;
        private System.Windows.Forms.RadioButton rdoXY;
        private Control.SystemData.TextButton txtBtnY;
        private Control.SystemData.TextButton txtBtnX;
        private Control.SystemData.TextButton txtBtnW;
        private System.Windows.Forms.RadioButton rdoWHVar;
        private System.Windows.Forms.RadioButton rdoWH;
        private System.Windows.Forms.Panel panel1;
        private Control.SystemData.TextButton txtBtnH;
        private System.Windows.Forms.NumericUpDown nudH;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.NumericUpDown nudStartms;
        private System.Windows.Forms.Label label12;
    }
}
