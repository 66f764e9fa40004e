using System;
using System.Drawing;
using System.Windows.Forms;
using DataStructure;

namespace MelvoBex.Dialog._6
{
    /// <summary>
    /// 打开指定网页: opens a web page in the player's browser (Parameter[0] the address).
    /// </summary>
    public class M_OpenUrl : Form
    {
        public EventCommand mainEC;
        public bool OK = false;
        private TextBox txtUrl;

        public M_OpenUrl(int deep) : this(null, deep)
        {
        }

        public M_OpenUrl(EventCommand ec, int deep)
        {
            mainEC = ec != null && ec.Code == EventCommand.EventID.dk打开指定网页 ? ec
                : new EventCommand(EventCommand.EventID.dk打开指定网页, deep, new string[] { "http://" }, 0, 0);
            txtUrl = new TextBox() { Location = new Point(60, 14), Size = new Size(300, 21), Text = mainEC.Parameter[0] };
            DialogLayout.Finish(this, "打开指定网页", 372, 90, DialogLayout.Button("确定", 0, 0, btnOk_Click), DialogLayout.Label("网址：", 12, 14), txtUrl);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // A blank address keeps the dialog open. The text is stored trimmed and not checked
            // any further.
            if (txtUrl.Text.Trim() == "") return;
            mainEC.Parameter = new string[] { txtUrl.Text.Trim() };
            OK = true;
            Close();
        }
    }
}
