/*
 * Edits a break-loop command: init reuses or creates a two-slot parameter array, fills cboLoop
 * with one entry per enclosing loop level and selects the stored level. makeEvent writes the
 * 1-based choice back and closes the dialog.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Security.Cryptography;
using DataStructure;
using Obvario;

namespace MelvoBex.Dialog_F._4
{
    public class L_BreakLoop_F
    {
		private MelvoBex.Dialog._4.L_BreakLoop main;
		public L_BreakLoop_F(MelvoBex.Dialog._4.L_BreakLoop bLoop)
        {
            this.main = bLoop;
        }

		public void init(EventCommand eCmd, int deep, int loopCount)
		{
			if (eCmd != null && eCmd.Code == EventCommand.EventID.BreakLoop)
			{
				main.returnEvent = eCmd;
			}
			else
			{
				main.returnEvent = new EventCommand(EventCommand.EventID.BreakLoop, deep, new string[2]
				{
					"1",
					""
				}, 0, 0);
			}
			DataBind(loopCount);
			main.cboLoop.SelectedIndex = Convert.ToInt32(main.returnEvent.Parameter[0]) - 1;
		}

		private void DataBind(int max)
		{
			// With no enclosing loop, a single placeholder entry is shown and OK is disabled.
			if (max <= 0)
			{
				main.cboLoop.Items.Add("无循环");
				main.btnOK.Enabled = false;
			}
			else if (max == 1)
			{
				main.cboLoop.Items.Add("跳出本层");
			}
			else
			{
				for (int i = 0; i < max; i++)
				{
					main.cboLoop.Items.Add("跳出" + (i + 1) + "层");
				}
			}
		}

		public void makeEvent()
		{
			// Combo index 0 is stored as level 1.
			main.returnEvent.Parameter[0] = (main.cboLoop.SelectedIndex + 1).ToString();
			main.isOk = true;
			main.Close();
		}
	}
}
