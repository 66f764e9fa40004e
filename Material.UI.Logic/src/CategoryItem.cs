/*
 * Draws a fixed-layout category tile entirely by hand: a background, an image, a bold title, an
 * optional spec line, a stock count and a bottom border line. The properties only store values
 * that CategoryItem_Paint reads, so a caller must refresh or invalidate the control after changing
 * them. Mouse enter and leave toggle a hover flag and repaint at once. Painting can rewrite the
 * title field in place.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Material.UI.Logic
{
    public partial class CategoryItem : UserControl
    {
        private string _categoryTitle;

        private int _goodsCount;

        private string _goodsStyle;

        private Image _categoryImage;

        private bool _isSelected;

        /// <summary>
        /// Hover flag, set only by the mouse enter and leave handlers.
        /// </summary>
        private bool _isUped;


        public CategoryItem()
        {
            InitializeComponent();

            InitializeOfCustom();
        }

        /// <summary>
        /// 初始化自定义
        /// </summary>
        private void InitializeOfCustom()
        {
            // These three styles together let the Paint handler draw the whole control into an
            // off-screen buffer, which avoids flicker.
            SetStyle(ControlStyles.UserPaint, true);

            SetStyle(ControlStyles.AllPaintingInWmPaint, true);

            SetStyle(ControlStyles.DoubleBuffer, true);

            Paint += new PaintEventHandler(CategoryItem_Paint);

            MouseEnter += new EventHandler(CategoryItem_MouseEnter);

            MouseLeave += new EventHandler(CategoryItem_MouseLeave);

            _categoryTitle = "";

            _goodsStyle = "";

            _goodsCount = 0;

            // Starts with the default resource image, so a tile with no image set still draws one.
            _categoryImage = Logic.Properties.Resources.CategoryDefault;
        }

        /// <summary>
        /// 自定义UserControl绘制
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CategoryItem_Paint(object sender, PaintEventArgs e)
        {
            Color forecolor = Color.Gray;

            Color backcolor = Color.Transparent;

            if (_isSelected)
            {
                forecolor = Color.White;

                backcolor = Color.FromArgb(65, 78, 93);
            }

            // Hover replaces the selected background but keeps the selected white text, so a
            // hovered selected tile shows white on the darker colour.
            if (_isUped)
            {
                backcolor = Color.FromArgb(49, 59, 69);
            }

            e.Graphics.FillRectangle(new SolidBrush(backcolor), 0, 0, Width - 1, Height - 1);
            //绘制图片
            if (_categoryImage == null)
            {
                // Assigning null to CategoryImage falls back to the default image on the next
                // paint and stores it in the field.
                _categoryImage = Logic.Properties.Resources.CategoryDefault;
            }
            // The image sits 5 pixels from the left and is centred vertically; for example, a
            // 75-pixel-high tile with a 60-pixel image puts it at y = 7. Text starts at x = 66, to
            // the right of the image.
            e.Graphics.DrawImage(_categoryImage, 5, (Height - _categoryImage.Height) / 2, _categoryImage.Width, _categoryImage.Height);

            // The title starts at y = 14 when a spec line is shown at y = 55. Without a spec line
            // it moves to y = 24, so the title and the stock line (py + 23) sit lower in the tile.
            int py = 14;
            if (_categoryTitle.Length > 7)
            {
                // Only the first 7 characters are kept, followed by a line-break suffix picked
                // from the length of the dropped part. A 12-character title drops 5, and 5 % 3 =
                // 2, so it becomes 7 characters plus "\r\n". The field itself is overwritten, so
                // CategoryTitle then returns the shortened text. Later paints keep the same first
                // 7 characters.
                _categoryTitle = _categoryTitle.Substring(0, 7) + SubingCateGoryTitle(_categoryTitle.Length - 7);
            }

            if (!string.IsNullOrEmpty(_goodsStyle))
            {
                e.Graphics.DrawString("规格: " + _goodsStyle, new Font(Logic.Properties.Resources.FontName, float.Parse(Logic.Properties.Resources.FontSizeOfGoodsStyle)), new SolidBrush(forecolor), 66, 55);
            }
            else
            {
                py = py + 10;
            }
            // 绘制第三级分类名称
            e.Graphics.DrawString(_categoryTitle, new Font(Logic.Properties.Resources.FontName, float.Parse(Logic.Properties.Resources.FontSizeOfThirdCategory), FontStyle.Bold), new SolidBrush(forecolor), 66, py);
            // 绘制库存
            e.Graphics.DrawString("库存: " + _goodsCount + "件", new Font(Logic.Properties.Resources.FontName, float.Parse(Logic.Properties.Resources.FontSizeOfGoodsStyle)), new SolidBrush(forecolor), 66, py + 23);
            // 自定义边框
            e.Graphics.DrawLine(new Pen(new SolidBrush(Color.FromArgb(48, 57, 62))), new Point(1, Height - 1), new Point(Width - 1, Height - 1));


        }

        /// <summary>
        /// 鼠标离开
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CategoryItem_MouseLeave(object sender, EventArgs e)
        {
            _isUped = false;

            // Refresh repaints synchronously, so the hover colour changes without waiting for a
            // queued paint.
            Refresh();
        }

        /// <summary>
        /// 鼠标浮动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CategoryItem_MouseEnter(object sender, EventArgs e)
        {
            _isUped = true;

            Refresh();
        }

        /// <summary>
        /// Maps the count of dropped title characters to a suffix: a remainder of 0 after dividing
        /// by 3 adds nothing, and 1 or 2 adds one line break.
        /// </summary>
        private string SubingCateGoryTitle(int length)
        {
            switch (length % 3)
            {
                case 0: { return ""; } break;

                case 1: { return "\r\n"; } break;

                case 2: { return "\r\n"; } break;

                default: { return "\r\n\r\n";} break;
            }
        }

        public string CategoryTitle
        {
            get { return _categoryTitle; }
            set { _categoryTitle = value; }
        }

        public int GoodsCount
        {
            get { return _goodsCount; }
            set { _goodsCount = value; }
        }

        public string GoodsStyle
        {
            get { return _goodsStyle; }
            set { _goodsStyle = value; }
        }

        public Image CategoryImage
        {
            get { return _categoryImage; }
            set { _categoryImage = value; }
        }

        /// <summary>
        /// Setting this does not repaint; the highlight appears on the next paint.
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            set { _isSelected = value; }
        }
    }

}
