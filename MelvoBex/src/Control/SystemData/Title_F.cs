/*
 * Runs the title-screen page of the system-data editor. It keeps six title-button slots in step
 * across three parallel structures: the coordinates and button ids in data.ButtonsEx, the drawable
 * ImageButton in imgButton, and the form's TextButton selector in btnHash, all indexed 0–5. init
 * loads the logo, background, music text and button images, then lays the buttons out from the
 * startX/startY/spacing fields. DrawTitle renders everything into a screen-sized bitmap, and
 * drawTitleMain scales it into picBoxTitle, centred by D_Val. Mouse handlers either move the whole
 * button group or, in free mode, a single selected button, converting scaled pointer coordinates
 * back to screen coordinates by dividing by zoom.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using MelvoBex.Dialog;
using MelvoBex.Root;
using MelvoBex.Dialog._2;
using MelvoBex.Dialog._5;
using MelvoBex.Dialog._11;
using MelvoBex.Properties;
using MelvoBex.Root.CollectionClass;
using DataStructure;

namespace MelvoBex.Control.SystemData
{
    //标题画面管理对象
    //与picBoxTitle 技术绑定
    public class Title_F
    {
        private Title main;//标题画面窗体对象
        public DataStructure.Title data;
        /// <summary>
        /// One slot per title button, parallel to data.ButtonsEx; a null slot means that button has
        /// no loadable normal image and is skipped in drawing, layout and hit tests.
        /// </summary>
        private ImageButton[] imgButton = new ImageButton[6];//6个滑块
        /// <summary>
        /// Snapshot taken in the constructor of every slot's coordinates; reNew restores the
        /// buttons to it.
        /// </summary>
        private List<Point> startPos;//记录按钮坐标

        /// <summary>
        /// Maps slot number 0–5 to the form's TextButton for that slot; getKey searches it in
        /// reverse.
        /// </summary>
        private Hashtable btnHash;//6个按钮在窗体上对应
        private Image imageTitle;//标题图
        /// <summary>
        /// Screen-sized canvas that DrawTitle renders into; it stays null until init or setTitlePic
        /// creates it.
        /// </summary>
        private Bitmap TitieImage;
        /// <summary>
        /// Scale from screen pixels to preview pixels, preview height divided by screen height; for
        /// example a 270-pixel-high box over a 540-pixel screen gives 0.5.
        /// </summary>
        public float zoom = 0.5f;//缩放比例
        /// <summary>
        /// Horizontal offset that centres the scaled canvas in picBoxTitle; it is added to every
        /// zoomed X and to every hit test.
        /// </summary>
        private int D_Val;

        public Rectangle ButtonsRect;//6个按钮整体区域
        /// <summary>
        /// Button id chosen for each slot, kept while a slot is disabled so IsUseButton can put it
        /// back when re-enabled.
        /// </summary>
        private List<int> beforeIndex = new List<int>();//记录下 启用前的按钮ID

        public string logName = "数据库设置-标题画面";

        /// <summary>
        /// Number of laid-out buttons counted by the last changeX or changeY that ran in offset
        /// mode; getButtonsRect multiplies it by spacing.
        /// </summary>
        private int buttonsMax=6;
        /// <summary>
        /// While true, changeX and changeY skip their own picBoxTitle refresh so a caller can batch
        /// several changes into one repaint.
        /// </summary>
        private bool noRf = false;//不刷新
        /// <summary>
        /// When false, changeX, changeY and getTheValue write no log entry, and getTheValue also
        /// makes no change; callers clear it while they write values themselves.
        /// </summary>
        public bool canset = false;//没有初始化场景可以设置
        //移动区域-和图形移动无关
        public int moveX1;
        public int moveY1;
        //移动后相对坐标
        public int moveX2;
        public int moveY2;

        //用于点击单个按钮移动区域
        public Rectangle TheButtonRect;
        //用于点击的哪个按钮
        public int SelectButtonIndex = 0;

        /// <summary>
        /// Order matters: main must be set before setHash reads its controls, and data must be
        /// non-null here because getStartPos reads data.ButtonsEx right away.
        /// </summary>
        public Title_F(Title title,DataStructure.Title t)
        {
            //传递窗体
            main = title;
            data = t;

            //生成对应的hash拖拽容器控件对应的实际数据
            btnHash = setHash();
            //记录按钮最初始的坐标位置-复位按钮会用到
            startPos = getStartPos();
        }
     

        //哈希关联窗体控件
        public Hashtable setHash()
        {
            // Keys are boxed ints 0–5, so lookups must use int keys such as btnHash[i].
            return new Hashtable()
            {
                {0,main.textButton4},//开始
                {1,main.textButton5},//载入
                {2,main.textButton7},//设置
                {3,main.textButton6},//画廊
                {4,main.textButton9},//帮助
                {5,main.textButton8}//退出
            };
        }

        //画出标题画面 没有背景图就全画上就好了
        //画标题画面用
        public void DrawTitle()
        {
            //创建画全游戏窗口的图像
            Graphics g = Graphics.FromImage(TitieImage);
            // Clearing to transparent is needed because the canvas is reused on every draw;
            // without it old button positions would stay visible when no background covers them.
            g.Clear(Color.Transparent);
            //设置高级绘图
            g.SmoothingMode = SmoothingMode.HighQuality;

            //画底图
            if (imageTitle != null) g.DrawImage(imageTitle, 0, 0, imageTitle.Width, imageTitle.Height);

            // Each drawn button is first moved to its current data coordinates, so edits to
            // data.ButtonsEx show up on the next draw without rebuilding the ImageButton.
            for (int i = 0; i < imgButton.Length; i++)
            {
                if (imgButton[i] == null) continue;
                imgButton[i].setXY(data.ButtonsEx[i].X, data.ButtonsEx[i].Y);
                imgButton[i].drawButton(g, 0, 0);
            }

            //关闭设置
            g.Dispose();
        }

        //初始化
        public void init()
        {
            //如果设置没有 返回
            if (data== null) return;
            //设置logo
            if(data.LogoPic.name=="")main.txtBtnLogo.setText("CALRANOR", false,-1);//设置按钮上的文本
            else main.txtBtnLogo.setText("UI\\" + data.LogoPic.name, true,-1);//设置按钮上的文本

            // An empty logo name falls back to the built-in resource, matching the "CALRANOR" text
            // set just above.
            Image img= data.LogoPic.name == "" ? Resources._6RLogo : ImageClass.SpeedLoadImage("UI", data.LogoPic.name);//显示
            setPic(img, main.picBoxLogo);//预览

            //设置背景图
            main.txtBtnPic.setText("Background\\" + data.TitlePic.name, true,-1);//设置按钮上的文本
            imageTitle = ImageClass.SpeedLoadImage("Background", data.TitlePic.name);//显示图
            //计算图的缩放
            if (TempVar.Pdata.Screen_hash.Width <= 0 || TempVar.Pdata.Screen_hash.Height <= 0)
            {
                // A non-positive screen size is replaced with 960x540 so the Bitmap below and the
                // zoom division both get positive sizes.
                TempVar.Pdata.Screen_hash = new ScreenHash(960, 540, "16:9");
            }
            //创建好大小
            TitieImage = new Bitmap(TempVar.Pdata.Screen_hash.Width, TempVar.Pdata.Screen_hash.Height);

            // Zoom is based on height only; the width left over is split evenly on both sides
            // through D_Val.
            zoom = (float)main.picBoxTitle.Height / TitieImage.Height;

            //设置音频
            main.txtBtnMusic.setText("BGM\\" + data.TitleBGM.Name.name, true,-1);//设置按钮上的文本

            //设置提取
            updateImgButton();

            //设置按钮们
            beforeIndex.Clear();
            // updateImgButton has already run, so any slot whose image failed to load now has
            // Index 0, and that id is what gets shown and remembered here.
            for (int i = 0; i < data.ButtonsEx.Length; i++)
            {
                ((TextButton)btnHash[i]).setText(SystemWin.systemData.Buttons[data.ButtonsEx[i].Index].Name, false, data.ButtonsEx[i].Index);
                beforeIndex.Add(data.ButtonsEx[i].Index);
            }
            //设置用Logo
            main.checkBox1.Checked = data.IsLogo;
            //设置起始坐标 和排列间距
            posChanged();
            // Runs after posChanged so the fields show the coordinates just laid out; false keeps
            // the row/column choice already on the form.
            setShowValue(false);

            // D_Val is computed only after posChanged, whose getButtonsRect used the older offset,
            // so getButtonsRect is called again at the end. Example: canvas 960 wide at zoom 0.5
            // is 480; a 492-pixel box gives D_Val = 6.
            float Width = TitieImage.Width * zoom;
            D_Val = (int)((main.picBoxTitle.Width - Width) / 2f);

            initCheckBox();
            getButtonsRect();
        }

        /// <summary>
        /// Unchecks the enable box of slots 1–5 whose button has no normal image name; it never
        /// checks a box, and slot 0 has no box here.
        /// </summary>
        public void initCheckBox()
        {
            if (SystemWin.systemData.Buttons[data.ButtonsEx[1].Index].NoneImage.name == "") main.checkBox4.Checked = false;
            if (SystemWin.systemData.Buttons[data.ButtonsEx[2].Index].NoneImage.name == "") main.checkBox5.Checked = false;
            if (SystemWin.systemData.Buttons[data.ButtonsEx[3].Index].NoneImage.name == "") main.checkBox6.Checked = false;
            if (SystemWin.systemData.Buttons[data.ButtonsEx[4].Index].NoneImage.name == "") main.checkBox8.Checked = false;
            if (SystemWin.systemData.Buttons[data.ButtonsEx[5].Index].NoneImage.name == "") main.checkBox7.Checked = false;
        }
        //所有按钮是否是一排
        public bool isRow()
        {
            // Collects positions of slots 0–4 that have at least one image name and compares the
            // first two found; with fewer than two it reports false.
            List<Point> temp = new List<Point>();
            for (int i = 0; i < 5; i++)
            {
                if (SystemWin.systemData.Buttons[data.ButtonsEx[i].Index].MoveImage.name == "" && SystemWin.systemData.Buttons[data.ButtonsEx[i].Index].NoneImage.name == "") continue;
                temp.Add(new Point(data.ButtonsEx[i].X, data.ButtonsEx[i].Y));
            }

            if (temp.Count >= 2)
            {
                if (temp[0].Y == temp[1].Y) return true;
                else return false;
            }
            else return false;
        }

        //判断按钮是否偏离了 是否有自由坐标的可能
        public bool IsFreeSet()
        {
            // Builds the layout the group fields would produce and compares it with the real
            // coordinates; true means a button has been placed off that grid. Example: row mode,
            // startX 100, spacing 120, slots 0 and 2 with images expect X 100 and 220, so slot 2
            // at 230 returns true.
            Point[] newPos = new Point[6];
            int count = 0;
            for (int i = 0; i < 6; i++)
            {
                if (SystemWin.systemData.Buttons[data.ButtonsEx[i].Index].MoveImage.name == "" && SystemWin.systemData.Buttons[data.ButtonsEx[i].Index].NoneImage.name == "") continue;

                if (main.chbRow.Checked)
                {
                    // count advances only for slots with images, so gaps from empty slots are
                    // closed up, matching how changeX and changeY place buttons.
                    newPos[i].X = (int)main.startX.Value + count * (int)main.spacing.Value;
                    newPos[i].Y = (int)main.startY.Value;
                }
                else
                {
                    newPos[i].X = (int)main.startX.Value;
                    newPos[i].Y = (int)main.startY.Value + count * (int)main.spacing.Value;
                }
                count++;
            }

            // Slots with no image names are skipped again so their stale coordinates never count
            // as a deviation.
            for (int i = 0; i < 6; i++)
            {
                if (SystemWin.systemData.Buttons[data.ButtonsEx[i].Index].MoveImage.name == "" && SystemWin.systemData.Buttons[data.ButtonsEx[i].Index].NoneImage.name == "") continue;

                if (newPos[i].X != data.ButtonsEx[i].X || newPos[i].Y != data.ButtonsEx[i].Y)
                {
                    return true;
                }
            }

            return false;
        }

        //刷新设置显示的坐标
        private void setShowValue(bool isRenew = false)
        {
            // Slot 0 is taken as the group origin whatever its state.
            main.startX.Value = data.ButtonsEx[0].X;
            main.startY.Value = data.ButtonsEx[0].Y;

            if (isRenew)
            {
                // With isRenew the orientation is inferred from slots 0 and 1: X 100 and 220 gives
                // row mode with spacing 120; equal X with Y 200 and 260 gives column mode with
                // spacing 60.
                int space = data.ButtonsEx[1].X - data.ButtonsEx[0].X;
                main.chbRow.Checked = space != 0;
                if (space == 0) space = data.ButtonsEx[1].Y - data.ButtonsEx[0].Y;
                main.spacing.Value = space;
            }
            else if (main.chbRow.Checked)
            {
                main.spacing.Value = data.ButtonsEx[1].X - data.ButtonsEx[0].X;
            }
            else
            {
                main.spacing.Value = data.ButtonsEx[1].Y - data.ButtonsEx[0].Y;
            }
        }

        //记录按钮坐标
        public List<Point> getStartPos()
        {
            List<Point> pos = new List<Point>();
            for (int i = 0; i < data.ButtonsEx.Length; i++)
            {
                pos.Add(new Point(data.ButtonsEx[i].X, data.ButtonsEx[i].Y));
            }
            return pos;
        }

        //根据需求重新提取按钮
        public void updateImgButton()
        {
            // Rebuilds every slot from the current button ids; a slot whose normal image fails to
            // load is reset to id 0 in the data itself, not only in the preview.
            for (int i = 0; i < data.ButtonsEx.Length; i++)
            {
                if (data.ButtonsEx[i] != null)
                {
                    Image[] img = new Image[] { 
                        ImageClass.loadImage(TempVar.ProjectPath + @"\Graphics\Button\" + SystemWin.systemData.Buttons[data.ButtonsEx[i].Index].NoneImage.name), 
                        ImageClass.loadImage(TempVar.ProjectPath + @"\Graphics\Button\" + SystemWin.systemData.Buttons[data.ButtonsEx[i].Index].MoveImage.name) 
                    };

                    if (img[0] == null)
                    {
                        data.ButtonsEx[i].Index = 0;
                        imgButton[i] = null;
                    }
                    else
                    {
                        imgButton[i] = new ImageButton(img, data.ButtonsEx[i].X, data.ButtonsEx[i].Y, true, false);//构建按钮
                    }
                }
            }
        }

        //修改X坐标
        public void changeX(int x)
        {
            // Skipped while the form is initialising so setting the numeric fields does not move
            // buttons.
            if (main.isInit) return;
            //计算主按钮偏移
            int offsetleft = 0;

            // Row mode places each slot that has an ImageButton one spacing apart and leaves empty
            // slots untouched; for example x 100, spacing 120 and slots 0, 1 and 3 present give X
            // 100, 220 and 340 with buttonsMax 3.
            if (main.chbRow.Checked)
            {
                for (int i = 0; i < data.ButtonsEx.Length; i++)
                {
                    if (imgButton[i] != null)
                    {
                        data.ButtonsEx[i].X = x + offsetleft * (int)main.spacing.Value;
                        offsetleft++;
                    }
                }
            }
            else
            {
                // Column mode lines every slot, empty ones too, up on the same X; offsetleft stays
                // 0, so buttonsMax keeps the value changeY set.
                for (int i = 0; i < data.ButtonsEx.Length; i++)
                {
                    data.ButtonsEx[i].X = x;
                }
            }

            // A zero count is ignored so buttonsMax never drops to zero and collapses ButtonsRect.
            if (offsetleft != 0) buttonsMax = offsetleft;

            getButtonsRect();

            if (!noRf)
            {
                main.picBoxTitle.Refresh();
            }

            if (canset) LogClass.AddLog(LogClass.操作类型.鼠标单击, "标题按钮起始X坐标", logName + "标题起始按钮X坐标-微调至-" + x);
        }

        //修改Y坐标
        public void changeY(int y)
        {
           // Mirror of changeX: row mode gives every slot the same Y, column mode steps Y by
           // spacing over present slots only.
           if (main.isInit) return;
           //计算主按钮偏移
           int offsetleft = 0;

           if (main.chbRow.Checked)
           {
               for (int i = 0; i < data.ButtonsEx.Length; i++)
               {
                   data.ButtonsEx[i].Y = y;
               }
           }
           else
           {
               for (int i = 0; i < data.ButtonsEx.Length; i++)
               {
                   if (imgButton[i] != null)
                   {
                       data.ButtonsEx[i].Y = y + offsetleft * (int)main.spacing.Value;
                       offsetleft++;
                   }
               }
           }

           if (offsetleft != 0) buttonsMax = offsetleft;

           getButtonsRect();

           if (!noRf)
           {
               main.picBoxTitle.Refresh();
           }

           if (canset) LogClass.AddLog(LogClass.操作类型.鼠标单击, "标题起始按钮Y坐标", logName + "标题按钮Y坐标-微调至-" + y);
        }

        //坐标间距被改变
        public void posChanged()
        {
            // Refresh and logging are suppressed while both axes are applied, then one repaint
            // follows. changeY runs first, then changeX, and only the call matching the current
            // orientation updates buttonsMax.
            noRf = true;
            canset = false;
            changeY((int)main.startY.Value);
            changeX((int)main.startX.Value);
            getButtonsRect();
            main.picBoxTitle.Refresh();
            noRf = false;
            canset = true;

            // Logs the orientation only when the change comes from the user, not during form
            // initialisation.
            if(!main.isInit)LogClass.AddLog(LogClass.操作类型.鼠标单击, main.chbRow.Text, logName + (main.chbRow.Checked ? "-按钮横向排列" : "-按钮纵向排列"));
        }

        //复位坐标
        public void reNew()
        {
            // Restores the snapshot and rebuilds the images, then setShowValue(true) infers
            // orientation and spacing from the restored positions before the layout is reapplied
            // through the normal change path.
            canset = false;
            // Focus is moved to the form, so a numeric field being edited is no longer active
            // while its value is overwritten.
            main.Focus();
            for (int i = 0; i < data.ButtonsEx.Length; i++)
            {
                data.ButtonsEx[i].X = startPos[i].X;
                data.ButtonsEx[i].Y = startPos[i].Y;
            }

            updateImgButton();
            setShowValue(true);

            noRf = true;
            // Lays the buttons out again from the inferred start and spacing; with noRf set, the
            // only repaint is the one at the end.
            changeX((int)main.startX.Value);
            changeY((int)main.startY.Value);
            noRf = false;

            getButtonsRect();
            main.picBoxTitle.Refresh();
            canset = true;
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "复位", logName + "坐标复位");
        }
    
        //设置Logo
        public void setLogo(string path)
        {
            // Stores the path split into its folder and file name, then shows the loaded image in
            // the logo preview.
            data.LogoPic = new FileName( EventClass.getUIFrom(path), FileClass.getSubFileName(path));
            setPic(ImageClass.loadImage(path), main.picBoxLogo);
        }

        //预览图的设置
        public void setPic(Image img, PictureBox pBox)
        {
            //判断logo图的大小是否比窗口大
            if (img == null)
            {
                // A missing image clears the preview and logs the empty case rather than throwing.
                pBox.Image = null;
                LogClass.AddLog(LogClass.操作类型.鼠标单击, main.checkBox1.Text, logName + "设置LOGO-空图或未找到图片");
            }
            else
            {
                // Images larger than the box in either dimension are scaled to fit; smaller ones
                // are shown centred at their own size.
                if (img.Width > pBox.Width || img.Height > pBox.Height)
                {
                    pBox.SizeMode = PictureBoxSizeMode.Zoom;
                }
                else
                {
                    pBox.SizeMode = PictureBoxSizeMode.CenterImage;
                }

                pBox.Image = img;

                LogClass.AddLog(LogClass.操作类型.鼠标单击, main.checkBox1.Text, logName + "设置LOGO-图片：" + data.LogoPic.name);
            }
        }

        //设置新的标题画面
        public void setTitlePic(string path)
        {
            //路径文本设置
            data.TitlePic = new FileName(EventClass.getUIFrom(path), FileClass.getSubFileName(path));
            //加载图片
            imageTitle = ImageClass.loadImage(TempVar.ProjectPath+ @"\Graphics\Background\" + data.TitlePic.name);
            //重新生成画面对象
            TitieImage = new Bitmap(TempVar.Pdata.Screen_hash.Width, TempVar.Pdata.Screen_hash.Height);
            //计算缩放
            if (imageTitle != null)
            {
                // Zoom is updated only when the image loaded; D_Val is still recomputed below from
                // the new canvas and the existing zoom.
                zoom = (float)main.picBoxTitle.Height / TitieImage.Height;
                LogClass.AddLog(LogClass.操作类型.鼠标单击, "设置标题图形", logName + "标题图形-图片：" + data.TitlePic.name);
            }
            else LogClass.AddLog(LogClass.操作类型.鼠标单击, "标题图形", logName + "标题图形-空图或未找到图片");

            float Width = TitieImage.Width * zoom;
            D_Val = (int)((main.picBoxTitle.Width - Width) / 2f);

            //区域计算
            getButtonsRect();
            //刷新预览图
            main.picBoxTitle.Refresh();
        }

        //设置背景音乐
        public void setMusic(string[] strs)
        {
            // strs[0] holds the music path and strs[1] the volume; Convert.ToInt32 throws on a
            // volume that is not numeric.
            data.TitleBGM.Name = new FileName(EventClass.getUIFrom(strs[0]), FileClass.getSubFileName(strs[0]));
            data.TitleBGM.Volume = Convert.ToInt32(strs[1]);

            LogClass.AddLog(LogClass.操作类型.鼠标单击, "设置标题音乐", logName+"标题音乐-" + (data.TitleBGM.Name.name == "" ? "无音乐" : data.TitleBGM.Name.name + "音量：" + data.TitleBGM.Volume));
        }
    
        //绘制标题画面所有东西-算上了缩放
        public void drawTitleMain(Graphics g)
        {
            // Returns until init or setTitlePic has made the canvas, since DrawTitle writes into
            // it.
            if (TitieImage == null) return;
            //刷新画面
            DrawTitle();

            float width = TitieImage.Width * zoom;
            float height = TitieImage.Height * zoom;
            //标题图形
            g.DrawImage(TitieImage, D_Val, 0, width, height);

            //先给左右的直角部分填充
            g.FillRectangle(new SolidBrush(Color.FromArgb(150, 255, 150, 60)), new Rectangle(0, 0, D_Val, main.picBoxTitle.Height));
            // The right strip starts where the scaled canvas ends and uses the same width as the
            // left margin.
            g.FillRectangle(new SolidBrush(Color.FromArgb(150, 255, 150, 60)), new Rectangle(D_Val + (int)(TitieImage.Width * zoom), 0, D_Val, main.picBoxTitle.Height));

            // Draws a white outline chosen by the safe-line ratio setting; any other value draws
            // no outline.
            if (ToolSet.SafeLineRatio == "16:9")
            {
                g.DrawRectangle(new Pen(Color.White, 1f), 
                    new Rectangle(0, 0, 491, 275));
            }
            else if (ToolSet.SafeLineRatio == "4:3")
            {
                g.DrawRectangle(new Pen(Color.White, 1f), 
                    new Rectangle(61, 0, 370, 275));
            }
            else if (ToolSet.SafeLineRatio == "9:16")
            {
                g.DrawRectangle(new Pen(Color.White, 1f), 
                    new Rectangle(168, 0, 156, 275));
            }

            //完成
        }


        //设置按钮
        public void setButton(TextButton txtBtn)
        {
            // Finds which slot the TextButton belongs to and takes the new button id from its
            // first returned value.
            int index = getKey(txtBtn);
            int val = Convert.ToInt32(txtBtn.returns[0]);

            LogClass.AddLog(LogClass.操作类型.鼠标单击,logName, "标题按钮-" + data.ButtonsEx[index].Index +"=>"+ val);

            data.ButtonsEx[index].Index = val;
            // Also stored in beforeIndex so disabling and re-enabling the slot keeps this choice.
            beforeIndex[index] = val;
            updateImgButton();//更新数据

            // In free mode hand-placed coordinates are kept and only repainted; otherwise
            // posChanged re-lays the group so a new or removed image is placed on the grid.
            if (main.chbFree.Checked)
            {
                main.picBoxTitle.Refresh();
            }
            else
            {
                posChanged();//刷新一下
            }

            //完毕
        }

        //返回按钮对应的值是多少
        public int getKey(TextButton txtBtn)
        {
            // Compares references against slots 0 to Count-1; -1 means the control is not one of
            // the six.
            for (int i = 0; i < btnHash.Count; i++)
            {
                if (btnHash[i] == txtBtn) return i;
            }

            return -1;
        }

        //自由按钮点击了
        public void setXYStyle()
        {
            // Reads the new state of the free-coordinates box; leaving free mode while buttonApp
            // is enabled asks for confirmation, and Cancel re-checks the box and stops.
            bool b = main.chbFree.Checked;
            if (!b && SystemWin.buttonApp.Enabled)
            {
                if (MessageBox.Show("取消自由坐标您设置的坐标将会丢失，是否继续？", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.Cancel)
                {
                    main.chbFree.Checked = true;
                    LogClass.AddLog(LogClass.操作类型.鼠标单击, main.chbFree.Text, logName + "取消自由坐标-设置");
                    return;
                }
                LogClass.AddLog(LogClass.操作类型.鼠标单击, main.chbFree.Text, logName + "取消自由坐标-取消");
            }

            // Free mode enables the single-button fields and disables the group fields, and the
            // other way round.
            main.gbAllXY.Enabled = !b;
            main.gbSingleXY.Enabled = b;

            // Clears selection and drag state on every button so no stale highlight survives the
            // switch.
            foreach (ImageButton imgBtn in imgButton)
            {
                if (imgBtn == null) continue;
                imgBtn.isMove = false;
                imgBtn.IsSelect = false;
            }

            if (b)
            {
                // canset stays false while the single fields are filled, so getTheValue, if
                // reached during these writes, returns without writing back or logging.
                canset = false;
                if(imgButton[0] != null)imgButton[0].IsSelect = true;
                main.singleX.Value = data.ButtonsEx[0].X;
                main.singleY.Value = data.ButtonsEx[0].Y;
                main.picBoxTitle.Refresh();
                canset = true;
            }
            else
            {
                // Leaving free mode snaps every button back onto the grid from the group fields,
                // discarding hand placement.
                posChanged();
            }

            LogClass.AddLog(LogClass.操作类型.鼠标单击, main.chbFree.Text, logName + "使用自由坐标");
        }

        //是否启用按键 将按钮内存下来
        public void IsUseButton(CheckBox chb,bool f)
        {
            // The slot number comes from the checkbox Tag, and any exception in the body is caught
            // and ignored.
            int index = Convert.ToInt32(chb.Tag);
            try
            {
                ((TextButton)btnHash[index]).Enabled = f;

                if (f)
                {
                    // Enabling restores the remembered id and rebuilds that slot's ImageButton;
                    // the entry is also replaced by a fresh AvgButtonIndex carrying that id and
                    // the current coordinates.
                    data.ButtonsEx[index].Index = beforeIndex[index];
                    setImgButtonIndex(index);
                    data.ButtonsEx[index] = new AvgButtonIndex(beforeIndex[index], data.ButtonsEx[index].X, data.ButtonsEx[index].Y);
                    
                    setImgButtonIndex(index);

                    ((TextButton)btnHash[index]).setText(SystemWin.systemData.Buttons[data.ButtonsEx[index].Index].Name, false,data.ButtonsEx[index].Index);
                }
                else
                {
                    //为了是Index保持能用 保证是空按钮
                    data.ButtonsEx[index].Index = 0;
                    // Disabling keeps id 0 in the data so lookups into the button list stay in
                    // range, and drops the slot from drawing and layout.
                    imgButton[index] = null;

                    LogClass.AddLog(LogClass.操作类型.鼠标单击, "","");
                }

                LogClass.AddLog(LogClass.操作类型.鼠标单击, logName, "标题按钮-"+chb.Text + (f ? "有" : "无"));
               
                // Outside free mode the group is re-laid so remaining buttons close the gap.
                if (!main.chbFree.Checked) posChanged();//刷新

                main.picBoxTitle.Refresh();
            }
            catch
            {

            }
        }

        //设置按钮的实际内容
        public void setImgButtonIndex(int index)
        {
            // Same loading rule as updateImgButton but for one slot, and unlike it the data id is
            // left unchanged when the normal image is missing.
            Image[] img = new Image[] { 
                        ImageClass.loadImage(TempVar.ProjectPath + @"\Graphics\Button\" + SystemWin.systemData.Buttons[data.ButtonsEx[index].Index].NoneImage.name), 
                        ImageClass.loadImage(TempVar.ProjectPath + @"\Graphics\Button\" + SystemWin.systemData.Buttons[data.ButtonsEx[index].Index].MoveImage.name) 
            };

            if (img[0] == null) imgButton[index] = null;
            else imgButton[index] = new ImageButton(img, data.ButtonsEx[index].X, data.ButtonsEx[index].Y, true, false);
        }

        //查看大预览
        public void LookBigPic()
        {
            // Selection and drag flags are cleared and the preview repainted, then TitieImage is
            // shown as the background of a modal window sized from it.
            foreach (ImageButton imgBtn in imgButton)
            {
                if (imgBtn == null) continue;
                imgBtn.isMove = false;
                imgBtn.IsSelect = false;
            }

            main.picBoxTitle.Refresh();

            //生成新窗体
            Form tempF = new Form();
            tempF.FormBorderStyle = FormBorderStyle.FixedDialog;
            tempF.StartPosition = FormStartPosition.CenterScreen;
            tempF.Size = new Size(TitieImage.Width + 8, TitieImage.Height + 27);
            tempF.MaximizeBox = false;
            tempF.MinimizeBox = false;
            tempF.Text = "标题画面浏览";
            tempF.ShowInTaskbar = false;
            tempF.BackColor = Color.Black;
            // Any click on the preview window closes it, since the form has neither a minimize nor
            // a maximize box.
            tempF.Click += tempF_Click;

            tempF.BackgroundImage = TitieImage;
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "预览", logName+"-预览-开始");
            tempF.ShowDialog();
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "预览", logName + "-预览-结束");
        }

        //窗体关闭
        void tempF_Click(object sender, EventArgs e)
        {
            ((Form)sender).Close();
        }


        //设置显示的坐标
        public void setShowXY(int x,int y)
        {
            // isInit is raised around the writes so getTheValue and changeX/changeY return early
            // if reached, and the displayed values change without moving anything.
            main.isInit = true;
            main.singleX.Value = x;
            main.singleY.Value = y;
            main.isInit = false;
        }

        //选择标题模板
        public void makeTitle()
        {
            // The chooser is modal; an empty newTitle means nothing was picked and no state
            // changes.
            TitleSelect select = new TitleSelect(SystemWin.systemData);
            select.ShowDialog();
            if (select.newTitle != "")
            {
                setTitlePic(select.newTitle);
                main.txtBtnPic.setText(select.newTitle, true, -1);
                if (SystemWin.systemData != null)
                {
                    // Copies the button list from systemData into the project data, then rebuilds
                    // slot images, selector texts and beforeIndex the same way init does.
                    TempVar.Pdata.System.Buttons = (List<AvgButton>)ProjectClass.DeepCopy(SystemWin.systemData.Buttons);
                    updateImgButton();
                    beforeIndex.Clear();
                    for (int i = 0; i < data.ButtonsEx.Length; i++)
                    {
                        ((TextButton)btnHash[i]).setText(SystemWin.systemData.Buttons[data.ButtonsEx[i].Index].Name, false, data.ButtonsEx[i].Index);
                        beforeIndex.Add(data.ButtonsEx[i].Index);
                    }
                    initCheckBox();
                    main.picBoxTitle.Refresh();
                }
            }
        }


        //区域计算
        public void getButtonsRect()
        {
            //首先找到最大区域
            int firstIndex = getFirstIndex();
            //如果是空 就算了
            if (imgButton[firstIndex] == null) return;

            // The group rectangle starts at the first present button; row mode spans buttonsMax
            // spacings wide with that button's unscaled height, column mode the reverse. If no
            // slot is present, getFirstIndex returns 0, the null slot makes the method return
            // early, and ButtonsRect keeps its old value.
            if (main.chbRow.Checked) ButtonsRect = new Rectangle(data.ButtonsEx[firstIndex].X, data.ButtonsEx[firstIndex].Y, buttonsMax * (int)main.spacing.Value, imgButton[firstIndex].getRect(1f,0).Height);
            else ButtonsRect = new Rectangle(data.ButtonsEx[firstIndex].X, data.ButtonsEx[firstIndex].Y, imgButton[firstIndex].getRect(1f, 0).Width, buttonsMax * (int)main.spacing.Value);

            ButtonsRect = RectZoom(ButtonsRect);
        }

        //得到第一个按钮
        public int getFirstIndex()
        {
            // Returns 0 when every slot is empty, so callers must still check that slot for null.
            for (int i = 0; i < imgButton.Length; i++)
            {
                if (imgButton[i] != null) return i;
            }
            return 0;
        }

        //判断是否点击在移动区域中 用于批量移动按钮
        public bool IsAllMove(MouseEventArgs e)
        {
            // Half-open test in preview coordinates, so a point on the right or bottom edge is
            // outside.
            return e.X >= ButtonsRect.X && e.X < ButtonsRect.X + ButtonsRect.Width &&
                e.Y >= ButtonsRect.Y && e.Y < ButtonsRect.Y + ButtonsRect.Height;
        }

        //将得到的物理坐标转换成 缩放后画面坐标
        public Rectangle RectZoom(Rectangle rect)
        {
            // Rectangle is a struct, so only this copy is changed. Example: zoom 0.5 and D_Val 6
            // turn X 100 into 56 and width 300 into 150.
            rect.X =  D_Val + (int)(rect.X * zoom);
            rect.Y = (int)(rect.Y * zoom);
            rect.Width = (int)(rect.Width * zoom);
            rect.Height = (int)(rect.Height * zoom);
            return rect;
        }

        //批量移动之后的数据处理
        public void moveTheButtons(MouseEventArgs e)
        {
            noRf = true;

            //因为画面进行了缩放， 移动的也是这个缩放后的 ，但是要设置和设置和缩放无关的数据 所有要先 除以缩放
            int tempX = moveX2 - moveX1 + (int)(e.X / zoom);
            int tempY = moveY2 - moveY1 + (int)(e.Y / zoom);
            
            //修改新的坐标
            changeX(tempX);
            // Both axes are reapplied through the normal layout path, so the group keeps its
            // spacing; noRf holds their refreshes until the one below.
            changeY(tempY);

            getButtonsRect();//重新得到区域
            main.picBoxTitle.Refresh();//刷新
            // Puts slot 0's new position into the group fields; posChanged is not called directly
            // here.
            setValue();
            noRf = false;
        }

        //同步显示值
        public void setValue()
        {
            main.startX.Value = data.ButtonsEx[0].X;
            main.startY.Value = data.ButtonsEx[0].Y;
        }



        //单独移动区域 ；
        //判断是否点中单个按钮 需要加D_Val   相对于左侧缘
        public bool IsMoveTheButton(MouseEventArgs e)
        {

            bool b = false;
            int tempIndex = 0;
            // Slots are tested in order and the first hit wins, so overlapping buttons resolve to
            // the lowest slot.
            for (tempIndex = 0; tempIndex < imgButton.Length; tempIndex++)
            {
                if (imgButton[tempIndex] == null) continue;
                if (imgButton[tempIndex].Click(e, zoom, D_Val, 0))
                {
                    TheButtonRect = imgButton[tempIndex].getRect(zoom, D_Val);
                    b = true;
                    break;
                }
            }

            //设置所有的按钮为不选中状态
            if (b)
            {
                for (int i = 0; i < imgButton.Length; i++)
                {
                    // The hit button only has its drag flag cleared; the others lose selection as
                    // well.
                    if (i == tempIndex)
                    {
                        imgButton[i].isMove = false;
                    }
                    else
                    {
                        if (imgButton[i] == null) continue;
                        imgButton[i].IsSelect = false;
                        imgButton[i].isMove = false;
                    }

                }
                SelectButtonIndex = tempIndex;
                main.picBoxTitle.Refresh();
                return true;
            }
            else return false;
        }

        //移动一个按钮
        public void MoveTheButton(MouseEventArgs e)
        {
            // Same conversion as moveTheButtons but applied to the selected slot only, with no
            // grid layout.
            int tempX = moveX2 - moveX1 + (int)(e.X / zoom);
            int tempY = moveY2 - moveY1 + (int)(e.Y / zoom);

            data.ButtonsEx[SelectButtonIndex].X = tempX;
            data.ButtonsEx[SelectButtonIndex].Y = tempY;

            // canset is cleared while the single fields are synced, so getTheValue returns early
            // if reached and does not log each drag step.
            canset = false;
            setTheValue();
            canset = true;
            //刷新画面
            main.picBoxTitle.Refresh();
        }

        //同步显示
        public void setTheValue()
        {
            main.singleX.Value = data.ButtonsEx[SelectButtonIndex].X;
            main.singleY.Value = data.ButtonsEx[SelectButtonIndex].Y;
        }

        //手动设置单个按钮坐标
        public void getTheValue()
        {
            // Returns early during internal syncs and form setup so only user edits of the single
            // fields move the selected button.
            if (!canset) return;
            if (main.isInit) return;
            data.ButtonsEx[SelectButtonIndex].X = (int)main.singleX.Value;
            data.ButtonsEx[SelectButtonIndex].Y = (int)main.singleY.Value;
            main.picBoxTitle.Refresh();
            if (canset) LogClass.AddLog(LogClass.操作类型.鼠标单击, "单个按钮坐标设置", logName + "单个按钮坐标微调");
        }
    }
}
