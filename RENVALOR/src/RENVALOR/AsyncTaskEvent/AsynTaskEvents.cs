/*
 * Defines the event objects that carry results, errors, progress and timer ticks from an
 * AsyncBaseTask. The base type holds the task reference and each subclass adds one kind of payload
 * in public fields. The constructors only copy their arguments, and nothing is validated.
 */
namespace RENVALOR.AsyncTaskEvent
{
    using System;
    using System.Runtime.CompilerServices;

    using RENVALOR.AsyncTask;

    /// <summary>
    /// Every event keeps a reference to its task, so a receiver of any subclass can reach the task
    /// it came from.
    /// </summary>
    public class TaskEvent
    {
        public AsyncBaseTask Task;
        /// <summary>
        /// The task reference is stored as passed, and null is not rejected.
        /// </summary>
        public TaskEvent(AsyncBaseTask _task)
        {
            this.Task = _task;
        }
    }//TaskEvent

    /// <summary>
    /// Carries the fetched body as raw bytes, where TaskEventFetchurl carries it as a string. The
    /// array reference is kept, not copied.
    /// </summary>
    public class TaskEventFetchurlRaw : TaskEvent
    {
        public byte[] content;
        public TaskEventFetchurlRaw(AsyncBaseTask _task, byte[] _content)
            : base(_task)
        {
            this.content = _content;
        }
    }//TaskEventFetchurlRaw

    public class TaskEventCacheSuccess : TaskEvent
    {
        public System.Drawing.Image content;
        public TaskEventCacheSuccess(AsyncBaseTask _task, System.Drawing.Image _content)
            : base(_task)
        {
            this.content = _content;
        }
    }//TaskEventCacheSuccess

    public class TaskEventFetchurl : TaskEvent
    {
        public string content;
        public TaskEventFetchurl(AsyncBaseTask _task, string _content)
            : base(_task)
        {
            this.content = _content;
        }
    }//TaskEventFetchurl

    public class TaskEventError : TaskEvent
    {
        public int ErrCode;
        public string ErrMsg;

        public TaskEventError(AsyncBaseTask _task, int _code, string _errmsg)
            : base(_task)
        {
            this.ErrCode = _code;
            this.ErrMsg = _errmsg;
        }
    }//TaskEventError

    /// <summary>
    /// Reports progress as a current and a maximum count. No check keeps CurrValue within MaxValue,
    /// so a receiver computing a ratio must handle a MaxValue of zero itself.
    /// </summary>
    public class TaskEventUploadProgress : TaskEvent
    {
        public long CurrValue;
        public long MaxValue;

        public TaskEventUploadProgress(AsyncBaseTask _task, long iCurrValue, long iMaxValue)
            : base(_task)
        {
            this.CurrValue = iCurrValue;
            this.MaxValue = iMaxValue;
        }
    }//TaskEventUploadProgress

    public class TaskEventUploadSuccess : TaskEvent
    {
        public long FileSize;

        public TaskEventUploadSuccess(AsyncBaseTask _task, long iFileSize)
            : base(_task)
        {
            this.FileSize = iFileSize;
        }
    }//TaskEventUploadSuccess

    public class TaskEventDownloadProgress : TaskEvent
    {
        public long BlockIndex;
        public long CurrValue;
        public long MaxValue;
        public byte[] Buffer;
        /// <summary>
        /// The block index arrives as an int and is widened to the long field, so any int value
        /// fits. Buffer keeps the caller's array reference.
        /// </summary>
        public TaskEventDownloadProgress(AsyncBaseTask _task, int iBlockIndex, long iCurrValue, long iMaxValue, byte[] szBuffer)
            : base(_task)
        {
            this.BlockIndex = iBlockIndex;
            this.CurrValue = iCurrValue;
            this.MaxValue = iMaxValue;
            this.Buffer = szBuffer;
        }
    }//TaskEventDownloadProgress

    public class TaskEventDownloadSuccess : TaskEvent
    {
        public long MaxValue;
        public string MD5;

        /// <summary>
        /// The MD5 text is stored as given, and no format or length is checked.
        /// </summary>
        public TaskEventDownloadSuccess(AsyncBaseTask _task, long iMaxValue, string sMD5)
            : base(_task)
        {
            this.MaxValue = iMaxValue;
            this.MD5 = sMD5;
        }
    }//TaskEventDownloadSuccess

    public class TaskEventTimerElapse : TaskEvent
    {
        public int Milliseconds;

        public TaskEventTimerElapse(AsyncBaseTask _task, int iMilliseconds)
            : base(_task)
        {
            this.Milliseconds = iMilliseconds;
        }
    }//TaskEventTimerElapse
}
