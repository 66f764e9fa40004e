using System;
using System.Drawing;
using System.Windows.Forms;

namespace MelvoBex.Dialog._13
{
    /// <summary>
    /// 作者专区: a small window under the toolbar with the authors' community code (its picture is
    /// not part of the project: left blank); it closes when it loses the focus.
    /// </summary>
    public class QRCode : Form
    {
        public QRCode()
        {
            PictureBox pic = new PictureBox() { BackColor = Color.White, Dock = DockStyle.Fill };
            pic.Click += delegate { Close(); };
            Controls.Add(pic);
            ClientSize = new Size(140, 140);
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            Deactivate += delegate { Close(); };
        }
    }
}
