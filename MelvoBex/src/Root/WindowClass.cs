/*
 * Static helpers that place WinForms windows and show short messages. WinCenter and SceneCenter
 * set a form's position from a parent form or from the primary screen's working area. WinShowLog
 * grows a form and adds a label near its bottom edge. TimeMessageBox builds and shows a borderless
 * form, then hands it to a worker thread that waits and closes it through Invoke. The static
 * tempFr and thread fields hold the most recent such message.
 */
using MelvoBex.Dialog._1;
using MelvoBex.SceneManger;
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace MelvoBex.Root
{
    /// <summary>
    /// 主界面类
    /// <para>显示窗口显示方式</para>
    /// </summary>
    public class WindowClass
    {
        /// <summary>
        /// 窗口居中
        /// </summary>
        /// <param name="from">目标窗口</param>
        /// <param name="Pfrom">从窗口</param>
        public static void WinCenter(Form from, Form Pfrom)
        {
            // Centres by offsetting half the size difference, e.g. parent Left 100 and Width 800
            // with child Width 300 gives 100 + (800 - 300) / 2 = 350; a child wider than the
            // parent gets a negative offset and overhangs on both sides.
            from.Left = Pfrom.Left + (Pfrom.Width - from.Width) / 2;
            from.Top = Pfrom.Top + (Pfrom.Height - from.Height) / 2;
            // Making the parent the owner keeps this form above it and minimizes it along with the
            // parent.
            from.Owner = Pfrom;                                                      //窗口从属
        }

        /// <summary>
        /// 在主窗体底部打印相应的信息提示
        /// </summary>
        /// <param name="from">目标窗口</param>
        public static bool WinShowLog(Form from, string msg = "此功能正在施工中哦:>", int height = 30)
        {
            try
            {
                // The form always grows by 30 pixels; the height argument only changes where the
                // label is placed.
                from.Height += 30;
                System.Windows.Forms.Label lbl_one = new System.Windows.Forms.Label();
                lbl_one.Width = 200;
                lbl_one.Text = msg;
                lbl_one.Left = 15;
                // Top comes from the already enlarged height, e.g. 200 grows to 230 and with
                // height 30 the label sits at 230 - 15 - 30 = 185.
                lbl_one.Top = from.Height - 15 - height;
                from.Controls.Add(lbl_one);
                return true;
            }
            catch
            {
                // Any exception while resizing or adding the label gives false instead of
                // propagating.
                return false;
            }
        }

        /// <summary>
        /// 获取屏幕的宽高
        /// </summary>
        /// <returns></returns>
        public static Size GetSceneSize()
        {
            // WorkingArea leaves out the taskbar, so this is the usable desktop size rather than
            // the full resolution.
            return new Size(Screen.PrimaryScreen.WorkingArea.Width, Screen.PrimaryScreen.WorkingArea.Height);
        }

        /// <summary>
        /// 窗口在屏幕中央
        /// </summary>
        /// <param name="form">目标窗口</param>
        public static void SceneCenter(Form form)
        {
            int top = Screen.PrimaryScreen.WorkingArea.Height;
            int left = Screen.PrimaryScreen.WorkingArea.Width;
            // With a 1920 by 1040 working area and an 800 by 600 form, Top is 220 and Left is 560.
            form.Top = (top - form.Height) / 2;
            form.Left = (left - form.Width) / 2;
        }

        /// <summary>
        /// 显示对话框
        /// </summary>
        /// <param name="title1"></param>
        /// <param name="title2"></param>
        /// <param name="msg"></param>
        /// <param name="pic"></param>
        /// <param name="type"></param>
        public static bool ShowDialog(string title1, string title2, string msg, int pic, int type)
        {
            // Builds the dialog with fixed button captions; the result comes from the ok field
            // once the modal dialog has closed.
            MessageBoxEx messageBoxEx = new MessageBoxEx(title1, title2, msg, pic, type, false, "", "取消", "确定");
            messageBoxEx.ShowDialog();
            if (messageBoxEx.ok)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Shows a small always-on-top message centred on screen that closes itself after time
        /// milliseconds, 4000 by default.
        /// </summary>
        public static void TimeMessageBox(string meg, int time = 4000)
        {
            tempFr = new Form();
            tempFr.FormBorderStyle = FormBorderStyle.None;
            // The text is measured first so that the label and the form can be sized to fit it.
            Size size = ImageClass.getTextSize(tempFr.CreateGraphics(), meg, new Font("宋体", 9f));
            Label label1 = new Label();
            label1.Text = meg;
            label1.Top = 15;
            label1.Left = 10;
            label1.Height = size.Height;
            label1.Width = size.Width - 5;
            tempFr.Controls.Add(label1);
            tempFr.Width = size.Width + 8;
            // A 15 pixel margin above and below the label, e.g. a label height of 12 gives a form
            // height of 42.
            tempFr.Height = label1.Top * 2 + label1.Height;
            tempFr.ShowInTaskbar = false;
            tempFr.TopMost = true;
            tempFr.StartPosition = FormStartPosition.CenterScreen;
            // The form has no border style, so this paint handler draws a one-pixel outline
            // instead.
            tempFr.Paint += new PaintEventHandler(tempF_Paint);
            tempFr.Show();
            ParameterizedThreadStart starter = new ParameterizedThreadStart(closeTimeMesg);
            thread = new System.Threading.Thread(starter);
            // The delay in milliseconds and this message's form are passed to the thread, so the
            // sleep never blocks the UI thread.
            thread.Start(new object[] { time, tempFr });
        }

        /// <summary>
        /// Runs on the worker thread started by TimeMessageBox.
        /// </summary>
        private static void closeTimeMesg(object from)
        {
            // The argument must hold a boxed int and the form, because the casts fail on any other type.
            object[] args = (object[])from;
            Form fr = (Form)args[1];
            System.Threading.Thread.Sleep((int)args[0]);
            // Invoke runs Close on the thread that owns the form, because WinForms controls have
            // to be closed on their own UI thread.
            fr.Invoke(new closeThis(fr.Close));
            System.Threading.Thread.CurrentThread.Abort();
        }

        /// <summary>
        /// A parameterless delegate type, used both for Form.Close and for CloseWin's own
        /// re-invocation.
        /// </summary>
        delegate void closeThis();
        /// <summary>
        /// Closes only the latest message in tempFr, and calls itself again through Invoke when it
        /// is reached from a thread other than the form's.
        /// </summary>
        private static void CloseWin()
        {
            if (tempFr.InvokeRequired)
            {
                closeThis d = new closeThis(CloseWin);
                tempFr.Invoke(d);
            }
            else
            {
                tempFr.Close();
            }
        }
        private static void tempF_Paint(object sender, PaintEventArgs e)
        {
            // DrawRectangle covers width + 1 pixels, so 1 is subtracted to keep the right and
            // bottom edges inside the form.
            e.Graphics.DrawRectangle(new Pen(Color.OrangeRed, 1f), new Rectangle(0, 0, (sender as Form).Width - 1, (sender as Form).Height - 1));
        }

        /// <summary>
        /// Each TimeMessageBox call overwrites this field.
        /// </summary>
        private static Thread thread;

        private static Form tempFr;

        /// <summary>
        /// Opens a modal, fixed-size black window that shows bmp as its background; it is sized
        /// from TempVar.Pdata.Screen_hash plus 5 and 27 pixels, and ShowDialog blocks until it is
        /// closed.
        /// </summary>
        public static void OpenBrowsWin(Bitmap bmp, string name)
        {
            Form browser = new Form();
            browser.BackColor = Color.Black;
            browser.FormBorderStyle = FormBorderStyle.FixedDialog;
            browser.StartPosition = FormStartPosition.CenterScreen;
            browser.Size = new Size(TempVar.Pdata.Screen_hash.Width + 5, TempVar.Pdata.Screen_hash.Height + 27);
            browser.MaximizeBox = false;
            browser.MinimizeBox = false;
            browser.Text = name;
            browser.ShowInTaskbar = false;
            browser.Click += new EventHandler(tempF_Click);
            browser.BackgroundImage = bmp;
            browser.ShowDialog();
        }

        /// <summary>
        /// Clicking anywhere on the viewer closes whichever form raised the event.
        /// </summary>
        private static void tempF_Click(object sender, EventArgs e)
        {
            (sender as Form).Close();
        }

        //选中numericUpDown数字进入
        public static void numericUpDown_Enter(object sender, EventArgs e)
        {
            (sender as NumericUpDown).Select(0, (sender as NumericUpDown).Value.ToString().Length);
        }
    }
}
