using System;
using System.Text;
using System.Threading;
using RENVALOR.AsyncTaskEvent;

namespace RENVALOR.AsyncTask
{
    /// <summary>
    /// 异步拉取URL
    /// </summary>
    public class AsyncFetchurlTask : AsyncBaseTask
    {
        public event TaskEventHandler eventError;   //错误消息

        public event TaskEventHandler eventSuccess; //成功消息

        private string _url;

        //RAW模式，直接返回 byte[]
        private bool _raw;

        //POST模式，发送 _postData
        private bool _post;
        private string _postData;

        public AsyncFetchurlTask()
        {
            eventError = null;
            eventSuccess = null;

            _url = null;
            _raw = false;
            _post = false;
            _postData = "";
        }

        /// <summary>
        /// Each instance starts at most one fetch; later calls are ignored once _url is set. With post the
        /// form body postData is sent (POST), else the url is fetched with GET.
        /// </summary>
        public void load(string url, bool raw, bool post, string postData = "")
        {
            if (_url != null)
                return;
            _url = url;
            _raw = raw;
            _post = post;
            _postData = postData;
            AsyncTaskManager.Instance().AddTask(new WaitCallback(TaskThreadCallback), this);
        }

        private void TaskThreadCallback(Object state)
        {
            if (_stop)
                return;
            byte[] data = _post ? Utils.PutUrl(_url, Encoding.UTF8.GetBytes(_postData)) : Utils.FetchUrlRaw(_url);
            // Raw mode reports through TaskEventFetchurlRaw (null content on error), text mode through
            // TaskEventFetchurl (empty content on error).
            TaskEventHandler handler = data == null ? eventError : eventSuccess;
            if (_raw)
                AsyncTaskManager.Instance().Notify(handler, new TaskEventFetchurlRaw(this, data));
            else
                AsyncTaskManager.Instance().Notify(handler, new TaskEventFetchurl(this, data == null ? "" : Encoding.UTF8.GetString(data)));
        }
    }   //end_of class
}   //end_of namespace
