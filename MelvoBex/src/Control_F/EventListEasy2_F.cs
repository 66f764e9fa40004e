using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DataStructure;
using MelvoBex.Control;
using MelvoBex.Control.BladeControl;
using MelvoBex.Control.EventList;
using MelvoBex.Root;
using static DataStructure.EventCommand;

namespace MelvoBex.Control_F
{
    /// <summary>
    /// Logic of the simple-mode event list. Each row (EasyItem) is one step of the scene: its
    /// pictures and a fixed set of slots (text, music, effects, logic). The map's events are
    /// the rows written out in order: a "ORG-E-T" note heads each row, then the picture events
    /// worked out from the change against the row before (ViewData.ToCData), then the slots in
    /// slot order. Parts of a map the simple mode cannot show stay as they are in rows headed
    /// "ORG-N-T". Every edit writes the rows back into the map (C_dataToTag).
    /// </summary>
    public class EventListEasy2_F
    {
        /// <summary>
        /// Slots of a row: 1 the header, 2..22 the picture events, 23.. the components.
        /// </summary>
        public const int SIZE = 69;
        private const int PIC_START = 2, PIC_END = 22, COMP_START = 23, UI_START = 44, UI_COUNT = 20;
        private const int PLOT = 64, BUTTON = 65, CONDITION = 66, JUMP = 67, TITLE = 68, TEXT = 38;
        private static readonly EventID[] components =
        {
            EventID.弹出菜单_天气, EventID.弹出菜单_场景色调, EventID.弹出菜单_画面闪烁, EventID.弹出菜单_震动,
            EventID.元素_背景转场_自定义, EventID.元素_背景转场, EventID.BGM_start, EventID.BGM_out, EventID.BGS_start,
            EventID.BGS_out, EventID.SE_start, EventID.SE_stop, EventID.showMood, EventID.Voice_start, EventID.Voice_stop,
            EventID.弹出菜单_显示文章, EventID.弹出菜单_等待, EventID.数值操作, EventID.二周目变量, EventID.CG, EventID.BGM
        };
        private const string EASY_HEAD = "ORG-E-T | ", OTHER_HEAD = "ORG-N-T | ";

        private EventListEasy2 main;
        private MapInfo map;
        public bool isSelecting = false;
        public bool isShift = false;
        public bool isCtrl = false;
        public string logName = "简单模式-事件列表-";
        private int anchor = 0;
        private Point downPoint;
        private Font font = new Font("宋体", 9);

        public EventListEasy2_F(EventListEasy2 list)
        {
            main = list;
        }

        #region 槽位
        /// <summary>
        /// The slot of an event kind in a row; n numbers the custom screens (高级好感显示). 0 for
        /// kinds a row has no slot for.
        /// </summary>
        public int getArrayIndex(EventID code, int n = 0)
        {
            switch (code)
            {
                case EventID.jq剧情分歧:
                case EventID.jq剧情分歧EX:
                case EventID.jq剧情分歧EX2: return PLOT;
                case EventID.an按钮分歧: return BUTTON;
                case EventID.tj条件分歧:
                case EventID.gj高级条件分歧: return CONDITION;
                case EventID.tz跳转剧情: return JUMP;
                case EventID.fh返回标题画面: return TITLE;
                case EventID.hj呼叫游戏界面: return UI_START + Math.Max(0, Math.Min(n, UI_COUNT - 1));
            }
            int i = Array.IndexOf(components, code);
            return i < 0 ? 0 : COMP_START + i;
        }

        /// <summary>
        /// A second-round value (二周目数值) is a 数值操作 on "EX|" n: it has the 二周目变量 slot.
        /// </summary>
        private static bool isVarEX(EventCommand ec)
        {
            return ec.Code == EventID.数值操作 && ec.Parameter.Length > 0 && ec.Parameter[0].StartsWith("EX|");
        }

        /// <summary>
        /// The component order (for the advanced→simple conversion, EventPanel.MakerModeEasy):
        /// the picture events first, up to 13, then the slots in their order.
        /// </summary>
        public Hashtable setHash()
        {
            Hashtable hash = new Hashtable();
            EventID[] pictures = { EventID.dc淡出图片, EventID.xs显示图片, EventID.dd等待, EventID.yd移动图片 };
            for (int i = 0; i < 14; i++) hash.Add(i, pictures[Math.Min(i, pictures.Length - 1)]);
            int key = 14;
            foreach (EventID code in components) hash.Add(key++, code);
            foreach (EventID code in new EventID[] { EventID.hj呼叫游戏界面, EventID.jq剧情分歧, EventID.an按钮分歧, EventID.tj条件分歧, EventID.tz跳转剧情, EventID.fh返回标题画面 })
                hash.Add(key++, code);
            return hash;
        }

