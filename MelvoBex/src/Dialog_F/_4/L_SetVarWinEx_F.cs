/*
 * Runs a dialog that edits a numeric-operation event command. init loads an existing command into
 * the dialog's controls, converts a string-operation command, or creates a default one. showResult
 * rebuilds a preview line from the current selections. makeEvent writes the selections back into
 * the command's nine parameters and closes the dialog. The layout is: [0] target (prefixed "EX|"
 * in Ex mode), [1] operator tag, [2]/[3] first operand, [4] preview text, [5] variable type index,
 * [6] second operator index or "-1", [7]/[8] second operand.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MelvoBex.Control;
using MelvoBex.UserUC;
using DataStructure;

namespace MelvoBex.Dialog_F._4
{
	public class L_SetVarWinEx_F
	{
		/// <summary>
		/// The dialog whose controls and returnEvent this class reads and writes.
		/// </summary>
		private Dialog._4.L_SetVarWin main;

		/// <summary>
		/// operList feeds cboOperateEx. Each item's tag equals its position, so a stored index also
		/// selects the matching operator.
		/// </summary>
		private List<itemEx> operList;
		/// <summary>
		/// Keyed by the operator tags 0 to 5 from operList, giving the assignment symbol used in
		/// the preview.
		/// </summary>
		private Hashtable operHash;
		/// <summary>
		/// Keyed by cboOp2Ex's SelectedIndex 0 to 4, giving the arithmetic symbol that joins the
		/// two operands.
		/// </summary>
		private Hashtable operHash2;

		public bool isEx = false;

		public int indent = 0;

		/// <summary>
		/// While true, showResult returns at once, so controls being filled by cInit build no
		/// preview.
		/// </summary>
		private bool isInit = false;

		private Hashtable parsHash = new Hashtable();

		public L_SetVarWinEx_F(Dialog._4.L_SetVarWin svm)
		{
			this.main = svm;
			this.operList = getOperates();
			this.operHash = getOpHash();
			this.getOpHash2();
		}

		public void init(EventCommand eCmd, int indent, bool isEx)
		{
			this.isInit = true;
			this.isEx = isEx;
			if (isEx)
			{
				this.main.Text = "二周目数值操作";
			}
			else
			{
				this.main.Text = "数值操作";
			}
			if (eCmd != null)
			{
				if (eCmd.Code == EventCommand.EventID.数值操作)
				{
					this.main.returnEvent = eCmd;
				}
				else if (eCmd.Code == EventCommand.EventID.字符串操作_操作 || eCmd.Code == EventCommand.EventID.字符串操作)
				{
					this.main.returnEvent = eCmd;
					// The first five values are kept. Slot [5] falls back to "0" when the command
					// has fewer than six values, and slots [6] to [8] are set to "-1", "0", "0",
					// meaning no second operand.
					this.main.returnEvent.Parameter = new string[]
					{
						eCmd.Parameter[0],
						eCmd.Parameter[1],
						eCmd.Parameter[2],
						eCmd.Parameter[3],
						eCmd.Parameter[4],
						(eCmd.Parameter.Length < 6) ? "0" : eCmd.Parameter[5],
						"-1",
						"0",
						"0"
					};
				}
				else
				{
					this.main.returnEvent = null;
				}
			}
			// Also reached when eCmd is null. The default target is "EX|0" in Ex mode and "0"
			// otherwise.
			if (this.main.returnEvent == null)
			{
				this.main.returnEvent = new EventCommand(EventCommand.EventID.数值操作, indent, new string[]
				{
					isEx ? "EX|0" : "0",
					"0",
					"0",
					"0",
					"",
					"0",
					"-1",
					"0",
					"0"
				}, 0, 0);
			}
			this.main.cboOperateEx.DataSource = this.operList;
			this.main.cboOperateEx.DisplayMember = "Name";
			this.main.cboOperateEx.ValueMember = "Tag";
			// The controls are set while isInit is still true, then the preview is built once
			// afterwards.
			this.cInit();
			this.isInit = false;
			this.showResult();
		}

		private void cInit()
		{
			this.main.txtBtnEx.openType = (this.isEx ? 7 : 6);
			// The stored strings are used directly as control indices, so "1" in Parameter[1]
			// selects "+=".
			this.main.cboVarType.SelectedIndex = Convert.ToInt32(this.main.returnEvent.Parameter[5]);
			this.main.cboOperateEx.SelectedIndex = Convert.ToInt32(this.main.returnEvent.Parameter[1]);
			if (this.isEx && this.main.returnEvent.Parameter[0].IndexOf("EX") == 0)
			{
				// For example, "EX|12" splits into "EX" and "12", so the button is initialised
				// with 12.
				this.main.txtBtnEx.initTextButton(Convert.ToInt32(this.main.returnEvent.Parameter[0].Split(new char[]
				{
					'|'
				})[1]));
			}
			else
			{
				this.main.txtBtnEx.initTextButton(Convert.ToInt32(this.main.returnEvent.Parameter[0]));
			}
			this.main.varSelectList1.init(new string[]
			{
				this.main.returnEvent.Parameter[2],
				this.main.returnEvent.Parameter[3],
				""
			});
			// The second operand is restored only when slot [6] exists and is neither empty nor
			// "-1".
			if (this.main.returnEvent.Parameter.Length > 6 && this.main.returnEvent.Parameter[6] != "" && this.main.returnEvent.Parameter[6] != "-1")
			{
				this.main.chbMore.Checked = true;
				this.main.cboOp2Ex.SelectedIndex = Convert.ToInt32(this.main.returnEvent.Parameter[6]);
				this.main.varSelectList2.init(new string[]
				{
					this.main.returnEvent.Parameter[7],
					this.main.returnEvent.Parameter[8],
					""
				});
			}
		}

		public List<itemEx> getOperates()
		{
			return new List<itemEx>
			{
				new itemEx("=(等于)", 0),
				new itemEx("+=(加法)", 1),
				new itemEx("-=(减法)", 2),
				new itemEx("*=(乘法)", 3),
				new itemEx("/=(除法)", 4),
				new itemEx("%=(求余)", 5)
			};
		}

		public Hashtable getOpHash()
		{
			return new Hashtable
			{
				{
					0,
					" = "
				},
				{
					1,
					" += "
				},
				{
					2,
					" -= "
				},
				{
					3,
					" *= "
				},
				{
					4,
					" /= "
				},
				{
					5,
					" %= "
				}
			};
		}

		public void getOpHash2()
		{
			this.operHash2 = new Hashtable();
			this.operHash2.Add(0, " + ");
			this.operHash2.Add(1, " - ");
			this.operHash2.Add(2, " * ");
			this.operHash2.Add(3, " / ");
			this.operHash2.Add(4, " % ");
		}

		public void cboTypeChange()
		{
			// openType is 7 only for variable type index 0 in Ex mode. The target is reset to 0
			// after a type change.
			this.main.txtBtnEx.openType = ((this.main.cboVarType.SelectedIndex == 0 && this.isEx) ? 7 : 6);
			this.main.txtBtnEx.initTextButton(0);
			this.showResult();
		}

		public void makeEvent()
		{
			this.main.returnEvent.Code = EventCommand.EventID.数值操作;
			// Built the same way as in showResult. With type 0, target text "V", tag 1, first
			// operand "5", and a second operand at index 0 with "3", the result is "[V] += （ 5 + 3
			// ）".
			string result = ((this.main.cboVarType.SelectedIndex == 1) ? "[数值索引" : "[") + this.main.txtBtnEx.TextEX + "]";
			int i = (int)this.main.cboOperateEx.SelectedValue;
			result += (string)this.operHash[i];
			string[] info = this.main.varSelectList1.getInfo();
			result += (this.main.chbMore.Checked ? "（ " : "") + info[2];
			string[] info2 = null;
			if (this.main.chbMore.Checked)
			{
				info2 = this.main.varSelectList2.getInfo();
				result = result + this.operHash2[this.main.cboOp2Ex.SelectedIndex] + info2[2] + " ）";
			}
			// Shorter arrays are widened to nine slots, keeping their existing values, so slots
			// [6] to [8] can be written below.
			if (this.main.returnEvent.Parameter.Length < 9)
			{
				string[] pars = new string[9];
				this.main.returnEvent.Parameter.CopyTo(pars, 0);
				this.main.returnEvent.Parameter = pars;
			}
			// A target of "-1" is stored as "0". In Ex mode a target of "4" becomes "EX|4".
			this.main.returnEvent.Parameter[0] = (this.isEx ? "EX|" : "") + ((this.main.txtBtnEx.returns[0] == "-1") ? "0" : this.main.txtBtnEx.returns[0]);
			this.main.returnEvent.Parameter[1] = this.main.cboOperateEx.SelectedValue.ToString();
			this.main.returnEvent.Parameter[2] = info[0];
			this.main.returnEvent.Parameter[3] = info[1];
			this.main.returnEvent.Parameter[4] = result;
			this.main.returnEvent.Parameter[5] = this.main.cboVarType.SelectedIndex.ToString();
			if (this.main.chbMore.Checked && info2 != null)
			{
				this.main.returnEvent.Parameter[6] = this.main.cboOp2Ex.SelectedIndex.ToString();
				this.main.returnEvent.Parameter[7] = info2[0];
				this.main.returnEvent.Parameter[8] = info2[1];
			}
			else
			{
				this.main.returnEvent.Parameter[6] = "-1";
				this.main.returnEvent.Parameter[7] = "0";
				this.main.returnEvent.Parameter[8] = "0";
			}
			// isOk is set before Close so the caller can tell the dialog was confirmed.
			this.main.isOk = true;
			this.main.Close();
		}

		public void op2Change()
		{
			// The second operand is flagged as a divisor when the chosen item's text is "/".
			this.main.varSelectList2.isDivisor = (this.main.cboOp2Ex.SelectedItem.ToString() == "/");
			this.showResult();
		}

		public void showResult()
		{
			if (this.isInit)
			{
				return;
			}
			string result = ((this.main.cboVarType.SelectedIndex == 1) ? "[数值索引" : "[") + this.main.txtBtnEx.TextEX + "]";
			int i = (int)this.main.cboOperateEx.SelectedValue;
			result += (string)this.operHash[i];
			string[] info = this.main.varSelectList1.getInfo();
			result += (this.main.chbMore.Checked ? "（ " : "") + info[2];
			if (this.main.chbMore.Checked)
			{
				string[] info2 = this.main.varSelectList2.getInfo();
				result = result + this.operHash2[this.main.cboOp2Ex.SelectedIndex] + info2[2] + " ）";
			}
			this.main.lblResult.Text = result;
		}

		public void endEdit()
		{
			// Only acts when isHigh is set. Each list still in edit mode leaves it and recomputes
			// its size before the preview is rebuilt.
			if (!this.main.isHigh)
			{
				return;
			}
			if (this.main.varSelectList1.isEdit)
			{
				this.main.varSelectList1.isEdit = false;
				this.main.varSelectList1.updateWH();
			}
			if (this.main.varSelectList2.isEdit)
			{
				this.main.varSelectList2.isEdit = false;
				this.main.varSelectList2.updateWH();
			}
			this.showResult();
		}
	}
}
