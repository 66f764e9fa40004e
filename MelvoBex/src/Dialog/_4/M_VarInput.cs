/*
 * Edits a number-input command. The constructor keeps a command that has the number-input code or
 * builds one for variable 0 with up to 4 digits. It loads the variable into a picker and the digit
 * limit into a 1–9 spinner. OK writes the index, the digit count and a display text, sets isok and
 * closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DataStructure;
using MelvoBex.Control.SystemData;

namespace MelvoBex.Dialog._4
{
    /// <summary>
    /// 数值输入: the player types a number into a number variable: Parameter[0] its index, [1] the
    /// most digits, [2] the command as text.
    /// </summary>
    public class M_VarInput : Form
    {
        public EventCommand returnEvent;
        public bool isok = false;
        private TextButton txtBtnVar;
        private NumericUpDown nudLength;

        public M_VarInput(EventCommand eCmd, int deep)
        {
            returnEvent = eCmd != null && eCmd.Code == EventCommand.EventID.sz数值输入 ? eCmd
                : new EventCommand(EventCommand.EventID.sz数值输入, deep, new string[] { "0", "4", "" }, 0, 0);
            txtBtnVar = new TextButton() { Location = new Point(80, 12), Size = new Size(200, 22), openType = TextButton.OpenType.NumInt };
            int n;
            // A Parameter[0] that is not an integer starts the picker at variable 0.
            txtBtnVar.initTextButton(int.TryParse(returnEvent.Parameter[0], out n) ? n : 0);
            // n is reused here: a short array or a non-integer second entry gives 4 digits.
            nudLength = DialogLayout.Num(80, 42, 1, 9, returnEvent.Parameter.Length > 1 && int.TryParse(returnEvent.Parameter[1], out n) ? n : 4);
            DialogLayout.Finish(this, "数值输入", 294, 110, DialogLayout.Button("确定", 0, 0, btnOk_Click),
                DialogLayout.Label("存入数值：", 12, 12), txtBtnVar, DialogLayout.Label("最多位数：", 12, 42), nudLength);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // When no pick was made or the pick is "-1", variable 0 is stored.
            string index = txtBtnVar.returns == null || txtBtnVar.returns[0] == "-1" ? "0" : txtBtnVar.returns[0];
            // The third entry is built from the picker's current caption inside 输入数值到[…], so it
            // follows whatever the picker shows at OK time.
            returnEvent.Parameter = new string[] { index, ((int)nudLength.Value).ToString(), "输入数值到[" + txtBtnVar.TextEX + "]" };
            isok = true;
            Close();
        }
    }
}
