/*
 * Shows one page of history goods for a category and display type as a grid of tiles, draws each
 * tile, and tracks which one is selected. Inite reads the comma-separated GID list from
 * GlobalInfo.HistoryGoodsGidsTable and slices out the current page. It fetches those goods on a
 * background task, puts them back in GID order, and builds one HistoryGoodsPicture per good.
 * Cached thumbnails are shown at once; the rest show a placeholder while up to four download
 * chains fill a shared synchronized image table and repaint their tiles on the UI thread.
 * GetGoodOfHistory or SetGoodsOfHistory loads one good's category record, which
 * GetGoodOfHistoryInPage, GetIndexOfCategory and GetControlOfCategory then read, so one of them
 * must run first.
 */
using System;
using System.Runtime.CompilerServices;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Material.UI;
using Material.UI.Logic;
using Material.Proxy;
using Material.Data;
using Material.UI.Logic.Extensions;

namespace Material.UI.Logic
{
    public partial class HistoryGoodShow : UserControl
    {
        #region 委托
        /// <summary>
        /// Delegates used with Control.Invoke so that methods called from background tasks re-run
        /// themselves on the UI thread.
        /// </summary>
        private delegate void FlowLayoutPointer();
        private delegate void ADDPicturePointer(int index);
        private delegate void RefreshPicturePointer(int gid);
        #endregion
        #region 变量
        //显示的类型（如图片、动态图、拼图...）
        private string _type = string.Empty;

        //是否被选择（是否作为所选模型的历史记录）
        private bool _isSelect;

        //记录总分配了多少个任务
        private int _loadCount = -1;

        //选中要加载的素材，即作为右侧大图显示的素材GID
        private int _gid = -1;

        /// <summary>
        /// Number of tiles that fit on one page, computed by GetCountOfPage from the panel size and
        /// the tile size for the current type.
        /// </summary>
        private int _historyOfOnePage;

        //当前显示的历史商品页码
        private int _historyPageIndex;

        //历史商品总页数
        public int _historyPagesCount;
        //历史商品GID组
        public string _historyGoodsGid;
        //湖区历史商品GID组的一级分类ID
        public int _firstCategoryId;
        //记录是湖区哪个分类下的商品
        public int _classifyGid = -1;

        /// <summary>
        /// Goods of the current page, in the order of the page's GID list; null or empty makes the
        /// panel paint the no-history picture.
        /// </summary>
        private List<Goods> _dataList;
        /// <summary>
        /// Download queue: goods of the page whose thumbnail was not found in the local image
        /// cache.
        /// </summary>
        private List<Goods> _asyncDataList;

        /// <summary>
        /// The most recently created tile; the draw methods read its picture box size for every
        /// tile, which works because all tiles are sized for the same type.
        /// </summary>
        private HistoryGoodsPicture _historyGoodsPic;

        /// <summary>
        /// Category record of the good chosen through SetGoodsOfHistory, read by the page and
        /// category lookup methods.
        /// </summary>
        private GoodsOfHistory _goodsOfHistroy;

        /// <summary>
        /// Thumbnail per goods ID, written from background download tasks and read while painting,
        /// hence the synchronized wrapper created in Inite.
        /// </summary>
        private Hashtable _simages;

        /// <summary>
        /// Placeholder shown while a thumbnail is missing or its download fails; Inite picks it by
        /// display type.
        /// </summary>
        private Image _nullimage;

        /// <summary>
        /// Service entry point, replaced by each background request; SetSimage reuses whichever
        /// instance was created last.
        /// </summary>
        private ExecEnter _execEnter;
        #endregion

        #region 构造函数
        public HistoryGoodShow()
        {
            // Builds the designer controls; nothing is loaded until Inite is awaited.
            InitializeComponent();
        }
        #endregion

