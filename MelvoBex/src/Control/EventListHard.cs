/*
 * An owner-drawn, multi-select list box shows a sequence of EventCommand rows and passes mouse,
 * keyboard and context-menu input to an EventListHard_F helper, which does the drawing, selecting,
 * editing and clipboard work. A child PictureBox (minPic) is painted by that helper as a thumbnail
 * strip and is visible only while Showmini is true. The helper's isSelectIng flag is raised around
 * selection changes made in code, so SelectedIndexChanged skips its own selection and refresh
 * step. Many selection paths end by flagging the main form's game scene for update and refreshing
 * it. Key messages are intercepted in WndProc, and the Shift and Ctrl flags set on key-down decide
 * which selection routine a mouse-down uses.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using DataStructure;
using MelvoBex.Root;
using MelvoBex.Control_F;
using MelvoBex.Properties;
using MelvoBex.CustomUI;

namespace MelvoBex.Control
{
    /// <summary>
    /// Handlers cast each row to itemEx and its Tag to EventCommand, so every row that gets
    /// selected, drawn or inspected must follow that shape.
    /// </summary>
    public class EventListHard : ListBox
    {
        /// <summary>
        /// 缩略图栏是否显示
        /// </summary>
        private bool showmini;
        
        /// <summary>
        /// 缩略图栏是否可见
        /// </summary>
        [Browsable(true), Description("缩略图栏是否可见"), Category("自定义属性")]
        public bool Showmini { get { return showmini; } set { showmini = value; if (minPic != null)minPic.Visible = showmini; textIn.Enabled = showmini; } }
        /// <summary>
        /// 当数据设置完成后触发
        /// </summary>
        public event EventHandler OnSetEvent;

        /// <summary>
        /// Row under the last plain left click, or -1 before any; MouseUp compares the release row
        /// with it to decide whether to refresh the scene.
        /// </summary>
        private int MouseDownIndex = -1;
        private bool DoubleClicked = false;
        /// <summary>
        /// Set by KeyDown when a modifier is pressed and cleared on any key-up and on Leave;
        /// MouseDown reads them to pick Shift, Ctrl or plain selection.
        /// </summary>
        public bool isShift = false;
        public bool isCtrl = false;
        /// <summary>
        /// Captures SelectedIndex only on the first press of Shift or Ctrl; repeated key-downs
        /// while the key is held find the flag already set and keep the original anchor.
        /// </summary>
        public int startIndex = 0;
        /// <summary>
        /// 粘贴事件
        /// </summary>
        public event EventHandler OnPast;
        /// <summary>
        /// 删除事件
        /// </summary>
        public event EventHandler OnDel;
        /// <summary>
        /// 预览事件
        /// </summary>
        public event EventHandler OnPreview;
        #region 功能容器
        /// <summary>
        /// Created in init with a reference to this control; nearly every handler below delegates
        /// to it.
        /// </summary>
        public EventListHard_F function;
        #endregion
        public PictureBox minPic;

        #region 以下是一些控件实例
        private System.ComponentModel.IContainer components = null;
        private ContextMenuStrip contextMenuStrip1;
        public ToolStripMenuItem edit;
        private ToolStripSeparator toolStripSeparator1;
        public ToolStripMenuItem copy;
        public ToolStripMenuItem cut;
        public ToolStripMenuItem paste;
        public ToolStripMenuItem all;
        public ToolStripMenuItem del;
        public ToolStripMenuItem textIn;
        private ToolStripMenuItem setSpeed;
        private ToolStripMenuItem fast;
        private ToolStripMenuItem setName;
        private ToolStripMenuItem textIn1;
        private ToolStripMenuItem setName1;
        private ToolStripMenuItem setSpeed1;
        private ToolStripSeparator toolStripSeparator3;
        public ToolStripMenuItem akeyText2;
        private ToolStripMenuItem PreviewMenuItem;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripSeparator toolStripSeparator2; 
        #endregion
        #region 初始化和重初始化事件调用初始化 构造函数 从新绘制函数等
        public EventListHard()
        {
            InitializeComponent();
            init();
        }
        public EventListHard(System.ComponentModel.IContainer container)
        {
            ///
            /// Required for Windows.Forms Class Composition Designer support
            ///
            container.Add(this);

            InitializeComponent();
            init();
        }
        #endregion
        /// <summary>
        /// 加载主要控件，只是加载，没有赋值
        /// </summary>
        public void SetTag(List<EventCommand> list)
        {
            function.setTag(list, true);
        }
        
        private void setMinPic()
        {
            // Placed at the control's top-left as a fixed 70-pixel-wide column; it starts hidden
            // because showmini is false until the property is set.
            minPic = new PictureBox();
            minPic.Top = 0;
            minPic.Left = 0;
            minPic.Width = 70;
            minPic.Height = 65000;
            minPic.BackgroundImage = Resources.EventList_H_Back;
            minPic.Paint += new PaintEventHandler(minPic_Paint);
            minPic.Visible = showmini;
            this.Controls.Add(minPic);
        }

        private void minPic_Paint(object sender, PaintEventArgs e)
        {
            // The helper clears its picture controls before drawing; the null check lets the
            // handler be called without paint arguments.
            function.ClearPicControl();
            if (e != null) function.DrawBrowserImage(e.Graphics);
        }

        /// <summary>
        /// 初始化事件，以及其他
        /// </summary>
        private void init()
        {
            // minPic must exist before anything repaints it, and the menu items wired next come
            // from InitializeComponent, which both constructors call first.
            setMinPic();
            edit.Click += new EventHandler(edit_Click);
            copy.Click += new EventHandler(copy_Click);
            paste.Click += new EventHandler(paste_Click);
            del.Click += new EventHandler(del_Click);
            cut.Click += new EventHandler(cut_Click);
            PreviewMenuItem.Click += new EventHandler(PreviewMenuItem_Click);
            all.Click += new EventHandler(all_Click);
            MouseWheel += new MouseEventHandler(EventListHard_MouseWheel);
            
            startIndex = 0;
            // The helper is created after the handlers are attached; that is enough because none
            // of them runs until the user acts on the finished control.
            function = new EventListHard_F(this);

            // UserMouse lets the control handle mouse input itself; the other styles route
            // painting through WM_PAINT with double buffering to reduce flicker.
            SetStyle(ControlStyles.UserMouse, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.EnableNotifyMessage, true);
        }

        #region 一些普通事件
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // Every key press is marked handled, so character input does no further processing in
            // the list.
            e.Handled = true;            
        }

        private void EventListHard_MouseWheel(object sender, MouseEventArgs e)
        {
            // Scrolling moves the rows under the strip, so its helper controls are cleared and it
            // is repainted at once.
            function.ClearPicControl();
            minPic.Refresh();
        }

        private void PreviewMenuItem_Click(object sender, EventArgs e)
        {
            if (OnPreview != null)
            {
                OnPreview(sender, e);
            }
        }

        #region 右键时间
        private void edit_Click(object sender, EventArgs e)
        {
            // The helper's second argument is always the negation of showmini; the Space key and
            // double-click use the same rule.
            if (showmini) function.update(null, false);
            else function.update(null, true);
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "编辑事件", function.logName + "编辑事件");
        }

        private void all_Click(object sender, EventArgs e)
        {
            // The scroll position is saved because selecting each row can scroll the list;
            // BeginUpdate suppresses redraws during the loop.
            int topInt = TopIndex;
            BeginUpdate();
            //绑定CtrlSelect选项以防控件触发事件
            function.isSelectIng = true;
            // In this multi-select list, assigning SelectedItem adds to the selection, so after
            // the loop every row is selected while isSelectIng keeps SelectedIndexChanged from
            // acting on each step.
            for (int i = 0; i < Items.Count; i++)
                SelectedItem = Items[i];
            function.isSelectIng = false;
            TopIndex = topInt;
            EndUpdate();
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "全选", function.logName + "选项全选");
        }

        private void cut_Click(object sender, EventArgs e)
        {
            // Cut copies and then deletes through the helper but does not raise OnDel.
            function.copy();
            function.delEvent();
        }

        private void paste_Click(object sender, EventArgs e)
        {
            // Subscribers are told after the helper has pasted; they receive null event arguments.
            function.paste();
            if (OnPast != null)
                OnPast(this, null);
        }

        private void copy_Click(object sender, EventArgs e)
        {
            function.copy();
        }

        private void del_Click(object sender, EventArgs e)
        {
            function.delEvent();
            if (OnDel != null)
                OnDel(this, null);
        }

        private void textIn_Click(object sender, EventArgs e)
        {
            MelvoBex.Control_F.Menu_F.textIn();
        }

        private void setName_Click(object sender, EventArgs e)
        {
            function.setName();
        }

        private void setSpeed_Click(object sender, EventArgs e)
        {
            function.setSpeed();
        }

        private void akeyText2_Click(object sender, EventArgs e)
        {
            function.setAKeyText();
        }

        #endregion

        /// <summary>
        /// 绘制函数
        /// </summary>
        private void EventListHard_DrawItem(object sender, DrawItemEventArgs e)
        {
            function.drawAll(e);
        }
        /// <summary>
        /// 大小改变后等待为缩略图设置新的高度
        /// </summary>
        private void EventListHard_SizeChanged(object sender, EventArgs e)
        {
            function.SetMinPicHeight();
        }
        #region 鼠标键盘 控件选择事件

        private void EventListHard_MouseDown(object sender, MouseEventArgs e)
        {
            // Right clicks leave the selection untouched so the context menu acts on what is
            // already selected.
            if (e.Button == MouseButtons.Right) return;
            function.isSelectIng = true;
            if (isShift)
            {
                function.selectItemsShift(IndexFromPoint(e.X, e.Y));
                LogClass.AddLog(LogClass.操作类型.鼠标按下, "鼠标按下", function.logName + "Shift选择");
            }
            else
            {
                if (isCtrl)
                {
                    function.selectItemsCtrl(IndexFromPoint(e.X, e.Y));
                    LogClass.AddLog(LogClass.操作类型.鼠标按下, "鼠标按下", function.logName + "Ctrl选择");
                }
                else
                {
                    // Clicking the item that is already selected returns early, which leaves
                    // isSelectIng set to true until a later plain click clears it. (Mono has
                    // already selected the clicked row alone before this runs, so a lone
                    // selected row goes on to select its block.)
                    if (IndexFromPoint(e.X, e.Y) == SelectedIndex && SelectedIndices.Count > 1) return;
                    // Setting SelectedItem to null clears the whole selection, so the next
                    // assignment selects just the clicked row.
                    SelectedItem = null;
                    try
                    {
                        // IndexFromPoint gives -1 when the click is below the last row; the
                        // surrounding catch swallows any exception from these steps, and the
                        // remaining steps in the block are then skipped.
                        SelectedIndex = IndexFromPoint(e.X, e.Y);
                        MouseDownIndex = SelectedIndex;
                        function.selectItems(SelectedIndex);
                        function.isSelectIng = false;
                        // Drag selection runs only between this mouse-down and the next mouse-up,
                        // which removes the handler.
                        this.MouseMove += new MouseEventHandler(EventListHard_MouseMove);
                        function.ShiftSelect = false;
                    }
                    catch { }
                }
                // Both the Ctrl and plain branches refresh the thumbnails and the scene here; the
                // Shift branch returns to the caller without doing so.
                function.updateBrowserImage();
                TempVar.MainForm.gameScene1.function.IsUpdate = true;
                TempVar.MainForm.gameScene1.Refresh();
            }
        }

        private void EventListHard_SelectedIndexChanged(object sender, EventArgs e)
        {
            // This branch runs only for changes not made under isSelectIng, such as the arrow-key
            // moves in KeyDown.
            if (!function.isSelectIng)
            {
                function.selectItems(SelectedIndex);
                setContextEnabled();

                //按键无响应修改
                TempVar.MainForm.gameScene1.function.IsUpdate = true;
                TempVar.MainForm.gameScene1.Refresh();
            }
            //选中列表刷新轨迹列表
            if (SelectedIndex >= 0)
            {
                // This runs even during selection made in code. EventButtonIsEnable becomes false
                // when EventClass.IsEiffMsg or EventClass.IsEiffEnd accepts the selected command.
                EventCommand ec = (EventCommand)((itemEx)Items[SelectedIndex]).Tag;
                TempVar.EventButtonIsEnable = !EventClass.IsEiffMsg(ec) && !EventClass.IsEiffEnd(ec);
                if (showmini)
                    TempVar.MainForm.eventSetPanel.eventHard.setEnable();
            }            
        }

        private void EventListHard_MouseMove(object sender, MouseEventArgs e)
        {
            int i = IndexFromPoint(e.X, e.Y);
            // Returns when the pointer is past the last row (-1) or still on the selected row, so
            // the selection is rebuilt only when the pointer reaches a new row.
            if (i < 0) return;
            if (Items[i] == SelectedItem) return;
            function.isSelectIng = true;
            SelectedItem = null;
            itemEx ix = (itemEx)Items[i];
            EventCommand ec = (EventCommand)ix.Tag;
            function.selectItems(i);
            setContextEnabled();            
            function.isSelectIng = false;
        }

        private void EventListHard_MouseUp(object sender, MouseEventArgs e)
        {
            // Removing a new delegate for the same method detaches the handler added in MouseDown.
            this.MouseMove -= new MouseEventHandler(EventListHard_MouseMove);
            int i = IndexFromPoint(e.X, e.Y);
            // Example: pressing on row 3 and releasing on row 5 gives 5 != 3, so the scene is
            // refreshed; releasing on row 3 skips the refresh.
            if (i != MouseDownIndex || DoubleClicked)
            {
                TempVar.MainForm.gameScene1.function.IsUpdate = true;
                TempVar.MainForm.gameScene1.Refresh();
            }
            LogClass.AddLog(LogClass.操作类型.鼠标抬起, "鼠标抬起", "");
        }

        private void EventListHard_KeyDown(object sender, KeyEventArgs e)
        {
            int thisindex = SelectedIndex;
            if (e.KeyCode == Keys.Down)
            {
                // Example: with 5 rows and row 4 selected, 4 < 4 is false and Down does nothing;
                // with nothing selected (-1), Down selects row 0.
                if (!(thisindex < Items.Count - 1)) return;
                function.isSelectIng = true;
                // The clear runs with isSelectIng raised so it triggers no work. The flag is
                // lowered before the new index is assigned, so SelectedIndexChanged then selects
                // the new row through the helper.
                SelectedItem = null;
                function.isSelectIng = false;
                SelectedIndex = thisindex + 1;
            }
            else if(e.KeyCode==Keys.Up)
            {
                if (!(thisindex > 0)) return;
                function.isSelectIng = true;
                SelectedItem = null;
                function.isSelectIng = false;
                SelectedIndex = thisindex - 1;
            }
            //多选事件
            else if (e.KeyCode == Keys.ShiftKey)
            {
                if (!isShift) startIndex = SelectedIndex;
                isShift = true;
                LogClass.AddLog(LogClass.操作类型.键盘按下, "Shift按下", function.logName + "Shift选择");
            }
            else if (e.KeyCode == Keys.ControlKey)
            {
                if (!isCtrl) startIndex = SelectedIndex;
                isCtrl = true;
                LogClass.AddLog(LogClass.操作类型.键盘按下, "Ctrl按下", function.logName + "Ctrl选择");
            }
            else if (e.KeyCode == Keys.Space)
            {
                // Space opens the same editing path as the Edit menu item.
                if (showmini)
                    function.update(null, false);
                else
                    function.update(null, true);
            }
        }

        private void EventListHard_KeyUp(object sender, KeyEventArgs e)
        {
            if (isShift) LogClass.AddLog(LogClass.操作类型.键盘抬起, "Shift抬起", "");
            if (isCtrl) LogClass.AddLog(LogClass.操作类型.键盘抬起, "Ctrl抬起", "");
            // Any key release clears both flags, not only the release of Shift or Ctrl.
            isShift = false;
            isCtrl = false;
        }
        #endregion
        #region 右键菜单事件
        /// <summary>
        /// 加载右键菜单
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Enabled states are recomputed each time the menu opens, because the selection and
            // clipboard may have changed since the last time.
            setContextEnabled();//激活设置
            setPreviewContextVisible();
        }

        private void setPreviewContextVisible()
        {
            if (SelectedItems.Count == 0)
            {
                toolStripSeparator4.Visible = PreviewMenuItem.Visible = false;
                return;
            }
            //如果非语音直接不显示
            EventCommand ec = (EventCommand)((itemEx)SelectedItems[0]).Tag;
            // Preview is offered only when the first selected command is 语音播放 with its first
            // parameter "1"; otherwise it and its separator stay hidden.
            if (ec.Code == EventCommand.EventID.语音播放 && ec.Parameter[0] == "1")
            {
                toolStripSeparator4.Visible = PreviewMenuItem.Visible = true;
            }
            else
            {
                toolStripSeparator4.Visible = PreviewMenuItem.Visible = false;
            }
        }

        private void setContextEnabled()
        {
            // With nothing selected the items keep whatever states they had from the last call.
            if (SelectedItems.Count == 0) return;
            EventCommand ec = (EventCommand)((itemEx)SelectedItems[0]).Tag;
            // A single selected row that the helper's Noselect accepts disables the edit and
            // clipboard items; the quick-operation items are left unchanged in that case.
            if (SelectedItems.Count == 1 && function.Noselect(ec))
            {
                edit.Enabled = false;
                del.Enabled = false;
                copy.Enabled = false;
                cut.Enabled = false;
                paste.Enabled = false;
            }
            else
            {
                // Edit is disabled during Ctrl or Shift selection and when every row is selected.
                if (function.CtrlSelect || function.ShiftSelect || (Items.Count == SelectedItems.Count)) edit.Enabled = false;
                else edit.Enabled = true;
                del.Enabled = SelectedItems.Count > 0;
                copy.Enabled = SelectedItems.Count > 0;
                cut.Enabled = SelectedItems.Count > 0;
                //粘贴可用性判断
                try
                {
                    bool isList = true;
                    List<EventCommand> lstEvent = null;
                    // The "ORGLIST" format is read first; if it is missing, "ORGLISTUI" is tried
                    // and isList becomes false.
                    lstEvent = Clipboard.GetData("ORGLIST") as List<EventCommand>;
                    if (lstEvent == null)
                    {
                        lstEvent = Clipboard.GetData("ORGLISTUI") as List<EventCommand>;
                        isList = false;
                    }
                    // Example: with Showmini true and "ORGLIST" data, the kinds match and paste
                    // depends only on data being present; with Showmini false the same data also
                    // needs the helper's NoCopy to reject it. A clipboard exception leaves paste's
                    // state unchanged.
                    if (Showmini == isList)
                    {
                        paste.Enabled = lstEvent != null;
                    }
                    else
                    {
                        if (lstEvent == null || function.NoCopy(lstEvent))
                        {
                            paste.Enabled = false;
                        }
                        else
                        {
                            paste.Enabled = true;
                        }
                    }
                }
                catch
                { }

                // The batch name, speed and text-layout items are enabled as soon as any selected
                // row is a 对话开始 command.
                setSpeed1.Enabled = false;
                setName1.Enabled = false;
                akeyText2.Enabled = false;
                for (int i = 0; i < SelectedItems.Count; i++)
                    if (((EventCommand)((itemEx)SelectedItems[i]).Tag).Code == EventCommand.EventID.对话开始)
                    {
                        setName1.Enabled = true;
                        setSpeed1.Enabled = true;
                        akeyText2.Enabled = true;
                        break;
                    }
                textIn1.Enabled = Showmini;
            }

        }

        #endregion
        private void EventListHard_Leave(object sender, EventArgs e)
        {
            // Focus can leave while a modifier is held, so the flags are cleared here in case the
            // key-up never reaches this control.
            isShift = false;
            isCtrl = false;
        }

        /// <summary>
        /// 当行绘制前
        /// </summary>
        private void EventListHard_MeasureItem(object sender, MeasureItemEventArgs e)
        {
            ItemHeight = 17;
        }

        private void EventListHard_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Within this branch showmini is true, so update always receives false. Logging
            // happens only when SelectedIndex is above zero and the helper finds a command for it.
            if (showmini)
            {
                if (SelectedItems != null)
                {
                    if (showmini) function.update(null, false);
                    else function.update(null, true);
                    MouseMove -= new MouseEventHandler(EventListHard_MouseMove);
                    if (SelectedIndex > 0)
                        if (function.indexToTagEvent(SelectedIndex) != null)
                            LogClass.AddLog(LogClass.操作类型.鼠标双击, "鼠标双击", function.logName + "双击修改事件-" + function.indexToTagEvent(SelectedIndex).Code);
                }
            }
            else
            {
                if (SelectedItems != null)
                {
                    // Without the thumbnail strip, a double-click opens a modal WEventSelect
                    // dialog, and OnSetEvent is raised only after it closes.
                    WEventSelect x = new WEventSelect(this);
                    x.ShowDialog();
                    if (OnSetEvent != null)
                        OnSetEvent(this, null);
                }
            }
        }

        #endregion

        /// <summary>
        /// 检测按键事件
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            // Key messages never reach the base ListBox. Key-down is rebuilt from WParam alone, so
            // modifier bits are absent from the KeyEventArgs, and the built-in arrow navigation is
            // replaced by KeyDown.
            switch (m.Msg)
            {
                case 0x0100:
                    OnKeyDown(new KeyEventArgs((Keys)(m.WParam.ToInt32())));
                    break;
                case 0x0101:
                    // The key-up handler ignores its arguments, so passing nulls only clears the
                    // modifier flags and logs.
                    EventListHard_KeyUp(null, null);
                    break;
                // This message is dropped without calling the base procedure.
                case 0x0102:
                    break;

                default:
                    base.WndProc(ref m);
                    break;
            }
        }

        #region 自动生成2

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components holds the context menu, so disposing it also releases the menu.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 自动生成1
        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.PreviewMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.edit = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.copy = new System.Windows.Forms.ToolStripMenuItem();
            this.cut = new System.Windows.Forms.ToolStripMenuItem();
            this.paste = new System.Windows.Forms.ToolStripMenuItem();
            this.all = new System.Windows.Forms.ToolStripMenuItem();
            this.del = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.fast = new System.Windows.Forms.ToolStripMenuItem();
            this.textIn1 = new System.Windows.Forms.ToolStripMenuItem();
            this.setName1 = new System.Windows.Forms.ToolStripMenuItem();
            this.setSpeed1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.akeyText2 = new System.Windows.Forms.ToolStripMenuItem();
            this.textIn = new System.Windows.Forms.ToolStripMenuItem();
            this.setName = new System.Windows.Forms.ToolStripMenuItem();
            this.setSpeed = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.PreviewMenuItem,
            this.toolStripSeparator4,
            this.edit,
            this.toolStripSeparator1,
            this.copy,
            this.cut,
            this.paste,
            this.all,
            this.del,
            this.toolStripSeparator2,
            this.fast,
            this.textIn,
            this.setName,
            this.setSpeed});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(163, 264);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // PreviewMenuItem
            // 
            this.PreviewMenuItem.Name = "PreviewMenuItem";
            this.PreviewMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
            this.PreviewMenuItem.Size = new System.Drawing.Size(162, 22);
            this.PreviewMenuItem.Text = "预览(&P)";
            this.PreviewMenuItem.Visible = false;
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(159, 6);
            this.toolStripSeparator4.Visible = false;
            // 
            // edit
            // 
            this.edit.Name = "edit";
            this.edit.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.E)));
            this.edit.Size = new System.Drawing.Size(162, 22);
            this.edit.Text = "编辑(&E)";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(159, 6);
            // 
            // copy
            // 
            this.copy.Name = "copy";
            this.copy.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.copy.Size = new System.Drawing.Size(162, 22);
            this.copy.Text = "复制(&C)";
            // 
            // cut
            // 
            this.cut.Name = "cut";
            this.cut.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X)));
            this.cut.Size = new System.Drawing.Size(162, 22);
            this.cut.Text = "剪切(&X)";
            // 
            // paste
            // 
            this.paste.Name = "paste";
            this.paste.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
            this.paste.Size = new System.Drawing.Size(162, 22);
            this.paste.Text = "粘贴(&V)";
            // 
            // all
            // 
            this.all.Name = "all";
            this.all.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
            this.all.Size = new System.Drawing.Size(162, 22);
            this.all.Text = "全选";
            // 
            // del
            // 
            this.del.Name = "del";
            this.del.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.del.Size = new System.Drawing.Size(162, 22);
            this.del.Text = "删除(&D)";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(159, 6);
            // 
            // fast
            // 
            this.fast.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.textIn1,
            this.setName1,
            this.setSpeed1,
            this.toolStripSeparator3,
            this.akeyText2});
            this.fast.Name = "fast";
            this.fast.Size = new System.Drawing.Size(162, 22);
            this.fast.Text = "快捷操作";
            // 
            // textIn1
            // 
            this.textIn1.Name = "textIn1";
            this.textIn1.Size = new System.Drawing.Size(172, 22);
            this.textIn1.Text = "批量剧本导入(&I)";
            this.textIn1.Click += new System.EventHandler(this.textIn_Click);
            // 
            // setName1
            // 
            this.setName1.Name = "setName1";
            this.setName1.Size = new System.Drawing.Size(172, 22);
            this.setName1.Text = "批量设置姓名";
            this.setName1.Click += new System.EventHandler(this.setName_Click);
            // 
            // setSpeed1
            // 
            this.setSpeed1.Name = "setSpeed1";
            this.setSpeed1.Size = new System.Drawing.Size(172, 22);
            this.setSpeed1.Text = "批量设置语速";
            this.setSpeed1.Click += new System.EventHandler(this.setSpeed_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(169, 6);
            // 
            // akeyText2
            // 
            this.akeyText2.Name = "akeyText2";
            this.akeyText2.Size = new System.Drawing.Size(172, 22);
            this.akeyText2.Text = "选中文本自动排版";
            this.akeyText2.Click += new System.EventHandler(this.akeyText2_Click);
            // 
            // textIn
            // 
            this.textIn.Name = "textIn";
            this.textIn.Size = new System.Drawing.Size(162, 22);
            this.textIn.Text = "批量剧本导入(&I)";
            this.textIn.Visible = false;
            this.textIn.Click += new System.EventHandler(this.textIn_Click);
            // 
            // setName
            // 
            this.setName.Name = "setName";
            this.setName.Size = new System.Drawing.Size(162, 22);
            this.setName.Text = "批量设置姓名";
            this.setName.Visible = false;
            this.setName.Click += new System.EventHandler(this.setName_Click);
            // 
            // setSpeed
            // 
            this.setSpeed.Name = "setSpeed";
            this.setSpeed.Size = new System.Drawing.Size(162, 22);
            this.setSpeed.Text = "批量设置语速";
            this.setSpeed.Visible = false;
            this.setSpeed.Click += new System.EventHandler(this.setSpeed_Click);
            // 
            // EventListHard
            // 
            this.BackColor = System.Drawing.Color.Orange;
            this.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.ContextMenuStrip = this.contextMenuStrip1;
            this.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.IntegralHeight = false;
            this.Items.AddRange(new object[] {
            "listBox"});
            this.Margin = new System.Windows.Forms.Padding(0);
            this.ScrollAlwaysVisible = true;
            this.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.Size = new System.Drawing.Size(120, 88);
            this.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.EventListHard_DrawItem);
            this.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.EventListHard_MeasureItem);
            this.SelectedIndexChanged += new System.EventHandler(this.EventListHard_SelectedIndexChanged);
            this.SizeChanged += new System.EventHandler(this.EventListHard_SizeChanged);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.EventListHard_KeyDown);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.EventListHard_KeyUp);
            this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.EventListHard_MouseDoubleClick);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.EventListHard_MouseDown);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.EventListHard_MouseUp);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        #endregion
    }

}
