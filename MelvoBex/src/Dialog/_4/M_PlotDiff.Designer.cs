using MelvoBex.Control.SystemData;

namespace MelvoBex.Dialog._4
{
    partial class M_PlotDiff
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

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.txtNewItem = new System.Windows.Forms.TextBox();
            this.btnAdd = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnDel = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnTimeOn = new System.Windows.Forms.Button();
            this.chbHard = new System.Windows.Forms.CheckBox();
            this.btnShowPos = new System.Windows.Forms.Button();
            this.btnBGPic = new System.Windows.Forms.Button();
            this.panelBtn = new System.Windows.Forms.Panel();
            this.lblTips = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.chbItemSet = new System.Windows.Forms.CheckBox();
            this.panelSet = new System.Windows.Forms.Panel();
            this.panelAlign = new System.Windows.Forms.Panel();
            this.btnAlighBottoms = new System.Windows.Forms.Button();
            this.btnAlignMiddle = new System.Windows.Forms.Button();
            this.btnAlignRight = new System.Windows.Forms.Button();
            this.btnAlignCenter = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.btnAlignTops = new System.Windows.Forms.Button();
            this.btnAlignLefts = new System.Windows.Forms.Button();
            this.dataList1 = new MelvoBex.Control.SystemData.DataList(this.components);
            this.panel1.SuspendLayout();
            this.panelBtn.SuspendLayout();
            this.panelSet.SuspendLayout();
            this.panelAlign.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtNewItem
            // 
            this.txtNewItem.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtNewItem.Location = new System.Drawing.Point(3, 211);
            this.txtNewItem.Name = "txtNewItem";
            this.txtNewItem.Size = new System.Drawing.Size(302, 21);
            this.txtNewItem.TabIndex = 1;
            this.toolTip1.SetToolTip(this.txtNewItem, "                橙娘小提示\r\n\\v[数值编号] 显示数值编号指定的值\r\n\\x[数值编号] 显示二周目数值编" +
        "号指定的值\r\n\\t[字符串编号] 显示字符串编号指定的文字");
            this.txtNewItem.TextChanged += new System.EventHandler(this.txtNewItem_TextChanged);
            this.txtNewItem.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtNewItem_KeyDown);
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(311, 209);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(40, 23);
            this.btnAdd.TabIndex = 4;
            this.btnAdd.Text = "添加";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Visible = false;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 3;
            this.label1.Text = "选择项：";
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(221, 1);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 8;
            this.btnOk.Text = "确定";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(302, 1);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 9;
            this.btnClose.Text = "取消";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnDel
            // 
            this.btnDel.Location = new System.Drawing.Point(311, 209);
            this.btnDel.Name = "btnDel";
            this.btnDel.Size = new System.Drawing.Size(53, 23);
            this.btnDel.TabIndex = 3;
            this.btnDel.Text = "移除";
            this.btnDel.UseVisualStyleBackColor = true;
            this.btnDel.Click += new System.EventHandler(this.btnDel_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.dataList1);
            this.panel1.Controls.Add(this.btnDel);
            this.panel1.Controls.Add(this.txtNewItem);
            this.panel1.Controls.Add(this.btnAdd);
            this.panel1.Location = new System.Drawing.Point(12, 12);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(369, 239);
            this.panel1.TabIndex = 0;
            // 
            // btnTimeOn
            // 
            this.btnTimeOn.Location = new System.Drawing.Point(9, 4);
            this.btnTimeOn.Name = "btnTimeOn";
            this.btnTimeOn.Size = new System.Drawing.Size(94, 23);
            this.btnTimeOn.TabIndex = 11;
            this.btnTimeOn.Text = "选项计时";
            this.btnTimeOn.UseVisualStyleBackColor = true;
            this.btnTimeOn.Click += new System.EventHandler(this.btnTimeOn_Click);
            // 
            // chbHard
            // 
            this.chbHard.AutoSize = true;
            this.chbHard.Location = new System.Drawing.Point(10, 4);
            this.chbHard.Name = "chbHard";
            this.chbHard.Size = new System.Drawing.Size(72, 16);
            this.chbHard.TabIndex = 10;
            this.chbHard.Text = "高级功能";
            this.chbHard.UseVisualStyleBackColor = true;
            this.chbHard.CheckedChanged += new System.EventHandler(this.chbHard_CheckedChanged);
            // 
            // btnShowPos
            // 
            this.btnShowPos.Location = new System.Drawing.Point(103, 4);
            this.btnShowPos.Name = "btnShowPos";
            this.btnShowPos.Size = new System.Drawing.Size(94, 23);
            this.btnShowPos.TabIndex = 14;
            this.btnShowPos.Text = "选项位置";
            this.btnShowPos.UseVisualStyleBackColor = true;
            this.btnShowPos.Click += new System.EventHandler(this.btnShowPos_Click);
            // 
            // btnBGPic
            // 
            this.btnBGPic.Location = new System.Drawing.Point(197, 4);
            this.btnBGPic.Name = "btnBGPic";
            this.btnBGPic.Size = new System.Drawing.Size(94, 23);
            this.btnBGPic.TabIndex = 15;
            this.btnBGPic.Text = "自定义底图";
            this.btnBGPic.UseVisualStyleBackColor = true;
            this.btnBGPic.Click += new System.EventHandler(this.btnPic_Click);
            // 
            // panelBtn
            // 
            this.panelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.panelBtn.BackColor = System.Drawing.Color.Transparent;
            this.panelBtn.Controls.Add(this.chbHard);
            this.panelBtn.Controls.Add(this.btnClose);
            this.panelBtn.Controls.Add(this.btnOk);
            this.panelBtn.Controls.Add(this.lblTips);
            this.panelBtn.Location = new System.Drawing.Point(4, 256);
            this.panelBtn.Name = "panelBtn";
            this.panelBtn.Size = new System.Drawing.Size(386, 29);
            this.panelBtn.TabIndex = 13;
            // 
            // lblTips
            // 
            this.lblTips.AutoSize = true;
            this.lblTips.ForeColor = System.Drawing.SystemColors.AppWorkspace;
            this.lblTips.Location = new System.Drawing.Point(81, 6);
            this.lblTips.Name = "lblTips";
            this.lblTips.Size = new System.Drawing.Size(131, 12);
            this.lblTips.TabIndex = 11;
            this.lblTips.Text = "*已然支持数值、字符串";
            // 
            // chbItemSet
            // 
            this.chbItemSet.AutoSize = true;
            this.chbItemSet.Location = new System.Drawing.Point(294, 8);
            this.chbItemSet.Name = "chbItemSet";
            this.chbItemSet.Size = new System.Drawing.Size(84, 16);
            this.chbItemSet.TabIndex = 16;
            this.chbItemSet.Text = "个性化每项";
            this.chbItemSet.UseVisualStyleBackColor = true;
            this.chbItemSet.CheckedChanged += new System.EventHandler(this.chbItemSet_CheckedChanged);
            // 
            // panelSet
            // 
            this.panelSet.BackColor = System.Drawing.Color.Transparent;
            this.panelSet.Controls.Add(this.panelAlign);
            this.panelSet.Controls.Add(this.btnTimeOn);
            this.panelSet.Controls.Add(this.btnShowPos);
            this.panelSet.Controls.Add(this.btnBGPic);
            this.panelSet.Controls.Add(this.chbItemSet);
            this.panelSet.Location = new System.Drawing.Point(1, 254);
            this.panelSet.Name = "panelSet";
            this.panelSet.Size = new System.Drawing.Size(389, 108);
            this.panelSet.TabIndex = 17;
            this.panelSet.Visible = false;
            // 
            // panelAlign
            // 
            this.panelAlign.Controls.Add(this.btnAlighBottoms);
            this.panelAlign.Controls.Add(this.btnAlignMiddle);
            this.panelAlign.Controls.Add(this.btnAlignRight);
            this.panelAlign.Controls.Add(this.btnAlignCenter);
            this.panelAlign.Controls.Add(this.button1);
            this.panelAlign.Controls.Add(this.button2);
            this.panelAlign.Controls.Add(this.button4);
            this.panelAlign.Controls.Add(this.button3);
            this.panelAlign.Controls.Add(this.btnAlignTops);
            this.panelAlign.Controls.Add(this.btnAlignLefts);
            this.panelAlign.Location = new System.Drawing.Point(96, 29);
            this.panelAlign.Name = "panelAlign";
            this.panelAlign.Size = new System.Drawing.Size(283, 76);
            this.panelAlign.TabIndex = 17;
            this.panelAlign.Visible = false;
            // 
            // btnAlighBottoms
            // 
            this.btnAlighBottoms.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnAlighBottoms.Location = new System.Drawing.Point(131, 28);
            this.btnAlighBottoms.Name = "btnAlighBottoms";
            this.btnAlighBottoms.Size = new System.Drawing.Size(30, 23);
            this.btnAlighBottoms.TabIndex = 9;
            this.btnAlighBottoms.Text = "下";
            this.btnAlighBottoms.UseVisualStyleBackColor = true;
            this.btnAlighBottoms.Click += new System.EventHandler(this.btnAlighBottoms_Click);
            // 
            // btnAlignMiddle
            // 
            this.btnAlignMiddle.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnAlignMiddle.Location = new System.Drawing.Point(98, 28);
            this.btnAlignMiddle.Name = "btnAlignMiddle";
            this.btnAlignMiddle.Size = new System.Drawing.Size(30, 23);
            this.btnAlignMiddle.TabIndex = 8;
            this.btnAlignMiddle.Text = "中";
            this.btnAlignMiddle.UseVisualStyleBackColor = true;
            this.btnAlignMiddle.Click += new System.EventHandler(this.btnAlignMiddle_Click);
            // 
            // btnAlignRight
            // 
            this.btnAlignRight.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnAlignRight.Location = new System.Drawing.Point(131, 4);
            this.btnAlignRight.Name = "btnAlignRight";
            this.btnAlignRight.Size = new System.Drawing.Size(30, 23);
            this.btnAlignRight.TabIndex = 7;
            this.btnAlignRight.Text = "右";
            this.btnAlignRight.UseVisualStyleBackColor = true;
            this.btnAlignRight.Click += new System.EventHandler(this.btnAlignRight_Click);
            // 
            // btnAlignCenter
            // 
            this.btnAlignCenter.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnAlignCenter.Location = new System.Drawing.Point(98, 3);
            this.btnAlignCenter.Name = "btnAlignCenter";
            this.btnAlignCenter.Size = new System.Drawing.Size(30, 23);
            this.btnAlignCenter.TabIndex = 6;
            this.btnAlignCenter.Text = "中";
            this.btnAlignCenter.UseVisualStyleBackColor = true;
            this.btnAlignCenter.Click += new System.EventHandler(this.btnAlignCenter_Click);
            // 
            // button1
            // 
            this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.button1.Location = new System.Drawing.Point(164, 58);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(30, 23);
            this.button1.TabIndex = 5;
            this.button1.Text = "button1";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // button2
            // 
            this.button2.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.button2.Location = new System.Drawing.Point(131, 58);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(30, 23);
            this.button2.TabIndex = 4;
            this.button2.Text = "button2";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // button4
            // 
            this.button4.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.button4.Location = new System.Drawing.Point(98, 58);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(30, 23);
            this.button4.TabIndex = 3;
            this.button4.Text = "button4";
            this.button4.UseVisualStyleBackColor = true;
            // 
            // button3
            // 
            this.button3.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.button3.Location = new System.Drawing.Point(65, 58);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(30, 23);
            this.button3.TabIndex = 2;
            this.button3.Text = "button3";
            this.button3.UseVisualStyleBackColor = true;
            // 
            // btnAlignTops
            // 
            this.btnAlignTops.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnAlignTops.Location = new System.Drawing.Point(65, 28);
            this.btnAlignTops.Name = "btnAlignTops";
            this.btnAlignTops.Size = new System.Drawing.Size(30, 23);
            this.btnAlignTops.TabIndex = 1;
            this.btnAlignTops.Text = "上";
            this.btnAlignTops.UseVisualStyleBackColor = true;
            this.btnAlignTops.Click += new System.EventHandler(this.btnAlignTops_Click);
            // 
            // btnAlignLefts
            // 
            this.btnAlignLefts.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnAlignLefts.Location = new System.Drawing.Point(65, 3);
            this.btnAlignLefts.Name = "btnAlignLefts";
            this.btnAlignLefts.Size = new System.Drawing.Size(30, 23);
            this.btnAlignLefts.TabIndex = 0;
            this.btnAlignLefts.Text = "左";
            this.btnAlignLefts.UseVisualStyleBackColor = true;
            this.btnAlignLefts.Click += new System.EventHandler(this.btnAlignLefts_Click);
            // 
            // dataList1
            // 
            this.dataList1.AllItem = false;
            this.dataList1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.dataList1.FormattingEnabled = true;
            this.dataList1.ItemHeight = 14;
            this.dataList1.Location = new System.Drawing.Point(3, 24);
            this.dataList1.Name = "dataList1";
            this.dataList1.NoUserMenu = true;
            this.dataList1.OpenOtherButton = false;
            this.dataList1.OpenOtherButton2 = false;
            this.dataList1.OtherText = "> 设置选项出现条件 <";
            this.dataList1.OtherText2 = "> 个性化 <";
            this.dataList1.OtherTextColor = System.Drawing.Color.White;
            this.dataList1.OtherTextFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dataList1.OtherTextPoint = new System.Drawing.Point(150, 0);
            this.dataList1.OtherTextPoint2 = new System.Drawing.Point(290, 0);
            this.dataList1.Size = new System.Drawing.Size(361, 177);
            this.dataList1.TabIndex = 0;
            this.dataList1.TextLength = 0;
            this.dataList1.OnOtherButtonClick += new System.EventHandler(this.dataList1_OnOtherButtonClick);
            this.dataList1.OnOtherButton2Click += new System.EventHandler(this.dataList1_OnOtherButton2Click);
            this.dataList1.SelectedIndexChanged += new System.EventHandler(this.dataList1_SelectedIndexChanged);
            this.dataList1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dataList1_KeyDown);
            // 
            // M_PlotDiff
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(391, 287);
            this.Controls.Add(this.panelBtn);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panelSet);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "M_PlotDiff";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "文字选项";
            this.Load += new System.EventHandler(this.M_PlotDiff_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panelBtn.ResumeLayout(false);
            this.panelBtn.PerformLayout();
            this.panelSet.ResumeLayout(false);
            this.panelSet.PerformLayout();
            this.panelAlign.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        public DataStructure.EventCommand returnEvent;

        private MelvoBex.Dialog_F._4.M_PlotDiff_F function;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnClose;
        public DataList dataList1;
        public System.Windows.Forms.TextBox txtNewItem;

        private System.Windows.Forms.Panel panel1;

        public System.Windows.Forms.Button btnAdd;
        public System.Windows.Forms.Button btnDel;
        public System.Windows.Forms.Button btnTimeOn;

        public System.Windows.Forms.CheckBox chbHard;
        public System.Windows.Forms.Button btnShowPos;
        public System.Windows.Forms.Button btnBGPic;
        public System.Windows.Forms.Panel panelBtn;
        private System.Windows.Forms.Label lblTips;
        private System.Windows.Forms.ToolTip toolTip1;
        public System.Windows.Forms.CheckBox chbItemSet;
        public System.Windows.Forms.Panel panelSet;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Button btnAlignTops;
        private System.Windows.Forms.Button btnAlignLefts;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button btnAlighBottoms;
        private System.Windows.Forms.Button btnAlignMiddle;
        private System.Windows.Forms.Button btnAlignRight;
        private System.Windows.Forms.Button btnAlignCenter;
        public System.Windows.Forms.Panel panelAlign;
    }
}
