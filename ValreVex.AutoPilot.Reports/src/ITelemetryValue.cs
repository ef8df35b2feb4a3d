/*
 * One telemetry cell: the reading, its display precision and alarm state, whether it has been
 * filled, and its channel.
 */
namespace ValreVex.AutoPilot.Reports
{
	public interface ITelemetryValue
    {
        float Value { get; set; }
        int DecimalPlaces { get; set; }
	    LoggedChannelState State { get; set; }
        bool IsAssigned { get; set; }
        IReportChannel ChannelDefinition { get; set; }
	}
}
