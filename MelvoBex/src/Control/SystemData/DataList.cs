/*
 * A ListBox that paints its own rows and edits their text in place. The InitList overloads load
 * the rows, and InitCutList loads one page of a longer list. DrawAll paints each row with an
 * optional zero-padded number, alternating stripes and marker text. On the selected row it also
 * draws an orange gradient and up to two extra labels that act as buttons. The mouse handlers
 * hit-test those labels on the selected row, and the right-click menu copies, cuts, pastes and
 * deletes row text through a private string buffer, raising the matching event after each action.
 */
using MelvoBex.Root;
using DataStructure;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading;
using System.Windows.Forms;

namespace MelvoBex.Control.SystemData
{
    /// <summary>
    /// Owner-drawn list whose rows can be numbered, striped, marked and edited through a context
    /// menu; extra clickable labels appear only on the selected row.
    /// </summary>
    public class DataList : ListBox
    {
        /// <summary>
        /// Stays null until OtherTextFont is set or a selected row is first painted, at which point
        /// DrawAll creates a default font.
        /// </summary>
        private Font otherTextFont = null;
        /// <summary>
        /// Font for row text and marker text; only this font is disposed in Dispose.
        /// </summary>
        private readonly Font rowFont = new Font("宋体", 9);
        /// <summary>
        /// The four delegate types share the EventHandler signature; each backs one of the copy,
        /// cut, paste and delete notifications raised after the menu action.
        /// </summary>
        public delegate void CopyEvent(object sender,EventArgs e);
        public delegate void CutEvent(object sender, EventArgs e);
        public delegate void PasteEvent(object sender, EventArgs e);
        public delegate void DelEvent(object sender, EventArgs e);
        /// <summary>
        /// When DelingEvent has subscribers, they take over deletion completely; the default
        /// blanking of the row and delEvent are both skipped.
        /// </summary>
        private EventHandler Deling = null;
        private CopyEvent Copy_Event = null;
        private CutEvent Cut_Event = null;
        private PasteEvent Paste_Event = null;
        private DelEvent Del_Event = null;
        private ToolStripMenuItem Copy;
        private ToolStripMenuItem Past;
        private ToolStripMenuItem Del;
        private ToolStripMenuItem Cut;
        private ContextMenuStrip cmsRightMenu;
        /// <summary>
        /// Raised with the clicked row index boxed as the sender and null event arguments, so
        /// handlers must read the index from sender.
        /// </summary>
        private EventHandler OtherButtonClick = null;
        private EventHandler OtherButton2Click = null;
        private bool openOtherButton = false;
        private Color otherTextColor = Color.Black;
        private Point otherTextPoint = new Point(0, 0);
        /// <summary>
        /// Zero means unset; the first paint of a selected row changes it to 20, which is the
        /// character budget passed to the truncation helper.
        /// </summary>
        private int textLength = 0;
        /// <summary>
        /// When false, the last row never shows the extra labels and cannot be clicked through
        /// them.
        /// </summary>
        private bool allItem = false;
        private bool openOtherButton2 = false;
        private Point otherTextPoint2 = new Point(0, 0);
        /// <summary>
        /// Switches the right-click menu off or on; turning it on again reattaches the menu built
        /// in InitializeComponent.
        /// </summary>
        public bool NoUserMenu
        {
            get
            {
                return noUserMenu;
            }
            set
            {
                noUserMenu = value;
                if (noUserMenu)
                {
                    this.ContextMenuStrip = null;
                }
                else
                {
                    this.ContextMenuStrip = cmsRightMenu;
                }
            }
        }
        private bool noUserMenu = false;
        /// <summary>
        /// Only stored by InitList(CloudWeb); nothing shown here reads it.
        /// </summary>
        CloudWeb cw = null;

        public bool UserRate = false;
        /// <summary>
        /// Added to each row index when numbering, so a page loaded by InitCutList continues the
        /// numbering of the full list.
        /// </summary>
        public int D_index = 0;//剪枝绘制的进度数

