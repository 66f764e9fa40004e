using System;
using System.IO;
using System.Windows.Forms;
using MelvoBex;
using MelvoBex.Root;
using RENVALOR;
using RENVALOR.OSS;
using Tests.Common;

namespace Tests.MelvoBex
{
    /// <summary>
    /// The editor's main window (created as Program.Main does, not shown, so that its start-up
    /// does not reach the network) on the test run's UI thread (Tests.Common.Ui); tests run their
    /// steps there. The async task manager reports to it unless another test bound it first.
    /// </summary>
    internal static class EditorHost
    {
        private static readonly object gate = new object();
        private static MainWindow window;

        /// <summary>
        /// Made on first use (not in a static constructor, which would wait for the UI thread while
        /// holding this type's initialisation).
        /// </summary>
        public static MainWindow Window
        {
            get
            {
                lock (gate)
                {
                    if (window == null)
                        Ui.Run(() =>
                        {
                            MainWindow w = new MainWindow(null);
                            w.CreateControl();
                            // As MelvoBex_F.init: finished tasks report to the window (once per
                            // process), the tool's settings are loaded.
                            AsyncTaskManager.Instance().InitFromMainHandle(16, 0x777, w.Handle, WebClass.getBaseUrl());
                            w.function.ToolUserRemberInit();
                            window = w;
                        });
                    return window;
                }
            }
        }

        /// <summary>
        /// Runs the steps on the UI thread (modal windows they open pump its messages).
        /// </summary>
        public static void Run(Action steps)
        {
            GC.KeepAlive(Window);
            Ui.Run(steps);
        }

        /// <summary>
        /// Points every web service of the editor at the web stand-in at b.
        /// </summary>
        public static void UseWeb(string b)
        {
            WebClass.BASE_URL = MiniOSS.API_BASE_URL = MiniOSS.URL = b + "api/";
            WebClass.BASE_CG_URL = WebClass.BASE_REPORT = TempVar.base66Url = b;
            WebClass.CLOUD_BASE_URL = TempVar.cgUrl = b.TrimEnd('/');
            TempVar.baseurl = b + "api/tool?";
            MiniOSS.OSS_HOST = new Uri(b).Authority + "/oss";
            CloudClass.HOST = b + "oss/";
        }

        /// <summary>
        /// A new project in a fresh folder (ProjectClass.bulidProject, as the new-project window
        /// calls it), shown in the window; its folder is returned.
        /// </summary>
        public static string NewProject(string name)
        {
            string dir = Path.Combine(Path.GetTempPath(), "melvobex-" + Guid.NewGuid().ToString("N"), name);
            if (TempVar.Pdata != null) ProjectClass.projectClose();
            if (!ProjectClass.bulidProject(dir, name, 0, false, null)) throw new Exception("bulidProject failed");
            ProjectClass.projectInit();
            return dir;
        }

        /// <summary>
        /// Presses the given button of the next message box shown within ten seconds.
        /// </summary>
        public static void Answer(DialogResult answer)
        {
            System.Windows.Forms.Timer t = new System.Windows.Forms.Timer { Interval = 200 };
            int ticks = 0;
            t.Tick += (s, e) =>
            {
                if (++ticks > 50) t.Stop();
                foreach (Form f in Application.OpenForms)
                    if (f.Visible && f.Modal && f.GetType().DeclaringType == typeof(MessageBox))
                    {
                        t.Stop();
                        f.DialogResult = answer;
                        return;
                    }
            };
            t.Start();
        }
    }
}
