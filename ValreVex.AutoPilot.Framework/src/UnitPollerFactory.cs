/*
 * Chooses a poller by unit type (ArcPlus or ArcSolo). It returns null for any other type, or when
 * a poller's constructor throws InvalidOperationException, as ArcSoloPoller does for an already
 * connected site; the slot treats null as nothing to run.
 */
using System;
using System.Windows.Forms;
using ValreVex.AutoPilot.Framework.Polling;
using ValreVex.RemoteControls.ObjectModel;
using ValreVex.RemoteControls.ArcPlus;
using ValreVex.RemoteControls.ArcSolo;

namespace ValreVex.AutoPilot.Framework
{
	public class UnitPollerFactory : IUnitFactory
	{
		#region IUnitFactory Members

		public IUnitPoller Create(ISupportsPolling unit)
		{
			try
			{
				if (unit is ArcPlusUnit)
				{
					return new ArcPlusPoller(unit as ArcPlusUnit);
				}

				if (unit is ArcSoloUnit)
				{
					return new ArcSoloPoller(unit as ArcSoloUnit);
				}
			}
			catch (InvalidOperationException)
			{
				// ignore in case it's already polling
			}
			
			return null;
		}
		#endregion
	}


}
