/*
 * Drives each event-command editor dialog inside EditorHost.Run, and each test starts by making a
 * fresh project with EditorHost.NewProject. The dialog is built with a null command, or with an
 * existing EventCommand to edit. Its controls are set either directly or through DialogKit's Field
 * reflection helper, and then Press or Ok clicks its confirm button by name. The test then reads
 * the dialog's ok flag and the Code and Parameter array of the command it returns. Parameters are
 * compared as the strings the dialogs write, so the assertions fix both each field's position and
 * its text form.
 */
using System.Collections;
using System.Windows.Forms;
using DataStructure;
using MelvoBex.Control;
using MelvoBex.Control.SystemData;
using MelvoBex.Dialog._11;
using MelvoBex.Dialog._3;
using MelvoBex.Dialog._4;
using MelvoBex.Dialog._6;
using MelvoBex.Root;
using Xunit;
using static DataStructure.EventCommand;
using static Tests.MelvoBex.Dialogs.DialogKit;

namespace Tests.MelvoBex.Dialogs
{
    /// <summary>
    /// The event-command editors: each builds its EventCommand from what is entered, as
    /// the blades and the event lists take it (their ok flag and returned event).
    /// </summary>
    [Collection("editor")]
    public class EventEditorTests
    {
        /// <summary>
        /// Picture 3 shown as Half\alice.png at (300, 0), as EventClass.getSelectPiclist(true) lists it.
        /// </summary>
        private static Hashtable shownPicture()
        {
            // Key 3 is the picture number, and its string array lists number, file, then the
            // values the picture dialogs read. Index 3 holds "300", and the move test below shows
            // this is the value it replaces with the X entered (500).
            return new Hashtable { { 3, new itemEx("Half\\alice.png", new[] { "3", "Half\\alice.png", "0", "300", "0", "100", "100", "255", "0", "", "" }) } };
        }

        [Fact]
        public void TextInput_WritesSpeakerTextAndOptions()
        {
            // Everything that touches a dialog runs inside EditorHost.Run, and NewProject gives
            // each test its own project to write into.
            EditorHost.Run(() =>
            {
                EditorHost.NewProject("对话");
                TempVar.Pdata.UserRm.Height = true;   // the source view: the text box holds the text as written
                M_TextInput d = new M_TextInput(null, 0);
                d.name.Text = "Alice";
                d.textMessage1.Text = "Hello, there.\nLine two.";
                Press(d, "button4");              // 确定
                Assert.True(d.ok);
                Assert.Equal(EventID.xs显示文章, d.mainEvent.Code);
                string[] p = d.mainEvent.Parameter;
                // With no advanced option ticked, the command keeps the short nine-field layout,
                // with the speaker at index 0 and the text at index 2.
                Assert.Equal(9, p.Length);
                Assert.Equal("Alice", p[0]);
                // The newline typed into the box is stored as the two characters backslash and n,
                // so the whole dialogue stays in one parameter string.
                Assert.Equal("Hello, there.\\nLine two.", p[2]);
                Assert.Equal("2", p[5]);                  // the window at the bottom
                Assert.Equal("1", p[7]);                  // the window shown

                // An advanced option gives the nineteen-field layout, the options at 16.
                d = new M_TextInput(new EventCommand(EventID.xs显示文章, 0, p, 0, 0), 0);
                // The first result is fed back in as the command being edited, and the last
                // assertion in this block checks that the text survives that round trip unchanged.
                d.cboSwitchEX.Checked = true;
                d.cboClickhide.Checked = true;
                Press(d, "button4");              // 确定
                p = d.mainEvent.Parameter;
                Assert.Equal(19, p.Length);
                Assert.Equal("0", p[9]);
                Assert.Equal("0,0,0", p[11]);
                // Field 16 packs the advanced options into one '|'-separated string, and its
                // seventh item (index 6) reads "1" once these two boxes are ticked.
                Assert.Equal("1", p[16].Split('|')[6]);
                Assert.Equal("Hello, there.\\nLine two.", p[2]);
            });
        }

