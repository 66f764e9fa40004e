using System;
using System.Drawing;
using System.Windows.Forms;

namespace MelvoBex.Dialog._12
{
    /// <summary>
    /// 头像位置: the side of the face in every dialogue; OK returns DialogResult.OK with isLeft.
    /// </summary>
    public class setFace : Form
    {
        public bool isLeft = true;
        private RadioButton rdoLeft, rdoRight;

        public setFace()
        {
            rdoLeft = new RadioButton() { AutoSize = true, Checked = true, Location = new Point(20, 16), Text = "左" };
            rdoRight = new RadioButton() { AutoSize = true, Location = new Point(90, 16), Text = "右" };
            Button ok = DialogLayout.Button("确定", 0, 0, delegate { isLeft = rdoLeft.Checked; });
            ok.DialogResult = DialogResult.OK;
            DialogLayout.Finish(this, "头像位置", 220, 86, ok, rdoLeft, rdoRight);
        }
    }
}
