/*
 * Shows the project's game-settings dialog: a tab control of eleven visible pages around a static
 * working copy of the project's SystemData, which OK and Apply write back. The constructor makes
 * the copy, keeps the title in the static projectName and the Apply button in buttonApp.
 * SystemWin_Load removes the mall tab, selects the starting tab and refreshes it through
 * updateTab. FinishSet checks the title through setNewName and, if the favour or attributes tab is
 * selected, that page's fields. It then stores the copy, marks the project unsaved, refreshes the
 * event list and settles the entry code through SetSignEcode. CG and BGM share one tab and are
 * switched by two side labels in TabClick, which paintCGAndBGMBorder outlines.
 */
using MelvoBex.AnimationMaker;
using MelvoBex.Control.SystemData;
using MelvoBex.Root;
using DataStructure;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using RENVALOR.AsyncTask;

namespace MelvoBex.Dialog._2
{
    /// <summary>
    /// A fixed-size window centred on screen, with no maximize or minimize box. KeyPreview is set,
    /// so the form sees F1 before the focused page does.
    /// </summary>
    public class SystemWin : Form
    {
        /// <summary>
        /// These are static so the tab controls can reach the working copy. Each new window
        /// replaces them with a fresh copy.
        /// </summary>
        public static DataStructure.SystemData systemData;
        /// <summary>
        /// Holds the title being edited. setNewName compares it with the story tree's stored name
        /// and writes it there once it passes all checks. It is public and static, so it can be set
        /// from outside this form.
        /// </summary>
        public static string projectName;
        public static System.Windows.Forms.Button buttonApp;           //应用按钮
        private TabPage title;
        private TabPage msgW;
        private TabPage CG;
        private TabPage save;
        private TabPage main;

        private System.Windows.Forms.Button button2;
        private TabPage backPlay;
        private TabPage system;
        private Control.SystemData.Message message1;
        private TabPage button;
        private Control.SystemData.Main main1;
        private Control.SystemData.Title title1;
        private PlayBack playBakc1;
        private SystemMenuWin systemMenu1;
        private TabPage gameMenu;
        private Control.SystemData.GameMenu gameMenu1;
        private File file1;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnApp;
        public TabControl tabControl1;
        public Control.SystemData.Button button1;
        private Panel panel1;
        private Panel panelCGBGM;
        private Label labelCG;
        private CG cg1;
        private Label labelBGM;
        private BGM bgm1;
        private TabPage favourTabPage;
        private FavourPage favourPage1;
        private TabPage att;
        private AttributesPage attributesPage1;
        private TabPage mall;
        private GameMallPage gameMallPage;
        /// <summary>
        /// The two side labels of the 鉴赏 tab, CG first and BGM second, filled by the constructor.
        /// TabClick walks this list to clear the previous selection.
        /// </summary>
        private List<Label> tabs = new List<Label>();   //Tab列表
        /// <summary>
        /// Index of the tab to open on, taken from the constructor and applied in SystemWin_Load.
        /// </summary>
        private int InitSelect = 0;
        /// <summary>
        /// True while the CG sub-page is shown. paintCGAndBGMBorder reads it to choose which
        /// outline to draw and which label to shift and bold.
        /// </summary>
        private bool cg = true;
        /// <summary>
        /// Starts as the CG label's text, matching cg = true and labelCG.Tag = true, so a first
        /// click on CG鉴赏 does nothing.
        /// </summary>
        private string type = "CG鉴赏";
        private bool isLoad = false;
        private System.ComponentModel.IContainer components = null;

        public static bool CanOpen = true;

        public static bool btnOkIsRight = false;

