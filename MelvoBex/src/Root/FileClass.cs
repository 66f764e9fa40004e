/*
 * Static helpers for the project's file work: creating folders, copying and moving files and
 * folder trees, reading and writing whole files as bytes or UTF-8 text, hashing, downloading over
 * HTTP, and converting between byte counts and size strings. Most path helpers split on a
 * backslash only, and several turn '/' into '\\' before they split, so paths are expected in
 * Windows form. Project-relative paths are made by removing TempVar.ProjectPath plus a backslash
 * from a full path. Many methods catch exceptions and report failure through the return value
 * (false, 0, "" or null), so callers must check results.
 */
using DataStructure;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Collections;
using System.Security.Cryptography;
using System.Net;
using System.Drawing;

namespace MelvoBex.Root
{
    public class FileClass
    {
        /// <summary>
        /// 创建指定目录
        /// </summary>
        /// <param name="Path"></param>
        /// <returns></returns>
        public static bool BulidDir(string Path)
        {
            try
            {
                    // Returns true when the folder already exists or was created. Any exception,
                    // such as one from an empty or malformed path, gives false. StringToFile and
                    // getFolderFiles call this before writing or listing.
                    if (!Directory.Exists(Path))
                    {
                        Directory.CreateDirectory(Path);
                    }
                    return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// 复制一个目录到另一个目录下
        /// </summary>
        /// <param name="FormDir"></param>
        /// <param name="toDir"></param>
        /// <returns></returns>
        public static bool CopyDir(string FormDir, string toDir)
        {
            try
            {
                // The target folder is made first so the files below have somewhere to go. Each
                // file is copied through CopyFile, and each subfolder by a recursive call with the
                // subfolder's own name appended to the target.
                BulidDir(toDir);
                string f;
                string fileName;
                string[] Files = Directory.GetFiles(FormDir);
                for (int i = 0; i < Files.Length; i++)
                {
                    f = Files[i];
                    // The slice keeps the leading separator, so the joined target holds a doubled
                    // separator, e.g. "out\\\a.png". Windows path parsing usually accepts this.
                    // Under Mono the listed name follows a '/'.
                    fileName = f.Substring(f.LastIndexOfAny(new[] { '\\', '/' }));
                    CopyFile(f, toDir + "\\" + fileName);
                }
                // Subfolders are copied too (a stock title picture sits in Background\1).
                foreach (string d in Directory.GetDirectories(FormDir))
                    CopyDir(d, toDir + d.Substring(d.LastIndexOfAny(new[] { '\\', '/' })));
                // Only an exception makes this false; a CopyFile call that returns false leaves
                // the result true.
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// 复制一个目录到另一个目录下,传入放大倍率
        /// </summary>
        /// <param name="FormDir"></param>
        /// <param name="toDir"></param>
        /// <returns></returns>
        public static bool CopyDirZoomPic(string FormDir, string toDir, float f)
        {
            try
            {
                BulidDir(toDir);
                string p;
                string t;
                string w2;
                // Only the top level of FormDir is processed, and only files whose extension is
                // exactly "png" or "jpg" in lower case are written. Each of these is loaded,
                // passed with factor f to ImageClass.ZoomBitmap and saved under the same name in
                // toDir; any other file is skipped.
                string[] Files = Directory.GetFiles(FormDir);
                for (int i = 0; i < Files.Length; i++)
                {
                    p = Files[i];
                    // The target name comes from getFileName, which cuts at the last backslash,
                    // and the extension test reads that target path.
                    t = toDir + "\\" + getFileName(p);
                    w2 = getEndFile(t);
                    if (w2 == "png")
                    {
                        ImageClass.SaveImagePng(ImageClass.ZoomBitmap(ImageClass.loadImage(p), f), t);
                    }
                    else if (getEndFile(t) == "jpg")
                    {
                        ImageClass.SaveImageJpg(ImageClass.ZoomBitmap(ImageClass.loadImage(p), f), t);
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// 删除指定文件或目录
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        public static bool DelFile(string file)
        {
            try
            {
                // A path that isn't an existing file, including a folder path, is left alone and
                // still returns true; only a failed delete returns false.
                if (File.Exists(file))
                    File.Delete(file);
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// 获取文件大小,K为单位
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        public static string FileSize(string file)
        {
            // Integer division truncates, so 1500 bytes gives "1K" and 1023 gives "0K". An
            // unreadable file also gives "0K", because FileSizeByte returns 0 for it.
            return FileSizeByte(file) / 1024 + "K";
        }
        /// <summary>
        /// 通过Byte来获得文件大小
        /// </summary>
        /// <param name="size"></param>
        /// <returns></returns>
        public static string FileSizeEX(ulong size)
        {
            // The thresholds are strict, so exactly 1024 bytes prints as "1024B", 1536 prints as
            // "1.50KB" and exactly 1048576 prints as "1024.00KB". The "F" format uses the current
            // culture's default decimal digits and separator.
            if (size > 1073741824)
            {
                return (size / 1024f / 1024f / 1024f).ToString("F") + "GB";
            }
            else if (size > 1048576)
            {
                return (size / 1024f / 1024f).ToString("F") + "MB";
            }
            else if (size > 1024)
            {
                return (size / 1024f).ToString("F") + "KB";
            }
            else
            {
                return size + "B";
            }
        }
        /// <summary>
        /// 将带有类型后缀的sizeString转为指定ULONG
        /// </summary>
        /// <param name="size"></param>
        /// <returns></returns>
        public static ulong FileSizeStringToLong(string size)
        {
            ulong returnSize = 0;
            string _size = "";
            // Null or empty input gives 0, as does a string that ends in none of the recognised
            // units.
            if (size == null || size == "") return 0;
            // The test uses the first occurrence of the unit, which must sit at the very end. GB,
            // MB and KB are tried before plain B because each of them also ends in B. Example:
            // "1.5MB" strips to "1.5" and gives 1.5*1024*1024 = 1572864.
            if (size.IndexOf("GB") == size.Length - 2)
            {
                _size = size.Replace("GB", "");
                double _s = Convert.ToDouble(_size);
                returnSize = (ulong)(_s * 1024 * 1024 * 1024);
            }
            else if (size.IndexOf("MB") == size.Length - 2)
            {
                _size = size.Replace("MB", "");
                double _s = Convert.ToDouble(_size);
                returnSize = (ulong)(_s * 1024 * 1024);
            }
            else if (size.IndexOf("KB") == size.Length - 2)
            {
                _size = size.Replace("KB", "");
                double _s = Convert.ToDouble(_size);
                returnSize = (ulong)(_s * 1024);
            }
            else if (size.IndexOf("B") == size.Length - 1)
            {
                _size = size.Replace("B", "");
                double _s = Convert.ToDouble(_size);
                returnSize = (ulong)_s;
            }
            return returnSize;
        }
        /// <summary>
        /// 检查String是否是一个指定的大小
        /// </summary>
        /// <param name="size"></param>
        /// <returns></returns>
        public static bool IsFileSize(string size)
        {
            // IndexOf returns -1 when the unit is absent, and for a one-character string Length-2
            // is also -1. Without this guard, any one-character string would pass the GB test.
            if (size.Length <= 1) return false;
            // Only the unit is checked, not the number in front of it, so "xMB" also returns true.
            if (size.IndexOf("GB") == size.Length - 2)
            {
                return true;
            }
            else if (size.IndexOf("MB") == size.Length - 2)
            {
                return true;
            }
            else if (size.IndexOf("KB") == size.Length - 2)
            {
                return true;
            }
            else if (size.IndexOf("B") == size.Length - 1)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 获取文件大小，单位为字节：Byte
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        public static long FileSizeByte(string file)
        {
            FileStream s = null;
            long returnFolder = 0;
            try
            {
                // FileShare.Read lets a file that another process has open for reading still be
                // measured. A missing or locked file returns 0, the same as an empty file.
                s = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.Read);
                returnFolder = s.Length;
                s.Close();
            }
            catch
            {
                if (s != null)
                    s.Close();
            }
            finally
            {
                if (s != null)
                    s.Close();
            }
            return returnFolder;
        }
        /// <summary>
        /// 获取文件MD5码
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static string GetMD5HashFromFile(string fileName)
        {
            try
            {
                FileStream file = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
                MD5 md5 = new MD5CryptoServiceProvider();
                byte[] retVal = md5.ComputeHash(file);
                file.Close();
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < retVal.Length; i++)
                {
                    // "x2" writes each of the 16 hash bytes as two lowercase hex digits, giving a
                    // 32-character string. Any failure, such as a missing file, returns "".
                    sb.Append(retVal[i].ToString("x2"));
                }
                return sb.ToString();
            }
            catch 
            {
                return "";
            }
        }
        /// <summary>
        /// 获取byte[]MD5码
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public static string GetMD5HashFromByte(byte[] bytes)
        {
            try
            {
                // The output has the same format as GetMD5HashFromFile, 32 lowercase hex
                // characters. A null array makes the MemoryStream constructor throw, and the
                // method then returns "".
                MemoryStream stream = new MemoryStream(bytes);
                MD5 md5 = new MD5CryptoServiceProvider();
                byte[] retVal = md5.ComputeHash(stream);
                stream.Close();
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < retVal.Length; i++)
                {
                    sb.Append(retVal[i].ToString("x2"));
                }
                return sb.ToString();
            }
            catch
            {
                return "";
            }
        }
        /// <summary>
        /// 获取不含-的MD5字符串
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static string MD5AddBase64(string fileName)
        {
            try
            {
                FileStream file = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
                MD5 md5 = new MD5CryptoServiceProvider();
                byte[] hash = md5.ComputeHash(file);
                file.Close();
                string result = null;
                for (int i = 0; i < hash.Length; i++)
                {
                    // "X2" gives uppercase hex, so the same content yields a different string here
                    // than from GetMD5HashFromFile.
                    result += hash[i].ToString("X2");
                }
                return result;
            }
            catch
            {
                return "";
            }
        }
        /// <summary>
        /// 通过路径获取文件名
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        public static string getFileName(string file)
        {
            if (file == null || file == "") return "";
            // The text after the last backslash is returned. A path with no backslash gives -1+1 =
            // 0 and so returns the whole string: "a\\b\\c.png" gives "c.png", and "c.png" gives
            // itself. A forward slash isn't treated as a separator.
            return file.Substring(file.LastIndexOf("\\") + 1);
        }
        /// <summary>
        /// 通过路径不带类型结尾的文件名
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        public static string getFileNameEx(string file)
        {
            try
            {
                // The extension is found inside the file name, and what comes before it, minus the
                // dot, is kept. For "dir\\pic.png" the name is "pic.png" and the extension "png"
                // sits at index 4, so Substring(0, 3) = "pic". A name without a dot makes
                // getEndFile return the whole path, the length turns negative, Substring throws
                // and "" is returned.
                return getFileName(file).Substring(0, getFileName(file).LastIndexOf(getEndFile(file)) - 1);
            }
            catch
            {
                return "";
            }
        }
        /// <summary>
        /// 通过xxx\xxx.png
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        public static string getSubFileName(string filePath)
        {
            try
            {
                // The project root and its trailing backslash are removed, '/' becomes '\\', and
                // then the first two folder levels are dropped, so "Graphics\\Face\\hero\\a.png"
                // gives "hero\\a.png". A path with a single backslash, such as "Graphics\\a.png",
                // comes back unchanged, because ss[1] is then the file name and the pattern to
                // remove isn't found.
                filePath = filePath.Replace(TempVar.ProjectPath + "\\", "").Replace('/', '\\');
                if (filePath.Contains("\\"))
                {
                    string[] ss = filePath.Split('\\');
                    return filePath.Replace(ss[0] + "\\" + ss[1] + "\\", "");
                }
                else return filePath;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// 通过xxx\xxx.png返回xxx
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static string getFileNameType(string filePath)
        {
            try
            {
                // After the project root is removed, the second segment is returned, so
                // "Graphics\\Face\\a.png" gives "Face"; with no backslash the result is "". Unlike
                // getSubFileName, '/' isn't converted here, so the input must already use
                // backslashes.
                filePath = filePath.Replace(TempVar.ProjectPath + "\\", "");
                if (filePath.Contains("\\"))
                {
                    string[] ss = filePath.Split('\\');
                    return ss[1];
                }
                else return "";
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// 通过路径获取含指定其后两级目录的文件名
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        public static string getFileNameAfter(string file)
        {
            // The parent folder name is kept with its leading backslash, so "C:\\p\\Face\\a.png"
            // gives "\\Face\\a.png". A file whose parent path has no backslash returns "".
            string temp_path = getFilePath(file);
            if (temp_path.LastIndexOf("\\") < 0) return "";
            temp_path = temp_path.Substring(temp_path.LastIndexOf("\\"));
            return temp_path + "\\" + getFileName(file);
        }

        /// <summary>
        /// 通过文件名获取路径
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        public static string getFilePath(string file)
        {
            // Everything before the last backslash is returned, without the backslash itself; with
            // no backslash the result is "". StringToFile and getNewNamePath rebuild paths from
            // this.
            if (file.LastIndexOf("\\") < 0) return "";
            return file.Substring(0, file.LastIndexOf("\\"));
        }

        /// <summary>
        /// 获取文件结尾
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        public static string getEndFile(string file)
        {
            // The text after the last dot is returned with its case kept, so "a.tar.gz" gives "gz"
            // and "PIC.PNG" gives "PNG". With no dot, LastIndexOf gives -1 and the whole string is
            // returned.
            return file.Substring(file.LastIndexOf(".") + 1);
        }

        /// <summary>
        /// text设置文本,leng想要的长度
        /// 截断一段text文本，指定结果的长度为leng，不做字符长度判断
        /// 使用getRealLength方法可以获取真正的字符长度来进行判断
        /// </summary>
        /// <param name="text"></param>
        /// <param name="leng"></param>
        /// <returns></returns>
        public static string SetStringLength(string text, int leng)
        {
            // This counts UTF-16 characters, not display width. Cut text gets ".." appended, so
            // "abcdef" with leng 3 becomes "abc.." (5 characters).
            if (text.Length > leng)
            {
                text = text.Substring(0, leng) + "..";
                return text;
            }
            else
            {
                return text;
            }
        }

        /// <summary>
        /// 指定需要截断的最大长度，使单个字符(1为单位)和双字符(2为单位)都不会超过指定长度，返回截断后的字符，是否在截断后追加'..','..'算作单字符
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        public static string getStringByLength(string msg, int length, bool isDot = false)
        {
            int r = 0;
            string o = "";
            if (msg == null) return "";
            int l = msg.Length;
            while (msg.Length > 0)
            {
                // The limit is tested before each character is taken, so characters are added
                // until the running width exceeds length. For "abcdef" with length 3, r goes 1, 2,
                // 3; then "d" is still taken because 3 is not > 3, and r = 4 stops the loop,
                // returning "abcd".
                if (r > length)
                {
                    break;
                }
                string temp;
                temp = msg.Substring(0, 1);
                // A character that Encoding.Default turns into more than one byte counts as 2 and
                // any other counts as 1, the same rule getRealLength uses.
                byte[] charBytes = Encoding.Default.GetBytes(temp);
                if (charBytes != null)
                {
                    if (charBytes.Length > 1)
                        r += 2;
                    else
                        r++;
                }
                o += temp;
                msg = msg.Remove(0, 1);
            }
            // ".." is added only when something was cut, which is found by comparing the output
            // length with the original length l.
            if (isDot && o.Length < l)
                return o + "..";
            else
                return o;
        }

        /// <summary>
        /// 获取字符串实际长度(单字符为1，多字符为2)
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public static int getRealLength(string msg)
        {
            int r = 0;
            // Each character adds 2 when Encoding.Default encodes it in several bytes and 1
            // otherwise. A null msg throws.
            for (int i = 0; i < msg.Length; i++)
            {
                string temp;
                temp = msg.Substring(i, 1);
                byte[] charBytes = Encoding.Default.GetBytes(temp);
                if (charBytes.Length > 1)
                    r += 2;
                else
                    r++;
            }
            return r;
        }

        /// <summary>
        /// 将文本转换为二进制数组
        /// </summary>
        /// <returns></returns>
        public static byte[] FileToByte(string file)
        {
            try
            {
                FileStream fs = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.Read);
                // The buffer is sized from the file length. int.Parse throws OverflowException for
                // a file above int.MaxValue bytes, and the catch turns that into null, as it does
                // for a missing or locked file. The whole file is taken with a single Read call.
                byte[] bs = new byte[int.Parse(fs.Length.ToString())];
                fs.Read(bs, 0, int.Parse(fs.Length.ToString()));
                fs.Close();
                return bs;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// 将二进制数组转换保存为文本
        /// </summary>
        /// <returns></returns>
        public static bool ByteToFile(string file, byte[] bytes)
        {
            try
            {
                // Create truncates an existing file, so no old trailing bytes remain.
                FileStream fs = new FileStream(file, FileMode.Create, FileAccess.ReadWrite, FileShare.Read);
                // Unlike StringToFile, this doesn't create the parent folder, so a missing folder
                // or a null array gives false.
                fs.Write(bytes, 0, bytes.Length);
                fs.Close();
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// 将字符型数据保存到文件
        /// </summary>
        /// <param name="file"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public static bool StringToFile(string file, string msg)
        {
            try
            {
                // The parent folder is made first. For a bare file name getFilePath returns "",
                // BulidDir returns false, and the write still goes to the working directory.
                BulidDir(getFilePath(file));
                // StreamWriter's default encoding is UTF-8 without a byte-order mark, which
                // matches the UTF-8 decoding in FileToString. An existing file is overwritten.
                StreamWriter sr = new StreamWriter(file);
                sr.Write(msg);
                sr.Flush();
                sr.Close();
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 将文本文件的东西转换为字符型
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        public static string FileToString(string file)
        {
            try
            {
                string r = "";
                // A missing file makes FileToByte return null, GetString then throws and "" comes
                // back, so "" stands for both an empty file and an unreadable one. GetString
                // doesn't strip a byte-order mark, so a file saved with one keeps U+FEFF at the
                // start of the text.
                r = Encoding.UTF8.GetString(FileToByte(file));
                return r;
            }
            catch
            {
                return "";
            }
        }
        /// <summary>
        /// 判断是否使用中
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static bool IsFileUser(string path)
        {
            // A result of true means the file can't be used: a missing file returns true, and so
            // does any failure to open it for reading with FileShare.Read, such as another process
            // holding write access or a permission error. Only a successful open returns false,
            // and the stream is then closed in finally.
            if (File.Exists(path))
            {
                FileStream fs = null;
                try
                {
                    fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
                    return false;
                }
                catch
                {
                    return true;
                }
                finally
                {
                    if (fs != null)
                        fs.Close();
                }
            }
            return true;
        }
        /// <summary>
        /// 有timeout返回null
        /// </summary>
        /// <param name="url"></param>
        /// <param name="timeout"></param>
        /// <returns></returns>
        public static byte[] DownFile(string url,int timeout=1000)
        {
            byte[] buffer = null;
            WebResponse WebRes = null;
            Stream stmFile = null;
            try
            {
                HttpWebRequest WebReq = (HttpWebRequest)WebRequest.Create(url);
                // Timeout is in milliseconds, 1000 by default, and bounds the wait for
                // GetResponse.
                WebReq.Timeout = timeout;

                WebRes = WebReq.GetResponse();

                stmFile = WebRes.GetResponseStream();
                BinaryReader br = new BinaryReader(stmFile);
                // The body is gathered one byte at a time into a list and then copied to an array.
                List<byte> _l = new List<byte>();
                // The end of the stream ends the loop; any other read error reaches the outer
                // catch, so a body cut off partway returns null.
                while (true)
                {
                    try
                    {
                        byte temp = br.ReadByte();
                        _l.Add(temp);
                    }
                    catch (EndOfStreamException)
                    {
                        break;
                    }
                }
                buffer = _l.ToArray();
                stmFile.Flush();
                stmFile.Close();
                br.Close();
                return buffer;
            }
            catch (Exception e)
            {
                // Any failure, including a timeout or an error status (GetResponse throws
                // WebException for these), prints its message and returns null.
                Console.WriteLine(e.Message);
                if (stmFile != null) stmFile.Close();
                return null;
            }
            finally
            {
                if (stmFile != null) stmFile.Close();
            }
        }
        /// <summary>
        /// 传入一个url地址并下载，返回enumerable类
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public static IEnumerable DownLoadFile(string url)
        {
            WebResponse WebRes = null;
            Stream stmFile = null;
            BinaryReader br = null;
            try
            {
                // As an iterator, none of this runs until the caller starts enumerating. A failed
                // request prints its message and yields an empty sequence.
                HttpWebRequest WebReq = (HttpWebRequest)WebRequest.Create(url);

                WebRes = WebReq.GetResponse();

                stmFile = WebRes.GetResponseStream();

                br = new BinaryReader(stmFile);
            }
            catch(Exception e)
            {
                Console.WriteLine(e.Message);
                if (stmFile != null)
                    stmFile.Close();
            }

            if (br != null)
            {
                while (true)
                {
                    // C# doesn't allow yield return inside a try that has a catch. So the read
                    // happens in the try, the byte is yielded outside it, and isSucess records
                    // whether the read worked.
                    bool isSucess = false;
                    byte _temp = 0;
                    try
                    {
                        _temp = br.ReadByte();
                        isSucess = true;
                    }
                    catch
                    {

                    }
                    // Any read error, not only the end of the stream, ends the sequence quietly,
                    // so a cut-off download looks the same as a complete one.
                    if (!isSucess) break;
                    // Each byte is boxed, because the sequence is the non-generic IEnumerable.
                    yield return _temp;
                }
                stmFile.Flush();
                stmFile.Close();
                br.Close();
            }
        }
        /// <summary>
        /// 获取网页上文件大小 失败返回0
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public static long GetWebFileLength(string url)
        {
            long w = 0;
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.CreateDefault(new Uri(url));
                //设置请求的方式
                request.Method = "HEAD";
                // A HEAD request asks for headers only, and the 5000 ms timeout bounds the wait.
                request.Timeout = 5000;
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                if(response.StatusCode==HttpStatusCode.OK)
                {
                    // ContentLength is -1 when the server sends no Content-Length header, so the
                    // result can be -1 as well as 0. A non-OK status that reaches here leaves 0,
                    // and error statuses throw and are caught.
                    w = response.ContentLength;
                }
                response.Close();
                return w;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// 复制文件，可以选择每次复制的大小，为了速度尽可能设大
        /// </summary>
        /// <param name="FormerFile"></param>
        /// <param name="toFile"></param>
        /// <param name="SectSize"></param>
        /// <returns></returns>
        public static bool CopyFile(string FormerFile, string toFile, int SectSize = 1024)
        {
            try
            {
                FileStream Former, toFormer; //声明文件流
                //创建或清空 toFile 文件，之后以追加方式打开
                FileStream fin = new FileStream(toFile, FileMode.Create);
                fin.Close();
                fin.Dispose();
                Former = new FileStream(FormerFile, FileMode.Open, FileAccess.Read, FileShare.Read);
                // FileShare.None keeps other handles off the destination until it is closed.
                toFormer = new FileStream(toFile, FileMode.Append, FileAccess.Write, FileShare.None);
                int r;
                // A file exactly SectSize long or shorter, including an empty one, goes to the
                // single-read branch.
                if (SectSize < Former.Length) //判断被复制文件的大小是否大于设定读取数据的大小 
                {
                    //按设定的大小分段复制
                    byte[] b = new byte[SectSize];
                    // Example with SectSize 1024 and a 2500-byte source: the loop runs while
                    // copied <= 1476, so copied becomes 1024 and then 2048; the tail then reads
                    // 2500 - 2048 = 452 bytes.
                    int copied = 0;
                    // Each block is written with the bytes Read returned; the loop ends on their sum.
                    while (copied <= (int)Former.Length - SectSize)
                    {
                        r = Former.Read(b, 0, SectSize);
                        toFormer.Write(b, 0, r);
                        toFormer.Flush();
                        // This keeps the destination's write position equal to the source's read
                        // position, so both streams move forward together.
                        toFormer.Position = Former.Position;
                        copied = copied + r;
                    }
                    r = (int)Former.Length - copied;
                    r = Former.Read(b, 0, r);
                    Former.Flush();
                    toFormer.Write(b, 0, r);
                    toFormer.Flush();
                }
                else
                {
                    //文件不大于设定的大小，一次复制
                    byte[] b = new byte[Former.Length];
                    Former.Read(b, 0, (int)Former.Length);
                    Former.Flush();
                    toFormer.Write(b, 0, (int)Former.Length);
                    toFormer.Flush();
                }
                Former.Close();
                toFormer.Close();
                fin.Close();
                return true;
            }
            catch
            {
                return false;
            }

        }

        /// <summary>
        /// 给定一个文件夹，获取文件中所有文件
        /// </summary>
        /// <param name="folderPath"></param>
        /// <returns></returns>
        public static string[] getFolderFiles(string folderPath)
        {
            // A missing folder is created, so the result is an empty array rather than an
            // exception; a folder that can't be created also gives an empty array. Only files
            // directly in the folder are listed.
            if (!BulidDir(folderPath)) return new string[]{};
            return System.IO.Directory.GetFiles(folderPath);
        }

        #region 迭代读取全部文件
        /// <summary>
        /// 递归遍历获取指定路径下的所有文件
        /// </summary>
        /// <param name="path">起始路径</param>
        /// <param name="all_path">是否返回完整路径，否则返回项目相对路径</param>
        /// <returns></returns>
        public static List<string> getFileList(string path, bool all_path=false)
        {
            List<string> fileList = new List<string>();
            // Both calls fill one shared list, and a missing start path gives an empty list.
            whileDir(path, fileList, all_path);
            return fileList;
        }
        /// <summary>
        /// 将filePath下文件名加入fileList
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="fileList"></param>
        private static void whileDir(string filePath, List<string> fileList, bool all_path = false)
        {
            if (!Directory.Exists(filePath))
                return;

            // Subfolders are walked before the folder's own files, so "a\\b\\y.png" is listed
            // before "a\\x.png".
            string[] kid = Directory.GetDirectories(filePath);

            foreach (string kidPath in kid)
            {
                whileDir(kidPath, fileList, all_path);
            }
            string[] file = Directory.GetFiles(filePath);
            foreach (string f in file)
            {
                if (all_path)
                {
                    // Full paths keep whatever separators Directory.GetFiles returned.
                    fileList.Add(f);
                }
                else
                {
                    // Paths outside the project root are returned as full paths, because Replace
                    // finds nothing to remove. Mono lists with '/', the code's paths use a backslash.
                    fileList.Add(f.Replace('/', '\\').Replace(TempVar.ProjectPath.Replace('/', '\\') + "\\", ""));
                }
            }
        }
        #endregion

        /// <summary>
        /// 获取迭代方法，当文件已存在的时候，返回新名
        /// </summary>
        /// <param name="oldPath"></param>
        /// <returns></returns>
        public static string getNewNamePath(string oldPath)
        {
            // An unused path is returned as is. Otherwise "_1", "_2" and so on are put before the
            // extension until a free name is found, so "C:\\x\\a.png" becomes "C:\\x\\a_1.png", or
            // "a_2.png" if that exists too. Only files are checked, not folders of the same name.
            if (!File.Exists(oldPath)) return oldPath;
            int count = 1;
            string t_filepath1 = getFilePath(oldPath) + "\\" + getFileNameEx(oldPath);
            string t_filepath1_type = "." + getEndFile(oldPath);

            while (true)
            {
                string newPath = t_filepath1 + "_" + count + t_filepath1_type;
                if (!File.Exists(newPath))
                {
                    return newPath;
                }
                count++;
            }
        }

        /// <summary>
        /// 获取xxx\xxx\xxx的xxx值
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static string getLastFolderName(string filePath)
        {
            // The part after the last backslash is returned, so a trailing backslash gives "" and
            // a string without a backslash comes back whole.
            string[] temp = filePath.Split('\\');
            return temp[temp.Length - 1];
        }

        /// <summary>
        /// 复制文件夹下所有内容
        /// </summary>
        /// <param name="srcdir"></param>
        /// <param name="desdir"></param>
        public static void CopyDirectory(string srcdir, string desdir)
        {
            // The source folder itself is recreated inside desdir, so copying "C:\\a\\Res" to
            // either "D:\\out" or "D:\\out\\" fills "D:\\out\\Res". The trailing-backslash check
            // below avoids a doubled separator.
            string folderName = srcdir.Substring(srcdir.LastIndexOf("\\") + 1);

            string desfolderdir = desdir + "\\" + folderName;

            if (desdir.LastIndexOf("\\") == (desdir.Length - 1))
            {
                desfolderdir = desdir + folderName;
            }
            string[] filenames = Directory.GetFileSystemEntries(srcdir);

            Directory.CreateDirectory(desfolderdir);

            foreach (string file in filenames)
            {
                if (Directory.Exists(file))
                {
                    string currentdir = desfolderdir + "\\" + file.Substring(file.LastIndexOf("\\") + 1);
                    if (!Directory.Exists(currentdir))
                    {
                        Directory.CreateDirectory(currentdir);
                    }

                    // desfolderdir is passed as the new destination, so each subfolder is nested
                    // there under its own name.
                    CopyDirectory(file, desfolderdir);
                }

                else
                {
                    string srcfileName = file.Substring(file.LastIndexOf("\\") + 1);

                    srcfileName = desfolderdir + "\\" + srcfileName;


                    if (!Directory.Exists(desfolderdir))
                    {
                        Directory.CreateDirectory(desfolderdir);
                    }

                    // File.Copy is called without overwrite, so an existing target file throws.
                    // Nothing in this method catches exceptions, so they reach the caller.
                    File.Copy(file, srcfileName);
                }


            }
        }

        /// <summary>
        /// For files, the copy happens first and the source is deleted only afterwards. If
        /// CopyFile returns false, the source is kept and false is returned.
        /// </summary>
        public static bool Rename(string srcdir, string desdir)
        {
            if(!File.Exists(desdir)&&File.Exists(srcdir))
            {
                if (!CopyFile(srcdir, desdir)) return false;
                File.Delete(srcdir);
                return true;
            }
            else if(!Directory.Exists(desdir)&&Directory.Exists(srcdir))
            {
                // Folders are moved by DirectoryInfo.MoveTo rather than copied, and any exception
                // here reaches the caller. Any case that fits neither branch, such as an occupied
                // target or a missing source, returns false.
                DirectoryInfo dir = new DirectoryInfo(srcdir);
                dir.MoveTo(desdir);
                return true;
            }
            return false;
        }

        /// <summary>
        /// 将简易路径名转为大写
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static string FileNameToUpper(string t_FileName)
        {
            #region 转换大写
            // Only lowercase keywords are matched, and within each group the first keyword found
            // in this if-else order decides which folder name is capitalised. For example,
            // "graphics/ui/btn.png" becomes "Graphics\\UI\\btn.png".
            if (t_FileName.Contains("audio"))
            {
                if (t_FileName.Contains("bgm")) t_FileName = t_FileName.Replace("audio", "Audio").Replace("bgm", "BGM");
                else if (t_FileName.Contains("bgs")) t_FileName = t_FileName.Replace("audio", "Audio").Replace("bgs", "BGS");
                else if (t_FileName.Contains("se")) t_FileName = t_FileName.Replace("audio", "Audio").Replace("se", "SE");
                else if (t_FileName.Contains("voice")) t_FileName = t_FileName.Replace("audio", "Audio").Replace("voice", "Voice");
            }
            if (t_FileName.Contains("graphics"))
            {
                if (t_FileName.Contains("background")) t_FileName = t_FileName.Replace("graphics", "Graphics").Replace("background", "Background");
                else if (t_FileName.Contains("button")) t_FileName = t_FileName.Replace("graphics", "Graphics").Replace("button", "Button");
                else if (t_FileName.Contains("face")) t_FileName = t_FileName.Replace("graphics", "Graphics").Replace("face", "Face");
                else if (t_FileName.Contains("half")) t_FileName = t_FileName.Replace("graphics", "Graphics").Replace("half", "Half");
                else if (t_FileName.Contains("mood")) t_FileName = t_FileName.Replace("graphics", "Graphics").Replace("mood", "Mood");
                else if (t_FileName.Contains("oafs")) t_FileName = t_FileName.Replace("graphics", "Graphics").Replace("oafs", "Oafs");
                else if (t_FileName.Contains("other")) t_FileName = t_FileName.Replace("graphics", "Graphics").Replace("other", "Other");
                else if (t_FileName.Contains("system")) t_FileName = t_FileName.Replace("graphics", "Graphics").Replace("system", "System");
                else if (t_FileName.Contains("transitions")) t_FileName = t_FileName.Replace("graphics", "Graphics").Replace("transitions", "Transitions");
                else if (t_FileName.Contains("ui")) t_FileName = t_FileName.Replace("graphics", "Graphics").Replace("ui", "UI");
            }
            #endregion
            // Separators are converted last, so input using either '/' or '\\' ends with
            // backslashes.
            t_FileName = t_FileName.Replace("/", "\\");
            return t_FileName;
        }
    }
}
