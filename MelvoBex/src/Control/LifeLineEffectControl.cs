/*
 * Plays back a list of event commands as an animated dialogue preview, drawing speech bubbles,
 * portrait and background images and clickable choice options. The constructor scales the view,
 * clamps the bubble margins, creates an offscreen bitmap and a child PictureBox, and starts a
 * System.Timers.Timer. Each tick moves onto the UI thread, repaints the child box and advances
 * `order`. The paint handler draws the background, runs commandPaint once per new `order`, and
 * shows a window of the offscreen bitmap that scrolls to its bottom. Choice commands stop the
 * timer and set isDiff; a click inside a rectangle in HtRect then picks the next command and
 * restarts the timer. SumHeight, top, origin_X and isBack carry the layout from one command to the
 * next.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DataStructure;
using MelvoBex.Root;

namespace MelvoBex.Control
{
    /// <summary>
    /// 聊天预览控件
    /// </summary>
    public class LifeLineEffectControl : PictureBox
    {
        #region 全局变量区
        /// <summary>
        /// 全程的指令
        /// </summary>
        private List<EventCommand> AllCommands = null;
        /// <summary>
        /// 绘制的命令
        /// </summary>
        List<EventCommand> paintCommands = null;
        /// <summary>
        /// Bubble margins parsed from strEdge: indices 0 and 1 are checked against the bubble
        /// height and 2 and 3 against its width; DrawText starts text at x = intEdge[2], y =
        /// intEdge[0].
        /// </summary>
        private int[] intEdge = new int[4];//定义的Edges
        private int BWidth;//总的宽
        private int BHeight;//总的高
        /// <summary>
        /// Scale factor applied to the view size, the start point and every image drawn onto the
        /// offscreen bitmap.
        /// </summary>
        float Zoom;//缩放比率
        bool IsRow;//竖排
        int OffsetValue;//文字的偏移量
        Bitmap TalkBitmap;//聊天边缘
        Bitmap defaultBackImage;//背景图片
        /// <summary>
        /// Index into AllCommands of the command being played; the timer, jumps, branch starts and
        /// option clicks all move it.
        /// </summary>
        int order = 0;
        private Bitmap drawBitmap;//画出来的图
        Font font = null;
        private Bitmap bitShow;//字体
        int offsetHeight = 0;

        int origin_X = 0;//字体画图原点的X
        /// <summary>
        /// Vertical cursor in drawBitmap where the next item is placed; pic_Paint also uses it to
        /// choose which rows of drawBitmap are shown.
        /// </summary>
        int SumHeight = 0;//开始摆放的高度
        /// <summary>
        /// Scroll adjustment that only moves by negative amounts when content overflows, so it
        /// stays at or below zero; it is added to each hit rectangle's Y.
        /// </summary>
        int top = 0;
        /// <summary>
        /// Set when the cursor plus scroll passes the view height; pic_Paint then rebuilds a taller
        /// offscreen bitmap and redraws the current command.
        /// </summary>
        bool isBack = false;//是否背景

        /// <summary>
        /// True while a choice is waiting for a click: timer ticks return early, and clicks are
        /// acted on only in this state.
        /// </summary>
        bool isDiff = false;//指令是否稳定
        /// <summary>
        /// Graphics over drawBitmap; pic_Paint replaces it whenever drawBitmap is rebuilt, so it
        /// always targets the current offscreen bitmap.
        /// </summary>
        private Graphics g;

        ViewportBitmap vb;

        /// <summary>
        /// Slot number (Parameter[0]) mapped to a ViewportBitmap; every entry is drawn straight
        /// onto the screen on each commandPaint.
        /// </summary>
        Hashtable HalfTable = null;

        /// <summary>
        /// 装按钮的矩形
        /// </summary>
        Hashtable HtRect = new Hashtable();

        /// <summary>
        /// Child PictureBox that receives the Paint and MouseClick events for the preview.
        /// </summary>
        private PictureBox pic = null;

        /// <summary>
        /// 时间轴旁边的高度累积
        /// </summary>
        int sumheight = 0;

        /// <summary>
        /// Last order handled by commandPaint, so a repaint of an unchanged order does not draw the
        /// same command twice.
        /// </summary>
        private int oldOder = -1;

        /// <summary>
        /// 时间轴控件
        /// </summary>
        private System.Timers.Timer sysTimer = null;

        /// <summary>
        /// 线程，播放文字的时间
        /// </summary>
        public System.Threading.Thread thread;//线程，播放文字的时间

        /// <summary>
        /// 时间间隔真正意思上面的时间
        /// </summary>
        int timeCount = 0;
        
        /// <summary>
        /// 记载每段文字的差分图
        /// </summary>
        List<Image> textDiffPics = new List<Image>();

        /// <summary>
        /// 背景图
        /// </summary>
        Bitmap bit = null;

        /// <summary>
        /// 按钮的图
        /// </summary>
        private Bitmap bitmap;

        /// <summary>
        /// 计时器
        /// </summary>
        public System.Windows.Forms.Timer timer1;

        /// <summary>
        /// Shared option image for ordinary choice lists, loaded from the project's selection
        /// button.
        /// </summary>
        Image DifImage;

        /// <summary>
        /// 是否有按钮差分
        /// </summary>
        bool isButtonEvent = false;

        /// <summary>
        /// 按钮数组
        /// </summary>
        ViewportBitmap[] buttons = new ViewportBitmap[64];

        /// <summary>
        /// startX/startY are the scaled point where the dialogue area is drawn; mouse positions are
        /// shifted by them before hit testing.
        /// </summary>
        int startX;
        int startY;
        /// <summary>
        /// Unscaled size of the dialogue area and of the first offscreen bitmap.
        /// </summary>
        int _width;
        int _height;

        private System.ComponentModel.IContainer components = null;
        
        #endregion

        #region 构造函数

        /// <summary>
        /// commands must hold at least one entry, because commands[0].Parameter[3] supplies the
        /// start point as "x,y".
        /// </summary>
        public LifeLineEffectControl(List<EventCommand> commands, int Width, int Height, bool IsRow, int offset, int interval, float zoom, Bitmap bitmap, Bitmap DefaultBackImage, string[] strEdge,Size size)
        {
            // inite runs before any field is set; it creates the timer and the child PictureBox
            // that later lines configure.
            inite();
            AllCommands = commands;
            origin_X = 0;
            SumHeight = 0;
            // Example: Parameter[3] "40,60" with zoom 1.5 gives startX 60 and startY 90.
            startX = (int)(int.Parse(commands[0].Parameter[3].Split(',')[0]) * zoom);//开始播放坐标
            startY = (int)(int.Parse(commands[0].Parameter[3].Split(',')[1]) * zoom);//开始播放坐标
            this.BWidth = (int)(Width * zoom);
            this.BHeight = (int)(Height * zoom);
            this.IsRow = IsRow;
            this.OffsetValue = offset;
            this.Zoom = zoom;
            this.TalkBitmap = bitmap;
            this.defaultBackImage = DefaultBackImage;
            this.Width = this.BWidth;
            this.Height = this.BHeight;
            _width = size.Width;
            _height = size.Height;
            for (int x = 0; x < intEdge.Length; x++)
            {
                intEdge[x] = System.Convert.ToInt32(strEdge[x]);
            }
            // When the top and bottom margins do not fit the bubble image they are both set to
            // half its height minus 5; for example, a height of 40 with margins 25 and 20 sets
            // both to 15.
            if (intEdge[0] + intEdge[1] > TalkBitmap.Height)
            {
                intEdge[0] = TalkBitmap.Height / 2 - 5;
                intEdge[1] = TalkBitmap.Height / 2 - 5;
            }
            if (intEdge[2] + intEdge[3] > TalkBitmap.Width)
            {
                intEdge[2] = TalkBitmap.Width / 2 - 5;
                intEdge[3] = TalkBitmap.Width / 2 - 5;
            }
            // The offscreen bitmap is sized from the unscaled size argument, not from
            // BWidth/BHeight.
            drawBitmap = new Bitmap(_width, _height);
            g = Graphics.FromImage(drawBitmap);//先备份将图画好
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            // Has to run after Width and Height are set, because the child box copies this
            // control's size.
            addPictureBox();//图片控件
            timeCount = interval;
            // The interval is in milliseconds and sets the pace at which commands advance.
            sysTimer.Interval = interval;
            sysTimer.Start();//启动时间轴
        }
        /// <summary>
        /// Resets the playback state and makes a fresh timer, disposing any earlier one, wired to
        /// timer_Elapsed.
        /// </summary>
        public void inite()
        {
            paintCommands = new List<EventCommand>();

            if (sysTimer != null) sysTimer.Dispose();//时间
            sysTimer = new System.Timers.Timer();
            sysTimer.Elapsed += new System.Timers.ElapsedEventHandler(timer_Elapsed);//时间轴事件
            //根据设置的矫正工具矫正
            font = MelvoBex.Root.ProjectClass.getCorrectFont(false);

            HalfTable = new Hashtable();

            pic = new PictureBox();

            if (thread != null) thread = null;

            SumHeight = 0;
        }
        #endregion

        #region 控件事件

        /// <summary>
        /// 时间轴事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                // The last command is painted, but order is never moved past Count - 1; reaching
                // it stops the timer.
                if (order < AllCommands.Count - 1)//等于最后一句，字没了，就不进行处理了
                {
                    // Elapsed fires on a pool thread, so the handler calls itself again through
                    // Invoke to touch the controls on the UI thread.
                    if (this.InvokeRequired)
                        this.Invoke(new formRefresh(timer_Elapsed), new Object[] { sender, e });
                    else
                    {
                        if (isDiff) return;
                        // Refresh paints synchronously, so commandPaint handles the current order
                        // before order is incremented.
                        pic.Refresh();
                        order++;
                    }
                }
                else
                {
                    sysTimer.Stop();
                }
            }
            catch
            {
                // Any exception while ticking stops and disposes the timer, which ends playback.
                sysTimer.Stop();
                sysTimer.Dispose();
            }
        }

        /// <summary>
        /// 绘制事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pic_Paint(object sender, PaintEventArgs e)
        {
            // Keeps the current offscreen bitmap and snapshots top and SumHeight, so an
            // overflowing command can be replayed from the same starting state.
            bit = drawBitmap;
            int oldTop = top;
            sumheight = SumHeight;
            e.Graphics.DrawImage(defaultBackImage, 0, offsetHeight, BWidth, BHeight);//先把背景图片画下来
            if (order < AllCommands.Count && AllCommands[order] != null)//如果没播放结束
            {
                if (oldOder != order)
                {
                    oldOder = order;
                    commandPaint(g, e.Graphics, AllCommands[order]);
                }
            }

            if (isBack)
            {
                // Because top is zero or negative, _height - top is never smaller than _height, so
                // the rebuilt bitmap keeps room for earlier content.
                drawBitmap = new Bitmap(_width, _height - top);//先备份将图画好
                g = Graphics.FromImage(drawBitmap);//初始化Graphics类
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                // Copies the old content into the larger bitmap before the command is redrawn.
                g.DrawImage(bit, 0, 0, bit.Width, bit.Height);
                // Restores the pre-command layout state so the second commandPaint places the item
                // where the first one did.
                top = oldTop;
                SumHeight = sumheight;
                if (AllCommands[order] != null)
                    commandPaint(g, e.Graphics, AllCommands[order]);
                isBack = false;
            }

            // Shows the bottom _height rows once content outgrows the view; for example, with
            // SumHeight 700 and _height 480, source rows 220 to 700 are drawn at (startX, startY).
            e.Graphics.DrawImage(drawBitmap, new Rectangle(startX, startY, _width, _height), 0, SumHeight > _height ? SumHeight - _height : 0, _width, _height, GraphicsUnit.Pixel);
        }
        #endregion

        #region 作图函数

        /// <summary>
        /// 时间指针指到的EventCommand
        /// </summary>
        /// <param name="g"></param>
        /// <param name="gPic"></param>
        /// <param name="ed"></param>
        public void commandPaint(System.Drawing.Graphics g, System.Drawing.Graphics gPic, EventCommand ed)
        {
            Size tmpSize;
            int xTalk = 0;//图片对话框的x的偏移量
            int yTalk = 0;//图片对话框的y的偏移量
            // Text command: a bubble sized to the message is built, the text is drawn onto it, and
            // the bubble is composited scaled at the cursor.
            if (ed.Code == EventCommand.EventID.CTextPrint)//绘制文字
            {
                tmpSize = GetMsgMaxWH(ed.Parameter[2]);//获取文字矩阵的长和宽

                bitShow = MelvoBex.Root.ImageClass.getPicCombin(TalkBitmap, tmpSize, intEdge);
                
                // Parameter[16] is read as "flag,image|diffFlag,x,y|…". For example,
                // "1,bubble.png|1,12,8|0" gives xTalk 12 and yTalk 8, and flag 1 loads bubble.png
                // from the UI images.
                if (ed.Parameter.Length > 16 && ed.Parameter[16].Length > 0)
                {
                    string[] piclocationandif = ed.Parameter[16].Split(',');
                    if (piclocationandif.Length > 2)
                    {
                        string[] isDiff = piclocationandif[1].Split('|');
                        if (isDiff.Length == 2 && System.Convert.ToInt32(isDiff[1]) == 1)
                        {
                            xTalk = System.Convert.ToInt32(piclocationandif[2]);
                            yTalk = System.Convert.ToInt32(piclocationandif[3].Split('|')[0]);
                        }
                        // A first field of 1 replaces the composed bubble with the named image
                        // instead of adjusting it.
                        if (System.Convert.ToInt32(piclocationandif[0]) == 1)//其余的差分是替换
                            bitShow = (Bitmap)MelvoBex.Root.ImageClass.SpeedLoadImage("UI",isDiff[0]);
                    }
                }

                // The local copy used for drawing and the shared cursor both move down by yTalk,
                // so the next item follows the shifted bubble.
                sumheight += yTalk;

                SumHeight += yTalk;
                
                // A blank 30×30 bitmap keeps drawing going when no bubble image is available.
                if (bitShow == null) bitShow = new Bitmap(30, 30);
                Graphics g1 = Graphics.FromImage(bitShow);

                // The text is drawn at the bubble's native size with a pixel-unit font; scaling
                // happens only when the bubble is composited, and DrawText also advances
                // SumHeight.
                DrawText(g1, ed.Parameter[2], new Font(font.FontFamily.Name, font.Size, GraphicsUnit.Pixel));
                g.DrawImage(bitShow, (float)(origin_X + xTalk), (float)sumheight, bitShow.Width * Zoom, bitShow.Height * Zoom);
            }
            else if (ed.Code == DataStructure.EventCommand.EventID.ButtonDif)//Button差分
            {
                // Button choice: playback pauses until a click on one of the hit rectangles built
                // by MakerButtonDif.
                sysTimer.Stop();
                isDiff = true;
                MakerButtonDif(g, ed);
            }
            else if (ed.Code == EventCommand.EventID.CTextDif
                    || ed.Code == EventCommand.EventID.PlotVar
                    || ed.Code == DataStructure.EventCommand.EventID.UnknowTextDif//Text/Variable差分
                )//Text/Variable差分
            {
                // Text or variable choice: playback pauses in the same way, and MakerTextDif
                // builds the options.
                sysTimer.Stop();
                isDiff = true;
                MakerTextDif(g, ed);
            }
            else
            {
                if (ed.Code == EventCommand.EventID.Jump)//跳转
                {
                    // Jump moves order to the next command one indent level out and returns, so no
                    // half images are drawn on this paint.
                    order = GetNextMovingIndex(ed.Indent);
                    return;
                }
                else if (ed.Code == DataStructure.EventCommand.EventID.ButtonStart)//选择支
                {
                    // A branch start moves order the same way as a jump but still falls through to
                    // draw the half images.
                    order = GetNextMovingIndex(ed.Indent);
                }
                else if (ed.Code == DataStructure.EventCommand.EventID.HalfPrint)
                {
                    // The first segment of the image path before a backslash decides whether the
                    // image is a slot portrait, a background, or a slot replacement.
                    var paramType = ed.Parameter[1].Split(new[]{'\\'});
                    if (paramType[0] == "Half")
                    {
                        // A slot is filled only when empty; its position comes from Parameter[3]
                        // and [4] only when Parameter[2] is "0", and otherwise it is (0,0).
                        if (!HalfTable.Contains(int.Parse(ed.Parameter[0])))
                            HalfTable.Add(int.Parse(ed.Parameter[0]),
                                new ViewportBitmap((Bitmap)MelvoBex.Root.ImageClass.loadImage(TempVar.ProjectPath + "\\Graphics\\" + ed.Parameter[1]),
                                    (ed.Parameter[2] == "0" ? System.Convert.ToInt32(ed.Parameter[3]) : 0),
                                    (ed.Parameter[2] == "0" ? System.Convert.ToInt32(ed.Parameter[4]) : 0))
                                );
                    }
                    else if (paramType[0] == "Background")
                    {
                        // The background is drawn into the offscreen bitmap only when its offset
                        // is non-zero.
                        if (int.Parse(ed.Parameter[3]) != 0 || int.Parse(ed.Parameter[4]) != 0)
                        {
                            Bitmap backBitmap = (Bitmap)MelvoBex.Root.ImageClass.loadImage(TempVar.ProjectPath + "\\Graphics\\" + ed.Parameter[1]);
                            g.DrawImage(backBitmap, int.Parse(ed.Parameter[3]), int.Parse(ed.Parameter[4]));
                        }
                    }
                    else
                    {
                        HalfTable[int.Parse(ed.Parameter[0])] =
                            new ViewportBitmap((Bitmap)MelvoBex.Root.ImageClass.loadImage(TempVar.ProjectPath + "\\Graphics\\" + ed.Parameter[1]),
                                (ed.Parameter[2] == "0" ? System.Convert.ToInt32(ed.Parameter[3]) : 0),
                                (ed.Parameter[2] == "0" ? System.Convert.ToInt32(ed.Parameter[4]) : 0));
                    }
                }
                else if (ed.Code == DataStructure.EventCommand.EventID.HalfClear)
                {
                    // Removing a slot number that is absent from the Hashtable does nothing.
                    int halfnum = int.Parse(ed.Parameter[0]);
                    HalfTable.Remove(halfnum);
                }
                else if (ed.Code == DataStructure.EventCommand.EventID.HalfDif)
                {
                    int halfnumnew = int.Parse(ed.Parameter[0]);
                    Bitmap g3 = (Bitmap)MelvoBex.Root.ImageClass.loadImage(TempVar.ProjectPath + "\\Graphics\\" + ed.Parameter[1]);
                    // The slot is replaced only when the new image loads; otherwise the old image
                    // stays.
                    if (g3 != null)
                    {
                        HalfTable[halfnumnew] = new ViewportBitmap((Bitmap)g3,
                            (ed.Parameter[2] == "0" ? System.Convert.ToInt32(ed.Parameter[3]) : 0),
                            (ed.Parameter[2] == "0" ? System.Convert.ToInt32(ed.Parameter[4]) : 0));
                    }
                }
                else if (ed.Code == DataStructure.EventCommand.EventID.HalfPaint)
                {
                    // Animated portrait: it is added only when the slot is empty and the file
                    // exists, and Parameter[14] selects the action passed to the animation loader.
                    if (!HalfTable.Contains(int.Parse(ed.Parameter[0])) && System.IO.File.Exists(TempVar.ProjectPath + "\\Graphics\\" + ed.Parameter[1]))
                        HalfTable.Add(int.Parse(ed.Parameter[0]),
                            new ViewportBitmap(MelvoBex.Root.ImageClass.GetAllActionImageFromOAF(new ORGAnimationFormat(TempVar.ProjectPath + "\\Graphics\\" + ed.Parameter[1]), ed.Parameter[14].ToString()),
                                (ed.Parameter[2] == "0" ? System.Convert.ToInt32(ed.Parameter[3]) : 0),
                                (ed.Parameter[2] == "0" ? System.Convert.ToInt32(ed.Parameter[4]) : 0))
                            );
                }
            }
            // Half images go onto the screen Graphics, not the offscreen bitmap, scaled by Zoom;
            // pic_Paint then draws drawBitmap over them.
            foreach (DictionaryEntry item in HalfTable)//分割大小
            {
                vb = item.Value as ViewportBitmap;
                if (vb.getBitmap() != null)
                {
                    gPic.DrawImage(vb.getBitmap(),
                             vb.x * Zoom,
                             vb.y * Zoom,
                             vb.width * Zoom,
                             vb.height * Zoom);
                }
            }
        }

        /// <summary>
        /// 创建并绘制文本
        /// </summary>
        /// <param name="g">操作对象</param>
        /// <param name="text">文本</param>
        /// <param name="font">字体</param>
        public void DrawText(Graphics g, string text, Font font)
        {
            MelvoBex.Game.Game_Message.textAnalysis(ref text);

            int x = 0;
            // This local top is the y position inside the bubble; the field this.top is written
            // only at the end of the method.
            int top = 0;

            x = intEdge[2];
            top = intEdge[0];
            int tempOffset = x;

            MelvoBex.Game.Game_Message.textAnalysis(ref text);
            ////绘图行列
            Size size = TextRenderer.MeasureText(g, "七", font, new Size(0, 0), TextFormatFlags.NoPadding);
            SizeF s1 = g.MeasureString("七", font);
            System.Drawing.Color color = MelvoBex.Game.Game_Message.StringToColor(TempVar.Pdata.System.FontColor_MSG);
            char[] c1 = text.ToCharArray();
            for (int i = 0; i < c1.Length; i++)
            {
                // Shortening text in step with the loop leaves it holding the characters after
                // c1[i], which is what textTotemp reads for bracketed tokens.
                text = text.Remove(0, 1);
                string drawStr = c1[i].ToString();
                if (s1.Width != g.MeasureString(drawStr, font).Width)
                {
                    size = TextRenderer.MeasureText(g, drawStr, font, new Size(0, 0), TextFormatFlags.NoPadding);
                    s1 = g.MeasureString(drawStr, font);
                }
                // Line break: move down by the last measured height and return x to the left
                // margin.
                if (c1[i] == '\u00C8')//换行
                {
                    top += size.Height;
                    x = tempOffset;
                }
                else if (c1[i] == '\u00C9')//[Number]
                {
                    drawStr = MelvoBex.Game.Game_Message.textTotemp(ref text, "[", "]", "\\[(?<1>([0-9]+))]");
                    // Skips the bracketed payload; for example, marker + "[12]" returns "12", so i
                    // moves ahead 4 and the loop's increment passes the last bracket.
                    i = i + drawStr.Length + 2;
                }
                else if (c1[i] == '\u00CA')//[Number,Number,Number]
                {
                    drawStr = MelvoBex.Game.Game_Message.textTotemp(ref text, "[", "]", "\\[(?<1>([0-9]+,[0-9]+,[0-9]+))]");
                    color = MelvoBex.Game.Game_Message.StringToColor(drawStr);
                    i = i + drawStr.Length + 2;
                }
                else if (c1[i] == '\u00CB')//[Number]
                {
                    drawStr = MelvoBex.Game.Game_Message.textTotemp(ref text, "[", "]", "\\[(?<1>([0-9]+))]");
                    i = i + drawStr.Length + 2;
                }
                else if (c1[i] == '\u00CC' || c1[i] == '\u00CD' || c1[i] == '\u00CE' || c1[i] == '\u00CF')
                {
                    // These markers produce no output and do not move x.
                    continue;
                }
                else
                {
                    MelvoBex.Game.Game_Message.drawTextFont(g, drawStr, font, color, new PointF(x, top), -1);
                    // x advances by the TextRenderer width measured without padding.
                    x += size.Width;
                }
            }
            // The cursor moves down by the scaled bubble height plus a 5-pixel gap.
            SumHeight += TalkBitmap != null ? (int)(bitShow.Height * Zoom) + 5 : (int)(size.Height * Zoom) + 5;
            // Example: with _height 480, SumHeight 500 and top 0, isBack is set and top drops by
            // the bubble's scaled height plus 5.
            isBack = SumHeight + this.top > _height;
            this.top += SumHeight + this.top > _height ? -(int)(bitShow.Height * Zoom) - 5 : 0;
        }

        public void MakerButtonDif(Graphics g, EventCommand em)
        {
            if (em == null) return;
            // Clears the previous choice's rectangles and button images so only this command's
            // options can be clicked.
            HtRect.Clear();
            Array.Clear(buttons, 0, buttons.Length);

            for (int i = 0; i < em.Parameter.Length; i++)
            {
                // Each parameter is "buttonIndex,x,y"; buttons[i] follows the parameter position,
                // and the array holds 64 entries.
                string[] buttondif = em.Parameter[i].Split(',');//buttondif的个数为3个，编号+坐标
                int buttonIndex = System.Convert.ToInt32(buttondif[0]);
                int btX = System.Convert.ToInt32(buttondif[1]);
                int btY = System.Convert.ToInt32(buttondif[2]);
                // buttonIndex indexes the project's button list, and no range check is made here. Entries
                // whose image does not load are skipped.
                Bitmap buttonBitmap = (Bitmap)MelvoBex.Root.ImageClass.SpeedLoadImage("Button",TempVar.Pdata.System.Buttons[buttonIndex].NoneImage.name);
                if (buttonBitmap == null)
                {
                    continue;
                }
                else//创建选项矩形集合
                {
                    buttons[i] = new ViewportBitmap(buttonBitmap, btX, btY);
                    buttons[i].openMove = true;
                }
                buttons[i].CanChangeColor = false;
                buttons[i].ShowSelect = true;
            }
            int x1 = 0;
            int y1 = 0;
            int height = 0;
            int count = 0;
            // Each drawn button sits at the cursor plus its own y, and its rectangle adds top so
            // hit tests use the scrolled coordinates.
            for (int i = 0; i < buttons.Length; i++)
            {
                ViewportBitmap j = buttons[i];
                if (j != null)
                {
                    x1 = j.x;
                    y1 = j.y;
                    bitmap = j.getBitmap();//渲染
                    j.x = x1;
                    j.y = (SumHeight + y1);
                    j.IsSelect = false;//选择图的合法化
                    // Tracks the lowest unscaled bottom edge, y + height, among the buttons; it
                    // sets how far the cursor moves.
                    height = height > y1 + j.height ? height : y1 + j.height;
                    g.DrawImage(bitmap, j.x, j.y, bitmap.Width * Zoom, bitmap.Height * Zoom);
                    Rectangle rt = new Rectangle(j.x, j.y + top, (int)(bitmap.Width * Zoom), (int)(bitmap.Height * Zoom));
                    if (!HtRect.Contains(i)) HtRect.Add(i, rt);
                    origin_X += (int)(bitmap.Width * Zoom);
                    count++;
                }
            }
            if (bitmap == null) return;
            // Moves origin_X back by the count of buttons times the last drawn button's scaled
            // width.
            origin_X -= count * (int)(bitmap.Width * Zoom);
            SumHeight += (int)(height * Zoom);
            //判断每段文字的高度累积加上button的高度是否大于显示区域的高度
            isBack = SumHeight + top > _height;
            // Rectangles shift before top changes, by the same amount, _height - SumHeight - top;
            // for example, SumHeight 520, top 0 and _height 480 move them and top by -40.
            if (isBack) moveHitRects();
            top += SumHeight + top > _height ? _height - SumHeight - top : 0;
            isButtonEvent = true;
        }

        private void MakerTextDif(Graphics g, EventCommand em)
        {
            if (em == null) return;

            if (em.Code == EventCommand.EventID.CTextDif
                    || em.Code == EventCommand.EventID.PlotVar
                    || em.Code == DataStructure.EventCommand.EventID.UnknowTextDif//Text/Variable差分
                )//Text/Variable差分
            {
                HtRect.Clear();
                // UnknowTextDif with Parameter[14] "1" gives each option its own button image;
                // every other case uses the single DifImage.
                bool isButtonDif = (em.Code == DataStructure.EventCommand.EventID.UnknowTextDif
                    && em.Parameter[14] == "1");
                #region 按钮差分

                List<string[]> buttondif = new List<string[]>();
                if (isButtonDif)
                {
                    isButtonEvent = true;
                    textDiffPics.Clear();
                    buttondif.Clear();
                    int buttonCount = System.Convert.ToInt32(em.Parameter[0]);
                    // Option count comes from Parameter[0] and is one less when Parameter[4] is
                    // positive.
                    if (System.Convert.ToInt32(em.Parameter[4]) > 0) buttonCount--;
                    for (int i = 0; i < buttonCount; i++)
                    {
                        // Option definitions start at Parameter[17] in steps of 3, so option 2
                        // reads Parameter[23]; later code uses six comma fields from each.
                        buttondif.Add(em.Parameter[17 + 3 * i].Split(','));//buttondif的个数为3个，编号+坐标
                        int buttonIndex = System.Convert.ToInt32(buttondif[i][0]);
                        // An out-of-range button index gives a null image; that option is then
                        // skipped when drawing.
                        textDiffPics.Add(buttonIndex < TempVar.Pdata.System.Buttons.Count ? MelvoBex.Root.ImageClass.SpeedLoadImage("Button",TempVar.Pdata.System.Buttons[buttonIndex].NoneImage.name) : null);
                    }
                }
                else//选择支
                {
                    //0.选项图片文件(NoneImage)
                    DifImage = (TempVar.Pdata.System.Talk.SelectPic < TempVar.Pdata.System.Buttons.Count)
                        ? MelvoBex.Root.ImageClass.SpeedLoadImage("Button",TempVar.Pdata.System.Buttons[TempVar.Pdata.System.Talk.SelectPic].NoneImage.name)
                        : null;
                    // With no option image, the method marks a button event and returns without
                    // drawing options or building rectangles.
                    if (DifImage == null)
                    {
                        isButtonEvent = true;
                        return;
                    }
                }
                Font itemFont = MelvoBex.Root.ProjectClass.getCorrectFont(false);
                // This Zoom-scaled font serves the shared-image list, while the per-button branch
                // draws with the unscaled itemFont.
                Font font = new Font(itemFont.FontFamily.Name, itemFont.Size * Zoom, GraphicsUnit.Pixel);
                #endregion
                #region 内容差分
                string[] msgs = MelvoBex.Root.EventClass.getPlotDiffPars(em, false, false);
                // An extra picture is drawn, unscaled, when Parameter[9] is "1", using name
                // Parameter[10] at position Parameter[11] and [12].
                bool containsDiffPic = (em.Code == DataStructure.EventCommand.EventID.UnknowTextDif && em.Parameter[9] == "1");
                if (containsDiffPic)
                {
                    Image diffPic = MelvoBex.Root.ImageClass.SpeedLoadImage("UI",em.Parameter[10]);
                    if (diffPic != null)
                    {
                        int picLeft = System.Convert.ToInt32(em.Parameter[11]);
                        int picTop = System.Convert.ToInt32(em.Parameter[12]);
                        g.DrawImage(diffPic, picLeft, picTop, diffPic.Width, diffPic.Height);
                    }
                }
                if (isButtonDif)
                {
                    for (int i = 0; i < msgs.Length; i++)
                    {
                        string message = msgs[i];
                        int offX = System.Convert.ToInt32(buttondif[i][1]);
                        int offY = System.Convert.ToInt32(buttondif[i][2]);
                        bool isCenter = buttondif[i][3] == "1";
                        int offsetX = offX + System.Convert.ToInt32(buttondif[i][4]);
                        int offsetY = offY + System.Convert.ToInt32(buttondif[i][5]);
                        string text = Game.Game_Message.MsgVarToShow(message);
                        Size textSize = MelvoBex.Root.ImageClass.getTextSize(g, text, itemFont);
                        if (isCenter && textDiffPics[i] != null)
                        {
                            offsetX = offX + (textDiffPics[i].Width - textSize.Width) / 2;
                            offsetY = offY + (textDiffPics[i].Height - textSize.Height) / 2;
                        }
                        if (textDiffPics[i] != null)
                        {
                            // Button images stack at origin_X, and the hit rectangle includes top
                            // so clicks line up after scrolling.
                            g.DrawImage(textDiffPics[i], origin_X, SumHeight, textDiffPics[i].Width * Zoom, textDiffPics[i].Height * Zoom);
                            Rectangle rt = new Rectangle(origin_X, SumHeight + top, (int)(textDiffPics[i].Width * Zoom), (int)(textDiffPics[i].Height * Zoom));
                            if (!HtRect.Contains(i)) HtRect.Add(i, rt);
                        }
                        if (textDiffPics[i] == null) continue;
                        MelvoBex.Game.Game_Message.drawTextFont(g, text, itemFont,
                            MelvoBex.Game.Game_Message.StringToColor(TempVar.Pdata.System.FontColor_UI),
                            new PointF((float)(Zoom * (textDiffPics[i].Width - textSize.Width) / 2), (float)(SumHeight + Zoom * (textDiffPics[i].Height - textSize.Height) / 2)),
                            -1);
                        // The step is 1.2 times the scaled image height; for example, height 50 at
                        // zoom 1 moves the cursor 60.
                        SumHeight += (int)(textDiffPics[i].Height * Zoom + Zoom * textDiffPics[i].Height / 5f);//图片的一半高度
                    }
                }
                else
                {
                    for (int i = 0; i < msgs.Length; i++)
                    {
                        string message = msgs[i];
                        int offsetX = 0;
                        int offsetY = 0;
                        // Manual placement from Parameter[2] and [3] applies only to variable or
                        // unknown choices when Parameter[1] is "0".
                        if ((em.Code == DataStructure.EventCommand.EventID.PlotVar
                                || em.Code == DataStructure.EventCommand.EventID.UnknowTextDif)
                                && em.Parameter[1] == "0")
                        {
                            offsetX = int.Parse(em.Parameter[2]);
                            offsetY = int.Parse(em.Parameter[3]);
                        }
                        string text = Game.Game_Message.MsgVarToShow(message);
                        Size textSize = MelvoBex.Root.ImageClass.getTextSize(g, text, itemFont);
                        if (i == 0)
                        {
                            // Text is centred on the image; for example, image width 200 and text
                            // width 80 at zoom 1 put it at origin_X + 60 + offsetX.
                            g.DrawImage(DifImage, origin_X + offsetX, SumHeight + offsetY, DifImage.Width * Zoom, DifImage.Height * Zoom);
                            MelvoBex.Game.Game_Message.drawTextFont(g, text, font,
                                MelvoBex.Game.Game_Message.StringToColor(TempVar.Pdata.System.FontColor_UI),
                                new PointF(origin_X + Zoom * (DifImage.Width - textSize.Width) / 2 + offsetX, SumHeight + Zoom * (DifImage.Height - textSize.Height) / 2 + offsetY),
                                -1);
                            Rectangle rt = new Rectangle(origin_X + offsetX, SumHeight + top + offsetY, (int)(DifImage.Width * Zoom), (int)(DifImage.Height * Zoom));
                            if (!HtRect.Contains(i)) HtRect.Add(i, rt);
                            // Only the first option adds offsetY to its position and to the cursor
                            // step, so later options follow it without another vertical shift.
                            SumHeight += (int)(DifImage.Height * Zoom + Zoom * DifImage.Height / 5) + offsetY;
                        }
                        else
                        {
                            g.DrawImage(DifImage, origin_X + offsetX, SumHeight, DifImage.Width * Zoom, DifImage.Height * Zoom);
                            MelvoBex.Game.Game_Message.drawTextFont(g, text, font,
                                MelvoBex.Game.Game_Message.StringToColor(TempVar.Pdata.System.FontColor_UI),
                                new PointF(origin_X + Zoom * (DifImage.Width - textSize.Width) / 2 + offsetX, SumHeight + Zoom * (DifImage.Height - textSize.Height) / 2),
                                -1);
                            Rectangle rt = new Rectangle(origin_X + offsetX, SumHeight + top, (int)(DifImage.Width * Zoom), (int)(DifImage.Height * Zoom));
                            if (!HtRect.Contains(i)) HtRect.Add(i, rt);
                            SumHeight += (int)(DifImage.Height * Zoom + Zoom * DifImage.Height / 5);
                        }
                    }
                }
                //判断每段文字的高度累积加上button的高度是否大于显示区域的高度
                isBack = SumHeight + top > _height;
                if (isBack)//如果超出间距了,则应该把选项显示在对话区域的右下角
                    moveHitRects();
                top += SumHeight + top > _height ? _height - SumHeight - top : 0;
                isButtonEvent = true;
                #endregion
            }
        }
        #endregion

        #region 方法函数
        /// <summary>
        /// 计算每句话空间的长和宽
        /// </summary>
        /// <param name="message">文字</param>
        /// <returns></returns>
        private Size GetMsgMaxWH(string message)
        {
            // Width is estimated per character with a 4/3 allowance, and each line break adds 5/4
            // of a line height; for example, two 12-pixel glyphs give width 32.
            SizeF sF = new SizeF();
            MelvoBex.Game.Game_Message.textAnalysis(ref message);
            char[] c = message.ToCharArray();

            Size size = MelvoBex.Root.ImageClass.getTextSize(g, "七", font);
            sF.Height = size.Height;
            Size tmpSize = new Size();
            tmpSize.Height = MelvoBex.Root.ImageClass.getTextSize(g, "七", font).Height;
            int mawX = 0;
            string str;
            for (int i = 0; i < c.Length; i++)
            {
                message = message.Remove(0, 1);
                str = c[i].ToString();
                if (c[i] == '\u00C8')
                {
                    // At a line break the finished line's width is kept as the maximum so far, and
                    // the next line starts at zero.
                    mawX = mawX < tmpSize.Width ? tmpSize.Width : mawX;
                    tmpSize.Width = 0;
                    tmpSize.Height += ((int)size.Height * 5) / 4;
                }
                else if (c[i] == '\u00C9')//[Number]
                {
                    str = MelvoBex.Game.Game_Message.textTotemp(ref message, "[", "]", "\\[(?<1>([0-9]+))]");
                    i = i + str.Length + 2;
                }
                else if (c[i] == '\u00CA')//[Number,Number,Number]
                {
                    str = MelvoBex.Game.Game_Message.textTotemp(ref message, "[", "]", "\\[(?<1>([0-9]+,[0-9]+,[0-9]+))]");
                    i = i + str.Length + 2;
                }
                else if (c[i] == '\u00CB')//[Number]
                {
                    str = MelvoBex.Game.Game_Message.textTotemp(ref message, "[", "]", "\\[(?<1>([0-9]+))]");
                    i = i + str.Length + 2;
                }
                else if (c[i] == '\u00CC' || c[i] == '\u00CD' || c[i] == '\u00CE' || c[i] == '\u00CF')
                {
                    continue;
                }
                else
                {
                    tmpSize.Width = tmpSize.Width + (MelvoBex.Root.ImageClass.getTextSize(g, c[i].ToString(), font).Width * 4) / 3;
                }
            }
            tmpSize.Width = Math.Max(mawX, tmpSize.Width);
            // Adds 4 pixels of height below the last line; the width is the widest line found.
            tmpSize.Height += 4;
            return tmpSize;
        }
        /// <summary>
        /// 给Form控件添加图片控件
        /// </summary>
        private void addPictureBox()
        {
            // The child box takes the control's scaled size and receives all paint and click
            // handling.
            pic.Width = this.Width;//根据值
            pic.Height = this.Height;
            pic.MouseClick += new MouseEventHandler(pic_MouseClic);
            pic.Paint += new PaintEventHandler(pic_Paint);
            this.Controls.Add(pic);
        }

        /// <summary>
        /// Moves the hit rectangles by the amount that top moves on overflow.
        /// </summary>
        private void moveHitRects()
        {
            // A new table is built because assigning values in a Hashtable while enumerating its
            // keys invalidates the enumerator.
            Hashtable ht = new Hashtable();
            foreach (var item in HtRect.Keys)
            {
                Rectangle rt = (Rectangle)HtRect[item];
                rt.Y += _height - SumHeight - top;
                ht.Add(item, rt);
            }
            HtRect = ht;
        }

        /// <summary>
        /// 鼠标点击，获得下一个文字
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pic_MouseClic(object sender, MouseEventArgs e)
        {
            // Clicks count only while a choice is waiting.
            if (!isDiff) return;
            foreach (DictionaryEntry item in HtRect)
            {
                if (isInRect((Rectangle)item.Value, e))
                {
                    // Key 0 goes to the command after the current one; any other key looks up the
                    // matching branch, and -1 leaves order unchanged.
                    int orderO = GetNextMovingIndex(order, System.Convert.ToInt32(item.Key));
                    if (orderO != -1)
                        order = orderO;
                    isDiff = false;
                    // Restarting the timer resumes playback at the chosen command on the next
                    // tick.
                    sysTimer.Enabled = true;
                    sysTimer.Start();
                }
            }
        }

        /// <summary>
        /// 判断鼠标是否在选项按钮的范围内
        /// </summary>
        /// <param name="rect"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        private bool isInRect(Rectangle rect, MouseEventArgs e)
        {
            // Mouse coordinates are shifted into the dialogue area by subtracting startX/startY,
            // and the rectangle edges count as inside.
            if (e.X - startX >= rect.X && e.X - startX <= rect.X + rect.Width &&
                e.Y - startY >= rect.Y && e.Y - startY <= rect.Y + rect.Height)
                return true;
            else return false;
        }

        /// <summary>
        /// 获取下一个的指针
        /// </summary>
        /// <param name="StartIndex"></param>
        /// <returns></returns>
        private int GetNextMovingIndex(int StartIndex, int Index)
        {
            // Example: StartIndex 10 and Index 2, with branch markers at 14 and 19, returns 20; it
            // returns -1 when fewer markers follow.
            if (Index == 0)
            {
                return StartIndex + 1;
            }
            else
            {
                int orderO = -1;
                int m = 0;
                for (int i = StartIndex + 1; i < AllCommands.Count; i++)
                {
                    if (AllCommands[i].Code == EventCommand.EventID.Jump ||
                        AllCommands[i].Code == DataStructure.EventCommand.EventID.ButtonStart ||
                        AllCommands[i].Code == DataStructure.EventCommand.EventID.PlotVar||
                        AllCommands[i].Code == DataStructure.EventCommand.EventID.UnknowTextDif)
                    {
                        m++;
                        if (m == Index)
                        {
                            orderO = i + 1;
                            break;
                        }
                    }
                }
                return orderO;
            }
        }

        /// <summary>
        /// Scans forward from order for the first command at StartIndent - 1 and sets order to it;
        /// for example, Indent 2 finds the next indent-1 command, and order is unchanged when none
        /// exists.
        /// </summary>
        private int GetNextMovingIndex(int StartIndent)
        {
            int Index = order;
            for (int i = Index; i < AllCommands.Count; i++)
            {
                if (AllCommands[i].Indent == StartIndent - 1)
                {
                    order = i;
                    break;
                }
            }
            return order;
        }
        #endregion

        #region 代码段区
        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; the timer, bitmaps and Graphics
            // objects created elsewhere are not released by this override.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            this.timer1.Enabled = true;
            this.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.BackgroundImageLayout = ImageLayout.Zoom;
            this.Enabled = false;
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Its signature matches the Elapsed handler so timer_Elapsed can be passed to Invoke with
        /// its original arguments.
        /// </summary>
        private delegate void formRefresh(object sender, System.Timers.ElapsedEventArgs e);
#endregion
    }
}
