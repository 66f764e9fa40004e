/*
 * Shows a bitmap as a selectable, draggable layer that is drawn onto a parent control at that
 * control's zoom. Init stores the bitmap, attaches the parent, sizes the layer (fitted to the
 * bitmap's aspect ratio when floating) and records that size as a percentage of the bitmap. Every
 * change to the bitmap, opacity or effect rebuilds EffectImage through ImageColorHandle, and
 * OnPaint draws that cached bitmap scaled by ZoomX and ZoomY. Parent mouse events are hit-tested
 * against the zoomed bounds, shifted to coordinates relative to the layer and raised again as the
 * layer's own events. A press inside the layer selects it and turns dragging on.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

namespace TitleTool
{
    /// <summary>
    /// 图像显示
    /// </summary>
    public class ImageViewEx : ItemContainer, IDisposable
    {
        #region 属性
        /// <summary>
        /// 鼠标按下
        /// </summary>
        private bool isDown;
        /// <summary>
        /// True from a left press inside the layer until the next mouse up anywhere on the parent.
        /// While it is true, moves keep being forwarded even when the pointer is outside the layer.
        /// </summary>
        public bool IsDown
        {
            get { return isDown; }
        }
        /// <summary>
        /// 图像效果
        /// </summary>
        private ImageEffectEnum effect;
        /// <summary>
        /// Set while moves are being forwarded to the layer. It is cleared once the pointer leaves
        /// without a press, so MouseLeave fires only once per exit.
        /// </summary>
        private bool isMouseOver;
        /// <summary>
        /// 鼠标经过焦点.
        /// </summary>
        public bool IsMouseOver
        {
            get { return isMouseOver; }
            set { isMouseOver = value; }
        }
        /// <summary>
        /// Source bitmap. EffectImage is always built from it and never drawn in its place.
        /// </summary>
        private System.Drawing.Bitmap image;
        /// <summary>
        /// 显示的图像
        /// </summary>
        public virtual System.Drawing.Bitmap Image
        {
            get { return image; }
            set 
            {
                // Assigning null leaves EffectImage as it was, because SetEffectImage returns
                // early when there is no image. This setter does not repaint the parent.
                image = value;
                SetEffectImage(); 
            }
        }
        /// <summary>
        /// Layer width as a whole percent of the bitmap width, truncated; set by SetpercentXY.
        /// </summary>
        private int percentX;

        /// <summary>
        /// Set by Init from its last argument. When it is true, Init fits the layer to the bitmap's
        /// aspect ratio instead of using the requested size.
        /// </summary>
        private bool isFloat;
        /// <summary>
        /// 是否自适应缩放 
        /// </summary>
        public bool IsFloat
        {
            get { return isFloat; }
            set { isFloat = value; }
        }
        private int percentY;
        private object tag;

        #region 添加部分
        /// <summary>
        /// 最小大小
        /// </summary>
        private System.Drawing.Size minSize = new Size(40, 40);
        /// <summary>
        /// 最小宽度
        /// </summary>
        public override System.Drawing.Size MinSize
        {
            get
            {
                // With no image the configured minimum is returned. Otherwise the image's own size
                // is returned only when it is smaller than the minimum in both width and height.
                // With the 40x40 default, a 30x20 image gives 30x20, while a 30x60 or 60x20 image
                // gives 40x40.
                if (this.Image == null)
                    return minSize;
                System.Drawing.Size imgSize = this.Image.Size;
                if (imgSize.Width < minSize.Width)
                {
                    if (this.Image.Size.Height < minSize.Height)
                    {
                        return this.Image.Size;
                    }
                    else
                    {
                        return minSize;
                    }
                }
                else
                {
                    return minSize;
                }
            }
            set
            {
                this.minSize = value;
            }
        }

        /// <summary>
        /// 效果图片
        /// </summary>
        public Bitmap EffectImage;

        /// <summary>
        /// Alpha level handed to every ImageColorHandle call; 255 is the starting value.
        /// </summary>
        private int opacity = 255;

        public int Opacity
        {
            get { return opacity; }
            set
            {
                // An unchanged value skips the rebuild and the repaint. Negative values are raised
                // to 0 before they are stored.
                if (value != opacity)
                {
                    if (value < 0)
                        value = 0;
                    opacity = value;
                    SetEffectImage();
                    // Needs Parent to be set, because the parent is invalidated without a null
                    // check.
                    this.Parent.Invalidate();
                }
            }
        }

        /// <summary>
        /// 效果
        /// </summary>
        public ImageEffectEnum Effect
        {
            get { return effect; }
            set
            {
                // Same pattern as Opacity: only a real change rebuilds EffectImage and repaints
                // the parent, and a Parent must already be set.
                if (effect != value)
                {
                    effect = value;
                    SetEffectImage();
                    this.Parent.Invalidate();
                }
            }
        }

        /// <summary>
        /// OnPaint checks only Visible, so a layer with this flag false is still drawn but ignores
        /// mouse down and move on the parent.
        /// </summary>
        public bool parentVisible = true;//图片类型整理时使用,该项优先于 visible
        #region 按钮图片的预览图 等大图
        /// <summary>
        /// 图像原始大小
        /// </summary>
        public virtual Size ImageOriginalSize
        {
            // Gives 0x0 when there is no image, so callers need not check for null.
            get {
            if(Image!=null)
            {
                return this.image.Size;
            }
            return new Size(0, 0);}
        }
        public int PercentX
        {
            get { return percentX; }
        }
        public int PercentY
        {
            get { return percentY; }
        }
        /// <summary>
        /// 关联数据
        /// </summary>
        public object Tag
        {
            get { return tag; }
        }
        #endregion
        #endregion
        #endregion
        #region 方法
        /// <summary>
        /// Builds a view of the given bitmap and attaches it to parent. A layer with clickRelease
        /// floats free of the canvas (IsFloat): its size is fitted to the bitmap's aspect ratio,
        /// and it is moved and sized on its own.
        /// </summary>
        public ImageViewEx(int width
            , int height
            , Bitmap bitmap
            , Control parent
            , bool clickRelease = false
            )
        {
            // clickRelease is passed as Init's isfloat flag.
            Init(width, height, bitmap, parent, clickRelease);
        }
        /// <summary>
        /// 有么有图像
        /// </summary>
        /// <param name="width">宽度</param>
        /// <param name="height">高度</param>
        /// <param name="parent">父容器</param>
        /// <param name="isfloat">自适应缩放</param>
        protected ImageViewEx(int width
                            , int height
                            , Control parent
                            , bool isfloat
                            )
        {
            // The blank bitmap is exactly width x height, so when it floats Preview gets equal
            // ratios and returns the requested size unchanged. For example, 120x80 into 120x80
            // gives scale factors of 1 and 1, so the result is 120x80.
            Bitmap _bitmap = new Bitmap(width, height);
            Init(width, height, _bitmap, parent, isfloat);
        }
        /// <summary>
        /// 子类需要更改
        /// </summary>
        protected ImageViewEx(){
        }
        /// <summary>
        /// 子类实现
        /// </summary>
        /// <param name="bitmap"></param>
        protected void Init(int width, int height, Bitmap bitmap, Control parent, bool isfloat)
        {
            // The Image setter builds EffectImage before any parent exists. That is possible only
            // because this setter, unlike Opacity and Effect, does not invalidate the parent.
            this.Image = bitmap;
            // The ItemContainer Parent setter subscribes the mouse handlers and applies any drag
            // or resize flags stored so far.
            this.Parent = parent;
            if (isfloat)
            {
                // A floating layer with a null bitmap keeps its current Width and Height, which
                // are 0 on a new object.
                if (bitmap != null)
                {
                    System.Drawing.Size value = this.Preview(bitmap.Width, bitmap.Height, width, height);
                    this.Width = value.Width;
                    this.Height = value.Height;
                }
            }
            else
            {
                this.Width = width;
                

                this.Height = height;
            }
            // Recorded after sizing; nothing in this method reads it.
            this.IsFloat = isfloat;
            
            //鼠标事件 
            parent.MouseUp += new MouseEventHandler(Parent_MouseUp);
            parent.MouseMove += new MouseEventHandler(Parent_MouseMove);
            parent.MouseDown += new MouseEventHandler(Parent_MouseDown);
            
            // Must run after sizing so the percentages describe the final layer size. The effect
            // image is rebuilt last.
            this.SetpercentXY();
            this.SetEffectImage();
        }

        protected override void Drag_DragReSizeChangedEvent(object sender, DragReSizeEventArgs e)
        {
            base.Drag_DragReSizeChangedEvent(sender, e);
            // Percentages are recomputed only when the change event is not a drag (IsDrag false).
            if (!e.IsDrag)
            {
                this.SetpercentXY();
            }
        }

        /// <summary>
        /// 按缩放绘制效果图片和选中边框
        /// </summary>
        public override void OnPaint(object sender, PaintEventArgs e, float zoomx = 1, float zoomy = 1)
        {
            try
            {
                if (this.Visible)
                {
                    // The zoom used for this paint is stored on the layer, so later hit tests and
                    // border drawing use the same factors. For example, Left 10 and Width 50 at
                    // zoom 2 are drawn from x 20 with width 100.
                    this.ZoomX = zoomx;
                    this.ZoomY = zoomy;
                    e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
                    if (this.EffectImage != null)
                    {
                        // The cached effect bitmap is stretched to the zoomed bounds. Any
                        // exception while drawing is caught, and the layer is simply skipped for
                        // this paint.
                        e.Graphics.DrawImage(this.EffectImage, this.Left * ZoomX, this.Top * ZoomY, this.Width * ZoomX, this.Height * ZoomY);
                    }
                    if (this.IsSelected)
                    {
                        this.DrawBorder(e.Graphics);
                    }
                }
            }
            catch { }
        }
        #region Parent事件重写

        protected override void Parent_MouseDown(object sender, MouseEventArgs e)
        {
            // Hidden layers, and layers whose parentVisible flag is false, ignore presses
            // entirely, including the focus change below.
            if (!this.Visible || !this.parentVisible)
            {
                return;
            }
            // The zoom is read from a PictureBoxEx parent before hit-testing, because the values
            // stored at the last paint may be stale.
            if (this.Parent is PictureBoxEx)
            {
                this.ZoomX = ((PictureBoxEx)this.Parent).ZoomX;
                this.ZoomY = ((PictureBoxEx)this.Parent).ZoomY;
            }
            // The parent takes focus for any button, but only a left press can select the layer.
            this.Parent.Focus();
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            if (this.MousePointIsZoomIn(e.Location))
            {
                // The event point is shifted by the zoomed origin, so it stays in zoomed pixels.
                // For example, a press at X 70 with Left 10 and ZoomX 2 becomes X 50, not layer
                // unit 25.
                MouseEventArgs _e = new MouseEventArgs(e.Button, e.Clicks, e.X - (int)(this.Left * this.ZoomX), e.Y - (int)(this.Top * this.ZoomY), e.Delta);
                this.OnMouseDown(this, _e);// 在图像中的Down事件
                // On a PictureBoxEx parent, the parent's SelectedItem is switched to this layer.
                if (this.Parent is PictureBoxEx)
                {
                    ((PictureBoxEx)this.Parent).SelectedItem = this;
                }
                this.isDown = true;
                this.IsSelected = true;
                // Setting IsDrag runs SetDragSize, which creates the drag component if this layer
                // has none yet.
                this.IsDrag = true;
            }
        }

        protected override void Parent_MouseMove(object sender, MouseEventArgs e)
        {
            // Only the selected layer reacts to moves, so hover tracking starts only after a press
            // has selected it.
            if (!this.IsSelected || !this.Visible||!parentVisible)
            {
                return;
            }
            if (this.Parent is PictureBoxEx)
            {
                this.ZoomX = ((PictureBoxEx)this.Parent).ZoomX;
                this.ZoomY = ((PictureBoxEx)this.Parent).ZoomY;
            }
            // While the button is held, moves are forwarded even outside the bounds, so a drag
            // that leaves the layer keeps reporting.
            if (this.MousePointIsZoomIn(e.Location) || this.isDown)
            {
                this.IsMouseOver = true;
                MouseEventArgs _e = new MouseEventArgs(e.Button, e.Clicks, e.X - (int)(this.Left * this.ZoomX), e.Y - (int)(this.Top * this.ZoomY), e.Delta);
                OnMouseMove(this, _e);
            }
            else
            {
                if (this.IsMouseOver && !this.isDown)
                {
                    // The parent's MouseEventArgs is passed straight through, unshifted, as the
                    // leave event's arguments.
                    OnMouseLeave(this, e);
                    this.IsMouseOver = false;
                }
            }
        }

        protected override void Parent_MouseUp(object sender, MouseEventArgs e)
        {
            // Every layer on the parent clears its pressed state on any release, wherever it
            // happens.
            this.isDown = false;
            if (this.Parent is PictureBoxEx)
            {
                this.ZoomX = ((PictureBoxEx)this.Parent).ZoomX;
                this.ZoomY = ((PictureBoxEx)this.Parent).ZoomY;
            }
            // MouseLeave fires on every release outside the bounds, including when the pointer was
            // never over the layer. It also fires when the layer is hidden or locked, because the
            // hit test then returns false.
            if (!this.MousePointIsZoomIn(e.Location))
            {
                OnMouseLeave(this, e);
            }
        }
        #endregion
        /// <summary>
        /// 等比例预览宽高
        /// </summary>
        /// <param name="sourceWidht"></param>
        /// <param name="sourceHeight"></param>
        /// <param name="maxWidth"></param>
        /// <param name="maxHeight"></param>
        /// <returns></returns>
        private System.Drawing.Size Preview(double sourceWidht, double sourceHeight, int maxWidth, int maxHeight)
        {
            // The smaller of the two scale factors wins, so the result fits inside the box and
            // keeps the source aspect ratio. For example, a 200x100 source into 100x100 gives p
            // 0.5 and p2 1, so the result is 100x50. The scaled side is truncated to an integer.
            double p = maxWidth / sourceWidht;
            double p2 = maxHeight / sourceHeight;

            if (p < p2)
            {
                return new Size(maxWidth, (int)(sourceHeight * p));
            }
            else if (p > p2)
            {
                return new Size((int)(sourceWidht * p2), maxHeight);
            }
            else
            {
                return new Size(maxWidth, maxHeight);
            }
        }
        /// <summary>
        /// 设置文本百分比
        /// </summary>
        private void SetpercentXY()
        {
            if (this.Image == null)
            {
                return;
            }
            // Both values are truncated whole percents. For example, a layer 50 wide on a 200-wide
            // image gives 25, and 199 on 200 gives 99.
            this.percentX = (int)((double)this.Width / (double)this.Image.Width * 100.0);
            this.percentY = (int)((double)this.Height / (double)this.Image.Height * 100.0);
        }
        /// <summary>
        /// 绘制边框
        /// </summary>
        /// <param name="g"></param>
        private void DrawBorder(System.Drawing.Graphics g)
        {
            if (this.IsSelected)
            {
                // With resize enabled, 4x4 black handles go at the zoomed corners. The right and
                // bottom handles start 5 pixels in from the edge, so they stay inside the frame.
                if (this.IsResize)
                {//重置大小
                    Rectangle jt_lt = new Rectangle((int)(this.Left * ZoomX), (int)(this.Top * ZoomY), 4, 4);
                    Rectangle jt_rt = new Rectangle((int)(this.Left * ZoomX + this.Width * ZoomX) - 4 - 1, (int)(this.Top * ZoomY), 4, 4);
                    Rectangle jt_rb = new Rectangle((int)(this.Left * ZoomX + this.Width * ZoomX) - 4 - 1, (int)(this.Height * ZoomY + this.Top * ZoomY) - 5, 4, 4);
                    Rectangle jt_lb = new Rectangle((int)(this.Left * ZoomX), (int)(this.Height * ZoomY + this.Top * ZoomY) - 5, 4, 4);
                    g.FillRectangles(new System.Drawing.SolidBrush(System.Drawing.Color.Black), new Rectangle[] { jt_lt, jt_rt, jt_rb, jt_lb });
                } 
                //重置时也绘框
                Pen p = new Pen(System.Drawing.Color.Black);
                p.DashStyle = DashStyle.Dot;
                Pen p1 = new Pen(System.Drawing.Color.White);
                p1.DashStyle = DashStyle.Solid;
                // The frame is one pixel larger than the zoomed size. White solid is drawn first
                // and black dots over it, so the outline shows on both light and dark backgrounds.
                Rectangle rr = new Rectangle((int)(this.Left * ZoomX), (int)(this.Top * this.ZoomY), (int)(this.Width * ZoomX) + 1, (int)(this.Height * ZoomY) + 1);
                g.DrawRectangle(p1, rr);
                g.DrawRectangle(p, rr);
            }
        }
        #region 判断鼠标位置在否Zoom放大后的位置
        protected virtual bool MousePointIsZoomIn(System.Drawing.Point locationPoint)
        {
            // Hidden layers, and layers with IsCanChange false, never count as hit, so they cannot
            // be pressed, hovered or selected.
            if (!this.Visible)
            {
                return false;
            }
            if (!this.IsCanChange)
            {
                return false;
            }
            // The test is inclusive on all edges. For example, Left 10 and Width 50 at ZoomX 2
            // accept X from 20 to 120.
            if (locationPoint.X >= this.Left * ZoomX && locationPoint.X <= this.Left * ZoomX + this.Width * ZoomX)
            {
                if (locationPoint.Y >= this.Top * ZoomY && locationPoint.Y <= this.Top * ZoomY + this.Height * ZoomY)
                {
                    return true;
                }
            }
            return false;
        }
        #endregion
        #region 设置透明
        public void SetEffectImage()
        {
            if (this.image == null)
            {
                return;
            }
            // Each branch passes the current opacity. An Effect value outside these cases leaves
            // EffectImage as it was.
            switch (this.Effect)
            {
                case ImageEffectEnum.None:
                    {
                        // With no effect, the only change is the alpha adjustment; its result is
                        // cast to Bitmap.
                        EffectImage = (Bitmap)ImageColorHandle.ChangeAlpha(this.Image, opacity);
                        break;
                    }
                case ImageEffectEnum.Cameo:
                    {
                        EffectImage = ImageColorHandle.SetCameo(this.Image, opacity);
                        break;
                    }
                case ImageEffectEnum.Negative:
                    {
                        EffectImage = ImageColorHandle.SetNegative(this.Image, opacity);
                        break;
                    }
                case ImageEffectEnum.Soften:
                    {
                        EffectImage = ImageColorHandle.SetSoften(this.Image, opacity);
                        break;
                    }
                case ImageEffectEnum.Sharpen:
                    {
                        EffectImage = ImageColorHandle.SetSharpen(this.Image, opacity);
                        break;
                    }
                case ImageEffectEnum.Atomize:
                    {
                        EffectImage = ImageColorHandle.SetAtomize(this.Image, opacity);
                        break;
                    }
                case ImageEffectEnum.Sun:
                    {
                        EffectImage = ImageColorHandle.SetSun(this.Image, opacity);
                        break;
                    }
                case ImageEffectEnum.DarkWhite:
                    {
                        EffectImage = ImageColorHandle.SetDarkWhite(this.Image, opacity);
                        break;
                    }
                case ImageEffectEnum.Flip:
                    {
                        EffectImage = ImageColorHandle.SetFlip(this.Image, opacity);
                        break;
                    }
            }
        }
        #endregion
        #endregion
        #region 释放
        public override void Dispose()
        {
            
            // Freeing the bitmap, unhooking the parent's mouse events and cancelling the drag all
            // happen only when an image is present. The unhooking reads Parent, so a parent must
            // be set.
            if (image != null)
            {
                image.Dispose();
                this.Parent.MouseDown -= Parent_MouseDown;
                this.Parent.MouseMove -= Parent_MouseMove;
                this.Parent.MouseUp -= Parent_MouseUp;
                // The drag component is cancelled only when dragging or resizing is enabled and a
                // component exists.
                if (this.IsResize || this.IsDrag)
                {
                    if (this.drag != null)
                    {
                        this.drag.CancelDragResize();
                    }
                }
            }
        }
        #endregion
    }
}