        [Fact]
        public void PlotBranch_RenamesAndAddsOptions()
        {
            EditorHost.Run(() =>
            {
                EditorHost.NewProject("分歧");
                M_PlotDiff d = new M_PlotDiff(null, 0);
                // The saved result shows the list starting with two options plus a final add row.
                // Row 0 is renamed, the second row keeps its default name, and typing on the row
                // at Items.Count - 1 appends a third option.
                d.dataList1.SelectedIndex = 0;
                d.txtNewItem.Text = "Go left";
                d.dataList1.SelectedIndex = d.dataList1.Items.Count - 1;
                d.txtNewItem.Text = "Stay";            // typing on the add row adds an option
                Press(d, "btnOk");
                Assert.True(d.isok);
                Assert.Equal(EventID.jq剧情分歧, d.returnEvent.Code);
                // An option left unnamed keeps its name without the hint.
                Assert.Equal(new[] { "Go left", "选项2", "Stay" }, d.returnEvent.Parameter);
            });
        }

        [Fact]
        public void PlotBranch_AdvancedButtonsLieAboveTheBottomRow()
        {
            EditorHost.Run(() =>
            {
                EditorHost.NewProject("高级");
                using (M_PlotDiff d = new M_PlotDiff(null, 0))
                {
                    // The form is shown so it is laid out and scaled before any bounds are read,
                    // and the using block disposes it afterwards.
                    d.Show();                          // scaled by Mono to its font
                    d.chbHard.Checked = true;          // 高级功能
                    // btnTimeOn's Bottom is relative to panelSet, so adding panelSet.Top puts it
                    // in form coordinates before it is compared with the button panel's top.
                    Assert.True(d.panelSet.Top + d.btnTimeOn.Bottom <= d.panelBtn.Top);
                    Assert.True(d.panelBtn.Bottom <= d.ClientSize.Height);
                }
            });
        }

        [Fact]
        public void Condition_ComparesANumberWithElse()
        {
            EditorHost.Run(() =>
            {
                EditorHost.NewProject("条件");
                L_DiffCondition d = new L_DiffCondition(null, 0);
                // txtBtnVar is private, so Field reaches it by reflection. Setting returns
                // supplies what picking a variable would, and its first value "2" comes back as
                // p[0].
                TextButton var = Field<TextButton>(d, "txtBtnVar");
                var.returns = new[] { "2", "" };
                // Operator index 1 is saved as "1" in p[1], and the summary text in p[5] shows it
                // as >=.
                Field<ComboBox>(d, "cboOp").SelectedIndex = 1;
                Field<VarSelectList>(d, "varSelectList1").nudNum.Value = 10;
                d.chbElse.Checked = true;
                Ok(d);
                Assert.True(d.isOk);
                Assert.Equal(EventID.tj条件分歧, d.returnEvent.Code);
                string[] p = d.returnEvent.Parameter;
                Assert.Equal("2", p[0]);
                Assert.Equal("1", p[1]);                  // >=
                Assert.Equal("10", p[3]);
                Assert.Equal("1", p[4]);                  // with an else part
                Assert.EndsWith(">= 10", p[5]);
            });
        }

