using System.Drawing;
using System.Windows.Forms;
using MelvoBex.Control_F.BladeControl_F;
using MelvoBex.Root;

namespace MelvoBex.Control.BladeControl
{
    /// <summary>
    /// Advanced-mode blade page "逻辑": one button per BladeLogic_F action.
    /// </summary>
    public class BladeLogic : UserControl
    {
        private BladeLogic_F function;

        public BladeLogic()
        {
            function = new BladeLogic_F(this);
            BladeButton.AddButtons(this, new string[] { "条件分歧", "按钮分歧", "跳转剧情", "循环", "数值操作", "二周目数值", "字符串操作", "中断循环", "返回标题画面", "呼叫子剧情", "呼叫界面", "强制存档读档" }, new System.EventHandler[] {
                (s, e) => function.setConditionDiff(),
                (s, e) => function.setButtonDiff(),
                (s, e) => function.setJump(),
                (s, e) => function.setLoop(),
                (s, e) => function.setVar(false),
                (s, e) => function.setVar(true),
                (s, e) => function.GameStr(),
                (s, e) => function.setBreak(),
                (s, e) => function.setBack(),
                (s, e) => function.ShowChildStoy(),
                (s, e) => function.showUI(),
                (s, e) => function.setSaveLoad() });
            Size = new Size(382, 119);
            Paint += (s, e) => e.Graphics.FillRectangle(new SolidBrush(ColorClass.刀片菜单_逻辑), 0, 0, Width + 1, Height);
            // 中断循环 is offered only inside a loop.
            VisibleChanged += (s, e) => { if (Visible) updateBreak(); };
        }

        /// <summary>
        /// 中断循环 follows the selected row of the advanced list (inside a loop or not).
        /// </summary>
        public void updateBreak()
        {
            if (TempVar.Pdata != null) Controls["button8"].Enabled = function.canBreak();
        }
    }
}
