/*
 * Runs the borderless main window of a goods browser: a three-level category navigator, a paged
 * goods grid, a resource detail pane, search, browsing history and a hand-made title bar. The
 * constructor first builds the designer layout and then creates the custom bars and wires their
 * events. Load settles the sign-in state and loads the first category bar. The category handlers
 * then chain: the first-level handler loads and selects the second bar, the second-level handler
 * does the same for the third bar, and the third-level handler fills the grid and the pagination.
 * Shared flags (_isSearch, _isHistory, _isClassfy, _isRefrush, _isUpdateSize) decide where each
 * page of goods comes from and stop the resize handlers from reloading while controls are swapped.
 * When IsExecProcess is false, the selected category indexes are saved on close and restored on
 * the next start.
 */
#pragma warning disable 1591
namespace Material {
    using Material.Common;
    using Material.Properties;
    using Material.UI.Logic;
    using Material.UI.Search;
    using Material.UI.User;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    /// <summary>
    /// A borderless form (FormBorderStyle.None) that draws its own title bar. Moving, resizing,
    /// minimizing, maximizing and closing the window are all done by handlers in this class instead
    /// of by the system frame.
    /// </summary>
    public class MainWindow : Form
    {
        // Members

        private const int WM_NCLBUTTONDOWN = 0xA1;
        private const int HTCAPTION = 2;

        /// <summary>
        /// This designer container is never assigned in the shown code, so Dispose skips it while
        /// it stays null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Has three rows: 65 px for the user view, first category bar and buttons, 30 px for the
        /// second category bar and history links, and the rest for goods and resources.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel tlpMain;
        /// <summary>
        /// Column 0 (195 px in the designer) holds the third category bar. Search and history mode
        /// set that column's width to 0 to hide it, and labReturn_Click restores it from
        /// Resources.DefaultThirdDistance.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel tlpGoodsAndResource;
        /// <summary>
        /// Panel1 holds the goods list and the pagination, and Panel2 holds the resource detail
        /// pane. History mode moves the splitter to the full width and fixes it there.
        /// </summary>
        private System.Windows.Forms.SplitContainer scrSplit;
        // Panel
        private System.Windows.Forms.Panel pnlThirdCategory;
        /// <summary>
        /// The top row, containing pnlUserView (docked left), pnlOperator (docked right) and
        /// pnlFirstCategory (filling the space between them).
        /// </summary>
        private System.Windows.Forms.Panel pnlConsole1;
        /// <summary>
        /// The second row, containing the second category strip and the right-docked history and
        /// link strip.
        /// </summary>
        private System.Windows.Forms.Panel pnlConsole2;
        /// <summary>
        /// A right-docked strip holding lblUserRecord, label1 and link_Treaty.
        /// </summary>
        private System.Windows.Forms.Panel pnlHistory;
        // P2 P5
        private System.Windows.Forms.Panel pnlSecondCategory;
        // P1
        private System.Windows.Forms.Panel pnlUserView;
        /// <summary>
        /// A right-docked 185 px area holding the search box and the setting, refresh, minimize,
        /// maximize and exit buttons. Pressing the mouse on its background drags the window.
        /// </summary>
        private System.Windows.Forms.Panel pnlOperator;
        private System.Windows.Forms.Panel pnlFirstCategory;
        private System.Windows.Forms.Panel pnlExit;
        private System.Windows.Forms.Panel pnlMin;
        private System.Windows.Forms.Panel pnlMax;
        /// <summary>
        /// Hidden in InitializeOfCustom. MainWindow_Load shows it only when IsExecProcess is true.
        /// </summary>
        private System.Windows.Forms.Panel pnlSetting;
        // P3 P4
        private System.Windows.Forms.Panel pnlPageIndex;
        /// <summary>
        /// Hosts either _goodShow or _historyGoodShow. History mode adds the history control here,
        /// and leaving history mode removes it and shows the grid again.
        /// </summary>
        private System.Windows.Forms.Panel pnlGoodsList;
        private System.Windows.Forms.Panel panelResource;
        private System.Windows.Forms.Panel pnlSearch;
        // lab P2 p5
        public System.Windows.Forms.Label labShowText;
        /// <summary>
        /// Visible only while search or history mode is active. Clicking it runs labReturn_Click
        /// and restores normal category browsing.
        /// </summary>
        private System.Windows.Forms.Label labReturn;
        /// <summary>
        /// Clicking it switches the goods area into history mode through lblUserRecord_Click.
        /// </summary>
        public Label lblUserRecord;
        /// <summary>
        /// The number of goods per page, taken from _goodShow.GetCountOfPage, so it follows the
        /// grid's size. Every page-count calculation first checks for zero before dividing.
        /// </summary>
        private int _countByOnePage;
        /// <summary>
        /// A 1-based page number. LayoutChange forces it to at least 1.
        /// </summary>
        private int _currentPageIndex;
        /// <summary>
        /// The cursor position at the last resize step, in tlpMain coordinates. It is reset to 0 on
        /// MouseUp and set on MouseDown.
        /// </summary>
        private int _mouseStartX;
        private int _mouseStartY;
        private System.Windows.Forms.Label label1;
        // P3
        private System.Windows.Forms.LinkLabel link_Treaty;
        private System.Windows.Forms.Panel pnlRefrush;
        private TableLayoutPanel tlpSearch;
        // Custom
        private bool _isSearch;
        /// <summary>
        /// True while _historyGoodShow replaces the goods grid. Paging then loads history pages.
        /// </summary>
        private bool _isHistory;
        /// <summary>
        /// True while a selection coming from history or from the relate dialog cascades through
        /// the bars. The category handlers then take their indexes from _historyGoodShow instead of
        /// 0, and LayoutChange does nothing.
        /// </summary>
        private bool _isClassfy;
        /// <summary>
        /// Set to false around control swaps, so resize events raised by the swap do not make
        /// LayoutChange or HistoryLayoutChange reload data.
        /// </summary>
        private bool _isUpdateSize;
        /// <summary>
        /// Makes each category handler run again even when the same label or item is selected
        /// again. The third-level handler clears it after it has loaded the grid.
        /// </summary>
        private bool _isRefrush;

        /// <summary>
        /// The last page size applied by LayoutChange and the last page loaded by pageChange_Click.
        /// The value -1 means "none", so the next comparison always differs and forces a load.
        /// </summary>
        private int _beforeCountOfOnePage, _beforeSelectPage;
        /// <summary>
        /// Saved selection indexes [first, second, third] loaded at startup. Index 0 is used for
        /// the first bar in Load, 1 for the second bar in the first-level handler and 2 for the
        /// third bar in the second-level handler, after which the array is dropped.
        /// </summary>
        private int[] _categorySelectStatus;

        /// <summary>
        /// 一级目录栏目
        /// </summary>
        FirstCategory _firstCategoryBar;
        /// <summary>
        /// 二级目录栏目
        /// </summary>
        SecondCategory _secondCategoryBar;
        /// <summary>
        /// 三级目录栏目
        /// </summary>
        ThirdCategory _thirdCategoryBar;
        /// <summary>
        /// 当前选择的一级栏目
        /// </summary>
        System.Windows.Forms.Label _firstCategoryLabel;
        /// <summary>
        /// 当前选择的二级栏目
        /// </summary>
        System.Windows.Forms.Label _secondCategoryLabel;
        /// <summary>
        /// 当前选择的三级栏目
        /// </summary>
        CategoryItem _thirdSelectCategoryItem;
        /// <summary>
        /// 加载遮罩
        /// </summary>
        Loading _loadingBar;
        /// <summary>
        /// 登录
        /// </summary>
        SignInWindow _signInWindow;
        /// <summary>
        /// 用户窗口
        /// </summary>
        UserView _userViewBar;
        /// <summary>
        /// 设置管理栏
        /// </summary>
        SettingDialog _settingDialog;
        /// <summary>
        /// 资源详情栏
        /// </summary>
        ResourcesShowPanel _resourcesShowPanel;
        /// <summary>
        /// 资源预览栏
        /// </summary>
        PreviewResWindow _previewResWindow;
        /// <summary>
        /// 搜索栏
        /// </summary>
        SearchPanel _searchPanel;
        /// <summary>
        /// 物料展示
        /// </summary>
        GoodShow _goodShow;
        /// <summary>
        /// 排序
        /// </summary>
        GoodSort _goodSort;
        /// <summary>
        /// 物料页数
        /// </summary>
        Pagination _pagination;
        /// <summary>
        /// 历史记录
        /// </summary>
        HistoryGoodShow _historyGoodShow;
        /// <summary>
        /// 音乐播放菜单栏
        /// </summary>
        MusicPlayList _musicPlayList;

        #region Constructor
        /// <summary>
        /// The order matters: InitializeComponent creates the panels and layout tables that
        /// InitializeOfCustom fills with the custom bars.
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();

            InitializeOfCustom();
        }
        #endregion

