/*
 * Hosts the editor for a game menu: a background picture, six menu buttons that can each be
 * switched on, their layout, and a preview in picBox. Each event handler forwards to a GameMenu_F
 * that update() builds from this control and SystemWin.systemData.GameMenu. Changes to the span or
 * row layout turn off GameMenu_F's own logging with canSetLog while the buttons move, then write
 * one log entry unless isInit is set. If systemData is null when the control is built, function
 * stays null until update() is called.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DataStructure;
using MelvoBex.Root;
using MelvoBex.Dialog._2;

namespace MelvoBex.Control.SystemData
{
    public class GameMenu : UserControl
    {
        /// <summary>
        /// Null until update() runs. Each later update() call replaces it with a new instance.
        /// </summary>
        public GameMenu_F function;

        private GroupBox groupBox1;
        public TextButton txtBtnBackPic;
        private Label label1;
        private GroupBox groupBox6;
        public TextButton textButton8;
        public TextButton textButton7;
        public TextButton textButton6;
        public TextButton textButton5;
        public TextButton textButton4;
        public CheckBox checkBox6;
        public CheckBox checkBox2;
        public CheckBox checkBox4;
        public CheckBox checkBox3;
        public CheckBox checkBox5;
        public TextButton textButton9;
        public CheckBox checkBox7;
        private GroupBox groupBox3;
        public PictureBox picBox;
        private System.Windows.Forms.Button btnPreview;
        private System.Windows.Forms.Button btnRenew;
        public CheckBox chbFree;
        public GroupBox gbSingleXY;
        public NumericUpDown singleY;
        private Label label8;
        public NumericUpDown singleX;
        private Label label7;
        public NumericUpDown span;
        private Label label6;
        public NumericUpDown startY;
        private Label label5;
        public NumericUpDown startX;
        private Label label4;
        public CheckBox chbRow;
        public GroupBox gbAll;
        private IContainer components = null;

        public GameMenu()
        {
            InitializeComponent();

            // With no system data there is nothing to bind to, so update() is skipped and function
            // is left null.
            if (SystemWin.systemData == null)
                return;

            update();
        }

        /// <summary>
        /// This must run before any other handler fires, because they all use function without a
        /// null check. Each call builds a fresh GameMenu_F bound to the current systemData.
        /// </summary>
        public void update()
        {
            function = new GameMenu_F(this, SystemWin.systemData.GameMenu);
            function.init();
        }

        private void txtBtnBackPic_TextSetOver(object sender, EventArgs e)
        {
            function.setBackPic(txtBtnBackPic.TextEX);
        }

        private void picBox_Paint(object sender, PaintEventArgs e)
        {
            // Paint can fire before any data exists. The check guards on systemData, not on
            // function, so the picture box then shows only its resource background image.
            if (SystemWin.systemData == null)
                return;

            function.DrawAll(e.Graphics);
        }

        private void startXY_ValueChanged(object sender, EventArgs e)
        {
            // startX and startY share this handler. A change to either one repositions every
            // button from the new start point.
            function.updateAllXY();
        }

        private void span_ValueChanged(object sender, EventArgs e)
        {
            // Logging is off during the reposition so that one span change is not also logged once
            // per moved button. It must be switched back on afterwards, or later edits go
            // unlogged.
            function.canSetLog = false;

            function.updateAllXY();

            function.canSetLog = true;

            // A single entry is written for the user's edit. It is skipped while isInit is set, so
            // loading values into the panel does not add log entries.
            if (!function.isInit)
                LogClass.AddLog(LogClass.操作类型.鼠标单击, "按钮间距", function.logName + "-改变按钮间距");
        }

        /// <summary>
        /// All six button checkboxes share this handler. Each one's Tag ("0" to "5") matches the
        /// Tag of the TextButton for the same menu slot.
        /// </summary>
        private void checkBox2_CheckedChanged(object sender, EventArgs e)
        {
            // The sender is passed as well as its state, so GameMenu_F can read the slot from the
            // checkbox's Tag.
            function.IsUseButton((CheckBox)sender, ((CheckBox)sender).Checked);

            SystemWin.setApp(true);
        }

        /// <summary>
        /// Shared by textButton4 to textButton9. The sender's Tag identifies the slot.
        /// </summary>
        private void textButton_TextSetOver(object sender, EventArgs e)
        {
            function.setButton((TextButton)sender);
        }

        private void chbRow_CheckedChanged(object sender, EventArgs e)
        {
            // Same off-then-on pattern as span_ValueChanged, so that one layout change yields one
            // log line.
            function.canSetLog = false;
            function.updateAllXY();
            function.canSetLog = true;

            if (!function.isInit)
                LogClass.AddLog(LogClass.操作类型.鼠标单击, chbRow.Text, function.logName + "-横向排布：" + (chbRow.Checked ? "是" : "否"));
        }

        private void chbFree_CheckedChanged(object sender, EventArgs e)
        {
            // Switches between placing the buttons from the shared start point and placing each
            // button at its own coordinates.
            function.setXYStyle();
        }

        private void singleXY_ValueChanged(object sender, EventArgs e)
        {
            // Both spinners call this with the pair. The casts are exact because the range is
            // whole numbers from -2000 to 2000.
            function.setSingleXY((int)singleX.Value, (int)singleY.Value);
        }

        private void btnRenew_Click(object sender, EventArgs e)
        {
            function.reNew();
        }

        private void btnPreview_Click(object sender, EventArgs e)
        {
            function.preview();
        }

        private void picBox_MouseDown(object sender, MouseEventArgs e)
        {
            // picBox is passed so the mouse code can work in the picture box's own client
            // coordinates. mouseUp gets only the box and not the event args.
            function.mouseDown(picBox, e);
        }

        private void picBox_MouseMove(object sender, MouseEventArgs e)
        {
            function.mouseMove(picBox, e);
        }

        private void picBox_MouseUp(object sender, MouseEventArgs e)
        {
            function.mouseUp(picBox);
        }

        private void singleX_Enter(object sender, EventArgs e)
        {
            // All five spinners share this Enter handler: span, startX, startY, singleX and
            // singleY.
            WindowClass.numericUpDown_Enter(sender, e);
        }

        protected override void Dispose(bool disposing)
        {
            // components is never assigned in InitializeComponent, so this block is skipped.
            // base.Dispose still disposes the child controls.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each initial value, such as Checked = true or a span of 30, is set before its handler is
        /// attached, so no handler runs while function is still null. The minimum arrays set the
        /// decimal sign bit, which makes the minimum -2000.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new GroupBox();
            this.txtBtnBackPic = new TextButton();
            this.label1 = new Label();
            this.groupBox6 = new GroupBox();
            this.textButton9 = new TextButton();
            this.checkBox7 = new CheckBox();
            this.textButton8 = new TextButton();
            this.textButton7 = new TextButton();
            this.textButton6 = new TextButton();
            this.textButton5 = new TextButton();
            this.textButton4 = new TextButton();
            this.checkBox6 = new CheckBox();
            this.checkBox2 = new CheckBox();
            this.checkBox4 = new CheckBox();
            this.checkBox3 = new CheckBox();
            this.checkBox5 = new CheckBox();
            this.groupBox3 = new GroupBox();
            this.btnPreview = new System.Windows.Forms.Button();
            this.picBox = new PictureBox();
            this.gbAll = new GroupBox();
            this.span = new NumericUpDown();
            this.label6 = new Label();
            this.startX = new NumericUpDown();
            this.startY = new NumericUpDown();
            this.label5 = new Label();
            this.label4 = new Label();
            this.btnRenew = new System.Windows.Forms.Button();
            this.chbFree = new CheckBox();
            this.gbSingleXY = new GroupBox();
            this.singleY = new NumericUpDown();
            this.label8 = new Label();
            this.singleX = new NumericUpDown();
            this.label7 = new Label();
            this.chbRow = new CheckBox();
            this.groupBox1.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((ISupportInitialize)(this.picBox)).BeginInit();
            this.gbAll.SuspendLayout();
            ((ISupportInitialize)(this.span)).BeginInit();
            ((ISupportInitialize)(this.startX)).BeginInit();
            ((ISupportInitialize)(this.startY)).BeginInit();
            this.gbSingleXY.SuspendLayout();
            ((ISupportInitialize)(this.singleY)).BeginInit();
            ((ISupportInitialize)(this.singleX)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.txtBtnBackPic);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(177, 70);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "图像";
            // 
            // txtBtnBackPic
            // 
            this.txtBtnBackPic.fileIn = "UI";
            this.txtBtnBackPic.Location = new Point(8, 39);
            this.txtBtnBackPic.Name = "txtBtnBackPic";
            this.txtBtnBackPic.openType = 1;
            this.txtBtnBackPic.Size = new Size(156, 22);
            this.txtBtnBackPic.TabIndex = 0;
            this.txtBtnBackPic.TextSetOver += new TextButton.TextSetOverEvent(this.txtBtnBackPic_TextSetOver);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(6, 24);
            this.label1.Name = "label1";
            this.label1.Size = new Size(113, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "工程菜单背景图片：";
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.textButton9);
            this.groupBox6.Controls.Add(this.checkBox7);
            this.groupBox6.Controls.Add(this.textButton8);
            this.groupBox6.Controls.Add(this.textButton7);
            this.groupBox6.Controls.Add(this.textButton6);
            this.groupBox6.Controls.Add(this.textButton5);
            this.groupBox6.Controls.Add(this.textButton4);
            this.groupBox6.Controls.Add(this.checkBox6);
            this.groupBox6.Controls.Add(this.checkBox2);
            this.groupBox6.Controls.Add(this.checkBox4);
            this.groupBox6.Controls.Add(this.checkBox3);
            this.groupBox6.Controls.Add(this.checkBox5);
            this.groupBox6.Location = new Point(3, 79);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new Size(177, 221);
            this.groupBox6.TabIndex = 2;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "工程菜单按钮";
            // 
            // textButton9
            // 
            this.textButton9.fileIn = null;
            this.textButton9.Location = new Point(65, 177);
            this.textButton9.Margin = new Padding(4);
            this.textButton9.Name = "textButton9";
            this.textButton9.openType = 4;
            this.textButton9.Size = new Size(99, 22);
            this.textButton9.TabIndex = 11;
            this.textButton9.Tag = "5";
            this.textButton9.TextSetOver += new TextButton.TextSetOverEvent(this.textButton_TextSetOver);
            // 
            // checkBox7
            // 
            this.checkBox7.AutoSize = true;
            this.checkBox7.Checked = true;
            this.checkBox7.CheckState = CheckState.Checked;
            this.checkBox7.Location = new Point(10, 179);
            this.checkBox7.Name = "checkBox7";
            this.checkBox7.Size = new Size(48, 16);
            this.checkBox7.TabIndex = 10;
            this.checkBox7.Tag = "5";
            this.checkBox7.Text = "返回";
            this.checkBox7.UseVisualStyleBackColor = true;
            this.checkBox7.CheckedChanged += new EventHandler(this.checkBox2_CheckedChanged);
            // 
            // textButton8
            // 
            this.textButton8.fileIn = null;
            this.textButton8.Location = new Point(65, 146);
            this.textButton8.Margin = new Padding(4);
            this.textButton8.Name = "textButton8";
            this.textButton8.openType = 4;
            this.textButton8.Size = new Size(99, 22);
            this.textButton8.TabIndex = 9;
            this.textButton8.Tag = "4";
            this.textButton8.TextSetOver += new TextButton.TextSetOverEvent(this.textButton_TextSetOver);
            // 
            // textButton7
            // 
            this.textButton7.fileIn = null;
            this.textButton7.Location = new Point(65, 115);
            this.textButton7.Margin = new Padding(4);
            this.textButton7.Name = "textButton7";
            this.textButton7.openType = 4;
            this.textButton7.Size = new Size(99, 22);
            this.textButton7.TabIndex = 7;
            this.textButton7.Tag = "3";
            this.textButton7.TextSetOver += new TextButton.TextSetOverEvent(this.textButton_TextSetOver);
            // 
            // textButton6
            // 
            this.textButton6.fileIn = null;
            this.textButton6.Location = new Point(65, 84);
            this.textButton6.Margin = new Padding(4);
            this.textButton6.Name = "textButton6";
            this.textButton6.openType = 4;
            this.textButton6.Size = new Size(99, 22);
            this.textButton6.TabIndex = 5;
            this.textButton6.Tag = "2";
            this.textButton6.TextSetOver += new TextButton.TextSetOverEvent(this.textButton_TextSetOver);
            // 
            // textButton5
            // 
            this.textButton5.fileIn = null;
            this.textButton5.Location = new Point(65, 53);
            this.textButton5.Margin = new Padding(4);
            this.textButton5.Name = "textButton5";
            this.textButton5.openType = 4;
            this.textButton5.Size = new Size(99, 22);
            this.textButton5.TabIndex = 3;
            this.textButton5.Tag = "1";
            this.textButton5.TextSetOver += new TextButton.TextSetOverEvent(this.textButton_TextSetOver);
            // 
            // textButton4
            // 
            this.textButton4.fileIn = null;
            this.textButton4.Location = new Point(65, 22);
            this.textButton4.Margin = new Padding(4);
            this.textButton4.Name = "textButton4";
            this.textButton4.openType = 4;
            this.textButton4.Size = new Size(99, 22);
            this.textButton4.TabIndex = 1;
            this.textButton4.Tag = "0";
            this.textButton4.TextSetOver += new TextButton.TextSetOverEvent(this.textButton_TextSetOver);
            // 
            // checkBox6
            // 
            this.checkBox6.AutoSize = true;
            this.checkBox6.Checked = true;
            this.checkBox6.CheckState = CheckState.Checked;
            this.checkBox6.Location = new Point(10, 148);
            this.checkBox6.Name = "checkBox6";
            this.checkBox6.Size = new Size(48, 16);
            this.checkBox6.TabIndex = 8;
            this.checkBox6.Tag = "4";
            this.checkBox6.Text = "设置";
            this.checkBox6.UseVisualStyleBackColor = true;
            this.checkBox6.CheckedChanged += new EventHandler(this.checkBox2_CheckedChanged);
            // 
            // checkBox2
            // 
            this.checkBox2.AutoSize = true;
            this.checkBox2.Checked = true;
            this.checkBox2.CheckState = CheckState.Checked;
            this.checkBox2.Location = new Point(10, 24);
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Size = new Size(48, 16);
            this.checkBox2.TabIndex = 0;
            this.checkBox2.Tag = "0";
            this.checkBox2.Text = "存档";
            this.checkBox2.UseVisualStyleBackColor = true;
            this.checkBox2.CheckedChanged += new EventHandler(this.checkBox2_CheckedChanged);
            // 
            // checkBox4
            // 
            this.checkBox4.AutoSize = true;
            this.checkBox4.Checked = true;
            this.checkBox4.CheckState = CheckState.Checked;
            this.checkBox4.Location = new Point(10, 86);
            this.checkBox4.Name = "checkBox4";
            this.checkBox4.Size = new Size(48, 16);
            this.checkBox4.TabIndex = 4;
            this.checkBox4.Tag = "2";
            this.checkBox4.Text = "回放";
            this.checkBox4.UseVisualStyleBackColor = true;
            this.checkBox4.CheckedChanged += new EventHandler(this.checkBox2_CheckedChanged);
            // 
            // checkBox3
            // 
            this.checkBox3.AutoSize = true;
            this.checkBox3.Checked = true;
            this.checkBox3.CheckState = CheckState.Checked;
            this.checkBox3.Location = new Point(10, 55);
            this.checkBox3.Name = "checkBox3";
            this.checkBox3.Size = new Size(48, 16);
            this.checkBox3.TabIndex = 2;
            this.checkBox3.Tag = "1";
            this.checkBox3.Text = "读档";
            this.checkBox3.UseVisualStyleBackColor = true;
            this.checkBox3.CheckedChanged += new EventHandler(this.checkBox2_CheckedChanged);
            // 
            // checkBox5
            // 
            this.checkBox5.AutoSize = true;
            this.checkBox5.Checked = true;
            this.checkBox5.CheckState = CheckState.Checked;
            this.checkBox5.Location = new Point(10, 117);
            this.checkBox5.Name = "checkBox5";
            this.checkBox5.Size = new Size(48, 16);
            this.checkBox5.TabIndex = 6;
            this.checkBox5.Tag = "3";
            this.checkBox5.Text = "自动";
            this.checkBox5.UseVisualStyleBackColor = true;
            this.checkBox5.CheckedChanged += new EventHandler(this.checkBox2_CheckedChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.btnPreview);
            this.groupBox3.Controls.Add(this.picBox);
            this.groupBox3.Location = new Point(186, 3);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new Size(548, 350);
            this.groupBox3.TabIndex = 8;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "工程菜单";
            // 
            // btnPreview
            // 
            this.btnPreview.Location = new Point(446, 322);
            this.btnPreview.Name = "btnPreview";
            this.btnPreview.Size = new Size(96, 23);
            this.btnPreview.TabIndex = 6;
            this.btnPreview.Text = "预览";
            this.btnPreview.UseVisualStyleBackColor = true;
            this.btnPreview.Click += new EventHandler(this.btnPreview_Click);
            // 
            // picBox
            // 
            this.picBox.BackgroundImage = MelvoBex.Properties.Resources.back_open;
            this.picBox.BorderStyle = BorderStyle.FixedSingle;
            this.picBox.Cursor = Cursors.Default;
            this.picBox.Location = new Point(6, 16);
            this.picBox.Name = "picBox";
            this.picBox.Size = new Size(535, 301);
            this.picBox.TabIndex = 0;
            this.picBox.TabStop = false;
            this.picBox.Paint += new PaintEventHandler(this.picBox_Paint);
            this.picBox.MouseDown += new MouseEventHandler(this.picBox_MouseDown);
            this.picBox.MouseMove += new MouseEventHandler(this.picBox_MouseMove);
            this.picBox.MouseUp += new MouseEventHandler(this.picBox_MouseUp);
            // 
            // gbAll
            // 
            this.gbAll.Controls.Add(this.span);
            this.gbAll.Controls.Add(this.label6);
            this.gbAll.Controls.Add(this.startX);
            this.gbAll.Controls.Add(this.startY);
            this.gbAll.Controls.Add(this.label5);
            this.gbAll.Controls.Add(this.label4);
            this.gbAll.Location = new Point(186, 359);
            this.gbAll.Name = "gbAll";
            this.gbAll.Size = new Size(441, 75);
            this.gbAll.TabIndex = 4;
            this.gbAll.TabStop = false;
            this.gbAll.Text = "按钮位置与坐标";
            // 
            // span
            // 
            this.span.Location = new Point(337, 29);
            this.span.Maximum = new decimal(new int[] { 2000, 0, 0, 0 });
            this.span.Minimum = new decimal(new int[] { 2000, 0, 0, -2147483648 });
            this.span.Name = "span";
            this.span.Size = new Size(55, 21);
            this.span.TabIndex = 6;
            this.span.TextAlign = HorizontalAlignment.Right;
            this.span.Value = new decimal(new int[] { 30, 0, 0, 0 });
            this.span.ValueChanged += new EventHandler(this.span_ValueChanged);
            this.span.Enter += new EventHandler(this.singleX_Enter);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new Point(278, 33);
            this.label6.Name = "label6";
            this.label6.Size = new Size(65, 12);
            this.label6.TabIndex = 5;
            this.label6.Text = "按钮间距：";
            // 
            // startX
            // 
            this.startX.Location = new Point(80, 29);
            this.startX.Maximum = new decimal(new int[] { 2000, 0, 0, 0 });
            this.startX.Minimum = new decimal(new int[] { 2000, 0, 0, -2147483648 });
            this.startX.Name = "startX";
            this.startX.Size = new Size(55, 21);
            this.startX.TabIndex = 2;
            this.startX.TextAlign = HorizontalAlignment.Right;
            this.startX.ValueChanged += new EventHandler(this.startXY_ValueChanged);
            this.startX.Enter += new EventHandler(this.singleX_Enter);
            // 
            // startY
            // 
            this.startY.Location = new Point(211, 29);
            this.startY.Maximum = new decimal(new int[] { 2000, 0, 0, 0 });
            this.startY.Minimum = new decimal(new int[] { 2000, 0, 0, -2147483648 });
            this.startY.Name = "startY";
            this.startY.Size = new Size(55, 21);
            this.startY.TabIndex = 4;
            this.startY.TextAlign = HorizontalAlignment.Right;
            this.startY.ValueChanged += new EventHandler(this.startXY_ValueChanged);
            this.startY.Enter += new EventHandler(this.singleX_Enter);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new Point(146, 33);
            this.label5.Name = "label5";
            this.label5.Size = new Size(71, 12);
            this.label5.TabIndex = 3;
            this.label5.Text = "起始Y坐标：";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(15, 33);
            this.label4.Name = "label4";
            this.label4.Size = new Size(71, 12);
            this.label4.TabIndex = 1;
            this.label4.Text = "起始X坐标：";
            // 
            // btnRenew
            // 
            this.btnRenew.Location = new Point(632, 409);
            this.btnRenew.Name = "btnRenew";
            this.btnRenew.Size = new Size(96, 23);
            this.btnRenew.TabIndex = 7;
            this.btnRenew.Text = "复位";
            this.btnRenew.UseVisualStyleBackColor = true;
            this.btnRenew.Click += new EventHandler(this.btnRenew_Click);
            // 
            // chbFree
            // 
            this.chbFree.AutoSize = true;
            this.chbFree.Location = new Point(632, 387);
            this.chbFree.Name = "chbFree";
            this.chbFree.Size = new Size(96, 16);
            this.chbFree.TabIndex = 6;
            this.chbFree.Text = "使用自由坐标";
            this.chbFree.UseVisualStyleBackColor = true;
            this.chbFree.CheckedChanged += new EventHandler(this.chbFree_CheckedChanged);
            // 
            // gbSingleXY
            // 
            this.gbSingleXY.Controls.Add(this.singleY);
            this.gbSingleXY.Controls.Add(this.label8);
            this.gbSingleXY.Controls.Add(this.singleX);
            this.gbSingleXY.Controls.Add(this.label7);
            this.gbSingleXY.Enabled = false;
            this.gbSingleXY.Location = new Point(3, 306);
            this.gbSingleXY.Name = "gbSingleXY";
            this.gbSingleXY.Size = new Size(177, 92);
            this.gbSingleXY.TabIndex = 3;
            this.gbSingleXY.TabStop = false;
            this.gbSingleXY.Text = "选择按钮坐标";
            // 
            // singleY
            // 
            this.singleY.Location = new Point(65, 58);
            this.singleY.Maximum = new decimal(new int[] { 2000, 0, 0, 0 });
            this.singleY.Minimum = new decimal(new int[] { 2000, 0, 0, -2147483648 });
            this.singleY.Name = "singleY";
            this.singleY.Size = new Size(99, 21);
            this.singleY.TabIndex = 5;
            this.singleY.TextAlign = HorizontalAlignment.Right;
            this.singleY.ValueChanged += new EventHandler(this.singleXY_ValueChanged);
            this.singleY.Enter += new EventHandler(this.singleX_Enter);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new Point(11, 63);
            this.label8.Name = "label8";
            this.label8.Size = new Size(47, 12);
            this.label8.TabIndex = 4;
            this.label8.Text = "Y坐标：";
            // 
            // singleX
            // 
            this.singleX.Location = new Point(65, 33);
            this.singleX.Maximum = new decimal(new int[] { 2000, 0, 0, 0 });
            this.singleX.Minimum = new decimal(new int[] { 2000, 0, 0, -2147483648 });
            this.singleX.Name = "singleX";
            this.singleX.Size = new Size(99, 21);
            this.singleX.TabIndex = 3;
            this.singleX.TextAlign = HorizontalAlignment.Right;
            this.singleX.ValueChanged += new EventHandler(this.singleXY_ValueChanged);
            this.singleX.Enter += new EventHandler(this.singleX_Enter);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new Point(11, 35);
            this.label7.Name = "label7";
            this.label7.Size = new Size(47, 12);
            this.label7.TabIndex = 0;
            this.label7.Text = "X坐标：";
            // 
            // chbRow
            // 
            this.chbRow.AutoSize = true;
            this.chbRow.Location = new Point(632, 364);
            this.chbRow.Name = "chbRow";
            this.chbRow.Size = new Size(96, 16);
            this.chbRow.TabIndex = 5;
            this.chbRow.Text = "使用横向排布";
            this.chbRow.UseVisualStyleBackColor = true;
            this.chbRow.CheckedChanged += new EventHandler(this.chbRow_CheckedChanged);
            // 
            // GameMenu
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.gbAll);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.btnRenew);
            this.Controls.Add(this.groupBox6);
            this.Controls.Add(this.chbFree);
            this.Controls.Add(this.gbSingleXY);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.chbRow);
            this.Name = "GameMenu";
            this.Size = new Size(742, 436);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            ((ISupportInitialize)(this.picBox)).EndInit();
            this.gbAll.ResumeLayout(false);
            this.gbAll.PerformLayout();
            ((ISupportInitialize)(this.span)).EndInit();
            ((ISupportInitialize)(this.startX)).EndInit();
            ((ISupportInitialize)(this.startY)).EndInit();
            this.gbSingleXY.ResumeLayout(false);
            this.gbSingleXY.PerformLayout();
            ((ISupportInitialize)(this.singleY)).EndInit();
            ((ISupportInitialize)(this.singleX)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
