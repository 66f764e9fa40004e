/*
 * Shows a dialog that lists the user's cloud projects and, for the selected project, its saved
 * versions, so a version can be downloaded into a local folder or opened as a game address. On
 * load it requests the project count and retries a failed or rejected reply, tracking the attempt
 * number in the task Tag. Each project selection stops the previous version request and starts a
 * new one, whose reply fills the version list and always appends a last-save row. Opening a
 * version asks for a folder and runs a modal download dialog, which closes this one only when the
 * download reports success. A search box selects projects by name, resuming after the last hit on
 * repeated searches.
 */
using MelvoBex.Root;
using DataStructure;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using RENVALOR.AsyncTask;
using RENVALOR.AsyncTaskEvent;

namespace MelvoBex.Dialog._9
{
    using Control = System.Windows.Forms.Control;

    public class CloudOpen : Form
    {
        /// <summary>
        /// Index in the project list where the next prefix search starts; set just past each hit
        /// and reset to 0 when the search box loses focus.
        /// </summary>
        private int searchIndex = 0;
        /// <summary>
        /// Project whose versions were last requested; the version reply handler reads its Guid and
        /// name when it builds rows, and the open action passes it on to the download dialog.
        /// </summary>
        private ProjectItem currentPI;
        /// <summary>
        /// Version rows for the current project, cleared on each new selection, filled by the
        /// version reply handler and then handed to the version list.
        /// </summary>
        private List<ProjectItem2> projectVerList = new List<ProjectItem2>();
        /// <summary>
        /// -1 never equals a real index or count, so the first selection event always runs.
        /// </summary>
        private int beforeIndex = -1;
        /// <summary>
        /// Item count of the project list when a selection was last handled; with beforeIndex it
        /// lets a reloaded list with the same selected index still trigger a fresh version request.
        /// </summary>
        private int totalIndex = -1;
        public CloudProjectItem cloudProjceItem1;
        private CloudProjectItemC cloudProjectItemC1;
        private Button btnOpen;
        private Button btnRun;
        private Panel panel2;
        private Panel panel3;
        private Label label1;
        private Label label2;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem toolOpen;
        private ToolStripMenuItem toolRun;
        public CheckBox cbhDownStory;
        private TextBox tBSearchProject;
        private PictureBox pictureBox1;
        /// <summary>
        /// Replaced by a new task on every project selection, after the old one is stopped.
        /// </summary>
        private AsyncFetchurlTask downVers = new AsyncFetchurlTask();
        /// <summary>
        /// Must equal the designer Text of tBSearchProject, or tBSearchProject_Enter will not clear
        /// the placeholder.
        /// </summary>
        private string showText = "搜索工程";
        /// <summary>
        /// Owns the lists and context menu created with it, and is disposed in Dispose.
        /// </summary>
        private IContainer components = null;

        public CloudOpen()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Sends the first count request; its Tag of 0 is the attempt number that reStart reads and
        /// increments.
        /// </summary>
        private void CloudOpen_Load(object sender, EventArgs e)
        {
            this.cloudProjceItem1.SetParent(this);
            AsyncFetchurlTaskCloud fetchurlTaskCloud = new AsyncFetchurlTaskCloud();
            fetchurlTaskCloud.eventError += new TaskEventHandler(this.aftDownProjectCount_eventError);
            fetchurlTaskCloud.eventSuccess += new TaskEventHandler(this.aftDownProjectCount_eventSuccess);
            fetchurlTaskCloud.Tag = 0;
            fetchurlTaskCloud.load(WebClass.BASE_CG_URL + "/interapi/project/v1/list/get_projectlist_count?sessionid=" + TempVar.uInfo.SessionId + "&source=0", "", false);
        }

