/*
 * Carries out the editor's menu and toolbar commands as static methods that act on shared TempVar
 * state: the loaded project data (Pdata), the project folder, the signed-in user and the main
 * form. Most commands open a modal dialog, then log the click, raise an achievement counter or
 * mark the project unsaved. In easy mode, many commands first sync the event editor through
 * eventListEasy2 before a dialog or a save reads project data. A recent-project list is kept in
 * RecentProject.xml under the cache save path. InsertNewNode and OpenRecentFile move entries to
 * its front, loadRecentProjectNames reads up to six of them, and RemoveIndex drops one by
 * position. Saving, testing and publishing all go through saveProject, whose static dialog field
 * stops a second save from starting while one is shown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using DataStructure;
using RENVALOR;
using RENVALOR.AsyncTaskEvent;
using RENVALOR.AsyncTask;
using System.Diagnostics;
using System.Threading;
using MelvoBex.MainForm.Min_Panel.EventPanel;
using MelvoBex.Mall;
using MelvoBex.Root;
using System.Text.RegularExpressions;
using MelvoBex.Game.GameEvent;
using MelvoBex.Dialog._9;
using MelvoBex.Dialog._9._2;

namespace MelvoBex.Control_F
{


	/// <summary>
	/// Has no instance state. Every member is static, so the fields below are shared by all callers
	/// for the life of the process.
	/// </summary>
	public class Menu_F
	{
		#region 系统菜单
		/// <summary>
		/// 新建工程
		/// </summary>
		public static void newProject()
		{
			// Nothing happens unless ProjectClass.showQuestion returns true. closeProject and
			// OpenRecentFile use the same gate before replacing the open project.
			if (ProjectClass.showQuestion())
			{
				MelvoBex.Dialog._1.newProjectWin makeProWin = new MelvoBex.Dialog._1.newProjectWin(TempVar.MainForm);
				makeProWin.ShowDialog();
				// OK is read after ShowDialog returns. On OK the resolution chosen in the dialog
				// (comboBox1 text) goes into the log, and the new project's name and
				// TempVar.ProjectPath are moved to the front of the recent list.
				if (makeProWin.OK)
				{
					if (TempVar.Pdata!=null)
						ProjectClass.projectInit();
					LogClass.AddLog(LogClass.操作类型.鼠标单击, "新建工程", "工程-新建-成功 分辨率：" + makeProWin.comboBox1.Text);
                    UserClass.AddAchievementValue(UserClass.a成就变量.xj新建次数);

                    // The recent list is keyed by name and path together, so a project with the
                    // same name in a different folder gets its own entry.
                    InsertNewNode(TempVar.Pdata.Story_tree.ProjectName,TempVar.ProjectPath);
				}
				else
					LogClass.AddLog(LogClass.操作类型.鼠标单击, "新建工程", "工程-新建-取消");
			}
		}

		/// <summary>
		/// 关闭工程
		/// </summary>
		public static void closeProject()
		{
			if (ProjectClass.showQuestion())
			{
				// The log entry is written only after projectClose returns, so a declined question
				// leaves neither a log entry nor any change.
				ProjectClass.projectClose();
				LogClass.AddLog(LogClass.操作类型.鼠标单击, "关闭工程", "工程-关闭");
			}
		}


		/// <summary>
		/// Used only by saveProject. It is non-null while a save dialog is showing, which makes
		/// further saveProject calls return at once. OpenRecentFile declares a local of the same
		/// name and does not touch this field.
		/// </summary>
		private static MelvoBex.Dialog._11.SaveProBar saveBar;
		/// <summary>
		/// 打开工程
		/// </summary>
		public static void openProject()
		{			
			// The whole opening flow lives in the selectOpen dialog. This method adds no logging
			// and no recent-list update of its own.
			MelvoBex.Dialog._9.selectOpen openP = new MelvoBex.Dialog._9.selectOpen();
			openP.ShowDialog();
		}

       

        /// <summary>
        /// Scans each Project element under the Projects root for a projectName child whose text
        /// equals name; path is not compared. Returns true on a match and sets index to the
        /// position of a matching Project among the root's children. index stays 0 when nothing
        /// matches, so check the return value first. The break leaves only the inner loop, so the
        /// outer scan continues through the remaining Project elements.
        /// </summary>
        public static bool IsHaveNode(XmlDocument xmldoc, string name, string path, out int index)
        {
            bool have = false;
            index = 0;
            XmlNodeList xmlnl = xmldoc.SelectSingleNode("Projects").ChildNodes;
           
            for (int i = 0; i < xmlnl.Count; i++)
            {
                XmlNodeList xmlnll = xmlnl[i].ChildNodes;
                for (int j = 0; j < xmlnll.Count; j++)
                {
                    if (xmlnll[j].Name == "projectName" && xmlnll[j].InnerText == name)
                    {
                        have = true;
                        index = i;
                        break;
                    }
                   
                }

            }
            return have;

        }
        /// <summary>
        /// 创建最近打开的工程文件
        /// </summary>
        /// <param name="path"></param>
        private static void CreateRecentProjectRecordFile(string path)
        {
            // Creates the parent folder, then writes a new document holding one Project entry. The
            // entry is built from TempVar.Pdata and TempVar.ProjectPath, not from InsertNewNode's
            // arguments, so the first record reflects the project loaded at that moment.
            FileClass.BulidDir(FileClass.getFilePath(path));
            XmlDocument xDoc = new XmlDocument();
            XmlNode node = xDoc.CreateXmlDeclaration("1.0", "utf-8", "");
            xDoc.AppendChild(node);
            XmlNode root = xDoc.CreateElement("Projects");
            xDoc.AppendChild(root);
            // Each Project element gets exactly two children, projectName then projectPath, in
            // that order. InsertNewNode relies on this shape.
            XmlNode xmlnode = xDoc.CreateNode(XmlNodeType.Element, "Project", null);
            CreateNode(xDoc, xmlnode, "projectName", TempVar.Pdata.Story_tree.ProjectName);
            CreateNode(xDoc, xmlnode, "projectPath", TempVar.ProjectPath);
            root.AppendChild(xmlnode);
            xDoc.Save(path);
        }
        /// <summary>
        /// Moves or adds the entry for name and projectPath to the front of the recent list, then
        /// saves the file.
        /// </summary>
        public static void InsertNewNode(string name,string projectPath)
        {
            string pathToSave = TempVar.Cache.getSavePath() + "MallData\\RecentProject.xml";
            // When the file does not exist yet, a one-entry file is written and the call ends.
            if (!File.Exists(pathToSave))
            {
                CreateRecentProjectRecordFile(pathToSave);
            }
            else
            {
                XmlDocument xmldoc = new XmlDocument();
                xmldoc.Load(pathToSave);
                XmlNodeList xmlnl = xmldoc.SelectSingleNode("Projects").ChildNodes;
                bool have = false;
                int index = 0;
                for (int i = 0; i < xmlnl.Count; i++)
                {
                    XmlNodeList xmlnll = xmlnl[i].ChildNodes;
                    // Any Project entry without exactly two children stops the whole update and
                    // leaves the file unsaved. This also keeps the positional reads of [0] and [1]
                    // below inside the list.
                    if (xmlnll.Count != 2)
                    {
                        return;
                    }
                    // A match needs both name and path to be equal, with the children in
                    // projectName, projectPath order.
                    if (xmlnll[0].Name == "projectName" && xmlnll[0].InnerText == name && xmlnll[1].Name=="projectPath" && xmlnll[1].InnerText==projectPath)
                    {
                        have = true;
                        index = i;
                        break;
                    }

                }

                // An existing match is moved, not copied. InsertBefore on a node already in the
                // tree first detaches it from its old place, so the list keeps one entry per name
                // and path. Example: entries A, B, C with B matching become B, A, C.
                if (have)
                {
                    XmlNode insertNode = xmlnl[index];
                    xmldoc.SelectSingleNode("Projects").InsertBefore(insertNode, xmlnl[0]);
                }
                else
                {
                    // When the root has no children, refNode is null and InsertBefore appends. The
                    // new entry still ends up first.
                    XmlNode refNode = xmldoc.SelectSingleNode("Projects").ChildNodes[0];
                    XmlNode node=xmldoc.CreateNode(XmlNodeType.Element, "Project", null);
                    XmlNode nodeName = xmldoc.CreateNode(XmlNodeType.Element, "projectName", null);
                    nodeName.InnerText = name;
                    node.AppendChild(nodeName);
                    XmlNode nodePath = xmldoc.CreateNode(XmlNodeType.Element, "projectPath", null);
                    nodePath.InnerText = projectPath;
                    node.AppendChild(nodePath);
                    xmldoc.SelectSingleNode("Projects").InsertBefore(node, refNode);
                    int count = xmldoc.SelectSingleNode("Projects").ChildNodes.Count;
                    // The list is trimmed to ten entries. One call adds at most one entry, so a
                    // list of ten becomes eleven. The loop then runs once with i = 10 and removes
                    // the oldest entry at the end.
                    if (count > 10)
                    {
                        for(int i=10;i<count;i++)
                        {
                            xmldoc.SelectSingleNode("Projects").RemoveChild(xmldoc.SelectSingleNode("Projects").ChildNodes[i]);
                           
                        }
                    }
            
                }

                // The save happens only in this branch; the early return above skips it.
                xmldoc.Save(pathToSave);
            }
        }
        /// <summary>
        /// Writes the same one-entry file as CreateRecentProjectRecordFile but swallows every
        /// exception. For example, with no project loaded, reading TempVar.Pdata.Story_tree throws
        /// and nothing is saved.
        /// </summary>
        private static void CreateRecProXml(string path)
        {
            try
            {
                FileClass.BulidDir(FileClass.getFilePath(path));
                XmlDocument xDoc = new XmlDocument();
                XmlNode node = xDoc.CreateXmlDeclaration("1.0", "utf-8", "");
                xDoc.AppendChild(node);
                XmlNode root = xDoc.CreateElement("Projects");
                xDoc.AppendChild(root);
                XmlNode xmlnode = xDoc.CreateNode(XmlNodeType.Element, "Project", null);
                CreateNode(xDoc, xmlnode, "projectName", TempVar.Pdata.Story_tree.ProjectName);
                CreateNode(xDoc, xmlnode, "projectPath", TempVar.ProjectPath);
                root.AppendChild(xmlnode);
                xDoc.Save(path);
            }
            catch { }
        }
        /// <summary>
        /// Returns the names of the first six entries and fills PathTipText with the text of their
        /// other children in the same order. When every entry has the two-child shape, names[k] and
        /// PathTipText[k] describe the same project.
        /// </summary>
        public static List<string> loadRecentProjectNames(out List<string> PathTipText)
        {
            PathTipText = new List<string>();
            List<string> names = new List<string>();
            string pathToSave = TempVar.Cache.getSavePath() + "MallData\\RecentProject.xml";
            // A missing file is first created from the current project, then read.
            if (!File.Exists(pathToSave))
            {
                CreateRecProXml(pathToSave);
            }
            XmlDocument xmldoc = new XmlDocument();
            try
            {
                xmldoc.Load(pathToSave);
            }
            catch
            {
                // A file that fails to load is deleted and rebuilt from the current project, which
                // drops every other entry. If the rebuild also fails, for instance with no project
                // loaded, the second Load throws and an empty list is returned, with PathTipText
                // also empty.
                File.Delete(pathToSave);
                CreateRecProXml(pathToSave);
                try
                {
                    xmldoc.Load(pathToSave);
                }
                catch
                {
                    return names;
                }
            }
            XmlNodeList xmlnl = xmldoc.SelectSingleNode("Projects").ChildNodes;
      
            for(int i=0;i<xmlnl.Count;i++)
            {
                XmlNodeList xmlnll = xmlnl[i].ChildNodes;
                for (int j = 0; j < xmlnll.Count; j++)
                {
                    if (xmlnll[j].Name == "projectName")
                    {
                        names.Add(xmlnll[j].InnerText);
                    }

                    else
                    {
                        PathTipText.Add(xmlnll[j].InnerText);
                    }
                }
                // The check runs after entry i has been read, so entries 0 through 5 are included:
                // six at most.
                if (i == 5)
                    break;
            }
            return names;
           
        }
        /// <summary>
        /// index is a position among the Projects children, matching the order
        /// loadRecentProjectNames reads them in. The entry at that position is removed and the file
        /// saved.
        /// </summary>
        private static void RemoveIndex(int index)
        {
            string pathToSave = TempVar.Cache.getSavePath() + "MallData\\RecentProject.xml";
            XmlDocument xmldoc = new XmlDocument();
            xmldoc.Load(pathToSave);
            xmldoc.SelectSingleNode("Projects").RemoveChild(xmldoc.SelectSingleNode("Projects").ChildNodes[index]);
            xmldoc.Save(pathToSave);
            return;
        }
        /// <summary>
        /// The folder must still exist and hold at least one *.pelrazoO file at its top level. If
        /// not, the user may drop the entry, and the open project is not touched. The first file
        /// found is the one opened.
        /// </summary>
        public static void OpenRecentFile(int index,string name,string projectPath)
        {
          
            if (!Directory.Exists(projectPath)
                ||
               Directory.GetFiles(projectPath, "*.pelrazoO", SearchOption.TopDirectoryOnly).Length == 0)
            {
                if (MessageBox.Show("没有找到正确的文件，要删除该索引吗?", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // Removing an entry shifts every later entry up by one, so any index a caller
                    // still holds for those entries is off by one until the list is reloaded.
                    RemoveIndex(index);
                }
                return;
                
            }

            if (ProjectClass.showQuestion())
            {
                // The listing is repeated here because the earlier call only checked the count.
                string[] saveFiles = Directory.GetFiles(projectPath, "*.pelrazoO", SearchOption.TopDirectoryOnly);
                // This local hides the static saveBar field, so saveProject's guard does not see
                // this dialog while it is shown.
                MelvoBex.Dialog._11.SaveProBar saveBar = new MelvoBex.Dialog._11.SaveProBar(false);
                saveBar.isInite = true;
                try
                {
                    // The current project is closed before the dialog runs. projectInit runs
                    // afterwards only if TempVar.Pdata is set once the dialog returns.
                    if (TempVar.Pdata != null)
                        ProjectClass.projectClose();
                    saveBar.isInite = true;
                    saveBar.openFile = saveFiles[0];
                    saveBar.ShowDialog();
                    if (TempVar.Pdata != null)
                        ProjectClass.projectInit();
                    LogClass.AddLog(LogClass.操作类型.鼠标单击, "打开工程", "工程-打开-成功");
                }
                catch
                {
                    // On any exception the dialog is closed and the failure logged. The recent
                    // list below is reordered either way.
                    saveBar.Close();
                    LogClass.AddLog(LogClass.操作类型.鼠标单击, "打开工程", "工程-打开-失败");
                }
                // Entry 0 is already first, so no write is needed. Otherwise the chosen entry
                // moves to the front; for example, opening index 3 of A, B, C, D gives D, A, B, C.
                if (index == 0)
                    return;
                string pathToSave = TempVar.Cache.getSavePath() + "MallData\\RecentProject.xml";
                             
                XmlDocument xmldoc = new XmlDocument();
                xmldoc.Load(pathToSave);
                XmlNodeList xmlnl = xmldoc.SelectSingleNode("Projects").ChildNodes;
                XmlNode insertNode = xmlnl[index];
                xmldoc.SelectSingleNode("Projects").InsertBefore(insertNode, xmldoc.SelectSingleNode("Projects").ChildNodes[0]);
                xmldoc.Save(pathToSave);
            }
        }
        /// <summary>
        /// Appends a child element with the given name and text. Both record-file builders use it.
        /// </summary>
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
			// Does nothing when no project is loaded or while a save dialog from this method is
			// still open. The field is cleared only after ShowDialog returns, so any call made
			// while the dialog runs, such as from a test or publish command, is dropped without
			// saving.
			if (TempVar.Pdata!=null&&saveBar==null)
			{
				// _isAutoSave is passed to the dialog, and isSave is set instead of the isInite
				// flag that OpenRecentFile uses.
				saveBar= new MelvoBex.Dialog._11.SaveProBar(_isAutoSave);
                saveBar.isSave = true;
				saveBar.ShowDialog();
				saveBar = null;
			}
		}

		/// <summary>
		/// 工程另存为
		/// </summary>
		public static void saveOtherProject()
		{
			
			FolderBrowserDialog fbd = new FolderBrowserDialog();
			fbd.Description = "请选择工程另存为路径：";
			if (DialogResult.OK == fbd.ShowDialog())
			{
				string savePath = fbd.SelectedPath;
				// A trailing backslash is added if missing so the project name joins as a
				// subfolder. Example: picking folder Out for project Demo gives Out\Demo.
				if (savePath.Substring(savePath.Length - 1) != "\\")
					savePath += "\\";
				// The source file list is taken from Pdata.Project_path before the target path is
				// built.
				List<string> sourcePath = FileClass.getFileList(TempVar.Pdata.Project_path,false);
			
				savePath = savePath + TempVar.Pdata.Story_tree.ProjectName;
                // Uses an exact string match, so a difference in case or a trailing backslash in
                // ProjectPath means no " - 副本" suffix is added.
                if (TempVar.ProjectPath == savePath)
                    savePath += " - 副本";
				// Passes mode 1 and a [source list, target path] pair to SaveOtherPro, which
				// carries out the operation while it is shown.
				MelvoBex.Dialog._11.SaveOtherPro saveOPwin = new MelvoBex.Dialog._11.SaveOtherPro(1, new object[] { sourcePath, savePath });
				saveOPwin.ShowDialog();
			}
		}
		#endregion

		#region 设置菜单
		public static void SignIn()
		{
			LogClass.AddLog(LogClass.操作类型.鼠标单击, "登录", "使用工具按钮登录");
			TempVar.MainForm.userPanel.function.changeUser();
		}

		/// <summary>
		/// 统一设置工具栏和菜单的Enabled
		/// </summary>
		public static void setToolEnabled()
		{
            // A user counts as signed in whenever TempVar.uInfo is set. Sign-in is enabled only
            // when signed out. Cloud disk needs only a sign-in, while packing, the resource shop,
            // old-style packing and the supermarket also need TempVar.Opening to be true.
            bool isLogin = TempVar.uInfo != null ? true : false;
            TempVar.MainForm.mainToolsBar1.signIn.Enabled = !isLogin;
			TempVar.MainForm.mainToolsBar1.packGame.Enabled = isLogin && TempVar.Opening;
			TempVar.MainForm.mainMenuBar1.packGame.Enabled = isLogin && TempVar.Opening;
			TempVar.MainForm.mainToolsBar1.cloudDisk.Enabled = isLogin;
			TempVar.MainForm.mainToolsBar1.supermarket.Enabled = isLogin && TempVar.Opening;
			TempVar.MainForm.mainMenuBar1.ResShop.Enabled = isLogin && TempVar.Opening;
			TempVar.MainForm.mainMenuBar1.oldGamePack.Enabled = isLogin && TempVar.Opening;
			
		}


		/// <summary>
		/// 设置游戏背景数据
		/// </summary>
		public static void setData()
		{
			MelvoBex.Dialog._2.SystemWin systemWin = new MelvoBex.Dialog._2.SystemWin(0);
			systemWin.ShowDialog();
			// The scene is refreshed after the system dialog closes, whatever its result. It is
			// initialised first if its message object does not exist yet, so Update has a target.
			if (TempVar.MainForm.gameScene1.function.message == null)
				TempVar.MainForm.gameScene1.init();
			TempVar.MainForm.gameScene1.function.message.Update(TempVar.Pdata.System.Talk);
			TempVar.MainForm.gameScene1.function.IsUpdate = true;
			TempVar.MainForm.gameScene1.Refresh();
			// The resource list is reloaded only while it is showing the Graphics\Button folder.
			if (TempVar.MainForm.resourcesPlane.list.ResPath == "Graphics\\Button")
				TempVar.MainForm.resourcesPlane.list.UpdateData();
		}

		/// <summary>
		/// 设置游戏工具数据
		/// </summary>
		public static void setTool()
		{
			MelvoBex.Dialog._5.ToolSet ToolWin = new MelvoBex.Dialog._5.ToolSet();
			// The scene is redrawn only when the tool dialog returns OK.
			if (ToolWin.ShowDialog() == DialogResult.OK)
			{
				TempVar.MainForm.gameScene1.Refresh();
			}
		}

		#endregion

		#region 编辑菜单

		/// <summary>
		/// 查找
		/// </summary>
		public static void search()
		{
			// In easy mode, C_dataToTag runs before the dialog opens. textIn, changeM, packGame
			// and the test commands make the same call first.
			if (!TempVar.Pdata.HardMode)
				TempVar.MainForm.eventPanel.eventListEasy2.function.C_dataToTag();
			MelvoBex.Dialog._5.Search searchWin = new MelvoBex.Dialog._5.Search();
			searchWin.ShowDialog();
		}

		/// <summary>
		/// 替换
		/// </summary>
		public static void replace()
		{
			if (!TempVar.Pdata.HardMode)
				TempVar.MainForm.eventPanel.eventListEasy2.function.C_dataToTag();
			MelvoBex.Dialog._5.Replace replaceWin = new MelvoBex.Dialog._5.Replace();
			replaceWin.ShowDialog();
            // The project is marked unsaved after every replace dialog, even one closed without
            // changes.
            ProjectClass.setUnSaveText();
		}

        ///<summary>
        /// 游戏界面大小切换
        /// </summary>
        public static void size()
        {
            // Toggles between original size (true), where the panel scrolls, and fit-to-window
            // (false), where it does not. The three scene flags are set before MainResize runs so
            // it recomputes the layout and redraws. The toolbar icon is updated last to match the
            // new state.
            TempVar.showStyle = !TempVar.showStyle;
            TempVar.MainForm.panel2.AutoScroll = TempVar.showStyle;
            TempVar.MainForm.gameScene1.function.IsStyleChange = true;
            TempVar.MainForm.gameScene1.function.IsUpdate = true;
            TempVar.MainForm.gameScene1.function.Resize = true;
            TempVar.MainForm.gameScene1.function.MainResize(null, null);
            TempVar.MainForm.gameScene1.Refresh();
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "原始尺寸/自动适应设置",
                  TempVar.showStyle ? "原始大小" : "自动适应"
                    );
            TempVar.MainForm.mainToolsBar1.setSizePic();

        }

        /// <summary>
        /// 批量导入文本
        /// </summary>
        public static void textIn()
        {
            // Unlike textInOld, this sync sits outside the try, so an exception from it is not
            // swallowed.
            if (!TempVar.Pdata.HardMode)
                TempVar.MainForm.eventPanel.eventListEasy2.function.C_dataToTag();
            try
            {
                MelvoBex.Dialog._10.MessageAllInput2 win = new MelvoBex.Dialog._10.MessageAllInput2();
                win.Owner = TempVar.MainForm;
                win.ShowDialog();
                // win.ok only chooses between success and cancel in the log. The achievement
                // counter is raised in both cases, and any exception in this block is swallowed.
                LogClass.AddLog(LogClass.操作类型.鼠标单击, "批量文本导入", "批量文本导入 - " + (win.ok ? "成功" : "取消"));

                UserClass.AddAchievementValue(UserClass.a成就变量.pl批量文本导入次数);
            }
            catch
            {
            }

        }

        /// <summary>
        /// 批量导入文本旧版
        /// </summary>
        public static void textInOld()
        {
            // Same flow as textIn but with the older MessageAllInput dialog, and with the
            // easy-mode sync inside the try.
            try
            {
                if (!TempVar.Pdata.HardMode)
                    TempVar.MainForm.eventPanel.eventListEasy2.function.C_dataToTag();
                MelvoBex.Dialog._7.MessageAllInput win = new MelvoBex.Dialog._7.MessageAllInput();
                win.Owner = TempVar.MainForm;
                win.ShowDialog();
                LogClass.AddLog(LogClass.操作类型.鼠标单击, "批量文本导入", "批量文本导入 - " + (win.ok ? "成功" : "取消"));

                UserClass.AddAchievementValue(UserClass.a成就变量.pl批量文本导入次数);
            }
            catch
            {
            }

        }
		/// <summary>
		/// 导出UI到外部网页
		/// </summary>
		public static void outUI()
		{
			MelvoBex.Dialog._7.UIOutBox uiOut = new MelvoBex.Dialog._7.UIOutBox();
			uiOut.ShowDialog();
		}

		/// <summary>
		/// 导入UI文件
		/// </summary>
		public static void inputUI()
		{
            // isok records whether the import may go ahead, and isBack whether a backup was made.
            // Both start as the backup result and differ only when the backup fails and the user
            // chooses to continue.
            bool isok = false;
            bool isBack = false;
            UIClass uiRes = new UIClass();
            OpenFileDialog openDialog = new OpenFileDialog();
            openDialog.Filter = "橙光UI文件 (*.oui)|*.oui";
			if (openDialog.ShowDialog() == DialogResult.OK)
			{
                UIClass backUiRes = new UIClass();
                // The pattern is year_month_day_hour-minute_second plus four fraction digits, so
                // each backup gets its own name in the backup folder.
                string backTime = string.Format("{0:yyyy_MM_dd_HH-mm_ss_ffff}", DateTime.Now);
                FileClass.BulidDir(TempVar.Pdata.Project_path + "\\橙光UI备份");
                string backPath = TempVar.Pdata.Project_path + "\\橙光UI备份\\橙光UI备份_" + backTime;
                //备份当前工程的UI             
                isok = isBack = backUiRes.MakerUI(backPath + ".oui", "备份", new System.Drawing.Bitmap(960, 540), null, null);
                // The backup is a .oui package built with a blank 960 by 540 bitmap, plus a
                // same-named folder holding copies of the Button, UI, System and Other folders
                // under Graphics.
                if (isok)
                {
                    FileClass.BulidDir(backPath);
                    FileClass.BulidDir(backPath + "\\Button");
                    FileClass.BulidDir(backPath + "\\UI");
                    FileClass.BulidDir(backPath + "\\System");
                    FileClass.BulidDir(backPath + "\\Other");

                    FileClass.CopyDir(TempVar.Pdata.Project_path + "\\Graphics\\Button", backPath + "\\Button");
                    FileClass.CopyDir(TempVar.Pdata.Project_path + "\\Graphics\\UI", backPath + "\\UI");
                    FileClass.CopyDir(TempVar.Pdata.Project_path + "\\Graphics\\System", backPath + "\\System");
                    FileClass.CopyDir(TempVar.Pdata.Project_path + "\\Graphics\\Other", backPath + "\\Other");
                }
                else
                {
                    // If the backup fails, the user decides. Answering No ends the command with
                    // nothing imported.
                    isok = (DialogResult.Yes == MessageBox.Show("自动备份UI失败，是否继续进行UI导入?", "",
                         MessageBoxButtons.YesNo, MessageBoxIcon.Question)
                       );
                       
                }
                if (isok )
                {
                    // A failed LoadUI returns quietly, with no message and without marking the
                    // project unsaved.
                    if(!uiRes.LoadUI(openDialog.FileName))
                        return;
                    // The backup path is shown only when a backup was actually made.
                    if (isBack)
                    {
                        MessageBox.Show("导入UI完成！\n之前UI已自动备份。\n\n路径: " + TempVar.Pdata.Project_path + "\\橙光UI备份", "提示", 
                            MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    else
                    {
                        MessageBox.Show("导入UI完成！",  "提示",
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }

					ProjectClass.setUnSaveText();
                }
			}
		}
		#endregion

		#region 故事结构菜单
		/// <summary>
		/// 更改模式
		/// </summary>
		public static void changeM() 
		{
			// Acts on the map selected in the story tree and does nothing when none is selected.
			MapInfo selectmapInfo = TempVar.MainForm.storyTree.function.getSelectMapInfo();
			if(selectmapInfo == null)
				return;
			// Only a hard-to-easy switch of a map that already has commands asks for confirmation.
			// Easy-to-hard switches and empty maps switch at once.
			if (selectmapInfo.IsHard && selectmapInfo.List.Count > 0)
			{
				if (MessageBox.Show("高级模式转换为初级模式，有可能丢失或覆盖一些数据，\n\n是否继续转换？", "提示",MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) 
				{
					return;
				}
			}
			// The log text is picked from Pdata.HardMode before it is flipped, so it names the
			// mode being switched to.
			LogClass.AddLog(LogClass.操作类型.鼠标单击, "转换模式", "转换为--" + (TempVar.Pdata.HardMode ? "初级模式" : "高级模式"));
			// The editor is synced before the flip, so its content is captured under the old mode.
			TempVar.MainForm.eventPanel.eventListEasy2.function.C_dataToTag();
			// The project-wide HardMode and the map's own flag are both set to the map's new
			// value.
			TempVar.Pdata.HardMode = selectmapInfo.IsHard = !selectmapInfo.IsHard;
			TreeNode selectnode = TempVar.MainForm.storyTree.function.getSelectTree();
			// Image index 1 marks a hard-mode node and 2 an easy-mode one, in all three image
			// slots.
			selectnode.ImageIndex = selectmapInfo.IsHard ? 1 : 2;
			selectnode.StateImageIndex = selectmapInfo.IsHard ? 1 : 2;
			selectnode.SelectedImageIndex = selectmapInfo.IsHard ? 1 : 2;
			TempVar.MainForm.eventPanel.ChangeMode(selectmapInfo);
			TempVar.MainForm.eventSetPanel.Init();
			ProjectClass.setUnSaveText();

			bool isNeedCustomUI = false;
			// The custom UI and float button tools stay visible only while at least one map in the
			// project is in hard mode. This is rechecked after every switch.
			for (int i = 0; i < TempVar.Pdata.Story_tree.List.Count; i++)
			{
				if (TempVar.Pdata.Story_tree.List[i].IsHard)
				{
					isNeedCustomUI = true;
					break;
				}
			}

			// After UpdateMapInfo, a record for the selected map is added through
			// MakeClass.AddRecord, the same class whose BackStep and NextStep run undo and redo
			// below.
			EventClass.UpdateMapInfo();
			MakeClass.AddRecord(TempVar.MainForm.storyTree.function.getSelectMapInfo(), EventClass.GetMapID());
			TempVar.MainForm.mainToolsBar1.editCustomUI.Visible = isNeedCustomUI;
			TempVar.MainForm.mainToolsBar1.editFloatButton.Visible = TempVar.MainForm.mainToolsBar1.editCustomUI.Visible;
		}
		#endregion	

		#region 测试菜单

		/// <summary>
		/// 测试游戏
		/// </summary>
		public static void testGame(int testId = -1)
        {
            // A missing Font folder is created and the bitmap font generated. While the folder
            // exists, later runs skip this step.
            if (!Directory.Exists(TempVar.ProjectPath + "\\Font"))
            {
                FileClass.BulidDir(TempVar.ProjectPath + "\\Font");
                ImageClass.MakerBitmapFont();
            }

			// If the project still has the null_project ID and no user is signed in, the offline
			// dialog is offered. If a user is signed in when it closes, the project is saved right
			// away.
			if (TempVar.Pdata.ProjectHard.ID == "null_project"&&TempVar.uInfo==null)
			{
				MelvoBex.Dialog._2.Offline off = new MelvoBex.Dialog._2.Offline();
				off.ShowDialog();
				if (TempVar.uInfo != null)
					Menu_F.saveProject();
			}
            
            ProjectClass.makeCGSmall();

            // The title image is generated only while the cover is still the default; oldTestGame
            // rebuilds it every time.
            if (TempVar.Pdata.coverImage == "默认")
                ProjectClass.makeTitleJPG();

            // A testId of -1 means test the whole game. Any other value is a story map ID for a
            // partial test and raises a different achievement counter.
            if (testId == -1)
                UserClass.AddAchievementValue(UserClass.a成就变量.cs测试);
            else
                UserClass.AddAchievementValue(UserClass.a成就变量.fd分段测试);

            //普通模式下，判断事件栏是否打开且在事件编辑中，是的话解析列表，确保数据实时
            if (!TempVar.Pdata.HardMode && TempVar.MainForm.storyTree.treeView1.SelectedNode != null && TempVar.MainForm.storyTree.treeView1.SelectedNode.Level > 0)
                TempVar.MainForm.eventPanel.eventListEasy2.function.C_dataToTag();

            // Both ProjectClass values are set before saveProject, so the save runs with them in
            // place. If a save dialog is already open, saveProject returns without saving.
            ProjectClass.TestMapID = testId;
            ProjectClass.IsNeedMakeData = true;
            saveProject();
            TempVar.MainForm.function.HideAm();
           
            // The game runs in the in-process InterpreterForm. Show is skipped if the form was
            // already disposed by the time its constructor returned.
            MelvoBex.Interpreter.InterpreterForm InterForm = new MelvoBex.Interpreter.InterpreterForm();
            if(InterForm != null && !InterForm.IsDisposed)
                InterForm.Show();
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "测试", testId == -1 ? "测试全部" : "分段测试-剧情ID:" + testId);
        }

        /// <summary>
        /// Same steps as testGame, except the title image is always rebuilt and the game starts as
        /// the external OrangeSim.exe from the project folder.
        /// </summary>
        public static void oldTestGame(int testId = -1)
        {
            if (!Directory.Exists(TempVar.ProjectPath + "\\Font"))
            {
                FileClass.BulidDir(TempVar.ProjectPath + "\\Font");
                ImageClass.MakerBitmapFont();
            }

            if (TempVar.Pdata.ProjectHard.ID == "null_project" && TempVar.uInfo == null)
            {
                MelvoBex.Dialog._2.Offline off = new MelvoBex.Dialog._2.Offline();
                off.ShowDialog();
                if (TempVar.uInfo != null)
                    Menu_F.saveProject();
            }

            ProjectClass.makeCGSmall();
            ProjectClass.makeTitleJPG();

            if (testId == -1)
                UserClass.AddAchievementValue(UserClass.a成就变量.cs测试);
            else
                UserClass.AddAchievementValue(UserClass.a成就变量.fd分段测试);

            //普通模式下，判断事件栏是否打开且在事件编辑中，是的话解析列表，确保数据实时
            if (!TempVar.Pdata.HardMode && TempVar.MainForm.storyTree.treeView1.SelectedNode != null && TempVar.MainForm.storyTree.treeView1.SelectedNode.Level > 0)
                TempVar.MainForm.eventPanel.eventListEasy2.function.C_dataToTag();

            ProjectClass.TestMapID = testId;
            ProjectClass.IsNeedMakeData = true;
            saveProject();
            TempVar.MainForm.function.HideAm();
            ProjectClass.OpenGame_EXE(TempVar.ProjectPath, "OrangeSim.exe", "");
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "测试", testId == -1 ? "测试全部" : "分段测试-剧情ID:" + testId);
        }

		public static void testMinGame()
		{
			// The story dialog opens on the tree's selected index. On OK, the chosen map's Id
			// becomes testGame's testId.
			int selectIndex = TempVar.MainForm.storyTree.function.getSelectedIndex();
			MelvoBex.Dialog._2.StoryDialog storyWin = new MelvoBex.Dialog._2.StoryDialog(selectIndex);
			storyWin.Text = "分段测试";
			storyWin.ShowDialog();
			if (storyWin.ok)
				testGame(storyWin.returnMap.Id);
			else
				LogClass.AddLog(LogClass.操作类型.鼠标单击, "测试", "分段测试-取消");			
		}


        public static void oldTestMinGame()
        {
            // Same as testMinGame but hands the chosen map to oldTestGame.
            int selectIndex = TempVar.MainForm.storyTree.function.getSelectedIndex();
            MelvoBex.Dialog._2.StoryDialog storyWin = new MelvoBex.Dialog._2.StoryDialog(selectIndex);
            storyWin.Text = "分段测试";
            storyWin.ShowDialog();
            if (storyWin.ok)
                oldTestGame(storyWin.returnMap.Id);
            else
                LogClass.AddLog(LogClass.操作类型.鼠标单击, "测试", "分段测试-取消");
        }
		#endregion

		#region 发布菜单
		/// <summary>
		/// 作品发布
		/// </summary>
		public static void packGame()
		{
            // TestMapID -1 and IsNeedMakeData are set before the save, the same values a full
            // testGame uses.
            ProjectClass.TestMapID = -1;
            ProjectClass.IsNeedMakeData = true;

            LogClass.AddLog(LogClass.操作类型.鼠标单击, "作品发布", "");
            //保存
            if (!TempVar.Pdata.HardMode)
                TempVar.MainForm.eventPanel.eventListEasy2.function.C_dataToTag();
            saveProject();

            // The save happens before the protocol check. Declining the publish protocol still
            // leaves the project saved, but with no version bump.
            if (!ShowProtocol(0))
                return;

            //判断是否需要制作CG压缩图
            ProjectClass.makeCGSmall();


            // The version is raised after the save above, so that save still holds the previous
            // number.
            TempVar.Pdata.gameVersion += 1;

            // The dialog is kept in the static makeP_New field, which is replaced on each publish.
            makeP_New = new MelvoBex.Dialog._11.MakePack_New();
             
            makeP_New.ShowDialog();
		}

        public static void oldPackGame()
        {
            ProjectClass.TestMapID = -1;
            ProjectClass.IsNeedMakeData = true;

            LogClass.AddLog(LogClass.操作类型.鼠标单击, "作品发布-旧版", "");
            //保存
            if (!TempVar.Pdata.HardMode)
                TempVar.MainForm.eventPanel.eventListEasy2.function.C_dataToTag();
            saveProject();
            if (!ShowProtocol(0))
                return;

            //判断是否需要制作CG压缩图
            ProjectClass.makeCGSmall();


            TempVar.Pdata.gameVersion += 1;

            makeP = new MelvoBex.Dialog._8.MakePack();
            // When IsToPackGameInit fails the command stops here, with gameVersion already raised.
            if (!makeP.function.IsToPackGameInit())
                return;
            makeP.ShowDialog();
        }

		#endregion
        /// <summary>
        /// When true, supermarket opens the built-in mall as a modal dialog, closing any existing
        /// one first. When false, it shows a new modeless window or reuses the existing one.
        /// </summary>
        public static bool supermarketParentFormIsShowdialog = false;

        #region  我的素材库
        /// <summary>
        /// CheckVersion_Paint reads this flag to decide whether to draw a red dot beside the menu
        /// text.
        /// </summary>
        public static bool DetectNew = false;
        /// <summary>
        /// Owner-draws the check-update menu item. Text is emptied so the default paint draws no
        /// label. The label is then drawn at x 34, white when the item is selected and black
        /// otherwise, centred vertically on the height of one character. Example: item height 22
        /// and character height 16 give y = (22 - 16) / 2 = 3. With DetectNew set, a 5 by 5 red dot
        /// is drawn at x equal to the label width plus 33, and y equal to item height minus
        /// character height.
        /// </summary>
        public static void CheckVersion_Paint(object sender, PaintEventArgs e)
        {
            ((ToolStripMenuItem)sender).Text = "";
            Size s = TextRenderer.MeasureText("七", ((ToolStripMenuItem)sender).Font);
            e.Graphics.DrawString("检查更新", ((ToolStripMenuItem)sender).Font,
                                            ((ToolStripMenuItem)sender).Selected ? Brushes.White : Brushes.Black,
                                            new PointF(34, (((ToolStripMenuItem)sender).Height - s.Height) / 2));
            if (DetectNew)
            {
                Size cs = TextRenderer.MeasureText("检查更新", ((ToolStripMenuItem)sender).Font);
                e.Graphics.FillEllipse(Brushes.Red, cs.Width + 33, ((ToolStripMenuItem)sender).Height - s.Height, 5, 5);
            }
        }
        public static void CheckVersion()
        {
            // The Wait dialog is owned by the main form and flagged MenuCheck. The up-to-date
            // message appears only when it returns OK with IsNew set; other results show nothing
            // here.
            MelvoBex.Dialog._8.Wait waitwin = new MelvoBex.Dialog._8.Wait(false);

            waitwin.Owner = TempVar.MainForm;
            waitwin.MenuCheck = true;
            if (waitwin.ShowDialog() == DialogResult.OK)
            {
                if (waitwin.IsNew)
                {
                    MessageBox.Show("您的橙光工具已是最新版本，不用升级~", "提示",
                                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                }
            }
        }
        /// <summary>
        /// Shared result list for orderTree and RecursionSaveNode. orderTree clears this same
        /// object before refilling it, so a list returned earlier changes on the next orderTree
        /// call.
        /// </summary>
        static List<TreeNode> subNodes = new List<TreeNode>();
        /// <summary>
        /// 素材库
        /// </summary>
        public static void supermarket()
		{
            // isFixed stays true unless the .NET check fails and the guide window is not closed
            // with OK. In that case the external tool is skipped and the built-in mall below opens
            // instead.
            bool isFixed = true;
            if (!CheckDotNetVersion())
            {
                _netGuideWindow = new MelvoBex.Mall_New.NetGuide.NetGuideWindow();
                _netGuideWindow.StartPosition = FormStartPosition.CenterScreen;
                if (_netGuideWindow.ShowDialog() != DialogResult.OK)
                {
                    isFixed = false;
                }
                _netGuideWindow.Close();
                _netGuideWindow.Dispose();
                _netGuideWindow = null;

            }
            if(isFixed)
            {
                // When the external mtrl.exe exists, it is launched and the method returns.
                // Otherwise the built-in mall handles the request.
                if (File.Exists(Application.StartupPath + "\\Mall\\mtrl.exe"))
                {
                    // Seven space-separated arguments. Only the project path is quoted, so the
                    // other values must not contain spaces. The name is Base64-encoded, and the
                    // resolution is sent as "W*H", e.g. "960*540". The password, Base64-encoded,
                    // goes as the first line of the tool's standard input, where no other process
                    // can read it as it can a command line. TempVar.uInfo must not be null here.
                    string parameters = string.Format("{0} {1} {2} {3} \"{4}\" {5} {6}",
                                                                    TempVar.uInfo.UserName.SetStringToBase64(),
                                                                    TempVar.uInfo.UID, TempVar.uInfo.SessionId, ProjectClass.ToolVersion,
                                                                    TempVar.Pdata.Project_path,
                                                                    string.Format("{0}*{1}", TempVar.Pdata.Screen_hash.Width, TempVar.Pdata.Screen_hash.Height),WebClass.BASE_CG_URL
                        );
                    Process s = new Process()
                    {
                        StartInfo = new ProcessStartInfo()
                        {
                            FileName = Application.StartupPath + "\\Mall\\mtrl.exe",
                            WorkingDirectory = Application.StartupPath + "\\Mall",
                            CreateNoWindow = true,
                            Arguments = parameters,
                            UseShellExecute = false,
                            RedirectStandardInput = true,
                        }
                    };
                    s.Start();
                    s.StandardInput.WriteLine(TempVar.uInfo.PassWord.SetStringToBase64());
                    // Closing standard input after the single line gives the tool end-of-input.
                    s.StandardInput.Close();

                    // The communication thread starts once per process. As a background thread, it
                    // does not keep the application running on exit.
                    if (downOuiThread == null)
                    {
                        downOuiThread = new Thread(ProjectClass.CommunicateRun);
                        downOuiThread.IsBackground = true; 
                        downOuiThread.Start();
                    }

                    return;
                }

            }
            //我的素材库
            if (TempVar.NewMallForm == null && !supermarketParentFormIsShowdialog)
            {
                LogClass.AddLog(LogClass.操作类型.鼠标单击, "打开素材库", "");
             
                if (!ShowProtocol(1))
                    return;
                UserClass.AddAchievementValue(UserClass.a成就变量.sc素材库使用);

                TempVar.NewMallForm = new MelvoBex.Mall.MallMain_New();
                TempVar.NewMallForm.Show();
                if (TempVar.isMallSign)
                    TempVar.isMallSign = false;
                addMallVersion();
                return;
            }
            // Reopen: the existing window is restored, set to its minimum size, centred in the
            // scene size from WindowClass, and its data refetched. Example: a 1920 by 1080 scene
            // and a 1000 by 600 minimum place it at (460, 240).
            if (TempVar.NewMallForm != null && !supermarketParentFormIsShowdialog)
            {
                TempVar.NewMallForm.WindowState = FormWindowState.Normal;
                Size size = WindowClass.GetSceneSize();
                TempVar.NewMallForm.Location = new Point((size.Width - TempVar.NewMallForm.MinimumSize.Width) / 2, (size.Height - TempVar.NewMallForm.MinimumSize.Height) / 2);
                TempVar.NewMallForm.Size = TempVar.NewMallForm.MinimumSize;
                TempVar.NewMallForm.panelMin.Refresh();
                TempVar.NewMallForm.panelMax.Refresh();
                TempVar.NewMallForm.panelClose.Refresh();
                TempVar.NewMallForm.function.isDataChanging = false;
                TempVar.NewMallForm.function.isUpdate = true;
                TempVar.NewMallForm.function.GetPGoodsData();
                TempVar.NewMallForm.Show();
                return;
            }
            // Modal case: any existing window is closed and a new one shown with ShowDialog, so
            // this call returns only after it closes.
            if (supermarketParentFormIsShowdialog)
            {
                if(TempVar.NewMallForm != null)
                {
                    TempVar.NewMallForm.Close();
                }
                LogClass.AddLog(LogClass.操作类型.鼠标单击, "打开素材库", "");
             
                if (!ShowProtocol(1))
                    return;
                UserClass.AddAchievementValue(UserClass.a成就变量.sc素材库使用);

                TempVar.NewMallForm = new MelvoBex.Mall.MallMain_New();
                TempVar.NewMallForm.ShowDialog();
                if (TempVar.isMallSign)
                    TempVar.isMallSign = false;
                addMallVersion();
                return;
            }
		}

		/// <summary>
		/// 打开动态等
		/// </summary>
		public static void OpenCustom()
		{
			// Fetches the custom-page address asynchronously. The result arrives in one of the two
			// handlers below.
			AsyncFetchurlTask aft_Custom = new AsyncFetchurlTask();
			aft_Custom.eventError += new TaskEventHandler(aft_GetCustom_eventError);
			aft_Custom.eventSuccess += new TaskEventHandler(aft_GetCustom_eventSuccess);
			aft_Custom.Tag=0;
            aft_Custom.load(WebClass.GetOpenCustom(), false, false);
		}

		static void aft_GetCustom_eventSuccess(TaskEvent t)
		{
			TaskEventFetchurl te = (TaskEventFetchurl)t;
			Hashtable hash = WebClass.jsonToHash(te.content);
            // Replies whose status is missing or not "1" are ignored.
            if (hash["status"] == null || hash["status"].ToString() != "1")
            {
                //服务器返回错误信息
                return;
            }
            if (hash["data"] != null)
            {
                // data holds a second JSON text, which is parsed again to read its url field.
                string str = hash["data"].ToString();
                Hashtable hash2 = WebClass.jsonToHash(str);
                string url = hash2["url"].ToString();
                Uri uri;
                // Only absolute http or https URLs reach the browser, so no other scheme is ever
                // launched from the server reply. It opens through WebClass.openNetwork, as the other
                // web pages do (Mono's Process.Start of a URL starts no browser).
                if (Uri.TryCreate(url, UriKind.Absolute, out uri)
                    && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
                {
                    WebClass.openNetwork(uri.AbsoluteUri, IntPtr.Zero);
                }
            }
		}
        /// <summary>
        /// Fetch errors are ignored, so in that case the command does nothing visible.
        /// </summary>
        static void aft_GetCustom_eventError(TaskEvent t)
        {
        }


		static bool CheckDotNetVersion()
		{
			//获得框架版本
			try
			{
				// Reads the Release value under the v4\Full subkey of the framework registry path
				// and returns true only when it is at least 378389. A missing v4\Full key returns
				// false. Any other failure, such as a missing parent key or Release value, is
				// caught and also returns false.
				Microsoft.Win32.RegistryKey NDP =
					Microsoft.Win32.Registry.LocalMachine.OpenSubKey(NetVersion.NetFrameworkRegistryPath);
				Microsoft.Win32.RegistryKey NDPV = NDP.OpenSubKey("v4\\Full");
				if (NDPV == null)
				{
					return false;
				}
				int Release = System.Convert.ToInt32(NDPV.GetValue("Release").ToString());
				NDPV.Close();			//这两个顺序勿乱
				NDP.Close();
				NDPV = null;
				NDP = null;
				if (Release >= 378389)
				{
					return true;
				}
				return false;
			}
			catch
			{
				return false;
			}           
		}

		/// <summary>
		/// 判断协议，如果协议文件已存在就不显示
		/// </summary>
		static bool ShowProtocol(int type)
		{
			// type 0 is the publish protocol (protocolG.vdt) and 1 the mall protocol
			// (protocolM.vdt). Only the file's existence is checked, so once accepted the dialog
			// is not shown again for this cache path. Declining writes nothing, so the next call
			// asks again.
			string fartPath=TempVar.Cache.getSavePath()+"MallData\\";
			string path =fartPath+ (type == 0 ? "protocolG.vdt" : "protocolM.vdt");
			if(File.Exists(path)) return true;
			else
			{
				MelvoBex.Dialog._10.Protocol pro = new MelvoBex.Dialog._10.Protocol(type);
				pro.ShowDialog();
				if (pro.isOk)
				{
					FileClass.BulidDir(fartPath);
					StreamWriter writer = new StreamWriter(path);
					// The mall marker stores the tool version and the publish marker is empty.
					// This method never reads either content.
					writer.Write(type==1?ProjectClass.ToolVersion:"");
					writer.Close();
					writer.Dispose();
					return true;
				}
				return false;
			}
		}
        /// <summary>
        /// 给工具栏素材库加上版本
        /// </summary>
        public static void addMallVersion()
        {
            // The toolbar icon is reset first, whatever the reply. When the update query returns a
            // hash with non-zero status, data.version is parsed as an integer and written as plain
            // text to version.vdt under MallData, replacing any earlier content.
            Hashtable hash = WebClass.getUpdateMall();
            TempVar.MainForm.mainToolsBar1.supermarket.Image = Properties.Resources.ico_6;
            if (hash != null && (int)hash["status"] != 0)
            {
                int vno = int.Parse(((Hashtable)hash["data"])["version"].ToString());
                string svfilePath = TempVar.Cache.getSavePath() + "MallData\\";
                if (!Directory.Exists(svfilePath))
                {
                    FileClass.BulidDir(svfilePath);
                }
                StreamWriter swm = new StreamWriter(svfilePath + "version.vdt");
                string sv2 = vno.ToString();
                swm.Write(sv2);
                swm.Close();
            }
        }
        #endregion

        #region 新手帮助，帮助，意见，关于66
        /// <summary>
        /// 打开工程文件夹
        /// </summary>
        public static void openGameFolder()
        {
            string path = TempVar.ProjectPath;
            // Opens the project folder through WebClass.openNetwork, the same route used for web
            // pages, with the main form as owner.
            WebClass.openNetwork(path, TempVar.MainForm.Handle);
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "打开工程文件夹", "打开工程文件夹 -" + TempVar.ProjectPath);
        }
		/// <summary>
		/// 帮助
		/// </summary>
		public static void showHelpText(string name = "ORG.html")
		{
           
            string file = Path.Combine(Application.StartupPath, "ORG.chm");
            
            Process p = new Process();
            
            // The help file sits beside the executable. hh.exe gets one quoted argument of the
            // form file::topic, for example ORG.chm::ORG.html with the default topic.
            ProcessStartInfo pI = new ProcessStartInfo("hh.exe", "\"" + file + "::"+name + "\"");
            p.StartInfo=pI;
            p.Start();

            UserClass.AddAchievementValue(UserClass.a成就变量.bz使用帮助);
		}
       
        public static void VoideHelp()
        {
            WebClass.JumpTo6RWeb(53,TempVar.MainForm.Handle);
        }

		/// <summary>
		/// 打开橙娘
		/// </summary>
		public static void openGuide()
		{
			// Toggles the stored preference and applies it. The menu item shows a check image only
			// while the preference is on.
			TempVar.UserTR.OpenGirl = !TempVar.UserTR.OpenGirl;
			OrangeGirlClass.IsVisible(TempVar.UserTR.OpenGirl);
			TempVar.MainForm.mainMenuBar1.Guide.Image = TempVar.UserTR.OpenGirl ? MelvoBex.Properties.Resources.dui : null; 
			string s = TempVar.UserTR.OpenGirl ? "出现" : "消失";
			LogClass.AddLog(LogClass.操作类型.鼠标单击, "召唤橙娘", "召唤橙娘 - " + s);
		}

		/// <summary>
		/// 反馈问题
		/// </summary>
		public static void feedBack()
		{
			MelvoBex.Dialog._5.FeedBackWin fbw = new MelvoBex.Dialog._5.FeedBackWin();
			fbw.ShowDialog();
			if (fbw.isOk)
				LogClass.AddLog(LogClass.操作类型.鼠标单击, "反馈问题", "反馈问题 - 提交");
			else
				LogClass.AddLog(LogClass.操作类型.鼠标单击, "反馈问题", "反馈问题 - 取消");
		}

		/// <summary>
		/// 版本信息
		/// </summary>
		public static void showVersionInfo()
		{
            
			LogClass.AddLog(LogClass.操作类型.鼠标单击, "显示版本信息", "");
            MelvoBex.Dialog._5.VersionInfo vInfo = new MelvoBex.Dialog._5.VersionInfo();
			vInfo.ShowDialog();
		}

		/// <summary>
		/// 关于66RPG
		/// </summary>
		public static void aboutUs()
		{
			LogClass.AddLog(LogClass.操作类型.鼠标单击, "关于66RPG", "");
			WebClass.openNetwork("http://www.studio.example/", TempVar.MainForm.Handle);
		}
		#endregion

		#region 操作菜单
		/// <summary>
		/// 撤销
		/// </summary>
		public static void cancel()
		{
			// In easy mode with a story node (tree level above 0) selected, getTag runs before
			// stepping back. The project is marked unsaved after every undo.
			if (!TempVar.Pdata.HardMode && TempVar.MainForm.storyTree.treeView1.SelectedNode.Level > 0)
			{
				TempVar.MainForm.eventPanel.eventListEasy2.function.getTag();
			}
			MakeClass.BackStep();
            ProjectClass.setUnSaveText();
 
		}

		/// <summary>
		/// 重做
		/// </summary>
		public static void reform()
		{
			// Mirrors cancel, stepping forward with NextStep.
			if (!TempVar.Pdata.HardMode && TempVar.MainForm.storyTree.treeView1.SelectedNode.Level > 0)
			{
				TempVar.MainForm.eventPanel.eventListEasy2.function.getTag();
			}
			MakeClass.NextStep();
            ProjectClass.setUnSaveText();
		}
		#endregion

		/// <summary>
		/// 云盘
		/// </summary>
		public static void CloudDisk()
		{
			MelvoBex.Dialog._1.CloudDisk AMO = new MelvoBex.Dialog._1.CloudDisk(false);
			AMO.ShowDialog();
		}

		/// <summary>
		/// 导出操作记录
		/// </summary>
		public static void OutCtrl()
		{
			if (TempVar.Pdata == null)
				return;
			DateTime dt = DateTime.Now;
            string time = string.Format("{0:yyyy_MM_dd_HH-mm_ss_ffff}", dt);
			// The file is named user_timestamp.xml in the project folder, with a fixed name in
			// place of the user when nobody is signed in. The folder is opened afterwards.
			string path = TempVar.Pdata.Project_path + "\\"  +  (TempVar.uInfo != null ? TempVar.uInfo.UserName : "lanralio") + "_" +  time +".xml";
			FileClass.StringToFile(path, LogClass.ToXML());
			WebClass.openNetwork(TempVar.Pdata.Project_path, TempVar.MainForm.Handle);
		}

		/// <summary>
		/// 选择导出方式
		/// </summary>
		public static void ChooseOutTextType()
		{
			MelvoBex.Dialog._13.ChooseOutTextType win = new MelvoBex.Dialog._13.ChooseOutTextType();
			win.ShowDialog();
		}

		/// <summary>
		/// 节点排序
		/// </summary>
		public static List<TreeNode> orderTree(StoryTree storyT)
		{
			// Builds a TreeNode tree from the flat map list. The root carries the project name and
			// the StoryTree, maps with Parent_id 0 go under the root, and every other map goes
			// under the node FindNode returns for its parent ID. A parent must already be in the
			// tree, so it has to appear earlier in the list than its children. The tree is then
			// flattened depth-first, each node before its children, and the root itself is left
			// out.
			TreeNode tn = new TreeNode(storyT.ProjectName);
			tn.Tag = storyT;
			for (int i = 0; i < storyT.List.Count; i++)
			{
				TreeNode childTn;
				if (storyT.List[i].Parent_id == 0)
				{
					childTn = new TreeNode(storyT.List[i].Name);
					childTn.Tag = storyT.List[i];
					tn.Nodes.Add(childTn);
				}
				else
				{
					childTn = new TreeNode(storyT.List[i].Name);
					childTn.Tag = storyT.List[i];
					FindNode(tn, storyT.List[i].Parent_id).Nodes.Add(childTn);
				}
			}
			// Clears the shared list in place, so results returned earlier from here, being this
			// same list, are emptied too.
			subNodes.Clear();
			subNodes = RecursionSaveNode(tn);
			return subNodes;
		}

		/// <summary>
		/// Appends each descendant of tn in pre-order to the shared subNodes list and returns that
		/// list. It never clears the list, so a direct call adds to whatever is already there.
		/// Example: a root with A (which has child A1) and B gives A, A1, B.
		/// </summary>
		public static List<TreeNode> RecursionSaveNode(TreeNode tn)
		{
			foreach (TreeNode tn1 in tn.Nodes)
			{
				subNodes.Add(tn1);
				RecursionSaveNode(tn1);
			}
			return subNodes;
		}
		/// <summary>
		/// Depth-first search for the node whose tag has the given Id. The level-0 root is read as
		/// a StoryTree and deeper nodes as MapInfo. Returns the first match in pre-order, or null
		/// if none matches.
		/// </summary>
		public static TreeNode FindNode(TreeNode tnParent, int Id)
		{
			if (tnParent == null) return null;
			if (tnParent.Level > 0)
			{
				if (((MapInfo)tnParent.Tag).Id == Id) return tnParent;
			}
			else
			{
				if (((StoryTree)tnParent.Tag).Id == Id) return tnParent;
			}

			TreeNode tnRet = null;
			foreach (TreeNode tn in tnParent.Nodes)
			{
				tnRet = FindNode(tn, Id);
				if (tnRet != null) break;
			}
			return tnRet;
		}

		/// <summary>
		/// 导出文本
		/// </summary>
		public static void outText(bool choose)
		{
			try
			{
				//导出文本
				string time =  string.Format("{0:yyyy_MM_dd_HH-mm_ss_ffff}", DateTime.Now);
				// Writes the script to ProjectName_timestamp.txt in the project folder, map by map
				// in orderTree order, each under a chapter header line.
				string path = TempVar.Pdata.Project_path + "\\" + TempVar.Pdata.Story_tree.ProjectName + "_" + time + ".txt";
				StreamWriter SW = new StreamWriter(path);
				List<TreeNode> treelist = orderTree(TempVar.Pdata.Story_tree);
				for (int i = 0; i < treelist.Count; i++)
				{
					MapInfo te = (MapInfo)treelist[i].Tag;
					SW.WriteLine("==========章节：" + te.Name + "==========");
					for (int j = 0; j < te.List.Count; j++)
					{
						DataStructure.EventCommand ec = te.List[j];
						if (ec.Code == EventCommand.EventID.Message)
						{
							// A message writes its speaker (Parameter[0]) in 【】, or an empty line
							// when there is none. It then writes the text from Parameter[2] after
							// textToNull.
							SW.WriteLine(ec.Parameter[0] != "" ? ("【" + ec.Parameter[0] + "】") : "");
							string str = ec.Parameter[2];
							Game.Game_Message.textToNull(ref str);//去掉 可间隔 可插入框          
							// choose selects the layout produced by oppositeString; otherwise the
							// text is written unchanged.
							if (choose)
							{//隔行
								string opposite = Game.Game_Message.oppositeString(ref str);
								SW.WriteLine(opposite);
							}
							else
							{//不隔行
								SW.WriteLine(str);
							}
						}
						else if (ec.Code == EventCommand.EventID.LookMap)
						{
							// A LookMap command writes Parameter[1] with every colon and square
							// bracket removed, so [a:b] becomes 【ab】. Other command codes are
							// skipped.
							string mapname = ec.Parameter[1];
							mapname = System.Text.RegularExpressions.Regex.Replace(mapname, ":", "");
							mapname = System.Text.RegularExpressions.Regex.Replace(mapname, @"\[", "");
							mapname = System.Text.RegularExpressions.Regex.Replace(mapname, @"\]", "");
							SW.WriteLine((mapname != "" ? ("【" + mapname + "】") : ""));
						}
					}
				}
				SW.Flush();
				SW.Close();
				// On success the dialog is shown and the folder opened. Any exception above shows
				// the failure dialog instead.
				MelvoBex.Dialog._1.MessageBoxEx sWin = new MelvoBex.Dialog._1.MessageBoxEx("剧本导出", "提示", "已成功导出剧本！\n\n点击【确定】打开文件夹~", 0,0, false, "", "取消", "确定");
				sWin.ShowDialog();
				WebClass.openNetwork(TempVar.Pdata.Project_path, TempVar.MainForm.Handle);
			}
			catch
			{
				MelvoBex.Dialog._1.MessageBoxEx sWin = new MelvoBex.Dialog._1.MessageBoxEx("剧本导出", "提示", "\n 剧本导出失败！请重试。", 1, 0, false, "", "取消", "确定");
				sWin.ShowDialog();
			}
		}
	

		#region UI编辑

		public static void editUI()
		{
			MelvoBex.CustomUI.MainForm main = new MelvoBex.CustomUI.MainForm();
			main.ShowDialog();
            // The project is marked unsaved after the editor closes, whatever the user did. editFB
            // does the same, then redraws the scene.
            ProjectClass.setUnSaveText();
		}

		/// <summary>
		/// 悬浮按钮编辑
		/// </summary>
		public static void editFB()
		{
			MelvoBex.FloatButton.FBEditForm form = new MelvoBex.FloatButton.FBEditForm();
			MelvoBex.Root.LogClass.AddLog(MelvoBex.Root.LogClass.操作类型.鼠标按下, "操作悬浮组件","打开主面板");
			form.ShowDialog();			
            ProjectClass.setUnSaveText();
			//预览窗口重绘（特效位置修复）
			TempVar.MainForm.gameScene1.Refresh();
		}

		#endregion


        #region 一键操作
       /// <summary>
        /// 一键添加
        /// </summary>
        public static void aKeyButton()
        {
            // Passes false to Akey; aKeyDelButton passes true for the delete variant.
            MelvoBex.Dialog._9.Akey key = new MelvoBex.Dialog._9.Akey(false);
            key.ShowDialog();
        }

        /// <summary>
        /// 一键删除
        /// </summary>
        public static void aKeyDelButton()
        {
            MelvoBex.Dialog._9.Akey key = new MelvoBex.Dialog._9.Akey(true);
            key.ShowDialog();
        }

        /// <summary>
        /// 一键删除颜色
        /// </summary>
        public static void aKeyDelColor()
        {
            // Cancel ends the command before any text changes.
            if(DialogResult.Cancel == MessageBox.Show("确定一键清除文本颜色，还原为对话默认颜色？", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Question))
                {
                    return;
                }
            try
            {

                //工程所有对话 去掉颜色
                foreach (MapInfo mapInfo in TempVar.Pdata.Story_tree.List)
                {
                    foreach (DataStructure.EventCommand ec in mapInfo.List)
                    {
                        if (ec.Code != DataStructure.EventCommand.EventID.Message)
                            continue;
                        string text = ec.Parameter[2];
                        Game.Game_Message.MsgClearColor(ref text);
                        ec.Parameter[2] = text;
                    }
                    if (!mapInfo.IsHard)//初级模式要保存
                        TempVar.MainForm.eventPanel.eventListEasy2.function.setTag(mapInfo, true);
                }

                //目前编辑的剧本需要保存
                MapInfo now_map = TempVar.MainForm.storyTree.function.getSelectMapInfo();
                // The selected map goes through setTag once more after the loop, if it is in easy
                // mode.
                if (now_map != null && !now_map.IsHard)//初级模式要保存
                {
                    TempVar.MainForm.eventPanel.eventListEasy2.function.setTag(now_map, true);
         
                }
    
                ProjectClass.setUnSaveText();
                MessageBox.Show("清除文本颜色完成~", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch
            {
                // An exception part-way leaves the maps already processed changed, and only the
                // failure message is shown.
                MessageBox.Show("清除文本颜色失败，请重试", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }


        #endregion

		#region 测试

		public static void TEST()
		{
		}

		public static void aKeyText(List<DataStructure.EventCommand> list,int index=0)
		{
			MelvoBex.Dialog._11.AkeyText win = new MelvoBex.Dialog._11.AkeyText(list,index);
			win.ShowDialog();
			// When AkeyText closes with isSearchS set, the search text is preset to "★▲" and the
			// Search dialog opened.
			if (win.isSearchS)
			{
				TempVar.beforeSerachText = "★▲";
				MelvoBex.Dialog._5.Search sWin2 = new MelvoBex.Dialog._5.Search();
				sWin2.ShowDialog();
			}
		}
		/// <summary>
		/// Same flow as the other overload, for a list of ints with a hard-mode flag and a start
		/// index.
		/// </summary>
		public static void aKeyText(List<int> list, bool isHard, int index)
		{
			MelvoBex.Dialog._11.AkeyText win = new MelvoBex.Dialog._11.AkeyText(list, isHard,index);
			win.ShowDialog();
			if (win.isSearchS)
			{
				TempVar.beforeSerachText = "★▲";
				MelvoBex.Dialog._5.Search sWin2 = new MelvoBex.Dialog._5.Search();
				sWin2.ShowDialog();
			}
		}

        public static void aKeyMusic()
        {
            MelvoBex.Dialog._11.AKeyMusic win = new MelvoBex.Dialog._11.AKeyMusic();
            win.ShowDialog();
        }

		#endregion

        public static Thread thread;
        /// <summary>
        /// Hold the most recent publish dialogs created by packGame and oldPackGame.
        /// </summary>
        public static MelvoBex.Dialog._11.MakePack_New makeP_New;
        public static MelvoBex.Dialog._8.MakePack makeP;
        /// <summary>
        /// Set once by supermarket and non-null from then on, which stops another communication
        /// thread from starting.
        /// </summary>
        private static Thread downOuiThread;
        /// <summary>
        /// Holds the guide window only while supermarket shows it; the field is cleared after
        /// Dispose.
        /// </summary>
        private static MelvoBex.Mall_New.NetGuide.NetGuideWindow _netGuideWindow;
    }
}
