// The Win32 calls under Mono, through the stand-in of stubs/win32. Until the editor (007) builds, its calls are
// declared here as its callers declare them, mapped by App.config as MelvoBex.exe.config maps them; SharedMemory is
// 007's own class, and shell32 goes through Material.Common's Utils and its Material.Common.dll.config.
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Material.Common;
using MelvoBex.Root;
using Xunit;

namespace Tests.Win32
{
    public class Win32Tests
    {
        [DllImport("user32.dll", SetLastError = true)]
        static extern bool RegisterHotKey(IntPtr hWnd, Int32 id, int fsModifiers, Keys vk);
        [DllImport("user32.dll", SetLastError = true)]
        static extern bool UnregisterHotKey(IntPtr hWnd, int id);
        [DllImport("user32.dll", EntryPoint = "GetForegroundWindow")]
        static extern IntPtr GetForegroundWindow();
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        static extern int SendMessage(int hwnd, int wMsg, int wParam, int lParam);
        [DllImport("user32.dll", EntryPoint = "PostMessage")]
        static extern bool PostMessage(uint hwnd, int msg, int wParam, uint lParam);
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        static extern bool ReleaseCapture();
        [DllImport("user32", EntryPoint = "SendMessage")]
        static extern int SendMessage(IntPtr hwnd, int wMsg, int wParam, IntPtr lParam);
        [DllImport("gdi32")]
        static extern IntPtr CreateDC(string lpszDriver, string lpszDevice, string lpszOutput, IntPtr lpInitData);
        [DllImport("gdi32.dll")]
        static extern int GetDeviceCaps(IntPtr hDC, int nIndex);

        [Fact]
        public void User32_HotKeysDragAndMessagesOfTheEditorWindowReturn()
        {
            Tests.Common.Ui.Run(() =>
            {
                using (var form = new Form())
                {
                    // MelvoBex_F.init registers Ctrl+1..5; FMessage unregisters them when another window is in front.
                    for (int id = 8001; id <= 8005; id++) RegisterHotKey(form.Handle, id, 2, Keys.D1 + id - 8001);
                    Assert.NotEqual(form.Handle, GetForegroundWindow());
                    for (int id = 8001; id <= 8005; id++) UnregisterHotKey(form.Handle, id);
                    // The drag of a borderless form (MallMain_New, MC, MakePack_New), TextMessage's WM_SETREDRAW,
                    // FMessage's WM_DESTROY and the guide's step before its window handle is known.
                    Assert.True(ReleaseCapture());
                    SendMessage(form.Handle, 11, 0, IntPtr.Zero);
                    SendMessage((int)form.Handle, 0x0002, 0, 0);
                    PostMessage(0u, 1026, 0, 0u);
                }
            });
        }

        [Fact]
        public void Gdi32_DisplayHasTheDefaultDpiSoJudgeSystemFontDoesNotWarn()
        {
            IntPtr dc = CreateDC("DISPLAY", null, null, IntPtr.Zero);
            Assert.Equal(96, GetDeviceCaps(dc, 88));
        }

        [Fact]
        public void Shell32_OpenNetworkHandsLinksAndFoldersToTheDesktopOpener()
        {
            string dir = Path.Combine(Path.GetTempPath(), "opener" + Guid.NewGuid().ToString("N"));
            string log = Path.Combine(dir, "opened.txt"), path = Environment.GetEnvironmentVariable("PATH");
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "xdg-open"), "#!/bin/sh\necho \"$1\" >> '" + log + "'\n");
            System.Diagnostics.Process.Start("chmod", "+x " + Path.Combine(dir, "xdg-open")).WaitForExit();
            try
            {
                Environment.SetEnvironmentVariable("PATH", dir + ":" + path);
                Utils.JumpTo6RWeb(63, IntPtr.Zero);
                Utils.OpenNetwork(dir + "\\Pack\\P_Android", IntPtr.Zero);
                for (int i = 0; i < 50 && (!File.Exists(log) || File.ReadAllLines(log).Length < 2); i++) Thread.Sleep(100);
                Assert.Contains("http://tool.example/Home/Normal/frame?version_id=63", File.ReadAllLines(log));
                Assert.Contains(dir + "/Pack/P_Android", File.ReadAllLines(log));
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void Kernel32_SharedMemoryOfTheAchievementsReadsWhatAnotherViewWrote()
        {
            // UserClass.init maps it; the achievement window opens the same name and reads what the editor wrote.
            var editor = new SharedMemory();
            var achievementWindow = new SharedMemory();
            editor.write(new byte[] { 1, 2, 3 });
            Assert.Equal(new byte[] { 1, 2, 3 }, achievementWindow.read(3));
        }
    }
}
