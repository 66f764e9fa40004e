/*
 * Edits a menu screen made of a background picture and six button slots, each slot pointing by
 * Index into SystemWin.systemData.Buttons, with Index 0 marking an empty slot. init builds one
 * draggable viewport per filled slot and fills the form's spinners; DrawAll composes the
 * background and viewports on an off-screen canvas and paints it scaled into the picture box.
 * Positions are either linked, derived from start X/Y plus a span along a row or column by
 * updateAllXY, or free, set per button through setSingleXY or by dragging. Every change is written
 * to both the viewport and data.ButtonsEx. The isInit flag stops handlers from acting while code
 * itself sets control values, and canSetLog silences logging for internal calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DataStructure;
using System.Drawing;
using MelvoBex.Root;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using MelvoBex.Dialog._2;
using MelvoBex.Dialog._5;

namespace MelvoBex.Control.SystemData
{
    public class GameMenu_F
    {
        /// <summary>
        /// Form whose controls this class reads and writes; its text buttons must exist before
        /// construction because setHash reads them.
        /// </summary>
        GameMenu main;
        /// <summary>
        /// Model being edited; ButtonsEx entries are changed in place by every layout method.
        /// </summary>
        GameMenuData data;
        /// <summary>
        /// Maps slot number 0 to 5 to its TextButton; check box and button Tags are used as keys,
        /// so they must hold those same integers.
        /// </summary>
        Hashtable btnHash;
        /// <summary>
        /// While true, updateAllXY, setSingleXY and the data part of IsUseButton return early and
        /// setXYStyle skips its confirmation; set around code that assigns spinner or check box
        /// values so their change events do not loop back.
        /// </summary>
        public bool isInit = false;

        /// <summary>
        /// Background image; null when loading fails, and then nothing is drawn under the buttons.
        /// </summary>
        Image imageGame;
        /// <summary>
        /// Off-screen canvas at full screen resolution; getBitmap redraws it and DrawAll paints it
        /// scaled.
        /// </summary>
        Bitmap bitmap;
        /// <summary>
        /// One viewport per slot, null when the slot has no drawable button; almost every loop
        /// skips the nulls.
        /// </summary>
        ViewportBitmap[] buttonsV;
        /// <summary>
        /// Coordinates of the filled slots as they were when init ran, in slot order; reNew
        /// restores positions from it.
        /// </summary>
        List<Point> startPos;
        /// <summary>
        /// Scale from canvas to picture box, fitted to height.
        /// </summary>
        public float zoom = 0.5f;
        /// <summary>
        /// Left offset that centres the scaled canvas, clamped to 0; e.g. box 535x300 and screen
        /// 1280x720 give zoom 0.4167, scaled width 533 and d_x (535-533)/2 = 1.
        /// </summary>
        int d_x;

        public string logName = "系统设置-工程菜单-";
        public bool canSetLog = true;
        /// <summary>
        /// Whether the loaded layout was free; reNew extrapolates missing start points only when it
        /// was not.
        /// </summary>
        bool startFree = false;

        public GameMenu_F(GameMenu game, GameMenuData gameD)
        {
            main = game;
            data = gameD;
            btnHash = setHash();
        }

        /// <summary>
        /// 初始化显示
        /// </summary>
        public void init()
        {
            // With no data nothing is built and isInit stays false, so later calls that read
            // buttonsV must not run.
            if (data == null || data.ButtonsEx == null) return;
            // Raised so the spinner and check box assignments below do not trigger re-layout or
            // logging.
            isInit = true;
            main.txtBtnBackPic.setText("UI\\" + data.BackPic.name, true);
            imageGame = ImageClass.SpeedLoadImage("UI", data.BackPic.name);
            // Canvas takes the screen size, so button coordinates stay in screen pixels.
            bitmap = new Bitmap(TempVar.Pdata.Screen_hash.Width, TempVar.Pdata.Screen_hash.Height);
            zoom = (float)main.picBox.Height / bitmap.Height;
            d_x = (main.picBox.Width - (int)(bitmap.Width * zoom)) / 2;
            d_x = d_x < 0 ? 0 : d_x;

            // Must run before the label loop and initCheckBox, both of which read buttonsV or the
            // spinners it fills.
            initButtons();
            for (int i = 0; i < data.ButtonsEx.Length; i++)
            {
                ((TextButton)btnHash[i]).setText(data.ButtonsEx[i].Index >= SystemWin.systemData.Buttons.Count ? "" : SystemWin.systemData.Buttons[data.ButtonsEx[i].Index].Name, false, data.ButtonsEx[i].Index);
            }

            // Unchecks the boxes of slots that ended up without a viewport.
            initCheckBox();

            // chbRow is set before isFree because isFree builds its expected layout from chbRow
            // and the spinners that initButtons filled.
            main.chbRow.Checked = isRow();
            main.chbFree.Checked = isFree();
            // Remembered for reNew, which treats a free start layout differently.
            startFree = main.chbFree.Checked;
            if (startFree)
            {
                isInit = true;
                // In free mode the span spinner is zeroed while isInit is still true, so no
                // re-layout follows.
                main.span.Value = 0;
            }
            isInit = false;
        }
        /// <summary>
        /// 初始化按钮起始坐标
        /// </summary>
        private void initButtons()
        {
            // Only filled slots (Index not 0) add a point, even those whose image later fails to
            // load.
            startPos = new List<Point>();
            buttonsV = new ViewportBitmap[data.ButtonsEx.Length];
            for (int i = 0; i < data.ButtonsEx.Length; i++)
            {
                if (data.ButtonsEx[i].Index != 0) startPos.Add(new Point(data.ButtonsEx[i].X, data.ButtonsEx[i].Y));
                // An Index past the end of the button list becomes -1, which yields no image and
                // no viewport.
                int btnI = data.ButtonsEx[i].Index >= SystemWin.systemData.Buttons.Count ? -1 : data.ButtonsEx[i].Index;
                Bitmap bmp = btnI < 0 ? null : (Bitmap)ImageClass.SpeedLoadImage("Button", SystemWin.systemData.Buttons[btnI].NoneImage.name);
                // A viewport needs both a loaded image and a non-empty button name; otherwise the
                // slot is drawn as empty.
                if (bmp != null && SystemWin.systemData.Buttons[btnI].Name != "")
                {
                    buttonsV[i] = new ViewportBitmap(bmp, data.ButtonsEx[i].X, data.ButtonsEx[i].Y);
                    buttonsV[i].openMove = true;
                }
                else
                {
                    buttonsV[i] = null;
                }
            }
            // The spinners start from the first slot with a viewport, or slot 0 when there is
            // none.
            int gI = getFirstI() == -1 ? 0 : getFirstI();
            main.startX.Value = (int)data.ButtonsEx[gI].X;
            main.startY.Value = (int)data.ButtonsEx[gI].Y;
            main.span.Value = (int)getSpan(isRow());
        }
        private int getSpan(bool isRow)
        {
            // Returns the X distance (row) or Y distance (column) between the first two filled
            // slots; e.g. filled slots at X 100 and 300 in row mode give 200, and with no filled
            // slot the result is 0.
            int oldI = 0;
            int newI = 0;
            bool isStart = false;
            if (isRow)
            {
                //横排模式
                for (int i = 0; i < data.ButtonsEx.Length; i++)
                {
                    if (data.ButtonsEx[i].Index == 0) continue;
                    if (!isStart) { oldI = data.ButtonsEx[i].X; isStart = true; }
                    else if (isStart) { newI = data.ButtonsEx[i].X; break; }
                }
            }
            else
            {
                //竖排模式
                for (int i = 0; i < data.ButtonsEx.Length; i++)
                {
                    if (data.ButtonsEx[i].Index == 0) continue;
                    if (!isStart) { oldI = data.ButtonsEx[i].Y; isStart = true; }
                    else if (isStart) { newI = data.ButtonsEx[i].Y; break; }
                }
            }
            return newI - oldI;
        }
        /// <summary>
        /// 初始化CheckBox(无按钮时禁用)
        /// </summary>
        public void initCheckBox()
        {
            // Expects at least six slots; it only clears boxes and never checks one.
            if (buttonsV[0] == null) main.checkBox2.Checked = false;
            if (buttonsV[1] == null) main.checkBox3.Checked = false;
            if (buttonsV[2] == null) main.checkBox4.Checked = false;
            if (buttonsV[3] == null) main.checkBox5.Checked = false;
            if (buttonsV[4] == null) main.checkBox6.Checked = false;
            if (buttonsV[5] == null) main.checkBox7.Checked = false;
        }

        /// <summary>
        /// 判断该行是否需要自由变更
        /// </summary>
        /// <returns></returns>
        private bool isFree()
        {
            // Rebuilds the layout the linked mode would produce: the j-th filled slot sits at
            // start plus j times span along the row or column; any drawn button elsewhere means
            // the layout is free. E.g. start (100,50), span 200, row, slots 0 and 2 filled expect
            // (100,50) and (300,50).
            Point[] ps = new Point[6];
            int j = 0;
            // Fixed bound of six, so data.ButtonsEx must hold at least six entries.
            for (int i = 0; i < 6; i++)
            {
                if (data.ButtonsEx[i].Index == 0) continue;//无按钮
                //计算模拟的XY点
                if (main.chbRow.Checked)
                {
                    //水平模式
                    ps[i].X = (int)main.startX.Value + j * (int)main.span.Value;
                    ps[i].Y = (int)main.startY.Value;
                }
                else
                {
                    //垂直模式
                    ps[i].X = (int)main.startX.Value;
                    ps[i].Y = (int)main.startY.Value + j * (int)main.span.Value;
                }
                j++;
            }
            for (int i = 0; i < 6; i++)
            {
                if (buttonsV[i] == null) continue;//无按钮
                if (ps[i].X != buttonsV[i].x || ps[i].Y != buttonsV[i].y)
                {
                    return true;
                }
            }
            return false;//无自由
        }
        /// <summary>
        /// 判断按钮是否是横排排版
        /// </summary>
        /// <returns></returns>
        private bool isRow()
        {
            // v ends as the Y of the last filled slot; a value of 0 is taken as row layout without
            // checking the rest.
            int v = 0;
            for (int i = 0; i < data.ButtonsEx.Length; i++)
            {
                if (data.ButtonsEx[i].Index != 0) v = data.ButtonsEx[i].Y;
            }
            if (v == 0)
            {
                return true;//默认为横排模式
            }
            else
            {
                // Otherwise the layout is a row only when every filled slot shares one Y; e.g. Y
                // values 50, 50, 50 give true and 50, 120 give false.
                List<int> yValues = new List<int>();
                for (int i = 0; i < data.ButtonsEx.Length; i++)
                {
                    if (data.ButtonsEx[i].Index == 0) continue;
                    yValues.Add(data.ButtonsEx[i].Y);
                }
                if (yValues.Count == 0 || yValues.Count == 1) return true;//仅剩一个按钮或没按钮默认为横排模式
                int yi = yValues[0];
                for (int i = 1; i < yValues.Count; i++)
                {
                    if (yValues[i] != yi) return false;
                }
                return true;
            }
        }

        /// <summary>
        /// 将跨度显示更新
        /// </summary>
        private void setShowValue()
        {
            // Start spinners are refreshed only when init recorded filled slots; the span is
            // recomputed in either case from the current chbRow state.
            if (startPos != null && startPos.Count > 0)
            {
                int gI = getFirstI() == -1 ? 0 : getFirstI();
                main.startX.Value = (int)data.ButtonsEx[gI].X;
                main.startY.Value = (int)data.ButtonsEx[gI].Y;
            }
            main.span.Value = getSpan(main.chbRow.Checked);
            
        }

        /// <summary>
        /// 将按钮按钮器置入Hash中
        /// </summary>
        /// <returns></returns>
        public Hashtable setHash()
        {
            // Keys are boxed ints, so lookups must use int keys such as the converted Tag values.
            Hashtable hash = new Hashtable()
            {
                { 0,main.textButton4},
                { 1,main.textButton5},
                { 2,main.textButton6},
                { 3,main.textButton7},
                { 4,main.textButton8},
                { 5,main.textButton9},
            };
            return hash;
        }

        public void getBitmap()
        {
            // Full redraw each call: clear, background at native size at the origin, then
            // viewports in slot order, so higher slots paint over lower ones.
            Graphics g = Graphics.FromImage(bitmap);
            g.Clear(Color.Transparent);
            g.SmoothingMode = SmoothingMode.HighQuality;
            if (imageGame != null) g.DrawImage(imageGame, 0, 0, imageGame.Width, imageGame.Height);
            for (int i = 0; i < buttonsV.Length; i++)
            {
                if (buttonsV[i] != null) buttonsV[i].draw(g,0, 0);
            }
            g.Dispose();
        }

        public void DrawAll(Graphics g)
        {
            getBitmap();
            // The canvas is painted scaled at d_x; the two translucent bars below fill the margins
            // of width d_x on each side.
            g.DrawImage(bitmap, d_x, 0,bitmap.Width*zoom,bitmap.Height*zoom);
            g.FillRectangle(new SolidBrush(Color.FromArgb(150, 255, 150, 60)), new Rectangle(0, 0, d_x, main.picBox.Height));
            g.FillRectangle(new SolidBrush(Color.FromArgb(150, 255, 150, 60)), new Rectangle(d_x + (int)(bitmap.Width*zoom), 0, d_x, main.picBox.Height));
            // The guide rectangle is in fixed picture-box pixels and is not scaled by zoom; a
            // ratio other than the three listed draws no guide.
            if (ToolSet.SafeLineRatio == "16:9")
            {
                g.DrawRectangle(new Pen(Color.White), new Rectangle(0, 0, 532, 298));
            }
            else if (ToolSet.SafeLineRatio == "4:3")
            {
                g.DrawRectangle(new Pen(Color.White), new Rectangle(67, 0, 401, 298));
            }
            else if (ToolSet.SafeLineRatio == "9:16")
            {
                g.DrawRectangle(new Pen(Color.White), new Rectangle(183, 0, 169, 298));
            }
        }

        public void setBackPic(string path)
        {
            // Stores the reference split into folder and file name, then reloads with the UI
            // folder as init does.
            data.BackPic = new FileName(EventClass.getUIFrom(path), FileClass.getSubFileName(path));
            imageGame = ImageClass.SpeedLoadImage("UI", data.BackPic.name);
            main.picBox.Refresh();
            SystemWin.setApp(true);
            // The log names the file only when the image loaded.
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "工程菜单背景图", logName + "背景图:" + (imageGame != null ? data.BackPic.name : "无"));
        }
        public void setButton(TextButton txtBtn)
        {
            // The text button's Tag gives the slot and returns[0] the chosen button index.
            int index = Convert.ToInt32(txtBtn.Tag);
            int btnIndex = Convert.ToInt32(txtBtn.returns[0]);
            setIndexButton(index, btnIndex);
            // Re-lays out the slots in linked mode; updateAllXY returns at once in free mode or
            // during init.
            updateAllXY();
            main.picBox.Refresh();
            SystemWin.setApp(true);
        }
        /// <summary>
        /// 设置对应按钮
        /// </summary>
        /// <param name="index"></param>
        /// <param name="btnIndex"></param>
        private void setIndexButton(int index, int btnIndex)
        {
            // Logs old index then new index, so this must run before the assignment below.
            if (canSetLog) LogClass.AddLog(LogClass.操作类型.鼠标单击, "按钮设置", logName + "按钮-" + data.ButtonsEx[index].Index + "=>" + btnIndex);
            data.ButtonsEx[index].Index = btnIndex;
            AvgButton btn = btnIndex >= SystemWin.systemData.Buttons.Count ? null : SystemWin.systemData.Buttons[btnIndex];
            // An index past the button list gives no button, so the slot gets no viewport.
            if (btn == null || btn.NoneImage.name == "") buttonsV[index] = null;
            else setBtnVIndex(index);
        }
        /// <summary>
        /// 设置对应按钮的显示图片
        /// </summary>
        /// <param name="cb"></param>
        /// <param name="f"></param>
        public void IsUseButton(CheckBox cb, bool f)
        {
            // The Enabled state is applied even during init; only the data changes below are
            // skipped.
            int index = Convert.ToInt32(cb.Tag);
            ((TextButton)btnHash[index]).Enabled = f;
            if (isInit) return;
            if (f)
            {
                // Re-applying the slot's stored Index rebuilds its viewport; logging is off so
                // only the check box entry below is written.
                canSetLog = false;
                setIndexButton(index, data.ButtonsEx[index].Index);
                canSetLog = true;
                ((TextButton)btnHash[index]).setText(data.ButtonsEx[index].Index >= SystemWin.systemData.Buttons.Count ? "" : SystemWin.systemData.Buttons[data.ButtonsEx[index].Index].Name, false, data.ButtonsEx[index].Index);
            }
            else
            {
                // Disabling writes Index 0, labels the slot with Buttons[0]'s name and drops its
                // viewport.
                data.ButtonsEx[index].Index = 0;
                ((TextButton)btnHash[index]).setText(SystemWin.systemData.Buttons[0].Name, false, data.ButtonsEx[index].Index);
                buttonsV[index] = null;
            }
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "按钮设置", logName + "按钮-" + cb.Text + (f ? "有" : "无"));
            // In linked mode the remaining buttons are re-spaced to close or open the gap.
            if (!main.chbFree.Checked) updateAllXY();
            main.picBox.Refresh();
        }
        /// <summary>
        /// 更新指定的按钮
        /// </summary>
        public void setBtnVIndex(int index)
        {
            // No bounds check on Index here, so callers must pass a slot whose Index lies inside
            // the button list, as setIndexButton ensures.
            Bitmap b = (Bitmap)ImageClass.SpeedLoadImage("Button", SystemWin.systemData.Buttons[data.ButtonsEx[index].Index].NoneImage.name);
            if (b == null) buttonsV[index] = null;
            else
            {
                buttonsV[index] = new ViewportBitmap(b, data.ButtonsEx[index].X, data.ButtonsEx[index].Y);
                buttonsV[index].openMove = true;
            }
        }
        /// <summary>
        /// 修改全部按钮参数
        /// </summary>
        public void updateAllXY()
        {
            if (isInit) return;
            if (main.chbFree.Checked) return;//自由坐标则跳出
            // The j-th drawn viewport gets start plus j times span, written to both viewport and
            // data; e.g. start (100,50), span 200, row mode, viewports in slots 0, 2 and 3 give X
            // 100, 300 and 500 at Y 50. Slots without a viewport keep their stored coordinates.
            int X = (int)main.startX.Value;
            int Y = (int)main.startY.Value;
            int j = 0;
            if (main.chbRow.Checked)
            {
                //水平模式
                for (int i = 0; i < buttonsV.Length; i++)
                {
                    if (buttonsV[i] == null) continue;
                    buttonsV[i].x = data.ButtonsEx[i].X = X + j * (int)main.span.Value;
                    buttonsV[i].y = data.ButtonsEx[i].Y = Y;
                    j++;
                }
            }
            else
            {
                //垂直模式
                for (int i = 0; i < buttonsV.Length; i++)
                {
                    if (buttonsV[i] == null) continue;
                    buttonsV[i].x = data.ButtonsEx[i].X = X;
                    buttonsV[i].y = data.ButtonsEx[i].Y = Y + j * (int)main.span.Value;
                    j++;
                }
            }
            if (canSetLog) LogClass.AddLog(LogClass.操作类型.鼠标单击, "按钮起始坐标", logName + "-设置所有按钮坐标");
            main.picBox.Refresh();
            SystemWin.setApp(true);
        }
        /// <summary>
        /// 切换按钮自由坐标与统一坐标
        /// </summary>
        public void setXYStyle()
        {
            // Runs after chbFree changes; leaving free mode asks for confirmation because
            // updateAllXY will overwrite the per-button positions.
            bool f = main.chbFree.Checked;
            if (!f && !isInit)
            {
                if (MessageBox.Show("取消自由坐标您设置的坐标将会丢失，是否继续？", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.Cancel)
                {
                    // On Cancel the box is checked again and the method returns without touching
                    // the layout.
                    main.chbFree.Checked = true;
                    LogClass.AddLog(LogClass.操作类型.鼠标单击, main.chbFree.Text, logName + "取消自由坐标-设置");
                    return;
                }
                LogClass.AddLog(LogClass.操作类型.鼠标单击, main.chbFree.Text, logName + "取消自由坐标-取消");
            }
            //设置显示内容
            main.gbAll.Enabled = !f;
            main.chbRow.Enabled = !f;
            main.gbSingleXY.Enabled = f;
            if (f)
            {
                //开启自由，单个设置
                clearSelect();
                // Flags are raised so the single spinner assignments below do not move the button
                // through setSingleXY.
                isInit = true;
                canSetLog = false;
                int fI = getFirstI();
                if (fI != -1)
                {
                    buttonsV[getFirstI()].IsSelect = true;
                }
                // With no drawn button the single spinners show 0.
                main.singleX.Value = fI != -1 ? data.ButtonsEx[getFirstI()].X : 0;
                main.singleY.Value = fI != -1 ? data.ButtonsEx[getFirstI()].Y : 0;
                main.picBox.Refresh();
                isInit = false;
                canSetLog = true;
            }
            else
            {
                //关闭自由
                canSetLog = false;
                // Logging is off so the snap back to the linked layout does not add its own entry.
                updateAllXY();
                canSetLog = true;
            }
        }
        /// <summary>
        /// 设置单个按钮的XY
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        public void setSingleXY(int x, int y)
        {
            // Guards against spinner changes made by code, such as those in showSingleXY or
            // updateData, feeding back into this method.
            if (isInit) return;//避免递归
            for (int i = 0; i < buttonsV.Length; i++)
            {
                if (buttonsV[i] == null) continue;
                // Only the first selected viewport is moved.
                if (buttonsV[i].IsSelect)
                {
                    buttonsV[i].x = data.ButtonsEx[i].X = x;
                    buttonsV[i].y = data.ButtonsEx[i].Y = y;
                    main.picBox.Refresh();
                    SystemWin.setApp(true);
                    if (canSetLog) LogClass.AddLog(LogClass.操作类型.鼠标单击, SystemWin.systemData.Buttons[data.ButtonsEx[i].Index].Name, "改变单个按钮坐标");
                    break;
                }
            }
        }

        /// <summary>
        /// 对应按钮坐标复位
        /// </summary>
        public void reNew()
        {
            // Gives focus to the form before the spinners are rewritten.
            main.Focus();
            canSetLog = false;
            // The j-th drawn viewport takes the j-th stored start point.
            int j = 0;
            for (int i = 0; i < data.ButtonsEx.Length; i++)
            {
                if (buttonsV[i] == null) continue;//没按钮跳过
                // When there are more drawn buttons than recorded points, the list is extended and
                // kept for later calls.
                if (j >= startPos.Count)
                {
                    //起始坐标不足时按排版推算
                    if (!startFree && startPos.Count > 1)
                    {
                        Point last = startPos[startPos.Count - 1];
                        Point prev = startPos[startPos.Count - 2];
                        // Extrapolates one step from the last two points, down a column when the
                        // first two points share X, otherwise along a row; e.g. (100,50),(300,50)
                        // adds (500,50).
                        if (startPos[0].X == startPos[1].X)
                        {
                            startPos.Add(new Point(startPos[0].X, last.Y + (last.Y - prev.Y)));
                        }
                        else
                        {
                            startPos.Add(new Point(last.X + (last.X - prev.X), startPos[0].Y));
                        }
                    }
                    else
                    {
                        // With a free start layout or fewer than two points the button keeps its
                        // current position.
                        startPos.Add(new Point(data.ButtonsEx[i].X, data.ButtonsEx[i].Y));
                    }
                }
                buttonsV[i].x = data.ButtonsEx[i].X = startPos[j].X;
                buttonsV[i].y = data.ButtonsEx[i].Y = startPos[j].Y;
                j++;
            }
            // Row mode, spinners and free mode are recomputed from the restored data under isInit
            // so their change events do not re-layout.
            isInit = true;
            main.chbRow.Checked = isRow();
            setShowValue();
            main.chbFree.Checked = isFree();
            isInit = false;
            canSetLog = true;
            main.picBox.Refresh();
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "坐标复位", logName + "-坐标复位");
        }

        /// <summary>
        /// 取消全部按钮选中
        /// </summary>
        private void clearSelect()
        {
            // Clears selection and drag state on every drawn viewport; the single spinners are
            // zeroed only in free mode.
            for (int i = 0; i < buttonsV.Length; i++)
            {
                if (buttonsV[i] == null) continue;
                buttonsV[i].IsSelect = false;
                buttonsV[i].CanMove = false;
            }
            showSingleXY(0, 0);
        }

        /// <summary>
        /// 鼠标按下时（选中或取消选中按钮）
        /// </summary>
        /// <param name="pb"></param>
        /// <param name="e"></param>
        public void mouseDown(PictureBox pb, MouseEventArgs e)
        {
            // Selection is cleared first, then the lowest slot index whose viewport reports a hit
            // wins; zoom and d_x are passed so picture-box coordinates map onto the canvas.
            clearSelect();
            for (int i = 0; i < buttonsV.Length; i++)
            {
                if (buttonsV[i] == null) continue;
                if (buttonsV[i].MouseClick(pb, e, zoom, false,0,0,true,d_x))
                {
                    showSingleXY(buttonsV[i].x, buttonsV[i].y);
                    LogClass.AddLog(LogClass.操作类型.鼠标按下, SystemWin.systemData.Buttons[data.ButtonsEx[i].Index].Name, logName + "-移动按钮");
                    break;
                }
            }
            main.picBox.Refresh();
        }
        /// <summary>
        /// 鼠标移动时（移动按钮坐标）
        /// </summary>
        /// <param name="pb"></param>
        /// <param name="e"></param>
        public void mouseMove(PictureBox pb, MouseEventArgs e)
        {
            for (int i = 0; i < buttonsV.Length; i++)
            {
                if (buttonsV[i] == null) continue;
                // The first viewport that reports movement has its new position pushed into the
                // data.
                if (buttonsV[i].MouseMoveIng(pb, e, zoom,d_x))
                {
                    updateData(i);
                    break;
                }
            }
        }
        /// <summary>
        /// 鼠标抬起时（释放单选选中的按钮）
        /// </summary>
        /// <param name="pb"></param>
        public void mouseUp(PictureBox pb)
        {
            for (int i = 0; i < buttonsV.Length; i++)
            {
                if (buttonsV[i] == null) continue;
                // Releases every viewport, not just the dragged one, and logs each mouse up.
                buttonsV[i].MouseUp(pb);
            }
            LogClass.AddLog(LogClass.操作类型.鼠标抬起, "停止移动按钮", logName + "-停止移动按钮");
        }

        /// <summary>
        /// 当操作图片时自动更新数值
        /// </summary>
        /// <param name="index"></param>
        private void updateData(int index)
        {
            // Raised so the spinner assignments below do not call back into setSingleXY or
            // updateAllXY.
            isInit = true;
            if (main.chbFree.Checked)
            {
                main.singleX.Value = data.ButtonsEx[index].X = buttonsV[index].x;
                main.singleY.Value = data.ButtonsEx[index].Y = buttonsV[index].y;
            }
            else
            {
                //锁定还有主按钮移动，其它按钮自动移动
                int xI = buttonsV[index].x - data.ButtonsEx[index].X;
                int yI = buttonsV[index].y - data.ButtonsEx[index].Y;
                for (int i = 0; i < buttonsV.Length; i++)
                {
                    if (buttonsV[i] == null) continue;
                    if (i == index)
                    {
                        data.ButtonsEx[i].X = buttonsV[i].x;
                        data.ButtonsEx[i].Y = buttonsV[i].y;
                        continue;
                    }
                    data.ButtonsEx[i].X = buttonsV[i].x += xI;
                    data.ButtonsEx[i].Y = buttonsV[i].y += yI;
                }
                // Start spinners follow the first drawn button, or show 0 when none exists.
                main.startX.Value = getFirstI() == -1 ? 0 : buttonsV[getFirstI()].x;
                main.startY.Value = getFirstI() == -1 ? 0 : buttonsV[getFirstI()].y;
            }
            isInit = false;
            main.picBox.Refresh();
            SystemWin.setApp(true);
        }
        /// <summary>
        /// 取得第一个不是空按钮的下标
        /// </summary>
        /// <returns></returns>
        private int getFirstI()
        {
            // Returns -1 when every slot is empty; callers fall back to slot 0 or 0 coordinates.
            for (int i = 0; i < buttonsV.Length; i++)
            {
                if (buttonsV[i] != null) return i;
            }
            return -1;
        }
        /// <summary>
        /// 显示XY（指定参数）
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        private void showSingleXY(int x, int y)
        {
            // Single spinners are only updated in free mode.
            if (!main.chbFree.Checked) return;
            isInit = true;
            main.singleX.Value = x;
            main.singleY.Value = y;
            isInit = false;
        }

        /// <summary>
        /// 预览
        /// </summary>
        public void preview()
        {
            //取消边框信息
            for (int i = 0; i < buttonsV.Length; i++)
            {
                // Selection is cleared and the box repainted before the preview copies the canvas.
                if (buttonsV[i] != null) buttonsV[i].IsSelect = false;
            }
            main.picBox.Refresh();
            WindowClass.OpenBrowsWin(makePreviewPic(), "工程菜单浏览");
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "预览", logName + "-预览");
        }
        /// <summary>
        /// 制作预览图片
        /// </summary>
        /// <returns></returns>
        private Bitmap makePreviewPic()
        {
            // Preview layers: a random Background image at the origin, a random Half image centred
            // on the quarter-width line and aligned to the bottom, then the canvas as last
            // composed by getBitmap. E.g. width 1280 and a Half 400 wide place it at x 320-200 =
            // 120.
            Bitmap pic = new Bitmap(TempVar.Pdata.Screen_hash.Width, TempVar.Pdata.Screen_hash.Height);
            Graphics g = Graphics.FromImage(pic);
            Bitmap bg = ImageClass.FromRandPic("Background");
            Bitmap half = ImageClass.FromRandPic("Half");
            if (bg != null) g.DrawImage(bg, 0, 0, bg.Width, bg.Height);
            if (half != null) g.DrawImage(half, pic.Width / 4 - half.Width / 2, pic.Height - half.Height, half.Width, half.Height);
            g.DrawImage(bitmap, 0, 0, bitmap.Width, bitmap.Height);
            g.Dispose();
            return pic;
        }
    }
}
