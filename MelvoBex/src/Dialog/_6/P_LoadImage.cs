using System;
using System.Drawing;
using System.Windows.Forms;
using DataStructure;
using MelvoBex.Control.SystemData;
using MelvoBex.Root;

namespace MelvoBex.Dialog._6
{
    /// <summary>
    /// 资源预加载: loads a picture into a numbered slot ahead of time, not yet visible: the show-picture
    /// layout with opacity 0 (the batch text import writes the same).
    /// </summary>
    public class P_LoadImage : Form
    {
        public EventCommand mainEvent;
        public bool ok = false;
        private NumericUpDown nudID;
        private TextButton txtBtnPic;

        public P_LoadImage(EventCommand eCmd, int deep)
        {
            // The default is the show-picture layout with opacity [7] set to "0", so the picture
            // is loaded but not shown.
            mainEvent = eCmd != null && eCmd.Code == EventCommand.EventID.zy资源预加载 ? eCmd
                : new EventCommand(EventCommand.EventID.zy资源预加载, deep, new string[] { "1", "", "0", "0", "0", "100", "100", "0", "0", "", "" }, 0, 0);
            string[] p = mainEvent.Parameter;
            int n;
            nudID = DialogLayout.Num(80, 12, 1, 999, int.TryParse(p[0], out n) ? n : 1);
            // The file button always opens Graphics\Background, whatever folder the stored file is
            // in.
            txtBtnPic = new TextButton() { Location = new Point(80, 42), Size = new Size(200, 22), openType = 1, fileIn = "Background" };
            if (p[1] != "") txtBtnPic.setText(TempVar.ProjectPath + "\\Graphics\\" + p[1], true);
            txtBtnPic.returns = new string[] { p[1] == "" ? "" : TempVar.ProjectPath + "\\Graphics\\" + p[1] };
            DialogLayout.Finish(this, "资源预加载", 294, 110, DialogLayout.Button("确定", 0, 0, btnOk_Click),
                DialogLayout.Label("图片编号：", 12, 12), nudID, DialogLayout.Label("图片：", 12, 42), txtBtnPic);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            string path = txtBtnPic.returns != null && txtBtnPic.returns.Length > 0 ? txtBtnPic.returns[0] : "";
            // Example: "<ProjectPath>\Graphics\Background\b.png" becomes "Background\b.png".
            string file = path.Replace(TempVar.ProjectPath + "\\Graphics\\", "");
            // Unlike the show-picture dialog, an empty file is refused and the dialog stays open.
            if (file == "") return;
            // Only the slot and the file come from the dialog. The rest is fixed: pixel place 0,0,
            // 100% zoom, opacity 0, no mirror.
            mainEvent.Parameter = new string[] { ((int)nudID.Value).ToString(), file, "0", "0", "0", "100", "100", "0", "0", "", EventClass.getResourceFrom(file) };
            ok = true;
            Close();
        }
    }
}
