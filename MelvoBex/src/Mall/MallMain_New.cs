/*
 * A borderless window built by InitializeComponent whose data work (loading, searching, paging,
 * download records) is done by the Main_F_New object it creates and hands itself to. Most handlers
 * here only forward to that object, and several first return early while paperDoll1.isSaving is
 * true. The minimize, maximize and close buttons are plain panels that paint resource images,
 * chosen by hover and maximize flags that their mouse handlers set before forcing a repaint.
 * Mouse-down on the title areas starts a system window move. Maximize resizes the window by hand
 * and reloads the current view when the page capacity of pGoods_New1 changes. Closing resets
 * static search-mode flags on Main_F_New, and FormClosed clears the TempVar reference.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Web;
using System.Windows.Forms;
using MelvoBex.Control_F;
using MelvoBex.Root;
using MelvoBex.Root.Component;
using MelvoBex.Root.DataEntity;
using MelvoBex.Root.DataEntity.MallTab;
using MelvoBex.Root.DataFunc;
using MelvoBex.Root.Web;
using MelvoBex.Root.Web.Httphelper;
using MelvoBex.Root.Linking;
using MelvoBex.Root.DataFunc.MallTab;
using MelvoBex.Root.FuncClass;
using Newtonsoft.Json;
using Obvario;
using System.Security;
using AxShockwaveFlashObjects;
using MelvoBex.Mall.MallFunction;

namespace MelvoBex.Mall
{
    public partial class MallMain_New : Form
    {
        #region 全局变量
        /// <summary>
        /// Assigned in the constructor right after InitializeComponent, so it exists before Load
        /// calls loadData on it; nearly every handler below delegates to it.
        /// </summary>
        public Main_F_New function;
        /// <summary>
        /// 界面屏幕高宽
        /// </summary>
        Size sceneSize = WindowClass.GetSceneSize();
        #endregion
        #region 方法
        /// <summary>
        /// 构造函数
        /// </summary>
        public MallMain_New()
        {
            InitializeComponent();
            // The form passes itself in after its controls are created, so Main_F_New receives a
            // form whose public controls already exist.
            function = new Main_F_New(this);
            this.Refresh();
        }
        #endregion
        #region 事件
        #region Init
        /// <summary>
        /// 素材使用协议链接点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void copyright_Click(object sender, EventArgs e)
        {
            WebClass.JumpTo6RWeb(63, Handle);
        }

        #endregion

        #region GoodsCollect商品控件
        /// <summary>
        /// 展示区边界下划线
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void panel_PicShow_Paint(object sender, PaintEventArgs e)
        {
            // Draws along the left edge and then along the bottom edge, using cGoods_New1's height
            // and width rather than the sender's size.
            e.Graphics.DrawLine(new Pen(Color.DarkGray), new Point(0, 0),
                new Point(0, cGoods_New1.Height - 1));
            e.Graphics.DrawLine(new Pen(Color.DarkGray), new Point(0, cGoods_New1.Height),
                new Point(cGoods_New1.Width, cGoods_New1.Height));
        }

        /// <summary>
        /// 已下载区上方分割线
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void panel_Package_Paint(object sender, PaintEventArgs e)
        {
            // A one-pixel line across the full width at y = 0 marks the top border of the package
            // area.
            e.Graphics.DrawLine(new Pen(Color.FromArgb(211, 220, 222)), new Point(0, 0),
                new Point(panel_Package.Width, 0));
        }
        #endregion

        #region PackageGoods已下载区
        #endregion

        /// <summary>
        /// Because base.OnPaint is not called, handlers on the form's own Paint event are not
        /// raised; the background still comes from BackColor.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
        }

        private void vScrollBar1_Scroll(object sender, ScrollEventArgs e)
        {

        }

        private void customScrollbar1_Scroll(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// 搜索栏点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void panelSearch_Click(object sender, EventArgs e)
        {
            if (paperDoll1.isSaving) return;
            function.searchGoods();
        }

        private void txtSearchText_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Return starts the same function.searchGoods call as a click on the magnifier panel,
            // but this path does not check isSaving first.
            if (e.KeyCode == Keys.Return)
            {
                function.searchGoods();
            }
        }

        private void pGoods_New1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (paperDoll1.isSaving)
            {

            }
        }

        private void panelLeftMiddle_SizeChanged(object sender, EventArgs e)
        {
            // tableLayoutPanelLM is not docked inside panelLeftMiddle, so its size is copied
            // across by hand whenever the holder resizes.
            tableLayoutPanelLM.Size = panelLeftMiddle.Size;
        }

        private void panel3_SizeChanged(object sender, EventArgs e)
        {
            // panelLeftMiddle is not docked either; only its height follows panel3 here, and its
            // width is adjusted in panelMax_MouseClick.
            panelLeftMiddle.Height = panel3.Height;

        }

        private void panel_Detail_Paint(object sender, PaintEventArgs e)
        {

        }

        private void MallMain_New_SizeChanged(object sender, EventArgs e)
        {

        }

        private void lblUserRecord_Click(object sender, EventArgs e)
        {
            // The same call panelMax_MouseClick uses to reload the view when
            // Main_F_New.isOldSearch is set.
            function.oldGoods();
        }

        private void panel_Author_SizeChanged(object sender, EventArgs e)
        {

        }

        private void panel_Author_Scroll(object sender, ScrollEventArgs e)
        {

        }
        #region Form拖动窗口
        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();
        [DllImport("user32.dll")]
        public static extern bool SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);
        private void FormDrag_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                ReleaseCapture();
                // 0xA1 is WM_NCLBUTTONDOWN and 0x2 is HTCAPTION, so Windows treats the press as a
                // press on a caption bar and runs its own move loop. ReleaseCapture first drops
                // the capture the clicked control took, so the move can begin. Only the left
                // button drags.
                SendMessage(this.Handle, 0xA1, 0x2, 0);
            }
        }
        private void panelBtn_MouseDown(object sender, MouseEventArgs e)
        {
            // Lets the empty space between the three caption buttons drag the window too.
            FormDrag_MouseDown(sender, e);
        }
        #endregion
        #region panelMin鼠标事件及状态
        /// <summary>
        /// Read by panelMin_Paint; set by MouseMove and cleared by MouseLeave.
        /// </summary>
        private bool MinMoveIn = false;
        /// <summary>
        /// minHoverImage is drawn while the pointer is over the button and minImage otherwise.
        /// </summary>
        private Image minHoverImage = Properties.Resources.mall_Min1_1;
        private Image minImage = Properties.Resources.mall_Min1_2;
        /// <summary>
        /// 最小化，单击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void panelMin_MouseClick(object sender, MouseEventArgs e)
        {
            if (paperDoll1.isSaving) return;
            // Acts on the form stored in TempVar.NewMallForm rather than on this instance
            // directly.
            TempVar.NewMallForm.WindowState = FormWindowState.Minimized;
        }
        /// <summary>
        /// 鼠标离开最小化区域
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void panelMin_MouseLeave(object sender, EventArgs e)
        {
            MinMoveIn = false;
            panelMin.Refresh();
        }
        /// <summary>
        /// 鼠标移动到最小区域
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void panelMin_MouseMove(object sender, MouseEventArgs e)
        {
            // Set on every MouseMove instead of once on MouseEnter, so each pointer move over the
            // button forces a synchronous repaint.
            MinMoveIn = true;
            panelMin.Refresh();
        }
        /// <summary>
        /// 最小区域的背景重绘
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void panelMin_Paint(object sender, PaintEventArgs e)
        {
            if (MinMoveIn)
            {
                // Each image is drawn at its own pixel size from the panel origin; it is not
                // scaled to the 25×25 panel.
                e.Graphics.DrawImage(minHoverImage, 0, 0, minHoverImage.Width, minHoverImage.Height);
            }
            else
            {
                e.Graphics.DrawImage(minImage, 0, 0, minImage.Width, minImage.Height);
            }

        }
        #endregion
        #region panelMax鼠标事件及状态
        /// <summary>
        /// 定义表示是否鼠标进入判定
        /// </summary>
        private bool MaxMoveIn = false;
        /// <summary>
        /// 定义表示是否最大化点击判定
        /// </summary>
        private bool MaxClicked = false;
        /// <summary>
        /// MaxClicked picks the maximize pair (maxHoverImage, maxImage) or the restore pair
        /// (restoreHoverImage, restoreImage), and MaxMoveIn picks the hover image within it.
        /// </summary>
        Image maxHoverImage = Properties.Resources.mall_Max1_1;
        Image maxImage = Properties.Resources.mall_Max1_2;
        Image restoreHoverImage = Properties.Resources.mall_Nal1_1;
        Image restoreImage = Properties.Resources.mall_Nal1_2;

        private void panelMax_MouseClick(object sender, MouseEventArgs e)
        {
            if (paperDoll1.isSaving) return;
            // The window has no border, so maximize is done by resizing. Whether it counts as
            // maximized is decided by comparing Size with sceneSize, not by WindowState.
            if (Size == sceneSize)
            {
                MaxClicked = false;
                // Centres the minimum-size window. For example, a 1920×1040 scene and a 1098×716
                // minimum give (411, 162).
                this.Location = new Point((sceneSize.Width - MinimumSize.Width) / 2, (sceneSize.Height - MinimumSize.Height) / 2);
                if (Size.Width > MinimumSize.Width && Main_F_New.isOldSearch)
                {
                    // Size is still the full scene size here, so the left area shrinks by the
                    // whole gap. For example, 1920 − 1098 = 822 pixels come off before the window
                    // shrinks; this happens only in download-record mode.
                    panelLeftMiddle.Width -= Size.Width - MinimumSize.Width;
                    panel_Detail.Width = function.DeWidth;
                }
                Size = MinimumSize;

            }
            else
            {
                MaxClicked = true;
                this.Location = new Point(0, 0);
                if (Size.Width < sceneSize.Width && Main_F_New.isOldSearch)
                {
                    // This is the reverse of the restore branch: in download-record mode the left
                    // area grows by the gap, for example 822 pixels from 1098 to 1920, before Size
                    // changes.
                    panelLeftMiddle.Width += (sceneSize.Width - Size.Width);
                }
                Size = sceneSize;
            }

            // All three caption panels repaint so that panelMax switches between its maximize and
            // restore images according to the new MaxClicked.
            panelMin.Refresh();
            panelMax.Refresh();
            panelClose.Refresh();
            function.isDataChanging = false;
            function.isUpdate = true;
            // MAX_PAGE is read before GetPGoodsData runs and compared afterwards; if it has not
            // changed, the current page is kept and nothing is reloaded.
            var pageMAX = pGoods_New1.MAX_PAGE;//点击最大化后判定是否需要从服务器读取数据
            function.pageMax = pGoods_New1.MAX_PAGE;
            function.GetPGoodsData();
            if (!(pageMAX == pGoods_New1.MAX_PAGE))
            {
                // When the capacity changed, the cache is cleared and the view is rebuilt in
                // whichever mode is active: search, download records (passing the new maximize
                // state), or the category listing at currentTitle3 and PageIndex.
                function.ClearCache();
                if (Main_F_New.isSearch)
                    function.searchGoods();
                else if (Main_F_New.isOldSearch)
                {
                    function.isMax = MaxClicked;
                    function.oldGoods();
                }
                else
                {
                    function.isMax = false;
                    function.UpDateGoods(function.currentTitle3, false, function.PageIndex, false);
                }
                panelLeftMiddle.Refresh();
                panel_Detail.Refresh();
            }
        }
        /// <summary>
        /// 鼠标离开最大化按键区域
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void panelMax_MouseLeave(object sender, EventArgs e)
        {
            // MaxMoveIn and MaxClicked together select one of four images in panelMax_Paint.
            MaxMoveIn = false;
            panelMax.Refresh();

        }
        /// <summary>
        /// 鼠标进入最大化按键区域
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void panelMax_MouseEnter(object sender, EventArgs e)
        {
            MaxMoveIn = true;
            panelMax.Refresh();
        }
        /// <summary>
        /// 最大化按键背景重绘
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void panelMax_Paint(object sender, PaintEventArgs e)
        {
            if (!MaxClicked && MaxMoveIn)
            {
                e.Graphics.DrawImage(maxHoverImage, 0, 0, maxHoverImage.Width, maxHoverImage.Height);
            }
            else if (!MaxClicked && !MaxMoveIn)
            {
                e.Graphics.DrawImage(maxImage, 0, 0, maxImage.Width, maxImage.Height);
            }
            else if (MaxClicked && MaxMoveIn)
            {
                e.Graphics.DrawImage(restoreHoverImage, 0, 0, restoreHoverImage.Width, restoreHoverImage.Height);
            }
            else
            {
                e.Graphics.DrawImage(restoreImage, 0, 0, restoreImage.Width, restoreImage.Height);
            }
        }
        #endregion
        #region panelClose鼠标事件及状态
        /// <summary>
        /// 定义表示是否鼠标进入关闭按键区域判定
        /// </summary>
        private bool CloseMoveIn = false;
        /// <summary>
        /// closeHoverImage is the hover image and closeImage the normal one.
        /// </summary>
        Image closeHoverImage = Properties.Resources.mall_Close1_1;
        Image closeImage = Properties.Resources.mall_Close1_2;
        /// <summary>
        /// 干掉窗体
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void panelClose_MouseClick(object sender, MouseEventArgs e)
        {
            // These mode flags are static, so they outlive this form; they are reset here so a
            // later window starts in the default listing mode.
            TempVar.MallNew.CloseMallForm();
            Menu_F.supermarketParentFormIsShowdialog = false;
            Main_F_New.isOldSearch = false;
            Main_F_New.isSearch = false;
            Main_F_New.isClassify = false;
            cGoods_New1.isSearch = false;
            this.Close();
            panelClose.Refresh();
        }
        private void panelClose_MouseLeave(object sender, EventArgs e)
        {
            // Hover state for panelClose_Paint; MouseEnter sets it and MouseLeave clears it, each
            // followed by a repaint.
            CloseMoveIn = false;
            panelClose.Refresh();
        }
        private void panelClose_MouseEnter(object sender, EventArgs e)
        {
            CloseMoveIn = true;
            panelClose.Refresh();
        }
        private void panelClose_Paint(object sender, PaintEventArgs e)
        {
            if (CloseMoveIn)
            {
                e.Graphics.DrawImage(closeHoverImage, 0, 0, closeHoverImage.Width, closeHoverImage.Height);
            }
            else
            {
                e.Graphics.DrawImage(closeImage, 0, 0, closeImage.Width, closeImage.Height);
            }
        }
        #endregion

        private void MallMain_New_Load(object sender, EventArgs e)
        {
            // Initial data loading starts only once the form loads, not in the constructor.
            function.loadData();
            // The wheel handler is attached in code; the designer wires only Scroll, SizeChanged
            // and MouseDown on panel_Author.
            panel_Author.MouseWheel += new MouseEventHandler(panel_Author_MouseWheel);
        }
        /// <summary>
        /// 滚动滚轮，以控制panel内相应内容上下滚动
        /// </summary>
        private void panel_Author_MouseWheel(object sender, MouseEventArgs e)
        {

            Point pointRe = new Point();
            //获取鼠标坐标,并加上当前窗体的坐标,最后赋值给pointRe
            pointRe = new Point(e.X, e.Y);
            // e.X and e.Y are relative to the panel, and adding the form's location turns them
            // into an approximate screen point. For example, (50, 300) in a form at (400, 100)
            // becomes (450, 400), which is then tested against the content table's screen
            // rectangle.
            pointRe.Offset(this.Location.X, this.Location.Y);
            //确认鼠标是否在内容区内,如果是,则滚动作者面板
            if (tableLayoutPanel_Content.RectangleToScreen(tableLayoutPanel_Content.DisplayRectangle).Contains(pointRe))
            {
                // AutoScrollPosition takes a positive offset. For example, scrolling the wheel up
                // (Delta 120) from Value 300 moves to 180, and scrolling down moves further.
                panel_Author.AutoScrollPosition =
                    new Point(0, panel_Author.VerticalScroll.Value - e.Delta);
            }
        }

        private void panelLogo_Paint(object sender, PaintEventArgs e)
        {

        }

        #endregion

        private void mall_MouseDown(object sender, MouseEventArgs e)
        {
            if (paperDoll1.isSaving) return;
            // Any mouse-down on the lower list is ignored while paperDoll1 is saving.
            function.GetMouseFocus();
        }

        private void MallMain_New_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Clearing the shared reference tells other code the window is gone; the main form's
            // resource list is then refreshed.
            TempVar.NewMallForm = null;
            TempVar.MainForm.resourcesPlane.list.UpdateData();
        }

        private void pGoods_New1_DrawItem(object sender, DrawListViewItemEventArgs e)
        {
            if (paperDoll1.isSaving)
            {

            }
        }

        private void panel5_Paint(object sender, PaintEventArgs e)
        {

        }

        private void txtSearchText_TextChang(object sender, EventArgs e)
        {
            // This runs on every text change, including the programmatic one in AuthorName_Click,
            // which happens just before that handler calls searchGoods.
            function.nullSearch();
        }

        private void return_click(object sender, EventArgs e)
        {
            function.return_click();
        }

        private void txtSearchText_Leave(object sender, EventArgs e)
        {
            panel2.BackgroundImage = Properties.Resources.sou_moren;
            // Restores the colours set in the designer, undoing the focus colours applied in
            // txtSearchText_Enter.
            txtSearchText.BackColor = Color.FromArgb(89, 97, 104);
            txtSearchText.ForeColor = Color.Black;
        }

        private void txtSearchText_Enter(object sender, EventArgs e)
        {
            // While the box has focus, a lighter background image and text colour show it is
            // active.
            panel2.BackgroundImage = Properties.Resources.sou_输入时;
            txtSearchText.BackColor = Color.FromArgb(180, 195, 207);
            txtSearchText.ForeColor = Color.Black;
        }

        private void AuthorName_Click(object sender, EventArgs e)
        {
           string aName =lab_AuthorName.Text;
            // Takes the text after the full-width colon. For example, "作者：abc" has the colon at
            // index 2, so n = 3 and Substring(3, 3) gives "abc". With no colon, IndexOf gives −1,
            // n = 0, and the whole label text is used.
            int n = aName.IndexOf("：")+1;
            // Setting Text raises TextChanged, so nullSearch runs before searchGoods.
            txtSearchText.Text = aName.Substring(n,aName.Length- n);
            function.searchGoods();
        }

        private void AddName_MouseMove(object sender, MouseEventArgs e)
        {
            // This is a hover highlight; MouseLeave sets the colour to Black, not back to any
            // earlier colour.
            lab_AuthorName.ForeColor = Color.OrangeRed;
        }

        private void AddName_MouseLeave(object sender, EventArgs e)
        {
            lab_AuthorName.ForeColor = Color.Black;
        }

        private void labRelate_Click(object sender, EventArgs e)
        {
            // Forwards to function.relateClassfy; the label's hover colour is handled by the two
            // handlers below.
            function.relateClassfy();
        }

        private void labRelate_MouseMove(object sender, MouseEventArgs e)
        {
            labRelate.ForeColor = Color.OrangeRed;
        }

        private void labRelate_MouseLeave(object sender, EventArgs e)
        {
            labRelate.ForeColor = Color.Black;
        }
    }
}
