/*
 * Edits a set-string command. The constructor keeps a command that has the string code or builds
 * one for string 0 with empty text. It shows the index in a TextButton and the text in a box. OK
 * writes the chosen index and the typed text, sets ok and closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DataStructure;
using MelvoBex.Control.SystemData;

namespace MelvoBex.Dialog._4
{
    /// <summary>
    /// 字符串操作: sets a string variable: Parameter[0] its index, [1] the text (the layout the
    /// attribute page writes).
    /// </summary>
    public class L_SetStrWin : Form
    {
        public EventCommand mainEvent;
        public bool ok = false;
        private TextButton txtBtnStr;
        private TextBox txtValue;

        public L_SetStrWin(EventCommand eCmd, int deep)
        {
            mainEvent = eCmd != null && eCmd.Code == EventCommand.EventID.zf字符串 ? eCmd
                : new EventCommand(EventCommand.EventID.zf字符串, deep, new string[] { "0", "" }, 0, 0);
            txtBtnStr = new TextButton() { Location = new Point(80, 12), Size = new Size(200, 22), openType = 8 };
            int index;
            // A Parameter[0] that is not an integer starts the picker at index 0.
            txtBtnStr.initTextButton(int.TryParse(mainEvent.Parameter[0], out index) ? index : 0);
            // A one-entry array shows an empty text box.
            txtValue = new TextBox() { Location = new Point(80, 42), Size = new Size(200, 21), Text = mainEvent.Parameter.Length > 1 ? mainEvent.Parameter[1] : "" };
            DialogLayout.Finish(this, "字符串操作", 294, 110, DialogLayout.Button("确定", 0, 0, btnOk_Click),
                DialogLayout.Label("字符串：", 12, 12), txtBtnStr, DialogLayout.Label("设为：", 12, 42), txtValue);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // When returns is null or its first entry is "-1", index "0" is written; otherwise the
            // first returned string is kept as it is.
            mainEvent.Parameter = new string[] { txtBtnStr.returns == null || txtBtnStr.returns[0] == "-1" ? "0" : txtBtnStr.returns[0], txtValue.Text };
            ok = true;
            Close();
        }
    }
}
