/*
 * Edits an animation made of named actions: a grid lists the actions, ActionMakerForm dialogs add
 * or change them, and a picture box previews the checked ones over a chosen background. Every edit
 * is applied twice, to the working ORGAnimationFormat copy oaf and to uploadHelper, whose action
 * list and image byte list are kept index-aligned with oaf's, so deletes and moves must change
 * both in the same way. Playback runs as BeginUpdate pre-scaling frames into ShowBitmaps, then
 * timerPlay_Tick compositing them into canvas by the tick counter pos, then pbShow_Paint drawing
 * background, canvas and play button. StopUpdate resets pos to 0, which makes the paint handler
 * show a still of the first frame. Saving writes a .oaf, a .oafx and a _容错.png still into the
 * project's Graphics\Oafs folder, then closes the form with isEnd set.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using MelvoBex.Root;
using DataStructure;
using System.Web;
using System.Drawing.Imaging;

namespace MelvoBex.AnimationMaker
{
    /// <summary>
    /// 动画编辑器窗口类
    /// </summary>
    public partial class ManualForm : Form
    {

        #region 全局变量
        /// <summary>
        /// Set to true only after a successful save, just before Close, so the caller can tell a
        /// saved session from a cancelled one.
        /// </summary>
        public bool isEnd = false;//是否点击保存
        /// <summary>
        /// Working copy of the animation; constructors deep-copy the one passed in, and add and
        /// edit replace it with the dialog's result, so changes land on this copy rather than on
        /// the caller's object.
        /// </summary>
        private ORGAnimationFormat oaf;
        private ORGAnimationFormat beforeoaf;
        List<ORGAnimationFormat.Action> playingActions;
        /// <summary>
        /// Rebuilt as a new empty list by each RefreshControls call, after the old list is cleared.
        /// </summary>
        private List<Bitmap> ShowFrames;
        /// <summary>
        /// 每次视图更新时保存已缩放好的所有选中的动作，播放的时候就直接显示，提高运行效率
        /// </summary>
        private List<List<Bitmap>> ShowBitmaps = new List<List<Bitmap>>();
        /// <summary>
        /// Background scaled to the picture box by ImageClass.AutoChangeBitmap; drawn first in
        /// pbShow_Paint and wiped to transparent pixels by ClearBgImage_Click.
        /// </summary>
        private Bitmap bgImage;
        /// <summary>
        /// Composited playback frame; timerPlay_Tick disposes and replaces it on each tick, and
        /// RefreshControls resets it to a blank bitmap of the picture box's size.
        /// </summary>
        private Bitmap canvas;
        /// <summary>
        /// Used only inside btnSave_Click, to build the still image saved next to the animation.
        /// </summary>
        private Bitmap errorBitmap;
        /// <summary>
        /// Decoded background, read again on each scale calculation to get its width and height.
        /// </summary>
        private Bitmap bgBit;
        /// <summary>
        /// Holds a second, index-aligned set of actions and image bytes that btnSave_Click writes
        /// as the .oafx file; ActionMakerForm receives and returns it alongside oaf.
        /// </summary>
        public OAFSaveAndUploaHelper uploadHelper = null;

        /// <summary>
        /// Play or stop button drawn inside pbShow at (X, Y); made with play images by Inite and
        /// StopUpdate and with stop images when playback starts.
        /// </summary>
        ImageButton btnEditPlay;
        /// <summary>
        /// Scale factor for frames, set in BeginUpdate to the smaller of the width and height
        /// ratios between the picture box and the background.
        /// </summary>
        float zoom = 1;
        int X = 600, Y = 325;
        /// <summary>
        /// Timer tick counter; 0 means stopped, which switches pbShow_Paint into drawing the first
        /// frame as a still.
        /// </summary>
        int pos = 0;
        /// <summary>
        /// Offset at which timerPlay_Tick draws each frame, computed in BeginUpdate so frames sit
        /// centred over the scaled background.
        /// </summary>
        int d_x = 0;
        int d_y = 0;
        //为了保证点击鼠标的时候不跳转到背景图片上，单独给播放按钮做点击事件
        int btnClickindex = 0;
        //是否为编辑文件
        private bool isEdite = false;
        /// <summary>
        /// Name held when the form opened; btnSave_Click deletes the .oaf under this name when an
        /// edited animation is saved under a new one.
        /// </summary>
        private string oafOldName = "";
	    #endregion

        /// <summary>
        /// 编辑构造器,从文件加载时使用
        /// </summary>
        /// <param name="_oaf"></param>
        public ManualForm(ORGAnimationFormat _oaf)
        {
            // Controls must exist before RefreshControls fills the grid and reads pbShow's size.
            InitializeComponent();
            // Deep copy, so edits work on a separate object from _oaf.
            oaf =(ORGAnimationFormat) ProjectClass.DeepCopy(_oaf);
            uploadHelper = new OAFSaveAndUploaHelper();
            // The helper starts with the animation's own actions, pictures and background, as one
            // read from its file does, so each edit and delete finds the same lists in both.
            uploadHelper.Actions = (List<ORGAnimationFormat.Action>)ProjectClass.DeepCopy(oaf.Actions);
            // A new list holding the same byte arrays, so removing an entry from one list doesn't
            // shift the other.
            uploadHelper.ImageByteData = new List<byte[]>(oaf.ImageByteData);
            // Both refer to one background array until either is reassigned.
            uploadHelper.BGImageData = oaf.BGImageData;
            // Fills the grid from oaf.Actions and, when the background data is 2 bytes or shorter,
            // replaces it with a 1x1 bitmap in both oaf and uploadHelper.
            RefreshControls();
            // The path box shows a fixed label here, since the background comes from the
            // animation's data rather than a chosen file.
            txtBgchoose.Text = "从oaf文件打开的动态图片";
            Inite();
            // Marks the session as an edit, which lets a rename at save delete the old .oaf.
            isEdite = true;
            oafOldName = oaf.Name;
        }

        /// <summary>
        /// 编辑构造器
        /// </summary>
        /// <param name="_oaf"></param>
        public ManualForm(ORGAnimationFormat _oaf,OAFSaveAndUploaHelper _helper=null)
        {
            InitializeComponent();
            oaf = (ORGAnimationFormat)ProjectClass.DeepCopy(_oaf);
            // Without a helper a new one is made, and nothing from oaf is copied into it here.
            if (_helper == null)
            {
                uploadHelper = new OAFSaveAndUploaHelper();
            }
            else
            {
                // Deep copy keeps the caller's helper untouched; InitOAFData is then called on the
                // copy before the grid is filled.
                uploadHelper =(OAFSaveAndUploaHelper) ProjectClass.DeepCopy(_helper);
                uploadHelper.InitOAFData();
            }
            RefreshControls();
            txtBgchoose.Text = "从oaf文件打开的动态图片";
            Inite();
            isEdite = true;
            oafOldName = oaf.Name;
        }

        /// <summary>
        /// 创建构造器
        /// </summary>
        public ManualForm()
        {
            InitializeComponent();
            // A new animation starts from a default ORGAnimationFormat, and RefreshControls isn't
            // called, so the grid starts with no rows.
            oaf = new ORGAnimationFormat();
            uploadHelper = new OAFSaveAndUploaHelper();
            //保存底图清空画布
            canvas = new Bitmap(pbShow.Width, pbShow.Height);
            Inite();
        }

        //初始化变量
        private void Inite()
        {
            // Fixed position of the play button inside pbShow.
            X = 600;
            Y = 325;
            Image[] imgs = { Properties.Resources.a_play2, Properties.Resources.a_play1 };
            btnEditPlay = new ImageButton(imgs, X, Y, true, false);
        }

        /// <summary>
        /// 刷新控件显示属性.
        /// </summary>
        private void RefreshControls()
        {
            // A null name shows as empty text; setting the text raises txbName_TextChanged, which
            // writes the same name back to oaf and uploadHelper.
            txbName.Text = oaf.Name == null ? "" : oaf.Name;
            int i = 0;
            if (oaf != null && oaf.Actions!=null)
            {
                // Rows are rebuilt from scratch, so check marks set before this call are lost.
                actionsDataGrid.Rows.Clear();
                for (i = 0; i < oaf.Actions.Count; i++)
                {
                    // Row i shows action i's name in the read-only text column; row index equals
                    // action index throughout the form.
                    actionsDataGrid.Rows.Add();
                    (actionsDataGrid.Rows[i].Cells[1]).Value = oaf.Actions[i].Name;
                }
            }
            //如果是旧的没有底图属性就自动new一个
            if (oaf.BGImageData.Length <= 2)
            {
                // The bytes of a 1x1 bitmap replace absent or too short background data, so later
                // decoding has an image to scale from.
                oaf.BGImageData  = ImageClass.BitmapToBytes(new Bitmap(1, 1), false);
                uploadHelper.BGImageData = ImageClass.BitmapToBytes(new Bitmap(1, 1), false);
            }
            // Decoded first, then AutoChangeBitmap fits it to pbShow's size for display.
            Bitmap bg = ImageClass.BytesToBitmap(oaf.BGImageData);
            bgImage = ImageClass.AutoChangeBitmap(bg, pbShow.Size);
            //保存底图清空画布
            canvas = new Bitmap(pbShow.Width, pbShow.Height);
            //清空之前显示的图片
            if (ShowFrames != null)
            {
                // Clear drops the references to the old bitmaps, and GC.Collect then runs a
                // collection right away.
                ShowFrames.Clear();
                GC.Collect();
            }
            ShowFrames = new List<Bitmap>();
            //设置图片提示显示
            actionsDataGrid.ShowCellToolTips = actionsDataGrid.RowCount>1?true:false;
            // The first action is checked after every refresh, so playback has at least one action
            // to show; with a single action that box is read-only so it can't be unchecked.
            if (actionsDataGrid.RowCount > 0)
            {
                //选中第一个动作
                actionsDataGrid.Rows[0].Cells[0].Value = true;
                //禁止勾选第一个动作
                if(actionsDataGrid.RowCount==1)
                    actionsDataGrid.Rows[0].Cells[0].ReadOnly=true;
            }
        }

        #region (设置和选择背景图)函数执行代码
        private void btnBackChoose_Click(object sender, EventArgs e)
        {
            
        }
        #endregion (设置和选择背景图)函数执行代码


        #region (动作操作)函数执行代码

        /// <summary>
        /// 添加动作.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            // The dialog receives the live oaf and uploadHelper, plus a suggested name from
            // actionName.
            ActionMakerForm am = new ActionMakerForm(oaf, uploadHelper);
            am.txbName.Text = actionName();
            // Modal, so the lines below run only after the dialog has closed.
            am.ShowDialog();
            // The dialog's beforeoaf and beforeUploadHelper are adopted however it was closed, and
            // the grid is then rebuilt from them.
            oaf = am.beforeoaf;
            uploadHelper = am.beforeUploadHelper;
            RefreshControls();
        }

        /// <summary>
        /// 修改动作.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnEdit_Click(object sender, EventArgs e)
        {
            // Editing needs a selected row; its index doubles as the action index passed to the
            // dialog.
            if (actionsDataGrid.SelectedRows.Count > 0)
            {
                ActionMakerForm am = new ActionMakerForm(oaf, actionsDataGrid.SelectedRows[0].Index, uploadHelper);
                am.ShowDialog();
                oaf = am.beforeoaf;
                uploadHelper = am.beforeUploadHelper;
                RefreshControls();
            }
        }

        /// <summary>
        /// 删除动作.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void benDelete_Click(object sender, EventArgs e)
        {
            //停止播放
            StopUpdate();
            // Playback was stopped first because ShowBitmaps was built for the current action list
            // and would no longer match the rows; with no actions there is nothing to delete.
            if (oaf.Actions.Count == 0) return;
            // The last remaining action is kept, so the animation keeps at least one action.
            if (oaf.Actions.Count == 1)
            {
                MessageBox.Show("只剩下一个动作啦，不能删除~");
            }
            else
            {
                // These are distinct image indexes; frames sharing one image count once, and an
                // image another action also shows is not among them.
                List<int> deleteindex = getDeleteImageIndex();
                // Removal is done only when a row is selected; the index list above was taken from
                // that row's action.
                if (actionsDataGrid.SelectedRows.Count > 0)
                {
                    // Each image is removed at its own index, the highest first, so the lower
                    // indexes still name their images; the action's images need not sit in one
                    // block.
                    deleteindex.Sort();
                    for (int i = deleteindex.Count - 1; i >= 0; i--)
                    {
                        // The bounds check skips an index that a list doesn't reach, so the two
                        // byte lists can differ in length without an exception.
                        if (oaf.ImageByteData.Count > deleteindex[i] && deleteindex[i] >= 0)
                            oaf.ImageByteData.RemoveAt(deleteindex[i]);
                        if (uploadHelper.ImageByteData.Count > deleteindex[i] && deleteindex[i] >= 0)
                            uploadHelper.ImageByteData.RemoveAt(deleteindex[i]);
                    }
                    // Renumbering runs over every action, including the one about to be removed,
                    // before it is removed.
                    for (int a = 0; a < oaf.Actions.Count; a++)
                    {
                        // In every action, each frame moves down by the number of removed images
                        // that lay before its own, so its Dataindex still points at its image.
                        // Removing images 2 and 4 turns index 7 into 5 and 3 into 2.
                        for (int i = 0; i < oaf.Actions[a].Frames.Count; i++)
                        {
                            oaf.Actions[a].Frames[i].Dataindex -= deleteindex.FindAll(d => d < oaf.Actions[a].Frames[i].Dataindex).Count;
                            // The helper's frames are renumbered against their own Dataindex
                            // values, using the same removed indexes.
                            uploadHelper.Actions[a].Frames[i].Dataindex -= deleteindex.FindAll(d => d < uploadHelper.Actions[a].Frames[i].Dataindex).Count;
                        }
                    }
                    // uploadHelper holds its own copies of the actions, so its action is removed by
                    // the same index.
                    oaf.Actions.Remove(oaf.Actions[actionsDataGrid.SelectedRows[0].Index]);
                    uploadHelper.Actions.RemoveAt(actionsDataGrid.SelectedRows[0].Index);
                    // The grid is rebuilt from the shortened list, and the first action is checked
                    // again.
                    RefreshControls();
                }
            }
        }

        /// <summary>
        /// 获取对要删除的动作所使用的图像的索引，得到一个index列表。
        /// </summary>
        /// <returns></returns>
        private List<int> getDeleteImageIndex()
        {
            // The order follows first appearance. An image that a frame of another action also
            // shows is left out, so that action keeps it.
            List<int> index = new List<int>();
            // Walks the frames of the selected row's action.
            for (int i = 0; i < oaf.Actions[actionsDataGrid.SelectedRows[0].Index].Frames.Count;i++ )
            {
                if (!index.Contains(oaf.Actions[actionsDataGrid.SelectedRows[0].Index].Frames[i].Dataindex)
                    && !oaf.Actions.Exists(a => a != oaf.Actions[actionsDataGrid.SelectedRows[0].Index]
                        && a.Frames.Exists(f => f.Dataindex == oaf.Actions[actionsDataGrid.SelectedRows[0].Index].Frames[i].Dataindex)))
                        index.Add(oaf.Actions[actionsDataGrid.SelectedRows[0].Index].Frames[i].Dataindex);
            }
            // The list is empty when every image of the action is also shown by another action,
            // and then no image is removed.
            return index;
        }

        /// <summary>
        /// 计算动作名.
        /// </summary>
        /// <returns></returns>
        public string actionName()
        {
            // t + 1 is the number being tried and j the action being compared; both restart as
            // numbers are ruled out.
            int t = 0;
            int j = 0;
            string an = "动作1";
            while (true)
            {
                // With no action list, the first name is free.
                if (oaf.Actions == null)
                    return an;
                // Contains means a name only has to include the text: with actions 动作1 and 动作2 the
                // result is 动作3, while a lone 动作12 rules out 动作1 and gives 动作2.
                if (oaf.Actions.Count == j || !oaf.Actions[j].Name.Contains("动作" + (t + 1)))
                {
                    // This action doesn't use the number, so the next one is compared; once all
                    // are passed, the number is free.
                    if (oaf.Actions.Count > j)
                    {
                        j++;
                        continue;
                    }
                    else
                        return "动作" + (t + 1);
                }
                else
                {
                    // Number taken: restart from the first action with the next number.
                    j = 0;
                    t++;
                }
            }

        }
        #endregion (动作操作)函数执行代码

        #region (点击保存)函数执行代码
        /// <summary>
        /// 点击保存.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSave_Click(object sender, EventArgs e)
        {
            //停止播放
            StopUpdate();
            // oaf.Name follows txbName through txbName_TextChanged, so an empty box fails this
            // check.
            if (oaf.Name == null || oaf.Name == "" || txbName.Text== null)
            {
                MessageBox.Show("请输入文件名啦~");
            }
            else if (oaf.Actions.Count == 0)
            {
                MessageBox.Show("您还没添加任何动作~");
            }
            else
            {
                // Files go to the project's Graphics\Oafs folder, named after the animation.
                if (File.Exists(TempVar.ProjectPath + "\\Graphics\\Oafs\\" + oaf.Name + ".oaf"))
                {
                    // Only Yes continues; No and Cancel both leave without writing anything.
                    DialogResult result = MessageBox.Show("已存在同名文件\"" + oaf.Name + ".oaf\"，是否覆盖？", "提示", MessageBoxButtons.YesNoCancel);
                    if (result == DialogResult.No || result == DialogResult.Cancel)
                    {
                        return;
                    }
                }
                //防止read error
                if (oaf.Description.Count == 0)
                    oaf.Description.Add("Author", TempVar.uInfo != null&& TempVar.uInfo.UserName != null ? TempVar.uInfo.UserName : "示例工作室");
                // The .oaf is written before the helper is filled and written as .oafx.
                oaf.ToFile(TempVar.ProjectPath + "\\Graphics\\Oafs\\" + oaf.Name + ".oaf");
                // The helper takes name, header and description from oaf so both files carry the
                // same metadata; SaveDataToByteArray runs before SaveFile.
                uploadHelper.Name = oaf.Name;
                uploadHelper.Header = oaf.Header;
                uploadHelper.Description = oaf.Description;
                uploadHelper.SaveDataToByteArray();
                uploadHelper.SaveFile(TempVar.ProjectPath + "\\Graphics\\Oafs\\" + oaf.Name + ".oafx");
                //0619 添加编辑动图时直接修改文件名
                 if(oaf.Name!= oafOldName)
                {
                    // Only an edit session deletes the old-named .oaf, and only after the new one
                    // has been written.
                    if(isEdite && File.Exists(TempVar.ProjectPath + "\\Graphics\\Oafs\\" + oafOldName + ".oaf"))
                    {
                        File.Delete(TempVar.ProjectPath + "\\Graphics\\Oafs\\" + oafOldName + ".oaf");
                    }
                }
                //保存画布为容错图片
                //扩0624 底图存在则以底图为容错图片
                errorBitmap =ImageClass.BytesToBitmap(oaf.BGImageData);
                // First frame of the first action, drawn over the base to form the still.
                Bitmap errorBitmap2 = ImageClass.BytesToBitmap(oaf.GetImageBytes(0, 0));
                // Without background data (or with the 1x1 stand-in RefreshControls gives it), the
                // blank base takes the first frame's size.
                if (errorBitmap == null || errorBitmap.Width <= 1)
                {
                    errorBitmap = new Bitmap(errorBitmap2.Width, errorBitmap2.Height);
                }
                // Graphics.FromImage can't draw on indexed pixel formats, so a bitmap in any
                // listed format is copied into a new Bitmap, which uses 32-bit ARGB.
                if (IsPixelFormatIndexed(errorBitmap.PixelFormat))
                {
                    errorBitmap = new Bitmap(errorBitmap);
                }

                Graphics g = Graphics.FromImage(errorBitmap);
                if (errorBitmap2 != null)
                    g.DrawImage(errorBitmap2, 0, 0, errorBitmap2.Width, errorBitmap2.Height);
                if (errorBitmap != null)
                    ImageClass.SaveImagePng(errorBitmap, TempVar.ProjectPath + "\\Graphics\\Oafs\\" + oaf.Name + "_容错.png");
                else
                {
                    errorBitmap = Properties.Resources.加载失败;
                    ImageClass.SaveImagePng(errorBitmap, TempVar.ProjectPath + "\\Graphics\\Oafs\\" + oaf.Name + "_容错.png");
                }
                if (errorBitmap != null)
                    errorBitmap.Dispose();
                if (errorBitmap2 != null)
                    errorBitmap2.Dispose();
                GC.Collect();
                MessageBox.Show("保存成功！~","提示");
                // isEnd is set before Close, so the caller can read it once the form is gone.
                this.isEnd = true;
                this.Close();
            }
        }

        /// <summary>
        /// 获取图像是否索引图
        /// </summary>
        /// <param name="imgPixelFormat"></param>
        /// <returns></returns>
        static bool IsPixelFormatIndexed(PixelFormat imgPixelFormat)
        {
            // Linear scan over indexedPixelFormats.
            foreach (PixelFormat pf in indexedPixelFormats)
            {
                if (pf.Equals(imgPixelFormat)) return true;
            }

            return false;
        }

        /// <summary>
        /// Formats that get copied before drawing: Undefined, 16-bit ARGB1555 and the 1, 4 and
        /// 8-bit indexed formats.
        /// </summary>
        static PixelFormat[] indexedPixelFormats =
            {
                PixelFormat.Undefined, PixelFormat.Undefined, PixelFormat.Format16bppArgb1555,
                PixelFormat.Format1bppIndexed, PixelFormat.Format4bppIndexed, PixelFormat.Format8bppIndexed
            };

        #endregion (点击保存)函数执行代码

        private void txbBgchoose_ButtonClickOver(object sender, EventArgs e)
        {

        }

        #region (播放控制_开始计时)

        /// <summary>
        /// 定时器播放.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void timerPlay_Tick(object sender, EventArgs e)
        {
            // Any exception while compositing is caught and restarts playback from pos 0.
            try
            {
                // Each tick advances every checked action by one play frame.
                pos++;
                if (canvas != null)
                {
                    // The previous canvas is disposed before a fresh one the size of pbShow
                    // replaces it, since a new one is made on every tick.
                    canvas.Dispose();
                }
                canvas = new Bitmap(pbShow.Width, pbShow.Height);
                Graphics g = Graphics.FromImage(canvas);

                // Each tick starts from pbShow's BackgroundImage drawn at the origin, so frames
                // from the last tick don't linger.
                g.DrawImage(pbShow.BackgroundImage, new Point(0, 0));

                // Rows and ShowBitmaps share indexes, because BeginUpdate adds one list per row,
                // empty for unchecked rows.
                for (int i = 0; i < actionsDataGrid.Rows.Count; i++)
                {
                    if ((actionsDataGrid.Rows[i].Cells[0].Value != null))
                        if ((bool)actionsDataGrid.Rows[i].Cells[0].Value == true)
                        {
                            //判断动作序号是否出界
                            if (i < 0 || i >= oaf.Actions.Count)
                            {
                                // A row past the end of oaf.Actions ends the loop, since every
                                // later row is past it too.
                                break;
                            }
                            int z = oaf.Actions[i].GetTotalPlayFrame();
                            // An action with no play frames is skipped, which also avoids a modulo
                            // by zero.
                            if (z == 0) continue;
                            // fn is the position within one loop of this action.
                            int fn = pos % z;
                            int cou = 0;
                            for (int j = 0; j < oaf.Actions[i].Frames.Count; j++)
                            {
                                // Frame j is chosen once cou, the summed waits of the frames
                                // before it, reaches fn minus its own wait: with waits 3, 3, 3 and
                                // z = 9, fn 0 to 3 show frame 0, fn 4 to 6 frame 1, and fn 7 and 8
                                // frame 2.
                                if (cou >= fn - oaf.Actions[i].Frames[j].Waitframe)
                                {
                                    // Every checked action is drawn at the same d_x, d_y offset,
                                    // later rows on top of earlier ones.
                                    g.DrawImage(ShowBitmaps[i][j], new Point(d_x, d_y));
                                    break;
                                }
                                else
                                {
                                    cou += oaf.Actions[i].Frames[j].Waitframe;
                                }
                            }
                        }
                }
                // Refresh repaints pbShow at once, which draws bgImage and then this canvas.
                pbShow.Refresh();
            }
            catch
            {
                pos = 0;
            }
        }
        #endregion (播放控制_开始计时)

        #region (显示控制)界面绘制
        /// <summary>
        /// 显示控制绘制优先级：画布 底图
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pbShow_Paint(object sender, PaintEventArgs e)
        {
            //画底图
            if (bgImage != null)
            {
                // Background first, then the played canvas over it, then the play button on top.
                e.Graphics.DrawImage(bgImage, 0, 0, bgImage.Width, bgImage.Height);
            }
            //画画布
            if (canvas != null)
            {
                e.Graphics.DrawImage(canvas, 0, 0, canvas.Width,canvas.Height);
            }

            //播放键重绘
            btnEditPlay.drawButton(e.Graphics, 0, 0);

            //重绘
            if (pos == 0)
            {
                // While stopped, the first frame of the first action is drawn as a still, scaled
                // the same way BeginUpdate scales frames.
                try
                {
                    Bitmap bit = ImageClass.BytesToBitmap(oaf.GetImageBytes(0, 0));
                    if (bit == null)
                    {
                        // Nothing more is drawn when there is no first frame or the background
                        // data is 2 bytes or shorter; decoding errors end in the empty catch.
                        return;
                    }
                    if (oaf.BGImageData.Length <= 2)
                    {
                        return;
                    }
                    //底图
                    bgBit = ImageClass.BytesToBitmap(oaf.BGImageData);
                    //计算缩放值
                    float sur = 1;
                    int x = 0, y = 0;
                    //0624设置缩放底图
                    float f1 = pbShow.Width / (float)bgBit.Width;
                    float f2 = pbShow.Height / (float)bgBit.Height;
                    if (f1 < f2)
                    {
                        //按宽度适应
                        sur = f1;
                        x = 0;
                        y = (pbShow.Height - (int)(bgBit.Height * sur)) / 2;
                        // A negative offset is clamped to 0.
                        y = y < 0 ? 0 : y;
                    }
                    else
                    {
                        //按高度适应
                        sur = f2;
                        y = 0;
                        x = (pbShow.Width - (int)(bgBit.Width * sur)) / 2;
                        x = x < 0 ? 0 : x;
                    }
                    //放大时不缩放
                    if (sur > 1)
                    {
                        // A background smaller than the box is not enlarged: the frame keeps its
                        // own size and is placed by centring the background's size.
                        x = (pbShow.Width - bgBit.Width) / 2;
                        y = (pbShow.Height - bgBit.Height) / 2;
                        e.Graphics.DrawImage(ImageClass.AutoChangeBitmap(bit, bit.Size), new Point(x, y));
                    }
                    else
                    {
                        // Frames are scaled by the background's ratio, so they keep their size
                        // relative to the background.
                        Size s = new Size((int)(bit.Width * sur), (int)(bit.Height * sur));
                        e.Graphics.DrawImage(ImageClass.AutoChangeBitmap(ImageClass.BytesToBitmap(oaf.GetImageBytes(0, 0)),
                                                                            s), new Point(x, y));
                    }
                }
                catch
                {

                }
            }
        }
        #endregion (显示控制)界面绘制

        #region (播放控制_核心部分)函数执行代码

        /// <summary>
        /// 开始播放动作.
        /// </summary>
        public void BeginUpdate()
        {       
            // EndEdit commits a check box that is still being edited, so the Value read below
            // includes the user's last click.
            actionsDataGrid.EndEdit();
            //清空
            if (ShowBitmaps != null)
            {
                // ShowBitmaps is rebuilt in full on each start.
                ShowBitmaps.Clear();
            }
            Bitmap showbitmap;
            for (int i = 0; i < actionsDataGrid.Rows.Count; i++)
            {
                // A row whose box is unchecked or was never set still gets an empty list, keeping
                // ShowBitmaps index-aligned with the grid rows.
                if ((actionsDataGrid.Rows[i].Cells[0].Value != null))
                {
                    if ((bool)actionsDataGrid.Rows[i].Cells[0].Value == true)
                    {
                        List<Bitmap> bits = new List<Bitmap>();
                        //播放第某个动作
                        for (int j = 0; j < oaf.Actions[i].Frames.Count; j++)
                        {
                            showbitmap = ImageClass.BytesToBitmap(oaf.GetImageBytes(i, j));
                            if (showbitmap == null)
                            {
                                // A frame whose bytes don't decode is left out of the list.
                                continue;
                            }
                            // Same 1x1 replacement as in RefreshControls, applied here only to
                            // oaf.
                            if(oaf.BGImageData.Length <= 2)
                            oaf.BGImageData = ImageClass.BitmapToBytes(new Bitmap(1, 1), false);                        
                            bgBit = ImageClass.BytesToBitmap(oaf.BGImageData);
                            //计算缩放值
                            float f1 = pbShow.Width / (float)bgBit.Width;
                            float f2 = pbShow.Height / (float)bgBit.Height;
                            zoom = f1 < f2 ? f1 : f2;
                            //先按宽度适应
                            if (f1 < f2)
                            {
                                zoom = f1;
                                //计算左标
                                d_x = 0;
                                d_y = (pbShow.Height - (int)(bgBit.Height * zoom)) / 2;
                                d_y = d_y < 0 ? 0 : d_y;
                            }
                            else
                            {
                                zoom = f2;
                                d_y = 0;
                                d_x = (pbShow.Width - (int)(bgBit.Width * zoom)) / 2;
                                d_x = d_x < 0 ? 0 : d_x;
                               
                            }
                           //放大时不缩放
                            if (zoom > 1)
                            {
                                //计算左标
                                d_x = (pbShow.Width - bgBit.Width) / 2;
                                d_y =(pbShow.Height - bgBit.Height) / 2;
                                bits.Add(ImageClass.AutoChangeBitmap(showbitmap, showbitmap.Size));
                            }
                            else
                            {
                                // With zoom of 1 or less, the frame is decoded again and scaled by
                                // zoom: a 400x300 frame at zoom 0.375 becomes 150x112.
                                Size s = new Size((int)(showbitmap.Width * zoom), (int)(showbitmap.Height * zoom));
                                bits.Add(ImageClass.AutoChangeBitmap(ImageClass.BytesToBitmap(oaf.GetImageBytes(i, j)),  s));
                            }
                               
                        }

                        ShowBitmaps.Add(bits);
                    }
                    else
                        ShowBitmaps.Add(new List<Bitmap>());//显示空位图
                }
                else
                    ShowBitmaps.Add(new List<Bitmap>());//显示空位图
            }
           
            //开始计时
            timerPlay.Enabled = true;
            // Ticks begin only after ShowBitmaps is complete, and the Refresh below repaints at
            // once.
            timerPlay.Start();

            pbShow.Refresh();
        }

        /// <summary>
        /// 停止播放动作.
        /// </summary>
        private void StopUpdate()
        {
            // Resetting pos makes the next paint show the still first frame, and the next start
            // begin each action from its start.
            pos = 0;
            Image[] imgs = { Properties.Resources.a_play2, Properties.Resources.a_play1 };
            // The button goes back to the play images.
            btnEditPlay = new ImageButton(imgs, X, Y, true, true);
            timerPlay.Stop();
            timerPlay.Enabled = false;
            pbShow.Refresh();
        }

        #endregion (播放控制_核心部分)函数执行代码

        #region (背景控制)函数执行代码
        /// <summary>
        /// 设置背景图片.图片路径显示到textbox之后，获取路径，然后显示到界面上
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnFilechoose_Click(object sender, EventArgs e)
        {
            // Picks a background image from disk, starting in the project's Graphics\oafs folder
            // if it exists, else in Graphics.
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Title = "请选择文件";
            ofd.Filter = "图片文件(*.jpg,*.png,*.bmp)|*.jpg;*.png;*.bmp";

            if (Directory.Exists(TempVar.ProjectPath + "\\Graphics\\oafs"))
                ofd.InitialDirectory = TempVar.ProjectPath + "\\Graphics\\oafs";
            else if(Directory.Exists(TempVar.ProjectPath + "\\Graphics"))
                ofd.InitialDirectory = TempVar.ProjectPath + "\\Graphics";

            if (ofd.ShowDialog() == DialogResult.OK)
            {
                //显示图片
                bgImage = ImageClass.AutoChangeBitmap((Bitmap)Image.FromFile(ofd.FileName), pbShow.Size);
                // The display copy above is scaled to pbShow; the stored data below is built
                // separately from the file.
                using (MemoryStream ms = new MemoryStream())
                {
                    Bitmap tempBitmap = (Bitmap)Image.FromFile(ofd.FileName);
                    // Encoded again into memory: as PNG when the file name contains .png or .PNG,
                    // otherwise as JPEG.
                    tempBitmap.Save(ms, (ofd.FileName.Contains(".png") || ofd.FileName.Contains(
                                        ".PNG")) ? ImageFormat.Png : ImageFormat.Jpeg);
                    // GetBuffer returns the stream's whole internal buffer, which can be longer
                    // than the written data; ProcessImage's result is stored re-encoded when not
                    // null, otherwise ms.ToArray keeps just the written bytes.
                    Bitmap bm = ImageClass.ProcessImage(ImageClass.BytesToBitmap(ms.GetBuffer()));
                    if (bm != null)
                    {
                        //更新底图信息
                        oaf.BGImageData = ImageClass.BitmapToBytes(bm, true);
                        // oaf and uploadHelper each get their own byte array.
                        uploadHelper.BGImageData = ImageClass.BitmapToBytes(bm, true);
                    }
                    else
                    {
                        oaf.BGImageData = ms.ToArray();
                        uploadHelper.BGImageData = ms.ToArray();
                    }
                    GC.Collect();
                }
                txtBgchoose.Text = ofd.FileName;
                // Stopping resets pos, so the still preview is redrawn against the new background.
                StopUpdate();

            }
        }

        #endregion (背景控制)函数执行代码

        #region (播放控制_按钮)函数执行代码

        /// <summary>
        /// Toggles playback; also called from pbShow_Click when the drawn button is under the
        /// pointer, as this button is hidden on the form.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            bool isNullaction = true;
            //未选中动作播放底图
            for (int i=0; i < actionsDataGrid.Rows.Count;i++)
            {
                if ((actionsDataGrid.Rows[i].Cells[0].Value != null))
                {
                    if ((bool)actionsDataGrid.Rows[i].Cells[0].Value == true)
                    {
                        isNullaction = false;
                        break;
                    }
                }
            }
            // A running timer means playing, so this press stops; otherwise the drawn button
            // switches to stop images before BeginUpdate builds the frames.
            if (timerPlay.Enabled)
            {
                StopUpdate();
                button1.Text = "播放";
            }
            else
            {
                Image[] imgs = { Properties.Resources.a_stop2, Properties.Resources.a_stop1 };
                btnEditPlay = new ImageButton(imgs, X, Y, true, true);
                BeginUpdate();
                button1.Text = "暂停";
            }
        }

        /// <summary>
        /// 点击动作时停止播放.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cell_Click(object sender, EventArgs e)
        {
            // Any click on the grid stops playback, so checking or unchecking an action takes
            // effect only at the next start, when BeginUpdate rebuilds the frames.
            StopUpdate();
        }
        #endregion (播放键)函数执行代码
        private void actionsDataGrid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {

        }

        #region (鼠标点击值改变事件)

        private void cell_Click(object sender, DataGridViewCellEventArgs e)
        {
            // Bound to the grid's cell click, content click and double-click events.
            StopUpdate();
        }

        private void cell_Click(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Bound to CellMouseClick.
            StopUpdate();
        }
        private void txbName_TextChanged(object sender, EventArgs e)
        {
            // Keeps the name in oaf and uploadHelper in step with the box on every change;
            // btnSave_Click checks oaf.Name.
            oaf.Name = txbName.Text.ToString();
            uploadHelper.Name = txbName.Text.ToString();
        }

        #endregion (鼠标点击值改变事件)




        //鼠标进入动作单元格时提示可多选播放
        private void actionsDataGrid_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            // Row 0 gets no tooltip; later rows get one when there are two or more actions.
            if (actionsDataGrid.RowCount > 1 && e.RowIndex > 0)
                actionsDataGrid[e.ColumnIndex, e.RowIndex].ToolTipText = "可以选择多个动作同时播放哦！";
        }

        private void pbShow_MouseMove(object sender, MouseEventArgs e)
        {
            // Hit test against the drawn button; btnClickindex 1 marks the pointer as over it for
            // pbShow_Click.
            if (btnEditPlay.moveIn(e, 1, 0, 0))
            {
                btnClickindex = 1;
            }
            else btnClickindex = 0;
            //重绘按钮
            pbShow.Refresh();
        }

        /// <summary>
        /// 离开按钮还原按钮状态
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pbShow_MouseLeave(object sender, EventArgs e)
        {
            btnClickindex = 0;
            //重绘按钮
            pbShow.Refresh();
        }

        /// <summary>
        /// 修改和重播放
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pbShow_Click(object sender, EventArgs e)
        {
            //点击按钮
            if (btnClickindex == 1)
            {
                // Clicks elsewhere in the picture box do nothing.
                button1_Click(null, null);
            }
        }


        /// <summary>
        /// 向上移动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnUpAction_Click(object sender, EventArgs e)
        {
            // Playback stops first since ShowBitmaps follows the old order.
            StopUpdate();
            int index = 0;
            for (int i = 0; i < actionsDataGrid.Rows.Count; i++)
            {
                
                // The selected row is the action to move up; row 0 can't move.
                if (actionsDataGrid.SelectedRows[0].Index == i)
                {
                    if (i == 0)
                        return;
                    index = i;
                    ORGAnimationFormat.Action moveacion=(ORGAnimationFormat.Action)ProjectClass.DeepCopy(oaf.Actions[i - 1]);
                    // The action above is taken out and put back one place lower: with A, B, C and
                    // C selected, B is removed to give A, C and inserted at 2 to give A, C, B.
                    oaf.Actions.RemoveAt(i - 1);
                    uploadHelper.Actions.RemoveAt(i - 1);
                    oaf.Actions.Insert(i, moveacion);
                    // Each list gets its own deep copy of the moved action, so the two lists don't
                    // share it.
                    uploadHelper.Actions.Insert(i, (ORGAnimationFormat.Action)ProjectClass.DeepCopy(moveacion));
                    break;
                }
               
            }
            RefreshControls();
            if (actionsDataGrid.Rows.Count > 0)
            {
                // After the rebuild, selection leaves row 0 and goes to the moved action's new
                // row, index - 1.
                actionsDataGrid.Rows[0].Selected = false;
                actionsDataGrid.Rows[index - 1].Selected = true;
            }
        }

        private void btnDownAction_Click(object sender, EventArgs e)
        {
            StopUpdate();
            int index = 0;
            for (int i = 0; i < actionsDataGrid.Rows.Count; i++)
            {
                if (actionsDataGrid.SelectedRows[0].Index == i)
                {
                    // The last action can't move down.
                    if (i == oaf.Actions.Count - 1)
                        return;
                    index = i;
                    // The selected action moves one place down: with A, B, C and A selected, A is
                    // removed to give B, C and inserted at 1 to give B, A, C.
                    ORGAnimationFormat.Action moveacion = (ORGAnimationFormat.Action)ProjectClass.DeepCopy(oaf.Actions[i]);
                    oaf.Actions.RemoveAt(i);
                    uploadHelper.Actions.RemoveAt(i);
                    oaf.Actions.Insert(i + 1, moveacion);
                    uploadHelper.Actions.Insert(i + 1, (ORGAnimationFormat.Action)ProjectClass.DeepCopy(moveacion));
                    break;
                }

            }
            RefreshControls();
            if (actionsDataGrid.Rows.Count > 0)
            {
                actionsDataGrid.Rows[0].Selected = false;
                // Selection follows the moved action to index + 1.
                actionsDataGrid.Rows[index + 1].Selected = true;
            }
        }
    

        /// <summary>
        /// 这个按钮可以用来制作透明波纹特效 0624增加底图非空验证
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ClearBgImage_Click(object sender, EventArgs e)
        {
            // Does nothing without a displayed background.
            if (bgImage == null)
                return;
            // TransBgm works on oaf's background data; the result is copied to uploadHelper so
            // both save the same background.
            ImageClass.TransBgm(oaf,true);
            uploadHelper.BGImageData = oaf.BGImageData;
            txtBgchoose.Text = "";
            // Every pixel of the displayed background is set to fully transparent, one SetPixel
            // call each, so the preview changes without decoding again.
            for (int i= 0; i < bgImage.Width;i++)
            {
                for (int j = 0; j < bgImage.Height; j++)
                {
                    bgImage.SetPixel(i, j,Color.FromArgb(0, 0, 0, 0));
                  
                }
            }
            pbShow.Refresh();
        }


        /// <summary>
        /// 降低动作队列帧播放速度
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSpeedDown_Click(object sender, EventArgs e)
        {
            string speed = "";
            // Intervals step through 16, 8, 4 and 2 ms, shown as 1x, 2x, 4x and 8x; slowing down
            // at 16 leaves it at 16.
            if(timerPlay.Interval==16)
            {
                speed="当前：1倍速";
            }
            else if (timerPlay.Interval == 8)
            {
                timerPlay.Interval = 16;
                speed = "当前：1倍速";
            }
            else if (timerPlay.Interval == 4)
            {
                timerPlay.Interval = 8;
                speed = "当前：2倍速";
            }
            else if (timerPlay.Interval == 2)
            {
                timerPlay.Interval = 4;
                speed = "当前：4倍速";
            }
            lblSpeed.Text= speed;
        }

        private void btnSpeedUp_Click(object sender, EventArgs e)
        {
            string speed = "";
            // Each step halves the interval so pos advances twice as often; at 2 ms, the fastest
            // step, it stays there.
            if (timerPlay.Interval == 16)
            {
                timerPlay.Interval = 8;
                speed = "当前：2倍速";
            }
            else if (timerPlay.Interval == 8)
            {
                timerPlay.Interval = 4;
                speed = "当前：4倍速";
            }
            else if (timerPlay.Interval == 4)
            {
                timerPlay.Interval = 2;
                speed = "当前：8倍速";
            }
            else if (timerPlay.Interval == 2)
            {
                speed = "当前：8倍速";
            }
            lblSpeed.Text = speed;
        }
    }
}