        /// <summary>
        /// A branch start: it is kept in its slot with its whole block.
        /// </summary>
        public bool isDiff(EventID code)
        {
            return getArrayIndex(code) >= PLOT && getArrayIndex(code) <= CONDITION;
        }

        /// <summary>
        /// A branch's "when", "else" and end rows.
        /// </summary>
        public bool isDiffItemE(EventID code)
        {
            return code == EventID.fz分支选项内容 || code == EventID.an按钮分歧内容 || code == EventID.cc除此之外的场合
                || code == EventID.jq剧情分歧结束 || code == EventID.an按钮分歧结束 || code == EventID.tj条件分歧结束;
        }

        /// <summary>
        /// True when a background layer shows another file than in the row before.
        /// </summary>
        public static bool isChangedBack(ViewData vd, ViewData vd_up)
        {
            return vd.backFar.file_name != vd_up.backFar.file_name || vd.backBack.file_name != vd_up.backBack.file_name || vd.backBefore.file_name != vd_up.backBefore.file_name;
        }

        /// <summary>
        /// The three slots (clear or fade out, show, move or fade in) of each picture layer (far,
        /// back, left, right, middle, front). Without a background change the layers go
        /// together; with one, the portraits fade out first and come back after the backgrounds.
        /// </summary>
        public static List<int[]> getImageIndex(bool isChangedBack)
        {
            if (!isChangedBack)
            {
                List<int[]> l = new List<int[]>();
                for (int i = 0; i < 6; i++) l.Add(new int[] { PIC_START + i, PIC_START + 6 + i, PIC_START + 13 + i });
                return l;
            }
            return new List<int[]>
            {
                new int[] { 6, 9, 12 }, new int[] { 7, 10, 13 },
                new int[] { 2, 16, 19 }, new int[] { 3, 17, 20 }, new int[] { 4, 18, 21 },
                new int[] { 8, 11, 14 }
            };
        }

        /// <summary>
        /// The wait slots between the picture steps.
        /// </summary>
        public static List<int> imageWaitIndex(bool isChangedBack)
        {
            return isChangedBack ? new List<int> { 5, 15, PIC_END } : new List<int> { PIC_START + 12, PIC_START + 19 };
        }

        /// <summary>
        /// A wait is needed only after a picture event since the wait before it.
        /// </summary>
        public static bool canSetWaitNull(EventCommand[] ecs, int index)
        {
            for (int i = index - 1; i >= PIC_START; i--)
            {
                if (ecs[i] == null) continue;
                return ecs[i].Code == EventID.dd等待;
            }
            return true;
        }

        /// <summary>
        /// A wait for the pictures: a fade's length, or one frame.
        /// </summary>
        public static EventCommand getWait(int indent, bool isFade)
        {
            return new EventCommand(EventID.dd等待, indent, new string[] { isFade ? ViewData.Move_Time : "1" }, 0, 0);
        }
        #endregion

        #region 行与地图
        public EasyItem getEasy(int row)
        {
            return row < 0 || row >= main.Items.Count ? null : (EasyItem)main.Items[row];
        }

        public EventCommand[] getList(int row)
        {
            EasyItem item = getEasy(row);
            return item == null || item.IsOther ? null : item.EventList;
        }

        public List<int> getSelectIndex()
        {
            List<int> list = new List<int>();
            foreach (int i in main.SelectedIndices) list.Add(i);
            list.Sort();
            return list;
        }

        private static EventCommand newHead(string head, int indent)
        {
            return new EventCommand(EventID.zs注释, indent, new string[] { head }, 0, 0);
        }

        private static bool isHead(EventCommand ec, string head)
        {
            return ec.Code == EventID.zs注释 && ec.Parameter.Length > 0 && ec.Parameter[0].StartsWith(head.Substring(0, 7));
        }

        private static EasyItem newItem(ViewData state, int indent)
        {
            EasyItem item = new EasyItem { V_data = (ViewData)ProjectClass.DeepCopy(state) };
            item.EventList[1] = newHead(EASY_HEAD, indent);
            return item;
        }

        /// <summary>
        /// Shows map: its events are read into rows (an empty map gets one empty row).
        /// </summary>
        public void setTag(MapInfo map, bool isInit)
        {
            this.map = map;
            List<EasyItem> rows = toRows(map.List);
            int select = isInit ? 0 : main.SelectedIndex;
            isSelecting = true;
            main.BeginUpdate();
            main.Items.Clear();
            foreach (EasyItem item in rows)
            {
                item.EventTabs = getEventTabs(item.EventList);
                main.Items.Add(item);
            }
            main.EndUpdate();
            isSelecting = false;
            main.SelectedIndex = Math.Max(0, Math.Min(select, main.Items.Count - 1));
        }

