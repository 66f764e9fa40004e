/*
 * Downloads one story file on a background task and writes it to disk. downFile stores the name
 * and target path, then queues TaskThreadCallback. The callback fetches the bytes through
 * CloudClass.down_file, saves them with FileClass.ByteToFile and raises eventSuccess or eventError
 * with a payload-free TaskEventDownStory.
 */
using System;

using System.Threading;
using RENVALOR;
using RENVALOR.AsyncTask;
using RENVALOR.AsyncTaskEvent;

namespace MelvoBex.Root
{
    /// <summary>
    /// 异步下载故事文件
    /// </summary>
    public class AsyncDownStoryTask : AsyncBaseTask
    {
        public event TaskEventHandler eventError;   //错误消息

        public event TaskEventHandler eventSuccess; //成功消息

        private string _fileName;
        private string _savePath;

        public AsyncDownStoryTask()
        {
            _fileName = "";
        }

        /// <summary>
        /// Unlike the other tasks, this one has no started-guard, so every call queues another
        /// callback using the latest name and path.
        /// </summary>
        public void downFile(string name, string savePath)
        {
            _fileName = name;
            _savePath = savePath;

            AsyncTaskManager.Instance().AddTask(new WaitCallback(TaskThreadCallback), this);
        }

        /// <summary>
        /// 下载文件
        /// </summary>
        /// <param name="obj"></param>
        public void TaskThreadCallback(Object obj)
        {
            CloudClass dlc = new CloudClass();
            bool ispd = false;

            try
            {
                // The second argument is a fixed literal passed through unchanged.
                byte[] dmap = dlc.down_file(_fileName, "ouser");
                ispd = FileClass.ByteToFile(_savePath, dmap);
            }
            catch
            {
                // Any exception from the download or the write is reported as a failure and is not
                // rethrown.
                ispd = false;
            }

            // Both outcomes send the same event type, so subscribers can tell them apart only by
            // which event fired.
            if (ispd)
            {
                AsyncTaskManager.Instance().Notify(eventSuccess,
                new TaskEventDownStory(this));
            }
            else
            {
                AsyncTaskManager.Instance().Notify(eventError,
                new TaskEventDownStory(this));
            }
        }
    }   //end_of class
}   //end_of namespace
