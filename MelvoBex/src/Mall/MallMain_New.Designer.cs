namespace MelvoBex.Mall
{
    partial class MallMain_New
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel_Search = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panelSearch = new System.Windows.Forms.Panel();
            this.txtSearchText = new System.Windows.Forms.TextBox();
            this.panel_Title2 = new System.Windows.Forms.Panel();
            this.lblShowText = new System.Windows.Forms.Label();
            this.panel_Title1 = new System.Windows.Forms.Panel();
            this.lblName = new System.Windows.Forms.Label();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.panel_Link = new System.Windows.Forms.Panel();
            this.lblUserRecord = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.link_Treaty = new System.Windows.Forms.LinkLabel();
            this.tableLayoutPanel_Top = new System.Windows.Forms.TableLayoutPanel();
            this.panelLogo = new System.Windows.Forms.Panel();
            this.tableLayoutRightTop = new System.Windows.Forms.TableLayoutPanel();
            this.panelBtn = new System.Windows.Forms.Panel();
            this.panelClose = new System.Windows.Forms.Panel();
            this.panelMax = new System.Windows.Forms.Panel();
            this.panelMin = new System.Windows.Forms.Panel();
            this.panelTitl2_Search = new System.Windows.Forms.Panel();
            this.panel_Text = new System.Windows.Forms.Panel();
            this.Return_Text = new System.Windows.Forms.Label();
            this.panel5 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel_Content = new System.Windows.Forms.TableLayoutPanel();
            this.panel_Detail = new System.Windows.Forms.Panel();
            this.no_pic = new System.Windows.Forms.PictureBox();
            this.cGoodLabel = new System.Windows.Forms.Label();
            this.splitCon_AddName = new System.Windows.Forms.SplitContainer();
            this.tableLayoutPanelCgoods = new System.Windows.Forms.TableLayoutPanel();
            this.labRelate = new System.Windows.Forms.Label();
            this.lab_counts = new System.Windows.Forms.Label();
            this.lab_AuthorName = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panelLeftMiddle = new System.Windows.Forms.Panel();
            this.tableLayoutPanelLM = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanelPackPage = new System.Windows.Forms.TableLayoutPanel();
            this.panel_Package = new System.Windows.Forms.Panel();
            this.pGoodLabel = new System.Windows.Forms.Label();
            this.paneGoods = new System.Windows.Forms.Panel();
            this.tableLayoutPanelGood = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel_Author = new System.Windows.Forms.Panel();
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.paperDoll1 = new PaperDoll();
            this.cGoods_New1 = new CGoods_New();
            this.pGoods_New1 = new PGoods_New();
            this.panel_Search.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel_Title1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.panel_Link.SuspendLayout();
            this.tableLayoutPanel_Top.SuspendLayout();
            this.tableLayoutRightTop.SuspendLayout();
            this.panelBtn.SuspendLayout();
            this.panelTitl2_Search.SuspendLayout();
            this.panel_Text.SuspendLayout();
            this.tableLayoutPanel_Content.SuspendLayout();
            this.panel_Detail.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.no_pic)).BeginInit();
            this.splitCon_AddName.Panel1.SuspendLayout();
            this.splitCon_AddName.Panel2.SuspendLayout();
            this.splitCon_AddName.SuspendLayout();
            this.tableLayoutPanelCgoods.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panelLeftMiddle.SuspendLayout();
            this.tableLayoutPanelLM.SuspendLayout();
            this.tableLayoutPanelPackPage.SuspendLayout();
            this.panel_Package.SuspendLayout();
            this.paneGoods.SuspendLayout();
            this.tableLayoutPanelGood.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel_Search
            // 
            this.panel_Search.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(29)))), ((int)(((byte)(32)))), ((int)(((byte)(35)))));
            this.panel_Search.Controls.Add(this.panel2);
            this.panel_Search.Location = new System.Drawing.Point(0, 25);
            this.panel_Search.Margin = new System.Windows.Forms.Padding(0);
            this.panel_Search.Name = "panel_Search";
            this.panel_Search.Size = new System.Drawing.Size(180, 29);
            this.panel_Search.TabIndex = 3;
            this.panel_Search.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormDrag_MouseDown);
            // 
            // panel2
            // 
            this.panel2.BackgroundImage = global::MelvoBex.Properties.Resources.sou_moren;
            this.panel2.Controls.Add(this.panelSearch);
            this.panel2.Controls.Add(this.txtSearchText);
            this.panel2.Location = new System.Drawing.Point(0, -1);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(181, 26);
            this.panel2.TabIndex = 2;
            // 
            // panelSearch
            // 
            this.panelSearch.BackColor = System.Drawing.Color.Transparent;
            this.panelSearch.BackgroundImage = global::MelvoBex.Properties.Resources.fangdajing;
            this.panelSearch.Location = new System.Drawing.Point(155, 6);
            this.panelSearch.Margin = new System.Windows.Forms.Padding(0);
            this.panelSearch.Name = "panelSearch";
            this.panelSearch.Size = new System.Drawing.Size(16, 16);
            this.panelSearch.TabIndex = 1;
            this.panelSearch.Click += new System.EventHandler(this.panelSearch_Click);
            // 
            // txtSearchText
            // 
            this.txtSearchText.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(89)))), ((int)(((byte)(97)))), ((int)(((byte)(104)))));
            this.txtSearchText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtSearchText.ForeColor = System.Drawing.Color.Black;
            this.txtSearchText.Location = new System.Drawing.Point(13, 7);
            this.txtSearchText.Name = "txtSearchText";
            this.txtSearchText.Size = new System.Drawing.Size(137, 14);
            this.txtSearchText.TabIndex = 0;
            this.txtSearchText.TextChanged += new System.EventHandler(this.txtSearchText_TextChang);
            this.txtSearchText.Enter += new System.EventHandler(this.txtSearchText_Enter);
            this.txtSearchText.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtSearchText_KeyDown);
            this.txtSearchText.Leave += new System.EventHandler(this.txtSearchText_Leave);
            // 
            // panel_Title2
            // 
            this.panel_Title2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(44)))), ((int)(((byte)(52)))));
            this.panel_Title2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_Title2.Location = new System.Drawing.Point(0, 0);
            this.panel_Title2.Margin = new System.Windows.Forms.Padding(0);
            this.panel_Title2.Name = "panel_Title2";
            this.panel_Title2.Size = new System.Drawing.Size(917, 36);
            this.panel_Title2.TabIndex = 1;
            // 
            // lblShowText
            // 
            this.lblShowText.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(44)))), ((int)(((byte)(52)))));
            this.lblShowText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblShowText.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblShowText.ForeColor = System.Drawing.Color.White;
            this.lblShowText.Location = new System.Drawing.Point(0, 0);
            this.lblShowText.Margin = new System.Windows.Forms.Padding(0);
            this.lblShowText.Name = "lblShowText";
            this.lblShowText.Size = new System.Drawing.Size(917, 36);
            this.lblShowText.TabIndex = 2;
            this.lblShowText.Text = "搜索结果";
            this.lblShowText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panel_Title1
            // 
            this.panel_Title1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(29)))), ((int)(((byte)(32)))), ((int)(((byte)(35)))));
            this.panel_Title1.Controls.Add(this.lblName);
            this.panel_Title1.Controls.Add(this.pictureBox2);
            this.panel_Title1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_Title1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.panel_Title1.Location = new System.Drawing.Point(0, 5);
            this.panel_Title1.Margin = new System.Windows.Forms.Padding(0);
            this.panel_Title1.Name = "panel_Title1";
            this.panel_Title1.Size = new System.Drawing.Size(917, 54);
            this.panel_Title1.TabIndex = 0;
            this.panel_Title1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormDrag_MouseDown);
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblName.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblName.Location = new System.Drawing.Point(45, 22);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(77, 14);
            this.lblName.TabIndex = 3;
            this.lblName.Text = "正版素材库";
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = global::MelvoBex.Properties.Resources.MainIco;
            this.pictureBox2.Location = new System.Drawing.Point(4, 8);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(40, 40);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox2.TabIndex = 2;
            this.pictureBox2.TabStop = false;
            // 
            // panel_Link
            // 
            this.panel_Link.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(44)))), ((int)(((byte)(52)))));
            this.panel_Link.Controls.Add(this.lblUserRecord);
            this.panel_Link.Controls.Add(this.label1);
            this.panel_Link.Controls.Add(this.link_Treaty);
            this.panel_Link.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_Link.Location = new System.Drawing.Point(917, 59);
            this.panel_Link.Margin = new System.Windows.Forms.Padding(0);
            this.panel_Link.Name = "panel_Link";
            this.panel_Link.Size = new System.Drawing.Size(181, 36);
            this.panel_Link.TabIndex = 2;
            // 
            // lblUserRecord
            // 
            this.lblUserRecord.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblUserRecord.AutoSize = true;
            this.lblUserRecord.BackColor = System.Drawing.Color.Transparent;
            this.lblUserRecord.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblUserRecord.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblUserRecord.ForeColor = System.Drawing.Color.Gray;
            this.lblUserRecord.Location = new System.Drawing.Point(6, 11);
            this.lblUserRecord.Name = "lblUserRecord";
            this.lblUserRecord.Size = new System.Drawing.Size(53, 12);
            this.lblUserRecord.TabIndex = 15;
            this.lblUserRecord.Text = "下载记录";
            this.lblUserRecord.Click += new System.EventHandler(this.lblUserRecord_Click);
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.ForeColor = System.Drawing.Color.Gray;
            this.label1.Location = new System.Drawing.Point(66, 9);
            this.label1.Margin = new System.Windows.Forms.Padding(0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(16, 16);
            this.label1.TabIndex = 8;
            this.label1.Text = "|";
            // 
            // link_Treaty
            // 
            this.link_Treaty.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.link_Treaty.AutoSize = true;
            this.link_Treaty.Cursor = System.Windows.Forms.Cursors.Hand;
            this.link_Treaty.LinkColor = System.Drawing.Color.Gray;
            this.link_Treaty.Location = new System.Drawing.Point(79, 11);
            this.link_Treaty.Name = "link_Treaty";
            this.link_Treaty.Size = new System.Drawing.Size(101, 12);
            this.link_Treaty.TabIndex = 0;
            this.link_Treaty.TabStop = true;
            this.link_Treaty.Text = "晨曦素材使用协议";
            this.link_Treaty.VisitedLinkColor = System.Drawing.Color.Gray;
            this.link_Treaty.Click += new System.EventHandler(this.copyright_Click);
            // 
            // tableLayoutPanel_Top
            // 
            this.tableLayoutPanel_Top.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel_Top.ColumnCount = 3;
            this.tableLayoutPanel_Top.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 0F));
            this.tableLayoutPanel_Top.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel_Top.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 181F));
            this.tableLayoutPanel_Top.Controls.Add(this.panel_Link, 2, 2);
            this.tableLayoutPanel_Top.Controls.Add(this.panel_Title1, 1, 1);
            this.tableLayoutPanel_Top.Controls.Add(this.panelLogo, 0, 1);
            this.tableLayoutPanel_Top.Controls.Add(this.tableLayoutRightTop, 2, 1);
            this.tableLayoutPanel_Top.Controls.Add(this.panelTitl2_Search, 1, 2);
            this.tableLayoutPanel_Top.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel_Top.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel_Top.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel_Top.Name = "tableLayoutPanel_Top";
            this.tableLayoutPanel_Top.RowCount = 3;
            this.tableLayoutPanel_Top.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanel_Top.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 54F));
            this.tableLayoutPanel_Top.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            this.tableLayoutPanel_Top.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel_Top.Size = new System.Drawing.Size(1098, 92);
            this.tableLayoutPanel_Top.TabIndex = 7;
            // 
            // panelLogo
            // 
            this.panelLogo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(29)))), ((int)(((byte)(32)))), ((int)(((byte)(35)))));
            this.panelLogo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelLogo.Location = new System.Drawing.Point(0, 5);
            this.panelLogo.Margin = new System.Windows.Forms.Padding(0);
            this.panelLogo.Name = "panelLogo";
            this.panelLogo.Size = new System.Drawing.Size(1, 54);
            this.panelLogo.TabIndex = 4;
            this.panelLogo.Paint += new System.Windows.Forms.PaintEventHandler(this.panelLogo_Paint);
            this.panelLogo.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormDrag_MouseDown);
            // 
            // tableLayoutRightTop
            // 
            this.tableLayoutRightTop.ColumnCount = 1;
            this.tableLayoutRightTop.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutRightTop.Controls.Add(this.panel_Search, 0, 1);
            this.tableLayoutRightTop.Controls.Add(this.panelBtn, 0, 0);
            this.tableLayoutRightTop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutRightTop.Location = new System.Drawing.Point(917, 5);
            this.tableLayoutRightTop.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutRightTop.Name = "tableLayoutRightTop";
            this.tableLayoutRightTop.RowCount = 2;
            this.tableLayoutRightTop.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutRightTop.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutRightTop.Size = new System.Drawing.Size(181, 54);
            this.tableLayoutRightTop.TabIndex = 6;
            // 
            // panelBtn
            // 
            this.panelBtn.Controls.Add(this.panelClose);
            this.panelBtn.Controls.Add(this.panelMax);
            this.panelBtn.Controls.Add(this.panelMin);
            this.panelBtn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelBtn.Location = new System.Drawing.Point(0, 0);
            this.panelBtn.Margin = new System.Windows.Forms.Padding(0);
            this.panelBtn.Name = "panelBtn";
            this.panelBtn.Size = new System.Drawing.Size(181, 25);
            this.panelBtn.TabIndex = 4;
            this.panelBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panelBtn_MouseDown);
            // 
            // panelClose
            // 
            this.panelClose.Location = new System.Drawing.Point(155, 0);
            this.panelClose.Name = "panelClose";
            this.panelClose.Size = new System.Drawing.Size(25, 25);
            this.panelClose.TabIndex = 2;
            this.panelClose.Paint += new System.Windows.Forms.PaintEventHandler(this.panelClose_Paint);
            this.panelClose.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panelClose_MouseClick);
            this.panelClose.MouseEnter += new System.EventHandler(this.panelClose_MouseEnter);
            this.panelClose.MouseLeave += new System.EventHandler(this.panelClose_MouseLeave);
            // 
            // panelMax
            // 
            this.panelMax.Location = new System.Drawing.Point(124, 0);
            this.panelMax.Name = "panelMax";
            this.panelMax.Size = new System.Drawing.Size(25, 25);
            this.panelMax.TabIndex = 1;
            this.panelMax.Paint += new System.Windows.Forms.PaintEventHandler(this.panelMax_Paint);
            this.panelMax.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panelMax_MouseClick);
            this.panelMax.MouseEnter += new System.EventHandler(this.panelMax_MouseEnter);
            this.panelMax.MouseLeave += new System.EventHandler(this.panelMax_MouseLeave);
            // 
            // panelMin
            // 
            this.panelMin.Location = new System.Drawing.Point(93, 0);
            this.panelMin.Margin = new System.Windows.Forms.Padding(0);
            this.panelMin.Name = "panelMin";
            this.panelMin.Size = new System.Drawing.Size(25, 25);
            this.panelMin.TabIndex = 0;
            this.panelMin.Paint += new System.Windows.Forms.PaintEventHandler(this.panelMin_Paint);
            this.panelMin.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panelMin_MouseClick);
            this.panelMin.MouseLeave += new System.EventHandler(this.panelMin_MouseLeave);
            this.panelMin.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panelMin_MouseMove);
            // 
            // panelTitl2_Search
            // 
            this.panelTitl2_Search.BackColor = System.Drawing.Color.Gray;
            this.panelTitl2_Search.Controls.Add(this.panel_Title2);
            this.panelTitl2_Search.Controls.Add(this.panel_Text);
            this.panelTitl2_Search.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelTitl2_Search.ForeColor = System.Drawing.SystemColors.ControlText;
            this.panelTitl2_Search.Location = new System.Drawing.Point(0, 59);
            this.panelTitl2_Search.Margin = new System.Windows.Forms.Padding(0);
            this.panelTitl2_Search.Name = "panelTitl2_Search";
            this.panelTitl2_Search.Size = new System.Drawing.Size(917, 36);
            this.panelTitl2_Search.TabIndex = 7;
            // 
            // panel_Text
            // 
            this.panel_Text.Controls.Add(this.lblShowText);
            this.panel_Text.Controls.Add(this.Return_Text);
            this.panel_Text.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_Text.Location = new System.Drawing.Point(0, 0);
            this.panel_Text.Name = "panel_Text";
            this.panel_Text.Size = new System.Drawing.Size(917, 36);
            this.panel_Text.TabIndex = 4;
            // 
            // Return_Text
            // 
            this.Return_Text.AutoSize = true;
            this.Return_Text.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(44)))), ((int)(((byte)(52)))));
            this.Return_Text.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Return_Text.Font = new System.Drawing.Font("宋体", 10F);
            this.Return_Text.ForeColor = System.Drawing.Color.Gray;
            this.Return_Text.Location = new System.Drawing.Point(3, 11);
            this.Return_Text.Name = "Return_Text";
            this.Return_Text.Size = new System.Drawing.Size(49, 14);
            this.Return_Text.TabIndex = 3;
            this.Return_Text.Text = "<<返回";
            this.Return_Text.Click += new System.EventHandler(this.return_click);
            // 
            // panel5
            // 
            this.panel5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(44)))), ((int)(((byte)(52)))));
            this.panel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel5.Location = new System.Drawing.Point(0, 59);
            this.panel5.Margin = new System.Windows.Forms.Padding(0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(0, 36);
            this.panel5.TabIndex = 5;
            this.panel5.Paint += new System.Windows.Forms.PaintEventHandler(this.panel5_Paint);
            // 
            // tableLayoutPanel_Content
            // 
            this.tableLayoutPanel_Content.ColumnCount = 3;
            this.tableLayoutPanel_Content.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 822F));
            this.tableLayoutPanel_Content.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 0F));
            this.tableLayoutPanel_Content.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel_Content.Controls.Add(this.panel_Detail, 2, 0);
            this.tableLayoutPanel_Content.Controls.Add(this.panel3, 0, 0);
            this.tableLayoutPanel_Content.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel_Content.Location = new System.Drawing.Point(0, 92);
            this.tableLayoutPanel_Content.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel_Content.Name = "tableLayoutPanel_Content";
            this.tableLayoutPanel_Content.RowCount = 1;
            this.tableLayoutPanel_Content.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel_Content.Size = new System.Drawing.Size(1098, 625);
            this.tableLayoutPanel_Content.TabIndex = 8;
            // 
            // panel_Detail
            // 
            this.panel_Detail.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(232)))), ((int)(((byte)(233)))));
            this.panel_Detail.Controls.Add(this.no_pic);
            this.panel_Detail.Controls.Add(this.cGoodLabel);
            this.panel_Detail.Controls.Add(this.paperDoll1);
            this.panel_Detail.Controls.Add(this.splitCon_AddName);
            this.panel_Detail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_Detail.Location = new System.Drawing.Point(822, 0);
            this.panel_Detail.Margin = new System.Windows.Forms.Padding(0);
            this.panel_Detail.Name = "panel_Detail";
            this.panel_Detail.Size = new System.Drawing.Size(276, 625);
            this.panel_Detail.TabIndex = 0;
            this.panel_Detail.Paint += new System.Windows.Forms.PaintEventHandler(this.panel_Detail_Paint);
            // 
            // no_pic
            // 
            this.no_pic.BackColor = System.Drawing.Color.Transparent;
            this.no_pic.Image = global::MelvoBex.Properties.Resources.no_pic;
            this.no_pic.Location = new System.Drawing.Point(10, 171);
            this.no_pic.Name = "no_pic";
            this.no_pic.Size = new System.Drawing.Size(256, 282);
            this.no_pic.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.no_pic.TabIndex = 5;
            this.no_pic.TabStop = false;
            this.no_pic.Visible = false;
            // 
            // cGoodLabel
            // 
            this.cGoodLabel.BackColor = System.Drawing.SystemColors.Control;
            this.cGoodLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cGoodLabel.Location = new System.Drawing.Point(0, 0);
            this.cGoodLabel.Name = "cGoodLabel";
            this.cGoodLabel.Size = new System.Drawing.Size(276, 625);
            this.cGoodLabel.TabIndex = 2;
            this.cGoodLabel.Text = "\r\n    素材库加载中，请稍候...";
            // 
            // splitCon_AddName
            // 
            this.splitCon_AddName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitCon_AddName.Location = new System.Drawing.Point(0, 0);
            this.splitCon_AddName.Name = "splitCon_AddName";
            this.splitCon_AddName.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitCon_AddName.Panel1
            // 
            this.splitCon_AddName.Panel1.Controls.Add(this.tableLayoutPanelCgoods);
            // 
            // splitCon_AddName.Panel2
            // 
            this.splitCon_AddName.Panel2.Controls.Add(this.labRelate);
            this.splitCon_AddName.Panel2.Controls.Add(this.lab_counts);
            this.splitCon_AddName.Panel2.Controls.Add(this.lab_AuthorName);
            this.splitCon_AddName.Size = new System.Drawing.Size(276, 625);
            this.splitCon_AddName.SplitterDistance = 558;
            this.splitCon_AddName.TabIndex = 6;
            // 
            // tableLayoutPanelCgoods
            // 
            this.tableLayoutPanelCgoods.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanelCgoods.ColumnCount = 2;
            this.tableLayoutPanelCgoods.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 1F));
            this.tableLayoutPanelCgoods.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelCgoods.Controls.Add(this.cGoods_New1, 1, 1);
            this.tableLayoutPanelCgoods.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelCgoods.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelCgoods.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanelCgoods.Name = "tableLayoutPanelCgoods";
            this.tableLayoutPanelCgoods.RowCount = 2;
            this.tableLayoutPanelCgoods.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.tableLayoutPanelCgoods.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelCgoods.Size = new System.Drawing.Size(276, 558);
            this.tableLayoutPanelCgoods.TabIndex = 3;
            // 
            // labRelate
            // 
            this.labRelate.AutoSize = true;
            this.labRelate.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labRelate.Location = new System.Drawing.Point(3, 42);
            this.labRelate.Name = "labRelate";
            this.labRelate.Size = new System.Drawing.Size(53, 12);
            this.labRelate.TabIndex = 2;
            this.labRelate.Text = "关联商品";
            this.labRelate.Click += new System.EventHandler(this.labRelate_Click);
            this.labRelate.MouseLeave += new System.EventHandler(this.labRelate_MouseLeave);
            this.labRelate.MouseMove += new System.Windows.Forms.MouseEventHandler(this.labRelate_MouseMove);
            // 
            // lab_counts
            // 
            this.lab_counts.AutoSize = true;
            this.lab_counts.Location = new System.Drawing.Point(2, 5);
            this.lab_counts.Name = "lab_counts";
            this.lab_counts.Size = new System.Drawing.Size(17, 12);
            this.lab_counts.TabIndex = 1;
            this.lab_counts.Text = "个";
            // 
            // lab_AuthorName
            // 
            this.lab_AuthorName.AutoSize = true;
            this.lab_AuthorName.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lab_AuthorName.Location = new System.Drawing.Point(2, 24);
            this.lab_AuthorName.Name = "lab_AuthorName";
            this.lab_AuthorName.Size = new System.Drawing.Size(53, 12);
            this.lab_AuthorName.TabIndex = 0;
            this.lab_AuthorName.Text = "作者名称";
            this.lab_AuthorName.Click += new System.EventHandler(this.AuthorName_Click);
            this.lab_AuthorName.MouseLeave += new System.EventHandler(this.AddName_MouseLeave);
            this.lab_AuthorName.MouseMove += new System.Windows.Forms.MouseEventHandler(this.AddName_MouseMove);
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(29)))), ((int)(((byte)(32)))), ((int)(((byte)(35)))));
            this.panel3.Controls.Add(this.panelLeftMiddle);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Margin = new System.Windows.Forms.Padding(0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(822, 625);
            this.panel3.TabIndex = 1;
            this.panel3.SizeChanged += new System.EventHandler(this.panel3_SizeChanged);
            // 
            // panelLeftMiddle
            // 
            this.panelLeftMiddle.Controls.Add(this.tableLayoutPanelLM);
            this.panelLeftMiddle.Location = new System.Drawing.Point(0, 0);
            this.panelLeftMiddle.Margin = new System.Windows.Forms.Padding(0);
            this.panelLeftMiddle.Name = "panelLeftMiddle";
            this.panelLeftMiddle.Size = new System.Drawing.Size(822, 627);
            this.panelLeftMiddle.TabIndex = 1;
            this.panelLeftMiddle.SizeChanged += new System.EventHandler(this.panelLeftMiddle_SizeChanged);
            // 
            // tableLayoutPanelLM
            // 
            this.tableLayoutPanelLM.ColumnCount = 2;
            this.tableLayoutPanelLM.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 198F));
            this.tableLayoutPanelLM.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 624F));
            this.tableLayoutPanelLM.Controls.Add(this.tableLayoutPanelPackPage, 1, 0);
            this.tableLayoutPanelLM.Controls.Add(this.panel1, 0, 0);
            this.tableLayoutPanelLM.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelLM.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanelLM.Name = "tableLayoutPanelLM";
            this.tableLayoutPanelLM.RowCount = 1;
            this.tableLayoutPanelLM.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelLM.Size = new System.Drawing.Size(822, 627);
            this.tableLayoutPanelLM.TabIndex = 1;
            // 
            // tableLayoutPanelPackPage
            // 
            this.tableLayoutPanelPackPage.ColumnCount = 1;
            this.tableLayoutPanelPackPage.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelPackPage.Controls.Add(this.panel_Package, 0, 1);
            this.tableLayoutPanelPackPage.Controls.Add(this.paneGoods, 0, 0);
            this.tableLayoutPanelPackPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelPackPage.Location = new System.Drawing.Point(198, 0);
            this.tableLayoutPanelPackPage.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanelPackPage.Name = "tableLayoutPanelPackPage";
            this.tableLayoutPanelPackPage.RowCount = 2;
            this.tableLayoutPanelPackPage.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelPackPage.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 65F));
            this.tableLayoutPanelPackPage.Size = new System.Drawing.Size(624, 627);
            this.tableLayoutPanelPackPage.TabIndex = 9;
            // 
            // panel_Package
            // 
            this.panel_Package.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.panel_Package.Controls.Add(this.pGoodLabel);
            this.panel_Package.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_Package.Location = new System.Drawing.Point(0, 562);
            this.panel_Package.Margin = new System.Windows.Forms.Padding(0);
            this.panel_Package.Name = "panel_Package";
            this.panel_Package.Size = new System.Drawing.Size(624, 65);
            this.panel_Package.TabIndex = 8;
            this.panel_Package.Paint += new System.Windows.Forms.PaintEventHandler(this.panel_Package_Paint);
            // 
            // pGoodLabel
            // 
            this.pGoodLabel.AutoSize = true;
            this.pGoodLabel.Location = new System.Drawing.Point(288, 112);
            this.pGoodLabel.Name = "pGoodLabel";
            this.pGoodLabel.Size = new System.Drawing.Size(0, 12);
            this.pGoodLabel.TabIndex = 1;
            // 
            // paneGoods
            // 
            this.paneGoods.Controls.Add(this.tableLayoutPanelGood);
            this.paneGoods.Dock = System.Windows.Forms.DockStyle.Fill;
            this.paneGoods.Location = new System.Drawing.Point(0, 0);
            this.paneGoods.Margin = new System.Windows.Forms.Padding(0);
            this.paneGoods.Name = "paneGoods";
            this.paneGoods.Size = new System.Drawing.Size(624, 562);
            this.paneGoods.TabIndex = 0;
            // 
            // tableLayoutPanelGood
            // 
            this.tableLayoutPanelGood.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.tableLayoutPanelGood.ColumnCount = 2;
            this.tableLayoutPanelGood.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.tableLayoutPanelGood.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelGood.Controls.Add(this.pGoods_New1, 1, 1);
            this.tableLayoutPanelGood.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelGood.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelGood.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanelGood.Name = "tableLayoutPanelGood";
            this.tableLayoutPanelGood.RowCount = 2;
            this.tableLayoutPanelGood.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.tableLayoutPanelGood.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelGood.Size = new System.Drawing.Size(624, 562);
            this.tableLayoutPanelGood.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel_Author);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(198, 627);
            this.panel1.TabIndex = 8;
            // 
            // panel_Author
            // 
            this.panel_Author.AutoScroll = true;
            this.panel_Author.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(39)))), ((int)(((byte)(44)))));
            this.panel_Author.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_Author.Location = new System.Drawing.Point(0, 0);
            this.panel_Author.Margin = new System.Windows.Forms.Padding(0);
            this.panel_Author.Name = "panel_Author";
            this.panel_Author.Size = new System.Drawing.Size(198, 627);
            this.panel_Author.TabIndex = 6;
            this.panel_Author.Scroll += new System.Windows.Forms.ScrollEventHandler(this.panel_Author_Scroll);
            this.panel_Author.SizeChanged += new System.EventHandler(this.panel_Author_SizeChanged);
            this.panel_Author.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormDrag_MouseDown);
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.Text = "notifyIcon1";
            this.notifyIcon1.Visible = true;
            // 
            // paperDoll1
            // 
            this.paperDoll1.AutoSize = true;
            this.paperDoll1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(235)))), ((int)(((byte)(236)))));
            this.paperDoll1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.paperDoll1.Location = new System.Drawing.Point(0, 0);
            this.paperDoll1.Margin = new System.Windows.Forms.Padding(0);
            this.paperDoll1.MinimumSize = new System.Drawing.Size(266, 460);
            this.paperDoll1.Name = "paperDoll1";
            this.paperDoll1.Size = new System.Drawing.Size(276, 625);
            this.paperDoll1.TabIndex = 0;
            // 
            // cGoods_New1
            // 
            this.cGoods_New1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(233)))), ((int)(((byte)(233)))));
            this.cGoods_New1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.cGoods_New1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cGoods_New1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cGoods_New1.FullRowSelect = true;
            this.cGoods_New1.GridLines = true;
            this.cGoods_New1.Location = new System.Drawing.Point(1, 15);
            this.cGoods_New1.Margin = new System.Windows.Forms.Padding(0);
            this.cGoods_New1.MultiSelect = false;
            this.cGoods_New1.Name = "cGoods_New1";
            this.cGoods_New1.OwnerDraw = true;
            this.cGoods_New1.Size = new System.Drawing.Size(275, 543);
            this.cGoods_New1.TabIndex = 0;
            this.cGoods_New1.UseCompatibleStateImageBehavior = false;
            // 
            // pGoods_New1
            // 
            this.pGoods_New1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(236)))), ((int)(((byte)(240)))), ((int)(((byte)(241)))));
            this.pGoods_New1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.pGoods_New1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pGoods_New1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pGoods_New1.FullRowSelect = true;
            this.pGoods_New1.GridLines = true;
            this.pGoods_New1.Location = new System.Drawing.Point(15, 15);
            this.pGoods_New1.Margin = new System.Windows.Forms.Padding(0);
            this.pGoods_New1.MultiSelect = false;
            this.pGoods_New1.Name = "pGoods_New1";
            this.pGoods_New1.OwnerDraw = true;
            this.pGoods_New1.Scrollable = false;
            this.pGoods_New1.Size = new System.Drawing.Size(609, 547);
            this.pGoods_New1.TabIndex = 0;
            this.pGoods_New1.UseCompatibleStateImageBehavior = false;
            this.pGoods_New1.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.pGoods_New1_DrawItem);
            this.pGoods_New1.SelectedIndexChanged += new System.EventHandler(this.pGoods_New1_SelectedIndexChanged);
            this.pGoods_New1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.mall_MouseDown);
            // 
            // MallMain_New
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            // No font scaling: the table columns of the title bar and of the category list have absolute widths,
            // which Mono does not scale with the controls in them (its default font is wider than the designer's),
            // so the close button would fall outside its column. At the designer's font both give the same layout.
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(29)))), ((int)(((byte)(32)))), ((int)(((byte)(35)))));
            this.ClientSize = new System.Drawing.Size(1098, 717);
            this.Controls.Add(this.tableLayoutPanel_Content);
            this.Controls.Add(this.tableLayoutPanel_Top);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(1098, 716);
            this.Name = "MallMain_New";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "晨曦正版授权素材库";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MallMain_New_FormClosed);
            this.Load += new System.EventHandler(this.MallMain_New_Load);
            this.SizeChanged += new System.EventHandler(this.MallMain_New_SizeChanged);
            this.panel_Search.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel_Title1.ResumeLayout(false);
            this.panel_Title1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.panel_Link.ResumeLayout(false);
            this.panel_Link.PerformLayout();
            this.tableLayoutPanel_Top.ResumeLayout(false);
            this.tableLayoutRightTop.ResumeLayout(false);
            this.panelBtn.ResumeLayout(false);
            this.panelTitl2_Search.ResumeLayout(false);
            this.panel_Text.ResumeLayout(false);
            this.panel_Text.PerformLayout();
            this.tableLayoutPanel_Content.ResumeLayout(false);
            this.panel_Detail.ResumeLayout(false);
            this.panel_Detail.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.no_pic)).EndInit();
            this.splitCon_AddName.Panel1.ResumeLayout(false);
            this.splitCon_AddName.Panel2.ResumeLayout(false);
            this.splitCon_AddName.Panel2.PerformLayout();
            this.splitCon_AddName.ResumeLayout(false);
            this.tableLayoutPanelCgoods.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panelLeftMiddle.ResumeLayout(false);
            this.tableLayoutPanelLM.ResumeLayout(false);
            this.tableLayoutPanelPackPage.ResumeLayout(false);
            this.panel_Package.ResumeLayout(false);
            this.panel_Package.PerformLayout();
            this.paneGoods.ResumeLayout(false);
            this.tableLayoutPanelGood.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        public System.Windows.Forms.Panel panel_Search;
        public System.Windows.Forms.Panel panel_Title2;
        public System.Windows.Forms.Panel panel_Title1;
        public System.Windows.Forms.Panel panel_Link;
        public System.Windows.Forms.Label lblUserRecord;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.LinkLabel link_Treaty;
        public System.Windows.Forms.TableLayoutPanel tableLayoutPanel_Top;
        public System.Windows.Forms.TableLayoutPanel tableLayoutPanel_Content;
        public System.Windows.Forms.Panel panel_Detail;
        public System.Windows.Forms.TextBox txtSearchText;
        public PaperDoll paperDoll1;
        public System.Windows.Forms.Label cGoodLabel;
        public CGoods_New cGoods_New1;
        public System.Windows.Forms.Panel panel2;
        public System.Windows.Forms.Panel panelSearch;
        public System.Windows.Forms.Panel panelLeftMiddle;
        public System.Windows.Forms.TableLayoutPanel tableLayoutPanelLM;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelPackPage;
        public System.Windows.Forms.Panel panel_Package;
        public System.Windows.Forms.Label pGoodLabel;
        public System.Windows.Forms.Panel paneGoods;
        public PGoods_New pGoods_New1;
        private System.Windows.Forms.Panel panel1;
        public System.Windows.Forms.Panel panel_Author;
        public System.Windows.Forms.Label lblShowText;
        private System.Windows.Forms.Panel panelLogo;
        public System.Windows.Forms.Panel panel5;
        public System.Windows.Forms.TableLayoutPanel tableLayoutRightTop;
        public System.Windows.Forms.Panel panelBtn;
        public System.Windows.Forms.TableLayoutPanel tableLayoutPanelGood;
        public System.Windows.Forms.Panel panelClose;
        public System.Windows.Forms.Panel panelMax;
        public System.Windows.Forms.Panel panelMin;
        public System.Windows.Forms.Panel panel3;
        public System.Windows.Forms.TableLayoutPanel tableLayoutPanelCgoods;
        public System.Windows.Forms.PictureBox no_pic;
        private System.Windows.Forms.PictureBox pictureBox2;
        public System.Windows.Forms.Label lblName;
        private System.Windows.Forms.Panel panelTitl2_Search;
        public System.Windows.Forms.Label Return_Text;
        public System.Windows.Forms.Panel panel_Text;
        private System.Windows.Forms.NotifyIcon notifyIcon1;
        private System.Windows.Forms.SplitContainer splitCon_AddName;
        public System.Windows.Forms.Label lab_counts;
        public System.Windows.Forms.Label lab_AuthorName;
        public System.Windows.Forms.Label labRelate;
    }
}
