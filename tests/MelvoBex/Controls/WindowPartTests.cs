/*
 * Drives parts of the main window on the editor thread. GameScene_F.getPictures turns event lists
 * into picture state. The SystemWin settings tabs save into the project on OK. The save
 * thumbnail's edge handles resize it, and the help, size, mode and resource-list commands are
 * checked too. Pages are located with Controls.Find by name and type. Private fields are read with
 * DialogKit.Field, and protected On* handlers are invoked through reflection. Most tests first
 * build state with EditorHost.NewProject or EventListTests.showMap, because TempVar's project, map
 * and main window are what every page reads.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DataStructure;
using MelvoBex.Control.SystemData;
using MelvoBex.Control_F;
using MelvoBex.Dialog._2;
using MelvoBex.Dialog._6;
using MelvoBex.Root;
using Tests.MelvoBex.Dialogs;
using Xunit;
using static DataStructure.EventCommand;
using Title = MelvoBex.Control.SystemData.Title;
using Message = MelvoBex.Control.SystemData.Message;
using File = MelvoBex.Control.SystemData.File;

namespace Tests.MelvoBex.Controls
{
    /// <summary>
    /// The scene preview, the game settings tabs and the menu commands of the main window.
    /// </summary>
    [Collection("editor")]
    public class WindowPartTests
    {
        /// <summary>
        /// Builds a picture event with eleven parameters: picture number at 0, file at 1, x at 3,
        /// and 100 at 5 and 6. The zoom test later replaces 5 and 6 and reads them as width and
        /// height percent.
        /// </summary>
        private static EventCommand picture(EventID code, string no, string file, int x)
        {
            return new EventCommand(code, 0, new[] { no, file, "0", x + "", "0", "100", "100", "255", "0", "", "2" });
        }

        [Fact]
        public void ScenePreview_ShowsThePicturesUpToTheSelectedEvent()
        {
            EditorHost.Run(() =>
            {
                List<EventCommand> list = new List<EventCommand>
                {
                    picture(EventID.xs显示图片, "2", "Background\\a.png", 0),
                    picture(EventID.xs显示图片, "3", "Half\\b.png", 10),
                    picture(EventID.yd移动图片, "3", "Half\\b.png", 40),
                    new EventCommand(EventID.dc淡出图片, 0, new[] { "2", "" })
                };
                // The second argument is how many events from the top are applied. With 2,
                // pictures 2 and 3 are both shown, keyed by number, and picture 3 still has x 10.
                Assert.Equal(new[] { 2, 3 }, GameScene_F.getPictures(list, 2).Keys.ToArray());
                Assert.Equal(10, GameScene_F.getPictures(list, 2)[3].x);
                // With 3, the move event is applied too, so picture 3 is at x 40.
                Assert.Equal(40, GameScene_F.getPictures(list, 3)[3].x);
                // With 4, the fade removes picture 2's key and leaves only 3.
                Assert.Equal(new[] { 3 }, GameScene_F.getPictures(list, 4).Keys.ToArray());

                // In the window the preview follows the advanced list's selection.
                MapInfo map = EventListTests.showMap(true);
                map.List.AddRange(list);
                TempVar.MainForm.eventPanel.eventListHard.function.setTag(map.List, true);
                // setTag loads the map's events into the advanced list. Selecting row 0 gives the
                // preview an event to draw up to.
                TempVar.MainForm.eventPanel.eventListHard.function.selectItems(0);
                Assert.NotNull(GameScene_F.GetSceneImage());
                // The preview bitmap is as wide as the project's screen.
                Assert.Equal(TempVar.Pdata.Screen_hash.Width, GameScene_F.GetSceneImage().Width);
            });
        }

        [Fact]
        public void SettingsTabs_ShowTheDataAndSaveWhatIsChanged()
        {
            EditorHost.Run(() =>
            {
                EditorHost.NewProject("设置");
                // Opened with 0, the window starts on its first tab, where the title page lives.
                SystemWin win = new SystemWin(0);
                win.Show();
                Title title = win.Controls.Find("title1", true).OfType<Title>().Single();
                Assert.Equal(SystemWin.systemData.Title.ButtonsEx[0].X, (int)title.startX.Value);
                // The +7 is not checked on its own. The systemData value read just before OK is
                // what the project must hold after OK, whatever the title page wrote back.
                title.startX.Value += 7;

                win.tabControl1.SelectedIndex = 2;
                Message message = win.Controls.Find("message1", true).OfType<Message>().Single();
                // Assert.Same shows that the message page edits systemData.Talk itself, not a copy
                // of it.
                Assert.Same(SystemWin.systemData.Talk, message.tempData);

                win.tabControl1.SelectedIndex = 6;
                File file = win.Controls.Find("file1", true).OfType<File>().Single();
                Assert.Equal(SystemWin.systemData.Sldata.Max, (int)file.nudMaxSave.Value);
                // The 3 typed here must reach Pdata.System.Sldata.Max after OK.
                file.nudMaxSave.Value = 3;

                win.tabControl1.SelectedIndex = 7;
                SystemMenuWin menu = win.Controls.Find("systemMenu1", true).OfType<SystemMenuWin>().Single();
                // Unchecking full screen must save as FullScreenEx.Index 0.
                menu.chbFull.Checked = false;

                int x = SystemWin.systemData.Title.ButtonsEx[0].X;
                ((System.Windows.Forms.Button)win.Controls.Find("btnOk", true)[0]).PerformClick();
                Assert.Equal(x, TempVar.Pdata.System.Title.ButtonsEx[0].X);
                Assert.Equal(3, TempVar.Pdata.System.Sldata.Max);
                Assert.Equal(0, TempVar.Pdata.System.SystemMenu.FullScreenEx.Index);
            });
        }

        [Fact]
        public void SaveThumbnail_DraggedByItsBottomOrLeftEdge_GrowsInBothSizesAndKeepsTheOtherEdge()
        {
            EditorHost.Run(() =>
            {
                EditorHost.NewProject("缩略图");
                SystemWin win = new SystemWin(0);
                win.Show();
                win.tabControl1.SelectedIndex = 6;
                File file = win.Controls.Find("file1", true).OfType<File>().Single();
                file.chbShowPic.Checked = true;
                // minPicV, zoom and d_x are private fields of the save page's function object. The
                // thumbnail's numbers are game pixels, and the picture box draws them scaled by
                // zoom and shifted right by d_x.
                ViewportBitmap pic = DialogKit.Field<ViewportBitmap[]>(file.function, "minPicV")[0];
                float zoom = DialogKit.Field<float>(file.function, "zoom");
                int d_x = DialogKit.Field<int>(file.function, "d_x");
                int width = pic.width, height = pic.height, top = pic.y;
                // The save page's thumbnail keeps its proportions. The middle of its bottom edge, pressed and dragged 20 pixels down.
                int x = d_x + (int)((pic.x + pic.width / 2) * zoom), y = (int)((pic.y + pic.height) * zoom);
                mouse(file.pictureBox1, "OnMouseDown", x, y);
                mouse(file.pictureBox1, "OnMouseMove", x, y + 20);
                mouse(file.pictureBox1, "OnMouseUp", x, y + 20);
                // Because proportions are kept, dragging the bottom edge down grows both the
                // height and the width, while the top stays at the same y.
                Assert.True(pic.height > height);
                Assert.True(pic.width > width);
                Assert.Equal(top, pic.y);

                // Then the middle of its left edge, dragged left 10 and then 20 pixels: the right
                // edge stays.
                width = pic.width;
                height = pic.height;
                // right is taken before the drag, in game pixels, so the assertion can show that
                // the left drag moved only the left edge.
                int right = pic.x + pic.width;
                // The +1 puts the press one pixel inside the left edge's mapped position rather
                // than on or outside the boundary.
                x = d_x + (int)(pic.x * zoom) + 1;
                y = (int)((pic.y + pic.height / 2) * zoom);
                mouse(file.pictureBox1, "OnMouseDown", x, y);
                mouse(file.pictureBox1, "OnMouseMove", x - 10, y);
                // The second move goes to 20 pixels left of the press, not 20 more. If moves were
                // added up, the width would grow by 30/zoom instead of 20/zoom.
                mouse(file.pictureBox1, "OnMouseMove", x - 20, y);
                mouse(file.pictureBox1, "OnMouseUp", x - 20, y);
                Assert.Equal(right, pic.x + pic.width);
                // The allowed range is 19/zoom to 21/zoom, each truncated. With zoom 0.5 the width
                // must grow by 38 to 42 game pixels, which allows for rounding at both ends.
                Assert.InRange(pic.width - width, (int)(19 / zoom), (int)(21 / zoom));
                Assert.True(pic.height > height);
                win.Close();
            });
        }

        /// <summary>
        /// Raises on by invoking the protected Control method of that name, always with the left
        /// button and one click. Handlers therefore run without a real pointer or message loop.
        /// </summary>
        private static void mouse(System.Windows.Forms.Control c, string on, int x, int y)
        {
            typeof(System.Windows.Forms.Control).GetMethod(on, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(c, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
        }

        [Fact]
        public void MessagePreview_ItsSettingsPanelTakesClicks()
        {
            EditorHost.Run(() =>
            {
                EditorHost.NewProject("预览");
                SystemWin win = new SystemWin(0);
                win.Show();
                win.tabControl1.SelectedIndex = 2;
                Message message = win.Controls.Find("message1", true).OfType<Message>().Single();
                CheckBox face = null;
                // The body runs when LookBig opens its modal preview. It finds the setPreview
                // form, clicks its face box and waits up to 200 × 10 ms for the box to clear. It
                // then closes the preview, and only then does LookBig return.
                using (DialogKit.OnModal<Form>(preview =>
                {
                    face = Application.OpenForms.OfType<setPreview>().Single().chbFace;
                    DialogKit.XClick(face);                // 显示头像
                    for (int i = 0; i < 200 && face.Checked; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(10); }
                    preview.Close();
                }))
                    message.function.LookBig();             // 预览
                // face must be unchecked once the preview is gone; the wait loop above ends early
                // as soon as it is.
                Assert.False(face.Checked);
                win.Close();
            });
        }

        [Fact]
        public void MessageTab_OpensWhenItsChoiceButtonIsPastTheButtonList()
        {
            EditorHost.Run(() =>
            {
                EditorHost.NewProject("选项");
                // Sets SelectPic two past the end of Buttons, an index that has no button behind
                // it.
                TempVar.Pdata.System.Talk.SelectPic = TempVar.Pdata.System.Buttons.Count + 2;
                SystemWin win = new SystemWin(0);
                win.Show();
                try
                {
                    win.tabControl1.SelectedIndex = 2;
                    Message message = win.Controls.Find("message1", true).OfType<Message>().Single();
                    // The page must open with an empty choice-button text instead of failing on
                    // that index. finally closes the window even when this assertion fails.
                    Assert.Equal("", message.textButton1.TextEX);
                }
                finally
                {
                    win.Close();
                }
            });
        }

        [Fact]
        public void SettingsOk_OnTheAttributesTab_ClosesWhenItsTemplateChooserWasCancelled()
        {
            EditorHost.Run(() =>
            {
                EditorHost.NewProject("属性");
                SystemWin win = new SystemWin(0);
                win.Show();
                // Choosing tab 9 opens the template chooser. Cancelling it must leave the
                // attributes page disabled.
                using (DialogKit.OnModal<AttriutesPageFileDialog>(d => d.DialogResult = DialogResult.Cancel))
                    win.tabControl1.SelectedIndex = 9;
                Assert.False(win.Controls.Find("attributesPage1", true)[0].Enabled);
                // Message boxes raised during OK are answered OK, so a disabled page does not keep
                // the window open.
                using (DialogKit.AnswerBoxes(DialogResult.OK, 5))
                    ((System.Windows.Forms.Button)win.Controls.Find("btnOk", true)[0]).PerformClick();
                Assert.True(DialogKit.Closed(win));
            });
        }

        [Fact]
        public void AttributesDetails_NamesAndVariablesReachTheSavedUIData()
        {
            onAttributesPage(page =>
            {
                // Two attributes, so the details dialog lays out two name boxes and two variable
                // buttons.
                page.nudAttributeCount.Value = 2;          // 属性总数
                using (DialogKit.OnModal<AttributesPageDetails>(d =>
                {
                    // The details dialog holds a single Panel with a TextBox per name and a
                    // TextButton per variable, in attribute order.
                    Control list = d.Controls.OfType<Panel>().Single();
                    TextBox[] names = list.Controls.OfType<TextBox>().ToArray();
                    TextButton[] vars = list.Controls.OfType<TextButton>().ToArray();
                    names[0].Text = "Alpha";
                    names[1].Text = "Beta";
                    // Element 0 of returns is the variable number; 4 and 9 must come back as each
                    // attribute's Attribute.
                    vars[0].returns = new[] { "4", "" };
                    vars[1].returns = new[] { "9", "" };
                    DialogKit.Click(d.Controls.OfType<System.Windows.Forms.Button>().First(b => b.Text == "确定"));
                }))
                    DialogKit.Press(page, "btnDetail");   // 详细设置
                // The result is read from the Attributes entry of systemData's CUIList, which is
                // where the page keeps it before the window's OK.
                ChaAttributes saved = SystemWin.systemData.CUIList.First(u => u.Type == CustomUIData.customUIType.Attributes).ChaAttributes;
                Assert.Equal(new[] { "Alpha", "Beta" }, saved.ChaAttributesList.Select(a => a.Name).ToArray());
                Assert.Equal(new[] { 4, 9 }, saved.ChaAttributesList.Select(a => a.Attribute).ToArray());
            });
        }

        [Fact]
        public void AttributesCount_TypedSeveralAboveOrBelow_LaysOutThatManyAttributes()
        {
            onAttributesPage(page =>
            {
                page.nudAttributeCount.Value = 2;
                // Going from 2 to 6 is a single jump of four, as typing gives, rather than four
                // steps. The page must still lay out exactly six; going down to 3 is a drop of
                // three.
                page.nudAttributeCount.Value = 6;          // typed, not stepped
                ChaAttributes saved = SystemWin.systemData.CUIList.First(u => u.Type == CustomUIData.customUIType.Attributes).ChaAttributes;
                Assert.Equal(6, saved.ChaAttributesList.Count);
                page.nudAttributeCount.Value = 3;
                Assert.Equal(3, saved.ChaAttributesList.Count);
            });
        }

        /// <summary>
        /// Runs body on 属性界面 of a new project's settings window, the attribute screen template of the
        /// program's RTP chosen as 属性界面 offers it.
        /// </summary>
        private static void onAttributesPage(System.Action<AttributesPage> body)
        {
            EditorHost.Run(() =>
            {
                EditorHost.NewProject("属性");
                // The chooser lists templates under Application.StartupPath's RTP folder. The
                // template is copied there from the test output folder, overwriting any copy, and
                // deleted in finally.
                string template = Path.Combine(Application.StartupPath, "RTP", "UIEX", "AttributesPage", "人物属性界面.ouiex");
                Directory.CreateDirectory(Path.GetDirectoryName(template));
                System.IO.File.Copy(Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "RTP", "UIEX", "AttributesPage", "人物属性界面.ouiex"), template, true);
                SystemWin win = new SystemWin(0);
                win.Show();
                try
                {
                    // Choosing tab 9 opens the template chooser; answering OK applies the
                    // template, so body gets a filled, enabled page.
                    using (DialogKit.OnModal<AttriutesPageFileDialog>(d => d.DialogResult = DialogResult.OK))
                        win.tabControl1.SelectedIndex = 9;
                    body(win.Controls.Find("attributesPage1", true).OfType<AttributesPage>().Single());
                }
                finally
                {
                    win.Close();
                    System.IO.File.Delete(template);
                }
            });
        }

        [Fact]
        public void FavourDetails_OpenedOnAStoredPerson_AcceptsOk()
        {
            EditorHost.Run(() =>
            {
                EditorHost.NewProject("好感");
                // The person as 详细设置's 确定 stored it (a reopened project holds the same).
                PersonFavourItem person = new PersonFavourItem { ID = 1, Name = "甲", CurrentFavoutValue = "002:", MaxFavoutValue = "003:" };
                person.FaceImage.ImagePath = "face.png";
                person.ExtractImage.ImagePath = "Other\\et_girl.png";
                // Opened as 好感界面's 详细设置 opens it.
                FavoutDetailsWindow details = new FavoutDetailsWindow { CurrentFavourList = new List<PersonFavourItem> { person }, BackImageView = new ViewportBitmap(new System.Drawing.Bitmap(96, 54)), Tag = 1 };
                details.Show();
                using (DialogKit.AnswerBoxes(DialogResult.OK, 5))
                    DialogKit.Click(details.Controls.OfType<System.Windows.Forms.Button>().First(b => b.Text == "确定"));
                // DialogResult OK means 确定 went through its checks for this stored person without
                // refusing.
                Assert.Equal(DialogResult.OK, details.DialogResult);
                details.Close();
            });
        }

        [Fact]
        public void PicturePage_ShowZoomsAndMoves_AndARotateEventIsEditedInItsDialog()
        {
            EditorHost.Run(() =>
            {
                MapInfo map = EventListTests.showMap(true);
                string file = TempVar.ProjectPath + "\\Graphics\\Half\\zoom.png";
                // A 200×100 PNG on disk gives getPictures the picture's own size to scale.
                using (System.Drawing.Bitmap b = new System.Drawing.Bitmap(200, 100)) ImageClass.SaveImagePng(b, file);
                EventCommand show = picture(EventID.xs显示图片, "3", "Half\\zoom.png", 0);
                // 50 and 200 percent of a 200×100 picture give 100 wide and 200 high.
                show.Parameter[5] = "50";
                show.Parameter[6] = "200";
                List<EventCommand> list = new List<EventCommand> { show, picture(EventID.yd移动图片, "3", "Half\\zoom.png", 70) };
                // Zoom is in percent of the picture's own size.
                Assert.Equal(100, GameScene_F.getPictures(list, 1)[3].width);
                Assert.Equal(200, GameScene_F.getPictures(list, 1)[3].height);
                // After both events the move's x of 70 applies.
                Assert.Equal(70, GameScene_F.getPictures(list, 2)[3].x);

                // Rotation is reached by editing a rotate event; its dialog offers the pictures shown above it.
                map.List.AddRange(new[] { show, new EventCommand(EventID.xz旋转图片, 0, new[] { "3", "0", "60", "0", "60", "0", "0", "", "" }) });
                TempVar.MainForm.eventPanel.eventListHard.function.setTag(map.List, true);
                // Row 1 is the rotate event. update(null, false) opens its dialog, which the armed
                // OnModal answers with 90 and OK.
                TempVar.MainForm.eventPanel.eventListHard.function.selectItems(1);
                using (DialogKit.OnModal<P_PictureRotate>(d => { d.nudAngle.Value = 90; DialogKit.Press(d, "btnOk"); }))
                    TempVar.MainForm.eventPanel.eventListHard.function.update(null, false);
                // Parameter 4 of the rotate event holds the angle; it was 60 before the edit.
                Assert.Equal("90", map.List[1].Parameter[4]);
                DataList buttons = new DataList();
                buttons.InitList(TempVar.Pdata.System.Buttons);
                // InitList takes each button's Name; only the first entry is checked.
                Assert.Equal(TempVar.Pdata.System.Buttons[0].Name, buttons.Items[0]);
            });
        }

        [Fact]
        public void MenuAndToolbar_CommandsReachTheirHandlers()
        {
            EditorHost.Run(() =>
            {
                MapInfo map = EventListTests.showMap(true);
                // After changeM, both the map's IsHard and the project's HardMode must be false.
                TempVar.MainForm.mainMenuBar1.changeM.PerformClick();
                Assert.False(map.IsHard);
                Assert.False(TempVar.Pdata.HardMode);
            });
        }

        [Fact]
        public void HelpDocument_StartsTheHelpViewerWithTheHelpFileAndItsTopic()
        {
            // hh.exe is taken from the working folder: there a viewer that writes down its arguments.
            string dir = Path.Combine(Path.GetTempPath(), "help" + System.Guid.NewGuid().ToString("N"));
            string log = Path.Combine(dir, "args.txt"), cwd = Directory.GetCurrentDirectory();
            Directory.CreateDirectory(dir);
            // A shell script named hh.exe writes each argument on its own line. chmod makes it
            // runnable, so the test needs a Unix-like host.
            System.IO.File.WriteAllText(Path.Combine(dir, "hh.exe"), "#!/bin/sh\nprintf '%s\\n' \"$@\" > '" + log + "'\n");
            System.Diagnostics.Process.Start("chmod", "+x " + Path.Combine(dir, "hh.exe")).WaitForExit();
            try
            {
                // The working folder is changed so that hh.exe resolves to the script; finally
                // restores the folder and deletes the script's folder.
                Directory.SetCurrentDirectory(dir);
                EditorHost.Run(() => Menu_F.showHelpText(@"GameSet\Title.html"));   // a topic in a folder, as F1 in 设置 asks
                // The viewer runs as its own process, so this polls up to 50 × 100 ms while the
                // log is missing or empty.
                for (int i = 0; i < 50 && (!System.IO.File.Exists(log) || System.IO.File.ReadAllText(log) == ""); i++) System.Threading.Thread.Sleep(100);
                // Exactly one argument: the .chm beside the program, joined to the topic by ::.
                Assert.Equal(new[] { Path.Combine(Application.StartupPath, "ORG.chm") + @"::GameSet\Title.html" }, System.IO.File.ReadAllLines(log));
            }
            finally
            {
                Directory.SetCurrentDirectory(cwd);
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void SizeButton_OriginalSizeLaysTheSceneOutAtTheGameSize()
        {
            EditorHost.Run(() =>
            {
                EventListTests.showMap(true);
                // If showStyle is set, Menu_F.size switches it first, so the first click below is
                // expected to leave fill for the game size.
                if (TempVar.showStyle) Menu_F.size();
                TempVar.MainForm.mainToolsBar1.Items["size"].PerformClick();
                // At original size the scene is the game's size, scrolled in its panel.
                Assert.Equal(DockStyle.None, TempVar.MainForm.gameScene1.Dock);
                Assert.Equal(TempVar.Pdata.Screen_hash.Width, TempVar.MainForm.gameScene1.Width);
                Assert.Equal(TempVar.Pdata.Screen_hash.Height, TempVar.MainForm.gameScene1.Height);
                // A second click puts the scene back to filling its panel.
                TempVar.MainForm.mainToolsBar1.Items["size"].PerformClick();
                Assert.Equal(DockStyle.Fill, TempVar.MainForm.gameScene1.Dock);
            });
        }

        [Fact]
        public void ResourceList_ProjectSounds_TakeThePointerAndADoubleClick()
        {
            EditorHost.Run(() =>
            {
                EventListTests.showMap(true);
                foreach (string name in new[] { "a.wav", "b.wav" })
                    System.IO.File.WriteAllBytes(TempVar.ProjectPath + "\\Audio\\BGS\\" + name, new byte[0]);
                TempVar.MainForm.resourcesPlane.folder.SelectedItem = "Audio\\BGS";
                global::MelvoBex.Control.ResourcesList_Cloud list = TempVar.MainForm.resourcesPlane.list;
                // The list holds exactly the two project sounds.
                Assert.Equal(2, list.Items.Count);
                System.Drawing.Rectangle r = list.Items[0].Bounds;
                list.rf.MouseMove(list, list, new MouseEventArgs(MouseButtons.None, 0, r.X + 5, r.Y + 5, 0));
                // Hovering goes through MouseMove and then ShowTips, the order a real pointer
                // produces.
                list.rf.ShowTips(list, new ListViewItemMouseHoverEventArgs(list.Items[0]));
                // A project file is no pack: the list stays as it is.
                list.Items[0].Selected = true;
                list.rf.Double();
                // isInPack stays false and the item count is unchanged, so the double click opened
                // nothing.
                Assert.False(list.rf.isInPack);
                Assert.Equal(2, list.Items.Count);
            });
        }

        [Fact]
        public void ResourceList_FileDroppedOnIt_IsCopiedIntoTheFolderShownAndListed()
        {
            EditorHost.Run(() =>
            {
                EventListTests.showMap(true);
                // A temp folder with a unique name holds the dropped file, so its name cannot
                // clash between runs.
                string file = Path.Combine(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "drop-" + System.Guid.NewGuid().ToString("N"))).FullName, "drop.wav");
                System.IO.File.WriteAllBytes(file, new byte[0]);
                TempVar.MainForm.resourcesPlane.folder.SelectedItem = "Audio\\SE";
                global::MelvoBex.Control.ResourcesList_Cloud list = TempVar.MainForm.resourcesPlane.list;
                // FileDrop data with one path. AllowedEffect is All and Effect starts as None, so
                // whatever Effect holds afterwards was set by a handler.
                DragEventArgs drop = new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { file }), 0, 0, 0, DragDropEffects.All, DragDropEffects.None);
                // Enter, Over and Drop are raised in the order a real drag delivers them, all on
                // the same args object, so the assertion sees whatever Effect the handlers left.
                foreach (string raise in new[] { "OnDragEnter", "OnDragOver", "OnDragDrop" })
                    typeof(Control).GetMethod(raise, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(list, new object[] { drop });
                Assert.Equal(DragDropEffects.All, drop.Effect);
                Assert.True(System.IO.File.Exists(TempVar.ProjectPath + "\\Audio\\SE\\drop.wav"));
                // The copied file is the folder's only item.
                Assert.Single(list.Items);
            });
        }
    }
}
