using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DataStructure;
using MelvoBex.Control;
using MelvoBex.Root;
using static DataStructure.EventCommand;

namespace MelvoBex.Control_F
{
    /// <summary>
    /// Logic of the advanced-mode event list. list.Tag is the edited List&lt;EventCommand&gt; (a
    /// map's events, or a UI button's events when the thumbnail strip is off); every row is an
    /// itemEx whose Tag is its event, and the last row is an empty "◆" row (code tj添加项, not in
    /// the list) where new events go. A branch, a loop or a choice is one block: its start, its
    /// middle rows and its end share one indent, and selecting any of them selects the block.
    /// </summary>
    public class EventListHard_F
    {
        private EventListHard main;
        public bool isSelectIng = false;
        public bool ShiftSelect = false;
        public bool CtrlSelect = false;
        public string logName = "高级模式-事件列表-";
        private Dictionary<string, Image> thumbs = new Dictionary<string, Image>();
        private Font font = new Font("宋体", 9);

        public EventListHard_F(EventListHard list)
        {
            main = list;
        }

        private List<EventCommand> tag
        {
            get { return main.Tag as List<EventCommand> ?? new List<EventCommand>(); }
        }

        #region 数据与行
        /// <summary>
        /// Shows list; the same list object is edited in place.
        /// </summary>
        public void setTag(List<EventCommand> list, bool isInit)
        {
            main.Tag = list;
            if (isInit) main.TopIndex = 0;
            updateAll();
        }

        /// <summary>
        /// Rebuilds the rows from the list, keeping the selection row and the scroll position.
        /// </summary>
        public void updateAll()
        {
            int select = main.SelectedIndex, top = main.TopIndex;
            isSelectIng = true;
            main.BeginUpdate();
            main.Items.Clear();
            foreach (EventCommand ec in tag)
                main.Items.Add(new itemEx(getText(ec), ec));
            main.Items.Add(new itemEx("◆", new EventCommand(EventID.tj添加项, 0, new string[] { "" }, 0, 0)));
            if (top < main.Items.Count) main.TopIndex = top;
            if (select >= 0) main.SelectedIndex = Math.Min(select, main.Items.Count - 1);
            main.EndUpdate();
            isSelectIng = false;
        }

        /// <summary>
        /// The event of a row; the last row gives its empty event.
        /// </summary>
        public EventCommand indexToTagEvent(int row)
        {
            if (row < 0 || row >= main.Items.Count || !(main.Items[row] is itemEx)) return null;
            return (EventCommand)((itemEx)main.Items[row]).Tag;
        }

        /// <summary>
        /// The list index of a row's event; the last row (and no row) is the list's end.
        /// </summary>
        public int rowToTagIndex(int row)
        {
            EventCommand ec = indexToTagEvent(row);
            int i = ec == null ? -1 : tag.IndexOf(ec);
            return i < 0 ? tag.Count : i;
        }

        /// <summary>
        /// Where a new event goes: before the selected row's event.
        /// </summary>
        public int getTagIndexNew()
        {
            return rowToTagIndex(main.SelectedIndex);
        }

        private void changed(bool isMakeBack)
        {
            if (main.Showmini && isMakeBack)
                MakeClass.AddRecord(TempVar.MainForm.storyTree.function.getSelectMapInfo(), TempVar.MainForm.storyTree.function.getSelectedIndex(), main.SelectedIndex, main.TopIndex);
            if (main.Showmini)
            {
                ProjectClass.setUnSaveText();
                TempVar.MainForm.gameScene1.function.IsUpdate = true;
                TempVar.MainForm.gameScene1.Refresh();
            }
        }
        #endregion

        #region 增加
        /// <summary>
        /// Inserts ec before the event of row (the end for -1 or the last row). The selection
        /// stays on that row's event, so inserts made one after another keep their order.
        /// </summary>
        public void addEvent(EventCommand ec, int row, bool isSelect = true, bool update = true, bool isMakeBack = true)
        {
            if (ec == null) return;
            int index = rowToTagIndex(row);
            tag.Insert(index, ec);
            if (!update) return;
            updateAll();
            if (isSelect)
            {
                isSelectIng = true;
                main.ClearSelected();
                isSelectIng = false;
                main.SelectedIndex = Math.Min(index + 1, main.Items.Count - 1);
            }
            changed(isMakeBack);
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "增加事件", logName + ec.Code);
        }

