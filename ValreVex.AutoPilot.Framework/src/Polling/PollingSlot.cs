/*
 * Holds at most one poller at a time for a numbered slot. Start asks the factory for a poller for
 * the unit and runs it; when the poller raises Finished, the slot disposes it, becomes idle and
 * raises Empty. CheckTimeouts forwards to the running poller so that stuck polls end.
 */
using System;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.Framework.Polling
{
	public class PollingSlot : IPollingSlot
	{
		public PollingSlot(IUnitFactory Factory, int i)
		{
			m_Factory = Factory;
			m_SlotNumber = i;
		}

		public bool IsIdle()
		{
			return m_MyPoller == null;
		}

		public ISupportsPolling Unit { set; get; }

		public void Start(ISupportsPolling Unit)
		{
			if (m_MyPoller != null)
			{
				throw new InvalidOperationException("Slot has a Unit Poller.");
			}
			this.Unit = Unit;
			m_MyPoller = m_Factory.Create(Unit);
			// A null poller leaves the slot idle, so the manager can hand it another unit on a
			// later tick.
			if (m_MyPoller == null)
			{
				return;
			}
			m_MyPoller.Finished += m_MyPoller_Finished;
			m_MyPoller.Start(m_SlotNumber);
		}

		void m_MyPoller_Finished(object sender, EventArgs e)
		{
			// Exceptions from disposing or from Empty subscribers are swallowed here, so they do
			// not reach the poller that raised Finished.
			try
			{
				m_MyPoller.Dispose();
				m_MyPoller = null;
				OnEmpty();
			}
			catch (Exception)
			{
			}
		}

		private void OnEmpty()
		{
			if (Empty != null)
			{
				Empty(this, EventArgs.Empty);
			}
		}

		public void CheckTimeouts()
		{
			if (m_MyPoller != null)
			{
				m_MyPoller.CheckTimeout();
			}
		}

		public string Name
		{
			get
			{
				return $"{m_SlotNumber}";
			}
		}

		public event EventHandler Empty;
		private IUnitPoller m_MyPoller;
		private readonly IUnitFactory m_Factory;
		private int m_SlotNumber;
	}
}