        private bool drawNum = true;//是否绘制序号
        private bool drawEnd = true;//是否绘制末尾项
        string DrawOtherText = "";//绘制的文字
        List<int> DrawOtherIndex = new List<int>();//绘制的下标值
        string DrawOtherText2 = "";//绘制的文字
        List<int> DrawOtherIndex2 = new List<int>();//绘制的下标值
        /// <summary>
        /// Private clipboard for row text; null means nothing has been copied yet, and the paste
        /// item stays disabled until then.
        /// </summary>
        private string tempString = null;
        private System.ComponentModel.IContainer components = null;
        public DataList()
        {
            InitializeComponent();
            setEvet();
        }
        /// <summary>
        /// Registers with the container first so the container disposes this control along with its
        /// other components.
        /// </summary>
        public DataList(IContainer container)
        {
            container.Add(this);
            InitializeComponent();
            setEvet();
        }
        /// <summary>
        /// Wires the menu items to their handlers and turns on double-buffered painting; calling it
        /// a second time attaches each handler again, so each click would run twice.
        /// </summary>
        public void setEvet()
        {
            Copy.Click += Copy_Click;
            Cut.Click += Cut_Click;
            Past.Click += Past_Click;
            Del.Click += Del_Click;
            this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.EnableNotifyMessage | ControlStyles.DoubleBuffer | ControlStyles.OptimizedDoubleBuffer, true);
            this.UpdateStyles();
        }
        /// <summary>
        /// With EnableNotifyMessage set, every message except 0x14 is forwarded to the base
        /// notification.
        /// </summary>
        protected override void OnNotifyMessage(System.Windows.Forms.Message m)
        {
            if (m.Msg != 0x14)
                base.OnNotifyMessage(m);
        }
        /// <summary>
        /// Row painting goes through DrawAll; an exception thrown while drawing is swallowed, so
        /// only that row's drawing stops; a negative index (an empty list) draws nothing.
        /// </summary>
        private void DataList_DrawItem(object sender, DrawItemEventArgs e)
        {
            try
            {
                if (e.Index < 0)
                    return;

                DrawAll(e.Graphics, e.Bounds, e.Index,e);
            }
            catch { }
        }
        /// <summary>
        /// Builds the row caption and then paints one of two layouts, selected or unselected.
        /// </summary>
        public void DrawAll(Graphics g, Rectangle r, int index, DrawItemEventArgs e)
        {
            string item = Items[index].ToString();
            e.DrawBackground();
            string msg;
            if(drawNum)
            {
                // D3 pads to three digits: D_index 40 and row 2 give "043 : text"; past 999 the
                // number simply grows wider.
                msg = string.Format("{0:D3}", D_index + index + 1) + " : " + item;
                // With drawEnd off (after InitList of strings), the last row gets indentation in
                // place of a number.
                if (!drawEnd &&e.Index == Items.Count - 1)
                    msg = "     " + item;
            }
            else
            {
                msg = item;
            }
            bool isSelect = (e.State & DrawItemState.Selected) == DrawItemState.Selected;
            
            
            // The height of one sample glyph is measured so the caption can be centred vertically
            // in the row bounds.
            Size f = ImageClass.getTextSize(g, "橙", rowFont);
            int y = r.Y + (r.Height - f.Height) / 2;
            if (isSelect)
            {
                using (LinearGradientBrush ba = new LinearGradientBrush(r, Color.DarkOrange, Color.OrangeRed, LinearGradientMode.Vertical))
                    g.FillRectangle(ba, r);
                
                // This assignment persists, so later paints see 20 rather than zero.
                if (TextLength == 0)
                    TextLength = 20;
                // The caption is shortened only when extra labels will be drawn on this row,
                // leaving room for them.
                msg = (AllItem || index < Items.Count - 1) && (OpenOtherButton || OpenOtherButton2) ? FileClass.getStringByLength(msg, TextLength, true) : msg;
                g.DrawString(msg, rowFont, Brushes.White, new PointF(3, y));

                // The check reads the property while the assignment writes the field, so the
                // measured label widths are not refreshed here.
                if (OtherTextFont == null)
                    otherTextFont = new Font("宋体", 9);
                if ((AllItem || index < Items.Count - 1) && OpenOtherButton)
                {
                    // Label positions are offsets from the row's top-left corner.
                    using (SolidBrush sb = new SolidBrush(this.OtherTextColor))
                        g.DrawString(OtherText, OtherTextFont, sb, new PointF(r.X + OtherTextPoint.X, r.Y + OtherTextPoint.Y));
                }
                if ((AllItem || index < Items.Count - 1) && OpenOtherButton2)
                {
                    using (SolidBrush sb = new SolidBrush(this.OtherTextColor))
                        g.DrawString(OtherText2, OtherTextFont, sb, new PointF(r.X + OtherTextPoint2.X, r.Y + OtherTextPoint2.Y));
                }
            }
            else
            {
                // Even rows get a translucent tint; odd rows keep the plain background drawn by
                // DrawBackground.
                if (index % 2 == 0)
                    using (SolidBrush stripe = new SolidBrush(Color.FromArgb(90, 160, 210, 210)))
                        g.FillRectangle(stripe, r);
                // Rows listed by DrawOther get the first marker at x 220, and rows from DrawOther2
                // get the second at x 320, both in semi-transparent black.
                if (DrawOtherIndex.IndexOf(index) != -1)
                    using (SolidBrush mark = new SolidBrush(Color.FromArgb(125, Color.Black)))
                        g.DrawString(DrawOtherText, rowFont, mark, new PointF(220, r.Y));
                if (DrawOtherIndex2.IndexOf(index) != -1)
                    using (SolidBrush mark = new SolidBrush(Color.FromArgb(125, Color.Black)))
                        g.DrawString(DrawOtherText2, rowFont, mark, new PointF(320, r.Y));
                g.DrawString(msg, rowFont, Brushes.Black, new PointF(3, y));
            }
        }
        /// <summary>
        /// Keeps the caller's list itself, not a copy, and does not repaint; the markers appear on
        /// the next redraw of each row.
        /// </summary>
        public void DrawOther(string text,List<int> indexs)
        {
            this.DrawOtherText = text;
            this.DrawOtherIndex = indexs;
        }
        public void DrawOther2(string text, List<int> indexs)
        {
            this.DrawOtherText2 = text;
            this.DrawOtherIndex2 = indexs;
        }
        /// <summary>
        /// Each InitList overload that takes a list clears the rows first, then adds one string per
        /// element from its ToString or Name.
        /// </summary>
        public void InitList(List<AvgButton> list)
        {
            Items.Clear();
            foreach (AvgButton b in list)
            {
                Items.Add(b.ToString());
            }
        }
       
