/*
 * Uploads a byte buffer to a URL on a worker thread queued through AsyncTaskManager, then raises
 * eventError or eventSuccess with the returned bytes.
 */
using RENVALOR.AsyncTaskEvent;

namespace RENVALOR.AsyncTask
{
    public class AsyncPuturlTask : AsyncBaseTask
    {
        public event TaskEventHandler eventError;
        public event TaskEventHandler eventSuccess;

        private string _url;
        private byte[] _data;

        public AsyncPuturlTask()
        {
            eventError = null;
            eventSuccess = null;
            _url = null;
            _data = null;
        }

        // this function can only call once!
        public void load(string url, byte[] data)
        {
            // A non-null URL means the task already started, so repeat calls are ignored.
            if (_url != null)
                return;
            this._url = url;
            this._data = data;
            AsyncTaskManager.Instance().AddTask(TaskThreadCallback, this);
        }

        private void TaskThreadCallback(object state)
        {
            // _stop comes from AsyncBaseTask; when it is set, no request is sent and no event
            // fires.
            if (_stop)
                return;
            byte[] data = Utils.PutUrl(this._url, this._data);
            // A null result from Utils.PutUrl counts as failure.
            if (data == null)
                AsyncTaskManager.Instance().Notify(eventError, new TaskEvent(this));
            else
                AsyncTaskManager.Instance().Notify(eventSuccess, new TaskEventFetchurlRaw(this, data));
        }
    }
}
