/*
 * Edits one numeric operand, either a fixed number or a reference chosen through txtBtnVar, and
 * converts it to and from a "prefix|number" string. The combo index picks the mode: 0 is "n" and
 * shows nudNum, while 1 "v", 2 "x" and 3 "s" show txtBtnVar, using openType 7 for index 2 and 6
 * otherwise. init and the Load handler set the combo while isInit is true, so the change handler
 * does not reset txtBtnVar to 0. getInfo produces the stored string together with a display text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace MelvoBex.Control
{
    public partial class VarMultipleSelect : UserControl
    {
        /// <summary>
        /// While this is true, cboSelect_SelectedIndexChanged returns at once, so code can set the
        /// combo without its side effects.
        /// </summary>
        bool isInit = false;
        string[] data = null;

        [Description("是否可以被删除"), Browsable(true), Category("自定义属性")]
        public bool NoDel
        {
            get;
            set;
        }

        public VarMultipleSelect()
        {
            InitializeComponent();
        }

        public void init(string info)
        {
            // This runs before isInit is raised, so if it changes the index the handler shows
            // nudNum. When info contains no '|', the method returns just after, leaving the
            // control in fixed-number mode.
            cboSelect.SelectedIndex = 0;

            data = info.Split('|');

            if (data == null || data.Length < 2) return;

            isInit = true;
            nudNum.Visible = false;
            txtBtnVar.Visible = true;

            // For "v|12" the combo moves to index 1, openType becomes 6 and txtBtnVar is
            // initialised with 12. A non-numeric second field makes Convert.ToInt32 throw, and an
            // unrecognised prefix leaves txtBtnVar showing with the combo at index 0.
            switch (data[0])
            {
                case "n":
                    {
                        txtBtnVar.Visible = false;
                        nudNum.Visible = true;
                        nudNum.Value = Convert.ToInt32(data[1]);
                        cboSelect.SelectedIndex = 0;
                        break;
                    }
                case "v":
                    {
                        cboSelect.SelectedIndex = 1;
                        txtBtnVar.openType = 6;
                        txtBtnVar.initTextButton(Convert.ToInt32(data[1])); 
                        break;
                    }
                case "x":
                    {
                        cboSelect.SelectedIndex = 2;
                        txtBtnVar.openType = 7;
                        txtBtnVar.initTextButton(Convert.ToInt32(data[1])); 
                        break;
                    }
                case "s":
                    {
                        cboSelect.SelectedIndex = 3;
                        txtBtnVar.openType = 6;
                        txtBtnVar.initTextButton(Convert.ToInt32(data[1])); 
                        break;
                    }
            }
            isInit = false;
        }

        private void VarMultipleSelect_Load(object sender, EventArgs e)
        {
            isInit = true;
            if (cboSelect.SelectedIndex < 0)
                cboSelect.SelectedIndex = 0;

            isInit = false;

            // When NoDel is set, the close button is hidden so the row cannot remove itself.
            btnClose.Visible = !this.NoDel;
        }

        public void conRefresh()
        {
            btnClose.Visible = !this.NoDel;
        }

        private void cboSelect_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (isInit) return;
            int index = cboSelect.SelectedIndex;

            if (index == -1) return;

            if (index == 0)
            {
                nudNum.Visible = true;
                txtBtnVar.Visible = false;
            }
            else
            {
                nudNum.Visible = false;
                txtBtnVar.Visible = true;
                // Switching mode reloads txtBtnVar with 0, discarding any earlier choice.
                if (index == 2)
                {
                    txtBtnVar.openType = 7;
                    txtBtnVar.initTextButton(0);
                }
                else
                {
                    txtBtnVar.openType = 6;
                    txtBtnVar.initTextButton(0);
                }
            }
        }

        /// <summary>
        /// Parent.Parent must be a VarMultipleSelectList. The row is dropped from that list's
        /// itemList and from its direct parent's controls before being disposed.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            ((VarMultipleSelectList)this.Parent.Parent).function.itemList.Remove(this);
            this.Parent.Controls.Remove(this);

            this.Dispose();
        }

        public string[] getInfo()
        {
            string info = "";
            string text = "";
            switch (cboSelect.SelectedIndex)
            {
                case 0: info = "n|" + (int)nudNum.Value; text = ((int)nudNum.Value).ToString(); break;
                // A returns[0] of "-1" is stored as 0, giving "v|0". The second string wraps
                // TextEX in a label for display.
                case 1: info = "v|" + (txtBtnVar.returns[0] == "-1" ? "0" : txtBtnVar.returns[0]); text = "数值[" + txtBtnVar.TextEX + "]"; break;
                case 2: info = "x|" + (txtBtnVar.returns[0] == "-1" ? "0" : txtBtnVar.returns[0]); text = "二周目数值[" + txtBtnVar.TextEX + "]"; break;
                case 3: info = "s|" + (txtBtnVar.returns[0] == "-1" ? "0" : txtBtnVar.returns[0]); text = "索引变量[" + txtBtnVar.TextEX + "]"; break;
            }

            return new string[] { info, text };
        }
    }
}
