using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using MelvoBex.Dialog._1;
using MelvoBex.Root;
using RENVALOR;
using Xunit;

namespace Tests.MelvoBex.Dialogs
{
    /// <summary>
    /// What the dialog tests do to a dialog as its user would, without showing it modally: press a
    /// button (its Click handlers run), read a private field, wait for async replies, answer the
    /// modal windows it opens. The answering timers are disposed (stopped) by the test that made
    /// them (using), so that none answers a later test's windows.
    /// </summary>
    internal static class DialogKit
    {
        /// <summary>
        /// The form's (or control's) field of that name, public or not.
        /// </summary>
        public static T Field<T>(object owner, string name)
        {
            for (Type t = owner.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                if (f != null) return (T)f.GetValue(owner);
            }
            throw new MissingFieldException(owner.GetType().Name, name);
        }

        /// <summary>
        /// Clicks the control held in the owner's field of that name.
        /// </summary>
        public static void Press(object owner, string field)
        {
            Click(Field<Control>(owner, field));
        }

        /// <summary>
        /// Clicks the form's accept button (its OK).
        /// </summary>
        public static void Ok(Form f)
        {
            Click((Control)f.AcceptButton);
        }

        public static void Click(Control c)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { EventArgs.Empty });
        }

        [DllImport("libX11")] private static extern IntPtr XOpenDisplay(IntPtr name);
        [DllImport("libX11")] private static extern int XSendEvent(IntPtr display, IntPtr window, bool propagate, IntPtr mask, ref XButtonEvent e);
        [DllImport("libX11")] private static extern int XFlush(IntPtr display);
        [StructLayout(LayoutKind.Sequential, Size = 192)]   // an XEvent
        private struct XButtonEvent { public int type; public IntPtr serial; public int send_event; public IntPtr display, window, root, subwindow, time; public int x, y, x_root, y_root; public uint state, button; public int same_screen; }
        private static IntPtr display;

        /// <summary>
        /// Clicks the shown control with the left button as the X server brings a user's click:
        /// a press and a release to its window, which Mono's input handling takes (or drops, for a
        /// disabled window) before the control sees them.
        /// </summary>
        public static void XClick(Control c)
        {
            if (display == IntPtr.Zero) display = XOpenDisplay(IntPtr.Zero);
            XButtonEvent e = new XButtonEvent { type = 4, display = display, window = c.Handle, x = 5, y = 5, button = 1, same_screen = 1 };
            XSendEvent(display, c.Handle, false, IntPtr.Zero, ref e);
            e.type = 5;                                    // ButtonRelease, with button 1 held
            e.state = 1 << 8;
            XSendEvent(display, c.Handle, false, IntPtr.Zero, ref e);
            XFlush(display);
        }

        /// <summary>
        /// Whether the shown (non-modal) form has been closed (under Mono a closed form may still
        /// say Visible).
        /// </summary>
        public static bool Closed(Form f)
        {
            if (f.IsDisposed) return true;
            foreach (Form open in Application.OpenForms)
                if (open == f) return false;
            return true;
        }

        /// <summary>
        /// Runs the message loop and the async tasks' replies until done() holds (20 s at most).
        /// </summary>
        public static void Until(Func<bool> done, int seconds = 20)
        {
            for (DateTime end = DateTime.Now.AddSeconds(seconds); !done() && DateTime.Now < end; Thread.Sleep(10))
            {
                Application.DoEvents();
                AsyncTaskManager.Instance().DispatchAll();
            }
            Assert.True(done());
        }

        /// <summary>
        /// Answers every message box shown within the given time with the given button (their texts
        /// added to said when given).
        /// </summary>
        public static System.Windows.Forms.Timer AnswerBoxes(DialogResult answer, int seconds = 30, List<string> said = null)
        {
            System.Windows.Forms.Timer t = new System.Windows.Forms.Timer { Interval = 200 };
            int ticks = 0;
            t.Tick += (s, e) =>
            {
                if (++ticks > seconds * 5) t.Stop();
                foreach (Form f in Application.OpenForms)
                    if (f.Visible && f.Modal && f.GetType().DeclaringType == typeof(MessageBox))
                    {
                        said?.Add(Field<string>(f, "msgbox_text"));
                        f.DialogResult = answer;
                        return;
                    }
            };
            t.Start();
            return t;
        }

        /// <summary>
        /// When a modal window of type T opens (within the given time), does to it what its user would.
        /// </summary>
        public static System.Windows.Forms.Timer OnModal<T>(Action<T> use, int seconds = 30) where T : Form
        {
            System.Windows.Forms.Timer t = new System.Windows.Forms.Timer { Interval = 200 };
            int ticks = 0;
            t.Tick += (s, e) =>
            {
                if (++ticks > seconds * 5) t.Stop();
                foreach (Form f in Application.OpenForms)
                    if (f.Visible && f.Modal && f is T)
                    {
                        t.Stop();
                        use((T)f);
                        return;
                    }
            };
            t.Start();
            return t;
        }

        /// <summary>
        /// Closes every modal window other than the editor's that opens within the given time
        /// (message boxes and the dialogs' own confirmations), pressing OK.
        /// </summary>
        public static System.Windows.Forms.Timer AcceptModals(int seconds = 30)
        {
            System.Windows.Forms.Timer t = new System.Windows.Forms.Timer { Interval = 200 };
            int ticks = 0;
            t.Tick += (s, e) =>
            {
                if (++ticks > seconds * 5) t.Stop();
                foreach (Form f in Application.OpenForms)
                    if (f.Visible && f.Modal && f != EditorHost.Window)
                    {
                        f.DialogResult = DialogResult.OK;
                        return;
                    }
            };
            t.Start();
            return t;
        }

        /// <summary>
        /// Signs in through the sign-in window, which then loads the cloud disk's list.
        /// </summary>
        public static void SignIn(string phone)
        {
            SignInWin s = new SignInWin(false) { Owner = EditorHost.Window };
            s.Show();
            s.tbUserName.Text = phone;
            s.tbPassword.Text = "secret";
            Press(s, "button1");                       // 登录
            Until(() => TempVar.uInfo != null && Closed(s) && TempVar.Files.NetDiskFileList != null);
        }
    }
}
