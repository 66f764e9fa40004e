/*
 * Wraps a Bitmap as a layer on a PictureBox canvas. The layer keeps its position and displayed
 * size, draws itself with optional opacity, and shows a dotted selection frame with corner
 * markers. Mouse input goes through moveIn, which rebuilds eight handle rectangles with
 * getNWSERect and stores in isMove which handle (1 to 8) or the body (9) is under the cursor.
 * MouseClick records the press offsets and MouseMoveIng feeds each drag point through changeThis
 * or GeometricChangeThis into ChangeSizeOrPoint; MouseUp ends the drag. Hit testing scales x, y,
 * width and height by zoom and shifts them by d_x and d_y, while draw applies only the shift.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using Flash;
using System.Drawing.Drawing2D;
using System.Xml.Serialization;
using System.CodeDom.Compiler;
using System.Management;
using System.Web;
using System.Runtime.Serialization.Formatters.Binary;
using System.Net.Sockets;
using System.Security.Cryptography;
using Obvario;

using Newtonsoft.Json;
using System.Drawing.Text;


namespace MelvoBex.Root
{
    public class ViewportBitmap
    {
        /// <summary>
        /// Holds the opacity color matrix. The constructor and setBitmap each create a fresh
        /// instance, so a matrix set earlier does not carry over to a new bitmap.
        /// </summary>
        System.Drawing.Imaging.ImageAttributes imgAttributes;
        public Bitmap bitmap;
        public int x, y;
        public int width, height;
        /// <summary>
        /// WH is width over height and HW is height over width; a 200×100 layer gives WH = 2 and HW
        /// = 0.5. GeometricChangeThis uses them to keep proportions.
        /// </summary>
        public float WH;
        public float HW;

        int opacity;//不透明度

        /// <summary>
        /// Eight hit rectangles in screen coordinates, rebuilt by getNWSERect: four cont-sized
        /// squares centred on the corners and four edge strips lying between them.
        /// </summary>
        System.Drawing.Rectangle LTrect;
        System.Drawing.Rectangle LBrect;
        System.Drawing.Rectangle RTrect;
        System.Drawing.Rectangle RBrect;
        Rectangle Lrect;
        Rectangle Trect;
        Rectangle Rrect;
        Rectangle Brect;
        /// <summary>
        /// When false, draw ignores imgAttributes, so Opacity has no visible effect.
        /// </summary>
        public bool CanChangeColor = true;

        public object Tag = null;
        /// <summary>
        /// With a null bmp only x and y are set. bitmap and imgAttributes stay null, and the
        /// methods that check for a null bitmap do nothing.
        /// </summary>
        public ViewportBitmap(Bitmap bmp, int x=0, int y=0)
        {
            this.x = x;
            this.y = y;
            if (bmp == null)
                return;
            bitmap = bmp;
            width = bitmap.Width;
            height = bitmap.Height;
            WH = width * 1f / height;
            HW = height * 1f / width;
            imgAttributes = new System.Drawing.Imaging.ImageAttributes();

            // A bitmap tagged "mirror - 0" is already flipped, so both flags start true and a
            // later Mirror = true does not flip it again.
            if (bitmap.Tag != null && (string)bitmap.Tag == "mirror - 0")
            {
                tempMirror = true;
                mirror = tempMirror;
            }
        }

        public bool Mirror
        {
            get { return mirror; }
            // changeMirror flips the pixels of the Bitmap object itself with RotateFlip, so any
            // other reference to the same Bitmap sees the flip too.
            set { mirror = value; changeMirror(mirror); }
        }

        /// <summary>
        /// tempMirror is the last applied mirror state; changeMirror compares against it so that
        /// setting the same value twice does nothing.
        /// </summary>
        bool tempMirror = false;
        bool mirror = false;

        public int Opacity
        {
            get { return opacity; }
            set { opacity = value; changeOpacity(opacity); }
        }
        //改变是否为镜像
        private void changeMirror(bool m)
        {
            // Trace for an untagged bitmap: Mirror = true flips it and tags "mirror - 0"; Mirror =
            // false flips it back and tags "mirror - 1"; Mirror = true flips again and tags
            // "mirror - 0". So "0" marks flipped and "1" marks restored.
            if (bitmap == null)
                return;
            if (tempMirror == m)
                return;
            tempMirror = m;
            if (bitmap.Tag != null && (string)bitmap.Tag == "mirror - 0" && !m)
            {
                bitmap.RotateFlip(RotateFlipType.RotateNoneFlipX);
                bitmap.Tag = "mirror - 1";
            }
            else if (bitmap.Tag != null && (string)bitmap.Tag == "mirror - 1" && m)
            {
                bitmap.RotateFlip(RotateFlipType.RotateNoneFlipX);
                bitmap.Tag = "mirror - 0";
            }
            else
            {
                // Only an untagged bitmap reaches this flip. A tagged bitmap whose tag already
                // matches the requested state is left as it is.
                if (bitmap.Tag == null)
                {
                    bitmap.RotateFlip(RotateFlipType.RotateNoneFlipX);
                    bitmap.Tag = "mirror - 0";
                }
            }
        }

        /// <summary>
        /// Starts at 255, so a first Opacity = 255 returns early without setting a matrix. With no
        /// matrix set, draw renders at full alpha anyway.
        /// </summary>
        int tempOpacity = 255;
        //改变透明度
        private void changeOpacity(int o)
        {
            if (bitmap == null)
                return;
            if (tempOpacity == o)
                return;
            tempOpacity = o;
            // The factor scales only the alpha row of the matrix and leaves RGB as identity; for
            // example, o = 128 gives about 0.502, roughly half transparent.
            float transparent = o * 1.0f / 255;
            //矩阵
            float[][] matrics ={     
                  new float[]{1, 0, 0, 0, 0},
                  new float[]{0, 1, 0, 0, 0},     
                  new float[]{0, 0, 1, 0, 0},
                  new float[]{0, 0, 0, transparent, 0},      
                  new float[]{0, 0, 0, 0, 1}     
              };
            ColorMatrix matrix = new ColorMatrix(matrics);
            // ColorAdjustType.Bitmap makes the matrix apply to the DrawImage call that passes
            // imgAttributes, which is only the CanChangeColor branch of draw.
            imgAttributes.SetColorMatrix(matrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
        }
            
        /// <summary>
        /// Replaces the image without disposing the previous one. A null argument zeroes the size
        /// but leaves WH and HW at their old values. Mirror flags and tempOpacity are not reset.
        /// </summary>
        public void setBitmap(Bitmap bmp)
        {
            if (bmp == null)
            {
                bitmap = null;
                width = 0;
                height = 0;
            }
            else
            {
                bitmap = bmp;
                width = bmp.Width;
                height = bmp.Height;
                WH = width * 1f / height;
                HW =height * 1f / width;
                imgAttributes = new System.Drawing.Imaging.ImageAttributes();    
            }
        }
        public Bitmap getBitmap()
        {
            return bitmap;
        }
        /// <summary>
        /// Rebuilds the handle rectangles only when openMove is set, so hit testing follows the new
        /// position.
        /// </summary>
        public void setXY(int x, int y, float zoom = 1, int d_x = 0, int d_y = 0)
        {
            this.x = x;
            this.y = y;
            if (openMove)
            {
                getNWSERect(zoom, d_x, d_y);
            }
        }
        /// <summary>
        /// w and h are percentages of the bitmap's pixel size, truncated by integer division;
        /// 333×200 at 50/50 becomes 166×100. Both ratios are recomputed from the result.
        /// </summary>
        public void setWH(int w, int h)
        {
            if (bitmap == null)
                return;
            width = bitmap.Width * w / 100;
            height = bitmap.Height * h / 100;
            WH = width * 1f / height;
            HW = height * 1f / width;
        }

        /// <summary>
        /// 绘制，通过这个函数根据坐标确定位置
        /// </summary>
        /// <param name="g"></param>
        /// <param name="x_dev">x偏移量</param>
        /// <param name="y_dev">y偏移量</param>
        public void draw(Graphics g,int d_x=0,int d_y=0,int x_dev=0,int y_dev=0)
        {
            // No zoom is applied here: the destination uses x and y shifted by d_x and d_y, with
            // width and height as they are.
            if (bitmap == null)
                return;
            // Drawing errors are swallowed so the selection frame below is still painted.
            try
            {
                if (CanChangeColor)
                {
                    // The source is always the whole bitmap and the destination is width×height,
                    // so a size changed by setWH or a drag stretches the image.
                    g.DrawImage(bitmap, new Rectangle(x + d_x, y + d_y, width, height), 0, 0, bitmap.Width, bitmap.Height, GraphicsUnit.Pixel, imgAttributes);
                }
                else
                {
                    g.DrawImage(bitmap, x + d_x, y + d_y, width, height);
                }
            }catch{ }
            // The frame sits 2 px outside the bounds: solid white first, then black dots over it,
            // so it shows on both dark and light backgrounds. The 5×5 squares mark the four
            // corners.
            if (IsSelect || ShowSelect)
            {
                Pen p = new Pen(Color.Black);
                p.DashStyle = DashStyle.Dot;
                Pen p2 = new Pen(Color.White);
                p2.DashStyle = DashStyle.Solid;
                g.DrawRectangle(p2, x - 2 + d_x, y - 2 + d_y, width + 4, height + 4);
                g.DrawRectangle(p, x - 2 + d_x, y - 2 + d_y, width + 4, height + 4);
                SolidBrush brush = new SolidBrush(Color.Black);
                g.FillRectangle(brush, x - 3 + d_x, y - 3 + d_y, 5, 5);
                g.FillRectangle(brush, x + width - 1 + d_x, y - 3 + d_y, 5, 5);
                g.FillRectangle(brush, x - 3 + d_x, y + height - 1 + d_y, 5, 5);
                g.FillRectangle(brush, x + width - 1 + d_x, y + height - 1 + d_y, 5, 5);

                // The coordinate label is skipped when the user setting is off; the frame and
                // markers are already drawn.
                if (!TempVar.UserTR.ShowCoordinate)
                    return;
                //绘制位置坐标
                Color color = Color.FromArgb(122, 255, 255, 0);
                var old_font = ProjectClass.getCorrectFont(false);
                var size = TextRenderer.MeasureText(g, x.ToString() + "," + y.ToString()
                    , new Font(old_font.Name, old_font.Size / 2));
                // The label position is clamped to zero so it stays on screen when the layer
                // extends past the top or left.
                int px = x + d_x < 0 ? 0 : x + d_x;
                int py = y + d_y < 0 ? 0 : y + d_y;
                g.FillRectangle(new SolidBrush(color), px, py, size.Width, size.Height);
                // The shown numbers are the position minus x_dev and y_dev, which lets the caller
                // display coordinates relative to another origin.
                g.DrawString((x - x_dev).ToString() + "," + (y - y_dev).ToString(),
                    new Font(old_font.Name, old_font.Size / 2), Brushes.Black, px, py);
            }
        }

        /// <summary>
        /// With cont = 8, x = 10, y = 20, width = 100, height = 50, zoom = 2, d_x = 5 and d_y = 0:
        /// LTrect is (21, 36, 8, 8), and Lrect starts at (21, 44) with height 92. Each edge strip
        /// therefore begins where a corner square ends.
        /// </summary>
        public void getNWSERect(float zoom = 1, int d_x = 0, int d_y = 0)
        {
            LTrect = new System.Drawing.Rectangle((int)(x * zoom) + d_x - cont / 2, (int)(y * zoom) + d_y - cont / 2, cont, cont);
            LBrect = new System.Drawing.Rectangle((int)(x * zoom) + d_x - cont / 2, (int)((y + height) * zoom) + d_y - cont / 2, cont, cont);
            RTrect = new System.Drawing.Rectangle((int)((x + width) * zoom) + d_x - cont / 2, (int)(y * zoom) + d_y - cont / 2, cont, cont);
            RBrect = new System.Drawing.Rectangle((int)((x + width) * zoom) + d_x - cont / 2, (int)((y + height) * zoom) + d_y - cont / 2, cont, cont);
            Lrect = new Rectangle((int)(x * zoom) + d_x - cont / 2, (int)(y * zoom) + d_y + cont / 2, cont, (int)(height * zoom) - cont);
            Trect = new Rectangle((int)(x * zoom) + d_x + cont / 2, (int)(y * zoom) + d_y - cont / 2, (int)(width * zoom) - cont, cont);
            Rrect = new Rectangle((int)((x + width) * zoom) + d_x - cont / 2, (int)(y * zoom) + d_y + cont / 2, cont, (int)(height * zoom) - cont);
            Brect = new Rectangle((int)(x * zoom) + d_x + cont / 2, (int)((y + height) * zoom) + d_y - cont / 2, (int)(width * zoom) - cont, cont);
        }
        /// <summary>
        /// All four comparisons are inclusive, so points on the far edge also count. Where a corner
        /// square meets an edge strip, the order of checks in moveIn decides the hit.
        /// </summary>
        public static bool IsInThis(int x, int y, System.Drawing.Rectangle rect)
        {
            if (x >= rect.X && x <= rect.X + rect.Width && y >= rect.Y && y <= rect.Y + rect.Height)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// isMoveIn is true while the pointer is inside the bounds grown by cont/2. isMoveOut turns
        /// true once, on the first move after leaving, and moveIn clears it when it resets the
        /// cursor.
        /// </summary>
        public bool isMoveIn = false;
        public bool isMoveOut = false;
        private void isMouseIn(MouseEventArgs e, float zoom = 1, int d_x = 0, int d_y = 0)
        {
            // The test area is the zoomed bounds widened by 4 px on every side, so the outer
            // halves of the handles count as inside.
            if (e.X >= d_x + (x * zoom) - cont / 2 && e.X <= d_x + ((x + width) * zoom) + cont / 2 && e.Y >= d_y + (y * zoom) - cont / 2 && e.Y <= d_y + ((y + height) * zoom) + cont / 2)
            {
                isMoveIn = true;
                isMoveOut = false;

            }
            else
            {
                if (isMoveIn)
                {
                    isMoveOut = true;
                    isMoveIn = false;
                }
            }
        }
        private void isMouseIn(int x, int y, float zoom = 1, int d_x = 0, int d_y = 0)
        {
            if (x >= d_x + (x * zoom) - cont / 2 && x <= d_x + ((x + width) * zoom) + cont / 2 && y >= d_y + (y * zoom) - cont / 2 && y <= d_y + ((y + height) * zoom) + cont / 2)
            {
                isMoveIn = true;
                isMoveOut = false;

            }
            else
            {
                if (isMoveIn)
                {
                    isMoveOut = true;
                    isMoveIn = false;
                }
            }
        }
        /// <summary>
        /// isMove is -1 for none; 1, 2, 3 and 4 are the top-left, top-right, bottom-left and
        /// bottom-right corners; 5, 6, 7 and 8 are the left, top, right and bottom edges; 9 is the
        /// body.
        /// </summary>
        public int isMove = -1;
        public bool openMove = true; //允许移动
        public bool openSize = false; //允许缩放
        public bool magnet = false; //是否开启磁力吸附
        /// <param name="d_x">x偏移</param>
        /// <param name="d_y">y偏移</param>
        public bool moveIn(PictureBox pb, MouseEventArgs e, float zoom = 1, int d_x = 0, int d_y = 0)
        {
            // While a drag is active, this returns at once. isMove stays on the handle grabbed at
            // press, even if the pointer leaves it.
            if (CanMove)
                return true;
            getNWSERect(zoom, d_x, d_y);
            isMouseIn(e,zoom,d_x,d_y);
            // Corners are tested before edges, so a point where a corner and an edge touch selects
            // the corner.
            if (openSize)
            {
                if (IsInThis(e.X, e.Y, LTrect))
                {
                    pb.Cursor = Cursors.SizeNWSE;
                    isMove = 1;
                    return true;
                }
                if (IsInThis(e.X, e.Y, RTrect))
                {
                    pb.Cursor = Cursors.SizeNESW;
                    isMove = 2;
                    return true;
                }
                if (IsInThis(e.X, e.Y, LBrect))
                {
                    pb.Cursor = Cursors.SizeNESW;
                    isMove = 3;
                    return true;
                }
                if (IsInThis(e.X, e.Y, RBrect))
                {
                    pb.Cursor = Cursors.SizeNWSE;
                    isMove = 4;
                    return true;
                }
                if (IsInThis(e.X, e.Y, Lrect))
                {
                    pb.Cursor = Cursors.SizeWE;
                    isMove = 5;
                    return true;
                }
                if (IsInThis(e.X, e.Y, Trect))
                {
                    pb.Cursor = Cursors.SizeNS;
                    isMove = 6;
                    return true;
                }
                if (IsInThis(e.X, e.Y, Rrect))
                {
                    pb.Cursor = Cursors.SizeWE;
                    isMove = 7;
                    return true;
                }
                if (IsInThis(e.X, e.Y, Brect))
                {
                    pb.Cursor = Cursors.SizeNS;
                    isMove = 8;
                    return true;
                }
            }
            if (openMove)
            {
                // The body test uses strict comparisons against the zoomed bounds, so points
                // exactly on the border do not count as body hits.
                if (e.X > d_x + (x * zoom) && e.X < d_x + ((x + width) * zoom) && e.Y > d_y + (y * zoom) && e.Y < d_y + ((y + height) * zoom))
                {
                    pb.Cursor = Cursors.SizeAll;
                    isMove = 9;
                    return true;
                }      
                // Leaving the layer after having entered it resets the cursor and isMove once. Any
                // other miss leaves both unchanged and returns false.
                if (isMoveOut)
                {
                    pb.Cursor = Cursors.Default;
                    isMove = -1;
                    isMoveOut = false;
                    return false;
                }
            }
            return false;
        }

        public bool CanMove = false;
        public bool IsSelect = false;
        public bool ShowSelect = false;
        public bool IsGeometric = false;
        /// <summary>
        /// A hit selects the layer. A miss clears both the selection and any pending drag.
        /// </summary>
        public bool Click(PictureBox pb, MouseEventArgs e, float zoom = 1, int d_x = 0, int d_y = 0)
        {
            if (moveIn(pb, e, zoom, d_x, d_y))
            {
                IsSelect = true;
                return true;
            }
            CanMove = false;
            IsSelect = false;
            return false;
        }


        /// <summary>
        /// Returns the layer's bounds in screen coordinates, using the same zoom and shift as the
        /// hit tests.
        /// </summary>
        public System.Drawing.Rectangle getRect(float zoom = 1, int d_x = 0, int d_y = 0)
        {
            System.Drawing.Rectangle rect = new System.Drawing.Rectangle(
                d_x + (int)(x * zoom),
                d_y + (int)(y * zoom),
                (int)(width * zoom), (int)(height * zoom));
            return rect;
        }

        /// <summary>
        /// Overwritten from the screen width on every body drag step, so 40 applies only until the
        /// first body drag.
        /// </summary>
        public int magnet_scope = 40;//吸附距离
        /// <summary>
        /// When set, a body drag with magnet on snaps x to this layer's x instead of to the quarter
        /// and centre lines.
        /// </summary>
        public ViewportBitmap ThanVb = null;
        /// <summary>
        /// tempX1 and tempY1 hold the press point divided by zoom; tempX2 and tempY2 hold the layer
        /// origin at press, or tx and ty when f is set. A drag computes origin + (pointer/zoom −
        /// press). For example, x = 100, zoom = 2, a press at 260 and a move to 300 give 100 − 130
        /// + 150 = 120.
        /// </summary>
        public int tempX1, tempX2, tempY1, tempY2;
        public bool MouseClick(PictureBox pb, MouseEventArgs e, float zoom, bool f = false, int tx = 0, int ty = 0,bool isSelect=false, int d_x = 0, int d_y = 0)
        {
            if (moveIn(pb, e, zoom, d_x, d_y))
            {
                tempX1 = (int)(e.X / zoom);
                tempY1 = (int)(e.Y / zoom);
                if (!f)
                {
                    tempX2 = x;
                    tempY2 = y;
                }
                else
                {
                    tempX2 = tx;
                    tempY2 = ty;
                }
                // Click runs moveIn again and sets IsSelect. Without isSelect, a layer that is not
                // already selected will not move in MouseMoveIng.
                if (isSelect)//如果需要选择
                {
                    Click(pb, e, zoom, d_x, d_y);
                }
                // From here on moveIn returns early, keeping isMove fixed, until MouseUp clears
                // CanMove.
                CanMove = true;
                return true;
            }
            return false;
        }
        /// <summary>
        /// Reshapes the layer only during a drag on a selected layer; otherwise it just updates the
        /// cursor and hover state through moveIn.
        /// </summary>
        public bool MouseMoveIng(PictureBox pb, MouseEventArgs e, float zoom = 1, int d_x = 0, int d_y = 0)
        {
            if (moveIn(pb, e, zoom,d_x,d_y))
            {
                if (!CanMove)
                {
                    return false;
                }
                if (!IsSelect)
                    return false;
                if (IsGeometric)//几何图形
                {
                    GeometricChangeThis(e, zoom,d_x,d_y);
                }
                else
                {
                    changeThis(e,zoom,d_x,d_y);                
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Builds a left-button MouseEventArgs from the two coordinates and follows the same path
        /// as the event overload.
        /// </summary>
        public bool MouseMoveIng(PictureBox pb, int x,int y, float zoom = 1, int d_x = 0, int d_y = 0)
        {
            MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 0, x, y, 0);
            if (moveIn(pb, e, zoom, d_x, d_y))
            {
                if (!CanMove)
                    return false;
                if (!IsSelect)
                    return false;
                if (IsGeometric)//几何图形
                {
                    GeometricChangeThis(e, zoom, d_x, d_y);
                }
                else
                {
                    changeThis(e, zoom, d_x, d_y);
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// Ends the drag only; IsSelect and isMove keep their values.
        /// </summary>
        public void MouseUp(PictureBox pb)
        {
            CanMove = false;
            pb.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Side length of the handle squares in screen pixels. Half of it offsets each square so it
        /// is centred on its corner or edge.
        /// </summary>
        int cont = 8;
        //几何图形变换
        public void GeometricChangeThis(MouseEventArgs e, float zoom = 1, int d_x = 0, int d_y = 0)
        {
            if (!CanMove)
                return;
            int getX = tempX2 - tempX1 + (int)(e.X / zoom);
            int getY = tempY2 - tempY1 + (int)(e.Y / zoom);
            System.Drawing.Rectangle temp = new System.Drawing.Rectangle(x, y, width, height);
            ChangeSizeOrPoint(e, getX, getY, zoom,d_x,d_y);
            int dh = temp.Height - height;
            int dw = temp.Width - width;
            if (Math.Abs(dh) > Math.Abs(dw))
            { 
                width = (int)(height * WH);
            }
            else
            { 
                height = (int)(width * HW);
            }
            // Corner and edge drags move x and y in ChangeSizeOrPoint; after the ratio correction
            // the layer is re-anchored to the opposite corner or edge, or to the original top-left,
            // taken from the rectangle saved before the change.
            PointCheck(temp, zoom,d_x,d_y);
        }

        /// <summary>
        /// Raised after each non-geometric drag step, with the new x and y in the event's X and Y
        /// and MouseButtons.None. GeometricChangeThis does not raise it.
        /// </summary>
        public event MouseEventHandler OnMove;
        public void changeThis(MouseEventArgs e, float zoom = 1, int d_x = 0, int d_y = 0)
        {
            if (!CanMove)
                return;
            int getX = tempX2 - tempX1 + (int)(e.X / zoom);
            int getY = tempY2 - tempY1 + (int)(e.Y / zoom); 
            ChangeSizeOrPoint(e, getX, getY, zoom,d_x,d_y);
            if (OnMove != null)
                OnMove(this, new MouseEventArgs(MouseButtons.None,0,x,y,0));
        }

        /// <summary>
        /// Left and top handles move the origin to the drag position and change the size by the
        /// same amount, so the opposite edge stays fixed. Right and bottom handles set the size
        /// from the raw pointer: x = 100, zoom = 2, d_x = 10 and e.X = 410 give width = 205 − 100 −
        /// 5 = 100.
        /// </summary>
        public void ChangeSizeOrPoint(MouseEventArgs e, int getX, int getY,float zoom,int d_x,int d_y)
        {
            switch (isMove)
            {
                case 1:
                    // x = 100 and width = 200 dragged to getX = 80 give width 220, which keeps the
                    // right edge at 300.
                    width = width + x - getX;
                    height = height + y - getY;
                    x = getX;
                    y = getY;
                    break;
                case 2:
                    width = (int)(e.X / zoom) - x - (int)(d_x / zoom);
                    height = height + y - getY;
                    y = getY;
                    break;
                case 3:
                    width = width + x - getX;
                    height = (int)(e.Y / zoom) - y - (int)(d_y / zoom);
                    x = getX;
                    break;
                case 4:
                    width = (int)(e.X / zoom) - x - (int)(d_x / zoom);
                    height = (int)(e.Y / zoom) - y - (int)(d_y / zoom);
                    break;
                case 5:
                    width = width + x - getX;
                    x = getX;
                    break;
                case 6:
                    height = height + y - getY;
                    y = getY;
                    break;
                case 7:
                    width = (int)(e.X / zoom) - x - (int)(d_x / zoom);
                    break;
                case 8:
                    height = (int)(e.Y / zoom) - y - (int)(d_y / zoom);
                    break;
                case 9:
                    x = getX;
                    y = getY;
                    // Snap distance is 2% of Screen_hash width, using integer division: a width of
                    // 1920 gives 19 × 2 = 38.
                    magnet_scope = TempVar.Pdata.Screen_hash.Width / 100 * 2;

                    // Snaps run in order: bottom edge, left edge, right edge, then either ThanVb
                    // or the guide lines. A later x snap overrides an earlier one.
                    if (magnet)
                    {
                        //底部固定。
                        if (Math.Abs(TempVar.Pdata.Screen_hash.Height - (y + height)) <= magnet_scope)
                        {
                            y = TempVar.Pdata.Screen_hash.Height - height;
                        }
                        //左侧固定
                        if (Math.Abs(x) <= magnet_scope)
                        {
                            x = 0;
                        }
                        //右边缘固定
                        if (Math.Abs(TempVar.Pdata.Screen_hash.Width - (x + width)) <= magnet_scope)
                        {
                            x = TempVar.Pdata.Screen_hash.Width - width;
                        }
                        if (ThanVb != null)
                        {
                            if (Math.Abs(x - ThanVb.x) <= magnet_scope)
                            {
                                x = ThanVb.x;
                            }
                        }
                        else
                        {
                            //横向3分线
                            var scope_left = TempVar.Pdata.Screen_hash.Width / 4 - width / 2;
                            // Guides are the quarter, centre and three-quarter lines, each offset
                            // by half the layer width. A 1920-wide screen and a 400-wide layer
                            // give x = 280, 760 and 1240.
                            var scope_center = (TempVar.Pdata.Screen_hash.Width - width) / 2;
                            var scope_right = TempVar.Pdata.Screen_hash.Width / 4 * 3 - width / 2;
                            if (Math.Abs(x - scope_left) <= magnet_scope)
                            {
                                x = scope_left;
                            }
                            if (Math.Abs(x - scope_center) <= magnet_scope)
                            {
                                x = scope_center;
                            }
                            if (Math.Abs(x - scope_right) <= magnet_scope)
                            {
                                x = scope_right;
                            }
                        }
                    }
                    break;
            }
            // Clamping after every case keeps the size at least 1×1, for example when a right edge
            // is dragged past the left one.
            if (width <= 0)
                width = 1;
            if (height <= 0)
                height = 1;
            // Rebuilds the handles so the next hit test matches the changed bounds.
            getNWSERect(zoom, d_x, d_y);
        }
        /// <summary>
        /// rect is the bounds saved before the change. For each handle, the side opposite the
        /// grabbed one is restored from it; for example, a top-left drag sets x to rect.Right minus
        /// the corrected width. A body drag (9) has no case and keeps its new position.
        /// </summary>
        private void PointCheck(System.Drawing.Rectangle rect,float zoom,int d_x,int d_y)
        {
            switch (isMove)
            {
                case 1:
                    y = rect.Bottom - height;
                    x = rect.Right - width;
                    break;
                case 2:
                    x = rect.X;
                    y = rect.Bottom - height;
                    break;
                case 3:
                    y = rect.Y;
                    x = rect.Right - width;
                    break;
                case 4:
                    x = rect.X;
                    y = rect.Y;
                    break;
                case 5:
                    x = rect.Right - width;
                    y = rect.Y;
                    break;
                case 6:
                    x = rect.X;
                    y = rect.Bottom - height;
                    break;
                case 7:
                    x = rect.X;
                    y = rect.Y;
                    break;
                case 8:
                    x = rect.X;
                    y = rect.Y;
                    break;
            }
            getNWSERect(zoom, d_x, d_y);
        }


        /// <summary>
        /// Arrow keys move the layer by one canvas unit and return true, so the caller knows to
        /// repaint. The handle rectangles are not rebuilt here.
        /// </summary>
        public bool keyDown(PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
            {
                y--;
                return true;
            }
            else if (e.KeyCode == Keys.Down)
            {
                y++;
                return true;
            }
            else if (e.KeyCode == Keys.Left)
            {
                x--;
                return true;
            }
            else if (e.KeyCode == Keys.Right)
            {
                x++;
                return true;
            }
            return false;

        }

        /// <summary>
        /// Releases the bitmap's resources; the field still refers to the disposed object.
        /// </summary>
        public void dispose()
        {
            if (bitmap == null)
                return;
            bitmap.Dispose(); 
        }
    }
}
