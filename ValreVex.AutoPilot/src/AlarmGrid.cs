/*
 * Shows the alarms of a network collection, a network, a site or a unit in a grid, with an
 * optional second band for grouped child alarms. The SetAlarmSource overloads walk the hierarchy
 * down to every unit's alarm list and subscribe, and each alarm event is passed to the row
 * manager. The manager reports the full set of parent rows through AlarmListChanged, and the
 * handler moves onto the UI thread. SyncWithManager then rebuilds the data source, formats, sorts
 * and selects the top row. FormatRow hides rows by the cleared, active and unique filters, and
 * SyncSubordinateGrid keeps the child band's column widths and visibility matching the main band.
 * Call SetAlarmSource before LoadAlarms, because LoadAlarms and Dispose both act on the first
 * source that is not null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using ValreVex.Core;
using ValreVex.Core.ApplicationEvents;
using ValreVex.RemoteControls.ObjectModel;
using System.IO;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinDataSource;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Shared;
using ValreVex.RemoteControls.ArcPlus;
using ValreVex.RemoteControls.Arc16;

namespace ValreVex.AutoPilot
{
    /// <summary>
    /// A user interface control for displaying alarms.
    /// </summary>
	internal class AlarmGrid : UserControl, IPersistableGrid
	{
        #region Consts

        /// <summary>
        /// Key of the child band in both the data source and the grid layout. CreateSubordinateBand
        /// creates it, and SyncWithManager, ClearAlarmRow and FormatRow look up child rows by it.
        /// </summary>
        private const string SubordinateBandKey = "SubordinateAlarms";

        #endregion

        #region Sorted columns

        /// <summary>
        /// Band 0 grid columns ordered by header visible position, filled in CreateSubordinateBand.
        /// SyncSubordinateGrid walks this list, so before rollup is first turned on the list is
        /// empty and syncing does nothing.
        /// </summary>
        private List<Infragistics.Win.UltraWinGrid.UltraGridColumn> m_sortedGridColumns = new List<Infragistics.Win.UltraWinGrid.UltraGridColumn>();
        #endregion

        #region Private Members
        /// <summary>
        /// Every alarm change goes through this manager's Begin methods, and its AlarmListChanged
        /// event is the only path that rebuilds the grid's rows.
        /// </summary>
        private AlarmGridRowManager m_rowManager = new AlarmGridRowManager();
        private bool m_showClearedAlarms = true;
        private bool m_showExistingAlarms = true;
        /// <summary>
        /// Alarm list of each registered unit: RegisterEvents(IUnit) adds it,
        /// UnregisterEvents(IUnit) removes it, and ClearAll iterates over it. A unit registered
        /// twice appears twice.
        /// </summary>
        private List<IAlarmList> m_alarmLists = new List<IAlarmList>();
        private bool m_showActiveOnly;
        private bool m_showUniqueOnly;
        /// <summary>
        /// When true, the row manager groups alarms under parent rows, and SyncWithManager fills
        /// the child band with each parent's children.
        /// </summary>
        private bool m_rollupSubordinateAlarms;
        #endregion

        #region Public Properties

        public ValreVex.RemoteControls.ObjectModel.NetworkCollection Networks { get; private set; }
        public ValreVex.RemoteControls.ObjectModel.INetwork MyNetwork { get; private set; }
        public ValreVex.RemoteControls.ObjectModel.IRemoteControlSite MySite { get; private set; }
        public ValreVex.RemoteControls.ObjectModel.IUnit MyUnit { get; private set; }

        /// <summary>
        /// Setting this reformats the existing rows at once; when false, FormatRow hides rows whose
        /// Cleared cell is true.
        /// </summary>
        public bool ShowClearedAlarms
        {
            get { return m_showClearedAlarms; }
            set
            {
                m_showClearedAlarms = value;
                FormatAlarms();
            }
        }

        public bool ShowExistingAlarms
        {
            get { return m_showExistingAlarms; }
            set
            {
                m_showExistingAlarms = value;
            }
        }

        /// <summary>
        /// While true, FormatRow hides every row whose Active cell is false; the setter reformats
        /// straight away.
        /// </summary>
        public bool ShowActiveOnly
        {
            get { return m_showActiveOnly; }
            set
            {
                m_showActiveOnly = value;
                FormatAlarms();
            }
        }

        /// <summary>
        /// While true, FormatAlarms runs MarkDuplicates first, and FormatRow then hides rows
        /// flagged IsDuplicate.
        /// </summary>
        public bool ShowUniqueOnly
        {
            get { return m_showUniqueOnly; }
            set
            {
                m_showUniqueOnly = value;
                FormatAlarms();
            }
        }

        /// <summary>
        /// Each Show…Column property reads or flips Hidden on a band 0 column by key. The setter
        /// then calls SyncSubordinateGrid so the child band shows the same columns.
        /// </summary>
        public bool ShowIconColumn
        {
            get { return !grdAlarms.DisplayLayout.Bands[0].Columns["AlarmState"].Hidden; }
            set
            {
                grdAlarms.DisplayLayout.Bands[0].Columns["AlarmState"].Hidden = !value;
                SyncSubordinateGrid();
            }
        }

        public bool ShowDateTimeColumn
        {
            get { return !grdAlarms.DisplayLayout.Bands[0].Columns["AlarmDateTime"].Hidden; }
            set
            {
                grdAlarms.DisplayLayout.Bands[0].Columns["AlarmDateTime"].Hidden = !value;
                SyncSubordinateGrid();
            }
        }

        public bool ShowNetworkColumn
        {
            get { return !grdAlarms.DisplayLayout.Bands[0].Columns["Network"].Hidden; }
            set
            {
                grdAlarms.DisplayLayout.Bands[0].Columns["Network"].Hidden = !value;
                SyncSubordinateGrid();
            }
        }

        public bool ShowSiteColumn
        {
            get { return !grdAlarms.DisplayLayout.Bands[0].Columns["Site"].Hidden; }
            set
            {
                grdAlarms.DisplayLayout.Bands[0].Columns["Site"].Hidden = !value;
                SyncSubordinateGrid();
            }
        }

        public bool ShowSeverityColumn
        {
            get { return !grdAlarms.DisplayLayout.Bands[0].Columns["Severity"].Hidden; }
            set
            {
                grdAlarms.DisplayLayout.Bands[0].Columns["Severity"].Hidden = !value;
                SyncSubordinateGrid();
            }
        }

        public bool ShowAlarmTypeColumn
        {
            get { return !grdAlarms.DisplayLayout.Bands[0].Columns["AlarmType"].Hidden; }
            set
            {
                grdAlarms.DisplayLayout.Bands[0].Columns["AlarmType"].Hidden = !value;
                SyncSubordinateGrid();
            }
        }

        public bool ShowMessageColumn
        {
            get { return !grdAlarms.DisplayLayout.Bands[0].Columns["Message"].Hidden; }
            set
            {
                grdAlarms.DisplayLayout.Bands[0].Columns["Message"].Hidden = !value;
                SyncSubordinateGrid();
            }
        }

        public bool ShowTimeClearedColumn
        {
            get { return !grdAlarms.DisplayLayout.Bands[0].Columns["ClearedDateTime"].Hidden; }
            set
            {
                grdAlarms.DisplayLayout.Bands[0].Columns["ClearedDateTime"].Hidden = !value;
                SyncSubordinateGrid();
            }
        }

        public bool ShowPriorityColumn
        {
            get { return !grdAlarms.DisplayLayout.Bands[0].Columns["Priority"].Hidden; }
            set
            {
                grdAlarms.DisplayLayout.Bands[0].Columns["Priority"].Hidden = !value;
                SyncSubordinateGrid();
            }
        }

        public bool ShowDurationColumn
        {
            get { return !grdAlarms.DisplayLayout.Bands[0].Columns["Duration"].Hidden; }
            set
            {
                grdAlarms.DisplayLayout.Bands[0].Columns["Duration"].Hidden = !value;
                SyncSubordinateGrid();
            }
        }

        public bool ShowDuplicatesColumn
        {
            get { return !grdAlarms.DisplayLayout.Bands[0].Columns["DuplicatesExist"].Hidden; }
            set
            {
                grdAlarms.DisplayLayout.Bands[0].Columns["DuplicatesExist"].Hidden = !value;
                SyncSubordinateGrid();
            }
        }

        /// <summary>
        /// Only the first selected row counts, even under extended selection. Returns null when
        /// nothing is selected, and the cast expects the hidden Alarm cell to hold an IAlarm.
        /// </summary>
        public ValreVex.RemoteControls.ObjectModel.IAlarm SelectedAlarm
        {
            get
            {
                IAlarm a = null;
                if (grdAlarms.Selected.Rows.Count > 0)
                {
                    a = (IAlarm)grdAlarms.Selected.Rows[0].Cells["Alarm"].Value;
                }
                return a;
            }
        }

        /// <summary>
        /// Returns an empty string when no row is selected or when the first selected row's Network
        /// cell holds DBNull.
        /// </summary>
        public string SelectedNetwork
        {
            get
            {
                if (grdAlarms.Selected.Rows.Count > 0 && grdAlarms.Selected.Rows[0].Cells["Network"].Value != DBNull.Value)
                {
                    return (string)grdAlarms.Selected.Rows[0].Cells["Network"].Value;
                }
                else
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// Reads the Site cell of the first selected row, or returns an empty string when nothing
        /// is selected.
        /// </summary>
        public string SelectedSiteName
        {
            get
            {
                if (grdAlarms.Selected.Rows.Count > 0)
                {
                    return (string)grdAlarms.Selected.Rows[0].Cells["Site"].Value;
                }
                else
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// Reads true only for Extended row selection; setting false switches to Single, so any
        /// other select type is lost.
        /// </summary>
        public bool AllowMuliLineSelection
        {
            get
            {
                bool isMultiLine = false;
                if (grdAlarms.DisplayLayout.Override.SelectTypeRow == SelectType.Extended)
                {
                    isMultiLine = true;
                }
                return isMultiLine;
            }
            set
            {
                if (value)
                {
                    grdAlarms.DisplayLayout.Override.SelectTypeRow = SelectType.Extended;
                }
                else
                {
                    grdAlarms.DisplayLayout.Override.SelectTypeRow = SelectType.Single;
                }
            }
        }
        public bool AutoSelectNewAlarm { get; set; }

        public bool RollupSubordinateAlarms
        {
            get
            {
                return this.m_rollupSubordinateAlarms;
            }
            set
            {
                // Only a real change reloads. Setting the same value again still runs the band
                // setup below, which CreateSubordinateBand returns from early once the band
                // exists.
                bool isViewNeedsUpdate = (value != m_rollupSubordinateAlarms);
                this.m_rollupSubordinateAlarms = value;

                // Turning rollup off leaves band 1 in place. The reload then adds no child rows,
                // because SyncWithManager fills children only while rollup is on.
                if (value)
                {
                    this.grdAlarms.DisplayLayout.Bands[0].Expandable = true;
                    this.grdAlarms.DisplayLayout.Bands[0].Override.ExpansionIndicator = ShowExpansionIndicator.Always;
                    CreateSubordinateBand();
                }
                if (isViewNeedsUpdate)
                {
                    // The manager must switch grouping before the reload it is asked for, so the
                    // rows it reports match the new setting.
                    m_rowManager.EnableRollup = value;
                    LoadAlarms();
                }
            }
        }
        #endregion

        #region Construction

		/// <summary>
		/// Constructor
		/// </summary>
		public AlarmGrid()
		{
			// InitializeComponent must run first, because it creates the band 0 columns that the
			// value lists below are attached to.
			InitializeComponent();

            // Severity and AlarmType cells hold int enum values. These value lists map each value
            // to the text shown in the cell.
            Infragistics.Win.ValueList severityList = new Infragistics.Win.ValueList();
            severityList.ValueListItems.Add((int)AlarmSeverity.Warning, "Warning");
            severityList.ValueListItems.Add((int)AlarmSeverity.Critical, "Critical");
            grdAlarms.DisplayLayout.Bands[0].Columns["Severity"].ValueList = severityList;

            Infragistics.Win.ValueList alarmTypeList = new Infragistics.Win.ValueList();
            alarmTypeList.ValueListItems.Add((int)AlarmType.HighLimit, "High Limit");
            alarmTypeList.ValueListItems.Add((int)AlarmType.LowLimit, "Low Limit");
            alarmTypeList.ValueListItems.Add((int)AlarmType.Status, "Status");
            alarmTypeList.ValueListItems.Add((int)AlarmType.System, "System Alarm");
            alarmTypeList.ValueListItems.Add((int)AlarmType.User, "User Alarm");
            // An invalid (unknown) type is shown as a blank, not a label.
            alarmTypeList.ValueListItems.Add((int)AlarmType.Invalid, " ");
            grdAlarms.DisplayLayout.Bands[0].Columns["AlarmType"].ValueList = alarmTypeList;

            // The rollup field is still false here, so the manager starts without grouping.
            // Subscribing in the constructor means the first LoadAlarms result reaches
            // SyncWithManager.
            m_rowManager.EnableRollup = RollupSubordinateAlarms;
            m_rowManager.AlarmListChanged += new EventHandler<AlarmListArgs>(m_rowManager_AlarmListChanged);
		}
		#endregion

        #region Alarm registration
        /// <summary>
        /// The SetAlarmSource overloads store the source and subscribe down its whole hierarchy but
        /// load nothing. The caller must then call LoadAlarms. If more than one overload is called,
        /// LoadAlarms and Dispose use the first non-null source in the order Networks, MyNetwork,
        /// MySite, MyUnit.
        /// </summary>
        public void SetAlarmSource(NetworkCollection networks)
        {
            Networks = networks;
            RegisterEvents(networks);
        }

        public void SetAlarmSource(INetwork network)
        {
            MyNetwork = network;
            RegisterEvents(network);
        }

        public void SetAlarmSource(IRemoteControlSite site)
        {
            MySite = site;
            RegisterEvents(site);
        }

        public void SetAlarmSource(IUnit unit)
        {
            MyUnit = unit;
            RegisterEvents(unit);
        }
        
        /// <summary>
        /// Subscribes to networks being added or removed, then recurses into each existing network
        /// so every site and unit beneath it is wired.
        /// </summary>
        private void RegisterEvents(NetworkCollection networks)
        {
            networks.ItemAdded += new EventHandler<ValreVex.Core.CollectionChangeEventArgs<ValreVex.RemoteControls.ObjectModel.INetwork>>(network_NetworkAdded);
            networks.ItemRemoved += new EventHandler<ValreVex.Core.CollectionChangeEventArgs<ValreVex.RemoteControls.ObjectModel.INetwork>>(network_NetworkRemoved);
            foreach (INetwork network in networks)
            {
                RegisterEvents(network);
            }
        }

        /// <summary>
        /// Sites are enumerated under the collection's reader lock while each site's subtree is
        /// registered. Site additions register the new site, and RemovingItem unregisters the site
        /// being removed.
        /// </summary>
        private void RegisterEvents(INetwork network)
        {
            network.Sites.ItemAdded += new EventHandler<ValreVex.Core.CollectionChangeEventArgs<ValreVex.RemoteControls.ObjectModel.IRemoteControlSite>>(net_SiteAdded);
            network.Sites.RemovingItem += new EventHandler<ValreVex.Core.CollectionChangeEventArgs<ValreVex.RemoteControls.ObjectModel.IRemoteControlSite>>(net_RemovingSite);
            network.NetworkNameChanged += new EventHandler<NetworkNameChangedEventArgs>(net_NetworkNameChanged);
            using (network.Sites.CreateReaderLock())
            {
                foreach (IRemoteControlSite site in network.Sites)
                {
                    RegisterEvents(site);
                }
            }
        }

        /// <summary>
        /// Connection state changes trigger a full reload (see site_BasicConnectionStateChanged).
        /// Unit additions and removals keep the unit subscriptions current.
        /// </summary>
        private void RegisterEvents(IRemoteControlSite site)
        {
            site.ConnectionStateChanged += new EventHandler<ValreVex.RemoteControls.ObjectModel.ConnectionStateChangedEventArgs>(site_BasicConnectionStateChanged);
            site.Units.ItemAdded += new EventHandler<ValreVex.Core.CollectionChangeEventArgs<ValreVex.RemoteControls.ObjectModel.IUnit>>(Units_UnitAdded);
            site.Units.RemovingItem += new EventHandler<ValreVex.Core.CollectionChangeEventArgs<ValreVex.RemoteControls.ObjectModel.IUnit>>(Units_RemovingUnit);
            using (site.Units.CreateReaderLock())
            {
                foreach (IUnit unit in site.Units)
                {
                    RegisterEvents(unit);
                }
            }
        }

        /// <summary>
        /// Leaf of the walk: all five alarm list events are sent on to the row manager, and the
        /// list is remembered for ClearAll.
        /// </summary>
        private void RegisterEvents(IUnit unit)
        {
            unit.AlarmList.NewAlarm += new EventHandler<ValreVex.RemoteControls.ObjectModel.AlarmEventArgs>(NewAlarm);
            unit.AlarmList.AlarmCleared += new EventHandler<ValreVex.RemoteControls.ObjectModel.AlarmEventArgs>(alarms_AlarmCleared);
            unit.AlarmList.AlarmInactivated += new EventHandler<ValreVex.RemoteControls.ObjectModel.AlarmEventArgs>(alarms_AlarmInactivated);
            unit.AlarmList.AllAlarmsCleared += new EventHandler(alarms_AllAlarmsCleared);
            unit.AlarmList.AlarmRemoved += new EventHandler<ValreVex.RemoteControls.ObjectModel.AlarmEventArgs>(alarms_AlarmRemoved);
            m_alarmLists.Add(unit.AlarmList);
        }

        /// <summary>
        /// Mirror of RegisterEvents. Removing a freshly created delegate works because delegates
        /// compare equal when their target and method match.
        /// </summary>
        private void UnregisterEvents(NetworkCollection networks)
        {
            networks.ItemAdded -= new EventHandler<ValreVex.Core.CollectionChangeEventArgs<ValreVex.RemoteControls.ObjectModel.INetwork>>(network_NetworkAdded);
            networks.ItemRemoved -= new EventHandler<ValreVex.Core.CollectionChangeEventArgs<ValreVex.RemoteControls.ObjectModel.INetwork>>(network_NetworkRemoved);
            foreach (INetwork network in networks)
            {
                UnregisterEvents(network);
            }
        }

        private void UnregisterEvents(INetwork network)
        {
            network.Sites.ItemAdded -= new EventHandler<ValreVex.Core.CollectionChangeEventArgs<ValreVex.RemoteControls.ObjectModel.IRemoteControlSite>>(net_SiteAdded);
            network.Sites.RemovingItem -= new EventHandler<ValreVex.Core.CollectionChangeEventArgs<ValreVex.RemoteControls.ObjectModel.IRemoteControlSite>>(net_RemovingSite);
            network.NetworkNameChanged -= new EventHandler<NetworkNameChangedEventArgs>(net_NetworkNameChanged);
            using (network.Sites.CreateReaderLock())
            {
                foreach (IRemoteControlSite site in network.Sites)
                {
                    UnregisterEvents(site);
                }
            }
        }

        private void UnregisterEvents(IRemoteControlSite site)
        {
            site.ConnectionStateChanged -= new EventHandler<ValreVex.RemoteControls.ObjectModel.ConnectionStateChangedEventArgs>(site_BasicConnectionStateChanged);
            site.Units.ItemAdded -= new EventHandler<ValreVex.Core.CollectionChangeEventArgs<ValreVex.RemoteControls.ObjectModel.IUnit>>(Units_UnitAdded);
            site.Units.RemovingItem -= new EventHandler<ValreVex.Core.CollectionChangeEventArgs<ValreVex.RemoteControls.ObjectModel.IUnit>>(Units_RemovingUnit);
            using (site.Units.CreateReaderLock())
            {
                foreach (IUnit unit in site.Units)
                {
                    UnregisterEvents(unit);
                }
            }
        }

        private void UnregisterEvents(IUnit unit)
        {
            unit.AlarmList.NewAlarm -= new EventHandler<ValreVex.RemoteControls.ObjectModel.AlarmEventArgs>(NewAlarm);
            unit.AlarmList.AlarmCleared -= new EventHandler<ValreVex.RemoteControls.ObjectModel.AlarmEventArgs>(alarms_AlarmCleared);
            unit.AlarmList.AlarmInactivated -= new EventHandler<ValreVex.RemoteControls.ObjectModel.AlarmEventArgs>(alarms_AlarmInactivated);
            unit.AlarmList.AllAlarmsCleared -= new EventHandler(alarms_AllAlarmsCleared);
            unit.AlarmList.AlarmRemoved -= new EventHandler<ValreVex.RemoteControls.ObjectModel.AlarmEventArgs>(alarms_AlarmRemoved);
            // List.Remove drops only the first matching entry.
            m_alarmLists.Remove(unit.AlarmList);
        }
        #endregion

        #region IPersistableGrid Members

        /// <summary>
        /// Writes the whole display layout in every property category, so LoadFromXml can restore
        /// column settings such as visibility and widths.
        /// </summary>
        public void SaveAsXml(Stream s)
        {
            grdAlarms.DisplayLayout.SaveAsXml(s, PropertyCategories.All);
        }

        /// <summary>
        /// Replaces the display layout from the stream. The Show…Column getters then report the
        /// loaded Hidden flags.
        /// </summary>
        public void LoadFromXml(Stream s)
        {
            grdAlarms.DisplayLayout.LoadFromXml(s, PropertyCategories.All);
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Full rebuild: clears the data source and adds one row per parent from ToArray, whose
        /// values must follow the data column order (Alarm, AlarmState, AlarmDateTime…).
        /// BeginUpdate and EndUpdate suspend painting for the whole rebuild.
        /// </summary>
        private void SyncWithManager(ICollection<AlarmGridParentRow> alarms)
        {
            grdAlarms.BeginUpdate();
            udsAlarms.Rows.Clear();
            foreach (AlarmGridParentRow row in alarms)
            {
                UltraDataRow newRow = udsAlarms.Rows.Add(row.ToArray());
                // The manager reports a not-yet-cleared alarm with DateTime.MinValue. Storing null
                // instead leaves the Time Cleared cell blank for a still-open alarm.
                if ((DateTime)newRow["ClearedDateTime"] == DateTime.MinValue)
                {
                    newRow["ClearedDateTime"] = null;
                }
                // Child rows are added only with rollup on. GetChildRows needs the child band,
                // which exists only after CreateSubordinateBand.
                if (RollupSubordinateAlarms)
                {
                    foreach (AlarmGridRow childRow in row.Children)
                    {
                        UltraDataRow newChildRow = newRow.GetChildRows(SubordinateBandKey).Add(childRow.ToArray());
                        if ((DateTime)newChildRow["ClearedDateTime"] == DateTime.MinValue)
                        {
                            newChildRow["ClearedDateTime"] = null;
                        }
                    }
                }
            }
            // Passes true because BeginUpdate is already in effect here, so FormatAlarms neither
            // nests nor ends the update early.
            FormatAlarms(true);
            // Re-sorts the rebuilt rows before EndUpdate. SelectTopRow then runs after it, so the
            // selection lands on the first row in sorted order.
            RefreshSort();
            grdAlarms.EndUpdate();
            SelectTopRow();
        }

        /// <summary>
        /// Asks each registered alarm list to clear, but only when its unit's site is Connected;
        /// other lists are skipped without notice. The resulting changes come back through the
        /// alarm events.
        /// </summary>
        public void ClearAll()
        {
            foreach (IAlarmList alarmList in m_alarmLists)
            {
                if (alarmList.MyUnit.MySite.SiteConnectionState == SiteConnectionState.Connected)
                {
                    alarmList.ClearAllAlarms();
                }
            }
        }

        /// <summary>
        /// Returns true when no rows are selected. Returns false at the first selected alarm whose
        /// list reports CanClearAlarms false.
        /// </summary>
        public bool CanClearSelected()
        {
            bool result = true;
            foreach (UltraGridRow row in this.grdAlarms.Selected.Rows)
            {
                if (!((IAlarm)row.Cells["Alarm"].Value).MyAlarmList.CanClearAlarms)
                {
                    result = false;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Clears one row's alarm and then recurses into its child band rows. showWarning is passed
        /// by ref, so the message box appears at most once per ClearSelected call. The child
        /// recursion starts from its own false flag, so child rows never show the message.
        /// </summary>
        private void ClearAlarmRow(UltraGridRow row, ref bool showWarning)
        {
            IClearableAlarm alarm = row.Cells["Alarm"].Value as IClearableAlarm;
            // A row whose Alarm value is not an IClearableAlarm, or whose unit is an Arc16Unit, is
            // not cleared on its own; it only triggers the warning.
            if (alarm == null || alarm.MyAlarmList.MyUnit is ValreVex.RemoteControls.ArcPlus.Arc16Unit)
            {
                if (showWarning)
                {
                    MessageBox.Show(this, "This site cannot clear alarms individually.", "Clear Alarms");
                    showWarning = false;
                }
            }
            else
            {
                alarm.ClearAlarm();
            }
            // Child rows are cleared whether or not the parent alarm itself could be cleared.
            if (row.ChildBands != null && row.ChildBands.Count > 0)
            {
                bool childRowShowWarning = false;
                foreach (UltraGridRow childRow in row.ChildBands[SubordinateBandKey].Rows)
                {
                    ClearAlarmRow(childRow, ref childRowShowWarning);
                }
            }
        }

        public void ClearSelected()
        {
            // One flag is shared across all selected rows, so selecting five such rows still shows
            // a single message.
            bool showWarning = true;

            foreach (UltraGridRow row in this.grdAlarms.Selected.Rows)
            {
                ClearAlarmRow(row, ref showWarning);
            }
        }

        /// <summary>
        /// Starts a reload from the first non-null source in the fixed order and does nothing when
        /// no source is set. The rows arrive later through AlarmListChanged.
        /// </summary>
        public void LoadAlarms()
		{
            if (Networks != null)
            {
                m_rowManager.BeginLoadAlarms(Networks, true);
            }
            else if (MyNetwork != null)
            {
                m_rowManager.BeginLoadAlarms(MyNetwork, true);
            }
            else if (MySite != null)
            {
                m_rowManager.BeginLoadAlarms(MySite, true);
            }
            else if (MyUnit != null)
            {
                m_rowManager.BeginLoadAlarms(MyUnit, true);
            }
		}
        #endregion

        #region Protected Routines

        /// <summary>
        /// Adds the child data band with every main column's key, type, null rule, default,
        /// read-only flag and tag, so the ToArray output fits both bands. It then copies size,
        /// format, value list, visibility, position and caption from band 0 onto band 1's grid
        /// columns. The early return keeps repeated rollup toggles from duplicating the band or the
        /// sorted column list.
        /// </summary>
        private void CreateSubordinateBand()
        {
            if (udsAlarms.Band.ChildBands.Exists(SubordinateBandKey))
            {
                return;
            }
            UltraDataBand subordinateAlarmBand = udsAlarms.Band.ChildBands.Add(SubordinateBandKey);
            foreach (UltraDataColumn maincolumn in udsAlarms.Band.Columns)
            {
                UltraDataColumn subColumn = subordinateAlarmBand.Columns.Add(maincolumn.Key);
                subColumn.AllowDBNull = maincolumn.AllowDBNull;
                subColumn.DataType = maincolumn.DataType;
                subColumn.DefaultValue = maincolumn.DefaultValue;
                subColumn.ReadOnly = maincolumn.ReadOnly;
                subColumn.Tag = maincolumn.Tag;
            }

            foreach (UltraGridColumn col in grdAlarms.DisplayLayout.Bands[0].Columns)
            {
                m_sortedGridColumns.Add(col);
            }

            // Ordering by VisiblePosition assigns positions to band 1 in ascending order. For
            // example, Duration (position 2) is handled after Date/Time (position 1), so band 1
            // keeps band 0's visual order.
            m_sortedGridColumns.Sort((UltraGridColumn a, UltraGridColumn b) => (a.Header.VisiblePosition.CompareTo(b.Header.VisiblePosition)));
            // With no indentation and hidden headers, child rows line up under the parent's
            // columns and read as continuation rows.
            grdAlarms.DisplayLayout.Bands[1].Indentation = 0;

            grdAlarms.DisplayLayout.Bands[1].ColHeadersVisible = false;
            grdAlarms.DisplayLayout.Bands[1].GroupHeadersVisible = false;
            foreach (UltraGridColumn col in m_sortedGridColumns)
            {
                // The Exists guard skips any band 0 column that has no match in band 1.
                if (grdAlarms.DisplayLayout.Bands[1].Columns.Exists(col.Key))
                {
                    UltraGridColumn newCol = this.grdAlarms.DisplayLayout.Bands[1].Columns[col.Key];
                    newCol.MaxWidth = col.MaxWidth;
                    newCol.MinWidth = col.MinWidth;
                    newCol.ValueList = col.ValueList;
                    newCol.Width = col.Width;
                    newCol.Format = col.Format;
                    newCol.LockedWidth = col.LockedWidth;
                    newCol.Nullable = col.Nullable;
                    newCol.Hidden = col.Hidden;
                    newCol.CellAppearance.ImageHAlign = col.CellAppearance.ImageHAlign;
                    newCol.CellAppearance.ImageVAlign = col.CellAppearance.ImageVAlign;
                    newCol.Header.VisiblePosition = col.Header.VisiblePosition;
                    newCol.Header.Caption = col.Header.Caption;
                }
            }
        }

        /// <summary>
        /// Copies only Width and Hidden; the other column settings are copied once in
        /// CreateSubordinateBand. With an empty sorted list this does nothing, and band 1 is never
        /// touched.
        /// </summary>
        private void SyncSubordinateGrid()
        {
            foreach (UltraGridColumn col in m_sortedGridColumns)
            {
                if (grdAlarms.DisplayLayout.Bands[1].Columns.Exists(col.Key))
                {
                    UltraGridColumn newCol = this.grdAlarms.DisplayLayout.Bands[1].Columns[col.Key];
                    newCol.Width = col.Width;
                    newCol.Hidden = col.Hidden;
                }
            }
        }

        /// <summary>
        /// For each top-level row not flagged IsAlwaysUnique, looks up the group sharing its source
        /// key. The row whose AlarmHash matches the group's AlarmHash gets "More..." when the
        /// group's Count is above zero; every other row in the group is flagged IsDuplicate.
        /// Example: rows A and B share a key and the group holds A's hash, so A shows "More..." if
        /// Count &gt; 0 and B becomes a duplicate.
        /// </summary>
        protected void MarkDuplicates()
        {
            Dictionary<string, DuplicateAlarm> uniqueAlarms = GetUniqueAlarms();
            foreach (UltraDataRow row in this.udsAlarms.Rows)
            {
                if (!((bool)row["IsAlwaysUnique"]))
                {
                    string key = GetUniqueSourceKey(row);
                    bool isUniqueHash = true;
                    bool hasDuplicates = false;
                    if (uniqueAlarms.ContainsKey(key))
                    {
                        isUniqueHash = uniqueAlarms[key].AlarmHash == (int)row["AlarmHash"];
                        hasDuplicates = uniqueAlarms[key].Count > 0;
                    }

                    if (isUniqueHash && hasDuplicates)
                    {
                        row["DuplicatesExist"] = "More...";
                    }
                    else
                    {
                        row["DuplicatesExist"] = null;
                    }

                    // IsDuplicate is only ever set to true here. Each row's starting value comes
                    // from the rebuild in SyncWithManager.
                    if (!isUniqueHash)
                    {
                        row["IsDuplicate"] = true;
                    }
                }
            }
        }

        /// <summary>
        /// Standalone form that opens and closes its own update block; the property setters use it.
        /// </summary>
        protected void FormatAlarms()
        {
            FormatAlarms(false);
        }

        /// <summary>
        /// Pass updating = true when the caller already holds BeginUpdate. Exceptions are logged
        /// and swallowed so a setter or rebuild does not fail midway, and finally keeps EndUpdate
        /// paired with BeginUpdate.
        /// </summary>
        protected void FormatAlarms(bool updating)
        {
            try
            {
                if (!updating)
                {
                    grdAlarms.BeginUpdate();
                }
                if (this.ShowUniqueOnly)
                {
                    MarkDuplicates();
                }
                // grdAlarms.Rows covers the top band only; FormatRow reaches the child rows by
                // recursion.
                foreach (UltraGridRow row in grdAlarms.Rows)
                {
                    FormatRow(row);
                }
            }
            catch (Exception e)
            {
                ApplicationLog.WriteEntry(e);
            }
            finally
            {
                if (!updating)
                {
                    grdAlarms.EndUpdate();
                }
            }
        }

        /// <summary>
        /// Cleared, Active and IsDuplicate must hold bools, or the casts throw. Styling applies
        /// only when cleared alarms are shown or rollup is on. Cleared rows turn grey and italic,
        /// uncleared child rows get a control background, and uncleared parent rows return to
        /// normal text.
        /// </summary>
        private void FormatRow(UltraGridRow row)
        {
            bool cleared = (bool)row.Cells["Cleared"].Value;
            bool active = (bool)row.Cells["Active"].Value;
            bool isDuplicate = (bool)row.Cells["IsDuplicate"].Value;
            bool isChildBand = (row.Band.Index == 1);

            if (ShowClearedAlarms || RollupSubordinateAlarms)
            {
                if (cleared)
                {
                    row.Appearance.ForeColor = System.Drawing.SystemColors.ControlDark;
                    row.Appearance.FontData.Italic = Infragistics.Win.DefaultableBoolean.True;
                }
                else if (isChildBand)
                {
                    row.Appearance.BackColor = SystemColors.Control;
                }
                else
                {
                    row.Appearance.ForeColor = System.Drawing.SystemColors.WindowText;
                    row.Appearance.FontData.Italic = Infragistics.Win.DefaultableBoolean.False;
                }
            }

            // A row is hidden when any filter hits: cleared while cleared rows are off, inactive
            // under ShowActiveOnly, or a duplicate under ShowUniqueOnly. && binds tighter than ||,
            // so the last term groups as (isDuplicate && ShowUniqueOnly).
            row.Hidden = ((cleared && !ShowClearedAlarms) || (!active && ShowActiveOnly) || isDuplicate && ShowUniqueOnly);
            // Child rows get the same styling and filters, so a parent and its children can be
            // hidden independently.
            if (row.ChildBands != null && row.ChildBands.Exists(SubordinateBandKey))
            {
                foreach (UltraGridRow childrow in row.ChildBands[SubordinateBandKey].Rows)
                {
                    FormatRow(childrow);
                }
            }
        }

		#region Eventing
		public event System.EventHandler SelectionChanged;
		public event System.EventHandler AllAlarmsCleared;

        /// <summary>
        /// Called off the UI thread, it runs itself synchronously through Invoke. It selects only
        /// when the grid is visible and has rows, and Rows[0] is the first row in the current sort.
        /// </summary>
        public void SelectTopRow()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new System.Windows.Forms.MethodInvoker(SelectTopRow));
            }
            else if (grdAlarms.Visible && grdAlarms.Rows.Count > 0)
            {
                grdAlarms.Rows[0].Activate();
                grdAlarms.Rows[0].Selected = true;
            }
        }

        /// <summary>
        /// Only band 0 column changes are passed on; band 1 follows through SyncSubordinateGrid.
        /// </summary>
        private void grdAlarms_AfterColPosChanged(object sender, AfterColPosChangedEventArgs e)
        {
            if (e.ColumnHeaders[0].Band.Index == 0)
            {
                SyncSubordinateGrid();
            }
        }
        
        private void grdAlarms_AfterSelectChange(object sender, AfterSelectChangeEventArgs e)
		{
            OnSelectionChanged();
		}

        /// <summary>
        /// Keeps Cleared among the sort keys. If a header click removed it, it is reinserted first,
        /// so open and cleared alarms stay grouped apart under any user sort.
        /// </summary>
        private void grdAlarms_AfterSortChange(object sender, BandEventArgs e)
        {
            if (!e.Band.SortedColumns.Exists("Cleared"))
            {
                e.Band.SortedColumns.Insert(0, e.Band.Columns["Cleared"]);
            }
        }

        /// <summary>
        /// Default sort: Cleared ascending (the bool is descending = false), then AlarmDateTime
        /// descending. Open alarms therefore come before cleared ones, newest first within each
        /// group.
        /// </summary>
        private void grdAlarms_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            grdAlarms.DisplayLayout.Bands[0].SortedColumns.Add("Cleared", false);
            grdAlarms.DisplayLayout.Bands[0].SortedColumns.Add("AlarmDateTime", true);
        }

        /// <summary>
        /// The manager may raise this off the UI thread. BeginInvoke queues the same handler on the
        /// UI thread and returns without waiting, so the manager's thread is not blocked.
        /// </summary>
        private void m_rowManager_AlarmListChanged(object sender, AlarmListArgs e)
        {
            if (this.InvokeRequired)
            {
                BeginInvoke(new EventHandler<AlarmListArgs>(m_rowManager_AlarmListChanged), new object[] { sender, e });
                return;
            }
            SyncWithManager(e.Alarms);
        }

        /// <summary>
        /// The alarm event handlers only send work to the manager; the grid changes when the
        /// manager reports back through AlarmListChanged.
        /// </summary>
        private void NewAlarm(object sender, AlarmEventArgs e)
        {
            m_rowManager.BeginAddNewAlarm(e.Alarm);
        }

        private void alarms_AlarmCleared(object sender, AlarmEventArgs e)
        {
            m_rowManager.BeginClearAlarm(e.Alarm);
        }

        private void alarms_AlarmInactivated(object sender, AlarmEventArgs e)
        {
            m_rowManager.BeginInactivateAlarm(e.Alarm);
        }

        private void alarms_AllAlarmsCleared(object sender, EventArgs e)
        {
            // The cast expects the alarm list to raise AllAlarmsCleared with itself as sender.
            m_rowManager.BeginClearAll((IAlarmList)sender);
        }

        private void alarms_AlarmRemoved(object sender, ValreVex.RemoteControls.ObjectModel.AlarmEventArgs e)
        {
            m_rowManager.BeginRemoveAlarm(e.Alarm);
        }

        /// <summary>
        /// Newly added sites, networks and units are wired the same way as the initial walk, and
        /// removed ones are unhooked.
        /// </summary>
        private void net_SiteAdded(object sender, ValreVex.Core.CollectionChangeEventArgs<ValreVex.RemoteControls.ObjectModel.IRemoteControlSite> e)
        {
            RegisterEvents(e.Item);
        }

        private void net_RemovingSite(object sender, ValreVex.Core.CollectionChangeEventArgs<ValreVex.RemoteControls.ObjectModel.IRemoteControlSite> e)
        {
            UnregisterEvents(e.Item);
        }

        private void network_NetworkAdded(object sender, ValreVex.Core.CollectionChangeEventArgs<ValreVex.RemoteControls.ObjectModel.INetwork> e)
        {
            RegisterEvents(e.Item);
        }

        private void network_NetworkRemoved(object sender, ValreVex.Core.CollectionChangeEventArgs<ValreVex.RemoteControls.ObjectModel.INetwork> e)
        {
            UnregisterEvents(e.Item);
        }

        /// <summary>
        /// Reloads every alarm when a site becomes Connected, NotConnected or Offline; other states
        /// are ignored. The sender must be the site itself.
        /// </summary>
        private void site_BasicConnectionStateChanged(object sender, EventArgs e)
        {
            IRemoteControlSite site = (IRemoteControlSite)sender;
            if (site.SiteConnectionState == SiteConnectionState.Connected || site.SiteConnectionState == SiteConnectionState.NotConnected || site.SiteConnectionState == SiteConnectionState.Offline)
            {
                LoadAlarms();
            }
        }

        /// <summary>
        /// Renames go to the manager with both names so it can relabel existing rows.
        /// </summary>
        private void net_NetworkNameChanged(object sender, NetworkNameChangedEventArgs e)
        {
            m_rowManager.BeginRenameNetwork(e.OldName, e.NewName);
        }

        private void Units_UnitAdded(object sender, CollectionChangeEventArgs<IUnit> e)
        {
            RegisterEvents(e.Item);
        }

        private void Units_RemovingUnit(object sender, CollectionChangeEventArgs<IUnit> e)
        {
            UnregisterEvents(e.Item);
        }

        #endregion

        /// <summary>
        /// Raises SelectionChanged with this control as sender when anyone has subscribed; the
        /// grid's AfterSelectChange calls it.
        /// </summary>
        protected void OnSelectionChanged()
        {
            if (SelectionChanged != null)
            {
                SelectionChanged(this, EventArgs.Empty);
            }
        }

        protected void OnAllAlarmsCleared()
        {
            if (AllAlarmsCleared != null)
            {
                AllAlarmsCleared(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Re-applies band 0's sort keys to rows added since the last sort.
        /// </summary>
        private void RefreshSort()
        {
            grdAlarms.DisplayLayout.Bands[0].SortedColumns.RefreshSort(true);
        }
        #endregion

        #region Static Members

        /// <summary>
        /// Returns the alarm state for an alarm.
        /// </summary>
        public static AlarmState GetAlarmState(IAlarm alarm)
        {
            // Cleared takes precedence over disposition. Otherwise Active and Incidental split on
            // IsNew, and any disposition outside the three cases keeps the default Incidental.
            // Example: an uncleared Active alarm with IsNew set gives NewActive.
            AlarmState state = AlarmState.Incidental;
            if (alarm.Cleared)
            {
                state = AlarmState.Cleared;
            }
            else
            {
                switch (alarm.Disposition)
                {
                    case AlarmDisposition.Active:
                        state = alarm.IsNew ? AlarmState.NewActive : AlarmState.Active;
                        break;
                    case AlarmDisposition.Incidental:
                        state = alarm.IsNew ? AlarmState.NewIncidental : AlarmState.Incidental;
                        break;
                    case AlarmDisposition.Inactive:
                        state = AlarmState.Inactive;
                        break;
                }
            }
            return state;
        }

        #endregion

        #region Uniqueness Methods

        /// <summary>
        /// Groups all top-level rows by source key: the first row of a key creates its
        /// DuplicateAlarm, and later rows go to HandleOtherAlarm. IsAlwaysUnique rows are included
        /// here, although MarkDuplicates then skips them.
        /// </summary>
        private Dictionary<string, DuplicateAlarm> GetUniqueAlarms()
        {
            Dictionary<string, DuplicateAlarm> results = new Dictionary<string, DuplicateAlarm>();
            foreach (UltraDataRow alarm in this.udsAlarms.Rows)
            {
                string key = GetUniqueSourceKey(alarm);
                if (results.ContainsKey(key))
                {
                    results[key].HandleOtherAlarm(alarm);
                }
                else
                {
                    results.Add(key, new DuplicateAlarm(alarm));
                }
            }
            return results;
        }

        /// <summary>
        /// Joins network, alias and source id with dots; for example, network "North", Alias 12 and
        /// UniqueSourceID 7 give "North.12.7". The casts need a string Network, an int Alias and a
        /// uint UniqueSourceID; a DBNull cell would throw.
        /// </summary>
        private static string GetUniqueSourceKey(UltraDataRow alarm)
        {
            string network = (string)alarm["Network"];
            int address = (int)alarm["Alias"];
            uint id = (uint)alarm["UniqueSourceID"];
            return network + "." + address.ToString() + "." + id.ToString();
        }
        #endregion

        #region Protected Overrides

        /// <summary>
        /// Unhooks handlers from the first non-null source, in the same order as LoadAlarms, so the
        /// alarm sources' events no longer refer to this control. It then disposes the component
        /// container.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (Networks != null)
                {
                    UnregisterEvents(Networks);
                }
                else if (MyNetwork != null)
                {
                    UnregisterEvents(MyNetwork);
                }
                else if (MySite != null)
                {
                    UnregisterEvents(MySite);
                }
                else if (MyUnit != null)
                {
                    UnregisterEvents(MyUnit);
                }
            }

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Container that owns udsAlarms; it is disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Row store bound to grdAlarms. SyncWithManager refills it, and MarkDuplicates and
        /// GetUniqueAlarms read its top-level rows.
        /// </summary>
        private Infragistics.Win.UltraWinDataSource.UltraDataSource udsAlarms;
        private Infragistics.Win.UltraWinGrid.UltraGrid grdAlarms;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn1 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Alarm");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn2 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("AlarmState");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn3 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("AlarmDateTime");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn4 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Network");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn5 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Site");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn6 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Severity");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn7 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("AlarmType");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn8 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Message");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn9 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("ClearedDateTime");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn10 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Alias");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn11 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("AlarmHash");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn12 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Cleared");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn13 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Priority");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn14 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Duration");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn15 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("IsNew");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn16 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Active");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn17 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Inactive");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn18 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("UniqueSourceID");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn19 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("IsAlwaysUnique");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn20 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("IsDuplicate");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn21 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("DuplicatesExist");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn22 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("InactiveTime");
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Band 0", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Alarm");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("AlarmState", -1, 126321092);
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("AlarmDateTime");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Network");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Site");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn6 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Severity");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn7 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("AlarmType");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn8 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Message");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn9 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ClearedDateTime");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn10 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Alias");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn11 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("AlarmHash");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn12 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Cleared");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn13 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Priority", -1, 220904358);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn14 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Duration");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn15 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("IsNew");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn16 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Active");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn17 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Inactive");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn18 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("UniqueSourceID");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn19 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("IsAlwaysUnique");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn20 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("IsDuplicate");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn21 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("DuplicatesExist");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn22 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("InactiveTime");
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueList valueList1 = new Infragistics.Win.ValueList(126321092);
            Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem valueListItem3 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem valueListItem4 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem valueListItem5 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem valueListItem6 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueList valueList2 = new Infragistics.Win.ValueList(220904358);
            Infragistics.Win.ValueListItem valueListItem7 = new Infragistics.Win.ValueListItem();
            this.udsAlarms = new Infragistics.Win.UltraWinDataSource.UltraDataSource(this.components);
            this.grdAlarms = new Infragistics.Win.UltraWinGrid.UltraGrid();
            ((System.ComponentModel.ISupportInitialize)(this.udsAlarms)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdAlarms)).BeginInit();
            this.SuspendLayout();
            // 
            // udsAlarms
            // 
            ultraDataColumn1.DataType = typeof(object);
            ultraDataColumn2.DataType = typeof(byte);
            ultraDataColumn2.DefaultValue = ((byte)(3));
            ultraDataColumn2.ReadOnly = Infragistics.Win.DefaultableBoolean.True;
            ultraDataColumn3.DataType = typeof(System.DateTime);
            ultraDataColumn3.ReadOnly = Infragistics.Win.DefaultableBoolean.True;
            ultraDataColumn4.ReadOnly = Infragistics.Win.DefaultableBoolean.True;
            ultraDataColumn5.ReadOnly = Infragistics.Win.DefaultableBoolean.True;
            ultraDataColumn6.DataType = typeof(int);
            ultraDataColumn6.ReadOnly = Infragistics.Win.DefaultableBoolean.True;
            ultraDataColumn7.DataType = typeof(int);
            ultraDataColumn7.ReadOnly = Infragistics.Win.DefaultableBoolean.True;
            ultraDataColumn8.ReadOnly = Infragistics.Win.DefaultableBoolean.True;
            ultraDataColumn9.DataType = typeof(System.DateTime);
            ultraDataColumn9.ReadOnly = Infragistics.Win.DefaultableBoolean.True;
            ultraDataColumn10.DataType = typeof(int);
            ultraDataColumn10.ReadOnly = Infragistics.Win.DefaultableBoolean.True;
            ultraDataColumn11.DataType = typeof(int);
            ultraDataColumn11.ReadOnly = Infragistics.Win.DefaultableBoolean.True;
            ultraDataColumn12.DataType = typeof(bool);
            ultraDataColumn12.ReadOnly = Infragistics.Win.DefaultableBoolean.True;
            ultraDataColumn13.DataType = typeof(byte);
            ultraDataColumn13.DefaultValue = ((byte)(0));
            ultraDataColumn13.ReadOnly = Infragistics.Win.DefaultableBoolean.True;
            ultraDataColumn14.ReadOnly = Infragistics.Win.DefaultableBoolean.True;
            ultraDataColumn15.DataType = typeof(bool);
            ultraDataColumn15.ReadOnly = Infragistics.Win.DefaultableBoolean.True;
            ultraDataColumn16.DataType = typeof(bool);
            ultraDataColumn16.ReadOnly = Infragistics.Win.DefaultableBoolean.True;
            ultraDataColumn17.DataType = typeof(bool);
            ultraDataColumn17.ReadOnly = Infragistics.Win.DefaultableBoolean.True;
            ultraDataColumn18.DataType = typeof(uint);
            ultraDataColumn18.ReadOnly = Infragistics.Win.DefaultableBoolean.True;
            ultraDataColumn19.DataType = typeof(bool);
            ultraDataColumn19.ReadOnly = Infragistics.Win.DefaultableBoolean.True;
            ultraDataColumn20.DataType = typeof(bool);
            ultraDataColumn20.ReadOnly = Infragistics.Win.DefaultableBoolean.True;
            ultraDataColumn21.ReadOnly = Infragistics.Win.DefaultableBoolean.True;
            ultraDataColumn22.DataType = typeof(System.DateTime);
            ultraDataColumn22.ReadOnly = Infragistics.Win.DefaultableBoolean.True;
            this.udsAlarms.Band.Columns.AddRange(new object[] {
            ultraDataColumn1,
            ultraDataColumn2,
            ultraDataColumn3,
            ultraDataColumn4,
            ultraDataColumn5,
            ultraDataColumn6,
            ultraDataColumn7,
            ultraDataColumn8,
            ultraDataColumn9,
            ultraDataColumn10,
            ultraDataColumn11,
            ultraDataColumn12,
            ultraDataColumn13,
            ultraDataColumn14,
            ultraDataColumn15,
            ultraDataColumn16,
            ultraDataColumn17,
            ultraDataColumn18,
            ultraDataColumn19,
            ultraDataColumn20,
            ultraDataColumn21,
            ultraDataColumn22});
            this.grdAlarms.DataSource = this.udsAlarms;
            appearance1.BackColor = System.Drawing.SystemColors.Window;
            appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.grdAlarms.DisplayLayout.Appearance = appearance1;
            this.grdAlarms.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            ultraGridColumn1.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            ultraGridColumn1.Header.VisiblePosition = 21;
            ultraGridColumn1.Hidden = true;
            ultraGridColumn1.Width = 8;
            ultraGridColumn2.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            appearance2.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance2.ImageVAlign = Infragistics.Win.VAlign.Middle;
            ultraGridColumn2.CellAppearance = appearance2;
            ultraGridColumn2.Header.Caption = "";
            ultraGridColumn2.Header.VisiblePosition = 0;
            ultraGridColumn2.LockedWidth = true;
            ultraGridColumn2.MaxWidth = 24;
            ultraGridColumn2.MinWidth = 24;
            ultraGridColumn2.Width = 24;
            ultraGridColumn3.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            ultraGridColumn3.Format = "G";
            ultraGridColumn3.Header.Caption = "Date/Time";
            ultraGridColumn3.Header.VisiblePosition = 1;
            ultraGridColumn3.LockedWidth = true;
            ultraGridColumn3.MaxWidth = 132;
            ultraGridColumn3.MinWidth = 132;
            ultraGridColumn3.Width = 132;
            ultraGridColumn4.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            ultraGridColumn4.Header.VisiblePosition = 3;
            ultraGridColumn4.LockedWidth = true;
            ultraGridColumn4.MaxWidth = 112;
            ultraGridColumn4.MinWidth = 92;
            ultraGridColumn4.Width = 92;
            ultraGridColumn5.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            ultraGridColumn5.Header.VisiblePosition = 4;
            ultraGridColumn5.LockedWidth = true;
            ultraGridColumn5.MaxWidth = 112;
            ultraGridColumn5.MinWidth = 92;
            ultraGridColumn5.Width = 92;
            ultraGridColumn6.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            ultraGridColumn6.Header.VisiblePosition = 5;
            ultraGridColumn6.LockedWidth = true;
            ultraGridColumn6.MaxWidth = 72;
            ultraGridColumn6.MinWidth = 72;
            ultraGridColumn6.Width = 72;
            ultraGridColumn7.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            ultraGridColumn7.Header.Caption = "Alarm Type";
            ultraGridColumn7.Header.VisiblePosition = 7;
            ultraGridColumn7.LockedWidth = true;
            ultraGridColumn7.MaxWidth = 80;
            ultraGridColumn7.MinWidth = 80;
            ultraGridColumn7.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
            ultraGridColumn7.Width = 80;
            ultraGridColumn8.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            ultraGridColumn8.Header.VisiblePosition = 8;
            ultraGridColumn8.MinWidth = 192;
            ultraGridColumn8.Width = 192;
            ultraGridColumn9.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            ultraGridColumn9.Format = "G";
            ultraGridColumn9.Header.Caption = "Time Cleared";
            ultraGridColumn9.Header.VisiblePosition = 9;
            ultraGridColumn9.LockedWidth = true;
            ultraGridColumn9.MaxWidth = 132;
            ultraGridColumn9.MinWidth = 132;
            ultraGridColumn9.Width = 132;
            ultraGridColumn10.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            ultraGridColumn10.Header.VisiblePosition = 10;
            ultraGridColumn10.Hidden = true;
            ultraGridColumn10.Width = 87;
            ultraGridColumn11.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            ultraGridColumn11.Header.VisiblePosition = 11;
            ultraGridColumn11.Hidden = true;
            ultraGridColumn11.Width = 87;
            ultraGridColumn12.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            ultraGridColumn12.Header.VisiblePosition = 12;
            ultraGridColumn12.Hidden = true;
            ultraGridColumn12.Width = 14;
            ultraGridColumn13.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            ultraGridColumn13.Header.VisiblePosition = 6;
            ultraGridColumn13.LockedWidth = true;
            ultraGridColumn13.MaxWidth = 64;
            ultraGridColumn13.MinWidth = 64;
            ultraGridColumn13.Width = 64;
            ultraGridColumn14.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            ultraGridColumn14.Header.VisiblePosition = 2;
            ultraGridColumn14.LockedWidth = true;
            ultraGridColumn14.MaxWidth = 64;
            ultraGridColumn14.MinWidth = 64;
            ultraGridColumn14.Width = 64;
            ultraGridColumn15.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            ultraGridColumn15.Header.VisiblePosition = 13;
            ultraGridColumn15.Hidden = true;
            ultraGridColumn15.Width = 8;
            ultraGridColumn16.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            ultraGridColumn16.Header.VisiblePosition = 14;
            ultraGridColumn16.Hidden = true;
            ultraGridColumn16.Width = 8;
            ultraGridColumn17.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            ultraGridColumn17.Header.VisiblePosition = 15;
            ultraGridColumn17.Hidden = true;
            ultraGridColumn17.Width = 8;
            ultraGridColumn18.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            ultraGridColumn18.Header.VisiblePosition = 16;
            ultraGridColumn18.Hidden = true;
            ultraGridColumn18.Width = 8;
            ultraGridColumn19.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            ultraGridColumn19.Header.VisiblePosition = 17;
            ultraGridColumn19.Hidden = true;
            ultraGridColumn19.Width = 8;
            ultraGridColumn20.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            ultraGridColumn20.Header.VisiblePosition = 18;
            ultraGridColumn20.Hidden = true;
            ultraGridColumn20.Width = 17;
            ultraGridColumn21.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            ultraGridColumn21.Header.Caption = "";
            ultraGridColumn21.Header.VisiblePosition = 19;
            ultraGridColumn21.Hidden = true;
            ultraGridColumn21.LockedWidth = true;
            ultraGridColumn21.MaxWidth = 64;
            ultraGridColumn21.MinWidth = 64;
            ultraGridColumn21.Width = 64;
            ultraGridColumn22.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            ultraGridColumn22.Header.VisiblePosition = 20;
            ultraGridColumn22.Hidden = true;
            ultraGridColumn22.Width = 8;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2,
            ultraGridColumn3,
            ultraGridColumn4,
            ultraGridColumn5,
            ultraGridColumn6,
            ultraGridColumn7,
            ultraGridColumn8,
            ultraGridColumn9,
            ultraGridColumn10,
            ultraGridColumn11,
            ultraGridColumn12,
            ultraGridColumn13,
            ultraGridColumn14,
            ultraGridColumn15,
            ultraGridColumn16,
            ultraGridColumn17,
            ultraGridColumn18,
            ultraGridColumn19,
            ultraGridColumn20,
            ultraGridColumn21,
            ultraGridColumn22});
            ultraGridBand1.Expandable = false;
            this.grdAlarms.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.grdAlarms.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.grdAlarms.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance3.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance3.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance3.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance3.BorderColor = System.Drawing.SystemColors.Window;
            this.grdAlarms.DisplayLayout.GroupByBox.Appearance = appearance3;
            appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
            this.grdAlarms.DisplayLayout.GroupByBox.BandLabelAppearance = appearance4;
            this.grdAlarms.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.grdAlarms.DisplayLayout.GroupByBox.Hidden = true;
            appearance5.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance5.BackColor2 = System.Drawing.SystemColors.Control;
            appearance5.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance5.ForeColor = System.Drawing.SystemColors.GrayText;
            this.grdAlarms.DisplayLayout.GroupByBox.PromptAppearance = appearance5;
            this.grdAlarms.DisplayLayout.InterBandSpacing = 0;
            this.grdAlarms.DisplayLayout.MaxColScrollRegions = 1;
            this.grdAlarms.DisplayLayout.MaxRowScrollRegions = 1;
            appearance6.BackColor = System.Drawing.SystemColors.Window;
            appearance6.ForeColor = System.Drawing.SystemColors.ControlText;
            this.grdAlarms.DisplayLayout.Override.ActiveCellAppearance = appearance6;
            appearance7.BackColor = System.Drawing.SystemColors.Highlight;
            appearance7.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.grdAlarms.DisplayLayout.Override.ActiveRowAppearance = appearance7;
            this.grdAlarms.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.grdAlarms.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.grdAlarms.DisplayLayout.Override.AllowColSizing = Infragistics.Win.UltraWinGrid.AllowColSizing.Synchronized;
            this.grdAlarms.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.grdAlarms.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.grdAlarms.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.grdAlarms.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance8.BackColor = System.Drawing.SystemColors.Window;
            this.grdAlarms.DisplayLayout.Override.CardAreaAppearance = appearance8;
            appearance9.BorderColor = System.Drawing.Color.Silver;
            appearance9.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.grdAlarms.DisplayLayout.Override.CellAppearance = appearance9;
            this.grdAlarms.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.grdAlarms.DisplayLayout.Override.CellPadding = 0;
            this.grdAlarms.DisplayLayout.Override.ColumnAutoSizeMode = Infragistics.Win.UltraWinGrid.ColumnAutoSizeMode.AllRowsInBand;
            appearance10.BackColor = System.Drawing.SystemColors.Control;
            appearance10.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance10.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance10.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance10.BorderColor = System.Drawing.SystemColors.Window;
            this.grdAlarms.DisplayLayout.Override.GroupByRowAppearance = appearance10;
            appearance11.TextHAlignAsString = "Left";
            this.grdAlarms.DisplayLayout.Override.HeaderAppearance = appearance11;
            this.grdAlarms.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.grdAlarms.DisplayLayout.Override.HeaderPlacement = Infragistics.Win.UltraWinGrid.HeaderPlacement.FixedOnTop;
            appearance12.BackColor = System.Drawing.SystemColors.Window;
            appearance12.BorderColor = System.Drawing.Color.Silver;
            this.grdAlarms.DisplayLayout.Override.RowAppearance = appearance12;
            this.grdAlarms.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.grdAlarms.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.grdAlarms.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.grdAlarms.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Extended;
            appearance13.BackColor = System.Drawing.SystemColors.ControlLight;
            this.grdAlarms.DisplayLayout.Override.TemplateAddRowAppearance = appearance13;
            this.grdAlarms.DisplayLayout.RowConnectorStyle = Infragistics.Win.UltraWinGrid.RowConnectorStyle.None;
            this.grdAlarms.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.grdAlarms.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.grdAlarms.DisplayLayout.TabNavigation = Infragistics.Win.UltraWinGrid.TabNavigation.NextControl;
            valueList1.DisplayStyle = Infragistics.Win.ValueListDisplayStyle.Picture;
            valueList1.Key = "icons";
            valueList1.ScaleItemImage = Infragistics.Win.ScaleImage.Never;
            appearance14.Image = Properties.Resources.NewAlarm;
            valueListItem1.Appearance = appearance14;
            valueListItem1.DataValue = ((byte)(0));
            valueListItem1.DisplayText = "New active alarm";
            appearance15.Image = Properties.Resources.NewIncidentalAlarm;
            valueListItem2.Appearance = appearance15;
            valueListItem2.DataValue = ((byte)(1));
            valueListItem2.DisplayText = "New incidental alarm";
            appearance16.Image = Properties.Resources.ActiveAlarm;
            valueListItem3.Appearance = appearance16;
            valueListItem3.DataValue = ((byte)(2));
            valueListItem3.DisplayText = "Active alarm";
            appearance17.Image = Properties.Resources.IncidentalAlarm;
            valueListItem4.Appearance = appearance17;
            valueListItem4.DataValue = ((byte)(3));
            valueListItem4.DisplayText = "Incidental alarm";
            appearance18.Image = Properties.Resources.InactiveAlarm;
            valueListItem5.Appearance = appearance18;
            valueListItem5.DataValue = ((byte)(4));
            valueListItem5.DisplayText = "Inactive alarm";
            appearance19.Image = Properties.Resources.ClearedAlarm;
            valueListItem6.Appearance = appearance19;
            valueListItem6.DataValue = ((byte)(5));
            valueListItem6.DisplayText = "Cleared alarm";
            valueList1.ValueListItems.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2,
            valueListItem3,
            valueListItem4,
            valueListItem5,
            valueListItem6});
            valueList2.Key = "priority";
            valueListItem7.DataValue = ((byte)(0));
            valueListItem7.DisplayText = "N/A";
            valueList2.ValueListItems.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem7});
            this.grdAlarms.DisplayLayout.ValueLists.AddRange(new Infragistics.Win.ValueList[] {
            valueList1,
            valueList2});
            this.grdAlarms.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdAlarms.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grdAlarms.Location = new System.Drawing.Point(0, 0);
            this.grdAlarms.Name = "grdAlarms";
            this.grdAlarms.Size = new System.Drawing.Size(704, 239);
            this.grdAlarms.TabIndex = 1;
            this.grdAlarms.Text = "ultraGrid1";
            this.grdAlarms.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.grdAlarms_InitializeLayout);
            this.grdAlarms.AfterSelectChange += new Infragistics.Win.UltraWinGrid.AfterSelectChangeEventHandler(this.grdAlarms_AfterSelectChange);
            this.grdAlarms.AfterSortChange += new Infragistics.Win.UltraWinGrid.BandEventHandler(this.grdAlarms_AfterSortChange);
            this.grdAlarms.AfterColPosChanged += new Infragistics.Win.UltraWinGrid.AfterColPosChangedEventHandler(this.grdAlarms_AfterColPosChanged);
            // 
            // AlarmGridNew
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grdAlarms);
            this.Name = "AlarmGridNew";
            this.Size = new System.Drawing.Size(704, 239);
            ((System.ComponentModel.ISupportInitialize)(this.udsAlarms)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdAlarms)).EndInit();
            this.ResumeLayout(false);

        }



        #endregion

    }
}
