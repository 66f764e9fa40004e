/*
 * A dialog for creating a story map or renaming one, with a read-only ID box and an editable name
 * box. The form holds no logic of its own: it hands itself to an AddMap_F helper, which runs on
 * Load and when OK is pressed by click or by Enter through AcceptButton. Cancel or Esc only closes
 * the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MelvoBex.Control;
using MelvoBex.Dialog_F._1;

namespace MelvoBex.Dialog._1
{
    /// <summary>
    /// 新建剧情 / 重命名：a new story map under the tree's current node, or a new name for it.
    /// </summary>
    public class AddMap : Form
    {
        public AddMap_F function;
        public StoryTreeView storyTree;
        /// <summary>
        /// True to create a map, false to rename; the helper can read it because it gets this form.
        /// </summary>
        public bool isAdd;
        public bool isOk = false;
        public TextBox txtID;
        public TextBox txtName;
        private Label label1;
        private Label label2;
        private Button btnOk;
        private Button btnCancel;
        private IContainer components = null;

        public AddMap(StoryTreeView storyTree, bool isAdd)
        {
            InitializeComponent();
            // AddMap_F reads the tree's current node when it is created.
            this.storyTree = storyTree;
            this.isAdd = isAdd;
            // Created last, after storyTree and isAdd are set, because the helper is given this
            // form.
            function = new AddMap_F(this);
        }

        private void AddMap_Load(object sender, EventArgs e)
        {
            function.load();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // OK has no DialogResult, so clicking it does not close the form; closing is left to
            // the helper's add.
            function.add();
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
            this.txtID = new TextBox();
            this.label2 = new Label();
            this.txtName = new TextBox();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 15);
            this.label1.Text = "剧情ID：";
            this.txtID.Location = new Point(80, 12);
            this.txtID.ReadOnly = true;
            this.txtID.Size = new Size(180, 21);
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 44);
            this.label2.Text = "剧情名称：";
            this.txtName.Location = new Point(80, 41);
            this.txtName.Size = new Size(180, 21);
            this.btnOk.Location = new Point(108, 74);
            this.btnOk.Size = new Size(72, 23);
            this.btnOk.Text = "确定";
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            this.btnCancel.Location = new Point(188, 74);
            this.btnCancel.Size = new Size(72, 23);
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(274, 108);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.label1, this.txtID, this.label2, this.txtName, this.btnOk, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddMap";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "新建剧情";
            this.Load += new EventHandler(this.AddMap_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