        /// <summary>
        /// Parses the count reply and, on ret "1", gives the count to the project list; anything
        /// else is handed to reStart for another attempt.
        /// </summary>
        private void aftDownProjectCount_eventSuccess(TaskEvent t)
        {
            Hashtable reply = WebClass.jsonToHash(((TaskEventFetchurl)t).content.ToString());
            // A reply whose ret is not "1" goes down the same retry path as a network error.
            if (reply["ret"] != null && reply["ret"].ToString() == "1")
            {
                // The data field is itself JSON text and is parsed a second time to read count.
                int count = Convert.ToInt32(WebClass.jsonToHash(reply["data"].ToString())["count"].ToString());
                // A missing data or count field throws here rather than falling back to reStart.
                this.cloudProjceItem1.init(count);
            }
            else
                this.reStart(t);
        }

        private void aftDownProjectCount_eventError(TaskEvent t)
        {
            this.reStart(t);
        }

        /// <summary>
        /// Shared by the error and rejected-reply paths, so both count against the same limit of
        /// attempts.
        /// </summary>
        private void reStart(TaskEvent t)
        {
            // Checked before SessionId is read, since a logged-out session leaves uInfo null.
            if (TempVar.uInfo == null)
            {
                MessageBox.Show("连接中断，请重新登录打开", "提示");
                this.Close();
            }
            else
            {
                TaskEventFetchurl taskEventFetchurl = (TaskEventFetchurl)t;
                // Tag carries the attempt number, starting at 0 from CloudOpen_Load. Failures at
                // Tag 0, 1 and 2 retry with 1, 2 and 3; a failure at Tag 3 closes the dialog, so
                // at most four requests are sent.
                int attempt = Convert.ToInt32(taskEventFetchurl.Task.Tag.ToString());
                if (attempt >= 3)
                {
                    MessageBox.Show("网络连接异常，请重新打开", "提示");
                    this.Close();
                }
                else
                {
                    // Example: a failure at Tag 2 sends one more request with Tag 3, and a failure
                    // at that request shows the network message and closes.
                    int nextAttempt = attempt + 1;
                    // A new task is built for each retry with the same handlers, so every retry
                    // reply comes back through the same success and error checks.
                    AsyncFetchurlTaskCloud fetchurlTaskCloud = new AsyncFetchurlTaskCloud();
                    fetchurlTaskCloud.eventError += new TaskEventHandler(this.aftDownProjectCount_eventError);
                    fetchurlTaskCloud.eventSuccess += new TaskEventHandler(this.aftDownProjectCount_eventSuccess);
                    fetchurlTaskCloud.Tag = nextAttempt;
                    fetchurlTaskCloud.load(WebClass.BASE_CG_URL + "/interapi/project/v1/list/get_projectlist_count?sessionid=" + TempVar.uInfo.SessionId + "&source=0", "", false);
                }
            }
        }

        /// <summary>
        /// Runs whenever the project list selection changes; it switches the version list to the
        /// newly selected project.
        /// </summary>
        public void cloudProjceItem1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Returns early when logged out, or when both the selected index and the item count
            // match the last handled values.
            if (TempVar.uInfo == null || (this.beforeIndex == this.cloudProjceItem1.SelectedIndex && this.totalIndex == this.cloudProjceItem1.Items.Count))
                return;
            // The index and count are stored before any other check, so a later event with the
            // same values is ignored even if this call returns early.
            this.beforeIndex = this.cloudProjceItem1.SelectedIndex;
            this.totalIndex = this.cloudProjceItem1.Items.Count;
            // Items tagged "1" or "0" carry no ProjectItem; this test must run before the cast
            // below.
            if (((itemEx)this.cloudProjceItem1.SelectedItem).Tag.ToString() == "1" || ((itemEx)this.cloudProjceItem1.SelectedItem).Tag.ToString() == "0")
            {
                // Rows tagged "1" or "0" clear the version list and disable opening, with no
                // request sent.
                this.cloudProjectItemC1.Items.Clear();
                this.btnOpen.Enabled = false;
            }
            else
            {
                this.btnOpen.Enabled = true;
                // A fresh task per selection means the handlers only ever hear the request for the
                // project now selected.
                if (this.downVers != null)
                    this.downVers.stop();
                this.downVers = new AsyncFetchurlTask();
                int uid = TempVar.uInfo.UID;
                this.currentPI = (ProjectItem)((itemEx)this.cloudProjceItem1.SelectedItem).Tag;
                // A null project returns after the old task is stopped and before any handler is
                // attached, so no version request is made for it.
                if (this.currentPI == null)
                    return;
                this.projectVerList.Clear();
                this.cloudProjectItemC1.Items.Clear();
                // Handlers are attached before load so the reply is delivered to them.
                this.downVers.eventSuccess += new TaskEventHandler(this.downVers_eventSuccess);
                this.downVers.eventError += new TaskEventHandler(this.downVers_eventError);
                this.downVers.load(TempVar.base66Url + "api/common/versions?guid=" + this.currentPI.Guid, false, false, "");
            }
        }

