/*
 * A read-only view of a schedule: its type, its interval and its last run time.
 */
using System;

namespace ValreVex.AutoPilot.Jet
{
	public interface IFlowchartSchedule
	{
		ScheduleType Schedule { get; }
		int Interval { get; }
		DateTime LastRun { get; }
	}
}
