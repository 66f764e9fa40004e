using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Resources;
using MelvoBex.Root;
using MelvoBex.Control_F;

namespace MelvoBex.Control
{
    /// <summary>
    /// 工具栏
    /// </summary>
    public class MainToolsBar : ToolStrip
    {
        /// <summary>
        /// 新建工程按钮
        /// </summary>
        private System.Windows.Forms.ToolStripButton newProject;

        /// <summary>
        /// 数据按钮
        /// </summary>
        private System.Windows.Forms.ToolStripButton data;

        /// <summary>
        /// 打开工程按钮
        /// </summary>
        private System.Windows.Forms.ToolStripButton openProject;

        /// <summary>
        /// 保存工程按钮
        /// </summary>
        private System.Windows.Forms.ToolStripButton saveProject;

        /// <summary>
        /// 分割线1
        /// </summary>
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;

        /// <summary>
        /// 查找按钮
        /// </summary>
        private System.Windows.Forms.ToolStripButton search;

        /// <summary>
        /// 替换按钮
        /// </summary>
        private System.Windows.Forms.ToolStripButton replace;

        /// <summary>
        /// 分割线2
        /// </summary>
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;

        /// <summary>
        /// 窗口大小按钮
        /// </summary>
        private System.Windows.Forms.ToolStripButton size;

        /// <summary>
        /// 分割线3
        /// </summary>
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;

        /// <summary>
        /// 导入纯剧本按钮
        /// </summary>
        private System.Windows.Forms.ToolStripButton textIn;

        /// <summary>
        /// 分割线4
        /// </summary>
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;

        /// <summary>
        /// 游戏测试按钮
        /// </summary>
        private System.Windows.Forms.ToolStripButton testGame;

        /// <summary>
        /// 开始分段测试按钮
        /// </summary>
        private System.Windows.Forms.ToolStripButton testMinGame;

        /// <summary>
        /// 分割线5
        /// </summary>
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;

        /// <summary>
        /// 分割线6
        /// </summary>
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;

        /// <summary>
        /// 操作日志导出按钮
        /// </summary>
        private System.Windows.Forms.ToolStripButton outCtrl;

        /// <summary>
        /// 登录按钮
        /// </summary>
        public System.Windows.Forms.ToolStripButton signIn;

        /// <summary>
        /// 云盘按钮
        /// </summary>
        public System.Windows.Forms.ToolStripButton cloudDisk;

        /// <summary>
        /// 素材库按钮
        /// </summary>
        public System.Windows.Forms.ToolStripButton supermarket;

        /// <summary>
        /// 打包成品按钮
        /// </summary>
        public System.Windows.Forms.ToolStripButton packGame;

        /// <summary>
        /// 分割线8
        /// </summary>
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;

        /// <summary>
        /// 编辑自定义UI按钮
        /// </summary>
        public System.Windows.Forms.ToolStripButton editCustomUI;

        /// <summary>
        /// 剧本导出按钮
        /// </summary>
        private System.Windows.Forms.ToolStripButton textOut;

        /// <summary>
        /// 编辑悬浮组件按钮
        /// </summary>
        public System.Windows.Forms.ToolStripButton editFloatButton;

        /// <summary>
        /// 官方客服按钮
        /// </summary>
        public System.Windows.Forms.ToolStripLabel cgOfficialService;

        /// <summary>
        /// 作者专区按钮
        /// </summary>
        public System.Windows.Forms.ToolStripLabel authorZone;

        /// <summary>
        /// 是否已放缩
        /// </summary>
        bool isDown = false;

        private System.Windows.Forms.ToolStripButton toolStripButton1;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 设置按钮数据
        /// </summary>
        public MainToolsBar()
        {
            InitializeComponent();
            setEventMenu();
        }

        public MainToolsBar(System.ComponentModel.IContainer container)
        {
            container.Add(this);
            InitializeComponent();
            setEventMenu();
        }

