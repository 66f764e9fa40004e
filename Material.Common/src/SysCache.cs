/*
 * Holds process-wide static state: a Hashtable of cached values, a dictionary of language strings
 * together with the current language name, and a per-user data folder for files. Values enter the
 * Hashtable through Utils.DeepCopy, while GetByteBuffer reads files from the folder that
 * GetSavePath returns. None of the static members take a lock.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace Material.Common
{
    /// <summary>
    /// 理赔APP缓存类
    /// </summary>
    public class SysCache
    {
        #region 成员
        /// <summary>
        /// 当前缓存的对象集合
        /// </summary>
        private static Hashtable _keyValueTable;
        /// <summary>
        /// 当前缓存的对象集合
        /// </summary>
        public static Hashtable KeyValueTable { get { return _keyValueTable; } }

        /// <summary>
        /// 初始化语言缓存配置信息
        /// </summary>
        private static Dictionary<string, string> languageInfoDic = new Dictionary<string, string>();

        /// <summary>
        /// 获取语言缓存配置信息
        /// </summary>
        public static Dictionary<string, string> LanguageInfoDic
        {
            get { return SysCache.languageInfoDic; }
        }

        /// <summary>
        /// 保存当前语言类型
        /// </summary>
        private static string languageTypeStr = "";

        /// <summary>
        /// 访问当前语言类型
        /// </summary>
        public static string LanguageTypeStr
        {
            get { return SysCache.languageTypeStr; }
            set { SysCache.languageTypeStr = value; }
        }
        #endregion
        #region 构造函数
        /// <summary>
        /// Runs once before the class is first used, so KeyValueTable is never null when read from
        /// outside.
        /// </summary>
        static SysCache()
        {
            if (_keyValueTable == null)
            {
                _keyValueTable = new Hashtable();
            }
        }
        #endregion
        #region 方法
        /// <summary>
        /// 设置语言参数缓存
        /// </summary>
        public static void SetLanguageCacheData(string name, string value)
        {
            // The first value stored for a name is kept; later calls with the same name change
            // nothing.
            if (!SysCache.languageInfoDic.ContainsKey(name))
            {
                SysCache.languageInfoDic.Add(name, value);
            }
        }

        /// <summary>
        /// 存储缓存数据
        /// </summary>
        /// <param name="key">存取变量键</param>
        /// <param name="value">存取变量值</param>
        public static void SetData(string key, object value)
        {
            // Stores the result of Utils.DeepCopy instead of value itself; an existing key is
            // overwritten.
            SysCache._keyValueTable[key] = Utils.DeepCopy(value);
        }
        /// <summary>
        /// 获取缓存数据
        /// </summary>
        /// <param name="key">存取变量键</param>
        /// <returns></returns>
        public static object GetData(string key)
        {
            // A missing key returns null, as the Hashtable indexer does.
            return SysCache._keyValueTable[key];
        }
        /// <summary>
        /// 获取文件二进制缓冲数据
        /// </summary>
        /// <param name="key">存取变量键</param>
        /// <returns></returns>
        public static byte[] GetByteBuffer(string key)
        {
            string savePath = GetSavePath();
            // The key is appended to the folder path with no separator, so it must begin with one,
            // as in "/photo.jpg". A missing file returns null.
            if (System.IO.File.Exists(savePath + key))
            {
                return Utils.GetFileToByte(savePath + key);
            }
            return null;
        }
        /// <summary>
        /// 获取保存路径
        /// </summary>
        /// <returns></returns>
        public static string GetSavePath()
        {
            // Creates the folder under the user's ApplicationData when it is missing, so every
            // call may touch the disk. The returned path has no trailing separator.
            string dicPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + @"/MaterialClaim";
            if (!System.IO.Directory.Exists(dicPath))
            {
                System.IO.Directory.CreateDirectory(dicPath);
            }
            return dicPath;
        }

        #endregion
    }
}
