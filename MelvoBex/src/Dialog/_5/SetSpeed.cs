/*
 * Lets the user pick one dialogue text speed from five named levels; the chosen list index becomes
 * speed, 0 fastest to 4 slowest.
 */
using System;
using System.Windows.Forms;

namespace MelvoBex.Dialog._5
{
    /// <summary>
    /// 设置语速: one text speed for dialogues (0 fastest … 4 slowest, as M_TextInput stores it).
    /// </summary>
    public class SetSpeed : Form
    {
        public bool isOk = false;
        public int speed = 2;
        private ComboBox cboSpeed;

        public SetSpeed()
        {
            cboSpeed = DialogLayout.Combo(70, 14, 100, "极快", "很快", "正常", "较慢", "极慢");
            // Starts at 正常, index 2, the same as the field's default.
            cboSpeed.SelectedIndex = 2;
            DialogLayout.Finish(this, "设置语速", 240, 90, DialogLayout.Button("确定", 0, 0, btnOk_Click), DialogLayout.Label("语速：", 12, 14), cboSpeed);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // speed changes only on 确定; closing any other way leaves isOk false and speed at 2.
            speed = cboSpeed.SelectedIndex;
            isOk = true;
            Close();
        }
    }
}
