/*
 * Downloads a URL with a GET request and returns the body as bytes or as UTF-8 text, together with
 * the numeric HTTP status. GetHttpContent delegates to GetHttpBytes, which sends the request,
 * copies the response stream through GetBufferByStream, and then closes the stream and the
 * response. The request, response, stream and the copy's buffers all live in instance fields, so
 * concurrent calls on one instance share them. Dispose only clears those fields.
 */
using System;
using System.Net;
using System.Text;

namespace Material.Common
{
    /// <summary>
    /// HTTP连接对象
    /// </summary>
    public class HttpClient : IDisposable
    {
        #region 成员
        /// <summary>
        /// HTTP请求对象
        /// </summary>
        private HttpWebRequest _httpWebRequest;
        /// <summary>
        /// HTTP响应对象
        /// </summary>
        private HttpWebResponse _httpWebResponse;
        /// <summary>
        /// HTTP连接流对象
        /// </summary>
        private System.IO.Stream _conntectStream;
        /// <summary>
        /// 此轮缓冲区
        /// </summary>
        private byte[] _thisBuffer;
        /// <summary>
        /// 其他所有缓冲区
        /// </summary>
        private byte[] _otherBuffer;
        /// <summary>
        /// 临时缓冲区
        /// </summary>
        private byte[] _tempBuffer;
        /// <summary>
        /// 读取字节计量
        /// </summary>
        private int _readCount;
        #endregion
        #region 构造函数
        /// <summary>
        /// 无参构造函数
        /// </summary>
        public HttpClient() { }
        #endregion
        #region 方法
        /// <summary>
        /// 获取HTTP内容数据(字符串型)
        /// </summary>
        /// <param name="url">请求HTTP URL</param>
        /// <param name="statusCode">响应状态码</param>
        /// <returns></returns>
        public string GetHttpContent(string url, out int statusCode)
        {
            string returnValue;
            byte[] buffer = GetHttpBytes(url, out statusCode);
            // An empty body gives string.Empty; any other body is decoded as UTF-8 whatever
            // charset the response declares.
            returnValue = buffer.Length > 0 ? System.Text.Encoding.UTF8.GetString(buffer) : string.Empty;
            buffer = null;
            return returnValue;
        }
        /// <summary>
        /// 获取HTTP内容数据(byte型)
        /// </summary>
        /// <param name="url">请求HTTP URL</param>
        /// <param name="statusCode">响应状态码</param>
        /// <returns></returns>
        public byte[] GetHttpBytes(string url, out int statusCode)
        {
            byte[] returnValue;
            this._httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
            this._httpWebRequest.Method = "GET";
            // Sends the credentials of the current security context, for servers that ask the
            // client to authenticate.
            this._httpWebRequest.Credentials = CredentialCache.DefaultCredentials;
            // HttpWebRequest.GetResponse throws WebException on error statuses such as 404 or 500
            // and on network failure. The exception reaches the caller, and statusCode is only
            // observed when a response is returned.
            this._httpWebResponse = (HttpWebResponse)_httpWebRequest.GetResponse();
            this._conntectStream = _httpWebResponse.GetResponseStream();
            // The body is read in full before the status is taken and before the stream is closed;
            // closing first would leave nothing to read.
            returnValue = GetBufferByStream(this._conntectStream);
            statusCode = (int)this._httpWebResponse.StatusCode;
            this._conntectStream.Close();
            this._conntectStream.Dispose();
            this._httpWebResponse.Close();
            this._httpWebResponse.Dispose();
            return returnValue;
        }
        /// <summary>
        /// IDispose接口成员 - 释放内存
        /// </summary>
        public void Dispose()
        {
            // Only drops references. On its normal path GetHttpBytes has already closed the stream
            // and the response, and nothing here closes them.
            this._httpWebRequest = null;
            this._httpWebResponse = null;
            this._conntectStream = null;
            this._thisBuffer = null;
            this._otherBuffer = null;
            this._tempBuffer = null;
            this._readCount = 0;
        }
        /// <summary>
        /// 获取缓冲buffer
        /// </summary>
        /// <param name="conntectStream">连接返回的文件流</param>
        /// <returns></returns>
        private byte[] GetBufferByStream(System.IO.Stream conntectStream)
        {
            // Reads the stream in 128-byte chunks until Read returns 0, appending each chunk to a
            // new, larger array, so each chunk also copies every byte read so far. Example: a
            // 300-byte body read as 128, 128 and 44 bytes grows the result to 128, 256 and then
            // 300 bytes, and a fourth Read returning 0 ends the loop.
            byte[] returnValue = new byte[0];
            this._thisBuffer = new byte[128];
            this._otherBuffer = new byte[0];
            this._tempBuffer = new byte[0];
            while (true)
            {
                this._readCount = conntectStream.Read(this._thisBuffer, 0, this._thisBuffer.Length);
                if (this._readCount == 0)
                {
                    break;
                }
                // Both branches append exactly _readCount bytes to the end of returnValue; a full
                // chunk is simply copied straight from _thisBuffer.
                if (this._readCount == this._thisBuffer.Length)
                {
                    //  读取的字节等于了设置的字节数量时，作如下处理
                    //  1.保存returnValue中的值到_tempBuffer中
                    //  2.定义一个returnValue的拷贝副本（原值+_readCount）
                    //  3.赋值副本的每个值到returnValue中
                    this._tempBuffer = returnValue;
                    returnValue = new byte[returnValue.Length + this._readCount];
                    Array.Copy(this._tempBuffer, 0, returnValue, 0, this._tempBuffer.Length);
                    Array.Copy(this._thisBuffer, 0, returnValue, this._tempBuffer.Length, this._readCount);
                }
                else
                {
                    //  读取的字节不等于（小于）了设置的字节数量时，作如下处理
                    //  1.保存读取后剩余的字节到_otherBuffer中
                    //  2.保存returnValue中的值到_tempBuffer中
                    //  2.定义一个returnValue的拷贝副本（原值+_readCount）
                    //  3.赋值副本的每个值到returnValue中
                    this._otherBuffer = new byte[this._readCount];
                    Array.Copy(this._thisBuffer, 0, this._otherBuffer, 0, this._readCount);
                    this._tempBuffer = returnValue;
                    returnValue = new byte[returnValue.Length + this._readCount];
                    Array.Copy(this._tempBuffer, 0, returnValue, 0, this._tempBuffer.Length);
                    Array.Copy(this._otherBuffer, 0, returnValue, this._tempBuffer.Length, this._readCount);
                }
            }
            return returnValue;
        }
        #endregion
    }
}
