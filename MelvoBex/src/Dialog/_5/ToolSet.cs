/*
 * Shows the editor's settings as check boxes bound to TempVar.UserTR, plus a safe-frame ratio kept
 * in the static SafeLineRatio. Values are read when the form opens and written back only in the 确定
 * handler. UserTR is created if missing at both points, so neither meets null. The 确定 button also
 * carries DialogResult.OK, so a dialog shown with ShowDialog closes with OK after the handler has
 * run.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MelvoBex.Root;

namespace MelvoBex.Dialog._5
{
    /// <summary>
    /// 工具设置: the editor's own settings (TempVar.UserTR, saved in Tool.000 when the editor
    /// closes) and the safe frame drawn on the settings pages' previews (SafeLineRatio: "16:9",
    /// "4:3", "9:16", or "无").
    /// </summary>
    public class ToolSet : Form
    {
        /// <summary>
        /// Static, so the ratio carries over to later ToolSet windows in the same session; it is
        /// not stored in UserTR.
        /// </summary>
        public static string SafeLineRatio = "无";
        private CheckBox chbOpenGirl, chbAutoUpdate, chbCloudDisk, chbCompress, chbCoordinate;
        private ComboBox cboSafeLine;

        public ToolSet()
        {
            if (TempVar.UserTR == null) TempVar.UserTR = new DataStructure.UseToolRember();
            DataStructure.UseToolRember u = TempVar.UserTR;
            chbOpenGirl = new CheckBox() { AutoSize = true, Location = new Point(14, 14), Text = "显示橙娘助手", Checked = u.OpenGirl };
            chbAutoUpdate = new CheckBox() { AutoSize = true, Location = new Point(14, 40), Text = "启动时检查更新", Checked = u.AutoUpdate };
            chbCloudDisk = new CheckBox() { AutoSize = true, Location = new Point(14, 66), Text = "开启工程及素材远程存储", Checked = u.IsOpenCloudDisk };
            chbCompress = new CheckBox() { AutoSize = true, Location = new Point(14, 92), Text = "压缩动画文件", Checked = u.CompressRate };
            chbCoordinate = new CheckBox() { AutoSize = true, Location = new Point(14, 118), Text = "显示坐标", Checked = u.ShowCoordinate };
            cboSafeLine = DialogLayout.Combo(90, 144, 80, "无", "16:9", "4:3", "9:16");
            cboSafeLine.SelectedItem = SafeLineRatio;
            // A stored ratio that is not one of the four entries leaves no selection, which falls
            // back to 无.
            if (cboSafeLine.SelectedIndex < 0) cboSafeLine.SelectedIndex = 0;
            Button ok = DialogLayout.Button("确定", 0, 0, btnOk_Click);
            ok.DialogResult = DialogResult.OK;
            DialogLayout.Finish(this, "工具设置", 260, 210, ok, chbOpenGirl, chbAutoUpdate, chbCloudDisk, chbCompress, chbCoordinate,
                DialogLayout.Label("安全框：", 12, 144), cboSafeLine);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (TempVar.UserTR == null) TempVar.UserTR = new DataStructure.UseToolRember();
            DataStructure.UseToolRember u = TempVar.UserTR;
            // IsVisible is called only when the box really changed.
            if (u.OpenGirl != chbOpenGirl.Checked)
            {
                u.OpenGirl = chbOpenGirl.Checked;
                OrangeGirlClass.IsVisible(u.OpenGirl);
            }
            u.AutoUpdate = chbAutoUpdate.Checked;
            u.IsOpenCloudDisk = chbCloudDisk.Checked;
            u.CompressRate = chbCompress.Checked;
            u.ShowCoordinate = chbCoordinate.Checked;
            // Takes the text shown in the box, which is one of the four list entries.
            SafeLineRatio = cboSafeLine.Text;
        }
    }
}
