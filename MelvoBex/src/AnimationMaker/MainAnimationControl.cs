/*
 * Lists the .oaf files in the project's Graphics\Oafs folder in an owner-drawn list box and
 * previews the selected one in a picture box. Selecting an item stops playback, scales the file's
 * background to the picture-box size, and starts a worker thread that renders every frame of the
 * current action into showBitmaps. Until that thread sets isComplete, Paint shows a first-frame
 * composite with an overlay image; afterwards it draws the frame at framepos, the play and edit
 * buttons and, for two or more actions, side arrows. Mouse moves record which target is under the
 * cursor, Click acts on it, and the frame timer steps framepos by each frame's Waitframe count.
 * The batch button runs a BackgroundWorker that writes an "x"-suffixed companion for each .oaf
 * file lacking one, reporting progress to a modal dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using MelvoBex.Root;
using DataStructure;
using MelvoBex.Properties;
using System.Drawing.Drawing2D;

namespace MelvoBex.AnimationMaker
{
    /// <summary>
    /// What the mouse is over on the preview: the drawn play or edit button, an action arrow, or
    /// nothing.
    /// </summary>
    public enum ClickEnable { PlayButton, EditButton, MoveaboutButton, NoButton }

    public partial class MainAnimationControl : UserControl
    {
        /// <summary>
        /// Kept index-aligned with itemList.Items and uploadHelperList by BindListBox; an entry is
        /// null when its file threw while loading, and every user of a list index reads all three
        /// lists at the same position.
        /// </summary>
        public List<ORGAnimationFormat> OAFS;

        /// <summary>
        /// Both buttons are drawn onto the preview at fixed positions (400,351) and (480,351);
        /// btnPlay is rebuilt whenever it must switch between the play and stop image pairs.
        /// </summary>
        private ImageButton btnEdit;
        private ImageButton btnPlay;
        /// <summary>
        /// The file currently previewed; read by the worker thread, the paint handler, the frame
        /// timer and ChangeAction, and set to null whenever the selection is torn down.
        /// </summary>
        private ORGAnimationFormat mainoaf = null;

        /// <summary>
        /// Filled by showWork with one composited bitmap per frame of action poscount, in frame
        /// order, so Paint can index it directly with framepos.
        /// </summary>
        private List<Bitmap> showBitmaps = null;
        /// <summary>
        /// The background letterboxed into a picture-box-sized bitmap, or null when the file
        /// carries no background data of more than two bytes.
        /// </summary>
        private Bitmap showBackBitmap = null;
        /// <summary>
        /// First frame of the current action over the background, built on the UI thread so
        /// something is shown while the worker is still rendering.
        /// </summary>
        private Bitmap showBitmap = null;
        private Thread thread;

        /// <summary>
        /// Set by showWork after its frame loop; Paint shows the placeholder composite while it is
        /// false and the rendered frames plus controls once it is true.
        /// </summary>
        private bool isComplete = false;
        /// <summary>
        /// Polled by showWork between steps; setting it makes the worker return early without
        /// marking the render complete.
        /// </summary>
        private bool isCaceling = false;
        /// <summary>
        /// Set by Paint when the action arrows are drawn; MouseMove only treats an arrow hover as a
        /// target while it is true.
        /// </summary>
        private bool isActions = false;

        public List<OAFSaveAndUploaHelper> uploadHelperList = new List<OAFSaveAndUploaHelper>();

        public MainAnimationControl()
        {
            InitializeComponent();

            Image[] images;
            images = new Image[] { Resources.a_play2, Resources.a_play1 };
            // The final two arguments differ from PlayClick's rebuilds, which pass true as the
            // last flag.
            btnPlay = new ImageButton(images, 400, 351, true, false);
            images = new Image[] { Resources.a_edit2, Resources.a_edit1 };
            btnEdit = new ImageButton(images, 480, 351, true, false);

            // Loading happens in the constructor, so TempVar.ProjectPath must already point at the
            // project when the control is created.
            BindListBox();
        }

        /// <summary>
        /// A selectIndex of -1 selects the first item; any other value is applied as given. Setting
        /// SelectedIndex raises SelectedIndexChanged, which starts the preview of that item.
        /// </summary>
        public void BindListBox(int selectIndex = -1)
        {
            // The old lists are cleared and then replaced with new instances, so each reload
            // starts from empty collections.
            if (OAFS != null)
            {
                OAFS.Clear();
                uploadHelperList.Clear() ;
            }
            itemList.Items.Clear();
            OAFS = new List<ORGAnimationFormat>();
            uploadHelperList = new List<OAFSaveAndUploaHelper>();
            if (Directory.Exists(TempVar.ProjectPath + @"\Graphics\Oafs"))
            {
                DirectoryInfo theFolder = new DirectoryInfo(TempVar.ProjectPath + @"\Graphics\Oafs");
                FileInfo[] fileInfo = theFolder.GetFiles();
                foreach (FileInfo NextFile in fileInfo)	//遍历文件夹
                {
                    // The extension comparison is ordinal, so only the exact lower-case ".oaf"
                    // extension is picked up.
                    if (NextFile.Extension == ".oaf")
                    {
                        try
                        {
                            // Each successful file adds exactly one entry to OAFS,
                            // uploadHelperList and itemList, in folder enumeration order.
                            ORGAnimationFormat oaf = new ORGAnimationFormat(NextFile.FullName);
                            OAFS.Add(oaf);

                            OAFSaveAndUploaHelper saveHelper = new OAFSaveAndUploaHelper();
                            saveHelper.initFileName = NextFile.FullName;
                            saveHelper.InitOAFData();
                            uploadHelperList.Add(saveHelper);

                            itemList.Items.Add(FileClass.getFileNameEx(NextFile.FullName));
                        }
                        catch
                        {
                            // Null placeholders keep the three lists aligned when a file cannot be
                            // read; the raw file name is listed so the row still appears.
                            OAFS.Add(null);
                            uploadHelperList.Add(null);
                            itemList.Items.Add(NextFile.Name);

                        }
                    }
                }
            }
            else
            {
                btnAllUpdate.Enabled = false;
            }

            // Any listed item, even one that failed to load, enables the batch button and triggers
            // a selection.
            if (itemList.Items.Count > 0)
            {
                btnAllUpdate.Enabled = true;
                itemList.SelectedIndex = selectIndex != -1 ? selectIndex : 0;
            }

            itemList.Refresh();
        }

        delegate void Flush();

        /// <summary>
        /// Rebuilds only the list box text from the folder, leaving OAFS and uploadHelperList
        /// untouched; when called off the UI thread it re-invokes itself through the Flush delegate
        /// on the list box's thread.
        /// </summary>
        private void addItemList()
        {
            if (this.itemList.InvokeRequired)
            {
                btnAllUpdate.Enabled = true;
                this.itemList.Invoke(new Flush(addItemList));
            }
            else
            {
                itemList.Items.Clear();
                if (Directory.Exists(TempVar.ProjectPath + @"\Graphics\Oafs"))
                {
                    DirectoryInfo theFolder = new DirectoryInfo(TempVar.ProjectPath + @"\Graphics\Oafs");
                    foreach (FileInfo NextFile in theFolder.GetFiles())	//遍历文件夹
                    {
                        if (NextFile.Extension == ".oaf")
                        {
                            try
                            {
                                itemList.Items.Add(FileClass.getFileNameEx(NextFile.FullName));
                            }
                            catch
                            {
                                itemList.Items.Add(NextFile.Name);

                            }
                        }

                    }

                    itemList.Refresh();
                    if (itemList.Items.Count > 0)
                    {
                        btnAllUpdate.Enabled = true;
                        // Selecting index 0 raises SelectedIndexChanged, which reads OAFS at that
                        // index.
                        itemList.SelectedIndex = 0;
                    }
            }
        }
        }

        private void button3_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Stops background work, ensures the Oafs folder exists and opens the maker dialog
        /// modally; the list is reloaded when it closes through amf_FormClosed.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            this.ResourceDispose();
            FileClass.BulidDir(TempVar.ProjectPath + @"\Graphics\Oafs");
            OAFMakerMainForm amf = new OAFMakerMainForm();
            amf.FormClosed += new FormClosedEventHandler(amf_FormClosed);
            amf.ShowDialog();
        }

        private void amf_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.ResourceDispose();
            BindListBox();
        }

        /// <summary>
        /// Deletes the selected file after confirmation, stopping playback and releasing the
        /// preview first so the file is not being rendered while it is removed.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            this.ResourceDispose();
            if (itemList.SelectedIndex == -1) return;
            frameTimer.Stop();
            frameTimer.Enabled = false;
            if (mainoaf != null) mainoaf = null;
            GC.Collect();
                // A null entry (a file that failed to load) gets no prompt, so such files cannot
                // be deleted from here.
                ORGAnimationFormat itemoaf = OAFS[itemList.SelectedIndex];

                if (itemoaf != null)
                {
                    string aname = "";
                    // Joins the action names with a separator and ends with a newline; for actions
                    // A and B the text becomes "A、B\n" before the image count is appended.
                    for (int i = 0; i < itemoaf.Actions.Count; i++)
                    {
                        aname += itemoaf.Actions[i].Name + (i == itemoaf.Actions.Count - 1 ? "\n" : "、");
                    }

                    aname = aname + "共有【" + itemoaf.ImageByteData.Count + "】张图";

                    // The prompt lists the action count and names, or shows a no-actions note when
                    // the file has zero actions.
                    DialogResult dr = MessageBox.Show("您确认删除" + itemoaf.Name + "吗？\n" + (itemoaf.Actions.Count != 0 ? "包含【" + itemoaf.Actions.Count + "】组动作：\n" + aname : "无动作"), "删除提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                    if (dr == DialogResult.OK)
                    {
                        if (showBitmaps != null)
                        {
                            showBitmaps.Clear();
                        }
                        // The path is rebuilt from the list item text plus ".oaf", so the
                        // displayed text must match the file name on disk.
                        FileClass.DelFile(TempVar.ProjectPath + @"\Graphics\Oafs\" + itemList.Items[itemList.SelectedIndex].ToString() + ".oaf");
                        int t = itemList.SelectedIndex;
                        // Selects the item above the deleted one: deleting index 2 reselects index
                        // 1; deleting index 0 passes -1, which BindListBox turns into the first
                        // item.
                        BindListBox(t-1);
                    }
                    else if (dr == DialogResult.Cancel)
                    {
                    }
                }
        }

        /// <summary>
        /// Disposes the designer's backWork worker and aborts the preview render thread if one was
        /// ever started.
        /// </summary>
        private void ResourceDispose()
        {
            if (backWork != null)
                backWork.Dispose();
            if (thread != null)
                thread.Abort();
        }

        /// <summary>
        /// Paints each row: alternating tint, an orange gradient for the selected row, then a
        /// three-digit row number and the name.
        /// </summary>
        private void itemList_DrawItem(object sender, DrawItemEventArgs e)
        {
            // Index is -1 when the list is empty, and there is no item to draw.
            if (e.Index == -1)
                return;
            e.DrawBackground();
            if(e.Index%2==0)
            e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(90, 160, 210, 210)), e.Bounds);
            if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
            {
                LinearGradientBrush bruch = new LinearGradientBrush(e.Bounds, Color.DarkOrange, Color.OrangeRed, LinearGradientMode.Vertical);
                e.Graphics.FillRectangle(bruch, e.Bounds);
            }

            string oaf_name = "";
            // Names longer than 10 characters are cut to 10 and followed by dots from Getdoler; a
            // 14-character name keeps 10 characters and gets Getdoler(4), which is "..". Row index
            // 0 is shown as "001".
            oaf_name = OAFS != null && OAFS[e.Index] != null ? (OAFS[e.Index].Name.Length > 10 ? OAFS[e.Index].Name.Substring(0, 10) + Getdoler((OAFS[e.Index].Name.Length - 10)) : OAFS[e.Index].Name) : (itemList.Items[e.Index].ToString().Length > 10 ? itemList.Items[e.Index].ToString().Substring(0, 10) + Getdoler((itemList.Items[e.Index].ToString().Length - 10)) : itemList.Items[e.Index].ToString());
            // When the list was loaded, a null entry or a null name shows a failure message
            // instead of the file name; the text is centred vertically within ItemHeight, 30
            // pixels.
            if (OAFS != null)
                e.Graphics.DrawString(string.Format("{0:D3}", (e.Index + 1)) + "：" + ((OAFS[e.Index] != null && OAFS[e.Index].Name != null) ?  oaf_name : "获取内容失败"), e.Font,
                                        new SolidBrush(e.ForeColor),
                        new RectangleF(5, e.Bounds.Y + (itemList.ItemHeight - e.Font.GetHeight()) / 2, e.Bounds.Width,
                                       e.Bounds.Height));
            else
                e.Graphics.DrawString(string.Format("{0:D3}", (e.Index + 1)) + "：" + oaf_name, e.Font,
                                        new SolidBrush(e.ForeColor),
                        new RectangleF(5, e.Bounds.Y + (itemList.ItemHeight - e.Font.GetHeight()) / 2, e.Bounds.Width,
                                       e.Bounds.Height));
        }

        /// <summary>
        /// Hides the tooltip that SelectedIndexChanged shows with the selected name.
        /// </summary>
        private void itemList_Leave(object sender, EventArgs e)
        {
            toolTip1.Hide(itemList);
        }

        /// <summary>
        /// Tears down the current preview and starts rendering the selected file; also called by
        /// ChangeAction with null arguments to re-render after switching actions.
        /// </summary>
        private void itemList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // ChangeAction calls this with an arrow flag set, so the chosen action is kept; a
            // plain list selection restarts at the first action.
            if (!isMoveNext && !isMoveBefor)
                poscount = 0;

            // Signals the previous worker to stop and waits for it to exit before showBitmaps is
            // cleared and replaced.
            isCaceling = true;
            if (thread != null && thread.IsAlive) thread.Join();
            Graphics g = pbPlay.CreateGraphics();
            g.DrawImage(pbPlay.BackgroundImage, new Point(0, 0));

            Image[] images;
            images = new Image[] { Resources.a_play2, Resources.a_play1 };
            // Playback is stopped below, so the button goes back to the play image.
            btnPlay = new ImageButton(images, 400, 351, true, false);

            frameTimer.Stop();
            frameTimer.Enabled = false;

            if (mainoaf != null) mainoaf = null;
            if (showBitmaps != null)
            {
                showBitmaps.Clear();
            }
            GC.Collect();

            // Guards against no selection and against a list longer than OAFS.
            if (itemList.SelectedIndex >= 0 && OAFS.Count > itemList.SelectedIndex)
            {
                mainoaf = OAFS[itemList.SelectedIndex];
                float zoom = 1f;
                int d_x = 0, d_y = 0;
                Bitmap bitmap = new Bitmap(1, 1);
                showBackBitmap = null;
                // Background data of two bytes or fewer is treated as absent; zoom then stays 1
                // and the offsets 0, so frames are drawn at natural size from the top-left corner.
                if (mainoaf != null && mainoaf.BGImageData != null && mainoaf.BGImageData.Length > 2)
                {
                    using (MemoryStream ms = new MemoryStream(mainoaf.BGImageData))
                    {
                        bitmap = (Bitmap)Image.FromStream(ms);
                        // 562 by 434 is the designer size of pbPlay, used as a fallback when the
                        // box currently reports zero width or height.
                        showBackBitmap = new Bitmap(pbPlay.Width > 0 ? pbPlay.Width : 562, pbPlay.Height > 0 ? pbPlay.Height : 434);
                        Graphics drawg = Graphics.FromImage(showBackBitmap);
                        drawg.InterpolationMode = InterpolationMode.High;
                        drawg.SmoothingMode = SmoothingMode.HighQuality;
                        // The smaller of the two ratios fits the whole image; for a 1124x434
                        // background in 562x434, zoomw is 0.5 and zoomh 1, so zoom is 0.5, d_x 0
                        // and d_y (434-217)/2 = 108.
                        float zoomw = (float)(pbPlay.Width > 0 ? pbPlay.Width : 562) / bitmap.Width;
                        float zoomh = (float)(pbPlay.Height > 0 ? pbPlay.Height : 434) / bitmap.Height;
                        if (zoomw < zoomh)
                        {
                            zoom = zoomw;
                            d_x = 0;
                            d_y = ((pbPlay.Height > 0 ? pbPlay.Height : 434) - (int)(bitmap.Height * zoom)) / 2;
                            d_y = d_y < 0 ? 0 : d_y;
                        }
                        else
                        {
                            zoom = zoomh;
                            d_y = 0;
                            d_x = ((pbPlay.Width > 0 ? pbPlay.Width : 562) - (int)(bitmap.Width * zoom)) / 2;
                            d_x = d_x < 0 ? 0 : d_x;
                        }

                        // A zoom above 1 means the image is smaller than the box on both axes, so
                        // it is centred at natural size instead of enlarged; a 281x217 image lands
                        // at (140, 108).
                        if (zoom > 1f)
                        {

                            d_x = ((pbPlay.Width > 0 ? pbPlay.Width : 562) - bitmap.Width) / 2;
                            d_y = ((pbPlay.Height > 0 ? pbPlay.Height : 434) - bitmap.Height) / 2;
                            drawg.DrawImage(bitmap, d_x, d_y, bitmap.Width, bitmap.Height);
                        }
                        else
                            drawg.DrawImage(bitmap, d_x, d_y, bitmap.Width * zoom, bitmap.Height * zoom);


                    }
                }

                // These zoom and offset values from the background are reused for every frame, so
                // frames are positioned and scaled the same way as the background.
                showBitmaps = new List<Bitmap>();
                // With no actions there is nothing to render, so only the backdrop is drawn.
                if (mainoaf == null || mainoaf.Actions == null || mainoaf.Actions.Count == 0)
                {
                    framepos = 0;
                    g.DrawImage(pbPlay.BackgroundImage, new Point(0, 0));
                    pbPlay.Refresh();
                    GC.Collect();
                }
                else
                {
                   
                    // A single-action file always shows action 0 whatever poscount was.
                    if (mainoaf.Actions.Count == 1) poscount = 0;

                    // The worker gets the background as bytes and builds its own Bitmap from them
                    // rather than sharing showBackBitmap with the UI thread.
                    byte[] bgByte = ImageClass.BitmapToBytes(showBackBitmap, true);

                    // Flags are reset before the thread starts so Paint shows the placeholder and
                    // the worker is not cancelled at once.
                    isCaceling = false;
                    isComplete = false;
                    thread = new Thread(delegate()
                        {
                            showWork(zoom,d_x, d_y, bgByte);
                        });
                    thread.Start();
                    // Composes frame 0 of the current action on the UI thread into showBitmap,
                    // which Paint shows until the worker completes.
                    byte[] imageByte = mainoaf.GetImageBytes(poscount, 0);
                    if (imageByte != null && imageByte.Length > 0)
                    {
                        using (MemoryStream ms = new MemoryStream(imageByte))
                        {
                            Bitmap bmp = new Bitmap(pbPlay.Width > 0 ? pbPlay.Width : 562, pbPlay.Height > 0 ? pbPlay.Height : 434);
                            Graphics graphics = Graphics.FromImage(bmp);
                            Image img = Image.FromStream(ms);
                            graphics.InterpolationMode = InterpolationMode.High;
                            graphics.SmoothingMode = SmoothingMode.HighQuality;

                            if (showBackBitmap != null)
                            {
                                graphics.DrawImage(showBackBitmap, new Point(0, 0));
                            }


                            if (zoom > 1f)
                            {
                                graphics.DrawImage(img, d_x, d_y, img.Width, img.Height);
                            }
                            else
                                graphics.DrawImage(img, d_x, d_y, img.Width * zoom, img.Height * zoom);
                            showBitmap = bmp;
                        }
                    }
                    framepos = 0;
                    g.DrawImage(pbPlay.BackgroundImage, new Point(0, 0));
                    pbPlay.Refresh();
                    GC.Collect();
                    toolTip1.Show(itemList.Items[itemList.SelectedIndex].ToString(), itemList);

                }
            }
        }

        delegate void Flush1(float zoom, int d_x, int d_y, byte[] bitByte);

        /// <summary>
        /// Runs on the worker thread: for each frame of action poscount it draws the background and
        /// the scaled frame into a picture-box-sized bitmap and appends it to showBitmaps.
        /// Cancellation is checked between the costly steps and returns without marking completion.
        /// </summary>
        private void showWork(float zoom, int d_x, int d_y, byte[] bitByte)
        {
            Bitmap backBitmap = ImageClass.BytesToBitmap(bitByte);
            try
            {
                // Any exception ends the loop silently; whatever frames were added so far are kept
                // and the render is still marked complete below.
                for (int f = 0; f < mainoaf.Actions[poscount].Frames.Count; f++)
                {
                    
                    if (isCaceling)
                        return;
                    using (MemoryStream ms = new MemoryStream(mainoaf.GetImageBytes(poscount, f)))
                    {
                        
                        if (isCaceling)
                            return;
                        Bitmap bmp = new Bitmap(pbPlay.Width, pbPlay.Height);
                        if (isCaceling)
                            return;
                        Graphics graphics = Graphics.FromImage(bmp);
                        if (isCaceling)
                            return;
                        Image img = Image.FromStream(ms);
                        if (isCaceling)
                            return;
                        graphics.InterpolationMode = InterpolationMode.High;
                        graphics.SmoothingMode = SmoothingMode.HighQuality;
                        if (backBitmap != null)
                            graphics.DrawImage(backBitmap, new Point(0, 0));
                        if (zoom > 1f)
                        {
                            graphics.DrawImage(img, d_x, d_y, img.Width, img.Height);
                        }
                        else
                            graphics.DrawImage(img, d_x, d_y, img.Width * zoom, img.Height * zoom);

                        showBitmaps.Add(bmp);
                    }
                    
                }
            }
            catch
            {

            }

            // Completion resets playback to the first frame and clears the cancel flag before the
            // preview is refreshed.
            framepos = 0;
            isComplete = true;
            isCaceling = false;
            // The worker thread cannot refresh the control directly, so the refresh is posted to
            // the UI thread.
            if (this.pbPlay.InvokeRequired)
            {
                this.pbPlay.BeginInvoke(new MethodInvoker(pbPlay.Refresh));
            }
            else
            {

                pbPlay.Refresh();
            }
        }

        /// <summary>
        /// Two modes: while rendering, the placeholder composite with a centred overlay image; once
        /// complete, the current frame, the buttons and, for multi-action files, the action label
        /// and arrows.
        /// </summary>
        private void pbPlay_Paint(object sender, PaintEventArgs e)
        {
            if (!isComplete&&showBitmap!=null)
            {
                e.Graphics.DrawImage(showBitmap, new Point(0, 0));
                e.Graphics.DrawImage(Resources.qg_word, new Point((pbPlay.Width - Resources.qg_word.Width) / 2, (pbPlay.Height - Resources.qg_word.Height) / 2));
            }
            else
            {
                // Frames not yet in showBitmaps are simply not drawn.
                if (showBitmaps != null && showBitmaps.Count > 0 && showBitmaps.Count > framepos)
                {
                    e.Graphics.DrawImage(showBitmaps[framepos], new Point(0, 0));
                }

                if (isComplete == false)
                {
                }
                else
                {
                    // The play and edit buttons are only drawn when the list has items.
                    if (itemList.Items.Count > 0)
                    {
                        btnPlay.drawButton(e.Graphics, 0, 0);
                        btnEdit.drawButton(e.Graphics, 0, 0);
                    }
                    SolidBrush myBrush = new SolidBrush(Color.OrangeRed);
                    SolidBrush nextbrush = isMoveNext ? new SolidBrush(Color.White) : new SolidBrush(Color.Gray);
                    SolidBrush beforbrush = isMoveBefor ? new SolidBrush(Color.White) : new SolidBrush(Color.Gray);
                    Color nextColor = isMoveNext ? Color.FromArgb(120, 119, 136, 153) : Color.FromArgb(120, 38, 44, 52);
                    Color beforColor = isMoveBefor ? Color.FromArgb(120, 119, 136, 153) : Color.FromArgb(120, 38, 44, 52);
                    // Arrow geometry is set here and read by MoveNextIn: 30x56 boxes at the left
                    // and right edges, vertically centred; a 434-pixel-high box gives y = 217 - 28
                    // = 189.
                    if (mainoaf != null && mainoaf.Actions != null && mainoaf.Actions.Count >= 2)
                    {
                        isActions = true;
                        width = 30; height = 56;
                        x_befor = 0;
                        x_next = pbPlay.Width - width;
                        y = pbPlay.Height / 2 - height / 2;
                        // The label shows the action count and the name of the action at poscount.
                        string tstr = "●含【" + mainoaf.Actions.Count + "】组动作,当前动作【" + mainoaf.Actions[poscount].Name + "】";
                        e.Graphics.DrawString(tstr, new Font("宋体", 12, FontStyle.Regular), myBrush, new PointF(5, 5));
                        e.Graphics.DrawString(">", new Font("宋体", 23, FontStyle.Bold), nextbrush, new PointF(pbPlay.Width - 28, pbPlay.Height / 2 - 16));
                        e.Graphics.FillRectangle(new SolidBrush(nextColor), new Rectangle(x_next, y, width, height));
                        e.Graphics.DrawString("<", new Font("宋体", 23, FontStyle.Bold), beforbrush, new PointF(x_befor, pbPlay.Height / 2 - 16));
                        e.Graphics.FillRectangle(new SolidBrush(beforColor), new Rectangle(x_befor, y, width, height));
                    }
                    else
                        isActions = false;
                }
            }
        }

        /// <summary>
        /// Index of the frame shown, used both into showBitmaps and into the current action's
        /// Frames.
        /// </summary>
        int framepos = 0;
        /// <summary>
        /// Progress percentage shared by DoWork and ProcessProgress; CompleteWork resets it to 0
        /// for the next run.
        /// </summary>
        int nowValue = 0;

        /// <summary>
        /// Hit-tests in priority order: play button, edit button, then arrows. MoveNextIn runs
        /// before the isActions test, so it updates the arrow flags on every move that reaches it.
        /// The box is refreshed each move to redraw hover states.
        /// </summary>
        private void pbPlay_MouseMove(object sender, MouseEventArgs e)
        {
            if (btnPlay.moveIn(e, 1f, 0, 0))
            {
                btnClickindex = (int)(ClickEnable.PlayButton);
            }
            else if (btnEdit.moveIn(e, 1f, 0, 0))
            {
                btnClickindex = (int)(ClickEnable.EditButton);
            }
            else if (MoveNextIn(e) && isActions)
            {
                btnClickindex = (int)(ClickEnable.MoveaboutButton);
            }

            else
                btnClickindex = (int)(ClickEnable.NoButton);
            pbPlay.Refresh();
        }


        /// <summary>
        /// Clears every hover state so no target stays armed after the cursor leaves.
        /// </summary>
        private void pbPlay_MouseLeave(object sender, EventArgs e)
        {
            isMoveNext = false;
            isMoveBefor = false;
            btnClickindex = (int)(ClickEnable.NoButton);
            pbPlay.Refresh();
        }



        /// <summary>
        /// Last hover target from MouseMove; Click carries no position, so pbPlay_Click acts on
        /// this value.
        /// </summary>
        int btnClickindex = (int)(ClickEnable.NoButton);
        private void pbPlay_Click(object sender, EventArgs e)
        {
            if (btnClickindex == (int)(ClickEnable.PlayButton))
            {
                PlayClick();
            }
            else if (btnClickindex == (int)(ClickEnable.EditButton))
            {
                EditClick();
            }
            else if (btnClickindex == (int)(ClickEnable.MoveaboutButton))
            {
                ChangeAction();
            }
        }

        /// <summary>
        /// Toggles playback: starting swaps to the stop images and restarts the timer from frame 0
        /// with a zero tick count; stopping swaps back and rewinds to frame 0.
        /// </summary>
        private void PlayClick()
        {
            if(mainoaf==null)return ;
            Image[] images;
            if (frameTimer.Enabled == false)
            {
                images = new Image[] { Resources.a_stop2, Resources.a_stop1 };
                btnPlay = new ImageButton(images, 400, 351, true, true);
                frameTimer.Enabled = true;
                nowtime = 0;
                framepos = 0;
                frameTimer.Start();
            }
            else
            {
                images = new Image[] { Resources.a_play2, Resources.a_play1 };
                btnPlay = new ImageButton(images, 400, 351, true, true);
                frameTimer.Stop();
                frameTimer.Enabled = false;
                framepos = 0;
            }
        }

        /// <summary>
        /// Opens the editor modally with the file and its helper at the same list index, then
        /// reloads the list and reselects the same index.
        /// </summary>
        private void EditClick()
        {
            FileClass.BulidDir(TempVar.ProjectPath + @"\Graphics\Oafs");
            if (itemList.SelectedIndex == -1) return;
            ORGAnimationFormat itemoaf = OAFS[itemList.SelectedIndex];
            int ind  = itemList.SelectedIndex;
            ManualForm mf = new ManualForm(itemoaf, uploadHelperList[itemList.SelectedIndex]);
            mf.ShowDialog();
            mf.Dispose();
            BindListBox(ind);
        }

        /// <summary>
        /// Steps poscount with wrap-around: with 3 actions, next from 2 goes to 0 and previous from
        /// 0 goes to 2. The arrow flag is still set when the selection handler runs, so it keeps
        /// the new action.
        /// </summary>
        private void ChangeAction()
        {
            if (isMoveNext)
            {
                if (poscount == mainoaf.Actions.Count - 1) poscount = 0; else poscount++;
            }
            if (isMoveBefor)
            {
                if (poscount == 0) poscount = mainoaf.Actions.Count - 1; else poscount--;
            }
            Image[] images = new Image[] { Resources.a_play2, Resources.a_play1 };
            btnPlay = new ImageButton(images, 400, 351, true, false);

            frameTimer.Stop();
            frameTimer.Enabled = false;
            nowtime = 0;
            framepos = 0;

            itemList_SelectedIndexChanged(null, null);
        }
        #region//移动
        /// <summary>
        /// Arrow geometry written by Paint; all zero until arrows are drawn, so no point matches
        /// the hit test before then.
        /// </summary>
        private int width = 0;
        private int height = 0;
        private int x_befor = 0;
        private int y = 0;
        private int x_next = 0;

        bool isMoveNext = false, isMoveBefor = false;

        /// <summary>
        /// Tests the right arrow first, then the left, with strict bounds so edge pixels miss; sets
        /// the matching flag and clears both flags on a miss.
        /// </summary>
        private bool MoveNextIn(MouseEventArgs e)
        {
            if (e.X > x_next && e.X < x_next + width && e.Y > y && e.Y < y + height)//点击动作后切换
            {
                isMoveNext = true;
                return true;
            }
            else if (e.X > x_befor && e.X < x_befor + width && e.Y > y && e.Y < y + height)//点击动作前切换
            {
                isMoveBefor = true;
                return true;
            }
            else
            {
                isMoveBefor = false;
                isMoveNext = false;
                return false;
            }
        }



        #endregion

        /// <summary>
        /// poscount is the current action index; nowtime counts timer ticks spent on the current
        /// frame.
        /// </summary>
        int poscount = 0;
        int nowtime = 0;
        /// <summary>
        /// Runs every 16 ms (the designer interval). A frame whose Waitframe is 3 advances on the
        /// third tick, about 48 ms; after the last frame playback wraps to frame 0.
        /// </summary>
        private void frameTimer_Tick(object sender, EventArgs e)
        {
            nowtime++;
            if (nowtime == mainoaf.Actions[poscount].Frames[framepos].Waitframe)
            {
                framepos++;
                nowtime = 0;
            }
            if (framepos >= mainoaf.Actions[poscount].Frames.Count)
                framepos = 0;
            pbPlay.Refresh();
        }

        /// <summary>
        /// Picks one to three dots from the overflow length modulo 3: 3 gives ".", 4 gives "..", 5
        /// gives "...".
        /// </summary>
        string Getdoler(int time)
        {
            int a = time % 3;
            if (a == 0)
                return ".";
            else if (a == 1)
                return "..";
            else if (a == 2)
                return "...";
            return "....";
        }

        /// <summary>
        /// Both are replaced on every click, so each batch run gets a fresh worker and dialog.
        /// </summary>
        BackgroundWorker bkWorker = new BackgroundWorker();
        ProgressBarForm notifyForm = new ProgressBarForm();
        /// <summary>
        /// The worker is started before the modal dialog is shown; ShowDialog blocks here until
        /// CompleteWork closes the dialog.
        /// </summary>
        private void btnAllUpdate_Click(object sender, EventArgs e)
        {
            notifyForm = new ProgressBarForm();
            bkWorker = new BackgroundWorker();
            bkWorker.WorkerReportsProgress = true;
            bkWorker.WorkerSupportsCancellation = true;
            bkWorker.DoWork += new DoWorkEventHandler(DoWork);
            bkWorker.ProgressChanged += new ProgressChangedEventHandler(ProgessChanged);
            bkWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(CompleteWork);
            notifyForm.StartPosition = FormStartPosition.CenterParent;
            bkWorker.RunWorkerAsync();
            notifyForm.ShowDialog();


        }

        /// <summary>
        /// Raised by the BackgroundWorker after DoWork ends; e.Error holds any exception DoWork
        /// threw.
        /// </summary>
        private void CompleteWork(object sender, RunWorkerCompletedEventArgs e)
        {
            notifyForm.Close();
            nowValue = 0;
            if (e.Error != null)
                MessageBox.Show("升级失败：" + e.Error.Message, "提示");
            else
                MessageBox.Show("升级完成！", "提示");
        }

        /// <summary>
        /// Forwards each reported percentage to the progress dialog.
        /// </summary>
        private void ProgessChanged(object sender, ProgressChangedEventArgs e)
        {
            notifyForm.Increase(e.ProgressPercentage);
        }

        /// <summary>
        /// Reports 0 first, gathers every .oaf file, and writes an "x" companion for each file that
        /// lacks one, so a.oaf produces a.oafx. Each conversion adds 10 until 80 is reached; three
        /// conversions report 0, 10, 20, 30 and then 99.
        /// </summary>
        private void DoWork(object sender, DoWorkEventArgs e)
        {
            e.Result = ProcessProgress(bkWorker, e);
            List<string> Files = new List<string>();
          

            if (Directory.Exists(TempVar.ProjectPath + @"\Graphics\Oafs"))
            {
                DirectoryInfo theFolder = new DirectoryInfo(TempVar.ProjectPath + @"\Graphics\Oafs");
                foreach (FileInfo NextFile in theFolder.GetFiles())	//遍历文件夹
                {
                    if (NextFile.Extension == ".oaf")
                    {
                            Files.Add(NextFile.FullName);
                    }

                }
            }
            foreach (string filename in Files)
            {
                // Files that already have a companion are skipped and do not advance the progress.
                if (File.Exists(filename + "x"))
                {

                    
                }
                else
                {
                    OAFSaveAndUploaHelper saveHelper = new OAFSaveAndUploaHelper();
                    saveHelper.InitOAFData(filename);
                    saveHelper.SaveDataToByteArray();
                    saveHelper.SaveFile(filename + "x");

                    if (nowValue < 80)
                    {
                        nowValue += 10;
                        e.Result = ProcessProgress(bkWorker, e);
                    }
                }


            }


            

            nowValue = 99;
            GC.Collect();//垃圾清理一下
            e.Result = ProcessProgress(bkWorker, e);
            // Set after the final report, so the dialog's last value is 99.
            nowValue = 100;
        }

        /// <summary>
        /// Reports nowValue through bkWorker, which needs WorkerReportsProgress set as in
        /// btnAllUpdate_Click, and returns -1 when the value is 100, otherwise the value itself.
        /// </summary>
        private int ProcessProgress(object sender, DoWorkEventArgs e)
        {
            bkWorker.ReportProgress(nowValue);
            Thread.Sleep(1);
            if (nowValue == 100)
                return -1;

            return nowValue;
        }
    }
}
