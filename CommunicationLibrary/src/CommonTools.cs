using System;
using System.Collections;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CommunicationLibrary
{

    /// <summary>
    /// 类名：CommonTools
    /// 类描述：通用工具类
    /// 功能：
    /// 核心类，支持解析json字符串
    /// </summary>
    /// <remarks>
    /// 功能描述：
    /// 1.HTTP请求和普通TCP协议请求：json转换成Hash
    /// </remarks>
    public class CommonTools
    {
        #region JSON To Hash   

		/// <summary>
		/// The json to hash.
		/// </summary>
		/// <param name="json">Json.</param>
		public static Hashtable JsonToHash(string json)
        {
            // Empty or null input returns an empty table, never null; parse failures also fall
            // through to this same empty or partly filled table.
            Hashtable ht = new Hashtable();
            if (json == null || json == "") return ht;
            try
            {
                // if a package jammed, it might contained several objects in one package.(some character's refer to those object).
                // so we must cut it into an integrated object to match json's standard.
				int tail = json.LastIndexOf(StringTable.Decoder.GetString(0));
                // When the last closing token is not the final character, trailing bytes from a
                // jammed package are cut off so only text up to that token is parsed; if the token
                // is absent, tail is -1 and the string becomes empty.
                if (tail != json.Length - 1)
                {
                    json = json.Substring(0, tail + 1);
                }
                // Only a top-level object or array is mapped; any other token type leaves the
                // table empty.
                var jsonObj = JsonConvert.DeserializeObject(json);
                if (jsonObj is JObject)
                {
                    JObject jsonObject = (JObject) jsonObj;
                    if (jsonObject == null) return ht;
                    foreach (var o in jsonObject.AsJEnumerable())
                    {
                        var jp = (JProperty) o;
                        // Values stay as JToken instances, so callers must convert them; a
                        // repeated name keeps the last value.
                        ht[jp.Name] = jp.Value;
                    }
                }
                else if (jsonObj is JArray)
                {
                    JArray jsonArray = (JArray) jsonObj;
                    // An empty array yields an empty table.
                    if (jsonArray != null && (jsonArray.Count > 0))
                    {
                        int count = 0;
                        foreach (var o in jsonArray)
                        {
                            // Array elements that are not objects are skipped and do not advance
                            // the counter.
                            if (o is JObject)
                            {
                                JObject sonObj = (JObject) o;
                                Hashtable sonHt = new Hashtable();
                                // This return ends the whole method, dropping any elements after
                                // this one.
                                if (sonObj == null) return ht;
                                foreach (var jToken in sonObj.AsJEnumerable())
                                {
                                    var jp = (JProperty) jToken;
                                    sonHt[jp.Name] = jp.Value;
                                }
							// Elements carrying the key field are stored under that field's value
							// converted to a string.
							if (sonHt.ContainsKey(StringTable.Decoder.GetString(6)))
                                {
							ht[sonHt[StringTable.Decoder.GetString(6)].ToString()] = sonHt;
                                }
                                else
                                {
                                    // Elements without the key field get sequential string keys
                                    // "0", "1", ... counted only over such elements; a keyed
                                    // element can overwrite an earlier one with an equal key
                                    // object.
                                    ht[count.ToString()] = sonHt;
                                    count++;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
			// Errors are only written to the console; the caller gets whatever was filled in
			// before the failure.
			Console.WriteLine(StringTable.Decoder.GetString(14) + json + StringTable.Decoder.GetString(50) + ex.Message);
            }
            return ht;
        }

        #endregion

        #region MD5 Encrypt

		/// <summary>
		/// The MD5 encrypt.
		/// </summary>
		/// <returns>The MD5 encrypt.</returns>
		/// <param name="strText">String text.</param>
		public static string MD5Encrypt(string strText)
        {
            // Text is encoded as UTF-8, the encoding the signed packets are sent in.
            MD5 md5 = new MD5CryptoServiceProvider();
                //把字符串放到byte数组中  
                var dev = md5.ComputeHash(Encoding.UTF8.GetBytes(strText));
                //byte转换为字符串  
                StringBuilder builder = new StringBuilder();
                // Each of the 16 digest bytes is formatted with the same format string, so the
                // result length depends on that format.
                foreach (var devByte in dev)
                {
				builder.Append(devByte.ToString(StringTable.Decoder.GetString(56)));
                }
                return builder.ToString();
        }
        /// <summary>
        /// Md5加密 byte[]
        /// </summary>
        public static string MD5Encrypt(byte[] bytes)
        {
            // Any failure, including a null array, returns null instead of throwing, unlike the
            // string overload.
            try
            {
                MemoryStream ms = new MemoryStream(bytes);
                MD5 md5 = new MD5CryptoServiceProvider();
                byte[] retVal = md5.ComputeHash(ms);
                //close the stream 
                ms.Close();
                //new StringBuilder -> this class is in the namespace ->using System.Text
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < retVal.Length; i++)
                    sb.Append(retVal[i].ToString(StringTable.Decoder.GetString(56)));
                return sb.ToString();
            }
            catch (Exception)
            {
                return null;
            }
        }
        #endregion

		/// <summary>
		/// Packs little-endian: 0x12345678 gives {0x78, 0x56, 0x34, 0x12}; -1 gives four 0xFF
		/// bytes.
		/// </summary>
		public static byte[] ConvertIntToByteArray(int m)
        {
            byte[] arry = new byte[4];
            arry[0] = (byte) (m & 0x000000FF);
            arry[1] = (byte) ((m & 0x0000FF00) >> 8);
            arry[2] = (byte) ((m & 0x00FF0000) >> 16);
            // Masking after the shift drops the sign bits that an arithmetic shift of a negative
            // value brings in.
            arry[3] = (byte) ((m >> 24) & 0xFF);
            return arry;
        }

        #region Real Time

		/// <summary>
		/// The get time stamp.
		/// </summary>
		/// <returns>The time stamp.</returns>
		public static string GetTimeStamp()
        {
            // Seconds since the Unix epoch in UTC, rounded to the nearest second by
            // Convert.ToInt64, returned as a decimal string.
            return Convert.ToInt64((DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds).ToString();
        }

        #endregion

		/// <summary>
		/// The write communication log.
		/// </summary>
		/// <param name="msg">Message.</param>
		public static void WriteCommunicationLog(string msg)
        {
        }

        #region IP advoid injection

		/// <summary>
		/// The validate input str I.
		/// </summary>
		/// <returns>The validate input str I.</returns>
		/// <param name="str">String.</param>
		public static bool ValidateInputStrISIP(string str)
        {

            // Null or empty input is rejected before splitting.
            if (string.IsNullOrEmpty(str))
            {
                return false;
            }

            // Exactly four dot-separated parts are required; "1.2.3" and "1.2.3.4.5" fail.
            string[] IPArray = str.Split('.');
            if (IPArray == null || IPArray.Length != 4)
            {
                return false;
            }
            else
            {
                try
                {
                    int rst;
                    // int.TryParse accepts signs and surrounding spaces, so " 1" or "+1" pass this
                    // check.
                    if (!int.TryParse(IPArray[0], out rst) || !int.TryParse(IPArray[1], out rst) || !int.TryParse(IPArray[2], out rst) || !int.TryParse(IPArray[3], out rst))
                    {
                        return false;
                    }
                    else
                    {
                        int num0 = int.Parse(IPArray[0]);
                        int num1 = int.Parse(IPArray[1]);
                        int num2 = int.Parse(IPArray[2]);
                        int num3 = int.Parse(IPArray[3]);
                        if (num0 < 0 || num0 > 255 || num1 < 0 || num1 > 255 || num2 < 0 || num2 > 255 || num3 < 0 || num3 > 255)
                        {
                            return false;
                        }
                        else
                        {
                            return true;
                        }

                    }
                }
                catch
                {
                    return false;
                }
            }
        }

        #endregion
    }
}
