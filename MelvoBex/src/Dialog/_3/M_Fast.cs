/*
 * A modal editor for the skip-allowed command reuses a given skip command or builds one that
 * allows skipping. It checks the matching radio button, and on confirm writes both the flag and
 * its ON or OFF word.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DataStructure;

namespace MelvoBex.Dialog._3
{
    /// <summary>
    /// 快进剧情: allows or forbids skipping the story: Parameter[0] "1" or "0", [1] "ON" or "OFF",
    /// like the auto-play command.
    /// </summary>
    public class M_Fast : Form
    {
        public EventCommand returnEvent;
        public bool isok = false;
        private RadioButton rdoON;
        private RadioButton rdoOFF;

        public M_Fast(EventCommand eCmd, int deep)
        {
            returnEvent = eCmd != null && eCmd.Code == EventCommand.EventID.kj快进剧情 ? eCmd
                : new EventCommand(EventCommand.EventID.kj快进剧情, deep, new string[] { "1", "ON" }, 0, 0);
            // Only "1" counts as allowed; any other first parameter checks 禁止快进 instead, so
            // exactly one button starts checked.
            rdoON = new RadioButton() { AutoSize = true, Location = new Point(20, 16), Text = "允许快进", Checked = returnEvent.Parameter[0] == "1" };
            rdoOFF = new RadioButton() { AutoSize = true, Location = new Point(110, 16), Text = "禁止快进", Checked = returnEvent.Parameter[0] != "1" };
            DialogLayout.Finish(this, "快进剧情", 220, 86, DialogLayout.Button("确定", 0, 0, btnOk_Click), rdoON, rdoOFF);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Both fields come from the one radio state, so the flag and its word always agree
            // after saving.
            returnEvent.Parameter = new string[] { rdoON.Checked ? "1" : "0", rdoON.Checked ? "ON" : "OFF" };
            isok = true;
            Close();
        }
    }
}