        [Fact]
        public void Buttons_OneBranchPerPickedButtonWithItsPosition()
        {
            EditorHost.Run(() =>
            {
                EditorHost.NewProject("按钮");
                L_DiffButton d = new L_DiffButton(null, 0);
                d.txtBtnSelect.returns = new[] { "0", "" };
                d.function.txtBtnChange();             // picking on the add row adds the branch
                // Selecting the branch just added and then editing nX and nY sets its position,
                // which gives the first parameter "0,100,200".
                d.dataList1.SelectedIndex = 0;
                d.nX.Value = 100;
                d.nY.Value = 200;
                d.txtBtnSelect.returns = new[] { "1", "" };
                d.dataList1.SelectedIndex = d.dataList1.Items.Count - 1;
                d.txtBtnSelect.returns = new[] { "1", "" };
                // A second branch is picked on the add row with button 1 and no position typed in.
                d.function.txtBtnChange();
                Press(d, "btnOk");
                Assert.True(d.isok);
                // Each branch is saved as button index, X and Y joined by commas. The second
                // branch carries Buttons[1]'s own coordinates from the project's system data
                // because none were entered for it.
                Assert.Equal(new[] { "0,100,200", "1," + TempVar.Pdata.System.Buttons[1].X + "," + TempVar.Pdata.System.Buttons[1].Y },
                    d.returnEvent.Parameter);
            });
        }

        [Fact]
        public void AutoPlay_OnOrOff()
        {
            EditorHost.Run(() =>
            {
                EditorHost.NewProject("自动");
                M_AutoPlay d = new M_AutoPlay(null, 0);
                d.rdoOFF.Checked = true;
                Press(d, "btnOk");
                Assert.True(d.isok);
                // Off is saved as a number followed by a word, the same form the float-button
                // switch at the end of this class uses for on.
                Assert.Equal(new[] { "0", "OFF" }, d.returnEvent.Parameter);
            });
        }

        [Fact]
        public void Variables_OperatorAndTwoOperands()
        {
            EditorHost.Run(() =>
            {
                EditorHost.NewProject("数值");
                L_SetVarWin d = new L_SetVarWin(null, 0);
                d.cboOperateEx.SelectedIndex = 1;      // +=
                d.varSelectList1.nudNum.Value = 5;
                d.chbMore.Checked = true;
                d.cboOp2Ex.SelectedItem = "*";
                d.varSelectList2.nudNum.Value = 2;
                Press(d, "btnOk");
                Assert.True(d.isOk);
                Assert.Equal(EventID.sz数值操作, d.returnEvent.Code);
                string[] p = d.returnEvent.Parameter;
                // p[2] "0" and p[3] "5" are the first operand, p[6] "2" is the second operator,
                // and p[8] "2" is the second operand's value.
                Assert.Equal(new[] { "0", "5", "2", "2" }, new[] { p[2], p[3], p[6], p[8] });   // fixed 5, *, fixed 2
                // The summary is compared with its spaces removed and single spaces put back
                // inside the full-width brackets, so only the expression 5*2 and its brackets
                // matter, not the dialog's own spacing.
                Assert.EndsWith("（ 5*2 ）", p[4].Replace(" ", "").Replace("（", "（ ").Replace("）", " ）"));
            });
        }

        [Fact]
        public void Variables_AnOlderSixFieldEventIsSavedWithNineFields()
        {
            EditorHost.Run(() =>
            {
                EditorHost.NewProject("旧数值");
                // A six-field array has no second-operator fields. Saving it unchanged adds them,
                // returning p[6] as "-1" and p[7] and p[8] as "0", while the value 5 stays at
                // p[3].
                L_SetVarWin d = new L_SetVarWin(new EventCommand(EventID.sz数值操作, 0, new[] { "0", "0", "0", "5", "", "0" }, 0, 0), 0);
                Press(d, "btnOk");
                Assert.True(d.isOk);
                string[] p = d.returnEvent.Parameter;
                Assert.Equal(new[] { "5", "-1", "0", "0" }, new[] { p[3], p[6], p[7], p[8] });
            });
        }

