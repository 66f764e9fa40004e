/*
 * Runs a window for picking a cover template: the form only wires control events and forwards each
 * one to a TitleSelect_F helper, which receives this form and the SystemData in the constructor.
 * Most controls are public fields, so the helper can reach them through the form it holds. On load
 * the helper runs init and then updateAllPic, and every edit of the game-name box calls
 * updateAllPic again.
 */
using MelvoBex.Dialog._11;
using MelvoBex.Dialog_F._11;
using DataStructure;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MelvoBex.Dialog._11
{
    public class TitleSelect : Form
    {
        TitleSelect_F function;
        private Label label1;
        public Button btnRefresh;
        private Panel panel1;
        public Button btnBySelf;
        public TextBox txtGameName;
        public PictureBox picSelect;
        private Label label2;
        public Button btnClose;
        public Button btnImport;
        private Label label3;
        private PictureBox pictureBox1;
        public Panel panelLoad;
        public ProgressBar progressBar1;
        private PictureBox pictureBox2;
        public GroupBox groupBox1;
        private Label label4;
        public Panel panelLoading;
        private PictureBox pictureBox3;

        /// <summary>
        /// Starts empty and is never assigned in this file.
        /// </summary>
        public String newTitle = "";

        private System.ComponentModel.IContainer components = null;

        public TitleSelect(SystemData system)
        {
            InitializeComponent();
            // Built after InitializeComponent so that every control already exists when the helper
            // receives the form.
            function = new TitleSelect_F(this, system);
        }

        private void TitleSelect_Load(object sender, EventArgs e)
        {
            // init must finish before the first updateAllPic, since the load handler calls them in
            // that order.
            function.init();
            function.updateAllPic();
        }

        private void picSelect_Paint(object sender, PaintEventArgs e)
        {
            // This null check lets paint requests skip drawing while no helper is set; the mouse
            // and click handlers have no such check.
            if (function != null)
                function.drawAll(e.Graphics);
        }

        private void picSelect_MouseMove(object sender, MouseEventArgs e)
        {
            function.picMove(e);
        }

        private void picSelect_MouseLeave(object sender, EventArgs e)
        {
            function.picLeave();
        }

        private void picSelect_Click(object sender, EventArgs e)
        {
            function.picClick();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }


        private void btnBySelf_Click(object sender, EventArgs e)
        {
            function.showMaker();
        }


        private void btnImport_Click(object sender, EventArgs e)
        {
            function.import();
        }

        private void txtGameName_TextChanged(object sender, EventArgs e)
        {
            // This runs on every keystroke, so typing re-renders all previews each time.
            function.updateAllPic();
        }

        private void TitleSelect_Paint(object sender, PaintEventArgs e)
        {
            // Draws a one-pixel black line along the bottom row of the client area; ending at
            // Width + 1 takes it past the right edge.
            e.Graphics.DrawLine(new Pen(new SolidBrush(Color.Black)), new Point(0, this.ClientSize.Height - 1), new Point(this.ClientSize.Width + 1, this.ClientSize.Height - 1));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            label1 = new System.Windows.Forms.Label();
            txtGameName = new System.Windows.Forms.TextBox();
            btnRefresh = new System.Windows.Forms.Button();
            panel1 = new System.Windows.Forms.Panel();
            picSelect = new System.Windows.Forms.PictureBox();
            btnBySelf = new System.Windows.Forms.Button();
            label2 = new System.Windows.Forms.Label();
            btnClose = new System.Windows.Forms.Button();
            groupBox1 = new System.Windows.Forms.GroupBox();
            panelLoad = new System.Windows.Forms.Panel();
            label3 = new System.Windows.Forms.Label();
            progressBar1 = new System.Windows.Forms.ProgressBar();
            pictureBox1 = new System.Windows.Forms.PictureBox();
            pictureBox2 = new System.Windows.Forms.PictureBox();
            btnImport = new System.Windows.Forms.Button();
            panelLoading = new System.Windows.Forms.Panel();
            label4 = new System.Windows.Forms.Label();
            pictureBox3 = new System.Windows.Forms.PictureBox();
            panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(picSelect)).BeginInit();
            groupBox1.SuspendLayout();
            panelLoad.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBox2)).BeginInit();
            panelLoading.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(pictureBox3)).BeginInit();
            SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(34, 462);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(65, 12);
            label1.TabIndex = 0;
            label1.Text = "游戏名称：";
            // 
            // txtGameName
            // 
            txtGameName.Location = new System.Drawing.Point(96, 458);
            txtGameName.Name = "txtGameName";
            txtGameName.Size = new System.Drawing.Size(276, 21);
            txtGameName.TabIndex = 1;
            txtGameName.TextChanged += txtGameName_TextChanged;
            // 
            // btnRefresh
            // 
            btnRefresh.Location = new System.Drawing.Point(413, 457);
            btnRefresh.Name = "btnRefresh";
            btnRefresh.Size = new System.Drawing.Size(75, 23);
            btnRefresh.TabIndex = 2;
            btnRefresh.Text = "刷新";
            btnRefresh.UseVisualStyleBackColor = true;
            btnRefresh.Visible = false;
            // 
            // panel1
            // 
            panel1.Controls.Add(picSelect);
            panel1.Location = new System.Drawing.Point(0, 36);
            panel1.Margin = new System.Windows.Forms.Padding(0);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(751, 410);
            panel1.TabIndex = 3;
            // 
            // picSelect
            // 
            picSelect.Cursor = System.Windows.Forms.Cursors.Hand;
            picSelect.Dock = System.Windows.Forms.DockStyle.Fill;
            picSelect.Location = new System.Drawing.Point(0, 0);
            picSelect.Margin = new System.Windows.Forms.Padding(0);
            picSelect.Name = "picSelect";
            picSelect.Size = new System.Drawing.Size(751, 410);
            picSelect.TabIndex = 0;
            picSelect.TabStop = false;
            picSelect.Click += picSelect_Click;
            picSelect.Paint += picSelect_Paint;
            picSelect.MouseLeave += picSelect_MouseLeave;
            picSelect.MouseMove += picSelect_MouseMove;
            // 
            // btnBySelf
            // 
            btnBySelf.Location = new System.Drawing.Point(387, 457);
            btnBySelf.Name = "btnBySelf";
            btnBySelf.Size = new System.Drawing.Size(75, 23);
            btnBySelf.TabIndex = 4;
            btnBySelf.Text = "自己制作";
            btnBySelf.UseVisualStyleBackColor = true;
            btnBySelf.Click += btnBySelf_Click;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Font = new System.Drawing.Font("SimSun", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            label2.Location = new System.Drawing.Point(34, 18);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(231, 14);
            label2.TabIndex = 5;
            label2.Text = "点击选择一个模板或自己制作并导入";
            // 
            // btnClose
            // 
            btnClose.Location = new System.Drawing.Point(643, 458);
            btnClose.Name = "btnClose";
            btnClose.Size = new System.Drawing.Size(75, 23);
            btnClose.TabIndex = 6;
            btnClose.Text = "关闭";
            btnClose.UseVisualStyleBackColor = true;
            btnClose.Click += btnClose_Click;
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(label2);
            groupBox1.Controls.Add(panel1);
            groupBox1.Location = new System.Drawing.Point(0, 1);
            groupBox1.Margin = new System.Windows.Forms.Padding(0);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(752, 452);
            groupBox1.TabIndex = 7;
            groupBox1.TabStop = false;
            // 
            // panelLoad
            // 
            panelLoad.Controls.Add(label3);
            panelLoad.Controls.Add(progressBar1);
            panelLoad.Controls.Add(pictureBox1);
            panelLoad.Controls.Add(pictureBox2);
            panelLoad.Location = new System.Drawing.Point(0, 0);
            panelLoad.Name = "panelLoad";
            panelLoad.Size = new System.Drawing.Size(752, 481);
            panelLoad.TabIndex = 9;
            panelLoad.Visible = false;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(298, 240);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(251, 12);
            label3.TabIndex = 1;
            label3.Text = "正在为您加载初次模板信息，请稍等 \\(^o^)/~";
            // 
            // progressBar1
            // 
            progressBar1.Location = new System.Drawing.Point(300, 206);
            progressBar1.Name = "progressBar1";
            progressBar1.Size = new System.Drawing.Size(270, 12);
            progressBar1.TabIndex = 0;
            // 
            // pictureBox1
            // 
            pictureBox1.Location = new System.Drawing.Point(96, 319);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new System.Drawing.Size(460, 29);
            pictureBox1.TabIndex = 2;
            pictureBox1.TabStop = false;
            // 
            // pictureBox2
            // 
            pictureBox2.Image = Properties.Resources._16;
            pictureBox2.Location = new System.Drawing.Point(172, 142);
            pictureBox2.Name = "pictureBox2";
            pictureBox2.Size = new System.Drawing.Size(138, 146);
            pictureBox2.TabIndex = 3;
            pictureBox2.TabStop = false;
            // 
            // btnImport
            // 
            btnImport.Location = new System.Drawing.Point(477, 457);
            btnImport.Name = "btnImport";
            btnImport.Size = new System.Drawing.Size(75, 23);
            btnImport.TabIndex = 8;
            btnImport.Text = "导入模板";
            btnImport.UseVisualStyleBackColor = true;
            btnImport.Click += btnImport_Click;
            // 
            // panelLoading
            // 
            panelLoading.Controls.Add(label4);
            panelLoading.Controls.Add(pictureBox3);
            panelLoading.Location = new System.Drawing.Point(0, 36);
            panelLoading.Name = "panelLoading";
            panelLoading.Size = new System.Drawing.Size(751, 408);
            panelLoading.TabIndex = 10;
            panelLoading.Visible = false;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(297, 204);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(89, 12);
            label4.TabIndex = 0;
            label4.Text = "模版读取中……";
            // 
            // pictureBox3
            // 
            pictureBox3.Image = Properties.Resources._16;
            pictureBox3.Location = new System.Drawing.Point(172, 106);
            pictureBox3.Name = "pictureBox3";
            pictureBox3.Size = new System.Drawing.Size(138, 146);
            pictureBox3.TabIndex = 4;
            pictureBox3.TabStop = false;
            // 
            // TitleSelect
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(751, 490);
            Controls.Add(panelLoading);
            Controls.Add(panelLoad);
            Controls.Add(btnImport);
            Controls.Add(btnBySelf);
            Controls.Add(btnClose);
            Controls.Add(btnRefresh);
            Controls.Add(txtGameName);
            Controls.Add(label1);
            Controls.Add(groupBox1);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "TitleSelect";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "选择封面模板";
            Load += TitleSelect_Load;
            Paint += TitleSelect_Paint;
            panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(picSelect)).EndInit();
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            panelLoad.ResumeLayout(false);
            panelLoad.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBox2)).EndInit();
            panelLoading.ResumeLayout(false);
            panelLoading.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(pictureBox3)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion
    }
}