        #region 初始化
        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="categoryObject"></param>
        /// <param name="currentPageIndex"></param>
        /// <param name="type"></param>
        public async Task Inite(object categoryObject, int currentPageIndex, string type)
        {
            // The category comes in as object, so a non-Category argument throws
            // InvalidCastException here.
            Category category = (Category)categoryObject;
            if (category == null) return;
            // Asking again for the page already shown (same category, page and type) does nothing,
            // so the grid and its page count stay as they are.
            if(category == null || (category.ID == _firstCategoryId && currentPageIndex == _historyPageIndex && type == _type))
                return;
            // Page count is reset here and recomputed by GetHistoryGids while the page is fetched.
            _historyPagesCount = 0;
            _firstCategoryId = category.ID;
            _historyPageIndex = currentPageIndex;

            // Clearing the list before any early return means the paint handler sees no data and
            // shows the no-history picture.
            if (_dataList != null) _dataList.Clear();
            flowLayoutHistoryGood.Controls.Clear();
            _type = type;
            // History GIDs are stored per category and type under the key "categoryID_type", e.g.
            // "12_Text".
            if (GlobalInfo.HistoryGoodsGidsTable[category.ID + "_" + _type] == null)
            {
                // Repaints the empty panel so the no-history picture replaces the old tiles.
                flowLayoutHistoryGood.Refresh();
                return;
            }
            _historyGoodsGid = GlobalInfo.HistoryGoodsGidsTable[category.ID + "_" + _type].ToString();
            //异步加载历史数据记录
            var goodsList = await GetHistoryGoods(category.ID, currentPageIndex);
            if(goodsList != null)
                _dataList = goodsList;
            else
                _dataList = new List<Goods>();
            // Text and QR code tiles use one placeholder, full-frame tiles another, and every
            // other type a third.
            _nullimage = _type == FormClassifyType.Text || _type == FormClassifyType.QrCode ? Properties.Resources.RES_load_back : _type == FormClassifyType.FullFrame ? Properties.Resources.RES_load_half1 : Properties.Resources.RES_load_half;
            // A fresh table per load, so thumbnails from a previous page are not reused.
            _simages = Hashtable.Synchronized(new Hashtable());
            AddPictureControl();
        }
        private void AddPictureControl()
        {
            // Marshals to the UI thread when called from a background thread, since the loop below
            // creates and adds controls.
            if (flowLayoutHistoryGood.InvokeRequired)
            {
                FlowLayoutPointer addPicture
                    = new FlowLayoutPointer(AddPictureControl);
                flowLayoutHistoryGood.Invoke(addPicture, new object[] { });
            }
            else
            {
                flowLayoutHistoryGood.Controls.Clear();
                // Refilled below with every good that needs a download; asyncLoadData consumes it.
                _asyncDataList = new List<Goods>();
                for (int i = 0; i < _dataList.Count; i++)
                {
                    // Item 1 of the parsed BaseUrl is the cache/download key; a null result means
                    // the URL has no usable key and the placeholder is used.
                    string[] arrayPath = GetBrowseImageMd5(_dataList[i].BaseUrl);
                    // With a null key the placeholder is taken directly, so such goods are not
                    // queued for download.
                    Image image = arrayPath == null ? _nullimage : UiFunctions.GetCacheImage(arrayPath[1]);
                    if (image != null)
                    {
                        _simages[_dataList[i].ID] = image;
                    }
                    else
                    {
                        // Cache miss: show the placeholder now and queue the good so a download
                        // can replace it later.
                        _simages[_dataList[i].ID] = image == null ? _nullimage : image;
                        _asyncDataList.Add(_dataList[i]);
                    }
                    if (_dataList[i] == null || _simages[_dataList[i].ID] == null)
                        continue;
                    // A new tile per good, sized for the current type; AddPictureBox reads this
                    // field rather than taking a parameter.
                    _historyGoodsPic = new HistoryGoodsPicture();
                    _historyGoodsPic.IniteSize(_type);
                    AddPictureBox(i);
                }
                flowLayoutHistoryGood.Refresh();

                if (flowLayoutHistoryGood.Controls.Count > 0)
                {
                    // Selects the first tile by calling the click handler directly, with null
                    // event args, so the first good is highlighted after each load.
                    PicBox_MouseClick((((HistoryGoodsPicture)flowLayoutHistoryGood.Controls[0]).picGoodShow), null);
                }
                // Started without awaiting; the tiles are already shown, and downloads only
                // replace placeholders.
                asyncLoadData();
            }
        }
        private void AddPictureBox(int index)
        {
            // Guards the case where the tile belongs to another thread; otherwise the tile is set
            // up directly.
            if (_historyGoodsPic.InvokeRequired)
            {
                ADDPicturePointer addPictureBox
                    = new ADDPicturePointer(AddPictureBox);
                _historyGoodsPic.Invoke(addPictureBox, new object[] { index });
            }
            else
            {
                // Both the picture box and the panel carry the good in Tag; the paint, click and
                // panel handlers read it from there.
                _historyGoodsPic.picGoodShow.Tag = _dataList[index];
                _historyGoodsPic.picGoodShow.Paint += DrawHistoryGoodImage;
                _historyGoodsPic.picGoodShow.MouseClick += PicBox_MouseClick;
                _historyGoodsPic.panelClassfy.Tag = _dataList[index];
                // Music tiles open their item by double-clicking the picture, since a single click
                // only selects it; other types open by clicking the tile's panel.
                if (_type == FormClassifyType.Music || _type == FormClassifyType.BackMusic)
                {
                    _historyGoodsPic.picGoodShow.MouseDoubleClick += panelClassfy_MouseClick;
                }
                else
                {
                    _historyGoodsPic.panelClassfy.MouseClick += panelClassfy_MouseClick;
                }

                // The flow panel arranges tiles in insertion order, which matches the order of
                // _dataList.
                flowLayoutHistoryGood.Controls.Add(_historyGoodsPic);
            }
        }

