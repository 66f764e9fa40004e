/*
 * The editor's main form wires its child panels together and hands nearly all behaviour to the
 * MelvoBex_F object in function. The constructor publishes the window in TempVar.MainForm, builds
 * the controls, then creates function with the start path. Load, resize, move, key, closing and
 * window-message events each forward to function, and a timer calls CloudWeb.UpdateSysFile.
 * Handlers that can run before function exists check it for null.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MelvoBex.Control;
using MelvoBex.Root;

namespace MelvoBex
{
    /// <summary>
    /// The editor's main window: story tree and resource list on the left, scene preview above the
    /// event blades in the middle, user panel and event list on the right. MelvoBex_F drives it.
    /// </summary>
    public class MainWindow : Form
    {
        public MelvoBex_F function;
        /// <summary>
        /// Set by the constructor when the program should end without showing the window.
        /// </summary>
        public bool m_exit = false;

        public MainMenuBar mainMenuBar1;
        public MainToolsBar mainToolsBar1;
        public ToolStripContainer toolStripContainer1;
        public Panel MainPanel;
        public SplitContainer splitContainer1;
        public SplitContainer splitContainer2;
        public SplitContainer splitContainer3;
        public SplitContainer splitContainer4;
        public StoryTreeView storyTree;
        public ResourcesPlane resourcesPlane;
        public Panel panel2;
        public GameScene gameScene1;
        public EventPanel eventPanel;
        public UserPanel userPanel;
        public EventSetPanel eventSetPanel;
        public Timer timer1;
        private IContainer components = null;

        public MainWindow(string path)
        {
            // Assigned before InitializeComponent and MelvoBex_F, so TempVar.MainForm already
            // points at this window while those run.
            TempVar.MainForm = this;
            InitializeComponent();
            // Created last, once every control exists; Resize or Move raised during
            // InitializeComponent find function still null and are skipped.
            function = new MelvoBex_F(this, path);
        }

        /// <summary>
        /// Called by SaveProBar when a load fails and by ProjectClass when a project opens or closes.
        /// </summary>
        public void setProjectActive(bool b)
        {
            function.activeForm(b);
        }

        protected override void WndProc(ref Message m)
        {
            // function is null while the base constructor creates the handle.
            if (function != null && !function.FMessage(ref m)) return;
            base.WndProc(ref m);
        }

        private void MainWindow_Load(object sender, EventArgs e)
        {
            function.init();
            // Without an open project the window is switched to its inactive state right after
            // init.
            if (TempVar.Pdata == null) function.activeForm(false);
            function.ShowVersion();
            function.addToolGuide();
            if (TempVar.UserTR.OpenGirl) function.OrangeGirlInit();
            function.getAd();
            function.getLoginPic();
        }

        private void MainWindow_Resize(object sender, EventArgs e)
        {
            if (function != null) function.sizeChange();
        }

        private void MainWindow_Move(object sender, EventArgs e)
        {
            if (function != null) function.locationChange();
        }

        private void MainWindow_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is set, so keys reach this handler before the focused control.
            function.openHelpText(e);
        }

        private void MainWindow_KeyUp(object sender, KeyEventArgs e)
        {
            // openHelpText blocks F1 while a modifier is down; releasing it allows F1 again.
            function.other = false;
        }

        private void MainWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            // WM_CLOSE already asked about unsaved changes (MelvoBex_F.FMessage).
            function.CloseMainForm();
        }

        /// <summary>
        /// After sign-in: the project's data files are queued for the cloud backup.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            // The interval of 300000 ms runs this every five minutes while the timer is enabled.
            CloudWeb.UpdateSysFile();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Besides layout, this connects the advanced event list's OnPreview to the scene preview,
        /// so previews raised from that list are drawn in gameScene1.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.toolStripContainer1 = new ToolStripContainer();
            this.mainMenuBar1 = new MainMenuBar();
            this.mainToolsBar1 = new MainToolsBar();
            this.MainPanel = new Panel();
            this.splitContainer1 = new SplitContainer();
            this.splitContainer2 = new SplitContainer();
            this.splitContainer3 = new SplitContainer();
            this.splitContainer4 = new SplitContainer();
            this.storyTree = new StoryTreeView();
            this.resourcesPlane = new ResourcesPlane();
            this.panel2 = new Panel();
            this.gameScene1 = new GameScene();
            this.eventPanel = new EventPanel();
            this.userPanel = new UserPanel();
            this.eventSetPanel = new EventSetPanel();
            this.timer1 = new Timer(this.components);
            this.SuspendLayout();
            // 
            // toolStripContainer1
            // 
            this.toolStripContainer1.Dock = DockStyle.Fill;
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.Size = new Size(1264, 760);
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.mainToolsBar1);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.MainPanel);
            this.mainMenuBar1.Dock = DockStyle.Top;
            this.mainMenuBar1.Name = "mainMenuBar1";
            this.mainToolsBar1.Dock = DockStyle.None;
            this.mainToolsBar1.Name = "mainToolsBar1";
            // 
            // MainPanel: left | (middle | right)
            // 
            this.MainPanel.Dock = DockStyle.Fill;
            this.MainPanel.Name = "MainPanel";
            this.MainPanel.Size = new Size(1264, 700);
            this.MainPanel.Controls.Add(this.splitContainer1);
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Size = new Size(1264, 700);
            this.splitContainer1.SplitterDistance = 230;
            this.splitContainer1.Panel1.Controls.Add(this.splitContainer3);
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            // 
            // splitContainer3: story tree above the resource list
            // 
            this.splitContainer3.Dock = DockStyle.Fill;
            this.splitContainer3.Orientation = Orientation.Horizontal;
            this.splitContainer3.Name = "splitContainer3";
            this.splitContainer3.Size = new Size(230, 700);
            this.splitContainer3.SplitterDistance = 300;
            this.splitContainer3.Panel1.Controls.Add(this.storyTree);
            this.splitContainer3.Panel2.Controls.Add(this.resourcesPlane);
            this.storyTree.Dock = DockStyle.Fill;
            this.storyTree.Name = "storyTree";
            this.resourcesPlane.Dock = DockStyle.Fill;
            this.resourcesPlane.Name = "resourcesPlane";
            // 
            // splitContainer2: middle column | 346 pixels for the user panel and the event list (MelvoBex_F.init)
            // 
            this.splitContainer2.Dock = DockStyle.Fill;
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Size = new Size(1030, 700);
            this.splitContainer2.SplitterDistance = 684;
            this.splitContainer2.Panel1.Controls.Add(this.splitContainer4);
            this.splitContainer2.Panel2.Controls.Add(this.eventPanel);
            this.splitContainer2.Panel2.Controls.Add(this.userPanel);
            this.userPanel.Dock = DockStyle.Top;
            this.userPanel.Name = "userPanel";
            this.eventPanel.Dock = DockStyle.Fill;
            this.eventPanel.Name = "eventPanel";
            // 
            // splitContainer4: scene preview above the strip of event blades (118 pixels)
            // 
            this.splitContainer4.Dock = DockStyle.Fill;
            this.splitContainer4.FixedPanel = FixedPanel.Panel2;
            this.splitContainer4.Orientation = Orientation.Horizontal;
            this.splitContainer4.Name = "splitContainer4";
            this.splitContainer4.Size = new Size(684, 700);
            this.splitContainer4.SplitterDistance = 578;
            this.splitContainer4.Panel1.Controls.Add(this.panel2);
            this.splitContainer4.Panel2.Controls.Add(this.eventSetPanel);
            this.panel2.Dock = DockStyle.Fill;
            this.panel2.Name = "panel2";
            this.panel2.Controls.Add(this.gameScene1);
            this.gameScene1.Dock = DockStyle.Fill;
            this.gameScene1.Name = "gameScene1";
            this.eventPanel.eventListHard.OnPreview += new EventHandler(this.gameScene1.OnPreview);
            this.eventSetPanel.Dock = DockStyle.Fill;
            this.eventSetPanel.Name = "eventSetPanel";
            // 
            // timer1
            // 
            this.timer1.Interval = 300000;
            this.timer1.Tick += new EventHandler(this.timer1_Tick);
            // 
            // MainWindow
            // 
            this.ClientSize = new Size(1264, 760);
            this.Controls.Add(this.toolStripContainer1);
            this.Controls.Add(this.mainMenuBar1);
            this.KeyPreview = true;
            this.MainMenuStrip = this.mainMenuBar1;
            this.Name = "MainWindow";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Load += new EventHandler(this.MainWindow_Load);
            this.Resize += new EventHandler(this.MainWindow_Resize);
            this.Move += new EventHandler(this.MainWindow_Move);
            this.KeyDown += new KeyEventHandler(this.MainWindow_KeyDown);
            this.KeyUp += new KeyEventHandler(this.MainWindow_KeyUp);
            this.FormClosing += new FormClosingEventHandler(this.MainWindow_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