        /// <summary>
        /// Reads a map's events into rows.
        /// </summary>
        public List<EasyItem> toRows(List<EventCommand> list)
        {
            List<EasyItem> rows = new List<EasyItem>();
            ViewData state = new ViewData();
            EasyItem cur = null;
            bool seen = false;
            for (int i = 0; i < list.Count; i++)
            {
                EventCommand ec = list[i];
                if (isHead(ec, EASY_HEAD))
                {
                    if (cur != null && !cur.IsOther) state = cur.V_data;
                    rows.Add(cur = newItem(state, ec.Indent));
                    cur.EventList[1] = ec;
                    seen = false;
                    continue;
                }
                if (cur == null || isHead(ec, OTHER_HEAD))
                {
                    if (cur != null && !cur.IsOther) state = cur.V_data;
                    rows.Add(cur = new EasyItem { IsOther = true });
                    cur.EventList[1] = isHead(ec, OTHER_HEAD) ? ec : newHead(OTHER_HEAD, ec.Indent);
                    if (isHead(ec, OTHER_HEAD)) continue;
                }
                if (cur.IsOther)
                {
                    cur.Rest.Add(ec);
                    continue;
                }
                int layer;
                if (!seen && (ec.Code == EventID.xs显示图片 || ec.Code == EventID.yd移动图片 || ec.Code == EventID.dc淡出图片)
                    && ec.Parameter.Length > 0 && int.TryParse(ec.Parameter[0], out layer) && Array.IndexOf(new int[] { 1, 2, 3, 4, 5, 23 }, layer) >= 0)
                {
                    setPicture(cur.V_data, layer, ec);
                    continue;
                }
                if (!seen && ec.Code == EventID.dd等待) continue;
                int n = 0;
                if (ec.Code == EventID.hj呼叫游戏界面 && ec.Parameter.Length > 0) int.TryParse(ec.Parameter[0], out n);
                int slot = getArrayIndex(ec.Code, n);
                if (isVarEX(ec)) slot = getArrayIndex(EventID.二周目变量);
                if (slot < COMP_START || cur.EventList[slot] != null)
                {
                    cur.Rest.Add(ec);
                    continue;
                }
                seen = true;
                cur.EventList[slot] = ec;
                if (EventClass.IsEiffStart(ec))
                {
                    List<EventCommand> block = new List<EventCommand>();
                    EventID end = EventClass.ReturnEventEnd(ec.Code);
                    for (i++; i < list.Count; i++)
                    {
                        block.Add(list[i]);
                        if (list[i].Indent == ec.Indent && list[i].Code == end) break;
                    }
                    cur.Blocks[slot] = block;
                }
            }
            if (rows.Count == 0) rows.Add(newItem(state, 0));
            return rows;
        }

        /// <summary>
        /// Applies a picture event to a row's pictures: a show puts the file on its layer (with a
        /// fade-in when shown at opacity 0), a move changes place and opacity, a clear or a fade
        /// out empties it.
        /// </summary>
        private static void setPicture(ViewData vd, int layer, EventCommand ec)
        {
            string[] p = ec.Parameter;
            P_Item item = vd.getViewDataPic(layer);
            int x, y, op;
            if (ec.Code == EventID.dc淡出图片)
            {
                vd.setViewDataPic(layer, new P_Item());
                return;
            }
            if (p.Length < 9 || !int.TryParse(p[3], out x) || !int.TryParse(p[4], out y) || !int.TryParse(p[7], out op)) return;
            if (ec.Code == EventID.xs显示图片)
                vd.setViewDataPic(layer, new P_Item(p[1], x, y, op == 0 ? 255 : op, p[8] == "1", op == 0));
            else if (item.file_name == p[1])
            {
                // A fade to nothing empties the layer (a show after it puts the next picture).
                if (op == 0)
                {
                    vd.setViewDataPic(layer, new P_Item());
                    return;
                }
                item.x = x;
                item.y = y;
                item.opacity = op;
                item.mirror = p[8] == "1";
            }
        }

        /// <summary>
        /// Writes the rows back into the map's events.
        /// </summary>
        public void C_dataToTag()
        {
            // No rows shown (the list was cleared) leaves the map as it is.
            if (map == null || main.Items.Count == 0) return;
            List<EventCommand> list = new List<EventCommand>();
            ViewData prev = null;
            for (int r = 0; r < main.Items.Count; r++)
            {
                EasyItem item = getEasy(r);
                list.Add(item.EventList[1] ?? newHead(item.IsOther ? OTHER_HEAD : EASY_HEAD, 0));
                if (item.IsOther)
                {
                    list.AddRange(item.Rest);
                    continue;
                }
                EventCommand[] ecs = (EventCommand[])item.EventList.Clone();
                for (int i = PIC_START; i <= PIC_END; i++) ecs[i] = null;
                if (prev == null) ViewData.ToCdFirst(item.V_data, ref ecs);
                else ViewData.ToCData(item.V_data, prev, ref ecs);
                for (int i = PIC_START; i < SIZE; i++)
                {
                    if (ecs[i] == null) continue;
                    list.Add(ecs[i]);
                    List<EventCommand> block;
                    if (item.Blocks.TryGetValue(i, out block)) list.AddRange(block);
                }
                list.AddRange(item.Rest);
                prev = item.V_data;
            }
            map.List.Clear();
            map.List.AddRange(list);
        }

