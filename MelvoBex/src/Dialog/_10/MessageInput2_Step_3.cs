using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace MelvoBex.Dialog._10
{
    /// <summary>
    /// 批量导入第二步: the pages made from the text, to check and edit before they become events.
    /// </summary>
    public class MessageInput2_Step_3 : UserControl
    {
        public OrangeMini orangeMini1;
        private Label lblTotal;
        private Label label1;

        public MessageInput2_Step_3()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows how many pages, stories and speakers there are.
        /// </summary>
        public void getTotolShow()
        {
            int stories = 0;
            List<string> names = new List<string>();
            foreach (DataGridViewRow row in orangeMini1.Rows)
            {
                // Convert.ToString gives "" for a null cell, so empty cells are not counted. Each
                // row that names a story counts as one story.
                if (System.Convert.ToString(row.Cells["colStory"].Value) != "") stories++;
                string name = System.Convert.ToString(row.Cells["colName"].Value);
                // Speakers are counted once each, with exact string match. Rows named A, B, A give
                // 2.
                if (name != "" && !names.Contains(name)) names.Add(name);
            }
            lblTotal.Text = "共 " + orangeMini1.Rows.Count + " 页，" + stories + " 段剧情，" + names.Count + " 个角色";
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.lblTotal = new Label();
            this.orangeMini1 = new OrangeMini();
            this.SuspendLayout();
            this.label1.Dock = DockStyle.Top;
            this.label1.Height = 22;
            this.label1.Text = "检查每一页的内容，可直接修改剧情、BGM、背景（文件名）、姓名和文本，点击【完成】生成事件。";
            this.label1.TextAlign = ContentAlignment.MiddleLeft;
            this.lblTotal.Dock = DockStyle.Bottom;
            this.lblTotal.Height = 22;
            this.lblTotal.TextAlign = ContentAlignment.MiddleLeft;
            this.orangeMini1.Dock = DockStyle.Fill;
            this.Controls.Add(this.orangeMini1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblTotal);
            this.Name = "MessageInput2_Step_3";
            this.Size = new Size(875, 600);
            this.ResumeLayout(false);
        }
    }
}
