/*
 * Binds Ctrl+1 to Ctrl+5 as system-wide hot keys on one window and turns each press into a move of
 * the scene menu. RHotKey registers ids 8001 to 8005 on a window handle. HotCallOut takes the
 * resulting message and maps its WParam id to an index from 0 to 4 for Hot_BladeMenu. UHotKey
 * needs the same handle to release the keys.
 */
using DataStructure.Skill;
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace MelvoBex.Root
{
    /// <summary>
    /// 热键类
    /// </summary>
    public class HotKeyClass
    {
        /// <summary>
        /// 热键组合
        /// </summary>
        [Flags]
        public enum KeyModifiers
        {
            /// <summary>
            /// The values match the Win32 MOD_ALT, MOD_CONTROL, MOD_SHIFT and MOD_WIN flags, so
            /// they can be combined with | and passed straight to RegisterHotKey.
            /// </summary>
            None = 0,
            Alt = 1,
            Control = 2,
            Shift = 4,
            Windows = 8
        }
        //注册热键；
        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool RegisterHotKey(IntPtr hWnd, Int32 id, KeyModifiers fsModifiers, Keys vk);
        //注销热键
        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool UnregisterHotKey(IntPtr hWnd, int id);//注销热键；

        //做一个静态方法类方便调用
        public static void HotCallOut(System.Windows.Forms.Message m)
        {

            IntPtr HotKeyId = m.WParam;

            // Only WParam is read, compared as a decimal string, so any message whose WParam is
            // 8001 to 8005 moves the menu.
            switch (HotKeyId.ToString())
            {
                case "8001":
                    {
                        Hot_BladeMenu(0);
                        break; 
                    }
                case "8002":
                    {
                        Hot_BladeMenu(1);
                        break; 
                    }
                case "8003":
                    {
                        Hot_BladeMenu(2);
                        break;
                    }
                case "8004":
                    {
                        Hot_BladeMenu(3);
                        break;
                    }
                case "8005":
                    {
                        Hot_BladeMenu(4);
                        break;
                    }
            }
        }
        /// <summary>
        /// 热键切换scene背投菜单
        /// </summary>
        /// <param name="index"></param>
        public static void Hot_BladeMenu(int index)
        {
            // Presses are ignored until TempVar.Opening is set. The achievement counter is raised
            // before the mode check, so Ctrl+5 still counts in easy mode, where index 4 is then
            // dropped.
            if (!TempVar.Opening) return;
            UserClass.AddAchievementValue(UserClass.a成就变量.sz数字键切换);
            if (TempVar.Pdata.HardMode)
            {
                TempVar.MainForm.eventSetPanel.eventHard.bladeEvent1.moveBlade(index);
            }
            else
            {
                if (index == 4) return;
                TempVar.MainForm.eventSetPanel.eventEasy.bladeEvent1.moveBlade(index);
            }
        }
        /// <summary>
        /// 热键编辑文本
        /// </summary>
        public static void Hot_EditText()
        {
        }
        /// <summary>
        /// Ctrl plus the top-row digit keys (Keys.D1 to D5, not the keypad) are bound here.
        /// RegisterHotKey returns false when a combination is already taken; the results aren't
        /// checked, so such a key never fires.
        /// </summary>
        public static void RHotKey(IntPtr Handle)
        {
          
            //热键名，组合键+键值+【【Ctrl】+C】
            RegisterHotKey(Handle, 8001, KeyModifiers.Control, Keys.D1);
            RegisterHotKey(Handle, 8002, KeyModifiers.Control, Keys.D2);
            RegisterHotKey(Handle, 8003, KeyModifiers.Control, Keys.D3);
            RegisterHotKey(Handle, 8004, KeyModifiers.Control, Keys.D4);
            RegisterHotKey(Handle, 8005, KeyModifiers.Control, Keys.D5);
           

        }
        /// <summary>
        /// 卸载宿主程序的热键避免卸载后还在触发
        /// </summary>
        /// <param name="Handle"></param>
        public static void UHotKey(IntPtr Handle)
        {
            //卸载热键，做替换用途
            UnregisterHotKey(Handle, 8001);
            UnregisterHotKey(Handle, 8002);
            UnregisterHotKey(Handle, 8003);
            UnregisterHotKey(Handle, 8004);
            UnregisterHotKey(Handle, 8005);
        }
    }
}
