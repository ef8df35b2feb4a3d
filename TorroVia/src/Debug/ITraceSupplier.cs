/*
 * Exposes one Trace event that delivers TraceEventHandler callbacks to its subscribers.
 */
namespace TorroVia.Debug
{
	public interface ITraceSupplier 
	{
		event TraceEventHandler Trace;
	}
}
