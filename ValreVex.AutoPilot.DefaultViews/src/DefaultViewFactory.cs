/*
 * Builds the default view for a remote-control unit by looking up a creator method for the
 * requested mode, and that method picks the view class from the unit's runtime type. The
 * mode-to-creator table is built on the first call and shared by all later calls. Graphical views
 * are chosen per unit family, grid views are generic except for ArcSolo units, and log views are
 * configured from application settings.
 */
using System;
using System.Collections.Generic;

using ValreVex.RemoteControls.ObjectModel;
using ValreVex.RemoteControls.Arc16;

using ValreVex.RemoteControls.ArcPlus;
using ValreVex.RemoteControls.Gsc;
using ValreVex.RemoteControls.Snmp;
using ValreVex.RemoteControls.ArcSolo;
// ArcPlus also has an Arc16Unit (an ArcUnit, served by the branch above); this branch is the ARC-16 family's.
using Arc16Unit = ValreVex.RemoteControls.Arc16.Arc16Unit;

namespace ValreVex.AutoPilot.DefaultViews
{
	public static class DefaultViewFactory
	{
		public static ViewBase CreateDefaultView(IUnit unit, int bank, DefaultViewMode mode)
		{
			// SNMP units have no grid view, so a Grid request for one is served as Graphical.
			if (unit is SnmpUnit)
			{
				if (mode == DefaultViewMode.Grid)
				{
					mode = DefaultViewMode.Graphical;
				}
			}

			if (s_viewCreators == null)
			{
				s_viewCreators = new Dictionary<DefaultViewMode, CreateViewHandler>();
				s_viewCreators.Add(DefaultViewMode.Graphical, new CreateViewHandler(CreateGraphicalView));
				s_viewCreators.Add(DefaultViewMode.Grid, new CreateViewHandler(CreateGridView));
				s_viewCreators.Add(DefaultViewMode.Log, new CreateViewHandler(CreateLogView));
			}

			// A mode with no registered creator, such as any value beyond the three added above,
			// is rejected here instead of failing inside the dictionary lookup.
			if (!s_viewCreators.ContainsKey(mode))
			{
				throw new ArgumentOutOfRangeException("mode");
			}

			return s_viewCreators[mode]( unit, bank );
		}

		// Delegate for the view creator methods
		private delegate ViewBase CreateViewHandler(IUnit unit, int bank);
		private static Dictionary<DefaultViewMode, CreateViewHandler> s_viewCreators;

		// Specific methods to return specific view objects.  
		// Needed to help the factory function.
		private static ViewBase CreateGraphicalView(IUnit unit, int bank)
		{
			// A unit matching none of the types below leaves view null, and null is what the
			// caller receives.
			DefaultViewBase view = null;

			if (unit is ArcUnit)
			{
				view = new ArcDefaultView((ArcUnit)unit, bank);
			}
			else if (unit is Arc16Unit)
			{
				view = new Arc16DefaultView((Arc16Unit)unit);
			}
			else if (unit is GscUnit)
			{
				view = new AutoPilot.DefaultViews.Gsc.GscDefaultView((GscUnit)unit);
			}
			else if (unit is SnmpUnit)
			{
				view = new NetworkDeviceDefaultView((SnmpUnit)unit);
			}
			else if (unit is ArcherUnit)
			{
				// Bank 1 selects the channel view, while bank 0 and every other number fall to the
				// base station view.
				switch (bank)
				{
					case 0:
					default:
						view = new ArcherBaseStationDefaultView ((ArcherUnit)unit);
						break;

					case 1:
						view = new ArcherChannelDefaultView ((ArcherUnit)unit);
						break;
				}
			}
			else if (unit is ArcSoloUnit)
			{
				view = new ArcSoloDefaultView((ArcSoloBaseUnit)unit);
			}
			return view;
		}

		private static ViewBase CreateGridView(IUnit unit, int bank)
		{
			// ArcSolo units get their own grid, and every other unit shares the generic GridView.
			if (unit is ArcSoloUnit)
			{
				return new ArcSoloGridView(unit);
			}

			return new GridView(unit);
		}

		private static ViewBase CreateLogView(IUnit unit, int bank)
		{
			var viewer = new AutoPilot.DefaultViews.LogViewer.LogViewerGrid();

			// Get the settings.
			int days = (int )Properties.Settings.Default.LogViewerMaxDays;
			bool showAlarms = Properties.Settings.Default.LogViewerShowAlarms;
			bool showEvents = Properties.Settings.Default.LogViewerShowEvents;
			bool showStatus = Properties.Settings.Default.LogViewerShowStatus;

			// Make sure these are sane.
			if (days <= 0)
			{
				// A non-positive stored day count is replaced, so a setting of 0 or -5 gives days
				// = 30.
				days = 30;
			}

			viewer.SetPreferences(days, showEvents, showAlarms, showStatus);
			viewer.SetUnit(unit, bank);
			viewer.BindLogger();

			return viewer;
		}
	}
}
