/*
 * An error dialog with a read-only, scrollable copy of the error text and two choices; the caller
 * reads Exit after the form closes. Going on, Esc-less closing by the close box and the continue
 * button all leave Exit false.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MelvoBex.Dialog._1
{
    /// <summary>
    /// Shown after an unhandled error (Program.errorUp): the report has been sent; the user may go
    /// on working or quit (Exit).
    /// </summary>
    public class CollapseUpdate : Form
    {
        /// <summary>
        /// True when the user chose to quit.
        /// </summary>
        public bool Exit = false;
        public Label lblMsg;
        public TextBox txtError;
        public Button btnGoOn;
        public Button btnExit;

        /// <summary>
        /// Shows an empty error box.
        /// </summary>
        public CollapseUpdate() : this("")
        {
        }

        /// <param name="error">The report's text (WebClass.UpErrorMsgNew), shown for the user to copy.</param>
        public CollapseUpdate(string error)
        {
            InitializeComponent();
            txtError.Text = error;
        }

        private void btnGoOn_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            // Set before Close, so the flag already holds once the form has closed.
            Exit = true;
            Close();
        }

        private void InitializeComponent()
        {
            this.lblMsg = new Label();
            this.txtError = new TextBox();
            this.btnGoOn = new Button();
            this.btnExit = new Button();
            this.SuspendLayout();
            this.lblMsg.Location = new Point(12, 12);
            this.lblMsg.Size = new Size(400, 36);
            this.lblMsg.Text = "工具出现了异常，错误信息已经上报。\n可以继续使用，或者退出工具（未保存的内容会丢失）。";
            this.txtError.Location = new Point(12, 52);
            this.txtError.Multiline = true;
            this.txtError.ReadOnly = true;
            this.txtError.ScrollBars = ScrollBars.Vertical;
            this.txtError.Size = new Size(400, 120);
            this.btnGoOn.Location = new Point(236, 182);
            this.btnGoOn.Size = new Size(85, 25);
            this.btnGoOn.Text = "继续使用";
            this.btnGoOn.Click += new EventHandler(this.btnGoOn_Click);
            this.btnExit.Location = new Point(327, 182);
            this.btnExit.Size = new Size(85, 25);
            this.btnExit.Text = "退出";
            this.btnExit.Click += new EventHandler(this.btnExit_Click);
            this.ClientSize = new Size(424, 219);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.lblMsg, this.txtError, this.btnGoOn, this.btnExit });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "出错了";
            this.TopMost = true;
            this.ResumeLayout(false);
        }
    }
}
