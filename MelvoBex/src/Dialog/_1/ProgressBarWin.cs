/*
 * A fixed progress window with no control box, so the user cannot close it while it runs. The work
 * belongs to ProgressBarWin_F, which is created in the constructor with the project folder, the
 * resolution index and the asset flag, and which starts from the Load event.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MelvoBex.Dialog_F._1;

namespace MelvoBex.Dialog._1
{
    /// <summary>
    /// 导入素材：progress of the stock-asset copy into a new project; it closes itself when done.
    /// </summary>
    public class ProgressBarWin : Form
    {
        public ProgressBarWin_F function;
        public ProgressBar progressBar1;
        public Label label1;
        private IContainer components = null;

        /// <param name="dir">the new project's folder</param>
        /// <param name="size">the resolution's index in ProjectClass.GetScreenHash()</param>
        /// <param name="copyAssets">copy the stock pictures and sounds too</param>
        public ProgressBarWin(string dir, int size, bool copyAssets)
        {
            InitializeComponent();
            // Created after InitializeComponent, so label1 and progressBar1 already exist when the
            // helper is given this form.
            function = new ProgressBarWin_F(this, dir, size, copyAssets);
        }

        private void ProgressBarWin_Load(object sender, EventArgs e)
        {
            // Started from Load rather than from the constructor, so the window has been created
            // before the copy begins.
            function.load();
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
            this.label1 = new Label();
            this.progressBar1 = new ProgressBar();
            this.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 12);
            this.label1.Text = "正在导入素材：";
            this.progressBar1.Location = new Point(12, 34);
            this.progressBar1.Size = new Size(330, 20);
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(354, 66);
            this.ControlBox = false;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.progressBar1);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Name = "ProgressBarWin";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "新建工程";
            this.Load += new EventHandler(this.ProgressBarWin_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
