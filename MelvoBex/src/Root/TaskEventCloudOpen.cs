/*
 * Carries the result of a raw fetch from AsyncFetchurlTaskCloud: the downloaded bytes (null on
 * failure), the URL and the file name.
 */
namespace MelvoBex.Root
{
    public class TaskEventCloudOpen: RENVALOR.AsyncTaskEvent.TaskEvent
    {
        public byte[] content;
        public string URL;
        public string FileName;

        public TaskEventCloudOpen(RENVALOR.AsyncTask.AsyncBaseTask _task, byte[] _content,string url,string name) :
            base(_task)
        {
            content = _content;
            URL = url;
            FileName = name;
        }
    }
}
