/*
 * A ListBox subclass that draws and sizes its own rows and takes mouse, keyboard, drag-and-drop
 * and context-menu input. Nearly every event is forwarded to an EventListEasy2_F helper held in
 * function, which does the selection, editing, clipboard and drawing work. The control keeps
 * little state of its own: isDown marks a pressed mouse button between MouseDown and MouseUp, and
 * isOther keeps the first constructor's flag. After a selection change or a mouse release, it asks
 * the main form's game scene to update and redraw. WndProc takes raw key messages and hands them
 * to the helper before the base ListBox can act on them.
 */
#region using

using MelvoBex.Control_F;
using MelvoBex.Root;
using System;
using System.Windows.Forms;

#endregion using

namespace MelvoBex.Control
{
    /// <summary>
    /// 继承自ListBox
    ///封装了很多初级代码用的函数，
    ///很多按钮之间要通用的函数都会放在这里，
    ///以防以后需要更改方便一点。
    ///这是在新建的事件列表块。
    /// </summary>
    public class EventListEasy2 : ListBox
    {
        /// <summary>
        /// Each constructor creates this helper with the control itself, and every handler below
        /// dereferences it.
        /// </summary>
        public Control_F.EventListEasy2_F function;

        #region 按键

        /// <summary>
        /// The other flag ends up in isOther and defaults to false.
        /// </summary>
        public EventListEasy2(bool other = false)
        {
            InitializeComponent();
            SetStyle(ControlStyles.UserMouse, true);         //用户重制，防止重绘画的丑陋
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);//使控件和位图在绘制时在 WM_PAINT 消息中进行双重缓冲
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.EnableNotifyMessage, true);
            isOther = other;
            this.function = new Control_F.EventListEasy2_F(this);
        }

        /// <summary>
        /// The container overload adds the control to the container so it is disposed along with
        /// it; it never sets isOther, so that field stays false.
        /// </summary>
        public EventListEasy2(System.ComponentModel.IContainer container)
        {
            container.Add(this);
            this.InitializeComponent();
            this.function = new Control_F.EventListEasy2_F(this);
            SetStyle(ControlStyles.UserMouse, true);         //用户重制，防止重绘画的丑陋
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);//使控件和位图在绘制时在 WM_PAINT 消息中进行双重缓冲
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.EnableNotifyMessage, true);
        }

        #region 画图

        /// <summary>
        /// Any exception from drawing an item is swallowed here, so a failing row does not
        /// propagate out of the paint event.
        /// </summary>
        private void EventListEasy2_DrawItem(object sender, DrawItemEventArgs e)
        {
            try
            {
                function.DrawAll(e);
            }
            catch { }
        }

        /// <summary>
        /// Because DrawMode is OwnerDrawVariable, MeasureItem is raised for each item, and the
        /// helper sets that row's height from e.
        /// </summary>
        private void EventListEasy2_MeasureItem(object sender, MeasureItemEventArgs e)
        {
            function.setHeight(e);
        }

        private void EventListEasy2_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            function.DoubleClick(e);
        }

        private void EidtMenu_Click(object sender, EventArgs e)
        {
            function.updateEvent();
        }

        private void InsertMenuItem_Click(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected, and this return keeps that negative
            // index away from getList.
            if (SelectedIndex < 0)
                return;
            // The new item takes the Indent of element [1] of the list the helper returns for the
            // selected index, and it is inserted at that index.
            function.InsertItem(function.getList(SelectedIndex)[1].Indent, SelectedIndex);
        }

        private void CopyStripMenuItem_Click(object sender, EventArgs e)
        {
            function.Copy();
        }

        private void CopyPartMenu_Click(object sender, EventArgs e)
        {
            function.expendBefore(SelectedIndex);
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "继承背景和立绘", function.logName + "添加新项继承背景和立绘");
        }

        private void PasteMenuItem_Click(object sender, EventArgs e)
        {
            function.Paste();
            // Refresh repaints the rows after the paste.
            Refresh();
        }

        private void CutMenuItem_Click(object sender, EventArgs e)
        {
            // A cut is a copy followed by a delete; the order matters, because reversing it would
            // copy after the items are already gone.
            function.Copy();
            function.Del();
        }

        private void DelMenuItem_Click(object sender, System.EventArgs e)
        {
            function.Del();
        }

        private void selAll_Click(object sender, EventArgs e)
        {
            function.selectAll();
        }

        private void textInput_Click(object sender, EventArgs e)
        {
            Menu_F.textIn();
        }

        private void setName_Click(object sender, EventArgs e)
        {
            function.setName();
        }

        private void setSpeed_Click(object sender, EventArgs e)
        {
            function.setSpeed();
        }

        private void akeyText1_Click(object sender, EventArgs e)
        {
            function.aKeyText();
        }

        #endregion 画图

        #region 鼠标事件

        private void EventListEasy2_SelectedIndexChanged(object sender, EventArgs e)
        {
            SuspendLayout();
            // While the helper's isSelecting is true, the whole block is skipped, so selection
            // changes made during that time do not re-run selection, menu, scene and control
            // updates.
            if (!function.isSelecting)
            {
                function.selectItems(SelectedIndex);    //选择项
                function.ShowMenu();
                // While the mouse button is held, the scene redraw is left to MouseUp, which
                // always does it.
                if (!isDown)
                {
                    TempVar.MainForm.gameScene1.function.IsUpdate = true;
                    TempVar.MainForm.gameScene1.Refresh();
                }
                function.initContronls(false); //初始设置。将游戏界面和界面控件设置成选定项的状态。
            }
            ResumeLayout();
        }

        /// <summary>
        /// This is true from MouseDown until MouseUp and is read by SelectedIndexChanged.
        /// </summary>
        public bool isDown = false;

        private void EventListEasy2_MouseDown(object sender, MouseEventArgs e)
        {
            SuspendLayout();
            // isDown is set before the selection logic runs, so it stays true even if that logic
            // throws and the exception is swallowed.
            try
            {
                isDown = true;
                function.selectMethod(e);//选择的逻辑
            }
            catch { }
            ResumeLayout();
        }

        /// <summary>
        /// MouseUp unsubscribes this handler from MouseMove, so it runs only between a subscription
        /// and the next button release.
        /// </summary>
        public void EventListEasy2_MouseMove(object sender, MouseEventArgs e)
        {
            function.mouseMove(e);
        }

        private void EventListEasy2_MouseUp(object sender, MouseEventArgs e)
        {
            isDown = false;
            // Removing a handler that is not attached does nothing in C#, so this is harmless on
            // every release.
            MouseMove -= new MouseEventHandler(EventListEasy2_MouseMove);
            TempVar.MainForm.gameScene1.function.IsUpdate = true;
            TempVar.MainForm.gameScene1.Refresh();
            // The selected index is logged as text and reads -1 when nothing is selected.
            LogClass.AddLog(LogClass.操作类型.鼠标抬起, "初级模式-改变选择项", SelectedIndex.ToString());
        }

        private void EventListEasy2_KeyDown(object sender, KeyEventArgs e)
        {
            function.keyDown(sender, e);
        }

        /// <summary>
        /// 按键抬起
        /// </summary>
        private void EventListEasy2_KeyUp(object sender, KeyEventArgs e)
        {
            function.keyUp();
        }

        private void EventListEasy2_Leave(object sender, EventArgs e)
        {
            // The modifier flags are cleared on focus loss so that a key released in another
            // control does not leave Shift or Ctrl stuck for the helper.
            function.isShift = false;
            function.isCtrl = false;
        }

        #endregion 鼠标事件

        #region 帮助提示

        private void EventListEasy2_MouseHover(object sender, EventArgs e)
        {
            helpTip.Show("复制立绘和背景", this);
        }

        #endregion 帮助提示

        private void showLOG_Click(object sender, EventArgs e)
        {
            temp.Form2 f = new temp.Form2();
            f.ShowDialog();
        }

        private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Opening is raised before the menu appears, so the helper can adjust the items first.
            function.rightFastMeun();
        }

        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            // These are the Win32 messages WM_KEYDOWN, WM_KEYUP and WM_CHAR, and none of them
            // reach the base ListBox.
            switch (m.Msg)
            {
                case 0x0100:
                    {
                        // WParam carries only the virtual-key code, so the KeyEventArgs has no
                        // modifier bits; the helper tracks Shift and Ctrl itself.
                        OnKeyDown(new KeyEventArgs((Keys)(int)m.WParam));
                        break;
                    }

                case 0x0101:
                    {
                        // Key-up goes straight to the helper and does not raise KeyUp, so
                        // EventListEasy2_KeyUp is not reached through this path.
                        function.keyUp();
                        break;
                    }

                case 0x0102:
                    {
                        // WM_CHAR is dropped, so the ListBox's built-in type-to-find does not run.
                        break;
                    }

                default:
                    {
                        base.WndProc(ref m);
                        break;
                    }
            }
        }

        #endregion 按键

        #region 拖拽文件

        /// <summary>
        /// The drag handlers only forward to the helper; drops are accepted because
        /// InitializeComponent sets AllowDrop.
        /// </summary>
        private void EventListEasy2_DragEnter(object sender, DragEventArgs e)
        {
            function.dragEnter(e);
        }

        private void EventListEasy2_DragDrop(object sender, DragEventArgs e)
        {
            function.dragDrop(e);
        }

        private void EventListEasy2_DragLeave(object sender, EventArgs e)
        {
            function.dragLeave(e);
        }

        private void EventListEasy2_DragOver(object sender, DragEventArgs e)
        {
            function.dragOver(e);
        }

        #endregion 拖拽文件

        #region 组件设计器

        #region 右鼠标菜单

        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        public System.Windows.Forms.ToolStripMenuItem InsertMenu;
        public System.Windows.Forms.ToolStripMenuItem CopyMenu;
        public System.Windows.Forms.ToolStripMenuItem CutMenu;
        public System.Windows.Forms.ToolStripMenuItem PasteMenu;
        public System.Windows.Forms.ToolStripMenuItem DelMenu;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        public ToolTip helpTip;
        private System.Windows.Forms.ToolStripMenuItem showLOG;
        public ToolStripMenuItem selAll;
        public ToolStripMenuItem EidtMenu;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem setName;
        private ToolStripMenuItem setSpeed;
        private ToolStripMenuItem fast;
        private ToolStripMenuItem textInput;
        private ToolStripSeparator toolStripSeparator4;
        public ContextMenuStrip contextMenuStrip1;
        private ToolStripSeparator toolStripSeparator5;
        public ToolStripMenuItem DoubleClickMenu1;
        public ToolStripMenuItem textInput1;
        public ToolStripMenuItem setName1;
        public ToolStripMenuItem setSpeed1;
        private ToolStripSeparator toolStripSeparator6;
        public ToolStripMenuItem akeyText1;

        #endregion 右鼠标菜单

        /// <summary>
        /// This container owns the context menu and the tooltip, and Dispose releases it when
        /// disposing is true.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// InitializeComponent builds the context menu with Insert, Ctrl+C/X/V/A and Delete
        /// shortcuts. textInput, setName, setSpeed and showLOG are hidden, while visible copies of
        /// the first three sit under the fast submenu and share the same handlers. It also sets
        /// OwnerDrawVariable drawing, multi-extended selection and drop support, and wires every
        /// event handler above.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.InsertMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.CopyMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.CutMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.PasteMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.DelMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.EidtMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.selAll = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.fast = new System.Windows.Forms.ToolStripMenuItem();
            this.textInput1 = new System.Windows.Forms.ToolStripMenuItem();
            this.setName1 = new System.Windows.Forms.ToolStripMenuItem();
            this.setSpeed1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.DoubleClickMenu1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.akeyText1 = new System.Windows.Forms.ToolStripMenuItem();
            this.textInput = new System.Windows.Forms.ToolStripMenuItem();
            this.setName = new System.Windows.Forms.ToolStripMenuItem();
            this.setSpeed = new System.Windows.Forms.ToolStripMenuItem();
            this.showLOG = new System.Windows.Forms.ToolStripMenuItem();
            this.helpTip = new System.Windows.Forms.ToolTip(this.components);
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            //
            // InsertMenu
            //
            this.InsertMenu.Name = "InsertMenu";
            this.InsertMenu.ShortcutKeys = System.Windows.Forms.Keys.Insert;
            this.InsertMenu.ShowShortcutKeys = false;
            this.InsertMenu.Size = new System.Drawing.Size(182, 22);
            this.InsertMenu.Text = "插入(&I)          Insert";
            this.InsertMenu.Click += new System.EventHandler(this.InsertMenuItem_Click);
            //
            // toolStripSeparator1
            //
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(179, 6);
            //
            // CopyMenu
            //
            this.CopyMenu.Name = "CopyMenu";
            this.CopyMenu.ShortcutKeys = System.Windows.Forms.Keys.C | System.Windows.Forms.Keys.Control;
            this.CopyMenu.ShowShortcutKeys = false;
            this.CopyMenu.Size = new System.Drawing.Size(182, 22);
            this.CopyMenu.Text = "复制(&C)         Ctrl+C";
            this.CopyMenu.Click += new System.EventHandler(this.CopyStripMenuItem_Click);
            //
            // CutMenu
            //
            this.CutMenu.Name = "CutMenu";
            this.CutMenu.ShortcutKeys = System.Windows.Forms.Keys.X | System.Windows.Forms.Keys.Control;
            this.CutMenu.ShowShortcutKeys = false;
            this.CutMenu.Size = new System.Drawing.Size(182, 22);
            this.CutMenu.Text = "剪切(&X)         Ctrl+X";
            this.CutMenu.Click += new System.EventHandler(this.CutMenuItem_Click);
            //
            // PasteMenu
            //
            this.PasteMenu.Name = "PasteMenu";
            this.PasteMenu.ShortcutKeys = System.Windows.Forms.Keys.V | System.Windows.Forms.Keys.Control;
            this.PasteMenu.ShowShortcutKeys = false;
            this.PasteMenu.Size = new System.Drawing.Size(182, 22);
            this.PasteMenu.Text = "粘贴(&V)         Ctrl+V";
            this.PasteMenu.Click += new System.EventHandler(this.PasteMenuItem_Click);
            //
            // DelMenu
            //
            this.DelMenu.Name = "DelMenu";
            this.DelMenu.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.DelMenu.ShowShortcutKeys = false;
            this.DelMenu.Size = new System.Drawing.Size(182, 22);
            this.DelMenu.Text = "删除(&D)         Delete";
            this.DelMenu.Click += new System.EventHandler(this.DelMenuItem_Click);
            //
            // contextMenuStrip1
            //
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.EidtMenu,
            this.InsertMenu,
            this.toolStripSeparator1,
            this.CutMenu,
            this.CopyMenu,
            this.toolStripSeparator3,
            this.PasteMenu,
            this.DelMenu,
            this.toolStripSeparator2,
            this.selAll,
            this.toolStripSeparator5,
            this.fast,
            this.textInput,
            this.setName,
            this.setSpeed,
            this.showLOG});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(183, 292);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            //
            // EidtMenu
            //
            this.EidtMenu.Enabled = false;
            this.EidtMenu.Name = "EidtMenu";
            this.EidtMenu.ShowShortcutKeys = false;
            this.EidtMenu.Size = new System.Drawing.Size(182, 22);
            this.EidtMenu.Text = "编辑文章       Space";
            this.EidtMenu.Click += new System.EventHandler(this.EidtMenu_Click);
            //
            // toolStripSeparator3
            //
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(179, 6);
            //
            // toolStripSeparator2
            //
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(179, 6);
            //
            // selAll
            //
            this.selAll.Name = "selAll";
            this.selAll.ShortcutKeys = System.Windows.Forms.Keys.A | System.Windows.Forms.Keys.Control;
            this.selAll.ShowShortcutKeys = false;
            this.selAll.Size = new System.Drawing.Size(182, 22);
            this.selAll.Text = "全选(&A)         Ctrl+A";
            this.selAll.Click += new System.EventHandler(this.selAll_Click);
            //
            // toolStripSeparator5
            //
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(179, 6);
            //
            // fast
            //
            this.fast.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.textInput1,
            this.setName1,
            this.setSpeed1,
            this.toolStripSeparator4,
            this.DoubleClickMenu1,
            this.toolStripSeparator6,
            this.akeyText1});
            this.fast.Name = "fast";
            this.fast.Size = new System.Drawing.Size(182, 22);
            this.fast.Text = "快捷操作";
            //
            // textInput1
            //
            this.textInput1.Name = "textInput1";
            this.textInput1.Size = new System.Drawing.Size(196, 22);
            this.textInput1.Text = "批量导入文本";
            this.textInput1.Click += new System.EventHandler(this.textInput_Click);
            //
            // setName1
            //
            this.setName1.Name = "setName1";
            this.setName1.Size = new System.Drawing.Size(196, 22);
            this.setName1.Text = "批量设置姓名";
            this.setName1.Click += new System.EventHandler(this.setName_Click);
            //
            // setSpeed1
            //
            this.setSpeed1.Name = "setSpeed1";
            this.setSpeed1.Size = new System.Drawing.Size(196, 22);
            this.setSpeed1.Text = "批量设置语速";
            this.setSpeed1.Click += new System.EventHandler(this.setSpeed_Click);
            //
            // toolStripSeparator4
            //
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(193, 6);
            //
            // DoubleClickMenu1
            //
            this.DoubleClickMenu1.Name = "DoubleClickMenu1";
            this.DoubleClickMenu1.Size = new System.Drawing.Size(196, 22);
            this.DoubleClickMenu1.Text = "继承背景和立绘   双击";
            this.DoubleClickMenu1.Click += new System.EventHandler(this.CopyPartMenu_Click);
            //
            // toolStripSeparator6
            //
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(193, 6);
            //
            // akeyText1
            //
            this.akeyText1.Name = "akeyText1";
            this.akeyText1.Size = new System.Drawing.Size(196, 22);
            this.akeyText1.Text = "选中文本自动版本";
            this.akeyText1.Click += new System.EventHandler(this.akeyText1_Click);
            //
            // textInput
            //
            this.textInput.Name = "textInput";
            this.textInput.Size = new System.Drawing.Size(182, 22);
            this.textInput.Text = "批量导入文本";
            this.textInput.Visible = false;
            this.textInput.Click += new System.EventHandler(this.textInput_Click);
            //
            // setName
            //
            this.setName.Name = "setName";
            this.setName.Size = new System.Drawing.Size(182, 22);
            this.setName.Text = "批量设置姓名";
            this.setName.Visible = false;
            this.setName.Click += new System.EventHandler(this.setName_Click);
            //
            // setSpeed
            //
            this.setSpeed.Name = "setSpeed";
            this.setSpeed.Size = new System.Drawing.Size(182, 22);
            this.setSpeed.Text = "批量设置语速";
            this.setSpeed.Visible = false;
            this.setSpeed.Click += new System.EventHandler(this.setSpeed_Click);
            //
            // showLOG
            //
            this.showLOG.Name = "showLOG";
            this.showLOG.ShortcutKeys = System.Windows.Forms.Keys.L | System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Alt;
            this.showLOG.ShowShortcutKeys = false;
            this.showLOG.Size = new System.Drawing.Size(182, 22);
            this.showLOG.Text = "查看log";
            this.showLOG.Visible = false;
            this.showLOG.Click += new System.EventHandler(this.showLOG_Click);
            //
            // helpTip
            //
            this.helpTip.AutoPopDelay = 5000;
            this.helpTip.InitialDelay = 800;
            this.helpTip.ReshowDelay = 1;
            this.helpTip.ToolTipTitle = "双击复制";
            //
            // EventListEasy2
            //
            this.AllowDrop = true;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ContextMenuStrip = this.contextMenuStrip1;
            this.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.ImeMode = System.Windows.Forms.ImeMode.Close;
            this.IntegralHeight = false;
            this.ItemHeight = 20;
            this.ScrollAlwaysVisible = true;
            this.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.EventListEasy2_DrawItem);
            this.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.EventListEasy2_MeasureItem);
            this.SelectedIndexChanged += new System.EventHandler(this.EventListEasy2_SelectedIndexChanged);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.EventListEasy2_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.EventListEasy2_DragEnter);
            this.DragOver += new System.Windows.Forms.DragEventHandler(this.EventListEasy2_DragOver);
            this.DragLeave += new System.EventHandler(this.EventListEasy2_DragLeave);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.EventListEasy2_KeyDown);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.EventListEasy2_KeyUp);
            this.Leave += new System.EventHandler(this.EventListEasy2_Leave);
            this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.EventListEasy2_MouseDoubleClick);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.EventListEasy2_MouseDown);
            this.MouseHover += new System.EventHandler(this.EventListEasy2_MouseHover);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.EventListEasy2_MouseUp);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion 组件设计器

        #region 变量

        /// <summary>
        /// Only the parameterless-style constructor sets this field, after InitializeComponent has
        /// run.
        /// </summary>
        public bool isOther = false;

        #endregion 变量
    }
}
