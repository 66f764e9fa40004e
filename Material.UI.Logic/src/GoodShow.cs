/*
 * Shows one category's goods as clickable picture boxes in a flow panel, each drawn with a
 * placeholder until its image is ready. Inite casts the goods and category on the caller's thread.
 * On a worker thread it then picks the placeholder and calls AddPictureControl, which switches to
 * the UI thread, builds one box per item from cached images and queues the rest for download.
 * AsyncLoadData starts up to four SetSimage chains that store downloaded images in the
 * synchronized _simages table and repaint the matching box. A click stores the box's ID in _gid,
 * repaints the old and new selection and raises PicSelected, while GetCountOfPage and
 * GetGoodOfHistoryInPage support paging.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Material.Data;
using Material.Proxy;
using Material.UI.Logic.Properties;
using Material.Utils;


namespace Material.UI.Logic
{
    public partial class GoodShow : UserControl
    {
        /// <summary>
        /// Starts with no type and _gid at -1, meaning nothing is selected; the fixed item sizes
        /// are set after the designer has built the panel.
        /// </summary>
        public GoodShow()
        {
            _type = string.Empty;  //物品类型
            _loadCount = -1;       //加载的图片数量
            _gid = -1;
            InitializeComponent();

            IniteSize();
        }

        /// <summary>
        /// 初始化控件大小
        /// </summary>
        private void IniteSize()
        {
            // These three fixed sizes set the box sizes in AddPictureBox and the item footprint in
            // GetCountOfPage.
            _halfSize = new Size(109, 166);                                //样机的大小
            _backGroundSize = new Size(189, 105);                          //挂景的大小
            _bgmSize = new Size(195, 40);                                  //背景音乐的大小
        }

        /// <summary>
        /// 显示物品
        /// </summary>
        public Task Inite(List<object> goodsObject, object categoryObject, int selectGid = -1)
        {
            string type;
            // Selection to restore once the boxes are rebuilt; -1 makes AddPictureControl select
            // the first box.
            _gid = selectGid;
            var goodList = new List<Goods>();
            if (_dataList != null)//数据
            {
                _dataList.Clear();
            }
            // Touches the panel directly, before any switch of thread, so this part runs on the
            // caller's thread.
            ClearFlowLayoutControl();//清空原物品列表
            flowLayoutGood.Size = Size;

            // Each element must be a Goods; any other type throws InvalidCastException here,
            // before any background work starts.
            for (int i = 0; i < goodsObject.Count; i++)
            {   //将OBJECT 转为PictureBox
                goodList.Add((Goods)goodsObject[i]);
            }
            type = ((Category)categoryObject).CateName;

            _thirdID = ((Category) categoryObject).ID;

            // The rest runs on a pool thread; because AddPictureControl uses a synchronous Invoke,
            // the returned task completes only after the boxes are built on the UI thread.
            return Task.Run(() =>
            {
            if (goodList == null)
            {
                _dataList = new List<Goods>();
            }
            else
            {
                _dataList = goodList;
            }
            _type = type;
            // Basic and background categories share one placeholder, the model category gets
            // another, and every other category a third.
            _nullimage = _type == UiFunctions.GetBasicCateName()
                || type == UiFunctions.GetBackgroundCateName()
                ? Resources.RES_load_back
                : _type == UiFunctions.GetModelCateName() ? Resources.RES_load_half1 : Resources.RES_load_half;

            // A new synchronized table on each call, because download tasks write to it from pool
            // threads while paint handlers read it.
            _simages = Hashtable.Synchronized(new Hashtable());//缓存
            AddPictureControl();
            });
        }

        /// <summary>
        /// 添加物品图片控件
        /// </summary>
        private delegate void FlowLayoutPointer();

        /// <summary>
        /// When called off the UI thread, it runs itself again through a synchronous Invoke on the
        /// panel's thread.
        /// </summary>
        private void AddPictureControl()
        {
            if (flowLayoutGood.InvokeRequired)
            {
                flowLayoutGood.Invoke(new FlowLayoutPointer(AddPictureControl));
            }
            else
            {
                ClearFlowLayoutControl();//清空原物品列表
                _asyncDataList = new List<Goods>();
                for (int i = 0; i < _dataList.Count; i++)
                {
                    // Looks up a locally cached image by the second part of the parsed URL; a URL
                    // that does not parse skips the lookup.
                    var md5str = GetBrowseImageMd5(_dataList[i].BaseUrl);
                    var img = md5str == null ? null : UiFunctions.GetCacheImage(md5str[1]);
                    if (img != null)
                    {
                        _simages[_dataList[i].ID] = img;
                    }
                    else
                    {
                        // With no cached copy, the placeholder is shown for now and the item is
                        // queued for AsyncLoadData.
                        _simages[_dataList[i].ID] = img == null ? _nullimage : img;
                        _asyncDataList.Add(_dataList[i]);
                    }
                    if (_dataList[i] == null || _simages[_dataList[i].ID] == null) continue;
                    // AddPictureBox configures the shared _picBox field, so a fresh box is
                    // assigned before each call.
                    _picBox = new PictureBox();
                    AddPictureBox(i);
                }
                flowLayoutGood.Refresh();
                // Started only after every box exists, so RefreshPicture can find the box for each
                // finished download.
                AsyncLoadData();//异步加载图片

                //解决分类后找不到该物品
                if (flowLayoutGood.Controls.Count > 0)
                {
                    // Selects the earlier item again by ID after the rebuild; every box whose
                    // Goods ID matches is clicked, and if none matches, _gid keeps its value.
                    if (_gid == -1)
                    {
                        PicBox_MouseClick(flowLayoutGood.Controls[0], null);
                    }
                    else
                    {
                        for (int i = 0; i < flowLayoutGood.Controls.Count; i++)
                        {
                            _picBox = (PictureBox)flowLayoutGood.Controls[i];
                            if (((Goods)_picBox.Tag).ID == _gid)
                            {
                                PicBox_MouseClick(_picBox, null);
                            }
                        }
                    }
                }
                else
                {
                    // With no boxes, a click on a box without a Tag leaves _gid unchanged but
                    // still raises PicSelected.
                    PicBox_MouseClick(new PictureBox(), null);
                }
            }
        }

        /// <summary>
        /// 添加物品图片控件
        /// </summary>
        /// <param name="index"></param>

        private delegate void ADDPicturePointer(int index);

        /// <summary>
        /// Works on the _picBox field set by the caller; the Invoke branch passes only the index,
        /// so the field must still hold that box.
        /// </summary>
        private void AddPictureBox(int index)
        {
            if (_picBox.InvokeRequired)
            {
                _picBox.Invoke(new ADDPicturePointer(AddPictureBox), index);
            }
            else
            {
                // Music items use the music size, basic and background items the backdrop size,
                // model items the model size; any other category takes the size of its cached or
                // placeholder image, which must then be a Bitmap.
                _picBox.Size = UiFunctions.CheckMusicType(_type)
                    ? _bgmSize
                    : _type == UiFunctions.GetBackgroundCateName() || _type == UiFunctions.GetBasicCateName()? _backGroundSize 
                    : _type == UiFunctions.GetModelCateName() ? _halfSize : ((Bitmap) _simages[_dataList[index].ID]).Size;

                // Image boxes get 11 px horizontal and 14 px vertical margin, the same extra that
                // GetCountOfPage adds per item.
                if (UiFunctions.CheckMusicType(_type))
                {
                    _picBox.Margin = new Padding(0, 0, 0, 0);
                }
                else
                {
                    _picBox.Margin = new Padding(5, 7, 6, 7);
                }
                _picBox.Cursor = Cursors.Hand;
                // The Goods is stored in Tag and read back by DrawGoodImage, RefreshPicture and
                // PicBox_MouseClick.
                _picBox.Tag = _dataList[index];
                _picBox.Paint += DrawGoodImage;
                _picBox.MouseClick += PicBox_MouseClick;
                flowLayoutGood.Controls.Add(_picBox);
            }
        }

        /// <summary>
        /// 异步加载图片
        /// </summary>
        private async void AsyncLoadData()
        {
            // Caps the first batch at four; for example, 2 pending items start indices 0 and 1,
            // while 10 pending start 0 to 3 and the rest are taken as downloads finish.
            int itemCount = 4;
            if (_asyncDataList.Count == 0)
            {
                return;
            }
            itemCount = _asyncDataList.Count >= itemCount ? itemCount : _asyncDataList.Count;
            // Reset so that the first Interlocked.Increment returns index 0.
            _loadCount = -1;
            for (int i = 0; i < itemCount; i++)
            {
                var index = Interlocked.Increment(ref _loadCount);
                if (index > _asyncDataList.Count - 1) break;
                var md5str = GetBrowseImageMd5(_asyncDataList[index].BaseUrl);
                SetSimage(_asyncDataList[index].ID, md5str == null ? "" : md5str[1]);
            }
        }

        /// <summary>
        /// 下载并保存物品图片
        /// </summary>

        private Task SetSimage(int gid,string md5)
        {
            return Task.Run(() =>
            {
                // An empty md5 comes from a URL that GetBrowseImageMd5 could not parse and leads
                // straight to the placeholder.
                if (md5 != "")
                {
                    // Each call creates its own ExecEnter and stores it in the shared field before
                    // setting the URL templates and version.
                    _execEnter = ExecEnter.Create();
                    _execEnter.BusinessFuncHandle.DownloadGoodsUrlTemplate = GlobalInfo.AppBaseUrl + GlobalInfo.AppUrlInfo.DownloadGoods;
                    _execEnter.BusinessFuncHandle.MiniOssUrlTemplate = GlobalInfo.AppBaseUrl + GlobalInfo.AppUrlInfo.MiniOss;
                    _execEnter.BusinessFuncHandle.ToolVersion = GlobalInfo.Version;
                    // Downloads with the current user's UID and session ID; if the conversion
                    // returns null, the placeholder is kept.
                    var result = UiFunctions.GetBytesToBitmap(_execEnter.BusinessFuncHandle.DownloadGoods(GlobalInfo.CurrentUserInfo.UID,
                        GlobalInfo.CurrentUserInfo.SessionID, md5));
                    if (result != null)
                    {
                        _simages[gid] = result;//更新图片
                    }
                    else
                    {
                        _simages[gid] = _nullimage;//所需
                    }
                }
                else
                {
                    _simages[gid] = _nullimage;//无此图片或者资源图片为空
                }

                RefreshPicture(gid);

                // Each finished download starts the next pending item, so at most four chains run
                // at once. _loadCount is shared by all chains and advanced atomically, so each
                // pending item is taken by exactly one chain.
                var next = Interlocked.Increment(ref _loadCount);
                if (next > _asyncDataList.Count - 1) return;
                var md5str = GetBrowseImageMd5(_asyncDataList[next].BaseUrl);
                SetSimage(_asyncDataList[next].ID, md5str == null ? "" : md5str[1]);
            });
        }

        /// <summary>
        /// 刷新图片
        /// </summary>

        private delegate void RefreshPicturePointer(int gid);

        /// <summary>
        /// Scans the panel for boxes tagged with gid; for a match off the UI thread it runs the
        /// whole method again through Invoke, and that pass repaints.
        /// </summary>
        private void RefreshPicture(int gid)
        {
            foreach (PictureBox pic in flowLayoutGood.Controls)
            {
                Goods tempGoods = (Goods)pic.Tag;
                if (tempGoods == null || tempGoods.ID != gid)
                {
                    continue;
                }
                if (tempGoods.ID == gid)
                {
                    if (pic.InvokeRequired)
                    {
                        pic.Invoke(new RefreshPicturePointer(RefreshPicture), gid);
                    }
                    else
                    {
                        pic.Refresh();
                    }
                }
            }
        }

        /// <summary>
        /// 分类url的md5值
        /// </summary>
        /// <returns></returns>
        public static string[] GetBrowseImageMd5(string url)
        {
            // Splits on '|'. For example, "a|b" returns {"a","b"}, "a|b|c" returns null, ""
            // returns null and "abc" returns {"", "abc"}; callers read element 1.
            string[] md5s = url.Split('|');
            if (md5s.Length > 1)
            {
                if (md5s.Length == 2)
                {
                    return md5s;
                }
                return null;
            }
            if (md5s[0] == "")
            {
                return null;
            }
            return new string[] { "", md5s[0] };
        }

        /// <summary>
        /// 图片控件画背景
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DrawGoodImage(object sender, PaintEventArgs e)
        {
            // The Tag holds the Goods set in AddPictureBox; a box without one draws nothing.
            var good = (Goods)((PictureBox)sender).Tag;
            if (good == null)
            {
                return;
            }
            // Only the model, basic, background and music categories get custom drawing; other
            // categories draw nothing here.
            if (_type == UiFunctions.GetModelCateName()
                || _type == UiFunctions.GetBasicCateName()
                || _type == UiFunctions.GetBackgroundCateName())
            {
                DrawMainImage(e.Graphics, good);
            }
            else if (UiFunctions.CheckMusicType(_type))
            {
                DrawMainMusic(e.Graphics, good);
            }
        }

        /// <summary>
        ///  画样机和挂景图片
        /// </summary>
        /// <param name="g"></param>
        /// <param name="gd"></param>
        private void DrawMainImage(Graphics g, Goods gd)
        {
            if (gd == null)
            {
                return;
            }
            // Holds the placeholder until SetSimage replaces it.
            var img = (Image)_simages[gd.ID];
            if (img == null)
            {
                return;
            }
            // Selected items get a light grey fill and others white; the fill shows only where the
            // image is transparent.
            var txtColor = _gid == gd.ID ? Color.FromArgb(224, 224, 224) : Color.FromArgb(255, 255, 255);
            // Sized from _picBox rather than the sender; every box in these three categories has
            // the same fixed size, and one pixel is taken off so the final border fits inside.
            var imgRec = new Rectangle(0, 0, _picBox.Width - 1, _picBox.Height - 1);
            g.FillRectangle(new SolidBrush(txtColor), new Rectangle(0, 0, imgRec.Width, imgRec.Height));
            g.DrawImage(img, 0, 0, imgRec.Width, imgRec.Height);
            var name = gd.Name;
            if (_type == UiFunctions.GetModelCateName())
            {
                // The name is cut with GetStringByLength to 10 for the narrow model boxes and to
                // 26 for the wider backdrop boxes.
                name = UiFunctions.GetStringByLength(gd.Name, 10, true);
            }
            if (_type == UiFunctions.GetBasicCateName() || _type == UiFunctions.GetBackgroundCateName())
            {
                name = UiFunctions.GetStringByLength(gd.Name, 26, true);
            }
            var sf = new Font("微软雅黑", 10);
            var textSize = UiFunctions.GetStringSize(g, name, sf);


            // Items with IsHasDoll get the doll icon in the top-right corner.
            if (gd.IsHasDoll)    //右上角打上打样图标，测有打样的样机显示
            {
                var dollIcon = Resources.dollBack;
                g.DrawImage(dollIcon, imgRec.Width - dollIcon.Width, 0, dollIcon.Width, dollIcon.Height);
            }



            // A 20 px black strip at alpha 150 runs along the bottom, with the name centred 17 px
            // above the bottom edge; for example, an area 188 px wide with text 60 px wide puts
            // the text at x = 64.
            g.FillRectangle(new SolidBrush(Color.FromArgb(150, Color.Black)), new Rectangle(0, imgRec.Height - 20, imgRec.Width, 20));
            g.DrawString(name, sf, new SolidBrush(Color.White), (imgRec.Width - textSize.Width) / 2f,
                imgRec.Height - 17);
            // The border is blue for the selected item and grey otherwise.
            txtColor = _gid == gd.ID ? Color.FromArgb(126, 206, 254) : Color.FromArgb(203, 201, 202);
            g.DrawRectangle(new Pen(txtColor, 1), new Rectangle(0, 0, imgRec.Width, imgRec.Height));
        }

        /// <summary>
        /// 画背景音乐图片
        /// </summary>
        /// <param name="g"></param>
        /// <param name="gd"></param>
        private void DrawMainMusic(Graphics g, Goods gd)
        {
            if (gd == null)
            {
                return;
            }
            // Fills the music box white, then draws a freshly built icon-and-name bitmap over it.
            var imgSound = new Rectangle(0, 0, _bgmSize.Width - 1, _bgmSize.Height - 1);
            g.FillRectangle(new SolidBrush(Color.White), new Rectangle(0, 0, imgSound.Width, imgSound.Height));
            // GetBitmap builds a new bitmap on every paint.
            var img = GetBitmap(gd.Name);
            var imgRec = new Rectangle(0, 0, img.Width, img.Height);
            g.DrawImage(img, 0, 0, imgRec.Width, imgRec.Height);
            if (_gid == gd.ID)
            {
                g.DrawRectangle(new Pen(new SolidBrush(Color.FromArgb(126, 206, 254))),
                    new Rectangle(imgRec.X, imgRec.Y, img.Width - 1, img.Height - 1));
            }
            else
            {
                g.DrawRectangle(new Pen(new SolidBrush(Color.FromArgb(238, 238, 238))),
                    new Rectangle(imgRec.X, imgRec.Y, img.Width - 1, img.Height - 1));
            }
        }

        /// <summary>
        /// 画背景音乐中的位图
        /// </summary>
        /// <returns></returns>
        private Bitmap GetBitmap(string msg)
        {
            Bitmap returnImage;
            //打开音乐标图
            var img = Resources.ICO_sound;
            // The canvas is the full music box size, with the icon centred vertically at the left
            // edge.
            returnImage = new Bitmap(_bgmSize.Width, _bgmSize.Height);
            var g = Graphics.FromImage(returnImage);

            var sf = new Font("微软雅黑", 10);
            // The height is measured on the full name before it is cut to 20; only the height is
            // used, to centre the text with a 3 px downward shift and 5 px right of the icon.
            var textSize = UiFunctions.GetStringSize(g, msg, sf);
            msg = UiFunctions.GetStringByLength(msg, 20, true);
            g.DrawImage(img, 0, (_bgmSize.Height - img.Height) / 2, img.Width, img.Height);
            g.DrawString(msg, new Font("微软雅黑", 10), new SolidBrush(Color.Black),
                new Point(img.Width + 5, (int)(_bgmSize.Height - textSize.Height) / 2 + 3));
            // Disposes the icon and the drawing surface; the returned bitmap belongs to the
            // caller.
            if (img != null)
            {
                img.Dispose();
            }
            if (g != null)
            {
                g.Dispose();
            }
            return returnImage;
        }

        /// <summary>
        /// 物品被选中
        /// </summary>
        public event MouseEventHandler PicSelected;

        /// <summary>
        /// Raises PicSelected with the box as sender; e is null when AddPictureControl makes the
        /// click in code.
        /// </summary>
        private void OnPicSelected(object sender, MouseEventArgs e)
        {
            if (PicSelected != null)
            {
                PicSelected(sender, e);
            }
        }

        private void PicBox_MouseClick(object sender, MouseEventArgs e)
        {
            // Keeps the earlier selection so its box can be repainted without the highlight.
            var tempNumber = _gid;
            var tempPicBox = (PictureBox)sender;
            if (tempPicBox != null && tempPicBox.Tag != null)
            {
                _gid = ((Goods)tempPicBox.Tag).ID;
                // The new box is repainted after the old one, so both show the updated highlight.
                if (_gid != -1)
                {
                    RefreshPicture(tempNumber);
                }
                tempPicBox.Refresh();
            }
            // Raised even when the sender carries no Goods.
            OnPicSelected(sender, e);
        }

        /// <summary>
        /// 当前物品是第几页
        /// </summary>
        /// <returns></returns>
        public async Task<int> GetGoodOfHistoryInPage(int countOfOnePage)
        {
            // Asks the server which page of category _thirdID holds the selected _gid for the
            // given page size, for example the count from GetCountOfPage.
            return await GetGoodsPageIndex(_thirdID, _gid, countOfOnePage);
        }

        /// <summary>
        /// 获取物品在第几页中
        /// </summary>
        /// <param name="cid"></param>
        /// <returns></returns>
        private Task<int> GetGoodsPageIndex(int cid, int gid, int countOfOnePage)
        {
            // On a pool thread, sets up a new ExecEnter with the page-index URL template and calls
            // GetPageIndex with the current user's UID and session.
            return Task.Run(() =>
            {
                _execEnter = ExecEnter.Create();
                _execEnter.BusinessFuncHandle.PageIndexUrlTemplate = GlobalInfo.AppBaseUrl + GlobalInfo.AppUrlInfo.GoodsInPage;
                _execEnter.BusinessFuncHandle.ToolVersion = GlobalInfo.Version;
                return _execEnter.BusinessFuncHandle.GetPageIndex(cid,gid,countOfOnePage,GlobalInfo.CurrentUserInfo.UID,GlobalInfo.CurrentUserInfo.SessionID);
            });
        }

        /// <summary>
        /// 控件能*行与*列所显示的类目个数
        /// </summary>
        /// <returns></returns>
        public int GetCountOfPage(object cateObject)
        {
            // The starting 15 is always replaced by the computed count; the method also sets
            // _type.
            int count = 15;
            var cateData = (Category)cateObject;
            _type = cateData.CateName;

            Size temp = new Size(1, 1);
            if (UiFunctions.CheckMusicType(_type))
            {
                temp = _bgmSize;
            }
            if (_type == UiFunctions.GetBackgroundCateName() || _type == UiFunctions.GetBasicCateName())
            {
                // The footprint is the item size plus the margins from AddPictureBox (5+6 and
                // 7+7); music items have no margin.
                temp = new Size(_backGroundSize.Width + 11, _backGroundSize.Height + 14);
            }
            if (_type == UiFunctions.GetModelCateName())
            {
                temp = new Size(_halfSize.Width + 11, _halfSize.Height + 14);
            }
            // Whole columns times whole rows after the 12 px left and 8 px top padding; for
            // example, background items (200x119) in an 800x600 panel give (788/200)*(592/119) =
            // 3*4 = 12, and a category that matches none keeps 1x1, so the count is the inner
            // pixel area.
            count = ((flowLayoutGood.Width - 12) / temp.Width) * ((flowLayoutGood.Height - 8) / temp.Height);

            return count;
        }

        /// <summary>
        /// 清空FlowLayout控件
        /// </summary>
        public void ClearFlowLayoutControl() => flowLayoutGood.Controls.Clear();

        /// <summary>
        /// 无物品时画背景
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void flowLayoutGood_Paint(object sender, PaintEventArgs e)
        {
            // Draws the no-goods image centred on the control when the list is null or empty.
            if (_dataList == null || _dataList.Count == 0)
            {
                var img = Resources.RES_no_goods;
                e.Graphics.DrawImage(img, (Width - img.Width) / 2,
                    (Height - img.Height) / 2, img.Width, img.Height);
            }
        }

        /// <summary>
        /// Category name set by Inite and GetCountOfPage; it decides the sizes, the placeholder and
        /// how items are drawn.
        /// </summary>
        public string _type;                         //当前点击的类型
        /// <summary>
        /// Index of the last pending item taken; it starts at -1 and all download chains share it.
        /// </summary>
        private int _loadCount;                      //当前完成加载图片数量
        /// <summary>
        /// The box most recently created or scanned; AddPictureBox and DrawMainImage read it.
        /// </summary>
        private PictureBox _picBox;
        /// <summary>
        /// ID of the selected Goods, or -1 for none; the drawing code compares against it to
        /// highlight.
        /// </summary>
        public int _gid;                             //当前样机的物品Id
        /// <summary>
        /// Maps a Goods ID to its cached copy, downloaded bitmap or placeholder.
        /// </summary>
        private Hashtable _simages;                  //样机数据结构
        private int _thirdID;                        //三级类目ID
        private List<Goods> _dataList;               //三级类目的样机物品
        /// <summary>
        /// Items without a cached image, in list order; AsyncLoadData and SetSimage take them by
        /// _loadCount.
        /// </summary>
        private List<Goods> _asyncDataList;          //异步加载的物品列表
        private Size _halfSize;                      //样机图片固定大小
        private Size _backGroundSize;                //挂景图片固定大小
        private Size _bgmSize;                       //背景音乐图片固定大小
        /// <summary>
        /// Chosen per category in Inite and shown until a download replaces it, or kept when a
        /// download fails.
        /// </summary>
        private Image _nullimage;                    //无图片替代图片
        /// <summary>
        /// Replaced on each call to SetSimage and GetGoodsPageIndex.
        /// </summary>
        private ExecEnter _execEnter = null;
    }
}
