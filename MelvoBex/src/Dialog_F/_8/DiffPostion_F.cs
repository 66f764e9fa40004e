/*
 * Edits a three-value position setting: a checkbox flag and two numbers. Init loads it from a
 * string array, or from "1","0","0" when null. isCheck enables the numbers only while the box is
 * unchecked, and GetCon writes the values back in the same order, sets isOk and closes.
 */
using System;

namespace MelvoBex.Dialog_F._8
{
    class DiffPostion_F
    {
        private Dialog._8.DiffPostion main;
        public DiffPostion_F(Dialog._8.DiffPostion f)
        {
            main = f;
        }
        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="str"></param>
        public void Init(string[] str)
        {
            if (str == null) { str = new string[] { "1", "0", "0" }; }
            main.checkBox1.Checked = str[0] == "1";
            // The values are parsed as decimals and must fall within each control's Minimum and
            // Maximum, because NumericUpDown.Value throws ArgumentOutOfRangeException otherwise.
            main.numericUpDown1.Value = Convert.ToDecimal(str[1]);
            main.numericUpDown2.Value = Convert.ToDecimal(str[2]);
        }
        /// <summary>
        /// 设置构件
        /// </summary>
        public void GetCon()
        {
            // The array order matches Init, so str can be passed straight back into a later Init.
            main.str=new string[]
            {
                main.checkBox1.Checked ? "1" : "0",
                main.numericUpDown1.Value.ToString(),
                main.numericUpDown2.Value.ToString()
            };
            main.isOk = true;
            main.Close();
        }
        /// <summary>
        /// 判断固定坐标
        /// </summary>
        public void isCheck()
        {
            // Both number boxes follow the inverse of the checkbox. When they become enabled,
            // focus moves to the first one so the user can type straight away.
            main.numericUpDown1.Enabled = main.numericUpDown2.Enabled = 
                !main.checkBox1.Checked;
            if (!main.checkBox1.Checked)
                main.numericUpDown1.Focus();
        }
    }
}
