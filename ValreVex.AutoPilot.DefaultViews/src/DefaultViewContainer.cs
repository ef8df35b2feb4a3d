/*
 * Hosts one view for a unit in the fill panel and rebuilds it whenever the unit, bank, display
 * mode, site connection state, site configuration or two settings events change, while a toolbar
 * selects display mode and channel bank and, in log mode, filters the log viewer. Toolbar, site
 * and settings events all funnel into SetUnit, which asks DefaultViewFactory for a new view and
 * hands it to SetDefaultView; that method disposes the old view, moves the site subscriptions to
 * the new one and refreshes the bank selector. The display mode and log filter choices persist in
 * application settings, loaded in the constructor and saved as they change. Handlers that can be
 * raised off the UI thread re-post themselves with BeginInvoke.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using ValreVex.RemoteControls.ObjectModel;
using Infragistics.Win.UltraWinToolbars;
using ValreVex.AutoPilot.DefaultViews.LogViewer;
using ValreVex.RemoteControls.Gsc;

namespace ValreVex.AutoPilot.DefaultViews
{
    public partial class DefaultViewContainer : UserControl
    {
        /// <summary>
        /// The current view as IMultiBankView, or null; its Bank is reused when the view is
        /// rebuilt, with 0 used otherwise.
        /// </summary>
        private IMultiBankView m_bankView;
        /// <summary>
        /// The hosted view, replaced only through SetDefaultView.
        /// </summary>
        private ViewBase m_view;

        /// <summary>
        /// The current view as LogViewerGrid, or null; the log filter tools affect the grid only
        /// when it is set.
        /// </summary>
        private LogViewerGrid m_logViewer;


        /// <summary>
        /// The mode passed to the factory, changed only in SetViewMode once the DisplayMode combo
        /// already shows it.
        /// </summary>
        public DefaultViewMode ViewMode { get; private set; }
        /// <summary>
        /// Reads through m_view, so it is usable only after a view has been set.
        /// </summary>
        public IUnit MyUnit
        {
            get { return m_view.MyUnit; }
        }


        #region Constructors

        public DefaultViewContainer()
        {
            // Must run before LoadLogViewerSettings, which writes into the designer-created filter
            // controls.
            InitializeComponent();

            // Check that we have the latest user settings
            if (!Properties.Settings.Default.Upgraded)
            {
                // Upgrade pulls values from an earlier version's user settings; saving Upgraded as
                // true keeps this from repeating on later starts.
                Properties.Settings.Default.Upgrade();
                Properties.Settings.Default.Upgraded = true;
                Properties.Settings.Default.Save();
            }


            // The mode is stored as a number and cast through int to the enum.
            ViewMode = (DefaultViewMode) (int) Properties.Settings.Default.ViewMode;
            LoadLogViewerSettings();

            // These handlers outlive any single view and are removed in UnsubscribeEvents.
            Settings.NumberGscTopToBottomChanged += Settings_ReloadDefaultView;
            Setting.GscCommandAisRaiseChanged += Settings_ReloadDefaultView;
        }

        #endregion

        #region Overrides

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Here ViewMode already equals the argument, so if the combo is still empty
            // SetViewMode only fills it and returns; no view is built on load.
            SetViewMode(ViewMode);
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Throws on null, detaches and disposes the previous view, then installs the new one and
        /// subscribes to its site.
        /// </summary>
        protected void SetDefaultView(ViewBase view)
        {
            if (view == null)
                throw new ArgumentNullException("view");

            // Takes the old view out of the panel before it is disposed below.
            DefaultViewContainer_Fill_Panel.Controls.Clear();

            if (m_view != null)
            {
                m_view.MyUnit.MySite.ConnectionStateChanged -= MySite_ConnectionStateChanged;
                m_view.MyUnit.MySite.ConfigurationChanged -= MySite_ConfigurationChanged;
                m_view.Dispose();
                m_view = null;
            }

            m_view = view;
            m_bankView = view as IMultiBankView;
            m_logViewer = view as LogViewerGrid;

            // Reads m_bankView and m_view, so it must follow their assignment.
            ToggleBankSelector();

            view.Dock = DockStyle.Fill;
            DefaultViewContainer_Fill_Panel.Controls.Add(view);

            // The site handlers are attached only when the view has a unit.
            if (view != null && view.MyUnit != null)
            {
                view.MyUnit.MySite.ConnectionStateChanged += MySite_ConnectionStateChanged;
                view.MyUnit.MySite.ConfigurationChanged += MySite_ConfigurationChanged;
            }
        }

        private void MySite_ConfigurationChanged(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler(MySite_ConfigurationChanged), sender, e);
                return;
            }

            // Rebuilds for the same unit and current bank, then redraws the bank selector for the
            // new configuration.
            SetUnit(MyUnit, m_bankView == null ? 0 : m_bankView.Bank);
            ToggleBankSelector();
        }

        private delegate void SetUnitHandler(IUnit unit, int bank);
        /// <summary>
        /// Marshals to the UI thread, then builds a view for the unit, bank and current ViewMode.
        /// </summary>
        public void SetUnit(IUnit unit, int bank)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new SetUnitHandler(SetUnit), unit, bank);
                return;
            }

            SetDefaultView(DefaultViewFactory.CreateDefaultView(unit, bank, ViewMode));
        }

        public void SetUnit(IUnit unit)
        {
            // Starts at bank 0.
            SetUnit(unit, 0);
        }



        public void SetViewMode(DefaultViewMode mode)
        {
           

            // Make sure our log viewer buttons are visible when we're in log viewer mode
            bool logVisible = (mode == DefaultViewMode.Log);
            utbDefaultView.Tools["DateRange"].SharedProps.Visible      = logVisible;
            utbDefaultView.Tools["Messages"].SharedProps.Visible       = logVisible;
            utbDefaultView.Tools["AutoScroll"].SharedProps.Visible     = logVisible;

            // For some reason just setting the mode kills the other event processing. So do that first.
            ComboBoxTool displayModeSelector = (ComboBoxTool) utbDefaultView.Tools["DisplayMode"];
            // If the combo differs, only the combo is changed and the method returns, relying on
            // the DisplayMode branch of utbDefaultView_ToolValueChanged to call back in. Example:
            // ViewMode Grid (1), SetViewMode(Log) sets the combo to 2; the handler sees 2 != 1 and
            // calls SetViewMode(Log) again, which now passes this check.
            if (displayModeSelector.Value == null || (((int) displayModeSelector.Value) != ((int) mode)))
            {
                displayModeSelector.Value = (int) mode;
                return;
            }

            // Persisted before the rebuild so the next start uses this mode.
            Properties.Settings.Default.ViewMode = (int) mode;
            Properties.Settings.Default.Save();

            // The current bank carries over into the new mode's view.
            int bank = (m_bankView == null ? 0 : m_bankView.Bank);
            ViewMode = mode;
            SetUnit(MyUnit, bank);
        }

        protected void UnsubscribeEvents()
        {
            // Guards each link because this runs from Dispose, possibly before any view was set.
            if (m_view != null && m_view.MyUnit != null && m_view.MyUnit.MySite != null)
            {
                m_view.MyUnit.MySite.ConnectionStateChanged -= MySite_ConnectionStateChanged;
                m_view.MyUnit.MySite.ConfigurationChanged -= MySite_ConfigurationChanged;
            }

            Settings.NumberGscTopToBottomChanged -= Settings_ReloadDefaultView;
            Setting.GscCommandAisRaiseChanged -= Settings_ReloadDefaultView;
        }

        #endregion
        #region Private methods

        private void ToggleBankSelector()
        {
            // Bank controls appear only for a bank-capable view that needs a selector while its
            // site is Capturing or CapturingWarning.
            bool isVisible = (m_bankView != null && m_bankView.BankSelectorRequired &&
                              (m_view.MyUnit.MySite.SiteConnectionState == SiteConnectionState.Capturing ||
                               m_view.MyUnit.MySite.SiteConnectionState == SiteConnectionState.CapturingWarning));

            ComboBoxTool bankSelector = (ComboBoxTool) utbDefaultView.Tools["ChannelBank"];
            // The combo alone also stays shown for a LogViewerGrid, but its list is rebuilt only
            // when isVisible is true.
            bankSelector.SharedProps.Visible = isVisible || (m_bankView is LogViewerGrid);
            if (isVisible)
            {
                bankSelector.ValueList = new Infragistics.Win.ValueList();
                foreach (ChannelBank bank in m_bankView.CreateChannelSelectorList(m_view.MyUnit))
                {
                    var itm = bankSelector.ValueList.ValueListItems.Add(bank);
                    if (!bank.Enabled)
                    {
                        // Disabled banks are still listed, drawn in the system Control colour.
                        itm.Appearance.ForeColor = System.Drawing.SystemColors.Control;
                    }
                }
                // The list index is taken to equal the bank number; since it matches
                // m_bankView.Bank, the ChannelBank handler sees no change and does not rebuild.
                bankSelector.SelectedIndex = m_bankView.Bank;
            }

            utbDefaultView.Tools["PreviousBank"].SharedProps.Visible = isVisible;
            utbDefaultView.Tools["NextBank"].SharedProps.Visible = isVisible;
        }

        /// <summary>
        /// Moves the bank combo by amount without wrapping. Example: 4 banks at index 3, amount 1
        /// gives 4, which is not below 4, so nothing changes.
        /// </summary>
        private void NudgeChannelBank(int amount)
        {
            ComboBoxTool bankSelector = (ComboBoxTool) utbDefaultView.Tools["ChannelBank"];

            int newIndex = bankSelector.SelectedIndex + amount;
            if (newIndex >= 0 && newIndex < bankSelector.ValueList.ValueListItems.Count)
            {
                // The changed index raises ToolValueChanged, whose ChannelBank branch builds the
                // view for the new bank.
                bankSelector.SelectedIndex += amount;
            }
        }

        private void LoadLogViewerSettings()
        {
            int days = (int) Properties.Settings.Default.LogViewerMaxDays;
            bool showAlarms = Properties.Settings.Default.LogViewerShowAlarms;
            bool showEvents = Properties.Settings.Default.LogViewerShowEvents;
            bool showStatus = Properties.Settings.Default.LogViewerShowStatus;

            // A stored 0 means range mode; any positive count selects days mode. The updown
            // accepts only 1 to 999, so a larger stored value makes the assignment throw
            // ArgumentOutOfRangeException.
            if (days > 0)
            {
                optLogViewerDateFilterDays.Checked = true;
                nudLogViewerDateFilterDays.Value = days;
            }
            else
            {
                optLogViewerDateFilterRange.Checked = true;
            }

            // The range is not persisted; it always starts as the month up to today.
            dtpLogViewerDateFilterStart.Value = DateTime.Now.Date.AddMonths(-1);
            dtpLogViewerDateFilterEnd.Value = DateTime.Now.Date;

            // Indexes 0, 1 and 2 are Alarms, Events and Status in the designer's item order.
            clbLogViewerFilter.SetItemChecked(0, showAlarms);
            clbLogViewerFilter.SetItemChecked(1, showEvents);
            clbLogViewerFilter.SetItemChecked(2, showStatus);
        }

        private void SaveLogViewerPreferences()
        {
            // Range mode is written as 0, which LoadLogViewerSettings reads back as range mode;
            // the dates themselves are not saved.
            Properties.Settings.Default.LogViewerMaxDays = optLogViewerDateFilterDays.Checked ? nudLogViewerDateFilterDays.Value : 0;
            Properties.Settings.Default.LogViewerShowAlarms = clbLogViewerFilter.GetItemChecked(0);
            Properties.Settings.Default.LogViewerShowEvents = clbLogViewerFilter.GetItemChecked(1);
            Properties.Settings.Default.LogViewerShowStatus = clbLogViewerFilter.GetItemChecked(2);
            Properties.Settings.Default.Save();
        }
        

        private void Settings_ReloadDefaultView(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler(Settings_ReloadDefaultView), sender, e);
                return;
            }
            // Only GSC units depend on these settings, so other units keep their view.
            if (MyUnit is GscUnit)
            {
                SetUnit(MyUnit, m_bankView == null ? 0 : m_bankView.Bank);
                ToggleBankSelector();
            }
        }

        private void MySite_ConnectionStateChanged(object sender, ConnectionStateChangedEventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler<ConnectionStateChangedEventArgs>(MySite_ConnectionStateChanged), sender, e);
                return;
            }

            // Any change except to Disconnected rebuilds the view and bank selector.
            if (e.NewState != SiteConnectionState.Disconnected)
            {
                SetUnit(MyUnit, m_bankView == null ? 0 : m_bankView.Bank);
                ToggleBankSelector();
            }
        }

        private void utbDefaultView_ToolClick(object sender, ToolClickEventArgs e)
        {
            switch (e.Tool.Key)
            {
                case "NextBank":
                    NudgeChannelBank(1);
                    break;
                case "PreviousBank":
                    NudgeChannelBank(-1);
                    break;
                case "AutoScroll":
                    if (m_logViewer != null)
                    {
                        // Applies the toggle to the grid when one is shown; preferences are saved
                        // either way.
                        m_logViewer.AutoScroll = ((StateButtonTool) e.Tool).Checked;
                    }
                    SaveLogViewerPreferences();
                    break;
            }
        }

        private void utbDefaultView_ToolValueChanged(object sender, ToolEventArgs e)
        {
            switch (e.Tool.Key)
            {
                case "ChannelBank":
                    ComboBoxTool bankSelector = (ComboBoxTool) e.Tool;

                    // Rebuilds only when the index differs from the shown bank, so programmatic
                    // sets to the same bank do nothing.
                    if (m_bankView != null && bankSelector.SelectedIndex != m_bankView.Bank)
                    {
                        DefaultViewContainer_Fill_Panel.Controls.Remove(m_view);
                        SetDefaultView(DefaultViewFactory.CreateDefaultView(m_view.MyUnit, bankSelector.SelectedIndex, ViewMode));
                    }
                    break;
                case "DisplayMode":
                    ComboBoxTool displayModeSelector = (ComboBoxTool) e.Tool;

                    // Skips the call when the combo already matches ViewMode, which ends the
                    // two-pass exchange with SetViewMode.
                    if ((int) displayModeSelector.Value != ((int) ViewMode))
                    {
                        SetViewMode((DefaultViewMode) ((int) displayModeSelector.Value));
                    }
                    break;
            }
        }

        /// <summary>
        /// Shared by both radio buttons: the day count is enabled in days mode, the date pickers in
        /// range mode.
        /// </summary>
        private void optLogViewerDateFilterDays_CheckedChanged(object sender, EventArgs e)
        {
            nudLogViewerDateFilterDays.Enabled = optLogViewerDateFilterDays.Checked;
            dtpLogViewerDateFilterEnd.Enabled = optLogViewerDateFilterRange.Checked;
            dtpLogViewerDateFilterStart.Enabled = optLogViewerDateFilterRange.Checked;
        }

        private void utbDefaultView_AfterToolCloseup(object sender, ToolDropdownEventArgs e)
        {
            switch (e.Tool.Key)
            {
                // Filters apply when a popup closes, not on each edit inside it.
                case "DateRange":
                    if (m_logViewer != null)
                    {
                        if (optLogViewerDateFilterDays.Checked)
                        {
                            m_logViewer.SetPreferences((int) nudLogViewerDateFilterDays.Value);
                        }
                        else if (optLogViewerDateFilterRange.Checked)
                        {
                            m_logViewer.SetPreferences(dtpLogViewerDateFilterStart.Value, dtpLogViewerDateFilterEnd.Value);
                        }

                        SaveLogViewerPreferences();
                    }
                    break;
                case "Messages":
                    if (m_logViewer != null)
                    {
                        bool showAlarms = clbLogViewerFilter.GetItemChecked(0);
                        bool showEvents = clbLogViewerFilter.GetItemChecked(1);
                        bool showStatus = clbLogViewerFilter.GetItemChecked(2);

                        // The arguments go as true, events, alarms, status, not in list order.
                        m_logViewer.SetPreferences(true, showEvents, showAlarms, showStatus);

                        SaveLogViewerPreferences();
                    }
                    break;
            }
        }

        #endregion

        #region Implement Disposable pattern

        #region IDisposable Members

        protected override void Dispose(bool disposing)
        {
            // Runs whether or not disposing is true, so settings and site events stop reaching a
            // disposed control.
            UnsubscribeEvents();

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
        #endregion
    }
}
