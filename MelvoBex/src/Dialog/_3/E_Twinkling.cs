/*
 * A modal editor for the screen-flash command shows the colour in a clickable swatch and the time
 * in a number box. Clicking the swatch opens a colour picker. Confirming writes the colour twice
 * and the frame count back into the command's parameters, then sets isok before closing, so a
 * caller can tell a confirmed edit from a dismissed one.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DataStructure;
using MelvoBex.Dialog._2;
using MelvoBex.Game;

namespace MelvoBex.Dialog._3
{
    /// <summary>
    /// 画面闪烁: the screen flashes a colour: Parameter[0] the colour "r,g,b", [1] its time in
    /// frames, [2] the colour again (shown in the list), as the simple-mode effect blade writes it.
    /// </summary>
    public class E_Twinkling : Form
    {
        public EventCommand returnEvent;
        public bool isok = false;
        private PictureBox picColor;
        private NumericUpDown nudTime;

        public E_Twinkling(EventCommand eCmd, int deep)
        {
            // A null command or one of another kind is not edited in place: a new white, 60-frame
            // command at the given depth replaces it, so returnEvent can differ from eCmd.
            returnEvent = eCmd != null && eCmd.Code == EventCommand.EventID.hm画面闪烁 ? eCmd
                : new EventCommand(EventCommand.EventID.hm画面闪烁, deep, new string[] { "255,255,255", "60", "255,255,255" }, 0, 0);
            int time;
            picColor = new PictureBox() { BorderStyle = BorderStyle.FixedSingle, Cursor = Cursors.Hand, Location = new Point(90, 14), Size = new Size(40, 21),
                BackColor = Game_Message.StringToColor(returnEvent.Parameter[0]) };
            picColor.Click += picColor_Click;
            // A missing or non-numeric second parameter shows 60 frames; for example "abc" gives
            // 60.
            nudTime = DialogLayout.Num(90, 44, 1, 99999, returnEvent.Parameter.Length > 1 && int.TryParse(returnEvent.Parameter[1], out time) ? time : 60);
            DialogLayout.Finish(this, "画面闪烁", 250, 120, DialogLayout.Button("确定", 0, 0, btnOk_Click),
                DialogLayout.Label("闪烁颜色：", 12, 14), picColor, DialogLayout.Label("闪烁时间：", 12, 44), nudTime, DialogLayout.Label("帧", 176, 44));
        }

        private void picColor_Click(object sender, EventArgs e)
        {
            ColorDialogEX d = new ColorDialogEX(picColor.BackColor);
            d.ShowDialog();
            // Dismissing the picker without confirming keeps the previous colour.
            if (d.ok) picColor.BackColor = d.returnColor;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // The same string fills both colour slots, so the colour shown in the list always
            // matches the one that is flashed.
            string color = Game_Message.ColorToString(picColor.BackColor, true);
            // Replacing the whole array drops any extra parameters the old command carried, and
            // the decimal box value is truncated to an int.
            returnEvent.Parameter = new string[] { color, ((int)nudTime.Value).ToString(), color };
            isok = true;
            Close();
        }
    }
}
