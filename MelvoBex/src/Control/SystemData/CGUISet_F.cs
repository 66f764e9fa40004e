/*
 * Runs the CG gallery layout editor. It keeps a working CGAppreciate and a deep-copied snapshot,
 * mirrors the values into the owner form's controls, and draws a screen-sized preview from movable
 * ViewportBitmap pieces: background, close button, message text, a tinted viewport rectangle, and
 * a grid of button and picture pairs, one pair per CG. Mouse drags and control edits both write
 * into the same data, then reflow the grid and refresh the picture box. The isInit flag stops
 * control writes made by this class from feeding back into the setters. init must run before
 * drawing or mouse handling, because those read the arrays it builds.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Windows.Forms;
using MelvoBex.Root;
using TitleTool;
using DataStructure;
using MelvoBex.Game;
using MelvoBex.Dialog._2;
using RENVALORAsyncTask;
using CommunicationLibrary;

namespace MelvoBex.Control.SystemData
{
    public class CGUISet_F
    {
        /// <summary>
        /// Owner form; its controls show the values and its picture box is the drawing surface.
        /// </summary>
        private CGUISet main;
        /// <summary>
        /// Working copy that every edit changes in place; makeCG hands it back to the owner.
        /// </summary>
        private CGAppreciate data;
        /// <summary>
        /// Deep copy taken at construction; reNew restores from it, and because reNew copies it
        /// again, repeated resets always return to the same state.
        /// </summary>
        private CGAppreciate beforedata;
        private Image backImage;
        /// <summary>
        /// Canvas at game-screen resolution that getBitmap redraws and returns on every call, so
        /// callers share this single instance.
        /// </summary>
        private Bitmap bitmap;
        /// <summary>
        /// Parallel to cgPicV: entry i is the button for CG i and sets the anchor that picture i is
        /// offset from.
        /// </summary>
        private ViewportBitmap[] cgBtnsV;
        private ViewportBitmap[] cgPicV;
        private ViewportBitmap msgV;
        private ViewportBitmap viewportV;
        private ViewportBitmap closeV;
        /// <summary>
        /// Ten placeholder images reused for the CG pictures, since no real CG art is drawn in the
        /// editor.
        /// </summary>
        private Bitmap[] randomBm = new Bitmap[10];

        /// <summary>
        /// While true, every public setter returns at once, so writing control values from code
        /// does not re-apply them to data.
        /// </summary>
        private Boolean isInit = false;
        /// <summary>
        /// Ratio of picture-box height to screen height, used to scale drawing and map mouse hits.
        /// </summary>
        private float zoom = 1;
        /// <summary>
        /// Horizontal inset of the scaled canvas inside the picture box, set by DrawAll and passed
        /// to every hit test.
        /// </summary>
        private int d_x = 0;
        private int d_y = 0;
        private int showPicCount = 0;

        public Boolean moving = false;

        public String logName = "数据库设置-CG鉴赏-界面设置-";

        public CGUISet_F(CGUISet set, CGAppreciate cgD)
        {
            main = set;
            data = cgD;
            beforedata = (CGAppreciate)ProjectClass.DeepCopy(cgD);
        }
        public void init()
        {
            setRandomPic();
            cInit();
            imageInit();
        }

        private void cInit()
        {
            isInit = true;
            main.txtBtnBackPic.setText("UI\\" + data.BackPic.name,true,-1);
            
            main.nudMaxCol.Value = data.Column;
            main.nudRowSpan.Value = data.SpanRow;
            main.nudColSpan.Value = data.SpanCol;

            // An index past the end of the shared button list shows an empty name instead of
            // throwing; the index is still passed along.
            main.txtBtnBackBtn.setText(data.BackButtonEx.Index >= SystemWin.systemData.Buttons.Count ? "" : SystemWin.systemData.Buttons[data.BackButtonEx.Index].Name, false, data.BackButtonEx.Index);
            main.txtBtnClose.setText(data.CloseButtonEx.Index >= SystemWin.systemData.Buttons.Count ? "" : SystemWin.systemData.Buttons[data.CloseButtonEx.Index].Name, false, data.CloseButtonEx.Index);

            main.nudCloseX.Value = data.CloseButtonEx.X;
            main.nudCloseY.Value = data.CloseButtonEx.Y;

            main.nudMsgX.Value = data.X;
            main.nudMsgY.Value = data.Y;

            main.nudPicX.Value = data.Cg_x;
            main.nudPicY.Value = data.Cg_y;
            main.nudZoom.Value = data.Zoom;

            main.txtBtnNonePic.setText("System\\" + data.Nopic.name, true, -1);

            main.nudMsgX.Enabled = data.IsMessage;
            main.nudMsgY.Enabled = data.IsMessage;
            main.chbShowMsg.Checked = data.IsMessage;

            main.nudoX.Value = data.Viewport.X;
            main.nudoY.Value = data.Viewport.Y;
            main.nudWidth.Value = data.Viewport.Width;
            main.nudHeight.Value = data.Viewport.Height;

            isInit = false;
        }

        private void imageInit()
        {
            cgBtnsV = new ViewportBitmap[data.CGs.Count];
            cgPicV = new ViewportBitmap[data.CGs.Count];

            backImage = ImageClass.SpeedLoadImage("UI", data.BackPic.name);
            bitmap = new Bitmap(TempVar.Pdata.Screen_hash.Width, TempVar.Pdata.Screen_hash.Height);
            // The canvas is fitted by height; for example, a 720-pixel-high screen in a
            // 360-pixel-high box gives 0.5.
            zoom = (float)main.pictureBox1.Height / TempVar.Pdata.Screen_hash.Height;
            // Buttons must come first, because the pictures built inside cgBtnInit take their
            // positions from the buttons.
            cgBtnInit();
            msgInit();
            makeViewport();
            closeBtnInit();
        }

        private void cgBtnInit()
        {
            Bitmap backBtnBm = data.BackButtonEx.Index >= SystemWin.systemData.Buttons.Count ? null : (Bitmap)ImageClass.SpeedLoadImage("Button", SystemWin.systemData.Buttons[data.BackButtonEx.Index].NoneImage.name);
            Bitmap nonePic = ImageClass.SpeedLoadImage("System", data.Nopic.name) as Bitmap;
            int c = 0, r = 0, x, y;
            for (int i = 0; i < cgBtnsV.Length; i++)
            {
                x = data.BackButtonEx.X + data.Viewport.X + (c * data.SpanCol);
                y = data.BackButtonEx.Y + data.Viewport.Y + (r * data.SpanRow);
                cgBtnsV[i] = new ViewportBitmap(backBtnBm, x,y);
                c += 1;
                if (c % data.Column == 0)
                {
                    c = 0;
                    r += 1;
                }
            }
            picVInit();
        }

        private void picVInit()
        {
            getShowCount();
            for (int i = 0; i < showPicCount; i++)
            {
                if (showPicCount > cgPicV.Length)
                {
                    break;
                }
                cgPicV[i] = new ViewportBitmap(getRandomPic(i),
                    data.Cg_x + cgBtnsV[i].x, data.Cg_y + cgBtnsV[i].y);
                cgPicV[i].setWH(data.Zoom * 2, data.Zoom * 2);
                cgPicV[i].openMove = true;
                cgPicV[i].openSize = true;
                cgPicV[i].IsGeometric = true;
            }
            Bitmap nonePic = (Bitmap)ImageClass.SpeedLoadImage("System", data.Nopic.name);
            // Slots beyond the shown count get the none image instead of a placeholder.
            for (int i = showPicCount; i < cgPicV.Length; i++)
            {
                cgPicV[i] = new ViewportBitmap(nonePic,
                    data.Cg_x + cgBtnsV[i].x, data.Cg_y + cgBtnsV[i].y);
                cgBtnsV[i].openMove = true;
            }
        }

        private Bitmap getRandomPic(int index)
        {
            if (index >= randomBm.Length)
                index = 0;

            return randomBm[index];
        }

        private void setRandomPic()
        {
            for(int i = 0; i< randomBm.Length; i++)
            {
                randomBm[i] = getRandomBm();
            }
        }

        private Bitmap getRandomBm()
        {
            Bitmap bm = new Bitmap(TempVar.Pdata.Screen_hash.Width / 2, TempVar.Pdata.Screen_hash.Height / 2);
            Image back1 = ImageClass.FromRandPic("Background");
            Graphics g = Graphics.FromImage(bm);
            if (back1 != null)
                g.DrawImage(back1, 0, 0,back1.Width/2,back1.Height/2);
            g.Dispose();

            return bm;
        }

        private void setPost(int cgX, int cgY)
        {
            int c = 0, r = 0;
            for (int i = 0; i < cgPicV.Length; i++)
            {
                if(cgPicV[i]!=null)
                    cgPicV[i].setXY(cgBtnsV[i].x + cgX, cgBtnsV[i].y + cgY);
                c += 1;
                if (c % data.Column == 0)
                {
                    c = 0;
                    r += 1;
                }
            }
        }
        

        private void getShowCount()
        {
            showPicCount = data.CGs.Count;
        }

        private void msgInit()
        {
            if (data.IsMessage)
            {
                msgV = new ViewportBitmap(
                    DrawTextToViewportBitmap("橙光测试文字", Color.Black), data.X, data.Y);
                msgV.openMove = true;
            }
        }

        private void makeViewport()
        {
            Bitmap bm = new Bitmap(data.Viewport.Width, data.Viewport.Height);
            Graphics g = Graphics.FromImage(bm);
            g.FillRectangle(new SolidBrush(Color.FromArgb(150, 255, 250, 160)),
                new Rectangle(0, 0, bm.Width, bm.Height));
            g.Dispose();
            viewportV = new ViewportBitmap(bm, data.Viewport.X, data.Viewport.Y);
            viewportV.openMove = true;
            viewportV.openSize = true;
        }

        private void closeBtnInit()
        {
            Bitmap backBtn = data.CloseButtonEx.Index >= SystemWin.systemData.Buttons.Count ? null : (Bitmap)ImageClass.SpeedLoadImage("Button", SystemWin.systemData.Buttons[data.CloseButtonEx.Index].NoneImage.name);
            if (backBtn != null)
            {
                closeV = new ViewportBitmap(backBtn, 0, 0);
                closeV.setXY(data.CloseButtonEx.X, data.CloseButtonEx.Y);
                closeV.openMove = true;
            }
        }

        public Bitmap DrawTextToViewportBitmap(String msg, Color c)
        {
            Font font = ProjectClass.getCorrectFont(true);
            return ImageClass.DrawTextToViewportBitmap(main.pictureBox1.CreateGraphics(), msg, font, Game_Message.StringToColor(TempVar.Pdata.System.FontColor_UI));
        }

        public void DrawAll(Graphics g)
        {
            getBitmap(true);
            d_x = (main.pictureBox1.Width - (int)(bitmap.Width * zoom)) / 2;
            d_y = (main.pictureBox1.Height - (int)(bitmap.Height * zoom)) / 2;

            g.DrawImage(bitmap, d_x, 0, bitmap.Width * zoom, bitmap.Height * zoom);
            g.FillRectangle(new SolidBrush(Color.FromArgb(150, 255, 150, 60)), new Rectangle(0, 0, d_x, main.pictureBox1.Height));
            g.FillRectangle(new SolidBrush(Color.FromArgb(150, 255, 150, 60)), new Rectangle(d_x + (int)(bitmap.Width * zoom), 0, d_x, main.pictureBox1.Height));

            
        }

        public Bitmap getBitmap(Boolean isDrawV)
        {
            if (bitmap == null)
                return null;
            Graphics g = Graphics.FromImage(bitmap);
            g.Clear(Color.Transparent);
            // Builds the message lazily when it was switched on after init.
            if (data.IsMessage && msgV == null)
                msgInit();
            if (backImage != null)
                g.DrawImage(backImage, 0, 0, backImage.Width, backImage.Height);
            if (closeV != null)
                closeV.draw(g, 0, 0);
            if (data.IsMessage && msgV != null)
                msgV.draw(g, 0, 0);

            // The viewport overlay is skipped for the preview image, though the clip below is
            // still applied.
            if (isDrawV)
                viewportV.draw(g, 0, 0);

            // Clips the grid to the viewport rectangle, so buttons and pictures outside the
            // viewport are hidden.
            g.Clip = new Region(viewportV.getRect());
            for (int i = 0; i < cgBtnsV.Length; i++)
            {
                if (cgBtnsV[i] != null)
                    cgBtnsV[i].draw(g, 0, 0);
            }
            for (int i = 0; i < cgPicV.Length; i++)
            {
                if (cgPicV[i] != null)
                    cgPicV[i].draw(g, 0, 0);
            }
            g.Dispose();

            return bitmap;
        }

        private void setPost()
        {
            int c = 0, r = 0;
            int x, y;
            for (int i = 0; i < cgBtnsV.Length; i++)
            {
                if (cgBtnsV[i] == null)
                    continue;
                x = data.BackButtonEx.X + data.Viewport.X + (c * data.SpanCol);
                y = data.BackButtonEx.Y + data.Viewport.Y + (r * data.SpanRow);
                cgBtnsV[i].setXY(x ,y);
                if (cgPicV[i] != null)
                    cgPicV[i].setXY(data.Cg_x + x, data.Cg_y + y);
                c += 1;
                if (c % data.Column == 0)
                {
                    c = 0;
                    r += 1;
                }
            }
            
        }

        public void mouseDown(PictureBox pb, MouseEventArgs e)
        {
            clearSelect();
            for (int i = 0; i < cgPicV.Length; i++)
            {
                if (cgPicV[i] == null)
                    continue;
                // Pictures pass the Cg offset and the canvas inset so the hit test can map box
                // coordinates back to canvas coordinates.
                if (cgPicV[i].MouseClick(pb, e, zoom, false, data.Cg_x, data.Cg_y,true, d_x))
                {
                    LogClass.AddLog(LogClass.操作类型.鼠标按下, "CG鉴赏按钮图片拖拽", "拖拽开始");
                    return;
                }
            }

            if (data.IsMessage && msgV != null)
            {
                if (msgV.MouseClick(pb, e, zoom, false, 0, 0, true, d_x))
                {
                    LogClass.AddLog(LogClass.操作类型.鼠标按下, "CG鉴赏说明信息拖拽", "拖拽开始");
                    return;
                }
            }
            if (viewportV.MouseClick(pb, e, zoom,false,0,0,true, d_x))
            {
                LogClass.AddLog(LogClass.操作类型.鼠标按下, "CG鉴赏限制区域拖拽", "拖拽开始");
                return;
            }
            if (closeV != null)
            {
                if (closeV.MouseClick(pb, e, zoom, false, 0, 0, true, d_x))
                {
                    LogClass.AddLog(LogClass.操作类型.鼠标按下, "CG鉴赏关闭按钮拖拽", "拖拽开始");
                    return;
                }
            }
            // A click that hits nothing clears every selection and repaints.
            setSelect(-1);
        }

        public void mouseMove(PictureBox pb, MouseEventArgs e)
        {
            for (int i = 0; i < cgPicV.Length; i++)
            {
                if (cgPicV[i] == null)
                    continue;
                if (cgPicV[i].MouseMoveIng(pb, e, zoom, d_x))
                {
                    updatePic(i);
                    return;
                }
            }

            if (data.IsMessage && msgV != null)
            {
                if (msgV.MouseMoveIng(pb, e, zoom, d_x))
                {
                    updateMsg();
                    return;
                }
            }
            if (viewportV.MouseMoveIng(pb, e, zoom, d_x))
            {
                updateViewport();
                return;
            }
            else if (closeV != null)
                if (closeV.MouseMoveIng(pb, e, zoom, d_x))
                {
                    updateClose();
                    return;
                }
        }

        public void mouseUp(PictureBox pb)
        {
            
            for (int i = 0; i < cgPicV.Length; i++)
            {
                if (cgPicV[i] != null)
                {
                    cgPicV[i].MouseUp(pb);
                }
            }
            if (msgV != null)
                msgV.MouseUp(pb);
            viewportV.MouseUp(pb);
            if (closeV != null)
                closeV.MouseUp(pb);
            
            LogClass.AddLog(LogClass.操作类型.鼠标抬起, "CG鉴赏拖拽", "拖拽结束");
        }

        private void updatePic(int index)
        {
            // Guards the control writes below so they do not re-enter setPicXY or setPicZoom.
            isInit = true;
            if (cgPicV[index].isMove != 9)
            {
                // For any isMove value other than 9, the zoom is recomputed from the dragged
                // picture.
                updateZoom(index);
            }
            //设置窗口值
            main.nudPicX.Value = data.Cg_x = cgPicV[index].x - cgBtnsV[index].x;
            main.nudPicY.Value = data.Cg_y = cgPicV[index].y - cgBtnsV[index].y;

            setPost(data.Cg_x, data.Cg_y);

            isInit = false;
            main.pictureBox1.Refresh();
        }

        private void updateZoom(int index)
        {
            int width = 0;
            width = (int)(cgPicV[index].width * 100.0f / cgPicV[index].getBitmap().Width);
            for (int i = 0; i < showPicCount; i++)
            {
                cgPicV[i].width = cgPicV[index].width;
                cgPicV[i].height = cgPicV[index].height;
            }

            main.nudZoom.Value = data.Zoom = width / 2;
        }

        private void updateMsg()
        {
            isInit = true;
            main.nudMsgX.Value = data.X = msgV.x;
            main.nudMsgY.Value = data.Y = msgV.y;
            isInit = false;
            main.pictureBox1.Refresh();
        }

        private void updateViewport()
        {
            isInit = true;
            main.nudoX.Value = data.Viewport.X = viewportV.x;
            main.nudoY.Value = data.Viewport.Y = viewportV.y;
            main.nudWidth.Value = data.Viewport.Width = viewportV.width;
            main.nudHeight.Value = data.Viewport.Height = viewportV.height;
            setPost();
            isInit = false;
            main.pictureBox1.Refresh();
        }

        private void updateClose()
        {
            isInit = true;
            main.nudCloseX.Value = data.CloseButtonEx.X = closeV.x;
            main.nudCloseY.Value = data.CloseButtonEx.Y = closeV.y;
            isInit = false;
            main.pictureBox1.Refresh();
        }

        private void clearSelect()
        {
            for (int i = 0; i < cgPicV.Length; i++)
            {
                if (cgPicV[i] == null)
                    continue;
                cgPicV[i].IsSelect = false;
                cgPicV[i].CanMove = false;
            }
            if (msgV != null)
            {
                msgV.IsSelect = false;
                msgV.CanMove = false;
            }
            if (viewportV != null)
            {
                viewportV.IsSelect = false;
                viewportV.CanMove = false;
            }
            if (closeV != null)
            {
                closeV.IsSelect = false;
                closeV.CanMove = false;
            }
        }


        public void setBackPic(String path)
        {
            if (isInit)
                return;
            // Stores the path as a FileName and reloads the background from the UI folder by its
            // name.
            data.BackPic = new FileName(
                EventClass.getUIFrom(path),
                FileClass.getSubFileName(path));
            backImage = ImageClass.SpeedLoadImage("UI", data.BackPic.name);
            main.pictureBox1.Refresh();
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "CG鉴赏背景图", logName + "背景图：" + data.BackPic);
        }

        public void setBtnColumn()
        {
            if (isInit)
                return;
            // Reflows the grid, since the column count decides where each row wraps.
            data.Column = (int)main.nudMaxCol.Value;
            setPost();
            main.pictureBox1.Refresh();
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "CG最大列数", logName + "-修改最大列数：" + data.Column);
        }

        public void setRowSpan()
        {
            if (isInit)
                return;
            data.SpanRow = (int)main.nudRowSpan.Value;
            setPost();
            main.pictureBox1.Refresh();
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "CG行间距", logName + "-修改行间距：" + data.SpanRow);
        }

        public void setColSpan()
        {
            if (isInit)
                return;
            data.SpanCol = (int)main.nudColSpan.Value;
            setPost();
            main.pictureBox1.Refresh();
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "CG列间距", logName + "-修改列间距：" + data.SpanCol);
        }

        public void setCGBtn(int index)
        {
            if (isInit)
                return;
            // Logs the old and new index before the assignment overwrites the old one.
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "鉴赏按钮设置", logName + "按钮设置：" + data.BackButtonEx.Index + "=>" + index);
            data.BackButtonEx.Index = index;
            // Rebuilds every button and picture, which also resets the pictures to data.Zoom and
            // the current offset.
            cgBtnInit();
            main.pictureBox1.Refresh();
        }

        public void setCloseBtn(int index)
        {
            if (isInit)
                return;
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "关闭按钮设置", logName + "按钮设置：" + data.CloseButtonEx.Index + "=>" + index);
            data.CloseButtonEx.Index = index;
            // The index is used here without the range check that cInit and closeBtnInit apply.
            Bitmap backBtn = (Bitmap)ImageClass.SpeedLoadImage("Button", SystemWin.systemData.Buttons[data.CloseButtonEx.Index].NoneImage.name);
            if (backBtn != null)
            {
                // Keeps the existing element and its position when only the image changes. When
                // the image fails to load, the close button is removed.
                if (closeV == null)
                    closeV = new ViewportBitmap(backBtn, data.CloseButtonEx.X,  data.CloseButtonEx.Y);
                else
                    closeV.setBitmap(backBtn);
            }
            else
                closeV = null;
            main.pictureBox1.Refresh();
        }

        public void setCloseXY(int x, int y)
        {
            if (isInit)
                return;
            data.CloseButtonEx.X = x;
            data.CloseButtonEx.Y = y;
            if (closeV != null)
                closeV.setXY(x, y);
            main.pictureBox1.Refresh();
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "关闭按钮坐标设置", "关闭按钮坐标微调");
        }

        public void setMsgXY(int x, int y)
        {
            if (isInit)
                return;
            data.X = x;
            data.Y = y;
            if(msgV != null)
            {
                msgV.setXY(x, y);
                LogClass.AddLog(LogClass.操作类型.鼠标单击, "介绍文字坐标设置", "文字坐标微调");
            }   
            main.pictureBox1.Refresh();
        }

        public void setPicXY(int x, int y)
        {
            if (isInit)
                return;
            data.Cg_x = x;
            data.Cg_y = y;
            // Moves only the pictures; the button grid is unchanged.
            setPost(x, y);
            main.pictureBox1.Refresh();
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "鉴赏图片坐标设置", "鉴赏图片坐标微调");
        }

        public void setPicZoom(int zoom)
        {
            if (isInit)
                return;
            // Resizes only the shown pictures, to Zoom*2 each side, skipping any slot missing from
            // the array.
            for (int i = 0; i < showPicCount; i++)
            {
                if (i >= cgPicV.Length)
                    break;
                if (cgPicV != null && cgPicV[i] != null)
                    cgPicV[i].setWH(zoom * 2, zoom * 2);
            }
            data.Zoom = zoom;
            main.pictureBox1.Refresh();
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "鉴赏图片缩放率设置", "缩放率微调");
        }

        public void setPic(String path)
        {
            if (isInit)
                return;
            String oldPath = data.Nopic.name;
            // Remembers the old name so the log can show the change from old to new.
            data.Nopic = new FileName(EventClass.getUIFrom(path), FileClass.getSubFileName(path));
            Bitmap nonePic = (Bitmap)ImageClass.SpeedLoadImage("System", data.Nopic.name);
            
            // Falls back to a random placeholder when the image does not load, so nonePic is never
            // null in the loop below.
            if (nonePic == null)
            {
                nonePic = getRandomBm();
            }
            // Gives every existing picture, shown or not, this same image and resizes it from
            // data.Zoom.
            for (int i = 0; i < cgPicV.Length; i++)
            {
                if (nonePic != null && cgPicV[i] != null)
                {
                    cgPicV[i].setBitmap(nonePic);
                    cgPicV[i].setWH(data.Zoom * 2, data.Zoom * 2);
                }
                
                else
                    cgPicV[i] = null;
            }
            main.pictureBox1.Refresh();
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "鉴赏未开启图片设置", logName + "-图片设置：" + oldPath + "=>" + data.Nopic);
        }

        public void setViewportXY(int x, int y)
        {
            if (isInit)
                return;
            data.Viewport.X = x;
            data.Viewport.Y = y;
            
            viewportV.setXY(x, y);
            // Reflows the grid, since the buttons are placed relative to the viewport origin.
            setPost();
            main.pictureBox1.Refresh();
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "设置限制区域坐标", logName + "-限制区域坐标");
        }

        public void setViewportWidth(int width)
        {
            if (isInit)
                return;
            // Changing the size alters only the clip area; the grid is not reflowed.
            data.Viewport.Width = viewportV.width = width;
            main.pictureBox1.Refresh();
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "设置限制区域宽", logName + "-设置限制区域宽");
        }

        public void setViewportHeight(int height)
        {
            if (isInit)
                return;
            data.Viewport.Height = viewportV.height = height;
            main.pictureBox1.Refresh();
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "设置限制区域高", logName + "-设置限制区域高");
        }

        public void setSelect(int index)
        {
            clearSelect();
            if (index == 0)
            {
                viewportV.IsSelect = true;
            }
            else if (index == 1 && closeV!= null)
            {
                closeV.IsSelect = true;
            }
            else if (index == 2 && msgV != null)
            {
                msgV.IsSelect = true;
            }
            else if (index == 3)
            {
                if (cgPicV != null && cgPicV[0] != null)
                    cgPicV[0].IsSelect = true;
            }
            main.pictureBox1.Refresh();
        }

        public void setShowMsg(Boolean isShow)
        {
            if (isInit)
                return;
            data.IsMessage = isShow;
            // The message coordinate inputs are usable only while the message is shown.
            main.nudMsgX.Enabled = data.IsMessage;
            main.nudMsgY.Enabled = data.IsMessage;
            main.pictureBox1.Refresh();
            SystemWin.setApp(true);
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "显示文字介绍", "数据库-CG鉴赏-是否显示文字介绍：" + (data.IsMessage == true ? "是" : "否"));
        }

        public void reNew()
        {
            // Copies the snapshot again, so beforedata stays untouched; init then rebuilds
            // everything with new random placeholders.
            data = (CGAppreciate)ProjectClass.DeepCopy(beforedata);
            init();
            main.Refresh();
        }
        public void preview()
        {
            WindowClass.OpenBrowsWin(makePreviewPic(),"CG鉴赏效果浏览");
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "CG鉴赏预览","");
        }

        private Bitmap makePreviewPic()
        {
            Bitmap bm = new Bitmap(TempVar.Pdata.Screen_hash.Width, TempVar.Pdata.Screen_hash.Height);
            Graphics g = Graphics.FromImage(bm);
            Image back1 = ImageClass.SpeedLoadImage("UI", TempVar.Pdata.System.Title.TitlePic.name);
            if (back1 != null)
                g.DrawImage(back1, 0, 0, back1.Width, back1.Height);
            g.DrawImage(getBitmap(false), 0, 0, bitmap.Width, bitmap.Height);
            g.Dispose();
            return bm;
        }

        public void makeCG()
        {
            // Hands the live working copy to the owner form, marks the edit as confirmed and
            // closes the form.
            main.returnCG = data;
            main.isOk = true;
            main.pictureBox1.Refresh();
            main.Close();
        }
    }
}
