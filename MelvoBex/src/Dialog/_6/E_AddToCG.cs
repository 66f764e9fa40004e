using System;
using System.Drawing;
using System.Windows.Forms;
using DataStructure;
using MelvoBex.Root;

namespace MelvoBex.Dialog._6
{
    /// <summary>
    /// 插入CG鉴赏: unlocks a picture of the CG appreciation page: Parameter[0] its index, [1] its
    /// name. Editing the simple list's command offers 清除, which confirms with no event.
    /// </summary>
    public class E_AddToCG : Form
    {
        public EventCommand returnEvent;
        public bool isOk = false;
        private ListBox lstCG;

        public E_AddToCG(EventCommand eCmd, int deep) : this(eCmd, deep, false)
        {
        }

        /// <param name="isEasy">opened from the simple list, where an existing command can be removed</param>
        public E_AddToCG(EventCommand eCmd, int deep, bool isEasy)
        {
            bool edit = eCmd != null && eCmd.Code == EventCommand.EventID.cr插入CG鉴赏;
            returnEvent = edit ? eCmd : new EventCommand(EventCommand.EventID.cr插入CG鉴赏, deep, new string[] { "0", "" }, 0, 0);
            lstCG = new ListBox() { Location = new Point(12, 12), Size = new Size(240, 200) };
            foreach (CGData c in TempVar.Pdata.System.CG.CGs) lstCG.Items.Add(string.Format("{0:D3}:", lstCG.Items.Count + 1) + c.Name);
            int index;
            if (int.TryParse(returnEvent.Parameter[0], out index) && index < lstCG.Items.Count) lstCG.SelectedIndex = index;
            lstCG.DoubleClick += btnOk_Click;
            Button btnClear = DialogLayout.Button("清除", 12, 220, delegate { returnEvent = null; isOk = true; Close(); });
            btnClear.Visible = isEasy && edit;
            DialogLayout.Finish(this, "插入CG鉴赏", 264, 255, DialogLayout.Button("确定", 0, 0, btnOk_Click), lstCG, btnClear);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            int index = lstCG.SelectedIndex;
            if (index < 0) return;
            returnEvent.Parameter = new string[] { index.ToString(), TempVar.Pdata.System.CG.CGs[index].Name };
            isOk = true;
            Close();
        }
    }
}
