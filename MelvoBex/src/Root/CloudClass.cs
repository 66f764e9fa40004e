/*
 * Talks to an object storage service by writing HTTP/1.1 requests by hand over raw TCP sockets and
 * signing each one with HMAC-SHA1. Each operation builds a Request, which connects in its
 * constructor, then sets any extra headers and then Authorization, because the signature covers
 * them. It then sends the header block, reads the status line and headers with recv_resp_header,
 * and reads the body by the Content-Length the server sent. Listing responses are cut apart with
 * regular expressions. The credentials and host are static fields shared by all instances and read
 * during signing and request construction.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Security.Cryptography;
using System.Collections;
using System.Net;
using System.Net.Sockets;
using System.Xml;
using System.Text.RegularExpressions;

namespace MelvoBex.Root
{
    public class CloudClass
    {
        public CloudClass()
        {
        }
        /// <summary>
        /// Any exception from LoadXml is swallowed and null is returned, so callers must null-check
        /// instead of catching.
        /// </summary>
        public XmlDocument rexml_documet(string xml)
        {
            XmlDocument document = new XmlDocument();
            try
            {
                document.LoadXml(xml);
                return document;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Collects exactly Content-Length bytes before decoding, so a multi-byte UTF-8 character
        /// split across 8192-byte chunks still decodes correctly. The header lookup is
        /// case-sensitive because it uses a Hashtable keyed by the name as the server sent it. If
        /// the header is missing, Convert.ToInt64(null) gives 0 and the body is empty.
        /// </summary>
        private static string read_body(Request request, C_Response response)
        {
            long length = Convert.ToInt64(response.header["Content-Length"]);
            List<byte> body = new List<byte>();
            foreach (byte[] chunk in request.recv_resp_body(length))
                body.AddRange(chunk);
            return Encoding.UTF8.GetString(body.ToArray());
        }
        public List<Obucket> list_bucket()
        {
            List<Obucket> list = new List<Obucket>();
            try
            {
                Hashtable hashtable = new Hashtable();
                // 0x3e8 is 1000; it is sent as the query argument "max-keys=1000".
                hashtable["max-keys"] = 0x3e8;
                // No bucket is given, so canonicalized_resource signs "/" for this service-level
                // listing.
                Request request = new Request(this, "get", HOST, null, null, hashtable, null);
                // Authorization must be set after the constructor has fixed the Date header and
                // before send_header, because the signature covers Date.
                request.header["Authorization"] = "OSS " + ACCESS_KEY + ":" + request.make_sign(-1, "", "", 1);
                request.send_header();
                C_Response response = request.recv_resp_header();
                if (response.IsSuccess())
                {
                    // The body has to be read off the socket before it is closed; the regex
                    // parsing below works on the decoded string.
                    string xml = read_body(request, response);
                    request.sock.Close();
                    // The lazy quantifier makes each match stop at the nearest closing tag, so
                    // every Bucket element becomes its own match.
                    string buckparn = "<Bucket>[\\S\\s]+?</Bucket>";
                    MatchCollection matches = Regex.Matches(xml, buckparn);
                    for (int i = 0; i < matches.Count; i++)
                    {
                        string bucketmatch = matches[i].ToString();
                        // The pattern spans the whole element, so Regex.Replace swaps the entire
                        // text for group 1. For example, "<Bucket><Name>a</Name>...</Bucket>"
                        // becomes "a". If there is no match, the element text comes back
                        // unchanged.
                        string namepattern = "[\\S\\s]+?<Name>(?<1>([\\S\\s]+?))</Name>[\\S\\s]+";
                        string datepattern = "[\\S\\s]+?<CreationDate>(?<1>([\\S\\s]+?))</CreationDate>[\\S\\s]+";
                        string n, d;
                        n = Regex.Replace(bucketmatch, namepattern, "${1}");
                        d = Regex.Replace(bucketmatch, datepattern, "${1}");
                        list.Add(new Obucket(n, d));
                    }
                }
                else
                {
                    return null;
                }
                return list;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// 获取某个bucket下的所有object（任一页读取失败时为null）
        /// </summary>
        /// <param name="bucketname"></param>
        /// <param name="prefix"></param>
        /// <returns></returns>
        public List<OObject> list_file_all(string bucketname, string prefix = "")
        {
            // Pages through the bucket with the marker, appending each page until the service
            // stops returning a NextMarker.
            List<OObject> olist = new List<OObject>();
            string marker = "";
            while (true)
            {
                object[] block = list_file(bucketname, 0x800/*最大一次性获取2048个对象*/, marker, prefix);
                // A failure on any page discards the pages already collected and returns null for
                // the whole listing.
                if (block == null) return null;
                marker = (string)block[1];//nextmarker
                List<OObject> cachelist = (List<OObject>)block[0];
                olist.AddRange(cachelist);
                // list_file returns "" as the marker when the XML has no NextMarker element, which
                // ends the loop.
                if (marker == "") break;
            }
            return olist;
        }
        /// <summary>
        /// 获取某个Bucket下的指定数量object（请求失败时为null）
        /// </summary>
        /// <param name="bucketname"></param>
        /// <param name="max_keys"></param>
        /// <param name="marker"></param>
        /// <param name="prefix"></param>
        /// <returns></returns>
        public object[] list_file(string bucketname, int max_keys = 0x20, string marker = "", string prefix = "")
        {
            // On success, returns a two-element array: [0] is a List<OObject> and [1] is the next
            // marker string ("" on the last page). Returns null on a non-2xx status or any
            // exception.
            List<OObject> olist = new List<OObject>();
            try
            {
                // All three arguments are always sent, even when empty, for example
                // "max-keys=32&marker=&prefix=". Their order follows Hashtable enumeration, not
                // insertion order.
                Hashtable hashtable = new Hashtable();
                hashtable["max-keys"] = max_keys;//最大获取key的数量
                hashtable["marker"] = marker;//上次请求获取的nextmarker
                hashtable["prefix"] = prefix;//要获取的key的前缀
                // The bucket name goes into the path after HOST's path. With HOST path "/" and
                // bucket "ouser", the request line path becomes "/ouser/?...".
                Request request = new Request(this, "get", HOST, bucketname, null, hashtable, null);
                request.header["Authorization"] = "OSS " + ACCESS_KEY + ":" + request.make_sign(-1, "", "", 1);
                request.send_header();
                C_Response response = request.recv_resp_header();
                if (response.IsSuccess())
                {
                    string xml = read_body(request, response);
                    request.sock.Close();
                    string nextpattern = "[\\S\\s]+?<NextMarker>(?<1>([\\S\\s]+?))</NextMarker>[\\S\\s]+";
                    // IsMatch is checked first because Replace on a non-matching document would
                    // return the whole XML instead of an empty marker.
                    string next = Regex.IsMatch(xml, nextpattern) ? Regex.Replace(xml, nextpattern, "${1}") : "";
                    string keypattern = "<Contents>[\\S\\s]+?</Contents>";
                    MatchCollection matches = Regex.Matches(xml, keypattern);
                    for (int i = 0; i < matches.Count; i++)
                    {
                        string objmatch = matches[i].ToString();//key
                        string keyp = "[\\S\\s]+?<Key>(?<1>([\\S\\s]+?))</Key>[\\S\\s]+";
                        string datep = "[\\S\\s]+?<LastModified>(?<1>([\\S\\s]+?))</LastModified>[\\S\\s]+";
                        string etagp = "[\\S\\s]+?<ETag>(?<1>([\\S\\s]+?))</ETag>[\\S\\s]+";
                        string sizep = "[\\S\\s]+?<Size>(?<1>([\\S\\s]+?))</Size>[\\S\\s]+";
                        string key = Regex.Replace(objmatch, keyp, "${1}");
                        string date = Regex.Replace(objmatch, datep, "${1}");
                        string etag = Regex.Replace(objmatch, etagp, "${1}");
                        // A missing or non-numeric Size throws, and the catch below turns that
                        // into a null result for the page.
                        long size = Convert.ToInt64(Regex.Replace(objmatch, sizep, "${1}"));
                        olist.Add(new OObject(key, date, etag, size));
                    }
                    return new object[]{olist,next};
                }
                return null;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// 分块下载对象
        /// </summary>
        /// <param name="req"></param>
        /// <param name="fileSize"></param>
        /// <returns></returns>
        public IEnumerable get_file(Request req,long fileSize)
        {
            // Lazy iterator: nothing is read until the caller enumerates it. The Request must
            // already have had its status line and headers consumed, so the socket sits at the
            // start of the body.
            foreach (byte[] chunk in req.recv_resp_body(fileSize))
            {
                yield return chunk;
            }
        }
        /// <summary>
        /// 该操作会自动调用get_file_length函数，直接下载完整对象
        /// </summary>
        /// <param name="file_key"></param>
        /// <param name="bucket"></param>
        /// <returns></returns>
        public byte[] down_file(string file_key,string bucket="ouser")
        {
            // get_file_length returns the Content-Length and the Request whose socket is still
            // open at the body. That is why this call must come first and why the socket is closed
            // only after the loop.
            object[] req = get_file_length(bucket, file_key);
            List<byte> buffer = new List<byte>();
            // A length of -1 from a failed lookup makes recv_resp_body stop at once, so that case
            // yields an empty array.
            foreach (byte[] b in get_file((Request)req[1], Convert.ToInt64(req[0].ToString())))
            {
                buffer.AddRange(b);
            }
            ((Request)req[1]).sock.Close();
            return buffer.ToArray();
        }
        /// <summary>
        /// 获取文件的长度
        /// </summary>
        /// <param name="bucketname"></param>
        /// <param name="object_name"></param>
        /// <returns></returns>
        public object[] get_file_length(string bucketname,string object_name)
        {
            // -1 is the failure marker: it stays unless a 2xx response supplied Content-Length.
            long c_length = -1;
            Request req = null;
            try
            {
                // A GET is used, not a HEAD, so the object body follows the headers. The socket is
                // left open in the returned Request so the caller can read or close it.
                req = new Request(this,"get",HOST,bucketname,object_name);
                req.header["Authorization"] = "OSS " + ACCESS_KEY + ":" + req.make_sign();
                req.send_header();
                C_Response response_header = req.recv_resp_header();
                if (response_header.IsSuccess())
                {
                    c_length = Convert.ToInt64(response_header.header["Content-Length"]);
                }
                else
                {
                    // Reads one line of the error body for the exception message. The empty catch
                    // below swallows it, so the caller only sees -1.
                    string err_xml = req.sock_readLine();
                    throw new Exception(err_xml);
                }
            }
            catch
            {

            }
            return new object[] { c_length , req};
        }
        /// <summary>
        /// 获取文件的修改时间
        /// </summary>
        /// <param name="bucketname"></param>
        /// <param name="object_name"></param>
        /// <returns></returns>
        public object[] get_file_date(string bucketname, string object_name)
        {
            // 1900-01-01 is returned as the failure marker when the request or the date parse
            // fails.
            DateTime date = new DateTime(1900, 1, 1);
            Request req = null;
            try
            {
                req = new Request(this, "get", HOST, bucketname, object_name);
                req.header["Authorization"] = "OSS " + ACCESS_KEY + ":" + req.make_sign();
                req.send_header();
                C_Response response_header = req.recv_resp_header();
                if (response_header.IsSuccess())
                {
                    // The header value keeps the space that followed the colon; Convert.ToDateTime
                    // tolerates that leading whitespace.
                    string xml = response_header.header["Last-Modified"].ToString();
                    date = Convert.ToDateTime(xml);
                    // Only the headers are needed, so the socket is closed without reading the
                    // body the GET produced.
                    req.sock.Close();
                }else{
                    string err_xml = req.sock_readLine();
                    throw new Exception(err_xml);
                }
            }
            catch
            {

            }
            return new object[]{date,req};
        }
        /// <summary>
        /// 上传文件
        /// </summary>
        /// <param name="bucket">要上传的目标bucket名称</param>
        /// <param name="o_name">将上传的文件名</param>
        /// <param name="f_name">要上传的已读取进内存的字节数组</param>
        /// <returns></returns>
        public IEnumerable update_file(string bucket,string o_name,byte[] f_name)
        {
            // Lazy iterator: no connection is made until the caller enumerates it. Each step
            // yields the cumulative number of bytes sent, and a failed upload throws only after
            // the last chunk has been enumerated.
            byte[] data = f_name;
            int length = data.Length;
            Request request = new Request(this, "put", HOST, bucket, o_name);
            request.header["Content-Type"] = "application/octet-stream";
            request.header["Content-Length"] = length+"";
            // Signed after Content-Type is set, because make_sign includes Content-Type in the
            // string to sign.
            request.header["Authorization"] = "OSS " + ACCESS_KEY + ":" + request.make_sign();
            request.send_header();
            int position = 0;
            // The loop ends when the byte count reported by Send reaches the array length exactly.
            // An empty array sends no body and goes straight to reading the response.
            for (; position != length; )
            {
                // Sends in 8192-byte pieces. For example, 20000 bytes go as 8192, 8192 and 3616,
                // yielding 8192, 16384 and 20000.
                byte[] chunk = length-position > 8192 ? new byte[8192] : new byte[length-position];
                Array.Copy(data, position, chunk, 0, chunk.Length);
                position += request.send_body(chunk);
                yield return position;//获得进度
            }
            {
                // The response is read only after the caller has enumerated every chunk; stopping
                // enumeration early leaves it unread.
                C_Response response = request.recv_resp_header();
                if (response.IsSuccess())
                {
                    request.sock.Close();
                }
                else
                {
                    string errorLine = request.sock_readLine();
                    request.sock.Close();
                    throw new Exception(errorLine);
                }
            }
        }
        /// <summary>
        /// OSS的HMAC SHA1签名函数。
        /// </summary>
        /// <param name="data">要签名的数据</param>
        /// <param name="key">签名的密钥（Access Key Secret）</param>
        /// <param name="algorithm">要使用的KeyedHashAlgorithm算法对象，默认为HMACSHA1</param>
        /// <returns>返回BASE64编码的字符串</returns>
        public static string HMACSign(byte[] data, string key, KeyedHashAlgorithm algorithm)
        {
            // All three arguments are checked up front, so an empty key or empty data throws
            // ArgumentNullException rather than producing a signature.
            if (string.IsNullOrEmpty(key))
            {
                throw new ArgumentNullException("key", "Please specify a Secret Signing Key.");
            }
            if (data == null || data.Length == 0)
            {
                throw new ArgumentNullException("data", "Please specify data to sign.");
            }
            if (null == algorithm)
            {
                throw new ArgumentNullException("algorithm", "Please specify a KeyedHashAlgorithm to use.");
            }

            try
            {
                // The secret is used as its UTF-8 bytes as the HMAC key, and the base64 of the
                // digest is what goes after "OSS key:" in Authorization.
                algorithm.Key = Encoding.UTF8.GetBytes(key);
                byte[] hashData = algorithm.ComputeHash(data);
                return (Convert.ToBase64String(hashData));
            }
            finally
            {
                // Clear releases the algorithm even when hashing throws, which is why make_sign
                // creates a fresh HMACSHA1 for each call.
                algorithm.Clear();
            }
        }
        /// <summary>
        /// Shared static credentials read by make_sign and by every Authorization header built in
        /// this class.
        /// </summary>
        public static string ACCESS_SECRET = "YOUR_ACCESS_KEY_SECRET";
        public static string ACCESS_KEY = "YOUR_ACCESS_KEY_ID";
        public static string HOST = "http://oss.gamehub.example/";//设置的 OSS_URL（WebClass.ReadUrl）；对象地址为 {HOST}{bucket}/{object}
        public struct OInfo
        {
            public string date;
            public string last_modified;
            public string etag;
            public int size;
        }
        /// <summary>
        /// One Request is one TCP connection, opened in the constructor. The expected order is:
        /// construct, add headers, set Authorization from make_sign, send_header, optionally
        /// send_body, recv_resp_header, then read the body.
        /// </summary>
        public class Request
        {
            /// <summary>
            /// Upper bound on bytes requested per Receive when reading bodies.
            /// </summary>
            private const int CHUNK_LENGTH = 8192;
            private CloudClass oss;
            public string verb;
            public string connect_host;
            public string bucketname;
            public string resource_path;
            public Hashtable header;
            public string request_url;
            public Socket sock;

            //创建请求对象，hostname为对象存储的地址（URL），bucketname接在其路径之后
            public Request(CloudClass oss, string verb, string hostname, string bucketname = null, string resource_path = null, Hashtable resource_args = null, string data = null)
            {
                this.oss = oss;
                // Upper-cased because the verb appears both in the request line and as the first
                // line of the string to sign.
                this.verb = verb.ToUpper();
                this.connect_host = hostname;
                this.bucketname = bucketname;
                this.resource_path = resource_path;
                this.header = new Hashtable();
                // The "R" format gives the RFC 1123 UTC form HTTP expects. The data argument
                // replaces it with a caller-supplied Date, which the signature then covers.
                this.header["Date"] = data == null ? string.Format("{0:R}", DateTime.UtcNow) : data;

                //开始初始化socket
                this.sock = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                Uri store = new Uri(hostname);
                // Authority includes the port when it is not the scheme default, so the Host
                // header matches the address connected to.
                this.header["Host"] = store.Authority;
                // For example, HOST path "/", bucket "ouser" and resource "a.txt" give
                // "/ouser/a.txt".
                this.request_url = store.AbsolutePath + this.bucketname + make_request_url(resource_path, resource_args);
                // A synchronous connect: a failure to resolve or connect throws from the
                // constructor.
                this.sock.Connect(store.Host, store.Port);
            }
            /// <summary>
            /// Closes the socket on collection for Requests that callers never closed.
            /// </summary>
            ~Request()
            {
                this.sock.Close();
            }
            //该方法只生成资源的资源路径部分的字符串
            private string make_request_url(string resourcePath, Hashtable resourceArgs)
            {
                // The result always begins with "/". The resource path is appended unescaped,
                // while argument keys and values go through Uri.EscapeDataString, and a null value
                // emits the key alone.
                string url = "";
                url += "/";
                url = resourcePath == null ? url : url + resourcePath;
                if ((resourceArgs != null) && resourceArgs.Count > 0)
                {
                    string prefix = "";
                    foreach (DictionaryEntry itm in resourceArgs)
                    {
                        prefix = prefix + "&" + Uri.EscapeDataString(itm.Key.ToString());
                        if (itm.Value != null)
                            prefix = prefix + "=" + Uri.EscapeDataString(itm.Value.ToString());
                    }
                    // Drops the leading "&" left by the loop. For example, {max-keys: 1000} gives
                    // "/?max-keys=1000".
                    prefix = "?" + prefix.Substring(1);
                    url += prefix;
                }
                return url;
            }

            //分离header数组
            private string canonicalized_oss_headers()
            {
                // Collects only header names that begin with lowercase "x-oss-", since the inline
                // option group comes after the literal and governs nothing. The names are then
                // lower-cased for signing.
                List<string[]> header2 = new List<string[]>();
                foreach (DictionaryEntry itm in this.header)
                {
                    if (Regex.IsMatch(itm.Key.ToString(), @"^x-oss-(?i-s)"))
                    {
                        header2.Add(new string[] { itm.Key.ToString().ToLower(), itm.Value.ToString() });
                    }
                }
                header2.Sort();
                List<string[]> header3 = new List<string[]>();
                foreach (string[] itm in header2)//特征值相同的键，在同一行中的值以","为分隔符
                {
                    List<string> cache = new List<string>();
                    foreach (string[] noitm in header3)
                    {
                        if (itm[0] == noitm[0])
                        {
                            cache.Clear();//构造赋值而不是引用复制方式赋值
                            cache.AddRange(noitm);
                            break;
                        }
                    }
                    if (cache.Count > 0)
                    {
                        cache[cache.Count - 1] = cache[cache.Count - 1] + "," + itm[itm.Length - 1];
                    }
                    else header3.Add(itm);
                }
                List<string> header4 = new List<string>();
                foreach (string[] itm in header3)
                {
                    string key = itm[0].Trim();
                    string value = itm[itm.Length - 1].Trim();
                    header4.Add(string.Format("{0}:{1}", key, value));
                }
                // With no x-oss- headers, the single empty entry makes Join return "". The string
                // to sign then runs straight from the Date line into the resource.
                if (!(header4.Count > 0))
                    header4.Add("");
                return string.Join("\n", header4.ToArray());
            }
            private string canonicalized_resource()
            {
                // Gives "/" for service-level calls and "/bucket/object" otherwise, for example
                // "/ouser/a.txt", or "/ouser/" for a bucket listing. Query arguments are never
                // included.
                string resource = "";
                if (this.bucketname == null)
                {
                    resource = "/";
                    return resource;
                }
                else
                {
                    return resource = "/" + this.bucketname + "/" + (this.resource_path == null ? "" : this.resource_path);
                }
            }
            //生成签名
            public string make_sign(int type = -1, string filename = "", string md5 = "",int IsUser = 1)
            {
                // Builds "VERB\nContent-Md5\nContent-Type\nDate\n", then the x-oss headers and the
                // resource, for example "GET\n\n\n<date>\n/ouser/a.txt". Headers must be final
                // before this call, because a later change no longer matches the signature. The
                // Hashtable lookups are case-sensitive, so "Content-Md5" must be stored with
                // exactly that casing.
                string sign = "";
                sign = this.verb;
                sign += "\n";
                sign += this.header["Content-Md5"] == null ? "" : this.header["Content-Md5"];
                sign += "\n";
                sign += this.header["Content-Type"] == null ? "" : this.header["Content-Type"];
                sign += "\n";
                sign += this.header["Date"] == null ? "" : this.header["Date"];
                sign += "\n";
                sign += canonicalized_oss_headers(); //x-oss-header
                sign += canonicalized_resource(); //资源的bucket名称及object名称
                KeyedHashAlgorithm hmac = new HMACSHA1();
                return HMACSign(Encoding.UTF8.GetBytes(sign), ACCESS_SECRET, hmac);
            }

            //发送header
            public bool send_header()
            {
                // Writes the request line and every entry in the header Hashtable, in its
                // enumeration order, followed by the blank line that ends the header block.
                string h = "";
                h += this.verb;//method
                h += " ";//space
                h += this.request_url;//path
                h += " ";
                h += "HTTP/1.1\r\n";//version
                foreach (DictionaryEntry hh in this.header)
                {//header
                    h += string.Format("{0}: {1}\r\n", hh.Key.ToString(), hh.Value.ToString());
                }
                h += "\r\n";
                byte[] bytes = Encoding.UTF8.GetBytes(h);
                // Returns true only if a single Send accepted every byte.
                int write_length = this.sock.Send(bytes, bytes.Length, SocketFlags.None);
                return (write_length == bytes.Length);
            }
            public int send_body(byte[] data)
            {
                // Returns the count Send reports; update_file advances its position by this value,
                // not by the chunk length.
                return this.sock.Send(data, data.Length, SocketFlags.None);
            }
            /// <summary>
            /// 获取响应头
            /// </summary>
            /// <returns></returns>
            public C_Response recv_resp_header()
            {
                // Must run after the request is sent. It consumes the status line and all header
                // lines, leaving the socket at the first body byte.
                string[] startline = read_status_line();
                string httpver = startline[0];
                string code = startline[1];
                string msg = startline[2];
                Hashtable header = each_response_header();
                return new C_Response(httpver, code, msg, header);
            }
            /// <summary>
            /// 分块获取响应体
            /// </summary>
            /// <param name="fileSize"></param>
            /// <returns></returns>
            public IEnumerable recv_resp_body(long fileSize)
            {
                // Requests at most the smaller of 8192 and the remaining bytes, and counts what
                // Receive actually returned. For 20000 bytes it asks for 8192, 8192 and 3616 when
                // each Receive fills fully. A size of 0 or -1 stops before any Receive, and a
                // Receive of 0, meaning the peer closed, also ends the loop.
                byte[] req_d;
                int req_l=1;
                int io_l=0;
                while (req_l>0)
                {
                    if (fileSize - io_l > CHUNK_LENGTH) req_l = CHUNK_LENGTH;
                    else req_l = (int)(fileSize - io_l);
                    if (req_l <= 0) break;
                    req_d = new byte[CHUNK_LENGTH];
                    req_l = sock.Receive(req_d, req_l, SocketFlags.None);
                    if (req_l == 0) break;//本次没有获取到数据，则跳出循环
                    byte[] rec = new byte[req_l];
                    Array.Copy(req_d, rec, req_l);
                    io_l += rec.Length;
                    yield return rec;
                }
            }
            /// <summary>
            /// 获取响应体本次的数据；这个方法是已经有了Request请求，已经发出了请求内容的情况下，你打算单块接放资源块时使用。
            /// </summary>
            /// <returns></returns>
            public byte[] recv_resp_body_data()
            {
                // One Receive of up to 8192 bytes, returning whatever arrived. An empty array
                // means the connection has closed.
                byte[] data = new byte[CHUNK_LENGTH];
                int length = sock.Receive(data);
                byte[] rec = new byte[length > 0 ? length : 0];
                Array.Copy(data, rec, rec.Length);
                return rec;
            }
            /// <summary>
            /// 获取响应首行
            /// </summary>
            /// <returns></returns>
            public string[] read_status_line()
            {
                // "HTTP/1.1 200 OK\r\n" becomes "1.1|200|OK\r\n" and splits into
                // ["1.1","200","OK\r\n"], so the message keeps its line ending. A line that does
                // not match comes back whole and splits into fewer than three parts.
                string[] reg_res = new string[3];//响应首行： 1分割符 2响应代码，0200表示成功，3等于2错误的描述
                string res_line = sock_readLine();
                string pattern = @"^HTTP/(?<1>(\d.\d)) (?<2>(\d+)) (?<3>([\S\s]+))";
                string reg = Regex.Replace(res_line, pattern, @"$1|$2|$3");//不能使用<1>类型
                if (reg != null)
                {
                    reg_res = reg.Split(new char[] { '|' });
                }
                return reg_res;
            }
            //读到\r\n则终止
            public string sock_readLine()
            {
                // Reads one byte at a time so it never consumes bytes past the line. The body
                // readers depend on the socket being left exactly at the body. The returned string
                // includes the trailing "\r\n".
                byte[] bytes = new byte[1];
                int len=1;
                bool IsFinish = false;
                List<byte> bl = new List<byte>();
                while(len>0)
                {
                    len = sock.Receive(bytes);
                    bl.Add(bytes[0]);
                    string character = Encoding.UTF8.GetString(bytes);
                    if (IsFinish && character == "\n") break;
                    if (character == "\r") IsFinish = true;
                }
                return (Encoding.UTF8.GetString(bl.ToArray()));
            }
            //这个方法返回响应header首行到最后一行
            private Hashtable each_response_header()
            {
                // Each line from sock_readLine still ends in "\r\n". The blank line that ends the
                // headers is therefore "\r\n", which has no colon and stops the loop through the
                // split-length check rather than the empty check.
                Hashtable resph = new Hashtable();
                while (true)
                {
                    string rsp = this.sock_readLine();
                    if (rsp.Length > 0)
                    {
                        // Splitting on every colon and rejoining the pieces after the first keeps
                        // colons inside values. For example, "Host: h:8080\r\n" gives key "Host"
                        // and value " h:8080", with the leading space kept. A repeated header name
                        // keeps its last value.
                        string[] spir = rsp.Split(new char[] { ':' });
                        if (spir != null && spir.Length >= 2)
                        {
                            string value = "";
                            for (int j = 1; j < spir.Length; j++)
                            {
                                value = value + spir[j] + ":";
                            }
                            if (value != "") value = value.Remove(value.Length - 1).Replace("\r\n", "");
                            resph[spir[0]] = value;
                        }
                        else
                        {
                            break;
                        }
                    }
                    else break;

                }
                return resph;
            }
        }
        /// <summary>
        /// Status line parts and headers as received; header names are case-sensitive keys and
        /// values keep their leading space.
        /// </summary>
        public struct C_Response
        {
            public string httpv;//开头的http版本
            public string code;//状态代码
            public string msg;//状态描述
            public Hashtable header;
            public C_Response(string httpv, string code, string msg, Hashtable header)
            {
                this.httpv = httpv;
                this.code = code;
                this.msg = msg;
                this.header = header;
            }
            public bool IsSuccess()
            {
                // Treats 200 through 299 as success. A null code converts to 0 and counts as
                // failure, while a non-numeric code throws.
                return (Convert.ToInt32(code) >= 200 && Convert.ToInt32(code) < 300);
            }
        }
        /// <summary>
        /// Name and creation date, copied as text from a bucket listing.
        /// </summary>
        public struct Obucket
        {
            public string name;
            public string CreationDate;
            public Obucket(string n, string c)
            {
                name = n;
                CreationDate = c;
            }
        }
        /// <summary>
        /// Key, last-modified and ETag are raw text copied from the listing XML; only size is
        /// parsed to a number.
        /// </summary>
        public struct OObject
        {
            public string key;
            public string last_modified;
            public string etag;
            public long size;
            public OObject(string k, string l, string e, long s)
            {
                key = k;
                last_modified = l;
                etag = e;
                size = s;
            }
        }
    }
}
