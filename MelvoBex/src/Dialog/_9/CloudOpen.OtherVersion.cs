/*
 * A dialog for opening backed-up cloud projects. On load it requests the project count and retries
 * up to three times, then fills the project list. Picking a project fetches that project's version
 * list into the second list and adds a last-saved entry at the end. The selected version can be
 * downloaded to a chosen folder through DownPro, or run in the browser by game index and version.
 * A search box selects project-list items, first by prefix from the last hit onward, then by
 * substring from the start.
 */
using DataStructure;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using MelvoBex.Root;
using RENVALOR.AsyncTask;
using RENVALOR.AsyncTaskEvent;
using Newtonsoft.Json;

namespace MelvoBex.Dialog._9
{
    public partial class CloudOpen : Form
    {
        /// <summary>
        /// 当前选定的项目列表项
        /// </summary>
        ProjectItem currentPI;
        /// <summary>
        /// 搜索位置
        /// </summary>
        int searchIndex = 0;
        /// <summary>
        /// 项目包括的版本列表集合
        /// </summary>
        List<ProjectItem2> projectVerList = new List<ProjectItem2>();

        /// <summary>
        /// 之前选定下标
        /// </summary>
        int beforeIndex = -1;
        /// <summary>
        /// 之前总数
        /// </summary>
        int totalIndex = -1;

        /// <summary>
        /// 构造方法
        /// </summary>
        public CloudOpen()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 窗体加载函数
        /// </summary>
        private void CloudOpen_Load(object sender, EventArgs e)
        {
            // Done before the count request, so the list already has this form as its parent when
            // the success handler later calls init on it.
            cloudProjceItem1.SetParent(this); 
            //请求总数
            AsyncFetchurlTaskCloud tsk = new AsyncFetchurlTaskCloud();

            tsk.eventError += aftDownProjectCount_eventError;
            tsk.eventSuccess += aftDownProjectCount_eventSuccess;
            // The task's Tag holds the attempt count, because the callbacks receive only the
            // TaskEvent and reStart reads the count back from tt.Task.Tag.
            tsk.Tag = 0;//设置重发次数
            tsk.load(WebClass.BASE_CG_URL + "/interapi/project/v1/list/get_projectlist_count?sessionid=" 
                + TempVar.uInfo.SessionId + "&source=0", "", false);

        }

        /// <summary>
        /// 获得请求次数
        /// </summary>
        private void aftDownProjectCount_eventSuccess(TaskEvent t)
        {
            TaskEventFetchurl tt = (TaskEventFetchurl)t;
            // A success needs ret equal to "1". The project count is then read from data.count,
            // which is itself parsed as a second JSON object. Any other ret value goes through the
            // same retry path as a network error.
            Hashtable res = WebClass.jsonToHash(tt.content.ToString());//请求返回Json转map
            if (res["ret"] != null && res["ret"].ToString() == "1")
            {
                //返回json中data通过Json转成map
                cloudProjceItem1.init(Convert.ToInt32(WebClass.jsonToHash(res["data"].ToString())["count"].ToString()));
            }
            else
            {
                reStart(t);
            }
        }

        /// <summary>
        /// 请求次数出错的函数
        /// </summary>
        private void aftDownProjectCount_eventError(TaskEvent t)
        {
            reStart(t);
        }

