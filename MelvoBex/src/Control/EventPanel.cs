/*
 * Switches the event editor between a simple list and an advanced list, and on the way to the
 * simple list rewrites the map's commands into groups. ChangeMode picks the direction from
 * MapInfo.IsHard. The advanced direction leaves the list unchanged, while ChangeToEasy runs
 * MakerModeEasy to rebuild it. MakerModeEasy walks the commands in order, asks MakerToCode for a
 * position for each command, and inserts task_Process marker commands wherever a group starts.
 * Both methods share the fields maxArray, minArray, the first-flags and tempID to count picture
 * commands, so MakerToCode depends on MakerModeEasy resetting them.
 */
using MelvoBex.Control_F;
using MelvoBex.Lunch;
using MelvoBex.Root;
using DataStructure;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace MelvoBex.Control
{
    public class EventPanel : UserControl
    {
        /// <summary>
        /// Each method here that shows one list hides the other and docks the shown one to fill the
        /// panel.
        /// </summary>
        public EventListHard eventListHard;
        public EventListEasy2 eventListEasy2;

        private IContainer components = null;

        public EventPanel()
            : base()
        {
            InitializeComponent();
        }

        //初始化
        public void init(MapInfo mainMap)
        {
            // A null map changes nothing. Otherwise only visibility and docking follow IsHard; the
            // command list is not converted and no items are cleared, unlike ChangeMode.
            if (mainMap == null)
                return;
            if (mainMap.IsHard)
            {
                this.eventListEasy2.Visible = false;
                this.eventListHard.Visible = true;
                this.eventListHard.Dock = DockStyle.Fill;
            }
            else
            {
                this.eventListHard.Visible = false;
                this.eventListEasy2.Visible = true;
                this.eventListEasy2.Dock = DockStyle.Fill;
            }
        }

        public void ChangeMode(MapInfo mainMap)
        {
            try
            {
                // Going to the advanced list only hides and clears the simple list and passes
                // mainMap.List unchanged to setTag, so markers added by an earlier simple
                // conversion stay in it.
                if (mainMap.IsHard)//切换高级
                {
                    this.eventListEasy2.Visible = false;
                    this.eventListEasy2.Items.Clear();
                    this.eventListHard.Dock = DockStyle.Fill;
                    this.eventListHard.Visible = true;
                    //菜单展示
                    if (mainMap != null)
                        this.eventListHard.function.setTag(mainMap.List, true);
                    UserClass.AddAchievementValue(UserClass.a成就变量.zh转换_初转高);
                }
                else
                {
                    ChangeToEasy(mainMap);
                    UserClass.AddAchievementValue(UserClass.a成就变量.zh转换_高转初);
                }
            }
            catch { }
            finally
            {
                // Any exception in the switch is swallowed and this block still runs, so either
                // way the scene's key-move state is reset, the scene menu and the settings panel
                // are rebuilt, and the scene is redrawn.
                TempVar.MainForm.gameScene1.function.KEY_MOVE = false;
                TempVar.MainForm.gameScene1.function.keyMoveIndex = -1;
                TempVar.MainForm.gameScene1.function.SceneMenuInit();
                TempVar.MainForm.eventSetPanel.Init();
                TempVar.MainForm.gameScene1.function.IsUpdate = true;
                TempVar.MainForm.gameScene1.Refresh();
            }
        }

        public void ChangeToEasy(MapInfo mainMap)
        {
            // The conversion runs before the lists are swapped. MakerModeEasy reads the old
            // mainMap.List and the simple list's setHash result, and its output replaces
            // mainMap.List.
            mainMap.List = this.MakerModeEasy(mainMap);
            this.eventListEasy2.Dock = DockStyle.Fill;
            this.eventListEasy2.Visible = true;
            this.eventListHard.Visible = false;
            this.eventListHard.Items.Clear();
            if (mainMap != null)
                this.eventListEasy2.function.setTag(mainMap, true);
        }

        /// <summary>
        /// Upper limits per picture category, indexed 0 move, 1 show, 2 wait and 3 fade.
        /// MakerToCode returns 0 once the matching minArray counter goes past its limit.
        /// </summary>
        int[] maxArray = new int[4] { 4,2,5,2 };
        /// <summary>
        /// Counters for the current group, reset to zeros whenever MakerModeEasy starts a group or
        /// emits a marker. Slots 0, 1 and 3 count runs of consecutive move, show and fade commands;
        /// slot 2 counts waits.
        /// </summary>
        int[] minArray = new int[4];
        /// <summary>
        /// Record whether the current group has already seen a show, move or fade command. The
        /// first command of each kind clears tempID, so the picture-id comparison starts fresh.
        /// </summary>
        bool firstXS = false;
        bool firstYd = false;
        bool firstX = false;
        /// <summary>
        /// Picture id of the last accepted picture command, or -1 when there is none. NumBack uses
        /// it to reject the same id twice in a row.
        /// </summary>
        int tempID = -1;

        /// <summary>
        /// Builds a new list instead of editing mainMap.List. tx carries the previous command's raw
        /// position, and up carries the decision made for it (13 while inside a picture group).
        /// Example with A at position 3 and B at 5, in the order A, B, A: A gets tx 3 and, because
        /// the list is empty, a leading ORG-E-T marker unless isDiff(A). B has 5 &gt; 3 and joins
        /// the group. The second A has 3 &lt;= 5, so unless isDiffItemE(A) is true, tx becomes 0
        /// and a new ORG-E-T marker goes in before it.
        /// </summary>
        public List<EventCommand> MakerModeEasy(MapInfo mainMap)
        {
            // Positions in this list are the ordering values MakerToCode returns. backHash inserts
            // each Hashtable value at the front, so the order is the reverse of the table's
            // enumeration.
            List<EventCommand.EventID> eventList = backHash(eventListEasy2.function.setHash());
            List<EventCommand> list = new List<EventCommand>();
            int tx = 0;
            int up = 0;
            int indent = 0;
            int toppic = 0;
            bool isChapter = false;
            tempID = -1;

            for (int i = 0; i < mainMap.List.Count; i++)
            {
                EventCommand ec = mainMap.List[i];
                //剔除原始窗口
                if (ec.Code == EventCommand.EventID.task_Process)
                {
                    // Markers containing ORG- are the ones this method inserts. Dropping them here
                    // and rebuilding them means repeated conversions do not pile them up.
                    if (ec.Parameter[0].IndexOf("ORG-") != -1)
                    {
                        continue;
                    }

                }
                indent = mainMap.List[i].Indent;
                // The first command has no predecessor, so a placeholder bn不能选 command stands in
                // as the previous command that MakerToCode checks for picture runs.
                int listCount = MakerToCode(ec, eventList, ref toppic, i == 0 ? new EventCommand(EventCommand.EventID.bn不能选, 0, new string[] { "" }, 0, 0) : mainMap.List[i - 1]);
                // A picture-group member (13) that follows a command at position 13 or above
                // starts a new group, unless the previous command was already in a picture group.
                if (listCount == 13 && listCount <= tx && listCount != -1 && up != 13)
                {
                    tx = 0;
                }
                else if ((listCount <= tx && listCount != -1 || listCount != -1 && up == -1) && up != 13)
                {
                    // A position that does not rise above the previous one, or any mapped position
                    // after a -1 decision, starts a new group unless isDiffItemE keeps the command
                    // in the current one.
                    if (this.eventListEasy2.function.isDiffItemE(ec.Code))
                        tx = listCount;
                    else
                        tx = 0;
                }
                else
                {
                    // Rising positions stay in the group. A mapped first command also gets the
                    // leading ORG-E-T marker, since no earlier group exists.
                    tx = listCount;
                    if (tx != -1 && list.Count <= 0)
                    {
                        if (!eventListEasy2.function.isDiff(ec.Code))
                        {
                            list.Add(new EventCommand(EventCommand.EventID.task_Process, indent, new string[] { "ORG-E-T | " }, ec.IsFold, ec.FoldIndent));
                        }
                        minArray = new int[4];
                    }
                }

                //检测章节起始
                if (ec.Code == EventCommand.EventID.xh循环)
                    isChapter = true;
                // The loop command and everything up to, but not including, ys以上反复 get tx -1. The
                // end command itself keeps its computed value.
                if (ec.Code == EventCommand.EventID.ys以上反复)
                    isChapter = false;
                if (isChapter)
                    tx = -1;//章节内不转为高级模式组件

                // tx 0 starts a new group: the first-flags and counters are reset, and an ORG-E-T
                // marker is added unless isDiff says the command needs none.
                if (tx == 0 && ec.Code != EventCommand.EventID.task_Process)//间隔层级求值，生成自定义组件名称
                {
                    firstXS = firstYd = firstX = false;
                    if (!eventListEasy2.function.isDiff(ec.Code))
                    {
                        list.Add(new EventCommand(EventCommand.EventID.task_Process, indent, new string[] { "ORG-E-T | " }, ec.IsFold, ec.FoldIndent));
                    }
                    minArray = new int[4];
                }
                // An ORG-N-T marker with no folding is added when entering ungroupable commands
                // (-1 after a non -1) or when meeting a user task_Process.
                if (tx == -1 && up != -1 || ec.Code == EventCommand.EventID.task_Process)
                {
                    list.Add(new EventCommand(EventCommand.EventID.task_Process, indent, new string[] { "ORG-N-T | " }, 0, 0));
                    minArray = new int[4];
                }

                list.Add(ec);
                // After a user task_Process, 9999 ends up in tx, so any mapped command that comes
                // next satisfies listCount <= tx.
                if (ec.Code == EventCommand.EventID.task_Process)
                    listCount = up = 9999;
                // up keeps this command's group decision, or 13 for a picture-group member outside
                // a loop. tx goes back to the raw position for the next comparison.
                up = tx;
                if (listCount == 13 && !isChapter)
                    up = 13;
                tx = listCount;
            }
            return list;
        }

        /// <summary>
        /// Returns the index of the first custom UI entry of the 联动列表 type, or -1 if there is none.
        /// MakerToCode compares it as a string with a call command's first parameter; GetAttIndex
        /// does the same for 安全域UI.
        /// </summary>
        private int GetFavourIndex()
        {
            int o = -1;
            List<CustomUIData> l = TempVar.Pdata.System.CUIList;
            for (int i = 0; i < l.Count; i++)
            {
                if (l[i].Type == CustomUIData.customUIType.联动列表)
                {
                    o = i;
                    break;
                }
            }
            return o;
        }
        private int GetAttIndex()
        {
            int o = -1;
            List<CustomUIData> l = TempVar.Pdata.System.CUIList;
            for (int i = 0; i < l.Count; i++)
            {
                if (l[i].Type == CustomUIData.customUIType.安全域UI)
                {
                    o = i;
                    break;
                }
            }
            return o;
        }

        /// <summary>
        /// Returns an ordering position for ec. -1 means the command cannot join a group, 0 starts
        /// a new group, and 13 marks an accepted picture or wait command; other values come from
        /// l.IndexOf. n is the caller's run counter, and upe is the previous command, used to tell
        /// where a run of the same picture command begins.
        /// </summary>
        public int MakerToCode(EventCommand ec, List<EventCommand.EventID> l, ref int n,EventCommand upe)
        {
            if (ec.Code != EventCommand.EventID.xs显示图片 && ec.Code != EventCommand.EventID.yd移动图片 && ec.Code != EventCommand.EventID.dd等待 )
                if (ec.Code != EventCommand.EventID.dc淡出图片)
                {
                    if (ec.Code == EventCommand.EventID.v_Sound_Control)
                        return 35;//让立绘组件和声音控制组件采用相同的组件排序
                    else if (ec.Code == EventCommand.EventID.hj呼叫游戏界面)
                    {
                        // A call command maps to its own position for the 联动列表 UI, the next
                        // position for 安全域UI, and -1 for any other UI. If the code is missing from
                        // l, these give -1 and 0.
                        if (ec.Parameter[0] == GetFavourIndex().ToString())
                        {
                            return l.IndexOf(ec.Code);
                        }
                        else if (ec.Parameter[0] == GetAttIndex().ToString())
                        {
                            return l.IndexOf(ec.Code) + 1;
                        }
                        else
                        {
                            return -1;
                        }
                    }
                    return l.IndexOf(ec.Code);
                }

            // Example for shows of picture ids 1, 2, 3, 4 in a row with parameters 5 and 6 at 100:
            // the first opens a run (minArray[1] 1, n 1), the next two raise n to 3 and return 13,
            // and the fourth makes n 4 and returns 0. The same id twice in a row also returns 0,
            // and a third run in one group goes past maxArray[1].
            if (ec.Code == EventCommand.EventID.xs显示图片)//检查立绘是否可以容纳
            {
                if (!firstXS)
                {
                    firstXS = true;
                    tempID = -1;
                }
                if (IsCanPic(ec))
                {
                    if (!NumBack(ec))
                        return 0;
                    if (!(upe.Code == EventCommand.EventID.xs显示图片))
                    {
                        minArray[1]++;
                        n = 0;
                    }
                    n++;
                    if (n > 3 || minArray[1] > maxArray[1])
                        return 0;
                    // A successful show clears firstYd, so the next move command resets tempID.
                    firstYd = false;
                    return 13;
                }
                else
                    return -1;
            }
            else if (ec.Code == EventCommand.EventID.yd移动图片)//检查立绘是否可以容纳
            {
                if (!firstYd)
                {
                    firstYd = true;
                    tempID = -1;
                }
                if (IsCanPic(ec))
                {
                    if (!NumBack(ec))
                        return 0;
                    if (!(upe.Code == EventCommand.EventID.yd移动图片))
                    {
                        minArray[0]++;
                        n = 0;
                    }
                    n++;
                    if (n > 3 || minArray[0] > maxArray[0])
                        return 0;
                    return 13;
                }
                else
                    return -1;
            }
            else if (ec.Code == EventCommand.EventID.dc淡出图片)//检查立绘是否可以容纳
            {
                if (!firstX)
                {
                    firstX = true;
                    tempID = -1;
                }
                if (IsCanPic(ec))
                {
                    if (!NumBack(ec))
                        return 0;
                    if (!(upe.Code == EventCommand.EventID.dc淡出图片))
                    {
                        minArray[3]++;
                        n = 0;
                    }
                    n++;
                    // Fade runs may hold up to six commands, against three for show and move runs.
                    if (n > 6 || minArray[3] > maxArray[3])
                        return 0;
                    return 13;
                }
                else
                    return -1;
            }
            else if (ec.Code == EventCommand.EventID.dd等待)
            {
                // A wait before any move run in the group returns the fixed value 2. After a move
                // run, waits count toward maxArray[2].
                if (minArray[0] == 0)
                    return 2;
                minArray[2]++;
                if (minArray[2] > maxArray[2])
                    return 0;
                return 13;
            }
            else
                return 0;
        }

        /// <summary>
        /// Returns false when ec names the same picture id as the last accepted one; otherwise it
        /// records the id. Callers reach it only after IsCanPic, so Parameter[0] is one of the
        /// numeric ids that test allows.
        /// </summary>
        public bool NumBack(EventCommand ec)
        {
            if (tempID == -1)
            {
                tempID = Convert.ToInt32(ec.Parameter[0]);
                return true;
            }
            else if (tempID == Convert.ToInt32(ec.Parameter[0]))
                return false;
            else
            {
                tempID = Convert.ToInt32(ec.Parameter[0]);
                return true;
            }
        }

        /// <summary>
        /// Show and move qualify only for picture ids 1 to 5 or 23 with parameters 5 and 6 both
        /// "100". Fade needs only the id, and every other code fails.
        /// </summary>
        public bool IsCanPic(EventCommand ec)
        {
            if (ec.Code == EventCommand.EventID.xs显示图片 ||
                ec.Code == EventCommand.EventID.yd移动图片)
                return (ec.Parameter[0] == "1" ||
                            ec.Parameter[0] == "2" ||
                            ec.Parameter[0] == "3" ||
                            ec.Parameter[0] == "4" ||
                            ec.Parameter[0] == "5"||
                            ec.Parameter[0]=="23") &&
                    ec.Parameter[5] == "100" && ec.Parameter[6] == "100";
            else if (ec.Code == EventCommand.EventID.dc淡出图片)
                return ec.Parameter[0] == "1" ||
                            ec.Parameter[0] == "2" ||
                            ec.Parameter[0] == "3" ||
                            ec.Parameter[0] == "4" ||
                            ec.Parameter[0] == "5" ||
                            ec.Parameter[0] == "23";
            else
                return false;
        }

        /// <summary>
        /// An empty table gives an empty list, so every IndexOf lookup on it returns -1.
        /// </summary>
        public List<EventCommand.EventID> backHash(Hashtable hash)
        {
            List<EventCommand.EventID> list = new List<EventCommand.EventID>();
            foreach (DictionaryEntry de in hash)
            {
                list.Insert(0, (EventCommand.EventID)de.Value);
            }
            return list;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.eventListEasy2 = new EventListEasy2(this.components);
            this.eventListHard = new EventListHard(this.components);
            this.SuspendLayout();
            // 
            // eventListEasy2
            // 
            this.eventListEasy2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.eventListEasy2.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.eventListEasy2.FormattingEnabled = true;
            this.eventListEasy2.ImeMode = System.Windows.Forms.ImeMode.Close;
            this.eventListEasy2.IntegralHeight = false;
            this.eventListEasy2.ItemHeight = 60;
            this.eventListEasy2.Location = new System.Drawing.Point(11, 304);
            this.eventListEasy2.Margin = new System.Windows.Forms.Padding(0);
            this.eventListEasy2.Name = "eventListEasy2";
            this.eventListEasy2.ScrollAlwaysVisible = true;
            this.eventListEasy2.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.eventListEasy2.Size = new System.Drawing.Size(269, 146);
            this.eventListEasy2.TabIndex = 3;
            this.eventListEasy2.Visible = false;
            // 
            // eventListHard
            // 
            this.eventListHard.BackColor = System.Drawing.SystemColors.Window;
            this.eventListHard.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.eventListHard.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.eventListHard.FormattingEnabled = true;
            this.eventListHard.IntegralHeight = false;
            this.eventListHard.ItemHeight = 17;
            this.eventListHard.Items.AddRange(new object[] {
            "listBox",
            "listBox",
            "listBox",
            "listBox",
            "listBox",
            "listBox",
            "listBox",
            "listBox",
            "listBox",
            "listBox"});
            this.eventListHard.Location = new System.Drawing.Point(0, 0);
            this.eventListHard.Margin = new System.Windows.Forms.Padding(0);
            this.eventListHard.Name = "eventListHard";
            this.eventListHard.ScrollAlwaysVisible = true;
            this.eventListHard.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.eventListHard.Showmini = true;
            this.eventListHard.Size = new System.Drawing.Size(300, 269);
            this.eventListHard.TabIndex = 2;
            this.eventListHard.Visible = false;
            // 
            // EventPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.eventListEasy2);
            this.Controls.Add(this.eventListHard);
            this.DoubleBuffered = true;
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "EventPanel";
            this.Size = new System.Drawing.Size(300, 450);
            this.ResumeLayout(false);

        }
    }
}
