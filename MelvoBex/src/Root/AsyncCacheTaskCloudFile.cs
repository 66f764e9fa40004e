/*
 * Runs one background download of a cloud-stored file, returning cached bytes when they are found.
 * load records the session, MD5, file name and shared flag, then queues TaskThreadCallback on
 * AsyncTaskManager. The callback first looks the MD5 up in ThreadMode.ResCache. On a miss it asks
 * the signing service for bucket, object, signature and date, then streams the object through
 * MiniOSS.get_object, whose progress callback appends every block to downList. The result goes
 * into the cache, and eventSuccess or eventError is raised through AsyncTaskManager.Notify.
 */
using System.Collections;
using System.Collections.Generic;
using System.Threading;

using RENVALOR;
using RENVALOR.OSS;
using RENVALOR.AsyncTask;
using RENVALOR.AsyncTaskEvent;

namespace MelvoBex.Root
{
    /// <summary>
    /// Plain data record for a file entry: key, name, timestamp string and size in bytes.
    /// </summary>
    public class FileItem2
    {
        public string Key;
        public string Name;
        public string Time;
        public int Size;

        /// <summary>
        /// Only Time gets a value here, so a default instance has null Key and Name and a Size of
        /// 0.
        /// </summary>
        public FileItem2()
        {
            Time = "1700-01-01T01:01:01";
        }

        public FileItem2(string k, string n, string t, int s)
        {
            Key = k;
            Name = n;
            Time = t;
            Size = s;
        }
    }           //end_of class

    /// <summary>
    /// 异步下载文件云储存版
    /// </summary>
    public class AsyncCacheTaskCloudFile : AsyncBaseTask
    {
        public event TaskEventHandler eventError;   //错误消息

        public event TaskEventHandler eventSuccess; //成功消息

        private string _filename;
        private string _session;
        private bool _shared;      //是否是分享文件夹里的文件
        private string _md5;

        /// <summary>
        /// Collects the downloaded bytes block by block through onDownloadNotify; ToArray after
        /// get_object returns gives the whole file.
        /// </summary>
        private List<byte> downList = new List<byte>();

        public AsyncCacheTaskCloudFile()
        {
            eventError = null;
            eventSuccess = null;

            _filename = null;
            _session = null;
            _shared = true;
        }

        /// <summary>
        /// 下载文件（OSS版）
        /// </summary>
        /// <param name="session">Session</param>
        /// <param name="md5">文件MD5</param>
        /// <param name="filename">文件名</param>
        /// <param name="shared">是否为分享的文件</param>
        public void load(string session, string md5, string filename, bool shared)
        {
            // A non-null session marks the task as started, so later calls are ignored and each
            // instance queues at most one download.
            if (_session != null)
                return;
            _session = session;
            _filename = filename;
            _shared = shared;
            _md5 = md5;

            AsyncTaskManager.Instance().AddTask(new WaitCallback(TaskThreadCallback), this);
        }

        private void TaskThreadCallback(System.Object state)
        {
            // _stop is checked before every error notification below, so a stopped task raises no
            // error event.
            if (_stop)
                return;

            //根据MD5先搜索缓存
            byte[] buff = ThreadMode.ResCache.Get_Byte(_md5);
            // A cache hit ends the task at once with the cached bytes, and the signing service is
            // never contacted.
            if (buff != null)
            {
                AsyncTaskManager.Instance().Notify(eventSuccess, new TaskEventFetchurlRaw(this, buff));
            }
            else
            {
                // The file name is hex-encoded before it goes into the query string, and the
                // shared flag is sent as 1 or 0.
                Hashtable ret = Utils.FetchUrlAsHash(WebClass.getBaseUrl() + "o_req_get_sign.php?op=1&sessionid=" + _session
                    + "&filename=" + Utils.HexEncode(_filename) + "&shared=" + (_shared ? 1 : 0));

                if (ret == null)
                {
                    // A null table means the request or its parsing failed; this is reported as
                    // code -2.
                    if (_stop)
                        return;
                    AsyncTaskManager.Instance().Notify(eventError,
                        new TaskEventError(this, -2, "连接签名服务器失败。"));
                    return;
                }

                // The literal "0" in ret marks a server-side refusal, and the server's own code
                // and msg are passed on to eventError.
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


                //正常返回，读取信息
                if (_stop)
                    return;
                // These four fields from the signing reply are passed unchanged to
                // MiniOSS.get_object.
                string bkt = (string)ret["bucketname"];
                string obj = (string)ret["objectname"];
                string sign = (string)ret["sign"];
                string date = (string)ret["date"];

                // onBreakCheck lets the download loop poll _stop, and onDownloadNotify receives
                // each data block; a null result is reported as code -3.
                MiniOSS.GetObjectInfos p = MiniOSS.get_object(bkt, obj, sign, date, new MiniOSS.DownloadProgressNotify(onDownloadNotify), new MiniOSS.BreakCheck(onBreakCheck), null);
                if (p == null)
                {
                    if (_stop)
                        return;
                    AsyncTaskManager.Instance().Notify(eventError, new TaskEventError(this, -3, "下载文件失败。"));
                    return;
                }

                // The cache key is the MD5 that the download returns, not the requested _md5, so a
                // later lookup hits only when the two match.
                byte[] data = downList.ToArray();

                //写入缓存（以服务器返回的md5为准）
                ThreadMode.ResCache.Add_Image(p.MD5, data);

                AsyncTaskManager.Instance().Notify(eventSuccess, new TaskEventFetchurlRaw(this, data));

            }
        }

        /// <summary>
        /// Returns true once the task has been stopped, which asks get_object to abandon the
        /// download.
        /// </summary>
        private bool onBreakCheck()
        {
            return _stop;
        }

        /// <summary>
        /// Only szBuffer is used: blocks are assumed to arrive in order, and the index and progress
        /// values are ignored.
        /// </summary>
        private void onDownloadNotify(int iBlockIndex, long iCurrValue, long iMaxValue, byte[] szBuffer)
        {
            downList.AddRange(szBuffer);
        }
    }       // end_of class

}       //end_of namespace