        /// <summary>
        /// 设置按钮可用性
        /// </summary>
        /// <param name="b">启用或停用</param>
        public void active(bool b)
        {
            saveProject.Enabled = b;
            search.Enabled = b;
            replace.Enabled = b;
            size.Enabled = b;
            data.Enabled = b;
            textIn.Enabled = b;
            testGame.Enabled = b;
            testMinGame.Enabled = b;
            packGame.Enabled = TempVar.uInfo != null&&TempVar.Opening;
            supermarket.Enabled = TempVar.uInfo != null&&TempVar.Opening;
            cloudDisk.Enabled = !(TempVar.uInfo == null);
            editCustomUI.Enabled = b;
            editFloatButton.Enabled = b;
        }


        /// <summary>
        /// 设置事件处理程序
        /// </summary>
        private void setEventMenu()
        {
            #region 按键处理程序
            newProject.Click += new System.EventHandler(newProject_Click);
            openProject.Click += new System.EventHandler(openProject_Click);
            saveProject.Click += new System.EventHandler(saveProject_Click);

            search.Click += new System.EventHandler(search_Click);
            replace.Click += new System.EventHandler(replace_Click);
            size.Click += new System.EventHandler(size_Click);
            data.Click += new System.EventHandler(Data_Click);
            textIn.Click += new System.EventHandler(textIn_Click);
            textOut.Click += new System.EventHandler(textOut_Click);
            testGame.Click += new System.EventHandler(testGame_Click);
            testMinGame.Click += new System.EventHandler(testMinGame_Click);

            packGame.Click += new System.EventHandler(packGame_Click);
            supermarket.Click += new System.EventHandler(supermarket_Click);
            supermarket.EnabledChanged += new System.EventHandler(supermarket_EnabledChanged);
            signIn.Click += new System.EventHandler(SignIn_Click);
            cloudDisk.Click += new EventHandler(test_Click);
            outCtrl.Click += new EventHandler(outCtrl_Click);
            editCustomUI.Click += new EventHandler(editCustomUI_Click);
            editFloatButton.Click += new EventHandler(editFloatButton_Click);
            toolStripButton1.Click += new EventHandler(toolStripButton1_Click);
            #endregion
            #region 文本按钮
            cgOfficialService.Click += new System.EventHandler(cgOfficialService_Click);
            cgOfficialService.MouseEnter += new System.EventHandler(cgOfficialService_MouseEnter);
            cgOfficialService.MouseLeave += new System.EventHandler(cgOfficialService_MouseLeave);
            authorZone.Click += new System.EventHandler(authorZone_Click);
            authorZone.MouseEnter += new System.EventHandler(authorZone_MouseEnter);
            authorZone.MouseLeave += new System.EventHandler(authorZone_MouseLeave);
            #endregion
        }

        /// <summary>
        /// 测试(内部)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            Menu_F.TEST();
        }

        /// <summary>
        /// 作者专区按钮按下
        /// </summary>
        private void authorZone_Click(object sender, EventArgs e)
        {
            new Dialog._13.QRCode(){
                StartPosition = FormStartPosition.Manual,
                Left = TempVar.MainForm.Location.X + TempVar.MainForm.Width - 140 - authorZone.Width - 8 - 8,
                Top = TempVar.MainForm.Location.Y +48 + 60
            }.Show();
        }

        /// <summary>
        /// 鼠标移入作者专区
        /// </summary>
        private void authorZone_MouseEnter(object sender, EventArgs e)
        {
            Cursor = Cursors.Hand;
        }

        /// <summary>
        /// 鼠标移出作者专区
        /// </summary>
        private void authorZone_MouseLeave(object sender, EventArgs e)
        {
            Cursor = Cursors.Default;
        }
        /// <summary>
        /// 自定义界面按钮按下
        /// </summary>
        private void editCustomUI_Click(object sender, EventArgs e)
        {
            Menu_F.editUI();
        }

        /// <summary>
        /// 悬浮组件按钮按下
        /// </summary>
        private void editFloatButton_Click(object sender, EventArgs e)
        {
            Menu_F.editFB();
        }

        /// <summary>
        /// 设置图标显示/隐藏
        /// </summary>
        /// <param name="show">显示或隐藏</param>
        public void TextGamePlayVisible(bool show)
        {
            testMinGame.Visible = show;
        }

