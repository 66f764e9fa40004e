/*
 * A registration form that only builds its controls and keeps one flag per field; every handler
 * forwards to a RegistrationWin_F. Leaving a text box runs that field's check and stores 1 or 0 in
 * its flag, so a flag stays 0 until its box has been left at least once. The code button, the 注册
 * button and both timers call into the same helper. timer1 ticks every 100 ms and timer2 every
 * second, but neither timer is started here.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MelvoBex.Dialog_F._1;

namespace MelvoBex.Dialog._1
{
    /// <summary>
    /// 注册账号：phone number with its code, nickname and password; the work is RegistrationWin_F's.
    /// </summary>
    public class RegistrationWin : Form
    {
        public RegistrationWin_F function;
        /// <summary>
        /// 1 when the field passed its check on leaving it.
        /// </summary>
        public int phoneIsRight, codeIsRight, nicknameIsRight, passwordIsRight, conPasswordIsRight;
        public TextBox tbPhoneNumber;
        public TextBox tbIdentifyCode;
        public TextBox tbNickName;
        public TextBox tbPassword;
        public TextBox tbVerifyPassword;
        public Button btnGetCode;
        public Button button1;
        public Button button3;
        public Label helpText;
        public Timer timer1;
        public Timer timer2;
        private IContainer components = null;

        public RegistrationWin()
        {
            InitializeComponent();
            // The helper is made after InitializeComponent and is passed this form, so every
            // public control already exists when it receives them.
            function = new RegistrationWin_F(this);
        }

        private void tbPhoneNumber_Leave(object sender, EventArgs e) { phoneIsRight = function.tbPhoneNumberLeave() ? 1 : 0; }
        private void tbIdentifyCode_Leave(object sender, EventArgs e) { codeIsRight = function.tbIdentifyCodeLeave() ? 1 : 0; }
        private void tbNickName_Leave(object sender, EventArgs e) { nicknameIsRight = function.tbNickNameLeave() ? 1 : 0; }
        private void tbPassword_Leave(object sender, EventArgs e) { passwordIsRight = function.tbPasswordLeave() ? 1 : 0; }
        private void tbVerifyPassword_Leave(object sender, EventArgs e) { conPasswordIsRight = function.tbVerifyPasswordLeave() ? 1 : 0; }

        private void btnGetCode_Click(object sender, EventArgs e)
        {
            function.GetIdentifyCode();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            function.uptoTo();
        }

        private void button3_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            function.timeUpdate();
        }

        private void timer2_Tick(object sender, EventArgs e)
        {
            function.timer2Tick();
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
        /// Adds a caption label and a 170-pixel text box on the same row, hooks the leave handler
        /// and returns the box. The label sits 3 pixels lower so it lines up with the text in the
        /// box: y = 14 puts the box at (90,14) and its label at (12,17).
        /// </summary>
        private TextBox newBox(string label, int y, EventHandler leave)
        {
            Label l = new Label();
            l.AutoSize = true;
            l.Location = new Point(12, y + 3);
            l.Text = label;
            this.Controls.Add(l);
            TextBox t = new TextBox();
            t.Location = new Point(90, y);
            t.Size = new Size(170, 21);
            t.Leave += leave;
            this.Controls.Add(t);
            return t;
        }

        /// <summary>
        /// newBox adds the five text boxes to Controls as it creates them, ahead of the buttons and
        /// help label added by AddRange near the end. The two password boxes mask their input.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.timer1 = new Timer(this.components);
            this.timer2 = new Timer(this.components);
            this.btnGetCode = new Button();
            this.button1 = new Button();
            this.button3 = new Button();
            this.helpText = new Label();
            this.SuspendLayout();
            this.tbPhoneNumber = newBox("手机号：", 14, new EventHandler(this.tbPhoneNumber_Leave));
            this.tbIdentifyCode = newBox("验证码：", 44, new EventHandler(this.tbIdentifyCode_Leave));
            this.tbNickName = newBox("昵称：", 74, new EventHandler(this.tbNickName_Leave));
            this.tbPassword = newBox("密码：", 104, new EventHandler(this.tbPassword_Leave));
            this.tbVerifyPassword = newBox("确认密码：", 134, new EventHandler(this.tbVerifyPassword_Leave));
            this.tbPassword.UseSystemPasswordChar = true;
            this.tbVerifyPassword.UseSystemPasswordChar = true;
            this.btnGetCode.Location = new Point(266, 43);
            this.btnGetCode.Size = new Size(90, 23);
            this.btnGetCode.Text = "获取验证码";
            this.btnGetCode.Click += new EventHandler(this.btnGetCode_Click);
            this.helpText.AutoSize = true;
            this.helpText.ForeColor = Color.Gray;
            this.helpText.Location = new Point(12, 168);
            this.button1.Location = new Point(190, 190);
            this.button1.Size = new Size(80, 25);
            this.button1.Text = "注册";
            this.button1.Click += new EventHandler(this.button1_Click);
            this.button3.Location = new Point(276, 190);
            this.button3.Size = new Size(80, 25);
            this.button3.Text = "取消";
            this.button3.Click += new EventHandler(this.button3_Click);
            this.timer1.Interval = 100;
            this.timer1.Tick += new EventHandler(this.timer1_Tick);
            this.timer2.Interval = 1000;
            this.timer2.Tick += new EventHandler(this.timer2_Tick);
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(368, 226);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.btnGetCode, this.helpText, this.button1, this.button3 });
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RegistrationWin";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "注册账号";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