        /// <summary>
        /// Builds the version rows from the reply; when status is missing, the version list stays
        /// as the selection handler cleared it.
        /// </summary>
        private void downVers_eventSuccess(TaskEvent t)
        {
            Hashtable hashtable = WebClass.jsonToHash(((TaskEventFetchurl)t).content);
            if (hashtable["status"] != null)
            {// 找到状态
                int status = (int)WebClass.JPropertyToObj(hashtable["status"], typeof(int));
                // Only status 1 has records to parse; any other status still gets the last-save
                // row below.
                if (status == 1)
                {
                    // The version data is flattened into one text by stripping brackets and line
                    // breaks, with "," appended so every record ends in "},". For example
                    // `{"version":"2"},{"version":"3"}` becomes
                    // `{"version":"2"},{"version":"3"},`, which splits into two records lacking
                    // their closing brace and one empty piece that is skipped.
                    string records = hashtable["data"].ToString().Replace("{[", "").Replace("]}", "").Replace("[", "").Replace("]", "").Replace("\r\n", "") + ",";
                    foreach (string input in Regex.Split(records, "},"))
                    {
                        if (!(input == ""))
                        {
                            try
                            {
                                // Put back the "}" consumed by the split; any record that fails to
                                // parse or lacks a field is dropped by the empty catch.
                                Hashtable record = WebClass.jsonToHash(input + "}");

                                if (hashtable.Count != 0)
                                {
                                    // The version, create_time, gindex and pmode fields fill one
                                    // row; a missing field throws and the record is skipped.
                                    string sVer = record["version"].ToString(); //版本号
                                    string sdate = record["create_time"].ToString();
                                    string sGameIndex = record["gindex"].ToString(); //gameIndex
                                    // pmode 0 gives true, so btnRun builds
                                    // "game/<gindex>/ver/<version>"; any other pmode gives
                                    // "game/debug/<gindex>/ver/<version>".
                                    bool sPmode = Convert.ToInt32(record["pmode"].ToString()) == 0; // pMode

                                    // Every version row reuses the current project's Guid and
                                    // name, with an empty file list.
                                    ProjectItem2 item = new ProjectItem2(this.currentPI.Guid
                                        , this.currentPI.ProjectName
                                        ,new List<FileItem>()
                                        , sVer
                                        , sdate
                                        , sGameIndex
                                        , sPmode);
                                    this.projectVerList.Add(item);
                                }
                            }
                            catch { }
                        }
                    }
                }
                // A "-1" entry is always appended after the parsed versions, even when status is
                // not 1, so the list always has a last-save row; btnOpen treats Guid2 "-1" as the
                // last save.
                this.projectVerList.Add(new ProjectItem2("-1", this.currentPI.ProjectName, new List<FileItem>(), "最后一次保存", "", "", false));
                // The version list is cleared again before init, so it shows only this reply's
                // rows.
                this.cloudProjectItemC1.Items.Clear();
                this.cloudProjectItemC1.init(this.projectVerList, this.currentPI.ProjectName);
            }
        }