        //异步加载页面
        private Task<List<Goods>> GetHistoryGoods(int firstCategoryId, int currentPageIndex)
        {
            // Computed before Task.Run because it measures controls through GetCountOfPage, which
            // must happen on the UI thread.
            var newGids = this.GetHistoryGids(currentPageIndex);
            return Task.Run(() =>
            {
                _execEnter = ExecEnter.Create();
                _execEnter.BusinessFuncHandle.GoodsOfHistoryUrlTemplate = GlobalInfo.AppBaseUrl + GlobalInfo.AppUrlInfo.GoodsByHistory;
                _execEnter.BusinessFuncHandle.ToolVersion = GlobalInfo.Version;

                // Sends the page's GIDs, type, page index and the current user's session to the
                // history service.
                var goodsList = _execEnter.BusinessFuncHandle.GetGoodsOfHistoryList(firstCategoryId, newGids, _type, currentPageIndex,
                                                        GlobalInfo.CurrentUserInfo.UID,
                                                        GlobalInfo.CurrentUserInfo.SessionID);
                // The service's order is not relied on; the list is rearranged to match the GID
                // string.
                goodsList = GetSortGoodList(goodsList, newGids);
                return goodsList;
            });
        }

        //异步加载素材数据
        private async void asyncLoadData()
        {
            //设置总共需要加载多少张素材
            var totalCount = 4;
            // Nothing to download when every thumbnail came from the cache.
            if (_asyncDataList.Count == 0)
                return;
            // Starts at most four download chains; e.g. with 6 queued goods, chains take indexes 0
            // to 3, and the first two to finish take 4 and 5.
            totalCount = _asyncDataList.Count >= totalCount ? totalCount : _asyncDataList.Count;

            // Shared cursor into the queue; each Interlocked.Increment claims the next unclaimed
            // index, so no good is downloaded twice.
            _loadCount = -1;

            for (int i = 0; i < totalCount; i++)//总加载总数控制
            {
                int next = System.Threading.Interlocked.Increment(ref _loadCount);
                if (next >= _asyncDataList.Count)
                    break;
                string[] array_path = GetBrowseImageMd5(_asyncDataList[next].BaseUrl);
                // Not awaited: each call is an independent chain that keeps claiming work until
                // the queue is exhausted.
                SetSimage(_asyncDataList[next].ID, array_path[1]);
            }
        }

