/*
 * A fixed-size message box whose result is read from ok and isSame after it closes. The shorter
 * constructors chain to the full one, which fills the texts, picks one of four system icons, shows
 * Cancel only for type 1 and shows the check box only when asked. Enter presses OK; the close box
 * records nothing, so ok and isSame stay false.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MelvoBex.Dialog._1
{
    /// <summary>
    /// The editor's message box: a window title, a heading, the message and an icon (pic 0
    /// information, 1 error, 2 warning, 3 question). Type 0 shows only the OK button, type 1 OK and
    /// Cancel. With showSame a check box lets the answer stand for the cases that follow (isSame).
    /// </summary>
    public class MessageBoxEx : Form
    {
        /// <summary>
        /// True when the user pressed OK.
        /// </summary>
        public bool ok = false;
        /// <summary>
        /// True when the user ticked "same for all the rest".
        /// </summary>
        public bool isSame = false;
        public Label lblTitle;
        public Label lblMsg;
        public PictureBox picIcon;
        public CheckBox chbNo;
        public Button btnOk;
        public Button btnCancel;

        /// <summary>
        /// Information icon, OK button only, no check box.
        /// </summary>
        public MessageBoxEx(string title1, string title2, string msg)
            : this(title1, title2, msg, 0, 0)
        {
        }

        public MessageBoxEx(string title1, string title2, string msg, int pic, int type = 0)
            : this(title1, title2, msg, pic, type, false, "", "取消", "确定")
        {
        }

        public MessageBoxEx(string title1, string title2, string msg, int pic, int type, bool showSame, string sameText, string cancelText, string okText)
        {
            InitializeComponent();
            Text = title1;
            lblTitle.Text = title2;
            lblMsg.Text = msg;
            Icon[] icons = { SystemIcons.Information, SystemIcons.Error, SystemIcons.Warning, SystemIcons.Question };
            // An out-of-range pic such as 7 or -1 falls back to index 0, the information icon,
            // instead of throwing.
            picIcon.Image = icons[pic >= 0 && pic < icons.Length ? pic : 0].ToBitmap();
            // Any type other than 1 shows OK alone.
            btnCancel.Visible = type == 1;
            btnCancel.Text = cancelText;
            btnOk.Text = okText;
            chbNo.Visible = showSame;
            // An empty sameText keeps the built-in check-box label.
            if (sameText != "") chbNo.Text = sameText;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            ok = true;
            // Both buttons store the tick, so a Cancel as well as an OK can be applied to the
            // cases that follow.
            isSame = chbNo.Checked;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            ok = false;
            isSame = chbNo.Checked;
            Close();
        }

        private void InitializeComponent()
        {
            this.lblTitle = new Label();
            this.lblMsg = new Label();
            this.picIcon = new PictureBox();
            this.chbNo = new CheckBox();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.picIcon.Location = new Point(16, 16);
            this.picIcon.Size = new Size(32, 32);
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new Font(this.Font, FontStyle.Bold);
            this.lblTitle.Location = new Point(60, 16);
            this.lblMsg.Location = new Point(60, 40);
            this.lblMsg.Size = new Size(250, 100);
            this.chbNo.AutoSize = true;
            this.chbNo.Location = new Point(16, 150);
            this.chbNo.Text = "以后相同处理";
            this.btnOk.Location = new Point(150, 175);
            this.btnOk.Size = new Size(75, 25);
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            this.btnCancel.Location = new Point(235, 175);
            this.btnCancel.Size = new Size(75, 25);
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.AcceptButton = this.btnOk;
            this.ClientSize = new Size(325, 212);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.picIcon, this.lblTitle, this.lblMsg, this.chbNo, this.btnOk, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
    }
}
