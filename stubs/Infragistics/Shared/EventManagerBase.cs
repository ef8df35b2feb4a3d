// Stand-in for the Infragistics core (Infragistics.Shared.EventManagerBase): written from the callers in
// Infragistics.Win.UltraWinDock and Infragistics.Win.UltraWinMaskedEdit, not the maker's code.
using System;

namespace Infragistics.Shared
{
	/// <summary>Keeps, per event index, whether the event is enabled and how deep it is in progress.</summary>
	public abstract class EventManagerBase
	{
		private readonly bool[] disabled;
		private readonly int[] inProgress;
		private bool allEventsEnabled = true;

		protected EventManagerBase(int eventCount)
		{
			this.disabled = new bool[eventCount];
			this.inProgress = new int[eventCount];
		}

		public bool AllEventsEnabled
		{
			get { return this.allEventsEnabled; }
			set { this.allEventsEnabled = value; }
		}

		protected bool InProgress(int eventIndex)
		{
			return this.inProgress[eventIndex] > 0;
		}

		protected bool IsEnabled(int eventIndex)
		{
			return this.allEventsEnabled && !this.disabled[eventIndex];
		}

		protected bool IsEnabled(int[] eventIndexes)
		{
			foreach (int i in eventIndexes)
				if (!this.IsEnabled(i))
					return false;
			return this.allEventsEnabled;
		}

		protected void SetEnabled(int eventIndex, bool enabled)
		{
			this.disabled[eventIndex] = !enabled;
		}

		protected void SetEnabled(int[] eventIndexes, bool enabled)
		{
			foreach (int i in eventIndexes)
				this.disabled[i] = !enabled;
		}

		protected void IncrementInProgress(int eventIndex)
		{
			this.inProgress[eventIndex]++;
		}

		protected void DecrementInProgress(int eventIndex)
		{
			if (this.inProgress[eventIndex] > 0)
				this.inProgress[eventIndex]--;
		}
	}
}
