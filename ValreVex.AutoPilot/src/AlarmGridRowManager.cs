/*
 * Keeps a list of alarm grid rows in step with the remote-control network model, and reports every
 * change by raising AlarmListChanged with a copy of that list. Each public Begin method only hands
 * a delegate and its argument array to m_queue, and the matching private method does the work when
 * the queue invokes it. Loads walk from networks to sites to units to alarms. Single-alarm
 * operations find their row by hash code. When EnableRollup is set, AddAlarm nests subordinate
 * rows under a parent row using definitions read from the subordinate alarms user file.
 */
using System;
using System.Collections.Generic;
using ValreVex.RemoteControls.ObjectModel;
using ValreVex.Core;
using ValreVex.AutoPilot.Framework;
using ValreVex.Core.ApplicationEvents;

namespace ValreVex.AutoPilot
{
	internal sealed class AlarmGridRowManager
	{
		// Delegates
		private delegate void LoadNetworkCollectionHandler(NetworkCollection networks, bool clear);
		private delegate void LoadNetworkHandler(INetwork network, bool clear);
		private delegate void LoadSiteHandler(IRemoteControlSite site, bool clear);
		private delegate void LoadUnitHandler(IUnit unit, bool clear);
		private delegate void AlarmWorkHandler(IAlarm alarm);
		private delegate void AlarmListWorkHandler(IAlarmList alarms);
		private delegate void NameChangeHandler(string oldName, string newName);

		// Events
		public event EventHandler<AlarmListArgs> AlarmListChanged;

		// Fields ------------------------------------------------------
		private QueuedWorkManager		m_queue;
		/// <summary>
		/// Holds only top-level rows. With rollup on, subordinate rows live in a parent's Children
		/// instead of here.
		/// </summary>
		private List<AlarmGridParentRow> m_alarms = new List<AlarmGridParentRow>();

		// Properties --------------------------------------------------
		public bool EnableRollup { get; set; }

		// Constructors ------------------------------------------------
		public AlarmGridRowManager()
		{
			m_queue = new QueuedWorkManager();
		}

		// Methods -----------------------------------------------------
		

#region Public Methods

		public void BeginLoadAlarms(NetworkCollection networks, bool clear)
		{
			m_queue.Enqueue(new LoadNetworkCollectionHandler(LoadAlarms), new object[] { networks, clear });
		}

		public void BeginLoadAlarms(INetwork network, bool clear)
		{
			m_queue.Enqueue(new LoadNetworkHandler(LoadAlarms), new object[] { network, clear });
		}

		public void BeginLoadAlarms(IRemoteControlSite site, bool clear)
		{
			m_queue.Enqueue(new LoadSiteHandler(LoadAlarms), new object[] { site, clear });
		}

		public void BeginLoadAlarms(IUnit unit, bool clear)
		{
			m_queue.Enqueue(new LoadUnitHandler(LoadAlarms), new object[] { unit, clear });
		}

		public void BeginAddNewAlarm(IAlarm alarm)
		{
			// A null alarm is dropped here, while the other Begin methods enqueue their argument
			// unchecked.
			if (alarm != null)
				m_queue.Enqueue(new AlarmWorkHandler(AddNewAlarm), new object[] { alarm });
		}

		public void BeginClearAlarm(IAlarm alarm)
		{
			m_queue.Enqueue(new AlarmWorkHandler(ClearAlarm), new object[] { alarm });
		}

		public void BeginInactivateAlarm(IAlarm alarm)
		{
			m_queue.Enqueue(new AlarmWorkHandler(InactivateAlarm), new object[] { alarm });
		}

		public void BeginClearAll(IAlarmList alarms)
		{
			m_queue.Enqueue(new AlarmListWorkHandler(ClearAll), new object[] { alarms });
		}

		public void BeginRemoveAlarm(IAlarm alarm)
		{
			m_queue.Enqueue(new AlarmWorkHandler(RemoveAlarm), new object[] { alarm });
		}

