/*
 * Runs a cloud-disk dialog through the form passed in. It fills a side menu list box and switches
 * the content area between a grid of cloud files and a grid of upload tasks. It also paints the
 * menu items and a storage-quota bar. The constructor subscribes to upload-list and progress
 * events on TempVar.Files, and onClose removes those handlers and clears the row links, so onClose
 * has to run before the form is thrown away. ListChange is the central switch: menu index 2 shows
 * files, 3 shows running, ready and error tasks, 4 shows finished tasks, and index 1 is a header
 * that returns to the previous view. Upload tasks and grid rows point at each other through RowTag
 * and Tag, so a progress event can repaint a single row.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Drawing.Drawing2D;

using MelvoBex.Root;
using MelvoBex.temp;
using UploadTask = MelvoBex.Root.UserFileManager.UploadTask;

namespace MelvoBex.Dialog_F._1
{
    public class CloudDisk_F
    {
        /// <summary>
        /// The dialog form whose list box, grids, labels and menu items this class reads and
        /// writes; every method depends on it.
        /// </summary>
        Dialog._1.CloudDisk main;

        /// <summary>
        /// 当文件上传出错时，重试5次就结束自动重试
        /// </summary>
        int reUpCount = 0;

        /// <summary>
        /// The last menu index that was actually shown: 2, 3 or 4, or 0 before any view. Selecting
        /// the header puts the list box back on it, and it chooses which grid getSelectName and
        /// setRefreshSelect work on.
        /// </summary>
        int TempIndex = 0;

        /// <summary>
        /// Scroll positions that setRefreshSelect restores after a refresh; a menu switch resets
        /// them to row 0 and column 1.
        /// </summary>
        public int rowScrollIndex = 0;
        public int colScrollIndex = 1;

        #region 初始化
        /// <summary>
        /// 实例化，
        /// 用于记录主窗口，
        /// 在初始化菜单
        /// </summary>
        /// <param name="m"></param>
        public CloudDisk_F(Dialog._1.CloudDisk m)
        {
            // main is set before init because ListInit writes straight into main's controls.
            this.main = m;
            init();
        }

        /// <summary>
        /// 初始化控件
        /// </summary>
        public void init()
        {
            ListInit();//初始化菜单
            // The handlers stay attached to TempVar.Files until onClose removes them, so this
            // object keeps receiving events while the dialog lives.
            TempVar.Files.eventUploadListChange += Files_eventUploadListChange;
            TempVar.Files.eventUploadTaskProgress += Files_eventUploadTaskProgress;
        }

        public void onClose()
        {
            // Row links are cleared first, so later progress events no longer reach rows of the
            // closing grid.
            ClearUpListRowBinding();
            TempVar.Files.eventUploadTaskProgress -= Files_eventUploadTaskProgress;
            TempVar.Files.eventUploadListChange -= Files_eventUploadListChange;
        }

        /// <summary>
        /// 列表任务的进度值
        /// </summary>
        /// <param name="ut"></param>
        void Files_eventUploadTaskProgress(Root.UserFileManager.UploadTask ut)
        {
            // In this class only ShowUploadFileList gives a task a RowTag, so tasks in other views
            // or after ClearUpListRowBinding are ignored here.
            if (ut.RowTag != null)
            {
                // A bad cast, or a row that has left the grid (index -1), throws into the empty
                // catch, so a stale link costs only one missed progress update.
                try
                {
                    DataGridViewRow dgvr = (DataGridViewRow)ut.RowTag;
                    mission m = (mission)dgvr.Tag;
                    if (m != null)
                    {
                        // Only this row's mission value changes and only this row is repainted, so
                        // the grid is not rebound for each progress tick.
                        m.num = ut.progress;
                        main.missionData.InvalidateRow(dgvr.Index);
                    }
                }
                catch { }
            }
        }

        void Files_eventUploadListChange()
        {
            // true keeps the selection and scroll position; in the running view it also counts
            // toward the five automatic retries.
            this.ListChange(true);
            main.lblCount.Text = FileClass.FileSizeEX(TempVar.Files.NetDiskUsedBytes);
        }

        /// <summary>
        /// 初始化菜单
        /// </summary>
        public void ListInit()
        {
            // Item 0 is a blank placeholder that DrawList skips, item 1 is the bold header, and
            // items 2 to 4 are the views that ListChange handles.
            main.listBox1.Items.Add("");
            main.listBox1.Items.Add("我的任务");
            main.listBox1.Items.Add("文件列表");
            main.listBox1.Items.Add("正在执行");
            main.listBox1.Items.Add("已完成");
            main.lblCount.Text = FileClass.FileSizeEX(TempVar.Files.NetDiskUsedBytes);
        }
        #endregion


        /// <summary>
        /// 切换到列表
        /// </summary>
        public void ListChange(bool isRefresh = false)
        {
            List<string> selectnames = new List<string>();
            try
            {
                //切换不是刷新
                if (!isRefresh)
                {
                    // A real menu switch starts at the top row and column 1; a refresh keeps the
                    // stored positions.
                    rowScrollIndex = 0;
                    colScrollIndex = 1;
                }
                // Index 1 is a header, not a view: the list box goes back to the last view and
                // nothing is redrawn.
                if (main.listBox1.SelectedIndex == 1)//我的任务
                {
                    main.listBox1.SelectedIndex = TempIndex;
                    return;
                }
                else
                {
                    main.pictureBox2.Visible = false;
                    // Stored before drawing, so a later click on the header comes back to this
                    // view.
                    TempIndex = main.listBox1.SelectedIndex;

                    //刷新保存选中
                    if (isRefresh)
                    {
                        // Names or keys are read before the grid is rebound, because binding a new
                        // data source rebuilds the rows and their selection.
                        selectnames = getSelectName(TempIndex);
                    }

                    //文件列表
                    if (TempIndex == 2)
                    {
                        ShowNetDiskFileList();
                    }
                    //正在执行
                    else if (TempIndex == 3)
                    {
                        if (TempVar.Files.UpErrorList.Count != 0)
                        {
                            // Each refresh of the running list with errors uses one of five
                            // automatic retries. After the fifth, the list is still redrawn
                            // without retrying.
                            reUpCount++;
                            //5次机会，防止无法上传的文件卡住整个列表　
                            if (reUpCount <= 5)
                                this.reStartAll();
                        }
                        else
                            reUpCount = 0;
                        // Drawn after any retry call, so it shows the three task lists as they
                        // stand afterward.
                        ShowUploadFileList();
                    }
                    //已经完成
                    else if (TempIndex == 4)
                    {
                        ShowUpFinishFileList();
                    }
                    // For any index other than 2 to 4, getSelectName returned an empty list, so
                    // this call does nothing.
                    setRefreshSelect(selectnames, TempIndex);
                }
            }
            catch { }
        }

        /// <summary>
        /// 获取文件上传的文件名列表
        /// </summary>
        /// <returns></returns>
        List<string> getSelectName(int index)
        {
            // The file view matches rows on the fileName cell and the task views on the key cell,
            // which holds the task md5. A null cell throws, and the catch returns only the names
            // gathered up to that point.
            List<string> filenames = new List<string>();
            try
            {
                if (index == 2)
                {
                    foreach (DataGridViewRow dgvr in main.FileData.SelectedRows)
                    {
                        filenames.Add(dgvr.Cells["fileName"].Value.ToString());
                    }
                }
                else if(index == 3 || index == 4)
                {
                    foreach (DataGridViewRow dgvr in main.missionData.SelectedRows)
                    {
                        filenames.Add(dgvr.Cells["key"].Value.ToString());
                    }
                }
            }
            catch { }
            return filenames;
        }

        /// <summary>
        /// 设置刷新后的行选中
        /// </summary>
        /// <param name="names"></param>
        public void setRefreshSelect(List<string> names,int index)
        {
            try
            {
                // An empty list means a switch, or a refresh with nothing selected, so the grid's
                // own selection and scroll position stay as they are.
                if (names.Count != 0)
                {
                    DataGridViewRow dgvr;
                    if (index == 2)
                    {
                        //取消已选中的
                        if (main.FileData.SelectedRows.Count != 0)
                            main.FileData.SelectedRows[0].Selected = false;
                        foreach (object row in main.FileData.Rows)
                        {
                            dgvr = (DataGridViewRow)row;
                            // Matching is by value, so every row with a stored name is reselected;
                            // two tasks with the same md5 key both become selected.
                            if (names.IndexOf(dgvr.Cells["fileName"].Value.ToString()) != -1)
                                dgvr.Selected = true;
                        }
                        // The row index is checked against the row count because setting
                        // FirstDisplayedScrollingRowIndex past the last row throws.
                        if (main.FileData.Rows.Count > rowScrollIndex)
                            main.FileData.FirstDisplayedScrollingRowIndex = rowScrollIndex;
                        main.FileData.FirstDisplayedScrollingColumnIndex = colScrollIndex;
                    }
                    else if(index == 3 || index == 4)
                    {
                        //取消已选中的
                        if (main.missionData.SelectedRows.Count != 0)
                            main.missionData.SelectedRows[0].Selected = false;
                        foreach (object row in main.missionData.Rows)
                        {
                            dgvr = (DataGridViewRow)row;
                            if (names.IndexOf(dgvr.Cells["key"].Value.ToString()) != -1)
                                dgvr.Selected = true;
                        }

                        if (main.missionData.Rows.Count > rowScrollIndex)
                            main.missionData.FirstDisplayedScrollingRowIndex = rowScrollIndex;
                        main.missionData.FirstDisplayedScrollingColumnIndex = colScrollIndex;
                    }
                }
            }
            catch { }

        }

        /// <summary>
        /// 文件列表
        /// </summary>
        public void ShowNetDiskFileList()
        {

            try
            {
                // The old binding is dropped before the grid is shown and refilled.
                main.FileData.DataSource = null;
                main.FileData.Visible = true;
                main.FileData.Dock = DockStyle.Fill;
                main.missionData.Visible = false;
                main.missionData.Dock = DockStyle.None;

                // The columns are defined on the form, so the grid must not add columns of its own
                // for the FileData properties.
                main.FileData.AutoGenerateColumns = false;

                //仅显示本项目
                bool currentShow = TempVar.Opening && main.chbShowCurrent.Checked;
                string currentPath = null;
                //如果是打开项
                if (currentShow)
                {
                    currentPath = TempVar.Pdata.ProjectHard.ID;
                }

                //没打开项目和打开项目　两个状态　切换等级
                if (!TempVar.Opening)
                {
                    // With no project open, the box is unticked and disabled, so project mode
                    // cannot be chosen.
                    main.chbShowCurrent.Checked = false;
                    main.chbShowCurrent.Enabled = false;
                }

                List<FileData> fds = new List<FileData>();
                // In the full view only items whose Shared is not "0" are added, under their full
                // stored name. In project mode, every item whose name starts with the project ID
                // is added whatever its Shared value is.
                foreach (DataStructure.FileItem fi in TempVar.Files.NetDiskFileList)
                {
                    //这个if用来　过滤公共资源，这个栏目不显示公共资源。
                    // The current project's own files are all listed: its data files (Game.bin,
                    // Story.bin, Story*.data) are kept unshared, "0", as UserFileManager uploads them.
                    if (fi.Shared == "0" && !currentShow)
                    { }
                    //仅显示当前项目
                    else if (currentShow)
                    {
                        //如果是当前打开项
                        if (fi.Name.IndexOf(currentPath) == 0)
                        {
                            // The display name drops the ID and one separator character; for
                            // example, with ID "P1" the name "P1/img/a.png" becomes "img/a.png"
                            // through Substring(3).
                            fds.Add(new FileData(fi, fi.Name, fi.Name.Substring(currentPath.Length + 1), fi.Size, fi.Right, fi.Shared));
                        }
                    }
                    else
                    {
                        // Outside project mode, fileName and showName hold the same full name.
                        fds.Add(new FileData(fi, fi.Name, fi.Name, fi.Size, fi.Right, fi.Shared));
                    }
                }

                main.FileData.DataSource = new _5.SearchResult_F.BindingCollection<FileData>(fds);
            }
            catch { }
        }

        /// <summary>
        /// 上传任务列表
        /// </summary>
        public void ShowUploadFileList()
        {
            try
            {
                // The progress column is shown and the name column narrowed; ShowUpFinishFileList
                // reverses both, so each view has to set them itself.
                main.missionData.Columns["num"].Visible = true;
                main.missionData.Columns["name"].Width = 208;
                main.missionData.ContextMenuStrip = main.contextMenuStrip2;

                main.missionData.Visible = true;
                main.missionData.Dock = DockStyle.Fill;
                main.FileData.Visible = false;
                main.FileData.Dock = DockStyle.None;

                // Grid order is uploading, then ready, then error tasks; the linking loop below
                // relies on row i matching mBind[i].
                List<mission> mBind = new List<mission>();
                foreach (UploadTask ut in TempVar.Files.UpLoadingList)
                {
                    UploadTask tempTask = ut;
                    mBind.Add(new mission(tempTask));
                }

                foreach (UploadTask ut in TempVar.Files.UpReadyList)
                {
                    UploadTask tempTask = ut;
                    mBind.Add(new mission(tempTask));
                }

                foreach (UploadTask ut in TempVar.Files.UpErrorList)
                {
                    UploadTask tempTask = ut;
                    mBind.Add(new mission(tempTask));
                }

                main.missionData.DataSource = new _5.SearchResult_F.BindingCollection<mission>(mBind);
                //绑定行标签
                int i = 0;
                foreach (mission m in mBind)
                {
                    // The link runs both ways: the row's Tag gives reStart and progress events
                    // their mission, and the task's RowTag lets Files_eventUploadTaskProgress find
                    // the row.
                    main.missionData.Rows[i].Tag = m;
                    m.uptask.RowTag = main.missionData.Rows[i];
                    i++;
                }
                //隐藏第5列
                main.missionData.Columns[5].Visible = false;

                // With no tasks and the cloud disk open for the user, pictureBox2 takes the empty
                // grid's place; ListChange hides it again on the next switch.
                if (main.missionData.RowCount <= 0 && TempVar.UserTR.IsOpenCloudDisk)
                {
                    main.missionData.Visible = false;
                    main.pictureBox2.Visible = true;
                }
            }
            catch { }
        }

        //完成列表
        public void ShowUpFinishFileList()
        {
            try
            {
                main.missionData.Columns["num"].Visible = false;
                main.missionData.Columns["name"].Width = 308;
                main.missionData.ContextMenuStrip = null;

                main.missionData.Visible = true;
                main.missionData.Dock = DockStyle.Fill;

                main.FileData.Visible = false;
                main.FileData.Dock = DockStyle.None;

                // Finished tasks get no row link and the running-view links are cleared, so
                // progress events stop touching missionData while it shows this view.
                ClearUpListRowBinding();
                List<mission> mBind = new List<mission>();
                foreach (UploadTask ut in TempVar.Files.UpFinishList)
                {
                    mBind.Add(new mission(ut));
                }
                main.missionData.DataSource = new _5.SearchResult_F.BindingCollection<mission>(mBind);
                //绑定行标签
                int i = 0;
                foreach (mission m in mBind)
                {
                    // Only Tag is set; rows are bound in mBind order, so row i holds mBind[i].
                    main.missionData.Rows[i++].Tag = m;
                }
            }
            catch { }
        }

        /// <summary>
        /// 把三个上传列表中现在所有内容里面的RowTag设为null
        /// </summary>
        void ClearUpListRowBinding()
        {
            // Only the three active lists are walked; this class never gives a task in
            // UpFinishList a RowTag.
            foreach (UploadTask ut in TempVar.Files.UpLoadingList)
            {
                UploadTask tempTask = ut;
                tempTask.RowTag = null;
            }
            foreach (UploadTask ut in TempVar.Files.UpReadyList)
            {
                UploadTask tempTask = ut;
                tempTask.RowTag = null;
            }
            foreach (UploadTask ut in TempVar.Files.UpErrorList)
            {
                UploadTask tempTask = ut;
                tempTask.RowTag = null;
            }
        }

        /// <summary>
        /// 绘制菜单列表
        /// </summary>
        /// <param name="g"></param>
        /// <param name="e"></param>
        public void DrawList(System.Drawing.Graphics g, DrawItemEventArgs e)
        {
            // Index 0, the blank item, and -1, which means no item, draw nothing, not even the
            // background.
            if (e.Index <= 0) return;
            //绘制背景
            e.DrawBackground();
            Rectangle rect = e.Bounds;
            bool selected = ((e.State & DrawItemState.Selected) == DrawItemState.Selected);

            //绘制文字
            Font f = new Font("宋体", 9, (e.Index == 1 ? FontStyle.Bold : FontStyle.Regular));

            //如果背景被选中  
            if (selected)
            {
                //LinearGradientBrush是一个渐变画刷
                LinearGradientBrush brush = new LinearGradientBrush(rect, Color.DarkOrange, Color.OrangeRed, LinearGradientMode.Vertical);

                // A selected header is painted plain white with black text, so it never looks
                // highlighted; a selected view item gets the orange vertical gradient with white
                // text.
                if (e.Index > 1)
                    g.FillRectangle(brush, rect);
                else
                    g.FillRectangle(new SolidBrush(Color.White), rect);

                g.DrawString(main.listBox1.Items[e.Index].ToString(),
                                f,
                                new SolidBrush(e.Index == 1 ? Color.Black : Color.White), new PointF(e.Index == 1 ? rect.X + 5 : rect.X + 30, rect.Y + 9));

            }
            else
            {
                g.DrawString(main.listBox1.Items[e.Index].ToString(), f, new SolidBrush(Color.Black), new PointF(e.Index == 1 ? rect.X + 5 : rect.X + 30, rect.Y + 9));
            }
        }

        //云盘删除文件
        public void Del()
        {
            Dialog._1.MessageBoxEx msgBox = new Dialog._1.MessageBoxEx("删除", "删除文件", "确定删除所选文件？", 0, 1, false, "", "取消", "确定");
            msgBox.ShowDialog();
            // Each selected row queues its own delete task, and every task gets the same chbNo
            // value; rows with no bound item are skipped.
            if (msgBox.ok)
            {
                foreach (DataGridViewRow dgvr in main.FileData.SelectedRows)
                {
                    FileData fd = (FileData)dgvr.DataBoundItem;
                    if (fd != null)
                    {
                        TempVar.Files.AddDeleteTask(fd.fileItem, msgBox.chbNo.Checked);
                    }
                }
            }
        }

        public void openFile()
        {
            // The project path is joined to the selected display name; with no row selected,
            // getSName returns "" and the path ends in a backslash.
            WebClass.openNetwork(TempVar.ProjectPath + "\\" + getSName(), main.Handle);
        }

        public void openFolder()
        {
            try
            {
                WebClass.openNetwork(TempVar.ProjectPath + "\\" + FileClass.getFilePath(getSName()), main.Handle);
            }
            catch { }
        }

        public string getSName()
        {
            if (main.FileData.SelectedRows.Count == 0) return "";
            string str = main.FileData.SelectedRows[0].Cells["showName"].Value.ToString();
            // Forward slashes in cloud names become backslashes to form a local path; for example,
            // "img/a.png" becomes "img\a.png".
            return str.Replace("/", "\\");
        }

        /// <summary>
        ///判断所选文件中是否有全局文件存在
        /// </summary>
        /// <returns></returns>
        public bool globalExists()
        {
            foreach (DataGridViewRow dgvr in main.FileData.SelectedRows)
            {
                // Returns true at the first selected row whose display name exists as a file under
                // the local project folder.
                if (File.Exists(TempVar.ProjectPath + "\\" + dgvr.Cells["showName"].Value.ToString())) return true;
            }
            return false;
        }

        #region 右键菜单事件执行

        /// <summary>
        /// 右键列表执行状态改变
        /// </summary>
        public void rightMenuDo()
        {
            if (main.missionData.CurrentRow == null)
            {
                // With no current row, both retry items are disabled.
                main.ReStart.Enabled = main.ReStartAll.Enabled = false;
            }
            else
            {
                string idStr = main.missionData.CurrentRow.Cells["statusId"].Value.ToString();
                // The mission constructor sets statusId to -1 only for paused and error tasks, so
                // only those can be retried one at a time.
                main.ReStart.Enabled = idStr == "-1";
                main.ReStartAll.Enabled = canReStartAll();
            }
        }

        /// <summary>
        /// 文件列表菜单状态
        /// </summary>
        public void rightMenuFileList()
        {
            // Opening a file or folder is enabled only in project mode, where showName is relative
            // to the project folder.
            main.delMenu.Enabled = main.FileData.CurrentRow == null ? false : true;
            main.openFile.Enabled = main.chbShowCurrent.Checked;
            main.openFolder.Enabled = main.chbShowCurrent.Checked;
        }

        /// <summary>
        /// 判断全部重试菜单能否启用
        /// </summary>
        /// <returns></returns>
        private bool canReStartAll()
        {
            try
            {
                // Any row with status -1 enables retry-all; a missing or null cell makes the
                // method return false.
                foreach (DataGridViewRow dgvr in main.missionData.Rows)
                {
                    if (dgvr.Cells["statusId"].Value.ToString() == "-1") return true;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 重试所选任务
        /// </summary>
        public void reStart()
        {
            try
            {
                if (main.missionData.CurrentRow == null) return;
                DataGridViewRow dgvr = main.missionData.CurrentRow;
                mission m = (mission)dgvr.Tag;
                UploadTask ut = m.uptask;
                if (ut == null) return;
                // The row leaves the grid before the task is requeued; if ReStartErrorTask throws,
                // the row stays removed and the error is swallowed.
                main.missionData.Rows.Remove(dgvr);
                TempVar.Files.ReStartErrorTask(ut, true);
            }
            catch { }
        }

        /// <summary>
        /// 全部重试
        /// </summary>
        public void reStartAll()
        {
            // ListChange calls this on refreshes of the running view, up to five times in a row,
            // before it redraws the list.
            main.missionData.Rows.Clear();
            TempVar.Files.ReStartAllErrorTask();
        }
        #endregion

        #region 绘制进度条

        /// <summary>
        /// 绘制
        /// </summary>
        public void drawProgress(Graphics g)
        {
            // Without user info there is no quota to draw against, so the labels are left
            // unchanged as well.
            if (TempVar.uInfo == null) return;
            try
            {
                main.lblCount.Text = FileClass.FileSizeEX(TempVar.Files.NetDiskUsedBytes);
                main.lblShow.Text = FileClass.FileSizeEX(TempVar.Files.NetDiskUsedBytes) + "/" + FileClass.FileSizeEX(TempVar.uInfo.CloudDiskMax);
                int x = 0;
                int y = 0;
                int w = 140;
                int h = 15;
                int r = 0, gr = 0, b = 0;
                //绘制灰色外圈
                g.FillRectangle(new SolidBrush(Color.DarkGray), new Rectangle(x, y, w, h));
                g.FillRectangle(new SolidBrush(Color.White), new Rectangle(x + 1, y + 1, w - 2, h - 2));
                //绘制进度色块
                int sliderW = (int)(w * (TempVar.Files.NetDiskUsedBytes / (TempVar.uInfo.CloudDiskMax * 1.0)));
                int mid = w / 2;
                if (sliderW < mid)
                {
                    // The colour runs from green through yellow to red. 255 / 70 is 3 in integer
                    // math, so below the 70-pixel midpoint red rises 3 per pixel, and above it
                    // green falls 3 per pixel. For example, 42 pixels gives (126, 255, 0) and 100
                    // pixels gives (255, 165, 0).
                    r = 255 / mid * sliderW;
                    gr = 255;
                }
                else
                {
                    r = 255;
                    gr = 255 - (255 / mid * (sliderW - mid));
                }
                // The limits matter when usage passes the quota; for example, a 160-pixel slider
                // would give green 255 − 270 = −15, which becomes 0.
                r = r > 255 ? 255 : r;
                gr = gr < 0 ? 0 : gr;
                g.FillRectangle(new SolidBrush(Color.FromArgb(r, gr, b)), new Rectangle(x + 1, y + 1, sliderW, h - 2));
            }
            catch { }
        }
        #endregion

        #region 上传任务列表

        /// <summary>
        /// 上传任务内容类
        /// </summary>
        public class mission
        {
            /// <summary>
            /// -1 marks a paused or error task that can be retried. The task constructor leaves
            /// other states at 0, and the bool constructor uses 1 or 0.
            /// </summary>
            public int statusId
            {
                get;
                set;
            }
            public Image status
            {
                get;
                set;
            }
            public string fileName
            {
                get;
                set;
            }
            public int num
            {
                get;
                set;
            }
            /// <summary>
            /// Holds the task md5 and is the key that getSelectName and setRefreshSelect use to
            /// reselect rows after a refresh.
            /// </summary>
            public string key
            {
                get;
                set;
            }
            /// <summary>
            /// Null for rows made by the bool constructor, in which case reStart returns early.
            /// </summary>
            public UploadTask uptask
            {
                get;
                set;
            }
            /// <summary>
            /// 状态,文件名,进度
            /// </summary>
            /// <param name="n"></param>
            public mission(bool down, string n, int b)
            {
                this.uptask = null;
                this.statusId = down ? 1 : 0;
                this.status = down ? Properties.Resources.add_0 : Properties.Resources.add_1;
                this.fileName = n;
                this.num = b;
            }
            /// <summary>
            /// 从任务类中创建列表
            /// </summary>
            /// <param name="task"></param>
            public mission(UploadTask task)
            {
                this.uptask = task;
                this.status = Properties.Resources.Wait;
                // The Wait image set above is kept for 无状态 and for any state the switch does not
                // list.
                switch (task.status)
                {
                    case UploadTask.Statu.无状态:
                        break;
                    case UploadTask.Statu.进行中:
                        this.status = Properties.Resources.UpFile;
                        break;
                    case UploadTask.Statu.暂停:
                        this.status = Properties.Resources.Wait;
                        this.statusId = -1;
                        break;
                    case UploadTask.Statu.完成:
                        this.status = Properties.Resources.over;
                        break;
                    case UploadTask.Statu.错误:
                        this.status = Properties.Resources.Error;
                        this.statusId = -1;
                        break;
                    case UploadTask.Statu.下载中:
                        this.status = Properties.Resources.DownFile;
                        break;
                }

                this.fileName = task.objectname_short;
                // Starts at 0; progress events fill it in only after ShowUploadFileList has linked
                // the task to a row.
                this.num = 0;
                this.key = task.md5;
            }

        }
        #endregion

        #region 文件列表类
        /// <summary>
        /// The bound item for the file grid; getSelectName and getSName read its cells named
        /// fileName and showName, and Del reaches fileItem through DataBoundItem.
        /// </summary>
        private class FileData
        {
            string _showname;
            public string showName
            {
                get { return _showname; }
                set
                {
                    _showname = value;
                }
            }
            string _filename;
            public string fileName
            {
                get { return _filename; }
                set { _filename = value; }
            }
            string _filesize;
            public string size
            {
                get { return _filesize; }
                set { _filesize = value; }
            }
            string _right;
            public string right
            {
                get { return _right; }
                set { _right = value; }
            }
            string _shared;
            /// <summary>
            /// Holds the item's Shared value as it is, and the file-list filter tests that same
            /// value against "0".
            /// </summary>
            public string isUser
            {
                get { return _shared; }
                set { _shared = value; }
            }
            DataStructure.FileItem _fileitem;
            public DataStructure.FileItem fileItem
            {
                get { return _fileitem; }
                set { _fileitem = value; }
            }
            public FileData(DataStructure.FileItem _fileitem, string _filename, string _showname, ulong _filesize, bool _right, string _shared)
            {
                this.fileItem = _fileitem;
                this.fileName = _filename;
                this.showName = _showname;
                this.size = FileClass.FileSizeEX(_filesize);
                // The bool right flag is shown as a check mark or a cross.
                this.right = _right ? "√" : "×";
                this.isUser = _shared;
            }
        }
        #endregion
    }
}
