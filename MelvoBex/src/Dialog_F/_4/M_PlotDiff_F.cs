/*
 * Edits one option-branch event command for the M_PlotDiff dialog, reading it into row-aligned
 * lists and writing it back into main.returnEvent. init picks one of three parameter layouts:
 * plain option texts; "ORGTEXT|n" with position, timer and text/condition pairs from slot 9; or a
 * numeric count with position, timer, background and item-set flag, then text/condition/button
 * triples from slot 15. msg, listItem, diffList and posList hold one entry per option row and are
 * inserted and removed together, while dataList1 always shows one extra trailing row for adding
 * items. The UI handlers edit these lists and the timer, position and background arrays. clickOK
 * then calls makeEvent, which picks the output layout from chbHard and chbItemSet.
 */
using System;
using System.Collections.Generic;
using MelvoBex.Dialog._4;
using MelvoBex.Dialog._8;
using MelvoBex.Dialog._12;
using DataStructure;
using System.Drawing;
using MelvoBex.Game;
using MelvoBex.Root;

namespace MelvoBex.Dialog_F._4
{
    /// <summary>
    /// Controller behind an M_PlotDiff form: keeps the option rows and branch settings and drives
    /// the form's list, buttons and text box.
    /// </summary>
    public class M_PlotDiff_F
    {
        /// <summary>
        /// Marker at the start of Parameter[0] in the "ORGTEXT|n" layout, where n after the bar is
        /// the slot count.
        /// </summary>
        private const string DIFF_START = "ORGTEXT|";
        /// <summary>
        /// Placed in the slot after the last option when a timer is on, so loaders can stop at it.
        /// </summary>
        private const string TIME_END = "ORGTIMEOVER|结束项";
        

        /// <summary>
        /// Owning dialog; returnEvent, indexList and all controls are read and written through it.
        /// </summary>
        private M_PlotDiff main;
        private List<string> msg;
        private List<string[]> diffList;
        private List<itemEx> listItem;
        /// <summary>
        /// Highest id handed out so far; getMax only ever raises it, so ids freed by Del are not
        /// reused.
        /// </summary>
        private int max = 0;
        private bool dInit = false;
        /// <summary>
        /// First option slot in the item-set layout: 0 count, 1-3 position, 4-8 timer, 9-13
        /// background, 14 item-set flag.
        /// </summary>
        private int startIndex = 15;
        /// <summary>
        /// Three position fields copied to Parameter[1..3].
        /// </summary>
        private string[] posStr;   
        /// <summary>
        /// Five timer fields for Parameter[4..8]; a first field other than "0" means the timer is
        /// on and adds one extra branch slot.
        /// </summary>
        private string[] timerStr;
        /// <summary>
        /// Five background fields for Parameter[9..13]; a first field of "1" forces the item-set
        /// layout in makeEvent.
        /// </summary>
        private string[] bgStr;
        private List<string[]> posList;
        private bool isInit;
        /// <summary>
        /// While false, nameChange ignores text-box changes, so writes to txtNewItem made by this
        /// class do not feed back into msg.
        /// </summary>
        private bool textChange = true;
        /// <summary>
        /// Rows that have a branch condition, marked with ★ in dataList1.
        /// </summary>
        private List<int> setIndexs = new List<int>();
        /// <summary>
        /// Rows that have their own button settings, marked with ▲ when item setting is on.
        /// </summary>
        private List<int> setIndexs2 = new List<int>();
        public M_PlotDiff_F(M_PlotDiff diff)
        {
            main = diff;
        }

