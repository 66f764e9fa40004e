/*
 * Hosts GoodRelate in a fixed, taskbar-less window centred on its parent. When GoodRelate raises
 * ClassifyClick, the dialog copies the chosen goods ID into _gid, sets _isClassify and closes, so
 * the caller reads both public fields once the dialog is gone.
 */
using System;
using System.Windows.Forms;

namespace Material.UI.Logic
{
    /// <summary>
    /// 相关商品对话框：承载 GoodRelate；"分类"按钮或双击列表项时记下所选商品并关闭。
    /// </summary>
    public class GoodRelateDialog : Form
    {
        // 是否要跳到所选商品的分类
        public bool _isClassify;
        // 所选商品的ID
        public int _gid;

        private GoodRelate _goodRelate;

        public GoodRelateDialog()
        {
            _goodRelate = new GoodRelate();
            _goodRelate.ClassifyClick += goodRelate_ClassifyClick;

            // The window is sized from the hosted control, so its client area fits GoodRelate
            // exactly.
            ClientSize = _goodRelate.Size;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "相关商品";
            Controls.Add(_goodRelate);
        }

        /// <summary>
        /// Loads the goods related to gid.
        /// </summary>
        public void InitRelateData(int gid)
        {
            _goodRelate.IniteRelateList(gid);
        }

        private void goodRelate_ClassifyClick(object sender, EventArgs e)
        {
            // Both fields are set before Close, so they already hold their final values when the
            // caller resumes.
            _isClassify = true;
            _gid = _goodRelate._gid;
            Close();
        }
    }
}
