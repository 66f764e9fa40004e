/*
 * Drives a two-step dialog that turns pasted script text into story event commands. The first
 * nextStep call splits the text into entries sized to cols by rows (getShowTexts,
 * getTextEventBySymbol, getSymbolText, all measured with getTextLength). getOrangeMiniItemList
 * then turns those entries into grid items with speaker names and story-segment labels, and
 * DataBind shows them, handing large lists to a background thread that adds rows in batches
 * through setBar. The second call reads the edited grid back, groups the rows into EventCommand
 * segments and links consecutive segments. A background thread then passes each segment to
 * setBar1, which merges it into the selected or a new story map on the UI thread and closes the
 * dialog after the last one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.Runtime.Serialization;
using DataStructure;
using System.Text.RegularExpressions;
using MelvoBex.Root;
using MelvoBex.Control;
using MelvoBex.Dialog._10;
using MelvoBex.Dialog._1;
namespace MelvoBex.Dialog_F._10
{
    /// <summary>
    /// DialogF类：为Dialog中的Form提供函数。因为一些函数如：waitform.showth需要带参数所以函数必须为void。
    /// </summary>
    public class MessageAllInput2_F
    {
        MessageAllInput2 main;
        /// <summary>
        /// False until the text has been split and shown; once true, the next nextStep call builds
        /// events instead of re-reading the text box.
        /// </summary>
        private bool inputFinish = false;
        /// <summary>
        /// Characters per line and lines per entry, copied from the input step or a loaded file;
        /// cols * rows is the length limit that getShowTexts and getTextEventBySymbol split
        /// against.
        /// </summary>
        private int cols = 0;
        private int rows = 0;
        /// <summary>
        /// Display entries produced by getShowTexts and consumed by getOrangeMiniItemList.
        /// </summary>
        private List<string> endDataList;
        /// <summary>
        /// The item list currently bound to the grid; the loader thread and setBar read it by
        /// index.
        /// </summary>
        public List<OrangeMiniItem> miniList;
        private Thread eThread;
        /// <summary>
        /// Distinct non-empty speaker names gathered while rows are added; BindAllName publishes
        /// them.
        /// </summary>
        public List<string> allName;
        /// <summary>
        /// Stays empty unless the name option is checked; an empty pattern matches the empty
        /// string, so every name test in this class fails while it is empty.
        /// </summary>
        string regexStr = "";
        /// <summary>
        /// Counts existing story nodes so that generated segment labels continue the numbering.
        /// </summary>
        int baseStoryCount = 0;
        /// <summary>
        /// Every 300th item starts a new story segment label.
        /// </summary>
        int clipStory = 300;
        public MessageAllInput2_F(MessageAllInput2 mai)
        {
            main = mai;
        }
        public void init()
        {
            // Shows the text-entry step filling the dialog and puts focus in its text box so
            // typing can begin at once.
            main.messageInput2_Setp_21.init();
            main.messageInput2_Setp_21.Visible = true;
            main.messageInput2_Setp_21.Dock = DockStyle.Fill;
            main.messageInput2_Setp_21.rtbText.Focus();
        }
        private void showTextPanel()
        {
            main.btnSave.Visible = true;
            main.messageInput2_Setp_21.Visible = false;
            // Widens the text column with the line length, e.g. cols 20 gives 20 * 13 + 20 = 280.
            main.messageInput2_Step_31.orangeMini1.Columns["colText"].Width = cols * 13 + 20;
            main.messageInput2_Step_31.orangeMini1.cols = cols;
            main.messageInput2_Step_31.Visible = true;
            main.messageInput2_Step_31.Dock = DockStyle.Fill;
        }
        /// <summary>
        /// 显示下一步
        /// </summary>
        public void nextStep()
        {
            #region step 2
            // Second click: the grid is already filled and possibly edited, so only event
            // generation remains.
            if (inputFinish == true)
            {
                MakerEndData();
                return;
            }
            #endregion
            // Whitespace-only input is rejected and focus returns to the box; inputFinish stays
            // false so the user can retry.
            if (main.messageInput2_Setp_21.rtbText.Text.Trim() == "")
            {
                MessageBox.Show("请输入文本内容… QAQ", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                main.messageInput2_Setp_21.rtbText.Focus();
            }
            else
            {
                #region step 1
                // The order matters: cols and rows must be copied before getShowTexts splits
                // against them, and endDataList must exist before getOrangeMiniItemList reads it.
                inputFinish = true;
                main.btnNextStep.Text = "完成";
                cols = main.messageInput2_Setp_21.cols;
                rows = main.messageInput2_Setp_21.rows;
                showTextPanel();
                getShowTexts(main.messageInput2_Setp_21.rtbText.Text);
                DataBind(getOrangeMiniItemList());
                #endregion
            }
        }
        /// <summary>
        /// Builds the grid items from endDataList and labels where story segments begin.
        /// </summary>
        public List<OrangeMiniItem> getOrangeMiniItemList()
        {
            List<OrangeMiniItem> list = new List<OrangeMiniItem>();
            // In name mode, a line that is exactly one name match sets the speaker for the next
            // text line, which then clears it. For ["【A】","hi","bye"] the items are ("hi", A) and
            // ("bye", no name).
            if (regexStr != "")
            {
                string name = "";
                Match ma = null;
                for (int i = 0; i < endDataList.Count; i++)
                {
                    ma = Regex.Match(endDataList[i], regexStr);
                    string tempMa = ma.ToString();
                    // The match must span the whole line; a name embedded in longer text leaves
                    // the line as plain text.
                    if (tempMa != "" && tempMa.Length == endDataList[i].Length)
                    {
                        // Two name lines in a row: the earlier name is kept as an item with empty
                        // text instead of being lost.
                        if (name != "") { list.Add(new OrangeMiniItem("", list.Count + 1, "", "", "", name)); }
                        // Strips the first and last characters, i.e. the two brackets, leaving the
                        // bare name.
                        name = tempMa.Remove(tempMa.Length - 1, 1).Remove(0, 1);
                    }
                    else { list.Add(new OrangeMiniItem("", list.Count + 1, "", "", endDataList[i], name)); name = ""; }
                }
                // A name on the last line is still emitted, with empty text.
                if (name != "") list.Add(new OrangeMiniItem("", list.Count + 1, "", "", "", name));
            }
            else
            {
                for (int i = 0; i < endDataList.Count; i++)
                {
                    // Without name mode each entry becomes one unnamed item with sequential ids
                    // from 1.
                    list.Add(new OrangeMiniItem("", i + 1, "", "", endDataList[i], ""));
                }
            }
            //剧情赋值
            baseStoryCount = TempVar.MainForm.storyTree.treeView1.Nodes[0].Nodes.Count;
            // If a story map is selected, the first segment reuses its name and one fewer new
            // label is counted.
            MapInfo info = TempVar.MainForm.storyTree.function.getSelectMapInfo();
            bool addFull=false;
            if (info!=null)
            {
                list[0].StroyName = info.Name;
                baseStoryCount--;
                addFull = true;
            }
            // Every item whose index is a multiple of clipStory gets a numbered label. With 3
            // existing nodes and no selection, item 0 gets number 4 and item 300 gets 5. With a
            // selection, base drops to 2, item 0 keeps the map name and item 300 gets 1 + 1 + 2 =
            // 4.
            for (int i = addFull==false?0:1; i < list.Count; i++)
            {
                if (i % clipStory == 0) list[i].StroyName = "剧情" + ((i / clipStory + 1) + baseStoryCount);
            }
            return list;
        }
        /// <summary>
        /// 获取分段后的text
        /// </summary>
        /// <param name="text"></param>
        private void getShowTexts(string text)
        {
            //分析姓名
            if (main.messageInput2_Setp_21.chbName1.Checked)
            {
                // Matches the shortest run of any characters between 【 and 】, including line
                // breaks.
                regexStr = @"\【[\s\S]+?\】";
            }
            endDataList = new List<string>();
            // Splits on '\n' only; the Trim below also removes a trailing '\r', and blank lines
            // are dropped.
            string[] textArr = text.Split(new char[] { '\n' });
            for (int i = 0; i < textArr.Length; i++)
            {
                string str = textArr[i].Trim();
                if (str.Length == 0) continue;
                else if (getTextLength(str) > cols * rows)
                {
                    //方法2： 
                    //先分段再合并
                    endDataList.AddRange(getTextEventBySymbol(str));
                }
                else
                {
                    // Lines that fit within cols * rows are only formatted; longer ones are cut at
                    // punctuation by getTextEventBySymbol.
                    endDataList.Add(main.messageInput2_Step_31.orangeMini1.formatShowText(str));
                }
            }
            //解决回车问题
            if (rows >= 5)
            {
                // Packs several short entries into one so that each entry uses up to rows lines;
                // name lines stay separate.
                List<string> newList = new List<string>();
                string temp = "";

                for (int i = 0; i < endDataList.Count; i++)
                {
                    string m = Regex.Match(endDataList[i], regexStr).ToString();
                    // A name line flushes the pending buffer and is added alone, so a name never
                    // merges into text.
                    if (m != "")
                    {
                        if (temp != "")
                            newList.Add(temp);
                        newList.Add(endDataList[i]);
                        temp = "";
                        continue;
                    }

                    string strNew = temp + endDataList[i];
                    int count = 1;
                    // count starts at 1 and grows with each break. The "\r\n\r\n\r\n" separator
                    // added below counts as 2: the first loop removes four characters, leaving one
                    // "\r\n" for the second loop.
                    while (!(strNew.IndexOf("\r\n\r\n") == -1)) { strNew = strNew.Remove(strNew.IndexOf("\r\n\r\n"), 4); count++; }
                    while (!(strNew.IndexOf("\r\n") == -1)) { strNew = strNew.Remove(strNew.IndexOf("\r\n"), 2); count++; }

                    // With rows 5 and single-line entries A, B, C, D: A gives 1, A+B gives 3,
                    // A+B+C gives 5 (kept), A+B+C+D gives 7 > 5. A–C are flushed together and D
                    // starts the new buffer.
                    if (count > rows)
                    {
                        // Removes the trailing separator from the flushed buffer.
                        if (temp.LastIndexOf("\r\n\r\n\r\n") != -1)
                            newList.Add(temp.Remove(temp.LastIndexOf("\r\n\r\n\r\n"), 6));
                        else newList.Add(temp);
                        temp = endDataList[i] + "\r\n\r\n\r\n";
                    }
                    else
                        temp += endDataList[i] + "\r\n\r\n\r\n";
                }
                // Flushes whatever is still buffered after the loop, again without its trailing
                // separator.
                if (temp != "")
                {
                    if (temp.LastIndexOf("\r\n\r\n\r\n") != -1)
                        newList.Add(temp.Remove(temp.LastIndexOf("\r\n\r\n\r\n"), 6));
                    else newList.Add(temp);
                }
                endDataList = newList;
            }
        }
        /// <summary>
        /// 方法2：
        /// 根据标点符号对每项进行分段再合并
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        private List<string> getTextEventBySymbol(string text)
        {
            // Fills chunks until adding the next punctuation-ended piece would pass cols * rows,
            // then cuts the buffer at the last suitable punctuation so that chunks end on sentence
            // boundaries where possible.
            List<string> list = new List<string>();

            //对文本进行符号分段
            List<string> symbolList = getSymbolText(text);

            string tempStr = "";

            #region 逐个进行合并并处理
            for (int i = 0; i < symbolList.Count; i++)
            {
                // Pieces are trimmed, so spaces after punctuation are lost when pieces are
                // rejoined.
                symbolList[i] = symbolList[i].Trim();
                if (symbolList[i] == "") continue;
                string s = symbolList[i].Substring(symbolList[i].Length - 1);

                if (getTextLength(tempStr) + getTextLength(symbolList[i]) > cols * rows)
                {
                    #region 处理
                    string endChar = "";

                    if (SymbolClass.SymbolOverList.IndexOf(endChar) == -1)
                    {
                        int n = 0;
                        // Scans the buffer backwards for a cut point. It takes a character in
                        // SymbolOverList, or a character in SymbolEndList that directly follows
                        // one in SymbolOverList.
                        for (int j = tempStr.Length - 1; j >= 0; j--)
                        {
                            if (char.IsPunctuation(tempStr, j))
                            {
                                if (SymbolClass.SymbolEndList.IndexOf(tempStr.Substring(j, 1)) != -1 && j > 0 && SymbolClass.SymbolOverList.IndexOf(tempStr.Substring(j - 1, 1)) != -1)
                                {
                                    //添加符号在末尾
                                    n = j;
                                    break;
                                }
                                if (SymbolClass.SymbolOverList.IndexOf(tempStr.Substring(j, 1)) != -1)
                                {
                                    //添加符号在末尾
                                    n = j;
                                    break;
                                }
                            }
                        }
                        // n stays 0 when nothing is found, and a cut at index 0 is treated the
                        // same. In both cases the whole buffer is emitted unsplit.
                        if (n > 0)
                        {
                            list.Add(main.messageInput2_Step_31.orangeMini1.formatShowText(tempStr.Substring(0, n + 1)));
                            // The text after the cut is carried over and joined with the current
                            // piece, so no text is dropped.
                            tempStr = tempStr.Substring(n + 1) + symbolList[i];
                            continue;
                        }
                    }
                    list.Add(main.messageInput2_Step_31.orangeMini1.formatShowText(tempStr));
                    // Without a cut point, the current piece starts the next chunk by itself, even
                    // if that piece alone is over the limit.
                    tempStr = symbolList[i];
                    #endregion
                }
                else
                {
                    tempStr += symbolList[i];
                }
            }
            #endregion

            #region 最后添加一句
            // Emits the final partial chunk.
            if (tempStr.Length > 0)
            {
                list.Add(main.messageInput2_Step_31.orangeMini1.formatShowText(tempStr));
            }
            #endregion

            return list;
        }
        /// <summary>
        /// 根据标点符号分段
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        private List<string> getSymbolText(string text)
        {
            // Cuts after every punctuation character, keeping it with the text before it:
            // "ab,cd.ef" gives "ab,", "cd." and "ef".
            List<string> list = new List<string>();
            int lastIndex = 0;
            for (int i = 0; i < text.Length; i++)
            {
                if (char.IsPunctuation(text, i))
                {
                    list.Add(text.Substring(lastIndex, i - lastIndex + 1));
                    lastIndex = i + 1;
                }
            }
            // Text after the last punctuation mark becomes a final piece; a string ending in
            // punctuation adds nothing more.
            if (lastIndex < text.Length)
            {
                list.Add(text.Substring(lastIndex));
            }
            return list;
        }
        /// <summary>
        /// 获取文本长度
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public int getTextLength(string text)
        {
            // Counts full-width units. A character that takes more than one byte under
            // Encoding.Default counts 1 (k), and single-byte characters count half (l / 2, rounded
            // down). Two Latin letters plus one multi-byte character give 1 + 1 = 2.
            int k = 0; int l = 0;
            while (text.Length > 0)
            {
                string s = text.Substring(0, 1);
                byte[] bs = Encoding.Default.GetBytes(s);
                if (bs != null)
                {
                    if (bs.Length > 1) k++; else l++;
                }
                text = text.Remove(0, 1);
            }
            return k + (l) / 2;
        }
        delegate void Flash(int value);
        /// <summary>
        /// Replaces the grid contents with list and records it in miniList. Fewer than 50 items are
        /// added directly; larger lists are loaded by a background thread while panel2 shows
        /// progress.
        /// </summary>
        public void DataBind(List<OrangeMiniItem> list)
        {
            allName = new List<string>();
            main.messageInput2_Step_31.orangeMini1.Rows.Clear();
            miniList = list;
            // This direct path tags colBG but does not copy the previous background forward as
            // setBar does.
            if (list.Count < 50)
            {
                foreach (OrangeMiniItem item in list)
                {
                    main.messageInput2_Step_31.orangeMini1.Rows.Add(new object[] { item.Id.ToString(), item.StroyName, item.BGM, item.Background, item.Name,item.Text });
                    if (item.Name != "" && allName.IndexOf(item.Name) == -1)
                        allName.Add(item.Name);

                    // The colBG tag marks rows that had their own background (1) versus none (0).
                    main.messageInput2_Step_31.orangeMini1.Rows[main.messageInput2_Step_31.orangeMini1.Rows.Count - 1].Cells["colBG"].Tag = item.Background != "" ? 1 : 0; 
                }
                main.messageInput2_Step_31.getTotolShow();
                BindAllName();
            }
            else
            {
                // Shows the progress panel over the dialog until setBar has added every row.
                main.panel2.Visible = true;
                main.panel2.Dock = DockStyle.Fill;
                // Stops a loader still running from an earlier bind and releases the flag its new
                // thread would wait on.
                if (eThread != null)
                {
                    eThread.Abort();
                    ResourcesLock = false;
                }
                if (eThread != null) eThread.Abort();
                // The batch size is reset because setBar may shrink it on the final batch.
                count = 100;
                eThread = new Thread(new ThreadStart(loadDataThread))
                {
                    IsBackground = true
                };
                eThread.Start();
            }
        }
        #region 创建线程加载数据
        int count = 100;
        /// <summary>
        /// Waits, polling every 10 ms, until ResourcesLock is clear, then holds it and the monitor
        /// on this object while it reports progress. Each 100th index triggers setBar, which adds
        /// the preceding batch on the UI thread.
        /// </summary>
        void loadDataThread()
        {
            while (true)
            {
                Thread.Sleep(10);
                if (!ResourcesLock)
                {
                    break;
                }
            }
            Monitor.Enter(this);
            try
            {
            ResourcesLock = true;
            
            //加载
            for (int i = 0; i < miniList.Count; i++)
            {
                if (i != 0 && i % count == 0)
                    setBar(i);
            }
            // The final call covers the remainder that the batch boundaries missed.
            setBar(miniList.Count);
            }
            finally
            {
                // Released in finally so a later loader is not left waiting.
                ResourcesLock = false;
                Monitor.Exit(this);
            }
            eThread.Abort();
        }
        bool ResourcesLock = false;
        /// <summary>
        /// Runs on the UI thread through Invoke and adds the count rows that end at value, updating
        /// the progress percentage.
        /// </summary>
        private void setBar(int value)
        {
            if (main.messageInput2_Step_31.orangeMini1.InvokeRequired)
            {
                main.messageInput2_Step_31.orangeMini1.Invoke(new Flash(setBar), new object[] { value });
            }
            else
            {
                main.progressBar1.Value = (int)((((double)value) / miniList.Count) * 100);
                main.lblMsg.Text = "生成进度-- " + main.progressBar1.Value + "%";
                // Shrinks the last batch to the remainder. For 250 items the calls are 100, 200
                // and 250, and 250 % 100 = 50, so rows 200–249 are added. For 300 items the final
                // call adds 200–299 with count kept at 100.
                if (value == miniList.Count && value % count != 0)
                {
                    count = value % count;
                }
                for (int j = value - count; j < value; j++)
                {
                    if (j < 0 || j >= miniList.Count)
                        continue;
                    OrangeMiniItem item = miniList[j];
                    main.messageInput2_Step_31.orangeMini1.Rows.Add(new object[] { item.Id.ToString()          , item.StroyName, item.BGM , item.Background, item.Name    , item.Text });                                                                                                                         
                    if (item.Name != "" && allName.IndexOf(item.Name) == -1)
                        allName.Add(item.Name);
                    main.messageInput2_Step_31.orangeMini1.Rows[main.messageInput2_Step_31.orangeMini1.Rows.Count - 1].Cells["colBG"].Tag = (item.Background != "") ? 1 : 0;
                    // A row without its own background shows the previous row's background value.
                    if ((item.Background == "") && (j > 0))
                    {
                        main.messageInput2_Step_31.orangeMini1.Rows[main.messageInput2_Step_31.orangeMini1.Rows.Count - 1].Cells["colBG"].Value = main.messageInput2_Step_31.orangeMini1.Rows[main.messageInput2_Step_31.orangeMini1.Rows.Count - 2].Cells["colBG"].Value.ToString();
                    }
                }

                // Once every item is in the grid, the progress panel is hidden and totals and the
                // name list are refreshed.
                if (main.messageInput2_Step_31.orangeMini1.Rows.Count == miniList.Count)
                {
                    main.panel2.Visible = false;
                    main.messageInput2_Step_31.getTotolShow();
                    BindAllName();
                }
            }
        }
        #endregion
        /// <summary>
        /// Gives each collected name its index in allName and replaces the grid's name choices with
        /// this list.
        /// </summary>
        public void BindAllName()
        {
            List<itemEx> nameList = new List<itemEx>();
            for (int i = 0; i < allName.Count; i++)
            {
                nameList.Add(new itemEx(allName[i], i));
            }
            main.messageInput2_Step_31.orangeMini1.nameList.Clear();
            main.messageInput2_Step_31.orangeMini1.nameList.AddRange(nameList);
            main.messageInput2_Step_31.orangeMini1.BindName();
        }
        /// <summary>
        /// Story segments as itemEx pairs of segment name and List&lt;EventCommand&gt;.
        /// MakerEndData fills it and makeEventShow consumes it.
        /// </summary>
        List<itemEx> eventHash = new List<itemEx>();
        /// <summary>
        /// Turns grid rows into event command segments, split wherever a row carries a story name.
        /// </summary>
        private void MakerEndData()
        {
            TempVar.isNeedMakeBitmapFont = true;
            // Cleared so that a retry after the size warning starts afresh.
            eventHash.Clear();
            //step 3
            List<EventCommand> tempEventList = new List<EventCommand>();
            // Reads the grid back, so edits made in the grid are used rather than miniList.
            List<OrangeMiniItem> mmList = main.messageInput2_Step_31.orangeMini1.getDataResource();
            string tempDataName = "";
            for (int i = 0; i < mmList.Count; i++)
            {
                if (mmList[i].StroyName != "")
                {
                    // The previous segment is deep-copied because tempEventList is cleared and
                    // reused for the next segment. Rows before the first named row form a segment
                    // with an empty name.
                    if (tempEventList.Count != 0)
                    {
                        eventHash.Add(new itemEx(tempDataName, ProjectClass.DeepCopy(tempEventList)));
                    }
                    tempEventList.Clear();
                    tempDataName = mmList[i].StroyName;
                }
                #region 添加背景
                if (mmList[i].BGM.Trim() != "")
                {
                    string bgm = ("BGM\\" + mmList[i].BGM.Trim());
                    tempEventList.Add(new EventCommand(EventCommand.EventID.HECHENG, 0, new string[] { bgm, "70", "", "2" }));
                }
                if (mmList[i].Background.Trim() != "")
                {
                    string bg = ("Background\\" + mmList[i].Background.Trim());
                    tempEventList.Add(new EventCommand(EventCommand.EventID.RESOURCES, 0, new string[] { "2", bg, "0", "0", "0", "100", "100", "0", "0", "", EventClass.getResourceFrom(bg) }));
                    tempEventList.Add(new EventCommand(EventCommand.EventID.TUPIANBAIFANG, 0, new string[] { "2", bg, "0", "0", "0", "100", "100", "255", "0", "60", "" }));
                    // A background adds three commands: a RESOURCES load, a TUPIANBAIFANG step,
                    // and a DENGDAI with argument 30.
                    tempEventList.Add(new EventCommand(EventCommand.EventID.DENGDAI, 0, new string[] { "30"}));
                }
                #endregion
                string name = mmList[i].Name;
                // Both "\r\n\r\n" and "\r\n" become a literal backslash-n, so the double break
                // collapses to one.
                string text = mmList[i].Text.Replace("\r\n\r\n", @"\n").Replace("\r\n", @"\n");
                // The face side argument is "0" when faceIsLeft is set, otherwise "1".
                tempEventList.Add(new EventCommand(EventCommand.EventID.TEXTSHOW, 0, new string[] { name, TempVar.Pdata.System.FontColor_MSG, text, "", TempVar.Pdata.UserRm.faceIsLeft ? "0" : "1", "2", "0", "1", "2" }));
            }
            //最后添加一段
            eventHash.Add(new itemEx(tempDataName, ProjectClass.DeepCopy(tempEventList)));
            // The final segment is always added, even if empty; AddEndEvent skips empty segments.
            tempEventList.Clear();


            // Only a single segment of more than 500 commands is refused; inputFinish stays true,
            // so the user can add story labels in the grid and press the button again.
            if (eventHash.Count == 1 && ((List<EventCommand>)eventHash[0].Tag).Count > 500)
            {
                MessageBoxEx boxex = new MessageBoxEx("提示", "剧情段内容过多", "建议增加剧情后再生成。", 3, 0, false, "", "取消", "确定");
                boxex.ShowDialog();
                boxex.Owner = main;
                return;
            }

            int newId = TempVar.MainForm.storyTree.function.getNewId();
            MapInfo selInfo = TempVar.MainForm.storyTree.function.getSelectMapInfo();
            // firstNew is 0 when the first segment will be merged into the selected map instead of
            // creating a new one. This shifts the ids that the link commands point to.
            int firstNew = (selInfo != null && (eventHash[0].Name == "" || eventHash[0].Name == selInfo.Name)) ? 0 : 1;
            // Every segment but the last ends with a QIEHUANQUJIAN command carrying newId + i +
            // firstNew and the next segment's name. With newId 10, a selected map and segments "",
            // "S1", "S2", segment 0 gets 10/S1 and segment 1 gets 11/S2.
            for (int i = 0; i < eventHash.Count - 1; i++)
            {
                ((List<EventCommand>)eventHash[i].Tag).Add(new EventCommand(EventCommand.EventID.QIEHUANQUJIAN, 0, new string[] { (newId + i + firstNew) + "", "0", eventHash[i + 1].Name }));
            }
            //开线程
            main.panel2.Visible = true;
            main.progressBar1.Value = 0;
            main.lblMsg.Text = "完成进度-- 0 %";
            // Segments are handed over from a background thread, and setBar1 marshals each one
            // back to the UI thread.
            Thread thread = new Thread(new ThreadStart(makeEventShow));
            thread.IsBackground = true;
            thread.Start();
        }
        /// <summary>
        /// 组装事件线程
        /// </summary>
        private void makeEventShow()
        {
            // Starting at 1 makes the last segment report exactly 100, which triggers completion
            // in setBar1.
            int i = 1;
            foreach (itemEx item in eventHash)
            {
                setBar1((int)((((double)i) / eventHash.Count) * 100), item);
                i++;
            }
        }

        /// <summary>
        /// 将剧情段的事件添加到对应剧情
        /// </summary>
        private void AddEndEvent(itemEx item)
        {
            // Merges one segment into the project, then empties its list.
            string name = item.Name;
            List<EventCommand> list = (List<EventCommand>)item.Tag;
            if (list == null || list.Count == 0) return;
            MapInfo info = TempVar.MainForm.storyTree.function.getSelectMapInfo();
            // An unnamed segment, or one named like the selected map, is appended to that map.
            if (info != null && (name == "" || name == info.Name))
            {
                info.List.AddRange(list);
                // Hard mode refreshes the event list; otherwise the map's list is rebuilt by
                // MakerModeEasy and shown again.
                if (TempVar.Pdata.HardMode)
                {
                    TempVar.MainForm.eventPanel.eventListHard.function.updateAll();
                }
                else
                {
                    info.List = TempVar.MainForm.eventPanel.MakerModeEasy(info);
                    TempVar.MainForm.eventPanel.eventListEasy2.function.setTag(info, true);
                }
            }
            else
            {
                // Creates a new story map under the node found at the root and registers it in the
                // project's story list. Its id comes from getNewId and its index from the node's
                // current child count.
                TreeNode node = TempVar.MainForm.storyTree.function.FindNode(TempVar.MainForm.storyTree.treeView1.Nodes[0], 0);
                MapInfo temp = new MapInfo(name, TempVar.MainForm.storyTree.function.getNewId(), 0, node.Nodes.Count, new List<EventCommand>());
                temp.IsHard = TempVar.Pdata.HardMode;
                TempVar.Pdata.Story_tree.List.Add(temp);
                TempVar.MainForm.storyTree.function.ShowAddNode(node, temp);
                // The events go into whatever map is selected after ShowAddNode.
                MapInfo newinfo = TempVar.MainForm.storyTree.function.getSelectMapInfo();
                newinfo.List.AddRange(list);
                if (TempVar.Pdata.HardMode)
                {
                    TempVar.MainForm.eventPanel.eventListHard.function.updateAll();
                }
                else
                {
                    newinfo.List = TempVar.MainForm.eventPanel.MakerModeEasy(newinfo);
                    TempVar.MainForm.eventPanel.eventListEasy2.function.setTag(newinfo, true);
                }
            }
            // Clearing the source list does not affect the map, whose list received the commands
            // through AddRange.
            list.Clear();
        }
        delegate void Flash1(int value, itemEx item);
        /// <summary>
        /// Invoked once per segment. When value reaches 100, the project is marked unsaved, main.ok
        /// is set, the map state is reinitialised for the selected map and the dialog closes.
        /// </summary>
        private void setBar1(int value, itemEx item)
        {
             try{
            if (main.progressBar1.InvokeRequired)
            {
                main.progressBar1.Invoke(new Flash1(setBar1), new object[] { value, item});
            }
            else
            {
                AddEndEvent(item);

                main.progressBar1.Value = value;
                main.lblMsg.Text = "完成进度-- " + value + "%";
                if (value >= 100)
                {
                    ProjectClass.setUnSaveText();
                    main.ok = true;
                    MakeClass.ClearRecord();
                    MakeClass.InitInitialMap(TempVar.Pdata.Story_tree.List, EventClass.GetMapID(), TempVar.Pdata.Story_tree.Select_map_index);
                    main.Close();
                }
            }
             }catch
             {
             }
        }
        /// <summary>
        /// 保存文本
        /// </summary>
        public void saveText()
        {
            // Writes the current grid items together with rows and cols, so that a reload splits
            // and sizes them the same way.
            SaveFileDialog fd = new SaveFileDialog();
            fd.Title = "保存";
            fd.FileName = "橙光剧本";
            fd.Filter = "(*.orgtext)|*.orgtext";
            if (fd.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    System.IO.FileStream fs = new System.IO.FileStream(fd.FileName, System.IO.FileMode.Create);
                    System.Runtime.Serialization.Formatters.Binary.BinaryFormatter binFormat = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                    OrangeMiniClass orangeMini = new OrangeMiniClass(main.messageInput2_Step_31.orangeMini1.getDataResource(), rows, cols);
                    binFormat.Serialize(fs, orangeMini);
                    fs.Flush();
                    fs.Dispose();
                    MessageBox.Show("保存成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                catch
                {
                    MessageBox.Show("保存失败！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }
        /// <summary>
        /// 打开文本
        /// </summary>
        public void openText()
        {
            OpenFileDialog op = new OpenFileDialog();
            op.Filter = "(*.orgtext)|*.orgtext";
            // Restores a saved grid and skips text entry: inputFinish is set, so the next button
            // press builds events straight away.
            if (op.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    System.IO.FileStream fs = new System.IO.FileStream(op.FileName, System.IO.FileMode.Open);

                    System.Runtime.Serialization.Formatters.Binary.BinaryFormatter binFormat = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                    // The binder limits which types the stream may name during deserialisation.
                    binFormat.Binder = new OrangeMiniBinder();
                    OrangeMiniClass orangeMini = binFormat.Deserialize(fs) as OrangeMiniClass;
                    if (orangeMini != null)
                    {
                        // cols and rows are set before DataBind and showTextPanel so that the
                        // column width matches the loaded text.
                        cols = orangeMini.Cols;
                        rows = orangeMini.Rows;
                        DataBind(orangeMini.DataList);
                        if (inputFinish==false)
                        {
                            inputFinish = true;
                            main.btnNextStep.Text = "完成";
                        }
                        showTextPanel();
                    }
                    fs.Flush();
                    fs.Dispose();
                }
                catch
                {
                    MessageBox.Show("打开失败！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }
        /// <summary>
        /// 只允许剧本文件中的数据类型
        /// </summary>
        private sealed class OrangeMiniBinder : SerializationBinder
        {
            /// <summary>
            /// Resolves the type from its name and assembly and throws SerializationException for
            /// anything that is not allowed. openText catches that and reports failure.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type type = Type.GetType(typeName + ", " + assemblyName);
                if (type == null || !IsAllowed(type))
                    throw new SerializationException("不支持的数据类型：" + typeName);
                return type;
            }
            /// <summary>
            /// Permits array elements and List&lt;T&gt; arguments only when they are allowed
            /// themselves, plus any type from the assembly that declares OrangeMiniClass,
            /// primitives, string, decimal and DateTime.
            /// </summary>
            private static bool IsAllowed(Type type)
            {
                if (type.IsArray) return IsAllowed(type.GetElementType());
                if (type.Assembly == typeof(OrangeMiniClass).Assembly) return true;
                if (type.IsPrimitive || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime)) return true;
                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                {
                    foreach (Type arg in type.GetGenericArguments())
                    {
                        if (!IsAllowed(arg)) return false;
                    }
                    return true;
                }
                return false;
            }
        }
    }
}
