using System;
using System.Drawing;
using System.Windows.Forms;
using DataStructure;

namespace MelvoBex.Dialog._6
{
    /// <summary>
    /// 返回标题画面: the game goes back to its title screen (no parameter). Editing the simple list's
    /// command offers 清除, which confirms with no event (the blade then deletes it).
    /// </summary>
    public class L_BackTitle : Form
    {
        public EventCommand returnEvent;
        public bool isOk = false;

        /// <param name="isEasy">opened from the simple list, where an existing command can be removed</param>
        public L_BackTitle(EventCommand eCmd, int deep, bool isEasy)
        {
            bool edit = eCmd != null && eCmd.Code == EventCommand.EventID.fh返回标题画面;
            returnEvent = edit ? eCmd : new EventCommand(EventCommand.EventID.fh返回标题画面, deep, new string[] { "" }, 0, 0);
            Button btnClear = DialogLayout.Button("清除", 12, 55, btnClear_Click);
            btnClear.Visible = isEasy && edit;
            DialogLayout.Finish(this, "返回标题画面", 260, 90, DialogLayout.Button("确定", 0, 0, btnOk_Click),
                DialogLayout.Label("执行到此处时，游戏返回标题画面。", 12, 14), btnClear);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            isOk = true;
            Close();
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            returnEvent = null;
            isOk = true;
            Close();
        }
    }
}
