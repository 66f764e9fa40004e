/*
 * Reformats the text of ShowTextEx commands so each line fits the talk window's text area. It can
 * work on every map, on a given list of commands, or on chosen indices of the selected map.
 * btnOk_Click copies the checkbox choices and the window size into fields, then runs startWork on
 * a background thread, which picks the mode and hands the list to one of the changeListText
 * overloads. Those filter commands by Parameter[7], measure the face width and call changeText,
 * which rebuilds Parameter[2] character by character, adds \n breaks and puts back the codes found
 * by getColorVarIndexList. When a map's IsHard is set, an overflowing text may be cut, and the
 * cut-off part becomes a new command inserted right after it, which the loop then formats too.
 * Progress reaches the UI thread through setBar, and addBar ends the run once the reported index
 * equals count.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using MelvoBex.Control;
using MelvoBex.Game;
using MelvoBex.Root;
using DataStructure;

namespace MelvoBex.Dialog._11
{
    public partial class AkeyText : Form
    {
        /// <summary>
        /// Commands chosen by the caller; when this and indexList are both null, startWork formats
        /// every map.
        /// </summary>
        List<EventCommand> eventList = null;
        /// <summary>
        /// Positions in currentMap.List to format; changeListText(List&lt;int&gt;, MapInfo) shifts
        /// these in place when it inserts a split-off command.
        /// </summary>
        List<int> indexList = null;
        Game_Message message;
        Thread thread;
        /// <summary>
        /// Talk window text area size, read once in btnOk_Click; changeText breaks lines wider than
        /// width and treats texts taller than height as overflowing.
        /// </summary>
        int width, height;
        MapInfo currentMap;
        /// <summary>
        /// Set in addBar when the user asks to go and find the marked texts; the caller reads it
        /// after the form closes.
        /// </summary>
        public bool isSearchS = false;
        bool isMoreRow = false;
        /// <summary>
        /// These flags hold the checkbox states, copied in btnOk_Click before the worker starts, so
        /// the worker thread reads fields instead of controls.
        /// </summary>
        bool isAddStar = false;
        bool isDelEnter = false;
        bool isDelSpace = false;
        bool isHaveTalk = false;
        bool isNoTalk = false;
        bool isReplace = false;
        bool isSearch = false;
        bool isEnter = false;
        bool isSplit = false;
        bool isAddEnd = false;
        /// <summary>
        /// The single break character from txtStrX, trimmed; empty when chbStrEnter is off, which
        /// disables that rule in changeText.
        /// </summary>
        string enterStr = "";
        Image im;
        /// <summary>
        /// Running shift between the offsets recorded by getColorVarIndexList and positions in the
        /// text being built; it grows by 2 for each \n inserted and by the length of each code put
        /// back.
        /// </summary>
        int d_x = 0;
        /// <summary>
        /// Width of the face image, set per command; each line's measured width starts from this
        /// value instead of 0.
        /// </summary>
        int face_W = 0;
        int row = 0;
        /// <summary>
        /// List index restored in addBar after a partial run.
        /// </summary>
        int selectIndex = 0;
        bool isPart = false;
        /// <summary>
        /// Progress total. It is the number of maps, commands or indices, and grows by one per
        /// split-off command so the bar still ends at 100.
        /// </summary>
        int count = 0;
        public AkeyText(List<EventCommand> list, int index = 0)
        {
            InitializeComponent();
            message = new Game_Message(TempVar.Pdata.System.Talk);
            eventList = list;
            selectIndex = index;
        }
        /// <summary>
        /// Takes positions in the selected map's list instead of command objects.
        /// </summary>
        public AkeyText(List<int> list,bool isHard, int index = 0)
        {
            InitializeComponent();
            message = new Game_Message(TempVar.Pdata.System.Talk);
            indexList = list;
            selectIndex = index;
        }
        private void AkeyText_Load(object sender, EventArgs e)
        {
            // A partial run is any run that was given a list; only partial runs restore the
            // selection at the end.
            isPart = eventList != null || indexList != null;
            Text += isPart ? "--当前选择" : "--全部内容";
        }
        private void btnOk_Click(object sender, EventArgs e)
        {
            // An empty list gives nothing to format and could never reach the final setBar that
            // closes the form, so the form closes here.
            if ((eventList != null && eventList.Count == 0)  || (indexList != null && indexList.Count == 0))
            {
                MessageBox.Show("没有可以排版优化的内容。", "提示");
                Close();
                return;
            }
            if (DialogResult.Cancel == MessageBox.Show("确定进行一键排版？", "提示",MessageBoxButtons.OKCancel,MessageBoxIcon.Question))
                return;
            // Snapshot of the options; changes made to the checkboxes during the run are not seen
            // by the worker.
            isAddStar = chbStar.Checked;
            isDelEnter = chbEnter.Checked;
            isDelSpace = chbSpace.Checked;
            isHaveTalk = chbHave.Checked;
            isNoTalk = chbNo.Checked;
            isReplace = chbReplace.Checked;
            isSplit = chbSplit.Checked;
            isEnter = chbStrEnter.Checked;
            isAddEnd = chbAddEnd.Checked;
            enterStr = isEnter ? txtStrX.Text.Trim() : "";
            width = TempVar.Pdata.System.Talk.TalkWin.P_viewW;
            height = TempVar.Pdata.System.Talk.TalkWin.P_viewH;
            // The selected map is used as the target in both list modes and is refreshed in addBar
            // when the run ends.
            currentMap = TempVar.MainForm.storyTree.function.getSelectMapInfo();
            panelBar.Visible = true;
            btnOk.Enabled = btnClose.Enabled = false;
            // Buttons stay disabled until addBar re-enables them, so a second run cannot start
            // while this one is working.
            thread = new Thread(startWork);
            thread.IsBackground = true;
            thread.Start();
        }
        void startWork()
        {
            if(eventList ==null && indexList==null)//全部优化
            {
                // In this mode progress counts maps, so changeListText is called with isShowBar
                // false and only this loop reports progress.
                count = TempVar.Pdata.Story_tree.List.Count;
                for (int i = 0; i < TempVar.Pdata.Story_tree.List.Count; i++)
                {
                    MapInfo m = TempVar.Pdata.Story_tree.List[i];
                    changeListText(m.List, m, false);
                    setBar(getV(i + 1), i + 1);
                }
            }
            else if(eventList!=null)//部分优化 指令集合
            {
                // Progress counts list entries, including entries that are not text commands, so
                // the last setBar in changeListText fills the gap.
                count = eventList.Count;
                changeListText(eventList, currentMap, true);
            }
           else if (indexList != null)//部分优化 指令索引集合
            {
                // Passes currentMap, since the indices refer to its List.
                count = indexList.Count;
                changeListText(indexList, currentMap);
            }
             
        }
        /// <summary>
        /// 修改文本版式
        /// </summary>
        void changeListText(List<EventCommand> list, MapInfo map, bool isShowBar)
        {
            // Counts only commands that were actually reformatted; skipped commands add nothing.
            int doneCount = 0;//防止进度条超出100%
            for (int i = 0; i < list.Count; i++)
            {
                EventCommand em = list[i];
                // Only ShowTextEx commands carry the text in Parameter[2] that changeText
                // rewrites.
                if (em.Code != EventCommand.EventID.ShowTextEx)
                    continue;
                //处理对象选择
                if (!isHaveTalk && em.Parameter[7] == "1")
                    continue;
                if (!isNoTalk && em.Parameter[7] == "0")
                    continue;
                //获得头像一行文字宽度
                face_W = 0;
                // The face width only counts when FaceStyle is 0 and a face name is set; a face
                // that fails to load leaves it at 0.
                if (TempVar.Pdata.System.Talk.FaceStyle == 0 && em.Parameter[3] != "")
                {
                    im = ImageClass.SpeedLoadImage("Face", em.Parameter[3]);
                    if(im!=null)
                        face_W = im.Width;
                }
                //修改版式
                EventCommand ex = changeText(em, map.IsHard);
                // The split-off command is inserted at i + 1, so the loop visits it next and may
                // split it again if it still overflows.
                doneCount++;
                //自动新建下一段
                if (map.IsHard && ex != null)
                {
                    list.Insert(i + 1, ex);
                    if (isShowBar)
                        count++;
                }
                if (isShowBar)
                {
                    setBar(getV(doneCount), doneCount);
                }
            }
            // When some entries were skipped, doneCount never reaches count; this final call sends
            // index == count so addBar finishes the run.
            if (isShowBar && doneCount != count)
                setBar(getV(count), count);
        }
        /// <summary>
        /// 剧本文本优化
        /// </summary>
        void changeListText(List<int> index, MapInfo map)
        {
            int doneCount = 0;
            for (int i = 0; i < map.List.Count; i++)
            {
                // Walks the map list instead of the index list, so commands are formatted in list
                // order whatever the order of the indices.
                if(index.IndexOf(i)==-1)
                    continue;
                EventCommand em = map.List[i];
                if (em.Code != EventCommand.EventID.ShowTextEx)
                    continue;
                //处理对象选择
                if (!isHaveTalk && em.Parameter[7] == "1")
                    continue;
                if (!isNoTalk && em.Parameter[7] == "0")
                    continue;
                //获得头像一行文字宽度
                face_W = 0;
                if (TempVar.Pdata.System.Talk.FaceStyle == 0 && em.Parameter[3] != "")
                {
                    im = ImageClass.SpeedLoadImage("Face", em.Parameter[3]);
                    if (im != null)
                        face_W = im.Width;
                }
                //修改版式
                EventCommand ex = changeText(em, map.IsHard);
                doneCount++;
                //自动新建下一段
                if (map.IsHard && ex != null)
                {
                    // Every stored index after i moves down one place, and i + 1 is added so the
                    // new command is formatted too. Example: with indices [2, 5] and a split at 2,
                    // the list becomes [2, 6, 3].
                    map.List.Insert(i + 1, ex);
                    for (int j = 0; j < index.Count;j++ )
                    {
                        if (index[j] > i)
                            index[j]++;
                    }
                    index.Add(i + 1);
                    count++;
                }
                 setBar(getV(doneCount), doneCount);
            }
            // Same completion rule as the other overload: index == count must reach addBar once.
            if (doneCount != count)
                setBar(getV(count), count);
        }
        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// 排版一句话
        /// </summary>
        EventCommand changeText(EventCommand em,bool isHard)
        {
            EventCommand ex = null;
            // Parameter[2] holds the text; the result is written back into it at the end.
            string finText = em.Parameter[2];
            row = 0;
            //删除换行
            if (isDelEnter)
                finText = finText.Replace("\\n", "");
            //删除空格
            if (isDelSpace)
                finText = finText.Replace(" ", "").Replace("　", "");
            //替换省略号
            if (isReplace)
                finText = Regex.Replace(finText, @"(。。)+", "……");
           //获得颜色变量列表
            List<ColorVarIndex> var_list = getColorVarIndexList(finText);
            // The control codes are recorded from the text before this call; their offsets count
            // only the text between codes.
            Game_Message.textAToNull(ref finText);
            d_x = 0;
            char[] arr = finText.ToCharArray();
            string new_text = "";
            // Width of the current line, starting at the face width.
            int W_num = face_W;
            int len = 0;//一行文字数
            int count = 0;
            for (int i = 0; i < arr.Length; i++)
            {
                string s = arr[i].ToString();
                //换行处理
                if (!isDelEnter && s == @"\" && i < arr.Length - 1 && arr[i + 1].ToString() == "n")
                {
                    // When line breaks are kept, an existing \n is copied as is and starts a new
                    // line with its width reset.
                    new_text += @"\n";
                    W_num = face_W;
                    i++;
                    row++;
                     continue;
                }
                //得到文字宽高
                int W = message.GetTextWidth(this.CreateGraphics(), s);
               //记录当前一行应保存文字宽度
                W_num += W;
                //一行字符宽
                len++;
                string sign = @"[,.，。!！?？""”'’:：;；…}｝】]";//标点符号和省略号
                //自动换行
                if (W_num > width)
                {
                    // Needs at least two earlier characters. If the next character is also
                    // punctuation, the line is left as it is.
                    if (Regex.IsMatch(arr[i].ToString(), sign)&&i-1>0)//当前字符是符号
                    {
                        if (i + 1 < arr.Length && Regex.IsMatch(arr[i + 1].ToString(), sign))//后面是符号
                        { }
                        else if (!Regex.IsMatch(arr[i - 1].ToString(), sign))
                        {
                            // The \n goes before the last copy of the preceding character, so the
                            // punctuation mark moves down with that character and does not start
                            // the new line. The new width counts two characters at the width of
                            // the current one.
                            int c = new_text.LastIndexOf(arr[i - 1].ToString());
                            new_text = new_text.Insert(c, @"\n");
                            W_num = face_W + W * 2;
                            d_x += 2;
                            row++;
                        }
                        else if (i - 2 > 0 && !Regex.IsMatch(arr[i - 1].ToString(), sign))
                        {
                            int c = new_text.LastIndexOf(arr[i - 1].ToString());
                            new_text = new_text.Insert(c, @"\n");
                            W_num = face_W + W * 3;
                            d_x += 2;
                            row++;
                        }
                    }
                    else
                    {
                        // An ordinary character starts a new line. Example: width 200, face_W 0
                        // and each character 20 wide: the 11th character brings W_num to 220, so
                        // \n is added before it and W_num becomes 20.
                        new_text += @"\n";
                        W_num = face_W + W;
                        d_x += 2;
                        row++;
                    }
                }
                //在引号前添加结束符
                if (isAddEnd &&( s == "“" || s == "”")&&new_text.Length>0)
                {
                    // Adds a full-width comma before “ and a full stop before ” when the character
                    // before is not punctuation. Nothing is added when the text so far ends with a
                    // \n code.
                    string beforeS = new_text.Substring(new_text.Length - 1);
                    if(beforeS=="n"&&new_text.Length>1)
                    {
                        beforeS = new_text.Substring(new_text.Length - 2,1);
                        if(beforeS!="\\")
                        {
                            if (!Regex.IsMatch(beforeS, sign))
                            {
                                new_text += s == "“" ? "，" : "。";
                                d_x += 2;
                                W = message.GetTextWidth(this.CreateGraphics(), "。");
                                W_num += W;
                            }
                        }
                    }
                    else
                    {
                        if (!Regex.IsMatch(beforeS, sign))
                        {
                            new_text += s == "“" ? "，" : "。";
                            d_x += 2;
                            W = message.GetTextWidth(this.CreateGraphics(), "。");
                            W_num += W;
                        }
                    }
                }
                new_text += s;
                // With the break rule on, a \n follows each copy of enterStr; for example, with 】
                // every 】 ends its line.
                if(isEnter&& enterStr!="" && enterStr == s)
                {
                    new_text += @"\n";
                    W_num = face_W + W;
                    d_x += 2;
                    row++;
                }
                //加上颜色变量字符串
                for (int j = 0; j < var_list.Count;j++ )
                {
                    // A marker is placed once new_text has reached its position, shifted by d_x.
                    // Every reached marker is handled per character, because RemoveAt followed by j--
                    // keeps the loop from skipping entries.
                    if (var_list[j].index + d_x > new_text.Length)
                        continue;
                    // A code with a non-empty showStr takes up space when shown, so its width is
                    // measured as if the showStr were printed and may force a break.
                    if (var_list[j].showStr.Length > 0)
                    {
                        W = message.GetTextWidth(this.CreateGraphics(), var_list[j].showStr);
                        W_num += W;
                        len++;
                        if (W_num > width)
                        {
                            new_text += @"\n";
                            W_num = face_W + W;
                            d_x += 2;
                            row++;
                        }
                    }
                    // Example: text "abcd" with a code at offset 2 and d_x 0. After 'b', new_text
                    // has length 2, so the code is appended and d_x grows by its length for the
                    // later codes.
                    if (var_list[j].index + d_x == new_text.Length)
                        new_text += var_list[j].value;
                    else
                        new_text = new_text.Insert(var_list[j].index + d_x, var_list[j].value);
                    d_x += var_list[j].value.Length;
                    var_list.RemoveAt(j);
                    j--;
                }
            }
            // The overflow check uses the drawn height of the whole result, not the row count.
            int H = message.GetTextDrawHeight(this.CreateGraphics(), new_text);
            isMoreRow = H > height;
            //文字多于一行并且高级模式拆分段落
            if (isSplit && isMoreRow && isHard)
            {
                // The last character is left out, so a closing mark at the very end does not
                // decide which break characters are used.
                string str = new_text.Length > 0 ? new_text.Substring(0, new_text.Length - 1) : new_text;
                // Sentence-ending marks are preferred as cut points; only when none occurs before
                // the end are commas used.
                string checkStr = Regex.IsMatch(str, @"[。!！?？…;；""”'’}｝】]") ? @"[。!！?？…;；""”'’}｝】]" : @"[,，]";
                for (int i = new_text.Length - 2; i >= 0; i--)
                {
                    string s = new_text.Substring(i, 1);
                    if (Regex.IsMatch(s, checkStr))
                    {
                        string keptText = new_text.Substring(0, i + 1);
                        H = message.GetTextDrawHeight(this.CreateGraphics(), keptText);
                        if (H <= height)
                        {
                            string remainder = new_text.Substring(i + 1);
                            // A cut that would leave a single character or a lone \n is skipped,
                            // and the scan goes on further back.
                            if (remainder.Length == 1 || remainder == @"\n")
                                continue;
                            new_text = new_text.Replace(remainder, "");
                            // The new command is a deep copy of the original, so it keeps the
                            // face, name and other settings and differs only in its text.
                            ex = (EventCommand)ProjectClass.DeepCopy(em);
                            ex.Parameter[2] = remainder;
                            isMoreRow = false;
                            break;
                        }
                    }
                }
            }
            //末尾补句号
            if (new_text != "")
            {
                // A text ending with a \n code counts as ended; "]" stands in for the last
                // character so no full stop is added after the break.
                string str = new_text.Substring(new_text.Length - 1);
                if (new_text.Length >= 2)
                {
                    string last_s = new_text.Substring(new_text.Length - 2);
                    if (last_s == @"\n")
                        str = @"]";
                }
                // Example: "你好" becomes "你好。", while a text ending in ！ or 】 is left as is.
                if (str != @"]" && !Regex.IsMatch(str, @"[.。!！?？…""”'’;；~，,}｝】:：]"))
                    new_text += "。";
            }
            //添加结束符
            if (isAddStar &&isMoreRow)
            {
                // Only texts that still overflow are marked, that is when no split was made;
                // isSearch makes addBar offer to go and find them.
                new_text += "★▲";
                isSearch = true;
            }
            em.Parameter[2] = new_text;
            return ex;
        }
        /// <summary>
        /// 获得文本颜色变量序列
        /// </summary>
        List<ColorVarIndex> getColorVarIndexList(string finText)
        {
            // Returns each code found in the text, with its offset measured in plain text
            // characters.
            List<ColorVarIndex> list = new List<ColorVarIndex>();
            List<string> textList = new List<string>();
            List<itemEx> colorList = new List<itemEx>();
            //记录颜色变量字符串
            string[] arr0 = Regex.Split(finText, @"(\\[Cc]\[[0-9]+,[0-9]+,[0-9]+\])");
            foreach (string s0 in arr0)
            {
                if (Regex.IsMatch(s0, @"(\\[Cc]\[[0-9]+,[0-9]+,[0-9]+\])+")) 
                {
                    colorList.Add(new itemEx(s0, ""));
                    continue;//为颜色标记，跳过
                }
                // These codes show nothing, so their display string is empty.
                string[] arr = Regex.Split(s0, @"(\\[\|\.\>\=])");
                foreach (string s in arr)
                {
                    if (Regex.IsMatch(s, @"(\\[\|\.\>\=])+"))
                    {
                        colorList.Add(new itemEx(s, ""));
                        continue;//为颜色标记，跳过
                    }
                    string[] arr2 = Regex.Split(s, @"(\\[WwSs]\[[0-9]+])");
                    foreach (string s2 in arr2)
                    {
                        if (Regex.IsMatch(s2, @"(\\[WwSs]\[[0-9]+])+"))
                        {
                            colorList.Add(new itemEx(s2, ""));
                            continue;//为颜色标记，跳过
                        }
                        // V and X codes are measured as "0" and T codes as a fixed string, since
                        // their real values are not known here.
                        string[] arr1 = Regex.Split(s2, @"(\\[VvXxTt]\[[0-9]+])");
                        foreach (string s1 in arr1)
                        {
                            if (Regex.IsMatch(s1, @"(\\[VvXx]\[[0-9]+])+"))
                            {
                                colorList.Add(new itemEx(s1, "0"));
                                continue;//为颜色标记，跳过
                            }
                            else if (Regex.IsMatch(s1, @"(\\[Tt]\[[0-9]+])+"))
                            {
                                colorList.Add(new itemEx(s1, "【字符串内容】"));
                                continue;//为颜色标记，跳过
                            }
                            textList.Add(s1);
                        }
                    }
                }
            }
            // textList[i] is the text just before colorList[i]. Example: "ab\C[1,2,3]cd\V[5]e"
            // gives codes at offsets 2 and 4.
            int ind = 0;
            for (int i = 0; i < colorList.Count; i++)
            {
                ind += textList[i].Length;
                //记录颜色变量所在位置
                list.Add(new ColorVarIndex(ind, colorList[i].Name, ((string)colorList[i].Tag).ToString()));
            }
            return list;
        }

        private delegate void Flush(int v,int index);
        /// <summary>
        /// 线程更新进度条
        /// </summary>
        public void setBar(int value,int index)
        {
            // Called from the worker thread; Invoke runs setBar again on the UI thread and waits
            // until it has run.
            if (progressBar1.InvokeRequired)
            {
                progressBar1.Invoke(new Flush(setBar),new Object[]{ value,index});
            }
            else
                addBar(value,index);
        }

        /// <summary>
        /// 增加进度条数
        /// </summary>
        public void addBar(int value,int index)
        {
            progressBar1.Value = value;
            // Only the call whose index equals count ends the run, so progress calls before that
            // only move the bar.
            if (index == count)
            {
                // The list view for the selected map is rebuilt from its List, which the run
                // changed in place.
                if (currentMap != null)
                {
                    //刷新优化地图文本
                    if (currentMap.IsHard)
                        TempVar.MainForm.eventPanel.eventListHard.function.setTag(currentMap.List, true);
                    else
                    {
                        //优化部分的优化到简易剧本
                        if (eventList != null)
                            TempVar.MainForm.eventPanel.eventListEasy2.function.C_dataToTag();
                        TempVar.MainForm.eventPanel.eventListEasy2.function.setTag(currentMap, true);
                    }
                }
                panelBar.Visible = false;
                btnOk.Enabled = btnClose.Enabled = true;
                // Marks the project as having unsaved changes, since texts were rewritten.
                ProjectClass.setUnSaveText();
                //选择之前的指令
                if (isPart)
                {
                    // Resets the selection before setting the index, in the list view that matches
                    // the project's mode.
                    if (TempVar.Pdata.HardMode)
                    {
                        TempVar.MainForm.eventPanel.eventListHard.SelectedItem = null;
                        TempVar.MainForm.eventPanel.eventListHard.SelectedIndex = selectIndex;
                    }
                    else
                    {
                        TempVar.MainForm.eventPanel.eventListEasy2.SelectedItem = null;
                        TempVar.MainForm.eventPanel.eventListEasy2.SelectedIndex = selectIndex;
                    }
                }
                if (isSearch)
                {
                    // isSearchS stays false if the user picks No, so the caller does not go
                    // searching.
                    if (DialogResult.Yes==MessageBox.Show("优化完成，有意外出框情况，已在文本末尾加标识【★▲】。\n是否前往查找？", "提示",MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk))
                        isSearchS = true;
                }
                else
                {
                    MessageBox.Show("优化完成~", "提示");
                }
                Close();
            }

        }

        private int getV(int WorkIndex)
        {
            // Truncated percentage. Example: count 8 and WorkIndex 3 give 37.
            int workImage = (int)(WorkIndex / (float)(count) * 100);
            return workImage;
        }

        private void chbStrEnter_CheckedChanged(object sender, EventArgs e)
        {
            // The break character can only be edited while its rule is turned on.
            txtStrX.Enabled = chbStrEnter.Checked;
        }
    }
}
