/*
 * Holds the SystemMenu being edited and draws its preview: init loads the background, bar and
 * button images, getBitmap composes them on a bitmap the size of the project screen, and DrawAll
 * scales that bitmap to the picture box height and centres it. The six menu buttons share one slot
 * index across getEx, getCheckBoxes, getTextButtons and buttonsV, so each check box, picker and
 * preview image acts on the same slot. A mouse press selects a button image, dragging moves it and
 * writes its X and Y back into the data, and changed() refreshes the preview and logs the edit
 * unless isInit is set. DrawAll draws nothing until init has created the bitmap.
 */
using System.Drawing;
using System.Windows.Forms;
using DataStructure;
using MelvoBex.Dialog._2;
using MelvoBex.Root;

namespace MelvoBex.Control.SystemData
{
    /// <summary>
    /// Editor logic behind the system menu tab: background, the six menu buttons (close, window,
    /// full screen, auto text off/on, back to title) placed by dragging, and the volume bars.
    /// Button index 0 means the slot is switched off.
    /// </summary>
    public class SystemMenuWin_F
    {
        private SystemMenuWin main;
        private SystemMenu data;
        private Image backImage, barNone, barMove;
        private Bitmap bitmap;
        /// <summary>
        /// One preview image per slot in getEx order; null when the slot is off or its image did
        /// not load, so the slot is neither drawn nor clickable.
        /// </summary>
        private ViewportBitmap[] buttonsV = new ViewportBitmap[6];
        /// <summary>
        /// Music, sound effect and voice bars shown in the preview (the check boxes' Tags 0, 1, 2).
        /// </summary>
        private bool[] showBars = { true, true, true };
        /// <summary>
        /// Slot of the button being dragged, or -1 when none is selected.
        /// </summary>
        private int selectIndex = -1;
        /// <summary>
        /// Preview scale, set in init: a 270-pixel-high box over a 720-pixel-high screen gives
        /// 0.375.
        /// </summary>
        private float zoom = 1;
        /// <summary>
        /// Left offset that centres the scaled bitmap in the box; mouseDown and mouseMove pass it
        /// to ViewportBitmap so clicks map back to screen coordinates.
        /// </summary>
        private int d_x = 0;
        /// <summary>
        /// Set while values are filled in from code, so changeXY and isEnableBtn ignore the events
        /// this raises and changed() skips logging.
        /// </summary>
        private bool isInit = false;
        private string logName = "数据库设置-系统菜单-";

        public SystemMenuWin_F(SystemMenuWin win, SystemMenu menu)
        {
            main = win;
            data = menu;
        }

        /// <summary>
        /// The order here fixes the slot numbers; getCheckBoxes and getTextButtons must list their
        /// controls in the same order.
        /// </summary>
        private AvgButtonIndex[] getEx()
        {
            return new AvgButtonIndex[] { data.CloseEx, data.WinScreenEx, data.FullScreenEx, data.AutoText_offEx, data.AutoText_onEx, data.TitleEx };
        }

        private CheckBox[] getCheckBoxes()
        {
            return new CheckBox[] { main.chbClose, main.chbWinShow, main.chbFull, main.chbAutoOff, main.chbAutoOn, main.chbReturnT };
        }

        private TextButton[] getTextButtons()
        {
            return new TextButton[] { main.txtBtnClose, main.txtBtnWinShow, main.txtBtnFull, main.txtBtnAutoOff, main.txtBtnAutoOn, main.txtBtnReturnT };
        }

        public void init()
        {
            isInit = true;
            // isFile true shows only the file name; index -1 leaves the button's returns as they
            // were.
            main.txtBtnBackPic.setText("UI\\" + data.BackPic.name, true, -1);
            main.txtBtnBarBack.setText("UI\\" + data.BarNone.name, true, -1);
            main.txtBtnBarMove.setText("UI\\" + data.BarMove.name, true, -1);
            backImage = ImageClass.SpeedLoadImage("UI", data.BackPic.name);
            barNone = ImageClass.SpeedLoadImage("UI", data.BarNone.name);
            barMove = ImageClass.SpeedLoadImage("UI", data.BarMove.name);
            AvgButtonIndex[] ex = getEx();
            for (int i = 0; i < ex.Length; i++)
            {
                // The close button cannot be switched off.
                if (i > 0) getCheckBoxes()[i].Checked = ex[i].Index != 0;
                // A slot that is off cannot have its button picked.
                getTextButtons()[i].Enabled = ex[i].Index != 0;
                updateButton(i);
            }
            // The bitmap is rebuilt at the project screen size on every init, and the zoom fits
            // its height to the picture box.
            zoom = (float)main.pictureBox1.Height / TempVar.Pdata.Screen_hash.Height;
            bitmap = new Bitmap(TempVar.Pdata.Screen_hash.Width, TempVar.Pdata.Screen_hash.Height);
            isInit = false;
        }

