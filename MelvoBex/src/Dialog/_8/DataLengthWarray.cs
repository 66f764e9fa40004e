using System;
using System.Drawing;
using System.Windows.Forms;

namespace MelvoBex.Dialog._8
{
    /// <summary>
    /// 工程过大: a PC project over 60 MB; is_ok when the user packs it anyway.
    /// </summary>
    public class DataLengthWarray : Form
    {
        public bool is_ok = false;

        public DataLengthWarray()
        {
            Label label1 = new Label() { Location = new Point(16, 16), Size = new Size(300, 60),
                Text = "工程文件超过了60MB，打包和下载都会很慢哦。\n建议删除没有用到的素材后再打包。\n仍然要继续打包吗？" };
            Button btnOk = new Button() { Location = new Point(160, 86), Size = new Size(75, 25), Text = "继续打包" };
            Button btnCancel = new Button() { Location = new Point(241, 86), Size = new Size(75, 25), Text = "取消" };
            btnOk.Click += delegate { is_ok = true; Close(); };
            btnCancel.Click += delegate { Close(); };
            ClientSize = new Size(332, 124);
            Controls.AddRange(new System.Windows.Forms.Control[] { label1, btnOk, btnCancel });
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "工程过大";
        }
    }
}