        //当同步完一个，则进入一个
        private Task SetSimage(int gid, string md5)
        {
            return Task.Run(() =>
            {
                // An empty key, as from a BaseUrl like "a|", gets the placeholder without a
                // download.
                if (md5 != "")
                {
                    // URL templates are set on the shared service object before each download,
                    // since another request may have replaced it.
                    _execEnter.BusinessFuncHandle.DownloadGoodsUrlTemplate = GlobalInfo.AppBaseUrl + GlobalInfo.AppUrlInfo.DownloadGoods;
                    _execEnter.BusinessFuncHandle.MiniOssUrlTemplate = GlobalInfo.AppBaseUrl + GlobalInfo.AppUrlInfo.MiniOss;
                    _execEnter.BusinessFuncHandle.ToolVersion = GlobalInfo.Version;
                    var image = UiFunctions.GetBytesToBitmap(
                                            _execEnter.BusinessFuncHandle.DownloadGoods(
                                            GlobalInfo.CurrentUserInfo.UID,
                                            GlobalInfo.CurrentUserInfo.SessionID
                                            , md5));
                    // Bytes that do not convert to a bitmap leave the placeholder in place of the
                    // thumbnail.
                    if (image != null)
                        _simages[gid] = image;
                    else
                        _simages[gid] = _nullimage;
                }
                else
                    _simages[gid] = _nullimage;
                // Repaints only the tile showing this good; RefreshPicture marshals to the UI
                // thread itself.
                RefreshPicture(gid);
                // After finishing one good, this chain claims the next index; it stops once the
                // counter passes the end of the queue.
                int next = System.Threading.Interlocked.Increment(ref _loadCount);
                if (next >= _asyncDataList.Count)
                    return;
                string[] array_path = GetBrowseImageMd5(_asyncDataList[next].BaseUrl);
                SetSimage(_asyncDataList[next].ID, array_path[1]);
            });
        }
        #endregion

        #region 功能函数
        /// <summary>
        /// 将url字符串转换成数组，如果为空则返回null
        /// </summary>
        /// <param name="url"></param>
        public static string[] GetBrowseImageMd5(string url)
        {
            // Splits the stored URL on '|'. "" gives null, "abc" gives {"", "abc"}, "x|abc" gives
            // {"x", "abc"}, and three or more parts give null. Item 1 is always the image key.
            string[] arrayPath = url.Split('|');
            if (arrayPath.Length <= 1)
            {
                if (arrayPath[0] == "")
                    return null;
                else
                {
                    return new string[] { "", arrayPath[0] };
                }
            }
            else
            {
                if (arrayPath.Length == 2)
                {
                    return arrayPath;
                }
                else
                {
                    return null;
                }
            }
        }
        /// <summary>
        /// 获取当前应该显示的GID组
        /// </summary>
        /// <param name="currentPageIndex"></param>
        /// <returns></returns>
        private string GetHistoryGids(int currentPageIndex)
        {
            // An empty history string is passed through unchanged and makes no page calculation.
            if (_historyGoodsGid == "")
                return _historyGoodsGid;
            string tmpGids;
            string newGroupGid = "";
            if (_historyGoodsGid.Contains(','))
            {
                tmpGids = _historyGoodsGid;
            }
            else
            {
                tmpGids = _historyGoodsGid;
            }
            string[] array_num = tmpGids.Split(',');
            if (array_num.Length == 0)
                return _historyGoodsGid;
            // Sets _historyOfOnePage for the current panel and tile size before pages are counted.
            GetCountOfPage();
            // Pages are rounded up: with 6 per page and 14 GIDs, 14 / 6 = 2 full pages plus a
            // remainder of 2, giving 3 pages.
            int lastCount = array_num.Length % _historyOfOnePage;
            _historyPagesCount = array_num.Length / _historyOfOnePage;
            if (_historyPagesCount > 0)
            {
                if (lastCount > 0)
                {
                    _historyPagesCount++;
                }
            }
            else
            {
                // Fewer GIDs than one page holds: all of them form page 1, so the whole string is
                // returned.
                if (_historyPagesCount == 0)
                {
                    _historyPagesCount = 1;
                    return _historyGoodsGid;
                }
            }

            int maxCount = 0;
            // The last page holds only the remainder, or a full page when the count divides
            // evenly.
            if (currentPageIndex == _historyPagesCount)//为最后一页
            {
                maxCount = lastCount > 0 ? lastCount : _historyOfOnePage;
            }
            else
            {
                maxCount = _historyOfOnePage;
            }

            // Takes GIDs from index perPage*(page-1) onward, so page must be between 1 and
            // _historyPagesCount. In the example above, page 3 yields indexes 12 and 13 and page 2
            // yields 6 to 11.
            for (int i = _historyOfOnePage * (currentPageIndex - 1); i < maxCount + _historyOfOnePage * (currentPageIndex - 1); i++)
            {
                newGroupGid += array_num[i];
                // A comma is added after every GID except the last one of the slice, so the result
                // has no trailing comma.
                if (i != maxCount + _historyOfOnePage * (currentPageIndex - 1) - 1)
                {
                    newGroupGid += ",";
                }
            }
            return newGroupGid;
        }
        //以gid组方式排序列表
        private List<Goods> GetSortGoodList(List<Goods> goodsList, string gids)
        {
            // A single GID, an empty string or a null list needs no reordering and is returned as
            // is.
            if (gids == "" || !gids.Contains(',') || goodsList == null)
                return goodsList;
            List<Goods> goodList;
            string[] arrayGid = gids.Split(',');

            goodList = new List<Goods>();
            // Outer loop over GIDs keeps the GID order. Goods whose ID is not in the list are
            // dropped, and a repeated GID adds its good again.
            for (int i = 0; i < arrayGid.Length; i++)
            {
                for (int j = 0; j < goodsList.Count; j++)
                {
                    if (arrayGid[i] == goodsList[j].ID.ToString())
                    {
                        goodList.Add(goodsList[j]);
                    }
                }
            }
            return goodList;
        }
        #endregion

