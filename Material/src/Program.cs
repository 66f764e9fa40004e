using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Material.Proxy;

namespace Material
{
    static class Program
    {
        /// <summary>
        /// The editor starts the browser with these seven arguments, in this order, and the password (base64) as the
        /// first line of its standard input; started without them, the browser runs on its own ("game_main") and
        /// reads its saved settings.
        /// </summary>
        private static readonly string[] EditorParamNames = { "UserName", "UID", "SessionID", "project_version", "ResourceManager_Root", "Resolution", "URL" };

        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();

        [DllImport("user32.dll")]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);

        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            Dictionary<string, string> paramList = new Dictionary<string, string>();
            paramList["owner"] = "game_main";
            if (args.Length == EditorParamNames.Length)
            {
                paramList["owner"] = "maingame";
                for (int i = 0; i < args.Length; i++)
                {
                    paramList[EditorParamNames[i]] = args[i];
                }
                paramList["Password"] = Console.In.ReadLine();
            }
            GlobalInfo.Load(paramList);

            Application.Run(new MainWindow());
        }
    }
}
