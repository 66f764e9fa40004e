/*
 * A fixed notice box: the caller fills the public info label, and 确定, which is also the accept
 * button, ends ShowDialog with OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MelvoBex.Dialog._1
{
    /// <summary>
    /// Shown at start when the system's font size or scaling is not the default
    /// (MelvoBex_F.judgeSystemFont); info lists what was found.
    /// </summary>
    public class SetSystemFontDialog : Form
    {
        public Label info;
        private Button btnOk;

        public SetSystemFontDialog()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.info = new Label();
            this.btnOk = new Button();
            this.SuspendLayout();
            this.info.Location = new Point(16, 16);
            this.info.Size = new Size(300, 110);
            this.btnOk.DialogResult = DialogResult.OK;
            this.btnOk.Location = new Point(241, 132);
            this.btnOk.Size = new Size(75, 25);
            this.btnOk.Text = "确定";
            this.AcceptButton = this.btnOk;
            this.ClientSize = new Size(332, 170);
            this.Controls.Add(this.info);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "提示";
            this.ResumeLayout(false);
        }
    }
}