        /// <summary>
        /// A command is edited in place only if it is one of the three option codes; anything else,
        /// including null, is replaced by a new two-option default.
        /// </summary>
        public void init(EventCommand eCmd, int indent)
        {
            if (eCmd != null 
                && (eCmd.Code == EventCommand.EventID.FILLADD_OPTION
                || eCmd.Code == EventCommand.EventID.FILLADD_HARD_OPTION
                || eCmd.Code == EventCommand.EventID.FILLADD_HARD_OPTION_SETITEM))
                main.returnEvent = eCmd;
            else { main.returnEvent = new EventCommand(EventCommand.EventID.FILLADD_OPTION, indent, new string[] { "选项1（点击更改选项名称）", "选项2（点击更改选项名称）" }, 0, 0); }

            // The layout is detected by content first: a parameter starting with the ORGTEXT
            // marker is read as the pair layout even if its code is another option code.
            if (main.returnEvent.Parameter[0].IndexOf(DIFF_START) != -1)
            {
                //表达定制类型1
                main.indexList = new List<int>();
                // From "ORGTEXT|3" this yields 3 ids, 0..2, which include the timer slot when a
                // timer is on.
                int cnt = Convert.ToInt32(main.returnEvent.Parameter[0].Split('|')[1]);
                for (int i = 0; i < cnt; i++)
                {
                    main.indexList.Add(i);
                }
                cInit();
            }
            else if (main.returnEvent.Code == EventCommand.EventID.FILLADD_HARD_OPTION_SETITEM)
            {
                //表达定制类型2
                main.indexList = new List<int>();
                int cnt = Convert.ToInt32(main.returnEvent.Parameter[0]);
                for (int i = 0; i < cnt; i++)
                {
                    main.indexList.Add(i);
                }
                cInit2();
            }
            else
            {
                //类型0
                main.chbHard.Checked = false;
                main.indexList = new List<int>();
                // With only plain texts there is no timer slot, so the highest id is just the last
                // parameter index.
                max = main.returnEvent.Parameter.Length - 1;
                for (int i = 0; i < main.returnEvent.Parameter.Length; i++)
                {
                    main.indexList.Add(i);
                }
                // getList also resets listItem, diffList and posList to match, one entry per text.
                msg = getList(main.returnEvent.Parameter);
            }

            DataBind();
            if (TempVar.Pdata.HardMode == false)
                main.Text = "文字选项";
        }

        /// <summary>
        /// Fills dataList1 with display forms of msg, adds the placeholder row for new items,
        /// selects the first row, and disables Delete when only one option remains.
        /// </summary>
        private void DataBind()
        {
            List<string> ctrlMsg = new List<string>();
            for (int i = 0; i < msg.Count; i++)
            {
                ctrlMsg.Add(Game_Message.MsgVarToShow(msg[i]));
            }
            main.dataList1.InitList(ctrlMsg);
            main.dataList1.Items.Add("          此处添加新项");
            main.dataList1.SelectedIndex = 0;
            if (main.dataList1.Items.Count == 2)
                main.btnDel.Enabled = false;
        }

        /// <summary>
        /// Builds the row lists for the plain layout: each text gets its index as id and a
        /// one-empty-field condition and button entry, the form used elsewhere to mean "not set".
        /// </summary>
        public List<string> getList(string[] para)
        {
            List<string> messages = new List<string>();
            listItem = new List<itemEx>();
            diffList = new List<string[]>();
            posList = new List<string[]>();
            for (int i = 0; i < para.Length; i++)
            {
                messages.Add(para[i]);
                listItem.Add(new itemEx(para[i], i));
                diffList.Add(new string[] { "" });
                posList.Add(new string[] { "" });
            }
            return messages;
        }

