/*
 * Edits a hj呼叫游戏界面 command by choosing one of the custom UIs in TempVar.Pdata.System.CUIList. A
 * null command or one of another code is replaced by a new one at index 0 with no name. Confirming
 * writes the zero-based index and the UI's name, although the list labels items from 0001. A click
 * with nothing selected does nothing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DataStructure;
using MelvoBex.Root;

namespace MelvoBex.Dialog._6
{
    /// <summary>
    /// 呼叫游戏界面: opens one of the project's custom UIs: Parameter[0] its index in the list,
    /// [1] its name.
    /// </summary>
    public class L_CallUI : Form
    {
        public EventCommand returnEvent;
        public bool isOk = false;
        private ListBox lstUI;

        public L_CallUI(EventCommand eCmd, int deep)
        {
            returnEvent = eCmd != null && eCmd.Code == EventCommand.EventID.hj呼叫游戏界面 ? eCmd
                : new EventCommand(EventCommand.EventID.hj呼叫游戏界面, deep, new string[] { "0", "" }, 0, 0);
            lstUI = new ListBox() { Location = new Point(12, 12), Size = new Size(240, 200) };
            foreach (CustomUIData ui in TempVar.Pdata.System.CUIList) lstUI.Items.Add(string.Format("{0:D4}:", lstUI.Items.Count + 1) + ui.Name);
            int index;
            // A stored 2 selects the third entry, shown as 0003; a value past the end selects
            // nothing.
            if (int.TryParse(returnEvent.Parameter[0], out index) && index < lstUI.Items.Count) lstUI.SelectedIndex = index;
            lstUI.DoubleClick += btnOk_Click;
            DialogLayout.Finish(this, "呼叫游戏界面", 264, 255, DialogLayout.Button("确定", 0, 0, btnOk_Click), lstUI);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            int index = lstUI.SelectedIndex;
            if (index < 0) return;
            // The name is read from CUIList at confirm time rather than kept from the old
            // parameter.
            returnEvent.Parameter = new string[] { index.ToString(), TempVar.Pdata.System.CUIList[index].Name };
            isOk = true;
            Close();
        }
    }
}
