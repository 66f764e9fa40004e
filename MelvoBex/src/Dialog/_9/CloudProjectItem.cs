/*
 * Shows the signed-in user's cloud projects in an owner-drawn list box, fetched one page at a time
 * from a web endpoint. init either rebuilds the rows from the shared TempVar.ProjectList cache, or
 * it clears that cache and requests the current page. The success handler parses the JSON reply,
 * attaches the files whose names start with each project's gguid, appends the projects to the
 * cache and rebinds the rows. A failed or rejected reply is retried, with the attempt count
 * carried in the task's Tag. The last row is a marker whose string Tag, "1" or "0", tells the
 * double-click handler whether another page can be loaded. SetParent must be called before that
 * row is double-clicked, since that path calls back into the owning CloudOpen.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DataStructure;
using System.Drawing.Drawing2D;
using MelvoBex.Root;

namespace MelvoBex.Dialog._9
{
    public class CloudProjectItem
       : ListBox
    {
        public CloudProjectItem()
        {
            InitializeComponent();
        }

        public CloudProjectItem(IContainer container)
        {
            container.Add(this);

            InitializeComponent();
        }
        /// <summary>
        /// Owning dialog, set through SetParent and used only by the double-click handler to
        /// refresh its selection.
        /// </summary>
        private CloudOpen Main;
        public void SetParent(CloudOpen co)
        {
            Main = co;
        }
        /// <summary>
        /// projectCountTemp is the total number of projects the caller expects. When it equals the
        /// cached TempVar.projectCount and the cache is non-empty, the rows are rebuilt without a
        /// request; otherwise the cache is reset and a page is fetched.
        /// </summary>
        public void init(int projectCountTemp)
        {
            if (TempVar.projectCount == projectCountTemp &&
            Root.TempVar.ProjectList != null && Root.TempVar.ProjectList.Count > 0)
            {
                // Recovers the page counter from the cache size by integer division, e.g. 25
                // cached projects give 25 / 10 = 2.
                projectPages = Root.TempVar.ProjectList.Count / 10;
                //解决切换菜单后载入新菜单出现的菜单列表消失现象
                BindItem(true);
            }
            else
            {
                // Emptying the cache before the fetch keeps the success handler's appends from
                // stacking onto a list built for a different count.
                TempVar.ProjectList.Clear();
                TempVar.projectCount = projectCountTemp;
                load();
            }
        }
        private void load()
        {
            AsyncFetchurlTaskCloud mft = new AsyncFetchurlTaskCloud();
            mft.eventError += new RENVALOR.AsyncTaskEvent.TaskEventHandler(aftDownProject_eventError);
            mft.eventSuccess += new RENVALOR.AsyncTaskEvent.TaskEventHandler(aftDownProject_eventSuccess);
            // The attempt counter starts at 0; reStart reads it back from the task's Tag.
            mft.Tag = 0;
            mft.load(Root.WebClass.BASE_CG_URL + "/interapi/project/v1/list/get_projectlist?sessionid=" + TempVar.uInfo.SessionId
                + "&source=0&page=" + (projectPages).ToString(), "");
        }
        /// <summary>
        /// A reply counts as successful only when its ret field is "1"; any other reply takes the
        /// same retry path as a network error.
        /// </summary>
        private void aftDownProject_eventSuccess(RENVALOR.AsyncTaskEvent.TaskEvent t)
        {
            RENVALOR.AsyncTaskEvent.TaskEventFetchurl ev = (RENVALOR.AsyncTaskEvent.TaskEventFetchurl)t;
            List<ProjectItem> tempItem = new List<ProjectItem>();
            Hashtable hash = WebClass.jsonToHash(ev.content.ToString());
            if (hash["ret"] != null && hash["ret"].ToString() == "1")
            {
                List<Hashtable> sList = WebClass.jsonItemToHash(hash["data"].ToString(), false);
                ProjectItem tempProjItem;
                foreach (Hashtable htemp in sList)
                {
                    // An empty entry ends the whole handler, so nothing from this page is added to
                    // the cache or bound.
                    if (htemp.Count == 0) return;
                    // A blank name is replaced by a marker text, which the loop below uses to move
                    // such projects to the end of the page.
                    if (htemp["proj_name"].ToString() == "") htemp["proj_name"] = "工程名检索失败";
                    // The file list is collected from TempVar.Files.NetDiskFileList by gguid
                    // prefix; version, date and index get the fixed values "1", "" and "0".
                    tempProjItem = new ProjectItem(htemp["gguid"].ToString(), htemp["proj_name"].ToString(),
                        getFileListByGUID(htemp["gguid"].ToString()), htemp["time"].ToString(), "1", "", "0");
                    tempItem.Add(tempProjItem);
                }
                // Projects carrying the marker name are held back and appended after the
                // well-named ones, so within each page they come last.
                List<ProjectItem> tempErrorName = new List<ProjectItem>();
                for (int i = 0; i < tempItem.Count; i++)
                {
                    //判断是否为错误的工程名称数据
                    if (tempItem[i].ProjectName.IndexOf("工程名检索失败") != -1)
                        tempErrorName.Add(tempItem[i]);
                    else
                        TempVar.ProjectList.Add(tempItem[i]);
                }
                if (tempErrorName.Count != 0)
                    TempVar.ProjectList.AddRange(tempErrorName);
                // The rows are cleared and refilled, because BindItem adds every cached project
                // and not only the new page.
                Items.Clear();
                BindItem(false, sList.Count);
            }
            else reStart(t);
           
        }
        /// <summary>
        /// Page number sent with each request. The "load more" double-click raises it, a page that
        /// is given up lowers it, and init recomputes it from the cache size.
        /// </summary>
        private int projectPages = 1;
        private void aftDownProject_eventError(RENVALOR.AsyncTaskEvent.TaskEvent t)
        {
            reStart(t);
        }
        /// <summary>
        /// Without user info it only reports the lost connection. Otherwise it reissues the same
        /// page request with the attempt count raised by one. Tags 0, 1 and 2 each lead to another
        /// try, and a failure carrying Tag 3 stops, so a page is requested four times at most.
        /// </summary>
        private void reStart(RENVALOR.AsyncTaskEvent.TaskEvent t)
        {
            if (TempVar.uInfo == null)
            {
                MessageBox.Show("连接中断，请重新登录打开", "提示");
            }
            else
            {
                RENVALOR.AsyncTaskEvent.TaskEventFetchurl ev1 = (RENVALOR.AsyncTaskEvent.TaskEventFetchurl)t;
                // The Tag is parsed from its string form, so it must stay a whole number.
                int count = Convert.ToInt32(ev1.Task.Tag.ToString());
                if (count >= 3)
                {
                    // The page is given up, so the next "load more" asks for it again.
                    projectPages--;
                    MessageBox.Show("网络连接异常，请重新打开", "提示");
                    return;
                }
                else
                {
                    count++;
                    AsyncFetchurlTaskCloud mft = new AsyncFetchurlTaskCloud();
                    mft.eventError += new RENVALOR.AsyncTaskEvent.TaskEventHandler(aftDownProject_eventError);
                    mft.eventSuccess += new RENVALOR.AsyncTaskEvent.TaskEventHandler(aftDownProject_eventSuccess);
                    mft.Tag = count;
                    mft.load(Root.WebClass.BASE_CG_URL + "/interapi/project/v1/list/get_projectlist?sessionid=" + TempVar.uInfo.SessionId
                        + "&source=0&page=" + (projectPages).ToString(), "");
                }
            }
        }
        //解决切换菜单后载入新菜单出现的菜单列表消失现象
        private void BindItem(bool isInt, int dataListCount = 0)
        {
            // Adds one row per cached project, then one marker row. Its Tag is "1" while fewer
            // than TempVar.projectCount projects are cached, and "0" once all are loaded.
            for (int i = 0; i < TempVar.ProjectList.Count; i++)
            {
                Items.Add(new itemEx(TempVar.ProjectList[i].ProjectName, TempVar.ProjectList[i]));
            }

            if (TempVar.ProjectList.Count < TempVar.projectCount)
                Items.Add(new itemEx("双击查看更多", "1"));
            else Items.Add(new itemEx("已加载全部", "0"));
            //解决切换菜单列表选中问题
            if (Items.Count > 0)
            {
                // isInt selects the first row. Otherwise the selection goes to the first row of
                // the page just added: 20 cached projects after a 10-item page give 21 rows, and
                // 21 - 10 - 1 = 10 is that row's index.
                if (isInt)
                    this.SelectedIndex = 0;
                else
                    this.SelectedIndex = Items.Count - dataListCount - 1;
            }
        }
        /// <summary>
        /// Returns the files whose Name starts with guid, skipping null entries and null names.
        /// </summary>
        private List<FileItem> getFileListByGUID(string guid)
        {
            List<FileItem> temp = new List<FileItem>();
            while (true)
            {
                // A change to the collection during the scan restarts it from the beginning with
                // an emptied temp; any other exception ends the scan.
                try
                {
                    foreach (FileItem f in TempVar.Files.NetDiskFileList)
                    {
                        if (f == null || f.Name == null || f.Name.IndexOf(guid) != 0)
                        {
                            continue;
                        }
                        temp.Add(f);
                    }
                }
                catch (InvalidOperationException)
                {
                    temp.Clear();
                    continue;
                }
                catch
                {
                    break;
                }
                break;
            }
            return (temp);
        }

        private void CloudProjceItem_MeasureItem(object sender, MeasureItemEventArgs e)
        {
            if (Items.Count == 0) return;
            // In OwnerDrawVariable mode each row is measured at 65 pixels, which overrides the
            // ItemHeight of 60 set in InitializeComponent.
            e.ItemHeight = 65;
        }

        #region 列表框绘制事件

        /// <summary>
        /// Marker rows (Tag "1" or "0") get a single line of text. Project rows cast their Tag to
        /// ProjectItem and draw the name, the total file size and the time, 20 pixels apart.
        /// </summary>
        private void CloudProjceItem_DrawItem(object sender, DrawItemEventArgs e)
        {
            if (e.Index < 0 || Items.Count == 0) return;
            e.DrawBackground();
            itemEx item = (itemEx)Items[e.Index];
            Boolean isSelect = ((e.State & DrawItemState.Selected) == DrawItemState.Selected);
            // Even indexes are shaded, so unselected rows alternate in colour.
            drawBack((e.Index % 2 == 0), e.Graphics, e.Bounds, isSelect);
            if (item.Tag.ToString() == "1" || item.Tag.ToString() == "0")
                e.Graphics.DrawString(item.Name, new Font("宋体", 10), new SolidBrush(Color.Black), new Point(65, e.Bounds.Y + 25));
            else
            {
                e.Graphics.DrawString("游戏名称：" + item.Name, new Font("宋体", 10), new SolidBrush(Color.Black), new Point(2, e.Bounds.Y + 5));
                e.Graphics.DrawString("游戏大小：" + FileClass.FileSizeEX(((ProjectItem)item.Tag).Size), new Font("宋体", 10), new SolidBrush(Color.Black), new Point(2, e.Bounds.Y + 25));
                e.Graphics.DrawString("创建时间：" + ((ProjectItem)item.Tag).GameTime, new Font("宋体", 10), new SolidBrush(Color.Black), new Point(2, e.Bounds.Y + 45));
            }
        }

        /// <summary>
        /// A selected row gets a vertical gradient and a border. An unselected row is filled only
        /// when f is true, so odd rows keep the background painted by DrawBackground.
        /// </summary>
        private void drawBack(Boolean f, Graphics g, Rectangle rect, Boolean isSelect)
        {
            if (isSelect)
            {
                LinearGradientBrush bru = new LinearGradientBrush(rect,
                    Color.FromArgb(117, 158, 188), Color.FromArgb(188, 225, 223), LinearGradientMode.Vertical);
                g.FillRectangle(bru, rect);
                g.DrawRectangle(new Pen(Color.FromArgb(112, 150, 180)), new Rectangle(rect.X, rect.Y, rect.Width - 1, rect.Height - 1));
            }
            else
            {
                if (f)
                {
                    g.FillRectangle(new SolidBrush(Color.FromArgb(230, 230, 212)), rect);
                    g.DrawRectangle(new Pen(Color.FromArgb(200, 200, 192)), new Rectangle(rect.X, rect.Y, rect.Width - 1, rect.Height - 1));
                }
            }
        }

        #endregion

        private Container components = null;

        private ToolTip toolTip1;
        /// <summary>
        /// Last mouse position in client coordinates. MouseMove keeps it current so that MouseHover
        /// can find the row under the cursor and place the tooltip there.
        /// </summary>
        private Point point = new Point(80, 10);
        /// <summary>
        /// 移动显示工程全名
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CloudProjectItem_MouseHover(object sender, EventArgs e)
        {
            if (SelectedItem != null)
            {
                // Only project rows show a tooltip, for 2000 ms; the two marker rows are skipped
                // by their string Tag.
                int curIndex = this.IndexFromPoint(point);
                if (curIndex >= 0 && curIndex < Items.Count && (((itemEx)Items[curIndex]).Tag).ToString() != "1" && (((itemEx)Items[curIndex]).Tag).ToString() != "0")
                    toolTip1.Show((((ProjectItem)(((itemEx)Items[curIndex]).Tag))).ProjectName, this, point.X, point.Y, 2000);
            }
        }

        private void CloudProjectItem_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            point = new System.Drawing.Point(e.X, e.Y);
        }

        private void CloudProjectItem_DoubleClick(object sender, EventArgs e)
        {
            // A non-empty session id is required, since load builds the request from it.
            if (TempVar.uInfo == null || TempVar.uInfo.SessionId == null || (TempVar.uInfo.SessionId == "")) return;
            if (((itemEx)SelectedItem).Tag.ToString() == "0") return;
            // The "1" marker advances projectPages and requests the next page. The parent dialog
            // is notified right after the request is started.
            if (((itemEx)SelectedItem).Tag.ToString() == "1")
            {
                projectPages++;
                load();
                Main.cloudProjceItem1_SelectedIndexChanged(sender, e);
            }
        }
        /// <summary>
        /// Disposing components also disposes toolTip1, which was created inside that container.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// OwnerDrawVariable sends all painting and sizing through the DrawItem and MeasureItem
        /// handlers wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // CloudProjectItem
            // 
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.ImeMode = System.Windows.Forms.ImeMode.Close;
            this.IntegralHeight = false;
            this.ItemHeight = 60;
            this.ScrollAlwaysVisible = true;
            this.Size = new System.Drawing.Size(120, 88);
            this.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.CloudProjceItem_DrawItem);
            this.MeasureItem +=new System.Windows.Forms.MeasureItemEventHandler(this.CloudProjceItem_MeasureItem);
            this.DoubleClick += new System.EventHandler(this.CloudProjectItem_DoubleClick);
            this.MouseHover += new System.EventHandler(this.CloudProjectItem_MouseHover);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.CloudProjectItem_MouseMove);
            this.ResumeLayout(false);

        }
    }
    /// <summary>
    /// Data for one cloud project, used as the Tag of each project row.
    /// </summary>
    public class ProjectItem
    {
        private string guid = null;
        /// <summary>
        /// 工程名称
        /// </summary>
        private string projectName = null;
        private List<FileItem> fileList = null;
        private ulong size = 0;
        private string gameTime = null;
        private string version = null;
        private string gameDate = null;//游戏的创建时间
        private string gameIndex = null;//游戏的索引

        public string Guid
        {
            get { return guid; }
            set { guid = value; }
        }

        public string ProjectName
        {
            get { return projectName; }
            set { projectName = value; }
        }

        public List<FileItem> FileList
        {
            get { return fileList; }
            set { fileList = value; }
        }

        public ulong Size
        {
            // The size is summed from FileList on every read, giving 0 when FileList is null; the
            // size field does not take part.
            get {
                if (fileList != null)
                {
                    ulong total = 0;
                    for (int i = 0; i < fileList.Count; i++)
                    {
                        total += fileList[i].Size;
                    }
                    return total;
                }
                return 0;
            }
            set { size = value; }
        }

        public string GameTime
        {
            get { return gameTime; }
            set { gameTime = value; }
        }

        public string Version
        {
            get { return version; }
            set { version = value; }
        }

        public string GameDate
        {
            get { return gameDate; }
            set { gameDate = value; }
        }

        public string GameIndex
        {
            get { return gameIndex; }
            set { gameIndex = value; }
        }

        /// <summary>
        /// The defaults for ver, date and index match the values CloudProjectItem passes
        /// explicitly.
        /// </summary>
        public ProjectItem(string guid, string name, List<FileItem> files, string time, string ver = "1", string date = "", string index = "0")
        {
            this.guid = guid;
            this.projectName = name;
            this.fileList = files;
            this.gameTime = time;
            this.version = ver;
            this.gameDate = date;
            this.gameIndex = index;
        }
    }
}