        #region
        public void checkSuperMarketUpdate()
        {
            var result = WebClass.getUpdateMall();
            if (result != null&&(int)result["status"] != 0)
            {
                #region
                try
                {
                    var str = TempVar.Cache.getSavePath() + "MallData\\";
                    #region 查找本地版本
                    int m;
                    if (!System.IO.Directory.Exists(str))
                    {
                        FileClass.BulidDir(str);
                        var stream = new System.IO.StreamWriter(str + "version.vdt");

                        stream.Write("0");
                        stream.Close();
                        stream.Dispose();
                    }
                    var reader = new System.IO.StreamReader(TempVar.Cache.getSavePath() + "MallData\\version.vdt", System.Text.Encoding.Default);
                    m = int.Parse(reader.ReadLine());
                    #endregion
                    if (int.Parse(((Hashtable)(result["data"]))["version"].ToString()) != m)
                    {
                        supermarket.Image = Properties.Resources.ico_6_;
                    }
                    reader.Close();
                    reader.Dispose();
                }
                catch
                {

                }
                #endregion
            }
        }

        private void supermarket_EnabledChanged(object sender, EventArgs e)
        {
            if (((ToolStripButton)sender).Enabled&&TempVar.uInfo!=null&&TempVar.uInfo.SessionId!=null)
                checkSuperMarketUpdate();
        }

        #endregion

        private void outCtrl_Click(object sender, EventArgs e)
        {
            Menu_F.OutCtrl();
        }

        /// <summary>
        /// 云盘按钮
        /// </summary>
        private void test_Click(object sender, EventArgs e)
        {
            Menu_F.CloudDisk();
        }

        #region 按键消息
        /// <summary>
        /// 新建按钮被单击
        /// </summary>
        private void newProject_Click(System.Object sender, System.EventArgs e)
        {
            LogClass.AddLog(LogClass.操作类型.鼠标单击,newProject.Text, "使用工具按钮新建工程");
            Menu_F.newProject();
        }

        /// <summary>
        /// 打开按钮被单击
        /// </summary>
        private void openProject_Click(object sender, System.EventArgs e)
        {
            LogClass.AddLog(LogClass.操作类型.鼠标单击,openProject.Text, "使用工具按钮打开工程");
            Menu_F.openProject();
        }

        private void saveProject_Click(System.Object sender, System.EventArgs e)
        {
            LogClass.AddLog(LogClass.操作类型.鼠标单击, saveProject.Text, "使用工具按钮保存工程");
            Menu_F.saveProject(false);
        }
        private void SignIn_Click(object sender, System.EventArgs e)
        {
            Menu_F.SignIn();
        }
        private void Data_Click(object sender, System.EventArgs e)
        {
            LogClass.AddLog(LogClass.操作类型.鼠标单击,data.Text, "使用工具按钮打开数据库设置");
            Menu_F.setData();
        }
        private void search_Click(object sender, System.EventArgs e)
        {
            LogClass.AddLog(LogClass.操作类型.鼠标单击,search.Text, "使用工具按钮查找");
            Menu_F.search();
        }
        private void replace_Click(object sender, System.EventArgs e)
        {
            LogClass.AddLog(LogClass.操作类型.鼠标单击, replace.Text, "使用工具按钮替换");
            Menu_F.replace();
        }
        private void size_Click(object sender, System.EventArgs e)
        {
            Menu_F.size();
        }
        /// <summary>
        /// 设置图标
        /// </summary>
        public void setSizePic()
        {
            isDown = !isDown;
            if (isDown)
            {
                size.Image = Properties.Resources.ico_4_1;
                size.Text = "原始大小";
            }
            else
            {
                this.size.Image = Properties.Resources.ico_4;
                this.size.Text = "适应屏幕";
            }
        }
        private void textIn_Click(object sender, System.EventArgs e)
        {
            LogClass.AddLog(LogClass.操作类型.鼠标单击, textIn.Text, "使用工具按钮进行剧本导入");
            Menu_F.textIn();
        }
        private void textOut_Click(object sender, System.EventArgs e)
        {
            LogClass.AddLog(LogClass.操作类型.鼠标单击, textOut.Text, "使用工具按钮进行剧本导出");
            Menu_F.ChooseOutTextType();
        }

