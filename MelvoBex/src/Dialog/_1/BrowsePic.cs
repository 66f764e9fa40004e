using System;
using System.Drawing;
using System.Windows.Forms;

namespace MelvoBex.Dialog._1
{
    /// <summary>
    /// The floating preview beside the resource list: a borderless window showing the picture under
    /// the mouse and its file name. Showing it does not take the focus from the editor.
    /// </summary>
    public class BrowsePic : Form
    {
        private PictureBox pictureBox1;
        private Label lblName;
        private int left;

        /// <param name="left">the screen x of the window's left edge</param>
        public BrowsePic(int left)
        {
            this.left = left;
            pictureBox1 = new PictureBox() { Location = new Point(0, 0), SizeMode = PictureBoxSizeMode.AutoSize };
            lblName = new Label() { Dock = DockStyle.Bottom, Height = 16, BackColor = Color.White };
            Controls.Add(pictureBox1);
            Controls.Add(lblName);
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            TopMost = true;
            BackColor = Color.Black;
        }

        protected override bool ShowWithoutActivation
        {
            get { return true; }
        }

        /// <summary>
        /// Shows image (null for none) with file's name; y is the mouse's height in the list, which
        /// the window follows.
        /// </summary>
        public void SetImage(Image image, int y, string file)
        {
            pictureBox1.Image = image;
            lblName.Text = file;
            if (image != null) ClientSize = new Size(Math.Max(image.Width, 80), image.Height + lblName.Height);
            Location = new Point(left, Root.TempVar.MainForm.Top + y);
        }
    }
}
