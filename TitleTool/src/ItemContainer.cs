/*
 * Base for a layer that is drawn on a parent control instead of being a control itself. It holds
 * position, size, z-order, zoom, visibility and selection, and sorts by ZIndex through CompareTo.
 * Assigning Parent subscribes the virtual Parent_Mouse handlers to the parent's mouse events and
 * brings the drag component in line with IsDrag and IsResize. Subclasses override those handlers,
 * OnPaint and Dispose. The layer raises its own MouseDown, MouseMove and MouseLeave events through
 * handler fields updated by compare-and-swap loops.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TitleTool
{
    public class ItemContainer : IComparable<ItemContainer>, IDragReSize, IDisposable
    {
        #region 属性
        /// <summary>
        /// Higher values sort later in CompareTo. Every assignment repaints the parent, even when
        /// the value is unchanged.
        /// </summary>
        private int zIndex;
        /// <summary>
        /// 层Z序，设置该值时触发刷新 zIndex
        /// </summary>
        public int ZIndex
        {
            get { return zIndex; }
            set 
            {
                zIndex = value;
                if (this.parent != null)
                {
                    this.Parent.Invalidate();
                }
            }
        }
        private bool isSelected;

        private string name;
        /// <summary>
        /// 名称
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        /// <summary>
        /// Layers start visible.
        /// </summary>
        private bool visible=true;
        public ItemContainerType ItemType { get; set; }
        /// <summary>
        /// 被选中
        /// </summary>
        public bool IsSelected
        {
            get { return isSelected; }
            set { isSelected = value; }
        }
        /// <summary>
        /// 拖动组件
        /// </summary>
        protected DragComponent<ItemContainer> drag;
        private bool canOutParentZoom;
        /// <summary>
        /// 能否超出父容器，如翻页区只能在父容器
        /// </summary>
        public bool CanOutParentZoom
        {
            get { return canOutParentZoom; }
            set { canOutParentZoom = value; }
        }
        /// <summary>
        /// 可见
        /// </summary>
        public bool Visible
        {
            get { return visible; }
            set
            {
                // An unchanged value causes no repaint, and with no parent the flag is only
                // stored.
                if (visible != value)
                {
                    this.visible = value;
                    if (this.parent != null)
                    {
                        this.parent.Invalidate();
                    }
                }
            }
        }
        private System.Windows.Forms.Cursor cursor;

        public System.Windows.Forms.Cursor Cursor
        {
            get { return cursor; }
            set { cursor = value; }
        }

        private int height;

        public int Height
        {
            get { return height; }
            set { height = value; }
        }
        private bool isDrag;

        public bool IsDrag
        {
            get { return isDrag; }
            set 
            {
                // Before a parent exists the flag is only stored; the Parent setter applies it
                // later through SetDragSize.
                isDrag = value;
                if (parent != null)
                {
                    SetDragSize(value, isResize);
                }
            }
        }
        private bool isResize;

        public bool IsResize
        {
            get { return isResize; }
            set 
            { 
                // Same as IsDrag: the drag component is rebuilt or updated only when a parent is
                // set.
                isResize = value;
                if (parent != null)
                {
                    SetDragSize(isDrag,value);
                }
            }
        }
        private void SetDragSize(bool _isDrag,bool _isResize)
        {
            // With both flags off, the drag is cancelled, the change handler removed and the
            // component cleared, so turning a flag on again builds a new one.
            if (!_isDrag && !_isResize)
            {//取消
                if (this.drag != null)
                {
                    this.drag.CancelDragResize();
                    // Removal works with a new delegate because delegates compare equal when their
                    // target and method match.
                    this.drag.DragReSizeChangedEvent-=new DragReSizeChangedEventHandle(Drag_DragReSizeChangedEvent);
                    this.drag = null;
                }
                return;
            }
            else
            {//添加
                if (this.drag == null)
                {
                    // The two assignments below set both flags whatever the constructor received.
                    this.drag = new DragComponent<ItemContainer>(this, this.isResize, _isDrag);
                    this.drag.DragReSizeChangedEvent += new DragReSizeChangedEventHandle(Drag_DragReSizeChangedEvent);
                }
                // Both flags are pushed to the component, so turning one off while the other
                // stays on takes effect.
                this.drag.CanDrag = _isDrag;
                this.drag.CanResize = _isResize;
            }
        }

        private int left;

        public int Left
        {
            get { return left; }
            set { left = value; }
        }
        /// <summary>
        /// Zero by default here; ImageViewEx overrides the getter with its own minimum.
        /// </summary>
        private System.Drawing.Size minSize;
        /// <summary>
        /// 最小宽度
        /// </summary>
        public virtual System.Drawing.Size MinSize
        {
            get { return minSize; }
            set { minSize = value; }
        }
        private System.Windows.Forms.Control parent;

        public System.Windows.Forms.Control Parent
        {
            get { return parent; }
            set 
            {
                // Assigning the current parent again does nothing, so its handlers are not added
                // twice. Assigning null only clears the field.
                if (this.parent != value)
                {
                    this.parent = value;
                    if (value != null)
                    {
                        this.parent.MouseUp += new MouseEventHandler(Parent_MouseUp);
                        this.parent.MouseMove += new MouseEventHandler(Parent_MouseMove);
                        this.parent.MouseDown += new MouseEventHandler(Parent_MouseDown);
                        // Applies drag or resize flags that were set before any parent was
                        // attached.
                        SetDragSize(isDrag, isResize);
                    }
                }
            }
        }

        /// <summary>
        /// These three handlers do nothing by default; subclasses override them to handle the
        /// parent's mouse events.
        /// </summary>
        protected virtual void Parent_MouseDown(object sender, MouseEventArgs e)
        {
        }

        protected virtual void Parent_MouseMove(object sender, MouseEventArgs e)
        {
        }

        protected virtual void Parent_MouseUp(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// The setter copies into Width and Height, but those setters never write back here. The
        /// getter therefore returns the last Size assigned, not the current dimensions.
        /// </summary>
        private System.Drawing.Size size;

        public System.Drawing.Size Size
        {
            get { return size; }
            set 
            {
                this.size = value;
                Width = size.Width;
                Height = size.Height;
            }
        }
        
        private int top;

        public int Top
        {
            get { return top; }
            set { top = value; }
        }
        private int width;

        public int Width
        {
            get { return width; }
            set { width = value; }
        }
        private bool isOpen;
        /// <summary>
        /// 页打开方式
        /// </summary>
        public bool IsOpen
        {
            get { return isOpen; }
            set { isOpen = value; }
        }
        /// <summary>
        /// Factor from layer units to parent pixels; 1 means no zoom. Subclasses multiply Left,
        /// Top, Width and Height by it when drawing and hit-testing.
        /// </summary>
        private float zoomX = 1;
        /// <summary>
        /// 图片缩放的倍数X
        /// </summary>
        public float ZoomX
        {
            get { return zoomX; }
            set { zoomX = value; }
        }
        private  float zoomY = 1;
        /// <summary>
        /// 图片缩放的倍数Y
        /// </summary>
        public float ZoomY
        {
            get { return zoomY; }
            set { zoomY = value; }
        }
        /// <summary>
        /// 是否可以改变大小
        /// </summary>
        private bool isCanChange = true;

        public bool IsCanChange
        {
            get { return isCanChange; }
            set { isCanChange = value; }
        }
        #endregion
        #region MouseDown
        /// <summary>
        /// The add and remove accessors update this field with a compare-and-swap loop. They read
        /// the current delegate, try to swap in the combined one, and retry if another thread
        /// changed the field in between, so concurrent subscriptions are not lost.
        /// </summary>
        private System.Windows.Forms.MouseEventHandler MouseDownEvent;
        public event MouseEventHandler MouseDown
        {
            add
            {
                MouseEventHandler current = this.MouseDownEvent;
                MouseEventHandler expected;
                do
                {
                    expected = current;
                    // CompareExchange returns the value it found. If that differs from expected,
                    // another change got in first, and the loop retries with the newer delegate.
                    current = System.Threading.Interlocked.CompareExchange<MouseEventHandler>(ref this.MouseDownEvent, expected + value, expected);
                }
                while (current != expected);
            }
            remove
            {
                MouseEventHandler current = this.MouseDownEvent;
                MouseEventHandler expected;
                do
                {
                    expected = current;
                    current = System.Threading.Interlocked.CompareExchange<MouseEventHandler>(ref this.MouseDownEvent, expected - value, expected);
                }
                while (current != expected);
            }
        }
        /// <summary>
        /// Raises the event only when there are subscribers, passing the sender and arguments
        /// through unchanged.
        /// </summary>
        protected virtual void OnMouseDown(object sender, MouseEventArgs e)
        {
            if (this.MouseDownEvent != null)
                MouseDownEvent(sender, e);
             
        }
        #endregion
        #region MouseLeave
        /// <summary>
        /// Uses the same lock-free add and remove pattern as MouseDown, with a plain EventHandler.
        /// </summary>
        private System.EventHandler MouseLeaveEvent;
        public event EventHandler MouseLeave
        {
            add
            {
                EventHandler current = this.MouseLeaveEvent;
                EventHandler expected;
                do
                {
                    expected = current;
                    current = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.MouseLeaveEvent, expected + value, expected);
                }
                while (current != expected);
            }
            remove
            {
                EventHandler current = this.MouseLeaveEvent;
                EventHandler expected;
                do
                {
                    expected = current;
                    current = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.MouseLeaveEvent, expected - value, expected);
                }
                while (current != expected);
            }
        }
        /// <summary>
        /// MouseEventArgs derives from EventArgs, so the mouse arguments can be passed to
        /// EventHandler subscribers.
        /// </summary>
        protected virtual void OnMouseLeave(object sender, MouseEventArgs e)
        {
            if (this.MouseLeaveEvent != null)
                MouseLeaveEvent(sender, e);

        }

        
        #endregion

        #region MouseMove
        /// <summary>
        /// Uses the same lock-free add and remove pattern as MouseDown.
        /// </summary>
        private System.Windows.Forms.MouseEventHandler MouseMoveEvent;
        public event MouseEventHandler MouseMove
        {
            add
            {
                MouseEventHandler current = this.MouseMoveEvent;
                MouseEventHandler expected;
                do
                {
                    expected = current;
                    current = System.Threading.Interlocked.CompareExchange<MouseEventHandler>(ref this.MouseMoveEvent, expected + value, expected);
                }
                while (current != expected);
            }
            remove
            {
                MouseEventHandler current = this.MouseMoveEvent;
                MouseEventHandler expected;
                do
                {
                    expected = current;
                    current = System.Threading.Interlocked.CompareExchange<MouseEventHandler>(ref this.MouseMoveEvent, expected - value, expected);
                }
                while (current != expected);
            }
        }
        protected virtual void OnMouseMove(object sender, MouseEventArgs e)
        {
            if (this.MouseMoveEvent != null)
                MouseMoveEvent(sender, e);

        }
        #endregion

        /// <summary>
        /// Orders layers by ZIndex, lowest first, so painting in sorted order puts higher layers on
        /// top. A null argument throws when ZIndex is read.
        /// </summary>
        public int CompareTo(ItemContainer other)
        {
            if (this.ZIndex > other.ZIndex)
            {
                return 1;
            }
            else if (this.ZIndex == other.ZIndex)
            {
                return 0;
            }
            else
            {
                return -1;
            }
        }
      
        /// <summary>
        /// Repaints the parent after each drag or resize change. Overrides call this base first,
        /// then add their own handling.
        /// </summary>
        protected virtual void Drag_DragReSizeChangedEvent(object sender, DragReSizeEventArgs e)
        {
            parent.Invalidate();
        }
        #region 绘图Paint

        /// <summary>
        /// OnPaint方法绘制组件
        /// </summary>
        /// <param name="e"></param>
        public virtual void OnPaint(object sender, PaintEventArgs e, float zoomx = 1, float zoomy = 1)
        {
        }
        #endregion

        /// <summary>
        /// Does nothing by default; ImageViewEx overrides it to release its bitmap and unhook from
        /// the parent.
        /// </summary>
        public virtual void Dispose() { }
    }
}
