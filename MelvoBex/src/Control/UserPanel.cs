/*
 * Hosts a user panel built from an avatar picture box, a clickable name label, hidden level and
 * VIP labels and a hidden crystal icon, and hands drawing and mouse work to a UserPanel_F helper
 * that receives this control. The constructor builds the child controls first and only then
 * creates the helper. Paint, resize and mouse events are forwarded to it. Most forwarders skip the
 * call while the helper is still null.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MelvoBex.Control_F;

namespace MelvoBex.Control
{
    /// <summary>
    /// 用户面板
    /// </summary>
    public class UserPanel : UserControl
    {
        public UserPanel_F function;

        private System.ComponentModel.IContainer components = null;

        public UserPanel()
        {
            InitializeComponent();
            // The helper is created after InitializeComponent, so the child controls already exist
            // when it receives this panel.
            function = new UserPanel_F(this);
        }

        #region UI EVENT
        private void UserPanel_Paint(object sender, PaintEventArgs e)
        {
            // This handler does not check for null, unlike the other forwarders, so it relies on
            // the helper already being set when the first paint arrives.
            function.drawAll(e.Graphics);
        }
        
        private void label1_Click(object sender, EventArgs e)
        {
            // The click is logged as a mouse-click action before changeUser runs, so the log entry
            // exists even if the user switch fails.
            Root.LogClass.AddLog(Root.LogClass.操作类型.鼠标单击, "登录", "使用用户面板的登录");
            function.changeUser();
        }
        private void pictureBox2_Click(object sender, EventArgs e)
        {
            // Passes this control's window handle along with the fixed id and an empty string.
            Root.WebClass.JumpTo6RWeb(1001, Handle, "");
        }
        private void UserPanel_MouseDown(object sender, MouseEventArgs e)
        {
            function.MissionClick(e);
        }
        private void UserPanel_Resize(object sender, EventArgs e)
        {
            // The null guard lets a resize that arrives before the constructor assigns the helper
            // pass without a call.
            if(function != null)
                function.update(false);
        }

        private void UserPanel_MouseMove(object sender, MouseEventArgs e)
        {
            if (function != null)
                function.mouse_move(e);
        }

        private void UserPanel_MouseLeave(object sender, EventArgs e)
        {
            if (function != null)
                function.mouse_leave();
        }

        private void UserPanel_Click(object sender, EventArgs e)
        {
            if (function != null)
                function.mouse_click();
        }
        #endregion

        private void pictureBox1_Paint(object sender, PaintEventArgs e)
        {
            // The sign-in overlay is drawn over the avatar only while Root.TempVar.IsSigIning is
            // true and the helper exists; otherwise the picture box paints just its image.
            if (Root.TempVar.IsSigIning && function != null)
            {
                function.drawSignIning(e.Graphics);
            }
        }

        #region UI
        public Label UserName;
        public Label Lv;
        public PictureBox pictureBox1;
        public Label VIP;
        public PictureBox pictureBox2;
        public ToolTip toolTip;
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.UserName = new System.Windows.Forms.Label();
            this.Lv = new System.Windows.Forms.Label();
            this.VIP = new System.Windows.Forms.Label();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // UserName
            // 
            this.UserName.AutoSize = true;
            this.UserName.Cursor = System.Windows.Forms.Cursors.Hand;
            this.UserName.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.UserName.ForeColor = System.Drawing.Color.FromArgb(51, 102, 153);
            this.UserName.Location = new System.Drawing.Point(91, 7);
            this.UserName.Name = "UserName";
            this.UserName.Size = new System.Drawing.Size(41, 12);
            this.UserName.TabIndex = 1;
            this.UserName.Text = "点击登录";
            this.UserName.Click += new System.EventHandler(this.label1_Click);
            // 
            // Lv
            // 
            this.Lv.AutoSize = true;
            this.Lv.BackColor = System.Drawing.Color.Transparent;
            this.Lv.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Lv.ForeColor = System.Drawing.SystemColors.AppWorkspace;
            this.Lv.Location = new System.Drawing.Point(138, 7);
            this.Lv.Name = "Lv";
            this.Lv.Size = new System.Drawing.Size(35, 12);
            this.Lv.TabIndex = 5;
            this.Lv.Text = "Lv.-1";
            this.Lv.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.Lv.Visible = false;
            // 
            // VIP
            // 
            this.VIP.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.VIP.ForeColor = System.Drawing.Color.Red;
            this.VIP.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.VIP.Location = new System.Drawing.Point(277, 5);
            this.VIP.Name = "VIP";
            this.VIP.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.VIP.Size = new System.Drawing.Size(59, 12);
            this.VIP.TabIndex = 8;
            this.VIP.Text = "9999.99 ";
            this.VIP.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.VIP.Visible = false;
            // 
            // pictureBox2
            // 
            this.pictureBox2.BackgroundImage = Properties.Resources.icon16_crystal;
            this.pictureBox2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBox2.Location = new System.Drawing.Point(263, 3);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(16, 16);
            this.pictureBox2.TabIndex = 9;
            this.pictureBox2.TabStop = false;
            this.toolTip.SetToolTip(this.pictureBox2, "充值彩虹币");
            this.pictureBox2.Visible = false;
            this.pictureBox2.Click += new System.EventHandler(this.pictureBox2_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.FromArgb(239, 231, 207);
            this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox1.Image = Properties.Resources.MainIco;
            this.pictureBox1.Location = new System.Drawing.Point(2, 2);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(85, 85);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox1_Paint);
            // 
            // UserPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.UserName);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.VIP);
            this.Controls.Add(this.Lv);
            this.Controls.Add(this.pictureBox1);
            this.DoubleBuffered = true;
            this.Name = "UserPanel";
            this.Size = new System.Drawing.Size(337, 89);
            this.Click += new System.EventHandler(this.UserPanel_Click);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.UserPanel_Paint);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.UserPanel_MouseDown);
            this.MouseLeave += new System.EventHandler(this.UserPanel_MouseLeave);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.UserPanel_MouseMove);
            this.Resize += new System.EventHandler(this.UserPanel_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
