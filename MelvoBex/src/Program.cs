/*
 * Starts the Windows Forms app, opening the path given as the first argument or else the one from
 * Root.ProjectClass.getBeforeProjectPath. Exceptions caught in Main, on UI threads and in the app
 * domain are routed to errorUp, which reports them and shows a CollapseUpdate dialog.
 */
using System;
using System.Windows.Forms;

namespace MelvoBex
{
    static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            try
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                // CatchException mode sends UI-thread exceptions to the ThreadException handler
                // instead of ending the process.
                Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
                Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(Application_ThreadException);
                AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
                
                Dialog.MonoInput.Install();
                string path = args.Length > 0 ? args[0] : Root.ProjectClass.getBeforeProjectPath();
                // An empty path is passed as null.
                MainWindow maker = new MainWindow(path.Length > 0 ? path : null);
                // The window's constructor can set m_exit, and then the message loop is never
                // started.
                if (!maker.m_exit)
                {
                    Application.Run(maker);
                }
            }
            catch (Exception e)
            {
                errorUp(e);
            }
        }
        static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            errorUp((Exception)e.ExceptionObject);
        }

        static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            errorUp(e.Exception);
        }

        private static void errorUp(Exception e)
        {
            MelvoBex.Root.WebClass.upErrorMsg(e);

            string error = MelvoBex.Root.WebClass.UpErrorMsgNew(e);
            MelvoBex.Dialog._1.CollapseUpdate cu = new Dialog._1.CollapseUpdate(error);
            cu.ShowDialog();
            // The app exits only when the dialog's Exit is true; otherwise execution continues
            // after the error.
            if (cu.Exit)
            {
                Application.Exit();
            }
        }
    }
}
