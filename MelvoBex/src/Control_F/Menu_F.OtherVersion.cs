/*
 * Static handlers that the main window's menus and toolbars call, one public method per command,
 * all working on the shared static state in TempVar (the open project Pdata, the main form, the
 * signed-in user uInfo) and on flags in ProjectClass. A recent-projects list lives in
 * MallData\RecentProject.xml under the cache save path: newProject adds to it,
 * loadRecentProjectNames reads it, and OpenRecentFile moves an entry to the front or removes it.
 * Testing and publishing share one sequence: write back easy-mode edits, set
 * ProjectClass.TestMapID and IsNeedMakeData, call saveProject, and only then start the player,
 * packer or dialog. Most commands also write a click log entry through LogClass and some bump a
 * user achievement counter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using System.Diagnostics;
using System.Runtime.InteropServices;
using MelvoBex.Root;
using MelvoBex.Interpreter;
using MelvoBex.Game;
using Newtonsoft.Json;
using CommunicationLibrary.SocketCommunication;
using MelvoBex.Dialog._9;
using MelvoBex.Dialog._10;
using MelvoBex.Dialog._11;
using MelvoBex.Dialog._1;
using MelvoBex.Dialog._7;
using MelvoBex.Dialog._2;
using MelvoBex.Dialog._8;
using MelvoBex.Dialog._5;
using MelvoBex.Dialog._3;
using RENVALOR;
using Microsoft.Win32;
using System.Threading;
using DataStructure;
using MelvoBex.Mall_New.NetGuide;

namespace MelvoBex.Control_F
{
    /// <summary>
    /// Holds no instance state. Every member is static, so the dialogs and threads referenced below
    /// are shared across the whole editor session.
    /// </summary>
    public class Menu_F
    {
        //-----------工程菜单--------------

        public static Thread thread;
        /// <summary>
        /// Set only while saveProject's progress dialog is open. A second saveProject call, for
        /// example an autosave, sees it non-null and does nothing, so two saves never run at the
        /// same time.
        /// </summary>
        static SaveProBar saveBar;
        /// <summary>
        /// Keeps the last legacy packer opened by oldPackGame, so other code can reach it after the
        /// dialog closes.
        /// </summary>
        public static MakePack makeP;
        /// <summary>
        /// Keeps the last packer opened by packGame.
        /// </summary>
        public static MakePack_New makeP_New;
        /// <summary>
        /// Background thread running ProjectClass.CommunicateRun. It is started at most once, the
        /// first time supermarket launches the external material tool, and is never recreated.
        /// </summary>
        private static Thread downOuiThread;
        /// <summary>
        /// 新建工程
        /// </summary>
        public static void newProject()
        {
            // ProjectClass.showQuestion acts as a gate for the current project. If it returns
            // false, nothing happens: no dialog, no log entry and no analytics event.
            if (ProjectClass.showQuestion())
            {
                newProjectWin win = new newProjectWin(TempVar.MainForm);
                win.ShowDialog();
                if (win.OK)
                {
                    // The new-project dialog fills TempVar.Pdata. projectInit runs only when that
                    // left a project loaded.
                    if (TempVar.Pdata != null) ProjectClass.projectInit();
                    LogClass.AddLog(LogClass.操作类型.鼠标单击, "新建工程", "工程-新建-成功 分辨率：" + win.comboBox1.Text);
                    UserClass.AddAchievementValue(UserClass.a成就变量.xj新建次数);
                    // Puts the new project at the head of the recent list. This line reads
                    // Pdata.Story_tree, so it expects the dialog to have left a project loaded
                    // when OK is set.
                    InsertNewNode(TempVar.Pdata.Story_tree.ProjectName, TempVar.ProjectPath);
                }
                else
                {
                    LogClass.AddLog(LogClass.操作类型.鼠标单击, "新建工程", "工程-新建-取消");
                }
                // The analytics event is sent whether the user confirmed or cancelled. IsSuccess
                // tells the two apart, and both combo texts are sent even on cancel.
                EventParamInfo eventParamInfo = new EventParamInfo();
                eventParamInfo.actId = (BuryingPointType)102;
                eventParamInfo.IsSuccess = win.OK;//点了确定按钮
                eventParamInfo.Parameters = new string[2];
                eventParamInfo.Parameters[0] = win.comboBox1.Text;     //分辨率
                eventParamInfo.Parameters[1] = win.cboUI.Text;   //ui
                eventParamInfo.StartTime = DateTime.Now;
                eventParamInfo.IsLogin = TempVar.IsSigIning;
                // Users who are not signed in are reported with UserId 0. The same value goes out
                // as the second argument of SendMsg.
                if (TempVar.uInfo == null)
                {
                    eventParamInfo.UserId = 0;
                }
                else
                {
                    eventParamInfo.UserId = TempVar.uInfo.UID;
                }
                string json = JsonConvert.SerializeObject(eventParamInfo);
                // Sends the event as JSON through the shared socket client, tagged with the user
                // id and the tool version.
                TempVar.BuryingPointSocketClient.SendMsg(json, eventParamInfo.UserId.ToString(),
                    ProjectClass.ToolVersion);//发送数据到打点程序
            }
        }

        /// <summary>
        /// 关闭当前工程
        /// </summary>
        public static void closeProject()
        {
            // The same gate as newProject. Only when it passes is the project closed and the close
            // logged.
            if (ProjectClass.showQuestion())
            {
                ProjectClass.projectClose();
                LogClass.AddLog(LogClass.操作类型.鼠标单击, "关闭工程", "工程-关闭");
            }
        }

        /// <summary>
        /// 打开工程方法
        /// </summary>
        public static void openProject()
        {
            // Opening goes entirely through the selectOpen dialog. Nothing here checks its result
            // or touches the recent list.
            selectOpen win = new selectOpen();
            win.ShowDialog();
        }

        /// <summary>
        /// Reports whether any Project under the Projects root has a projectName child equal to
        /// name. The path argument is not read. The break leaves only the scan of one Project's
        /// children, so with duplicate names index ends at the last matching Project. With no match
        /// it stays 0 and the method returns false.
        /// </summary>
        public static bool IsHaveNode(XmlDocument xmldoc, string name, string path, out int index)
        {
            bool flag = false;
            index = 0;
            // Throws if the document has no Projects root, because xmlRoot would be null.
            XmlNode xmlRoot = xmldoc.SelectSingleNode("Projects");
            XmlNodeList xmlNodeList = xmlRoot.ChildNodes;
            for (int i = 0; i < xmlNodeList.Count; ++i)
            {
                XmlNodeList xmlNl = xmlNodeList[i].ChildNodes;
                for (int j = 0; j < xmlNl.Count; ++j)
                {
                    if (xmlNl[j].Name == "projectName")
                    {
                        if (xmlNl[j].InnerText == name)
                        {
                            flag = true;
                            index = i;
                            break;
                        }
                    }
                }
            }
            return flag;
        }

        /// <summary>
        /// Creates the recent-projects file with a single entry for the project currently in
        /// TempVar. It builds the parent folder first so that Save does not fail on a missing
        /// directory.
        /// </summary>
        private static void CreateRecentProjectRecordFile(string path)
        {
            FileClass.BulidDir(FileClass.getFilePath(path));
            XmlDocument xmlDoc = new XmlDocument();
            XmlNode node = xmlDoc.CreateXmlDeclaration("1.0", "utf-8", "");
            xmlDoc.AppendChild(node);
            XmlNode root = xmlDoc.CreateElement("Projects");
            xmlDoc.AppendChild(root);

            XmlNode xmlElem1 = xmlDoc.CreateNode(XmlNodeType.Element, "Project", null);
            // Uses TempVar.Pdata and TempVar.ProjectPath, not any caller arguments. A null Pdata
            // makes this throw.
            CreateNode(xmlDoc, xmlElem1, "projectName", TempVar.Pdata.Story_tree.ProjectName);
            CreateNode(xmlDoc, xmlElem1, "projectPath", TempVar.ProjectPath);
            root.AppendChild(xmlElem1);
            xmlDoc.Save(path);
        }

        /// <summary>
        /// Records a project as most recent. An existing entry with the same name and path is moved
        /// to the front. Otherwise a new entry is inserted at the front and the list is cut back to
        /// ten.
        /// </summary>
        public static void InsertNewNode(string name, string projectPath)
        {
            string path = TempVar.Cache.getSavePath() + @"MallData\RecentProject.xml";
            //如果文件不存在则创建该xml文件
            if (!File.Exists(path))
            {
                // When the file is missing, the new file's single entry is taken from TempVar, not
                // from name and projectPath. newProject passes those same values, so the result
                // matches for that caller.
                CreateRecentProjectRecordFile(path);
            }
            else
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(path);
                XmlNode xmlRoot = xmlDoc.SelectSingleNode("Projects");
                XmlNodeList xmlNodeList = xmlRoot.ChildNodes;
                bool isHad = false;
                int index = -1;
                for (int i = 0; i < xmlNodeList.Count; ++i)
                {
                    XmlNodeList xmlNl = xmlNodeList[i].ChildNodes;
                    // Every Project entry must have exactly two children, name then path. On the
                    // first entry that does not, the method returns without saving anything.
                    if (xmlNl.Count != 2)
                        return;
                    if (xmlNl[0].Name == "projectName")
                    {
                        // A match needs both the name and the path to be equal. The same name at
                        // another path counts as a different project and gets its own entry.
                        if (xmlNl[0].InnerText == name)
                        {
                            if (xmlNl[1].Name == "projectPath")
                            {
                                if (xmlNl[1].InnerText == projectPath)
                                {
                                    isHad = true;
                                    index = i;
                                    break;
                                }
                            }
                        }
                    }
                }
                if (isHad == true)
                {
                    XmlNode xmlNode = xmlNodeList[index];
                    // InsertBefore on a node that is already in the tree moves it, so the entry
                    // goes to the front without a duplicate.
                    xmlDoc.SelectSingleNode("Projects").InsertBefore(xmlNode, xmlNodeList[0]);
                }
                else
                {
                    // The current first entry is the anchor for insertion. If the list is empty
                    // this is null, and InsertBefore then appends, which also puts the new entry
                    // first.
                    XmlNode xmlElem2 = xmlDoc.SelectSingleNode("Projects").ChildNodes[0];
                    XmlNode xmlElem = xmlDoc.CreateNode(XmlNodeType.Element, "Project", null);
                    XmlNode xmlNameElem = xmlDoc.CreateNode(XmlNodeType.Element, "projectName", null);
                    xmlNameElem.InnerText = name;
                    xmlElem.AppendChild(xmlNameElem);
                    XmlNode xmlPathElem = xmlDoc.CreateNode(XmlNodeType.Element, "projectPath", null);
                    xmlPathElem.InnerText = projectPath;
                    xmlElem.AppendChild(xmlPathElem);
                    xmlDoc.SelectSingleNode("Projects").InsertBefore(xmlElem, xmlElem2);
                    int count = xmlDoc.SelectSingleNode("Projects").ChildNodes.Count;
                    // Keeps at most ten entries, the newest first. For example, with ten stored
                    // entries plus the new one, count is 11 and the loop removes only the entry at
                    // index 10, the oldest.
                    if (count > 10)
                    {
                        for (int i = 10; i < count; ++i)
                        {
                            xmlDoc.SelectSingleNode("Projects").RemoveChild(xmlDoc.SelectSingleNode("Projects").ChildNodes[i]);
                        }
                    }
                }
                // Saved in both branches, so a move-to-front is persisted as well as an insertion.
                xmlDoc.Save(path);
            }
        }

        /// <summary>
        /// Builds the same one-entry file as CreateRecentProjectRecordFile, but swallows every
        /// failure. When no project is loaded, the Pdata access throws inside the try and no file
        /// is written.
        /// </summary>
        private static void CreateRecProXml(string path)
        {
            try
            {
                FileClass.BulidDir(FileClass.getFilePath(path));
                XmlDocument xmlDoc = new XmlDocument();
                XmlNode node = xmlDoc.CreateXmlDeclaration("1.0", "utf-8", "");
                xmlDoc.AppendChild(node);
                XmlNode root = xmlDoc.CreateElement("Projects");
                xmlDoc.AppendChild(root);

                XmlNode xmlElem1 = xmlDoc.CreateNode(XmlNodeType.Element, "Project", null);
                CreateNode(xmlDoc, xmlElem1, "projectName", TempVar.Pdata.Story_tree.ProjectName);
                CreateNode(xmlDoc, xmlElem1, "projectPath", TempVar.ProjectPath);
                root.AppendChild(xmlElem1);

                xmlDoc.Save(path);
            }
            catch { }
        }

        /// <summary>
        /// 获取最近打开项目名称
        /// </summary>
        /// <returns></returns>
        public static List<String> loadRecentProjectNames(out List<string> PathTipText)
        {
            // PathTipText receives the projectPath texts in the same order as names, so index i in
            // either list refers to the same stored entry.
            PathTipText = new List<string>();
            List<String> names = new List<string>();
            string path = TempVar.Cache.getSavePath() + @"MallData\RecentProject.xml";
            //如果文件不存在则创建该xml文件
            if (!File.Exists(path))
            {
                // On the start screen no project may be loaded. The creation can then fail
                // silently, and the Load below handles the missing file.
                CreateRecProXml(path);
            }
            XmlDocument xmlDoc = new XmlDocument();
            try
            {
                xmlDoc.Load(path);
            }
            catch
            {
                // An unreadable file is deleted and rebuilt once. If the second load also fails,
                // empty lists come back instead of an exception reaching the menu.
                File.Delete(path);
                CreateRecProXml(path);
                try
                {
                    xmlDoc.Load(path);
                }
                catch
                {
                    return names;
                }
            }
            XmlNode xmlRoot = xmlDoc.SelectSingleNode("Projects");
            XmlNodeList xmlNodeList = xmlRoot.ChildNodes;
            for (int i = 0; i < xmlNodeList.Count; ++i)
            {
                XmlNodeList xmlNl = xmlNodeList[i].ChildNodes;
                for (int j = 0; j < xmlNl.Count; ++j)
                {
                    // Any child that is not projectName is treated as the path. This relies on the
                    // two-child layout that InsertNewNode writes.
                    if (xmlNl[j].Name == "projectName")
                    {
                        names.Add(xmlNl[j].InnerText);
                    }
                    else
                    {
                        PathTipText.Add(xmlNl[j].InnerText);
                    }
                }
                // Stops after index 5, so at most six recent projects are returned even though
                // InsertNewNode keeps up to ten.
                if (i == 5)
                    break;
            }
            return names;
        }

        /// <summary>
        /// 删除最近打开项目工程xml文件
        /// </summary>
        /// <param name="index">索引</param>
        private static void RemoveIndex(int index)
        {
            string path = TempVar.Cache.getSavePath() + @"MallData\RecentProject.xml";
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(path);
            xmlDoc.SelectSingleNode("Projects").RemoveChild(xmlDoc.SelectSingleNode("Projects").ChildNodes[index]);
            xmlDoc.Save(path);
        }
        /// <summary>
        /// index is the entry's position in RecentProject.xml, matching the order
        /// loadRecentProjectNames returns. The name parameter is not used. A missing or empty
        /// folder leads to an offer to drop the entry, otherwise the project is opened and its
        /// entry moved to the front.
        /// </summary>
        public static void OpenRecentFile(int index, string name, string projectPath)
        {
            // A folder counts as a project only when it holds at least one .pelrazoO file at its
            // top level. Subfolders are not searched.
            if (!Directory.Exists(projectPath) || Directory.GetFiles(projectPath, "*.pelrazoO", SearchOption.TopDirectoryOnly).Length == 0)
            {
                if (MessageBox.Show("没有找到正确的文件，要删除该索引吗?",
                    "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    //删除该文件的索引
                    RemoveIndex(index);
                }
            }
            else
            {
                // The unsaved-changes gate runs only once the folder looks valid, so a broken
                // entry can be removed without closing the current project.
                if (ProjectClass.showQuestion())
                {
                    string[] fileList = Directory.GetFiles(projectPath, "*.pelrazoO", SearchOption.TopDirectoryOnly);
                    // The progress dialog both loads the project and shows progress. isInite
                    // together with openFile selects loading rather than saving. Only the first
                    // match found in the folder is opened.
                    SaveProBar saveBar = new SaveProBar(false);
                    saveBar.isInite = true;
                    try
                    {
                        //新工程-旧版加载工程
                        if (TempVar.Pdata != null) ProjectClass.projectClose();
                        saveBar.isInite = true;
                        saveBar.openFile = fileList[0];
                        saveBar.ShowDialog();
                        if (TempVar.Pdata != null) ProjectClass.projectInit();
                        LogClass.AddLog(LogClass.操作类型.鼠标单击, "打开工程", "工程-打开-成功");
                    }
                    catch
                    {
                        // On failure the dialog is closed and the failure is logged. Execution
                        // still falls through to the reordering below.
                        saveBar.Close();
                        LogClass.AddLog(LogClass.操作类型.鼠标单击, "打开工程", "工程-打开-失败");
                    }
                    //把文件索引移到第一个
                    if (index == 0)
                        return;
                    string path = TempVar.Cache.getSavePath() + @"MallData\RecentProject.xml";
                    XmlDocument xmlDoc = new XmlDocument();
                    xmlDoc.Load(path);
                    XmlNode xmlRoot = xmlDoc.SelectSingleNode("Projects");
                    XmlNodeList xmlNodeList = xmlRoot.ChildNodes;
                    XmlNode xmlNode = xmlNodeList[index];
                    // Moves the opened entry ahead of the first child. For example, opening entry
                    // 3 turns the order A, B, C, D into D, A, B, C.
                    xmlDoc.SelectSingleNode("Projects").InsertBefore(xmlNode, xmlDoc.SelectSingleNode("Projects").ChildNodes[0]);
                    xmlDoc.Save(path);
                }
            }
        }

        //将节点加入到指定的xml中

        private static void CreateNode(XmlDocument xmlDoc, XmlNode parentNode, string name, string value)
        {
            XmlNode node = xmlDoc.CreateNode(XmlNodeType.Element, name, null);
            node.InnerText = value;
            parentNode.AppendChild(node);
        }

        /// <summary>
        /// 保存工程
        /// </summary>
        public static void saveProject(bool _isAutoSave = false)
        {
            if (TempVar.Pdata != null && saveBar == null)
            {
                saveBar = new SaveProBar(_isAutoSave);
                saveBar.isSave = true;
                saveBar.ShowDialog();
                // Cleared only after the modal dialog returns, which releases the guard for the
                // next save.
                saveBar = null;
            }
        }

        /// <summary>
        /// 工程另存为
        /// </summary>
        public static void saveOtherProject()
        {
            System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            folderBrowserDialog1.Description = "请选择工程另存为路径：";
            if (DialogResult.OK == folderBrowserDialog1.ShowDialog())
            {
                string toPath = folderBrowserDialog1.SelectedPath;
                // Adds a trailing backslash before appending the project name. For example,
                // D:\Games becomes D:\Games\Name, and a drive root that already ends in a
                // backslash is left as it is.
                if (toPath.Substring(toPath.Length - 1) != @"\") toPath += @"\";
                // The file list is taken from Pdata.Project_path before the destination is built.
                // It is passed, together with the target folder, to the SaveOtherPro dialog, which
                // does the copying.
                List<string> fromFiles = FileClass.getFileList(TempVar.Pdata.Project_path, false);
                toPath += TempVar.Pdata.Story_tree.ProjectName;

                // Choosing the folder that holds the current project would give the same path, so
                // a " - 副本" suffix keeps the copy separate. The check is an exact string
                // comparison.
                if (TempVar.ProjectPath == toPath) toPath += " - 副本";
                SaveOtherPro win = new SaveOtherPro(1, new Object[2] { fromFiles, toPath });
                win.ShowDialog();
            }
        }

        /// <summary>
        /// 切换登录用户
        /// </summary>
        public static void SignIn()
        {
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "登录", "使用工具按钮登录");
            // Switching user goes through the user panel. The toolbar's enabled states are updated
            // separately by setToolEnabled.
            TempVar.MainForm.userPanel.function.changeUser();
        }

        /// <summary>
        /// 刷新工具菜单可用性
        /// </summary>
        public static void setToolEnabled()
        {
            bool isHad = TempVar.uInfo != null;
            TempVar.MainForm.mainToolsBar1.signIn.Enabled = !isHad;
            TempVar.MainForm.mainToolsBar1.packGame.Enabled = isHad && TempVar.Opening;
            TempVar.MainForm.mainMenuBar1.packGame.Enabled = isHad && TempVar.Opening;
            TempVar.MainForm.mainToolsBar1.cloudDisk.Enabled = isHad;
            TempVar.MainForm.mainToolsBar1.supermarket.Enabled = isHad && TempVar.Opening;
            TempVar.MainForm.mainMenuBar1.ResShop.Enabled = isHad && TempVar.Opening;
            TempVar.MainForm.mainMenuBar1.oldGamePack.Enabled = isHad && TempVar.Opening;
        }

        //----------编辑菜单--------------

        /// <summary>
        /// 修改设定
        /// </summary>
        public static void setData()
        {
            // After the settings dialog, the message box is rebuilt from Pdata.System.Talk and the
            // scene is redrawn, whether or not anything changed.
            SystemWin win = new SystemWin(0);
            win.ShowDialog();
            // Creates the scene's message object on first use, so the Update call below never gets
            // a null.
            if (TempVar.MainForm.gameScene1.function.message == null) TempVar.MainForm.gameScene1.init();
            TempVar.MainForm.gameScene1.function.message.Update(TempVar.Pdata.System.Talk);
            TempVar.MainForm.gameScene1.function.IsUpdate = true;
            TempVar.MainForm.gameScene1.Refresh();
            // Button images depend on the settings, so the resource list is reloaded only when it
            // is showing that folder.
            if (TempVar.MainForm.resourcesPlane.list.ResPath == @"Graphics\Button")
                TempVar.MainForm.resourcesPlane.list.UpdateData();
        }

        /// <summary>
        /// 设置编辑器
        /// </summary>
        public static void setTool()
        {
            ToolSet win = new ToolSet();
            if (win.ShowDialog() == DialogResult.OK)
            {
                TempVar.MainForm.gameScene1.Refresh();
            }
        }

        /// <summary>
        /// 查找事件
        /// </summary>
        public static void search()
        {
            // In easy mode the easy event list's C_dataToTag runs before the search opens. The
            // same step comes before replace, text import, testing and publishing.
            if (!TempVar.Pdata.HardMode) TempVar.MainForm.eventPanel.eventListEasy2.function.C_dataToTag();
            Search win = new Search();
            win.ShowDialog();
        }

        /// <summary>
        /// 查找并替换
        /// </summary>
        public static void replace()
        {
            if (!TempVar.Pdata.HardMode) TempVar.MainForm.eventPanel.eventListEasy2.function.C_dataToTag();
            Replace win = new Replace();
            win.ShowDialog();
            // Replacing may have changed data, so the project is marked unsaved even if the dialog
            // was cancelled.
            ProjectClass.setUnSaveText();
        }

        //----------视图菜单--------------

        /// <summary>
        /// 修改编辑界面显示大小
        /// </summary>
        public static void size()
        {
            TempVar.showStyle = !TempVar.showStyle;
            TempVar.MainForm.panel2.AutoScroll = TempVar.showStyle;
            TempVar.MainForm.gameScene1.function.IsStyleChange = true;
            TempVar.MainForm.gameScene1.function.IsUpdate = true;
            TempVar.MainForm.gameScene1.function.Resize = true;
            TempVar.MainForm.gameScene1.Refresh();
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "原始尺寸/自动适应设置", TempVar.showStyle ? "原始大小" : "自动适应");
            // The toolbar icon is updated last so that it matches the new showStyle.
            TempVar.MainForm.mainToolsBar1.setSizePic();
        }

        //------------工具菜单-------------

        /// <summary>
        /// 批量文本导入
        /// </summary>
        public static void textIn()
        {
            if (!TempVar.Pdata.HardMode) TempVar.MainForm.eventPanel.eventListEasy2.function.C_dataToTag();
            // Any exception from the import dialog is swallowed, and the log entry and achievement
            // are then skipped as well.
            try
            {
                MessageAllInput2 win = new MessageAllInput2();
                win.Owner = TempVar.MainForm;
                win.ShowDialog();
                LogClass.AddLog(LogClass.操作类型.鼠标单击, "批量文本导入", "批量文本导入 - " + (win.ok ? "成功" : "取消"));
                UserClass.AddAchievementValue(UserClass.a成就变量.pl批量文本导入次数);
            }
            catch { }
        }

        /// <summary>
        /// Legacy batch text import through MessageAllInput. Unlike textIn, the easy-mode
        /// write-back happens inside the try, so a failure there is swallowed too.
        /// </summary>
        public static void textInOld()
        {
            try
            {
                if (!TempVar.Pdata.HardMode) TempVar.MainForm.eventPanel.eventListEasy2.function.C_dataToTag();
                MessageAllInput win = new MessageAllInput();
                win.Owner = TempVar.MainForm;
                win.ShowDialog();
                LogClass.AddLog(LogClass.操作类型.鼠标单击, "批量文本导入", "批量文本导入 - " + (win.ok ? "成功" : "取消"));
                UserClass.AddAchievementValue(UserClass.a成就变量.pl批量文本导入次数);
            }
            catch { }
        }

        /// <summary>
        /// 导出UI
        /// </summary>
        public static void outUI()
        {
            UIOutBox win = new UIOutBox();
            win.ShowDialog();
        }

        /// <summary>
        /// 导入UI
        /// </summary>
        public static void inputUI()
        {
            // isMakeBackUp decides whether the import goes ahead. hadBackUp remembers whether a
            // backup was really written, which selects the final message.
            bool isMakeBackUp = false;
            bool hadBackUp = false;
            UIClass ui = new UIClass();

            OpenFileDialog FileDialog = new OpenFileDialog();
            FileDialog.Filter = "橙光UI文件 (*.oui)|*.oui";

            if (FileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                UIClass ui2 = new UIClass();
                //添加备份

                string dataStr = string.Format(@"{0:yyyy_MM_dd_HH-mm_ss_ffff}", DateTime.Now);
                FileClass.BulidDir(TempVar.Pdata.Project_path + @"\橙光UI备份");
                string OUDBackPath = TempVar.Pdata.Project_path + @"\橙光UI备份\橙光UI备份_" + dataStr;
                // A blank 960x540 image is passed to MakerUI for the backup .oui. The backup
                // file's name carries a timestamp down to ten-thousandths of a second.
                isMakeBackUp = hadBackUp = ui2.MakerUI(OUDBackPath + ".oui", "备份", new Bitmap(960, 540));
                if (isMakeBackUp)
                {
                    FileClass.BulidDir(OUDBackPath);
                    FileClass.BulidDir(OUDBackPath + @"\Button");
                    FileClass.BulidDir(OUDBackPath + @"\UI");
                    FileClass.BulidDir(OUDBackPath + @"\System");
                    FileClass.BulidDir(OUDBackPath + @"\Other");

                    // Besides the .oui, the raw Button, UI, System and Other graphics folders are
                    // copied into a folder next to it with the same name.
                    FileClass.CopyDir(TempVar.Pdata.Project_path + @"\Graphics\Button", OUDBackPath + @"\Button");
                    FileClass.CopyDir(TempVar.Pdata.Project_path + @"\Graphics\UI", OUDBackPath + @"\UI");
                    FileClass.CopyDir(TempVar.Pdata.Project_path + @"\Graphics\System", OUDBackPath + @"\System");
                    FileClass.CopyDir(TempVar.Pdata.Project_path + @"\Graphics\Other", OUDBackPath + @"\Other");
                }
                else
                {
                    // If the backup failed, the user may still choose to import without one.
                    // Answering No ends the command with nothing changed.
                    isMakeBackUp = DialogResult.Yes == MessageBox.Show("自动备份UI失败，是否继续进行UI导入?", "",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                }
                if (isMakeBackUp)
                {
                    // When LoadUI returns false, the command ends with no message and the project
                    // is not marked unsaved.
                    if (!ui.LoadUI(FileDialog.FileName))
                        return;
                    if (hadBackUp)
                    {
                        MessageBox.Show("导入UI完成！\n之前UI已自动备份。\n\n路径: " + TempVar.Pdata.Project_path + @"\橙光UI备份", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    else
                    {
                        MessageBox.Show("导入UI完成！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    ProjectClass.setUnSaveText();
                }
            }
        }

        /// <summary>
        /// 切换编辑模式
        /// </summary>
        public static void changeM()
        {
            // Switches the selected story map between easy and advanced mode. Nothing happens when
            // no map is selected.
            MapInfo map = TempVar.MainForm.storyTree.function.getSelectMapInfo();
            if (map == null) return;
            // Going from advanced to easy with commands in the list may lose data, so that case
            // alone asks first. Empty maps and easy-to-advanced switches go ahead silently.
            if (map.IsHard && map.List.Count > 0)
            {
                if (MessageBox.Show("高级模式转换为初级模式，有可能丢失或覆盖一些数据，\n\n是否继续转换？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }
            }

            // The log reads HardMode before the toggle, so the text names the mode being switched
            // to.
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "转换模式", "转换为--" + (TempVar.Pdata.HardMode ? "初级模式" : "高级模式"));
            TempVar.MainForm.eventPanel.eventListEasy2.function.C_dataToTag();
            // The project-wide HardMode follows the selected map's new mode. For example,
            // switching an easy map sets both values to true.
            TempVar.Pdata.HardMode = map.IsHard = !map.IsHard;

            TreeNode tree = TempVar.MainForm.storyTree.function.getSelectTree();
            // Tree icon 1 marks an advanced map and icon 2 an easy one. All three image indexes
            // are set so that the icon stays the same whether or not the node is selected.
            tree.ImageIndex = map.IsHard ? 1 : 2;
            tree.StateImageIndex = map.IsHard ? 1 : 2;
            tree.SelectedImageIndex = map.IsHard ? 1 : 2;

            TempVar.MainForm.eventPanel.ChangeMode(map);
            TempVar.MainForm.eventSetPanel.Init();
            ProjectClass.setUnSaveText();

            // The custom UI and floating-button tools are shown while at least one map in the
            // project is advanced.
            bool isHaveHardMode = false;
            for (int i = 0; i < TempVar.Pdata.Story_tree.List.Count; i++)
            {
                if (TempVar.Pdata.Story_tree.List[i].IsHard)
                {
                    isHaveHardMode = true;
                    break;
                }
            }

            EventClass.UpdateMapInfo();
            // Records the state after the switch as an undo step for the selected map.
            MakeClass.AddRecord(TempVar.MainForm.storyTree.function.getSelectMapInfo(), EventClass.GetMapID(), 0, 0);
            TempVar.MainForm.mainToolsBar1.editCustomUI.Visible = isHaveHardMode;
            TempVar.MainForm.mainToolsBar1.editFloatButton.Visible = TempVar.MainForm.mainToolsBar1.editCustomUI.Visible;
        }

        /// <summary>
        /// 测试
        /// </summary>
        public static void testGame(int testId = -1)
        {
            //测试功能按钮上bitmap字体。
            if (!Directory.Exists(TempVar.ProjectPath + @"\Font"))
            {
                FileClass.BulidDir(TempVar.ProjectPath + @"\Font");
                ImageClass.MakerBitmapFont();
            }

            // A project whose ID is null_project, with nobody signed in, gets the offline dialog
            // first. If that signs someone in, the project is saved right away.
            if (TempVar.Pdata.ProjectHard.ID == "null_project" && TempVar.uInfo == null)
            {
                Offline offline = new Offline();
                offline.ShowDialog();
                if (TempVar.uInfo != null) saveProject();
            }
            ProjectClass.makeCGSmall();
            // The title image is generated only while the cover is still the default. oldTestGame
            // always regenerates it.
            if (TempVar.Pdata.coverImage == "默认")
                ProjectClass.makeTitleJPG();
            if (testId == -1)
                UserClass.AddAchievementValue(UserClass.a成就变量.cs测试游戏);
            else
                UserClass.AddAchievementValue(UserClass.a成就变量.fd分段测试);

            // The write-back needs a selected node below the root (Level > 0), that is, an actual
            // map rather than the project node.
            if (!TempVar.Pdata.HardMode && TempVar.MainForm.storyTree.treeView1.SelectedNode != null && TempVar.MainForm.storyTree.treeView1.SelectedNode.Level > 0)
                TempVar.MainForm.eventPanel.eventListEasy2.function.C_dataToTag();
            // The test map id and IsNeedMakeData must be set before saveProject, since the save
            // that follows is the one that builds the game data.
            ProjectClass.TestMapID = testId;
            ProjectClass.IsNeedMakeData = true;
            saveProject();
            TempVar.MainForm.function.HideAm();

            InterpreterForm game = new InterpreterForm();
            // The built-in player window is shown without blocking, so the editor stays usable
            // while the test runs.
            if (game != null && !game.IsDisposed) game.Show();
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "测试游戏", testId == -1 ? "测试全部" : "分段测试-剧情ID:" + testId);
        }

        /// <summary>
        /// 测试
        /// </summary>
        public static void oldTestGame(int testId = -1)
        {
            //测试功能按钮上bitmap字体。
            if (!Directory.Exists(TempVar.ProjectPath + @"\Font"))
            {
                FileClass.BulidDir(TempVar.ProjectPath + @"\Font");
                ImageClass.MakerBitmapFont();
            }

            if (TempVar.Pdata.ProjectHard.ID == "null_project" && TempVar.uInfo == null)
            {
                Offline offline = new Offline();
                offline.ShowDialog();
                if (TempVar.uInfo != null) saveProject();
            }
            ProjectClass.makeCGSmall();
            ProjectClass.makeTitleJPG();
            if (testId == -1)
                UserClass.AddAchievementValue(UserClass.a成就变量.cs测试游戏);
            else
                UserClass.AddAchievementValue(UserClass.a成就变量.fd分段测试);

            if (!TempVar.Pdata.HardMode && TempVar.MainForm.storyTree.treeView1.SelectedNode != null && TempVar.MainForm.storyTree.treeView1.SelectedNode.Level > 0)
                TempVar.MainForm.eventPanel.eventListEasy2.function.C_dataToTag();
            ProjectClass.TestMapID = testId;
            ProjectClass.IsNeedMakeData = true;
            saveProject();
            TempVar.MainForm.function.HideAm();

            ProjectClass.OpenGame_EXE(TempVar.ProjectPath, "OrangeSim.exe", "");
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "测试游戏", testId == -1 ? "测试全部" : "分段测试-剧情ID:" + testId);
        }

        /// <summary>
        /// 分段测试
        /// </summary>
        public static void testMinGame()
        {
            // The currently selected story index preselects the map in the picker. Cancelling only
            // logs.
            int index = TempVar.MainForm.storyTree.function.getSelectedIndex();
            StoryDialog win = new StoryDialog(index);
            win.Text = "分段测试";
            win.ShowDialog();
            if (win.ok)
                testGame(win.returnMap.Id);
            else
                LogClass.AddLog(LogClass.操作类型.鼠标单击, "测试游戏", "分段测试-取消");
        }

        /// <summary>
        /// 分段测试
        /// </summary>
        public static void oldTestMinGame()
        {
            int index = TempVar.MainForm.storyTree.function.getSelectedIndex();
            StoryDialog win = new StoryDialog(index);
            win.Text = "分段测试";
            win.ShowDialog();
            // Same as testMinGame but runs the chosen map through oldTestGame.
            if (win.ok)
                oldTestGame(win.returnMap.Id);
            else
                LogClass.AddLog(LogClass.操作类型.鼠标单击, "测试游戏", "分段测试-取消");
        }

        /// <summary>
        /// 发布游戏
        /// </summary>
        public static void packGame()
        {
            //测试ID=-1时发布游戏
            ProjectClass.TestMapID = -1;
            // As in testing, these flags are set before the save so that it builds release data.
            ProjectClass.IsNeedMakeData = true;
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "游戏发布", "");
            if (!TempVar.Pdata.HardMode) TempVar.MainForm.eventPanel.eventListEasy2.function.C_dataToTag();
            saveProject();
            // Type 0 is the publishing agreement. Declining it stops the command after the save,
            // with gameVersion unchanged.
            if (!ShowProtocol(0)) return;
            ProjectClass.makeCGSmall();

            // The version number is raised before the packer opens, even if the packer is then
            // cancelled.
            TempVar.Pdata.gameVersion++;
            makeP_New = new MakePack_New();
            makeP_New.ShowDialog();
        }

        /// <summary>
        /// 旧版打包游戏
        /// </summary>
        public static void oldPackGame()
        {
            //测试ID=-1时发布游戏
            ProjectClass.TestMapID = -1;
            ProjectClass.IsNeedMakeData = true;
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "游戏发布-旧版", "");
            // As in packGame, the easy-mode edits are written back before the save.
            if (!TempVar.Pdata.HardMode) TempVar.MainForm.eventPanel.eventListEasy2.function.C_dataToTag();
            saveProject();
            if (!ShowProtocol(0)) return;
            ProjectClass.makeCGSmall();

            TempVar.Pdata.gameVersion++;
            makeP = new MakePack();
            // The legacy packer may refuse to start. gameVersion has already been raised by then.
            if (!makeP.function.IsToPackGameInit()) return;
            makeP.ShowDialog();
        }

        //------------帮助菜单-------------

        public static void CheckVersion_Paint(object sender, PaintEventArgs e)
        {
            ((ToolStripMenuItem)sender).Text = "";
            Size size = TextRenderer.MeasureText("七", ((ToolStripMenuItem)sender).Font);
            e.Graphics.DrawString("检查更新", ((ToolStripMenuItem)sender).Font, ((ToolStripMenuItem)sender).Selected ? Brushes.White : Brushes.Black, new PointF(34, (((ToolStripMenuItem)sender).Height - size.Height) / 2));
            // When DetectNew is set, a red 5x5 dot is drawn just past the label's right end, at y
            // = Height minus the glyph height.
            if (DetectNew)
            {
                Size size2 = TextRenderer.MeasureText("检查更新", ((ToolStripMenuItem)sender).Font);
                e.Graphics.FillEllipse(Brushes.Red, size2.Width + 33,
                    ((ToolStripMenuItem)sender).Height - size.Height, 5, 5);
            }
        }

        /// <summary>
        /// Turns on the red dot drawn by CheckVersion_Paint. It is a public static, so the update
        /// check can set it from outside.
        /// </summary>
        public static bool DetectNew = false;
        /// <summary>
        /// 检查更新
        /// </summary>
        public static void CheckVersion()
        {
            // The Wait dialog does the check. The message appears only if the dialog ends with OK
            // and reports that the installed version is current.
            Wait win = new Wait(false);
            win.Owner = TempVar.MainForm;
            win.MenuCheck = true;
            if (win.ShowDialog() == DialogResult.OK)
            {
                if (win.IsNew)
                {
                    MessageBox.Show("您的橙光工具已是最新版本，不用升级~", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
        }

        /// <summary>
        /// When true, the built-in material shop opens modally, and any modeless instance is closed
        /// first. When false, the modeless window is reused.
        /// </summary>
        public static bool supermarketParentFormIsShowdialog = false;
        private static NetGuideWindow _netGuideWindow;
        /// <summary>
        ///素材库
        /// </summary>
        public static void supermarket()
        {
            // If the framework check fails and the user declines the guide, the external tool is
            // skipped and the built-in shop opens further down.
            bool isCanRun = true;
            //判断是否需要进行.net更新
            if (!CheckDotNetVersion())
            {
                _netGuideWindow = new NetGuideWindow();
                _netGuideWindow.StartPosition = FormStartPosition.CenterScreen;
                if (_netGuideWindow.ShowDialog() != DialogResult.OK)
                {
                    isCanRun = false;
                }
                _netGuideWindow.Close();
                _netGuideWindow.Dispose();
                _netGuideWindow = null;
            }
            if (isCanRun)
            {
                // When mtrl.exe is present the external tool is used and the method returns after
                // starting it. This path reads TempVar.uInfo and Pdata, so it needs a signed-in
                // user and an open project.
                if (File.Exists(Application.StartupPath + "\\Mall\\mtrl.exe"))
                {
                    // The arguments are separated by spaces. Only the project path is quoted,
                    // because it may contain spaces. The user name goes as Base64 so that spaces
                    // and quotes in it do not split the argument list, and the screen size is sent
                    // as width*height, for example 960*540. The password, as Base64, goes as the
                    // first line of the tool's standard input, which other processes cannot read.
                    string exeParam = string.Format("{0} {1} {2} {3} \"{4}\" {5} {6}",
                        Utils.SetStringToBase64(TempVar.uInfo.UserName),
                        TempVar.uInfo.UID, TempVar.uInfo.SessionId, ProjectClass.ToolVersion, TempVar.Pdata.Project_path,
                        String.Format("{0}*{1}", TempVar.Pdata.Screen_hash.Width, TempVar.Pdata.Screen_hash.Height),
                        WebClass.BASE_CG_URL);
                    Process ps = new Process()
                    {
                        StartInfo =
                        {
                            FileName = Application.StartupPath + "\\Mall\\mtrl.exe",
                            WorkingDirectory = Application.StartupPath + "\\Mall",
                            CreateNoWindow = true,
                            Arguments = exeParam,
                            UseShellExecute = false,
                            RedirectStandardInput = true
                        }
                    };
                    ps.Start();
                    // Stdin is closed right after the one line, so the tool gets end-of-input
                    // after the password.
                    ps.StandardInput.WriteLine(Utils.SetStringToBase64(TempVar.uInfo.PassWord));
                    ps.StandardInput.Close();
                    // The communication thread starts only once per editor run, however many times
                    // the tool is launched.
                    if (downOuiThread == null)
                    {
                        downOuiThread = new Thread(ProjectClass.CommunicateRun);
                        downOuiThread.IsBackground = true;
                        downOuiThread.Start();
                    }
                    return;
                }
            }
            switch (supermarketParentFormIsShowdialog)
            {
                case false:
                    // The first open logs, checks the shop agreement (type 1) and records the
                    // achievement. Later opens only restore and refresh the existing window.
                    if (TempVar.NewMallForm == null)
                    {
                        LogClass.AddLog(LogClass.操作类型.鼠标单击, "打开素材库", "");
                        if (!ShowProtocol(1)) return;
                        UserClass.AddAchievementValue(UserClass.a成就变量.sc素材库使用);
                        TempVar.NewMallForm = new Mall.MallMain_New();
                        TempVar.NewMallForm.Show();
                        if (TempVar.isMallSign)
                        {
                            TempVar.isMallSign = false;
                        }
                        addMallVersion();
                        break;
                    }
                    else
                    {
                        TempVar.NewMallForm.WindowState = FormWindowState.Normal;

                        Size scenSize = WindowClass.GetSceneSize();
                        // Restores the window at its minimum size, centred on the screen. For
                        // example, a 1920x1080 screen with a 1000x700 minimum puts it at (460,
                        // 190).
                        TempVar.NewMallForm.Location = new Point((scenSize.Width - TempVar.NewMallForm.MinimumSize.Width) / 2, (scenSize.Height - TempVar.NewMallForm.MinimumSize.Height) / 2);
                        TempVar.NewMallForm.Size = TempVar.NewMallForm.MinimumSize;

                        TempVar.NewMallForm.panelMin.Refresh();
                        TempVar.NewMallForm.panelMax.Refresh();
                        TempVar.NewMallForm.panelClose.Refresh();
                        TempVar.NewMallForm.function.isDataChanging = false;
                        TempVar.NewMallForm.function.isUpdate = true;
                        TempVar.NewMallForm.function.GetPGoodsData();
                        TempVar.NewMallForm.Show();
                    }
                    break;
                case true:
                    if (TempVar.NewMallForm != null)
                    {
                        // A modeless instance is closed so that only the modal one exists
                        // afterwards.
                        TempVar.NewMallForm.Close();
                    }

                    LogClass.AddLog(LogClass.操作类型.鼠标单击, "打开素材库", "");
                    if (!ShowProtocol(1)) return;
                    UserClass.AddAchievementValue(UserClass.a成就变量.sc素材库使用);
                    TempVar.NewMallForm = new Mall.MallMain_New();
                    TempVar.NewMallForm.ShowDialog();
                    if (TempVar.isMallSign)
                    {
                        TempVar.isMallSign = false;
                    }
                    addMallVersion();

                    break;
            }
        }

        /// <summary>
        /// Reads the .NET 4 Full install key under HKLM and compares its Release value with a fixed
        /// threshold. A missing key, a missing value or any read error gives false, which sends
        /// supermarket to the guide window.
        /// </summary>
        static bool CheckDotNetVersion()
        {
            try
            {
                RegistryKey ndpKey = Registry.LocalMachine.OpenSubKey(NetVersion.NetFrameworkRegistryPath);

                RegistryKey installKey = ndpKey.OpenSubKey(@"v4\Full");
                if (installKey == null)
                {
                    return false;
                }
                int NetFrameVersion = Convert.ToInt32(installKey.GetValue("Release").ToString());
                installKey.Close();
                ndpKey.Close();
                installKey = null;
                ndpKey = null;
                return NetFrameVersion >= 378389;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 显示素材库隐私保护对话框
        /// </summary>
        private static bool ShowProtocol(int type)
        {
            string path = TempVar.Cache.getSavePath() + @"MallData\";
            // Type 0 is the publishing agreement and type 1 the material-shop agreement, each with
            // its own marker file. Only the file's existence is checked, so one acceptance lasts
            // until the file is deleted.
            string fileName = type == 0 ? "protocolG.vdt" : "protocolM.vdt";

            if (File.Exists(path + fileName)) return true;
            else
            {
                Protocol win = new Protocol(type);
                win.ShowDialog();
                if (win.isOk)
                {
                    FileClass.BulidDir(path);
                    StreamWriter file = new StreamWriter(path + fileName);
                    // The shop marker stores the tool version and the publishing marker stays
                    // empty. The content is never read here.
                    file.Write(type == 1 ? ProjectClass.ToolVersion : "");
                    file.Close();
                    file.Dispose();
                    return true;
                }
                else return false;
            }
        }

        /// <summary>
        /// 添加素材库未读更新图标
        /// </summary>
        public static void addMallVersion()
        {
            // The toolbar icon is first reset to the plain shop image. When the service reports a
            // nonzero status, the returned version number is written to MallData\version.vdt,
            // overwriting the previous value.
            Hashtable UpdateHash = WebClass.getUpdateMall();
            TempVar.MainForm.mainToolsBar1.supermarket.Image = Properties.Resources.ico_6;
            if (UpdateHash != null && ((int)UpdateHash["status"] != 0))
            {
                int VersionNum = int.Parse(((Hashtable)UpdateHash["data"])["version"].ToString());
                string path = TempVar.Cache.getSavePath() + @"MallData\";
                if (!System.IO.Directory.Exists(path))
                {
                    FileClass.BulidDir(path);
                }
                StreamWriter sw = new StreamWriter(path + "version.vdt");
                string VersionStr = VersionNum.ToString();
                sw.Write(VersionStr);
                sw.Close();
            }
        }

        /// <summary>
        /// 打开游戏文件夹
        /// </summary>
        public static void openGameFolder()
        {
            string p = TempVar.ProjectPath;
            // Opens the project folder through WebClass.openNetwork, the same call used for web
            // links.
            WebClass.openNetwork(p, TempVar.MainForm.Handle);
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "打开游戏文件夹", "打开游戏文件夹 -"+TempVar.ProjectPath);
        }

        /// <summary>
        /// 显示教程
        /// </summary>
        public static void showHelpText(string name = "ORG.html")
        {
            string path = Application.StartupPath + @"\ORG.chm";
            Process hh = new Process();
            // hh.exe takes "file.chm::topic", so name selects the page inside ORG.chm. The default
            // is ORG.html.
            ProcessStartInfo info = new ProcessStartInfo("hh.exe", path + "::" + name);
            hh.StartInfo = info;
            hh.Start();
            UserClass.AddAchievementValue(UserClass.a成就变量.bz使用帮助);
        }

        /// <summary>
        /// 打开视频教程
        /// </summary>
        public static void VoideHelp()
        {
            WebClass.JumpTo6RWeb(TYPE.VOIDEHELP, TempVar.MainForm.Handle);
        }

        /// <summary>
        /// 召唤橙娘
        /// </summary>
        public static void openGuide()
        {
            // Toggles the guide character. The new state is kept in the user settings, and a check
            // mark on the menu item shows it.
            TempVar.UserTR.OpenGirl = !TempVar.UserTR.OpenGirl;
            OrangeGirlClass.IsVisible(TempVar.UserTR.OpenGirl);
            TempVar.MainForm.mainMenuBar1.Guide.Image = TempVar.UserTR.OpenGirl ? Properties.Resources.dui : null;
            string s = TempVar.UserTR.OpenGirl ? "出现" : "消失";
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "召唤橙娘", "召唤橙娘 - " + s);
        }

        /// <summary>
        /// 反馈问题
        /// </summary>
        public static void feedBack()
        {
            FeedBackWin win = new FeedBackWin();
            win.ShowDialog();
            if (win.isOk)
                LogClass.AddLog(LogClass.操作类型.鼠标单击, "反馈问题", "反馈问题 - 提交");
            else
                LogClass.AddLog(LogClass.操作类型.鼠标单击, "反馈问题", "反馈问题 - 取消");
        }

        /// <summary>
        ///显示版本信息
        /// </summary>
        public static void showVersionInfo()
        {
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "显示版本信息", "");
            VersionInfo win = new VersionInfo();
            win.ShowDialog();
        }

        /// <summary>
        ///关于66RPG
        /// </summary>
        public static void aboutUs()
        {
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "关于66RPG", "");
            WebClass.openNetwork("http://www.calranor.com/", TempVar.MainForm.Handle);
        }

        //----------功能区--------------

        /// <summary>
        /// 撤销修改触发
        /// </summary>
        public static void cancel()
        {
            // In easy mode with a map selected, getTag runs before the undo step. reform does the
            // same before redo. Both mark the project unsaved afterwards.
            if (!TempVar.Pdata.HardMode && TempVar.MainForm.storyTree.treeView1.SelectedNode.Level > 0)
            {
                TempVar.MainForm.eventPanel.eventListEasy2.function.getTag();
            }
            MakeClass.BackStep();
            ProjectClass.setUnSaveText();
        }

        /// <summary>
        /// 重做修改触发
        /// </summary>
        public static void reform()
        {
            if (!TempVar.Pdata.HardMode && TempVar.MainForm.storyTree.treeView1.SelectedNode.Level > 0)
            {
                TempVar.MainForm.eventPanel.eventListEasy2.function.getTag();
            }
            MakeClass.NextStep();
            ProjectClass.setUnSaveText();
        }

        /// <summary>
        ///打开云盘窗口
        /// </summary>
        public static void CloudDisk()
        {
            // The argument false is passed to the CloudDisk window, which runs modally.
            CloudDisk cloud = new CloudDisk(false);
            cloud.ShowDialog();
        }

        //----------其他--------------

        /// <summary>
        /// 输出工程日志
        /// </summary>
        public static void OutCtrl()
        {
            // Without a project there is nowhere to write, so nothing happens. Otherwise the
            // operation log is saved as user_timestamp.xml in the project folder, with 橙光 as the
            // name when signed out, and that folder is opened.
            if (TempVar.Pdata == null) return;
            DateTime t = DateTime.Now;
            string s = string.Format(@"{0:yyyy_MM_dd_HH-mm_ss_ffff}", t);
            string p = TempVar.Pdata.Project_path + @"\" +
                ((TempVar.uInfo == null) ? "橙光" : TempVar.uInfo.UserName) + "_" + s + ".xml";
            FileClass.StringToFile(p, LogClass.ToXML());
            WebClass.openNetwork(TempVar.Pdata.Project_path, TempVar.MainForm.Handle);
        }

        /// <summary>
        /// 输出文本
        /// </summary>
        public static void outText()
        {
            try
            {
                string s = string.Format(@"{0:yyyy_MM_dd_HH-mm_ss_ffff}", DateTime.Now);
                string p = TempVar.Pdata.Project_path + @"\" + TempVar.Pdata.Story_tree.ProjectName + "_" + s + ".txt";
                var outWriter = new StreamWriter(p);
                // One header line per chapter, then two lines per text command: the first
                // Parameter in 【】, or an empty line when it is blank, and then the third Parameter
                // after textToNull. Other command types are skipped.
                foreach (MapInfo map in TempVar.Pdata.Story_tree.List)
                {
                    outWriter.WriteLine("==========章节：" + map.Name + "==========");
                    foreach (EventCommand em in map.List)
                    {
                        if (em.Code != EventCommand.EventID.文本) continue;
                        outWriter.WriteLine(em.Parameter[0] != "" ? "【" + em.Parameter[0] + "】" : "");
                        var s1 = em.Parameter[2];
                        Game_Message.textToNull(ref s1);
                        outWriter.WriteLine(s1);
                    }
                }
                outWriter.Flush();
                outWriter.Close();

                // The folder opens after the success box closes. Any exception during the export
                // shows the failure box instead.
                MessageBoxEx win = new MessageBoxEx("剧本导出", "柳丁提示", "已成功导出剧本！\n\n点击【确定】打开文件夹~", 0);
                win.ShowDialog();
                WebClass.openNetwork(TempVar.Pdata.Project_path, TempVar.MainForm.Handle);
            }
            catch
            {
                MessageBoxEx win = new MessageBoxEx("剧本导出", "柳丁提示", "\n 剧本导出失败！请重试。", 1);
                win.ShowDialog();
            }
        }

        /// <summary>
        /// Runs the custom UI editor modally and then marks the project unsaved, whether or not
        /// anything was edited.
        /// </summary>
        public static void editUI()
        {
            CustomUI.MainForm win = new CustomUI.MainForm();
            win.ShowDialog();
            ProjectClass.setUnSaveText();
        }

        /// <summary>
        /// Same pattern for the floating-button editor, plus a scene redraw so that the buttons
        /// show their new state.
        /// </summary>
        public static void editFB()
        {
            FloatButton.FBEditForm win = new FloatButton.FBEditForm();
            LogClass.AddLog(LogClass.操作类型.鼠标按下, "操作悬浮组件", "打开主面板");
            win.ShowDialog();
            ProjectClass.setUnSaveText();
            TempVar.MainForm.gameScene1.Refresh();
        }

        public static void aKeyButton()
        {
            // Akey(false) opens the one-key button tool. aKeyDelButton opens the same window with
            // true for the clear variant.
            Akey win = new Akey(false);
            win.ShowDialog();
        }

        /// <summary>
        /// 一键清除按钮
        /// </summary>
        public static void aKeyDelButton()
        {
            Akey win = new Akey(true);
            win.ShowDialog();
        }

        /// <summary>
        /// Strips colour markup from the third Parameter of every text command in every map.
        /// Cancelling the confirmation changes nothing. If an exception occurs partway, the maps
        /// already processed stay changed and only the failure box appears.
        /// </summary>
        public static void aKeyDelColor()
        {
            if (DialogResult.Cancel == MessageBox.Show("确定一键清除文本颜色，还原为对话默认颜色？", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Question))
            {
                return;
            }
            try
            {
                string s;
                foreach (MapInfo map in TempVar.Pdata.Story_tree.List)
                {
                    foreach (EventCommand em in map.List)
                    {
                        if (em.Code != EventCommand.EventID.文本)
                        {
                            continue;
                        }
                        else
                        {
                            //修改剧本内容
                            s = em.Parameter[2];
                            Game_Message.MsgClearColor(ref s);
                            em.Parameter[2] = s;
                        }

                    }
                    // Easy maps get setTag after the edit so that the easy list reflects the
                    // cleaned text.
                    if (!map.IsHard)
                    {
                        TempVar.MainForm.eventPanel.eventListEasy2.function.setTag(map, true);
                    }
                }
                // The selected map is refreshed once more so that the visible list shows the
                // change even if it was already open.
                MapInfo m = TempVar.MainForm.storyTree.function.getSelectMapInfo();
                if (m != null && !m.IsHard)
                {
                    TempVar.MainForm.eventPanel.eventListEasy2.function.setTag(m, true);
                }
                ProjectClass.setUnSaveText();
                MessageBox.Show("清除文本颜色完成~", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch { MessageBox.Show("清除文本颜色失败，请重试", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk); }
        }

        /// <summary>
        /// 一键修改文本
        /// </summary>
        /// <param name="list"></param>
        public static void aKeyText(List<EventCommand> list, int index = 0)
        {
            AkeyText win = new AkeyText(list, index);
            win.ShowDialog();
            if (win.isSearchS)
            {
                TempVar.beforeSerachText = "★▲";
                Search s = new Search();
                s.ShowDialog();
            }
        }

        /// <summary>
        /// 一键修改文本v2
        /// </summary>
        /// <param name="list"></param>
        public static void aKeyText(List<int> list, bool isHard, int index)
        {
            AkeyText win = new AkeyText(list, isHard, index);
            win.ShowDialog();
            if (win.isSearchS)
            {
                TempVar.beforeSerachText = "★▲";
                Search s = new Search();
                s.ShowDialog();
            }
        }

        /// <summary>
        /// 一键修改音乐
        /// </summary>
        public static void aKeyMusic()
        {
            // Opens the one-key music tool modally. Nothing is marked unsaved here.
            AKeyMusic win = new AKeyMusic();
            win.ShowDialog();
        }

        public static void TEST()
        {
        }



    }
}