        /// <summary>
        /// Inserts an empty "◆" event at indent before row (the body of a new block).
        /// </summary>
        public void addOptionItem(int indent, int row)
        {
            addEvent(new EventCommand(EventID.tj添加项, indent, new string[] { "" }, 0, 0), row, true, true, false);
        }

        /// <summary>
        /// Inserts a condition branch at the selected row: the condition, its body, "else" and
        /// its body when the condition asks for one (Parameter[4] "1", for the advanced
        /// condition Parameter[1] "1"), and the branch end.
        /// </summary>
        public void addDiffCondi(EventCommand ec)
        {
            if (ec == null) return;
            int row = main.SelectedIndex, deep = ec.Indent;
            main.BeginUpdate();
            addEvent(ec, row, true, true, false);
            addOptionItem(deep + 1, main.SelectedIndex);
            int elsePar = ec.Code == EventID.gj高级条件分歧 ? 1 : 4;
            if (ec.Parameter.Length > elsePar && ec.Parameter[elsePar] == "1")
            {
                addEvent(new EventCommand(EventID.cc除此之外的场合, deep, new string[] { "" }, 0, 0), main.SelectedIndex, true, true, false);
                addOptionItem(deep + 1, main.SelectedIndex);
            }
            addEvent(new EventCommand(EventID.tj条件分歧结束, deep, new string[] { "" }, 0, 0), main.SelectedIndex, true, true, true);
            main.EndUpdate();
        }
        #endregion

        #region 编辑 复制 粘贴 删除
        /// <summary>
        /// Edits the selected event in its dialog (or puts ec in its place when given).
        /// </summary>
        public void update(EventCommand ec, bool isUI)
        {
            EventCommand old = indexToTagEvent(main.SelectedIndex);
            if (old == null || old.Code == EventID.tj添加项 || Noselect(old)) return;
            ec = ec ?? EventClass.updateData(old, isUI);
            if (ec == null) return;
            int index = tag.IndexOf(old);
            tag[index] = ec;
            updateAll();
            selectItems(main.SelectedIndex);
            changed(true);
        }

        /// <summary>
        /// The selected events, in list order, without the empty rows.
        /// </summary>
        private List<EventCommand> getSelectEvents()
        {
            List<EventCommand> list = new List<EventCommand>();
            foreach (int row in main.SelectedIndices)
            {
                EventCommand ec = indexToTagEvent(row);
                if (tag.Contains(ec)) list.Add(ec);
            }
            list.Sort((a, b) => tag.IndexOf(a).CompareTo(tag.IndexOf(b)));
            return list;
        }

