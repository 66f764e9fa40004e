/*
 * Uploads one file or byte array on a worker thread: each public upload method goes through start,
 * which records the request and queues TaskThreadCallback with AsyncTaskManager. The callback
 * hashes the content, asks the put-sign interface for bucket, object, sign and date, then sends
 * the content with MiniOSS.put_object. Progress, failure and success go out through Notify, so the
 * handlers run on the UI thread. The stop flag is read before the work starts, after the network
 * failures and between blocks of the transfer.
 */
using System;
using System.Collections;
using System.Threading;
using RENVALOR.AsyncTaskEvent;
using RENVALOR.OSS;

namespace RENVALOR.AsyncTask
{
    /// <summary>
    /// 异步上传文件（签名后上传到OSS）
    /// </summary>
    public class AsyncUploadTask : AsyncBaseTask
    {
        /// <summary>
        /// Gets a TaskEventError carrying either a TaskErrorCode or the server's own code and
        /// message.
        /// </summary>
        public event TaskEventHandler eventError;       //错误消息

        /// <summary>
        /// Raised once per block sent, with the bytes sent so far and the total.
        /// </summary>
        public event TaskEventHandler eventProgress;    //进度消息

        public event TaskEventHandler eventSuccess;     //成功消息

        private string _session;
        private string _localPath;
        /// <summary>
        /// Each overload sets exactly one of _localPath and _data; the callback takes the byte path
        /// whenever _data is not null.
        /// </summary>
        private byte[] _data;
        private string _objectName;
        private bool _shared;

        //网页版上传时签名请求多带的参数
        private string _webParam;

        public AsyncUploadTask()
        {
            eventError = null;
            eventProgress = null;
            eventSuccess = null;

            // A null _session marks a task whose upload has not started yet.
            _session = null;
        }

        public void upload(string session, string localPath, string objectName, bool shared)
        {
            // Non-web uploads append nothing to the sign request.
            start(session, localPath, null, objectName, shared, "");
        }

        public void upload(string session, byte[] data, string objectName, bool shared)
        {
            start(session, null, data, objectName, shared, "");
        }

        /// <summary>
        /// The web copy of a file: its sign request also carries guid and ver, as the editor's own put-sign
        /// requests for a game version do.
        /// </summary>
        public void uploadWeb(string session, string localPath, string objectName, bool shared, string guid = "", int ver = 0)
        {
            // For example, guid "ab" and ver 3 append "&guid=ab&ver=3" after the shared flag.
            start(session, localPath, null, objectName, shared, "&guid=" + guid + "&ver=" + ver);
        }

        private void start(string session, string localPath, byte[] data, string objectName, bool shared, string webParam)
        {
            // Only the first call starts an upload.
            if (_session != null)
                return;
            _session = session;
            _localPath = localPath;
            _data = data;
            _objectName = objectName;
            _shared = shared;
            _webParam = webParam;

            // Notify reads the handlers when the worker reports, so they must be attached before
            // calling upload.
            AsyncTaskManager.Instance().AddTask(new WaitCallback(TaskThreadCallback), this);
        }

        private void TaskThreadCallback(Object state)
        {
            if (_stop)
                return;

            // The hash goes to the sign request as content_md5; a null result ends the task with
            // ERR_CALC_MD5.
            string md5 = _data != null ? Utils.MD5(_data) : Utils.MD5(_localPath);
            if (md5 == null)
            {
                AsyncTaskManager.Instance().Notify(eventError,
                    new TaskEventError(this, (int)TaskErrorCode.ERR_CALC_MD5, "计算文件MD5失败。"));
                return;
            }
            // Taken once here; this is the size that TaskEventUploadSuccess reports whether the
            // bytes were sent or already stored.
            long size = _data != null ? _data.Length : Utils.FileSize(_localPath);

            // For example, shared true with no web parameters ends the query with "&shared=1".
            Hashtable ret = Utils.FetchUrlAsHash(MiniOSS.API_BASE_URL + "o_req_put_sign.php?op=3&sessionid=" + _session
                + "&content_md5=" + md5 + "&filename=" + Utils.HexEncode(_objectName) + "&shared=" + (_shared ? 1 : 0) + _webParam);
            if (ret == null)
            {
                if (_stop)
                    return;
                AsyncTaskManager.Instance().Notify(eventError,
                    new TaskEventError(this, (int)TaskErrorCode.ERR_CONNECT_SERVER, "连接签名服务器失败。"));
                return;
            }

            // "0" is a refusal and "2" means already stored; any other value is taken to carry the
            // signing fields.
            string success = (string)ret["ret"];
            //服务器端返回错误
            if (success == "0")
            {
                if (_stop)
                    return;
                AsyncTaskManager.Instance().Notify(eventError,
                    new TaskEventError(this, int.Parse((string)ret["code"]), (string)ret["msg"]));
                return;
            }

            // "2": the same file is already stored, so nothing is sent.
            if (success != "2")
            {
                if (_stop)
                    return;
                string bkt = (string)ret["bucketname"];
                string obj = (string)ret["objectname"];
                string sign = (string)ret["sign"];
                string date = (string)ret["date"];
                // Both overloads ask onBreakCheck before each block and return false when the
                // upload is stopped or refused.
                bool uploaded = _data != null
                    ? MiniOSS.put_object(bkt, obj, _data, sign, date, new MiniOSS.UploadProgressNotify(onUploadNotify), new MiniOSS.BreakCheck(onBreakCheck), null)
                    : MiniOSS.put_object(bkt, obj, _localPath, sign, date, new MiniOSS.UploadProgressNotify(onUploadNotify), new MiniOSS.BreakCheck(onBreakCheck));
                if (!uploaded)
                {
                    if (_stop)
                        return;
                    AsyncTaskManager.Instance().Notify(eventError,
                        new TaskEventError(this, (int)TaskErrorCode.ERR_UPLOADFILE, "上传文件失败。"));
                    return;
                }
            }

            // Reached after a successful send, or straight away when the server answered "2".
            AsyncTaskManager.Instance().Notify(eventSuccess, new TaskEventUploadSuccess(this, size));
        }

        private bool onBreakCheck()
        {
            return _stop;
        }

        /// <summary>
        /// Runs on the worker thread inside put; a 10,485,760-byte file in 64 KB blocks queues 160
        /// progress events.
        /// </summary>
        private void onUploadNotify(long iCurrValue, long iMaxValue)
        {
            AsyncTaskManager.Instance().Notify(eventProgress, new TaskEventUploadProgress(this, iCurrValue, iMaxValue));
        }
    }   //end_of class
}   //end_of namespace
