using System;
using System.Drawing;
using System.Windows.Forms;
using DataStructure;
using MelvoBex.Control.SystemData;
using Button = System.Windows.Forms.Button;
using MelvoBex.Root;

namespace MelvoBex.Dialog._6
{
    /// <summary>
    /// 显示心情: a mood picture over a shown picture: Parameter[0] that picture's number, [1] the mood
    /// file under Graphics (e.g. "Mood\a.png"), [2] and [3] its offset, [4]–[6] "0", [7] where the
    /// file comes from (the publish check reads [1] and [7]). Editing the simple list's command offers
    /// 清除, which confirms with no event.
    /// </summary>
    public class P_Mood : Form
    {
        public EventCommand returnEvent;
        public bool isOk = false;
        private NumericUpDown nudID, nudX, nudY;
        private TextButton txtBtnMood;

        public P_Mood(EventCommand eCmd, int deep)
        {
            bool edit = eCmd != null && eCmd.Code == EventCommand.EventID.xs显示心情;
            returnEvent = edit ? eCmd : new EventCommand(EventCommand.EventID.xs显示心情, deep, new string[] { "3", "", "0", "0", "0", "0", "0", "" }, 0, 0);
            string[] p = returnEvent.Parameter;
            int n;
            nudID = DialogLayout.Num(80, 12, 1, 999, int.TryParse(p[0], out n) ? n : 3);
            txtBtnMood = new TextButton() { Location = new Point(80, 42), Size = new Size(200, 22), openType = 1, fileIn = "Mood" };
            if (p[1] != "") txtBtnMood.setText(TempVar.ProjectPath + "\\Graphics\\" + p[1], true);
            txtBtnMood.returns = new string[] { p[1] == "" ? "" : TempVar.ProjectPath + "\\Graphics\\" + p[1] };
            nudX = DialogLayout.Num(80, 72, -9999, 9999, p.Length > 2 && int.TryParse(p[2], out n) ? n : 0, 70);
            nudY = DialogLayout.Num(180, 72, -9999, 9999, p.Length > 3 && int.TryParse(p[3], out n) ? n : 0, 70);
            Button btnClear = DialogLayout.Button("清除", 12, 115, delegate { returnEvent = null; isOk = true; Close(); });
            btnClear.Visible = edit;
            DialogLayout.Finish(this, "显示心情", 294, 150, DialogLayout.Button("确定", 0, 0, btnOk_Click), DialogLayout.Label("图片编号：", 12, 12), nudID,
                DialogLayout.Label("心情图片：", 12, 42), txtBtnMood, DialogLayout.Label("偏移：", 12, 72), nudX, nudY, btnClear);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            string path = txtBtnMood.returns != null && txtBtnMood.returns.Length > 0 ? txtBtnMood.returns[0] : "";
            string file = path.Replace(TempVar.ProjectPath + "\\Graphics\\", "");
            if (file == "") return;
            returnEvent.Parameter = new string[] { ((int)nudID.Value).ToString(), file, ((int)nudX.Value).ToString(), ((int)nudY.Value).ToString(),
                "0", "0", "0", EventClass.getResourceFrom(file) };
            isOk = true;
            Close();
        }
    }
}
