/*
 * Signs a user in. Load fills the fields from GlobalInfo.CurrentUserInfo according to the int in
 * Tag. A click reads the fields on the UI thread and runs UserView.SignIn on a pool thread. On
 * success the window closes with OK; on failure it stays open with an error message.
 */
using System;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using Material.Data;
using Material.Proxy;

namespace Material.UI.User
{
    /// <summary>
    /// 登录窗口。Tag is the case it was opened for: 0 no remembered user, 1 the remembered user (name and
    /// password filled in), 2 signing in again from the user bar (name filled in). Closes with OK once signed in.
    /// </summary>
    public class SignInWindow : Form
    {
        private Label labUserName;
        private TextBox txtUserName;
        private Label labPassword;
        private TextBox txtPassword;
        private CheckBox chbRemember;
        private CheckBox chbAuto;
        private Label labMessage;
        private Button btnSignIn;
        private Button btnCancel;

        public SignInWindow()
        {
            InitializeComponent();
        }

        private void SignInWindow_Load(object sender, EventArgs e)
        {
            UserInfo userInfo = GlobalInfo.CurrentUserInfo;
            // Tag must hold an int before the window loads, because the cast unboxes it.
            if ((int)Tag != 0)
            {
                txtUserName.Text = userInfo.UserName;
            }
            if ((int)Tag == 1)
            {
                txtPassword.Text = userInfo.Password;
                chbRemember.Checked = true;
            }
        }

        private async void btnSignIn_Click(object sender, EventArgs e)
        {
            // The values are read here because the pool thread below must not touch the controls.
            string userName = txtUserName.Text.Trim();
            string password = txtPassword.Text;
            bool isRemember = chbRemember.Checked;
            bool isAuto = chbAuto.Checked;

            // Disabled while waiting so a second click cannot start a second sign-in; it is
            // re-enabled after either outcome.
            btnSignIn.Enabled = false;
            labMessage.Text = "正在登录…";
            bool isSucceed = await Task.Run(() => UserView.SignIn(userName, password, isRemember, isAuto));
            btnSignIn.Enabled = true;
            if (!isSucceed)
            {
                labMessage.Text = "用户名或密码错误";
                return;
            }

            // Closes the modal window; the caller reads OK as signed in.
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            labUserName = new Label();
            txtUserName = new TextBox();
            labPassword = new Label();
            txtPassword = new TextBox();
            chbRemember = new CheckBox();
            chbAuto = new CheckBox();
            labMessage = new Label();
            btnSignIn = new Button();
            btnCancel = new Button();
            SuspendLayout();
            // 
            // labUserName
            // 
            labUserName.AutoSize = true;
            labUserName.Location = new Point(20, 23);
            labUserName.Name = "labUserName";
            labUserName.Text = "用户名";
            // 
            // txtUserName
            // 
            txtUserName.Location = new Point(80, 20);
            txtUserName.Name = "txtUserName";
            txtUserName.Size = new Size(180, 21);
            txtUserName.TabIndex = 0;
            // 
            // labPassword
            // 
            labPassword.AutoSize = true;
            labPassword.Location = new Point(20, 55);
            labPassword.Name = "labPassword";
            labPassword.Text = "密码";
            // 
            // txtPassword
            // 
            txtPassword.Location = new Point(80, 52);
            txtPassword.Name = "txtPassword";
            txtPassword.PasswordChar = '*';
            txtPassword.Size = new Size(180, 21);
            txtPassword.TabIndex = 1;
            // 
            // chbRemember
            // 
            chbRemember.AutoSize = true;
            chbRemember.Location = new Point(80, 82);
            chbRemember.Name = "chbRemember";
            chbRemember.TabIndex = 2;
            chbRemember.Text = "记住密码";
            // 
            // chbAuto
            // 
            chbAuto.AutoSize = true;
            chbAuto.Location = new Point(170, 82);
            chbAuto.Name = "chbAuto";
            chbAuto.TabIndex = 3;
            chbAuto.Text = "自动登录";
            // 
            // labMessage
            // 
            labMessage.ForeColor = Color.Red;
            labMessage.Location = new Point(20, 108);
            labMessage.Name = "labMessage";
            labMessage.Size = new Size(240, 18);
            // 
            // btnSignIn
            // 
            btnSignIn.Location = new Point(80, 132);
            btnSignIn.Name = "btnSignIn";
            btnSignIn.Size = new Size(85, 25);
            btnSignIn.TabIndex = 4;
            btnSignIn.Text = "登录";
            btnSignIn.Click += btnSignIn_Click;
            // 
            // btnCancel
            // 
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(175, 132);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(85, 25);
            btnCancel.TabIndex = 5;
            btnCancel.Text = "取消";
            // 
            // SignInWindow
            // 
            AcceptButton = btnSignIn;
            CancelButton = btnCancel;
            ClientSize = new Size(284, 175);
            Controls.Add(labUserName);
            Controls.Add(txtUserName);
            Controls.Add(labPassword);
            Controls.Add(txtPassword);
            Controls.Add(chbRemember);
            Controls.Add(chbAuto);
            Controls.Add(labMessage);
            Controls.Add(btnSignIn);
            Controls.Add(btnCancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "SignInWindow";
            ShowInTaskbar = false;
            Text = "登录";
            Load += SignInWindow_Load;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
