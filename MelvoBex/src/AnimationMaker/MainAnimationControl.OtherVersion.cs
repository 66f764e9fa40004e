/*
 * Loads every .oaf file under the project's Graphics\Oafs folder into ORGAnimationFormat objects,
 * lists them in an owner-drawn list box and previews the selected one in pbPlay. Selecting an item
 * stops playback, waits for any earlier worker thread, scales the background to fit, shows a first
 * composited frame and starts a thread that composites every frame of the current action into
 * showBitmaps. While that thread runs, the paint handler shows the first frame with an overlay
 * image; afterwards it draws the current frame plus play, edit and action-arrow controls. The
 * frame timer steps through frames by their Waitframe counts, mouse moves record which control is
 * under the pointer, and clicks act on it. OAFS and itemList.Items are kept index-parallel, and
 * the isCaceling and isComplete flags are shared between the UI thread and the worker.
 */
using MelvoBex.Properties;
using MelvoBex.Root;
using DataStructure;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace MelvoBex.AnimationMaker
{
    public partial class MainAnimationControl : UserControl
    {
        /// <summary>
        /// Play/stop toggle drawn over the preview at (400, 351); it is replaced by a new
        /// ImageButton whenever its image must change.
        /// </summary>
        private ImageButton btnPlay;
        private ImageButton btnEdit;
        /// <summary>
        /// Set only by showWork after the frame loop ends; while false the paint handler shows the
        /// waiting overlay instead of the controls.
        /// </summary>
        private bool isComplete = false;
        /// <summary>
        /// Raised by the UI thread to make showWork return early, and lowered again before a new
        /// worker starts.
        /// </summary>
        private bool isCaceling = false;
        /// <summary>
        /// One entry per listed file, at the same index as itemList.Items; a file that failed to
        /// load is kept as a null entry so the indexes stay aligned.
        /// </summary>
        public List<ORGAnimationFormat> OAFS;
        /// <summary>
        /// True only while the shown animation has two or more actions, so the arrow strips are
        /// drawn and can be hovered.
        /// </summary>
        private bool isActions = false;
        /// <summary>
        /// Size and position of the left and right arrow strips; they stay zero until a paint with
        /// two or more actions sets them, so hit-testing cannot match before then.
        /// </summary>
        private int width = 0;
        private int height = 0;
        private int x_befor = 0;
        private int y = 0;
        private int x_next = 0;
        /// <summary>
        /// Which control the pointer is over: 0 none, 1 play, 2 edit, 3 an action arrow;
        /// pbPlay_Click dispatches on it.
        /// </summary>
        private int btnClickindex = 0;
        /// <summary>
        /// Hover flags set by MoveNextIn; they also tell ChangeAction which direction to step and
        /// stop itemList_SelectedIndexChanged from resetting poscount.
        /// </summary>
        private bool isMoveNext = false;
        private bool isMoveBefor = false;
        public MainAnimationControl()
        {
            InitializeComponent();
            // The two images give the button its states; play sits at (400, 351) and edit 80
            // pixels to its right.
            btnPlay = new ImageButton(new Image[] { Resources.a_play2, Resources.a_play1 }, 400, 351, true, false);
            btnEdit = new ImageButton(new Image[] { Resources.a_edit2, Resources.a_edit1 }, 480, 351, true, false);
            // Files are loaded in the constructor, so TempVar.ProjectPath must already be set when
            // the control is created.
            BindListBox();
        }

        #region PUBLIC

        /// <summary>
        /// 绑定动画列表
        /// </summary>
        /// <param name="selectIndex"></param>
        public void BindListBox(int selectIndex = -1)
        {
            // Rebuilds both lists from disk; OAFS gets a new list object so the old one is not
            // reused.
            if (OAFS != null) OAFS.Clear();
            itemList.Items.Clear();
            OAFS = new List<ORGAnimationFormat>();
            if (Directory.Exists(TempVar.ProjectPath + @"\Graphics\Oafs"))//是否存在该目录
            {
                DirectoryInfo info = new DirectoryInfo(TempVar.ProjectPath + @"\Graphics\Oafs");
                foreach (FileInfo file in info.GetFiles())//遍历文件夹，列出相关类型文件  
                {
                    // Only files whose extension is exactly ".oaf" are taken; each file is added
                    // to OAFS and itemList together so their indexes match.
                    if (file.Extension == ".oaf")
                    {
                        try
                        {
                            ORGAnimationFormat oaf = new ORGAnimationFormat(file.FullName);
                            OAFS.Add(oaf);
                            itemList.Items.Add(FileClass.getFileNameEx(file.FullName));
                        }
                        catch
                        {
                            // A file that throws while loading still gets a list row under its
                            // full file name, with a null OAFS entry.
                            OAFS.Add(null);
                            itemList.Items.Add(file.Name);
                        }
                    }
                }
            }
            // Passing -1, or omitting the argument, selects the first item; setting SelectedIndex
            // fires itemList_SelectedIndexChanged, which starts the preview.
            if (itemList.Items.Count > 0) 
                itemList.SelectedIndex = selectIndex != -1 ? selectIndex : 0;
            itemList.Refresh();
        }

        #endregion

        #region PRIVATE

        #region FUNCTION

        /// <summary>
        /// Parameterless delegate used to marshal calls onto the UI thread, in addItemList and in
        /// showWork.
        /// </summary>
        private delegate void Flush();
        /// <summary>
        /// 线程动态获取滚动条事件
        /// </summary>
        private void addItemList()
        {
            if (this.itemList.InvokeRequired)     //这个 InvokeRequired 属性指示是否必须通过调用 Invoke 方法在文本框所驻留的线程上执行此调用。
            {
                Flush d = new Flush(addItemList); //实例化了一个代理,此为重点!
                this.itemList.Invoke(d);
            }
            else
            {
                // Refills only the list texts from disk; OAFS is left as it is.
                itemList.Items.Clear();
                if (Directory.Exists(TempVar.ProjectPath + @"\Graphics\Oafs"))//是否存在该目录
                {
                    DirectoryInfo info = new DirectoryInfo(TempVar.ProjectPath + @"\Graphics\Oafs");
                    foreach (FileInfo file in info.GetFiles())//遍历文件夹，列出相关类型文件  
                    {
                        if (file.Extension == ".oaf")
                        {
                            try
                            {
                                itemList.Items.Add(FileClass.getFileNameEx(file.FullName));
                            }
                            catch
                            {
                                itemList.Items.Add(file.Name);
                            }
                        }
                    }
                    itemList.Refresh();
                    if (itemList.Items.Count > 0)
                    {
                        itemList.SelectedIndex = 0;
                    }
                }
            }
        }

        private void button3_Paint(object sender, PaintEventArgs e)
        {
        }

        /// <summary>
        /// Stops background work, makes sure the Oafs folder exists, then opens the maker form
        /// modally; the list is reloaded when that form closes.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            ResourceDispose();
            FileClass.BulidDir(TempVar.ProjectPath + @"\Graphics\Oafs");
            OAFMakerMainForm amf = new OAFMakerMainForm();
            amf.FormClosed += amf_FormClosed;
            amf.ShowDialog();
        }

        private void amf_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Fires before ShowDialog returns, so the list reflects any file the maker form saved.
            ResourceDispose();
            BindListBox();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            // Playback is stopped and the preview animation released before the confirmation is
            // built.
            ResourceDispose();
            if (itemList.SelectedIndex == -1) return;
            frameTimer.Stop();
            frameTimer.Enabled = false;
            if (mainoaf != null)
                mainoaf = null;
            GC.Collect();

            ORGAnimationFormat oaf = OAFS[itemList.SelectedIndex];
            string infomation = "";
            // Builds the action names joined by 、 with a newline after the last; for actions Walk
            // and Run with 5 images, the message adds 包含【2】组动作： then Walk、Run and 共有【5】张图.
            for (int i = 0; oaf != null && i < oaf.Actions.Count; i++)
            {
                infomation += oaf.Actions[i].Name + (i == oaf.Actions.Count - 1 ? "\n" : "、");
            }

            if (oaf != null)
                infomation += "共有【" + oaf.ImageByteData.Count + "】张图";
            // The nested conditional picks the failure text for an unloaded file, the no-actions
            // text for zero actions, and otherwise prefixes the action count.
            infomation = oaf == null ? "获取内容失败" : oaf.Actions.Count != 0 ? "包含【" + oaf.Actions.Count + "】组动作：\n" + infomation : "无动作";
            DialogResult result = MessageBox.Show("您确认删除" + (oaf != null ? oaf.Name : itemList.Items[itemList.SelectedIndex].ToString()) + "吗？\n" + infomation, "删除提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
            if (result == DialogResult.OK)
            {
                if (showBitmaps != null)
                {
                    showBitmaps.Clear();
                }
                // The path is rebuilt from the list text, with .oaf appended unless the text is
                // already the file name.
                FileClass.DelFile(TempVar.ProjectPath + @"\Graphics\Oafs\" + itemList.Items[itemList.SelectedIndex].ToString() + (oaf != null ? ".oaf" : ""));
                // After deletion the previous row is selected; deleting row 0 passes -1, which
                // BindListBox turns into row 0.
                int lastindex = itemList.SelectedIndex;
                BindListBox(lastindex - 1);
            }
            else if (result == DialogResult.Cancel)
                return;
        }

        /// <summary>
        /// Disposes backWork and aborts the preview thread if one exists; it is called before any
        /// dialog opens and before deletion.
        /// </summary>
        private void ResourceDispose()
        {
            if (backWork != null) backWork.Dispose();
            if (thread != null) thread.Abort();
        }

        /// <summary>
        /// Owner-draw handler: even rows get a translucent teal tint, the selected row an orange
        /// vertical gradient, and each label is a three-digit row number, ：, and the name.
        /// </summary>
        private void itemList_DrawItem(object sender, DrawItemEventArgs e)
        {
            if (e.Index == -1) return;
            e.DrawBackground();
            if (e.Index % 2 == 0)
                e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(90, 160, 210, 210)), e.Bounds);

            if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
            {
                LinearGradientBrush brush2 = new LinearGradientBrush(e.Bounds, Color.DarkOrange, Color.OrangeRed, LinearGradientMode.Vertical);
                e.Graphics.FillRectangle(brush2, e.Bounds);
            }

            string show = "";
            // Prefers the loaded animation's Name and falls back to the list text; names longer
            // than 10 characters are cut to 10 and followed by dots from Getdoler.
            if (OAFS != null && OAFS[e.Index] != null && OAFS[e.Index].Name != null)
                show = OAFS[e.Index].Name.Length > 10 ? OAFS[e.Index].Name.Substring(0, 10) + Getdoler(OAFS[e.Index].Name.Length - 10) : OAFS[e.Index].Name;
            else
                show = itemList.Items[e.Index].ToString().Length > 10 ? itemList.Items[e.Index].ToString().Substring(0, 10) + Getdoler(itemList.Items[e.Index].ToString().Length - 10) : itemList.Items[e.Index].ToString();
            // When OAFS exists, a row whose entry is null or unnamed shows the failure text
            // instead of the shortened name.
            if (OAFS != null)
                e.Graphics.DrawString(String.Format("{0:D3}", (e.Index + 1)) + "：" + (OAFS[e.Index] != null && OAFS[e.Index].Name != null ? show : "获取内容失败") ,
                        e.Font,
                        new SolidBrush(e.ForeColor),
                        new RectangleF(5,
                            e.Bounds.Y + (itemList.ItemHeight - e.Font.GetHeight()) / 2,
                            e.Bounds.Width,
                            e.Bounds.Height));
            else
                e.Graphics.DrawString(String.Format("{0:D3}", (e.Index + 1)) + "：" + show,
                        e.Font,
                        new SolidBrush(e.ForeColor),
                        new RectangleF(5,
                            e.Bounds.Y + (itemList.ItemHeight - e.Font.GetHeight()) / 2,
                            e.Bounds.Width,
                            e.Bounds.Height));
        }

        private void itemList_Leave(object sender, EventArgs e)
        {
            // Hides the tooltip showing the full name that the selection handler displays.
            toolTip1.Hide(itemList);
        }

        private void itemList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // ChangeAction calls this handler while an arrow is hovered; skipping the reset there
            // keeps the newly chosen action index.
            if (!isMoveNext && !isMoveBefor)
                poscount = 0;
            // Raising the flag and then joining makes any running worker return at its next check
            // before showBitmaps is cleared and refilled.
            isCaceling = true;
            if (thread != null && thread.IsAlive) thread.Join();
            Graphics g = this.pbPlay.CreateGraphics();
            g.DrawImage(pbPlay.BackgroundImage, new Point(0, 0));
            btnPlay = new ImageButton(new Image[] { Resources.a_play2, Resources.a_play1 }, 400, 351, true, false);
            frameTimer.Stop();
            frameTimer.Enabled = false;
            if (mainoaf != null)
                mainoaf = null;
            if (showBitmaps != null)
            {
                showBitmaps.Clear();
            }
            GC.Collect();
            // The bounds check guards against a selection that has no matching OAFS entry.
            if (this.itemList.SelectedIndex >= 0 && OAFS.Count > this.itemList.SelectedIndex)
            {
                mainoaf = OAFS[this.itemList.SelectedIndex];
                // A file that failed to load leaves only the cleared preview and no worker.
                if (mainoaf == null) return;
                float zoom = 1;
                int d_x = 0;
                int d_y = 0;

                Bitmap BGpb = new Bitmap(1, 1);
                showBackBitmap = null;
                // Background data of two bytes or fewer is treated as no background; then zoom
                // stays 1 and offsets stay 0, so frames are drawn at native size at the top-left.
                if (mainoaf.BGImageData != null && mainoaf.BGImageData.Length > 2)
                {
                    using (MemoryStream msBGImage = new MemoryStream(mainoaf.BGImageData))
                    {
                        BGpb = (Bitmap)Image.FromStream(msBGImage);
                        showBackBitmap = new Bitmap(pbPlay.Width, pbPlay.Height);
                        System.Drawing.Graphics NewImage = System.Drawing.Graphics.FromImage(showBackBitmap);
                        NewImage.InterpolationMode = InterpolationMode.High;
                        NewImage.SmoothingMode = SmoothingMode.HighQuality;
                        // zoom_h is the width ratio and zoom_w the height ratio; the smaller one
                        // is used so the whole background fits, centred on the other axis. For a
                        // 1124x434 background in the 562x434 box, zoom is 0.5, d_x 0 and d_y (434
                        // - 217) / 2 = 108.
                        float zoom_h = (float)pbPlay.Width / (float)BGpb.Width;
                        float zoom_w = (float)pbPlay.Height / (float)BGpb.Height;
                        if (zoom_h < zoom_w)
                        {
                            zoom = zoom_h;
                            d_x = 0;
                            d_y = (pbPlay.Height - (int)(BGpb.Height * zoom)) / 2;
                            d_y = d_y < 0 ? 0 : d_y;
                        }
                        else
                        {
                            zoom = zoom_w;
                            d_y = 0;
                            d_x = (pbPlay.Width - (int)(BGpb.Width * zoom)) / 2;
                            d_x = d_x < 0 ? 0 : d_x;
                        }

                        // Images smaller than the box are never enlarged: a 281x217 background
                        // gives zoom 2, so it is drawn at its own size centred at (140, 108), and
                        // those offsets are also used for the frames.
                        if(zoom > 1)
                        {
                            d_x = (pbPlay.Width - BGpb.Width) / 2;
                            d_y = (pbPlay.Height - BGpb.Height) / 2;
                            NewImage.DrawImage(BGpb, d_x, d_y, BGpb.Width, BGpb.Height);
                        }
                        else
                            NewImage.DrawImage(BGpb, d_x, d_y, BGpb.Width * zoom, BGpb.Height * zoom);
                    }
                }

                showBitmaps = new List<Bitmap>();
                // With no actions, no frames are built and only the background is drawn.
                if (mainoaf.Actions == null || mainoaf.Actions.Count == 0)//如果没有任何动作,直接显示图片
                {
                    framepos = 0;
                    g.DrawImage(pbPlay.BackgroundImage, new Point(0, 0));
                    pbPlay.Refresh();
                    GC.Collect();

                }
                else
                {
                    // With a single action the index is forced back to 0.
                    if (mainoaf.Actions.Count == 1)
                        poscount = 0;
                    // The background is passed as bytes and rebuilt inside the worker, so the
                    // worker draws from its own Bitmap rather than from showBackBitmap, which the
                    // UI thread replaces on each selection.
                    byte[] Byte = showBackBitmap != null ? ImageClass.BitmapToBytes(showBackBitmap) : null;
                    isCaceling = false;
                    isComplete = false;
                    // The lambda captures zoom, d_x and d_y after their final values are set, so
                    // the worker uses the same placement as the first frame drawn below.
                    thread = new Thread(() => showWork(zoom, d_x, d_y, Byte));
                    thread.Start();
                    // Frame 0 of the current action is composited here on the UI thread so the
                    // paint handler has something to show while the worker builds the rest.
                    using (MemoryStream ms = new MemoryStream(mainoaf.GetImageBytes(poscount, 0)))
                    {
                        Bitmap newbitmnap = new Bitmap(pbPlay.Width, pbPlay.Height);
                        Graphics NewImage = Graphics.FromImage(newbitmnap);
                        Image img = Image.FromStream(ms);
                        NewImage.InterpolationMode = InterpolationMode.High;
                        NewImage.SmoothingMode = SmoothingMode.HighQuality;
                        if (showBackBitmap != null)
                        {
                            NewImage.DrawImage(showBackBitmap, new Point(0, 0));
                        }

                        if (zoom > 1)
                        {
                            NewImage.DrawImage(img, d_x, d_y, img.Width, img.Height);
                        }
                        else
                        NewImage.DrawImage(img, d_x, d_y, img.Width * zoom, img.Height * zoom);
                        showBitmap = newbitmnap;
                    }
                    framepos = 0;
                    g.DrawImage(pbPlay.BackgroundImage, new Point(0, 0));
                    pbPlay.Refresh();
                    GC.Collect();
                    // Shows the full, unshortened list text that the owner-drawn row may have cut.
                    toolTip1.Show(itemList.Items[itemList.SelectedIndex].ToString(), itemList);
                }

            }
        }
        /// <summary>
        /// Runs on the worker thread: composites each frame of action poscount over the background
        /// with the same zoom and offsets, appending to showBitmaps in frame order.
        /// </summary>
        private void showWork(float zoom,int d_x,int d_y,byte[] bitByte)
        {
            Bitmap back = bitByte != null ? ImageClass.BytesToBitmap(bitByte) : null;
            try
            {
                for (int i = 0; i < mainoaf.Actions[poscount].Frames.Count; i++)
                {
                    // The repeated checks let a new selection stop the loop between costly steps;
                    // a cancelled run returns without setting isComplete.
                    if (isCaceling) return;
                    using (MemoryStream ms = new MemoryStream(mainoaf.GetImageBytes(poscount, i)))
                    {
                        if (isCaceling) return;
                        Bitmap newbitmnap = new Bitmap(pbPlay.Width, pbPlay.Height);
                        if (isCaceling) return;
                        Graphics NewImage = Graphics.FromImage(newbitmnap);
                        if (isCaceling) return;
                        Image img = Image.FromStream(ms);
                        if (isCaceling) return;
                        NewImage.InterpolationMode = InterpolationMode.High;
                        NewImage.SmoothingMode = SmoothingMode.HighQuality;
                        if (back != null)
                            NewImage.DrawImage(back, new Point(0, 0));

                        if (zoom > 1)
                        {
                            NewImage.DrawImage(img, d_x, d_y, img.Width, img.Height);
                        }
                        else
                            NewImage.DrawImage(img, d_x, d_y, img.Width * zoom, img.Height * zoom);
                        showBitmaps.Add(newbitmnap);
                    }
                }
            }
            catch
            {

            }
            // Reached after the loop ends or any exception is swallowed, so the preview is marked
            // complete even if only some frames were built.
            framepos = 0;
            isComplete = true;
            isCaceling = false;
            // On the worker thread the refresh is posted with BeginInvoke, so the worker does not
            // wait for the UI thread.
            if (pbPlay.InvokeRequired)
            {
                Flush Invoke = new Flush(pbPlay.Refresh);
                pbPlay.BeginInvoke(Invoke);

                return;
            }
            else
            {
                pbPlay.Refresh();
            }
        }
        private delegate void Flush1(float zoom, int d_x, int d_y, byte[] bitByte);
        private void pbPlay_Paint(object sender, PaintEventArgs e)
        {
            // Until the worker finishes, the first frame is shown with the qg_word image centred
            // over it.
            if (!isComplete && showBitmap != null)
            {
                e.Graphics.DrawImage(showBitmap, new Point(0, 0));
                e.Graphics.DrawImage(Resources.qg_word, new Point((pbPlay.Width - Resources.qg_word.Width) / 2, (pbPlay.Height - Resources.qg_word.Height) / 2));
                return;
            }
            else
            {
                // The count check covers a timer position past the frames built so far.
                if (showBitmaps != null && showBitmaps.Count > 0 && showBitmaps.Count > framepos)
                {
                    e.Graphics.DrawImage(showBitmaps[framepos], new Point(0, 0));
                }

                // Nothing else is drawn before completion; this branch is also reached when
                // showBitmap is still null.
                if (!isComplete) return;
                if (itemList.Items.Count > 0)
                {
                    btnPlay.drawButton(e.Graphics, 0, 0);
                    btnEdit.drawButton(e.Graphics, 0, 0);
                }
                SolidBrush brush_word = new SolidBrush(Color.OrangeRed);
                SolidBrush brush_icon_next = isMoveNext ? new SolidBrush(Color.White) : new SolidBrush(Color.Gray);
                SolidBrush brush_icon_befor = isMoveBefor ? new SolidBrush(Color.White) : new SolidBrush(Color.Gray);
                Color back_icon_next = isMoveNext ? Color.FromArgb(120, 119, 136, 153) : Color.FromArgb(120, 38, 44, 52);
                Color back_icon_befor = isMoveBefor ? Color.FromArgb(120, 119, 136, 153) : Color.FromArgb(120, 38, 44, 52);
                // With two or more actions, this computes the arrow strip geometry that MoveNextIn
                // tests: in the 562x434 box, strips are 30x56 at y = 217 - 28 = 189, at x 0 and
                // 532.
                if (mainoaf != null && mainoaf.Actions != null && mainoaf.Actions.Count >= 2)
                {
                    isActions = true;
                    width = 30;
                    height = 56;
                    x_befor = 0;
                    x_next = pbPlay.Width - width;
                    y = pbPlay.Height / 2 - height / 2;
                    // Shows the action count and the name of the action currently being previewed.
                    string showword = "●含【" + mainoaf.Actions.Count + "】组动作,当前动作【" + mainoaf.Actions[poscount].Name + "】";

                    e.Graphics.DrawString(showword, new Font("宋体", 12, FontStyle.Regular),
                      brush_word, new PointF(5, 5));
                    //------------------------------------->>
                    e.Graphics.DrawString(">", new Font("宋体", 23, FontStyle.Bold),
                       brush_icon_next, new PointF(pbPlay.Width - 28, pbPlay.Height / 2 - 16));
                    e.Graphics.FillRectangle(new SolidBrush(back_icon_next), new Rectangle(x_next, y, width, height));
                    //------------------------------------->>
                    e.Graphics.DrawString("<", new Font("宋体", 23, FontStyle.Bold),
                        brush_icon_befor, new PointF(x_befor, pbPlay.Height / 2 - 16));
                    e.Graphics.FillRectangle(new SolidBrush(back_icon_befor), new Rectangle(x_befor, y, width, height));
                }
                else
                    isActions = false;
            }
        }
        /*以下为mouse事件 start*/
        private void pbPlay_MouseMove(object sender, MouseEventArgs e)
        {
            // Play is tested first, then edit, then the arrows, so an overlap goes to the earlier
            // control; the arrows count only when isActions is set.
            if (btnPlay.moveIn(e, 1))
            {
                btnClickindex = 1;
            }
            else if (btnEdit.moveIn(e, 1))
            {
                btnClickindex = 2;
            }
            else if (MoveNextIn(e) && isActions)
            {
                btnClickindex = 3;
            }
            else btnClickindex = 0;
            // Repainting on every move updates the hover colours of the buttons and arrows.
            pbPlay.Refresh();
        }

        private void pbPlay_MouseLeave(object sender, EventArgs e)
        {
            // Clearing all hover state means a later click outside the preview does nothing.
            btnClickindex = 0;
            isMoveNext = false;
            isMoveBefor = false;
            pbPlay.Refresh();
        }

        private void pbPlay_Click(object sender, EventArgs e)
        {
            if (btnClickindex == 1)//play
            {
                PlayClick();
            }
            else if (btnClickindex == 2)//edit
            {
                EditClick();
            }
            else if (btnClickindex == 3)//change action
            {
                ChangeAction();
            }
        }

        /// <summary>
        /// Toggles playback: starting swaps the button to the stop images and restarts from frame 0
        /// with a zeroed tick count; stopping restores the play images.
        /// </summary>
        private void PlayClick()
        {
            if (mainoaf == null) return;
            if (!frameTimer.Enabled)
            {
                btnPlay = new ImageButton(new Image[] { Resources.a_stop2, Resources.a_stop1 }, 400, 351, true, true);
                frameTimer.Enabled = true;
                nowtime = 0;
                framepos = 0;
                frameTimer.Start();
            }
            else
            {
                btnPlay = new ImageButton(new Image[] { Resources.a_play2, Resources.a_play1 }, 400, 351, true, true);
                frameTimer.Stop();
                frameTimer.Enabled = false;
                framepos = 0;
            }
        }

        /// <summary>
        /// Edits the selected animation in a modal form, then reloads from disk and reselects the
        /// same row.
        /// </summary>
        private void EditClick()
        {
            FileClass.BulidDir(TempVar.ProjectPath + @"\Graphics\Oafs");
            if (itemList.SelectedIndex == -1) return;
            ORGAnimationFormat oaf = OAFS[itemList.SelectedIndex];
            int index = itemList.SelectedIndex;
            ManualForm mf = new ManualForm(oaf);
            mf.ShowDialog();
            mf.Dispose();
            BindListBox(index);
        }

        /// <summary>
        /// Steps the action index with wrap-around: with 3 actions, next from 2 goes to 0 and
        /// previous from 0 goes to 2.
        /// </summary>
        private void ChangeAction()
        {
            if (isMoveNext)
            {
                if (poscount == mainoaf.Actions.Count - 1)
                    poscount = 0;
                else poscount++;
            }
            if (isMoveBefor)
            {
                if (poscount == 0)
                    poscount = mainoaf.Actions.Count - 1;
                else poscount--;
            }
            btnPlay = new ImageButton(new Image[] { Resources.a_play2, Resources.a_play1 }, 400, 351, true, false);
            frameTimer.Stop();
            frameTimer.Enabled = false;
            nowtime = 0;
            framepos = 0;
            // Rebuilding the preview for the new action reuses the selection handler; the hover
            // flags are still set, so poscount is not reset.
            itemList_SelectedIndexChanged(null, null);
        }

        /// <summary>
        /// Tests the right strip and then the left one with strict bounds, so edge pixels miss; the
        /// matching flag is set as a side effect and both are cleared on a miss.
        /// </summary>
        private bool MoveNextIn(MouseEventArgs e)
        {
            if (e.X > x_next && e.X < (x_next + width) && e.Y > y && e.Y < (y + height))
            {
                isMoveNext = true;
                return true;
            }
            if (e.X > x_befor && e.X < (x_befor + width) && e.Y > y && e.Y < (y + height))
            {
                isMoveBefor = true;
                return true;
            }

            isMoveBefor = false;
            isMoveNext = false;
            return false;
        }
        /*以上为mouse事件 ending*/
        #endregion
        #region Params
        private ORGAnimationFormat mainoaf;
        /// <summary>
        /// Frames composited by showWork for the current action, indexed by framepos.
        /// </summary>
        private List<Bitmap> showBitmaps;
        private Bitmap showBackBitmap;
        /// <summary>
        /// The first frame, composited on the UI thread, shown until the worker finishes.
        /// </summary>
        private Bitmap showBitmap;
        private Thread thread;
        /// <summary>
        /// Index of the action being previewed within mainoaf.Actions.
        /// </summary>
        private int poscount = 0;
        /// <summary>
        /// Timer ticks spent on the current frame.
        /// </summary>
        private int nowtime = 0;
        private int framepos = 0;
        #endregion

        #endregion

        /// <summary>
        /// Each tick of about 16 ms adds one to nowtime; when it equals the frame's Waitframe the
        /// next frame is shown, so a Waitframe of 3 holds a frame for three ticks, and the position
        /// wraps to 0 after the last frame.
        /// </summary>
        private void frameTimer_Tick(object sender, EventArgs e)
        {
            nowtime += 1;
            if (nowtime == mainoaf.Actions[poscount].Frames[framepos].Waitframe)
            {
                framepos += 1;
                nowtime = 0;
            }
            if (framepos >= mainoaf.Actions[poscount].Frames.Count)
                framepos = 0;
            pbPlay.Refresh();
        }

        /// <summary>
        /// Returns one to three dots by the remainder of time divided by 3; a 14-character name
        /// gives 4 % 3 = 1, so its first 10 characters are followed by two dots.
        /// </summary>
        private string Getdoler(int time)
        {
            int index = time % 3;
            if (index == 0) return ".";
            else if (index == 1) return "..";
            else if (index == 2) return "...";
            else return "....";
        }
    }
}