        #region event
        private async void MainWindow_Load(object sender, EventArgs e)
        {
            // Runs before any of the checks below, since the IsExecProcess, IsUserExsits,
            // IsRemember and IsAuto flags are read from _userViewBar right after it.
            _userViewBar.Loading();

            // 设置当前用户状态
            if (_userViewBar.IsExecProcess)
            {
                // 加载记住的登录状态并验证
                if (!_userViewBar.IsUserExsits || (!_userViewBar.IsRemember && !_userViewBar.IsAuto))
                {
                    // No stored user, or neither remember nor auto sign-in is set: a modal sign-in
                    // window opens with Tag 0, centred on this form.
                    _signInWindow = new SignInWindow();
                    _signInWindow.Tag = 0;
                    _signInWindow.Owner = this;
                    _signInWindow.StartPosition = FormStartPosition.CenterParent;
                    _signInWindow.ShowDialog();
                }
                else if (_userViewBar.IsRemember && !_userViewBar.IsAuto)
                {
                    // Remembered but not automatic: the same modal window opens with Tag 1.
                    _signInWindow = new SignInWindow();
                    _signInWindow.Tag = 1;
                    _signInWindow.Owner = this;
                    _signInWindow.StartPosition = FormStartPosition.CenterParent;
                    _signInWindow.ShowDialog();
                }
                else if (_userViewBar.IsRemember && _userViewBar.IsAuto)
                {
                    // 自动登录
                    bool isSucceed = await _userViewBar.SignInOfAuto();
                }

                // Runs after whichever branch applied, including the case where no branch matched.
                // Sign-in is then allowed and the session lease is monitored.
                _userViewBar.SetCurrentUserInfo(true);
                _userViewBar.IsAllowSignIn = true;
                // 会话监测
                _userViewBar.MonitorSessionLease();

                // 允许设置
                pnlSetting.Visible = true;
            }
            else
            {
                // Without IsExecProcess, no sign-in is offered. Instead, the category indexes
                // saved by MainWindow_FormClosing are loaded for the first-load restore.
                _userViewBar.SetCurrentUserInfo(false);
                // 禁止登录
                _userViewBar.IsAllowSignIn = false;
                // 加载缓存的目录状态
                _categorySelectStatus = _userViewBar.LoadCategoryLastSelectStatus();
                // 不允许设置
                this.pnlSetting.Visible = false;
            }

            // 一级目录加载
            await _firstCategoryBar.LoadCategoryLabel();
            // The saved first-level index is used only on the first load, without IsExecProcess,
            // and when saved state exists. In every other case the first label (index 0) is
            // selected.
            if (!_userViewBar.IsExecProcess && _userViewBar.IsFirstLoading && _categorySelectStatus != null)
            {
                _firstCategoryBar.SetCategoryLabelShow(_categorySelectStatus[0]);
            }
            else
            {
                _firstCategoryBar.SetCategoryLabelShow(0);
            }

            // These defaults are set only after the awaited category load has returned. The -1
            // values make the next page-size and page comparisons count as changes.
            _countByOnePage = 15;
            _currentPageIndex = 1;

            _beforeCountOfOnePage = -1;
            _beforeSelectPage = - 1;

            _isSearch = false;
            // From here on, a resize of the goods grid can recompute the page size in
            // LayoutChange.
            _isUpdateSize = true;
            // The designer value of 615 is replaced by the minimum from resources once the form is
            // loaded.
            scrSplit.Panel1MinSize = Convert.ToInt32(Resources.MinDistance);
        }

        /// <summary>
        /// 窗体Reszie事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainWindow_Resize(object sender, EventArgs e)
        {
            // The second-level labels are laid out again for the new width.
            _secondCategoryBar.ChangeItemLayout();

            // The mask is resized only while it is on the form. It is given the same arguments as
            // in the refresh click, so it keeps matching the window's current size.
            if (Controls.Contains(_loadingBar))
            {
                _loadingBar.Initialize(3, 70, Width - 6, Height - 3);
            }
        }
        
