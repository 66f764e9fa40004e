namespace MelvoBex.Mall_New
{
    partial class ResultPanel
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel_Content;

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

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ResultPanel));
            this.tableLayoutPanel_Content = new System.Windows.Forms.TableLayoutPanel();
            this.panel_Detail = new System.Windows.Forms.Panel();
            this.cGoodLabel = new System.Windows.Forms.Label();
            this.cGoods_New1 = new MelvoBex.Mall.CGoods_New();
            this.paperPoll1 = new MelvoBex.Mall.PaperDoll();
            this.panelLeftMiddle = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.customScrollbar1 = new CustomScrollbar();
            this.panel_Author = new System.Windows.Forms.Panel();
            this.tableLayoutPanelPackPage = new System.Windows.Forms.TableLayoutPanel();
            this.panel_Package = new System.Windows.Forms.Panel();
            this.pGoodLabel = new System.Windows.Forms.Label();
            this.paneGoods = new System.Windows.Forms.Panel();
            this.pGoods_New1 = new MelvoBex.Mall.PGoods_New();
            this.tableLayoutPanel_Content.SuspendLayout();
            this.panel_Detail.SuspendLayout();
            this.panelLeftMiddle.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tableLayoutPanelPackPage.SuspendLayout();
            this.panel_Package.SuspendLayout();
            this.paneGoods.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel_Content
            // 
            this.tableLayoutPanel_Content.ColumnCount = 3;
            this.tableLayoutPanel_Content.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 898F));
            this.tableLayoutPanel_Content.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 0F));
            this.tableLayoutPanel_Content.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel_Content.Controls.Add(this.panel_Detail, 2, 0);
            this.tableLayoutPanel_Content.Controls.Add(this.panelLeftMiddle, 0, 0);
            this.tableLayoutPanel_Content.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel_Content.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel_Content.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel_Content.Name = "tableLayoutPanel_Content";
            this.tableLayoutPanel_Content.RowCount = 1;
            this.tableLayoutPanel_Content.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel_Content.Size = new System.Drawing.Size(1200, 505);
            this.tableLayoutPanel_Content.TabIndex = 9;
            // 
            // panel_Detail
            // 
            this.panel_Detail.Controls.Add(this.cGoodLabel);
            this.panel_Detail.Controls.Add(this.cGoods_New1);
            this.panel_Detail.Controls.Add(this.paperPoll1);
            this.panel_Detail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_Detail.Location = new System.Drawing.Point(898, 0);
            this.panel_Detail.Margin = new System.Windows.Forms.Padding(0);
            this.panel_Detail.Name = "panel_Detail";
            this.panel_Detail.Size = new System.Drawing.Size(302, 505);
            this.panel_Detail.TabIndex = 0;
            // 
            // cGoodLabel
            // 
            this.cGoodLabel.AutoSize = true;
            this.cGoodLabel.BackColor = System.Drawing.Color.Transparent;
            this.cGoodLabel.Location = new System.Drawing.Point(3, 18);
            this.cGoodLabel.Name = "cGoodLabel";
            this.cGoodLabel.Size = new System.Drawing.Size(143, 12);
            this.cGoodLabel.TabIndex = 2;
            this.cGoodLabel.Text = "素材库加载中，请稍候...";
            // 
            // cGoods_New1
            // 
            this.cGoods_New1.AutoArrange = false;
            this.cGoods_New1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(232)))), ((int)(((byte)(233)))));
            this.cGoods_New1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.cGoods_New1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cGoods_New1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cGoods_New1.FullRowSelect = true;
            this.cGoods_New1.GridLines = true;
            this.cGoods_New1.Location = new System.Drawing.Point(0, 0);
            this.cGoods_New1.Margin = new System.Windows.Forms.Padding(0);
            this.cGoods_New1.MultiSelect = false;
            this.cGoods_New1.Name = "cGoods_New1";
            this.cGoods_New1.OwnerDraw = true;
            this.cGoods_New1.Size = new System.Drawing.Size(302, 505);
            this.cGoods_New1.TabIndex = 0;
            this.cGoods_New1.UseCompatibleStateImageBehavior = false;
            // 
            // paperPoll1
            // 
            this.paperPoll1.AutoSize = true;
            this.paperPoll1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(235)))), ((int)(((byte)(236)))));
            this.paperPoll1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.paperPoll1.Location = new System.Drawing.Point(0, 0);
            this.paperPoll1.Margin = new System.Windows.Forms.Padding(0);
            this.paperPoll1.MinimumSize = new System.Drawing.Size(266, 460);
            this.paperPoll1.Name = "paperPoll1";
            this.paperPoll1.Size = new System.Drawing.Size(302, 505);
            this.paperPoll1.TabIndex = 0;
            // 
            // panelLeftMiddle
            // 
            this.panelLeftMiddle.Controls.Add(this.tableLayoutPanel1);
            this.panelLeftMiddle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelLeftMiddle.Location = new System.Drawing.Point(0, 0);
            this.panelLeftMiddle.Margin = new System.Windows.Forms.Padding(0);
            this.panelLeftMiddle.Name = "panelLeftMiddle";
            this.panelLeftMiddle.Size = new System.Drawing.Size(898, 505);
            this.panelLeftMiddle.TabIndex = 1;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 0F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 898F));
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanelPackPage, 1, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(6, 6);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(892, 566);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.customScrollbar1);
            this.panel1.Controls.Add(this.panel_Author);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1, 566);
            this.panel1.TabIndex = 8;
            // 
            // customScrollbar1
            // 
            this.customScrollbar1.ChannelColor = System.Drawing.Color.FromArgb(((int)(((byte)(131)))), ((int)(((byte)(131)))), ((int)(((byte)(131)))));
            this.customScrollbar1.Dock = System.Windows.Forms.DockStyle.Right;
            this.customScrollbar1.DownArrowImage = ((System.Drawing.Image)(resources.GetObject("customScrollbar1.DownArrowImage")));
            this.customScrollbar1.LargeChange = 10;
            this.customScrollbar1.Location = new System.Drawing.Point(-14, 0);
            this.customScrollbar1.Margin = new System.Windows.Forms.Padding(0);
            this.customScrollbar1.Maximum = 100;
            this.customScrollbar1.Minimum = 0;
            this.customScrollbar1.MinimumSize = new System.Drawing.Size(15, 86);
            this.customScrollbar1.Name = "customScrollbar1";
            this.customScrollbar1.Size = new System.Drawing.Size(15, 566);
            this.customScrollbar1.SmallChange = 1;
            this.customScrollbar1.TabIndex = 0;
            this.customScrollbar1.ThumbBottomImage = ((System.Drawing.Image)(resources.GetObject("customScrollbar1.ThumbBottomImage")));
            this.customScrollbar1.ThumbBottomSpanImage = ((System.Drawing.Image)(resources.GetObject("customScrollbar1.ThumbBottomSpanImage")));
            this.customScrollbar1.ThumbMiddleImage = ((System.Drawing.Image)(resources.GetObject("customScrollbar1.ThumbMiddleImage")));
            this.customScrollbar1.ThumbTopImage = ((System.Drawing.Image)(resources.GetObject("customScrollbar1.ThumbTopImage")));
            this.customScrollbar1.ThumbTopSpanImage = ((System.Drawing.Image)(resources.GetObject("customScrollbar1.ThumbTopSpanImage")));
            this.customScrollbar1.UpArrowImage = ((System.Drawing.Image)(resources.GetObject("customScrollbar1.UpArrowImage")));
            this.customScrollbar1.Value = 0;
            // 
            // panel_Author
            // 
            this.panel_Author.AutoScroll = true;
            this.panel_Author.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(39)))), ((int)(((byte)(44)))));
            this.panel_Author.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_Author.Location = new System.Drawing.Point(0, 0);
            this.panel_Author.Margin = new System.Windows.Forms.Padding(0);
            this.panel_Author.Name = "panel_Author";
            this.panel_Author.Size = new System.Drawing.Size(1, 566);
            this.panel_Author.TabIndex = 6;
            // 
            // tableLayoutPanelPackPage
            // 
            this.tableLayoutPanelPackPage.ColumnCount = 1;
            this.tableLayoutPanelPackPage.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelPackPage.Controls.Add(this.panel_Package, 0, 1);
            this.tableLayoutPanelPackPage.Controls.Add(this.paneGoods, 0, 0);
            this.tableLayoutPanelPackPage.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanelPackPage.Name = "tableLayoutPanelPackPage";
            this.tableLayoutPanelPackPage.RowCount = 2;
            this.tableLayoutPanelPackPage.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelPackPage.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.tableLayoutPanelPackPage.Size = new System.Drawing.Size(679, 560);
            this.tableLayoutPanelPackPage.TabIndex = 9;
            // 
            // panel_Package
            // 
            this.panel_Package.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.panel_Package.Controls.Add(this.pGoodLabel);
            this.panel_Package.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_Package.Location = new System.Drawing.Point(0, 500);
            this.panel_Package.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.panel_Package.Name = "panel_Package";
            this.panel_Package.Size = new System.Drawing.Size(679, 60);
            this.panel_Package.TabIndex = 8;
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
            this.paneGoods.Controls.Add(this.pGoods_New1);
            this.paneGoods.Dock = System.Windows.Forms.DockStyle.Fill;
            this.paneGoods.Location = new System.Drawing.Point(0, 0);
            this.paneGoods.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.paneGoods.Name = "paneGoods";
            this.paneGoods.Size = new System.Drawing.Size(679, 500);
            this.paneGoods.TabIndex = 0;
            // 
            // pGoods_New1
            // 
            this.pGoods_New1.AutoArrange = false;
            this.pGoods_New1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.pGoods_New1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.pGoods_New1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pGoods_New1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pGoods_New1.FullRowSelect = true;
            this.pGoods_New1.GridLines = true;
            this.pGoods_New1.Location = new System.Drawing.Point(0, 0);
            this.pGoods_New1.Margin = new System.Windows.Forms.Padding(0);
            this.pGoods_New1.MultiSelect = false;
            this.pGoods_New1.Name = "pGoods_New1";
            this.pGoods_New1.OwnerDraw = true;
            this.pGoods_New1.Scrollable = false;
            this.pGoods_New1.Size = new System.Drawing.Size(679, 500);
            this.pGoods_New1.TabIndex = 0;
            this.pGoods_New1.UseCompatibleStateImageBehavior = false;
            // 
            // ResultPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel_Content);
            this.Name = "ResultPanel";
            this.Size = new System.Drawing.Size(1200, 505);
            this.tableLayoutPanel_Content.ResumeLayout(false);
            this.panel_Detail.ResumeLayout(false);
            this.panel_Detail.PerformLayout();
            this.panelLeftMiddle.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.tableLayoutPanelPackPage.ResumeLayout(false);
            this.panel_Package.ResumeLayout(false);
            this.panel_Package.PerformLayout();
            this.paneGoods.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        public System.Windows.Forms.Panel panel_Detail;
        public System.Windows.Forms.Panel panelLeftMiddle;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel1;
        private CustomScrollbar customScrollbar1;
        public System.Windows.Forms.Panel panel_Author;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelPackPage;
        public System.Windows.Forms.Panel panel_Package;
        public System.Windows.Forms.Label pGoodLabel;
        public System.Windows.Forms.Label cGoodLabel;
        public System.Windows.Forms.Panel paneGoods;
        public MelvoBex.Mall.PGoods_New pGoods_New1;
        public MelvoBex.Mall.CGoods_New cGoods_New1;
        public MelvoBex.Mall.PaperDoll paperPoll1;
    }
}
