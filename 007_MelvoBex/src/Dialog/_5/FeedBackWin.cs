using System;
using System.Drawing;
using System.Windows.Forms;
using MelvoBex.Root;

namespace MelvoBex.Dialog._5
{
    /// <summary>
    /// 反馈问题: a problem report, kept in the editor's operation log (exported with 导出操作记录).
    /// </summary>
    public class FeedBackWin : Form
    {
        public bool isOk = false;
        private TextBox txtMsg;

        public FeedBackWin()
        {
            txtMsg = new TextBox() { Location = new Point(12, 30), Multiline = true, ScrollBars = ScrollBars.Vertical, Size = new Size(336, 140) };
            DialogLayout.Finish(this, "反馈问题", 360, 215, DialogLayout.Button("提交", 0, 0, btnOk_Click), DialogLayout.Label("请描述遇到的问题：", 12, 8), txtMsg);
            AcceptButton = null;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (txtMsg.Text.Trim() == "") return;
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "反馈问题", txtMsg.Text.Trim());
            isOk = true;
            Close();
        }
    }
}
