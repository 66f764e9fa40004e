using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using RENVALOR.AsyncTask;
using RENVALOR.AsyncTaskEvent;
using RENVALOR.OSS;

namespace RENVALOR
{
    /// <summary>
    /// Runs the tasks on a fixed number of worker threads and hands their events back to the UI thread:
    /// Notify queues the event and sends the notify message to the main window, whose handler calls
    /// DispatchAll, which raises every queued event there.
    /// </summary>
    public class AsyncTaskManager
    {
        private static AsyncTaskManager _instance = new AsyncTaskManager();

        private Queue<KeyValuePair<WaitCallback, AsyncBaseTask>> _tasks = new Queue<KeyValuePair<WaitCallback, AsyncBaseTask>>();
        // Counts the queued tasks. A semaphore, not Monitor.Wait: under Mono, Environment.Exit never returns while
        // threads wait in Monitor.Wait, so the editor could not quit.
        private Semaphore _queued = new Semaphore(0, int.MaxValue);
        private Queue<KeyValuePair<TaskEventHandler, TaskEvent>> _events = new Queue<KeyValuePair<TaskEventHandler, TaskEvent>>();
        private Control _main;
        private IntPtr _hwnd;
        private int _msgId;

        public static AsyncTaskManager Instance()
        {
            return _instance;
        }

        /// <summary>
        /// Only the first call counts: the threads are started once, and a later call (a dialog passing its
        /// own handle) leaves the events going to the main window. baseUrl is the base of the sign
        /// interfaces (MiniOSS.API_BASE_URL).
        /// </summary>
        public void InitFromMainHandle(int maxThreads, int notifyMsgId, IntPtr hwnd, string baseUrl)
        {
            if (_main != null)
                return;
            _main = Control.FromHandle(hwnd);
            _hwnd = hwnd;
            _msgId = notifyMsgId;
            MiniOSS.API_BASE_URL = baseUrl;
            for (int i = 0; i < maxThreads; i++)
                new Thread(WorkerThread) { IsBackground = true }.Start();
        }

        public void AddTask(WaitCallback callback, AsyncBaseTask task)
        {
            lock (_tasks)
                _tasks.Enqueue(new KeyValuePair<WaitCallback, AsyncBaseTask>(callback, task));
            _queued.Release();
        }

        private void WorkerThread()
        {
            while (true)
            {
                KeyValuePair<WaitCallback, AsyncBaseTask> t;
                _queued.WaitOne();
                lock (_tasks)
                    t = _tasks.Dequeue();
                t.Key(t.Value);
            }
        }

        /// <summary>
        /// Called on a worker thread. The message is delivered to the window's own WndProc through its
        /// message loop (the managed way that works under Mono as well, where user32's PostMessage does
        /// not exist). A handler that is null gets nothing.
        /// </summary>
        public void Notify(TaskEventHandler handler, TaskEvent e)
        {
            if (handler == null)
                return;
            lock (_events)
                _events.Enqueue(new KeyValuePair<TaskEventHandler, TaskEvent>(handler, e));
            try
            {
                _main.BeginInvoke((MethodInvoker)delegate
                {
                    Message m = Message.Create(_hwnd, _msgId, IntPtr.Zero, IntPtr.Zero);
                    _main.WindowTarget.OnMessage(ref m);
                });
            }
            catch (InvalidOperationException)
            {
                // The window is gone (the program is closing): like a message posted to a closed window, the notice is dropped.
            }
        }

        /// <summary>
        /// Raises every queued event, in the order the tasks sent them (on the UI thread).
        /// </summary>
        public void DispatchAll()
        {
            while (true)
            {
                KeyValuePair<TaskEventHandler, TaskEvent> e;
                lock (_events)
                {
                    if (_events.Count == 0)
                        return;
                    e = _events.Dequeue();
                }
                e.Key(e.Value);
            }
        }
    }
}
