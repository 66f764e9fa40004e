/*
 * Edits the project directory held in GlobalInfo. Load shows the current value, and Browse opens a
 * folder picker starting at whatever is typed. OK stores the trimmed text, builds the folder tree
 * and saves only in a standalone run. Cancel closes without touching GlobalInfo.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Material.Proxy;

namespace Material.UI.User
{
    /// <summary>
    /// 设置：项目目录（素材下载保存到这里）。OK makes the folder tree of the project and, when the browser runs
    /// on its own, saves the setting.
    /// </summary>
    public class SettingDialog : Form
    {
        private Label labProjectRoot;
        private TextBox txtProjectRoot;
        private Button btnBrowse;
        private Button btnOK;
        private Button btnCancel;

        public SettingDialog()
        {
            InitializeComponent();
        }

        private void SettingDialog_Load(object sender, EventArgs e)
        {
            txtProjectRoot.Text = GlobalInfo.ProjectRootDirectory;
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog folderDialog = new FolderBrowserDialog())
            {
                // The picker starts at the typed path, even one the user has just edited.
                folderDialog.SelectedPath = txtProjectRoot.Text;
                if (folderDialog.ShowDialog(this) == DialogResult.OK)
                {
                    txtProjectRoot.Text = folderDialog.SelectedPath;
                }
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            GlobalInfo.ProjectRootDirectory = txtProjectRoot.Text.Trim();
            // Takes no argument, so it must run after the value is stored on the line above.
            GlobalInfo.BuildProjectDirectory();
            // When started by the editor, the new folder lasts only for this run.
            if (GlobalInfo.IsIndependent)
            {
                GlobalInfo.Save();
            }
            // Setting DialogResult closes the modal dialog and hands OK to the caller.
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            labProjectRoot = new Label();
            txtProjectRoot = new TextBox();
            btnBrowse = new Button();
            btnOK = new Button();
            btnCancel = new Button();
            SuspendLayout();
            // 
            // labProjectRoot
            // 
            labProjectRoot.AutoSize = true;
            labProjectRoot.Location = new Point(20, 23);
            labProjectRoot.Name = "labProjectRoot";
            labProjectRoot.Text = "项目目录";
            // 
            // txtProjectRoot
            // 
            txtProjectRoot.Location = new Point(90, 20);
            txtProjectRoot.Name = "txtProjectRoot";
            txtProjectRoot.Size = new Size(260, 21);
            txtProjectRoot.TabIndex = 0;
            // 
            // btnBrowse
            // 
            btnBrowse.Location = new Point(356, 18);
            btnBrowse.Name = "btnBrowse";
            btnBrowse.Size = new Size(60, 25);
            btnBrowse.TabIndex = 1;
            btnBrowse.Text = "浏览…";
            btnBrowse.Click += btnBrowse_Click;
            // 
            // btnOK
            // 
            btnOK.Location = new Point(240, 60);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(85, 25);
            btnOK.TabIndex = 2;
            btnOK.Text = "确定";
            btnOK.Click += btnOK_Click;
            // 
            // btnCancel
            // 
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(331, 60);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(85, 25);
            btnCancel.TabIndex = 3;
            btnCancel.Text = "取消";
            // 
            // SettingDialog
            // 
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new Size(436, 100);
            Controls.Add(labProjectRoot);
            Controls.Add(txtProjectRoot);
            Controls.Add(btnBrowse);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "SettingDialog";
            ShowInTaskbar = false;
            Text = "设置";
            Load += SettingDialog_Load;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
