namespace MelvoBex.Mall
{
    partial class MallPanel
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

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pGoods1 = new MelvoBex.Mall.PGoods();
            this.label1 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.cGoods1 = new MelvoBex.Mall.CGoods();
            this.no_pic = new System.Windows.Forms.PictureBox();
            this.price = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.Buy = new System.Windows.Forms.Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.no_pic)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 357F));
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel2, 1, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(1046, 550);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.pGoods1);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(689, 550);
            this.panel1.TabIndex = 0;
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            // 
            // pGoods1
            // 
            this.pGoods1.AutoArrange = false;
            this.pGoods1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.pGoods1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pGoods1.FullRowSelect = true;
            this.pGoods1.GridLines = true;
            this.pGoods1.Location = new System.Drawing.Point(-1, 0);
            this.pGoods1.Margin = new System.Windows.Forms.Padding(0);
            this.pGoods1.MultiSelect = false;
            this.pGoods1.Name = "pGoods1";
            this.pGoods1.OwnerDraw = true;
            this.pGoods1.Scrollable = false;
            this.pGoods1.Size = new System.Drawing.Size(690, 520);
            this.pGoods1.Sorting = System.Windows.Forms.SortOrder.Descending;
            this.pGoods1.TabIndex = 2;
            this.pGoods1.UseCompatibleStateImageBehavior = false;
            this.pGoods1.Visible = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(223, 121);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(143, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "素材库加载中，请稍候...";
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.White;
            this.panel2.Controls.Add(this.cGoods1);
            this.panel2.Controls.Add(this.no_pic);
            this.panel2.Controls.Add(this.price);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Controls.Add(this.Buy);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(689, 0);
            this.panel2.Margin = new System.Windows.Forms.Padding(0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(357, 550);
            this.panel2.TabIndex = 1;
            this.panel2.Paint += new System.Windows.Forms.PaintEventHandler(this.panel2_Paint);
            // 
            // cGoods1
            // 
            this.cGoods1.AutoArrange = false;
            this.cGoods1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.cGoods1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cGoods1.FullRowSelect = true;
            this.cGoods1.GridLines = true;
            this.cGoods1.Location = new System.Drawing.Point(1, 0);
            this.cGoods1.Margin = new System.Windows.Forms.Padding(1);
            this.cGoods1.MultiSelect = false;
            this.cGoods1.Name = "cGoods1";
            this.cGoods1.OwnerDraw = true;
            this.cGoods1.Size = new System.Drawing.Size(358, 520);
            this.cGoods1.TabIndex = 0;
            this.cGoods1.UseCompatibleStateImageBehavior = false;
            this.cGoods1.Visible = false;
            // 
            // no_pic
            // 
            this.no_pic.BackColor = System.Drawing.Color.Transparent;
            this.no_pic.Image = global::MelvoBex.Properties.Resources.no_pic;
            this.no_pic.Location = new System.Drawing.Point(48, 121);
            this.no_pic.Name = "no_pic";
            this.no_pic.Size = new System.Drawing.Size(256, 282);
            this.no_pic.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.no_pic.TabIndex = 4;
            this.no_pic.TabStop = false;
            this.no_pic.Visible = false;
            // 
            // price
            // 
            this.price.AutoSize = true;
            this.price.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.price.ForeColor = System.Drawing.Color.IndianRed;
            this.price.Location = new System.Drawing.Point(16, 524);
            this.price.Name = "price";
            this.price.Size = new System.Drawing.Size(23, 14);
            this.price.TabIndex = 3;
            this.price.Text = "  ";
            this.price.TextChanged += new System.EventHandler(this.price_TextChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(84, 146);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(143, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "素材库加载中，请稍候...";
            // 
            // Buy
            // 
            this.Buy.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.Buy.Location = new System.Drawing.Point(229, 519);
            this.Buy.Name = "Buy";
            this.Buy.Size = new System.Drawing.Size(111, 23);
            this.Buy.TabIndex = 1;
            this.Buy.Text = "购买";
            this.Buy.UseVisualStyleBackColor = true;
            this.Buy.Visible = false;
            this.Buy.Click += new System.EventHandler(this.Buy_Click);
            // 
            // MallPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Snow;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "MallPanel";
            this.Size = new System.Drawing.Size(1046, 550);
            this.Load += new System.EventHandler(this.MallPanel_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.no_pic)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        public PGoods pGoods1;
        public CGoods cGoods1;
        public System.Windows.Forms.Button Buy;
        public System.Windows.Forms.Label price;
        public System.Windows.Forms.Panel panel1;
        public System.Windows.Forms.PictureBox no_pic;
        public System.Windows.Forms.Panel panel2;

    }
}
