/*
 * Runs an editor for a dialogue-box layout stored in a TalkData. It builds bitmaps for the talk
 * window, name window, face frame, sample name and message text, a resizable text region and up to
 * six image buttons. getPost places them, getBitmap composes them on a screen-sized canvas, and
 * DrawAll scales that canvas into main.pictureBox4. mouseDown hit-tests the pieces in a fixed
 * priority and records the chosen one in mouseWhat; pictureBox4_MouseMove turns pointer movement
 * into new values in data. init must run before anything is drawn, and reNew reloads the saved
 * settings and runs init again.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using MelvoBex.Dialog._1;
using MelvoBex.Dialog._2;
using MelvoBex.Game;
using DataStructure;
using MelvoBex.Root;
using MelvoBex.Properties;
namespace MelvoBex.Control.SystemData
{
    /// <summary>
    /// Layout values in data are pixel offsets in screen space. The pieces' x and y are absolute
    /// positions in a space shifted up by cont, so every draw adds cont to y.
    /// </summary>
    public class Message_F
    {
        /// <summary>
        /// Owning form; its picture box, radio buttons and text buttons are read and written
        /// directly throughout.
        /// </summary>
        public Message main;
        /// <summary>
        /// Edited in place by every setter and drag, so changes reach the caller's TalkData without
        /// a copy step.
        /// </summary>
        public TalkData data;
        /// <summary>
        /// Deep copy taken in the constructor, before any edit is made.
        /// </summary>
        public TalkData beforedata;
        ViewportBitmap picName;
        ViewportBitmap picTalk;
        ViewportBitmap picFaceWin;
        /// <summary>
        /// Resizable region where the dialogue text is shown; it follows msgText's position and
        /// takes its size from P_viewW and P_viewH.
        /// </summary>
        ViewportBitmap viewport;
        Bitmap viewbmp;
        /// <summary>
        /// One slot per button position, null when that position has no usable normal image; the
        /// loops skip null slots.
        /// </summary>
        public ImageButton[] imageButtons = new ImageButton[6];
        /// <summary>
        /// Screen-sized canvas, created in ImageInit; until then DrawAll returns without drawing.
        /// </summary>
        Bitmap bitmap;
        /// <summary>
        /// While true, change() does not mark the project modified and several setters skip
        /// logging; setShowXY also raises it briefly.
        /// </summary>
        public bool isInit = false;
        /// <summary>
        /// Picture-box height divided by screen height, so one screen pixel maps to zoom display
        /// pixels.
        /// </summary>
        float zoom;
        Image face;
        ViewportBitmap nameText;
        ViewportBitmap msgText;
        Color cName;
        Color cTalk;
        /// <summary>
        /// Half the screen height. Because every draw adds cont to y, TalkWin.Y ends up measured
        /// upward from the bottom of the screen.
        /// </summary>
        int cont;
        /// <summary>
        /// Drag anchors: the pointer at press time in unzoomed units (tempX1, tempY1) and the
        /// dragged value at press time (tempX2, tempY2).
        /// </summary>
        int tempX1, tempX2;
        int tempY1, tempY2;
        int getX, getY;
        /// <summary>
        /// Left margin of the scaled canvas inside the picture box; d_val_y is the display y of
        /// piece-space zero.
        /// </summary>
        int d_val = 0;
        int d_val_y = 0;
        /// <summary>
        /// Direction used when the buttons are laid out as a group: a row when true, a column when
        /// false.
        /// </summary>
        public bool isRow = true;
        /// <summary>
        /// When true, each button is dragged on its own; when false, all buttons move together as a
        /// row or column.
        /// </summary>
        public bool isbtnFree = true;
        /// <summary>
        /// Distance in screen pixels added between the origins of consecutive buttons in group
        /// layout.
        /// </summary>
        public int btnSpan = 10;
        public string logName = "数据库设置-对话框";
        /// <summary>
        /// Cleared while a drag or a programmatic update runs, so the change handlers do not log
        /// every step.
        /// </summary>
        public bool canSetLog = true;
        /// <summary>
        /// True only while setTalkBtn runs; isEnableBtn reads it and then keeps the chosen button
        /// index.
        /// </summary>
        bool isSetButton = false;
        /// <summary>
        /// Drawing surface of the preview window; this one instance is reused by every makeForm
        /// call.
        /// </summary>
        PictureBox pb = new PictureBox();
        /// <summary>
        /// Drag target flags, indexed like setSelect: 0 talk window, 1 name window, 2 message text,
        /// 3 face frame, 4 buttons, 5 name text, 6 text region.
        /// </summary>
        public bool[] mouseWhat = new bool[7];
        /// <summary>
        /// Handle of the text region that was grabbed, as reported by viewport.isMove (1 to 9).
        /// </summary>
        public int moveViewWhat = -1;
        public bool moveIng = false;
        /// <summary>
        /// Group hit rectangle in display coordinates. Its X already includes d_val, and
        /// IsMoveButtons adds d_val_y to its Y.
        /// </summary>
        Rectangle buttonsRect;
        /// <summary>
        /// Index of the button being edited, or -1 when none is selected.
        /// </summary>
        public int SelectButtonIndex = -1;
        Form tempF;
        //自定义对话框效果预览
        setPreview setForm;
        Bitmap Browback;
        Bitmap BrowHalf;
        /// <summary>
        /// Preview-only switches that the setPreview check boxes toggle.
        /// </summary>
        bool isShowFace = true;
        bool showNameWin = true;
        /// <summary>
        /// Quick-setting form for the talk layout; stays null unless it is open.
        /// </summary>
        Message_TalkSet tempTSF;

        /// <summary>
        /// Button-setting form; while it is open, drags and selections mirror coordinates into its
        /// number boxes.
        /// </summary>
        public Message_BtnSet tempBSF;

        public Message_F(Message msg, TalkData talk)
        {
            main = msg;
            data = talk;
            // The snapshot is a deep copy, so later edits to data do not change it.
            beforedata = (TalkData)ProjectClass.DeepCopy(talk);
        }
        public void init()
        {
            // Raised for the whole rebuild so that setting controls and values neither logs nor
            // marks the project modified.
            isInit = true;
            // The name and the message sample both start in the system message font colour.
            cName = cTalk = Game_Message.StringToColor(TempVar.Pdata.System.FontColor_MSG);
            initNameWin();
            initTalkWin();
            // ImageInit must run before getTalkTextView, because getTalkTextView reads msgText,
            // which TextInt creates here.
            ImageInit();
            updateImgBtn();
            // Group or free mode is inferred from the stored positions, not saved as a flag.
            isbtnFree = IsFreeSet();
            getTalkTextView();
            isInit = false;
        }
        void initNameWin()
        {
            // The text button shows the picture path with a UI\ prefix, and the bitmap is loaded
            // from the UI folder.
            main.txtBtnName.setText("UI\\" + data.NameWinS.BackPic.name, true, -1);
            picName = getImage(data.NameWinS.BackPic.name);
        }
        void initTalkWin()
        {
            // getAvgButton returns null past the end of the button list, so an out-of-range
            // SelectPic shows an empty caption.
            main.textButton1.setText(getAvgButton(data.SelectPic) == null ? "" : getAvgButton(data.SelectPic).Name, false, -1);
            main.txtBtnTalk.setText("UI\\" + data.TalkWin.BackPic.name, true, -1);
            picTalk = getImage(data.TalkWin.BackPic.name);
            picFaceWin = getImage(data.TalkWin.FacePic.name);
            // FaceStyle 0 selects the half-body radio, 1 the in-box radio, 2 the outside radio;
            // only in-box mode puts the face frame picture into its text button. Any other value
            // leaves the radios untouched.
            switch (data.FaceStyle)
            {
                case 0:
                    main.rdoHalf.Checked = true;
                    break;
                case 1:
                    main.rdoIn.Checked = true;
                    main.txtBtnFace.setText("UI\\" + data.TalkWin.FacePic.name, true, -1);
                    break;
                case 2:
                    main.rdoOut.Checked = true;
                    break;
            }
        }
        /// <summary>
        /// Returns null only when index is at or past the end of SystemWin.systemData.Buttons.
        /// </summary>
        public AvgButton getAvgButton(int index)
        {
            if (index >= SystemWin.systemData.Buttons.Count)
                return null;

            return SystemWin.systemData.Buttons[index];
        }
        /// <summary>
        /// 更新按钮图片
        /// </summary>
        void updateImgBtn()
        {
            // Builds one ImageButton per ButtonsEx entry from that entry's normal and hover images
            // under Graphics\Button; a slot stays null when the normal image fails to load.
            for (int i = 0; i < data.TalkWin.ButtonsEx.Length; i++)
            {
                Image[] img = new Image[]
                {
                    ImageClass.loadImage(TempVar.ProjectPath + @"\Graphics\Button\" + SystemWin.systemData.Buttons[data.TalkWin.ButtonsEx[i].Index].NoneImage.name),
                    ImageClass.loadImage(TempVar.ProjectPath + @"\Graphics\Button\" + SystemWin.systemData.Buttons[data.TalkWin.ButtonsEx[i].Index].MoveImage.name)
                };
                if (img[0] == null)
                {
                    imageButtons[i] = null;
                }
                else
                    imageButtons[i] = new ImageButton(img, data.TalkWin.ButtonsEx[i].X, data.TalkWin.ButtonsEx[i].Y, true, false);
            }
            // SelectPic goes through the range-checked getAvgButton here, as in initTalkWin.
            main.textButton1.setText(getAvgButton(data.SelectPic) == null ? "" : getAvgButton(data.SelectPic).Name, false, data.SelectPic);
        }
        /// <summary>
        /// Rebuilds where the first five buttons would sit if they were packed 40 pixels apart,
        /// starting from button 0, and reports free mode when any shown button is somewhere else.
        /// Buttons whose normal and hover image names are both empty are skipped and do not advance
        /// the packing count.
        /// </summary>
        public bool IsFreeSet()
        {
            Point[] tempPost = new Point[5];
            int c = 0;
            for (int i = 0; i < 5; i++)//0-4
            {
                if (SystemWin.systemData.Buttons[data.TalkWin.ButtonsEx[i].Index].MoveImage.name == "" && SystemWin.systemData.Buttons[data.TalkWin.ButtonsEx[i].Index].NoneImage.name == "")
                    continue;
                // Buttons 0 and 1 sharing an X means a column; otherwise a row. Example: button 0
                // at (100,50) and the next shown button at (100,90) matches the expected column
                // slot (100,90), so the layout does not count as free.
                if (data.TalkWin.ButtonsEx[0].X == data.TalkWin.ButtonsEx[1].X)
                {
                    tempPost[i].X = data.TalkWin.ButtonsEx[0].X;
                    tempPost[i].Y = data.TalkWin.ButtonsEx[0].Y + c * 40;
                }
                else
                {
                    tempPost[i].X = data.TalkWin.ButtonsEx[0].X + c * 40;
                    tempPost[i].Y = data.TalkWin.ButtonsEx[0].Y;
                }
                c++;
            }
            for (int i = 0; i < 5; i++)
            {
                if (SystemWin.systemData.Buttons[data.TalkWin.ButtonsEx[i].Index].MoveImage.name == "" && SystemWin.systemData.Buttons[data.TalkWin.ButtonsEx[i].Index].NoneImage.name == "")
                    continue;
                if (tempPost[i].X != data.TalkWin.ButtonsEx[i].X || tempPost[i].Y != data.TalkWin.ButtonsEx[i].Y)
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Gives the text region a size when none is stored, then creates it as a translucent
        /// yellow bitmap that can be moved and resized.
        /// </summary>
        void getTalkTextView()
        {
            // Defaults: the talk picture's width and height minus msgText's current x and y when
            // positive, else 700 by 100. These values are written into data, so they persist.
            if (data.TalkWin.P_viewW <= 0 || data.TalkWin.P_viewH <= 0)
            {
                data.TalkWin.P_viewW = (picTalk != null && (picTalk.width - msgText.x > 0)) ? picTalk.width - msgText.x : 700;
                data.TalkWin.P_viewH = (picTalk != null && (picTalk.height - msgText.y > 0)) ? picTalk.height - msgText.y : 100;
            }
            viewbmp = new Bitmap(data.TalkWin.P_viewW, data.TalkWin.P_viewH);
            Graphics g = Graphics.FromImage(viewbmp);
            g.FillRectangle(new SolidBrush(Color.FromArgb(150, 255, 250, 160)), new Rectangle(0, 0, viewbmp.Width, viewbmp.Height));
            g.Dispose();
            viewport = new ViewportBitmap(viewbmp, 0, 0);
            // With both flags set, viewport.moveIn reports a handle in isMove;
            // pictureBox4_MouseMove dispatches on that value.
            viewport.openMove = true;
            viewport.openSize = true;
            return;
        }
        void ImageInit()
        {
            TextInt();
            // A random portrait from the Face pictures, or a built-in placeholder when none loads,
            // so face is never null after this.
            face = ImageClass.FromRandPic("Face");
            if (face == null)
            {
                face = Resources.face_null;
            }
            bitmap = new Bitmap(TempVar.Pdata.Screen_hash.Width, TempVar.Pdata.Screen_hash.Height);
            // Lays out and draws once here; zoom and cont are assigned only after this call, and
            // every DrawAll lays out again with them.
            getBitmap();
            zoom = (float)main.pictureBox4.Height / TempVar.Pdata.Screen_hash.Height;
            // Example: a 480-pixel-high screen gives cont 240.
            cont = TempVar.Pdata.Screen_hash.Height / 2;
        }
        /// <summary>
        /// Renders the sample name and sample dialogue with the current cName and cTalk; call it
        /// again after a colour change.
        /// </summary>
        void TextInt()
        {
            nameText = new ViewportBitmap(DrawTextToViewportBitmap("姓名", cName), 0, 0);
            msgText = new ViewportBitmap(DrawTextToViewportBitmap("对话内容，橙光文字游戏制作工具", cTalk), 0, 0);
        }
        /// <summary>
        /// Turns data's offsets into absolute piece positions. The name window, face frame and
        /// buttons are placed relative to the talk window, and the text region follows msgText.
        /// </summary>
        void getPost(bool isPreview = false)
        {
            if(picTalk != null)
                picTalk.x = data.TalkWin.X;
            if (picTalk != null)
                picTalk.y = cont - picTalk.height - data.TalkWin.Y;

            if (picName != null)
                picName.x = picTalk.x + data.NameWinS.X;
            if (picName != null)
                picName.y = picTalk.y + data.NameWinS.Y;
            if (picFaceWin!=null)
                picFaceWin.x = picTalk.x + data.TalkWin.F_x;
            if (picFaceWin != null)
                picFaceWin.y = picTalk.y + data.TalkWin.F_y;

            // A centred name is placed in the middle of the name window, and the stored P_x and
            // P_y are ignored.
            if (data.NameWinS.IsCenter)
            {
                if(picName != null)
                    nameText.x = picName.x + (picName.width- nameText.width)/2;
                if (picName != null)
                    nameText.y = picName.y + (picName.height - nameText.height)/2;
            }
            else
            {
                if (picName != null)
                    nameText.x = picName.x + data.NameWinS.P_x;
                if (picName != null)
                    nameText.y = picName.y + data.NameWinS.P_y;
            }
            if (main.rdoIn.Checked)
            {
                if (picFaceWin != null)
                    msgText.x = data.TalkWin.X + data.TalkWin.P_x1;
            }
            else if (main.rdoHalf.Checked)
            {
                msgText.x = picTalk.x + data.TalkWin.P_x1;
                // Only the preview (isPreview true) shifts the text right by the portrait width in
                // half-body mode, because only the preview draws the portrait in that mode.
                if (picTalk != null && face != null && isPreview!=false && isShowFace)
                {
                    msgText.x = picTalk.x + face.Width + data.TalkWin.P_x1;
                }
            }
            else
            {
                if (picTalk != null)
                    msgText.x = picTalk.x + data.TalkWin.P_x1;
            }
            if (face == null)
            {
                // Placed after the mode branches so that, without a portrait, the text always
                // starts at the talk window's left plus P_x1.
                msgText.x = picTalk.x + data.TalkWin.P_x1;
            }
            if (picTalk != null)
                msgText.y = picTalk.y + data.TalkWin.P_y1;
            for (int i = 0; i < 5; i++)
            {
                if (imageButtons[i] == null)
                    continue;
                // Buttons are offsets from the talk window; without a talk picture their offsets
                // are used as absolute positions.
                if(picTalk!=null)
                    imageButtons[i].setXY(picTalk.x + data.TalkWin.ButtonsEx[i].X, picTalk.y + data.TalkWin.ButtonsEx[i].Y);
                else
                    imageButtons[i].setXY(data.TalkWin.ButtonsEx[i].X, data.TalkWin.ButtonsEx[i].Y);
            }
            if (viewport != null)
            {
                viewport.setXY(msgText.x, msgText.y, 1, 0, 0);
            }
        }
        /// <summary>
        /// Redraws the editor canvas from scratch. Pieces drawn later appear on top: talk window,
        /// portrait, text region, face frame, name window, both texts, then buttons.
        /// </summary>
        void getBitmap()
        {
            Graphics g = Graphics.FromImage(bitmap);
            g.Clear(Color.Transparent);
            getPost(false);
            // During a group button drag, buttonsRect is outlined on the canvas.
            if (mouseWhat[4] && !isbtnFree)
            {
                g.DrawRectangle(new Pen(Color.Black), buttonsRect);
            }

            if (picTalk != null)
                picTalk.draw(g, 0, cont, 0, 0);
            if (face != null)
            {
                // Half-body mode draws no portrait in the editor; getBrowBitmap draws it in the
                // preview.
                if (main.rdoHalf.Checked)
                {
                }
                else if (main.rdoIn.Checked)
                {
                    // In-box mode scales the portrait to the face frame's size and draws it under
                    // the frame.
                    Bitmap bmp = ImageClass.ZoomBitmapEX(face, picFaceWin.width, picFaceWin.height);
                    if(picFaceWin.getBitmap() != null && bmp!=null)
                        g.DrawImage(bmp, picFaceWin.x, picFaceWin.y + cont, bmp.Width, bmp.Height);
                }
                else
                {
                    // Outside mode stands the portrait on the talk window's top edge at its left.
                    g.DrawImage(face, picTalk.x, picTalk.y - face.Height + cont, face.Width, face.Height);
                }
            }
            if (viewport != null)
            {
                viewport.width = data.TalkWin.P_viewW;
                viewport.height = data.TalkWin.P_viewH;
                viewport.draw(g, 0, cont, 0, 0);
            }
            if(main.rdoIn.Checked && picFaceWin!=null)
                picFaceWin.draw(g, 0, cont, 0, 0);
            if(picName!=null)
                picName.draw(g, 0, cont, 0, 0);
            if(msgText!=null)
                msgText.draw(g, 0, cont, 0, 0);
            if(nameText!=null)
                nameText.draw(g, 0, cont, 0, 0);
            foreach (ImageButton p in imageButtons)
            {
                if (p == null)
                    continue;
                p.tempMove = true;
                p.drawButton(g, 0, cont);
            }
            g.Dispose();
        }
        /// <summary>
        /// Uses the editor picture box's Graphics for rendering, so the text matches that control's
        /// device.
        /// </summary>
        public Bitmap DrawTextToViewportBitmap(string msg, Color c)
        {
            Font f = ProjectClass.getCorrectFont(true);
            return ImageClass.DrawTextToViewportBitmap(main.pictureBox4.CreateGraphics(), msg, f, c);
        }
        /// <summary>
        /// Scales the whole canvas by zoom, centres it horizontally, and tints the side margins
        /// orange.
        /// </summary>
        public void DrawAll(Graphics g)
        {
            if (bitmap == null)
                return;
            getBitmap();

            // Example: screen 800x600 in a 400x300 box gives zoom 0.5 and cont 300. That makes
            // d_val (400-400)/2 = 0 and d_val_y 300-(-150+300) = 150, so piece y -100 shows at 150
            // + (-100 x 0.5) = 100.
            d_val = (main.pictureBox4.Width - (int)(bitmap.Width * zoom)) / 2;
            d_val_y = main.pictureBox4.Height - (int)(-cont * zoom + bitmap.Height*zoom);

            

            // The draw y, -cont x zoom + d_val_y, reduces to box height minus scaled canvas
            // height, which puts the canvas's bottom on the box's bottom.
            g.DrawImage(bitmap, d_val, -cont * zoom + d_val_y, bitmap.Width * zoom, bitmap.Height * zoom);
            g.FillRectangle(new SolidBrush(Color.FromArgb(150, 255, 150, 60)), new Rectangle(0, 0, d_val, main.pictureBox4.Height));
            g.FillRectangle(new SolidBrush(Color.FromArgb(150, 255, 150, 60)), new Rectangle(d_val + (int)(bitmap.Width * zoom), 0, d_val, main.pictureBox4.Height));
            return;
        }
        public ViewportBitmap getImage(string fileName)
        {
            // Loads by name from the UI picture folder and wraps the result at (0,0); getPost
            // moves it later.
            Bitmap bmp = (Bitmap)ImageClass.SpeedLoadImage("UI", fileName);
            return new ViewportBitmap(bmp, 0, 0);
        }
        public void setNamePic()
        {
            // returns[0] holds the full path the user picked; it is split into UI folder and file
            // name before being stored.
            string path = main.txtBtnName.returns[0];
            data.NameWinS.BackPic = new FileName(EventClass.getUIFrom(path), FileClass.getSubFileName(path));
            // The shown bitmap is replaced only when a name window piece already exists.
            if (picName != null) picName.setBitmap((Bitmap)ImageClass.loadImage(path));
            main.pictureBox4.Refresh();
            if(!isInit)
                LogClass.AddLog(LogClass.操作类型.鼠标单击, "姓名框", logName + "-设置姓名框：" + data.NameWinS.BackPic);
            return;
        }
        public void setTalkPic()
        {
            string path = main.txtBtnTalk.returns[0];
            data.TalkWin.BackPic = new FileName(EventClass.getUIFrom(path), FileClass.getSubFileName(path));
            if (picTalk != null) picTalk.setBitmap((Bitmap)ImageClass.loadImage(path));
            main.pictureBox4.Refresh();
            if (!isInit)
                LogClass.AddLog(LogClass.操作类型.鼠标单击, "对话框", logName + "-设置对话框：" + data.TalkWin.BackPic);
        }
        public void setFaceWin()
        {
            // Unlike the other picture setters, this one logs even during init.
            string path = main.txtBtnFace.returns[0];
            data.TalkWin.FacePic = new FileName(EventClass.getUIFrom(path), FileClass.getSubFileName(path));
            if (picFaceWin != null) picFaceWin.setBitmap((Bitmap)ImageClass.loadImage(path));
            main.pictureBox4.Refresh();
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "头像框", logName + "-设置头像框：" + data.TalkWin.FacePic);
        }
        public void setFaceStyle()
        {
            // Writes the same 0/1/2 codes that initTalkWin reads back.
            if (main.rdoHalf.Checked)
                data.FaceStyle = 0;
            if (main.rdoIn.Checked)
            {
                data.FaceStyle = 1;
            }
            if (main.rdoOut.Checked)
                data.FaceStyle = 2;

            // Only in-box mode uses a face frame, so leaving in-box mode clears it.
            showFace(main.rdoIn.Checked);

            main.lblFaceMsg.Text = "提示：" + (main.rdoIn.Checked ? "内框式需要设置头像框才能显示头像。" : "头像效果可在预览中查看。");

            if(!isInit)
                LogClass.AddLog(LogClass.操作类型.鼠标单击, (main.rdoHalf.Checked ? main.rdoHalf.Text : (main.rdoIn.Checked ? main.rdoIn.Text : main.rdoOut.Text)), logName + "-设置头像");
        }
        /// <summary>
        /// Turning the face frame off also clears data.TalkWin.FacePic, so a face frame chosen
        /// earlier must be picked again after switching back to in-box mode.
        /// </summary>
        public void showFace(bool isShow)
        {
            main.txtBtnFace.Enabled = isShow;
            if (tempTSF != null)
            {
                tempTSF.faceWinX.Enabled = isShow;
                tempTSF.Enabled = isShow;
            }
            if (isShow)
            {
                picFaceWin = getImage(data.TalkWin.FacePic.name);
                main.txtBtnFace.setText("UI\\" + data.TalkWin.FacePic.name, true, -1);
            }
            else
            {
                picFaceWin = null;
                main.txtBtnFace.setText("", true, -1);
                data.TalkWin.FacePic = new FileName(EventClass.getUIFrom(""), FileClass.getSubFileName(""));
            }

            main.pictureBox4.Refresh();
        }
        public void setTalkBtn(TextButton txtBtn, Hashtable chkHash, Hashtable btnHash)
        {
            // Logging is suppressed and isSetButton raised while the check box is updated below,
            // so any handler it triggers neither logs nor resets the index.
            isSetButton = true;
            canSetLog = false;
            // key is the slot position of txtBtn in btnHash; returns[0] carries the chosen index
            // into the system button list.
            int key = getKey(txtBtn, btnHash);
            int index = Convert.ToInt32(txtBtn.returns[0]);
            data.TalkWin.ButtonsEx[key].Index = index;
            setIndexButton(key);
            ((CheckBox)chkHash[key]).Checked = SystemWin.systemData.Buttons[data.TalkWin.ButtonsEx[key].Index].NoneImage.name == "" ? false : (SystemWin.systemData.Buttons[data.TalkWin.ButtonsEx[key].Index].NoneImage.name == "" ? false : true);
            isSetButton = false;
            canSetLog = true;
        }
        /// <summary>
        /// Rebuilds one button slot from its ButtonsEx entry; it decides on the normal image name
        /// being empty, not on the load succeeding.
        /// </summary>
        public void setIndexButton(int index)
        {
            if (SystemWin.systemData.Buttons[data.TalkWin.ButtonsEx[index].Index].NoneImage.name == "")
            {
                imageButtons[index] = null;
            }
            else
            {
                Image[] img = new Image[]
                {
                    ImageClass.loadImage(TempVar.ProjectPath + @"\Graphics\Button\" + SystemWin.systemData.Buttons[data.TalkWin.ButtonsEx[index].Index].NoneImage.name),
                    ImageClass.loadImage(TempVar.ProjectPath + @"\Graphics\Button\" + SystemWin.systemData.Buttons[data.TalkWin.ButtonsEx[index].Index].MoveImage.name)
                };
                imageButtons[index] = new ImageButton(img, data.TalkWin.ButtonsEx[index].X, data.TalkWin.ButtonsEx[index].Y, true, false);
            }
        }


        /// <summary>
        /// The name setters write data, refresh the editor and log unless canSetLog is false; the X
        /// setters also do nothing while the name window is missing.
        /// </summary>
        public void changeNameX(int x)
        {
            if (picName == null)
                return;

            data.NameWinS.P_x = x;
            main.pictureBox4.Refresh();
            if (canSetLog)
                LogClass.AddLog(LogClass.操作类型.鼠标单击, "姓名显示X坐标", logName + "-设置姓名X坐标:" + x);
        }
        public void changeNameY(int y)
        {
            data.NameWinS.P_y = y;
            main.pictureBox4.Refresh();
            if (canSetLog)
                LogClass.AddLog(LogClass.操作类型.鼠标单击, "姓名显示Y坐标", logName + "-设置姓名Y坐标:" + y);
        }
        public void changeNameWinX(int x)
        {
            if (picName == null)
                return;

            data.NameWinS.X = x;
            main.pictureBox4.Refresh();
            if (canSetLog)
                LogClass.AddLog(LogClass.操作类型.鼠标单击, "姓名框X坐标", logName + "-设置姓名框X坐标:" + x);
        }
        public void changeNameWinY(int y)
        {
            data.NameWinS.Y = y;
            main.pictureBox4.Refresh();
            if (canSetLog)
                LogClass.AddLog(LogClass.操作类型.鼠标单击, "姓名框Y坐标", logName + "-设置姓名框Y坐标:" + y);
        }
        public void changeTalkX(int x)
        {
            data.TalkWin.P_x1 = x;
            main.pictureBox4.Refresh();
            if (canSetLog)
                LogClass.AddLog(LogClass.操作类型.鼠标单击, "对话文字X坐标", logName + "-设置对话文字X坐标:" + x);
        }
        public void changeTalkY(int y)
        {
            data.TalkWin.P_y1 = y;
            main.pictureBox4.Refresh();
            if (canSetLog)
                LogClass.AddLog(LogClass.操作类型.鼠标单击, "对话文字Y坐标", logName + "-设置对话文字Y坐标:" + y);
        }
        public void changeTalkWinX(int x)
        {
            data.TalkWin.X = x;
            main.pictureBox4.Refresh();
            if (canSetLog)
                LogClass.AddLog(LogClass.操作类型.鼠标单击, "对话框X坐标", logName + "-设置对话框X坐标:" + x);
        }

        public void changeTalkWinY(int y)
        {
            data.TalkWin.Y = y;
            main.pictureBox4.Refresh();
            if (canSetLog)
                LogClass.AddLog(LogClass.操作类型.鼠标单击, "对话框Y坐标", logName + "-设置对话框Y坐标:" + y);
        }
        /// <summary>
        /// The face frame offsets can change only while a face frame exists, that is in in-box
        /// mode.
        /// </summary>
        public void changeFaceX(int x)
        {
            if (picFaceWin == null)
                return;

            data.TalkWin.F_x = x;
            main.pictureBox4.Refresh();
            if (canSetLog)
                LogClass.AddLog(LogClass.操作类型.鼠标单击, "头像框X坐标", logName + "-设置头像框X坐标:" + x);
        }
        public void changeFaceY(int y)
        {
            if (picFaceWin == null)
                return;

            data.TalkWin.F_y = y;
            main.pictureBox4.Refresh();
            if (canSetLog)
                LogClass.AddLog(LogClass.操作类型.鼠标单击, "头像框Y坐标", logName + "-设置头像框Y坐标:" + y);
        }
        /// <summary>
        /// In group mode the buttons are laid out from (x,y) in a row or column, btnSpan apart; in
        /// free mode only the selected button moves.
        /// </summary>
        public void changeBtnXY(int x, int y)
        {
            int index = 0;//index:0-4
            if (!isbtnFree)
            {
                int c = 0;
                if (isRow)
                {
                    // c counts only existing buttons, so empty slots leave no gap; every slot,
                    // empty or not, gets the shared Y. Example: slots 0 and 2 filled, btnSpan 10,
                    // x 100 give X 100 and 110.
                    for (int i = 0; i < data.TalkWin.ButtonsEx.Length; i++)
                    {
                        if (imageButtons[i] != null)
                        {
                            data.TalkWin.ButtonsEx[i].X = x + c * btnSpan;
                            c++;
                        }
                        data.TalkWin.ButtonsEx[i].Y = y;
                    }
                }
                else
                {
                    for (int i = 0; i < data.TalkWin.ButtonsEx.Length; i++)
                    {
                        if (imageButtons[i] != null)
                        {
                            data.TalkWin.ButtonsEx[i].Y = y + c * btnSpan;
                            c++;
                        }
                        data.TalkWin.ButtonsEx[i].X = x;
                    }
                }
            }
            else
            {
                index = SelectButtonIndex;
                if (index != -1)
                {
                    data.TalkWin.ButtonsEx[index].X = x;
                    data.TalkWin.ButtonsEx[index].Y = y;
                }
            }
            // Mirrors the new position into the button form, then repaints and marks the project
            // modified.
            setShowXY(x, y);
            main.pictureBox4.Refresh();
            change();
        }
        public void posChange()
        {
            if (isInit)
                return;

            canSetLog = false;
            canSetLog = true;
        }
        public void setFree()
        {
        }
        /// <summary>
        /// Writes x and y into the button form's number boxes with their change handlers detached,
        /// so the write does not call back into this class. isInit stays raised meanwhile so no
        /// modification is recorded.
        /// </summary>
        public void setShowXY(int x = 0, int y = 0)
        {
            //X与Y
            if (tempBSF == null || tempBSF.isInit)
                return;
            isInit = true;
            tempBSF.buttonX.ValueChanged -= new EventHandler(tempBSF.buttonX_ValueChanged);
            tempBSF.buttonY.ValueChanged -= new EventHandler(tempBSF.buttonY_ValueChanged);
            tempBSF.buttonX.Value = x;
            tempBSF.buttonY.Value = y;
            tempBSF.buttonX.ValueChanged += new EventHandler(tempBSF.buttonX_ValueChanged);
            tempBSF.buttonY.ValueChanged += new EventHandler(tempBSF.buttonY_ValueChanged);
            isInit = false;
        }
        /// <summary>
        /// Starts a drag on the first piece under the pointer. The order is: buttons, message text,
        /// text region, face frame, name text, name window, talk window.
        /// </summary>
        public void mouseDown(MouseEventArgs e)
        {
            canSetLog = false;
            moveIng = true;
            if (isbtnFree)
            {
                // In free mode a click that misses every button zeroes the button form and falls
                // through to the other pieces.
                if (IsMoveSingleButton(e))
                {
                    mouseWhat[4] = true;
                    setMousePostInit(e, data.TalkWin.ButtonsEx[SelectButtonIndex].X, data.TalkWin.ButtonsEx[SelectButtonIndex].Y);
                    LogClass.AddLog(LogClass.操作类型.鼠标按下, "对话框按钮", logName + "-移动单个");
                    return;
                }
                else
                {
                    setShowXY(0, 0);
                    main.Refresh();
                }
            }
            else
            {
                // In group mode the hit box is rebuilt from the current layout first, and the drag
                // is anchored on the first existing button.
                getButtonsRect();
                if (IsMoveButtons(e))
                {
                    mouseWhat[4] = true;
                    setSelect(4);
                    setMousePostInit(e, data.TalkWin.ButtonsEx[getFirstIndex()].X, data.TalkWin.ButtonsEx[getFirstIndex()].Y);
                    moveIng = true;
                    LogClass.AddLog(LogClass.操作类型.鼠标按下, "对话框按钮", logName + "-移动所有");
                    return;
                }
            }
            if (IsMoveTalkText(e))
            {
                mouseWhat[2] = true;
                setSelect(2);
                setMousePostInit(e, data.TalkWin.P_x1, data.TalkWin.P_y1);
                LogClass.AddLog(LogClass.操作类型.鼠标按下, "对话文字", logName + "-移动对话文字");
            }
            else if (viewport.moveIn(main.pictureBox4, e, zoom, d_val, d_val_y))
            {
                moveViewWhat = viewport.isMove;
                mouseWhat[6] = true;
                setSelect(6);
                setMousePostInit(e, data.TalkWin.P_x1, data.TalkWin.P_y1);
                LogClass.AddLog(LogClass.操作类型.鼠标按下, "对话文字显示区域", logName + "-移动对话文字显示区域");
            }
            else if (IsMoveFace(e))
            {
                mouseWhat[3] = true;
                setSelect(3);
                setMousePostInit(e, data.TalkWin.F_x, data.TalkWin.F_y);
                LogClass.AddLog(LogClass.操作类型.鼠标按下, "头像", logName + "-移动头像");
            }
            else if (IsMoveNameText(e) && !data.NameWinS.IsCenter)
            {
                mouseWhat[5] = true;
                setSelect(5);
                setMousePostInit(e, data.NameWinS.P_x, data.NameWinS.P_y);
                LogClass.AddLog(LogClass.操作类型.鼠标按下, "姓名文字", logName + "-移动姓名文字");
            }
            else if (IsMoveNameWin(e))
            {
                mouseWhat[1] = true;
                setSelect(1);
                setMousePostInit(e, data.NameWinS.X, data.NameWinS.Y);
                LogClass.AddLog(LogClass.操作类型.鼠标按下, "姓名框", logName + "移动姓名框");
            }
            else if (IsMoveTalkWin(e))
            {
                mouseWhat[0] = true;
                setSelect(0);
                // Y is anchored negated because TalkWin.Y grows upward while display y grows
                // downward; moveTheTalkWin negates again.
                setMousePostInit(e, data.TalkWin.X, data.TalkWin.Y * -1);
                LogClass.AddLog(LogClass.操作类型.鼠标按下, "对话框", logName + "-移动对话框");
            }
            else
            {
                // A press on empty space ends the drag and clears every highlight.
                moveIng = false;
                clearSelect();
            }
        }
        /// <summary>
        /// Selects the first button whose Click test accepts the pointer and clears selection and
        /// move state from the others.
        /// </summary>
        public bool IsMoveSingleButton(MouseEventArgs e)
        {
            bool isMove = false;
            int i = 0;
            clearSelect();
            for (; i < imageButtons.Length; i++)
            {
                if (imageButtons[i] == null)
                    continue;
                if (imageButtons[i].Click(e, zoom, d_val, d_val_y))
                {
                    isMove = true;
                    break;
                }
            }
            if (isMove)
            {
                for (int j = 0; j < imageButtons.Length; j++)
                {
                    if (j == i)
                    {
                        imageButtons[j].isMove = false;
                        continue;
                    }
                    if (imageButtons[j] == null)
                        continue;
                    imageButtons[j].IsSelect = false;
                    imageButtons[j].isMove = false;
                }
                SelectButtonIndex = i;
                main.pictureBox4.Refresh();
                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// Drags compute start value + (current pointer - pressed pointer) in unzoomed units, so
        /// d_val cancels out. Example: zoom 0.5, press at e.X 200 (400), start X 50, pointer at 220
        /// (440) gives 50 - 400 + 440 = 90.
        /// </summary>
        public void setMousePostInit(MouseEventArgs e, int x, int y)
        {
            tempX1 = (int)(e.X / zoom);
            tempY1 = (int)(e.Y / zoom);
            tempX2 = x;
            tempY2 = y;
            if (tempBSF != null)
                tempBSF.setShowXY(x, y);
        }
        /// <summary>
        /// While dragging, applies the move for the first set flag, refreshes the quick-setting
        /// form and repaints. Otherwise it only updates the text region's hover handle and cursor.
        /// </summary>
        public void pictureBox4_MouseMove(object sender, MouseEventArgs e)
        {
            if (moveIng)
            {
                if (mouseWhat[0])
                    moveTheTalkWin(e);
                else if (mouseWhat[1])
                    moveTheNameWin(e);
                else if (mouseWhat[2])
                    moveTheTalkTextWin(e);
                else if (mouseWhat[3])
                    moveTheFaceWin(e);
                else if (mouseWhat[4])
                    moveTheButton(e);
                else if (mouseWhat[5])
                    moveTheNameText(e);
                else if (mouseWhat[6])
                {
                    // Handle codes: 1 top-left, 2 top-right, 3 bottom-left, 4 bottom-right, 5
                    // left, 6 top, 7 right, 8 bottom, 9 whole region.
                    if (moveViewWhat == 1) setLTvp(e);
                    else if (moveViewWhat == 2) setRTvp(e);
                    else if (moveViewWhat == 3) setLBvp(e);
                    else if (moveViewWhat == 4) setRBvp(e);
                    else if (moveViewWhat == 5) setLvp(e);
                    else if (moveViewWhat == 6) setTvp(e);
                    else if (moveViewWhat == 7) setRvp(e);
                    else if (moveViewWhat == 8) setBvp(e);
                    else if (moveViewWhat == 9) moveTheTalkTextWin(e);
                }
                if (tempTSF != null)
                    tempTSF.RefreshNum();
                main.pictureBox4.Refresh();
            }
            else
            {
                if (viewport != null)
                    viewport.moveIn(main.pictureBox4, e, zoom, d_val, d_val_y);
                if (viewport.isMove == -1)
                    main.pictureBox4.Cursor = Cursors.SizeAll;
            }
        }
        public void moveTheButton(MouseEventArgs e)
        {
            getX = tempX2 - tempX1 + (int)(e.X / zoom);
            getY = tempY2 - tempY1 + (int)(e.Y / zoom);
            changeBtnXY(getX, getY);
            change();
        }
        public void moveTheTalkWin(MouseEventArgs e)
        {
            getX = tempX2 - tempX1 + (int)(e.X / zoom);
            getY = tempY2 - tempY1 + (int)(e.Y / zoom);
            // Negated back because the anchor was stored as -TalkWin.Y. Example: Y 10 anchored as
            // -10; dragging 20 units down gives 10, which is stored as -10.
            getY *= -1;
            data.TalkWin.X = getX;
            data.TalkWin.Y = getY;
            change();
        }
        public void moveTheNameWin(MouseEventArgs e)
        {
            getX = tempX2 - tempX1 + (int)(e.X / zoom);
            getY = tempY2 - tempY1 + (int)(e.Y / zoom);
            data.NameWinS.X = getX;
            data.NameWinS.Y = getY;
            change();
        }
        public void moveTheTalkTextWin(MouseEventArgs e)
        {
            getX = tempX2 - tempX1 + (int)(e.X / zoom);
            getY = tempY2 - tempY1 + (int)(e.Y / zoom);
            try
            {
                data.TalkWin.P_x1 = getX;
                data.TalkWin.P_y1 = getY;
            }
            catch
            {
            }
            change();
        }
        public void moveTheNameText(MouseEventArgs e)
        {
            getX = tempX2 - tempX1 + (int)(e.X / zoom);
            getY = tempY2 - tempY1 + (int)(e.Y / zoom);
            data.NameWinS.P_x = getX;
            data.NameWinS.P_y = getY;
            change();
        }
        public void moveTheFaceWin(MouseEventArgs e)
        {
            getX = tempX2 - tempX1 + (int)(e.X / zoom);
            getY = tempY2 - tempY1 + (int)(e.Y / zoom);
            data.TalkWin.F_x = getX;
            data.TalkWin.F_y = getY;
            change();
        }
        /// <summary>
        /// Moves the top-left corner and keeps the bottom-right corner fixed. Width and height grow
        /// by how far the offset moved back, with a minimum of 1. Example: offset 20, width 300,
        /// new offset 30 gives 290.
        /// </summary>
        public void setLTvp(MouseEventArgs e)
        {
            getX = tempX2 - tempX1 + (int)(e.X / zoom);
            getY = tempY2 - tempY1 + (int)(e.Y / zoom);
            int vX = viewport.x;
            int vY = viewport.y;
            data.TalkWin.P_x1 = viewport.x = getX;
            data.TalkWin.P_y1 = viewport.y = getY;
            // vX is the old absolute x, so vX - picTalk.x is the old offset; the width changes by
            // the old offset minus the new one.
            int w = viewport.width + vX - picTalk.x - getX;
            int h = viewport.height + vY - picTalk.y - getY;
            viewport.width = data.TalkWin.P_viewW = w <= 0 ? 1 : w;
            viewport.height = data.TalkWin.P_viewH = h <= 0 ? 1 : h;
        }
        public void setRTvp(MouseEventArgs e)
        {
            int x2 = tempX2 - tempX1 + (int)(e.X / zoom);
            int y2 = tempY2 - tempY1 + (int)(e.Y / zoom);
            int vY = viewport.y;
            data.TalkWin.P_y1 = viewport.y = y2;
            // The right edge comes straight from the pointer: e.X/zoom - d_val/zoom is the canvas
            // x. Example: zoom 0.5, d_val 20, e.X 220 gives 400; with the left edge at 100 the
            // width is 300.
            int w = (int)(e.X / zoom) - viewport.x - (int)(d_val / zoom);
            int h = viewport.height + vY - picTalk.y - y2;
            viewport.width = data.TalkWin.P_viewW = w <= 0 ? 1 : w;
            viewport.height = data.TalkWin.P_viewH = h <= 0 ? 1 : h;
            isInit = false;
        }
        public void setLBvp(MouseEventArgs e)
        {
            getX = tempX2 - tempX1 + (int)(e.X / zoom);
            getY = tempY2 - tempY1 + (int)(e.Y / zoom);
            int vX = viewport.x;
            int vY = viewport.y;
            data.TalkWin.P_x1 = viewport.x = getX;
            int w = viewport.width + vX - picTalk.x - getX;
            // e.Y/zoom - d_val_y/zoom converts the pointer to piece-space y, since d_val_y is
            // about cont x zoom.
            int h = (int)(e.Y / zoom) - viewport.y - (int)(d_val_y / zoom);
            viewport.width = data.TalkWin.P_viewW = w <= 0 ? 1 : w;
            viewport.height = data.TalkWin.P_viewH = h <= 0 ? 1 : h;
            isInit = false;
        }
        /// <summary>
        /// Both size values are taken straight from the pointer relative to the region's top-left
        /// corner and stored in data.
        /// </summary>
        public void setRBvp(MouseEventArgs e)
        {
            int x2 = tempX2 - tempX1 + (int)(e.X / zoom);
            int y2 = tempY2 - tempY1 + (int)(e.Y / zoom);
            int w = data.TalkWin.P_viewW = (int)(e.X / zoom) - viewport.x - (int)(d_val / zoom);
            int h = data.TalkWin.P_viewH = (int)(e.Y / zoom) - viewport.y - (int)(d_val_y / zoom);
            viewport.width = w;
            viewport.height = h;
        }
        public void setLvp(MouseEventArgs e)
        {
            getX = tempX2 - tempX1 + (int)(e.X / zoom);
            getY = tempY2 - tempY1 + (int)(e.Y / zoom);
            int vX = viewport.x;
            data.TalkWin.P_x1 = viewport.x = getX;
            int w = viewport.width + vX - getX - picTalk.x;
            viewport.width = data.TalkWin.P_viewW = w <= 0 ? 1 : w;
        }
        public void setTvp(MouseEventArgs e)
        {
            getX = tempX2 - tempX1 + (int)(e.X / zoom);
            getY = tempY2 - tempY1 + (int)(e.Y / zoom);
            // vY is the old top offset inside the talk window; the height changes by how far the
            // top edge moved, so the bottom stays fixed.
            int vY = viewport.y - picTalk.y;
            data.TalkWin.P_y1 = getY;
            viewport.y = picTalk.y + data.TalkWin.P_y1;
            int h = viewport.height + vY - getY;
            viewport.height = data.TalkWin.P_viewH = h <= 0 ? 1 : h;
        }
        public void setRvp(MouseEventArgs e)
        {
            getX = tempX2 - tempX1 + (int)(e.X / zoom);
            getY = tempY2 - tempY1 + (int)(e.Y / zoom);
            // Only the width follows the pointer; the left edge and the height stay as they are.
            int w = (int)(e.X / zoom) - viewport.x - (int)(d_val / zoom);
            viewport.width = data.TalkWin.P_viewW = w <= 0 ? 1 : w;
        }
        public void setBvp(MouseEventArgs e)
        {
            getX = tempX2 - tempX1 + (int)(e.X / zoom);
            getY = tempY2 - tempY1 + (int)(e.Y / zoom);
            int h = (int)(e.Y / zoom) - viewport.y - (int)(d_val_y / zoom);
            viewport.height = data.TalkWin.P_viewH = h <= 0 ? 1 : h;
        }
        /// <summary>
        /// Builds the group hit box from the first existing button. It extends the button size by 5
        /// x btnSpan along the layout direction and scales it to display units; with no buttons it
        /// becomes a 1x1 box.
        /// </summary>
        void getButtonsRect()
        {
            int index = getFirstIndex();
            if (index < 0 || imageButtons[index] == null)
                buttonsRect = new Rectangle(0, 0, 1, 1);
            else
            {

                int x1 = (int)((imageButtons[index].getRect(1, 0).Width + 5 * btnSpan) * zoom);
                int y1 = (int)(imageButtons[index].getRect(1, 0).Height * zoom);
                if (!isRow)
                {
                    x1 = (int)(imageButtons[index].getRect(1, 0).Width * zoom);
                    y1 = (int)((imageButtons[index].getRect(1, 0).Height + 5 * btnSpan) * zoom);
                }
                if (x1 < 0) x1 = Math.Abs(x1);
                if (y1 < 0) y1 = Math.Abs(y1);
                buttonsRect = new Rectangle(d_val + (int)(imageButtons[index].getRect(1, 0).X * zoom), (int)(imageButtons[index].getRect(1, 0).Y * zoom), x1, y1);
            }
        }
        /// <summary>
        /// Returns the first filled slot, or -1 when every slot is null.
        /// </summary>
        public int getFirstIndex()
        {
            if (imageButtons == null)
                return -1;

            for (int i = 0; i < imageButtons.Length; i++)
            {
                if (imageButtons[i] != null)
                    return i;
            }

            return -1;
        }
        /// <summary>
        /// Edges count as inside; d_val_y is added here because buttonsRect.Y does not include it.
        /// </summary>
        bool IsMoveButtons(MouseEventArgs e)
        {
            if (e.X < buttonsRect.X || e.X > buttonsRect.X + buttonsRect.Width
                || e.Y < d_val_y + buttonsRect.Y || e.Y > d_val_y + buttonsRect.Y + buttonsRect.Height)
                return false;
            return true;
        }
        /// <summary>
        /// Each hit test maps the piece box to display coordinates as d_val + x x zoom and d_val_y
        /// + y x zoom, with edges counting as inside.
        /// </summary>
        bool IsMoveTalkWin(MouseEventArgs e)
        {
            if (picTalk == null)
                return false;

            if (e.X < d_val + (picTalk.x * zoom) || e.X > d_val + ((picTalk.x + picTalk.width) * zoom) || e.Y < d_val_y + (picTalk.y * zoom) || e.Y > d_val_y + ((picTalk.y + picTalk.height) * zoom))
                return false;
            return true;
        }
        bool IsMoveNameWin(MouseEventArgs e)
        {
            if (picName == null)
                return false;

            if (e.X < d_val + (picName.x * zoom) || e.X > d_val + ((picName.x + picName.width) * zoom) || e.Y < d_val_y + (picName.y * zoom) || e.Y > d_val_y + ((picName.y + picName.height) * zoom))
                return false;
            return true;
        }
        bool IsMoveTalkText(MouseEventArgs e)
        {
            if (msgText == null)
                return false;

            if (e.X < d_val + (msgText.x * zoom) || e.X > d_val + ((msgText.x + msgText.width) * zoom) || e.Y < d_val_y + (msgText.y * zoom) || e.Y > d_val_y + ((msgText.y + msgText.height) * zoom))
                return false;
            return true;
        }
        bool IsMoveTalkView(MouseEventArgs e)
        {
            if (viewport == null)
                return false;

            if (e.X < d_val + (viewport.x * zoom) || e.X > d_val + ((viewport.x + viewport.width) * zoom) || e.Y < d_val_y + (viewport.y * zoom) || e.Y > d_val_y + ((viewport.y + viewport.height) * zoom))
                return false;
            return true;
        }
        /// <summary>
        /// The face frame can be hit only in in-box mode, the one mode that draws it.
        /// </summary>
        bool IsMoveFace(MouseEventArgs e)
        {
            if (!main.rdoIn.Checked || picFaceWin == null)
                return false;

            if (e.X < d_val + (picFaceWin.x * zoom) || e.X > d_val + ((picFaceWin.x + picFaceWin.width) * zoom) || e.Y < d_val_y + (picFaceWin.y * zoom) || e.Y > d_val_y + ((picFaceWin.y + picFaceWin.height) * zoom))
                return false;
            return true;
        }
        bool IsMoveNameText(MouseEventArgs e)
        {
            if (e.X < d_val + (nameText.x * zoom) || e.X > d_val + ((nameText.x + nameText.width) * zoom) || e.Y < d_val_y + (nameText.y * zoom) || e.Y > d_val_y + ((nameText.y + nameText.height) * zoom))
                return false;
            return true;
        }
        /// <summary>
        /// Highlights a single piece using the mouseWhat numbering. In group mode choosing 4
        /// selects the first existing button; in free mode it keeps SelectButtonIndex.
        /// </summary>
        public void setSelect(int index)
        {
            clearSelect();
            switch (index)
            {
                case 0: if (picTalk != null) picTalk.IsSelect = true; break;
                case 1: if (picName != null) picName.IsSelect = true; break;
                case 2: msgText.IsSelect = true; break;
                case 3: if (picFaceWin != null) picFaceWin.IsSelect = true; break;
                case 4:
                    {
                        if (!isbtnFree)
                        {
                            SelectButtonIndex = getFirstIndex();
                            if (SelectButtonIndex != -1)
                            {
                                if (imageButtons[SelectButtonIndex] != null)
                                {
                                    imageButtons[SelectButtonIndex].IsSelect = true;
                                    imageButtons[SelectButtonIndex].isMove = true;
                                    setShowXY(data.TalkWin.ButtonsEx[SelectButtonIndex].X, data.TalkWin.ButtonsEx[SelectButtonIndex].Y);
                                }
                            }
                        }
                        else
                        {
                            if (SelectButtonIndex != -1)
                            {
                                if (imageButtons[SelectButtonIndex] != null)
                                {
                                    imageButtons[SelectButtonIndex].IsSelect = true;
                                    imageButtons[SelectButtonIndex].isMove = true;
                                    setShowXY(data.TalkWin.ButtonsEx[SelectButtonIndex].X, data.TalkWin.ButtonsEx[SelectButtonIndex].Y);
                                }
                            }
                        }
                    }
                    break;
                case 5: nameText.IsSelect = true; break;
                case 6: if (viewport != null) viewport.IsSelect = true; break;
            }
            main.pictureBox4.Refresh();
        }
        /// <summary>
        /// Removes the highlight from every piece and button; the preview calls it so that no
        /// selection marks appear there.
        /// </summary>
        public void clearSelect()
        {
            if (picTalk != null) picTalk.IsSelect = false;
            if (picName != null) picName.IsSelect = false;
            if (msgText != null) msgText.IsSelect = false;
            if (viewport != null)
                viewport.IsSelect = false;
            if (picFaceWin != null) picFaceWin.IsSelect = false;
            if (nameText != null) nameText.IsSelect = false;
            for (int i = 0; i < imageButtons.Length; i++)
            {
                if (imageButtons[i] == null)
                    continue;
                imageButtons[i].IsSelect = false;
            }
        }
        /// <summary>
        /// Picks a random background and half-body picture for the preview, then shows the preview
        /// modally, so the call returns only after the window closes.
        /// </summary>
        public void LookBig()
        {
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "预览", logName + "-对话框效果预览");
            Browback = ImageClass.FromRandPic("Background");
            BrowHalf = ImageClass.FromRandPic("Half");
            makeForm();
        }
        /// <summary>
        /// 浏览建立
        /// </summary>
        public Image MakeBrowsePic()
        {
            // Pastes the background at the origin, the half-body picture centred horizontally on
            // the bottom edge, and then the dialogue layer.
            clearSelect();//清除选择痕迹
            Bitmap btm = new Bitmap(TempVar.Pdata.Screen_hash.Width, TempVar.Pdata.Screen_hash.Height);
            Graphics g = Graphics.FromImage(btm);
            if (Browback != null)
                g.DrawImage(Browback, 0, 0, Browback.Width, Browback.Height);
            if (BrowHalf != null)
                g.DrawImage(BrowHalf, (btm.Width - BrowHalf.Width) / 2, btm.Height - BrowHalf.Height, BrowHalf.Width, BrowHalf.Height);
            g.DrawImage(getBrowBitmap(), 0, 0, bitmap.Width, bitmap.Height);
            g.Dispose();
            return btm;
        }
        /// <summary>
        /// Builds the dialogue layer for the preview. getPost(true) shifts the text past the
        /// portrait in half-body mode, and turning off showNameWin hides the talk window, name
        /// window and buttons but not the texts.
        /// </summary>
        public Bitmap getBrowBitmap()
        {
            Bitmap btm = new Bitmap(TempVar.Pdata.Screen_hash.Width, TempVar.Pdata.Screen_hash.Height);
            Graphics g = Graphics.FromImage(btm);
            g.Clear(Color.Transparent);
            getPost(true);
            if (main.rdoIn.Checked && picFaceWin != null)
                picFaceWin.draw(g, 0, cont, 0, 0);
            if (showNameWin)
            {
                if (picTalk != null)
                    picTalk.draw(g, 0, cont, 0, 0);
                picName.draw(g, 0, cont, 0, 0);
                foreach (ImageButton p in imageButtons)
                {
                    if (p == null)
                        continue;
                    p.drawButton(g, 0, cont);
                }
            }
            nameText.draw(g, 0, cont, 0, 0);
            msgText.draw(g, 0, cont, 0, 0);
            if (face != null && isShowFace)
            {
                if (main.rdoHalf.Checked)
                {
                    // Half-body mode stands the portrait on the talk window's bottom edge at its
                    // left, drawn on top of the window.
                    g.DrawImage(face, picTalk.x, picTalk.y + picTalk.height - face.Height + cont, face.Width, face.Height);
                }
                else if (main.rdoIn.Checked)
                {
                    if (picFaceWin.getBitmap() != null)
                    {
                        Bitmap bmp = ImageClass.ZoomBitmapEX(face, picFaceWin.width, picFaceWin.height);
                        if (bmp != null)
                            g.DrawImage(bmp, picFaceWin.x, picFaceWin.y + cont);
                    }
                }
                else
                {
                    g.DrawImage(face, picTalk.x, picTalk.y - face.Height + cont, face.Width, face.Height);
                }
            }
            g.Dispose();
            return btm;
        }
        /// <summary>
        /// 窗口建立
        /// </summary>
        void makeForm()
        {
            // The preview window is sized from the screen size, cannot be resized, and closes on a
            // right-click in its picture.
            tempF = new Form();
            tempF.BackColor = Color.Black;
            tempF.FormBorderStyle = FormBorderStyle.FixedDialog;
            tempF.StartPosition = FormStartPosition.CenterScreen;
            tempF.Size = new Size(TempVar.Pdata.Screen_hash.Width + 5, TempVar.Pdata.Screen_hash.Height + 27);
            tempF.MaximizeBox = false;
            tempF.MinimizeBox = false;
            tempF.Text = "对话框效果浏览";
            tempF.ShowInTaskbar = false;
            pb.Dock = DockStyle.Fill;
            pb.Paint += new PaintEventHandler(pb_Paint);
            // Closed on the release: under Mono a release that reaches no window stays held.
            pb.MouseUp += new MouseEventHandler(pb_MouseDown);

            // A new setPreview is made for each preview; its colour boxes and check boxes drive
            // the handlers below.
            setForm = new setPreview();
            setForm.picName.Click += new EventHandler(pb1_Click);
            setForm.picTalk.Click += new EventHandler(pb2_Click);
            setForm.chbFace.CheckedChanged += new EventHandler(cb1_CheckedChanged);
            setForm.chbTalkWin.CheckedChanged += new EventHandler(cb2_CheckedChanged);

            tempF.Controls.Add(pb);
            tempF.ShowInTaskbar = false;
            tempF.Load += new EventHandler(tempF_Load);
            tempF.FormClosing += new FormClosingEventHandler(tempF_FormClosing);
            tempF.ShowDialog();
        }
        private void tempF_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The setPreview window is closed together with the preview.
            setForm.Close();
        }
        /// <summary>
        /// 创建快速设置窗口
        /// </summary>
        public void makeTalkSetForm()
        {
            // Only one quick-setting form exists at a time; setFormClosing clears the reference so
            // the next call can make a new one.
            if (tempTSF == null)
            {
                tempTSF = new Message_TalkSet(this);
                tempTSF.FormClosing += new FormClosingEventHandler(setFormClosing);
                main.Leave += new EventHandler(mainEnableChanged);
                tempTSF.Show();
            }
        }
        public void makeBtnSetForm()
        {
            if (tempBSF == null)
            {
                // The button form opens on the selected button, or on the first existing one when
                // none is selected.
                SelectButtonIndex = SelectButtonIndex == -1 ? getFirstIndex() : SelectButtonIndex;
                tempBSF = new Message_BtnSet(this, SelectButtonIndex);
                tempBSF.FormClosing += new FormClosingEventHandler(setFormClosing);
                main.Leave += new EventHandler(mainEnableChanged);
                tempBSF.Show();
            }
        }
        /// <summary>
        /// 当主窗口调用不同窗口时
        /// </summary>
        void mainEnableChanged(object sender, EventArgs e)
        {
            if (tempBSF != null)
                tempBSF.Close();
            if (tempTSF != null)
                tempTSF.Close();
        }
        public void numInit()
        {
            isRow = true;
            isbtnFree = true;
            btnSpan = 10;
        }
        /// <summary>
        /// Either form closing clears both references.
        /// </summary>
        void setFormClosing(object sender, FormClosingEventArgs e)
        {
            if (tempBSF != null)
                tempBSF = null;
            if (tempTSF != null)
                tempTSF = null;
            mainRefresh();
        }

        public void mainRefresh()
        {
            main.pictureBox4.Refresh();
        }
        private void tempF_Load(object sender, EventArgs e)
        {
            // Shown once the modal loop runs, which under Mono disables every form open before it.
            tempF.BeginInvoke(new MethodInvoker(setForm.Show));
            // Placed at 70% of the preview's width and 30% of its height.
            setForm.Location = new Point((int)(tempF.Width * 0.7), (int)(tempF.Height * 0.3));
        }
        private void pb_MouseDown(object sender, MouseEventArgs e)
        {
            if(e.Button == MouseButtons.Right)
                tempF.Close();
        }
        /// <summary>
        /// Builds a fresh composite on every paint, so colour and check-box changes appear after
        /// pb.Refresh.
        /// </summary>
        private void pb_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.DrawImage(MakeBrowsePic(), 0, 0);
            e.Dispose();
        }
        private void pb1_Click(object sender, EventArgs e)
        {
            ColorDialogEX cd = new ColorDialogEX(((PictureBox)sender).BackColor);
            cd.TopMost = true;
            cd.ShowDialog();
            if (cd.ok)
            {
                // cName changes only when the dialog is confirmed; the text is re-rendered either
                // way, and the editor uses the same nameText.
                cName = ((PictureBox)sender).BackColor = cd.returnColor;
            }
            TextInt();
            pb.Refresh();
        }
        private void pb2_Click(object sender, EventArgs e)
        {
            ColorDialogEX cd = new ColorDialogEX(((PictureBox)sender).BackColor);
            cd.TopMost = true;
            cd.ShowDialog();
            if (cd.ok)
            {
                cTalk = ((PictureBox)sender).BackColor = cd.returnColor;
            }
            TextInt();
            pb.Refresh();
        }
        private void cb1_CheckedChanged(object sender, EventArgs e)
        {
            isShowFace = ((CheckBox)sender).Checked;
            pb.Refresh();
        }
        private void cb2_CheckedChanged(object sender, EventArgs e)
        {
            showNameWin = ((CheckBox)sender).Checked;
            pb.Refresh();
        }
        /// <summary>
        /// Enabling a slot gives it system button index + 9, shows its name and image, and mirrors
        /// its position into the button form, unless setTalkBtn is running. Disabling sets index 0
        /// and clears the slot. Any exception is swallowed.
        /// </summary>
        public void isEnableBtn(int index, bool isEnable, Hashtable btnHash)
        {
            try
            {
                bool isSelect = false;
                ((TextButton)btnHash[index]).Enabled = isEnable;
                if (isEnable)
                {
                    if (!isSetButton)
                    {
                        data.TalkWin.ButtonsEx[index].Index = index + 9;
                        ((TextButton)btnHash[index]).setText(SystemWin.systemData.Buttons[data.TalkWin.ButtonsEx[index].Index].Name, false, data.TalkWin.ButtonsEx[index].Index);
                        setIndexButton(index);
                        tempBSF.setShowXY(data.TalkWin.ButtonsEx[index].X, data.TalkWin.ButtonsEx[index].Y);
                    }
                }
                else
                {
                    data.TalkWin.ButtonsEx[index].Index = 0;
                    ((TextButton)btnHash[index]).setText(SystemWin.systemData.Buttons[0].Name, false, -1);
                    imageButtons[index] = null;
                    // isInit stays raised only when a slot is disabled while isInit is set; every
                    // other path clears it.
                    if (isInit)
                        isSelect = true;
                }
                if (!isSelect)
                    isInit = false;
                main.pictureBox4.Refresh();
            }
            catch
            {
            }
        }
        /// <summary>
        /// Looks keys up as the integers 0 to Count-1 and compares by reference, so it needs keys
        /// numbered from 0 with no gaps; -1 means not found.
        /// </summary>
        public  int getKey(TextButton txtBtn, Hashtable btnHash)
        {
            for (int i = 0; i < btnHash.Count; i++)
            {
                if (btnHash[i] == txtBtn)
                    return i;
            }
            return -1;
        }
        public int getKey(CheckBox chk, Hashtable chkHash)
        {
            for (int i = 0; i < chkHash.Count; i++)
            {
                if (chkHash[i] == chk)
                    return i;
            }
            return -1;
        }
        /// <summary>
        /// Only picBox takes the new colour; TextInt re-renders with the current cName and cTalk.
        /// </summary>
        public void selectColor(PictureBox picBox)
        {
            ColorDialogEX cd = new ColorDialogEX(picBox.BackColor);
            cd.ShowDialog();
            if (cd.ok)
            {
                picBox.BackColor = cd.returnColor;
            }
            TextInt();
            main.pictureBox4.Refresh();
        }
        /// <summary>
        /// Marks the project as modified unless isInit is raised.
        /// </summary>
        public void change()
        {
            if(!isInit)
                SystemWin.setApp(true);
        }
        /// <summary>
        /// 撤销变化
        /// </summary>
        public void reNew()
        {
            // Three separate deep copies of the saved settings, so the editor, main.tempData and
            // systemData stop sharing state.
            data = (TalkData)ProjectClass.DeepCopy(TempVar.Pdata.System.Talk);
            main.tempData = (TalkData)ProjectClass.DeepCopy(TempVar.Pdata.System.Talk);
            SystemWin.systemData.Talk = (TalkData)ProjectClass.DeepCopy(TempVar.Pdata.System.Talk);
            for (int i = 0; i < data.TalkWin.ButtonsEx.Length; i++)
            {
                Image[] img = new Image[]
                {
                    ImageClass.loadImage(TempVar.ProjectPath + @"\Graphics\Button\" + SystemWin.systemData.Buttons[data.TalkWin.ButtonsEx[i].Index].NoneImage.name),
                    ImageClass.loadImage(TempVar.ProjectPath + @"\Graphics\Button\" + SystemWin.systemData.Buttons[data.TalkWin.ButtonsEx[i].Index].MoveImage.name)
                };
                // Slots whose normal image fails to load are cleared before the setting forms
                // close and init rebuilds the layout.
                if (img[0] == null)
                {
                    imageButtons[i] = null;
                }
            }
            if (tempBSF != null)
            {
                tempBSF.Close();
            }
            if (tempTSF != null)
                tempTSF.Close();
            init();
            main.pictureBox4.Refresh();
            main.Refresh();
        }
    }
}
