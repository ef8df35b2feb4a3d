using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using ValreVex.RemoteControls.ObjectModel;
using ValreVex.AutoPilot.CustomViews;
using ValreVex.AutoPilot.CustomViews.UI;
using Label = System.Windows.Forms.Label;

namespace ValreVex.AutoPilot.DefaultViews
{
    /// <summary>
    /// This control provides basic display and control functions for all units.
    /// </summary>
    public class DefaultViewBase : ViewBase
    {
        protected const string Offline = "Offline";

        private IContainer components;

        protected IList<Button> AllCommands { get; private set; }

        protected IList<bool> MeterChannels { get; private set; }
        protected IList<bool> StatusChannels { get; private set; }
        protected IDictionary<Button, int> RaiseChannelMap { get; private set; }
        protected IDictionary<Button, int> LowerChannelMap { get; private set; }

        protected bool MetersExist { get; set; }
        protected bool StatusExists { get; set; }
        protected bool CommandsExist { get; set; }

        public bool Connected { get; protected set; }

        protected IList<IMeterChannel> MeterChannelsInUse { get; private set; }
        protected IList<IStatusChannel> StatusChannelsInUse { get; private set; }
        protected IList<ICommandChannel> CommandChannelsInUse { get; private set; }

        /// <summary>
        /// The configure loops probe indexes 0 to Max - 1, so 16 means channels 0 to 15.
        /// </summary>
        protected virtual int MaxMeterCount { get { return 16; } }
        protected virtual int MaxStatusCount { get { return 16; } }
        protected virtual int MaxCommandCount { get { return 16; } }

        /// <summary>
        /// Initializes a new instance of the <see cref="DefaultViewBase"/> class.
        /// </summary>
        public DefaultViewBase()
        {
            InitializeComponent();
            AllCommands = new List<Button>();
            MeterChannels = new List<bool>();
            StatusChannels = new List<bool>();
            RaiseChannelMap = new Dictionary<Button, int>();
            LowerChannelMap = new Dictionary<Button, int>();
            MeterChannelsInUse = new List<IMeterChannel>();
            StatusChannelsInUse = new List<IStatusChannel>();
            CommandChannelsInUse = new List<ICommandChannel>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DefaultViewBase"/> class.
        /// </summary>
        /// <param name="unit">The unit to associate to this view.</param>
        public DefaultViewBase(IUnit unit) : this()
        {
            // The unit is assigned after this() has created the lists, and before OnLoad reads it.
            MyUnit = unit;
        }

        /// <summary>
        /// Updates display based on new status pushed by the unit.
        /// </summary>
        protected virtual void DefaultViewBase_NewStatus(object sender, NewStatusEventArgs e)
        {
        }

        /// <summary>
        /// Updates display based on new value pushed by the unit.
        /// </summary>
        protected virtual void DefaultViewBase_NewValue(object sender, NewValueEventArgs e)
        {
        }

        /// <summary>
        /// Updates the display based on an updated relay state (eg. a digital output has changed state).
        /// </summary>
        protected virtual void DefaultViewBase_RelayStateChanged(object sender, RelayStateChangedEventArgs e)
        {
        }

        /// <summary>
        /// Override this activity to perform any set-up needed to display
        /// channel information.
        /// </summary>
        protected virtual void InitializeChannelControls()
        {
        }

        /// <summary>
        /// Override this activity to perform any set-up needed to display or register
        /// a meter channel.
        /// </summary>
        /// <param name="channel">The zero-based index of the meter channel.</param>
        protected virtual bool ConfigureMeterChannel(int channel)
        {
            // With this default every index from 0 to MaxMeterCount - 1 is registered, so the unit
            // must supply a meter channel at each mapped index.
            return true;
        }

        /// <summary>
        /// Override this activity to perform any set-up needed to display or register
        /// a status channel.
        /// </summary>
        /// <param name="channel">The zero-based index of the status channel.</param>
        protected virtual bool ConfigureStatusChannel(int channel)
        {
            return true;
        }

        /// <summary>
        /// Override this activity to perform any set-up (including hooking buttons up as command
        /// channel controls) needed to configure a channel.
        /// </summary>
        /// <param name="channel">The zero-based index of the command channel.</param>
        /// <returns>An array of Button[] with [0] being the lower control and [1] being the raise control.</returns>
        protected virtual Button[] ConfigureCommandChannel(int channel)
        {
            // Returning null means the channel has no buttons and is skipped.
            return null;
        }

        /// <summary>
        /// Handles the MaintenanceModeChanged event of the unit control.
        /// </summary>
        protected void unit_MaintenanceModeChanged(object sender, EventArgs e)
        {
            // The unit may raise this event off the UI thread; BeginInvoke moves ToggleCommands
            // onto the UI thread without blocking the caller.
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(ToggleCommands));
            }
            else
            {
                ToggleCommands();
            }
        }

