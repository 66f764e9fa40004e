using System;
using System.Drawing;
using System.Windows.Forms;
using DataStructure;
using MelvoBex.Root;

namespace MelvoBex.Dialog._6
{
    /// <summary>
    /// 插入BGM鉴赏: unlocks a track of the BGM appreciation page: Parameter[0] its index, [1] its
    /// name. Editing the simple list's command offers 清除, which confirms with no event.
    /// </summary>
    public class E_AddToBGM : Form
    {
        public EventCommand returnEvent;
        public bool isOk = false;
        private ListBox lstBGM;

        public E_AddToBGM(EventCommand eCmd, int deep)
        {
            bool edit = eCmd != null && eCmd.Code == EventCommand.EventID.cr插入BGM鉴赏;
            returnEvent = edit ? eCmd : new EventCommand(EventCommand.EventID.cr插入BGM鉴赏, deep, new string[] { "0", "" }, 0, 0);
            lstBGM = new ListBox() { Location = new Point(12, 12), Size = new Size(240, 200) };
            // The count is read before each add, so the first track is labelled 001 and the tenth
            // 010.
            foreach (BGMdata b in TempVar.Pdata.System.BGM.BGMs) lstBGM.Items.Add(string.Format("{0:D3}:", lstBGM.Items.Count + 1) + b.ToString());
            int index;
            // A stored index past the end, or one that does not parse, leaves nothing selected.
            if (int.TryParse(returnEvent.Parameter[0], out index) && index < lstBGM.Items.Count) lstBGM.SelectedIndex = index;
            lstBGM.DoubleClick += btnOk_Click;
            Button btnClear = DialogLayout.Button("清除", 12, 220, delegate { returnEvent = null; isOk = true; Close(); });
            btnClear.Visible = edit;
            DialogLayout.Finish(this, "插入BGM鉴赏", 264, 255, DialogLayout.Button("确定", 0, 0, btnOk_Click), lstBGM, btnClear);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            int index = lstBGM.SelectedIndex;
            // With nothing selected the click does nothing and the form stays open.
            if (index < 0) return;
            // The name is BGMdata.ToString, the same text the list shows after the number.
            returnEvent.Parameter = new string[] { index.ToString(), TempVar.Pdata.System.BGM.BGMs[index].ToString() };
            isOk = true;
            Close();
        }
    }
}
