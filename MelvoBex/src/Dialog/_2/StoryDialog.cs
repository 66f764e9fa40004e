/*
 * Wraps a story tree view whose logic lives in StoryDialog_F. The form builds its controls,
 * creates the function object with itself and the start index, then forwards selection,
 * double-click and OK to it. The handlers are attached only after that object exists, and one
 * afterSelect call is made by hand for the node selected at that point.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DataStructure;
using MelvoBex.Control;
using MelvoBex.Dialog_F._2;

namespace MelvoBex.Dialog._2
{
    /// <summary>
    /// 选择剧情：picks a story map from a copy of the project's tree, with a preview of its scene.
    /// </summary>
    public class StoryDialog : Form
    {
        public StoryDialog_F function;
        public bool ok = false;
        public MapInfo returnMap;
        public StoryTreeView storyTree1;
        public Button btnOK;
        public Label label1;
        public PictureBox pictureBox1;
        private Button btnCancel;
        private IContainer components = null;

        public StoryDialog(int selectIndex)
        {
            InitializeComponent();
            function = new StoryDialog_F(this, selectIndex);
            // Wired after the tree is filled, so the selection made while filling reaches the
            // function class once, here.
            storyTree1.treeView1.AfterSelect += new TreeViewEventHandler(this.treeView1_AfterSelect);
            storyTree1.treeView1.DoubleClick += new EventHandler(this.treeView1_DoubleClick);
            TreeNode node = storyTree1.treeView1.SelectedNode;
            // With no selected node, null is passed as the tag.
            function.afterSelect(node == null ? null : node.Tag, EventArgs.Empty);
        }

        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            function.afterSelect(e.Node.Tag, e);
        }

        private void treeView1_DoubleClick(object sender, EventArgs e)
        {
            // A double-click with no selected node does nothing.
            if (storyTree1.treeView1.SelectedNode != null)
                function.doubleSelect(storyTree1.treeView1.SelectedNode.Tag);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            function.selectOk();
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
        /// 确定 starts disabled and this class never enables it; Enter and Esc map to OK and Cancel
        /// through AcceptButton and CancelButton.
        /// </summary>
        private void InitializeComponent()
        {
            this.storyTree1 = new StoryTreeView();
            this.pictureBox1 = new PictureBox();
            this.label1 = new Label();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.storyTree1.Location = new Point(12, 12);
            this.storyTree1.Size = new Size(200, 300);
            this.pictureBox1.BackColor = Color.Black;
            this.pictureBox1.Location = new Point(222, 12);
            this.pictureBox1.Size = new Size(240, 180);
            this.label1.Location = new Point(222, 202);
            this.label1.Size = new Size(240, 40);
            this.btnOK.Enabled = false;
            this.btnOK.Location = new Point(310, 289);
            this.btnOK.Size = new Size(72, 23);
            this.btnOK.Text = "确定";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.Location = new Point(390, 289);
            this.btnCancel.Size = new Size(72, 23);
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(474, 324);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.storyTree1, this.pictureBox1, this.label1, this.btnOK, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StoryDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "选择剧情";
            this.ResumeLayout(false);
        }
    }
}
