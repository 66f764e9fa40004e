/*
 * Static helpers for Windows desktop code: they encode strings as hex or MD5, deep-copy objects
 * through binary serialization, read and write whole files as bytes, load images, fetch a URL from
 * a web service, and open web pages through the Windows shell. The methods are independent of each
 * other except in two places. GetImage uses SetFileName to complete a path that has no extension,
 * and CheckPixelFormatIndexed to decide whether to redraw the image, while JumpTo6RWeb goes
 * through OpenNetwork to the ShellExecute import. Most file and hashing helpers catch failures and
 * return null or false instead of throwing, and the only shared state is the lazily built
 * pixel-format table.
 */
using Microsoft.Win32;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;


namespace Material.Common
{
    /// <summary>
    /// Common class .
    /// </summary>
    public class Utils
    {

        #region 文件处理类
        /// <summary>
        /// Values are the Win32 nShowCmd codes passed straight to ShellExecute, so aliases such as
        /// SW_NORMAL and SW_SHOWNORMAL share the number 1.
        /// </summary>
        public enum ShowCommands : int
        {
            SW_HIDE = 0,
            SW_SHOWNORMAL = 1,
            SW_NORMAL = 1,
            SW_SHOWMINIMIZED = 2,
            SW_SHOWMAXIMIZED = 3,
            SW_MAXIMIZE = 3,
            SW_SHOWNOACTIVATE = 4,
            SW_SHOW = 5,
            SW_MINIMIZE = 6,
            SW_SHOWMINNOACTIVE = 7,
            SW_SHOWNA = 8,
            SW_RESTORE = 9,
            SW_SHOWDEFAULT = 10,
            SW_FORCEMINIMIZE = 11,
            SW_MAX = 11
        }

        [DllImport("shell32.dll")]
        private static extern IntPtr ShellExecute(IntPtr hwnd, string lpOperation, string lpFile, string lpParameters,
            string lpDirectory, ShowCommands nShowCmd);

        /// <summary>
        /// Converted to hexadecimal .
        /// </summary>
        public static string ToHex(string value)
        {
            // Null or empty input skips the loop and returns an empty string.
            string retVal = string.Empty;

            if (!string.IsNullOrEmpty(value))
            {
                var bytes = Encoding.UTF8.GetBytes(value);

                for (int i = 0; i < bytes.Length; i++)
                {
                    // The "X" format writes each byte in uppercase hex without a leading zero, so
                    // "A" (byte 0x41) gives "41" but byte 0x0A gives just "A", and the output
                    // length varies.
                    retVal += bytes[i].ToString("X");
                }
            }

            return retVal;
        }
        /// <summary>
        /// Copy Object .
        /// </summary>
        public static object DeepCopy(object obj)
        {
            // The copy is made by serializing to memory and deserializing back, so every object in
            // the graph must be serializable or the exception propagates to the caller.
            if (obj == null)
                return null;

            object result;

            using (var stream = new MemoryStream())
            {
                var formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                formatter.Serialize(stream, obj);
                // The stream must be rewound first, because Deserialize reads from the current
                // position, which is at the end after Serialize.
                stream.Seek(0, SeekOrigin.Begin);
                result = formatter.Deserialize(stream);
                stream.Close();
            }

            return result;
        }