        /// <summary>
        /// 重启请求项目总数的函数
        /// </summary>
        /// <param name="t"></param>
        private void reStart(TaskEvent t)
        {
            // The retry URL needs SessionId, so a missing login closes the dialog instead of
            // sending a request.
            if (TempVar.uInfo == null)
            {
                MessageBox.Show("连接中断，请重新登录打开", "提示");
                this.Close();
                return;
            }
            TaskEventFetchurl tt = (TaskEventFetchurl)t;
            int trys = Convert.ToInt32(tt.Task.Tag.ToString());
            // Tag starts at 0 and each retry adds one. The sequence is 0→1→2→3, and a failure at
            // Tag 3 closes the form, so at most four requests are sent.
            if (trys >= 3)
            {
                MessageBox.Show("网络连接异常，请重新打开", "提示");
                this.Close();
                return;
            }
            trys += 1;
            AsyncFetchurlTaskCloud tsk = new AsyncFetchurlTaskCloud();

            tsk.eventError += aftDownProjectCount_eventError;
            tsk.eventSuccess += aftDownProjectCount_eventSuccess;
            tsk.Tag = trys;//设置重发次数
            tsk.load(WebClass.BASE_CG_URL + "/interapi/project/v1/list/get_projectlist_count?sessionid="
                + TempVar.uInfo.SessionId + "&source=0", "", false);
        }

        /// <summary>
        /// 工程选定项改变
        /// </summary>
        public void cloudProjceItem1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Skips repeated events for the same index. The item count is also compared, so a list
            // that has been refilled and keeps the same index still triggers a new fetch.
            if (TempVar.uInfo == null || (beforeIndex == cloudProjceItem1.SelectedIndex && totalIndex == cloudProjceItem1.Items.Count))
                return;

