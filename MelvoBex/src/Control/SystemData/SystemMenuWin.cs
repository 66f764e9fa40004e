/*
 * A WinForms control for editing the system menu's settings: its background picture, optional
 * buttons, volume bar pictures, and the position of the item selected on a preview canvas. The
 * constructor snapshots the shared SystemWin.systemData.SystemMenu, and update() then builds a
 * SystemMenuWin_F bound to this control and that same data. Almost every event handler forwards to
 * that helper, so update() must run before the user interacts with the control. After a change,
 * the canvas is repainted through DrawAll.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MelvoBex.Root;
using MelvoBex.Dialog._2;

namespace MelvoBex.Control.SystemData
{
    public class SystemMenuWin : UserControl
    {
        /// <summary>
        /// Set only by update(); stays null until then. Paint checks for null, but the other
        /// handlers dereference it directly.
        /// </summary>
        SystemMenuWin_F function;
        /// <summary>
        /// A deep copy, so later edits to the shared SystemMenu do not change this snapshot.
        /// </summary>
        public DataStructure.SystemMenu beforeSystemMenudata;
        private GroupBox groupBox1;
        private Label label1;
        private Label label3;
        private Label label2;
        private GroupBox groupBox2;
        private GroupBox groupBox3;
        private GroupBox groupBox4;
        private Label label5;
        private Label label4;
        private GroupBox groupBox5;
        private System.Windows.Forms.Button btnPreview;
        public TextButton txtBtnBackPic;
        public TextButton txtBtnBarMove;
        public TextButton txtBtnBarBack;
        public CheckBox chbMusic;
        public CheckBox chbVoice;
        public CheckBox chbSE;
        public NumericUpDown nudY;
        public NumericUpDown nudX;
        public PictureBox pictureBox1;
        public CheckBox chbWinShow;
        public TextButton txtBtnWinShow;
        public TextButton txtBtnFull;
        public CheckBox chbAutoOn;
        public TextButton txtBtnAutoOn;
        public CheckBox chbReturnT;
        public TextButton txtBtnClose;
        public CheckBox chbClose;
        public TextButton txtBtnReturnT;
        public CheckBox chbAutoOff;
        public TextButton txtBtnAutoOff;
        public CheckBox chbFull;
        private System.Windows.Forms.Button btnReset;
        private IContainer components = null;

        public SystemMenuWin()
        {
            InitializeComponent();

            // Without loaded system data the snapshot stays null, and construction still succeeds.
            if ((SystemWin.systemData == null)) return;
            this.beforeSystemMenudata = (DataStructure.SystemMenu)MelvoBex.Root.ProjectClass.DeepCopy(MelvoBex.Dialog._2.SystemWin.systemData.SystemMenu);
        }

        public void update()
        {
            // Each call replaces the helper with a fresh one bound to the current SystemMenu. The
            // Refresh that follows raises Paint, which calls DrawAll on the new helper.
            this.function = new SystemMenuWin_F(this, MelvoBex.Dialog._2.SystemWin.systemData.SystemMenu);
            function.init();
            this.pictureBox1.Refresh();
        }

        private void pictureBox1_Paint(object sender, PaintEventArgs e)
        {
            if ((MelvoBex.Dialog._2.SystemWin.systemData == null)) return;
            // Before the first update() there is nothing to draw, so only the background image
            // shows.
            if (this.function != null) this.function.DrawAll(e.Graphics);
           
        }

        private void txtBtnBackPic_TextSetOver(object sender, EventArgs e)
        {
            this.function.setBackPic(this.txtBtnBackPic.returns[0]);
        }

        private void chb_CheckedChanged(object sender, EventArgs e)
        {
            // Shared by the button checkboxes. chbClose is disabled and has no handler, so it
            // never reaches this method.
            this.function.isEnableBtn((CheckBox)sender);
        }

        private void txtBtn_TextSetOver(object sender, EventArgs e)
        {
            this.function.setButton((TextButton)sender);

        }

        private void txtBtnBarBack_TextSetOver(object sender, EventArgs e)
        {
            this.function.setBarNonePic(this.txtBtnBarBack.returns[0]);
        }

        private void txtBtnBarMove_TextSetOver(object sender, EventArgs e)
        {
            this.function.setBarMovePic(this.txtBtnBarMove.returns[0]);
        }

        private void chbBar_CheckedChanged(object sender, EventArgs e)
        {
            // The three bar checkboxes carry Tag "0" (music), "1" (SE) and "2" (voice), and this
            // handler passes the sender through unchanged.
            this.function.barChbChange((CheckBox)sender);
        }

        private void nudXY_ValueChanged(object sender, EventArgs e)
        {
            // Both values are sent on every change, so editing X also resends the current Y. The
            // designer limits each to −2000..2000, so the int cast cannot overflow.
            this.function.changeXY((int)this.nudX.Value, (int)this.nudY.Value);

            this.pictureBox1.Refresh();
        }

        private void btnPreview_Click(object sender, EventArgs e)
        {
            this.function.preview();
        }

        private void pictureBox1_MouseDown(object sender, MouseEventArgs e)
        {
            this.function.mouseDown((PictureBox)sender, e);
            // A press can change the selection, so the canvas is repainted at once. MouseMove does
            // not repaint here.
            this.pictureBox1.Refresh();
        }

        private void pictureBox1_MouseMove(object sender, MouseEventArgs e)
        {
            this.function.mouseMove((PictureBox)sender, e);
        }

        private void pictureBox1_MouseUp(object sender, MouseEventArgs e)
        {
            this.function.mouseUp(this.pictureBox1);
        }

        private void nudX_Enter(object sender, EventArgs e)
        {
            // Wired to the Enter event of both nudX and nudY.
            WindowClass.numericUpDown_Enter(sender, e);
        }

        private void btnReset_Click(object sender, EventArgs e)
        {
            this.function.reNew();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The Minimum decimals set the sign bit, which makes them −2000.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new GroupBox();
            this.txtBtnBackPic = new TextButton();
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.groupBox2 = new GroupBox();
            this.txtBtnClose = new TextButton();
            this.chbClose = new CheckBox();
            this.txtBtnReturnT = new TextButton();
            this.chbAutoOff = new CheckBox();
            this.txtBtnAutoOff = new TextButton();
            this.chbFull = new CheckBox();
            this.txtBtnAutoOn = new TextButton();
            this.chbReturnT = new CheckBox();
            this.txtBtnFull = new TextButton();
            this.chbAutoOn = new CheckBox();
            this.txtBtnWinShow = new TextButton();
            this.chbWinShow = new CheckBox();
            this.groupBox3 = new GroupBox();
            this.chbVoice = new CheckBox();
            this.chbSE = new CheckBox();
            this.chbMusic = new CheckBox();
            this.txtBtnBarMove = new TextButton();
            this.txtBtnBarBack = new TextButton();
            this.groupBox4 = new GroupBox();
            this.nudY = new NumericUpDown();
            this.nudX = new NumericUpDown();
            this.label5 = new Label();
            this.label4 = new Label();
            this.groupBox5 = new GroupBox();
            this.btnPreview = new System.Windows.Forms.Button();
            this.pictureBox1 = new PictureBox();
            this.btnReset = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            ((ISupportInitialize)(this.nudY)).BeginInit();
            ((ISupportInitialize)(this.nudX)).BeginInit();
            this.groupBox5.SuspendLayout();
            ((ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.txtBtnBackPic);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(194, 70);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "背景图";
            // 
            // txtBtnBackPic
            // 
            this.txtBtnBackPic.fileIn = "UI";
            this.txtBtnBackPic.Location = new Point(8, 39);
            this.txtBtnBackPic.Name = "txtBtnBackPic";
            this.txtBtnBackPic.openType = 1;
            this.txtBtnBackPic.Size = new Size(152, 22);
            this.txtBtnBackPic.TabIndex = 3;
            this.txtBtnBackPic.TextSetOver += new TextButton.TextSetOverEvent(this.txtBtnBackPic_TextSetOver);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(6, 24);
            this.label1.Name = "label1";
            this.label1.Size = new Size(113, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "系统菜单背景图片：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(6, 28);
            this.label2.Name = "label2";
            this.label2.Size = new Size(53, 12);
            this.label2.TabIndex = 1;
            this.label2.Text = "背景图片";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(6, 55);
            this.label3.Name = "label3";
            this.label3.Size = new Size(53, 12);
            this.label3.TabIndex = 2;
            this.label3.Text = "拖动图片";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.txtBtnClose);
            this.groupBox2.Controls.Add(this.chbClose);
            this.groupBox2.Controls.Add(this.txtBtnReturnT);
            this.groupBox2.Controls.Add(this.chbAutoOff);
            this.groupBox2.Controls.Add(this.txtBtnAutoOff);
            this.groupBox2.Controls.Add(this.chbFull);
            this.groupBox2.Controls.Add(this.txtBtnAutoOn);
            this.groupBox2.Controls.Add(this.chbReturnT);
            this.groupBox2.Controls.Add(this.txtBtnFull);
            this.groupBox2.Controls.Add(this.chbAutoOn);
            this.groupBox2.Controls.Add(this.txtBtnWinShow);
            this.groupBox2.Controls.Add(this.chbWinShow);
            this.groupBox2.Location = new Point(3, 79);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(194, 195);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "按钮";
            // 
            // txtBtnClose
            // 
            this.txtBtnClose.fileIn = null;
            this.txtBtnClose.Location = new Point(84, 163);
            this.txtBtnClose.Name = "txtBtnClose";
            this.txtBtnClose.openType = 4;
            this.txtBtnClose.Size = new Size(104, 22);
            this.txtBtnClose.TabIndex = 11;
            this.txtBtnClose.TextSetOver += new TextButton.TextSetOverEvent(this.txtBtn_TextSetOver);
            // 
            // chbClose
            // 
            this.chbClose.AutoSize = true;
            this.chbClose.Checked = true;
            this.chbClose.CheckState = CheckState.Checked;
            this.chbClose.Enabled = false;
            this.chbClose.Location = new Point(6, 167);
            this.chbClose.Name = "chbClose";
            this.chbClose.Size = new Size(72, 16);
            this.chbClose.TabIndex = 10;
            this.chbClose.Text = "关闭按钮";
            this.chbClose.UseVisualStyleBackColor = true;
            // 
            // txtBtnReturnT
            // 
            this.txtBtnReturnT.fileIn = null;
            this.txtBtnReturnT.Location = new Point(84, 136);
            this.txtBtnReturnT.Name = "txtBtnReturnT";
            this.txtBtnReturnT.openType = 4;
            this.txtBtnReturnT.Size = new Size(104, 22);
            this.txtBtnReturnT.TabIndex = 9;
            this.txtBtnReturnT.TextSetOver += new TextButton.TextSetOverEvent(this.txtBtn_TextSetOver);
            // 
            // chbAutoOff
            // 
            this.chbAutoOff.AutoSize = true;
            this.chbAutoOff.Checked = true;
            this.chbAutoOff.CheckState = CheckState.Checked;
            this.chbAutoOff.Location = new Point(6, 113);
            this.chbAutoOff.Name = "chbAutoOff";
            this.chbAutoOff.Size = new Size(72, 16);
            this.chbAutoOff.TabIndex = 6;
            this.chbAutoOff.Text = "自动  关";
            this.chbAutoOff.UseVisualStyleBackColor = true;
            this.chbAutoOff.CheckedChanged += new EventHandler(this.chb_CheckedChanged);
            // 
            // txtBtnAutoOff
            // 
            this.txtBtnAutoOff.fileIn = null;
            this.txtBtnAutoOff.Location = new Point(84, 109);
            this.txtBtnAutoOff.Name = "txtBtnAutoOff";
            this.txtBtnAutoOff.openType = 4;
            this.txtBtnAutoOff.Size = new Size(104, 22);
            this.txtBtnAutoOff.TabIndex = 7;
            this.txtBtnAutoOff.TextSetOver += new TextButton.TextSetOverEvent(this.txtBtn_TextSetOver);
            // 
            // chbFull
            // 
            this.chbFull.AutoSize = true;
            this.chbFull.Checked = true;
            this.chbFull.CheckState = CheckState.Checked;
            this.chbFull.Location = new Point(6, 59);
            this.chbFull.Name = "chbFull";
            this.chbFull.Size = new Size(72, 16);
            this.chbFull.TabIndex = 2;
            this.chbFull.Text = "全屏显示";
            this.chbFull.UseVisualStyleBackColor = true;
            this.chbFull.CheckedChanged += new EventHandler(this.chb_CheckedChanged);
            // 
            // txtBtnAutoOn
            // 
            this.txtBtnAutoOn.fileIn = null;
            this.txtBtnAutoOn.Location = new Point(84, 82);
            this.txtBtnAutoOn.Name = "txtBtnAutoOn";
            this.txtBtnAutoOn.openType = 4;
            this.txtBtnAutoOn.Size = new Size(104, 22);
            this.txtBtnAutoOn.TabIndex = 5;
            this.txtBtnAutoOn.TextSetOver += new TextButton.TextSetOverEvent(this.txtBtn_TextSetOver);
            // 
            // chbReturnT
            // 
            this.chbReturnT.AutoSize = true;
            this.chbReturnT.Checked = true;
            this.chbReturnT.CheckState = CheckState.Checked;
            this.chbReturnT.Location = new Point(6, 140);
            this.chbReturnT.Name = "chbReturnT";
            this.chbReturnT.Size = new Size(72, 16);
            this.chbReturnT.TabIndex = 8;
            this.chbReturnT.Text = "返回标题";
            this.chbReturnT.UseVisualStyleBackColor = true;
            this.chbReturnT.CheckedChanged += new EventHandler(this.chb_CheckedChanged);
            // 
            // txtBtnFull
            // 
            this.txtBtnFull.fileIn = null;
            this.txtBtnFull.Location = new Point(84, 55);
            this.txtBtnFull.Name = "txtBtnFull";
            this.txtBtnFull.openType = 4;
            this.txtBtnFull.Size = new Size(104, 22);
            this.txtBtnFull.TabIndex = 3;
            this.txtBtnFull.TextSetOver += new TextButton.TextSetOverEvent(this.txtBtn_TextSetOver);
            // 
            // chbAutoOn
            // 
            this.chbAutoOn.AutoSize = true;
            this.chbAutoOn.Checked = true;
            this.chbAutoOn.CheckState = CheckState.Checked;
            this.chbAutoOn.Location = new Point(6, 86);
            this.chbAutoOn.Name = "chbAutoOn";
            this.chbAutoOn.Size = new Size(72, 16);
            this.chbAutoOn.TabIndex = 2;
            this.chbAutoOn.Text = "自动  开";
            this.chbAutoOn.UseVisualStyleBackColor = true;
            this.chbAutoOn.CheckedChanged += new EventHandler(this.chb_CheckedChanged);
            // 
            // txtBtnWinShow
            // 
            this.txtBtnWinShow.fileIn = null;
            this.txtBtnWinShow.Location = new Point(84, 28);
            this.txtBtnWinShow.Name = "txtBtnWinShow";
            this.txtBtnWinShow.openType = 4;
            this.txtBtnWinShow.Size = new Size(104, 22);
            this.txtBtnWinShow.TabIndex = 1;
            this.txtBtnWinShow.TextSetOver += new TextButton.TextSetOverEvent(this.txtBtn_TextSetOver);
            // 
            // chbWinShow
            // 
            this.chbWinShow.AutoSize = true;
            this.chbWinShow.Checked = true;
            this.chbWinShow.CheckState = CheckState.Checked;
            this.chbWinShow.Location = new Point(6, 32);
            this.chbWinShow.Name = "chbWinShow";
            this.chbWinShow.Size = new Size(72, 16);
            this.chbWinShow.TabIndex = 0;
            this.chbWinShow.Text = "窗口显示";
            this.chbWinShow.UseVisualStyleBackColor = true;
            this.chbWinShow.CheckedChanged += new EventHandler(this.chb_CheckedChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.chbVoice);
            this.groupBox3.Controls.Add(this.chbSE);
            this.groupBox3.Controls.Add(this.chbMusic);
            this.groupBox3.Controls.Add(this.label2);
            this.groupBox3.Controls.Add(this.txtBtnBarMove);
            this.groupBox3.Controls.Add(this.label3);
            this.groupBox3.Controls.Add(this.txtBtnBarBack);
            this.groupBox3.Location = new Point(3, 280);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new Size(194, 153);
            this.groupBox3.TabIndex = 2;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "滚动条";
            // 
            // chbVoice
            // 
            this.chbVoice.AutoSize = true;
            this.chbVoice.Checked = true;
            this.chbVoice.CheckState = CheckState.Checked;
            this.chbVoice.Location = new Point(6, 122);
            this.chbVoice.Name = "chbVoice";
            this.chbVoice.Size = new Size(84, 16);
            this.chbVoice.TabIndex = 8;
            this.chbVoice.Tag = "2";
            this.chbVoice.Text = "语音滚动条";
            this.chbVoice.UseVisualStyleBackColor = true;
            this.chbVoice.CheckedChanged += new EventHandler(this.chbBar_CheckedChanged);
            // 
            // chbSE
            // 
            this.chbSE.AutoSize = true;
            this.chbSE.Checked = true;
            this.chbSE.CheckState = CheckState.Checked;
            this.chbSE.Location = new Point(102, 100);
            this.chbSE.Name = "chbSE";
            this.chbSE.Size = new Size(84, 16);
            this.chbSE.TabIndex = 7;
            this.chbSE.Tag = "1";
            this.chbSE.Text = "音效滚动条";
            this.chbSE.UseVisualStyleBackColor = true;
            this.chbSE.CheckedChanged += new EventHandler(this.chbBar_CheckedChanged);
            // 
            // chbMusic
            // 
            this.chbMusic.AutoSize = true;
            this.chbMusic.Checked = true;
            this.chbMusic.CheckState = CheckState.Checked;
            this.chbMusic.Location = new Point(6, 100);
            this.chbMusic.Name = "chbMusic";
            this.chbMusic.Size = new Size(84, 16);
            this.chbMusic.TabIndex = 6;
            this.chbMusic.Tag = "0";
            this.chbMusic.Text = "音乐滚动条";
            this.chbMusic.UseVisualStyleBackColor = true;
            this.chbMusic.CheckedChanged += new EventHandler(this.chbBar_CheckedChanged);
            // 
            // txtBtnBarMove
            // 
            this.txtBtnBarMove.fileIn = "UI";
            this.txtBtnBarMove.Location = new Point(84, 51);
            this.txtBtnBarMove.Name = "txtBtnBarMove";
            this.txtBtnBarMove.openType = 1;
            this.txtBtnBarMove.Size = new Size(104, 22);
            this.txtBtnBarMove.TabIndex = 5;
            this.txtBtnBarMove.TextSetOver += new TextButton.TextSetOverEvent(this.txtBtnBarMove_TextSetOver);
            // 
            // txtBtnBarBack
            // 
            this.txtBtnBarBack.fileIn = "UI";
            this.txtBtnBarBack.Location = new Point(84, 24);
            this.txtBtnBarBack.Name = "txtBtnBarBack";
            this.txtBtnBarBack.openType = 1;
            this.txtBtnBarBack.Size = new Size(104, 22);
            this.txtBtnBarBack.TabIndex = 4;
            this.txtBtnBarBack.TextSetOver += new TextButton.TextSetOverEvent(this.txtBtnBarBack_TextSetOver);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.nudY);
            this.groupBox4.Controls.Add(this.nudX);
            this.groupBox4.Controls.Add(this.label5);
            this.groupBox4.Controls.Add(this.label4);
            this.groupBox4.Location = new Point(200, 362);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new Size(194, 71);
            this.groupBox4.TabIndex = 3;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "所选内容坐标";
            // 
            // nudY
            // 
            this.nudY.Location = new Point(84, 42);
            this.nudY.Maximum = new decimal(new int[] { 2000, 0, 0, 0 });
            this.nudY.Minimum = new decimal(new int[] { 2000, 0, 0, -2147483648 });
            this.nudY.Name = "nudY";
            this.nudY.Size = new Size(104, 21);
            this.nudY.TabIndex = 3;
            this.nudY.TextAlign = HorizontalAlignment.Right;
            this.nudY.ValueChanged += new EventHandler(this.nudXY_ValueChanged);
            this.nudY.Enter += new EventHandler(this.nudX_Enter);
            // 
            // nudX
            // 
            this.nudX.Location = new Point(84, 15);
            this.nudX.Maximum = new decimal(new int[] { 2000, 0, 0, 0 });
            this.nudX.Minimum = new decimal(new int[] { 2000, 0, 0, -2147483648 });
            this.nudX.Name = "nudX";
            this.nudX.Size = new Size(104, 21);
            this.nudX.TabIndex = 2;
            this.nudX.TextAlign = HorizontalAlignment.Right;
            this.nudX.ValueChanged += new EventHandler(this.nudXY_ValueChanged);
            this.nudX.Enter += new EventHandler(this.nudX_Enter);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new Point(6, 46);
            this.label5.Name = "label5";
            this.label5.Size = new Size(47, 12);
            this.label5.TabIndex = 1;
            this.label5.Text = "Y坐标：";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(6, 19);
            this.label4.Name = "label4";
            this.label4.Size = new Size(47, 12);
            this.label4.TabIndex = 0;
            this.label4.Text = "X坐标：";
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.btnReset);
            this.groupBox5.Controls.Add(this.btnPreview);
            this.groupBox5.Controls.Add(this.pictureBox1);
            this.groupBox5.Location = new Point(200, 3);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new Size(536, 353);
            this.groupBox5.TabIndex = 4;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "系统菜单";
            // 
            // btnPreview
            // 
            this.btnPreview.Location = new Point(436, 322);
            this.btnPreview.Name = "btnPreview";
            this.btnPreview.Size = new Size(94, 23);
            this.btnPreview.TabIndex = 1;
            this.btnPreview.Text = "预览";
            this.btnPreview.UseVisualStyleBackColor = true;
            this.btnPreview.Click += new EventHandler(this.btnPreview_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackgroundImage = global::MelvoBex.Properties.Resources.back_open;
            this.pictureBox1.BorderStyle = BorderStyle.FixedSingle;
            this.pictureBox1.Location = new Point(4, 20);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(528, 297);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Paint += new PaintEventHandler(this.pictureBox1_Paint);
            this.pictureBox1.MouseDown += new MouseEventHandler(this.pictureBox1_MouseDown);
            this.pictureBox1.MouseMove += new MouseEventHandler(this.pictureBox1_MouseMove);
            this.pictureBox1.MouseUp += new MouseEventHandler(this.pictureBox1_MouseUp);
            // 
            // btnReset
            // 
            this.btnReset.Location = new Point(336, 322);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new Size(94, 23);
            this.btnReset.TabIndex = 2;
            this.btnReset.Text = "复位";
            this.btnReset.UseVisualStyleBackColor = true;
            this.btnReset.Click += new EventHandler(this.btnReset_Click);
            // 
            // SystemMenuWin
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Name = "SystemMenuWin";
            this.Size = new Size(742, 436);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            ((ISupportInitialize)(this.nudY)).EndInit();
            ((ISupportInitialize)(this.nudX)).EndInit();
            this.groupBox5.ResumeLayout(false);
            ((ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
