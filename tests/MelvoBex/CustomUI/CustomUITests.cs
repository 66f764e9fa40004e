/*
 * Drives the custom screen editor, the float button editor and the animation editors through their
 * forms, and round-trips .ouiex, .oaf and .oafx data. OnModal must be armed before the call that
 * opens a dialog, since ShowDialog blocks. Its timer then finds the form from inside the modal
 * loop and acts on it, and nested dialogs are armed the same way inside the outer step. The
 * animation helpers add the same actions to an ORGAnimationFormat and an OAFSaveAndUploaHelper,
 * and the tests check that the two still agree after moves, speed changes and deletions.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DataStructure;
using MelvoBex.AnimationMaker;
using MelvoBex.Control_F;
using MelvoBex.CustomUI;
using MelvoBex.Dialog._11;
using MelvoBex.FloatButton;
using MelvoBex.Root;
using Tests.MelvoBex.Controls;
using Xunit;
using static DataStructure.EventCommand;
using TextButton = MelvoBex.Control.SystemData.TextButton;

namespace Tests.MelvoBex.CustomUI
{
    /// <summary>
    /// The three editors, driven as a user drives them: the custom screen page and its
    /// screen editor, the float button editor, and the animation editor.
    /// </summary>
    [Collection("editor")]
    public class CustomUITests
    {
        /// <summary>
        /// Runs act on the next visible window of type T (a modal window the steps are about to
        /// open).
        /// </summary>
        internal static void OnModal<T>(Action<T> act) where T : Form
        {
            // A 100 ms WinForms timer polls Application.OpenForms, and its Tick also fires inside
            // a modal dialog's message loop. The first visible T stops and disposes the timer
            // before act runs, so act runs once even if it opens more windows. If no T ever
            // appears, the timer keeps polling with no time limit.
            Timer t = new Timer { Interval = 100 };
            t.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms)
                    if (f is T && f.Visible)
                    {
                        t.Stop();
                        t.Dispose();
                        act((T)f);
                        // Returning at once leaves the loop over OpenForms, which act may have
                        // changed by opening or closing forms.
                        return;
                    }
            };
            t.Start();
        }

        /// <summary>
        /// Clicks the form's AcceptButton. A form without one gives a NullReferenceException.
        /// </summary>
        internal static void Ok(Form f)
        {
            ((Button)f.AcceptButton).PerformClick();
        }

        [Fact]
        public void CustomScreen_ComponentsAndEventsMadeInTheEditor_AreSavedIntoTheProject()
        {
            EditorHost.Run(() =>
            {
                string dir = EditorHost.NewProject("界面");
                MainForm page = new MainForm();
                page.Show();
                // Armed before btnEdit opens EditForm. Inside it, each component dialog gets its
                // own OnModal just before ShowDialog, so button, picture, string and variable are
                // confirmed in that order and end up as ControlList items 0 to 3.
                OnModal<EditForm>(edit =>
                {
                    OnModal<WButton>(Ok);
                    new WButton(edit.controlList1, null).ShowDialog();
                    OnModal<WPic>(Ok);
                    new WPic(edit.controlList1, null).ShowDialog();
                    OnModal<WString>(Ok);
                    new WString(edit.controlList1, null).ShowDialog();
                    OnModal<WVar>(Ok);
                    new WVar(edit.controlList1, null).ShowDialog();
                    // The button's click events, as its 编辑事件 button edits them: a double click on
                    // the list picks 刷新UI画面 in the event selector.
                    WEvent we = new WEvent(edit.mainData.ControlList[0].EventList);
                    we.Show();
                    // An event row must be selected before the double click, because the selector
                    // acts on that row.
                    we.eventListHard1.SelectedIndex = 0;
                    // Armed before the double click, which opens the event selector modally;
                    // button6 makes the choice the final assertion expects as RefreshUi.
                    OnModal<WEventSelect>(select => ((Button)select.Controls.Find("button6", true)[0]).PerformClick());
                    // The double click is raised through the protected OnMouseDoubleClick, with a
                    // click count of 2 at (5, 5).
                    typeof(System.Windows.Forms.Control).GetMethod("OnMouseDoubleClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                        .Invoke(we.eventListHard1, new object[] { new MouseEventArgs(MouseButtons.Left, 2, 5, 5, 0) });
                    we.button3.PerformClick();
                    Ok(edit);
                });
                page.btnEdit.PerformClick();
                page.Close();
                // saveProject must report success, because the checks below read the project after
                // it is opened again.
                Assert.True(ProjectClass.saveProject());

                // The project is reopened from dir, so CUIList[0] below comes from what was saved.
                ProjectClass.openProject(dir);
                CustomUIData ui = TempVar.Pdata.System.CUIList[0];
                Assert.Equal(new[] { CustomUIItem.controlType.按钮, CustomUIItem.controlType.图片, CustomUIItem.controlType.字符串, CustomUIItem.controlType.变量 },
                    ui.ControlList.Select(i => i.Type).ToArray());
                Assert.Equal(EventID.RefreshUi, ui.ControlList[0].EventList.Single().Code);
            });
        }

        [Fact]
        public void CustomScreen_ExportedAsOuiex_ImportsAsANewScreen()
        {
            EditorHost.Run(() =>
            {
                string dir = EditorHost.NewProject("导出");
                CustomUIData ui = TempVar.Pdata.System.CUIList[0];
                ui.Name = "菜单";
                // Index 2 at (30, 40), with one UnCallUi event, so the import has a button to
                // number and an event to carry over.
                CustomUIItem button = new CustomUIItem(CustomUIItem.controlType.按钮) { Index = 2, X = 30, Y = 40 };
                button.EventList.Add(new EventCommand(EventID.UnCallUi, 0, new[] { "" }, 0, 0));
                ui.ControlList.Add(button);
                string file = Path.Combine(dir, "菜单.ouiex");
                // MakerUI writes ui to the .ouiex file with empty extra lists.
                Assert.True(new UIExClass().MakerUI(file, ui, new List<int>(), new List<string>()));

                TempVar.Pdata.System.CUIList.Add(new CustomUIData(CustomUIData.customUIType.自制UI));
                // index enters LoadUI by ref as the slot of the new empty screen, and it is read
                // back afterwards in case LoadUI changed it.
                int index = TempVar.Pdata.System.CUIList.Count - 1;
                // The screen uses a button, so the import asks how to number it.
                bool asked = false;
                // Armed before LoadUI, because a screen with a button makes the import ask how to
                // number it; asked records that the question came.
                OnModal<UIInputSelect>(f => { asked = true; Ok(f); });
                Assert.True(new UIExClass().LoadUI(file, ref index, false));
                Assert.True(asked);
                CustomUIData read = TempVar.Pdata.System.CUIList[index];
                Assert.Equal("菜单", read.Name);
                Assert.Equal(30, read.ControlList.Single().X);
                Assert.Equal(EventID.UnCallUi, read.ControlList.Single().EventList.Single().Code);
            });
        }

        [Fact]
        public void CustomScreen_PreviewOfAVariableNumber_RefusesATypedValueThatIsNoInteger()
        {
            EditorHost.Run(() =>
            {
                EditorHost.NewProject("预览");
                CustomUIData ui = TempVar.Pdata.System.CUIList[0];
                // One number control that takes its value from the user, so the preview grid shows
                // a row for it.
                ui.ControlList.Add(new CustomUIItem(CustomUIItem.controlType.数值) { IsUserIndex = true, Index = 0 });
                UIPreview up = new UIPreview(ui);
                up.Show();
                try
                {
                    // The window that opens (the preview, or the message refusing the value) is closed.
                    bool shown = false;
                    DataGridViewCell value = up.dgvUIData.Rows[0].Cells["colValue"];
                    // 1.5 is no integer; the window that opens must be the refusal, not a form
                    // titled UI预览.
                    value.Value = "1.5";
                    // shown records whether the opened form's title starts with UI预览. Closing the
                    // form lets btnOk's handler return.
                    using (Dialogs.DialogKit.OnModal<Form>(f => { shown = f.Text.StartsWith("UI预览"); f.Close(); }))
                        Dialogs.DialogKit.Press(up, "btnOk");
                    Assert.False(shown);
                    // An integer is drawn.
                    value.Value = "2";
                    using (Dialogs.DialogKit.OnModal<Form>(f => { shown = f.Text.StartsWith("UI预览"); f.Close(); }))
                        Dialogs.DialogKit.Press(up, "btnOk");
                    // With 2, the preview itself opens.
                    Assert.True(shown);
                }
                finally { up.Close(); }
            });
        }

        [Fact]
        public void MallScreen_ANewSecondRunNumber_GetsTheIndexOfItsOwnEntry()
        {
            // As UIMake_F gives a goods item its second-run number when the mall screen is made.
            GameVar ex = new GameVar(true);
            // addExData returns the index of the name's entry, which is the last one in Data. A
            // second call with the same name must give the same index.
            int index = UIExClass.addExData(ex, "已花费鲜花数");
            Assert.Equal(index, ex.Data.Count - 1);
            Assert.Equal(index, UIExClass.addExData(ex, "已花费鲜花数"));
        }

        [Fact]
        public void FloatButton_AddedWithAnElement_IsWrittenToTheProject()
        {
            EditorHost.Run(() =>
            {
                EditorHost.NewProject("悬浮");
                FBEditForm form = new FBEditForm();
                form.Show();
                // Armed before AddControl opens the element editor. Inside, the string editor's
                // OnModal is armed before Btn_AddStr_Click so the new string is confirmed.
                OnModal<FBItemEditForm>(edit =>
                {
                    OnModal<EStr>(Ok);
                    edit.function.Btn_AddStr_Click(null, EventArgs.Empty);
                    edit.textBox1.Text = "菜单";
                    edit.numericUpDownTotalX.Value = 10;
                    // Name 菜单 and total X 10 must reach FloatButtonData.Name and X once btnOk and
                    // the form's OK have run.
                    edit.function.btnOk_Click(null, EventArgs.Empty);
                });
                form.AddControl(null, EventArgs.Empty);
                Ok(form);
                FloatButtonData fb = TempVar.Pdata.System.FBtnList.Single();
                Assert.Equal("菜单", fb.Name);
                Assert.Equal(10, fb.X);
                Assert.Equal(FloatButtonElementData.controlType.Str, fb.ElementList.Single().Type);
            });
        }

        [Fact]
        public void FloatButton_AtTheRightOfA1280Screen_OpensAndCancelKeepsItsPosition()
        {
            EditorHost.Run(() =>
            {
                EditorHost.NewProject("悬浮");
                // A 1280×720 screen with one button at x 1100, near its right edge.
                TempVar.Pdata.Screen_hash = new ScreenHash(1280, 720);
                TempVar.Pdata.System.FBtnList = new List<FloatButtonData> { new FloatButtonData { X = 1100, Y = 600, Name = "右" } };
                FBEditForm form = new FBEditForm();
                form.Show();
                // The form opens with the stored x in its position field.
                Assert.Equal(1100, form.numericUpDownX.Value);
                // Moved with the position field, then cancelled without applying.
                form.numericUpDownX.Value = 50;
                ((Button)form.CancelButton).PerformClick();
                // Cancel must leave the stored button at 1100, even though the field was moved to
                // 50.
                Assert.Equal(1100, TempVar.Pdata.System.FBtnList.Single().X);
            });
        }

        [Fact]
        public void FloatButton_ElementsRemovedOrCancelled_AreLeftOutOfTheButton()
        {
            EditorHost.Run(() =>
            {
                EditorHost.NewProject("悬浮");
                FBEditForm form = new FBEditForm();
                form.Show();
                FBControlItem item = new FBControlItem(new List<FBControlItem>(), form);
                FBItemEditForm edit = new FBItemEditForm(item);
                edit.Show();
                // A string added and removed again, then one cancelled in its editor, more times
                // than a button holds elements.
                for (int i = 0; i < edit.MaxItem; i++)
                {
                    OnModal<EStr>(Ok);
                    edit.function.Btn_AddStr_Click(null, EventArgs.Empty);
                    edit.function.btnRemove_Click(null, EventArgs.Empty);
                    OnModal<EStr>(es => ((Button)es.CancelButton).PerformClick());
                    edit.function.Btn_AddStr_Click(null, EventArgs.Empty);
                }
                // Both the form's list and the item's data must end empty: neither removed nor
                // cancelled strings are kept.
                Assert.Empty(edit.FBIEList);
                Assert.Empty(item.data.ElementList);
                edit.Close();
                form.Close();
            });
        }

        [Fact]
        public void Animation_MadeOfImages_IsSavedAsOafAndOafxAndOpensAgain()
        {
            EditorHost.Run(() =>
            {
                string dir = EditorHost.NewProject("动画");
                // Two frames, red and blue, held 3 and 5, in both the animation and its helper.
                List<byte[]> frames = actionOfTwo(out ORGAnimationFormat oaf, out OAFSaveAndUploaHelper helper);
                ManualForm mf = new ManualForm(oaf, helper);
                mf.Show();
                mf.txbName.Text = "眨眼";
                // OK is queued for the message the save shows, so the save is not left waiting on
                // a box.
                EditorHost.Answer(DialogResult.OK);
                ((Button)mf.Controls.Find("btnSave", true)[0]).PerformClick();
                // isEnd is the form's own flag that the save finished.
                Assert.True(mf.isEnd);

                // The .oaf is written under the new project's Graphics\Oafs, named after txbName.
                string file = dir + "\\Graphics\\Oafs\\眨眼.oaf";
                ORGAnimationFormat read = new ORGAnimationFormat(file);
                Assert.Equal("眨眼", read.Name);
                Assert.Equal(new[] { 3, 5 }, read.Actions.Single().Frames.Select(f => f.Waitframe).ToArray());
                // GetImageBytes(0, 1) is action 0's frame 1, the blue picture.
                Assert.Equal(frames[1], read.GetImageBytes(0, 1));
                OAFSaveAndUploaHelper readx = new OAFSaveAndUploaHelper();
                // The .oafx sits beside the .oaf as its path plus "x"; InitOAFData reads its bytes
                // into a new helper.
                readx.InitOAFData(File.ReadAllBytes(file + "x"));
                Assert.Equal("眨眼", readx.Name);
                Assert.Equal(2, readx.Actions.Single().Frames.Count);
            });
        }

        /// <summary>
        /// The .oafx stream the upload helper writes, read back as an .oafx is read.
        /// </summary>
        private static OAFSaveAndUploaHelper oafxReadBack(OAFSaveAndUploaHelper helper)
        {
            // SaveDataToByteArray fills oafFileByteList, and InitOAFData reads those bytes back as
            // it reads an .oafx, without writing any file.
            helper.SaveDataToByteArray();
            OAFSaveAndUploaHelper read = new OAFSaveAndUploaHelper();
            read.InitOAFData(helper.oafFileByteList.ToArray());
            return read;
        }

        [Fact]
        public void Oafx_OfAnAnimationWithoutActions_ReadsBackWithNoActions()
        {
            OAFSaveAndUploaHelper read = oafxReadBack(new OAFSaveAndUploaHelper { Name = "空", BGImageData = new byte[] { 1, 2, 3 } });
            Assert.Equal("空", read.Name);
            Assert.Empty(read.Actions);
        }

        [Fact]
        public void Oafx_OfAnActionWithoutAFrameList_ReadsBackThatActionWithNoFrames()
        {
            OAFSaveAndUploaHelper helper = new OAFSaveAndUploaHelper { Name = "空帧", BGImageData = new byte[] { 1, 2, 3 } };
            // Both actions are given null frame lists, and one image is present anyway; the
            // read-back must keep both names and give each one no frames.
            helper.Actions = new List<ORGAnimationFormat.Action> { new ORGAnimationFormat.Action("动作1", null), new ORGAnimationFormat.Action("动作2", null) };
            helper.ImageByteData = new List<byte[]> { new byte[] { 4, 5, 6 } };
            OAFSaveAndUploaHelper read = oafxReadBack(helper);
            Assert.Equal(new[] { "动作1", "动作2" }, read.Actions.Select(a => a.Name).ToArray());
            Assert.All(read.Actions, a => Assert.Empty(a.Frames));
        }

        [Fact]
        public void Oafx_OfAnOafWithoutBackground_ReadsBackItsActions()
        {
            // No background is ever set, and one action of one frame is held 3.
            ORGAnimationFormat oaf = new ORGAnimationFormat { Name = "无底图" };
            oaf.AddAction("动作1", new List<byte[]> { new byte[] { 4, 5, 6 } }, new List<int> { 3 });
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".oaf");
            oaf.ToFile(file);
            OAFSaveAndUploaHelper helper = new OAFSaveAndUploaHelper();
            helper.InitOAFData(file);     // as the upgrade to .oafx reads an .oaf
            OAFSaveAndUploaHelper read = oafxReadBack(helper);
            Assert.Equal(new[] { 3 }, read.Actions.Single().Frames.Select(f => f.Waitframe).ToArray());
        }

        [Fact]
        public void Oafx_OfAHelperNeverGivenABackground_ReadsBackItsActions()
        {
            // The helper is built directly, with no background and no .oaf behind it.
            OAFSaveAndUploaHelper helper = new OAFSaveAndUploaHelper { Name = "无底图" };
            helper.AddAction("动作1", new List<byte[]> { new byte[] { 4, 5, 6 } }, new List<int> { 3 });
            OAFSaveAndUploaHelper read = oafxReadBack(helper);
            Assert.Equal(new[] { 3 }, read.Actions.Single().Frames.Select(f => f.Waitframe).ToArray());
        }

        [Fact]
        public void Oafx_ThatCannotBeWritten_FailsTheSave()
        {
            actionOfTwo(out ORGAnimationFormat oaf, out OAFSaveAndUploaHelper helper);
            helper.SaveDataToByteArray();
            string notAFolder = Path.GetTempFileName();
            // notAFolder is an existing file, so a path inside it names no folder. Assert.Throws
            // needs exactly IOException, not a type derived from it.
            Assert.Throws<IOException>(() => helper.SaveFile(Path.Combine(notAFolder, "眨眼.oafx")));
            File.Delete(notAFolder);
        }

        /// <summary>
        /// An action "动作1" of two frames (red, blue) held 3 and 5 in a new animation and its upload
        /// helper, as the action editor adds images; gives the frames.
        /// </summary>
        private static List<byte[]> actionOfTwo(out ORGAnimationFormat oaf, out OAFSaveAndUploaHelper helper)
        {
            // Each 8×8 bitmap is cleared to its colour and turned into bytes. The same list and
            // the waits 3 and 5 go to both the animation and the helper, so they start in step.
            oaf = new ORGAnimationFormat();
            helper = new OAFSaveAndUploaHelper();
            List<byte[]> frames = new List<byte[]>();
            foreach (System.Drawing.Color c in new[] { System.Drawing.Color.Red, System.Drawing.Color.Blue })
            {
                System.Drawing.Bitmap b = new System.Drawing.Bitmap(8, 8);
                using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(b)) g.Clear(c);
                frames.Add(ImageClass.BitmapToBytes(b, true));
            }
            oaf.AddAction("动作1", frames, new List<int> { 3, 5 });
            helper.AddAction("动作1", frames, new List<int> { 3, 5 });
            return frames;
        }

        /// <summary>
        /// The action editor open on that action, as ManualForm opens it to edit an action.
        /// </summary>
        private static ActionMakerForm actionOfTwo()
        {
            actionOfTwo(out ORGAnimationFormat oaf, out OAFSaveAndUploaHelper helper);
            // 0 is the index of the action being edited.
            ActionMakerForm am = new ActionMakerForm(oaf, 0, helper);
            am.Show();
            return am;
        }

        [Fact]
        public void Action_SecondFrameMovedFirstThenDoubled_HoldsTwiceItsTime()
        {
            EditorHost.Run(() =>
            {
                ActionMakerForm am = actionOfTwo();
                // Clicking frame 1's thumbnail selects it; showcontrols is a private list read
                // through reflection.
                Dialogs.DialogKit.Click(Dialogs.DialogKit.Field<List<FrameControl>>(am, "showcontrols")[1].pbShow);
                Dialogs.DialogKit.Press(am, "btnMoveToBefore");
                Dialogs.DialogKit.Press(am, "btnChangeSpeed");     // 2倍速: every hold doubled
                Dialogs.DialogKit.Press(am, "btnOk");
                // Worked through: waits 3, 5 become 5, 3 after the move, then 10, 6 once doubled.
                // Both the animation and the helper must hold the result.
                Assert.Equal(new[] { 10, 6 }, am.beforeoaf.Actions[0].Frames.Select(f => f.Waitframe).ToArray());
                Assert.Equal(new[] { 10, 6 }, am.beforeUploadHelper.Actions[0].Frames.Select(f => f.Waitframe).ToArray());
            });
        }

        [Fact]
        public void Action_LastFrameDeleted_MoveBeforeLeavesTheOtherFrame()
        {
            EditorHost.Run(() =>
            {
                ActionMakerForm am = actionOfTwo();
                Dialogs.DialogKit.Click(Dialogs.DialogKit.Field<List<FrameControl>>(am, "showcontrols")[1].pbShow);
                Dialogs.DialogKit.Press(am, "btnDelete");
                // After the delete only one frame remains, so moving it before has nothing to swap
                // with.
                Dialogs.DialogKit.Press(am, "btnMoveToBefore");
                Dialogs.DialogKit.Press(am, "btnOk");
                // The remaining frame keeps its hold of 3.
                Assert.Equal(new[] { 3 }, am.beforeoaf.Actions[0].Frames.Select(f => f.Waitframe).ToArray());
            });
        }

        [Fact]
        public void Action_PanelBuiltAgain_DisposesTheOldFramesAndTheirThumbnails()
        {
            EditorHost.Run(() =>
            {
                ActionMakerForm am = actionOfTwo();
                // The field's current frames are copied into a new list, so the test still holds
                // the old controls if rebuilding the panel changes the field's list.
                List<FrameControl> old = new List<FrameControl>(Dialogs.DialogKit.Field<List<FrameControl>>(am, "showcontrols"));
                List<System.Drawing.Image> thumbs = old.Select(c => c.pbShow.Image).ToList();
                Dialogs.DialogKit.Press(am, "btnChangeSpeed");     // 2倍速: the panel is built again
                Assert.All(old, c => Assert.True(c.IsDisposed));
                // A disposed System.Drawing image throws ArgumentException on Width, so each old
                // thumbnail must have been disposed along with its control.
                Assert.All(thumbs, t => Assert.Throws<ArgumentException>(() => t.Width));
                // The new controls' thumbnails are live images with a width other than 0.
                Assert.All(Dialogs.DialogKit.Field<List<FrameControl>>(am, "showcontrols"), c => Assert.NotEqual(0, c.pbShow.Image.Width));
                am.Close();
            });
        }

        [Fact]
        public void Animation_OpenedInTheFrameMaker_ShowsEachFrameWithItsWait()
        {
            EditorHost.Run(() =>
            {
                List<byte[]> pictures = actionOfTwo(out ORGAnimationFormat oaf, out OAFSaveAndUploaHelper helper);
                AnimationMainForm f = new AnimationMainForm(oaf);
                f.Show();
                List<AnimationMainForm.makeFrame> frames = Dialogs.DialogKit.Field<List<AnimationMainForm.makeFrame>>(f, "frames");
                // The maker's private frames list holds the same bytes as the animation, in frame
                // order.
                Assert.Equal(pictures, frames.Select(m => m.Bytes).ToArray());
                // Each frame control's text shows that frame's wait: 3, then 5.
                Assert.Equal(new[] { "3", "5" }, Dialogs.DialogKit.Field<List<FrameControl>>(f, "showcontrols").Select(c => c.txbFrame.Text).ToArray());
                f.Close();
            });
        }

        /// <summary>
        /// The animation editor on a new animation of one single-frame action per colour (动作1,
        /// 动作2, …), as the action editor adds them; gives the pictures.
        /// </summary>
        private static List<byte[]> actionsOfOne(out ManualForm mf, params System.Drawing.Color[] colours)
        {
            // Names are numbered from the pictures count after each add. Red and green give 动作1
            // with red and 动作2 with green, each a single frame held 3.
            ORGAnimationFormat oaf = new ORGAnimationFormat();
            OAFSaveAndUploaHelper helper = new OAFSaveAndUploaHelper();
            List<byte[]> pictures = new List<byte[]>();
            foreach (System.Drawing.Color c in colours)
            {
                System.Drawing.Bitmap b = new System.Drawing.Bitmap(8, 8);
                using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(b)) g.Clear(c);
                pictures.Add(ImageClass.BitmapToBytes(b, true));
                oaf.AddAction("动作" + pictures.Count, new List<byte[]> { pictures[pictures.Count - 1] }, new List<int> { 3 });
                helper.AddAction("动作" + pictures.Count, new List<byte[]> { pictures[pictures.Count - 1] }, new List<int> { 3 });
            }
            mf = new ManualForm(oaf, helper);
            mf.Show();
            return pictures;
        }

        private static void selectAction(ManualForm mf, int row)
        {
            DataGridView grid = Dialogs.DialogKit.Field<DataGridView>(mf, "actionsDataGrid");
            // Clearing first leaves row as the only selected row, which is the row that delete and
            // move act on.
            grid.ClearSelection();
            grid.Rows[row].Selected = true;
        }

        /// <summary>
        /// The editor's animation and its upload helper hold these actions, in this order, each
        /// showing its picture.
        /// </summary>
        private static void assertActions(ManualForm mf, string[] names, params byte[][] pictures)
        {
            // Checks the names in order, then each action's first-frame picture in the animation.
            // It then follows each helper action's first Dataindex into ImageByteData, so a stale
            // index after a deletion shows up as the wrong picture.
            ORGAnimationFormat oaf = Dialogs.DialogKit.Field<ORGAnimationFormat>(mf, "oaf");
            Assert.Equal(names, oaf.Actions.Select(a => a.Name).ToArray());
            Assert.Equal(pictures, oaf.Actions.Select((a, i) => oaf.GetImageBytes(i, 0)).ToArray());
            Assert.Equal(pictures, mf.uploadHelper.Actions.Select(a => mf.uploadHelper.ImageByteData[a.Frames[0].Dataindex]).ToArray());
        }

        [Fact]
        public void Animation_ActionDeleted_LeavesEveryOtherActionOnItsPicture()
        {
            EditorHost.Run(() =>
            {
                EditorHost.NewProject("动画");
                // The first of three.
                List<byte[]> p = actionsOfOne(out ManualForm mf, System.Drawing.Color.Red, System.Drawing.Color.Green, System.Drawing.Color.Blue);
                selectAction(mf, 0);
                Dialogs.DialogKit.Press(mf, "benDelete");
                // The first of three is deleted; 动作2 and 动作3 must keep green and blue.
                assertActions(mf, new[] { "动作2", "动作3" }, p[1], p[2]);
                mf.Close();

                // The second moved up, then deleted: its pictures came after the other's.
                p = actionsOfOne(out mf, System.Drawing.Color.Red, System.Drawing.Color.Green);
                selectAction(mf, 1);
                Dialogs.DialogKit.Press(mf, "btnUpAction");
                selectAction(mf, 0);
                Dialogs.DialogKit.Press(mf, "benDelete");
                // After the move up, 动作2 is in row 0; deleting it leaves 动作1 with red.
                assertActions(mf, new[] { "动作1" }, p[0]);
                mf.Close();

                // The first of four, after the last was moved up: the moved action's pictures
                // shift once.
                p = actionsOfOne(out mf, System.Drawing.Color.Red, System.Drawing.Color.Green, System.Drawing.Color.Blue, System.Drawing.Color.Yellow);
                selectAction(mf, 3);
                Dialogs.DialogKit.Press(mf, "btnUpAction");
                selectAction(mf, 0);
                Dialogs.DialogKit.Press(mf, "benDelete");
                // Worked through: 1, 2, 3, 4 becomes 1, 2, 4, 3 after the move; deleting the first
                // leaves 2, 4, 3 with pictures p[1], p[3], p[2].
                assertActions(mf, new[] { "动作2", "动作4", "动作3" }, p[1], p[3], p[2]);
                mf.Close();
            });
        }

        /// <summary>
        /// The animation editor on 动作1 and 动作2 of these frames (each held 3), in the animation
        /// and its upload helper as the action editor adds them; with swapFirst 动作1's frames are
        /// in reverse order, as its 前移 leaves two frames.
        /// </summary>
        private static ManualForm twoActions(byte[][] first, byte[][] second, bool swapFirst)
        {
            ORGAnimationFormat oaf = new ORGAnimationFormat();
            OAFSaveAndUploaHelper helper = new OAFSaveAndUploaHelper();
            foreach (byte[][] frames in new[] { first, second })
            {
                // Each action's waits are all 3, one for every frame given.
                oaf.AddAction("动作" + (oaf.Actions.Count + 1), frames.ToList(), frames.Select(f => 3).ToList());
                // When helper.Actions is null the numbering starts at 1.
                helper.AddAction("动作" + (helper.Actions == null ? 1 : helper.Actions.Count + 1), frames.ToList(), frames.Select(f => 3).ToList());
            }
            if (swapFirst)
            {
                // Reversing only the frame order leaves action 0's frames pointing at pictures 1
                // and then 0.
                oaf.Actions[0].Frames.Reverse();
                helper.Actions[0].Frames.Reverse();
            }
            ManualForm mf = new ManualForm(oaf, helper);
            mf.Show();
            return mf;
        }

        private static byte[] picture(System.Drawing.Color c)
        {
            System.Drawing.Bitmap b = new System.Drawing.Bitmap(8, 8);
            using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(b)) g.Clear(c);
            return ImageClass.BitmapToBytes(b, true);
        }

        [Fact]
        public void Animation_ActionDeletedWhosePicturesAreNotOneBlock_LeavesTheOtherOnItsPicture()
        {
            EditorHost.Run(() =>
            {
                EditorHost.NewProject("动画");
                byte[] red = picture(System.Drawing.Color.Red), blue = picture(System.Drawing.Color.Blue), green = picture(System.Drawing.Color.Green);
                // 动作1's frames swapped, so its pictures run 1, 0 before 动作2's 2.
                ManualForm mf = twoActions(new[] { red, blue }, new[] { green }, true);
                selectAction(mf, 0);
                Dialogs.DialogKit.Press(mf, "benDelete");
                assertActions(mf, new[] { "动作2" }, green);
                mf.Close();

                // 动作2 also shows 动作1's picture.
                mf = twoActions(new[] { red }, new[] { red, green }, false);
                selectAction(mf, 1);
                Dialogs.DialogKit.Press(mf, "benDelete");
                assertActions(mf, new[] { "动作1" }, red);
                mf.Close();
            });
        }

        [Fact]
        public void Animation_OpenedWithoutAnUploadHelper_ActionDeleted_LeavesTheOthersOnTheirPictures()
        {
            EditorHost.Run(() =>
            {
                EditorHost.NewProject("动画");
                ORGAnimationFormat oaf = new ORGAnimationFormat();
                List<byte[]> p = new List<byte[]>();
                foreach (System.Drawing.Color c in new[] { System.Drawing.Color.Red, System.Drawing.Color.Green, System.Drawing.Color.Blue })
                {
                    System.Drawing.Bitmap b = new System.Drawing.Bitmap(8, 8);
                    using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(b)) g.Clear(c);
                    p.Add(ImageClass.BitmapToBytes(b, true));
                    oaf.AddAction("动作" + p.Count, new List<byte[]> { p[p.Count - 1] }, new List<int> { 3 });
                }
                // No helper is passed, yet assertActions reads mf.uploadHelper, so the form must
                // build one from oaf.
                ManualForm mf = new ManualForm(oaf);     // as the animation list's 编辑 opens it
                mf.Show();
                selectAction(mf, 0);
                Dialogs.DialogKit.Press(mf, "benDelete");
                assertActions(mf, new[] { "动作2", "动作3" }, p[1], p[2]);
                mf.Close();
            });
        }

        /// <summary>
        /// A new show-animation dialog with Graphics\Oafs\ball.oaf (one action of one 8x8 frame)
        /// picked in its file box as Mono's file dialog gives it: joined to the folder with '/'.
        /// </summary>
        private static P_ShowOAF pickBall()
        {
            EventListTests.showMap(true);
            ORGAnimationFormat oaf = new ORGAnimationFormat { Name = "ball" };
            // One action, 弹跳, with one blank 8×8 frame held 3; the 8 is what the fallback
            // picture's width is checked against later.
            oaf.AddAction("弹跳", new List<byte[]> { ImageClass.BitmapToBytes(new System.Drawing.Bitmap(8, 8), true) }, new List<int> { 3 });
            oaf.Description.Add("Author", "t");
            oaf.ToFile(TempVar.ProjectPath + "\\Graphics\\Oafs\\ball.oaf");
            P_ShowOAF d = new P_ShowOAF(EventClass.getDeep(), 3, false);
            d.Show();
            TextButton box = (TextButton)d.Controls.Find("fileName", true)[0];
            // The path mixes backslashes with a final '/', as the summary says Mono's file dialog
            // gives it.
            box.returns = new[] { TempVar.ProjectPath + "\\Graphics\\Oafs/ball.oaf" };
            box.setText(box.returns[0], true);
            ((Delegate)typeof(TextButton).GetField("TextSetOver", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box)).DynamicInvoke(box, EventArgs.Empty);
            return d;
        }

        [Fact]
        public void Animation_PickedForTheEvent_IsStoredUnderOafs()
        {
            EditorHost.Run(() =>
            {
                P_ShowOAF d = pickBall();
                // (A message that no action is ticked would be answered and the event left null.)
                EditorHost.Answer(DialogResult.OK);
                ((Button)d.AcceptButton).PerformClick();
                // The file is stored relative to Graphics, with a backslash, even though it was
                // picked with a '/'.
                Assert.Equal("Oafs\\ball.oaf", d.main_evet.Parameter[1]);
            });
        }

        [Fact]
        public void Animation_NamedByAStringForTheEvent_IsStored()
        {
            EditorHost.Run(() =>
            {
                EventListTests.showMap(true);
                P_ShowOAF d = new P_ShowOAF(EventClass.getDeep(), 3, false);
                d.Show();
                ((RadioButton)d.Controls.Find("radioButton4", true)[0]).Checked = true;
                ((Button)d.AcceptButton).PerformClick();
                // ok is the dialog's own flag that the accept went through.
                Assert.True(d.ok);
                // Choosing radioButton4 stores 1 at Parameter 11, 0 at 12 and an empty file name
                // at 1.
                Assert.Equal("1", d.main_evet.Parameter[11]);
                Assert.Equal("0", d.main_evet.Parameter[12]);
                Assert.Equal("", d.main_evet.Parameter[1]);
            });
        }

        [Fact]
        public void Animation_SavedUnderANewNameFromTheEvent_ReloadsWithItsActionsAndShowsOnTheStage()
        {
            EditorHost.Run(() =>
            {
                P_ShowOAF d = pickBall();
                // Armed before btnEdit opens ManualForm modally. The animation is saved as ball2,
                // and OK is queued for the save's message.
                OnModal<ManualForm>(mf =>
                {
                    mf.txbName.Text = "ball2";
                    EditorHost.Answer(DialogResult.OK);
                    ((Button)mf.Controls.Find("btnSave", true)[0]).PerformClick();
                });
                ((Button)d.Controls.Find("btnEdit", true)[0]).PerformClick();
                DataGridView actions = (DataGridView)d.Controls.Find("actionsDataGrid", true)[0];
                // The dialog reloads ball2, so its action grid's column 1 lists 弹跳 again.
                Assert.Equal("弹跳", actions.Rows[0].Cells[1].Value);
                Assert.Equal("ball2.oaf", ((TextButton)d.Controls.Find("fileName", true)[0]).getShowTextEx());
                // The fallback picture is the first frame, not a 1x1 blank.
                using (System.Drawing.Image fallback = System.Drawing.Image.FromFile(TempVar.ProjectPath + "/Graphics/Oafs/ball2_容错.png"))
                    Assert.Equal(8, fallback.Width);

                EditorHost.Answer(DialogResult.OK);
                ((Button)d.AcceptButton).PerformClick();
                Assert.Equal("Oafs\\ball2.oaf", d.main_evet.Parameter[1]);
                // Picture 3 of the state built from this single event has a bitmap, so the
                // animation can be drawn on the stage.
                Assert.NotNull(GameScene_F.getPictures(new List<EventCommand> { d.main_evet }, 1)[3].bitmap);
            });
        }
    }
}
