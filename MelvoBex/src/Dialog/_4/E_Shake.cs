/*
 * Edits a screen-shake command. The constructor keeps a command that has the shake code or builds
 * a default one. It loads strength, speed, direction and frames into controls through toInt, so a
 * short array or non-numeric entries fall back to defaults. OK rebuilds the five-entry parameter
 * array, sets isok and closes.
 */
using System;
using System.Windows.Forms;
using DataStructure;

namespace MelvoBex.Dialog._4
{
    /// <summary>
    /// 画面震动: shakes the screen: Parameter[0] strength, [1] speed, [2] direction (0 sideways,
    /// 1 up and down), [3] time in frames, [4] the strength again (shown in the list), as the
    /// simple-mode effect blade writes it.
    /// </summary>
    public class E_Shake : Form
    {
        public EventCommand returnEvent;
        public bool isok = false;
        private NumericUpDown nudPower, nudSpeed, nudTime;
        private ComboBox cboDirection;

        public E_Shake(EventCommand eCmd, int deep)
        {
            // Default values are strength 5, speed 5, direction 0 (sideways) and 20 frames.
            returnEvent = eCmd != null && eCmd.Code == EventCommand.EventID.zd震动 ? eCmd
                : new EventCommand(EventCommand.EventID.zd震动, deep, new string[] { "5", "5", "0", "20", "5" }, 0, 0);
            string[] p = returnEvent.Parameter;
            nudPower = DialogLayout.Num(80, 12, 1, 9, toInt(p, 0, 5));
            nudSpeed = DialogLayout.Num(80, 42, 1, 9, toInt(p, 1, 5));
            cboDirection = DialogLayout.Combo(80, 72, 80, "横向", "纵向");
            // Any stored direction other than 1, including a missing or non-numeric one, shows as
            // sideways (index 0).
            cboDirection.SelectedIndex = toInt(p, 2, 0) == 1 ? 1 : 0;
            nudTime = DialogLayout.Num(80, 102, 1, 99999, toInt(p, 3, 20));
            DialogLayout.Finish(this, "画面震动", 240, 170, DialogLayout.Button("确定", 0, 0, btnOk_Click),
                DialogLayout.Label("强度：", 12, 12), nudPower, DialogLayout.Label("速度：", 12, 42), nudSpeed,
                DialogLayout.Label("方向：", 12, 72), cboDirection, DialogLayout.Label("时间：", 12, 102), nudTime, DialogLayout.Label("帧", 166, 102));
        }

        /// <summary>
        /// Returns p[i] as an int, or def when i is past the end or the text is not an integer. For
        /// example, toInt({"5"}, 3, 20) gives 20 and toInt({"x"}, 0, 5) gives 5.
        /// </summary>
        private static int toInt(string[] p, int i, int def)
        {
            int n;
            return i < p.Length && int.TryParse(p[i], out n) ? n : def;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            string power = ((int)nudPower.Value).ToString();
            // The direction is stored as the combo index, 0 or 1, and the strength is written
            // twice, in [0] and [4].
            returnEvent.Parameter = new string[] { power, ((int)nudSpeed.Value).ToString(), cboDirection.SelectedIndex.ToString(), ((int)nudTime.Value).ToString(), power };
            isok = true;
            Close();
        }
    }
}