		public void BeginRenameNetwork(string oldName, string newName)
		{
			m_queue.Enqueue(new NameChangeHandler(RenameNetwork), new object[] { oldName, newName });
		}
		#endregion


		#region Private methods
		/// <summary>
		/// Clears at most once, then loads each network with raiseEvent false, so a single
		/// AlarmListChanged fires at the end rather than one per network, site or unit.
		/// </summary>
		private void LoadAlarms(NetworkCollection networks, bool clear)
		{
			if (clear)
				m_alarms.Clear();

			foreach (INetwork network in networks)
			{
				LoadAlarms(network, false, false);
			}

			OnAlarmListChanged();
		}

		private void LoadAlarms(INetwork network, bool clear)
		{
			LoadAlarms(network, clear, true);
		}

		private void LoadAlarms(INetwork network, bool clear, bool raiseEvent)
		{
			if (clear)
				m_alarms.Clear();

			// The reader lock is held for the whole enumeration of sites and is released by the
			// using block even if loading throws.
			using (network.Sites.CreateReaderLock())
			{
				foreach (IRemoteControlSite site in network.Sites)
				{
					LoadAlarms(site, false, false);
				}
			}
			
			if(raiseEvent)
				OnAlarmListChanged();
		}

		private void LoadAlarms(IRemoteControlSite site, bool clear)
		{
			LoadAlarms(site, clear, true);
		}

		private void LoadAlarms(IRemoteControlSite site, bool clear, bool raiseEvent)
		{
			if (clear)
				m_alarms.Clear();

			using (site.Units.CreateReaderLock())
			{
				foreach (IUnit unit in site.Units)
				{
					LoadAlarms(unit, false, false);
				}
			}

			if(raiseEvent)
				OnAlarmListChanged();
		}

		private void LoadAlarms(IUnit unit, bool clear)
		{
			LoadAlarms(unit, clear, true);
		}

		private void LoadAlarms(IUnit unit, bool clear, bool raiseEvent)
		{
			if (clear)
				m_alarms.Clear();

			// Only units whose site is Stable or Reconnecting contribute alarms. Other units add
			// nothing, but the event below is still raised.
			if (unit.MySite.SiteConnectionState == SiteConnectionState.Stable ||
				unit.MySite.SiteConnectionState == SiteConnectionState.Reconnecting)
			{
				// Iterates over the result of Copy rather than the live AlarmList, and skips
				// alarms whose Message is null or empty.
				foreach (IAlarm alarm in unit.AlarmList.Copy())
				{
					if (!String.IsNullOrEmpty(alarm.Message))
					{
						AddAlarm(alarm);
					}
				}
			}

			if(raiseEvent)
				OnAlarmListChanged();
		}

		private void AddNewAlarm(IAlarm alarm)
		{
			AddAlarm(alarm);
			OnAlarmAdded();
		}

		private void ClearAlarm(IAlarm alarm)
		{
			// If no row's AlarmHashCode matches, nothing changes and no event is raised.
			AlarmGridRow alarmRow = this.FindByHashCode(alarm.GetHashCode());
			if (alarmRow != null)
			{
				MarkAsCleared(alarmRow, alarm);
				OnAlarmChanged();
			}
		}

