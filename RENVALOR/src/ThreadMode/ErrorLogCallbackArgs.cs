/*
 * Event data carrying an error code and message as settable strings.
 */
namespace ThreadMode
{
    using System;

    public class ErrorLogCallbackArgs : EventArgs
    {
        public string Code { get; set; }

        public string Message { get; set; }
    }
}
