using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace MelvoBex.Mall
{
    public class MallTitle1 : UserControl
    {
        private string titleText;
        private bool isSelect = false;
        private bool isMoving = false;
        private IContainer components = null;
        public MallTitle1()
        {
            InitializeComponent();
        }
        public string TitleText
        {
            get
            {
                return this.titleText;
            }

            set
            {
                this.titleText = value;
            }
        }

        public bool IsSelect
        {
            get
            {
                return this.isSelect;
            }

            set
            {
                this.isSelect = value;
            }
        }
        public bool IsMoving
        {
            get
            {
                return this.isMoving;
            }

            set
            {
                this.isMoving = value;
            }
        }
        private void MallTitle1_Paint(object sender, PaintEventArgs e)
        {
            if (this.isSelect)
            {
                e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(38,44,52)), new Rectangle(0, 0, this.Width, this.Height));
            }
            else if(this.isMoving)
            {
                e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(49,59,69)), new Rectangle(0, 0, this.Width, this.Height));
            }
            else
            {
                e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(29, 32, 35)), new Rectangle(0, 0, this.Width, this.Height));
            }
            MelvoBex.Mall_New.MallClassNew.Category c = (MelvoBex.Mall_New.MallClassNew.Category)this.Tag;
            int x = 4;
            if (c != null)
            {
                e.Graphics.DrawString(c.Name, new Font("宋体", 14, FontStyle.Bold), new SolidBrush(this.isSelect ? Color.White : Color.Gray), x + 3, 22);
            }
        }

        private void Title1_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.IsSelect || this.IsMoving)
                return;
            this.IsMoving = true;
            this.Refresh();
        }

        private void Title1_MouseLeave(object sender, System.EventArgs e)
        {
            if (this.IsSelect)
                return;
            this.IsMoving = false;
            this.Refresh();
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
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(29, 32, 35);
            this.Cursor = Cursors.Hand;
            this.Margin = new Padding(0);
            this.Name = "MallTitle1";
            this.Size = new Size(109, 70);
            this.Paint += new PaintEventHandler(this.MallTitle1_Paint);
            this.MouseLeave += new System.EventHandler(this.Title1_MouseLeave);
            this.MouseMove += new MouseEventHandler(this.Title1_MouseMove);
            this.ResumeLayout(false);
        }
    }
}
