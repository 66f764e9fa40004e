/*
 * A topmost, borderless window with no taskbar entry, filled by a zooming picture box. Setting
 * CurrentViewImage resizes the client area to fit the image. Moving the pointer onto the picture
 * only hides the window, so the same instance can be shown again.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MelvoBex.AnimationMaker
{
    /// <summary>
    /// Borderless window that shows one frame at its own size, at most 400 pixels on a side, next
    /// to the mouse; it hides itself when the mouse enters it.
    /// </summary>
    public class ImageViewWindow : Form
    {
        private PictureBox pbView;
        private IContainer components = null;

        public ImageViewWindow()
        {
            InitializeComponent();
        }

        public Image CurrentViewImage
        {
            get { return pbView.Image; }
            set
            {
                pbView.Image = value;
                // A null image clears the picture but leaves the window at its previous size.
                if (value == null) return;
                // The zoom only shrinks, never enlarges: an 800×200 image gives min(1, 400/800) =
                // 0.5, so the window becomes 400×100, while a 300×100 image keeps zoom 1.
                float zoom = Math.Min(1f, 400f / Math.Max(value.Width, value.Height));
                // Math.Max keeps each side at least one pixel for very thin images.
                ClientSize = new Size(Math.Max(1, (int)(value.Width * zoom)), Math.Max(1, (int)(value.Height * zoom)));
            }
        }

        private void pbView_MouseEnter(object sender, EventArgs e)
        {
            Hide();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.pbView = new PictureBox();
            ((ISupportInitialize)(this.pbView)).BeginInit();
            this.SuspendLayout();
            // pbView
            this.pbView.Dock = DockStyle.Fill;
            this.pbView.Name = "pbView";
            this.pbView.SizeMode = PictureBoxSizeMode.Zoom;
            this.pbView.TabIndex = 0;
            this.pbView.TabStop = false;
            this.pbView.MouseEnter += new EventHandler(this.pbView_MouseEnter);
            // ImageViewWindow
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.White;
            this.ClientSize = new Size(200, 150);
            this.Controls.Add(this.pbView);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "ImageViewWindow";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.TopMost = true;
            ((ISupportInitialize)(this.pbView)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
