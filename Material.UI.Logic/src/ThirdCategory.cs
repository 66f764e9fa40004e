/*
 * Fetches the third-level categories under a chosen parent and stacks one 75-pixel CategoryItem
 * row per child in a scrolling column. It can also add a "新品" row with this week's count and, for
 * a SHICHANG parent, a "全部" row with the children's summed counts. Network calls run on
 * thread-pool tasks. Each load takes a version number and, after every await, stops if a newer
 * load has begun, so only the latest call keeps building rows. Clicks and index-based selection
 * both go through OnSelectedCategory, which moves the single highlight and raises
 * SelectedCategory.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Material.LogicHead;
using Material.Proxy;
using Material.Data;
using Material.Data.ApiResult;

using Material.UI.Logic.Extensions;
using System.Runtime.CompilerServices;

namespace Material.UI.Logic
{
    public class ThirdCategory : UserControl, IChangeCategoryStyle
    {
        public ThirdCategory()
        {
            this.InitializeComponent();

            // User painting with double buffering makes the control draw itself off-screen, which
            // reduces flicker while rows are added and repainted.
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.DoubleBuffer, true);            
        }

        /// <summary>
        /// The argument is cast straight to Category, so any other type throws
        /// InvalidCastException, and null fails on the first ID access.
        /// </summary>
        public async Task LoadCategoryLabel(object secondCategory)
        {
            int goodsCount = 0;
            int goodsStyle = 0;
            int top = 0;
            int left = 0;
            Category category = (Category)secondCategory;
            // The captured value is compared with the field after every await; a call started
            // later raises the field, and this one then returns without touching the controls.
            int loadVersion = ++this._loadVersion;

            Task<List<Category>> t = this.GetThirdCategoryList(category.ID);
            List<Category> categories = await t;
            if (loadVersion != this._loadVersion)
                return;
            //市场
            if (category.CateName == "SHICHANG" && category.Name.Contains("沐鸟"))
            {
                for (int i = 0; i < categories.Count; i++)
                {
                    categories[i].CateName = "SHICHANG2";
                }
            }

            // Old rows are cleared only after the child list arrives, so the previous rows stay
            // visible while the first request is pending.
            if (this.Controls.Count > 0)
                this.ClearThirdCategory();

            Task<int> g = this.GetUpdateOfThisWeek(category.ID);
            goodsCount = await g;
            if (loadVersion != this._loadVersion)
                return;
            // A zero count adds no row, so the rows that follow start at top 0 instead of 75.
            if (goodsCount != 0)
            {
                    // Rows are laid out by top alone: left stays 0 and top grows by 75 per row, so
                    // with both summary rows the first child sits at top 150.
                    this._categoryItemBar = new CategoryItem();
                    this._categoryItemBar.CategoryTitle = "新品";
                    this._categoryItemBar.GoodsCount = goodsCount;
                    this._categoryItemBar.Width = this.Width;
                    this._categoryItemBar.Height = 75;
                    this._categoryItemBar.Cursor = Cursors.Hand;
                    this._categoryItemBar.Location = new Point(left, top);
                    this._categoryItemBar.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
                    this._categoryItemBar.Tag = category;
                    this._categoryItemBar.MouseClick += new MouseEventHandler(this.categoryItemBar_MouseClick);
                    left = 0;
                    top += this._categoryItemBar.Height;
                    this.Controls.Add(this._categoryItemBar);
            }

            if (category.CateName == "SHICHANG")
            {
                for (int n = 0; n < categories.Count; n++)
                {
                    // The total is the sum of the children's counts, e.g. children with 10, 0 and
                    // 5 give a "全部" row showing 15; a total of 0 adds no row.
                    goodsStyle += categories[n].GoodsCount;
                }
                if (goodsStyle != 0)
                {
                    this._categoryItemBar = new CategoryItem();
                    this._categoryItemBar.CategoryTitle = "全部";
                    this._categoryItemBar.GoodsCount = goodsStyle;
                    this._categoryItemBar.CategoryImage = Material.UI.Logic.Properties.Resources.CategoryAll;
                    this._categoryItemBar.Width = this.Width;
                    this._categoryItemBar.Height = 75;
                    this._categoryItemBar.Cursor = Cursors.Hand;
                    this._categoryItemBar.Location = new Point(left, top);
                    this._categoryItemBar.Tag = category;
                    this._categoryItemBar.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
                    this._categoryItemBar.MouseClick += new MouseEventHandler(this.categoryItemBar_MouseClick);
                    left = 0;
                    top += this._categoryItemBar.Height;
                    this.Controls.Add(this._categoryItemBar);
                }
            }

            for (int i = 0; i < categories.Count; i++)
            {
                this._categoryItemBar = new CategoryItem();
                this._categoryItemBar.CategoryTitle = categories[i].Name;
                this._categoryItemBar.GoodsCount = categories[i].GoodsCount;
                this._categoryItemBar.GoodsStyle = categories[i].Extra;
                // Icons are downloaded one after another, and each row is added only once its icon
                // arrives, so rows appear one by one; the version check stops a stale load from
                // adding more.
                this._categoryItemBar.CategoryImage = await this.DownloadCategoryIcon(categories[i].Md5ByPicture);
                if (loadVersion != this._loadVersion)
                    return;

                this._categoryItemBar.Width = this.Width;
                this._categoryItemBar.Height = 75;
                this._categoryItemBar.Cursor = Cursors.Hand;
                this._categoryItemBar.Location = new Point(left, top);
                this._categoryItemBar.Tag = categories[i];
                this._categoryItemBar.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
                this._categoryItemBar.MouseClick += new MouseEventHandler(this.categoryItemBar_MouseClick);
                left = 0;
                top += this._categoryItemBar.Height;
                this.Controls.Add(this._categoryItemBar);
            }
        }

        /// <summary>
        /// The index counts positions in Controls, including summary rows. Null is passed as the
        /// MouseEventArgs, so SelectedCategory handlers receive a null e here.
        /// </summary>
        public void SetCategoryLabelShow(int index)
        {
            if (index < 0 || index > this.Controls.Count - 1)
            {
                return;
            }
            this.OnSelectedCategory(this.Controls[index], null);
        }

        /// <summary>
        /// Returns 0 both when nothing is selected and when the first row is selected; IndexOf
        /// gives -1 when the stored item is no longer among the controls.
        /// </summary>
        public int GetSelectCategoryLabelIndex()
        {
            if (this._currentSelectCategoryItem == null)
            {
                return 0;
            }
            return this.Controls.IndexOf(this._currentSelectCategoryItem);
        }

        /// <summary>
        /// The call blocks, so it runs on a pool thread; the second argument 3 is sent as given,
        /// with the current user's UID and SessionID.
        /// </summary>
        private async Task<List<Category>> GetThirdCategoryList(int pid)
        {
            Task<List<Category>> t = Task<List<Category>>.Run(() =>
            {
                // A fresh ExecEnter is created for each request, and its handle is stored in the
                // shared fields that the other fetch methods also write.
                this._execEnter = ExecEnter.Create();
                this._business = this._execEnter.BusinessFuncHandle;
                this._business.CategoryListUrlTemplate = GlobalInfo.AppBaseUrl + GlobalInfo.AppUrlInfo.Category2;
                this._business.ToolVersion = GlobalInfo.Version;
                List<Category> categories = this._business.GetCategoryListByPID(pid, 3, GlobalInfo.CurrentUserInfo.UID, GlobalInfo.CurrentUserInfo.SessionID);
                return categories;
            });

            return await t;
        }

        private async Task<int> GetUpdateOfThisWeek(int cid)
        {
            Task<int> t = Task<int>.Run(() =>
            {
                this._execEnter = ExecEnter.Create();
                this._business = this._execEnter.BusinessFuncHandle;
                this._business.CountByCIDUrlTemplate = GlobalInfo.AppBaseUrl + GlobalInfo.AppUrlInfo.GoodsCountByCID;
                this._business.ToolVersion = GlobalInfo.Version;
                // The value 1 is passed through unchanged alongside the category id.
                int cateCount = this._business.GetCountByCID(cid, 1, GlobalInfo.CurrentUserInfo.UID, GlobalInfo.CurrentUserInfo.SessionID);
                return cateCount;
            });

            return await t;
        }

        private async Task<Image> DownloadCategoryIcon(string iconMD5)
        {
            Task<Image> t = Task<Image>.Run(() =>
            {
                this._execEnter = ExecEnter.Create();
                this._business = this._execEnter.BusinessFuncHandle;
                this._business.MiniOssUrlTemplate = GlobalInfo.AppBaseUrl + GlobalInfo.AppUrlInfo.MiniOss;
                this._business.ToolVersion = GlobalInfo.Version;
                byte[] buffer = this._business.DownloadCategoryIcon(GlobalInfo.CurrentUserInfo.UID, GlobalInfo.CurrentUserInfo.SessionID, iconMD5);
                // Bytes are turned into a bitmap by UiFunctions.GetBytesToBitmap, still on the
                // pool thread, and only the Image is returned to the awaiting UI code.
                Image img = UiFunctions.GetBytesToBitmap(buffer);
                buffer = null;
                return img;
            });
            return await t;
        }
    
        /// <summary>
        /// Exactly one item is kept as selected: the previous one loses its highlight and gets a
        /// transparent background before the sender is marked. Refresh repaints each item at once
        /// rather than waiting for a later paint.
        /// </summary>
        private void OnSelectedCategory(object sender, MouseEventArgs e)
        {
            if (this._currentSelectCategoryItem == null)
            {
                this._currentSelectCategoryItem = (CategoryItem)sender;
                this._currentSelectCategoryItem.IsSelected = true;
                this._currentSelectCategoryItem.Refresh();
            }
            else
            {
                this._currentSelectCategoryItem.BackColor = Color.Transparent;
                this._currentSelectCategoryItem.IsSelected = false;
                this._currentSelectCategoryItem.Refresh();
                this._currentSelectCategoryItem = (CategoryItem)sender;
                this._currentSelectCategoryItem.IsSelected = true;
                this._currentSelectCategoryItem.Refresh();
            }

            // The event is raised only after the highlight has moved, so handlers can read
            // GetSelectCategoryLabelIndex and get the new position.
            if (this.SelectedCategory != null)
            {
                this.SelectedCategory(sender, e);
            }
        }

        public event MouseEventHandler SelectedCategory;

        /// <summary>
        /// 选择后分类后的事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void categoryItemBar_MouseClick(object sender, MouseEventArgs e)
        {
            this.OnSelectedCategory(sender, e);
        }

        public void ClearThirdCategory()
        {
            // Disposing a child control removes it from this collection, so counting down from the
            // end keeps each remaining index valid.
            int i = this.Controls.Count - 1;
            while (i >= 0)
            {
                this.Controls[i].Dispose();
                i--;
            }
            // Clear runs afterwards to empty anything still left in the collection.
            this.Controls.Clear();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// AutoScroll lets rows that extend past the 450-pixel height scroll into view.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Margin = new Padding(0);
            this.Name = "ThirdCategory";
            this.Size = new Size(200, 450);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// These two fields are overwritten by every background fetch and hold whichever instance
        /// was created last.
        /// </summary>
        private ExecEnter _execEnter;
        private IBusiness _business;
        /// <summary>
        /// Holds only the row currently being built; each row is also kept in Controls.
        /// </summary>
        private CategoryItem _categoryItemBar;
        /// <summary>
        /// Raised once per LoadCategoryLabel call; the loading code checks it against its own copy
        /// after each await.
        /// </summary>
        private int _loadVersion;
        /// <summary>
        /// Stays null until the first selection; it is the item OnSelectedCategory un-highlights
        /// next.
        /// </summary>
        private CategoryItem _currentSelectCategoryItem;
        private IContainer components = null;
    }
}
