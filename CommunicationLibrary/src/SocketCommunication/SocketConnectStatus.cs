/*
 * Declares a parameterless void callback type, so handlers receive no status value.
 */
namespace CommunicationLibrary.SocketCommunication
{
	public delegate void SocketConnectStatus();
}