        #region 素材绘制函数
        /// <summary>
        /// 绘制图片到模板框中
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DrawHistoryGoodImage(object sender, PaintEventArgs e)
        {
            // The tile's good comes from the picture box Tag set in AddPictureBox.
            Goods gd = (Goods)((PictureBox)sender).Tag;
            if (gd == null)
                return;
            // Only text-like and music types are drawn here; for any other type this handler draws
            // nothing over the picture box.
            if (_type == FormClassifyType.Text || _type == FormClassifyType.TextPath || _type == FormClassifyType.QrCode)
                DrawMainImage(e.Graphics, gd);
            else if (_type == FormClassifyType.Music || _type == FormClassifyType.BackMusic)
                DrawMainMusic(e.Graphics, gd);
        }

        private void DrawMainImage(Graphics g, Goods gd)
        {
            if (gd == null) return;
            // The image is the cached thumbnail, the placeholder, or a finished download,
            // whichever was stored last for this ID.
            Image image = (Image)_simages[gd.ID];

            if (image == null)// 如果该图片不存在,则返回不绘制
            {
                return;
            }
            // The selected good, matching _gid, gets a light grey background and a blue border;
            // the others get white and grey.
            Color color = _gid == gd.ID ? Color.FromArgb(224, 224, 224) : Color.FromArgb(255, 255, 255);

            // One pixel is taken off the width and height so the border drawn at the end stays
            // inside the control.
            Rectangle rect = new Rectangle(0, 0, _historyGoodsPic.picGoodShow.Width - 1, _historyGoodsPic.picGoodShow.Height - 1);
            //用白色填充整个画板
            g.FillRectangle(new SolidBrush(color), new Rectangle(0, 0, rect.Width, rect.Height));
            //画到画板上
            g.DrawImage(image, 0, 0, rect.Width, rect.Height);

            //设置要描述的文本信息
            string comtent = gd.Name;
            // Text is drawn on a 20-pixel half-transparent black strip along the bottom and
            // centred horizontally, shifted 4 pixels left.
            Font font = new Font("Microsoft YaHei", 10);
            //获取文本的长和宽
            SizeF csize = UiFunctions.GetStringSize(g, comtent, font);
            // Goods flagged IsHasDoll get a badge in the top-right corner.
            if (gd.IsHasDoll)
            {
                Image imgDollBack = Properties.Resources.dollBack;
                g.DrawImage(imgDollBack, rect.Width - imgDollBack.Width, 0, imgDollBack.Width, imgDollBack.Height);
            }

            // 背景
            g.FillRectangle(new SolidBrush(Color.FromArgb(150, Color.Black)), new Rectangle(0, rect.Height - 20, rect.Width, 20));

            // 文字
            g.DrawString(comtent, font, new SolidBrush(Color.White), ((rect.Width - csize.Width) / 2.0f) - 4, rect.Height - 17.0f);
            // The border is drawn last so it sits on top of the image, the badge and the caption
            // strip.
            color = _gid == gd.ID ? Color.FromArgb(126, 206, 254) : Color.FromArgb(203, 201, 202);
            g.DrawRectangle(new Pen(color), new Rectangle(0, 0, rect.Width, rect.Height));
        }
        private void DrawMainMusic(Graphics g, Goods gd)
        {
            if (gd == null) return;
            // Clears the tile to white first, since the music bitmap is drawn on top and does not
            // cover the border pixels.
            g.FillRectangle(new SolidBrush(Color.White), new Rectangle(0, 0, _historyGoodsPic.picGoodShow.Width - 1, _historyGoodsPic.picGoodShow.Height - 1));
            // Builds a fresh icon-and-name bitmap on every paint and disposes it at the end of
            // this method.
            Bitmap bitmap = GetBitmap(gd.Name);
            Rectangle rect = new Rectangle(0, 0, bitmap.Width, bitmap.Height);
            g.DrawImage(bitmap, 0, 0, rect.Width, rect.Height);
            // Selected goods get a blue border and the others a light grey one, both within the
            // bitmap bounds.
            if (_gid == gd.ID)
                g.DrawRectangle(new Pen(new SolidBrush(Color.FromArgb(126, 206, 254))), new Rectangle(rect.X, rect.Y, bitmap.Width - 1, bitmap.Height - 1));
            else g.DrawRectangle(new Pen(new SolidBrush(Color.FromArgb(238, 238, 238))), new Rectangle(rect.X, rect.Y, bitmap.Width - 1, bitmap.Height - 1));
            if (bitmap != null) bitmap.Dispose();
        }
        private Bitmap GetBitmap(string msg)
        {
            Bitmap canvas;
            Bitmap iconSound = Properties.Resources.ICO_sound;
            // The canvas is the size of a tile's picture box; the caller owns it and must dispose
            // it.
            canvas = new Bitmap(_historyGoodsPic.picGoodShow.Width, _historyGoodsPic.picGoodShow.Height);
            Graphics g = System.Drawing.Graphics.FromImage(canvas);
            Font font = new Font("Microsoft YaHei", 10);
            // The text height is measured before the name is shortened, and only that height is
            // used, to centre the text vertically.
            SizeF csize = UiFunctions.GetStringSize(g, msg, font);
            // Names are passed through GetStringByLength with a limit of 20 before drawing.
            msg = UiFunctions.GetStringByLength(msg, 20, true);
            // The sound icon is drawn at the left edge, centred vertically; the text starts 5
            // pixels to its right and 3 pixels below centre.
            g.DrawImage(iconSound, 0, (_historyGoodsPic.picGoodShow.Height - iconSound.Height) / 2, iconSound.Width, iconSound.Height);
            g.DrawString(msg, new Font("Microsoft YaHei", 10), new SolidBrush(Color.Black), new Point(iconSound.Width + 5, (int)(_historyGoodsPic.picGoodShow.Height - csize.Height) / 2 + 3));
            // The Graphics object is disposed here; the canvas is returned undisposed.
            if (iconSound != null) iconSound.Dispose();
            if (g != null) g.Dispose();
            return canvas;

        }

