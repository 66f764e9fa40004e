/*
 * Static helpers for WinForms windows: placing a form over a parent or the primary screen's
 * working area, adding a note label, wrapping a modal message box, and showing a popup that closes
 * itself. TimeMessageBox shows a borderless popup on the calling thread and hands the delay and
 * the form to a worker thread. That thread sleeps and then closes the form through Invoke, so the
 * close runs on the form's own thread. OpenBrowsWin and ShowDialog block until their windows
 * close.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using MelvoBex.Dialog._1;

namespace MelvoBex.Root
{
    public class WindowClass
    {

        static System.Threading.Thread thread;
        /// <summary>
        /// Holds the most recent popup and is overwritten on each call; the worker thread closes
        /// the form passed in its argument, not this field.
        /// </summary>
        static Form tempFr;
        /// <summary>
        /// 设置窗体在主窗体中央显示
        /// </summary>
        public static void WinCenter(Form from, Form Pfrom)
        {
            // Halving the size difference with integers centres the form: a parent at Left 100 and
            // 800 wide, with a child 400 wide, gives Left 100 + 200 = 300.
            from.Left = Pfrom.Left + (Pfrom.Width - from.Width) / 2;
            from.Top = Pfrom.Top + (Pfrom.Height - from.Height) / 2;
            from.Owner = Pfrom;
        }
        public static Boolean WinShowLog(Form from,string msg= "此功能正在施工中哦:>",int height=30)
        {
            try
            {
                // The form grows by a fixed 30 pixels, and the label is placed height + 15 above
                // the new bottom: a form 200 high becomes 230, and with the defaults the label's
                // top is 230 − 15 − 30 = 185.
                from.Height += 30;
                Label lab = new Label();
                lab.Width = 200;
                lab.Text = msg;
                lab.Left = 15;
                lab.Top = from.Height - 15 - height;
                from.Controls.Add(lab);
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// 获取桌面大小
        /// </summary>
        public static Size GetSceneSize()
        {
            // The working area leaves out taskbars and docked bars, so it can be smaller than the
            // full screen bounds.
            return new Size(Screen.PrimaryScreen.WorkingArea.Width, Screen.PrimaryScreen.WorkingArea.Height);
        }

        public static void SceneCenter(Form form) 
        {
            int Sheight = Screen.PrimaryScreen.WorkingArea.Height;
            int Swidht = Screen.PrimaryScreen.WorkingArea.Width;
            // Integer halves of the leftover space: a form 300 high in a working area 1040 high
            // gets Top 370.
            form.Top = (Sheight - form.Height) / 2;
            form.Left = (Swidht - form.Width) / 2;
        }

        public static bool ShowDialog(string title1,string title2,string msg,int pic,int type)
        {
            MessageBoxEx msgbox = new MessageBoxEx(title1,title2, msg, pic,type,false,"", "取消", "确定");
            // Blocks until the dialog closes; only an ok value of exactly true afterwards gives
            // true.
            msgbox.ShowDialog();
            if (msgbox.ok==true)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public static void TimeMessageBox(String meg,int time=4000)
        {
            tempFr = new Form();
            tempFr.FormBorderStyle = FormBorderStyle.None;
            // The text is measured in a 9-point font with a Graphics from the new form. For text
            // measuring 100×12, the label is 95 wide and 12 high at (10,15), and the form is 108
            // wide and 15·2 + 12 = 42 high.
            Size span = Root.ImageClass.getTextSize(tempFr.CreateGraphics(), meg, new Font("宋体",9));
            Label lab = new Label();
            lab.Text = meg;
            lab.Top = 15;
            lab.Left = 10;
            lab.Height = span.Height;
            lab.Width = (int)span.Width - 5;
            tempFr.Controls.Add(lab);
            tempFr.Width = (int)span.Width +8;
            tempFr.Height = lab.Top * 2 + lab.Height;
            tempFr.ShowInTaskbar = false;
            tempFr.TopMost = true;
            tempFr.StartPosition = FormStartPosition.CenterScreen;
            tempFr.Paint+=new PaintEventHandler(tempF_Paint);
            // Show is non-modal, so the call returns at once and the popup stays open while the
            // caller goes on.
            tempFr.Show();
            System.Threading.ParameterizedThreadStart tp = new System.Threading.ParameterizedThreadStart(closeTimeMesg);
            thread = new System.Threading.Thread(tp);
            // The delay and the form travel together in one object array, because
            // ParameterizedThreadStart takes a single object.
            thread.Start(new object[] { time, tempFr });

        }

        private static  void closeTimeMesg(object from)
        {
            // The argument arrives as an array holding the boxed int delay and the form to close.
            object[] args = (object[])from;
            // Sleeping here blocks only the worker thread, so the UI thread stays responsive
            // during the delay.
            System.Threading.Thread.Sleep((int)args[0]);
            Form fr = (Form)args[1];
            // A form must be closed on the thread that created it, so Close is marshalled through
            // Invoke, which waits until the UI thread has run it.
            fr.Invoke(new closeThis(fr.Close));
            System.Threading.Thread.CurrentThread.Abort();
        }

        private delegate void closeThis();

        private static void CloseWin()
        {
            // When called from another thread, the method re-enters itself through Invoke so the
            // close happens on the form's own thread.
            if (tempFr.InvokeRequired)
            {
                closeThis CW = new closeThis(CloseWin);
                tempFr.Invoke(CW);
            }
            else
            {
                tempFr.Close();
            }       
        }


        private static void tempF_Paint(object sender, PaintEventArgs e)
        {
            // The rectangle is one pixel smaller than the form because a 1-pixel pen also covers
            // the rectangle's right and bottom edge pixels. At the full Width and Height, those
            // edges would fall outside the surface.
            e.Graphics.DrawRectangle(new Pen(Color.OrangeRed,1), new Rectangle(0,0,((Form)sender).Width-1,((Form)sender).Height-1));
        }

        public static void OpenBrowsWin(Bitmap bmp,string name)
        {
            Form tempF = new Form();
            tempF.BackColor = Color.Black;
            tempF.FormBorderStyle = FormBorderStyle.FixedDialog;
            tempF.StartPosition = FormStartPosition.CenterScreen;
            // The window's size comes from TempVar.Pdata.Screen_hash plus fixed margins, not from
            // the bitmap's own size.
            tempF.Size = new Size(TempVar.Pdata.Screen_hash.Width+5, TempVar.Pdata.Screen_hash.Height+27);
            tempF.MaximizeBox = false;
            tempF.MinimizeBox = false;
            tempF.Text = name;
            tempF.ShowInTaskbar = false;
            // Clicking the window closes it through tempF_Click; ShowDialog below blocks the
            // caller until then.
            tempF.Click += new EventHandler(tempF_Click);
            tempF.BackgroundImage = bmp;
            tempF.ShowDialog();
        }


        private static void tempF_Click(object sender, EventArgs e)
        {
            ((Form)sender).Close();
        }

        /// <summary>
        /// Selects the whole displayed number, so typing replaces it: a Value of 25 selects
        /// characters 0 to 2.
        /// </summary>
        public static void numericUpDown_Enter(object sender, EventArgs e)
        {
           ((NumericUpDown)sender).Select(0, ((NumericUpDown)sender).Value.ToString().Length);
        }

    }
}
