using System;
using System.Drawing;
using System.Windows.Forms;

namespace MelvoBex.Dialog._8
{
    /// <summary>
    /// 选项计时: a time limit on a story branch's options. msg (the branch's timer fields):
    /// 0 "1" on / "0" off, 1 the seconds, 2 the text of the option taken when time runs out,
    /// 3 "1" to show the countdown, 4 "0".
    /// </summary>
    public class TimeCon : Form
    {
        public string[] msg;
        public bool isOk = false;
        private CheckBox chbOn, chbShow;
        private NumericUpDown nudTime;
        private TextBox txtEnd;

        public TimeCon(string[] timer)
        {
            msg = (string[])timer.Clone();
            int time;
            chbOn = new CheckBox() { AutoSize = true, Location = new Point(14, 14), Text = "开启选项计时", Checked = msg[0] == "1" };
            nudTime = DialogLayout.Num(100, 40, 1, 9999, int.TryParse(msg[1], out time) ? time : 10);
            txtEnd = new TextBox() { Location = new Point(100, 70), Size = new Size(150, 21), Text = msg[2] };
            chbShow = new CheckBox() { AutoSize = true, Location = new Point(14, 100), Text = "显示倒计时", Checked = msg[3] == "1" };
            DialogLayout.Finish(this, "选项计时", 264, 160, DialogLayout.Button("确定", 0, 0, btnOk_Click), chbOn,
                DialogLayout.Label("时间（秒）：", 12, 40), nudTime, DialogLayout.Label("超时选项：", 12, 70), txtEnd, chbShow);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            msg = new string[] { chbOn.Checked ? "1" : "0", ((int)nudTime.Value).ToString(), txtEnd.Text.Trim(), chbShow.Checked ? "1" : "0", "0" };
            isOk = true;
            Close();
        }
    }
}