        /// <summary>
        /// Turns text typed on the placeholder row into a new option. It does nothing at the 13-row
        /// limit (12 options plus the limit row), for empty text, or when a real option row is
        /// selected.
        /// </summary>
        public void addDiffItem(string newItem)
        {
            if (main.dataList1.Items.Count == 13)
                return;
            if (newItem == "")
                return;
            int nowIndex = main.dataList1.SelectedIndex;
            if (nowIndex != main.dataList1.Items.Count - 1)
                return;
            textChange = false;
            main.txtNewItem.Text = "";
            // nowIndex is the placeholder row, equal to msg.Count, so these inserts append; the
            // new row gets the next id and a six-field button entry whose first field is the
            // default select picture.
            msg.Insert(nowIndex, newItem);

            listItem.Add(new itemEx(newItem, getMax() + 1));
            main.indexList.Add(getMax() + 1);
            diffList.Insert(nowIndex, new string[]{""});
            posList.Insert(nowIndex, new string[] { TempVar.Pdata.System.Talk.SelectPic+"", "0", "0", "1", "0", "0" });

            // The placeholder row is relabelled as the new option, and a new trailing row is added
            // below it.
            main.dataList1.setListMsg(nowIndex, Game_Message.MsgVarToShow(newItem));
            // With 12 rows after relabelling, 11 options exist and the twelfth is added as this
            // label; the row count then reaches 13, which blocks further adds.
            if (main.dataList1.Items.Count == 12)
            {
                main.dataList1.Items.Add("选项数已达到最大");
                main.btnAdd.Enabled = false;
            }
            else
                main.dataList1.Items.Add(" 此处添加新项");
            textChange = true;
            // Selects the new placeholder row; nameChange moves the selection back to the new item
            // itself.
            main.dataList1.SelectedIndex = nowIndex + 1;
        }
        /// <summary>
        /// Removes the selected option and its branch contents from every row list after a Yes/No
        /// confirmation; the placeholder row cannot be removed.
        /// </summary>
        public void Del()
        {
            if (System.Windows.Forms.DialogResult.No == System.Windows.Forms.MessageBox.Show("删除此分歧后，分歧包含内容也将会删除！确定删除？", "删除分歧项", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question))
                return;
            int nowIndex = main.dataList1.SelectedIndex;
            if (nowIndex < 0 || nowIndex == main.dataList1.Items.Count - 1)
                return;
            // At the 13-row limit the last row reads as the limit message, so it is turned back
            // into a placeholder before a row is removed.
            if (main.dataList1.Items.Count == 13)
            {
                main.dataList1.setListMsg(main.dataList1.Items.Count - 1, " 此处添加新项");
            }
            main.btnDel.Enabled = true;
            msg.RemoveAt(nowIndex);
            // Frees the row's id from indexList by value, using the id kept in its itemEx Tag.
            main.indexList.Remove((int)listItem[nowIndex].Tag);
            listItem.RemoveAt(nowIndex);
            diffList.RemoveAt(nowIndex);
            posList.RemoveAt(nowIndex);
            main.dataList1.Items.RemoveAt(nowIndex);
            // Selects the row above the removed one, or stays on the first row.
            main.dataList1.SelectedIndex = nowIndex == 0 ? 0 : nowIndex - 1;
            if (main.dataList1.Items.Count == 2)
            {
                main.btnDel.Enabled = false;
            }
        }
        /// <summary>
        /// 根据文本框的改变设置dataList1的相应值
        /// </summary>
        public void nameChange()
        {
            // Typing on the placeholder row creates a new option from the first character; on a
            // real row it rewrites that row's text.
            if (textChange == true)
            {
                int nowIndex = main.dataList1.SelectedIndex;
                if (nowIndex == main.dataList1.Items.Count - 1)
                {
                    addDiffItem(main.txtNewItem.Text);
                    // addDiffItem left the selection on the new placeholder, so this steps back to
                    // the new item, and the caret is placed after the one character typed so far.
                    main.dataList1.SelectedIndex -= 1;
                    main.txtNewItem.SelectionStart = 1;
                }
                else
                {
                    msg[nowIndex] = main.txtNewItem.Text;
                    main.dataList1.setListMsg(nowIndex, Game_Message.MsgVarToShow(main.txtNewItem.Text));
                }
            }
        }
        /// <summary>
        /// 根据dataList1的改变设置输入框的相应值
        /// </summary>
        public void dataListChange()
        {
            // Copies the selected row's text into txtNewItem with textChange off, so nameChange
            // does not write the text back.
            if (dInit == true) return;
            if (main.dataList1.SelectedItem != null)
            {
                textChange = false;
                int nowIndex = main.dataList1.SelectedIndex;

                if (main.dataList1.Items.Count != 2)
                    main.btnDel.Enabled = true;
                main.btnAdd.Enabled = false;
                // Only the placeholder row can Add (unless the list is full) and never Delete;
                // real rows get Delete unless they are the only option.
                if (nowIndex == main.dataList1.Items.Count - 1)
                {
                    main.btnDel.Enabled = false;
                    if (main.dataList1.Items.Count != 13)
                        main.btnAdd.Enabled = true;
                    main.txtNewItem.Text = "";
                }
                else
                {
                    main.txtNewItem.Text = msg[nowIndex];
                }
                textChange = true;
                main.txtNewItem.Focus();
            }
        }


        /// <summary>
        /// Writes the result into returnEvent, sets the dialog's OK flag, raises the global flag
        /// for rebuilding the bitmap font, and closes the form.
        /// </summary>
        public void clickOK()
        {
            makeEvent();
            main.isok = true;
            TempVar.isNeedMakeBitmapFont = true;
            main.Close();
        }

