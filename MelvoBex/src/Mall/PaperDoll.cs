/*
 * Previews a layered character picture built from a store item's downloadable part images, and
 * saves the composite as PNG files at the resolutions ticked by the user. BindResources splits
 * each resource's Extra path into body entries (group "0") and part groups, then builds one top
 * button per group and starts loading the body images from the cache or by async download. When
 * the last load finishes, the first body and the first group are selected. Choosing a group lists
 * its variants as thumbnail buttons, and choosing a variant puts its full image into
 * partImagesDoll at the group's id. panelBottom_Paint stacks those layers in index order into a
 * buffer that pictureBox1_Paint draws scaled. Saving gathers each ticked size's images for the
 * current selection, downloads any still missing, and savePic composites and writes them; s_images
 * (keyed by md5), selectItems and partImagesDoll (indexed by group id) are the state shared by all
 * these paths.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using DataStructure;
using RENVALOR;
using RENVALOR.AsyncTaskEvent;
using MelvoBex.Mall_New;
using RENVALOR.AsyncTask;
using MelvoBex.Root;

namespace MelvoBex.Mall
{
    /// <summary>
    /// The control keeps no background worker of its own: every load goes through AsyncCacheTask
    /// callbacks, and completion counters decide when a batch is done.
    /// </summary>
    public class PaperDoll : UserControl
    {
        #region member
        /// <summary>
        /// Graphics over bufferBitmap. panelBottom_Paint and CreateOaf replace it with a fresh one
        /// each time they compose.
        /// </summary>
        private Graphics bufferGraphics;
        /// <summary>
        /// The composed preview. The constructor makes a 318x540 placeholder, and each
        /// panelBottom_Paint replaces it with a bitmap the size of the layer in slot 20.
        /// </summary>
        private Bitmap bufferBitmap;
        /// <summary>
        /// Ratio of panelBottom height to buffer height, set in panelBottom_Paint and used by
        /// pictureBox1_Paint to fit the buffer vertically.
        /// </summary>
        private float scale = 1.0f;


        /// <summary>
        /// 立绘部件按钮容器
        /// </summary>
        private List<Button> partsChooseBtn = new List<Button>();
        /// <summary>
        /// 某部件的具体操作按钮容器
        /// </summary>
        private List<Button> choseBtnlist = new List<Button>();
        /// <summary>
        /// 某个部件的素材容器,通过ID唯一
        /// </summary>
        public Image[] partImagesDoll;

        /// <summary>
        /// 表情材料生成专用
        /// </summary>
        public Image[] partImageDollOaf;
        /// <summary>
        /// Group ids that CreateOaf composites, in list order. makeNameButton resets it to an empty
        /// list on every bind.
        /// </summary>
        public List<int> partDollOafId;

        /// <summary>
        /// 部件数据容器,通过ID唯一
        /// </summary>
        private Hashtable partData = new Hashtable();
        /// <summary>
        /// Body choices keyed by getNameID of the file name. Each ItemDoll's hash maps a size key
        /// ("540", "720", "f_small" ...) directly to an itemEx.
        /// </summary>
        private Hashtable bodyData = new Hashtable();

        /// <summary>
        /// Position in bodyIndex of the body being shown. The arrow buttons move it, and updateBody
        /// hides each arrow when the index is at that end.
        /// </summary>
        private int currentBodyIndex = 0;
        /// <summary>
        /// Maps 0..n-1 to bodyData keys, in the enumeration order of bodyData.Keys. That is
        /// Hashtable order, not the order the resources arrived in.
        /// </summary>
        private Hashtable bodyIndex = new Hashtable();
        /// <summary>
        /// 图片缓存容器
        /// </summary>
        private Hashtable s_images = new Hashtable();

        /// <summary>
        /// Tasks of the initial body load. loadImage stops and clears them before starting a new
        /// batch.
        /// </summary>
        private List<AsyncCacheTask> acts = new List<AsyncCacheTask>();//加载图片的异步任务
        /// <summary>
        /// Thumbnail tasks for the variant buttons of the group now shown. makePreButton stops them
        /// when another group is opened.
        /// </summary>
        private List<AsyncCacheTask> actsPre = new List<AsyncCacheTask>();//加载图片的异步任务
        /// <summary>
        /// Body images that loadImage must have before the preview appears. getDollData appends to
        /// it and BindResources clears it first.
        /// </summary>
        private List<itemEx> md5List = new List<itemEx>();//MD5容器
        /// <summary>
        /// The four resolution checkboxes in the order 540, 600, 720, l2. Each Tag is the size key
        /// used to index the hash tables when saving.
        /// </summary>
        private List<CheckBox> sizeCheck = new List<CheckBox>();
        /// <summary>
        /// Set by BindResources so that the next RefreshMiddle sets panelMiddle's height once from
        /// its row count, then clears it.
        /// </summary>
        private bool isFirst = false;
        /// <summary>
        /// Number of layer slots: highest part group id plus one, from getMaxPic.
        /// </summary>
        private int max = 0;

        /// <summary>
        /// 部件选择面板按钮
        /// </summary>
        private ImageButton[] imgBtns;

        /// <summary>
        /// True from the start of a save until it finishes or fails. While set, picture clicks are
        /// ignored and the save button shows the progress overlay.
        /// </summary>
        public bool isSaving = false;//是否正在保存
        /// <summary>
        /// Hot spot under the mouse, set by pictureBox1_MouseMove: 0 save, 1 left arrow, 2 right
        /// arrow, 3 author name, 4 related link, -1 none.
        /// </summary>
        private int selectBtnIndex = -1;
        /// <summary>
        /// 当前预览是否为POA样式
        /// </summary>
        private bool isOaf = false;

        /// <summary>
        /// 当前选中项
        /// </summary>
        private ItemDoll dollSelect = new ItemDoll();
        /// <summary>
        /// ItemDoll of the group button last clicked. btnPartsMouseLeave_Click compares names with
        /// it to keep that button highlighted.
        /// </summary>
        private ItemDoll dollSelect1 = new ItemDoll();

        #region 保存相关

        /// <summary>
        /// Item whose resources are bound. Its Id goes with every download request, and its Extra
        /// is drawn as the author line.
        /// </summary>
        private MallClassNew.Good good;
        /// <summary>
        /// successCount, errorCount and total count the initial body load. total is the number of
        /// downloads launched, not the number of entries.
        /// </summary>
        private int successCount = 0;
        private int errorCount = 0;
        private int total = 0;
        /// <summary>
        /// Output folder, set in BindResources as the project path plus Graphics\Half\.
        /// </summary>
        private string savePath = "";

        #endregion

        #region 预览相关

        /// <summary>
        /// 当前预览的部件MAP
        /// </summary>
        private ItemDoll[] selectItems;

        /// <summary>
        /// 当前预览的POAF部件MAP
        /// </summary>
        private ItemDoll partItemsOaf;

        #endregion

        #region 进度条相关

        /// <summary>
        /// downTotal, downSuccess and downError track the downloads a save needs. d_value is the
        /// progress width in pixels from getValue.
        /// </summary>
        private int downTotal = 0;
        private int downSuccess = 0;
        private int downError = 0;
        private int d_value = 0;

        #endregion

        #region 布局相关

        /// <summary>
        /// beforeTopMax and beforeMiddleMax hold the last per-row button count. RefreshTop and
        /// RefreshMiddle skip relayout when the new count equals it, so callers zero them to force
        /// a layout.
        /// </summary>
        private int beforeTopMax = 0;
        private int beforeMiddleMax = 0;
        /// <summary>
        /// Id of the group whose variants are listed. Clicking that group button again does
        /// nothing.
        /// </summary>
        private int beforeItemId = 0;
        /// <summary>
        /// btnW and btnH give the size of each variant button, 105x37, which is also the size
        /// thumbnails are scaled to.
        /// </summary>
        private int btnW = 105;
        private int btnH = 37;

        #endregion

        #region 名称相关

        /// <summary>
        /// Last string drawn in pictureBox1_Paint. AuthorName_Click reads it, and it ends as
        /// good.Extra whenever that is drawn.
        /// </summary>
        private string strName = "";
        /// <summary>
        /// colorName and colorNameR are the brushes for the author line and the related link.
        /// MouseMove switches them to OrangeRed while hovered.
        /// </summary>
        private SolidBrush colorName = new SolidBrush(Color.Black);
        private SolidBrush colorNameR = new SolidBrush(Color.Black);
        /// <summary>
        /// size and sizeR are measured text sizes from the last paint. MouseMove hit-tests the
        /// author line against size.
        /// </summary>
        private Size size = default(Size);
        private Size sizeR = default(Size);
        private bool isEnterDown = false;

        #endregion
        #endregion

        /// <summary>
        /// InitializeComponent must run first, because the checkboxes added to sizeCheck and the
        /// panels used later are created there.
        /// </summary>
        public PaperDoll()
        {
            InitializeComponent();

            // Placeholder buffer so pictureBox1_Paint has something to draw before the first
            // bottom paint.
            bufferBitmap = new Bitmap(318, 540);
            bufferGraphics = Graphics.FromImage(bufferBitmap);
            this.sizeCheck.Add(this.chb540);
            this.sizeCheck.Add(this.chb600);
            this.sizeCheck.Add(this.chb720);
            this.sizeCheck.Add(this.chbl2);
            this.imgBtnInit();
        }

        /// <summary>
        /// Builds the three picture-drawn buttons, each given two images. The array index order (0
        /// save, 1 left, 2 right) is what RefreshBottom, MouseMove and pictureBox1_Click rely on.
        /// </summary>
        private void imgBtnInit()
        {
            Image[] PageDown = { Properties.Resources.doll_down1, Properties.Resources.doll_down2 };
            Image[] PageDown_Left = { Properties.Resources.doll_lelft_btn1, Properties.Resources.doll_lelft_btn2 };
            Image[] PageDown_right = { Properties.Resources.doll_right_btn1, Properties.Resources.doll_right_btn2 };

            // Positions are 0,0 here. RefreshBottom sets the real coordinates once panelBottom has
            // its size.
            imgBtns = new ImageButton[]{
                new ImageButton(PageDown,0,0,true,false),
                new ImageButton(PageDown_Left,0,0,true,false),
                new ImageButton(PageDown_right,0,0,true,false)
            };  
        }


        #region Public

        /// <summary>
        /// 资源绑定
        /// </summary>
        public void BindResources(List<MelvoBex.Mall_New.MallClassNew.Resources> resourcesList, MallClassNew.Good gd = null)
        {
            // Ticks the checkbox matching the project screen size even when the method then
            // returns early.
            this.screenSelect();

            good = gd;
            // With no item or no resources the control hides itself and keeps whatever state the
            // last bind left.
            if (good == null || resourcesList == null)
            {
                this.Visible = false; return;
            }
            // Makes the next RefreshMiddle size panelMiddle's height from the new variant rows.
            isFirst = true;                     //进度,切换分辨率,保存用
            savePath = TempVar.Pdata.Project_path + @"\Graphics\Half\";
            this.txtNewName.Text = good.Name;
            this.s_images.Clear();
            this.errorCount = this.successCount = this.total = 0;
            // getDollData appends to md5List, so it must be empty before the parse loop.
            md5List.Clear();

            // Disposing the previous group buttons also removes them from panelTop before new ones
            // are added.
            foreach (Button btn in this.partsChooseBtn)
            {
                btn.Dispose();
            }
            this.partsChooseBtn.Clear();
            this.bodyData.Clear();
            this.bodyIndex.Clear();
            this.partData.Clear();
            colorName = new SolidBrush(Color.Black);

            // Each Extra has the form "group_part\file". For example "3_7\720_05_a.png" gives
            // groupId "3", partId "7" and fileName "720_05_a.png", which getSize and getNameID
            // reduce to size "720" and name "05".
            string[] lines;
            string groupId, partId, partName, fileName;
            foreach (MelvoBex.Mall_New.MallClassNew.Resources mr in resourcesList)
            {
                lines = mr.Extra.Split('\\');
                // Entries without a backslash segment are skipped. Split does not return null, so
                // only the length test takes effect.
                if (lines == null || lines.Length < 2) continue;

                // A first segment without '_' makes the [1] index throw. Nothing in this method
                // catches that.
                groupId = lines[0].Split('_')[0];
                partId = lines[0].Split('_')[1];
                fileName = lines[1];
                // Group "0" entries are bodies. Each distinct name becomes a separate body choice,
                // holding its own size-to-image table.
                if (groupId == "0")//是身体类型
                {
                    string key = this.getNameID(fileName);
                    // getDollData returns the stored object updated, or a new one when none exists
                    // yet. The branch below then adds or replaces the entry.
                    ItemDoll body = getDollData(mr, (ItemDoll)bodyData[key], groupId, partId, fileName, true);
                    if (bodyData[key] == null)
                    {
                        bodyData.Add(key, body);
                    }
                    else bodyData[key] = body;
                }
                else
                {
                    // All other entries are merged per group id into one ItemDoll whose hash maps
                    // name to (size to itemEx).
                    ItemDoll part = getDollData(mr, (ItemDoll)partData[groupId], groupId, partId, fileName);
                    if (partData[groupId] == null) partData.Add(groupId, part);
                    else partData[groupId] = part;
                }
            }
            // Gives each body a numeric position so the arrows can step through them.
            int j = 0;
            foreach (string key in bodyData.Keys)
            {
                bodyIndex.Add(j, key);
                j++;
            }


            // Order matters: makeNameButton sizes the layer arrays from partData, and loadImage
            // needs md5List and those arrays.
            this.makeNameButton();
            this.panelBottom.Refresh();
            this.loadImage();
        }

        /// <summary>
        /// Only ticks a box. Boxes ticked earlier stay ticked, and screen sizes other than the
        /// three listed tick nothing.
        /// </summary>
        private void screenSelect()
        {
            if (TempVar.Pdata.Screen_hash.Width == 960 && TempVar.Pdata.Screen_hash.Height == 540)
                this.chb540.Checked = true;
            else if (TempVar.Pdata.Screen_hash.Width == 1280 && TempVar.Pdata.Screen_hash.Height == 720)
                this.chb720.Checked = true;
            else if (TempVar.Pdata.Screen_hash.Width == 800 && TempVar.Pdata.Screen_hash.Height == 600)
                this.chb600.Checked = true;
        }
        /// <summary>
        /// 文件夹列表里的按钮
        /// </summary>
        private void makeNameButton()
        {
            // Zeroing the layout caches forces RefreshTop and the next RefreshMiddle to lay out
            // again, and returns to the first body.
            beforeItemId = currentBodyIndex = beforeMiddleMax = beforeTopMax = 0;

            List<string> nameList = new List<string>();
            partDollOafId = new List<int>();

            // Slots are indexed by group id. Groups 1, 3 and 20 give max 21, leaving slots 0, 2,
            // 4..19 for the body (id 0) or empty.
            max = this.getMaxPic();
            Button[] btns = new Button[max];
            partImagesDoll = new Image[max];
            this.selectItems = new ItemDoll[max];
            // Buttons are created here for partData only. Bodies are chosen with the arrows, not
            // with a top button.
            foreach (string key in this.partData.Keys)
            {
                ItemDoll item = (ItemDoll)this.partData[key];
                if (item == null) continue;

                Button btn = new Button();
                btn.ForeColor = Color.Black;
                btn.Tag = item;
                btn.Text = item.name;
                btn.Cursor = Cursors.Hand;
                btn.BackColor = Color.White;
                btn.FlatStyle = FlatStyle.Flat;
                btn.FlatAppearance.BorderSize = 0;
                btn.Click += new EventHandler(btnPartsChoose_Click);
                btn.MouseMove += new MouseEventHandler(btnPartsMouseMove_Click);
                btn.MouseLeave += new EventHandler(btnPartsMouseLeave_Click);
                // Storing by id puts the buttons in ascending group order whatever order the
                // Hashtable enumerates them in.
                btns[item.id] = btn;
            }

            for (int i = 0; i < btns.Length; i++)
            {
                // Ids with no group leave null holes, which are skipped.
                if (btns[i] == null) continue;
                this.partsChooseBtn.Add(btns[i]);
                this.panelTop.Controls.Add(btns[i]);
            }
            // beforeTopMax was zeroed above, so this call does lay the new buttons out.
            this.RefreshTop();
        }

        /// <summary>
        /// 加载选择
        /// </summary>
        private void loadImage()
        {
            // Without network access nothing is loaded, and the preview stays as it was.
            if (!TempVar.MallNew.checkWeb()) return;

            // Stops the previous batch so its callbacks do not count toward the new total.
            foreach (AsyncCacheTask act in acts)
            {
                act.stop();
                act.eventSuccess -= new TaskEventHandler(this.actF_eventSuccess);
                act.eventError -= new TaskEventHandler(this.actF_eventError);
            }
            acts.Clear();

            this.total = this.errorCount = this.successCount = 0;
            // total starts at the entry count and drops by one for each cache hit. Five entries
            // with two cached gives total 3, the number of tasks started.
            this.total = this.md5List.Count;
            try
            {
                for (int i = 0; i < this.md5List.Count; i++)
                {
                    itemEx item = md5List[i];
                    string md5 = item.Tag.ToString();
                    // Cached images are decoded straight into s_images under their md5 and need no
                    // task.
                    if (TempVar.Cache.Cache_Exits(md5))
                    {
                        this.s_images[md5] = TempVar.Cache.Get_Image(md5);
                        this.total--;
                    }
                    else
                    {
                        // Each missing image gets one task tagged with its md5 string. The md5
                        // becomes the s_images key in the callback.
                        AsyncCacheTask actF = new AsyncCacheTask();
                        actF.Tag = md5;
                        actF.eventSuccess += new TaskEventHandler(this.act_eventSuccessFirst);
                        actF.eventError += new TaskEventHandler(this.act_eventErrorFirst);
                        actF.load(TempVar.uInfo.SessionId, item.Tag.ToString(), (uint)this.good.Id, item.Name);
                        acts.Add(actF);
                    }
                }
                // When every image was cached, no callback will come, so the finishing steps run
                // here.
                if (this.total == 0)
                {
                    // The order is: set the body layer, reset all part layers to none, open the
                    // first group's variants, then lay out the middle panel.
                    this.showBody();
                    if (this.partsChooseBtn != null && this.partsChooseBtn.Count > 0)
                    {
                        this.initSelect();
                        this.btnPartsChoose_Click(this.partsChooseBtn[0], null);
                        this.RefreshMiddle();
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Called when one body image download succeeds. It stores the bytes in the persistent
        /// cache and the decoded bitmap in memory.
        /// </summary>
        private void act_eventSuccessFirst(TaskEvent t)
        {
            string md5 = t.Task.Tag.ToString();
            if (!TempVar.Cache.Cache_Exits(md5))
                TempVar.Cache.Add_Image(md5, ((TaskEventFetchurlRaw)t).content);
            this.s_images[t.Task.Tag] = ImageClass.BytesToBitmap(((TaskEventFetchurlRaw)t).content);
            // A stopped task still leaves its image in s_images but does not count toward the
            // current batch.
            if (t.Task.Stop) return;
            this.successCount++;
            // The last success or error to arrive runs the same finishing sequence as loadImage's
            // cached path.
            if (successCount + errorCount >= this.total)
            {
                this.showBody();
                if (this.partsChooseBtn != null && this.partsChooseBtn.Count > 0)
                {
                    this.initSelect();
                    this.btnPartsChoose_Click(this.partsChooseBtn[0], null);
                    this.RefreshMiddle();
                }
            }
        }

        /// <summary>
        /// A failed body image leaves no s_images entry. It still counts, so the preview appears
        /// once all tasks report.
        /// </summary>
        private void act_eventErrorFirst(TaskEvent t)
        {
            if (t.Task.Stop) return;
            this.errorCount++;
            if (successCount + errorCount >= this.total)
            {
                this.showBody();
                if (this.partsChooseBtn != null && this.partsChooseBtn.Count > 0)
                {
                    this.initSelect();
                    this.btnPartsChoose_Click(this.partsChooseBtn[0], null);
                    this.RefreshMiddle();
                }
            }
        }

        /// <summary>
        /// Skipped when there are no part groups, so the body then stays undrawn.
        /// </summary>
        private void showBody()
        {
            if (this.partsChooseBtn != null && this.partsChooseBtn.Count > 0)
            {
                this.updateBody();
            }
        }
        #endregion

        #region Update

        /// <summary>
        /// Public entry for relayout after the parent changes this control's size.
        /// </summary>
        public void updateLocation()
        {
            this.RefreshTop();
            this.RefreshMiddle();
        }

        /// <summary>
        /// Puts the current body's image into its layer slot and updates the arrow visibility.
        /// </summary>
        private void updateBody()
        {
            if (bodyIndex.Count > 0)
            {
                // The left arrow is shown only above index 0, and the right arrow only below the
                // last body.
                imgBtns[1].isVisible = (currentBodyIndex > 0);
                imgBtns[2].isVisible = (currentBodyIndex < bodyIndex.Count - 1);
            }
            // Size key for the screen height. A 1280x720 screen gives "720", and portrait 540x960
            // uses the width, "540".
            string scHeight = TempVar.Pdata.Screen_hash.Height + "";
            if (TempVar.Pdata.Screen_hash.Width == 540 && TempVar.Pdata.Screen_hash.Height == 960)
            {
                scHeight = TempVar.Pdata.Screen_hash.Width + "";
            }

            if (this.bodyIndex == null || this.bodyIndex.Count == 0) return;
            // The Hashtable yields null for a position with no body, and then the shown body is
            // left unchanged.
            if (this.bodyIndex[this.currentBodyIndex] == null) return;
            ItemDoll body = (ItemDoll)this.bodyData[this.bodyIndex[currentBodyIndex]];
            // Body id is 0 (from group "0"), so it occupies slot 0 and is painted beneath every
            // part.
            this.selectItems[body.id] = body;
            this.partImagesDoll[body.id] = (Image)s_images[((itemEx)body.hash[scHeight]).Tag.ToString()];

            // Repositions the bottom panel and its buttons, then repaints it.
            RefreshBottom();
        }

        /// <summary>
        /// Sets every part group to "none": an ItemDoll with empty name and null hash, the same
        /// shape as the tag of the blank button in makePreButton.
        /// </summary>
        private void initSelect()
        {
            if (this.partImagesDoll == null) return;
            this.updateBody();
            string scHeight = TempVar.Pdata.Screen_hash.Height + "";
            // Groups whose hash has no keys are not touched by the inner loop and keep their
            // previous selection.
            for (int i = 0; i < this.partsChooseBtn.Count; i++)
            {
                ItemDoll item = (ItemDoll)this.partsChooseBtn[i].Tag;
                foreach (string key in item.hash.Keys)
                {
                    ItemDoll part = new ItemDoll();
                    part.id = item.id;
                    part.name = "";
                    part.hash = null;
                    this.selectItems[item.id] = part;
                    if (part.hash == null)
                    {
                        // part.hash was just set to null, so every reset group's layer is cleared.
                        this.partImagesDoll[part.id] = null;
                    }
                }
            }
        }

        #endregion

        #region 上部按钮 & 预览方法
        /// <summary>
        /// 点击上部按钮,生成预览相关按钮
        /// </summary>
        private void btnPartsChoose_Click(object sender, EventArgs e)
        {
            // Zeroed before the early return so the next RefreshMiddle always relays the variant
            // buttons.
            beforeMiddleMax = 0;//为了能使预览按钮正确布局
            partItemsOaf = new ItemDoll();
            ItemDoll item1 = (ItemDoll)((Button)sender).Tag;
            // Updated before the same-group check, so the mouse-leave handler keeps this button
            // highlighted in either case.
            dollSelect1 = (ItemDoll)((Button)sender).Tag;
            // Clicking the group already shown does nothing further.
            if (beforeItemId == item1.id) return;
            beforeItemId = item1.id;
            // Clears every group button's highlight before marking the clicked one in the dark
            // blue-grey used for hover.
            foreach (Button eb in partsChooseBtn)
            {
                eb.BackColor = Color.White;
                eb.ForeColor = Color.Black;
            }

            ((Button)sender).BackColor = Color.FromArgb(68, 81, 97);
            ((Button)sender).ForeColor = Color.White;
            makePreButton(item1);
        }

        /// <summary>
        /// Hover highlight. The leave handler removes it unless this is the selected group.
        /// </summary>
        private void btnPartsMouseMove_Click(object sender, EventArgs e)
        {
            ((Button)sender).BackColor = Color.FromArgb(68, 81, 97);
            ((Button)sender).ForeColor = Color.White;
        }

        private void btnPartsMouseLeave_Click(object sender, EventArgs e)
        {
            // Compared by name, so another group with the same name also stays highlighted.
            ItemDoll item1 = (ItemDoll)((Button)sender).Tag;
            if (item1.name != dollSelect1.name)
            {
                ((Button)sender).BackColor = Color.White;
                ((Button)sender).ForeColor = Color.Black;
            }
        }

        //生成预览相关按钮,立绘部件对应的按钮
        private void makePreButton(ItemDoll item)
        {
            // Lists one button per variant of the group, then a final "none" button, and starts
            // thumbnail downloads for those not in the cache.
            List<string> sizelist = new List<string>();
            string tValue = "";
            // Keys are variant ids and are ordered by their integer value when sorted below.
            // The keys themselves are kept, so "05" still finds item.hash["05"].
            foreach (string size in item.hash.Keys)
            {
                sizelist.Add(size);
            }
            // Never true: sizelist is created above.
            if (sizelist == null) return;

            // Exchange sort by integer value. "10", "02", "05" become "02", "05", "10"; with two
            // or fewer keys the Hashtable order is kept. A non-numeric key makes Convert.ToInt32
            // throw here, outside the try.
            if (sizelist.Count > 2)
            {
                for (int j = 0; j < sizelist.Count; j++)
                {
                    for (int i = j + 1; i < sizelist.Count; i++)
                    {
                        if (Convert.ToInt32(sizelist[j]) > Convert.ToInt32(sizelist[i]))//不符合则两数相互交换。
                        {
                            tValue = sizelist[j];
                            sizelist[j] = sizelist[i];
                            sizelist[i] = tValue;
                        }
                    }
                }
            }

            // The old variant buttons are dropped from the list and from the panel before the new
            // ones are built.
            this.choseBtnlist.Clear();
            panelMiddle.Controls.Clear();

            // Stops the thumbnail downloads of the previous group so they do not draw onto buttons
            // that were removed.
            foreach (AsyncCacheTask actP in actsPre)
            {
                actP.stop();
                actP.eventSuccess -= new TaskEventHandler(this.actF_eventSuccess);
                actP.eventError -= new TaskEventHandler(this.actF_eventError);
            }
            actsPre.Clear();

            // Without network access the panel stays empty, without even the "none" button.
            if (!TempVar.MallNew.checkWeb()) return;
            try
            {
                for (int i = 0; i < sizelist.Count; i++)
                {
                    string scHeight = sizelist[i];
                    Button nbtn = new Button();
                    // Each variant's table maps size keys such as "540" and "720", plus "f_small"
                    // for its thumbnail, to an itemEx.
                    Hashtable ht = (Hashtable)item.hash[scHeight];
                    if (ht != null)
                    {
                        {
                            ItemDoll data = new ItemDoll();
                            data.id = item.id;
                            // The variant id becomes the name. Selection, border colours and hover
                            // all compare this name.
                            data.name = scHeight;
                            data.hash = ht;
                            nbtn.Tag = data;
                            nbtn.Width = this.btnW;
                            nbtn.Height = this.btnH;
                            nbtn.FlatStyle = FlatStyle.Flat;
                            // The variant selected now in this group gets a thicker BurlyWood
                            // border, and the others get a thin grey one.
                            nbtn.FlatAppearance.BorderSize = (selectItems[item.id] != null && selectItems[item.id].name == scHeight) ? 2 : 1;
                            nbtn.FlatAppearance.BorderColor = (selectItems[item.id] != null && selectItems[item.id].name == scHeight) ? Color.BurlyWood : Color.LightGray;
                            nbtn.FlatAppearance.MouseDownBackColor = Color.Blue;
                            nbtn.FlatAppearance.MouseOverBackColor = Color.White;
                            nbtn.Cursor = System.Windows.Forms.Cursors.Hand;
                            nbtn.Click += new EventHandler(btnParts_Click);
                            nbtn.MouseMove += new MouseEventHandler(btnPartsMouse_Click);
                            nbtn.MouseLeave += new EventHandler(btnPrePartsMouseLeave_Click);
                            choseBtnlist.Add(nbtn);
                            panelMiddle.Controls.Add(nbtn);

                            // The thumbnail is looked up in the persistent cache by the md5 in the
                            // "f_small" entry.
                            Image img = TempVar.Cache.Get_Image(((itemEx)ht["f_small"]).Tag.ToString());
                            if (img == null)//加载图片
                            {
                                // Shows the loading image until actF_eventSuccess replaces it with
                                // the downloaded thumbnail.
                                nbtn.BackgroundImage = MelvoBex.Properties.Resources.part_loading;
                                AsyncCacheTask actP = new AsyncCacheTask();
                                itemEx ei = (itemEx)ht["f_small"];
                                // The tag carries everything the callback needs: the itemEx, the
                                // group, the variant id and the button to paint.
                                actP.Tag = new object[] { ei, item, scHeight, nbtn };
                                actP.eventSuccess += new TaskEventHandler(this.actF_eventSuccess);
                                actP.eventError += new TaskEventHandler(this.actF_eventError);
                                actP.load(TempVar.uInfo.SessionId, ei.Tag.ToString(), (uint)this.good.Id, ei.Name);
                                actsPre.Add(actP);
                            }
                            else
                            {
                                // Cached thumbnails are scaled to the button size at once.
                                Bitmap bit1 = new Bitmap(img, new Size(105, 37));
                                nbtn.BackgroundImage = bit1;
                            }
                        }
                    }
                }
            }
            catch { }

            // The last button selects "none". Its null hash makes btnParts_Click clear the group's
            // layer.
            Button nnBtn = new Button();
            nnBtn.BackgroundImage = MelvoBex.Properties.Resources.part_null;
            ItemDoll item1 = new ItemDoll();
            item1.id = item.id;
            item1.name = "";
            item1.hash = null;
            nnBtn.Tag = item1;
            nnBtn.Width = this.btnW;
            nnBtn.Height = this.btnH;
            nnBtn.FlatStyle = FlatStyle.Flat;
            nnBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            // Marked as selected when the group's current selection has an empty name, which is
            // the state initSelect sets.
            nnBtn.FlatAppearance.BorderSize = (selectItems[item.id] != null && selectItems[item.id].name == "") ? 2 : 1;
            nnBtn.FlatAppearance.BorderColor = (selectItems[item.id] != null && selectItems[item.id].name == "") ? Color.BurlyWood : Color.LightGray;
            nnBtn.FlatAppearance.MouseDownBackColor = Color.Blue;
            nnBtn.FlatAppearance.MouseOverBackColor = Color.White;
            nnBtn.Click += new EventHandler(btnParts_Click);
            nnBtn.MouseMove += new MouseEventHandler(btnPartsMouse_Click);
            nnBtn.MouseLeave += new EventHandler(btnPrePartsMouseLeave_Click);
            choseBtnlist.Add(nnBtn);
            panelMiddle.Controls.Add(nnBtn);

            // The caller zeroed beforeMiddleMax, so this lays out the new buttons.
            RefreshMiddle();
        }

        /// <summary>
        /// Called when a thumbnail download succeeds. It decodes the bytes, keeps them in memory
        /// and in the cache, and paints them onto the button from the tag.
        /// </summary>
        private void actF_eventSuccess(TaskEvent t)
        {

            Object[] os = (Object[])t.Task.Tag;
            // The tag must be the four-element array built in makePreButton. Other tags are
            // ignored.
            if (os == null || os.Length < 3) return;

            itemEx ei = (itemEx)os[0];
            ItemDoll item = (ItemDoll)os[1];
            string s = os[2].ToString();
            Button b = (Button)os[3];

            s_images[ei.Tag] = ImageClass.BytesToBitmap(((TaskEventFetchurlRaw)t).content);
            TempVar.Cache.Add_Image(ei.Tag.ToString(), ((TaskEventFetchurlRaw)t).content);
            // Scaled to btnW x btnH, the same as thumbnails that were already cached.
            Bitmap bit1 = new Bitmap((Image)s_images[ei.Tag], new Size(btnW, btnH));
            b.BackgroundImage = bit1;
            b.Refresh();
        }

        /// <summary>
        /// A failed thumbnail leaves the loading image on its button.
        /// </summary>
        private void actF_eventError(TaskEvent t)
        {


        }


        //生成预览按钮,点击后对预览相应处理
        private void btnParts_Click(object sender, EventArgs e)
        {
            if (!TempVar.MallNew.checkWeb()) return;

            try
            {

                ItemDoll item = (ItemDoll)((Button)sender).Tag;
                dollSelect = (ItemDoll)((Button)sender).Tag;

                // Returns when this exact ItemDoll is already selected. Rebuilt buttons carry new
                // objects, so the same variant after reopening the group goes through again.
                if (this.selectItems == null || this.selectItems.Length == 0 || this.selectItems[item.id] == item) return;
                // Border colour is set by name, so the BurlyWood mark moves to the clicked
                // variant.
                for (int i = 0; i < choseBtnlist.Count; i++)
                {
                    choseBtnlist[i].FlatAppearance.BorderColor = (((ItemDoll)choseBtnlist[i].Tag).name == item.name) ? Color.BurlyWood : Color.LightGray;
                }
                string scHeight = TempVar.Pdata.Screen_hash.Height + "";
                // Any portrait screen uses the "540" images.
                if (TempVar.Pdata.Screen_hash.Height > TempVar.Pdata.Screen_hash.Width) scHeight = "540";


                // The selection is recorded before the image arrives, so a save started meanwhile
                // already includes this variant.
                this.selectItems[item.id] = item;
                // The "none" button: clear the layer and repaint without loading anything.
                if (item.hash == null)
                {
                    this.partImagesDoll[item.id] = null;
                    this.panelBottom.Refresh();
                    return;
                }
                // Variants lacking the current height fall back to "540". A 720 screen with only
                // "540" and "f_small" entries therefore shows the 540 image.
                if (item.hash[scHeight] == null) scHeight = "540";
                itemEx fde = (itemEx)item.hash[scHeight];
                // Images already decoded in this session are reused without a download.
                Image img = (Image)s_images[fde.Tag.ToString()];
                if (img == null)
                {
                    // Until the download finishes, the layer keeps its previous image. The tag
                    // carries the md5 and the slot to fill.
                    AsyncCacheTask act = new AsyncCacheTask();
                    act.Tag = new object[] { fde.Tag.ToString(), item.id };
                    act.eventSuccess += new TaskEventHandler(this.actBig_eventSuccess);
                    act.eventError += new TaskEventHandler(this.actBig_eventError);
                    act.load(TempVar.uInfo.SessionId, fde.Tag.ToString(), (uint)this.good.Id, fde.Name);
                }
                else
                {
                    partImagesDoll[item.id] = img;
                    this.panelBottom.Refresh();
                }
            }
            catch { }

        }

        /// <summary>
        /// Hover marks every variant button with the same name as the one under the mouse.
        /// </summary>
        private void btnPartsMouse_Click(object sender, EventArgs e)
        {
            ItemDoll item = (ItemDoll)((Button)sender).Tag;
            for (int i = 0; i < choseBtnlist.Count; i++)
            {
                if (((ItemDoll)choseBtnlist[i].Tag).name == item.name)
                    choseBtnlist[i].FlatAppearance.BorderColor = Color.BurlyWood;
            }
        }

        /// <summary>
        /// On leave, the grey border comes back except on the variant whose name matches the last
        /// one clicked.
        /// </summary>
        private void btnPrePartsMouseLeave_Click(object sender, EventArgs e)
        {
            ItemDoll item = (ItemDoll)((Button)sender).Tag;
            for (int i = 0; i < choseBtnlist.Count; i++)
            {
                if (((ItemDoll)choseBtnlist[i].Tag).name == item.name && ((ItemDoll)choseBtnlist[i].Tag).name != dollSelect.name)
                    choseBtnlist[i].FlatAppearance.BorderColor = Color.LightGray;
            }
        }

        /// <summary>
        /// Called when a full variant image download succeeds. It decodes it into s_images, stores
        /// the bytes in the cache, fills the group's slot from the tag and repaints the preview.
        /// </summary>
        private void actBig_eventSuccess(TaskEvent t)
        {
            Object[] os = (Object[])t.Task.Tag;
            if (os == null || os.Length < 1) return;

            string md5 = os[0].ToString();
            int id = Convert.ToInt32(os[1].ToString());

            this.s_images[md5] = ImageClass.BytesToBitmap(((TaskEventFetchurlRaw)t).content);
            TempVar.Cache.Add_Image(md5, ((TaskEventFetchurlRaw)t).content);

            this.partImagesDoll[id] = (Image)this.s_images[md5];
            this.panelBottom.Refresh();
        }

        private void actBig_eventError(TaskEvent t)
        {

        }
        #endregion

        #region 图片徽标 & 按钮->方法
        //事件
        private void pictureBox1_Click(object sender, EventArgs e)
        {
            // All picture actions are ignored during a save.
            if (isSaving) return;
            if (selectBtnIndex == 0)
            {
                btnOkDowm();
            }
            else if (selectBtnIndex == 1)
            {
                btnLeftClick();
            }
            else if (selectBtnIndex == 2)
            {
                btnRightClick();
            }
            else if (selectBtnIndex == 3)//舞台装置商品名称
            {
                this.AuthorName_Click(null, null);
            }
            else if (selectBtnIndex == 4 && TempVar.NewMallForm.function.isRelate)
            {
                this.lab_Relate_Click(null, null);
            }
            
            
        }

        /// <summary>
        /// Hit-tests the drawn buttons first and then the text areas, and records the result in
        /// selectBtnIndex for the click handler.
        /// </summary>
        private void pictureBox1_MouseMove(object sender, MouseEventArgs e)
        {
            for (int i = 0; i < 3; i++)
            {
                // The first drawn button reporting the mouse inside wins, and the text checks are
                // skipped.
                if (imgBtns[i].moveIn(e))
                {
                    // The body tooltip is shown only for a visible arrow and only when the hot
                    // spot changes to it.
                    if (i != 0 && i != selectBtnIndex && imgBtns[i].isVisible)
                    {
                        toolTipMsg.Show("点击切换身体", pictureBox1);
                    }
                    pictureBox1.Cursor = Cursors.Hand;
                        selectBtnIndex = i;
                        pictureBox1.Refresh();
                    return;
                }
            }

            // The author line is drawn at (10,8). Its hit box uses the size measured at the last
            // paint, so the box is empty until the text has been drawn once.
            if (e.X > 10 && e.X < (size.Width + 10) && e.Y > 6 && e.Y < (size.Height + 6))
            {
                selectBtnIndex = 3;
                colorName = new SolidBrush(Color.OrangeRed);

                pictureBox1.Cursor = Cursors.Hand;
                pictureBox1.Refresh();
            }
            else if (e.X > 188 && e.X < 241 && e.Y > 8 && e.Y < 20)
            {
                selectBtnIndex = 4;
                colorNameR = new SolidBrush(Color.OrangeRed);

                pictureBox1.Cursor = Cursors.Hand;
                pictureBox1.Refresh();
            }
            else
            {
                colorName = new SolidBrush(Color.Black);
                colorNameR = new SolidBrush(Color.Black);

                pictureBox1.Cursor = Cursors.Default;
                toolTipMsg.Hide(pictureBox1);

                selectBtnIndex = -1;
                pictureBox1.Refresh();
            }
        }

        /// <summary>
        /// Resets every drawn button and the hot spot, so a click after re-entering acts only on
        /// what MouseMove finds next.
        /// </summary>
        private void pictureBox1_MouseLeave(object sender, EventArgs e)
        {
            foreach (ImageButton ib in imgBtns)
            {
                ib.moveOff();
            }
            toolTipMsg.Hide(pictureBox1);
            selectBtnIndex = -1;
            pictureBox1.Refresh();
        }

        //左箭头点击时候,部位基排号变小,底部预览图相应改变
        private void btnLeftClick()
        {
            currentBodyIndex--;
            updateBody();
        }

        private void btnRightClick()
        {
            currentBodyIndex++;
            updateBody();
        }

        //生成图片到Project_Path\Graphics\Half
        private void btnOkDowm()
        {
            // At least one size must be ticked.
            if (!chb540.Checked && !chb720.Checked && !chb600.Checked && !chbl2.Checked)
            {
                MessageBox.Show("没有勾选分辨率，请勾选！ T_T", "提示");
                return;
            }
            if (!TempVar.MallNew.checkWeb()) return;
            try
            {
                // Sets isSaving and disables the panels before any download starts. Both are
                // undone on error or at the end of savePic.
                this.isSaving = true;
                setEnabled(false);

                List<itemEx> fList = new List<itemEx>();

                this.downSuccess = this.downTotal = this.downError = 0;
                string hash;
                // For each ticked size key, takes that size's itemEx from every selected layer.
                // Layers set to "none", or lacking that size, contribute nothing.
                foreach (CheckBox cb in sizeCheck)
                {
                    hash = cb.Tag.ToString();
                    if (!cb.Checked) continue;
                    for (int i = 0; i < selectItems.Length; i++)
                    {
                        if (selectItems[i] == null || selectItems[i].hash == null || selectItems[i].hash[hash] == null) continue;
                        fList.Add((itemEx)selectItems[i].hash[hash]);
                    }
                }


                // downTotal drops for each image already in s_images. Four entries with three in
                // memory leaves 1, and only that one task is started.
                this.downTotal = fList.Count;
                for (int i = 0; i < fList.Count; i++)
                {
                    AsyncCacheTask act = new AsyncCacheTask();
                    itemEx fd = fList[i];
                    if (this.s_images[fd.Tag.ToString()] != null)
                    {
                        downTotal--;
                        continue;
                    }
                    act.Tag = fd.Tag.ToString();
                    act.eventSuccess += new TaskEventHandler(this.act_down_eventSuccess);
                    act.eventError += new TaskEventHandler(this.act_down_eventError);
                    act.load(TempVar.uInfo.SessionId, fd.Tag.ToString(), (uint)this.good.Id, fd.Name);
                }
                // With everything already in memory there are no callbacks, so saving happens now.
                if (downTotal == 0)
                {
                    savePic();
                }
            }
            catch
            {
                MessageBox.Show("网络异常，生成立绘失败！ T_T", "提示");
                setEnabled(true);
                isSaving = false;
            }
        }

        /// <summary>
        /// Called when one image a save needs has downloaded. It keeps the bitmap and the cache
        /// copy, moves the progress bar, and checks whether the save can go on.
        /// </summary>
        private void act_down_eventSuccess(TaskEvent t)
        {
            this.s_images[t.Task.Tag.ToString()] = ImageClass.BytesToBitmap(((TaskEventFetchurlRaw)t).content);
            TempVar.Cache.Add_Image(t.Task.Tag.ToString(), ((TaskEventFetchurlRaw)t).content);
            this.downSuccess++;
            this.refreshPro(this.getValue());
            this.getResult();
        }

        private void act_down_eventError(TaskEvent t)
        {
            this.downError++;
            this.refreshPro(this.getValue());
            this.getResult();
        }

        /// <summary>
        /// Runs on each completion. Once every started download has reported, any error cancels the
        /// save; otherwise the files are written.
        /// </summary>
        private void getResult()
        {
            if (this.downSuccess + this.downError >= this.downTotal)
            {
                if (this.downError > 0)
                {
                    MessageBox.Show("网络异常，生成立绘失败！T_T", "提示");
                    setEnabled(true);
                    isSaving = false;
                }
                else
                {
                    savePic();
                }
            }
        }

        /// <summary>
        /// Delegate used to call refreshPro again on the UI thread.
        /// </summary>
        private delegate void Flush(int value);
        /// <summary>
        /// The value is not used. The repaint reads d_value, which getValue has already set.
        /// </summary>
        public void refreshPro(int value)
        {
            if (this.pictureBox1.InvokeRequired)
            {
                // Callbacks may arrive off the UI thread, so the call is sent back through Invoke
                // before touching the control.
                this.pictureBox1.Invoke(new Flush(this.refreshPro), value);
            }
            else
            {
                pictureBox1.Refresh();
            }
        }

        /// <summary>
        /// Progress as pixels of the save button's width. 3 of 4 done with a 120-pixel button gives
        /// 0.75 * 120 = 90.
        /// </summary>
        private int getValue()
        {
            int n = (int)(((float)(this.downSuccess + this.downError) / (float)this.downTotal) * this.imgBtns[0].getRect().Width);
            d_value = n;
            return (n < 0 ? 0 : n);
        }

        /// <summary>
        /// Writes one composite per ticked size, reports the result, and updates the item's
        /// download counts.
        /// </summary>
        private void savePic()
        {
            FileClass.BulidDir(savePath);

            int idx = 0;
            bool t = false;
            string path = "";
            int checkedCount = 0;
            foreach (CheckBox cb in sizeCheck)
            {
                if (!cb.Checked) continue;
                checkedCount++;
                t = true;
                idx++;
                string size = cb.Tag.ToString();


                FileClass.BulidDir(savePath);

                // File name is the text box name plus "_" plus the size key. getNewNamePath gets
                // this as the wanted path.
                path = FileClass.getNewNamePath(savePath + txtNewName.Text + "_" + size + ".png");
                Bitmap img = MakePicAtSize(size);
                // A size whose layer 20 image is missing produces no bitmap, and savePic ends
                // here.
                if (img == null) return;
                ImageClass.SaveImagePng(img, path);
            }
            // Only reached when no box is ticked. A "540" image is written instead.
            if (!t)
            {
                string size = "540";
                FileClass.BulidDir(savePath);

                path = FileClass.getNewNamePath(savePath + txtNewName.Text + "_" + size + ".png");
                Bitmap img = MakePicAtSize(size);
                if (img == null) return;
                ImageClass.SaveImagePng(img, path);

            }
            // Several sizes are announced by the base name, and a single one by the file name
            // actually written.
            if (checkedCount > 1)
            {
                MessageBox.Show("生成立绘【" + txtNewName.Text + "】相关尺寸图片成功！>_<", "提示");
            }
            else
            {
                MessageBox.Show("生成立绘【" + FileClass.getFileNameEx(path) + "】成功！>_<", "提示");
            }

            // The resource id reported is the current body's entry at the screen's size key,
            // chosen as in updateBody and converted through its string form.
            ItemDoll doll = (ItemDoll)this.bodyData[this.bodyIndex[currentBodyIndex]];



            string scHeight = TempVar.Pdata.Screen_hash.Height + "";
            if (TempVar.Pdata.Screen_hash.Width == 540 && TempVar.Pdata.Screen_hash.Height == 960)
            {
                scHeight = TempVar.Pdata.Screen_hash.Width + "";
            }

            int str_resource_id = Convert.ToInt32(doll.hash[scHeight].ToString());
            TempVar.MallNew.updateGoodDown(good.Id);
            TempVar.MallNew.updateResDownCount(str_resource_id);

            // Controls are unlocked before the final prompt.
            setEnabled(true);
            isSaving = false;



            // Bodies whose name contains any of these three words get an OK/Cancel prompt.
            if (doll.name.Contains("说话") || doll.name.Contains("眨眼") || doll.name.Contains("oaf"))
            {
                string msg = "亲,\"" + txtNewName.Text + "-" + doll.name + "\"生成动态图片吗？";
                if (DialogResult.OK == MessageBox.Show(msg, "提示", MessageBoxButtons.OKCancel))
                {

                }
            }
        }

        /// <summary>
        /// Locks or unlocks the parent's goods list and the three upper panels. panelBottom stays
        /// enabled so the progress paints, and isSaving blocks picture clicks instead.
        /// </summary>
        private void setEnabled(bool isEnabled)
        {
            if (TempVar.NewMallForm != null) TempVar.NewMallForm.pGoods_New1.Enabled = isEnabled;
            panelName.Enabled = isEnabled;
            panelTop.Enabled = isEnabled;
            panelMiddle.Enabled = isEnabled;
        }

        #endregion

        #region 布局相关


        /// <summary>
        /// Lays the group buttons out left to right in rows under panelName, 6 pixels apart. Each
        /// width is the text length times one measured CJK character plus 16.
        /// </summary>
        private void RefreshTop()//按照高度,刷新部件按钮的排序
        {
            int lwidth = 10;//左右间距
            bool isAddValue = false;
            panelTop.Location = new Point(lwidth, panelName.Height);
            panelTop.Width = this.Width - lwidth * 2;

            // Estimated buttons per row, about 53 pixels each. A 257-pixel panel gives 4. Layout
            // is skipped when this count has not changed.
            int max = panelTop.Width / 53;
            if (max == 0) max = 1;

            if (beforeTopMax == max) return;
            beforeTopMax = max;

            SizeF actSize = panelTop.CreateGraphics().MeasureString("橙", new Font("宋体", 9F));
            int posX = 3, posY = 10;

            // The cache is updated before this check, so a later call with no buttons and the same
            // width still returns early.
            if (this.partsChooseBtn == null || this.partsChooseBtn.Count == 0) return;
            partsChooseBtn[0].Width = partsChooseBtn[0].Text.Length * (int)actSize.Width + 16;
            partsChooseBtn[0].Location = new Point(posX, posY);

            // i is one more than the index being placed. i % max == 1 starts a new row, so with
            // max 4 the buttons at indexes 4 and 8 begin rows.
            for (int i = 2; i < this.partsChooseBtn.Count + 1; i++)
            {
                if (i % max == 1 || (i > max && i % max == i))
                {
                    posX = 3;
                    posY = partsChooseBtn[i - 2].Location.Y + 20 + 6;
                }
                else
                {
                    posX = partsChooseBtn[i - 2].Location.X + partsChooseBtn[i - 2].Width + 6;
                    if (isAddValue)
                    {
                        isAddValue = false;
                        max++;
                    }
                }
                this.partsChooseBtn[i - 1].Width = this.partsChooseBtn[i - 1].Text.Length * (int)actSize.Width + 16;
                // A button that would cross the right edge wraps early. max is lowered so the
                // modulo rule stays aligned, and it is raised back on the next button placed in
                // the same row.
                if (posX + partsChooseBtn[i - 1].Width > panelTop.Width)
                {
                    posX = 3;
                    posY = partsChooseBtn[i - 2].Location.Y + 20 + 6;
                    max--;
                    isAddValue = true;
                }
                partsChooseBtn[i - 1].Location = new Point(posX, posY);
            }

            // Height ends 23 pixels below the last row's top: the 20-pixel row plus a 3-pixel
            // margin.
            this.panelTop.Height = posY + 20 + 3;

            panelTop.Refresh();
        }

        /// <summary>
        /// Places panelMiddle under panelTop and lays its variant buttons out in a grid. It skips
        /// the work when the per-row count equals the cached one.
        /// </summary>
        private void RefreshMiddle()
        {
            panelTop.Focus();
            int lwidth = 14;//左右间距
            panelMiddle.Location = new Point(lwidth, panelTop.Location.Y + panelTop.Height + 10);
            panelMiddle.Width = this.Width - lwidth * 2 + 1;


            // Columns are the width over 110 (button plus gap). A 277-wide control gives 250 / 110
            // = 2.
            int n = panelMiddle.Width / (this.btnW + 5);

            if (beforeMiddleMax == n) return;
            beforeMiddleMax = n;

            int posX = 17, posY = 3;

            if (n != 0)
            {
                #region 布局

                // With n = 2, buttons go to (17,6), (127,6), then (17,48): each new row is btnH +
                // 5 = 42 lower.
                for (int i = 1; i < choseBtnlist.Count + 1; i++)
                {
                    if (i % n == 1 || (i > n && i % n == i) || i == 1)
                    {
                        posX = 17;
                        posY = posY + this.btnH + 5;
                        if (i == 1) posY = 6;
                    }
                    else
                    {
                        posX = posX + this.btnW + 5;
                    }
                    choseBtnlist[i - 1].Width = this.btnW;
                    choseBtnlist[i - 1].Height = this.btnH;
                    choseBtnlist[i - 1].Location = new Point(posX, posY);
                }
                // Row count, rounded up. Five buttons at two per row give 3.
                int j = (int)Math.Ceiling((choseBtnlist.Count / (n * 1.0F)));
                if (isFirst)
                {
                    // Only on the first layout after a bind: height shows at most three rows. Five
                    // rows give 6 + 3 * 42 = 132.
                    panelMiddle.Height = 6 + (j > 3 ? 3 : j) * (this.btnH + 5);
                    isFirst = false;
                }
                // Tag is the height panelMiddle_Paint uses for its rounded outline. It stays the
                // panel height when the rows fill it, and shrinks to the rows' height when they do
                // not.
                if ((panelMiddle.Height - 6) / (this.btnH + 5) <= j)
                {
                    panelMiddle.Tag = panelMiddle.Height;
                }
                else
                {
                    panelMiddle.Tag = (6 + j * (this.btnH + 5));
                }

                #endregion

                // The bottom panel depends on panelMiddle's final size, so it is placed after it.
                this.RefreshBottom();
            }
        }

        /// <summary>
        /// Fills the rest of the control under panelMiddle and places the drawn buttons on it.
        /// </summary>
        private void RefreshBottom()
        {
            int lwidth = 1;//左右间距
            {
                panelBottom.Location = new Point(lwidth, panelMiddle.Location.Y + panelMiddle.Height + 2);
            }
            panelBottom.Width = this.Width;
            // Height is what remains after the three upper panels and 10 pixels.
            panelBottom.Height = this.Height - panelName.Height - panelTop.Height - panelMiddle.Height - 10;
            Rectangle rec = imgBtns[0].getRect();

            // Save button centred, 10 pixels above the bottom. The combo box sits just above and
            // right of it.
            imgBtns[0].setXY((panelBottom.Width - rec.Width) / 2, panelBottom.Height - rec.Height - 10);
            comb.Location = new Point((panelBottom.Width - rec.Width) / 2 + 75, panelBottom.Height - rec.Height-comb.Height-18);
            rec = imgBtns[1].getRect();
            // Arrows at the left and right edges, vertically centred.
            imgBtns[1].setXY(0, (panelBottom.Height - rec.Height) / 2); 
            rec = imgBtns[2].getRect();
            imgBtns[2].setXY(panelBottom.Width - rec.Width, (panelBottom.Height - rec.Height) / 2);


            panelBottom.Refresh();
        }
        #endregion

        #region 绘图 & 预览 修饰界面

        /// <summary>
        /// 绘制裁切样式,和其他按钮的不一样
        /// </summary>
        private void panelMiddle_Paint(object sender, PaintEventArgs e)
        {
            Rectangle rec = new Rectangle(0, 0, panelMiddle.Width, panelMiddle.Height / 2);
            List<Point> pop = new List<Point>();

            int w1 = panelMiddle.Width;
            // Outline height comes from the Tag set by RefreshMiddle, or the full panel height
            // before that has run.
            int h1 = panelMiddle.Tag == null ? panelMiddle.Height : (int)panelMiddle.Tag;
            pop.Add(new Point(0, 4));
            pop.Add(new Point(1, 4));
            pop.Add(new Point(1, 3));
            pop.Add(new Point(2, 2));
            pop.Add(new Point(3, 1));
            pop.Add(new Point(4, 1));
            pop.Add(new Point(4, 0));

            pop.Add(new Point(w1 - 4, 0));
            pop.Add(new Point(w1 - 4, 1));
            pop.Add(new Point(w1 - 3, 1));
            pop.Add(new Point(w1 - 2, 2));
            pop.Add(new Point(w1 - 1, 3));
            pop.Add(new Point(w1 - 1, 4));
            pop.Add(new Point(w1, 4));

            pop.Add(new Point(w1, h1 - 4));
            pop.Add(new Point(w1 - 1, h1 - 4));
            pop.Add(new Point(w1 - 1, h1 - 3));
            pop.Add(new Point(w1 - 2, h1 - 2));
            pop.Add(new Point(w1 - 3, h1 - 1));
            pop.Add(new Point(w1 - 4, h1 - 1));
            pop.Add(new Point(w1 - 4, h1));

            pop.Add(new Point(4, h1));
            pop.Add(new Point(4, h1 - 1));
            pop.Add(new Point(3, h1 - 1));
            pop.Add(new Point(2, h1 - 2));
            pop.Add(new Point(1, h1 - 3));
            pop.Add(new Point(1, h1 - 4));
            pop.Add(new Point(0, h1 - 4));

            Point[] pp = pop.ToArray();
            System.Drawing.Drawing2D.GraphicsPath p = new System.Drawing.Drawing2D.GraphicsPath();

            p.AddPolygon(pp);
            this.panelMiddle.Region = new Region(p);
        }

        /// <summary>
        /// Composes the preview: a new buffer the size of slot 20, with every layer drawn at (0,0)
        /// in slot order so higher group ids cover lower ones.
        /// </summary>
        private void panelBottom_Paint(object sender, PaintEventArgs e)
        {
            // Without an image in slot 20 nothing is composed, and the old buffer stays.
            if (this.partImagesDoll == null || this.partImagesDoll.Length <= 20 || this.partImagesDoll[20] == null) return;
            if (partImagesDoll != null && partImagesDoll[20] != null)
            {
                this.bufferBitmap = new Bitmap(partImagesDoll[20].Width, partImagesDoll[20].Height);
            }
            if (bufferBitmap == null) return;

            // Fits the buffer's height to the panel. A 300-pixel panel and a 540-pixel image give
            // a scale of about 0.556.
            scale = panelBottom.Height / (bufferBitmap.Height * 1.0F);//*1.0f转换为浮点型,scale缩放比率

            bufferGraphics = Graphics.FromImage(bufferBitmap);
            if (this.partImagesDoll == null) return;

            // Layers are not offset or scaled. Parts are drawn at their own size over the canvas.
            for (int i = 0; i < partImagesDoll.Length; i++)//把部件按照顺序打印到这个Image上[透脱区域无所谓都是填充的]
            {
                if (partImagesDoll[i] == null) continue;
                bufferGraphics.DrawImage(this.partImagesDoll[i], 0, 0, partImagesDoll[i].Width, partImagesDoll[i].Height);
            }
            bufferGraphics.Dispose();
            // The finished buffer is shown by pictureBox1_Paint.
            this.pictureBox1.Refresh();
        }

        /// <summary>
        /// Draws the buffer scaled and centred horizontally, then the drawn buttons, the save
        /// progress and the two text lines.
        /// </summary>
        private void pictureBox1_Paint(object sender, PaintEventArgs e)
        {
            if (this.bufferBitmap == null) return;            
            // Centring: a 318-wide buffer at scale 0.5 in a 277-wide panel is 159 wide and starts
            // at 138.5 - 79.5 = 59.
            e.Graphics.DrawImage(this.bufferBitmap, panelBottom.Width / 2 - bufferBitmap.Width * scale*1.0F/2, 0f, bufferBitmap.Width * scale * 1.0f, bufferBitmap.Height * scale * 1.0f);


            foreach (ImageButton ib in imgBtns)
            {
                ib.drawButton(e.Graphics);
            }

            Rectangle rec = imgBtns[0].getRect();
            if (isSaving)
            {
                // During a save, the part of the save button not yet done (from d_value to its
                // right edge) is covered with translucent black.
                e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(85, 0, 0, 0)), new Rectangle(rec.X + d_value, rec.Y, rec.Width - d_value, rec.Height));
            }

            Font of1 = new Font("宋体", 10F);
            // The related link text is drawn only when the parent form enables it, matching the
            // click check.
            if (TempVar.NewMallForm.function.isRelate)
            {
                Font of2 = new Font("宋体", 10F);
                strName = "关联商品";
                sizeR = ImageClass.getTextSize(e.Graphics, strName, of1);

                e.Graphics.DrawString(strName, of1, this.colorNameR, 188, 8);
            }

            // Without an item or with an empty Extra, the author line is not drawn.
            if (good == null || good.Extra == "") return;
            //AuthorName
            strName = good.Extra;
            // Measured each paint so MouseMove's hit box follows the text.
            size = ImageClass.getTextSize(e.Graphics, strName, of1);
            e.Graphics.DrawString(strName, of1, this.colorName, 10, 8);

        }
        #endregion

        /// <summary>
        /// Repaints only. Positions are recomputed through updateLocation, not here.
        /// </summary>
        private void PaperDoll_SizeChanged(object sender, EventArgs e)
        {
            this.Refresh();
        }
        /// <summary>
        /// Draws a one-pixel grey line down the left edge.
        /// </summary>
        private void PaperDoll_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.DrawLine(new Pen(new SolidBrush(Color.FromArgb(211,220,222))), new Point(0, 0), new Point(0, this.Height));
        }

        #region Tools I

        
        /// <summary>
        /// Adds one resource to a body or part ItemDoll, creating it when null. The caller passes
        /// the group id as partId and the part id as partName, so the ItemDoll's id is the group
        /// and its name the part.
        /// </summary>
        private ItemDoll getDollData(MelvoBex.Mall_New.MallClassNew.Resources mr, ItemDoll doll, string partId, string partName, string fileName, bool isBody = false)
        {
            string size = this.getSize(fileName);
            string name = this.getNameID(fileName);
            if (isBody)
            {
                if (doll == null)
                {
                    Hashtable ht = new Hashtable();
                    // Body tables map size straight to itemEx. A later resource with the same size
                    // replaces the earlier one.
                    ht.Add(size, new itemEx(mr.Id + "", mr.Resmd5));
                    doll = new ItemDoll(Convert.ToInt32(partId), partName, ht);
                }
                else
                {
                    if (doll.hash[size] == null)
                    {
                        doll.hash.Add(size, new itemEx(mr.Id + "", mr.Resmd5));
                    }
                    else doll.hash[size] = new itemEx(mr.Id + "", mr.Resmd5);
                }

                // Only body images at the screen's height are queued for the initial load. On
                // 1280x720, "720_03_b.png" is queued and "540_03_b.png" is not.
                if (size == TempVar.Pdata.Screen_hash.Height + "")
                    md5List.Add(new itemEx(mr.Id + "", mr.Resmd5));
                else if (TempVar.Pdata.Screen_hash.Width == 540 && TempVar.Pdata.Screen_hash.Height == 960)
                {
                    md5List.Add(new itemEx(mr.Id + "", mr.Resmd5));
                }

                
            }
            else
            {
                // Part tables are two-level: name, then size, then itemEx. That is why
                // btnParts_Click reads item.hash[name] as a Hashtable.
                if (doll == null)
                {
                    Hashtable ht = new Hashtable();
                    ht.Add(size, new itemEx(mr.Id + "", mr.Resmd5));
                    Hashtable ht1 = new Hashtable();
                    ht1.Add(name, ht);
                    doll = new ItemDoll(Convert.ToInt32(partId), partName, ht1);
                }
                else
                {
                    Hashtable ht = (Hashtable)doll.hash[name];
                    if (ht == null)
                    {
                        Hashtable ht1 = new Hashtable();
                        ht1.Add(size, new itemEx(mr.Id + "", mr.Resmd5));
                        doll.hash.Add(name, ht1);
                    }
                    else
                    {
                        if (ht[size] == null)
                        {
                            ht.Add(size, new itemEx(mr.Id + "", mr.Resmd5));
                        }
                        else ht[size] = new itemEx(mr.Id + "", mr.Resmd5);
                    }
                }
            }
            return doll;
        }

        /// <summary>
        /// Size key of a file name: its first '_' segment, except that a leading "f" keeps two
        /// segments. "f_small_05_x.png" gives "f_small", and "720_05_x.png" gives "720".
        /// </summary>
        private string getSize(string text)
        {
            string[] ss = text.Split('_');
            if (ss == null) return "";
            else if (ss[0] == "f") return ss[0]+"_"+ss[1];
            else return ss[0];
        }

        /// <summary>
        /// Second-to-last '_' segment. "720_05_a.png" gives "05". A name without '_' makes the
        /// index -1 and throws.
        /// </summary>
        private string getNameID(string text)
        {
            string[] ss = text.Split('_');
            if (ss == null) return "";
            else return ss[ss.Length - 2];
        }

        /// <summary>
        /// Highest part group id plus one. An empty partData gives 1.
        /// </summary>
        private int getMaxPic()
        {
            int n = 0;
            foreach (string key in partData.Keys)
            {
                ItemDoll item = (ItemDoll)partData[key];
                if (n < item.id) n = item.id;
            }
            return n + 1;
        }

        /// <summary>
        /// Builds one output image for a size key from the current selection, using only bitmaps
        /// already in s_images. That is why btnOkDowm downloads first.
        /// </summary>
        private Bitmap MakePicAtSize(string size)
        {
            if (this.selectItems == null) return null;
            Image[] imgs = new Image[selectItems.Length];
            foreach (ItemDoll item in selectItems)
            {
                // Layers that are "none", lack this size, or were never decoded are left empty and
                // skipped.
                if (item == null || item.hash == null || item.hash[size] == null) continue;
                imgs[item.id] = (Image)s_images[((itemEx)item.hash[size]).Tag.ToString()];
            }
            // Slot 20 sets the canvas. Without it there is no image for this size.
            if (imgs == null || imgs[20] == null) return null;
            Bitmap bmp = new Bitmap(imgs[20].Width,imgs[20].Height);
            List<Bitmap> bmps = new List<Bitmap>();
            Graphics bg;

            bg = Graphics.FromImage(bmp);
            // Drawn in slot order at (0,0), the same stacking as the on-screen preview.
            foreach (Image im in imgs)
            {
                if (im == null) continue;
                bg.DrawImage(im, 0, 0, im.Width, im.Height);
            }
            return bmp;            
        }
        #endregion

        /// <summary>
        /// Searches the store for the text after the first full-width colon in the author line.
        /// "X：Y" searches "Y", and with no colon the whole line is used.
        /// </summary>
        private void AuthorName_Click(object sender, EventArgs e)
        {
            string strText = strName;
            int pos = strText.IndexOf("：") + 1;
            TempVar.NewMallForm.txtSearchText.Text = strText.Substring(pos, strText.Length - pos);
            TempVar.NewMallForm.function.searchGoods();
        }

        /// <summary>
        /// Hands the item to the parent form through labRelate.Tag, then asks it to list related
        /// items.
        /// </summary>
        private void lab_Relate_Click(object sender, EventArgs e)
        {            
            TempVar.NewMallForm.labRelate.Tag = good;
            TempVar.NewMallForm.function.relateClassfy();
        }

        /// <summary>
        /// 表情材料生成
        /// </summary>
        private void CreateOaf()
        {
            Bitmap oafBitmap = new Bitmap(318, 540);
            if (partDollOafId == null || partDollOafId.Count == 0 || this.partImagesDoll == null || this.partImagesDoll.Length <= 20 || this.partImagesDoll[20] == null) return;
            if (partImagesDoll != null && partImagesDoll[20] != null)
            {
                oafBitmap = new Bitmap(partImagesDoll[20].Width, partImagesDoll[20].Height);
            }
            if (oafBitmap == null) return;

            scale = panelBottom.Height / (bufferBitmap.Height * 1.0F);

            bufferGraphics = Graphics.FromImage(oafBitmap);
            if (this.partImagesDoll == null) return;

            for (int i = 0; i < partDollOafId.Count; i++)
            {
                Image part = partImagesDoll[partDollOafId[i]];
                if (part == null) continue;
                bufferGraphics.DrawImage(part, 0, 0, part.Width, part.Height);
            }

            string scHeight = TempVar.Pdata.Screen_hash.Height + "";
            if (TempVar.Pdata.Screen_hash.Height > TempVar.Pdata.Screen_hash.Width) scHeight = "540";

            // When the chosen item has no hash, its layer is cleared and the bottom panel
            // repainted.
            if (partItemsOaf.hash == null)
            {
                this.partImagesDoll[partItemsOaf.id] = null;
                this.panelBottom.Refresh();
            }
            else
            {
                itemEx fde = (itemEx)partItemsOaf.hash[scHeight];
            }
            bufferGraphics.Dispose();
            this.pictureBox1.Refresh();
        }

        #region 组件设计器生成的代码

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the component container (which holds the tooltip) along with the control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the panels, checkboxes and picture box and wires their events. The checkbox Tags
        /// "540", "600", "720" and "l2" are the size keys the save path reads.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.lab_Relate = new System.Windows.Forms.Label();
            this.comb = new System.Windows.Forms.ComboBox();
            this.lab_AuthorName = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.panelName = new System.Windows.Forms.Panel();
            this.txtNewName = new System.Windows.Forms.TextBox();
            this.chb720 = new System.Windows.Forms.CheckBox();
            this.chbl2 = new System.Windows.Forms.CheckBox();
            this.chb600 = new System.Windows.Forms.CheckBox();
            this.chb540 = new System.Windows.Forms.CheckBox();
            this.panelMiddle = new System.Windows.Forms.Panel();
            this.panelTop = new System.Windows.Forms.Panel();
            this.toolTipMsg = new System.Windows.Forms.ToolTip(this.components);
            this.panelBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panelName.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelBottom
            // 
            this.panelBottom.Controls.Add(this.lab_Relate);
            this.panelBottom.Controls.Add(this.comb);
            this.panelBottom.Controls.Add(this.lab_AuthorName);
            this.panelBottom.Controls.Add(this.pictureBox1);
            this.panelBottom.Location = new System.Drawing.Point(14, 222);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(260, 241);
            this.panelBottom.TabIndex = 4;
            this.panelBottom.Paint += new System.Windows.Forms.PaintEventHandler(this.panelBottom_Paint);
            // 
            // lab_Relate
            // 
            this.lab_Relate.AutoSize = true;
            this.lab_Relate.BackColor = System.Drawing.Color.Transparent;
            this.lab_Relate.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lab_Relate.Location = new System.Drawing.Point(188, 8);
            this.lab_Relate.Name = "lab_Relate";
            this.lab_Relate.Size = new System.Drawing.Size(53, 12);
            this.lab_Relate.TabIndex = 6;
            this.lab_Relate.Text = "关联商品";
            this.lab_Relate.Visible = false;
            this.lab_Relate.Click += new System.EventHandler(this.lab_Relate_Click);
            // 
            // comb
            // 
            this.comb.FormattingEnabled = true;
            this.comb.Items.AddRange(new object[] {
            "无",
            "说话模式",
            "眨眼模式",
            "默认模式"});
            this.comb.Location = new System.Drawing.Point(107, 182);
            this.comb.Name = "comb";
            this.comb.Size = new System.Drawing.Size(121, 20);
            this.comb.TabIndex = 5;
            this.comb.Visible = false;
            // 
            // lab_AuthorName
            // 
            this.lab_AuthorName.AutoSize = true;
            this.lab_AuthorName.BackColor = System.Drawing.Color.Transparent;
            this.lab_AuthorName.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lab_AuthorName.Location = new System.Drawing.Point(13, 7);
            this.lab_AuthorName.Name = "lab_AuthorName";
            this.lab_AuthorName.Size = new System.Drawing.Size(0, 12);
            this.lab_AuthorName.TabIndex = 4;
            this.lab_AuthorName.Visible = false;
            this.lab_AuthorName.Click += new System.EventHandler(this.AuthorName_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Cursor = System.Windows.Forms.Cursors.Default;
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(260, 241);
            this.pictureBox1.TabIndex = 3;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
            this.pictureBox1.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox1_Paint);
            this.pictureBox1.MouseLeave += new System.EventHandler(this.pictureBox1_MouseLeave);
            this.pictureBox1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseMove);
            // 
            // panelName
            // 
            this.panelName.Controls.Add(this.txtNewName);
            this.panelName.Controls.Add(this.chb720);
            this.panelName.Controls.Add(this.chbl2);
            this.panelName.Controls.Add(this.chb600);
            this.panelName.Controls.Add(this.chb540);
            this.panelName.Location = new System.Drawing.Point(10, 8);
            this.panelName.Name = "panelName";
            this.panelName.Size = new System.Drawing.Size(260, 53);
            this.panelName.TabIndex = 0;
            // 
            // txtNewName
            // 
            this.txtNewName.Location = new System.Drawing.Point(4, 5);
            this.txtNewName.Name = "txtNewName";
            this.txtNewName.Size = new System.Drawing.Size(249, 21);
            this.txtNewName.TabIndex = 6;
            // 
            // chb720
            // 
            this.chb720.AutoSize = true;
            this.chb720.BackColor = System.Drawing.Color.Transparent;
            this.chb720.Location = new System.Drawing.Point(138, 30);
            this.chb720.Name = "chb720";
            this.chb720.Size = new System.Drawing.Size(72, 16);
            this.chb720.TabIndex = 5;
            this.chb720.Tag = "720";
            this.chb720.Text = "1280*720";
            this.chb720.UseVisualStyleBackColor = false;
            // 
            // chbl2
            // 
            this.chbl2.AutoSize = true;
            this.chbl2.Location = new System.Drawing.Point(210, 30);
            this.chbl2.Name = "chbl2";
            this.chbl2.Size = new System.Drawing.Size(48, 16);
            this.chbl2.TabIndex = 2;
            this.chbl2.Tag = "l2";
            this.chbl2.Text = "原图";
            this.chbl2.UseVisualStyleBackColor = true;
            // 
            // chb600
            // 
            this.chb600.AutoSize = true;
            this.chb600.Location = new System.Drawing.Point(72, 30);
            this.chb600.Name = "chb600";
            this.chb600.Size = new System.Drawing.Size(66, 16);
            this.chb600.TabIndex = 1;
            this.chb600.Tag = "600";
            this.chb600.Text = "800*600";
            this.chb600.UseVisualStyleBackColor = true;
            // 
            // chb540
            // 
            this.chb540.AutoSize = true;
            this.chb540.Location = new System.Drawing.Point(4, 30);
            this.chb540.Name = "chb540";
            this.chb540.Size = new System.Drawing.Size(66, 16);
            this.chb540.TabIndex = 0;
            this.chb540.Tag = "540";
            this.chb540.Text = "960*540";
            this.chb540.UseVisualStyleBackColor = true;
            // 
            // panelMiddle
            // 
            this.panelMiddle.AutoScroll = true;
            this.panelMiddle.BackColor = System.Drawing.Color.White;
            this.panelMiddle.Location = new System.Drawing.Point(14, 137);
            this.panelMiddle.Name = "panelMiddle";
            this.panelMiddle.Size = new System.Drawing.Size(260, 85);
            this.panelMiddle.TabIndex = 4;
            this.panelMiddle.Paint += new System.Windows.Forms.PaintEventHandler(this.panelMiddle_Paint);
            // 
            // panelTop
            // 
            this.panelTop.Location = new System.Drawing.Point(14, 52);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(260, 83);
            this.panelTop.TabIndex = 2;
            // 
            // PaperDoll
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.SystemColors.ControlLight;
            this.Controls.Add(this.panelMiddle);
            this.Controls.Add(this.panelName);
            this.Controls.Add(this.panelTop);
            this.Controls.Add(this.panelBottom);
            this.DoubleBuffered = true;
            this.Margin = new System.Windows.Forms.Padding(0);
            this.MinimumSize = new System.Drawing.Size(266, 460);
            this.Name = "PaperDoll";
            this.Size = new System.Drawing.Size(277, 466);
            this.SizeChanged += new System.EventHandler(this.PaperDoll_SizeChanged);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.PaperDoll_Paint);
            this.panelBottom.ResumeLayout(false);
            this.panelBottom.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panelName.ResumeLayout(false);
            this.panelName.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel panelName;
        public System.Windows.Forms.CheckBox chb720;
        private System.Windows.Forms.CheckBox chbl2;
        private System.Windows.Forms.CheckBox chb600;
        private System.Windows.Forms.CheckBox chb540;
        private System.Windows.Forms.Panel panelMiddle;
        private System.Windows.Forms.Panel panelTop;
        public System.Windows.Forms.TextBox txtNewName;
        public System.Windows.Forms.Panel panelBottom;
        public System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.ToolTip toolTipMsg;
        private System.Windows.Forms.Label lab_AuthorName;
        private System.Windows.Forms.ComboBox comb;
        private System.Windows.Forms.Label lab_Relate;

        #endregion
    }
}
