/*
 * A fixed-size page of twelve buttons, in three full columns of four. Each button forwards to a
 * BladeMsg_F helper that is owned by this control, and every paint fills the page with its colour.
 */
using System.Drawing;
using System.Windows.Forms;
using MelvoBex.Control_F.BladeControl_F;
using MelvoBex.Root;

namespace MelvoBex.Control.BladeControl
{
    /// <summary>
    /// Advanced-mode blade page "消息": one button per BladeMsg_F action.
    /// </summary>
    public class BladeMsg : UserControl
    {
        private BladeMsg_F function;

        public BladeMsg()
        {
            function = new BladeMsg_F(this);
            // AddButtons names the buttons button1 to button12 in this order, so a lookup by name
            // such as "button8" reaches 注释. Only the last handler passes the sender and the event
            // arguments on.
            BladeButton.AddButtons(this, new string[] { "显示文章", "剧情分歧", "按钮分歧", "条件分歧", "自动播放", "设置快进", "数值输入", "注释", "消失对话框", "打开指定网页", "操作悬浮组件", "气泡式效果" }, new System.EventHandler[] {
                (s, e) => function.showMsg(),
                (s, e) => function.setPlotDiff(),
                (s, e) => function.setButtonDiff(),
                (s, e) => function.setConditionDiff(),
                (s, e) => function.setAuto(),
                (s, e) => function.setFast(),
                (s, e) => function.setVarInput(),
                (s, e) => function.setNote(),
                (s, e) => function.visibleFalseShow(),
                (s, e) => function.openUrl(),
                (s, e) => function.switchFloatButton(),
                (s, e) => function.SetEjectEffectBtn_Click(s, e) });
            Size = new Size(382, 119);
            Paint += (s, e) => e.Graphics.FillRectangle(new SolidBrush(ColorClass.刀片菜单_消息), 0, 0, Width + 1, Height);
        }
    }
}
