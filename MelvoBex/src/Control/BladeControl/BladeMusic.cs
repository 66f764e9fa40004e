/*
 * A fixed-size page of eight buttons, each forwarding to one method of a BladeMusic_F helper owned
 * by this control, painted in its own colour.
 */
using System.Drawing;
using System.Windows.Forms;
using MelvoBex.Control_F.BladeControl_F;
using MelvoBex.Root;

namespace MelvoBex.Control.BladeControl
{
    /// <summary>
    /// Advanced-mode blade page "音乐": one button per BladeMusic_F action.
    /// </summary>
    public class BladeMusic : UserControl
    {
        private BladeMusic_F function;

        public BladeMusic()
        {
            function = new BladeMusic_F(this);
            // With four to a column, the first column holds the four play actions and the second
            // holds the fade and stop actions.
            BladeButton.AddButtons(this, new string[] { "播放BGM", "播放BGS", "播放音效", "播放语音", "淡出BGM", "淡出BGS", "停止音效", "停止语音" }, new System.EventHandler[] {
                (s, e) => function.startBGM(),
                (s, e) => function.startBGS(),
                (s, e) => function.startSE(),
                (s, e) => function.startVoice(),
                (s, e) => function.outBGM(),
                (s, e) => function.outBGS(),
                (s, e) => function.stopSE(),
                (s, e) => function.stopVioce() });
            Size = new Size(382, 119);
            Paint += (s, e) => e.Graphics.FillRectangle(new SolidBrush(ColorClass.刀片菜单_音乐), 0, 0, Width + 1, Height);
        }
    }
}