            beforeIndex = cloudProjceItem1.SelectedIndex;
            totalIndex = cloudProjceItem1.Items.Count;
            // Items whose Tag prints as "1" or "0" are not projects. For these the version list is
            // cleared and Open is disabled, and no request is sent.
            if (((itemEx)cloudProjceItem1.SelectedItem).Tag.ToString() == "1" || ((itemEx)cloudProjceItem1.SelectedItem).Tag.ToString() == "0")
            {
                cloudProjectItemC1.Items.Clear();
                btnOpen.Enabled = false;
            }
            else
            {
                btnOpen.Enabled = true;
                // The previous version request is stopped before a new task is built. Handlers are
                // attached only to the new task.
                if (downVers != null)
                    downVers.stop();
                downVers = new AsyncFetchurlTask();
                int UID = TempVar.uInfo.UID;
                currentPI = (ProjectItem)((itemEx)cloudProjceItem1.SelectedItem).Tag;
                if (currentPI == null)
                    return;
                projectVerList.Clear();
                cloudProjectItemC1.Items.Clear();
                downVers.eventSuccess += downVers_eventSuccess;
                downVers.eventError += downVers_eventError;
                // The request is keyed by the selected project's Guid. The list and projectVerList
                // are cleared first, so the success handler starts from empty.
                downVers.load(TempVar.base66Url + "api/common/versions?guid=" + currentPI.Guid, false, false, "");
            }
        }
        /// <summary>
        /// 下载项目版本列表完成
        /// </summary>
        private void downVers_eventSuccess(TaskEvent t)
        {
            TaskEventFetchurl tt = (TaskEventFetchurl)t;
            Hashtable jsonH = WebClass.jsonToHash(tt.content);
            if (jsonH["status"] != null)
            {
                int status = (int)WebClass.JPropertyToObj(jsonH["status"], typeof(int));
                if (status == 1)
                {
                    // All square brackets and CRLFs are stripped and a trailing comma is added,
                    // then the text is split on "},". Example: [{"a":1},{"a":2}] becomes
                    // {"a":1},{"a":2}, and splits into {"a":1, {"a":2 and an empty piece. The
                    // empty piece is skipped, and the others get "}" put back.
                    string str = jsonH["data"].ToString().Replace("{[", "").Replace("]}", "").Replace("[", "").Replace("]", "").Replace("\r\n", "")+",";
                    string[] strs = System.Text.RegularExpressions.Regex.Split(str, "},");
                    for (int i = 0; i < strs.Length; i++)
                    {
                        string ss = strs[i];
                        if (ss == "") continue;
                        // A piece that fails to parse or lacks a field is dropped silently, and
                        // the loop moves on to the rest.
                        try
                        {
                            Hashtable jsonH2 = WebClass.jsonToHash(ss + "}");
                            if (jsonH.Count != 0)
                            {
                                string version = jsonH2["version"].ToString();
                                string date = jsonH2["create_time"].ToString();
                                string gindex = jsonH2["gindex"].ToString();
                                // The last argument is true when pmode is 0.
                                bool istest = Convert.ToInt32(jsonH2["pmode"].ToString()) == 0;
                                projectVerList.Add(new ProjectItem2(currentPI.Guid, currentPI.ProjectName,
                                    new List<FileItem>(), version, date, gindex, istest));
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                // This entry has Guid "-1" and no version or game index. It is appended whenever
                // the response carries a status, even when status is not 1. A response with no
                // status changes nothing.
                projectVerList.Add(new ProjectItem2("-1", currentPI.ProjectName, new List<FileItem>(), "最后一次保存", "", "",false));

                cloudProjectItemC1.Items.Clear();
                cloudProjectItemC1.init(projectVerList,currentPI.ProjectName);
            }
        }
        /// <summary>
        /// Errors are ignored, so after a failed request the version list stays empty as it was
        /// cleared.
        /// </summary>
        private void downVers_eventError(TaskEvent t)
        {
        }
        private AsyncFetchurlTask downVers = new AsyncFetchurlTask();

        /// <summary>
        /// 打开工程按钮点击
        /// </summary>
        private void btnOpen_Click(object sender, EventArgs e)
        {
            // Nothing happens with an empty list or with index 1 selected. Index 0 can still be
            // opened.
            if (cloudProjectItemC1.Items.Count == 0 || cloudProjectItemC1.SelectedIndex == 1)
                return;

            ProjectItem2 pi = ((ProjectItem2)((itemEx)cloudProjectItemC1.SelectedItem).Tag);

            if (TempVar.uInfo == null)
            {
                MessageBox.Show("连接中断，请重新登录打开", "提示");
                this.Close();
                return;
            }
            int UID = TempVar.uInfo.UID;
            string proguid = pi.Guid2;
            string version = pi.Version2;
            string path = "";
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
            folderBrowserDialog.SelectedPath = (RegistryUser.GetWorkDir() + "\\MelvoBex");
            // The hint about the original path is shown only for the "-1" (last-saved) entry.
            folderBrowserDialog.Description = "\n请选择工程要保存的本地路径："+(proguid=="-1"?"（建议保存至原路径）":"");
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                // The project name becomes a subfolder. For example, D:\Work\MelvoBex with project
                // Demo gives D:\Work\MelvoBex\Demo\ (trailing backslash included).
                path = folderBrowserDialog.SelectedPath + "\\" + pi.ProjectName2 + "\\";
                // For the "-1" entry the call passes an empty version and true. A real version
                // passes its version string and false. Both pass cbhDownStory.Checked.
                DownPro win = proguid == "-1" ? 
                    new DownPro(UID, proguid, "", path, true, currentPI,cbhDownStory.Checked) : 
                    new DownPro(UID, proguid, version, path, false, currentPI, cbhDownStory.Checked);
                win.ShowDialog();
                // The dialog closes only if DownPro reports success. Otherwise the user can pick
                // again.
                if (win.isOk)
                {
                    this.Close();
                }
            }

        }

        /// <summary>
        /// 运行游戏按钮点击
        /// </summary>
        private void btnRun_Click(object sender, EventArgs e)
        {
            if (cloudProjectItemC1.Items.Count == 0 || cloudProjectItemC1.SelectedIndex == 1)
                return;
            ProjectItem2 pi = ((ProjectItem2)((itemEx)cloudProjectItemC1.SelectedItem).Tag);
            // The "-1" entry is built with an empty game index, not null, so this guard does not
            // stop it.
            if (pi.GameIndex2 == null) return;

            // Example: with IsPmode2 true, GameIndex2 "g7" and Version2 "3", this opens base66Url
            // + "game/g7/ver/3". With IsPmode2 false the path gains "debug/" after "game/".
            string url = TempVar.base66Url + "game/" + (pi.IsPmode2 ? "" : "debug/");
            WebClass.openNetwork(url + pi.GameIndex2 + "/ver/" + pi.Version2, this.Handle);
        }

        /// <summary>
        /// 用户选择选项改变
        /// </summary>
        private void cloudProjectItemC1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Run is off for indices 0 and 1. Open and the data-only checkbox are off only for
            // index 1.
            btnRun.Enabled = cloudProjectItemC1.SelectedIndex != 0 && cloudProjectItemC1.SelectedIndex != 1;
            btnOpen.Enabled = cbhDownStory.Enabled = cloudProjectItemC1.SelectedIndex != 1;

        }

        /// <summary>
        /// 楼层菜单打开
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Applies the same index rules as the version-list handler. With no items, both menu
            // entries are disabled.
            toolOpen.Enabled = toolRun.Enabled = cloudProjectItemC1.Items.Count != 0;
            if (cloudProjectItemC1.Items.Count == 0)
                return;
            toolRun.Enabled = cloudProjectItemC1.SelectedIndex != 0 && cloudProjectItemC1.SelectedIndex != 1;
            toolOpen.Enabled = cloudProjectItemC1.SelectedIndex != 1;
        }

        private void tBSearchProject_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Enter)
                return;
            // Enter in the box runs the same search as clicking the magnifier.
            pictureBox1_Click(sender, e);
        }

        /// <summary>
        /// 搜索显示
        /// </summary>
        private void pictureBox1_Click(object sender, EventArgs e)
        {
            bool flag = false;
            if (tBSearchProject.Text.Trim() == "")
                return;
            string str = tBSearchProject.Text;
            int textlen = str.Length;
            for (int i = searchIndex; i < cloudProjceItem1.Items.Count; i++)
            {
                string txt = ((itemEx)cloudProjceItem1.Items[i]).Name.ToString();
                // The first pass matches a prefix only when the typed text equals that prefix
                // fully lower-cased or fully upper-cased. "ab" matches "AbC", but "Ab" matches
                // nothing in this pass.
                if (txt.Length >= textlen&& (txt.Substring(0, textlen).ToLower() == str || txt.Substring(0, textlen).ToUpper() == str))
                {
                    cloudProjceItem1.SelectedItems.Add(cloudProjceItem1.Items[i]);
                    // Storing the next index makes repeated searches step forward through later
                    // matches.
                    searchIndex = i + 1;
                    flag = true;
                    break;
                }
            }
            if (flag)
                return;
            // When no prefix match is found from searchIndex on, a case-sensitive substring search
            // starts again from index 0.
            for (int i = 0; i < cloudProjceItem1.Items.Count; i++)
            {
                string txt = ((itemEx)cloudProjceItem1.Items[i]).Name.ToString();
                if (txt.Contains(str))
                {
                    cloudProjceItem1.SelectedItems.Add(cloudProjceItem1.Items[i]);
                    searchIndex = i + 1;
                    break;
                }
            }
        }

        private string showText = "搜索工程";
        /// <summary>
        /// Clears the box only while it shows the placeholder, so typed text survives refocusing.
        /// </summary>
        private void tBSearchProject_Enter(object sender, EventArgs e)
        {
            if (tBSearchProject.Text != showText)
                return;

            tBSearchProject.Text = "";
            tBSearchProject.ForeColor = System.Drawing.Color.Black;
        }

        private void tBSearchProject_Leave(object sender, EventArgs e)
        {
            // Leaving resets the search position and always restores the placeholder, which
            // discards typed text.
            searchIndex = 0;
            tBSearchProject.Text = showText;
            tBSearchProject.ForeColor = System.Drawing.Color.DarkGray;
        }

    }
}
