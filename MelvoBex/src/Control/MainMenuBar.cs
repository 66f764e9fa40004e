/*
 * Builds the editor's main menu strip with File, Edit, Tool, Game and Help menus, and hands each
 * item's click to a static method on Menu_F, usually logging it through LogClass first. Both
 * constructors call InitializeComponent to create and arrange the items, then setMenuEvent to
 * attach handlers to them. The active method turns the project-dependent items on or off as a
 * group. Opening the Tool menu sets the mode-switch label from TempVar.Pdata and queries a version
 * endpoint to set Menu_F.DetectNew. The recent-projects submenu is rebuilt every time it opens.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using MelvoBex.Root;
using MelvoBex.Control_F;
using MelvoBex.Root.Model;

namespace MelvoBex.Control
{
	/// <summary>
	/// 橙光制作工具：菜单栏。
	/// </summary>
    public class MainMenuBar : MenuStrip
    {
        #region 成员

        private System.Windows.Forms.ToolStripMenuItem File;
        private System.Windows.Forms.ToolStripMenuItem newProject;
        private System.Windows.Forms.ToolStripMenuItem loadProject;
        private System.Windows.Forms.ToolStripMenuItem closeProject;
        private System.Windows.Forms.ToolStripMenuItem saveProject;
        private ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem closerRainbow;
        private ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem Edit;
        private System.Windows.Forms.ToolStripMenuItem searchMenu;
        private System.Windows.Forms.ToolStripMenuItem replaceMenu;
        private System.Windows.Forms.ToolStripMenuItem Game;
        private System.Windows.Forms.ToolStripMenuItem dataSetMenu;
        private System.Windows.Forms.ToolStripMenuItem textInMenu;
        private System.Windows.Forms.ToolStripMenuItem runGame;
        private ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem openGameFolder;
        private System.Windows.Forms.ToolStripMenuItem HelpText;
        private ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem VersionInfo;
        private System.Windows.Forms.ToolStripMenuItem AboutUs;
        private System.Windows.Forms.ToolStripMenuItem Feedback;
        public System.Windows.Forms.ToolStripMenuItem Help;
        public System.Windows.Forms.ToolStripMenuItem Guide;
        private ToolStripSeparator toolStripSeparator5;
        public System.Windows.Forms.ToolStripMenuItem changeM;
        public System.Windows.Forms.ToolStripMenuItem Tool;
        private System.Windows.Forms.ToolStripMenuItem subRunGame;
        public System.Windows.Forms.ToolStripMenuItem cancel;
        public System.Windows.Forms.ToolStripMenuItem reform;
        public System.Windows.Forms.ToolStripMenuItem setTool;
        private ToolStripSeparator toolStripSeparator6;
        public System.Windows.Forms.ToolStripMenuItem packGame;
        public System.Windows.Forms.ToolStripMenuItem ResShop;
        private System.Windows.Forms.ToolStripMenuItem VideoTeach;
        private System.Windows.Forms.ToolStripMenuItem textOutMenu;
        private ToolStripSeparator toolStripSeparator7;
        public System.Windows.Forms.ToolStripMenuItem aKey;
        /// <summary>
        /// This item starts hidden, but active still switches its Enabled state along with the
        /// visible items.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem textInMenuOld;
        public System.Windows.Forms.ToolStripMenuItem AKeyButtonSize;
        public System.Windows.Forms.ToolStripMenuItem AkeyButtonDel;
        public System.Windows.Forms.ToolStripMenuItem AKeyDelColor;
        private ToolStripSeparator toolStripSeparator8;
        private ToolStripSeparator toolStripSeparator9;
        public System.Windows.Forms.ToolStripMenuItem AkeyText;
        public System.Windows.Forms.ToolStripMenuItem AkeyMusic;
        private System.Windows.Forms.ToolStripMenuItem saveOtherProject;
        private System.Windows.Forms.ToolStripMenuItem oldGameTest;
        private System.Windows.Forms.ToolStripMenuItem _oldGameTest;
        private System.Windows.Forms.ToolStripMenuItem _oldSubGameTest;
        private System.Windows.Forms.ToolStripMenuItem oldFunction;
        private System.Windows.Forms.ToolStripMenuItem oldTextIn;
        private System.Windows.Forms.ToolStripMenuItem oldGameTest2;
        private System.Windows.Forms.ToolStripMenuItem oldAllGameTest;
        private System.Windows.Forms.ToolStripMenuItem oldSubGameTest;
        public System.Windows.Forms.ToolStripMenuItem oldGamePack;
        private ToolStripMenuItem RecentlyOpenedMenuItem;
        private ToolStripMenuItem RecentlyFileNameMenuItem;
        private ToolStripMenuItem checkVersion;
        /// <summary>
        /// Neither constructor assigns this, so Dispose skips it while it is null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #endregion

        #region 方法

        #region 构造

        /// <summary>
        /// 构造方法。
        /// </summary>
        public MainMenuBar() :
            base()
        {
            // InitializeComponent must run first because setMenuEvent attaches handlers through
            // the item fields it assigns; with the order reversed, those fields would still be
            // null and the first handler attachment would throw.
            this.InitializeComponent();
            this.setMenuEvent();
        }

        /// <summary>
        /// 构造方法（注意：是用用容器容纳）
        /// </summary>
        /// <param name="container">容器</param>
        public MainMenuBar(IContainer container) :
            base()
        {
            // Adding the bar to the container ties its lifetime to the container, so disposing the
            // container also disposes this bar.
            container.Add(this);
            this.InitializeComponent();
            this.setMenuEvent();
            // Only this constructor disables the legacy submenu at startup; the parameterless one
            // leaves it enabled until active is called.
            this.oldFunction.Enabled = false;
        }

        /// <summary>
        /// Sets Enabled on every project-dependent item from b in one call. Items not listed here,
        /// such as new, open, recent, exit, the resource library, version check and the help
        /// entries, keep their state. AkeyMusic starts enabled in InitializeComponent, so it stays
        /// usable until the first active(false).
        /// </summary>
        public void active(bool b)
        {
            closeProject.Enabled = b;
            saveProject.Enabled = b;
            saveOtherProject.Enabled = b;
            cancel.Enabled = b;
            reform.Enabled = b;
            // The publish item ignores b. It needs TempVar.uInfo to be non-null and
            // TempVar.Opening to be true. For example, active(true) with uInfo null still leaves
            // it disabled.
            packGame.Enabled = TempVar.uInfo != null && TempVar.Opening;
            searchMenu.Enabled = b;
            replaceMenu.Enabled = b;
            dataSetMenu.Enabled = b;
            textInMenu.Enabled = b;
            textInMenuOld.Enabled = b;
            textOutMenu.Enabled = b;
            runGame.Enabled = b;
            subRunGame.Enabled = b;
            openGameFolder.Enabled = b;
            changeM.Enabled = b;
            setTool.Enabled = b;
            aKey.Enabled = b;
            AKeyButtonSize.Enabled = b;
            AkeyButtonDel.Enabled = b;
            AKeyDelColor.Enabled = b;
            AkeyText.Enabled = b;
            AkeyMusic.Enabled = b;
            oldTextIn.Enabled = b;
            oldFunction.Enabled = b;
            oldGameTest2.Enabled = b;
            // The legacy publish item uses the same condition as packGame, so the two are always
            // enabled or disabled together.
            oldGamePack.Enabled = TempVar.uInfo != null && TempVar.Opening;
        }

        /// <summary>
        /// 设置菜单事件
        /// </summary>
        private void setMenuEvent()
        {
            #region 文件

            this.newProject.Click += newProject_Click;
            this.loadProject.Click += loadProject_Click;
            // A handler on DropDownOpening refills the submenu each time it opens, so it shows the
            // current list rather than a snapshot taken at construction.
            RecentlyOpenedMenuItem.DropDownOpening += RecentProjectOpening;
            // The "(空)" placeholder shares the click handler with the entries built later, but
            // RecentProjectOpening removes it on the first opening.
            RecentlyFileNameMenuItem.Click += RecentlyOpenedName_Click;
            this.closeProject.Click += closeProject_Click;
            this.saveProject.Click += saveProject_Click;
            this.saveOtherProject.Click += saveOtherProject_Click;
            this.closerRainbow.Click += closerRainbow_Click;
            this.packGame.Click += packGame_Click;

            #endregion

            #region 编辑

            this.searchMenu.Click += searchMenu_Click;
            this.replaceMenu.Click += replaceMenu_Click;
            this.cancel.Click += cancel_Click;
            this.reform.Click += reform_Click;

            #endregion

            #region 工具

            this.dataSetMenu.Click += dataSetMenu_Click;
            this.textInMenu.Click += textInMenu_Click;
            this.textOutMenu.Click += textOutMenu_Click;
            // This runs before the Tool dropdown is shown. It refreshes the changeM label and the
            // version-check flag.
            this.Tool.DropDownOpening += Tool_DropDownOpening;
            this.changeM.Click += changeM_Click;
            this.setTool.Click += setTool_Click;
            this.ResShop.Click += ResShop_Click;
			// 版本检查
            this.checkVersion.Click += CheckVersion_Click;
            // Drawing of the version-check item is passed to Menu_F.CheckVersion_Paint on every
            // repaint, separately from its click.
            this.checkVersion.Paint += CheckVersion_Paint;
            // The click of the AKeyButtonSize child is routed to aKey_Click. The parent aKey item
            // has no click handler and only opens its submenu.
            this.AKeyButtonSize.Click += aKey_Click;
            this.AkeyButtonDel.Click += AkeyButtonDel_Click;
            this.AKeyDelColor.Click += AKeyDelColor_Click;
            this.AkeyText.Click += AkeyText_Click;
            this.AkeyMusic.Click += AkeyMusic_Click;

            #endregion

            #region 工程
            this.runGame.Click += runGame_Click;
            this.subRunGame.Click += subRunGame_Click;
            this.openGameFolder.Click += openGameFolder_Click;
            // The legacy import entry reuses textInMenuOld_Click, which calls Menu_F.textInOld.
            this.oldTextIn.Click += textInMenuOld_Click;
            this.oldAllGameTest.Click += oldRunGame_Click;
            this.oldSubGameTest.Click += oldSubRunGame_Click;
            this.oldGamePack.Click += oldPackGame_Click;
            #endregion

            #region 帮助

            this.HelpText.Click += HelpText_Click;
            this.VideoTeach.Click += VideoTeach_Click;
            this.Guide.Click += Guide_Click;
            this.Feedback.Click += Feedback_Click;
            this.VersionInfo.Click += VersionInfo_Click;
            this.AboutUs.Click += AboutUs_Click;

            #endregion
        }

        private void saveOtherProject_Click(object sender, EventArgs e)
        {
            Menu_F.saveOtherProject();
        }

        private void AkeyMusic_Click(object sender, EventArgs e)
        {
            Menu_F.aKeyMusic();
        }

        private void AkeyText_Click(object sender, EventArgs e)
        {
            // The two fixed arguments, null and 0, are passed straight through to Menu_F.aKeyText.
            Menu_F.aKeyText(null, 0);
        }

        private void AKeyDelColor_Click(object sender, EventArgs e)
        {
            Menu_F.aKeyDelColor();
        }

        private void AkeyButtonDel_Click(object sender, EventArgs e)
        {
            Menu_F.aKeyDelButton();
        }

        private void aKey_Click(object sender, EventArgs e)
        {
            Menu_F.aKeyButton();
        }

        private void ResShop_Click(object sender, EventArgs e)
        {
            Menu_F.supermarket();
        }
		
		private void CheckVersion_Click(object sender, EventArgs e)
		{
			Menu_F.CheckVersion();
		}

		private void CheckVersion_Paint(object sender, PaintEventArgs e)
		{
			Menu_F.CheckVersion_Paint(sender, e);
		}

        private void outLog_Click(object sender, EventArgs e)
        {
            Menu_F.OutCtrl();
        }

        private void reform_Click(object sender, EventArgs e)
        {
            // The log entry is written before the call, so it is recorded even if Menu_F.reform
            // throws.
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "重做", "");
            Menu_F.reform();
        }

        private void cancel_Click(object sender, EventArgs e)
        {
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "撤销", "");
            Menu_F.cancel();
        }

        #region 文件

        private void newProject_Click(object sender, EventArgs e)
        {
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "新建", "使用菜单新建工程");
            Menu_F.newProject();
        }

        private void loadProject_Click(object sender, EventArgs e)
        {
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "打开", "使用菜单打开工程");
            Menu_F.openProject();
        }

        /// <summary>
        /// 最近打开的工程
        /// </summary>
        private void RecentProjectOpening(object sender, EventArgs e)
        {
            List<string> listFile;
            // Returns the display names and fills listFile through the out parameter. The two
            // lists are read by the same index, so listFile must have at least as many entries as
            // ls, or listFile[i] throws ArgumentOutOfRangeException.
            var ls = Menu_F.loadRecentProjectNames(out listFile);

            // Clearing also removes the "(空)" placeholder, so an empty result leaves the submenu
            // with no entries.
            RecentlyOpenedMenuItem.DropDownItems.Clear();

            for (int i = 0; i < ls.Count; i++)
            {
                var item = new ToolStripMenuItem();
                item.Text = ls[i];
                item.ToolTipText = listFile[i];
                // The position is kept in Tag for RecentlyOpenedName_Click to read back. For
                // example, the third entry gets Tag 2.
                item.Tag = i;
                // Each rebuilt entry gets a fresh subscription. The old items are dropped by
                // Clear, so handlers do not pile up on a single item.
                item.Click += RecentlyOpenedName_Click;
                RecentlyOpenedMenuItem.DropDownItems.Add(item);
            }
        }

        private void RecentlyOpenedName_Click(object sender, EventArgs e)
        {
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "打开", "使用菜单打开最近工程");
            // Tag is converted to a string and parsed back to an int, so an entry tagged 2 passes
            // index 2, along with the entry's Text and ToolTipText.
            Menu_F.OpenRecentFile(int.Parse(((ToolStripMenuItem)sender).Tag.ToString()), ((ToolStripMenuItem)sender).Text, ((ToolStripMenuItem)sender).ToolTipText);
        }

        private void closeProject_Click(object sender, EventArgs e)
        {
            Menu_F.closeProject();
        }

        private void saveProject_Click(object sender, EventArgs e)
        {
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "保存", "使用菜单保存工程");
            Menu_F.saveProject(false);
        }

        private void packGame_Click(object sender, EventArgs e)
        {
            Menu_F.packGame();
        }

        private void oldPackGame_Click(object sender, EventArgs e)
        {
            Menu_F.oldPackGame();
        }

        private void closerRainbow_Click(object sender, EventArgs e)
        {
            // Logged before asking the main form to close, so the entry exists even if closing is
            // cancelled.
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "关闭橙光", "使用菜单关闭橙光");
            // The main window closes as from its own close box (WM_CLOSE asks about unsaved changes,
            // then FormClosing exits). Under Mono, Environment.Exit inside Application.Exit's closing
            // events deadlocks with the finalizer thread, which waits for Application's form list.
            TempVar.MainForm.Close();
        }

        #endregion

        #region 编辑

        private void searchMenu_Click(object sender, EventArgs e)
        {
            LogClass.AddLog(LogClass.操作类型.鼠标单击, this.searchMenu.Text, "使用菜单查找功能");
            Menu_F.search();
        }

        private void replaceMenu_Click(object sender, EventArgs e)
        {
            LogClass.AddLog(LogClass.操作类型.鼠标单击, this.replaceMenu.Text, "使用菜单替换功能");
            Menu_F.replace();
        }

        #endregion

        #region 工具

        private void dataSetMenu_Click(object sender, EventArgs e)
        {
            LogClass.AddLog(LogClass.操作类型.鼠标单击, this.dataSetMenu.Text, "使用菜单打开数据库设置");
            Menu_F.setData();
        }

        private void setTool_Click(object sender, EventArgs e)
        {
            LogClass.AddLog(LogClass.操作类型.鼠标单击, this.dataSetMenu.Text, "打开工具设置");
            Menu_F.setTool();
        }

        private void textInMenu_Click(object sender, EventArgs e)
        {
            LogClass.AddLog(LogClass.操作类型.鼠标单击, this.textInMenu.Text, "使用菜单进行剧本导入");
            Menu_F.textIn();
        }

        private void textInMenuOld_Click(object sender, EventArgs e)
        {
            LogClass.AddLog(LogClass.操作类型.鼠标单击, textInMenu.Text, "使用菜单进行剧本导入（上一版）");
            Menu_F.textInOld();
        }

        private void textOutMenu_Click(object sender, EventArgs e)
        {
            LogClass.AddLog(LogClass.操作类型.鼠标单击, this.textOutMenu.Text, "使用菜单进行剧本导出");
            Menu_F.ChooseOutTextType();
        }

        private void Tool_DropDownOpening(object sender, EventArgs e)
        {
            // With no project data, the item shows the neutral label. Otherwise it offers the
            // opposite of the current mode: when HardMode is true, it offers the switch to simple
            // mode.
            if (TempVar.Pdata != null)
            {
                if (TempVar.Pdata.HardMode)
                {
                    this.changeM.Text = "转换为简单模式";
                }
                else
                {
                    this.changeM.Text = "转换为高级模式";
                }
            }
            else
            {
                this.changeM.Text = "转换模式";
            }
			
			// 版本检查获取新版本
            var hash = WebClass.AllHashToString(WebClass.jsonToHash(WebClass.requestURL(TempVar.base66Url + "tools/version?cv=" + ProjectClass.ToolVersion)));

            // The "srv" entry is cast to string; a missing or null value is handled on the next
            // line.
            var version = (string)hash["srv"];

            // With no server version, DetectNew is forced to false. Otherwise it takes whatever
            // VersionCompare returns for the local and server versions.
            Menu_F.DetectNew = version != null ? WebClass.VersionCompare(ProjectClass.ToolVersion, version) : false;
        }

        private void changeM_Click(object sender, EventArgs e)
        {
            // Reads TempVar.Pdata without a null check. changeM starts disabled and is only
            // enabled through active. The logged label uses the same HardMode test as
            // Tool_DropDownOpening, so it matches the text the user clicked.
            LogClass.AddLog(LogClass.操作类型.鼠标单击, TempVar.Pdata.HardMode ? "转换为简单模式" : "转换为高级模式", "转换模式");
            Menu_F.changeM();
        }

        #endregion

        #region 游戏

        private void runGame_Click(object sender, EventArgs e)
        {
            LogClass.AddLog(LogClass.操作类型.鼠标单击, this.runGame.Text, "使用菜单运行作品");
            // The fixed argument -1 is passed unchanged to Menu_F.testGame; the segmented run uses
            // Menu_F.testMinGame instead.
            Menu_F.testGame(-1);
        }

        private void subRunGame_Click(object sender, EventArgs e)
        {
            LogClass.AddLog(LogClass.操作类型.鼠标单击, this.runGame.Text, "使用菜单分段运行作品");
            Menu_F.testMinGame();
        }

        private void oldRunGame_Click(object sender, EventArgs e)
        {
            LogClass.AddLog(LogClass.操作类型.鼠标单击, this.runGame.Text, "使用菜单运行作品");
            // The legacy full test mirrors runGame_Click but calls Menu_F.oldTestGame with the
            // same -1.
            Menu_F.oldTestGame(-1);
        }

        private void oldSubRunGame_Click(object sender, EventArgs e)
        {
            LogClass.AddLog(LogClass.操作类型.鼠标单击, this.runGame.Text, "使用菜单分段运行作品");
            Menu_F.oldTestMinGame();
        }

        private void openGameFolder_Click(object sender, EventArgs e)
        {
            Menu_F.openGameFolder();
        }

        #endregion

        #region 帮助

        private void HelpText_Click(object sender, EventArgs e)
        {
            LogClass.AddLog(LogClass.操作类型.鼠标单击, this.Help.Text, "打开帮助文档");
            // The help page name is fixed here. The "F1" in this item's Text is only part of the
            // label, since no ShortcutKeys value is set on it.
            Menu_F.showHelpText(@"ORG.html");
        }

        private void VideoTeach_Click(object sender, EventArgs e)
        {
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "帮助", "使用菜单的视频教学");
            Menu_F.VoideHelp();
        }

        private void Guide_Click(object sender, EventArgs e)
        {
            Menu_F.openGuide();
        }

        private void Feedback_Click(object sender, EventArgs e)
        {
            Menu_F.feedBack();
        }

        private void VersionInfo_Click(object sender, EventArgs e)
        {
            Menu_F.showVersionInfo();
        }

        private void AboutUs_Click(object sender, EventArgs e)
        {
            Menu_F.aboutUs();
        }

        #endregion

        #endregion

        #endregion

        #region 代码管理

        /// <summary>
        /// 清除所有正在使用的内存空间。
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Components are disposed only when disposing is true, meaning a call from Dispose()
            // and not from a finalizer. The base class is always given its chance to release its
            // own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Runs in both the disposing and finalizing paths, so the MenuStrip base cleans up
            // either way.
            base.Dispose(disposing);
        }

        /// <summary>
        /// 初始化构造函数。
        /// </summary>
        private void InitializeComponent()
        {
            File = new System.Windows.Forms.ToolStripMenuItem();
            newProject = new System.Windows.Forms.ToolStripMenuItem();
            loadProject = new System.Windows.Forms.ToolStripMenuItem();
            RecentlyOpenedMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            RecentlyFileNameMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            closeProject = new System.Windows.Forms.ToolStripMenuItem();
            saveProject = new System.Windows.Forms.ToolStripMenuItem();
            saveOtherProject = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator1 = new ToolStripSeparator();
            packGame = new ToolStripMenuItem();
            toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            closerRainbow = new System.Windows.Forms.ToolStripMenuItem();
            Edit = new ToolStripMenuItem();
            cancel = new ToolStripMenuItem();
            reform = new ToolStripMenuItem();
            toolStripSeparator5 = new ToolStripSeparator();
            searchMenu = new ToolStripMenuItem();
            replaceMenu = new ToolStripMenuItem();
            Tool = new ToolStripMenuItem();
            dataSetMenu = new ToolStripMenuItem();
            setTool = new ToolStripMenuItem();
            toolStripSeparator7 = new ToolStripSeparator();
            textInMenu = new ToolStripMenuItem();
            textInMenuOld = new ToolStripMenuItem();
            textOutMenu = new ToolStripMenuItem();
            aKey = new ToolStripMenuItem();
            AKeyButtonSize = new ToolStripMenuItem();
            toolStripSeparator8 = new ToolStripSeparator();
            AkeyButtonDel = new ToolStripMenuItem();
            AKeyDelColor = new ToolStripMenuItem();
            toolStripSeparator9 = new ToolStripSeparator();
            AkeyText = new ToolStripMenuItem();
            AkeyMusic = new ToolStripMenuItem();
            ResShop = new ToolStripMenuItem();
            toolStripSeparator6 = new ToolStripSeparator();
            changeM = new ToolStripMenuItem();
            Game = new ToolStripMenuItem();
            runGame = new ToolStripMenuItem();
            subRunGame = new ToolStripMenuItem();
            oldFunction = new ToolStripMenuItem();
            oldTextIn = new ToolStripMenuItem();
            oldGameTest2 = new ToolStripMenuItem();
            oldAllGameTest = new ToolStripMenuItem();
            oldSubGameTest = new ToolStripMenuItem();
            oldGamePack = new ToolStripMenuItem();
            oldGameTest = new ToolStripMenuItem();
            _oldGameTest = new ToolStripMenuItem();
            _oldSubGameTest = new ToolStripMenuItem();
            toolStripSeparator3 = new ToolStripSeparator();
            openGameFolder = new ToolStripMenuItem();
            Help = new ToolStripMenuItem();
            HelpText = new ToolStripMenuItem();
            VideoTeach = new ToolStripMenuItem();
            Guide = new ToolStripMenuItem();
            Feedback = new ToolStripMenuItem();
            toolStripSeparator4 = new ToolStripSeparator();
            VersionInfo = new ToolStripMenuItem();
            AboutUs = new ToolStripMenuItem();
			checkVersion = new ToolStripMenuItem();
            this.SuspendLayout();
            // 
            // File
            // 
            this.File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newProject,
            this.loadProject,
            this.RecentlyOpenedMenuItem,
            this.closeProject,
            this.saveProject,
            this.saveOtherProject,
            this.toolStripSeparator1,
            this.packGame,
            this.toolStripSeparator2,
            this.closerRainbow});
            this.File.Name = "File";
            this.File.Size = new System.Drawing.Size(58, 20);
            this.File.Text = "文件(&F)";
            // 
            // newProject
            // 
            this.newProject.Image = global::MelvoBex.Properties.Resources.ico_15;
            this.newProject.Name = "newProject";
            this.newProject.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
            this.newProject.Size = new System.Drawing.Size(240, 22);
            this.newProject.Text = "新建(&N)...";
            // 
            // loadProject
            // 
            this.loadProject.Image = global::MelvoBex.Properties.Resources.ico_14;
            this.loadProject.Name = "loadProject";
            this.loadProject.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.loadProject.Size = new System.Drawing.Size(240, 22);
            this.loadProject.Text = "打开(&O)..";
            // 
            // RecentlyOpenedMenuItem
            // 
            this.RecentlyOpenedMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.RecentlyFileNameMenuItem});
            this.RecentlyOpenedMenuItem.Name = "RecentlyOpenedMenuItem";
            this.RecentlyOpenedMenuItem.Size = new System.Drawing.Size(240, 22);
            this.RecentlyOpenedMenuItem.Text = "最近打开(&F)";
            // 
            // RecentlyFileNameMenuItem
            // 
            this.RecentlyFileNameMenuItem.Name = "RecentlyFileNameMenuItem";
            this.RecentlyFileNameMenuItem.Size = new System.Drawing.Size(96, 22);
            this.RecentlyFileNameMenuItem.Text = "(空)";
            // 
            // closeProject
            // 
            this.closeProject.Enabled = false;
            this.closeProject.Name = "closeProject";
            this.closeProject.Size = new System.Drawing.Size(240, 22);
            this.closeProject.Text = "关闭(&C)";
            // 
            // saveProject
            // 
            this.saveProject.Enabled = false;
            this.saveProject.Image = global::MelvoBex.Properties.Resources.ico_16;
            this.saveProject.Name = "saveProject";
            this.saveProject.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.saveProject.Size = new System.Drawing.Size(240, 22);
            this.saveProject.Text = "保存(&S)";
            // 
            // saveOtherProject
            // 
            this.saveOtherProject.Enabled = false;
            this.saveOtherProject.Name = "saveOtherProject";
            this.saveOtherProject.Size = new System.Drawing.Size(240, 22);
            this.saveOtherProject.Text = "另存为(&A)...";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(237, 6);
            // 
            // packGame
            // 
            this.packGame.Enabled = false;
            this.packGame.Image = global::MelvoBex.Properties.Resources.ico_2;
            this.packGame.Name = "packGame";
            this.packGame.Size = new System.Drawing.Size(240, 22);
            this.packGame.Text = "发布";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(237, 6);
            // 
            // closerRainbow
            // 
            this.closerRainbow.Name = "closerRainbow";
            this.closerRainbow.Size = new System.Drawing.Size(240, 22);
            this.closerRainbow.Text = "退出 橙光制作工具(&X)";
            // 
            // Edit
            // 
            this.Edit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cancel,
            this.reform,
            this.toolStripSeparator5,
            this.searchMenu,
            this.replaceMenu});
            this.Edit.Name = "Edit";
            this.Edit.Size = new System.Drawing.Size(59, 20);
            this.Edit.Text = "编辑(&E)";
            // 
            // cancel
            // 
            this.cancel.Enabled = false;
            this.cancel.Name = "cancel";
            this.cancel.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z)));
            this.cancel.Size = new System.Drawing.Size(163, 22);
            this.cancel.Text = "撤销";
            // 
            // reform
            // 
            this.reform.Enabled = false;
            this.reform.Name = "reform";
            this.reform.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Y)));
            this.reform.Size = new System.Drawing.Size(163, 22);
            this.reform.Text = "重做";
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(160, 6);
            // 
            // searchMenu
            // 
            this.searchMenu.Enabled = false;
            this.searchMenu.Image = global::MelvoBex.Properties.Resources.ico_11;
            this.searchMenu.Name = "searchMenu";
            this.searchMenu.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F)));
            this.searchMenu.Size = new System.Drawing.Size(163, 22);
            this.searchMenu.Text = "查找(&F)";
            // 
            // replaceMenu
            // 
            this.replaceMenu.Enabled = false;
            this.replaceMenu.Image = global::MelvoBex.Properties.Resources.ico_10;
            this.replaceMenu.Name = "replaceMenu";
            this.replaceMenu.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.H)));
            this.replaceMenu.Size = new System.Drawing.Size(163, 22);
            this.replaceMenu.Text = "替换(H)";
            // 
            // Tool
            // 
            this.Tool.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dataSetMenu,
            this.setTool,
            this.checkVersion,
            this.toolStripSeparator7,
            this.textInMenu,
            this.textInMenuOld,
            this.textOutMenu,
            this.aKey,
            this.ResShop,
            this.toolStripSeparator6,
            this.changeM});
            this.Tool.Name = "Tool";
            this.Tool.Size = new System.Drawing.Size(59, 20);
            this.Tool.Text = "工具(&T)";
            // 
            // dataSetMenu
            // 
            this.dataSetMenu.Enabled = false;
            this.dataSetMenu.Image = global::MelvoBex.Properties.Resources.ico_8;
            this.dataSetMenu.Name = "dataSetMenu";
            this.dataSetMenu.ShortcutKeys = System.Windows.Forms.Keys.F9;
            this.dataSetMenu.Size = new System.Drawing.Size(180, 22);
            this.dataSetMenu.Text = "设置";
            // 
            // setTool
            // 
            this.setTool.Enabled = false;
            this.setTool.Name = "setTool";
            this.setTool.Size = new System.Drawing.Size(180, 22);
            this.setTool.Text = "工具设置";
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(177, 6);
            // 
            // textInMenu
            // 
            this.textInMenu.Enabled = false;
            this.textInMenu.Image = global::MelvoBex.Properties.Resources.ico_7;
            this.textInMenu.Name = "textInMenu";
            this.textInMenu.Size = new System.Drawing.Size(180, 22);
            this.textInMenu.Text = "批量导入文本";
            // 
            // textInMenuOld
            // 
            this.textInMenuOld.Enabled = false;
            this.textInMenuOld.Name = "textInMenuOld";
            this.textInMenuOld.Size = new System.Drawing.Size(180, 22);
            this.textInMenuOld.Text = "批量导入文本(原版)";
            this.textInMenuOld.Visible = false;
            // 
            // textOutMenu
            // 
            this.textOutMenu.Enabled = false;
            this.textOutMenu.Image = global::MelvoBex.Properties.Resources.ico_7_2;
            this.textOutMenu.Name = "textOutMenu";
            this.textOutMenu.Size = new System.Drawing.Size(180, 22);
            this.textOutMenu.Text = "剧本导出";
            // 
            // aKey
            // 
            this.aKey.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.AKeyButtonSize,
            this.toolStripSeparator8,
            this.AkeyButtonDel,
            this.AKeyDelColor,
            this.toolStripSeparator9,
            this.AkeyText,
            this.AkeyMusic});
            this.aKey.Enabled = false;
            this.aKey.Name = "aKey";
            this.aKey.Size = new System.Drawing.Size(180, 22);
            this.aKey.Text = "一键优化";
            // 
            // AKeyButtonSize
            // 
            this.AKeyButtonSize.Enabled = false;
            this.AKeyButtonSize.Name = "AKeyButtonSize";
            this.AKeyButtonSize.Size = new System.Drawing.Size(173, 22);
            this.AKeyButtonSize.Text = "优化按钮";
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(170, 6);
            // 
            // AkeyButtonDel
            // 
            this.AkeyButtonDel.Enabled = false;
            this.AkeyButtonDel.Name = "AkeyButtonDel";
            this.AkeyButtonDel.Size = new System.Drawing.Size(173, 22);
            this.AkeyButtonDel.Text = "清除多余按钮和UI";
            // 
            // AKeyDelColor
            // 
            this.AKeyDelColor.Enabled = false;
            this.AKeyDelColor.Name = "AKeyDelColor";
            this.AKeyDelColor.Size = new System.Drawing.Size(173, 22);
            this.AKeyDelColor.Text = "清除对话颜色";
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(170, 6);
            // 
            // AkeyText
            // 
            this.AkeyText.Enabled = false;
            this.AkeyText.Name = "AkeyText";
            this.AkeyText.Size = new System.Drawing.Size(173, 22);
            this.AkeyText.Text = "自动排版文本";
            // 
            // AkeyMusic
            // 
            this.AkeyMusic.Name = "AkeyMusic";
            this.AkeyMusic.Size = new System.Drawing.Size(173, 22);
            this.AkeyMusic.Text = "批量快捷处理";
            // 
            // ResShop
            // 
            this.ResShop.Image = global::MelvoBex.Properties.Resources.ico_6;
            this.ResShop.Name = "ResShop";
            this.ResShop.ShortcutKeys = System.Windows.Forms.Keys.F8;
            this.ResShop.Size = new System.Drawing.Size(180, 22);
            this.ResShop.Text = "素材库";
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(177, 6);
            // 
            // changeM
            // 
            this.changeM.Enabled = false;
            this.changeM.Name = "changeM";
            this.changeM.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Q)));
            this.changeM.Size = new System.Drawing.Size(180, 22);
            this.changeM.Text = "转换模式";
            // 
            // Game
            // 
            this.Game.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.runGame,
            this.subRunGame,
            this.oldFunction,
            this.oldGameTest,
            this.toolStripSeparator3,
            this.openGameFolder});
            this.Game.Name = "Game";
            this.Game.Size = new System.Drawing.Size(61, 20);
            this.Game.Text = "工程(&G)";
            // 
            // runGame
            // 
            this.runGame.Enabled = false;
            this.runGame.Image = global::MelvoBex.Properties.Resources.ico_12;
            this.runGame.Name = "runGame";
            this.runGame.ShortcutKeys = System.Windows.Forms.Keys.F12;
            this.runGame.Size = new System.Drawing.Size(186, 22);
            this.runGame.Text = "运行";
            // 
            // subRunGame
            // 
            this.subRunGame.Enabled = false;
            this.subRunGame.Image = global::MelvoBex.Properties.Resources.ico_13;
            this.subRunGame.Name = "subRunGame";
            this.subRunGame.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.F12))));
            this.subRunGame.Size = new System.Drawing.Size(186, 22);
            this.subRunGame.Text = "分段测试";
            // 
            // oldFunction
            // 
            this.oldFunction.DropDownItems.AddRange(new ToolStripItem[] {
            this.oldTextIn,
            this.oldGameTest2,
            this.oldGamePack});
            this.oldFunction.Name = "oldFunction";
            this.oldFunction.Size = new System.Drawing.Size(186, 22);
            this.oldFunction.Text = "远古遗产";
            // 
            // oldTextIn
            // 
            this.oldTextIn.Name = "oldTextIn";
            this.oldTextIn.Size = new System.Drawing.Size(172, 22);
            this.oldTextIn.Text = "旧版批量导入文本";
            // 
            // oldGameTest2
            // 
            this.oldGameTest2.DropDownItems.AddRange(new ToolStripItem[] {
            this.oldAllGameTest,
            this.oldSubGameTest});
            this.oldGameTest2.Name = "oldGameTest2";
            this.oldGameTest2.Size = new System.Drawing.Size(172, 22);
            this.oldGameTest2.Text = "旧版测试";
            // 
            // oldAllGameTest
            // 
            this.oldAllGameTest.Name = "oldAllGameTest";
            this.oldAllGameTest.Size = new System.Drawing.Size(124, 22);
            this.oldAllGameTest.Text = "从头测试";
            // 
            // oldSubGameTest
            // 
            this.oldSubGameTest.Name = "oldSubGameTest";
            this.oldSubGameTest.Size = new System.Drawing.Size(124, 22);
            this.oldSubGameTest.Text = "分段测试";
            // 
            // oldGamePack
            // 
            this.oldGamePack.Name = "oldGamePack";
            this.oldGamePack.Size = new System.Drawing.Size(172, 22);
            this.oldGamePack.Text = "旧版发布";
            //
            // oldGameTest
            //
            this.oldGameTest.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._oldGameTest,
            this._oldSubGameTest});
            this.oldGameTest.Name = "oldGameTest";
            this.oldGameTest.Size = new System.Drawing.Size(186, 22);
            this.oldGameTest.Text = "旧版测试";
            this.oldGameTest.Visible = false;
            // 
            // _oldGameTest
            // 
            this._oldGameTest.Name = "_oldGameTest";
            this._oldGameTest.Size = new System.Drawing.Size(124, 22);
            this._oldGameTest.Text = "从头测试";
            // 
            // _oldSubGameTest
            // 
            this._oldSubGameTest.Name = "_oldSubGameTest";
            this._oldSubGameTest.Size = new System.Drawing.Size(124, 22);
            this._oldSubGameTest.Text = "分段测试";
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(183, 6);
            // 
            // openGameFolder
            // 
            this.openGameFolder.Enabled = false;
            this.openGameFolder.Name = "openGameFolder";
            this.openGameFolder.Size = new System.Drawing.Size(186, 22);
            this.openGameFolder.Text = "打开工程文件夹";
            // 
            // Help
            // 
            this.Help.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.HelpText,
            this.VideoTeach,
            this.Guide,
            this.Feedback,
            this.toolStripSeparator4,
            this.VersionInfo,
            this.AboutUs});
            this.Help.Name = "Help";
            this.Help.Size = new System.Drawing.Size(61, 20);
            this.Help.Text = "帮助(&H)";
            // 
            // HelpText
            // 
            this.HelpText.Name = "HelpText";
            this.HelpText.Size = new System.Drawing.Size(161, 22);
            this.HelpText.Text = "帮助文档      F1";
            // 
            // VideoTeach
            // 
            this.VideoTeach.Name = "VideoTeach";
            this.VideoTeach.Size = new System.Drawing.Size(161, 22);
            this.VideoTeach.Text = "视频教学";
            // 
            // Guide
            // 
            this.Guide.Name = "Guide";
            this.Guide.Size = new System.Drawing.Size(161, 22);
            this.Guide.Text = "橙光制作引导";
            this.Guide.Visible = false;
            // 
            // Feedback
            // 
            this.Feedback.Name = "Feedback";
            this.Feedback.Size = new System.Drawing.Size(161, 22);
            this.Feedback.Text = "反馈问题";
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(158, 6);

            // 
            // VersionInfo
            // 
            this.VersionInfo.Name = "VersionInfo";
            this.VersionInfo.Size = new System.Drawing.Size(161, 22);
            this.VersionInfo.Text = "版本信息";
            // 
            // AboutUs
            // 
            this.AboutUs.Name = "AboutUs";
            this.AboutUs.Size = new System.Drawing.Size(161, 22);
            this.AboutUs.Text = "关于66RPG";
			
			// 
            // checkVersion
            // 
            this.checkVersion.Name = "checkVersion";
            this.checkVersion.Size = new System.Drawing.Size(180, 22);
            this.checkVersion.Text = "版本检查";
			// 
            // MainMenuBar
            // 
            this.Items.AddRange(new ToolStripItem[] {
            this.File,
            this.Edit,
            this.Tool,
            this.Game,
            this.Help});
            this.RenderMode = ToolStripRenderMode.System;
            this.ResumeLayout(false);
        }
        #endregion
    }
}
