/*
 * Schedules polling of every pollable unit across the networks onto a fixed set of slots. Units
 * are gathered from each network's sites at construction and kept up to date as networks are added
 * or removed. The shared list is always accessed under its lock, because the timer callback reads
 * it too. On each tick Periodic sorts the list, lets each slot check its poller's timeout, and
 * gives each idle slot the unit at the head, which is then moved to the end.
 */
using System;
using ValreVex.Core;
using ValreVex.Core.ApplicationEvents;
using ValreVex.RemoteControls.ObjectModel;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace ValreVex.AutoPilot.Framework.Polling
{
	public class PollManager : IDisposable
	{
		public PollManager(NetworkCollection Networks, Collection<IPollingSlot> PollingSlots)
		{
			foreach (var network in Networks)
			{
				AddNetworkToUnitsToPoll(network);
			}
			
			m_PollingSlot = PollingSlots;
			foreach (var slot in m_PollingSlot)
			{
				slot.Empty += Slot_Empty;
			}

			Networks.ItemAdded += Networks_ItemAdded;
			Networks.ItemRemoved += Networks_ItemRemoved;

			m_PeriodicTimer = new SimpleTimer(Periodic, 5000, PERIODIC_TIME_MS);
		}

		private void Slot_Empty(object sender, EventArgs e)
		{
		}

		private void Networks_ItemRemoved(object sender, CollectionChangeEventArgs<INetwork> e)
		{
			foreach (IRemoteControlSite site in e.Item.Sites)
			{
				foreach (IUnit unit in site.Units)
				{
					lock (m_UnitsToPoll)
					{
						// A unit that is not ISupportsPolling becomes null here and matches
						// nothing in the list.
						m_UnitsToPoll.Remove(unit as ISupportsPolling);
					}
				}
			}
		}

		private void Networks_ItemAdded(object sender, CollectionChangeEventArgs<INetwork> e)
		{
			AddNetworkToUnitsToPoll(e.Item);
		}

		private void AddNetworkToUnitsToPoll(INetwork Network)
		{
			foreach (var site in Network.Sites)
			{
				foreach (var unit in site.Units)
				{
					if (unit is ISupportsPolling)
					{
						lock (m_UnitsToPoll)
						{
							m_UnitsToPoll.Add(unit as ISupportsPolling);
						}
					}
				}
			}
		}

		void Periodic()
		{
			try
			{
				lock (m_UnitsToPoll)
				{
					// The list is sorted on every tick, using the units' own comparison, before
					// any slot is served.
					m_UnitsToPoll.Sort();

					foreach (IPollingSlot slot in m_PollingSlot)
					{
						slot.CheckTimeouts();
						if (slot.IsIdle())
						{
							if (m_UnitsToPoll.Count > 0)
							{
								// A disabled unit is not polled, but it is marked failed and
								// timestamped each time it reaches the head.
								if (m_UnitsToPoll[0].PollEnabled == false)
								{
									m_UnitsToPoll[0].LastPollSucceeded = false;
									m_UnitsToPoll[0].LastPollTime = DateTime.Now;
								}
								else
								{
									// An enabled unit starts only once its poll rate has passed:
									// with a 10 second rate and a poll 4 seconds ago, the slot
									// stays idle this round.
									if (DateTime.Now - m_UnitsToPoll[0].LastPollTime >= m_UnitsToPoll[0].PollRate)
									{
										slot.Start(m_UnitsToPoll[0]);
									}
								}

								// The head unit moves to the end whether or not it was started, so
								// the next idle slot in this pass sees the next unit.
								ISupportsPolling tempUnit = m_UnitsToPoll[0];
								m_UnitsToPoll.RemoveAt(0);
								m_UnitsToPoll.Add(tempUnit);
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				// A failure anywhere in a pass is logged instead of leaving the timer callback.
				ApplicationLog.WriteEntry(ex);
			}
		}

		public void Dispose()
		{
			m_PeriodicTimer.Disable();
			m_PeriodicTimer = null;
		}


		SimpleTimer m_PeriodicTimer;
		const int PERIODIC_TIME_MS = 100;

		public const int NUM_OF_POLLING_SLOTS = 10;

		Collection<IPollingSlot>  m_PollingSlot;
		List<ISupportsPolling> m_UnitsToPoll = new List<ISupportsPolling>();

	}

}
