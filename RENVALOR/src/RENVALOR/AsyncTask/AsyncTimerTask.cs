using System;
using System.Threading;
using RENVALOR.AsyncTaskEvent;

namespace RENVALOR.AsyncTask
{
    /// <summary>
    /// 异步定时器：每隔 ms 毫秒在界面线程上触发 eventTick，直到 stop()
    /// </summary>
    public class AsyncTimerTask : AsyncBaseTask
    {
        public event TaskEventHandler eventTick;    //定时消息

        private int _ms;

        public AsyncTimerTask()
        {
            eventTick = null;
        }

        /// <summary>
        /// The timer runs on a thread of its own, so that timers left running (one per sign-in) take no worker
        /// from the tasks; a stop takes effect at the next tick.
        /// </summary>
        public void start(int ms)
        {
            _ms = ms;
            new Thread(TaskThreadCallback) { IsBackground = true }.Start(this);
        }

        private void TaskThreadCallback(Object state)
        {
            while (true)
            {
                Thread.Sleep(_ms);
                if (_stop)
                    return;
                AsyncTaskManager.Instance().Notify(eventTick, new TaskEventTimerElapse(this, _ms));
            }
        }
    }   //end_of class
}   //end_of namespace