        /// <summary>
        /// 创建returnEvent响应信息
        /// </summary>
        public void makeEvent()
        {
            // Also strips the default-name hint from msg itself.
            string[] tempMsgList = getDiffList();
            if (main.chbHard.Checked)
            {
                // Hard mode uses the item-set layout when per-button settings are on or a
                // background image is set; otherwise it uses the ORGTEXT pair layout.
                if (main.chbItemSet.Checked||(bgStr!=null&&bgStr[0]== "1"))
                {
                    main.returnEvent.Code = EventCommand.EventID.FILLADD_HARD_OPTION_SETITEM;
                    if (timerStr == null)
                        timerStr = new string[] { "0", "", "","0","0" };
                    if (bgStr == null)
                        bgStr = new string[] { "0", "", "0" ,"0","0"};
                    // Example: 2 options with the timer on gives 15 + 6 + 1 = 22 slots,
                    // Parameter[0] = "3", and TIME_END at slot 21.
                    int paraLen = startIndex + tempMsgList.Length * 3;
                    int optionNum = tempMsgList.Length;
                    // The timer counts as one more branch and takes one more slot after the
                    // options.
                    if (timerStr[0] != "0")
                    {
                        paraLen++;
                        optionNum++;
                    }
                    main.returnEvent.Parameter = new string[paraLen];
                    main.returnEvent.Parameter[0] = optionNum + "";
                    main.returnEvent.Parameter[1] = posStr[0];
                    main.returnEvent.Parameter[2] = posStr[1];
                    main.returnEvent.Parameter[3] = posStr[2];
                    for (int j = 0; j < timerStr.Length; j++)
                    {
                        main.returnEvent.Parameter[4 + j] = timerStr[j];
                    }
                    for (int j = 0; j < bgStr.Length; j++)
                    {
                        main.returnEvent.Parameter[9 + j] = bgStr[j];
                    }
                    // Slot 14 records whether buttons are set per option; cInit2 reads it back
                    // into chbItemSet.
                    main.returnEvent.Parameter[14] = main.chbItemSet.Checked ? "1" : "0";
                    for (int i = 0; i < tempMsgList.Length; i++)
                    {
                        string temMsg = tempMsgList[i];
                        // Real line breaks are stored as the two characters backslash and n, then
                        // trailing breaks are trimmed by DelNullString.
                        temMsg = temMsg.Replace("\n", "\\n");
                        temMsg = DelNullString(temMsg);
                        main.returnEvent.Parameter[startIndex + i * 3] = temMsg;
                        main.returnEvent.Parameter[startIndex + i * 3 + 1] = ArrayToString(diffList[i]);
                        // Rows still holding the one-field "not set" form, or otherwise shorter
                        // than five fields, are written with the default six-field button entry.
                        if (posList[i] == null || posList[i].Length < 5)
                        {
                            posList[i] = new string[] { TempVar.Pdata.System.Talk.SelectPic + "", "0", "0", "1", "0", "0" };
                        }
                        main.returnEvent.Parameter[startIndex + i * 3 + 2] = ArrayToString(posList[i]);
                    }
                    if (timerStr[0] != "0")
                    {
                        main.returnEvent.Parameter[startIndex + tempMsgList.Length * 3] = TIME_END;
                    }
                    // Only this layout stores a background, so only here is it added to the
                    // picture history.
                    addHistory();
                }
                else
                {
                    main.returnEvent.Code = EventCommand.EventID.FILLADD_HARD_OPTION;
                    if (timerStr == null)
                        timerStr = new string[] { "0", "", "","0","0" };
                    // Example: 2 options with the timer on gives 9 + 4 + 1 = 14 slots,
                    // Parameter[0] = "ORGTEXT|3", and TIME_END at slot 13.
                    int paraLen = 9 + tempMsgList.Length * 2;
                    int optionNum = tempMsgList.Length;
                    if (timerStr[0] != "0")
                    {
                        paraLen++;
                        optionNum++;
                    }
                    main.returnEvent.Parameter = new string[paraLen];
                    main.returnEvent.Parameter[0] = DIFF_START + optionNum;
                    main.returnEvent.Parameter[1] = posStr[0];
                    main.returnEvent.Parameter[2] = posStr[1];
                    main.returnEvent.Parameter[3] = posStr[2];
                    for (int j = 0; j < timerStr.Length; j++)
                    {
                        main.returnEvent.Parameter[4 + j] = timerStr[j];
                    }
                    for (int i = 0; i < tempMsgList.Length; i++)
                    {
                        main.returnEvent.Parameter[9 + i * 2] = tempMsgList[i];
                        main.returnEvent.Parameter[9 + i * 2 + 1] = ArrayToString(diffList[i]);
                    }
                    if (timerStr[0] != "0")
                    {
                        main.returnEvent.Parameter[9 + tempMsgList.Length * 2] = TIME_END;
                    }
                }
            }
            else
            {
                // Plain mode keeps only the option texts; conditions, timer, position and button
                // settings are not written.
                main.returnEvent.Code = EventCommand.EventID.FILLADD_OPTION;

                    main.returnEvent.Parameter = new string[tempMsgList.Length];
                    for (int i = 0; i < main.returnEvent.Parameter.Length; i++)
                    {
                        main.returnEvent.Parameter[i] = tempMsgList[i];
                    }
            }
        }

