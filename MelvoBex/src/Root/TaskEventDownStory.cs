/*
 * Carries only the task; the outcome is told by which event fires.
 */
namespace MelvoBex.Root
{
    public class TaskEventDownStory : RENVALOR.AsyncTaskEvent.TaskEvent
    {
        public TaskEventDownStory(RENVALOR.AsyncTask.AsyncBaseTask _task) :
            base(_task)
        {
        }
    }
}
