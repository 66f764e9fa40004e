/*
 * Exercises the project-wide dialogs and menus inside EditorHost.Run: project creation, the story
 * tree and story-test picker, replace, search with its jump into the event lists, and batch text
 * import. Most tests start from storyWith, which makes a project and switches it and its first
 * story to advanced mode. It then appends dialogue commands and selects that story through select,
 * so each dialog acts on a known story. select looks up the node by map id and calls afterSelect
 * itself, since the hidden main window's tree reports no selection on its own. Modal prompts are
 * met with DialogKit's AcceptModals and OnModal scopes, and shown windows are closed in finally
 * blocks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DataStructure;
using MelvoBex.Control;
using MelvoBex.Control_F;
using MelvoBex.Dialog._1;
using MelvoBex.Dialog._10;
using MelvoBex.Dialog._2;
using MelvoBex.Dialog._5;
using MelvoBex.Root;
using Xunit;
using static DataStructure.EventCommand;
using static Tests.MelvoBex.Dialogs.DialogKit;
using EventListTests = Tests.MelvoBex.Controls.EventListTests;

namespace Tests.MelvoBex.Dialogs
{
    /// <summary>
    /// The project-wide dialogs: new project, the story a test starts from, replace,
    /// search and jump, batch import of text.
    /// </summary>
    [Collection("editor")]
    public class ProjectDialogTests
    {
        /// <summary>
        /// A new advanced-mode project whose first story is selected in the tree, holding the given dialogues.
        /// </summary>
        internal static MapInfo storyWith(string project, params string[] texts)
        {
            EditorHost.NewProject(project);
            TempVar.Pdata.HardMode = true;
            MapInfo map = TempVar.Pdata.Story_tree.List[0];
            map.IsHard = true;
            foreach (string t in texts)
                map.List.Add(new EventCommand(EventID.xs显示文章, 0, new[] { "Alice", "255,255,255", t, "", "0", "2", "2", "1", "2" }, 0, 0));
            select(map);
            return map;
        }

        internal static void select(MapInfo map)
        {
            // FindNode searches down from the root node for the node whose map id matches. Setting
            // SelectedNode alone is not relied on, so afterSelect is called directly.
            TreeNode node = TempVar.MainForm.storyTree.function.FindNode(TempVar.MainForm.storyTree.treeView1.Nodes[0], map.Id);
            TempVar.MainForm.storyTree.treeView1.SelectedNode = node;
            TempVar.MainForm.storyTree.function.afterSelect(node);
        }

        [Fact]
        public void NewProject_MadeFromTheChosenResolutionTitleAndFolder()
        {
            EditorHost.Run(() =>
            {
                // Closes any project still open, since this test creates its own through the
                // dialog instead of using NewProject.
                if (TempVar.Pdata != null) ProjectClass.projectClose();
                // A unique temp folder ending in the title means no earlier run's folder is ever
                // reused.
                string dir = Path.Combine(Path.GetTempPath(), "melvobex-" + Guid.NewGuid().ToString("N"), "月下");
                newProjectWin d = new newProjectWin(EditorHost.Window);
                d.comboBox1.SelectedIndex = 0;         // 16:9 960 * 540
                Assert.Equal("无", d.cboUI.Text);       // no UI template at that size here
                d.textBox1.Text = "月下";
                d.textBox2.Text = dir;
                d.chbRTP.Checked = false;
                Press(d, "btnOk");
                Assert.True(d.OK);
                // The project file in the new folder shows the project was written. projectInit
                // runs before TempVar.Pdata's name and screen width are read.
                Assert.True(File.Exists(Path.Combine(dir, "avgEditor.pelrazoO")));
                ProjectClass.projectInit();
                Assert.Equal("月下", TempVar.Pdata.Story_tree.ProjectName);
                Assert.Equal(960, TempVar.Pdata.Screen_hash.Width);

                // A title with a character a folder name can't hold is refused.
                newProjectWin bad = new newProjectWin(EditorHost.Window);
                bad.comboBox1.SelectedIndex = 0;
                // A slash in the title is refused: OK stays false and the second folder is never
                // created.
                bad.textBox1.Text = "a/b";
                bad.textBox2.Text = dir + "2";
                using (AcceptModals(5))                // 游戏名请不要使用 …
                    Press(bad, "btnOk");
                Assert.False(bad.OK);
                Assert.False(Directory.Exists(dir + "2"));
            });
        }

        [Fact]
        public void StoryTest_StartsFromTheStoryPicked()
        {
            EditorHost.Run(() =>
            {
                storyWith("分段", "一");
                // A second story is added through AddMap so the picker has a story other than the
                // first to choose.
                AddMap add = new AddMap(TempVar.MainForm.storyTree, true);
                add.function.load();
                add.txtName.Text = "第二章";
                Press(add, "btnOk");
                Assert.True(add.isOk);
                MapInfo second = TempVar.Pdata.Story_tree.List.Single(m => m.Name == "第二章");

                // The dialog is given the first story's id while the test selects the second.
                // returnMap matching the second therefore shows that the selection, not the
                // argument, decides the result.
                StoryDialog d = new StoryDialog(TempVar.Pdata.Story_tree.List[0].Id);
                d.Show();                              // the tree reports a selection once it has its window
                try
                {
                    TreeNode node = d.storyTree1.function.FindNode(d.storyTree1.treeView1.Nodes[0], second.Id);
                    d.storyTree1.treeView1.SelectedNode = node;
                    Assert.True(d.btnOK.Enabled);
                    Assert.Contains("第二章", d.label1.Text);
                    Press(d, "btnOK");
                    Assert.True(d.ok);
                    Assert.Equal(second.Id, d.returnMap.Id);
                }
                finally { if (!Closed(d)) d.Close(); }
            });
        }

        [Fact]
        public void StoryTree_MenuAddsAStoryUnderTheSelectedOneAndRenamesIt()
        {
            EditorHost.Run(() =>
            {
                MapInfo first = storyWith("剧情树");
                StoryTreeView tree = TempVar.MainForm.storyTree;
                // While the menu click's modal AddMap is open, the handler names the story and
                // confirms it. The test then expects the new story to be a child of the selected
                // first story and to be selected itself.
                using (OnModal<AddMap>(d => { d.txtName.Text = "第二章"; Ok(d); }))
                    tree.addMenu.PerformClick();           // 新建剧情
                MapInfo added = TempVar.Pdata.Story_tree.List.Single(m => m.Name == "第二章");
                Assert.Equal(first.Id, added.Parent_id);
                Assert.Same(added, tree.function.getSelectMapInfo());

                select(added);                             // the hidden window's tree reports no selection
                using (OnModal<AddMap>(d => { d.txtName.Text = "终章"; Ok(d); }))
                    tree.renameMenu.PerformClick();        // 重命名
                Assert.Equal("终章", added.Name);
                Assert.Equal("终章", tree.treeView1.SelectedNode.Text);
            });
        }

        [Fact]
        public void StoryTest_TheTreesRootStartsNoTest()
        {
            EditorHost.Run(() =>
            {
                storyWith("分段根", "一");
                // Starts true so the assertion fails if the handler never runs.
                bool okEnabled = true;
                using (OnModal<StoryDialog>(d =>
                {
                    TreeNode root = d.storyTree1.treeView1.Nodes[0];
                    d.storyTree1.treeView1.SelectedNode = root;
                    okEnabled = d.btnOK.Enabled;
                    // Double-selecting the root must neither accept it nor start a test, and the
                    // dialog is closed afterwards if it is still open.
                    d.function.doubleSelect(root.Tag);   // what a double click does
                    if (!Closed(d)) d.Close();
                }))
                    Menu_F.oldTestMinGame();             // 工程 → 远古遗产 → 旧版测试 → 分段测试
                Assert.False(okEnabled);
                // The absence of OrangeSim.exe in the project folder is what the test takes as
                // proof that no story test started.
                Assert.False(File.Exists(Path.Combine(TempVar.ProjectPath, "OrangeSim.exe")));
            });
        }

        [Fact]
        public void Replace_AllDialogueTextAndNames()
        {
            EditorHost.Run(() =>
            {
                MapInfo map = storyWith("替换", "the moon is up", "no match", "moon and moon");
                Replace d = new Replace();
                d.txtSearchText.Text = "moon";
                d.txtReplace.Text = "sun";
                using (AcceptModals(5))                // 替换完成!共替换 2 处~
                    Press(d, "btnReplaceAll");
                // Every occurrence, including both in the third text, is replaced, and the text
                // with no match is left as it was.
                Assert.Equal(new[] { "the sun is up", "no match", "sun and sun" }, map.List.Select(e => e.Parameter[2]).ToArray());
            });
        }

        [Fact]
        public void Replace_IsOneStepOfUndo()
        {
            EditorHost.Run(() =>
            {
                storyWith("替换撤销", "the moon is up");
                // A second dialogue added before the replace must survive the undo, so a single
                // undo has to revert the replace and nothing more.
                EventClass.addEvent(new EventCommand(EventID.xs显示文章, 0, new[] { "", "255,255,255", "second", "", "0", "2", "2", "1", "2" }, 0, 0));
                Replace d = new Replace();
                d.txtSearchText.Text = "moon";
                d.txtReplace.Text = "sun";
                using (AcceptModals(5))
                    Press(d, "btnReplaceAll");
                Menu_F.cancel();                           // 撤销
                string[] texts = TempVar.Pdata.Story_tree.List[0].List.Select(e => e.Parameter[2]).ToArray();
                Assert.Contains("the moon is up", texts);
                Assert.Contains("second", texts);
            });
        }

        [Fact]
        public void Search_ListsTheDialoguesAndJumpsToOne()
        {
            EditorHost.Run(() =>
            {
                MapInfo map = storyWith("查找", "first line", "the moon is up", "last line");
                Search d = new Search();
                d.txtSearchText.Text = "moon";
                Press(d, "btnSearch");
                // The results window is not modal, so it is found among the open forms and closed
                // in the finally.
                SearchResult result = Application.OpenForms.OfType<SearchResult>().Single();
                try
                {
                    Assert.Equal(1, result.dataGridView1.Rows.Count);
                    // The row's text is the speaker and the dialogue joined by a full-width colon.
                    Assert.Equal("Alice：the moon is up", result.dataGridView1.Rows[0].Cells["colText"].Value);
                    result.dataGridView1.CurrentCell = result.dataGridView1.Rows[0].Cells["colText"];
                    result.function.goToEvent();       // what a double click does
                    Assert.Same(map, TempVar.MainForm.storyTree.function.getSelectMapInfo());
                    // Index 1 because the matched dialogue is the second command in the story.
                    Assert.Equal(1, TempVar.MainForm.eventPanel.eventListHard.SelectedIndex);
                }
                finally { result.Close(); }
            });
        }

        [Fact]
        public void Search_InASimpleStory_JumpsToTheRowOfTheDialogue()
        {
            EditorHost.Run(() =>
            {
                // showMap(false) opens a simple story in EventListEasy2. Two dialogues are added
                // with InsertItem(0, 0) called between them, and the match is expected on row 1.
                EventListTests.showMap(false);
                EventListEasy2 list = TempVar.MainForm.eventPanel.eventListEasy2;
                list.SelectedIndex = 0;
                EventClass.addEvent(EventListTests.text("first line"));
                list.function.InsertItem(0, 0);
                EventClass.addEvent(EventListTests.text("the moon is up"));
                Search d = new Search();
                d.txtSearchText.Text = "moon";
                Press(d, "btnSearch");
                SearchResult result = Application.OpenForms.OfType<SearchResult>().Single();
                try
                {
                    result.dataGridView1.CurrentCell = result.dataGridView1.Rows[0].Cells["colText"];
                    result.function.goToEvent();
                    Assert.Equal(1, list.SelectedIndex);   // one row holds its head and its text
                }
                finally { result.Close(); }
            });
        }

        [Fact]
        public void BatchImport_NamedLinesBecomeDialogues()
        {
            EditorHost.Run(() =>
            {
                MapInfo map = storyWith("导入");
                MessageAllInput2 d = new MessageAllInput2();
                d.Show();
                try
                {
                    // The expected result gives each bracketed name only to the line right after
                    // it and keeps the space inside the second name. The last line gets an empty
                    // speaker.
                    d.messageInput2_Setp_21.rtbText.Text = "【Alice】\n早上好。\n【Al ice】\n你好。\n旁白。";
                    // Sets 20 characters and 3 lines before moving on to the pages.
                    d.messageInput2_Setp_21.numericUpDown1.Value = 20;
                    d.messageInput2_Setp_21.numericUpDown2.Value = 3;
                    Press(d, "btnNextStep");           // the pages
                    Assert.Equal("完成", d.btnNextStep.Text);
                    Press(d, "btnNextStep");           // the events
                    // Until waits for ok to turn true, allowing the events to be added after Press
                    // returns.
                    Until(() => d.ok);
                }
                finally { if (!Closed(d)) d.Close(); }
                // Only dialogue commands are compared, so any other commands the import adds to
                // the story are ignored.
                List<EventCommand> texts = map.List.Where(e => e.Code == EventID.xs显示文章).ToList();
                Assert.Equal(new[] { "Alice", "Al ice", "" }, texts.Select(e => e.Parameter[0]).ToArray());
                Assert.Equal(new[] { "早上好。", "你好。", "旁白。" }, texts.Select(e => e.Parameter[2]).ToArray());
            });
        }

        [Fact]
        public void BatchImport_OnANewProjectStartsAt20CharactersBy2Lines_AndPastesNothingFromAnEmptyClipboard()
        {
            EditorHost.Run(() =>
            {
                storyWith("首次导入");
                MessageAllInput2 d = new MessageAllInput2();
                d.Show();
                try
                {
                    // A new project starts the import at 20 characters and 2 lines.
                    Assert.Equal(20, d.messageInput2_Setp_21.numericUpDown1.Value);
                    Assert.Equal(2, d.messageInput2_Setp_21.numericUpDown2.Value);
                    Clipboard.Clear();
                    d.messageInput2_Setp_21.rtbText.Text = "旁白。";
                    // toolPaste is private and reached through Field, and with the clipboard
                    // cleared the paste must leave the existing text as it is.
                    Field<ToolStripMenuItem>(d.messageInput2_Setp_21, "toolPaste").PerformClick();
                    Assert.Equal("旁白。", d.messageInput2_Setp_21.rtbText.Text);
                }
                finally { d.Close(); }
            });
        }
    }
}
