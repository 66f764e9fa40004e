using System.ComponentModel;
using System.Windows.Forms;

namespace MelvoBex.Control
{
    /// <summary>
    /// 程序主状态栏,包括文本栏字符计数
    /// </summary>
    public class MainStatusBar : StatusStrip
    {
        // 文本框字符数
        public ToolStripStatusLabel WordCount; 
            
        private IContainer components = null;

        public MainStatusBar()
        {
            InitializeComponent();
        }

        public MainStatusBar(IContainer container)
        {
            container.Add(this);
            InitializeComponent();
        }
        
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        private void InitializeComponent()
        {
            this.WordCount = new ToolStripStatusLabel();
            this.SuspendLayout();
            // 
            // WordCount
            // 
            this.WordCount.Name = "WordCount";
            this.WordCount.Size = new System.Drawing.Size(0, 17);
            // 
            // MainStatusBar
            // 
            this.Items.AddRange(new ToolStripItem[] {
            this.WordCount});
            this.ResumeLayout(false);
        }
    }
}
