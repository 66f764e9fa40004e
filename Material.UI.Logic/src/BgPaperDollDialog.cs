using System.Collections.Generic;
using System.Windows.Forms;
using Material.Data;

namespace Material.UI.Logic
{
    /// <summary>
    /// 人偶素材的纸娃娃对话框：用 PaperDoll 组合该素材的部件并保存。
    /// </summary>
    public class BgPaperDollDialog : Form
    {
        public event MouseEventHandler OnDownResource;

        public event MouseEventHandler SavePathIsNull;

        private PaperDoll _paperDoll;

        /// <summary>
        /// pic is what ResourcesShow hands on: the grouped resources, the goods' resource list and the goods.
        /// The dialog has no first-level category, so downloads are counted under -1.
        /// </summary>
        public BgPaperDollDialog(object[] pic)
        {
            _paperDoll = new PaperDoll();
            _paperDoll.Dock = DockStyle.Fill;
            _paperDoll.OnDownResource += (sender, e) => OnDownResource?.Invoke(sender, e);
            _paperDoll.SavePathIsNull += (sender, e) => SavePathIsNull?.Invoke(sender, e);

            ClientSize = _paperDoll.Size;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = ((Goods)pic[2]).Name;
            Controls.Add(_paperDoll);

            _paperDoll.BindResources((List<GoodsResources>)pic[1], (Goods)pic[2], "人偶素材", -1);
        }
    }
}
