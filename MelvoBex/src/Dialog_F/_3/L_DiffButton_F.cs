/*
 * Edits a Showoplist command whose parameters each read "buttonIndex,x,y". The button index points
 * into TempVar.Pdata.System.Buttons. dataList1 shows one row per entry plus a trailing row used to
 * add entries, and parmList and main.indexList hold one item per real row in the same order.
 * Selecting a row fills the coordinate and button controls. Editing them rewrites that row's
 * entry, and choosing a button on the trailing row adds an entry. makeEvent writes parmList back
 * into the command. The list holds at most 64 entries.
 */
using MelvoBex.Dialog._3;
using MelvoBex.Root;
using DataStructure;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace MelvoBex.Dialog_F._3
{
    /// <summary>
    /// 分歧按钮
    /// </summary>
    public class L_DiffButton_F
    {
        private L_DiffButton main;

        /// <summary>
        /// Each item's Name is the "buttonIndex,x,y" string, kept in the same order as dataList1's
        /// real rows.
        /// </summary>
        List<itemEx> parmList = new List<itemEx>();

        /// <summary>
        /// Highest id handed out so far; getMax only ever raises it.
        /// </summary>
        private int max = 0;
        /// <summary>
        /// Set while the code changes nX/nY itself, so chagneXY ignores those changes.
        /// </summary>
        private bool isInit = false;
        public L_DiffButton_F(L_DiffButton diff)
        {
            this.main = diff;
        }

        public void init(EventCommand eCmd, int indent)
        {
            #region 初始化状态
            if (eCmd != null && eCmd.Code == EventCommand.EventID.Showoplist)
                this.main.returnEvent = eCmd;
            else
                main.returnEvent = new EventCommand(EventCommand.EventID.Showoplist, indent, new string[0], 0, 0);
            #endregion
            #region 判断分歧按钮序号
            main.indexList = new List<int>();
            // With three parameters, indexList starts as {0,1,2} and max as 2.
            this.max = main.returnEvent.Parameter.Length - 1;
            for (int i = 0; i < main.returnEvent.Parameter.Length; i++)
            {
                this.main.indexList.Add(i);
            }

            #endregion
            BindData(main.returnEvent.Parameter);
        }

        public void BindData(string[] msg)
        {
            this.isInit = true;
            List<string> names = new List<string>();
            for (int i = 0; i < msg.Length; i++)
            {
                // Field 0 is the button index. Its Buttons entry supplies the row label, so every
                // stored index must be valid.
                string[] fenqi = msg[i].Split(',');
                AvgButton btn = TempVar.Pdata.System.Buttons[Convert.ToInt32(fenqi[0])];
                names.Add(btn.Name);
                this.parmList.Add(new itemEx(msg[i], i));
            }
            this.main.dataList1.InitList(names);
            // The trailing row is for adding entries and has no parmList item.
            this.main.dataList1.Items.Add("此处添加新项");
            this.main.dataList1.SelectedIndex = 0;
            // OK needs at least one real row besides the trailing row.
            this.main.btnOk.Enabled = this.main.dataList1.Items.Count > 1;
            this.isInit = false;
        }

        public void selectChange()
        {
            int start = this.main.dataList1.SelectedIndex;
            if (start < 0)
                return;
            this.main.btnDel.Enabled = start != this.main.dataList1.Items.Count - 1;
            // On the trailing row, delete is disabled and the button selector and coordinates are
            // cleared. The coordinates are reset to 0 under isInit so no entry is rewritten.
            if (start == this.main.dataList1.Items.Count - 1)
            {
                this.main.btnDel.Enabled = false;
                this.main.txtBtnSelect.setText("", false, -1);
                this.main.txtBtnSelect.returns = null;
                this.isInit = true;
                this.main.nX.Value = 0;
                this.main.nY.Value = 0;
                this.isInit = false;
            }
            else
            {
                string[] fenqi = this.parmList[start].Name.Split(new char[]
				{
					','
				});
                this.main.nX.Value = (int)Convert.ToDecimal(fenqi[1]);
                this.main.nY.Value = (int)Convert.ToDecimal(fenqi[2]);
                this.main.txtBtnSelect.setText(TempVar.Pdata.System.Buttons[Convert.ToInt32(fenqi[0])].Name, false, Convert.ToInt32(fenqi[0]));
                // The second slot of returns stays empty here; txtBtnChange reads it for the row
                // label.
                this.main.txtBtnSelect.returns = new string[]
				{
					fenqi[0],
					""
				};
            }
        }

        public void chagneXY()
        {
            if (this.isInit)
                return;
            int start = this.main.dataList1.SelectedIndex;
            // The trailing row has no entry to update.
            if (start < 0 || start == this.main.dataList1.Items.Count - 1)
                return;
            string[] fenqi = this.parmList[start].Name.Split(new char[]
			{
				','
			});
            fenqi[1] = ((int)this.main.nX.Value).ToString();
            fenqi[2] = ((int)this.main.nY.Value).ToString();
            // The entry keeps its button index and takes the new coordinates, e.g. "2,10,20" with
            // X 15 becomes "2,15,20".
            this.parmList[start] = new itemEx(fenqi[0] + "," + fenqi[1] + "," + fenqi[2], fenqi[0]);
        }

        public void Del()
        {
            // Confirmation comes before the selection check, so the prompt shows even when no row
            // is selected.
            if (MessageBox.Show("删除此分歧后，分歧包含内容也将会删除！确定删除？", "删除分歧项", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
                return;
            int start = this.main.dataList1.SelectedIndex;
            if (start < 0)
                return;
            // Sixty-five rows means 64 entries plus a trailing row showing the limit text.
            // Deleting frees a slot, so that row goes back to the add-entry text.
            if (this.main.dataList1.Items.Count == 65)
                this.main.dataList1.setListMsg(this.main.dataList1.Items.Count - 1, "添加新项");
            this.main.dataList1.Items.RemoveAt(start);
            this.main.dataList1.Refresh();
            // All three lists are trimmed at the same index to keep them parallel.
            this.main.indexList.RemoveAt(start);
            this.parmList.RemoveAt(start);
            this.main.dataList1.SelectedIndex = ((start == 0) ? 0 : (start - 1));
            this.main.btnOk.Enabled = (this.main.dataList1.Items.Count > 1);
        }

        public void Add()
        {
            int start = this.main.dataList1.SelectedIndex;
            // Adding needs a chosen button and fewer than 65 rows, which allows at most 64
            // entries.
            if (this.main.txtBtnSelect.returns == null || this.main.dataList1.Items.Count >= 65)
                return;
            int buttonIndex = 0;
            try
            {
                // If the index cannot be parsed, button 0 is used.
                buttonIndex = Convert.ToInt32(this.main.txtBtnSelect.returns[0]);
            }
            catch
            {
            }
            AvgButton btn = TempVar.Pdata.System.Buttons[buttonIndex];
            // New entries take the button's default X and Y. getMax is called twice, and both
            // calls return the same value because indexList changes only after the first. With max
            // 2 both get id 3.
            this.parmList.Add(new itemEx(string.Concat(buttonIndex, ",", btn.X, ",", btn.Y), this.getMax() + 1));
            this.main.indexList.Add(this.getMax() + 1);
            // The trailing row, selected at start, turns into the new entry's row.
            this.main.dataList1.setListMsg(start, btn.Name);
            // Sixty-four rows now means 64 entries, so the new trailing row shows the limit text
            // and further adds are refused.
            if (this.main.dataList1.Items.Count == 64)
                this.main.dataList1.Items.Add("已达到最大分歧项");
            else
                this.main.dataList1.Items.Add("添加新项");
            this.main.txtBtnSelect.setText("", false, -1);
            this.main.txtBtnSelect.returns = null;
            this.main.dataList1.SelectedIndex = this.main.dataList1.Items.Count - 1;
            this.main.btnOk.Enabled = (this.main.dataList1.Items.Count > 1);
        }

        /// <summary>
        /// Raises max to the largest id in indexList and returns it. An id removed by Del is still
        /// counted if it was the maximum.
        /// </summary>
        public int getMax()
        {
            foreach (int item in this.main.indexList)
            {
                if (this.max < item)
                    this.max = item;
            }
            return this.max;
        }

        public void txtBtnChange()
        {
            int start = this.main.dataList1.SelectedIndex;
            // Choosing a button while the trailing row is selected adds a new entry instead of
            // changing one.
            if (start == this.main.dataList1.Items.Count - 1)
            {
                this.Add();
                return;
            }
            int buttonIndex = Convert.ToInt32(this.main.txtBtnSelect.returns[0]);
            string[] fenqi = this.parmList[start].Name.Split(new char[]
			{
				','
			});
            // Only the button index changes; the stored X and Y stay.
            this.parmList[start] = new itemEx(string.Concat(buttonIndex, ",", fenqi[1], ",", fenqi[2]), fenqi[0]);
            string buttonName = this.main.txtBtnSelect.returns[1];
            this.main.dataList1.setListMsg(start, buttonName);
        }

        public void makeEvent()
        {
            // Parameters are written in list order, replacing the command's old array.
            string[] parameters = new string[this.parmList.Count];
            for (int i = 0; i < this.parmList.Count; i++)
            {
                parameters[i] = this.parmList[i].Name;
            }
            this.main.returnEvent.Parameter = parameters;
            this.main.isok = true;
            this.main.Close();
        }
    }
}
