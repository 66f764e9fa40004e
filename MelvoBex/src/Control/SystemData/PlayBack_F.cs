/*
 * Edits a playback screen layout stored in a DataStructure.BackPlay record: its background
 * picture, a rectangular text limit area, and a close button chosen from a shared button list with
 * its position. The constructor keeps the panel and the record. init copies the record into the
 * panel's controls and then builds the preview objects; drawAll renders a scaled preview into the
 * panel's picture box. The mouse handlers and the setters change the ViewportBitmap objects and
 * the record together, so both always hold the same coordinates. Most changes end by refreshing
 * the picture, calling Dialog._2.SystemWin.setApp and writing a log entry.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using MelvoBex.Root;

namespace MelvoBex.Control.SystemData
{
    /// <summary>
    /// All coordinates kept here are in full screen pixels (TempVar.Pdata.Screen_hash); only mouse
    /// input and the final draw use the scaled picture-box space, linked through zoom and d_x.
    /// </summary>
    public class PlayBack_F
    {
        //布局参数更改控制器
        PlayBack main;
        //回放数据
        DataStructure.BackPlay data;
        //原始图片
        Bitmap bitmap;
        //背景图片
        Image backImage;
        //限制区域
        ViewportBitmap viewport;
        //关闭按钮
        ViewportBitmap button;
        //缩放比率
        float zoom = 1f;
        //坐标偏移
        int d_x;
        //日志格式
        public string logName = "数据库设置-剧情回放-";
        //初始化标识
        public bool isInit = false;
        //允许移动标识
        public bool moveIng = false;
        //鼠标目的状态
        int mouseWhat = -1;
        //拽虚线暂存值
        int tempX1, tempX2, tempY1, tempY2;
        /// <summary>
        /// 回放界面背部数据参数
        /// </summary>
        public PlayBack_F(PlayBack play, DataStructure.BackPlay data)
        {
            //初始化对象
            main = play;
            // The record is held by reference, so every setter below writes straight into it.
            this.data = data;
        }
        /// <summary>
        /// 点击返回后——面板界面数据重置，清除相关参数[PB]
        /// </summary>
        public void init()
        {
            // isInit stays true while the panel's values are loaded, so the setters that check it
            // return early instead of writing back, refreshing or logging.
            isInit = true;
            //里程标参数
            conInit();
            //元素图形参数
            imageInit();
            // Cleared only after both steps; if either throws, the flag stays raised and later
            // setter calls are ignored.
            isInit = false;
        }
        /// <summary>
        /// 加载控件参数
        /// </summary>
        public void conInit()
        {
            //里程标参数
            //背景图片
            main.backPic.setText("UI\\" + data.BackPic.name, true);
            //限制区域
            main.t_ox.Value = data.Viewport.X;
            // The limit area's position and size are copied into the numeric controls as they are,
            // with no range check.
            main.t_oy.Value = data.Viewport.Y;
            main.t_width.Value = data.Viewport.Width;
            main.t_height.Value = data.Viewport.Height;
            //关闭按钮
            int b = data.CloseEx.Index >= Dialog._2.SystemWin.systemData.Buttons.Count ? Dialog._2.SystemWin.systemData.Buttons.Count - 1 : data.CloseEx.Index;
            // The index is clamped to the last existing button, e.g. index 5 with 3 buttons shows
            // button 2; with no buttons b is -1 and the name is left unchanged.
            if (b >= 0) main.buttonIndex.setText(Dialog._2.SystemWin.systemData.Buttons[b].Name, false);
            // The close button's coordinates are copied whether or not a button name was found.
            main.b_x.Value = data.CloseEx.X;
            main.b_y.Value = data.CloseEx.Y;
        }
        /// <summary>
        /// 使用参数展示图像信息
        /// </summary>
        public void imageInit()
        {
            //背景图片
            backImage = ImageClass.SpeedLoadImage("UI", data.BackPic.name);
            //关闭按钮
            Bitmap b = data.CloseEx.Index >= Dialog._2.SystemWin.systemData.Buttons.Count ? null : (Bitmap)ImageClass.SpeedLoadImage("Button", Dialog._2.SystemWin.systemData.Buttons[data.CloseEx.Index].NoneImage.name);
            // When the stored index is past the end of the button list, no button image is loaded
            // and no new button object is made.
            if (b != null) button = new ViewportBitmap(b, data.CloseEx.X, data.CloseEx.Y);
            //基本参数
            makeViewportText();
            // The limit area can always be moved and resized, while the button can only be moved.
            viewport.openMove = true; viewport.openSize = true;
            // Tested on b rather than button, so an older button object is not made movable again
            // when no image was loaded.
            if(b != null) button.openMove = true;
            // Scale from screen pixels to picture-box pixels, set by height only, e.g. a 360 px
            // tall box and a 720 px screen give 0.5.
            zoom = (float)main.mainPic.Height / TempVar.Pdata.Screen_hash.Height;
            //输出位图
            this.bitmap = new Bitmap(TempVar.Pdata.Screen_hash.Width, TempVar.Pdata.Screen_hash.Height);
            getBitmap();
            // Refresh makes the picture box repaint, which in turn uses drawAll.
            main.mainPic.Refresh();
        }
        /// <summary>
        /// 创建文字信息
        /// </summary>
        public void makeViewportText()
        {
            // The overlay bitmap is sized from the record, not from the current viewport object.
            Bitmap b = new Bitmap(data.Viewport.Width, data.Viewport.Height);
            Graphics g = Graphics.FromImage(b);
            // A fill with alpha 150 so the background stays visible under the area.
            g.FillRectangle(new SolidBrush(Color.FromArgb(150, 255, 250, 160)),
                new Rectangle(0, 0, b.Width, b.Height));
            g.Dispose();
            // A new ViewportBitmap replaces the old one, so any earlier selection or drag state on
            // it is lost.
            this.viewport = new ViewportBitmap(b, data.Viewport.X, data.Viewport.Y);
        }

        /// <summary>
        /// 获取当前图像
        /// </summary>
        public void getBitmap()
        {
            // Redraws the whole full-size bitmap on each call; the background is drawn at its own
            // size from the top-left corner, not stretched to the screen.
            Graphics g = Graphics.FromImage(this.bitmap);
            g.Clear(Color.Transparent);
            //背景图片-存在
            if (backImage != null)
                g.DrawImage(backImage, 0, 0, backImage.Width, backImage.Height);
            //关闭按钮-存在
            if (button != null)
            {
                // Drawn before the limit area, so the area's overlay covers the button where they
                // overlap.
                button.draw(g, 0, 0, 0, 0);
            }
            //限制区域
            viewport.draw(g, 0, 0, 0, 0);
            // A label is centered inside the area: x + (width − text width) / 2, e.g. x 100, width
            // 400 and text 240 wide gives 180.
            Font f = new Font("黑体", 20);
            string s = "文字限制区域";
            Size size=ImageClass.getTextSize(g, s, f);
            // The label is drawn in full screen pixels and is scaled along with the rest in
            // drawAll.
            g.DrawString(s, f, new SolidBrush(Color.Gray), new PointF(viewport.x + (viewport.width - size.Width) / 2, viewport.y + (viewport.height - size.Height) / 2));
            g.Dispose();
        }

        /// <summary>
        /// 绘制方法
        /// </summary>
        /// <param name="g"></param>
        public void drawAll(Graphics g)
        {
            // Rebuilds the full-size image on every paint, then draws it scaled by zoom.
            getBitmap();
            // Horizontal offset that centers the scaled image, e.g. box width 700 and 1280 × 0.5 =
            // 640 gives d_x 30; it is stored for the mouse hit tests.
            d_x = (main.mainPic.Width - (int)(bitmap.Width * zoom)) / 2;
            g.DrawImage(bitmap, d_x, 0, bitmap.Width * zoom, bitmap.Height * zoom);
            // Tints the empty band left of the image.
            g.FillRectangle(new SolidBrush(Color.FromArgb(150, 255, 150, 60)),
            new Rectangle(0, 0, d_x, main.mainPic.Height));
            // The right band starts where the scaled image ends (30 + 640 = 670 in the example)
            // and is given the same width as the left band.
            g.FillRectangle(new SolidBrush(Color.FromArgb(150, 255, 150, 60)),
            new Rectangle(d_x + (int)(bitmap.Width * zoom), 0, d_x, main.mainPic.Height));

            //安全框
            if (Dialog._5.ToolSet.SafeLineRatio == "16:9")
            {
                // Each ratio setting draws one fixed white rectangle in picture-box pixels, not
                // scaled by zoom or shifted by d_x; any other setting draws none.
                g.DrawRectangle(new Pen(Color.White, 1),
                    new Rectangle(0, 0, 541, 303));
            }
            else if (Dialog._5.ToolSet.SafeLineRatio == "4:3")
            {
                g.DrawRectangle(new Pen(Color.White, 1),
                                    new Rectangle(67, 0, 408, 303));
            }
            else if (Dialog._5.ToolSet.SafeLineRatio == "9:16")
            {
                g.DrawRectangle(new Pen(Color.White, 1),
                                    new Rectangle(186, 0, 172, 303));
            }
        }
        /// <summary>
        /// 按钮-背景图片
        /// </summary>
        /// <param name="path"></param>
        public void setBackPic(string path)
        {
            // The stored name is split into a folder part and a file part taken from the chosen
            // path.
            data.BackPic = new DataStructure.FileName(EventClass.getUIFrom(path), FileClass.getSubFileName(path));
            // The image is always reloaded from the UI folder, using only the stored file name.
            backImage = ImageClass.SpeedLoadImage("UI", data.BackPic.name);
            main.mainPic.Refresh();
            Dialog._2.SystemWin.setApp();
            // The log text uses data.BackPic's string form.
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "设置剧情回放背景图", logName + "背景图：" + data.BackPic);
        }
        /// <summary>
        ///限制区域X坐标
        /// </summary>
        /// <param name="ox"></param>
        public void setOX(int ox)
        {
            // Ignored while init or a drag is writing to the numeric controls.
            if (isInit) return;
            // The viewport object and the record are set in one chained assignment so they cannot
            // differ.
            viewport.x = data.Viewport.X = ox;
            main.mainPic.Refresh();
            Dialog._2.SystemWin.setApp();
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "限制区域X坐标", logName + "限制区域X坐标改变");
        }
        /// <summary>
        /// 限制区域Y坐标
        /// </summary>
        /// <param name="oy"></param>
        public void setOY(int oy)
        {
            if (isInit) return;
            // Same pattern as setOX, written in two statements.
            data.Viewport.Y = oy;
            viewport.y = data.Viewport.Y;
            main.mainPic.Refresh();
            Dialog._2.SystemWin.setApp();
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "限制区域Y坐标", logName + "限制区域Y坐标改变");
        }
        /// <summary>
        /// 限制区域宽度
        /// </summary>
        /// <param name="width"></param>
        public void setWidth(int width)
        {
            // No lower bound here, unlike the drag handlers, which keep width at least 1.
            if (isInit) return;
            viewport.width = data.Viewport.Width = width;
            main.mainPic.Refresh();
            Dialog._2.SystemWin.setApp();
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "限制区域宽度", logName + "限制区域宽度改变");
        }
        /// <summary>
        /// 限制区域高度
        /// </summary>
        /// <param name="height"></param>
        public void setHeight(int height)
        {
            if (isInit) return;
            // No lower bound here either.
            viewport.height = data.Viewport.Height = height;
            main.mainPic.Refresh();
            Dialog._2.SystemWin.setApp();
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "限制区域高度", logName + "限制区域高度改变");
        }
        /// <summary>
        /// 关闭按钮设置
        /// </summary>
        /// <param name="index"></param>
        public void setButton(int index)
        {
            // An out-of-range index falls back to button 0; this method does not check isInit.
            if (index < 0 || index >= Dialog._2.SystemWin.systemData.Buttons.Count) index = 0;
            data.CloseEx.Index = index;
            // Only swaps the image of an existing button object; if none exists, only the stored
            // index changes and nothing new is drawn.
            if (button != null)
                button.setBitmap((Bitmap)ImageClass.SpeedLoadImage("Button",
                        Dialog._2.SystemWin.systemData.Buttons[data.CloseEx.Index].NoneImage.name));
            main.mainPic.Refresh();
            Dialog._2.SystemWin.setApp();
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "关闭按钮设置", logName + "关闭按钮索引：" + data.CloseEx.Index);
        }

        /// <summary>
        /// 关闭按钮设置X坐标
        /// </summary>
        /// <param name="x"></param>
        public void setButtonX(int x)
        {
            // The record is updated even when no button object exists.
            if (isInit) return;
            if (button != null)
                button.x = x;
            data.CloseEx.X = x;
            main.mainPic.Refresh();
            Dialog._2.SystemWin.setApp();
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "关闭按钮X坐标", logName + "关闭按钮X坐标改变");
        }

        /// <summary>
        ///关闭按钮设置Y坐标
        /// </summary>
        /// <param name="y"></param>
        public void setButtonY(int y)
        {
            // Same as setButtonX for the vertical coordinate.
            if (isInit) return;
            if (button != null)
                button.y = y;
            data.CloseEx.Y = y;
            main.mainPic.Refresh();
            Dialog._2.SystemWin.setApp();
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "关闭按钮Y坐标", logName + "关闭按钮Y坐标改变");
        }

        /// <summary>
        /// 选择存储坐标
        /// </summary>
        /// <param name="index"></param>
        public void setSelect(int index)
        {
            // Selection is exclusive: clear both first, then mark at most one.
            clearSelect();
            // 0 selects the limit area, 1 the button; any other value, such as -1 from mouseDown,
            // leaves nothing selected.
            if (index == 0 && viewport != null)
            {
                viewport.IsSelect = true;
            }
            else if (index == 1)
            {
                if (button != null) button.IsSelect = true;

            }
            main.mainPic.Refresh();
        }
        /// <summary>
        /// 清除选择坐标
        /// </summary>
        public void clearSelect()
        {
            // Both are null-checked because init may not have created them yet.
            if (viewport != null) viewport.IsSelect = false;
            if (button != null) button.IsSelect = false;
        }
        /// <summary>
        /// 鼠标按下
        /// </summary>
        public void mouseDown(PictureBox pb, MouseEventArgs e)
        {
            // Takes focus so the picture box receives the following input.
            main.mainPic.Focus();
            //鼠标进入限制区域
            if (viewport != null && viewport.moveIn(pb, e, zoom, d_x))
            {
                // The hit test on the limit area is tried first, so it wins where it overlaps the
                // button; its isMove value picks the drag mode used by mouseMouse.
                mouseWhat = viewport.isMove;
                setSelect(0);
                // Stores the press point and the area's current origin as the base for every later
                // move step.
                setMousePostInit(e, data.Viewport.X, data.Viewport.Y);
                moveIng = true;
                LogClass.AddLog(LogClass.操作类型.鼠标按下, "回放限制区域拖拽", "拖拽-开始");
            }
            //鼠标进入关闭按钮
            else if (button != null && button.moveIn(pb, e, zoom, d_x))
            {
                // 10 is the drag mode for the button, past the area's modes 1 to 9.
                mouseWhat = 10;
                setMousePostInit(e, data.CloseEx.X, data.CloseEx.Y);
                setSelect(1);
                moveIng = true;
                // moveIng stays true until mouseUp.
                LogClass.AddLog(LogClass.操作类型.鼠标按下, "关闭按钮拖拽", "拖拽-开始");
            }
            //鼠标不在图片上
            else setSelect(-1);
        }
        /// <summary>
        /// 鼠标移动
        /// </summary>
        public void mouseMouse(PictureBox pb, MouseEventArgs e)
        {
            //检索鼠标当前位置是否是坐标上需要修改位置
            if (!moveIng)
            {
                // Without a drag, moveIn is called only for whatever state it updates; its result
                // is ignored here.
                if (viewport != null)
                    viewport.moveIn(pb, e, zoom, d_x);
                if (button != null)
                    button.moveIn(pb, e, zoom, d_x);
            }
            else
            {
                //按住鼠标左键不放，需要移动修改坐标
                if (mouseWhat == 1) setLTvp(e);
                // Mode dispatch: 1 to 4 move a corner, 5 to 8 one edge, 9 moves the whole area and
                // 10 the button; any other value changes nothing.
                if (mouseWhat == 2) setRTvp(e);
                if (mouseWhat == 3) setLBvp(e);
                if (mouseWhat == 4) setRBvp(e);
                if (mouseWhat == 5) setLvp(e);
                if (mouseWhat == 6) setTvp(e);
                if (mouseWhat == 7) setRvp(e);
                if (mouseWhat == 8) setBvp(e);
                if (mouseWhat == 9) MoveViewport(e);
                if (mouseWhat == 10) MoveButton(e);
                // Refreshed on every move step while dragging, whether or not the mode matched.
                main.mainPic.Refresh();
                Dialog._2.SystemWin.setApp();
            }
        }
        /// <summary>
        /// 鼠标抬起：停止拖拽
        /// </summary>
        public void mouseUp()
        {
            // Resets the drag state; the selection stays as it is.
            mouseWhat = -1;
            moveIng = false;
            LogClass.AddLog(LogClass.操作类型.鼠标抬起, "拖拽停止", "");
        }

        /// <summary>
        /// 鼠标按下暂存值
        /// </summary>
        /// <param name="e"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        public void setMousePostInit(MouseEventArgs e, int x, int y)
        {
            // The press point is divided by zoom but d_x is not subtracted; the drag handlers only
            // use differences between two mouse points, where d_x cancels.
            tempX1 = (int)(e.X / zoom);
            tempY1 = (int)(e.Y / zoom);
            // The element's origin at press time, in screen pixels.
            tempX2 = x;
            tempY2 = y;
        }
        /// <summary>
        /// 设置坐标改变有点奇怪
        /// </summary>
        /// <param name="e"></param>
        public void setLTvp(MouseEventArgs e)
        {
            // New origin = origin at press + mouse travel, e.g. origin 100, press at 400 and mouse
            // now at 520 (both already divided by zoom) gives 220.
            int ox = tempX2 - tempX1 + (int)(e.X / zoom);
            int oy = tempY2 - tempY1 + (int)(e.Y / zoom);
            // Old x and y are kept so the right and bottom edges stay put while the top-left
            // corner moves.
            int owidth = viewport.x;
            int oheight = viewport.y;
            // Raised so the setters called by writing to the controls return at once.
            isInit = true;
            main.t_ox.Value = viewport.x = data.Viewport.X = ox;
            main.t_oy.Value = viewport.y = data.Viewport.Y = oy;
            // Width grows by what x lost, e.g. x 100 → 120 with width 300 gives 280; values at or
            // below 0 become 1.
            int width = viewport.width + owidth - ox;
            int height = viewport.height + oheight - oy;
            main.t_width.Value = viewport.width = data.Viewport.Width = width <= 0 ? 1 : width;
            main.t_height.Value = viewport.height = data.Viewport.Height = height <= 0 ? 1 : height;
            isInit = false;
        }
        /// <summary>
        /// 设置坐标改变有点奇怪
        /// </summary>
        /// <param name="e"></param>
        public void setRTvp(MouseEventArgs e)
        {
            // Only oy is used here; the right edge follows the mouse directly.
            int ox = tempX2 - tempX1 + (int)(e.X / zoom);
            int oy = tempY2 - tempY1 + (int)(e.Y / zoom);
            int oheight = viewport.y;
            isInit = true;
            main.t_oy.Value = viewport.y = data.Viewport.Y = oy;
            // Mouse x in screen pixels minus the area's left edge, e.g. e.X 400, zoom 0.5, d_x 30,
            // x 500: 800 − 500 − 60 = 240.
            int width = (int)(e.X / zoom) - viewport.x - (int)(d_x / zoom);
            // Height keeps the bottom edge fixed, as in setLTvp.
            int height = viewport.height + oheight - oy;
            main.t_width.Value = viewport.width = data.Viewport.Width = width <= 0 ? 1 : width;
            main.t_height.Value = viewport.height = data.Viewport.Height = height <= 0 ? 1 : height;
            isInit = false;
        }
        /// <summary>
        /// 设置坐标改变有点奇怪
        /// </summary>
        /// <param name="e"></param>
        public void setLBvp(MouseEventArgs e)
        {
            int ox = tempX2 - tempX1 + (int)(e.X / zoom);
            int oy = tempY2 - tempY1 + (int)(e.Y / zoom);
            // Keeps the right edge fixed while x moves.
            int owidth = viewport.x;
            int oheight = viewport.y;
            isInit = true;
            main.t_ox.Value = viewport.x = data.Viewport.X = ox;
            int width = viewport.width + owidth - ox;
            // The image is drawn at top 0 in drawAll, so no vertical offset is removed here.
            int height = (int)(e.Y / zoom) - viewport.y;
            main.t_width.Value = viewport.width = data.Viewport.Width = width <= 0 ? 1 : width;
            main.t_height.Value = viewport.height = data.Viewport.Height = height <= 0 ? 1 : height;
            isInit = false;

        }
        /// <summary>
        /// 设置坐标改变有点奇怪
        /// </summary>
        /// <param name="e"></param>
        public void setRBvp(MouseEventArgs e)
        {
            // Neither ox nor oy is used below; both edges come straight from the mouse.
            int ox = tempX2 - tempX1 + (int)(e.X / zoom);
            int oy = tempY2 - tempY1 + (int)(e.Y / zoom);
            isInit = true;
            // Width and height follow the mouse and are clamped to at least 1.
            int width = (int)(e.X / zoom) - viewport.x - (int)(d_x / zoom);
            int height = (int)(e.Y / zoom) - viewport.y;
            main.t_width.Value = viewport.width = data.Viewport.Width = width <= 0 ? 1 : width;
            main.t_height.Value = viewport.height = data.Viewport.Height = height <= 0 ? 1 : height;
            isInit = false;
        }
        /// <summary>
        /// 设置坐标改变有点奇怪(シ。・ω・)シ
        /// </summary>
        /// <param name="e"></param>
        public void setLvp(MouseEventArgs e)
        {
            // Left edge only: x moves and width makes up the difference, so the right edge stays
            // put.
            int ox = tempX2 - tempX1 + (int)(e.X / zoom);
            int oy = tempY2 - tempY1 + (int)(e.Y / zoom);
            int owidth = viewport.x;
            isInit = true;
            main.t_ox.Value = viewport.x = data.Viewport.X = ox;
            int width = viewport.width + owidth - ox;
            main.t_width.Value = viewport.width = data.Viewport.Width = width <= 0 ? 1 : width;
            isInit = false;
        }
        /// <summary>
        /// 设置坐标改变有点奇怪
        /// </summary>
        /// <param name="e"></param>
        public void setTvp(MouseEventArgs e)
        {
            // Top edge only: y moves and height makes up the difference.
            int ox = tempX2 - tempX1 + (int)(e.X / zoom);
            int oy = tempY2 - tempY1 + (int)(e.Y / zoom);
            int oheight = viewport.y;
            isInit = true;
            main.t_oy.Value = viewport.y = data.Viewport.Y = oy;
            int height = viewport.height + oheight - oy;
            main.t_height.Value = viewport.height = data.Viewport.Height = height <= 0 ? 1 : height;
            isInit = false;
        }
        /// <summary>
        /// 设置坐标改变有点奇怪
        /// </summary>
        /// <param name="e"></param>
        public void setRvp(MouseEventArgs e)
        {
            // Right edge only; width comes from the mouse x less the left offset d_x.
            int ox = tempX2 - tempX1 + (int)(e.X / zoom);
            int oy = tempY2 - tempY1 + (int)(e.Y / zoom);
            isInit = true;
            int width = (int)(e.X / zoom) - viewport.x - (int)(d_x / zoom);
            main.t_width.Value = viewport.width = data.Viewport.Width = width <= 0 ? 1 : width;
            isInit = false;
        }
        /// <summary>
        /// 设置坐标改变有点奇怪
        /// </summary>
        /// <param name="e"></param>
        public void setBvp(MouseEventArgs e)
        {
            // Bottom edge only; height is the mouse y less the area's top.
            int ox = tempX2 - tempX1 + (int)(e.X / zoom);
            int oy = tempY2 - tempY1 + (int)(e.Y / zoom);
            isInit = true;
            int height = (int)(e.Y / zoom) - viewport.y;
            main.t_height.Value = viewport.height = data.Viewport.Height = height <= 0 ? 1 : height;
            isInit = false;
        }
        /// <summary>
        /// 拖拽移动限制区域
        /// </summary>
        /// <param name="e"></param>
        public void MoveViewport(MouseEventArgs e)
        {
            // Moves the area without changing its size.
            int ox = tempX2 - tempX1 + (int)(e.X / zoom);
            int oy = tempY2 - tempY1 + (int)(e.Y / zoom);
            isInit = true;
            main.t_ox.Value = viewport.x = data.Viewport.X = ox;
            main.t_oy.Value = viewport.y = data.Viewport.Y = oy;
            isInit = false;
        }
        /// <summary>
        /// 拖拽移动控件图片
        /// </summary>
        /// <param name="e"></param>
        public void MoveButton(MouseEventArgs e)
        {
            // Moves the button; button must exist, which mouseDown ensures before choosing mode
            // 10.
            int ox = tempX2 - tempX1 + (int)(e.X / zoom);
            int oy = tempY2 - tempY1 + (int)(e.Y / zoom);
            isInit = true;
            // Control, button object and record are set together, with isInit stopping setButtonX
            // and setButtonY from running again.
            main.b_x.Value = button.x = data.CloseEx.X = ox;
            main.b_y.Value = button.y = data.CloseEx.Y = oy;
            isInit = false;

        }
        /// <summary>
        /// 浏览回放界面
        /// </summary>
        public void browserPic()
        {
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "回放界面预览", "");
            // Opens a separate preview window with a freshly composed image.
            WindowClass.OpenBrowsWin(makerBrowserPic(), "回放界面浏览");
        }

        /// <summary>
        /// Composes a full-screen preview: random background, a random "Half" image, the edited
        /// layout, then sample text clipped to the limit area.
        /// </summary>
        private Bitmap makerBrowserPic()
        {
            Bitmap b = new Bitmap(TempVar.Pdata.Screen_hash.Width, TempVar.Pdata.Screen_hash.Height);
            Graphics g = Graphics.FromImage(b);
            Bitmap background = ImageClass.FromRandPic("Background");
            if (background != null) g.DrawImage(background, 0, 0, background.Width, background.Height);
            Bitmap half = ImageClass.FromRandPic("Half");
            // The "Half" image is centered on the first quarter of the width and sits on the
            // bottom edge, e.g. width 1280 and image 400 wide gives x 120.
            if (half != null) g.DrawImage(half, b.Width / 4 - half.Width / 2, b.Height - half.Height, half.Width, half.Height);
            //背景图片-存在
            if (backImage != null)
                g.DrawImage(backImage, 0, 0, backImage.Width, backImage.Height);
            //关闭按钮-存在
            if (button != null)
                button.draw(g, 0, 0, 0, 0);
            //限制区域
            //原始图限制截图
            Bitmap bitmap2 = new Bitmap(data.Viewport.Width, data.Viewport.Height);
            // The text is drawn into a bitmap the size of the limit area, so anything past its
            // width or height is cut off.
            Graphics g2 = Graphics.FromImage(bitmap2);
            g2.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
            g2.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            // ProjectClass.getCorrectFont supplies the font, so the preview uses the same font
            // that call returns elsewhere in the project.
            Font defaut_m = ProjectClass.getCorrectFont(true);
            ImageClass.DrawTextN(g2, "姓名A：\\n星河文字游戏制作工具星河文字游戏制作工具星河文字游戏制作工具星河文字游戏制作工具星河文字游戏制作工具星河文字游戏制作工具\\n星河文字游戏制作工具星河文字游戏制作工具星河文字游戏制作工具星河文字游戏制作工具星河文字游戏制作工具星河文字游戏制作工具\\n\\n姓名B：\n星河文字游戏制作工具星河文字游戏制作工具星河文字游戏制作工具星河文字游戏制作工具星河文字游戏制作工具星河文字游戏制作工具\n星河文字游戏制作工具星河文字游戏制作工具星河文字游戏制作工具星河文字游戏制作工具星河文字游戏制作工具星河文字游戏制作工具\n\n姓名C：\n星河文字游戏制作工具星河文字游戏制作工具星河文字游戏制作工具星河文字游戏制作工具星河文字游戏制作工具星河文字游戏制作工具\n星河文字游戏制作工具星河文字游戏制作工具星河文字游戏制作工具星河文字游戏制作工具星河文字游戏制作工具星河文字游戏制作工具\n\n姓名D：\n星河文字游戏制作工具星河文字游戏制作工具星河文字游戏制作工具星河文字游戏制作工具星河文字游戏制作工具星河文字游戏制作工具\n星河文字游戏制作工具星河文字游戏制作工具星河文字游戏制作工具星河文字游戏制作工具星河文字游戏制作工具星河文字游戏制作工具\n\n姓名F：\n星河文字游戏制作工具星河文字游戏制作工具星河文字游戏制作工具星河文字游戏制作工具星河文字游戏制作工具星河文字游戏制作工具\n星河文字游戏制作工具星河文字游戏制作工具星河文字游戏制作工具星河文字游戏制作工具星河文字游戏制作工具星河文字游戏制作工具\n\n姓名E：\n星河文字游戏制作工具星河文字游戏制作工具星河文字游戏制作工具星河文字游戏制作工具星河文字游戏制作工具星河文字游戏制作工具\n星河文字游戏制作工具星河文字游戏制作工具星河文字游戏制作工具星河文字游戏制作工具星河文字游戏制作工具星河文字游戏制作工具\n\n姓名F：\n星河文字游戏制作工具星河文字游戏制作工具星河文字游戏制作工具星河文字游戏制作工具星河文字游戏制作工具星河文字游戏制作工具\n星河文字游戏制作工具星河文字游戏制作工具星河文字游戏制作工具星河文字游戏制作工具星河文字游戏制作工具星河文字游戏制作工具\n\n",
                Color.Black, defaut_m, 0, 0);
            g2.Dispose();
            // The clipped text is pasted at the area's position in full screen pixels.
            g.DrawImage(bitmap2, data.Viewport.X, data.Viewport.Y, bitmap2.Width, bitmap2.Height);
            g.Dispose();
            // The caller, browserPic, passes the finished bitmap on to the preview window.
            return b;
        }
    }
}