        #endregion

        #region Panel 事件
        /// <summary>
        /// Raises PanelClassfyMouseClick with the clicked control as sender; its Tag holds the
        /// Goods, so subscribers can read the chosen good from it.
        /// </summary>
        private void OnPanelClassfyMouseClick(object sender, MouseEventArgs e)
        {
            if (PanelClassfyMouseClick != null)
                PanelClassfyMouseClick(sender, e);
        }
        private void panelClassfy_MouseClick(object sender, MouseEventArgs e)
        {
            OnPanelClassfyMouseClick(sender, e);
        }
        #endregion

        /// <summary>
        /// 获取历史记录的详细信息
        /// </summary>
        /// <param name="goodsObject"></param>
        public async Task GetGoodOfHistory(object goodsObject)
        {
            // The Goods arrives as object, so any other type throws here; only its ID is passed
            // on.
            _goodsOfHistroy = new GoodsOfHistory();
            Goods goods = (Goods)goodsObject;
            await SetGoodsOfHistory(goods.ID);
        }
        /// <summary>
        /// 设置已选类型的记录
        /// </summary>
        /// <param name="gid"></param>
        public async Task SetGoodsOfHistory(int gid)
        {
            // Stores the good's ID as the classification GID and resets the record, so a failed or
            // empty lookup leaves a blank record rather than the previous good.
            _classifyGid = gid;
            _goodsOfHistroy = new GoodsOfHistory();
            var list = await GetGoodsOfHistoryList(gid);
            // Only the first record returned by the service is kept.
            if (list != null && list.Count > 0)
            {
                _goodsOfHistroy = list[0];
            }
        }
        /// <summary>
        /// 获取该素材所在的页码
        /// </summary>
        /// <param name="countOfOnePage"></param>
        /// <returns></returns>
        public async Task<int> GetGoodOfHistoryInPage(int countOfOnePage)
        {
            // Asks the service which page of its third-level category the good falls on for the
            // given page size, and stores that on the record.
            if (_goodsOfHistroy != null)
            {
                _goodsOfHistroy.PageIndex = await GetGoodsPageIndex(_goodsOfHistroy.ThirdCategoryID, _goodsOfHistroy.ID, countOfOnePage);
            }
            return _goodsOfHistroy.PageIndex;
        }

