/*
 * Shows the entries of a CustomUIData as a vertical stack of ControlItem rows and keeps that stack
 * in step with data.ControlList. init builds one row per entry, and add, delete, move and paste
 * each change the list and the rows together, so the row at position i shows list entry i. Moves
 * and deletes reuse existing rows by swapping or shifting their data rather than reordering
 * Controls. That is why the Controls position, ControlItem.Index and the list position are treated
 * as the same number. The selection lives in selectIndex; ci_Enter sets it when a row gets focus,
 * and the right-click menu handlers read it. init must run before any member that reads data.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DataStructure;
using MelvoBex.Root;
using MelvoBex.Properties;


namespace MelvoBex.CustomUI
{
    public class ControlList : UserControl
    {
        /// <summary>
        /// Set once by init; every handler below reads and writes its ControlList directly.
        /// </summary>
        CustomUIData data;
        /// <summary>
        /// Position of the selected row. The menu handlers sometimes assign this field directly,
        /// which moves the selection without focusing a row.
        /// </summary>
        int selectIndex;
        /// <summary>
        /// Setting the property also focuses the row at that position, but only when that many rows
        /// exist.
        /// </summary>
        public int SelectIndex { get => selectIndex;
            set {
                selectIndex = value; 
                if(this.Controls.Count > SelectIndex && this.Controls[selectIndex] != null)
                {
                    this.Controls[selectIndex].Focus();
                }
            } }
        


        /// <summary>
        /// Searches linearly for the first entry equal to item under == and selects it; if nothing
        /// matches, the selection is left unchanged.
        /// </summary>
        public void SelectItem(CustomUIItem item)
        {
            for (int i = 0; i < data.ControlList.Count; i++)
            {
                if(data.ControlList[i] == item)
                {
                    SelectIndex = i;
                    break;
                }
            }

        }

        /// <summary>
        /// Repaints only the selected row, and only if a row exists at that position.
        /// </summary>
        public void UpdateFocus()
        {
            if (this.Controls.Count > SelectIndex && this.Controls[selectIndex] != null) this.Controls[selectIndex].Refresh();
        }

        private System.ComponentModel.IContainer components = null;

        public ControlList()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Builds one row per list entry. Top stacks rows by Index and subtracts the current scroll
        /// offset so rows line up while the panel is scrolled; with a Height of 30, Index 2 and no
        /// scroll, Top is 59.
        /// </summary>
        public void init(CustomUIData cud)
        {
            data = cud;

            for (int i = 0; i < data.ControlList.Count; i++)
            {
                ControlItem controlItem = new ControlItem(data.ControlList[i]);
                controlItem.max = data.ControlList.Count;
                controlItem.Index = i;
                controlItem.Top = controlItem.Height * controlItem.Index - 1-this.VerticalScroll.Value;
                controlItem.Enter += ci_Enter;
                controlItem.OnUp += ci_OnUp;
                controlItem.OnDown += ci_OnDown;
                controlItem.OnEdit += ci_OnEdit;
                Controls.Add(controlItem);
            }
        }

        /// <summary>
        /// Every row's colour is reset first and the panel repainted, then only the entered row is
        /// tinted with a half-transparent colour (alpha 100). That way at most one row looks
        /// selected.
        /// </summary>
        private void ci_Enter(object sender, EventArgs e)
        {
            ControlItem cii = (ControlItem)sender;
            foreach (var item in Controls)
            {
                ControlItem ci = (ControlItem)item;
                ci.BackColor = Color.GhostWhite;
            }

            Refresh();
            foreach (var item in Controls)
            {
                ControlItem ci = (ControlItem)item;
                if (cii == ci)
                {
                    // Setting SelectIndex here, not the field, also focuses the row, which already
                    // has focus from Enter.
                    ci.BackColor = Color.FromArgb(100, 255, 160, 120);
                    SelectIndex = ci.Index;
                    break;
                }
            }
            OnSelected?.Invoke(this, null);
        }

        /// <summary>
        /// Swaps data with the next row, both in the rows and in data.ControlList; the rows stay in
        /// place. The single-row guard does not cover the last row of a longer list.
        /// </summary>
        private void ci_OnDown(object sender, EventArgs e)
        {
            if (this.Controls.Count == 1) return;
            ControlItem ci = (ControlItem)sender;
            ControlItem ci2 = (ControlItem)Controls[ci.Index + 1];
            CustomUIItem i = ci.data;
            data.ControlList[ci.Index] = ci.data = ci2.data;
            data.ControlList[ci.Index + 1] = ci2.data = i;
            ci.Refresh();
            ci2.Refresh();
        }

        /// <summary>
        /// Mirror of ci_OnDown: swaps data with the previous row.
        /// </summary>
        private void ci_OnUp(object sender, EventArgs e)
        {
            if (this.Controls.Count == 1) return;
            
            
            ControlItem ci = (ControlItem)sender;
            ControlItem ci2 = (ControlItem)Controls[ci.Index - 1];
            CustomUIItem i = ci.data;
            data.ControlList[ci.Index] = ci.data = ci2.data;
            data.ControlList[ci.Index - 1] = ci2.data = i;
            ci.Refresh();
            ci2.Refresh();
        }

        private void ci_OnEdit(object sender, EventArgs e)
        {
            OnEdit?.Invoke(this, null);
        }

        /// <summary>
        /// Appends to the list first, so the new row's Index is Count - 1 and it is placed below
        /// the existing rows. The list is capped at 255 entries.
        /// </summary>
        public void AddControl(CustomUIItem item)
        {
            if (data.ControlList.Count >= 255)
            {
                MessageBox.Show("控件数不能超过255个QAQ", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            data.ControlList.Add(item);
            ControlItem controlItem = new ControlItem(item);
            controlItem.max = data.ControlList.Count;
            controlItem.Index = controlItem.max - 1;
            controlItem.Top = controlItem.Height * controlItem.Index - 1 - this.VerticalScroll.Value;
            controlItem.Enter += ci_Enter;
            controlItem.OnUp += ci_OnUp;
            controlItem.OnDown += ci_OnDown;
            controlItem.OnEdit += ci_OnEdit;
            Controls.Add(controlItem);
            // Every existing row's max must be raised to the new count.
            UpdateConrolIndex();
            OnAdd(this, null);
        }

        /// <summary>
        /// Deletes the selected entry by shifting data up instead of removing its row. With entries
        /// A B C D and SelectIndex 1, rows 1 and 2 take C and D, and the now surplus last row is
        /// removed.
        /// </summary>
        public void DelControl()
        {
            if (data.ControlList.Count == 0) return;
            data.ControlList.RemoveAt(SelectIndex);
            for (int i = SelectIndex; i < data.ControlList.Count; i++)
            {
                ControlItem ci = (ControlItem)Controls[i];
                ci.data = data.ControlList[i];
                ci.Index = i;
                ci.Refresh();
            }

            Controls.RemoveAt(Controls.Count - 1);
            UpdateConrolIndex();

            // Re-selects the row now at the old position, or the new last row if the deleted entry
            // was last.
            if (Controls.Count > 0)
            {
                if (SelectIndex < Controls.Count)
                    Controls[SelectIndex].Select();
                else
                    Controls[Controls.Count - 1].Select();
            }

            OnEdit?.Invoke(this, null);
        }

        /// <summary>
        /// Brings every row's max up to the current list count; AddControl and DelControl call it
        /// after changing the count.
        /// </summary>
        void UpdateConrolIndex()
        {
            foreach (var item in Controls)
            {
                ControlItem ci = (ControlItem)item;
                ci.max = data.ControlList.Count;
                ci.Index = ci.Index;
            }
        }

        //事件区
        public event EventHandler OnAdd;//添加
        public event EventHandler OnEdit;//修改
        public event EventHandler OnSelected;//选中

        /// <summary>
        /// Clipboard for copy and paste; while it is null, Opening keeps Paste disabled.
        /// </summary>
        CustomUIItem tempCuiItem;

        //右键菜单操作
        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // Opens the type chooser modally and hands it this list.
            ControlSelect controlSelect = new ControlSelect(this);
            controlSelect.ShowDialog();
        }

        /// <summary>
        /// Opens the editor matching the selected entry's type on that entry, passing null instead
        /// of a list. A type with no branch opens nothing, but the panel is still repainted and
        /// OnEdit still fires.
        /// </summary>
        private void editMenu_Click(object sender, EventArgs e)
        {
            CustomUIItem c = data.ControlList[selectIndex];
            if (c.Type == CustomUIItem.controlType.按钮)
            {
                WButton wButton = new WButton(null, c);
                wButton.ShowDialog();
            }
            else if (c.Type == CustomUIItem.controlType.字符串)
            {
                WString wString = new WString(null, c);
                wString.ShowDialog();
            }
            else if (c.Type == CustomUIItem.controlType.数值)
            {
                WVar wVar = new WVar(null, c);
                wVar.ShowDialog();
            }
            else if (c.Type == CustomUIItem.controlType.图片)
            {
                WPic wPic = new WPic(null, c);
                wPic.ShowDialog();
            }
            else if (c.Type == CustomUIItem.controlType.数值条)
            {
                WBar wBar = new WBar(null, c);
                wBar.ShowDialog();
            }
            Refresh();
            OnEdit?.Invoke(null, null);
        }

        /// <summary>
        /// Moves the selected entry to the top by shifting each earlier entry down one slot, then
        /// writing the saved entry into slot 0. A B C D with selectIndex 2 becomes C A B D.
        /// </summary>
        private void toolStripMenuItem2_Click(object sender, EventArgs e)
        {
            ControlItem cii = (ControlItem)Controls[selectIndex];
            CustomUIItem i = cii.data;
            for (int itemIndex=selectIndex;itemIndex>0;itemIndex--)
            {
                ControlItem ci1 = (ControlItem)Controls[itemIndex];
                ControlItem ci0 = (ControlItem)Controls[itemIndex-1];
                data.ControlList[ci1.Index] = ci1.data = ci0.data;
                ci1.Refresh();
                ci0.Refresh();
            }
            ControlItem ciL = (ControlItem)Controls[0];
            data.ControlList[0] = ciL.data = i;
            cii.Refresh();
            ciL.Refresh();
            // Only the field is set, so focus is not moved to row 0.
            selectIndex = 0;
            OnEdit?.Invoke(null, null);
        }

        /// <summary>
        /// Swaps the selected entry with the one above it. Opening disables this item when
        /// selectIndex is 0.
        /// </summary>
        private void toolStripMenuItem3_Click(object sender, EventArgs e)
        {
            if (this.Controls.Count == 1) return;
            ControlItem cii = (ControlItem)Controls[selectIndex];
            ControlItem ci2 = (ControlItem)Controls[cii.Index - 1];
            CustomUIItem i = cii.data;
            data.ControlList[cii.Index] = cii.data = ci2.data;
            data.ControlList[cii.Index - 1] = ci2.data = i;
            cii.Refresh();
            ci2.Refresh();
            selectIndex = cii.Index - 1;
            OnEdit?.Invoke(null, null);
        }

        /// <summary>
        /// Swaps the selected entry with the one below it. Opening disables this item on the last
        /// row.
        /// </summary>
        private void toolStripMenuItem4_Click(object sender, EventArgs e)
        {
            if (this.Controls.Count== 1) return;
            ControlItem cii = (ControlItem)Controls[selectIndex];
            ControlItem ci2 = (ControlItem)Controls[cii.Index + 1];
            CustomUIItem i = cii.data;
            data.ControlList[cii.Index] = cii.data = ci2.data;
            data.ControlList[cii.Index + 1] = ci2.data = i;
            cii.Refresh();
            ci2.Refresh();
            selectIndex = cii.Index + 1;
            OnEdit?.Invoke(null, null);
        }

        /// <summary>
        /// Moves the selected entry to the bottom by shifting each later entry up one slot, then
        /// writing the saved entry into the last slot. A B C D with selectIndex 1 becomes A C D B.
        /// </summary>
        private void toolStripMenuItem5_Click(object sender, EventArgs e)
        {
            ControlItem cii = (ControlItem)Controls[selectIndex];
            CustomUIItem i = cii.data;
            for (int itemIndex = selectIndex; itemIndex < data.ControlList.Count-1; itemIndex++)
            {
                ControlItem ci1 = (ControlItem)Controls[itemIndex];
                ControlItem ci0 = (ControlItem)Controls[itemIndex + 1];
                data.ControlList[ci1.Index] = ci1.data = ci0.data;
                ci1.Refresh();
                ci0.Refresh();
            }
            ControlItem ciL = (ControlItem)Controls[Controls.Count-1];
            data.ControlList[Controls.Count - 1] = ciL.data = i;
            cii.Refresh();
            ciL.Refresh();
            selectIndex = Controls.Count - 1;
            OnEdit?.Invoke(this, null);
        }

        /// <summary>
        /// Stores the DeepCopy result, not the row's own item, so later edits to that entry do not
        /// change what gets pasted.
        /// </summary>
        private void copyMenu_Click(object sender, EventArgs e)
        {
            if(selectIndex < Controls.Count && Controls[selectIndex]!=null)
            {
                ControlItem ci = (ControlItem)Controls[selectIndex];
                tempCuiItem=(CustomUIItem)ProjectClass.DeepCopy(ci.data);
                pasteMenu.Enabled = true;
            }
        }

        private ContextMenuStrip contextMenuStrip1;
        public ToolStripMenuItem copyMenu;
        public ToolStripMenuItem pasteMenu;
        private ToolStripMenuItem addMenu;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem UpTop;
        private ToolStripMenuItem up;
        private ToolStripMenuItem down;
        private ToolStripMenuItem DownBottom;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem delMenu;
        private ToolStripMenuItem editMenu;

        /// <summary>
        /// Each paste adds a fresh DeepCopy of the clipboard rather than tempCuiItem itself, so
        /// pasting twice gives two separate entries.
        /// </summary>
        private void pasteMenu_Click(object sender, EventArgs e)
        {
            if (tempCuiItem != null) AddControl((CustomUIItem)ProjectClass.DeepCopy(tempCuiItem));
        }

        private void 删除ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("是否确定移除组件？", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.OK)
                DelControl();
        }

        /// <summary>
        /// Recomputes which menu items are usable each time the menu opens. With no rows,
        /// Controls.Count - 1 is -1, so Down and Bottom are also disabled.
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            editMenu.Enabled = !(Controls.Count == 0);
            UpTop.Enabled = !(selectIndex == 0);
            up.Enabled = selectIndex >= 1;
            down.Enabled = selectIndex < Controls.Count - 1;
            DownBottom.Enabled = selectIndex < Controls.Count - 1;
            copyMenu.Enabled = !(Controls.Count == 0);
            delMenu.Enabled = !(Controls.Count == 0);
            pasteMenu.Enabled = !(tempCuiItem == null);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the right-click menu with Ctrl+C, Ctrl+V and Delete shortcuts and turns on
        /// AutoScroll and double buffering for the panel. The move, paste and delete items start
        /// disabled until Opening enables them.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.contextMenuStrip1 = new ContextMenuStrip(this.components);
            this.addMenu = new ToolStripMenuItem();
            this.editMenu = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.UpTop = new ToolStripMenuItem();
            this.up = new ToolStripMenuItem();
            this.down = new ToolStripMenuItem();
            this.DownBottom = new ToolStripMenuItem();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.copyMenu = new ToolStripMenuItem();
            this.pasteMenu = new ToolStripMenuItem();
            this.delMenu = new ToolStripMenuItem();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // contextMenuStrip1
            this.contextMenuStrip1.Items.AddRange(new ToolStripItem[] {
                this.addMenu,
                this.editMenu,
                this.toolStripSeparator1,
                this.UpTop,
                this.up,
                this.down,
                this.DownBottom,
                this.toolStripSeparator2,
                this.copyMenu,
                this.pasteMenu,
                this.delMenu});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new Size(160, 236);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // addMenu
            this.addMenu.Name = "addMenu";
            this.addMenu.Size = new Size(159, 22);
            this.addMenu.Text = "添加";
            this.addMenu.Click += new EventHandler(this.toolStripMenuItem1_Click);
            // editMenu
            this.editMenu.Name = "editMenu";
            this.editMenu.Size = new Size(159, 22);
            this.editMenu.Text = "编辑      Space";
            this.editMenu.Click += new EventHandler(this.editMenu_Click);
            // toolStripSeparator1
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(156, 6);
            // UpTop
            this.UpTop.Enabled = false;
            this.UpTop.Name = "UpTop";
            this.UpTop.Size = new Size(159, 22);
            this.UpTop.Text = "置于顶层";
            this.UpTop.Click += new EventHandler(this.toolStripMenuItem2_Click);
            // up
            this.up.Enabled = false;
            this.up.Name = "up";
            this.up.Size = new Size(159, 22);
            this.up.Text = "上移一层";
            this.up.Click += new EventHandler(this.toolStripMenuItem3_Click);
            // down
            this.down.Enabled = false;
            this.down.Name = "down";
            this.down.Size = new Size(159, 22);
            this.down.Text = "下移一层";
            this.down.Click += new EventHandler(this.toolStripMenuItem4_Click);
            // DownBottom
            this.DownBottom.Enabled = false;
            this.DownBottom.Name = "DownBottom";
            this.DownBottom.Size = new Size(159, 22);
            this.DownBottom.Text = "置于底层";
            this.DownBottom.Click += new EventHandler(this.toolStripMenuItem5_Click);
            // toolStripSeparator2
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new Size(156, 6);
            // copyMenu
            this.copyMenu.Name = "copyMenu";
            this.copyMenu.ShortcutKeys = Keys.C | Keys.Control;
            this.copyMenu.Size = new Size(159, 22);
            this.copyMenu.Text = "复制";
            this.copyMenu.Click += new EventHandler(this.copyMenu_Click);
            // pasteMenu
            this.pasteMenu.Enabled = false;
            this.pasteMenu.Name = "pasteMenu";
            this.pasteMenu.ShortcutKeys = Keys.V | Keys.Control;
            this.pasteMenu.Size = new Size(159, 22);
            this.pasteMenu.Text = "粘贴";
            this.pasteMenu.Click += new EventHandler(this.pasteMenu_Click);
            // delMenu
            this.delMenu.Enabled = false;
            this.delMenu.Name = "delMenu";
            this.delMenu.ShortcutKeys = Keys.Delete;
            this.delMenu.Size = new Size(159, 22);
            this.delMenu.Text = "删除";
            this.delMenu.Click += new EventHandler(this.删除ToolStripMenuItem_Click);
            // ControlList
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BorderStyle = BorderStyle.FixedSingle;
            this.ContextMenuStrip = this.contextMenuStrip1;
            this.DoubleBuffered = true;
            this.Name = "ControlList";
            this.Size = new Size(205, 187);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }

}
