/*
 * A list panel whose right-click menu does no work itself. Add and Remove only raise AddControl
 * and DeleteControl, leaving the adding and removing of rows to whoever handles those events.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MelvoBex.FloatButton
{
    /// <summary>
    /// The scrolling panel that holds FBEditForm's button rows. Its right-click menu asks the form
    /// to add or remove a button through AddControl and DeleteControl.
    /// </summary>
    public class FBControlList : UserControl
    {
        public event EventHandler AddControl;
        public event EventHandler DeleteControl;

        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem addMenu;
        private ToolStripMenuItem delMenu;
        private IContainer components = null;

        public FBControlList()
        {
            InitializeComponent();
        }

        private void addMenu_Click(object sender, EventArgs e)
        {
            // With no subscriber, the menu item does nothing.
            if (AddControl != null) AddControl(this, e);
        }

        private void delMenu_Click(object sender, EventArgs e)
        {
            if (DeleteControl != null) DeleteControl(this, e);
        }

        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            // Remove is enabled only while the panel holds at least one child control, and this is
            // checked again each time the menu opens.
            delMenu.Enabled = Controls.Count > 0;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.contextMenuStrip1 = new ContextMenuStrip(this.components);
            this.addMenu = new ToolStripMenuItem();
            this.delMenu = new ToolStripMenuItem();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // contextMenuStrip1
            this.contextMenuStrip1.Items.AddRange(new ToolStripItem[] { this.addMenu, this.delMenu });
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Opening += new CancelEventHandler(this.contextMenuStrip1_Opening);
            // addMenu
            this.addMenu.Name = "addMenu";
            this.addMenu.Text = "添加";
            this.addMenu.Click += new EventHandler(this.addMenu_Click);
            // delMenu
            this.delMenu.Name = "delMenu";
            this.delMenu.Text = "移除";
            this.delMenu.Click += new EventHandler(this.delMenu_Click);
            // FBControlList
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ContextMenuStrip = this.contextMenuStrip1;
            this.Name = "FBControlList";
            this.Size = new Size(168, 343);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