        /// <summary>
        /// 通过指定控件和目录层级获取目录ID
        /// </summary>
        /// <param name="controlObject"></param>
        /// <param name="Index"></param>
        /// <returns></returns>
        public async Task<int> GetIndexOfCategory(object controlObject, int Index)
        {
            // Looks among the child controls whose Tag is a Category for the one matching the
            // loaded record at level 1, 2 or 3. It returns that child's position, or 0 when none
            // matches or the level is outside 1 to 3. It has no await, so it completes
            // synchronously.
            Control control = (Control)controlObject;
            Category cg;
            for (int i = 0; i < control.Controls.Count; i++)
            {
                cg = (Category)control.Controls[i].Tag;
                if (Index == 1)//1级目录
                {
                    if (cg != null && _goodsOfHistroy.FirstCategoryID == cg.ID)
                        return i;
                }
                else if (Index == 2)
                {
                    if (_goodsOfHistroy.SecondCategoryID == cg.ID)
                        return i;
                }
                else if (Index == 3)
                {
                    if (_goodsOfHistroy.ThirdCategoryID == cg.ID)
                        return i;
                }
            }
            return 0;
        }

        /// <summary>
        /// 获取该素材所在页码所对应的那个Label
        /// </summary>
        /// <param name="controlObject"></param>
        /// <returns></returns>
        public async Task<Label> GetControlOfCategory(object controlObject)
        {
            // Every checked child's Tag must be a boxed int page number, since the cast below
            // would throw for anything else.
            Control control = (Control)controlObject;
            Label label = new Label();
            for (int i = 0; i < control.Controls.Count; i++)
            {
                //判断当前页数是否为目标页数
                if ((int)control.Controls[i].Tag == _goodsOfHistroy.PageIndex)
                {
                    label = (Label)control.Controls[i];
                    return label;
                }
                // When no child matches, the new Label is returned with Tag 1 if the container had
                // at least one child, otherwise with Tag null.
                label.Tag = 1;
            }
            return label;
        }

        //异步获取历史记录信息
        private Task<List<GoodsOfHistory>> GetGoodsOfHistoryList(int gids)
        {
            // Runs on a background thread and replaces the shared service object before asking for
            // the good's category record; the 3 is passed to the service as given.
            return Task.Run(() =>
            {
                _execEnter = ExecEnter.Create();
                _execEnter.BusinessFuncHandle.GoodsCategoryIDUrlTemplate = GlobalInfo.AppBaseUrl + GlobalInfo.AppUrlInfo.GoodsCategoryID;
                _execEnter.BusinessFuncHandle.ToolVersion = GlobalInfo.Version;
                var goodsOfHistoryList = _execEnter.BusinessFuncHandle.GetGoodsOfCategoryList(gids.ToString(), 3,
                                                                                              GlobalInfo.CurrentUserInfo.UID,
                                                                                              GlobalInfo.CurrentUserInfo.SessionID);
                return goodsOfHistoryList;
            });
        }

