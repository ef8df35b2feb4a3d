/*
 * Converts power readings between dBm, mW, W and kW and draws them on an angular meter whose scale
 * is kept in InputUnits. PowerConversion holds the unit arithmetic and the reflected-to-forward
 * ratios. PowerMeter uses it to lay out Watt ticks in WattTickUnits and, when ShowDb is set, a
 * second row of dBm ticks, converting every tick back to InputUnits before asking for its angle.
 * The value label shows the reading in WattTickUnits, with the dBm reading below it. PTTChartBase
 * and PttChartLine are settings objects holding a colour, visibility, a width limited to 1 through
 * 10 and, for lines, a plot style.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using ValreVex.Core.UI.Design;

namespace ValreVex.AutoPilot.CustomViews.UI
{
    /// <exclude />
    public static class PowerConversion {
        /// <summary>
        /// Return loss in dB is 10·log10(reflected/forward), e.g. 1 W reflected of 100 W forward
        /// gives -20; the result is negative whenever reflected is less than forward.
        /// </summary>
        public static double GetReturnLoss(double reflectedWatts, double forwardWatts) {
            double ratio = (10 * Math.Log10(reflectedWatts / forwardWatts));
            return (ratio);
        }

        /// <summary>
        /// Rho is the square root of the power ratio, so 1 W of 100 W gives 0.1.
        /// </summary>
        public static double GetRho(double reflectedWatts, double forwardWatts) {
            double ratio = Math.Sqrt(reflectedWatts / forwardWatts);
            return (ratio);
        }

        /// <summary>
        /// Chains through GetRho, so 1 W of 100 W gives rho 0.1 and a VSWR of 1.1/0.9, about 1.22.
        /// </summary>
        public static double GetVswr(double reflectedWatts, double forwardWatts) {
            double ratio = GetVswr(GetRho(reflectedWatts, forwardWatts));
            return (ratio);
        }

        public static double GetVswr(double rho) {
            // A rho of 1 makes the denominator zero, which gives positive infinity in double
            // arithmetic.
            double ratio = (1 + rho) / (1 - rho);
            return (ratio);
        }

        public static double GetEfficiency(double reflectedWatts, double forwardWatts) {
            // The percentage of forward power that is not reflected: 1 W of 100 W gives 99.
            var val = (1 - (reflectedWatts / forwardWatts));
            return (val * 100.0);
        }

        /// <summary>
        /// W, or any unit not listed, returns the value unchanged. dBm goes through milliwatts,
        /// e.g. 30 dBm is 10^3 mW, which divides down to 1 W.
        /// </summary>
        public static double ToWatts(double value, PowerInputUnits units) {
            var returnValue = value;

            if (units == PowerInputUnits.dBm) {
                returnValue = ((Math.Pow(10.0, (value / 10.0)) / 1000.0));
            } else if (units == PowerInputUnits.mW) {
                returnValue = value / 1000.0;
            } else if (units == PowerInputUnits.kW) {
                returnValue = value * 1000.0;
            }

            return returnValue;
        }

        public static double ToDbm(double value, PowerInputUnits units) {
            if (units == PowerInputUnits.dBm) {
                return value;
            }

            // Works in milliwatts: mW stays as is, W is multiplied by 1000 and kW by 1,000,000,
            // then 10·log10 gives dBm, e.g. 1 W becomes 1000 mW and then 30 dBm.
            var tempWatts = value;

            if (units == PowerInputUnits.W) {
                tempWatts = value * 1000.0;
            } else if (units == PowerInputUnits.kW) {
                tempWatts = value * 1000000.0;
            }

            // A zero input gives negative infinity, which getDbmValueString shows as dashes.
            return (10.0 * Math.Log10(tempWatts));
        }

        public static double ToAny(double value, PowerInputUnits fromUnits, PowerInputUnits toUnits) {
            if (fromUnits == toUnits) {
                return value;
            }

            // A dBm target uses ToDbm directly, since it cannot be reached by scaling watts.
            if (toUnits == PowerInputUnits.dBm) {
                return ToDbm(value, fromUnits);
            }

            // Other targets go through watts, e.g. 2 kW becomes 2000 W and then 2,000,000 if the
            // target is mW.
            var tempWatts = ToWatts(value, fromUnits);

            if (toUnits == PowerInputUnits.mW) {
                tempWatts = tempWatts * 1000.0;
            } else if (toUnits == PowerInputUnits.kW) {
                tempWatts = tempWatts / 1000.0;
            }

            return tempWatts;
        }

        /// <summary>
        /// Any WattUnits value other than W maps to kW.
        /// </summary>
        public static PowerInputUnits ToPowerInputUnits(WattUnits value) {
            if (value == WattUnits.W) {
                return PowerInputUnits.W;
            } else {
                return PowerInputUnits.kW;
            }
        }
    }

    /// <exclude />
    public class PowerMeterData : AngularMeterData {
        /// <summary>
        /// These properties mirror the PowerMeter unit and dBm settings for serialization.
        /// </summary>
        public PowerInputUnits InputUnits { get; set; }
        public WattUnits WattTickUnits { get; set; }
        public bool ShowDb { get; set; }
    }

    /// <summary>
    /// Angular arc meter displays forward power, return loss, efficiency and VSWR with the readings supplied in Watts.
    /// </summary>
    [ToolboxBitmap(typeof(PowerMeter), "ToolboxIcons.PowerMeter.ico")]
    [ToolboxName("Power Meter")]
    [HideProperty("UnitsLabel")]
    [HideProperty("DecimalPlaces")]
    public class PowerMeter : AngularMeter {
        /// <summary>
        /// The number of 1 dB steps in the dBm tick row, which therefore has DbmRange + 1 ticks
        /// ending at the floor of the maximum in dBm.
        /// </summary>
        private const int DbmRange = 5;
        private PowerInputUnits m_inputUnits;
        private WattUnits m_wattTickUnits;
        private bool m_showDb;

        #region AngularMeter Overrides

        /// <exclude />
        protected override Size DefaultSize => new Size(272, 128);

        /// <exclude />
        public override int GetDefaultTickDecimalPlaces() {
            return 0;
        }

        /// <exclude />
        public override float GetDefaultMaximumValue() {
            return 10.0f;
        }

        /// <exclude />
        public override int GetDefaultMajorTickLength() {
            return 12;
        }

        /// <exclude />
        public override int GetDefaultMinorTickLength() {
            return 6;
        }

        /// <exclude />
        public override int GetDefaultMeterLabelMargin() {
            return 4;
        }

        /// <exclude />
        public override string GetDefaultMeterLabel() {
            return "Power";
        }

        /// <exclude />
        public override int GetDefaultTopSpacing() {
            return 188;
        }
        
        /// <exclude />
        public override Color GetDefaultSecondLowerLimitColor() {
            return Color.Gray;
        }
        
        /// <exclude />
        public override Color GetDefaultSecondUpperLimitColor() {
            return Color.Gray;
        }

        #endregion

        /// <summary>
        /// Initializes a new <see cref="PowerMeter"/>.
        /// </summary>
        public PowerMeter() {
            // Each reset goes through its property setter, so kW input, W ticks and dBm display
            // are in place before the first paint.
            ResetInputUnits();
            ResetWattTickUnits();
            ResetShowDb();
        }
                
        #region Properties

        #region InputUnits

        /// <summary>
        /// Gets or sets the <see cref="PowerInputUnits"/> used as the source value for the control.
        /// </summary>
        [
            Category("Meter"),
            Description("Units used in the source value for this control."),
            DisplayName("Input Units")
        ]
        public PowerInputUnits InputUnits {
            // The tick angles, tick labels and value label all depend on this unit, so a change
            // invalidates the control.
            get => m_inputUnits;

            set {
                m_inputUnits = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Gets the default <see cref="InputUnits"/> value.
        /// </summary>
        public virtual PowerInputUnits GetDefaultInputUnits() {
            return PowerInputUnits.kW;
        }

        /// <summary>
        /// Resets the <see cref="InputUnits"/> property to the default value.
        /// </summary>
        public void ResetInputUnits() {
            InputUnits = GetDefaultInputUnits();
        }

        /// <exclude />
        public bool ShouldSerializeInputUnits() {
            return (InputUnits != GetDefaultInputUnits());
        }

        #endregion

        #region WattTickUnits

        /// <summary>
        /// Gets or sets the <see cref="WattUnits"/> used as the source value for Watt tick marks for the <see cref="PowerMeter"/>.
        /// </summary>
        [
            Category("Tick Marks"),
            Description("Units used to display Watt tick marks."),
            DisplayName("Watt Tick Units")
        ]
        public WattUnits WattTickUnits {
            get => m_wattTickUnits;

            set {
                m_wattTickUnits = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Gets the default <see cref="WattTickUnits"/> value.
        /// </summary>
        public virtual WattUnits GetDefaultWattTickUnits() {
            return WattUnits.W;
        }

        /// <summary>
        /// Resets the <see cref="WattTickUnits"/> property to the default value.
        /// </summary>
        public void ResetWattTickUnits() {
            WattTickUnits = GetDefaultWattTickUnits();
        }

        /// <exclude />
        public bool ShouldSerializeWattTickUnits() {
            return (WattTickUnits != GetDefaultWattTickUnits());
        }

        #endregion

        #region ShowDb

        /// <summary>
        /// Gets or sets a value indicates when <see langword="true"/> dBm is shown in addition to Watts.
        /// </summary>
        [
            Category("Appearance"),
            Description("When true, shows dBm as well as W/kW."),
            DisplayName("Show dBm")
        ]
        public bool ShowDb {
            get => m_showDb;

            set {
                m_showDb = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Gets the default <see cref="ShowDb"/> value.
        /// </summary>
        public virtual bool GetDefaultShowDb() {
            return true;
        }

        /// <summary>
        /// Resets the <see cref="ShowDb"/> property to the default value.
        /// </summary>
        public void ResetShowDb() {
            ShowDb = GetDefaultShowDb();
        }

        /// <exclude />
        public bool ShouldSerializeShowDb() {
            return (ShowDb != GetDefaultShowDb());
        }

        #endregion

        #endregion		

        #region Protected and Private Functions/Methods

        /// <exclude />
        protected override void DrawTicks(int tickCount, int tickLength, int tickMargin, int labelMargin, Color tickColor, bool drawLabels, Graphics g) {
            // Neither Watt nor dBm ticks are drawn when tickCount is zero or negative.
            if (tickCount > 0) {
                var tickPositionAngles = new float[tickCount];
                var tickLabelStrings = new string[tickCount];
                float value, deltaValue, maximumValue;

                // Draw Watt Ticks
                var wattUnits = PowerConversion.ToPowerInputUnits(WattTickUnits);
                // maximumValue here holds MinimumValue converted from InputUnits into the tick
                // units, and maxValue holds the converted MaximumValue.
                maximumValue = (float)PowerConversion.ToAny(MinimumValue, InputUnits, wattUnits);
                var maxValue = (float)PowerConversion.ToAny(MaximumValue, InputUnits, wattUnits);
                value = maximumValue;
                // Spacing is even across tickCount ticks, e.g. a 0 to 10 kW range shown in W with
                // six ticks is labelled 0, 2000, 4000, 6000, 8000 and 10000.
                deltaValue = (maxValue - maximumValue) / (tickCount - 1);

                for (var j = 0; j < tickCount; j++) {
                    // Each label value is converted back to InputUnits before its angle is looked
                    // up, so ticks labelled in W still land correctly on a scale kept in kW.
                    tickPositionAngles[j] = getPositionAngle(value, wattUnits);
                    tickLabelStrings[j] = value.ToString("F" + TickDecimalPlaces);
                    value += deltaValue;
                }

                // Watt ticks pass a tick margin of 0 in place of the tickMargin argument.
                base.DrawTicks(tickCount, tickPositionAngles, tickLabelStrings, tickLength, 0, labelMargin, tickColor, drawLabels, g);

                // Draw Db Ticks
                if (ShowDb) {
                    // The dBm row ends at the floor of the maximum, e.g. the default 10 kW is 70
                    // dBm, giving ticks from 65 to 70 one dB apart.
                    var maximumDbm = PowerConversion.ToDbm(MaximumValue, InputUnits);
                    var floorDbm = (float)Math.Floor(maximumDbm);
                     
                    maximumValue = floorDbm - DbmRange;
                    value = maximumValue;
                    // The tickCount argument is overwritten here, so the dBm row always has
                    // DbmRange + 1 ticks whatever count the caller asked for.
                    tickCount = DbmRange + 1;
                    tickPositionAngles = new float[tickCount];
                    tickLabelStrings = new string[tickCount];
                    deltaValue = (floorDbm - maximumValue) / (tickCount - 1);

                    for (var j = 0; j < tickCount; j++) {
                        tickPositionAngles[j] = getPositionAngle(value, PowerInputUnits.dBm);
                        // dBm labels never have decimals, regardless of TickDecimalPlaces.
                        tickLabelStrings[j] = value.ToString("F" + 0);
                        value += deltaValue;
                    }

                    // The tick length and label margin are negated, and the tick margin is
                    // LimitColorMargin minus LimitColorHeight, unlike the Watt row.
                    base.DrawTicks(tickCount, tickPositionAngles, tickLabelStrings, -tickLength, LimitColorMargin + -LimitColorHeight, -labelMargin, tickColor, drawLabels, g);
                }
            }
        }

        /// <exclude />
        protected override void DrawValueLabel(Graphics g) {
            // When dBm is shown, the Watt label is lifted by the line height of ValueFont,
            // measured from a single letter, so the dBm label takes the bottom position.
            DrawValueLabel(g, getWattValueString(), ShowDb ? (int)g.MeasureString("A", ValueFont).Height : 0);

            if (ShowDb) {
                DrawValueLabel(g, getDbmValueString(), 0);
            }
        }

        /// <exclude />
        protected void DrawValueLabel(Graphics g, string valueString, int offset) {
            var size = g.MeasureString(valueString, ValueFont);
            // The label is centred horizontally and raised above the bottom edge by the text
            // height, ValueLabelMargin and the extra offset.
            var x = (Width - size.Width) / 2;
            var y = Height - (size.Height + ValueLabelMargin + offset);

            using (var brush = new SolidBrush(AdjustColor(ValueLabelFontColor))) {
                g.DrawString(valueString, ValueFont, brush, x, y);
            }
        }
        
        private float getPositionAngle(float value, PowerInputUnits units) {
            // Bridges tick values in any unit to GetPositionAngle, which is always given values in
            // InputUnits.
            return GetPositionAngle((float)PowerConversion.ToAny(value, units, InputUnits));
        }

        private string getWattValueString() {
            string valueString;

            // Whole numbers for W and three decimals otherwise, e.g. a 1.5 kW input shows as 1500
            // W, or as 1.500 kW.
            var digits = WattTickUnits == WattUnits.W ? 0 : 3;
            valueString = PowerConversion.ToAny(Value, InputUnits, PowerConversion.ToPowerInputUnits(WattTickUnits)).ToString("F" + digits);
            valueString += " " + WattTickUnits.ToString();

            // The string is built first but replaced by NoData when the meter is not connected.
            if (!IsConnected) {
                return NoData;
            }

            return valueString;
        }

        private string getDbmValueString() {
            string valueString;
            var valueDbm = PowerConversion.ToDbm(Value, InputUnits);

            // A zero reading converts to negative infinity and is shown as ---. Other readings get
            // one decimal, e.g. 1 kW gives 60.0 dBm.
            if (!double.IsNegativeInfinity(valueDbm)) {
                valueString = valueDbm.ToString("F" + 1);
            } else {
                valueString = "---";
            }

            valueString = valueString + " " + "dBm";
            return valueString;
        }

        #endregion
    }

    /// <exclude />
    [TypeConverter(typeof(PttChartBaseConverter))]
    public class PTTChartBase {
        private Color m_Color;
        private bool m_Show;
        /// <summary>
        /// Protected so that PttChartLine's own Width property reads and writes the same storage as
        /// the base Width.
        /// </summary>
        protected int m_Width;

        #region Constructors

        /// <summary>
        /// The resets run through the setters, so Width starts at 10, inside the 1 to 10 range the
        /// setter enforces.
        /// </summary>
        public PTTChartBase() {
            ResetColor();
            ResetShow();
            ResetWidth();
        }

        /// <summary>
        /// The parameterless constructor runs first, so a width outside 1 to 10 throws only after
        /// the defaults have been applied.
        /// </summary>
        public PTTChartBase(Color color, bool show, int width)
            : this() {
            this.Show = show;
            this.Color = color;
            this.Width = width;
        }

        /// <summary>
        /// Returns the same fixed text for every instance, whatever its settings.
        /// </summary>
        public override string ToString() {
            return "Flipbook Chart Line";
        }

        #endregion

        // ----------------------------------------
        //		Public Properties
        // ----------------------------------------
        #region Properties
        [System.ComponentModel.DisplayName("Color")]
        [System.ComponentModel.Description("Line color.")]
        [System.ComponentModel.Category("PTT")]
        public Color Color {
            get => m_Color;

            // The setters only store the value; nothing is invalidated or raised when Color or
            // Show changes.
            set {
                m_Color = value;
            }
        }

        /// <summary>
        /// Gets the default <see cref="Color"/> value.
        /// </summary>
        public virtual Color GetDefaultColor() {
            return Color.Black;
        }
        
        /// <summary>
        /// Resets the <see cref="Color"/> property to the default value.
        /// </summary>
        public virtual void ResetColor() {
            Color = GetDefaultColor();
        }

        /// <exclude />
        public virtual bool ShouldSerializeColor() {
            return (Color != GetDefaultColor());
        }

        [System.ComponentModel.Description("Show or hide the chart.")]
        [System.ComponentModel.Category("PTT")]
        [System.ComponentModel.DisplayName("Visible")]
        public bool Show {
            get => m_Show;

            set {
                m_Show = value;
            }
        }
                
        /// <summary>
        /// Gets the default <see cref="Show"/> value.
        /// </summary>
        public virtual bool GetDefaultShow() {
            return true;
        }

        /// <summary>
        /// Resets the <see cref="Show"/> property to the default value.
        /// </summary>
        public virtual void ResetShow() {
            Show = GetDefaultShow();
        }

        /// <exclude />
        public virtual bool ShouldSerializeShow() {
            return (Show != GetDefaultShow());
        }

        /// <summary>
        /// Hidden from browsing here; PttChartLine exposes a browsable Width of its own.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public int Width {
            get => m_Width;

            set {

                // Values below 1 or above 10 throw ArgumentException and leave the stored width
                // unchanged.
                if (value < 1 || value > 10) {
                    throw new ArgumentException("Width must be between 1 and 10.");
                } else {
                    m_Width = value;
                }
            }
        }

        /// <summary>
        /// Gets the default <see cref="Width"/> value.
        /// </summary>
        public virtual int GetDefaultWidth() {
            return 10;
        }

        /// <summary>
        /// Resets the <see cref="Width"/> property to the default value.
        /// </summary>
        public virtual void ResetWidth() {
            Width = GetDefaultWidth();
        }

        /// <exclude />
        public virtual bool ShouldSerializeWidth() {
            return (Width != GetDefaultWidth());
        }

        #endregion
    }

    /// <exclude />
    [TypeConverter(typeof(PttChartLineConverter))]
    public class PttChartLine : PTTChartBase {
        /// <summary>
        /// The base constructor runs first and resets Color, Show and Width, then the style
        /// defaults to Line.
        /// </summary>
        public PttChartLine() {
            ResetStyle();
        }

        /// <summary>
        /// Color, Show and Width are assigned after this(), so the arguments replace the defaults;
        /// Width here goes through the hiding property, which applies the same 1 to 10 check.
        /// </summary>
        public PttChartLine(Color c, bool s, int w)
            : this() {
            Color = c;
            Show = s;
            Width = w;
        }

        #region Properties

        /// <summary>
        /// Hides the base Width to make it browsable with its own description, keeping the same
        /// range check and the shared m_Width field.
        /// </summary>
        [System.ComponentModel.Description("Width of the line.")]
        [System.ComponentModel.Category("PTT")]
        [System.ComponentModel.DisplayName("Width")]
        [System.ComponentModel.Browsable(true)]
        public new int Width {
            get => m_Width;

            set {

                if (value < 1 || value > 10) {
                    throw new ArgumentException("Width must be between 1 and 10.");
                } else {
                    m_Width = value;
                }
            }
        }

        public enum PlotStyle {
            Line,
            Dots,
        }

        /// <summary>
        /// This field has no initializer; the constructor sets it through ResetStyle.
        /// </summary>
        PlotStyle m_Style;
        [System.ComponentModel.DisplayName("Style")]
        [System.ComponentModel.Description("Line style.")]
        [System.ComponentModel.Category("PTT")]
        public PlotStyle Style {
            get => m_Style;

            set {
                m_Style = value;
            }
        }

        /// <summary>
        /// Gets the default <see cref="Style"/> value.
        /// </summary>
        public virtual PlotStyle GetDefaultStyle() {
            return PlotStyle.Line;
        }

        /// <summary>
        /// Resets the <see cref="Style"/> property to the default value.
        /// </summary>
        public virtual void ResetStyle() {
            Style = GetDefaultStyle();
        }

        /// <exclude />
        public virtual bool ShouldSerializeStyle() {
            return (Style != GetDefaultStyle());
        }

        #endregion
    }
}