        /// <summary>
        /// Splits on the two-character backslash-n sequence and reduces a trailing run of them to
        /// one; "a\nb\n\n" becomes "a\nb\n". Text with no trailing run, or made only of separators,
        /// is returned unchanged.
        /// </summary>
        private string DelNullString(string text)
        {
            string refText = "";
            string[] texts = System.Text.RegularExpressions.Regex.Split(text, "\\\\n");
            string[] nowTexts = null;
            // Scans from the end for the last non-empty segment and keeps segments up to it.
            for (int i = texts.Length - 1; i >= 0; i--)
            {
                if (texts[i] != "")
                {
                    nowTexts = new string[i + 1];
                    Array.Copy(texts, 0, nowTexts, 0, i + 1);
                    break;
                }
                texts[i] = null;
            }
            if (nowTexts == null)
                return text;
            for (int i = 0; i < nowTexts.Length; i++)
            {
                // This compares with the original segment count, so when empty segments were
                // dropped the last kept segment still gets one separator.
                if (i < (texts.Length - 1))
                {
                    refText = refText + nowTexts[i] + "\\n";
                }
                else
                {
                    refText += nowTexts[i];
                }
            }
            return refText;
        }
        /// <summary>
        /// Raises max to the largest id in indexList and returns it; callers add 1 to get a fresh
        /// id.
        /// </summary>
        public int getMax()
        {
            foreach (int i in main.indexList)
            {
                if (max < i)
                    max = i;
            }
            return max;
        }
        /// <summary>
        /// Copies msg for output, replacing null with "", and removes the "click to rename" hint
        /// from default names in msg itself.
        /// </summary>
        public string[] getDiffList()
        {
            string[] tempMsg = new string[msg.Count];
            for (int i = 0; i < msg.Count; i++)
            {
                if (msg[i].IndexOf("（点击更改选项名称）") != -1)
                {
                    msg[i] = msg[i].Replace("（点击更改选项名称）", "");
                }
                tempMsg[i] = msg[i] == null ? "" : msg[i];

            }
            return tempMsg;
        }
        #region 表达定制
        /// <summary>
        /// Puts the joined background fields at the front of the user's bottom-picture list if they
        /// are not already there.
        /// </summary>
        private void addHistory()
        {
            if (TempVar.Pdata.UserRm.BottomPicList == null)
                TempVar.Pdata.UserRm.BottomPicList = new List<string>();
            if (bgStr[0] == "1")//背景图片
            {
                string nowBackPic = ArrayToString(bgStr);
                if (TempVar.Pdata.UserRm.BottomPicList.IndexOf(nowBackPic) == -1)
                    TempVar.Pdata.UserRm.BottomPicList.Insert(0, nowBackPic);
            }
        }
        /// <summary>
        /// 初始化表达定制
        /// </summary>
        private void cInit()
        {
            // isInit stays true while loading so hardSet, which returns early then, does not add a
            // second timer id to indexList.
            isInit = true;
            main.chbHard.Checked = true;
            posStr = new string[] { main.returnEvent.Parameter[1], main.returnEvent.Parameter[2], main.returnEvent.Parameter[3] };
            timerStr = new string[] { "0", "", "", "0","0"};
            for (int j = 0; j < timerStr.Length; j++)
            {
                timerStr[j] = main.returnEvent.Parameter[4 + j];
            }

            // Check marks show which settings are active: position when its first field is not
            // "1", timer when its first field is not "0".
            if (posStr[0] != "1")
                main.btnShowPos.Text = "√" + main.btnShowPos.Text;
            if (timerStr[0] != "0")
                main.btnTimeOn.Text = "√" + main.btnTimeOn.Text;

            this.msg = new List<string>();
            listItem = new List<itemEx>();
            diffList = new List<string[]>();
            posList = new List<string[]>();

            int i = 0;
            int cnt = Convert.ToInt32(main.returnEvent.Parameter[0].Split('|')[1]);
            // Walks text/condition pairs from slot 9. The count may include the timer slot, so the
            // walk can reach TIME_END and stop there; with 2 options and a timer, j visits 9, 11
            // and then 13.
            for (int j = 9; j < 9 + cnt * 2; j++)
            {
                if (main.returnEvent.Parameter[j].IndexOf(TIME_END) != -1)
                {
                    break;
                }
                this.msg.Add(main.returnEvent.Parameter[j]);
                listItem.Add(new itemEx(main.returnEvent.Parameter[j], i));
                i++;
                // The second increment moves to the condition slot; its comma fields are split
                // back into an array, and a non-empty value marks the row with ★.
                j++;
                diffList.Add(main.returnEvent.Parameter[j].Split(','));
                if (main.returnEvent.Parameter[j] != "")
                    setIndexs.Add(i - 1);
                // This layout has no button settings, so each row gets the one-field "not set"
                // entry.
                posList.Add(new string[] { "" });
            }

            main.dataList1.DrawOther("★", setIndexs);

            isInit = false;
        }

