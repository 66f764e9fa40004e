/*
 * Edits one whole number between 1 and 9999. num holds the starting value until OK replaces it and
 * sets ok; Cancel or closing leaves both unchanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MelvoBex.Dialog._2
{
    /// <summary>
    /// 更改最大值：asks for a new count, starting at the current one.
    /// </summary>
    public class NumberDialog : Form
    {
        public bool ok = false;
        public int num;
        private NumericUpDown nudNum;
        private Label label1;
        private Button btnOk;
        private Button btnCancel;
        private IContainer components = null;

        public NumberDialog(int num)
        {
            InitializeComponent();
            this.num = num;
            // NumericUpDown throws on a Value outside its range, so the start is clamped first: 0
            // shows as 1, 12000 as 9999.
            nudNum.Value = Math.Max(nudNum.Minimum, Math.Min(nudNum.Maximum, num));
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            num = (int)nudNum.Value;
            ok = true;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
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
            this.nudNum = new NumericUpDown();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 15);
            this.label1.Text = "最大值：";
            this.nudNum.Location = new Point(70, 12);
            this.nudNum.Maximum = 9999;
            this.nudNum.Minimum = 1;
            this.nudNum.Size = new Size(100, 21);
            this.btnOk.Location = new Point(20, 44);
            this.btnOk.Size = new Size(72, 23);
            this.btnOk.Text = "确定";
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            this.btnCancel.Location = new Point(98, 44);
            this.btnCancel.Size = new Size(72, 23);
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(184, 78);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.label1, this.nudNum, this.btnOk, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NumberDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "更改最大值";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