        /// <summary>
        /// Reads the list back into the map (before undo and redo).
        /// </summary>
        public void getTag()
        {
            C_dataToTag();
        }

        /// <summary>
        /// After rows changed: new tabs, the map rewritten, the list, the blades and the scene
        /// shown again.
        /// </summary>
        public void updateRows()
        {
            for (int r = 0; r < main.Items.Count; r++) getEasy(r).EventTabs = getEventTabs(getEasy(r).EventList);
            C_dataToTag();
            main.Invalidate();
            initContronls(true);
            ProjectClass.setUnSaveText();
            TempVar.MainForm.gameScene1.function.IsUpdate = true;
            TempVar.MainForm.gameScene1.Refresh();
        }

        private void record()
        {
            MakeClass.AddRecord(map, EventClass.GetMapID(), main.SelectedIndex, main.TopIndex);
        }

        /// <summary>
        /// Puts ec in its slot of row (a branch with its block), or takes the slot's event out
        /// when isDel. Kinds without a slot are added after the row's slots.
        /// </summary>
        public void setEvent(int row, EventCommand ec, bool isDel)
        {
            EasyItem item = getEasy(row);
            if (item == null || item.IsOther) return;
            int n = 0;
            if (ec.Code == EventID.hj呼叫游戏界面 && ec.Parameter.Length > 0) int.TryParse(ec.Parameter[0], out n);
            int slot = getArrayIndex(ec.Code, n);
            if (isVarEX(ec)) slot = getArrayIndex(EventID.二周目变量);
            if (slot < COMP_START)
            {
                if (!isDel) item.Rest.Add(ec);
                return;
            }
            ec.Indent = item.EventList[1].Indent;
            List<EventCommand> old;
            item.Blocks.TryGetValue(slot, out old);
            item.Blocks.Remove(slot);
            item.EventList[slot] = isDel ? null : ec;
            if (!isDel && EventClass.IsEiffStart(ec)) item.Blocks[slot] = getBlock(ec, old, null);
        }

        /// <summary>
        /// A branch's block after its start: the "when" rows of its options (or the condition's
        /// body and else), each with its old body or an empty one, and the end.
        /// </summary>
        private static List<EventCommand> getBlock(EventCommand start, List<EventCommand> old, List<int> ids)
        {
            List<EventCommand> block = new List<EventCommand>();
            int deep = start.Indent;
            Func<EventCommand> empty = () => new EventCommand(EventID.tj添加项, deep + 1, new string[] { "" }, 0, 0);
            if (start.Code == EventID.tj条件分歧 || start.Code == EventID.gj高级条件分歧)
            {
                block.Add(empty());
                int elsePar = start.Code == EventID.gj高级条件分歧 ? 1 : 4;
                if (start.Parameter.Length > elsePar && start.Parameter[elsePar] == "1")
                {
                    block.Add(new EventCommand(EventID.cc除此之外的场合, deep, new string[] { "" }, 0, 0));
                    block.Add(empty());
                }
            }
            else
            {
                bool isButton = start.Code == EventID.an按钮分歧;
                string[] texts = isButton ? start.Parameter : EventClass.getPlotDiffPars(start, true, false);
                EventID when = isButton ? EventID.an按钮分歧内容 : EventID.fz分支选项内容;
                for (int k = 0; k < texts.Length; k++)
                {
                    block.Add(new EventCommand(when, deep, new string[] { k + "", texts[k] }, 0, 0));
                    int id = ids != null && k < ids.Count ? ids[k] : k;
                    List<EventCommand> body = old == null ? null : getOptionBody(old, when, id, deep);
                    if (body != null && body.Count > 0) block.AddRange(body);
                    else block.Add(empty());
                }
            }
            block.Add(new EventCommand(EventClass.ReturnEventEnd(start.Code), deep, new string[] { "" }, 0, 0));
            return block;
        }

        private static List<EventCommand> getOptionBody(List<EventCommand> block, EventID when, int id, int deep)
        {
            for (int i = 0; i < block.Count; i++)
            {
                if (block[i].Code != when || block[i].Indent != deep || block[i].Parameter[0] != id + "") continue;
                List<EventCommand> body = new List<EventCommand>();
                for (int j = i + 1; j < block.Count && block[j].Indent > deep; j++) body.Add(block[j]);
                return body;
            }
            return null;
        }

