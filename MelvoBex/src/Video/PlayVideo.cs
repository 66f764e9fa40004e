/*
 * A modal Windows Forms dialog for editing one videoEvent command. The constructor either takes
 * the command it is given or builds a new one with default slots, and InitCon then copies those
 * slots into the controls. btnOk checks that the chosen video exists and is under the size limit,
 * then writes every control back into main_evet.Parameter. The radio-button handlers switch each
 * setting between literal numeric fields and TextButton value pickers. The wait checkbox shows the
 * click-action group, and choosing a file asks the Windows shell for its duration to fill in the
 * end time. The edited command stays in main_evet.
 */
using System;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.IO;
using Shell32;
using MelvoBex.Root;

namespace MelvoBex.Video
{
    using MelvoBex.Code;
    using MelvoBex.Control;
    using MelvoBex.Control.SystemData;
    using MelvoBex.Editor;
    using DataStructure;
    using System.ComponentModel;

    /// <summary>
    /// Dialog that edits one videoEvent command. Parameter slots: 0 video path, 1-3 position
    /// mode/X/Y, 4-6 size mode/W/H, 7-8 start mode/start ms, 9 end ms, 10 stay, 11 wait, 12 loop,
    /// 13 click action, 14 talk list.
    /// </summary>
    public class PlayVideo : Form
    {
        /// <summary>
        /// When a command is passed in, this is that same object, so btnOk writes straight into its
        /// Parameter array. Nothing is written until OK succeeds.
        /// </summary>
        public EventCommand main_evet;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnOk;
        private GroupBox groupBox1;
        private Label label1;
        public TextButton txtBtnVideo;
        private GroupBox groupBox2;
        private TextButton txtBtnY;
        private TextButton txtBtnX;
        private Label label6;
        private Label label7;
        private NumericUpDown nudY;
        private NumericUpDown nudX;
        private Label label8;
        private Label label9;
        private RadioButton rdoXYVar;
        private NumericUpDown nudW;
        private TextButton txtBtnW;
        private Label label2;
        private NumericUpDown nudStartMinute;
        private TextButton txtBtnTime;
        private CheckBox chbStay;
        private CheckBox chbWaitPlay;
        private RadioButton rdoXY;
        private Label label4;
        private Label label5;
        private Label label11;
        private NumericUpDown nudStartSecond;
        private Label label12;
        private NumericUpDown nudEndSecond;
        private Label label13;
        private NumericUpDown nudEndMinute;
        /// <summary>
        /// Set only when the constructor builds a fresh command. InitCon uses it to replace the
        /// placeholder size with the project screen size.
        /// </summary>
        bool isAddEvent = false;
        private RadioButton rdoWH;
        private RadioButton rdoWHVar;
        private Panel panel1;
        private Panel panelStartTime;
        private Panel panel2;
        private RadioButton rdoTimeVar;
        private RadioButton rdoTime;
        private Label label3;
        private GroupBox gbEasy;
        private CheckBox chbloop;
        private Label label14;
        private RadioButton rdoTalkList;
        private RadioButton rdoPause;
        private RadioButton rdoClose;
        private RadioButton rdoNoDo;
        private Panel panelTalkList;
        private Label label10;
        private Label label16;
        private NumericUpDown nudH;
        private TextButton txtBtnH;
        private Label label17;
        private Label label18;
        private Label label19;
        private NumericUpDown nudStartms;
        private Label label20;
        private NumericUpDown nudEndms;
        private TalkList talkList1;
        private Label label15;
        private Label label21;
        private IContainer components;

        // Methods
        public PlayVideo(EventCommand e, int deep)
        {
            this.InitializeComponent();
            // A null command, or one with another code, is treated as a new event. deep is used
            // only for that new command.
            if ((e != null) && (e.Code == EventCommand.EventID.videoEvent))
            {
                this.main_evet = e;
            }
            else
            {
                this.isAddEvent = true;
                // A new event gets all 15 slots filled, so InitCon can index every one without
                // bounds checks.
                this.main_evet = new EventCommand(EventCommand.EventID.videoEvent, deep, new string[] { "", "0", "0", "0", "0", "1", "1", "0", "0", "0", "1", "0", "0", "0", "" }, 0, 0);
            }
            // This has to run after InitializeComponent, because it assigns values to the controls
            // created there.
            this.InitCon();
        }

