/*
 * A fixed-size page of nine buttons, each forwarding to one method of a BladeEffect_F helper that
 * is built with this control as its owner. Every paint fills the page with its own colour.
 */
using System.Drawing;
using System.Windows.Forms;
using MelvoBex.Control_F.BladeControl_F;
using MelvoBex.Root;

namespace MelvoBex.Control.BladeControl
{
    /// <summary>
    /// Advanced-mode blade page "效果": one button per BladeEffect_F action.
    /// </summary>
    public class BladeEffect : UserControl
    {
        private BladeEffect_F function;

        public BladeEffect()
        {
            function = new BladeEffect_F(this);
            // The text and handler arrays pair by index. AddButtons stacks them four to a column,
            // so these nine fill three columns, and the last column holds only 插入CG鉴赏.
            BladeButton.AddButtons(this, new string[] { "等待", "天气", "闪烁", "震动", "准备转场", "开始转场", "图片色调", "插入BGM鉴赏", "插入CG鉴赏" }, new System.EventHandler[] {
                (s, e) => function.setWait(),
                (s, e) => function.setWeather(),
                (s, e) => function.setTwinkling(),
                (s, e) => function.setShake(),
                (s, e) => function.preTrans(),
                (s, e) => function.setTrans(),
                (s, e) => function.setPicColor(),
                (s, e) => function.AddToBGM(),
                (s, e) => function.AddToCG() });
            Size = new Size(382, 119);
            Paint += (s, e) => e.Graphics.FillRectangle(new SolidBrush(ColorClass.刀片菜单_效果), 0, 0, Width + 1, Height);
        }
    }
}