        /// <summary>
        /// initSelect is the tab index to open on, expected to be 0 to 10. It is only stored here
        /// and takes effect in SystemWin_Load.
        /// </summary>
        public SystemWin(int initSelect = 0)
        {
            // A project with no system settings first gets a fresh default object, so the deep
            // copy below has an object to copy.
            if (TempVar.Pdata.System == null) TempVar.Pdata.System = new DataStructure.SystemData();
            // The tab pages edit this deep copy, not the project. TempVar.Pdata.System is replaced
            // only when OK or Apply succeeds, so Cancel throws the edits away.
            systemData = (DataStructure.SystemData)ProjectClass.DeepCopy(TempVar.Pdata.System);
            // A null title becomes "" so that setNewName can compare it and count its bytes;
            // GetByteCount throws on null.
            if (TempVar.Pdata.Story_tree.ProjectName == null) TempVar.Pdata.Story_tree.ProjectName = "";
            projectName = TempVar.Pdata.Story_tree.ProjectName;

            // Each new window starts with the flag raised, whatever state an earlier window left
            // it in.
            CanOpen = true;

            // InitializeComponent creates every control, so each reference to main1, panelCGBGM or
            // the pages must come after this call.
            InitializeComponent();
            // The 鉴赏 pages (CG, BGM) and the attribute page keep the designer's 748 x 442 while
            // their tab pages grow with the form's font scaling (under Mono about 1.17), which cut
            // their right side off; they follow their tab page instead.
            panelCGBGM.Dock = DockStyle.Fill;
            attributesPage1.Dock = DockStyle.Fill;
            // The handler is hooked before the direct call, which sizes the CG and BGM pages once
            // for the panel's current size.
            panelCGBGM.Resize += new EventHandler(panelCGBGM_Resize);
            panelCGBGM_Resize(panelCGBGM, EventArgs.Empty);

            // Null and empty both count as "no entry code": the checkbox, text box and check
            // button start disabled.
            if (TempVar.Pdata.sign_encode != null && TempVar.Pdata.sign_encode != "")
            {
                this.main1.signEncodeCheckbox.Checked = true;
                this.main1.signEncodeText.Enabled = true;
                this.main1.checkButton.Enabled = true;
                this.main1.signEncodeText.Text = TempVar.Pdata.sign_encode;
            }
            else
            {
                this.main1.signEncodeCheckbox.Checked = false;
                this.main1.signEncodeText.Enabled = false;
                this.main1.checkButton.Enabled = false;
                this.main1.signEncodeText.Text = "";
            }


            // The button is kept in a static so the static setApp can enable it. It starts
            // disabled and stays that way until something calls setApp().
            buttonApp = btnApp;
            // Only stored here; the tab control is switched in SystemWin_Load.
            this.InitSelect = initSelect;
            // The bool Tags mark the selected side label. CG starts selected, in step with cg and
            // type.
            labelCG.Tag = true;
            labelBGM.Tag = false;
            tabs.Add(labelCG);
            tabs.Add(labelBGM);
        }

        /// <summary>
        /// Runs once, when the form is first shown, after the constructor has filled the pages.
        /// </summary>
        private void SystemWin_Load(object sender, EventArgs e)
        {
            // Setting Parent to null takes the mall page out of the tab control. That leaves
            // indices 0–10 matching the switches in updateTab and FinishSet. It must happen before
            // the initial index is set.
            this.mall.Parent = null;

            // isLoad stops the change handler from logging a tab click. updateTab is called
            // explicitly afterwards because the event does not fire when InitSelect is 0.
            isLoad = true;
            this.tabControl1.SelectedIndex = InitSelect;
            isLoad = false;

            updateTab(InitSelect);

            // Adds to a user achievement value each time the window loads.
            UserClass.AddAchievementValue(UserClass.a成就变量.sj数据库设置);
        }

        private void button2_Click(object sender, EventArgs e)
        {
            // This button is the form's CancelButton, so Esc runs this handler too. FinishSet is
            // not called, so TempVar.Pdata.System stays as it was.
            Close();
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "数据库设置", "数据库设置-取消");
        }

        private void button3_Click(object sender, EventArgs e)
        {
            // OK stores the settings and closes the window when every check passes.
            FinishSet(false);
        }

        private void button4_Click(object sender, EventArgs e)
        {
            // Apply stores the settings and keeps the window open.
            FinishSet(true);
        }

        /// <summary>
        /// Nothing is stored unless the title passes. Only the tab that is currently selected is
        /// checked: 8 is the favour page and 9 is the attributes page. Each page builds its event
        /// commands only after all of its checks pass.
        /// </summary>
        private void FinishSet(bool isApply = false)
        {
            // A rejected title returns before any page check, so the title must be fixed first
            // even on the favour or attributes tab.
            if (!setNewName())
            {
                return;
            }

            // 检查好感界面设置
            if (tabControl1.SelectedIndex == 8 && favourPage1.Enabled)
            {
                // 头像框按钮
                if (!favourPage1.CheckFaceButton())
                {
                    // The checks run in a fixed order and stop at the first failure, so the user
                    // sees one message at a time.
                    MessageBox.Show("请选择头像框按钮！", "提示");
                    return;
                }

                // 关闭按钮
                if (!favourPage1.CheckCloseButton())
                {
                    MessageBox.Show("请选择关闭按钮！", "提示");
                    return;
                }

                // 好感度数值条
                if (!favourPage1.CheckFavourValue())
                {
                    MessageBox.Show("请选择好感度数值条的背景图片与拖动图片！", "提示");
                    return;
                }

                favourPage1.BuildEventCommands();
            }

            // 检查属性界面设置
            if (tabControl1.SelectedIndex == 9 && attributesPage1.Enabled)
            {
                // 立绘
                if (!attributesPage1.CheckBgImage())
                {
                    // The frame image is checked first, then the portrait, then the close button.
                    MessageBox.Show("请选择立绘框哦！", "提示");
                    return;
                }
                if (!attributesPage1.CheckHalfImage())
                {
                    MessageBox.Show("请选择立绘哦！", "提示");
                    return;
                }

                // 关闭按钮
                if (!attributesPage1.CheckCloseButton())
                {
                    MessageBox.Show("请选择关闭按钮哦！", "提示");
                    return;
                }

                attributesPage1.BuildEventCommands();
            }


            //保存数据
            TempVar.isNeedMakeBitmapFont = true;
            // A deep copy of the working copy becomes the project's settings. Later edits in this
            // window stay in the working copy until OK or Apply is pressed again.
            TempVar.Pdata.System = (DataStructure.SystemData)ProjectClass.DeepCopy(systemData);
            // CanOpen is false only while setUnSaveText runs. The constructor also resets it to
            // true.
            CanOpen = false;
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "数据库设置", "数据库设置-" + (isApply ? "应用" : "确定"));
            ProjectClass.setUnSaveText();
            CanOpen = true;
            // Only the event list for the project's current editing mode is redrawn, after the new
            // settings are stored.
            if (TempVar.Pdata.HardMode)
            {
                TempVar.MainForm.eventPanel.eventListHard.Refresh();
            }
            else
            {
                TempVar.MainForm.eventPanel.eventListEasy2.Refresh();
            }