        /// <summary>
        /// Takes the event of code out of the selected row.
        /// </summary>
        public void DelSingleEvent(EventID code, int n)
        {
            EasyItem item = getEasy(main.SelectedIndex);
            if (item == null || item.IsOther) return;
            int slot = getArrayIndex(code, n);
            item.EventList[slot] = null;
            item.Blocks.Remove(slot);
            updateRows();
            record();
        }
        #endregion

        #region 绘制
        public void setHeight(MeasureItemEventArgs e)
        {
            e.ItemHeight = 60;
        }

        /// <summary>
        /// The tabs of a row's slots (the text and the pictures are drawn apart).
        /// </summary>
        public List<EventTab> getEventTabs(EventCommand[] ecs)
        {
            List<EventTab> tabs = new List<EventTab>();
            if (ecs == null) return tabs;
            for (int i = COMP_START; i < SIZE; i++)
            {
                EventCommand ec = ecs[i];
                if (ec == null || i == TEXT) continue;
                string par = ec.Parameter.Length > 0 ? ec.Parameter[0] : "";
                string text;
                if (ec.Code == EventID.hm画面闪烁) text = "闪烁:" + par;
                else if (ec.Code == EventID.gg更改场景色调) text = "色调:" + par;
                else
                {
                    text = EventListHard_F.getEventName(ec.Code) + ":";
                    if ((int)ec.Code / 100 == 5) text += par == "" ? "停止" : FileClass.getFileName(par);
                    else if (ec.Code == EventID.tq天气 && ec.Parameter.Length > 1) text += ec.Parameter[1];
                    else if (ec.Code == EventID.dd等待 || ec.Code == EventID.zd震动) text += par;
                    text = text.TrimEnd(':');
                }
                tabs.Add(new EventTab(text, ec));
            }
            return tabs;
        }

        public void DrawAll(DrawItemEventArgs e)
        {
            if (e.Index < 0 || e.Index >= main.Items.Count) return;
            EasyItem item = getEasy(e.Index);
            Graphics g = e.Graphics;
            Rectangle r = e.Bounds;
            // Mono hands every row of one paint the same Graphics, and getBitmapMin leaves its clip set.
            g.SetClip(r);
            bool select = (e.State & DrawItemState.Selected) == DrawItemState.Selected;
            g.FillRectangle(new SolidBrush(select ? Color.FromArgb(255, 200, 120) : e.Index % 2 == 0 ? Color.White : Color.FromArgb(250, 246, 236)), r);
            g.DrawLine(Pens.LightGray, r.X, r.Bottom - 1, r.Right, r.Bottom - 1);
            g.DrawString((e.Index + 1).ToString(), font, Brushes.Gray, r.X + 2, r.Y + 2);
            if (item.IsOther)
            {
                g.DrawString("高级事件（" + item.Rest.Count + "个）", font, Brushes.DimGray, r.X + 72, r.Y + 5);
                string names = "";
                foreach (EventCommand ec in item.Rest) names += EventListHard_F.getEventName(ec.Code) + " ";
                g.DrawString(names, font, Brushes.Gray, new RectangleF(r.X + 72, r.Y + 22, r.Width - 76, 30));
                return;
            }
            item.V_data.getBitmapMin(g, new Rectangle(r.X, r.Y, r.Width, r.Height - 1), 5);
            EventCommand talk = item.EventList[TEXT];
            string text = talk == null ? "（无对话）" : (talk.Parameter[0] == "" ? "" : "【" + talk.Parameter[0] + "】") + Game.Game_Message.removeColors(talk.Parameter[2]).Replace("\r", "").Replace("\n", " ");
            g.DrawString(text, font, talk == null ? Brushes.Gray : Brushes.Black, new RectangleF(r.X + 76, r.Y + 4, r.Width - 80, 14));
            int x = r.X + 76, y = r.Y + 24;
            foreach (EventTab tab in item.EventTabs)
            {
                int w = tab.getSize(g).Width + 4;
                if (x + w > r.Right && x > r.X + 76)
                {
                    x = r.X + 76;
                    y += 16;
                }
                tab.setXY(x, y);
                tab.Draw(g);
                x += w;
            }
        }
        #endregion

