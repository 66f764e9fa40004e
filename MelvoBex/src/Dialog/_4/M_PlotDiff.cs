/*
 * Hosts the text-option dialog as a thin form: the constructor builds the controls, then hands the
 * form to an M_PlotDiff_F helper and calls its init with the command and indent. Every event
 * handler below just forwards to one helper method, so list editing, option settings and OK
 * handling all live in the helper. Keyboard keys and buttons share paths: Enter and the add button
 * both add the trimmed text, and Delete and the remove button both remove an item. When no command
 * is passed or its code is not 显示文字, an achievement counter is raised.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using DataStructure;

namespace MelvoBex.Dialog._4
{
    // 介绍：【显示文字】-显示文章选项事件
    public partial class M_PlotDiff : Form
    {
        public List<int> indexList;
        public bool isok = false;

        //-------------------------------------------------

        // 构造函数
        public M_PlotDiff(EventCommand eCmd, int indent)
        {
            // Controls must exist before the helper is constructed with this form and init runs,
            // because the helper is given the fully built form.
            InitializeComponent();

            function = new MelvoBex.Dialog_F._4.M_PlotDiff_F(this);
            function.init(eCmd, indent);

            // A null command takes this branch by short-circuit, so eCmd.Code is never read on
            // null.
            if (eCmd == null || eCmd.Code != EventCommand.EventID.显示文字)
                MelvoBex.Root.UserClass.AddAchievementValue(MelvoBex.Root.UserClass.a成就变量.wz文字选项添加);
        }

        // 按钮事件
        private void btnAdd_Click(object sender, EventArgs e)
        {
            function.addDiffItem(txtNewItem.Text.Trim());
        }

        private void txtNewItem_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Return adds an item; other keys just change the text, which TextChanged reports
            // to the helper.
            if (e.KeyCode == Keys.Return)
                function.addDiffItem(txtNewItem.Text.Trim());
        }

        private void btnDel_Click(object sender, EventArgs e)
        {
            function.Del();
        }

        private void dataList1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
                function.Del();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            function.clickOK();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        // SelectedIndexChanged
        private void dataList1_SelectedIndexChanged(object sender, EventArgs e)
        {
            function.dataListChange();
        }

        // TextChanged 设置
        private void txtNewItem_TextChanged(object sender, EventArgs e)
        {
            function.nameChange();
        }

        // 窗口打开
        private void M_PlotDiff_Load(object sender, EventArgs e)
        {
            // Focusing and selecting all lets the first keystroke replace any existing text in the
            // box.
            txtNewItem.Focus();
            txtNewItem.SelectAll();
        }

        private void dataList1_OnOtherButtonClick(object sender, EventArgs e)
        {
            function.setDiff();
        }

        // 设置高级功能
        private void chbHard_CheckedChanged(object sender, EventArgs e)
        {
            function.hardSet();
        }

        // 设置选项计时
        private void btnTimeOn_Click(object sender, EventArgs e)
        {
            function.timerSet();
        }

        // 设置选项位置
        private void btnShowPos_Click(object sender, EventArgs e)
        {
            function.posSet();
        }

        // 打开各个选项属性
        private void chbItemSet_CheckedChanged(object sender, EventArgs e)
        {
            function.openItemset();
        }

        // 设置选项——个性化
        private void dataList1_OnOtherButton2Click(object sender, EventArgs e)
        {
            function.itemPosSet();
        }

        private void btnPic_Click(object sender, EventArgs e)
        {
            function.setBgPic();
        }

        private void btnAlignLefts_Click(object sender, EventArgs e)
        {
            // The first argument picks the axis, 1 for the 左/中/右 row and 2 for the 上/中/下 row; the
            // second is the position 1 to 3 within that row, so left is (1,1) and bottom is (2,3).
            function.setAlign(1, 1, 0);
        }

        private void btnAlignCenter_Click(object sender, EventArgs e)
        {
            function.setAlign(1, 2, 0);
        }

        private void btnAlignRight_Click(object sender, EventArgs e)
        {
            function.setAlign(1, 3, 0);
        }

        private void btnAlignTops_Click(object sender, EventArgs e)
        {
            function.setAlign(2, 1, 0);
        }

        private void btnAlignMiddle_Click(object sender, EventArgs e)
        {
            function.setAlign(2, 2, 0);
        }

        private void btnAlighBottoms_Click(object sender, EventArgs e)
        {
            function.setAlign(2, 3, 0);
        }
    }
}
