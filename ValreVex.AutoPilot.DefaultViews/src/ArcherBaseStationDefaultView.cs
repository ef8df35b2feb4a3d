/*
 * Shows a Base Station repeater unit as a grid of eight rows, each holding a push-to-talk status
 * LED and a pair of forward and reflected power meters. The constructor builds the designer layout
 * and hands the panel to the base class as m_tplMain. InitializeChannelControls fills m_leds and
 * m_meters in a fixed index order and hides every control. Given a unit meter or status channel
 * index, ConfigureMeterChannel and ConfigureStatusChannel find the radio channels that reference
 * it and pass it to the ConfigureSingle methods. Those copy its display settings onto the control
 * at the derived index and bind a channel adaptor to it. The two Update helpers write event values
 * onto a control chosen by index.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using ValreVex.AutoPilot.CustomViews;
using ValreVex.AutoPilot.CustomViews.UI;
using ValreVex.Core;
using ValreVex.Core.UI;
using ValreVex.RemoteControls.ArcSolo;
using ValreVex.RemoteControls.ObjectModel;
using ValreVex.RemoteControls.Snmp;

namespace ValreVex.AutoPilot.DefaultViews
{
    /// <summary>
    /// A default Archer View for a Base Station repeater unit.
    /// </summary>
    public class ArcherBaseStationDefaultView : ArcherDefaultViewBase
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Three-column, eight-row grid holding every LED and meter. The constructor also stores it
        /// as m_tplMain.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel tlpMain;

        /// <summary>
        /// The role of each meter and LED comes from its position in m_meters or m_leds, set in
        /// InitializeChannelControls, not from the number in its field name.
        /// </summary>
        private AngularMeter angularMeter5;
        private LabelLed labelLed3;
        private AngularMeter angularMeter1;
        private LabelLed labelLed1;
        private LabelLed labelLed2;
        private AngularMeter angularMeter3;
        private LabelLed labelLed4;
        private AngularMeter angularMeter7;
        private LabelLed labelLed8;
        private LabelLed labelLed5;
        private AngularMeter angularMeter9;
        private AngularMeter angularMeter11;
        private AngularMeter angularMeter13;
        private LabelLed labelLed6;
        private LabelLed labelLed7;
        private AngularMeter angularMeter2;
        private AngularMeter angularMeter8;
        private AngularMeter angularMeter10;
        private AngularMeter angularMeter12;
        private AngularMeter angularMeter6;
        private AngularMeter angularMeter4;
        private AngularMeter angularMeter14;
        private AngularMeter angularMeter15;
        private AngularMeter angularMeter16;

        /// <summary>
        /// Initializes a new instance of the <see cref="ArcherBaseStationDefaultView"/> class.
        /// </summary>
        /// <param name="unit">The unit.</param>
        public ArcherBaseStationDefaultView(ArcherUnit unit)
            : base(unit)
        {
            // m_tplMain can only be set after InitializeComponent has created tlpMain.
            this.InitializeComponent();
            this.m_tplMain = this.tlpMain;
            // The Paint handler is attached after the assignment, so it goes on the panel the
            // designer created.
            this.m_tplMain.Paint += new PaintEventHandler(this.tlpMain_Paint);
        }

        #region Overridable methods in Base class

        /// <summary>
        /// If active (based on the configuration of the Base Station unit), configures the correct meter channel to represent the forward and reflected level on the Base Station unit.
        /// </summary>
        /// <param name="channel">The meter channel.</param>
        /// <returns>Meter channel state (visible or not).</returns>
        protected override bool ConfigureMeterChannel(int channel)
        {
            // An invisible meter channel skips all matching below and returns false.
            bool isBound = this.MyArcherUnit.MeterChannels[channel].Visible;

            // A meter channel that no radio channel references still returns true, but no meter is
            // shown for it.
            if (isBound)
            {
                // Every radio channel is checked. One meter channel referenced by several radio
                // channels therefore fills several meter pairs.
                foreach (BaseStationChannel ch in this.MyArcherUnit.BaseStationChannels)
                {
                    if (ch.Config.PttFwdPowerChannel == channel)
                    {
                        // Forward and reflected power for one radio channel share a pair of
                        // meters: forward at ChannelNumber * 2, reflected at the next index. For
                        // example, radio channel 3 uses meters 6 and 7. With 16 meters, radio
                        // channel numbers 0 to 7 fit.
                        this.ConfigureSingleMeterChannel(ch.ChannelNumber * 2, this.MyArcherUnit.MeterChannels[channel]);
                    }

                    if (ch.Config.PttRefPowerChannel == channel)
                    {
                        // If a meter channel is set as both forward and reflected power for the
                        // same radio channel, both meters of the pair show it.
                        this.ConfigureSingleMeterChannel((ch.ChannelNumber * 2) + 1, this.MyArcherUnit.MeterChannels[channel]);
                    }
                }
            }

            // The result reflects only the meter channel's own Visible flag, whatever the loop
            // matched.
            return isBound;
        }

        /// <summary>
        /// Copies the display settings of one unit meter channel onto the meter at the given list
        /// index, makes it visible and binds it to live data.
        /// </summary>
        private void ConfigureSingleMeterChannel(int channel, IMeterChannel meter)
        {
            // Channels without muting support count as not muted, so they are never dimmed for
            // muting.
            bool muted = meter is ISupportsBasicMuting ? ((ISupportsBasicMuting)meter).IsMuted : false;

            // This is the only place a meter is made visible again after InitializeChannelControls
            // hid it.
            this.m_meters[channel].Visible = true;
            this.m_meters[channel].MeterLabel = meter.Label;
            this.m_meters[channel].UnitsLabel = meter.Units;

            this.m_meters[channel].DecimalPlaces = meter.DecimalPlaces;
            // Tick labels use the same precision as the value readout.
            this.m_meters[channel].TickDecimalPlaces = meter.DecimalPlaces;

            // Sets the initial reading and muted dimming from the channel's state at configuration
            // time.
            this.m_meters[channel].Value = meter.Value;
            this.m_meters[channel].ForceDim = muted;

            // Four limits are copied in order from second lower to second upper, each from its
            // matching Value field on the channel.
            this.m_meters[channel].SecondLowerLimit = meter.Value2L;
            this.m_meters[channel].FirstLowerLimit = meter.Value1L;
            this.m_meters[channel].FirstUpperLimit = meter.Value1U;
            this.m_meters[channel].SecondUpperLimit = meter.Value2U;

            // Each limit gets the colour of the same rank, and NormalColor is set alongside them.
            this.m_meters[channel].SecondLowerLimitColor = meter.ColorLow2;
            this.m_meters[channel].FirstLowerLimitColor = meter.ColorLow1;
            this.m_meters[channel].FirstUpperLimitColor = meter.ColorHigh1;
            this.m_meters[channel].SecondUpperLimitColor = meter.ColorHigh2;
            this.m_meters[channel].NormalColor = meter.ColorNormal;

            // The range is copied from the channel each time it is configured; values outside it
            // are not clipped here.
            this.m_meters[channel].MinimumValue = meter.MinimumValue;
            this.m_meters[channel].MaximumValue = meter.MaximumValue;

            // If the unit is communicating then this control states Online
            this.m_meters[channel].Enabled = (meter as IChannel).Online;

            // The adaptor is bound to this unit and the source channel's own number, not the meter
            // index. Its source type is set before Resolve.
            this.m_meters[channel].ChannelAdaptor = new MeterChannelAdaptor(MyUnit.NetworkName, MyUnit.UnitId, meter.ChannelNumber, false);
            this.m_meters[channel].ChannelAdaptor.MeterSourceType = MeterSourceType.RealChannel;
            this.m_meters[channel].ChannelAdaptor.Resolve(this);
        }

        /// <summary>
        /// If active (based on the configuration of the Base Station unit), configures the correct status channel to represent push-to-talk status on the Base Station unit.
        /// </summary>
        /// <param name="channel">The meter channel.</param>
        /// <returns>Meter channel state (visible or not).</returns>
        protected override bool ConfigureStatusChannel(int channel)
        {
            // GetChannelNumber converts the status channel index before the visibility lookup.
            int actualChannel = this.GetChannelNumber(channel);

            // Visibility is read at the index from GetChannelNumber. The matching below and the
            // status channel passed on use the untranslated channel.
            bool isBound = this.MyArcherUnit.StatusChannels[actualChannel].Visible;

            if (isBound)
            {
                foreach (BaseStationChannel ch in this.MyArcherUnit.BaseStationChannels)
                {
                    // Every radio channel whose push-to-talk status channel equals this index
                    // lights its own LED. So one status channel can drive several LEDs.
                    if (ch.Config.PttStatusChannel == channel)
                    {
                        // The LED is chosen by radio channel number, not by status channel number.
                        this.ConfigureSingleStatusChannel(ch.ChannelNumber, this.MyArcherUnit.StatusChannels[channel]);
                    }
                }
            }

            // Returns the visibility flag even when no radio channel referenced this status
            // channel.
            return isBound;
        }

        /// <summary>
        /// Copies colours, labels and the current value of one unit status channel onto the LED at
        /// the given index, then binds it to live status.
        /// </summary>
        private void ConfigureSingleStatusChannel(int channel, IStatusChannel status)
        {
            // Channels without muting support count as not muted, so the LED is never dimmed for
            // muting.
            bool muted = status is ISupportsBasicMuting ? ((ISupportsBasicMuting)status).IsMuted : false;

            // This is the only place an LED is made visible again after InitializeChannelControls
            // hid it.
            this.m_leds[channel].Visible = true;
            this.m_leds[channel].OnColor = status.ColorOn;
            this.m_leds[channel].OffColor = status.ColorOff;

            this.m_leds[channel].Value = status.Value;
            this.m_leds[channel].ForceDim = muted;

            this.m_leds[channel].OnLabel = status.LabelOn;
            this.m_leds[channel].OffLabel = status.LabelOff;

            // Label text colours are derived from each state's lamp colour so the text stays
            // readable on it.
            this.m_leds[channel].OnLabelColor = ColorUtility.GetForegroundColor(status.ColorOn);
            this.m_leds[channel].OffLabelColor = ColorUtility.GetForegroundColor(status.ColorOff);

            // If the unit is communicating then this control states Online
            this.m_leds[channel].Enabled = (status as IChannel).Online;

            // Bound by the status channel's own number, not the LED index. The condition is set
            // before Resolve.
            this.m_leds[channel].ChannelAdaptor = new StatusChannelAdaptor(MyUnit.NetworkName, MyUnit.UnitId, status.ChannelNumber, false);
            // The property name is used as it stands.
            this.m_leds[channel].ChannelAdaptor.StatusCondtion = StatusCondition.StatusChannel;
            this.m_leds[channel].ChannelAdaptor.Resolve(this);
        }

        /// <summary>
        /// Internal initialization utility method that allows subclasses to initialize channel controls.
        /// </summary>
        protected override void InitializeChannelControls()
        {
            // LED index equals the radio channel number, one per grid row 0 to 7, matching the
            // meter pair in the same row.
            this.m_leds.Add(this.labelLed1);
            // List order fixes the index: labelLed1 is index 0 at grid row 0, and labelLed8 is
            // index 7 at row 7.
            this.m_leds.Add(this.labelLed2);
            this.m_leds.Add(this.labelLed3);
            this.m_leds.Add(this.labelLed4);
            this.m_leds.Add(this.labelLed5);
            this.m_leds.Add(this.labelLed6);
            this.m_leds.Add(this.labelLed7);
            this.m_leds.Add(this.labelLed8);

            //// Work down from the top for consistency (and left to right)
            this.m_meters.Add(this.angularMeter1);
            // Meter index 2k sits in grid column 1, row k, and index 2k+1 sits in column 2 of the
            // same row. For example, index 6 is angularMeter7 at column 1, row 3, and index 7 is
            // angularMeter8 at column 2, row 3. This matches the forward and reflected pair from
            // ConfigureMeterChannel.
            this.m_meters.Add(this.angularMeter2);
            this.m_meters.Add(this.angularMeter3);
            this.m_meters.Add(this.angularMeter4);
            this.m_meters.Add(this.angularMeter5);
            this.m_meters.Add(this.angularMeter6);
            this.m_meters.Add(this.angularMeter7);
            this.m_meters.Add(this.angularMeter8);
            this.m_meters.Add(this.angularMeter9);
            this.m_meters.Add(this.angularMeter10);
            this.m_meters.Add(this.angularMeter11);
            this.m_meters.Add(this.angularMeter12);
            this.m_meters.Add(this.angularMeter13);
            this.m_meters.Add(this.angularMeter14);
            this.m_meters.Add(this.angularMeter15);
            this.m_meters.Add(this.angularMeter16);

            // Every meter starts hidden, so only those that ConfigureMeterChannel claims become
            // visible.
            foreach (AngularMeter meter in this.m_meters)
            {
                // Hiding runs after both lists are filled, so all 16 meters are covered.
                meter.Visible = false;
            }

            foreach (LabelLed led in this.m_leds)
            {
                // LEDs likewise stay hidden until ConfigureSingleStatusChannel shows them.
                led.Visible = false;
            }
        }
        #endregion

        /// <summary>
        /// Applies a live status update to the LED at a given index, bypassing the channel
        /// configuration.
        /// </summary>
        private void UpdateSingleLedLabel(int index, NewStatusEventArgs e)
        {
            // Updates for an index beyond the LEDs present are ignored.
            if (this.m_leds != null && index < this.m_leds.Count)
            {
                // Value, dimming and enabled state come straight from the event and replace what
                // ConfigureSingleStatusChannel set.
                this.m_leds[index].Value = e.StatusValue;
                this.m_leds[index].ForceDim = e.IsMuted;
                this.m_leds[index].Enabled = e.Online;
            }
        }

        /// <summary>
        /// Applies a live value update to the meter at a given index. It writes only to meters the
        /// MeterChannels flags allow.
        /// </summary>
        private void UpdateSingleAngularMeter(int index, NewValueEventArgs e)
        {
            // Live values reach a meter only when MeterChannels marks that index and it is within
            // range.
            if (this.MeterChannels[index] && this.m_meters != null && index < this.m_meters.Count)
            {
                // Value, dimming and enabled state come straight from the event. The limits,
                // colours and range set during configuration stay unchanged.
                this.m_meters[index].Value = e.Value;
                this.m_meters[index].ForceDim = e.IsMuted;
                this.m_meters[index].Enabled = e.Online;
            }
        }

        /// <summary>
        /// Gets the bank to overlay.
        /// </summary>
        /// <value>
        /// Always 0 for this type.
        /// </value>
        public override int Bank
        {
            // Returns a constant; nothing in this view changes it.
            get
            {
                // This view has a single bank, so overlays always use bank 0.
                return 0;
            }
        }

        #region Base overrides

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit dispose, not from the
            // finalizer.
            if (disposing && (this.components != null))
            {
                // Disposing the container releases the components registered in it.
                this.components.Dispose();
            }

            // The base class is disposed on both paths, so its cleanup also runs from the
            // finalizer.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.labelLed8 = new ValreVex.AutoPilot.CustomViews.UI.LabelLed();
            this.angularMeter5 = new ValreVex.AutoPilot.CustomViews.UI.AngularMeter();
            this.labelLed3 = new ValreVex.AutoPilot.CustomViews.UI.LabelLed();
            this.angularMeter1 = new ValreVex.AutoPilot.CustomViews.UI.AngularMeter();
            this.labelLed1 = new ValreVex.AutoPilot.CustomViews.UI.LabelLed();
            this.labelLed2 = new ValreVex.AutoPilot.CustomViews.UI.LabelLed();
            this.angularMeter3 = new ValreVex.AutoPilot.CustomViews.UI.AngularMeter();
            this.labelLed4 = new ValreVex.AutoPilot.CustomViews.UI.LabelLed();
            this.angularMeter7 = new ValreVex.AutoPilot.CustomViews.UI.AngularMeter();
            this.labelLed5 = new ValreVex.AutoPilot.CustomViews.UI.LabelLed();
            this.angularMeter9 = new ValreVex.AutoPilot.CustomViews.UI.AngularMeter();
            this.angularMeter11 = new ValreVex.AutoPilot.CustomViews.UI.AngularMeter();
            this.angularMeter13 = new ValreVex.AutoPilot.CustomViews.UI.AngularMeter();
            this.labelLed6 = new ValreVex.AutoPilot.CustomViews.UI.LabelLed();
            this.labelLed7 = new ValreVex.AutoPilot.CustomViews.UI.LabelLed();
            this.angularMeter2 = new ValreVex.AutoPilot.CustomViews.UI.AngularMeter();
            this.angularMeter8 = new ValreVex.AutoPilot.CustomViews.UI.AngularMeter();
            this.angularMeter10 = new ValreVex.AutoPilot.CustomViews.UI.AngularMeter();
            this.angularMeter12 = new ValreVex.AutoPilot.CustomViews.UI.AngularMeter();
            this.angularMeter6 = new ValreVex.AutoPilot.CustomViews.UI.AngularMeter();
            this.angularMeter4 = new ValreVex.AutoPilot.CustomViews.UI.AngularMeter();
            this.angularMeter14 = new ValreVex.AutoPilot.CustomViews.UI.AngularMeter();
            this.angularMeter15 = new ValreVex.AutoPilot.CustomViews.UI.AngularMeter();
            this.angularMeter16 = new ValreVex.AutoPilot.CustomViews.UI.AngularMeter();
            this.tlpMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.labelLed8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.angularMeter5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelLed3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.angularMeter1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelLed1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelLed2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.angularMeter3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelLed4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.angularMeter7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelLed5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.angularMeter9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.angularMeter11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.angularMeter13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelLed6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelLed7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.angularMeter2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.angularMeter8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.angularMeter10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.angularMeter12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.angularMeter6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.angularMeter4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.angularMeter14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.angularMeter15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.angularMeter16)).BeginInit();
            this.SuspendLayout();
            // 
            // tlpMain
            // 
            this.tlpMain.AutoScroll = true;
            this.tlpMain.AutoSize = true;
            this.tlpMain.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tlpMain.BackColor = System.Drawing.Color.Gray;
            this.tlpMain.ColumnCount = 3;
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 272F));
            this.tlpMain.Controls.Add(this.labelLed8, 0, 7);
            this.tlpMain.Controls.Add(this.angularMeter5, 1, 2);
            this.tlpMain.Controls.Add(this.labelLed3, 0, 2);
            this.tlpMain.Controls.Add(this.angularMeter1, 1, 0);
            this.tlpMain.Controls.Add(this.labelLed1, 0, 0);
            this.tlpMain.Controls.Add(this.labelLed2, 0, 1);
            this.tlpMain.Controls.Add(this.angularMeter3, 1, 1);
            this.tlpMain.Controls.Add(this.labelLed4, 0, 3);
            this.tlpMain.Controls.Add(this.angularMeter7, 1, 3);
            this.tlpMain.Controls.Add(this.labelLed5, 0, 4);
            this.tlpMain.Controls.Add(this.angularMeter9, 1, 4);
            this.tlpMain.Controls.Add(this.angularMeter11, 1, 5);
            this.tlpMain.Controls.Add(this.angularMeter13, 1, 6);
            this.tlpMain.Controls.Add(this.labelLed6, 0, 5);
            this.tlpMain.Controls.Add(this.labelLed7, 0, 6);
            this.tlpMain.Controls.Add(this.angularMeter2, 2, 0);
            this.tlpMain.Controls.Add(this.angularMeter8, 2, 3);
            this.tlpMain.Controls.Add(this.angularMeter10, 2, 4);
            this.tlpMain.Controls.Add(this.angularMeter12, 2, 5);
            this.tlpMain.Controls.Add(this.angularMeter6, 2, 2);
            this.tlpMain.Controls.Add(this.angularMeter4, 2, 1);
            this.tlpMain.Controls.Add(this.angularMeter14, 2, 6);
            this.tlpMain.Controls.Add(this.angularMeter15, 1, 7);
            this.tlpMain.Controls.Add(this.angularMeter16, 2, 7);
            this.tlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpMain.Location = new System.Drawing.Point(0, 0);
            this.tlpMain.Name = "tlpMain";
            this.tlpMain.RowCount = 8;
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.Size = new System.Drawing.Size(773, 921);
            this.tlpMain.TabIndex = 0;
            // 
            // labelLed8
            // 
            this.labelLed8.BaseSize = new System.Drawing.SizeF(96F, 88F);
            this.labelLed8.ControlId = new System.Guid("3e994db1-d937-43c8-9a03-ef9c879ef788");
            this.labelLed8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.labelLed8.ForceDim = false;
            this.labelLed8.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.labelLed8.Location = new System.Drawing.Point(3, 661);
            this.labelLed8.Name = "labelLed8";
            this.labelLed8.OverrideDesignMode = false;
            this.labelLed8.Size = new System.Drawing.Size(96, 88);
            this.labelLed8.TabIndex = 36;
            this.labelLed8.TabStop = false;
            this.labelLed8.Text = "labelLed8";
            // 
            // angularMeter5
            // 
            this.angularMeter5.BaseSize = new System.Drawing.SizeF(272F, 88F);
            this.angularMeter5.ControlId = new System.Guid("dc24100a-3713-4520-a984-d7f318ceb45f");
            this.angularMeter5.ForceDim = false;
            this.angularMeter5.Location = new System.Drawing.Point(105, 191);
            this.angularMeter5.MeterLabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.angularMeter5.Name = "angularMeter5";
            this.angularMeter5.OverrideDesignMode = false;
            this.angularMeter5.ShowPointer = true;
            this.angularMeter5.Size = new System.Drawing.Size(272, 88);
            this.angularMeter5.TabIndex = 28;
            this.angularMeter5.TabStop = false;
            this.angularMeter5.Text = "angularMeter9";
            this.angularMeter5.TickLabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.angularMeter5.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            // 
            // labelLed3
            // 
            this.labelLed3.BaseSize = new System.Drawing.SizeF(96F, 88F);
            this.labelLed3.ControlId = new System.Guid("3e994db1-d937-43c8-9a03-ef9c879ef788");
            this.labelLed3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.labelLed3.ForceDim = false;
            this.labelLed3.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.labelLed3.Location = new System.Drawing.Point(3, 191);
            this.labelLed3.Name = "labelLed3";
            this.labelLed3.OverrideDesignMode = false;
            this.labelLed3.Size = new System.Drawing.Size(96, 88);
            this.labelLed3.TabIndex = 27;
            this.labelLed3.TabStop = false;
            this.labelLed3.Text = "labelLed4";
            // 
            // angularMeter1
            // 
            this.angularMeter1.BaseSize = new System.Drawing.SizeF(272F, 88F);
            this.angularMeter1.ControlId = new System.Guid("dc24100a-3713-4520-a984-d7f318ceb45f");
            this.angularMeter1.ForceDim = false;
            this.angularMeter1.Location = new System.Drawing.Point(105, 3);
            this.angularMeter1.MeterLabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.angularMeter1.Name = "angularMeter1";
            this.angularMeter1.OverrideDesignMode = false;
            this.angularMeter1.ShowPointer = true;
            this.angularMeter1.Size = new System.Drawing.Size(272, 88);
            this.angularMeter1.TabIndex = 0;
            this.angularMeter1.TabStop = false;
            this.angularMeter1.Text = "angularMeter1";
            this.angularMeter1.TickLabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.angularMeter1.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            // 
            // labelLed1
            // 
            this.labelLed1.BaseSize = new System.Drawing.SizeF(96F, 88F);
            this.labelLed1.ControlId = new System.Guid("3e994db1-d937-43c8-9a03-ef9c879ef788");
            this.labelLed1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.labelLed1.ForceDim = false;
            this.labelLed1.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.labelLed1.Location = new System.Drawing.Point(3, 3);
            this.labelLed1.Name = "labelLed1";
            this.labelLed1.OverrideDesignMode = false;
            this.labelLed1.Size = new System.Drawing.Size(96, 88);
            this.labelLed1.TabIndex = 2;
            this.labelLed1.TabStop = false;
            this.labelLed1.Text = "labelLed1";
            // 
            // labelLed2
            // 
            this.labelLed2.BaseSize = new System.Drawing.SizeF(96F, 88F);
            this.labelLed2.ControlId = new System.Guid("3e994db1-d937-43c8-9a03-ef9c879ef788");
            this.labelLed2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.labelLed2.ForceDim = false;
            this.labelLed2.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.labelLed2.Location = new System.Drawing.Point(3, 97);
            this.labelLed2.Name = "labelLed2";
            this.labelLed2.OverrideDesignMode = false;
            this.labelLed2.Size = new System.Drawing.Size(96, 88);
            this.labelLed2.TabIndex = 3;
            this.labelLed2.TabStop = false;
            this.labelLed2.Text = "labelLed2";
            // 
            // angularMeter3
            // 
            this.angularMeter3.BaseSize = new System.Drawing.SizeF(272F, 88F);
            this.angularMeter3.ControlId = new System.Guid("dc24100a-3713-4520-a984-d7f318ceb45f");
            this.angularMeter3.ForceDim = false;
            this.angularMeter3.Location = new System.Drawing.Point(105, 97);
            this.angularMeter3.MeterLabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.angularMeter3.Name = "angularMeter3";
            this.angularMeter3.OverrideDesignMode = false;
            this.angularMeter3.ShowPointer = true;
            this.angularMeter3.Size = new System.Drawing.Size(272, 88);
            this.angularMeter3.TabIndex = 4;
            this.angularMeter3.TabStop = false;
            this.angularMeter3.Text = "angularMeter3";
            this.angularMeter3.TickLabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.angularMeter3.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            // 
            // labelLed4
            // 
            this.labelLed4.BaseSize = new System.Drawing.SizeF(96F, 88F);
            this.labelLed4.ControlId = new System.Guid("3e994db1-d937-43c8-9a03-ef9c879ef788");
            this.labelLed4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.labelLed4.ForceDim = false;
            this.labelLed4.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.labelLed4.Location = new System.Drawing.Point(3, 285);
            this.labelLed4.Name = "labelLed4";
            this.labelLed4.OverrideDesignMode = false;
            this.labelLed4.Size = new System.Drawing.Size(96, 88);
            this.labelLed4.TabIndex = 26;
            this.labelLed4.TabStop = false;
            this.labelLed4.Text = "labelLed3";
            // 
            // angularMeter7
            // 
            this.angularMeter7.BaseSize = new System.Drawing.SizeF(272F, 88F);
            this.angularMeter7.ControlId = new System.Guid("dc24100a-3713-4520-a984-d7f318ceb45f");
            this.angularMeter7.ForceDim = false;
            this.angularMeter7.Location = new System.Drawing.Point(105, 285);
            this.angularMeter7.MeterLabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.angularMeter7.Name = "angularMeter7";
            this.angularMeter7.OverrideDesignMode = false;
            this.angularMeter7.ShowPointer = true;
            this.angularMeter7.Size = new System.Drawing.Size(272, 88);
            this.angularMeter7.TabIndex = 25;
            this.angularMeter7.TabStop = false;
            this.angularMeter7.Text = "angularMeter7";
            this.angularMeter7.TickLabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.angularMeter7.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            // 
            // labelLed5
            // 
            this.labelLed5.BaseSize = new System.Drawing.SizeF(96F, 88F);
            this.labelLed5.ControlId = new System.Guid("3e994db1-d937-43c8-9a03-ef9c879ef788");
            this.labelLed5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.labelLed5.ForceDim = false;
            this.labelLed5.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.labelLed5.Location = new System.Drawing.Point(3, 379);
            this.labelLed5.Name = "labelLed5";
            this.labelLed5.OverrideDesignMode = false;
            this.labelLed5.Size = new System.Drawing.Size(96, 88);
            this.labelLed5.TabIndex = 29;
            this.labelLed5.TabStop = false;
            this.labelLed5.Text = "labelLed5";
            // 
            // angularMeter9
            // 
            this.angularMeter9.BaseSize = new System.Drawing.SizeF(272F, 88F);
            this.angularMeter9.ControlId = new System.Guid("dc24100a-3713-4520-a984-d7f318ceb45f");
            this.angularMeter9.ForceDim = false;
            this.angularMeter9.Location = new System.Drawing.Point(105, 379);
            this.angularMeter9.MeterLabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.angularMeter9.Name = "angularMeter9";
            this.angularMeter9.OverrideDesignMode = false;
            this.angularMeter9.ShowPointer = true;
            this.angularMeter9.Size = new System.Drawing.Size(272, 88);
            this.angularMeter9.TabIndex = 30;
            this.angularMeter9.TabStop = false;
            this.angularMeter9.Text = "angularMeter2";
            this.angularMeter9.TickLabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.angularMeter9.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            // 
            // angularMeter11
            // 
            this.angularMeter11.BaseSize = new System.Drawing.SizeF(272F, 88F);
            this.angularMeter11.ControlId = new System.Guid("dc24100a-3713-4520-a984-d7f318ceb45f");
            this.angularMeter11.ForceDim = false;
            this.angularMeter11.Location = new System.Drawing.Point(105, 473);
            this.angularMeter11.MeterLabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.angularMeter11.Name = "angularMeter11";
            this.angularMeter11.OverrideDesignMode = false;
            this.angularMeter11.ShowPointer = true;
            this.angularMeter11.Size = new System.Drawing.Size(272, 88);
            this.angularMeter11.TabIndex = 31;
            this.angularMeter11.TabStop = false;
            this.angularMeter11.Text = "angularMeter4";
            this.angularMeter11.TickLabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.angularMeter11.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            // 
            // angularMeter13
            // 
            this.angularMeter13.BaseSize = new System.Drawing.SizeF(272F, 88F);
            this.angularMeter13.ControlId = new System.Guid("dc24100a-3713-4520-a984-d7f318ceb45f");
            this.angularMeter13.ForceDim = false;
            this.angularMeter13.Location = new System.Drawing.Point(105, 567);
            this.angularMeter13.MeterLabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.angularMeter13.Name = "angularMeter13";
            this.angularMeter13.OverrideDesignMode = false;
            this.angularMeter13.ShowPointer = true;
            this.angularMeter13.Size = new System.Drawing.Size(272, 88);
            this.angularMeter13.TabIndex = 32;
            this.angularMeter13.TabStop = false;
            this.angularMeter13.Text = "angularMeter5";
            this.angularMeter13.TickLabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.angularMeter13.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            // 
            // labelLed6
            // 
            this.labelLed6.BaseSize = new System.Drawing.SizeF(96F, 88F);
            this.labelLed6.ControlId = new System.Guid("3e994db1-d937-43c8-9a03-ef9c879ef788");
            this.labelLed6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.labelLed6.ForceDim = false;
            this.labelLed6.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.labelLed6.Location = new System.Drawing.Point(3, 473);
            this.labelLed6.Name = "labelLed6";
            this.labelLed6.OverrideDesignMode = false;
            this.labelLed6.Size = new System.Drawing.Size(96, 88);
            this.labelLed6.TabIndex = 35;
            this.labelLed6.TabStop = false;
            this.labelLed6.Text = "labelLed7";
            // 
            // labelLed7
            // 
            this.labelLed7.BaseSize = new System.Drawing.SizeF(96F, 88F);
            this.labelLed7.ControlId = new System.Guid("3e994db1-d937-43c8-9a03-ef9c879ef788");
            this.labelLed7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.labelLed7.ForceDim = false;
            this.labelLed7.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.labelLed7.Location = new System.Drawing.Point(3, 567);
            this.labelLed7.Name = "labelLed7";
            this.labelLed7.OverrideDesignMode = false;
            this.labelLed7.Size = new System.Drawing.Size(96, 88);
            this.labelLed7.TabIndex = 34;
            this.labelLed7.TabStop = false;
            this.labelLed7.Text = "labelLed6";
            // 
            // angularMeter2
            // 
            this.angularMeter2.BaseSize = new System.Drawing.SizeF(272F, 88F);
            this.angularMeter2.ControlId = new System.Guid("dc24100a-3713-4520-a984-d7f318ceb45f");
            this.angularMeter2.ForceDim = false;
            this.angularMeter2.Location = new System.Drawing.Point(383, 3);
            this.angularMeter2.MeterLabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.angularMeter2.Name = "angularMeter2";
            this.angularMeter2.OverrideDesignMode = false;
            this.angularMeter2.ShowPointer = true;
            this.angularMeter2.Size = new System.Drawing.Size(272, 88);
            this.angularMeter2.TabIndex = 33;
            this.angularMeter2.TabStop = false;
            this.angularMeter2.Text = "angularMeter6";
            this.angularMeter2.TickLabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.angularMeter2.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            // 
            // angularMeter8
            // 
            this.angularMeter8.BaseSize = new System.Drawing.SizeF(272F, 88F);
            this.angularMeter8.ControlId = new System.Guid("dc24100a-3713-4520-a984-d7f318ceb45f");
            this.angularMeter8.ForceDim = false;
            this.angularMeter8.Location = new System.Drawing.Point(383, 285);
            this.angularMeter8.MeterLabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.angularMeter8.Name = "angularMeter8";
            this.angularMeter8.OverrideDesignMode = false;
            this.angularMeter8.ShowPointer = true;
            this.angularMeter8.Size = new System.Drawing.Size(272, 88);
            this.angularMeter8.TabIndex = 38;
            this.angularMeter8.TabStop = false;
            this.angularMeter8.Text = "angularMeter10";
            this.angularMeter8.TickLabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.angularMeter8.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            // 
            // angularMeter10
            // 
            this.angularMeter10.BaseSize = new System.Drawing.SizeF(272F, 88F);
            this.angularMeter10.ControlId = new System.Guid("dc24100a-3713-4520-a984-d7f318ceb45f");
            this.angularMeter10.ForceDim = false;
            this.angularMeter10.Location = new System.Drawing.Point(383, 379);
            this.angularMeter10.MeterLabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.angularMeter10.Name = "angularMeter10";
            this.angularMeter10.OverrideDesignMode = false;
            this.angularMeter10.ShowPointer = true;
            this.angularMeter10.Size = new System.Drawing.Size(272, 88);
            this.angularMeter10.TabIndex = 37;
            this.angularMeter10.TabStop = false;
            this.angularMeter10.Text = "angularMeter8";
            this.angularMeter10.TickLabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.angularMeter10.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            // 
            // angularMeter12
            // 
            this.angularMeter12.BaseSize = new System.Drawing.SizeF(272F, 88F);
            this.angularMeter12.ControlId = new System.Guid("dc24100a-3713-4520-a984-d7f318ceb45f");
            this.angularMeter12.ForceDim = false;
            this.angularMeter12.Location = new System.Drawing.Point(383, 473);
            this.angularMeter12.MeterLabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.angularMeter12.Name = "angularMeter12";
            this.angularMeter12.OverrideDesignMode = false;
            this.angularMeter12.ShowPointer = true;
            this.angularMeter12.Size = new System.Drawing.Size(272, 88);
            this.angularMeter12.TabIndex = 39;
            this.angularMeter12.TabStop = false;
            this.angularMeter12.Text = "angularMeter11";
            this.angularMeter12.TickLabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.angularMeter12.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            // 
            // angularMeter6
            // 
            this.angularMeter6.BaseSize = new System.Drawing.SizeF(272F, 88F);
            this.angularMeter6.ControlId = new System.Guid("dc24100a-3713-4520-a984-d7f318ceb45f");
            this.angularMeter6.ForceDim = false;
            this.angularMeter6.Location = new System.Drawing.Point(383, 191);
            this.angularMeter6.MeterLabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.angularMeter6.Name = "angularMeter6";
            this.angularMeter6.OverrideDesignMode = false;
            this.angularMeter6.ShowPointer = true;
            this.angularMeter6.Size = new System.Drawing.Size(272, 88);
            this.angularMeter6.TabIndex = 40;
            this.angularMeter6.TabStop = false;
            this.angularMeter6.Text = "angularMeter12";
            this.angularMeter6.TickLabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.angularMeter6.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            // 
            // angularMeter4
            // 
            this.angularMeter4.BaseSize = new System.Drawing.SizeF(272F, 88F);
            this.angularMeter4.ControlId = new System.Guid("dc24100a-3713-4520-a984-d7f318ceb45f");
            this.angularMeter4.ForceDim = false;
            this.angularMeter4.Location = new System.Drawing.Point(383, 97);
            this.angularMeter4.MeterLabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.angularMeter4.Name = "angularMeter4";
            this.angularMeter4.OverrideDesignMode = false;
            this.angularMeter4.ShowPointer = true;
            this.angularMeter4.Size = new System.Drawing.Size(272, 88);
            this.angularMeter4.TabIndex = 41;
            this.angularMeter4.TabStop = false;
            this.angularMeter4.Text = "angularMeter13";
            this.angularMeter4.TickLabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.angularMeter4.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            // 
            // angularMeter14
            // 
            this.angularMeter14.BaseSize = new System.Drawing.SizeF(272F, 88F);
            this.angularMeter14.ControlId = new System.Guid("dc24100a-3713-4520-a984-d7f318ceb45f");
            this.angularMeter14.ForceDim = false;
            this.angularMeter14.Location = new System.Drawing.Point(383, 567);
            this.angularMeter14.MeterLabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.angularMeter14.Name = "angularMeter14";
            this.angularMeter14.OverrideDesignMode = false;
            this.angularMeter14.ShowPointer = true;
            this.angularMeter14.Size = new System.Drawing.Size(272, 88);
            this.angularMeter14.TabIndex = 42;
            this.angularMeter14.TabStop = false;
            this.angularMeter14.Text = "angularMeter14";
            this.angularMeter14.TickLabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.angularMeter14.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            // 
            // angularMeter15
            // 
            this.angularMeter15.BaseSize = new System.Drawing.SizeF(272F, 88F);
            this.angularMeter15.ControlId = new System.Guid("dc24100a-3713-4520-a984-d7f318ceb45f");
            this.angularMeter15.ForceDim = false;
            this.angularMeter15.Location = new System.Drawing.Point(105, 661);
            this.angularMeter15.MeterLabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.angularMeter15.Name = "angularMeter15";
            this.angularMeter15.OverrideDesignMode = false;
            this.angularMeter15.ShowPointer = true;
            this.angularMeter15.Size = new System.Drawing.Size(272, 88);
            this.angularMeter15.TabIndex = 43;
            this.angularMeter15.TabStop = false;
            this.angularMeter15.Text = "angularMeter15";
            this.angularMeter15.TickLabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.angularMeter15.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            // 
            // angularMeter16
            // 
            this.angularMeter16.BaseSize = new System.Drawing.SizeF(272F, 88F);
            this.angularMeter16.ControlId = new System.Guid("dc24100a-3713-4520-a984-d7f318ceb45f");
            this.angularMeter16.ForceDim = false;
            this.angularMeter16.Location = new System.Drawing.Point(383, 661);
            this.angularMeter16.MeterLabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.angularMeter16.Name = "angularMeter16";
            this.angularMeter16.OverrideDesignMode = false;
            this.angularMeter16.ShowPointer = true;
            this.angularMeter16.Size = new System.Drawing.Size(272, 88);
            this.angularMeter16.TabIndex = 44;
            this.angularMeter16.TabStop = false;
            this.angularMeter16.Text = "angularMeter16";
            this.angularMeter16.TickLabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.angularMeter16.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            // 
            // ArcherBaseStationDefaultView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Gray;
            this.Controls.Add(this.tlpMain);
            this.Name = "ArcherBaseStationDefaultView";
            this.Size = new System.Drawing.Size(773, 921);
            this.tlpMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.labelLed8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.angularMeter5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelLed3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.angularMeter1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelLed1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelLed2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.angularMeter3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelLed4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.angularMeter7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelLed5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.angularMeter9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.angularMeter11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.angularMeter13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelLed6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelLed7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.angularMeter2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.angularMeter8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.angularMeter10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.angularMeter12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.angularMeter6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.angularMeter4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.angularMeter14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.angularMeter15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.angularMeter16)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
