/*
 * Base class for unit pollers. Start records the time and calls the subclass's Run on the caller's
 * thread. A poll ends through FinishedSuccessfully or Terminate, and both raise Finished for the
 * owning slot.
 */
using System;
using ValreVex.Core.ApplicationEvents;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.Framework.Polling
{
	public abstract class UnitPoller : IUnitPoller
	{
		protected ISupportsPolling UnitToPoll { set; get; }

		protected UnitPoller(ISupportsPolling Unit)
		{
			UnitToPoll = Unit;
		}

		public void Start(int slotNumber)
		{
			m_StartTime = DateTime.Now;
			m_SlotNumber = slotNumber;
			Run();
		}

		public virtual void CheckTimeout()
		{
			// A poll may run for three poll periods: with a 10 second PollRate it is terminated 30
			// seconds after Start.
			var maxRunTime = new TimeSpan(3*UnitToPoll.PollRate.Ticks);
			if (DateTime.Now - m_StartTime < maxRunTime)
			{
				return;
			}

			//the poll failed.
			if (UnitToPoll.LastPollSucceeded)
			{
				UnitToPoll.LastPollSucceeded = false;
			}

			Terminate("Check Time");
		}

		protected abstract void Run();

		public abstract void Dispose();

		public event EventHandler Finished;


		protected void FinishedSuccessfully()
		{
			OnFinished();
		}

		
		private void OnFinished()
		{
			if (Finished != null)
			{
				Finished(this, new EventArgs());
			}
		}

		protected virtual void Terminate(string str)
		{
			OnFinished();
		}

		protected DateTime m_StartTime;
		protected int m_SlotNumber;
		const string WarpEngineHashEntry = "WarpEngineState";
		const int MaxPollCount = 5;
	}
}
