/*
 * A WinForms panel that edits replay-screen settings: a background picture, a rectangular area
 * given by origin, width and height, and a button picture with its position. InitializeComponent
 * builds and wires the controls, and update() then creates a PlayBack_F over
 * SystemWin.systemData.BackPlay. Each numeric box, picker, the preview button and the mouse events
 * on mainPic pass their values to that helper, which also paints the preview. Focusing a box tells
 * the helper whether the area or the button is being edited.
 */
namespace MelvoBex.Control.SystemData
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using MelvoBex.Dialog._2;
    using MelvoBex.Properties;
    using MelvoBex.Root;

    /// <summary>
    /// Settings panel for the replay screen. Every handler forwards to function, so update() must
    /// run before any value change, click or mouse event reaches them.
    /// </summary>
    public class PlayBack : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Null until update() runs. Each call to update() replaces it.
        /// </summary>
        public PlayBack_F function;
        private GroupBox groupBox1;
        private Label label1;
        private GroupBox groupBox2;
        private Label label2;
        private Label label5;
        private Label label4;
        private Label label3;
        private GroupBox groupBox3;
        private System.Windows.Forms.Button browser;
        private GroupBox groupBox4;
        private Label label7;
        private Label label6;
        private Label label8;
        public TextButton backPic;
        public NumericUpDown t_ox;
        public NumericUpDown t_height;
        public NumericUpDown t_width;
        public NumericUpDown t_oy;
        public PictureBox mainPic;
        public NumericUpDown b_y;
        public NumericUpDown b_x;
        public TextButton buttonIndex;
        private IContainer components = null;

        /// <summary>
        /// Only the controls are built here and no helper is created, so any event that reaches a
        /// handler before update() runs has nothing to forward to.
        /// </summary>
        public PlayBack()
        {
            this.InitializeComponent();
            if (SystemWin.systemData != null)
            {
                return;
            }
        }

        /// <summary>
        /// The old helper is dropped, and init() runs on the new one before update() returns.
        /// </summary>
        public void update()
        {
            // A fresh PlayBack_F is built on each call, bound to the current
            // SystemWin.systemData.BackPlay, which must be non-null here.
            this.function = new PlayBack_F(this,
                                           SystemWin
                                                   .systemData.BackPlay);
            this.function.init();
        }

        private void mainPic_Paint(object sender, PaintEventArgs e)
        {
            if (SystemWin.systemData != null)
            {
                // Without loaded system data the preview paints only its background image.
                this.function.drawAll(e.Graphics);
            }
        }

        private void backPic_TextSetOver(object sender, EventArgs e)
        {
            // The picker was configured with openType 1 and fileIn "UI". Only the first entry of
            // its result array is used.
            this.function.setBackPic(this.backPic.returns[0]);
        }

        private void t_ox_ValueChanged(object sender, EventArgs e)
        {
            // The cast is exact because the boxes hold whole numbers: origins span -2000..2000,
            // and width and height span 1..2000.
            this.function.setOX((int)this.t_ox.Value);
        }

        private void t_oy_ValueChanged(object sender, EventArgs e)
        {
            this.function.setOY((int)this.t_oy.Value);
        }

        private void t_width_ValueChanged(object sender, EventArgs e)
        {
            this.function.setWidth((int)this.t_width.Value);
        }

        private void t_height_ValueChanged(object sender, EventArgs e)
        {
            this.function.setHeight((int)this.t_height.Value);
        }

        private void buttonIndex_TextSetOver(object sender, EventArgs e)
        {
            // Throws if the chosen entry is not an integer string.
            this.function.setButton(Convert.ToInt32(this.buttonIndex.returns[0]));
        }

        private void b_x_ValueChanged(object sender, EventArgs e)
        {
            this.function.setButtonX((int)this.b_x.Value);
        }

        private void b_y_ValueChanged(object sender, EventArgs e)
        {
            this.function.setButtonY((int)this.b_y.Value);
        }

        private void browser_Click(object sender, EventArgs e)
        {
            this.function.browserPic();
        }

        private void mainPic_MouseMove(object sender, MouseEventArgs e)
        {
            // The cast holds because these mouse handlers are attached only to mainPic.
            this.function.mouseMouse((PictureBox)sender, e);
        }

        private void mainPic_MouseDown(object sender, MouseEventArgs e)
        {
            this.function.mouseDown((PictureBox)sender, e);
        }

        private void mainPic_MouseUp(object sender, MouseEventArgs e)
        {
            // Only the press state matters on release, so neither the sender nor the mouse
            // arguments are passed.
            this.function.mouseUp();
        }

        private void t_ox_Enter(object sender, EventArgs e)
        {
            // The shared focus behaviour runs first, with the original sender and arguments. The
            // helper's selection changes only after that.
            WindowClass.numericUpDown_Enter(sender, e);
            // All four text-area boxes share this handler, so focusing any of them selects item 0.
            this.function.setSelect(0);
        }

        private void b_x_Enter(object sender, EventArgs e)
        {
            WindowClass.numericUpDown_Enter(sender, e);
            // Both button-position boxes share this handler and select item 1.
            this.function.setSelect(1);
        }

        /// <summary>
        /// InitializeComponent never assigns components, so the guard skips it. The child controls
        /// are released by base.Dispose, because they sit in the Controls collection.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout is suspended, and the numeric boxes and picture box are in BeginInit, while
        /// properties are set. Each range is built from decimal bits: bits[0]=0x7d0 gives 2000, and
        /// setting the sign bit in bits[3] gives -2000. Width and height start at 1, their minimum.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new GroupBox();
            this.backPic = new TextButton();
            this.label1 = new Label();
            this.groupBox2 = new GroupBox();
            this.t_height = new NumericUpDown();
            this.label5 = new Label();
            this.t_width = new NumericUpDown();
            this.label4 = new Label();
            this.t_oy = new NumericUpDown();
            this.label3 = new Label();
            this.t_ox = new NumericUpDown();
            this.label2 = new Label();
            this.groupBox3 = new GroupBox();
            this.browser = new System.Windows.Forms.Button();
            this.mainPic = new PictureBox();
            this.groupBox4 = new GroupBox();
            this.buttonIndex = new TextButton();
            this.label8 = new Label();
            this.b_y = new NumericUpDown();
            this.label7 = new Label();
            this.b_x = new NumericUpDown();
            this.label6 = new Label();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.t_height.BeginInit();
            this.t_width.BeginInit();
            this.t_oy.BeginInit();
            this.t_ox.BeginInit();
            this.groupBox3.SuspendLayout();
            ((ISupportInitialize)this.mainPic).BeginInit();
            this.groupBox4.SuspendLayout();
            this.b_y.BeginInit();
            this.b_x.BeginInit();
            base.SuspendLayout();

            groupBox1.Controls.Add(this.backPic);
            groupBox1.Controls.Add(this.label1);
            groupBox1.Location = new Point(3, 3);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new Size(0xa2, 0x4d);
            groupBox1.TabIndex = 0;
            groupBox1.TabStop = false;
            groupBox1.Text = "背景图片";

            backPic.fileIn = "UI";
            backPic.Location = new Point(8, 0x2c);
            backPic.Name = "backPic";
            backPic.openType = 1;
            backPic.Size = new Size(0x94, 0x16);
            backPic.TabIndex = 1;
            backPic.TextSetOver += new TextButton.TextSetOverEvent(this.backPic_TextSetOver);

            label1.AutoSize = true;
            label1.Location = new Point(6, 0x1b);
            label1.Name = "label1";
            label1.Size = new Size(0x71, 12);
            label1.TabIndex = 0;
            label1.Text = "剧情回放界面背景：";

            groupBox2.Controls.Add(this.t_height);
            groupBox2.Controls.Add(this.label5);
            groupBox2.Controls.Add(this.t_width);
            groupBox2.Controls.Add(this.label4);
            groupBox2.Controls.Add(this.t_oy);
            groupBox2.Controls.Add(this.label3);
            groupBox2.Controls.Add(this.t_ox);
            groupBox2.Controls.Add(this.label2);
            groupBox2.Location = new Point(3, 0x56);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new Size(0xa2, 0x90);
            groupBox2.TabIndex = 1;
            groupBox2.TabStop = false;
            groupBox2.Text = "回放内容限制区域";

            this.t_height.Location = new Point(0x49, 110);
            NumericUpDown upDown1 = this.t_height;
            int[] bits1 = new int[4];
            bits1[0] = 0x7d0;
            upDown1.Maximum = new decimal(bits1);
            NumericUpDown upDown2 = this.t_height;
            int[] bits2 = new int[4];
            bits2[0] = 1;
            upDown2.Minimum = new decimal(bits2);
            this.t_height.Name = "t_height";
            this.t_height.Size = new Size(0x53, 0x15);
            this.t_height.TabIndex = 7;
            this.t_height.TextAlign = HorizontalAlignment.Right;
            NumericUpDown upDown3 = this.t_height;
            int[] bits3 = new int[4];
            bits3[0] = 1;
            upDown3.Value = new decimal(bits3);
            this.t_height.ValueChanged += new EventHandler(this.t_height_ValueChanged);
            t_height.Enter += new EventHandler(t_ox_Enter);

            label5.AutoSize = true;
            label5.Location = new Point(6, 0x72);
            label5.Name = "label5";
            label5.Size = new Size(0x47, 12);
            label5.TabIndex = 6;
            label5.Text = "限制高度 ：";

            this.t_width.Location = new Point(0x49, 80);
            NumericUpDown upDown4 = this.t_width;
            int[] bits4 = new int[4];
            bits4[0] = 0x7d0;
            upDown4.Maximum = new decimal(bits4);
            NumericUpDown upDown5 = this.t_width;
            int[] bits5 = new int[4];
            bits5[0] = 1;
            upDown5.Minimum = new decimal(bits5);
            this.t_width.Name = "t_width";
            this.t_width.Size = new Size(0x53, 0x15);
            this.t_width.TabIndex = 5;
            this.t_width.TextAlign = HorizontalAlignment.Right;
            NumericUpDown upDown6 = this.t_width;
            int[] bits6 = new int[4];
            bits6[0] = 1;
            upDown6.Value = new decimal(bits6);
            this.t_width.ValueChanged += new EventHandler(this.t_width_ValueChanged);
            t_width.Enter += new EventHandler(t_ox_Enter);

            label4.AutoSize = true;
            label4.Location = new Point(6, 0x54);
            label4.Name = "label4";
            label4.Size = new Size(0x47, 12);
            label4.TabIndex = 4;
            label4.Text = "限制宽度 ：";

            this.t_oy.Location = new Point(0x49, 50);
            NumericUpDown upDown7 = this.t_oy;
            int[] bits7 = new int[4];
            bits7[0] = 0x7d0;
            upDown7.Maximum = new decimal(bits7);
            NumericUpDown upDown8 = this.t_oy;
            int[] bits8 = new int[4];
            bits8[0] = 0x7d0;
            bits8[3] = -2147483648;
            upDown8.Minimum = new decimal(bits8);
            this.t_oy.Name = "t_oy";
            this.t_oy.Size = new Size(0x53, 0x15);
            this.t_oy.TabIndex = 3;
            this.t_oy.TextAlign = HorizontalAlignment.Right;
            this.t_oy.ValueChanged += new EventHandler(this.t_oy_ValueChanged);
            t_oy.Enter += new EventHandler(t_ox_Enter);

            label3.AutoSize  = true;
            label3.Location  = new Point(6, 0x36);
            label3.Name      = "label3";
            label3.Size      = new Size(0x47, 12);
            label3.TabIndex  = 2;
            label3.Text      = "原点Y坐标：";

            this.t_ox.Location = new Point(0x49, 20);
            NumericUpDown upDown9 = this.t_ox;
            int[] bits9 = new int[4];
            bits9[0] = 0x7d0;
            upDown9.Maximum = new decimal(bits9);
            NumericUpDown upDown10 = this.t_ox;
            int[] bits10 = new int[4];
            bits10[0] = 0x7d0;
            bits10[3] = -2147483648;
            upDown10.Minimum = new decimal(bits10);
            this.t_ox.Name = "t_ox";
            this.t_ox.Size = new Size(0x53, 0x15);
            this.t_ox.TabIndex = 1;
            this.t_ox.TextAlign = HorizontalAlignment.Right;
            this.t_ox.ValueChanged += new EventHandler(this.t_ox_ValueChanged);
            t_ox.Enter += new EventHandler(t_ox_Enter);

            label2.AutoSize = true;
            label2.Location = new Point(6, 0x18);
            label2.Name = "label2";
            label2.Size = new Size(0x47, 12);
            label2.TabIndex = 0;
            label2.Text = "原点X坐标：";

            groupBox3.Controls.Add(this.browser);
            groupBox3.Controls.Add(this.mainPic);
            groupBox3.Location = new Point(0xab, 3);
            groupBox3.Name = "groupBox3";
            groupBox3.Size = new Size(0x238, 370);
            groupBox3.TabIndex = 3;
            groupBox3.TabStop = false;
            groupBox3.Text = "剧情回放";

            this.browser.Location = new Point(0x1e2, 0x151);
            this.browser.Name = "browser";
            this.browser.Size = new Size(0x4b, 0x17);
            this.browser.TabIndex = 1;
            this.browser.Text = "预览";
            this.browser.UseVisualStyleBackColor = true;
            this.browser.Click += new EventHandler(this.browser_Click);

            this.mainPic.BackgroundImage = Resources.back_open;
            this.mainPic.BorderStyle = BorderStyle.FixedSingle;
            this.mainPic.Location = new Point(13, 20);
            this.mainPic.Name = "mainPic";
            this.mainPic.Size = new Size(0x220, 0x132);
            this.mainPic.TabIndex = 0;
            this.mainPic.TabStop = false;
            this.mainPic.Paint += new PaintEventHandler(this.mainPic_Paint);
            this.mainPic.MouseDown += new MouseEventHandler(this.mainPic_MouseDown);
            this.mainPic.MouseMove += new MouseEventHandler(this.mainPic_MouseMove);
            this.mainPic.MouseUp += new MouseEventHandler(this.mainPic_MouseUp);

            this.groupBox4.Controls.Add(this.buttonIndex);
            this.groupBox4.Controls.Add(this.label8);
            this.groupBox4.Controls.Add(this.b_y);
            this.groupBox4.Controls.Add(this.label7);
            this.groupBox4.Controls.Add(this.b_x);
            this.groupBox4.Controls.Add(this.label6);
            this.groupBox4.Location = new Point(3, 0xeb);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new Size(0xa2, 0x8a);
            this.groupBox4.TabIndex = 2;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "关闭按钮位置";

            this.buttonIndex.fileIn = null;
            this.buttonIndex.Location = new Point(8, 0x2e);
            this.buttonIndex.Name = "buttonIndex";
            this.buttonIndex.openType = 4;
            this.buttonIndex.Size = new Size(0x94, 0x16);
            this.buttonIndex.TabIndex = 0;
            this.buttonIndex.TextSetOver += new TextButton.TextSetOverEvent(this.buttonIndex_TextSetOver);
            this.label8.AutoSize = true;
            this.label8.Location = new Point(6, 0x1c);

            label8.Name      = "label8";
            label8.Size      = new Size(0x41, 12);
            label8.TabIndex  = 4;
            label8.Text      = "按钮图片：";

            this.b_y.Location = new Point(0x3b, 0x69);
            NumericUpDown upDown11 = this.b_y;
            int[] bits11 = new int[4];
            bits11[0] = 0x7d0;
            upDown11.Maximum = new decimal(bits11);

            NumericUpDown upDown12 = this.b_y;
            int[] bits12 = new int[4];
            bits12[0] = 0x7d0;
            bits12[3] = -2147483648;
            upDown12.Minimum = new decimal(bits12);

            b_y.Name = "b_y";
            b_y.Size = new Size(0x61, 0x15);
            b_y.TabIndex = 3;
            b_y.TextAlign = HorizontalAlignment.Right;
            b_y.ValueChanged += new EventHandler(b_y_ValueChanged);
            b_y.Enter += new EventHandler(b_x_Enter);

            label7.AutoSize = true;
            label7.Location = new Point(6, 0x6b);
            label7.Name = "label7";
            label7.Size = new Size(0x2f, 12);
            label7.TabIndex = 2;
            label7.Text = "Y坐标：";

            this.b_x.Location = new Point(0x3b, 0x4e);
            NumericUpDown upDown13 = this.b_x;
            int[] bits13 = new int[4];
            bits13[0] = 0x7d0;
            upDown13.Maximum = new decimal(bits13);
            NumericUpDown upDown14 = this.b_x;
            int[] bits14 = new int[4];
            bits14[0] = 0x7d0;
            bits14[3] = -2147483648;
            upDown14.Minimum = new decimal(bits14);
            this.b_x.Name = "b_x";
            this.b_x.Size = new Size(0x61, 0x15);
            this.b_x.TabIndex = 1;
            this.b_x.TextAlign = HorizontalAlignment.Right;
            this.b_x.ValueChanged += new EventHandler(this.b_x_ValueChanged);
            b_x.Enter += new EventHandler(b_x_Enter);

            label6.AutoSize = true;
            label6.Location = new Point(6, 80);
            label6.Name = "label6";
            label6.Size = new Size(0x2f, 12);
            label6.TabIndex = 0;
            label6.Text = "X坐标：";

            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.groupBox4);
            base.Controls.Add(this.groupBox3);
            base.Controls.Add(this.groupBox2);
            base.Controls.Add(this.groupBox1);

            base.Name = "PlayBack";
            base.Size = new Size(0x2e6, 0x1b4);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.t_height.EndInit();
            this.t_width.EndInit();
            this.t_oy.EndInit();
            this.t_ox.EndInit();
            this.groupBox3.ResumeLayout(false);
            ((ISupportInitialize)this.mainPic).EndInit();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.b_y.EndInit();
            this.b_x.EndInit();
            base.ResumeLayout(false);
        }
    }
}
