using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using RENVALOR;
using Xunit;

namespace Tests.MelvoBex.Dialogs
{
    /// <summary>
    /// What the dialog tests do to a dialog as its user would, without showing it modally: press a
    /// button (its Click handlers run), read a private field, wait for async replies.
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
    }
}
