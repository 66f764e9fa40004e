/*
 * A FlowLayoutPanel with user painting, all painting in WM_PAINT and double buffering turned on,
 * which reduces flicker while it holds many item controls. OnPaint only calls the base.
 */
using System.Windows.Forms;

namespace Material.UI.Logic.Extensions
{
    /// <summary>
    /// 商品列表面板
    /// </summary>
    public partial class GoodsFlowPanel : FlowLayoutPanel
    {
        public GoodsFlowPanel()
        {
            InitializeComponent();

            // 自定义绘制
            SetStyle(ControlStyles.UserPaint, true);

            SetStyle(ControlStyles.AllPaintingInWmPaint, true);

            SetStyle(ControlStyles.DoubleBuffer, true);
        }


        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);         
        }
    }
}
