using System.Windows.Forms;

namespace MelvoBex.Dialog._2
{
    /// <summary>
    /// 模板展示: the system settings' template view (its art is not part of the project).
    /// </summary>
    public class TempShowDialog : Form
    {
        public TempShowDialog()
        {
            DialogLayout.Finish(this, "模板展示", 300, 100, DialogLayout.Button("确定", 0, 0, delegate { Close(); }),
                DialogLayout.Label("暂无可展示的模板。", 12, 16));
        }
    }
}
