/*
 * Draws a strip of three buttons side by side and runs one of three Blade_Easy3_F actions when the
 * strip is clicked. Mouse movement sets SelectIndex to the hovered third, and Click dispatches on
 * that index, so the last MouseMove decides which action runs. There are two rendering modes:
 * image buttons when UserImageDraw is true, or gradient rectangles with text otherwise. Resize
 * recomputes the three rectangles in BRect and moves the image buttons to match.
 */
using MelvoBex.Control_F.BladeControl_F;
using MelvoBex.Root;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using MelvoBex.Properties;

namespace MelvoBex.Control.BladeControl
{
    public class Blade_Easy3 : UserControl
    {
        private Rectangle[] BRect;
        private Blade_Easy3_F function;
        private Image ButtonBack;
        private ImageButton[] ButtonImage;
        /// <summary>
        /// -1 means no button is hovered, and in that case Click does nothing.
        /// </summary>
        private int SelectIndex = -1;
        private bool UserImageDraw = true;
        private string[] ButtonText = new string[] { "显示文本", "剧情分歧", "按钮分歧" };
        /// <summary>
        /// Last index that was painted in graphics mode, used to repaint only when the hover
        /// changes.
        /// </summary>
        private int tempSelect = -1;
        private System.ComponentModel.IContainer components = null;
        public Blade_Easy3()
        {
            InitializeComponent();
            BRect = new Rectangle[3];
            // Runs before ImageInit, so ButtonImage is still null here and only the rectangles are
            // computed.
            GetButtonRect();
            if (UserImageDraw) ImageInit();
            function = new Blade_Easy3_F(this);
        }

        public void ShowText()
        {
            function.showText();
        }
        public void DiffText()
        {
            function.setPlotDiff();
        }
        public void DiffButton()
        {
            function.setBtnDiff();
        }
        /// <summary>
        /// Each button gets a normal and an alternate image and is centered in its third of BRect.
        /// All three are centered using the size of the first text image.
        /// </summary>
        private void ImageInit()
        {
            ButtonBack = Resources.blade_back;
            ButtonImage = new ImageButton[3];
            Image nt1 = Resources.button_text1, nt2 = Resources.button_text2;
            Image dt1 = Resources.button_diffT1, dt2 = Resources.button_diffT2;
            Image db1 = Resources.button_diffB1, db2 = Resources.button_diffB2;
            ButtonImage[0] = new ImageButton(new Image[] { nt1, nt2 }, BRect[0].X + (BRect[0].Width - nt1.Width) / 2, (this.Height - nt1.Height) / 2, true, false);
            ButtonImage[1] = new ImageButton(new Image[] { dt1, dt2 }, BRect[1].X + (BRect[1].Width - nt1.Width) / 2, (this.Height - nt1.Height) / 2, true, false);
            ButtonImage[2] = new ImageButton(new Image[] { db1, db2 }, BRect[2].X + (BRect[2].Width - nt1.Width) / 2, (this.Height - nt1.Height) / 2, true, false);
        }

        private void BladeEffect_Paint(object sender, PaintEventArgs e)
        {
            if (UserImageDraw)
            {
                DrawForImage(e.Graphics);
            }
            else
            {
                DrawForGraphics(e.Graphics);
            }
        }

        /// <summary>
        /// Sets the background each paint, then draws every image button with no offset.
        /// </summary>
        public void DrawForImage(Graphics g)
        {
            this.BackgroundImage = ButtonBack;
            foreach (ImageButton imgB in ButtonImage) imgB.drawButton(g,0,0);
        }
        /// <summary>
        /// Unselected buttons get a PaleVioletRed-to-LightCoral gradient and white text. The
        /// hovered one gets DarkGray-to-White with black text.
        /// </summary>
        public void DrawForGraphics(Graphics g)
        {
            g.SmoothingMode = SmoothingMode.HighQuality;
            Color top1 = Color.PaleVioletRed, bottom1 = Color.LightCoral, top2 = Color.PaleVioletRed, bottom2 = Color.LightCoral,
                  top3 = Color.PaleVioletRed, bottom3 = Color.LightCoral, fontBlack = Color.Black, fontWhite = Color.White;
            Color[] fontColor = new Color[3] { fontWhite, fontWhite, fontWhite };

            switch (SelectIndex)
            {
                case 0:
                    fontColor[0] = fontBlack;
                    top1 = Color.DarkGray; bottom1 = Color.White;
                    break;
                case 1:
                    fontColor[1] = fontBlack;
                    top2 = Color.DarkGray; bottom2 = Color.White;
                    break;
                case 2:
                    fontColor[2] = fontBlack;
                    top3 = Color.DarkGray; bottom3 = Color.White;
                    break;
            }
            LinearGradientBrush lgb1 = new LinearGradientBrush(BRect[0], top1, bottom1, LinearGradientMode.Vertical),
                lgb2 = new LinearGradientBrush(BRect[1], top2, bottom2, LinearGradientMode.Vertical),
                lgb3 = new LinearGradientBrush(BRect[2], top3, bottom3, LinearGradientMode.Vertical);

            g.FillRectangle(lgb1, BRect[0]);
            g.FillRectangle(lgb2, BRect[1]);
            g.FillRectangle(lgb3, BRect[2]);
            g.DrawRectangles(new Pen(Color.WhiteSmoke, 2.0f), BRect);

            Font font = new Font("宋体", 13.0f);
            // A single sample string is measured once and used to center all three labels, so each
            // label's centering depends on that string's size rather than its own.
            Size textSize = ImageClass.getTextSize(g, "显示文章", font);
            for(int i = 0; i < fontColor.Length; i++)
            {
                g.DrawString(ButtonText[i], font, new SolidBrush(fontColor[i]), new PointF(BRect[i].X + (BRect[i].Width - textSize.Width) / 2, (this.Height - textSize.Height) / 2));
            }

        }