        public void copy()
        {
            List<EventCommand> list = getSelectEvents();
            if (list.Count == 0) return;
            Clipboard.SetData(main.Showmini ? "ORGLIST" : "ORGLISTUI", (List<EventCommand>)ProjectClass.DeepCopy(list));
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "复制", logName + "复制" + list.Count + "个事件");
        }

        /// <summary>
        /// Pastes the copied events before the selected row, moved to its indent.
        /// </summary>
        public void paste()
        {
            List<EventCommand> list = Clipboard.GetData(main.Showmini ? "ORGLIST" : "ORGLISTUI") as List<EventCommand>;
            if (list == null)
            {
                list = Clipboard.GetData(main.Showmini ? "ORGLISTUI" : "ORGLIST") as List<EventCommand>;
                if (list == null || NoCopy(list)) return;
            }
            if (list.Count == 0) return;
            int row = main.SelectedIndex < 0 ? main.Items.Count - 1 : main.SelectedIndex;
            int index = rowToTagIndex(row), deep = indexToTagEvent(row).Indent - list[0].Indent;
            foreach (EventCommand ec in list) ec.Indent += deep;
            tag.InsertRange(index, list);
            updateAll();
            isSelectIng = true;
            main.ClearSelected();
            isSelectIng = false;
            main.SelectedIndex = Math.Min(index + list.Count, main.Items.Count - 1);
            changed(true);
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "粘贴", logName + "粘贴" + list.Count + "个事件");
        }

        public void delEvent()
        {
            List<EventCommand> list = getSelectEvents();
            // A block's empty body row goes only with its block.
            list.RemoveAll(ec => ec.Code == EventID.tj添加项 && !list.Exists(o => o.Indent < ec.Indent));
            if (list.Count == 0) return;
            int row = main.SelectedIndices.Count > 0 ? main.SelectedIndices[0] : 0;
            foreach (EventCommand ec in list) tag.Remove(ec);
            updateAll();
            isSelectIng = true;
            main.ClearSelected();
            isSelectIng = false;
            main.SelectedIndex = Math.Min(row, main.Items.Count - 1);
            changed(true);
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "删除", logName + "删除" + list.Count + "个事件");
        }

        /// <summary>
        /// A single selected row that cannot be edited, copied or deleted on its own: a block's
        /// middle and end rows. (An empty row takes pastes.)
        /// </summary>
        public bool Noselect(EventCommand ec)
        {
            return isBlockPart(ec.Code);
        }

        /// <summary>
        /// True when events copied from the other kind of list cannot go here: story text and
        /// choices only go in a map, screen actions only in a UI button's events.
        /// </summary>
        public bool NoCopy(List<EventCommand> list)
        {
            foreach (EventCommand ec in list)
            {
                if (main.Showmini ? ec.Code == EventID.sx刷新UI画面 || ec.Code == EventID.fh返回游戏界面
                    : ec.Code == EventID.xs显示文章 || ec.Code == EventID.jq剧情分歧 || ec.Code == EventID.jq剧情分歧EX || ec.Code == EventID.jq剧情分歧EX2)
                    return true;
            }
            return false;
        }

        private List<EventCommand> getSelectTalks()
        {
            return getSelectEvents().FindAll(ec => ec.Code == EventID.xs显示文章);
        }

        /// <summary>
        /// Gives every selected dialogue one speaker.
        /// </summary>
        public void setName()
        {
            List<EventCommand> talks = getSelectTalks();
            if (talks.Count == 0) return;
            string name = inputText("批量设置姓名", "姓名：", talks[0].Parameter[0]);
            if (name == null) return;
            foreach (EventCommand ec in talks) ec.Parameter[0] = name;
            updateAll();
            changed(true);
        }

        /// <summary>
        /// Gives every selected dialogue one text speed (Parameter[6]).
        /// </summary>
        public void setSpeed()
        {
            List<EventCommand> talks = getSelectTalks();
            if (talks.Count == 0) return;
            Dialog._5.SetSpeed ss = new Dialog._5.SetSpeed();
            ss.ShowDialog();
            if (!ss.isOk) return;
            foreach (EventCommand ec in talks) ec.Parameter[6] = ss.speed + "";
            updateAll();
            changed(true);
        }

        /// <summary>
        /// Lays out the selected dialogues' text (one-key layout).
        /// </summary>
        public void setAKeyText()
        {
            List<EventCommand> talks = getSelectTalks();
            Menu_F.aKeyText(talks.ConvertAll(ec => tag.IndexOf(ec)), true, 0);
            updateAll();
            changed(true);
        }

        /// <summary>
        /// A one-line text prompt; null when cancelled.
        /// </summary>
        public static string inputText(string title, string label, string value)
        {
            Form f = new Form { Text = title, FormBorderStyle = FormBorderStyle.FixedDialog, MaximizeBox = false, MinimizeBox = false, StartPosition = FormStartPosition.CenterParent, ClientSize = new Size(260, 70), ShowInTaskbar = false };
            f.Controls.Add(new Label { Text = label, Location = new Point(8, 12), AutoSize = true });
            TextBox t = new TextBox { Text = value, Location = new Point(60, 9), Width = 190 };
            System.Windows.Forms.Button ok = new System.Windows.Forms.Button { Text = "确定", Location = new Point(95, 38), DialogResult = DialogResult.OK };
            System.Windows.Forms.Button cancel = new System.Windows.Forms.Button { Text = "取消", Location = new Point(175, 38), DialogResult = DialogResult.Cancel };
            f.Controls.AddRange(new System.Windows.Forms.Control[] { t, ok, cancel });
            f.AcceptButton = ok;
            f.CancelButton = cancel;
            return f.ShowDialog() == DialogResult.OK ? t.Text : null;
        }
        #endregion

        #region 选择
        private static bool isBlockStart(EventID code)
        {
            return code == EventID.tj条件分歧 || code == EventID.gj高级条件分歧 || code == EventID.xh循环 || code == EventID.an按钮分歧
                || code == EventID.jq剧情分歧 || code == EventID.jq剧情分歧EX || code == EventID.jq剧情分歧EX2;
        }

        private static bool isBlockPart(EventID code)
        {
            return code == EventID.cc除此之外的场合 || code == EventID.tj条件分歧结束 || code == EventID.ys以上反复 || code == EventID.an按钮分歧结束
                || code == EventID.an按钮分歧内容 || code == EventID.jq剧情分歧结束 || code == EventID.fz分支选项内容;
        }

        private static bool isBlockEnd(EventID code)
        {
            return code == EventID.tj条件分歧结束 || code == EventID.ys以上反复 || code == EventID.an按钮分歧结束 || code == EventID.jq剧情分歧结束;
        }

        /// <summary>
        /// The first and last row of the block a row belongs to (the row itself outside blocks).
        /// </summary>
        public int[] getBlock(int row)
        {
            EventCommand ec = indexToTagEvent(row);
            if (ec == null) return new int[] { row, row };
            int start = row;
            if (isBlockPart(ec.Code))
            {
                for (start = row - 1; start >= 0; start--)
                {
                    EventCommand s = indexToTagEvent(start);
                    if (s.Indent == ec.Indent && isBlockStart(s.Code)) break;
                }
                if (start < 0) return new int[] { row, row };
            }
            EventCommand first = indexToTagEvent(start);
            if (!isBlockStart(first.Code)) return new int[] { row, row };
            for (int end = start + 1; end < main.Items.Count - 1; end++)
            {
                EventCommand e = indexToTagEvent(end);
                if (e.Indent == first.Indent && isBlockEnd(e.Code)) return new int[] { start, end };
                if (e.Indent < first.Indent) break;
            }
            return new int[] { start, start };
        }

        private void selectBlock(int row, bool value)
        {
            int[] b = getBlock(row);
            for (int i = b[0]; i <= b[1]; i++) main.SetSelected(i, value);
        }

        /// <summary>
        /// Selects row (with its whole block) alone.
        /// </summary>
        public void selectItems(int row)
        {
            if (row < 0 || row >= main.Items.Count) return;
            isSelectIng = true;
            int top = main.TopIndex;
            main.ClearSelected();
            selectBlock(row, true);
            main.TopIndex = top;
            isSelectIng = false;
            CtrlSelect = ShiftSelect = false;
            if (TempVar.MainForm != null && TempVar.MainForm.eventSetPanel != null)
                foreach (System.Windows.Forms.Control c in TempVar.MainForm.eventSetPanel.eventHard.bladeEvent1.panel1.Controls)
                    if (c is MelvoBex.Control.BladeControl.BladeLogic && c.Visible) ((MelvoBex.Control.BladeControl.BladeLogic)c).updateBreak();
        }

        /// <summary>
        /// Selects every row from the anchor (list.startIndex) to row.
        /// </summary>
        public void selectItemsShift(int row)
        {
            if (row < 0) return;
            int from = Math.Max(0, Math.Min(main.startIndex, row)), to = Math.Max(main.startIndex, row);
            isSelectIng = true;
            int top = main.TopIndex;
            main.ClearSelected();
            for (int i = from; i <= to && i < main.Items.Count; i++) selectBlock(i, true);
            main.TopIndex = top;
            isSelectIng = false;
            ShiftSelect = true;
        }

        /// <summary>
        /// Adds row's block to the selection, or takes it out when it was selected.
        /// </summary>
        public void selectItemsCtrl(int row)
        {
            if (row < 0) return;
            isSelectIng = true;
            int top = main.TopIndex;
            selectBlock(row, !main.GetSelected(row));
            main.TopIndex = top;
            isSelectIng = false;
            CtrlSelect = true;
        }
        #endregion

        #region 绘制
        /// <summary>
        /// Display name of an event kind: the Chinese part of its enum name (xs显示文章 → 显示文章).
        /// </summary>
        public static string getEventName(EventID code)
        {
            foreach (string n in Enum.GetNames(typeof(EventID)))
            {
                if (n.Length > 2 && char.IsLower(n[0]) && char.IsLower(n[1]) && n[2] > 0x2E80 && (EventID)Enum.Parse(typeof(EventID), n) == code)
                    return n.Substring(2);
            }
            return code.ToString();
        }

        /// <summary>
        /// One row's text: the kind and what it does.
        /// </summary>
        public static string getText(EventCommand ec)
        {
            string[] p = ec.Parameter ?? new string[0];
            Func<int, string> par = i => i < p.Length ? p[i] : "";
            switch (ec.Code)
            {
                case EventID.tj添加项: return "◆";
                case EventID.xs显示文章: return "◆" + (par(0) == "" ? "" : "【" + par(0) + "】") + Game.Game_Message.removeColors(par(2)).Replace("\n", " ").Replace("\r", "");
                case EventID.cc除此之外的场合:
                case EventID.tj条件分歧结束:
                case EventID.ys以上反复:
                case EventID.an按钮分歧结束:
                case EventID.jq剧情分歧结束:
                    return "：" + getEventName(ec.Code);
                case EventID.an按钮分歧内容:
                case EventID.fz分支选项内容:
                    // Parameter {id, text}: the option's text names it.
                    return "：[" + (par(1) != "" ? par(1) : par(0)) + "]的场合";
                case EventID.xs显示图片:
                case EventID.yd移动图片:
                case EventID.xs显示动态图片:
                    return "◆" + getEventName(ec.Code) + "：[" + par(0) + "] " + par(1);
            }
            List<string> shown = new List<string>();
            foreach (string s in p) if (!string.IsNullOrEmpty(s)) shown.Add(s);
            string text = string.Join(",", shown.ToArray());
            return "◆" + getEventName(ec.Code) + (text == "" ? "" : "：" + (text.Length > 60 ? text.Substring(0, 60) + "…" : text));
        }

        /// <summary>
        /// Text colour of an event kind: message, logic, effect, picture and music events each
        /// have their own (the blade colours).
        /// </summary>
        public static Color getColor(EventID code)
        {
            switch ((int)code / 100)
            {
                case 1: return ColorClass.列表_消息类;
                case 2: return ColorClass.列表_逻辑类;
                case 3: return ColorClass.列表_效果类;
                case 4:
                case 6: return ColorClass.列表_图像类;
                case 5: return ColorClass.列表_音乐类;
                default: return (int)code >= 1000 ? ColorClass.列表_消息类 : Color.Black;
            }
        }

        public void drawAll(DrawItemEventArgs e)
        {
            if (e.Index < 0 || e.Index >= main.Items.Count) return;
            EventCommand ec = indexToTagEvent(e.Index);
            if (ec == null) return;
            Graphics g = e.Graphics;
            // Mono hands every row of one paint the same Graphics: keep each row's drawing (and
            // any clip it leaves) to its own bounds.
            g.SetClip(e.Bounds);
            bool select = (e.State & DrawItemState.Selected) == DrawItemState.Selected;
            g.FillRectangle(select ? Brushes.Orange : Brushes.White, e.Bounds);
            int x = (main.Showmini ? 72 : 2) + ec.Indent * 16;
            string text = ((itemEx)main.Items[e.Index]).Name;
            using (SolidBrush b = new SolidBrush(select ? Color.White : getColor(ec.Code)))
                g.DrawString(text, font, b, x, e.Bounds.Y + 2);
        }
        #endregion

        #region 缩略图栏
        public void SetMinPicHeight()
        {
            if (main.minPic != null) main.minPic.Height = Math.Max(main.Height, 1);
        }

        /// <summary>
        /// Forgets the thumbnails, so they are loaded again for the rows now in view.
        /// </summary>
        public void ClearPicControl()
        {
            if (thumbs.Count > 200) thumbs.Clear();
        }

        /// <summary>
        /// Draws, beside each picture event in view, a thumbnail of its picture.
        /// </summary>
        public void DrawBrowserImage(Graphics g)
        {
            int h = main.ItemHeight;
            for (int row = main.TopIndex; row < main.Items.Count && (row - main.TopIndex) * h < main.Height; row++)
            {
                EventCommand ec = indexToTagEvent(row);
                if (ec.Code != EventID.xs显示图片 && ec.Code != EventID.yd移动图片 || ec.Parameter.Length < 2 || ec.Parameter[1] == "") continue;
                Image img;
                if (!thumbs.TryGetValue(ec.Parameter[1], out img))
                {
                    Image src = ImageClass.loadImage(TempVar.ProjectPath + "\\Graphics\\" + ec.Parameter[1]);
                    thumbs[ec.Parameter[1]] = img = src == null ? null : ImageClass.ZoomBitmapEX(src, 66, h - 2);
                }
                if (img != null) g.DrawImage(img, 2, (row - main.TopIndex) * h + 1, img.Width, img.Height);
            }
        }

        public void updateBrowserImage()
        {
            if (main.minPic != null && main.minPic.Visible) main.minPic.Refresh();
        }
        #endregion
    }
}