        [Fact]
        public void PictureMove_NewPositionOfAShownPicture()
        {
            EditorHost.Run(() =>
            {
                EditorHost.NewProject("移动");
                // The shownPicture table gives the dialog picture 3 to work on, and only the X box
                // and the duration are changed.
                P_PictureMove d = new P_PictureMove(null, 0, shownPicture(), true);
                d.z_x.Value = 500;
                d.time.Value = 30;
                Press(d, "btnOk");
                Assert.True(d.ok);
                string[] p = d.main_event.Parameter;
                // The first five fields come from the listed picture, with X at index 3 changed
                // from 300 to 500, and the duration 30 is stored at p[9].
                Assert.Equal(new[] { "3", "Half\\alice.png", "0", "500", "0" }, new[] { p[0], p[1], p[2], p[3], p[4] });
                Assert.Equal("30", p[9]);
            });
        }

        [Fact]
        public void PictureRotate_AngleAndTime()
        {
            EditorHost.Run(() =>
            {
                EditorHost.NewProject("旋转");
                P_PictureRotate d = new P_PictureRotate(null, 0, shownPicture());
                d.nudAngle.Value = 90;
                d.nudTime.Value = 30;
                d.chbLoop.Checked = true;
                Press(d, "btnOk");
                Assert.True(d.isOk);
                string[] p = d.returnEvent.Parameter;
                // Rotation stores the picture number, "0", the time 30, "0", the angle 90 and the
                // loop box as "1".
                Assert.Equal(new[] { "3", "0", "30", "0", "90", "1" }, new[] { p[0], p[1], p[2], p[3], p[4], p[5] });
            });
        }

        [Fact]
        public void BreakLoop_HowManyLoopsToLeave()
        {
            EditorHost.Run(() =>
            {
                EditorHost.NewProject("循环");
                // With these arguments the box lists exactly two entries, and choosing index 1
                // saves "2", the selected index plus one.
                L_BreakLoop d = new L_BreakLoop(null, 2, 2);
                Assert.Equal(new object[] { "跳出1层", "跳出2层" }, new object[] { d.cboLoop.Items[0], d.cboLoop.Items[1] });
                d.cboLoop.SelectedIndex = 1;
                Press(d, "btnOK");
                Assert.True(d.isOk);
                Assert.Equal("2", d.returnEvent.Parameter[0]);
            });
        }

        [Fact]
        public void SaveLoad_LoadSlotAndDelete()
        {
            EditorHost.Run(() =>
            {
                EditorHost.NewProject("存档");
                L_SaveLoad d = new L_SaveLoad(null, 0);
                d.cboSaveLoad.SelectedIndex = 1;       // 读档
                d.cboSaveNum.SelectedIndex = 2;        // slot 3
                d.deleteChk.Checked = true;
                Press(d, "btnOk");
                Assert.True(d.isOk);
                // Load is mode "1", the slot is saved one-based so index 2 gives "3", and the
                // delete box gives "1".
                Assert.Equal(new[] { "1", "3", "1" }, d.returnEvent.Parameter);
            });
        }

        [Fact]
        public void SaveLoad_ASlotAboveTheMaximumIsKept()
        {
            EditorHost.Run(() =>
            {
                EditorHost.NewProject("存档上限");
                // Max + 1 is above the project's slot maximum. Opening an existing command with
                // that slot and confirming must return all three fields unchanged.
                string slot = (TempVar.Pdata.System.Sldata.Max + 1).ToString();
                L_SaveLoad d = new L_SaveLoad(new EventCommand(EventID.Save, 0, new[] { "1", slot, "0" }, 0, 0), 0);
                Press(d, "btnOk");
                Assert.True(d.isOk);
                Assert.Equal(new[] { "1", slot, "0" }, d.returnEvent.Parameter);
            });
        }

        [Fact]
        public void FloatButtonSwitch_On()
        {
            EditorHost.Run(() =>
            {
                EditorHost.NewProject("悬浮");
                SwitchFloatButton d = new SwitchFloatButton(0);
                // rbOn is private and reached through Field, and on is saved as "1", "ON".
                Field<RadioButton>(d, "rbOn").Checked = true;
                Press(d, "btnOk");
                Assert.True(d.OK);
                Assert.Equal(new[] { "1", "ON" }, d.mainEC.Parameter);
            });
        }
    }
}