        /// <summary>
        /// 是否显示表达设定选项
        /// </summary>
        public void hardSet()
        {
            // Shows or hides the hard-mode panel and resizes the form to fit, then makes sure
            // posStr exists before makeEvent needs it.
            main.panelSet.Visible = main.chbHard.Checked;
            main.ClientSize = new Size(main.ClientSize.Width, main.panelSet.Top + (main.chbHard.Checked ? main.btnTimeOn.Bottom + 5 : 2) + main.panelBtn.Height + 2);
            main.dataList1.OpenOtherButton = main.chbHard.Checked;
            if (posStr == null)
                posStr = new string[] { "1", "0", "0" };
            main.dataList1.Refresh();
            if (isInit == true || timerStr == null)
                return;
            // When the timer is on, leaving hard mode drops its branch id and entering hard mode
            // adds a new one, so indexList tracks whether the timer branch will be written.
            if (main.chbHard.Checked == false && timerStr[0] != "0")
            {
                main.indexList.RemoveAt(main.indexList.Count - 1);
            }
            else if (main.chbHard.Checked == true && timerStr[0] != "0")
            {
                main.indexList.Add(getMax() + 1);
            }
        }
        public void setDiff()
        {
            bool isBtn = false;
            int nowIndex = main.dataList1.SelectedIndex;
            // A saved condition has more than one field; it is wrapped as a command so the
            // condition dialog can edit it, and a seventh field containing "TA|" opens that dialog
            // in its button mode.
            EventCommand lastCmd = diffList[nowIndex].Length > 1 ? new DataStructure.EventCommand(EventCommand.EventID.FILLADD_CONDITION_DIFFPOS, 0, diffList[nowIndex], 0, 0) : null;
            if (lastCmd != null && lastCmd.Parameter.Length>=7)
            {
                isBtn = lastCmd.Parameter[6].Contains("TA|");
            }
            Dialog._3.L_DiffCondition diffCondition = new Dialog._3.L_DiffCondition(lastCmd, 0, true, false, isBtn);
            diffCondition.chbElse.Visible = false;
            diffCondition.btnClear.Visible = true;
            diffCondition.ShowDialog();
            if (diffCondition.isOk == true)
            {
                // OK with no result means the condition was cleared: the row goes back to "not
                // set" and loses its ★.
                if (diffCondition.returnEvent == null)
                {
                    diffList[nowIndex] = new string[]{""};
                    setIndexs.Remove(nowIndex);
                }
                else
                {
                    diffList[nowIndex] = diffCondition.returnEvent.Parameter;
                    if (setIndexs.IndexOf(nowIndex) == -1)
                        setIndexs.Add(nowIndex);
                }
                main.dataList1.DrawOther("★", setIndexs);
            }
        }
        /// <summary>
        /// Edits the timer fields through TimeCon and keeps indexList in step: turning the timer on
        /// adds a branch id, and turning it off removes the last id.
        /// </summary>
        public void timerSet()
        {
            if (timerStr == null)
                timerStr = new string[] { "0", "", "","0","0" };
            TimeCon diffTimer = new TimeCon(timerStr);
            diffTimer.ShowDialog();
            if (diffTimer.isOk == true)
            {
                // The old state must be read before the copy overwrites timerStr, or the on/off
                // change could not be detected.
                bool wasOn = timerStr[0] != "0";
                Array.Copy(diffTimer.msg, timerStr, timerStr.Length);
                main.btnTimeOn.Text = main.btnTimeOn.Text.Replace("√", "");
                if (diffTimer.msg[0] == "0")
                {
                    if (wasOn)
                        main.indexList.RemoveAt(main.indexList.Count - 1);
                }
                else
                {
                    main.btnTimeOn.Text = "√" + main.btnTimeOn.Text;
                    if (!wasOn)
                        main.indexList.Add(getMax()+1);
                }
            }
        }
        /// <summary>
        /// Edits the three position fields through DiffPostion; the check mark is shown when the
        /// first field is "0".
        /// </summary>
        public void posSet()
        {
            if (posStr == null)
                posStr = new string[] { "1", "0", "0" };
            DiffPostion dPdialog = new DiffPostion(posStr);
            dPdialog.ShowDialog();
            if (dPdialog.isOk == true)
            {
                Array.Copy(dPdialog.str, posStr, posStr.Length);
                main.btnShowPos.Text = main.btnShowPos.Text.Replace("√", "");
                if (posStr[0] == "0")
                    main.btnShowPos.Text = "√" + main.btnShowPos.Text;
            }
        }
        /// <summary>
        /// Joins the fields with commas, e.g. {"3","0","0"} gives "3,0,0", and the one-empty-field
        /// entry gives "".
        /// </summary>
        private string ArrayToString(string[] array)
        {
            string refStr = "";
            for (int i = 0; i < array.Length; i++)
            {
                refStr = refStr + array[i] + ",";
            }
            return refStr.Remove(refStr.Length - 1);
        }



