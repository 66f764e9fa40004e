/*
 * An advert window with a clickable picture filling the form and a check box docked below it. A
 * click opens the stored url, when there is one, and closes the form. On every close, by click or
 * by close box, a ticked box turns IsShowAd off, provided a user record is loaded.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MelvoBex.Root;

namespace MelvoBex.Dialog._1
{
    /// <summary>
    /// The advert shown at start (MelvoBex_F.getAd): its picture; a click opens its page, and
    /// "不再显示" hides it until the server has a new one (UseToolRember.IsShowAd).
    /// </summary>
    public class OrangeAD : Form
    {
        private string url;
        private PictureBox picAD;
        private CheckBox chbNoShow;

        public OrangeAD(string url, Image img)
        {
            this.url = url;
            InitializeComponent();
            picAD.Image = img;
            // The window fits the picture: at least 200 wide, plus 28 in height for the check box.
            // A 150 x 100 picture gives 200 x 128; with no image the window keeps 480 x 300.
            if (img != null) ClientSize = new Size(Math.Max(img.Width, 200), img.Height + 28);
        }

        private void picAD_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(url)) WebClass.openNetwork(url, Handle);
            Close();
        }

        private void OrangeAD_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (chbNoShow.Checked && TempVar.UserTR != null) TempVar.UserTR.IsShowAd = false;
        }

        private void InitializeComponent()
        {
            this.picAD = new PictureBox();
            this.chbNoShow = new CheckBox();
            this.SuspendLayout();
            this.picAD.Cursor = Cursors.Hand;
            this.picAD.Dock = DockStyle.Fill;
            this.picAD.SizeMode = PictureBoxSizeMode.CenterImage;
            this.picAD.Click += new EventHandler(this.picAD_Click);
            this.chbNoShow.Dock = DockStyle.Bottom;
            this.chbNoShow.Text = "不再显示";
            this.ClientSize = new Size(480, 300);
            this.Controls.Add(this.picAD);
            this.Controls.Add(this.chbNoShow);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "公告";
            this.FormClosed += new FormClosedEventHandler(this.OrangeAD_FormClosed);
            this.ResumeLayout(false);
        }
    }
}
