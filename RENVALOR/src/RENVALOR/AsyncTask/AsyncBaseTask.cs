namespace RENVALOR.AsyncTask
{
    /// <summary>
    /// Base of every task. Tag carries the caller's own data through to the event handlers; stop() only
    /// sets _stop, and each task reads it at its own points.
    /// </summary>
    public class AsyncBaseTask
    {
        public object Tag;

        protected volatile bool _stop;

        public bool Stop
        {
            get { return _stop; }
        }

        public void stop()
        {
            _stop = true;
        }
    }
}