        /// <summary>
        /// btnClose also has DialogResult.Cancel, and main_evet is left untouched because only
        /// btnOk writes parameters.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        /// <summary>
        /// Validates the file first, then fills slots 0-11 in order, and slots 12-14 only when
        /// waiting is on. Any failed check shows a prompt and leaves main_evet unchanged.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            string graphicsDir = TempVar.ProjectPath + "\\Graphics\\";
            // Removes the project Graphics prefix so the stored path is relative; a path that is
            // already relative passes through unchanged and graphicsDir + videoPath still rebuilds
            // the full path.
            string videoPath = (this.txtBtnVideo.returns == null) ? "" : this.txtBtnVideo.returns[0].Replace(graphicsDir, "");
            // A null returns means no video was picked and no saved path was loaded. The check
            // also fails when the relative path no longer resolves under the project's Graphics
            // folder.
            if ((this.txtBtnVideo.returns == null) || (!System.IO.File.Exists(graphicsDir + videoPath)))
            {
                MessageBox.Show("请选择要播放的视频。", "提示");
            }
            else
            {
                FileInfo fileInfo = new FileInfo(graphicsDir + videoPath);
                // 5242880 bytes is 5 × 1024 × 1024, the 5 MB limit shown in label15.
                if (fileInfo.Length > 5242880L)
                {
                    MessageBox.Show("请选择小于5M的视频，请免影响各端使用", "提示");
                    return;
                }
                this.main_evet.Parameter[0] = videoPath;
                this.main_evet.Parameter[1] = this.rdoXYVar.Checked ? "1" : "0";
                // In variable mode the button's first return value is stored instead of the
                // literal; InitCon reads it back with Convert.ToInt32, so it must be numeric.
                this.main_evet.Parameter[2] = this.rdoXYVar.Checked ? this.txtBtnX.returns[0] : this.nudX.Value.ToString();
                this.main_evet.Parameter[3] = this.rdoXYVar.Checked ? this.txtBtnY.returns[0] : this.nudY.Value.ToString();

                // Size uses the same layout as position: a mode flag, then either the picker value
                // or the literal from nudW/nudH.
                this.main_evet.Parameter[4] = this.rdoWHVar.Checked ? "1" : "0";
                this.main_evet.Parameter[5] = this.rdoWHVar.Checked ? this.txtBtnW.returns[0] : this.nudW.Value.ToString();
                this.main_evet.Parameter[6] = this.rdoWHVar.Checked ? this.txtBtnH.returns[0] : this.nudH.Value.ToString();

                this.main_evet.Parameter[7] = this.rdoTimeVar.Checked ? "1" : "0";
                // Start time is stored as total milliseconds, e.g. 2 min 5 s 300 ms gives 120000 +
                // 5000 + 300 = 125300.
                this.main_evet.Parameter[8] = this.rdoTimeVar.Checked ? this.txtBtnTime.returns[0] :(((int)nudStartMinute.Value * 60 * 1000) + ((int)(nudStartSecond.Value * 1000)) + (int)nudStartms.Value).ToString();
                // The end time has no variable mode and is always stored as a literal millisecond
                // count.
                this.main_evet.Parameter[9] = (((int)nudEndMinute.Value * 60 * 1000) + ((int)(nudEndSecond.Value * 1000)) + (int)nudEndms.Value).ToString();
                // Both flags are stored as "1" or "0", which InitCon compares against "1".
                this.main_evet.Parameter[10] = this.chbStay.Checked ? "1" : "0";
                this.main_evet.Parameter[11] = this.chbWaitPlay.Checked ? "1" : "0";
                // Slots 12-14 are written only while waiting is on; otherwise they keep their
                // earlier or default values.
                if (this.chbWaitPlay.Checked)
                {
                    this.main_evet.Parameter[12] = this.chbloop.Checked ? "1" : "0";
                    // Click action codes: 0 none, 1 pause, 2 close, 3 talk list.
                    this.main_evet.Parameter[13] = this.rdoNoDo.Checked ? "0" : (rdoPause.Checked ? "1" : (this.rdoClose.Checked ? "2" : "3"));
                    if (rdoTalkList.Checked)
                    {
                        this.main_evet.Parameter[14] = this.talkList1.GetPars();
                    }
                    else
                    { 
                        this.main_evet.Parameter[14] = "";
                    }
                }
                // Setting DialogResult closes the modal dialog. The validation failures above
                // return without it, so the dialog stays open.
                base.DialogResult = DialogResult.OK;

            }
        }

        private void chbloop_CheckedChanged(object sender, EventArgs e)
        {
            // While looping, only the close action can be chosen.
            if (chbloop.Checked)
                rdoClose.Checked=true;
            // While looping, rdoClose is the only action left enabled. Unchecking loop enables the
            // others again but keeps rdoClose selected.
            this.rdoNoDo.Enabled =this.rdoPause.Enabled = this.rdoTalkList.Enabled=!chbloop.Checked;
        }

        private void chbWaitPlay_CheckedChanged(object sender, EventArgs e)
        {
            // Showing the group and widening the form go together, so gbEasy never sits outside
            // the visible area.
            gbEasy.Visible = chbWaitPlay.Checked;
            // 373 is the width without gbEasy. The extra 20 leaves a margin beside the group.
            this.Width = chbWaitPlay.Checked ? (373 + gbEasy.Width + 20) : 373;
        }

