/*
 * Runs the UI export dialogs and the cover-template dialogs inside EditorHost.Run, each test in a
 * freshly made project. UIOutBox writes an .oui file only after every picture it reports missing
 * exists, and the first test supplies those pictures as small PNGs. UIExOutBox gathers extra
 * buttons and pictures into otherBtnIndexs and otherPicName. The cover tests write a template with
 * writeTemplate, point WebClass.BASE_CG_URL at the fixture's BaseUrl and reset TempVar.Cache. They
 * then drive TitleSelect and the TitleMake dialog it opens, calling templatesRead before the list
 * is read or the window closed. Modal boxes are answered by DialogKit's OnModal and AnswerBoxes
 * scopes, which are opened before the press that raises them.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using DataStructure;
using MelvoBex.Dialog._1;
using MelvoBex.Dialog._11;
using MelvoBex.Dialog._2;
using MelvoBex.Dialog._7;
using MelvoBex.Mall;
using MelvoBex.Root;
using Tests.WebStandIn;
using TitleTool;
using TitleTool.Model;
using Xunit;
using static Tests.MelvoBex.Dialogs.DialogKit;

namespace Tests.MelvoBex.Dialogs
{
    /// <summary>
    /// UI export, and the cover: a template (.ovg, TitleTool's layers) picked in TitleSelect and made
    /// into the title picture by TitleMake; the template list is asked of the web stand-in.
    /// </summary>
    [Collection("editor")]
    public class ExportAndCoverTests : IClassFixture<WebStandInFixture>
    {
        /// <summary>
        /// xUnit supplies this once per class through IClassFixture, and its BaseUrl is what the
        /// cover tests hand to WebClass.
        /// </summary>
        private readonly WebStandInFixture web;

        public ExportAndCoverTests(WebStandInFixture web)
        {
            this.web = web;
        }

        [Fact]
        public void UIExport_WritesTheChosenScreensToAnOuiFile()
        {
            EditorHost.Run(() =>
            {
                string dir = EditorHost.NewProject("导出");
                string file = Path.Combine(dir, "主题.oui");
                UIOutBox d = new UIOutBox();
                d.Show();
                try
                {
                    d.txtPath.Text = file;
                    d.txtUIName.Text = "主题";
                    // Ticks the first screen in the grid as one to export.
                    d.dataGridView1.Rows[0].Cells[0].Value = true;

                    // The project has none of its UI's pictures (no RTP copied): the export lists them
                    // and stops; the user adds them and exports again.
                    string[] missing = null;
                    // The big message box's text is split into lines with the blank ones dropped,
                    // leaving one relative picture path per entry.
                    using (OnModal<MessageBoxEx_Big>(b => { missing = b.MessageInfo.Text.Split('\n').Where(l => l.Trim() != "").ToArray(); b.Close(); }))
                    using (AnswerBoxes(DialogResult.OK))   // 导出失败！
                        Press(d, "btnOk");
                    // A non-empty list confirms the fresh project lacks the UI's pictures, and
                    // that failed pass writes no file.
                    Assert.NotEmpty(missing);
                    Assert.False(File.Exists(file));
                    foreach (string m in missing)
                    {
                        // Listed paths use backslashes, so they are converted to the running
                        // platform's separator and rooted in the project folder. The folder and a
                        // 4x4 PNG are then created at that path.
                        string path = Path.Combine(dir, m.Trim().Replace('\\', Path.DirectorySeparatorChar));
                        Directory.CreateDirectory(Path.GetDirectoryName(path));
                        using (Bitmap b = new Bitmap(4, 4)) b.Save(path, System.Drawing.Imaging.ImageFormat.Png);
                    }
                    using (AnswerBoxes(DialogResult.OK))   // 导出成功！
                        Press(d, "btnOk");
                    // After a successful export the dialog has closed itself, and the finally
                    // closes it only when an earlier assertion left it open.
                    Assert.True(Closed(d));
                }
                finally { if (!Closed(d)) d.Close(); }
                Assert.True(new FileInfo(file).Length > 0);
            });
        }

        [Fact]
        public void UIExport_ExtraButtonsAndPicturesArePicked()
        {
            EditorHost.Run(() =>
            {
                string dir = EditorHost.NewProject("额外");
                Directory.CreateDirectory(Path.Combine(dir, "Graphics", "Other"));
                // An 8x8 PNG under Graphics/Other gives the picture page an entry whose name ends
                // in badge.
                using (Bitmap b = new Bitmap(8, 8)) b.Save(Path.Combine(dir, "Graphics", "Other", "badge.png"));
                UIExOutBox d = new UIExOutBox();
                d.Show();
                try
                {
                    d.dataListBtn.ClearSelected();         // a multi-select list: the first button starts selected
                    d.dataListBtn.SelectedIndex = 1;
                    Press(d, "btnAdd");                // the button page
                    d.tabControl1.SelectedIndex = 1;
                    // The entry is found by its text suffix, so its place among the listed
                    // pictures doesn't matter. Listed names end in badge without an extension,
                    // while otherPicName ends in badge.png.
                    d.listBoxPic.SelectedIndex = d.listBoxPic.Items.Cast<object>().ToList().FindIndex(i => i.ToString().EndsWith("badge"));
                    Press(d, "btnAdd");                // the picture page
                    Press(d, "btnOk");
                }
                finally { if (!Closed(d)) d.Close(); }
                Assert.True(d.isOk);
                // Only the second button, index 1, was added.
                Assert.Equal(new[] { 1 }, d.otherBtnIndexs);
                Assert.EndsWith("badge.png", d.otherPicName.Single());
            });
        }

        [Fact]
        public void UIExport_DeletingNonAdjacentPickedButtons_RemovesOnlyThose()
        {
            EditorHost.Run(() =>
            {
                EditorHost.NewProject("删除");
                UIExOutBox d = new UIExOutBox();
                d.Show();
                try
                {
                    d.dataListBtn.ClearSelected();
                    // Buttons 0, 1 and 2 are added, then picked rows 0 and 2 are removed together.
                    // The remaining index 1 shows that removing one row does not shift which row
                    // the other selection refers to.
                    for (int i = 0; i < 3; i++) d.dataListBtn.SetSelected(i, true);
                    Press(d, "btnAdd");
                    d.dataListBtnSelect.ClearSelected();
                    d.dataListBtnSelect.SetSelected(0, true);
                    d.dataListBtnSelect.SetSelected(2, true);
                    Press(d, "btnDel");
                    Assert.Equal(new[] { 1 }, d.otherBtnIndexs);
                }
                finally { if (!Closed(d)) d.Close(); }
            });
        }

        /// <summary>
        /// A cover template: a background, a portrait and, for each name length, a group of letter slots.
        /// </summary>
        private static void writeTemplate(string path)
        {
            // The 960x540 background is the size the cover test later expects the made title
            // picture to have.
            Bitmap back = new Bitmap(960, 540);
            using (Graphics g = Graphics.FromImage(back)) g.Clear(Color.MidnightBlue);
            Bitmap half = new Bitmap(200, 400);
            using (Graphics g = Graphics.FromImage(half)) g.Clear(Color.Pink);
            List<ImageView> layers = new List<ImageView>
            {
                new ImageView { Name = "背景", Width = 960, Height = 540, Image = back, Opacity = 255, Visible = true, ZIndex = 1, ItemType = ItemContainerType.Bg, ZoomX = 1, ZoomY = 1 },
                new GroupImageView { Name = "立绘", isHalfs = true, Visible = true, ZIndex = 2, Childrens = new List<ImageView>
                    { new ImageView { Name = "少女", Left = 680, Top = 140, Width = 200, Height = 400, Image = half, Opacity = 255, Visible = true, ZIndex = 3, ItemType = ItemContainerType.HalfImg, ZoomX = 1, ZoomY = 1 } } },
            };
            List<ImageView> groups = new List<ImageView>();
            // Builds one letter group for each name length from 1 to 6, with each slot 56 wide
            // starting at x 60, so a group of n letters spans 60 to 60 + 56n. Only the four-letter
            // group is visible, matching the four letters of the game name typed in the cover
            // test.
            for (int n = 1; n <= 6; n++)
            {
                List<ImageView> letters = new List<ImageView>();
                for (int i = 0; i < n; i++)
                    letters.Add(new TextImageView { Name = "字" + i, Text = "字", TextFont = new Font(FontFamily.GenericSansSerif, 40f), ForeBrush = Color.White,
                        Left = 60 + i * 56, Top = 180, Width = 56, Height = 64, Visible = true, ZIndex = 10 + i, ItemType = ItemContainerType.TextImg, ZoomX = 1, ZoomY = 1 });
                groups.Add(new GroupImageView { Name = n + "字", isTexts = true, Visible = n == 4, ZIndex = 5, Childrens = letters });
            }
            layers.Add(new GroupImageView { Name = "标题文字", isTexts = true, Visible = true, ZIndex = 4, Childrens = groups });
            // The layer list is written with BinaryFormatter, so every layer type in it must be
            // serializable for the file to be written.
            using (FileStream s = new FileStream(path, FileMode.Create)) new BinaryFormatter().Serialize(s, layers);
        }

        /// <summary>
        /// Waits for TitleSelect's own thread that reads the templates' pictures: the window closed
        /// while it runs makes its setBar throw on that thread, which ends the test run, and under
        /// Mono the next test drawing text at the same time can corrupt the font library's lists.
        /// </summary>
        private static void templatesRead(TitleSelect d)
        {
            // Reads threadRead from the private function object. A null thread and a finished one
            // both end the wait, because ?. then yields null or false, neither of which equals
            // true.
            Until(() => Field<System.Threading.Thread>(Field<object>(d, "function"), "threadRead")?.IsAlive != true);
        }

        [Fact]
        public void Cover_TemplatePickedAndTitleMadeWithTheGameName()
        {
            EditorHost.Run(() =>
            {
                string dir = EditorHost.NewProject("封面");
                WebClass.BASE_CG_URL = web.BaseUrl;      // the template list (none on the stand-in: the local one is shown)
                TempVar.Cache = new ResCache();
                // The template goes in RTP/Template under the application folder, where the test
                // expects TitleSelect to list it. The finally deletes it again so other tests
                // don't see it.
                string templates = Path.Combine(Application.StartupPath, "RTP", "Template");
                Directory.CreateDirectory(templates);
                string template = Path.Combine(templates, "test-cover.ovg");
                writeTemplate(template);
                // TitleSelect is given a deep copy of the project's system data, stored in
                // SystemWin.systemData, rather than TempVar.Pdata.System itself.
                SystemWin.systemData = (SystemData)ProjectClass.DeepCopy(TempVar.Pdata.System);
                TitleSelect d = new TitleSelect(SystemWin.systemData);
                d.Show();
                // Waits for the read thread before the template list is inspected or the window
                // closed.
                templatesRead(d);
                try
                {
                    object f = Field<object>(d, "function");
                    List<string> listed = Field<List<string>>(f, "templatePathList");
                    Assert.Contains(listed, p => p.EndsWith("test-cover.ovg"));
                    // TitleMake opens modally during openTemplate, so its handler types a
                    // four-letter game name and accepts before the reflected call returns. The
                    // save message that follows is answered OK, and openTemplate, being private,
                    // is called through GetMethod with the template path.
                    using (OnModal<TitleMake>(t =>
                    {
                        Field<TextBox>(t, "txtGameName").Text = "Moon";
                        Press(t, "btnOk");           // 就用他了
                    }))
                    using (AnswerBoxes(DialogResult.OK))   // 保存成功！
                        f.GetType().GetMethod("openTemplate", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { template });
                }
                finally
                {
                    if (!Closed(d)) d.Close();
                    File.Delete(template);
                }
                // The title is saved as Title_1.jpg under Graphics/Background, at the template's
                // 960x540 size.
                Assert.EndsWith("Title_1.jpg", d.newTitle);
                using (Image title = Image.FromFile(Path.Combine(dir, "Graphics", "Background", "Title_1.jpg")))
                    Assert.Equal(new Size(960, 540), title.Size);
            });
        }

        [Fact]
        public void Cover_ImportedTemplateIsKeptInTheList()
        {
            EditorHost.Run(() =>
            {
                // The source file is written into the project folder, outside RTP/Template, and
                // the import is expected to copy it to the path held in kept.
                string source = Path.Combine(EditorHost.NewProject("导入"), "imported-cover.ovg");   // as TitleTool exports it
                WebClass.BASE_CG_URL = web.BaseUrl;
                TempVar.Cache = new ResCache();
                writeTemplate(source);
                string kept = Path.Combine(Application.StartupPath, "RTP", "Template", "imported-cover.ovg");
                SystemWin.systemData = (SystemData)ProjectClass.DeepCopy(TempVar.Pdata.System);
                TitleSelect d = new TitleSelect(SystemWin.systemData);
                d.Show();
                templatesRead(d);
                try
                {
                    // Two modal handlers are open during the import. One closes the TitleMake the
                    // import opens without making a title, and the other reaches Mono's file
                    // dialog through its owner field, types the source path and presses its open
                    // button.
                    using (OnModal<TitleMake>(t => t.Close()))  // the imported template opens once
                    using (OnModal<Form>(f =>                   // Mono's file dialog: the file typed in, 打开
                    {
                        FileDialog open = Field<FileDialog>(f, "owner");
                        Field<ComboBox>(open, "fileNameComboBox").Text = source;
                        Press(open, "openSaveButton");
                    }))
                        Press(d, "btnImport");
                    templatesRead(d);                           // the list read again
                    // The copy now exists in RTP/Template, and the list read again holds it.
                    Assert.True(File.Exists(kept));
                    Assert.Contains(Field<List<string>>(Field<object>(d, "function"), "templatePathList"), p => p.EndsWith("imported-cover.ovg"));
                }
                finally
                {
                    if (!Closed(d)) d.Close();
                    // Deleting the copy leaves the template folder as it was for the other tests.
                    File.Delete(kept);
                }
            });
        }
    }
}