        //异步获取历史记录分页信息
        private Task<int> GetGoodsPageIndex(int cid, int gid, int countOfOnePage)
        {
            // Background request for the page number of good gid within category cid, for the
            // given page size.
            return Task.Run(() =>
            {
                _execEnter = ExecEnter.Create();
                _execEnter.BusinessFuncHandle.PageIndexUrlTemplate = GlobalInfo.AppBaseUrl + GlobalInfo.AppUrlInfo.GoodsInPage;
                _execEnter.BusinessFuncHandle.ToolVersion = GlobalInfo.Version;
                var pageIndex = _execEnter.BusinessFuncHandle.GetPageIndex(cid, gid, countOfOnePage,
                                                        GlobalInfo.CurrentUserInfo.UID,
                                                        GlobalInfo.CurrentUserInfo.SessionID);
                return pageIndex;
            });
        }
        /// <summary>
        /// 鼠标点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void PicBox_MouseClick(object sender, MouseEventArgs e)
        {
            // Keeps the previous selection so its tile can be repainted without the highlight.
            PictureBox pBox = (PictureBox)sender;
            // Also called directly from AddPictureControl with null event args, so e must not be
            // used here.
            int gdId = _gid;
            _gid = ((Goods)pBox.Tag).ID;
            if (_gid != -1)
            {
                // Repaints the previously selected tile; the clicked box is repainted next so it
                // shows the new highlight.
                RefreshPicture(gdId);
            }
            pBox.Refresh();
        }
        private void RefreshPicture(int gid)
        {
            Goods gd;
            // Repaints every tile showing the given good. All children are expected to be
            // HistoryGoodsPicture tiles, as AddPictureBox adds.
            foreach (Control ctl in flowLayoutHistoryGood.Controls)
            {
                gd = (Goods)((HistoryGoodsPicture)ctl).picGoodShow.Tag;
                if (gd == null || gd.ID != gid) continue;
                if (gd.ID == gid)
                {
                    // Background download tasks call this method, so the repaint is marshalled to
                    // the tile's UI thread.
                    if (ctl.InvokeRequired)
                    {
                        RefreshPicturePointer refreshPicture
                            = new RefreshPicturePointer(RefreshPicture);
                        ctl.Invoke(refreshPicture, new object[] { gid });
                    }
                    else

                        ctl.Refresh();
                }
            }
        }
        /// <summary>
        /// 获取显示的张数及所在容器的宽度
        /// </summary>
        public void GetCountOfPage()
        {
            // Builds a sample tile sized for the current type and counts how many fit inside the
            // panel padding (12 left, 15 top). For example, a 165x115 panel with 50x40 tiles gives
            // 153/50 = 3 columns and 100/40 = 2 rows, so 6 per page.
            _historyOfOnePage = 15;
            // Side effect: this replaces _historyGoodsPic, whose size the draw methods use.
            _historyGoodsPic = new HistoryGoodsPicture();
            _historyGoodsPic.IniteSize(_type);
            _historyOfOnePage = ((flowLayoutHistoryGood.Width - 12) / _historyGoodsPic.Width * ((flowLayoutHistoryGood.Height - 15) / _historyGoodsPic.Height));
        }

        private void flowLayoutHistoryGood_Paint(object sender, PaintEventArgs e)
        {
            // An empty page shows the no-history picture with a hand cursor, since clicking the
            // empty panel raises OnBackClick.
            if (_dataList == null || _dataList.Count == 0)
            {
                this.Cursor = Cursors.Hand;
                Bitmap image = Material.UI.Logic.Properties.Resources.RES_no_history;
                e.Graphics.DrawImage(image, (this.Width - image.Width) / 2, (this.Height - image.Width) / 2, image.Width, image.Height);
            }
            else
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Raised when a tile is opened; the sender's Tag holds the Goods.
        /// </summary>
        public event MouseEventHandler PanelClassfyMouseClick;
        private void flowLayoutHistoryGood_Click(object sender, EventArgs e)
        {
            // A click only goes back when no goods are shown; clicks on a filled panel are ignored
            // here.
            if (_dataList == null || _dataList.Count == 0)
            {
                if (OnBackClick != null)
                    OnBackClick(sender, null);
            }
        }
        /// <summary>
        /// Raised with null event args when the empty history panel is clicked.
        /// </summary>
        public event MouseEventHandler OnBackClick;


    }
}
