using System;

namespace ValreVex.AutoPilot.Logging
{
	/// <summary>
	/// The items that the logging databases have just written (LogTaken, TelemetryLogTaken).
	/// </summary>
	public class LogTakenEventArgs : EventArgs
	{
		public LogTakenEventArgs(LogItemCollection logItems)
		{
			LogItems = logItems;
		}

		public LogItemCollection LogItems { get; private set; }
	}
}