        /// <summary>
        /// Gets the check code MD5.
        /// </summary>
        public static string GetStrMd5(byte[] bytes)
        {
            // Any failure, including a null array rejected by the MemoryStream constructor, is
            // caught and turned into a null result.
            try
            {
                var stream = new MemoryStream(bytes);
                MD5 md5 = new MD5CryptoServiceProvider();
                byte[] data = md5.ComputeHash(stream);

                StringBuilder builder = new StringBuilder();
                // MD5 yields 16 bytes and "x2" pads each to two lowercase digits, so the result is
                // always 32 characters.
                for (int i = 0; i < data.Length; i++)
                {
                    builder.Append(data[i].ToString("x2"));
                }

                md5.Dispose();
                md5 = null;
                stream.Close();
                stream.Dispose();
                stream = null;
                return builder.ToString();
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns an empty string on a non-200 code or a WebException, after logging the URL and
        /// the code or WebExceptionStatus; other exception types are not caught here.
        /// </summary>
        public static string GetOssUrl(string urlTemplate, string version)
        {
            string responseString;
            int httpCode;
            try
            {
                using (var client = new HttpClient())
                {
                    responseString = client.GetHttpContent(urlTemplate, out httpCode);
                }

                if (httpCode != 200)
                {
                    using (var sys = new SysLogs())
                    {
                        sys.SendErrorLog(version, "Failed to get the address", 1, urlTemplate, httpCode.ToString(), "common",
                            1);
                    }

                    return string.Empty;
                }
            }
            catch (WebException e)
            {
                using (var sys = new SysLogs())
                {
                    sys.SendErrorLog(version, string.Format("URLGetTimeException:{0}", e.Message), 1, urlTemplate,
                        ((int)e.Status).ToString(), "common", 1);
                }

                return string.Empty;
            }


            // The response is parsed only after a 200 code; the value under "Content" is returned,
            // and a null entry yields an empty string.
            var result = JsonHelper.GetKeyValueTable(responseString);
            if (result["Content"] != null)
            {
                return JsonHelper.GetJsonObject(result["Content"], typeof(string)).ToString();
            }

            return string.Empty;
        }
        /// <summary>
        /// Save byte array as a file
        /// </summary>
        public static bool SaveBytesToFile(string fileFullPath, byte[] buffer)
        {
            bool ret;
            try
            {
                // FileMode.Create truncates an existing file, so the buffer replaces any earlier
                // contents.
                var fileStream = new FileStream(fileFullPath, FileMode.Create, FileAccess.ReadWrite);
                fileStream.Write(buffer, 0, buffer.Length);
                fileStream.Flush();
                fileStream.Close();
                fileStream.Dispose();
                fileStream = null;
                ret = true;
            }
            catch (Exception)
            {
                // Any exception, such as a null buffer or an unwritable path, is reported as
                // false.
                ret = false;
            }

            return ret;
        }

        public static byte[] GetFileToByte(string file)
        {
            try
            {
                FileStream pFileStream = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.Read);
                var length = pFileStream.Length;
                // The long length is converted to int by parsing its text, so a file of
                // int.MaxValue bytes or more throws OverflowException, which is caught and returns
                // null.
                var tBytes = new byte[int.Parse(length.ToString())];
                // A single Read call is trusted to fill the whole array.
                pFileStream.Read(tBytes, 0, int.Parse(pFileStream.Length.ToString()));
                pFileStream.Close();
                pFileStream.Dispose();
                pFileStream = null;
                return tBytes;
            }
            catch
            {
                return null;
            }
        }

        public static bool IsByteToFile(string file, byte[] bytes)
        {
            try
            {
                // FileShare.Read lets other readers open the file while it is being rewritten.
                var fs = new FileStream(file, FileMode.Create, FileAccess.ReadWrite, FileShare.Read);
                fs.Write(bytes, 0, bytes.Length);
                fs.Close();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static Image GetImage(string path)
        {

            // When the path does not exist as given, an image extension is tried through
            // SetFileName, and null is returned if neither path exists.
            if (File.Exists(path) == false)
            {
                path = SetFileName(path);
                if (File.Exists(SetFileName(path)) == false)
                    return null;
            }

            Image img;
            var _File = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
            BinaryReader reader = new BinaryReader(_File);
            byte[] bytFlag;
            string strFlag;
            try
            {
                // The first six bytes are read as ASCII and compared with "MM" and "II"; a match
                // returns null.
                bytFlag = reader.ReadBytes(6);
                strFlag = Encoding.ASCII.GetString(bytFlag);
                if (strFlag == "MM" || strFlag == "II")
                    return null;

                // The stream is rewound and the whole file is copied into memory, so the image
                // does not depend on the file stream closed in finally.
                _File.Seek(0, SeekOrigin.Begin);
                var memory = new MemoryStream();
                _File.CopyTo(memory);
                img = Image.FromStream(memory);

                // Formats listed by CheckPixelFormatIndexed are redrawn onto a 32bpp ARGB bitmap
                // of the same size, and that bitmap is returned instead of the decoded image.
                if (CheckPixelFormatIndexed(img.PixelFormat))
                {
                    Bitmap bitmap = new Bitmap(img.Width, img.Height, PixelFormat.Format32bppArgb);
                    using (var graphics = Graphics.FromImage(bitmap))
                    {
                        graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                        graphics.SmoothingMode = SmoothingMode.HighQuality;
                        graphics.CompositingQuality = CompositingQuality.HighQuality;
                        graphics.DrawImage(img, 0, 0, img.Width, img.Height);
                    }

                    return bitmap;
                }

                // The image reads from an in-memory copy that stays open for the image's lifetime,
                // so closing the file stream in the finally block does not affect it.
                return img;
            }
            catch (Exception)
            {
                // Read, decode and drawing errors all return null, while the finally block still
                // releases the reader and the file.
                return null;
            }
            finally
            {
                bytFlag = null;
                strFlag = null;
                reader.Dispose();
                reader = null;
                if (_File != null)
                {
                    _File.Close();
                    _File.Dispose();
                    _File = null;
                }
            }
        }

        private static string SetFileName(string filename)
        {
            if (filename == null)
            {
                return string.Empty;
            }

            // A last dot at index 3, as in "abc.png", counts as already having an extension, and
            // the name is returned unchanged.
            if (filename.LastIndexOf(".") == 3)
            {
                return filename;
            }

            // Extensions are tried in this order and the first existing file wins, so "dir/pic"
            // with "dir/pic.png" present becomes "dir/pic.png"; when none exist the name is
            // returned as passed.
            string[] type = { ".png", ".jpg", ".jpge" };
            foreach (var item in type)
            {
                if (File.Exists(filename + item))
                {
                    return filename + item;
                }
            }

            return filename;
        }

        /// <summary>
        /// Built on the first call to CheckPixelFormatIndexed and shared by all later calls.
        /// </summary>
        private static PixelFormat[] _indexedPixelFormats;

        private static bool CheckPixelFormatIndexed(PixelFormat imgPixelFormat)
        {
            // Besides the three indexed formats, Undefined, DontCare and Format16bppArgb1555 are
            // also treated as needing a redraw.
            if (_indexedPixelFormats == null)
                _indexedPixelFormats = new[] {
                    PixelFormat.Undefined, PixelFormat.DontCare,
                    PixelFormat.Format16bppArgb1555, PixelFormat.Format1bppIndexed,
                    PixelFormat.Format4bppIndexed, PixelFormat.Format8bppIndexed
                };

            foreach (var pf in _indexedPixelFormats)
            {
                if (pf.Equals(imgPixelFormat))
                    return true;
            }
            return false;
        }

        public static void JumpTo6RWeb(int id, IntPtr handle, string other = "")
        {
            // The id fills the version_id query value and other is appended verbatim, so it must
            // already be URL-formatted.
            OpenNetwork(string.Format("http://tool.example/Home/Normal/frame?version_id={0}", id) + other, handle);
        }

        public static void OpenNetwork(string path, IntPtr handle)
        {
            // The "open" verb lets the shell choose the handler for the path, and handle is the
            // owner window; the returned value is ignored.
            ShellExecute(handle, "open", path, null, null, ShowCommands.SW_SHOWNORMAL);
        }
        #endregion
    }
}
