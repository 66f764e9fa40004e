/*
 * Drives a borderless publish dialog with three panels, switched by the tab labels: publish,
 * contribution details and a content-check grid. The constructor builds the rounded outlines,
 * creates the MakePack_New_F helper that does the packing and upload work, and starts a background
 * scan whose results later fill the check grid. The details panel is loaded only when its tab is
 * first opened. initContribute sends signed requests (sorted key=value pairs plus an MD5 sign) to
 * fill the world tiles, activity, book and tag choices, then restores the saved choices from
 * ORG.tag or from the server. btnOk_Click and PubTag save the choices and rebuild the panel, while
 * the static webindex game id and the tagBind and isChangeBook flags control when loading and
 * prompting happen.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MelvoBex.Control;
using MelvoBex.Properties;
using MelvoBex.Root;
using MelvoBex.Root.PelraZoClass;
using System.IO;

using System.Threading;
using System.Security.Cryptography;
using DataStructure;
using System.Text;
using MelvoBex.Dialog_F._11;
using System.Collections;
using System.Drawing.Drawing2D;
using MelvoBex.Dialog_F.Partner;

namespace MelvoBex.Dialog._11
{
    using Control = System.Windows.Forms.Control;

    public partial class MakePack_New : Form
    {
        /// <summary>
        /// Helper created in the constructor with a back-reference to this form; packing,
        /// uploading, tag saving and several paint and event handlers forward to it.
        /// </summary>
        public MakePack_New_F function;
        /// <summary>
        /// Copied from TempVar.baseurl once, when the class is first used. A later change to
        /// TempVar.baseurl reaches CheckAudited and checkButton_Click, which read it directly, but
        /// not the requests built from this field.
        /// </summary>
        public static string baseUrl = TempVar.baseurl;

        /// <summary>
        /// Server id of the published game as text, with "-1" meaning none is known. It is static,
        /// so a value set by one dialog is still there when the next one opens; initContribute
        /// derives it from the download URL.
        /// </summary>
        public static string webindex = "-1";

        /// <summary>
        /// Set once the registry hint in makeMd5 has been shown, so the hint appears at most once
        /// per process.
        /// </summary>
        public static bool isTipFirst = false;
        /// <summary>
        /// The world tile currently shown as selected; World_Click compares against it to skip
        /// redundant repaints.
        /// </summary>
        private WorldText worldClick;
        /// <summary>
        /// Names of the server's changeable tags, or the single failure text when the tag request
        /// reports a bad status.
        /// </summary>
        private List<string> servertags;
        /// <summary>
        /// One check box per server tag, created by getServerTagList; it stays null if that request
        /// never succeeds.
        /// </summary>
        private CheckBox[] checkBox;
        /// <summary>
        /// The three tab labels; each label's Tag holds a bool marking the selected tab.
        /// </summary>
        private List<Label> tabs = new List<Label>();
        /// <summary>
        /// Background thread running checkGameData, marked as a background thread so it does not
        /// keep the process alive.
        /// </summary>
        Thread checkThread;
        /// <summary>
        /// List last passed to initCheck and shown by PackWarrayFileList_Load.
        /// </summary>
        private List<DataItem> filelist;
        /// <summary>
        /// Tag names split from writertags on commas; an empty writertags gives one empty entry,
        /// which the loops that read it skip.
        /// </summary>
        public string[] temptags;
        /// <summary>
        /// True once the details panel has been loaded; TabClick reloads it only while this is
        /// false, and PubTag clears it to force a reload.
        /// </summary>
        private bool tagBind = false;
        /// <summary>
        /// Activities whose server row has sign "1"; choosing one of these enables the sign-code
        /// box and its check button.
        /// </summary>
        public List<string> signEnActivity = new List<string>();
        /// <summary>
        /// Texts of the tags the user has chosen, kept in step with the checked boxes and the four
        /// chip labels.
        /// </summary>
        public List<string> checkBoxCheckedText = new List<string>();

        /// <summary>
        /// Four chip labels under the tag area, one per chosen tag. An empty Text marks a free
        /// slot, and the chips are laid out left to right in array order.
        /// </summary>
        public Label[] labelCheckedText = new Label[4];

        /// <summary>
        /// Hover flag shared by all owner-drawn button labels; btnPaint reads it, and the mouse
        /// handlers set and clear it.
        /// </summary>
        private Boolean btnClick = false;
        /// <summary>
        /// Rounded outlines cut once in the constructor from the designer sizes of the controls
        /// they decorate.
        /// </summary>
        private GraphicsPath roundedRect1 = new GraphicsPath();
        private GraphicsPath roundedRect2 = new GraphicsPath();
        private GraphicsPath roundedRect3 = new GraphicsPath();
        private GraphicsPath roundedRect4 = new GraphicsPath();
        private GraphicsPath roundedRect6 = new GraphicsPath();
        private GraphicsPath[] roundedRect5 = new GraphicsPath[4];

        /// <summary>
        /// True when the game's saved book was found in the book list; passed to addBook when
        /// saving.
        /// </summary>
        private Boolean hadBook = false;
        /// <summary>
        /// Makes initContribute fetch the world, activity and tag lists only on its first run.
        /// </summary>
        private Boolean firstInit = true;
        /// <summary>
        /// True while the pointer is over a chip label. It is shared by all four chips, so any chip
        /// repainted meanwhile uses the hover look.
        /// </summary>
        private Boolean tagChoosedMoveIn = false;
        /// <summary>
        /// Raised only during labelCheckedText_Paint so that getRetPath returns the pill shape
        /// instead of the rounded rectangle.
        /// </summary>
        private Boolean choosedTagRefresh = false;
        /// <summary>
        /// When true, chips are drawn in the grey locked look and without the delete icon.
        /// </summary>
        public Boolean choosedTagOver = false;
        /// <summary>
        /// Set by PublishTag when the server has no tags for the game; it triggers the prompt to
        /// fill in the details.
        /// </summary>
        public Boolean isBindTag = false;
        /// <summary>
        /// State of the sign-code mark: -1 draws nothing, 0 draws the invalid image and 1 draws the
        /// valid one.
        /// </summary>
        private int bmRight = -1;
        /// <summary>
        /// Hover flag for the check button's own painting.
        /// </summary>
        private Boolean checkMovein = false;
        /// <summary>
        /// When true, the check button is drawn greyed out; it is kept in step with
        /// checkLabel.Enabled wherever that changes.
        /// </summary>
        public Boolean checkUnEnabel = false;
        public bool saveAddShow = false;
        public bool noCheck = false;
        #region 图片
        private Image i1 = Properties.Resources.pack_Close1_1;
        private Image i2 = Properties.Resources.pack_Close1_2;
        /// <summary>
        /// Delete icon drawn at the top-right corner of a hovered chip; its 17-pixel area matches
        /// the hit test in labelCheckedText_MouseClick.
        /// </summary>
        private Image i3 = Properties.Resources.SHANCHU;
        /// <summary>
        /// Valid and invalid marks for the sign-code check, chosen by bmRight.
        /// </summary>
        private Image i4 = Properties.Resources.dd;
        private Image i5 = Properties.Resources.cc;
        #endregion

        #region 字符计数
        /// <summary>
        /// Scratch counters shared by the width calculations. Each user must reset them to zero
        /// after reading, since they are fields and not locals.
        /// </summary>
        private int countEnglish = 0;
        private int countNumber = 0;
        private int countChinese = 0;
        /// <summary>
        /// Number of server tags, used to size the checkBox array.
        /// </summary>
        private int tagCount = 0;
        #endregion

        #region 新皮肤
        /// <summary>
        /// Server rows of world categories, in the same order as the worldText tiles they fill;
        /// cboBooks_SelectedIndexChanged matches a book's main_tid against their tid.
        /// </summary>
        private List<Hashtable> worldHash = new List<Hashtable>();
        /// <summary>
        /// Server rows of changeable tags, used to turn a book's sub_tids into tag names.
        /// </summary>
        private List<Hashtable> tagHash = new List<Hashtable>();
        /// <summary>
        /// Books of the selected partner. Entry n matches cboBooks index n+1, because index 0 there
        /// is the "none" item.
        /// </summary>
        private List<Hashtable> bookHash = new List<Hashtable>();
        /// <summary>
        /// The six world tiles in lookup order: worldText1 first, so index 0 is the tile at the top
        /// middle and index 2 the one at the top left.
        /// </summary>
        private WorldText[] worldText = new WorldText[0];

        /// <summary>
        /// Gate for cboBooks_SelectedIndexChanged. It is false until initContribute finishes and
        /// again after btnOk_Click, so selection changes made by code in between raise no prompts.
        /// </summary>
        Boolean isChangeBook = false;
        #endregion

        /// <summary>
        /// Results of the background project scan; entries with isRed are errors and the rest are
        /// warnings.
        /// </summary>
        public List<DataItem> checklist = new List<DataItem>();
        /// <summary>
        /// Set by checkGameData when any scan entry is an error.
        /// </summary>
        public bool isHaveRed = false;
        public List<TagTextbox> tags = new List<TagTextbox>();

        public bool Filled = false;//是否已经初始化
        /// <summary>
        /// Set when the server marks the game finished, which locks most of the details panel.
        /// </summary>
        public bool isEnd = false;

        public string writertags = "";//当前绑定到的标签
        public string activity = "";//当前绑定活动
        public string world = "";//当前绑定世界

        /// <summary>
        /// Book ids parallel to cboBooks.Items, with "-1" for the "none" item at index 0.
        /// </summary>
        private List<string> bookIDs = new List<string>();

        /// <summary>
        /// Partner ids parallel to cboBookFrom.Items, with "-1" for the "none" item at index 0.
        /// </summary>
        private List<string> partnerid = new List<string>();

        public bool is_close = true;

        /// <summary>
        /// //鼠标的窗口移动数据
        /// </summary>
        #region
        /// <summary>
        /// 移动无窗口标题栏的窗体;
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern bool ReleaseCapture();
        /// <summary>
        /// SendMessage is used by FormDrag_MouseDown, together with ReleaseCapture, to start a
        /// window drag on this title-bar-less form.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern bool SendMessage(IntPtr hwnd, Int32 wMsg, Int32 wParam, Int32 lParam);
        #endregion

        #region 类成员
        /// <summary>
        /// Key and value pair of one request parameter, sorted before the signature text is built.
        /// </summary>
        public class SortObject
        {
            public String Key = "";
            public String Value = "";
            public SortObject(String key, String value)
            {
                Key = key;
                Value = value;
            }
        }

        /// <summary>
        /// Orders parameters by Key so that the signature text has a fixed key order, e.g. action
        /// before gindex before uid.
        /// </summary>
        public class SortComparer : IComparer<SortObject>
        {
            public int Compare(SortObject x, SortObject y)
            {
                // A null sorts before any parameter.
                if (x == null && y == null) return 0;

                if (x == null) return -1;

                if (y == null) return 1;

                // Equals here is reference equality, since SortObject does not override it.
                if (x.Equals(y)) return 0;

                // string.Compare uses the current culture. Keys in this file are plain ASCII
                // words.
                int compareRslt = string.Compare(x.Key, y.Key);

                if (compareRslt < 0) return -1;
                else if (compareRslt > 0) return 1;

                // Two parameters with the same key sort by value in descending order, and equal
                // values return -1 rather than 0. The requests here never repeat a key.
                compareRslt = string.Compare(x.Value, y.Value);
                if (compareRslt < 0) return 1;
                else return -1;

            }
        }

        /// <summary>
        /// Builds the controls, cuts the outline paths, creates the helper and starts the
        /// background scan; the details panel is loaded only later, from TabClick.
        /// </summary>
        public MakePack_New()
        {
            InitializeComponent();
            // Keeps the header row at the 35 pixels set in the designer.
            this.dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            //初始化圆角矩形

            this.roundedRect1 = getRetPath(new Rectangle(0, 0, this.lblPublish.Width - 3, this.lblPublish.Height - 3), 5);

            // getRetPath reads choosedTagRefresh, which is false here, so every path built in the
            // constructor is the four-corner rounded rectangle. The publish-button path is 85x28
            // with radius 5, taken from the 88x31 label.
            this.roundedRect2 = getRetPath(new Rectangle(0, 0, this.lblMessage.Width + 2, this.lblMessage.Height + 2), 1);

            // Outline for the tag area's border panel: 535x177 from the 533x175 panelTag, radius
            // 1.
            this.roundedRect3 = getRetPath(new Rectangle(0, 0, this.panelTag.Width + 2, this.panelTag.Height + 2), 1);

            // Outline sized from a world tile: 138x98 from 139x99.
            this.roundedRect4 = getRetPath(new Rectangle(0, 0, this.worldText4.Width - 1, this.worldText4.Height - 1), 1);

            // Check-button outline: 50x25 from the 53x28 label, radius 5, filled by
            // checkLabel_Paint.
            this.roundedRect6 = getRetPath(new Rectangle(0, 0, this.checkLabel.Width - 3, this.checkLabel.Height - 3), 5);

            // The order here decides which tile getTagList fills first, and which tile
            // initContribute selects by default (index 2, worldText3).
            this.worldText = new WorldText[] { this.worldText1, this.worldText2, this.worldText3,
                    this.worldText4,this.worldText5,this.worldText6};

            // Ensures the user settings object exists and that its cloud-disk option is on before
            // the helper is created.
            if (TempVar.UserTR == null) TempVar.UserTR = new UseToolRember();
            if (!TempVar.UserTR.IsOpenCloudDisk) {
                TempVar.UserTR.IsOpenCloudDisk = true;
            }
            // Created after InitializeComponent, so grid events that fire before this line find
            // function null; dataGridView1_MouseEnter checks for that.
            this.function = new MakePack_New_F(this);

            // The publish tab starts selected; TabClick relies on exactly one tab holding true.
            this.label_tab0.Tag = true;
            this.label_tab1.Tag = false;
            this.label_tab2.Tag = false;

            this.tabs.Add(this.label_tab0);
            this.tabs.Add(this.label_tab1);
            this.tabs.Add(this.label_tab2);

            // Started last, after function exists, because checkGameData calls into it. The
            // constructor returns before the scan finishes.
            this.checkThread = new Thread(checkGameData);
            this.checkThread.IsBackground = true;
            this.checkThread.Start();
        }

        /// <summary>
        /// Runs on the background thread. It replaces checklist with the helper's scan result,
        /// records whether any error exists and asks the helper to show the result.
        /// </summary>
        public void checkGameData()
        {
            this.checklist.Clear();
            //检查文件名，是否合法
            this.checklist = this.function.ProjectFileSize(0);
            // Stops at the first error; isHaveRed is only ever set here, never cleared.
            foreach (DataItem item in this.checklist)
            {
                if (item.isRed)
                {
                    this.isHaveRed = true;
                    break;
                }
            }

            // Called from the background thread; any cross-thread UI work is left to the helper.
            this.function.showCheckResult();
        }

        /// <summary>
        /// Restyles the clicked tab, then picks the panel by the label's Text, so changing a tab
        /// caption changes which branch runs.
        /// </summary>
        public void TabClick(object sender, EventArgs e)
        {
            Label selectLabel = (Label)sender;
            // Resets the previously selected tab to the dark, grey-text look and makes it
            // clickable again.
            foreach (var item in this.tabs)
            {
                if ((bool)item.Tag)
                {
                    item.Tag = false;
                    item.BackColor = Color.FromArgb(63,67,70);
                    item.ForeColor = Color.FromArgb(193,194,195);
                    item.Font = new Font("黑体", 14, FontStyle.Bold);
                    item.Cursor = Cursors.Hand;
                }
            }
            // The selected tab gets the orange look and an arrow cursor, as the designer gives the
            // first tab.
            selectLabel.Tag = true;
            selectLabel.BackColor = Color.FromArgb(255, 172, 40);
            selectLabel.ForeColor = Color.White;
            selectLabel.Font = new Font("黑体", 14, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            selectLabel.Cursor = Cursors.Arrow;


            // The publish tab and any unknown caption fall through to the default branch.
            switch (selectLabel.Text)
            {
                case "投稿详情":
                    // 投稿详情点击执行函数

                    if (!this.tagBind)
                    {
                        // Loads the details only once per bind; later visits just show the panel.
                        // It reads the download URL kept by the helper.
                        this.initContribute(MakePack_New_F.downLoadUrl);
                    }

                    this.panel_Pack.Visible = false;
                    this.panel_Contribute.Visible = true;
                    this.panel_Check.Visible = false;
                    break;
                // The grid is rebuilt from whatever checklist holds at this moment, which may
                // still be empty while the scan is running.
                case "内容检查":
                    //内容检查点击执行函数
                    initCheck(this.checklist);
                    this.panel_Pack.Visible = false;
                    this.panel_Contribute.Visible = false;
                    this.panel_Check.Visible = true;
                    break;
                // Lets the helper refresh the publish panel each time its tab is opened.
                default:
                    this.function.init();
                    this.panel_Pack.Visible = true;
                    this.panel_Contribute.Visible = false;
                    this.panel_Check.Visible = false;
                    break;
            }
        }

        /// <summary>
        /// Loads and fills the details panel: derives webindex, loads partners and the bound book,
        /// on the first run loads worlds, activities and tags, restores the saved choices, then
        /// wires the world tiles. It ends by setting tagBind and isChangeBook.
        /// </summary>
        public void initContribute(string url)
        {
            if (url.Length > 0)
            {
                // Strips known URL prefixes to leave the game id. For example, base66Url +
                // "game/123" becomes "123". An empty url leaves webindex as it was.
                webindex = url.Replace(TempVar.base66Url + "game/", "");
                webindex = webindex.Replace("http://www.gameportal.example/game/debug", "");
                webindex = webindex.Replace("debug/", "");
            }
            
            // The bound book is looked up only when the partner list loaded, because
            // getUserServerBooks picks the partner by name in that list.
            if (getAllServerPartner())
                getUserServerBooks();
            // firstInit keeps the world, activity and tag lists from being fetched again when
            // PubTag forces a reload.
            if (this.firstInit)
            {
                // On failure the activity list gets the failure text, and the world tiles are
                // disabled so no world can be picked.
                if (!this.getTagList())
                {
                    this.cboActivity.Items.Add("网络连接失败");
                    this.panelWorlds.Enabled = false;// 如果联网失败那么不让用户选择世界
                }
                // Builds the tag check boxes; this must happen before signEcBindAc, which ticks
                // boxes by text.
                if (!getServerTagList())
                {
                    MessageBox.Show("网络连接失败");
                }
            }
            // Shows the stored sign code before signEcBindAc, which sets the same value again at
            // its end.
            if (TempVar.Pdata.sign_encode != null && TempVar.Pdata.sign_encode != "")
                signEncodeText.Text = TempVar.Pdata.Sign_encode;
            // signEcBindAc reports false for any exception, including a failed server call, so the
            // message covers more than network errors.
            if (!signEcBindAc())
            {
                MessageBox.Show("网络连接失败");
            }
            // AutoPopDelay of 30000 ms keeps each tooltip up for 30 seconds.
            ToolTip tips = new ToolTip();
            tips.AutoPopDelay = 30000;
            this.worldText1.worldImageLabel.Image = Properties.Resources.gufeng;
            this.worldText2.worldImageLabel.Image = Properties.Resources.mingxing;
            this.worldText3.worldImageLabel.Image = Properties.Resources.xiandai;
            this.worldText4.worldImageLabel.Image = Properties.Resources.jiakong;
            this.worldText5.worldImageLabel.Image = Properties.Resources.guangying;
            this.worldText6.worldImageLabel.Image = Properties.Resources.feiyi;
            // Handlers are added on every run. PubTag removes them before it forces the next run,
            // which keeps a single handler per tile.
            foreach (WorldText item in this.worldText)
            {
                item.worldImageLabel.Click += World_Click;
                item.worldTextLabel.Click += World_Click;
                item.Click += World_Click;
            }
            // With no world chosen yet, the top-left tile (index 2) is selected by default.
            if (this.function.worlds == "")
            {
                this.World_Click(this.worldText3, null);
            }
            tips.SetToolTip(this.label1, "所属大类只可能有一种的说，\r\n请在这里选择。");
            // Exactly six tiles, matching the worldText array.
            for (int i = 0; i < 6; i++) tips.SetToolTip(this.worldText[i], "所属大类只可能有一种的说，\r\n要选择"+this.worldText[i].worldTextLabel.Text+"嘛~");
            tips.SetToolTip(this.label2, "参与活动的作品的审核标准与普通作品不同哦，\r\n如果不参与任何活动请选择“无”才能正常过审呢~");
            tips.SetToolTip(this.cboActivity, "参与活动的作品的审核标准与普通作品不同哦，\r\n如果不参与任何活动请选择“无”才能正常过审呢~");
            tips.SetToolTip(this.panelTag, "过审之前您可以自己添加一些标签哦\r\n但是最多只能添加四个的说");
            // Marks the panel as loaded so the next tab switch only shows it.
            this.tagBind = true;

            // Cleared after the first full load so the list requests are not repeated.
            this.firstInit = false;
            // Turned on last so that the book selections made while loading raise no prompts.
            isChangeBook = true;
        }

        /// <summary>
        /// Fetches the tag groups. Rows with status "10" become world tiles, except "基本" (basic)
        /// and "小说" (novel); rows with status "9" become activities. It returns false on any
        /// exception.
        /// </summary>
        public bool getTagList()
        {
            try
            {
                IList<SortObject> plist = new List<SortObject>();
                // The signature text is the sorted pairs joined with "&", e.g.
                // "action=get_new_tags&uid=42", hashed by makeMd5; the URL carries the same pairs
                // plus sign.
                plist.Add(new SortObject("action", "get_new_tags"));
                plist.Add(new SortObject("uid", TempVar.uInfo.UID.ToString()));
                ((List<SortObject>)plist).Sort(new SortComparer());
                String signSource = "";
                for (int i = 0; i < plist.Count; i++)
                {
                    if (i != 0)
                        signSource += "&" + plist[i].Key + "=" + plist[i].Value;
                    else
                        signSource += plist[i].Key + "=" + plist[i].Value;
                }
                //加发送网络
                string url = "action=get_new_tags" + "&uid=" + TempVar.uInfo.UID;
                // Throws if the reply has no "data" entry, which lands in the catch and returns
                // false.
                string serverUrl = baseUrl + url + "&sign=" + makeMd5(signSource);
                string Post = MelvoBex.Root.WebClass.requestURL(serverUrl);
                Hashtable result;
                result = MelvoBex.Root.WebClass.jsonToHash(Post);
                string strToCheck = "";
                List<Hashtable> workList = MelvoBex.Root.WebClass.jsonItemToHash(result["data"].ToString(), true);
                // Resets the activity list to "无" (none) at index 0, which later code treats as
                // taking part in no activity.
                cboActivity.Items.Clear();
                cboActivity.Items.Add("无");
                signEnActivity.Clear();
                // Next free tile. The loop writes into the six-element worldText array, so an
                // exception there also ends in the catch.
                int worldIndex = 0;
                for (int i = 0; i < workList.Count; i++)
                {
                    // World rows need status "10" and must not be the basic group; novel rows are
                    // filtered by the next test.
                    if (workList[i]["status"].ToString() == "10" && workList[i]["tname"].ToString() != "基本")
                    {
                        // "小说" (novel) has status "10" but is not offered as a world tile.
                        if (workList[i]["tname"].ToString() != "小说")
                        {
                            worldText[worldIndex].worldTextLabel.Text = workList[i]["tname"].ToString();
                            worldText[worldIndex].name = workList[i]["tname"].ToString();
                            worldHash.Add(workList[i]);
                            worldIndex++;
                        }
                    }
                    else if (workList[i]["status"].ToString() == "9")
                    {
                        // Activity rows with sign "1" also go to signEnActivity, which turns on
                        // the sign-code input for them.
                        cboActivity.Items.Add(workList[i]["tname"].ToString());
                        if (workList[i]["sign"].ToString() == "1")
                            signEnActivity.Add(workList[i]["tname"].ToString());
                    }
                    strToCheck += workList[i]["tname"].ToString() + "\n";
                }
                // Selects "none", which fires cboActivity_TextChanged.
                cboActivity.SelectedIndex = 0;
                return true;
            }
            catch { return false; }
        }
        /// <summary>
        /// Restores the saved details. It recreates the four chip labels, reads ORG.tag, lets a
        /// known webindex override the file's id, then selects the world, ticks tags, lays out
        /// chips and picks the activity. It returns false on any exception.
        /// </summary>
        public bool signEcBindAc()
        {
            int i;
            // New chip labels start with an empty Text and a width of 65; the click, hover and
            // paint handlers are attached here.
            for (i = 0; i < labelCheckedText.Length; i++)
            {
                labelCheckedText[i] = new Label();
                labelCheckedText[i].Width = 65;
                labelCheckedText[i].Height = 27;
                labelCheckedText[i].Font = new Font("黑体", 10f);
                labelCheckedText[i].TextAlign = ContentAlignment.MiddleCenter;
                labelCheckedText[i].MouseClick += labelCheckedText_MouseClick;
                labelCheckedText[i].MouseEnter += labelCheckedText_MouseEnter;
                labelCheckedText[i].MouseLeave += labelCheckedText_MouseLeave;
                labelCheckedText[i].Paint += labelCheckedText_Paint;
            }
            // Everything after this point is covered by one catch, so a failure part-way leaves
            // the panel partly restored.
            try
            {
                string gindex = "";
                // ORG.tag holds four lines: game id, world, activity (an empty line means none)
                // and comma-separated tags. Further lines are ignored.
                if (File.Exists(TempVar.ProjectPath + "\\ORG.tag"))
                {
                    using (StreamReader sr = new StreamReader(TempVar.ProjectPath + "\\ORG.tag", Encoding.UTF8))
                    {
                        string line;
                        int lineIndex = 0;
                        // Line numbers past 3 fall through the switch without effect.
                        while ((line = sr.ReadLine()) != null)
                        {
                            switch (lineIndex)
                            {
                                case 0:
                                    gindex = line;
                                    break;
                                case 1:
                                    this.world = line;
                                    break;
                                case 2:
                                    // ReadLine never returns null inside the loop, so only the
                                    // empty test matters here.
                                    if (line == "" || line == null)
                                    {
                                        this.activity = "无";
                                    }
                                    else
                                        this.activity = line;
                                    break;
                                case 3:
                                    this.writertags = line;
                                    break;
                            }
                            lineIndex++;
                        }
                    }
                }

                // A known published id always wins over the id stored in the file.
                if (webindex != "-1")
                    gindex = webindex;
                // With no id from either source, nothing is restored and "none" is selected.
                if (gindex != "")
                {
                    // Loads the tags from the server when webindex is known, replacing the file's
                    // world, activity and tags; otherwise the file values stay.
                    bindLocalInfo();
                    // Selects the tile whose name matches the saved world; no tile changes if none
                    // matches.
                    if (world != null && world != "")
                    {
                        foreach (var item in this.worldText)
                        {
                            if (item.name == this.world)
                            {
                                this.function.worlds = item.name;
                                // A disabled tile panel (no network, locked or book-bound) shows
                                // the tile in its IsOver look and leaves worldClick unset; an
                                // enabled panel records it as the current choice.
                                if (!this.panelWorlds.Enabled)
                                {
                                    item.IsSelect = true;
                                    item.IsOver = true;
                                    item.Refresh();
                                }
                                else
                                {
                                    item.IsSelect = true;
                                    item.IsOver = false;
                                    this.worldClick = item;
                                    item.Refresh();
                                }
                                break;
                            }
                        }
                    }

                    // Rebuilds the chosen-tag list from temptags by ticking the matching boxes.
                    checkBoxCheckedText.Clear();
                    for (i = 0; i < temptags.Length; i++)
                    {
                        // Empty names are skipped, and "小说" (novel) is kept only when there are at
                        // most four tags in total.
                        if (temptags[i] != "" && (temptags[i] != "小说" || temptags.Length <= 4))
                        {
                            // Reads checkBox, so getServerTagList must have filled it; with
                            // checkBox null this throws and ends in the catch.
                            foreach (CheckBox item in checkBox)
                                if (item.Text == temptags[i])
                                {
                                    item.Checked = true;
                                    checkBoxCheckedText.Add(item.Text);
                                }
                        }
                    }
                    // Removes the old chips before the new ones are added in order.
                    panelCheckedTag.Controls.Clear();
                    int labelIndex = 0;
                    foreach (string item in checkBoxCheckedText)
                    {
                        this.labelCheckedText[labelIndex].Text = item;
                        // Only the four labels exist, so a fifth chosen tag would index past the
                        // array and end in the catch.
                        if (item.Length > 3)
                        {
                            foreach (char ch in item)
                            {
                                if ((ch <= 122 && ch >= 97) || (ch >= 65 && ch <= 90))
                                {
                                    countEnglish += 1;
                                }
                                else if (ch >= 48 && ch <= 57)
                                {
                                    countNumber += 1;
                                }
                                else
                                {
                                    countChinese += 1;
                                }
                            }
                            // Letters and digits count one unit and any other character two, times
                            // 7 plus 25. For example "ABCD" gives 4*7+25 = 53 and four Chinese
                            // characters give 8*7+25 = 81; texts of up to three characters keep
                            // 65.
                            labelCheckedText[labelIndex].Width = (countEnglish + countNumber + countChinese * 2) * 7 + 25;
                            countEnglish = 0;
                            countNumber = 0;
                            countChinese = 0;
                        }
                        panelCheckedTag.Controls.Add(labelCheckedText[labelIndex]);
                        labelIndex++;
                    }
                    // Lays the chips out in one row from (0,3), each 10 pixels after the previous.
                    // Widths 65 and 81 put the second chip at x=75 and the third at x=166.
                    for (i = 0; i < labelCheckedText.Length; i++)
                    {
                        if (i == 0)
                        {
                            labelCheckedText[i].Location = new Point(0, 3);
                        }
                        else
                        {
                            // Empty slots take part in the layout too, so their width affects only
                            // the chips placed after them.
                            labelCheckedText[i].Location = new Point(labelCheckedText[i - 1].Location.X + labelCheckedText[i - 1].Width + 10, labelCheckedText[i - 1].Location.Y);
                        }
                        labelCheckedText[i].Refresh();
                    }
                    // Selects the saved activity by exact text, leaving the current selection if
                    // no item matches.
                    if (activity != null && activity != "")
                    {
                        for (i = 0; i < cboActivity.Items.Count; i++)
                        {
                            if (cboActivity.Items[i].ToString().Equals(activity))
                            {
                                this.cboActivity.SelectedIndex = i;
                                break;
                            }
                        }
                    }
                    else
                    {
                        cboActivity.SelectedIndex = 0;
                    }
                    // A finished game keeps the sign-code inputs disabled.
                    if (!isEnd)
                    {
                        foreach (string item in signEnActivity)
                        {
                            if (item == this.cboActivity.Text)
                            {
                                this.label18.ForeColor = Color.Black;
                                this.signEncodeText.Enabled = true;
                                this.checkLabel.Enabled = true;
                                checkUnEnabel = false;
                                this.checkLabel.Refresh();
                                break;
                            }
                        }
                        // When the selected activity needs no sign code, any earlier check result
                        // is cleared and the mark is hidden.
                        if (checkUnEnabel)
                        {
                            this.label17.Text = "";
                            bmIsRightPanel.Visible = false;
                        }
                    }
                    // Setting the text fires baomingText_TextChanged, which clears the previous
                    // check result.
                    this.signEncodeText.Text = TempVar.Pdata.Sign_encode;
                }
                else cboActivity.SelectedIndex = 0;
                return true;
            }
            catch { return false; } //如果出错什么都不做
        }
        /// <summary>
        /// Resolves the game's world, activity and tags from the server when webindex holds an id,
        /// then splits the tags into temptags and locks editing when the game is finished or its
        /// audit status forbids changes.
        /// </summary>
        public void bindLocalInfo()
        {
            string gindex = webindex;
            // A known id means the server copy replaces whatever ORG.tag supplied.
            if (gindex != "-1")
            {
                this.writertags = "";
                this.activity = "";
                this.world = "";
            }
            // No request is made when there is no id; temptags then comes from the file's tag
            // line.
            if (gindex != "" && gindex != "-1")
            {
                // The signature text is "action=get_game_tags&gindex=...&uid=...", since sorting
                // puts gindex before uid.
                IList<SortObject> LocalPlist = new List<SortObject>();
                LocalPlist.Add(new SortObject("action", "get_game_tags"));
                LocalPlist.Add(new SortObject("uid", TempVar.uInfo.UID.ToString()));
                LocalPlist.Add(new SortObject("gindex", gindex));
                ((List<SortObject>)LocalPlist).Sort(new SortComparer());
                String LocalsignSource = "";
                for (int i = 0; i < LocalPlist.Count; i++)
                {
                    if (i != 0)
                        LocalsignSource += "&" + LocalPlist[i].Key + "=" + LocalPlist[i].Value;
                    else
                        LocalsignSource += LocalPlist[i].Key + "=" + LocalPlist[i].Value;
                }
                //加发送网络
                string Localurl = "action=get_game_tags" + "&uid=" + TempVar.uInfo.UID + "&gindex=" + gindex;
                string LocalserverUrl = baseUrl + Localurl + "&sign=" + makeMd5(LocalsignSource);
                string LocalPost = MelvoBex.Root.WebClass.requestURL(LocalserverUrl);
                Hashtable Localresult = MelvoBex.Root.WebClass.jsonToHash(LocalPost);
                // A reply without status leaves the three fields empty as cleared above.
                if (Localresult["status"] != null)
                {
                    if (Localresult["status"].ToString() == "1")
                    {
                        List<Hashtable> LocalworkList = MelvoBex.Root.WebClass.jsonItemToHash(Localresult["data"].ToString(), true);
                        foreach (var item in LocalworkList)
                        {
                            // Ordinary tags exclude activity and world rows and the finished,
                            // original and derivative markers, and are collected as "a,b,". The
                            // trailing comma is trimmed below.
                            if (item["status"].ToString() != "9" && item["status"].ToString() != "10" && 
                                item["tname"].ToString() != "完结" && item["tname"].ToString() != "原创" && 
                                item["tname"].ToString() != "衍生")
                                this.writertags = this.writertags + item["tname"].ToString() + ",";
                            // If several rows match, the last activity or world row wins.
                            if (item["status"].ToString() == "9")
                            {

                                this.activity = item["tname"].ToString();
                            }
                            else if (item["status"].ToString() == "10" && item["tname"].ToString() != "小说")
                            {
                                this.world = item["tname"].ToString();
                            }
                            // "完结" (finished) locks the details panel: the finished radio is
                            // checked and every input, the OK button and the chips are disabled.
                            if (item["tname"].ToString() == "完结")
                            {
                                this.isEnd = true;
                                this.rabYes.Checked = true;
                                this.rabNo.Enabled = false;
                                this.rabYes.Enabled = false;
                                this.cboActivity.Enabled = false;
                                this.panelWorlds.Enabled = false;
                                this.panelTag.Enabled = false;
                                this.cboBooks.Enabled = false;
                                this.cboBookFrom.Enabled = false;
                                this.labelOk.Enabled = false;
                                this.signEncodeText.Enabled = false;
                                this.checkLabel.Enabled = false;
                                this.checkUnEnabel = true;
                                this.checkLabel.Refresh();
                                this.bmIsRightPanel.Visible = false;
                                this.rabYesBook.Enabled = false;
                                this.rabNoBook.Enabled = false;

                                foreach (Label lab in labelCheckedText)
                                {
                                    lab.Enabled = false;
                                    choosedTagOver = true;
                                    lab.Refresh();
                                }
                            }
                        }
                        // Removes the trailing comma, e.g. "a,b," becomes "a,b".
                        this.writertags = this.writertags.TrimEnd(new char[]
						{
							','
						});
                    }
                    else
                    {
                        this.writertags = "";
                    }
                }
            }
            // An empty string gives a single empty entry, which the tag loops skip.
            this.temptags = this.writertags.Split(new char[]
			{
				','
			});

            // Checks the audit level only for a real id. Convert.ToInt32 throws on a non-numeric
            // id, which reaches the caller's catch.
            if(gindex != null && gindex.Length > 0 && gindex != "-1")
            {
                // check_level values 2, 3 and -6 lock editing. CheckAudited returns -2 on any
                // failure, which leaves editing open.
                int status = CheckAudited(Convert.ToInt32(gindex));
                // Locks the same inputs as a finished game, except the finished radios and the OK
                // button, and shows that the tags have been audited.
                if (status == 2 || status == 3 || status == -6)
                {
                    foreach (Label lab in this.labelCheckedText)
                    {
                        lab.Enabled = false;
                        choosedTagOver = true;
                        lab.Refresh();
                    }
                    this.panelWorlds.Enabled = false;
                    this.cboActivity.Enabled = false;
                    this.panelTag.Enabled = false;
                    this.cboBooks.Enabled = false;
                    this.label18.ForeColor = Color.DarkGray;
                    this.cboBookFrom.Enabled = false;
                    this.signEncodeText.Enabled = false;
                    this.checkLabel.Enabled = false;
                    checkUnEnabel = true;
                    this.checkLabel.Refresh();
                    this.bmIsRightPanel.Visible = false;
                    this.rabYesBook.Enabled = false;
                    this.rabNoBook.Enabled = false;
                    this.label6.Text = "（您的作品标签已审核，不可编辑>_<）";
                }
            }
        }

        /// <summary>
        /// Builds one check box per changeable server tag inside panelTag, hides duplicates and
        /// lays them out four per row. It returns false only on an exception.
        /// </summary>
        public bool getServerTagList()
        {
            // The pairs are not sorted here, but "action" already sorts before "uid", so the
            // signature text matches the sorted form.
            IList<SortObject> plist = new List<SortObject>();
            plist.Add(new SortObject("action", "get_change_tags"));
            plist.Add(new SortObject("uid", TempVar.uInfo.UID.ToString()));
            String signSource = "";
            for (int i = 0; i < plist.Count; i++)
            {
                if (i != 0)
                    signSource += "&" + plist[i].Key + "=" + plist[i].Value;
                else
                    signSource += plist[i].Key + "=" + plist[i].Value;
            }
            //加发送网络
            string url = "action=get_change_tags" + "&uid=" + TempVar.uInfo.UID;
            string serverUrl = baseUrl + url + "&sign=" + makeMd5(signSource);
            // Only the network call and the parsing are guarded; signature building above runs
            // outside the try.
            try
            {
                string Post = MelvoBex.Root.WebClass.requestURL(serverUrl);
                Hashtable result = MelvoBex.Root.WebClass.jsonToHash(Post);
                // Recreated on every call, so servertags holds only the latest reply.
                servertags = new List<string>();
                // When the status is anything other than "1", checkBox stays null and only the
                // failure text is recorded.
                if (result["status"] != null && result["status"].ToString() == "1")
                {
                    tagHash = MelvoBex.Root.WebClass.jsonItemToHash(result["data"].ToString(), true);

                    int checkBoxIndex = 0;
                    tagCount = tagHash.Count;
                    // Each box is 120x36; these sizes drive the layout below.
                    checkBox = new CheckBox[tagCount];
                    for (int i = 0; i < checkBox.Length; i++)
                    {
                        checkBox[i] = new CheckBox();
                        checkBox[i].Width = 120;
                        checkBox[i].Height = 36;
                        checkBox[i].Font = new Font("黑体", 10f);
                        checkBox[i].Click += checkBox_Click;
                    }
                    // Boxes are added to panelTag in server order and take their text from the tag
                    // name.
                    foreach (Hashtable item in tagHash)
                    {
                        servertags.Add(item["tname"].ToString());
                        panelTag.Controls.Add(checkBox[checkBoxIndex]);
                        checkBox[checkBoxIndex].Text = item["tname"].ToString();
                        checkBoxIndex++;
                    }
                    // Each duplicate text found at j shifts the later texts one place left and
                    // blanks and hides the last box. Tags A,B,A become A,B and a hidden empty box.
                    for (int i = 0; i < checkBox.Length; i++)
                    {
                        for (int j = 0; j < checkBox.Length; j++)
                        {
                            if (checkBox[i].Text == checkBox[j].Text && i != j)
                            {
                                // The shift runs to the end of the array, so the boxes' order of
                                // texts stays as the server sent it.
                                for (int ii = j; ii < checkBox.Length; ii++)
                                {
                                    if (ii == checkBox.Length - 1)
                                    {
                                        checkBox[ii].Text = "";
                                        checkBox[ii].Visible = false;
                                    }
                                    else
                                    {
                                        checkBox[ii].Text = checkBox[ii + 1].Text;
                                    }
                                }
                            }
                        }
                    }
                    // Four boxes per row, starting at x=15.
                    for (int i = 0; i < checkBox.Length; i++)
                    {
                        if (i == 0)
                        {
                            checkBox[i].Location = new Point(15, 0);
                        }
                        else if (i % 4 == 0 && i != 0)
                        {
                            // Index 4 starts the second row at y=36 and index 8 the third at y=72.
                            checkBox[i].Location = new Point(15, (i / 4) * checkBox[i - 1].Height);
                        }
                        else
                        {
                            // Within a row each box sits 120 pixels right of the previous one, so
                            // index 5 is at (135,36).
                            checkBox[i].Location = new Point(checkBox[i - 1].Location.X + checkBox[i - 1].Width, checkBox[i - 1].Location.Y);
                        }
                    }
                }
                else
                {
                    //此处代表联网失败
                    servertags.Add("网络连接失败");
                }
            }
            catch { return false; }
            // Also true when the status was bad; callers learn of that only through the empty
            // check box list.
            return true;
        }

        /// <summary>
        /// Fills cboBookFrom with the partners and keeps their ids in partnerid at the same
        /// indices. It returns false on any exception.
        /// </summary>
        private bool getAllServerPartner()
        {
            try
            {
                IList<SortObject> plist = new List<SortObject>();
                plist.Add(new SortObject("action", "get_partner_list"));
                plist.Add(new SortObject("uid", TempVar.uInfo.UID.ToString()));
                ((List<SortObject>)plist).Sort(new SortComparer());
                String signSource = "";
                for (int i = 0; i < plist.Count; i++)
                {
                    if (i != 0)
                        signSource += "&" + plist[i].Key + "=" + plist[i].Value;
                    else
                        signSource += plist[i].Key + "=" + plist[i].Value;
                }
                //加发送网络
                string url = "action=get_partner_list" + "&uid=" + TempVar.uInfo.UID;
                string serverUrl = baseUrl + url + "&sign=" + makeMd5(signSource);
                string Post = MelvoBex.Root.WebClass.requestURL(serverUrl);
                Hashtable result = MelvoBex.Root.WebClass.jsonToHash(Post);
                // A reply without status throws here and returns false, so the bound book is not
                // looked up.
                if (result["status"].ToString() == "1")
                {
                    this.cboBookFrom.Items.Clear();
                    this.partnerid.Clear();
                    // Index 0 is always "无" (none) with id "-1", so both lists stay aligned with
                    // the server rows shifted by one.
                    this.partnerid.Add("-1");
                    this.cboBookFrom.Items.Add("无");
                    // The rows go into a local list; the bookHash field is not changed here.
                    List<Hashtable> bookHash = MelvoBex.Root.WebClass.jsonItemToHash(result["data"].ToString(), true);
                    for (int i = 0; i < bookHash.Count; i++)
                    {
                        this.partnerid.Add(bookHash[i]["partnerid"].ToString());
                        this.cboBookFrom.Items.Add(bookHash[i]["name"].ToString());
                    }
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Runs on every partner change and fills cboBooks and bookIDs with that partner's books,
        /// or just "none" when the server reports a failure.
        /// </summary>
        private bool getAllServerBooks()
        {
            try
            {
                IList<SortObject> plist = new List<SortObject>();
                plist.Add(new SortObject("action", "get_book_list"));
                plist.Add(new SortObject("uid", TempVar.uInfo.UID.ToString()));
                // partnerid is indexed by the partner selection; with no selection (-1) this
                // throws and the method returns false.
                plist.Add(new SortObject("partnerid", partnerid[cboBookFrom.SelectedIndex]));
                ((List<SortObject>)plist).Sort(new SortComparer());
                String signSource = "";
                for (int i = 0; i < plist.Count; i++)
                {
                    if (i != 0)
                        signSource += "&" + plist[i].Key + "=" + plist[i].Value;
                    else
                        signSource += plist[i].Key + "=" + plist[i].Value;
                }
                //加发送网络
                string url = "action=get_book_list" + "&uid=" + TempVar.uInfo.UID
                                + "&partnerid=" + partnerid[cboBookFrom.SelectedIndex];
                string serverUrl = baseUrl + url + "&sign=" + makeMd5(signSource);
                string Post = MelvoBex.Root.WebClass.requestURL(serverUrl);
                Hashtable result = MelvoBex.Root.WebClass.jsonToHash(Post);
                // On success the book rows are kept in bookHash, which
                // cboBooks_SelectedIndexChanged reads with an offset of one.
                if (result["status"].ToString() == "1")
                {
                    this.cboBooks.Items.Clear();
                    this.bookIDs.Clear();
                    // Index 0 is "none" with id "-1", matching the offset used when reading
                    // bookHash.
                    this.bookIDs.Add("-1");
                    this.cboBooks.Items.Add("无");
                    this.bookHash = MelvoBex.Root.WebClass.jsonItemToHash(result["data"].ToString(),false);
                    for (int i = 0; i < bookHash.Count; i++)
                    {
                        this.bookIDs.Add(bookHash[i]["bookid"].ToString().Trim());
                        this.cboBooks.Items.Add(bookHash[i]["name"].ToString().Trim());
                    }
                }
                else
                {
                    // On a failure status only "none" remains, so no book can be bound.
                    this.cboBooks.Items.Clear();
                    this.bookIDs.Clear();
                    this.bookIDs.Add("-1");
                    this.cboBooks.Items.Add("无");
                }
                // Selecting "none" fires cboBooks_SelectedIndexChanged, which may re-enable the
                // world tiles.
                this.cboBooks.SelectedIndex = 0;
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Restores the book already bound to this game. The partner is selected first, so its
        /// books are loaded before the book is matched by name, and then the binding is locked. It
        /// returns false without an id or on an exception.
        /// </summary>
        private bool getUserServerBooks()
        {
            // With no published game there is nothing bound; both lists show "none".
            if (webindex == null || webindex == "-1" || webindex == "")
            {
                this.cboBookFrom.SelectedIndex = 0;
                this.cboBooks.SelectedIndex = 0;
                return false;
            }
            try
            {
                IList<SortObject> plist = new List<SortObject>();
                plist.Add(new SortObject("action", "get_book_by_gindex"));
                plist.Add(new SortObject("gindex", webindex));
                plist.Add(new SortObject("uid", TempVar.uInfo.UID.ToString()));
                ((List<SortObject>)plist).Sort(new SortComparer());
                String signSource = "";
                for (int i = 0; i < plist.Count; i++)
                {
                    if (i != 0)
                        signSource += "&" + plist[i].Key + "=" + plist[i].Value;
                    else
                        signSource += plist[i].Key + "=" + plist[i].Value;
                }
                //加发送网络
                string url = "action=get_book_by_gindex" + "&uid=" + TempVar.uInfo.UID + "&gindex=" + webindex;
                string serverUrl = baseUrl + url + "&sign=" + makeMd5(signSource);
                string Post = MelvoBex.Root.WebClass.requestURL(serverUrl);
                Hashtable result = MelvoBex.Root.WebClass.jsonToHash(Post);
                // A success with a non-empty data array means a book is bound.
                if (result["status"].ToString() == "1" && result["data"].ToString() != null && result["data"].ToString() != "[]")
                {
                    // Only the first data row is used.
                    string partner = MelvoBex.Root.WebClass.jsonItemToHash(result["data"].ToString(),false)[0]["partner_name"].ToString();
                    if (partner != null && partner != "")
                    {
                        // Selecting the partner fires cboBookFrom_SelectedIndexChanged, which
                        // fills cboBooks for the name match below.
                        for (int i = 0; i < this.cboBookFrom.Items.Count; i++)
                        {
                            if (this.cboBookFrom.Items[i].ToString() == partner)
                            {
                                this.cboBookFrom.SelectedIndex = i;
                                break;
                            }
                        }
                    }
                    // The data is parsed a second time to read the book name from the same first
                    // row.
                    string name = MelvoBex.Root.WebClass.jsonItemToHash(result["data"].ToString(),false)[0]["name"].ToString();
                    if (name != null && name != "")
                    {
                        // Checking the "yes" radio runs radioButton1_CheckedChanged, which enables
                        // both lists while the radio is enabled.
                        this.rabYesBook.Checked = true;
                        for (int i = 0; i < this.cboBooks.Items.Count; i++)
                        {
                            if (this.cboBooks.Items[i].ToString() == name)
                            {
                                this.cboBooks.SelectedIndex = i;
                                // hadBook is sent along with addBook on save.
                                this.hadBook = true;
                                break;
                            }
                        }
                    }
                    // A bound book cannot be unbound, and its world cannot be changed by hand.
                    this.rabNoBook.Enabled = false;
                    this.panelWorlds.Enabled = false;
                }
                else if (result["status"].ToString() == "0" && (result["data"].ToString() == null || result["data"].ToString() == "[]"))
                {
                    // A status of "0" with no data means no book is bound; other replies leave the
                    // lists as they are.
                    this.rabNoBook.Checked = true;
                    this.cboBookFrom.SelectedIndex = 0;
                    this.cboBooks.SelectedIndex = 0;
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        //MD5加密
        public static string makeMd5(string input)
        {
            // Appends a fixed suffix to the input, hashes its UTF-8 bytes with MD5 and returns 32
            // lowercase hex digits. It returns an empty string if the provider cannot be used.
            try
            {
                MD5CryptoServiceProvider x = new MD5CryptoServiceProvider();
                byte[] bs = System.Text.Encoding.UTF8.GetBytes(input + "API_SIGN_SALT");
                byte[] hashBytes = x.ComputeHash(bs);
                x.Clear();
                string md5 = "";
                for (int i = 0; i < hashBytes.Length; i++)
                {
                    // Each byte is written as two hex digits, e.g. 0x0a gives "a" padded to "0a".
                    md5 = md5 + hashBytes[i].ToString("x").PadLeft(2, '0');
                }
                Console.Write(md5);
                return md5;
            }
            catch (Exception e)
            {
                // When the failure text points to the system's FIPS setting, the user is shown,
                // once per process, how to turn that setting off in the registry.
                if (e.Message.Contains("验证的加密算法的一部分") && !MakePack_New.isTipFirst)
                {
                    MessageBox.Show("问题描述：橙娘发现注册表设置出现问题啦！\n可以尝试如下解决方案：\n1.在Windows中打开【运行】(快捷键 win+R)输入regedit，回车打开注册器\n2.进入如下路径中：HKEY_LOCAL_MACHINE\\SYSTEM\\CurrentControlSet\\Control\\Lsa\\FipsAlgorithmPolicy\n3.将Enabled设置为0\n4.重启工程即可\n", "温馨提示");
                    isTipFirst = true;
                }
                return "";
            }
        }

        /// <summary>
        /// Asks the server for the game's check_level and returns it, or -2 when the request, the
        /// parsing or the conversion fails.
        /// </summary>
        public static int CheckAudited(int gindex)
        {
            // Stays -2 when anything in the try throws.
            int datas = -2;
            try {
                IList<SortObject> plist = new List<SortObject>();
                plist.Add(new SortObject("action", "game_status"));
                plist.Add(new SortObject("uid", TempVar.uInfo.UID.ToString()));
                plist.Add(new SortObject("gindex", gindex.ToString()));
                ((List<SortObject>)plist).Sort(new SortComparer());
                String signSource = "";
                for (int i = 0; i < plist.Count; i++)
                {
                    if (i != 0)
                        signSource += "&" + plist[i].Key + "=" + plist[i].Value;
                    else
                        signSource += plist[i].Key + "=" + plist[i].Value;
                }
                //加发送网络
                string url = "action=game_status" + "&uid=" + TempVar.uInfo.UID + "&gindex=" + gindex;
                // Uses TempVar.baseurl directly, unlike the instance requests that use the static
                // copy.
                string serverUrl = TempVar.baseurl + url + "&sign=" + makeMd5(signSource);
                string Post = MelvoBex.Root.WebClass.requestURL(serverUrl);
                Hashtable result = MelvoBex.Root.WebClass.jsonToHash(Post);
                Hashtable data = MelvoBex.Root.WebClass.jsonToHash(result["data"].ToString());

                // The data field is itself a JSON object, parsed a second time to read
                // check_level.
                datas = Convert.ToInt32(Convert.ToInt32(data["check_level"].ToString()));
            }catch {
            }
            return datas;
        }

        /// <summary>
        /// Selects the clicked world tile and records its name in function.worlds. It accepts the
        /// tile itself or one of its two labels, whose parent is the tile.
        /// </summary>
        private void World_Click(object sender, EventArgs e)
        {
            WorldText w = null;
            Type t = sender.GetType();
            // Dispatches on the runtime type name, so only WorldText and plain Label senders are
            // handled.
            switch (t.Name)
            {
                case "WorldText":
                    w = (WorldText)sender;

                    function.worlds = w.name;
                    break;
                case "Label":
                    // The tile's labels are direct children of the tile, so Parent is the tile.
                    w = (WorldText)((Label)sender).Parent;

                    function.worlds = w.name;
                    break;
            }
            // Clicking the tile already selected does nothing more; function.worlds was already
            // set above.
            if (this.worldClick == w)
                return;
            // Clears every tile before selecting the new one, so exactly one tile shows as
            // selected.
            foreach (WorldText item in worldText)
            {
                item.IsSelect = false;
                item.Refresh();
            }
            w.IsSelect = true;
            function.worlds = w.name;
            this.worldClick = w;
            w.Refresh();
        }

        /// <summary>
        /// Keeps at most four tags. A newly checked box takes the first empty chip and an unchecked
        /// one is removed with the later chips moving left, then widths and positions are
        /// recomputed.
        /// </summary>
        private void checkBox_Click(object sender, EventArgs e)
        {
            int checkCount = 0;
            // Counted after the click has already toggled the sender, so the newly checked box is
            // included.
            foreach (CheckBox item in checkBox)
            {
                if (item.Checked)
                    checkCount++;
            }
            // Five checked boxes means this click went over the limit and is undone in the else
            // branch.
            if (checkCount < 5)
            {
                if (((CheckBox)sender).Checked)
                {
                    this.checkBoxCheckedText.Add(((CheckBox)sender).Text);
                    // A new tag takes the first chip whose Text is empty and is only then added to
                    // the panel.
                    for (int i = 0; i < this.labelCheckedText.Length; i++)
                    {
                        if (this.labelCheckedText[i].Text == "")
                        {
                            this.labelCheckedText[i].Text = ((CheckBox)sender).Text;
                            this.panelCheckedTag.Controls.Add(this.labelCheckedText[i]);
                            break;
                        }
                    }

                    // Recomputes every chip width: chips of more than three characters use the
                    // unit formula, and non-empty chips of one to three characters are set to 65.
                    foreach (Label l in this.labelCheckedText)
                    {
                        if (l.Text.Length > 3)
                        {
                            foreach (char ch in l.Text)
                            {
                                if ((ch <= 122 && ch >= 97) || (ch >=65 && ch <= 90))
                                {
                                    countEnglish += 1;
                                }
                                else if(ch >= 48 && ch<=57)
                                {
                                    countNumber += 1;
                                }
                                else
                                {
                                    countChinese += 1;
                                }
                            }
                            // For example "ABCD" gives 4*7+25 = 53 pixels.
                            l.Width = (countEnglish + countNumber + countChinese*2) * 7 + 25;
                            countEnglish = 0;
                            countNumber = 0;
                            countChinese = 0; 
                        }
                        else if (l.Text.Length > 0)
                        {
                            // Empty chips keep their width, which may be 0 after a removal.
                            l.Width = 65;
                        }
                    }
                    // Same single-row layout as in signEcBindAc.
                    for (int i = 0; i < this.labelCheckedText.Length; i++)
                    {
                        if (i == 0)
                            this.labelCheckedText[i].Location = new Point(0, 3);
                        else
                            this.labelCheckedText[i].Location = new Point(this.labelCheckedText[i - 1].Location.X + this.labelCheckedText[i - 1].Width + 10, this.labelCheckedText[i - 1].Location.Y);
                        
                    }

                }
                else
                {
                    // Removes the first entry with this text from the chosen-tag list.
                    this.checkBoxCheckedText.Remove(((CheckBox)sender).Text);
                    // Number of empty chip slots, so the shift below stops at the last used chip.
                    int tagCount = 0;
                    for (int i = 0; i < this.labelCheckedText.Length; i++)
                    {
                        if (this.labelCheckedText[i].Text == ((CheckBox)sender).Text)
                        {
                            // Counted only once the matching chip is found.
                            for (int ii = 0; ii < this.labelCheckedText.Length; ii++)
                            {
                                if (labelCheckedText[ii].Text == "")
                                {
                                    tagCount++;
                                }
                            }
                            // Moves later texts one slot left and blanks the last used one with
                            // width 0. For A,B,C,"" with B removed: one empty slot, slot 1 takes C
                            // and slot 2 is blanked, leaving A,C,"","".
                            for (int ii = i; ii < this.labelCheckedText.Length - tagCount; ii++)
                            {
                                // The blanked chip gets width 0, so it adds only the 10-pixel gap
                                // in the layout.
                                if (ii == this.labelCheckedText.Length - tagCount - 1)
                                {
                                    this.labelCheckedText[ii].Text = "";
                                    this.labelCheckedText[ii].Width = 0;
                                }
                                else
                                    this.labelCheckedText[ii].Text = this.labelCheckedText[ii + 1].Text;
                            }
                        }
                    }
                    foreach (Label l in this.labelCheckedText)
                    {
                        if (l.Text.Length > 3)
                        {
                            foreach (char ch in l.Text)
                            {
                                if ((ch <= 122 && ch >= 97) || (ch >= 65 && ch <= 90))
                                {
                                    countEnglish += 1;
                                }
                                else if (ch >= 48 && ch <= 57)
                                {
                                    countNumber += 1;
                                }
                                else
                                {
                                    countChinese += 1;
                                }
                            }
                            l.Width = (countEnglish + countNumber + countChinese * 2) * 7 + 25;
                            countEnglish = 0;
                            countNumber = 0;
                            countChinese = 0; 
                        }
                        else if (l.Text.Length > 0)
                        {
                            l.Width = 65;
                        }
                    }
                    for (int i = 0; i < this.labelCheckedText.Length; i++)
                    {
                        if (i == 0)
                            this.labelCheckedText[i].Location = new Point(0, 3);
                        else
                            this.labelCheckedText[i].Location = new Point(this.labelCheckedText[i - 1].Location.X + this.labelCheckedText[i - 1].Width + 10, this.labelCheckedText[i - 1].Location.Y);
                    }
                }
            }
            else
            {
                ((CheckBox)sender).Checked = false;
                // The sender was unchecked just before this message, so the count goes back to
                // four.
                MessageBox.Show("只能选四个标签→_→");

            }
            checkCount = 0;
        }

        /// <summary>
        /// Handles a click on a chip's delete corner: unticks the matching box and removes the
        /// chip, with the same shift, width and layout steps as checkBox_Click.
        /// </summary>
        private void labelCheckedText_MouseClick(object sender, MouseEventArgs e)
        {
            // Hit area is the 17-pixel square at the top-right corner where labelCheckedText_Paint
            // draws the delete icon.
            if (e.Location.X >= ((Label)sender).Width - 17 && e.Location.X <= ((Label)sender).Width && e.Location.Y >= -1 && e.Location.Y <= 17)
            {
                // Setting Checked from code does not raise the box's Click, so the chosen-tag list
                // is updated here directly.
                foreach (CheckBox item in this.checkBox)
                {
                    if (item.Text == ((Label)sender).Text)
                    {
                        this.checkBoxCheckedText.Remove(item.Text);
                        item.Checked = false;
                    }
                }
                // Same shift as in checkBox_Click: A,B,C,"" with B removed becomes A,C,"","".
                int tagCount = 0;
                for (int i = 0; i < this.labelCheckedText.Length; i++)
                {
                    if (this.labelCheckedText[i].Text == ((Label)sender).Text)
                    {
                        for (int ii = 0; ii < this.labelCheckedText.Length; ii++)
                        {
                            if (labelCheckedText[ii].Text == "")
                            {
                                tagCount++;
                            }
                        }
                        for (int ii = i; ii < this.labelCheckedText.Length - tagCount; ii++)
                        {
                            if (ii == this.labelCheckedText.Length - tagCount - 1)
                            {
                                this.labelCheckedText[ii].Text = "";
                                this.labelCheckedText[ii].Width = 0;
                            }
                            else
                                this.labelCheckedText[ii].Text = this.labelCheckedText[ii + 1].Text;
                        }
                    }
                }
                // Recomputes widths because each chip now shows a different text.
                foreach (Label l in this.labelCheckedText)
                {
                    if (l.Text.Length > 3)
                    {
                        foreach (char ch in l.Text)
                        {
                            if ((ch <= 122 && ch >= 97) || (ch >= 65 && ch <= 90))
                            {
                                countEnglish += 1;
                            }
                            else if (ch >= 48 && ch <= 57)
                            {
                                countNumber += 1;
                            }
                            else
                            {
                                countChinese += 1;
                            }
                        }
                        l.Width = (countEnglish + countNumber + countChinese * 2) * 7 + 25;
                        countEnglish = 0;
                        countNumber = 0;
                        countChinese = 0;
                    }
                    else if (l.Text.Length > 0)
                    {
                        l.Width = 65;
                    }
                }
                for (int i = 0; i < this.labelCheckedText.Length; i++)
                {
                    if (i == 0)
                        this.labelCheckedText[i].Location = new Point(0, 3);
                    else
                        this.labelCheckedText[i].Location = new Point(this.labelCheckedText[i - 1].Location.X + this.labelCheckedText[i - 1].Width + 10, this.labelCheckedText[i - 1].Location.Y);
                }
            }
        }

        /// <summary>
        /// Widens a hovered chip by 6 pixels when its text weighs more than two units, then lays
        /// the row out again so the later chips move right.
        /// </summary>
        private void labelCheckedText_MouseEnter(object sender, EventArgs e)
        {
            tagChoosedMoveIn = true;
            foreach (char ch in ((Label)sender).Text)
            {
                if ((ch <= 122 && ch >= 97) || (ch >= 65 && ch <= 90))
                {
                    countEnglish += 1;
                }
                else if (ch >= 48 && ch <= 57)
                {
                    countNumber += 1;
                }
                else
                {
                    countChinese += 1;
                }
            }
            // Letters and digits count half a unit each (integer division) and other characters
            // one. "AB" gives 1 and keeps its width; three Chinese characters give 3 and widen the
            // chip.
            if (countEnglish / 2 + countNumber / 2 + countChinese > 2)
            {
                ((Label)sender).Width = ((Label)sender).Width + 6;
            }
            ((Label)sender).Refresh();
            countEnglish = 0;
            countNumber = 0;
            countChinese = 0;
            // Lays the row out again so the wider chip does not overlap the next one.
            for (int i = 0; i < this.labelCheckedText.Length; i++)
            {
                if (i == 0)
                    this.labelCheckedText[i].Location = new Point(0, 3);
                else
                    this.labelCheckedText[i].Location = new Point(this.labelCheckedText[i - 1].Location.X + this.labelCheckedText[i - 1].Width + 10, this.labelCheckedText[i - 1].Location.Y);
            }
        }

        /// <summary>
        /// Undoes the hover widening using the same weight test, so an enter followed by a leave
        /// restores the original width.
        /// </summary>
        private void labelCheckedText_MouseLeave(object sender, EventArgs e)
        {
            tagChoosedMoveIn = false;
            foreach (char ch in ((Label)sender).Text)
            {
                if ((ch <= 122 && ch >= 97) || (ch >= 65 && ch <= 90))
                {
                    countEnglish += 1;
                }
                else if (ch >= 48 && ch <= 57)
                {
                    countNumber += 1;
                }
                else
                {
                    countChinese += 1;
                }
            }
            // Must match the test in the enter handler, otherwise the width would drift with each
            // hover.
            if (countEnglish / 2 + countNumber / 2 + countChinese > 2)
            {
                ((Label)sender).Width = ((Label)sender).Width - 6;
            }
            ((Label)sender).Refresh();
            countEnglish = 0;
            countNumber = 0;
            countChinese = 0; 
            for (int i = 0; i < this.labelCheckedText.Length; i++)
            {
                if (i == 0)
                    this.labelCheckedText[i].Location = new Point(0, 3);
                else
                    this.labelCheckedText[i].Location = new Point(this.labelCheckedText[i - 1].Location.X + this.labelCheckedText[i - 1].Width + 10, this.labelCheckedText[i - 1].Location.Y);
            }
        }
        
        /// <summary>
        /// Draws a chip as a pill: orange with a delete icon while hovered, orange outline while
        /// idle and grey when locked. The text is centred and nudged up and left.
        /// </summary>
        private void labelCheckedText_Paint(object sender, PaintEventArgs e)
        {
            // Raised so that getRetPath returns the pill shape for the calls below; it is lowered
            // at the end.
            choosedTagRefresh = true;
            // A locked chip always takes the grey branch, whatever the hover state.
            if (tagChoosedMoveIn && !choosedTagOver)
            {
                Bitmap bitmap = new Bitmap(200, 50);
                Graphics graphics = Graphics.FromImage(bitmap);
                Font font = new Font("黑体", 10.5f);
                Size size = ImageClass.getTextSize(graphics, ((Label)sender).Text, font);
                // The pill's height and arc diameter are both 23, so the ends are full half
                // circles; the shape is 6 pixels narrower than the chip.
                graphics.FillPath(new SolidBrush(Color.FromArgb(255, 172, 40)), getRetPath(new Rectangle(0, 1, ((Label)sender).Width - 6, 23), 23));
                e.Graphics.DrawImage(bitmap, 0, 0, bitmap.Width, bitmap.Height);
                // The icon's position matches the hit test in labelCheckedText_MouseClick.
                e.Graphics.DrawImage(this.i3, ((Label)sender).Width - 17, -1, i3.Width, i3.Height);
                // Centres by the measured text size, minus 4 pixels horizontally and 1 vertically.
                e.Graphics.DrawString(((Label)sender).Text, new Font("黑体", 10.5f), new SolidBrush(Color.White), (float)((((Label)sender).Width - size.Width) / 2 - 4), (float)((((Label)sender).Height - size.Height) / 2 - 1));

                graphics.Dispose();
                bitmap.Dispose();
            }
            else if (!tagChoosedMoveIn && !choosedTagOver)
            {
                Bitmap bitmap = new Bitmap(200, 50);
                Graphics graphics = Graphics.FromImage(bitmap);
                Font font = new Font("黑体", 10.5f);
                Size size = ImageClass.getTextSize(graphics, ((Label)sender).Text, font);
                // The outer outline and the white fill inset by one pixel leave a one-pixel orange
                // ring.
                graphics.DrawPath(new Pen(Color.FromArgb(255, 172, 40)), this.getRetPath(new Rectangle(0, 1, ((Label)sender).Width - 6, 23), 23));
                graphics.FillPath(new SolidBrush(Color.White), this.getRetPath(new Rectangle(1, 2, ((Label)sender).Width - 8, 21), 21));
                e.Graphics.DrawImage(bitmap, 0, 0, bitmap.Width, bitmap.Height);
                e.Graphics.DrawString(((Label)sender).Text, new Font("黑体", 10.5f), new SolidBrush(Color.Black), (float)((((Label)sender).Width - size.Width) / 2 - 4), (float)((((Label)sender).Height - size.Height) / 2 - 1));

                graphics.Dispose();
                bitmap.Dispose();
            }
            else
            {
                Bitmap bitmap = new Bitmap(200, 50);
                Graphics graphics = Graphics.FromImage(bitmap);
                Font font = new Font("黑体", 10.5f);
                Size size = ImageClass.getTextSize(graphics, ((Label)sender).Text, font);
                // Same ring in light grey, with grey text, for chips locked by a finished or
                // audited game.
                graphics.DrawPath(new Pen(Color.LightGray), this.getRetPath(new Rectangle(0, 1, ((Label)sender).Width - 6, 23), 23));
                graphics.FillPath(new SolidBrush(Color.White), this.getRetPath(new Rectangle(1, 2, ((Label)sender).Width - 8, 21), 21));
                e.Graphics.DrawImage(bitmap, 0, 0, bitmap.Width, bitmap.Height);
                e.Graphics.DrawString(((Label)sender).Text, new Font("黑体", 10.5f), new SolidBrush(Color.Gray), (float)((((Label)sender).Width - size.Width) / 2 - 4), (float)((((Label)sender).Height - size.Height) / 2 - 1));

                graphics.Dispose();
                bitmap.Dispose();
            }
            // Lowered again so that getRetPath calls from elsewhere build the rounded rectangle.
            choosedTagRefresh = false;
        }

        /// <summary>
        /// Closes the form, which runs MakePack_New_FormClosing.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Saves the details: requires a published game, binds the chosen book, settles the sign
        /// code for the selected activity, then sends the tags through PubTag. Any exception is
        /// swallowed.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                // Turns off the book prompts until initContribute turns them on again after the
                // reload.
                this.isChangeBook = false;
                saveAddShow = true;
                // Nothing can be saved before the game has a server id.
                if (webindex == null || webindex.Length == 0 || webindex == "-1" || webindex == "")
                {
                    MessageBox.Show("您尚未发布过作品呢，请先发布一下吧！");
                    return;
                }
                // Binds the book only when both a partner and a book other than "none" are chosen.
                if (this.cboBookFrom.SelectedIndex != -1 && this.cboBookFrom.SelectedIndex != 0 && this.cboBooks.SelectedIndex != -1 && this.cboBooks.SelectedIndex != 0)
                    this.function.addBook(Convert.ToInt32(this.bookIDs[this.cboBooks.SelectedIndex]), Convert.ToInt32(webindex),
                        this.hadBook);//绑定书籍
                // With no activity needing a sign code, any stored code is cleared.
                if (this.signEnActivity.Count == 0)
                {
                    TempVar.Pdata.sign_encode = "";
                    this.PubTag(this.worldText);
                }
                else
                {
                    // Set when the chosen activity needs a sign code.
                    bool yesOrno = false;
                    foreach (string item in signEnActivity)
                    {
                        if (item == this.cboActivity.Text)
                        {
                            yesOrno = true;
                            // label17 is empty before any check is run: the code is entered but
                            // unchecked, so the details tab is shown again.
                            if (this.signEncodeText.Text != "" && this.label17.Text == "")
                            {
                                // noCheck is only set here.
                                noCheck = true;
                                TabClick(this.label_tab1, null);
                            }
                            else if (this.signEncodeText.Text == "" || this.label17.Text == "没有填写报名码呀！")
                                MessageBox.Show("还没填写活动报名码哦。", "提示");
                            else if (!this.bmIsRightPanel.Visible || this.label17.Text == "报名码无效哦！")
                                MessageBox.Show("活动与活动报名码不匹配或活动报名码有误哦。", "提示");
                            else if (this.label17.Text == "报名码有效呢！")
                            {
                                // The code is stored only when the last check reported it valid;
                                // these label17 texts must match those set in checkButton_Click.
                                TempVar.Pdata.sign_encode = this.signEncodeText.Text;
                                function.bmNumber();
                            }
                            break;
                        }
                    }
                    // Activities without a sign code clear any stored code.
                    if (!yesOrno)
                        TempVar.Pdata.sign_encode = "";
                    // Runs after the loop in every branch; the branches above differ only in the
                    // sign code kept and the messages shown.
                    this.PubTag(this.worldText);
                }
            }
            catch { }
        }

        /// <summary>
        /// Sends the chosen activity and tags through the helper, unhooks the tile handlers added
        /// by initContribute and reloads the details panel from the server.
        /// </summary>
        public void PubTag(WorldText[] wTL)
        {
            // The helper reads the activity from here when it saves.
            this.function.activitys = this.cboActivity.Text;

            // Sends the tags using the helper's own state, including function.worlds.
            this.function.addTag();
            // Removes the handlers added in initContribute, so the reload below attaches them only
            // once.
            foreach (var item in wTL)
            {
                item.worldImageLabel.Click -= World_Click;
                item.worldTextLabel.Click -= World_Click;
                item.Click -= World_Click;
            }
            // Cleared after the save; the reload rebuilds it from the server.
            this.checkBoxCheckedText.Clear();
            this.function.tag_list = "";
            // Clearing tagBind makes the following TabClick run initContribute again.
            this.tagBind = false;
            // Passing the tab label runs the same path as a user click on the details tab.
            this.TabClick(this.label_tab1, null);
        }

        /// <summary>
        /// Opens page 64 of the site helper.
        /// </summary>
        private void lab_Explain_Click(object sender, EventArgs e)
        {
            WebClass.JumpTo6RWeb(64, this.Handle, "");
        }

        /// <summary>
        /// Reloads the book list for the partner just selected.
        /// </summary>
        private void cboBookFrom_SelectedIndexChanged(object sender, EventArgs e)
        {
            getAllServerBooks();
        }

        /// <summary>
        /// Binds the chosen book: after confirmation, looks up its world and tags from the server
        /// rows, locks the world tiles and replaces the chosen tags with the book's, up to four.
        /// </summary>
        private void cboBooks_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Does nothing while no book is selected or while loading and saving have turned
                // prompts off.
                if (this.cboBooks.SelectedIndex < 0 || !this.isChangeBook)
                    return;
                // Choosing "none" while unbinding is still allowed unlocks the world tiles and
                // clears their locked look.
                if ((this.cboBooks.SelectedIndex == 0 || !this.isChangeBook) && this.rabNoBook.Enabled)
                {
                    this.panelWorlds.Enabled = true;
                    foreach (var item in this.worldText)
                    {
                        item.IsOver = false;
                        item.Refresh();
                    }
                    return;
                }
                string show = "";
                // The first warning appears only while the tiles are unlocked, i.e. before any
                // book was bound.
                if (this.panelWorlds.Enabled)
                {
                    show = "选择小说之后便不能取消选择，同时将会绑定对应的世界和标签，\r\n" +
                                                    "世界不能在随意更改，只能通过选择小说来修改对应的世界，\r\n" +
                                                    "并且保存后不能取消选择小说，是否确定选择此本小说？";
                    if (DialogResult.No == MessageBox.Show(show, "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk))
                    {
                        this.cboBooks.SelectedIndex = 0;
                        return;
                    }
                }
                // The world name stays empty if no world row has the book's main_tid.
                string worldName = "";
                string tagsName = "";
                // bookHash has no row for "none", so the selected index is reduced by one: index 2
                // reads bookHash[1].
                foreach (var item in this.worldHash)
                    if (item["tid"].ToString() == this.bookHash[this.cboBooks.SelectedIndex - 1]["main_tid"].ToString())
                    {
                        worldName = item["tname"].ToString();
                        break;
                    }
                // sub_tids is a comma-separated id list; each id found in tagHash becomes a name,
                // and unknown ids are skipped.
                string[] tagsId = this.bookHash[this.cboBooks.SelectedIndex - 1]["sub_tids"].ToString().Split(',');
                // Names are collected as ",a,b" and the leading comma is removed below.
                foreach (string item in tagsId)
                {
                    foreach (var item2 in this.tagHash)
                        if (item2["tid"].ToString() == item)
                        {
                            tagsName += "," + item2["tname"].ToString();
                            break;
                        }
                }
                // Turns ",a,b" into "a,b".
                if (tagsName != "")
                    tagsName = tagsName.Remove(0, 1);
                // The second confirmation appears only when a world or tags were already set,
                // since those will be replaced.
                if (this.world != "" || this.writertags != "")
                {
                    show = "小说将自动绑定世界:" + worldName + "\r\n" +
                            "及标签:" + tagsName + "\r\n" +
                            "是否确定选择？";
                    if (DialogResult.No == MessageBox.Show(show, "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk))
                    {
                        this.cboBooks.SelectedIndex = 0;
                        return;
                    }
                }
                // Disabled first, so the matching tile below always gets the locked look and
                // worldClick is left unchanged.
                this.panelWorlds.Enabled = false;
                this.world = worldName;
                // Every other tile is cleared, so only the book's world shows as selected.
                foreach (var item in this.worldText)
                {
                    if (item.name == this.world)
                    {
                        this.function.worlds = item.name;
                        if (!this.panelWorlds.Enabled)
                        {
                            item.IsSelect = true;
                            item.IsOver = true;
                            item.Refresh();
                        }
                        else
                        {
                            item.IsSelect = true;
                            item.IsOver = false;
                            this.worldClick = item;
                            item.Refresh();
                        }
                    }
                    else
                    {
                        item.IsSelect = false;
                        item.IsOver = false;
                        item.Refresh();
                    }
                }

                // New chip labels replace the old ones; the old ones are dropped from the panel by
                // the Controls.Clear below.
                for (int i = 0; i < this.labelCheckedText.Length; i++)
                {
                    this.labelCheckedText[i] = new Label();
                    this.labelCheckedText[i].Width = 65;
                    this.labelCheckedText[i].Height = 27;
                    this.labelCheckedText[i].Font = new Font("黑体", 10f);
                    this.labelCheckedText[i].TextAlign = ContentAlignment.MiddleCenter;
                    this.labelCheckedText[i].MouseClick += labelCheckedText_MouseClick;
                    this.labelCheckedText[i].MouseEnter += labelCheckedText_MouseEnter;
                    this.labelCheckedText[i].MouseLeave += labelCheckedText_MouseLeave;
                    this.labelCheckedText[i].Paint += labelCheckedText_Paint;
                }

                // The book's tags replace the user's; at most the first four names are applied.
                this.writertags = tagsName;
                this.temptags = this.writertags.Split(new char[]{','});
                this.checkBoxCheckedText.Clear();
                foreach (CheckBox item in this.checkBox)
                    item.Checked = false;
                // Unticks all boxes first, then ticks those named by the book.
                for (int i = 0; i < this.temptags.Length && i < 4; i++)
                {
                    if (this.temptags[i] != "")
                    {
                        foreach (CheckBox item in this.checkBox)
                        {
                            if (item.Text == this.temptags[i])
                            {
                                item.Checked = true;
                                this.checkBoxCheckedText.Add(item.Text);
                            }
                        }
                    }
                }
                // Same chip rebuild and layout as in signEcBindAc.
                this.panelCheckedTag.Controls.Clear();
                int labelIndex = 0;
                foreach (string item in this.checkBoxCheckedText)
                {
                    this.labelCheckedText[labelIndex].Text = item;
                    if (item.Length > 3)
                    {
                        foreach (char ch in item)
                        {
                            if ((ch <= 122 && ch >= 97) || (ch >= 65 && ch <= 90))
                            {
                                countEnglish += 1;
                            }
                            else if (ch >= 48 && ch <= 57)
                            {
                                countNumber += 1;
                            }
                            else
                            {
                                countChinese += 1;
                            }
                        }
                        labelCheckedText[labelIndex].Width = (countEnglish + countNumber + countChinese * 2) * 7 + 25;
                        countEnglish = 0;
                        countNumber = 0;
                        countChinese = 0;
                    }
                    this.panelCheckedTag.Controls.Add(this.labelCheckedText[labelIndex]);
                    labelIndex++;
                }
                // Same single-row layout as in signEcBindAc.
                for (int i = 0; i < this.labelCheckedText.Length; i++)
                {
                    if (i == 0)
                        this.labelCheckedText[i].Location = new Point(0, 3);
                    else
                        this.labelCheckedText[i].Location = new Point(this.labelCheckedText[i - 1].Location.X + this.labelCheckedText[i - 1].Width + 10, this.labelCheckedText[i - 1].Location.Y);
                    this.labelCheckedText[i].Refresh();
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Draws the light grey outline around the tag area. It is wired to panelTagBorder, using
        /// the path sized from panelTag.
        /// </summary>
        private void paintPanelTextMessage(object sender, PaintEventArgs e)
        {
            // The 600x225 bitmap is larger than the panel, so the whole outline fits before it is
            // copied.
            Bitmap bitmap = new Bitmap(600, 225);
            Graphics newGraphics = Graphics.FromImage(bitmap);
            newGraphics.DrawPath(Pens.LightGray, this.roundedRect3);
            e.Graphics.DrawImage(bitmap, 0, 0, bitmap.Width, bitmap.Height);
            newGraphics.Dispose();
            bitmap.Dispose();
        }

        /// <summary>
        /// Sends the sign code to the server and shows the result in label17 and the mark.
        /// btnOk_Click compares against these label texts, so they must change together.
        /// </summary>
        private void checkButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Makes the mark visible; bmRight decides what it draws.
                this.bmIsRightPanel.Visible = true;
                string sign = this.signEncodeText.Text;
                // The signature covers action and sign_encode only; the URL carries an empty uid.
                IList<SortObject> plist = new List<SortObject>();
                plist.Add(new SortObject("action", "check_sign_encode"));
                plist.Add(new SortObject("sign_encode", sign));
                ((List<SortObject>)plist).Sort(new SortComparer());
                String signSource = "";
                for (int i = 0; i < plist.Count; i++)
                {
                    if (i != 0)
                        signSource += "&" + plist[i].Key + "=" + plist[i].Value;
                    else
                        signSource += plist[i].Key + "=" + plist[i].Value;
                }
                //加发送网络
                string url = "action=check_sign_encode" + "&uid=" + "" + "&sign_encode=" + sign;
                // The request is sent even for an empty code; that case is handled after the
                // reply.
                string serverUrl = TempVar.baseurl + url + "&sign=" + makeMd5(signSource);
                string Post = MelvoBex.Root.WebClass.requestURL(serverUrl);
                Hashtable result = MelvoBex.Root.WebClass.jsonToHash(Post);
                // An empty code is reported as missing, whatever the server replied.
                if (this.signEncodeText.Text == "")
                {
                    this.bmRight = 0;
                    this.bmIsRightPanel.Refresh();
                    this.label17.Text = "没有填写报名码呀！";
                    this.label17.ForeColor = Color.DarkGray;
                    return;
                }
                // A reply without status throws and shows the network or login message.
                if (result["status"].ToString() == "1")
                {
                    this.bmRight = 1;
                    this.bmIsRightPanel.Refresh();
                    this.label17.ForeColor = Color.DarkGray;
                    this.label17.Text = "报名码有效呢！";
                }
                else
                {
                    this.bmRight = 0;
                    this.bmIsRightPanel.Refresh();
                    this.label17.Text = "报名码无效哦！";
                    this.label17.ForeColor = Color.DarkGray;
                }
            }
            catch
            {
                // Network, parsing or missing-status failures all end up here.
                MessageBox.Show("验证失败，请检查您的网络或登录状态→_→");
            }
        }

        /// <summary>
        /// Draws the result of the last sign-code check; nothing is drawn before the first check.
        /// </summary>
        private void bmIsRightPanel_paint(object sender, PaintEventArgs e)
        {
            // 1 means valid and 0 invalid, as set by checkButton_Click.
            if (bmRight == 1)
            {
                e.Graphics.DrawImage(this.i4, 0, 0, i4.Width, i4.Height);
            }
            else if (this.bmRight == 0)
            {
                e.Graphics.DrawImage(this.i5, 0, 0, i5.Width, i5.Height);
            }
        }

        /// <summary>
        /// Draws the check button: background colour with grey text when disabled, orange when
        /// hovered, light grey otherwise. The 53x28 bitmap matches the label size.
        /// </summary>
        private void checkLabel_Paint(object sender, PaintEventArgs e)
        {
            Point location = new Point(0, 0);
            // The rounded path is drawn into an offscreen bitmap first and then copied onto the
            // label.
            Bitmap bitmap = new Bitmap(53, 28);
            Graphics graphics = Graphics.FromImage(bitmap);
            // Follows checkUnEnabel, not checkLabel.Enabled, so both must be updated together.
            if (this.checkUnEnabel)
            {
                Font font = new Font("黑体", 11);
                Size size = ImageClass.getTextSize(graphics, ((Label)sender).Text, font);
                graphics.FillPath(new SolidBrush(Color.FromArgb(247, 248, 250)), this.roundedRect6);
                e.Graphics.DrawImage(bitmap, 0, 0, bitmap.Width, bitmap.Height);
                e.Graphics.DrawString(((Label)sender).Text, new Font("黑体", 11), new SolidBrush(Color.DarkGray), (((Label)sender).Width - size.Width) / 2 - 4, (((Label)sender).Height - size.Height) / 2 - 1);
            }
            else
            {
                // checkMovein is set by the enter and leave handlers below.
                if (this.checkMovein)
                {
                    Font font = new Font("黑体", 11);
                    Size size = ImageClass.getTextSize(graphics, ((Label)sender).Text, font);
                    graphics.FillPath(new SolidBrush(Color.FromArgb(255, 172, 40)), this.roundedRect6);
                    e.Graphics.DrawImage(bitmap, 0, 0, bitmap.Width, bitmap.Height);
                    e.Graphics.DrawString(((Label)sender).Text, new Font("黑体", 11), new SolidBrush(Color.White), (((Label)sender).Width - size.Width) / 2 - 4, (((Label)sender).Height - size.Height) / 2 - 1);
                }
                else
                {
                    Font font = new Font("黑体", 11);
                    Size size = ImageClass.getTextSize(graphics, ((Label)sender).Text, font);
                    graphics.FillPath(new SolidBrush(Color.LightGray), this.roundedRect6);
                    graphics.DrawPath(Pens.LightGray, this.roundedRect6);
                    e.Graphics.DrawImage(bitmap, 0, 0, bitmap.Width, bitmap.Height);
                    e.Graphics.DrawString(((Label)sender).Text, new Font("黑体", 11), new SolidBrush(Color.FromArgb(43,43,43)), (((Label)sender).Width - size.Width) / 2 - 4, (((Label)sender).Height - size.Height) / 2 - 1);
                }
            }
            graphics.Dispose();
            bitmap.Dispose();
        }

        /// <summary>
        /// Clears the hover look and repaints.
        /// </summary>
        private void checkLabel__MouseLeave(object sender, EventArgs e)
        {
            this.checkMovein = false;
            this.checkLabel.Refresh();
        }

        /// <summary>
        /// Sets the hover look and repaints.
        /// </summary>
        private void checkLabel__MouseEnter(object sender, EventArgs e)
        {
            this.checkMovein = true;
            this.checkLabel.Refresh();
        }

        /// <summary>
        /// Any edit clears the last check result, so btnOk_Click sees an empty label17 and asks for
        /// a new check.
        /// </summary>
        private void baomingText_TextChanged(object sender, EventArgs e)
        {
            this.label17.Text = "";
            this.bmIsRightPanel.Visible = false;
        }

        /// <summary>
        /// Enables the sign-code input only for activities that need a code; a finished game leaves
        /// it untouched.
        /// </summary>
        private void cboActivity_TextChanged(object sender, EventArgs e)
        {
            if (!this.isEnd)
            {
                // Each entry that does not match disables the input until a match re-enables it
                // and stops the loop. With no sign activities at all, nothing changes.
                foreach (string item in signEnActivity)
                {
                    if (item == this.cboActivity.Text)
                    {
                        this.label18.ForeColor = Color.Black;
                        this.signEncodeText.Enabled = true;
                        this.checkLabel.Enabled = true;
                        this.checkUnEnabel = false;
                        this.checkLabel.Refresh();
                        break;
                    }
                    else
                    {
                        // Also hides the mark and clears the text, so a result from another
                        // activity does not carry over.
                        this.label18.ForeColor = Color.DarkGray;
                        this.checkLabel.Enabled = false;
                        this.checkUnEnabel = true;
                        this.checkLabel.Refresh();
                        this.signEncodeText.Enabled = false;
                        bmIsRightPanel.Visible = false;
                        this.label17.Text = "";
                    }
                }
            }
        }

        /// <summary>
        /// Wired only to the "yes" radio; it runs on both checking and unchecking, since checking
        /// "no" unchecks "yes".
        /// </summary>
        private void radioButton1_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rabYesBook.Checked)
            {
                // A disabled radio (locked game) keeps both lists disabled even though it is
                // checked.
                if (this.rabYesBook.Enabled)
                {
                    this.cboBookFrom.Enabled = true;
                    this.cboBooks.Enabled = true;
                }
                else
                {
                    this.cboBookFrom.Enabled = false;
                    this.cboBooks.Enabled = false;
                }
                this.lblBookForm.ForeColor = Color.FromArgb(43, 43, 43);
                this.lblBook.ForeColor = Color.FromArgb(43, 43, 43);
            }
            else
            {
                // Choosing "no" sets the book back to "none" and unlocks the world tiles.
                foreach (var item in this.worldText)
                {
                    item.IsOver = false;
                    item.Refresh();
                }
                // Selecting "none" also fires cboBooks_SelectedIndexChanged.
                this.cboBooks.SelectedIndex = 0;
                this.panelWorlds.Enabled = true;
                this.lblBookForm.ForeColor = Color.DarkGray;
                this.cboBookFrom.Enabled = false;
                this.lblBook.ForeColor = Color.DarkGray;
                this.cboBooks.Enabled = false;
            }
        }

        /// <summary>
        /// Opens the book search page.
        /// </summary>
        private void lblBookTip_Click(object sender, EventArgs e)
        {
            WebClass.openNetwork("http://www.gameportal.example/book/search", this.Handle);
        }

        /// <summary>
        /// Stores the list and refills the grid from it.
        /// </summary>
        private void initCheck(List<DataItem> filelist)
        {
            this.filelist = filelist;
            this.PackWarrayFileList_Load();//填充waryfileList
        }
        /// <summary>
        /// Shows errors first and warnings after, each group in scan order, by binding a list of
        /// FileData rows to the grid.
        /// </summary>
        private void PackWarrayFileList_Load()
        {
            try
            {
                IList<FileData> neolist = new List<FileData>();
                if (this.filelist != null)
                {
                    // Two passes over the same list put every error before every warning.
                    foreach (var item in this.filelist)
                    {
                        if (item.isRed)
                        {
                            neolist.Add(new FileData(item.file, item.isRed, item.msg, item.mapId, item.itemIndex));
                        }
                    }
                    // Second pass adds the warnings in their original order.
                    foreach (var item in this.filelist)
                    {
                        if (!item.isRed)
                        {
                            neolist.Add(new FileData(item.file, item.isRed, item.msg, item.mapId, item.itemIndex));
                        }
                    }
                }
                // The grid columns find their values through their DataPropertyName, which must
                // match the FileData property names.
                this.dataGridView1.DataSource = neolist;
            }
            catch
            {

            }
        }

        /// <summary>
        /// Jumps to the source of a check entry: a plain file opens its folder, and a story-tree
        /// entry selects its map node and event in the main window.
        /// </summary>
        private void dataGridView1_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (this.dataGridView1.SelectedRows == null || this.dataGridView1.SelectedRows.Count < 1)
                return;
            // Only rows whose mapId text contains "剧情树:" (story tree:) can be opened.
            if (!this.dataGridView1.SelectedRows[0].Cells["mapId"].Value.ToString().Contains("剧情树:"))
                return;
            // Removing the prefix must leave an integer, e.g. "剧情树:12" gives 12.
            int mapId = Convert.ToInt32(this.dataGridView1.SelectedRows[0].Cells["mapId"].Value.ToString().Replace("剧情树:", ""));
            int itemIndex = (int)this.dataGridView1.SelectedRows[0].Cells["itemIndex"].Value;
            // -2 in either field marks a row with no place to open.
            if (mapId == -2 || itemIndex == -2)
                return;
            // -1 in both fields marks a file, so the folder from FileClass.getFilePath under the
            // project path is opened.
            if (mapId == -1 && itemIndex == -1)
            {
                // The file column holds the path relative to the project, with the project path
                // removed by FileData.
                string path = FileClass.getFilePath(this.dataGridView1.SelectedRows[0].Cells["file"].Value.ToString());
                WebClass.openNetwork(TempVar.Pdata.Project_path + "\\" + path, IntPtr.Zero);
            }
            else
            {
                // Searches the story tree from its first root for the map id and selects it.
                TreeNode node = TempVar.MainForm.storyTree.function.FindNode(TempVar.MainForm.storyTree.treeView1.Nodes[0], mapId);
                TempVar.MainForm.storyTree.treeView1.SelectedNode = node;
                TempVar.MainForm.storyTree.function.setDefaultColor();
                // Hard maps and easy maps keep their events in different lists.
                if (((MapInfo)node.Tag).IsHard)
                {
                    // The flag is raised only while the selection is cleared; the index is set
                    // after it is lowered.
                    TempVar.MainForm.eventPanel.eventListHard.function.isSelectIng = true;
                    TempVar.MainForm.eventPanel.eventListHard.SelectedItem = null;
                    TempVar.MainForm.eventPanel.eventListHard.function.isSelectIng = false;
                    TempVar.MainForm.eventPanel.eventListHard.SelectedIndex = itemIndex;
                }
                else
                {
                    TempVar.MainForm.eventPanel.eventListEasy2.function.isSelecting = true;
                    TempVar.MainForm.eventPanel.eventListEasy2.SelectedItem = null;
                    TempVar.MainForm.eventPanel.eventListEasy2.function.isSelecting = false;
                    TempVar.MainForm.eventPanel.eventListEasy2.SelectedIndex = itemIndex;
                }
            }
        }

        /// <summary>
        /// Forwards the cell hover to the helper, which handles the tooltip.
        /// </summary>
        private void dataGridView1_MouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            // Returns while function is still null, as it is between InitializeComponent and its
            // assignment in the constructor.
            if (function == null) return;
            function.dataGridView1MouseEnter(sender, e);
        }

        /// <summary>
        /// Hides the tooltip when the pointer leaves a cell.
        /// </summary>
        private void dataGridView1_MouseLeave(object sender, DataGridViewCellEventArgs e)
        {
            this.toolTipCheck.Hide(this.dataGridView1);
        }

        /// <summary>
        /// Starts the upload polling, then asks the helper to pack and publish.
        /// </summary>
        private void btn_Publish_Click(object sender, EventArgs e)
        {
            lblPublish.Refresh();
            // The timer has no Interval set in the designer, so it ticks at the default 100 ms and
            // polls checkUpFileStatus.
            this.timerUpFile.Start();
            // Runs after the timer has started, so the first status poll can come while packing is
            // still running.
            this.function.Pack();
        }

        /// <summary>
        /// After publishing, checks whether the game has tags on the server and, if none, offers to
        /// open the details tab.
        /// </summary>
        public void PublishTag()
        {
            string gindex = webindex;
            // Runs even when webindex is "-1", with that value sent as gindex.
            if (gindex != "")
            {
                IList<SortObject> plist = new List<SortObject>();
                plist.Add(new SortObject("action", "get_game_tags"));
                plist.Add(new SortObject("uid", TempVar.uInfo.UID.ToString()));
                plist.Add(new SortObject("gindex", gindex));
                ((List<SortObject>)plist).Sort(new SortComparer());
                String signSource = "";
                for (int i = 0; i < plist.Count; i++)
                {
                    if (i != 0)
                        signSource += "&" + plist[i].Key + "=" + plist[i].Value;
                    else
                        signSource += plist[i].Key + "=" + plist[i].Value;
                }
                //加发送网络
                string url = "action=get_game_tags" + "&uid=" + TempVar.uInfo.UID + "&gindex=" + gindex;
                string serverUrl = baseUrl + url + "&sign=" + makeMd5(signSource);
                string Post = MelvoBex.Root.WebClass.requestURL(serverUrl);
                Hashtable result = MelvoBex.Root.WebClass.jsonToHash(Post);
                // A missing status or status "0" counts as no tags; isBindTag is not cleared for
                // other replies.
                if (result["status"] == null || result["status"].ToString() == "0")
                {
                    this.isBindTag = true;
                }
                // Also fires when isBindTag was set earlier and never cleared.
                if (this.isBindTag)
                {
                    // OK opens the details tab and clears the flag; Cancel draws a marker on the
                    // details tab.
                    DialogResult resBinTag = MessageBox.Show("检测到您的作品可能没有填写作品详情呢，\n是否去立即填写？", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk);
                    if (resBinTag == DialogResult.OK)
                    {
                        this.TabClick(this.label_tab1, null);
                        isBindTag = false;
                    }
                    else if (resBinTag == DialogResult.Cancel)
                    {
                        // Drawn once through CreateGraphics, so the next repaint of the tab
                        // removes the marker.
                        Graphics g = this.label_tab1.CreateGraphics();
                        g.DrawImage(Properties.Resources.no_tag, new Point(138, 18));
                    }
                }
            }
        }

        /// <summary>
        /// Each tick asks the helper for the upload status.
        /// </summary>
        private void timerUpFile_Tick(object sender, EventArgs e)
        {
            this.function.checkUpFileStatus();
        }

        /// <summary>
        /// Wired to the general-edition radio; it fires when either edition is chosen, since one
        /// unchecks the other.
        /// </summary>
        private void radio_YesOrNo_Checked(object sender, EventArgs e)
        {
            this.function.getTarget();
        }

        /// <summary>
        /// Lets the helper stop its work thread when the dialog closes.
        /// </summary>
        private void MakePack_New_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.function.disopseThread();
        }

        /// <summary>
        /// Removes null entries in place, walking backwards so removals do not shift the entries
        /// not yet visited. [a,null,b,null] becomes [a,b].
        /// </summary>
        private static void ListToSimple(List<FileActive> list)
        {
            // Starting at Count - 1 handles an empty list without entering the loop.
            int i = list.Count - 1;
            while (i >= 0)
            {
                if (list[i] == null)
                {
                    list.RemoveAt(i);
                }
                i--;
            }
        }
        /// <summary>
        /// Adds one project file to the list, skipping empty names, directories and duplicates by
        /// full path; a missing file is still added but also recorded in missedProjFiles.
        /// </summary>
        private static void addFA(String path, FileName fn, List<FileActive> list)
        {
            // An empty name adds nothing and records nothing.
            if (fn.name == "") return;
            FileActive fa = new FileActive(fn, path);
            // A path that is a directory is skipped without being recorded as missing.
            if (Directory.Exists(fa.filePath))
            {
                return;
            }
            // Missing files are recorded before the duplicate test, so the same missing file can
            // be recorded more than once.
            if (!File.Exists(fa.filePath))
            {
                MakePack_New_F.missedProjFiles.Add(fa.objectname);
            }
            // Duplicates are found by comparing full paths, linearly over the list.
            foreach (FileActive item in list)
                if (item.filePath == fa.filePath)
                    return;
            list.Add(fa);
        }
        /// <summary>
        /// Same as the overload above but from a relative path; web entries skip the directory and
        /// existence checks entirely.
        /// </summary>
        private static void addFA(String Path, Boolean web, List<FileActive> list)
        {
            if (Path == "") return;
            FileActive fa = new FileActive(Path, web);
            // Web entries are added even though no local file exists for them.
            if (!web && Directory.Exists(fa.filePath))
            {
                return;
            }
            if (!web && !File.Exists(fa.filePath))
            {
                MakePack_New_F.missedProjFiles.Add(fa.objectname);
            }
            foreach (FileActive item in list)
                if (item.filePath == fa.filePath)
                    return;
            list.Add(fa);
        }
        #endregion

        /// <summary>
        /// One row of the check grid; the property names match the columns' DataPropertyName
        /// values.
        /// </summary>
        public class FileData
        {
            private bool isRed_1;
            private string file_1;
            private string msg_1;
            private Image image_1;
            private string mapId_1;
            private int itemIndex_1;
            public bool isRed { get => isRed_1; set => isRed_1 = value; }
            public Image image { get => image_1; set => image_1 = value; }
            public string file { get => file_1; set => file_1 = value; }
            public string msg { get => msg_1; set => msg_1 = value; }
            public string mapId { get => mapId_1; set => mapId_1 = value; }
            public int itemIndex { get => itemIndex_1; set => itemIndex_1 = value; }

            /// <summary>
            /// Picks the red or the yellow warning image from the error flag and stores the path
            /// relative to the project.
            /// </summary>
            public FileData(string file, bool b, string m, string mapI, int itemI)
            {
                this.isRed = b;
                // The image column shows this picture, so errors and warnings are told apart by
                // icon.
                this.image = b ? Properties.Resources.warrayRed : Properties.Resources.warray;
                // Removes the project path wherever it occurs, leaving e.g. "\\img\\a.png".
                this.file = file.Replace(TempVar.ProjectPath, "");
                this.msg = m;
                this.mapId = mapI;
                this.itemIndex = itemI;
            }
        }

        

        /// <summary>
        /// One scan result. By default it carries no message, counts as a warning, has an empty
        /// mapId and an itemIndex of -1.
        /// </summary>
        public class DataItem
        {
            private string file_1;
            private string msg_1;
            private bool isRed_1;
            private string mapId_1;
            private int itemIndex_1;
            /// <summary>
            /// Only the file is required; the rest default to a plain warning with no map position.
            /// </summary>
            public DataItem(string f, string m = "", bool b = false, string mapI = "", int itemI = -1)
            {
                this.file = f;
                this.msg = m;
                this.isRed = b;
                this.mapId = mapI;
                this.itemIndex = itemI;
            }
            public string file { get => file_1; set => file_1 = value; }
            public string msg { get => msg_1; set => msg_1 = value; }
            public bool isRed { get => isRed_1; set => isRed_1 = value; }
            public string mapId { get => mapId_1; set => mapId_1 = value; }
            public int itemIndex { get => itemIndex_1; set => itemIndex_1 = value; }
        }

        /// <summary>
        /// A file to be packed: objectname is relative to the project and filePath is the absolute
        /// path built from it.
        /// </summary>
        public class FileActive
        {
            /// <summary>
            /// objectname is the folder prefix followed by the file name; the project path and a
            /// backslash are put in front to form filePath.
            /// </summary>
            public FileActive(FileName fn, String path)
            {
                this.objectname = path + fn.name;
                this.filePath = TempVar.ProjectPath + "\\" + objectname;
                // The web flag comes from the file name's type.
                this.IsWeb = fn.type == DataStructure.FileName.typeF.web;
            }
            /// <summary>
            /// The caller gives the relative path and the web flag directly.
            /// </summary>
            public FileActive(String Path, Boolean web)
            {
                this.objectname = Path;
                this.filePath = TempVar.ProjectPath + "\\" + Path;
                this.IsWeb = web;
            }
            public string objectname;
            public string filePath;
            public Boolean IsWeb;
        }

        #region
        /// <summary>
        /// Asks the helper to open the game.
        /// </summary>
        private void btnOpenGame_Click(object sender, EventArgs e)
        {
            function.openGame();
        }

        /// <summary>
        /// Draws every owner-drawn button label: orange with white text while the shared hover flag
        /// is set, otherwise a light fill with a grey outline. All of them use the outline cut from
        /// the publish label's size.
        /// </summary>
        private void btnPaint(object sender, PaintEventArgs e)
        {
            Point location = new Point(0, 0);
            // The 88x30 bitmap fits the 85x28 outline; all these labels are 88x31 in the designer.
            Bitmap bitmap = new Bitmap(88, 30);
            Graphics graphics = Graphics.FromImage(bitmap);
            // btnClick is shared, so any button label repainted while another is hovered also
            // draws in orange.
            if (this.btnClick)
            {
                Font font = new Font("黑体", 11);
                Size size = ImageClass.getTextSize(graphics, ((Label)sender).Text, font);
                graphics.FillPath(new SolidBrush(Color.FromArgb(255, 172, 40)), this.roundedRect1);
                e.Graphics.DrawImage(bitmap, 0, 0, bitmap.Width, bitmap.Height);
                e.Graphics.DrawString(((Label)sender).Text, new Font("黑体", 11), new SolidBrush(Color.White), (((Label)sender).Width - size.Width) / 2 - 4, (((Label)sender).Height - size.Height) / 2 - 1);
            }
            else
            {
                Font font = new Font("黑体", 11);
                Size size = ImageClass.getTextSize(graphics, ((Label)sender).Text, font);
                graphics.FillPath(new SolidBrush(Color.FromArgb(249,249,249)), this.roundedRect1);
                graphics.DrawPath(Pens.LightGray, this.roundedRect1);
                e.Graphics.DrawImage(bitmap, 0, 0, bitmap.Width, bitmap.Height);
                e.Graphics.DrawString(((Label)sender).Text, new Font("黑体", 11), new SolidBrush(Color.FromArgb(43,43,43)), (((Label)sender).Width - size.Width) / 2 - 4, (((Label)sender).Height - size.Height) / 2 - 1);
            }
            graphics.Dispose();
            bitmap.Dispose();
        }

        /// <summary>
        /// Clears the hover flag and repaints the label named by the sender's text.
        /// </summary>
        private void btnMouseLeave(object sender, EventArgs e)
        {
            this.btnClick = false;
            // The switch keys on the caption; a label whose text matches no case is not repainted.
            switch (((Label)sender).Text)
            {
                case "发布":
                    this.lblPublish.Refresh();
                    break;
                case "确定":
                    this.labelOk.Refresh();
                    break;
                case "取消":
                    this.labelCancel.Refresh();
                    break;
                case "打开":
                    this.lblOpenGame.Refresh();
                    break;
                case "默认":
                    this.lblDefault.Refresh();
                    break;
                case "复制地址":
                    this.lblCopyUrl.Refresh();
                    break;
            }
        }

        /// <summary>
        /// Sets the hover flag and repaints the hovered label on every mouse move.
        /// </summary>
        private void btnMouseMove(object sender, MouseEventArgs e)
        {
            // Set on each move, so the flag comes back after any other label cleared it.
            this.btnClick = true;
            switch (((Label)sender).Text)
            {
                case "发布":
                    this.lblPublish.Refresh();
                    break;
                case "确定":
                    this.labelOk.Refresh();
                    break;
                case "取消":
                    this.labelCancel.Refresh();
                    break;
                case "打开":
                    this.lblOpenGame.Refresh();
                    break;
                case "默认":
                    this.lblDefault.Refresh();
                    break;
                case "复制地址":
                    this.lblCopyUrl.Refresh();
                    break;
            }
        }

        /// <summary>
        /// Draws the light grey outline around the upload message box. It is wired to
        /// panelTextMessage and uses the path sized from lblMessage.
        /// </summary>
        private void paintPanelTagBorder(object sender, PaintEventArgs e)
        {
            Panel panel = (Panel)sender;
            Bitmap bitmap = new Bitmap(panel.Width, panel.Height);
            Graphics newGraphics = Graphics.FromImage(bitmap);
            newGraphics.DrawPath(Pens.LightGray, this.roundedRect2);
            e.Graphics.DrawImage(bitmap, 0, 0, bitmap.Width, bitmap.Height);
            newGraphics.Dispose();
            bitmap.Dispose();
        }

        /// <summary>
        /// Lets the user pick a JPEG cover. The full path is kept in lblWeb.Tag, and a shortened
        /// prefix that fits the box is shown in lblWeb.
        /// </summary>
        private void btnWeb_Click(object sender, EventArgs e)
        {
            int enNumber = 0;
            int cnNumber = 0;
            int otherNumber = 0;
            // Starts in the project folder and only lists .jpg files.
            OpenFileDialog file = new OpenFileDialog();
            file.Title = "选择图片";
            file.InitialDirectory = TempVar.ProjectPath;
            file.Filter = "图片文件|*.jpg";
            file.FilterIndex = 1;
            if (file.ShowDialog() == DialogResult.OK)
            {
                // Tag keeps the full path; only the shown Text is shortened.
                this.lblWeb.Tag = file.FileName;
                // Letters, digits and common path symbols count as half units and other characters
                // as whole units; the scan stops once the weight reaches 21.
                foreach (char item in this.lblWeb.Tag.ToString())
                {
                    if ((item <= 122 && item >= 97) || (item >= 65 && item <= 90))
                    {
                        enNumber += 1;
                    }
                    else if (item >= 48 && item <= 57)
                    {
                        cnNumber += 1;
                    }
                    else if (item == '\\' || item == '.' || item == ':' || item == '_' || item == '~' || item == '@' || item == '#' || item == '%' || item == '&' || item == '+' || item == '=' || item=='-' || item=='{' || item=='}')
                    {
                        // Path symbols are counted with the digits, so they share one half-unit
                        // total.
                        cnNumber += 1;
                    }
                    else
                    {
                        otherNumber += 1;
                    }
                    // Each half-unit total is divided separately, so 42 letters give 21 and stop
                    // the scan.
                    if (enNumber / 2 + cnNumber / 2 + otherNumber >= 21)
                    {
                        break;
                    }
                }
                // Shows the characters counted so far; a path that never reaches the limit is
                // shown in full.
                this.lblWeb.Text = this.lblWeb.Tag.ToString().Substring(0, enNumber + cnNumber + otherNumber);
            }

        }

        /// <summary>
        /// Selects the default cover; Tag gets the same word, so code that reads the path finds
        /// that word instead of a file.
        /// </summary>
        private void lblDefault_Click(object sender, EventArgs e)
        {
            this.lblWeb.Text = "默认";
            this.lblWeb.Tag = "默认";
        }

        /// <summary>
        /// Starts a window drag from a left press: releasing mouse capture and sending
        /// WM_NCLBUTTONDOWN (0xA1) with HTCAPTION (2) makes Windows move the borderless form as if
        /// its title bar were dragged.
        /// </summary>
        private void FormDrag_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                ReleaseCapture();
                // lParam is 0 because the drag takes the cursor position from the system.
                SendMessage(this.Handle, 0xA1, 0x2, 0);
            }
        }

        /// <summary>
        /// The tab strip acts as the title bar for dragging.
        /// </summary>
        private void panelBtn_MouseDown(object sender, MouseEventArgs e)
        {
            this.FormDrag_MouseDown(sender, e);
        }

        /// <summary>
        /// Draws the close icon at its natural size.
        /// </summary>
        private void panelClose_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.DrawImage(this.i2, 0, 0, i2.Width, i2.Height);
        }

        /// <summary>
        /// Closes the form; the refresh after Close still works on the control, since closing does
        /// not remove it right away.
        /// </summary>
        private void panelClose_MouseClick(object sender, MouseEventArgs e)
        {
            this.Close();
            this.panelClose.Refresh();
        }

        /// <summary>
        /// Builds an outline path for rect. While choosedTagRefresh is set it is a pill with two
        /// half-circle ends of diameter cornerRadius; otherwise a rectangle with arcs of diameter
        /// 2*cornerRadius at its four corners.
        /// </summary>
        public GraphicsPath getRetPath(Rectangle rect, int cornerRadius)
        {
            // The shape depends on a field rather than a parameter, so calls made during chip
            // painting get the pill shape.
            if (choosedTagRefresh)
            {
                GraphicsPath path = new GraphicsPath();
                // The left end sweeps 180 degrees from the bottom; with cornerRadius equal to the
                // height, as the chips use, it is a full half circle.
                path.AddArc(rect.X, rect.Y, cornerRadius, cornerRadius, 90, 180);
                path.AddLine(rect.X + cornerRadius, rect.Y, rect.Right - cornerRadius, rect.Y);
                path.AddArc(rect.X + rect.Width - cornerRadius, rect.Y, cornerRadius, cornerRadius, 270, 180);
                path.AddLine(rect.Right - cornerRadius, rect.Bottom, rect.X + cornerRadius, rect.Bottom);
                path.CloseFigure();
                return path;
            }
            else
            {
                // With radius 5 each corner arc fits a 10x10 box; the straight sides join the
                // arcs.
                GraphicsPath path = new GraphicsPath();
                // Starts at the top-left corner and goes clockwise, closing back at the start.
                path.AddArc(rect.X, rect.Y, cornerRadius * 2, cornerRadius * 2, 180, 90);
                path.AddLine(rect.X + cornerRadius, rect.Y, rect.Right - cornerRadius*2, rect.Y);
                path.AddArc(rect.X + rect.Width - cornerRadius * 2, rect.Y, cornerRadius * 2, cornerRadius * 2, 270, 90);
                path.AddLine(rect.Right, rect.Y+cornerRadius*2, rect.Right, rect.Y+rect.Height-cornerRadius*2);
                path.AddArc(rect.X + rect.Width - cornerRadius * 2, rect.Y+rect.Height - cornerRadius * 2, cornerRadius * 2, cornerRadius * 2, 0, 90);
                path.AddLine(rect.Right - cornerRadius*2, rect.Bottom, rect.X + cornerRadius*2, rect.Bottom);
                path.AddArc(rect.X, rect.Bottom - cornerRadius * 2, cornerRadius * 2, cornerRadius * 2, 90, 90);
                path.AddLine(rect.X, rect.Bottom - cornerRadius*2, rect.X, rect.Y + cornerRadius*2);
                path.CloseFigure();
                return path;
            }
        }

        /// <summary>
        /// Draws a plain light grey rectangle, 375x27, around the cover path box.
        /// </summary>
        private void panelWebBorder_paint(object sender, PaintEventArgs e)
        {
            Bitmap bitmap = new Bitmap(380, 30);
            Graphics newGraphics = Graphics.FromImage(bitmap);
            Point point1 = new Point(0, 0);
            Point point2 = new Point(375, 0);
            Point point3 = new Point(375, 27);
            Point point4 = new Point(0, 27);
            Point point5 = new Point(0, 0);
            Point[] curvePoints = { point1, point2, point3, point4, point5 };
            newGraphics.DrawLines(Pens.LightGray, curvePoints);
            e.Graphics.DrawImage(bitmap, 0, 0, bitmap.Width, bitmap.Height);
            newGraphics.Dispose();
            bitmap.Dispose();
        }

        /// <summary>
        /// The helper draws the border of the update-log box around the text box.
        /// </summary>
        private void paintPanelUpdateLog(object sender, PaintEventArgs e)
        {
            this.function.drawUpdateLogBorder(this.txtUpdateLog, e.Graphics);
        }

        /// <summary>
        /// The helper handles entering the log box; the designer puts the same prompt text in both
        /// its Text and Tag.
        /// </summary>
        private void txtUpdateLog_Enter(object sender, EventArgs e)
        {
            this.function.txtBox_Enter((TextBox)sender);
        }

        /// <summary>
        /// Copies the helper's current download URL to the clipboard.
        /// </summary>
        private void lblCopyUrl_Click(object sender, EventArgs e)
        {
            Clipboard.SetText(MakePack_New_F.downLoadUrl);
        }

        /// <summary>
        /// The helper handles leaving the log box.
        /// </summary>
        private void txtUpdateLog_Leave(object sender, EventArgs e)
        {
            this.function.txtBox_Leave((TextBox)sender);
        }

        /// <summary>
        /// Shared numeric-box handler from WindowClass.
        /// </summary>
        private void nudFlowerCount_Enter(object sender, EventArgs e)
        {
            WindowClass.numericUpDown_Enter(sender, e);
        }

        /// <summary>
        /// Shared by the two brackets and the pricing-guide text; opens page 73 of the site helper.
        /// </summary>
        private void label23_Click(object sender, EventArgs e)
        {
            WebClass.JumpTo6RWeb(73, this.Handle, "");
        }
        #endregion
    }
}
