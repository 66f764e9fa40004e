/*
 * Fills the M_AutoPlay dialog's radio buttons from an event command and writes the choice back
 * when confirmed. init must run before setAuto, because setAuto writes into the returnEvent that
 * init sets on the dialog.
 */
using System;
using System.Windows.Forms;
using DataStructure;
using System.Resources;

namespace MelvoBex.Dialog_F._3
{
    public class M_AutoPlay_F
    {
        MelvoBex.Dialog._3.M_AutoPlay main;
        public M_AutoPlay_F(MelvoBex.Dialog._3.M_AutoPlay auto)
        {
            main = auto;
        }
        public void init(EventCommand eCmd,int indent)
        {
            // A null command, or one with another code, is replaced by a new 文章イベント at the given
            // indent with "1","ON", so ON is preselected.
            if (eCmd != null && eCmd.Code == EventCommand.EventID.文章イベント)
                main.returnEvent = eCmd;
            else
                main.returnEvent = new EventCommand(
                    EventCommand.EventID.文章イベント,
                    indent,
                    new string[] { "1","ON" },
                    0,
                    0);
            // Only the value 1 selects ON; any other number selects OFF.
            if (Convert.ToInt32(main.returnEvent.Parameter[0]) == 1)
                main.rdoON.Checked = true;
            else
                main.rdoOFF.Checked = true;
        }
        public void setAuto()
        {
            // Both parameters are set together so the number and the label agree.
            main.returnEvent.Parameter[0] = main.rdoON.Checked ? "1" : "0";
            main.returnEvent.Parameter[1] = main.rdoON.Checked ? "ON" : "OFF";
            main.isok = true;
            main.Close();
        }
    }
}
