/*
 * Declares a handler delegate taking a TaskEvent, and task error codes numbered -1 through -4.
 */
namespace RENVALOR.AsyncTaskEvent
{

    public delegate void TaskEventHandler(TaskEvent t);

    public enum TaskErrorCode
    {
        ERR_CALC_MD5 = -1,
        ERR_CONNECT_SERVER = -2,
        ERR_DOWNFILE = -3,
        ERR_UPLOADFILE = -4
    }
}
