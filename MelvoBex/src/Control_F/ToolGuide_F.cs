using System.Drawing;
using System.Windows.Forms;
using MelvoBex.Control;

namespace MelvoBex.Control_F
{
    /// <summary>
    /// Logic of the start guide shown while no project is open: two drawn buttons, new project
    /// and open project, that light up under the mouse and run the menu commands.
    /// </summary>
    public class ToolGuide_F
    {
        private ToolGuide main;
        private Rectangle[] buttons;
        private string[] texts = { "新建作品", "打开作品" };
        private int moveIndex = -1;

        public ToolGuide_F(ToolGuide guide)
        {
            main = guide;
        }

        /// <summary>
        /// Lays the two buttons side by side over the control.
        /// </summary>
        public void buttonImageInit()
        {
            int w = (main.Width - 15) / 2;
            buttons = new Rectangle[] { new Rectangle(5, 5, w, main.Height - 10), new Rectangle(10 + w, 5, w, main.Height - 10) };
        }

        public void Draw(Graphics g)
        {
            using (Font f = new Font("黑体", 12))
            using (StringFormat sf = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            {
                for (int i = 0; i < buttons.Length; i++)
                {
                    g.FillRectangle(i == moveIndex ? Brushes.Orange : Brushes.WhiteSmoke, buttons[i]);
                    g.DrawRectangle(Pens.DarkOrange, buttons[i]);
                    g.DrawString(texts[i], f, i == moveIndex ? Brushes.White : Brushes.Black, buttons[i], sf);
                }
            }
        }

        public void MouseMove(MouseEventArgs e)
        {
            int index = -1;
            for (int i = 0; i < buttons.Length; i++)
                if (buttons[i].Contains(e.Location)) index = i;
            if (index == moveIndex) return;
            moveIndex = index;
            main.Cursor = index < 0 ? Cursors.Default : Cursors.Hand;
            main.Invalidate();
        }

        public void MouseLeave()
        {
            moveIndex = -1;
            main.Invalidate();
        }

        public void Click()
        {
            if (moveIndex == 0) Menu_F.newProject();
            else if (moveIndex == 1) Menu_F.openProject();
        }
    }
}
