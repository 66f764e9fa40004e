namespace MelvoBex.Dialog._11
{
    partial class MakePack_New
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MakePack_New));
            this.panel_TabSelect = new System.Windows.Forms.Panel();
            this.label_tab2 = new System.Windows.Forms.Label();
            this.label_tab1 = new System.Windows.Forms.Label();
            this.label_tab0 = new System.Windows.Forms.Label();
            this.panelClose = new System.Windows.Forms.Panel();
            this.panel_Check = new System.Windows.Forms.Panel();
            this.label20 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.image = new System.Windows.Forms.DataGridViewImageColumn();
            this.file = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.msg = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mapID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.itemIndex = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.timerUpFile = new System.Windows.Forms.Timer(this.components);
            this.label7 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.lab_Explain = new System.Windows.Forms.Label();
            this.cboActivity = new System.Windows.Forms.ComboBox();
            this.rabNo = new System.Windows.Forms.RadioButton();
            this.rabYes = new System.Windows.Forms.RadioButton();
            this.panel_Contribute = new System.Windows.Forms.Panel();
            this.panelTag = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label12 = new System.Windows.Forms.Label();
            this.cboBookFrom = new System.Windows.Forms.ComboBox();
            this.rabNoBook = new System.Windows.Forms.RadioButton();
            this.lblBook = new System.Windows.Forms.Label();
            this.lblBookTip = new System.Windows.Forms.Label();
            this.lblBookForm = new System.Windows.Forms.Label();
            this.rabYesBook = new System.Windows.Forms.RadioButton();
            this.cboBooks = new System.Windows.Forms.ComboBox();
            this.label18 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.checkLabel = new System.Windows.Forms.Label();
            this.bmIsRightPanel = new System.Windows.Forms.Panel();
            this.signEncodeText = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.panelCheckedTag = new System.Windows.Forms.Panel();
            this.panelTagBorder = new System.Windows.Forms.Panel();
            this.labelCancel = new System.Windows.Forms.Label();
            this.labelOk = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.panelWorlds = new System.Windows.Forms.Panel();
            this.worldText5 = new MelvoBex.Control.WorldText();
            this.worldText6 = new MelvoBex.Control.WorldText();
            this.worldText2 = new MelvoBex.Control.WorldText();
            this.worldText4 = new MelvoBex.Control.WorldText();
            this.worldText1 = new MelvoBex.Control.WorldText();
            this.worldText3 = new MelvoBex.Control.WorldText();
            this.toolTipCheck = new System.Windows.Forms.ToolTip(this.components);
            this.label24 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.rab_Yes = new System.Windows.Forms.RadioButton();
            this.rab_No = new System.Windows.Forms.RadioButton();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.progressBar_Upload = new System.Windows.Forms.ProgressBar();
            this.label_UploadRate = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.lblPublish = new System.Windows.Forms.Label();
            this.panelTextMessage = new System.Windows.Forms.Panel();
            this.lblMessage = new System.Windows.Forms.Label();
            this.lblOpenGame = new System.Windows.Forms.Label();
            this.cboSavePublish = new System.Windows.Forms.CheckBox();
            this.label19 = new System.Windows.Forms.Label();
            this.lblDefault = new System.Windows.Forms.Label();
            this.panelWebBorder = new System.Windows.Forms.Panel();
            this.btnWeb = new System.Windows.Forms.Button();
            this.lblWeb = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.txtUpdateLog = new System.Windows.Forms.TextBox();
            this.label21 = new System.Windows.Forms.Label();
            this.nudFlowerCount = new System.Windows.Forms.NumericUpDown();
            this.lblFlowerWarning = new System.Windows.Forms.Label();
            this.lblFlowersInfo = new System.Windows.Forms.Label();
            this.lblCopyUrl = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.lblVerLockMsg = new System.Windows.Forms.Label();
            this.panel_Pack = new System.Windows.Forms.Panel();
            this.panel_TabSelect.SuspendLayout();
            this.panel_Check.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.panel_Contribute.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panelWorlds.SuspendLayout();
            this.panelTextMessage.SuspendLayout();
            this.panelWebBorder.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudFlowerCount)).BeginInit();
            this.panel_Pack.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel_TabSelect
            // 
            this.panel_TabSelect.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.panel_TabSelect.BackColor = System.Drawing.Color.FromArgb(63, 67, 70);
            this.panel_TabSelect.Controls.Add(this.label_tab2);
            this.panel_TabSelect.Controls.Add(this.label_tab1);
            this.panel_TabSelect.Controls.Add(this.label_tab0);
            this.panel_TabSelect.Controls.Add(this.panelClose);
            this.panel_TabSelect.Location = new System.Drawing.Point(0, 0);
            this.panel_TabSelect.Margin = new System.Windows.Forms.Padding(0);
            this.panel_TabSelect.Name = "panel_TabSelect";
            this.panel_TabSelect.Size = new System.Drawing.Size(685, 58);
            this.panel_TabSelect.TabIndex = 1;
            this.panel_TabSelect.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panelBtn_MouseDown);
            // 
            // label_tab2
            // 
            this.label_tab2.BackColor = System.Drawing.Color.Transparent;
            this.label_tab2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.label_tab2.Font = new System.Drawing.Font("黑体", 14F, System.Drawing.FontStyle.Bold);
            this.label_tab2.ForeColor = System.Drawing.Color.FromArgb(193, 194, 195);
            this.label_tab2.Location = new System.Drawing.Point(344, 0);
            this.label_tab2.Margin = new System.Windows.Forms.Padding(0);
            this.label_tab2.Name = "label_tab2";
            this.label_tab2.Size = new System.Drawing.Size(172, 58);
            this.label_tab2.TabIndex = 2;
            this.label_tab2.Text = "内容检查";
            this.label_tab2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.label_tab2.Click += new System.EventHandler(this.TabClick);
            // 
            // label_tab1
            // 
            this.label_tab1.BackColor = System.Drawing.Color.Transparent;
            this.label_tab1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.label_tab1.Font = new System.Drawing.Font("黑体", 14F, System.Drawing.FontStyle.Bold);
            this.label_tab1.ForeColor = System.Drawing.Color.FromArgb(193, 194, 195);
            this.label_tab1.Location = new System.Drawing.Point(172, 0);
            this.label_tab1.Margin = new System.Windows.Forms.Padding(0);
            this.label_tab1.Name = "label_tab1";
            this.label_tab1.Size = new System.Drawing.Size(172, 58);
            this.label_tab1.TabIndex = 1;
            this.label_tab1.Text = "投稿详情";
            this.label_tab1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.label_tab1.Click += new System.EventHandler(this.TabClick);
            // 
            // label_tab0
            // 
            this.label_tab0.BackColor = System.Drawing.Color.FromArgb(255, 172, 40);
            this.label_tab0.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.label_tab0.Font = new System.Drawing.Font("黑体", 14F, System.Drawing.FontStyle.Bold);
            this.label_tab0.ForeColor = System.Drawing.Color.White;
            this.label_tab0.Location = new System.Drawing.Point(0, 0);
            this.label_tab0.Margin = new System.Windows.Forms.Padding(0);
            this.label_tab0.Name = "label_tab0";
            this.label_tab0.Size = new System.Drawing.Size(172, 58);
            this.label_tab0.TabIndex = 0;
            this.label_tab0.Text = "发布";
            this.label_tab0.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.label_tab0.Click += new System.EventHandler(this.TabClick);
            // 
            // panelClose
            // 
            this.panelClose.Location = new System.Drawing.Point(655, 2);
            this.panelClose.Name = "panelClose";
            this.panelClose.Size = new System.Drawing.Size(25, 25);
            this.panelClose.TabIndex = 5;
            this.panelClose.Paint += new System.Windows.Forms.PaintEventHandler(this.panelClose_Paint);
            this.panelClose.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panelClose_MouseClick);
            // 
            // panel_Check
            // 
            this.panel_Check.BackColor = System.Drawing.Color.FromArgb(247, 248, 250);
            this.panel_Check.Controls.Add(this.label20);
            this.panel_Check.Controls.Add(this.label11);
            this.panel_Check.Controls.Add(this.label4);
            this.panel_Check.Controls.Add(this.label10);
            this.panel_Check.Controls.Add(this.dataGridView1);
            this.panel_Check.Location = new System.Drawing.Point(0, 58);
            this.panel_Check.Margin = new System.Windows.Forms.Padding(0);
            this.panel_Check.Name = "panel_Check";
            this.panel_Check.Size = new System.Drawing.Size(685, 622);
            this.panel_Check.TabIndex = 4;
            this.panel_Check.Visible = false;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Font = new System.Drawing.Font("黑体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label20.ForeColor = System.Drawing.Color.FromArgb(43, 43, 43);
            this.label20.Location = new System.Drawing.Point(17, 586);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(154, 14);
            this.label20.TabIndex = 20;
            this.label20.Text = "*双击定位或打开文件夹";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("黑体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label11.ForeColor = System.Drawing.Color.FromArgb(43, 43, 43);
            this.label11.Location = new System.Drawing.Point(17, 566);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(266, 14);
            this.label11.TabIndex = 19;
            this.label11.Text = "黄色为警告，非必须改正，不影响发布~3~";
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("黑体", 12F);
            this.label4.ForeColor = System.Drawing.Color.FromArgb(43, 43, 43);
            this.label4.Image = MelvoBex.Properties.Resources.iserror;
            this.label4.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label4.Location = new System.Drawing.Point(20, 30);
            this.label4.Margin = new System.Windows.Forms.Padding(0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(118, 20);
            this.label4.TabIndex = 17;
            this.label4.Text = "    内容检查";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("黑体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label10.ForeColor = System.Drawing.Color.FromArgb(43, 43, 43);
            this.label10.Location = new System.Drawing.Point(17, 546);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(196, 14);
            this.label10.TabIndex = 18;
            this.label10.Text = "红色为错误，一定要改正呢~3~";
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(249, 249, 249);
            dataGridViewCellStyle1.Font = new System.Drawing.Font("黑体", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.FromArgb(43, 43, 43);
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.MenuHighlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.White;
            this.dataGridView1.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView1.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dataGridView1.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dataGridView1.BackgroundColor = System.Drawing.Color.White;
            this.dataGridView1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dataGridView1.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(130, 130, 130);
            dataGridViewCellStyle2.Font = new System.Drawing.Font("黑体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(130, 130, 130);
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridView1.ColumnHeadersHeight = 35;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.image,
            this.file,
            this.msg,
            this.mapID,
            this.itemIndex});
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("黑体", 9F);
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.DefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridView1.EnableHeadersVisualStyles = false;
            this.dataGridView1.GridColor = System.Drawing.SystemColors.Control;
            this.dataGridView1.Location = new System.Drawing.Point(20, 70);
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.RowTemplate.Height = 35;
            this.dataGridView1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new System.Drawing.Size(645, 445);
            this.dataGridView1.TabIndex = 15;
            this.dataGridView1.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellDoubleClick);
            this.dataGridView1.CellMouseEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_MouseEnter);
            this.dataGridView1.CellMouseLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_MouseLeave);
            // 
            // image
            // 
            this.image.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.image.DataPropertyName = "image";
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("黑体", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.Color.FromArgb(43, 43, 43);
            dataGridViewCellStyle4.NullValue = null;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.MenuHighlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.image.DefaultCellStyle = dataGridViewCellStyle4;
            this.image.DividerWidth = 1;
            this.image.HeaderText = " ";
            this.image.Name = "image";
            this.image.ReadOnly = true;
            this.image.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.image.Width = 35;
            // 
            // file
            // 
            this.file.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.file.DataPropertyName = "file";
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle5.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("黑体", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle5.ForeColor = System.Drawing.Color.FromArgb(43, 43, 43);
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.SystemColors.MenuHighlight;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.file.DefaultCellStyle = dataGridViewCellStyle5;
            this.file.DividerWidth = 1;
            this.file.HeaderText = "文件路径或剧情事件名称";
            this.file.Name = "file";
            this.file.ReadOnly = true;
            this.file.Width = 237;
            // 
            // msg
            // 
            this.msg.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.msg.DataPropertyName = "msg";
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle6.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle6.Font = new System.Drawing.Font("黑体", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle6.ForeColor = System.Drawing.Color.FromArgb(43, 43, 43);
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.SystemColors.MenuHighlight;
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.msg.DefaultCellStyle = dataGridViewCellStyle6;
            this.msg.DividerWidth = 1;
            this.msg.HeaderText = "错误信息";
            this.msg.Name = "msg";
            this.msg.ReadOnly = true;
            this.msg.Width = 200;
            // 
            // mapID
            // 
            this.mapID.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.mapID.DataPropertyName = "mapId";
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle7.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle7.Font = new System.Drawing.Font("黑体", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle7.ForeColor = System.Drawing.Color.FromArgb(43, 43, 43);
            dataGridViewCellStyle7.SelectionBackColor = System.Drawing.SystemColors.MenuHighlight;
            dataGridViewCellStyle7.SelectionForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle7.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.mapID.DefaultCellStyle = dataGridViewCellStyle7;
            this.mapID.DividerWidth = 1;
            this.mapID.HeaderText = "所在剧情";
            this.mapID.Name = "mapID";
            this.mapID.ReadOnly = true;
            this.mapID.Width = 105;
            // 
            // itemIndex
            // 
            this.itemIndex.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.itemIndex.DataPropertyName = "itemIndex";
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle8.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle8.Font = new System.Drawing.Font("黑体", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle8.ForeColor = System.Drawing.Color.FromArgb(43, 43, 43);
            dataGridViewCellStyle8.SelectionBackColor = System.Drawing.SystemColors.MenuHighlight;
            dataGridViewCellStyle8.SelectionForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle8.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.itemIndex.DefaultCellStyle = dataGridViewCellStyle8;
            this.itemIndex.DividerWidth = 1;
            this.itemIndex.HeaderText = "位置";
            this.itemIndex.Name = "itemIndex";
            this.itemIndex.ReadOnly = true;
            this.itemIndex.Width = 70;
            // 
            // timerUpFile
            // 
            this.timerUpFile.Tick += new System.EventHandler(this.timerUpFile_Tick);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("黑体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label7.ForeColor = System.Drawing.Color.FromArgb(43, 43, 43);
            this.label7.Location = new System.Drawing.Point(19, 245);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(88, 16);
            this.label7.TabIndex = 24;
            this.label7.Text = "所属活动：";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("黑体", 12F);
            this.label9.ForeColor = System.Drawing.Color.FromArgb(43, 43, 43);
            this.label9.Location = new System.Drawing.Point(20, 26);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(88, 16);
            this.label9.TabIndex = 20;
            this.label9.Text = "所属大类：";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("黑体", 9F);
            this.label6.ForeColor = System.Drawing.Color.Gray;
            this.label6.Location = new System.Drawing.Point(240, 572);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(185, 12);
            this.label6.TabIndex = 27;
            this.label6.Text = "（填写完整会有助于快速过审哦）";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label5.ForeColor = System.Drawing.Color.Red;
            this.label5.Location = new System.Drawing.Point(109, 19);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(0, 14);
            this.label5.TabIndex = 28;
            this.label5.Visible = false;
            // 
            // lab_Explain
            // 
            this.lab_Explain.AutoSize = true;
            this.lab_Explain.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lab_Explain.Font = new System.Drawing.Font("黑体", 12F);
            this.lab_Explain.ForeColor = System.Drawing.Color.FromArgb(43, 43, 43);
            this.lab_Explain.Location = new System.Drawing.Point(126, 570);
            this.lab_Explain.Name = "lab_Explain";
            this.lab_Explain.Size = new System.Drawing.Size(104, 16);
            this.lab_Explain.TabIndex = 30;
            this.lab_Explain.Text = "【查看说明】";
            this.lab_Explain.Click += new System.EventHandler(this.lab_Explain_Click);
            // 
            // cboActivity
            // 
            this.cboActivity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboActivity.Font = new System.Drawing.Font("黑体", 12F);
            this.cboActivity.ForeColor = System.Drawing.Color.FromArgb(43, 43, 43);
            this.cboActivity.FormattingEnabled = true;
            this.cboActivity.Items.AddRange(new object[] {
            "无"});
            this.cboActivity.Location = new System.Drawing.Point(125, 241);
            this.cboActivity.Name = "cboActivity";
            this.cboActivity.Size = new System.Drawing.Size(200, 24);
            this.cboActivity.TabIndex = 22;
            this.cboActivity.TextChanged += new System.EventHandler(this.cboActivity_TextChanged);
            // 
            // rabNo
            // 
            this.rabNo.AutoSize = true;
            this.rabNo.Checked = true;
            this.rabNo.Font = new System.Drawing.Font("黑体", 12F);
            this.rabNo.ForeColor = System.Drawing.Color.FromArgb(43, 43, 43);
            this.rabNo.Location = new System.Drawing.Point(228, 217);
            this.rabNo.Name = "rabNo";
            this.rabNo.Size = new System.Drawing.Size(74, 20);
            this.rabNo.TabIndex = 6;
            this.rabNo.TabStop = true;
            this.rabNo.Text = "更新中";
            this.rabNo.UseVisualStyleBackColor = true;
            // 
            // rabYes
            // 
            this.rabYes.AutoSize = true;
            this.rabYes.Font = new System.Drawing.Font("黑体", 12F);
            this.rabYes.ForeColor = System.Drawing.Color.FromArgb(43, 43, 43);
            this.rabYes.Location = new System.Drawing.Point(129, 217);
            this.rabYes.Name = "rabYes";
            this.rabYes.Size = new System.Drawing.Size(74, 20);
            this.rabYes.TabIndex = 5;
            this.rabYes.Text = "已完结";
            this.rabYes.UseVisualStyleBackColor = true;
            // 
            // panel_Contribute
            // 
            this.panel_Contribute.BackColor = System.Drawing.Color.FromArgb(247, 248, 250);
            this.panel_Contribute.Controls.Add(this.panelTag);
            this.panel_Contribute.Controls.Add(this.panel1);
            this.panel_Contribute.Controls.Add(this.label18);
            this.panel_Contribute.Controls.Add(this.label17);
            this.panel_Contribute.Controls.Add(this.checkLabel);
            this.panel_Contribute.Controls.Add(this.bmIsRightPanel);
            this.panel_Contribute.Controls.Add(this.signEncodeText);
            this.panel_Contribute.Controls.Add(this.label15);
            this.panel_Contribute.Controls.Add(this.panelCheckedTag);
            this.panel_Contribute.Controls.Add(this.panelTagBorder);
            this.panel_Contribute.Controls.SetChildIndex(this.panelTagBorder, 1);   // just behind panelTag: under Mono a click at a tag box reaches the box (BringToFront of panelTag, already first, would not restack)
            this.panel_Contribute.Controls.Add(this.labelCancel);
            this.panel_Contribute.Controls.Add(this.labelOk);
            this.panel_Contribute.Controls.Add(this.label14);
            this.panel_Contribute.Controls.Add(this.rabYes);
            this.panel_Contribute.Controls.Add(this.rabNo);
            this.panel_Contribute.Controls.Add(this.label13);
            this.panel_Contribute.Controls.Add(this.panelWorlds);
            this.panel_Contribute.Controls.Add(this.cboActivity);
            this.panel_Contribute.Controls.Add(this.lab_Explain);
            this.panel_Contribute.Controls.Add(this.label5);
            this.panel_Contribute.Controls.Add(this.label6);
            this.panel_Contribute.Controls.Add(this.label9);
            this.panel_Contribute.Controls.Add(this.label7);
            this.panel_Contribute.Location = new System.Drawing.Point(0, 57);
            this.panel_Contribute.Margin = new System.Windows.Forms.Padding(0);
            this.panel_Contribute.Name = "panel_Contribute";
            this.panel_Contribute.Size = new System.Drawing.Size(685, 622);
            this.panel_Contribute.TabIndex = 3;
            this.panel_Contribute.Visible = false;
            // 
            // panelTag
            // 
            this.panelTag.AutoScroll = true;
            this.panelTag.Location = new System.Drawing.Point(128, 351);
            this.panelTag.Name = "panelTag";
            this.panelTag.Size = new System.Drawing.Size(533, 175);
            this.panelTag.TabIndex = 48;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label12);
            this.panel1.Controls.Add(this.cboBookFrom);
            this.panel1.Controls.Add(this.rabNoBook);
            this.panel1.Controls.Add(this.lblBook);
            this.panel1.Controls.Add(this.lblBookTip);
            this.panel1.Controls.Add(this.lblBookForm);
            this.panel1.Controls.Add(this.rabYesBook);
            this.panel1.Controls.Add(this.cboBooks);
            this.panel1.Location = new System.Drawing.Point(13, 293);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(657, 57);
            this.panel1.TabIndex = 66;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Font = new System.Drawing.Font("黑体", 12F);
            this.label12.ForeColor = System.Drawing.Color.FromArgb(43, 43, 43);
            this.label12.Location = new System.Drawing.Point(6, 4);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(88, 16);
            this.label12.TabIndex = 68;
            this.label12.Text = "源自小说：";
            // 
            // cboBookFrom
            // 
            this.cboBookFrom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboBookFrom.Enabled = false;
            this.cboBookFrom.Font = new System.Drawing.Font("黑体", 12F);
            this.cboBookFrom.ForeColor = System.Drawing.Color.FromArgb(43, 43, 43);
            this.cboBookFrom.FormattingEnabled = true;
            this.cboBookFrom.Items.AddRange(new object[] {
            "无"});
            this.cboBookFrom.Location = new System.Drawing.Point(112, 28);
            this.cboBookFrom.Name = "cboBookFrom";
            this.cboBookFrom.Size = new System.Drawing.Size(200, 24);
            this.cboBookFrom.TabIndex = 65;
            this.cboBookFrom.SelectedIndexChanged += new System.EventHandler(this.cboBookFrom_SelectedIndexChanged);
            // 
            // rabNoBook
            // 
            this.rabNoBook.AutoSize = true;
            this.rabNoBook.Checked = true;
            this.rabNoBook.Font = new System.Drawing.Font("黑体", 12F);
            this.rabNoBook.Location = new System.Drawing.Point(218, 2);
            this.rabNoBook.Name = "rabNoBook";
            this.rabNoBook.Size = new System.Drawing.Size(42, 20);
            this.rabNoBook.TabIndex = 61;
            this.rabNoBook.TabStop = true;
            this.rabNoBook.Text = "否";
            this.rabNoBook.UseVisualStyleBackColor = true;
            // 
            // lblBook
            // 
            this.lblBook.AutoSize = true;
            this.lblBook.Font = new System.Drawing.Font("黑体", 12F);
            this.lblBook.ForeColor = System.Drawing.Color.DarkGray;
            this.lblBook.Location = new System.Drawing.Point(346, 30);
            this.lblBook.Name = "lblBook";
            this.lblBook.Size = new System.Drawing.Size(88, 16);
            this.lblBook.TabIndex = 66;
            this.lblBook.Text = "书    名：";
            // 
            // lblBookTip
            // 
            this.lblBookTip.AutoSize = true;
            this.lblBookTip.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblBookTip.Font = new System.Drawing.Font("黑体", 9F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblBookTip.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.lblBookTip.Location = new System.Drawing.Point(463, 10);
            this.lblBookTip.Name = "lblBookTip";
            this.lblBookTip.Size = new System.Drawing.Size(185, 12);
            this.lblBookTip.TabIndex = 67;
            this.lblBookTip.Text = "点此查看所有正版小说及相关说明";
            this.lblBookTip.Click += new System.EventHandler(this.lblBookTip_Click);
            // 
            // lblBookForm
            // 
            this.lblBookForm.AutoSize = true;
            this.lblBookForm.Font = new System.Drawing.Font("黑体", 12F);
            this.lblBookForm.ForeColor = System.Drawing.Color.DarkGray;
            this.lblBookForm.Location = new System.Drawing.Point(6, 30);
            this.lblBookForm.Name = "lblBookForm";
            this.lblBookForm.Size = new System.Drawing.Size(88, 16);
            this.lblBookForm.TabIndex = 64;
            this.lblBookForm.Text = "版 权 方：";
            // 
            // rabYesBook
            // 
            this.rabYesBook.AutoSize = true;
            this.rabYesBook.Font = new System.Drawing.Font("黑体", 12F);
            this.rabYesBook.Location = new System.Drawing.Point(119, 2);
            this.rabYesBook.Name = "rabYesBook";
            this.rabYesBook.Size = new System.Drawing.Size(42, 20);
            this.rabYesBook.TabIndex = 60;
            this.rabYesBook.Text = "是";
            this.rabYesBook.UseVisualStyleBackColor = true;
            this.rabYesBook.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
            // 
            // cboBooks
            // 
            this.cboBooks.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboBooks.Enabled = false;
            this.cboBooks.Font = new System.Drawing.Font("黑体", 12F);
            this.cboBooks.ForeColor = System.Drawing.Color.FromArgb(43, 43, 43);
            this.cboBooks.FormattingEnabled = true;
            this.cboBooks.Items.AddRange(new object[] {
            "无"});
            this.cboBooks.Location = new System.Drawing.Point(447, 28);
            this.cboBooks.Name = "cboBooks";
            this.cboBooks.Size = new System.Drawing.Size(200, 24);
            this.cboBooks.TabIndex = 63;
            this.cboBooks.SelectedIndexChanged += new System.EventHandler(this.cboBooks_SelectedIndexChanged);
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Font = new System.Drawing.Font("黑体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label18.ForeColor = System.Drawing.Color.DarkGray;
            this.label18.Location = new System.Drawing.Point(19, 271);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(88, 16);
            this.label18.TabIndex = 57;
            this.label18.Text = "报 名 码：";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Font = new System.Drawing.Font("黑体", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label17.ForeColor = System.Drawing.Color.FromArgb(43, 43, 43);
            this.label17.Location = new System.Drawing.Point(420, 273);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(0, 13);
            this.label17.TabIndex = 56;
            // 
            // checkLabel
            // 
            this.checkLabel.Enabled = false;
            this.checkLabel.Font = new System.Drawing.Font("黑体", 12F);
            this.checkLabel.ForeColor = System.Drawing.Color.FromArgb(43, 43, 43);
            this.checkLabel.Location = new System.Drawing.Point(360, 268);
            this.checkLabel.Name = "checkLabel";
            this.checkLabel.Size = new System.Drawing.Size(53, 28);
            this.checkLabel.TabIndex = 55;
            this.checkLabel.Text = "检查";
            this.checkLabel.Click += new System.EventHandler(this.checkButton_Click);
            this.checkLabel.Paint += new System.Windows.Forms.PaintEventHandler(this.checkLabel_Paint);
            this.checkLabel.MouseEnter += new System.EventHandler(this.checkLabel__MouseEnter);
            this.checkLabel.MouseLeave += new System.EventHandler(this.checkLabel__MouseLeave);
            // 
            // bmIsRightPanel
            // 
            this.bmIsRightPanel.Location = new System.Drawing.Point(330, 271);
            this.bmIsRightPanel.Name = "bmIsRightPanel";
            this.bmIsRightPanel.Size = new System.Drawing.Size(19, 19);
            this.bmIsRightPanel.TabIndex = 54;
            this.bmIsRightPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.bmIsRightPanel_paint);
            // 
            // signEncodeText
            // 
            this.signEncodeText.Enabled = false;
            this.signEncodeText.Location = new System.Drawing.Point(125, 269);
            this.signEncodeText.Name = "signEncodeText";
            this.signEncodeText.Size = new System.Drawing.Size(200, 21);
            this.signEncodeText.TabIndex = 53;
            this.signEncodeText.TextChanged += new System.EventHandler(this.baomingText_TextChanged);
            // 
            // label15
            // 
            this.label15.Font = new System.Drawing.Font("黑体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label15.Location = new System.Drawing.Point(19, 544);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(88, 23);
            this.label15.TabIndex = 51;
            this.label15.Text = "已选标签：";
            // 
            // panelCheckedTag
            // 
            this.panelCheckedTag.Location = new System.Drawing.Point(125, 532);
            this.panelCheckedTag.Name = "panelCheckedTag";
            this.panelCheckedTag.Size = new System.Drawing.Size(536, 35);
            this.panelCheckedTag.TabIndex = 50;
            // 
            // panelTagBorder
            // 
            this.panelTagBorder.Location = new System.Drawing.Point(125, 350);
            this.panelTagBorder.Name = "panelTagBorder";
            this.panelTagBorder.Size = new System.Drawing.Size(545, 180);
            this.panelTagBorder.TabIndex = 49;
            this.panelTagBorder.Paint += new System.Windows.Forms.PaintEventHandler(this.paintPanelTextMessage);
            // 
            // labelCancel
            // 
            this.labelCancel.Font = new System.Drawing.Font("黑体", 12F);
            this.labelCancel.ForeColor = System.Drawing.Color.FromArgb(43, 43, 43);
            this.labelCancel.Location = new System.Drawing.Point(577, 574);
            this.labelCancel.Name = "labelCancel";
            this.labelCancel.Size = new System.Drawing.Size(88, 31);
            this.labelCancel.TabIndex = 47;
            this.labelCancel.Text = "取消";
            this.labelCancel.Click += new System.EventHandler(this.btnCancel_Click);
            this.labelCancel.Paint += new System.Windows.Forms.PaintEventHandler(this.btnPaint);
            this.labelCancel.MouseLeave += new System.EventHandler(this.btnMouseLeave);
            this.labelCancel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.btnMouseMove);
            // 
            // labelOk
            // 
            this.labelOk.Font = new System.Drawing.Font("黑体", 12F);
            this.labelOk.ForeColor = System.Drawing.Color.FromArgb(43, 43, 43);
            this.labelOk.Location = new System.Drawing.Point(459, 574);
            this.labelOk.Name = "labelOk";
            this.labelOk.Size = new System.Drawing.Size(88, 31);
            this.labelOk.TabIndex = 46;
            this.labelOk.Text = "确定";
            this.labelOk.Click += new System.EventHandler(this.btnOk_Click);
            this.labelOk.Paint += new System.Windows.Forms.PaintEventHandler(this.btnPaint);
            this.labelOk.MouseLeave += new System.EventHandler(this.btnMouseLeave);
            this.labelOk.MouseMove += new System.Windows.Forms.MouseEventHandler(this.btnMouseMove);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Font = new System.Drawing.Font("黑体", 12F);
            this.label14.ForeColor = System.Drawing.Color.FromArgb(43, 43, 43);
            this.label14.Location = new System.Drawing.Point(19, 350);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(88, 16);
            this.label14.TabIndex = 44;
            this.label14.Text = "标    签：";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Font = new System.Drawing.Font("黑体", 12F);
            this.label13.ForeColor = System.Drawing.Color.FromArgb(43, 43, 43);
            this.label13.Location = new System.Drawing.Point(19, 219);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(88, 16);
            this.label13.TabIndex = 43;
            this.label13.Text = "完    结：";
            // 
            // panelWorlds
            // 
            this.panelWorlds.Controls.Add(this.worldText5);
            this.panelWorlds.Controls.Add(this.worldText6);
            this.panelWorlds.Controls.Add(this.worldText2);
            this.panelWorlds.Controls.Add(this.worldText4);
            this.panelWorlds.Controls.Add(this.worldText1);
            this.panelWorlds.Controls.Add(this.worldText3);
            this.panelWorlds.Location = new System.Drawing.Point(125, 15);
            this.panelWorlds.Name = "panelWorlds";
            this.panelWorlds.Size = new System.Drawing.Size(422, 198);
            this.panelWorlds.TabIndex = 42;
            // 
            // worldText5
            // 
            this.worldText5.BackColor = System.Drawing.Color.FromArgb(247, 248, 250);
            this.worldText5.IsOver = false;
            this.worldText5.IsSelect = false;
            this.worldText5.Location = new System.Drawing.Point(278, 99);
            this.worldText5.Name = "worldText5";
            this.worldText5.Size = new System.Drawing.Size(139, 99);
            this.worldText5.TabIndex = 5;
            // 
            // worldText6
            // 
            this.worldText6.BackColor = System.Drawing.Color.FromArgb(247, 248, 250);
            this.worldText6.IsOver = false;
            this.worldText6.IsSelect = false;
            this.worldText6.Location = new System.Drawing.Point(139, 99);
            this.worldText6.Name = "worldText6";
            this.worldText6.Size = new System.Drawing.Size(139, 99);
            this.worldText6.TabIndex = 4;
            // 
            // worldText2
            // 
            this.worldText2.BackColor = System.Drawing.Color.FromArgb(247, 248, 250);
            this.worldText2.IsOver = false;
            this.worldText2.IsSelect = false;
            this.worldText2.Location = new System.Drawing.Point(0, 99);
            this.worldText2.Name = "worldText2";
            this.worldText2.Size = new System.Drawing.Size(139, 99);
            this.worldText2.TabIndex = 3;
            // 
            // worldText4
            // 
            this.worldText4.BackColor = System.Drawing.Color.FromArgb(247, 248, 250);
            this.worldText4.IsOver = false;
            this.worldText4.IsSelect = false;
            this.worldText4.Location = new System.Drawing.Point(278, 0);
            this.worldText4.Name = "worldText4";
            this.worldText4.Size = new System.Drawing.Size(139, 99);
            this.worldText4.TabIndex = 2;
            // 
            // worldText1
            // 
            this.worldText1.BackColor = System.Drawing.Color.FromArgb(247, 248, 250);
            this.worldText1.IsOver = false;
            this.worldText1.IsSelect = false;
            this.worldText1.Location = new System.Drawing.Point(139, 0);
            this.worldText1.Name = "worldText1";
            this.worldText1.Size = new System.Drawing.Size(139, 99);
            this.worldText1.TabIndex = 1;
            // 
            // worldText3
            // 
            this.worldText3.BackColor = System.Drawing.Color.FromArgb(247, 248, 250);
            this.worldText3.IsOver = false;
            this.worldText3.IsSelect = false;
            this.worldText3.Location = new System.Drawing.Point(0, 0);
            this.worldText3.Name = "worldText3";
            this.worldText3.Size = new System.Drawing.Size(139, 99);
            this.worldText3.TabIndex = 0;
            // 
            // toolTipCheck
            // 
            this.toolTipCheck.OwnerDraw = true;
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Cursor = System.Windows.Forms.Cursors.Hand;
            this.label24.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label24.ForeColor = System.Drawing.Color.Blue;
            this.label24.Location = new System.Drawing.Point(238, 393);
            this.label24.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(17, 12);
            this.label24.TabIndex = 31;
            this.label24.Text = "】";
            this.label24.Click += new System.EventHandler(this.label23_Click);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("黑体", 12F);
            this.label1.ForeColor = System.Drawing.Color.FromArgb(43, 43, 43);
            this.label1.Image = MelvoBex.Properties.Resources.gamepublish;
            this.label1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label1.Location = new System.Drawing.Point(20, 36);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(83, 20);
            this.label1.TabIndex = 0;
            this.label1.Text = "    一闪版发布";
            // 
            // rab_Yes
            // 
            this.rab_Yes.AutoSize = true;
            this.rab_Yes.Checked = true;
            this.rab_Yes.Font = new System.Drawing.Font("黑体", 12F);
            this.rab_Yes.ForeColor = System.Drawing.Color.FromArgb(43, 43, 43);
            this.rab_Yes.Location = new System.Drawing.Point(160, 111);
            this.rab_Yes.Name = "rab_Yes";
            this.rab_Yes.Size = new System.Drawing.Size(74, 20);
            this.rab_Yes.TabIndex = 1;
            this.rab_Yes.TabStop = true;
            this.rab_Yes.Text = "通用版";
            this.rab_Yes.UseVisualStyleBackColor = true;
            this.rab_Yes.CheckedChanged += new System.EventHandler(this.radio_YesOrNo_Checked);
            // 
            // rab_No
            // 
            this.rab_No.AutoSize = true;
            this.rab_No.Font = new System.Drawing.Font("黑体", 12F);
            this.rab_No.ForeColor = System.Drawing.Color.FromArgb(43, 43, 43);
            this.rab_No.Location = new System.Drawing.Point(320, 111);
            this.rab_No.Name = "rab_No";
            this.rab_No.Size = new System.Drawing.Size(74, 20);
            this.rab_No.TabIndex = 2;
            this.rab_No.Text = "测试版";
            this.rab_No.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("黑体", 12F);
            this.label2.ForeColor = System.Drawing.Color.FromArgb(43, 43, 43);
            this.label2.Location = new System.Drawing.Point(58, 173);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(88, 16);
            this.label2.TabIndex = 4;
            this.label2.Text = "素材上传：";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("黑体", 12F);
            this.label3.ForeColor = System.Drawing.Color.FromArgb(43, 43, 43);
            this.label3.Location = new System.Drawing.Point(58, 462);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(88, 16);
            this.label3.TabIndex = 6;
            this.label3.Text = "上传状态：";
            // 
            // progressBar_Upload
            // 
            this.progressBar_Upload.Location = new System.Drawing.Point(160, 176);
            this.progressBar_Upload.Name = "progressBar_Upload";
            this.progressBar_Upload.Size = new System.Drawing.Size(467, 15);
            this.progressBar_Upload.TabIndex = 8;
            // 
            // label_UploadRate
            // 
            this.label_UploadRate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label_UploadRate.Font = new System.Drawing.Font("黑体", 12F);
            this.label_UploadRate.ForeColor = System.Drawing.Color.FromArgb(43, 43, 43);
            this.label_UploadRate.Location = new System.Drawing.Point(565, 191);
            this.label_UploadRate.Name = "label_UploadRate";
            this.label_UploadRate.Size = new System.Drawing.Size(51, 29);
            this.label_UploadRate.TabIndex = 9;
            this.label_UploadRate.Text = "100%";
            this.label_UploadRate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label8
            // 
            this.label8.ForeColor = System.Drawing.Color.LightGray;
            this.label8.Location = new System.Drawing.Point(20, 76);
            this.label8.Margin = new System.Windows.Forms.Padding(0);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(647, 13);
            this.label8.TabIndex = 10;
            this.label8.Text = "-----------------------------------------------------------------------------------------------------------";
            // 
            // lblPublish
            // 
            this.lblPublish.Font = new System.Drawing.Font("黑体", 12F);
            this.lblPublish.ForeColor = System.Drawing.Color.FromArgb(43, 43, 43);
            this.lblPublish.Location = new System.Drawing.Point(542, 565);
            this.lblPublish.Name = "lblPublish";
            this.lblPublish.Size = new System.Drawing.Size(88, 31);
            this.lblPublish.TabIndex = 11;
            this.lblPublish.Text = "发布";
            this.lblPublish.Click += new System.EventHandler(this.btn_Publish_Click);
            this.lblPublish.Paint += new System.Windows.Forms.PaintEventHandler(this.btnPaint);
            this.lblPublish.MouseLeave += new System.EventHandler(this.btnMouseLeave);
            this.lblPublish.MouseMove += new System.Windows.Forms.MouseEventHandler(this.btnMouseMove);
            // 
            // panelTextMessage
            // 
            this.panelTextMessage.Controls.Add(this.lblMessage);
            this.panelTextMessage.Location = new System.Drawing.Point(160, 462);
            this.panelTextMessage.Name = "panelTextMessage";
            this.panelTextMessage.Size = new System.Drawing.Size(476, 80);
            this.panelTextMessage.TabIndex = 7;
            this.panelTextMessage.Paint += new System.Windows.Forms.PaintEventHandler(this.paintPanelTagBorder);
            // 
            // lblMessage
            // 
            this.lblMessage.Font = new System.Drawing.Font("黑体", 11F);
            this.lblMessage.ForeColor = System.Drawing.Color.FromArgb(43, 43, 43);
            this.lblMessage.Location = new System.Drawing.Point(1, 1);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(467, 76);
            this.lblMessage.TabIndex = 0;
            // 
            // lblOpenGame
            // 
            this.lblOpenGame.Font = new System.Drawing.Font("黑体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblOpenGame.ForeColor = System.Drawing.Color.FromArgb(43, 43, 43);
            this.lblOpenGame.Location = new System.Drawing.Point(162, 565);
            this.lblOpenGame.Name = "lblOpenGame";
            this.lblOpenGame.Size = new System.Drawing.Size(88, 31);
            this.lblOpenGame.TabIndex = 13;
            this.lblOpenGame.Text = "打开";
            this.lblOpenGame.Click += new System.EventHandler(this.btnOpenGame_Click);
            this.lblOpenGame.Paint += new System.Windows.Forms.PaintEventHandler(this.btnPaint);
            this.lblOpenGame.MouseLeave += new System.EventHandler(this.btnMouseLeave);
            this.lblOpenGame.MouseMove += new System.Windows.Forms.MouseEventHandler(this.btnMouseMove);
            // 
            // cboSavePublish
            // 
            this.cboSavePublish.AutoSize = true;
            this.cboSavePublish.Font = new System.Drawing.Font("黑体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cboSavePublish.ForeColor = System.Drawing.Color.FromArgb(43, 43, 43);
            this.cboSavePublish.Location = new System.Drawing.Point(480, 111);
            this.cboSavePublish.Name = "cboSavePublish";
            this.cboSavePublish.Size = new System.Drawing.Size(91, 20);
            this.cboSavePublish.TabIndex = 3;
            this.cboSavePublish.Text = "安全打包";
            this.cboSavePublish.UseVisualStyleBackColor = true;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Font = new System.Drawing.Font("黑体", 12F);
            this.label19.ForeColor = System.Drawing.Color.FromArgb(43, 43, 43);
            this.label19.Location = new System.Drawing.Point(42, 421);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(104, 16);
            this.label19.TabIndex = 15;
            this.label19.Text = "缩略图封面：";
            // 
            // lblDefault
            // 
            this.lblDefault.Font = new System.Drawing.Font("黑体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblDefault.ForeColor = System.Drawing.Color.FromArgb(43, 43, 43);
            this.lblDefault.Location = new System.Drawing.Point(540, 416);
            this.lblDefault.Name = "lblDefault";
            this.lblDefault.Size = new System.Drawing.Size(88, 31);
            this.lblDefault.TabIndex = 20;
            this.lblDefault.Text = "默认";
            this.lblDefault.Click += new System.EventHandler(this.lblDefault_Click);
            this.lblDefault.Paint += new System.Windows.Forms.PaintEventHandler(this.btnPaint);
            this.lblDefault.MouseLeave += new System.EventHandler(this.btnMouseLeave);
            this.lblDefault.MouseMove += new System.Windows.Forms.MouseEventHandler(this.btnMouseMove);
            // 
            // panelWebBorder
            // 
            this.panelWebBorder.Controls.Add(this.btnWeb);
            this.panelWebBorder.Controls.Add(this.lblWeb);
            this.panelWebBorder.Font = new System.Drawing.Font("黑体", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.panelWebBorder.ForeColor = System.Drawing.Color.FromArgb(43, 43, 43);
            this.panelWebBorder.Location = new System.Drawing.Point(160, 416);
            this.panelWebBorder.Name = "panelWebBorder";
            this.panelWebBorder.Size = new System.Drawing.Size(378, 33);
            this.panelWebBorder.TabIndex = 6;
            this.panelWebBorder.Paint += new System.Windows.Forms.PaintEventHandler(this.panelWebBorder_paint);
            // 
            // btnWeb
            // 
            this.btnWeb.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnWeb.Font = new System.Drawing.Font("宋体", 5.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnWeb.Location = new System.Drawing.Point(353, 4);
            this.btnWeb.Name = "btnWeb";
            this.btnWeb.Size = new System.Drawing.Size(21, 21);
            this.btnWeb.TabIndex = 6;
            this.btnWeb.Text = "...";
            this.btnWeb.UseVisualStyleBackColor = true;
            this.btnWeb.Click += new System.EventHandler(this.btnWeb_Click);
            // 
            // lblWeb
            // 
            this.lblWeb.Location = new System.Drawing.Point(1, 1);
            this.lblWeb.Name = "lblWeb";
            this.lblWeb.Size = new System.Drawing.Size(373, 25);
            this.lblWeb.TabIndex = 0;
            this.lblWeb.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Font = new System.Drawing.Font("黑体", 12F);
            this.label16.ForeColor = System.Drawing.Color.FromArgb(43, 43, 43);
            this.label16.Location = new System.Drawing.Point(58, 224);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(88, 16);
            this.label16.TabIndex = 22;
            this.label16.Text = "更新日志：";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.txtUpdateLog);
            this.panel2.Location = new System.Drawing.Point(159, 223);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(476, 120);
            this.panel2.TabIndex = 4;
            this.panel2.Paint += new System.Windows.Forms.PaintEventHandler(this.paintPanelUpdateLog);
            // 
            // txtUpdateLog
            // 
            this.txtUpdateLog.BackColor = System.Drawing.Color.White;
            this.txtUpdateLog.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtUpdateLog.Font = new System.Drawing.Font("黑体", 11F);
            this.txtUpdateLog.ForeColor = System.Drawing.Color.Gray;
            this.txtUpdateLog.Location = new System.Drawing.Point(1, 1);
            this.txtUpdateLog.Multiline = true;
            this.txtUpdateLog.Name = "txtUpdateLog";
            this.txtUpdateLog.Size = new System.Drawing.Size(467, 114);
            this.txtUpdateLog.TabIndex = 5;
            this.txtUpdateLog.Tag = "请输入本次更新日志，日志内容会展示给用户。";
            this.txtUpdateLog.Text = "请输入本次更新日志，日志内容会展示给用户。";
            this.txtUpdateLog.Enter += new System.EventHandler(this.txtUpdateLog_Enter);
            this.txtUpdateLog.Leave += new System.EventHandler(this.txtUpdateLog_Leave);
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Font = new System.Drawing.Font("黑体", 12F);
            this.label21.ForeColor = System.Drawing.Color.FromArgb(43, 43, 43);
            this.label21.Location = new System.Drawing.Point(58, 365);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(88, 16);
            this.label21.TabIndex = 24;
            this.label21.Text = "总鲜花数：";
            // 
            // nudFlowerCount
            // 
            this.nudFlowerCount.Location = new System.Drawing.Point(159, 363);
            this.nudFlowerCount.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.nudFlowerCount.Name = "nudFlowerCount";
            this.nudFlowerCount.Size = new System.Drawing.Size(53, 21);
            this.nudFlowerCount.TabIndex = 5;
            this.nudFlowerCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nudFlowerCount.Enter += new System.EventHandler(this.nudFlowerCount_Enter);
            // 
            // lblFlowerWarning
            // 
            this.lblFlowerWarning.AutoSize = true;
            this.lblFlowerWarning.ForeColor = System.Drawing.Color.Red;
            this.lblFlowerWarning.Location = new System.Drawing.Point(221, 367);
            this.lblFlowerWarning.Name = "lblFlowerWarning";
            this.lblFlowerWarning.Size = new System.Drawing.Size(287, 12);
            this.lblFlowerWarning.TabIndex = 26;
            this.lblFlowerWarning.Text = "*您作品里的鲜花数有修改，请确保此鲜花数正确哦。";
            this.lblFlowerWarning.Visible = false;
            // 
            // lblFlowersInfo
            // 
            this.lblFlowersInfo.AutoSize = true;
            this.lblFlowersInfo.ForeColor = System.Drawing.Color.Blue;
            this.lblFlowersInfo.Location = new System.Drawing.Point(221, 367);
            this.lblFlowersInfo.Name = "lblFlowersInfo";
            this.lblFlowersInfo.Size = new System.Drawing.Size(383, 12);
            this.lblFlowersInfo.TabIndex = 27;
            this.lblFlowersInfo.Text = "*请根据作品内设置鲜花条件或商城，设置需要解锁全部剧情的鲜花数。";
            this.lblFlowersInfo.Visible = false;
            // 
            // lblCopyUrl
            // 
            this.lblCopyUrl.Font = new System.Drawing.Font("黑体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblCopyUrl.ForeColor = System.Drawing.Color.FromArgb(43, 43, 43);
            this.lblCopyUrl.Location = new System.Drawing.Point(256, 564);
            this.lblCopyUrl.Name = "lblCopyUrl";
            this.lblCopyUrl.Size = new System.Drawing.Size(88, 31);
            this.lblCopyUrl.TabIndex = 28;
            this.lblCopyUrl.Text = "复制地址";
            this.lblCopyUrl.Click += new System.EventHandler(this.lblCopyUrl_Click);
            this.lblCopyUrl.Paint += new System.Windows.Forms.PaintEventHandler(this.btnPaint);
            this.lblCopyUrl.MouseLeave += new System.EventHandler(this.btnMouseLeave);
            this.lblCopyUrl.MouseMove += new System.Windows.Forms.MouseEventHandler(this.btnMouseMove);
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Cursor = System.Windows.Forms.Cursors.Hand;
            this.label22.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label22.ForeColor = System.Drawing.Color.Blue;
            this.label22.Location = new System.Drawing.Point(153, 393);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(17, 12);
            this.label22.TabIndex = 29;
            this.label22.Text = "【";
            this.label22.Click += new System.EventHandler(this.label23_Click);
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Cursor = System.Windows.Forms.Cursors.Hand;
            this.label23.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label23.ForeColor = System.Drawing.Color.Blue;
            this.label23.Location = new System.Drawing.Point(165, 393);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(77, 12);
            this.label23.TabIndex = 30;
            this.label23.Text = "作品定价指南";
            this.label23.Click += new System.EventHandler(this.label23_Click);
            // 
            // lblVerLockMsg
            // 
            this.lblVerLockMsg.AutoSize = true;
            this.lblVerLockMsg.BackColor = System.Drawing.Color.Transparent;
            this.lblVerLockMsg.ForeColor = System.Drawing.Color.Red;
            this.lblVerLockMsg.Location = new System.Drawing.Point(176, 145);
            this.lblVerLockMsg.Name = "lblVerLockMsg";
            this.lblVerLockMsg.Size = new System.Drawing.Size(281, 12);
            this.lblVerLockMsg.TabIndex = 32;
            this.lblVerLockMsg.Text = "经典作品无法更新线上版本，如有需要请联系编辑。";
            this.lblVerLockMsg.Visible = false;
            // 
            // panel_Pack
            // 
            this.panel_Pack.BackColor = System.Drawing.Color.FromArgb(247, 248, 250);
            this.panel_Pack.Controls.Add(this.lblVerLockMsg);
            this.panel_Pack.Controls.Add(this.label23);
            this.panel_Pack.Controls.Add(this.label22);
            this.panel_Pack.Controls.Add(this.lblCopyUrl);
            this.panel_Pack.Controls.Add(this.lblFlowersInfo);
            this.panel_Pack.Controls.Add(this.lblFlowerWarning);
            this.panel_Pack.Controls.Add(this.nudFlowerCount);
            this.panel_Pack.Controls.Add(this.label21);
            this.panel_Pack.Controls.Add(this.panel2);
            this.panel_Pack.Controls.Add(this.label16);
            this.panel_Pack.Controls.Add(this.panelWebBorder);
            this.panel_Pack.Controls.Add(this.lblDefault);
            this.panel_Pack.Controls.Add(this.label19);
            this.panel_Pack.Controls.Add(this.cboSavePublish);
            this.panel_Pack.Controls.Add(this.lblOpenGame);
            this.panel_Pack.Controls.Add(this.panelTextMessage);
            this.panel_Pack.Controls.Add(this.lblPublish);
            this.panel_Pack.Controls.Add(this.label8);
            this.panel_Pack.Controls.Add(this.label_UploadRate);
            this.panel_Pack.Controls.Add(this.progressBar_Upload);
            this.panel_Pack.Controls.Add(this.label3);
            this.panel_Pack.Controls.Add(this.label2);
            this.panel_Pack.Controls.Add(this.rab_No);
            this.panel_Pack.Controls.Add(this.rab_Yes);
            this.panel_Pack.Controls.Add(this.label1);
            this.panel_Pack.Controls.Add(this.label24);
            this.panel_Pack.Location = new System.Drawing.Point(0, 58);
            this.panel_Pack.Margin = new System.Windows.Forms.Padding(0);
            this.panel_Pack.Name = "panel_Pack";
            this.panel_Pack.Size = new System.Drawing.Size(685, 622);
            this.panel_Pack.TabIndex = 2;
            // 
            // MakePack_New
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            // No font scaling: the rounded outlines of the publish button, message box and tag
            // panel are cut from the controls' designer sizes in the constructor, which Mono's wider
            // default font would enlarge afterwards (the button then looked cut off). At the
            // designer's font both give the same layout.
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(247, 248, 250);
            this.ClientSize = new System.Drawing.Size(685, 680);
            this.Controls.Add(this.panel_TabSelect);
            this.Controls.Add(this.panel_Pack);
            this.Controls.Add(this.panel_Contribute);
            this.Controls.Add(this.panel_Check);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MakePack_New";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "发布";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MakePack_New_FormClosing);
            this.panel_TabSelect.ResumeLayout(false);
            this.panel_Check.ResumeLayout(false);
            this.panel_Check.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.panel_Contribute.ResumeLayout(false);
            this.panel_Contribute.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panelWorlds.ResumeLayout(false);
            this.panelTextMessage.ResumeLayout(false);
            this.panelWebBorder.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudFlowerCount)).EndInit();
            this.panel_Pack.ResumeLayout(false);
            this.panel_Pack.PerformLayout();
            this.ResumeLayout(false);

        }

        public System.Windows.Forms.Panel panel_TabSelect;
        public System.Windows.Forms.Panel panel_Check;
        public System.Windows.Forms.Label label_tab0;
        public System.Windows.Forms.Label label_tab2;
        public System.Windows.Forms.Label label_tab1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label10;
        public System.Windows.Forms.Timer timerUpFile;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label lab_Explain;
        public System.Windows.Forms.ComboBox cboActivity;
        public System.Windows.Forms.RadioButton rabNo;
        public System.Windows.Forms.RadioButton rabYes;
        public System.Windows.Forms.Panel panel_Contribute;
        public System.Windows.Forms.DataGridView dataGridView1;
        public System.Windows.Forms.Panel panelClose;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label13;
        public System.Windows.Forms.Label labelOk;
        public System.Windows.Forms.Label labelCancel;
        private System.Windows.Forms.Panel panelCheckedTag;
        private System.Windows.Forms.Label label15;
        public System.Windows.Forms.Label checkLabel;
        public System.Windows.Forms.TextBox signEncodeText;
        public System.Windows.Forms.Label label17;
        public System.Windows.Forms.Panel bmIsRightPanel;
        public System.Windows.Forms.Panel panelWorlds;
        public System.Windows.Forms.Panel panelTagBorder;
        public System.Windows.Forms.Panel panelTag;
        public System.Windows.Forms.Label label18;
        public System.Windows.Forms.Label label6;
        private System.Windows.Forms.ToolTip toolTipCheck;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.RadioButton rabYesBook;
        private System.Windows.Forms.Label lblBookTip;
        public System.Windows.Forms.ComboBox cboBooks;
        public System.Windows.Forms.ComboBox cboBookFrom;
        private System.Windows.Forms.Label lblBookForm;
        public System.Windows.Forms.Label lblBook;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label12;
        public System.Windows.Forms.RadioButton rabNoBook;
        private System.Windows.Forms.DataGridViewImageColumn image;
        private System.Windows.Forms.DataGridViewTextBoxColumn file;
        private System.Windows.Forms.DataGridViewTextBoxColumn msg;
        private System.Windows.Forms.DataGridViewTextBoxColumn mapID;
        private System.Windows.Forms.DataGridViewTextBoxColumn itemIndex;
        private MelvoBex.Control.WorldText worldText2;
        private MelvoBex.Control.WorldText worldText4;
        private MelvoBex.Control.WorldText worldText1;
        private MelvoBex.Control.WorldText worldText3;
        private MelvoBex.Control.WorldText worldText5;
        private MelvoBex.Control.WorldText worldText6;
        public System.Windows.Forms.Label label24;
        public System.Windows.Forms.Label label1;
        public System.Windows.Forms.RadioButton rab_Yes;
        public System.Windows.Forms.RadioButton rab_No;
        public System.Windows.Forms.Label label2;
        public System.Windows.Forms.Label label3;
        public System.Windows.Forms.ProgressBar progressBar_Upload;
        public System.Windows.Forms.Label label_UploadRate;
        public System.Windows.Forms.Label label8;
        public System.Windows.Forms.Label lblPublish;
        public System.Windows.Forms.Panel panelTextMessage;
        public System.Windows.Forms.Label lblMessage;
        public System.Windows.Forms.Label lblOpenGame;
        public System.Windows.Forms.CheckBox cboSavePublish;
        public System.Windows.Forms.Label label19;
        public System.Windows.Forms.Label lblDefault;
        private System.Windows.Forms.Panel panelWebBorder;
        private System.Windows.Forms.Button btnWeb;
        public System.Windows.Forms.Label lblWeb;
        public System.Windows.Forms.Label label16;
        public System.Windows.Forms.Panel panel2;
        public System.Windows.Forms.TextBox txtUpdateLog;
        public System.Windows.Forms.Label label21;
        public System.Windows.Forms.NumericUpDown nudFlowerCount;
        public System.Windows.Forms.Label lblFlowerWarning;
        public System.Windows.Forms.Label lblFlowersInfo;
        public System.Windows.Forms.Label lblCopyUrl;
        public System.Windows.Forms.Label label22;
        public System.Windows.Forms.Label label23;
        public System.Windows.Forms.Label lblVerLockMsg;
        public System.Windows.Forms.Panel panel_Pack;
    }
}