        /// <summary>
        /// Rebuilds one button's text and picture from its index.
        /// </summary>
        private void updateButton(int i)
        {
            AvgButtonIndex ex = getEx()[i];
            // An index past the end of the button list is reset to 0, and the reset is written
            // into the data: with 5 buttons an index of 7 becomes 0, which switches the slot off.
            if (ex.Index >= SystemWin.systemData.Buttons.Count) ex.Index = 0;
            getTextButtons()[i].setText(SystemWin.systemData.Buttons[ex.Index].Name, false, ex.Index);
            // Index 0 gets no image, so switched-off slots have no preview image.
            Bitmap b = ex.Index == 0 ? null : (Bitmap)ImageClass.SpeedLoadImage("Button", SystemWin.systemData.Buttons[ex.Index].NoneImage.name);
            // The image is placed at the stored screen coordinates; openMove lets the mouse
            // handlers drag it.
            buttonsV[i] = b == null ? null : new ViewportBitmap(b, ex.X, ex.Y) { openMove = true };
        }

        private Bitmap getBitmap()
        {
            // The same bitmap is cleared and redrawn on each call rather than allocated anew.
            Graphics g = Graphics.FromImage(bitmap);
            g.Clear(Color.Transparent);
            if (backImage != null) g.DrawImage(backImage, (bitmap.Width - backImage.Width) / 2, (bitmap.Height - backImage.Height) / 2, backImage.Width, backImage.Height);
            for (int i = 0; i < showBars.Length; i++)
            {
                if (!showBars[i] || barNone == null) continue;
                // Bars are centred across and stacked from a third of the height, each bar's
                // height plus 20 pixels apart: on 1280 by 720 with a 400 by 20 bar, x is 440 and y
                // is 240, 280 and 320.
                int x = (bitmap.Width - barNone.Width) / 2, y = bitmap.Height / 3 + i * (barNone.Height + 20);
                g.DrawImage(barNone, x, y, barNone.Width, barNone.Height);
                // The handle is drawn from the bar's middle, vertically centred on it.
                if (barMove != null) g.DrawImage(barMove, x + barNone.Width / 2, y + (barNone.Height - barMove.Height) / 2, barMove.Width, barMove.Height);
            }
            // Buttons are drawn after the bars, so they sit on top.
            foreach (ViewportBitmap v in buttonsV)
                if (v != null) v.draw(g);
            g.Dispose();
            // The returned bitmap is the shared one that the next call overwrites.
            return bitmap;
        }

        public void DrawAll(Graphics g)
        {
            if (bitmap == null) return;
            // A box 480 wide showing 1280 pixels at 0.375 gives 480 scaled pixels and an offset of
            // 0; a narrower scaled width leaves equal margins.
            d_x = (main.pictureBox1.Width - (int)(bitmap.Width * zoom)) / 2;
            g.DrawImage(getBitmap(), d_x, 0, bitmap.Width * zoom, bitmap.Height * zoom);
        }

        public void setBackPic(string path)
        {
            // The chosen path is split into its UI folder part and its file name, and the image is
            // reloaded from the stored name.
            data.BackPic = new FileName(EventClass.getUIFrom(path), FileClass.getSubFileName(path));
            backImage = ImageClass.SpeedLoadImage("UI", data.BackPic.name);
            changed("背景图：" + data.BackPic.name);
        }

        public void setBarNonePic(string path)
        {
            data.BarNone = new FileName(EventClass.getUIFrom(path), FileClass.getSubFileName(path));
            barNone = ImageClass.SpeedLoadImage("UI", data.BarNone.name);
            changed("滚动条背景：" + data.BarNone.name);
        }

        public void setBarMovePic(string path)
        {
            data.BarMove = new FileName(EventClass.getUIFrom(path), FileClass.getSubFileName(path));
            barMove = ImageClass.SpeedLoadImage("UI", data.BarMove.name);
            changed("滚动条拖动：" + data.BarMove.name);
        }