            // This runs after the settings are stored, so its warnings cannot undo the save. That
            // is why they say the settings were updated.
            SetSignEcode();

            // Apply keeps the window open and disables Apply again until a page calls setApp.
            if (isApply)
            {
                setApp(false);
            }
            else
            {
                Close();
            }

        }

        /// <summary>
        /// The entry code is stored only when the check label reports it valid and the box is
        /// ticked. Unticking clears it. An invalid or empty code leaves the stored value unchanged.
        /// When noCheck is set, only the prompt is shown and nothing changes.
        /// </summary>
        private void SetSignEcode()
        {
            // noCheck is tested first, so every later branch runs only when it is false.
            if (main1.noCheck)
            {
                MessageBox.Show("没有检查哦→_→", "提示");
            }
            else if (main1.label17.Text == "报名码有效呢！" && main1.signEncodeCheckbox.Checked && !main1.noCheck)
            {
                // Only the exact valid-message text in label17 counts. The comparison is against
                // the literal wording, so changing that label's text on the main page changes the
                // result here.
                TempVar.Pdata.Sign_encode = main1.signEncodeText.Text;
            }
            else if (main1.signEncodeCheckbox.Checked && (main1.label17.Text == "报名码无效哦！" || (main1.label17.Text == "没有填写报名码呀！" && !main1.noCheck)))
            {
                // Example: with the box ticked and label17 reading 报名码无效哦！, this warning is shown
                // and Sign_encode keeps its previous value.
                MessageBox.Show("已更新作品设置，但是活动报名码不是有效的呢→_→", "提示");
            }
            else if (main1.signEncodeCheckbox.Checked && main1.signEncodeText.Text == "" && !main1.noCheck)
            {
                // Reached when the box is ticked, the text is empty and label17 holds none of the
                // three messages tested above.
                MessageBox.Show("已更新作品设置，但是活动报名码是空的呢→_→", "提示");
            }
            else if (!main1.signEncodeCheckbox.Checked && !main1.noCheck)
            {
                // A ticked box with non-empty text and any other label17 text matches no branch
                // and changes nothing.
                TempVar.Pdata.Sign_encode = "";
            }
        }

        /// <summary>
        /// Returns true when projectName is unchanged, or when it passes the empty, character and
        /// length checks. On failure it focuses and selects the title box on the main page, returns
        /// false and leaves the stored title as it was. On success it renames the project and the
        /// story tree root, and notifies the server if a user is logged in.
        /// </summary>
        private bool setNewName()
        {
            String srcName = TempVar.Pdata.Story_tree.ProjectName;

            // An unchanged title skips validation, the tree update and the server request.
            if (projectName == srcName)
            {
                return true;
            }

            // Encoding.Default is the system ANSI code page. The count is 0 only for an empty
            // string.
            int eByte = Encoding.Default.GetByteCount(projectName);
            if (eByte == 0)
            {
                MessageBox.Show("作品标题不能为空！请重新设置。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.main1.txtTitle.Focus();
                this.main1.txtTitle.SelectAll();

                return false;
            }
            else if (!ProjectClass.checkName(projectName))
            {
                MessageBox.Show("请输入有效的作品标题！\n\n不能包含字符: @ $ \\ / : * ? \" < > |", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.main1.txtTitle.Focus();
                this.main1.txtTitle.SelectAll();

                return false;
            }
            else if (!ProjectClass.CheckProjectNameLength(projectName))
            {
                MessageBox.Show("请确认作品标题长度。\n\n汉字不超过15个，英文不超过30个。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.main1.txtTitle.Focus();
                this.main1.txtTitle.SelectAll();
                return false;
            }

            // The root node of the story tree is renamed in the same statement, so the tree must
            // have at least one node.
            TempVar.Pdata.Story_tree.ProjectName = TempVar.MainForm.storyTree.treeView1.Nodes[0].Text = projectName;

            // The service is told only when a user is logged in. The result is not examined here,
            // so the local rename stands even if the request fails.
            if (TempVar.uInfo != null)
            {
                AsyncFetchurlTask async = new AsyncFetchurlTask();

                // The title is URL-encoded so that spaces, & and non-ASCII characters survive in
                // the query string.
                string url = WebClass.getBaseUrl() + "o_proj_modify.php?sessionid=" + TempVar.uInfo.SessionId
                    + "&guid=" + TempVar.Pdata.ProjectHard.ID + "&op=0&value=" + WebClass.URLEncode(projectName);

                async.load(url, false, false, "");
            }

            // Logged only for a real rename; an unchanged title returns before this line.
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "更改工程名", srcName + " => " + projectName + " 成功");

            return true;
        }

        //设置是否可应用
        public static void setApp(bool f = true)
        {

            // setApp is static and can be called when no window has been built yet.
            if (buttonApp == null) return;
            buttonApp.Enabled = f;
        }

        /// <summary>
        /// Each tab switch by the user is logged with the tab's text, and the newly selected page
        /// is then refreshed from its data.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (isLoad)
                return;
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "数据库设置", "数据库设置-选项卡:" + tabControl1.SelectedTab.Text);
            updateTab(tabControl1.SelectedIndex);
        }

        /// <summary>
        /// The case numbers follow the order of tabControl1.Controls.Add in InitializeComponent.
        /// Reordering tabs means updating this switch, FinishSet and the F1 switch.
        /// </summary>
        private void updateTab(int selectedIndex)
        {
            // Indices outside 0 to 10 match no case and refresh nothing.
            switch (selectedIndex)
            {
                case 0:
                    title1.update();
                    break;
                case 1:
                    gameMenu1.update();
                    break;
                case 2:
                    message1.update();
                    break;
                case 3:
                    button1.update();
                    break;
                case 4:
                    playBakc1.update();
                    break;
                case 5:
                    // CG and BGM share tab 5, so both are refreshed whichever one is visible.
                    cg1.update();
                    bgm1.update();
                    break;
                case 6:
                    file1.update();
                    break;
                case 7:
                    systemMenu1.update();
                    break;
                case 8:
                    // The favour and attributes pages are refreshed through Loading rather than
                    // update.
                    favourPage1.Loading();
                    break;
                case 9:
                    attributesPage1.Loading();
                    break;
                case 10:
                    main1.update();
                    break;
            }
        }

        /// <summary>
        /// Tabs with no case here pass an empty name to showHelpText.
        /// </summary>
        private void SystemWin_KeyDown(object sender, KeyEventArgs e)
        {
            // Only F1 is handled. e.Handled is never set, so other keys still reach the focused
            // control.
            if (e.KeyCode == Keys.F1)
            {
                string name = "";
                switch (this.tabControl1.SelectedIndex)
                {
                    case 0:
                        name = @"GameSet\Title.html";
                        break;
                    case 1:
                        name = @"GameSet\GameMenu.html";
                        break;
                    case 2:
                        name = @"GameSet\Talk.html";
                        break;
                    case 3:
                        name = @"GameSet\Button.html";
                        break;
                    case 4:
                        name = @"GameSet\Replay.html";
                        break;
                    case 5:
                        name = @"GameSet\CG.html";
                        name = @"GameSet\BGM.html";
                        break;
                    case 6:
                        name = @"GameSet\Read.html";
                        break;
                    case 7:
                        name = @"GameSet\SystemSet.html";
                        break;
                    case 9:
                        name = @"GameSet\Set.html";
                        break;
                }
                Control_F.Menu_F.showHelpText(name);
            }
        }

        private void TabClick(object sender, EventArgs e)
        {
            // Only labelCG and labelBGM are wired to this handler, so the cast to Label holds.
            Label label = (Label)sender;
            label.Text = ((Label)sender).Text;
            // type holds the text of the sub-tab that is showing, so a click on it does nothing.
            if (label.Text == type)
            {
                return;
            }
            type = ((Label)sender).Text;
            // Returns whichever label was marked selected to a regular font and a hand cursor.
            foreach (Label tab in tabs)
            {
                // Every label in tabs must carry a bool Tag, because the cast throws otherwise.
                // The constructor sets CG to true and BGM to false.
                if ((bool)tab.Tag)
                {
                    tab.Tag = false;
                    tab.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular);
                    tab.Cursor = System.Windows.Forms.Cursors.Hand;
                    tab.Refresh();
                }
            }
            cg1.Refresh();
            bgm1.Refresh();
            // The clicked label becomes the selected one: bold, and with an arrow cursor, since
            // clicking it again does nothing.
            label.Tag = true;
            label.Font = new Font("宋体", 9, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            label.Cursor = System.Windows.Forms.Cursors.Arrow;
            // Any text other than CG鉴赏 falls to the default branch, which shows BGM.
            switch (label.Text)
            {
                case "CG鉴赏":
                    bgm1.Visible = false;
                    cg1.Visible = true;
                    cg = true;
                    break;
                default:
                    bgm1.Visible = true;
                    cg1.Visible = false;
                    cg = false;
                    break;
            }
            // Repainting the panel runs paintCGAndBGMBorder, which redraws the outline and moves
            // the labels for the new value of cg.
            panelCGBGM.Refresh();
        }

        /// <summary>
        /// This draws an outline that encloses the content area and the selected side label,
        /// leaving the other label outside. With CG selected, the line runs
        /// (4,4)→(743,4)→(743,438)→(56,438)→(56,221)→(4,221)→(4,4). That closes around the CG label
        /// (y 4–221) and leaves BGM (y 221–438) open. The selected label is shifted 5 px right and
        /// drawn in bold.
        /// </summary>
        private void paintCGAndBGMBorder(object sender, PaintEventArgs e)
        {
            Point point = new Point(0, 0);
            // 750×450 covers the 748×442 panel. The bitmap and its Graphics are created and
            // disposed on every paint.
            Bitmap img = new Bitmap(750, 450);
            // The outline is drawn into this off-screen bitmap and copied to the panel with one
            // DrawImage call at the end.
            Graphics gg = Graphics.FromImage(img);
            if (cg)
            {
                Graphics g = this.CreateGraphics();
                Pen p = new Pen(Color.DarkGray, 1);
                Point p1 = new Point(4, 4);
                Point p2 = new Point(743, 4);
                Point p3 = new Point(743, 438);
                Point p4 = new Point(56, 438);
                Point p5 = new Point(56, 221);
                Point p6 = new Point(4, 221);
                Point p7 = new Point(4, 4);

                Point[] points1 = { p1, p2, p3, p4, p5, p6, p7 };
                gg.DrawLines(p, points1);

                // The labels are moved and their fonts reset inside the paint handler, so this
                // happens again on every repaint.
                labelCG.Location = new Point(5, 0);
                labelBGM.Location = new Point(0, 221);
                labelCG.Font = new Font("宋体", 9, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
                labelBGM.Font = new Font("宋体", 9, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));

            }
            else
            {
                Graphics g = this.CreateGraphics();
                Pen p = new Pen(Color.DarkGray, 1);
                // With BGM selected the mirror outline runs
                // (4,221)→(56,221)→(56,4)→(743,4)→(743,438)→(4,438)→(4,221). It closes around the
                // BGM label (y 221–438) and leaves the CG label open; BGM is shifted 5 px right.
                Point p1 = new Point(4, 221);
                Point p2 = new Point(56, 221);
                Point p3 = new Point(56, 4);
                Point p4 = new Point(743, 4);
                Point p5 = new Point(743, 438);
                Point p6 = new Point(4, 438);
                Point p7 = new Point(4, 221);
                labelCG.Location = new Point(0, 0);
                labelBGM.Location = new Point(5, 221);
                Point[] points1 = { p1, p2, p3, p4, p5, p6, p7 };
                gg.DrawLines(p, points1);
                labelCG.Font = new Font("宋体", 9, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
                labelBGM.Font = new Font("宋体", 9, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            }
            // The line coordinates are fixed pixels and do not follow the panel's current size
            // after docking or scaling.
            e.Graphics.DrawImage(img, 0, 0, img.Width, img.Height);
            gg.Dispose();
            img.Dispose();
        }

        private void panelTempShow_Click(object sender, EventArgs e)
        {
            TempShowDialog form = new TempShowDialog();
            form.ShowDialog();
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
        /// Each page keeps its own Left and Top and stretches to the panel's right and bottom
        /// edges, with Math.Max keeping each side at least 1 px. Example: a 875×517 client area
        /// with cg1 at Left 56 and Top 0 gives cg1 a size of 819×517.
        /// </summary>
        private void panelCGBGM_Resize(object sender, EventArgs e)
        {
            foreach (System.Windows.Forms.Control c in new System.Windows.Forms.Control[] { cg1, bgm1 })
                c.Size = new Size(Math.Max(1, panelCGBGM.ClientSize.Width - c.Left), Math.Max(1, panelCGBGM.ClientSize.Height - c.Top));
        }

        /// <summary>
        /// mall is added to tabControl1 last, at index 11, so removing it in SystemWin_Load leaves
        /// indices 0 to 10 as they are. The form scales by font from a 6×12 base, and btnApp is
        /// created disabled.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.title = new System.Windows.Forms.TabPage();
            this.gameMenu = new System.Windows.Forms.TabPage();
            this.msgW = new System.Windows.Forms.TabPage();
            this.button = new System.Windows.Forms.TabPage();
            this.backPlay = new System.Windows.Forms.TabPage();
            this.CG = new System.Windows.Forms.TabPage();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panelCGBGM = new System.Windows.Forms.Panel();
            this.labelCG = new System.Windows.Forms.Label();
            this.labelBGM = new System.Windows.Forms.Label();
            this.save = new System.Windows.Forms.TabPage();
            this.system = new System.Windows.Forms.TabPage();
            this.favourTabPage = new System.Windows.Forms.TabPage();
            this.att = new System.Windows.Forms.TabPage();
            this.main = new System.Windows.Forms.TabPage();
            this.button2 = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnApp = new System.Windows.Forms.Button();
            this.mall = new System.Windows.Forms.TabPage();
            this.title1 = new Control.SystemData.Title();
            this.gameMenu1 = new Control.SystemData.GameMenu();
            this.message1 = new Control.SystemData.Message();
            this.button1 = new Control.SystemData.Button();
            this.playBakc1 = new Control.SystemData.PlayBack();
            this.cg1 = new Control.SystemData.CG();
            this.bgm1 = new Control.SystemData.BGM();
            this.file1 = new Control.SystemData.File();
            this.systemMenu1 = new Control.SystemData.SystemMenuWin();
            this.favourPage1 = new Control.SystemData.FavourPage();
            this.attributesPage1 = new Control.SystemData.AttributesPage();
            this.main1 = new Control.SystemData.Main();
            this.gameMallPage = new Control.SystemData.GameMallPage();
            this.tabControl1.SuspendLayout();
            this.title.SuspendLayout();
            this.gameMenu.SuspendLayout();
            this.msgW.SuspendLayout();
            this.button.SuspendLayout();
            this.backPlay.SuspendLayout();
            this.CG.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panelCGBGM.SuspendLayout();
            this.save.SuspendLayout();
            this.system.SuspendLayout();
            this.favourTabPage.SuspendLayout();
            this.att.SuspendLayout();
            this.main.SuspendLayout();
            this.mall.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.title);
            this.tabControl1.Controls.Add(this.gameMenu);
            this.tabControl1.Controls.Add(this.msgW);
            this.tabControl1.Controls.Add(this.button);
            this.tabControl1.Controls.Add(this.backPlay);
            this.tabControl1.Controls.Add(this.CG);
            this.tabControl1.Controls.Add(this.save);
            this.tabControl1.Controls.Add(this.system);
            this.tabControl1.Controls.Add(this.favourTabPage);
            this.tabControl1.Controls.Add(this.att);
            this.tabControl1.Controls.Add(this.main);
            this.tabControl1.Controls.Add(this.mall);
            this.tabControl1.Location = new System.Drawing.Point(6, 5);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(756, 468);
            this.tabControl1.TabIndex = 0;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // title
            // 
            this.title.Controls.Add(this.title1);
            this.title.Location = new System.Drawing.Point(4, 22);
            this.title.Name = "title";
            this.title.Padding = new System.Windows.Forms.Padding(3);
            this.title.Size = new System.Drawing.Size(748, 442);
            this.title.TabIndex = 0;
            this.title.Text = "标题画面";
            this.title.UseVisualStyleBackColor = true;
            // 
            // gameMenu
            // 
            this.gameMenu.Controls.Add(this.gameMenu1);
            this.gameMenu.Location = new System.Drawing.Point(4, 22);
            this.gameMenu.Name = "gameMenu";
            this.gameMenu.Size = new System.Drawing.Size(748, 442);
            this.gameMenu.TabIndex = 9;
            this.gameMenu.Text = "工程菜单";
            this.gameMenu.UseVisualStyleBackColor = true;
            // 
            // msgW
            // 
            this.msgW.Controls.Add(this.message1);
            this.msgW.Location = new System.Drawing.Point(4, 22);
            this.msgW.Name = "msgW";
            this.msgW.Size = new System.Drawing.Size(748, 442);
            this.msgW.TabIndex = 6;
            this.msgW.Text = "对话框";
            this.msgW.UseVisualStyleBackColor = true;
            // 
            // button
            // 
            this.button.BackColor = System.Drawing.Color.Transparent;
            this.button.Controls.Add(this.button1);
            this.button.Location = new System.Drawing.Point(4, 22);
            this.button.Name = "button";
            this.button.Size = new System.Drawing.Size(748, 442);
            this.button.TabIndex = 7;
            this.button.Text = "图片选项";
            // 
            // backPlay
            // 
            this.backPlay.Controls.Add(this.playBakc1);
            this.backPlay.Location = new System.Drawing.Point(4, 22);
            this.backPlay.Name = "backPlay";
            this.backPlay.Padding = new System.Windows.Forms.Padding(3);
            this.backPlay.Size = new System.Drawing.Size(748, 442);
            this.backPlay.TabIndex = 7;
            this.backPlay.Text = "剧情回放";
            this.backPlay.UseVisualStyleBackColor = true;
            // 
            // CG
            // 
            this.CG.Controls.Add(this.panel1);
            this.CG.Location = new System.Drawing.Point(4, 22);
            this.CG.Name = "CG";
            this.CG.Size = new System.Drawing.Size(748, 442);
            this.CG.TabIndex = 4;
            this.CG.Text = "鉴赏界面";
            this.CG.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panelCGBGM);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(748, 442);
            this.panel1.TabIndex = 1;
            // 
            // panelCGBGM
            // 
            this.panelCGBGM.Controls.Add(this.labelCG);
            this.panelCGBGM.Controls.Add(this.cg1);
            this.panelCGBGM.Controls.Add(this.labelBGM);
            this.panelCGBGM.Controls.Add(this.bgm1);
            this.panelCGBGM.Location = new System.Drawing.Point(0, 0);
            this.panelCGBGM.Name = "panelCGBGM";
            this.panelCGBGM.Size = new System.Drawing.Size(748, 442);
            this.panelCGBGM.TabIndex = 4;
            this.panelCGBGM.Paint += new System.Windows.Forms.PaintEventHandler(this.paintCGAndBGMBorder);
            // 
            // labelCG
            // 
            this.labelCG.Location = new System.Drawing.Point(0, 0);
            this.labelCG.Name = "labelCG";
            this.labelCG.Size = new System.Drawing.Size(56, 221);
            this.labelCG.TabIndex = 1;
            this.labelCG.Text = "CG鉴赏";
            this.labelCG.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelCG.Click += new System.EventHandler(this.TabClick);
            // 
            // labelBGM
            // 
            this.labelBGM.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelBGM.Location = new System.Drawing.Point(0, 221);
            this.labelBGM.Name = "labelBGM";
            this.labelBGM.Size = new System.Drawing.Size(56, 221);
            this.labelBGM.TabIndex = 2;
            this.labelBGM.Text = "BGM鉴赏";
            this.labelBGM.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelBGM.Click += new System.EventHandler(this.TabClick);
            // 
            // save
            // 
            this.save.Controls.Add(this.file1);
            this.save.Location = new System.Drawing.Point(4, 22);
            this.save.Name = "save";
            this.save.Size = new System.Drawing.Size(748, 442);
            this.save.TabIndex = 2;
            this.save.Text = "存档/读档";
            this.save.UseVisualStyleBackColor = true;
            // 
            // system
            // 
            this.system.Controls.Add(this.systemMenu1);
            this.system.Location = new System.Drawing.Point(4, 22);
            this.system.Name = "system";
            this.system.Size = new System.Drawing.Size(748, 442);
            this.system.TabIndex = 8;
            this.system.Text = "系统设置";
            this.system.UseVisualStyleBackColor = true;
            // 
            // favourTabPage
            // 
            this.favourTabPage.Controls.Add(this.favourPage1);
            this.favourTabPage.Location = new System.Drawing.Point(4, 22);
            this.favourTabPage.Name = "favourTabPage";
            this.favourTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.favourTabPage.Size = new System.Drawing.Size(748, 442);
            this.favourTabPage.TabIndex = 10;
            this.favourTabPage.Text = "好感界面";
            this.favourTabPage.UseVisualStyleBackColor = true;
            // 
            // att
            // 
            this.att.Controls.Add(this.attributesPage1);
            this.att.Location = new System.Drawing.Point(4, 22);
            this.att.Name = "att";
            this.att.Size = new System.Drawing.Size(748, 442);
            this.att.TabIndex = 11;
            this.att.Text = "属性界面";
            this.att.UseVisualStyleBackColor = true;
            // 
            // main
            // 
            this.main.Controls.Add(this.main1);
            this.main.Location = new System.Drawing.Point(4, 22);
            this.main.Name = "main";
            this.main.Padding = new System.Windows.Forms.Padding(3);
            this.main.Size = new System.Drawing.Size(748, 442);
            this.main.TabIndex = 1;
            this.main.Text = "总设";
            this.main.UseVisualStyleBackColor = true;
            // 
            // button2
            // 
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(606, 479);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 3;
            this.button2.Text = "取消";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(525, 479);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "确定";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.button3_Click);
            // 
            // btnApp
            // 
            this.btnApp.Enabled = false;
            this.btnApp.Location = new System.Drawing.Point(687, 479);
            this.btnApp.Name = "btnApp";
            this.btnApp.Size = new System.Drawing.Size(75, 23);
            this.btnApp.TabIndex = 4;
            this.btnApp.Text = "应用";
            this.btnApp.UseVisualStyleBackColor = true;
            this.btnApp.Click += new System.EventHandler(this.button4_Click);
            // 
            // mall
            // 
            this.mall.Controls.Add(this.gameMallPage);
            this.mall.Location = new System.Drawing.Point(4, 22);
            this.mall.Name = "mall";
            this.mall.Size = new System.Drawing.Size(748, 442);
            this.mall.TabIndex = 12;
            this.mall.Text = "商城设置";
            this.mall.UseVisualStyleBackColor = true;
            // 
            // title1
            // 
            this.title1.AutoSize = true;
            this.title1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.title1.Location = new System.Drawing.Point(3, 3);
            this.title1.Name = "title1";
            this.title1.Size = new System.Drawing.Size(742, 436);
            this.title1.TabIndex = 0;
            // 
            // gameMenu1
            // 
            this.gameMenu1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gameMenu1.Location = new System.Drawing.Point(0, 0);
            this.gameMenu1.Name = "gameMenu1";
            this.gameMenu1.Size = new System.Drawing.Size(748, 442);
            this.gameMenu1.TabIndex = 0;
            // 
            // message1
            // 
            this.message1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.message1.Location = new System.Drawing.Point(0, 0);
            this.message1.Name = "message1";
            this.message1.Size = new System.Drawing.Size(748, 442);
            this.message1.TabIndex = 0;
            // 
            // button1
            // 
            this.button1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.button1.Location = new System.Drawing.Point(0, 0);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(748, 442);
            this.button1.TabIndex = 0;
            // 
            // playBakc1
            // 
            this.playBakc1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.playBakc1.Location = new System.Drawing.Point(3, 3);
            this.playBakc1.Name = "playBakc1";
            this.playBakc1.Size = new System.Drawing.Size(742, 436);
            this.playBakc1.TabIndex = 0;
            // 
            // cg1
            // 
            this.cg1.Location = new System.Drawing.Point(56, 0);
            this.cg1.Name = "cg1";
            this.cg1.Size = new System.Drawing.Size(692, 442);
            this.cg1.TabIndex = 0;
            // 
            // bgm1
            // 
            this.bgm1.Location = new System.Drawing.Point(56, 0);
            this.bgm1.Name = "bgm1";
            this.bgm1.Size = new System.Drawing.Size(692, 442);
            this.bgm1.TabIndex = 3;
            // 
            // file1
            // 
            this.file1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.file1.Location = new System.Drawing.Point(0, 0);
            this.file1.Name = "file1";
            this.file1.Size = new System.Drawing.Size(748, 442);
            this.file1.TabIndex = 0;
            // 
            // systemMenu1
            // 
            this.systemMenu1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.systemMenu1.Location = new System.Drawing.Point(0, 0);
            this.systemMenu1.Name = "systemMenu1";
            this.systemMenu1.Size = new System.Drawing.Size(748, 442);
            this.systemMenu1.TabIndex = 0;
            // 
            // favourPage1
            // 
            this.favourPage1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.favourPage1.Location = new System.Drawing.Point(3, 3);
            this.favourPage1.Name = "favourPage1";
            this.favourPage1.Size = new System.Drawing.Size(742, 436);
            this.favourPage1.TabIndex = 0;
            // 
            // attributesPage1
            // 
            this.attributesPage1.Location = new System.Drawing.Point(0, 0);
            this.attributesPage1.Name = "attributesPage1";
            this.attributesPage1.Size = new System.Drawing.Size(748, 442);
            this.attributesPage1.TabIndex = 0;
            // 
            // main1
            // 
            this.main1.AutoSize = true;
            this.main1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.main1.Location = new System.Drawing.Point(3, 3);
            this.main1.Name = "main1";
            this.main1.Size = new System.Drawing.Size(742, 436);
            this.main1.TabIndex = 0;
            // 
            // gameMallPage
            // 
            this.gameMallPage.Location = new System.Drawing.Point(3, 3);
            this.gameMallPage.Name = "gameMallPage";
            this.gameMallPage.Size = new System.Drawing.Size(737, 442);
            this.gameMallPage.TabIndex = 0;
            // 
            // SystemWin
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.CancelButton = this.button2;
            this.ClientSize = new System.Drawing.Size(768, 508);
            this.Controls.Add(this.btnApp);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.tabControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SystemWin";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "设置";
            this.Load += new System.EventHandler(this.SystemWin_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SystemWin_KeyDown);
            this.tabControl1.ResumeLayout(false);
            this.title.ResumeLayout(false);
            this.title.PerformLayout();
            this.gameMenu.ResumeLayout(false);
            this.msgW.ResumeLayout(false);
            this.button.ResumeLayout(false);
            this.backPlay.ResumeLayout(false);
            this.CG.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panelCGBGM.ResumeLayout(false);
            this.save.ResumeLayout(false);
            this.system.ResumeLayout(false);
            this.favourTabPage.ResumeLayout(false);
            this.att.ResumeLayout(false);
            this.main.ResumeLayout(false);
            this.main.PerformLayout();
            this.mall.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
