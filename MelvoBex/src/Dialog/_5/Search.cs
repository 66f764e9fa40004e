/*
 * Collects a search text and a control-code option for the project's dialogues and leaves the
 * search to a Search_F built with this form. Both fields start from the last search kept in
 * TempVar. 查找 or Enter runs Search_F.search, and 取消 or Escape closes the window.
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
    /// 查找：finds a text in every dialogue of the project and lists the hits in SearchResult.
    /// </summary>
    public class Search : Form
    {
        public Search_F function;
        public TextBox txtSearchText;
        public CheckBox chbHigh;
        private Label label1;
        private Button btnSearch;
        private Button btnCancel;
        private IContainer components = null;

        public Search()
        {
            InitializeComponent();
            // Built after InitializeComponent, so the public controls exist when Search_F receives
            // the form.
            function = new Search_F(this);
            txtSearchText.Text = TempVar.beforeSerachText;
            chbHigh.Checked = TempVar.beforeSerachHigh;
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            function.search();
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
        /// Enter runs the search (AcceptButton) and Escape closes the window (CancelButton).
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.txtSearchText = new TextBox();
            this.chbHigh = new CheckBox();
            this.btnSearch = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 15);
            this.label1.Text = "查找内容：";
            this.txtSearchText.Location = new Point(80, 12);
            this.txtSearchText.Size = new Size(230, 21);
            this.chbHigh.AutoSize = true;
            this.chbHigh.Location = new Point(14, 44);
            this.chbHigh.Text = "包含控制符";
            this.btnSearch.Location = new Point(159, 70);
            this.btnSearch.Size = new Size(72, 23);
            this.btnSearch.Text = "查找";
            this.btnSearch.Click += new EventHandler(this.btnSearch_Click);
            this.btnCancel.Location = new Point(238, 70);
            this.btnCancel.Size = new Size(72, 23);
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.AcceptButton = this.btnSearch;
            this.CancelButton = this.btnCancel;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(324, 104);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.label1, this.txtSearchText, this.chbHigh, this.btnSearch, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Search";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "查找";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
