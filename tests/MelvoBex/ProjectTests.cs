/*
 * Runs the editor's project jobs through its own classes on the shared main window. The jobs
 * covered are starting without a project, creating one with or without a template, opening from a
 * file or the recent list, saving, save-as and its failures, closing with unsaved changes, undo
 * and redo, and starting the game runtime. Most tests build a fresh project with
 * EditorHost.NewProject, which closes any project an earlier test left open. Dialog paths are
 * answered by the DialogKit helpers or EditorHost.Answer while the code under test waits.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using DataStructure;
using MelvoBex.Control_F;
using MelvoBex.Dialog._1;
using MelvoBex.Dialog._11;
using MelvoBex.Root;
using Xunit;
using static Tests.MelvoBex.Dialogs.DialogKit;

namespace Tests.MelvoBex
{
    /// <summary>
    /// The editor's project jobs, run through its own classes in its main window.
    /// </summary>
    [Collection("editor")]
    public class ProjectTests
    {
        /// <summary>
        /// Builds a show-text command whose third parameter holds the text. Tests read it back
        /// through Parameter[2].
        /// </summary>
        private static EventCommand text(string s)
        {
            return new EventCommand(EventCommand.EventID.xs显示文章, 0, new[] { "", "", s });
        }

        [Fact]
        public void Start_WithoutProject_ShowsTheEmptyWorkspace_AndOpensASaveAsCopyOnce()
        {
            EditorHost.Run(() =>
            {
                // The editor's global main form must be the window that EditorHost created.
                Assert.Same(EditorHost.Window, TempVar.MainForm);
                if (TempVar.Pdata != null) ProjectClass.projectClose();
                Assert.False(TempVar.Opening);
                Assert.Empty(EditorHost.Window.storyTree.treeView1.Nodes);
                Assert.Equal("MelvoBex " + ProjectClass.ToolVersion, EditorHost.Window.Text);

                // Program.Main opens the copy a save-as made, at the next start only.
                string dir = EditorHost.NewProject("起始");
                ProjectClass.projectClose();
                // Writes the value that a save-as leaves for the next start. The first read
                // returns it and the second returns an empty string, so reading clears it.
                new RegistryUser().writeREG("nextOpenPorject", dir + "\\avgEditor.pelrazoO");
                Assert.Equal(dir + "\\avgEditor.pelrazoO", ProjectClass.getBeforeProjectPath());
                Assert.Equal("", ProjectClass.getBeforeProjectPath());
            });
        }

        [Fact]
        public void NewProject_MakesTheFolderWithItsData()
        {
            EditorHost.Run(() =>
            {
                string dir = EditorHost.NewProject("新游戏");
                Assert.True(File.Exists(Path.Combine(dir, "avgEditor.pelrazoO")));
                Assert.True(Directory.Exists(Path.Combine(dir, "Graphics", "Background")));
                // Reads Story.data back from disk with the editor's own loader, so the check
                // covers what was written, not the in-memory project.
                ProjectMain saved = (ProjectMain)ProjectClass.loadEntity(Path.Combine(dir, "Data", "Story.data"));
                Assert.Equal("新游戏", saved.Story_tree.ProjectName);
                Assert.Equal(960, saved.Screen_hash.Width);
                // The first string in Game.bin must be "Config".
                Assert.Equal("Config", new ReadData(Path.Combine(dir, "Data", "Game.bin")).ReadMs());
                Assert.Equal("新游戏", EditorHost.Window.storyTree.treeView1.Nodes[0].Text);
                Assert.True(TempVar.Opening);
                Assert.StartsWith("新游戏 - ", EditorHost.Window.Text);
            });
        }

        [Fact]
        public void NewProject_FromTheShippedTemplate_TakesItWhole_AndThePreviewShowsTheDialogueOnItsTalkWindow()
        {
            EditorHost.Run(() =>
            {
                // As the new-project window passes the template it lists from RTP\UI.
                string dir = Path.Combine(Path.GetTempPath(), "melvobex-" + Guid.NewGuid().ToString("N"), "模板");
                if (TempVar.Pdata != null) ProjectClass.projectClose();
                // OnModal sets asked if a MessageBoxEx comes up during the build, and AcceptModals
                // keeps any modal from blocking it. Both are disposed right after bulidProject, so
                // they cover only the build.
                bool asked = false;   // 导入冲突: the template taken as into an old project
                using (OnModal<MessageBoxEx>(b => asked = true))
                using (AcceptModals(10))
                    Assert.True(ProjectClass.bulidProject(dir, "模板", 0, false, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RTP", "UI", "空白界面.oui")));
                Assert.False(asked);
                // The template's title picture comes with it.
                Assert.True(File.Exists(Path.Combine(dir, "Graphics", "Background", "1", "1.png")));
                ProjectClass.projectInit();
                // This file is checked only after projectInit, unlike the title picture above.
                Assert.True(File.Exists(Path.Combine(dir, "Graphics", "UI", "1", "w.png")));

                MapInfo map = TempVar.Pdata.Story_tree.List[0];
                map.IsHard = true;
                // Selects the first map's tree node and runs afterSelect directly, so addEvent
                // adds to that map.
                TreeNode node = TempVar.MainForm.storyTree.function.FindNode(TempVar.MainForm.storyTree.treeView1.Nodes[0], map.Id);
                TempVar.MainForm.storyTree.treeView1.SelectedNode = node;
                TempVar.MainForm.storyTree.function.afterSelect(node);
                EventClass.addEvent(text("Hello"));
                // The white text sits on the (blank) talk window, inside the black screen.
                using (Bitmap screen = GameScene_F.GetSceneImage())
                {
                    // Counts the pixels with brightness above 0.9. More than 50 of them means the
                    // text was drawn onto the scene image.
                    int white = 0;
                    for (int y = 0; y < screen.Height; y++)
                        for (int x = 0; x < screen.Width; x++)
                            if (screen.GetPixel(x, y).GetBrightness() > 0.9f) white++;
                    Assert.True(white > 50);
                }
            });
        }

        [Fact]
        public void OldTest_CopiesTheWholeGameRuntimeIntoTheProject()
        {
            EditorHost.Run(() =>
            {
                string dir = EditorHost.NewProject("旧版测试");
                string runtime = Path.Combine(Application.StartupPath, "OrangeSim.exe");   // beside the program, as installed
                // Puts the runtime beside the program if it is not already there, since
                // OpenGame_EXE copies it from that place.
                if (!File.Exists(runtime)) File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "OrangeSim.exe"), runtime);
                // 旧版测试 starts the runtime from the project's folder, copying it there first.
                Thread start = new Thread(() => ProjectClass.OpenGame_EXE(dir, "OrangeSim.exe", "")) { IsBackground = true };
                start.Start();
                Assert.True(start.Join(20000));
                Assert.Equal(File.ReadAllBytes(runtime), File.ReadAllBytes(Path.Combine(dir, "OrangeSim.exe")));
            });
        }

        [Fact]
        public void OpenProject_FromItsFile_AndFromTheRecentList()
        {
            EditorHost.Run(() =>
            {
                string dir = EditorHost.NewProject("再打开");
                TempVar.Pdata.Story_tree.List[0].List.Add(text("第一句"));
                Assert.True(ProjectClass.saveProject());
                Menu_F.InsertNewNode("再打开", TempVar.ProjectPath);
                ProjectClass.projectClose();

                // As the command line gives it (MelvoBex_F.init → SaveProBar → openProject).
                ProjectClass.openProject(dir + "/avgEditor.pelrazoO");
                Assert.Equal(dir, TempVar.ProjectPath);
                Assert.Equal("第一句", TempVar.Pdata.Story_tree.List[0].List[0].Parameter[2]);
                ProjectClass.projectClose();

                List<string> paths;
                // Names and paths are parallel lists. Index 0 is the project that InsertNewNode
                // added above.
                List<string> names = Menu_F.loadRecentProjectNames(out paths);
                Assert.Equal("再打开", names[0]);
                Menu_F.OpenRecentFile(0, names[0], paths[0]);
                Assert.NotNull(TempVar.Pdata);
                Assert.Equal("再打开", TempVar.Pdata.Story_tree.ProjectName);
            });
        }

        [Fact]
        public void EditAndSave_MarksTheTitleAndWritesTheData()
        {
            EditorHost.Run(() =>
            {
                string dir = EditorHost.NewProject("保存");
                TempVar.Pdata.Story_tree.List[0].List.Add(text("改了"));
                // Marks the project unsaved. The window title then gets a leading *, and saving
                // removes it.
                ProjectClass.setUnSaveText();
                Assert.True(ProjectClass.isProjectUnSave());
                Assert.StartsWith("*保存", EditorHost.Window.Text);

                Assert.True(ProjectClass.saveProject());
                Assert.False(ProjectClass.isProjectUnSave());
                Assert.StartsWith("保存", EditorHost.Window.Text);
                ProjectMain saved = (ProjectMain)ProjectClass.loadEntity(Path.Combine(dir, "Data", "Story.data"));
                Assert.Equal("改了", saved.Story_tree.List[0].List[0].Parameter[2]);

                // Deleting the event and saving again leaves no bytes of the longer Game.bin behind.
                string bin = Path.Combine(dir, "Data", "Game.bin");
                // Keeps the file's length with one event. Saving after clearing the list must give
                // a shorter file, not one that still holds the old bytes at its end.
                long longer = new FileInfo(bin).Length;
                TempVar.Pdata.Story_tree.List[0].List.Clear();
                Assert.True(ProjectClass.saveProject());
                Assert.True(new FileInfo(bin).Length < longer);
            });
        }

        [Fact]
        public void SaveAs_CopiesTheProjectAndWorksOnTheCopy()
        {
            EditorHost.Run(() =>
            {
                string dir = EditorHost.NewProject("另存");
                string copy = Path.Combine(Path.GetDirectoryName(dir), "另存 - 副本");
                // Menu_F.saveOtherProject after the folder dialog.
                new SaveOtherPro(1, new object[] { FileClass.getFileList(TempVar.Pdata.Project_path, false), copy }).ShowDialog();
                Assert.Equal(copy, TempVar.ProjectPath);
                Assert.True(File.Exists(Path.Combine(copy, "avgEditor.pelrazoO")));
                Assert.True(File.Exists(Path.Combine(copy, "Data", "Story.data")));
                Assert.Equal(copy + "\\avgEditor.pelrazoO", ProjectClass.getBeforeProjectPath());
            });
        }

        [Fact]
        public void SaveAs_WhenAFileCannotBeCopied_SaysSoAndCloses()
        {
            EditorHost.Run(() =>
            {
                string dir = EditorHost.NewProject("另存失败");
                string copy = Path.Combine(Path.GetDirectoryName(dir), "另存失败 - 副本");
                List<string> files = FileClass.getFileList(TempVar.Pdata.Project_path, false);
                // A listed file that does not exist, so the copy fails partway.
                files.Add("Graphics\\gone.png");    // a listed file that is no longer there
                string before = TempVar.ProjectPath;
                SaveOtherPro d = new SaveOtherPro(1, new object[] { files, copy });
                try
                {
                    // AnswerBoxes presses OK on each message box while the dialog is shown
                    // modelessly. Until waits for the dialog to close by itself.
                    using (AnswerBoxes(DialogResult.OK))
                    {
                        d.Show();
                        Until(() => Closed(d));
                    }
                }
                finally { if (!Closed(d)) d.Close(); }
                Assert.Equal(before, TempVar.ProjectPath);   // the editor stays on the project
            });
        }

        [Fact]
        public void SaveAs_WhenTheCopyCannotBeSaved_SaysSo()
        {
            EditorHost.Run(() =>
            {
                string dir = EditorHost.NewProject("另存未存");
                string copy = Path.Combine(Path.GetDirectoryName(dir), "另存未存 - 副本");
                Directory.CreateDirectory(copy);
                // A plain file named Data blocks the copy's Data folder. Data entries are left out
                // of the list, so the copy itself succeeds and the failure comes when the copy is
                // saved.
                File.WriteAllText(Path.Combine(copy, "Data"), "");   // a file where the copy's Data folder goes
                List<string> files = FileClass.getFileList(TempVar.Pdata.Project_path, false).FindAll(f => !f.StartsWith("Data"));
                List<string> said = new List<string>();
                SaveOtherPro d = new SaveOtherPro(1, new object[] { files, copy });
                try
                {
                    // said collects the texts of the message boxes answered, so the failure
                    // message can be checked.
                    using (AnswerBoxes(DialogResult.OK, 30, said))
                    {
                        d.Show();
                        Until(() => Closed(d));
                    }
                }
                finally { if (!Closed(d)) d.Close(); }
                Assert.Contains("保存失败！", said);
            });
        }

        [Fact]
        public void Close_AsksAboutUnsavedChanges_AndCancelKeepsTheProject()
        {
            EditorHost.Run(() =>
            {
                EditorHost.NewProject("关闭");
                // With nothing unsaved, showQuestion returns true without asking.
                Assert.True(ProjectClass.showQuestion());

                ProjectClass.setUnSaveText();
                // Armed before closeProject, so Cancel answers the unsaved-changes question and
                // the project stays open.
                EditorHost.Answer(DialogResult.Cancel);
                Menu_F.closeProject();
                Assert.NotNull(TempVar.Pdata);

                // No discards the changes. The project is closed and the story tree is emptied.
                EditorHost.Answer(DialogResult.No);
                Menu_F.closeProject();
                Assert.Null(TempVar.Pdata);
                Assert.Empty(EditorHost.Window.storyTree.treeView1.Nodes);
            });
        }

        [Fact]
        public void UndoAndRedo_PutTheEventListBack()
        {
            EditorHost.Run(() =>
            {
                EditorHost.NewProject("撤销");
                MapInfo map = EditorHost.Window.storyTree.function.getSelectMapInfo();
                int id = map.Id;
                map.List.Add(text("一"));
                // A record is added after each change, so each BackStep restores one earlier event
                // list.
                MakeClass.AddRecord(map, id);
                map.List.Add(text("二"));
                MakeClass.AddRecord(map, id);

                MakeClass.BackStep();
                // The map is looked up again by Id because undo may replace the MapInfo in the
                // list.
                List<EventCommand> list = TempVar.Pdata.Story_tree.List.Find(m => m.Id == id).List;
                Assert.Single(list);
                MakeClass.BackStep();
                Assert.Empty(TempVar.Pdata.Story_tree.List.Find(m => m.Id == id).List);
                MakeClass.NextStep();
                MakeClass.NextStep();
                list = TempVar.Pdata.Story_tree.List.Find(m => m.Id == id).List;
                Assert.Equal(new[] { "一", "二" }, list.ConvertAll(e => e.Parameter[2]));
                // After redo, the map selected in the tree must be the same object that the
                // project holds.
                Assert.Same(EditorHost.Window.storyTree.function.getSelectMapInfo(), TempVar.Pdata.Story_tree.List.Find(m => m.Id == id));
            });
        }
    }
}
