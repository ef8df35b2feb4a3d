/*
 * Shows a unit's meter, status and command channels in three grids laid out in a three-column
 * table, each grid bound to its own data source. OnLoad adds one row per visible, valid channel,
 * records each channel's row in m_rowMap, subscribes to the channel events and turns on real-time
 * updates. The event handlers never touch the grids; they queue the newest values per channel
 * through UpdateValue under m_updateLock. A 500 ms timer copies the queued values into the rows
 * and then restyles every row through FormatRows. Command buttons call Raise or Lower on the
 * channel object held in the row's hidden Channel column.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.DefaultViews
{
    /// <summary>
    /// The base class supplies MyUnit, Offline, Connected, Settings and ShowWarning, and the
    /// handler hooks overridden below.
    /// </summary>
    public class GridView : DefaultViewBase
    {
        /// <summary>
        /// Owns the three data sources and the timer, because they are constructed with it, so
        /// Dispose releases them through it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel tlpGridView;
        private Infragistics.Win.UltraWinGrid.UltraGrid grdCommands;
        private Infragistics.Win.UltraWinDataSource.UltraDataSource udsCommands;
        private Infragistics.Win.UltraWinGrid.UltraGrid grdStatus;
        private Infragistics.Win.UltraWinDataSource.UltraDataSource udsStatus;
        private Infragistics.Win.UltraWinGrid.UltraGrid grdMeters;
        private Infragistics.Win.UltraWinDataSource.UltraDataSource udsMeters;
        private System.Windows.Forms.Timer tmrUpdater;

        /// <summary>
        /// Keyed by the channel object itself. Only AddRow fills it, during OnLoad, and the timer
        /// and SetSubscriptions read it afterwards.
        /// </summary>
        private Dictionary<IChannel, Infragistics.Win.UltraWinDataSource.UltraDataRow> m_rowMap = new Dictionary<IChannel, Infragistics.Win.UltraWinDataSource.UltraDataRow>();
        /// <summary>
        /// Holds only the latest pending values per channel. Event handlers write here under
        /// m_updateLock, and tmrUpdater_Tick applies them to the grids every 500 ms.
        /// </summary>
        private Dictionary<IChannel, object[]> m_updates = new Dictionary<IChannel, object[]>();
        /// <summary>
        /// The one lock shared by UpdateValue and tmrUpdater_Tick around m_updates.
        /// </summary>
        private Object m_updateLock = new Object();

        /// <summary>
        /// With no unit, OnLoad treats a null MyUnit as not connected and shows the warning outside
        /// the designer.
        /// </summary>
        public GridView()
        {
            InitializeComponent();
        }

        public GridView(IUnit unit)
            : base(unit)
        {
            InitializeComponent();
        }

        protected override void DefaultViewBase_NewStatus(object sender, NewStatusEventArgs e)
        {
            string label = e.CurrentLabel;
            // When offline, the offline text replaces the channel's current label.
            if (!e.Online) label = Offline;
            // The four values follow the status source's Status, AlarmState, Muted and Online
            // columns. AlarmState is cast to int because FormatRows unboxes it as int.
            this.UpdateValue(sender as IChannel, new object[] { label, (int)e.AlarmState, e.IsMuted, e.Online });
        }
        protected override void DefaultViewBase_NewValue(object sender, NewValueEventArgs e)
        {
            IMeterChannel mc = sender as IMeterChannel;
            string s = this.FormatMeterValue(mc);
            string units = mc.Units;
            if (mc != null)
            {
                if (!e.Online)
                {
                    // An offline meter shows the offline text and drops its units so the two don't
                    // read as a value.
                    s = Offline;
                    units = "";
                }
                // Value receives the formatted string here, while OnLoad first stores the raw
                // mc.Value in that column.
                this.UpdateValue(mc, new object[] { mc.Label, s, units, (int)e.AlarmState, e.IsMuted, e.Online });
            }
        }
        protected override void DefaultViewBase_RelayStateChanged(object sender, RelayStateChangedEventArgs e)
        {
            ICommandChannel cc = sender as ICommandChannel;
            if (cc != null)
            {
                string raise = cc.RaiseLabel;
                string lower = cc.LowerLabel;
                if (!e.Online)
                {
                    // Both buttons show the offline text while the channel is offline.
                    raise = Offline;
                    lower = Offline;
                }

                // Lower comes before Raise to match the column order of the command data source.
                this.UpdateValue(cc, new object[] { lower, raise, e.Online });
            }
        }
        
        private string FormatMeterValue(IMeterChannel meter)
        {
            // Builds a fixed-point format from the channel's decimal places. For example, 2 gives
            // "F2", so 3.14159 shows as "3.14".
            return meter.Value.ToString("F" + meter.DecimalPlaces);
        }

        /// <summary>
        /// Builds rows only when the site is Online or Restricted. Any other state, or a null unit,
        /// leaves Connected false.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // If we are connected, get setup!
            if (MyUnit != null
                && (MyUnit.MySite.SiteConnectionState == SiteConnectionState.Online
                || MyUnit.MySite.SiteConnectionState == SiteConnectionState.Restricted))
            {
                // For speed, just suspend layout on the controls being modified.
                grdStatus.SuspendLayout();
                grdMeters.SuspendLayout();
                grdCommands.SuspendLayout();

                this.Connected = true;
                
                IChannel channel;
                // Handlers are attached to every visible channel, even one that IsChannelValid
                // later rejects. Updates for such a channel are queued and then dropped by the
                // timer.
                foreach (IMeterChannel mc in MyUnit.MeterChannels)
                {
                    if (mc.Visible)
                    {
                        channel = mc as IChannel;
                        // Channel numbers are zero-based but shown one-based, so channel 0 appears
                        // as 1.
                        this.AddRow(udsMeters, mc, new object[] { channel.ChannelNumber + 1, mc, mc.Label, mc.Value, mc.Units, (int)mc.AlarmState, IsMuted(mc), channel.Online });
                        mc.NewValue += DefaultViewBase_NewValue;
                    }
                }
                foreach (IStatusChannel sc in MyUnit.StatusChannels)
                {
                    if (sc.Visible)
                    {
                        channel = sc as IChannel;
                        this.AddRow(udsStatus, sc, new object[] { channel.ChannelNumber + 1, sc, sc.CurrentLabel, (int)sc.AlarmState, IsMuted(sc), channel.Online });
                        sc.NewStatus += DefaultViewBase_NewStatus;
                    }
                }
                foreach (ICommandChannel cc in MyUnit.CommandChannels)
                {
                    if (cc.Visible)
                    {
                        channel = cc as IChannel;
                        // A command row starts online only when the site is fully Online, not
                        // Restricted, and the channel itself is online. Later relay events set it
                        // from e.Online alone.
                        bool online = (MyUnit.MySite.SiteConnectionState == SiteConnectionState.Online) && channel.Online;
                        this.AddRow(udsCommands, cc, new object[] { channel.ChannelNumber + 1, cc, cc.LowerLabel, cc.RaiseLabel, online });
                        cc.RelayStateChanged += DefaultViewBase_RelayStateChanged;
                    }

                }

                // Must follow the AddRow loops, because SetSubscriptions walks m_rowMap and would
                // find nothing any earlier.
                this.SetSubscriptions(true);
                // Colours the freshly added rows once, without waiting for the first queued
                // update.
                this.FormatRows();
                
                // Maintenance mode changes the command row colours, so this subscription is
                // unhooked in UnregisterEvents.
                this.MyUnit.MaintenanceModeChanged += unit_MaintenanceModeChanged;

                grdStatus.ResumeLayout();
                grdMeters.ResumeLayout();
                grdCommands.ResumeLayout();


            }
            else
            {
                // Keeps the not-connected warning out of the forms designer.
                if (!this.DesignMode)
                {
                    this.Connected = false;
                    this.ShowWarning("This site is not connected.");
                }
            }

        }

        /// <summary>
        /// A channel that doesn't implement the muting interface counts as not muted.
        /// </summary>
        private static bool IsMuted(object item)
        {
            ISupportsBasicMuting smm = item as ISupportsBasicMuting;
            return ((smm != null) && smm.IsMuted);
        }
        /// <summary>
        /// Virtual, so a derived view can change which channels get rows. The hidden-channel check
        /// uses the zero-based ChannelNumber, not the one-based number shown.
        /// </summary>
        protected virtual bool IsChannelValid(IChannel channel)
        {
            // If the unit supports hidden channels, let's do this!
            ISupportsHiddenChannels shc = MyUnit as ISupportsHiddenChannels;
            // A channel gets a row only if the unit doesn't hide it and its ToString() is
            // non-empty.
            return ((shc == null || !shc.IsChannelHidden(channel.ChannelNumber))
                && !string.IsNullOrEmpty(channel.ToString()));
        }
        /// <summary>
        /// The values array must list every data-source column in order, starting with Number and
        /// Channel.
        /// </summary>
        private void AddRow(Infragistics.Win.UltraWinDataSource.UltraDataSource dataSource, IChannel channel, object[] values)
        {
            if (this.IsChannelValid(channel))
            {
                Infragistics.Win.UltraWinDataSource.UltraDataRow row = dataSource.Rows.Add(values);
                // Dictionary.Add throws if the same channel is added twice, so each channel must
                // appear at most once across the three lists.
                m_rowMap.Add(channel, row);
            }
        }
        /// <summary>
        /// Only queues values; nothing reaches the grid until the next timer tick.
        /// </summary>
        private void UpdateValue(IChannel channel, object[] values)
        {
            lock (m_updateLock)
            {
                // Replaces any pending entry, so bursts of events for one channel between ticks
                // collapse into the newest values.
                if (m_updates.ContainsKey(channel))
                    m_updates.Remove(channel);
                m_updates.Add(channel, values);
            }
        }


        /// <summary>
        /// Walks all channels, visible or not, and also drops the maintenance-mode subscription
        /// made in OnLoad.
        /// </summary>
        protected override void UnregisterEvents()
        {
            // Unhook all events.
            foreach (IMeterChannel meter in MyUnit.MeterChannels)
            {
                meter.NewValue -= DefaultViewBase_NewValue;
            }
            foreach (IStatusChannel status in MyUnit.StatusChannels)
            {
                status.NewStatus -= DefaultViewBase_NewStatus;
            }
            foreach (ICommandChannel command in MyUnit.CommandChannels)
            {
                command.RelayStateChanged -= DefaultViewBase_RelayStateChanged;
            }

            MyUnit.MaintenanceModeChanged -= unit_MaintenanceModeChanged;
        }
        
        

        /// <summary>
        /// Control.ModifierKeys is read when the handler runs, so the key must still be held as the
        /// button click is handled.
        /// </summary>
        private void grdCommands_ClickCellButton(object sender, CellEventArgs e)
        {
            // The check is for exactly Ctrl. Ctrl+Shift or Ctrl+Alt fails it and shows the prompt.
            if (Settings.RequireControlClick && 
                (Control.ModifierKeys != Keys.Control))
            {
                MessageBox.Show("Please hold the Ctrl key to activate this command.", "Ctrl+Click required");
                return;
            }

            
            // The hidden Channel column holds the channel object itself, placed there by AddRow in
            // OnLoad.
            ICommandChannel cc = e.Cell.Row.GetCellValue("Channel") as ICommandChannel;
            // Clicks on any column other than Raise or Lower do nothing.
            switch (e.Cell.Column.Key)
            {
                case "Raise":
                    cc.Raise();
                    break;
                case "Lower":
                    cc.Lower();
                    break;
            }
            
        }

        /// <summary>
        /// A Windows Forms timer ticks on the UI thread, so all grid writes happen there. The lock
        /// guards only against UpdateValue callers.
        /// </summary>
        private void tmrUpdater_Tick(object sender, EventArgs e)
        {
            // The timer can still tick while the control is being torn down, and rows must not be
            // touched then.
            if (this.IsDisposed || this.Disposing) return;

            // Records whether rows changed, so layout resumes and restyling happen only after a
            // tick that applied something.
            bool updated = false;
            lock (m_updateLock)
            {
                if (m_updates.Count > 0)
                {
                    // grdCommands isn't suspended here, though its rows may still receive values
                    // below.
                    this.grdMeters.SuspendLayout();
                    this.grdStatus.SuspendLayout();

                    foreach (var update in m_updates)
                    {
                        // Channels rejected by IsChannelValid have no row, so their updates are
                        // dropped here.
                        if (m_rowMap.ContainsKey(update.Key))
                        {
                            for (int i = 0; i < update.Value.Length; i++)
                            {
                                // Values land from column 2 on, skipping Number (0) and Channel
                                // (1), so each update array must follow the data source's column
                                // order. Meters take six values (Meter through Online), status
                                // four (Status through Online) and commands three (Lower, Raise,
                                // Online).
                                m_rowMap[update.Key][i + 2] = update.Value[i];
                            }
                        }
                    }
                    updated = true;
                    // Cleared inside the lock, so a value queued after the copy loop waits for the
                    // next tick instead of being lost.
                    m_updates.Clear();
                }
            }
            // Formatting runs after the lock is released. FormatRows reads every row, so holding
            // the lock would block event handlers for the whole pass.
            if (updated)
            {
                // Restyles every row of all three grids, not just the rows that changed on this
                // tick.
                this.FormatRows();
                grdMeters.ResumeLayout();
                grdStatus.ResumeLayout();
            }

            
        }

        /// <summary>
        /// This walks m_rowMap, so only channels that received a row get real-time updates switched
        /// on or off.
        /// </summary>
        private void SetSubscriptions(bool enabled)
        {
            // The try wraps the whole loop, so the first failing channel ends the pass. Later
            // channels keep their previous UpdatesEnabled setting, and the exception is swallowed.
            try
            {
                foreach (var pair in m_rowMap)
                {
                    // Channels that don't implement IRealTime are left as they are.
                    IRealTime rt = pair.Key as IRealTime;
                    if (rt != null)
                    {
                        rt.UpdatesEnabled = enabled;
                    }
                }

            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// Running FormatRows again re-reads CommandsAllowed and MaintenanceMode, so command
        /// buttons grey or ungrey without waiting for a channel update.
        /// </summary>
        protected override void ToggleCommands()
        {
            this.FormatRows();
        }

        private void FormatRows()
        {
            // Alarm-state values are integers and each grid uses its own sets. For meters, 2 and 3
            // show as warning and 1 and 4 as critical. For status, 1 is warning and 2 is critical.
            FormatRows(this.grdMeters, new int[] { 3, 2 }, new int[] { 4, 1 }, "AlarmState", "Muted", "Online");
            FormatRows(this.grdStatus, new int[] { 1 }, new int[] { 2 }, "AlarmState", "Muted", "Online");
            this.FormatCommandRows(this.grdCommands, "Online");
        }
        /// <summary>
        /// Command rows never get alarm colours; the background is always reset to the window
        /// colour, and only the text and button colour change.
        /// </summary>
        private void FormatCommandRows(UltraGrid grid, string onlineKey)
        {
            foreach (UltraGridRow row in grid.Rows)
            {
                // Unboxes as bool, so every command row must hold a bool Online, as AddRow and
                // RelayStateChanged supply.
                bool online = (bool)row.GetCellValue(onlineKey);

                Color backColor = SystemColors.Window;
                Color foreColor = SystemColors.WindowText;
                
                // Buttons are greyed when the channel is offline, the unit disallows commands, or
                // the unit is in maintenance mode.
                if (!online 
                    || !this.MyUnit.CommandsAllowed
                    || this.MyUnit.MaintenanceMode)
                    foreColor = Color.Gray;

                row.Appearance.BackColor = backColor;
                row.Appearance.ForeColor = foreColor;
                row.Cells["Lower"].ButtonAppearance.ForeColor = foreColor;
                row.Cells["Raise"].ButtonAppearance.ForeColor = foreColor;

            }
        }
        /// <summary>
        /// Alarm values are matched with Contains. A value in neither list, such as 0 (the
        /// AlarmState default), leaves the row in plain window colours. For example, an online,
        /// unmuted meter with AlarmState 4 is in the critical list, so it gets white text on
        /// translucent red.
        /// </summary>
        private static void FormatRows(UltraGrid grid, IList<int> warning, IList<int> critical, string alarmStateKey, string muteKey, string onlineKey)
        {
            foreach (UltraGridRow row in grid.Rows)
            {
                // These unboxing casts need every row to hold an int AlarmState and bool Muted and
                // Online. AddRow and UpdateValue always supply them.
                int alarmState = (int)row.GetCellValue(alarmStateKey);
                bool mute = (bool)row.GetCellValue(muteKey);
                bool online = (bool)row.GetCellValue(onlineKey);

                Color backColor = SystemColors.Window;
                Color foreColor = SystemColors.WindowText;
                DefaultableBoolean italics = DefaultableBoolean.False;

                // The order sets precedence: offline beats muted, muted beats critical, critical
                // beats warning. For example, a muted row in a critical state is shown grey and
                // italic, not red.
                if (!online)
                    foreColor = Color.Gray;
                else if (mute)
                {
                    foreColor = Color.Gray;
                    italics = DefaultableBoolean.True;
                }
                else if (critical.Contains(alarmState))
                {
                    foreColor = Color.White;
                    // Alpha 160 of 255 makes the red partly translucent. The warning yellow below
                    // uses 64, so it is fainter.
                    backColor = Color.FromArgb(160, Color.Red);
                }
                else if (warning.Contains(alarmState))
                {
                    foreColor = Color.Black;
                    backColor = Color.FromArgb(64, Color.Yellow);
                }

                row.Appearance.BackColor = backColor;
                row.Appearance.ForeColor = foreColor;
                // Every style property is written on each pass, so a row that leaves the muted or
                // alarm state returns to plain text and background.
                row.Appearance.FontData.Italic = italics;

            }

        }



        /// <summary>
        /// SetSubscriptions and the Tick unhook run whatever the value of disposing, before any
        /// components are released.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Real-time updates are switched off first so channels stop producing values for a
            // view that is going away.
            this.SetSubscriptions(false);

            // Unhooking the tick handler keeps a pending tick from reaching grids that are being
            // disposed.
            tmrUpdater.Tick -= tmrUpdater_Tick;


            // tlpGridView isn't registered in components, so it is disposed by hand. The data
            // sources and timer go with components.
            if (disposing && (components != null))
            {
                tlpGridView.Dispose();
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each grid's band and its data source declare the same column keys. The data source
        /// column order fixes the indices that tmrUpdater_Tick writes from 2 on. The timer is
        /// enabled here at 500 ms, so ticks start before OnLoad and find m_updates empty until rows
        /// exist. Grids are read-only, and the Channel, AlarmState, Muted and Online columns are
        /// hidden, so the Online flag is visible only through row colour.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Band 0", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Number");
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Channel");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Lower");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Raise");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Online");
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueList valueList1 = new Infragistics.Win.ValueList(5366797);
            Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GridView));
            Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem valueListItem3 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn1 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Number");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn2 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Channel");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn3 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Lower");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn4 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Raise");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn5 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Online");
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand2 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Band 0", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn6 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Number");
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn7 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Channel");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn8 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Status");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn9 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("AlarmState");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn10 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Muted");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn11 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Online");
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueList valueList2 = new Infragistics.Win.ValueList(5366797);
            Infragistics.Win.ValueListItem valueListItem4 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem valueListItem5 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem valueListItem6 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn6 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Number");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn7 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Channel");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn8 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Status");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn9 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("AlarmState");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn10 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Muted");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn11 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Online");
            Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand3 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Band 0", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn12 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Number");
            Infragistics.Win.Appearance appearance30 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn13 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Channel");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn14 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Meter");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn15 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Value");
            Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn16 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Units");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn17 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("AlarmState");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn18 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Muted");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn19 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Online");
            Infragistics.Win.Appearance appearance32 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance33 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance34 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance35 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance36 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance37 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance38 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance39 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance40 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueList valueList3 = new Infragistics.Win.ValueList(5366797);
            Infragistics.Win.ValueListItem valueListItem7 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance41 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem valueListItem8 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance42 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem valueListItem9 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance43 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn12 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Number");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn13 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Channel");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn14 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Meter");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn15 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Value");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn16 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Units");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn17 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("AlarmState");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn18 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Muted");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn19 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Online");
            this.tlpGridView = new System.Windows.Forms.TableLayoutPanel();
            this.grdCommands = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.udsCommands = new Infragistics.Win.UltraWinDataSource.UltraDataSource(this.components);
            this.grdStatus = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.udsStatus = new Infragistics.Win.UltraWinDataSource.UltraDataSource(this.components);
            this.grdMeters = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.udsMeters = new Infragistics.Win.UltraWinDataSource.UltraDataSource(this.components);
            this.tmrUpdater = new System.Windows.Forms.Timer(this.components);
            this.tlpGridView.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdCommands)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udsCommands)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdStatus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udsStatus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdMeters)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udsMeters)).BeginInit();
            this.SuspendLayout();
            // 
            // tlpGridView
            // 
            this.tlpGridView.ColumnCount = 3;
            this.tlpGridView.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tlpGridView.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tlpGridView.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tlpGridView.Controls.Add(this.grdCommands, 0, 0);
            this.tlpGridView.Controls.Add(this.grdStatus, 0, 0);
            this.tlpGridView.Controls.Add(this.grdMeters, 0, 0);
            this.tlpGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpGridView.Location = new System.Drawing.Point(0, 0);
            this.tlpGridView.Name = "tlpGridView";
            this.tlpGridView.RowCount = 1;
            this.tlpGridView.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpGridView.Size = new System.Drawing.Size(694, 385);
            this.tlpGridView.TabIndex = 0;
            // 
            // grdCommands
            // 
            this.grdCommands.DataSource = this.udsCommands;
            appearance1.BackColor = System.Drawing.SystemColors.Window;
            appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.grdCommands.DisplayLayout.Appearance = appearance1;
            this.grdCommands.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            ultraGridColumn1.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            appearance2.TextHAlignAsString = "Right";
            ultraGridColumn1.CellAppearance = appearance2;
            ultraGridColumn1.Header.Caption = "#";
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn1.MaxWidth = 32;
            ultraGridColumn1.MinWidth = 32;
            ultraGridColumn1.Width = 32;
            ultraGridColumn2.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            ultraGridColumn2.Header.VisiblePosition = 3;
            ultraGridColumn2.Hidden = true;
            ultraGridColumn3.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            ultraGridColumn3.ButtonDisplayStyle = Infragistics.Win.UltraWinGrid.ButtonDisplayStyle.Always;
            ultraGridColumn3.Header.VisiblePosition = 1;
            ultraGridColumn3.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.Button;
            ultraGridColumn3.Width = 78;
            ultraGridColumn4.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            ultraGridColumn4.ButtonDisplayStyle = Infragistics.Win.UltraWinGrid.ButtonDisplayStyle.Always;
            ultraGridColumn4.Header.VisiblePosition = 2;
            ultraGridColumn4.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.Button;
            ultraGridColumn4.Width = 120;
            ultraGridColumn5.Header.VisiblePosition = 4;
            ultraGridColumn5.Hidden = true;
            ultraGridColumn5.Width = 66;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2,
            ultraGridColumn3,
            ultraGridColumn4,
            ultraGridColumn5});
            this.grdCommands.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.grdCommands.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.grdCommands.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance3.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance3.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance3.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance3.BorderColor = System.Drawing.SystemColors.Window;
            this.grdCommands.DisplayLayout.GroupByBox.Appearance = appearance3;
            appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
            this.grdCommands.DisplayLayout.GroupByBox.BandLabelAppearance = appearance4;
            this.grdCommands.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance5.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance5.BackColor2 = System.Drawing.SystemColors.Control;
            appearance5.BackGradientStyle = Infragistics.Win.GradientStyle.Elliptical;
            appearance5.ForeColor = System.Drawing.SystemColors.GrayText;
            this.grdCommands.DisplayLayout.GroupByBox.PromptAppearance = appearance5;
            this.grdCommands.DisplayLayout.MaxColScrollRegions = 1;
            this.grdCommands.DisplayLayout.MaxRowScrollRegions = 1;
            this.grdCommands.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.grdCommands.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.grdCommands.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.grdCommands.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.grdCommands.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance6.BackColor = System.Drawing.SystemColors.Window;
            this.grdCommands.DisplayLayout.Override.CardAreaAppearance = appearance6;
            appearance7.BorderColor = System.Drawing.Color.Silver;
            appearance7.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.grdCommands.DisplayLayout.Override.CellAppearance = appearance7;
            this.grdCommands.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.grdCommands.DisplayLayout.Override.CellPadding = 0;
            this.grdCommands.DisplayLayout.Override.ColumnAutoSizeMode = Infragistics.Win.UltraWinGrid.ColumnAutoSizeMode.AllRowsInBand;
            appearance8.BackColor = System.Drawing.SystemColors.Control;
            appearance8.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance8.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance8.BackGradientStyle = Infragistics.Win.GradientStyle.Elliptical;
            appearance8.BorderColor = System.Drawing.SystemColors.Window;
            this.grdCommands.DisplayLayout.Override.GroupByRowAppearance = appearance8;
            appearance9.TextHAlignAsString = "Left";
            this.grdCommands.DisplayLayout.Override.HeaderAppearance = appearance9;
            this.grdCommands.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            appearance10.BackColor = System.Drawing.SystemColors.Window;
            appearance10.BorderColor = System.Drawing.Color.Silver;
            this.grdCommands.DisplayLayout.Override.RowAppearance = appearance10;
            this.grdCommands.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.grdCommands.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.grdCommands.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.grdCommands.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.None;
            appearance11.BackColor = System.Drawing.SystemColors.ControlLight;
            this.grdCommands.DisplayLayout.Override.TemplateAddRowAppearance = appearance11;
            this.grdCommands.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.grdCommands.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.grdCommands.DisplayLayout.TabNavigation = Infragistics.Win.UltraWinGrid.TabNavigation.NextControl;
            valueList1.Key = "EventTypes";
            appearance12.Image = resources.GetObject("appearance12.Image");
            valueListItem1.Appearance = appearance12;
            valueListItem1.DataValue = 4;
            valueListItem1.DisplayText = "Information";
            appearance13.Image = resources.GetObject("appearance13.Image");
            valueListItem2.Appearance = appearance13;
            valueListItem2.DataValue = 2;
            valueListItem2.DisplayText = "Warning";
            appearance14.Image = resources.GetObject("appearance14.Image");
            valueListItem3.Appearance = appearance14;
            valueListItem3.DataValue = 1;
            valueListItem3.DisplayText = "Error";
            valueList1.ValueListItems.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2,
            valueListItem3});
            this.grdCommands.DisplayLayout.ValueLists.AddRange(new Infragistics.Win.ValueList[] {
            valueList1});
            this.grdCommands.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            this.grdCommands.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdCommands.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grdCommands.Location = new System.Drawing.Point(462, 0);
            this.grdCommands.Margin = new System.Windows.Forms.Padding(0);
            this.grdCommands.Name = "grdCommands";
            this.grdCommands.Size = new System.Drawing.Size(232, 385);
            this.grdCommands.TabIndex = 4;
            this.grdCommands.Text = "ultraGrid1";
            this.grdCommands.ClickCellButton += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.grdCommands_ClickCellButton);
            // 
            // udsCommands
            // 
            ultraDataColumn1.DataType = typeof(int);
            ultraDataColumn1.ReadOnly = Infragistics.Win.DefaultableBoolean.True;
            ultraDataColumn2.DataType = typeof(object);
            ultraDataColumn3.ReadOnly = Infragistics.Win.DefaultableBoolean.True;
            ultraDataColumn4.ReadOnly = Infragistics.Win.DefaultableBoolean.True;
            ultraDataColumn5.DataType = typeof(bool);
            this.udsCommands.Band.Columns.AddRange(new object[] {
            ultraDataColumn1,
            ultraDataColumn2,
            ultraDataColumn3,
            ultraDataColumn4,
            ultraDataColumn5});
            // 
            // grdStatus
            // 
            this.grdStatus.DataSource = this.udsStatus;
            appearance15.BackColor = System.Drawing.SystemColors.Window;
            appearance15.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.grdStatus.DisplayLayout.Appearance = appearance15;
            this.grdStatus.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            ultraGridColumn6.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            appearance16.TextHAlignAsString = "Right";
            ultraGridColumn6.CellAppearance = appearance16;
            ultraGridColumn6.Header.Caption = "#";
            ultraGridColumn6.Header.VisiblePosition = 0;
            ultraGridColumn6.MaxWidth = 32;
            ultraGridColumn6.MinWidth = 32;
            ultraGridColumn6.Width = 32;
            ultraGridColumn7.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            ultraGridColumn7.Header.VisiblePosition = 2;
            ultraGridColumn7.Hidden = true;
            ultraGridColumn7.Width = 65;
            ultraGridColumn8.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            ultraGridColumn8.Header.VisiblePosition = 1;
            ultraGridColumn8.Width = 197;
            ultraGridColumn9.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            ultraGridColumn9.Header.VisiblePosition = 3;
            ultraGridColumn9.Hidden = true;
            ultraGridColumn9.Width = 66;
            ultraGridColumn10.Header.VisiblePosition = 4;
            ultraGridColumn10.Hidden = true;
            ultraGridColumn10.Width = 66;
            ultraGridColumn11.Header.VisiblePosition = 5;
            ultraGridColumn11.Hidden = true;
            ultraGridColumn11.Width = 67;
            ultraGridBand2.Columns.AddRange(new object[] {
            ultraGridColumn6,
            ultraGridColumn7,
            ultraGridColumn8,
            ultraGridColumn9,
            ultraGridColumn10,
            ultraGridColumn11});
            this.grdStatus.DisplayLayout.BandsSerializer.Add(ultraGridBand2);
            this.grdStatus.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.grdStatus.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance17.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance17.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance17.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance17.BorderColor = System.Drawing.SystemColors.Window;
            this.grdStatus.DisplayLayout.GroupByBox.Appearance = appearance17;
            appearance18.ForeColor = System.Drawing.SystemColors.GrayText;
            this.grdStatus.DisplayLayout.GroupByBox.BandLabelAppearance = appearance18;
            this.grdStatus.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance19.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance19.BackColor2 = System.Drawing.SystemColors.Control;
            appearance19.BackGradientStyle = Infragistics.Win.GradientStyle.Elliptical;
            appearance19.ForeColor = System.Drawing.SystemColors.GrayText;
            this.grdStatus.DisplayLayout.GroupByBox.PromptAppearance = appearance19;
            this.grdStatus.DisplayLayout.MaxColScrollRegions = 1;
            this.grdStatus.DisplayLayout.MaxRowScrollRegions = 1;
            this.grdStatus.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.grdStatus.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.grdStatus.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.grdStatus.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.grdStatus.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance20.BackColor = System.Drawing.SystemColors.Window;
            this.grdStatus.DisplayLayout.Override.CardAreaAppearance = appearance20;
            appearance21.BorderColor = System.Drawing.Color.Silver;
            appearance21.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.grdStatus.DisplayLayout.Override.CellAppearance = appearance21;
            this.grdStatus.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.grdStatus.DisplayLayout.Override.CellPadding = 0;
            this.grdStatus.DisplayLayout.Override.ColumnAutoSizeMode = Infragistics.Win.UltraWinGrid.ColumnAutoSizeMode.AllRowsInBand;
            appearance22.BackColor = System.Drawing.SystemColors.Control;
            appearance22.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance22.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance22.BackGradientStyle = Infragistics.Win.GradientStyle.Elliptical;
            appearance22.BorderColor = System.Drawing.SystemColors.Window;
            this.grdStatus.DisplayLayout.Override.GroupByRowAppearance = appearance22;
            appearance23.TextHAlignAsString = "Left";
            this.grdStatus.DisplayLayout.Override.HeaderAppearance = appearance23;
            this.grdStatus.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            appearance24.BackColor = System.Drawing.SystemColors.Window;
            appearance24.BorderColor = System.Drawing.Color.Silver;
            this.grdStatus.DisplayLayout.Override.RowAppearance = appearance24;
            this.grdStatus.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.grdStatus.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.grdStatus.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.grdStatus.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.None;
            appearance25.BackColor = System.Drawing.SystemColors.ControlLight;
            this.grdStatus.DisplayLayout.Override.TemplateAddRowAppearance = appearance25;
            this.grdStatus.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.grdStatus.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.grdStatus.DisplayLayout.TabNavigation = Infragistics.Win.UltraWinGrid.TabNavigation.NextControl;
            valueList2.Key = "EventTypes";
            appearance26.Image = resources.GetObject("appearance26.Image");
            valueListItem4.Appearance = appearance26;
            valueListItem4.DataValue = 4;
            valueListItem4.DisplayText = "Information";
            appearance27.Image = resources.GetObject("appearance27.Image");
            valueListItem5.Appearance = appearance27;
            valueListItem5.DataValue = 2;
            valueListItem5.DisplayText = "Warning";
            appearance28.Image = resources.GetObject("appearance28.Image");
            valueListItem6.Appearance = appearance28;
            valueListItem6.DataValue = 1;
            valueListItem6.DisplayText = "Error";
            valueList2.ValueListItems.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem4,
            valueListItem5,
            valueListItem6});
            this.grdStatus.DisplayLayout.ValueLists.AddRange(new Infragistics.Win.ValueList[] {
            valueList2});
            this.grdStatus.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            this.grdStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grdStatus.Location = new System.Drawing.Point(231, 0);
            this.grdStatus.Margin = new System.Windows.Forms.Padding(0);
            this.grdStatus.Name = "grdStatus";
            this.grdStatus.Size = new System.Drawing.Size(231, 385);
            this.grdStatus.TabIndex = 3;
            this.grdStatus.Text = "ultraGrid1";
            // 
            // udsStatus
            // 
            ultraDataColumn6.DataType = typeof(int);
            ultraDataColumn6.ReadOnly = Infragistics.Win.DefaultableBoolean.True;
            ultraDataColumn7.DataType = typeof(object);
            ultraDataColumn7.ReadOnly = Infragistics.Win.DefaultableBoolean.True;
            ultraDataColumn8.ReadOnly = Infragistics.Win.DefaultableBoolean.True;
            ultraDataColumn9.DataType = typeof(int);
            ultraDataColumn9.DefaultValue = 0;
            ultraDataColumn10.DataType = typeof(bool);
            ultraDataColumn11.DataType = typeof(bool);
            this.udsStatus.Band.Columns.AddRange(new object[] {
            ultraDataColumn6,
            ultraDataColumn7,
            ultraDataColumn8,
            ultraDataColumn9,
            ultraDataColumn10,
            ultraDataColumn11});
            // 
            // grdMeters
            // 
            this.grdMeters.DataSource = this.udsMeters;
            appearance29.BackColor = System.Drawing.SystemColors.Window;
            appearance29.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.grdMeters.DisplayLayout.Appearance = appearance29;
            this.grdMeters.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            ultraGridColumn12.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            appearance30.TextHAlignAsString = "Right";
            ultraGridColumn12.CellAppearance = appearance30;
            ultraGridColumn12.Header.Caption = "#";
            ultraGridColumn12.Header.VisiblePosition = 0;
            ultraGridColumn12.MaxWidth = 32;
            ultraGridColumn12.MinWidth = 32;
            ultraGridColumn12.Width = 32;
            ultraGridColumn13.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            ultraGridColumn13.Header.VisiblePosition = 4;
            ultraGridColumn13.Hidden = true;
            ultraGridColumn13.Width = 48;
            ultraGridColumn14.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            ultraGridColumn14.Header.VisiblePosition = 1;
            ultraGridColumn14.Width = 101;
            ultraGridColumn15.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            appearance31.TextHAlignAsString = "Right";
            ultraGridColumn15.CellAppearance = appearance31;
            ultraGridColumn15.Header.VisiblePosition = 2;
            ultraGridColumn15.MaxWidth = 48;
            ultraGridColumn15.MinWidth = 48;
            ultraGridColumn15.Width = 48;
            ultraGridColumn16.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            ultraGridColumn16.Header.VisiblePosition = 3;
            ultraGridColumn16.MaxWidth = 48;
            ultraGridColumn16.MinWidth = 48;
            ultraGridColumn16.Width = 48;
            ultraGridColumn17.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            ultraGridColumn17.Header.VisiblePosition = 5;
            ultraGridColumn17.Hidden = true;
            ultraGridColumn17.Width = 50;
            ultraGridColumn18.Header.VisiblePosition = 6;
            ultraGridColumn18.Hidden = true;
            ultraGridColumn18.Width = 50;
            ultraGridColumn19.Header.VisiblePosition = 7;
            ultraGridColumn19.Hidden = true;
            ultraGridColumn19.Width = 52;
            ultraGridBand3.Columns.AddRange(new object[] {
            ultraGridColumn12,
            ultraGridColumn13,
            ultraGridColumn14,
            ultraGridColumn15,
            ultraGridColumn16,
            ultraGridColumn17,
            ultraGridColumn18,
            ultraGridColumn19});
            this.grdMeters.DisplayLayout.BandsSerializer.Add(ultraGridBand3);
            this.grdMeters.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.grdMeters.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance32.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance32.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance32.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance32.BorderColor = System.Drawing.SystemColors.Window;
            this.grdMeters.DisplayLayout.GroupByBox.Appearance = appearance32;
            appearance33.ForeColor = System.Drawing.SystemColors.GrayText;
            this.grdMeters.DisplayLayout.GroupByBox.BandLabelAppearance = appearance33;
            this.grdMeters.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance34.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance34.BackColor2 = System.Drawing.SystemColors.Control;
            appearance34.BackGradientStyle = Infragistics.Win.GradientStyle.Elliptical;
            appearance34.ForeColor = System.Drawing.SystemColors.GrayText;
            this.grdMeters.DisplayLayout.GroupByBox.PromptAppearance = appearance34;
            this.grdMeters.DisplayLayout.MaxColScrollRegions = 1;
            this.grdMeters.DisplayLayout.MaxRowScrollRegions = 1;
            this.grdMeters.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.grdMeters.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.grdMeters.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.grdMeters.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.grdMeters.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance35.BackColor = System.Drawing.SystemColors.Window;
            this.grdMeters.DisplayLayout.Override.CardAreaAppearance = appearance35;
            appearance36.BorderColor = System.Drawing.Color.Silver;
            appearance36.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.grdMeters.DisplayLayout.Override.CellAppearance = appearance36;
            this.grdMeters.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.grdMeters.DisplayLayout.Override.CellPadding = 0;
            this.grdMeters.DisplayLayout.Override.ColumnAutoSizeMode = Infragistics.Win.UltraWinGrid.ColumnAutoSizeMode.AllRowsInBand;
            appearance37.BackColor = System.Drawing.SystemColors.Control;
            appearance37.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance37.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance37.BackGradientStyle = Infragistics.Win.GradientStyle.Elliptical;
            appearance37.BorderColor = System.Drawing.SystemColors.Window;
            this.grdMeters.DisplayLayout.Override.GroupByRowAppearance = appearance37;
            appearance38.TextHAlignAsString = "Left";
            this.grdMeters.DisplayLayout.Override.HeaderAppearance = appearance38;
            this.grdMeters.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            appearance39.BackColor = System.Drawing.SystemColors.Window;
            appearance39.BorderColor = System.Drawing.Color.Silver;
            this.grdMeters.DisplayLayout.Override.RowAppearance = appearance39;
            this.grdMeters.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.grdMeters.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.grdMeters.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.grdMeters.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.None;
            appearance40.BackColor = System.Drawing.SystemColors.ControlLight;
            this.grdMeters.DisplayLayout.Override.TemplateAddRowAppearance = appearance40;
            this.grdMeters.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.grdMeters.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.grdMeters.DisplayLayout.TabNavigation = Infragistics.Win.UltraWinGrid.TabNavigation.NextControl;
            valueList3.Key = "EventTypes";
            appearance41.Image = resources.GetObject("appearance41.Image");
            valueListItem7.Appearance = appearance41;
            valueListItem7.DataValue = 4;
            valueListItem7.DisplayText = "Information";
            appearance42.Image = resources.GetObject("appearance42.Image");
            valueListItem8.Appearance = appearance42;
            valueListItem8.DataValue = 2;
            valueListItem8.DisplayText = "Warning";
            appearance43.Image = resources.GetObject("appearance43.Image");
            valueListItem9.Appearance = appearance43;
            valueListItem9.DataValue = 1;
            valueListItem9.DisplayText = "Error";
            valueList3.ValueListItems.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem7,
            valueListItem8,
            valueListItem9});
            this.grdMeters.DisplayLayout.ValueLists.AddRange(new Infragistics.Win.ValueList[] {
            valueList3});
            this.grdMeters.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            this.grdMeters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdMeters.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grdMeters.Location = new System.Drawing.Point(0, 0);
            this.grdMeters.Margin = new System.Windows.Forms.Padding(0);
            this.grdMeters.Name = "grdMeters";
            this.grdMeters.Size = new System.Drawing.Size(231, 385);
            this.grdMeters.TabIndex = 2;
            this.grdMeters.Text = "ultraGrid1";
            // 
            // udsMeters
            // 
            ultraDataColumn12.DataType = typeof(int);
            ultraDataColumn12.ReadOnly = Infragistics.Win.DefaultableBoolean.True;
            ultraDataColumn13.DataType = typeof(object);
            ultraDataColumn13.ReadOnly = Infragistics.Win.DefaultableBoolean.True;
            ultraDataColumn14.ReadOnly = Infragistics.Win.DefaultableBoolean.True;
            ultraDataColumn15.ReadOnly = Infragistics.Win.DefaultableBoolean.True;
            ultraDataColumn16.ReadOnly = Infragistics.Win.DefaultableBoolean.True;
            ultraDataColumn17.DataType = typeof(int);
            ultraDataColumn17.DefaultValue = 0;
            ultraDataColumn18.DataType = typeof(bool);
            ultraDataColumn19.DataType = typeof(bool);
            this.udsMeters.Band.Columns.AddRange(new object[] {
            ultraDataColumn12,
            ultraDataColumn13,
            ultraDataColumn14,
            ultraDataColumn15,
            ultraDataColumn16,
            ultraDataColumn17,
            ultraDataColumn18,
            ultraDataColumn19});
            // 
            // tmrUpdater
            // 
            this.tmrUpdater.Enabled = true;
            this.tmrUpdater.Interval = 500;
            this.tmrUpdater.Tick += new System.EventHandler(this.tmrUpdater_Tick);
            // 
            // GridView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tlpGridView);
            this.Name = "GridView";
            this.Size = new System.Drawing.Size(694, 385);
            this.tlpGridView.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdCommands)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udsCommands)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdStatus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udsStatus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdMeters)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udsMeters)).EndInit();
            this.ResumeLayout(false);

        }

    }
}