		/// <summary>
		/// With rollup on, the row and any children it has are snapshotted, removed and re-added as
		/// separate rows, so AddAlarm works out the nesting again. Any exception is logged and not
		/// rethrown.
		/// </summary>
		private void InactivateAlarm(IAlarm alarm)
		{
			try
			{
				AlarmGridRow alarmRow = this.FindByHashCode(alarm.GetHashCode());
				if (alarmRow != null)
				{
					alarmRow.AlarmState = (byte)AlarmGrid.GetAlarmState(alarm);
					alarmRow.Duration = alarm.DurationString;
					alarmRow.IsActive = false;
					alarmRow.IsInactive = true;
					alarmRow.InactiveTime = alarm.InactiveTime.ToLocalTime();

					if (EnableRollup)
					{
						List<object[]> children = new List<object[]>();
						// The snapshot list starts with the inactivated row itself, so that row is
						// re-added before its former children.
						children.Add(alarmRow.ToArray());
						AlarmGridParentRow parent = alarmRow as AlarmGridParentRow;
						if (parent != null)
						{
							foreach (AlarmGridRow child in parent.Children)
							{
								children.Add(child.ToArray());
							}

							parent.Children.Clear();
							m_alarms.Remove(parent);
						}
						else
						{
							// A row that is not a parent is a child, so it is detached from
							// whichever parent holds it.
							RemoveChildRow(alarmRow);
						}

						foreach (object[] row in children)
						{
							// For example, inactivating parent P with children C1 and C2 re-adds
							// P, then C1, then C2, and each may be adopted again under the current
							// definitions.
							AddAlarm(new AlarmGridParentRow(row));
						}

						OnAlarmListChanged();
					}
					else
					{
						OnAlarmChanged();
					}
				}
			}
			catch (Exception exc)
			{
				ApplicationLog.WriteEntry(exc);
			}
		}

		private void ClearAll(IAlarmList alarms)
		{
			// Alarms with no matching row are skipped. A single event is raised after all alarms
			// are marked.
			foreach (IAlarm alarm in alarms)
			{
				AlarmGridRow alarmRow = this.FindByHashCode(alarm.GetHashCode());
				if (alarmRow != null)
				{
					MarkAsCleared(alarmRow, alarm);
				}
			}

			OnAlarmListChanged();
		}

		private void RemoveAlarm(IAlarm alarm)
		{
			AlarmGridRow alarmRow = this.FindByHashCode(alarm.GetHashCode());
			if (alarmRow != null)
			{
				bool childDeleted = false;

				List<object[]> children = new List<object[]>();
				// A removed parent's children are snapshotted and re-added as rows of their own
				// rather than being lost along with it.
				AlarmGridParentRow parentRow = alarmRow as AlarmGridParentRow;
				if (parentRow != null)
				{
					foreach (AlarmGridRow child in parentRow.Children)
					{
						children.Add(child.ToArray());
					}

					m_alarms.Remove(parentRow);

					// Only removing a parent that had children counts as a list restructure. Both
					// branches below end up raising AlarmListChanged.
					childDeleted = children.Count > 0;

					foreach(object[] row in children)
					{
						AddAlarm(new AlarmGridParentRow(row));
					}
				}
				else
				{
					RemoveChildRow(alarmRow);
				}

				if (childDeleted)
				{
					OnAlarmListChanged();
				}
				else
				{
					OnAlarmRemoved();
				}
			}
		}

		private void RenameNetwork(string oldName, string newName)
		{
			// Names are compared exactly, on parents and children. The event is raised even when
			// no row matched.
			foreach (AlarmGridParentRow alarmRow in m_alarms)
			{
				if (alarmRow.NetworkName == oldName)
				{
					alarmRow.NetworkName = newName;
				}

				foreach (AlarmGridRow childRow in alarmRow.Children)
				{
					if (childRow.NetworkName == oldName)
					{
						childRow.NetworkName = newName;
					}
				}
			}

			OnAlarmListChanged();
		}

		private AlarmGridRow AddAlarm(IAlarm alarm)
		{
			AlarmGridParentRow row = new AlarmGridParentRow(alarm);
			AddAlarm(row);
			return row;
		}