        /// <summary>
        /// A failed version request adds nothing, leaving the version list empty as the selection
        /// handler cleared it.
        /// </summary>
        private void downVers_eventError(TaskEvent t)
        {
        }

        /// <summary>
        /// Also bound to the context menu's open item, so both paths share these checks.
        /// </summary>
        private void btnOpen_Click(object sender, EventArgs e)
        {
            // Index 1 can never be opened; index 0 can be opened but not run, matching the
            // enabling rules in cloudProjectItemC1_SelectedIndexChanged and
            // contextMenuStrip1_Opening.
            if (this.cloudProjectItemC1.Items.Count == 0 || this.cloudProjectItemC1.SelectedIndex == 1)
                return;
            // The selected row's Tag holds the version row built in downVers_eventSuccess.
            ProjectItem2 tag = (ProjectItem2)((itemEx)this.cloudProjectItemC1.SelectedItem).Tag;
            if (TempVar.uInfo == null)
            {
                MessageBox.Show("连接中断，请重新登录打开", "提示");
                this.Close();
            }
            else
            {
                int uid = TempVar.uInfo.UID;
                string guid2 = tag.Guid2;
                string version2 = tag.Version2;
                string projectDir = "";
                FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
                // The folder picker starts in the user's work directory under a MelvoBex folder.
                folderBrowserDialog.SelectedPath = RegistryUser.GetWorkDir() + "\\MelvoBex" + "";
                // The picker hint asks the user to keep the original path only for the last-save
                // entry.
                folderBrowserDialog.Description = "\n请选择工程要保存的本地路径：" + (guid2 == "-1" ? "（建议保存至原路径）" : "");
                if (folderBrowserDialog.ShowDialog() != DialogResult.OK)
                    return;
                // The project folder is the chosen path plus the project name, for example
                // "D:\Work\MyGame\".
                projectDir = folderBrowserDialog.SelectedPath + "\\" + tag.ProjectName2 + "\\";
                
                // The last-save entry is downloaded with an empty version and the true flag; a
                // picked version passes its own version and false.
                if (guid2 == "-1")
                {
                    DownPro downPro = new DownPro(uid, guid2, "", projectDir, true, this.currentPI, this.cbhDownStory.Checked);
                    // ShowDialog blocks until the download dialog closes, and isOk is read only
                    // after that.
                    downPro.ShowDialog();
                    // The dialog stays open when the download did not finish, so the user can pick
                    // again.
                    if (!downPro.isOk)
                        return;
                    this.Close();
                }
                else
                {
                    // For a chosen version, its Guid2 and Version2 pick what is downloaded.
                    DownPro downPro = new DownPro(uid, guid2, version2, projectDir, false, this.currentPI, this.cbhDownStory.Checked);
                    downPro.ShowDialog();
                    if (!downPro.isOk)
                        return;
                    this.Close();
                }
            }
        }

        /// <summary>
        /// Also bound to the context menu's run item; it opens the version's game address through
        /// WebClass.openNetwork.
        /// </summary>
        private void btnRun_Click(object sender, EventArgs e)
        {
            if (this.cloudProjectItemC1.Items.Count == 0 || this.cloudProjectItemC1.SelectedIndex == 1)
                return;
            ProjectItem2 tag = (ProjectItem2)((itemEx)this.cloudProjectItemC1.SelectedItem).Tag;
            // A row with no GameIndex2 has no game address to open.
            if (tag.GameIndex2 == null)
                return;
            // For example, with pmode not 0, gindex 12 and version 3, the address is base66Url +
            // "game/debug/12/ver/3".
            string gameUrlPrefix = TempVar.base66Url + ("game/" + (tag.IsPmode2 ? "" : "debug/"));
            WebClass.openNetwork(gameUrlPrefix + tag.GameIndex2 + "/ver/" + tag.Version2, this.Handle);
        }

