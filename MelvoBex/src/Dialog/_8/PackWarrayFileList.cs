using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace MelvoBex.Dialog._8
{
    /// <summary>
    /// 文件大小提示: the project's files and their sizes before packing; is_close stays true unless
    /// the user goes on.
    /// </summary>
    public class PackWarrayFileList : Form
    {
        /// <summary>
        /// A file and its size text: MakePack_New's check row with the size as its message.
        /// </summary>
        public class DataItem : Dialog._11.MakePack_New.DataItem
        {
            public DataItem(string file, string size) : base(file, size) { }
        }

        public bool is_close = true;
        private Label label1;
        private DataGridView dataGridView1;
        private Button btnGo;
        private Button btnCancel;

        public PackWarrayFileList(List<DataItem> list)
        {
            InitializeComponent();
            foreach (DataItem item in list)
                dataGridView1.Rows.Add(item.file, item.msg);
        }

        private void btnGo_Click(object sender, EventArgs e)
        {
            is_close = false;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.dataGridView1 = new DataGridView();
            this.btnGo = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.label1.Location = new Point(12, 12);
            this.label1.Size = new Size(460, 30);
            this.label1.Text = "打包将上传下列文件，文件越大，玩家下载越慢。确认后继续打包。";
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.BackgroundColor = Color.White;
            this.dataGridView1.Columns.Add("file", "文件");
            this.dataGridView1.Columns.Add("size", "大小");
            this.dataGridView1.Columns[0].Width = 340;
            this.dataGridView1.Columns[1].Width = 90;
            this.dataGridView1.Location = new Point(12, 44);
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.Size = new Size(460, 250);
            this.btnGo.Location = new Point(316, 302);
            this.btnGo.Size = new Size(75, 25);
            this.btnGo.Text = "继续打包";
            this.btnGo.Click += new EventHandler(this.btnGo_Click);
            this.btnCancel.Location = new Point(397, 302);
            this.btnCancel.Size = new Size(75, 25);
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.ClientSize = new Size(484, 338);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.label1, this.dataGridView1, this.btnGo, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "文件大小提示";
            this.ResumeLayout(false);
        }
    }
}