        /// <summary>
        /// Switches a menu button on (its default button) or off (index 0).
        /// </summary>
        public void isEnableBtn(CheckBox chb)
        {
            if (isInit) return;
            // chb must be one of the six slot check boxes; its position in that array is the slot.
            int i = System.Array.IndexOf(getCheckBoxes(), chb);
            // Switching on restores the slot's default button from data.ButtonsIndex; switching
            // off stores 0.
            getEx()[i].Index = chb.Checked ? data.ButtonsIndex[i] : 0;
            getTextButtons()[i].Enabled = chb.Checked;
            updateButton(i);
            changed(chb.Text + (chb.Checked ? "有" : "无"));
        }

        public void setButton(TextButton txtBtn)
        {
            int i = System.Array.IndexOf(getTextButtons(), txtBtn);
            // returns[0] is the picked button index as text, as written by
            // TextButton.setText(int).
            getEx()[i].Index = int.Parse(txtBtn.returns[0]);
            updateButton(i);
            changed("按钮：" + txtBtn.getShowTextEx());
        }

        public void barChbChange(CheckBox chb)
        {
            // The check box Tag holds 0, 1 or 2, read through ToString so a string or a number
            // both parse.
            showBars[int.Parse(chb.Tag.ToString())] = chb.Checked;
            main.pictureBox1.Refresh();
        }

        /// <summary>
        /// Moves the selected button to (x, y).
        /// </summary>
        public void changeXY(int x, int y)
        {
            // Ignored while showXY fills the X and Y boxes and while no button is selected.
            if (isInit || selectIndex < 0) return;
            getEx()[selectIndex].X = x;
            getEx()[selectIndex].Y = y;
            // The preview image moves with the data so the next repaint matches.
            if (buttonsV[selectIndex] != null) buttonsV[selectIndex].setXY(x, y);
            changed("按钮坐标：" + x + "," + y);
        }

        public void mouseDown(PictureBox pb, MouseEventArgs e)
        {
            // Every image is deselected; the first slot in array order whose image is hit becomes
            // the selection, so with overlapping buttons the lower index wins.
            selectIndex = -1;
            for (int i = 0; i < buttonsV.Length; i++)
            {
                if (buttonsV[i] == null) continue;
                buttonsV[i].IsSelect = false;
                if (selectIndex < 0 && buttonsV[i].MouseClick(pb, e, zoom, false, 0, 0, true, d_x)) selectIndex = i;
            }
            if (selectIndex >= 0) showXY();
        }

        public void mouseMove(PictureBox pb, MouseEventArgs e)
        {
            // Only a left-button drag moves the selected button.
            if (selectIndex < 0 || e.Button != MouseButtons.Left) return;
            ViewportBitmap v = buttonsV[selectIndex];
            // When MouseMoveIng reports false, the data and the boxes are left unchanged.
            if (!v.MouseMoveIng(pb, e, zoom, d_x)) return;
            getEx()[selectIndex].X = v.x;
            getEx()[selectIndex].Y = v.y;
            showXY();
            // A drag marks the project changed but is not written to the log on each move.
            SystemWin.setApp(true);
            pb.Refresh();
        }

        public void mouseUp(PictureBox pb)
        {
            if (selectIndex >= 0 && buttonsV[selectIndex] != null) buttonsV[selectIndex].MouseUp(pb);
        }

        private void showXY()
        {
            // isInit stays set while nudX and nudY are written, so changeXY returns at once
            // instead of writing the values back.
            isInit = true;
            main.nudX.Value = getEx()[selectIndex].X;
            main.nudY.Value = getEx()[selectIndex].Y;
            isInit = false;
        }

        public void preview()
        {
            // Every selection is cleared before the image is captured, and the shared bitmap is
            // cloned so later redraws do not alter the image passed to the browse window.
            foreach (ViewportBitmap v in buttonsV)
                if (v != null) v.IsSelect = false;
            WindowClass.OpenBrowsWin((Bitmap)getBitmap().Clone(), "系统菜单效果浏览");
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "系统菜单预览", "");
        }

        /// <summary>
        /// Puts back the settings the tab had when the window opened.
        /// </summary>
        public void reNew()
        {
            // Both this object's data and systemData.SystemMenu point to a deep copy of the saved
            // state, so edits never reach beforeSystemMenudata and the reset can be repeated.
            data = SystemWin.systemData.SystemMenu = (SystemMenu)ProjectClass.DeepCopy(main.beforeSystemMenudata);
            init();
            main.pictureBox1.Refresh();
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "复位", logName + "复位");
        }

        private void changed(string log)
        {
            // The preview is refreshed even during init; only the change flag and the log entry
            // are skipped.
            main.pictureBox1.Refresh();
            if (isInit) return;
            SystemWin.setApp(true);
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "系统菜单设置", logName + log);
        }
    }
}
