using System;
using System.Windows.Forms;
using MelvoBex.Control_F;
using MelvoBex.Root;

namespace MelvoBex.Dialog._9
{
    /// <summary>
    /// 打开工程: opens a project folder of this computer (its *.pelrazoO file), or a project backed
    /// up in the cloud (CloudOpen; signed in first when needed).
    /// </summary>
    public class selectOpen : Form
    {
        public selectOpen()
        {
            Button btnCloud = DialogLayout.Button("打开云端备份", 12, 55, btnCloud_Click, 100);
            DialogLayout.Finish(this, "打开工程", 300, 90, DialogLayout.Button("打开本地", 0, 0, btnLocal_Click),
                DialogLayout.Label("打开本地工程，或从云端备份下载工程。", 12, 14), btnCloud);
        }

        private void btnLocal_Click(object sender, EventArgs e)
        {
            OpenFileDialog d = new OpenFileDialog() { Filter = "工程文件(*.pelrazoO)|*.pelrazoO", Title = "打开工程" };
            if (d.ShowDialog() != DialogResult.OK || !ProjectClass.showQuestion()) return;
            Close();
            if (TempVar.Pdata != null) ProjectClass.projectClose();
            new Dialog._11.SaveProBar(false) { isInite = true, openFile = d.FileName, StartPosition = FormStartPosition.CenterScreen }.ShowDialog();
            if (TempVar.Pdata == null) return;
            ProjectClass.projectInit();
            Menu_F.InsertNewNode(TempVar.Pdata.Story_tree.ProjectName, TempVar.ProjectPath);
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "打开工程", "工程-打开-成功");
        }

        private void btnCloud_Click(object sender, EventArgs e)
        {
            Close();
            if (TempVar.uInfo == null)
            {
                TempVar.isOpenBackupSign = true;
                TempVar.MainForm.function.showSignIn();
            }
            else
                new CloudOpen() { Owner = TempVar.MainForm }.ShowDialog();
        }
    }
}
