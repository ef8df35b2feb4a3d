/*
 * Adds lookups by alias to the ArcPlus site list, plus a search for the first entry whose site
 * does not exist. Each lookup scans the items in enumeration order, so when aliases repeat the
 * first match wins.
 */
using System;
using System.Xml.XPath;

using ValreVex.Core;
using ValreVex.RemoteControls.ObjectModel;
using ValreVex.RemoteControls.ArcPlus.IO;

namespace ValreVex.RemoteControls.ArcPlus
{
	public class SiteListItemCollection : ArcPlusSettingsCollection<SiteListItem>
	{
		#region Properties
		public SiteListItem this[UInt16 alias]
		{
			get
			{
				foreach (SiteListItem item in this)
				{
					if (item.Alias == alias)
						return item;
				}
				// An unknown alias throws here, where FindNextAvailableSiteListItem returns null;
				// call Contains first when the alias may be absent.
				throw new ArgumentException("Alias not found", "alias");
			}
		}
		#endregion

		#region Public Function
		public bool Contains(UInt16 alias)
		{
			bool myContains = false;
			foreach (SiteListItem item in this)
			{
				if (item.Alias == alias)
				{
					myContains = true;
					break;
				}
			}
			return myContains;
		}

		public SiteListItem FindNextAvailableSiteListItem()
		{
			foreach (SiteListItem item in this)
			{
				if (!item.SiteExists)
				{
					return item;
				}
			}
			return null;
		}
		#endregion

		#region Constructors
		#endregion
	}
}
