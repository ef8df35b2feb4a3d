/*
 * Logs a unit's telemetry on demand. GSC units whose site logs by VitaSnmp take a capture first.
 * Logging then runs on a thread-pool thread, and any failure goes to the application log.
 */
using System.Threading;
using ValreVex.AutoPilot.Logging;
using ValreVex.Core.ApplicationEvents;
using ValreVex.RemoteControls.Gsc;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot
{
	internal class QuickLog
	{
		private ILoggableUnit m_unit;

		public void TakeQuickLog(ILoggableUnit unit)
		{
			// Kept for Log, which gets no unit through its callback state.
			this.m_unit = unit;
			GscUnit gscUnit = unit as GscUnit;
			if ((gscUnit != null) && (gscUnit.MySite.LoggingMethod == LoggingMethod.VitaSnmp))
			{
				gscUnit.TakeCapture();
			}
			
			ThreadPool.QueueUserWorkItem(new WaitCallback(this.Log));
		}

		protected void Log(object state)
		{
			try
			{
				Logger.Instance.LogTelemetry(this.m_unit);
			}
			catch (LoggingException ex)
			{
				ApplicationLog.WriteEntry(ex, "Unable to log telemetry on demand.");
			}
		}
	}
}
