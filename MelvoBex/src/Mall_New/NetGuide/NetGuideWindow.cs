/*
 * Offers an upgrade of a required platform component and reports the outcome through DialogResult.
 * The update button hides this window and shows NetDownloadDialog modally. It then starts the
 * downloaded setup file, whose path the dialog left in Tag, and waits for it to exit; only exit
 * code 0 yields OK. Declining, a failed download, a setup that cannot start, a nonzero exit or a
 * user close without OK yields Cancel, and most of these paths first show the same notice.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using MelvoBex.Properties;

namespace MelvoBex.Mall_New.NetGuide
{
    /// <summary>
    /// .NET 检查窗口
    /// </summary>
    public class NetGuideWindow : Form
    {
        private NetDownloadDialog _downloadDialog;
        private Process _netSetupProcess;
        private PictureBox pictureBox1;
        private Label label1;
        private Label label2;
        private Button btnUpdate;
        private LinkLabel lblNoUpdate;
        private IContainer components = null;

        public NetGuideWindow()
        {
            InitializeComponent();
            InitializeOfCustom();
        }

        private void InitializeOfCustom()
        {
            this.Icon = Resources.TOOL_ICO;
            this.FormClosed += NetGuideWindow_FormClosed;
        }

        /// <summary>
        /// A user close without an OK result also shows the fallback notice and reports Cancel.
        /// </summary>
        private void NetGuideWindow_FormClosed(Object sender, FormClosedEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing && DialogResult != DialogResult.OK)
            {
                MessageBox.Show("您未安装 .NET Framework 4.5 版本，\n已为您开启旧版素材库。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                DialogResult = DialogResult.Cancel;
            }
        }

        private void lblNoUpdate_LinkClicked(Object sender, LinkLabelLinkClickedEventArgs e)
        {
            MessageBox.Show("您未安装 .NET Framework 4.5 版本，\n已为您开启旧版素材库。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Returns only after both the download dialog and the setup process finish, so
        /// DialogResult is set once, at the end of the whole upgrade attempt.
        /// </summary>
        private void btnUpdate_Click(Object sender, EventArgs e)
        {
            _downloadDialog = new NetDownloadDialog();
            _downloadDialog.StartPosition = FormStartPosition.CenterScreen;
            // The window is hidden rather than closed, so it stays alive and its DialogResult can
            // still be set after the download dialog returns.
            this.Hide();
            if (_downloadDialog.ShowDialog() == DialogResult.OK)
            {
                _netSetupProcess = new Process();
                _netSetupProcess.StartInfo.FileName = _downloadDialog.Tag.ToString();
                Boolean started = true;
                // Win32Exception covers a file that cannot be launched and
                // InvalidOperationException a missing file name; either way the process object is
                // released and the result is Cancel.
                try
                {
                    _netSetupProcess.Start();
                }
                catch (Win32Exception)
                {
                    started = false;
                }
                catch (InvalidOperationException)
                {
                    started = false;
                }
                if (!started)
                {
                    _netSetupProcess.Dispose();
                    _netSetupProcess = null;
                    MessageBox.Show("您未安装 .NET Framework 4.5 版本，\n已为您开启旧版素材库。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    DialogResult = DialogResult.Cancel;
                    return;
                }
                // Waits with no timeout, so this handler does not return until the installer
                // exits.
                _netSetupProcess.WaitForExit();
                // Exit code 0 is the only value treated as success; any other code reports Cancel
                // without showing the notice.
                if (_netSetupProcess.ExitCode == 0)
                {
                    _netSetupProcess.Close();
                    _netSetupProcess.Dispose();
                    _netSetupProcess = null;
                    DialogResult = DialogResult.OK;
                }
                else
                {
                    _netSetupProcess.Close();
                    _netSetupProcess.Dispose();
                    _netSetupProcess = null;
                    DialogResult = DialogResult.Cancel;
                }
            }
            else
            {
                MessageBox.Show("您未安装 .NET Framework 4.5 版本，\n已为您开启旧版素材库。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                DialogResult = DialogResult.Cancel;
            }
        }

        protected override void Dispose(Boolean disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.btnUpdate = new System.Windows.Forms.Button();
            this.lblNoUpdate = new System.Windows.Forms.LinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::MelvoBex.Properties.Resources.图标;
            this.pictureBox1.Location = new System.Drawing.Point(12, 36);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(128, 128);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("宋体", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new System.Drawing.Point(146, 36);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(230, 21);
            this.label1.TabIndex = 1;
            this.label1.Text = "系统必要组件版本较低";
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label2.Location = new System.Drawing.Point(146, 80);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(301, 84);
            this.label2.TabIndex = 2;
            this.label2.Text = "升级.net Framework版本即可开启新版素材库。\r\n\r\n享受加载速度更快、稳定性更强、内容更多三大优势。\r\n\r\n\r\n还在等什么，快来升级吧！";
            // 
            // btnUpdate
            // 
            this.btnUpdate.Location = new System.Drawing.Point(372, 179);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new System.Drawing.Size(75, 25);
            this.btnUpdate.TabIndex = 3;
            this.btnUpdate.Text = "立即升级";
            this.btnUpdate.UseVisualStyleBackColor = true;
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            // 
            // lblNoUpdate
            // 
            this.lblNoUpdate.AutoSize = true;
            this.lblNoUpdate.Location = new System.Drawing.Point(313, 185);
            this.lblNoUpdate.Name = "lblNoUpdate";
            this.lblNoUpdate.Size = new System.Drawing.Size(53, 12);
            this.lblNoUpdate.TabIndex = 4;
            this.lblNoUpdate.TabStop = true;
            this.lblNoUpdate.Text = "暂不升级";
            this.lblNoUpdate.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblNoUpdate_LinkClicked);
            // 
            // NetGuideWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(459, 216);
            this.Controls.Add(this.lblNoUpdate);
            this.Controls.Add(this.btnUpdate);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NetGuideWindow";
            this.Text = "升级提醒";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
