/*
 * Modal dialog that shows terms text read-only and records whether 同意 was pressed. The Cancel key
 * goes to btnRefuse, and closing the window leaves accept false.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MelvoBex.Mall
{
    /// <summary>
    /// Shows the author's terms of a goods item (its Extra) before a skin is used; AcceptOrNot()
    /// tells whether the user agreed.
    /// </summary>
    public class AuthorCopyright : Form
    {
        /// <summary>
        /// Stays false unless 同意 is pressed, so any other way of closing counts as refusal.
        /// </summary>
        private bool accept = false;
        private TextBox txtCopyright;
        private Button btnAccept;
        private Button btnRefuse;

        public AuthorCopyright(string copyright)
        {
            InitializeComponent();
            txtCopyright.Text = copyright;
        }

        public bool AcceptOrNot()
        {
            return accept;
        }

        private void btnAccept_Click(object sender, EventArgs e)
        {
            accept = true;
            Close();
        }

        private void btnRefuse_Click(object sender, EventArgs e)
        {
            accept = false;
            Close();
        }

        private void InitializeComponent()
        {
            this.txtCopyright = new TextBox();
            this.btnAccept = new Button();
            this.btnRefuse = new Button();
            this.SuspendLayout();
            this.txtCopyright.Location = new Point(12, 12);
            this.txtCopyright.Multiline = true;
            this.txtCopyright.ReadOnly = true;
            this.txtCopyright.ScrollBars = ScrollBars.Vertical;
            this.txtCopyright.Size = new Size(360, 180);
            this.btnAccept.Location = new Point(216, 204);
            this.btnAccept.Size = new Size(75, 25);
            this.btnAccept.Text = "同意";
            this.btnAccept.Click += new EventHandler(this.btnAccept_Click);
            this.btnRefuse.Location = new Point(297, 204);
            this.btnRefuse.Size = new Size(75, 25);
            this.btnRefuse.Text = "不同意";
            this.btnRefuse.Click += new EventHandler(this.btnRefuse_Click);
            this.AcceptButton = this.btnAccept;
            this.CancelButton = this.btnRefuse;
            this.ClientSize = new Size(384, 241);
            this.Controls.Add(this.txtCopyright);
            this.Controls.Add(this.btnAccept);
            this.Controls.Add(this.btnRefuse);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "作者版权声明";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
