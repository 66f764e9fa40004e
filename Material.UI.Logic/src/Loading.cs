/*
 * A dark panel with a grey centred label that a parent lays over part of itself while content
 * loads. Initialize sets its bounds and recentres the label for that size.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Material.UI.Logic
{
    /// <summary>
    /// 加载遮罩：盖住窗口的内容区，直到分类加载完成后被移除。
    /// </summary>
    public class Loading : UserControl
    {
        private Label labLoading;

        public Loading()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Covers the given area of the parent; the text stays in its middle.
        /// </summary>
        public void Initialize(int x, int y, int width, int height)
        {
            Location = new Point(x, y);
            Size = new Size(width, height);
            // The label is centred with integer division: for a 200×100 area and a 60×12 label,
            // the text sits at (70, 44).
            labLoading.Location = new Point((width - labLoading.Width) / 2, (height - labLoading.Height) / 2);
        }

        private void InitializeComponent()
        {
            labLoading = new Label();
            SuspendLayout();
            // 
            // labLoading
            // 
            labLoading.AutoSize = true;
            labLoading.ForeColor = Color.Gray;
            labLoading.Name = "labLoading";
            labLoading.Text = "正在加载…";
            // 
            // Loading
            // 
            BackColor = Color.FromArgb(29, 32, 35);
            Controls.Add(labLoading);
            Name = "Loading";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
