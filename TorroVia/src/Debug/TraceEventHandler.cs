/*
 * Callback signature for Trace events, carrying the sender and a TraceEventArgs payload.
 */
namespace TorroVia.Debug
{
	public delegate void TraceEventHandler(object sender, TraceEventArgs e);
}
