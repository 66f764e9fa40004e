/*
 * Hosts the story tree and its two-item right-click menu, and forwards each selection and menu
 * event to a StoryTreeView_F created in the constructor, which does all of the work.
 */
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
        public ContextMenuStrip contextMenuStrip1;
        public ToolStripMenuItem addMenu;
        public ToolStripMenuItem renameMenu;
        private IContainer components = null;

        public StoryTreeView()
        {
            InitializeComponent();
            // Created after InitializeComponent so that StoryTreeView_F can reach treeView1 and
            // the menu items through this control.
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

        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            function.menuOpening(e);
        }

        private void addMenu_Click(object sender, EventArgs e)
        {
            // Both menu items open the same dialog: true asks for a new story under the selected
            // node, and false renames the selected story.
            function.addMap(true);
        }

        private void renameMenu_Click(object sender, EventArgs e)
        {
            function.addMap(false);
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
            this.components = new Container();
            this.treeView1 = new TreeView();
            this.contextMenuStrip1 = new ContextMenuStrip(this.components);
            this.addMenu = new ToolStripMenuItem();
            this.renameMenu = new ToolStripMenuItem();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // treeView1
            // 
            this.treeView1.Dock = DockStyle.Fill;
            this.treeView1.HideSelection = false;
            this.treeView1.Name = "treeView1";
            this.treeView1.BeforeSelect += new TreeViewCancelEventHandler(this.treeView1_BeforeSelect);
            this.treeView1.AfterSelect += new TreeViewEventHandler(this.treeView1_AfterSelect);
            this.treeView1.ContextMenuStrip = this.contextMenuStrip1;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new ToolStripItem[] { this.addMenu, this.renameMenu });
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Opening += new CancelEventHandler(this.contextMenuStrip1_Opening);
            this.addMenu.Name = "addMenu";
            this.addMenu.Text = "新建剧情";
            this.addMenu.Click += new EventHandler(this.addMenu_Click);
            this.renameMenu.Name = "renameMenu";
            this.renameMenu.Text = "重命名";
            this.renameMenu.Click += new EventHandler(this.renameMenu_Click);
            // 
            // StoryTreeView
            // 
            this.Controls.Add(this.treeView1);
            this.Name = "StoryTreeView";
            this.Size = new System.Drawing.Size(200, 300);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
