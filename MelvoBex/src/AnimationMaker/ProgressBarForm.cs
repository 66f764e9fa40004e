/*
 * A fixed dialog with a bar and a percentage label and no control box, so it offers no close
 * button of its own. The form does nothing by itself and only changes when Increase is called.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MelvoBex.AnimationMaker
{
    /// <summary>
    /// Modal progress window shown while a BackgroundWorker converts images; the worker's
    /// ProgressChanged handler moves it with Increase and CompleteWork closes it.
    /// </summary>
    public class ProgressBarForm : Form
    {
        private ProgressBar progressBar1;
        private Label label1;
        private IContainer components = null;

        public ProgressBarForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows value (0-100) as the bar's position and as a percentage.
        /// </summary>
        public void Increase(int value)
        {
            // Clamps to the bar's range (0-100 by default): 120 shows as 100% and -5 as 0%.
            // Setting Value outside that range would throw.
            value = Math.Max(progressBar1.Minimum, Math.Min(progressBar1.Maximum, value));
            progressBar1.Value = value;
            label1.Text = "处理中……" + value + "%";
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
            this.progressBar1 = new ProgressBar();
            this.label1 = new Label();
            this.SuspendLayout();
            // progressBar1
            this.progressBar1.Location = new Point(12, 32);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new Size(300, 20);
            this.progressBar1.TabIndex = 0;
            // label1
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 11);
            this.label1.Name = "label1";
            this.label1.TabIndex = 1;
            this.label1.Text = "处理中……0%";
            // ProgressBarForm
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(324, 66);
            this.ControlBox = false;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.progressBar1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "ProgressBarForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "请稍候";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
