using System;
namespace MelvoBex.Dialog._9
{
    partial class CloudOpen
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
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btnOpen = new System.Windows.Forms.Button();
            this.btnRun = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.cloudProjceItem1 = new MelvoBex.Dialog._9.CloudProjectItem(this.components);
            this.panel3 = new System.Windows.Forms.Panel();
            this.cloudProjectItemC1 = new MelvoBex.Dialog._9.CloudProjectItemC(this.components);
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.toolRun = new System.Windows.Forms.ToolStripMenuItem();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.cbhDownStory = new System.Windows.Forms.CheckBox();
            this.tBSearchProject = new System.Windows.Forms.TextBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOpen
            // 
            this.btnOpen.Location = new System.Drawing.Point(326, 379);
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new System.Drawing.Size(75, 23);
            this.btnOpen.TabIndex = 2;
            this.btnOpen.Text = "打开工程";
            this.btnOpen.UseVisualStyleBackColor = true;
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // btnRun
            // 
            this.btnRun.Location = new System.Drawing.Point(408, 379);
            this.btnRun.Name = "btnRun";
            this.btnRun.Size = new System.Drawing.Size(75, 23);
            this.btnRun.TabIndex = 3;
            this.btnRun.Text = "运行游戏";
            this.btnRun.UseVisualStyleBackColor = true;
            this.btnRun.Click += new System.EventHandler(this.btnRun_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.cloudProjceItem1);
            this.panel2.Location = new System.Drawing.Point(12, 48);
            this.panel2.Margin = new System.Windows.Forms.Padding(1);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(235, 327);
            this.panel2.TabIndex = 4;
            // 
            // cloudProjceItem1
            // 
            this.cloudProjceItem1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.cloudProjceItem1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cloudProjceItem1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.cloudProjceItem1.FormattingEnabled = true;
            this.cloudProjceItem1.ImeMode = System.Windows.Forms.ImeMode.Close;
            this.cloudProjceItem1.IntegralHeight = false;
            this.cloudProjceItem1.ItemHeight = 60;
            this.cloudProjceItem1.Location = new System.Drawing.Point(0, 0);
            this.cloudProjceItem1.Name = "cloudProjceItem1";
            this.cloudProjceItem1.ScrollAlwaysVisible = true;
            this.cloudProjceItem1.Size = new System.Drawing.Size(235, 327);
            this.cloudProjceItem1.TabIndex = 0;
            this.cloudProjceItem1.SelectedIndexChanged += new System.EventHandler(this.cloudProjceItem1_SelectedIndexChanged);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.cloudProjectItemC1);
            this.panel3.Location = new System.Drawing.Point(251, 27);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(231, 348);
            this.panel3.TabIndex = 5;
            // 
            // cloudProjectItemC1
            // 
            this.cloudProjectItemC1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.cloudProjectItemC1.ContextMenuStrip = this.contextMenuStrip1;
            this.cloudProjectItemC1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cloudProjectItemC1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.cloudProjectItemC1.FormattingEnabled = true;
            this.cloudProjectItemC1.ImeMode = System.Windows.Forms.ImeMode.Close;
            this.cloudProjectItemC1.IntegralHeight = false;
            this.cloudProjectItemC1.ItemHeight = 60;
            this.cloudProjectItemC1.Location = new System.Drawing.Point(0, 0);
            this.cloudProjectItemC1.Name = "cloudProjectItemC1";
            this.cloudProjectItemC1.ScrollAlwaysVisible = true;
            this.cloudProjectItemC1.Size = new System.Drawing.Size(231, 348);
            this.cloudProjectItemC1.TabIndex = 0;
            this.cloudProjectItemC1.SelectedIndexChanged += new System.EventHandler(this.cloudProjectItemC1_SelectedIndexChanged);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolOpen,
            this.toolRun});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(125, 48);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // toolOpen
            // 
            this.toolOpen.Name = "toolOpen";
            this.toolOpen.Size = new System.Drawing.Size(124, 22);
            this.toolOpen.Text = "打开工程";
            this.toolOpen.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // toolRun
            // 
            this.toolRun.Name = "toolRun";
            this.toolRun.Size = new System.Drawing.Size(124, 22);
            this.toolRun.Text = "运行游戏";
            this.toolRun.Click += new System.EventHandler(this.btnRun_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(13, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(89, 12);
            this.label1.TabIndex = 6;
            this.label1.Text = "游戏工程信息：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(249, 9);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(113, 12);
            this.label2.TabIndex = 7;
            this.label2.Text = "游戏工程下载列表：";
            // 
            // cbhDownStory
            // 
            this.cbhDownStory.AutoSize = true;
            this.cbhDownStory.Location = new System.Drawing.Point(12, 379);
            this.cbhDownStory.Name = "cbhDownStory";
            this.cbhDownStory.Size = new System.Drawing.Size(132, 16);
            this.cbhDownStory.TabIndex = 9;
            this.cbhDownStory.Text = "只下载工程数据文件";
            this.cbhDownStory.UseVisualStyleBackColor = true;
            // 
            // tBSearchProject
            // 
            this.tBSearchProject.BackColor = System.Drawing.Color.OldLace;
            this.tBSearchProject.ForeColor = System.Drawing.Color.DarkGray;
            this.tBSearchProject.Location = new System.Drawing.Point(12, 27);
            this.tBSearchProject.Margin = new System.Windows.Forms.Padding(1);
            this.tBSearchProject.Name = "tBSearchProject";
            this.tBSearchProject.Size = new System.Drawing.Size(235, 21);
            this.tBSearchProject.TabIndex = 10;
            this.tBSearchProject.Text = "搜索工程";
            this.tBSearchProject.Enter += new System.EventHandler(this.tBSearchProject_Enter);
            this.tBSearchProject.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tBSearchProject_KeyDown);
            this.tBSearchProject.Leave += new System.EventHandler(this.tBSearchProject_Leave);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.OldLace;
            this.pictureBox1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBox1.Image = global::MelvoBex.Properties.Resources.fangdajing;
            this.pictureBox1.Location = new System.Drawing.Point(226, 29);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(18, 18);
            this.pictureBox1.TabIndex = 11;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
            // 
            // CloudOpen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(494, 409);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.tBSearchProject);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnRun);
            this.Controls.Add(this.btnOpen);
            this.Controls.Add(this.cbhDownStory);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CloudOpen";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "打开备份工程";
            this.Load += new System.EventHandler(this.CloudOpen_Load);
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        public CloudProjectItem cloudProjceItem1;
        private CloudProjectItemC cloudProjectItemC1;
        private System.Windows.Forms.Button btnOpen;
        private System.Windows.Forms.Button btnRun;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem toolOpen;
        private System.Windows.Forms.ToolStripMenuItem toolRun;
        public System.Windows.Forms.CheckBox cbhDownStory;
        private System.Windows.Forms.TextBox tBSearchProject;
        private System.Windows.Forms.PictureBox pictureBox1;
    }
}
