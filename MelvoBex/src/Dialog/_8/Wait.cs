using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using MelvoBex.Root;

namespace MelvoBex.Dialog._8
{
    /// <summary>
    /// Checks for a newer editor while showing a wait message. Without one it closes with IsNew
    /// set; with one, and the user agreeing, it downloads the update packages
    /// (WebClass.downLoadUpdate) and starts the updater (MelvoBex_F.updateVersion).
    /// </summary>
    public class Wait : Form
    {
        /// <summary>
        /// Set by the menu's "check for updates", so that the caller tells the user the result.
        /// </summary>
        public bool MenuCheck = false;
        /// <summary>
        /// True when no newer version was found.
        /// </summary>
        public bool IsNew = false;
        /// <summary>
        /// True when the check was asked for whatever the automatic-update setting says.
        /// </summary>
        private bool mast;
        private Label lblMsg;
        private Thread thread;

        public Wait(bool mast)
        {
            this.mast = mast;
            InitializeComponent();
        }

        private void Wait_Load(object sender, EventArgs e)
        {
            thread = new Thread(check);
            thread.IsBackground = true;
            thread.Start();
        }

        private void check()
        {
            List<Hashtable> hash = WebClass.getUpdatePack();
            try
            {
                Invoke(new Action<List<Hashtable>>(checkEnd), hash);
            }
            catch (InvalidOperationException)
            {
                // The window was closed meanwhile.
            }
        }

        private void checkEnd(List<Hashtable> hash)
        {
            if (hash == null || hash.Count == 0)
            {
                IsNew = true;
                DialogResult = DialogResult.OK;
                return;
            }
            TempVar.updateVersions = WebClass.getNeedVersions(hash);
            if (MessageBox.Show(this, "发现新版本，是否现在升级？", "检查更新", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                DialogResult = DialogResult.OK;
                return;
            }
            lblMsg.Text = "正在下载更新，请稍候…";
            thread = new Thread(() =>
            {
                WebClass.downLoadUpdate(new object[] { hash });
                try
                {
                    Invoke(new Action(() =>
                    {
                        DialogResult = DialogResult.OK;
                        TempVar.MainForm.function.updateVersion();
                    }));
                }
                catch (InvalidOperationException)
                {
                }
            });
            thread.IsBackground = true;
            thread.Start();
        }

        private void InitializeComponent()
        {
            this.lblMsg = new Label();
            this.SuspendLayout();
            this.lblMsg.Dock = DockStyle.Fill;
            this.lblMsg.Text = "正在检查更新，请稍候…";
            this.lblMsg.TextAlign = ContentAlignment.MiddleCenter;
            this.ClientSize = new Size(260, 70);
            this.Controls.Add(this.lblMsg);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "检查更新";
            this.Load += new EventHandler(this.Wait_Load);
            this.ResumeLayout(false);
        }
    }
}
