/*
 * Exposes a running flowchart's objects and schedule, its last-error details, its error restart
 * delay and its notification list.
 */
using System;
using ValreVex.Core;

namespace ValreVex.AutoPilot.Jet
{
	public interface IActiveFlowchart
	{
		FlowchartObjectCollection Items { get; }
		FlowchartSchedule Schedule { get; }

		DateTime LastErrorTime { get; set; }
		
		string LastError { get; set; }
		int ErrorRestartDelay { get; set; }
		string ErrorNotificationList { get; set; }
	}
}
