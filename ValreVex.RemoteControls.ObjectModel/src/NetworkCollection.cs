using System;
using System.Collections.Generic;
using ValreVex.Core;

namespace ValreVex.RemoteControls.ObjectModel
{
	/// <summary>
	/// Represents a collection of network settings.
	/// </summary>
	public class NetworkCollection : ThreadSafeKeyedCollection<string, INetwork>
	{
		/// <summary>
		/// When implemented in a derived class, extracts the key from the specified element.
		/// </summary>
		/// <param name="item">The element from which to extract the key.</param>
		/// <returns>
		/// The key for the specified element.
		/// </returns>
		protected override string GetKeyForItem(INetwork item)
		{
			// The key is the network name, so networks in this collection are looked up by
			// NetworkName. A null item throws.
			if (item == null)
				throw new ArgumentNullException("item");
			return item.NetworkName;  
		}

		/// <summary>
		/// Renames the network.
		/// </summary>
		/// <param name="oldName">The old name.</param>
		/// <param name="newName">The new name.</param>
		public void RenameNetwork(string oldName, string newName)
		{
			if (String.IsNullOrEmpty(oldName))
				throw new ArgumentException("String is null or empty", "oldName");
			if (String.IsNullOrEmpty(newName))
				throw new ArgumentException("String is null or empty", "newName");
			// The comparison ignores case under the current culture. A rename that differs only in
			// case is skipped entirely, so neither the key nor the name changes.
			if (!oldName.Equals(newName, StringComparison.CurrentCultureIgnoreCase))
			{
				if (!Contains(oldName))
					throw new KeyNotFoundException();
				if (Contains(newName))
					throw new ArgumentException("Key already exists", "newName");
				INetwork network = this[oldName];
				// The key is changed before the name is set. NetworkNameChanged handlers therefore
				// run when the new key is already in place.
				ChangeItemKey(network, newName);
				network.NetworkName = newName;
			}
		}

		/// <summary>
		/// Removes the specified site.
		/// </summary>
		/// <param name="site">The site.</param>
		public void Remove(IRemoteControlSite site)
		{
			bool found = false;
			// A writer lock is taken because this collection may be modified below. Only the first
			// network holding the site is changed. A network left with no sites is removed, and
			// the loop stops at once so enumeration does not continue after the removal.
			using (CreateWriterLock())
			{
				foreach (INetwork network in this)
				{
					if (network.Sites.Contains(site))
					{
						network.Sites.Remove(site);
						found = true;
						if (network.Sites.Count == 0)
						{
							this.Remove(network);
						}
						break;
					}
				}
			}
			// This throws after the lock has been released, when no network contained the site.
			if (!found)
				throw new KeyNotFoundException();
		}

		/// <summary>
		/// Finds the network containing the specified site.
		/// </summary>
		/// <param name="site">The site.</param>
		/// <returns>The matching network, or null.</returns>
		public INetwork FindNetwork(IRemoteControlSite site)
		{
			INetwork result = null;
			using (CreateReaderLock())
			{
				foreach (INetwork network in this)
				{
					if (network.Sites.Contains(site))
					{
						result = network;
						break;
					}
				}
			}
			return result;
		}
		
		/// <summary>
		/// Finds the network containing the specified site and return it as the specified type.
		/// </summary>
		/// <param name="site">The site.</param>
		/// <returns>The matching network, or null.</returns>
		public T FindNetwork<T>(IRemoteControlSite site) where T: class, INetwork
		{
			T result = null;
			using (CreateReaderLock())
			{
				foreach (INetwork network in this)
				{
					if (network.Sites.Contains(site))
					{
						// The search stops at the first network holding the site. If that network
						// is not a T, the result is null even if a later network would match.
						result = network as T;
						break;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Checks whether a network name already exists.
		/// </summary>
		/// <param name="name">Name to search for.</param>
		/// <returns>Returns true if the name already exists, false otherwise.</returns>
		public bool NameExists(string name)
		{
			return NameExists(name, null);
		}

		/// <summary>
		/// Checks whether a network name already exists, disregarding the target network.
		/// </summary>
		/// <param name="name">Name to search for.</param>
		/// <param name="targetNetwork">Network to ignore during the search operation.</param>
		/// <returns>Returns true if the name already exists, false otherwise.</returns>
		public bool NameExists(string name, INetwork targetNetwork)
		{
			bool result = false;
			using (CreateReaderLock())
			{
				foreach (INetwork network in this)
				{
					// targetNetwork is compared by reference, so a null target excludes nothing.
					if (network != targetNetwork && network.NetworkName.Equals(name, StringComparison.CurrentCultureIgnoreCase))
					{
						result = true;
						break;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Gets the new alarm count.
		/// </summary>
		/// <value>The count.</value>
		public int NewAlarmCount
		{
			get
			{
				int count = 0;
				using (CreateReaderLock())
				{
					foreach (INetwork network in this)
					{
						using (network.Sites.CreateReaderLock())
						{
							foreach (IRemoteControlSite site in network.Sites)
							{
								// Only Connected or PollConnected sites are counted. A unit whose
								// AlarmList is null adds zero.
								if (site.SiteConnectionState == SiteConnectionState.Connected ||
									site.SiteConnectionState == SiteConnectionState.PollConnected)
								{
									using (site.Units.CreateReaderLock())
									{
										foreach (IUnit unit in site.Units)
										{
											if (unit.AlarmList != null)
												count += unit.AlarmList.NewAlarmCount;
										}
									}
								}
							}
						}
					}
				}
				return count;
			}
		}
		/// <summary>
		/// Gets the uncleared alarm count.
		/// </summary>
		/// <value>The count.</value>
		public int UnclearedAlarmCount
		{
			get
			{
				int count = 0;
				using (CreateReaderLock())
				{
					foreach (INetwork network in this)
					{
						using (network.Sites.CreateReaderLock())
						{
							foreach (IRemoteControlSite site in network.Sites)
							{
								// The same rules apply as for NewAlarmCount: only Connected or
								// PollConnected sites, and a null AlarmList adds zero.
								if (site.SiteConnectionState == SiteConnectionState.Connected ||
									site.SiteConnectionState == SiteConnectionState.PollConnected)
								{
									using (site.Units.CreateReaderLock())
									{
										foreach (IUnit unit in site.Units)
										{
											if (unit.AlarmList != null)
												count += unit.AlarmList.UnclearedAlarmCount;
										}
									}
								}
							}
						}
					}
				}
				return count;
			}
		}

    /// <summary>
    /// For each unit in the collection, perform the specified action.
    /// </summary>
    /// <param name="p">The action.</param>
    public void ForEachUnit(Action<INetwork, IRemoteControlSite, IUnit> p)
    {
      // p is called once per unit, while reader locks are held on this collection, on the
      // network's sites and on the site's units.
      using (CreateReaderLock())
      {
        foreach (INetwork network in this)
        {
          using (network.Sites.CreateReaderLock())
          {
            foreach (IRemoteControlSite site in network.Sites)
            {
              using (site.Units.CreateReaderLock())
              {
                foreach(IUnit unit in site.Units)
                {
                  p(network, site, unit);
                }
              }
            }
          }
        }
      }
    }
	}
}
