/*
 * A cloud-disk window with an owner-drawn list of views on the left. The right-hand panel shows a
 * grid of files, a grid of upload tasks or a picture, and a bottom strip holds a count, a progress
 * area painted on demand and a label. Every event handler forwards to the CloudDisk_F helper,
 * which is given this form and so reaches its public controls. The constructor sets the check box
 * before the helper exists and selects a view only after it does.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MelvoBex.Dialog_F._1;

namespace MelvoBex.Dialog._1
{
    /// <summary>
    /// 云盘：the files on the user's cloud disk, the running and the finished uploads, and the used
    /// space; the work is CloudDisk_F's.
    /// </summary>
    public class CloudDisk : Form
    {
        public CloudDisk_F function;
        public ListBox listBox1;
        public DataGridView FileData;
        public DataGridView missionData;
        public ContextMenuStrip contextMenuStrip1;
        public ToolStripMenuItem delMenu;
        public ToolStripMenuItem openFile;
        public ToolStripMenuItem openFolder;
        public ContextMenuStrip contextMenuStrip2;
        public ToolStripMenuItem ReStart;
        public ToolStripMenuItem ReStartAll;
        public CheckBox chbShowCurrent;
        public Label lblCount;
        public Label lblShow;
        public PictureBox pictureBox2;
        private Panel panelGrid;
        private Panel panelProgress;
        private IContainer components = null;

        /// <param name="showCurrent">list only the open project's files</param>
        public CloudDisk(bool showCurrent)
        {
            InitializeComponent();
            // Set before the helper exists, so a CheckedChanged raised here (only when showCurrent
            // is true) finds function null and is skipped.
            chbShowCurrent.Checked = showCurrent;
            function = new CloudDisk_F(this);
            // The list must hold at least three items by now, or this setter throws; the change
            // from no selection raises SelectedIndexChanged, which reaches ListChange only because
            // the helper already exists.
            listBox1.SelectedIndex = 2;
        }

        private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            function.ListChange();
        }

        private void listBox1_DrawItem(object sender, DrawItemEventArgs e)
        {
            function.DrawList(e.Graphics, e);
        }

        private void chbShowCurrent_CheckedChanged(object sender, EventArgs e)
        {
            if (function != null) function.ListChange(true);
        }

        /// <summary>
        /// The Opening handlers call the helper before each menu is shown; the cancel argument is
        /// not passed on.
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e) { function.rightMenuFileList(); }
        private void delMenu_Click(object sender, EventArgs e) { function.Del(); }
        private void openFile_Click(object sender, EventArgs e) { function.openFile(); }
        private void openFolder_Click(object sender, EventArgs e) { function.openFolder(); }
        private void contextMenuStrip2_Opening(object sender, CancelEventArgs e) { function.rightMenuDo(); }
        private void ReStart_Click(object sender, EventArgs e) { function.reStart(); }
        private void ReStartAll_Click(object sender, EventArgs e) { function.reStartAll(); }

        private void grid_LayoutChanged(object sender, EventArgs e)
        {
            // Mono gives a control docked again its size from before the first dock (a grid's
            // 240 x 150) and fills the panel only at the next change of size, so the size is
            // changed here and the layout fills it.
            DataGridView g = (DataGridView)sender;
            // Only a grid that is visible and docked Fill is resized. With the panel's 520 x 370
            // client area it gets 519 x 370, one pixel narrower than the fill size. Math.Max keeps
            // the width at 1 when the panel is narrower than 2.
            if (g.Visible && g.Dock == DockStyle.Fill)
                g.Size = new Size(Math.Max(1, panelGrid.ClientSize.Width - 1), panelGrid.ClientSize.Height);
            // Runs on every dock or visibility change, even for a hidden grid, so the panel lays
            // out whichever control is now shown.
            panelGrid.PerformLayout();
        }

        private void panelProgress_Paint(object sender, PaintEventArgs e)
        {
            // The helper paints on each Paint, so a redraw is requested by invalidating
            // panelProgress.
            function.drawProgress(e.Graphics);
        }

        private void CloudDisk_FormClosing(object sender, FormClosingEventArgs e)
        {
            function.onClose();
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
        /// Name and DataPropertyName are the same, so binding fills the column from the property of
        /// that name. Width is applied only when it is at least MinimumWidth, because the setter
        /// rejects smaller values; the hidden columns, passed 0, keep their default width.
        /// </summary>
        private static DataGridViewColumn newColumn(DataGridViewColumn c, string name, string header, int width, bool visible = true)
        {
            c.Name = name;
            c.DataPropertyName = name;
            c.HeaderText = header;
            if (width >= c.MinimumWidth) c.Width = width;
            c.Visible = visible;
            return c;
        }

        /// <summary>
        /// AutoGenerateColumns is off, so only the columns added through newColumn appear, even
        /// when the bound source has more properties.
        /// </summary>
        private static DataGridView newGrid()
        {
            DataGridView g = new DataGridView();
            g.AllowUserToAddRows = false;
            g.AllowUserToDeleteRows = false;
            g.AutoGenerateColumns = false;
            g.BackgroundColor = Color.White;
            g.ReadOnly = true;
            g.RowHeadersVisible = false;
            g.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            return g;
        }

        /// <summary>
        /// missionData and pictureBox2 start hidden, so FileData shows first. The second mission
        /// column is renamed to name after it is created, while its DataPropertyName stays
        /// fileName.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.listBox1 = new ListBox();
            this.panelGrid = new Panel();
            this.FileData = newGrid();
            this.missionData = newGrid();
            this.contextMenuStrip1 = new ContextMenuStrip(this.components);
            this.delMenu = new ToolStripMenuItem("删除", null, new EventHandler(this.delMenu_Click));
            this.openFile = new ToolStripMenuItem("打开文件", null, new EventHandler(this.openFile_Click));
            this.openFolder = new ToolStripMenuItem("打开所在文件夹", null, new EventHandler(this.openFolder_Click));
            this.contextMenuStrip2 = new ContextMenuStrip(this.components);
            this.ReStart = new ToolStripMenuItem("重试", null, new EventHandler(this.ReStart_Click));
            this.ReStartAll = new ToolStripMenuItem("全部重试", null, new EventHandler(this.ReStartAll_Click));
            this.chbShowCurrent = new CheckBox();
            this.lblCount = new Label();
            this.lblShow = new Label();
            this.panelProgress = new Panel();
            this.pictureBox2 = new PictureBox();
            this.SuspendLayout();
            this.listBox1.DrawMode = DrawMode.OwnerDrawFixed;
            this.listBox1.ItemHeight = 30;
            this.listBox1.Location = new Point(0, 0);
            this.listBox1.Size = new Size(130, 400);
            this.listBox1.SelectedIndexChanged += new EventHandler(this.listBox1_SelectedIndexChanged);
            this.listBox1.DrawItem += new DrawItemEventHandler(this.listBox1_DrawItem);
            this.contextMenuStrip1.Items.AddRange(new ToolStripItem[] { this.delMenu, this.openFile, this.openFolder });
            this.contextMenuStrip1.Opening += new CancelEventHandler(this.contextMenuStrip1_Opening);
            this.contextMenuStrip2.Items.AddRange(new ToolStripItem[] { this.ReStart, this.ReStartAll });
            this.contextMenuStrip2.Opening += new CancelEventHandler(this.contextMenuStrip2_Opening);
            this.FileData.Columns.AddRange(new DataGridViewColumn[] {
                newColumn(new DataGridViewTextBoxColumn(), "showName", "文件名", 300),
                newColumn(new DataGridViewTextBoxColumn(), "size", "大小", 80),
                newColumn(new DataGridViewTextBoxColumn(), "right", "权限", 50),
                newColumn(new DataGridViewTextBoxColumn(), "isUser", "共享", 50),
                newColumn(new DataGridViewTextBoxColumn(), "fileName", "", 0, false) });
            this.FileData.ContextMenuStrip = this.contextMenuStrip1;
            this.missionData.Columns.AddRange(new DataGridViewColumn[] {
                newColumn(new DataGridViewImageColumn(), "status", "状态", 40),
                newColumn(new DataGridViewTextBoxColumn(), "fileName", "文件名", 208),
                newColumn(new DataGridViewTextBoxColumn(), "num", "进度(%)", 100),
                newColumn(new DataGridViewTextBoxColumn(), "key", "", 0, false),
                newColumn(new DataGridViewTextBoxColumn(), "statusId", "", 0, false),
                newColumn(new DataGridViewTextBoxColumn(), "uptask", "", 0, false) });
            this.missionData.Columns[1].Name = "name";
            this.missionData.Visible = false;
            this.pictureBox2.Dock = DockStyle.Fill;
            this.pictureBox2.Visible = false;
            this.panelGrid.Location = new Point(136, 0);
            this.panelGrid.Size = new Size(520, 370);
            // The list shown is docked to fill the panel when the view changes (see grid_LayoutChanged).
            this.FileData.DockChanged += new EventHandler(this.grid_LayoutChanged);
            this.FileData.VisibleChanged += new EventHandler(this.grid_LayoutChanged);
            this.missionData.DockChanged += new EventHandler(this.grid_LayoutChanged);
            this.missionData.VisibleChanged += new EventHandler(this.grid_LayoutChanged);
            this.panelGrid.Controls.Add(this.FileData);
            this.panelGrid.Controls.Add(this.missionData);
            this.panelGrid.Controls.Add(this.pictureBox2);
            this.chbShowCurrent.AutoSize = true;
            this.chbShowCurrent.Location = new Point(140, 377);
            this.chbShowCurrent.Text = "仅显示当前工程";
            this.chbShowCurrent.CheckedChanged += new EventHandler(this.chbShowCurrent_CheckedChanged);
            this.lblCount.AutoSize = true;
            this.lblCount.Location = new Point(290, 379);
            this.panelProgress.Location = new Point(370, 377);
            this.panelProgress.Size = new Size(140, 15);
            this.panelProgress.Paint += new PaintEventHandler(this.panelProgress_Paint);
            this.lblShow.AutoSize = true;
            this.lblShow.Location = new Point(516, 379);
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(656, 400);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.listBox1, this.panelGrid, this.chbShowCurrent, this.lblCount, this.panelProgress, this.lblShow });
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CloudDisk";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "云盘";
            this.FormClosing += new FormClosingEventHandler(this.CloudDisk_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
