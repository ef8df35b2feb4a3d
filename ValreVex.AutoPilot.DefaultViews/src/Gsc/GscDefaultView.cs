/*
 * Shows a GSC unit's channels as sixteen channel sets. Each set pairs a meter (name label, bar,
 * number and units), a status LED with its label, and a raise/lower button pair.
 * InitializeChannelControls builds m_controls, where list position is the zero-based channel
 * number; Settings.NumberGscTopToBottom picks one of two layouts. The three Configure methods take
 * that channel number, hide or fill the matching set from MyUnit, and report whether it is shown
 * or, for commands, which buttons they set up. OnLoad removes each empty section of tlpMain before
 * showing it. Live NewValue and NewStatus events are moved onto the UI thread and written to the
 * same sets.
 */
namespace ValreVex.AutoPilot.DefaultViews.Gsc
{
    using ValreVex.AutoPilot.CustomViews;
    using ValreVex.AutoPilot.CustomViews.UI;
    using ValreVex.Core.UI;
    using ValreVex.RemoteControls.Gsc;
    using ValreVex.RemoteControls.ObjectModel;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    // The default views' settings, not the GSC library's own Settings of the same name.
    using Settings = ValreVex.AutoPilot.DefaultViews.Settings;

    /// <summary>
    /// GscView is used to display the channels on a GSC remote control. It supplies LinearMeters for the meter channels on
    /// the control, Leds for the status channels and buttons for the command channels.
    /// </summary>
    /// <seealso cref="DefaultViewBase" />
    /// <seealso cref="ValreVex.RemoteControls.Gsc.GscUnit" />
    public class GscDefaultView : DefaultViewBase
    {
        /// <summary>
        /// The collection of CustomControls representing the Gsc channels.
        /// </summary>
        private IList<ControlSet> m_controls;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #region Controls

        /// <summary>
        /// Outer one-column table with three rows: meters in row 0, status in row 1 and commands in
        /// row 2. It starts hidden, and OnLoad may delete rows from it.
        /// </summary>
        System.Windows.Forms.TableLayoutPanel tlpMain;
        /// <summary>
        /// Nine-column meter grid. Meters 1-8 fill columns 0-3 (name, bar, number, units) down rows
        /// 0-7, a 16-pixel spacer column follows, and meters 9-16 fill columns 5-8 on the same
        /// rows.
        /// </summary>
        System.Windows.Forms.TableLayoutPanel tlpMeters;
        /// <summary>
        /// Units labels hold the designer text XXXX until ConfigureMeterChannel replaces it with
        /// the channel's Units.
        /// </summary>
        System.Windows.Forms.Label lblUnits16;
        /// <summary>
        /// The number display for a meter; ConfigureMeterChannel gives it the same limits as the
        /// bar, except for its normal colour.
        /// </summary>
        TextMeter tm16;
        /// <summary>
        /// The bar display for a meter; its designer NormalColor of Lime is replaced by the
        /// channel's ColorNormal.
        /// </summary>
        LinearMeter lm16;
        System.Windows.Forms.Label lblMeter16;
        System.Windows.Forms.Label lblUnits8;
        TextMeter tm8;
        LinearMeter lm8;
        System.Windows.Forms.Label lblMeter8;
        System.Windows.Forms.Label lblUnits15;
        TextMeter tm15;
        LinearMeter lm15;
        System.Windows.Forms.Label lblMeter15;
        System.Windows.Forms.Label lblUnits7;
        TextMeter tm7;
        LinearMeter lm7;
        System.Windows.Forms.Label lblMeter7;
        System.Windows.Forms.Label lblUnits14;
        TextMeter tm14;
        LinearMeter lm14;
        System.Windows.Forms.Label lblMeter14;
        System.Windows.Forms.Label lblUnits6;
        TextMeter tm6;
        LinearMeter lm6;
        System.Windows.Forms.Label lblMeter6;
        System.Windows.Forms.Label lblUnits13;
        TextMeter tm13;
        LinearMeter lm13;
        System.Windows.Forms.Label lblMeter13;
        System.Windows.Forms.Label lblUnits5;
        TextMeter tm5;
        LinearMeter lm5;
        System.Windows.Forms.Label lblMeter5;
        System.Windows.Forms.Label lblUnits12;
        TextMeter tm12;
        LinearMeter lm12;
        System.Windows.Forms.Label lblMeter12;
        System.Windows.Forms.Label lblUnits4;
        TextMeter tm4;
        LinearMeter lm4;
        System.Windows.Forms.Label lblMeter4;
        System.Windows.Forms.Label lblUnits11;
        TextMeter tm11;
        LinearMeter lm11;
        System.Windows.Forms.Label lblMeter11;
        System.Windows.Forms.Label lblUnits3;
        TextMeter tm3;
        LinearMeter lm3;
        System.Windows.Forms.Label lblMeter3;
        System.Windows.Forms.Label lblUnits10;
        TextMeter tm10;
        LinearMeter lm10;
        System.Windows.Forms.Label lblMeter10;
        System.Windows.Forms.Label lblUnits2;
        TextMeter tm2;
        LinearMeter lm2;
        System.Windows.Forms.Label lblMeter2;
        System.Windows.Forms.Label lblUnits9;
        TextMeter tm9;
        LinearMeter lm9;
        System.Windows.Forms.Label lblMeter9;
        /// <summary>
        /// Name labels show their meter number from the designer until ConfigureMeterChannel sets
        /// the channel's Label.
        /// </summary>
        System.Windows.Forms.Label lblMeter1;
        System.Windows.Forms.Label lblUnits1;
        LinearMeter lm1;
        TextMeter tm1;
        /// <summary>
        /// Nine-column status grid of LED and label pairs in four groups at columns 0-1, 2-3, 5-6
        /// and 7-8, with a spacer at column 4. LEDs run down each group: led1-4 in column 0, led5-8
        /// in column 2, led9-12 in column 5 and led13-16 in column 7.
        /// </summary>
        System.Windows.Forms.TableLayoutPanel tlpStatus;
        /// <summary>
        /// The designer OnColor and OffColor are only defaults; ConfigureStatusChannel sets both
        /// colours from the channel.
        /// </summary>
        RoundLed led16;
        RoundLed led12;
        RoundLed led8;
        RoundLed led4;
        RoundLed led15;
        RoundLed led11;
        RoundLed led7;
        RoundLed led3;
        RoundLed led14;
        RoundLed led10;
        RoundLed led6;
        RoundLed led2;
        RoundLed led13;
        RoundLed led9;
        RoundLed led5;
        RoundLed led1;
        /// <summary>
        /// Five-column command grid: A then B buttons for channels 1-8 in columns 0-1, a spacer at
        /// column 2, and 9-16 in columns 3-4, one channel per row.
        /// </summary>
        System.Windows.Forms.TableLayoutPanel tlpCommands;
        /// <summary>
        /// Status labels show their number until ConfigureStatusChannel writes the channel's
        /// CurrentLabel.
        /// </summary>
        System.Windows.Forms.Label lblStatus1;
        System.Windows.Forms.Label lblStatus2;
        System.Windows.Forms.Label lblStatus3;
        System.Windows.Forms.Label lblStatus4;
        System.Windows.Forms.Label lblStatus5;
        System.Windows.Forms.Label lblStatus6;
        System.Windows.Forms.Label lblStatus7;
        System.Windows.Forms.Label lblStatus8;
        System.Windows.Forms.Label lblStatus9;
        System.Windows.Forms.Label lblStatus10;
        System.Windows.Forms.Label lblStatus11;
        System.Windows.Forms.Label lblStatus12;
        System.Windows.Forms.Label lblStatus13;
        System.Windows.Forms.Label lblStatus14;
        System.Windows.Forms.Label lblStatus15;
        System.Windows.Forms.Label lblStatus16;
        /// <summary>
        /// All A buttons are wired to cmdA_Click (raise) and all B buttons to cmdB_Click (lower) in
        /// InitializeComponent.
        /// </summary>
        System.Windows.Forms.Button btn1A;
        System.Windows.Forms.Button btn2A;
        System.Windows.Forms.Button btn6A;
        System.Windows.Forms.Button btn5A;
        System.Windows.Forms.Button btn4A;
        System.Windows.Forms.Button btn3A;
        System.Windows.Forms.Button btn1B;
        System.Windows.Forms.Button btn2B;
        System.Windows.Forms.Button btn3B;
        System.Windows.Forms.Button btn4B;
        System.Windows.Forms.Button btn5B;
        System.Windows.Forms.Button btn6B;
        System.Windows.Forms.Button btn7B;
        System.Windows.Forms.Button btn8B;
        System.Windows.Forms.Button btn8A;
        System.Windows.Forms.Button btn7A;
        System.Windows.Forms.Button btn9A;
        System.Windows.Forms.Button btn9B;
        System.Windows.Forms.Button btn10A;
        System.Windows.Forms.Button btn10B;
        System.Windows.Forms.Button btn11A;
        System.Windows.Forms.Button btn11B;
        System.Windows.Forms.Button btn12A;
        System.Windows.Forms.Button btn12B;
        System.Windows.Forms.Button btn13A;
        System.Windows.Forms.Button btn13B;
        System.Windows.Forms.Button btn14A;
        System.Windows.Forms.Button btn14B;
        System.Windows.Forms.Button btn15A;
        System.Windows.Forms.Button btn15B;
        System.Windows.Forms.Button btn16A;
        System.Windows.Forms.Button btn16B; 
        #endregion