        /// <summary>
        /// 初始化表达定制
        /// </summary>
        private void cInit2()
        {
            // Same loading pattern as cInit for the item-set layout, which also holds background
            // fields, the item-set flag and a button entry per option.
            isInit = true;
            main.chbHard.Checked = true;
            posStr = new string[] { main.returnEvent.Parameter[1], main.returnEvent.Parameter[2], main.returnEvent.Parameter[3] };
            timerStr = new string[] { "0", "", "","0","0" };
            bgStr = new string[] { "0", "", "0" ,"0","0"};
            for (int j = 0; j < timerStr.Length; j++)
            {
                timerStr[j] = main.returnEvent.Parameter[4 + j];
            }
            for (int j = 0; j < bgStr.Length; j++)
            {
                bgStr[j] = main.returnEvent.Parameter[9 + j];
            }
            if (posStr[0] != "1")
                main.btnShowPos.Text = "√" + main.btnShowPos.Text;
            if (timerStr[0] != "0")
                main.btnTimeOn.Text = "√" + main.btnTimeOn.Text;
            if (bgStr[0] != "0")
                main.btnBGPic.Text = "√" + main.btnBGPic.Text;
            main.chbItemSet.Checked = main.returnEvent.Parameter[14] == "1";
            this.msg = new List<string>();
            listItem = new List<itemEx>();
            diffList = new List<string[]>();
            posList = new List<string[]>();

            int i = 0;
            int cnt = Convert.ToInt32(main.returnEvent.Parameter[0]);
            // Walks triples from slot 15: text, condition (★ if non-empty), then comma-separated
            // button fields (▲ if non-empty); as in cInit, the count may include the timer slot,
            // and the walk stops at TIME_END.
            for (int j = startIndex; j < startIndex + cnt * 3; j++)
            {
                if (main.returnEvent.Parameter[j].IndexOf(TIME_END) != -1)
                {
                    break;
                }
                this.msg.Add(main.returnEvent.Parameter[j]);
                listItem.Add(new itemEx(main.returnEvent.Parameter[j], i));
                j++;
                diffList.Add(main.returnEvent.Parameter[j].Split(','));
                if (main.returnEvent.Parameter[j] != "")
                    setIndexs.Add(i);
                j++;
                posList.Add(main.returnEvent.Parameter[j].Split(','));
                if (main.returnEvent.Parameter[j] != "")
                    setIndexs2.Add(i);
                i++;
            }

            main.dataList1.DrawOther("★", setIndexs);
            // ▲ marks are drawn only when item setting is on; the rows are still recorded in
            // setIndexs2 either way.
            if (main.chbItemSet.Checked)
                main.dataList1.DrawOther2("▲", setIndexs2);
            isInit = false;

        }

        /// <summary>
        /// 是否显示选项按钮设定
        /// </summary>
        public void openItemset()
        {
            // Turning per-button settings on disables the shared position button, since each
            // option then has its own button entry.
            main.dataList1.OpenOtherButton2 = main.chbItemSet.Checked;
            main.btnShowPos.Enabled = !main.chbItemSet.Checked;
            main.dataList1.Refresh();
            if (msg == null)
                return;
            // If posList no longer has one entry per message, it is rebuilt with all rows set to
            // "not set".
            if (posList == null||posList.Count!= msg.Count)
            {
                posList = new List<string[]>();
                for (int i = 0; i < msg.Count; i++)
                {
                    posList.Add(new string[] { ""});
                }
            }
            main.dataList1.DrawOther2("▲", setIndexs2);
        }
        public void itemPosSet()
        {
            int nowIndex = main.dataList1.SelectedIndex;
            // A row with only one field has no settings yet, so DiffItemSet opens without previous
            // values.
            string[] lastPars = posList[nowIndex].Length > 1 ? posList[nowIndex] : null;
            DiffItemSet itemSet = new DiffItemSet(lastPars);
            if (System.Windows.Forms.DialogResult.OK == itemSet.ShowDialog())
            {
                posList[nowIndex] = itemSet.itemPars;
                if (setIndexs2.IndexOf(nowIndex) == -1)
                    setIndexs2.Add(nowIndex);
                main.dataList1.DrawOther2("▲", setIndexs2);
            }
            else if (itemSet.isClear)
            {

                posList[nowIndex] = new string[] { "" };
                setIndexs2.Remove(nowIndex);
                main.dataList1.DrawOther2("▲", setIndexs2);
            }
        }
        /// <summary>
        /// Edits the five background fields through DiffBGSet; Clear only sets the first field to
        /// "0", which keeps the other fields but turns the background off.
        /// </summary>
        public void setBgPic()
        {
            if (bgStr == null || bgStr.Length < 5)
                bgStr = new string[] { "0", "", "0","0","0" };
            DiffBGSet dIsetBG = new DiffBGSet(bgStr);
            System.Windows.Forms.DialogResult result = dIsetBG.ShowDialog();
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                Array.Copy(dIsetBG.setPars, bgStr, bgStr.Length);
                if (main.btnBGPic.Text.IndexOf("√") == -1)
                    main.btnBGPic.Text = "√" + main.btnBGPic.Text;
            }
            else if (dIsetBG.isClear)
            {
                bgStr[0] = "0";
                main.btnBGPic.Text = main.btnBGPic.Text.Replace("√", "");
            }
        }
        