        /// <summary>
        /// 测试按钮
        /// </summary>
        private void testGame_Click(object sender, EventArgs e)
        {
            ResourcesPlane.CloseMusic();
            LogClass.AddLog(LogClass.操作类型.鼠标单击, testGame.Text, "使用工具按钮测试");
            Menu_F.testGame(-1);
        }

        /// <summary>
        /// 开始分段测试
        /// </summary>
        private void testMinGame_Click(object sender, EventArgs e)
        {
            Menu_F.testMinGame();
        }

        /// <summary>
        /// 打包按钮
        /// </summary>
        private void packGame_Click(object sender, System.EventArgs e)
        {
            LogClass.AddLog(LogClass.操作类型.鼠标单击,packGame.Text, "使用工具按钮打包作品");
            Menu_F.packGame();
        }

        /// <summary>
        /// 素材库按钮
        /// </summary>
        private void supermarket_Click(object sender, EventArgs e)
        {
            Menu_F.supermarket();
        }

        /// <summary>
        /// 官方客服按钮按下
        /// </summary>
        private void cgOfficialService_Click(object sender, EventArgs e)
        {
            Menu_F.OpenCustom();
        }

        /// <summary>
        /// 官方客服按钮被鼠标移入
        /// </summary>
        private void cgOfficialService_MouseEnter(object sender, EventArgs e)
        {
            Cursor = Cursors.Hand;
        }

