using System;
using System.Drawing;
using System.Windows.Forms;

namespace MelvoBex.Dialog._10
{
    /// <summary>
    /// 用户协议: the terms the user accepts once before publishing (type 0) or using the material
    /// store (type 1); isOk when accepted.
    /// </summary>
    public class Protocol : Form
    {
        public bool isOk = false;
        private CheckBox chbAgree;

        public Protocol(int type)
        {
            TextBox txt = new TextBox() { Location = new Point(12, 12), Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Size = new Size(376, 180),
                Text = type == 0 ? "发布作品前，请确认作品内容及所用素材不侵犯他人权利，且符合发布平台的规定。" : "使用素材库前，请确认仅在本工具制作的作品中使用所下载的素材，并遵守素材作者的授权说明。" };
            chbAgree = new CheckBox() { AutoSize = true, Location = new Point(14, 200), Text = "我已阅读并同意" };
            Button ok = DialogLayout.Button("确定", 0, 0, delegate { if (chbAgree.Checked) { isOk = true; Close(); } });
            DialogLayout.Finish(this, type == 0 ? "发布协议" : "素材库协议", 400, 260, ok, txt, chbAgree);
        }
    }
}
