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
        /// The timer holds one worker thread while it runs; a stop takes effect at the next tick.
        /// </summary>
        public void start(int ms)
        {
            _ms = ms;
            AsyncTaskManager.Instance().AddTask(new WaitCallback(TaskThreadCallback), this);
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
