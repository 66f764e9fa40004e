/*
 * Runs a CG gallery settings form. It keeps one button viewport and one thumbnail viewport for
 * each entry in data.CGs, lays them out in a grid inside the configured viewport, and draws them
 * with the background, close button and optional message text onto a screen-sized bitmap, which
 * DrawAll scales into main.picAll. init must run before anything else: it fills the list, counts
 * the rows that fit, and builds every image through imageInit. Until then getBitmap returns null.
 * The action methods edit data.CGs from the list, text boxes and dialogs, refresh the affected
 * thumbnails and previews, and then call setApp, which does nothing while isInit is set.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MelvoBex.Dialog._2;
using MelvoBex.Dialog._5;
using MelvoBex.Game;
using MelvoBex.Root;
using DataStructure;
using Graphics = System.Drawing.Graphics;
using ImageClass = MelvoBex.Root.ImageClass;

namespace MelvoBex.Control.SystemData
{
    public class CG_F
    {
        /// <summary>
        /// The form whose list, text boxes and picture boxes this controller reads and refreshes.
        /// </summary>
        private CG main;
        public CGAppreciate data;
        private Image backImage;
        /// <summary>
        /// Screen-sized composite that getBitmap redraws on every paint and DrawAll scales onto
        /// main.picAll.
        /// </summary>
        private Bitmap bitmap;
        /// <summary>
        /// Button viewports, one per CG entry and indexed the same way as data.CGs. A slot stays
        /// null when no button image could be loaded.
        /// </summary>
        private ViewportBitmap[] cgBtnsV;
        /// <summary>
        /// Thumbnail viewports, parallel to cgBtnsV. setPost places each one at its button's
        /// position shifted by data.Cg_x and data.Cg_y.
        /// </summary>
        private ViewportBitmap[] cgPicV;
        /// <summary>
        /// Message text viewport. It is built only while data.IsMessage is set, so it can stay
        /// null.
        /// </summary>
        private ViewportBitmap msgV;

        /// <summary>
        /// @显示区域
        /// </summary>
        private ViewportBitmap viewportV;

        /// <summary>
        /// Close button viewport. It is null when the close button index is out of range or its
        /// image does not load, and every draw checks for that.
        /// </summary>
        private ViewportBitmap closeV;

        /// <summary>
        /// @是否正在初始化
        /// </summary>
        private bool isInit = false;

        /// <summary>
        /// Ratio of the picAll height to the screen height, recomputed on every DrawAll.
        /// </summary>
        private float zoom = 1;
        /// <summary>
        /// Horizontal offset that centres the scaled composite inside picAll.
        /// </summary>
        private int d_x = 0;

        /// <summary>
        /// @临时图库
        /// </summary>
        private CGData tempCG;

        /// <summary>
        /// @图片显示数量
        /// </summary>
        private int showCount = 0;

        /*****************************************************
         * @function 系统菜单：CG面板控制器
         * @param cg 窗体，cgD CG数据
         ****************************************************/
        public CG_F(CG cg, CGAppreciate cgD)
        {
            // Only stores references; no images exist until init runs.
            main = cg;
            data = cgD;
        }

        public void init()
        {
            // While this flag is set, setApp and setShowMsg do nothing, so filling the list and
            // selecting index 0 do not count as user edits.
            isInit = true;
            main.dataList1.InitList(data.CGs);
            getShowCount();
            main.dataList1.SelectedIndex = 0;
            //引索初始化
            imageInit(0);
            isInit = false;
        }

        #region @ImageInit

        /// <summary>
        /// @图片初始化
        /// </summary>
        /// <param name="index"></param>
        private void imageInit(int index)
        {
            backImage = ImageClass.SpeedLoadImage("UI", data.BackPic.name);
            bitmap = new Bitmap(TempVar.Pdata.Screen_hash.Width, TempVar.Pdata.Screen_hash.Height);
            // Example: a 720-pixel-high screen shown in a 204-pixel-high picAll gives zoom 204 /
            // 720 ≈ 0.283.
            zoom = (float) main.picAll.Height / TempVar.Pdata.Screen_hash.Height;
            btnInit();
            msgInit(index);
            makeViewport();
            closeBtnInit();
        }

        /// <summary>
        /// @计算页面显示数量
        /// </summary>
        private void getShowCount()
        {
            var rows = 0;
            var temp = data.Viewport.Height;
            var Image = ImageClass.SpeedLoadImage("Button",
                TempVar.Pdata.System.Buttons[data.BackButtonEx.Index < 0
                                             || data.BackButtonEx.Index >= TempVar.Pdata.System.Buttons.Count
                        ? 0
                        : data.BackButtonEx.Index]
                    .Name);
            var imageHeight = Image == null ? 0 : Image.Height;
            // Counts whole button rows that fit the viewport height. Each row takes the button
            // image height, then SpanRow follows only when another row may come. Example: height
            // 300, image 80, SpanRow 20 gives 80+20+80+20+80 = 280, so 3 rows; a fourth image
            // would overrun. A row step (image height plus SpanRow) of 0 or less counts no rows.
            while (temp > 0 && imageHeight + data.SpanRow > 0)
            {
                temp -= imageHeight;
                if (temp < 0) break;
                rows++;
                temp -= data.SpanRow;
            }
            showCount = rows * data.Column;
        }

        /// <summary>
        /// @按钮初始化
        /// </summary>
        private void btnInit()
        {
            // Both arrays take the current entry count, so a later change to data.CGs.Count needs
            // updateBtn to resize them.
            cgBtnsV = new ViewportBitmap[data.CGs.Count];
            cgPicV = new ViewportBitmap[data.CGs.Count];
            // A negative index or one at or past the button count gives no icon; the buttons are
            // still created without one.
            var icon = data.BackButtonEx.Index < 0 || data.BackButtonEx.Index >= SystemWin.systemData.Buttons.Count
                ? null
                : (Bitmap) ImageClass.SpeedLoadImage("Button",
                    SystemWin.systemData.Buttons[data.BackButtonEx.Index].NoneImage.name);
            for (var i = 0; i < cgBtnsV.Length; i++)
            {
                if (i == data.CGs.Count) break;
                cgBtnsV[i] = new ViewportBitmap(icon, 0, 0);
            }
            for (var i = 0; i < cgPicV.Length; i++)
            {
                if (i == data.CGs.Count) return;
                setIndexPic(i);
            }
        }

        private void setIndexPic(int i)
        {
            // This half-screen bitmap is used only when the CG image fails to load. It then
            // receives the stretched placeholder image.
            var bitmap = new Bitmap(TempVar.Pdata.Screen_hash.Width / 2, TempVar.Pdata.Screen_hash.Height / 2);
            var img = ImageClass.SpeedLoadImage("Background", data.CGs[i].CGpath.name);
            Graphics g;
            if (img != null)
            {
                // A loaded CG is stored at half its own size. For example, a 1280×720 image gives
                // a 640×360 thumbnail, and the scale passed to setWH below is twice data.Zoom.
                bitmap = new Bitmap(img.Width / 2, img.Height / 2);
                g = Graphics.FromImage(bitmap);
                g.DrawImage(img, 0, 0, bitmap.Width, bitmap.Height);
                g.Dispose();
            }
            else
            {
                var nopic = ImageClass.SpeedLoadImage("System", data.Nopic.name);
                g = Graphics.FromImage(bitmap);
                if (nopic != null) g.DrawImage(nopic, 0, 0, bitmap.Width, bitmap.Height);
                g.Dispose();
            }
            // If this runs before btnInit has created the array, the thumbnail is drawn but not
            // stored.
            if (cgPicV != null)
            {
                cgPicV[i] = new ViewportBitmap(bitmap, 0, 0);
                cgPicV[i].setWH(data.Zoom * 2, data.Zoom * 2);
            }
        }

        private void msgInit(int index)
        {
            var msg = data.CGs[index].Message;
            // When IsMessage is off, msgV keeps whatever it held before. getBitmap then skips
            // drawing it, and builds it on the next draw if the flag is turned on.
            if (data.IsMessage) msgV = new ViewportBitmap(DrawTextToViewportBitmap(msg, Color.Black), data.X, data.Y);
        }

        private void makeViewport()
        {
            var bitmap = new Bitmap(data.Viewport.Width, data.Viewport.Height);
            var g = Graphics.FromImage(bitmap);
            // Alpha 150 makes the fill translucent, so the background stays visible through the
            // area where the entries are clipped.
            g.FillRectangle(new SolidBrush(Color.FromArgb(150, byte.Parse("255"), byte.Parse("250"), byte.Parse("160"))),
                new Rectangle(0, 0, bitmap.Width, bitmap.Height));
            g.Dispose();
            viewportV = new ViewportBitmap(bitmap, data.Viewport.X, data.Viewport.Y);
        }

        private void closeBtnInit()
        {
            // Looks up the close image the same way btnInit looks up the entry icon, using
            // SystemWin.systemData.Buttons and yielding null for an index outside the list.
            var bmpNone = data.CloseButtonEx.Index < 0 || data.CloseButtonEx.Index >= SystemWin.systemData.Buttons.Count
                ? null
                : (Bitmap) ImageClass.SpeedLoadImage("Button",
                    SystemWin.systemData.Buttons[data.CloseButtonEx.Index].NoneImage.name);
            if (bmpNone != null)
            {
                closeV = new ViewportBitmap(bmpNone, 0, 0);
                closeV.setXY(data.CloseButtonEx.X, data.CloseButtonEx.Y, 1, 0, 0);
            }
            else
                closeV = null;
        }

        public Bitmap DrawTextToViewportBitmap(string msg, Color c)
        {
            var g = main.picAll.CreateGraphics();
            var font = ProjectClass.getCorrectFont(true);
            // The text colour comes from TempVar.Pdata.System.FontColor_UI, and the font from
            // ProjectClass.getCorrectFont(true).
            return ImageClass.DrawTextToViewportBitmap(g, msg, font, Game_Message.StringToColor(TempVar.Pdata.System.FontColor_UI));
        }

        #endregion @ImageInit

        #region @DrawAll/getBitmap/SetPt

        public void DrawAll(Graphics g)
        {
            // Rebuilds the composite for the current selection before scaling it. It returns early
            // if imageInit has not created the bitmap yet.
            getBitmap(main.dataList1.SelectedIndex);
            if (bitmap == null) return;
            zoom = (float) main.picAll.Height / TempVar.Pdata.Screen_hash.Height;
            // Example: 1280×720 in a 400×204 box gives zoom ≈ 0.2833 and a scaled width of
            // (int)362.67 = 362, so d_x = (400 − 362) / 2 = 19.
            d_x = (main.picAll.Width - (int) (bitmap.Width * zoom)) / 2;
            g.DrawImage(bitmap, d_x, 0, bitmap.Width * zoom, bitmap.Height * zoom);
            // The safe-line rectangles use fixed control coordinates, 204 pixels high. They do not
            // follow zoom or d_x, and no rectangle is drawn for other ratio strings.
            if (ToolSet.SafeLineRatio == "16:9")
            {
                g.DrawRectangle(new Pen(Color.White, 1), new Rectangle(0, 0, 365, 204));
            }
            else if (ToolSet.SafeLineRatio == "4:3")
            {
                g.DrawRectangle(new Pen(Color.White, 1), new Rectangle(46, 0, 276, 204));
            }
            else if (ToolSet.SafeLineRatio == "9:16")
            {
                g.DrawRectangle(new Pen(Color.White, 1), new Rectangle(126, 0, 116, 204));
            }
        }

        public Bitmap getBitmap(int index)
        {
            // The bitmap is null until imageInit has run.
            if (bitmap == null) return null;
            var g = Graphics.FromImage(bitmap);
            g.Clear(Color.Transparent);
            // Builds the message lazily when the option is on but no message viewport exists yet.
            // index matters only for this step.
            if (data.IsMessage && msgV == null) msgInit(index);
            // Positions are recomputed on every draw, so changes to spacing, columns or the
            // viewport take effect without rebuilding the viewports.
            setPost();
            if (backImage != null)
                g.DrawImage(backImage, 0, 0, backImage.Width, backImage.Height);
            if (closeV != null) closeV.draw(g, 0, 0);
            if (data.IsMessage && msgV != null) msgV.draw(g, 0, 0);
            // Everything drawn after this point is clipped to the viewport rectangle. The
            // background, close button and message above are not clipped. viewportV supplies only
            // the clip; its tinted bitmap is not drawn here.
            g.Clip = new Region(viewportV.getRect(1));
            for (var i = 0; i < cgBtnsV.Length; i++)
            {
                if (cgBtnsV[i] != null && i < data.CGs.Count) cgBtnsV[i].draw(g, 0, 0);
            }
            // Thumbnails are drawn after all the buttons, so each picture lies over its button.
            // Entries at or beyond data.CGs.Count are skipped if the arrays are longer than the
            // list.
            for (var i = 0; i < cgPicV.Length; i++)
            {
                if (cgPicV[i] != null && i < data.CGs.Count) cgPicV[i].draw(g, 0, 0);
            }
            g.Dispose();
            return bitmap;
        }

        /// <summary>
        /// Fills the grid row by row. Each entry sits at the button template's X/Y plus the
        /// viewport origin plus column × SpanCol and row × SpanRow.
        /// </summary>
        private void setPost()
        {
            int X = 0, Y = 0;
            for (var i = 0; i < cgBtnsV.Length; i++)
            {
                // A null slot is skipped without advancing the column, so later entries close up
                // the gap.
                if (cgBtnsV[i] == null) continue;
                // As in getShowCount, an index that is negative or too large is clamped to 0 here.
                var j = data.BackButtonEx.Index >= 0 && data.BackButtonEx.Index < TempVar.Pdata.System.Buttons.Count ? data.BackButtonEx.Index : 0;
                var X2 = TempVar.Pdata.System.Buttons[j].X + data.Viewport.X + X * data.SpanCol;
                var Y2 = TempVar.Pdata.System.Buttons[j].Y + data.Viewport.Y + Y * data.SpanRow;
                cgBtnsV[i].setXY(X2, Y2, 1, 0, 0);
                // The thumbnail keeps a fixed offset (Cg_x, Cg_y) from its button.
                if (cgPicV[i] != null) cgPicV[i].setXY(data.Cg_x + X2, data.Cg_y + Y2, 1, 0, 0);
                X++;
                // Wraps to a new row after data.Column entries. Example: with Column 3, entries
                // 0–2 fill row 0 and entry 3 starts row 1 at column 0. A Column of 0 throws
                // DivideByZeroException here.
                if (X % data.Column == 0)
                {
                    X = 0;
                    Y++;
                }
            }
        }

        #endregion @DrawAll/getBitmap/SetPt

        #region @Action

        /*****************************************************
         * @function 列表选择更新
         * @param index 列表选项
         ****************************************************/
        public void listChange(int index)
        {
            // The list reports −1 when nothing is selected.
            if (index < 0) return;
            var cg = data.CGs[index];
            main.txtName.Text = cg.Name;
            main.txtMsg.Text = cg.Message;
            // Fills the path control with the entry's path under the Background folder.
            main.txtBtnGCPic.setText("Background\\" + cg.CGpath.name, false, -1);
            //图形刷新
            getCGPic(cg.CGpath.name);
            //文字初始化
            msgInit(index);
            updatePic(index);
            //刷新右侧图形
            main.picCGPic.Refresh();
            //刷新左侧图形
            main.picAll.Refresh();
        }

        /*****************************************
         * @function 更改显示上限
         *****************************************/
        public void changeMaxNum()
        {
            // The dialog opens with the current entry count as its starting value.
            var d = new NumberDialog(data.CGs.Count);
            d.ShowDialog();
            if (d.ok)
            {
                // showCount is overwritten with the chosen number before the comparisons below.
                showCount = d.num;
                var oldCount = data.CGs.Count;
                setMaxNum(d.num);
                if (d.num < showCount)
                {
                    if (oldCount > d.num)
                    {
                        for (var i = d.num; i < showCount; i++)
                        {
                            cgBtnsV[i] = null;
                            cgPicV[i] = null;
                        }
                    }
                    else
                    {
                        updateBtn(oldCount, d.num);
                    }
                }
                else
                {
                    // When the list grew, updateBtn resizes both viewport arrays to the new count
                    // and builds entries for the slots from oldCount onward.
                    if (oldCount < showCount)
                    {
                        updateBtn(oldCount, showCount);
                    }
                }
                // Selection returns to 0 because the previous index may no longer exist after
                // shrinking.
                main.dataList1.SelectedIndex = 0;
                main.picAll.Refresh();
                setApp();
            }
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "CG更改最大值", d.ok ? "设置：" + d.num : "取消");
        }

        /// <summary>
        /// @更新图片横线
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        private void updateBtn(int start, int end)
        {
            //图形
            var cgPicVBefore = new ViewportBitmap[cgPicV.Length];
            // The old arrays are copied so that their first start entries can be carried into the
            // new arrays, which take the length of data.CGs.Count.
            cgPicV.CopyTo(cgPicVBefore, 0);
            cgPicV = new ViewportBitmap[data.CGs.Count];
            for (var i = 0; i < start; i++)
            {
                cgPicV[i] = cgPicVBefore[i];
            }
            //横线
            var cgBtnVBefore = new ViewportBitmap[cgBtnsV.Length];
            cgBtnsV.CopyTo(cgBtnVBefore, 0);
            cgBtnsV = new ViewportBitmap[data.CGs.Count];
            for (var i = 0; i < start; i++)
            {
                cgBtnsV[i] = cgBtnVBefore[i];
            }
            for (var i = start; i < end; i++)
            {
                var btnImage = data.BackButtonEx.Index < 0 || data.BackButtonEx.Index >= SystemWin.systemData.Buttons.Count
                    ? null
                    : (Bitmap) ImageClass.SpeedLoadImage("Button",
                        SystemWin.systemData.Buttons[data.BackButtonEx.Index].NoneImage.name);
                // If the button image cannot be loaded, the loop stops, leaving this slot and all
                // later ones null. setPost and getBitmap then skip them.
                if (btnImage == null) return;
                cgBtnsV[i] = new ViewportBitmap(btnImage, 0, 0);
                updatePic(i);
            }
        }

        //数值设置
        private void setMaxNum(int max)
        {
            // Growing appends blank entries that have an empty name, an empty DEFAULT-type path
            // and an empty message.
            if (max > data.CGs.Count)
            {
                var add = max - data.CGs.Count;
                for (var i = 0; i < add; i++)
                {
                    data.CGs.Add(new CGData("", new FileName(FileName.typeF.DEFAULT, ""), ""));
                }
            }
            else
            {
                if (max == data.CGs.Count)
                {
                    return;
                }
                var count = data.CGs.Count;
                // Removes at index max repeatedly to trim the tail. Example: 5 entries and max 3
                // give two RemoveAt(3) calls, leaving 3 entries.
                for (var i = max; i < count; i++)
                {
                    data.CGs.RemoveAt(max);
                }
            }
            // The list is rebuilt only when the count actually changed.
            main.dataList1.InitList(data.CGs);
        }

        //更改名称
        public void setName(string name)
        {
            var i = main.dataList1.SelectedIndex;
            // An unchanged name returns early, so no list update, setApp call or log entry is
            // made.
            if (name == data.CGs[i].Name) return;
            data.CGs[i].Name = name;
            main.dataList1.setListMsg(i, name);
            setApp();
            LogClass.AddLog(LogClass.操作类型.键盘输入, @" 更改按钮Index:" + i, "数据库-CG-更改按钮名称为：" + name);
        }

        public void setMsg(string msg)
        {
            var i = main.dataList1.SelectedIndex;
            if (msg == data.CGs[i].Message) return;
            data.CGs[i].Message = msg;
            // The message bitmap is redrawn only if a message viewport already exists. Otherwise
            // the next getBitmap builds it.
            if (msgV != null)
            {
                msgV.setBitmap(DrawTextToViewportBitmap(msg, Color.Black));
                main.picAll.Refresh();
            }
            setApp();
            LogClass.AddLog(LogClass.操作类型.键盘输入, @" 更改按钮Index:" + i, "数据库-CG-更改按钮说明信息为：" + msg);
        }

        /// <summary>
        /// @更改图形库
        /// </summary>
        public void setCGPic(string path)
        {
            var i = main.dataList1.SelectedIndex;
            // Only the file name part of the chosen path is stored. A file with the same name
            // counts as no change.
            var names = FileClass.getSubFileName(path);
            if (names == data.CGs[i].CGpath.name) return;
            data.CGs[i].CGpath.name = names;
            getCGPic(path);
            updatePic(i);
            main.picAll.Refresh();
            setApp();
            LogClass.AddLog(LogClass.操作类型.鼠标单击, data.CGs[i].Name + "图形设置", "设置：" + data.CGs[i].CGpath);
        }

        public void updatePic(int index)
        {
            // Guards against calls before btnInit and against indexes outside the current list.
            if (cgPicV == null) return;
            if (index >= data.CGs.Count || index < 0) return;
            var bitmap = new Bitmap(TempVar.Pdata.Screen_hash.Width / 2, TempVar.Pdata.Screen_hash.Height / 2);
            Image image;
            var temp = data.CGs[index].CGpath.name;
            // An empty path falls back to the placeholder image. The placeholder stays at half the
            // screen size, while a real CG is halved from its own size.
            if (temp == "")
                image = ImageClass.SpeedLoadImage("System", data.Nopic.name);
            else
                image = ImageClass.SpeedLoadImage("Background", temp);
            // When neither image loads, only the right-hand preview is cleared; the thumbnail
            // viewport is left as it was.
            if (image != null)
            {
                if (temp != "")
                    bitmap = new Bitmap(image.Width / 2, image.Height / 2);
                var g = Graphics.FromImage(bitmap);
                g.DrawImage(image, 0, 0, bitmap.Width, bitmap.Height);
                g.Dispose();
                // A missing slot is rebuilt from scratch by setIndexPic, which loads the image
                // again and discards the bitmap drawn above.
                if (cgPicV[index] == null)
                    setIndexPic(index);
                else
                {
                    cgPicV[index].setBitmap(bitmap);
                    cgPicV[index].setWH(data.Zoom * 2, data.Zoom * 2);
                }
            }
            else
                main.picCGPic.Image = null;
        }

        /// <summary>
        /// @显示图形
        /// </summary>
        private void getCGPic(string path)
        {
            Image image;
            // The right-hand preview is fitted into 190×190 through ZoomBitmapEX. If loading
            // fails, the previous preview stays in place.
            if (path == "")
                image = ImageClass.ZoomBitmapEX(
                    ImageClass.SpeedLoadImage("System", FileClass.getSubFileName(data.Nopic.name)), 190, 190);
            else
                image = ImageClass.ZoomBitmapEX(
                    ImageClass.SpeedLoadImage("Background", FileClass.getSubFileName(path)), 190, 190);
            if (image == null) return;
            // Images larger than the box are scaled to fit; smaller ones are centred at their own
            // size.
            if (image.Width > main.picCGPic.Width || image.Height > main.picCGPic.Height)
            {
                main.picCGPic.SizeMode = PictureBoxSizeMode.Zoom;
            }
            else
            {
                main.picCGPic.SizeMode = PictureBoxSizeMode.CenterImage;
            }
            main.picCGPic.Image = image;
            main.picCGPic.Refresh();
        }

        public void copy(int index)
        {
            // Stores a reference, not a copy, so edits to the source entry before pasting show up
            // in what gets pasted.
            tempCG = data.CGs[index];
        }

        public void paste(int index)
        {
            if (tempCG == null) return;
            // The deep copy keeps the pasted entry independent of its source.
            data.CGs[index] = (CGData) ProjectClass.DeepCopy(tempCG);
            listChange(index);
            setApp();
        }

        public void del(int index)
        {
            // Deleting blanks the entry in place, so the list length and the positions of the
            // other entries stay the same.
            data.CGs[index] = new CGData("", new FileName(FileName.typeF.DEFAULT, ""), "");
            listChange(index);
            setApp();
        }

        public void setInterFace()
        {
            var cgui = new CGUISet(SystemWin.systemData.CG);
            cgui.ShowDialog();
            if (cgui.isOk)
            {
                // The result replaces both this controller's data and the shared system data, and
                // then every image is rebuilt for the current selection.
                data = SystemWin.systemData.CG = cgui.returnCG;
                getShowCount();
                imageInit(main.dataList1.SelectedIndex);
                main.picAll.Refresh();
                setApp();
            }
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "界面设置", "数据库-CG界面设置-" + (cgui.isOk ? "确定" : "取消"));
        }

        #endregion @Action

        /// <summary>
        /// @是否显示文字介绍勾选框
        /// </summary>
        /// <param name="isShow"></param>
        public void setShowMsg(bool isShow)
        {
            if (isInit) return;
            // Writes to SystemWin.systemData.CG while the log line reads data.IsMessage. The two
            // agree only while data refers to that same object, as it does after setInterFace.
            SystemWin.systemData.CG.IsMessage = isShow;
            main.picAll.Refresh();
            setApp();
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "显示文字介绍", "数据库-CG鉴赏-是否显示文字介绍：" + (data.IsMessage ? "是" : "否"));
        }

        /*****************************************************
         * @function 预览功能
         ****************************************************/

        public void preview()
        {
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "CG鉴赏预览", "");
            var title = makePreviewPic();
            WindowClass.OpenBrowsWin(title, "CG鉴赏效果浏览");
        }

        /// <summary>
        /// @预览效果图
        /// </summary>
        private Bitmap makePreviewPic()
        {
            var bitmap = new Bitmap(TempVar.Pdata.Screen_hash.Width, TempVar.Pdata.Screen_hash.Height);
            var g = Graphics.FromImage(bitmap);
            var UItitle = ImageClass.SpeedLoadImage("UI", TempVar.Pdata.System.Title.TitlePic.name);
            if (UItitle != null) g.DrawImage(UItitle, 0, 0, UItitle.Width, UItitle.Height);
            // Layers the current gallery composite over the title image. This needs the bitmap
            // created by imageInit.
            g.DrawImage(this.bitmap, 0, 0, this.bitmap.Width, this.bitmap.Height);
            g.Dispose();
            return bitmap;
        }

        public void setApp()
        {
            // Calls SystemWin.setApp(true) except while init is running.
            if (!isInit) SystemWin.setApp(true);
        }
    }
}
