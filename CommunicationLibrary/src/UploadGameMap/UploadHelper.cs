/*
 * Turns a nested JSON game-map description into a list of story nodes and posts it to a server on
 * a background thread. UploadJsonData checks its arguments, builds a fresh mainData and starts
 * RealWork. RealWork parses the JSON into mainData.NodeList, serializes mainData back to JSON
 * bytes (which also sets fileName), then frames those bytes with a "CG" header and sends them with
 * WebClient.UploadDataAsync. Progress and outcome are reported only through the statusCode and
 * uploadErrorMessage fields, written from the worker thread or the WebClient callback. Dispose
 * writes uploadErrorMessage to a dated log file unless the status is RESULT_CODE_GSDEFAULT, then
 * clears every field.
 */
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace CommunicationLibrary.UploadGameMap
{
    /// <summary>
    /// 上传数据辅助类
    /// </summary>
    public class UploadHelper : IDisposable
    {
        /// <summary>
        /// 留存的数据
        /// </summary>
        private GameMapInfo mainData = null;

        /// <summary>
        /// 处理结果
        /// </summary>
        private string statusCode;
        /// <summary>
        /// 处理结果
        /// </summary>
        public string StatusCode
        {
            // Stays empty until validation, a work stage or an upload callback assigns it;
            // UploadJsonData returns before the work ends, so callers read this later to learn the
            // result.
            get { return statusCode; }
        }

        /// <summary>
        /// 用户编号
        /// </summary>
        private int userId;

        /// <summary>
        /// 最终上传的文件名
        /// </summary>
        private string fileName;

        /// <summary>
        /// 错误信息
        /// </summary>
        private StringBuilder uploadErrorMessage;

        /// <summary>
        /// 目标Url
        /// </summary>
        public string BaseUrl;

        /// <summary>
        /// 构造
        /// </summary>
        public UploadHelper()
        {
            // fileName starts empty, and UploadData sends nothing while it is empty;
            // WriteBinanryFile sets it once the payload is non-empty.
            statusCode = string.Empty;
            fileName = string.Empty;
            uploadErrorMessage = new StringBuilder();
            // BaseUrl is a public field, so a caller may replace it before uploading; UploadData
            // reads it only when it posts.
            BaseUrl = ApplicationConst.THE_LOGIN_HOST + ApplicationConst.THE_POST_URL;
        }

        #region 公开接口方法
        /// <summary>
        /// 上传数据Json
        /// </summary>
        /// <param name="jsonData"></param>
        /// <param name="gameIndex"></param>
        /// <param name="gameVer"></param>
        public void UploadJsonData(string jsonData,int gameIndex,string gameVer,int uId)
        {
            // Failing this check records DATA_DENGROUS and uploads nothing.
            if (string.IsNullOrEmpty(jsonData) || gameIndex <= 0 || string.IsNullOrEmpty(gameVer) || uId < 0)
            {
                statusCode = ApplicationConst.DATA_DENGROUS;
                return;
            }
            // userId is kept for the file name WriteBinanryFile builds; mainData is replaced on
            // each call, so nodes from an earlier call are not carried over. This overload passes
            // an empty string where the other passes dataStruVer.
            userId = uId;
            mainData = new GameMapInfo("", gameIndex, gameVer);
            // Each call starts its own thread and returns at once; the JSON string reaches
            // RealWork as its object argument.
            Thread tmpThread = new Thread(new ParameterizedThreadStart(RealWork));
            tmpThread.Start(jsonData);
        }

        /// <summary>
        /// 重载
        /// </summary>
        /// <param name="jsonData"></param>
        /// <param name="gameIndex"></param>
        /// <param name="gameVer"></param>
        public void UploadJsonData(string jsonData, int gameIndex, string gameVer, string dataStruVer, int uId)
        {
            // Same checks as the other overload.
            if (string.IsNullOrEmpty(jsonData) || gameIndex <= 0 || string.IsNullOrEmpty(gameVer) || uId < 0)
            {
                statusCode = ApplicationConst.DATA_DENGROUS;
                return;
            }
            // An empty structure version is replaced by DATA_STRUCE_VALUE before mainData is
            // built.
            if(string.IsNullOrEmpty(dataStruVer))
            {
                dataStruVer = ApplicationConst.DATA_STRUCE_VALUE;
            }
            userId = uId;
            mainData = new GameMapInfo(dataStruVer, gameIndex, gameVer);
            Thread tmpThread = new Thread(new ParameterizedThreadStart(RealWork));
            tmpThread.Start(jsonData);
        }
        #endregion

        #region 执行工作线程
        /// <summary>
        /// 实际工作部分
        /// </summary>
        /// <param name="data"></param>
        private void RealWork(object data)
        {
            // Three stages run in order, each with its own catch: a parse failure sets
            // RESULT_CODE_GFFAIL and stops, a serialization failure sets RESULT_CODE_DELFAIL and
            // stops, and an upload failure sets RESULT_CODE_DELFAIL. These messages go to the
            // console only, not to uploadErrorMessage, so the log written by Dispose does not
            // include them.
            try
            {
                AnalysisJsonData(data.ToString());
            }
            catch(Exception e)
            {
                Console.WriteLine("Analysis Data happen error:"+e.Message+"StackTrace:"+e.StackTrace+"\r\n");
                statusCode = ApplicationConst.RESULT_CODE_GFFAIL;
                return;
            }

            List<byte> binanryData = null;
            try
            {
                binanryData = WriteBinanryFile();
            }
            catch(Exception e)
            {
                Console.WriteLine("Convert Into Binanry happen error:" + e.Message + "StackTrace:" + e.StackTrace + "\r\n");
                statusCode = ApplicationConst.RESULT_CODE_DELFAIL;
                return;
            }

            try
            {
                // An empty or null payload skips the upload, and statusCode keeps whatever value
                // it already had.
                if (binanryData != null && binanryData.Count > 0)
                {
                    UploadData(binanryData);
                }
            }
            catch(Exception e)
            {
                Console.WriteLine("Upload data happen error:" + e.Message + "StackTrace:" + e.StackTrace + "\r\n");
                statusCode = ApplicationConst.RESULT_CODE_DELFAIL;
            }
        }
        #endregion

        #region 数据提取
        /// <summary>
        /// 解析Json数据
        /// </summary>
        /// <param name="jsonData"></param>
        private void AnalysisJsonData(string jsonData)
        {
            // Expects three levels of JSON-in-strings: the top table's
            // INITPARAM_REPRESENT_FUNCTION value is JSON for a table of plots, each plot's value
            // under the same key is JSON for a table of events, and each event is a table holding
            // a type and a parameter string. A missing or empty key at the top level leaves
            // NodeList empty without an error.
            if (string.IsNullOrEmpty(jsonData))
            {
                Console.WriteLine("jsonData IS NULL");
                return;
            }
            Hashtable tempHashTable = CommonTools.JsonToHash(jsonData);
            if (tempHashTable != null && tempHashTable.Count > 0 && tempHashTable.ContainsKey(ApplicationConst.INITPARAM_REPRESENT_FUNCTION)
                && !string.IsNullOrEmpty(tempHashTable[ApplicationConst.INITPARAM_REPRESENT_FUNCTION].ToString()))
            {
                // The game name is optional; without it mainData.GameName keeps the value the
                // GameMapInfo constructor gave it.
                if (tempHashTable.ContainsKey(ApplicationConst.TITLE_REPRESENT_GAME) && !string.IsNullOrEmpty(tempHashTable[ApplicationConst.TITLE_REPRESENT_GAME].ToString()))
                {
                    mainData.GameName = tempHashTable[ApplicationConst.TITLE_REPRESENT_GAME].ToString();
                }
                Hashtable tableA = CommonTools.JsonToHash(tempHashTable[ApplicationConst.INITPARAM_REPRESENT_FUNCTION].ToString());
                if (tableA != null && tableA.Count > 0)
                {
                    foreach (DictionaryEntry item in tableA)
                    {
                        Hashtable tableB = item.Value as Hashtable;
                        if (tableB.ContainsKey(ApplicationConst.INITPARAM_REPRESENT_FUNCTION) && !string.IsNullOrEmpty(tableB[ApplicationConst.INITPARAM_REPRESENT_FUNCTION].ToString()))
                        {
                            Hashtable tableC = CommonTools.JsonToHash(tableB[ApplicationConst.INITPARAM_REPRESENT_FUNCTION].ToString());
                            if (tableC != null && tableC.Count > 0)
                            {
                                // tempIndex advances for every event, including types that produce
                                // no node, but not for choose-case events rejected below, because
                                // their continue skips the increment. Example: jump, rejected
                                // choose-case, show-choice gives ids plot/0 and plot/1. The order
                                // comes from the Hashtable's enumeration order.
                                int tempIndex = 0;
                                foreach (DictionaryEntry nodeValue in tableC)
                                {
                                    Hashtable tableD = nodeValue.Value as Hashtable;
                                    MapNodeInfo tempNodInfo = new MapNodeInfo();
                                    if (tableD.ContainsKey(ApplicationConst.TFUNCTION_REPRESENT_TYPE) && tableD.ContainsKey(ApplicationConst.INITPARAM_STRING_CODE))
                                    {
                                        // Only jump-to-story, show-choice and choose-case events
                                        // become nodes, and only when both the type and the
                                        // parameter-string keys are present.
                                        if (tableD[ApplicationConst.TFUNCTION_REPRESENT_TYPE].ToString().Equals(ApplicationConst.FUNCODE_TJUMPTOSTORY)
                                            || tableD[ApplicationConst.TFUNCTION_REPRESENT_TYPE].ToString().Equals(ApplicationConst.FUNCODE_TSHOWCHOICE)
                                             || tableD[ApplicationConst.TFUNCTION_REPRESENT_TYPE].ToString().Equals(ApplicationConst.FUNCODE_TCHOOSECASE))
                                        {
                                            // A choose-case event is kept only when
                                            // ValidateEventParamCodeType finds
                                            // FUNCODE_JUMPROLLBACKINDEX in its first segment and a
                                            // jump-to-story code in its fourth.
                                            if (tableD[ApplicationConst.TFUNCTION_REPRESENT_TYPE].ToString().Equals(ApplicationConst.FUNCODE_TCHOOSECASE)
                                               && !ValidateEventParamCodeType(tableD[ApplicationConst.INITPARAM_STRING_CODE].ToString(), ApplicationConst.FUNCODE_JUMPROLLBACKINDEX)) continue;
                                            StringBuilder nodeId = new StringBuilder();
                                            // NodeId is the plot name, DATA_SPRIT, then the
                                            // event's index, for example "plotA" + DATA_SPRIT +
                                            // "2".
                                            nodeId.Append(tableB[ApplicationConst.TABLE_PLOTNAME].ToString());
                                            nodeId.Append(ApplicationConst.DATA_SPRIT);
                                            nodeId.Append(tempIndex);
                                            tempNodInfo.NodeId = nodeId.ToString();
                                            tempNodInfo.StoryName = tableB[ApplicationConst.PLOT_STORY_NAME].ToString();
                                            tempNodInfo.NodeContent = GetNodeContentByParamer(tableD[ApplicationConst.INITPARAM_STRING_CODE].ToString(), tableD[ApplicationConst.TFUNCTION_REPRESENT_TYPE].ToString());
                                            tempNodInfo.NodeType = tableD[ApplicationConst.TFUNCTION_REPRESENT_TYPE].ToString();
                                            mainData.NodeList.Add(tempNodInfo);
                                        }
                                    }
                                    tempIndex++;
                                }
                            }
                        }
                        else
                        {
                            // A plot with no nested event JSON still yields one node: index 0,
                            // empty content and type FUNCODE_TEND.
                            MapNodeInfo tempNodInfo = new MapNodeInfo();
                            StringBuilder nodeId = new StringBuilder();
                           nodeId.Append(tableB[ApplicationConst.TABLE_PLOTNAME].ToString());
                            nodeId.Append(ApplicationConst.DATA_SPRIT);
                            nodeId.Append(0);
                            tempNodInfo.NodeId =nodeId.ToString();
                            tempNodInfo.StoryName = tableB[ApplicationConst.PLOT_STORY_NAME].ToString();
                            tempNodInfo.NodeContent = "";
                            tempNodInfo.NodeType = ApplicationConst.FUNCODE_TEND;
                            mainData.NodeList.Add(tempNodInfo);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 根据参数来返回节点内容
        /// </summary>
        /// <param name="paramData"></param>
        /// <param name="eventCode"></param>
        private string GetNodeContentByParamer(string paramData,string eventCode)
        {
            // Picks one field from the parameter string by event type, drops its last character,
            // then strips ASCII double quotes and the “ character. Example for jump-to-story:
            // [1,"Intro"] splits on ',' into [1 and "Intro"]; removing the last character gives
            // "Intro", and removing the quotes gives Intro.
            if (string.IsNullOrEmpty(paramData)) return "";
            if (eventCode.Equals(ApplicationConst.FUNCODE_TJUMPTOSTORY))
            {
                // Splitting on every comma means a field that itself contains a comma is cut at
                // that comma.
                string[] tempSpliter = paramData.Split(',');
                if (tempSpliter != null && tempSpliter.Length > 1)
                {
                    StringBuilder reVal = new StringBuilder();
                    reVal.Append(tempSpliter[1]);
                    reVal = reVal.Remove(reVal.Length - 1, 1);
                    reVal = reVal.Replace("\"", "");
                    reVal = reVal.Replace("“", "");
                    return reVal.ToString();
                }
            }
            else if (eventCode.Equals(ApplicationConst.FUNCODE_TSHOWCHOICE))
            {
                string[] tempSpliter = paramData.Split(',');
                // Show-choice takes the third comma-separated field, so at least three fields are
                // needed.
                if (tempSpliter != null && tempSpliter.Length > 2)
                {
                    StringBuilder reVal = new StringBuilder();
                    reVal.Append(tempSpliter[2]);
                    reVal = reVal.Remove(reVal.Length - 1, 1);
                    reVal = reVal.Replace("\"", "");
                    reVal = reVal.Replace("“", "");
                    return reVal.ToString();
                }
            }
            else if (eventCode.Equals(ApplicationConst.FUNCODE_TCHOOSECASE))
            {
                // Choose-case splits on the literal "],[" and takes the sixth segment, so more
                // than five segments are needed.
                string[] tempSpliter = paramData.Split(new string[] { "],[" },StringSplitOptions.None);
                if (tempSpliter != null && tempSpliter.Length > 5)
                {
                    StringBuilder reVal = new StringBuilder();
                    reVal.Append(tempSpliter[5]);
                    reVal = reVal.Remove(reVal.Length - 1, 1);
                    reVal = reVal.Replace("\"", "");
                    reVal = reVal.Replace("“", "");
                    return reVal.ToString();
                }
            }
            // An unknown event code or too few fields gives empty content instead of an exception.
            return "";
        }

        /// <summary>
        /// 验证事件类型
        /// </summary>
        /// <param name="jsonParam"></param>
        private bool ValidateEventParamCodeType(string jsonParam,string idendentCode)
        {
            // Splits on "],[" and needs at least four segments. The checks are substring searches,
            // so a code that merely contains the wanted text also matches.
            if (string.IsNullOrEmpty(jsonParam)) return false;
            string[] tempSpliter = jsonParam.Split(new string[] { "],[" }, StringSplitOptions.None);
            if (tempSpliter != null && tempSpliter.Length > 3)
            {
                if (tempSpliter[0].IndexOf(idendentCode) >= 0 && tempSpliter[3].IndexOf(ApplicationConst.FUNCODE_TJUMPTOSTORY) >= 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 解析老地图格式
        /// </summary>
        /// <param name="jsonData"></param>
        private void AnalysisOldJsonData(string jsonData)
        {
        }
        /// <summary>
        /// 解析新自定义格式
        /// </summary>
        /// <param name="jsonData"></param>
        private void AnalysisNewJsonData(string jsonData)
        {
        }

        /// <summary>
        /// 生成二进制
        /// </summary>
        /// <returns></returns>
        private List<byte> WriteBinanryFile()
        {
            // The payload is the JSON form of mainData. fileName is userId, game index and game
            // version joined by DATA_SPRIT, followed by DEFAULT_FILE_LAST_FIX; for user 7, game 3
            // and version 1.0 that is "7" + DATA_SPRIT + "3" + DATA_SPRIT + "1.0" +
            // DEFAULT_FILE_LAST_FIX. It returns null only when mainData is null.
            if (mainData != null)
            {
                List<byte> reBianryList = ConvertObjectToJsonData();
                if(reBianryList != null && reBianryList.Count > 0)
                {
                    StringBuilder tempFileName = new StringBuilder();
                    tempFileName.Append(userId + ApplicationConst.DATA_SPRIT + mainData.GameIndexNum + ApplicationConst.DATA_SPRIT + mainData.GameVersion + ApplicationConst.DEFAULT_FILE_LAST_FIX);
                    fileName = tempFileName.ToString(); 
                }
                return reBianryList;
            }
            return null;
        }

        /// <summary>
        /// 把对象序列化成二进制
        /// </summary>
        private List<byte> ConvertObjectToBinaneryData()
        {
            // Builds a length-prefixed layout. It holds the structure version, the game index, a
            // divider, the game version, the node count, a divider, the total byte length of the
            // node records, a divider, then the records themselves. Each record holds NodeId,
            // StoryName and NodeContent, each preceded by its UTF-8 byte length; NodeType is not
            // written.
            List<byte> reDataList = new List<byte>();
            byte[] divideFlag = Encoding.UTF8.GetBytes(ApplicationConst.DATA_DIVIDE_SIGN);
            if (mainData != null)
            {
                byte[] tempData = Encoding.UTF8.GetBytes(mainData.MapDataStructVerion);
                if (tempData != null)
                {
                    reDataList.AddRange(CommonTools.ConvertIntToByteArray(tempData.Length));
                    reDataList.AddRange(tempData);
                }
                reDataList.AddRange(CommonTools.ConvertIntToByteArray(mainData.GameIndexNum));
                reDataList.AddRange(divideFlag);

                tempData = null;
                tempData = Encoding.UTF8.GetBytes(mainData.GameVersion);
                if (tempData != null)
                {
                    reDataList.AddRange(CommonTools.ConvertIntToByteArray(tempData.Length));
                    reDataList.AddRange(tempData);
                }
                reDataList.AddRange(CommonTools.ConvertIntToByteArray(mainData.NodeList.Count));
                reDataList.AddRange(divideFlag);
               
                List<byte> dataTemp = new List<byte>();
                foreach(MapNodeInfo nodeInfo in mainData.NodeList)
                {
                    tempData = null;
                    tempData = Encoding.UTF8.GetBytes(nodeInfo.NodeId);
                    if (tempData != null)
                    {
                        dataTemp.AddRange(CommonTools.ConvertIntToByteArray(tempData.Length));
                        dataTemp.AddRange(tempData);
                    }
                    tempData = null;
                    tempData = Encoding.UTF8.GetBytes(nodeInfo.StoryName);
                    if (tempData != null)
                    {
                        dataTemp.AddRange(CommonTools.ConvertIntToByteArray(tempData.Length));
                        dataTemp.AddRange(tempData);
                    }
                    tempData = null;
                    tempData = Encoding.UTF8.GetBytes(nodeInfo.NodeContent);
                    if (tempData != null)
                    {
                        dataTemp.AddRange(CommonTools.ConvertIntToByteArray(tempData.Length));
                        dataTemp.AddRange(tempData);
                    }
                }

                // This is the byte count of all node records together, not the number of nodes,
                // which was written earlier.
                reDataList.AddRange(CommonTools.ConvertIntToByteArray(dataTemp.Count));
                reDataList.AddRange(divideFlag);
                reDataList.AddRange(dataTemp);

                // The digest is computed before it is inserted, so it covers everything after it.
                // The two front inserts run in reverse, which leaves the digest's length ahead of
                // the digest.
                string temp = CommonTools.MD5Encrypt(reDataList.ToArray());
                tempData = null;
                tempData = Encoding.UTF8.GetBytes(temp);
                if (tempData != null)
                {
                    reDataList.InsertRange(0, tempData);
                    reDataList.InsertRange(0, CommonTools.ConvertIntToByteArray(tempData.Length));
                }       
            }
            return reDataList;
        }

        /// <summary>
        /// 上传源json数据
        /// </summary>
        /// <returns></returns>
        private List<byte> ConvertObjectToJsonData()
        {
            // Serializes mainData with Newtonsoft's default settings and UTF-8 encodes the result;
            // a null mainData yields an empty list.
            List<byte> reDataList = new List<byte>();
            StringBuilder tempStrB = new StringBuilder();
            if (mainData != null)
            {
                tempStrB.Append(JsonConvert.SerializeObject(mainData));
            }
            reDataList.AddRange(Encoding.UTF8.GetBytes(tempStrB.ToString()));
            return reDataList;
        }
        #endregion

        #region 网络访问
        /// <summary>
        /// 上传二进制数据方法
        /// </summary>
        private void UploadData(List<byte> tempDataList)
        {
            // The frame sent is "CG", then a divider and the file name, a divider and the digest
            // of the payload, a divider and the payload length as decimal text, a divider, then
            // the header length as decimal text, and finally the payload. DEFAULT_FILE_LAST_FIX
            // serves as the divider, and fileName already ends with it, so two copies follow the
            // name.
            WebClient myWebClient = new WebClient();
            myWebClient.Credentials = CredentialCache.DefaultCredentials;
            try
            {             
                // With no file name set, nothing is sent and statusCode is left unchanged.
                if (!string.IsNullOrEmpty(fileName))
                {
                    List<byte> dataFinally = new List<byte>();
                    char[] headChars = new char[] { 'C', 'G' };
                    byte[] head = Encoding.ASCII.GetBytes(headChars);
                    dataFinally.AddRange(head);
                    byte[] dividSign = Encoding.UTF8.GetBytes(ApplicationConst.DEFAULT_FILE_LAST_FIX);
                    List<byte> headInfo = new List<byte>();
                    // 文件名
                    headInfo.AddRange(Encoding.UTF8.GetBytes(fileName));
                    headInfo.AddRange(dividSign);
                    // FileCode
                    headInfo.AddRange((Encoding.UTF8.GetBytes(CommonTools.MD5Encrypt(tempDataList.ToArray()))));
                    headInfo.AddRange(dividSign);
                    // 文件大小
                    headInfo.AddRange((Encoding.UTF8.GetBytes(tempDataList.Count.ToString())));
                    headInfo.AddRange(dividSign);
                    // 说明头的大小
                    int tempLength = headInfo.Count;
                    headInfo.InsertRange(0, dividSign);
                    headInfo.AddRange((Encoding.UTF8.GetBytes(tempLength.ToString())));

                    dataFinally.AddRange(headInfo);
                    dataFinally.AddRange(tempDataList.ToArray());

                    // The handler is attached before UploadDataAsync starts, because that call
                    // returns immediately and the outcome arrives only through the event. The
                    // catch below sees only errors raised while starting the upload.
                    myWebClient.UploadDataCompleted += new UploadDataCompletedEventHandler(MyWebClient_UploadDataCompleted);
                    myWebClient.UploadDataAsync(new Uri(BaseUrl), dataFinally.ToArray());
                }              
            }
            catch (Exception ex)
            {
                uploadErrorMessage.Append("Upload happen error:" + ex.Message + "StackTrace:" + ex.StackTrace + "\r\n");
                statusCode = ApplicationConst.RESULT_CODE_DELFAIL;
            }
        }

        /// <summary>
        /// Runs after RealWork has returned. An error sets RESULT_CODE_DELFAIL; success appends
        /// INITPARAM_LOGIN_VERIFY to the message buffer and sets RESULT_CODE_GSDEFAULT, the only
        /// status that suppresses the log in Dispose.
        /// </summary>
        private void MyWebClient_UploadDataCompleted(Object sender, UploadDataCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                uploadErrorMessage.Append("Upload happen error:" + e.Error.Message + "\r\n");
                statusCode = ApplicationConst.RESULT_CODE_DELFAIL;
            }
            else
            {
                uploadErrorMessage.Append(ApplicationConst.INITPARAM_LOGIN_VERIFY);
                statusCode = ApplicationConst.RESULT_CODE_GSDEFAULT;
            }
        }

        /// <summary>
        /// 上传文件主方法
        /// </summary>
        private void UploadFile()
        {
            // Posts a file read from the application base directory joined with fileName, sending
            // it to BaseUrl with fileName appended. Exceptions are recorded in uploadErrorMessage
            // along with RESULT_CODE_DELFAIL.
            WebClient myWebClient = new WebClient();
            myWebClient.Credentials = CredentialCache.DefaultCredentials;
            try
            {
                if (string.IsNullOrEmpty(fileName))
                {
                    myWebClient.UploadFile(new Uri(BaseUrl + fileName), null, AppDomain.CurrentDomain.BaseDirectory + fileName);
                    myWebClient.UploadFileCompleted += new UploadFileCompletedEventHandler(MyWebClient_UploadFileCompleted);
                }
            }
            catch (Exception ex)
            {
                uploadErrorMessage.Append("Upload happen error:" + ex.Message + "StackTrace:" + ex.StackTrace + "\r\n");
                statusCode = ApplicationConst.RESULT_CODE_DELFAIL;
            }
        }

        /// <summary>
        /// Mirrors the data-upload callback: an error sets RESULT_CODE_DELFAIL, otherwise it
        /// appends INITPARAM_LOGIN_VERIFY and sets RESULT_CODE_GSDEFAULT.
        /// </summary>
        private void MyWebClient_UploadFileCompleted(Object sender, UploadFileCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                uploadErrorMessage.Append("Upload happen error:" + e.Error.Message + "\r\n");
                statusCode = ApplicationConst.RESULT_CODE_DELFAIL;
            }
            else
            {
                uploadErrorMessage.Append(ApplicationConst.INITPARAM_LOGIN_VERIFY);
                statusCode = ApplicationConst.RESULT_CODE_GSDEFAULT;
            }
        }
        #endregion

        #region 资源回收
        /// <summary>
        /// Any status other than RESULT_CODE_GSDEFAULT, including the empty status left when
        /// nothing ran, writes the error buffer to LOG_FILE_NAME plus today's yyyy-MM-dd date plus
        /// LOG_FILE_FIX in the base directory. StreamWriter opened with a path overwrites an
        /// existing file, so a later Dispose on the same day replaces that day's log.
        /// </summary>
        public void Dispose()
        {
            // 写本地log文件
            try
            {
                // For strings, != compares values, not references.
                if (statusCode != ApplicationConst.RESULT_CODE_GSDEFAULT)
                {
                    using (StreamWriter writer = new StreamWriter(AppDomain.CurrentDomain.BaseDirectory + ApplicationConst.LOG_FILE_NAME+DateTime.Now.ToString("yyyy-MM-dd")+ApplicationConst.LOG_FILE_FIX))
                    {
                        writer.Write(uploadErrorMessage.ToString());
                        writer.Flush();
                    }
                }
            }
            catch
            {
            }

            // clear self data
            mainData = null;
            // All state is cleared and the error buffer is set to null, so the instance holds no
            // results after this.
            statusCode = string.Empty;
            fileName = string.Empty;
            userId = 0;
            uploadErrorMessage = null;
        }
        #endregion
    }
}