        /// <summary>
        /// Splits the width into thirds with bottoms 4 px above the control's bottom. With the
        /// designer size 335×119, Width/3 is 111, giving (-5,0,116,115), (111,0,111,115) and
        /// (222,0,111,115). The first rectangle starts at -5 so that its right edge still lands at
        /// 111.
        /// </summary>
        private void GetButtonRect()
        {
            int down = 4;
            BRect[0] = new Rectangle(-5, 0, Width / 3 + 5, Height - down);
            BRect[1] = new Rectangle(Width / 3, 0, Width / 3, Height - down);
            BRect[2] = new Rectangle(Width / 3 * 2, 0, Width / 3, Height - down);

            // Null on the first call from the constructor. On later resizes it moves the existing
            // buttons instead of rebuilding them.
            if(UserImageDraw && ButtonImage!=null)
            {
                Image nt1 = Resources.button_text1;
                ButtonImage[0].setXY(BRect[0].X + (BRect[0].Width - nt1.Width) / 2, (this.Height - nt1.Height) / 2);
                ButtonImage[1].setXY(BRect[1].X + (BRect[1].Width - nt1.Width) / 2, (this.Height - nt1.Height) / 2);
                ButtonImage[2].setXY(BRect[2].X + (BRect[2].Width - nt1.Width) / 2, (this.Height - nt1.Height) / 2);
            }
        }

        private void Blade_Easy3_Resize(object sender, System.EventArgs e)
        {
            GetButtonRect();
            this.Refresh();
        }

        /// <summary>
        /// The left and top edges are excluded and the right edge is included. For example, x = 111
        /// belongs to BRect[0], whose right edge is 111, and not to BRect[1], which needs x &gt;
        /// 111.
        /// </summary>
        private bool IsInRect(int x,int y,Rectangle rect)
        {
            return x > rect.X && x <= rect.X + rect.Width && y > rect.Y && y < rect.Y + rect.Height;
        }

        private void Blade_Easy3_Click(object sender, System.EventArgs e)
        {
            if (SelectIndex == 0) ShowText();
            else if (SelectIndex == 1) DiffText();
            else if (SelectIndex == 2) DiffButton();
        }

        private void Blade_Easy3_MouseMove(object sender, MouseEventArgs e)
        {
            // In image mode, the first button whose moveIn reports the pointer wins. The strip
            // repaints on every move, so each button can update its hover image.
            if (UserImageDraw)
            {
                SelectIndex = -1;
                for (int i = 0; i < 3; i++)
                {
                    if (ButtonImage[i].moveIn(e, 1.00f, 0, 0))
                    {
                        SelectIndex = i;
                        this.Refresh();
                        return;
                    }
                }
                this.Refresh();
            }
            else
            {
                if (IsInRect(e.X, e.Y, BRect[0])) SelectIndex = 0;
                else if (IsInRect(e.X, e.Y, BRect[1])) SelectIndex = 1;
                else if (IsInRect(e.X, e.Y, BRect[2])) SelectIndex = 2;
                else SelectIndex = -1;
                // Graphics mode repaints only when the hovered index changes, which saves a
                // refresh on every pixel of movement.
                if (tempSelect != SelectIndex)
                {
                    tempSelect = SelectIndex;
                    this.Refresh();
                }
            }
        }

        /// <summary>
        /// Clears the hover state of every image button so none stays highlighted after the pointer
        /// exits. SelectIndex itself is left as it was.
        /// </summary>
        private void Blade_Easy3_MouseLeave(object sender, System.EventArgs e)
        {
            foreach (ImageButton imgB in ButtonImage) imgB.moveOff();
            this.Refresh();
        }

        /// <summary>
        /// Same reset as for MouseLeave, applied when the control loses focus.
        /// </summary>
        private void Blade_Easy3_Leave(object sender, System.EventArgs e)
        {
            foreach (ImageButton imgB in ButtonImage) imgB.moveOff();
            this.Refresh();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // Blade_Easy3
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Azure;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.DoubleBuffered = true;
            this.Name = "Blade_Easy3";
            this.Size = new System.Drawing.Size(335, 119);
            this.Click += new System.EventHandler(this.Blade_Easy3_Click);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.BladeEffect_Paint);
            this.Leave += new System.EventHandler(this.Blade_Easy3_Leave);
            this.MouseLeave += new System.EventHandler(this.Blade_Easy3_MouseLeave);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Blade_Easy3_MouseMove);
            this.Resize += new System.EventHandler(this.Blade_Easy3_Resize);
            this.ResumeLayout(false);

        }
    }
}