        /// <summary>
        /// Standard disposal of the designer component container, followed by the base Form
        /// cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Loads each slot into its control. Handlers fire as values change, so the order of
        /// assignments controls which fields end up enabled.
        /// </summary>
        private void InitCon()
        {
            // With an empty path, returns stays null and btnOk will ask for a video.
            if (this.main_evet.Parameter[0] != "")
            {
                this.txtBtnVideo.setText(this.main_evet.Parameter[0], true, -1);
                // Filling returns lets btnOk accept an existing video without picking it again.
                this.txtBtnVideo.returns = new string[] { this.main_evet.Parameter[0], "" };
            }
            // "1" selects picker mode. Any other value is treated as literal mode.
            if (this.main_evet.Parameter[1] == "1")
            {
                // Changing rdoXY fires rdoXY_CheckedChanged, which enables the pickers and
                // disables nudX/nudY.
                this.rdoXY.Checked = false;
                this.rdoXYVar.Checked = true;
                this.txtBtnX.setText(Convert.ToInt32(this.main_evet.Parameter[2]));
                this.txtBtnY.setText(Convert.ToInt32(this.main_evet.Parameter[3]));
            }
            else
            {
                this.rdoXY.Checked = true;
                this.rdoXYVar.Checked = false;
                // NumericUpDown throws if the value is outside its range, which here is -9999 to
                // 9999.
                this.nudX.Value = Convert.ToInt32(this.main_evet.Parameter[2]);
                this.nudY.Value = Convert.ToInt32(this.main_evet.Parameter[3]);
                // The pickers are reset to 0 so that switching to picker mode later starts from a
                // numeric value.
                this.txtBtnX.setText(0);
                this.txtBtnY.setText(0);
            }
            // Checking rdoWHVar unchecks rdoWH in the same panel, which fires
            // rdoZoom_CheckedChanged and swaps which fields are enabled.
            if (this.main_evet.Parameter[4] == "1")
            {
                this.rdoWHVar.Checked = true;
                this.txtBtnW.setText(Convert.ToInt32(this.main_evet.Parameter[5]));
                this.txtBtnH.setText(Convert.ToInt32(this.main_evet.Parameter[6]));
            }
            else
            {
                this.rdoWH.Checked = true;
                // A new event starts at the project screen size rather than the stored placeholder
                // 1.
                this.nudW.Value = (isAddEvent) ? TempVar.Pdata.Screen_hash.Width : Convert.ToInt32(this.main_evet.Parameter[5]);
                this.nudH.Value = (isAddEvent) ? TempVar.Pdata.Screen_hash.Height : Convert.ToInt32(this.main_evet.Parameter[6]);
                this.txtBtnW.setText(0);
                this.txtBtnH.setText(0);
            }
            decimal mu;
            // Start time follows the position pattern: the picker gets the raw number, and literal
            // mode unpacks the milliseconds into three fields.
            if (this.main_evet.Parameter[7] == "1")
            {
                this.rdoTimeVar.Checked = true;
                this.txtBtnTime.setText(Convert.ToInt32(this.main_evet.Parameter[8]));
            }
            else
            {
                this.rdoTime.Checked = true;
                mu = Convert.ToDecimal(this.main_evet.Parameter[8]);
                // Reverses the packing in btnOk: 125300 gives 2 min, 5300 % 60000 / 1000 = 5 s,
                // and 300 ms.
                nudStartMinute.Value = (int)(mu / 60 / 1000);
                nudStartSecond.Value = (int)((mu % (60 * 1000)) / 1000);
                nudStartms.Value = mu % 1000;
                this.txtBtnTime.setText(0);
            }
            // The end time is always a literal and is unpacked the same way. A value above 5000
            // minutes would exceed nudEndMinute's maximum.
            mu = Convert.ToDecimal(this.main_evet.Parameter[9]);
            nudEndMinute.Value = (int)(mu / 60 / 1000);
            nudEndSecond.Value = (int)((mu % (60 * 1000)) / 1000);
            nudEndms.Value = mu % 1000;
            this.chbStay.Checked = this.main_evet.Parameter[10] == "1";
            // This fires chbWaitPlay_CheckedChanged, which shows gbEasy and widens the form.
            chbWaitPlay.Checked = main_evet.Parameter[11] == "1";
            // Slots 12-14 are read only when waiting is on, which matches when btnOk writes them.
            if (chbWaitPlay.Checked)
            {
                // The loop flag must be set before the radios. Its handler forces rdoClose, and
                // the next lines then apply the saved action.
                chbloop.Checked = main_evet.Parameter[12] == "1";
                // Each line tests one action code. Setting the matching radio unchecks its
                // siblings inside gbEasy.
                rdoNoDo.Checked = main_evet.Parameter[13] == "0";
                rdoPause.Checked = main_evet.Parameter[13] == "1";
                rdoClose.Checked = main_evet.Parameter[13] == "2";
                rdoTalkList.Checked = main_evet.Parameter[13] == "3";
                // The saved talk-list text is loaded only for action 3. Otherwise the list starts
                // empty.
                if (rdoTalkList.Checked)
                {
                    talkList1.Init(main_evet.Parameter[14]);
                }
                else
                {
                    talkList1.Init("");
                }
            }
        }