        /// <summary>
        /// Keys are sorted before adding, so every key must be comparable with the others or
        /// ArrayList.Sort throws. Each row holds an itemEx pairing the value text with its key, and
        /// numbering is switched off; nothing shown here switches it back on.
        /// </summary>
        public void InitList(Hashtable hash)
        {
            Items.Clear();
            ArrayList key = new ArrayList(hash.Keys);
            key.Sort();
            foreach (var i in key)
            {
                Items.Add(new itemEx(hash[i].ToString(), i));
            }
            drawNum = false;
        }
        /// <summary>
        /// Only stores the reference; the rows are left as they are.
        /// </summary>
        public void InitList(CloudWeb cw)
        {
            this.cw = cw;
        }
        public void InitList(List<CGData> list)
        {
            Items.Clear();
            foreach (CGData c in list)
            {
                Items.Add(c.ToString());
            }
        }
        public void InitList(List<BGMdata> list)
        {
            Items.Clear();
            foreach (BGMdata b in list)
            {
                Items.Add(b.ToString());
            }
        }
        public void InitList(List<GameVar.var> list)
        {
            Items.Clear();
            foreach (GameVar.var v in list)
            {
                Items.Add(v.ToString());
            }
        }
        public void InitList(List<CustomUIData> list)
        {
            Items.Clear();
            foreach (CustomUIData data in list)
            {
                Items.Add(data.ToString());
            }
        }
        public void InitList(List<itemEx> list)
        {
            Items.Clear();
            foreach (itemEx str in list)
            {
                Items.Add(str.Name);
            }
        }
        public void InitList(List<string> list)
        {
            Items.Clear();
            foreach (string str in list)
            {
                Items.Add(str);
            }
            // Marks the last string row as the unnumbered end row that DrawAll indents instead.
            this.drawEnd = false;
        }
        /// <summary>
        /// 数据分截取
        /// </summary>
        public void InitCutList(List<GameVar.var> list,int StartIndex,int Length)
        {
            Items.Clear();
            this.D_index = StartIndex;
            for (int i = StartIndex; i < StartIndex + Length; i++)
            {
                if (i >= list.Count)
                    return;
                // The element itself is added, not its text, so rows are drawn through its
                // ToString.
                Items.Add(list[i]);
            }
        }
        /// <summary>
        /// 数据分截取
        /// </summary>
        public void InitCutList(List<GameStr.Str> list, int StartIndex, int Length)
        {
            Items.Clear();
            this.D_index = StartIndex;
            for (int i = StartIndex; i < StartIndex + Length; i++)
            {
                if (i >= list.Count)
                    return;
                Items.Add(list[i]);
            }
        }
        /// <summary>
        /// Replaces the row at index with plain text; the index must be within Items, or the list
        /// throws.
        /// </summary>
        public void setListMsg(int index, string msg)
        {
            Items[index] = msg;
        }

