/*
 * A fixed modal dialog with one number box, from 0 to 9999 and starting at 5; the caller reads
 * RETURN after it closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MelvoBex.AnimationMaker
{
    /// <summary>
    /// Asks for the hold time, in frames, to give every frame of an action. RETURN is the number
    /// entered, or -1 when the dialog is cancelled.
    /// </summary>
    public class NumDialog : Form
    {
        public int RETURN = -1;

        private Label label1;
        private NumericUpDown numFrame;
        private Button btnOk;
        private Button btnCancel;
        private IContainer components = null;

        public NumDialog()
        {
            InitializeComponent();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Close leaves a modal form's DialogResult as Cancel, so callers tell OK from cancel
            // by RETURN rather than by ShowDialog's result.
            RETURN = (int)numFrame.Value;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Escape also lands here, since btnCancel is the form's CancelButton.
            RETURN = -1;
            Close();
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
            this.label1 = new Label();
            this.numFrame = new NumericUpDown();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            ((ISupportInitialize)(this.numFrame)).BeginInit();
            this.SuspendLayout();
            // label1
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 17);
            this.label1.Name = "label1";
            this.label1.TabIndex = 0;
            this.label1.Text = "每帧停留帧数：";
            // numFrame
            this.numFrame.Location = new Point(107, 13);
            this.numFrame.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            this.numFrame.Name = "numFrame";
            this.numFrame.Size = new Size(80, 21);
            this.numFrame.TabIndex = 1;
            this.numFrame.Value = new decimal(new int[] { 5, 0, 0, 0 });
            // btnOk
            this.btnOk.Location = new Point(31, 46);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(75, 23);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "确定";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // btnCancel
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(112, 46);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // NumDialog
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(204, 81);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.numFrame);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NumDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "统一帧数";
            ((ISupportInitialize)(this.numFrame)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
