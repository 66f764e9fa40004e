/*
 * Declares a delegate type taking a sender object and an ErrorLogCallbackArgs.
 */
namespace ThreadMode {
    public delegate void SendErrorLogCompliteHandler(object sender, ErrorLogCallbackArgs e);
}
