using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;

namespace RENVALOR.OSS
{
    /// <summary>
    /// Small object-store client. The web server signs every request (its sign interfaces hand out bucket,
    /// object, sign and date), so no key is held here. Objects are addressed path style,
    /// http://{OSS_HOST}/{bucket}/{object}, with the headers Date and Authorization as the server gave them;
    /// the store's ETag (hex MD5 of the object) comes back in GetObjectInfos.MD5.
    /// </summary>
    public static class MiniOSS
    {
        public static string URL = "";                          //商城资源地址（o_load_url.php 的 orange_goods_url）
        public static string OSS_HOST = "";     //可带端口和路径前缀；由服务器的 o_load_url.php 给出
        public static List<string> OSS_LIST = new List<string>();
        public static int NOW_OSS = 0;
        public static string API_BASE_URL = "";                 //签名接口地址（AsyncTaskManager.InitFromMainHandle 设定）

        private const int BLOCK_SIZE = 64 * 1024;

        public delegate void DownloadProgressNotify(int iBlockIndex, long iCurrValue, long iMaxValue, byte[] szBuffer);

        public delegate void UploadProgressNotify(long iCurrValue, long iMaxValue);

        /// <summary>
        /// Asked before each block; true stops the transfer, which then counts as failed.
        /// </summary>
        public delegate bool BreakCheck();

        public class GetObjectInfos
        {
            public string MD5;
        }

        public static bool put_object(string bucket, string obj, string filePath, string sign, string date, UploadProgressNotify progress = null, BreakCheck breakCheck = null)
        {
            try
            {
                using (FileStream file = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                    return put(objectUrl(bucket, obj), file, sign, date, progress, breakCheck) != null;
            }
            catch
            {
                return false;
            }
        }

        /// <param name="userData">taken for the callers' form (they pass null); not used</param>
        public static bool put_object(string bucket, string obj, byte[] data, string sign, string date, UploadProgressNotify progress = null, BreakCheck breakCheck = null, object userData = null)
        {
            return put(objectUrl(bucket, obj), new MemoryStream(data), sign, date, progress, breakCheck) != null;
        }

        /// <summary>
        /// The cover image goes to the UPYUN store, addressed the same way ({bucket}{path} on OSS_HOST);
        /// ret gets the store's reply.
        /// </summary>
        public static bool put_objectToUPYUN(string bucket, string path, string filePath, string sign, string date, ref string ret)
        {
            try
            {
                using (FileStream file = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                    ret = put(objectUrl(bucket, path.TrimStart('/')), file, sign, date, null, null);
                return ret != null;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Streams the object to notify block by block (each buffer holds just that block); null on failure.
        /// </summary>
        /// <param name="userData">taken for the callers' form (they pass null); not used</param>
        public static GetObjectInfos get_object(string bucket, string obj, string sign, string date, DownloadProgressNotify notify, BreakCheck breakCheck, object userData = null)
        {
            try
            {
                HttpWebRequest req = request(objectUrl(bucket, obj), "GET", sign, date);
                using (HttpWebResponse resp = (HttpWebResponse)req.GetResponse())
                using (Stream s = resp.GetResponseStream())
                {
                    byte[] buf = new byte[BLOCK_SIZE];
                    long cur = 0;
                    int block = 0;
                    int n;
                    while ((n = s.Read(buf, 0, buf.Length)) > 0)
                    {
                        if (breakCheck != null && breakCheck())
                            return null;
                        cur += n;
                        byte[] part = new byte[n];
                        Array.Copy(buf, part, n);
                        if (notify != null)
                            notify(block++, cur, resp.ContentLength, part);
                    }
                    GetObjectInfos info = new GetObjectInfos();
                    info.MD5 = (resp.Headers["ETag"] ?? "").Trim('"');
                    return info;
                }
            }
            catch
            {
                return null;
            }
        }

        // PUT of the whole stream in blocks; the reply's text, or null when the store refuses it or
        // breakCheck stops it.
        private static string put(string url, Stream body, string sign, string date, UploadProgressNotify progress, BreakCheck breakCheck)
        {
            try
            {
                HttpWebRequest req = request(url, "PUT", sign, date);
                req.ContentLength = body.Length;
                req.AllowWriteStreamBuffering = false;
                using (Stream s = req.GetRequestStream())
                {
                    byte[] buf = new byte[BLOCK_SIZE];
                    long cur = 0;
                    int n;
                    while ((n = body.Read(buf, 0, buf.Length)) > 0)
                    {
                        if (breakCheck != null && breakCheck())
                        {
                            req.Abort();
                            return null;
                        }
                        s.Write(buf, 0, n);
                        cur += n;
                        if (progress != null)
                            progress(cur, body.Length);
                    }
                }
                using (WebResponse resp = req.GetResponse())
                using (StreamReader reader = new StreamReader(resp.GetResponseStream()))
                    return reader.ReadToEnd();
            }
            catch
            {
                return null;
            }
        }

        private static string objectUrl(string bucket, string obj)
        {
            return "http://" + OSS_HOST + "/" + bucket + "/" + obj;
        }

        private static HttpWebRequest request(string url, string method, string sign, string date)
        {
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
            req.Method = method;
            // Date is a restricted header: it is set through the property, which writes it back in the
            // same RFC 1123 form the server hands out.
            req.Date = DateTime.Parse(date, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal);
            req.Headers["Authorization"] = sign;
            return req;
        }
    }
}
