/*
 * A modal editor for the wait command edits a given wait command in place or builds one of 30
 * frames. On confirm it writes the frame count as the sole parameter and sets isok.
 */
using System;
using System.Windows.Forms;
using DataStructure;

namespace MelvoBex.Dialog._3
{
    /// <summary>
    /// 等待: pauses the story for a number of frames (Parameter[0]).
    /// </summary>
    public class L_Wait : Form
    {
        public EventCommand returnEvent;
        public bool isok = false;
        private NumericUpDown nudTime;

        public L_Wait(EventCommand eCmd, int deep)
        {
            returnEvent = eCmd != null && eCmd.Code == EventCommand.EventID.dd等待 ? eCmd
                : new EventCommand(EventCommand.EventID.dd等待, deep, new string[] { "30" }, 0, 0);
            int time;
            // An unparsable count shows 30; the box allows 1 to 99999 frames, about 27 minutes at
            // 60 frames a second.
            nudTime = DialogLayout.Num(90, 14, 1, 99999, int.TryParse(returnEvent.Parameter[0], out time) ? time : 30);
            DialogLayout.Finish(this, "等待", 260, 90, DialogLayout.Button("确定", 0, 0, btnOk_Click),
                DialogLayout.Label("等待时间：", 12, 14), nudTime, DialogLayout.Label("帧（60帧=1秒）", 176, 14));
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // The truncated value becomes the only parameter, replacing the array.
            returnEvent.Parameter = new string[] { ((int)nudTime.Value).ToString() };
            isok = true;
            Close();
        }
    }
}
