/*
 * Edits a compound branch command made of up to five sub-conditions combined with one joiner.
 * Parameter layout: [0] joiner mode (0 = "or" text, otherwise "and"), [1] else flag, [2] summary
 * text, [3] condition count N, then [4]..[4+N-1], each a condition array joined with '&'. init and
 * cInit unpack these into main.listPars and dataList1, two lists that every add, edit and delete
 * keeps in the same order. showResult redraws the summary label after each change. makeEvent packs
 * the lists back into a new parameter array and closes the form.
 */
using MelvoBex.Dialog._12;
using MelvoBex.Dialog._3;
using MelvoBex.Root;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
namespace MelvoBex.Dialog_F._12
{
    /// <summary>
    /// 判断分歧
    /// </summary>
    public class L_DiffConditionEx_F
    {
        /// <summary>
        /// The dialog whose returnEvent, listPars, dataList1 and labels hold all state this class
        /// edits.
        /// </summary>
        private L_DiffConditionEx main;
        public L_DiffConditionEx_F(L_DiffConditionEx ld)
        {
            this.main = ld;
        }

        /// <summary>
        /// 初始化状态参数
        /// </summary>
        /// <param name="eCmd"></param>
        public void init(DataStructure.EventCommand eCmd, int indent)
        {
            // A DiffConditionEx command is reused as is. Otherwise a new one starts at mode 0 with
            // an empty summary and zero conditions.
            if (eCmd != null && eCmd.Code == DataStructure.EventCommand.EventID.DiffConditionEx)
            {
                this.main.returnEvent = eCmd;
            }
            else
            {
                // This branch reads eCmd.Parameter[4], IsFold and FoldIndent, so eCmd must be
                // non-null and have at least five parameters here.
                this.main.returnEvent = new DataStructure.EventCommand(DataStructure.EventCommand.EventID.DiffConditionEx, indent, new string[]
				{
					"0",
					eCmd.Parameter[4],
					"",
					"0"
				}, eCmd.IsFold, eCmd.FoldIndent);
            }
            cInit();
        }

        /// <summary>
        /// 根据参数初始化界面
        /// </summary>
        private void cInit()
        {
            this.main.cboList.SelectedIndex = Convert.ToInt32(this.main.returnEvent.Parameter[0]);
            this.main.chbElse.Checked = (this.main.returnEvent.Parameter[1] == "1");
            // The loop counts i down from N, so 4 + N - i walks the stored conditions in order.
            // For N = 2: i = 2 reads [4], i = 1 reads [5].
            for (int i = Convert.ToInt32(this.main.returnEvent.Parameter[3]); i > 0; i--)
            {
                string[] c = this.main.returnEvent.Parameter[4 + Convert.ToInt32(this.main.returnEvent.Parameter[3]) - i].Split(new char[]
				{
					'&'
				});
                if (c != null)
                {
                    this.main.listPars.Add(c);
                    // Element 5 of a condition array is its display text, used both as the list
                    // label and in the summary.
                    this.main.dataList1.Items.Add(new DataStructure.itemEx(c[5], c));
                }
            }
            if (this.main.dataList1.Items.Count > 0)
            {
                this.main.dataList1.SelectedIndex = 0;
            }
            this.showResult();
            // OK is only allowed with at least one condition, so an empty compound branch cannot
            // be confirmed.
            this.main.btnOK.Enabled = (this.main.dataList1.Items.Count > 0);
            this.main.dataList1.Focus();
        }

        public void addItem()
        {
            // The limit is five conditions, checked on listPars, which always has one entry per
            // list row.
            if (this.main.listPars.Count == 5)
            {
                MessageBox.Show("最多只能同时存在5个条件呢", "提示");
            }
            else
            {
                // The sub-dialog opens with a one-element placeholder array and returns its result
                // in returnEvent.Parameter.
                L_DiffCondition diffCondition = new L_DiffCondition(new string[1], 0, 1);
                diffCondition.ShowDialog();
                if (diffCondition.isOk)
                {
                    string[] returnEvent = diffCondition.returnEvent.Parameter;
                    if (returnEvent != null)
                    {
                        // A condition whose first element contains "FL" counts as a flower
                        // condition, and only one may exist. Index -1 makes isHasFlowers check
                        // every entry.
                        if (returnEvent[0].IndexOf("FL") != -1 && this.isHasFlowers(-1))
                        {
                            MessageBox.Show("橙娘宝宝说，只能添加一个鲜花判断项~", "提示");
                            return;
                        }
                        this.main.listPars.Add(returnEvent);
                        this.main.dataList1.Items.Add(new DataStructure.itemEx(returnEvent[5], returnEvent));
                        this.main.dataList1.SelectedIndex = this.main.dataList1.Items.Count - 1;
                    }
                    this.showResult();
                }
                this.main.btnOK.Enabled = (this.main.dataList1.Items.Count > 0);
            }
        }

        /// <summary>
        /// When index is given, that entry is skipped. Editing a condition then does not clash with
        /// its own old value.
        /// </summary>
        private bool isHasFlowers(int index = -1)
        {
            for (int i = 0; i < this.main.listPars.Count; i++)
            {
                if (index != -1 && i == index)
                {
                    continue;
                }
                string[] condition = this.main.listPars[i];
                if (condition != null && condition[0].IndexOf("FL") != -1)
                {
                    return true;
                }
            }
            return false;
        }

