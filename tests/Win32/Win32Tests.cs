// The Win32 calls under Mono, through the stand-in of stubs/win32, each from one of the project's own callers
// (mapped by its assembly's .config). winmm is Obvario's player (tests/Obvario/AudioTests).
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Material.Common;
using MelvoBex;
using MelvoBex.Root;
using Tests.MelvoBex;
using Xunit;

namespace Tests.Win32
{
    /// <summary>
    /// Shares the "editor" collection, so xUnit never runs these tests alongside the other editor
    /// tests.
    /// </summary>
    [Collection("editor")]
    public class Win32Tests
    {
        [Fact]
        public void User32_TheEditorsHotKeysAreLetGo_WhileAnotherWindowIsInFront()
        {
            EditorHost.Run(() =>
            {
                MainWindow w = EditorHost.Window;
                // Registers the editor's hot keys on the main window's handle.
                HotKeyClass.RHotKey(w.Handle);             // MelvoBex_F.init: Ctrl+1..5
                // Builds a hot-key message for id 8001 aimed at the main window.
                Message m = Message.Create(w.Handle, 0x0312, (IntPtr)8001, IntPtr.Zero);   // WM_HOTKEY
                // FMessage must report the message as handled.
                Assert.True(w.function.FMessage(ref m));  // GetForegroundWindow, then UHotKey
            });
        }

        [Fact]
        public void Gdi32_TheDisplayHasTheDefaultDpi_SoJudgeSystemFontDoesNotWarn()
        {
            // 96 is the standard default display DPI.
            Assert.Equal(96, PcClass.GetSystemDPI());
        }

        [Fact]
        public void Shell32_FoldersAndLinksGoToTheDesktopOpener()
        {
            // A unique folder, so parallel runs never share the log.
            string dir = Path.Combine(Path.GetTempPath(), "opener" + Guid.NewGuid().ToString("N"));
            string log = Path.Combine(dir, "opened.txt"), path = Environment.GetEnvironmentVariable("PATH");
            Directory.CreateDirectory(dir);
            // A fake xdg-open that appends its first argument to the log; being first on PATH, it
            // is found before any real one.
            File.WriteAllText(Path.Combine(dir, "xdg-open"), "#!/bin/sh\necho \"$1\" >> '" + log + "'\n");
            System.Diagnostics.Process.Start("chmod", "+x " + Path.Combine(dir, "xdg-open")).WaitForExit();
            try
            {
                Environment.SetEnvironmentVariable("PATH", dir + ":" + path);
                // Given with backslashes; the assertion below expects them turned into forward
                // slashes.
                WebClass.openNetwork(dir + "\\Pack\\P_Android", IntPtr.Zero);   // the editor (MakePack_New)
                Utils.JumpTo6RWeb(63, IntPtr.Zero);                              // the material browser
                // Waits at most 50 × 100 ms = 5 s for both openers to log a line.
                for (int i = 0; i < 50 && (!File.Exists(log) || File.ReadAllLines(log).Length < 2); i++) Thread.Sleep(100);
                Assert.Contains(dir + "/Pack/P_Android", File.ReadAllLines(log));
                Assert.Contains("http://tool.example/Home/Normal/frame?version_id=63", File.ReadAllLines(log));
            }
            finally
            {
                // PATH is restored and the folder removed even when an assertion fails.
                Environment.SetEnvironmentVariable("PATH", path);
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void Kernel32_SignInMapsTheSharedMemoryOfTheAchievementWindow()
        {
            // The sign-in hands the account's achievements and experience to UserClass.init.
            FieldInfo sm = typeof(UserClass).GetField("sm", BindingFlags.NonPublic | BindingFlags.Static);
            // Kept to show init replaces the field with a new SharedMemory rather than keeping the
            // old one.
            object before = sm.GetValue(null);
            UserClass.init("", 0);
            Assert.IsType<SharedMemory>(sm.GetValue(null));
            Assert.NotSame(before, sm.GetValue(null));
        }
    }
}
