using System;
using System.Windows.Forms;
using MelvoBex.Root;

namespace MelvoBex.Dialog._2
{
    /// <summary>
    /// 离线提示: what needs the user to be signed in (testing a new project, cloud materials)
    /// offers to sign in; TempVar.uInfo tells the caller whether it happened.
    /// </summary>
    public class Offline : Form
    {
        public Offline()
        {
            DialogLayout.Finish(this, "提示", 300, 100, DialogLayout.Button("登录", 0, 0, btnSignIn_Click),
                DialogLayout.Label("您现在处于离线状态，登录后才能使用此功能。", 12, 16));
        }

        private void btnSignIn_Click(object sender, EventArgs e)
        {
            Close();
            TempVar.MainForm.function.showSignIn();
        }
    }
}