        private void Del_Click(object sender, EventArgs e)
        {
            if (Deling != null)
                Deling(this, e);
            else
            {
                if (this.SelectedIndex < 0)
                    return;
                // Deleting blanks the row text but keeps the row, so the count and the indices of
                // later rows do not change.
                setListMsg(this.SelectedIndex, "");
                OnDelEvent(e);
            }
        }

        private void Past_Click(object sender, EventArgs e)
        {
            // Paste needs both a copied string and a selected row, and it overwrites that row
            // rather than inserting a new one.
            if (tempString != null && this.SelectedIndex >= 0)
            {
                setListMsg(this.SelectedIndex, tempString);
                OnPasteEvent(e);
            }
        }

        private void Copy_Click(object sender, EventArgs e)
        {
            // Nothing is copied when no row is selected.
            if (SelectedItem == null)
                return;
            tempString = SelectedItem.ToString();
            // Enabled here as well as in the Opening handler so the Ctrl+V item is usable straight
            // after a copy.
            Past.Enabled = true;
            OnCopyEvent(e);
        }

        private void Cut_Click(object sender, EventArgs e)
        {
            if (SelectedItem == null)
                return;
            // cutEvent is raised before the row is blanked, so its handlers still see the original
            // text in the row.
            OnCutEvent(e);
            tempString = SelectedItem.ToString();
            Past.Enabled = true;
            setListMsg(this.SelectedIndex, "");
        }

        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            // Re-evaluated each time the menu opens, so paste stays disabled until something has
            // been copied or cut.
            Past.Enabled = tempString != null;
        }
        [Description("是否开启附属按钮")]
        [Browsable(true)]
        [Category("附属按钮")]
        public bool OpenOtherButton { get => openOtherButton; set => openOtherButton = value; }
        [Category("附属按钮")]
        [Description("附属按钮的文字")]
        public string OtherText
        {
            get
            {
                return otherText;
            }
            set
            {
                otherText = value;
                // The measured width sets the clickable area used by the mouse handlers, and
                // CreateGraphics needs the control's window handle to exist.
                OtherTextSize = ImageClass.getTextSize(this.CreateGraphics(), otherText, OtherTextFont);
            }
        }
        [Description("附属按钮文字的字体")]
        [Category("附属按钮")]
        public Font OtherTextFont
        {
            get
            {
                return otherTextFont;
            }
            set
            {
                otherTextFont = value;
                // Only the first label is remeasured here; OtherTextSize2 keeps the width measured
                // when OtherText2 was last set.
                OtherTextSize = ImageClass.getTextSize(this.CreateGraphics(), OtherText, otherTextFont);
            }
        }
        [Description("附属按钮的颜色")]
        [Category("附属按钮")]
        public Color OtherTextColor { get => otherTextColor; set => otherTextColor = value; }
        [Category("附属按钮")]
        [Description("附属按钮的坐标")]
        public Point OtherTextPoint { get => otherTextPoint; set => otherTextPoint = value; }
        [Category("附属按钮")]
        [Description("内容的长度")]
        public int TextLength { get => textLength; set => textLength = value; }
        [Description("所有项都可操作")]
        [Category("附属按钮")]
        public bool AllItem { get => allItem; set => allItem = value; }
        [Category("附属按钮")]
        [Description("是否开启第二个附属按钮")]
        public bool OpenOtherButton2 { get => openOtherButton2; set => openOtherButton2 = value; }
        string otherText = "";//附属文字
        /// <summary>
        /// Width of the first label; MouseMove and MouseDown treat x from OtherTextPoint.X up to
        /// this width as the button.
        /// </summary>
        Size OtherTextSize = new Size();
        [Description("第二个附属按钮的文字")]
        [Category("附属按钮")]
        public string OtherText2
        {
            get
            {
                return otherText2;
            }
            set
            {
                otherText2 = value;
                OtherTextSize2 = ImageClass.getTextSize(this.CreateGraphics(), otherText2, OtherTextFont);
            }
        }
        string otherText2 = "";//附属文字
        Size OtherTextSize2 = new Size();
        [Description("附属按钮的坐标")]
        [Category("附属按钮")]
        public Point OtherTextPoint2 { get => otherTextPoint2; set => otherTextPoint2 = value; }
        /// <summary>
        /// Like all the custom events below, add and remove use a compare-and-swap loop: the
        /// combined delegate is stored only if the field still holds the value that was read,
        /// otherwise the loop retries with the new value, so concurrent subscriptions are not lost.
        /// </summary>
        [Description("点击附属选项的事件")]
        [Category("操作")]
        public event EventHandler OnOtherButtonClick
        {
            add
            {
                EventHandler current = OtherButtonClick;
                EventHandler expected;
                do
                {
                    expected = current;
                    EventHandler changed = (EventHandler)Delegate.Combine(expected, value);
                    current = Interlocked.CompareExchange(ref OtherButtonClick, changed, expected);
                }
                while ((object)current != expected);
            }
            remove
            {
                EventHandler current = OtherButtonClick;
                EventHandler expected;
                do
                {
                    expected = current;
                    EventHandler changed = (EventHandler)Delegate.Remove(expected, value);
                    current = Interlocked.CompareExchange(ref OtherButtonClick, changed, expected);
                }
                while ((object)current != expected);
            }
        }
        [Description("点击第二个附属选项的事件")]
        [Category("操作")]
        public event EventHandler OnOtherButton2Click
        {
            add
            {
                EventHandler current = OtherButton2Click;
                EventHandler expected;
                do
                {
                    expected = current;
                    EventHandler changed = (EventHandler)Delegate.Combine(expected, value);
                    current = Interlocked.CompareExchange(ref OtherButton2Click, changed, expected);
                }
                while ((object)current != expected);
            }
            remove
            {
                EventHandler current = OtherButton2Click;
                EventHandler expected;
                do
                {
                    expected = current;
                    EventHandler changed = (EventHandler)Delegate.Remove(expected, value);
                    current = Interlocked.CompareExchange(ref OtherButton2Click, changed, expected);
                }
                while ((object)current != expected);
            }
        }
        /// <summary>
        /// A subscriber here replaces the built-in delete behaviour, as Del_Click shows.
        /// </summary>
        [Category("操作")]
        [Description("删除中事件")]
        public event EventHandler DelingEvent
        {
            add
            {
                EventHandler current = Deling;
                EventHandler expected;
                do
                {
                    expected = current;
                    EventHandler changed = (EventHandler)Delegate.Combine(expected, value);
                    current = Interlocked.CompareExchange(ref Deling, changed, expected);
                }
                while ((object)current != expected);
            }
            remove
            {
                EventHandler current = Deling;
                EventHandler expected;
                do
                {
                    expected = current;
                    EventHandler changed = (EventHandler)Delegate.Remove(expected, value);
                    current = Interlocked.CompareExchange(ref Deling, changed, expected);
                }
                while ((object)current != expected);
            }
        }
        [Category("操作")]
        [Description("复制事件结束")]
        public event CopyEvent copyEvent
        {
            add
            {
                CopyEvent current = Copy_Event;
                CopyEvent expected;
                do
                {
                    expected = current;
                    CopyEvent changed = (CopyEvent)Delegate.Combine(expected, value);
                    current = Interlocked.CompareExchange(ref Copy_Event, changed, expected);
                }
                while ((object)current != expected);
            }
            remove
            {
                CopyEvent current = Copy_Event;
                CopyEvent expected;
                do
                {
                    expected = current;
                    CopyEvent changed = (CopyEvent)Delegate.Remove(expected, value);
                    current = Interlocked.CompareExchange(ref Copy_Event, changed, expected);
                }
                while ((object)current != expected);
            }
        }
        [Description("剪切事件结束")]
        [Category("操作")]
        public event CutEvent cutEvent
        {
            add
            {
                CutEvent current = Cut_Event;
                CutEvent expected;
                do
                {
                    expected = current;
                    CutEvent changed = (CutEvent)Delegate.Combine(expected, value);
                    current = Interlocked.CompareExchange(ref Cut_Event, changed, expected);
                }
                while ((object)current != expected);
            }
            remove
            {
                CutEvent current = Cut_Event;
                CutEvent expected;
                do
                {
                    expected = current;
                    CutEvent changed = (CutEvent)Delegate.Remove(expected, value);
                    current = Interlocked.CompareExchange(ref Cut_Event, changed, expected);
                }
                while ((object)current != expected);
            }
        }
        [Category("操作")]
        [Description("粘贴事件结束")]
        public event PasteEvent pasteEvent
        {
            add
            {
                PasteEvent current = Paste_Event;
                PasteEvent expected;
                do
                {
                    expected = current;
                    PasteEvent changed = (PasteEvent)Delegate.Combine(expected, value);
                    current = Interlocked.CompareExchange(ref Paste_Event, changed, expected);
                }
                while ((object)current != expected);
            }
            remove
            {
                PasteEvent current = Paste_Event;
                PasteEvent expected;
                do
                {
                    expected = current;
                    PasteEvent changed = (PasteEvent)Delegate.Remove(expected, value);
                    current = Interlocked.CompareExchange(ref Paste_Event, changed, expected);
                }
                while ((object)current != expected);
            }
        }
        [Category("操作")]
        [Description("删除事件结束")]
        public event DelEvent delEvent
        {
            add
            {
                DelEvent current = Del_Event;
                DelEvent expected;
                do
                {
                    expected = current;
                    DelEvent changed = (DelEvent)Delegate.Combine(expected, value);
                    current = Interlocked.CompareExchange(ref Del_Event, changed, expected);
                }
                while ((object)current != expected);
            }
            remove
            {
                DelEvent current = Del_Event;
                DelEvent expected;
                do
                {
                    expected = current;
                    DelEvent changed = (DelEvent)Delegate.Remove(expected, value);
                    current = Interlocked.CompareExchange(ref Del_Event, changed, expected);
                }
                while ((object)current != expected);
            }
        }
        /// <summary>
        /// 触发：复制
        /// </summary>
        protected virtual void OnCopyEvent(EventArgs e)
        {
            if (Copy_Event != null)
                Copy_Event(this, e);
        }
        /// <summary>
        /// 触发：粘贴
        /// </summary>
        protected virtual void OnPasteEvent(EventArgs e)
        {
            if (Paste_Event != null)
                Paste_Event(this, e);
        }
        /// <summary>
        /// 触发：删除
        /// </summary>
        protected virtual void OnDelEvent(EventArgs e)
        {
            if (Del_Event != null)
                Del_Event(this, e);
        }
        /// <summary>
        /// 触发：剪切
        /// </summary>
        protected virtual void OnCutEvent(EventArgs e)
        {
            if (Cut_Event != null)
                Cut_Event(this, e);
        }

        /// <summary>
        /// Row under the pointer at the last mouse-up; MouseDown fires a label click only when the
        /// press lands on that same row, that is, on a row already clicked and selected.
        /// </summary>
        int tempClickNum = -1;
        private void DataList_MouseMove(object sender, MouseEventArgs e)
        {
            int index = this.IndexFromPoint(e.X, e.Y);
            // The hit test uses the x coordinate only and applies just on the selected row; the
            // first label is checked before the second, so where the two overlap the first one
            // wins.
            if (index == SelectedIndex && e.X >= OtherTextPoint.X && e.X < OtherTextPoint.X + OtherTextSize.Width && OpenOtherButton && (AllItem || index < Items.Count - 1))
            {
                this.Cursor = Cursors.Hand;
            }
            else
            if (index == SelectedIndex && e.X >= OtherTextPoint2.X && e.X < OtherTextPoint2.X + OtherTextSize2.Width && OpenOtherButton2 && (AllItem || index < Items.Count - 1))
            {
                this.Cursor = Cursors.Hand;
            }
            else
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void DataList_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Default;
        }

        private void DataList_MouseUp(object sender, MouseEventArgs e)
        {
            // IndexFromPoint gives -1 below the last row, and that value is stored as well.
            int index = this.IndexFromPoint(e.X, e.Y);
            tempClickNum = index;
        }

        private void DataList_MouseDown(object sender, MouseEventArgs e)
        {
            int index = this.IndexFromPoint(e.X, e.Y);
            // A right-button press first selects the row under the pointer, so the menu acts on
            // it; a press outside any row ends here.
            if (e.Button == MouseButtons.Right)
            {
                if (index < 0 || index >= this.Items.Count)
                    return;
                this.SelectedIndex = index;
            }
            // Any press that cannot reach a label ends here: labels are off, the row is excluded,
            // or this is not the row of the last mouse-up.
            if (!((OpenOtherButton || OpenOtherButton2) && (AllItem || index < Items.Count - 1) && tempClickNum == index))
                return;
            if (e.Button == MouseButtons.Left)
            {
                if (index == SelectedIndex && e.X >= OtherTextPoint.X && e.X < OtherTextPoint.X + OtherTextSize.Width)
                {
                    
                    // The row index is passed as the sender and the event arguments are null.
                    if (OtherButtonClick != null)
                        OtherButtonClick(index, null);
                }
                else
                if (index == SelectedIndex && e.X >= OtherTextPoint2.X && e.X < OtherTextPoint2.X + OtherTextSize2.Width)
                {
                    
                    if (OtherButton2Click != null)
                        OtherButton2Click(index, null);
                }
            }
        }

        /// <summary>
        /// 设置所有菜单是否可点击
        /// </summary>
        public void setRightMenuEnabled(bool isEnable)
        {
            Copy.Enabled = Past.Enabled = Cut.Enabled = isEnable;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // rowFont belongs to this control and is released together with the menu components.
            if (disposing)
                rowFont.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the context menu with its Ctrl+C, Ctrl+X, Ctrl+V and Delete shortcuts and sets
        /// OwnerDrawVariable, so that every row is painted by DataList_DrawItem.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.cmsRightMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.Copy = new System.Windows.Forms.ToolStripMenuItem();
            this.Cut = new System.Windows.Forms.ToolStripMenuItem();
            this.Past = new System.Windows.Forms.ToolStripMenuItem();
            this.Del = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsRightMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmsRightMenu
            // 
            this.cmsRightMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Copy,
            this.Cut,
            this.Past,
            this.Del});
            this.cmsRightMenu.Name = "contextMenuStrip1";
            this.cmsRightMenu.Size = new System.Drawing.Size(146, 92);
            this.cmsRightMenu.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // Copy
            // 
            this.Copy.Name = "Copy";
            this.Copy.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.Copy.Size = new System.Drawing.Size(145, 22);
            this.Copy.Text = "复制";
            // 
            // Cut
            // 
            this.Cut.Name = "Cut";
            this.Cut.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X)));
            this.Cut.Size = new System.Drawing.Size(145, 22);
            this.Cut.Text = "剪切";
            // 
            // Past
            // 
            this.Past.Name = "Past";
            this.Past.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
            this.Past.Size = new System.Drawing.Size(145, 22);
            this.Past.Text = "粘贴";
            // 
            // Del
            // 
            this.Del.Name = "Del";
            this.Del.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.Del.Size = new System.Drawing.Size(145, 22);
            this.Del.Text = "删除";
            this.ContextMenuStrip = this.cmsRightMenu;
            this.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.DataList_DrawItem);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.DataList_MouseDown);
            this.MouseLeave += new System.EventHandler(this.DataList_MouseLeave);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.DataList_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.DataList_MouseUp);
            this.cmsRightMenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }


    }

}
