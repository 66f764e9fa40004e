/*
 * Renders a scrolling dialogue log from a list of event commands onto a PictureBox sized to a
 * background image times zoom. On each paint, OnPaint first replays the picture commands into
 * HalfTable, keyed by picture number, and draws those layers in ascending key order. It then
 * replays the text, button and choice commands onto the offscreen textBitmap, moving the vertical
 * cursor SumHeight down as it goes. Finally it copies the bottom _width by _height window of that
 * bitmap to the scaled start position. The helpers share g, Index, SumHeight, XLocation and isBack
 * as fields, so they depend on being called in OnPaint's order. When drawing runs past the
 * bitmap's bottom, isBack makes AnalyzeCommand grow the bitmap and redraw the same command.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using RENVALORAsyncTask;
using System.Collections;
using MelvoBex.Root;
using MelvoBex.Game;
using DataStructure;
using MelvoBex.Control;
using MelvoBex.Theme_Configure;

namespace MelvoBex.Control
{
    /// <summary>
    /// 对话记录控件
    /// </summary>
    public class LifeLineControl : PictureBox
    {
        private const int Split = 4;
        /// <summary>
        /// Points to the paint surface while the picture layers are drawn, then to the offscreen
        /// textBitmap for all text, button and choice drawing. Helpers draw through whichever
        /// surface it currently holds.
        /// </summary>
        private Graphics g;
        /// <summary>
        /// Set only by GetPicture, which fills it and immediately stretches it over the whole
        /// control.
        /// </summary>
        private ViewportBitmap BackBitmap;
        private Bitmap TalkBitmap;//对话窗口资源
        private Bitmap BackImage;//底图
        private Bitmap textBitmap = null;//文本区域-text
        private List<EventCommand> commands;
        /// <summary>
        /// Slots for the buttons of the current ShowButtonDialog command. MakerButtonDif clears all
        /// slots before filling them, so stale entries never carry over between commands.
        /// </summary>
        private ViewportBitmap[] buttons;//开启对话框后，显示的按钮，可为null
        private Point StartPosition;
        /// <summary>
        /// Scaled copy of StartPosition. It marks where the visible text window is placed on the
        /// control.
        /// </summary>
        private int startX, startY;//文本位置
        private string msg = String.Empty;
        private int SumHeight = 0;//计算当前执行动作到的文本位置，用于按钮定位
        /// <summary>
        /// Size of the visible text window in unscaled pixels. textBitmap starts at this size and
        /// only grows in height.
        /// </summary>
        private int _width, _height;
        /// <summary>
        /// Maps a picture number to the ViewportBitmap shown under that number. It is rebuilt from
        /// the command list on every paint and cleared afterwards.
        /// </summary>
        private Hashtable HalfTable;
        private ViewportBitmap vb;
        /// <summary>
        /// Holds HalfTable's keys, sorted, so that pictures draw lowest number first.
        /// </summary>
        private ArrayList list;
        private int XLocation = 0; //标记文本位置，用于绘制按钮时归位
        /// <summary>
        /// The speech bubble for the ShowText command being drawn. drawText writes the message into
        /// it, and dispose() releases it after the paint.
        /// </summary>
        private Bitmap bitShow;
        /// <summary>
        /// Shared command cursor. AnalyzeCommand moves it, and MakerTextDif reads commands[Index]
        /// to know which command it is drawing.
        /// </summary>
        private int Index = 0;
        private System.Windows.Forms.Timer timer1;
        /// <summary>
        /// Scale factor applied to the control size, the start position and most drawn image sizes.
        /// </summary>
        public float zoom = 1;
        /// <summary>
        /// Text margins inside the bubble. drawText starts text at x = intEdge[2] and y =
        /// intEdge[0]; [0] with [1] are checked against the bubble height, and [2] with [3] against
        /// its width.
        /// </summary>
        private int[] intEdge = new int[4] { 0, 0, 0, 0 };//边距
        /// <summary>
        /// Not read in the code shown.
        /// </summary>
        private int select = 0;
        private Image DifImage;//对话差分背景
        /// <summary>
        /// One image per choice button in the per-button choice mode of MakerTextDif. The list is
        /// index-aligned with the button parameters, and an entry is null when the button id is out
        /// of range.
        /// </summary>
        private List<Image> textDiffPics = new List<Image>();//对话差分的按钮图
        private Bitmap bitmap;
        private Font font;
        private string text = String.Empty;
        private bool isBack = false;//是否飞page,用于滚动条操作
        /// <summary>
        /// SumHeight as it was before the current command started, plus any vertical offset from a
        /// ShowText command. It is the value SumHeight is rewound to when isBack forces a redraw.
        /// </summary>
        private int sumheight = 0;
        private bool Moving = false;
        private int initlocation = 0;//初始被拖动坐标
        private int CurrentY = 0;
        /// <summary>
        /// Set by getTextDif when the command list ends in a DialogOption or EndDialog.
        /// AnalyzeCommand's EndDialog branch clears it and stops drawing.
        /// </summary>
        private bool isDiffEnd = false;
        private bool isButtonEvent = false;//是否触发过事件
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// strEdge must hold at least four integer strings, since each is parsed with
        /// Convert.ToInt32. The control's own size is the default image scaled by Zoom, while the
        /// text window keeps the unscaled size given by size.
        /// </summary>
        public LifeLineControl(List<EventCommand> commands, Point StartPosition,
            Bitmap bitmap, float Zoom, Bitmap dafaultBitmap, string[] strEdge, Size size)
        {
            // InitializeComponent runs first, so the Transparent BackColor set by InitParams
            // replaces the designer's ActiveCaption.
            InitializeComponent();
            InitParams();
            this.TalkBitmap = bitmap;
            this.StartPosition = StartPosition;
            XLocation = 0;
            SumHeight = 0;
            this.startX = (int)(StartPosition.X * Zoom);
            this.startY = (int)(StartPosition.Y * Zoom);
            this.commands = commands;
            zoom = Zoom;
            BackImage = dafaultBitmap;

            this.Width = (int)(BackImage.Width * zoom);
            this.Height = (int)(BackImage.Height * zoom);
            _width = size.Width;
            _height = size.Height;

            for (int i = 0; i < intEdge.Length; i++)
            {
                intEdge[i] = Convert.ToInt32(strEdge[i]);
            }

            // A bubble must leave room between its vertical margins. If top plus bottom is not
            // below TalkBitmap.Height, both are forced to half the height minus 5. Example: height
            // 40 with margins 25 and 20 gives 45, which is not below 40, so both become 15.
            if (!((intEdge[0] + intEdge[1]) < TalkBitmap.Height))
            {
                intEdge[0] = TalkBitmap.Height / 2 - 5;
                intEdge[1] = TalkBitmap.Height / 2 - 5;
            }
            // Same rule for the horizontal margins against TalkBitmap.Width.
            if (!((intEdge[2] + intEdge[3]) < TalkBitmap.Width))
            {
                intEdge[2] = TalkBitmap.Width / 2 - 5;
                intEdge[3] = TalkBitmap.Width / 2 - 5;
            }
            HalfTable = new Hashtable();
            // The message font uses the project's font name and size without zoom. The choice text
            // in MakerTextDif builds its own zoomed font instead.
            font = Font.FromLogFont(new Obvario.LogFont(TempVar.Pdata.System.FontName,
TempVar.Pdata.System.FontSize));
        }

        /// <summary>
        /// Paints in two passes: the picture layers straight onto the control, then the dialogue
        /// log through an offscreen bitmap, of which only the bottom window is shown.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pe)
        {
            g = pe.Graphics;
            //这次要重算Half
            Index = 0;
            // The picture state is rebuilt from the whole command list each paint, so the visible
            // layers reflect every show, remove and resize command in order.
            AnalyzeHalfCommand(this.commands);
            list = new ArrayList();
            foreach (int i in HalfTable.Keys)
            {
                list.Add(i);
            }
            list.Sort();//排序为了保证游戏中的按顺序绘制呀！！！
            foreach (int index in list)
            {
                vb = HalfTable[index] as ViewportBitmap;
                if (vb.getBitmap() != null)
                {
                    // Layer position and size are stored unscaled and multiplied by zoom only
                    // here, at draw time.
                    g.DrawImage(vb.getBitmap(), vb.x * zoom, vb.y * zoom, vb.width * zoom, vb.height * zoom);
                }
                if (vb != null)
                    vb.dispose();
            }
            if (HalfTable != null)
                HalfTable.Clear();
            if (list != null)
                list.Clear();

            // A fresh offscreen bitmap the size of the text window. AnalyzeCommand may replace it
            // with a taller one when the content overflows.
            textBitmap = new Bitmap(_width, _height);//图片
            g = Graphics.FromImage(textBitmap);//绘制文字
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

            //单独绘制文本框
            AnalyzeCommand(this.commands);
            // The source rectangle starts SumHeight - _height rows down once content is taller
            // than the window, so the newest lines stay visible. Example: _height 300 and
            // SumHeight 420 copies source rows 120 to 419.
            pe.Graphics.DrawImage(textBitmap, new Rectangle(startX, startY, _width, _height), 
                0, SumHeight > _height ? SumHeight - _height : 0, _width, _height,
                GraphicsUnit.Pixel);
            // Releases the bitmaps created during this paint; each paint creates new ones.
            dispose();
        }

        /// <summary>
        /// Disposes the per-paint bitmaps, checking each for null first.
        /// </summary>
        private void dispose()
        {
            if (textBitmap != null)
                textBitmap.Dispose();
            if (bitShow != null)
                bitShow.Dispose();
            if (bitmap != null)
                bitmap.Dispose();
        }

        /// <summary>
        /// Replays picture commands into HalfTable. Parameter[0] is the picture number, [1] is a
        /// path under the project's Graphics folder, and [3] and [4] give the position only when
        /// [2] is "0"; otherwise the picture sits at 0,0. Parameters are read from the commands
        /// field at the same index, which matches because OnPaint passes that field.
        /// </summary>
        private void AnalyzeHalfCommand(List<EventCommand> AllCommands)
        {
            for (int i = 0; i < AllCommands.Count; i++)
            {
                if (AllCommands[i].Code == EventCommand.EventID.ShowPicture)
                {
                    String[] picPath = AllCommands[i].Parameter[1].Split('\\');
                    // Pictures from the "Half" folder are added only when their number is still
                    // free, so the first show wins. Pictures from any other folder overwrite
                    // whatever holds that number.
                    if (picPath[0] == "Half")
                    {
                        if (!HalfTable.Contains(int.Parse(commands[i].Parameter[0])))
                            HalfTable.Add(int.Parse(commands[i].Parameter[0]),
                                 new ViewportBitmap((Bitmap)ImageClass.loadImage(TempVar.ProjectPath + "\\" + "Graphics\\" + commands[i].Parameter[1]),
                                 commands[i].Parameter[2] == "0" ? Convert.ToInt32(commands[i].Parameter[3]) : 0,
                                 commands[i].Parameter[2] == "0" ? Convert.ToInt32(commands[i].Parameter[4]) : 0));
                    }
                    else
                    {
                        HalfTable[int.Parse(commands[i].Parameter[0])] =
                            new ViewportBitmap((Bitmap)ImageClass.loadImage(TempVar.ProjectPath + "\\" + "Graphics\\" + commands[i].Parameter[1]),
                            commands[i].Parameter[2] == "0" ? Convert.ToInt32(commands[i].Parameter[3]) : 0,
                                 commands[i].Parameter[2] == "0" ? Convert.ToInt32(commands[i].Parameter[4]) : 0);
                    }
                    continue;
                }

                if (AllCommands[i].Code == EventCommand.EventID.RemovePicture)
                {
                    // Removing a number that is not present leaves the table unchanged, because
                    // Hashtable.Remove ignores missing keys.
                    int pictureNumber = int.Parse(commands[i].Parameter[0]);
                    HalfTable.Remove(pictureNumber);
                    continue;
                }

                if (AllCommands[i].Code == EventCommand.EventID.ResizePicture)
                {
                    int pictureNumber = int.Parse(commands[i].Parameter[0]);
                    // Resize reloads the image and sets the new position under the same number,
                    // adding the entry if the number was not present.
                    HalfTable[pictureNumber] = new ViewportBitmap(
                            (Bitmap)ImageClass.loadImage(TempVar.ProjectPath + "\\Graphics\\"
                            + commands[i].Parameter[1]), commands[i].Parameter[2] == "0" ?
                            Convert.ToInt32(commands[i].Parameter[3])
                            : 0, commands[i].Parameter[2] == "0" ?
                            Convert.ToInt32(commands[i].Parameter[4])
                            : 0);
                    continue;
                }
                if (AllCommands[i].Code == EventCommand.EventID.ShowORGAnimation)
                {
                    // An animation whose file is missing is skipped. An existing animation is
                    // added only when its number is free, using the action named in Parameter[14].
                    if (!System.IO.File.Exists(TempVar.ProjectPath + "\\" + "Graphics\\" + AllCommands[i].Parameter[1]))
                        continue;

                    if(!HalfTable.Contains(int.Parse(commands[i].Parameter[0])))
                    {
                        ORGAnimationFormat oAF = new ORGAnimationFormat(
                            TempVar.ProjectPath + "\\" + "Graphics\\" + AllCommands[i].Parameter[1]);
                        HalfTable.Add(int.Parse(commands[i].Parameter[0]),
                            new ViewportBitmap(ImageClass.GetAllActionImageFromOAF(oAF, AllCommands[i].Parameter[14].ToString()),
                            AllCommands[i].Parameter[2] == "0" ? Convert.ToInt32(AllCommands[i].Parameter[3]) : 0,
                            AllCommands[i].Parameter[2] == "0" ? Convert.ToInt32(AllCommands[i].Parameter[4]) : 0));
                    }
                }
            }
        }

        /// <summary>
        /// Walks the commands from a start index, drawing bubbles, buttons, choices and backgrounds
        /// onto textBitmap. Index advances only when the last drawing did not overflow.
        /// </summary>
        private void AnalyzeCommand(List<EventCommand> commands)
        {
            // getCommandCount gives the point just before the 15th dialogue-type command from the
            // end, or -1 when there are fewer than 15, in which case drawing starts at 0.
            Index = getCommandCount(commands, 0);
            Index = Index == -1 ? 0 : Index;
            for (; Index < commands.Count; )
            {
                // Snapshots the cursor before this command so an overflow can rewind SumHeight to
                // it.
                sumheight = this.SumHeight;
                // Keeps the current bitmap so that its content can be copied into a taller one if
                // this command overflows.
                Bitmap _textBitmap = textBitmap;
                if (commands[Index].Code == EventCommand.EventID.ShowText)
                {
                    msg = commands[Index].Parameter[2];
                    Size msgSize = GetMsgMaxWH(msg); //得出一块textbmp
                    // The bubble is built from TalkBitmap at the measured text size, using the
                    // margins.
                    bitShow = ImageClass.getPicCombin(TalkBitmap, msgSize, intEdge);
                    int x = 0;
                    int sumheight = 0;

                    // Optional Parameter[16] is comma-separated. A first field of 1 replaces the
                    // bubble with the UI image named before the '|' in the second field. A second
                    // field of the form name|1 applies an x offset from the third field and a
                    // vertical offset from the part of the fourth field before its '|'.
                    if (commands[Index].Parameter.Length > 16 &&
                        commands[Index].Parameter[16].Length > 0)
                    {
                        String[] _pars = commands[Index].Parameter[16].Split(',');
                        if (_pars.Length > 2)
                        {
                            String[] _side = _pars[1].Split('|');
                            if (_side.Length == 2 && Convert.ToInt32(_side[1]) == 1)
                            {
                                x = Convert.ToInt32(_pars[2]);
                                sumheight = Convert.ToInt32(_pars[3].Split('|')[0]);
                            }
                            if (Convert.ToInt32(_pars[0]) == 1)
                                bitShow = (Bitmap)ImageClass.SpeedLoadImage("UI", _side[0]);
                        }
                    }
                    // The vertical offset is added only on the first pass. During an overflow
                    // redraw, SumHeight has been rewound to sumheight, which already includes it.
                    if(!isBack)
                    {
                        this.sumheight += sumheight;
                        this.SumHeight += sumheight;
                    }
                    // A 30 by 30 blank stands in when no bubble image was produced, so drawing can
                    // still go ahead.
                    if (bitShow == null)
                        bitShow = new Bitmap(30, 30);
                    Graphics mG = Graphics.FromImage(bitShow);
                    // drawText advances SumHeight by the bubble height. this.sumheight still holds
                    // the value from before the call, so the bubble is drawn at the top of its own
                    // slot.
                    drawText(mG); 
                    g.DrawImage(bitShow, XLocation + x,
                       this.sumheight, bitShow.Width * zoom, bitShow.Height * zoom);
                }
                else if (commands[Index].Code == EventCommand.EventID.ShowButtonDialog)
                {
                    MakerButtonDif(commands[Index]);
                }
                else if (commands[Index].Code == EventCommand.EventID.ShowTextDialog
                    || commands[Index].Code == EventCommand.EventID.ShowTextDialogPro
                    || commands[Index].Code == EventCommand.EventID.ShowExtractTextDialog)
                {
                    // After drawing the choices, Index jumps to the position returned by
                    // getTextDif, so the commands inside the choice block are not drawn one by
                    // one. The jump is skipped while isBack is set so the command can be redrawn.
                    MakerTextDif();
                    if (!isBack)
                    {
                        int index1 = getTextDif(commands, Index);
                        if (index1 != -1)
                            Index = index1;
                    }
                }
                else if (commands[Index].Code == EventCommand.EventID.EndDialog)
                {
                    // An EndDialog jumps past the remaining branch in the same way. If getTextDif
                    // reports that the list ends in the block, drawing stops here.
                    int index1 = getTextDif(commands, Index);
                    if (index1 != -1)
                        Index = index1;
                    if (isDiffEnd)
                    {
                        isDiffEnd = false;
                        return;
                    }
                }
                else if (commands[Index].Code == EventCommand.EventID.ShowPicture)
                {
                    String[] picPath = commands[Index].Parameter[1].Split('\\');
                    // Only Background pictures are drawn into the log, at their unscaled position,
                    // and only when that position is not 0,0.
                    if (picPath[0] == "Background")
                    {
                        if (int.Parse(commands[Index].Parameter[3]) != 0 ||
                            int.Parse(commands[Index].Parameter[4]) != 0)
                        {
                            Bitmap image = (Bitmap)ImageClass.loadImage(TempVar.ProjectPath + "\\Graphics\\"
                                + commands[Index].Parameter[1]);
                            g.DrawImage(image, int.Parse(commands[Index].Parameter[3]),
                                int.Parse(commands[Index].Parameter[4]));
                        }
                    }
                }

                // On overflow, textBitmap is replaced with one whose height is the overflowing
                // SumHeight, the old content is copied in, and SumHeight is rewound. Index is not
                // advanced, so the same command redraws. Example: a bubble moving SumHeight from
                // 280 to 340 on a 300-high bitmap gives a 340-high bitmap; the redraw reaches 340
                // again, which is not over 340, so the loop moves on.
                if (isBack)
                {
                    textBitmap = new Bitmap(_width, SumHeight);//图片
                    SumHeight = sumheight;

                    g = System.Drawing.Graphics.FromImage(textBitmap);//绘制文字
                    g.DrawImage(_textBitmap, 0, 0, _textBitmap.Width, _textBitmap.Height);
                    g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                    g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                    if (_textBitmap != null)
                        _textBitmap.Dispose();
                }
                else
                    Index++;
            }
        }

        /// <summary>
        /// Scans backwards from the last command toward Index, never reaching Index itself,
        /// counting ShowText, button and choice-dialog commands until 15 are found. The index is
        /// decremented once more after the 15th match, so the result is one before it. Example:
        /// with 20 commands and the 15th match from the end at 5, it returns 4.
        /// </summary>
        private int getCommandCount(List<EventCommand> commands, int Index)
        {
            int index1 = commands.Count - 1;
            int count = 0;
            for (; index1 > Index && count < 15; )
            {
                if (commands[index1].Code == EventCommand.EventID.ShowText
                     || commands[index1].Code == EventCommand.EventID.ShowButtonDialog
                     || commands[index1].Code == EventCommand.EventID.ShowTextDialog
                     || commands[index1].Code == EventCommand.EventID.ShowTextDialogPro
                     || commands[index1].Code == EventCommand.EventID.ShowExtractTextDialog)
                {
                    count++;
                }
                index1--;
            }
            if (count >= 15)
                return index1;
            return -1;
        }

        /// <summary>
        /// 获取起始点到终点的Diff选项流程的索引(包含起始索引)
        /// </summary>
        /// <param name="startIndex"></param>
        /// <returns></returns>
        private int getTextDif(List<EventCommand> commands, int startIndex)
        {
            int index = startIndex + 1;
            int nowTextDifCount = 0, maxTextCount = 0;
            Hashtable difs = new Hashtable();
            for (; index < commands.Count - 1; index++)
            {
                if (commands[index].Code == EventCommand.EventID.DialogOption)
                {
                    return index;
                }
                if (commands[index].Code == EventCommand.EventID.EndDialog)
                {
                    nowTextDifCount++;
                    difs.Add(nowTextDifCount, index);
                }
            }
            if (commands[commands.Count - 1].Code == EventCommand.EventID.DialogOption
                || commands[commands.Count - 1].Code == EventCommand.EventID.EndDialog)//这个判断是为了快速跳转到末尾
            {
                if (difs.Count > 0)
                {
                    index = Convert.ToInt32(difs[1]);
                    isDiffEnd = true;
                    return index;
                }
                else if (difs.Count == 0)
                {
                    index = commands.Count - 1;
                    isDiffEnd = true;
                    return index;
                }
            }
            foreach (int key in difs.Keys)
            {
                maxTextCount = maxTextCount > key ? maxTextCount : key;
            }
            // Keys run from 1 to the count, so the largest key equals the count. The test passes
            // whenever at least one EndDialog was found.
            if (difs.Count >= maxTextCount && maxTextCount != 0)
                index = (int)difs[maxTextCount];
            else
                index = -1;
            return index;
        }

        private void InitParams()
        {
            this.BackColor = System.Drawing.Color.Transparent;
            // Caps one button dialog at 64 buttons.
            buttons = new ViewportBitmap[64];
        }

        /// <summary>
        /// Each parameter is "buttonIndex,x,y", where buttonIndex selects a project button whose
        /// NoneImage is loaded. Buttons are drawn below the current text, and SumHeight grows by
        /// the tallest button extent times zoom.
        /// </summary>
        public void MakerButtonDif(EventCommand em)
        {
            if (em == null)
                return;
            int index_1 = 0;
            Array.Clear(buttons, 0, buttons.Length);
            for (; index_1 < em.Parameter.Length; index_1++)
            {
                String[] buttonPar = em.Parameter[index_1].Split(',');
                int buttonIndex = Convert.ToInt32(buttonPar[0]);
                int x = Convert.ToInt32(buttonPar[1]);
                int y = Convert.ToInt32(buttonPar[2]);
                Bitmap bitmap = (Bitmap)ImageClass.SpeedLoadImage("Button",
                    TempVar.Pdata.System.Buttons[buttonIndex].NoneImage.name);
                // A button whose image fails to load leaves its slot null, and the drawing loop
                // skips it.
                if (bitmap == null)
                    continue;
                this.buttons[index_1] = new ViewportBitmap(
                    (Bitmap)ImageClass.SpeedLoadImage("Button",
                    TempVar.Pdata.System.Buttons[buttonIndex].NoneImage.name), x, y);
                this.buttons[index_1].openMove = true;
                this.buttons[index_1].CanChangeColor = false;
                this.buttons[index_1].ShowSelect = true;
            }
            // biggesty tracks the largest y + height among the drawn buttons, in unscaled pixels.
            int _x = 0, _y = 0, biggesty = 0;
            int height = 0;
            int _weight = 0;
            index_1 = 0;
            Bitmap lastBitmap = null;
            for (; index_1 < buttons.Length; index_1++)
            {
                ViewportBitmap vb = buttons[index_1];
                if (vb != null)
                {
                    _x = vb.x;
                    _y = vb.y;
                    lastBitmap = vb.getBitmap();
                    // Button positions are moved 4 px right and shifted down by the running
                    // height, so they sit below the text drawn so far. buttons is cleared on each
                    // call, so only this command's buttons are moved.
                    vb.x = _x + 4;
                    vb.y = SumHeight + _y;
                    vb.IsSelect = false;
                    biggesty = biggesty > _y + vb.height ? biggesty : _y + vb.height;
                    // The position is unscaled while the size is multiplied by zoom.
                    g.DrawImage(lastBitmap, vb.x, vb.y, lastBitmap.Width * zoom, lastBitmap.Height * zoom);
                    _weight += (int)(lastBitmap.Width * zoom + 4);
                    XLocation += (int)(lastBitmap.Width * zoom + 4);
                    height++;
                }
            }
            // Here lastBitmap is the last non-null button image, or null when none was
            // loaded; the height update is skipped when it is null.
            if (lastBitmap == null)
                return;
            // XLocation is advanced by each button's width plus 4, then wound back by the same
            // total, so it ends where it started.
            XLocation -= _weight;
            // Example: buttons at y 0 and y 10, each 40 high, give biggesty 50; at zoom 1.5,
            // SumHeight grows by 75.
            SumHeight += (int)(biggesty * zoom);
            // Signals AnalyzeCommand to grow the bitmap and redraw this command when the buttons
            // reach past its bottom.
            isBack = SumHeight > textBitmap.Height;
            isButtonEvent = true;
        }

        /// <summary>
        /// Draws the options of the choice command at Index, one below the other. In per-button
        /// mode each option uses its own button image; otherwise every option uses the shared
        /// DifImage. Each drawn option moves SumHeight down by its scaled height plus a fifth of
        /// that.
        /// </summary>
        private void MakerTextDif()
        {
            EventCommand em = commands[Index];
            if (em == null)
                return;
            if (em.Code == EventCommand.EventID.ShowTextDialog
                || em.Code == EventCommand.EventID.ShowTextDialogPro
                || em.Code == EventCommand.EventID.ShowExtractTextDialog)
            {
                // Per-button mode applies only to ShowExtractTextDialog with Parameter[14] set to
                // "1".
                bool isPlotTextDif = em.Code == EventCommand.EventID.ShowExtractTextDialog
                    && em.Parameter[14] == "1";
                //绘制图片
                List<String[]> buttonPars = new List<string[]>();
                if (isPlotTextDif)
                {
                    isButtonEvent = true;
                    //初始化数据用
                    textDiffPics.Clear();
                    buttonPars.Clear();

                    // Parameter[0] is the button count. When Parameter[4] is positive, one button
                    // is left out of the count.
                    int maxButton = Convert.ToInt32(em.Parameter[0]);
                    if (Convert.ToInt32(em.Parameter[4]) > 0)
                        maxButton--;//需要忽略停止演出按钮
                    for (int i = 0; i < maxButton; i++)
                    {
                        // Button settings sit at Parameter[17], [20], [23] and so on, three apart.
                        // Each is comma-separated as id, x, y, a center flag, then x and y text
                        // offsets.
                        buttonPars.Add(em.Parameter[(17 + 3 * i)].Split(','));
                        int buttonId = Convert.ToInt32(buttonPars[i][0]);
                        textDiffPics.Add(buttonId >= TempVar.Pdata.System.Buttons.Count ? null :
                        ImageClass.SpeedLoadImage("Button",
                        TempVar.Pdata.System.Buttons[buttonId].NoneImage.name));
                    }
                }
                else
                {
                    // Shared mode uses the button chosen by Talk.SelectPic. If that index is out
                    // of range or the image is missing, nothing is drawn and the method returns
                    // after marking isButtonEvent.
                    DifImage = TempVar.Pdata.System.Talk.SelectPic >=
                        TempVar.Pdata.System.Buttons.Count ? null : ImageClass.SpeedLoadImage("Button",
                        TempVar.Pdata.System.Buttons[TempVar.Pdata.System.Talk.SelectPic].NoneImage.name);
                    if (DifImage == null)
                    {
                        isButtonEvent = true;
                        return;
                    }
                }
                // Choice text is drawn at the project font size multiplied by zoom, truncated to
                // an int.
                Font _font = Font.FromLogFont(new Obvario.LogFont(
                TempVar.Pdata.System.FontName, (int)(TempVar.Pdata.System.FontSize * zoom)));
                String[] msgs = EventClass.getPlotDiffPars(em, false, false);
                int x, y;

                // An optional title image, named by Parameter[10], is drawn at Parameter[11] and
                // [12] when Parameter[9] is "1" on ShowExtractTextDialog.
                bool isOpenTitle = em.Code == EventCommand.EventID.ShowExtractTextDialog
                    && em.Parameter[9] == "1";
                if (isOpenTitle)
                {
                    Image tImage = ImageClass.SpeedLoadImage("UI", em.Parameter[10]);
                    if (tImage != null)
                    {
                        x = Convert.ToInt32(em.Parameter[11]);
                        y = Convert.ToInt32(em.Parameter[12]);
                        g.DrawImage(tImage, x, y, tImage.Width, tImage.Height);
                    }
                }
                if (isPlotTextDif)
                {
                    for (int i = 0; i < msgs.Length; i++)
                    {
                        String msg = msgs[i];
                        int x1 = Convert.ToInt32(buttonPars[i][1]), y1 = Convert.ToInt32(buttonPars[i][2]);
                        bool isCenter = buttonPars[i][3] == "1";
                        int _x1 = x1 + Convert.ToInt32(buttonPars[i][4]),
                            _y1 = y1 + Convert.ToInt32(buttonPars[i][5]);
                        String _msg = Game_Message.MsgVarToShow(msg);
                        Size textSize = ImageClass.getTextSize(g, _msg, _font);
                        // With the center flag set and an image present, the text offset is
                        // replaced by one that centers the text in the button.
                        if (isCenter && textDiffPics[i] != null)
                        {
                            _x1 = x1 + ((textDiffPics[i].Width - textSize.Width) / 2);
                            _y1 = y1 + ((textDiffPics[i].Height - textSize.Height) / 2);
                        }
                        if (textDiffPics[i] != null)
                        {
                            g.DrawImage(textDiffPics[i], XLocation,
                                this.SumHeight,
                                textDiffPics[i].Width * zoom, textDiffPics[i].Height * zoom);
                            Game_Message.drawTextFont(g, _msg, _font,
                                        Game_Message.StringToColor(TempVar.Pdata.System.FontColor_UI),
                                        new PointF(zoom * (textDiffPics[i].Width - textSize.Width) / 2,
                                             SumHeight + zoom * (textDiffPics[i].Height - textSize.Height) / 2), -1);

                            // Options without an image add no height. Example: a 50-high image at
                            // zoom 1 adds 50 + 10 = 60.
                            this.SumHeight += (int)(textDiffPics[i].Height * zoom
                                + zoom * textDiffPics[i].Height / 5); //记录对话框的高度及按钮最大间距
                        }
                    }
                }
                else
                {
                    int nowmaxheight = DifImage.Height / 4;
                    for (int i = 0; i < msgs.Length; i++)
                    {
                        String msg = msgs[i];

                        x = 0; y = 0;
                        // Pro and extract dialogs with Parameter[1] "0" take an offset from
                        // Parameter[2] and [3]. It applies horizontally to every option, and
                        // vertically to the first option only.
                        if ((em.Code == EventCommand.EventID.ShowTextDialogPro
                            || em.Code == EventCommand.EventID.ShowExtractTextDialog)
                            && em.Parameter[1] == "0")
                        {
                            x = int.Parse(em.Parameter[2]);
                            y = int.Parse(em.Parameter[3]);
                        }
                        String _msg = Game_Message.MsgVarToShow(msg);
                        Size textSize = ImageClass.getTextSize(g, _msg, _font);
                        SizeF _textSize = g.MeasureString(_msg, _font);
                        if (i == 0)
                        {
                            g.DrawImage(DifImage, XLocation + x,
                                this.SumHeight + y,
                                DifImage.Width * zoom, DifImage.Height * zoom);
                            Game_Message.drawTextFont(g, _msg, _font,
                                        Game_Message.StringToColor(TempVar.Pdata.System.FontColor_UI),
                                        new PointF(XLocation + (zoom * (DifImage.Width - textSize.Width) / 2) + x,
                                             SumHeight + (zoom * (DifImage.Height - textSize.Height) / 2) + y), -1);
                            // The first option also adds y to SumHeight, so the later options
                            // follow below the offset one.
                            this.SumHeight += (int)(DifImage.Height * zoom
                                + zoom * DifImage.Height / 5) + y; //记录对话框的高度及按钮最大间距
                        }
                        else
                        {
                            g.DrawImage(DifImage, XLocation + x,
                                this.SumHeight, DifImage.Width * zoom, DifImage.Height * zoom);
                            Game_Message.drawTextFont(g, _msg, _font,
                                        Game_Message.StringToColor(TempVar.Pdata.System.FontColor_UI),
                                        new PointF(XLocation + zoom * (DifImage.Width - textSize.Width) / 2 + x,
                                             SumHeight + zoom * (DifImage.Height - textSize.Height) / 2), -1);
                            this.SumHeight += (int)(DifImage.Height * zoom
                                + zoom * DifImage.Height / 5); //记录对话框的高度及按钮最大间距
                        }
                    }
                }
                // Overflow here makes AnalyzeCommand grow the bitmap and redraw the whole choice
                // command.
                isBack = SumHeight > textBitmap.Height;
                isButtonEvent = true;
            }
        }

        /// <summary>
        /// Builds BackBitmap from one of three sources and stretches it over the whole control.
        /// When Parameter[11] is "1" it is a generated image for the number Parameter[12] + 1; for
        /// ShowORGAnimation it is an animation file; otherwise it is an image file. If the
        /// animation file is missing, BackBitmap keeps its previous value.
        /// </summary>
        private void GetPicture(EventCommand ec)
        {
            if (ec.Parameter.Length > 11 && ec.Parameter[11] == "1")
            {
                BackBitmap = new ViewportBitmap(ImageClass.MakeStringImage(int.Parse(ec.Parameter[12]) + 1),
           ec.Parameter[2] == "0" ? Convert.ToInt32(ec.Parameter[3]) : 0,
           ec.Parameter[2] == "0" ? Convert.ToInt32(ec.Parameter[4]) : 0);
            }
            else
            {
                //若为OAF动画时
                if (ec.Code == EventCommand.EventID.ShowORGAnimation)
                {
                    if (System.IO.File.Exists(TempVar.ProjectPath + "\\" + "Graphics\\"
                        + ec.Parameter[1]))
                        BackBitmap = new ViewportBitmap(
                            ImageClass.GetAllActionImageFromOAF(new ORGAnimationFormat(
                            TempVar.ProjectPath + "\\" + "Graphics\\" + ec.Parameter[1]),
                            ec.Parameter[14].ToString()),
                            ec.Parameter[2] == "0" ? Convert.ToInt32(ec.Parameter[3]) : 0,
                            ec.Parameter[2] == "0" ? Convert.ToInt32(ec.Parameter[4]) : 0);
                }
                else
                {
                    BackBitmap = new ViewportBitmap((Bitmap)ImageClass.loadImage(TempVar.ProjectPath + "\\" + "Graphics\\"
                        + ec.Parameter[1]),
               ec.Parameter[2] == "0" ? Convert.ToInt32(ec.Parameter[3]) : 0,
               ec.Parameter[2] == "0" ? Convert.ToInt32(ec.Parameter[4]) : 0);
                }
            }
            g.DrawImage(BackBitmap.getBitmap(),
                0, 0,
                this.Width, this.Height);
        }

        /// <summary>
        /// Measures the text after textAnalysis. The width is the widest line and the height is the
        /// line count times the height of a reference glyph, plus 4. Example: "AB", char 200, then
        /// "C" gives width max(wA+wB, wC) and height 2h+4.
        /// </summary>
        private Size GetMsgMaxWH(String message)
        {
            SizeF msgSizeF = new SizeF();
            // textAnalysis may rewrite message, so measuring works on the text as it will be
            // drawn.
            Game_Message.textAnalysis(ref message);
            char[] chars = message.ToCharArray();
            Size charSize = ImageClass.getTextSize(g, "七", font);
            msgSizeF.Height = charSize.Height;
            Size msgSize = new Size();
            msgSize.Height = ImageClass.getTextSize(g, "七", font).Height;
            int maxWidth = 0;
            for (int i = 0; i < chars.Length; i++)
            {
                // message is trimmed by one character each step, so when a control character is
                // reached, textTotemp receives the text that follows it.
                message = message.Remove(0, 1);
                string text = chars[i].ToString();
                // Char 200 ends a line: the line's width is saved into maxWidth, and the height
                // grows by one line.
                if (chars[i] == 200)
                {
                    maxWidth = maxWidth < msgSize.Width ? msgSize.Width : maxWidth;
                    msgSize.Width = 0;
                    msgSize.Height += charSize.Height;
                    continue;
                }
                if (chars[i] == 201)
                {
                    string speed = Game_Message.textTotemp(ref message, "[", "]",
                        "\\[(?<1>([0-9]+))]");
                    // Chars 201 to 203 take a bracketed argument. The index skips the argument's
                    // length plus two positions, one for each bracket, so that text is not
                    // measured.
                    i += speed.Length + 2;
                    continue;
                }
                if (chars[i] == 202)
                {
                    string color = Game_Message.textTotemp(ref message, "[", "]",
                        "\\[(?<1>([0-9]+,[0-9]+,[0-9]+))]");
                    i += color.Length + 2;
                    continue;
                }
                if (chars[i] == 203)
                {
                    string font = Game_Message.textTotemp(ref message, "[", "]", 
                        "\\[(?<1>([0-9]+))]");
                    i += font.Length + 2;
                    continue;
                }
                // Chars 204 to 207 take no width.
                if (chars[i] == 204)
                {
                   continue;
                }
                if (chars[i] == 205)
                {
                    continue;
                }
                if (chars[i] == 206)
                {
                    continue;
                }
                if (chars[i] == 207)
                {
                    continue;
                }
                else
                    msgSize.Width += ImageClass.getTextSize(g, chars[i].ToString(), font).Width;
            }
            // The last line never hits char 200, so its width is compared here.
            msgSize.Width = Math.Max(maxWidth, msgSize.Width);
            msgSize.Height += 4;//我靠这个让有些变位的字完整
            return msgSize;
        }

        /// <summary>
        /// Writes msg into the bubble through the Graphics it receives, which hides the field g. It
        /// starts at the margin point and advances x by each character's measured width. Afterwards
        /// SumHeight grows by the scaled bubble height plus 5, and isBack reports overflow. If
        /// Pdata is null, it returns without drawing and without adding height.
        /// </summary>
        private void drawText(Graphics g)
        {
            if (TempVar.Pdata == null)
                return;
            // Works on a copy so that the msg field keeps the unprocessed text.
            text = (String)msg.Clone();
            Game_Message.textAnalysis(ref text);
            Size hight = TextRenderer.MeasureText(g, "七", font, new Size(0, 0), TextFormatFlags.NoPadding);
            SizeF _hight = g.MeasureString("七", font);
            Color color = Game_Message.StringToColor(TempVar.Pdata.System.FontColor_MSG);
            // _orgin keeps the left margin so that char 200 can return x to it.
            float orgin = intEdge[2], _orgin = orgin;
            int y = intEdge[0];
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                text = text.Remove(0, 1);
                String charStr = chars[i].ToString();
                // The padding-free width is measured again only when the character's MeasureString
                // width differs from the cached one, so runs of same-width glyphs share one
                // measurement.
                if (_hight.Width != g.MeasureString(charStr, font).Width)
                {
                    hight = TextRenderer.MeasureText(g, charStr, font, new Size(0, 0), TextFormatFlags.NoPadding);
                    _hight = g.MeasureString(charStr, font);
                }
                // Char 200 starts a new line one glyph height down, at the left margin.
                if (chars[i] == 200)
                {
                    y += hight.Height;
                    orgin = _orgin;
                    continue;
                }
                if (chars[i] == 201)
                {
                    string speed = Game_Message.textTotemp(ref text, "[", "]",
                        "\\[(?<1>([0-9]+))]");
                    i += speed.Length + 2;
                    continue;
                }
                // Char 202 carries an "r,g,b" argument that colors all following characters.
                if (chars[i] == 202)
                {
                    string _color = Game_Message.textTotemp(ref text, "[", "]", 
                        "\\[(?<1>([0-9]+,[0-9]+,[0-9]+))]");
                    color = Game_Message.StringToColor(_color);
                    i += _color.Length + 2;
                    continue;
                }
                if (chars[i] == 203)
                {
                    string _font = Game_Message.textTotemp(ref text, "[", "]", 
                        "\\[(?<1>([0-9]+))]");
                    i += _font.Length + 2;
                    continue;
                }
                if (chars[i] == 204)
                {
                    continue;
                }
                if (chars[i] == 205)
                {
                    continue;
                }
                if (chars[i] == 206)
                {
                    continue;
                }
                if (chars[i] == 207)
                {
                    continue;
                }
                else
                {
                    // Characters are drawn one at a time at unscaled positions inside the bubble,
                    // which is itself scaled when it is placed on the log.
                    Game_Message.drawTextFont(g, charStr, font, color,
                        new PointF(orgin, y),fontstyle:-1);
                    orgin += hight.Width; //记录下次起始点
                }
            }

            // The TalkBitmap check decides the increment, but the bubble's height is what gets
            // added.
            SumHeight += TalkBitmap != null ? (int)(bitShow.Height * zoom) + 5
                : (int)(hight.Height * zoom) + 5;
            //超出范围
            isBack = SumHeight > textBitmap.Height;
        }

        /// <summary>
        /// A right click is ignored. Other buttons set the drag flag, store the pointer's Y, and
        /// show the move cursor.
        /// </summary>
        private void LifeLineControl_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
                return;
            Moving = true;
            CurrentY = e.Y;
            this.Cursor = Cursors.SizeAll;
        }

        private void LifeLineControl_MouseMove(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Ends the drag and restores the default cursor.
        /// </summary>
        private void LifeLineControl_MouseUp(object sender, MouseEventArgs e)
        {
            Moving = false;
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Disposes the designer container, which owns the timer, when called with disposing set.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // LifeLineControl
            // 
            this.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.LifeLineControl_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.LifeLineControl_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.LifeLineControl_MouseUp);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }



        #endregion
    }
}
