/*
 * A dialog for the five talk-window buttons: which are shown, their captions, and where they sit.
 * Positions are either a row or column laid out from a start point and a span, or free per-button
 * coordinates. The constructor backs up the owner's TalkData and points at its live copy, then
 * init fills the controls and builds the owner's image buttons while isInit keeps the change
 * handlers idle. After that, each coordinate, span or mode change writes straight into
 * main.data.TalkWin.ButtonsEx and redraws the owner. OK pushes the mode flags to the owner, and
 * Cancel puts deep copies of the backup back into the live data.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;

using MelvoBex.Root;
using MelvoBex.Dialog._2;
using DataStructure;

namespace MelvoBex.Control.SystemData
{
    public class Message_BtnSet : Form
    {
        /// <summary>
        /// Both tables use keys 0-4, and the same key is used as the ButtonsEx index in init. They
        /// map a slot to its caption TextButton and its on/off CheckBox, and the owner's helpers
        /// look a control's slot up by key.
        /// </summary>
        private Hashtable btnHash,chkHash;     //文字按钮组， 开关组
        /// <summary>
        /// The owner window. Its data, imageButtons, SelectButtonIndex, btnSpan, isbtnFree and
        /// isRow are read and written throughout this class.
        /// </summary>
        private Message_F main;    //主窗口的引用
        private GroupBox groupBox7;
        /// <summary>
        /// When checked, the X/Y inputs edit one selected button. When unchecked, they are the
        /// start of the row or column.
        /// </summary>
        public CheckBox chbFree;
        /// <summary>
        /// Checked lays buttons out in a row, with X advancing by the span. Unchecked lays them out
        /// in a column, with Y advancing.
        /// </summary>
        public CheckBox chbRow;
        public NumericUpDown buttonX;
        public Label lblBtnX;
        /// <summary>
        /// The step between consecutive visible buttons along the chosen direction.
        /// </summary>
        public NumericUpDown btnSpan;
        public Label lblBtnY;
        public NumericUpDown buttonY;
        private Label label12;
        private GroupBox groupBox6;
        public TextButton textButton8;
        public TextButton textButton7;
        public TextButton textButton6;
        public TextButton textButton5;
        public TextButton textButton4;
        public CheckBox checkBox6;
        public CheckBox checkBox2;
        public CheckBox checkBox5;
        public CheckBox checkBox3;
        public CheckBox checkBox4;
        public System.Windows.Forms.Button btnOk;
        public System.Windows.Forms.Button btnCancel;
        /// <summary>
        /// The six-slot array built here is replaced in the constructor by the owner's array, so
        /// after construction its length comes from main.
        /// </summary>
        public ImageButton[] imageButtons = new ImageButton[6];
        /// <summary>
        /// Static, so it is shared by every instance of this dialog, and each constructor
        /// overwrites it with the current owner's data.
        /// </summary>
        private static DataStructure.TalkData tempData;
        private DataStructure.TalkData beforeData;  //还原按钮的备份
        /// <summary>
        /// Taken from the constructor argument and never reassigned in this class. changeBtnXY uses
        /// it, while the other handlers read main.SelectButtonIndex.
        /// </summary>
        private int SelectButtonIndex = -1;
        // 初始化标志
        public bool isInit = false;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// selectedIndex is the button that free mode moves through changeBtnXY.
        /// </summary>
        public Message_BtnSet(Message_F ms,int selectedIndex)
        {
            InitializeComponent();
            // Places the dialog at the owner's X plus half the spare screen width, and 50 px lower
            // than flush above groupBox3, so it overlaps the group's top edge.
            this.Location = new System.Drawing.Point(ms.main.Location.X + (System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width - this.Width) / 2, ms.main.Parent.Parent.Parent.Location.Y + ms.main.groupBox3.Location.Y - this.Height + 50);
            // The hashes are built after InitializeComponent because they hold the control
            // instances it creates.
            btnHash = setBtnHash();
            chkHash = setChkHash();
            // tempData is the same object as ms.data, so edits through main.data show here at
            // once. Only beforeData is a separate deep copy, used by Cancel.
            tempData = ms.data;
            beforeData = (DataStructure.TalkData)ProjectClass.DeepCopy(ms.data);//备份最原始的值  
            main = ms;
            SelectButtonIndex = selectedIndex;
            // This is the same array as main.imageButtons, so the entries init writes there are
            // seen here too.
            imageButtons = main.imageButtons;
            // init runs last because it reads tempData, main, imageButtons and both hashes.
            init();
        }

        //===============================================================================================================
        //初始化display。调整布局。
        public void init()
        {
            // Set first so handlers fired by the value changes below return before they re-lay out
            // buttons.
            isInit = true;
            // 初始化开关
            for (int i = 0; i < chkHash.Count; i++)
            {
                ((CheckBox)chkHash[i]).Checked = (SystemWin.systemData.Buttons[tempData.TalkWin.ButtonsEx[i].Index].MoveImage.name == "" && SystemWin.systemData.Buttons[tempData.TalkWin.ButtonsEx[i].Index].NoneImage.name == "") ? false : true;
            }
            // A button whose normal image fails to load gets a null entry and is unchecked. Every
            // layout loop treats a null entry as a hidden button.
            for (int i = 0; i < tempData.TalkWin.ButtonsEx.Length; i++)
            {
                // Element 0 is loaded from the NoneImage name and element 1 from the MoveImage
                // name, both under the project's Graphics\Button folder. The names come from the
                // system button entry that ButtonsEx[i].Index selects.
                Image[] inTemp = new Image[] { 
                                    ImageClass.loadImage(TempVar.ProjectPath +  @"\Graphics\Button\" + SystemWin.systemData.Buttons[tempData.TalkWin.ButtonsEx[i].Index].NoneImage.name),
                                    ImageClass.loadImage(TempVar.ProjectPath +  @"\Graphics\Button\" + SystemWin.systemData.Buttons[tempData.TalkWin.ButtonsEx[i].Index].MoveImage.name)};
                // This can undo the first loop. A box checked because some image name is set is
                // unchecked again when the NoneImage file does not load. Each such change runs
                // checkBox_CheckedChanged, which updates enabling and then returns early.
                if (inTemp[0] == null)
                {
                    main.imageButtons[i] = null;
                    ((CheckBox)chkHash[i]).Checked = false;
                }
                else
                    main.imageButtons[i] = new ImageButton(inTemp, main.data.TalkWin.ButtonsEx[i].X, main.data.TalkWin.ButtonsEx[i].Y, true, false);
                ((TextButton)btnHash[i]).setText(SystemWin.systemData.Buttons[tempData.TalkWin.ButtonsEx[i].Index].Name, false, tempData.TalkWin.ButtonsEx[i].Index);
            }
            // 设置横、纵向
            if (tempData.TalkWin.ButtonsEx[0].X == tempData.TalkWin.ButtonsEx[1].X)
            {
                // Direction is decided from buttons 0 and 1 only, even when they are hidden. Equal
                // X means a column, and the span is their Y gap. For example, (100,50) and
                // (100,90) give a column with span 40.
                chbRow.Checked = false;
                btnSpan.Value = tempData.TalkWin.ButtonsEx[1].Y - tempData.TalkWin.ButtonsEx[0].Y;
            }
            else
            {
                chbRow.Checked = true;
                // Different X means a row with span taken from the X gap, whatever the Y values
                // are. For example, X 100 and 150 give span 50.
                btnSpan.Value = tempData.TalkWin.ButtonsEx[1].X - tempData.TalkWin.ButtonsEx[0].X;
            }

            // 设置坐标
            int start = 0;
            // Scanning downward leaves start at the lowest index with any image name set. Names on
            // buttons 2 and 4 only give start 2. With no names anywhere, start stays 0. Visibility
            // here is judged by names, while the layout loops judge it by loaded images.
            for (int i = tempData.TalkWin.ButtonsEx.Length - 1; i >= 0; i--)
            {
                if (!(SystemWin.systemData.Buttons[tempData.TalkWin.ButtonsEx[i].Index].MoveImage.name == ""
                    && SystemWin.systemData.Buttons[tempData.TalkWin.ButtonsEx[i].Index].NoneImage.name == ""))
                    start = i;
            }
            // A stored coordinate outside the input's -2000..2000 range makes the assignment
            // throw, and 0 is shown instead.
            try
            {
                buttonX.Value = tempData.TalkWin.ButtonsEx[start].X;
            }
            catch
            {
                buttonX.Value = 0;
            }
            try
            {
                buttonY.Value = tempData.TalkWin.ButtonsEx[start].Y;
            }
            catch
            {
                buttonY.Value = 0;
            }

            // Must run after direction, span and start are set, because IsFreeSet rebuilds the
            // expected layout from these controls.
            chbFree.Checked = IsFreeSet();

            // The owner's copies of span, free flag and direction are synced so its drawing
            // matches the controls just filled.
            main.btnSpan = (int)btnSpan.Value;
            main.isbtnFree = chbFree.Checked;
            main.isRow = chbRow.Checked;

            main.main.Refresh();
            // Clearing the flag re-enables the handlers. None of the values set above moved a
            // button.
            isInit = false;
        }
        
        /// <summary>
        /// Positions need no copying here, because every handler already wrote them into main.data.
        /// OK only hands the mode flags and span to the owner before the final change and redraw.
        /// </summary>
        public void btnOk_Click(object sender, EventArgs e)
        {
            main.isbtnFree = chbFree.Checked;
            main.isRow = chbRow.Checked;
            main.btnSpan = (int)btnSpan.Value;
            main.change();
            main.mainRefresh();
            this.Close();
        }
        
        //取消并还原
        public void btnCancel_Click(object sender, EventArgs e)
        {
            // Each target gets its own deep copy, so after cancelling the three no longer share
            // objects.
            tempData = (DataStructure.TalkData)ProjectClass.DeepCopy(beforeData);               //{ 将所有设置还原成调用界面的数值
            main.data = (DataStructure.TalkData)ProjectClass.DeepCopy(beforeData);              //| 这里总共有3步 这步是临时变量的还原。总共2个变量
            SystemWin.systemData.Talk = (DataStructure.TalkData)ProjectClass.DeepCopy(beforeData);//| 这步是系统数据的变量的还原
            main.mainRefresh();                                                                 //} 这步是刷新整个系统
            // Escape also reaches this handler, since the form's CancelButton is this button.
            this.Close();
        }
        
        //===============================================================================================================
        //文字按钮选择框改变
        private void checkBox_CheckedChanged(object sender, EventArgs e)
        {
            // Runs before the isInit check, so the enabled state still follows the checkbox while
            // init sets it.
            main.isEnableBtn(main.getKey((CheckBox)sender, chkHash), ((CheckBox)sender).Checked, btnHash);
            // Leaving here during init keeps the stored positions as loaded, so only the enabled
            // state changes.
            if (isInit) return;

            //由于设置开关与设置坐标使用相同函数，判断自由设置开关，取误操作值
            int index = 0;

            // Row/column layout packs the visible buttons one after another. With start X 100,
            // span 40 and buttons 0, 2, 3 visible, they get X 100, 140, 180. Hidden buttons keep
            // their X, but every button gets the start Y.
            if (!chbFree.Checked)
            {
                // i counts the visible buttons placed so far. A null imageButtons entry does not
                // advance it, so hidden slots leave no gap.
                int i = 0;
                if (chbRow.Checked)
                {
                    for (int ix = 0; ix < main.data.TalkWin.ButtonsEx.Length; ix++)
                    {
                        if (main.imageButtons[ix] != null)
                        {
                            main.data.TalkWin.ButtonsEx[ix].X = (int)buttonX.Value + i * (int)btnSpan.Value;
                            i++;
                        }
                        main.data.TalkWin.ButtonsEx[ix].Y = (int)buttonY.Value;
                    }
                }
                else
                {
                    // The column branch mirrors the row branch. With start Y 50, span 30 and
                    // buttons 0 and 1 visible, they get Y 50 and 80, and every button gets the
                    // start X.
                    for (int ix = 0; ix < main.data.TalkWin.ButtonsEx.Length; ix++)
                    {
                        if (main.imageButtons[ix] != null)
                        {
                            main.data.TalkWin.ButtonsEx[ix].Y = (int)buttonY.Value + i * (int)btnSpan.Value;
                            i++;
                        }
                        main.data.TalkWin.ButtonsEx[ix].X = (int)buttonX.Value;
                    }
                }
            }
            else
            {
                // In free mode only the selected button moves. With no selection (-1) nothing
                // changes.
                index = main.SelectButtonIndex;
                if (index != -1)
                {
                    main.data.TalkWin.ButtonsEx[index].X = (int)buttonX.Value;
                    main.data.TalkWin.ButtonsEx[index].Y = (int)buttonY.Value;
                }
            }
            main.mainRefresh();
            main.change();
        }


        //文本改变
        private void textButton_TextSetOver(object sender, EventArgs e)
        {
            // The owner updates the slot for the edited caption first, and then the main window is
            // redrawn with it.
            main.setTalkBtn((TextButton)sender, chkHash, btnHash);
            main.mainRefresh();
            main.change();
        }

        //X轴设定
        public void buttonX_ValueChanged(object sender, EventArgs e)
        {
            // Returns while isInit is set, which init and setShowXY use to change the shown values
            // without moving buttons.
            if (isInit) return;

            //由于设置开关与设置坐标使用相同函数，判断自由设置开关，取误操作值
            int index = 0;
            // Both X and Y are rewritten from the two inputs, so an X change also reapplies the
            // current Y. In row mode with span 40 and three visible buttons, raising X from 100 to
            // 120 gives X 120, 160 and 200.
            if (!chbFree.Checked)
            {
                int i = 0;
                if (chbRow.Checked)
                {
                    for (int ix = 0; ix < main.data.TalkWin.ButtonsEx.Length; ix++)
                    {
                        if (main.imageButtons[ix] != null)
                        {
                            main.data.TalkWin.ButtonsEx[ix].X = (int)buttonX.Value + i * (int)btnSpan.Value;
                            i++;
                        }
                        main.data.TalkWin.ButtonsEx[ix].Y = (int)buttonY.Value;
                    }
                }
                else
                {
                    for (int ix = 0; ix < main.data.TalkWin.ButtonsEx.Length; ix++)
                    {
                        if (main.imageButtons[ix] != null)
                        {
                            main.data.TalkWin.ButtonsEx[ix].Y = (int)buttonY.Value + i * (int)btnSpan.Value;
                            i++;
                        }
                        main.data.TalkWin.ButtonsEx[ix].X = (int)buttonX.Value;
                    }
                }
            }
            else
            {
                index = main.SelectButtonIndex;
                if (index != -1)
                {
                    main.data.TalkWin.ButtonsEx[index].X = (int)buttonX.Value;
                    main.data.TalkWin.ButtonsEx[index].Y = (int)buttonY.Value;
                }
            }
            main.mainRefresh();
            main.change();
        }

        //Y轴设定
        public void buttonY_ValueChanged(object sender, EventArgs e)
        {
            // This mirrors buttonX_ValueChanged. In column mode with span 30 and three visible
            // buttons, raising Y from 50 to 60 gives Y 60, 90 and 120.
            if (isInit) return;

            //由于设置开关与设置坐标使用相同函数，判断自由设置开关，取误操作值
            int index = 0;
            if (!chbFree.Checked)
            {
                int i = 0;
                if (chbRow.Checked)
                {
                    for (int ix = 0; ix < main.data.TalkWin.ButtonsEx.Length; ix++)
                    {
                        if (main.imageButtons[ix] != null)
                        {
                            main.data.TalkWin.ButtonsEx[ix].X = (int)buttonX.Value + i * (int)btnSpan.Value;
                            i++;
                        }
                        main.data.TalkWin.ButtonsEx[ix].Y = (int)buttonY.Value;
                    }
                }
                else
                {
                    for (int ix = 0; ix < main.data.TalkWin.ButtonsEx.Length; ix++)
                    {
                        if (main.imageButtons[ix] != null)
                        {
                            main.data.TalkWin.ButtonsEx[ix].Y = (int)buttonY.Value + i * (int)btnSpan.Value;
                            i++;
                        }
                        main.data.TalkWin.ButtonsEx[ix].X = (int)buttonX.Value;
                    }
                }
            }
            else
            {
                index = main.SelectButtonIndex;
                if (index != -1)
                {
                    main.data.TalkWin.ButtonsEx[index].X = (int)buttonX.Value;
                    main.data.TalkWin.ButtonsEx[index].Y = (int)buttonY.Value;
                }
            }
            main.mainRefresh();
            main.change();
        }

        /// <summary>
        /// Unchecking asks first, because leaving free mode re-lays out every button from the start
        /// point.
        /// </summary>
        private void chbFree_CheckedChanged(object sender, EventArgs e)
        {
            // bb holds the state the user just chose, before the prompt can reset it.
            bool bb = chbFree.Checked;
            //如果取消自由排列提示坐标将丢失
            if (!bb
                && DialogResult.Cancel == MessageBox.Show("取消自由坐标您设置的坐标将会丢失，是否继续？", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk))
            {
                // This re-enters this handler with Checked true and runs the free-mode branch
                // before the return below.
                chbFree.Checked = true;
                return;
            }
            // The label wording switches between the selected button and the layout start, to
            // match what X/Y edit in each mode.
            lblBtnX.Text = bb ? "选择按钮X坐标：" : "按钮起始X坐标：";
            lblBtnY.Text = bb ? "选择按钮Y坐标：" : "按钮起始Y坐标：";
            // Span and direction only shape row/column layout, so they are disabled in free mode.
            btnSpan.Enabled = !bb;
            chbRow.Enabled = !bb;
            // 自由排序功能
            if (bb)
            {
                // Entering free mode selects the first visible button and shows its coordinates.
                for (int i = 0; i < imageButtons.Length; i++)
                {
                    if (imageButtons[i] != null)
                    {
                        setShowXY(main.data.TalkWin.ButtonsEx[i].X, main.data.TalkWin.ButtonsEx[i].Y);
                        // Only the ImageButton's IsSelect flag is set here. main.SelectButtonIndex
                        // is not changed in this class.
                        imageButtons[i].IsSelect = true;
                        break;
                    }
                }
            }
            else
            {
                // The first visible button's coordinates become the new start point. After that,
                // the first selected button is deselected.
                bool noneisNull = false;
                for (int i = 0; i < imageButtons.Length; i++)
                {
                    if (imageButtons[i] != null)
                    {
                        if (!noneisNull)
                        {
                            setShowXY(main.data.TalkWin.ButtonsEx[i].X, main.data.TalkWin.ButtonsEx[i].Y);
                            noneisNull = true;
                        }
                        if (imageButtons[i].IsSelect)
                        {
                            imageButtons[i].IsSelect = false;
                            break;
                        }
                    }
                }
                // chbFree is unchecked at this point, so posChange takes the row/column path and
                // re-lays out every visible button from the start point just shown.
                posChange();
            }
            // This also runs on the re-entered call started by the Cancel answer, so the owner
            // ends up with isbtnFree true there.
            main.isbtnFree = chbFree.Checked;
            main.mainRefresh();
            main.change();
        }

        private void chbRow_CheckedChanged(object sender, EventArgs e)
        {
            if (isInit) return;
            // isRow is set before the re-layout so the main window draws in the new direction.
            main.isRow = chbRow.Checked;
            // This re-lays out from the current start in the new direction. changeBtnXY redraws
            // the owner itself, so only change follows.
            changeBtnXY((int)buttonX.Value, (int)buttonY.Value);

            //刷新
            main.change();
        }

        private void btnSpan_ValueChanged(object sender, EventArgs e)
        {
            if (isInit) return;
            main.btnSpan = (int)btnSpan.Value;

            // In free mode the span is stored but positions are left as they are.
            if (!chbFree.Checked)
            {
                // Row example: start X 100, buttons 0, 1 and 3 visible, span raised from 40 to 60.
                // X becomes 100, 160 and 220.
                int i = 0;
                if (chbRow.Checked)
                {
                    for (int ix = 0; ix < main.data.TalkWin.ButtonsEx.Length; ix++)
                    {
                        if (main.imageButtons[ix] != null)
                        {
                            main.data.TalkWin.ButtonsEx[ix].X = (int)buttonX.Value + i * (int)btnSpan.Value;
                            i++;
                        }
                        main.data.TalkWin.ButtonsEx[ix].Y = (int)buttonY.Value;
                    }
                }
                else
                {
                    for (int ix = 0; ix < main.data.TalkWin.ButtonsEx.Length; ix++)
                    {
                        if (main.imageButtons[ix] != null)
                        {
                            main.data.TalkWin.ButtonsEx[ix].Y = (int)buttonY.Value + i * (int)btnSpan.Value;
                            i++;
                        }
                        main.data.TalkWin.ButtonsEx[ix].X = (int)buttonX.Value;
                    }
                }
            }
            main.mainRefresh();
            main.change();

        }

        #region Other
        /// <summary>
        /// Keys 0-4 follow the top-to-bottom order of the text buttons on the form and index
        /// ButtonsEx. They do not follow control names.
        /// </summary>
        public Hashtable setBtnHash()
        {
            return new Hashtable(){
                {0,textButton4},
                {1,textButton5},
                {2,textButton8},
                {3,textButton6},
                {4,textButton7}
            };
        }
        /// <summary>
        /// Same top-to-bottom order as setBtnHash. The keys do not match the checkboxes' Tag
        /// values: checkBox6 has Tag "4" but key 2.
        /// </summary>
        public Hashtable setChkHash()
        {
            return new Hashtable(){
                {0,checkBox2},
                {1,checkBox3},
                {2,checkBox6},
                {3,checkBox5},
                {4,checkBox4}
            };
        }

        /// <summary>
        /// Returns true if any visible button is not where row/column layout from the current
        /// start, span and direction would put it. A button counts as hidden when both image names
        /// are empty, and it does not advance k. With start (0,0), span 40 and a column, buttons
        /// expect Y 0, 40, 80... Any other stored Y means free placement.
        /// </summary>
        public bool IsFreeSet()
        {
            // p holds the expected position of each slot. Slots of hidden buttons keep (0,0) and
            // are skipped again in the comparison. Both loops read exactly five ButtonsEx entries.
            Point[] p = new Point[5];
            int k = 0;
            for (int i = 0; i < 5; i++)
            {
                if (SystemWin.systemData.Buttons[tempData.TalkWin.ButtonsEx[i].Index].MoveImage.name == ""
                    && SystemWin.systemData.Buttons[tempData.TalkWin.ButtonsEx[i].Index].NoneImage.name == "")
                    continue;
                // k counts only the visible buttons, so a hidden slot leaves no gap in the
                // expected positions.
                p[i].X = chbRow.Checked ? (int)buttonX.Value + k * (int)btnSpan.Value : (int)buttonX.Value;
                p[i].Y = !chbRow.Checked ? (int)buttonY.Value + k * (int)btnSpan.Value : (int)buttonY.Value;
                k++;
            }
            for (int i = 0; i < 5; i++)
            {
                if (SystemWin.systemData.Buttons[tempData.TalkWin.ButtonsEx[i].Index].MoveImage.name == ""
                    && SystemWin.systemData.Buttons[tempData.TalkWin.ButtonsEx[i].Index].NoneImage.name == "")
                    continue;
                // The first mismatch decides the result. In init, this runs with the start taken
                // from the first named button and the span taken from buttons 0 and 1.
                if (p[i].X != tempData.TalkWin.ButtonsEx[i].X || p[i].Y != tempData.TalkWin.ButtonsEx[i].Y)
                {
                    return true;
                }
            }
            return false;
        }

        public void RefreshNum()
        {
            // The handlers are detached instead of setting isInit, so showing the values does not
            // trigger a re-layout.
            buttonX.ValueChanged -= new EventHandler(buttonX_ValueChanged);
            buttonY.ValueChanged -= new EventHandler(buttonY_ValueChanged);
            if (chbFree.Checked)
            {
                // In free mode the selected button's coordinates are shown. Otherwise the first
                // visible button's coordinates are shown, since that button is the start point.
                if (main.SelectButtonIndex != -1)
                {
                    buttonX.Value = main.data.TalkWin.ButtonsEx[main.SelectButtonIndex].X;
                    buttonY.Value = main.data.TalkWin.ButtonsEx[main.SelectButtonIndex].Y;
                }
            }
            else
            {
                for (int i = 0; i < main.data.TalkWin.ButtonsEx.Length; i++)
                {
                    if (main.imageButtons[i] != null)
                    {
                        buttonX.Value = main.data.TalkWin.ButtonsEx[i].X;
                        buttonY.Value = main.data.TalkWin.ButtonsEx[i].Y;
                        break;
                    }
                }
            }
            // Re-attaching restores the single subscriptions made in InitializeComponent, so each
            // value change again runs one handler.
            buttonX.ValueChanged += new EventHandler(buttonX_ValueChanged);
            buttonY.ValueChanged += new EventHandler(buttonY_ValueChanged);
        }

        //X和Y坐标设置
        public void setShowXY(int x = 0, int y = 0)
        {
            // isInit keeps the ValueChanged handlers and posChange from moving buttons while the
            // shown values are replaced.
            isInit = true;
            // Out-of-range values fall back to 0, because NumericUpDown.Value throws outside
            // Minimum..Maximum.
            if (x < buttonX.Minimum || x > buttonX.Maximum) x = 0;
            if (y < buttonY.Minimum || y > buttonY.Maximum) y = 0;
            buttonX.Value = x;
            buttonY.Value = y;
            isInit = false;
        }
        /// <summary>
        /// Applies the shown X/Y as the new layout start. The free-mode handler calls this when
        /// free mode is turned off.
        /// </summary>
        public void posChange()
        {
            if (isInit) return;
            changeBtnXY((int)buttonX.Value, (int)buttonY.Value);
        }

        /// <summary>
        /// Returns without change while isInit is set. In free mode this uses the index given at
        /// construction, not main.SelectButtonIndex.
        /// </summary>
        public void changeBtnXY(int x, int y)
        {
            if (isInit) return;
            int index = 0;
            if (!chbFree.Checked)
            {
                // k counts visible buttons by imageButtons, which is main.imageButtons. Slots
                // whose image did not load are skipped.
                int k = 0;
                if (chbRow.Checked)
                {
                    for (int i = 0; i < main.data.TalkWin.ButtonsEx.Length; i++)
                    {
                        if (imageButtons[i] != null)
                        {
                            main.data.TalkWin.ButtonsEx[i].X = x + k * (int)btnSpan.Value;
                            k++;
                        }
                        main.data.TalkWin.ButtonsEx[i].Y = y;
                    }
                }
                else
                {
                    for (int i = 0; i < main.data.TalkWin.ButtonsEx.Length; i++)
                    {
                        if (imageButtons[i] != null)
                        {
                            main.data.TalkWin.ButtonsEx[i].Y = y + k * (int)btnSpan.Value;
                            k++;
                        }
                        main.data.TalkWin.ButtonsEx[i].X = x;
                    }
                }
            }
            else
            {
                index = SelectButtonIndex;

                if (index != -1)
                {
                    main.data.TalkWin.ButtonsEx[index].X = x;
                    main.data.TalkWin.ButtonsEx[index].Y = y;
                }
            }
            // Only a redraw happens here. Callers that also need change call it themselves, as the
            // direction and free-mode handlers do.
            main.mainRefresh();
        }
        #endregion

        /// <summary>
        /// Nothing runs on close. Closing from the title bar neither restores nor confirms, so
        /// positions already written to main.data stay.
        /// </summary>
        private void Message_BtnSet_FormClosed(object sender, FormClosedEventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The three numeric inputs range from -2000 to 2000, and btnSpan starts at 40. Each
        /// checkbox and chbRow start checked, and their values are set before the handlers are
        /// attached. Because of that, only values that init later changes raise events.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.chbFree = new System.Windows.Forms.CheckBox();
            this.chbRow = new System.Windows.Forms.CheckBox();
            this.buttonX = new System.Windows.Forms.NumericUpDown();
            this.lblBtnX = new System.Windows.Forms.Label();
            this.btnSpan = new System.Windows.Forms.NumericUpDown();
            this.lblBtnY = new System.Windows.Forms.Label();
            this.buttonY = new System.Windows.Forms.NumericUpDown();
            this.label12 = new System.Windows.Forms.Label();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.textButton8 = new TextButton();
            this.textButton7 = new TextButton();
            this.textButton6 = new TextButton();
            this.textButton5 = new TextButton();
            this.textButton4 = new TextButton();
            this.checkBox6 = new System.Windows.Forms.CheckBox();
            this.checkBox2 = new System.Windows.Forms.CheckBox();
            this.checkBox5 = new System.Windows.Forms.CheckBox();
            this.checkBox3 = new System.Windows.Forms.CheckBox();
            this.checkBox4 = new System.Windows.Forms.CheckBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.groupBox7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.buttonX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnSpan)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonY)).BeginInit();
            this.groupBox6.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.chbFree);
            this.groupBox7.Controls.Add(this.chbRow);
            this.groupBox7.Controls.Add(this.buttonX);
            this.groupBox7.Controls.Add(this.lblBtnX);
            this.groupBox7.Controls.Add(this.btnSpan);
            this.groupBox7.Controls.Add(this.lblBtnY);
            this.groupBox7.Controls.Add(this.buttonY);
            this.groupBox7.Controls.Add(this.label12);
            this.groupBox7.Location = new System.Drawing.Point(169, 8);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(217, 111);
            this.groupBox7.TabIndex = 6;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "按钮坐标";
            // 
            // chbFree
            // 
            this.chbFree.AutoSize = true;
            this.chbFree.Location = new System.Drawing.Point(120, 85);
            this.chbFree.Name = "chbFree";
            this.chbFree.Size = new System.Drawing.Size(72, 16);
            this.chbFree.TabIndex = 4;
            this.chbFree.Text = "自由坐标";
            this.chbFree.UseVisualStyleBackColor = true;
            this.chbFree.CheckedChanged += new System.EventHandler(this.chbFree_CheckedChanged);
            // 
            // chbRow
            // 
            this.chbRow.AutoSize = true;
            this.chbRow.Checked = true;
            this.chbRow.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chbRow.Location = new System.Drawing.Point(120, 66);
            this.chbRow.Name = "chbRow";
            this.chbRow.Size = new System.Drawing.Size(96, 16);
            this.chbRow.TabIndex = 3;
            this.chbRow.Text = "使用横向排列";
            this.chbRow.UseVisualStyleBackColor = true;
            this.chbRow.CheckedChanged += new System.EventHandler(this.chbRow_CheckedChanged);
            // 
            // buttonX
            // 
            this.buttonX.Location = new System.Drawing.Point(10, 37);
            this.buttonX.Maximum = new decimal(new int[] { 2000, 0, 0, 0 });
            this.buttonX.Minimum = new decimal(new int[] { 2000, 0, 0, int.MinValue });
            this.buttonX.Name = "buttonX";
            this.buttonX.Size = new System.Drawing.Size(88, 21);
            this.buttonX.TabIndex = 0;
            this.buttonX.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.buttonX.ValueChanged += new System.EventHandler(this.buttonX_ValueChanged);
            // 
            // lblBtnX
            // 
            this.lblBtnX.AutoSize = true;
            this.lblBtnX.Location = new System.Drawing.Point(8, 21);
            this.lblBtnX.Name = "lblBtnX";
            this.lblBtnX.Size = new System.Drawing.Size(95, 12);
            this.lblBtnX.TabIndex = 12;
            this.lblBtnX.Text = "按钮起始X坐标：";
            // 
            // btnSpan
            // 
            this.btnSpan.Location = new System.Drawing.Point(10, 80);
            this.btnSpan.Maximum = new decimal(new int[] { 2000, 0, 0, 0 });
            this.btnSpan.Minimum = new decimal(new int[] { 2000, 0, 0, int.MinValue });
            this.btnSpan.Name = "btnSpan";
            this.btnSpan.Size = new System.Drawing.Size(88, 21);
            this.btnSpan.TabIndex = 2;
            this.btnSpan.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.btnSpan.Value = new decimal(new int[] { 40, 0, 0, 0 });
            this.btnSpan.ValueChanged += new System.EventHandler(this.btnSpan_ValueChanged);
            // 
            // lblBtnY
            // 
            this.lblBtnY.AutoSize = true;
            this.lblBtnY.Location = new System.Drawing.Point(118, 20);
            this.lblBtnY.Name = "lblBtnY";
            this.lblBtnY.Size = new System.Drawing.Size(95, 12);
            this.lblBtnY.TabIndex = 14;
            this.lblBtnY.Text = "按钮起始Y坐标：";
            // 
            // buttonY
            // 
            this.buttonY.Location = new System.Drawing.Point(120, 36);
            this.buttonY.Maximum = new decimal(new int[] { 2000, 0, 0, 0 });
            this.buttonY.Minimum = new decimal(new int[] { 2000, 0, 0, int.MinValue });
            this.buttonY.Name = "buttonY";
            this.buttonY.Size = new System.Drawing.Size(88, 21);
            this.buttonY.TabIndex = 1;
            this.buttonY.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.buttonY.ValueChanged += new System.EventHandler(this.buttonY_ValueChanged);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(8, 64);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(65, 12);
            this.label12.TabIndex = 16;
            this.label12.Text = "按钮间距：";
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.textButton8);
            this.groupBox6.Controls.Add(this.textButton7);
            this.groupBox6.Controls.Add(this.textButton6);
            this.groupBox6.Controls.Add(this.textButton5);
            this.groupBox6.Controls.Add(this.textButton4);
            this.groupBox6.Controls.Add(this.checkBox6);
            this.groupBox6.Controls.Add(this.checkBox2);
            this.groupBox6.Controls.Add(this.checkBox5);
            this.groupBox6.Controls.Add(this.checkBox3);
            this.groupBox6.Controls.Add(this.checkBox4);
            this.groupBox6.Location = new System.Drawing.Point(7, 8);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(156, 162);
            this.groupBox6.TabIndex = 5;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "对话框按钮";
            // 
            // textButton8
            // 
            this.textButton8.fileIn = null;
            this.textButton8.Location = new System.Drawing.Point(60, 74);
            this.textButton8.Margin = new System.Windows.Forms.Padding(4);
            this.textButton8.Name = "textButton8";
            this.textButton8.openType = 4;
            this.textButton8.Size = new System.Drawing.Size(89, 22);
            this.textButton8.TabIndex = 11;
            this.textButton8.TextSetOver += new TextButton.TextSetOverEvent(this.textButton_TextSetOver);
            // 
            // textButton7
            // 
            this.textButton7.fileIn = null;
            this.textButton7.Location = new System.Drawing.Point(60, 128);
            this.textButton7.Margin = new System.Windows.Forms.Padding(4);
            this.textButton7.Name = "textButton7";
            this.textButton7.openType = 4;
            this.textButton7.Size = new System.Drawing.Size(89, 22);
            this.textButton7.TabIndex = 15;
            this.textButton7.TextSetOver += new TextButton.TextSetOverEvent(this.textButton_TextSetOver);
            // 
            // textButton6
            // 
            this.textButton6.fileIn = null;
            this.textButton6.Location = new System.Drawing.Point(60, 101);
            this.textButton6.Margin = new System.Windows.Forms.Padding(4);
            this.textButton6.Name = "textButton6";
            this.textButton6.openType = 4;
            this.textButton6.Size = new System.Drawing.Size(89, 22);
            this.textButton6.TabIndex = 13;
            this.textButton6.TextSetOver += new TextButton.TextSetOverEvent(this.textButton_TextSetOver);
            // 
            // textButton5
            // 
            this.textButton5.fileIn = null;
            this.textButton5.Location = new System.Drawing.Point(60, 47);
            this.textButton5.Margin = new System.Windows.Forms.Padding(4);
            this.textButton5.Name = "textButton5";
            this.textButton5.openType = 4;
            this.textButton5.Size = new System.Drawing.Size(89, 22);
            this.textButton5.TabIndex = 9;
            this.textButton5.TextSetOver += new TextButton.TextSetOverEvent(this.textButton_TextSetOver);
            // 
            // textButton4
            // 
            this.textButton4.fileIn = null;
            this.textButton4.Location = new System.Drawing.Point(60, 20);
            this.textButton4.Margin = new System.Windows.Forms.Padding(4);
            this.textButton4.Name = "textButton4";
            this.textButton4.openType = 4;
            this.textButton4.Size = new System.Drawing.Size(89, 22);
            this.textButton4.TabIndex = 7;
            this.textButton4.TextSetOver += new TextButton.TextSetOverEvent(this.textButton_TextSetOver);
            // 
            // checkBox6
            // 
            this.checkBox6.AutoSize = true;
            this.checkBox6.Checked = true;
            this.checkBox6.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox6.Location = new System.Drawing.Point(6, 76);
            this.checkBox6.Name = "checkBox6";
            this.checkBox6.Size = new System.Drawing.Size(48, 16);
            this.checkBox6.TabIndex = 10;
            this.checkBox6.Tag = "4";
            this.checkBox6.Text = "菜单";
            this.checkBox6.UseVisualStyleBackColor = true;
            this.checkBox6.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
            // 
            // checkBox2
            // 
            this.checkBox2.AutoSize = true;
            this.checkBox2.Checked = true;
            this.checkBox2.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox2.Location = new System.Drawing.Point(6, 22);
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Size = new System.Drawing.Size(48, 16);
            this.checkBox2.TabIndex = 6;
            this.checkBox2.Tag = "0";
            this.checkBox2.Text = "存档";
            this.checkBox2.UseVisualStyleBackColor = true;
            this.checkBox2.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
            // 
            // checkBox5
            // 
            this.checkBox5.AutoSize = true;
            this.checkBox5.Checked = true;
            this.checkBox5.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox5.Location = new System.Drawing.Point(5, 103);
            this.checkBox5.Name = "checkBox5";
            this.checkBox5.Size = new System.Drawing.Size(48, 16);
            this.checkBox5.TabIndex = 12;
            this.checkBox5.Tag = "2";
            this.checkBox5.Text = "回放";
            this.checkBox5.UseVisualStyleBackColor = true;
            this.checkBox5.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
            // 
            // checkBox3
            // 
            this.checkBox3.AutoSize = true;
            this.checkBox3.Checked = true;
            this.checkBox3.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox3.Location = new System.Drawing.Point(6, 49);
            this.checkBox3.Name = "checkBox3";
            this.checkBox3.Size = new System.Drawing.Size(48, 16);
            this.checkBox3.TabIndex = 8;
            this.checkBox3.Tag = "1";
            this.checkBox3.Text = "读档";
            this.checkBox3.UseVisualStyleBackColor = true;
            this.checkBox3.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
            // 
            // checkBox4
            // 
            this.checkBox4.AutoSize = true;
            this.checkBox4.Checked = true;
            this.checkBox4.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox4.Location = new System.Drawing.Point(6, 130);
            this.checkBox4.Name = "checkBox4";
            this.checkBox4.Size = new System.Drawing.Size(48, 16);
            this.checkBox4.TabIndex = 14;
            this.checkBox4.Tag = "3";
            this.checkBox4.Text = "自动";
            this.checkBox4.UseVisualStyleBackColor = true;
            this.checkBox4.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(310, 146);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(229, 146);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = "确定";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // Message_BtnSet
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(394, 179);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.groupBox7);
            this.Controls.Add(this.groupBox6);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Message_BtnSet";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "按钮设置";
            this.TopMost = true;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Message_BtnSet_FormClosed);
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.buttonX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnSpan)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonY)).EndInit();
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