        #region 选择
        /// <summary>
        /// Selection by mouse: alone, a range from the anchor with Shift, one more with Ctrl.
        /// </summary>
        public void selectMethod(MouseEventArgs e)
        {
            int row = main.IndexFromPoint(e.Location);
            downPoint = e.Location;
            if (row < 0) return;
            isSelecting = true;
            if (e.Button == MouseButtons.Right)
            {
                if (!main.GetSelected(row)) selectOnly(row);
            }
            else if (isShift)
            {
                main.ClearSelected();
                for (int i = Math.Min(anchor, row); i <= Math.Max(anchor, row); i++) main.SetSelected(i, true);
            }
            else if (isCtrl) main.SetSelected(row, !main.GetSelected(row));
            else
            {
                selectOnly(row);
                anchor = row;
                main.MouseMove += main.EventListEasy2_MouseMove;
            }
            isSelecting = false;
            ShowMenu();
            initContronls(false);
        }

        private void selectOnly(int row)
        {
            main.ClearSelected();
            main.SelectedIndex = row;
        }

        /// <summary>
        /// The selection changed without the mouse: it becomes the Shift anchor.
        /// </summary>
        public void selectItems(int row)
        {
            if (!isShift && !isCtrl && row >= 0) anchor = row;
        }

        public void selectAll()
        {
            isSelecting = true;
            for (int i = 0; i < main.Items.Count; i++) main.SetSelected(i, true);
            isSelecting = false;
            ShowMenu();
        }

        /// <summary>
        /// Dragging selected rows starts moving them.
        /// </summary>
        public void mouseMove(MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left || Math.Abs(e.Y - downPoint.Y) < 8 || main.SelectedIndices.Count == 0) return;
            main.MouseMove -= main.EventListEasy2_MouseMove;
            main.DoDragDrop(new DataObject("ORGEASYROWS", getSelectIndex().ToArray()), DragDropEffects.Move);
        }

        public void keyDown(object sender, KeyEventArgs e)
        {
            int row = main.SelectedIndex;
            switch (e.KeyCode)
            {
                case Keys.ShiftKey:
                    if (!isShift) anchor = Math.Max(0, row);
                    isShift = true;
                    break;
                case Keys.ControlKey:
                    isCtrl = true;
                    break;
                case Keys.Up:
                case Keys.Down:
                    int to = e.KeyCode == Keys.Up ? row - 1 : row + 1;
                    if (to < 0 || to >= main.Items.Count) return;
                    if (isShift)
                    {
                        isSelecting = true;
                        main.ClearSelected();
                        for (int i = Math.Min(anchor, to); i <= Math.Max(anchor, to); i++) main.SetSelected(i, true);
                        isSelecting = false;
                    }
                    else selectOnly(to);
                    break;
                case Keys.Space:
                    updateEvent();
                    break;
            }
        }

        public void keyUp()
        {
            isShift = isCtrl = false;
        }

        /// <summary>
        /// Enables the menu items the selection allows.
        /// </summary>
        public void ShowMenu()
        {
            int count = main.SelectedIndices.Count;
            EasyItem item = getEasy(main.SelectedIndex);
            main.EidtMenu.Enabled = count == 1 && item != null && !item.IsOther;
            main.InsertMenu.Enabled = main.DoubleClickMenu1.Enabled = count <= 1;
            main.CopyMenu.Enabled = main.CutMenu.Enabled = main.DelMenu.Enabled = count > 0;
        }

        /// <summary>
        /// Before the menu opens: paste needs copied rows, the text tools a selected dialogue.
        /// </summary>
        public void rightFastMeun()
        {
            ShowMenu();
            try { main.PasteMenu.Enabled = Clipboard.GetData("ORGEASYLIST") is List<EasyItem>; }
            catch { main.PasteMenu.Enabled = false; }
            bool hasTalk = getSelectTalks().Count > 0;
            main.setName1.Enabled = main.setSpeed1.Enabled = main.akeyText1.Enabled = hasTalk;
        }

        /// <summary>
        /// Shows the selected row's state on the simple-mode blades.
        /// </summary>
        public void initContronls(bool isChange)
        {
            if (TempVar.MainForm == null || TempVar.MainForm.eventSetPanel == null) return;
            // The simple-mode blades act on the selected rows, so they work while a row is selected.
            TempVar.EventButtonIsEnable = main.SelectedIndices.Count > 0;
            TempVar.MainForm.eventSetPanel.eventEasy.setEnable();
            foreach (System.Windows.Forms.Control c in TempVar.MainForm.eventSetPanel.eventEasy.bladeEvent1.panel1.Controls)
            {
                if (c is Blade_Easy1) ((Blade_Easy1)c).function.init(isChange);
                else if (c is Blade_Easy2) ((Blade_Easy2)c).function.init();
                else if (c is Blade_Easy4) ((Blade_Easy4)c).function.init();
            }
        }
        #endregion

        #region 行的编辑
        private int insertRow(int at, EasyItem item)
        {
            at = Math.Max(0, Math.Min(at, main.Items.Count));
            isSelecting = true;
            main.Items.Insert(at, item);
            main.ClearSelected();
            isSelecting = false;
            main.SelectedIndex = at;
            return at;
        }