        /// <summary>
        /// Designer-built layout and event wiring. btnOk has no DialogResult of its own, so
        /// btnOk_Click decides whether the dialog closes. ClientSize sets the starting size, and
        /// chbWaitPlay_CheckedChanged later adjusts the outer Width.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnClose = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.rdoTimeVar = new System.Windows.Forms.RadioButton();
            this.rdoTime = new System.Windows.Forms.RadioButton();
            this.panelStartTime = new System.Windows.Forms.Panel();
            this.label19 = new System.Windows.Forms.Label();
            this.nudStartms = new System.Windows.Forms.NumericUpDown();
            this.label11 = new System.Windows.Forms.Label();
            this.nudStartSecond = new System.Windows.Forms.NumericUpDown();
            this.label5 = new System.Windows.Forms.Label();
            this.nudStartMinute = new System.Windows.Forms.NumericUpDown();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label20 = new System.Windows.Forms.Label();
            this.nudEndms = new System.Windows.Forms.NumericUpDown();
            this.label12 = new System.Windows.Forms.Label();
            this.nudEndSecond = new System.Windows.Forms.NumericUpDown();
            this.label13 = new System.Windows.Forms.Label();
            this.nudEndMinute = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.txtBtnTime = new MelvoBex.Control.SystemData.TextButton();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label17 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.txtBtnH = new MelvoBex.Control.SystemData.TextButton();
            this.nudH = new System.Windows.Forms.NumericUpDown();
            this.rdoWHVar = new System.Windows.Forms.RadioButton();
            this.rdoWH = new System.Windows.Forms.RadioButton();
            this.txtBtnW = new MelvoBex.Control.SystemData.TextButton();
            this.nudW = new System.Windows.Forms.NumericUpDown();
            this.label10 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.txtBtnY = new MelvoBex.Control.SystemData.TextButton();
            this.txtBtnX = new MelvoBex.Control.SystemData.TextButton();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.nudY = new System.Windows.Forms.NumericUpDown();
            this.nudX = new System.Windows.Forms.NumericUpDown();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.rdoXYVar = new System.Windows.Forms.RadioButton();
            this.rdoXY = new System.Windows.Forms.RadioButton();
            this.chbStay = new System.Windows.Forms.CheckBox();
            this.chbWaitPlay = new System.Windows.Forms.CheckBox();
            this.gbEasy = new System.Windows.Forms.GroupBox();
            this.label21 = new System.Windows.Forms.Label();
            this.panelTalkList = new System.Windows.Forms.Panel();
            this.talkList1 = new MelvoBex.Video.TalkList();
            this.rdoTalkList = new System.Windows.Forms.RadioButton();
            this.rdoPause = new System.Windows.Forms.RadioButton();
            this.rdoClose = new System.Windows.Forms.RadioButton();
            this.rdoNoDo = new System.Windows.Forms.RadioButton();
            this.label14 = new System.Windows.Forms.Label();
            this.chbloop = new System.Windows.Forms.CheckBox();
            this.txtBtnVideo = new MelvoBex.Control.SystemData.TextButton();
            this.label15 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.panelStartTime.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudStartms)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudStartSecond)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudStartMinute)).BeginInit();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudEndms)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudEndSecond)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudEndMinute)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudH)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudW)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudX)).BeginInit();
            this.gbEasy.SuspendLayout();
            this.panelTalkList.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(270, 443);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 21;
            this.btnClose.Text = "取消";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Location = new System.Drawing.Point(189, 443);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 20;
            this.btnOk.Text = "确定";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.rdoTimeVar);
            this.groupBox1.Controls.Add(this.rdoTime);
            this.groupBox1.Controls.Add(this.panelStartTime);
            this.groupBox1.Controls.Add(this.panel2);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.txtBtnTime);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Location = new System.Drawing.Point(14, 247);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(333, 139);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "播放设置";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(14, 113);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 12);
            this.label3.TabIndex = 35;
            this.label3.Text = "结束时间：";
            // 
            // rdoTimeVar
            // 
            this.rdoTimeVar.AutoSize = true;
            this.rdoTimeVar.Location = new System.Drawing.Point(17, 73);
            this.rdoTimeVar.Name = "rdoTimeVar";
            this.rdoTimeVar.Size = new System.Drawing.Size(71, 16);
            this.rdoTimeVar.TabIndex = 3;
            this.rdoTimeVar.Text = "数值指定";
            this.rdoTimeVar.UseVisualStyleBackColor = true;
            // 
            // rdoTime
            // 
            this.rdoTime.AutoSize = true;
            this.rdoTime.Checked = true;
            this.rdoTime.Location = new System.Drawing.Point(17, 49);
            this.rdoTime.Name = "rdoTime";
            this.rdoTime.Size = new System.Drawing.Size(71, 16);
            this.rdoTime.TabIndex = 1;
            this.rdoTime.TabStop = true;
            this.rdoTime.Text = "直接指定";
            this.rdoTime.UseVisualStyleBackColor = true;
            this.rdoTime.CheckedChanged += new System.EventHandler(this.rdoTime_CheckedChanged);
            // 
            // panelStartTime
            // 
            this.panelStartTime.Controls.Add(this.label19);
            this.panelStartTime.Controls.Add(this.nudStartms);
            this.panelStartTime.Controls.Add(this.label11);
            this.panelStartTime.Controls.Add(this.nudStartSecond);
            this.panelStartTime.Controls.Add(this.label5);
            this.panelStartTime.Controls.Add(this.nudStartMinute);
            this.panelStartTime.Location = new System.Drawing.Point(92, 42);
            this.panelStartTime.Name = "panelStartTime";
            this.panelStartTime.Size = new System.Drawing.Size(218, 29);
            this.panelStartTime.TabIndex = 2;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(183, 7);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(29, 12);
            this.label19.TabIndex = 27;
            this.label19.Text = "毫秒";
            // 
            // nudStartms
            // 
            this.nudStartms.Location = new System.Drawing.Point(129, 3);
            this.nudStartms.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.nudStartms.Name = "nudStartms";
            this.nudStartms.Size = new System.Drawing.Size(54, 21);
            this.nudStartms.TabIndex = 4;
            this.nudStartms.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nudStartms.Enter += new System.EventHandler(this.nud_Enter);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(108, 7);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(17, 12);
            this.label11.TabIndex = 25;
            this.label11.Text = "秒";
            // 
            // nudStartSecond
            // 
            this.nudStartSecond.Location = new System.Drawing.Point(67, 3);
            this.nudStartSecond.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
            this.nudStartSecond.Name = "nudStartSecond";
            this.nudStartSecond.Size = new System.Drawing.Size(40, 21);
            this.nudStartSecond.TabIndex = 2;
            this.nudStartSecond.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nudStartSecond.Enter += new System.EventHandler(this.nud_Enter);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(44, 7);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(17, 12);
            this.label5.TabIndex = 23;
            this.label5.Text = "分";
            // 
            // nudStartMinute
            // 
            this.nudStartMinute.Location = new System.Drawing.Point(3, 3);
            this.nudStartMinute.Maximum = new decimal(new int[] {
            5000,
            0,
            0,
            0});
            this.nudStartMinute.Name = "nudStartMinute";
            this.nudStartMinute.Size = new System.Drawing.Size(40, 21);
            this.nudStartMinute.TabIndex = 0;
            this.nudStartMinute.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nudStartMinute.Enter += new System.EventHandler(this.nud_Enter);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.label20);
            this.panel2.Controls.Add(this.nudEndms);
            this.panel2.Controls.Add(this.label12);
            this.panel2.Controls.Add(this.nudEndSecond);
            this.panel2.Controls.Add(this.label13);
            this.panel2.Controls.Add(this.nudEndMinute);
            this.panel2.Location = new System.Drawing.Point(94, 109);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(216, 27);
            this.panel2.TabIndex = 5;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(181, 6);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(29, 12);
            this.label20.TabIndex = 31;
            this.label20.Text = "毫秒";
            // 
            // nudEndms
            // 
            this.nudEndms.Location = new System.Drawing.Point(127, 2);
            this.nudEndms.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.nudEndms.Name = "nudEndms";
            this.nudEndms.Size = new System.Drawing.Size(54, 21);
            this.nudEndms.TabIndex = 4;
            this.nudEndms.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nudEndms.Enter += new System.EventHandler(this.nud_Enter);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(108, 7);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(17, 12);
            this.label12.TabIndex = 29;
            this.label12.Text = "秒";
            // 
            // nudEndSecond
            // 
            this.nudEndSecond.Location = new System.Drawing.Point(67, 3);
            this.nudEndSecond.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
            this.nudEndSecond.Name = "nudEndSecond";
            this.nudEndSecond.Size = new System.Drawing.Size(40, 21);
            this.nudEndSecond.TabIndex = 2;
            this.nudEndSecond.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nudEndSecond.Enter += new System.EventHandler(this.nud_Enter);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(44, 7);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(17, 12);
            this.label13.TabIndex = 27;
            this.label13.Text = "分";
            // 
            // nudEndMinute
            // 
            this.nudEndMinute.Location = new System.Drawing.Point(3, 3);
            this.nudEndMinute.Maximum = new decimal(new int[] {
            5000,
            0,
            0,
            0});
            this.nudEndMinute.Name = "nudEndMinute";
            this.nudEndMinute.Size = new System.Drawing.Size(40, 21);
            this.nudEndMinute.TabIndex = 0;
            this.nudEndMinute.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nudEndMinute.Enter += new System.EventHandler(this.nud_Enter);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(243, 78);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(29, 12);
            this.label4.TabIndex = 22;
            this.label4.Text = "毫秒";
            // 
            // txtBtnTime
            // 
            this.txtBtnTime.Enabled = false;
            this.txtBtnTime.fileIn = null;
            this.txtBtnTime.Location = new System.Drawing.Point(94, 74);
            this.txtBtnTime.Name = "txtBtnTime";
            this.txtBtnTime.openType = 6;
            this.txtBtnTime.Size = new System.Drawing.Size(143, 22);
            this.txtBtnTime.TabIndex = 4;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(17, 25);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 12);
            this.label2.TabIndex = 16;
            this.label2.Text = "起始时间：";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(21, 23);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 8;
            this.label1.Text = "选择视频：";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.panel1);
            this.groupBox2.Controls.Add(this.txtBtnY);
            this.groupBox2.Controls.Add(this.txtBtnX);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.nudY);
            this.groupBox2.Controls.Add(this.nudX);
            this.groupBox2.Controls.Add(this.label8);
            this.groupBox2.Controls.Add(this.label9);
            this.groupBox2.Controls.Add(this.rdoXYVar);
            this.groupBox2.Controls.Add(this.rdoXY);
            this.groupBox2.Location = new System.Drawing.Point(14, 51);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(333, 190);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "显示设置";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label17);
            this.panel1.Controls.Add(this.label18);
            this.panel1.Controls.Add(this.txtBtnH);
            this.panel1.Controls.Add(this.nudH);
            this.panel1.Controls.Add(this.rdoWHVar);
            this.panel1.Controls.Add(this.rdoWH);
            this.panel1.Controls.Add(this.txtBtnW);
            this.panel1.Controls.Add(this.nudW);
            this.panel1.Controls.Add(this.label10);
            this.panel1.Controls.Add(this.label16);
            this.panel1.Location = new System.Drawing.Point(9, 96);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(318, 88);
            this.panel1.TabIndex = 6;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(148, 27);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(29, 12);
            this.label17.TabIndex = 26;
            this.label17.Text = "宽：";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(148, 57);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(29, 12);
            this.label18.TabIndex = 27;
            this.label18.Text = "高：";
            // 
            // txtBtnH
            // 
            this.txtBtnH.Enabled = false;
            this.txtBtnH.fileIn = null;
            this.txtBtnH.Location = new System.Drawing.Point(177, 54);
            this.txtBtnH.Name = "txtBtnH";
            this.txtBtnH.openType = 6;
            this.txtBtnH.Size = new System.Drawing.Size(124, 22);
            this.txtBtnH.TabIndex = 5;
            // 
            // nudH
            // 
            this.nudH.Location = new System.Drawing.Point(25, 55);
            this.nudH.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.nudH.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudH.Name = "nudH";
            this.nudH.Size = new System.Drawing.Size(107, 21);
            this.nudH.TabIndex = 3;
            this.nudH.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nudH.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudH.Enter += new System.EventHandler(this.nud_Enter);
            // 
            // rdoWHVar
            // 
            this.rdoWHVar.AutoSize = true;
            this.rdoWHVar.Location = new System.Drawing.Point(181, 3);
            this.rdoWHVar.Name = "rdoWHVar";
            this.rdoWHVar.Size = new System.Drawing.Size(71, 16);
            this.rdoWHVar.TabIndex = 1;
            this.rdoWHVar.Text = "数值指定";
            this.rdoWHVar.UseVisualStyleBackColor = true;
            // 
            // rdoWH
            // 
            this.rdoWH.AutoSize = true;
            this.rdoWH.Checked = true;
            this.rdoWH.Location = new System.Drawing.Point(29, 3);
            this.rdoWH.Name = "rdoWH";
            this.rdoWH.Size = new System.Drawing.Size(71, 16);
            this.rdoWH.TabIndex = 0;
            this.rdoWH.TabStop = true;
            this.rdoWH.Text = "直接指定";
            this.rdoWH.UseVisualStyleBackColor = true;
            this.rdoWH.CheckedChanged += new System.EventHandler(this.rdoZoom_CheckedChanged);
            // 
            // txtBtnW
            // 
            this.txtBtnW.Enabled = false;
            this.txtBtnW.fileIn = null;
            this.txtBtnW.Location = new System.Drawing.Point(177, 24);
            this.txtBtnW.Name = "txtBtnW";
            this.txtBtnW.openType = 6;
            this.txtBtnW.Size = new System.Drawing.Size(124, 22);
            this.txtBtnW.TabIndex = 4;
            // 
            // nudW
            // 
            this.nudW.Location = new System.Drawing.Point(25, 25);
            this.nudW.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.nudW.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudW.Name = "nudW";
            this.nudW.Size = new System.Drawing.Size(107, 21);
            this.nudW.TabIndex = 2;
            this.nudW.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nudW.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudW.Enter += new System.EventHandler(this.nud_Enter);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(3, 29);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(29, 12);
            this.label10.TabIndex = 22;
            this.label10.Text = "宽：";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(3, 59);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(29, 12);
            this.label16.TabIndex = 23;
            this.label16.Text = "高：";
            // 
            // txtBtnY
            // 
            this.txtBtnY.Enabled = false;
            this.txtBtnY.fileIn = null;
            this.txtBtnY.Location = new System.Drawing.Point(186, 69);
            this.txtBtnY.Name = "txtBtnY";
            this.txtBtnY.openType = 6;
            this.txtBtnY.Size = new System.Drawing.Size(141, 22);
            this.txtBtnY.TabIndex = 5;
            // 
            // txtBtnX
            // 
            this.txtBtnX.Enabled = false;
            this.txtBtnX.fileIn = null;
            this.txtBtnX.Location = new System.Drawing.Point(186, 42);
            this.txtBtnX.Name = "txtBtnX";
            this.txtBtnX.openType = 6;
            this.txtBtnX.Size = new System.Drawing.Size(141, 22);
            this.txtBtnX.TabIndex = 4;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(163, 73);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(23, 12);
            this.label6.TabIndex = 7;
            this.label6.Text = "Y：";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(163, 46);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(23, 12);
            this.label7.TabIndex = 6;
            this.label7.Text = "X：";
            // 
            // nudY
            // 
            this.nudY.Location = new System.Drawing.Point(34, 69);
            this.nudY.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.nudY.Minimum = new decimal(new int[] {
            9999,
            0,
            0,
            -2147483648});
            this.nudY.Name = "nudY";
            this.nudY.Size = new System.Drawing.Size(107, 21);
            this.nudY.TabIndex = 3;
            this.nudY.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nudY.Enter += new System.EventHandler(this.nud_Enter);
            // 
            // nudX
            // 
            this.nudX.Location = new System.Drawing.Point(34, 42);
            this.nudX.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.nudX.Minimum = new decimal(new int[] {
            9999,
            0,
            0,
            -2147483648});
            this.nudX.Name = "nudX";
            this.nudX.Size = new System.Drawing.Size(107, 21);
            this.nudX.TabIndex = 2;
            this.nudX.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nudX.Enter += new System.EventHandler(this.nud_Enter);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(13, 73);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(23, 12);
            this.label8.TabIndex = 3;
            this.label8.Text = "Y：";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(13, 46);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(23, 12);
            this.label9.TabIndex = 2;
            this.label9.Text = "X：";
            // 
            // rdoXYVar
            // 
            this.rdoXYVar.AutoSize = true;
            this.rdoXYVar.Location = new System.Drawing.Point(190, 20);
            this.rdoXYVar.Name = "rdoXYVar";
            this.rdoXYVar.Size = new System.Drawing.Size(71, 16);
            this.rdoXYVar.TabIndex = 1;
            this.rdoXYVar.Text = "数值指定";
            this.rdoXYVar.UseVisualStyleBackColor = true;
            // 
            // rdoXY
            // 
            this.rdoXY.AutoSize = true;
            this.rdoXY.Checked = true;
            this.rdoXY.Location = new System.Drawing.Point(38, 20);
            this.rdoXY.Name = "rdoXY";
            this.rdoXY.Size = new System.Drawing.Size(71, 16);
            this.rdoXY.TabIndex = 0;
            this.rdoXY.TabStop = true;
            this.rdoXY.Text = "直接指定";
            this.rdoXY.UseVisualStyleBackColor = true;
            this.rdoXY.CheckedChanged += new System.EventHandler(this.rdoXY_CheckedChanged);
            // 
            // chbStay
            // 
            this.chbStay.AutoSize = true;
            this.chbStay.Checked = true;
            this.chbStay.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chbStay.Location = new System.Drawing.Point(21, 392);
            this.chbStay.Name = "chbStay";
            this.chbStay.Size = new System.Drawing.Size(120, 16);
            this.chbStay.TabIndex = 14;
            this.chbStay.Text = "播放完留在画面上";
            this.chbStay.UseVisualStyleBackColor = true;
            // 
            // chbWaitPlay
            // 
            this.chbWaitPlay.AutoSize = true;
            this.chbWaitPlay.Location = new System.Drawing.Point(21, 414);
            this.chbWaitPlay.Name = "chbWaitPlay";
            this.chbWaitPlay.Size = new System.Drawing.Size(96, 16);
            this.chbWaitPlay.TabIndex = 15;
            this.chbWaitPlay.Text = "等待播放结束";
            this.chbWaitPlay.UseVisualStyleBackColor = true;
            this.chbWaitPlay.CheckedChanged += new System.EventHandler(this.chbWaitPlay_CheckedChanged);
            // 
            // gbEasy
            // 
            this.gbEasy.Controls.Add(this.label21);
            this.gbEasy.Controls.Add(this.panelTalkList);
            this.gbEasy.Controls.Add(this.rdoTalkList);
            this.gbEasy.Controls.Add(this.rdoPause);
            this.gbEasy.Controls.Add(this.rdoClose);
            this.gbEasy.Controls.Add(this.rdoNoDo);
            this.gbEasy.Controls.Add(this.label14);
            this.gbEasy.Controls.Add(this.chbloop);
            this.gbEasy.Location = new System.Drawing.Point(362, 18);
            this.gbEasy.Name = "gbEasy";
            this.gbEasy.Size = new System.Drawing.Size(319, 368);
            this.gbEasy.TabIndex = 16;
            this.gbEasy.TabStop = false;
            this.gbEasy.Text = "初级模式";
            this.gbEasy.Visible = false;
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.ForeColor = System.Drawing.Color.Gray;
            this.label21.Location = new System.Drawing.Point(152, 66);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(155, 12);
            this.label21.TabIndex = 24;
            this.label21.Text = "*请按时间顺序从小到大添加";
            // 
            // panelTalkList
            // 
            this.panelTalkList.Controls.Add(this.talkList1);
            this.panelTalkList.Location = new System.Drawing.Point(7, 79);
            this.panelTalkList.Name = "panelTalkList";
            this.panelTalkList.Size = new System.Drawing.Size(306, 283);
            this.panelTalkList.TabIndex = 23;
            this.panelTalkList.Visible = false;
            // 
            // talkList1
            // 
            this.talkList1.Location = new System.Drawing.Point(3, 3);
            this.talkList1.Name = "talkList1";
            this.talkList1.Size = new System.Drawing.Size(300, 279);
            this.talkList1.TabIndex = 5;
            // 
            // rdoTalkList
            // 
            this.rdoTalkList.AutoSize = true;
            this.rdoTalkList.Location = new System.Drawing.Point(87, 63);
            this.rdoTalkList.Name = "rdoTalkList";
            this.rdoTalkList.Size = new System.Drawing.Size(59, 16);
            this.rdoTalkList.TabIndex = 4;
            this.rdoTalkList.Text = "对话表";
            this.rdoTalkList.UseVisualStyleBackColor = true;
            this.rdoTalkList.CheckedChanged += new System.EventHandler(this.rdoTalkList_CheckedChanged);
            // 
            // rdoPause
            // 
            this.rdoPause.AutoSize = true;
            this.rdoPause.Location = new System.Drawing.Point(154, 41);
            this.rdoPause.Name = "rdoPause";
            this.rdoPause.Size = new System.Drawing.Size(47, 16);
            this.rdoPause.TabIndex = 2;
            this.rdoPause.Text = "暂停";
            this.rdoPause.UseVisualStyleBackColor = true;
            // 
            // rdoClose
            // 
            this.rdoClose.AutoSize = true;
            this.rdoClose.Location = new System.Drawing.Point(209, 41);
            this.rdoClose.Name = "rdoClose";
            this.rdoClose.Size = new System.Drawing.Size(47, 16);
            this.rdoClose.TabIndex = 3;
            this.rdoClose.Text = "关闭";
            this.rdoClose.UseVisualStyleBackColor = true;
            // 
            // rdoNoDo
            // 
            this.rdoNoDo.AutoSize = true;
            this.rdoNoDo.Checked = true;
            this.rdoNoDo.Location = new System.Drawing.Point(87, 41);
            this.rdoNoDo.Name = "rdoNoDo";
            this.rdoNoDo.Size = new System.Drawing.Size(59, 16);
            this.rdoNoDo.TabIndex = 1;
            this.rdoNoDo.TabStop = true;
            this.rdoNoDo.Text = "不处理";
            this.rdoNoDo.UseVisualStyleBackColor = true;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(16, 43);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(65, 12);
            this.label14.TabIndex = 17;
            this.label14.Text = "点击处理：";
            // 
            // chbloop
            // 
            this.chbloop.AutoSize = true;
            this.chbloop.Location = new System.Drawing.Point(18, 24);
            this.chbloop.Name = "chbloop";
            this.chbloop.Size = new System.Drawing.Size(72, 16);
            this.chbloop.TabIndex = 0;
            this.chbloop.Text = "循环播放";
            this.chbloop.UseVisualStyleBackColor = true;
            this.chbloop.CheckedChanged += new System.EventHandler(this.chbloop_CheckedChanged);
            // 
            // txtBtnVideo
            // 
            this.txtBtnVideo.fileIn = "Video";
            this.txtBtnVideo.Location = new System.Drawing.Point(92, 18);
            this.txtBtnVideo.Name = "txtBtnVideo";
            this.txtBtnVideo.openType = 10;
            this.txtBtnVideo.Size = new System.Drawing.Size(160, 22);
            this.txtBtnVideo.TabIndex = 0;
            this.txtBtnVideo.TextSetOver += new MelvoBex.Control.SystemData.TextButton.TextSetOverEvent(this.txtBtnVideo_TextSetOver);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.ForeColor = System.Drawing.Color.Gray;
            this.label15.Location = new System.Drawing.Point(90, 43);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(227, 12);
            this.label15.TabIndex = 22;
            this.label15.Text = "*请选择小于5M的视频，请免影响各端使用";
            // 
            // PlayVideo
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(357, 478);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.gbEasy);
            this.Controls.Add(this.chbWaitPlay);
            this.Controls.Add(this.chbStay);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtBtnVideo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PlayVideo";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "播放视频";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panelStartTime.ResumeLayout(false);
            this.panelStartTime.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudStartms)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudStartSecond)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudStartMinute)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudEndms)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudEndSecond)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudEndMinute)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudH)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudW)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudX)).EndInit();
            this.gbEasy.ResumeLayout(false);
            this.gbEasy.PerformLayout();
            this.panelTalkList.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Every numeric box shares this Enter handler, which passes the event on to
        /// WindowClass.numericUpDown_Enter.
        /// </summary>
        private void nud_Enter(object sender, EventArgs e)
        {
            WindowClass.numericUpDown_Enter(sender, e);
        }

        /// <summary>
        /// The talk-list editor is visible only while action 3 is selected.
        /// </summary>
        private void rdoTalkList_CheckedChanged(object sender, EventArgs e)
        {
            panelTalkList.Visible = rdoTalkList.Checked;
        }

        private void rdoTime_CheckedChanged(object sender, EventArgs e)
        {
            // One handler on rdoTime covers both buttons of the pair, since its Checked state
            // changes whenever either is picked.
            this.panelStartTime.Enabled = this.rdoTime.Checked;
            this.txtBtnTime.Enabled = !this.rdoTime.Checked;
        }

        /// <summary>
        /// This handler is registered only on rdoXY and toggles literal fields against pickers,
        /// like rdoTime_CheckedChanged.
        /// </summary>
        private void rdoXY_CheckedChanged(object sender, EventArgs e)
        {
            this.nudY.Enabled = this.nudX.Enabled = this.rdoXY.Checked;
            this.txtBtnY.Enabled = this.txtBtnX.Enabled = !this.rdoXY.Checked;
        }

        /// <summary>
        /// This handler is registered only on rdoWH and applies the same literal-versus-picker
        /// switch to width and height.
        /// </summary>
        private void rdoZoom_CheckedChanged(object sender, EventArgs e)
        {
            this.nudH.Enabled = this.nudW.Enabled = this.rdoWH.Checked;
            this.txtBtnH.Enabled = this.txtBtnW.Enabled = !this.rdoWH.Checked;
        }

        /// <summary>
        /// Fills the end time from the duration Windows reports for the chosen file.
        /// </summary>
        private void txtBtnVideo_TextSetOver(object sender, EventArgs e)
        {
            // If the button's text is not an existing file path, the handler returns and the end
            // time is left as it was.
            string filepath = txtBtnVideo.TextEX;
            if (!System.IO.File.Exists(filepath))
                return;
            string dir = Path.GetDirectoryName(filepath);
            string name = Path.GetFileName(filepath);
            FileInfo fileInfo = new FileInfo(filepath);
            // Shell32 COM lookup: open the containing folder as a shell namespace, then find the
            // file inside it by name.
            ShellClass sh = new ShellClass();
            Folder items = sh.NameSpace(dir);
            FolderItem item = items.ParseName(name);
            // Column -1 gives the item's summary text. The first h:mm:ss in it is taken as the
            // duration.
            string pattern = @"\d:\d{2}:\d{2}";
            Regex rg = new Regex(pattern);
            Match m = rg.Match(items.GetDetailsOf(item, -1));
            if (m != null)
            {
                string[] time = m.Value.Split(new char[] { ':' });
                // When nothing matches, Value is empty and splits into one element, so the end
                // time stays as it was.
                if (time != null && time.Length > 2)
                {
                    // "0:03:25" sets 3 min 25 s. The millisecond field is left unchanged.
                    nudEndMinute.Value = Convert.ToInt32(time[1]);
                    nudEndSecond.Value = Convert.ToInt32(time[2]);
                }
            }

        }


    }
}
