/*
 * Loads one resource by MD5 on a worker thread: load records the request and queues
 * TaskThreadCallback with AsyncTaskManager. The callback tries the local cache first; on a miss it
 * asks the sign interface for bucket, object, sign and date, downloads through MiniOSS.get_object
 * into downList, and caches the bytes. Results go out through AsyncTaskManager.Notify, so
 * eventError and eventSuccess run on the UI thread. The stop flag is read before the work starts,
 * after each network failure and between download blocks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading;
using RENVALOR.AsyncTaskEvent;
using RENVALOR.OSS;

namespace RENVALOR.AsyncTask
{
    /// <summary>
    /// 异步加载资源（先查本地缓存，再经签名从OSS下载）
    /// </summary>
    public class AsyncCacheTask : AsyncBaseTask
    {
        /// <summary>
        /// Gets a TaskEventError carrying either a TaskErrorCode or the server's own code and
        /// message.
        /// </summary>
        public event TaskEventHandler eventError;   //错误消息

        public event TaskEventHandler eventSuccess; //成功消息

        private string _session;
        private string _md5;
        private uint _goodsId;
        private string _name;

        //RAW模式返回 byte[]（TaskEventFetchurlRaw），否则返回 Image（TaskEventCacheSuccess）
        private bool _raw;

        /// <summary>
        /// onDownloadNotify appends each block in turn, so after a complete get_object this holds
        /// the whole object.
        /// </summary>
        private List<byte> downList = new List<byte>();

        public AsyncCacheTask()
        {
            eventError = null;
            eventSuccess = null;

            _session = null;
            // A null _md5 marks an instance whose load has not started yet.
            _md5 = null;
        }

        public void load(string session, string md5, bool raw)
        {
            // Goods id 0 and an empty name are still sent in the sign request.
            load(session, md5, 0, "", raw);
        }

        /// <summary>
        /// 加载资源
        /// </summary>
        /// <param name="session">Session</param>
        /// <param name="md5">资源MD5（缓存键）</param>
        /// <param name="goodsId">商品ID</param>
        /// <param name="name">资源名</param>
        /// <param name="raw">true 返回 byte[]，false 返回 Image</param>
        public void load(string session, string md5, uint goodsId, string name, bool raw = true)
        {
            // Only the first call starts a load.
            if (_md5 != null)
                return;
            _session = session;
            _md5 = md5;
            _goodsId = goodsId;
            _name = name;
            _raw = raw;

            // Notify reads the handlers when the worker reports, so they must be attached before
            // load is called.
            AsyncTaskManager.Instance().AddTask(new WaitCallback(TaskThreadCallback), this);
        }

        private void TaskThreadCallback(Object state)
        {
            // A stop before a worker picks the task up ends it without any event.
            if (_stop)
                return;

            //根据MD5先搜索缓存
            byte[] data = ThreadMode.ResCache.Get_Byte(_md5);
            if (data == null)
            {
                // A null ret means the sign interface could not be reached or read; a ret of "0"
                // is a refusal carrying code and msg.
                Hashtable ret = Utils.FetchUrlAsHash(MiniOSS.API_BASE_URL + "o_req_get_sign.php?op=2&sessionid=" + _session
                    + "&content_md5=" + _md5 + "&gid=" + _goodsId + "&name=" + Utils.HexEncode(_name));
                if (ret == null)
                {
                    if (_stop)
                        return;
                    AsyncTaskManager.Instance().Notify(eventError,
                        new TaskEventError(this, (int)TaskErrorCode.ERR_CONNECT_SERVER, "连接签名服务器失败。"));
                    return;
                }

                //服务器端返回错误
                if ((string)ret["ret"] == "0")
                {
                    if (_stop)
                        return;
                    AsyncTaskManager.Instance().Notify(eventError,
                        new TaskEventError(this, int.Parse((string)ret["code"]), (string)ret["msg"]));
                    return;
                }

                if (_stop)
                    return;
                // onBreakCheck lets stop() end the download between blocks, and get_object then
                // returns null.
                MiniOSS.GetObjectInfos p = MiniOSS.get_object((string)ret["bucketname"], (string)ret["objectname"], (string)ret["sign"], (string)ret["date"],
                    new MiniOSS.DownloadProgressNotify(onDownloadNotify), new MiniOSS.BreakCheck(onBreakCheck), null);
                if (p == null)
                {
                    // After a stop a failed download is not reported.
                    if (_stop)
                        return;
                    AsyncTaskManager.Instance().Notify(eventError,
                        new TaskEventError(this, (int)TaskErrorCode.ERR_DOWNFILE, "下载文件失败。"));
                    return;
                }

                // Reached only after a complete download.
                data = downList.ToArray();

                //写入缓存（以服务器返回的md5为准）
                ThreadMode.ResCache.Add_Image(p.MD5, data);
            }

            // Raw mode hands over the bytes as they are, whether cached or just downloaded.
            if (_raw)
            {
                AsyncTaskManager.Instance().Notify(eventSuccess, new TaskEventFetchurlRaw(this, data));
                return;
            }
            Image img;
            try
            {
                // Bytes that do not decode as an image are reported as ERR_DOWNFILE.
                img = Image.FromStream(new MemoryStream(data));
            }
            catch
            {
                AsyncTaskManager.Instance().Notify(eventError,
                    new TaskEventError(this, (int)TaskErrorCode.ERR_DOWNFILE, "资源不是图片。"));
                return;
            }
            AsyncTaskManager.Instance().Notify(eventSuccess, new TaskEventCacheSuccess(this, img));
        }

        private bool onBreakCheck()
        {
            return _stop;
        }

        /// <summary>
        /// Runs on the worker thread for each block; each szBuffer holds only that block.
        /// </summary>
        private void onDownloadNotify(int iBlockIndex, long iCurrValue, long iMaxValue, byte[] szBuffer)
        {
            downList.AddRange(szBuffer);
        }
    }   //end_of class
}   //end_of namespace
