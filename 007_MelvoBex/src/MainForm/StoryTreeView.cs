using System;
using System.ComponentModel;
using System.Windows.Forms;
using MelvoBex.Control_F;

namespace MelvoBex.Control
{
    /// <summary>
    /// The story tree: the project's name at the root, its maps (scenes) below, nested by
    /// Parent_id. Each map node carries its MapInfo in Tag. StoryTreeView_F does the work.
    /// </summary>
    public class StoryTreeView : UserControl
    {
        public TreeView treeView1;
        public StoryTreeView_F function;
        private IContainer components = null;

        public StoryTreeView()
        {
            InitializeComponent();
            function = new StoryTreeView_F(this);
        }

        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            function.afterSelect(e.Node);
        }

        private void treeView1_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            function.beforeSelect();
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
            this.treeView1 = new TreeView();
            this.SuspendLayout();
            // 
            // treeView1
            // 
            this.treeView1.Dock = DockStyle.Fill;
            this.treeView1.HideSelection = false;
            this.treeView1.Name = "treeView1";
            this.treeView1.BeforeSelect += new TreeViewCancelEventHandler(this.treeView1_BeforeSelect);
            this.treeView1.AfterSelect += new TreeViewEventHandler(this.treeView1_AfterSelect);
            // 
            // StoryTreeView
            // 
            this.Controls.Add(this.treeView1);
            this.Name = "StoryTreeView";
            this.Size = new System.Drawing.Size(200, 300);
            this.ResumeLayout(false);
        }
    }
}
