/*
 * Edits a fade-out command of whichever code the caller passes, background music or background
 * sound, holding one frame count. The passed command is reused only when its code matches;
 * otherwise a new one starts at 60 frames.
 */
using System;
using System.Windows.Forms;
using DataStructure;

namespace MelvoBex.Dialog._4
{
    /// <summary>
    /// 淡出音乐: fades the background music (or background sound) out over a number of frames
    /// (Parameter[0]).
    /// </summary>
    public class U_OutMusic : Form
    {
        public EventCommand eventCmd;
        public bool ok = false;
        private NumericUpDown nudTime;

        public U_OutMusic(EventCommand.EventID code, EventCommand eCmd, int deep = 0)
        {
            eventCmd = eCmd != null && eCmd.Code == code ? eCmd : new EventCommand(code, deep, new string[] { "60" }, 0, 0);
            int time;
            // A Parameter[0] that is not a whole number also shows 60.
            nudTime = DialogLayout.Num(90, 14, 0, 99999, int.TryParse(eventCmd.Parameter[0], out time) ? time : 60);
            // Only dc淡出背景音效 gets the sound title; any other code gets the music title.
            DialogLayout.Finish(this, code == EventCommand.EventID.dc淡出背景音效 ? "淡出背景音效" : "淡出背景音乐", 260, 90,
                DialogLayout.Button("确定", 0, 0, btnOk_Click), DialogLayout.Label("淡出时间：", 12, 14), nudTime, DialogLayout.Label("帧", 176, 14));
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // The array is replaced whole, leaving only the frame count.
            eventCmd.Parameter = new string[] { ((int)nudTime.Value).ToString() };
            ok = true;
            Close();
        }
    }
}
