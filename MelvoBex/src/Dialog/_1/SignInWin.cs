/*
 * A sign-in form whose handlers all pass to a SignInWin_F, made with the form and the init flag
 * once the controls exist. Load calls the helper's init. The 登录 button sets isClickSignIn before
 * calling SignIn, while the offline button, the 注册账号 label and the code picture each call their
 * own helper method. The code box, its picture and the thin load bar along the bottom all start
 * hidden. timer1 (30 ms) and the bar's Paint event drive that bar through loadUpdate and drawLoad,
 * and Enter is bound to the sign-in button.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MelvoBex.Dialog_F._1;

namespace MelvoBex.Dialog._1
{
    /// <summary>
    /// 登录：signs in (or, opened again while signed in, signs in anew or out); offline use closes
    /// it. The work is SignInWin_F's.
    /// </summary>
    public class SignInWin : Form
    {
        public SignInWin_F function;
        public TextBox tbUserName;
        public TextBox tbPassword;
        public TextBox tbCode;
        public Button button1;
        public Button button2;
        public CheckBox remberPsd;
        public CheckBox AutoSignTo;
        public PictureBox pictureBox1;
        public PictureBox pictureBox2;
        public Label label1;
        public Label label3;
        public Timer timer1;
        public Panel loadBar;
        private IContainer components = null;

        /// <param name="init">opened from the user panel while signed in</param>
        public SignInWin(bool init)
        {
            InitializeComponent();
            function = new SignInWin_F(this, init);
        }

        /// <summary>
        /// Signing in hides the window while the server answers, which ends ShowDialog as on Windows;
        /// under Mono the owner window gets its input back only when DialogResult is set.
        /// </summary>
        protected override void SetVisibleCore(bool value)
        {
            // Only hiding a modal form is changed; showing it, or hiding a modeless one, passes
            // straight to the base.
            if (!value && Modal) DialogResult = DialogResult.Cancel;
            base.SetVisibleCore(value);
        }

        private void SignInWin_Load(object sender, EventArgs e)
        {
            function.init();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            function.isClickSignIn = true;
            function.SignIn();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            function.OffLine();
        }

        private void label1_Click(object sender, EventArgs e)
        {
            function.Registration();
        }

        private void pictureBox2_Click(object sender, EventArgs e)
        {
            function.getVimage();
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            function.loadUpdate();
        }

        private void loadBar_Paint(object sender, PaintEventArgs e)
        {
            // The panel's own Graphics is handed over, so all drawing of the bar is done by
            // drawLoad during the paint.
            function.drawLoad(e.Graphics);
        }

        /// <summary>
        /// Focus entering and leaving each of the three boxes goes to a helper method of its own.
        /// </summary>
        private void tbUserName_Enter(object sender, EventArgs e) { function.EnterUserBox(); }
        private void tbUserName_Leave(object sender, EventArgs e) { function.LeaveUserBox(); }
        private void tbPassword_Enter(object sender, EventArgs e) { function.EnterPasswordBox(); }
        private void tbPassword_Leave(object sender, EventArgs e) { function.LeavePasswordBox(); }
        private void tbCode_Enter(object sender, EventArgs e) { function.EnterCodeBox(); }
        private void tbCode_Leave(object sender, EventArgs e) { function.LeaveCodeBox(); }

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
            this.components = new Container();
            this.pictureBox1 = new PictureBox();
            this.tbUserName = new TextBox();
            this.tbPassword = new TextBox();
            this.tbCode = new TextBox();
            this.pictureBox2 = new PictureBox();
            this.label1 = new Label();
            this.label3 = new Label();
            this.remberPsd = new CheckBox();
            this.AutoSignTo = new CheckBox();
            this.button1 = new Button();
            this.button2 = new Button();
            this.loadBar = new Panel();
            this.timer1 = new Timer(this.components);
            this.SuspendLayout();
            this.pictureBox1.Location = new Point(20, 50);
            this.pictureBox1.Size = new Size(80, 80);
            this.pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
            this.tbUserName.Location = new Point(116, 56);
            this.tbUserName.Size = new Size(185, 21);
            this.tbUserName.Enter += new EventHandler(this.tbUserName_Enter);
            this.tbUserName.Leave += new EventHandler(this.tbUserName_Leave);
            this.tbPassword.Location = new Point(116, 88);
            this.tbPassword.Size = new Size(185, 21);
            this.tbPassword.Enter += new EventHandler(this.tbPassword_Enter);
            this.tbPassword.Leave += new EventHandler(this.tbPassword_Leave);
            this.tbCode.Location = new Point(116, 122);
            this.tbCode.Size = new Size(100, 21);
            this.tbCode.Visible = false;
            this.tbCode.Enter += new EventHandler(this.tbCode_Enter);
            this.tbCode.Leave += new EventHandler(this.tbCode_Leave);
            this.pictureBox2.Cursor = Cursors.Hand;
            this.pictureBox2.Location = new Point(222, 120);
            this.pictureBox2.Size = new Size(80, 24);
            this.pictureBox2.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pictureBox2.Visible = false;
            this.pictureBox2.Click += new EventHandler(this.pictureBox2_Click);
            this.label1.AutoSize = true;
            this.label1.Cursor = Cursors.Hand;
            this.label1.ForeColor = Color.RoyalBlue;
            this.label1.Location = new Point(307, 60);
            this.label1.Text = "注册账号";
            this.label1.Click += new EventHandler(this.label1_Click);
            this.label3.AutoSize = true;
            this.label3.ForeColor = Color.Gray;
            this.label3.Location = new Point(307, 92);
            this.label3.Text = "忘记密码";
            this.remberPsd.AutoSize = true;
            this.remberPsd.Location = new Point(127, 120);
            this.remberPsd.Text = "记住密码";
            this.AutoSignTo.AutoSize = true;
            this.AutoSignTo.Location = new Point(202, 120);
            this.AutoSignTo.Text = "自动登录";
            this.button1.Location = new Point(116, 170);
            this.button1.Size = new Size(88, 26);
            this.button1.Text = "登录";
            this.button1.Click += new EventHandler(this.button1_Click);
            this.button2.Location = new Point(213, 170);
            this.button2.Size = new Size(88, 26);
            this.button2.Text = "离线使用";
            this.button2.Click += new EventHandler(this.button2_Click);
            this.loadBar.Location = new Point(0, 210);
            this.loadBar.Size = new Size(380, 6);
            this.loadBar.Visible = false;
            this.loadBar.Paint += new PaintEventHandler(this.loadBar_Paint);
            this.timer1.Interval = 30;
            this.timer1.Tick += new EventHandler(this.timer1_Tick);
            this.AcceptButton = this.button1;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.ClientSize = new Size(380, 216);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.pictureBox1, this.tbUserName, this.tbPassword, this.tbCode, this.pictureBox2,
                this.label1, this.label3, this.remberPsd, this.AutoSignTo, this.button1, this.button2, this.loadBar });
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SignInWin";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "登录";
            this.Load += new EventHandler(this.SignInWin_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
