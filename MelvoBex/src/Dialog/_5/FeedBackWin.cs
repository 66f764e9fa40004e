/*
 * Collects a problem report in four text boxes and sends it with WebClass.upFeedBack when 提交 is
 * pressed. isOk holds the result of the last send. The form closes only after a send that
 * succeeds, so after a failure the typed text stays in place for another try.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MelvoBex.Root;

namespace MelvoBex.Dialog._5
{
    /// <summary>
    /// 反馈问题: a problem report (title, content, QQ and phone), sent by WebClass.upFeedBack; the
    /// user is told whether it arrived.
    /// </summary>
    public class FeedBackWin : Form
    {
        public bool isOk = false;
        private TextBox txtTitle;
        private TextBox txtMsg;
        private TextBox txtQQ;
        private TextBox txtTel;

        public FeedBackWin()
        {
            txtTitle = new TextBox() { Location = new Point(60, 12), Size = new Size(288, 21) };
            txtMsg = new TextBox() { Location = new Point(60, 39), Multiline = true, ScrollBars = ScrollBars.Vertical, Size = new Size(288, 120) };
            txtQQ = new TextBox() { Location = new Point(60, 165), Size = new Size(110, 21) };
            txtTel = new TextBox() { Location = new Point(238, 165), Size = new Size(110, 21) };
            DialogLayout.Finish(this, "反馈问题", 360, 235, DialogLayout.Button("提交", 0, 0, btnOk_Click),
                DialogLayout.Label("标题：", 12, 12), txtTitle, DialogLayout.Label("内容：", 12, 39), txtMsg,
                DialogLayout.Label("QQ：", 12, 165), txtQQ, DialogLayout.Label("电话：", 190, 165), txtTel);
            // With no AcceptButton, pressing Enter does not trigger 提交.
            AcceptButton = null;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Content that is empty or only spaces sends nothing and shows no message. The title,
            // QQ and phone may be empty.
            if (txtMsg.Text.Trim() == "") return;
            // All four fields are trimmed before sending.
            isOk = WebClass.upFeedBack(txtTitle.Text.Trim(), txtMsg.Text.Trim(), txtQQ.Text.Trim(), txtTel.Text.Trim());
            MessageBox.Show(isOk ? "反馈已提交，谢谢！" : "反馈提交失败，请检查网络后再试。", "反馈问题");
            if (isOk) Close();
        }
    }
}
