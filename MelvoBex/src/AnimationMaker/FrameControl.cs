/*
 * Shows one frame of an action as a thumbnail with its number and its hold time. The fields are
 * public, so the frame editors set the image, label and count directly. When the mouse rests on
 * the thumbnail, the control decodes the full frame from bytes kept in the image's Tag, if any. It
 * then raises MouseHandedCurrentImageEvent with that image and the screen position of the mouse.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MelvoBex.Root;

namespace MelvoBex.AnimationMaker
{
    /// <summary>
    /// One frame of an action in the frame editors: its thumbnail (pbShow), its hold time in
    /// frames (txbFrame) and its number (labCount). Resting the mouse on the thumbnail raises
    /// MouseHandedCurrentImageEvent with the full-size frame.
    /// </summary>
    public class FrameControl : UserControl
    {
        /// <summary>
        /// Its Image.Tag may carry the frame's encoded bytes, which the hover handler decodes.
        /// </summary>
        public PictureBox pbShow;
        /// <summary>
        /// Hold time in frames, from 0 to 9999 as set in InitializeComponent.
        /// </summary>
        public NumericUpDown txbFrame;
        public Label labCount;
        public Label label1;
        private IContainer components = null;

        public event EventHandler<MouseHandEventArgs> MouseHandedCurrentImageEvent;

        public FrameControl()
        {
            InitializeComponent();
        }

        private void pbShow_MouseHover(object sender, EventArgs e)
        {
            // With no image or no subscriber there is nothing to preview, so no event is raised.
            if (pbShow.Image == null || MouseHandedCurrentImageEvent == null) return;
            // The thumbnail's Tag holds the frame's own bytes; without them the thumbnail is shown.
            byte[] bytes = pbShow.Image.Tag as byte[];
            // Decodes a new bitmap on each hover; this control keeps no reference to it, so it
            // belongs to the handler.
            Image view = bytes != null ? ImageClass.BytesToBitmap(bytes) : null;
            // MousePosition is in screen coordinates, so a handler can place a preview window
            // without converting.
            MouseHandedCurrentImageEvent(this, new MouseHandEventArgs(view ?? pbShow.Image, MousePosition));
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
            this.pbShow = new PictureBox();
            this.txbFrame = new NumericUpDown();
            this.labCount = new Label();
            this.label1 = new Label();
            ((ISupportInitialize)(this.pbShow)).BeginInit();
            ((ISupportInitialize)(this.txbFrame)).BeginInit();
            this.SuspendLayout();
            // pbShow
            this.pbShow.BorderStyle = BorderStyle.FixedSingle;
            this.pbShow.Location = new Point(4, 4);
            this.pbShow.Name = "pbShow";
            this.pbShow.Size = new Size(144, 84);
            this.pbShow.SizeMode = PictureBoxSizeMode.CenterImage;
            this.pbShow.TabIndex = 0;
            this.pbShow.TabStop = false;
            this.pbShow.MouseHover += new EventHandler(this.pbShow_MouseHover);
            // labCount
            this.labCount.AutoSize = true;
            this.labCount.Location = new Point(4, 96);
            this.labCount.Name = "labCount";
            this.labCount.TabIndex = 1;
            this.labCount.Text = "图 1";
            // label1
            this.label1.AutoSize = true;
            this.label1.Location = new Point(44, 96);
            this.label1.Name = "label1";
            this.label1.TabIndex = 2;
            this.label1.Text = "停留帧数：";
            // txbFrame
            this.txbFrame.Location = new Point(104, 92);
            this.txbFrame.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            this.txbFrame.Name = "txbFrame";
            this.txbFrame.Size = new Size(44, 21);
            this.txbFrame.TabIndex = 3;
            // FrameControl
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.txbFrame);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.labCount);
            this.Controls.Add(this.pbShow);
            this.Name = "FrameControl";
            this.Size = new Size(152, 116);
            ((ISupportInitialize)(this.pbShow)).EndInit();
            ((ISupportInitialize)(this.txbFrame)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

    /// <summary>
    /// The frame to preview and the screen point where the mouse rests on it.
    /// </summary>
    public class MouseHandEventArgs : EventArgs
    {
        /// <summary>
        /// Either a freshly decoded frame or the thumbnail itself.
        /// </summary>
        public Image ViewImage;
        /// <summary>
        /// Screen coordinates of the mouse when the hover fired.
        /// </summary>
        public Point CurrentMousePostion;

        public MouseHandEventArgs(Image viewImage, Point currentMousePostion)
        {
            ViewImage = viewImage;
            CurrentMousePostion = currentMousePostion;
        }
    }
}
