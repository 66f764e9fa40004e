using System;
using System.Drawing;
using System.Windows.Forms;

namespace MelvoBex.Dialog._8
{
    /// <summary>
    /// 版本过低: the server refuses to pack for this tool version (code 181).
    /// </summary>
    public class VersionCanToMakePack : Form
    {
        public VersionCanToMakePack()
        {
            Label label1 = new Label() { Location = new Point(16, 16), Size = new Size(300, 50),
                Text = "当前制作工具的版本过低，服务器拒绝了打包请求。\n请更新到最新版本后再打包。" };
            Button btnOk = new Button() { Location = new Point(241, 76), Size = new Size(75, 25), Text = "确定" };
            btnOk.Click += delegate { Close(); };
            ClientSize = new Size(332, 114);
            Controls.AddRange(new System.Windows.Forms.Control[] { label1, btnOk });
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "版本过低";
        }
    }
}