        /// <summary>
        /// A new empty row (no pictures) after row index.
        /// </summary>
        public void InsertItem(int indent, int index)
        {
            insertRow(index + 1, newItem(new ViewData(), indent));
            updateRows();
            record();
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "插入", logName + "插入新项");
        }

        /// <summary>
        /// A new row after row index with its pictures (backgrounds and portraits).
        /// </summary>
        public void expendBefore(int index)
        {
            EasyItem before = getEasy(index) ?? getEasy(main.Items.Count - 1);
            ViewData state = before == null || before.IsOther ? new ViewData() : before.V_data;
            int indent = before == null || before.EventList[1] == null ? 0 : before.EventList[1].Indent;
            insertRow((index < 0 ? main.Items.Count - 1 : index) + 1, newItem(state, indent));
            updateRows();
            record();
        }

        /// <summary>
        /// A double click on a row adds the row after it with the same pictures.
        /// </summary>
        public void DoubleClick(MouseEventArgs e)
        {
            int row = main.IndexFromPoint(e.Location);
            expendBefore(row < 0 ? main.Items.Count - 1 : row);
            UserClass.AddAchievementValue(UserClass.a成就变量.sj双击复制新项);
            LogClass.AddLog(LogClass.操作类型.鼠标双击, "双击", logName + "添加新项继承背景和立绘");
        }

        /// <summary>
        /// Edits the selected row's dialogue.
        /// </summary>
        public void updateEvent()
        {
            EasyItem item = getEasy(main.SelectedIndex);
            if (item == null || item.IsOther) return;
            Dialog._4.M_TextInput d = new Dialog._4.M_TextInput(item.EventList[TEXT], item.EventList[1].Indent);
            d.ShowDialog();
            if (!d.ok) return;
            item.EventList[TEXT] = d.mainEvent;
            updateRows();
            record();
            UserClass.AddAchievementValue(UserClass.a成就变量.sz设置文本次数);
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "编辑文章", logName + "编辑文章");
        }

        public void Copy()
        {
            List<EasyItem> rows = new List<EasyItem>();
            foreach (int i in getSelectIndex()) rows.Add(getEasy(i));
            if (rows.Count == 0) return;
            Clipboard.SetData("ORGEASYLIST", (List<EasyItem>)ProjectClass.DeepCopy(rows));
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "复制", logName + "复制" + rows.Count + "项");
        }

        /// <summary>
        /// Puts copied rows after the selected row.
        /// </summary>
        public void Paste()
        {
            List<EasyItem> rows = Clipboard.GetData("ORGEASYLIST") as List<EasyItem>;
            if (rows == null || rows.Count == 0) return;
            int at = main.SelectedIndex < 0 ? main.Items.Count : main.SelectedIndex + 1;
            isSelecting = true;
            main.ClearSelected();
            for (int i = 0; i < rows.Count; i++) main.Items.Insert(at + i, rows[i]);
            for (int i = 0; i < rows.Count; i++) main.SetSelected(at + i, true);
            isSelecting = false;
            updateRows();
            record();
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "粘贴", logName + "粘贴" + rows.Count + "项");
        }

        public void Del()
        {
            List<int> rows = getSelectIndex();
            if (rows.Count == 0) return;
            isSelecting = true;
            for (int i = rows.Count - 1; i >= 0; i--) main.Items.RemoveAt(rows[i]);
            if (main.Items.Count == 0) main.Items.Add(newItem(new ViewData(), 0));
            isSelecting = false;
            main.SelectedIndex = Math.Min(rows[0], main.Items.Count - 1);
            updateRows();
            record();
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "删除", logName + "删除" + rows.Count + "项");
        }

        /// <summary>
        /// Moves rows (a drag in the list) to before row at.
        /// </summary>
        public void moveRows(int[] rows, int at)
        {
            List<EasyItem> moved = new List<EasyItem>();
            foreach (int r in rows) moved.Add(getEasy(r));
            isSelecting = true;
            for (int i = rows.Length - 1; i >= 0; i--)
            {
                main.Items.RemoveAt(rows[i]);
                if (rows[i] < at) at--;
            }
            at = Math.Max(0, Math.Min(at, main.Items.Count));
            main.ClearSelected();
            for (int i = 0; i < moved.Count; i++) main.Items.Insert(at + i, moved[i]);
            for (int i = 0; i < moved.Count; i++) main.SetSelected(at + i, true);
            isSelecting = false;
            updateRows();
            record();
            LogClass.AddLog(LogClass.操作类型.拖拽结束, "移动", logName + "移动" + moved.Count + "项");
        }

        private List<EventCommand> getSelectTalks()
        {
            List<EventCommand> talks = new List<EventCommand>();
            foreach (int i in getSelectIndex())
            {
                EventCommand[] ecs = getList(i);
                if (ecs != null && ecs[TEXT] != null) talks.Add(ecs[TEXT]);
            }
            return talks;
        }

        public void setName()
        {
            List<EventCommand> talks = getSelectTalks();
            if (talks.Count == 0) return;
            string name = EventListHard_F.inputText("批量设置姓名", "姓名：", talks[0].Parameter[0]);
            if (name == null) return;
            foreach (EventCommand ec in talks) ec.Parameter[0] = name;
            updateRows();
            record();
        }

        public void setSpeed()
        {
            List<EventCommand> talks = getSelectTalks();
            if (talks.Count == 0) return;
            Dialog._5.SetSpeed ss = new Dialog._5.SetSpeed();
            ss.ShowDialog();
            if (!ss.isOk) return;
            foreach (EventCommand ec in talks) ec.Parameter[6] = ss.speed + "";
            updateRows();
            record();
        }

        public void aKeyText()
        {
            Menu_F.aKeyText(getSelectTalks(), 0);
            updateRows();
            record();
        }

        private void editDiff(EventCommand ec, Func<EventCommand, EventCommand> edit)
        {
            EasyItem item = getEasy(main.SelectedIndex);
            if (item == null || ec == null) return;
            EventCommand result = edit((EventCommand)ProjectClass.DeepCopy(ec));
            if (result == null) return;
            int slot = getArrayIndex(ec.Code);
            List<EventCommand> old;
            item.Blocks.TryGetValue(slot, out old);
            item.EventList[slot] = result;
            item.Blocks[slot] = getBlock(result, old, lastIds);
            updateRows();
            record();
        }

        private List<int> lastIds;

        /// <summary>
        /// Edits the selected row's story branch (its options keep their bodies by id).
        /// </summary>
        public void editDiffPlotForm(EventCommand ec)
        {
            editDiff(ec, e =>
            {
                Dialog._4.M_PlotDiff d = new Dialog._4.M_PlotDiff(e, e.Indent);
                d.ShowDialog();
                lastIds = d.indexList;
                return d.isok ? d.returnEvent : null;
            });
        }

        public void editDiffBtnForm(EventCommand ec)
        {
            editDiff(ec, e =>
            {
                Dialog._3.L_DiffButton d = new Dialog._3.L_DiffButton(e, e.Indent);
                d.ShowDialog();
                lastIds = d.indexList;
                return d.isok ? d.returnEvent : null;
            });
        }

        public void editDiffConForm(EventCommand ec)
        {
            editDiff(ec, e =>
            {
                Dialog._3.L_DiffCondition d = new Dialog._3.L_DiffCondition(e, e.Indent, false, false, false);
                d.ShowDialog();
                lastIds = null;
                return d.isOk ? d.returnEvent : null;
            });
        }
        #endregion

        #region 拖拽
        public void dragEnter(DragEventArgs e)
        {
            e.Effect = e.Data.GetDataPresent("ORGEASYROWS") ? DragDropEffects.Move
                : e.Data.GetDataPresent(typeof(object[])) ? DragDropEffects.Copy : DragDropEffects.None;
        }

        public void dragOver(DragEventArgs e)
        {
            dragEnter(e);
        }

        public void dragLeave(EventArgs e)
        {
        }

        /// <summary>
        /// Rows dropped in the list move there; a background or portrait from the resource list
        /// dropped on a row becomes that row's picture.
        /// </summary>
        public void dragDrop(DragEventArgs e)
        {
            int row = main.IndexFromPoint(main.PointToClient(new Point(e.X, e.Y)));
            if (e.Data.GetDataPresent("ORGEASYROWS"))
            {
                moveRows((int[])e.Data.GetData("ORGEASYROWS"), row < 0 ? main.Items.Count : row);
                return;
            }
            EasyItem item = getEasy(row);
            string type = ResourcesList_Cloud_F.getDragType(e.Data);
            if (item == null || item.IsOther || type != "Background" && type != "Half") return;
            string path = ResourcesList_Cloud_F.copyDragged(e.Data);
            string file = path.Replace(TempVar.ProjectPath + "\\Graphics\\", "");
            Image img = ImageClass.loadImage(path);
            int style = type == "Background" ? 2 : 5;
            int x = style == 2 || img == null ? 0 : (TempVar.Pdata.Screen_hash.Width - img.Width) / 2;
            int y = style == 2 || img == null ? 0 : TempVar.Pdata.Screen_hash.Height - img.Height;
            item.V_data.setViewDataPic(style, new P_Item(file, x, y, 255, false, true));
            selectOnly(row);
            updateRows();
            record();
        }
        #endregion
    }
}
