/*
 * Edits one 指定动画图片 event command held as sixteen parameter strings. A constructor either adopts
 * the caller's command or builds one with defaults, cInit copies the slots into the controls, and
 * makeEndEvent writes the controls back when 确定 is pressed; callers then read ok and main_evet.
 * Choosing a file and closing the editor both reload the ORGAnimationFormat and its helper and
 * rebuild the action grid, whose ticks and types end up in slots 14 and 9. The extra-control
 * button's text records whether the name-binding panel is open, and makeEndEvent relies on it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using MelvoBex.Control.SystemData;
using MelvoBex.Root;
using DataStructure;
using MelvoBex.AnimationMaker;
using File = System.IO.File;

namespace MelvoBex.Dialog._11
{
    public partial class P_ShowOAF : System.Windows.Forms.Form
    {
        /// <summary>
        /// Becomes true only in button2_Click (确定); closing through 取消 or the window leaves it
        /// false.
        /// </summary>
        public bool ok = false;
        /// <summary>
        /// The command being edited; when adopted from the caller it is the same object, so changes
        /// land on the caller's command. Slots: 0 number, 1 picture path under Graphics, 2 position
        /// mode, 3 and 4 x and y or variable indexes, 5 and 6 zoom, 7 opacity, 8 mirror, 9 action
        /// summary, 10 resource tag, 11 picture source, 12 string index, 13 fallback picture, 14
        /// ticked actions, 15 name binding.
        /// </summary>
        public EventCommand main_evet;
        private bool isEdite = false;
        /// <summary>
        /// Preview picture whose size the alignment buttons use; while it is null those buttons do
        /// nothing.
        /// </summary>
        private Image tempImage;
        /// <summary>
        /// Animation whose actions fill the grid and which the editor receives; it stays null until
        /// a file is loaded, and cInit then disables 转至编辑.
        /// </summary>
        private ORGAnimationFormat oaf;
        /// <summary>
        /// Rebuilt alongside oaf each time a file is loaded and handed to the editor together with
        /// it.
        /// </summary>
        public OAFSaveAndUploaHelper uploadHelper = null;
        /// <summary>
        /// Set by 确定 when any action is ticked and never cleared afterwards.
        /// </summary>
        private bool isSelect = false;
        //修改
        public P_ShowOAF(EventCommand e, int deep, int max)
        {
            InitializeComponent();
            // Only a command of this kind is adopted; anything else, including null, falls through
            // to a new command with defaults.
            if(e != null && e.Code == EventCommand.EventID.指定动画图片)
            {
                main_evet = e;
                // A command with fewer than sixteen parameters is widened to sixteen, with slot 15
                // (the name binding) set empty; a fifteen-entry array keeps its values in slots 0
                // to 14. The widened array is put on the caller's command at once, whether or not
                // the dialog is later confirmed.
                if (main_evet.Parameter.Length < 16)
                {
                    string[] parm = new string[16];
                    System.Array.Copy(main_evet.Parameter, parm, main_evet.Parameter.Length);
                    parm[15] = "";
                    main_evet.Parameter = parm;
                }
            }
            else
                main_evet = new EventCommand(EventCommand.EventID.指定动画图片, deep,
                    new string[] {
                        max+"",
                        "",
                        0 + "",
                        0 + "",
                        0 + "",
                        100 + "",
                        100 + "",
                        255 + "",
                        0 + "",
                        "",
                        "2",
                        "0",
                        "0",
                        "",
                        "",
                        ""}, 0, 0);
            ok = false;
            isEdite = true;
            // cInit reads main_evet, so it must run after the command is chosen or built; the
            // designer already bounds ID to 1..23, so slot 0 has to fall in that range when cInit
            // assigns it.
            cInit();
            ID.Minimum = 1;
            ID.Maximum = 23;
        }
        //新建
        public P_ShowOAF(int deep, int max, bool isBack=false)
        {
            InitializeComponent();
            // Same defaults as the editing constructor uses when it is not given a matching
            // command.
            main_evet = new EventCommand(EventCommand.EventID.指定动画图片, deep,
                    new string[] {
                        max+"",
                        "",
                        0 + "",
                        0 + "",
                        0 + "",
                        100 + "",
                        100 + "",
                        255 + "",
                        0 + "",
                        "",
                        "2",
                        "0",
                        "0",
                        "",
                        "",
                        ""}, 0, 0);
            ok = false;
            cInit();

            ID.Minimum = 1;
            ID.Maximum = 23;
        }
        //新建
        public P_ShowOAF(int deep, int max,int x,int y,int opactiy, bool isBack = false)
        {
            InitializeComponent();
            // Like the other new-command constructor, except that x and y go into slots 3 and 4
            // and the given opacity into slot 7.
            main_evet = new EventCommand(EventCommand.EventID.指定动画图片, deep,
                    new string[] {
                        max+"",
                        "",
                        0 + "",
                        x + "",
                        y + "",
                        100 + "",
                        100 + "",
                        opactiy + "",
                        0 + "",
                        "",
                        "2",
                        "0",
                        "0",
                        "",
                        "",
                        ""}, 0, 0);
            ok = false;
            cInit();

            ID.Minimum = 1;
            ID.Maximum = 23;
        }
        //初始化
        public void cInit()
        {
            // Makes sure the Oafs folder under Graphics, which fileName's fileIn names, exists
            // before any file is shown.
            FileClass.BulidDir(TempVar.ProjectPath + @"\Graphics\Oafs");
            this.ID.Value = Convert.ToInt32(main_evet.Parameter[0]);
            if (main_evet.Parameter[1] != "")
            {
                // The box shows the full path while returns[0] keeps the path relative to
                // Graphics; makeEndEvent writes such a relative path back unchanged.
                this.fileName.setText(TempVar.ProjectPath + @"\Graphics\" + main_evet.Parameter[1], true);
                fileName.returns = new string[] { main_evet.Parameter[1], "" };
                if (fileName.TextEX != null && fileName.TextEX.Length != 0)
                {
                    // Only an existing file ending in oaf is parsed; otherwise a
                    // default-constructed animation and helper are used.
                    if (File.Exists(TempVar.ProjectPath + @"\Graphics\" + main_evet.Parameter[1]) && FileClass.getEndFile(main_evet.Parameter[1]) == "oaf")
                    {
                        oaf = new ORGAnimationFormat(TempVar.ProjectPath + @"\Graphics\" + main_evet.Parameter[1]);
                        uploadHelper = new OAFSaveAndUploaHelper();
                        uploadHelper.InitOAFData(TempVar.ProjectPath + @"\Graphics\" + main_evet.Parameter[1]);
                    }
                    else
                    {
                        oaf = new ORGAnimationFormat();
                        uploadHelper = new OAFSaveAndUploaHelper();
                    }
                    // Each action becomes a row named after it with type 循环播放; ticks and saved
                    // types are applied further down from slot 14.
                    for (int i = 0; i < oaf.Actions.Count; i++)
                    {
                        actionsDataGrid.Rows.Add();
                        actionsDataGrid.Rows[i].Cells[1].Value = oaf.Actions[i].Name;
                        actionsDataGrid.Rows[i].Cells[2].Value = "循环播放";
                    }
                    // Tooltips are only wanted when there is more than one action to choose from.
                    actionsDataGrid.ShowCellToolTips = actionsDataGrid.RowCount > 1 ? true : false;
                }
            }
            // Loaded even when slot 1 is empty, in which case the path is just the Graphics
            // folder; if it returns null, the alignment buttons do nothing.
            tempImage = ImageClass.GetShowImageFromOAF(TempVar.ProjectPath + @"\Graphics\" + main_evet.Parameter[1],0,0);
            int pos_x, pos_y;
            pos_x = Convert.ToInt32(main_evet.Parameter[3]);
            pos_y = Convert.ToInt32(main_evet.Parameter[4]);
            // Slot 2 "0" means literal coordinates; any other value means slots 3 and 4 hold
            // zero-based variable indexes.
            if (main_evet.Parameter[2] == "0")
            {
                this.z_x.Value = pos_x;
                this.z_y.Value = pos_y;
            }
            else
            {
                // Checking this unchecks radioButton1, whose handler swaps which position boxes
                // are enabled; the lines after it overwrite whatever text that handler set.
                radioButton2.Checked = true;
                // Shows a one-based, three-digit label: index 4 appears as 005 followed by the
                // variable's name, while returns keeps the raw index 4.
                n_x.setText(String.Format("{0:D3}", pos_x + 1) + ":" + TempVar.Pdata.GameVar.Data[pos_x].Name);
                n_x.returns = new string[] { pos_x + "", "" };
                n_y.setText(String.Format("{0:D3}", pos_y + 1) + ":" + TempVar.Pdata.GameVar.Data[pos_y].Name);
                n_y.returns = new string[] { pos_y + "", "" };
            }
            // Slot 11 "0" selects the file picture and "1" the string-named picture; the
            // CheckedChanged handlers then enable the matching box.
            radioButton3.Checked = main_evet.Parameter[11]=="0";
            radioButton4.Checked = main_evet.Parameter[11] == "1";          
            // Slot 12 is a zero-based string index, shown one-based like the variables, so 0
            // appears as 001.
            this.stringname.returns = new string[] {main_evet.Parameter[12], TempVar.Pdata.GameStr.Data[Convert.ToInt32(main_evet.Parameter[12])].Name };
            stringname.setText(String.Format("{0:D3}", Convert.ToInt32(main_evet.Parameter[12])+1) + ":" + stringname.returns[1]);
            // The zoom boxes accept 0..5000 and opacity accepts 0..255, as set in the designer.
            this.zoom_x.Value =Convert.ToInt32(main_evet.Parameter[5]);
            this.zoom_y.Value = Convert.ToInt32(main_evet.Parameter[6]);
            this.opactiy.Value = Convert.ToInt32(main_evet.Parameter[7]);
            this.mirror.Checked = Convert.ToInt32(main_evet.Parameter[8]) == 1;
            // A stored fallback is recognised only by one of these picture extensions appearing
            // anywhere in the text.
            if (main_evet.Parameter[13].Contains(".png") || main_evet.Parameter[13].Contains(".jpg") || main_evet.Parameter[13].Contains(".bmp"))
                errorFileName.setText(main_evet.Parameter[13], true);
            else
            {
                if (main_evet.Parameter[1] != "")
                {
                    //当图片不包含.png .jpg .bmp 的时候，认为可能是旧的皮肤，也可能是某些特殊情况下保存导致的问题，那么根据曾经的命名方式来尝试寻找以下可能的文件名
                    string _CurrentNewPicFileName = main_evet.Parameter[1];
                    // Derives the fallback name from the picture path: Oafs\a.oaf gives
                    // Oafs\a_容错.png, which is used only if that file exists.
                    _CurrentNewPicFileName = _CurrentNewPicFileName.Substring(0, _CurrentNewPicFileName.LastIndexOf(".")) + "_容错.png";
                    if (File.Exists(TempVar.ProjectPath + @"\Graphics\" + _CurrentNewPicFileName))
                        errorFileName.setText(_CurrentNewPicFileName, true);
                }
            }
            // Slot 14 holds index,type pairs split by '|', for example "0,1|2,0"; an empty slot
            // yields one empty pair, which the check below skips.
            string[] fileMsgSet = main_evet.Parameter[14].Split('|');
            // At most one pair per grid row is read, so pairs beyond the row count are ignored.
            int Length = fileMsgSet.Length > actionsDataGrid.RowCount ? actionsDataGrid.RowCount : fileMsgSet.Length;
            for (int i = 0; i < Length; i++)
            {
                string item = fileMsgSet[i];
                string[] pair = item.Split(',');
                if (pair[0] != null && pair[0].Length > 0 && pair[0]!="" && actionsDataGrid.RowCount > 0)
                {
                    // The row comes from the pair, not from i, so with three rows "0,1|2,0" ticks
                    // row 0 as 循环播放 and row 2 as 播放一次; an index past the last row is skipped.
                    int index = Convert.ToInt32(pair[0]);
                    if (index < actionsDataGrid.Rows.Count)
                    {
                        actionsDataGrid.Rows[index].Cells[0].Value = true;

                        // Type codes 0, 1 and 2 match those makeEndEvent writes; any other code
                        // keeps the 循环播放 default set when the row was added.
                        switch (pair[1])
                        {
                            case "0":
                                actionsDataGrid.Rows[Convert.ToInt32(pair[0])].Cells[2].Value = "播放一次";
                                break;
                            case "1":
                                actionsDataGrid.Rows[Convert.ToInt32(pair[0])].Cells[2].Value = "循环播放";
                                break;
                            case "2":
                                actionsDataGrid.Rows[Convert.ToInt32(pair[0])].Cells[2].Value = "跟随文字";
                                break;
                        }
                    }
                }
            }
            // Under Mono the cell being edited (EditOnEnter) keeps its value from before the ticks,
            // which 确定 reads; the edit is dropped.
            actionsDataGrid.CancelEdit();
            // oaf stays null when slot 1 or the box text is empty, and there is then nothing to
            // edit.
            if (oaf == null)
                btnEdit.Enabled = false;

            // The quick-name list is filled before slot 15 is applied below.
            for(int i = 0;i<TempVar.Pdata.UserRm.nameList.Count;i++)
            {
                this.cboFastName.Items.Add(TempVar.Pdata.UserRm.nameList[i].name);
            }
            if (main_evet.Parameter.Length >= 16)
            {
                // A single non-empty entry is a bound name: it fills the name box, ticks the
                // binding (which enables its controls) and opens the extra panel. With more than
                // one '|' part, the panel is opened without filling anything.
                string[] exParm = main_evet.Parameter[15].Split('|');
                if (exParm.Length > 1)
                {
                    btnExtra_Click(btnExtra, null);
                }
                else if (exParm[0] != null && exParm[0] != "")
                {
                    this.txbName.Text = exParm[0];
                    cboExtra.Checked = true;
                    btnExtra_Click(btnExtra, null);
                }
            }
        }
        //把参数加载到事件指令中
        private void makeEndEvent()
        {
            main_evet.Parameter[0] = this.ID.Value + "";
            if(radioButton3.Checked)
            {
                // returns[0] is relative after cInit but absolute after the editor saves. An
                // absolute path under Graphics is rebuilt as the fileIn folder (Oafs) plus
                // getSubFileName's result, so slot 1 stays relative to Graphics.
                if(fileName.returns[0].Contains(TempVar.ProjectPath + @"\Graphics\"))
                    main_evet.Parameter[1] = fileName.fileIn + @"\" + FileClass.getSubFileName(this.fileName.returns == null ? "" : this.fileName.returns[0]);
                else
                    main_evet.Parameter[1] = this.fileName.returns == null ? "" : this.fileName.returns[0];
            }
            else
                main_evet.Parameter[1] = "";
            // Refreshes the preview from the path just stored, which is the Graphics folder alone
            // under the string source.
            tempImage = ImageClass.GetShowImageFromOAF(TempVar.ProjectPath + @"\Graphics\" + main_evet.Parameter[1],0,0);
            main_evet.Parameter[2] = radioButton1.Checked ? "0" : "1";
            if(radioButton1.Checked)
            {
                main_evet.Parameter[3] = z_x.Value + "";
                main_evet.Parameter[4] = z_y.Value + "";
            }
            else
            {
                // Variable mode stores the zero-based indexes kept in returns, as filled in by
                // cInit or radioButton_CheckedChanged.
                main_evet.Parameter[3] = n_x.returns[0];
                main_evet.Parameter[4] = n_y.returns[0];
            }
            main_evet.Parameter[5] = zoom_x.Value + "";
            main_evet.Parameter[6] = zoom_y.Value + "";
            main_evet.Parameter[7] = opactiy.Value + "";
            main_evet.Parameter[8] = mirror.Checked ? "1" : "0";
            // Slot 10 is derived from the stored picture path by EventClass.getResourceFrom.
            main_evet.Parameter[10] = EventClass.getResourceFrom(main_evet.Parameter[1]);
            main_evet.Parameter[11] = radioButton3.Checked ? "0" : "1";
            main_evet.Parameter[12] = stringname.returns[0];
            // A null fallback text is written back to the control as empty before the Graphics
            // prefix is stripped, so slot 13 holds either a path relative to Graphics or nothing.
            errorFileName.TextEX = errorFileName.TextEX == null ? "" : errorFileName.TextEX;
            main_evet.Parameter[13] = errorFileName.TextEX.Replace(TempVar.ProjectPath + @"\Graphics\","");

            string a = "";
            string b = "";
            // Worked example: with three rows, rows 0 and 1 ticked as 循环播放 and 播放一次 build a =
            // "0,1|1,0|" and b listing both names. Trimming gives slot 14 "0,1|1,0" and slot 9
            // "动作：" followed by both entries joined by '，'.
            for(int i = 0;i < actionsDataGrid.RowCount;i++)
            {
                // Unticked rows and rows without a type are left out entirely.
                if (actionsDataGrid.Rows[i].Cells[0].Value != null && (bool)actionsDataGrid.Rows[i].Cells[0].Value && actionsDataGrid.Rows[i].Cells[2].Value != null)
                {
                    a += i + ",";
                    switch (actionsDataGrid.Rows[i].Cells[2].Value.ToString())
                    {
                        case "播放一次":
                            b += actionsDataGrid.Rows[i].Cells[1].Value.ToString() + "播放一次，";
                            a += "0";
                            break;
                        case "循环播放":
                            b += actionsDataGrid.Rows[i].Cells[1].Value.ToString() + "循环播放，";
                            a += "1";
                            break;
                        case "跟随文字":
                            b += actionsDataGrid.Rows[i].Cells[1].Value.ToString() + "跟随文字，";
                            a += "2";
                            break;
                    }
                    // No separator follows a ticked last row; after any other ticked row, the
                    // trailing '|' is removed by the TrimEnd below.
                    a += i == actionsDataGrid.RowCount - 1 ? "" : "|";
                }

            }
            main_evet.Parameter[14] = a.TrimEnd('|');
            main_evet.Parameter[9] = "动作：" + b.TrimEnd('，');

            // The button text doubles as the panel state, so the binding is stored only while the
            // extra panel is open and the box is ticked; collapsing the panel drops it.
            if(cboExtra.Checked && btnExtra.Text == "额外控制《")
            {
                main_evet.Parameter[15] = this.txbName.Text;
            }
            else
                main_evet.Parameter[15] = "";
        }
        private void z_x_Enter(object sender, EventArgs e)
        {
            // Shared Enter handler for every numeric box on the form.
            MelvoBex.Root.WindowClass.numericUpDown_Enter(sender, e);
        }
        private void radioButton3_CheckedChanged(object sender, EventArgs e)
        {
            // Runs on both check and uncheck: fileName follows radioButton3, while the alignment
            // buttons are enabled either way and only radioButton4's handler disables them.
            this.fileName.Enabled =  radioButton3.Checked;
            button3.Enabled = true;
            button4.Enabled = true;
            button5.Enabled = true;
        }
        private void radioButton4_CheckedChanged(object sender, EventArgs e)
        {
            // The hint panel and the string picker follow radioButton4; the alignment buttons are
            // turned off whenever this handler runs, on check or uncheck.
            this.panel1.Visible=this.stringname.Enabled = radioButton4.Checked;
            button3.Enabled =false;
            button4.Enabled = false;
            button5.Enabled = false;
        }
        private void radioButton_CheckedChanged(object sender, EventArgs e)
        {
            // Wired only to radioButton1, but since radioButton2 shares its group, this runs for
            // both choices.
            bool enable = radioButton1.Checked;
            z_x.Enabled = enable;
            z_y.Enabled = enable;
            n_x.Enabled = !enable;
            n_y.Enabled = !enable;
            if(!enable)
            {
                // Gives each variable box a default of variable 0 (label 001) if it has no
                // selection yet, so makeEndEvent can read returns[0].
                if(n_x.returns == null)
                {
                    n_x.setText(String.Format("{0:D3}", 1) + ":" + TempVar.Pdata.GameVar.Data[0].Name);
                    n_x.returns = new string[] { "0", "" };
                }
                if(n_y.returns == null)
                {
                    n_y.setText(String.Format("{0:D3}", 1) + ":" + TempVar.Pdata.GameVar.Data[0].Name);
                    n_y.returns = new string[] { "0", "" };
                }
            }
        }
        private void button3_Click(object sender, EventArgs e)
        {
            // Needs the preview size; with no preview nothing changes.
            if (tempImage == null)
                return;
            // Each alignment button switches to direct coordinates first.
            radioButton1.Checked = true;
            // Bottom-aligns the picture and centres it on the left quarter line: with Screen_hash
            // 800x600 and a 200x300 picture, x = 800/4-100 = 100 and y = 600-300 = 300.
            z_x.Value = Convert.ToInt32(TempVar.Pdata.Screen_hash.Width/4 - tempImage.Width / 2);
            z_y.Value = Convert.ToInt32(TempVar.Pdata.Screen_hash.Height - tempImage.Height);
        }
        private void button5_Click(object sender, EventArgs e)
        {
            if (tempImage == null)
                return;
            radioButton1.Checked = true;
            // Centred: with the same sizes, x = (800-200)/2 = 300 and y = 300.
            z_x.Value = Convert.ToInt32((TempVar.Pdata.Screen_hash.Width - tempImage.Width) / 2);
            z_y.Value = Convert.ToInt32(TempVar.Pdata.Screen_hash.Height - tempImage.Height);
        }
        private void button4_Click(object sender, EventArgs e)
        {
            if (tempImage == null)
                return;
            radioButton1.Checked = true;
            // Centred on the three-quarter line: with the same sizes, x = 800/4*3-100 = 500.
            z_x.Value = Convert.ToInt32(TempVar.Pdata.Screen_hash.Width / 4*3 - tempImage.Width / 2);
            z_y.Value = Convert.ToInt32(TempVar.Pdata.Screen_hash.Height - tempImage.Height);
        }
        private void button2_Click(object sender, EventArgs e)
        {
            // EditedFormattedValue includes a tick still being edited, so a checkbox toggled just
            // before clicking counts.
            int unSelectCount = 0;
            for (int i = 0; i < this.actionsDataGrid.RowCount; i++)
            {
                if (actionsDataGrid.Rows[i].Cells[0].EditedFormattedValue != null && (bool)actionsDataGrid.Rows[i].Cells[0].EditedFormattedValue)
                {
                    isSelect = true;
                }
                else
                    unSelectCount++;
            }
            // The message is only a notice, and the dialog still closes below; with no rows at
            // all, no message is shown.
            if(unSelectCount == this.actionsDataGrid.RowCount && actionsDataGrid.RowCount>0)
                MessageBox.Show("亲，您还没选任何动作哦>_<");
            // With a file picture and no ticked action the event is set to null while ok still
            // becomes true, so callers must check main_evet as well as ok. A string picture names
            // its file only when played, so it needs no ticked action.
            if (!isSelect && radioButton3.Checked)
            {
                main_evet = null;
            }
            else
                makeEndEvent();
            ok = true;
            Close();
        }
        private void button1_Click(object sender, EventArgs e)
        {
            // Leaves ok false; the designer also makes this the Cancel button.
            Close();
        }

        private void fileName_TextSetOver(object sender, EventArgs e)
        {
            // An empty choice clears the grid and the preview; oaf and 转至编辑 keep their previous
            // state.
            if(fileName.TextEX == null || fileName.TextEX.Length == 0)
            {
                if (actionsDataGrid.RowCount > 0)
                    actionsDataGrid.Rows.Clear();
                tempImage = null;
            }
            else
            {
                // TextEX is the full path here, so the animation, helper and preview are reloaded
                // from it and the grid is rebuilt, discarding earlier ticks and types.
                this.tempImage = ImageClass.GetShowImageFromOAF(fileName.TextEX,0,0);
                oaf = new ORGAnimationFormat(fileName.TextEX);
                uploadHelper = new OAFSaveAndUploaHelper();
                uploadHelper.InitOAFData(fileName.TextEX);
                actionsDataGrid.Rows.Clear();
                for (int i = 0; i < oaf.Actions.Count; i++)
                {
                    actionsDataGrid.Rows.Add();
                    actionsDataGrid.Rows[i].Cells[1].Value = oaf.Actions[i].Name;
                    actionsDataGrid.Rows[i].Cells[2].Value = "循环播放";
                }
                // The first action is ticked for a newly chosen file, so confirming straight away
                // still plays something. The edit is dropped as in cInit.
                if (actionsDataGrid.RowCount > 0)
                {
                    this.actionsDataGrid.Rows[0].Cells[0].Value = true;
                    this.actionsDataGrid.CancelEdit();
                }
                if(oaf != null)
                    btnEdit.Enabled = true;
                //将文件名字变化后，查询是否存在对应的容错文件
                string _CurrentNewPicFileName = fileName.TextEX;
                // Looks for the fallback beside the chosen file, so Oafs\a.oaf leads to
                // Oafs\a_容错.png; if that file is absent, the fallback box keeps its old value.
                _CurrentNewPicFileName = _CurrentNewPicFileName.Substring(0, _CurrentNewPicFileName.LastIndexOf(".")) + "_容错.png";
                if (File.Exists(_CurrentNewPicFileName))
                    errorFileName.setText(_CurrentNewPicFileName, true);
            }
        }

        private void actionsDataGrid_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            // Adds the hint only on rows after the first, and only when several actions exist.
            if (actionsDataGrid.RowCount > 1 && e.RowIndex > 0)
                actionsDataGrid[e.ColumnIndex, e.RowIndex].ToolTipText = "可以选择多个动作哦！";
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            // Opens the editor modally on the current animation and helper; the grid is refreshed
            // from its closing handler.
            ManualForm mf = new ManualForm(oaf, uploadHelper);
            mf.FormClosing += mf_FormClosing;
            mf.ShowDialog();
        }

        void mf_FormClosing(object sender, FormClosingEventArgs e)
        {
            // After a save the boxes name the saved file and its fallback picture (a renamed
            // animation's old file is deleted). The file in the box is read again, since the
            // editor may have changed its actions.
            ManualForm mf = (ManualForm)sender;
            // isEnd comes from the editor, and its name box then decides the file name placed in
            // both boxes.
            if (mf.isEnd)
            {
                fileName.returns = new string[] { TempVar.ProjectPath + @"\Graphics\Oafs\" + mf.txbName.Text + ".oaf" };
                fileName.setText(fileName.returns[0], true);
                errorFileName.setText(TempVar.ProjectPath + @"\Graphics\Oafs\" + mf.txbName.Text + "_容错.png", true);
            }
            // Reloaded whether or not the editor saved; a missing file falls back to a
            // default-constructed animation and helper.
            if (File.Exists(fileName.TextEX))
            {
                oaf = new ORGAnimationFormat(fileName.TextEX);
                uploadHelper = new OAFSaveAndUploaHelper();
                uploadHelper.InitOAFData(fileName.TextEX);
            }
            else
            {
                oaf = new ORGAnimationFormat();
                uploadHelper = new OAFSaveAndUploaHelper();
            }
            // With no file chosen, the grid is left as it is.
            if (fileName.TextEX == null || fileName.TextEX.Length == 0)
            {
                return;
            }
            // Rebuilding resets every row to 循环播放 with only the first ticked, so earlier choices
            // are lost.
            actionsDataGrid.Rows.Clear();

            for (int i = 0; i < oaf.Actions.Count; i++)
            {
                actionsDataGrid.Rows.Add();
                actionsDataGrid.Rows[i].Cells[1].Value = oaf.Actions[i].Name;
                actionsDataGrid.Rows[i].Cells[2].Value = "循环播放";
            }
            if (actionsDataGrid.RowCount > 0)
            {
                this.actionsDataGrid.Rows[0].Cells[0].Value = true;
                this.actionsDataGrid.CancelEdit();
            }
            actionsDataGrid.ShowCellToolTips = actionsDataGrid.RowCount > 1 ? true : false;
        }

        private void btnExtra_Click(object sender, EventArgs e)
        {
            // The text is the state: 》 means collapsed and 《 expanded, and makeEndEvent checks the
            // same string.
            if (this.btnExtra.Text == "额外控制》")
            {
                this.btnExtra.Text = "额外控制《";

                // Expanding moves 确定 and 取消 past the extra panel and widens the form; collapsing
                // restores the designer positions and a width of 690.
                this.button2.Left = 745;
                this.button1.Left = 826;
                this.Width = 930;
            }
            else if (this.btnExtra.Text == "额外控制《")
            {
                this.btnExtra.Text = "额外控制》";
                this.button2.Left = 517;
                this.button1.Left = 598;
                this.Width = 690;
            }
        }

        private void cboExtra_CheckedChanged(object sender, EventArgs e)
        {
            // All four name controls follow the tick; they start disabled in the designer.
            this.lblName.Enabled = ((CheckBox)sender).Checked;
            this.lblFastName.Enabled = ((CheckBox)sender).Checked;
            this.txbName.Enabled = ((CheckBox)sender).Checked;
            this.cboFastName.Enabled = ((CheckBox)sender).Checked;
        }

        private void cboFastName_SelectedValueChanged(object sender, EventArgs e)
        {
            // Copies the chosen quick name into the name box, which makeEndEvent stores in slot
            // 15.
            this.txbName.Text = cboFastName.SelectedItem.ToString();
        }

        private void btnOp0_Click(object sender, EventArgs e)
        {
            // Presets within the 0..255 range of the opacity box; 0 here.
            this.opactiy.Value = 0;
        }

        private void btnOp125_Click(object sender, EventArgs e)
        {
            // Half-way preset.
            this.opactiy.Value = 125;
        }

        private void btnOp255_Click(object sender, EventArgs e)
        {
            // Full opacity, the same as the default in slot 7.
            this.opactiy.Value = 255;
        }
    }
}
