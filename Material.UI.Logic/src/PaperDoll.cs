/*
 * Shows a layered figure preview built from downloaded image parts, lets the user pick one option
 * per part category and switch between body variants, and saves the composite as PNG files at the
 * checked sizes. BindResources sorts the resource list into body and part tables, builds the
 * category buttons and then fetches the body images. A category click builds its option buttons,
 * whose thumbnails load in parallel chains. An option click writes the chosen image into the
 * per-part slot array that the preview paint handler stacks. Saving downloads any missing images
 * on worker threads, and the last download to finish, counted under a lock, triggers the file
 * writes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading.Tasks;
using System.Windows.Forms;
using Material.Data;
using Material.Proxy;
using Material.UI.Logic.Extensions;
using Material.UI.Logic.Properties;

namespace Material.UI.Logic
{

   /// <summary>
   /// Much of the state is written from thread-pool tasks, so every control update from those tasks
   /// goes through the Invoke helpers near the end of the class.
   /// </summary>
   public class PaperDoll : UserControl
   {
      private Goods _goods;
      private ExecEnter _execEnter = null;
      private string _type;
      private int _firstID;
      /// <summary>
      /// Body variants keyed by the middle name segment of their file name; each value's Hash maps
      /// a size key to an ItemEx whose Tag is the md5 used for download and cache lookup.
      /// </summary>
      private Hashtable _bodyDataList;
      /// <summary>
      /// Part categories keyed by the part id string; each value's Hash maps an option id to a
      /// table of size key to ItemEx.
      /// </summary>
      private Hashtable _partDataList;
      /// <summary>
      /// Maps 0-based positions to body keys so the left and right buttons can step through
      /// variants by number.
      /// </summary>
      private Hashtable _bodyIndex;
      private int _currentBodyIndex;
      /// <summary>
      /// Downloaded bitmaps keyed by md5; wrapped as synchronized because worker tasks add to it
      /// while the UI thread reads it.
      /// </summary>
      private Hashtable _preImages;
      /// <summary>
      /// Body images to fetch after binding; only entries whose size matches the screen height, or
      /// the 540×960 special case, are queued.
      /// </summary>
      private List<ItemEx> _md5List;
      /// <summary>
      /// Shared cursor for the thumbnail loading chains; it starts at -1 so the first atomic
      /// increment yields index 0.
      /// </summary>
      private int _loadCount;
      private int _max;
      /// <summary>
      /// One image slot per part id, drawn in index order so higher ids end up on top; slot 20 sets
      /// the canvas size.
      /// </summary>
      public Image[] _partImagesDoll;
      /// <summary>
      /// The currently chosen option per part id; an entry whose Hash is null means "nothing worn"
      /// for that part.
      /// </summary>
      private DollItem[] _selectItems;

      private List<CheckBox> _sizeCheck;
      private List<Button> _partsChooseBtn;
      private List<Button> _choseBtnlist;
      private List<Button> _loadPicBtnlist;

      private Bitmap _mainBitmap;
      private float _scale;
      /// <summary>
      /// Id of the category whose options are shown; -1 after ClearAll so the first category click
      /// always rebuilds the options.
      /// </summary>
      private int _beforeItemId;
      private DollItem _dollSelect;
      private int _btnW;
      private int _btnH;
      /// <summary>
      /// Number of images a save still has to download; together with downSuccess and downError it
      /// decides which finishing task runs the save.
      /// </summary>
      private int _downTotal;
      private int downSuccess;
      private int downError;
      private readonly object _downLock = new object();
      private int _selectBtnIndex;
      private bool _isSaving;
      private ImageButton[] _imgBtns;
      /// <summary>
      /// Pixel width of the save button that is already done, used by the paint handler to shrink
      /// the dark progress overlay.
      /// </summary>
      private int d_value = 0;
      private bool _isLoadFirstOver;
      /// <summary>
      /// Set while a panel height changes so the preview paint handler returns at once and skips
      /// the composite.
      /// </summary>
      private bool _isStopRefreshPic;

      #region 图片按钮
      private Image[] imageDown = new Image[] {
         Resources.doll_down1, Resources.doll_down2};
      private Image[] imageLeft = new Image[] {
         Resources.doll_lelft_btn1, Resources.doll_lelft_btn2};
      private Image[] imageRight = new Image[] {
         Resources.doll_right_btn1, Resources.doll_right_btn2};
      #endregion

      #region 事件
      /// <summary>
      /// Raised after a save; the sender is an object array of goods id, resource id, type and
      /// first id.
      /// </summary>
      public event MouseEventHandler OnDownResource;
      /// <summary>
      /// Raised with the trimmed author label text as the sender.
      /// </summary>
      public event MouseEventHandler OnClickAuthor;
      public event MouseEventHandler OnClickRelate;
      public event MouseEventHandler SavePathIsNull = null;
      #endregion

      #region 控件
      private IContainer components = null;
      private TableLayoutPanel tableLayoutPanel1;
      private ToolTip toolTipMsg;
      private GoodsFlowPanel flpanelAll;
      private Panel panelName;
      public TextBox txtNewName;
      private FlowLayoutPanel flpanelResolution;
      private CheckBox chb540;
      private CheckBox chb600;
      public CheckBox chb720;
      private CheckBox chbl2;
      private FlowLayoutPanel flpanelTop;
      private FlowLayoutPanel flpanelMiddle;
      private Panel panelAuthor;
      private Label lbl_AuthorName;
      private Label lbl_Relate;
      public Panel panelBottom;
      public PictureBox picParperPre;
      private CheckBox chb960;
      #endregion


      /// <summary>
      /// Collections must exist before InitializeComponent, because the designer layout can already
      /// raise events that read them; 105×37 is also the size thumbnails are scaled to.
      /// </summary>
      public PaperDoll() {
         _bodyDataList = new Hashtable();
         _partDataList = new Hashtable();
         _bodyIndex = new Hashtable();
         _currentBodyIndex = 0;
         _preImages = Hashtable.Synchronized(new Hashtable());
         _md5List = new List<ItemEx>();
         _loadCount = 0;
         _sizeCheck = new List<CheckBox>();
         _partsChooseBtn = new List<Button>();
         _choseBtnlist = new List<Button>();
         _loadPicBtnlist = new List<Button>();
         _scale = 1f;
         _beforeItemId = -1;
         _dollSelect = new DollItem();
         _btnW = 105;
         _btnH = 37;
         _downTotal = 0;
         downSuccess = 0;
         downError = 0;
         InitializeComponent();
         InitializeOfCustom();

      }

      private void InitializeOfCustom() {
         //设置双缓冲
         this.SetStyle(ControlStyles.UserPaint, true);
         this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
         this.SetStyle(ControlStyles.DoubleBuffer, true);

         // Only CheckBox children are kept, in panel order; their Tag strings are the size keys
         // looked up in the image tables.
         foreach (Control c in flpanelResolution.Controls) {
            if (c.GetType() == typeof (CheckBox)) {
               var chb = (CheckBox) c;
               _sizeCheck.Add(chb);
            }
         }

         // Index 0 is the save button, 1 the left arrow and 2 the right arrow; picParperPre_Click
         // and the paint handler rely on this order.
         _imgBtns = new ImageButton[3];
         _imgBtns[0] = new ImageButton(imageDown, 0, 0, true, false);
         _imgBtns[1] = new ImageButton(imageLeft, 0, 0, true, false);
         _imgBtns[2] = new ImageButton(imageRight, 0, 0, true, false);

         // Attached once the buttons it places exist: the auto-scaling in InitializeComponent can already
         // resize the panel (under Mono the default font differs from the designer's).
         this.flpanelAll.SizeChanged += new EventHandler(this.flpanelAll_SizeChanged);
      }

      /// <summary>
      /// 初始化资源
      /// </summary>
      /// <param name="resList"></param>
      /// <param name="goods"></param>
      /// <param name="type"></param>
      /// <param name="firstID"></param>
      public async void BindResources(List<GoodsResources> resList , Goods goods, string type, int firstID) {
         // Resets the tables and counters but not _preImages, so images downloaded for earlier
         // goods stay cached.
         ClearAll();
         _goods = goods;
         _type = type;
         _firstID = firstID;
         if (resList == null || resList.Count == 0)
            return;
         foreach (var res in resList) {
            // Extra holds two backslash-separated segments: a part segment of the form id_name,
            // then a file name; entries with fewer segments are skipped.
            var items = res.Extra.Split('\\');
            if (items == null || items.Length < 2)
               continue;
            var part = items[0].Split('_');
            var partId = part[0];
            var partName = part[1];
            var fileName = items[1];
            //判断是什么部位的文件
            if (partId == "BODY") {
               //身体部分
               var bodyId = GetNameID(fileName);
               var bodyItem = GetDollData(res, (DollItem)_bodyDataList[bodyId], partId, partName, fileName, true);
               _bodyDataList[bodyId] = bodyItem;
            } else {
               var partItem = GetDollData(res, (DollItem)_partDataList[partId], partId, partName, fileName);
               _partDataList[partId] = partItem;
            }
         }

         var indexCount = 0;
         // Positions follow the Hashtable's enumeration order, which need not match the order of
         // the input list.
         foreach (var key in _bodyDataList.Keys) {
            _bodyIndex.Add(indexCount, key);
            indexCount++;
         }

         txtNewName.Text = _goods.Name;

         // Must run before LoadBodyImage, because it allocates _partImagesDoll and _selectItems
         // and creates the category buttons that loading uses.
         MakeNameButton();

         //填充作者和相关信息
         if (_goods != null && _goods.Extra != "") {
            lbl_AuthorName.Visible = true;
            lbl_AuthorName.Text = _goods.Extra;
         }

         // The related-goods query runs on a worker task; the label shows only if it returns at
         // least one entry and throws nothing.
         lbl_Relate.Visible = await GetHasRelate();

         // Not awaited; the body images load in the background after this method returns.
         LoadBodyImage();

      }


      /// <summary>
      /// 下载Body图片
      /// </summary>
      private async void LoadBodyImage() {
         // Only the first download refreshes the preview on its own; later ones are shown by the
         // UpdateBody call below.
         for (var i = 0; i < _md5List.Count; i++) {
            ItemEx item = _md5List[i];
            string md5 = item.Tag.ToString();
            var dollItem = (DollItem)_bodyDataList[_bodyIndex[_currentBodyIndex]];
            await LoadRes(md5, item.Name, dollItem.Id, false, null, i == 0);

            if (_partsChooseBtn != null && _partsChooseBtn.Count > 0)
               UpdateBody();

            // After the first pass _beforeItemId already holds the first category's id, so later
            // calls to the click handler return without rebuilding the options.
            if (_partsChooseBtn != null && _partsChooseBtn.Count > 0) {
               InitSelect();
               btnPartsChoose_Click(_partsChooseBtn[0], null);
            }
         }
         //异步下载完成

      }

      /// <summary>
      /// 更新当前body图片
      /// </summary>
      private void UpdateBody() {
         // The screen height as a string serves as the size key; when the current body lacks that
         // size, Resources.CDN156 is used instead.
         var winH = UiFunctions.GetResolutionHeight().ToString();
         if (_bodyIndex == null || _bodyIndex.Count == 0)
            return;
         if (_bodyIndex[_currentBodyIndex] == null)
            return;
         var item = (DollItem)_bodyDataList[_bodyIndex[_currentBodyIndex]];

         // Indexed by the body's Id, so the selection and the slot array must be at least that
         // long.
         _selectItems[item.Id] = item;

         if (item.Hash[winH] == null) {
            winH = Resources.CDN156;
         }

         // Reads the image from the cache only; if the download has not finished, the slot becomes
         // null and the preview draws without the body.
         _partImagesDoll[item.Id] = (Image)_preImages[((ItemEx)item.Hash[winH]).Tag.ToString()];
         picParperPre.Refresh();
      }

      /// <summary>
      /// 初始化下载资源时的属性
      /// </summary>
      /// <param name="res"></param>
      /// <returns></returns>
      private DollItem GetDollData(GoodsResources res, DollItem doll, string partId, string partName, string fileName, bool isBody = false) {
         // Example with file name 1344_1080_1321.png: GetSize returns "1344" and GetNameID returns
         // "1080", so the ItemEx goes under option "1080" and size "1344".
         var size = GetSize(fileName);
         var nameId = GetNameID(fileName);
         // Bodies keep a flat size table, while parts nest one level deeper: option id, then size.
         if (isBody) {
            if (doll == null) {
               var item = new Hashtable();
               item.Add(size, new ItemEx(res.ID.ToString(), res.Md5ByResource));
               // The body is part 0: its layer slot 20 is the canvas the other parts are drawn on.
               doll = new DollItem(0, partName, item);
            } else {
               // A repeated size for the same body replaces the earlier entry, so the last
               // resource with that size wins.
               doll.Hash[size] = new ItemEx(res.ID.ToString(), res.Md5ByResource);
            }
            //只下载高度符合的图片
            if (size == UiFunctions.GetResolutionHeight().ToString())
               _md5List.Add(new ItemEx(res.ID.ToString(), res.Md5ByResource));
            else if (UiFunctions.GetResolutionWidth() == 540 && UiFunctions.GetResolutionHeight() == 960 && size == Resources.CDN156) // 540 * 960 用1080倍图
            {
               _md5List.Add(new ItemEx(res.ID.ToString(), res.Md5ByResource));
            }
         } else {
            if (doll == null) {
               var item = new Hashtable();
               item.Add(size, new ItemEx(res.ID.ToString(), res.Md5ByResource));

               var dollHash = new Hashtable();
               dollHash.Add(nameId, item);

               // Converting the part id to int throws for a non-numeric prefix, which aborts
               // BindResources.
               doll = new DollItem(Convert.ToInt32(partId), partName, dollHash);
            } else {
               var subitem = (Hashtable)doll.Hash[nameId];
               if (subitem == null) {
                  var item = new Hashtable();
                  item.Add(size, new ItemEx(res.ID.ToString(), res.Md5ByResource));
                  doll.Hash.Add(nameId, item);
               } else {
                  // A repeated size for the same option replaces the earlier entry.
                  subitem[size] = new ItemEx(res.ID.ToString(), res.Md5ByResource);
               }
            }
         }
         return doll;
      }

      /// <summary>
      /// Keeps the current body, selects the size checkboxes, then sets every part category to its
      /// empty choice and clears its image slot.
      /// </summary>
      private void InitSelect() {
         if (_partImagesDoll == null) return;
         UpdateBody();
         InitSelectScreen();

         for (var i = 0; i < _partsChooseBtn.Count; i++) {
            var item = (DollItem)_partsChooseBtn[i].Tag;
            // The body of this loop doesn't use the key, so it does the same reset once per
            // option.
            foreach (var key in item.Hash.Keys) {
               var sItem = new DollItem();
               sItem.Id = item.Id;
               sItem.Name = "";
               sItem.Hash = null;
               _selectItems[item.Id] = sItem;
               if (sItem.Hash == null) {
                  //此件为可以穿的
                  _partImagesDoll[sItem.Id] = null;
               }
            }
         }
      }

      /// <summary>
      /// A checkbox is enabled only when the current body has an image under its Tag key; the one
      /// matching the screen height is checked, and chb540 is the fallback.
      /// </summary>
      private void InitSelectScreen() {
         var hasSel = false;
         foreach (var chb in _sizeCheck) {
            var size = chb.Tag.ToString();
            var item = (DollItem)_bodyDataList[_bodyIndex[_currentBodyIndex]];
            chb.Enabled = item.Hash[size] != null;

            if (!chb.Enabled)
               chb.Checked = false;

            if (size == UiFunctions.GetResolutionHeight().ToString() && chb.Enabled) {
               chb.Checked = true;
               hasSel = true;
            }
         }

         //当前屏幕没有图片，则默认显示1920*1080，此项一定存在
         if (!hasSel && chb540.Enabled) {
            chb540.Checked = true; //默认选择了1920*1080的图片
         }
      }

      /// <summary>
      /// Every exception is turned into false, so a failed lookup just keeps the related label
      /// hidden.
      /// </summary>
      private Task<bool> GetHasRelate() {
         return Task.Run(() => {
            try {
               _execEnter = ExecEnter.Create();
               _execEnter.BusinessFuncHandle.GoodsRelateUrlTemplate = GlobalInfo.AppBaseUrl + GlobalInfo.AppUrlInfo.GoodsByRelated;
               _execEnter.BusinessFuncHandle.ToolVersion = GlobalInfo.Version;
               var detailList = _execEnter.BusinessFuncHandle.GetGoodsRelateListByGID(_goods.ID, GlobalInfo.CurrentUserInfo.UID, GlobalInfo.CurrentUserInfo.SessionID);
               if (detailList != null && detailList.Count > 0) {
                  return true;
               }
            } catch (Exception) {
               return false;
            }
            return false;
         });
      }

      /// <summary>
      /// 生成名字按钮集合
      /// </summary>
      private void MakeNameButton() {
         // Slots run from 0 to the largest part id, so a category with id 7 needs an array of
         // length 8.
         _max = GetMaxPic();
         var titleList = new List<string>();
         var belowArray = new Button[_max];
         // Width of a sample string in the 9pt font, used as a per-character width; for example, a
         // three-character name at 14 px comes to 3 × 14 + 16 = 58 px.
         var size = flpanelTop.CreateGraphics().MeasureString(Resources.SUIT_HUAZHUANG, new Font("微软雅黑", 9f));
         var topFlowCount = flpanelTop.Controls.Count;
         var btnTopList = new List<Button>();
         _partImagesDoll = new Image[_max];
         _selectItems = new DollItem[_max];

         //新建
         foreach (var key in _partDataList.Keys) {
            var item = (DollItem)_partDataList[key];
            if (item == null)
               continue;
            var btn = new Button();
            //为了添加更多内容，可以将自己的对象赋给Tag属性，这样在按钮绘制的时候可以进行更大的发挥
            btn.ForeColor = Color.Black;
            btn.Tag = item;
            btn.Text = item.Name;
            btn.Cursor = Cursors.Hand;
            btn.BackColor = Color.White;
            btn.FlatStyle = FlatStyle.Flat;
            btn.FlatAppearance.BorderSize = 0;
            btn.Width = btn.Text.Length * (int)size.Width + 16;   //简单粗暴地指定按钮的宽度、高度
            btn.Click += btnPartsChoose_Click;
            btn.MouseMove += btnPartsMouseMove_Click;
            btn.MouseLeave += btnPartsMouseLeave_Click;
            // Stored at the part id, so the rebuild below adds the buttons in ascending id order
            // whatever the hash order is.
            belowArray[item.Id] = btn;
            btnTopList.Add(btn);
         }

         //修正
         if (topFlowCount == btnTopList.Count) {
            for (var i = 0; i < btnTopList.Count; i++) {
               if (btnTopList[i] == null)
                  continue;
               flpanelTop.Controls[i].Tag = btnTopList[i].Tag;
            }
         } else {
            _partsChooseBtn.Clear();
            flpanelTop.Controls.Clear();
            for (var i = 0; i < belowArray.Length; i++) {
               if (belowArray[i] == null)
                  continue;
               _partsChooseBtn.Add(belowArray[i]);
               flpanelTop.Controls.Add(belowArray[i]);
            }
            _isStopRefreshPic = true; //停止更新图片
            flpanelTop.Height = GetMaxHeight(flpanelTop);
            _isStopRefreshPic = false;
         }
      }

      /// <summary>
      /// 生成预览按钮集合
      /// </summary>
      /// <param name="item"></param>
      private void MakePreButton(DollItem item) {
         // Option keys are parsed as integers so the option buttons can be ordered by id.
         var groupList = new List<int>();
         var ig = 0;
         foreach (var i in item.Hash.Keys) {
            var key = (string)i;
            groupList.Add(Convert.ToInt32(key));
         }

         if (groupList == null) return;

         if (groupList.Count > 2) {
            for (var i = 0; i < groupList.Count; i++) {
               for (var j = i + 1; j < groupList.Count; j++) {
                  if (groupList[i] > groupList[j]) {
                     ig = groupList[i];
                     groupList[i] = groupList[j];
                     groupList[j] = ig;
                  }
               }
            }
         }
        
         var preFlowCount = flpanelMiddle.Controls.Count;
         var btnPreList = new List<Button>();
         const int MARGIN = 15;  //每行第一个按钮的left

         //按照大小依次添加
         flpanelMiddle.Controls.Clear();
         _choseBtnlist.Clear();
         try {
            for (var i = 0; i < groupList.Count; i++) {
               var btn = new Button();
               var id = groupList[i].ToString();
               // The key goes back to a string because the part table is keyed by the original
               // string.
               var hashItem = (Hashtable)item.Hash[id];
               if (hashItem == null) continue;
               var buttonItem = new DollItem();
               buttonItem.Id = item.Id;
               buttonItem.Name = id;
               buttonItem.Hash = hashItem;
               btn.Tag = buttonItem;
               btn.Width = _btnW;
               btn.Height = _btnH;

               #region 添加选中边框
               btn.FlatStyle = FlatStyle.Flat;
               // The option already chosen for this part gets a 2 px BurlyWood border; the others
               // get a 1 px light gray one.
               btn.FlatAppearance.BorderSize = (_selectItems[item.Id] != null && _selectItems[item.Id].Name == id) ? 2 : 1;
               btn.FlatAppearance.BorderColor = (_selectItems[item.Id] != null && _selectItems[item.Id].Name == id) ? Color.BurlyWood : Color.LightGray;
               btn.FlatAppearance.MouseDownBackColor = Color.Blue;
               btn.FlatAppearance.MouseOverBackColor = Color.White;
               #endregion

               btn.Cursor = Cursors.Hand;
               btn.BackgroundImageLayout = ImageLayout.Zoom;
               btn.Click += btnParts_Click;
               btn.MouseMove += btnPartsMouse_Click;
               btn.MouseLeave += btnPrePartsMouseLeave_Click;
               _choseBtnlist.Add(btn);
               flpanelMiddle.Controls.Add(btn);
               // Runs after each Add, because a button's row position is known only once the flow
               // panel has placed it.
               UpdateMarginLeft(); //更新按钮按钮的margin

               // The thumbnail comes from the CDN298 size entry; an option without that entry
               // throws here, and the catch below drops it and every later option.
               var localImage = UiFunctions.GetCacheImage(((ItemEx)hashItem[Resources.CDN298]).Tag.ToString());
               if (localImage == null) {
                  //异步下载
                  btn.BackgroundImage = Resources.part_loading;
                  // Buttons without a cached thumbnail show a placeholder and are queued for
                  // asyncLoadPicSingle.
                  _loadPicBtnlist.Add(btn);
               } else {
                  var bitmap = new Bitmap(localImage, new Size(105, 37));
                  btn.BackgroundImage = bitmap;
               }
            }
         } catch {
         }

         #region 添加无选项按钮
         // The empty option is always appended last; its null Hash makes btnParts_Click clear the
         // part's slot.
         var btnNone = new Button();
         btnNone.BackgroundImage = Resources.part_null;
         var none = new DollItem();
         none.Id = item.Id;
         none.Name = "";
         none.Hash = null;
         btnNone.Tag = none;
         btnNone.Width = _btnW;
         btnNone.Height = _btnH;
         #region 添加选中边框
         btnNone.FlatStyle = FlatStyle.Flat;
         btnNone.Cursor = Cursors.Hand;
         btnNone.FlatAppearance.BorderSize = (_selectItems[item.Id] != null && _selectItems[item.Id].Name == "") ? 2 : 1;
         btnNone.FlatAppearance.BorderColor = (_selectItems[item.Id] != null && _selectItems[item.Id].Name == "") ? Color.BurlyWood : Color.LightGray;
         btnNone.FlatAppearance.MouseDownBackColor = Color.Blue;
         btnNone.FlatAppearance.MouseOverBackColor = Color.White;
         #endregion
         btnNone.Click += btnParts_Click;
         btnNone.MouseMove += btnPartsMouse_Click;
         btnNone.MouseLeave += btnPrePartsMouseLeave_Click;
         _choseBtnlist.Add(btnNone);
         flpanelMiddle.Controls.Add(btnNone);
         UpdateMarginLeft(); //更新按钮按钮的margin
         #endregion

         // The middle panel's height is fixed on the first build after each bind; the manual
         // SizeChanged call then relays out the panels below it.
         if (!_isLoadFirstOver) {
            _isStopRefreshPic = true; //停止更新图片
            flpanelMiddle.Height = GetMaxHeight(flpanelMiddle);
            _isLoadFirstOver = true;
            _isStopRefreshPic = false;
            flpanelAll_SizeChanged(null, null);
         }
         asyncLoadPic();
      }

      /// <summary>
      /// A button whose X is under 20 starts a row and gets a 15 px left margin, while the others
      /// get 5 px all round; the layout is redone whenever the panel moves them.
      /// </summary>
      private void UpdateMarginLeft() {
         for (var i = 0; i < flpanelMiddle.Controls.Count; i++) {
            var btn = (Button)flpanelMiddle.Controls[i];
            if (flpanelMiddle.Controls[i].Location.X < 20) {
               btn.Margin = new Padding(15, 5, 5, 5);
            } else {
               btn.Margin = new Padding(5);
            }
         }
      }

      #region 异步加载按钮
      /// <summary>
      /// Starts at most four chains; each chain fetches one thumbnail and then starts the next. For
      /// example, with 6 queued buttons, 4 chains take indices 0–3, the first two to finish take 4
      /// and 5, and later increments reach 6 and stop.
      /// </summary>
      private void asyncLoadPic() {
         int maxTask = 4;
         if (_loadPicBtnlist.Count == 0)
            return;

         maxTask = (maxTask < _loadPicBtnlist.Count) ? maxTask : _loadPicBtnlist.Count;
         _loadCount = -1;

         for (var i = 0; i < maxTask; i++) {
            asyncLoadPicSingle();
         }
      }

      private async void asyncLoadPicSingle() {
         try {
            // Several chains share _loadCount, so each takes its own index from one atomic
            // increment.
            var index = System.Threading.Interlocked.Increment(ref _loadCount);
            // An index past the end of the queue ends that chain.
            if (index >= _loadPicBtnlist.Count)
               return;
            var doll = (DollItem)_loadPicBtnlist[index].Tag;
            if (doll.Hash == null) return;
            var item = (ItemEx)doll.Hash[Resources.CDN298];
            var md5 = item.Tag.ToString();
            await LoadRes(md5, item.Name, doll.Id, true, _loadPicBtnlist[index]);
         } catch {
         }

      }
      #endregion

      /// <summary>
      /// Runs on a worker thread. The result always goes into _preImages; for a thumbnail it sets
      /// the button image and continues the chain, and otherwise it fills the part's preview slot.
      /// </summary>
      private Task<Bitmap> LoadRes(string md5, string rid, int dollId, bool loadIsBtn = false, Button btn = null, bool canRefresh = true) {

         return Task.Run(() => {
            Bitmap bitmap;
            try {
               _execEnter = ExecEnter.Create();
               _execEnter.BusinessFuncHandle.DownloadGoodsUrlTemplate = GlobalInfo.AppBaseUrl + GlobalInfo.AppUrlInfo.DownloadGoods;
               _execEnter.BusinessFuncHandle.MiniOssUrlTemplate = GlobalInfo.AppBaseUrl + GlobalInfo.AppUrlInfo.MiniOss;
               _execEnter.BusinessFuncHandle.ToolVersion = GlobalInfo.Version;
               var bytes = _execEnter.BusinessFuncHandle.DownloadGoods(GlobalInfo.CurrentUserInfo.UID, GlobalInfo.CurrentUserInfo.SessionID, md5);

               bitmap = UiFunctions.GetBytesToBitmap(bytes);
               _preImages[md5] = bitmap;

               if (loadIsBtn) {
                  // Marshalled to the UI thread through Invoke.
                  RefreshBtn(btn);
                  if (_loadCount >= _loadPicBtnlist.Count) return null;
                  asyncLoadPicSingle();
               } else {
                  _partImagesDoll[dollId] = (Image)_preImages[md5];
                  if (canRefresh)
                     RefreshPre();
               }
            } catch (Exception) {
               // Any failure yields null; the thumbnail chain is not continued, and the preview
               // slot stays as it was.
               bitmap = null;
            }
            return bitmap;
         });

      }

      /// <summary>
      /// Used only while saving; unlike LoadRes it counts every outcome, so the task that completes
      /// the set runs the save.
      /// </summary>
      private Task<Bitmap> DownRes(string md5, string rid) {

         return Task.Run(() => {
            Bitmap bitmap;
            try {
               _execEnter = ExecEnter.Create();
               _execEnter.BusinessFuncHandle.DownloadGoodsUrlTemplate = GlobalInfo.AppBaseUrl + GlobalInfo.AppUrlInfo.DownloadGoods;
               _execEnter.BusinessFuncHandle.MiniOssUrlTemplate = GlobalInfo.AppBaseUrl + GlobalInfo.AppUrlInfo.MiniOss;
               _execEnter.BusinessFuncHandle.ToolVersion = GlobalInfo.Version;
               var bytes = _execEnter.BusinessFuncHandle.DownloadGoods(GlobalInfo.CurrentUserInfo.UID, GlobalInfo.CurrentUserInfo.SessionID, md5);

               bitmap = UiFunctions.GetBytesToBitmap(bytes);
               _preImages[md5] = bitmap;

               bool isLast;
               // Counting and the completion check happen in one locked step, so exactly one task
               // sees the final total. For example, with 3 downloads, the third to finish, whether
               // it succeeded or failed, gets isLast.
               lock (_downLock) {
                  downSuccess++;
                  isLast = downSuccess + downError == _downTotal;
               }
               //刷新下载进度显示
               RefreshDownProPic(GetDownValue());
               if (isLast) {
                  // Runs on this worker thread; SetPanelEnabel marshals itself to the UI thread.
                  SaveAllHalfPic();
               }
            } catch {
               bool isLastError;
               lock (_downLock) {
                  downError++;
                  isLastError = downSuccess + downError == _downTotal;
               }
               if (isLastError) {
                  SaveAllHalfPic();
               }
               return null;
            }
            return bitmap;
         });
      }

      #region 改变面板的大小
      /// <summary>
      /// Rebuilds the layout: the top panel fits its buttons, and the preview panel takes what is
      /// left after the other panels and a 30 px gap.
      /// </summary>
      private void flpanelAll_SizeChanged(object sender, EventArgs e) {
         //重新设置三个按钮层的区域大小
         flpanelTop.Width = flpanelAll.Width;
         flpanelTop.Height = GetMaxHeight(flpanelTop);
         panelBottom.Height = flpanelAll.Height - (panelName.Height + flpanelResolution.Height + flpanelTop.Height + flpanelMiddle.Height) - 30;
         panelBottom.Width = panelAuthor.Width = flpanelAll.Width;
         flpanelMiddle.Width = flpanelAll.Width - 10;
         UpdateMarginLeft(); //更新按钮按钮的margin
         UpdateImgBtnLocation();
      }
      #endregion

      #region 图片预览
      /// <summary>
      /// 图片预览界面刷新
      /// </summary>
      private void picParperPre_Paint(object sender, PaintEventArgs e) {
         // Paints nothing until the canvas slot 20 has an image, and also whenever a resize is in
         // progress.
         if (_isStopRefreshPic)
            return;
         if (_partImagesDoll == null || _partImagesDoll.Length <= 20 || _partImagesDoll[20] == null)
            return;

         if (_partImagesDoll != null && _partImagesDoll[20] != null) {
            if (_mainBitmap != null)
               _mainBitmap.Dispose();
            // A fresh canvas on each paint, so images removed from slots don't linger.
            _mainBitmap = new Bitmap(_partImagesDoll[20].Width, _partImagesDoll[20].Height);
         }

         if (_mainBitmap == null) {
            e.Graphics.DrawString("下载失败:人物数据未下载完。", new Font("微软雅黑", 9f),
                              new SolidBrush(Color.Black), 0, 0);
         } else {
            if (_bodyIndex.Count > 0) {
               // The arrows show only when there is a body on that side, which keeps
               // _currentBodyIndex inside the range of _bodyIndex.
               _imgBtns[1].isVisible = (_currentBodyIndex > 0);
               _imgBtns[2].isVisible = (_currentBodyIndex < (_bodyIndex.Count - 1));
            }
            // The canvas is fitted to the panel height and centered horizontally; for example, a
            // 1080 px tall canvas in a 257 px panel gives a scale of about 0.238.
            _scale = panelBottom.Height / (_mainBitmap.Height * 1.0f);

            if (_partImagesDoll == null)
               return;
            var g = Graphics.FromImage(_mainBitmap);
            //贴图
            if (_partImagesDoll != null) {
               for (var i = 0; i < _partImagesDoll.Length; i++) {
                  if (_partImagesDoll[i] == null)
                     continue;
                  // Every part is drawn at the origin in its native size, so the layers are
                  // expected to share one canvas size.
                  g.DrawImage(_partImagesDoll[i],
                             0,
                             0,
                             _partImagesDoll[i].Width,
                             _partImagesDoll[i].Height);
               }
            }
            g.Dispose();
            e.Graphics.DrawImage(_mainBitmap,
                                (panelBottom.Width / 2) - ((_mainBitmap.Width * _scale * 1f) / 2),
                                0,
                                _mainBitmap.Width * _scale * 1f,
                                _mainBitmap.Height * _scale * 1f);

            //贴按钮
            foreach (var imgBtn in _imgBtns) {
               imgBtn.drawButton(e.Graphics, 0, 0);
            }

            var rectClip1 = _imgBtns[0].getRect(1, 0);
            if (_isSaving) {
               // Progress overlay: the dark rectangle covers the save button from d_value to its
               // right edge, so it shrinks as downloads finish.
               e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(85, 0, 0, 0)), new Rectangle(rectClip1.X + d_value, rectClip1.Y, rectClip1.Width - d_value, rectClip1.Height));
            }
         }
      }
      #endregion

      #region 绘制按钮层
      /// <summary>
      /// 按钮层尺寸调整
      /// </summary>
      private void flpanelMiddle_Paint(object sender, PaintEventArgs e) {
         // Clips the panel to a rectangle whose corners are cut in 4 px steps; the height comes
         // from the Tag when it is set.
         var rect = new Rectangle(0, 0, flpanelMiddle.Width, flpanelMiddle.Height / 2);
         var pointList = new List<Point>();
         var w = flpanelMiddle.Width;
         var h = flpanelMiddle.Tag == null ? flpanelMiddle.Height : (int)flpanelMiddle.Tag;

         //四角自带弧度
         pointList.Add(new Point(0, 4));
         pointList.Add(new Point(1, 4));
         pointList.Add(new Point(1, 3));
         pointList.Add(new Point(2, 2));
         pointList.Add(new Point(3, 1));
         pointList.Add(new Point(4, 1));
         pointList.Add(new Point(4, 0));
         pointList.Add(new Point(w - 4, 0));
         pointList.Add(new Point(w - 4, 1));
         pointList.Add(new Point(w - 3, 1));
         pointList.Add(new Point(w - 2, 2));
         pointList.Add(new Point(w - 1, 3));
         pointList.Add(new Point(w - 1, 4));
         pointList.Add(new Point(w, 4));

         pointList.Add(new Point(w, h - 4));
         pointList.Add(new Point(w - 1, h - 4));
         pointList.Add(new Point(w - 1, h - 3));
         pointList.Add(new Point(w - 2, h - 2));
         pointList.Add(new Point(w - 3, h - 1));
         pointList.Add(new Point(w - 4, h - 1));
         pointList.Add(new Point(w - 4, h));
         pointList.Add(new Point(4, h));
         pointList.Add(new Point(4, h - 1));
         pointList.Add(new Point(3, h - 1));
         pointList.Add(new Point(2, h - 2));
         pointList.Add(new Point(1, h - 3));
         pointList.Add(new Point(1, h - 4));
         pointList.Add(new Point(0, h - 4));
         var pointArray = pointList.ToArray();
         var path = new GraphicsPath();
         path.AddPolygon(pointArray);
         flpanelMiddle.Region = new Region(path);
      }
      #endregion

      #region 按钮Click事件
      /// <summary>
      /// Clicking the category already shown does nothing; otherwise the button is highlighted and
      /// its option buttons are rebuilt.
      /// </summary>
      private void btnPartsChoose_Click(object sender, EventArgs e) {
         var dollItem = (DollItem)((Button)sender).Tag;
         if (_beforeItemId == dollItem.Id)
            return;
         _beforeItemId = dollItem.Id;
         _dollSelect = dollItem;
         #region 更新样式
         foreach (var btn in _partsChooseBtn) {
            btn.BackColor = Color.White;
            btn.ForeColor = Color.Black;
         }
         ((Button)sender).BackColor = Color.FromArgb(68, 81, 97);
         ((Button)sender).ForeColor = Color.White;
         #endregion
         MakePreButton(dollItem);
      }

      private void btnPartsMouseMove_Click(object sender, EventArgs e) {
         if (((DollItem)((Button)sender).Tag).Id == _beforeItemId)
            return;
         ((Button)sender).BackColor = Color.LightSlateGray;
         ((Button)sender).ForeColor = Color.White;
      }

      private void btnPartsMouseLeave_Click(object sender, EventArgs e) {
         var dollItem = (DollItem)((Button)sender).Tag;
         if (dollItem.Id != _beforeItemId) {
            ((Button)sender).BackColor = Color.White;
            ((Button)sender).ForeColor = Color.Black;
         }
      }

      /// <summary>
      /// Selecting the same option object again is ignored. The empty option clears the part's
      /// slot; otherwise the image for the screen height is shown, downloading it first if it isn't
      /// cached.
      /// </summary>
      private async void btnParts_Click(object sender, EventArgs e) {
         try {
            var item = (DollItem)((Button)sender).Tag;

            if (_selectItems == null || _selectItems.Length == 0 || _selectItems[_dollSelect.Id] == item)
               return;


            for (var i = 0; i < _choseBtnlist.Count; i++) {
               // Borders match by option name; options in different categories can share a name,
               // but only this category's buttons are in the list.
               _choseBtnlist[i].FlatAppearance.BorderColor = (((DollItem)_choseBtnlist[i].Tag).Name == item.Name) ? Color.BurlyWood : Color.LightGray;
               _choseBtnlist[i].Refresh();
            }

            var size = UiFunctions.GetResolutionHeight().ToString();
            _selectItems[item.Id] = item;
            if (item.Hash == null) {
               //此件为可以穿的
               _partImagesDoll[item.Id] = null;
               panelBottom.Refresh();
               return;
            }
            // A missing image under the CDN760 key falls back to CDN156; other screen sizes get no
            // fallback, and the preview keeps its previous image.
            if (item.Hash[size] == null && size == Resources.CDN760)
               size = Resources.CDN156; // 默认1080


            if (item.Hash[size] != null) {
               var sizeItem = (ItemEx)item.Hash[size];
               var image = (Image)_preImages[sizeItem.Tag.ToString()];
               if (image == null) {
                  var md5 = sizeItem.Tag.ToString();
                  // LoadRes fills the slot and refreshes the preview itself once the download is
                  // done.
                  await LoadRes(md5, sizeItem.Name, item.Id, false);
                  return;
               }

               _partImagesDoll[item.Id] = image;
               picParperPre.Refresh();
            }

         } catch {
         }
      }

      /// <summary>
      /// Hover highlight for the option buttons; the chosen option keeps its border unchanged.
      /// </summary>
      private void btnPartsMouse_Click(object sender, EventArgs e) {
         if (_selectItems == null || _selectItems.Length == 0 || _selectItems[_dollSelect.Id] == null)
            return;
         var item = (DollItem)((Button)sender).Tag;
         if (_selectItems[_dollSelect.Id].Name == item.Name)
            return;
         ((Button)sender).FlatAppearance.BorderColor = Color.BurlyWood;
         ((Button)sender).Refresh();
      }

      private void btnPrePartsMouseLeave_Click(object sender, EventArgs e) {
         if (_selectItems == null || _selectItems.Length == 0 || _selectItems[_dollSelect.Id] == null)
            return;
         var item = (DollItem)((Button)sender).Tag;
         if (_selectItems[_dollSelect.Id].Name == item.Name)
            return;
         ((Button)sender).FlatAppearance.BorderColor = Color.LightGray;
         ((Button)sender).Refresh();
      }
      #endregion

      #region 预览界面移动图片按钮点击相关方法
      /// <summary>
      /// Acts on the button last found under the cursor by MouseMove; -1 ignores the click, and
      /// saving blocks every action.
      /// </summary>
      private void picParperPre_Click(object sender, EventArgs e) {
         if (_isSaving)
            return;
         if (_selectBtnIndex == 0) {
            DownPic();
         } else if (_selectBtnIndex == 1) {
            btnLeftClick();
         } else if (_selectBtnIndex == 2) {
            btnRightClick();
         }
      }

      private void picParperPre_MouseMove(object sender, MouseEventArgs e) {
         for (var i = 0; i < 3; i++) {
            // The first image button under the cursor wins; the tooltip shows only when an arrow
            // is newly entered.
            if (_imgBtns[i].moveIn(e, 1, 0, 0)) {
               if (i != 0 && i != _selectBtnIndex && _imgBtns[i].isVisible) {
                  toolTipMsg.Show("点击左右按钮可更换当前显示的模型", picParperPre);
               }

               if (_imgBtns[i].isVisible)
                  picParperPre.Cursor = Cursors.Hand;

               // A hidden button is treated as no button, so clicks on an invisible arrow do
               // nothing.
               _selectBtnIndex = _imgBtns[i].isVisible ? i : -1;

               picParperPre.Refresh();
               return;
            }
         }
         picParperPre.Cursor = Cursors.Default;
         toolTipMsg.Hide(picParperPre);
         _selectBtnIndex = -1;
         picParperPre.Refresh();
      }

      private void picParperPre_MouseLeave(object sender, EventArgs e) {
         foreach (var imgBtn in _imgBtns) {
            imgBtn.moveOff();
         }
         toolTipMsg.Hide(picParperPre);
         _selectBtnIndex = -1;
         picParperPre.Refresh();
      }
      #endregion
      #region 按钮点击方法
      //左移
      private void btnLeftClick() {
         // No bounds check here; the arrows are hidden at either end, so this is reached only
         // while a previous body exists.
         _currentBodyIndex--;
         UpdateBody();
      }

      //右移
      private void btnRightClick() {
         _currentBodyIndex++;
         UpdateBody();
      }

      #endregion

      private void UpdateImgBtnLocation() {
         var rectClip = _imgBtns[0].getRect(1, 0);
         // The save button is centered 10 px above the preview's bottom, and the arrows are
         // centered vertically at the left and right edges.
         _imgBtns[0].setXY((panelBottom.Width - rectClip.Width) / 2, panelBottom.Height - rectClip.Height - 10);
         rectClip = _imgBtns[1].getRect(1, 0);
         _imgBtns[1].setXY(0, (panelBottom.Height - rectClip.Height) / 2);
         rectClip = _imgBtns[2].getRect(1, 0);
         _imgBtns[2].setXY(panelBottom.Width - rectClip.Width, (panelBottom.Height - rectClip.Height) / 2);

         picParperPre.Refresh(); //强行触发绘画事件
      }

      private void lbl_AuthorName_Click(object sender, EventArgs e) {
         if (OnClickAuthor != null) {
            OnClickAuthor(lbl_AuthorName.Text.Trim(), null);
         }
      }

      private void lbl_Relate_Click(object sender, EventArgs e) {
         if (OnClickRelate != null) {
            OnClickRelate(_goods, null);
         }
      }

      private void lbl_Relate_MouseEnter(object sender, EventArgs e) {
         ((Label)sender).ForeColor = Color.Red;
      }

      private void lbl_Relate_MouseLeave(object sender, EventArgs e) {
         ((Label)sender).ForeColor = Color.Black;
      }
      #region 下载单张原图
      /// <summary>
      /// Checks that a size is checked and a save folder is set, then collects the images of every
      /// chosen part for every checked size and downloads the ones not yet cached.
      /// </summary>
      private void DownPic() {
         var hasSel = false;
         foreach (var chb in _sizeCheck) {
            hasSel = chb.Checked && chb.Enabled;
            if (hasSel) {
               break;
            }
         }
         if (!hasSel) {
            MessageBox.Show(Resources.PICTURE_SIZE, Resources.PROMPT, MessageBoxButtons.OK);
         } else if (SavePathIsNull != null && String.IsNullOrEmpty(GlobalInfo.ProjectRootDirectory)) {
            SavePathIsNull(null, null);
         } else {
            var md5List = new List<ItemEx>();
            try {
               _isSaving = true;
               SetPanelEnabel(false);
               _downTotal = downError = downSuccess = 0;
               foreach (var chb in _sizeCheck) {
                  var size = chb.Tag.ToString();
                  if (chb.Checked && chb.Enabled) {
                     for (var i = 0; i < _selectItems.Length; i++) {
                        if (_selectItems[i] == null || _selectItems[i].Hash == null || _selectItems[i].Hash[size] == null)
                           continue;
                        md5List.Add((ItemEx)_selectItems[i].Hash[size]);
                     }
                  }
               }

               // Cached images are subtracted from the total as the loop meets them, so the
               // counters compare only against real downloads.
               _downTotal = md5List.Count;
               for (var i = 0; i < md5List.Count; i++) {
                  var item = md5List[i];
                  if (_preImages[item.Tag.ToString()] != null) {
                     _downTotal--;
                     continue;
                  }
                  // Not awaited; completion is detected by the counters in DownRes.
                  DownRes(item.Tag.ToString(), item.Name);
               }
               //防止下载总数为0
               if (_downTotal == 0) {
                  SaveAllHalfPic();
               }
            } catch {
               MessageBox.Show(Resources.DOWNLOAD_ERROR, Resources.PROMPT);
               SetPanelEnabel(true);
               _isSaving = false;
            }
         }
      }

      /// <summary>
      /// Writes one PNG per checked size, or CDN156 when none is checked; then it re-enables the
      /// panels and reports the body's resource through OnDownResource.
      /// </summary>
      private void SaveAllHalfPic() {
         if (GlobalInfo.ProjectRootDirectory == "") {
            MessageBox.Show(Resources.DOWNLOAD_NO_PATH, Resources.PROMPT);
            SetPanelEnabel(true);
            _isSaving = false;
         } else {
            var haveReald = false;
            var fileName = "";
            var count = 0;
            foreach (var chb in _sizeCheck) {
               if (!chb.Checked || !chb.Enabled)
                  continue;
               count++;
               haveReald = true;
               SaveHalfPicBySize(chb.Tag.ToString(), ref fileName);
            }
            if (haveReald == false) {
               SaveHalfPicBySize(Resources.CDN156, ref fileName);
            }
            // Several files are reported by the base name only, and a single file by its full file
            // name.
            if (count > 1) {
               MessageBox.Show(Resources.DOWNLOAD_PATH + txtNewName.Text + Resources.FILE,
                               Resources.PROMPT);
            } else {
               MessageBox.Show(Resources.DOWNLOAD_PATH + UiFunctions.GetFileNameEx(fileName) + Resources.FILE,
                               Resources.PROMPT);
            }
            //调用后台记录加速图的下载次数
            var winH = UiFunctions.GetResolutionHeight().ToString();
            var dol = (DollItem)_bodyDataList[_bodyIndex[_currentBodyIndex]];
            // Same CDN760 to CDN156 fallback as in btnParts_Click, so the reported resource is the
            // one the preview shows.
            if (dol != null && dol.Hash[winH] == null && winH == Resources.CDN760) {
               winH = Resources.CDN156;
            }

            if (dol != null && dol.Hash[winH] != null) {
               var rid = Convert.ToInt32(dol.Hash[winH].ToString());
               if (OnDownResource != null) {
                  OnDownResource(new object[] { _goods.ID, rid, _type, _firstID }, null);
               }
            }
            SetPanelEnabel(true);
            _isSaving = false;
         }


      }

      private bool SaveHalfPicBySize(string size, ref string fileName) {
         var isNull = false;
         var path = GlobalInfo.ProjectRootDirectory + @"\";
         UiFunctions.CreateDirectory(path);
         // The name is the typed goods name plus the size key, for example name_1344.png, passed
         // through GetNewNamePath before saving.
         fileName = UiFunctions.GetNewNamePath(path + txtNewName.Text + "_" + size + ".png");
         var img = MakePicAtSize(size);
         // A size whose composite can't be built, because it has no canvas slot 20, writes no
         // file.
         if (img == null) return false;
         UiFunctions.SaveImagePng(img, fileName);

         return isNull;
      }

      /// <summary>
      /// Builds the composite from cached images only, placed at each part's id and drawn in index
      /// order, the same way the preview is stacked.
      /// </summary>
      private Bitmap MakePicAtSize(string size) {
         if (_selectItems == null) return null;
         var pictureAtSize = new Image[_selectItems.Length];
         foreach (var dollItem in _selectItems) {
            if (dollItem == null || dollItem.Hash == null) continue;
            // A part with no image for this size is left out of the composite.
            if (dollItem.Hash[size] == null) continue;
            pictureAtSize[dollItem.Id] = (Image)_preImages[((ItemEx)dollItem.Hash[size]).Tag.ToString()];
         }
         if (pictureAtSize == null || pictureAtSize.Length <= 20 || pictureAtSize[20] == null)
            return null;
         var tempAll = new Bitmap(pictureAtSize[20].Width, pictureAtSize[20].Height);

         var bitmapList = new List<Bitmap>();
         var g = Graphics.FromImage(tempAll);
         foreach (var a in pictureAtSize) {
            if (a == null)
               continue;
            g.DrawImage(a, 0, 0, a.Width, a.Height);
         }

         return tempAll;
      }
      #endregion


      #region 辅助方法
      /// <summary>
      /// 截取资源文件名中的尺寸值，此方法只针对于eg 1344_1080_1321.png
      /// </summary>
      /// <param name="text"></param>
      /// <returns></returns>
      private string GetSize(string text) {
         // For a name starting with Resources.BODY, the size is the first two segments joined by
         // "_"; otherwise it is the first segment, for example "1344" from 1344_1080_1321.png.
         var arr = text.Split('_');
         if (arr == null)
            return "";
         if (arr[0] == Resources.BODY)
            return arr[0] + "_" + arr[1];
         return arr[0];
      }

      /// <summary>
      /// 截取资源文件名中间值，此方法只针对于eg 1344_1080_1321.png
      /// </summary>
      /// <param name="text"></param>
      /// <returns></returns>
      private string GetNameID(string text) {
         // Takes the second-to-last segment, for example "1080" from 1344_1080_1321.png; a name
         // without "_" leaves index -1 and throws.
         var arr = text.Split('_');
         if (arr == null)
            return "";
         return arr[arr.Length - 2];
      }

      /// <summary>
      /// 获取下载图片个数
      /// </summary>
      /// <returns></returns>
      private int GetMaxPic() {
         // Returns the largest part id plus one, and 1 when there are no parts.
         var max = 0;
         foreach (var key in _partDataList.Keys) {
            var item = (DollItem)_partDataList[key];
            if (max < item.Id)
               max = item.Id;
         }
         return max + 1;
      }

      private delegate void RefreshButton(Button btn); //定义跨线程委托
      /// <summary>
      /// Called from worker threads; it re-enters itself on the button's UI thread before touching
      /// the image.
      /// </summary>
      private void RefreshBtn(Button btn) {
         if (btn.InvokeRequired) {
            btn.Invoke(new RefreshButton(RefreshBtn), btn);
         } else {
            var item = (ItemEx)((DollItem)btn.Tag).Hash[Resources.CDN298];
            btn.BackgroundImage = (Bitmap)_preImages[item.Tag.ToString()];
            btn.Refresh();
         }
      }



      private delegate void RefreshFlush();
      private void RefreshPre() {
         if (picParperPre.InvokeRequired) {
            picParperPre.Invoke(new RefreshFlush(RefreshPre));
         } else {
            picParperPre.Refresh();
         }
      }

      private delegate void SetEnabel(bool isEnabled);
      /// <summary>
      /// 禁用/启用 画布
      /// </summary>
      /// <param name="isEnabled"></param>
      private void SetPanelEnabel(bool isEnabled) {
         if (flpanelAll.InvokeRequired) {
            flpanelAll.Invoke(new SetEnabel(SetPanelEnabel), isEnabled);
         } else {

            panelName.Enabled = isEnabled;
            flpanelTop.Enabled = isEnabled;
            flpanelMiddle.Enabled = isEnabled;
         }
      }

      private delegate void RefreshDownPro(int value);
      /// <summary>
      /// 下载进度刷新
      /// </summary>
      private void RefreshDownProPic(int value) {
         if (picParperPre.InvokeRequired) {
            picParperPre.Invoke(new RefreshDownPro(RefreshDownProPic), value);
         } else {
            picParperPre.Refresh();
         }
      }
      private int GetDownValue() {
         // Completed share times the save button width; for example, 2 of 4 done with an 80 px
         // button gives 40. The stored d_value is not clamped, only the return value is.
         var value = (int)((downSuccess + downError) / (_downTotal * 1f) * _imgBtns[0].getRect(1, 0).Width);
         d_value = value;
         return value < 0 ? 0 : value;
      }

      /// <summary>
      /// 清空模型数据
      /// </summary>
      private void ClearAll() {
         _beforeItemId = -1;
         _currentBodyIndex = 0;
         _md5List.Clear();
         _bodyIndex.Clear();
         _loadPicBtnlist.Clear();
         _bodyDataList.Clear();
         _partDataList.Clear();
         _isLoadFirstOver = false;
         Refresh();
      }
      /// <summary>
      /// Lowest button bottom plus 5 px, at least 30 and at most 200; for example, a button at Y 80
      /// that is 37 high gives 122.
      /// </summary>
      private int GetMaxHeight(FlowLayoutPanel flp) {
         var h = 30;
         for (var i = 0; i < flp.Controls.Count; i++) {
            var btn = (Button)flp.Controls[i];
            if (btn.Location.Y + btn.Height + 5 > h) {
               h = btn.Location.Y + btn.Height + 5;
            }
         }
         return h > 200 ? 200 : h;
      }
      #endregion

      #region 组件设计器生成的代码
      protected override void Dispose(bool disposing) {
         if (disposing && components != null) {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      /// <summary>
      /// Designer layout; each size checkbox's Tag is the size key matched against the image
      /// tables, and its Text is the label shown to the user.
      /// </summary>
      private void InitializeComponent() {
         this.components = new Container();
         this.tableLayoutPanel1 = new TableLayoutPanel();
         this.flpanelAll = new GoodsFlowPanel();
         this.panelName = new Panel();
         this.txtNewName = new TextBox();
         this.flpanelResolution = new FlowLayoutPanel();
         this.chb540 = new CheckBox();
         this.chb600 = new CheckBox();
         this.chb720 = new CheckBox();
         this.chbl2 = new CheckBox();
         this.flpanelTop = new FlowLayoutPanel();
         this.flpanelMiddle = new FlowLayoutPanel();
         this.panelAuthor = new Panel();
         this.lbl_AuthorName = new Label();
         this.lbl_Relate = new Label();
         this.panelBottom = new Panel();
         this.picParperPre = new PictureBox();
         this.toolTipMsg = new ToolTip(this.components);
         this.chb960 = new CheckBox();
         this.tableLayoutPanel1.SuspendLayout();
         this.flpanelAll.SuspendLayout();
         this.panelName.SuspendLayout();
         this.flpanelResolution.SuspendLayout();
         this.panelAuthor.SuspendLayout();
         this.panelBottom.SuspendLayout();
         ((ISupportInitialize)(this.picParperPre)).BeginInit();
         this.SuspendLayout();
         // 
         // tableLayoutPanel1
         // 
         this.tableLayoutPanel1.ColumnCount = 3;
         this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 2F));
         this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
         this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 2F));
         this.tableLayoutPanel1.Controls.Add(this.flpanelAll, 1, 0);
         this.tableLayoutPanel1.Dock = DockStyle.Fill;
         this.tableLayoutPanel1.Location = new Point(0, 0);
         this.tableLayoutPanel1.Name = "tableLayoutPanel1";
         this.tableLayoutPanel1.RowCount = 1;
         this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
         this.tableLayoutPanel1.Size = new Size(290, 545);
         this.tableLayoutPanel1.TabIndex = 0;
         // 
         // flpanelAll
         // 
         this.flpanelAll.BackColor = Color.FromArgb(227, 232, 233);
         this.flpanelAll.Controls.Add(this.panelName);
         this.flpanelAll.Controls.Add(this.flpanelResolution);
         this.flpanelAll.Controls.Add(this.flpanelTop);
         this.flpanelAll.Controls.Add(this.flpanelMiddle);
         this.flpanelAll.Controls.Add(this.panelAuthor);
         this.flpanelAll.Controls.Add(this.panelBottom);
         this.flpanelAll.Dock = DockStyle.Fill;
         this.flpanelAll.FlowDirection = FlowDirection.TopDown;
         this.flpanelAll.Location = new Point(2, 0);
         this.flpanelAll.Margin = new Padding(0);
         this.flpanelAll.Name = "flpanelAll";
         this.flpanelAll.Size = new Size(286, 545);
         this.flpanelAll.TabIndex = 0;
         // 
         // panelName
         // 
         this.panelName.Controls.Add(this.txtNewName);
         this.panelName.Location = new Point(3, 0);
         this.panelName.Margin = new Padding(3, 0, 0, 0);
         this.panelName.Name = "panelName";
         this.panelName.Size = new Size(260, 33);
         this.panelName.TabIndex = 23;
         // 
         // txtNewName
         // 
         this.txtNewName.Location = new Point(0, 6);
         this.txtNewName.Margin = new Padding(0);
         this.txtNewName.Name = "txtNewName";
         this.txtNewName.Size = new Size(253, 21);
         this.txtNewName.TabIndex = 6;
         // 
         // flpanelResolution
         // 
         this.flpanelResolution.AutoSize = true;
         this.flpanelResolution.Controls.Add(this.chb540);
         this.flpanelResolution.Controls.Add(this.chb600);
         this.flpanelResolution.Controls.Add(this.chb720);
         this.flpanelResolution.Controls.Add(this.chb960);
         this.flpanelResolution.Controls.Add(this.chbl2);
         this.flpanelResolution.Location = new Point(3, 33);
         this.flpanelResolution.Margin = new Padding(3, 0, 0, 0);
         this.flpanelResolution.Name = "flpanelResolution";
         this.flpanelResolution.Size = new Size(259, 36);
         this.flpanelResolution.TabIndex = 27;
         // 
         // chb540
         // 
         this.chb540.AutoSize = true;
         this.chb540.Location = new Point(1, 1);
         this.chb540.Margin = new Padding(1);
         this.chb540.Name = "chb540";
         this.chb540.Size = new Size(66, 16);
         this.chb540.TabIndex = 0;
         this.chb540.Tag = Resources.CDN156;
         this.chb540.Text = Resources.CDN588;
         this.chb540.UseVisualStyleBackColor = true;
         // 
         // chb600
         // 
         this.chb600.AutoSize = true;
         this.chb600.Location = new Point(69, 1);
         this.chb600.Margin = new Padding(1);
         this.chb600.Name = "chb600";
         this.chb600.Size = new Size(66, 16);
         this.chb600.TabIndex = 1;
         this.chb600.Tag = Resources.CDN2102;
         this.chb600.Text = Resources.CDN2112;
         this.chb600.UseVisualStyleBackColor = true;
         // 
         // chb720
         // 
         this.chb720.AutoSize = true;
         this.chb720.BackColor = Color.Transparent;
         this.chb720.Location = new Point(137, 1);
         this.chb720.Margin = new Padding(1);
         this.chb720.Name = "chb720";
         this.chb720.Size = new Size(72, 16);
         this.chb720.TabIndex = 5;
         this.chb720.Tag = Resources.CDN542;
         this.chb720.Text = Resources.CDN552;
         this.chb720.UseVisualStyleBackColor = false;
         // 
         // chbl2
         // 
         this.chbl2.AutoSize = true;
         this.chbl2.Location = new Point(1, 19);
         this.chbl2.Margin = new Padding(1, 1, 0, 1);
         this.chbl2.Name = "chbl2";
         this.chbl2.Size = new Size(48, 16);
         this.chbl2.TabIndex = 2;
         this.chbl2.Tag = Resources.CDN510;
         this.chbl2.Text = Resources.CDN518;
         this.chbl2.UseVisualStyleBackColor = true;
         // 
         // flpanelTop
         // 
         this.flpanelTop.Location = new Point(3, 72);
         this.flpanelTop.Name = "flpanelTop";
         this.flpanelTop.Size = new Size(260, 40);
         this.flpanelTop.TabIndex = 26;
         // 
         // flpanelMiddle
         // 
         this.flpanelMiddle.AutoScroll = true;
         this.flpanelMiddle.BackColor = Color.White;
         this.flpanelMiddle.Location = new Point(6, 115);
         this.flpanelMiddle.Margin = new Padding(6, 0, 0, 0);
         this.flpanelMiddle.Name = "flpanelMiddle";
         this.flpanelMiddle.Size = new Size(260, 88);
         this.flpanelMiddle.TabIndex = 28;
         this.flpanelMiddle.Paint += new PaintEventHandler(this.flpanelMiddle_Paint);
         // 
         // panelAuthor
         // 
         this.panelAuthor.Controls.Add(this.lbl_AuthorName);
         this.panelAuthor.Controls.Add(this.lbl_Relate);
         this.panelAuthor.Location = new Point(0, 203);
         this.panelAuthor.Margin = new Padding(0);
         this.panelAuthor.Name = "panelAuthor";
         this.panelAuthor.Size = new Size(260, 24);
         this.panelAuthor.TabIndex = 25;
         // 
         // lbl_AuthorName
         // 
         this.lbl_AuthorName.AutoSize = true;
         this.lbl_AuthorName.BackColor = Color.Transparent;
         this.lbl_AuthorName.Cursor = Cursors.Hand;
         this.lbl_AuthorName.Location = new Point(8, 5);
         this.lbl_AuthorName.Name = "lbl_AuthorName";
         this.lbl_AuthorName.Size = new Size(59, 12);
         this.lbl_AuthorName.TabIndex = 4;
         this.lbl_AuthorName.Text = Resources.CDN2242;
         this.lbl_AuthorName.Click += new EventHandler(this.lbl_AuthorName_Click);
         this.lbl_AuthorName.MouseEnter += new EventHandler(this.lbl_Relate_MouseEnter);
         this.lbl_AuthorName.MouseLeave += new EventHandler(this.lbl_Relate_MouseLeave);
         // 
         // lbl_Relate
         // 
         this.lbl_Relate.Anchor = AnchorStyles.Top | AnchorStyles.Right;
         this.lbl_Relate.AutoSize = true;
         this.lbl_Relate.BackColor = Color.Transparent;
         this.lbl_Relate.Cursor = Cursors.Hand;
         this.lbl_Relate.Location = new Point(200, 5);
         this.lbl_Relate.Name = "lbl_Relate";
         this.lbl_Relate.Size = new Size(53, 12);
         this.lbl_Relate.TabIndex = 6;
         this.lbl_Relate.Text = Resources.CDN2280;
         this.lbl_Relate.Visible = false;
         this.lbl_Relate.Click += new EventHandler(this.lbl_Relate_Click);
         this.lbl_Relate.MouseEnter += new EventHandler(this.lbl_Relate_MouseEnter);
         this.lbl_Relate.MouseLeave += new EventHandler(this.lbl_Relate_MouseLeave);
         // 
         // panelBottom
         // 
         this.panelBottom.BackgroundImageLayout = ImageLayout.Center;
         this.panelBottom.Controls.Add(this.picParperPre);
         this.panelBottom.Location = new Point(0, 227);
         this.panelBottom.Margin = new Padding(0);
         this.panelBottom.Name = "panelBottom";
         this.panelBottom.Size = new Size(260, 257);
         this.panelBottom.TabIndex = 24;
         // 
         // picParperPre
         // 
         this.picParperPre.Cursor = Cursors.Default;
         this.picParperPre.Dock = DockStyle.Fill;
         this.picParperPre.Location = new Point(0, 0);
         this.picParperPre.Margin = new Padding(0);
         this.picParperPre.Name = "picParperPre";
         this.picParperPre.Size = new Size(260, 257);
         this.picParperPre.TabIndex = 3;
         this.picParperPre.TabStop = false;
         this.picParperPre.Click += new EventHandler(this.picParperPre_Click);
         this.picParperPre.Paint += new PaintEventHandler(this.picParperPre_Paint);
         this.picParperPre.MouseLeave += new EventHandler(this.picParperPre_MouseLeave);
         this.picParperPre.MouseMove += new MouseEventHandler(this.picParperPre_MouseMove);
         // 
         // chb960
         // 
         this.chb960.AutoSize = true;
         this.chb960.Location = new Point(211, 1);
         this.chb960.Margin = new Padding(1, 1, 0, 1);
         this.chb960.Name = "chb960";
         this.chb960.Size = new Size(48, 16);
         this.chb960.TabIndex = 6;
         this.chb960.Tag = Resources.CDN760;
         this.chb960.Text = Resources.CDN770;
         this.chb960.UseVisualStyleBackColor = true;
         // 
         // PaperDoll
         // 
         this.AutoScaleDimensions = new SizeF(6F, 12F);
         this.AutoScaleMode = AutoScaleMode.Font;
         this.Controls.Add(this.tableLayoutPanel1);
         this.Name = "PaperDoll";
         this.Size = new Size(290, 545);
         this.tableLayoutPanel1.ResumeLayout(false);
         this.flpanelAll.ResumeLayout(false);
         this.flpanelAll.PerformLayout();
         this.panelName.ResumeLayout(false);
         this.panelName.PerformLayout();
         this.flpanelResolution.ResumeLayout(false);
         this.flpanelResolution.PerformLayout();
         this.panelAuthor.ResumeLayout(false);
         this.panelAuthor.PerformLayout();
         this.panelBottom.ResumeLayout(false);
         ((ISupportInitialize)(this.picParperPre)).EndInit();
         this.ResumeLayout(false);
      }
      #endregion
   }


}