		private AlarmGridRow AddAlarm(AlarmGridParentRow newAlarm)
		{
			// The definitions are rebuilt from the subordinate alarms user file on every add,
			// including each alarm during a bulk load.
			SubordinateAlarmCollection definitions = SubordinateAlarmCollection.CreateSubordinateAlarms(APPaths.UserFiles[AutoPilotUserFile.SubordinateAlarmsXml]);

			if (EnableRollup)
			{
				// First, check if any standing alarms in the list are subordinate
				// to the new alarm
				AdoptSubordinates(newAlarm, definitions);

				// Then, check if the new alarm is subordinate to any existing alarms
				foreach (AlarmGridParentRow row in m_alarms)
				{
					// The first top-level row that qualifies adopts the new alarm, and that alarm
					// is then not added to m_alarms. The return value is whatever Adopt returns.
					if (newAlarm.IsSubordinateOf(row, definitions) || 
						newAlarm.IsDescendantSubordinateOf(row, definitions))
					{
						return row.Adopt(newAlarm);
					}
				}
			}
				
			// Reached when rollup is off or no existing row qualifies, so the new row becomes a
			// top-level row.
			m_alarms.Add(newAlarm);
			return newAlarm;
		}

		/// <summary>
		/// Checks all of the standing alarms in the current list to see if any are
		/// subordinate to the specified alarm and makes them child alarms of that alarm
		/// </summary>
		/// <param name="parent">Parent alarm</param>
		private void AdoptSubordinates(AlarmGridParentRow parent, SubordinateAlarmCollection definitions)
		{
			// Look for any alarms that are subordinate to the one we are adding
			List<AlarmGridParentRow> subordinates = new List<AlarmGridParentRow>();
			// Adopted rows are collected first and removed after the loop, because removing from a
			// List while iterating it with foreach throws InvalidOperationException.
			foreach (AlarmGridParentRow row in m_alarms)
			{
				// See if this row is subordinate to the parent
				if(row.IsSubordinateOf(parent, definitions))
				{
					parent.Adopt(row);
					subordinates.Add(row);
				}
			}

			// Remove any newly adopted child alarms from parent list
			foreach (AlarmGridParentRow subordinate in subordinates)
			{
				m_alarms.Remove(subordinate);
			}
		}

		/// <summary>
		/// Returns the first match, checking each parent before its children, or null if nothing
		/// matches. The inner break only leaves the child loop, so rowFound is checked again to
		/// stop the outer loop.
		/// </summary>
		private AlarmGridRow FindByHashCode(int hashCode)
		{
			AlarmGridRow rowFound = null;

			foreach (AlarmGridParentRow row in m_alarms)
			{
				if (row.AlarmHashCode == hashCode)
				{
					rowFound = row;
					break;
				}

				foreach (AlarmGridRow childRow in row.Children)
				{
					if (childRow.AlarmHashCode == hashCode)
					{
						rowFound = childRow;
						break;
					}
				}

				if (rowFound != null)
				{
					break;
				}
			}

			return rowFound;
		}

		/// <summary>
		/// Searches only the children of top-level rows and removes the row from the first parent
		/// that contains it. A top-level row passed here is left in place.
		/// </summary>
		private void RemoveChildRow(AlarmGridRow alarm)
		{
			foreach (AlarmGridParentRow row in m_alarms)
			{
				if (row.Children.Contains(alarm))
				{
					row.Children.Remove(alarm);
					return;
				}
			}
		}

		/// <summary>
		/// Updates the row in place, converting the cleared time to local time. The row stays in
		/// the list.
		/// </summary>
		private static void MarkAsCleared(AlarmGridRow alarmRow, IAlarm alarm)
		{
			alarmRow.AlarmState = (byte)AlarmGrid.GetAlarmState(alarm);
			alarmRow.ClearedTime = alarm.ClearedTime.ToLocalTime();
			alarmRow.Cleared = true;
		}
		#endregion

#region Event Handling
		private void OnAlarmListChanged()
		{
			if (AlarmListChanged != null)
			{
				// AlarmListArgs copies m_alarms, so handlers never receive the live list.
				AlarmListChanged(this, new AlarmListArgs(m_alarms));
			}
		}

		/// <summary>
		/// The added, removed and changed notifications all route to the same full-list event.
		/// </summary>
		private void OnAlarmAdded()
		{
			OnAlarmListChanged();
		}

		private void OnAlarmRemoved()
		{
			OnAlarmListChanged();
		}

		private void OnAlarmChanged()
		{
			OnAlarmListChanged();
		}
#endregion
	}
}