        /// <summary>
        /// Index 0 allows opening but not running, and index 1 allows neither; the download option
        /// checkbox is enabled exactly when opening is.
        /// </summary>
        private void cloudProjectItemC1_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.btnRun.Enabled = this.cloudProjectItemC1.SelectedIndex != 0 && this.cloudProjectItemC1.SelectedIndex != 1;
            this.btnOpen.Enabled = this.cbhDownStory.Enabled = this.cloudProjectItemC1.SelectedIndex != 1;
        }

        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            // On an empty version list both menu items are disabled and the index rules below are
            // skipped.
            this.toolOpen.Enabled = this.toolRun.Enabled = this.cloudProjectItemC1.Items.Count != 0;
            if (this.cloudProjectItemC1.Items.Count == 0)
                return;
            this.toolRun.Enabled = this.cloudProjectItemC1.SelectedIndex != 0 && this.cloudProjectItemC1.SelectedIndex != 1;
            this.toolOpen.Enabled = this.cloudProjectItemC1.SelectedIndex != 1;
        }

        /// <summary>
        /// Pressing Enter in the search box runs the same search as clicking the magnifier picture.
        /// </summary>
        private void tBSearchProject_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Return)
                return;
            this.pictureBox1_Click(sender, e);
        }

        /// <summary>
        /// Selects the first project matching the search text, trying a prefix match from
        /// searchIndex first and then a substring match from the top.
        /// </summary>
        private void pictureBox1_Click(object sender, EventArgs e)
        {
            bool found = false;
            // Blank or whitespace-only text does nothing and leaves searchIndex unchanged.
            if (this.tBSearchProject.Text.Trim() == "")
                return;
            string query = this.tBSearchProject.Text;
            int length = query.Length;
            // Items before searchIndex are skipped in this pass, so repeated searches step forward
            // through prefix matches.
            for (int index = this.searchIndex; index < this.cloudProjceItem1.Items.Count; ++index)
            {
                string itemName = ((itemEx)this.cloudProjceItem1.Items[index]).Name.ToString();
                // The first pass is a prefix match from searchIndex onward; it hits only when the
                // query equals the name's prefix fully lowercased or fully uppercased, so for
                // "Demo" both "de" and "DE" match but "De" does not.
                if (itemName.Length >= length && (itemName.Substring(0, length).ToLower() == query || itemName.Substring(0, length).ToUpper() == query))
                {
                    this.cloudProjceItem1.SelectedItems.Add(this.cloudProjceItem1.Items[index]);
                    // Resuming after the hit lets repeated Enter presses step to the next match;
                    // tBSearchProject_Leave resets this to 0.
                    this.searchIndex = index + 1;
                    found = true;
                    break;
                }
            }
            // The fallback runs only when the prefix pass found nothing from searchIndex onward.
            if (found)
                return;
            // The fallback scans from the start with a case-sensitive substring test.
            for (int index = 0; index < this.cloudProjceItem1.Items.Count; ++index)
            {
                string itemName = ((itemEx)this.cloudProjceItem1.Items[index]).Name.ToString();
                if (itemName.Contains(query))
                {
                    this.cloudProjceItem1.SelectedItems.Add(this.cloudProjceItem1.Items[index]);
                    // searchIndex moves past the fallback hit too, so the next prefix pass starts
                    // after it.
                    this.searchIndex = index + 1;
                    break;
                }
            }
        }

        private void tBSearchProject_Enter(object sender, EventArgs e)
        {
            // Only the placeholder is cleared on focus, so typed text survives a refocus.
            if (this.tBSearchProject.Text != this.showText)
                return;
            // Clearing the placeholder and switching to black marks the box as holding user text.
            this.tBSearchProject.Text = "";
            this.tBSearchProject.ForeColor = Color.Black;
        }

        private void tBSearchProject_Leave(object sender, EventArgs e)
        {
            // Leaving always restores the placeholder, discarding the query and restarting the
            // search from the top.
            this.searchIndex = 0;
            // The placeholder is written back in dark gray, matching its designer colour, so
            // tBSearchProject_Enter recognises it next time.
            this.tBSearchProject.Text = this.showText;
            this.tBSearchProject.ForeColor = Color.DarkGray;
        }

        /// <summary>
        /// Disposes the component container when disposing is true, then the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the two owner-drawn lists with a fixed item height of 60, the buttons, the
        /// context menu and the search box, and wires the UI event handlers; the menu items reuse
        /// the button click handlers, and the Load event starts the count request.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.btnOpen = new Button();
            this.btnRun = new Button();
            this.panel2 = new Panel();
            this.cloudProjceItem1 = new CloudProjectItem(this.components);
            this.panel3 = new Panel();
            this.cloudProjectItemC1 = new CloudProjectItemC(this.components);
            this.contextMenuStrip1 = new ContextMenuStrip(this.components);
            this.toolOpen = new ToolStripMenuItem();
            this.toolRun = new ToolStripMenuItem();
            this.label1 = new Label();
            this.label2 = new Label();
            this.cbhDownStory = new CheckBox();
            this.tBSearchProject = new TextBox();
            this.pictureBox1 = new PictureBox();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            ((ISupportInitialize)this.pictureBox1).BeginInit();
            this.SuspendLayout();
            this.btnOpen.Location = new Point(326, 379);
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new Size(75, 23);
            this.btnOpen.TabIndex = 2;
            this.btnOpen.Text = "打开";
            this.btnOpen.UseVisualStyleBackColor = true;
            this.btnOpen.Click += new EventHandler(this.btnOpen_Click);
            this.btnRun.Location = new Point(408, 379);
            this.btnRun.Name = "btnRun";
            this.btnRun.Size = new Size(75, 23);
            this.btnRun.TabIndex = 3;
            this.btnRun.Text = "运行";
            this.btnRun.UseVisualStyleBackColor = true;
            this.btnRun.Click += new EventHandler(this.btnRun_Click);
            this.panel2.Controls.Add(this.cloudProjceItem1);
            this.panel2.Location = new Point(12, 48);
            this.panel2.Margin = new Padding(1);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(235, 327);
            this.panel2.TabIndex = 4;
            this.cloudProjceItem1.BorderStyle = BorderStyle.FixedSingle;
            this.cloudProjceItem1.Dock = DockStyle.Fill;
            this.cloudProjceItem1.DrawMode = DrawMode.OwnerDrawVariable;
            this.cloudProjceItem1.FormattingEnabled = true;
            this.cloudProjceItem1.ImeMode = ImeMode.Close;
            this.cloudProjceItem1.IntegralHeight = false;
            this.cloudProjceItem1.ItemHeight = 60;
            this.cloudProjceItem1.Location = new Point(0, 0);
            this.cloudProjceItem1.Name = "cloudProjceItem1";
            this.cloudProjceItem1.ScrollAlwaysVisible = true;
            this.cloudProjceItem1.Size = new Size(235, 327);
            this.cloudProjceItem1.TabIndex = 0;
            this.cloudProjceItem1.SelectedIndexChanged += new EventHandler(this.cloudProjceItem1_SelectedIndexChanged);
            this.panel3.Controls.Add(this.cloudProjectItemC1);
            this.panel3.Location = new Point(251, 27);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(231, 348);
            this.panel3.TabIndex = 5;
            this.cloudProjectItemC1.BorderStyle = BorderStyle.FixedSingle;
            this.cloudProjectItemC1.ContextMenuStrip = this.contextMenuStrip1;
            this.cloudProjectItemC1.Dock = DockStyle.Fill;
            this.cloudProjectItemC1.DrawMode = DrawMode.OwnerDrawVariable;
            this.cloudProjectItemC1.FormattingEnabled = true;
            this.cloudProjectItemC1.ImeMode = ImeMode.Close;
            this.cloudProjectItemC1.IntegralHeight = false;
            this.cloudProjectItemC1.ItemHeight = 60;
            this.cloudProjectItemC1.Location = new Point(0, 0);
            this.cloudProjectItemC1.Name = "cloudProjectItemC1";
            this.cloudProjectItemC1.ScrollAlwaysVisible = true;
            this.cloudProjectItemC1.Size = new Size(231, 348);
            this.cloudProjectItemC1.TabIndex = 0;
            this.cloudProjectItemC1.SelectedIndexChanged += new EventHandler(this.cloudProjectItemC1_SelectedIndexChanged);
            this.contextMenuStrip1.Items.AddRange(new ToolStripItem[2]
            {
        this.toolOpen,
        this.toolRun
            });
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new Size(125, 48);
            this.contextMenuStrip1.Opening += new CancelEventHandler(this.contextMenuStrip1_Opening);
            this.toolOpen.Name = "toolOpen";
            this.toolOpen.Size = new Size(124, 22);
            this.toolOpen.Text = "打开";
            this.toolOpen.Click += new EventHandler(this.btnOpen_Click);
            this.toolRun.Name = "toolRun";
            this.toolRun.Size = new Size(124, 22);
            this.toolRun.Text = "运行";
            this.toolRun.Click += new EventHandler(this.btnRun_Click);
            this.label1.AutoSize = true;
            this.label1.Location = new Point(13, 9);
            this.label1.Name = "label1";
            this.label1.Size = new Size(89, 12);
            this.label1.TabIndex = 6;
            this.label1.Text = "工程信息：";
            this.label2.AutoSize = true;
            this.label2.Location = new Point(249, 9);
            this.label2.Name = "label2";
            this.label2.Size = new Size(113, 12);
            this.label2.TabIndex = 7;
            this.label2.Text = "工程下载列表：";
            this.cbhDownStory.AutoSize = true;
            this.cbhDownStory.Location = new Point(12, 379);
            this.cbhDownStory.Name = "cbhDownStory";
            this.cbhDownStory.Size = new Size(132, 16);
            this.cbhDownStory.TabIndex = 9;
            this.cbhDownStory.Text = "只下载工程数据文件";
            this.cbhDownStory.UseVisualStyleBackColor = true;
            this.tBSearchProject.BackColor = Color.OldLace;
            this.tBSearchProject.ForeColor = Color.DarkGray;
            this.tBSearchProject.Location = new Point(12, 27);
            this.tBSearchProject.Margin = new Padding(1);
            this.tBSearchProject.Name = "tBSearchProject";
            this.tBSearchProject.Size = new Size(235, 21);
            this.tBSearchProject.TabIndex = 10;
            this.tBSearchProject.Text = "搜索工程";
            this.tBSearchProject.Enter += new EventHandler(this.tBSearchProject_Enter);
            this.tBSearchProject.KeyDown += new KeyEventHandler(this.tBSearchProject_KeyDown);
            this.tBSearchProject.Leave += new EventHandler(this.tBSearchProject_Leave);
            this.pictureBox1.BackColor = Color.OldLace;
            this.pictureBox1.Cursor = Cursors.Hand;
            this.pictureBox1.Image = Properties.Resources.fangdajing;
            this.pictureBox1.Location = new Point(226, 29);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(18, 18);
            this.pictureBox1.TabIndex = 11;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new EventHandler(this.pictureBox1_Click);
            this.AutoScaleDimensions = new SizeF(6f, 12f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(494, 409);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.tBSearchProject);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnRun);
            this.Controls.Add(this.btnOpen);
            this.Controls.Add(this.cbhDownStory);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CloudOpen";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "打开备份工程";
            this.Load += new EventHandler(this.CloudOpen_Load);
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            ((ISupportInitialize)this.pictureBox1).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
