using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using MelvoBex.Control;
using MelvoBex.Root;

namespace MelvoBex.Control_F
{
    /// <summary>
    /// Logic of the user panel: the signed-in user's name, face and level, and the tasks
    /// (achievements) of the current level with their progress. Hovering a task shows its hint;
    /// clicking one opens the achievement window (Achievement.exe).
    /// </summary>
    public class UserPanel_F
    {
        private UserPanel main;
        private List<UserClass.Achievement> missions = new List<UserClass.Achievement>();
        private int moveIndex = -1;
        private const int rowHeight = 20;
        // The rows sit right of the face and under the name, wherever the (auto-scaled) designer put them.
        private int left { get { return main.pictureBox1.Right + 5; } }
        private int rowTop { get { return main.UserName.Bottom + 5; } }

        public UserPanel_F(UserPanel panel)
        {
            main = panel;
        }

        /// <summary>
        /// Shows the current user (or the sign-in link) and reloads the task list.
        /// </summary>
        public void update(bool isChange)
        {
            if (isChange)
            {
                bool signed = TempVar.uInfo != null;
                main.UserName.Text = signed ? (string.IsNullOrEmpty(TempVar.uInfo.NickName) ? TempVar.uInfo.UserName : TempVar.uInfo.NickName) : "点击登录";
                main.Lv.Visible = signed;
                main.Lv.Text = "Lv." + (UserClass.LV + 1);
                main.Lv.Left = main.UserName.Right + 6;
                Image face = signed && TempVar.uInfo.Face != null && File.Exists(TempVar.uInfo.Face) ? ImageClass.loadImage(TempVar.uInfo.Face) : null;
                main.pictureBox1.Image = face ?? Properties.Resources.MainIco;
                missions = UserClass.GetDoingAchievement();
            }
            main.pictureBox1.Refresh();
            main.Invalidate();
        }

        /// <summary>
        /// Repaints the face while a sign-in runs, so its overlay shows.
        /// </summary>
        public void updatePanle()
        {
            main.pictureBox1.Refresh();
        }

        /// <summary>
        /// Signs in, or opens the sign-in window to sign out when a user is signed in.
        /// </summary>
        public void changeUser()
        {
            if (TempVar.IsSigIning) return;
            new Dialog._1.SignInWin(TempVar.uInfo != null) { Owner = TempVar.MainForm }.ShowDialog();
            update(true);
            Menu_F.setToolEnabled();
        }

        public void drawAll(Graphics g)
        {
            using (Font f = new Font("宋体", 9))
            {
                for (int i = 0; i < missions.Count && rowTop + (i + 1) * rowHeight <= main.Height; i++)
                {
                    UserClass.Achievement a = missions[i];
                    Rectangle r = getRow(i);
                    if (i == moveIndex) g.FillRectangle(Brushes.LightGoldenrodYellow, r);
                    g.DrawString((a.open ? "√" : "") + a.name, f, Brushes.Black, r.X, r.Y + 3);
                    Rectangle bar = new Rectangle(r.Right - 110, r.Y + 5, 60, 9);
                    g.DrawRectangle(Pens.Gray, bar);
                    g.FillRectangle(Brushes.Orange, bar.X + 1, bar.Y + 1, (bar.Width - 1) * System.Math.Min(a.value, a.max) / System.Math.Max(1, a.max), bar.Height - 1);
                    g.DrawString(System.Math.Min(a.value, a.max) + "/" + a.max, f, Brushes.Gray, bar.Right + 4, r.Y + 3);
                }
            }
        }

        private Rectangle getRow(int i)
        {
            return new Rectangle(left, rowTop + i * rowHeight, main.Width - left - 4, rowHeight);
        }

        private int getIndex(Point p)
        {
            for (int i = 0; i < missions.Count; i++)
                if (getRow(i).Contains(p)) return i;
            return -1;
        }

        public void mouse_move(MouseEventArgs e)
        {
            int i = getIndex(e.Location);
            if (i == moveIndex) return;
            moveIndex = i;
            main.Cursor = i < 0 ? Cursors.Default : Cursors.Hand;
            if (i < 0) main.toolTip.Hide(main);
            else main.toolTip.Show(missions[i].msg, main, e.X + 12, e.Y + 12);
            main.Invalidate();
        }

        public void mouse_leave()
        {
            moveIndex = -1;
            main.toolTip.Hide(main);
            main.Invalidate();
        }

        /// <summary>
        /// A press on a task opens the achievement window.
        /// </summary>
        public void MissionClick(MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left || getIndex(e.Location) < 0) return;
            string exe = Path.Combine(Application.StartupPath, "Achievement.exe");
            if (File.Exists(exe)) Process.Start(exe);
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "成就", missions[getIndex(e.Location)].name);
        }

        /// <summary>
        /// A click elsewhere on the panel signs in while nobody is signed in.
        /// </summary>
        public void mouse_click()
        {
            if (moveIndex < 0 && TempVar.uInfo == null) changeUser();
        }

        /// <summary>
        /// The "signing in" mark over the face.
        /// </summary>
        public void drawSignIning(Graphics g)
        {
            Image img = Properties.Resources.signIn_load;
            Rectangle r = main.pictureBox1.ClientRectangle;
            using (SolidBrush b = new SolidBrush(Color.FromArgb(150, Color.White))) g.FillRectangle(b, r);
            if (img != null) g.DrawImage(img, (r.Width - img.Width) / 2, (r.Height - img.Height) / 2, img.Width, img.Height);
        }
    }
}
