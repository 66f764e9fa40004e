using System;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;

namespace Tests.Common
{
    /// <summary>
    /// The one UI thread of the test run. Mono's X11 driver hangs when two threads run message loops at
    /// once (one waits for an expose event that the other's loop takes), so every test that makes windows
    /// runs its steps here; modal windows they open pump this thread's messages.
    /// </summary>
    public static class Ui
    {
        public static readonly Thread Thread;
        static readonly Control marshal;
        // An exception that a handler threw inside the message loop. Without a ThreadException handler
        // Mono answers it with Application.Exit: every window of every test closes and this thread's loop ends.
        static Exception thrown;

        static Ui()
        {
            Control m = null;
            var ready = new ManualResetEvent(false);
            var t = new Thread(() =>
            {
                Application.ThreadException += (s, e) => thrown = thrown ?? e.Exception;
                m = new Control();
                m.CreateControl();
                ready.Set();
                Application.Run();
            }) { IsBackground = true };
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
            ready.WaitOne();
            marshal = m;
            Thread = t;
        }

        /// <summary>
        /// Runs the steps on the UI thread; fails with what they threw, or else with what a handler threw
        /// in the message loop since the last steps.
        /// </summary>
        public static void Run(Action steps)
        {
            Exception error = null;
            marshal.Invoke(new MethodInvoker(() =>
            {
                try { steps(); }
                catch (Exception e) { error = e; }
                error = error ?? thrown;
                thrown = null;
            }));
            if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
        }
    }
}
