/*
 * Keeps one TCP client connection, queues outgoing byte messages for a background send thread, and
 * resends a message when the server's reply carries a "ret" value of 1000000 or less. Both
 * constructors call CreateSocketClient, which starts an asynchronous connect and at once starts a
 * one-shot receive thread and a heartbeat thread. String messages are wrapped in a JSON envelope
 * with an MD5 "sign" and a leading length prefix, then pass through SendMsg(byte[]), which
 * enqueues them under lockObj and starts the send thread. For each sent message the send thread
 * posts a BeginReceive whose state is the sent bytes, so ReceiveRealData can resend it. Dispose
 * clears the loop flags, shuts the socket down and empties the queue.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using static CommunicationLibrary.BelvoViaDefines;
namespace CommunicationLibrary.SocketCommunication
{
    public class SocketClientHelper : IDisposable
    {
        #region - 属性-
        /// <summary>
        /// Static, so every instance shares this one lock even though each has its own queue.
        /// </summary>
        private static object lockObj = new object();
        private Queue<byte[]> SendDataQueue = null;
        private Socket socketClient = null;
        public SocketConnectStatus OnNotifySocketConnectStatus;
        private bool isSend = false;
        private bool isReceive = false;
        private bool isSendHeart = false;
        /// <summary>
        /// Goes into each envelope's "UserId" as "sec_N" and leads the sign string; both envelope
        /// builders add one after each send.
        /// </summary>
        private Int64 sendIndex = 0;
        /// <summary>
        /// Shared receive buffer of ReceiveBufferSize bytes; every BeginReceive writes into it and
        /// ReceiveRealData replaces it after each non-empty read.
        /// </summary>
        private byte[] receiveArr = null;
        /// <summary>
        /// Counts resends triggered by server replies; ReceiveRealData sets it back to 0 once it
        /// passes 5.
        /// </summary>
        private int totalErrorCount = 0;
        #endregion
       

        #region - 构造 -
        public SocketClientHelper()
        {
            SendDataQueue = new Queue<byte[]>();
            socketClient = null;
            isSend = false;
            isReceive = false;
            isSendHeart = false;
            sendIndex = 0;
            receiveArr = null;
            totalErrorCount = 0;
            // With no arguments the client targets the loopback address on port 10086.
            CreateSocketClient("127.0.0.1", 10086);
        }

        public SocketClientHelper(string serverIP, int serverPort)
        {
            SendDataQueue = new Queue<byte[]>();
            socketClient = null;
            isSend = false;
            isReceive = false;
            isSendHeart = false;
            sendIndex = 0;
            receiveArr = null;
            totalErrorCount = 0;
            CreateSocketClient(serverIP, serverPort);
        }
        #endregion
        #region - 方法 -

        //初始化socket客户端
        public void CreateSocketClient(string serverIP, int serverPort)
        {
            try
            {
                // On this early return socketClient stays null, so IsConnect returns false and
                // every SendMsg overload only logs.
                if (string.IsNullOrEmpty(serverIP) || serverPort <= 0)
                {
                    CommonTools.WriteCommunicationLog("服务器IP或端口为空！");
                    return;
                }
                IPAddress tmpirAddress;
                IPEndPoint tmpEndPoint;
                if (IPAddress.TryParse(serverIP, out tmpirAddress))
                {
                    tmpEndPoint = new IPEndPoint(tmpirAddress, serverPort);
                }
                else
                {
                    // A non-literal host is resolved through DNS and the first returned address is
                    // used.
                    IPHostEntry ip = Dns.GetHostEntry(serverIP);
                    tmpEndPoint = new IPEndPoint(ip.AddressList[0], serverPort);
                }
                socketClient = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                CommonTools.WriteCommunicationLog("开始Socket连接");
                // BeginConnect returns at once, so the receive and heartbeat threads below start
                // while the connection may still be pending.
                socketClient.BeginConnect(tmpEndPoint, ConnectCallback, socketClient);
                socketClient.ReceiveTimeout = 100;
                isReceive = true;
                ReceiveServerData();
                SendHeartData();
            }
            catch (Exception ex)
            {
                CommonTools.WriteCommunicationLog("连接服务器失败：" + ex.Message);
            }
        }

        //判断是否我连接
        public bool IsConnect()
        {
            if (socketClient == null) return false;
            // Connected reflects the socket's state as of its last completed operation, not a live
            // check of the peer.
            return socketClient.Connected;
        }

        //连接服务器
        private void ConnectCallback(IAsyncResult ar)
        {
            try
            {
                // The state object is the socket passed to BeginConnect in CreateSocketClient.
                Socket handler = (Socket)ar.AsyncState;
                handler.EndConnect(ar);
                CommonTools.WriteCommunicationLog("与服务器连接成功！");
                if (OnNotifySocketConnectStatus != null)
                {
                    // Raised on the thread that completes the connect, and only when EndConnect
                    // did not throw.
                    OnNotifySocketConnectStatus();
                }
            }
            catch (SocketException ex)
            {
                CommonTools.WriteCommunicationLog("连接服务器失败：" + ex.Message);
            }
        }

        //释放资源
        public void Dispose()
        {
            try
            {
                CommonTools.WriteCommunicationLog("开始释放所有资源");
                // Clearing these flags lets the send and heartbeat loops end at their next check;
                // the heartbeat thread may still be in its 60 s sleep, and when it wakes SendMsg
                // finds the socket closed and only logs.
                isSend = false;
                isReceive = false;
                isSendHeart = false;
                sendIndex = 0;
                if (OnNotifySocketConnectStatus != null)
                {
                    OnNotifySocketConnectStatus = null;
                }
                if (socketClient != null)
                {
                    // If Shutdown, Disconnect or Close throws, the catch logs it and the queue
                    // clear below does not run.
                    socketClient.Shutdown(SocketShutdown.Both);
                    socketClient.Disconnect(false);
                    socketClient.Close();
                }
                lock (lockObj)
                {
                    // Taken under lockObj because the send thread dequeues under the same lock.
                    SendDataQueue.Clear();
                }
                CommonTools.WriteCommunicationLog("释放资源完成");
            }
            catch (Exception ex)
            {
                CommonTools.WriteCommunicationLog("释放Socket对象出错！" + ex.Message);
            }
        }

        //启动发送心跳包
        private void SendHeartData()
        {
            isSendHeart = true;
            // A new foreground thread, so the process keeps running until it sees isSendHeart
            // cleared.
            Thread heartt = new Thread(new ThreadStart(StartHeartWork));
            heartt.Start();
        }

        //开始发送心跳
        private void StartHeartWork()
        {
            while (isSendHeart)
            {
                // The sleep comes before the send, so the first heartbeat goes out about 60 s
                // after the client is created.
                System.Threading.Thread.Sleep(60000);
                SendMsg();
            }
        }

        //发送信息
        public void SendMsg(string msg)
        {
            // Null or empty text returns without a log entry.
            if (string.IsNullOrEmpty(msg)) return;
            if (!IsConnect())
            {
                CommonTools.WriteCommunicationLog("socket没有连接");
            }
            else
            {
                // Sent as raw UTF-8 with no envelope and no length prefix.
                SendMsg(Encoding.UTF8.GetBytes(msg));
            }
        }

        /// <summary>
        /// Wraps msg in the JSON envelope, signs it and sends it with its length in front.
        /// </summary>
        public void SendMsg(string msg,string userId,string toolVersin)
        {
            if (string.IsNullOrEmpty(msg)) return;
            if (!IsConnect())
            {
                CommonTools.WriteCommunicationLog("socket没有连接");
            }
            else
            {
                StringBuilder tmpStrBuilder = new StringBuilder();

                // Collects, in fixed order, the values the sign covers: sendIndex, userId,
                // SendMsgDataProjectID, SendMsgDataRule, msg, toolVersin, SendMsgDataUId,
                // SendMsgDataToolId, timestamp and SendMsgDataRandStr; the server side must join
                // them in the same order to check the sign.
                StringBuilder tmpSignStrBuilder = new StringBuilder();
                tmpStrBuilder.Append("{");

                tmpStrBuilder.Append("\"UserId\""+":"+ "\"sec_" + sendIndex + "\"" + ",");
                tmpSignStrBuilder.Append(sendIndex);
                tmpStrBuilder.Append("\"UserToken\":"+ "\"" + userId + "\"" + ",");
                tmpSignStrBuilder.Append(userId);
                tmpStrBuilder.Append("\"ProjectId\":\"\",");
                tmpSignStrBuilder.Append(GlobalParams.SendMsgDataProjectID);
                tmpStrBuilder.Append("\"UserNameList\":[],");
                tmpStrBuilder.Append("\"chartType\":\"\",");
                tmpStrBuilder.Append("\"ServiceName\":\"\",");
                tmpSignStrBuilder.Append(GlobalParams.SendMsgDataRule);
                tmpStrBuilder.Append("\"Data\":");
                tmpStrBuilder.Append("{");
                tmpStrBuilder.Append("\"Method\":\"\",");
                tmpStrBuilder.Append("\"Source\":\"\",");
                tmpStrBuilder.Append("\"Type\":\"\",");

                // Only double quotes in msg are escaped before it is placed inside the JSON
                // string.
                tmpStrBuilder.Append($"\"Msg\":\"{msg.Replace("\"", "\\\"")}\"" + ",");
                tmpSignStrBuilder.Append(msg);

                tmpStrBuilder.Append("\"ToNextSerial\":[],");
                tmpStrBuilder.Append("\"ProValue\":[],");
                tmpStrBuilder.Append("\"ProType\":[],");

                tmpStrBuilder.Append("\"ModelVersion\":" + "\"" + toolVersin + "\"" + ",");//模型被调用的版本号
                tmpSignStrBuilder.Append(toolVersin);
                // Uid is written with no quotes, so its value must already be valid JSON text;
                // RandStr below is written the same way.
                tmpStrBuilder.Append("\"Uid\":" + GlobalParams.SendMsgDataUId + ",");
                tmpSignStrBuilder.Append(GlobalParams.SendMsgDataUId);
                tmpStrBuilder.Append("\"tool_id\":\"" + GlobalParams.SendMsgDataToolId + "\"" + ",");
                tmpSignStrBuilder.Append(GlobalParams.SendMsgDataToolId);
                // The timestamp is fetched once for the JSON and again, separately, for the sign.
                tmpStrBuilder.Append("\"Timestamp\":\"" + CommonTools.GetTimeStamp() + "\"" + "," );
                tmpSignStrBuilder.Append(CommonTools.GetTimeStamp());
                tmpStrBuilder.Append("\"RandStr\":");
                tmpStrBuilder.Append(GlobalParams.SendMsgDataRandStr);
                tmpStrBuilder.Append(",");
                tmpStrBuilder.Append("\"sign\":");
                tmpSignStrBuilder.Append(GlobalParams.SendMsgDataRandStr);
                // The MD5 of the joined sign values becomes the last field of the Data object.
                tmpStrBuilder.Append("\"" + CommonTools.MD5Encrypt(tmpSignStrBuilder.ToString()) + "\"");

                CommonTools.WriteCommunicationLog("准备通信");
                // Closes the Data object and then the outer object.
                tmpStrBuilder.Append("}}");
                // The prefix is the envelope's character count, not its byte count; a
                // 250-character envelope goes out as "250{...}", and non-ASCII text makes the
                // UTF-8 payload longer than the prefix says.
                SendMsg(Encoding.UTF8.GetBytes(tmpStrBuilder.Length + tmpStrBuilder.ToString()));
                sendIndex += 1;
            }
        }

        //发送心跳包
        public void SendMsg()
        {
            // Heartbeat envelope: same fields as the message envelope, left empty, with a sign
            // over sendIndex, SendMsgDataRule, SendMsgDataUId, SendMsgDataToolId, timestamp and
            // SendMsgDataRandStr.
            if (!IsConnect())
            {
                CommonTools.WriteCommunicationLog("socket没有连接");
            }
            else
            {
                StringBuilder tmpStrBuilder = new StringBuilder();

                StringBuilder tmpSignStrBuilder = new StringBuilder();
                tmpStrBuilder.Append("{");

                tmpStrBuilder.Append("\"UserId\"" + ":" + "\"sec_" + sendIndex + "\"" + ",");
                tmpSignStrBuilder.Append(sendIndex);
                tmpStrBuilder.Append("\"UserToken\":" + "\"\"" + ",");
                tmpStrBuilder.Append("\"ProjectId\":\"\",");
                tmpStrBuilder.Append("\"UserNameList\":[],");
                tmpStrBuilder.Append("\"chartType\":\"\",");
                tmpStrBuilder.Append("\"ServiceName\":\"\",");
                tmpStrBuilder.Append("\"Data\":");
                tmpStrBuilder.Append("{");
                tmpStrBuilder.Append("\"Method\":\"\",");
                tmpStrBuilder.Append("\"Source\":\"\",");
                tmpStrBuilder.Append("\"Type\":\"\",");
                tmpStrBuilder.Append("\"Msg\":\"\"" + ",");
                tmpStrBuilder.Append("\"ToNextSerial\":[],");
                tmpStrBuilder.Append("\"ProValue\":[],");
                tmpStrBuilder.Append("\"ProType\":[],");
                tmpStrBuilder.Append("\"ModelVersion\":" + "\"\"" + ",");//模型被调用的版本号
                tmpSignStrBuilder.Append(GlobalParams.SendMsgDataRule);
                tmpStrBuilder.Append("\"Uid\":" + GlobalParams.SendMsgDataUId + ",");
                tmpSignStrBuilder.Append(GlobalParams.SendMsgDataUId);
                tmpStrBuilder.Append("\"tool_id\":\"" + GlobalParams.SendMsgDataToolId + "\"" + ",");
                tmpSignStrBuilder.Append(GlobalParams.SendMsgDataToolId);
                tmpStrBuilder.Append("\"Timestamp\":\"" + CommonTools.GetTimeStamp() + "\"" + ",");
                tmpSignStrBuilder.Append(CommonTools.GetTimeStamp());
                tmpStrBuilder.Append("\"RandStr\":");
                tmpStrBuilder.Append(GlobalParams.SendMsgDataRandStr);
                tmpStrBuilder.Append(",");
                tmpStrBuilder.Append("\"sign\":");
                tmpSignStrBuilder.Append(GlobalParams.SendMsgDataRandStr);
                tmpStrBuilder.Append("\"" + CommonTools.MD5Encrypt(tmpSignStrBuilder.ToString() )+ "\"");
                tmpStrBuilder.Append("}}");

                // Uses the same character-count prefix as the message envelope.
                SendMsg(Encoding.UTF8.GetBytes(tmpStrBuilder.Length + tmpStrBuilder.ToString()));
                sendIndex += 1;
            }
        }

        //发送信息
        public void SendMsg(byte[] msgArr)
        {
            // Null or empty arrays are dropped without a log entry.
            if (msgArr == null || msgArr.Length == 0) return;
            if (!IsConnect())
            {
                CommonTools.WriteCommunicationLog("socket没有连接");
            }
            else
            {
                lock (lockObj) { 
                    SendDataQueue.Enqueue(msgArr);
                }
                // Only one send thread runs while isSend is true; isSend is cleared only in
                // Dispose.
                if (!isSend)
                {
                    isSend = true;
                    InitSendTask();
                }
            }
        }
        //启动发送任务
        private void InitSendTask()
        {
            Thread tt = new Thread(new ThreadStart(StartSendData));
            tt.Start();
        }

        //启动发送数据
        private void StartSendData()
        {
            // This loop polls the queue every 10 ms. It stops only when isSend
            // is cleared or the socket reports it is disconnected.
            while (isSend)
            {
                // The send thread ends when the socket reports it is not connected, leaving any
                // queued data in the queue.
                if (!IsConnect())
                {
                    CommonTools.WriteCommunicationLog("没有连接，不启动发送数据子线程了");
                    return;
                }
                try
                {
                // The synchronous Send runs while the lock is held, so callers enqueueing at the
                // same time wait until it finishes.
                lock (lockObj)
                {
                        if (SendDataQueue.Count > 0)
                        {
                            byte[] tmpSendArr = SendDataQueue.Dequeue();
                            CommonTools.WriteCommunicationLog("发送数据：" + Encoding.UTF8.GetString(tmpSendArr, 0, tmpSendArr.Length));
                            socketClient.Send(tmpSendArr, tmpSendArr.Length, SocketFlags.None);
                            // The sent bytes go in as the async state so ReceiveRealData can tell
                            // this reply apart from the first receive and resend the same bytes.
                            socketClient.BeginReceive(receiveArr, 0, receiveArr.Length, 0, ReceiveRealData, tmpSendArr);
                        }
                    }
                }
                catch (Exception ex)
                {
                    CommonTools.WriteCommunicationLog("发送数据出错：" + ex.Message);
                }
                // Polls the queue every 10 ms when it is empty.
                Thread.Sleep(10);
            }
        }

        //启动接收服务器的数据
        private void ReceiveServerData()
        {
            Thread t = new Thread(new ThreadStart(ReceiveStartWork));
            t.Start();
        }

        //开始接收
        private void ReceiveStartWork()
        {
            // The loop runs at most once: both the success path and the catch clear isReceive, so
            // this posts a single BeginReceive.
            while (isReceive)
            {
                try
                {
                    if (receiveArr == null)
                    {
                        // The buffer is created here only when ReceiveRealData has not already
                        // made one.
                        receiveArr = new byte[socketClient.ReceiveBufferSize];
                    }
                    // If the connect begun in CreateSocketClient has not finished, this call can
                    // throw, and the catch ends the loop with no receive posted.
                    socketClient.BeginReceive(receiveArr, 0, receiveArr.Length, 0, ReceiveRealData, null);
                    isReceive = false;
                }
                catch (Exception)
                {
                    isReceive = false;
                }
            }
        }

        //接收服务器的数据
        private void ReceiveRealData(IAsyncResult ar)
        {
            try
            {
                // A count of 0 means the peer closed the connection; nothing is processed and the
                // buffer is not replaced.
                int tmpNum = socketClient.EndReceive(ar);
                if (tmpNum > 0)
                {
                    CommonTools.WriteCommunicationLog("接收到服务器下发的数据：" + Encoding.UTF8.GetString(receiveArr, 0, tmpNum));
                    // The first receive, posted by ReceiveStartWork, has null state, so its data
                    // is only logged.
                    if (ar.AsyncState != null && ar.AsyncState is byte[])
                    {
                        string tmpStr = Encoding.UTF8.GetString(receiveArr, 0, tmpNum);
                        if (!string.IsNullOrEmpty(tmpStr))
                        {
                            // Strips a leading number before the first "{": "57{\"ret\":0}" gives
                            // "57", which parses, leaving "{\"ret\":0}"; if the text has no "{",
                            // IndexOf returns -1 and Substring throws into the catch.
                            string tmpNumStr = tmpStr.Substring(0, tmpStr.IndexOf("{"));
                            if (!string.IsNullOrEmpty(tmpNumStr))
                            {
                                int tmpParaValue;
                                if (int.TryParse(tmpNumStr, out tmpParaValue))
                                {
                                    tmpStr = tmpStr.Substring(tmpNumStr.Length);
                                }
                            }
                            Hashtable tmpHash = CommonTools.JsonToHash(tmpStr);
                            if (tmpHash != null && tmpHash.ContainsKey("ret") && tmpHash["ret"] != null && !string.IsNullOrEmpty(tmpHash["ret"].ToString()))
                            {
                                // int.Parse throws on a non-integer "ret", and the catch logs it;
                                // any value at or below 1000000 counts as a failure.
                                if (int.Parse(tmpHash["ret"].ToString()) <= 1000000)
                                {
                                    // With the counter starting at 0, six failing replies in a row
                                    // (counts 0 to 5) each resend, and the seventh sets the
                                    // counter to 0 without resending.
                                    if (totalErrorCount <= 5)
                                    {
                                        byte[] tmpSendArr = ar.AsyncState as byte[];
                                        CommonTools.WriteCommunicationLog("网络连接失败，将数据重新发送一遍：" + Encoding.UTF8.GetString(tmpSendArr, 0, tmpSendArr.Length) + "    错误次数：" + totalErrorCount);
                                        // Resending goes back through the queue, so the send
                                        // thread sends the bytes again and posts another receive
                                        // with them as state.
                                        SendMsg(tmpSendArr);
                                        totalErrorCount += 1;
                                    }
                                    else
                                    {
                                        totalErrorCount = 0;
                                    }
                                }
                            }
                        }
                    }
                    receiveArr = null;
                    // The new buffer is used by the next BeginReceive, which the send thread posts
                    // after its next send.
                    receiveArr = new byte[socketClient.ReceiveBufferSize];
                }
            }
            catch (Exception ex)
            {
                CommonTools.WriteCommunicationLog("接收数据出错：" + ex.Message);
            }
        }
        #endregion

    }
}