        /// <summary>
        /// Aligns the other options' buttons to the button in row index, using each button's own
        /// image size. type 1 sets x and type 2 sets y; pos 1 matches the edge, 2 centres, and 3
        /// matches the far edge.
        /// </summary>
        public void setAlign(int type,int pos,int index = 0)
        {
            if (main.chbItemSet.Checked||posList!=null)
            {
                // Field type of the reference row is its x or y; field 0 is its button index into
                // the system button list, whose unpressed image gives the size.
                int nowVar = Convert.ToInt32(posList[index][type]);
                int buttonIndex = Convert.ToInt32(posList[index][0]);
                Image nowImg = ImageClass.SpeedLoadImage("Button", TempVar.Pdata.System.Buttons[buttonIndex].NoneImage.name);
                for (int i = 0; i < posList.Count; i++)
                {
                    if (i == index)
                        continue;
                    // Only rows with a full six-field button entry are moved; rows still "not set"
                    // are skipped.
                    if (posList[i] != null && posList[i].Length==6)
                    {
                        if (type == 1) //x轴方向
                        {
                            if (pos==1)
                                posList[i][type] = nowVar + "";
                            else if (pos == 2)
                            {
                                // Centre match example: reference x 100 and width 80 give a centre
                                // of 140, so a 60-wide button gets x = 140 - 30 = 110.
                                int halfWidth = nowVar+(nowImg.Width / 2);
                                Image thisImg = ImageClass.SpeedLoadImage("Button", TempVar.Pdata.System.Buttons[Convert.ToInt32(posList[i][0])].NoneImage.name);
                                int thisWid = halfWidth - thisImg.Width/2;
                                posList[i][type] = thisWid+ "";
                            }
                            else if (pos == 3)
                            {
                                // Far-edge match example: reference x 100 and width 80 end at 180,
                                // so a 60-wide button gets x = 120.
                                int halfWidth = nowVar + (nowImg.Width);
                                Image thisImg = ImageClass.SpeedLoadImage("Button", TempVar.Pdata.System.Buttons[Convert.ToInt32(posList[i][0])].NoneImage.name);
                                int thisWid = halfWidth - thisImg.Width;
                                posList[i][type] = thisWid + "";
                            }
                        }
                        else if (type == 2) //y轴方向
                        {
                            if (pos == 1)
                                posList[i][type] = nowVar + "";
                            else if (pos == 2)
                            {
                                // Same centring on the vertical axis, using the images' heights.
                                int halfWidth = nowVar + (nowImg.Height / 2);
                                Image thisImg = ImageClass.SpeedLoadImage("Button", TempVar.Pdata.System.Buttons[Convert.ToInt32(posList[i][0])].NoneImage.name);
                                int thisWid = halfWidth - thisImg.Height / 2;
                                posList[i][type] = thisWid + "";
                            }
                            else if (pos == 3)
                            {
                                // Same bottom-edge matching on the vertical axis, using the
                                // images' heights.
                                int halfWidth = nowVar + (nowImg.Height);
                                Image thisImg = ImageClass.SpeedLoadImage("Button", TempVar.Pdata.System.Buttons[Convert.ToInt32(posList[i][0])].NoneImage.name);
                                int thisWid = halfWidth - thisImg.Height;
                                posList[i][type] = thisWid + "";
                            }
                        }
                    }
                }
            }
        }
        #endregion
    }
}
