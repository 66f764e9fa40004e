/*
 * Declares what a draggable, resizable element exposes: its bounds, zoom factors, parent, minimum
 * size and mouse events, plus a delegate type for change notifications.
 */
using System.Drawing;
using System.Windows.Forms;

namespace TitleTool
{
    /// <summary>
    /// 可拖动、可改变大小的元素
    /// </summary>
    public interface IDragReSize
    {
        int Left { get; set; }
        int Top { get; set; }
        int Width { get; set; }
        int Height { get; set; }
        float ZoomX { get; }
        float ZoomY { get; }
        Control Parent { get; }
        Size MinSize { get; }
        bool CanOutParentZoom { get; }
        /// <summary>
        /// Set-only, so callers can change the cursor but cannot read it back.
        /// </summary>
        Cursor Cursor { set; }
        event MouseEventHandler MouseDown;
        event MouseEventHandler MouseMove;
        event System.EventHandler MouseLeave;
    }

    public delegate void DragReSizeChangedEventHandle(object sender, DragReSizeEventArgs e);
}
