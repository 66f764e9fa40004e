/*
 * A larger message box with a read-only, scrolling text box under the message for a longer list.
 * It uses the same constructor chain, icon fallback and type rule as the smaller box, with button1
 * as Cancel and button2 as OK. Only ok is recorded; the check box state stays in the public chbNo.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MelvoBex.Dialog._1
{
    /// <summary>
    /// MessageBoxEx with a scrolling list under the message (missing files, big pictures…):
    /// pic 0 information, 1 error, 2 warning, 3 question; type 0 shows only button2 (OK), type 1
    /// button1 (Cancel) too.
    /// </summary>
    public class MessageBoxEx_Big : Form
    {
        /// <summary>
        /// True when the user pressed button2 (OK).
        /// </summary>
        public bool ok = false;
        public Label lblTitle;
        public Label lblMsg;
        public TextBox MessageInfo;
        public PictureBox picIcon;
        public CheckBox chbNo;
        public Button button1;
        public Button button2;

        public MessageBoxEx_Big(string title1, string title2, string msg, string info, int pic, int type)
            : this(title1, title2, msg, info, pic, type, false, "", "取消", "确定")
        {
        }

        public MessageBoxEx_Big(string title1, string title2, string msg, string info, int pic, int type, bool showSame, string sameText, string cancelText, string okText)
        {
            InitializeComponent();
            Text = title1;
            lblTitle.Text = title2;
            lblMsg.Text = msg;
            // Line breaks are normalized for the text box: \r\n first becomes \n so it is not
            // doubled, then every \n becomes \r\n, so "a\r\nb\nc" becomes "a\r\nb\r\nc". A null
            // info throws here.
            MessageInfo.Text = info.Replace("\r\n", "\n").Replace("\n", "\r\n");
            Icon[] icons = { SystemIcons.Information, SystemIcons.Error, SystemIcons.Warning, SystemIcons.Question };
            // An out-of-range pic falls back to the information icon.
            picIcon.Image = icons[pic >= 0 && pic < icons.Length ? pic : 0].ToBitmap();
            // Cancel appears only for type 1; any other type shows OK alone.
            button1.Visible = type == 1;
            button1.Text = cancelText;
            button2.Text = okText;
            chbNo.Visible = showSame;
            if (sameText != "") chbNo.Text = sameText;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            ok = false;
            Close();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            ok = true;
            Close();
        }

        private void InitializeComponent()
        {
            this.picIcon = new PictureBox();
            this.lblTitle = new Label();
            this.lblMsg = new Label();
            this.MessageInfo = new TextBox();
            this.chbNo = new CheckBox();
            this.button1 = new Button();
            this.button2 = new Button();
            this.SuspendLayout();
            this.picIcon.Location = new Point(16, 16);
            this.picIcon.Size = new Size(32, 32);
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new Font(this.Font, FontStyle.Bold);
            this.lblTitle.Location = new Point(60, 16);
            this.lblMsg.Location = new Point(60, 40);
            this.lblMsg.Size = new Size(340, 70);
            this.MessageInfo.Location = new Point(60, 112);
            this.MessageInfo.Multiline = true;
            this.MessageInfo.ReadOnly = true;
            this.MessageInfo.ScrollBars = ScrollBars.Vertical;
            this.MessageInfo.Size = new Size(340, 150);
            this.chbNo.AutoSize = true;
            this.chbNo.Location = new Point(16, 276);
            this.chbNo.Text = "以后相同处理";
            this.button1.Location = new Point(240, 272);
            this.button1.Size = new Size(75, 25);
            this.button1.Click += new EventHandler(this.button1_Click);
            this.button2.Location = new Point(325, 272);
            this.button2.Size = new Size(75, 25);
            this.button2.Click += new EventHandler(this.button2_Click);
            this.AcceptButton = this.button2;
            this.ClientSize = new Size(416, 308);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.picIcon, this.lblTitle, this.lblMsg, this.MessageInfo, this.chbNo, this.button1, this.button2 });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
    }
}
