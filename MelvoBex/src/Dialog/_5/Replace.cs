/*
 * Collects the find and replace texts for the project's dialogues and leaves the replacing to a
 * Replace_F built with this form, which gets access to the public text boxes and check box. 替换
 * calls replace(false) and 全部替换 calls replace(true). The fields start from the last search kept in
 * TempVar, the same values Search starts from.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MelvoBex.Dialog_F._5;
using MelvoBex.Root;

namespace MelvoBex.Dialog._5
{
    /// <summary>
    /// 替换：replaces a text in every dialogue of the project; the work is Replace_F's.
    /// </summary>
    public class Replace : Form
    {
        public Replace_F function;
        public TextBox txtSearchText;
        public TextBox txtReplace;
        public CheckBox chbHigh;
        private Label label1;
        private Label label2;
        private Button btnReplace;
        private Button btnReplaceAll;
        private Button btnCancel;
        private IContainer components = null;

        public Replace()
        {
            InitializeComponent();
            // Built after InitializeComponent, so the controls already exist when Replace_F
            // receives the form.
            function = new Replace_F(this);
            // The last search is offered again.
            txtSearchText.Text = TempVar.beforeSerachText;
            // The control-code option comes back from the same shared state as the text.
            chbHigh.Checked = TempVar.beforeSerachHigh;
        }

        private void btnReplace_Click(object sender, EventArgs e)
        {
            function.replace(false);
        }

        private void btnReplaceAll_Click(object sender, EventArgs e)
        {
            function.replace(true);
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

        /// <summary>
        /// Only Escape is bound (CancelButton); there is no AcceptButton, so Enter runs no
        /// replacement.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.txtSearchText = new TextBox();
            this.label2 = new Label();
            this.txtReplace = new TextBox();
            this.chbHigh = new CheckBox();
            this.btnReplace = new Button();
            this.btnReplaceAll = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 15);
            this.label1.Text = "查找内容：";
            this.txtSearchText.Location = new Point(80, 12);
            this.txtSearchText.Size = new Size(230, 21);
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 44);
            this.label2.Text = "替换为：";
            this.txtReplace.Location = new Point(80, 41);
            this.txtReplace.Size = new Size(230, 21);
            this.chbHigh.AutoSize = true;
            this.chbHigh.Location = new Point(14, 72);
            this.chbHigh.Text = "包含控制符";
            this.btnReplace.Location = new Point(80, 100);
            this.btnReplace.Size = new Size(72, 23);
            this.btnReplace.Text = "替换";
            this.btnReplace.Click += new EventHandler(this.btnReplace_Click);
            this.btnReplaceAll.Location = new Point(159, 100);
            this.btnReplaceAll.Size = new Size(72, 23);
            this.btnReplaceAll.Text = "全部替换";
            this.btnReplaceAll.Click += new EventHandler(this.btnReplaceAll_Click);
            this.btnCancel.Location = new Point(238, 100);
            this.btnCancel.Size = new Size(72, 23);
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.CancelButton = this.btnCancel;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(324, 134);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.label1, this.txtSearchText, this.label2, this.txtReplace, this.chbHigh,
                this.btnReplace, this.btnReplaceAll, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Replace";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "替换";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
