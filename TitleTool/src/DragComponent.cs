/*
 * Lets a control that implements IDragReSize be moved or resized with the left mouse button by
 * hooking its MouseDown, MouseLeave and MouseMove events. When the left button is not held, each
 * move classifies the pointer against a band along the edges and corners, stores that zone and
 * sets the parent's cursor to match. Once the left button is held, later moves apply the stored
 * zone to Left, Top, Width and Height, measuring deltas from points recorded at the press. Applied
 * changes may raise DragReSizeChangedEvent with the pointer location, a drag flag and an offset.
 * The constructor or InitProperty attaches the handlers, and CancelDragResize detaches them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TitleTool
{
    /// <summary>
    /// Generic over the control type so the caller keeps a typed reference in drag; the handlers
    /// themselves work through the IDragReSize members of the event sender.
    /// </summary>
    public class DragComponent<T> where T : IDragReSize
    {
        /// <summary>
        /// Control whose events are hooked; the hover classification and MyMouseLeave read this
        /// field, while the move handler changes the sender.
        /// </summary>
        public T drag;
        /// <summary>
        /// Width in pixels of the edge zone. With a width of 100, X below 4 counts as the left edge
        /// and X above 96 as the right edge.
        /// </summary>
        private const int Band = 4;

        private enum EnumMousePointPosition
        {
            MouseSizeNone,
            MouseSizeRight,
            MouseSizeLeft,
            MouseSizeBottom,
            MouseSizeTop,
            MouseSizeTopLeft,
            MouseSizeTopRight,
            MouseSizeBottomLeft,
            MouseSizeBottomRight,
            MouseDrag
        }
        /// <summary>
        /// Zone chosen while hovering. It is written only when the left button is not held, or on
        /// leave, so it stays fixed for the whole press.
        /// </summary>
        private EnumMousePointPosition m_MousePointPosition;
        /// <summary>
        /// p stays at the press point because drag, top and left cases move the origin by e - p,
        /// which puts the pointer back at p in control coordinates. Press at (10,10), move to
        /// (15,12): Left +5, Top +2, pointer again at (10,10). Right and bottom growth leaves the
        /// origin still, so those cases advance p1 instead.
        /// </summary>
        private Point p, p1;

        /// <summary>
        /// Raised from MyMouseMove with this component as sender, not the control.
        /// </summary>
        public event DragReSizeChangedEventHandle DragReSizeChangedEvent;

        bool canResize;
        public bool CanResize
        {
            get { return canResize; }
            set { canResize = value; }
        }
        bool canDrag;
        public bool CanDrag
        {
            get { return canDrag; }
            set { canDrag = value; }
        }
        /// <summary>
        /// Handlers are attached only if resize or drag is enabled; otherwise InitProperty must be
        /// called later before any mouse handling happens.
        /// </summary>
        public DragComponent(T ctrl, bool isResize, bool isDrag)
        {
            drag = ctrl;
            CanResize = isResize;
            CanDrag = isDrag;
            if (isResize || isDrag)
                InitProperty();
        }
        /// <summary>
        /// Seeds both p and p1 with the press point so the first move's delta is measured from the
        /// press.
        /// </summary>
        private void MyMouseDown(object sender, MouseEventArgs e)
        {
            p = new Point();
            p.X = e.X;
            p.Y = e.Y;

            p1 = new Point();
            p1.X = e.X;
            p1.Y = e.Y;
        }

        /// <summary>
        /// Clears the zone so a later press without a fresh hover does nothing, and puts the arrow
        /// back on the parent.
        /// </summary>
        private void MyMouseLeave(object sender, EventArgs e)
        {
            m_MousePointPosition = EnumMousePointPosition.MouseSizeNone;
            drag.Parent.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// size is the zoomed size from the caller. X within Band of the left edge gives TopLeft or
        /// BottomLeft near a corner when resizing is allowed, else None; the right band does the
        /// same for the right corners. Points in the top or bottom band give None. Interior points
        /// give MouseDrag when CanDrag is set. Example, 100x40: (2,38) is BottomLeft, (50,20) is
        /// MouseDrag.
        /// </summary>
        private EnumMousePointPosition MousePointPosition(Size size, MouseEventArgs e)
        {

            if (e.X >= -Band || e.X <= size.Width || e.Y >= -Band || e.Y <= size.Height)
            {
                if (e.X < Band)
                {
                    if (e.Y < Band && canResize)
                    {
                        return EnumMousePointPosition.MouseSizeTopLeft;
                    }
                    else if (e.Y > -Band + size.Height && canResize)
                    {
                        return EnumMousePointPosition.MouseSizeBottomLeft;
                    }
                    else
                    {
                        return EnumMousePointPosition.MouseSizeNone;
                    }
                }
                else if (e.X > -Band + size.Width && canResize)
                {
                    if (e.Y < Band && canResize)
                    {
                        return EnumMousePointPosition.MouseSizeTopRight;
                    }
                    else if (e.Y > -Band + size.Height && canResize)
                    {
                        return EnumMousePointPosition.MouseSizeBottomRight;
                    }
                    else
                    {
                        return EnumMousePointPosition.MouseSizeNone;
                    }
                }
                else if (e.Y < Band && canResize)
                {
                    return EnumMousePointPosition.MouseSizeNone;
                }
                else if (e.Y > -Band + size.Height && canResize)
                {
                    return EnumMousePointPosition.MouseSizeNone;
                }
                else 
                {
                    if (CanDrag)
                        return EnumMousePointPosition.MouseDrag;
                    return EnumMousePointPosition.MouseSizeNone;
                }

            }
            else
            {
                return EnumMousePointPosition.MouseSizeNone;
            }

        }

        /// <summary>
        /// Saves the geometry before any change, so the min-size step at the end and the corner
        /// clamps can put position or size back to this move's starting values.
        /// </summary>
        private void MyMouseMove(object sender, MouseEventArgs e)
        {

            IDragReSize resize = sender as IDragReSize;
            int locationX = resize.Left;
            int locationY = resize.Top;
            int width = resize.Width;
            int height = resize.Height;
            // Only the left button applies the zone; any other button state re-classifies the
            // pointer instead.
            if (e.Button == MouseButtons.Left)
            {

                switch (this.m_MousePointPosition)
                {

                    case EnumMousePointPosition.MouseDrag:
                        resize.Left += e.X - p.X;
                        resize.Top += e.Y - p.Y;
                        if (!resize.CanOutParentZoom)
                        {
                            if (resize.Left < 0)
                                resize.Left = 0;
                            if (resize.Top < 0)
                                resize.Top = 0;
                            // The right and bottom limits divide the parent size by the zoom and
                            // truncate to int. For example, parent width 800, ZoomX 2 and width
                            // 100 allow Left up to 300.
                            if (resize.Left >= resize.Parent.Width / resize.ZoomX - resize.Width)
                                resize.Left = (int)(resize.Parent.Width / resize.ZoomX - resize.Width);
                            if (resize.Top >= resize.Parent.Height / resize.ZoomY - resize.Height)
                                resize.Top = (int)(resize.Parent.Height / resize.ZoomY - resize.Height);
                        }
                        // IsDrag is true only here, and the offset is the position change measured
                        // from p.
                        if (DragReSizeChangedEvent != null)
                            DragReSizeChangedEvent(this, new DragReSizeEventArgs(e.Location, true, new Size(e.X - p.X, e.Y - p.Y)));
                        break;
                    case EnumMousePointPosition.MouseSizeBottom:
                        resize.Height += e.Y - p1.Y;

                        // Parent height 300, Top 250, Height 40, delta 20: 60 reaches 310, so
                        // Height becomes 50. In that case p1 is not advanced and no event fires,
                        // so the next move measures from the older point.
                        if (resize.CanOutParentZoom == false && resize.Height + resize.Top > resize.Parent.Height)
                        {
                            resize.Height = resize.Parent.Height - resize.Top;
                        }
                        else
                        {
                            if (DragReSizeChangedEvent != null && e.Y - p1.Y != 0)
                                DragReSizeChangedEvent(this, new DragReSizeEventArgs(e.Location, false, new Size(0, e.Y - p1.Y)));
                            p1.X = e.X;
                            p1.Y = e.Y;
                        }

                        break;

                    // p1 advances after every move, so deltas are incremental: press at (90,40),
                    // then moves to (95,42) and (97,45) add 5 and then 2 to the width.
                    case EnumMousePointPosition.MouseSizeBottomRight:
                        resize.Width += e.X - p1.X;
                        resize.Height += e.Y - p1.Y;
                        if (!resize.CanOutParentZoom)
                        {
                            if (resize.Top + resize.Height > resize.Parent.Height)
                                resize.Height = resize.Parent.Height - resize.Top;
                            if (resize.Left + resize.Width > resize.Parent.Width)
                                resize.Width = resize.Parent.Width - resize.Left;
                        }
                        // The event is skipped when neither axis changed since p1.
                        if (DragReSizeChangedEvent != null)
                        {
                            if (e.X - p1.X != 0 || e.Y - p1.Y != 0)
                                DragReSizeChangedEvent(this, new DragReSizeEventArgs(e.Location, false, new Size(e.X - p1.X, e.Y - p1.Y)));
                        }
                        p1.X = e.X;
                        p1.Y = e.Y;
                        break;
                    // Same pattern as the bottom edge, applied to width.
                    case EnumMousePointPosition.MouseSizeRight:
                        resize.Width += e.X - p1.X;

                        // This bound uses the plain parent width, as the clamp below and the
                        // bottom edge do.
                        if (resize.CanOutParentZoom == false && resize.Left + resize.Width > resize.Parent.Width)
                        {
                            resize.Width = resize.Parent.Width - resize.Left;
                        }
                        else
                        {
                            if (DragReSizeChangedEvent != null && e.X - p1.X != 0)
                                DragReSizeChangedEvent(this, new DragReSizeEventArgs(e.Location, false, new Size(e.X - p1.X, 0)));
                            p1.X = e.X;
                            p1.Y = e.Y;
                        }

                        break;
                    // Top moves by the delta from p and height shrinks by the same amount, keeping
                    // the bottom edge still. If the clamp sets Top to 0, height is left unchanged.
                    case EnumMousePointPosition.MouseSizeTop:
                        resize.Top = resize.Top + (e.Y - p.Y);
                        if (resize.CanOutParentZoom == false && resize.Top < 0)
                        {
                            resize.Top = 0;
                        }
                        else
                        {
                            resize.Height = resize.Height - (e.Y - p.Y);
                            // The offset's sign is flipped so a positive value means the control
                            // grew.
                            if (DragReSizeChangedEvent != null && e.Y - p.Y != 0)
                                DragReSizeChangedEvent(this, new DragReSizeEventArgs(e.Location, false, new Size(0, -(e.Y - p.Y))));
                        }
                        break;
                    // Mirror of the top case on the horizontal axis, using the delta from p.
                    case EnumMousePointPosition.MouseSizeLeft:
                        resize.Left = resize.Left + e.X - p.X;
                        if (resize.CanOutParentZoom == false && resize.Left < 0)
                        {
                            resize.Left = 0;
                        }
                        else
                        {
                            resize.Width = resize.Width - (e.X - p.X);
                            if (DragReSizeChangedEvent != null && e.X - p.X != 0)
                                DragReSizeChangedEvent(this, new DragReSizeEventArgs(e.Location, false, new Size(e.X - p.X, 0)));
                        }
                        break;
                    // The horizontal part is measured from p because the origin moves; the
                    // vertical part is measured from p1 because only the height grows.
                    case EnumMousePointPosition.MouseSizeBottomLeft:
                        resize.Left = resize.Left + e.X - p.X;
                        resize.Width = resize.Width - (e.X - p.X);
                        resize.Height = resize.Height + e.Y - p1.Y;
                        if (resize.CanOutParentZoom == false)
                        {
                            if (resize.Left < 0)
                            {
                                resize.Left = 0;
                                // Pinning Left to 0 also restores the width saved at the start of
                                // this move, so the right edge does not jump.
                                resize.Width = width;
                            }
                            if (resize.Top + resize.Height > resize.Parent.Height)
                                resize.Height = resize.Parent.Height - resize.Top;
                        }
                        if (DragReSizeChangedEvent != null)
                        {
                            if (e.X - p.X != 0 || e.Y - p1.Y != 0)
                                DragReSizeChangedEvent(this, new DragReSizeEventArgs(e.Location, false, new Size(-(e.X - p.X), e.Y - p1.Y)));
                        }
                        p1.X = e.X;
                        p1.Y = e.Y;
                        break;

                    // Vertical change is taken from p and horizontal from p1. Crossing the
                    // parent's right side puts the width back to its start value, and crossing the
                    // top puts both Top and Height back.
                    case EnumMousePointPosition.MouseSizeTopRight:
                        resize.Top = resize.Top + (e.Y - p.Y);
                        resize.Width = resize.Width + (e.X - p1.X);
                        resize.Height = resize.Height - (e.Y - p.Y);
                        if (resize.CanOutParentZoom == false)
                        {
                            if (resize.Left + resize.Width > resize.Parent.Width)
                            {
                                resize.Width = width;
                            }
                            if (resize.Top < 0)
                            {
                                resize.Top = 0;
                                resize.Height = height;
                            }
                        }
                        if (DragReSizeChangedEvent != null)
                        {
                            if (e.X - p1.X != 0 || e.Y - p.Y != 0)
                                DragReSizeChangedEvent(this, new DragReSizeEventArgs(e.Location, false, new Size(e.X - p1.X, -(e.Y - p.Y))));
                        }
                        p1.X = e.X;
                        p1.Y = e.Y;


                        break;

                    // Both axes move the origin, so both deltas come from p and p1 is left alone.
                    case EnumMousePointPosition.MouseSizeTopLeft:

                        resize.Left = resize.Left + e.X - p.X;
                        resize.Top = resize.Top + (e.Y - p.Y);
                        resize.Width = resize.Width - (e.X - p.X);
                        resize.Height = resize.Height - (e.Y - p.Y);
                        if (resize.CanOutParentZoom == false)
                        {
                            if (resize.Left < 0)
                            {
                                resize.Left = 0;
                                resize.Width = width;
                            }
                            if (resize.Top < 0)
                            {
                                resize.Top = 0;
                                resize.Height = height;
                            }
                        }

                        // Both offsets are negated so growth toward the top-left is reported as
                        // positive size.
                        if (DragReSizeChangedEvent != null)
                        {
                            if (e.X - p.X != 0 || e.Y - p.Y != 0)
                                DragReSizeChangedEvent(this, new DragReSizeEventArgs(e.Location, false, new Size(-(e.X - p.X), -(e.Y - p.Y))));
                        }
                        break;
                }
                // Runs after every case. MinSize.Width 20, width 22, left edge dragged right by 5:
                // Width becomes 17, is raised to 20, and Left returns to its value before this
                // move.
                if (resize.Width < resize.MinSize.Width)
                {
                    resize.Width = resize.MinSize.Width;
                    resize.Left = locationX;
                }
                if (resize.Height < resize.MinSize.Height)
                {
                    resize.Height = resize.MinSize.Height;
                    resize.Top = locationY;
                }
            }
            else
            {
                // Uses drag's size scaled by its zoom, so 100x40 at ZoomX 1.5 is classified as 150
                // wide.
                this.m_MousePointPosition = this.MousePointPosition(new Size((int)(drag.Width * drag.ZoomX), (int)(drag.Height * drag.ZoomY)), e);
                SetCursor(resize);
            }
        }

        /// <summary>
        /// Maps the zone to a cursor on the parent. Both left/right and top/bottom share a cursor,
        /// and each diagonal pair shares NWSE or NESW.
        /// </summary>
        private void SetCursor(IDragReSize dragReSize)
        {
            switch (this.m_MousePointPosition)
            {
                case EnumMousePointPosition.MouseSizeNone:
                    dragReSize.Parent.Cursor = Cursors.Arrow;
                    break;
                case EnumMousePointPosition.MouseDrag:
                    dragReSize.Parent.Cursor = Cursors.SizeAll;
                    break;
                case EnumMousePointPosition.MouseSizeBottom:
                    dragReSize.Parent.Cursor = Cursors.SizeNS;
                    break;
                case EnumMousePointPosition.MouseSizeTop:
                    dragReSize.Parent.Cursor = Cursors.SizeNS;
                    break;
                case EnumMousePointPosition.MouseSizeLeft:
                    dragReSize.Parent.Cursor = Cursors.SizeWE;
                    break;
                case EnumMousePointPosition.MouseSizeRight:
                    dragReSize.Parent.Cursor = Cursors.SizeWE;
                    break;
                case EnumMousePointPosition.MouseSizeBottomLeft:
                    dragReSize.Parent.Cursor = Cursors.SizeNESW;
                    break;
                case EnumMousePointPosition.MouseSizeBottomRight:
                    dragReSize.Parent.Cursor = Cursors.SizeNWSE;
                    break;
                case EnumMousePointPosition.MouseSizeTopLeft:
                    dragReSize.Parent.Cursor = Cursors.SizeNWSE;
                    break;
                case EnumMousePointPosition.MouseSizeTopRight:
                    dragReSize.Parent.Cursor = Cursors.SizeNESW;
                    break;
            }
        }

        /// <summary>
        /// Each call adds another subscription, so calling it twice makes every handler run twice
        /// per event.
        /// </summary>
        public void InitProperty()
        {
            // 添加事件
            drag.MouseDown += new MouseEventHandler(this.MyMouseDown);

            drag.MouseLeave += new EventHandler(this.MyMouseLeave);

            drag.MouseMove += new MouseEventHandler(this.MyMouseMove);
        }

        /// <summary>
        /// Removal works because delegates to the same method on this instance compare equal. The
        /// cursor is reset on the control itself, not on its parent.
        /// </summary>
        public void CancelDragResize()
        {
            drag.MouseDown -= new MouseEventHandler(this.MyMouseDown);
            drag.MouseLeave -= new EventHandler(this.MyMouseLeave);
            drag.MouseMove -= new MouseEventHandler(this.MyMouseMove);

            drag.Cursor = Cursors.Default;
        }
    }
    /// <summary>
    /// Carries the pointer location relative to the control, whether the change was a move, and the
    /// offset applied.
    /// </summary>
    public class DragReSizeEventArgs : EventArgs
    {
        private Point mousePostion;
        /// <summary>
        /// For a drag this holds the position change; for a resize it holds the size change, with
        /// positive values meaning the control grew.
        /// </summary>
        private Size moverOffset;
        private bool isDrag;

        public DragReSizeEventArgs(Point _mousePostion, bool _isDrag, Size _offset)
        {
            this.MousePostion = _mousePostion;
            this.IsDrag = _isDrag;
            this.MoverOffset = _offset;
        }
        public Point MousePostion
        {
            get
            {
                return mousePostion;
            }
            set
            {
                mousePostion = value;
            }
        }
        public Size MoverOffset
        {
            get
            {
                return moverOffset;
            }
            set
            {
                moverOffset = value;
            }
        }
        public bool IsDrag
        {
            get
            {
                return isDrag;
            }
            set
            {
                isDrag = value;
            }
        }

    }
}
