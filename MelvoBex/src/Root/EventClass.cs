/*
 * Edits the selected map's event list. The advanced list keeps its events in its Tag; the simple
 * list gives each row fixed slots, one per kind of event. Which list a call works on is chosen
 * again on every call from TempVar.Pdata.HardMode, and both lists are read from TempVar.MainForm
 * on each access, so a window and, for most calls, a project must be loaded first. updateData runs
 * an event's editor dialog, and for story, button and condition branches it also rebuilds the rows
 * inside the branch. The add methods then insert the result. Each edit ends with record(), which
 * saves the map, its selected row and its top row for undo.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using DataStructure;
using MelvoBex.Control;
using MelvoBex.Control.EventList;
using MelvoBex.Control_F;
using static DataStructure.EventCommand;

namespace MelvoBex.Root
{
    /// <summary>
    /// The index of the parameter that holds an event's readable text (search, replace and the
    /// variable renames rewrite it).
    /// </summary>
    public class EventIteMsg
    {
        /// <summary>
        /// The kind of event this entry describes.
        /// </summary>
        public EventID Code;
        /// <summary>
        /// Index into the event's Parameter array where its readable text sits; 0 for kinds that
        /// getEventIteMsg does not list.
        /// </summary>
        public int Parameter;
    }

    /// <summary>
    /// Edits the selected map's event list from the blades, dialogs and menus. In advanced mode
    /// (HardMode) events go into the advanced list at its selected row; in simple mode they fill
    /// the slots of the selected rows of the simple list.
    /// </summary>
    public static class EventClass
    {
        /// <summary>
        /// Read from the main window on every access rather than cached, so it always follows the
        /// panel's current control.
        /// </summary>
        private static EventListHard hardList
        {
            get { return TempVar.MainForm.eventPanel.eventListHard; }
        }

        private static EventListEasy2 easyList
        {
            get { return TempVar.MainForm.eventPanel.eventListEasy2; }
        }

        /// <summary>
        /// With no project loaded (Pdata null), calls take the advanced path, so members that test
        /// isHard before Pdata go to the advanced list.
        /// </summary>
        private static bool isHard
        {
            get { return TempVar.Pdata == null || TempVar.Pdata.HardMode; }
        }

        /// <summary>
        /// The selected map's Id.
        /// </summary>
        public static int GetMapID()
        {
            // The story tree's selected index serves as the map Id.
            return TempVar.MainForm.storyTree.function.getSelectedIndex();
        }

        /// <summary>
        /// Records the selected map after an edit (undo).
        /// </summary>
        private static void record()
        {
            // Both lists are used as ListBox here, so one call can record the selection and scroll
            // position of whichever list is active.
            System.Windows.Forms.ListBox list = isHard ? (System.Windows.Forms.ListBox)hardList : easyList;
            // The selected row and top visible row are stored with the map, so restoring the
            // record can also bring back the view.
            MakeClass.AddRecord(TempVar.MainForm.storyTree.function.getSelectMapInfo(), GetMapID(), list.SelectedIndex, list.TopIndex);
        }

        /// <summary>
        /// Shows the selected map again after its list was changed from outside the lists.
        /// </summary>
        public static void UpdateMapInfo()
        {
            MapInfo map = TempVar.MainForm.storyTree.function.getSelectMapInfo();
            // Nothing is selected in the story tree, so there is nothing to show.
            if (map == null) return;
            TempVar.MainForm.eventPanel.init(map);
            // Uses the map's own IsHard flag rather than the project setting to choose which list
            // gets bound.
            if (map.IsHard) hardList.function.setTag(map.List, false);
            else easyList.function.setTag(map, true);
            // IsUpdate is set before Refresh so the repaint redraws the scene from the changed
            // list.
            TempVar.MainForm.gameScene1.function.IsUpdate = true;
            TempVar.MainForm.gameScene1.Refresh();
        }

        /// <summary>
        /// The indent a new event takes: the selected row's.
        /// </summary>
        public static int getDeep()
        {
            // With no project there are no rows, so new events sit at the top level.
            if (TempVar.Pdata == null) return 0;
            if (isHard)
            {
                EventCommand ec = hardList.function.indexToTagEvent(hardList.SelectedIndex);
                // No selection, or a row with no event behind it, gives indent 0.
                return ec == null ? 0 : ec.Indent;
            }
            // In simple mode the indent comes from slot 1 of the selected row; an empty slot or no
            // row gives 0.
            EventCommand[] row = easyList.function.getList(easyList.SelectedIndex);
            return row == null || row[1] == null ? 0 : row[1].Indent;
        }

        #region 增加事件
        /// <summary>
        /// Builds an event of the given kind at the indent of the selected row.
        /// </summary>
        public static EventCommand AddEventByCode(EventID code, params string[] pars)
        {
            // The parameters are used as given; the two trailing numbers are left at 0.
            return new EventCommand(code, getDeep(), pars, 0, 0);
        }

        /// <summary>
        /// Adds ec: in advanced mode before the selected row (or row eIndex); in simple mode into
        /// the selected row's slot for its kind, or takes it out of that slot when isDel.
        /// </summary>
        public static void addEvent(EventCommand ec, bool update = true, bool isFade = true, int eIndex = -1, bool isMakeBack = true, bool isDel = false)
        {
            // A null event or no project means the call does nothing.
            if (ec == null || TempVar.Pdata == null) return;
            if (isHard)
            {
                // The list's own addEvent gets the update and isMakeBack flags, so any undo record
                // in advanced mode is left to that method.
                hardList.function.addEvent(ec, eIndex < 0 ? hardList.SelectedIndex : eIndex, true, update, isMakeBack);
                return;
            }
            int row = eIndex < 0 ? easyList.SelectedIndex : eIndex;
            // Simple mode with no selected row and no eIndex does nothing.
            if (row < 0) return;
            // With isDel true the row's slot for this kind is cleared instead of filled.
            easyList.function.setEvent(row, ec, isDel);
            easyList.function.updateRows();
            // In simple mode the undo record is written here, after the rows are redrawn.
            if (isMakeBack) record();
        }

        /// <summary>
        /// Simple mode: puts ec (and ec2) into every selected row. Advanced mode: adds them.
        /// </summary>
        public static void addMoreEvent(EventCommand ec, EventCommand ec2 = null)
        {
            if (isHard)
            {
                // Each addEvent call writes its own undo record, so one call can leave two records
                // when ec2 is given.
                addEvent(ec);
                if (ec2 != null) addEvent(ec2);
                return;
            }
            foreach (int row in easyList.function.getSelectIndex())
            {
                // Every row gets its own deep copy, so later edits to one row's event do not
                // change the others.
                easyList.function.setEvent(row, (EventCommand)ProjectClass.DeepCopy(ec), false);
                if (ec2 != null) easyList.function.setEvent(row, (EventCommand)ProjectClass.DeepCopy(ec2), false);
            }
            easyList.function.updateRows();
            // A single undo record covers all the rows changed in the loop.
            record();
        }

        /// <summary>
        /// Simple mode: clears the slots of code (and code2) in the selected rows, or in row
        /// index when none is selected.
        /// </summary>
        public static void delMoreEvent(int index, EventID code, int n = 0, EventID code2 = EventID.tj添加项)
        {
            // Advanced mode has no slots, so there is nothing to clear.
            if (isHard) return;
            List<int> rows = easyList.function.getSelectIndex();
            // Falls back to the given row only when nothing is selected; a negative index with no
            // selection changes nothing.
            if (rows.Count == 0 && index >= 0) rows.Add(index);
            foreach (int row in rows)
            {
                // getArrayIndex turns the kind and its number n into the slot position in the
                // row's array.
                easyList.function.getList(row)[easyList.function.getArrayIndex(code, n)] = null;
                // The default code2 (tj添加项) stands for "no second kind", so only code's slot is
                // cleared.
                if (code2 != EventID.tj添加项) easyList.function.getList(row)[easyList.function.getArrayIndex(code2, n)] = null;
            }
            easyList.function.updateRows();
            record();
        }

        /// <summary>
        /// A condition branch: the condition, its body, "else" with its body when asked for, and
        /// the branch end.
        /// </summary>
        public static void addConditionDiff(EventCommand ec)
        {
            if (ec == null) return;
            // In advanced mode the list builds the whole block itself, including the else part; in
            // simple mode the condition just fills its slot.
            if (isHard) hardList.function.addDiffCondi(ec);
            else addEvent(ec);
        }

        /// <summary>
        /// A button branch: the branch, one "when" row with an empty body per button, the end.
        /// </summary>
        public static void addButtonDiff(EventCommand ec)
        {
            // Simple mode stores the branch as one slot entry, with no rows for its options.
            if (ec == null) return;
            if (!isHard)
            {
                addEvent(ec);
                return;
            }
            // Each parameter is one button. For two buttons the block is branch, when 0, empty
            // row, when 1, empty row, end: six rows.
            List<EventCommand> block = new List<EventCommand> { ec };
            for (int i = 0; i < ec.Parameter.Length; i++)
                addOption(block, EventID.an按钮分歧内容, i, getButtonName(ec.Parameter[i]), ec.Indent);
            // The end row uses the branch's own indent, which is how findEnd later finds it.
            block.Add(new EventCommand(EventID.an按钮分歧结束, ec.Indent, new string[] { "" }, 0, 0));
            addBlock(block);
        }

        /// <summary>
        /// A story (text) branch: the branch, one "when" row with an empty body per option (the
        /// time-out too), the end.
        /// </summary>
        public static void addPlotDiff(EventCommand ec)
        {
            // Like addButtonDiff, but the options come from the story branch's parameter layout.
            if (ec == null) return;
            if (!isHard)
            {
                addEvent(ec);
                return;
            }
            List<EventCommand> block = new List<EventCommand> { ec };
            // The time-out option is included, so it also gets a "when" row and a body.
            string[] options = getPlotDiffPars(ec, true, false);
            for (int i = 0; i < options.Length; i++)
                addOption(block, EventID.fz分支选项内容, i, options[i], ec.Indent);
            block.Add(new EventCommand(EventID.jq剧情分歧结束, ec.Indent, new string[] { "" }, 0, 0));
            addBlock(block);
        }

        /// <summary>
        /// A loop: its start, an empty body and its end.
        /// </summary>
        public static void addLoop(EventID start, EventID end, string par)
        {
            // Loops exist only in the advanced list, so simple mode ignores the call.
            if (!isHard) return;
            int deep = getDeep();
            // The same parameter goes on both the start and the end row. The empty body row sits
            // one level deeper, and start and end share the selected row's indent.
            addBlock(new List<EventCommand>
            {
                new EventCommand(start, deep, new string[] { par }, 0, 0),
                new EventCommand(EventID.tj添加项, deep + 1, new string[] { "" }, 0, 0),
                new EventCommand(end, deep, new string[] { par }, 0, 0)
            });
        }

        /// <summary>
        /// Adds an option row carrying its id and text, and under it a placeholder body row one
        /// level deeper.
        /// </summary>
        private static void addOption(List<EventCommand> block, EventID code, int id, string text, int deep)
        {
            block.Add(new EventCommand(code, deep, new string[] { id + "", text }, 0, 0));
            block.Add(new EventCommand(EventID.tj添加项, deep + 1, new string[] { "" }, 0, 0));
        }

        /// <summary>
        /// The first comma-separated field of the parameter is read as an index into the project's
        /// buttons.
        /// </summary>
        private static string getButtonName(string par)
        {
            int index;
            List<AvgButton> buttons = TempVar.Pdata.System.Buttons;
            // For example, "1,x" with three buttons gives the name of button 1; a field that is
            // not a number or is out of range gives the whole parameter back.
            return int.TryParse(par.Split(',')[0], out index) && index >= 0 && index < buttons.Count ? buttons[index].Name : par;
        }

        /// <summary>
        /// Inserts a whole block before the selected row and keeps the selection on that row.
        /// </summary>
        private static void addBlock(List<EventCommand> block)
        {
            // Starts at the selected row, because each event is inserted before the row given.
            int row = hardList.SelectedIndex;
            // BeginUpdate holds back repainting until the whole block is in.
            hardList.BeginUpdate();
            for (int i = 0; i < block.Count; i++)
            {
                // Only the last insert asks for an undo record, so the whole block undoes as one
                // step.
                hardList.function.addEvent(block[i], row, true, true, i == block.Count - 1);
                // The selection is read again after each insert so that the next event goes before
                // the row the list now selects.
                row = hardList.SelectedIndex;
            }
            hardList.EndUpdate();
        }
        #endregion

        #region 取得事件
        /// <summary>
        /// Simple mode: the event in the slot of code (number n) of row index (-1: the selected
        /// row); advanced mode has no slots and gives null.
        /// </summary>
        public static EventCommand getEventByCode(EventID code, int n = 0, int index = -1)
        {
            // Advanced rows have no slots, so the lookup only applies to simple mode.
            if (isHard) return null;
            EventCommand[] row = easyList.function.getList(index < 0 ? easyList.SelectedIndex : index);
            // A missing row, such as when nothing is selected, gives null rather than an
            // exception.
            return row == null ? null : row[easyList.function.getArrayIndex(code, n)];
        }

        /// <summary>
        /// The list index where a new event goes in the advanced list.
        /// </summary>
        public static int getTagIndex()
        {
            // The list computes this; the loop count, picture list and dialogue lookup all replay
            // events up to this index.
            return hardList.function.getTagIndexNew();
        }

        public static List<EventCommand> getTagEventList()
        {
            // If the Tag holds no event list, a new empty list comes back, and changes made to it
            // are not kept anywhere.
            return hardList.Tag as List<EventCommand> ?? new List<EventCommand>();
        }

        /// <summary>
        /// How many loops enclose the insert point of the advanced list.
        /// </summary>
        public static int getLoopCount()
        {
            // Walks back from the row just above the insert point: each loop start adds 1 and each
            // loop end takes 1 away.
            List<EventCommand> list = getTagEventList();
            int count = 0;
            // Min with Count keeps an insert point past the end inside the list. Example: [loop,
            // a, loop, end, b] with the insert point at 5 counts end -1, loop 0, loop 1, giving 1.
            for (int i = Math.Min(getTagIndex(), list.Count) - 1; i >= 0; i--)
            {
                if (list[i].Code == EventID.xh循环) count++;
                else if (list[i].Code == EventID.ys以上反复) count--;
            }
            // A negative count (more ends than starts above the point) is clamped to 0.
            return Math.Max(count, 0);
        }

        /// <summary>
        /// The dialogue the scene preview shows: the selected simple row's, or in advanced mode
        /// the last one at or above the selected row.
        /// </summary>
        public static EventCommand getEasyStoryEvent()
        {
            // With no project or no main window there is no list to look in.
            if (TempVar.Pdata == null || TempVar.MainForm == null) return null;
            if (!isHard) return getEventByCode(EventID.xs显示文章);
            List<EventCommand> list = getTagEventList();
            // Unlike the loop count, the search starts at the insert row itself. An empty list
            // starts at -1 and gives null.
            for (int i = Math.Min(getTagIndex(), list.Count - 1); i >= 0; i--)
                if (list[i].Code == EventID.xs显示文章) return list[i];
            return null;
        }

        /// <summary>
        /// The pictures shown at the advanced list's insert point, by picture number: with
        /// withParams the values are itemEx(file, the showing event's parameters), otherwise the
        /// file names.
        /// </summary>
        public static Hashtable getSelectPiclist(bool withParams = false)
        {
            // Keyed by picture number, rebuilt by replaying every event above the insert point in
            // order.
            Hashtable hash = new Hashtable();
            List<EventCommand> list = getTagEventList();
            for (int i = 0; i < Math.Min(getTagIndex(), list.Count); i++)
            {
                EventCommand ec = list[i];
                int no;
                // Events whose first parameter is not a whole number are skipped, as that
                // parameter is the picture number.
                if (ec.Parameter == null || ec.Parameter.Length == 0 || !int.TryParse(ec.Parameter[0], out no)) continue;
                // A later show event for the same number replaces the earlier entry. Showing
                // number 1 twice and then fading it out leaves no entry for 1.
                if (ec.Code == EventID.xs显示图片 || ec.Code == EventID.xs显示动态图片)
                    hash[no] = withParams ? (object)new itemEx(ec.Parameter[1], ec.Parameter.Clone()) : ec.Parameter[1];
                else if (ec.Code == EventID.dc淡出图片)
                    hash.Remove(no);
            }
            return hash;
        }

        /// <summary>
        /// The picture list as shown in the dialogs: "No.n  file".
        /// </summary>
        public static Hashtable getShowHash(Hashtable hash)
        {
            // Keeps the keys and changes only the text shown for each.
            Hashtable show = new Hashtable();
            foreach (DictionaryEntry de in hash)
            {
                int no = Convert.ToInt32(de.Key);
                // Only numbers 0 to 99 get the "No.n" prefix with the short file name; other keys
                // keep their value as it is.
                show[de.Key] = no < 0 || no >= 100 ? de.Value.ToString() : "No." + no + "  " + FileClass.getFileName(de.Value.ToString());
            }
            return show;
        }
        #endregion

        #region 编辑
        /// <summary>
        /// Opens ec's editor and gives the edited event, null when cancelled or when the kind has
        /// nothing to edit. A story or button branch edited in the advanced list gets its "when"
        /// rows matched to the new options.
        /// </summary>
        public static EventCommand updateData(EventCommand ec, bool isUI)
        {
            // Each case opens the matching editor with the event and its indent, and returns the
            // editor's result only when it ends with its OK flag set.
            if (ec == null) return null;
            // The edited event keeps the old event's indent.
            int deep = ec.Indent;
            switch (ec.Code)
            {
                case EventID.xs显示文章:
                    {
                        Dialog._4.M_TextInput d = new Dialog._4.M_TextInput(ec, deep);
                        d.ShowDialog();
                        return d.ok ? d.mainEvent : null;
                    }
                case EventID.jq剧情分歧:
                case EventID.jq剧情分歧EX:
                case EventID.jq剧情分歧EX2:
                    {
                        // The dialog works on a deep copy, so a cancelled edit leaves ec
                        // untouched; ec itself is then what syncOptions looks up in the advanced
                        // list.
                        Dialog._4.M_PlotDiff d = new Dialog._4.M_PlotDiff((EventCommand)ProjectClass.DeepCopy(ec), deep);
                        d.ShowDialog();
                        if (!d.isok) return null;
                        // The "when" rows are rebuilt before the changed branch is returned, with
                        // the time-out option included. indexList tells which old option each new
                        // one came from.
                        syncOptions(ec, EventID.fz分支选项内容, getPlotDiffPars(d.returnEvent, true, false), d.indexList);
                        return d.returnEvent;
                    }
                case EventID.an按钮分歧:
                    {
                        Dialog._3.L_DiffButton d = new Dialog._3.L_DiffButton((EventCommand)ProjectClass.DeepCopy(ec), deep);
                        d.ShowDialog();
                        if (!d.isok) return null;
                        // Button options are shown by button name, the same way addButtonDiff
                        // labels them.
                        syncOptions(ec, EventID.an按钮分歧内容, Array.ConvertAll(d.returnEvent.Parameter, getButtonName), d.indexList);
                        return d.returnEvent;
                    }
                case EventID.tj条件分歧:
                case EventID.gj高级条件分歧:
                    {
                        Dialog._3.L_DiffCondition d = new Dialog._3.L_DiffCondition((EventCommand)ProjectClass.DeepCopy(ec), deep, false, false, false);
                        d.ShowDialog();
                        if (!d.isOk) return null;
                        // Adds or removes the else part in the list to match the edited condition.
                        syncElse(ec, d.returnEvent);
                        return d.returnEvent;
                    }
                case EventID.zd自动播放剧情:
                    {
                        Dialog._3.M_AutoPlay d = new Dialog._3.M_AutoPlay(ec, deep);
                        d.ShowDialog();
                        return d.isok ? d.returnEvent : null;
                    }
                case EventID.kj快进剧情:
                    {
                        Dialog._3.M_Fast d = new Dialog._3.M_Fast(ec, deep);
                        d.ShowDialog();
                        return d.isok ? d.returnEvent : null;
                    }
                case EventID.sz数值输入:
                    {
                        Dialog._4.M_VarInput d = new Dialog._4.M_VarInput(ec, deep);
                        d.ShowDialog();
                        return d.isok ? d.returnEvent : null;
                    }
                case EventID.zs注释:
                    {
                        Dialog._3.M_Note d = new Dialog._3.M_Note(ec, deep);
                        d.ShowDialog();
                        return d.isok ? d.returnEvent : null;
                    }
                case EventID.dk打开指定网页:
                    {
                        Dialog._6.M_OpenUrl d = new Dialog._6.M_OpenUrl(ec, deep);
                        d.ShowDialog();
                        return d.OK ? d.mainEC : null;
                    }
                case EventID.xf悬浮组件开关:
                    {
                        Dialog._11.SwitchFloatButton d = new Dialog._11.SwitchFloatButton(ec, deep);
                        d.ShowDialog();
                        return d.OK ? d.mainEC : null;
                    }
                case EventID.tz跳转剧情:
                    {
                        Dialog._3.L_Jump d = new Dialog._3.L_Jump(ec, deep);
                        d.ShowDialog();
                        return d.isOk ? d.returnEvent : null;
                    }
                case EventID.sz数值操作:
                case EventID.ez二周目变量:
                case EventID.gj高级数值操作:
                    {
                        Dialog._4.L_SetVarWin d = new Dialog._4.L_SetVarWin(ec, deep, ec.Code == EventID.gj高级数值操作, ec.Code == EventID.ez二周目变量, false);
                        d.ShowDialog();
                        return d.isOk ? d.returnEvent : null;
                    }
                case EventID.fh返回标题画面:
                    {
                        Dialog._6.L_BackTitle d = new Dialog._6.L_BackTitle(ec, deep, false);
                        d.ShowDialog();
                        return d.isOk ? d.returnEvent : null;
                    }
                case EventID.zd中断循环:
                    {
                        // The break dialog gets the number of loops around the insert point.
                        Dialog._4.L_BreakLoop d = new Dialog._4.L_BreakLoop(ec, deep, getLoopCount());
                        d.ShowDialog();
                        return d.isOk ? d.returnEvent : null;
                    }
                case EventID.dd等待:
                    {
                        Dialog._3.L_Wait d = new Dialog._3.L_Wait(ec, deep);
                        d.ShowDialog();
                        return d.isok ? d.returnEvent : null;
                    }
                case EventID.hj呼叫游戏界面:
                    {
                        Dialog._6.L_CallUI d = new Dialog._6.L_CallUI(ec, deep);
                        d.ShowDialog();
                        return d.isOk ? d.returnEvent : null;
                    }
                case EventID.zf字符串:
                    {
                        Dialog._4.L_SetStrWin d = new Dialog._4.L_SetStrWin(ec, deep);
                        d.ShowDialog();
                        return d.ok ? d.mainEvent : null;
                    }
                case EventID.qz强制存档读档:
                    {
                        Dialog._11.L_SaveLoad d = new Dialog._11.L_SaveLoad(ec, deep);
                        d.ShowDialog();
                        return d.isOk ? d.returnEvent : null;
                    }
                case EventID.hj呼叫子剧情:
                    {
                        Dialog._6.L_ChildStory d = new Dialog._6.L_ChildStory(ec, deep);
                        d.ShowDialog();
                        return d.OK ? d.returnEvent : null;
                    }
                case EventID.tq天气:
                    {
                        Dialog._3.E_Weather d = new Dialog._3.E_Weather(ec, deep);
                        d.ShowDialog();
                        return d.isok ? d.eventCmd : null;
                    }
                case EventID.zd震动:
                    {
                        Dialog._4.E_Shake d = new Dialog._4.E_Shake(ec, deep);
                        d.ShowDialog();
                        return d.isok ? d.returnEvent : null;
                    }
                case EventID.hm画面闪烁:
                    {
                        Dialog._3.E_Twinkling d = new Dialog._3.E_Twinkling(ec, deep);
                        d.ShowDialog();
                        return d.isok ? d.returnEvent : null;
                    }
                case EventID.ks开始转场:
                    {
                        // The transition picker opens on the event's current file.
                        Dialog._2.PictruesDialog d = new Dialog._2.PictruesDialog("Transitions", ec.Parameter[0]);
                        d.ShowDialog();
                        // Closing the picker with no file chosen counts as cancelled. The file is
                        // stored as getFileNameEx gives it.
                        return d.ok && d.selectFileName != null ? new EventCommand(ec.Code, deep, new string[] { FileClass.getFileNameEx(d.selectFileName) }, 0, 0) : null;
                    }
                case EventID.gg更改场景色调:
                    {
                        // The tone editor gets a picture of the scene as it looks at the insert
                        // point.
                        Dialog._4.E_PicColor d = new Dialog._4.E_PicColor(GameScene_F.getSceneBitmap(getTagEventList(), getTagIndex()), ec, deep);
                        d.ShowDialog();
                        return d.isOk ? d.returnEvent : null;
                    }
                case EventID.cr插入BGM鉴赏:
                    {
                        Dialog._6.E_AddToBGM d = new Dialog._6.E_AddToBGM(ec, deep);
                        d.ShowDialog();
                        return d.isOk ? d.returnEvent : null;
                    }
                case EventID.cr插入CG鉴赏:
                    {
                        Dialog._6.E_AddToCG d = new Dialog._6.E_AddToCG(ec, deep);
                        d.ShowDialog();
                        return d.isOk ? d.returnEvent : null;
                    }
                case EventID.xs显示图片:
                    {
                        Dialog._4.P_PictureShow d = new Dialog._4.P_PictureShow(ec, deep);
                        d.ShowDialog();
                        return d.ok ? d.main_evet : null;
                    }
                case EventID.yd移动图片:
                    {
                        // The move dialog gets the pictures shown at the insert point, with each
                        // one's show parameters.
                        Dialog._4.P_PictureMove d = new Dialog._4.P_PictureMove(ec, deep, getSelectPiclist(true), false);
                        d.ShowDialog();
                        return d.ok ? d.main_event : null;
                    }
                case EventID.dc淡出图片:
                    {
                        Dialog._4.P_PictureClose d = new Dialog._4.P_PictureClose(ec, deep, getSelectPiclist());
                        d.ShowDialog();
                        return d.ok ? d.main_event : null;
                    }
                case EventID.xs显示心情:
                    {
                        Dialog._6.P_Mood d = new Dialog._6.P_Mood(ec, deep);
                        d.ShowDialog();
                        return d.isOk ? d.returnEvent : null;
                    }
                case EventID.xz旋转图片:
                    {
                        Dialog._6.P_PictureRotate d = new Dialog._6.P_PictureRotate(ec, deep, getSelectPiclist());
                        d.ShowDialog();
                        return d.isOk ? d.returnEvent : null;
                    }
                case EventID.zy资源预加载:
                    {
                        Dialog._6.P_LoadImage d = new Dialog._6.P_LoadImage(ec, deep);
                        d.ShowDialog();
                        return d.ok ? d.mainEvent : null;
                    }
                case EventID.xs显示动态图片:
                    {
                        Dialog._11.P_ShowOAF d = new Dialog._11.P_ShowOAF(ec, deep, 0);
                        d.ShowDialog();
                        return d.ok ? d.main_evet : null;
                    }
                case EventID.bf播放背景音乐:
                case EventID.bf播放音效:
                case EventID.bf播放语音:
                case EventID.bf播放背景音效:
                    {
                        // The type names the audio folder and the music dialog's category; any
                        // kind not named first is treated as BGS.
                        string type = ec.Code == EventID.bf播放背景音乐 ? "BGM" : ec.Code == EventID.bf播放音效 ? "SE" : ec.Code == EventID.bf播放语音 ? "Voice" : "BGS";
                        int volume;
                        // A missing or unreadable volume starts the dialog at 80.
                        if (!int.TryParse(ec.Parameter.Length > 1 ? ec.Parameter[1] : "", out volume)) volume = 80;
                        Dialog._2.MusicDialog d = new Dialog._2.MusicDialog(type, ec.Parameter[0], volume);
                        d.ShowDialog();
                        if (!d.ok) return null;
                        // Choosing no file gives an empty path; otherwise the path is the type
                        // folder plus the file's sub path.
                        string path = d.selectNamePath == "" ? "" : type + "\\" + FileClass.getSubFileName(d.selectNamePath);
                        // Stores path, volume, file name and the resource source as a number, in
                        // that order.
                        return new EventCommand(ec.Code, deep, new string[] { path, d.volume.ToString(), FileClass.getFileName(path), getResourceFrom(path) }, 0, 0);
                    }
                case EventID.dc淡出背景音乐:
                case EventID.dc淡出背景音效:
                    {
                        Dialog._4.U_OutMusic d = new Dialog._4.U_OutMusic(ec.Code, ec, deep);
                        d.ShowDialog();
                        return d.ok ? d.eventCmd : null;
                    }
                case EventID.bf播放视频:
                    {
                        Video.PlayVideo d = new Video.PlayVideo(ec, deep);
                        // The video dialogs use DialogResult instead of an OK flag.
                        return d.ShowDialog() == System.Windows.Forms.DialogResult.OK ? d.main_evet : null;
                    }
                case EventID.cz操作视频:
                    {
                        Video.OperateVideo d = new Video.OperateVideo(ec, deep);
                        return d.ShowDialog() == System.Windows.Forms.DialogResult.OK ? d.main_evet : null;
                    }
            }
            // Kinds that have no editor give null, the same result as a cancel.
            return null;
        }

        /// <summary>
        /// After a branch's options changed: "when" rows of options kept (by id) keep their
        /// bodies, new options get an empty body, removed ones go.
        /// </summary>
        private static void syncOptions(EventCommand start, EventID optionCode, string[] texts, List<int> ids)
        {
            // Works on the advanced list and the original start row, so it must run while that row
            // is still in the list.
            List<EventCommand> list = getTagEventList();
            int s = list.IndexOf(start);
            // Simple mode, a start row not in the list, or no id mapping leaves the rows as they
            // are.
            if (!isHard || s < 0 || ids == null) return;
            int e = findEnd(list, s);
            Dictionary<int, List<EventCommand>> bodies = new Dictionary<int, List<EventCommand>>();
            // Only option rows at the branch's own indent count, so options of branches nested
            // inside are left in their bodies.
            for (int i = s + 1; i < e; i++)
            {
                if (list[i].Code != optionCode || list[i].Indent != start.Indent) continue;
                List<EventCommand> body = new List<EventCommand>();
                // A body is every row after the option that is indented deeper than the branch, up
                // to the next row that is not.
                for (int j = i + 1; j < e && list[j].Indent > start.Indent; j++) body.Add(list[j]);
                // Bodies are keyed by the old option id stored in parameter 0.
                bodies[Convert.ToInt32(list[i].Parameter[0])] = body;
            }
            List<EventCommand> block = new List<EventCommand>();
            for (int k = 0; k < texts.Length; k++)
            {
                // ids maps each new option to its old id. Options beyond the mapping use their own
                // position. For options 0:A 1:B 2:C with B removed, ids [0,2] gives "0 A" with A's
                // body and "1 C" with C's body.
                int id = k < ids.Count ? ids[k] : k;
                // Options are renumbered 0, 1, 2... in their new order.
                block.Add(new EventCommand(optionCode, start.Indent, new string[] { k + "", texts[k] }, 0, 0));
                List<EventCommand> body;
                // A new option, or an old one with an empty body, gets a placeholder row.
                block.AddRange(bodies.TryGetValue(id, out body) && body.Count > 0 ? body : new List<EventCommand> { new EventCommand(EventID.tj添加项, start.Indent + 1, new string[] { "" }, 0, 0) });
            }
            // Every row between the start and its end is replaced, so rows that belonged to
            // removed options are dropped.
            list.RemoveRange(s + 1, e - s - 1);
            list.InsertRange(s + 1, block);
        }

        /// <summary>
        /// After a condition's "else" was switched on or off: adds or removes the else part.
        /// </summary>
        private static void syncElse(EventCommand start, EventCommand edited)
        {
            List<EventCommand> list = getTagEventList();
            int s = list.IndexOf(start);
            if (!isHard || s < 0) return;
            // The "else" flag sits in parameter 1 of an advanced condition and in parameter 4 of a
            // plain one; "1" means an else part is wanted.
            int e = findEnd(list, s), elsePar = edited.Code == EventID.gj高级条件分歧 ? 1 : 4;
            bool want = edited.Parameter.Length > elsePar && edited.Parameter[elsePar] == "1";
            // Looks between the start and its end for an else row at the branch's own indent, so a
            // nested condition's else does not count.
            int at = list.FindIndex(s, e - s, o => o.Code == EventID.cc除此之外的场合 && o.Indent == start.Indent);
            // The else row and its placeholder go right before the end row.
            if (want && at < 0)
                list.InsertRange(e, new EventCommand[] { new EventCommand(EventID.cc除此之外的场合, start.Indent, new string[] { "" }, 0, 0), new EventCommand(EventID.tj添加项, start.Indent + 1, new string[] { "" }, 0, 0) });
            else if (!want && at >= 0)
                list.RemoveRange(at, e - at);
        }

        /// <summary>
        /// The end is the first later row at the same indent with the matching end code.
        /// </summary>
        private static int findEnd(List<EventCommand> list, int start)
        {
            EventID end = ReturnEventEnd(list[start].Code);
            for (int i = start + 1; i < list.Count; i++)
                if (list[i].Indent == list[start].Indent && list[i].Code == end) return i;
            // With no end found it gives start + 1, so callers see an empty range after the start.
            return start + 1;
        }

        /// <summary>
        /// Simple mode: the picture dialog for layer style (1 far, 2 back, 23 front background,
        /// 3 left, 4 right, 5 middle portrait); its result goes into the selected rows.
        /// </summary>
        public static Easy_ShowPic setPic(int style)
        {
            // The dialog opens with the selected row's simple data.
            Easy_ShowPic d = new Easy_ShowPic(style, easyList.function.getEasy(easyList.SelectedIndex));
            d.ShowDialog();
            // A cancelled dialog is returned without changing any row.
            if (!d.isOk) return d;
            // No returned event gives an empty picture item; otherwise parameters 1, 3, 4 and 7
            // are read, and 8 and 9 are flags that are true when "1".
            P_Item p = d.returnEvent == null ? new P_Item() : new P_Item(d.returnEvent.Parameter[1], Convert.ToInt32(d.returnEvent.Parameter[3]), Convert.ToInt32(d.returnEvent.Parameter[4]), Convert.ToInt32(d.returnEvent.Parameter[7]), d.returnEvent.Parameter[8] == "1", d.returnEvent.Parameter[9] == "1");
            foreach (int row in easyList.function.getSelectIndex())
                easyList.function.getEasy(row).V_data.setViewDataPic(style, p);
            easyList.function.updateRows();
            // One undo record for all the rows changed.
            record();
            return d;
        }
        #endregion

        #region 事件的种类
        /// <summary>
        /// True for the three story branch kinds, both condition kinds and the button branch. Loop
        /// starts are not included.
        /// </summary>
        public static bool IsEiffStart(EventCommand ec)
        {
            return ec.Code == EventID.jq剧情分歧 || ec.Code == EventID.jq剧情分歧EX || ec.Code == EventID.jq剧情分歧EX2
                || ec.Code == EventID.tj条件分歧 || ec.Code == EventID.gj高级条件分歧 || ec.Code == EventID.an按钮分歧;
        }

        /// <summary>
        /// A branch's "when" or "else" row.
        /// </summary>
        public static bool IsEiffMsg(EventCommand ec)
        {
            return ec.Code == EventID.fz分支选项内容 || ec.Code == EventID.an按钮分歧内容 || ec.Code == EventID.cc除此之外的场合;
        }

        /// <summary>
        /// Unlike IsEiffStart, this also counts the loop end (ys以上反复).
        /// </summary>
        public static bool IsEiffEnd(EventCommand ec)
        {
            return ec.Code == EventID.jq剧情分歧结束 || ec.Code == EventID.tj条件分歧结束 || ec.Code == EventID.an按钮分歧结束 || ec.Code == EventID.ys以上反复;
        }

        /// <summary>
        /// The end code of a branch or loop start.
        /// </summary>
        public static EventID ReturnEventEnd(EventID code)
        {
            // Both condition kinds share one end code, as do all three story branch kinds.
            switch (code)
            {
                case EventID.tj条件分歧:
                case EventID.gj高级条件分歧: return EventID.tj条件分歧结束;
                case EventID.an按钮分歧: return EventID.an按钮分歧结束;
                case EventID.xh循环: return EventID.ys以上反复;
                case EventID.jq剧情分歧:
                case EventID.jq剧情分歧EX:
                case EventID.jq剧情分歧EX2: return EventID.jq剧情分歧结束;
            }
            // A code with no end gives bn不能选.
            return EventID.bn不能选;
        }

        /// <summary>
        /// A story branch's option texts, in order, for the three layouts the branch dialog
        /// writes; with withTimer the time-out option too; with isCondition each option's
        /// condition instead of its text.
        /// </summary>
        public static string[] getPlotDiffPars(EventCommand ec, bool withTimer, bool isCondition)
        {
            // An option with this text is the time-out option; it is shown as "时间到" only when
            // withTimer is set.
            const string timeEnd = "ORGTIMEOVER|结束项";
            List<string> list = new List<string>();
            string[] p = ec.Parameter;
            int first, step, count;
            // In the first layout, parameter 0 is "ORGTEXT|n": n options from index 9, each a text
            // then a condition, so the step is 2.
            if (p.Length > 0 && p[0].StartsWith("ORGTEXT|"))
            {
                // Example: "ORGTEXT|2" with "Yes","c1","No","c2" from index 9 gives ["Yes","No"],
                // or ["c1","c2"] when isCondition is set.
                first = 9; step = 2; count = Convert.ToInt32(p[0].Split('|')[1]);
            }
            else if (ec.Code == EventID.jq剧情分歧EX2)
            {
                // In the EX2 layout, parameter 0 holds the count, and options start at 15 with
                // three parameters each; the condition follows the text.
                first = 15; step = 3; count = Convert.ToInt32(p[0]);
            }
            else
            {
                // Otherwise every parameter is one option text with no condition, so isCondition
                // is turned off.
                first = 0; step = 1; count = p.Length;
                isCondition = false;
            }
            // Stops at the count or at the end of the array, whichever comes first.
            for (int i = 0; i < count && first + i * step < p.Length; i++)
            {
                string text = p[first + i * step];
                if (text == timeEnd)
                {
                    if (withTimer) list.Add("时间到");
                    continue;
                }
                // A written "\n" (backslash, n) in the stored text becomes a real line break.
                list.Add(isCondition ? p[first + i * step + 1] : text.Replace("\\n", "\n"));
            }
            return list.ToArray();
        }

        /// <summary>
        /// Which parameter holds an event's readable text: a dialogue's text, a variable or
        /// condition's description.
        /// </summary>
        public static EventIteMsg getEventIteMsg(EventID code)
        {
            // Kinds not listed keep index 0.
            int index = 0;
            switch (code)
            {
                case EventID.xs显示文章:
                case EventID.tz跳转剧情:
                case EventID.gj高级条件分歧: index = 2; break;
                case EventID.sz数值操作:
                case EventID.ez二周目变量:
                case EventID.gj高级数值操作: index = 4; break;
                case EventID.tj条件分歧: index = 5; break;
            }
            return new EventIteMsg { Code = code, Parameter = index };
        }

        /// <summary>
        /// Same lookup for a kind given as its number.
        /// </summary>
        public static EventIteMsg getEventIteMsg(int code)
        {
            return getEventIteMsg((EventID)code);
        }
        #endregion

        #region 资源
        /// <summary>
        /// Where a resource comes from: the project's own files (and no file) are the default
        /// source; anything else comes from the material library.
        /// </summary>
        public static FileName.typeF getUIFrom(string path)
        {
            // No path or no open project counts as the default source. So does a path that starts
            // with the project folder, or a relative path that exists under the project's Graphics
            // or Audio folder.
            if (string.IsNullOrEmpty(path) || TempVar.ProjectPath == null || path.StartsWith(TempVar.ProjectPath)
                || File.Exists(TempVar.ProjectPath + "\\Graphics\\" + path) || File.Exists(TempVar.ProjectPath + "\\Audio\\" + path))
                return FileName.DEF_TYPE;
            // Any other path is taken to come from the material library.
            return FileName.typeF.素材库;
        }

        /// <summary>
        /// getUIFrom as the number events store.
        /// </summary>
        public static string getResourceFrom(string path)
        {
            // The enum value written as a number in text form, as audio events keep it in their
            // fourth parameter.
            return ((int)getUIFrom(path)).ToString();
        }

        /// <summary>
        /// The scene as it looks at index of list (the story picker's preview).
        /// </summary>
        public static Bitmap getBitmapFormMapInfoIndex(List<EventCommand> list, int index)
        {
            // Same scene picture the tone editor uses, but for any list and index.
            return GameScene_F.getSceneBitmap(list, index);
        }
        #endregion
    }
}