        /// <summary>
        /// 窗体关闭前事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            // 退出记录资料
            if (!_userViewBar.IsExecProcess)
            {
                // The three selected positions are saved only when IsExecProcess is false. That is
                // the same condition under which MainWindow_Load reads them back.
                int first_CategoryLableIndex = _firstCategoryBar.GetSelectCategoryLabelIndex();
                int second_CategoryLableIndex = _secondCategoryBar.GetSelectCategoryLabelIndex();
                int third_CategoryLableIndex = _thirdCategoryBar.GetSelectCategoryLabelIndex();

                _userViewBar.SaveCategoryLastSelectStatus(first_CategoryLableIndex, second_CategoryLableIndex, third_CategoryLableIndex);
            }
        }
        
        
        #region 目录事件
        
        /// <summary>
        /// 一级栏目栏事件 ，选择栏目事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void firstCategoryBar_SelectedCategory(object sender, MouseEventArgs e)
        {
            // 判断并控制一级栏目栏的显示状态
            if (!sender.Equals(_firstCategoryLabel) || _isRefrush)
            {
                // Skipped when the same label is clicked again, unless a refresh is in progress.
                // The label's Tag and its Left position are passed to the second bar as it loads.
                _firstCategoryLabel = (Label)sender;
                await _secondCategoryBar.LoadCategoryLabel(_firstCategoryLabel.Tag, _firstCategoryLabel.Left);

                if (_isClassfy)
                {
                    // In classify mode, the history record tells which second-level label belongs
                    // to the good. Even so, a saved first-load index still takes precedence below.
                    int selectCategoryIndex = await _historyGoodShow.GetIndexOfCategory(_secondCategoryBar, 2);

                    // 加载记录的目录状态
                    if (!_userViewBar.IsExecProcess && _userViewBar.IsFirstLoading && _categorySelectStatus != null)
                    {
                        _secondCategoryBar.SetCategoryLabelShow(_categorySelectStatus[1]);
                    }
                    else
                    {
                        _secondCategoryBar.SetCategoryLabelShow(selectCategoryIndex);
                    }
                }
                else
                {

                    // 加载记录的目录状态
                    if (!_userViewBar.IsExecProcess && _userViewBar.IsFirstLoading && _categorySelectStatus != null)
                    {
                        _secondCategoryBar.SetCategoryLabelShow(_categorySelectStatus[1]);
                    }
                    else
                    {
                        // A normal selection always starts at the first second-level label.
                        _secondCategoryBar.SetCategoryLabelShow(0);
                    }
                }
            }
        }
        /// <summary>
        /// 二级栏目选择事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void secondCategoryBar_SelectedCategory(object sender, MouseEventArgs e)
        {
            // The same guard as the first level: a repeated click on the current label is ignored
            // unless _isRefrush is set.
            if (!sender.Equals(_secondCategoryLabel) || _isRefrush)
            {
                _secondCategoryLabel = (Label)sender;
                await _thirdCategoryBar.LoadCategoryLabel(_secondCategoryLabel.Tag);

                if (_isClassfy)
                {
                    // Level 3 is looked up in the history record the same way level 2 is, and the
                    // saved first-load index again wins if present.
                    int selectCategoryIndex = await _historyGoodShow.GetIndexOfCategory(_thirdCategoryBar, 3);

                    // 加载记录的目录状态
                    if (!_userViewBar.IsExecProcess && _userViewBar.IsFirstLoading && _categorySelectStatus != null)
                    {
                        _thirdCategoryBar.SetCategoryLabelShow(_categorySelectStatus[2]);
                    }
                    else
                    {
                        _thirdCategoryBar.SetCategoryLabelShow(selectCategoryIndex);
                    }
                }
                else
                {
                    // 加载记录的目录状态
                    if (!_userViewBar.IsExecProcess && _userViewBar.IsFirstLoading && _categorySelectStatus != null)
                    {
                        _thirdCategoryBar.SetCategoryLabelShow(_categorySelectStatus[2]);
                    }
                    else
                    {
                        _thirdCategoryBar.SetCategoryLabelShow(0);
                    }
                }

                // With no third-level items, no third-level selection can follow to refill the
                // grid, so the previous goods are cleared here.
                if (_thirdCategoryBar.Controls.Count == 0)
                {
                    _goodShow.ClearFlowLayoutControl();
                }

                // After the first full cascade the saved state is spent. Later selections then
                // default to index 0 or to the history index.
                _userViewBar.IsFirstLoading = false;
                _categorySelectStatus = null;
            }
        }
        /// <summary>
        /// 三级栏目选择事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void thirdCategoryBar_SelectedCategory(object sender, MouseEventArgs e)
        {
            // Runs again for the current item only while _isRefrush is set. labReturn_Click relies
            // on this when it calls the method directly.
            if (!sender.Equals(_thirdSelectCategoryItem) || _isRefrush)
            {
                Label pageChangeLabel = new Label();

                // 选择物料记录
                _thirdSelectCategoryItem = (CategoryItem)sender;
                // Resetting to -1 means the next pageChange_Click is not skipped as "already on
                // this page".
                _beforeSelectPage = -1;
                // Tag 物料类别gid
                _currentPageIndex = 1;
                // The page count is GoodsCount divided by the page size, rounded up. For example,
                // 47 goods at 15 per page give 3 full pages plus 1 partial page, which is 4 pages;
                // 45 goods give 3 pages; a page size of 0 gives 0 pages.
                _countByOnePage = _goodShow.GetCountOfPage(_thirdSelectCategoryItem.Tag);
                int fullPages = _countByOnePage != 0 ? _thirdSelectCategoryItem.GoodsCount / _countByOnePage : 0;
                int partialPage = _countByOnePage != 0 && _thirdSelectCategoryItem.GoodsCount % _countByOnePage > 0 ? 1 : 0;
                int pageCount = fullPages + partialPage;
                // 如果是历史记录
                if (_isHistory)
                {
                    // 获取历史记录页数
                    await _historyGoodShow.Inite(_firstCategoryLabel.Tag, 1, _goodShow._type);
                    // 构建页码选择列
                    _pagination.InitializeOfCustom(_historyGoodShow._historyPagesCount, 1, false);
                }
                // 分类进入
                else if (_isClassfy)
                {
                    // 获取指定分类 ，当前物料 ，以及历史记录true指示所属页数
                    _currentPageIndex = await _historyGoodShow.GetGoodOfHistoryInPage(_countByOnePage);
                    _pagination.InitializeOfCustom(pageCount, _currentPageIndex, true);
                    pageChangeLabel = await _historyGoodShow.GetControlOfCategory(_pagination.panelPage1);
                    if (pageChangeLabel != null)
                    {
                        pageChange_Click(pageChangeLabel, null);
                    }

                    _isClassfy = false;
                }
                // 如果是搜索
                else if (_isSearch)
                {
                    // The current search text is run again, so changing the category keeps showing
                    // search results.
                    Search_MouseClick(null, null);
                }
                else
                {
                    // 获取指定目录排序列表
                    List<object> goods = await _goodSort.LoadGoodList(_thirdSelectCategoryItem.Tag, _countByOnePage, 1, _thirdSelectCategoryItem.CategoryTitle);
                    // 加载
                    await _goodShow.Inite(goods, _thirdSelectCategoryItem.Tag);

                    // 显示页码
                    _pagination.InitializeOfCustom(pageCount, 1, false);
                }
                // 移除小龙猫
                if (_loadingBar != null)
                {
                    // Removes the loading mask that was added at startup or by the refresh button,
                    // since the grid has now been filled.
                    this.Controls.Remove(_loadingBar);
                }

                if (_isRefrush)
                {
                    // This is the last level of the cascade, so the refresh flag is cleared here
                    // and later repeated clicks are ignored again.
                    _isRefrush = !_isRefrush;
                }
            }
        }
        #endregion

        #region 物料与资源事件
        /// <summary>
        /// 物料选择事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void PicSelected_MouseClick(object sender, MouseEventArgs e)
        {
            // Any open preview window is disposed before the detail pane is rebound to the clicked
            // picture's Tag.
            if (_previewResWindow != null && !_previewResWindow.IsDisposed)
            {
                _previewResWindow.Dispose();
            }
            await _resourcesShowPanel.BindData(((PictureBox)sender).Tag, _goodShow._type, _firstCategoryLabel.Tag);
        }
        /// <summary>
        /// 物料分页页码选择事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void pageChange_Click(object sender, MouseEventArgs e)
        {
            // The page label's Tag must be an int page number. The page actually used is whatever
            // _pagination.pagSelected returns.
            Label pageChangeLabel = (Label)sender;
            int pageIndex = (int)pageChangeLabel.Tag;

            _currentPageIndex = _pagination.pagSelected(pageIndex);

            // 如果已经是当前页则不进行后续操作
            if (_beforeSelectPage == _currentPageIndex)
            {
                // Clicking the page already shown does nothing. The -1 written by the third-level
                // handler forces a reload.
                return;
            }
            else
            {
                _beforeSelectPage = _currentPageIndex;
            }
            
            // 查询历史记录
            if (_isHistory)
            {
                // Reset before every history load, as in lblUserRecord_Click and
                // HistoryLayoutChange.
                _historyGoodShow._firstCategoryId = 0;

                // 加载历史记录
                await _historyGoodShow.Inite(_firstCategoryLabel.Tag, _currentPageIndex, _goodShow._type);
            }
            else
            {
                List<object> goods = new List<object>();
                // 搜索
                if (_isSearch)
                {
                    // 执行搜索
                    goods = await _searchPanel.SearchGoodsList(_firstCategoryLabel.Tag, _goodShow._type, _countByOnePage, _currentPageIndex);
                }
                // 普通查询
                else
                {
                    // 获取指定目录排序列表
                    goods = await _goodSort.LoadGoodList(_thirdSelectCategoryItem.Tag, _countByOnePage, _currentPageIndex, _thirdSelectCategoryItem.CategoryTitle);
                }

                // 加载
                await _goodShow.Inite(goods, _thirdSelectCategoryItem.Tag, _historyGoodShow._classifyGid);

                if (_historyGoodShow._classifyGid != -1)
                {
                    _historyGoodShow._classifyGid = -1;
                }
            }
        }
        /// <summary>
        /// 物料容器大小发生变化时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void LayoutChange(object sender, EventArgs e)
        {
            // Raised by _goodShow.Resize. It is ignored during a classify cascade and while
            // controls are being swapped.
            if (!_isClassfy && _isUpdateSize)
            {
                if (_thirdSelectCategoryItem != null)
                {
                    _countByOnePage = _goodShow.GetCountOfPage(_thirdSelectCategoryItem.Tag);

                    // 刷新数量显示
                    if (_beforeCountOfOnePage != _countByOnePage)
                    {
                        _beforeCountOfOnePage = _countByOnePage;
                        // The page that holds the good recorded in _goodShow becomes current. A
                        // result of 0 or less falls back to page 1.
                        _currentPageIndex = await _goodShow.GetGoodOfHistoryInPage(_countByOnePage);
                        _currentPageIndex = _currentPageIndex > 0 ? _currentPageIndex : 1;
                        List<object> goods;
                        // 搜索
                        if (_isSearch)
                        {
                            // 执行搜索
                            goods = await _searchPanel.SearchGoodsList(_firstCategoryLabel.Tag, _goodShow._type, _countByOnePage, 1);
                            // 执行搜索计数
                            _thirdSelectCategoryItem.GoodsCount = await _searchPanel.SearchGoodsCount(_firstCategoryLabel.Tag, _goodShow._type);
                        }
                        else
                        {
                            // 获取指定目录排序列表
                            goods = await _goodSort.LoadGoodList(_thirdSelectCategoryItem.Tag, _countByOnePage, _currentPageIndex, _thirdSelectCategoryItem.CategoryTitle);
                        }

                        // When fewer goods than a full page come back, the grid and pagination are
                        // left as they were.
                        if (goods.Count >= _countByOnePage)
                        {
                            // 加载
                            await _goodShow.Inite(goods, _thirdSelectCategoryItem.Tag, _goodShow._gid);

                            // 计算页码
                            // 获取展示页数按钮
                            if (_countByOnePage != 0)
                            {
                                int fullPages = _thirdSelectCategoryItem.GoodsCount / _countByOnePage;
                                int partialPage = _thirdSelectCategoryItem.GoodsCount % _countByOnePage > 0 ? 1 : 0;
                                int pageCount = fullPages + partialPage;

                                // 显示页码
                                if (_currentPageIndex >= pageCount)
                                {
                                    _pagination.InitializeOfCustom(pageCount, pageCount, false);
                                }
                                else
                                {
                                    _pagination.InitializeOfCustom(pageCount, _currentPageIndex, false);
                                }
                            }
                            else
                            {
                                // With a page size of 0, the pagination is built with no pages.
                                _pagination.InitializeOfCustom(0, 0, false);
                            }

                        }
                    }
                }
            }
        }
        #endregion

        #region 历史记录事件
        /// <summary>
        /// 历史记录选择事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lblUserRecord_Click(object sender, EventArgs e)
        {

            // Enters history mode. Search mode is switched off, the category bars and grid are
            // hidden, and the return label and caption are shown.
            _isHistory = true;
            _isSearch = false;
            labReturn.Visible = true;
            labShowText.Visible = true;
            _goodShow.Visible = false;
            _secondCategoryBar.Visible = false;
            _thirdCategoryBar.Visible = false;
            _historyGoodShow._firstCategoryId = 0;
            // Kept false while the history control is added and the third column collapsed. Resize
            // events from these changes then do not make HistoryLayoutChange or LayoutChange
            // reload data.
            _isUpdateSize = false;

            pnlGoodsList.Controls.Add(_historyGoodShow); 
            tlpGoodsAndResource.ColumnStyles[0].Width = 0;
            _goodShow.ClearFlowLayoutControl();
            _isUpdateSize = true;

            // The splitter is moved past the resource pane and fixed, so the history list takes
            // the whole width. Because _isUpdateSize is true again by now, the resulting resize
            // can raise HistoryLayoutChange, which loads the history.
            scrSplit.Panel2MinSize = 0;
            scrSplit.SplitterDistance = pnlGoodsList.Width + panelResource.Width;
            scrSplit.IsSplitterFixed = true;

            // The caption depends on whether any history gids are stored (an empty string means no
            // history).
            labShowText.Text = _historyGoodShow._historyGoodsGid != "" ? "我的历史记录(最多展示20个记录)" : "您还没有浏览记录";

            // Centres the caption in the second-level strip. For example, a 913 px wide strip and
            // a 200 px wide label give x = 356.
            labShowText.Location = new System.Drawing.Point((pnlSecondCategory.Width - labShowText.Width) / 2, (pnlSecondCategory.Height - labShowText.Height) / 2);
        }
        /// <summary>
        /// 历史纪录更新
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void HistoryLayoutChange(object sender, EventArgs e)
        {
            // Raised by _historyGoodShow.Resize. It always reloads page 1 and rebuilds the
            // pagination, unless a control swap is in progress.
            _historyGoodShow._firstCategoryId = 0;

            if (_isUpdateSize)
            {
                // 加载历史记录
                await _historyGoodShow.Inite(_firstCategoryLabel.Tag, 1, _goodShow._type);

                // 构建页码选择列
                _pagination.InitializeOfCustom(_historyGoodShow._historyPagesCount, 1, false);

                labShowText.Location = new System.Drawing.Point((pnlSecondCategory.Width - labShowText.Width) / 2, (pnlSecondCategory.Height - labShowText.Height) / 2);
            }
        }
        /// <summary>
        /// 历史记录栏目控件分类点击查询事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void PanelClassfy_MouseClick(object sender, MouseEventArgs e)
        {
            // Handles a click on a history entry. The method turns on classify mode, leaves
            // history mode, records the clicked good, then selects its first-level category. That
            // selection starts the cascade in which each handler picks the history index.
            int categoryLabelIndex = 0;

            // 开启分类标志
            _isClassfy = true;
            // 返回常规界面
            labReturn_Click(null, null);

            // 获取要查询的栏目控件
            Type t = sender.GetType();
            // 根据事件发送对象获取物料GID
            if (t.Name == "PictureBox")
            {
                await _historyGoodShow.GetGoodOfHistory(((PictureBox)sender).Tag);
            }
            else
            {
                await _historyGoodShow.GetGoodOfHistory(((Panel)sender).Tag);
            }

            // 获取栏目排序
            categoryLabelIndex = await _historyGoodShow.GetIndexOfCategory(_firstCategoryBar, 1);

            _firstCategoryBar.SetCategoryLabelShow(categoryLabelIndex);
            // 点击后允许点击
            _thirdCategoryBar.Visible = true;

        }
        /// <summary>
        /// 历史记录展示框返回事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _historyGoodShow_OnBackClick(object sender, MouseEventArgs e)
        {
            labReturn_Click(null, null);
        }
        #endregion

        #region 搜索事件
        /// <summary>
        /// 搜索物料事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void Search_MouseClick(object sender, MouseEventArgs e)
        {
            // 搜索框不为空
            if (_searchPanel.SearchText.Text != "" && _goodShow._type != null && _goodShow._type != "")
            {
                _isSearch = true;
                if (_isHistory)
                {
                    // Leaving history mode: the same guarded swap as in labReturn_Click, restoring
                    // the grid, splitter and minimum size.
                    _isUpdateSize = false;
                    _goodShow.Visible = true;
                    pnlGoodsList.Controls.Remove(_historyGoodShow);
                    _isUpdateSize = true;
                    scrSplit.SplitterDistance = Convert.ToInt32(Resources.DefaultDistance);
                    scrSplit.Panel2MinSize = Convert.ToInt32(Resources.MinResDistance);
                }
                _isHistory = false;
                labReturn.Visible = true;
                labShowText.Visible = true;
                _secondCategoryBar.Visible = false;
                _thirdCategoryBar.Visible = false;
                scrSplit.IsSplitterFixed = false;

                // The third category column is collapsed while search results are shown.
                tlpGoodsAndResource.ColumnStyles[0].Width = 0;

                // 查询搜索总数
                int searchCount = await _searchPanel.SearchGoodsCount(_firstCategoryLabel.Tag, _goodShow._type);
                labShowText.Text = searchCount > 0 ? "查询'" + _searchPanel.SearchText.Text + "'的结果如下" : "没有找到任何相关资料";

                labShowText.Location = new System.Drawing.Point((pnlSecondCategory.Width - labShowText.Width) / 2, (pnlSecondCategory.Height - labShowText.Height) / 2);

                // 获取每页物料数
                _countByOnePage = _goodShow.GetCountOfPage(_thirdSelectCategoryItem.Tag);
                // 执行搜索
                List<object> goods = await _searchPanel.SearchGoodsList(_firstCategoryLabel.Tag, _goodShow._type, _countByOnePage, 1);

                // 加载
                await _goodShow.Inite(goods, _thirdSelectCategoryItem.Tag, -1);

                int pageCount = 0;
                if (_countByOnePage != 0)
                {
                    // Rounds up, as in the category handler. For example, 31 results at 15 per
                    // page give 3 pages.
                    int fullPages = searchCount / _countByOnePage;
                    int partialPage = searchCount % _countByOnePage > 0 ? 1 : 0;
                    pageCount = fullPages + partialPage;
                }

                _pagination.InitializeOfCustom(pageCount, 1, false);
            }
        }
        #endregion

        #region 小尾巴和物料相关事件
        /// <summary>
        /// 点击小尾巴返回事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void _resourcesShowPanel_OnShowBackDoll(object sender, EventArgs e)
        {
            // The event's sender must be an object array. It goes straight to the modal dialog,
            // whose download and missing-path events share the handlers of the preview window.
            object[] pic = (object[])sender;

            BgPaperDollDialog tailWindow = new BgPaperDollDialog(pic);
            tailWindow.OnDownResource += _previewResWindow_OnDownResource;
            tailWindow.SavePathIsNull += _previewResWindow_SavePathIsNull;
            tailWindow.ShowDialog();
        }
        /// <summary>
        /// 点击预览图事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _resourcesShowPanel_OnClickPicBox(object sender, MouseEventArgs e)
        {
            PictureBox picClick = (PictureBox)sender;

            // A new preview window is created only when none exists or the old one was disposed.
            // Otherwise the open window is simply rebound to the clicked picture.
            if (_previewResWindow == null || _previewResWindow.IsDisposed)
            {
                _previewResWindow = new PreviewResWindow(_goodShow._type);

                _previewResWindow.Owner = this;
                _previewResWindow.TopLevel = true;
                // Removing before adding leaves exactly one subscription to each event.
                _previewResWindow.OnDownResource -= _previewResWindow_OnDownResource;
                _previewResWindow.OnDownResource += _previewResWindow_OnDownResource;

                _previewResWindow.SavePathIsNull -= _previewResWindow_SavePathIsNull;
                _previewResWindow.SavePathIsNull += _previewResWindow_SavePathIsNull;
                _previewResWindow.BindResource(_resourcesShowPanel.GetAllResItem(), picClick.Tag, _goodShow._type, _firstCategoryLabel.Tag);

                _previewResWindow.Show();
            }
            else
            {
                _previewResWindow.BindResource(_resourcesShowPanel.GetAllResItem(), picClick.Tag, _goodShow._type, _firstCategoryLabel.Tag);
            }
        }
        /// <summary>
        ///  物料资源预览下载事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void _previewResWindow_OnDownResource(object sender, MouseEventArgs e)
        {
            // After a download, the detail pane is updated with the sender of the event.
            _resourcesShowPanel.UpdateDataDownAfter(sender);
        }
        /// <summary>
        /// 路径为空事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void _previewResWindow_SavePathIsNull(object sender, MouseEventArgs e)
        {
            // When no save path is set, the settings dialog is opened so one can be chosen.
            this.pnlSetting_MouseClick(sender, e);
        }
        /// <summary>
        /// 点击作者事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _resourcesShowPanel_OnClickAuthor(object sender, MouseEventArgs e)
        {
            // The author text from the sender is put into the search box, and the normal search is
            // run with it.
            string author = sender.ToString();
            _searchPanel.SearchText.Text = author;
            Search_MouseClick(null, null);
        }
        /// <summary>
        /// 点击关联事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void _resourcesShowPanel_OnClickRelate(object sender, MouseEventArgs e)
        {
            // 打开物料关联界面
            GoodRelateDialog grDialog = new GoodRelateDialog();
            // The modal relate dialog is initialised with the gid currently shown in the detail
            // pane.
            grDialog.InitRelateData(_resourcesShowPanel._beforeGID);
            grDialog.ShowDialog();

            // 关联分类
            if (grDialog._isClassify)
            {
                // 闭开分类标志
                _isClassfy = grDialog._isClassify;

                await _historyGoodShow.SetGoodsOfHistory(grDialog._gid);

                labReturn_Click(null, null);

                // 获取历史记录对应当前栏目的索引
                int categoryLabelIndex = await _historyGoodShow.GetIndexOfCategory(_firstCategoryBar, 1);

                _firstCategoryBar.SetCategoryLabelShow(categoryLabelIndex);
                // 点击后允许点击
                _thirdCategoryBar.Visible = true;
            }
        }
        /// <summary>
        /// 播放音乐事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _resourcesShowPanel_OnPlayMusic(object sender, EventArgs e)
        {
            // 播放音乐开启变量
            _musicPlayList.SetPlay(sender);
        }
        #endregion

        #region 功能按钮事件
        /// <summary>
        /// 成员与标题栏常规
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void console_MouseLeave(object sender, EventArgs e)
        {
            // Shared hover-out handler for the title-bar buttons; pnlSetting and pnlRefrush use it
            // as well.
            Panel console = (Panel)sender;
            console.BackColor = Color.Transparent;
        }
        /// <summary>
        /// 鼠标上方高亮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void console_MouseEnter(object sender, EventArgs e)
        {
            Panel console = (Panel)sender;
            ((Panel)sender).BackColor = Color.FromArgb(49, 59, 69);
        }
        /// <summary>
        /// 鼠标按下事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void console_MouseClick(object sender, MouseEventArgs e)
        {
            // The button is identified by the Name set in the designer, so renaming those panels
            // breaks this dispatch.
            Panel console_Clik = (Panel)sender;

            // 最小化
            if (console_Clik.Name == "pnlMin")
            {
                this.WindowState = FormWindowState.Minimized;
            }
            // 最大化
            if (console_Clik.Name == "pnlMax")
            {
                // Maximizing swaps the icon to Restore, and restoring swaps it back to Max.
                if (this.WindowState == FormWindowState.Normal)
                {
                    this.WindowState = FormWindowState.Maximized;
                    console_Clik.BackgroundImage = Material.Properties.Resources.Restore;
                }
                else if (this.WindowState == FormWindowState.Maximized)
                {
                    this.WindowState = FormWindowState.Normal;
                    console_Clik.BackgroundImage = Material.Properties.Resources.Max;
                }
            }
            // 退出
            if (console_Clik.Name == "pnlExit")
            {
                // History gids are saved and the session lease released before the process ends.
                // Application.Exit closes the open forms, which raises FormClosing, and
                // Environment.Exit(0) then ends the process.
                _userViewBar.SavedHistoryGoodsGid();
                _userViewBar.ReleaseSessionLease();

                Application.Exit();
                Environment.Exit(0);
            }
        }
        /// <summary>
        /// 窗体拖动实现
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void console_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Mouse capture is released and WM_NCLBUTTONDOWN with HTCAPTION is sent to this
                // window's handle, so Windows moves the window as if its title bar were dragged.
                Program.ReleaseCapture();
                Program.SendMessage(this.Handle, WM_NCLBUTTONDOWN, HTCAPTION, 0);
            }
        }
        #endregion
        #region 系统设置颜色和状态
        /// <summary>
        /// 系统设置事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pnlSetting_MouseLeave(object sender, EventArgs e)
        {
            ((Panel)sender).BackColor = Color.Transparent;
        }
        /// <summary>
        /// 系统设置事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pnlSetting_MouseEnter(object sender, EventArgs e)
        {
            ((Panel)sender).BackColor = Color.FromArgb(49, 59, 69);
        }
        /// <summary>
        /// 系统设置事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pnlSetting_MouseClick(object sender, MouseEventArgs e)
        {
            // A new modal settings dialog is built on each click and centred on this form.
            _settingDialog = new SettingDialog();
            _settingDialog.Owner = this;
            _settingDialog.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            _settingDialog.ShowDialog();
        }
        #endregion
        #region  刷新颜色变化
        /// <summary>
        ///  刷新按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pnlRefrush_MouseLeave(object sender, EventArgs e)
        {
            ((Panel)sender).BackColor = Color.Transparent;
        }
        /// <summary>
        ///  刷新按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pnlRefrush_MouseEnter(object sender, EventArgs e)
        {
            ((Panel)sender).BackColor = Color.FromArgb(49, 59, 69);
        }
        private async void pnlRefrush_MouseClick(object sender, MouseEventArgs e)
        {
            // The refresh flag makes every level of the category cascade reload, even though the
            // same labels end up selected.
            _isRefrush = true;

            // 加载遮罩
            _loadingBar.Initialize(3, 70, Width - 6, Height - 3);
            // The mask stays on top until the third-level handler removes it after the grid has
            // loaded.
            Controls.Add(_loadingBar);
            _loadingBar.BringToFront();

            // 一级目录加载
            await _firstCategoryBar.LoadCategoryLabel();
            _firstCategoryBar.SetCategoryLabelShow(0);
        
        }

        #endregion
        #region 拖动窗口大小按钮颜色变化
        /// <summary>
        /// 拖动窗口大小按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tlpMain_MouseUp(object sender, MouseEventArgs e)
        {
            // Clears the drag origin when the button is released.
            _mouseStartX = 0;
            _mouseStartY = 0;
        }
        /// <summary>
        /// 拖动窗口大小按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tlpMain_MouseDown(object sender, MouseEventArgs e)
        {
            _mouseStartX = e.X;
            _mouseStartY = e.Y;
        }
        /// <summary>
        /// 拖动窗口大小按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tlpMain_MouseMove(object sender, MouseEventArgs e)
        {
            // Resizes by the distance moved since the last event, then moves the origin. For
            // example, with the SizeWE cursor, a drag from X = 1090 to X = 1100 adds 10 px of
            // width, and the next event adds only the movement after that.
            if (e.Button == MouseButtons.Left)
            {
                if (tlpMain.Cursor == Cursors.SizeWE)
                {
                    this.Width += e.X - _mouseStartX;
                    _mouseStartX = e.X;
                }
                else if (tlpMain.Cursor == Cursors.SizeNS)
                {
                    this.Height += e.Y - _mouseStartY;
                    _mouseStartY = e.Y;
                }
                else if (tlpMain.Cursor == Cursors.SizeNWSE)
                {
                    this.Width += e.X - _mouseStartX;
                    this.Height += e.Y - _mouseStartY;
                    _mouseStartX = e.X;
                    _mouseStartY = e.Y;
                }
            }
        }
        /// <summary>
        /// 拖动窗口大小按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tlpMain_MouseLeave(object sender, EventArgs e)
        {
            // Restores the normal cursor, which stops further edge resizing until the pointer
            // enters again.
            if (tlpMain.Cursor != Cursors.Default)
            {
                tlpMain.Cursor = Cursors.Default;
            }
        }
        /// <summary>
        /// 拖动窗口大小按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tlpMain_MouseEnter(object sender, EventArgs e)
        {
            // The cursor is checked only when the pointer enters tlpMain. Within 5 px of the right
            // edge it gives SizeWE, within 5 px of the bottom SizeNS, and within both the corner
            // cursor SizeNWSE. For example, a width of 1098 and x = 1095 leaves 3 px, which counts
            // as the right edge.
            Point clientPo = tlpMain.PointToClient(new Point(Cursor.Position.X, Cursor.Position.Y));
            if (tlpMain.Width - clientPo.X <= 5 && tlpMain.Height - clientPo.Y > 5)
            {
                tlpMain.Cursor = Cursors.SizeWE;
            }

            if (tlpMain.Width - clientPo.X > 5 && tlpMain.Height - clientPo.Y <= 5)
            {
                tlpMain.Cursor = Cursors.SizeNS;
            }

            if (tlpMain.Width - clientPo.X <= 5 && tlpMain.Height - clientPo.Y <= 5)
            {
                tlpMain.Cursor = Cursors.SizeNWSE;
            }
        }
        #endregion
        private void link_Treaty_Click(object sender, EventArgs e)
        {
            // Passes a fixed number, this window's handle and an empty string to
            // Utils.JumpTo6RWeb.
            Utils.JumpTo6RWeb(63, this.Handle, "");
        }
        /// <summary>
        /// 重新登录事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void userViewBar_ReSignin(object sender, MouseEventArgs e)
        {
            // Any earlier sign-in window is disposed, and a fresh one is opened with Tag 2.
            if (_signInWindow != null)
            {
                _signInWindow.Dispose();
                _signInWindow = null;
            }

            _signInWindow = new SignInWindow();
            _signInWindow.Tag = 2;
            _signInWindow.Owner = this;
            _signInWindow.StartPosition = FormStartPosition.CenterParent;
            // User info and session monitoring are refreshed only when the dialog returns OK.
            if (_signInWindow.ShowDialog() == DialogResult.OK)
            {
                _userViewBar.SetCurrentUserInfo(true);
                // 会话监测
                _userViewBar.MonitorSessionLease();
            }
        }
        private void labReturn_Click(object sender, EventArgs e)
        {
            // Set so that reselecting the same third item or first label reloads instead of being
            // ignored as a repeat.
            _isRefrush = true;

            labReturn.Visible = false;
            labShowText.Visible = false;
            _secondCategoryBar.Visible = true;
            scrSplit.IsSplitterFixed = false;

            // Leaving search mode restores the third category column to its default width.
            if (_isSearch)
            {
                _isSearch = false;
                tlpGoodsAndResource.ColumnStyles[0].Width = Convert.ToInt32(Resources.DefaultThirdDistance);
            }

            if (_isHistory)
            {
                _isHistory = false;
                // Removing the history control and resizing the column would raise resize events,
                // so reloads are held off until the swap is done.
                _isUpdateSize = false;
                _goodShow.Visible = true;
                pnlGoodsList.Controls.Remove(_historyGoodShow);
                tlpGoodsAndResource.ColumnStyles[0].Width = Convert.ToInt32(Resources.DefaultThirdDistance);
                _isUpdateSize = true;
                scrSplit.SplitterDistance = Convert.ToInt32(Resources.DefaultDistance);
                scrSplit.Panel2MinSize = Convert.ToInt32(Resources.MinResDistance);
            }

            // In normal returns, the current third item is reloaded directly. In a classify flow,
            // the caller selects a first-level label instead, and the cascade reaches the third
            // level on its own.
            if (!_isClassfy)
            {
                _thirdCategoryBar.Visible = true;
                thirdCategoryBar_SelectedCategory(_thirdSelectCategoryItem, null);
            }
        }
        private void labReturn_MouseEnter(object sender, EventArgs e)
        {
            ((Label)sender).BackColor = Color.FromArgb(15, 19, 22);
        }
        private void labReturn_MouseLeave(object sender, EventArgs e)
        {
            ((Label)sender).BackColor = Color.Transparent;
        }
        #endregion

        #region 初始化
        /// <summary>
        /// 自定义控件初始化
        /// </summary>
        private void InitializeOfCustom()
        {
            // Builds and wires all custom controls. It must run after InitializeComponent, since
            // it uses the designer panels.
            this.Text = "";
            Icon = Resources.DefaultIcon;
            // The minimum size comes from resource strings, and the maximum size is the primary
            // screen's working area.
            this.MinimumSize = new Size(int.Parse(Resources.DefaultWidth), int.Parse(Resources.DefaultHeight));
            this.MaximumSize = new Size(Screen.PrimaryScreen.WorkingArea.Width, Screen.PrimaryScreen.WorkingArea.Height);

            // Stays hidden until MainWindow_Load decides, based on IsExecProcess.
            pnlSetting.Visible = false;
            pnlConsole2.BackColor = Color.FromArgb(38, 44, 52);

            // 拖动窗口大小
            tlpMain.MouseEnter += tlpMain_MouseEnter;
            tlpMain.MouseLeave += tlpMain_MouseLeave;
            tlpMain.MouseMove += tlpMain_MouseMove;
            tlpMain.MouseDown += tlpMain_MouseDown;
            tlpMain.MouseUp += tlpMain_MouseUp;

            pnlUserView.Margin = new Padding(0);
            pnlConsole1.Margin = new Padding(0);
            pnlConsole2.Margin = new Padding(0);
            pnlThirdCategory.Margin = new Padding(0);
            scrSplit.Margin = new Padding(0);
            scrSplit.SplitterDistance = int.Parse(Resources.DefaultDistance);

            // 标题栏按钮
            pnlOperator.MouseDown += console_MouseDown;

            pnlMin.BackgroundImageLayout = ImageLayout.Center;
            pnlMin.BackgroundImage = Resources.Min;
            pnlMin.MouseClick += console_MouseClick;
            pnlMin.MouseEnter += console_MouseEnter;
            pnlMin.MouseLeave += console_MouseLeave;

            pnlMax.BackgroundImageLayout = ImageLayout.Center;
            pnlMax.BackgroundImage = Resources.Max;
            pnlMax.MouseClick += console_MouseClick;
            pnlMax.MouseEnter += console_MouseEnter;
            pnlMax.MouseLeave += console_MouseLeave;

            pnlExit.BackgroundImageLayout = ImageLayout.Center;
            pnlExit.BackgroundImage = Resources.Exit;
            pnlExit.MouseClick += console_MouseClick;
            pnlExit.MouseEnter += console_MouseEnter;
            pnlExit.MouseLeave += console_MouseLeave;

            pnlSetting.BackgroundImageLayout = ImageLayout.Center;
            pnlSetting.BackgroundImage = Resources.Setting;
            pnlSetting.MouseClick += pnlSetting_MouseClick;
            pnlSetting.MouseEnter += pnlSetting_MouseEnter;
            pnlSetting.MouseLeave += console_MouseLeave;

            pnlRefrush.BackgroundImageLayout = ImageLayout.Center;
            pnlRefrush.BackgroundImage = Resources.Refrush;
            pnlRefrush.MouseClick += pnlRefrush_MouseClick;
            pnlRefrush.MouseEnter += pnlRefrush_MouseEnter;
            pnlRefrush.MouseLeave += console_MouseLeave;

            // 用户窗口
            _userViewBar = new UserView();
            // The user view drags the window and raises ReSignin for a new sign-in.
            _userViewBar.Dock = DockStyle.Fill;
            _userViewBar.ReSignin += userViewBar_ReSignin;
            _userViewBar.MouseDown += console_MouseDown;
            _userViewBar.MouseDown += console_MouseDown;

            // 一级目录栏目
            _firstCategoryBar = new FirstCategory();
            _firstCategoryBar.Dock = DockStyle.Fill;
            // Each category bar's SelectedCategory event goes to the matching handler, which loads
            // the next level.
            _firstCategoryBar.SelectedCategory += firstCategoryBar_SelectedCategory;
            _firstCategoryBar.MouseDown += console_MouseDown;

            // 二级目录栏目
            _secondCategoryBar = new SecondCategory();
            _secondCategoryBar.Dock = DockStyle.Fill;
            _secondCategoryBar.SelectedCategory += secondCategoryBar_SelectedCategory;
            _secondCategoryBar.MouseDown += console_MouseDown;

            // 三级目录栏目
            _thirdCategoryBar = new ThirdCategory();
            _thirdCategoryBar.Dock = DockStyle.Fill;
            _thirdCategoryBar.SelectedCategory += thirdCategoryBar_SelectedCategory;

            // 物料展示
            _goodShow = new GoodShow();
            _goodShow.Dock = DockStyle.Fill;
            // A grid resize can change the page size, so it triggers LayoutChange.
            _goodShow.Resize += LayoutChange;
            _goodShow.PicSelected += PicSelected_MouseClick;

            // 排序
            _goodSort = new GoodSort();
            _goodSort.Dock = DockStyle.Fill;

            // 物料页数
            _pagination = new Pagination();
            _pagination.Dock = DockStyle.Fill;
            // Starts with one page until the first category load sets the real count.
            _pagination.InitializeOfCustom(1, 1, false);
            _pagination.PageSelected += pageChange_Click;

            // 搜索栏
            _searchPanel = new SearchPanel();
            _searchPanel.Dock = DockStyle.Fill;
            _searchPanel.SearchMouseClickEvent += Search_MouseClick;

            // 历史记录
            _historyGoodShow = new HistoryGoodShow();
            _historyGoodShow.Dock = DockStyle.Fill;
            // A resize of the history list reloads history page 1.
            _historyGoodShow.Resize += HistoryLayoutChange;
            _historyGoodShow.PanelClassfyMouseClick += PanelClassfy_MouseClick;
            _historyGoodShow.OnBackClick += _historyGoodShow_OnBackClick;

            // 资源详情栏
            _resourcesShowPanel = new ResourcesShowPanel();
            _resourcesShowPanel.Dock = DockStyle.Fill;
            _resourcesShowPanel.OnClickPicBox += _resourcesShowPanel_OnClickPicBox;
            _resourcesShowPanel.OnShowBackDoll += _resourcesShowPanel_OnShowBackDoll;
            _resourcesShowPanel.OnClickAuthor += _resourcesShowPanel_OnClickAuthor;
            _resourcesShowPanel.OnClickRelate += _resourcesShowPanel_OnClickRelate;
            _resourcesShowPanel.OnPlayMusic += _resourcesShowPanel_OnPlayMusic;
            // The resource pane's missing-path event also opens the settings dialog.
            _resourcesShowPanel.SavePathIsNull += _previewResWindow_SavePathIsNull;

            // 音乐播放菜单栏
            _musicPlayList = new MusicPlayList();
            // Anchored to the bottom-left corner at 400 x 50 px, placed at the bottom of the form,
            // and hidden until used.
            _musicPlayList.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            _musicPlayList.Width = 400;
            _musicPlayList.Height = 50;
            _musicPlayList.Location = new Point(0, this.Height - _musicPlayList.Height);
            _musicPlayList.Visible = false;

            // 加载遮罩
            _loadingBar = new Loading();
            // The mask is added at startup and removed by the third-level handler once the first
            // grid has loaded.
            _loadingBar.Initialize(3, 70, this.Width - 6, this.Height - 3);

            pnlUserView.Controls.Add(_userViewBar);
            pnlFirstCategory.Controls.Add(_firstCategoryBar);
            pnlSecondCategory.Controls.Add(_secondCategoryBar);
            pnlThirdCategory.Controls.Add(_thirdCategoryBar);
            pnlGoodsList.Controls.Add(_goodShow);
            pnlPageIndex.Controls.Add(_pagination);
            pnlSearch.Controls.Add(_searchPanel);
            panelResource.Controls.Add(_resourcesShowPanel);
            this.Controls.Add(_musicPlayList);
            this.Controls.Add(_loadingBar);
            // Bringing the mask to the front last keeps it above the music bar and the main
            // layout.
            _musicPlayList.BringToFront();
            _loadingBar.BringToFront();
            // Attached once the bars it lays out exist: the auto-scaling in InitializeComponent can already
            // resize the window (under Mono the default font differs from the designer's).
            this.Resize += new System.EventHandler(this.MainWindow_Resize);
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container when it exists, then lets Form dispose its controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Layout is suspended while the panels and tables are built, and resumed
        /// at the end. AutoScaleMode Font with 6 x 12 scaling dimensions lets the form rescale for
        /// the system font. Panel1MinSize (615) is later replaced from resources in
        /// MainWindow_Load.
        /// </summary>
        private void InitializeComponent()
        {
            this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.tlpGoodsAndResource = new System.Windows.Forms.TableLayoutPanel();
            this.pnlThirdCategory = new System.Windows.Forms.Panel();
            this.scrSplit = new System.Windows.Forms.SplitContainer();
            this.pnlGoodsList = new System.Windows.Forms.Panel();
            this.pnlPageIndex = new System.Windows.Forms.Panel();
            this.panelResource = new System.Windows.Forms.Panel();
            this.pnlConsole1 = new System.Windows.Forms.Panel();
            this.pnlFirstCategory = new System.Windows.Forms.Panel();
            this.pnlOperator = new System.Windows.Forms.Panel();
            this.tlpSearch = new System.Windows.Forms.TableLayoutPanel();
            this.pnlSearch = new System.Windows.Forms.Panel();
            this.pnlSetting = new System.Windows.Forms.Panel();
            this.pnlRefrush = new System.Windows.Forms.Panel();
            this.pnlMin = new System.Windows.Forms.Panel();
            this.pnlMax = new System.Windows.Forms.Panel();
            this.pnlExit = new System.Windows.Forms.Panel();
            this.pnlUserView = new System.Windows.Forms.Panel();
            this.pnlConsole2 = new System.Windows.Forms.Panel();
            this.pnlSecondCategory = new System.Windows.Forms.Panel();
            this.labReturn = new System.Windows.Forms.Label();
            this.labShowText = new System.Windows.Forms.Label();
            this.pnlHistory = new System.Windows.Forms.Panel();
            this.lblUserRecord = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.link_Treaty = new System.Windows.Forms.LinkLabel();
            this.tlpMain.SuspendLayout();
            this.tlpGoodsAndResource.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.scrSplit)).BeginInit();
            this.scrSplit.Panel1.SuspendLayout();
            this.scrSplit.Panel2.SuspendLayout();
            this.scrSplit.SuspendLayout();
            this.pnlConsole1.SuspendLayout();
            this.pnlOperator.SuspendLayout();
            this.tlpSearch.SuspendLayout();
            this.pnlConsole2.SuspendLayout();
            this.pnlSecondCategory.SuspendLayout();
            this.pnlHistory.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpMain
            // 
            this.tlpMain.BackColor = System.Drawing.Color.FromArgb(29, 32, 35);
            this.tlpMain.ColumnCount = 1;
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpMain.Controls.Add(this.tlpGoodsAndResource, 0, 2);
            this.tlpMain.Controls.Add(this.pnlConsole1, 0, 0);
            this.tlpMain.Controls.Add(this.pnlConsole2, 0, 1);
            this.tlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpMain.Location = new System.Drawing.Point(0, 0);
            this.tlpMain.Name = "tlpMain";
            this.tlpMain.RowCount = 3;
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 65F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpMain.Size = new System.Drawing.Size(1098, 717);
            this.tlpMain.TabIndex = 0;
            // 
            // tlpGoodsAndResource
            // 
            this.tlpGoodsAndResource.ColumnCount = 2;
            this.tlpGoodsAndResource.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 195F));
            this.tlpGoodsAndResource.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpGoodsAndResource.Controls.Add(this.pnlThirdCategory, 0, 0);
            this.tlpGoodsAndResource.Controls.Add(this.scrSplit, 1, 0);
            this.tlpGoodsAndResource.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpGoodsAndResource.Location = new System.Drawing.Point(3, 95);
            this.tlpGoodsAndResource.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.tlpGoodsAndResource.Name = "tlpGoodsAndResource";
            this.tlpGoodsAndResource.RowCount = 1;
            this.tlpGoodsAndResource.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpGoodsAndResource.Size = new System.Drawing.Size(1092, 619);
            this.tlpGoodsAndResource.TabIndex = 0;
            // 
            // pnlThirdCategory
            // 
            this.pnlThirdCategory.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlThirdCategory.Location = new System.Drawing.Point(0, 0);
            this.pnlThirdCategory.Margin = new System.Windows.Forms.Padding(0);
            this.pnlThirdCategory.Name = "pnlThirdCategory";
            this.pnlThirdCategory.Size = new System.Drawing.Size(195, 619);
            this.pnlThirdCategory.TabIndex = 3;
            // 
            // scrSplit
            // 
            this.scrSplit.BackColor = System.Drawing.SystemColors.Control;
            this.scrSplit.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.scrSplit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scrSplit.Location = new System.Drawing.Point(195, 0);
            this.scrSplit.Margin = new System.Windows.Forms.Padding(0);
            this.scrSplit.Name = "scrSplit";
            // 
            // scrSplit.Panel1
            // 
            this.scrSplit.Panel1.Controls.Add(this.pnlGoodsList);
            this.scrSplit.Panel1.Controls.Add(this.pnlPageIndex);
            this.scrSplit.Panel1MinSize = 615;
            // 
            // scrSplit.Panel2
            // 
            this.scrSplit.Panel2.Controls.Add(this.panelResource);
            this.scrSplit.Panel2MinSize = 275;
            this.scrSplit.Size = new System.Drawing.Size(897, 619);
            this.scrSplit.SplitterDistance = 615;
            this.scrSplit.SplitterWidth = 1;
            this.scrSplit.TabIndex = 2;
            // 
            // pnlGoodsList
            // 
            this.pnlGoodsList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlGoodsList.Location = new System.Drawing.Point(0, 0);
            this.pnlGoodsList.Margin = new System.Windows.Forms.Padding(0);
            this.pnlGoodsList.Name = "pnlGoodsList";
            this.pnlGoodsList.Size = new System.Drawing.Size(613, 557);
            this.pnlGoodsList.TabIndex = 1;
            // 
            // pnlPageIndex
            // 
            this.pnlPageIndex.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlPageIndex.Location = new System.Drawing.Point(0, 557);
            this.pnlPageIndex.Name = "pnlPageIndex";
            this.pnlPageIndex.Size = new System.Drawing.Size(613, 60);
            this.pnlPageIndex.TabIndex = 0;
            // 
            // panelResource
            // 
            this.panelResource.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelResource.Location = new System.Drawing.Point(0, 0);
            this.panelResource.Margin = new System.Windows.Forms.Padding(0);
            this.panelResource.Name = "panelResource";
            this.panelResource.Size = new System.Drawing.Size(279, 617);
            this.panelResource.TabIndex = 0;
            // 
            // pnlConsole1
            // 
            this.pnlConsole1.Controls.Add(this.pnlFirstCategory);
            this.pnlConsole1.Controls.Add(this.pnlOperator);
            this.pnlConsole1.Controls.Add(this.pnlUserView);
            this.pnlConsole1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlConsole1.Location = new System.Drawing.Point(0, 0);
            this.pnlConsole1.Margin = new System.Windows.Forms.Padding(0);
            this.pnlConsole1.Name = "pnlConsole1";
            this.pnlConsole1.Size = new System.Drawing.Size(1098, 65);
            this.pnlConsole1.TabIndex = 1;
            // 
            // pnlFirstCategory
            // 
            this.pnlFirstCategory.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlFirstCategory.Location = new System.Drawing.Point(195, 0);
            this.pnlFirstCategory.Name = "pnlFirstCategory";
            this.pnlFirstCategory.Size = new System.Drawing.Size(718, 65);
            this.pnlFirstCategory.TabIndex = 2;
            // 
            // pnlOperator
            // 
            this.pnlOperator.Controls.Add(this.tlpSearch);
            this.pnlOperator.Controls.Add(this.pnlSetting);
            this.pnlOperator.Controls.Add(this.pnlRefrush);
            this.pnlOperator.Controls.Add(this.pnlMin);
            this.pnlOperator.Controls.Add(this.pnlMax);
            this.pnlOperator.Controls.Add(this.pnlExit);
            this.pnlOperator.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlOperator.Location = new System.Drawing.Point(913, 0);
            this.pnlOperator.Margin = new System.Windows.Forms.Padding(0);
            this.pnlOperator.Name = "pnlOperator";
            this.pnlOperator.Size = new System.Drawing.Size(185, 65);
            this.pnlOperator.TabIndex = 1;
            // 
            // tlpSearch
            // 
            this.tlpSearch.ColumnCount = 2;
            this.tlpSearch.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpSearch.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 2F));
            this.tlpSearch.Controls.Add(this.pnlSearch, 0, 0);
            this.tlpSearch.Location = new System.Drawing.Point(0, 35);
            this.tlpSearch.Margin = new System.Windows.Forms.Padding(0);
            this.tlpSearch.Name = "tlpSearch";
            this.tlpSearch.RowCount = 1;
            this.tlpSearch.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpSearch.Size = new System.Drawing.Size(182, 27);
            this.tlpSearch.TabIndex = 1;
            // 
            // pnlSearch
            // 
            this.pnlSearch.Location = new System.Drawing.Point(0, 0);
            this.pnlSearch.Margin = new System.Windows.Forms.Padding(0);
            this.pnlSearch.Name = "pnlSearch";
            this.pnlSearch.Size = new System.Drawing.Size(180, 27);
            this.pnlSearch.TabIndex = 1;
            // 
            // pnlSetting
            // 
            this.pnlSetting.Location = new System.Drawing.Point(31, 3);
            this.pnlSetting.Name = "pnlSetting";
            this.pnlSetting.Size = new System.Drawing.Size(28, 28);
            this.pnlSetting.TabIndex = 0;
            // 
            // pnlRefrush
            // 
            this.pnlRefrush.Location = new System.Drawing.Point(61, 3);
            this.pnlRefrush.Name = "pnlRefrush";
            this.pnlRefrush.Size = new System.Drawing.Size(28, 28);
            this.pnlRefrush.TabIndex = 0;
            // 
            // pnlMin
            // 
            this.pnlMin.Location = new System.Drawing.Point(96, 3);
            this.pnlMin.Name = "pnlMin";
            this.pnlMin.Size = new System.Drawing.Size(28, 28);
            this.pnlMin.TabIndex = 0;
            // 
            // pnlMax
            // 
            this.pnlMax.Location = new System.Drawing.Point(125, 3);
            this.pnlMax.Name = "pnlMax";
            this.pnlMax.Size = new System.Drawing.Size(28, 28);
            this.pnlMax.TabIndex = 0;
            // 
            // pnlExit
            // 
            this.pnlExit.Location = new System.Drawing.Point(154, 3);
            this.pnlExit.Name = "pnlExit";
            this.pnlExit.Size = new System.Drawing.Size(28, 28);
            this.pnlExit.TabIndex = 0;
            // 
            // pnlUserView
            // 
            this.pnlUserView.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlUserView.Location = new System.Drawing.Point(0, 0);
            this.pnlUserView.Name = "pnlUserView";
            this.pnlUserView.Size = new System.Drawing.Size(195, 65);
            this.pnlUserView.TabIndex = 0;
            // 
            // pnlConsole2
            // 
            this.pnlConsole2.Controls.Add(this.pnlSecondCategory);
            this.pnlConsole2.Controls.Add(this.pnlHistory);
            this.pnlConsole2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlConsole2.Location = new System.Drawing.Point(0, 65);
            this.pnlConsole2.Margin = new System.Windows.Forms.Padding(0);
            this.pnlConsole2.Name = "pnlConsole2";
            this.pnlConsole2.Size = new System.Drawing.Size(1098, 30);
            this.pnlConsole2.TabIndex = 2;
            // 
            // pnlSecondCategory
            // 
            this.pnlSecondCategory.Controls.Add(this.labReturn);
            this.pnlSecondCategory.Controls.Add(this.labShowText);
            this.pnlSecondCategory.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlSecondCategory.Location = new System.Drawing.Point(0, 0);
            this.pnlSecondCategory.Margin = new System.Windows.Forms.Padding(0);
            this.pnlSecondCategory.Name = "pnlSecondCategory";
            this.pnlSecondCategory.Size = new System.Drawing.Size(913, 30);
            this.pnlSecondCategory.TabIndex = 1;
            // 
            // labReturn
            // 
            this.labReturn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labReturn.Dock = System.Windows.Forms.DockStyle.Left;
            this.labReturn.Font = new System.Drawing.Font("", 12F);
            this.labReturn.ForeColor = System.Drawing.Color.FromArgb(197, 202, 206);
            this.labReturn.Image = Material.Properties.Resources.Back;
            this.labReturn.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labReturn.Location = new System.Drawing.Point(0, 0);
            this.labReturn.Margin = new System.Windows.Forms.Padding(0);
            this.labReturn.Name = "labReturn";
            this.labReturn.Size = new System.Drawing.Size(68, 30);
            this.labReturn.TabIndex = 1;
            this.labReturn.Text = "";
            this.labReturn.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labReturn.Visible = false;
            this.labReturn.Click += new System.EventHandler(this.labReturn_Click);
            this.labReturn.MouseEnter += new System.EventHandler(this.labReturn_MouseEnter);
            this.labReturn.MouseLeave += new System.EventHandler(this.labReturn_MouseLeave);
            // 
            // labShowText
            // 
            this.labShowText.AutoSize = true;
            this.labShowText.Font = new System.Drawing.Font("", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labShowText.ForeColor = System.Drawing.Color.White;
            this.labShowText.Location = new System.Drawing.Point(193, 12);
            this.labShowText.Name = "labShowText";
            this.labShowText.Size = new System.Drawing.Size(0, 16);
            this.labShowText.TabIndex = 0;
            this.labShowText.Visible = false;
            // 
            // pnlHistory
            // 
            this.pnlHistory.Controls.Add(this.lblUserRecord);
            this.pnlHistory.Controls.Add(this.label1);
            this.pnlHistory.Controls.Add(this.link_Treaty);
            this.pnlHistory.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlHistory.Location = new System.Drawing.Point(913, 0);
            this.pnlHistory.Name = "pnlHistory";
            this.pnlHistory.Size = new System.Drawing.Size(185, 30);
            this.pnlHistory.TabIndex = 0;
            // 
            // lblUserRecord
            // 
            this.lblUserRecord.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblUserRecord.AutoSize = true;
            this.lblUserRecord.BackColor = System.Drawing.Color.Transparent;
            this.lblUserRecord.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblUserRecord.Font = new System.Drawing.Font("", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblUserRecord.ForeColor = System.Drawing.Color.Gray;
            this.lblUserRecord.Location = new System.Drawing.Point(14, 9);
            this.lblUserRecord.Name = "lblUserRecord";
            this.lblUserRecord.Size = new System.Drawing.Size(53, 12);
            this.lblUserRecord.TabIndex = 18;
            this.lblUserRecord.Text = "";
            this.lblUserRecord.Click += new System.EventHandler(this.lblUserRecord_Click);
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.ForeColor = System.Drawing.Color.Gray;
            this.label1.Location = new System.Drawing.Point(66, 7);
            this.label1.Margin = new System.Windows.Forms.Padding(0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(16, 16);
            this.label1.TabIndex = 17;
            this.label1.Text = "";
            // 
            // link_Treaty
            // 
            this.link_Treaty.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.link_Treaty.AutoSize = true;
            this.link_Treaty.Cursor = System.Windows.Forms.Cursors.Hand;
            this.link_Treaty.LinkColor = System.Drawing.Color.Gray;
            this.link_Treaty.Location = new System.Drawing.Point(80, 9);
            this.link_Treaty.Name = "link_Treaty";
            this.link_Treaty.Size = new System.Drawing.Size(101, 12);
            this.link_Treaty.TabIndex = 16;
            this.link_Treaty.TabStop = true;
            this.link_Treaty.Text = "";
            this.link_Treaty.VisitedLinkColor = System.Drawing.Color.Gray;
            this.link_Treaty.Click += new System.EventHandler(this.link_Treaty_Click);
            // 
            // MainWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1098, 717);
            this.Controls.Add(this.tlpMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "MainWindow";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainWindow_FormClosing);
            this.Load += new System.EventHandler(this.MainWindow_Load);
            this.tlpMain.ResumeLayout(false);
            this.tlpGoodsAndResource.ResumeLayout(false);
            this.scrSplit.Panel1.ResumeLayout(false);
            this.scrSplit.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.scrSplit)).EndInit();
            this.scrSplit.ResumeLayout(false);
            this.pnlConsole1.ResumeLayout(false);
            this.pnlOperator.ResumeLayout(false);
            this.tlpSearch.ResumeLayout(false);
            this.pnlConsole2.ResumeLayout(false);
            this.pnlSecondCategory.ResumeLayout(false);
            this.pnlSecondCategory.PerformLayout();
            this.pnlHistory.ResumeLayout(false);
            this.pnlHistory.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
