/*
 * A horizontal strip of second-level category labels. LoadCategoryLabel fetches the children of a
 * first-level category on a worker thread, replaces the old labels with new ones sized to their
 * text, and lays them out from a given left edge. Clicking a label, or choosing one by index,
 * resets the previous label, highlights the new one and raises SelectedCategory with it; the
 * label's Tag holds its Category. Hover colours skip the selected label.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using Material.Data;
using Material.LogicHead;
using Material.Proxy;

namespace Material.UI.Logic
{
    /// <summary>
    /// 二级分类栏：所选一级分类下的分类，从一级分类标签的左边开始排列。
    /// </summary>
    public class SecondCategory : UserControl, Extensions.IChangeCategoryStyle
    {
        public event MouseEventHandler SelectedCategory;

        ExecEnter _execEnter;

        IBusiness _business;

        Label _currentSelectLabel;

        /// <summary>
        /// Remembered so ChangeItemLayout can lay the labels out again without a new load.
        /// </summary>
        int _left;

        public SecondCategory()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Replaces the labels with the children of firstCategory; they start at left, the left edge of the
        /// first-level label.
        /// </summary>
        public async Task LoadCategoryLabel(object firstCategory, int left)
        {
            // Awaited before anything is cleared, so the old labels stay visible during the fetch.
            // When called from the UI thread, the rest of the method resumes there.
            List<Category> categoryList = await GetSecondCategoryList(((Category)firstCategory).ID);

            _left = left;
            // Cleared before the labels are disposed, so no disposed label stays marked as
            // selected.
            _currentSelectLabel = null;
            // Disposing a child removes it from Controls, so index 0 is always the next label and
            // the loop ends once the collection is empty.
            while (Controls.Count > 0)
            {
                Controls[0].Dispose();
            }

            // A null list leaves the strip empty but still laid out.
            if (categoryList != null)
            {
                // One Font object is shared by every label of this load.
                Font font = new Font(Logic.Properties.Resources.FontName, float.Parse(Logic.Properties.Resources.FontSizeOfSecondCategory));
                Graphics g = CreateGraphics();
                foreach (Category category in categoryList)
                {
                    Label categoryLabel = new Label();
                    categoryLabel.AutoSize = false;
                    categoryLabel.Height = Height;
                    // Measured text width plus 20 px, truncated to int: a name measuring 48.7 px
                    // gets a 68 px label.
                    categoryLabel.Width = (int)g.MeasureString(category.Name, font).Width + 20;
                    categoryLabel.Text = category.Name;
                    categoryLabel.Font = font;
                    categoryLabel.ForeColor = Color.Gray;
                    categoryLabel.TextAlign = ContentAlignment.MiddleCenter;
                    categoryLabel.Cursor = Cursors.Hand;
                    categoryLabel.Tag = category;
                    categoryLabel.MouseClick += categoryLabel_MouseClick;
                    categoryLabel.MouseEnter += categoryLabel_MouseEnter;
                    categoryLabel.MouseLeave += categoryLabel_MouseLeave;
                    Controls.Add(categoryLabel);
                }
                g.Dispose();
            }

            ChangeItemLayout();
        }

        /// <summary>
        /// Lays the labels out left to right from the first-level label's left edge, moved left as far as
        /// needed to stay inside the bar.
        /// </summary>
        public void ChangeItemLayout()
        {
            int width = 0;
            foreach (Control c in Controls)
            {
                width += c.Width;
            }

            // Starts at _left but shifts left so the row ends inside the bar, never below 0. With
            // Width 913, labels totalling 300 and _left 700, px = min(700, 613) = 613. Labels
            // wider than the bar start at 0 and run past the right edge.
            int px = Math.Max(0, Math.Min(_left, Width - width));
            foreach (Control c in Controls)
            {
                c.Location = new Point(px, 0);
                px += c.Width;
            }
        }

        /// <summary>
        /// 控制显示分类
        /// </summary>
        public void SetCategoryLabelShow(int index)
        {
            // Out-of-range indices, including any index on an empty strip, are ignored.
            if (index < 0 || index > Controls.Count - 1) { return; }

            // Raised with null MouseEventArgs, so SelectedCategory handlers must not rely on mouse
            // data.
            OnSelectedCategory(Controls[index], null);
        }

        public int GetSelectCategoryLabelIndex()
        {
            // With no selection this returns 0, the same value as when the first label is
            // selected.
            if (_currentSelectLabel == null) { return 0; }
            return Controls.IndexOf(_currentSelectLabel);
        }

        /// <summary>
        /// 获取一级分类下的二级分类
        /// </summary>
        private Task<List<Category>> GetSecondCategoryList(int pid)
        {
            // The worker only calls the service and returns the list; labels are created after the
            // await.
            return Task.Run<List<Category>>(() =>
            {
                _execEnter = ExecEnter.Create();

                _business = _execEnter.BusinessFuncHandle;

                // The template and version are set on the handle just before the call that uses
                // them.
                _business.CategoryListUrlTemplate = GlobalInfo.AppBaseUrl + GlobalInfo.AppUrlInfo.Category2;

                _business.ToolVersion = GlobalInfo.Version;

                return _business.GetCategoryListByPID(pid, 2, GlobalInfo.CurrentUserInfo.UID, GlobalInfo.CurrentUserInfo.SessionID);
            });
        }

        private void categoryLabel_MouseLeave(object sender, EventArgs e)
        {
            // The selected label keeps its white text when the pointer leaves.
            if (!sender.Equals(_currentSelectLabel))
            {
                ((Label)sender).ForeColor = Color.Gray;
            }
        }

        private void categoryLabel_MouseEnter(object sender, EventArgs e)
        {
            if (!sender.Equals(_currentSelectLabel))
            {
                ((Label)sender).ForeColor = Color.White;
            }
        }

        private void categoryLabel_MouseClick(object sender, MouseEventArgs e)
        {
            // Only left clicks select; other buttons do nothing.
            if (e.Button != MouseButtons.Left) { return; }

            OnSelectedCategory(sender, e);
        }

        /// <summary>
        /// 触发SelectedCategory事件
        /// </summary>
        private void OnSelectedCategory(object sender, MouseEventArgs e)
        {
            // The previous label gets the unselected look back before the new one is highlighted.
            if (_currentSelectLabel != null)
            {
                _currentSelectLabel.ForeColor = Color.Gray;
                _currentSelectLabel.BackColor = Color.Transparent;
            }

            _currentSelectLabel = (Label)sender;
            _currentSelectLabel.ForeColor = Color.White;
            _currentSelectLabel.BackColor = Color.FromArgb(65, 78, 93);

            // Raised after the highlight moves, so handlers already see the new selection through
            // GetSelectCategoryLabelIndex.
            if (SelectedCategory != null)
            {
                SelectedCategory(sender, e);
            }
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleDimensions = new SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            Margin = new Padding(0);
            Name = "SecondCategory";
            Size = new Size(913, 30);
            ResumeLayout(false);
        }
    }
}
