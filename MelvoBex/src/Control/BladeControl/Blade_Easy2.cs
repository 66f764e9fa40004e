/*
 * A settings panel for several screen effects, each a checkbox paired with a value control, and it
 * passes every user change to the Blade_Easy2_F object held in function. That object receives this
 * control in its constructor and reads and writes the public control fields. Its init() runs on
 * Load. Several handlers return early while function.isInit is true, so values filled in during
 * init() are not sent back as user edits. The panel paints a fill color with an image anchored
 * near its bottom-right corner.
 */
using MelvoBex.Control_F.BladeControl_F;
using MelvoBex.Root;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace MelvoBex.Control.BladeControl
{
    public class Blade_Easy2 : UserControl
    {
        /// <summary>
        /// Created in the constructor only after InitializeComponent, so every control field
        /// already exists when the helper gets this instance.
        /// </summary>
        public Blade_Easy2_F function;

        private Label label1;
        private Label label2;

        private System.ComponentModel.IContainer components = null;
        public Blade_Easy2()
        {
            InitializeComponent();
            function = new Blade_Easy2_F(this);
        }

        /// <summary>
        /// Fills the whole client area and then draws the resource image 5 px from the right edge
        /// and 10 px from the bottom. For example, with Width 376 and a 100 px wide image, the
        /// image is drawn at x = 271.
        /// </summary>
        private void BladeEffect_Paint(object sender, PaintEventArgs e)
        {
            Image back = Properties.Resources.event_e_2;
            e.Graphics.FillRectangle(new SolidBrush(ColorClass.刀片菜单_画面效果), 0, 0, Width + 1, Height + 1);
            e.Graphics.DrawImage(back, Width - back.Width - 5, Height - back.Height - 10, back.Width, back.Height);
        }
        private void Blade_Easy2_Load(object sender, System.EventArgs e)
        {
            // Populating the controls is left to the helper, which sets isInit while it runs so
            // the guarded handlers below ignore those changes.
            function.init();
        }
        private void chbWeather_CheckedChanged(object sender, System.EventArgs e)
        {
            function.setWeather(chbWeather.Checked);
        }
        private void cboWeather_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Skipped during init so that filling or selecting an item programmatically is not
            // treated as a user choice.
            if (function.isInit) return;
            function.setWeatherPar();
        }
        private void cbhPicColor_CheckedChanged(object sender, System.EventArgs e)
        {
            function.setPicColor(cbhPicColor.Checked);
        }
        private void picColor_Click(object sender, System.EventArgs e)
        {
            function.setPicColorPar();
        }
        private void cbhTwikling_CheckedChanged(object sender, System.EventArgs e)
        {
            function.setTrwikling(cbhTwikling.Checked);
        }
        private void picTwikling_Click(object sender, System.EventArgs e)
        {
            function.setTrwPar();
        }
        private void chbWait_CheckedChanged(object sender, System.EventArgs e)
        {
            if (function.isInit) return;
            function.setWait(chbWait.Checked);
        }
        private void nudWait_ValueChanged(object sender, System.EventArgs e)
        {
            if (function.isInit) return;
            function.makeWait();
        }
        private void chbShake_CheckedChanged(object sender, System.EventArgs e)
        {
            if (function.isInit) return;
            function.setShake(chbShake.Checked);
        }
        private void nudShake_ValueChanged(object sender, System.EventArgs e)
        {
            if (function.isInit) return;
            function.makeShake();
        }
        private void chbTrans_CheckedChanged(object sender, System.EventArgs e)
        {
            function.setTrans();
        }
        private void txtBtnTrans_TextSetOver(object sender, System.EventArgs e)
        {
            function.makeTrans();
        }
        /// <summary>
        /// Also wired to nudShake's Enter, so both numeric boxes unregister the main form's hot
        /// keys while they have focus, which keeps typed digits from triggering shortcuts.
        /// </summary>
        private void nudWait_Enter(object sender, System.EventArgs e)
        {
            WindowClass.numericUpDown_Enter(sender, e);
            HotKeyClass.UHotKey(TempVar.MainForm.Handle);
        }
        private void nudWait_Leave(object sender, System.EventArgs e)
        {
            // Shared by both numeric boxes to register the main form's hot keys again when focus
            // leaves.
            HotKeyClass.RHotKey(TempVar.MainForm.Handle);
        }

        /// <summary>
        /// Public so the helper object can read and set their state.
        /// </summary>
        public CheckBox chbWeather;
        public ComboBox cboWeather;
        public CheckBox cbhPicColor;
        public PictureBox picColor;
        public CheckBox cbhTwikling;
        public PictureBox picTwikling;
        public CheckBox chbWait;
        public NumericUpDown nudWait;
        public CheckBox chbShake;
        public NumericUpDown nudShake;
        public CheckBox chbTrans;
        public Control.SystemData.TextButton txtBtnTrans;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Among other settings, nudShake is limited to 1–9 with a default of 5, and nudWait to
        /// 0–9999 with a default of 60. The color pictures, the numeric boxes and the combo box
        /// start disabled.
        /// </summary>
        private void InitializeComponent()
        {
            this.cboWeather = new System.Windows.Forms.ComboBox();
            this.chbWeather = new System.Windows.Forms.CheckBox();
            this.chbTrans = new System.Windows.Forms.CheckBox();
            this.cbhPicColor = new System.Windows.Forms.CheckBox();
            this.picColor = new System.Windows.Forms.PictureBox();
            this.cbhTwikling = new System.Windows.Forms.CheckBox();
            this.chbShake = new System.Windows.Forms.CheckBox();
            this.picTwikling = new System.Windows.Forms.PictureBox();
            this.nudShake = new System.Windows.Forms.NumericUpDown();
            this.nudWait = new System.Windows.Forms.NumericUpDown();
            this.chbWait = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.txtBtnTrans = new MelvoBex.Control.SystemData.TextButton();
            ((System.ComponentModel.ISupportInitialize)(this.picColor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picTwikling)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudShake)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudWait)).BeginInit();
            this.SuspendLayout();
            // 
            // cboWeather
            // 
            this.cboWeather.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboWeather.Enabled = false;
            this.cboWeather.FormattingEnabled = true;
            this.cboWeather.Location = new System.Drawing.Point(89, 14);
            this.cboWeather.Name = "cboWeather";
            this.cboWeather.Size = new System.Drawing.Size(81, 20);
            this.cboWeather.TabIndex = 1;
            this.cboWeather.SelectedIndexChanged += new System.EventHandler(this.cboWeather_SelectedIndexChanged);
            // 
            // chbWeather
            // 
            this.chbWeather.AutoSize = true;
            this.chbWeather.BackColor = System.Drawing.Color.Transparent;
            this.chbWeather.Location = new System.Drawing.Point(16, 16);
            this.chbWeather.Name = "chbWeather";
            this.chbWeather.Size = new System.Drawing.Size(72, 16);
            this.chbWeather.TabIndex = 0;
            this.chbWeather.Text = "天气效果";
            this.chbWeather.UseVisualStyleBackColor = false;
            this.chbWeather.CheckedChanged += new System.EventHandler(this.chbWeather_CheckedChanged);
            // 
            // chbTrans
            // 
            this.chbTrans.AutoSize = true;
            this.chbTrans.BackColor = System.Drawing.Color.Transparent;
            this.chbTrans.Location = new System.Drawing.Point(193, 79);
            this.chbTrans.Name = "chbTrans";
            this.chbTrans.Size = new System.Drawing.Size(72, 16);
            this.chbTrans.TabIndex = 11;
            this.chbTrans.Text = "转场效果";
            this.chbTrans.UseVisualStyleBackColor = false;
            this.chbTrans.Visible = false;
            this.chbTrans.CheckedChanged += new System.EventHandler(this.chbTrans_CheckedChanged);
            // 
            // cbhPicColor
            // 
            this.cbhPicColor.AutoSize = true;
            this.cbhPicColor.BackColor = System.Drawing.Color.Transparent;
            this.cbhPicColor.Location = new System.Drawing.Point(16, 79);
            this.cbhPicColor.Name = "cbhPicColor";
            this.cbhPicColor.Size = new System.Drawing.Size(72, 16);
            this.cbhPicColor.TabIndex = 9;
            this.cbhPicColor.Text = "画面色调";
            this.cbhPicColor.UseVisualStyleBackColor = false;
            this.cbhPicColor.Visible = false;
            this.cbhPicColor.CheckedChanged += new System.EventHandler(this.cbhPicColor_CheckedChanged);
            // 
            // picColor
            // 
            this.picColor.BackColor = System.Drawing.Color.White;
            this.picColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picColor.Enabled = false;
            this.picColor.Location = new System.Drawing.Point(89, 77);
            this.picColor.Name = "picColor";
            this.picColor.Size = new System.Drawing.Size(81, 20);
            this.picColor.TabIndex = 5;
            this.picColor.TabStop = false;
            this.picColor.Visible = false;
            this.picColor.Click += new System.EventHandler(this.picColor_Click);
            // 
            // cbhTwikling
            // 
            this.cbhTwikling.AutoSize = true;
            this.cbhTwikling.BackColor = System.Drawing.Color.Transparent;
            this.cbhTwikling.Location = new System.Drawing.Point(16, 47);
            this.cbhTwikling.Name = "cbhTwikling";
            this.cbhTwikling.Size = new System.Drawing.Size(72, 16);
            this.cbhTwikling.TabIndex = 4;
            this.cbhTwikling.Text = "画面闪烁";
            this.cbhTwikling.UseVisualStyleBackColor = false;
            this.cbhTwikling.CheckedChanged += new System.EventHandler(this.cbhTwikling_CheckedChanged);
            // 
            // chbShake
            // 
            this.chbShake.AutoSize = true;
            this.chbShake.BackColor = System.Drawing.Color.Transparent;
            this.chbShake.Location = new System.Drawing.Point(193, 47);
            this.chbShake.Name = "chbShake";
            this.chbShake.Size = new System.Drawing.Size(72, 16);
            this.chbShake.TabIndex = 6;
            this.chbShake.Text = "画面震动";
            this.chbShake.UseVisualStyleBackColor = false;
            this.chbShake.CheckedChanged += new System.EventHandler(this.chbShake_CheckedChanged);
            // 
            // picTwikling
            // 
            this.picTwikling.BackColor = System.Drawing.Color.White;
            this.picTwikling.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picTwikling.Enabled = false;
            this.picTwikling.Location = new System.Drawing.Point(89, 45);
            this.picTwikling.Name = "picTwikling";
            this.picTwikling.Size = new System.Drawing.Size(81, 20);
            this.picTwikling.TabIndex = 8;
            this.picTwikling.TabStop = false;
            this.picTwikling.Click += new System.EventHandler(this.picTwikling_Click);
            // 
            // nudShake
            // 
            this.nudShake.Enabled = false;
            this.nudShake.Location = new System.Drawing.Point(266, 45);
            this.nudShake.Maximum = new decimal(new int[] {
            9,
            0,
            0,
            0});
            this.nudShake.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudShake.Name = "nudShake";
            this.nudShake.Size = new System.Drawing.Size(81, 21);
            this.nudShake.TabIndex = 7;
            this.nudShake.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nudShake.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nudShake.ValueChanged += new System.EventHandler(this.nudShake_ValueChanged);
            this.nudShake.Enter += new System.EventHandler(this.nudWait_Enter);
            this.nudShake.Leave += new System.EventHandler(this.nudWait_Leave);
            // 
            // nudWait
            // 
            this.nudWait.Enabled = false;
            this.nudWait.Location = new System.Drawing.Point(266, 14);
            this.nudWait.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.nudWait.Name = "nudWait";
            this.nudWait.Size = new System.Drawing.Size(81, 21);
            this.nudWait.TabIndex = 3;
            this.nudWait.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nudWait.Value = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.nudWait.ValueChanged += new System.EventHandler(this.nudWait_ValueChanged);
            this.nudWait.Enter += new System.EventHandler(this.nudWait_Enter);
            this.nudWait.Leave += new System.EventHandler(this.nudWait_Leave);
            // 
            // chbWait
            // 
            this.chbWait.AutoSize = true;
            this.chbWait.BackColor = System.Drawing.Color.Transparent;
            this.chbWait.Location = new System.Drawing.Point(193, 16);
            this.chbWait.Name = "chbWait";
            this.chbWait.Size = new System.Drawing.Size(60, 16);
            this.chbWait.TabIndex = 2;
            this.chbWait.Text = "等  待";
            this.chbWait.UseVisualStyleBackColor = false;
            this.chbWait.CheckedChanged += new System.EventHandler(this.chbWait_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(362, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(17, 12);
            this.label1.TabIndex = 12;
            this.label1.Text = "帧";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(350, 49);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(29, 12);
            this.label2.TabIndex = 13;
            this.label2.Text = "强度";
            // 
            // txtBtnTrans
            // 
            this.txtBtnTrans.Enabled = false;
            this.txtBtnTrans.fileIn = "Transitions";
            this.txtBtnTrans.Location = new System.Drawing.Point(266, 76);
            this.txtBtnTrans.Name = "txtBtnTrans";
            this.txtBtnTrans.openType = 1;
            this.txtBtnTrans.Size = new System.Drawing.Size(94, 22);
            this.txtBtnTrans.TabIndex = 12;
            this.txtBtnTrans.Visible = false;
            this.txtBtnTrans.TextSetOver += new MelvoBex.Control.SystemData.TextButton.TextSetOverEvent(this.txtBtnTrans_TextSetOver);
            // 
            // Blade_Easy2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.nudWait);
            this.Controls.Add(this.chbWait);
            this.Controls.Add(this.nudShake);
            this.Controls.Add(this.picTwikling);
            this.Controls.Add(this.cbhTwikling);
            this.Controls.Add(this.chbShake);
            this.Controls.Add(this.picColor);
            this.Controls.Add(this.cbhPicColor);
            this.Controls.Add(this.chbTrans);
            this.Controls.Add(this.chbWeather);
            this.Controls.Add(this.txtBtnTrans);
            this.Controls.Add(this.cboWeather);
            this.DoubleBuffered = true;
            this.Name = "Blade_Easy2";
            this.Size = new System.Drawing.Size(376, 119);
            this.Load += new System.EventHandler(this.Blade_Easy2_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.BladeEffect_Paint);
            ((System.ComponentModel.ISupportInitialize)(this.picColor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picTwikling)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudShake)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudWait)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
