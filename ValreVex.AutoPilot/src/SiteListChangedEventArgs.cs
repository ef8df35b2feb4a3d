/*
 * Carries the ArcSite affected by a site list change; Site is set only in the constructor.
 */
using System;
using ValreVex.RemoteControls.ArcPlus;

namespace ValreVex.AutoPilot
{
	internal class SiteListChangedEventArgs : EventArgs
	{
		public ArcSite Site { get; private set; }

		public SiteListChangedEventArgs(ArcSite site)
		{
			Site = site;
		}
	}
}
