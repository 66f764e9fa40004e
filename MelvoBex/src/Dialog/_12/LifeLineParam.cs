/*
 * Collects the chat-bubble dialogue settings into public fields that the caller reads after the
 * form returns. The constructor lays out one check box, nine number boxes and a file picker, and
 * feeds the project's screen size to the area's width and height boxes. btnOk_Click then copies
 * every control into its matching field. Only that handler writes the fields, so if the form
 * closes any other way they keep their declared values: SwitchOn true, TalkWinPath empty and every
 * number zero.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MelvoBex.Control.SystemData;
using Button = System.Windows.Forms.Button;

namespace MelvoBex.Dialog._12
{
    /// <summary>
    /// 气泡式效果: dialogue shown as chat bubbles: on or off, the frames between bubbles, the area
    /// they scroll in, the bubble picture (Graphics\UI) and its edges (nine-slice margins).
    /// OK returns DialogResult.OK.
    /// </summary>
    public class LifeLineParam : Form
    {
        public bool SwitchOn = true;
        public int IntervalFrame, StartX, StartY, _Width, _Height, topEdge, downEdge, leftEdge, rightEdge;
        public string TalkWinPath = "";
        private CheckBox chbOn;
        private NumericUpDown nudFrame, nudX, nudY, nudW, nudH, nudTop, nudDown, nudLeft, nudRight;
        private TextButton txtBtnWin;

        public LifeLineParam()
        {
            // Screen size of the current project, passed to the width and height boxes below.
            int w = Root.TempVar.Pdata.Screen_hash.Width, h = Root.TempVar.Pdata.Screen_hash.Height;
            chbOn = new CheckBox() { AutoSize = true, Checked = true, Location = new Point(14, 12), Text = "开启气泡式效果" };
            nudFrame = DialogLayout.Num(110, 40, 0, 9999, 30, 70);
            nudX = DialogLayout.Num(110, 70, 0, 9999, 0, 70);
            nudY = DialogLayout.Num(190, 70, 0, 9999, 0, 70);
            nudW = DialogLayout.Num(110, 100, 1, 9999, w, 70);
            nudH = DialogLayout.Num(190, 100, 1, 9999, h, 70);
            txtBtnWin = new TextButton() { Location = new Point(110, 130), Size = new Size(150, 22), openType = 1, fileIn = "UI" };
            nudTop = DialogLayout.Num(110, 160, 0, 999, 10, 50);
            nudDown = DialogLayout.Num(165, 160, 0, 999, 10, 50);
            nudLeft = DialogLayout.Num(220, 160, 0, 999, 10, 50);
            nudRight = DialogLayout.Num(275, 160, 0, 999, 10, 50);
            Button ok = DialogLayout.Button("确定", 0, 0, btnOk_Click);
            // With DialogResult set, a click on a modal form runs btnOk_Click and then closes the
            // form with OK, so no Close call is needed.
            ok.DialogResult = DialogResult.OK;
            DialogLayout.Finish(this, "气泡式效果", 340, 230, ok, chbOn, DialogLayout.Label("间隔帧数：", 12, 40), nudFrame,
                DialogLayout.Label("区域 X/Y：", 12, 70), nudX, nudY, DialogLayout.Label("区域 宽/高：", 12, 100), nudW, nudH,
                DialogLayout.Label("气泡图片：", 12, 130), txtBtnWin, DialogLayout.Label("边距上下左右：", 12, 160), nudTop, nudDown, nudLeft, nudRight);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            SwitchOn = chbOn.Checked;
            // Casting the decimal Value to int drops any fraction.
            IntervalFrame = (int)nudFrame.Value;
            StartX = (int)nudX.Value;
            StartY = (int)nudY.Value;
            _Width = (int)nudW.Value;
            _Height = (int)nudH.Value;
            // Only the first picked entry counts, reduced by getFileName; with no pick (null or
            // empty returns) the path is empty.
            TalkWinPath = txtBtnWin.returns != null && txtBtnWin.returns.Length > 0 ? Root.FileClass.getFileName(txtBtnWin.returns[0]) : "";
            topEdge = (int)nudTop.Value;
            downEdge = (int)nudDown.Value;
            leftEdge = (int)nudLeft.Value;
            rightEdge = (int)nudRight.Value;
        }
    }
}
