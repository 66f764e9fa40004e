/*
 * A double-buffered user control that draws nothing itself; it forwards its paint, mouse-move,
 * mouse-leave and click events to a ToolGuide_F helper built with a reference to this control.
 */
using MelvoBex.Control_F;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MelvoBex.Control
{
    public class ToolGuide : UserControl
    {
        private ToolGuide_F function;

        private IContainer components = null;

        /// <summary>
        /// InitializeComponent runs first so the handlers are wired; the helper is then created and
        /// its button images are loaded before it handles any event.
        /// </summary>
        public ToolGuide()
        {
            InitializeComponent();
            function = new ToolGuide_F(this);
            function.buttonImageInit();
        }

        private void ToolGuide_Paint(object sender, PaintEventArgs e)
        {
            function.Draw(e.Graphics);
        }

        private void ToolGuide_MouseMove(object sender, MouseEventArgs e)
        {
            function.MouseMove(e);
        }

        private void ToolGuide_MouseLeave(object sender, EventArgs e)
        {
            function.MouseLeave();
        }

        private void ToolGuide_Click(object sender, EventArgs e)
        {
            function.Click();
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
            this.SuspendLayout();
            // 
            // ToolGuide
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.DoubleBuffered = true;
            this.Name = "ToolGuide";
            this.Size = new Size(215, 77);
            this.Click += new EventHandler(this.ToolGuide_Click);
            this.Paint += new PaintEventHandler(this.ToolGuide_Paint);
            this.MouseLeave += new EventHandler(this.ToolGuide_MouseLeave);
            this.MouseMove += new MouseEventHandler(this.ToolGuide_MouseMove);
            this.ResumeLayout(false);
        }
    }
}
