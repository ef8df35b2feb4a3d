/*
 * Edits a two-level tree of alarm relationships, in which each root alarm holds subordinate alarms
 * with pre- and post-alarm windows, and writes it back to a user file. The constructor loads the
 * definitions, builds the network choices and copies the tree into an UltraDataSource bound to the
 * grid. Toolbar tools add and remove rows. Cell edits cascade: the site list follows the network,
 * and the channel list follows network, site and alarm type, with each list cached in the grid
 * layout under a string key. Save validates the rows, rebuilds the definitions and writes the
 * file; m_changed drives the prompt on close.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinDataSource;
using Infragistics.Win.UltraWinToolbars;

using ValreVex.AutoPilot.Framework;
using ValreVex.AutoPilot.Properties;
using ValreVex.RemoteControls.ArcPlus.Protocol;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.Dialogs
{
    /// <summary>
    /// Summary description for AlarmRelationshipEditor.
    /// </summary>
    internal class AlarmRelationshipEditor : Form
    {
        #region Fields

        /// <summary>
        /// Set by any add, remove or cell edit and cleared only by a successful save or a reload.
        /// It drives the save prompt on close.
        /// </summary>
        private bool m_changed;
        /// <summary>
        /// Loaded from the user file when the dialog opens and rebuilt from the grid on every save.
        /// </summary>
        private SubordinateAlarmCollection m_definitions;

        #endregion

        #region Constructors

        /// <summary>
        /// InitializeComponent has to run first, because it creates grdAlarms, dsAlarms, both bands
        /// and the EmptyList, AlarmClass and RowType value lists that every later step here reads.
        /// </summary>
        public AlarmRelationshipEditor()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            m_definitions = SubordinateAlarmCollection.CreateSubordinateAlarms(APPaths.UserFiles[AutoPilotUserFile.SubordinateAlarms]);

            // The network choices are a snapshot taken when the dialog opens.
            ValueList networkList = grdAlarms.DisplayLayout.ValueLists.Add("Networks");
            // The using block disposes the object returned by CreateReaderLock when the loop ends,
            // even if adding an item throws.
            using (SiteManager.Networks.CreateReaderLock())
            {
                foreach (INetwork network in SiteManager.Networks)
                {
                    // Each item is added with the network name alone, so the Network cell stores
                    // that name as a string, which is what CreateAlarmDefinition and the site
                    // lookup cast it to.
                    networkList.ValueListItems.Add(network.NetworkName);
                }
            }
            // Both bands share this one list, so roots and subordinates pick from the same
            // networks.
            foreach (UltraGridBand band in grdAlarms.DisplayLayout.Bands)
            {
                band.Columns["Network"].ValueList = networkList;
            }

            // Must run after the value lists exist, because it assigns per-cell site and channel
            // lists.
            LoadAlarms();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Appends an empty root row. The root data band defaults RowType to 0 and both windows to
        /// 0 in read-only columns, so a new root shows the root icon and its windows cannot be
        /// edited.
        /// </summary>
        private void AddRootAlarm()
        {
            dsAlarms.Rows.Add();

            m_changed = true;
        }

        /// <summary>
        /// Does nothing when no row is active. A new subordinate takes the child band defaults:
        /// RowType 1 and windows of 10 seconds, which save as 10000 ms.
        /// </summary>
        private void AddSubordinateAlarm()
        {
            if (grdAlarms.ActiveRow != null)
            {
                // When a subordinate row is active, the new row goes under its root, so nesting
                // never goes deeper than one level.
                UltraGridRow parentRow = grdAlarms.ActiveRow.Band.Index == 0 ? grdAlarms.ActiveRow : grdAlarms.ActiveRow.ParentRow;

                // The grid row index addresses the data row directly, so grid order must follow
                // data source order.
                UltraDataRow dataRow = dsAlarms.Rows[parentRow.Index].GetChildRows(0).Add();

                // Expands the root so the new child row is visible.
                parentRow.ExpandAll();

                m_changed = true;
            }
        }

        /// <summary>
        /// Acts only when a root row is active; with a subordinate row active nothing is removed.
        /// </summary>
        private void RemoveRootAlarm()
        {
            if (grdAlarms.ActiveRow != null && grdAlarms.ActiveRow.Band.Index == 0)
            {
                // Confirmation is asked only when subordinates would be removed with the root.
                if (dsAlarms.Rows[grdAlarms.ActiveRow.Index].GetChildRows(0).Count > 0)
                {
                    if (MessageBox.Show(this, "Removing the root alarm will remove all subordinate alarms under it.", "Remove Root Alarm", MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                        return;
                }

                // The data row is found by the grid row index, as in the other edit methods.
                dsAlarms.Rows.RemoveAt(grdAlarms.ActiveRow.Index);

                m_changed = true;
            }
        }

        private void RemoveSubordinateAlarm()
        {
            if (grdAlarms.ActiveRow != null && grdAlarms.ActiveRow.Band.Index == 1)
            {
                // The subordinate is addressed in two steps: the parent's index picks the root
                // data row, and the active row's own index picks the child among that root's rows.
                dsAlarms.Rows[grdAlarms.ActiveRow.ParentRow.Index].GetChildRows(0).RemoveAt(grdAlarms.ActiveRow.Index);

                m_changed = true;
            }
        }
        
		/// <summary>
		/// Converts one data row into a definition. The casts throw on empty cells, so the row must
		/// pass ValidateRow first.
		/// </summary>
		private static SubordinateAlarm CreateAlarmDefinition(UltraDataRow row)
		{
			SubordinateAlarm alarmDefinition = new SubordinateAlarm();

			alarmDefinition.Network = (string)row["Network"];
			alarmDefinition.Alias = (int)row["Alias"];
			// The cell holds a boxed ushort. It must be unboxed as ushort before widening, because
			// unboxing straight to uint throws InvalidCastException.
			alarmDefinition.AlarmClass = (uint)(ushort)row["AlarmClass"];
			alarmDefinition.AlarmSourceIndex = (ushort)row["SourceIndex"];

			// Only subordinate rows set time windows. The grid shows seconds and the definition
			// holds milliseconds, so 10 becomes 10000.
			if (row.ParentRow != null)
			{
				alarmDefinition.PreAlarmWindow = (int)row["PreAlarmWindow"] * 1000;
				alarmDefinition.PostAlarmWindow = (int)row["PostAlarmWindow"] * 1000;
			}

			return alarmDefinition;
		}

		/// <summary>
		/// Returns true only when every row passes validation and the file is written. On a
		/// validation failure ValidateRow has already marked the row and shown its message.
		/// </summary>
		private bool Save()
		{
            // Commits the cell being edited so validation and saving see its value.
            grdAlarms.UpdateData();

            // Validation runs before m_definitions is cleared, so an incomplete grid leaves the
            // loaded definitions untouched.
            if (!ValidateRows(dsAlarms.Rows))
                return false;

            bool succeeded = true;

            try
            {
                // If anything below throws, m_definitions may hold a partial rebuild. The method
                // then shows the error and returns false, and m_changed stays set.
                m_definitions.Clear();

                // Data source row order becomes the order of the saved collection, with each
                // root's children nested in its SubordinateAlarms.
                foreach (UltraDataRow rootRow in dsAlarms.Rows)
                {
                    SubordinateAlarm alarmDefinition = CreateAlarmDefinition(rootRow);

                    m_definitions.Add(alarmDefinition);

                    foreach (UltraDataRow subRow in rootRow.GetChildRows(0))
                    {
                        alarmDefinition.SubordinateAlarms.Add(CreateAlarmDefinition(subRow));
                    }
                }

                // The file is written only after the whole collection is rebuilt, so an exception
                // while converting a row stops before the write.
                m_definitions.SaveToFile(APPaths.UserFiles[AutoPilotUserFile.SubordinateAlarms]);
            }
            catch (Exception ex)
            {
                succeeded = false;

                // Any exception from conversion or writing lands here; the dialog stays open with
                // the grid unchanged.
                MessageBox.Show(this, "The alarm relationships could not be saved.\n\n" + ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            if (succeeded)
				m_changed = false;

			return succeeded;
		}

		/// <summary>
		/// Copies m_definitions into the data source as roots with their children, then assigns the
		/// per-cell site and channel lists.
		/// </summary>
		private void LoadAlarms()
		{
            // Clearing first means a second call replaces the rows instead of appending to them.
            dsAlarms.Rows.Clear();

            foreach (SubordinateAlarm alarmDefinition in m_definitions)
            {
                // The level doubles as the RowType value: 0 for roots, 1 for subordinates.
                UltraDataRowsCollection rows = dsAlarms.Rows.Add(GetDefinitionData(alarmDefinition, 0)).GetChildRows(0);

                foreach (SubordinateAlarm subDefinition in alarmDefinition.SubordinateAlarms)
                {
                    // Only two levels are copied: subordinate definitions held by a subordinate
                    // are not read into the grid.
                    rows.Add(GetDefinitionData(subDefinition, 1));
                }
            }

            // Grid rows exist only after the data rows are added, so per-cell lists are assigned
            // afterwards.
            SetGridValueLists(grdAlarms.Rows);

			// Adding loaded rows is not a user change.
			m_changed = false;
        }

        /// <summary>
        /// Assigns lists to each row, then recurses into the rows of that row's first child band
        /// when it has any.
        /// </summary>
        private void SetGridValueLists(RowsCollection rows)
        {
            foreach (UltraGridRow row in rows)
            {
                SetGridValueLists(row);

                if (row.ChildBands != null && row.ChildBands[0].Rows.Count > 0)
                    SetGridValueLists(row.ChildBands[0].Rows);
            }
        }

        /// <summary>
        /// A row without a network is left unchanged; a row with a network but a missing site or
        /// alarm type gets only the site list.
        /// </summary>
        private void SetGridValueLists(UltraGridRow row)
        {
            if (row.Cells["Network"].Value != DBNull.Value)
            {
                // The site list needs only the network. The channel list also needs site and alarm
                // type, so it is set only when all three are present.
                row.Cells["Alias"].ValueList = GetAliasValueList((string)row.Cells["Network"].Value);

                if (row.Cells["Alias"].Value != DBNull.Value && row.Cells["AlarmClass"].Value != DBNull.Value)
                {
                    // The cell holds a boxed ushort, so it is unboxed as ushort before the enum
                    // cast.
                    row.Cells["SourceIndex"].ValueList = GetSourceIndexValueList((string)row.Cells["Network"].Value, (int)row.Cells["Alias"].Value, (ArcPlusAlarmClass)(ushort)row.Cells["AlarmClass"].Value);
                }
            }
        }

        /// <summary>
        /// Checks depth-first: each root, then its subordinates, before moving on to the next root.
        /// </summary>
        private bool ValidateRows(UltraDataRowsCollection rows)
        {
            foreach (UltraDataRow rootRow in rows)
            {
                if (!ValidateRow(rootRow))
                    return false;

                // Only root rows have a child band, so recursion stops at subordinates. It stops
                // at the first incomplete row.
                if (rootRow.Band.ChildBands.Count > 0)
                {
                    UltraDataRowsCollection subRows = rootRow.GetChildRows(0);

                    if (subRows.Count > 0 && !ValidateRows(subRows))
                        return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Network, Alias, AlarmClass and SourceIndex are required. A failing row is marked,
        /// brought into view and activated before the message, so the user can see which row is
        /// meant.
        /// </summary>
        private bool ValidateRow(UltraDataRow row)
        {
            // Pre- and post-alarm windows are not checked; they take data source defaults.
            if (row["Network"] == DBNull.Value || row["Alias"] == DBNull.Value || row["AlarmClass"] == DBNull.Value || row["SourceIndex"] == DBNull.Value)
            {
                UltraDataRow parentRow = row;

                // Walks up to the root so it can be expanded and the matching grid row found.
                while (parentRow.ParentRow != null)
                    parentRow = parentRow.ParentRow;

                grdAlarms.Rows[parentRow.Index].ExpandAll();

                // A root is found by its own index among the top-level grid rows, and a
                // subordinate by its index among the root grid row's child rows. Either way grid
                // order must match data order.
                UltraGridRow gridRow = parentRow == row ? grdAlarms.Rows[row.Index] : grdAlarms.Rows[parentRow.Index].ChildBands[0].Rows[row.Index];

                // 2 shows the error icon from the RowType value list.
                row["RowType"] = 2;
                
                // Moves the selection to the marked row that the message box text refers to.
                gridRow.Activate();

                MessageBox.Show(this, "Please complete the information for the highlighted alarm.", this.Text, MessageBoxButtons.OK);

                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds one data row's cell values from a definition, with level placed in the RowType
        /// column. AlarmClass is narrowed to ushort to match the column type, because the readers
        /// unbox it as ushort.
        /// </summary>
        private static object[] GetDefinitionData(SubordinateAlarm definition, int level)
        {
            // Element order must match the data band columns: RowType, Network, Alias, AlarmClass,
            // SourceIndex, PreAlarmWindow, PostAlarmWindow. Windows are held in milliseconds and
            // shown in whole seconds. Integer division truncates, so 2500 ms shows as 2 and saves
            // back as 2000.
            return new object[] { level, definition.Network, definition.Alias, (ushort)definition.AlarmClass, definition.AlarmSourceIndex, definition.PreAlarmWindow / 1000, definition.PostAlarmWindow / 1000 };
        }

        /// <summary>
        /// Lists are cached per network under "Alias_" plus the network name and built once per
        /// dialog. An unknown network gets the shared EmptyList and is not cached. Items map UnitId
        /// to UnitName, so the Alias cell stores the unit id.
        /// </summary>
        private ValueList GetAliasValueList(string networkName)
        {
            // Example: the network "East" gives the key "Alias_East".
            string valueListKey = "Alias_" + networkName;
            // EmptyList is returned unless a cached list or a newly built one replaces it.
            ValueList aliasValueList = grdAlarms.DisplayLayout.ValueLists["EmptyList"];

            if (grdAlarms.DisplayLayout.ValueLists.Exists(valueListKey))
            {
                aliasValueList = grdAlarms.DisplayLayout.ValueLists[valueListKey];
            }
            else if (SiteManager.Networks.Contains(networkName))
            {
                // The new list is registered under its key before it is filled, so later calls
                // reuse it without taking the locks again.
                aliasValueList = grdAlarms.DisplayLayout.ValueLists.Add(valueListKey);

                INetwork network = SiteManager.Networks[networkName];
                
                // Sites, and then each site's units, are read under their own reader locks, which
                // the using blocks release. Units from every site of the network go into this one
                // list.
                using (network.Sites.CreateReaderLock())
                {
                    foreach (IRemoteControlSite site in network.Sites)
                    {
                        using (site.Units.CreateReaderLock())
                        {
                            foreach (IUnit unit in site.Units)
                            {
                                aliasValueList.ValueListItems.Add(unit.UnitId, unit.UnitName);
                            }
                        }
                    }
                }
            }

            return aliasValueList;
        }

        private ValueList GetSourceIndexValueList(string networkName, int alias, ArcPlusAlarmClass alarmClass)
        {
            // One cached list per network, alias and alarm type combination.
            string valueListKey = "SourceIndex_" + networkName + "_" + alias.ToString() + "_" + alarmClass.ToString();
            ValueList sourceIndexValueList = grdAlarms.DisplayLayout.ValueLists["EmptyList"];

            // Example: network "East", alias 5 and ArcPlusAlarmClass.Status give the key
            // "SourceIndex_East_5_Status".
            if (grdAlarms.DisplayLayout.ValueLists.Exists(valueListKey))
            {
                sourceIndexValueList = grdAlarms.DisplayLayout.ValueLists[valueListKey];
            }
            else if (SiteManager.Networks.Contains(networkName))
            {
                // The alias passed here is the unit id that the site list stored in the Alias
                // cell.
                IUnit unit = SiteManager.Networks[networkName].GetUnit(alias);

                // An unknown unit falls back to EmptyList without caching, so the lookup repeats
                // next time.
                if (unit != null)
                {
                    sourceIndexValueList = grdAlarms.DisplayLayout.ValueLists.Add(valueListKey);

                    // Status (32) offers status channels; every other type, the meter types 16 to
                    // 19, offers meter channels. Only visible channels are listed.
                    if (alarmClass == ArcPlusAlarmClass.Status)
                    {
                        foreach (IStatusChannel statusChannel in unit.StatusChannels)
                        {
                            // Each channel is keyed by ChannelNumber, which the SourceIndex cell
                            // stores, and shown by the channel's ToString text.
                            if (statusChannel.Visible)
                                sourceIndexValueList.ValueListItems.Add(statusChannel.ChannelNumber, statusChannel.ToString());
                        }
                    }
                    else
                    {
                        foreach (IMeterChannel meterChannel in unit.MeterChannels)
                        {
                            if (meterChannel.Visible)
                                sourceIndexValueList.ValueListItems.Add(meterChannel.ChannelNumber, meterChannel.ToString());
                        }
                    }
                }
            }

            return sourceIndexValueList;
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Dispatches by the tool key set in InitializeComponent; a key not listed here does
        /// nothing.
        /// </summary>
        private void utbAlarmRelationships_ToolClick(object sender, ToolClickEventArgs e)
        {
            switch (e.Tool.Key)
            {
                case "AddRootAlarm":
                    AddRootAlarm();
                    break;

                case "RemoveRootAlarm":
                    RemoveRootAlarm();
                    break;

                case "AddSubordinateAlarm":
                    AddSubordinateAlarm();
                    break;

                case "RemoveSubordinateAlarm":
                    RemoveSubordinateAlarm();
                    break;

                case "Save":
                    // The result is ignored here. A failed save leaves m_changed set, so closing
                    // prompts again.
                    Save();
                    break;

                case "Help":
                    // Opens the alarm relationships topic of the system help file.
                    Help.ShowHelp(this, APPaths.SystemFiles[AutoPilotSystemFile.HelpFile], HelpNavigator.Topic, "AlarmRelationships.htm");
                    break;

                case "Close":
                    // Close runs OnFormClosing, which may ask to save or cancel the close.
                    Close();
                    break;
            }
        }

        /// <summary>
        /// Runs after a cell value is committed. It clears the error mark, resets dependent cells
        /// and lists, and marks the dialog changed.
        /// </summary>
        private void grdAlarms_AfterCellUpdate(object sender, CellEventArgs e)
        {
            UltraGridRow row = e.Cell.Row;

            // RowType 2 is the error mark set by ValidateRow. Any edit in the row restores the
            // root (0) or subordinate (1) icon, even if fields are still missing. RowType is
            // read-only, so it is written through the data source.
            if ((int)row.Cells["RowType"].Value == 2)
            {
                if (row.ParentRow == null)
                {
                    dsAlarms.Rows[row.Index]["RowType"] = 0;
                }
                else
                {
                    // A subordinate's data row is found through its root's index and its own index
                    // among that root's children.
                    dsAlarms.Rows[row.ParentRow.Index].GetChildRows(0)[row.Index]["RowType"] = 1;
                }
            }

            switch (e.Cell.Column.Key)
            {
                case "Network":

                    // A new network invalidates site, alarm type and channel, since the site and
                    // channel lists depend on it.
                    row.Cells["Alias"].Value = DBNull.Value;
                    row.Cells["AlarmClass"].Value = DBNull.Value;
                    row.Cells["SourceIndex"].Value = DBNull.Value;

                    // Both lists are reset to EmptyList first, so the site and channel drop-downs
                    // stay empty unless a new list is assigned below.
                    row.Cells["Alias"].ValueList = grdAlarms.DisplayLayout.ValueLists["EmptyList"];
                    row.Cells["SourceIndex"].ValueList = grdAlarms.DisplayLayout.ValueLists["EmptyList"];

                    // Clearing the network leaves both lists empty.
                    if (e.Cell.Value != DBNull.Value)
                        row.Cells["Alias"].ValueList = GetAliasValueList((string)e.Cell.Value);
                    break;

                case "Alias":
                case "AlarmClass":

                    // Changing site or alarm type invalidates the channel, because the channel
                    // list is keyed by both.
                    row.Cells["SourceIndex"].Value = DBNull.Value;
                    
                    row.Cells["SourceIndex"].ValueList = grdAlarms.DisplayLayout.ValueLists["EmptyList"];

                    // Example: with a network and a site chosen but no alarm type, the channel
                    // list stays EmptyList until an alarm type is picked.
                    if (row.Cells["Network"].Value != DBNull.Value && row.Cells["Alias"].Value != DBNull.Value && row.Cells["AlarmClass"].Value != DBNull.Value)
                    {
                        row.Cells["SourceIndex"].ValueList = GetSourceIndexValueList((string)row.Cells["Network"].Value, (int)row.Cells["Alias"].Value, (ArcPlusAlarmClass)(ushort)row.Cells["AlarmClass"].Value);
                    }
                    break;
            }

            // Set after every committed cell, whether or not the row is complete.
            m_changed = true;
        }

        /// <summary>
        /// Calls the base first, then commits the pending edit and prompts only when m_changed is
        /// set; otherwise the form closes without asking.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing (e);

            // commit any changes to the grid
            grdAlarms.UpdateData();

            // offer the user a chance to save changes
            if (m_changed)
            {
                // Only Yes and Cancel are handled; any other result leaves e.Cancel as it was.
                switch (MessageBox.Show(this, "Save changes?", this.Text, MessageBoxButtons.YesNoCancel))
                {
                    case DialogResult.Yes:
                        // A failed save cancels the close so edits are not lost. Choosing No
                        // closes without saving.
                        if (!Save())
                            e.Cancel = true;
                        break;

                    case DialogResult.Cancel:
                        // Keeps the dialog open with its edits.
                        e.Cancel = true;
                        break;
                }
            }
        }

        #endregion

        #region Component Designer generated code

		/// <summary>
		/// Holds the components created with it, here dsAlarms and the toolbars manager; Dispose
		/// releases it.
		/// </summary>
		private System.ComponentModel.Container components = null;
        private UltraToolbarsManager utbAlarmRelationships;
        private Panel AlarmRelationshipEditor_Fill_Panel;
        private UltraToolbarsDockArea _AlarmRelationshipEditor_Toolbars_Dock_Area_Left;
        private UltraToolbarsDockArea _AlarmRelationshipEditor_Toolbars_Dock_Area_Right;
        private UltraToolbarsDockArea _AlarmRelationshipEditor_Toolbars_Dock_Area_Top;
        private UltraToolbarsDockArea _AlarmRelationshipEditor_Toolbars_Dock_Area_Bottom;
        /// <summary>
        /// Bound to dsAlarms. Its RootAlarms band and its SubordinateAlarms child band map to the
        /// data source's root band and that band's single child band.
        /// </summary>
        private UltraGrid grdAlarms;
        private UltraDataSource dsAlarms;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Components are released only on an explicit Dispose, not when called with disposing
			// false.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("RootAlarms", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn16 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("RowType", -1, 699136624);
            Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn8 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Network", -1, 689080020);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn9 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Alias", -1, 689080020);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn10 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("AlarmClass", -1, 623459525);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn11 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SourceIndex", -1, 689080020);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn12 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("PreAlarmWindow", -1, 776795778);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn13 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("PostAlarmWindow", -1, 776795778);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn18 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SubordinateAlarms");
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand2 = new Infragistics.Win.UltraWinGrid.UltraGridBand("SubordinateAlarms", 0);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn19 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("RowType", -1, 699136624);
            Infragistics.Win.Appearance appearance30 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn20 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Network", -1, 689080020);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn21 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Alias", -1, 689080020);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn22 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("AlarmClass", -1, 623459525);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn23 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SourceIndex", -1, 689080020);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn24 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("PreAlarmWindow");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn25 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("PostAlarmWindow");
            Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance32 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance33 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance34 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance35 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance36 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance37 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance38 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance39 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance40 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance41 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance42 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueList valueList13 = new Infragistics.Win.ValueList(623459525);
            Infragistics.Win.ValueListItem valueListItem41 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem42 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem43 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem44 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem45 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueList valueList14 = new Infragistics.Win.ValueList(689080020);
            Infragistics.Win.ValueList valueList15 = new Infragistics.Win.ValueList(699136624);
            Infragistics.Win.ValueListItem valueListItem46 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance43 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem valueListItem47 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance44 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem valueListItem48 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance45 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueList valueList16 = new Infragistics.Win.ValueList(776795778);
            Infragistics.Win.ValueListItem valueListItem49 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.UltraWinDataSource.UltraDataBand ultraDataBand1 = new Infragistics.Win.UltraWinDataSource.UltraDataBand("SubordinateAlarms");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn113 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("RowType");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn114 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Network");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn115 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Alias");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn116 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("AlarmClass");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn117 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("SourceIndex");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn118 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("PreAlarmWindow");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn119 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("PostAlarmWindow");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn120 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("RowType");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn121 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Network");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn122 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Alias");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn123 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("AlarmClass");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn124 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("SourceIndex");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn125 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("PreAlarmWindow");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn126 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("PostAlarmWindow");
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar4 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Main");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool51 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Save");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool52 = new Infragistics.Win.UltraWinToolbars.ButtonTool("AddRootAlarm");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool53 = new Infragistics.Win.UltraWinToolbars.ButtonTool("AddSubordinateAlarm");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool54 = new Infragistics.Win.UltraWinToolbars.ButtonTool("RemoveRootAlarm");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool55 = new Infragistics.Win.UltraWinToolbars.ButtonTool("RemoveSubordinateAlarm");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool56 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Help");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool57 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Close");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool58 = new Infragistics.Win.UltraWinToolbars.ButtonTool("AddRootAlarm");
            Infragistics.Win.Appearance appearance46 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool59 = new Infragistics.Win.UltraWinToolbars.ButtonTool("RemoveRootAlarm");
            Infragistics.Win.Appearance appearance47 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool60 = new Infragistics.Win.UltraWinToolbars.ButtonTool("AddSubordinateAlarm");
            Infragistics.Win.Appearance appearance48 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool61 = new Infragistics.Win.UltraWinToolbars.ButtonTool("RemoveSubordinateAlarm");
            Infragistics.Win.Appearance appearance49 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool62 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Save");
            Infragistics.Win.Appearance appearance50 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool63 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Close");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool64 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Help");
            Infragistics.Win.Appearance appearance51 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AlarmRelationshipEditor));
            this.AlarmRelationshipEditor_Fill_Panel = new System.Windows.Forms.Panel();
            this.grdAlarms = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.dsAlarms = new Infragistics.Win.UltraWinDataSource.UltraDataSource(this.components);
            this._AlarmRelationshipEditor_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._AlarmRelationshipEditor_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._AlarmRelationshipEditor_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._AlarmRelationshipEditor_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.utbAlarmRelationships = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this.AlarmRelationshipEditor_Fill_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdAlarms)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsAlarms)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.utbAlarmRelationships)).BeginInit();
            this.SuspendLayout();
            // 
            // AlarmRelationshipEditor_Fill_Panel
            // 
            this.AlarmRelationshipEditor_Fill_Panel.Controls.Add(this.grdAlarms);
            this.AlarmRelationshipEditor_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.AlarmRelationshipEditor_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AlarmRelationshipEditor_Fill_Panel.Location = new System.Drawing.Point(0, 28);
            this.AlarmRelationshipEditor_Fill_Panel.Name = "AlarmRelationshipEditor_Fill_Panel";
            this.AlarmRelationshipEditor_Fill_Panel.Size = new System.Drawing.Size(794, 426);
            this.AlarmRelationshipEditor_Fill_Panel.TabIndex = 0;
            // 
            // grdAlarms
            // 
            this.grdAlarms.DataSource = this.dsAlarms;
            appearance28.BackColor = System.Drawing.SystemColors.Window;
            appearance28.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.grdAlarms.DisplayLayout.Appearance = appearance28;
            this.grdAlarms.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            appearance29.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance29.ImageVAlign = Infragistics.Win.VAlign.Middle;
            ultraGridColumn16.CellAppearance = appearance29;
            ultraGridColumn16.Header.Caption = "";
            ultraGridColumn16.Header.VisiblePosition = 0;
            ultraGridColumn16.Width = 24;
            ultraGridColumn8.Header.VisiblePosition = 1;
            ultraGridColumn8.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DropDownList;
            ultraGridColumn8.Width = 120;
            ultraGridColumn9.Header.Caption = "Site";
            ultraGridColumn9.Header.VisiblePosition = 2;
            ultraGridColumn9.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DropDownList;
            ultraGridColumn9.Width = 120;
            ultraGridColumn10.Header.Caption = "Alarm Type";
            ultraGridColumn10.Header.VisiblePosition = 3;
            ultraGridColumn10.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DropDownList;
            ultraGridColumn10.Width = 140;
            ultraGridColumn11.Header.Caption = "Channel";
            ultraGridColumn11.Header.VisiblePosition = 4;
            ultraGridColumn11.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DropDownList;
            ultraGridColumn11.Width = 163;
            ultraGridColumn12.Header.Caption = "Pre-Alarm Window (sec)";
            ultraGridColumn12.Header.VisiblePosition = 5;
            ultraGridColumn12.Width = 80;
            ultraGridColumn13.Header.Caption = "Post-Alarm Window (sec)";
            ultraGridColumn13.Header.VisiblePosition = 6;
            ultraGridColumn13.Width = 80;
            ultraGridColumn18.Header.VisiblePosition = 7;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn16,
            ultraGridColumn8,
            ultraGridColumn9,
            ultraGridColumn10,
            ultraGridColumn11,
            ultraGridColumn12,
            ultraGridColumn13,
            ultraGridColumn18});
            ultraGridBand1.Override.ExpansionIndicator = Infragistics.Win.UltraWinGrid.ShowExpansionIndicator.CheckOnExpand;
            ultraGridBand1.Override.HeaderPlacement = Infragistics.Win.UltraWinGrid.HeaderPlacement.FixedOnTop;
            ultraGridBand2.ColHeadersVisible = false;
            appearance30.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance30.ImageVAlign = Infragistics.Win.VAlign.Middle;
            ultraGridColumn19.CellAppearance = appearance30;
            ultraGridColumn19.Header.VisiblePosition = 0;
            ultraGridColumn19.Width = 24;
            ultraGridColumn20.Header.VisiblePosition = 1;
            ultraGridColumn20.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DropDownList;
            ultraGridColumn20.Width = 120;
            ultraGridColumn21.Header.VisiblePosition = 2;
            ultraGridColumn21.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DropDownList;
            ultraGridColumn21.Width = 120;
            ultraGridColumn22.Header.VisiblePosition = 3;
            ultraGridColumn22.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DropDownList;
            ultraGridColumn22.Width = 140;
            ultraGridColumn23.Header.VisiblePosition = 4;
            ultraGridColumn23.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DropDownList;
            ultraGridColumn23.Width = 163;
            ultraGridColumn24.Header.VisiblePosition = 5;
            ultraGridColumn24.Width = 80;
            ultraGridColumn25.Header.VisiblePosition = 6;
            ultraGridColumn25.Width = 80;
            ultraGridBand2.Columns.AddRange(new object[] {
            ultraGridColumn19,
            ultraGridColumn20,
            ultraGridColumn21,
            ultraGridColumn22,
            ultraGridColumn23,
            ultraGridColumn24,
            ultraGridColumn25});
            ultraGridBand2.Expandable = false;
            ultraGridBand2.Indentation = 0;
            appearance31.BackColor = System.Drawing.SystemColors.Control;
            ultraGridBand2.Override.RowAppearance = appearance31;
            this.grdAlarms.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.grdAlarms.DisplayLayout.BandsSerializer.Add(ultraGridBand2);
            this.grdAlarms.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.grdAlarms.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance32.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance32.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance32.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance32.BorderColor = System.Drawing.SystemColors.Window;
            this.grdAlarms.DisplayLayout.GroupByBox.Appearance = appearance32;
            appearance33.ForeColor = System.Drawing.SystemColors.GrayText;
            this.grdAlarms.DisplayLayout.GroupByBox.BandLabelAppearance = appearance33;
            this.grdAlarms.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.grdAlarms.DisplayLayout.GroupByBox.Hidden = true;
            appearance34.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance34.BackColor2 = System.Drawing.SystemColors.Control;
            appearance34.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance34.ForeColor = System.Drawing.SystemColors.GrayText;
            this.grdAlarms.DisplayLayout.GroupByBox.PromptAppearance = appearance34;
            this.grdAlarms.DisplayLayout.InterBandSpacing = 0;
            this.grdAlarms.DisplayLayout.MaxColScrollRegions = 1;
            this.grdAlarms.DisplayLayout.MaxRowScrollRegions = 1;
            appearance35.BackColor = System.Drawing.SystemColors.Window;
            appearance35.ForeColor = System.Drawing.SystemColors.ControlText;
            this.grdAlarms.DisplayLayout.Override.ActiveCellAppearance = appearance35;
            appearance36.BackColor = System.Drawing.SystemColors.Highlight;
            appearance36.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.grdAlarms.DisplayLayout.Override.ActiveRowAppearance = appearance36;
            this.grdAlarms.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.Yes;
            this.grdAlarms.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.grdAlarms.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.grdAlarms.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.True;
            this.grdAlarms.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.grdAlarms.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.grdAlarms.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.True;
            this.grdAlarms.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.grdAlarms.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance37.BackColor = System.Drawing.SystemColors.Window;
            this.grdAlarms.DisplayLayout.Override.CardAreaAppearance = appearance37;
            appearance38.BorderColor = System.Drawing.Color.Silver;
            appearance38.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.grdAlarms.DisplayLayout.Override.CellAppearance = appearance38;
            this.grdAlarms.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.grdAlarms.DisplayLayout.Override.CellPadding = 0;
            appearance39.BackColor = System.Drawing.SystemColors.Control;
            appearance39.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance39.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance39.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance39.BorderColor = System.Drawing.SystemColors.Window;
            this.grdAlarms.DisplayLayout.Override.GroupByRowAppearance = appearance39;
            appearance40.TextHAlignAsString = "Left";
            this.grdAlarms.DisplayLayout.Override.HeaderAppearance = appearance40;
            appearance41.BackColor = System.Drawing.SystemColors.Window;
            appearance41.BorderColor = System.Drawing.Color.Silver;
            this.grdAlarms.DisplayLayout.Override.RowAppearance = appearance41;
            this.grdAlarms.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
            this.grdAlarms.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this.grdAlarms.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.grdAlarms.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.grdAlarms.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            appearance42.BackColor = System.Drawing.SystemColors.ControlLight;
            this.grdAlarms.DisplayLayout.Override.TemplateAddRowAppearance = appearance42;
            this.grdAlarms.DisplayLayout.Override.WrapHeaderText = Infragistics.Win.DefaultableBoolean.True;
            this.grdAlarms.DisplayLayout.RowConnectorStyle = Infragistics.Win.UltraWinGrid.RowConnectorStyle.None;
            this.grdAlarms.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToLastItem;
            this.grdAlarms.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            valueList13.Key = "AlarmClass";
            valueListItem41.DataValue = 16;
            valueListItem41.DisplayText = "Meter High Critical";
            valueListItem42.DataValue = 17;
            valueListItem42.DisplayText = "Meter High Warning";
            valueListItem43.DataValue = 18;
            valueListItem43.DisplayText = "Meter Low Warning";
            valueListItem44.DataValue = 19;
            valueListItem44.DisplayText = "Meter Low Critical";
            valueListItem45.DataValue = 32;
            valueListItem45.DisplayText = "Status";
            valueList13.ValueListItems.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem41,
            valueListItem42,
            valueListItem43,
            valueListItem44,
            valueListItem45});
            valueList14.Key = "EmptyList";
            valueList15.DisplayStyle = Infragistics.Win.ValueListDisplayStyle.Picture;
            valueList15.Key = "RowType";
            appearance43.Image = global::ValreVex.AutoPilot.Properties.Resources.RootAlarmRow;
            valueListItem46.Appearance = appearance43;
            valueListItem46.DataValue = 0;
            appearance44.Image = global::ValreVex.AutoPilot.Properties.Resources.SubordinateAlarmRow;
            valueListItem47.Appearance = appearance44;
            valueListItem47.DataValue = 1;
            appearance45.Image = global::ValreVex.AutoPilot.Properties.Resources.Error;
            valueListItem48.Appearance = appearance45;
            valueListItem48.DataValue = 2;
            valueList15.ValueListItems.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem46,
            valueListItem47,
            valueListItem48});
            valueList16.Key = "RootDelayWindow";
            valueListItem49.DataValue = 0;
            valueListItem49.DisplayText = "N/A";
            valueList16.ValueListItems.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem49});
            this.grdAlarms.DisplayLayout.ValueLists.AddRange(new Infragistics.Win.ValueList[] {
            valueList13,
            valueList14,
            valueList15,
            valueList16});
            this.grdAlarms.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdAlarms.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grdAlarms.Location = new System.Drawing.Point(0, 0);
            this.grdAlarms.Name = "grdAlarms";
            this.grdAlarms.Size = new System.Drawing.Size(794, 426);
            this.grdAlarms.TabIndex = 0;
            this.grdAlarms.AfterCellUpdate += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.grdAlarms_AfterCellUpdate);
            // 
            // dsAlarms
            // 
            ultraDataColumn113.DataType = typeof(int);
            ultraDataColumn113.DefaultValue = 1;
            ultraDataColumn113.ReadOnly = Infragistics.Win.DefaultableBoolean.True;
            ultraDataColumn115.DataType = typeof(int);
            ultraDataColumn116.DataType = typeof(ushort);
            ultraDataColumn117.DataType = typeof(ushort);
            ultraDataColumn118.DataType = typeof(int);
            ultraDataColumn118.DefaultValue = 10;
            ultraDataColumn119.DataType = typeof(int);
            ultraDataColumn119.DefaultValue = 10;
            ultraDataBand1.Columns.AddRange(new object[] {
            ultraDataColumn113,
            ultraDataColumn114,
            ultraDataColumn115,
            ultraDataColumn116,
            ultraDataColumn117,
            ultraDataColumn118,
            ultraDataColumn119});
            this.dsAlarms.Band.ChildBands.AddRange(new object[] {
            ultraDataBand1});
            ultraDataColumn120.DataType = typeof(int);
            ultraDataColumn120.DefaultValue = 0;
            ultraDataColumn120.ReadOnly = Infragistics.Win.DefaultableBoolean.True;
            ultraDataColumn122.DataType = typeof(int);
            ultraDataColumn123.DataType = typeof(ushort);
            ultraDataColumn124.DataType = typeof(ushort);
            ultraDataColumn125.DataType = typeof(int);
            ultraDataColumn125.DefaultValue = 0;
            ultraDataColumn125.ReadOnly = Infragistics.Win.DefaultableBoolean.True;
            ultraDataColumn126.DataType = typeof(int);
            ultraDataColumn126.DefaultValue = 0;
            ultraDataColumn126.ReadOnly = Infragistics.Win.DefaultableBoolean.True;
            this.dsAlarms.Band.Columns.AddRange(new object[] {
            ultraDataColumn120,
            ultraDataColumn121,
            ultraDataColumn122,
            ultraDataColumn123,
            ultraDataColumn124,
            ultraDataColumn125,
            ultraDataColumn126});
            this.dsAlarms.Band.Key = "RootAlarms";
            // 
            // _AlarmRelationshipEditor_Toolbars_Dock_Area_Left
            // 
            this._AlarmRelationshipEditor_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._AlarmRelationshipEditor_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._AlarmRelationshipEditor_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._AlarmRelationshipEditor_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._AlarmRelationshipEditor_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 28);
            this._AlarmRelationshipEditor_Toolbars_Dock_Area_Left.Name = "_AlarmRelationshipEditor_Toolbars_Dock_Area_Left";
            this._AlarmRelationshipEditor_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 426);
            this._AlarmRelationshipEditor_Toolbars_Dock_Area_Left.ToolbarsManager = this.utbAlarmRelationships;
            // 
            // _AlarmRelationshipEditor_Toolbars_Dock_Area_Right
            // 
            this._AlarmRelationshipEditor_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._AlarmRelationshipEditor_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._AlarmRelationshipEditor_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._AlarmRelationshipEditor_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._AlarmRelationshipEditor_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(794, 28);
            this._AlarmRelationshipEditor_Toolbars_Dock_Area_Right.Name = "_AlarmRelationshipEditor_Toolbars_Dock_Area_Right";
            this._AlarmRelationshipEditor_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 426);
            this._AlarmRelationshipEditor_Toolbars_Dock_Area_Right.ToolbarsManager = this.utbAlarmRelationships;
            // 
            // _AlarmRelationshipEditor_Toolbars_Dock_Area_Top
            // 
            this._AlarmRelationshipEditor_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._AlarmRelationshipEditor_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._AlarmRelationshipEditor_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._AlarmRelationshipEditor_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._AlarmRelationshipEditor_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._AlarmRelationshipEditor_Toolbars_Dock_Area_Top.Name = "_AlarmRelationshipEditor_Toolbars_Dock_Area_Top";
            this._AlarmRelationshipEditor_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(794, 28);
            this._AlarmRelationshipEditor_Toolbars_Dock_Area_Top.ToolbarsManager = this.utbAlarmRelationships;
            // 
            // _AlarmRelationshipEditor_Toolbars_Dock_Area_Bottom
            // 
            this._AlarmRelationshipEditor_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._AlarmRelationshipEditor_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._AlarmRelationshipEditor_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._AlarmRelationshipEditor_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._AlarmRelationshipEditor_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 454);
            this._AlarmRelationshipEditor_Toolbars_Dock_Area_Bottom.Name = "_AlarmRelationshipEditor_Toolbars_Dock_Area_Bottom";
            this._AlarmRelationshipEditor_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(794, 0);
            this._AlarmRelationshipEditor_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.utbAlarmRelationships;
            // 
            // utbAlarmRelationships
            // 
            this.utbAlarmRelationships.DesignerFlags = 1;
            this.utbAlarmRelationships.DockWithinContainer = this;
            this.utbAlarmRelationships.DockWithinContainerBaseType = typeof(System.Windows.Forms.Form);
            this.utbAlarmRelationships.LockToolbars = true;
            this.utbAlarmRelationships.ShowFullMenusDelay = 500;
            this.utbAlarmRelationships.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2007;
            ultraToolbar4.DockedColumn = 0;
            ultraToolbar4.DockedRow = 0;
            buttonTool52.InstanceProps.IsFirstInGroup = true;
            buttonTool56.InstanceProps.IsFirstInGroup = true;
            buttonTool57.InstanceProps.IsFirstInGroup = true;
            ultraToolbar4.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool51,
            buttonTool52,
            buttonTool53,
            buttonTool54,
            buttonTool55,
            buttonTool56,
            buttonTool57});
            ultraToolbar4.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar4.Settings.FillEntireRow = Infragistics.Win.DefaultableBoolean.True;
            ultraToolbar4.Text = "Main";
            this.utbAlarmRelationships.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ultraToolbar4});
            appearance46.Image = global::ValreVex.AutoPilot.Properties.Resources.AddRootAlarm;
            buttonTool58.SharedPropsInternal.AppearancesSmall.Appearance = appearance46;
            buttonTool58.SharedPropsInternal.Caption = "Add Root Alarm";
            appearance47.Image = global::ValreVex.AutoPilot.Properties.Resources.RemoveRootRow;
            buttonTool59.SharedPropsInternal.AppearancesSmall.Appearance = appearance47;
            buttonTool59.SharedPropsInternal.Caption = "Remove Root Alarm";
            appearance48.Image = global::ValreVex.AutoPilot.Properties.Resources.AddSubordinateRow;
            buttonTool60.SharedPropsInternal.AppearancesSmall.Appearance = appearance48;
            buttonTool60.SharedPropsInternal.Caption = "Add Subordinate Alarm";
            appearance49.Image = global::ValreVex.AutoPilot.Properties.Resources.RemoveSubordinateRow;
            buttonTool61.SharedPropsInternal.AppearancesSmall.Appearance = appearance49;
            buttonTool61.SharedPropsInternal.Caption = "Remove Subordinate Alarm";
            appearance50.Image = global::ValreVex.AutoPilot.Properties.Resources.Save;
            buttonTool62.SharedPropsInternal.AppearancesSmall.Appearance = appearance50;
            buttonTool62.SharedPropsInternal.Caption = "Save";
            buttonTool63.SharedPropsInternal.Caption = "Close";
            buttonTool63.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
            appearance51.Image = global::ValreVex.AutoPilot.Properties.Resources.Help;
            buttonTool64.SharedPropsInternal.AppearancesSmall.Appearance = appearance51;
            buttonTool64.SharedPropsInternal.Caption = "&Help";
            buttonTool64.SharedPropsInternal.Category = "Help";
            this.utbAlarmRelationships.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool58,
            buttonTool59,
            buttonTool60,
            buttonTool61,
            buttonTool62,
            buttonTool63,
            buttonTool64});
            this.utbAlarmRelationships.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.utbAlarmRelationships_ToolClick);
            // 
            // AlarmRelationshipEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(794, 454);
            this.Controls.Add(this.AlarmRelationshipEditor_Fill_Panel);
            this.Controls.Add(this._AlarmRelationshipEditor_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._AlarmRelationshipEditor_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._AlarmRelationshipEditor_Toolbars_Dock_Area_Top);
            this.Controls.Add(this._AlarmRelationshipEditor_Toolbars_Dock_Area_Bottom);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "AlarmRelationshipEditor";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Alarm Relationships";
            this.AlarmRelationshipEditor_Fill_Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdAlarms)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsAlarms)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.utbAlarmRelationships)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion

		#endregion	//Component Designer generated code
    }
}