        /// <summary>
        /// 官方客服按钮被鼠标移出
        /// </summary>
        private void cgOfficialService_MouseLeave(object sender, EventArgs e)
        {
            Cursor = Cursors.Default;
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainToolsBar));
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.newProject = new System.Windows.Forms.ToolStripButton();
            this.openProject = new System.Windows.Forms.ToolStripButton();
            this.saveProject = new System.Windows.Forms.ToolStripButton();
            this.search = new System.Windows.Forms.ToolStripButton();
            this.replace = new System.Windows.Forms.ToolStripButton();
            this.size = new System.Windows.Forms.ToolStripButton();
            this.data = new System.Windows.Forms.ToolStripButton();
            this.textIn = new System.Windows.Forms.ToolStripButton();
            this.testGame = new System.Windows.Forms.ToolStripButton();
            this.testMinGame = new System.Windows.Forms.ToolStripButton();
            this.packGame = new System.Windows.Forms.ToolStripButton();
            this.supermarket = new System.Windows.Forms.ToolStripButton();
            this.signIn = new System.Windows.Forms.ToolStripButton();
            this.cloudDisk = new System.Windows.Forms.ToolStripButton();
            this.outCtrl = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.editCustomUI = new System.Windows.Forms.ToolStripButton();
            this.textOut = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.editFloatButton = new System.Windows.Forms.ToolStripButton();
            this.cgOfficialService = new System.Windows.Forms.ToolStripLabel();
            this.authorZone = new System.Windows.Forms.ToolStripLabel();
            this.SuspendLayout();
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 40);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 40);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 40);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 40);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 40);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 40);
            // 
            // newProject
            // 
            this.newProject.Image = Properties.Resources.ico_15;
            this.newProject.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.newProject.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.newProject.Name = "newProject";
            this.newProject.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.newProject.Size = new System.Drawing.Size(42, 37);
            this.newProject.Text = "新建";
            this.newProject.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.newProject.ToolTipText = "新建(Ctrl+N)";
            // 
            // openProject
            // 
            this.openProject.Image = Properties.Resources.ico_14;
            this.openProject.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.openProject.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.openProject.Name = "openProject";
            this.openProject.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.openProject.Size = new System.Drawing.Size(42, 37);
            this.openProject.Text = "打开";
            this.openProject.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.openProject.ToolTipText = "打开(Ctrl+O)";
            // 
            // saveProject
            // 
            this.saveProject.Enabled = false;
            this.saveProject.Image = Properties.Resources.ico_16;
            this.saveProject.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.saveProject.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.saveProject.Name = "saveProject";
            this.saveProject.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.saveProject.Size = new System.Drawing.Size(42, 37);
            this.saveProject.Text = "保存";
            this.saveProject.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.saveProject.ToolTipText = "保存(Ctrl+S)";
            // 
            // search
            // 
            this.search.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.search.Enabled = false;
            this.search.Image = Properties.Resources.ico_11;
            this.search.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.search.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.search.Name = "search";
            this.search.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.search.Size = new System.Drawing.Size(42, 37);
            this.search.Text = "查找";
            this.search.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.search.ToolTipText = "查找(Ctrl+F)";
            // 
            // replace
            // 
            this.replace.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.replace.Enabled = false;
            this.replace.Image = Properties.Resources.ico_10;
            this.replace.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.replace.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.replace.Name = "replace";
            this.replace.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.replace.Size = new System.Drawing.Size(42, 37);
            this.replace.Text = "替换";
            this.replace.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.replace.ToolTipText = "替换(Ctrl+H)";
            // 
            // size
            // 
            this.size.Enabled = false;
            this.size.Image = Properties.Resources.ico_4;
            this.size.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.size.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.size.Name = "size";
            this.size.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.size.Size = new System.Drawing.Size(66, 37);
            this.size.Text = "适应屏幕";
            this.size.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // data
            // 
            this.data.Enabled = false;
            this.data.ForeColor = System.Drawing.Color.Maroon;
            this.data.Image = Properties.Resources.ico_8;
            this.data.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.data.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.data.Name = "data";
            this.data.Size = new System.Drawing.Size(36, 37);
            this.data.Text = "设置";
            this.data.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.data.ToolTipText = "设置(F9)";
            // 
            // textIn
            // 
            this.textIn.Enabled = false;
            this.textIn.Image = Properties.Resources.ico_7;
            this.textIn.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.textIn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.textIn.Name = "textIn";
            this.textIn.Size = new System.Drawing.Size(60, 37);
            this.textIn.Text = "文本导入";
            this.textIn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // testGame
            // 
            this.testGame.Enabled = false;
            this.testGame.Image = Properties.Resources.ico_12;
            this.testGame.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.testGame.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.testGame.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.testGame.Name = "testGame";
            this.testGame.Size = new System.Drawing.Size(36, 37);
            this.testGame.Text = "测试";
            this.testGame.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.testGame.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.testGame.ToolTipText = "运行(F12)";
            // 
            // testMinGame
            // 
            this.testMinGame.Enabled = false;
            this.testMinGame.Image = Properties.Resources.ico_13;
            this.testMinGame.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.testMinGame.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.testMinGame.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.testMinGame.Name = "testMinGame";
            this.testMinGame.Size = new System.Drawing.Size(60, 37);
            this.testMinGame.Text = "分段测试";
            this.testMinGame.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.testMinGame.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.testMinGame.ToolTipText = "分段测试(Shift+F12)";
            this.testMinGame.Visible = false;
            // 
            // packGame
            // 
            this.packGame.Enabled = false;
            this.packGame.Image = Properties.Resources.ico_2;
            this.packGame.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.packGame.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.packGame.Name = "packGame";
            this.packGame.Size = new System.Drawing.Size(36, 37);
            this.packGame.Text = "发布";
            this.packGame.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.packGame.ToolTipText = "发布";
            // 
            // supermarket
            // 
            this.supermarket.Enabled = false;
            this.supermarket.Image = Properties.Resources.ico_6;
            this.supermarket.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.supermarket.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.supermarket.Name = "supermarket";
            this.supermarket.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.supermarket.Size = new System.Drawing.Size(54, 37);
            this.supermarket.Text = "素材库";
            this.supermarket.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.supermarket.ToolTipText = "素材库(F8)";
            // 
            // signIn
            // 
            this.signIn.Image = Properties.Resources.ico_1;
            this.signIn.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.signIn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.signIn.Name = "signIn";
            this.signIn.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.signIn.Size = new System.Drawing.Size(42, 37);
            this.signIn.Text = "登录";
            this.signIn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // cloudDisk
            // 
            this.cloudDisk.Enabled = false;
            this.cloudDisk.Image = Properties.Resources.ico_17;
            this.cloudDisk.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cloudDisk.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cloudDisk.Name = "cloudDisk";
            this.cloudDisk.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.cloudDisk.Size = new System.Drawing.Size(66, 37);
            this.cloudDisk.Text = "工程素材";
            this.cloudDisk.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.cloudDisk.ToolTipText = "工程素材";
            // 
            // outCtrl
            // 
            this.outCtrl.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.outCtrl.Image = ((System.Drawing.Image)(resources.GetObject("outCtrl.Image")));
            this.outCtrl.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.outCtrl.Name = "outCtrl";
            this.outCtrl.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.outCtrl.Size = new System.Drawing.Size(90, 37);
            this.outCtrl.Text = "导出操作记录";
            this.outCtrl.Visible = false;
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(6, 40);
            // 
            // editCustomUI
            // 
            this.editCustomUI.Enabled = false;
            this.editCustomUI.Image = Properties.Resources.ico_20;
            this.editCustomUI.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.editCustomUI.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.editCustomUI.Name = "editCustomUI";
            this.editCustomUI.Size = new System.Drawing.Size(49, 37);
            this.editCustomUI.Text = "高级UI";
            this.editCustomUI.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // textOut
            // 
            this.textOut.Enabled = false;
            this.textOut.Image = Properties.Resources.ico_7_2;
            this.textOut.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.textOut.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.textOut.Name = "textOut";
            this.textOut.Size = new System.Drawing.Size(60, 37);
            this.textOut.Text = "剧本导出";
            this.textOut.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.textOut.Visible = false;
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(23, 37);
            this.toolStripButton1.Text = "测试";
            this.toolStripButton1.Visible = false;
            // 
            // editFloatButton
            // 
            this.editFloatButton.Enabled = false;
            this.editFloatButton.Image = Properties.Resources.ico_21;
            this.editFloatButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.editFloatButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.editFloatButton.Name = "editFloatButton";
            this.editFloatButton.Size = new System.Drawing.Size(60, 37);
            this.editFloatButton.Text = "悬浮组件";
            this.editFloatButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // cgOfficialService
            // 
            this.cgOfficialService.ActiveLinkColor = System.Drawing.SystemColors.Control;
            this.cgOfficialService.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.cgOfficialService.AutoToolTip = true;
            this.cgOfficialService.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cgOfficialService.ForeColor = System.Drawing.SystemColors.Control;
            this.cgOfficialService.Image = Properties.Resources.org_ServiceButton;
            this.cgOfficialService.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cgOfficialService.Name = "cgOfficialService";
            this.cgOfficialService.Size = new System.Drawing.Size(140, 37);
            this.cgOfficialService.ToolTipText = "晨星官方客服";
            // 
            // authorZone
            // 
            this.authorZone.ActiveLinkColor = System.Drawing.SystemColors.Control;
            this.authorZone.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.authorZone.AutoToolTip = true;
            this.authorZone.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.authorZone.ForeColor = System.Drawing.SystemColors.Control;
            this.authorZone.Image = ((System.Drawing.Image)(resources.GetObject("authorZone.Image")));
            this.authorZone.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.authorZone.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.authorZone.Margin = new System.Windows.Forms.Padding(0, 1, 8, 2);
            this.authorZone.Name = "authorZone";
            this.authorZone.Size = new System.Drawing.Size(120, 37);
            this.authorZone.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.authorZone.ToolTipText = "作者专区";
            // 
            // MainToolsBar
            // 
            this.CanOverflow = false;
            this.GripMargin = new System.Windows.Forms.Padding(0);
            this.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newProject,
            this.openProject,
            this.saveProject,
            this.toolStripSeparator1,
            this.search,
            this.replace,
            this.toolStripSeparator2,
            this.size,
            this.toolStripSeparator3,
            this.data,
            this.textIn,
            this.textOut,
            this.toolStripSeparator4,
            this.supermarket,
            this.toolStripSeparator8,
            this.testGame,
            this.testMinGame,
            this.packGame,
            this.toolStripSeparator5,
            this.signIn,
            this.cloudDisk,
            this.toolStripSeparator6,
            this.editCustomUI,
            this.editFloatButton,
            this.outCtrl,
            this.toolStripButton1,
            this.cgOfficialService,
            this.authorZone});
            this.Padding = new System.Windows.Forms.Padding(0);
            this.Size = new System.Drawing.Size(100, 40);
            this.Stretch = true;
            this.ResumeLayout(false);
        }
    }
}