        /// <summary>
        /// Gets the GSC unit for this control as a <see cref="GscUnit"/> instead of the generic unit returned by the eponymous property
        /// in the base class.
        /// </summary>
        /// <value>
        /// The GSC unit.
        /// </value>
        public GscUnit MyGscUnit
        {
            // This cast throws InvalidCastException if the base unit is not a GscUnit; the
            // designer constructor leaves no unit at all, so callers must not read this there.
            get { return (GscUnit) MyUnit; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GscDefaultView"/> class.
        /// </summary>
        /// <remarks>
        /// This object is intented to be used in the Visual Studio Designer.
        /// </remarks>
        public GscDefaultView()
        {
            // Used only by the designer. No unit is supplied, so OnLoad's MyUnit null check keeps
            // tlpMain hidden.
            InitializeComponent();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GscDefaultView" /> class.
        /// <param name="unit">The GSC unit</param>
        /// </summary>
        public GscDefaultView(GscUnit unit) : base(unit)
        {
            // InitializeChannelControls reads the fields set by this call, so it only gets real
            // controls if it runs afterwards.
            InitializeComponent();
        }

        /// <summary>
        /// Sets up the collection of Custom controls witht the GSC controls.
        /// </summary>
        protected override void InitializeChannelControls()
        {
            // List position is the zero-based channel number used by every Configure method and
            // event handler, so it must hold exactly sixteen sets in channel order.
            m_controls = new List<ControlSet>();
            // In this ordering channel index i uses meter, LED, label and buttons numbered i+1.
            // Meters run down the left grid column (1-8) and then the right (9-16). LEDs run down
            // four columns of four: led1-4, led5-8, led9-12, led13-16.
            if (Settings.NumberGscTopToBottom)
            {
                // Index 0 takes the top-left cell of every grid: meter 1 in row 0, led1 at the top
                // of the first LED column and buttons 1A and 1B in row 0.
                m_controls.Add(new ControlSet(lblMeter1, lblUnits1, lm1, tm1, led1, lblStatus1, btn1A, btn1B));
                m_controls.Add(new ControlSet(lblMeter2, lblUnits2, lm2, tm2, led2, lblStatus2, btn2A, btn2B));
                m_controls.Add(new ControlSet(lblMeter3, lblUnits3, lm3, tm3, led3, lblStatus3, btn3A, btn3B));
                m_controls.Add(new ControlSet(lblMeter4, lblUnits4, lm4, tm4, led4, lblStatus4, btn4A, btn4B));
                m_controls.Add(new ControlSet(lblMeter5, lblUnits5, lm5, tm5, led5, lblStatus5, btn5A, btn5B));
                m_controls.Add(new ControlSet(lblMeter6, lblUnits6, lm6, tm6, led6, lblStatus6, btn6A, btn6B));
                m_controls.Add(new ControlSet(lblMeter7, lblUnits7, lm7, tm7, led7, lblStatus7, btn7A, btn7B));
                // Index 7 ends the left meter column at row 7 and led8 ends the second LED column.
                m_controls.Add(new ControlSet(lblMeter8, lblUnits8, lm8, tm8, led8, lblStatus8, btn8A, btn8B));
                // Index 8 restarts at the top of the right meter column (grid column 5, row 0), at
                // led9 at the top of the third LED column, and at btn9A/btn9B in row 0 of the
                // right button pair.
                m_controls.Add(new ControlSet(lblMeter9, lblUnits9, lm9, tm9, led9, lblStatus9, btn9A, btn9B));
                m_controls.Add(new ControlSet(lblMeter10, lblUnits10, lm10, tm10, led10, lblStatus10, btn10A, btn10B));
                m_controls.Add(new ControlSet(lblMeter11, lblUnits11, lm11, tm11, led11, lblStatus11, btn11A, btn11B));
                m_controls.Add(new ControlSet(lblMeter12, lblUnits12, lm12, tm12, led12, lblStatus12, btn12A, btn12B));
                m_controls.Add(new ControlSet(lblMeter13, lblUnits13, lm13, tm13, led13, lblStatus13, btn13A, btn13B));
                m_controls.Add(new ControlSet(lblMeter14, lblUnits14, lm14, tm14, led14, lblStatus14, btn14A, btn14B));
                m_controls.Add(new ControlSet(lblMeter15, lblUnits15, lm15, tm15, led15, lblStatus15, btn15A, btn15B));
                // Index 15 is the bottom-right cell of each grid.
                m_controls.Add(new ControlSet(lblMeter16, lblUnits16, lm16, tm16, led16, lblStatus16, btn16A, btn16B));
            }
            else
            {
                // In this ordering channels read left to right across rows instead of down
                // columns. The meter sets alternate between the left grid column (1-8) and the
                // right (9-16). For example, index 2 gets meter 2 and index 3 gets meter 10.
                m_controls.Add(new ControlSet(lblMeter1, lblUnits1, lm1, tm1, led1, lblStatus1, btn1A, btn1B));
                // Index 1 takes meter 9 and buttons 9A and 9B, which share row 0 with meter 1 and
                // buttons 1A and 1B. In this ordering the commands therefore also read across each
                // row.
                m_controls.Add(new ControlSet(lblMeter9, lblUnits9, lm9, tm9, led9, lblStatus9, btn9A, btn9B));
                m_controls.Add(new ControlSet(lblMeter2, lblUnits2, lm2, tm2, led2, lblStatus2, btn2A, btn2B));
                m_controls.Add(new ControlSet(lblMeter10, lblUnits10, lm10, tm10, led10, lblStatus10, btn10A, btn10B));
                m_controls.Add(new ControlSet(lblMeter3, lblUnits3, lm3, tm3, led3, lblStatus3, btn3A, btn3B));
                m_controls.Add(new ControlSet(lblMeter11, lblUnits11, lm11, tm11, led11, lblStatus11, btn11A, btn11B));
                m_controls.Add(new ControlSet(lblMeter4, lblUnits4, lm4, tm4, led4, lblStatus4, btn4A, btn4B));
                m_controls.Add(new ControlSet(lblMeter12, lblUnits12, lm12, tm12, led12, lblStatus12, btn12A, btn12B));
                m_controls.Add(new ControlSet(lblMeter5, lblUnits5, lm5, tm5, led5, lblStatus5, btn5A, btn5B));
                m_controls.Add(new ControlSet(lblMeter13, lblUnits13, lm13, tm13, led13, lblStatus13, btn13A, btn13B));
                m_controls.Add(new ControlSet(lblMeter6, lblUnits6, lm6, tm6, led6, lblStatus6, btn6A, btn6B));
                m_controls.Add(new ControlSet(lblMeter14, lblUnits14, lm14, tm14, led14, lblStatus14, btn14A, btn14B));
                m_controls.Add(new ControlSet(lblMeter7, lblUnits7, lm7, tm7, led7, lblStatus7, btn7A, btn7B));
                m_controls.Add(new ControlSet(lblMeter15, lblUnits15, lm15, tm15, led15, lblStatus15, btn15A, btn15B));
                m_controls.Add(new ControlSet(lblMeter8, lblUnits8, lm8, tm8, led8, lblStatus8, btn8A, btn8B));
                // Index 15 again ends at meter 16, bottom right, so both orderings cover all
                // sixteen sets exactly once.
                m_controls.Add(new ControlSet(lblMeter16, lblUnits16, lm16, tm16, led16, lblStatus16, btn16A, btn16B));

                // The LED grid has four columns rather than two, so the LEDs set by the
                // constructor calls above are overwritten to read across each row of four. For
                // example, indices 0-3 take led1, led5, led9 and led13, which is the whole top
                // row.
                m_controls[0].Led = led1;
                // Index i gets the LED at row i / 4, column i % 4. For example, index 4 is row 1,
                // column 0, which holds led2. The LED given by the constructor above (led3 for
                // index 4) is discarded.
                m_controls[4].Led = led2;
                m_controls[8].Led = led3;
                m_controls[12].Led = led4;
                // Index 1 is row 0, column 1, the top of the second LED column, which holds led5.
                m_controls[1].Led = led5;
                m_controls[5].Led = led6;
                m_controls[9].Led = led7;
                m_controls[13].Led = led8;
                m_controls[2].Led = led9;
                m_controls[6].Led = led10;
                m_controls[10].Led = led11;
                m_controls[14].Led = led12;
                m_controls[3].Led = led13;
                m_controls[7].Led = led14;
                m_controls[11].Led = led15;
                // Index 15 is row 3, column 3, which holds led16. This mapping is a one-to-one
                // reshuffle, so no LED is shared between two channels.
                m_controls[15].Led = led16;

                // Status labels must follow the same remapping as the LEDs, or a label would sit
                // beside another channel's LED.
                m_controls[0].StatusLabel = lblStatus1;
                // Uses the same index-to-cell rule as the LEDs; lblStatus2 sits next to led2 in
                // row 1 of the first group.
                m_controls[4].StatusLabel = lblStatus2;
                m_controls[8].StatusLabel = lblStatus3;
                m_controls[12].StatusLabel = lblStatus4;
                m_controls[1].StatusLabel = lblStatus5;
                m_controls[5].StatusLabel = lblStatus6;
                m_controls[9].StatusLabel = lblStatus7;
                m_controls[13].StatusLabel = lblStatus8;
                m_controls[2].StatusLabel = lblStatus9;
                m_controls[6].StatusLabel = lblStatus10;
                m_controls[10].StatusLabel = lblStatus11;
                m_controls[14].StatusLabel = lblStatus12;
                m_controls[3].StatusLabel = lblStatus13;
                m_controls[7].StatusLabel = lblStatus14;
                m_controls[11].StatusLabel = lblStatus15;
                m_controls[15].StatusLabel = lblStatus16;
            }
        }

        /// <summary>
        /// Sets up the specified Gsc channel.
        /// </summary>
        /// <param name="channel">The Gsc channel.</param>
        /// <returns>
        /// The list of UI buttons relating to the channel.
        /// </returns>
        protected override Button[] ConfigureCommandChannel(int channel)
        {
            // Stays null when the channel is unused, so callers can tell an empty channel by the
            // null return.
            Button[] buttons = null;

            // localise handle to box
            ControlSet box;
            // Bounds check on channel is not done before this index, so channel must be 0-15 to
            // match the sixteen control sets.
            box = m_controls[channel];

            // The count test comes first so CommandChannels is never indexed past the unit's
            // command channel count. A channel whose text is empty counts as unused.
            if ((channel >= MyGscUnit.CommandChannelCount) || string.IsNullOrEmpty(MyUnit.CommandChannels[channel].ToString()))
            {
                // nothing to display in this control box
                box.CommandA.Visible = false;
                // Hidden buttons stay in the layout; null is returned so no command is wired for
                // this channel.
                box.CommandB.Visible = false;
            }
            else
            {
                // display command buttons
                var command = MyUnit.CommandChannels[channel];

                // B is the lower command and A the raise command, matching cmdB_Click calling
                // Lower and cmdA_Click calling Raise.
                box.CommandB.Text = command.LowerLabel;
                // Button captions come from the channel, replacing the designer text such as 1A or
                // 1B.
                box.CommandA.Text = command.RaiseLabel;
                // The array holds the lower button first and the raise button second. Keep this
                // order if the base class relies on it.
                buttons = new[] {m_controls[channel].CommandB, m_controls[channel].CommandA};
            }

            // Returns either null or a two-element array, never an empty array.
            return buttons;
        }

        /// <summary>
        /// Sets up the specified Gsc channel.
        /// </summary>
        /// <param name="channel">The Gsc channel.</param>
        /// <returns>
        /// True if the channel was configured, otherwise false.
        /// </returns>
        protected override bool ConfigureMeterChannel(int channel)
        {
            // is this channel to be used?
            bool display = (channel < MyGscUnit.MeterChannelCount) && !string.IsNullOrEmpty(MyUnit.MeterChannels[channel].Label);

            // localise handle to box
            ControlSet box = m_controls[channel];

            // misc channel details
            box.MeterLabel.Visible = display;
            // Visibility is set for every channel, used or not, so a reconfigure also hides sets
            // that are no longer in use.
            box.LinearMeter.Visible = display;
            // The bar, number, name and units labels always share one visibility, so a set is
            // never half shown.
            box.TextMeter.Visible = display;
            box.UnitsLabel.Visible = display;

            // A meter is shown only if its index is within MeterChannelCount and it has a
            // non-empty Label. Status and command channels test ToString instead.
            if (display)
            {
                // meter exists - set up UI
                IMeterChannel meter = MyUnit.MeterChannels[channel];
                // Read once here at configure time; later changes arrive through the IsMuted flag
                // of NewValue events.
                bool isMuted;

                // Only channels that implement ISupportsBasicMuting can be muted; every other
                // channel is treated as unmuted.
                if (meter is ISupportsBasicMuting supportsBasicMutingChannel)
                {
                    // Reads the channel's current mute state through the optional interface.
                    isMuted = supportsBasicMutingChannel.IsMuted;
                }
                else
                {
                    // Channels without mute support are always drawn undimmed at configure time.
                    isMuted = false;
                }

                // meter labels
                box.MeterLabel.Text = meter.Label;
                // Units text replaces the XXXX placeholder; if Units is empty the label shows
                // nothing but stays visible.
                box.UnitsLabel.Text = meter.Units;

                // the linear meter
                box.LinearMeter.DecimalPlaces = meter.DecimalPlaces;
                // Limits run in the order second lower, first lower, first upper, second upper,
                // each with the matching colour set just below. The same values are copied to the
                // text meter so both displays change colour at the same points.
                box.LinearMeter.SecondLowerLimit = meter.Value2L;
                // The limits are copied as given and are not checked here, so their order (second
                // lower at or below first lower, and so on) is up to the channel.
                box.LinearMeter.FirstLowerLimit = meter.Value1L;
                box.LinearMeter.FirstUpperLimit = meter.Value1U;
                box.LinearMeter.SecondUpperLimit = meter.Value2U;

                // Colours follow the same order as the limits, from the outer lower band through
                // normal to the outer upper band.
                box.LinearMeter.SecondLowerLimitColor = meter.ColorLow2;
                box.LinearMeter.FirstLowerLimitColor = meter.ColorLow1;
                box.LinearMeter.NormalColor = meter.ColorNormal;
                box.LinearMeter.FirstUpperLimitColor = meter.ColorHigh1;
                box.LinearMeter.SecondUpperLimitColor = meter.ColorHigh2;

                // The range is set before Value so the bar has the channel's scale when the first
                // value arrives.
                box.LinearMeter.MinimumValue = meter.MinimumValue;
                box.LinearMeter.MaximumValue = meter.MaximumValue;
                // Starting value at configure time; NewValue events later overwrite it.
                box.LinearMeter.Value = meter.Value;
                // A muted channel is dimmed instead of hidden, so it keeps its place and last
                // value.
                box.LinearMeter.ForceDim = isMuted;

                // the text meter
                box.TextMeter.DecimalPlaces = meter.DecimalPlaces;
                // The text meter takes the same starting value and decimal places as the bar so
                // the two agree before the first event.
                box.TextMeter.Value = meter.Value;
                box.TextMeter.ForceDim = isMuted;

                // Copied limits keep the number's colour change in step with the bar.
                box.TextMeter.SecondLowerLimit = meter.Value2L;
                box.TextMeter.FirstLowerLimit = meter.Value1L;
                box.TextMeter.FirstUpperLimit = meter.Value1U;
                box.TextMeter.SecondUpperLimit = meter.Value2U;

                box.TextMeter.SecondLowerLimitColor = meter.ColorLow2;
                box.TextMeter.FirstLowerLimitColor = meter.ColorLow1;
                // Inside the normal band the text meter shows the window colour, so it reads like
                // a plain field. It takes a meter colour only once a limit is crossed.
                box.TextMeter.NormalColor = SystemColors.Window;
                // The upper colours, like the lower ones, are copied from the channel.
                box.TextMeter.FirstUpperLimitColor = meter.ColorHigh1;
                box.TextMeter.SecondUpperLimitColor = meter.ColorHigh2;

                // this forecolor makes the text easier to read when the underlying back color is showing.
                box.TextMeter.SecondLowerLimitForeColor = ColorUtility.GetForegroundColor(meter.ColorLow2);
                // Each band's text colour is derived from that band's back colour. No fore colour
                // is set for the normal band, which keeps the control's own text colour on the
                // window background.
                box.TextMeter.FirstLowerLimitForeColor = ColorUtility.GetForegroundColor(meter.ColorLow1);
                box.TextMeter.FirstUpperLimitForeColor = ColorUtility.GetForegroundColor(meter.ColorHigh1);
                box.TextMeter.SecondUpperLimitForeColor = ColorUtility.GetForegroundColor(meter.ColorHigh2);

                // remote control
                box.TextMeter.ChannelAdaptor = new MeterChannelAdaptor(MyUnit.NetworkName, MyUnit.UnitId, channel, false);
                // The adaptor is built from the unit's network name, unit id and this channel
                // number, then resolved against this view. Only the text meter gets an adaptor
                // here; the bar does not.
                box.TextMeter.ChannelAdaptor.Resolve(this);
            }

            // True means the set was shown and filled; false means it was hidden.
            return display;
        }

        /// <summary>
        /// Sets up the specified Gsc channel.
        /// </summary>
        /// <param name="channel">The Gsc channel.</param>
        /// <returns>
        /// True if the channel was configured, otherwise false.
        /// </returns>
        protected override bool ConfigureStatusChannel(int channel)
        {
            // is this channel to be used?
            bool display = (channel < MyGscUnit.StatusChannelCount) && !String.IsNullOrEmpty(MyUnit.StatusChannels[channel].ToString());

            // localise handle to box
            ControlSet box = m_controls[channel];

            // misc channel details
            box.Led.Visible = display;
            // The LED and its label are always shown or hidden together.
            box.StatusLabel.Visible = display;

            // Only an existing, named status channel is read further; hidden sets keep whatever
            // values they last had.
            if (display)
            {
                // switch exists - set up UI
                IStatusChannel s = MyUnit.StatusChannels[channel];

                // Same optional mute check as for meters.
                bool isMuted;

                if (s is ISupportsBasicMuting supportsBasicMutingChannel)
                {
                    // Reads the status channel's current mute state.
                    isMuted = supportsBasicMutingChannel.IsMuted;
                }
                else
                {
                    // Channels that cannot mute are treated as unmuted here.
                    isMuted = false;
                }

                // the on/off LED
                box.Led.OnColor = s.ColorOn;
                // Both colours come from the channel, replacing the designer off colour.
                box.Led.OffColor = s.ColorOff;
                // The LED gets its value only; the on and off colours set just above decide how
                // that value looks.
                box.Led.Value = s.Value;
                // Dims the LED at configure time; later mute changes arrive through NewStatus.
                box.Led.ForceDim = isMuted;

                // The label shows the channel's current label text, which may change with its
                // state and is re-read on every status event.
                box.StatusLabel.Text = s.CurrentLabel;
                // A muted channel greys its label and dims its LED, which matches the live update
                // in DefaultViewBase_NewStatus.
                box.StatusLabel.Enabled = !isMuted;

                // remote control
                box.Led.ChannelAdaptor = new StatusChannelAdaptor(MyUnit.NetworkName, MyUnit.UnitId, channel, false);
                // The adaptor treats the channel as active when its status is on.
                box.Led.ChannelAdaptor.StatusCondtion = StatusCondition.StatusChannel;
                // Resolve is called after the condition is set, so the adaptor is resolved with
                // that condition in place.
                box.Led.ChannelAdaptor.Resolve(this);
            }

            // True means the LED and label were shown and filled.
            return display;
        }

        /// <summary>
        /// Raises the <see cref="E:Load" /> event.
        /// </summary>
        /// <param name="e">Contains data related to the event.</param>
        protected override void OnLoad(EventArgs e)
        {
            // The base class runs its load handling first; only after that does this method read
            // StatusExists, MetersExist and CommandsExist.
            base.OnLoad(e);

            // The layout is trimmed only for a logged-in site. Otherwise tlpMain keeps its
            // designer state (Visible = false), so nothing is shown.
            if (MyUnit != null && MyUnit.MySite.SiteConnectionState == SiteConnectionState.LoggedIn)
            {
                // At least one section has something to show; otherwise the else branch below
                // warns instead.
                if (StatusExists || MetersExist || CommandsExist)
                {
                    // Holds the row of the section being removed, because RowStyles is indexed by
                    // row.
                    int row;

                    // Removing a section leaves the rows below it pointing one row too far, so
                    // each later section is moved up by one. Each block reads the current row
                    // again with GetRow because an earlier removal may already have moved it.
                    if (!MetersExist)
                    {
                        // Worked example with no meters: row is 0, the meter table and style 0 are
                        // removed, RowCount drops from 3 to 2, status moves from row 1 to 0 and
                        // commands from row 2 to 1.
                        row = tlpMain.GetRow(tlpMeters);
                        // The panel is only removed from the table, not disposed, so its controls
                        // stay reachable through the fields.
                        tlpMain.Controls.Remove(tlpMeters);
                        // RowStyles must shrink with RowCount. The last style is the 100 % fill
                        // row, so removing the last section leaves the one above it autosized.
                        tlpMain.RowStyles.RemoveAt(row);
                        // RowCount and RowStyles shrink together, so both still hold one entry per
                        // remaining section.
                        tlpMain.RowCount--;
                        // Status and commands both sit below meters, so both move up one row.
                        tlpMain.SetRow(tlpStatus, tlpMain.GetRow(tlpStatus) - 1);
                        tlpMain.SetRow(tlpCommands, tlpMain.GetRow(tlpCommands) - 1);
                    }

                    // With meters and status both missing, status is now at row 0. It is removed
                    // there, and commands move from row 1 to row 0.
                    if (!StatusExists)
                    {
                        // Reads the live row, which is 1 if meters remain and 0 if they were
                        // removed.
                        row = tlpMain.GetRow(tlpStatus);
                        tlpMain.Controls.Remove(tlpStatus);
                        tlpMain.RowStyles.RemoveAt(row);
                        tlpMain.RowCount--;
                        // Only commands need moving here, since status is the one being removed
                        // and meters sit above it.
                        tlpMain.SetRow(tlpCommands, tlpMain.GetRow(tlpCommands) - 1);
                    }

                    // Commands are last, so no other section needs moving when they go.
                    if (!CommandsExist)
                    {
                        // Depending on the earlier removals this is row 2, 1 or 0.
                        row = tlpMain.GetRow(tlpCommands);
                        tlpMain.Controls.Remove(tlpCommands);
                        tlpMain.RowStyles.RemoveAt(row);
                        // At least one section remains here, because this block is only reached
                        // when some section exists.
                        tlpMain.RowCount--;
                    }

                    // Shown only after the trimming is done, so unused sections never appear even
                    // briefly.
                    tlpMain.Visible = true;
                }
                else
                {
                    // The warning is not shown in the designer, where there is no live unit.
                    if (!DesignMode)
                    {
                        // tlpMain stays hidden, so the warning is all the view shows for a unit
                        // with no channels.
                        ShowWarning("There are no channels configured on this unit.");
                    }
                }
            }
        }

        /// <summary>
        /// Handles the NewStatus event of the <see cref="T:NotifyChannelDisplay" /> control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="NewStatusEventArgs" /> instance containing the event data.</param>
        protected override void DefaultViewBase_NewStatus(object sender, NewStatusEventArgs e)
        {
            // Channel events can arrive on threads other than the UI thread. The handler re-posts
            // itself with BeginInvoke and returns, so the controls are only touched on the UI
            // thread and the caller is not blocked.
            if (InvokeRequired)
            {
                // The array carries sender and e in parameter order, so the re-posted call
                // receives the same arguments on the UI thread.
                BeginInvoke(new EventHandler<NewStatusEventArgs>(DefaultViewBase_NewStatus), new[] { sender, e });
                // Returns straight away; the update happens only in the re-posted call.
                return;
            }

            // find the channel
            IStatusChannel s = (IStatusChannel)sender;

            // find the UI for this channel
            ControlSet box = m_controls[s.ChannelNumber];

            // update LED
            if (StatusChannels[s.ChannelNumber])
            {
                // The update is applied only if the base marks this channel as displayed, so
                // hidden controls do not receive values.
                box.Led.Value = e.StatusValue;
                // The label text is read from the channel itself rather than from the event
                // arguments.
                box.StatusLabel.Text = s.CurrentLabel;
                // The mute state from the event replaces the one set at configure time, dimming or
                // undimming the LED.
                box.Led.ForceDim = e.IsMuted;
                box.StatusLabel.Enabled = !e.IsMuted;
            }
        }

        /// <summary>
        /// Handles the <see cref="E:NewValue"/> event.
        /// </summary>
        /// <param name="sender">The <see cref="T:IMeterChannel" /> raising the event.</param>
        /// <param name="e">The <see cref="NewValueEventArgs" /> instance containing the event data.</param>
        protected override void DefaultViewBase_NewValue(object sender, NewValueEventArgs e)
        {
            // Re-posts to the UI thread the same way as the status handler.
            if (InvokeRequired)
            {
                // The array passes sender and e in parameter order to the re-posted call.
                BeginInvoke(new EventHandler<NewValueEventArgs>(DefaultViewBase_NewValue), new[] { sender, e });
                // Nothing is touched on the calling thread.
                return;
            }

            // find the channel
            IMeterChannel m = (IMeterChannel)sender;

            // find the UI for this channel
            ControlSet box = m_controls[m.ChannelNumber];

            // update meter
            if (MeterChannels[m.ChannelNumber])
            {
                // Both meters receive the same value and dim state so the bar and the number never
                // disagree.
                box.LinearMeter.Value = e.Value;
                // The event value goes to both meters without range checks; the meters' own
                // Minimum and Maximum apply.
                box.TextMeter.Value = e.Value;
                // Mute state comes from each event, so a channel can be dimmed and undimmed while
                // the view is open.
                box.LinearMeter.ForceDim = e.IsMuted;
                box.TextMeter.ForceDim = e.IsMuted;
            }
        }

        /// <summary>
        /// Handles the Click event of the cmdA control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void cmdA_Click(object sender, EventArgs e)
        {
            // Every A button is wired to this handler in InitializeComponent, so the sender is
            // always a Button.
            Raise((Button)sender);
        }

        /// <summary>
        /// Handles the Click event of the cmdB control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void cmdB_Click(object sender, EventArgs e)
        {
            // Every B button is wired to this handler, so the sender is always a Button.
            Lower((Button)sender);
        }
        #region Designer

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // The container is disposed only on an explicit Dispose and only when it exists.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            // Base cleanup runs last, after this class has released its own components.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.tlpMeters = new System.Windows.Forms.TableLayoutPanel();
            this.lblUnits16 = new System.Windows.Forms.Label();
            this.tm16 = new ValreVex.AutoPilot.CustomViews.UI.TextMeter();
            this.lm16 = new ValreVex.AutoPilot.CustomViews.UI.LinearMeter();
            this.lblMeter16 = new System.Windows.Forms.Label();
            this.lblUnits8 = new System.Windows.Forms.Label();
            this.tm8 = new ValreVex.AutoPilot.CustomViews.UI.TextMeter();
            this.lm8 = new ValreVex.AutoPilot.CustomViews.UI.LinearMeter();
            this.lblMeter8 = new System.Windows.Forms.Label();
            this.lblUnits15 = new System.Windows.Forms.Label();
            this.tm15 = new ValreVex.AutoPilot.CustomViews.UI.TextMeter();
            this.lm15 = new ValreVex.AutoPilot.CustomViews.UI.LinearMeter();
            this.lblMeter15 = new System.Windows.Forms.Label();
            this.lblUnits7 = new System.Windows.Forms.Label();
            this.tm7 = new ValreVex.AutoPilot.CustomViews.UI.TextMeter();
            this.lm7 = new ValreVex.AutoPilot.CustomViews.UI.LinearMeter();
            this.lblMeter7 = new System.Windows.Forms.Label();
            this.lblUnits14 = new System.Windows.Forms.Label();
            this.tm14 = new ValreVex.AutoPilot.CustomViews.UI.TextMeter();
            this.lm14 = new ValreVex.AutoPilot.CustomViews.UI.LinearMeter();
            this.lblMeter14 = new System.Windows.Forms.Label();
            this.lblUnits6 = new System.Windows.Forms.Label();
            this.tm6 = new ValreVex.AutoPilot.CustomViews.UI.TextMeter();
            this.lm6 = new ValreVex.AutoPilot.CustomViews.UI.LinearMeter();
            this.lblMeter6 = new System.Windows.Forms.Label();
            this.lblUnits13 = new System.Windows.Forms.Label();
            this.tm13 = new ValreVex.AutoPilot.CustomViews.UI.TextMeter();
            this.lm13 = new ValreVex.AutoPilot.CustomViews.UI.LinearMeter();
            this.lblMeter13 = new System.Windows.Forms.Label();
            this.lblUnits5 = new System.Windows.Forms.Label();
            this.tm5 = new ValreVex.AutoPilot.CustomViews.UI.TextMeter();
            this.lm5 = new ValreVex.AutoPilot.CustomViews.UI.LinearMeter();
            this.lblMeter5 = new System.Windows.Forms.Label();
            this.lblUnits12 = new System.Windows.Forms.Label();
            this.tm12 = new ValreVex.AutoPilot.CustomViews.UI.TextMeter();
            this.lm12 = new ValreVex.AutoPilot.CustomViews.UI.LinearMeter();
            this.lblMeter12 = new System.Windows.Forms.Label();
            this.lblUnits4 = new System.Windows.Forms.Label();
            this.tm4 = new ValreVex.AutoPilot.CustomViews.UI.TextMeter();
            this.lm4 = new ValreVex.AutoPilot.CustomViews.UI.LinearMeter();
            this.lblMeter4 = new System.Windows.Forms.Label();
            this.lblUnits11 = new System.Windows.Forms.Label();
            this.tm11 = new ValreVex.AutoPilot.CustomViews.UI.TextMeter();
            this.lm11 = new ValreVex.AutoPilot.CustomViews.UI.LinearMeter();
            this.lblMeter11 = new System.Windows.Forms.Label();
            this.lblUnits3 = new System.Windows.Forms.Label();
            this.tm3 = new ValreVex.AutoPilot.CustomViews.UI.TextMeter();
            this.lm3 = new ValreVex.AutoPilot.CustomViews.UI.LinearMeter();
            this.lblMeter3 = new System.Windows.Forms.Label();
            this.lblUnits10 = new System.Windows.Forms.Label();
            this.tm10 = new ValreVex.AutoPilot.CustomViews.UI.TextMeter();
            this.lm10 = new ValreVex.AutoPilot.CustomViews.UI.LinearMeter();
            this.lblMeter10 = new System.Windows.Forms.Label();
            this.lblUnits2 = new System.Windows.Forms.Label();
            this.tm2 = new ValreVex.AutoPilot.CustomViews.UI.TextMeter();
            this.lm2 = new ValreVex.AutoPilot.CustomViews.UI.LinearMeter();
            this.lblMeter2 = new System.Windows.Forms.Label();
            this.lblUnits9 = new System.Windows.Forms.Label();
            this.tm9 = new ValreVex.AutoPilot.CustomViews.UI.TextMeter();
            this.lm9 = new ValreVex.AutoPilot.CustomViews.UI.LinearMeter();
            this.lblMeter9 = new System.Windows.Forms.Label();
            this.lblMeter1 = new System.Windows.Forms.Label();
            this.lblUnits1 = new System.Windows.Forms.Label();
            this.lm1 = new ValreVex.AutoPilot.CustomViews.UI.LinearMeter();
            this.tm1 = new ValreVex.AutoPilot.CustomViews.UI.TextMeter();
            this.tlpStatus = new System.Windows.Forms.TableLayoutPanel();
            this.lblStatus5 = new System.Windows.Forms.Label();
            this.led16 = new ValreVex.AutoPilot.CustomViews.UI.RoundLed();
            this.led12 = new ValreVex.AutoPilot.CustomViews.UI.RoundLed();
            this.led8 = new ValreVex.AutoPilot.CustomViews.UI.RoundLed();
            this.led4 = new ValreVex.AutoPilot.CustomViews.UI.RoundLed();
            this.led15 = new ValreVex.AutoPilot.CustomViews.UI.RoundLed();
            this.led11 = new ValreVex.AutoPilot.CustomViews.UI.RoundLed();
            this.led7 = new ValreVex.AutoPilot.CustomViews.UI.RoundLed();
            this.led3 = new ValreVex.AutoPilot.CustomViews.UI.RoundLed();
            this.led14 = new ValreVex.AutoPilot.CustomViews.UI.RoundLed();
            this.led10 = new ValreVex.AutoPilot.CustomViews.UI.RoundLed();
            this.led6 = new ValreVex.AutoPilot.CustomViews.UI.RoundLed();
            this.led2 = new ValreVex.AutoPilot.CustomViews.UI.RoundLed();
            this.led13 = new ValreVex.AutoPilot.CustomViews.UI.RoundLed();
            this.led9 = new ValreVex.AutoPilot.CustomViews.UI.RoundLed();
            this.led5 = new ValreVex.AutoPilot.CustomViews.UI.RoundLed();
            this.led1 = new ValreVex.AutoPilot.CustomViews.UI.RoundLed();
            this.lblStatus1 = new System.Windows.Forms.Label();
            this.lblStatus2 = new System.Windows.Forms.Label();
            this.lblStatus3 = new System.Windows.Forms.Label();
            this.lblStatus4 = new System.Windows.Forms.Label();
            this.lblStatus6 = new System.Windows.Forms.Label();
            this.lblStatus7 = new System.Windows.Forms.Label();
            this.lblStatus8 = new System.Windows.Forms.Label();
            this.lblStatus9 = new System.Windows.Forms.Label();
            this.lblStatus10 = new System.Windows.Forms.Label();
            this.lblStatus11 = new System.Windows.Forms.Label();
            this.lblStatus12 = new System.Windows.Forms.Label();
            this.lblStatus13 = new System.Windows.Forms.Label();
            this.lblStatus14 = new System.Windows.Forms.Label();
            this.lblStatus15 = new System.Windows.Forms.Label();
            this.lblStatus16 = new System.Windows.Forms.Label();
            this.tlpCommands = new System.Windows.Forms.TableLayoutPanel();
            this.btn9A = new System.Windows.Forms.Button();
            this.btn9B = new System.Windows.Forms.Button();
            this.btn10A = new System.Windows.Forms.Button();
            this.btn10B = new System.Windows.Forms.Button();
            this.btn11A = new System.Windows.Forms.Button();
            this.btn11B = new System.Windows.Forms.Button();
            this.btn12A = new System.Windows.Forms.Button();
            this.btn12B = new System.Windows.Forms.Button();
            this.btn13A = new System.Windows.Forms.Button();
            this.btn13B = new System.Windows.Forms.Button();
            this.btn14A = new System.Windows.Forms.Button();
            this.btn14B = new System.Windows.Forms.Button();
            this.btn15A = new System.Windows.Forms.Button();
            this.btn15B = new System.Windows.Forms.Button();
            this.btn16A = new System.Windows.Forms.Button();
            this.btn16B = new System.Windows.Forms.Button();
            this.btn1B = new System.Windows.Forms.Button();
            this.btn2B = new System.Windows.Forms.Button();
            this.btn3B = new System.Windows.Forms.Button();
            this.btn4B = new System.Windows.Forms.Button();
            this.btn5B = new System.Windows.Forms.Button();
            this.btn6B = new System.Windows.Forms.Button();
            this.btn7B = new System.Windows.Forms.Button();
            this.btn8B = new System.Windows.Forms.Button();
            this.btn8A = new System.Windows.Forms.Button();
            this.btn7A = new System.Windows.Forms.Button();
            this.btn6A = new System.Windows.Forms.Button();
            this.btn5A = new System.Windows.Forms.Button();
            this.btn4A = new System.Windows.Forms.Button();
            this.btn3A = new System.Windows.Forms.Button();
            this.btn2A = new System.Windows.Forms.Button();
            this.btn1A = new System.Windows.Forms.Button();
            this.tlpMain.SuspendLayout();
            this.tlpMeters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tm16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lm16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tm8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lm8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tm15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lm15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tm7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lm7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tm14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lm14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tm6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lm6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tm13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lm13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tm5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lm5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tm12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lm12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tm4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lm4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tm11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lm11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tm3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lm3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tm10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lm10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tm2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lm2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tm9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lm9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lm1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tm1)).BeginInit();
            this.tlpStatus.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.led16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.led12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.led8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.led4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.led15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.led11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.led7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.led3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.led14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.led10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.led6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.led2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.led13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.led9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.led5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.led1)).BeginInit();
            this.tlpCommands.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpMain
            // 
            this.tlpMain.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.InsetDouble;
            this.tlpMain.ColumnCount = 1;
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpMain.Controls.Add(this.tlpMeters, 0, 0);
            this.tlpMain.Controls.Add(this.tlpStatus, 0, 1);
            this.tlpMain.Controls.Add(this.tlpCommands, 0, 2);
            this.tlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpMain.Location = new System.Drawing.Point(0, 0);
            this.tlpMain.MaximumSize = new System.Drawing.Size(1280, 0);
            this.tlpMain.MinimumSize = new System.Drawing.Size(900, 698);
            this.tlpMain.Name = "tlpMain";
            this.tlpMain.Padding = new System.Windows.Forms.Padding(8);
            this.tlpMain.RowCount = 3;
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpMain.Size = new System.Drawing.Size(974, 698);
            this.tlpMain.TabIndex = 2;
            this.tlpMain.Visible = false;
            // 
            // tlpMeters
            // 
            this.tlpMeters.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tlpMeters.AutoSize = true;
            this.tlpMeters.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tlpMeters.ColumnCount = 9;
            this.tlpMeters.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 128F));
            this.tlpMeters.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpMeters.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 72F));
            this.tlpMeters.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tlpMeters.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 16F));
            this.tlpMeters.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 128F));
            this.tlpMeters.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpMeters.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 72F));
            this.tlpMeters.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tlpMeters.Controls.Add(this.lblUnits16, 8, 7);
            this.tlpMeters.Controls.Add(this.tm16, 7, 7);
            this.tlpMeters.Controls.Add(this.lm16, 6, 7);
            this.tlpMeters.Controls.Add(this.lblMeter16, 5, 7);
            this.tlpMeters.Controls.Add(this.lblUnits8, 3, 7);
            this.tlpMeters.Controls.Add(this.tm8, 2, 7);
            this.tlpMeters.Controls.Add(this.lm8, 1, 7);
            this.tlpMeters.Controls.Add(this.lblMeter8, 0, 7);
            this.tlpMeters.Controls.Add(this.lblUnits15, 8, 6);
            this.tlpMeters.Controls.Add(this.tm15, 7, 6);
            this.tlpMeters.Controls.Add(this.lm15, 6, 6);
            this.tlpMeters.Controls.Add(this.lblMeter15, 5, 6);
            this.tlpMeters.Controls.Add(this.lblUnits7, 3, 6);
            this.tlpMeters.Controls.Add(this.tm7, 2, 6);
            this.tlpMeters.Controls.Add(this.lm7, 1, 6);
            this.tlpMeters.Controls.Add(this.lblMeter7, 0, 6);
            this.tlpMeters.Controls.Add(this.lblUnits14, 8, 5);
            this.tlpMeters.Controls.Add(this.tm14, 7, 5);
            this.tlpMeters.Controls.Add(this.lm14, 6, 5);
            this.tlpMeters.Controls.Add(this.lblMeter14, 5, 5);
            this.tlpMeters.Controls.Add(this.lblUnits6, 3, 5);
            this.tlpMeters.Controls.Add(this.tm6, 2, 5);
            this.tlpMeters.Controls.Add(this.lm6, 1, 5);
            this.tlpMeters.Controls.Add(this.lblMeter6, 0, 5);
            this.tlpMeters.Controls.Add(this.lblUnits13, 8, 4);
            this.tlpMeters.Controls.Add(this.tm13, 7, 4);
            this.tlpMeters.Controls.Add(this.lm13, 6, 4);
            this.tlpMeters.Controls.Add(this.lblMeter13, 5, 4);
            this.tlpMeters.Controls.Add(this.lblUnits5, 3, 4);
            this.tlpMeters.Controls.Add(this.tm5, 2, 4);
            this.tlpMeters.Controls.Add(this.lm5, 1, 4);
            this.tlpMeters.Controls.Add(this.lblMeter5, 0, 4);
            this.tlpMeters.Controls.Add(this.lblUnits12, 8, 3);
            this.tlpMeters.Controls.Add(this.tm12, 7, 3);
            this.tlpMeters.Controls.Add(this.lm12, 6, 3);
            this.tlpMeters.Controls.Add(this.lblMeter12, 5, 3);
            this.tlpMeters.Controls.Add(this.lblUnits4, 3, 3);
            this.tlpMeters.Controls.Add(this.tm4, 2, 3);
            this.tlpMeters.Controls.Add(this.lm4, 1, 3);
            this.tlpMeters.Controls.Add(this.lblMeter4, 0, 3);
            this.tlpMeters.Controls.Add(this.lblUnits11, 8, 2);
            this.tlpMeters.Controls.Add(this.tm11, 7, 2);
            this.tlpMeters.Controls.Add(this.lm11, 6, 2);
            this.tlpMeters.Controls.Add(this.lblMeter11, 5, 2);
            this.tlpMeters.Controls.Add(this.lblUnits3, 3, 2);
            this.tlpMeters.Controls.Add(this.tm3, 2, 2);
            this.tlpMeters.Controls.Add(this.lm3, 1, 2);
            this.tlpMeters.Controls.Add(this.lblMeter3, 0, 2);
            this.tlpMeters.Controls.Add(this.lblUnits10, 8, 1);
            this.tlpMeters.Controls.Add(this.tm10, 7, 1);
            this.tlpMeters.Controls.Add(this.lm10, 6, 1);
            this.tlpMeters.Controls.Add(this.lblMeter10, 5, 1);
            this.tlpMeters.Controls.Add(this.lblUnits2, 3, 1);
            this.tlpMeters.Controls.Add(this.tm2, 2, 1);
            this.tlpMeters.Controls.Add(this.lm2, 1, 1);
            this.tlpMeters.Controls.Add(this.lblMeter2, 0, 1);
            this.tlpMeters.Controls.Add(this.lblUnits9, 8, 0);
            this.tlpMeters.Controls.Add(this.tm9, 7, 0);
            this.tlpMeters.Controls.Add(this.lm9, 6, 0);
            this.tlpMeters.Controls.Add(this.lblMeter9, 5, 0);
            this.tlpMeters.Controls.Add(this.lblMeter1, 0, 0);
            this.tlpMeters.Controls.Add(this.lblUnits1, 3, 0);
            this.tlpMeters.Controls.Add(this.lm1, 1, 0);
            this.tlpMeters.Controls.Add(this.tm1, 2, 0);
            this.tlpMeters.Location = new System.Drawing.Point(14, 18);
            this.tlpMeters.Margin = new System.Windows.Forms.Padding(3, 7, 3, 7);
            this.tlpMeters.Name = "tlpMeters";
            this.tlpMeters.RowCount = 8;
            this.tlpMeters.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMeters.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMeters.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMeters.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMeters.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMeters.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMeters.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMeters.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMeters.Size = new System.Drawing.Size(946, 304);
            this.tlpMeters.TabIndex = 0;
            // 
            // lblUnits16
            // 
            this.lblUnits16.AutoSize = true;
            this.lblUnits16.Location = new System.Drawing.Point(905, 273);
            this.lblUnits16.Margin = new System.Windows.Forms.Padding(3, 7, 3, 0);
            this.lblUnits16.Name = "lblUnits16";
            this.lblUnits16.Size = new System.Drawing.Size(35, 13);
            this.lblUnits16.TabIndex = 78;
            this.lblUnits16.Text = "XXXX";
            // 
            // tm16
            // 
            this.tm16.Alignment = System.Drawing.ContentAlignment.MiddleRight;
            this.tm16.BackColorUsesLimit = true;
            this.tm16.ForceDim = false;
            this.tm16.IndicateState = false;
            this.tm16.Location = new System.Drawing.Point(827, 269);
            this.tm16.Name = "tm16";
            this.tm16.Size = new System.Drawing.Size(72, 21);
            this.tm16.TabIndex = 77;
            this.tm16.Text = "textMeter16";
            // 
            // lm16
            // 
            this.lm16.BandWidth = 12;
            this.lm16.BorderStyle = ValreVex.AutoPilot.CustomViews.UI.CVBorderStyle.Dark;
            this.lm16.ForceDim = false;
            this.lm16.IndicateState = false;
            this.lm16.Location = new System.Drawing.Point(563, 269);
            this.lm16.MajorTickLength = 12;
            this.lm16.Margin = 0;
            this.lm16.MeterMargin = 0;
            this.lm16.MinorTickLength = 4;
            this.lm16.Name = "lm16";
            this.lm16.NormalColor = System.Drawing.Color.Lime;
            this.lm16.PointerLength = 10;
            this.lm16.PointerStyle = ValreVex.AutoPilot.CustomViews.UI.MeterPointerStyle.Arrow;
            this.lm16.PointerWidth = 8;
            this.lm16.ShowPointer = true;
            this.lm16.Size = new System.Drawing.Size(258, 32);
            this.lm16.TabIndex = 76;
            this.lm16.Text = "linearMeter16";
            this.lm16.UseGradient = true;
            // 
            // lblMeter16
            // 
            this.lblMeter16.AutoSize = true;
            this.lblMeter16.Location = new System.Drawing.Point(483, 273);
            this.lblMeter16.Margin = new System.Windows.Forms.Padding(3, 7, 3, 0);
            this.lblMeter16.Name = "lblMeter16";
            this.lblMeter16.Size = new System.Drawing.Size(19, 13);
            this.lblMeter16.TabIndex = 75;
            this.lblMeter16.Text = "16";
            // 
            // lblUnits8
            // 
            this.lblUnits8.AutoSize = true;
            this.lblUnits8.Location = new System.Drawing.Point(425, 273);
            this.lblUnits8.Margin = new System.Windows.Forms.Padding(3, 7, 3, 0);
            this.lblUnits8.Name = "lblUnits8";
            this.lblUnits8.Size = new System.Drawing.Size(35, 13);
            this.lblUnits8.TabIndex = 73;
            this.lblUnits8.Text = "XXXX";
            // 
            // tm8
            // 
            this.tm8.Alignment = System.Drawing.ContentAlignment.MiddleRight;
            this.tm8.BackColorUsesLimit = true;
            this.tm8.ForceDim = false;
            this.tm8.IndicateState = false;
            this.tm8.Location = new System.Drawing.Point(347, 269);
            this.tm8.Name = "tm8";
            this.tm8.Size = new System.Drawing.Size(72, 21);
            this.tm8.TabIndex = 72;
            this.tm8.Text = "textMeter15";
            // 
            // lm8
            // 
            this.lm8.BandWidth = 12;
            this.lm8.BorderStyle = ValreVex.AutoPilot.CustomViews.UI.CVBorderStyle.Dark;
            this.lm8.ForceDim = false;
            this.lm8.IndicateState = false;
            this.lm8.Location = new System.Drawing.Point(83, 269);
            this.lm8.MajorTickLength = 12;
            this.lm8.Margin = 0;
            this.lm8.MeterMargin = 0;
            this.lm8.MinorTickLength = 4;
            this.lm8.Name = "lm8";
            this.lm8.NormalColor = System.Drawing.Color.Lime;
            this.lm8.PointerLength = 10;
            this.lm8.PointerStyle = ValreVex.AutoPilot.CustomViews.UI.MeterPointerStyle.Arrow;
            this.lm8.PointerWidth = 8;
            this.lm8.ShowPointer = true;
            this.lm8.Size = new System.Drawing.Size(258, 32);
            this.lm8.TabIndex = 71;
            this.lm8.Text = "linearMeter15";
            this.lm8.UseGradient = true;
            // 
            // lblMeter8
            // 
            this.lblMeter8.AutoSize = true;
            this.lblMeter8.Location = new System.Drawing.Point(3, 273);
            this.lblMeter8.Margin = new System.Windows.Forms.Padding(3, 7, 3, 0);
            this.lblMeter8.Name = "lblMeter8";
            this.lblMeter8.Size = new System.Drawing.Size(13, 13);
            this.lblMeter8.TabIndex = 70;
            this.lblMeter8.Text = "8";
            // 
            // lblUnits15
            // 
            this.lblUnits15.AutoSize = true;
            this.lblUnits15.Location = new System.Drawing.Point(905, 235);
            this.lblUnits15.Margin = new System.Windows.Forms.Padding(3, 7, 3, 0);
            this.lblUnits15.Name = "lblUnits15";
            this.lblUnits15.Size = new System.Drawing.Size(35, 13);
            this.lblUnits15.TabIndex = 69;
            this.lblUnits15.Text = "XXXX";
            // 
            // tm15
            // 
            this.tm15.Alignment = System.Drawing.ContentAlignment.MiddleRight;
            this.tm15.BackColorUsesLimit = true;
            this.tm15.ForceDim = false;
            this.tm15.IndicateState = false;
            this.tm15.Location = new System.Drawing.Point(827, 231);
            this.tm15.Name = "tm15";
            this.tm15.Size = new System.Drawing.Size(72, 21);
            this.tm15.TabIndex = 68;
            this.tm15.Text = "textMeter14";
            // 
            // lm15
            // 
            this.lm15.BandWidth = 12;
            this.lm15.BorderStyle = ValreVex.AutoPilot.CustomViews.UI.CVBorderStyle.Dark;
            this.lm15.ForceDim = false;
            this.lm15.IndicateState = false;
            this.lm15.Location = new System.Drawing.Point(563, 231);
            this.lm15.MajorTickLength = 12;
            this.lm15.Margin = 0;
            this.lm15.MeterMargin = 0;
            this.lm15.MinorTickLength = 4;
            this.lm15.Name = "lm15";
            this.lm15.NormalColor = System.Drawing.Color.Lime;
            this.lm15.PointerLength = 10;
            this.lm15.PointerStyle = ValreVex.AutoPilot.CustomViews.UI.MeterPointerStyle.Arrow;
            this.lm15.PointerWidth = 8;
            this.lm15.ShowPointer = true;
            this.lm15.Size = new System.Drawing.Size(258, 32);
            this.lm15.TabIndex = 67;
            this.lm15.Text = "linearMeter14";
            this.lm15.UseGradient = true;
            // 
            // lblMeter15
            // 
            this.lblMeter15.AutoSize = true;
            this.lblMeter15.Location = new System.Drawing.Point(483, 235);
            this.lblMeter15.Margin = new System.Windows.Forms.Padding(3, 7, 3, 0);
            this.lblMeter15.Name = "lblMeter15";
            this.lblMeter15.Size = new System.Drawing.Size(19, 13);
            this.lblMeter15.TabIndex = 66;
            this.lblMeter15.Text = "15";
            // 
            // lblUnits7
            // 
            this.lblUnits7.AutoSize = true;
            this.lblUnits7.Location = new System.Drawing.Point(425, 235);
            this.lblUnits7.Margin = new System.Windows.Forms.Padding(3, 7, 3, 0);
            this.lblUnits7.Name = "lblUnits7";
            this.lblUnits7.Size = new System.Drawing.Size(35, 13);
            this.lblUnits7.TabIndex = 64;
            this.lblUnits7.Text = "XXXX";
            // 
            // tm7
            // 
            this.tm7.Alignment = System.Drawing.ContentAlignment.MiddleRight;
            this.tm7.BackColorUsesLimit = true;
            this.tm7.ForceDim = false;
            this.tm7.IndicateState = false;
            this.tm7.Location = new System.Drawing.Point(347, 231);
            this.tm7.Name = "tm7";
            this.tm7.Size = new System.Drawing.Size(72, 21);
            this.tm7.TabIndex = 63;
            this.tm7.Text = "textMeter13";
            // 
            // lm7
            // 
            this.lm7.BandWidth = 12;
            this.lm7.BorderStyle = ValreVex.AutoPilot.CustomViews.UI.CVBorderStyle.Dark;
            this.lm7.ForceDim = false;
            this.lm7.IndicateState = false;
            this.lm7.Location = new System.Drawing.Point(83, 231);
            this.lm7.MajorTickLength = 12;
            this.lm7.Margin = 0;
            this.lm7.MeterMargin = 0;
            this.lm7.MinorTickLength = 4;
            this.lm7.Name = "lm7";
            this.lm7.NormalColor = System.Drawing.Color.Lime;
            this.lm7.PointerLength = 10;
            this.lm7.PointerStyle = ValreVex.AutoPilot.CustomViews.UI.MeterPointerStyle.Arrow;
            this.lm7.PointerWidth = 8;
            this.lm7.ShowPointer = true;
            this.lm7.Size = new System.Drawing.Size(258, 32);
            this.lm7.TabIndex = 62;
            this.lm7.Text = "linearMeter13";
            this.lm7.UseGradient = true;
            // 
            // lblMeter7
            // 
            this.lblMeter7.AutoSize = true;
            this.lblMeter7.Location = new System.Drawing.Point(3, 235);
            this.lblMeter7.Margin = new System.Windows.Forms.Padding(3, 7, 3, 0);
            this.lblMeter7.Name = "lblMeter7";
            this.lblMeter7.Size = new System.Drawing.Size(13, 13);
            this.lblMeter7.TabIndex = 61;
            this.lblMeter7.Text = "7";
            // 
            // lblUnits14
            // 
            this.lblUnits14.AutoSize = true;
            this.lblUnits14.Location = new System.Drawing.Point(905, 197);
            this.lblUnits14.Margin = new System.Windows.Forms.Padding(3, 7, 3, 0);
            this.lblUnits14.Name = "lblUnits14";
            this.lblUnits14.Size = new System.Drawing.Size(35, 13);
            this.lblUnits14.TabIndex = 60;
            this.lblUnits14.Text = "XXXX";
            // 
            // tm14
            // 
            this.tm14.Alignment = System.Drawing.ContentAlignment.MiddleRight;
            this.tm14.BackColorUsesLimit = true;
            this.tm14.ForceDim = false;
            this.tm14.IndicateState = false;
            this.tm14.Location = new System.Drawing.Point(827, 193);
            this.tm14.Name = "tm14";
            this.tm14.Size = new System.Drawing.Size(72, 21);
            this.tm14.TabIndex = 59;
            this.tm14.Text = "textMeter12";
            // 
            // lm14
            // 
            this.lm14.BandWidth = 12;
            this.lm14.BorderStyle = ValreVex.AutoPilot.CustomViews.UI.CVBorderStyle.Dark;
            this.lm14.ForceDim = false;
            this.lm14.IndicateState = false;
            this.lm14.Location = new System.Drawing.Point(563, 193);
            this.lm14.MajorTickLength = 12;
            this.lm14.Margin = 0;
            this.lm14.MeterMargin = 0;
            this.lm14.MinorTickLength = 4;
            this.lm14.Name = "lm14";
            this.lm14.NormalColor = System.Drawing.Color.Lime;
            this.lm14.PointerLength = 10;
            this.lm14.PointerStyle = ValreVex.AutoPilot.CustomViews.UI.MeterPointerStyle.Arrow;
            this.lm14.PointerWidth = 8;
            this.lm14.ShowPointer = true;
            this.lm14.Size = new System.Drawing.Size(258, 32);
            this.lm14.TabIndex = 58;
            this.lm14.Text = "linearMeter12";
            this.lm14.UseGradient = true;
            // 
            // lblMeter14
            // 
            this.lblMeter14.AutoSize = true;
            this.lblMeter14.Location = new System.Drawing.Point(483, 197);
            this.lblMeter14.Margin = new System.Windows.Forms.Padding(3, 7, 3, 0);
            this.lblMeter14.Name = "lblMeter14";
            this.lblMeter14.Size = new System.Drawing.Size(19, 13);
            this.lblMeter14.TabIndex = 57;
            this.lblMeter14.Text = "14";
            // 
            // lblUnits6
            // 
            this.lblUnits6.AutoSize = true;
            this.lblUnits6.Location = new System.Drawing.Point(425, 197);
            this.lblUnits6.Margin = new System.Windows.Forms.Padding(3, 7, 3, 0);
            this.lblUnits6.Name = "lblUnits6";
            this.lblUnits6.Size = new System.Drawing.Size(35, 13);
            this.lblUnits6.TabIndex = 55;
            this.lblUnits6.Text = "XXXX";
            // 
            // tm6
            // 
            this.tm6.Alignment = System.Drawing.ContentAlignment.MiddleRight;
            this.tm6.BackColorUsesLimit = true;
            this.tm6.ForceDim = false;
            this.tm6.IndicateState = false;
            this.tm6.Location = new System.Drawing.Point(347, 193);
            this.tm6.Name = "tm6";
            this.tm6.Size = new System.Drawing.Size(72, 21);
            this.tm6.TabIndex = 54;
            this.tm6.Text = "textMeter11";
            // 
            // lm6
            // 
            this.lm6.BandWidth = 12;
            this.lm6.BorderStyle = ValreVex.AutoPilot.CustomViews.UI.CVBorderStyle.Dark;
            this.lm6.ForceDim = false;
            this.lm6.IndicateState = false;
            this.lm6.Location = new System.Drawing.Point(83, 193);
            this.lm6.MajorTickLength = 12;
            this.lm6.Margin = 0;
            this.lm6.MeterMargin = 0;
            this.lm6.MinorTickLength = 4;
            this.lm6.Name = "lm6";
            this.lm6.NormalColor = System.Drawing.Color.Lime;
            this.lm6.PointerLength = 10;
            this.lm6.PointerStyle = ValreVex.AutoPilot.CustomViews.UI.MeterPointerStyle.Arrow;
            this.lm6.PointerWidth = 8;
            this.lm6.ShowPointer = true;
            this.lm6.Size = new System.Drawing.Size(258, 32);
            this.lm6.TabIndex = 53;
            this.lm6.Text = "linearMeter11";
            this.lm6.UseGradient = true;
            // 
            // lblMeter6
            // 
            this.lblMeter6.AutoSize = true;
            this.lblMeter6.Location = new System.Drawing.Point(3, 197);
            this.lblMeter6.Margin = new System.Windows.Forms.Padding(3, 7, 3, 0);
            this.lblMeter6.Name = "lblMeter6";
            this.lblMeter6.Size = new System.Drawing.Size(13, 13);
            this.lblMeter6.TabIndex = 52;
            this.lblMeter6.Text = "6";
            // 
            // lblUnits13
            // 
            this.lblUnits13.AutoSize = true;
            this.lblUnits13.Location = new System.Drawing.Point(905, 159);
            this.lblUnits13.Margin = new System.Windows.Forms.Padding(3, 7, 3, 0);
            this.lblUnits13.Name = "lblUnits13";
            this.lblUnits13.Size = new System.Drawing.Size(35, 13);
            this.lblUnits13.TabIndex = 51;
            this.lblUnits13.Text = "XXXX";
            // 
            // tm13
            // 
            this.tm13.Alignment = System.Drawing.ContentAlignment.MiddleRight;
            this.tm13.BackColorUsesLimit = true;
            this.tm13.ForceDim = false;
            this.tm13.IndicateState = false;
            this.tm13.Location = new System.Drawing.Point(827, 155);
            this.tm13.Name = "tm13";
            this.tm13.Size = new System.Drawing.Size(72, 21);
            this.tm13.TabIndex = 50;
            this.tm13.Text = "textMeter10";
            // 
            // lm13
            // 
            this.lm13.BandWidth = 12;
            this.lm13.BorderStyle = ValreVex.AutoPilot.CustomViews.UI.CVBorderStyle.Dark;
            this.lm13.ForceDim = false;
            this.lm13.IndicateState = false;
            this.lm13.Location = new System.Drawing.Point(563, 155);
            this.lm13.MajorTickLength = 12;
            this.lm13.Margin = 0;
            this.lm13.MeterMargin = 0;
            this.lm13.MinorTickLength = 4;
            this.lm13.Name = "lm13";
            this.lm13.NormalColor = System.Drawing.Color.Lime;
            this.lm13.PointerLength = 10;
            this.lm13.PointerStyle = ValreVex.AutoPilot.CustomViews.UI.MeterPointerStyle.Arrow;
            this.lm13.PointerWidth = 8;
            this.lm13.ShowPointer = true;
            this.lm13.Size = new System.Drawing.Size(258, 32);
            this.lm13.TabIndex = 49;
            this.lm13.Text = "linearMeter10";
            this.lm13.UseGradient = true;
            // 
            // lblMeter13
            // 
            this.lblMeter13.AutoSize = true;
            this.lblMeter13.Location = new System.Drawing.Point(483, 159);
            this.lblMeter13.Margin = new System.Windows.Forms.Padding(3, 7, 3, 0);
            this.lblMeter13.Name = "lblMeter13";
            this.lblMeter13.Size = new System.Drawing.Size(19, 13);
            this.lblMeter13.TabIndex = 48;
            this.lblMeter13.Text = "13";
            // 
            // lblUnits5
            // 
            this.lblUnits5.AutoSize = true;
            this.lblUnits5.Location = new System.Drawing.Point(425, 159);
            this.lblUnits5.Margin = new System.Windows.Forms.Padding(3, 7, 3, 0);
            this.lblUnits5.Name = "lblUnits5";
            this.lblUnits5.Size = new System.Drawing.Size(35, 13);
            this.lblUnits5.TabIndex = 46;
            this.lblUnits5.Text = "XXXX";
            // 
            // tm5
            // 
            this.tm5.Alignment = System.Drawing.ContentAlignment.MiddleRight;
            this.tm5.BackColorUsesLimit = true;
            this.tm5.ForceDim = false;
            this.tm5.IndicateState = false;
            this.tm5.Location = new System.Drawing.Point(347, 155);
            this.tm5.Name = "tm5";
            this.tm5.Size = new System.Drawing.Size(72, 21);
            this.tm5.TabIndex = 45;
            this.tm5.Text = "textMeter9";
            // 
            // lm5
            // 
            this.lm5.BandWidth = 12;
            this.lm5.BorderStyle = ValreVex.AutoPilot.CustomViews.UI.CVBorderStyle.Dark;
            this.lm5.ForceDim = false;
            this.lm5.IndicateState = false;
            this.lm5.Location = new System.Drawing.Point(83, 155);
            this.lm5.MajorTickLength = 12;
            this.lm5.Margin = 0;
            this.lm5.MeterMargin = 0;
            this.lm5.MinorTickLength = 4;
            this.lm5.Name = "lm5";
            this.lm5.NormalColor = System.Drawing.Color.Lime;
            this.lm5.PointerLength = 10;
            this.lm5.PointerStyle = ValreVex.AutoPilot.CustomViews.UI.MeterPointerStyle.Arrow;
            this.lm5.PointerWidth = 8;
            this.lm5.ShowPointer = true;
            this.lm5.Size = new System.Drawing.Size(258, 32);
            this.lm5.TabIndex = 44;
            this.lm5.Text = "linearMeter9";
            this.lm5.UseGradient = true;
            // 
            // lblMeter5
            // 
            this.lblMeter5.AutoSize = true;
            this.lblMeter5.Location = new System.Drawing.Point(3, 159);
            this.lblMeter5.Margin = new System.Windows.Forms.Padding(3, 7, 3, 0);
            this.lblMeter5.Name = "lblMeter5";
            this.lblMeter5.Size = new System.Drawing.Size(13, 13);
            this.lblMeter5.TabIndex = 43;
            this.lblMeter5.Text = "5";
            // 
            // lblUnits12
            // 
            this.lblUnits12.AutoSize = true;
            this.lblUnits12.Location = new System.Drawing.Point(905, 121);
            this.lblUnits12.Margin = new System.Windows.Forms.Padding(3, 7, 3, 0);
            this.lblUnits12.Name = "lblUnits12";
            this.lblUnits12.Size = new System.Drawing.Size(35, 13);
            this.lblUnits12.TabIndex = 42;
            this.lblUnits12.Text = "XXXX";
            // 
            // tm12
            // 
            this.tm12.Alignment = System.Drawing.ContentAlignment.MiddleRight;
            this.tm12.BackColorUsesLimit = true;
            this.tm12.ForceDim = false;
            this.tm12.IndicateState = false;
            this.tm12.Location = new System.Drawing.Point(827, 117);
            this.tm12.Name = "tm12";
            this.tm12.Size = new System.Drawing.Size(72, 21);
            this.tm12.TabIndex = 41;
            this.tm12.Text = "textMeter8";
            // 
            // lm12
            // 
            this.lm12.BandWidth = 12;
            this.lm12.BorderStyle = ValreVex.AutoPilot.CustomViews.UI.CVBorderStyle.Dark;
            this.lm12.ForceDim = false;
            this.lm12.IndicateState = false;
            this.lm12.Location = new System.Drawing.Point(563, 117);
            this.lm12.MajorTickLength = 12;
            this.lm12.Margin = 0;
            this.lm12.MeterMargin = 0;
            this.lm12.MinorTickLength = 4;
            this.lm12.Name = "lm12";
            this.lm12.NormalColor = System.Drawing.Color.Lime;
            this.lm12.PointerLength = 10;
            this.lm12.PointerStyle = ValreVex.AutoPilot.CustomViews.UI.MeterPointerStyle.Arrow;
            this.lm12.PointerWidth = 8;
            this.lm12.ShowPointer = true;
            this.lm12.Size = new System.Drawing.Size(258, 32);
            this.lm12.TabIndex = 40;
            this.lm12.Text = "linearMeter8";
            this.lm12.UseGradient = true;
            // 
            // lblMeter12
            // 
            this.lblMeter12.AutoSize = true;
            this.lblMeter12.Location = new System.Drawing.Point(483, 121);
            this.lblMeter12.Margin = new System.Windows.Forms.Padding(3, 7, 3, 0);
            this.lblMeter12.Name = "lblMeter12";
            this.lblMeter12.Size = new System.Drawing.Size(19, 13);
            this.lblMeter12.TabIndex = 39;
            this.lblMeter12.Text = "12";
            // 
            // lblUnits4
            // 
            this.lblUnits4.AutoSize = true;
            this.lblUnits4.Location = new System.Drawing.Point(425, 121);
            this.lblUnits4.Margin = new System.Windows.Forms.Padding(3, 7, 3, 0);
            this.lblUnits4.Name = "lblUnits4";
            this.lblUnits4.Size = new System.Drawing.Size(35, 13);
            this.lblUnits4.TabIndex = 37;
            this.lblUnits4.Text = "XXXX";
            // 
            // tm4
            // 
            this.tm4.Alignment = System.Drawing.ContentAlignment.MiddleRight;
            this.tm4.BackColorUsesLimit = true;
            this.tm4.ForceDim = false;
            this.tm4.IndicateState = false;
            this.tm4.Location = new System.Drawing.Point(347, 117);
            this.tm4.Name = "tm4";
            this.tm4.Size = new System.Drawing.Size(72, 21);
            this.tm4.TabIndex = 36;
            this.tm4.Text = "textMeter7";
            // 
            // lm4
            // 
            this.lm4.BandWidth = 12;
            this.lm4.BorderStyle = ValreVex.AutoPilot.CustomViews.UI.CVBorderStyle.Dark;
            this.lm4.ForceDim = false;
            this.lm4.IndicateState = false;
            this.lm4.Location = new System.Drawing.Point(83, 117);
            this.lm4.MajorTickLength = 12;
            this.lm4.Margin = 0;
            this.lm4.MeterMargin = 0;
            this.lm4.MinorTickLength = 4;
            this.lm4.Name = "lm4";
            this.lm4.NormalColor = System.Drawing.Color.Lime;
            this.lm4.PointerLength = 10;
            this.lm4.PointerStyle = ValreVex.AutoPilot.CustomViews.UI.MeterPointerStyle.Arrow;
            this.lm4.PointerWidth = 8;
            this.lm4.ShowPointer = true;
            this.lm4.Size = new System.Drawing.Size(258, 32);
            this.lm4.TabIndex = 35;
            this.lm4.Text = "linearMeter7";
            this.lm4.UseGradient = true;
            // 
            // lblMeter4
            // 
            this.lblMeter4.AutoSize = true;
            this.lblMeter4.Location = new System.Drawing.Point(3, 121);
            this.lblMeter4.Margin = new System.Windows.Forms.Padding(3, 7, 3, 0);
            this.lblMeter4.Name = "lblMeter4";
            this.lblMeter4.Size = new System.Drawing.Size(13, 13);
            this.lblMeter4.TabIndex = 34;
            this.lblMeter4.Text = "4";
            // 
            // lblUnits11
            // 
            this.lblUnits11.AutoSize = true;
            this.lblUnits11.Location = new System.Drawing.Point(905, 83);
            this.lblUnits11.Margin = new System.Windows.Forms.Padding(3, 7, 3, 0);
            this.lblUnits11.Name = "lblUnits11";
            this.lblUnits11.Size = new System.Drawing.Size(35, 13);
            this.lblUnits11.TabIndex = 33;
            this.lblUnits11.Text = "XXXX";
            // 
            // tm11
            // 
            this.tm11.Alignment = System.Drawing.ContentAlignment.MiddleRight;
            this.tm11.BackColorUsesLimit = true;
            this.tm11.ForceDim = false;
            this.tm11.IndicateState = false;
            this.tm11.Location = new System.Drawing.Point(827, 79);
            this.tm11.Name = "tm11";
            this.tm11.Size = new System.Drawing.Size(72, 21);
            this.tm11.TabIndex = 32;
            this.tm11.Text = "textMeter6";
            // 
            // lm11
            // 
            this.lm11.BandWidth = 12;
            this.lm11.BorderStyle = ValreVex.AutoPilot.CustomViews.UI.CVBorderStyle.Dark;
            this.lm11.ForceDim = false;
            this.lm11.IndicateState = false;
            this.lm11.Location = new System.Drawing.Point(563, 79);
            this.lm11.MajorTickLength = 12;
            this.lm11.Margin = 0;
            this.lm11.MeterMargin = 0;
            this.lm11.MinorTickLength = 4;
            this.lm11.Name = "lm11";
            this.lm11.NormalColor = System.Drawing.Color.Lime;
            this.lm11.PointerLength = 10;
            this.lm11.PointerStyle = ValreVex.AutoPilot.CustomViews.UI.MeterPointerStyle.Arrow;
            this.lm11.PointerWidth = 8;
            this.lm11.ShowPointer = true;
            this.lm11.Size = new System.Drawing.Size(258, 32);
            this.lm11.TabIndex = 31;
            this.lm11.Text = "linearMeter6";
            this.lm11.UseGradient = true;
            // 
            // lblMeter11
            // 
            this.lblMeter11.AutoSize = true;
            this.lblMeter11.Location = new System.Drawing.Point(483, 83);
            this.lblMeter11.Margin = new System.Windows.Forms.Padding(3, 7, 3, 0);
            this.lblMeter11.Name = "lblMeter11";
            this.lblMeter11.Size = new System.Drawing.Size(19, 13);
            this.lblMeter11.TabIndex = 30;
            this.lblMeter11.Text = "11";
            // 
            // lblUnits3
            // 
            this.lblUnits3.AutoSize = true;
            this.lblUnits3.Location = new System.Drawing.Point(425, 83);
            this.lblUnits3.Margin = new System.Windows.Forms.Padding(3, 7, 3, 0);
            this.lblUnits3.Name = "lblUnits3";
            this.lblUnits3.Size = new System.Drawing.Size(35, 13);
            this.lblUnits3.TabIndex = 28;
            this.lblUnits3.Text = "XXXX";
            // 
            // tm3
            // 
            this.tm3.Alignment = System.Drawing.ContentAlignment.MiddleRight;
            this.tm3.BackColorUsesLimit = true;
            this.tm3.ForceDim = false;
            this.tm3.IndicateState = false;
            this.tm3.Location = new System.Drawing.Point(347, 79);
            this.tm3.Name = "tm3";
            this.tm3.Size = new System.Drawing.Size(72, 21);
            this.tm3.TabIndex = 27;
            this.tm3.Text = "textMeter5";
            // 
            // lm3
            // 
            this.lm3.BandWidth = 12;
            this.lm3.BorderStyle = ValreVex.AutoPilot.CustomViews.UI.CVBorderStyle.Dark;
            this.lm3.ForceDim = false;
            this.lm3.IndicateState = false;
            this.lm3.Location = new System.Drawing.Point(83, 79);
            this.lm3.MajorTickLength = 12;
            this.lm3.Margin = 0;
            this.lm3.MeterMargin = 0;
            this.lm3.MinorTickLength = 4;
            this.lm3.Name = "lm3";
            this.lm3.NormalColor = System.Drawing.Color.Lime;
            this.lm3.PointerLength = 10;
            this.lm3.PointerStyle = ValreVex.AutoPilot.CustomViews.UI.MeterPointerStyle.Arrow;
            this.lm3.PointerWidth = 8;
            this.lm3.ShowPointer = true;
            this.lm3.Size = new System.Drawing.Size(258, 32);
            this.lm3.TabIndex = 26;
            this.lm3.Text = "linearMeter5";
            this.lm3.UseGradient = true;
            // 
            // lblMeter3
            // 
            this.lblMeter3.AutoSize = true;
            this.lblMeter3.Location = new System.Drawing.Point(3, 83);
            this.lblMeter3.Margin = new System.Windows.Forms.Padding(3, 7, 3, 0);
            this.lblMeter3.Name = "lblMeter3";
            this.lblMeter3.Size = new System.Drawing.Size(13, 13);
            this.lblMeter3.TabIndex = 25;
            this.lblMeter3.Text = "3";
            // 
            // lblUnits10
            // 
            this.lblUnits10.AutoSize = true;
            this.lblUnits10.Location = new System.Drawing.Point(905, 45);
            this.lblUnits10.Margin = new System.Windows.Forms.Padding(3, 7, 3, 0);
            this.lblUnits10.Name = "lblUnits10";
            this.lblUnits10.Size = new System.Drawing.Size(35, 13);
            this.lblUnits10.TabIndex = 24;
            this.lblUnits10.Text = "XXXX";
            // 
            // tm10
            // 
            this.tm10.Alignment = System.Drawing.ContentAlignment.MiddleRight;
            this.tm10.BackColorUsesLimit = true;
            this.tm10.ForceDim = false;
            this.tm10.IndicateState = false;
            this.tm10.Location = new System.Drawing.Point(827, 41);
            this.tm10.Name = "tm10";
            this.tm10.Size = new System.Drawing.Size(72, 21);
            this.tm10.TabIndex = 23;
            this.tm10.Text = "textMeter4";
            // 
            // lm10
            // 
            this.lm10.BandWidth = 12;
            this.lm10.BorderStyle = ValreVex.AutoPilot.CustomViews.UI.CVBorderStyle.Dark;
            this.lm10.ForceDim = false;
            this.lm10.IndicateState = false;
            this.lm10.Location = new System.Drawing.Point(563, 41);
            this.lm10.MajorTickLength = 12;
            this.lm10.Margin = 0;
            this.lm10.MeterMargin = 0;
            this.lm10.MinorTickLength = 4;
            this.lm10.Name = "lm10";
            this.lm10.NormalColor = System.Drawing.Color.Lime;
            this.lm10.PointerLength = 10;
            this.lm10.PointerStyle = ValreVex.AutoPilot.CustomViews.UI.MeterPointerStyle.Arrow;
            this.lm10.PointerWidth = 8;
            this.lm10.ShowPointer = true;
            this.lm10.Size = new System.Drawing.Size(258, 32);
            this.lm10.TabIndex = 22;
            this.lm10.Text = "linearMeter4";
            this.lm10.UseGradient = true;
            // 
            // lblMeter10
            // 
            this.lblMeter10.AutoSize = true;
            this.lblMeter10.Location = new System.Drawing.Point(483, 45);
            this.lblMeter10.Margin = new System.Windows.Forms.Padding(3, 7, 3, 0);
            this.lblMeter10.Name = "lblMeter10";
            this.lblMeter10.Size = new System.Drawing.Size(19, 13);
            this.lblMeter10.TabIndex = 21;
            this.lblMeter10.Text = "10";
            // 
            // lblUnits2
            // 
            this.lblUnits2.AutoSize = true;
            this.lblUnits2.Location = new System.Drawing.Point(425, 45);
            this.lblUnits2.Margin = new System.Windows.Forms.Padding(3, 7, 3, 0);
            this.lblUnits2.Name = "lblUnits2";
            this.lblUnits2.Size = new System.Drawing.Size(35, 13);
            this.lblUnits2.TabIndex = 19;
            this.lblUnits2.Text = "XXXX";
            // 
            // tm2
            // 
            this.tm2.Alignment = System.Drawing.ContentAlignment.MiddleRight;
            this.tm2.BackColorUsesLimit = true;
            this.tm2.ForceDim = false;
            this.tm2.IndicateState = false;
            this.tm2.Location = new System.Drawing.Point(347, 41);
            this.tm2.Name = "tm2";
            this.tm2.Size = new System.Drawing.Size(72, 21);
            this.tm2.TabIndex = 18;
            this.tm2.Text = "textMeter3";
            // 
            // lm2
            // 
            this.lm2.BandWidth = 12;
            this.lm2.BorderStyle = ValreVex.AutoPilot.CustomViews.UI.CVBorderStyle.Dark;
            this.lm2.ForceDim = false;
            this.lm2.IndicateState = false;
            this.lm2.Location = new System.Drawing.Point(83, 41);
            this.lm2.MajorTickLength = 12;
            this.lm2.Margin = 0;
            this.lm2.MeterMargin = 0;
            this.lm2.MinorTickLength = 4;
            this.lm2.Name = "lm2";
            this.lm2.NormalColor = System.Drawing.Color.Lime;
            this.lm2.PointerLength = 10;
            this.lm2.PointerStyle = ValreVex.AutoPilot.CustomViews.UI.MeterPointerStyle.Arrow;
            this.lm2.PointerWidth = 8;
            this.lm2.ShowPointer = true;
            this.lm2.Size = new System.Drawing.Size(258, 32);
            this.lm2.TabIndex = 17;
            this.lm2.Text = "linearMeter3";
            this.lm2.UseGradient = true;
            // 
            // lblMeter2
            // 
            this.lblMeter2.AutoSize = true;
            this.lblMeter2.Location = new System.Drawing.Point(3, 45);
            this.lblMeter2.Margin = new System.Windows.Forms.Padding(3, 7, 3, 0);
            this.lblMeter2.Name = "lblMeter2";
            this.lblMeter2.Size = new System.Drawing.Size(13, 13);
            this.lblMeter2.TabIndex = 16;
            this.lblMeter2.Text = "2";
            // 
            // lblUnits9
            // 
            this.lblUnits9.AutoSize = true;
            this.lblUnits9.Location = new System.Drawing.Point(905, 7);
            this.lblUnits9.Margin = new System.Windows.Forms.Padding(3, 7, 3, 0);
            this.lblUnits9.Name = "lblUnits9";
            this.lblUnits9.Size = new System.Drawing.Size(35, 13);
            this.lblUnits9.TabIndex = 14;
            this.lblUnits9.Text = "XXXX";
            // 
            // tm9
            // 
            this.tm9.Alignment = System.Drawing.ContentAlignment.MiddleRight;
            this.tm9.BackColorUsesLimit = true;
            this.tm9.ForceDim = false;
            this.tm9.IndicateState = false;
            this.tm9.Location = new System.Drawing.Point(827, 3);
            this.tm9.Name = "tm9";
            this.tm9.Size = new System.Drawing.Size(72, 21);
            this.tm9.TabIndex = 13;
            this.tm9.Text = "textMeter2";
            // 
            // lm9
            // 
            this.lm9.BandWidth = 12;
            this.lm9.BorderStyle = ValreVex.AutoPilot.CustomViews.UI.CVBorderStyle.Dark;
            this.lm9.ForceDim = false;
            this.lm9.IndicateState = false;
            this.lm9.Location = new System.Drawing.Point(563, 3);
            this.lm9.MajorTickLength = 12;
            this.lm9.Margin = 0;
            this.lm9.MeterMargin = 0;
            this.lm9.MinorTickLength = 4;
            this.lm9.Name = "lm9";
            this.lm9.NormalColor = System.Drawing.Color.Lime;
            this.lm9.PointerLength = 10;
            this.lm9.PointerStyle = ValreVex.AutoPilot.CustomViews.UI.MeterPointerStyle.Arrow;
            this.lm9.PointerWidth = 8;
            this.lm9.ShowPointer = true;
            this.lm9.Size = new System.Drawing.Size(258, 32);
            this.lm9.TabIndex = 12;
            this.lm9.Text = "linearMeter2";
            this.lm9.UseGradient = true;
            // 
            // lblMeter9
            // 
            this.lblMeter9.AutoSize = true;
            this.lblMeter9.Location = new System.Drawing.Point(483, 7);
            this.lblMeter9.Margin = new System.Windows.Forms.Padding(3, 7, 3, 0);
            this.lblMeter9.Name = "lblMeter9";
            this.lblMeter9.Size = new System.Drawing.Size(13, 13);
            this.lblMeter9.TabIndex = 11;
            this.lblMeter9.Text = "9";
            // 
            // lblMeter1
            // 
            this.lblMeter1.AutoSize = true;
            this.lblMeter1.Location = new System.Drawing.Point(3, 7);
            this.lblMeter1.Margin = new System.Windows.Forms.Padding(3, 7, 3, 0);
            this.lblMeter1.Name = "lblMeter1";
            this.lblMeter1.Size = new System.Drawing.Size(13, 13);
            this.lblMeter1.TabIndex = 0;
            this.lblMeter1.Text = "1";
            // 
            // lblUnits1
            // 
            this.lblUnits1.AutoSize = true;
            this.lblUnits1.Location = new System.Drawing.Point(425, 7);
            this.lblUnits1.Margin = new System.Windows.Forms.Padding(3, 7, 3, 0);
            this.lblUnits1.Name = "lblUnits1";
            this.lblUnits1.Size = new System.Drawing.Size(35, 13);
            this.lblUnits1.TabIndex = 8;
            this.lblUnits1.Text = "XXXX";
            // 
            // lm1
            // 
            this.lm1.BandWidth = 12;
            this.lm1.BorderStyle = ValreVex.AutoPilot.CustomViews.UI.CVBorderStyle.Dark;
            this.lm1.ForceDim = false;
            this.lm1.IndicateState = false;
            this.lm1.Location = new System.Drawing.Point(83, 3);
            this.lm1.MajorTickLength = 12;
            this.lm1.Margin = 0;
            this.lm1.MeterMargin = 0;
            this.lm1.MinorTickLength = 4;
            this.lm1.Name = "lm1";
            this.lm1.NormalColor = System.Drawing.Color.Lime;
            this.lm1.PointerLength = 10;
            this.lm1.PointerStyle = ValreVex.AutoPilot.CustomViews.UI.MeterPointerStyle.Arrow;
            this.lm1.PointerWidth = 8;
            this.lm1.ShowPointer = true;
            this.lm1.Size = new System.Drawing.Size(258, 32);
            this.lm1.TabIndex = 9;
            this.lm1.Text = "linearMeter1";
            this.lm1.UseGradient = true;
            // 
            // tm1
            // 
            this.tm1.Alignment = System.Drawing.ContentAlignment.MiddleRight;
            this.tm1.BackColorUsesLimit = true;
            this.tm1.ForceDim = false;
            this.tm1.IndicateState = false;
            this.tm1.Location = new System.Drawing.Point(347, 3);
            this.tm1.Name = "tm1";
            this.tm1.Size = new System.Drawing.Size(72, 21);
            this.tm1.TabIndex = 10;
            this.tm1.Text = "textMeter1";
            // 
            // tlpStatus
            // 
            this.tlpStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tlpStatus.AutoSize = true;
            this.tlpStatus.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tlpStatus.ColumnCount = 9;
            this.tlpStatus.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tlpStatus.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlpStatus.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tlpStatus.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlpStatus.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 16F));
            this.tlpStatus.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tlpStatus.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlpStatus.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tlpStatus.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlpStatus.Controls.Add(this.lblStatus5, 3, 0);
            this.tlpStatus.Controls.Add(this.led16, 7, 3);
            this.tlpStatus.Controls.Add(this.led12, 5, 3);
            this.tlpStatus.Controls.Add(this.led8, 2, 3);
            this.tlpStatus.Controls.Add(this.led4, 0, 3);
            this.tlpStatus.Controls.Add(this.led15, 7, 2);
            this.tlpStatus.Controls.Add(this.led11, 5, 2);
            this.tlpStatus.Controls.Add(this.led7, 2, 2);
            this.tlpStatus.Controls.Add(this.led3, 0, 2);
            this.tlpStatus.Controls.Add(this.led14, 7, 1);
            this.tlpStatus.Controls.Add(this.led10, 5, 1);
            this.tlpStatus.Controls.Add(this.led6, 2, 1);
            this.tlpStatus.Controls.Add(this.led2, 0, 1);
            this.tlpStatus.Controls.Add(this.led13, 7, 0);
            this.tlpStatus.Controls.Add(this.led9, 5, 0);
            this.tlpStatus.Controls.Add(this.led5, 2, 0);
            this.tlpStatus.Controls.Add(this.led1, 0, 0);
            this.tlpStatus.Controls.Add(this.lblStatus1, 1, 0);
            this.tlpStatus.Controls.Add(this.lblStatus2, 1, 1);
            this.tlpStatus.Controls.Add(this.lblStatus3, 1, 2);
            this.tlpStatus.Controls.Add(this.lblStatus4, 1, 3);
            this.tlpStatus.Controls.Add(this.lblStatus6, 3, 1);
            this.tlpStatus.Controls.Add(this.lblStatus7, 3, 2);
            this.tlpStatus.Controls.Add(this.lblStatus8, 3, 3);
            this.tlpStatus.Controls.Add(this.lblStatus9, 6, 0);
            this.tlpStatus.Controls.Add(this.lblStatus10, 6, 1);
            this.tlpStatus.Controls.Add(this.lblStatus11, 6, 2);
            this.tlpStatus.Controls.Add(this.lblStatus12, 6, 3);
            this.tlpStatus.Controls.Add(this.lblStatus13, 8, 0);
            this.tlpStatus.Controls.Add(this.lblStatus14, 8, 1);
            this.tlpStatus.Controls.Add(this.lblStatus15, 8, 2);
            this.tlpStatus.Controls.Add(this.lblStatus16, 8, 3);
            this.tlpStatus.Location = new System.Drawing.Point(14, 339);
            this.tlpStatus.Margin = new System.Windows.Forms.Padding(3, 7, 3, 7);
            this.tlpStatus.Name = "tlpStatus";
            this.tlpStatus.RowCount = 4;
            this.tlpStatus.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpStatus.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpStatus.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpStatus.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpStatus.Size = new System.Drawing.Size(946, 88);
            this.tlpStatus.TabIndex = 1;
            // 
            // lblStatus5
            // 
            this.lblStatus5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblStatus5.Location = new System.Drawing.Point(257, 3);
            this.lblStatus5.Margin = new System.Windows.Forms.Padding(3);
            this.lblStatus5.Name = "lblStatus5";
            this.lblStatus5.Size = new System.Drawing.Size(204, 16);
            this.lblStatus5.TabIndex = 36;
            this.lblStatus5.Text = "5";
            this.lblStatus5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // led16
            // 
            this.led16.AutoOffColor = false;
            this.led16.ForceDim = false;
            this.led16.IndicateState = false;
            this.led16.Location = new System.Drawing.Point(715, 69);
            this.led16.Name = "led16";
            this.led16.OffColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(85)))), ((int)(((byte)(0)))));
            this.led16.Size = new System.Drawing.Size(16, 16);
            this.led16.TabIndex = 30;
            this.led16.Text = "roundLed16";
            // 
            // led12
            // 
            this.led12.AutoOffColor = false;
            this.led12.ForceDim = false;
            this.led12.IndicateState = false;
            this.led12.Location = new System.Drawing.Point(483, 69);
            this.led12.Name = "led12";
            this.led12.OffColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(85)))), ((int)(((byte)(0)))));
            this.led12.Size = new System.Drawing.Size(16, 16);
            this.led12.TabIndex = 28;
            this.led12.Text = "roundLed15";
            // 
            // led8
            // 
            this.led8.AutoOffColor = false;
            this.led8.ForceDim = false;
            this.led8.IndicateState = false;
            this.led8.Location = new System.Drawing.Point(235, 69);
            this.led8.Name = "led8";
            this.led8.OffColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(85)))), ((int)(((byte)(0)))));
            this.led8.Size = new System.Drawing.Size(16, 16);
            this.led8.TabIndex = 26;
            this.led8.Text = "roundLed14";
            // 
            // led4
            // 
            this.led4.AutoOffColor = false;
            this.led4.ForceDim = false;
            this.led4.IndicateState = false;
            this.led4.Location = new System.Drawing.Point(3, 69);
            this.led4.Name = "led4";
            this.led4.OffColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(85)))), ((int)(((byte)(0)))));
            this.led4.Size = new System.Drawing.Size(16, 16);
            this.led4.TabIndex = 24;
            this.led4.Text = "roundLed13";
            // 
            // led15
            // 
            this.led15.AutoOffColor = false;
            this.led15.ForceDim = false;
            this.led15.IndicateState = false;
            this.led15.Location = new System.Drawing.Point(715, 47);
            this.led15.Name = "led15";
            this.led15.OffColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(85)))), ((int)(((byte)(0)))));
            this.led15.Size = new System.Drawing.Size(16, 16);
            this.led15.TabIndex = 22;
            this.led15.Text = "roundLed12";
            // 
            // led11
            // 
            this.led11.AutoOffColor = false;
            this.led11.ForceDim = false;
            this.led11.IndicateState = false;
            this.led11.Location = new System.Drawing.Point(483, 47);
            this.led11.Name = "led11";
            this.led11.OffColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(85)))), ((int)(((byte)(0)))));
            this.led11.Size = new System.Drawing.Size(16, 16);
            this.led11.TabIndex = 20;
            this.led11.Text = "roundLed11";
            // 
            // led7
            // 
            this.led7.AutoOffColor = false;
            this.led7.ForceDim = false;
            this.led7.IndicateState = false;
            this.led7.Location = new System.Drawing.Point(235, 47);
            this.led7.Name = "led7";
            this.led7.OffColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(85)))), ((int)(((byte)(0)))));
            this.led7.Size = new System.Drawing.Size(16, 16);
            this.led7.TabIndex = 18;
            this.led7.Text = "roundLed10";
            // 
            // led3
            // 
            this.led3.AutoOffColor = false;
            this.led3.ForceDim = false;
            this.led3.IndicateState = false;
            this.led3.Location = new System.Drawing.Point(3, 47);
            this.led3.Name = "led3";
            this.led3.OffColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(85)))), ((int)(((byte)(0)))));
            this.led3.Size = new System.Drawing.Size(16, 16);
            this.led3.TabIndex = 16;
            this.led3.Text = "roundLed9";
            // 
            // led14
            // 
            this.led14.AutoOffColor = false;
            this.led14.ForceDim = false;
            this.led14.IndicateState = false;
            this.led14.Location = new System.Drawing.Point(715, 25);
            this.led14.Name = "led14";
            this.led14.OffColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(85)))), ((int)(((byte)(0)))));
            this.led14.Size = new System.Drawing.Size(16, 16);
            this.led14.TabIndex = 14;
            this.led14.Text = "roundLed8";
            // 
            // led10
            // 
            this.led10.AutoOffColor = false;
            this.led10.ForceDim = false;
            this.led10.IndicateState = false;
            this.led10.Location = new System.Drawing.Point(483, 25);
            this.led10.Name = "led10";
            this.led10.OffColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(85)))), ((int)(((byte)(0)))));
            this.led10.Size = new System.Drawing.Size(16, 16);
            this.led10.TabIndex = 12;
            this.led10.Text = "roundLed7";
            // 
            // led6
            // 
            this.led6.AutoOffColor = false;
            this.led6.ForceDim = false;
            this.led6.IndicateState = false;
            this.led6.Location = new System.Drawing.Point(235, 25);
            this.led6.Name = "led6";
            this.led6.OffColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(85)))), ((int)(((byte)(0)))));
            this.led6.Size = new System.Drawing.Size(16, 16);
            this.led6.TabIndex = 10;
            this.led6.Text = "roundLed6";
            // 
            // led2
            // 
            this.led2.AutoOffColor = false;
            this.led2.ForceDim = false;
            this.led2.IndicateState = false;
            this.led2.Location = new System.Drawing.Point(3, 25);
            this.led2.Name = "led2";
            this.led2.OffColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(85)))), ((int)(((byte)(0)))));
            this.led2.Size = new System.Drawing.Size(16, 16);
            this.led2.TabIndex = 8;
            this.led2.Text = "roundLed5";
            // 
            // led13
            // 
            this.led13.AutoOffColor = false;
            this.led13.ForceDim = false;
            this.led13.IndicateState = false;
            this.led13.Location = new System.Drawing.Point(715, 3);
            this.led13.Name = "led13";
            this.led13.OffColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(85)))), ((int)(((byte)(0)))));
            this.led13.Size = new System.Drawing.Size(16, 16);
            this.led13.TabIndex = 6;
            this.led13.Text = "roundLed4";
            // 
            // led9
            // 
            this.led9.AutoOffColor = false;
            this.led9.ForceDim = false;
            this.led9.IndicateState = false;
            this.led9.Location = new System.Drawing.Point(483, 3);
            this.led9.Name = "led9";
            this.led9.OffColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(85)))), ((int)(((byte)(0)))));
            this.led9.Size = new System.Drawing.Size(16, 16);
            this.led9.TabIndex = 4;
            this.led9.Text = "roundLed3";
            // 
            // led5
            // 
            this.led5.AutoOffColor = false;
            this.led5.ForceDim = false;
            this.led5.IndicateState = false;
            this.led5.Location = new System.Drawing.Point(235, 3);
            this.led5.Name = "led5";
            this.led5.OffColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(85)))), ((int)(((byte)(0)))));
            this.led5.Size = new System.Drawing.Size(16, 16);
            this.led5.TabIndex = 2;
            this.led5.Text = "roundLed2";
            // 
            // led1
            // 
            this.led1.AutoOffColor = false;
            this.led1.ForceDim = false;
            this.led1.IndicateState = false;
            this.led1.Location = new System.Drawing.Point(3, 3);
            this.led1.Name = "led1";
            this.led1.OffColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(85)))), ((int)(((byte)(0)))));
            this.led1.Size = new System.Drawing.Size(16, 16);
            this.led1.TabIndex = 0;
            this.led1.Text = "roundLed1";
            // 
            // lblStatus1
            // 
            this.lblStatus1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblStatus1.Location = new System.Drawing.Point(25, 3);
            this.lblStatus1.Margin = new System.Windows.Forms.Padding(3);
            this.lblStatus1.Name = "lblStatus1";
            this.lblStatus1.Size = new System.Drawing.Size(204, 16);
            this.lblStatus1.TabIndex = 32;
            this.lblStatus1.Text = "1";
            this.lblStatus1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblStatus2
            // 
            this.lblStatus2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblStatus2.Location = new System.Drawing.Point(25, 25);
            this.lblStatus2.Margin = new System.Windows.Forms.Padding(3);
            this.lblStatus2.Name = "lblStatus2";
            this.lblStatus2.Size = new System.Drawing.Size(204, 16);
            this.lblStatus2.TabIndex = 33;
            this.lblStatus2.Text = "2";
            this.lblStatus2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblStatus3
            // 
            this.lblStatus3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblStatus3.Location = new System.Drawing.Point(25, 47);
            this.lblStatus3.Margin = new System.Windows.Forms.Padding(3);
            this.lblStatus3.Name = "lblStatus3";
            this.lblStatus3.Size = new System.Drawing.Size(204, 16);
            this.lblStatus3.TabIndex = 34;
            this.lblStatus3.Text = "3";
            this.lblStatus3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblStatus4
            // 
            this.lblStatus4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblStatus4.Location = new System.Drawing.Point(25, 69);
            this.lblStatus4.Margin = new System.Windows.Forms.Padding(3);
            this.lblStatus4.Name = "lblStatus4";
            this.lblStatus4.Size = new System.Drawing.Size(204, 16);
            this.lblStatus4.TabIndex = 35;
            this.lblStatus4.Text = "4";
            this.lblStatus4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblStatus6
            // 
            this.lblStatus6.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblStatus6.Location = new System.Drawing.Point(257, 25);
            this.lblStatus6.Margin = new System.Windows.Forms.Padding(3);
            this.lblStatus6.Name = "lblStatus6";
            this.lblStatus6.Size = new System.Drawing.Size(204, 16);
            this.lblStatus6.TabIndex = 37;
            this.lblStatus6.Text = "6";
            this.lblStatus6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblStatus7
            // 
            this.lblStatus7.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblStatus7.Location = new System.Drawing.Point(257, 47);
            this.lblStatus7.Margin = new System.Windows.Forms.Padding(3);
            this.lblStatus7.Name = "lblStatus7";
            this.lblStatus7.Size = new System.Drawing.Size(204, 16);
            this.lblStatus7.TabIndex = 38;
            this.lblStatus7.Text = "7";
            this.lblStatus7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblStatus8
            // 
            this.lblStatus8.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblStatus8.Location = new System.Drawing.Point(257, 69);
            this.lblStatus8.Margin = new System.Windows.Forms.Padding(3);
            this.lblStatus8.Name = "lblStatus8";
            this.lblStatus8.Size = new System.Drawing.Size(204, 16);
            this.lblStatus8.TabIndex = 39;
            this.lblStatus8.Text = "8";
            this.lblStatus8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblStatus9
            // 
            this.lblStatus9.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblStatus9.Location = new System.Drawing.Point(505, 3);
            this.lblStatus9.Margin = new System.Windows.Forms.Padding(3);
            this.lblStatus9.Name = "lblStatus9";
            this.lblStatus9.Size = new System.Drawing.Size(204, 16);
            this.lblStatus9.TabIndex = 40;
            this.lblStatus9.Text = "9";
            this.lblStatus9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblStatus10
            // 
            this.lblStatus10.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblStatus10.Location = new System.Drawing.Point(505, 25);
            this.lblStatus10.Margin = new System.Windows.Forms.Padding(3);
            this.lblStatus10.Name = "lblStatus10";
            this.lblStatus10.Size = new System.Drawing.Size(204, 16);
            this.lblStatus10.TabIndex = 41;
            this.lblStatus10.Text = "10";
            this.lblStatus10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblStatus11
            // 
            this.lblStatus11.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblStatus11.Location = new System.Drawing.Point(505, 47);
            this.lblStatus11.Margin = new System.Windows.Forms.Padding(3);
            this.lblStatus11.Name = "lblStatus11";
            this.lblStatus11.Size = new System.Drawing.Size(204, 16);
            this.lblStatus11.TabIndex = 42;
            this.lblStatus11.Text = "11";
            this.lblStatus11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblStatus12
            // 
            this.lblStatus12.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblStatus12.Location = new System.Drawing.Point(505, 69);
            this.lblStatus12.Margin = new System.Windows.Forms.Padding(3);
            this.lblStatus12.Name = "lblStatus12";
            this.lblStatus12.Size = new System.Drawing.Size(204, 16);
            this.lblStatus12.TabIndex = 43;
            this.lblStatus12.Text = "12";
            this.lblStatus12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblStatus13
            // 
            this.lblStatus13.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblStatus13.Location = new System.Drawing.Point(737, 3);
            this.lblStatus13.Margin = new System.Windows.Forms.Padding(3);
            this.lblStatus13.Name = "lblStatus13";
            this.lblStatus13.Size = new System.Drawing.Size(206, 16);
            this.lblStatus13.TabIndex = 44;
            this.lblStatus13.Text = "13";
            this.lblStatus13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblStatus14
            // 
            this.lblStatus14.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblStatus14.Location = new System.Drawing.Point(737, 25);
            this.lblStatus14.Margin = new System.Windows.Forms.Padding(3);
            this.lblStatus14.Name = "lblStatus14";
            this.lblStatus14.Size = new System.Drawing.Size(206, 16);
            this.lblStatus14.TabIndex = 45;
            this.lblStatus14.Text = "14";
            this.lblStatus14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblStatus15
            // 
            this.lblStatus15.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblStatus15.Location = new System.Drawing.Point(737, 47);
            this.lblStatus15.Margin = new System.Windows.Forms.Padding(3);
            this.lblStatus15.Name = "lblStatus15";
            this.lblStatus15.Size = new System.Drawing.Size(206, 16);
            this.lblStatus15.TabIndex = 46;
            this.lblStatus15.Text = "15";
            this.lblStatus15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblStatus16
            // 
            this.lblStatus16.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblStatus16.Location = new System.Drawing.Point(737, 69);
            this.lblStatus16.Margin = new System.Windows.Forms.Padding(3);
            this.lblStatus16.Name = "lblStatus16";
            this.lblStatus16.Size = new System.Drawing.Size(206, 16);
            this.lblStatus16.TabIndex = 47;
            this.lblStatus16.Text = "16";
            this.lblStatus16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tlpCommands
            // 
            this.tlpCommands.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tlpCommands.AutoSize = true;
            this.tlpCommands.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tlpCommands.ColumnCount = 5;
            this.tlpCommands.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlpCommands.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlpCommands.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 16F));
            this.tlpCommands.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlpCommands.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlpCommands.Controls.Add(this.btn9A, 3, 0);
            this.tlpCommands.Controls.Add(this.btn9B, 4, 0);
            this.tlpCommands.Controls.Add(this.btn10A, 3, 1);
            this.tlpCommands.Controls.Add(this.btn10B, 4, 1);
            this.tlpCommands.Controls.Add(this.btn11A, 3, 2);
            this.tlpCommands.Controls.Add(this.btn11B, 4, 2);
            this.tlpCommands.Controls.Add(this.btn12A, 3, 3);
            this.tlpCommands.Controls.Add(this.btn12B, 4, 3);
            this.tlpCommands.Controls.Add(this.btn13A, 3, 4);
            this.tlpCommands.Controls.Add(this.btn13B, 4, 4);
            this.tlpCommands.Controls.Add(this.btn14A, 3, 5);
            this.tlpCommands.Controls.Add(this.btn14B, 4, 5);
            this.tlpCommands.Controls.Add(this.btn15A, 3, 6);
            this.tlpCommands.Controls.Add(this.btn15B, 4, 6);
            this.tlpCommands.Controls.Add(this.btn16A, 3, 7);
            this.tlpCommands.Controls.Add(this.btn16B, 4, 7);
            this.tlpCommands.Controls.Add(this.btn1B, 1, 0);
            this.tlpCommands.Controls.Add(this.btn2B, 1, 1);
            this.tlpCommands.Controls.Add(this.btn3B, 1, 2);
            this.tlpCommands.Controls.Add(this.btn4B, 1, 3);
            this.tlpCommands.Controls.Add(this.btn5B, 1, 4);
            this.tlpCommands.Controls.Add(this.btn6B, 1, 5);
            this.tlpCommands.Controls.Add(this.btn7B, 1, 6);
            this.tlpCommands.Controls.Add(this.btn8B, 1, 7);
            this.tlpCommands.Controls.Add(this.btn8A, 0, 7);
            this.tlpCommands.Controls.Add(this.btn7A, 0, 6);
            this.tlpCommands.Controls.Add(this.btn6A, 0, 5);
            this.tlpCommands.Controls.Add(this.btn5A, 0, 4);
            this.tlpCommands.Controls.Add(this.btn4A, 0, 3);
            this.tlpCommands.Controls.Add(this.btn3A, 0, 2);
            this.tlpCommands.Controls.Add(this.btn2A, 0, 1);
            this.tlpCommands.Controls.Add(this.btn1A, 0, 0);
            this.tlpCommands.Location = new System.Drawing.Point(14, 444);
            this.tlpCommands.Margin = new System.Windows.Forms.Padding(3, 7, 3, 7);
            this.tlpCommands.Name = "tlpCommands";
            this.tlpCommands.RowCount = 8;
            this.tlpCommands.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpCommands.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpCommands.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpCommands.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpCommands.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpCommands.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpCommands.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpCommands.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpCommands.Size = new System.Drawing.Size(946, 232);
            this.tlpCommands.TabIndex = 2;
            // 
            // btn9A
            // 
            this.btn9A.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.btn9A.Location = new System.Drawing.Point(483, 3);
            this.btn9A.Name = "btn9A";
            this.btn9A.Size = new System.Drawing.Size(226, 23);
            this.btn9A.TabIndex = 72;
            this.btn9A.Text = "9A";
            this.btn9A.UseVisualStyleBackColor = true;
            this.btn9A.Click += new System.EventHandler(this.cmdA_Click);
            // 
            // btn9B
            // 
            this.btn9B.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.btn9B.Location = new System.Drawing.Point(715, 3);
            this.btn9B.Name = "btn9B";
            this.btn9B.Size = new System.Drawing.Size(228, 23);
            this.btn9B.TabIndex = 71;
            this.btn9B.Text = "9B";
            this.btn9B.UseVisualStyleBackColor = true;
            this.btn9B.Click += new System.EventHandler(this.cmdB_Click);
            // 
            // btn10A
            // 
            this.btn10A.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.btn10A.Location = new System.Drawing.Point(483, 32);
            this.btn10A.Name = "btn10A";
            this.btn10A.Size = new System.Drawing.Size(226, 23);
            this.btn10A.TabIndex = 70;
            this.btn10A.Text = "10A";
            this.btn10A.UseVisualStyleBackColor = true;
            this.btn10A.Click += new System.EventHandler(this.cmdA_Click);
            // 
            // btn10B
            // 
            this.btn10B.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.btn10B.Location = new System.Drawing.Point(715, 32);
            this.btn10B.Name = "btn10B";
            this.btn10B.Size = new System.Drawing.Size(228, 23);
            this.btn10B.TabIndex = 69;
            this.btn10B.Text = "10B";
            this.btn10B.UseVisualStyleBackColor = true;
            this.btn10B.Click += new System.EventHandler(this.cmdB_Click);
            // 
            // btn11A
            // 
            this.btn11A.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.btn11A.Location = new System.Drawing.Point(483, 61);
            this.btn11A.Name = "btn11A";
            this.btn11A.Size = new System.Drawing.Size(226, 23);
            this.btn11A.TabIndex = 68;
            this.btn11A.Text = "11A";
            this.btn11A.UseVisualStyleBackColor = true;
            this.btn11A.Click += new System.EventHandler(this.cmdA_Click);
            // 
            // btn11B
            // 
            this.btn11B.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.btn11B.Location = new System.Drawing.Point(715, 61);
            this.btn11B.Name = "btn11B";
            this.btn11B.Size = new System.Drawing.Size(228, 23);
            this.btn11B.TabIndex = 67;
            this.btn11B.Text = "11B";
            this.btn11B.UseVisualStyleBackColor = true;
            this.btn11B.Click += new System.EventHandler(this.cmdB_Click);
            // 
            // btn12A
            // 
            this.btn12A.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.btn12A.Location = new System.Drawing.Point(483, 90);
            this.btn12A.Name = "btn12A";
            this.btn12A.Size = new System.Drawing.Size(226, 23);
            this.btn12A.TabIndex = 66;
            this.btn12A.Text = "12A";
            this.btn12A.UseVisualStyleBackColor = true;
            this.btn12A.Click += new System.EventHandler(this.cmdA_Click);
            // 
            // btn12B
            // 
            this.btn12B.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.btn12B.Location = new System.Drawing.Point(715, 90);
            this.btn12B.Name = "btn12B";
            this.btn12B.Size = new System.Drawing.Size(228, 23);
            this.btn12B.TabIndex = 65;
            this.btn12B.Text = "12B";
            this.btn12B.UseVisualStyleBackColor = true;
            this.btn12B.Click += new System.EventHandler(this.cmdB_Click);
            // 
            // btn13A
            // 
            this.btn13A.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.btn13A.Location = new System.Drawing.Point(483, 119);
            this.btn13A.Name = "btn13A";
            this.btn13A.Size = new System.Drawing.Size(226, 23);
            this.btn13A.TabIndex = 64;
            this.btn13A.Text = "13A";
            this.btn13A.UseVisualStyleBackColor = true;
            this.btn13A.Click += new System.EventHandler(this.cmdA_Click);
            // 
            // btn13B
            // 
            this.btn13B.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.btn13B.Location = new System.Drawing.Point(715, 119);
            this.btn13B.Name = "btn13B";
            this.btn13B.Size = new System.Drawing.Size(228, 23);
            this.btn13B.TabIndex = 63;
            this.btn13B.Text = "13B";
            this.btn13B.UseVisualStyleBackColor = true;
            this.btn13B.Click += new System.EventHandler(this.cmdB_Click);
            // 
            // btn14A
            // 
            this.btn14A.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.btn14A.Location = new System.Drawing.Point(483, 148);
            this.btn14A.Name = "btn14A";
            this.btn14A.Size = new System.Drawing.Size(226, 23);
            this.btn14A.TabIndex = 62;
            this.btn14A.Text = "14A";
            this.btn14A.UseVisualStyleBackColor = true;
            this.btn14A.Click += new System.EventHandler(this.cmdA_Click);
            // 
            // btn14B
            // 
            this.btn14B.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.btn14B.Location = new System.Drawing.Point(715, 148);
            this.btn14B.Name = "btn14B";
            this.btn14B.Size = new System.Drawing.Size(228, 23);
            this.btn14B.TabIndex = 61;
            this.btn14B.Text = "14B";
            this.btn14B.UseVisualStyleBackColor = true;
            this.btn14B.Click += new System.EventHandler(this.cmdB_Click);
            // 
            // btn15A
            // 
            this.btn15A.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.btn15A.Location = new System.Drawing.Point(483, 177);
            this.btn15A.Name = "btn15A";
            this.btn15A.Size = new System.Drawing.Size(226, 23);
            this.btn15A.TabIndex = 60;
            this.btn15A.Text = "15A";
            this.btn15A.UseVisualStyleBackColor = true;
            this.btn15A.Click += new System.EventHandler(this.cmdA_Click);
            // 
            // btn15B
            // 
            this.btn15B.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.btn15B.Location = new System.Drawing.Point(715, 177);
            this.btn15B.Name = "btn15B";
            this.btn15B.Size = new System.Drawing.Size(228, 23);
            this.btn15B.TabIndex = 59;
            this.btn15B.Text = "15B";
            this.btn15B.UseVisualStyleBackColor = true;
            this.btn15B.Click += new System.EventHandler(this.cmdB_Click);
            // 
            // btn16A
            // 
            this.btn16A.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.btn16A.Location = new System.Drawing.Point(483, 206);
            this.btn16A.Name = "btn16A";
            this.btn16A.Size = new System.Drawing.Size(226, 23);
            this.btn16A.TabIndex = 58;
            this.btn16A.Text = "16A";
            this.btn16A.UseVisualStyleBackColor = true;
            this.btn16A.Click += new System.EventHandler(this.cmdA_Click);
            // 
            // btn16B
            // 
            this.btn16B.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.btn16B.Location = new System.Drawing.Point(715, 206);
            this.btn16B.Name = "btn16B";
            this.btn16B.Size = new System.Drawing.Size(228, 23);
            this.btn16B.TabIndex = 57;
            this.btn16B.Text = "16B";
            this.btn16B.UseVisualStyleBackColor = true;
            this.btn16B.Click += new System.EventHandler(this.cmdB_Click);
            // 
            // btn1B
            // 
            this.btn1B.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.btn1B.Location = new System.Drawing.Point(235, 3);
            this.btn1B.Name = "btn1B";
            this.btn1B.Size = new System.Drawing.Size(226, 23);
            this.btn1B.TabIndex = 56;
            this.btn1B.Text = "1B";
            this.btn1B.UseVisualStyleBackColor = true;
            this.btn1B.Click += new System.EventHandler(this.cmdB_Click);
            // 
            // btn2B
            // 
            this.btn2B.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.btn2B.Location = new System.Drawing.Point(235, 32);
            this.btn2B.Name = "btn2B";
            this.btn2B.Size = new System.Drawing.Size(226, 23);
            this.btn2B.TabIndex = 55;
            this.btn2B.Text = "2B";
            this.btn2B.UseVisualStyleBackColor = true;
            this.btn2B.Click += new System.EventHandler(this.cmdB_Click);
            // 
            // btn3B
            // 
            this.btn3B.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.btn3B.Location = new System.Drawing.Point(235, 61);
            this.btn3B.Name = "btn3B";
            this.btn3B.Size = new System.Drawing.Size(226, 23);
            this.btn3B.TabIndex = 54;
            this.btn3B.Text = "3B";
            this.btn3B.UseVisualStyleBackColor = true;
            this.btn3B.Click += new System.EventHandler(this.cmdB_Click);
            // 
            // btn4B
            // 
            this.btn4B.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.btn4B.Location = new System.Drawing.Point(235, 90);
            this.btn4B.Name = "btn4B";
            this.btn4B.Size = new System.Drawing.Size(226, 23);
            this.btn4B.TabIndex = 53;
            this.btn4B.Text = "4B";
            this.btn4B.UseVisualStyleBackColor = true;
            this.btn4B.Click += new System.EventHandler(this.cmdB_Click);
            // 
            // btn5B
            // 
            this.btn5B.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.btn5B.Location = new System.Drawing.Point(235, 119);
            this.btn5B.Name = "btn5B";
            this.btn5B.Size = new System.Drawing.Size(226, 23);
            this.btn5B.TabIndex = 52;
            this.btn5B.Text = "5B";
            this.btn5B.UseVisualStyleBackColor = true;
            this.btn5B.Click += new System.EventHandler(this.cmdB_Click);
            // 
            // btn6B
            // 
            this.btn6B.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.btn6B.Location = new System.Drawing.Point(235, 148);
            this.btn6B.Name = "btn6B";
            this.btn6B.Size = new System.Drawing.Size(226, 23);
            this.btn6B.TabIndex = 51;
            this.btn6B.Text = "6B";
            this.btn6B.UseVisualStyleBackColor = true;
            this.btn6B.Click += new System.EventHandler(this.cmdB_Click);
            // 
            // btn7B
            // 
            this.btn7B.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.btn7B.Location = new System.Drawing.Point(235, 177);
            this.btn7B.Name = "btn7B";
            this.btn7B.Size = new System.Drawing.Size(226, 23);
            this.btn7B.TabIndex = 50;
            this.btn7B.Text = "7B";
            this.btn7B.UseVisualStyleBackColor = true;
            this.btn7B.Click += new System.EventHandler(this.cmdB_Click);
            // 
            // btn8B
            // 
            this.btn8B.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.btn8B.Location = new System.Drawing.Point(235, 206);
            this.btn8B.Name = "btn8B";
            this.btn8B.Size = new System.Drawing.Size(226, 23);
            this.btn8B.TabIndex = 49;
            this.btn8B.Text = "8B";
            this.btn8B.UseVisualStyleBackColor = true;
            this.btn8B.Click += new System.EventHandler(this.cmdB_Click);
            // 
            // btn8A
            // 
            this.btn8A.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.btn8A.Location = new System.Drawing.Point(3, 206);
            this.btn8A.Name = "btn8A";
            this.btn8A.Size = new System.Drawing.Size(226, 23);
            this.btn8A.TabIndex = 48;
            this.btn8A.Text = "8A";
            this.btn8A.UseVisualStyleBackColor = true;
            this.btn8A.Click += new System.EventHandler(this.cmdA_Click);
            // 
            // btn7A
            // 
            this.btn7A.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.btn7A.Location = new System.Drawing.Point(3, 177);
            this.btn7A.Name = "btn7A";
            this.btn7A.Size = new System.Drawing.Size(226, 23);
            this.btn7A.TabIndex = 47;
            this.btn7A.Text = "7A";
            this.btn7A.UseVisualStyleBackColor = true;
            this.btn7A.Click += new System.EventHandler(this.cmdA_Click);
            // 
            // btn6A
            // 
            this.btn6A.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.btn6A.Location = new System.Drawing.Point(3, 148);
            this.btn6A.Name = "btn6A";
            this.btn6A.Size = new System.Drawing.Size(226, 23);
            this.btn6A.TabIndex = 46;
            this.btn6A.Text = "6A";
            this.btn6A.UseVisualStyleBackColor = true;
            this.btn6A.Click += new System.EventHandler(this.cmdA_Click);
            // 
            // btn5A
            // 
            this.btn5A.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.btn5A.Location = new System.Drawing.Point(3, 119);
            this.btn5A.Name = "btn5A";
            this.btn5A.Size = new System.Drawing.Size(226, 23);
            this.btn5A.TabIndex = 45;
            this.btn5A.Text = "5A";
            this.btn5A.UseVisualStyleBackColor = true;
            this.btn5A.Click += new System.EventHandler(this.cmdA_Click);
            // 
            // btn4A
            // 
            this.btn4A.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.btn4A.Location = new System.Drawing.Point(3, 90);
            this.btn4A.Name = "btn4A";
            this.btn4A.Size = new System.Drawing.Size(226, 23);
            this.btn4A.TabIndex = 44;
            this.btn4A.Text = "4A";
            this.btn4A.UseVisualStyleBackColor = true;
            this.btn4A.Click += new System.EventHandler(this.cmdA_Click);
            // 
            // btn3A
            // 
            this.btn3A.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.btn3A.Location = new System.Drawing.Point(3, 61);
            this.btn3A.Name = "btn3A";
            this.btn3A.Size = new System.Drawing.Size(226, 23);
            this.btn3A.TabIndex = 43;
            this.btn3A.Text = "3A";
            this.btn3A.UseVisualStyleBackColor = true;
            this.btn3A.Click += new System.EventHandler(this.cmdA_Click);
            // 
            // btn2A
            // 
            this.btn2A.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.btn2A.Location = new System.Drawing.Point(3, 32);
            this.btn2A.Name = "btn2A";
            this.btn2A.Size = new System.Drawing.Size(226, 23);
            this.btn2A.TabIndex = 42;
            this.btn2A.Text = "2A";
            this.btn2A.UseVisualStyleBackColor = true;
            this.btn2A.Click += new System.EventHandler(this.cmdA_Click);
            // 
            // btn1A
            // 
            this.btn1A.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.btn1A.Location = new System.Drawing.Point(3, 3);
            this.btn1A.Name = "btn1A";
            this.btn1A.Size = new System.Drawing.Size(226, 23);
            this.btn1A.TabIndex = 40;
            this.btn1A.Text = "1A";
            this.btn1A.UseVisualStyleBackColor = true;
            this.btn1A.Click += new System.EventHandler(this.cmdA_Click);
            // 
            // GscDefaultView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoScrollMinSize = new System.Drawing.Size(900, 698);
            this.Controls.Add(this.tlpMain);
            this.Name = "GscDefaultView";
            this.Size = new System.Drawing.Size(974, 684);
            this.tlpMain.ResumeLayout(false);
            this.tlpMain.PerformLayout();
            this.tlpMeters.ResumeLayout(false);
            this.tlpMeters.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tm16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lm16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tm8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lm8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tm15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lm15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tm7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lm7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tm14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lm14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tm6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lm6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tm13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lm13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tm5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lm5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tm12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lm12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tm4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lm4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tm11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lm11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tm3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lm3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tm10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lm10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tm2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lm2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tm9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lm9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lm1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tm1)).EndInit();
            this.tlpStatus.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.led16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.led12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.led8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.led4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.led15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.led11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.led7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.led3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.led14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.led10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.led6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.led2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.led13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.led9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.led5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.led1)).EndInit();
            this.tlpCommands.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

    }
}
