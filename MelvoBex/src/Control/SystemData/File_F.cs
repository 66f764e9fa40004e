/*
 * Edits the save/load screen layout in a form and keeps a FileData object, the form's controls and
 * an on-canvas preview in step. init first builds ten random half-size scenes for thumbnails, then
 * the composite canvas, the close button, the viewport area and a grid of save slots, and then
 * copies the data into the controls. Each slot has a button, story name, date and thumbnail held
 * in parallel arrays indexed by slot. Mouse handlers hit-test these elements, drag them, and write
 * the new positions back to data and the spinners. Setters from the controls log the change,
 * rebuild or reposition elements, repaint and flag the project as changed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using MelvoBex.Dialog._2;
using DataStructure;
using MelvoBex.Game;
using MelvoBex.Root;

namespace MelvoBex.Control.SystemData
{
    /// <summary>
    /// Editing logic behind the save/load screen dialog. It owns every preview element and all
    /// coordinate conversion between the PictureBox and the screen-sized composite bitmap.
    /// </summary>
    public class File_F
    {
        //界面
        private File main;
        //数据
        private FileData data;
        //修改前的数据
        private FileData beforedata;
        //合成图
        private Bitmap bitmap;
        //背景
        private Image backImage;
        //存档限制区域
        private ViewportBitmap viewport;
        //关闭按钮
        private ViewportBitmap closeV;
        //存档按钮图
        private ViewportBitmap[] saveBtnsV;
        //剧情名
        private ViewportBitmap[] mapNameV;
        //日期
        private ViewportBitmap[] dateV;
        //缩略图
        private ViewportBitmap[] minPicV;

        /// <summary>
        /// Set while code writes to the form controls itself. Every public setter returns at once
        /// while it is true, and setApp skips flagging a change, so these writes are not treated as
        /// user edits.
        /// </summary>
        public bool isInit = false;
        /// <summary>
        /// Preview scale, PictureBox height divided by screen height. Mouse coordinates are divided
        /// by it to reach screen space.
        /// </summary>
        private float zoom = 1;
        /// <summary>
        /// Left margin, in PictureBox pixels, of the centred scaled composite. It is passed to
        /// every hit test and subtracted when resizing.
        /// </summary>
        private int d_x = 0;
        private int d_y = 0;
        /// <summary>
        /// Ten random half-screen scenes used as thumbnail content. Slots from index 10 onward
        /// reuse entry 0 (see getRandomBack).
        /// </summary>
        public Bitmap[] backImgs = new Bitmap[10];

        /// <summary>
        /// Prefix added to every log message written by this class.
        /// </summary>
        private string logName = "数据库设置-存档/读档-";

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="file">UI界面</param>
        /// <param name="fData">UI数据</param>
        public File_F(File file,FileData fData)
        {
            this.main = file;
            this.data = fData;
            // Deep copy, so that edits made through data cannot change the snapshot reNew
            // restores.
            beforedata = (FileData)ProjectClass.DeepCopy(main.beforeFileData);
        }

        /// <summary>
        /// 数据初始化
        /// </summary>
        public void init()
        {
            // The flag covers conInit's writes to the controls, so their change events don't feed
            // back into the setters.
            isInit = true;
            // Must come before ImageInit, because SaveBtnInit builds thumbnails from backImgs.
            setRandomBitmap();
            ImageInit();
            conInit();
            isInit = false;
        }

        /// <summary>
        /// 界面初始化
        /// </summary>
        private void conInit()
        {
            // The background's setText call passes -1 as its index. The button fields pass their
            // button index instead.
            main.txtBtnBackPic.setText("UI\\" + data.BackPic.name,true,-1);
            main.nudMaxSave.Value = (decimal)data.Max;
            main.chbShowName.Checked = data.IsMapName;
            main.nudNameX.Value = (decimal)data.Name_X;
            main.nudNameY.Value = (decimal)data.Name_Y;
            main.chbShowDate.Checked = data.IsDate;
            main.nudDateX.Value = (decimal)data.Date_X;
            main.nudDateY.Value = (decimal)data.Date_Y;
            main.chbShowPic.Checked = data.IsMinPic;
            main.nudPicX.Value = (decimal)data.Pic_X;
            main.nudPicY.Value = (decimal)data.Pic_Y;
            main.nudPicZoom.Value = (decimal)data.Zoom;
            // If the stored button index is past the end of the system button list, the field
            // shows an empty name but keeps the index.
            main.txtBtnSave.setText(data.BackButtonEx.Index >= SystemWin.systemData.Buttons.Count ? "" : SystemWin.systemData.Buttons[data.BackButtonEx.Index].Name, false, data.BackButtonEx.Index);
            main.txtBtnClose.setText(data.CloseButtonEx.Index >= SystemWin.systemData.Buttons.Count ? "" : SystemWin.systemData.Buttons[data.CloseButtonEx.Index].Name, false, data.CloseButtonEx.Index);
            main.nudCloseX.Value = (decimal)data.CloseButtonEx.X;
            main.nudCloseY.Value = (decimal)data.CloseButtonEx.Y;
            main.nudoX.Value = (decimal)data.Viewport.X;
            main.nudoY.Value = (decimal)data.Viewport.Y;
            main.nudWidth.Value = (decimal)data.Viewport.Width;
            main.nudHeight.Value = (decimal)data.Viewport.Height;
            main.nudMaxCol.Value = (decimal)data.Column;
            main.nudRowSpan.Value = (decimal)data.SpanRow;
            main.nudColSpan.Value = (decimal)data.SpanCol;
        }

        /// <summary>
        /// 图片初始化
        /// </summary>
        private void ImageInit()
        {
            // Example: a PictureBox 288 high over a 720-high screen gives zoom 0.4, so one screen
            // pixel is 0.4 preview pixels.
            zoom = (float)main.pictureBox1.Height / TempVar.Pdata.Screen_hash.Height;
            bitmap = new Bitmap(TempVar.Pdata.Screen_hash.Width,TempVar.Pdata.Screen_hash.Height);
            backImage = ImageClass.SpeedLoadImage("UI", data.BackPic.name);
            // makeViewport runs before SaveBtnInit because SaveBtnInit ends with a Refresh and
            // getBitmap reads viewport. setPost also adds the viewport offset to each slot.
            CloseBtnInit();
            makeViewport();
            SaveBtnInit();
        }

        /// <summary>
        /// 关闭按钮初始化
        /// </summary>
        private void CloseBtnInit()
        {
            // Loads the close button's normal-state image from the system button list. An index at
            // or past the list's end yields null.
            Bitmap close = data.CloseButtonEx.Index >= SystemWin.systemData.Buttons.Count ? null : (Bitmap)ImageClass.SpeedLoadImage("Button", SystemWin.systemData.Buttons[data.CloseButtonEx.Index].NoneImage.name);
            // With no image, closeV keeps its previous value, which is null on a first init. Every
            // later use checks for null.
            if (close != null)
            {
                closeV = new ViewportBitmap(close, data.CloseButtonEx.X,data.CloseButtonEx.Y);
                closeV.openMove = true;
            }
        }
        
        /// <summary>
        /// 存档按钮初始化
        /// </summary>
        private void SaveBtnInit()
        {
            // The same button image object is shared by every slot. A null image still creates
            // slot elements.
            Bitmap saveBtnImg = data.BackButtonEx.Index >= SystemWin.systemData.Buttons.Count ? null : (Bitmap)ImageClass.SpeedLoadImage("Button", SystemWin.systemData.Buttons[data.BackButtonEx.Index].NoneImage.name);
            // All four arrays are recreated here, so changing data.Max or the button discards the
            // old elements, including their selection state.
            saveBtnsV = new ViewportBitmap[data.Max];
            mapNameV = new ViewportBitmap[data.Max];
            dateV = new ViewportBitmap[data.Max];
            minPicV = new ViewportBitmap[data.Max];
            int l = 0;
            int r = 0;
            for (int i = 0; i < saveBtnsV.Length; i++)
            {
                // Grid layout by column counter l and row counter r. With Column 3, SpanCol 100
                // and SpanRow 50, slot 3 lands at BackButtonEx.X + 0 and BackButtonEx.Y + 50.
                // These positions are then replaced by setPost.
                int x = data.BackButtonEx.X + l * data.SpanCol;
                int y = data.BackButtonEx.Y + r * data.SpanRow;
                saveBtnsV[i] = new ViewportBitmap(saveBtnImg, x, y);
                l++;
                // Wraps to a new row after every Column slots. A Column value of 0 would make the
                // modulo throw.
                if (l % data.Column == 0)
                {
                    l = 0;
                    r++;
                }
                // Name and date elements are only created when their show flags are on. Otherwise
                // their slots stay null.
                btnContentInit(i);
            }
            // Thumbnails are always created, whatever IsMinPic is. Visibility is handled later by
            // the flag checks.
            MinPicI();
            // Moves the slots to their final positions, which include the viewport offset, and
            // then places the contents of each slot.
            setPost();
            main.pictureBox1.Refresh();
        }

        /// <summary>
        /// 初始每个存档按钮上的显示内容
        /// </summary>
        /// <param name="index"></param>
        private void btnContentInit(int index)
        {
            mapNameVInit(index);
            dateVInit(index);
        }

        /// <summary>
        /// 初始化剧情名
        /// </summary>
        /// <param name="index"></param>
        private void mapNameVInit(int index)
        {
            if (data.IsMapName)
            {
                // Every slot shows the same sample text: the name of the first entry in the story
                // tree.
                mapNameV[index] = new ViewportBitmap(
                    DrawTextToViewportBitmap(TempVar.Pdata.Story_tree.List[0].Name, Game_Message.StringToColor(TempVar.Pdata.System.FontColor_UI)),0,0);
                mapNameV[index].openMove = true;
            }
        }
        
        /// <summary>
        /// 初始化时间
        /// </summary>
        /// <param name="index"></param>
        private void dateVInit(int index)
        {
            if (data.IsDate)
            {
                // Every slot shows this fixed sample date text.
                dateV[index] = new ViewportBitmap(
                    DrawTextToViewportBitmap("2012/12/21 11:11",Game_Message.StringToColor(TempVar.Pdata.System.FontColor_UI)), 0, 0);
                dateV[index].openMove = true;
            }
        }
        
        /// <summary>
        /// 生成随机背景
        /// </summary>
        private void setRandomBitmap()
        {
            // Fills all ten entries at init. Each call draws new random pictures, so a re-init
            // changes the thumbnails.
            for (int i = 0; i < backImgs.Length; i++)
            {
                backImgs[i] = getRandomPic();
            }
        }

        /// <summary>
        /// 生成单张
        /// </summary>
        /// <returns></returns>
        private Bitmap getRandomPic()
        {
            // The canvas is half the screen size, and the pictures below are also drawn at half
            // size, so the scene matches a full screen scaled by 0.5.
            Bitmap b = new Bitmap(TempVar.Pdata.Screen_hash.Width / 2, TempVar.Pdata.Screen_hash.Height / 2);
            Image back = ImageClass.FromRandPic("Background");
            Image half = ImageClass.FromRandPic("Half");
            Graphics g = Graphics.FromImage(b);
            if(back != null) g.DrawImage(back, 0, 0, back.Width/2, back.Height/2);
            // Centres the half-body image and aligns it to the bottom. Example: on a 640x360
            // canvas, a 400x600 image drawn at 200x300 goes to x = 220, y = 60.
            if (half != null) g.DrawImage(half, (b.Width - half.Width / 2) / 2, b.Height - half.Height / 2, half.Width / 2, half.Height / 2);
            g.Dispose();
            return b;
        }

        /// <summary>
        /// 从集合中挑选一张图
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        private Bitmap getRandomBack(int index)
        {
            // Indexes past the ten stored scenes fall back to scene 0. With data.Max at 12, slots
            // 10 and 11 show the same picture as slot 0.
            if (index >= backImgs.Length)
                index = 0;
            return backImgs[index];
        }

        /// <summary>
        /// 初始化一个缩略图
        /// </summary>
        /// <param name="index"></param>
        private void MinPicInit(int index)
        {
            minPicV[index] = new ViewportBitmap
                (getRandomBack(index),0,0);
            // The size passed is twice data.Zoom, and updateZoom halves it back. The half-size
            // source picture makes Zoom a percent of the full screen.
            minPicV[index].setWH(data.Zoom * 2, data.Zoom * 2);
            minPicV[index].openSize = true;
            minPicV[index].openMove = true;
            // Thumbnails are marked movable and resizable here. setPicPost later ties both to
            // IsMinPic.
            minPicV[index].IsGeometric = true;
        }

        /// <summary>
        /// 初始化所有缩略图
        /// </summary>
        private void MinPicI()
        {
            // Covers slots 0 to data.Max-1, which matches the array length set in SaveBtnInit.
            for (int i = 0; i < data.Max; i++)
            {
                MinPicInit(i);
            }
        }

        /// <summary>
        /// 把字符串转换成图片
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="c"></param>
        /// <returns></returns>
        public Bitmap DrawTextToViewportBitmap(string msg, Color c)
        {
            // Draws the text with the project's corrected font, measured on a Graphics from the
            // PictureBox, in the UI font colour from the project system settings.
            Font f = ProjectClass.getCorrectFont(true);
            return ImageClass.DrawTextToViewportBitmap(
                main.pictureBox1.CreateGraphics(), msg, f, Game_Message.StringToColor(TempVar.Pdata.System.FontColor_UI));
        }

        /// <summary>
        /// 初始化放置存档按钮的限制区域
        /// </summary>
        public void makeViewport()
        {
            // Clamps the width and height to at least 1, because a Bitmap cannot be created with
            // zero or negative size. The clamped values are also written back into data.
            if (data.Viewport.Width <= 0) data.Viewport.Width = 1;
            if (data.Viewport.Height <= 0) data.Viewport.Height = 1;
            Bitmap ev = new Bitmap(data.Viewport.Width, data.Viewport.Height);
            Graphics g = Graphics.FromImage(ev);
            // Translucent fill that marks the viewport area in the editor. It is only drawn when
            // getBitmap is called with isDrawV true.
            g.FillRectangle(new SolidBrush(Color.FromArgb(150, 255, 250, 160)), new Rectangle(0,0,ev.Width,ev.Height));
            g.Dispose();
            // The viewport is dragged and resized as one element. updateViewport copies its x, y,
            // width and height back into data.
            viewport = new ViewportBitmap(ev, data.Viewport.X, data.Viewport.Y);
            viewport.openMove = true;
            viewport.openSize = true;
        }

        /// <summary>
        /// 把界面所有的东西画在PictureBox上
        /// </summary>
        public void DrawAll(Graphics g)
        {
            // Rebuilds the editing composite, with the viewport fill and free-standing elements,
            // before it is scaled into the PictureBox.
            getBitmap(true);

            // Below, d_x centres the scaled composite horizontally. Example: a 512-wide PictureBox
            // and a 1280-wide bitmap at zoom 0.4 give d_x = 0. The mouse handlers depend on this
            // value.
            if (bitmap == null) return;

            //ここから実際に描画する
            d_x = (main.pictureBox1.Width - (int)(bitmap.Width * zoom)) / 2;
            d_y = (main.pictureBox1.Height - bitmap.Height) / 2;

            //背景
            g.DrawImage(bitmap, d_x, 0, bitmap.Width * zoom, bitmap.Height * zoom);
            // Translucent strips fill the unused margins on each side of the scaled composite.
            // Both strips are d_x wide.
            g.FillRectangle(new SolidBrush(Color.FromArgb(150, 255, 150, 60)), new Rectangle(0, 0, d_x, main.pictureBox1.Height));
            g.FillRectangle(new SolidBrush(Color.FromArgb(150, 255, 150, 60)), new Rectangle(d_x + (int)(bitmap.Width * zoom), 0, d_x, main.pictureBox1.Height));

            //セーフラインの描画
            if (Dialog._5.ToolSet.SafeLineRatio == "16:9")
            {
                // Fixed guide rectangles chosen by the tool's safe-line ratio setting. Any other
                // setting value draws no guide.
                g.DrawRectangle(new Pen(Color.White, 1f), new Rectangle(0, 0, 512, 287));
            }
            else if (Dialog._5.ToolSet.SafeLineRatio == "4:3")
            {
                g.DrawRectangle(new Pen(Color.White, 1f), new Rectangle(64, 0, 386, 287));
            }
            else if (Dialog._5.ToolSet.SafeLineRatio == "9:16")
            {
                g.DrawRectangle(new Pen(Color.White, 1f), new Rectangle(176, 0, 163, 287));
            }
        }

        /// <summary>
        /// 得到最终产生的图片
        /// </summary>
        /// <returns></returns>
        public Bitmap getBitmap(bool isDrawV)
        {
            // bitmap is created in ImageInit, so calls made before init produce nothing.
            if (bitmap == null) return null;
            Graphics g = Graphics.FromImage(bitmap);
            // The same bitmap is cleared and redrawn on every call. The returned object is this
            // shared field, not a fresh image.
            g.Clear(Color.Transparent);

            //绘制背景
            if (backImage != null) g.DrawImage(backImage, 0, 0, backImage.Width, backImage.Height);
            //绘制关闭按钮
            if (closeV != null) closeV.draw(g, 0, 0, 0, 0);

            // 绘制可移动区域
            if (isDrawV)
            {
                // Drawn before the clip is set, so the viewport's own fill is not cut. Everything
                // after the clip is limited to the viewport rectangle.
                viewport.draw(g, 0, 0, 0, 0);
            }
            //之后的内容只绘制在限制区域内
            g.Clip = new Region(viewport.getRect(1f, 0, 0));
            // Editing mode draws each element at its own absolute position. The preview branch
            // below instead draws each slot's contents inside its button.
            if (isDrawV)
            {
                //绘制存档按钮
                for (int i = 0; i < saveBtnsV.Length; i++)
                {
                    if (saveBtnsV[i] == null) continue;
                    saveBtnsV[i].draw(g, 0, 0, 0, 0);
                }
                //描绘缩略图
                for (int i = 0; i < minPicV.Length; i++)
                {
                    if (!data.IsMinPic) continue;
                    if (minPicV[i] == null) continue;
                    minPicV[i].draw(g, 0,0,0,0);
                }
                //描绘剧情名
                for (int i = 0; i < mapNameV.Length; i++)
                {
                    if (!data.IsMapName) continue;
                    if (mapNameV[i] == null) continue;
                    mapNameV[i].draw(g, 0, 0, 0, 0);
                }
                //描绘日期
                for (int i = 0; i < dateV.Length; i++)
                {
                    if (!data.IsDate) continue;
                    if (dateV[i] == null) continue;
                    dateV[i].draw(g, 0, 0, 0, 0);
                }
            }
            else
            {
                //放按钮，按钮里放剧情名，日期，缩略图
                //绘制存档按钮
                for (int i = 0; i < saveBtnsV.Length; i++)
                {
                    if (saveBtnsV[i] == null) continue;
                    Bitmap b = saveBtnsV[i].getBitmap();
                    if (b == null) continue;
                    // Per-slot scratch canvas the size of the button. Contents placed outside the
                    // button area are cut off.
                    Bitmap b0 = new Bitmap(b.Width, b.Height);
                    Graphics g0 = Graphics.FromImage(b0);
                    g0.Clip = new Region(new Rectangle(0,0,b0.Width,b0.Height));
                    g0.DrawImage(b,0,0,b.Width, b.Height);
                    //描绘缩略图
                    if (data.IsMinPic && minPicV[i] != null)
                    {
                        // The thumbnail size in the preview is the screen size scaled by Zoom
                        // percent. Example: a 1280-wide screen at Zoom 20 gives 256 pixels.
                        float width = TempVar.Pdata.Screen_hash.Width * (data.Zoom/(float)100);
                        float height = TempVar.Pdata.Screen_hash.Height * (data.Zoom / (float)100);
                        // Name, date and thumbnail are placed at their data offsets relative to
                        // the button's top-left. These are the same offsets setNamePost,
                        // setDatePost and setPicPost add to the button position.
                        g0.DrawImage(minPicV[i].getBitmap(), data.Pic_X, data.Pic_Y, width, height);
                    }
                    //描绘剧情名
                    if (data.IsMapName && mapNameV[i] != null)
                    {
                        g0.DrawImage(
                            mapNameV[i].getBitmap(), data.Name_X, data.Name_Y);
                    }
                    //描绘日期
                    if (data.IsDate && dateV[i] != null)
                    {
                        g0.DrawImage(
                            dateV[i].getBitmap(), data.Date_X, data.Date_Y);
                    }
                    // The finished slot is drawn at the button's absolute position. The viewport
                    // clip on g still applies.
                    g.DrawImage(b0, saveBtnsV[i].x, saveBtnsV[i].y, b0.Width, b0.Height);
                    g0.Dispose();
                    b0.Dispose();
                }
            }
            g.Dispose();
            // Returns the shared field; makePreviewPic draws it onto its own canvas.
            return bitmap;
        }

        /// <summary>
        /// 生成存档按钮产生的图片上的内容的坐标
        /// </summary>
        public void setPost()
        {
            // Repeats SaveBtnInit's grid walk but adds the viewport origin. Example: viewport at
            // (40, 60), BackButtonEx at (10, 0) and SpanCol 100 put slot 1 at x = 150, y = 60.
            int l = 0;
            int r = 0;
            for (int i = 0; i < saveBtnsV.Length; i++)
            {
                int x = data.BackButtonEx.X + data.Viewport.X + l * data.SpanCol;
                int y = data.BackButtonEx.Y + data.Viewport.Y + r * data.SpanRow;
                if (saveBtnsV[i] != null) saveBtnsV[i].setXY(x,y,1,0,0);
                l++;
                if (l % data.Column == 0)
                {
                    l = 0;
                    r++;
                }
            }
            // Content positions are computed from the button positions set above, so these calls
            // must come after the loop.
            setNamePost();
            setDatePost();
            setPicPost();
        }
        
        /// <summary>
        /// 剧情名的坐标(按钮位置+剧情名自己坐标)
        /// </summary>
        private void setNamePost()
        {
            for (int i = 0; i < mapNameV.Length; i++)
            {
                if (mapNameV[i] == null) continue;
                // The name's absolute position is the button position plus Name_X/Name_Y. When
                // names are hidden the position is left unchanged.
                if(data.IsMapName) mapNameV[i].setXY(
                    data.Name_X + saveBtnsV[i].x,
                    data.Name_Y + saveBtnsV[i].y, 1, 0, 0);
                // Hidden names cannot be dragged.
                mapNameV[i].openMove = data.IsMapName;
            }
        }
        
        /// <summary>
        /// 时间的坐标(按钮位置+时间自己坐标)
        /// </summary>
        private void setDatePost()
        {
            for (int i = 0; i < dateV.Length; i++)
            {
                if (dateV[i] == null) continue;
                // Same rule as for names: the date's position is the button position plus
                // Date_X/Date_Y.
                if (data.IsDate) dateV[i].setXY(
                    data.Date_X + saveBtnsV[i].x,
                    data.Date_Y + saveBtnsV[i].y, 1, 0, 0);
                dateV[i].openMove = data.IsDate;
            }
        }
        
        /// <summary>
        /// 缩略图的坐标(按钮位置+缩略图自己坐标)
        /// </summary>
        private void setPicPost()
        {
            for (int i = 0; i < minPicV.Length; i++)
            {
                if (minPicV[i] == null) continue;
                // Thumbnail position is the button position plus Pic_X/Pic_Y. Hiding thumbnails
                // also blocks moving and resizing them.
                if(data.IsMinPic) minPicV[i].setXY(
                    data.Pic_X + saveBtnsV[i].x,
                    data.Pic_Y + saveBtnsV[i].y, 1, 0, 0);
                minPicV[i].openMove = data.IsMinPic;
                minPicV[i].openSize = data.IsMinPic;
            }
        }

        /// <summary>
        /// 鼠标按下时处理
        /// </summary>
        /// <param name="pb">PictureBox</param>
        /// <param name="e">鼠标坐标</param>
        public void mouseDown(PictureBox pb, MouseEventArgs e)
        {
            // Clears earlier selections first, so at most one element ends up selected by this
            // press.
            clearSelect();
            // Hit-tests in priority order: names, dates, thumbnails, viewport, then close button.
            // The first hit logs a drag start and stops the search, so text over a thumbnail wins.
            for (int i = 0; i < mapNameV.Length; i++)
            {
                if (mapNameV[i] == null) continue;
                if (mapNameV[i].MouseClick(pb, e, zoom, true,
                    data.Name_X, data.Name_Y, true, d_x,0))
                {
                    LogClass.AddLog(LogClass.操作类型.鼠标按下, "存档剧情名拖拽", logName + "拖拽开始");
                    return;
                }
            }
            for (int i = 0; i < dateV.Length; i++)
            {
                if (dateV[i] == null) continue;
                if (dateV[i].MouseClick(pb, e, zoom, true,
                    data.Date_X, data.Date_Y, true, d_x, 0))
                {
                    LogClass.AddLog(LogClass.操作类型.鼠标按下, "存档日期拖拽", logName + "拖拽开始");
                    return;
                }
            }
            for (int i = 0; i < minPicV.Length; i++)
            {
                if (minPicV[i] == null) continue;
                if (minPicV[i].MouseClick(pb, e, zoom, false,
                    data.Pic_X, data.Pic_Y, true, d_x, 0))
                {
                    LogClass.AddLog(LogClass.操作类型.鼠标按下, "存档缩略图拖拽", logName + "拖拽开始");
                    return;
                }
            }
            // Elements inside the viewport were already tested, so only a press on empty viewport
            // space selects the area itself.
            if (viewport.MouseClick(pb, e, zoom, false, 0, 0, true, d_x, 0))
            {
                LogClass.AddLog(LogClass.操作类型.鼠标按下, "存档限制区域拖拽", logName + "拖拽开始");
            }
            else
            {
                if (closeV == null) return;
                if (closeV.MouseClick(pb, e, zoom, false, 0, 0, true, d_x, 0))
                    LogClass.AddLog(LogClass.操作类型.鼠标按下, "存档关闭按钮拖拽", logName + "拖拽开始");
            }
        }

        /// <summary>
        /// 鼠标移动时处理
        /// </summary>
        /// <param name="pb">PictureBox</param>
        /// <param name="e">鼠标坐标</param>
        public void mouseMove(PictureBox pb, MouseEventArgs e)
        {
            // Moves the first element that reports an active drag and syncs its data through the
            // matching update handler. The order matches mouseDown.
            for (int i = 0; i < mapNameV.Length; i++)
            {
                if (mapNameV[i] == null) continue;
                if (mapNameV[i].MouseMoveIng(pb, e, zoom,d_x,0))
                {
                    updateName(i);
                    return;
                }
            }
            for (int i = 0; i < dateV.Length; i++)
            {
                if (dateV[i] == null) continue;
                if (dateV[i].MouseMoveIng(pb, e, zoom, d_x, 0))
                {
                    updateDate(i);
                    return;
                }
            }
            for (int i = 0; i < minPicV.Length; i++)
            {
                if (minPicV[i] == null) continue;
                if (minPicV[i].MouseMoveIng(pb, e, zoom, d_x, 0))
                {
                    updateMinPic(i);
                    return;
                }
            }
            // The viewport and close button are only reached when no slot content is being
            // dragged.
            if (viewport!=null&&viewport.MouseMoveIng(pb, e, zoom, d_x, 0))
            {
                updateViewport();
            }
            else if (closeV!=null&&closeV.MouseMoveIng(pb, e, zoom, d_x, 0)) updateClose();
        }

        /// <summary>
        /// 鼠标抬起时的处理
        /// </summary>
        /// <param name="pb">PictureBox</param>
        public void mouseUp(PictureBox pb)
        {
            // Releases every element, not only the one dragged, so no drag state survives the
            // button release.
            for (int i = 0; i < mapNameV.Length; i++)
            {
                if (mapNameV[i] == null) continue;
                mapNameV[i].MouseUp(pb);
            }
            for (int i = 0; i < dateV.Length; i++)
            {
                if (dateV[i] == null) continue;
                dateV[i].MouseUp(pb);
            }
            for (int i = 0; i < minPicV.Length; i++)
            {
                if (minPicV[i] == null) continue;
                minPicV[i].MouseUp(pb);
            }
            viewport.MouseUp(pb);
            if (closeV != null) closeV.MouseUp(pb);
            // Logs a drag end on every release, even when nothing was being dragged.
            LogClass.AddLog(LogClass.操作类型.鼠标抬起, "存档设置拖拽", logName + "拖拽结束");
        }

        /// <summary>
        /// 取消当前选择
        /// </summary>
        private void clearSelect()
        {
            // Each array is checked for null, so this can run before SaveBtnInit has built the
            // arrays.
            if (mapNameV != null)
            {
                for (int i = 0; i < mapNameV.Length; i++)
                {
                    if (mapNameV[i] == null) continue;
                    mapNameV[i].IsSelect = false;
                    mapNameV[i].CanMove = false;
                }
            }
            if (dateV != null)
            {
                for (int i = 0; i < dateV.Length; i++)
                {
                    if (dateV[i] == null) continue;
                    dateV[i].IsSelect = false;
                    dateV[i].CanMove = false;
                }
            }
            if (minPicV != null)
            {
                for (int i = 0; i < minPicV.Length; i++)
                {
                    if (minPicV[i] == null) continue;
                    minPicV[i].IsSelect = false;
                    minPicV[i].CanMove = false;
                }
            }
            if (viewport!=null)
            {
                viewport.IsSelect = false;
                viewport.CanMove = false;
            }
            if (closeV!=null)
            {
                closeV.IsSelect = false;
                closeV.CanMove = false;
            }
        }

        #region 变换
        /// <summary>
        /// 从左上角变换缩略图
        /// </summary>
        /// <param name="index">缩略图序号</param>
        /// <param name="e">鼠标坐标</param>
        private void setLTvp(int index, MouseEventArgs e)
        {
            // Resizes all thumbnails from the top-left corner, keeping the bottom-right corner
            // fixed in slot-relative terms.
            ViewportBitmap v = minPicV[index];

            // Mouse position in screen space, adjusted by the offset recorded when the drag
            // started (tempX2 - tempX1).
            int tempX = v.tempX2 - v.tempX1 + (int)(e.X / zoom);
            int tempY = v.tempY2 - v.tempY1 + (int)(e.Y / zoom);
            // Current thumbnail offset from its slot's button, the same kind of value as
            // Pic_X/Pic_Y.
            int x1 = v.x - saveBtnsV[index].x;
            int y1 = v.y - saveBtnsV[index].y;
            int width = v.width;
            int height = v.height;
            isInit = true;
            // Moving the left edge left grows the width by the same amount. Example: width 200,
            // offset 50 and pointer at 40 give width 210.
            v.width = v.width + x1 - tempX;
            v.height = v.height + y1 - tempY;
            updateZoom(v);
            // The offset shifts by the size change, so the right edge stays put. In that example,
            // Pic_X becomes 50 - 10 = 40.
            main.nudPicX.Value = data.Pic_X = x1 - (v.width - width);
            main.nudPicY.Value = data.Pic_Y = y1 - (v.height - height);
            isInit = false;
            main.pictureBox1.Refresh();
        }

        /// <summary>
        /// 从右上角变换缩略图
        /// </summary>
        /// <param name="index"></param>
        /// <param name="e"></param>
        private void setRTvb(int index, MouseEventArgs e)
        {
            // Top-right resize: the width follows the pointer directly, while the height and Pic_Y
            // follow the top-left rule.
            ViewportBitmap v = minPicV[index];

            int tempY = v.tempY2 - v.tempY1 + (int)(e.Y / zoom);
            int y1 = v.y - saveBtnsV[index].y;
            isInit = true;
            int height = v.height;
            // Converts the pointer to screen space by dividing by zoom and removing the left
            // margin. The width is the distance from the thumbnail's left edge.
            v.width = (int)(e.X / zoom) - v.x-(int)(d_x/zoom);
            v.height = v.height + y1 - tempY;
            updateZoom(v);
            main.nudPicY.Value = data.Pic_Y = y1 - (v.height - height);
            isInit = false;
            main.pictureBox1.Refresh();
        }

        /// <summary>
        /// 变换
        /// </summary>
        /// <param name="index"></param>
        /// <param name="e"></param>
        private void setLBvb(int index, MouseEventArgs e)
        {
            // Bottom-left resize: the width and Pic_X follow the top-left rule, and the height
            // runs from the top edge to the pointer.
            ViewportBitmap v = minPicV[index];
            int tempX = v.tempX2 - v.tempX1 + (int)(e.X / zoom);
            int x1 = v.x - saveBtnsV[index].x;
            isInit = true;
            int width = v.width;
            v.width = v.width + x1 - tempX;
            v.height = (int)(e.Y / zoom)- v.y;
            updateZoom(v);
            main.nudPicX.Value = data.Pic_X = x1 - (v.width - width);
            isInit = false;
            main.pictureBox1.Refresh();
        }

        /// <summary>
        /// 变换
        /// </summary>
        /// <param name="index"></param>
        /// <param name="e"></param>
        private void setRBvp(int index, MouseEventArgs e)
        {
            // Bottom-right resize: both sizes follow the pointer, and the offsets do not change.
            ViewportBitmap v = minPicV[index];
            isInit = true;
            v.width = (int)(e.X / zoom) - v.x - (int)(d_x / zoom);
            v.height = (int)(e.Y / zoom) - v.y;
            updateZoom(v);
            isInit = false;
            main.pictureBox1.Refresh();
        }

        /// <summary>
        /// 更改缩略图缩放率
        /// </summary>
        /// <param name="vb"></param>
        private void updateZoom(ViewportBitmap vb)
        {
            int i;
            // The width as a percent of the half-size source picture. Example: a width of 256 over
            // a 640-wide source gives 40.
            i = i = (int)(vb.width * 100f / vb.getBitmap().Width);

            // Copies the new size to every thumbnail, so all slots stay the same size.
            for (int j = 0; j < data.Max; j++)
            {
                if (minPicV[j] == null) continue;
                minPicV[j].width = vb.width;
                minPicV[j].height = vb.height;
            }
            // Halving turns the percent of a half-size picture into a percent of the full screen.
            // The example's 40 becomes a Zoom of 20, which the preview draws as 1280 × 0.2 = 256
            // wide.
            main.nudPicZoom.Value = data.Zoom = i / 2;
        }
        #endregion

        #region 数值变化
        /// <summary>
        /// 剧情名坐标改变时的处理
        /// </summary>
        /// <param name="index"></param>
        private void updateName(int index)
        {
            // The flag stops the spinner writes below from re-entering setNameXY.
            isInit = true;
            // Takes the dragged element's x and y as the new name offset, writing them to both
            // data and the spinners.
            main.nudNameX.Value = data.Name_X = mapNameV[index].x;
            main.nudNameY.Value = data.Name_Y = mapNameV[index].y;
            // Re-derives every slot's name position from the shared offset, so all slots follow
            // the dragged one.
            setNamePost();
            isInit = false;
            main.pictureBox1.Refresh();
            setApp();
        }
        
        /// <summary>
        /// 现在时间坐标改变时的处理
        /// </summary>
        /// <param name="index"></param>
        private void updateDate(int index)
        {
            // Same pattern for dates: the flag guards the spinner writes, and setDatePost moves
            // every slot to match.
            isInit = true;
            main.nudDateX.Value = data.Date_X = dateV[index].x;
            main.nudDateY.Value = data.Date_Y = dateV[index].y;
            setDatePost();
            isInit = false;
            main.pictureBox1.Refresh();
            setApp();
        }
        
        /// <summary>
        /// 缩略图坐标改变时的处理
        /// </summary>
        /// <param name="index"></param>
        private void updateMinPic(int index)
        {
            isInit = true;
            // When isMove is any value other than 9, the thumbnail's current size is pushed to all
            // slots and Zoom is recomputed before the offset is stored.
            if(minPicV[index].isMove != 9) updateZoom(minPicV[index]);
            // The offset is the thumbnail position minus its own slot's button position, so any
            // slot can be dragged to set the shared value.
            main.nudPicX.Value = data.Pic_X = minPicV[index].x - saveBtnsV[index].x;
            main.nudPicY.Value = data.Pic_Y = minPicV[index].y - saveBtnsV[index].y;
            setPicPost();
            isInit = false;
            main.pictureBox1.Refresh();
            setApp();
        }
        
        /// <summary>
        /// 限制区域坐标改变时的处理
        /// </summary>
        private void updateViewport()
        {
            // Copies the dragged or resized viewport rectangle into data and the spinners.
            isInit = true;
            main.nudoX.Value = data.Viewport.X = viewport.x;
            main.nudoY.Value = data.Viewport.Y = viewport.y;
            main.nudWidth.Value = data.Viewport.Width = viewport.width;
            main.nudHeight.Value = data.Viewport.Height = viewport.height;
            // Moving the viewport moves every slot and all slot contents, because setPost adds the
            // viewport origin.
            setPost();
            isInit = false;
            main.pictureBox1.Refresh();
            setApp();
        }
        
        /// <summary>
        /// 关闭按钮坐标改变时的处理
        /// </summary>
        private void updateClose()
        {
            // Only the close button's position changes here, since nothing else depends on it.
            isInit = true;
            main.nudCloseX.Value = data.CloseButtonEx.X = closeV.x;
            main.nudCloseY.Value = data.CloseButtonEx.Y = closeV.y;
            isInit = false;
            main.pictureBox1.Refresh();
            setApp();
        }
        
        /// <summary>
        /// 设置背景图
        /// </summary>
        /// <param name="path"></param>
        public void setBackPic(string path)
        {
            // Logs the old and new names before switching. The stored FileName combines the UI
            // folder derived from the path with the file name.
            string name = FileClass.getSubFileName(path);
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "背景图设置", logName +
                                                         "图片：" +
                                                         data.BackPic + "=>" + name);
            data.BackPic = new FileName(EventClass.getUIFrom(path), name);
            // The image is reloaded from the UI folder by name alone, the same way ImageInit loads
            // it.
            backImage = ImageClass.SpeedLoadImage("UI", data.BackPic.name);
            main.pictureBox1.Refresh();
            setApp();
        }

        /// <summary>
        /// 改变最大存档数
        /// </summary>
        /// <param name="max"></param>
        public void setMaxSave(int max)
        {
            // Like the other public setters, ignores calls made while controls are being filled in
            // code.
            if (isInit) return;
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "最大存档数设置", logName +
                "最大存档数：" + data.Max + "=>" + max);
            // Values of zero or below are stored as 1, so there is always at least one slot.
            data.Max = max <= 0 ? 1 : max;
            // Rebuilds all slot arrays at the new size, including new thumbnails and labels.
            SaveBtnInit();
            setApp();
        }

        /// <summary>
        /// 设置时候显示剧情名
        /// </summary>
        /// <param name="isShow"></param>
        public void setShowName(bool isShow)
        {
            if (isInit) return;
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "显示剧情名设置", logName +
                "是否显示剧情名：" + data.IsMapName + "=>" + isShow);
            data.IsMapName = isShow;
            // Name elements are only missing if names were hidden when the slots were built.
            // Checking slot 0 tells whether to create them for all slots.
            if (mapNameV[0] == null)
            {
                for (int i = 0; i < saveBtnsV.Length; i++)
                {
                    mapNameVInit(i);
                }
            }
            // Repositions and toggles dragging whether names were shown or hidden.
            setNamePost();
            main.pictureBox1.Refresh();
            setApp();
        }

        /// <summary>
        /// 设置时候显示现在时间
        /// </summary>
        /// <param name="isShow"></param>
        public void setShowDate(bool isShow)
        {
            if (isInit) return;
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "显示日期设置", logName +
                "是否显示日期：" + data.IsDate + "=>" + isShow);
            data.IsDate = isShow;
            // Same lazy creation as for names, using slot 0 as the marker.
            if (dateV[0] == null)
            {
                for (int i = 0; i < saveBtnsV.Length; i++)
                {
                    dateVInit(i);
                }
            }
            setDatePost();
            main.pictureBox1.Refresh();
            setApp();
        }

        /// <summary>
        /// 设置时候显示缩略图
        /// </summary>
        /// <param name="isShow"></param>
        public void setShowMinPic(bool isShow)
        {
            if (isInit) return;
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "缩略图显示设置", logName +
                "是否显示缩略图：" + data.IsMinPic + "=>" + isShow);
            data.IsMinPic = isShow;
            // Thumbnails are normally already built by MinPicI, so this branch only runs if slot 0
            // is empty.
            if (minPicV[0] == null)
            {
                for (int i = 0; i < saveBtnsV.Length; i++)
                {
                    MinPicInit(i);
                }
            }
            setPicPost();
            main.pictureBox1.Refresh();
            setApp();
        }

        /// <summary>
        /// 设置存档按钮
        /// </summary>
        /// <param name="btnIndex"></param>
        public void setSaveBtn(int btnIndex)
        {
            if (isInit) return;
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "存档按钮设置", logName +
                "存档按钮：" + data.BackButtonEx.Index + "=>" + btnIndex);
            // Stores the new button index, then rebuilds every slot so each uses the new image.
            data.BackButtonEx.Index = btnIndex;
            SaveBtnInit();
            main.pictureBox1.Refresh();
            setApp();
        }

        /// <summary>
        /// 设置关闭按钮
        /// </summary>
        /// <param name="btnIndex"></param>
        public void setCloseBtn(int btnIndex)
        {
            if (isInit) return;
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "关闭按钮设置", logName +
                "关闭按钮：" +  data.CloseButtonEx.Index + "=>" + btnIndex);
            data.CloseButtonEx.Index = btnIndex;
            // When there is no close element yet, only the index is stored. The image appears
            // after the next init.
            if(closeV!=null)            
                closeV.setBitmap((Bitmap)ImageClass.SpeedLoadImage("Button", SystemWin.systemData.Buttons[data.CloseButtonEx.Index].NoneImage.name));
            main.pictureBox1.Refresh();
            setApp();
        }

        /// <summary>
        /// 设置关闭按钮坐标
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        public void setCloseXY(int x, int y)
        {
            if (isInit) return;
            data.CloseButtonEx.X = x;
            data.CloseButtonEx.Y = y;
            // x and y are screen coordinates, so closeV can use them as they are.
            if (closeV != null) closeV.setXY(x, y, 1, 0, 0);
            main.pictureBox1.Refresh();
            setApp();
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "关闭按钮坐标设置", logName +
                "关闭按钮X：" + data.CloseButtonEx.X + " 关闭按钮Y：" + data.CloseButtonEx.Y);
        }

        /// <summary>
        /// 设置限制区域坐标
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        public void setViewportXY(int x, int y)
        {
            if (isInit) return;
            data.Viewport.X = x;
            data.Viewport.Y = y;
            viewport.setXY(x, y, 1, 0, 0);
            // The viewport origin is part of every slot position, so all slots are laid out again.
            setPost();
            main.pictureBox1.Refresh();
            setApp();
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "限制区域坐标设置", logName +
                "限制区域X：" + data.Viewport.X + " 限制区域Y：" + data.Viewport.Y);
        }

        /// <summary>
        /// 设置限制区域宽高
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public void setViewportWH(int width, int height)
        {
            if (isInit) return;
            // Writes the size to data and to the viewport element together. setPicPost then
            // re-places the thumbnails.
            data.Viewport.Width = viewport.width = width;
            data.Viewport.Height = viewport.height = height;
            setPicPost();
            main.pictureBox1.Refresh();
            setApp();
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "限制区域宽高设置", logName +
                "限制区域宽：" + data.Viewport.Width + " 限制区域高：" + data.Viewport.Height);
        }

        /// <summary>
        /// 设置存档按钮显示
        /// </summary>
        public void updateSaveBtns()
        {
            if (isInit) return;
            // Thumbnails are rebuilt first, which resets their size from data.Zoom, and then
            // column and spacing are read from the spinners.
            MinPicI();
            data.Column = (int)main.nudMaxCol.Value;
            data.SpanRow = (int)main.nudRowSpan.Value;
            data.SpanCol = (int)main.nudColSpan.Value;
            // Lays out the grid again with the new column count and spacing. Like SaveBtnInit, a
            // column count of 0 would fail inside the modulo.
            setPost();
            main.pictureBox1.Refresh();
            setApp();
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "存档按钮排列设置", logName +
            "最大列数：" + data.Column + " 行间距：" + data.SpanRow + " 列间距：" + data.SpanCol);
        }

        /// <summary>
        /// 设置剧情名坐标
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        public void setNameXY(int x, int y)
        {
            if (isInit) return;
            data.Name_X = x;
            data.Name_Y = y;
            // Applies the shared name offset to every slot.
            setNamePost();
            main.pictureBox1.Refresh();
            setApp();
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "剧情名坐标设置", logName +
                "剧情名X：" + data.Name_X + " 剧情名Y：" + data.Name_Y);
        }

        /// <summary>
        /// 设置时间坐标
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        public void setDateXY(int x, int y)
        {
            if (isInit) return;
            data.Date_X = x;
            data.Date_Y = y;
            // Applies the shared date offset to every slot.
            setDatePost();
            main.pictureBox1.Refresh();
            setApp();
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "显示时间坐标设置", logName +
                "显示时间坐标X：" + data.Date_X + " 显示时间坐标Y：" + data.Date_Y);
        }

        /// <summary>
        /// 设置缩略图坐标
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        public void setMinPicXY(int x, int y)
        {
            if (isInit) return;
            // Reads the offsets from nudPicX and nudPicY on the form.
            data.Pic_X = (int)main.nudPicX.Value;
            data.Pic_Y = (int)main.nudPicY.Value;
            setPicPost();
            main.pictureBox1.Refresh();
            setApp();
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "缩略图坐标设置", logName +
                "缩略图坐标坐标X：" + data.Pic_X + " 缩略图坐标坐标Y：" + data.Pic_Y);
        }

        /// <summary>
        /// 设置缩略图缩放率
        /// </summary>
        /// <param name="zoom"></param>
        public void setMinPicZoom(int zoom)
        {
            if (isInit) return;
            for (int i = 0; i < data.Max; i++)
            {
                // Uses the same doubled value as MinPicInit, so the size and zoom stay consistent
                // with updateZoom's halving.
                minPicV[i].setWH(zoom*2,zoom*2);
            }
            data.Zoom = zoom;
            main.pictureBox1.Refresh();
            setApp();
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "缩略图缩放率设置", logName +
                "缩略图缩放率：" + data.Zoom + "%");
        }

        /// <summary>
        /// 让PictureBox上的某个图显示移动框
        /// </summary>
        /// <param name="index"></param>
        public void setSelect(int index)
        {
            // Only one element ends up showing a selection frame, unless the index matches none of
            // the cases.
            clearSelect();
            // 0 selects the viewport, 1 the close button, and 2 to 4 the name, date or thumbnail
            // of slot 0. Other values only clear the selection.
            switch (index)
            {
                case 0:
                    if (viewport != null)
                        viewport.IsSelect = true;
                    break;
                case 1:
                    if (closeV != null)
                        closeV.IsSelect = true;
                    break;
                case 2:
                    if(mapNameV != null && mapNameV[0] != null) 
                        mapNameV[0].IsSelect = true;
                    break;
                case 3:
                    if(dateV != null && dateV[0] != null)
                        dateV[0].IsSelect = true;
                    break;
                case 4:
                    if(minPicV != null && minPicV[0] != null)
                        minPicV[0].IsSelect = true;
                    break;
            }
            main.pictureBox1.Refresh();
        }
        #endregion

        #region 预览
        /// <summary>
        /// 重置画面上的数据为原数据
        /// </summary>
        public void reNew()
        {
            //重置此界面的所有控件为初始
            SystemWin.systemData.Sldata = beforedata;
            // Re-running init rebuilds the random scenes and every preview element, then copies
            // the settings into the controls.
            init();
            //重置视窗
            main.update();
            main.Refresh();
        }

        /// <summary>
        /// 做预览图
        /// </summary>
        public void preview()
        {
            //预览图赋值
            clearSelect();
            // Repaints after clearing the selection, so no selection frame remains in the editor.
            main.pictureBox1.Refresh();
            // Opens the composed preview in a separate viewer window under a fixed title.
            WindowClass.OpenBrowsWin(makePreviewPic(), "存档界面效果浏览");
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "存档界面效果预览", "");
        }

        /// <summary>
        /// 作成预览图
        /// </summary>
        /// <returns></returns>
        private Bitmap makePreviewPic()
        {
            // Full-screen canvas, unlike the half-size thumbnail scenes.
            Bitmap v = new Bitmap(TempVar.Pdata.Screen_hash.Width, TempVar.Pdata.Screen_hash.Height);
            Graphics g = Graphics.FromImage(v);

            // 画随机背景和半身像
            Bitmap back = ImageClass.FromRandPic("Background");
            Bitmap half = ImageClass.FromRandPic("Half");
            if(back != null) g.DrawImage(back, 0, 0, back.Width, back.Height);
            // Places the half-body image bottom-aligned and centred on a quarter of the screen
            // width. Example: with a 1280-wide screen and a 400-wide image, x = 320 - 200 = 120.
            if(half != null) g.DrawImage(half, v.Width/4 - half.Width / 2, v.Height - half.Height, half.Width, half.Height);

            // The slot composite from preview mode, with no viewport fill and contents drawn
            // inside each button, is laid over the random scene.
            g.DrawImage(getBitmap(false), 0, 0, bitmap.Width, bitmap.Height);
            g.Dispose();
            return v;
        }
        #endregion

        /// <summary>
        /// 确认文件已经改变
        /// </summary>
        public void setApp()
        {
            // Flags the project as changed only outside init, so loading the screen does not count
            // as an edit.
            if (!isInit) SystemWin.setApp(true);
        }
    }
}
