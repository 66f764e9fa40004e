/*
 * Drives the editor's event lists on a new project through EventClass, as the blades would, and
 * through the lists' own functions. showMap picks the first map and its list mode, and text builds
 * a text event at the current depth. The advanced tests check how blocks expand, loop depth, cut,
 * copy, paste, delete and the sound preview. The simple tests check that rows are written to the
 * map as event groups and read back, and that row edits and the two value slots keep their place.
 * All of them run through EditorHost.Run in the shared editor collection.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DataStructure;
using MelvoBex.Control;
using MelvoBex.Control.BladeControl;
using MelvoBex.Dialog._4;
using MelvoBex.Control.EventList;
using MelvoBex.Root;
using Xunit;
using static DataStructure.EventCommand;
using static Tests.MelvoBex.Dialogs.DialogKit;

namespace Tests.MelvoBex.Controls
{
    /// <summary>
    /// The event lists of the main window: what the blades add through EventClass, and
    /// the lists' own edit, move, copy/paste and delete, in advanced and in simple mode.
    /// </summary>
    [Collection("editor")]
    public class EventListTests
    {
        /// <summary>
        /// A new project with its first map shown in the given mode.
        /// </summary>
        internal static MapInfo showMap(bool hard)
        {
            // A fresh project, so each test starts from an empty first map.
            EditorHost.NewProject("事件");
            MapInfo map = TempVar.Pdata.Story_tree.List[0];
            // Set before afterSelect loads the map; advanced tests pass true and use
            // eventListHard, simple ones pass false and use eventListEasy2.
            map.IsHard = hard;
            TreeNode node = TempVar.MainForm.storyTree.function.FindNode(TempVar.MainForm.storyTree.treeView1.Nodes[0], map.Id);
            TempVar.MainForm.storyTree.treeView1.SelectedNode = node;
            // afterSelect is called directly to load the selected map into the event panel.
            TempVar.MainForm.storyTree.function.afterSelect(node);
            return map;
        }

        internal static EventCommand text(string s)
        {
            // Parameter slot 2 holds the text; getDeep gives the depth of the current insert
            // point.
            return new EventCommand(EventID.xs显示文章, EventClass.getDeep(), new[] { "", "", s, "", "", "", "", "" });
        }

        private static EventID[] codes(MapInfo map)
        {
            return map.List.Select(e => e.Code).ToArray();
        }

        [Fact]
        public void AdvancedList_BladesAddEventsAndBlocksAtTheSelectedRow()
        {
            EditorHost.Run(() =>
            {
                MapInfo map = showMap(true);
                EventListHard list = TempVar.MainForm.eventPanel.eventListHard;
                EventClass.addEvent(text("一"));
                EventClass.addEvent(new EventCommand(EventID.BGM_start, 0, new[] { "BGM\\a.ogg", "70", "a.ogg", "2" }));
                EventClass.addConditionDiff(new EventCommand(EventID.tj条件分歧, 0, new[] { "", "", "", "", "1", "v[1]>0" }));
                EventClass.addLoop(EventID.进入循环, EventID.重复循环, "");
                EventClass.addButtonDiff(new EventCommand(EventID.an按钮分歧, 0, new[] { "0,0,0", "0,0,50" }));
                // Each block expands into its parts: the condition branch into branch, item, else,
                // item and end; the loop into loop, item and repeat; the button branch into two
                // contents, each with an item, then an end. BGM_start is stored as bf播放背景音乐.
                Assert.Equal(new[] { EventID.xs显示文章, EventID.bf播放背景音乐,
                    EventID.tj条件分歧, EventID.tj添加项, EventID.cc除此之外的场合, EventID.tj添加项, EventID.tj条件分歧结束,
                    EventID.xh循环, EventID.tj添加项, EventID.ys以上反复,
                    EventID.an按钮分歧, EventID.an按钮分歧内容, EventID.tj添加项, EventID.an按钮分歧内容, EventID.tj添加项, EventID.an按钮分歧结束 }, codes(map));
                // List[3] is the branch's first item, one level in.
                Assert.Equal(1, map.List[3].Indent);
                // The rows are the events plus the empty last row new events go before.
                Assert.Equal(map.List.Count + 1, list.Items.Count);
                // After the adds, the empty last row stays selected, so the next event goes at the
                // end.
                Assert.Equal(list.Items.Count - 1, list.SelectedIndex);

                // Inside the loop body the insert point is one loop deep.
                list.function.selectItems(8);
                Assert.Equal(1, EventClass.getLoopCount());
                Assert.Equal(1, EventClass.getDeep());
            });
        }

        [Fact]
        public void AdvancedList_BreakLoopIsOfferedOnlyInsideALoop()
        {
            EditorHost.Run(() =>
            {
                showMap(true);
                EventListHard list = TempVar.MainForm.eventPanel.eventListHard;
                EventClass.addLoop(EventID.进入循环, EventID.重复循环, "");
                BladeLogic blade = new BladeLogic();
                list.function.selectItems(1);                       // the loop's body
                // updateBreak reads the current selection, so it is called again after each
                // selectItems.
                blade.updateBreak();
                Assert.True(blade.Controls["button8"].Enabled);     // 中断循环
                list.function.selectItems(list.Items.Count - 1);    // below the finished loop
                blade.updateBreak();
                Assert.False(blade.Controls["button8"].Enabled);
            });
        }

        [Fact]
        public void AdvancedList_EditCutPasteCopyAndDelete()
        {
            EditorHost.Run(() =>
            {
                MapInfo map = showMap(true);
                EventListHard list = TempVar.MainForm.eventPanel.eventListHard;
                EventClass.addEvent(text("一"));
                EventClass.addEvent(text("二"));
                EventClass.addConditionDiff(new EventCommand(EventID.tj条件分歧, 0, new[] { "", "", "", "", "0", "" }));

                list.function.selectItems(1);
                list.function.update(text("改"), false);
                Assert.Equal("改", map.List[1].Parameter[2]);

                // Move "一" below the branch: cut, then paste before the empty last row.
                list.function.selectItems(0);
                // copy, then delEvent, acts as a cut: the copy stays available for paste after the
                // row is gone.
                list.function.copy();
                list.function.delEvent();
                list.function.selectItems(list.Items.Count - 1);
                // The empty last row takes pastes (its menu keeps 粘贴).
                Assert.False(list.function.Noselect(list.function.indexToTagEvent(list.Items.Count - 1)));
                list.function.paste();
                // The branch, with no else and so three events, lies between 改 and 一; its events
                // show as "".
                Assert.Equal(new[] { "改", "", "", "", "一" }, map.List.Select(e => e.Parameter.Length > 2 ? e.Parameter[2] : "").ToArray());

                // Selecting any row of the branch selects the whole block; copy/paste doubles it.
                list.function.selectItems(1);
                Assert.Equal(3, list.SelectedIndices.Count);
                list.function.copy();
                list.function.selectItems(0);
                list.function.paste();
                // The 5 events plus the 3 pasted branch events make 8; the paste goes before row
                // 0, so the copy comes first.
                Assert.Equal(8, map.List.Count);
                Assert.Equal(EventID.tj条件分歧, map.List[0].Code);

                list.function.selectItems(0);
                // Row 0 is in the pasted branch, so the whole block goes, leaving the five events
                // from before.
                list.function.delEvent();
                Assert.Equal(new[] { EventID.xs显示文章, EventID.tj条件分歧, EventID.tj添加项, EventID.tj条件分歧结束, EventID.xs显示文章 }, codes(map));
            });
        }

        [Fact]
        public void AdvancedList_PreviewOfAVoiceEvent_PlaysItsSound()
        {
            EditorHost.Run(() =>
            {
                showMap(true);
                // A two-second silent WAV (8000 bytes a second).
                byte[] wav = Tests.MaterialUI.Browser.Wav.Concat(new byte[16000]).ToArray();
                // 0x3E80, little-endian, is 16000, the count of zero bytes appended, so the
                // header's data length matches the samples.
                wav[40] = 0x80; wav[41] = 0x3e;
                // Written under the project's Audio\Voice folder, matching the event's relative
                // path Voice\v.wav.
                System.IO.File.WriteAllBytes(TempVar.ProjectPath + "\\Audio\\Voice\\v.wav", wav);
                EventClass.addEvent(new EventCommand(EventID.语音播放, 0, new[] { "1", "Voice\\v.wav", "80" }));
                EventListHard list = TempVar.MainForm.eventPanel.eventListHard;
                list.function.selectItems(0);
                // Stopped first, so the assertion sees only playing started by the preview.
                Obvario.Audio.BGM_Stop();
                Field<ToolStripMenuItem>(list, "PreviewMenuItem").PerformClick();   // 预览
                Assert.True(Obvario.Audio.BGM_IsPlayIng());
                Obvario.Audio.BGM_Stop();
            });
        }

        [Fact]
        public void SimpleList_RowsAreWrittenToTheMapAndReadBack()
        {
            EditorHost.Run(() =>
            {
                MapInfo map = showMap(false);
                EventListEasy2 list = TempVar.MainForm.eventPanel.eventListEasy2;
                // A new simple list starts with one row.
                Assert.Equal(1, list.Items.Count);
                list.SelectedIndex = 0;
                EventClass.addEvent(text("第一句"));
                EventClass.addMoreEvent(new EventCommand(EventID.BGM_start, 0, new[] { "BGM\\a.ogg", "70", "a.ogg", "2" }));
                // Sets picture slot 2 of row 0 to a background; updateRows then writes the rows
                // back into map.List.
                list.function.getEasy(0).V_data.setViewDataPic(2, new P_Item("Background\\b.png", 0, 0, 255, false, false));
                list.function.updateRows();
                // As the asserts show, a written row opens with a zs注释 event and ends with its
                // text.
                Assert.Equal(EventID.zs注释, map.List[0].Code);
                EventCommand show = map.List.First(e => e.Code == EventID.xs显示图片);
                Assert.Equal(new[] { "2", "Background\\b.png" }, show.Parameter.Take(2).ToArray());
                Assert.Contains(map.List, e => e.Code == EventID.bf播放背景音乐);
                Assert.Equal("第一句", map.List.Last().Parameter[2]);

                // The next row inherits the pictures: no picture event is written for it.
                list.function.expendBefore(0);
                EventClass.addEvent(text("第二句"));
                // Two rows give two zs注释 events, but still one xs显示图片, since the second row
                // inherits the first row's picture.
                Assert.Equal(2, map.List.Count(e => e.Code == EventID.zs注释));
                Assert.Single(map.List, e => e.Code == EventID.xs显示图片);

                // Read back, the rows are the same.
                List<EasyItem> rows = list.function.toRows(map.List);
                Assert.Equal(2, rows.Count);
                Assert.Equal("Background\\b.png", rows[1].V_data.backBack.file_name);
                Assert.Equal("第二句", rows[1].EventList[list.function.getArrayIndex(EventID.xs显示文章)].Parameter[2]);
            });
        }

        [Fact]
        public void SimpleList_InsertMoveCopyAndDeleteRows()
        {
            EditorHost.Run(() =>
            {
                MapInfo map = showMap(false);
                EventListEasy2 list = TempVar.MainForm.eventPanel.eventListEasy2;
                list.SelectedIndex = 0;
                EventClass.addEvent(text("A"));
                list.function.InsertItem(0, 0);
                EventClass.addEvent(text("B"));
                Assert.Equal(new[] { "A", "B" }, texts(list));

                // Moves row 1 to position 0.
                list.function.moveRows(new[] { 1 }, 0);
                Assert.Equal(new[] { "B", "A" }, texts(list));

                list.ClearSelected();
                list.SelectedIndex = 0;
                // Copy and Paste with row 0 selected duplicate that row, giving B, B, A.
                list.function.Copy();
                list.function.Paste();
                Assert.Equal(new[] { "B", "B", "A" }, texts(list));

                list.ClearSelected();
                list.SetSelected(0, true);
                list.SetSelected(1, true);
                // Both selected rows are deleted together, and the map keeps only A's events.
                list.function.Del();
                Assert.Equal(new[] { "A" }, texts(list));
                Assert.Equal("A", map.List.Last().Parameter[2]);
            });
        }

        [Fact]
        public void SimpleList_ValueAndSecondRoundValueKeepTheirOwnSlots()
        {
            EditorHost.Run(() =>
            {
                MapInfo map = showMap(false);
                TempVar.MainForm.eventPanel.eventListEasy2.SelectedIndex = 0;
                Blade_Easy4 blade = new Blade_Easy4();
                // The timer presses btnOk on the L_SetVarWin that setVar opens modally; using
                // stops it afterwards so it answers no later window.
                using (OnModal<L_SetVarWin>(w => Press(w, "btnOk")))
                    blade.function.setVar();               // 数值操作
                using (OnModal<L_SetVarWin>(w => Press(w, "btnOk")))
                    blade.function.setVarEX();             // 二周目数值
                // Both buttons write a 数值操作 event; the second-round one has its parameter prefixed
                // with EX|.
                Assert.Equal(new[] { "0", "EX|0" }, map.List.Where(e => e.Code == EventID.数值操作).Select(e => e.Parameter[0]).ToArray());
                // Read back, the second-round value is in the slot its button is ticked from.
                TempVar.MainForm.eventPanel.eventListEasy2.function.setTag(map, true);
                // After setTag, the EX| event is found under 二周目变量 and the plain one under 数值操作,
                // though both were written as 数值操作.
                Assert.Equal("EX|0", EventClass.getEventByCode(EventID.二周目变量).Parameter[0]);
                Assert.Equal("0", EventClass.getEventByCode(EventID.数值操作).Parameter[0]);
            });
        }

        private static string[] texts(EventListEasy2 list)
        {
            // getArrayIndex gives the slot of the text event within each row's EventList, and slot
            // 2 of that event is its text.
            int slot = list.function.getArrayIndex(EventID.xs显示文章);
            return Enumerable.Range(0, list.Items.Count).Select(i => list.function.getEasy(i).EventList[slot].Parameter[2]).ToArray();
        }
    }
}
