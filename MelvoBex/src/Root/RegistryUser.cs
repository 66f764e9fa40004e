/*
 * Wraps a writable subkey under HKEY_CURRENT_USER for reading and writing values, creating the
 * subkey when it is missing. Both constructors open or create the subkey before any read or write,
 * so the address is set afterwards. The static GetWorkDir reads the user's documents folder from
 * the shell-folders key.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Win32;

namespace MelvoBex.Root
{
    public class RegistryUser
    {
        /// <summary>
        /// 打开注册表
        /// </summary>
        RegistryKey rk;
        /// <summary>
        /// 注册表地址
        /// </summary>
        RegistryKey address;
        /// <summary>
        /// 注册表建立地址
        /// </summary>
        string REGISTRY_ADDRESS = "";

        /// <summary>
        /// 取得地址并写入
        /// </summary>
        /// <param name="r_address">地址</param>
        public RegistryUser(string r_address)
        {
            REGISTRY_ADDRESS = r_address;
            rk = Registry.CurrentUser;
            // The key is opened writable so that writeREG can later call SetValue on it.
            address = rk.OpenSubKey(REGISTRY_ADDRESS, true);     //取得注册表地址
            if (address == null)
            {
                bulidRGE();
            }
        }

        /// <summary>
        /// 默认取得地址并写入
        /// </summary>
        public RegistryUser()
        {
            REGISTRY_ADDRESS = @"software\CALRANOR\MelvoBex";        //默认地址
            rk = Registry.CurrentUser;
            address = rk.OpenSubKey(REGISTRY_ADDRESS, true);     //取得注册表地址
            if (address == null)
            {
                bulidRGE();
            }
        }

        /// <summary>
        /// 取得工作目录
        /// </summary>
        /// <returns></returns>
        public static string GetWorkDir()
        {
            // The documents ("Personal") value is preferred, with the desktop folder used when
            // that value is absent.
            RegistryKey tempRegkey = OpenRegistryPath(Registry.CurrentUser, @"\software\microsoft\windows\currentversion\explorer\shell folders");
            if (tempRegkey.GetValue("Personal") == null)
            {
                return tempRegkey.GetValue("Desktop").ToString();
            }
            return tempRegkey.GetValue("Personal").ToString();
        }

        private static RegistryKey OpenRegistryPath(RegistryKey root, string s)
        {
            // The first character is dropped, so the path must start with a backslash, and a
            // trailing backslash is added so the loop also handles the last segment.
            s = s.Remove(0, 1) + "\\";
            while (s.IndexOf(@"\") != -1)
            {
                // Each segment is opened read-only under the key from the previous step. For
                // example, "\a\b" becomes "a\b\", which opens a and then b.
                root = root.OpenSubKey(s.Substring(0, s.IndexOf(@"\")));
                s = s.Remove(0, s.IndexOf(@"\") + 1);
            }
            return root;
        }

        /// <summary>
        /// 创建注册表地址
        /// </summary>
        public void bulidRGE()
        {
            // CreateSubKey returns a writable key, which is why writeREG also works after this
            // path.
            address = rk.CreateSubKey(REGISTRY_ADDRESS);       //创建注册表
        }

        /// <summary>
        /// 写入注册表内容
        /// </summary>
        /// <param name="key">键值</param>
        /// <param name="obj">内容</param>
        /// <returns></returns>
        public bool writeREG(string key, object obj)
        {
            // Any failure in SetValue is reported as false and is not rethrown.
            try
            {
                address.SetValue(key, obj);     //设置注册表值
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 读取注册表内容
        /// </summary>
        /// <param name="key">键值</param>
        /// <returns></returns>
        public object readREG(string key)
        {
            // RegistryKey.GetValue returns null when the value name does not exist, so callers
            // must handle null.
            return address.GetValue(key);
        }
    }
}
