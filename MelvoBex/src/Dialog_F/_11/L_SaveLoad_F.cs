/*
 * Edits a save/load event command through the L_SaveLoad form. init fills the mode combo with two
 * entries and the slot combo with "1" up to the project's Sldata.Max. It then reuses a passed Save
 * command or builds a default one, and copies its three parameters into the controls. The controls
 * are read back into the same parameter array by SetSaveLoad, which sets isOk and closes the form.
 * While the form is open, cboSaveLoadSelectedIndexChanged keeps the delete checkbox enabled only
 * for the second mode.
 */
using MelvoBex.Dialog._11;
using MelvoBex.Root;
using DataStructure;
using System.Collections.Generic;
using System.Windows.Forms;

namespace MelvoBex.Dialog_F._11
{
    /// <summary>
    /// 存读档设定
    /// </summary>
    public class L_SaveLoad_F
    {
        /// <summary>
        /// The form whose controls and returnEvent this class reads and writes; all state lives
        /// there.
        /// </summary>
        private L_SaveLoad main;
        List<MapInfo> list = new List<MapInfo>();
        public L_SaveLoad_F(L_SaveLoad saveload)
        {
            main = saveload;
        }

        public void init(EventCommand eCmd, int deep)
        {
            main.cboSaveLoad.Items.Add("存档");
            main.cboSaveLoad.Items.Add("读档");
            for (int i = 1; i <= TempVar.Pdata.System.Sldata.Max; i++)
            {
                main.cboSaveNum.Items.Add(i.ToString());
            }
            // Only a command that is already a Save command is edited in place. Anything else gets
            // defaults {"0","1","0"}: first mode, slot "1", delete off.
            if (eCmd != null && eCmd.Code == EventCommand.EventID.Save)
                main.returnEvent = eCmd;
            else
                main.returnEvent = new EventCommand(EventCommand.EventID.Save, deep, new string[] { "0", "1", "0"}, 0, 0);
            // Parameter[0] is the mode index as text. Any value other than "0" selects the second
            // entry.
            if (main.returnEvent.Parameter[0] == "0")
            {
                main.cboSaveLoad.SelectedIndex = 0;
                main.deleteChk.Enabled = false;
            }
            else
            {
                main.cboSaveLoad.SelectedIndex = 1;
            }
            // The slot entries are the strings "1".."Max", so selection matches Parameter[1] by
            // its text.
            main.cboSaveNum.SelectedItem = main.returnEvent.Parameter[1];
            // The checkbox state is restored even when the control was just disabled for mode 0.
            if (main.returnEvent.Parameter[2] == "0")
            {
                main.deleteChk.Checked = false;
            }
            else
            {
                main.deleteChk.Checked = true;
            }
        }

        public void SetSaveLoad()
        {
            // The mode is stored as the combo's index, so index 0 becomes "0" and index 1 becomes
            // "1".
            main.returnEvent.Parameter[0] = main.cboSaveLoad.SelectedIndex.ToString();
            // If no slot is selected, the stored slot is kept as it is.
            if (main.cboSaveNum.SelectedItem != null)
                main.returnEvent.Parameter[1] = main.cboSaveNum.SelectedItem.ToString();
            // The checkbox value is written even while the control is disabled, so mode 0 can
            // still carry "1" here.
            if (main.deleteChk.Checked)
            {
                main.returnEvent.Parameter[2] = "1";
            }
            else
            {
                main.returnEvent.Parameter[2] = "0";
            }
            // isOk is set before Close so the caller can tell a confirmed dialog from a cancelled
            // one.
            main.isOk = true;
            main.Close();
        }

        public void cboSaveLoadSelectedIndexChanged()
        {
            // The delete option applies only to the second mode (index 1), so it is disabled for
            // index 0.
            if (main.cboSaveLoad.SelectedIndex == 0)
            {
                main.deleteChk.Enabled = false;
            }
            else
            {
                main.deleteChk.Enabled = true;
            }
        }
    }
}
