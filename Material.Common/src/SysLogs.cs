/*
 * Reports client errors to a remote upload endpoint and keeps failed reports in local XML for a
 * later retry. SendErrorLog copies its arguments into instance fields and calls Send. Send builds
 * a GET query from those fields and sends it through one reused HttpClient. On any failure or
 * unaccepted result code, it appends the same fields as a Log element through WriteErrorLog.
 * SendErrorLog then takes saved rows from ReadErrorLog, which empties the file it reads, and loads
 * each row back into the fields before calling Send again. Because Send reads only the fields,
 * they must be set before each call to it.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Collections.Generic;

namespace Material.Common
{
    /// <summary>
    /// 理赔系统 - 操作日志
    /// </summary>
    public class SysLogs : IDisposable
    {
        #region 成员
        /// <summary>
        /// 客户端版本号
        /// </summary>
        private string _clientVersion;
        /// <summary>
        /// 异常信息描述
        /// </summary>
        private string _exceptionInfo;
        /// <summary>
        /// HTTP请求方式类型
        /// </summary>
        private int _requestMethodType;
        /// <summary>
        /// HTTP请求方式URL地址
        /// </summary>
        private string _requestURL;
        /// <summary>
        /// HTTP提交协议(JSON格式)
        /// </summary>
        private string _requestParamJson;
        /// <summary>
        /// HTTP响应状态码(JSON格式)
        /// </summary>
        private string _httpCode;
        /// <summary>
        /// 操作人ID
        /// </summary>
        private string _userID;
        /// <summary>
        /// 平台类型
        /// </summary>
        private int _platformCode;
        /// <summary>
        /// 错误日志接口完整URL地址
        /// </summary>
        private string _bugWebURL;
        /// <summary>
        /// HTTP请求响应的内容
        /// </summary>
        private string _responseContent;
        /// <summary>
        /// HTTP响应状态码
        /// </summary>
        private string _responseCode;
        /// <summary>
        /// HTTP响应状态码
        /// </summary>
        private int _statusCode;
        /// <summary>
        /// HTTP响应状态对象集合
        /// </summary>
        private IDictionary<string, object> _responseStatusList;
        /// <summary>
        /// Http Client对象
        /// </summary>
        private HttpClient _http;
        /// <summary>
        /// 本地存储错误日志的二维数据
        /// </summary>
        private string[,] _errLogValues;
        #endregion
        #region 构造函数
        /// <summary>
        /// 无参构造函数
        /// </summary>
        public SysLogs() { }
        #endregion
        #region 方法
        /// <summary>
        /// 错误日志信息上传
        /// </summary>
        /// <param name="clientVersion">客户端版本号</param>
        /// <param name="exceptionInfo">异常信息描述</param>
        /// <param name="requestMethodType">HTTP请求方式类型</param>
        /// <param name="requestURL">HTTP请求方式URL地址</param>
        /// <param name="httpCode">HTTP响应状态码(JSON格式)</param>
        /// <param name="userID">操作人ID</param>
        /// <param name="platformCode">平台类型</param>
        public void SendErrorLog(string clientVersion, string exceptionInfo, int requestMethodType, string requestURL, string httpCode, string userID, int platformCode)
        {
            this._clientVersion = clientVersion;
            this._exceptionInfo = exceptionInfo;
            this._requestMethodType = requestMethodType;
            this._requestURL = requestURL;
            // Built from the query string of requestURL; a URL without '?' gives an empty string.
            this._requestParamJson = this.ConvertParamsToJson(requestURL);
            this._httpCode = httpCode;
            this._userID = userID;
            this._platformCode = platformCode;
            //  尝试上传异常日志
            this.Send();
            //  当异常日志上传失败时，会把异常日志保存在本地，此处读取失败的历史日志
            //  假如读取到了，在尝试上传。
            this._errLogValues = ReadErrorLog();
            // ReadErrorLog returns null when it finds no file or no Log element, and then no retry
            // happens.
            if (this._errLogValues != null)
            {
                // Each row has nine columns in the attribute order WriteErrorLog uses: 0 ID, 1
                // ClientVersion, 2 ExceptionInfo, 3 RequestMethodType, 4 RequestURL, 5
                // RequestParamJson, 6 HTTPCode, 7 UserID, 8 PlatformCode. The ID column is not
                // sent.
                for (int i = 0; i < this._errLogValues.GetLength(0); i++)
                {
                    this._clientVersion = this._errLogValues[i, 1];
                    this._exceptionInfo = this._errLogValues[i, 2];
                    // int.Parse is outside any try, so a non-numeric RequestMethodType or
                    // PlatformCode in the file throws out of SendErrorLog. Attributes that are
                    // missing have already been replaced by "0".
                    this._requestMethodType = int.Parse(this._errLogValues[i, 3]);
                    this._requestURL = this._errLogValues[i, 4];
                    // The stored JSON is reused as it is and not derived again from the URL.
                    this._requestParamJson = this._errLogValues[i, 5];
                    this._httpCode = this._errLogValues[i, 6];
                    this._userID = this._errLogValues[i, 7];
                    this._platformCode = int.Parse(this._errLogValues[i, 8]);
                    //  尝试发送
                    this.Send();
                }
            }
        }
        /// <summary>
        /// IDispose接口成员 - 释放内存
        /// </summary>
        public void Dispose()
        {
            this._clientVersion = null;
            this._exceptionInfo = null;
            this._requestMethodType = 0;
            this._requestURL = null;
            this._requestParamJson = null;
            this._httpCode = null;
            this._userID = null;
            this._platformCode = 0;
            this._bugWebURL = null;
            this._responseContent = null;
            this._responseCode = null;
            this._statusCode = 0;
            if (this._http != null)
            {
                this._http.Dispose();
            }
            this._http = null;
        }
        /// <summary>
        /// 提交异常数据
        /// </summary>
        private void Send()
        {
            // Doubled braces are escaped by string.Format and come out as single braces. The eight
            // fields are inserted into the query as plain text, in placeholder order.
            this._bugWebURL = string.Format("{{appHost}}/erroronline/upload?ClientVersion={0}&ExceptionInfo={1}&RequestMethodType={2}&RequestURL={3}&RequestParamJson={4}&HTTPCode={5}&UserID={6}&PlatformCode={7}"
                                                , this._clientVersion
                                                , this._exceptionInfo
                                                , this._requestMethodType
                                                , this._requestURL
                                                , this._requestParamJson
                                                , this._httpCode
                                                , this._userID
                                                , this._platformCode);
            // One HttpClient is created on first use and reused for the original send and every
            // retry.
            if (this._http == null)
            {
                this._http = new HttpClient();
            }
            try
            {
                this._responseContent = this._http.GetHttpContent(this._bugWebURL, out this._statusCode);
                // Only top-level properties with plain values are kept, so ResultCode must be a
                // primitive to be found.
                this._responseStatusList = JsonHelper.ConvertJsonToKeyValues(this._responseContent);
                // An empty dictionary maps to "-1". A non-empty one without ResultCode throws
                // KeyNotFoundException, which the catch below handles like any other failure.
                if (this._responseStatusList.Count > 0)
                {
                    this._responseCode = this._responseStatusList["ResultCode"].ToString();
                }
                else
                {
                    this._responseCode = "-1";
                }
                // "0" and the three other listed codes count as delivered; any other code throws
                // so that the catch stores the entry.
                if (!this._responseCode.Equals("0"))
                {
                    if (!this._responseCode.Equals("{appCode}2013") && !this._responseCode.Equals("{appCode}2020") && !this._responseCode.Equals("{appCode}2010"))
                    {
                        throw new Exception();
                    }
                }
            }
            catch (Exception)
            {
                // Any failure in the try appends the current field values to the local log: a
                // network error, an error status thrown by GetResponse, unparsable JSON or an
                // unaccepted code. An exception from WriteErrorLog itself leaves Send.
                this.WriteErrorLog(this._clientVersion, this._exceptionInfo, this._requestMethodType, this._requestURL, this._requestParamJson, this._httpCode, this._userID, this._platformCode);
            }
        }
        /// <summary>
        /// 写入错误日志
        /// </summary>
        /// <param name="clientVersion">客户端版本号</param>
        /// <param name="exceptionInfo">异常信息描述</param>
        /// <param name="requestMethodType">HTTP请求方式类型</param>
        /// <param name="requestURL">HTTP请求方式URL地址</param>
        /// <param name="requestParamJson">HTTP提交协议(JSON格式)</param>
        /// <param name="httpCode">HTTP响应状态码(JSON格式)</param>
        /// <param name="userID">操作人ID</param>
        /// <param name="platformCode">平台类型</param>
        private void WriteErrorLog(string clientVersion, string exceptionInfo, int requestMethodType, string requestURL, string requestParamJson, string httpCode, string userID, int platformCode)
        {
            //  检查文件
            string _tempPath = Path.GetTempPath();
            // The path is plain concatenation: the temp path, then this directory name, then the
            // file name, with nothing inserted between the last two.
            string _errLogDirName = "ZalvaVoErrorLogs";
            string _errLogFileName = "errlog.dat";
            string _errLogDirPath = _tempPath + _errLogDirName;
            string _errLogEntirePath = _errLogDirPath + _errLogFileName;
            if (!Directory.Exists(_errLogDirPath))
            {
                Directory.CreateDirectory(_errLogDirPath);
            }
            XmlDocument document;
            XmlDeclaration declaration;
            XmlElement rootEle;
            // A new document starts with an XML declaration and an empty ErrorLog root; an
            // existing file is loaded, and the entry is added under its ErrorLog root.
            if (!File.Exists(_errLogEntirePath))
            {
                document = new XmlDocument();
                declaration = document.CreateXmlDeclaration("1.0", "UTF-8", null);
                document.AppendChild(declaration);
                rootEle = document.CreateElement("ErrorLog");
                document.AppendChild(rootEle);
            }
            else
            {
                document = new XmlDocument();
                // A null XmlResolver stops the loader from fetching external resources that the
                // file refers to.
                document.XmlResolver = null;
                document.Load(_errLogEntirePath);
                declaration = null;
                rootEle = (XmlElement)document.SelectSingleNode("ErrorLog");
            }
            //  写入内容
            XmlElement logEle = document.CreateElement("Log");
            XmlAttribute logAtr = document.CreateAttribute("ID");
            // Each entry gets a new upper-case GUID as its ID.
            logAtr.Value = Guid.NewGuid().ToString().ToUpper();
            logEle.Attributes.Append(logAtr);
            logAtr = document.CreateAttribute("ClientVersion");
            logAtr.Value = clientVersion;
            logEle.Attributes.Append(logAtr);
            logAtr = document.CreateAttribute("ExceptionInfo");
            logAtr.Value = exceptionInfo;
            logEle.Attributes.Append(logAtr);
            logAtr = document.CreateAttribute("RequestMethodType");
            logAtr.Value = requestMethodType.ToString();
            logEle.Attributes.Append(logAtr);
            logAtr = document.CreateAttribute("RequestURL");
            logAtr.Value = requestURL;
            logEle.Attributes.Append(logAtr);
            logAtr = document.CreateAttribute("RequestParamJson");
            logAtr.Value = requestParamJson;
            logEle.Attributes.Append(logAtr);
            logAtr = document.CreateAttribute("HTTPCode");
            logAtr.Value = httpCode;
            logEle.Attributes.Append(logAtr);
            logAtr = document.CreateAttribute("UserID");
            logAtr.Value = userID;
            logEle.Attributes.Append(logAtr);
            logAtr = document.CreateAttribute("PlatformCode");
            logAtr.Value = platformCode.ToString();
            logEle.Attributes.Append(logAtr);
            // The whole document is saved after each entry, so the file grows by one Log element
            // per failed send.
            rootEle.AppendChild(logEle);
            document.Save(_errLogEntirePath);
            logAtr = null;
            logEle = null;
            rootEle = null;
            declaration = null;
            document = null;
        }
        /// <summary>
        /// 读取历史错误日志
        /// </summary>
        /// <returns></returns>
        private string[,] ReadErrorLog()
        {
            //  检查文件
            string _tempPath = Path.GetTempPath();
            // This path is built with '/' separators: the temp path, then MaterialClaim, then
            // errlog.dat.
            string _errLogDirName = "MaterialClaim";
            string _errLogFileName = "errlog.dat";
            string _errLogDirPath = _tempPath + @"/" + _errLogDirName;
            string _errLogEntirePath = _errLogDirPath + @"/" + _errLogFileName;
            if (!Directory.Exists(_errLogDirPath))
            {
                Directory.CreateDirectory(_errLogDirPath);
            }
            string[,] returnValue;
            XmlDocument document;
            XmlNode rootNode;
            XmlNodeList child;
            if (!File.Exists(_errLogEntirePath))
            {
                returnValue = null;
            }
            else
            {
                document = new XmlDocument();
                document.XmlResolver = null;
                document.Load(_errLogEntirePath);
                rootNode = document.SelectSingleNode("ErrorLog");
                child = rootNode.SelectNodes("Log");
                if (child != null && child.Count > 0)
                {
                    // One row per Log element, with nine columns. Missing attributes become empty
                    // strings, except RequestMethodType and PlatformCode, which become "0" so that
                    // int.Parse in SendErrorLog succeeds.
                    returnValue = new string[child.Count, 9];
                    for (int i = 0; i < child.Count; i++)
                    {
                        returnValue[i, 0] = child[i].Attributes["ID"] == null ? string.Empty : child[i].Attributes["ID"].Value;
                        returnValue[i, 1] = child[i].Attributes["ClientVersion"] == null ? string.Empty : child[i].Attributes["ClientVersion"].Value;
                        returnValue[i, 2] = child[i].Attributes["ExceptionInfo"] == null ? string.Empty : child[i].Attributes["ExceptionInfo"].Value;
                        returnValue[i, 3] = child[i].Attributes["RequestMethodType"] == null ? "0" : child[i].Attributes["RequestMethodType"].Value;
                        returnValue[i, 4] = child[i].Attributes["RequestURL"] == null ? string.Empty : child[i].Attributes["RequestURL"].Value;
                        returnValue[i, 5] = child[i].Attributes["RequestParamJson"] == null ? string.Empty : child[i].Attributes["RequestParamJson"].Value;
                        returnValue[i, 6] = child[i].Attributes["HTTPCode"] == null ? string.Empty : child[i].Attributes["HTTPCode"].Value;
                        returnValue[i, 7] = child[i].Attributes["UserID"] == null ? string.Empty : child[i].Attributes["UserID"].Value;
                        returnValue[i, 8] = child[i].Attributes["PlatformCode"] == null ? "0" : child[i].Attributes["PlatformCode"].Value;
                    }
                    // RemoveAll clears the root's children and attributes, and the save empties
                    // the file before any retry is sent. Entries that fail again go through
                    // WriteErrorLog.
                    rootNode.RemoveAll();
                    document.Save(_errLogEntirePath);
                }
                else
                {
                    returnValue = null;
                }
            }

            child = null;
            rootNode = null;
            document = null;
            return returnValue;
        }
        /// <summary>
        /// 转换查询参数为JSON格式
        /// </summary>
        /// <param name="url">请求URL，包含参数部分</param>
        /// <returns></returns>
        private string ConvertParamsToJson(string url)
        {
            if (!url.Contains('?')) { return string.Empty; }
            string returnValue;
            StringBuilder sbl;
            string paramStr;
            string[] paramAry;
            try
            {
                sbl = new StringBuilder();
                // Only the text between the first '?' and any later '?' is used, split on '&' into
                // name=value pairs. A pair without '=' makes Split('=')[1] throw
                // IndexOutOfRangeException, which the catch turns into an empty string.
                paramStr = url.Split('?')[1];
                paramAry = paramStr.Split('&');
                if (paramAry != null && paramAry.Length > 0)
                {
                    sbl.Append("{");
                    for (int i = 0; i < paramAry.Length; i++)
                    {
                        // The closing brace is added only with the last pair, and every value is
                        // quoted as a string. Example: ?id=7 gives {"id":"7"}.
                        if (i == paramAry.Length - 1)
                        {
                            sbl.Append(string.Format("\"{0}\":\"{1}\"", paramAry[i].Split('=')[0], paramAry[i].Split('=')[1]));
                            sbl.Append("}");
                        }
                        else
                        {
                            sbl.Append(string.Format(",\"{0}\":\"{1}\"", paramAry[i].Split('=')[0], paramAry[i].Split('=')[1]));
                        }
                    }
                }
            }
            catch (Exception)
            {
                returnValue = string.Empty;
                return returnValue;
            }

            paramStr = null;
            paramAry = null;
            return sbl.ToString();
        }
        #endregion
    }
}