        public void delItem()
        {
            int start = this.main.dataList1.SelectedIndex;
            if (start < 0)
            {
                return;
            }
            if (DialogResult.No == MessageBox.Show("确定删除选中条件？", "删除", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
            {
                return;
            }
            // Both lists are trimmed at the same position to keep them parallel. The selection
            // then moves to the previous row, or stays on row 0.
            this.main.listPars.RemoveAt(start);
            this.main.dataList1.Items.RemoveAt(start);
            if (this.main.dataList1.Items.Count > 0)
            {
                this.main.dataList1.SelectedIndex = ((start == 0) ? 0 : (start - 1));
            }
            this.showResult();
            this.main.btnOK.Enabled = (this.main.dataList1.Items.Count > 0);
        }

        public void delAllItem()
        {
            if (this.main.listPars.Count == 0)
            {
                return;
            }
            if (DialogResult.No == MessageBox.Show("确定清空全部条件？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
            {
                return;
            }
            this.main.listPars.Clear();
            this.main.dataList1.Items.Clear();
            this.showResult();
            this.main.btnOK.Enabled = false;
        }

        public void editItem()
        {
            int start = this.main.dataList1.SelectedIndex;
            if (start < 0)
            {
                return;
            }
            // Conditions rejected by ProjectClass.IsCanEdit are not opened for editing.
            if (!ProjectClass.IsCanEdit(this.main.listPars[start]))
            {
                return;
            }
            L_DiffCondition diffCondition = new L_DiffCondition(this.main.listPars[start], 0, 1);
            diffCondition.ShowDialog();
            if (diffCondition.isOk)
            {
                // Passing start excludes the edited row, so a flower condition may replace itself
                // but cannot become a second one.
                if (diffCondition.returnEvent.Parameter[0].IndexOf("FL") != -1 && this.isHasFlowers(start))
                {
                    MessageBox.Show("橙娘宝宝说，只能添加一个鲜花判断项~", "提示");
                }
                else
                {
                    // The replacement goes into both lists at the same index, so order and pairing
                    // are kept.
                    this.main.listPars[start] = diffCondition.returnEvent.Parameter;
                    this.main.dataList1.Items[start] = new DataStructure.itemEx(this.main.listPars[start][5], this.main.listPars[start]);
                    this.showResult();
                }
            }
        }

        public void showResult()
        {
            string summary = "";
            // Index 0 joins with the "or" text and any other index with "and". A blank line is
            // appended so each condition sits on its own line in the label.
            string separator = ((this.main.cboList.SelectedIndex == 0) ? "  或者 " : "  并且 ") + "\n\n";
            for (int i = 0; i < this.main.listPars.Count; i++)
            {
                summary = summary + this.main.listPars[i][5] + separator;
            }
            if (summary != "")
            {
                // The trailing separator is cut off from its last occurrence. For example "A sep B
                // sep" becomes "A sep B".
                summary = summary.Remove(summary.LastIndexOf(separator));
            }
            this.main.lblResult.Text = summary;
        }

        public void makeEvent()
        {
            string summary = "";
            // Four header slots precede the conditions, so N conditions need N + 4 entries.
            int headerCount = 4;
            // The parameter array is rebuilt from scratch, dropping any old condition entries
            // beyond the new count.
            this.main.returnEvent.Parameter = new string[this.main.listPars.Count + headerCount];
            this.main.returnEvent.Parameter[0] = this.main.cboList.SelectedIndex.ToString();
            this.main.returnEvent.Parameter[1] = (this.main.chbElse.Checked ? "1" : "0");
            this.main.returnEvent.Parameter[3] = "" + this.main.listPars.Count;
            // Unlike showResult, the stored summary uses the joiner without line breaks.
            string separator = (this.main.returnEvent.Parameter[0] == "0") ? "  或者 " : "  并且 ";
            for (int i = 0; i < this.main.listPars.Count; i++)
            {
                summary = summary + this.main.listPars[i][5] + separator;
                this.main.returnEvent.Parameter[i + headerCount] = arrayToStr(this.main.listPars[i]);
            }
            if (summary != "")
            {
                summary = summary.Remove(summary.LastIndexOf(separator));
            }
            // The summary is filled last because it is built while the conditions are written.
            this.main.returnEvent.Parameter[2] = summary;
            this.main.isOk = true;
            this.main.Close();
        }

        public void showTip()
        {
            // The hint shows only while OK is disabled, meaning no conditions exist. Otherwise
            // only the colour is reset and the text from showResult stays.
            if (!this.main.btnOK.Enabled)
            {
                this.main.lblResult.ForeColor = System.Drawing.Color.Gray;
                this.main.lblResult.Text = "无条件选项，快点击【添加新的条件】按钮来增加。";
                return;
            }
            this.main.lblResult.ForeColor = System.Drawing.Color.Black;
        }

        /// <summary>
        /// Joins the array with '&amp;', the separator cInit splits on. For non-empty input this
        /// matches string.Join. {"a","","b"} gives "a&amp;&amp;b", and null or empty gives "".
        /// </summary>
        private string arrayToStr(string[] par)
        {
            string separator = "&";
            string joined = "";
            if (par == null || par.Length == 0)
            {
                return "";
            }
            for (int i = 0; i < par.Length; i++)
            {
                joined = joined + par[i] + separator;
            }
            if (joined != "")
            {
                joined = joined.Remove(joined.LastIndexOf(separator));
            }
            return joined;
        }
    }
}
