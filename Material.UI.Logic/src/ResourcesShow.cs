/*
 * Shows one goods item's resources either as a grid of thumbnail images or as a list of music rows
 * that grows while the user scrolls. BindResources groups the flat resource list into ResItem
 * entries keyed by a main name parsed from each resource's Extra string, then MakePicItem rebuilds
 * the child controls of flpResources. In picture mode each thumbnail starts with a placeholder
 * bitmap; AsyncLoadPic then starts up to four download chains that fill _small_images and repaint
 * each PictureBox. In music mode a first batch of rows is added, and the scroll and wheel handlers
 * append more. Clicks, playback and download requests are passed on to the host through the public
 * events, and _type steers sizes, parsing and mode throughout.
 */
using AudioSystem;
using Material.Data;
using Material.Proxy;
using Material.UI.Logic.Extensions;
using Material.UI.Logic.Properties;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Material.UI.Logic
{
    // 资源单个显示列表
    public class ResourcesShow : UserControl
    {
        /// <summary>
        /// Replaced inside every LoadRes call just before that call's download, so it only holds
        /// the handle created by the latest call.
        /// </summary>
        private ExecEnter _execEnter;
        /// <summary>
        /// The complete list given to BindResources, kept so that a 人偶素材 click can hand it on
        /// through OnShowBackDoll.
        /// </summary>
        private List<GoodsResources> _allResList;
        private Goods _goods;
        /// <summary>
        /// Category string that picks item size, parsing rules, placeholder image and picture or
        /// music mode; it is compared against literals such as "人偶素材", "配件素材", "VS_BACK" and "WEB",
        /// and checked with UiFunctions.CheckMusicType.
        /// </summary>
        private string _type;
        /// <summary>
        /// Copied onto every MusicItem created by AddMusicToPanel.
        /// </summary>
        private int _firstID;

        /// <summary>
        /// Placeholder drawn in a thumbnail until its download has put a bitmap into _small_images;
        /// BindResources picks it according to _type.
        /// </summary>
        private System.Drawing.Bitmap _null_bitmap;
        private System.Drawing.Bitmap _music_ico;

        /// <summary>
        /// Resources whose Extra begins with a backslash segment containing "打底"; for goods with
        /// IsHasDoll, a non-empty list here replaces resList as the source when grouping non-WEB
        /// items.
        /// </summary>
        private List<GoodsResources> _bgDollResList;

        // 资源列表变量结构：Key=主键名，Hash=子属性，Key2=子属性名，Value2=实体类
        private List<ResItem> _RESList;
        /// <summary>
        /// Maps a resource md5 to its thumbnail bitmap; it is written by LoadRes on thread-pool
        /// threads and read by DarwImage on the UI thread, which is why it is wrapped with
        /// Hashtable.Synchronized.
        /// </summary>
        private Hashtable _small_images;
        private Hashtable _big_images;

        // 要处理的项目的大小
        private Size _showItemSize;
        // 行间距
        private int _rowSpan;
        // 列间距
        private int _colSpan;
        // 出现过的md5列表
        private List<string> _md5List;
        // 载入图片计数器
        private int _loadCount;

        // 当前选择的资源图片
        private ResItem _currentSelectPicResItem;
        // 正在播放的音乐
        private ResItem _currentPlayMusicResItem;
        // 上次选择的音乐
        private MusicItem _beforeClickMusicItem;

        // 音乐一次显示个数
        private int _musicOnceCount;
        // 当前音乐显示个数
        private int _currentCount;

        #region 颜色定义
        /// <summary>
        /// Border color of the selected thumbnail or music row; _defaultColor is the border of
        /// thumbnails that are not selected.
        /// </summary>
        private Color _selectColor;      //蓝色
        private Color _defaultColor;     //灰色
        /// <summary>
        /// DrawMusicItem fills rows with even index in _fillColor1 and rows with odd index in
        /// _fillColor2; _fillColor2 is also the control's background.
        /// </summary>
        private Color _fillColor1;       //浅灰
        private Color _fillColor2;       //蓝灰

        /// <summary>
        /// Returns the live list itself, which every BindResources call clears and fills again.
        /// </summary>
        public List<ResItem> RESList
        {
            get
            {
                return _RESList;
            }
        }
        #endregion

        /// <summary>
        /// Created the first time a WEB binding produces no thumbnails, then docked over the whole
        /// control; later bindings only show or hide it.
        /// </summary>
        private PictureBox _noPic;

        /// <summary>
        /// AddMusicToPanel reads this value to mark a rebuilt row as playing; addMusic_OnPlayMusic
        /// replaces it whenever a row starts or stops playback.
        /// </summary>
        public ResItem CurrentPlayMusicResItem
        {
            get
            {
                return _currentPlayMusicResItem;
            }
            set
            {
                _currentPlayMusicResItem = value;
            }
        }

        #region 事件声明
        // 用户单击图片事件
        public event EventHandler OnClickPicBox;
        // 用户单击人偶前景触发的事件
        public event EventHandler OnShowBackDoll;
        // 用户请求下载资源事件
        public event EventHandler OnDownResouce;
        // 用户点击播放/暂停事件
        public event EventHandler OnPlayMusic;
        // 保存路径无效
        public event EventHandler SavePathIsNull;
        // 点击案例作者事件
        public event EventHandler OnClickAuthor;
        #endregion
        /// <summary>
        /// User painting with double buffering keeps the custom-drawn thumbnails and rows from
        /// flickering when this.Refresh repaints them all at once.
        /// </summary>
        public ResourcesShow()
        {
            InitializeComponent();

            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.DoubleBuffer, true);

            _selectColor = Color.FromArgb(126, 206, 254);       //蓝色
            _defaultColor = Color.FromArgb(203, 201, 202);      //灰色
            _fillColor1 = Color.FromArgb(244, 246, 246);        //白色
            _fillColor2 = Color.FromArgb(227, 232, 233);        //灰色

            this.BackColor = _fillColor2;
            // Both the scrollbar and the wheel feed the music-mode batch loading; in picture mode
            // the two handlers return at once.
            this.flpResources.Scroll += new ScrollEventHandler(flpResources_Scroll);
            this.flpResources.MouseWheel += new MouseEventHandler(flpResources_MouseWheel);

            _RESList = new List<ResItem>();
            _small_images = Hashtable.Synchronized(new Hashtable());
            _big_images = new Hashtable();
            _md5List = new List<string>();
            // Starts at -1 so that the first Interlocked.Increment in LoadPicSingle claims control
            // index 0.
            _loadCount = -1;
            _bgDollResList = new List<GoodsResources>();

            // InitializeComponent never assigns components, so Dispose only runs base disposal.
            components = null;

            Audio.init();

        }

        /// <summary>
        /// Has no await, so the whole body runs synchronously on the caller's thread. When resList
        /// is null or empty or goods is null, _RESList is still cleared but the panel keeps its old
        /// controls, because MakePicItem is not called. Every resource must have a non-null Extra,
        /// since each one is split.
        /// </summary>
        public async Task BindResources(List<GoodsResources> resList, Goods goods, string type, int firstID)
        {
            this.Tag = goods;
            _allResList = resList;
            _goods = goods;
            _type = type;
            _firstID = firstID;
            _bgDollResList.Clear();

            //清空上次数据
            _RESList.Clear();
            ResItem res = null;
            // Must run before MakePicItem, because item size, margins and the music batch size all
            // derive from these values; a _type that matches none of its branches keeps the values
            // from the previous binding.
            SetSizeSpan();

            if (resList != null && resList.Count > 0 && _goods != null)
            {
                if (_goods.IsHasDoll)
                {
                    foreach (GoodsResources g in resList)
                    {
                        // Example: the Extra "打底\a_b.png" splits into ["打底", "a_b.png"]; its first
                        // segment contains "打底", so the resource joins _bgDollResList.
                        var extraAry = g.Extra.Split(new char[] { '\\' });
                        if (extraAry != null && extraAry.Length > 0 && extraAry[0].Contains("打底"))
                            _bgDollResList.Add(g);
                    }
                }

                #region 构造RESList
                // "人偶素材" and "WEB" get one placeholder, "VS_BACK" a second, and every other type a
                // third.
                _null_bitmap = (_type == "人偶素材" || _type == "WEB") ? Resources.RES_load_back : (type == "VS_BACK" ? Resources.RES_load_half3 : Resources.RES_load_half2);
                _music_ico = Resources.ICO_sound;

                // First loop: _RESList is still empty here, so rItem is always null and the loop
                // takes the first resource whose main name is not "物种原创" as the base item res.
                // Second loop: each "物种原创" resource gets its own ResItem, holding a copy of the
                // base hash plus that resource under its key. Example: base A under key k1, plus B
                // (k2) and C (k3), gives two items named after A, holding {k1:A, k2:B} and {k1:A,
                // k3:C}.
                if (_type == "WEB")
                {
                    foreach (GoodsResources g in resList)
                    {
                        var main = GetMain(g.Extra);
                        var rItem = GetResItem(main);
                        var key = GetKey(g.Extra);

                        if (main != "物种原创" && rItem == null)
                        {
                            Hashtable hash = new Hashtable();
                            hash[key] = g;
                            res = new ResItem(main, hash);
                            break;
                        }
                    }
                    foreach (GoodsResources g in resList)
                    {
                        var main = GetMain(g.Extra);
                        var rItem = GetResItem(main);
                        var key = GetKey(g.Extra);
                        if (main == "物种原创" && res != null)
                        {
                            Hashtable hash = new Hashtable();
                            foreach (string k in res.Hash.Keys)
                            {
                                hash.Add(k, res.Hash[k]);
                            }
                            hash[key] = g;
                            _RESList.Add(new ResItem(res.Key, hash));
                        }
                    }
                    // When there are no "物种原创" resources, the base item alone is shown; when no
                    // base item exists, nothing is added.
                    if (_RESList.Count == 0 && res != null)
                        _RESList.Add(res);
                }
                else
                {
                    // Resources that share a main name merge into one ResItem, and a later
                    // resource with the same key overwrites the earlier entry; the doll branch
                    // takes main names from GetBgMain instead of GetMain.
                    if (_goods.IsHasDoll && _bgDollResList != null && _bgDollResList.Count > 0)
                    {
                        foreach (GoodsResources g in this._bgDollResList)
                        {
                            // Changes g.Extra in place, so the caller's objects keep the rewritten
                            // name after this call.
                            FormatName(g);
                            var main = GetBgMain(g.Extra);
                            var rItem = GetResItem(main);
                            var key = GetKey(g.Extra);
                            if (rItem == null)
                            {
                                Hashtable hash = new Hashtable();
                                hash[key] = g;
                                this._RESList.Add(new ResItem(main, hash));
                            }
                            else
                            {
                                rItem.Hash[key] = g;
                            }
                        }
                    }
                    else
                    {
                        foreach (GoodsResources g in resList)
                        {
                            FormatName(g);
                            var main = GetMain(g.Extra);
                            var rItem = GetResItem(main);
                            var key = GetKey(g.Extra);
                            if (rItem == null)
                            {
                                Hashtable hash = new Hashtable();
                                hash[key] = g;
                                _RESList.Add(new ResItem(main, hash));
                            }
                            else
                            {
                                rItem.Hash[key] = g;
                            }
                        }
                    }
                }
                #endregion

                //更新界面展示
                MakePicItem();

                // The goods' Extra text is shown as the author label; lblAuthor_Click hands this
                // same text to OnClickAuthor.
                this.lblAuthor.Text = _goods.Extra;
            }
        }

        #region 组建 初始化
        #region MakePicSet
        /// <summary>
        /// 制作画集
        /// </summary>
        public void MakePicItem()
        {
            // Clears the cached bitmaps so that no thumbnail from the previous binding is drawn
            // for a new item with a different md5.
            _small_images.Clear();
            _big_images.Clear();

            var screen = GetScreenStr();
            // Disposes the previous thumbnails and rows before any new ones are added.
            ClearAll();

            //清空单选项
            _currentSelectPicResItem = null;
            // Rows that fit in the visible panel height; for example, a 538-pixel panel and
            // 35-pixel rows give 538 / 35 = 15.
            _musicOnceCount = GetMusicOnceCount();
            _currentCount = 0;

            this.flpResources.VerticalScroll.Minimum = 0;
            // Sets the scroll range to one item height plus 3 pixels for each grouped item.
            this.flpResources.VerticalScroll.Maximum = (_showItemSize.Height + 3) * _RESList.Count;

            string md5;
            foreach (ResItem r in _RESList)
            {
                // In WEB mode every item becomes a thumbnail, so every item must hold an
                // "ACTIVE_1" entry whose md5 receives the placeholder.
                if (_type == "WEB")
                {
                    md5 = ((GoodsResources)r.Hash["ACTIVE_1"]).Md5ByResource;
                    _small_images[md5] = _null_bitmap;
                    AddPicToPanel(r);
                    continue;
                }

                // Non-WEB items with a single entry are never shown. Items holding "ACTIVE_1"
                // become thumbnails, and for 人偶素材 goods with a doll only the first of them is
                // added. Items with exactly two entries and no "ACTIVE_1" become music rows when
                // _type is a music type.
                if (r.Hash.Count > 1)
                {
                    if (r.Hash["ACTIVE_1"] != null)
                    {
                        md5 = ((GoodsResources)r.Hash["ACTIVE_1"]).Md5ByResource;
                        this._md5List.Add(md5);
                        _small_images[md5] = _null_bitmap;

                        AddPicToPanel(r);

                        if (_type == "人偶素材" && this._goods.IsHasDoll)
                            break;
                    }
                    else if (r.Hash.Count == 2 && UiFunctions.CheckMusicType(_type))
                    {
                        // When the whole list fits in one batch, every music item is added.
                        // Otherwise the first pass adds one batch plus a third more; for a batch
                        // of 15 that is 15 + 15 / 3 = 20 rows. The scroll handlers later index
                        // _RESList with _currentCount, so they count on each earlier item having
                        // become a row.
                        if (this._RESList.Count <= _musicOnceCount)
                        {
                            this.AddMusicToPanel(r);
                            _currentCount += 1;
                        }
                        else
                        {
                            if (_currentCount < _musicOnceCount + _musicOnceCount / 3)
                            {
                                this.AddMusicToPanel(r);
                                _currentCount += 1;
                            }
                        }

                    }

                }
            }

            // Counts every grouped item, including those that are not yet shown or that became no
            // control at all.
            this.lbl_countsMsg.Text = "共【" + this._RESList.Count + "】项资源";

            if (!UiFunctions.CheckMusicType(_type))
                updatePicStartX();

            // A WEB binding that produced no thumbnails shows the _noPic overlay in place of an
            // empty grid.
            if (_type == "WEB" && this.flpResources.Controls.Count == 0)
            {
                if (_noPic == null)
                {
                    _noPic = new PictureBox();
                    _noPic.Image = Resources.no_oui;
                    _noPic.SizeMode = PictureBoxSizeMode.CenterImage;
                    _noPic.Dock = DockStyle.Fill;
                    this.Controls.Add(_noPic);
                    _noPic.BringToFront();
                }
                _noPic.Visible = true;
            }
            else
            {
                if (_noPic != null && _noPic.Visible == true)
                    _noPic.Visible = false;

                // The first grouped item starts out selected, so its border is drawn in
                // _selectColor.
                _currentSelectPicResItem = _RESList[0];

                // Thumbnail downloads start only after all PictureBoxes are in the panel, because
                // LoadPicSingle picks its next target by control index.
                if (!UiFunctions.CheckMusicType(_type))
                    AsyncLoadPic();
            }
        }

        /// <summary>
        /// The PictureBox gets no Image; addPic_Paint draws its content from _small_images, and the
        /// Tag carries the ResItem for painting and clicks. Each side takes half of a span, so two
        /// neighbors end up one full span apart.
        /// </summary>
        private void AddPicToPanel(ResItem res)
        {
            PictureBox pb = new PictureBox();
            pb.Size = this._showItemSize;
            pb.Margin = new Padding(this._colSpan / 2, this._rowSpan / 2, this._colSpan / 2, this._rowSpan / 2);
            pb.Tag = res;

            this.flpResources.Controls.Add(pb);
            pb.Paint += new PaintEventHandler(addPic_Paint);
            pb.Click += new EventHandler(addPic_Click);

            pb.MouseEnter += addPic_MouseEnter;
            pb.MouseLeave += addPic_MouseLeave;
        }
        #endregion

        #region updatePicStartX
        /// <summary>
        /// Centers the grid by giving the first control in each row a larger left margin. Example:
        /// width 356 with 230-pixel items and a column span of 10 fits 356 / 240 = 1 column; with
        /// the scrollbar visible, startSpan = (356 - 240 - 15) / 2 = 50, so the first column's left
        /// margin becomes 55.
        /// </summary>
        private void updatePicStartX()
        {
            if (this.flpResources.Controls.Count == 0 || UiFunctions.CheckMusicType(_type))
                return;

            int sizeCont = this.Width / (this._showItemSize.Width + this._colSpan);

            int scrollWidth = (this.flpResources.VerticalScroll.Visible) ? 15 : 0;
            int startSpan = (this.Width - (this._showItemSize.Width + this._colSpan) * sizeCont - scrollWidth) / 2;

            int i;
            Control c;
            for (i = 0; i < this.flpResources.Controls.Count; i++)
            {
                c = this.flpResources.Controls[i];
                // A control whose X position is less than its own width is treated as the first
                // one in its row.
                if (c.Location.X < c.Size.Width)
                {
                    c.Margin = new Padding(startSpan + this._colSpan / 2, this._rowSpan / 2, this._colSpan / 2, this._rowSpan / 2);
                }
                else
                {
                    c.Margin = new Padding(this._colSpan / 2, this._rowSpan / 2, this._colSpan / 2, this._rowSpan / 2);
                }
            }

            // A second pass tests again with the threshold lowered by _colSpan, against the
            // positions left by the first pass; its margins overwrite those the first pass set.
            foreach (Control pb in flpResources.Controls)
            {
                c = (Control)pb;
                if (c.Location.X < c.Size.Width - this._colSpan)
                {
                    c.Margin = new Padding(startSpan + this._colSpan / 2, this._rowSpan / 2, this._colSpan / 2, this._rowSpan / 2);
                }
                else
                {
                    c.Margin = new Padding(this._colSpan / 2, this._rowSpan / 2, this._colSpan / 2, this._rowSpan / 2);
                }
            }
        }
        #endregion

        #region AddMusicToPanel
        /// <summary>
        /// Each row is drawn and driven by MusicItem itself; the Tag carries the ResItem passed
        /// back through the row's events.
        /// </summary>
        private void AddMusicToPanel(ResItem res)
        {
            MusicItem mi = new MusicItem();
            mi.Size = this._showItemSize;
            mi.Margin = new Padding(this._colSpan / 2, this._rowSpan / 2, this._colSpan / 2, this._rowSpan / 2);
            mi.Type = _type;
            mi.FirstID = _firstID;
            mi.Tag = res;

            mi.IsPlaying = false;

            //当音乐是播放的 则显示播放动画
            if (_currentPlayMusicResItem != null)
            {
                // Rows are matched by the ID of the entry stored under each item's own Key, so a
                // row that is rebuilt after rebinding or scrolling is shown as playing again.
                if (((GoodsResources)res.Hash[res.Key]).ID == ((GoodsResources)this._currentPlayMusicResItem.Hash[this._currentPlayMusicResItem.Key]).ID)
                    mi.IsPlaying = true;
            }

            mi.OnClickMusic += new MouseEventHandler(addMusic_OnClickMusic);
            mi.OnPlayMusic += new MouseEventHandler(addMusic_OnPlayMusic);
            mi.OnDownMusic += new MouseEventHandler(addMusic_OnDownMusic);
            mi.SavePathIsNull += new MouseEventHandler(addMusic_SavePathIsNull);

            this.flpResources.Controls.Add(mi);
            // Called only after the row is in the panel and its Tag, Type and FirstID are set.
            mi.BindItem();
        }
        #endregion
        #endregion

        #region 事件处理
        void addPic_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }

        void addPic_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Default;
        }

        #region 音乐事件处理
        /// <summary>
        /// Remembers the last clicked row. A click on a row with a different ID sets IsLost on the
        /// old row and makes the new row current; clicking the same row again changes nothing.
        /// </summary>
        void addMusic_OnClickMusic(object sender, MouseEventArgs e)
        {
            if (_beforeClickMusicItem != null)
            {
                var item = (ResItem)_beforeClickMusicItem.Tag;
                var clickedItem = (ResItem)((MusicItem)sender).Tag;

                if (((GoodsResources)clickedItem.Hash[clickedItem.Key]).ID != ((GoodsResources)item.Hash[item.Key]).ID)
                {
                    _beforeClickMusicItem.IsLost = true;
                    _beforeClickMusicItem = (MusicItem)sender;
                }
            }
            else
            {
                _beforeClickMusicItem = (MusicItem)sender;
            }
        }

        /// <summary>
        /// Here the sender is a ResItem or null, not a control; null clears the playing item. The
        /// event is then passed on to the host with the same sender.
        /// </summary>
        void addMusic_OnPlayMusic(object sender, MouseEventArgs e)
        {
            if (sender == null)
                _currentPlayMusicResItem = null;
            else
                _currentPlayMusicResItem = (ResItem)sender;

            if (OnPlayMusic != null)
            {
                OnPlayMusic(sender, null);
            }
        }

        /// <summary>
        /// Passes the row's download request on to the host unchanged.
        /// </summary>
        void addMusic_OnDownMusic(object sender, MouseEventArgs e)
        {
            if (OnDownResouce != null)
            {
                OnDownResouce(sender, e);
            }
        }

        /// <summary>
        /// Passes the row's report of an empty save path on to the host unchanged.
        /// </summary>
        void addMusic_SavePathIsNull(object sender, MouseEventArgs e)
        {
            if (SavePathIsNull != null)
            {
                SavePathIsNull(sender, e);
            }
        }
        #endregion

        /// <summary>
        /// A changed selection repaints the whole control, so the old border turns gray and the new
        /// one blue. For 人偶素材 goods with a doll, OnShowBackDoll receives an object[] of grouped
        /// list, full list and goods as its sender; every other case raises OnClickPicBox with the
        /// PictureBox as sender.
        /// </summary>
        void addPic_Click(object sender, EventArgs e)
        {
            PictureBox pb = (PictureBox)sender;
            ResItem ir = (ResItem)pb.Tag;

            if (ir != _currentSelectPicResItem)
            {
                _currentSelectPicResItem = ir;
                this.Refresh();
            }

            if (this._goods.IsHasDoll && _type == "人偶素材")
            {
                if (this.OnShowBackDoll != null)
                {
                    this.OnShowBackDoll(new object[] { _RESList, _allResList, _goods }, null);
                }
            }
            else
            {
                if (OnClickPicBox != null)
                {
                    OnClickPicBox(sender, null);
                }
            }
        }

        /// <summary>
        /// The designer hooks this to flpResources.SizeChanged. In music mode, every existing row
        /// is stretched to the panel width minus 19 pixels when the vertical scrollbar shows, or
        /// minus 4 when it does not; in picture mode the grid is centered again.
        /// </summary>
        private void ResourcesShow_SizeChanged(object sender, EventArgs e)
        {
            if (UiFunctions.CheckMusicType(_type))
            {
                _showItemSize.Width = (this.flpResources.Width - ((this.flpResources.VerticalScroll.Visible) ? 19 : 4));

                for (int i = 0; i < flpResources.Controls.Count; i++)
                {
                    this.flpResources.Controls[i].Width = _showItemSize.Width;
                }
            }
            else
            {
                updatePicStartX();
            }
        }
        #endregion

        #region 滚动事件
        /// <summary>
        /// Only a downward wheel turn, with a negative or zero Delta, adds rows: up to one more
        /// batch, stopping once every item has been added.
        /// </summary>
        private void flpResources_MouseWheel(object sender, MouseEventArgs e)
        {
            if (!UiFunctions.CheckMusicType(_type))
                return;

            if (_currentCount == this._RESList.Count)
                return;

            if (e.Delta > 0)
                return;

            var count = _currentCount + _musicOnceCount;
            while (_currentCount < count)
            {
                if (_currentCount == this._RESList.Count)
                    return;

                AddMusicToPanel(this._RESList[_currentCount]);
                _currentCount += 1;
            }
        }

        /// <summary>
        /// Moving the scrollbar to a larger value adds up to one more batch of music rows, as the
        /// wheel handler does.
        /// </summary>
        private void flpResources_Scroll(object sender, ScrollEventArgs e)
        {
            if (!UiFunctions.CheckMusicType(_type))
                return;

            if (_currentCount == this._RESList.Count)
                return;

            if (e.Type == ScrollEventType.First && e.Type == ScrollEventType.Last)
                return;

            if (e.NewValue - e.OldValue > 0)
            {
                var count = _currentCount + _musicOnceCount;
                while (_currentCount < count)
                {
                    if (_currentCount == this._RESList.Count)
                        break;

                    AddMusicToPanel(this._RESList[_currentCount]);
                    _currentCount += 1;
                }
            }
        }
        #endregion

        #region 异步载入图片
        /// <summary>
        /// Starts min(4, control count) download chains at once; with no await, the method returns
        /// before any download finishes.
        /// </summary>
        private async void AsyncLoadPic()
        {
            var count = 4;
            count = count < this.flpResources.Controls.Count ? count : this.flpResources.Controls.Count;

            //清空计数
            this._loadCount = -1;

            for (int i = 0; i < count; i++)
            {
                LoadPicSingle();
            }
        }

        /// <summary>
        /// 加载单张图片
        /// </summary>
        private async void LoadPicSingle()
        {
            // Interlocked.Increment gives every chain a distinct control index, even when several
            // chains ask for their next index at the same moment.
            int index = System.Threading.Interlocked.Increment(ref this._loadCount);
            if (!(index < this.flpResources.Controls.Count))
                return;

            // A control that is not a PictureBox ends this chain without loading anything.
            if (!(this.flpResources.Controls[index] is PictureBox))
                return;

            if (!(index < flpResources.Controls.Count))
                return;

            PictureBox pb = ((PictureBox)this.flpResources.Controls[index]);
            var md5 = ((GoodsResources)((ResItem)pb.Tag).Hash["ACTIVE_1"]).Md5ByResource;

            // LoadRes itself calls LoadPicSingle after each successful download, so each chain
            // moves on to the next free index until the controls run out.
            await this.LoadRes(md5, pb);
        }

        /// <summary>
        /// Runs on a thread-pool thread: it downloads the image bytes for the md5, turns them into
        /// a bitmap, caches the bitmap under the md5, repaints the box and then continues the
        /// chain. Any exception returns null and ends that chain, and the box keeps its
        /// placeholder.
        /// </summary>
        private Task<Bitmap> LoadRes(String md5, PictureBox picBox)
        {
            return Task.Run<Bitmap>(() =>
            {
                Bitmap bitmap;
                try
                {
                    //获取资源
                    _execEnter = ExecEnter.Create();
                    // Download endpoints are built from the application's base URL plus the
                    // configured paths, and are set before the download call.
                    _execEnter.BusinessFuncHandle.DownloadGoodsUrlTemplate = GlobalInfo.AppBaseUrl + GlobalInfo.AppUrlInfo.DownloadGoods;
                    _execEnter.BusinessFuncHandle.MiniOssUrlTemplate = GlobalInfo.AppBaseUrl + GlobalInfo.AppUrlInfo.MiniOss;
                    _execEnter.BusinessFuncHandle.ToolVersion = GlobalInfo.Version;

                    // The request carries the current user's UID and SessionID together with the
                    // resource md5.
                    var imgBytes = _execEnter.BusinessFuncHandle.DownloadGoods(GlobalInfo.CurrentUserInfo.UID, GlobalInfo.CurrentUserInfo.SessionID, md5);

                    //转换图片
                    bitmap = UiFunctions.GetBytesToBitmap(imgBytes);

                    //刷新界面
                    _small_images[md5] = bitmap;
                    // RefreshPic is called after the bitmap is cached, so the repaint finds the
                    // downloaded image and not the placeholder.
                    RefreshPic(picBox);
                    this.LoadPicSingle();
                }
                catch (Exception)
                {
                    bitmap = null;
                }

                return bitmap;
            });
        }

        /// <summary>
        /// Delegate type for Control.Invoke, so RefreshPic can run itself again on the UI thread.
        /// </summary>
        delegate void RefreshPictureBox(PictureBox picBox);
        /// <summary>
        /// Invoke runs the call synchronously on the control's UI thread, so the worker thread
        /// waits until the repaint is done.
        /// </summary>
        private void RefreshPic(PictureBox picBox)
        {
            if (picBox.InvokeRequired)
            {
                picBox.Invoke(new RefreshPictureBox(this.RefreshPic), new object[] { picBox });
            }
            else
            {
                picBox.Refresh();
            }
        }
        #endregion

        #region 绘制Item
        /// <summary>
        /// 主画图部分
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void addPic_Paint(object sender, PaintEventArgs e)
        {
            // Draws a music row or a thumbnail according to _type.
            PictureBox pb = (PictureBox)sender;
            ResItem res = (ResItem)pb.Tag;

            if (UiFunctions.CheckMusicType(_type))
            {
                DrawMusicItem(res, e.Graphics);
            }
            else
            {
                DarwImage(res, e.Graphics);
            }
        }

        /// <summary>
        /// The cached thumbnail, or else the placeholder, is scaled to the item size. The border is
        /// one pixel smaller than the item, because DrawRectangle with a one-pixel pen covers Width
        /// + 1 pixels.
        /// </summary>
        private void DarwImage(ResItem res, Graphics g)
        {
            GoodsResources m = (GoodsResources)res.Hash["ACTIVE_1"];

            Image image = null;

            if (m != null)
            {
                image = (Image)_small_images[m.Md5ByResource];
            }

            if (image != null)
            {
                g.DrawImage(image, 0, 0, _showItemSize.Width, _showItemSize.Height);
            }
            else
            {
                g.DrawImage(_null_bitmap, 0, 0, _showItemSize.Width, _showItemSize.Height);
            }

            Color color = res == this._currentSelectPicResItem ? _selectColor : _defaultColor;
            g.DrawRectangle(new Pen(color), new Rectangle(0, 0, _showItemSize.Width - 1, _showItemSize.Height - 1));
        }

        /// <summary>
        /// Row color alternates by the item's position in _RESList. The icon sits 5 pixels from the
        /// left and is centered vertically; the Key text starts 5 pixels after the icon at y = 12,
        /// and a border is drawn only for the selected item.
        /// </summary>
        private void DrawMusicItem(ResItem res, Graphics g)
        {
            //首先确认奇偶行
            var index = this._RESList.IndexOf(res);
            int Margin = 5;

            Rectangle rect = new Rectangle(0, 0, _showItemSize.Width, _showItemSize.Height);
            if (index % 2 == 0)
            {
                g.FillRectangle(new SolidBrush(_fillColor1), rect);
            }
            else
            {
                g.FillRectangle(new SolidBrush(_fillColor2), rect);
            }

            //画图标
            g.DrawImage(_music_ico, Margin,
                (_showItemSize.Height - _music_ico.Height) / 2,
                _music_ico.Width,
                _music_ico.Height);

            g.DrawString(res.Key, new Font("微软雅黑", 9f), new SolidBrush(Color.Black), new PointF(Margin + _music_ico.Width + 5, 12));

            if (res == this._currentSelectPicResItem)
                g.DrawRectangle(new Pen(_selectColor), new Rectangle(0, 0, _showItemSize.Width - 1, _showItemSize.Height - 1));
        }
        #endregion

        /// <summary>
        /// 获取尺寸地址的字符串
        /// </summary>
        private string GetScreenStr()
        {
            // Music types give "物种原创"; 配件素材 and 人偶素材 at a resolution height of 960 give "common";
            // every other case gives the height as text, for example "1080".
            string screenStr = "common";
            if (UiFunctions.CheckMusicType(_type))
            {
                screenStr = "物种原创";
            }
            else
            {
                if (UiFunctions.GetResolutionHeight() == 960 && (_type == "配件素材" || _type == "人偶素材"))
                    screenStr = "common";
                else
                    screenStr = UiFunctions.GetResolutionHeight().ToString();
            }

            return screenStr;
        }

        /// <summary>
        /// 根据文件名，找出资源段
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public ResItem GetResItem(string key)
        {
            // First looks for an exact match on the group Key.
            foreach (ResItem item in this._RESList)
            {
                if (item.Key == key)
                    return item;
            }

            //如果没有，则进一步寻找
            foreach (ResItem item in this._RESList)
            {
                // Then checks items that hold a "common" entry, comparing the display name parsed
                // from that entry's Extra; null means no item matched.
                if (item.Hash["common"] != null)
                {
                    var name = GetName(((GoodsResources)item.Hash["common"]).Extra);
                    if (name == key)
                        return item;

                }
            }

            return null;
        }

        #region 提取名称
        /// <summary>
        /// 获取打底图案的主键
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        private string GetBgMain(string filename)
        {
            // Keeps the text after the last '+', removes the extension and returns the last '_'
            // segment; for example, "a+b_c_d.png" gives "b_c_d.png", then "b_c_d", then "d".
            if (filename.Contains("+"))
            {
                filename = filename.Substring(filename.LastIndexOf("+") + 1);
            }

            if (filename.Contains("."))
            {
                filename = filename.Substring(0, filename.LastIndexOf("."));
            }

            string[] fileAry = filename.Split(new char[] { '_' });

            if (fileAry.Length > 0)
            {
                return fileAry[fileAry.Length - 1];
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// 获取/组合主键名
        /// </summary>
        private string GetMain(string filename)
        {
            // WEB: a name starting with "物种原创" returns "物種原创" unchanged only in its first segment
            // form "物种原创"; with three or more parts, the parts from index 3 on are joined without
            // separators ("a_b_c_d_e" gives "de", and exactly three parts give an empty name);
            // with fewer parts, the second part is used, or "" when there is only one. Other
            // types: "物种原创_x_y" gives "y", "a_想制_n" gives "n", "a_b" gives "b" and "a" gives "a".
            // For 人偶素材, GetFileNameEx is applied to the result.
            string[] fileAry = filename.Split(new char[] { '_' });
            if (_type == "WEB")
            {
                if (fileAry[0] == "物种原创") return fileAry[0];
                if (fileAry.Length >= 3)
                {
                    var name = "";
                    for (int i = 3; i < fileAry.Length; i++)
                    {
                        name += fileAry[i];
                    }
                    return UiFunctions.GetFileNameEx(name);
                }
                else
                {
                    try
                    {
                        return UiFunctions.GetFileNameEx(fileAry[1]);
                    }
                    catch
                    {
                        return "";
                    }
                }
            }
            else
            {
                //物种
                if (fileAry[0] == "物种原创")
                {
                    string tmp = "";
                    if (fileAry.Length > 2)
                        tmp = fileAry[2];
                    else
                        tmp = fileAry[1];

                    if (_type == "人偶素材")
                    {
                        tmp = UiFunctions.GetFileNameEx(tmp);
                    }

                    return tmp;
                }
                else
                {
                    if (fileAry.Length > 1)
                    {
                        //想制
                        if ((_type == "人偶素材" || _type == "配件素材" || _type == "VS_BACK") && fileAry[1] == "想制")
                        {
                            if (_type == "人偶素材")
                            {
                                return UiFunctions.GetFileNameEx(fileAry[2]);
                            }
                            else
                                return fileAry[2];
                        }
                        else
                        {
                            if (_type == "人偶素材")//服装
                            {
                                return UiFunctions.GetFileNameEx(fileAry[1]);
                            }
                            else
                                return fileAry[1];
                        }
                    }
                    else
                    {
                        return fileAry[0];
                    }
                }
            }
        }

        /// <summary>
        /// 获取/组合主键名
        /// </summary>
        private string GetKey(string filename)
        {
            // Keeps only the text after the last ASCII '+'. WEB: more than three parts give the
            // third, for example "a_b_c_d" gives "c"; otherwise the first two parts are joined, so
            // "a_b_c" gives "a_b". Other types: a "物种原创" name gives "物种原创" itself for music types,
            // or "物种原创_" plus the second part otherwise; any other name gives its first part.
            if (filename.Contains("+")) filename = filename.Substring(filename.LastIndexOf("+") + 1);

            string[] fileAry = filename.Split(new char[] { '_' });

            if (_type == "WEB")
            {
                if (fileAry.Length > 3) return fileAry[2];
                return fileAry[0] + "_" + fileAry[1];
            }
            else
            {
                if (fileAry[0] == "物种原创")
                {
                    if (UiFunctions.CheckMusicType(_type))
                    {
                        return fileAry[0];
                    }
                    else
                    {
                        return fileAry[0] + "_" + fileAry[1];
                    }
                }
                else
                {
                    if (_type == "人偶素材" || _type == "配件素材" || _type == "VS_BACK")
                    {
                        return fileAry[0];
                    }
                    else
                    {
                        return fileAry[0];
                    }
                }
            }
        }

        /// <summary>
        /// 获取在实体项显示的文件名
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private string GetName(string fileName)
        {
            // Names starting with "物种原创" give the fourth part when there are more than three
            // parts, otherwise the third for WEB or the second for other types. Other names give
            // the third part for 配件素材 or the second for other types, and a name without '_' is
            // returned whole.
            string[] nameAry = fileName.Split(new char[] { '_' });

            if (nameAry[0] == "物种原创")
            {
                if (nameAry.Length > 3) return nameAry[3];
                else if (_type == "WEB") return nameAry[2];
                else return nameAry[1];
            }
            else
            {
                if (nameAry.Length > 1)
                {
                    if (_type == "配件素材")
                    {
                        return nameAry[2];
                    }
                    else return nameAry[1];
                }
                else
                {
                    return nameAry[0];
                }
            }
        }
        #endregion

        /// <summary>
        /// 格式化名称
        /// </summary>
        private void FormatName(GoodsResources res)
        {
            // Replaces each full-width '＋' with '_' on the caller's object; the ASCII '+' handled
            // by GetKey and GetBgMain is left untouched.
            if (res == null) return;

            if (res.Extra.IndexOf("＋") != -1)
            {
                res.Extra = res.Extra.Replace("＋", "_");
            }
        }

        private void SetSizeSpan()
        {
            // Thumbnail layouts use fixed pixel sizes; music rows are 35 pixels high and 5 pixels
            // narrower than the panel.
            if (_type == "人偶素材" || _type == "WEB" || _type == "VS_BACK")
            {
                this._showItemSize = new Size(230, 132);
                this._rowSpan = 6;
                this._colSpan = 10;
            }
            else if (_type == "配件素材")
            {
                this._showItemSize = new Size(80, 120);
                this._rowSpan = 6;
                this._colSpan = 6;
            }
            else if (UiFunctions.CheckMusicType(_type))
            {
                this._showItemSize = new Size(this.flpResources.Width - 5, 35);
                this._rowSpan = 2;
                this._colSpan = 2;
            }
        }

        /// <summary>
        /// 清空所有图片等资源
        /// </summary>
        private void ClearAll()
        {
            _md5List.Clear();


            // The children are copied to a list first, because disposing a child removes it from
            // the collection being looped over; Controls.Clear then removes any other children.
            foreach (Control c in flpResources.Controls.Cast<Control>().ToList())
            {
                if (c is PictureBox || c is MusicItem)
                {
                    c.Dispose();
                }
            }

            flpResources.Controls.Clear();
        }

        private void lblAuthor_MouseEnter(object sender, EventArgs e)
        {
            this.lblAuthor.ForeColor = Color.Red;
        }

        private void lblAuthor_MouseLeave(object sender, EventArgs e)
        {
            this.lblAuthor.ForeColor = Color.Black;
        }

        /// <summary>
        /// Passes the trimmed author text as the sender, with null event data.
        /// </summary>
        private void lblAuthor_Click(object sender, EventArgs e)
        {
            if (this.OnClickAuthor != null)
            {
                this.OnClickAuthor(this.lblAuthor.Text.Trim(), null);
            }
        }

        /// <summary>
        /// Integer division, so a panel shorter than one row gives 0.
        /// </summary>
        private int GetMusicOnceCount()
        {
            return this.flpResources.Height / _showItemSize.Height;
        }

        #region 释放与生成的代码

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // components is null throughout, so in practice only base disposal runs here.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblAuthor = new System.Windows.Forms.Label();
            this.lbl_countsMsg = new System.Windows.Forms.Label();
            this.flpResources = new Material.UI.Logic.Extensions.GoodsFlowPanel();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.flpResources, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 52F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(356, 602);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lblAuthor);
            this.panel1.Controls.Add(this.lbl_countsMsg);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 550);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(356, 52);
            this.panel1.TabIndex = 1;
            // 
            // lblAuthor
            // 
            this.lblAuthor.AutoSize = true;
            this.lblAuthor.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblAuthor.Location = new System.Drawing.Point(17, 21);
            this.lblAuthor.Name = "lblAuthor";
            this.lblAuthor.Size = new System.Drawing.Size(23, 12);
            this.lblAuthor.TabIndex = 1;
            this.lblAuthor.Text = "作者";
            this.lblAuthor.Click += new System.EventHandler(this.lblAuthor_Click);
            this.lblAuthor.MouseEnter += new System.EventHandler(this.lblAuthor_MouseEnter);
            this.lblAuthor.MouseLeave += new System.EventHandler(this.lblAuthor_MouseLeave);
            // 
            // lbl_countsMsg
            // 
            this.lbl_countsMsg.AutoSize = true;
            this.lbl_countsMsg.Location = new System.Drawing.Point(17, 2);
            this.lbl_countsMsg.Name = "lbl_countsMsg";
            this.lbl_countsMsg.Size = new System.Drawing.Size(23, 12);
            this.lbl_countsMsg.TabIndex = 0;
            this.lbl_countsMsg.Text = "作者";
            // 
            // flpResources
            // 
            this.flpResources.AutoScroll = true;
            this.flpResources.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flpResources.Location = new System.Drawing.Point(0, 12);
            this.flpResources.Margin = new System.Windows.Forms.Padding(0);
            this.flpResources.Name = "flpResources";
            this.flpResources.Size = new System.Drawing.Size(356, 538);
            this.flpResources.TabIndex = 2;
            this.flpResources.SizeChanged += new System.EventHandler(this.ResourcesShow_SizeChanged);
            // 
            // ResourcesShow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "ResourcesShow";
            this.Size = new System.Drawing.Size(356, 602);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }
        /// <summary>
        /// Three rows: a 12-pixel spacer, flpResources filling the rest, and a 52-pixel footer
        /// panel holding the count label and the author label.
        /// </summary>
        private TableLayoutPanel tableLayoutPanel1;
        private Panel panel1;
        private Label lbl_countsMsg;
        /// <summary>
        /// Its SizeChanged event is what drives ResourcesShow_SizeChanged; the control's own resize
        /// is not hooked.
        /// </summary>
        private GoodsFlowPanel flpResources;
        private Label lblAuthor;
        #endregion
        #endregion


    }
}
