/*
 * Starts the Windows Forms application with the project path from the first argument, or else from
 * ProjectClass.getBeforeProjectPath. Errors caught in Main, on the UI thread or unhandled in the
 * domain all go to errorUp, which reports them through WebClass.upErrorMsg and shows a
 * CollapseUpdate dialog.
 */
using MelvoBex.Dialog._1;
using MelvoBex.Root;
using System;
using System.Threading;
using System.Windows.Forms;

namespace MelvoBex
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            try
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);


                // Set before the form is created, so that UI-thread exceptions raise
                // ThreadException instead of going to the domain handler.
                Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
                Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);
                AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

                string project = args.Length > 0 ? args[0] : ProjectClass.getBeforeProjectPath();
                // An empty path is passed as null rather than as an empty string.
                MelvoBex main = new MelvoBex(project.Length <= 0 ? null : project);
                // When m_exit is already true after construction, Main returns without starting a
                // message loop.
                if (!main.m_exit)
                {
                    Application.Run(main);
                }
            }
            catch (Exception e)
            {
                errorUp(e);
            }
        }

        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            errorUp((Exception)e.ExceptionObject);
        }

        static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            errorUp(e.Exception);
        }

        static void errorUp(Exception e)
        {
            WebClass.upErrorMsg(e);
            CollapseUpdate form = new CollapseUpdate();
            form.ShowDialog();
            // The application exits only when the dialog's Exit is true.
            if (form.Exit)
            {
                Application.Exit();
            }
        }
    }
}