        /// <summary>
        /// Toggles all controls registered with ToggleCommand.
        /// </summary>
        protected virtual void ToggleCommands()
        {
            // In the designer every button is enabled; at run time this needs a unit that allows
            // commands and is not in maintenance mode.
            var enable = DesignMode || (MyUnit != null && MyUnit.CommandsAllowed && !MyUnit.MaintenanceMode);
            foreach (var cmd in AllCommands)
            {
                cmd.Enabled = enable;
            }
        }

        /// <summary>
        /// Raises the OnLoad event
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Only an online site has its channels registered. Any other
            // state shows the warning instead, except in design mode, where nothing is shown.
            if (MyUnit != null && MyUnit.MySite.SiteConnectionState == SiteConnectionState.Online)
            {
                // The flag lists are filled with false for every possible index first, so the
                // configure loops below can set MeterChannels[i] and StatusChannels[i] by view
                // index.
                for (var i = 0; i < MaxMeterCount; i++)
                {
                    MeterChannels.Add(false);
                }
                for (var i = 0; i < MaxStatusCount; i++)
                {
                    StatusChannels.Add(false);
                }
                // Connected is set before InitializeChannelControls so overrides already see the
                // view as connected.
                Connected = true;
                InitializeChannelControls();
                for (var i = 0; i < MaxMeterCount; i++)
                {
                    if (ConfigureMeterChannel(i))
                    {
                        MetersExist = true;
                        MeterChannels[i] = true;
                        // Flags are kept by view index i, but the unit's channel is looked up
                        // through GetChannelNumber, so both indexes must stay consistent with
                        // Lower and Raise.
                        var index = GetChannelNumber(i);
                        MeterChannelsInUse.Add(MyUnit.MeterChannels[index]);
                        MyUnit.MeterChannels[index].NewValue += DefaultViewBase_NewValue;
                    }
                }
                for (var i = 0; i < MaxStatusCount; i++)
                {
                    if (ConfigureStatusChannel(i))
                    {
                        StatusExists = true;
                        StatusChannels[i] = true;
                        var index = GetChannelNumber(i);
                        StatusChannelsInUse.Add(MyUnit.StatusChannels[index]);
                        MyUnit.StatusChannels[index].NewStatus += DefaultViewBase_NewStatus;
                    }
                }
                for (var i = 0; i < MaxCommandCount; i++)
                {
                    var controls = ConfigureCommandChannel(i);
                    // Only an array of exactly two buttons registers the channel; null or any
                    // other length leaves it without commands. Returning a button already mapped
                    // for another channel makes Dictionary.Add throw.
                    if (controls != null && controls.Length == 2)
                    {
                        CommandsExist = true;
                        LowerChannelMap.Add(controls[0], i);
                        RaiseChannelMap.Add(controls[1], i);
                        AllCommands.Add(controls[0]);
                        AllCommands.Add(controls[1]);
                        var index = GetChannelNumber(i);
                        CommandChannelsInUse.Add(MyUnit.CommandChannels[index]);
                        MyUnit.CommandChannels[index].RelayStateChanged += DefaultViewBase_RelayStateChanged;
                    }
                }
                MyUnit.MaintenanceModeChanged += unit_MaintenanceModeChanged;
            }
            else if (!DesignMode)
            {
                Connected = false;
                ShowWarning("This site is not connected.");
            }
            // This runs on both paths; when the site is offline AllCommands is empty, so nothing
            // changes.
            ToggleCommands();
        }

        /// <summary>
        /// Clears current views, and displays a message.
        /// </summary>
        /// <param name="message">The message to display.</param>
        protected void ShowWarning(string message)
        {
            var label = new Label();
            label.Text = message;
            label.Location = new System.Drawing.Point(8, 8);
            label.AutoSize = true;
            // Any channel controls already added are removed, leaving only the warning label.
            Controls.Clear();
            Controls.Add(label);
        }

        /// <summary>
        /// Invokes the "Lower" operation on a command channel.
        /// </summary>
        /// <param name="button">The lower button.</param>
        protected void Lower(Button button)
        {
            // Only Ctrl on its own passes; Ctrl+Shift+click counts as a missing Ctrl.
            if (Settings.RequireControlClick && ModifierKeys != Keys.Control)
            {
                MessageBox.Show("Please hold the Ctrl key to activate this command.", "Ctrl+Click required");
                return;
            }
            // The map holds the view index, so it goes through GetChannelNumber again, as when the
            // channel was registered. A button not in the map throws KeyNotFoundException.
            var index = GetChannelNumber(LowerChannelMap[button]);
            MyUnit.CommandChannels[index].Lower();
        }

        /// <summary>
        /// Invokes the "Raise" operation on a command channel.
        /// </summary>
        /// <param name="button">the raise button</param>
        protected void Raise(Button button)
        {
            if (Settings.RequireControlClick && ModifierKeys != Keys.Control)
            {
                MessageBox.Show("Please hold the Ctrl key to activate this command.", "Ctrl+Click required");
                return;
            }
            var index = GetChannelNumber(RaiseChannelMap[button]);
            MyUnit.CommandChannels[index].Raise();
        }

        /// <summary>
        /// Unregisters events registered with <see cref="ConfigureMeterChannel"/>,
        /// <see cref="ConfigureStatusChannel"/> and <see cref="ConfigureCommandChannel"/>.
        /// 
        /// This is also called from the <see cref="DefaultViewBase.Dispose"/> method,
        /// and should only be used if disposing a channel before this view is disposed.
        /// </summary>
        protected virtual void UnregisterEvents()
        {
            foreach (var channel in MeterChannelsInUse)
            {
                channel.NewValue -= DefaultViewBase_NewValue;
            }
            foreach (var channel in StatusChannelsInUse)
            {
                channel.NewStatus -= DefaultViewBase_NewStatus;
            }
            foreach (var channel in CommandChannelsInUse)
            {
                channel.RelayStateChanged -= DefaultViewBase_RelayStateChanged;
            }
            // MyUnit is unset when the parameterless constructor was used, and the maintenance
            // handler is only subscribed after a connected load.
            if (MyUnit != null)
            {
                MyUnit.MaintenanceModeChanged -= unit_MaintenanceModeChanged;
            }
        }

        /// <summary>
        /// Get channel number. Override this to change the way GetChannelNumber is
        /// calculated for sub-channels (for instance multiple relays in a DS16)
        /// </summary>
        protected virtual int GetChannelNumber(int baseNumber)
        {
            // By default the view index and the unit's channel index are the same.
            return baseNumber;
        }

        /// <summary>
        /// Releases all resources used by this component and cleans up events.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // Handlers are removed on both disposing paths, so the unit's channel events stop
            // referring to this view.
            UnregisterEvents();
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            AutoScaleMode = AutoScaleMode.Font;
        }
    }
}
