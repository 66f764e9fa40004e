/*
 * Draws a title and a message body inside a bordered, double-buffered control. The text lives in
 * static fields that all instances share. setMsg updates that text and repaints whichever instance
 * was constructed last.
 */
using MelvoBex.Root;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MelvoBex.Control
{
    public class EventMsg : UserControl
    {
        /// <summary>
        /// Every constructor call sets this, so setMsg repaints only the newest instance and needs
        /// at least one instance to have been constructed.
        /// </summary>
        static EventMsg em;

        private IContainer components = null;

        public EventMsg()
            : base()
        {
            InitializeComponent();
            em = this;
        }

        static string title = "";
        static string msg = "";
        public static void setMsg(string t, string m)
        {
            EventMsg.title = t;
            EventMsg.msg = m;
            em.Refresh();
        }

        private void EventMsg_Paint(object sender, PaintEventArgs e)
        {
            Font tf = new Font("宋体", 12, FontStyle.Bold);
            Font f = new Font("宋体", 9);
            Size s = ImageClass.getTextSize(e.Graphics, title, tf);
            // The title is centred horizontally: its measured width is subtracted from the control
            // width and the result is halved. It sits at y = 10, and the body starts below it at
            // (10, 40).
            e.Graphics.DrawString(title, tf, new SolidBrush(Color.Black), new PointF(((this.Width - s.Width) / 2), 10));
            ImageClass.DrawTextN(e.Graphics, msg, Color.Black, f, 10, 40, false);

        }

        private void EventMsg_Resize(object sender, EventArgs e)
        {
            this.Refresh();
        }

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
            this.SuspendLayout();
            // 
            // EventMsg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.DoubleBuffered = true;
            this.Name = "EventMsg";
            this.Size = new System.Drawing.Size(275, 161);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.EventMsg_Paint);
            this.Resize += new System.EventHandler(this.EventMsg_Resize);
            this.ResumeLayout(false);

        }
    }
}
