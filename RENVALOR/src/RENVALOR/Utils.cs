using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace RENVALOR
{
    /// <summary>
    /// Web and hash helpers of the tasks and the editor. The requests return null on any failure.
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// Sends data as a form body (POST) and returns the reply.
        /// </summary>
        public static byte[] PutUrl(string url, byte[] data)
        {
            return request(url, data);
        }

        public static byte[] FetchUrlRaw(string url)
        {
            return request(url, null);
        }

        public static string FetchUrl(string url)
        {
            byte[] data = request(url, null);
            return data == null ? null : Encoding.UTF8.GetString(data);
        }

        /// <summary>
        /// The reply's JSON object as a Hashtable of strings (null when the request or the JSON fails).
        /// </summary>
        public static Hashtable FetchUrlAsHash(string url)
        {
            string json = FetchUrl(url);
            if (json == null)
                return null;
            try
            {
                Hashtable hash = new Hashtable();
                foreach (JProperty item in JObject.Parse(json).Properties())
                    hash[item.Name] = item.Value.ToString();
                return hash;
            }
            catch (JsonException)
            {
                return null;
            }
        }

        // GET when body is null, else POST of the form body; a leading UTF-8 BOM is dropped, as the
        // editor's own requests do.
        private static byte[] request(string url, byte[] body)
        {
            try
            {
                WebClient client = new WebClient();
                client.Credentials = CredentialCache.DefaultCredentials;
                byte[] data;
                if (body == null)
                    data = client.DownloadData(url);
                else
                {
                    client.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
                    data = client.UploadData(url, "POST", body);
                }
                if (data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF)
                {
                    byte[] newData = new byte[data.Length - 3];
                    Array.Copy(data, 3, newData, 0, newData.Length);
                    return newData;
                }
                return data;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Lowercase hex MD5 of a file, null when it can't be read.
        /// </summary>
        public static string MD5(string filePath)
        {
            try
            {
                using (FileStream file = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                    return hex(new MD5CryptoServiceProvider().ComputeHash(file), "x2");
            }
            catch
            {
                return null;
            }
        }

        public static string MD5(byte[] data)
        {
            return hex(new MD5CryptoServiceProvider().ComputeHash(data), "x2");
        }

        public static string MD5FromString(string str)
        {
            return MD5(Encoding.UTF8.GetBytes(str));
        }

        public static long FileSize(string filePath)
        {
            return new FileInfo(filePath).Length;
        }

        /// <summary>
        /// UTF-8 bytes as uppercase hex ("a中" gives "61E4B8AD"), the form the interfaces take names in.
        /// </summary>
        public static string HexEncode(string str)
        {
            return hex(Encoding.UTF8.GetBytes(str), "X2");
        }

        public static string SetStringToBase64(this string content)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(content));
        }

        /// <summary>
        /// The "key=value" pairs of a query sorted by key (ordinal), joined with '&amp;': the form a request is signed in.
        /// </summary>
        public static string GetSortString(string query)
        {
            List<string> pairs = new List<string>(query.Split('&'));
            pairs.Sort((a, b) => string.CompareOrdinal(a.Split('=')[0], b.Split('=')[0]));
            return string.Join("&", pairs);
        }

        /// <summary>
        /// A "key=value&amp;..." body as the JSON object the interfaces take, with "r" = the first ten
        /// characters of md5(ts), as the editor's WebClass.GetPutAction adds to its own.
        /// </summary>
        public static string InterfaceStringToJson(string query, string ts)
        {
            JObject json = new JObject();
            foreach (string pair in query.Split('&'))
            {
                int i = pair.IndexOf('=');
                if (i > 0)
                    json[pair.Substring(0, i)] = pair.Substring(i + 1);
            }
            json["r"] = MD5FromString(ts).Substring(0, 10);
            return json.ToString(Formatting.None);
        }

        private static string hex(byte[] bytes, string format)
        {
            StringBuilder sb = new StringBuilder();
            foreach (byte b in bytes)
                sb.Append(b.ToString(format));
            return sb.ToString();
        }
    }
}
