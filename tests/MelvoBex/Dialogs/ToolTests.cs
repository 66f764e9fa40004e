/*
 * Drives the editor's one-key tools (text layout, batch speed, clearing unused sounds and
 * pictures, button optimising) and the MP3 cutter through their own dialogs, each test inside
 * EditorHost.Run. A test first builds the project or story the tool reads
 * (ProjectDialogTests.storyWith or EditorHost.NewProject, plus any files on disk), then opens the
 * dialog. It answers the message boxes with AnswerBoxes or OnModal, presses the button with Press
 * and waits with Until. Last it asserts on the story's commands or the files left behind. The
 * tests share TempVar's project, so the project must exist before a dialog is constructed, and the
 * "editor" collection keeps these tests from running in parallel.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DataStructure;
using MelvoBex.Control;
using MelvoBex.Dialog._11;
using MelvoBex.Dialog._5;
using MelvoBex.Dialog._9;
using MelvoBex.Music_Cut;
using MelvoBex.Root;
using Xunit;
using static DataStructure.EventCommand;
using static Tests.MelvoBex.Dialogs.DialogKit;

namespace Tests.MelvoBex.Dialogs
{
    /// <summary>
    /// The one-key tools: text layout, batch processing, button optimising; the MP3 cutter.
    /// </summary>
    [Collection("editor")]
    public class ToolTests
    {
        [Fact]
        public void TextLayout_DropsSpacesAndLineBreaksInEveryStory()
        {
            EditorHost.Run(() =>
            {
                // The "\\n" in this source is the two-character break escape that the story text
                // uses, as the Replace in the split test shows.
                MapInfo map = ProjectDialogTests.storyWith("排版", "Hello there,\\nsecond line");
                // A null command list lays out every story rather than a selection; compare the
                // selected list given at the sound test below.
                AkeyText d = new AkeyText((List<EventCommand>)null);
                d.Show();
                try
                {
                    Field<CheckBox>(d, "chbSpace").Checked = true;
                    Field<CheckBox>(d, "chbEnter").Checked = true;
                    // One answer of OK covers both the confirmation and the completion box.
                    using (AnswerBoxes(DialogResult.OK))   // 确定进行一键排版？ then 优化完成~
                    {
                        Press(d, "btnOk");
                        Until(() => Closed(d));
                    }
                }
                finally { if (!Closed(d)) d.Close(); }
                // Single also checks that the layout neither adds nor drops a dialogue for this
                // short text; Parameter[2] is the dialogue's text.
                string text = map.List.Single(e => e.Code == EventID.xs显示文章).Parameter[2];
                Assert.StartsWith("Hellothere,", text);   // the spaces gone; breaks come where the window needs them
                Assert.DoesNotContain(" ", text);
            });
        }

        [Fact]
        public void TextLayout_InAdvancedMode_SplitsAnOverflowingDialogueIntoPassagesThatFitTheBox()
        {
            EditorHost.Run(() =>
            {
                // Eight clauses of 10 characters plus 完。 make 82 characters, too many for one box.
                string text = string.Concat(Enumerable.Repeat("这是一句很长的对话，", 8)) + "完。";
                MapInfo map = ProjectDialogTests.storyWith("分段", text);
                EventListHard list = TempVar.MainForm.eventPanel.eventListHard;
                // Selects the first item of the main window's event list, so the shortcut below
                // lays out that dialogue only.
                list.function.selectItems(0);
                // The shortcut opens AkeyText modally, so its options are set from the OnModal
                // handler before its OK is pressed.
                using (OnModal<AkeyText>(d =>
                {
                    Field<CheckBox>(d, "chbSplit").Checked = true;   // 若出框并且为高级模式，则自动变成两个剧情段
                    Press(d, "btnOk");
                }))
                using (AnswerBoxes(DialogResult.OK))   // 确定进行一键排版？ then 优化完成~
                    list.akeyText2.PerformClick();     // 快捷操作 → 选中文本自动排版
                string[] passages = map.List.Where(e => e.Code == EventID.xs显示文章).Select(e => e.Parameter[2]).ToArray();
                // The 90 px box holds one line of 43 px glyphs but not two (64 + 43 px), so each
                // passage is one line of two clauses.
                Assert.Equal(4, passages.Length);
                // With the breaks removed the passages join back into the original, so the split
                // loses and reorders no character.
                Assert.Equal(text, string.Concat(passages).Replace("\\n", ""));
            });
        }

        [Fact]
        public void TextLayout_OfASelectionWithASound_FinishesAndKeepsEveryWait()
        {
            EditorHost.Run(() =>
            {
                MapInfo map = ProjectDialogTests.storyWith("排版选中", "好的\\W[10]\\W[20]");
                map.List.Add(new EventCommand(EventID.bf播放音效, 0, new[] { "SE\\beep_a.wav", "80", "beep_a.wav", "" }, 0, 0));
                // A copy of the list is passed as the selection, so the layout works over both
                // commands while editing the map's own list.
                AkeyText d = new AkeyText(new List<EventCommand>(map.List));   // 选中文本自动排版 on both commands
                d.Show();
                try
                {
                    using (AnswerBoxes(DialogResult.OK))   // 确定进行一键排版？ then 优化完成~
                    {
                        Press(d, "btnOk");
                        Until(() => Closed(d));
                    }
                }
                finally { if (!Closed(d)) d.Close(); }
                // The short text needs no break, so it comes back unchanged and both \W waits stay
                // in place.
                Assert.Equal("好的\\W[10]\\W[20]", map.List[0].Parameter[2]);
            });
        }

        [Fact]
        public void TextLayout_MeasuresADialogueOfTwoLinesTallerThanOneLine()
        {
            EditorHost.Run(() =>
            {
                ProjectDialogTests.storyWith("两行", "一");
                // Built from the project's Talk settings, so the heights come from the project's
                // own message window.
                global::MelvoBex.Game.Game_Message message = new global::MelvoBex.Game.Game_Message(TempVar.Pdata.System.Talk);
                // The 8×8 bitmap only supplies a Graphics to measure with.
                using (Bitmap b = new Bitmap(8, 8))
                using (Graphics g = Graphics.FromImage(b))
                    Assert.True(message.GetTextDrawHeight(g, "一\\n二") > message.GetTextDrawHeight(g, "一"));
            });
        }

        [Fact]
        public void BatchProcessing_SetsTheSpeedOfEveryDialogue()
        {
            EditorHost.Run(() =>
            {
                MapInfo map = ProjectDialogTests.storyWith("批量", "一", "二");
                AKeyMusic d = new AKeyMusic();
                using (OnModal<SetSpeed>(s =>
                {
                    Field<ComboBox>(s, "cboSpeed").SelectedIndex = 4;   // 极慢
                    Ok(s);
                }))
                using (AnswerBoxes(DialogResult.OK))  // 修改语速完成~
                    Press(d, "btnSetSpeed");
                // Parameter[6] of each dialogue holds its speed, and both take "4", the index
                // chosen in SetSpeed.
                Assert.Equal(new[] { "4", "4" }, map.List.Select(e => e.Parameter[6]).ToArray());
                // The dialog was never shown; its buttons are pressed directly and it is closed
                // afterwards.
                d.Close();
            });
        }

        [Fact]
        public void ClearUnusedSounds_DeletesOnlyTheSoundsNothingUses()
        {
            EditorHost.Run(() =>
            {
                MapInfo map = ProjectDialogTests.storyWith("清除音效");
                // beep_a is played by a story command, while beep_b below only exists on disk, so
                // only beep_b counts as unused.
                map.List.Add(new EventCommand(EventID.bf播放音效, 0, new[] { "SE\\beep_a.wav", "80", "beep_a.wav", "" }, 0, 0));
                string folder = Path.Combine(TempVar.ProjectPath, "Audio", "SE");
                foreach (string name in new[] { "beep_a.wav", "beep_b.wav" })
                    File.WriteAllBytes(Path.Combine(folder, name), new byte[44]);
                AKeyMusic d = new AKeyMusic();
                using (AnswerBoxes(DialogResult.OK))  // 多余音乐音效清除完成。
                    Press(d, "btnClearMusic");
                d.Close();
                Assert.True(File.Exists(Path.Combine(folder, "beep_a.wav")));
                Assert.False(File.Exists(Path.Combine(folder, "beep_b.wav")));
            });
        }

        [Fact]
        public void ClearUnusedSounds_KeepsASoundOnlyAFloatingButtonPlays()
        {
            EditorHost.Run(() =>
            {
                ProjectDialogTests.storyWith("浮动按钮音效");
                // The sound is played only from a floating button's event list, not from any
                // story, so the clear must also scan FBtnList to keep it.
                FloatButtonData button = new FloatButtonData();
                button.EventList.Add(new EventCommand(EventID.bf播放音效, 0, new[] { "SE\\beep_c.wav", "80", "beep_c.wav", "" }, 0, 0));
                TempVar.Pdata.System.FBtnList.Add(button);
                string sound = Path.Combine(TempVar.ProjectPath, "Audio", "SE", "beep_c.wav");
                File.WriteAllBytes(sound, new byte[44]);
                AKeyMusic d = new AKeyMusic();
                using (AnswerBoxes(DialogResult.OK))  // 工程文件夹下没有多余音乐音效。
                    Press(d, "btnClearMusic");
                d.Close();
                Assert.True(File.Exists(sound));
            });
        }

        [Fact]
        public void OptimiseButtons_CutsScreenSizedButtonPicturesToTheirVisiblePart()
        {
            EditorHost.Run(() =>
            {
                // With idle and hover blocks both 200×60, the cut picture is exactly the opaque
                // block.
                Assert.Equal(new Size(200, 60), optimiseButtons("按钮优化", new Size(200, 60), new Size(200, 60)));   // the opaque part, whole
                AvgButton button = TempVar.Pdata.System.Buttons[0];
                // The button moves to the block's top-left corner (100, 400), so it still shows
                // where the full-screen picture showed it.
                Assert.Equal(new[] { 100, 400 }, new[] { button.X, button.Y });
                // The idle picture reaches further right and lower than the hover one.
                Assert.Equal(new Size(250, 70), optimiseButtons("按钮合并", new Size(250, 70), new Size(200, 60)));
            });
        }

        /// <summary>
        /// 一键优化 of a new project whose first button shows, on a screen-sized picture, an orange block at
        /// (100, 400) of the given size when idle and on hover; gives the size of the idle picture it cut.
        /// </summary>
        private static Size optimiseButtons(string project, Size idle, Size hover)
        {
            // Each call makes a new project, so the second call starts from the first button's
            // defaults again.
            string dir = EditorHost.NewProject(project);
            AvgButton button = TempVar.Pdata.System.Buttons[0];
            button.NoneImage.name = "start.png";
            button.MoveImage.name = "start_on.png";
            Directory.CreateDirectory(Path.Combine(dir, "Graphics", "Button"));
            foreach (string name in new[] { "start.png", "start_on.png" })
                using (Bitmap b = new Bitmap(960, 540))
                {
                    // A new 960×540 bitmap is transparent, so the orange block is the only opaque
                    // part of each picture.
                    using (Graphics g = Graphics.FromImage(b)) g.FillRectangle(Brushes.Orange, new Rectangle(new Point(100, 400), name == "start.png" ? idle : hover));
                    b.Save(Path.Combine(dir, "Graphics", "Button", name));
                }
            // false here and true in the clean-up test pick the two one-key actions, as their
            // confirmation texts show.
            Akey d = new Akey(false);
            d.Show();
            try
            {
                using (AnswerBoxes(DialogResult.Yes))  // 将对按钮素材进行一键优化，是否继续？ then 优化完成~
                {
                    Press(d, "btnOk");
                    Until(() => Closed(d));
                }
            }
            finally { if (!Closed(d)) d.Close(); }
            // Image.FromFile keeps the file open until it is disposed, hence the using.
            using (Image cut = Image.FromFile(Path.Combine(dir, "Graphics", "Button", "start.png")))
                return cut.Size;
        }

        [Fact]
        public void ClearUnusedButtonsAndUI_DeletesOnlyThePicturesNothingUses()
        {
            EditorHost.Run(() =>
            {
                string dir = EditorHost.NewProject("清除");
                // b130.png is referenced by the first button, and old.png below by nothing, so
                // only old.png should be deleted.
                TempVar.Pdata.System.Buttons[0].NoneImage.name = "b130.png";
                string folder = Path.Combine(dir, "Graphics", "Button");
                foreach (string name in new[] { "b130.png", "old.png" })
                    using (Bitmap b = new Bitmap(160, 60)) b.Save(Path.Combine(folder, name));
                Akey d = new Akey(true);
                d.Show();
                try
                {
                    using (AnswerBoxes(DialogResult.Yes))  // 将对多余按钮和UI素材进行一键清除，是否继续？
                    {
                        Press(d, "btnOk");
                        Until(() => Closed(d));
                    }
                }
                finally { if (!Closed(d)) d.Close(); }
                Assert.True(File.Exists(Path.Combine(folder, "b130.png")));
                Assert.False(File.Exists(Path.Combine(folder, "old.png")));
            });
        }

        [Fact]
        public void Mp3Cutter_GivenAFileThatIsNoMp3_SaysSoAndStaysOpen()
        {
            EditorHost.Run(() =>
            {
                string bad = Path.Combine(EditorHost.NewProject("剪切"), "Audio", "bad.mp3");
                File.WriteAllText(bad, "not a sound");
                MC mc;
                // Opening a file that is not a sound shows the reader's error in a message box,
                // which must be answered before the constructor returns.
                using (AnswerBoxes(DialogResult.OK))                // the reader's error
                    mc = new MC(bad);                               // opened on the file
                mc.Show();
                try
                {
                    using (AnswerBoxes(DialogResult.OK))
                    using (OnModal<Form>(f =>                           // Mono's file dialog: the file typed in, 打开
                    {
                        FileDialog open = Field<FileDialog>(f, "owner");
                        Field<ComboBox>(open, "fileNameComboBox").Text = bad;
                        Press(open, "openSaveButton");
                    }))
                        Press(mc, "button2");                           // the file picked with 打开
                    // lblOpen's Tag takes the chosen path even though the file cannot be read, and
                    // the cutter stays open.
                    Assert.Equal(bad, Field<Label>(mc, "lblOpen").Tag);
                    Assert.False(Closed(mc));
                }
                finally { mc.Close(); }
            });
        }
    }
}
