using System.Runtime.InteropServices;

namespace Obvario.Root
{
    /// <summary>
    /// winmm 的 MCI 接口（Linux 上由 Obvario.dll.config 映射到 stubs/win32/winmm.c）
    /// </summary>
    static class APIClassOld
    {
        // Unicode strings are handed over in place, so MCI writes its reply into the caller's padded buffer.
        [DllImport("winmm.dll", CharSet = CharSet.Unicode)]
        public static extern int mciSendString(string lpstrCommand, string lpstrReturnString, int uReturnLength, int hwndCallback);

        [DllImport("winmm.dll", CharSet = CharSet.Unicode)]
        public static extern bool mciGetErrorString(int dwError, string lpstrBuffer, int uLength);
    }
}
