/*
 * Labels trace traffic as neutral, sending or receiving; Neutral is zero and so is the default.
 */
namespace TorroVia.Debug
{
	public enum TraceDirection
	{
		Neutral = 0,
		Sending = 1,
		Receiving = 2
	}
}
