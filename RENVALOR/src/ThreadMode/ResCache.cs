using System;
using System.IO;

namespace ThreadMode
{
    /// <summary>
    /// The download cache of the tasks, the same one as the editor's MelvoBex.Mall.ResCache (same folder,
    /// one file per lowercased key), so either side finds what the other stored.
    /// </summary>
    public static class ResCache
    {
        /// <summary>
        /// Failures while saving are ignored.
        /// </summary>
        public static void Add_Image(string key, byte[] image)
        {
            try
            {
                File.WriteAllBytes(getSavePath() + key.ToLower(), image);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns null when no file exists for the key.
        /// </summary>
        public static byte[] Get_Byte(string key)
        {
            string path = getSavePath() + key;
            return File.Exists(path) ? File.ReadAllBytes(path) : null;
        }

        public static string getSavePath()
        {
            string savePath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\CALRANOR\\AVGOrange\\";
            Directory.CreateDirectory(savePath);
            return savePath;
        }
    }
}
