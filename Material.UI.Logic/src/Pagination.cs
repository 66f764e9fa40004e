using System;
using System.Drawing;
using System.Windows.Forms;

namespace Material.UI.Logic
{
    /// <summary>
    /// 物料页码栏："&lt;"、至多 9 个页码、"&gt;"。Every label in panelPage1 carries an int Tag: the page number,
    /// PREVIOUS or NEXT; PageSelected is raised with the clicked label, and pagSelected turns its Tag into the page
    /// that becomes current.
    /// </summary>
    public class Pagination : UserControl
    {
        public const int PREVIOUS = 0;

        public const int NEXT = -1;

        private const int SHOWN_PAGES = 9;

        public event MouseEventHandler PageSelected;

        public FlowLayoutPanel panelPage1;

        private int _pageCount;

        private int _currentPage;

        public Pagination()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows pageCount pages around currentPage. With isClassify (a jump from the history) no page is marked
        /// yet: the caller selects the page itself.
        /// </summary>
        public void InitializeOfCustom(int pageCount, int currentPage, bool isClassify)
        {
            _pageCount = pageCount;
            _currentPage = currentPage;
            MakePageLabels();
            if (isClassify)
            {
                _currentPage = 0;
                MarkCurrentPage();
            }
        }

        /// <summary>
        /// 选择页码：返回成为当前页的页码（上一页、下一页按当前页计算，限制在 1 到总页数之间）
        /// </summary>
        public int pagSelected(int pageTag)
        {
            int page = pageTag == PREVIOUS ? _currentPage - 1 : pageTag == NEXT ? _currentPage + 1 : pageTag;
            page = Math.Max(Math.Min(page, _pageCount), Math.Min(1, _pageCount));
            _currentPage = page;
            MakePageLabels();
            return page;
        }

        /// <summary>
        /// Labels are made again only when their number changes; a page change renames them in place, so the
        /// clicked label stays alive while its click is handled.
        /// </summary>
        private void MakePageLabels()
        {
            int shown = Math.Min(_pageCount, SHOWN_PAGES);
            int count = shown > 0 ? shown + 2 : 0;
            if (panelPage1.Controls.Count != count)
            {
                while (panelPage1.Controls.Count > 0)
                {
                    panelPage1.Controls[0].Dispose();
                }
                for (int i = 0; i < count; i++)
                {
                    AddPageLabel();
                }
            }
            if (count == 0)
            {
                return;
            }

            int first = Math.Max(1, Math.Min(_currentPage - SHOWN_PAGES / 2, _pageCount - SHOWN_PAGES + 1));
            SetPageLabel(panelPage1.Controls[0], "<", PREVIOUS);
            for (int i = 0; i < shown; i++)
            {
                SetPageLabel(panelPage1.Controls[i + 1], (first + i).ToString(), first + i);
            }
            SetPageLabel(panelPage1.Controls[count - 1], ">", NEXT);
            MarkCurrentPage();
        }

        private void AddPageLabel()
        {
            Label pageLabel = new Label();
            pageLabel.Size = new Size(30, 24);
            pageLabel.Margin = new Padding(2);
            pageLabel.TextAlign = ContentAlignment.MiddleCenter;
            pageLabel.Cursor = Cursors.Hand;
            pageLabel.MouseClick += pageLabel_MouseClick;
            panelPage1.Controls.Add(pageLabel);
        }

        private void SetPageLabel(Control pageLabel, string text, int tag)
        {
            pageLabel.Text = text;
            pageLabel.Tag = tag;
        }

        private void MarkCurrentPage()
        {
            foreach (Control pageLabel in panelPage1.Controls)
            {
                bool isCurrent = (int)pageLabel.Tag == _currentPage;
                pageLabel.BackColor = isCurrent ? Color.FromArgb(126, 206, 254) : Color.White;
                pageLabel.ForeColor = isCurrent ? Color.White : Color.Gray;
            }
        }

        private void pageLabel_MouseClick(object sender, MouseEventArgs e)
        {
            if (PageSelected != null)
            {
                PageSelected(sender, e);
            }
        }

        private void InitializeComponent()
        {
            panelPage1 = new FlowLayoutPanel();
            SuspendLayout();
            // 
            // panelPage1
            // 
            panelPage1.Dock = DockStyle.Fill;
            panelPage1.Name = "panelPage1";
            panelPage1.Padding = new Padding(12, 16, 0, 0);
            // 
            // Pagination
            // 
            AutoScaleDimensions = new SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(panelPage1);
            Name = "Pagination";
            Size = new Size(613, 60);
            ResumeLayout(false);
        }
    }
}
