/*
 * Static HTTP helpers for the WebClass partial: they build request URLs from configured base
 * addresses, fetch or post with WebClient and HttpWebRequest, and turn JSON replies into
 * Hashtables of JToken values that AllHashToString converts to strings. ReadUrl has to run first,
 * because BASE_URL, BASE_CG_URL and the TempVar addresses start empty or come from the config
 * file, and the URL builders concatenate onto them. Update handling runs getUpdatePack, then
 * getMaxVer and VersionCompare, then downLoadUpdate, which reads each package header with
 * getOUPData. Error and feedback reports are built as XML, hex-encoded with StrToHex and sent as
 * query strings. Signed cloud URLs sort their parameters and hash them in GetSignMd5.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.IO;
using System.Runtime.InteropServices;
using MelvoBex.Dialog._11;
using System.Text;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Net;
using System.Xml;
using MelvoBex.Dialog;
using DataStructure;
using ThreadMode;
using System.Windows.Forms;

using System.Linq;
using System.Globalization;
using MelvoBex.Source.Dialog._16.View.Controller;


using SearchOption = System.IO.SearchOption;


namespace MelvoBex.Root
{
    public partial class WebClass
    {

        /// <summary>
        /// Win32 ShellExecute hands the path to the shell, so with the "open" verb a URL goes to
        /// the default browser and a file to its associated program.
        /// </summary>
        [DllImport("shell32.dll", EntryPoint = "ShellExecute")]
        private static extern IntPtr ShellExecute(IntPtr hwnd, string lpOperation, string lpFile, string lpParameters, string lpDirectory, ShowCommands nShowCmd);
        /// <summary>
        /// Mirrors the Win32 show-window values, and several names share a number. SW_SHOWNORMAL
        /// and SW_NORMAL are both 1, and SW_FORCEMINIMIZE and SW_MAX are both 11, so turning a
        /// number back into a name gives one of the aliases.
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
        };
        /// <summary>
        /// Opens the path at normal window size with handle as owner. The IntPtr result is dropped,
        /// so a failure to open is not reported to the caller.
        /// </summary>
        public static void openNetwork(String path, IntPtr handle)
        {

            ShellExecute(handle, "open", path, null, null, ShowCommands.SW_SHOWNORMAL);
        }
        // logphp 记录调用情况
        public static void GetLogPhp(int index)
        {
            // Sends the button index to the log endpoint without waiting for a result. Each
            // optional field (uid, username, guid, version, name) falls back to an empty string
            // when TempVar.uInfo or TempVar.Pdata is null, so the call also works before login or
            // with no project loaded.
            RENVALOR.AsyncTask.AsyncFetchurlTask at = new RENVALOR.AsyncTask.AsyncFetchurlTask();
            at.load(getBaseUrl() + "oweb_log.php?token=&op=1003&mac=" + PcClass.getMACmsg() + "&tv=" + ProjectClass.ToolVersion + "&btn=" + index + "&uid=" + (TempVar.uInfo == null ? "" : "" + TempVar.uInfo.UID) + "&username=" + (TempVar.uInfo == null ? "" : TempVar.uInfo.UserName) + "&guid=" + (TempVar.Pdata == null ? "" : TempVar.Pdata.ProjectHard.ID) + "&version=" + (TempVar.Pdata == null ? "" : "" + TempVar.Pdata.ProjectHard.Version) + "&name=" + (TempVar.Pdata == null ? "" : TempVar.Pdata.Story_tree.ProjectName ?? ""), false, false, "");
        }

        /// <summary>
        /// Returns the downloaded body as bytes with the three-byte prefix tested below removed.
        /// Any download error returns null, so callers must check for it.
        /// </summary>
        public static byte[] requestURLByte(String URL)
        {
            try
            {
                WebClient wb = new WebClient();
                // DefaultCredentials supplies the current Windows logon if the server challenges
                // for authentication.
                wb.Credentials = CredentialCache.DefaultCredentials;

                byte[] getBytes = wb.DownloadData(URL);
                // A 10-byte body starting 239, 187, 191 comes back as the 7 bytes copied from
                // offset 3. A body shorter than 3 bytes skips the test and is returned unchanged.
                if (getBytes.Length >= 3 && getBytes[0] == 239 && getBytes[1] == 187 && getBytes[2] == 191)
                {
                    byte[] return_bytes = new byte[getBytes.Length - 3];
                    System.Array.Copy(getBytes, 3, return_bytes, 0, return_bytes.Length);
                    return return_bytes;
                }
                else
                {
                    return getBytes;
                }
            }
            catch { return null; }
        }

        /// <summary>
        /// Does the same download and prefix stripping as requestURLByte and then decodes the bytes
        /// as UTF-8. Any exception returns "" instead of null, which jsonToHash turns into an empty
        /// table.
        /// </summary>
        public static String requestURL(String URL)
        {
            try
            {
                WebClient wb = new WebClient();
                wb.Credentials = CredentialCache.DefaultCredentials;

                byte[] getBytes = wb.DownloadData(URL);
                if (getBytes.Length >= 3 && getBytes[0] == 239 && getBytes[1] == 187 && getBytes[2] == 191)
                {
                    byte[] return_bytes = new byte[getBytes.Length - 3];
                    System.Array.Copy(getBytes, 3, return_bytes, 0, return_bytes.Length);
                    return Encoding.UTF8.GetString(return_bytes);
                }
                else
                {
                    return Encoding.UTF8.GetString(getBytes);
                }
            }
            catch { return ""; }

        }

        /// <summary>
        /// Set only by ReadUrl. Until then getBaseUrl returns "", and every endpoint built on it
        /// lacks a host.
        /// </summary>
        public static String BASE_URL = "";
        public static String BASE_URL_TEXT = "http://studio.test.avgtool.example/api/";
        public static String BASE_CG_URL = "";
        public static Boolean isDebug = false;
        public static String getBaseUrl()
        {
            return BASE_URL;
        }
        // 版本更正 更新版本是否存在 或者更新
        public static String IsNeedUpdate()
        {
            // Returns the redirect endpoint's reply decoded as UTF-8, fetched through
            // FileClass.DownFile with 1000 as its second argument. On an exception it returns the
            // current ToolVersion, so a caller comparing the result with ToolVersion sees no
            // difference when the server can't be reached.
            try
            {
                byte[] getBytes = FileClass.DownFile("http://studio.avgtool.example/redirect.php?t=30", 1000);
                return Encoding.UTF8.GetString(getBytes);
            }
            catch
            {
                return ProjectClass.ToolVersion;
            }
        }

        public static float GetVip()
        {
            // With no logged-in user, nothing is queried and the result is 0.
            if (TempVar.uInfo == null) return 0;
            try
            {
                // Multiplies the "vip" field by TempVar.rate; for example, vip "3" with a rate of
                // 0.5 gives 1.5. A missing field converts to 0 through Convert.ToInt32(null), and
                // a non-numeric one throws, so the catch returns 0.
                Hashtable hashRate = AllHashToString(jsonToHash(requestURL(getBaseUrl() + "oapi_query_infos.php?sessionid=" + TempVar.uInfo.SessionId + "&qid=0")));
                return (float)(Convert.ToInt32(hashRate["vip"]) * TempVar.rate);
            }
            catch { return 0; }
        }

        public static void JumpTo6RWeb(int id, IntPtr handle, string other = "")
        {
            // id selects the redirect target through t, and other goes into uid as given, so the
            // default sends an empty uid.
            openNetwork(BASE_CG_URL + "redirect.php?t=" + id + "&uid=" + other, handle);
        }

        public static String SignIn(String UserName, String PassWord)
        {
            // User name and password travel as uppercase UTF-8 hex from StrToHex, so "ab" is sent
            // as 6162 and non-ASCII text needs no URL escaping. The raw server reply is returned,
            // or "" when the request fails.
            return requestURL(getBaseUrl() + "o_login.php?username=" + StrToHex(UserName) + "&password=" + StrToHex(PassWord) + "&cv=" + ProjectClass.ToolVersion);
        }

        /// <summary>
        /// Only builds the address; the caller fetches it.
        /// </summary>
        public static String GetSignPicString()
        {
            return getBaseUrl() + "o_login_pic.php";
        }

        public static String GetADString()
        {
            return getBaseUrl() + "o_login_ad.php";
        }

        public static Boolean sessionNext(String sessionid)
        {


            return false;
        }

        public static String[] FileSignature(DataStructure.UserInfo ui, String File, String Php, int type = 1)
        {
            return new String[0];
        }

        // sessionId 
        public static String[] downFileSignature(string sessionId, string file, int type = 1)
        {
            return new String[0];
        }

        public static string PostRequestUrl(Hashtable message, string URL, WebClient wb, string File)
        {

            try
            {
                // Sends two requests through the caller's WebClient. First the joined parameters
                // go as a raw POST body whose response is discarded, then File goes as a multipart
                // upload whose response is decoded as UTF-8 and returned.
                WebClient myWebClient = wb;
                NameValueCollection nvc = new NameValueCollection();
                string Parameters = "";
                foreach (DictionaryEntry ht in message)
                {
                    Parameters += ht.Key.ToString() + "=" + ht.Value.ToString() + "&";
                }
                // Removes the trailing "&". message must hold at least one entry: with none,
                // Substring(0, -1) throws and the catch rethrows it wrapped.
                Parameters = Parameters.Substring(0, Parameters.Length - 1);
                Byte[] postData = Encoding.UTF8.GetBytes(Parameters);
                myWebClient.UploadData(URL, "POST", postData);
                //调用UploadFile方法向服务器提交数据 
                Byte[] responseData = myWebClient.UploadFile(URL, "POST", File);
                return Encoding.UTF8.GetString(responseData);

            }
            catch (Exception ex1)
            {
                // Every failure is rethrown with the original as InnerException, so callers must
                // catch, and the outer message adds no detail.
                throw new Exception("出错啦！", ex1);
            }
        }
        public static string PostUpFile(System.Collections.Hashtable message, string URL)
        {
            // Pairs are joined with "&" only between them, so an empty table posts an empty body.
            // Keys and values are written without URL-encoding.
            string Parameters = "";
            foreach (DictionaryEntry ht in message)
            {
                Parameters += (Parameters == "" ? "" : "&") + ht.Key.ToString() + "=" + ht.Value.ToString();
            }

            byte[] postData = Encoding.GetEncoding("UTF-8").GetBytes(Parameters);
            HttpWebRequest myHttpWebRequest = (HttpWebRequest)WebRequest.Create(URL);

            myHttpWebRequest.Referer = "storage.grandcloud.cn";
            myHttpWebRequest.Credentials = CredentialCache.DefaultCredentials;

            // The body is the plain joined string even though the content type is
            // multipart/form-data.
            myHttpWebRequest.ContentType = "multipart/form-data";
            myHttpWebRequest.Headers["content"] = "text/html; charset=UTF-8";     //重点内容
            myHttpWebRequest.Method = "POST";
            // Timeout is in milliseconds: 300000 gives five minutes, and it applies to
            // GetRequestStream and GetResponse.
            myHttpWebRequest.Timeout = 300000;

            System.IO.Stream newStream = myHttpWebRequest.GetRequestStream();
            newStream.Write(postData, 0, postData.Length);
            newStream.Close();


            // A non-success HTTP status makes GetResponse throw WebException, which nothing here
            // catches, so it reaches the caller.
            HttpWebResponse myHttpWebResponse = (HttpWebResponse)myHttpWebRequest.GetResponse();

            // The reply is decoded with Encoding.Default, whereas the other readers here use
            // UTF-8.
            System.IO.StreamReader reader = new System.IO.StreamReader(myHttpWebResponse.GetResponseStream(), Encoding.Default);


            return reader.ReadToEnd();


        }

        /// <summary>
        /// parm must already be URL-encoded form text such as a=1&amp;b=2. It is posted verbatim as
        /// UTF-8, the reply is decoded as UTF-8, and exceptions propagate to the caller.
        /// </summary>
        public static string PostFormPHP(string baseurl, string parm)
        {
            byte[] postData = Encoding.UTF8.GetBytes(parm);
            string url = baseurl;
            WebClient wc = new WebClient();
            wc.Headers.Add("Content-Type", "application/x-www-form-urlencoded");
            byte[] responseData = wc.UploadData(url, "POST", postData);
            string result = Encoding.UTF8.GetString(responseData);
            return result;
        }

        public static string StringToBase64(string tempString)
        {
            // Encoding.Default sets the bytes, so Base64 output for non-ASCII text depends on the
            // runtime's default encoding. ASCII input gives the same result anywhere; for example,
            // "ab" becomes "YWI=".
            byte[] data = System.Text.Encoding.Default.GetBytes(tempString);
            return Convert.ToBase64String(data);
        }


        /// <summary>
        /// Each UTF-8 byte becomes two uppercase hex digits, so "A" gives 41 and a three-byte
        /// character gives six digits. HexToStr reverses the conversion.
        /// </summary>
        public static string StrToHex(string str)
        {
            string returnStr = "";
            if (str == "") return "";
            Byte[] b = Encoding.UTF8.GetBytes(str);
            for (int i = 0; i < b.Length; i++)
            {
                returnStr += b[i].ToString("X2");
            }
            return returnStr;
        }
        /// <summary>
        /// Produces the same two-digit uppercase form as StrToHex, but for raw bytes. An empty
        /// array gives "".
        /// </summary>
        public static string BytsToHex(byte[] str)
        {
            string returnStr = "";

            for (int i = 0; i < str.Length; i++)
            {
                returnStr += str[i].ToString("X2");
            }
            return returnStr;
        }
        public static string HexToStr(string mHex)
        {
            // Reverses StrToHex: spaces are removed first, each two-digit pair becomes one byte,
            // and the bytes are decoded as UTF-8, so "41 42" gives "AB".
            mHex = mHex.Replace(" ", "");
            if (mHex.Length <= 0) return "";
            byte[] vBytes = new byte[mHex.Length / 2];
            // Input must have an even length, because for an odd length the last Substring(i, 2)
            // runs past the end and throws. A pair that isn't hex becomes byte 0.
            for (int i = 0; i < mHex.Length; i += 2)
                if (!byte.TryParse(mHex.Substring(i, 2), NumberStyles.HexNumber, null, out vBytes[i / 2]))
                    vBytes[i / 2] = 0;
            return Encoding.UTF8.GetString(vBytes);
        }

        /// <summary>
        /// '将JSON转化为网盘文件列表，并推入网盘文件表
        /// </summary>
        /// <param name="json"></param>
        public static void ParseJsonToNetDiskFileList(JToken json)
        {
            //如果在json中返回了网盘文件是否为0，就不对json进行解析
            if (json.Type == JTokenType.Null) { return; }
            // Any non-null token must be an array of objects; otherwise the casts throw.
            JArray jsonArray = (JArray)json;
            foreach (JToken jt in jsonArray)
            {
                JObject jitem = (JObject)jt;
                Hashtable ht = AllHashToString(jsonToHash(jitem));
                // The name arrives hex-encoded and is decoded with HexToStr, and size must parse
                // as an unsigned 64-bit number. Any right value other than "0" sets the last
                // FileItem flag, and a missing right also compares unequal to "0".
                FileItem fi = new FileItem(WebClass.HexToStr((String)ht["name"]), Convert.ToUInt64(ht["size"]), (String)ht["md5"], (String)ht["shared"], (String)ht["right"] != "0");
                TempVar.Files.AddToNetDiskList(fi);
            }
        }

        public static void upErrorMsg(Exception ex)
        {
            try
            {
                // Any exception while building the XML, hex-encoding or sending is swallowed by
                // the empty catch, so reporting does not throw into the caller.
                String AddedData = writeErrorXML(ex);
                String version = "1";
                String send_data = StrToHex(AddedData);
                String sign_data = version + ProjectClass.ToolVersion + send_data;
                // sign is FileClass's MD5 of version + ToolVersion + hex payload, the same three
                // values sent as sn, sv and ei. With version "1", ToolVersion "2.0" and payload
                // "3C", the hashed text is "12.03C".
                String up_url = "http://support.avgtool.example/report/bug?sn=" + version + "&sv=" + ProjectClass.ToolVersion + "&ei=" + send_data + "&rt=" + userTime() + "&sign=" + FileClass.GetMD5HashFromByte(Encoding.UTF8.GetBytes(sign_data));
                
                 WebClass.requestURL(up_url);
            }
            catch
            {

            }
        }

        public static Boolean upFeedBack(string title,string content,string qq,string tel)
        {
            // Sends to the same report endpoint as upErrorMsg but without a sign parameter. The
            // result is false only if an exception is raised inside the try, and requestURL
            // catches its own download errors.
            String xml = "";
            XmlDocument xmldoc = new XmlDocument();
            XmlDeclaration xmldecl;
            xmldecl = xmldoc.CreateXmlDeclaration("1.0", "utf-8", null);
            xmldoc.AppendChild(xmldecl);
            XmlElement xmlelem = xmldoc.CreateElement("", "root", "");
            xmldoc.AppendChild(xmlelem);
            // 创建节点 
            XmlNode root = xmldoc.SelectSingleNode("root");

            XmlElement xmle_title = xmldoc.CreateElement("", "title", "");
            xmle_title.InnerText = title;
            // The element is named contet, so anything reading this XML must use that exact name.
            XmlElement xmle_content = xmldoc.CreateElement("", "contet", "");
            xmle_content.InnerText = content;
            XmlElement xmle_qq = xmldoc.CreateElement("", "QQ", "");
            // The user name, or the not-logged-in text when nobody is signed in, is appended
            // straight after the contact value with no separator.
            xmle_qq.InnerText = qq + (TempVar.uInfo == null ? "未登录" : TempVar.uInfo.UserName);
            XmlElement xmle_tel = xmldoc.CreateElement("", "Tel", "");
            xmle_tel.InnerText = tel;

            root.AppendChild(xmle_title);
            root.AppendChild(xmle_content);
            root.AppendChild(xmle_qq);
            root.AppendChild(xmle_tel);

            xml = XmlToStr(xmldoc);
            string version = "1"; 
            try
            {
                requestURL("http://support.avgtool.example/report/bug?sn=" + version + "&sv=" + ProjectClass.ToolVersion + "&ei=" + StrToHex(xml) + "&rt=" + userTime());
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static string XmlToStr(XmlDocument xmldoc)
        {
            // Saves the whole document to memory and decodes it as UTF-8, which matches the utf-8
            // declaration both callers add. A MemoryStream returns the full requested length in
            // one Read.
            MemoryStream stream = new MemoryStream();
            xmldoc.Save(stream);
            byte[] updateXml = new byte[stream.Length];
            stream.Seek(0, SeekOrigin.Begin);
            stream.Read(updateXml, 0, updateXml.Length);
            stream.Close();
            return Encoding.UTF8.GetString(updateXml);
        }

        public static Int64 userTime()
        {
            // Returns the absolute number of whole seconds between TempVar.DateTime and now. For
            // example, 90.7 seconds elapsed gives 90, and a reference 5 seconds in the future
            // gives 5.
            DateTime dt = DateTime.Now;
            TimeSpan ts = dt - TempVar.DateTime;
            Int64 sec = (Int64)ts.TotalSeconds;
            if (sec < 0) sec *= -1;
            return sec;
        }

        public static String writeErrorXML(Exception error)
        {
            string xml = "";



            // Builds a message document with user, os, error-msg and example-msg elements,
            // followed by numbered stack-msg-N elements. Those are filled from the first five
            // stack-trace lines and then from the LogClass.GetLog() lines.
            XmlDocument xmldoc = new XmlDocument();
            XmlDeclaration xmldecl;
            xmldecl = xmldoc.CreateXmlDeclaration("1.0", "utf-8", null);
            xmldoc.AppendChild(xmldecl);
            XmlElement xmlelem = xmldoc.CreateElement("", "message", "");
            xmldoc.AppendChild(xmlelem);
            // 创建节点 
            XmlNode root = xmldoc.SelectSingleNode("message");

            XmlElement xmle_user = xmldoc.CreateElement("", "user", "");
            // Reading UserName throws when TempVar.uInfo is null, and the catch substitutes the
            // not-logged-in text.
            try
            {
                xmle_user.InnerText = TempVar.uInfo.UserName;
            }
            catch
            {
                xmle_user.InnerText = "未登录";
            }
            XmlElement xmle_os = xmldoc.CreateElement("", "os", "");
            xmle_os.InnerText = PcClass.getOSmsg();

            XmlElement xmle_error = xmldoc.CreateElement("", "error-msg", "");
            xmle_error.InnerText = error.Message;

            XmlElement xmle_code = xmldoc.CreateElement("", "example-msg", "");
            xmle_code.InnerText = error.Source;

            List<String> AllMsg = new List<string>();
            // error must have been thrown so that StackTrace is non-null; otherwise Split throws.
            // Each piece keeps any trailing "\r" from a CRLF line end.
            String[] Stack = error.StackTrace.Split('\n');
            if (Stack.Length > 5)
            {
                String[] newtrack = new String[5];
                for (int j = 0; j < 5; j++)
                {
                    newtrack[j] = Stack[j];
                }
                AllMsg.AddRange(newtrack);
            }
            else
                AllMsg.AddRange(Stack);

            AllMsg.AddRange(LogClass.GetLog());
            String[] AllStackTrack = AllMsg.ToArray();

            XmlElement[] xmle_stack = new XmlElement[AllStackTrack.Length];
            for (int i = 0; i < AllStackTrack.Length; i++)
            {
                xmle_stack[i] = xmldoc.CreateElement("", "stack-msg-" + i, "");
                xmle_stack[i].InnerText = AllStackTrack[i];
            }
            // 创建节点 

            root.AppendChild(xmle_user);
            root.AppendChild(xmle_os);
            root.AppendChild(xmle_error);
            root.AppendChild(xmle_code);
            for (int i = 0; i < AllStackTrack.Length - 1; i++)
            {
                root.AppendChild(xmle_stack[i]);
            }

            xml = XmlToStr(xmldoc);
            return xml;
        }

        public static String errorFomate(String msg)
        {
            // Splits only on CRLF. The pattern contains no letters, so IgnoreCase changes nothing.
            String[] strList = Regex.Split(msg, "\\r\\n", RegexOptions.IgnoreCase);
            String returnString = "";
            foreach (string s in strList)
            {
                // Only lines containing the 行号 marker are kept, and each of them must also contain
                // 位置; otherwise IndexOf returns -1 and Substring(0, -1) throws.
                if (s.IndexOf("行号") == -1)
                    continue;
                // Keeps the text before 位置 plus everything from the last 行号 onward, then appends
                // "|". For example, "at F() 位置 C:\a.cs:行号 12" becomes "at F() 行号 12|".
                String newString = s.Substring(0, s.IndexOf("位置")) + s.Substring(s.LastIndexOf("行号", s.Length));
                returnString += (newString + "|");
            }
            return returnString;
        }

        public static Hashtable jsonToHash(String json)
        {
            // Maps property names to their JToken values, not strings; AllHashToString converts
            // them. Null or empty input gives an empty table.
            Hashtable hash = new Hashtable();
            if (json == null || json == "")
                return hash;
            try
            {
                // Text after the last "}" is cut off, so a reply ending in "}\r\n" still parses.
                // With no "}" at all, i is -1 and the text is cut to empty.
                int i = json.LastIndexOf("}");
                if (i != json.Length - 1)
                {
                    json = json.Substring(0, i + 1);
                }

                // A top-level array or other non-object value makes this cast throw, and the catch
                // handles it.
                JObject jsonObject = (JObject)JsonConvert.DeserializeObject(json);
                if (jsonObject == null)
                    return hash;
                foreach (var item in jsonObject.AsJEnumerable())
                {
                    JProperty jp = (JProperty)item;
                    hash[jp.Name] = jp.Value;
                }
            }
            catch (Exception ex)
            {
                // Parse errors are sent to LogSvr together with the offending text and then
                // swallowed. The caller still gets a table, which is empty when parsing itself
                // failed.
                Dictionary<String, String> dic = new Dictionary<String, String>();
              
                LogSvr.SendErrorLog(ProjectClass.ToolVersion, "Json转换异常:\n原Json:" + json + "\n" + ex.Message, 1,
                    json, dic, "0", (TempVar.uInfo == null ? "" : TempVar.uInfo.UID.ToString()), 1, false);
            }
             
            return hash;
        }


        public static Hashtable jsonToHash(JObject json)
        {
            Hashtable hash = new Hashtable();
            // Does the same name-to-JToken mapping for an already parsed object; null input
            // throws.
            JObject jsonObject =json;

            foreach (var item in jsonObject.AsJEnumerable())
            {
                JProperty jp = (JProperty)item;
                hash[jp.Name] = jp.Value;
            }
            return hash;
        }

        public static Hashtable AllHashToString(Hashtable hash)
        {
            // Builds a new table with each value passed through JPropertyToObj targeting string.
            // Keys are unchanged and the input table is not modified.
            Hashtable returnHash = new Hashtable();
            foreach (DictionaryEntry item in hash)
            {
                returnHash[item.Key] = JPropertyToObj(item.Value, typeof(string));
            }
            return returnHash;
        }

        public static List<Hashtable> jsonItemToHash(String datatext,bool isTrimspace=true)
        {
            // Splits an array of flat objects as text rather than parsing it. It removes line
            // breaks, optionally all spaces (including those inside string values), and every
            // bracket, then splits on "},".
            datatext = datatext.Replace("\r", "");
            datatext = datatext.Replace("\n", "");
            if (isTrimspace)
                datatext = datatext.Replace(" ", "");
            datatext = datatext.Replace("{[", "");
            datatext = datatext.Replace("[", "");
            datatext = datatext.Replace("]}", "");
            datatext = datatext.Replace("]", "");
            // The split removes each "}", so every piece except the last gets it back. For
            // example, [{"a":1},{"b":2}] becomes {"a":1 and {"b":2}, and the first piece is
            // restored to {"a":1}. Objects must be flat, because a nested "}," would also split
            // them.
            String[] split = Regex.Split(datatext, "},");
            List<Hashtable> returnHash = new List<Hashtable>();
            for (int i = 0; i < split.Length; i++)
            {
                if (i != split.Length - 1)
                    returnHash.Add(jsonToHash(split[i] + "}"));
                if (i == split.Length - 1)
                    returnHash.Add(jsonToHash(split[i]));
            }
            return returnHash;
        }

        public static void downLoadUpdate(object obj)
        {
            // obj must be an object[] whose first element is the list from getUpdatePack. Files go
            // into the cache's Update folder as update_<version without dots>.oup, so version
            // 2.1.3 becomes update_213.oup.
            String savePath = TempVar.Cache.getSavePath() + "\\" + "Update";
            List<Hashtable> PackHash = (List<Hashtable>)((Object[])obj)[0];
            if (!Directory.Exists(savePath))//判断文件夹是否存在 如果不存在则创建
            {
                FileClass.BulidDir(savePath);//创建文件夹
            }
            foreach (Hashtable ht in PackHash)
            {
                String filename = ht["filename"].ToString();
                String version = ht["version"].ToString();
                // Downloads only packages newer than ToolVersion. Each loop pass then writes that
                // file's UpdateInfo to the ORGVersionMsg registry value and sets
                // TempVar.DownUpdateFileEnd.
                if (VersionCompare(ProjectClass.ToolVersion, version))
                {
                    byte[] getBytes = FileClass.DownFile("http://www.avgtool.example/avg/update/" + filename, 1000);
                    FileClass.ByteToFile(savePath + "\\" + "update_" + version.Replace(".", "") + ".oup", getBytes);
                }
                RegistryUser ru = new RegistryUser();
                ru.writeREG("ORGVersionMsg", getOUPData(savePath + "\\" + "update_" + version.Replace(".", "") + ".oup").UpdateInfo);
                TempVar.DownUpdateFileEnd = true;
            }
        }

        private static DataStructure.OUPItem getOUPData(String file)
        {
            // The file starts with a 4-byte length in machine byte order, followed by that many
            // bytes that OUPItem reads through ReadData. For example, the bytes 10 00 00 00 give a
            // length of 16 on little-endian Windows. Any error returns null, and the finally block
            // closes both readers on every path.
            FileStream fs = null;
            BinaryReader br = null;
            try
            {
                fs = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.Read);
                br = new BinaryReader(fs);

                fs.Seek(0, SeekOrigin.Begin);
                byte[] lengthData = new byte[4];
                br.Read(lengthData, 0, lengthData.Length);
                int textLength = BitConverter.ToInt32(lengthData, 0);
                byte[] textData = new byte[textLength];
                br.Read(textData, 0, textData.Length);
                DataStructure.OUPItem oit = new DataStructure.OUPItem(new ReadData(textData));
                return oit;
            }
            catch
            {
                if (fs != null)
                    fs.Close();
                if (br != null)
                    br.Close();
                return null;
            }
            finally
            {
                if (fs != null)
                    fs.Close();
                if (br != null)
                    br.Close();
            }



        }

        public static List<Hashtable> getUpdatePack()
        {
            // Returns null when the server version srv isn't newer than ToolVersion, or when the
            // request, the JSON, or a missing srv or list fails. Otherwise it returns getMaxVer's
            // result, which is a one-element list holding the highest-version package, or an empty
            // list when list had no entries.
            List<Hashtable> PackHash = new List<Hashtable>();
            try
            {
                String URL = "";
                URL = "http://www.avgtool.example/avg/renvalor_version_orange.php?cv=" + ProjectClass.ToolVersion;
                Hashtable MessageHash = jsonToHash(requestURL(URL));
                String ver = MessageHash["srv"].ToString();
                if (!VersionCompare(ProjectClass.ToolVersion, ver))
                {
                    return null;
                }
                JToken PackList = (JToken)MessageHash["list"];
                JArray jsonArray = (JArray)PackList;

                foreach (JToken jt in jsonArray)
                {
                    JObject jitem = (JObject)jt;
                    PackHash.Add(AllHashToString(jsonToHash(jitem)));
                }

            }
            catch { return null; }
            return getMaxVer(PackHash);
        }

        public static String getNeedVersions(List<Hashtable> hash)
        {
            // Writes each table as {k=v,k=v} and joins the tables with ";". Key order follows
            // Hashtable enumeration, and an empty table turns into "}" because Remove deletes the
            // opening "{".
            String returnString = "";
            List<String> json = new List<String>();
            for (int i = 0; i < hash.Count; i++)
            {
                String result = "{";
                foreach (DictionaryEntry de in hash[i])
                {
                    result += de.Key.ToString() + "=" + de.Value.ToString() + ",";
                }
                result = result.Remove(result.Length - 1);
                result += "}";
                json.Add(result);
            }
            returnString = String.Join(";", json.ToArray());
            return returnString;
        }
        public static string URLEncode(string str)
        {
            // Percent-encodes every UTF-8 byte, letters included, in lowercase hex, so "z" becomes
            // %7a.
            StringBuilder sb = new StringBuilder();
            byte[] byStr = System.Text.Encoding.UTF8.GetBytes(str);
            for (int i = 0; i < byStr.Length; i++)
            {
                sb.Append(@"%" + Convert.ToString(byStr[i], 16));
            }
            return (sb.ToString());
        }

        public static Boolean VersionCompare(String verNow, String verWeb)
        {
            // Returns true only when verWeb is newer. Parts are compared as integers from the
            // left, and the first difference decides, so 1.2.9 against 1.10.0 stops at 2 < 10 and
            // gives true. Equal versions give false, and a non-numeric part, or reaching a part
            // missing from verWeb, goes to the catch and gives false.
            String[] vertionNow = verNow.Split('.');
            String[] vertionWeb = verWeb.Split('.');
            for (int i = 0; i < vertionNow.Length; i++)
            {
                int currentV = 0;
                int webV = 0;
                try
                {
                    currentV = Convert.ToInt32(vertionNow[i]);
                    webV = Convert.ToInt32(vertionWeb[i]);

                    if (currentV < webV)
                        return true;
                    if (currentV > webV)
                        return false;
                }
                catch
                {
                    return false;
                }
            }

            return false;
        }

        private static List<Hashtable> getMaxVer(List<Hashtable> hash)
        {
            // Scans the list and keeps a later table only when VersionCompare says it is newer, so
            // on ties the earlier one stays. A one-entry input list is returned as is; otherwise a
            // new list is returned.
            if (hash.Count == 0)
                return new List<Hashtable>();
            if (hash.Count == 1)
                return hash;
            Hashtable maxTab = hash[0];
            for (int i = 1; i < hash.Count; i++)
            {
                if (VersionCompare(maxTab["version"].ToString(), hash[i]["version"].ToString()))
                {
                    maxTab = hash[i];
                }
            }
            return new List<Hashtable>() { maxTab };
        }

        public static Hashtable getUpdateMall()
        {
            // The reply must have status 1; otherwise, or when a field is missing or parsing
            // fails, the result is null. On success the table holds status as an int, msg as a
            // string, and data as a nested table of JTokens parsed from the data field's JSON
            // text.
            Hashtable returnHash = new Hashtable();
            try
            {
                String URL = "";
                URL = TempVar.baseurl + "action=res_store_v";
                Hashtable MessageHash = jsonToHash(requestURL(URL));

                int status = int.Parse(MessageHash["status"].ToString());
                if (status != 1)
                    return null;
                returnHash.Add("status", status);
                string msg = MessageHash["msg"].ToString();
                returnHash.Add("msg", msg);

                Hashtable data = jsonToHash(MessageHash["data"].ToString());
                returnHash.Add("data", data);


            }
            catch { return null; }
            return returnHash;
        }

        public static void ReadUrl()
        {
            // Must run before any URL builder here. With a config file, only an isTest value of
            // exactly "true" selects the Test_-prefixed WebSet keys. Without a config file the
            // built-in addresses are used, and all five destinations are set in either case.
            if (ReadXMLClass.ExistsConfig())
            {
                if (ReadXMLClass.ReadXML("//WebSet", "isTest") == "true")
                {
                    BASE_URL = ReadXMLClass.ReadXML("//WebSet", "Test_BASE_URL");
                    BASE_CG_URL = ReadXMLClass.ReadXML("//WebSet", "Test_BASE_CG_URL");
                    TempVar.baseurl = ReadXMLClass.ReadXML("//WebSet", "Test_baseurl");
                    TempVar.base66Url = ReadXMLClass.ReadXML("//WebSet", "Test_base66Url");
                    TempVar.cgUrl = ReadXMLClass.ReadXML("//WebSet", "Test_cgUrl");
                }
                else
                {
                    BASE_URL = ReadXMLClass.ReadXML("//WebSet", "BASE_URL");
                    BASE_CG_URL = ReadXMLClass.ReadXML("//WebSet", "BASE_CG_URL");
                    TempVar.baseurl = ReadXMLClass.ReadXML("//WebSet", "baseurl");
                    TempVar.base66Url = ReadXMLClass.ReadXML("//WebSet", "base66Url");
                    TempVar.cgUrl = ReadXMLClass.ReadXML("//WebSet", "cgUrl");

                }
            }
            else
            {
                BASE_URL = "http://studio.avgtool.example/api/";
                BASE_CG_URL = "http://studio.avgtool.example/";
                TempVar.baseurl = "http://www.avgtool.example/api/tool?";
                TempVar.base66Url = "http://www.avgtool.example/";
                TempVar.cgUrl = "http://studio.avgtool.example";
            }


        }
        /// <summary>
        /// Prefix for every official font URL. The table reads this value only when it is first
        /// built, so later changes don't affect it.
        /// </summary>
        public static string CLOUD_BASE_URL = "http://cdn.avgtool.example";

        private static Hashtable getOfficialFontsPath()
        {
            // Keys are font display names, and callers must pass them exactly; each value is a
            // file under /spec/font/.
            return new Hashtable() { { "方正粗倩简体", CLOUD_BASE_URL +  "/spec/font/FZCQJW.TTF" }, { "方正粗谭黑简体", CLOUD_BASE_URL +  "/spec/font/FZCTHJW.TTF" }, { "方正粗金陵简体", CLOUD_BASE_URL +  "/spec/font/FZCuJinLJW.ttf" }, { "方正大标宋简体", CLOUD_BASE_URL +  "/spec/font/FZDBSJW.TTF" }, { "方正大草简体", CLOUD_BASE_URL +  "/spec/font/FZDCJW.TTF" }, { "方正古仿简体", CLOUD_BASE_URL +  "/spec/font/FZGuFangJW.ttf" }, { "方正黄草简体", CLOUD_BASE_URL +  "/spec/font/FZHCJW.TTF" }, { "方正华隶简体", CLOUD_BASE_URL +  "/spec/font/FZHLJW.TTF" }, { "方正琥珀简体", CLOUD_BASE_URL +  "/spec/font/FZHPJW.TTF" }, { "方正静蕾简体", CLOUD_BASE_URL +  "/spec/font/FZJLJW.TTF" }, { "方正俊黑简体_纤", CLOUD_BASE_URL +  "/spec/font/FZJunHJW_Xian.TTF" }, { "方正剪纸简体", CLOUD_BASE_URL +  "/spec/font/FZJZJW.TTF" }, { "方正卡通简体", CLOUD_BASE_URL +  "/spec/font/FZKATJW.TTF" }, { "方正楷体拼音字库01", CLOUD_BASE_URL +  "/spec/font/FZKTPY.TTC" }, { "方正兰亭圆简体", CLOUD_BASE_URL +  "/spec/font/FZLanTYJW.ttf" }, { "方正隶变繁体", CLOUD_BASE_URL +  "/spec/font/FZLBFW.TTF" }, { "方正兰亭黑简体", CLOUD_BASE_URL +  "/spec/font/FZLTHJW.TTF" }, { "方正喵呜简体", CLOUD_BASE_URL +  "/spec/font/FZMiaoWuJ.TTF" }, { "方正品尚黑简体", CLOUD_BASE_URL +  "/spec/font/FZPSHJW.TTF" }, { "方正胖娃简体", CLOUD_BASE_URL +  "/spec/font/FZPWJW.TTF" }, { "方正咆哮简体", CLOUD_BASE_URL +  "/spec/font/FZPXJW.ttf" }, { "方正清刻本悦宋简体", CLOUD_BASE_URL +  "/spec/font/FZQKBYSJW.TTF" }, { "方正少儿简体", CLOUD_BASE_URL +  "/spec/font/FZSEJW.TTF" }, { "方正尚酷简体", CLOUD_BASE_URL +  "/spec/font/FZShangKJW.TTF" }, { "方正水云简体_中", CLOUD_BASE_URL +  "/spec/font/FZShuiYJW_Zhong.TTF" }, { "方正瘦金书简体", CLOUD_BASE_URL +  "/spec/font/FZSJSJW.TTF" }, { "方正宋刻本秀楷简体", CLOUD_BASE_URL +  "/spec/font/FZSKBXKJW.TTF" }, { "方正舒体简体", CLOUD_BASE_URL +  "/spec/font/FZSTJW.TTF" }, { "方正苏新诗柳楷简体", CLOUD_BASE_URL +  "/spec/font/FZSXSLKJW.TTF" }, { "方正魏碑简体", CLOUD_BASE_URL +  "/spec/font/FZWBJW.TTF" }, { "方正行黑简体", CLOUD_BASE_URL +  "/spec/font/FZXHJW.TTF" }, { "方正像素14", CLOUD_BASE_URL +  "/spec/font/FZXIANGSU14.TTF" }, { "方正显仁简体", CLOUD_BASE_URL +  "/spec/font/FZXRJW.TTF" }, { "方正细珊瑚简体", CLOUD_BASE_URL +  "/spec/font/FZXSHJW.TTF" }, { "方正小篆体", CLOUD_BASE_URL +  "/spec/font/FZXZTFW.TTF" }, { "方正颜宋简体", CLOUD_BASE_URL +  "/spec/font/FZYanSJW.ttf" }, { "方正硬笔行书简体", CLOUD_BASE_URL +  "/spec/font/FZYBXSJW.TTF" }, { "方正韵动特黑简体", CLOUD_BASE_URL +  "/spec/font/FZYDTHJW.TTF" }, { "方正艺黑简体", CLOUD_BASE_URL +  "/spec/font/FZYHJW.TTF" }, { "方正姚体简体", CLOUD_BASE_URL +  "/spec/font/FZYTJW.TTF" }, { "方正稚艺简体", CLOUD_BASE_URL +  "/spec/font/FZZHYJW.TTF" }, { "方正字迹-佛君包装简体", CLOUD_BASE_URL +  "/spec/font/FZZJ-FJBZJW.TTF" }, { "方正字迹-管峻楷书简体", CLOUD_BASE_URL + "/spec/font/fzzj-gjksjw.ttf" }, { "方正字迹-洪俊硬笔行草简体", CLOUD_BASE_URL +  "/spec/font/FZZJ-HJYBXCJW.ttf" }, { "方正字迹-吕建德行楷简体", CLOUD_BASE_URL +  "/spec/font/FZZJ-LJDXKJW.ttf" }, { "方正字迹-邢体草书简体", CLOUD_BASE_URL +  "/spec/font/FZZJ-XTCSJW.ttf" }, { "方正字迹－曾正国行楷简体", CLOUD_BASE_URL +  "/spec/font/FZZJ-ZZGXKJW.ttf" }, { "方正藏意汉体简体", CLOUD_BASE_URL +  "/spec/font/FZZYHTJW.TTF" }, { "方正综艺简体", CLOUD_BASE_URL +  "/spec/font/FZZYJW.TTF" }, { "方正正中黑简体", CLOUD_BASE_URL +  "/spec/font/FZZZHONGJW.TTF" } };
        }
        /// <summary>
        /// Built on the first GetFontDownUrl call and then reused.
        /// </summary>
        static Hashtable fontHash;
        public static String GetFontDownUrl(String _fontname)
        {
            if (fontHash == null)
            {
                fontHash = getOfficialFontsPath();
            }
            if (fontHash.ContainsKey(_fontname))
                return fontHash[_fontname].ToString();

            // A font that isn't in the table gets a web-search address for its name instead,
            // written without a scheme.
            return "www.baidu.com/s?wd=" + _fontname;
        }

        public static String GetDownFileInfoUrl()
        {
            // Needs a logged-in user, because a null TempVar.uInfo throws here.
            String url = BASE_CG_URL + "interapi/project/v1/list/get_filelist_count?sessionid=" + TempVar.uInfo.SessionId + "&source=0";
            return url;
        }

        public static String GetDownFileUrl(int page, int limit, int modnum)
        {
            // page and limit select the slice of the list, and modnum is passed as leftnum.
            String url = BASE_CG_URL + "interapi/project/v1/list/get_filelist?sessionid=" + TempVar.uInfo.SessionId + "&source=0"
                + "&page=" + page + "&limit=" + limit + "&leftnum=" + modnum;
            return url;

        }
        public static double GetTimeStamp(bool bflag = true)
        {
            // Returns seconds, or milliseconds when bflag is false, since the Unix epoch in UTC,
            // with the fractional part kept. After ToString the ts value can therefore contain a
            // decimal point.
            TimeSpan ts = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
            double ret;
            if (bflag)
            {
                ret = ts.TotalSeconds;
            }
            else
            {
                ret = ts.TotalMilliseconds;
            }
            return ret;
        }

        public static object[] GetPutUrl(string request)
        {
            // The eight parameters go both into the query text and, sorted by key, into
            // GetSignMd5. The method returns {ts, url}, so ts is available alongside the URL.
            string device_code = System.Environment.OSVersion.ToString();
            string tool_cur_ver = ProjectClass.ToolVersion;
            string ts = GetTimeStamp().ToString();
            List<MakePack_New.SortObject> waite_sortobj = new List<MakePack_New.SortObject>();
            waite_sortobj.Add(new MakePack_New.SortObject("device_code", device_code));
            waite_sortobj.Add(new MakePack_New.SortObject("sv", ""));
            waite_sortobj.Add(new MakePack_New.SortObject("tool_cur_ver", tool_cur_ver));
            waite_sortobj.Add(new MakePack_New.SortObject("skey", ""));
            waite_sortobj.Add(new MakePack_New.SortObject("nt", "get"));
            waite_sortobj.Add(new MakePack_New.SortObject("ts", ts.ToString()));
            waite_sortobj.Add(new MakePack_New.SortObject("token", ""));
            waite_sortobj.Add(new MakePack_New.SortObject("source", "0"));

            waite_sortobj.Sort(new MakePack_New.SortComparer());

            // The query text is written out by hand, and only device_code is URL-encoded here. Its
            // values must stay in step with waite_sortobj, because the sign is computed from that
            // list and not from this text.
            string str = "device_code=" + System.Web.HttpUtility.UrlEncode(device_code) +"&sv=&"+
                "tool_cur_ver=" + tool_cur_ver +"&skey=&nt=get&ts="+ ts +"&token=&source=0";

            string url = TempVar.cgUrl + request + str + "&sign=" + GetSignMd5(waite_sortobj);

            return new object[] { ts, url };
        }

        public static string GetPutAction(Hashtable ht,string time)
        {
            // Sets ht["r"] to the first 10 characters of FileClass's MD5 of time, which modifies
            // ht in place. A hash shorter than 10 characters returns a bare "auth=".
            if (FileClass.GetMD5HashFromByte(Encoding.UTF8.GetBytes(time)).Length < 10)
            {
                return "auth=";
            }
            ht["r"] = FileClass.GetMD5HashFromByte(Encoding.UTF8.GetBytes(time)).Substring(0, 10);

            // The JSON is Base64-encoded through Encoding.Default and then percent-encoded byte by
            // byte with URLEncode.
            return "auth=" +URLEncode(StringToBase64( HashToJson(ht)));
        }

        public static string HashToJson(Hashtable ht)
        {
            ArrayList akeys = new ArrayList();
            StringBuilder sb = new StringBuilder();
            sb.Append("{");
            // Keys must be strings, or this cast throws. Keys and values are written unescaped
            // inside quotes, so they must not contain quotes or backslashes.
            foreach (string k in ht.Keys)
            {
                sb.Append("\"" + k + "\":\"" + ht[k].ToString() + "\",");
            }
            sb.Remove(sb.Length - 1, 1);
            sb.Append("}");
            return sb.ToString();
        }

        public static string GetSignMd5(List<MakePack_New.SortObject> waitforsort)
        {
            string returnSignString = "";


            // Sorts the caller's list in place by key, joins key=value pairs with "&", and hashes
            // the result with MakePack_New.makeMd5. Keys themselves are not encoded.
            waitforsort.Sort(new MakePack_New.SortComparer());

            for (int i = 0; i < waitforsort.Count; i++)
            {
                string _sv = waitforsort[i].Value;
                StringBuilder sb = new StringBuilder();
                // Encodes values one character at a time. Characters UrlEncode leaves unchanged
                // are kept, and the others take their encoded form in uppercase, so a space
                // becomes "+" and "/" becomes %2F.
                for (int count = 0; count < _sv.Length; count++)
                {
                    string text = _sv[count].ToString();
                    string str = System.Web.HttpUtility.UrlEncode(text, System.Text.Encoding.UTF8);
                    if (text == str) sb.Append(text);
                    else sb.Append(str.ToUpper());
                }
                returnSignString += ((i != 0 ? "&" : "") + waitforsort[i].Key + "=" + sb.ToString());
            }

            return MakePack_New.makeMd5(returnSignString);
        }
    }
}
