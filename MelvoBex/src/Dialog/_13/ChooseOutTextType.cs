/*
 * Asks for the export layout and hands it to Menu_F.outText: true when the spaced option is
 * checked, false for plain.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MelvoBex.Control_F;

namespace MelvoBex.Dialog._13
{
    /// <summary>
    /// 导出文本: the export's layout, plain or with a blank line between dialogues (Menu_F.outText).
    /// </summary>
    public class ChooseOutTextType : Form
    {
        private RadioButton rdoPlain, rdoSpaced;

        public ChooseOutTextType()
        {
            rdoPlain = new RadioButton() { AutoSize = true, Checked = true, Location = new Point(20, 16), Text = "普通排版" };
            rdoSpaced = new RadioButton() { AutoSize = true, Location = new Point(120, 16), Text = "隔行排版" };
            DialogLayout.Finish(this, "导出文本", 260, 86, DialogLayout.Button("导出", 0, 0, btnOk_Click), rdoPlain, rdoSpaced);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // The form closes first; the export then runs with the radio button's state read after
            // closing.
            Close();
            Menu_F.outText(rdoSpaced.Checked);
        }
    }
}
