/*
 * Shows first-level categories as a row of clickable labels and keeps one of them selected.
 * LoadCategoryLabel fetches the list on a worker thread, then creates one label per category,
 * sized to its measured text and placed left to right. A click or SetCategoryLabelShow highlights
 * a label and raises SelectedCategory with that label as sender; its Tag holds the Category. The
 * index methods work on Controls, so they are meaningful only after loading has finished.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using Material.Data;
using Material.LogicHead;
using Material.Proxy;

namespace Material.UI.Logic
{
    public partial class FirstCategory : UserControl, Extensions.IChangeCategoryStyle
    {
        /// <summary>
        /// The sender is the selected Label. The MouseEventArgs are null when the selection comes
        /// from SetCategoryLabelShow.
        /// </summary>
        public event MouseEventHandler SelectedCategory;

        /// <summary>
        /// Created again inside the worker task on each call to GetFirstCategoryList.
        /// </summary>
        ExecEnter _execEnter;

        IBusiness _business;

        /// <summary>
        /// Refers only to the most recently created label, and is used while that label is built.
        /// </summary>
        Label _categoryLabel;

        /// <summary>
        /// Null until the first selection; only this label keeps the white text and the dark
        /// background.
        /// </summary>
        Label _currentSelectLabel;

        public FirstCategory()
        {
            InitializeComponent();

        }

        /// <summary>
        /// Await this from the UI thread so the code after the await, which creates labels and adds
        /// them to Controls, resumes on that thread. Each call adds a new set of labels starting
        /// again at x = 0 and keeps any existing ones.
        /// </summary>
        public async Task LoadCategoryLabel()
        {
            List<Category> categoryList = await GetFirstCategoryList();

            Graphics g = null;

            int px = 0;

            // A null or empty list adds no labels.
            if (categoryList != null && categoryList.Count > 0)
            {
                for (int i = 0; i < categoryList.Count; i++)
                {
                    _categoryLabel = new Label();

                    // The graphics object is used only to measure the title and is disposed after
                    // each label.
                    g = _categoryLabel.CreateGraphics();

                    _categoryLabel.AutoSize = false;

                    // With a height of Height - 10 and y = 10, each label ends at the bottom edge
                    // of the control.
                    _categoryLabel.Height = Height - 10;

                    // The width is the measured text width in the bold first-category font plus 20
                    // pixels of padding; for example, 48.6 measured gives a width of 68.
                    _categoryLabel.Width = (int)g.MeasureString(categoryList[i].Name, new Font(Logic.Properties.Resources.FontName, float.Parse(Logic.Properties.Resources.FontSizeOfFirstCategory), FontStyle.Bold)).Width + 20;

                    _categoryLabel.Text = categoryList[i].Name;

                    _categoryLabel.ForeColor = Color.Gray;

                    _categoryLabel.Font = new Font(Logic.Properties.Resources.FontName, float.Parse(Logic.Properties.Resources.FontSizeOfFirstCategory), FontStyle.Bold);

                    _categoryLabel.Location = new Point(px, 10);

                    _categoryLabel.TextAlign = ContentAlignment.MiddleCenter;

                    _categoryLabel.Cursor = Cursors.Hand;

                    // The Category is stored in Tag so handlers of SelectedCategory can read it
                    // from the sender.
                    _categoryLabel.Tag = categoryList[i];

                    _categoryLabel.MouseClick += new MouseEventHandler(categoryLabel_MouseClick);

                    _categoryLabel.MouseEnter += new EventHandler(categoryLabel_MouseEnter);

                    _categoryLabel.MouseLeave += new EventHandler(categoryLabel_MouseLeave);

                    g.Dispose();

                    g = null;

                    // px accumulates the widths, so each label starts where the previous one ends.
                    px = px + _categoryLabel.Width;

                    Controls.Add(_categoryLabel);
                }
            }
        }

        /// <summary>
        /// 控制显示分类
        /// </summary>
        /// <param name="index"></param>
        public void SetCategoryLabelShow(int index)
        {
            // An index outside Controls is ignored without an error.
            if (index < 0 || index > Controls.Count - 1) { return; }

            OnSelectedCategory(Controls[index], null);
        }

        public int GetSelectCategoryLabelIndex()
        {
            // Returns 0 when nothing is selected, which is the same value as for the first label.
            if (_currentSelectLabel == null) { return 0; }
            return Controls.IndexOf(_currentSelectLabel);
        }

        /// <summary>
        /// 获取所有的一级分类
        /// </summary>
        /// <returns></returns>
        private Task<List<Category>> GetFirstCategoryList()
        {
            // The blocking service call runs off the UI thread. It uses the base URL, the version
            // and the current user's UID and SessionID from GlobalInfo.
            return Task.Run<List<Category>>(() =>
            {
                _execEnter = ExecEnter.Create();

                _business = _execEnter.BusinessFuncHandle;

                _business.CategoryListUrlTemplate = GlobalInfo.AppBaseUrl + GlobalInfo.AppUrlInfo.Category1;

                _business.ToolVersion = GlobalInfo.Version;

                List<Category> categoryList = _business.GetCategoryListByPID(0, 1, GlobalInfo.CurrentUserInfo.UID, GlobalInfo.CurrentUserInfo.SessionID);

                return categoryList;
            });
        }

        /// <summary>
        /// 鼠标离开分类按钮显示颜色改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void categoryLabel_MouseLeave(object sender, EventArgs e)
        {
            // The selected label keeps its white text when the mouse leaves it.
            if (!sender.Equals(_currentSelectLabel))
            {
                ((Label)sender).ForeColor = Color.Gray;
            }
        }

        /// <summary>
        /// 鼠标进入分类按钮显示颜色改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void categoryLabel_MouseEnter(object sender, EventArgs e)
        {
            // The selected label already has white text, so only the other labels change on hover.
            if (!sender.Equals(_currentSelectLabel))
            {
                ((Label)sender).ForeColor = Color.White;
            }
        }

        /// <summary>
        /// 点击某个分类菜单
        /// </summary>
        /// <param name="sender">被点击的菜单</param>
        /// <param name="e"></param>
        private void categoryLabel_MouseClick(object sender, MouseEventArgs e)
        {
            // Only a left click selects a label.
            if (e.Button != System.Windows.Forms.MouseButtons.Left) { return; }

            OnSelectedCategory(sender, e);
        }

        /// <summary>
        /// 触发SelectedCategory事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnSelectedCategory(object sender, MouseEventArgs e)
        {
            // Reselecting the current label takes the else branch: it is reset to gray and then
            // set white again, and the event is still raised.
            if (_currentSelectLabel == null)
            {
                _currentSelectLabel = (Label)sender;

                _currentSelectLabel.ForeColor = Color.White;

                _currentSelectLabel.BackColor = Color.FromArgb(38, 44, 52);
            }
            else
            {
                _currentSelectLabel.ForeColor = Color.Gray;

                _currentSelectLabel.BackColor = Color.Transparent;

                _currentSelectLabel = (Label)sender;

                _currentSelectLabel.ForeColor = Color.White;

                _currentSelectLabel.BackColor = Color.FromArgb(38, 44, 52);
            }

            // The event is raised on every selection, even when the selected label does not
            // change.
            if (SelectedCategory != null)
            {
                SelectedCategory(sender, e);
            }
        }
    }
}
