/*
 * Fetches a URL on a background task, either as raw bytes or as text. load stores the URL, file
 * name and mode once, then queues TaskThreadCallback. The callback reports through eventSuccess or
 * eventError: raw mode uses TaskEventCloudOpen, which carries the URL and name, and text mode uses
 * TaskEventFetchurl.
 */
using System;

using System.Threading;
using RENVALOR;
using RENVALOR.AsyncTask;
using RENVALOR.AsyncTaskEvent;

namespace MelvoBex.Root
{
    /// <summary>
    /// 异步拉取URL（云储存版）
    /// </summary>
    public class AsyncFetchurlTaskCloud : AsyncBaseTask
    {
        public string _url;
        public string _fileName;

        //RAW模式，直接返回 byte[] 
        private bool _raw;

        public event TaskEventHandler eventError;   //错误消息

        public event TaskEventHandler eventSuccess; //成功消息

        public AsyncFetchurlTaskCloud()
        {
            eventError = null;
            eventSuccess = null;

            _url = null;
            _fileName = "";
            _raw = false;
        }

        public void load(string url,string name="", bool raw = false)
        {
            // A non-null _url means load has already run, so repeat calls are ignored.
            if (_url != null)
                return;
            _url = url;
            _fileName = name;
            _raw = raw;
            AsyncTaskManager.Instance().AddTask(new WaitCallback(TaskThreadCallback), this);
        }

        private void TaskThreadCallback(Object state)
        {
            // Stopping is honoured only before the request starts; once the fetch is under way,
            // its result is always reported.
            if (_stop)
                return;
            if (_raw)
            {
                // On failure the error event still carries _url and _fileName, with null content,
                // so the handler can tell which request failed.
                byte[] img = Utils.FetchUrlRaw(_url);
                if (img == null)
                    AsyncTaskManager.Instance().Notify(eventError, new TaskEventCloudOpen(this, null,_url,_fileName));
                else
                    AsyncTaskManager.Instance().Notify(eventSuccess, new TaskEventCloudOpen(this, img, _url,_fileName));
            }
            else
            {
                // A failed text fetch is reported with an empty string rather than null.
                string ret = Utils.FetchUrl(_url);
                if (ret == null)
                    AsyncTaskManager.Instance().Notify(eventError, new TaskEventFetchurl(this, ""));
                else
                    AsyncTaskManager.Instance().Notify(eventSuccess, new TaskEventFetchurl(this, ret));
            }
        }
    }   //end_of class
}   //end_of namespace
