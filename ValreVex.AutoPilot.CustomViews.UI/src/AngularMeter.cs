using System;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;

namespace ValreVex.AutoPilot.CustomViews.UI
{
    /// <summary>
    /// Plain property bag mirroring the AngularMeter settings so a configured meter can be captured
    /// or restored.
    /// </summary>
    public class AngularMeterData : GraphicalMeterBaseData
    {
        public int LimitColorMargin { get; set; }
        public int LimitColorHeight { get; set; }
        public Color InnerArcColor { get; set; }
        public Color OuterArcColor { get; set; }
        public bool ShowInnerArc { get; set; }
        public bool ShowOuterArc { get; set; }
        public int TopSpacing { get; set; }
        public int LeftSpacing { get; set; }
        public float StartDegrees { get; set; }
        public float RangeDegrees { get; set; }
        public int Radius { get; set; }
        public Color MeterLabelFontColor { get; set; }
        public Font MeterLabelFont { get; set; }
        public int MeterLabelMargin { get; set; }
        public int ValueLabelMargin { get; set; }
        public Color ValueLabelFontColor { get; set; }
        public bool ShowTickLabels { get; set; }
        public int TickLabelMargin { get; set; }
        public Color TickLabelFontColor { get; set; }
        public Font TickLabelFont { get; set; }
        public bool ShowValue { get; set; }
        public string MeterLabel { get; set; }
        public string UnitsLabel { get; set; }
        public Font ValueFont { get; set; }

        public AngularMeterData() { }
    }

    [ToolboxBitmap(typeof(AngularMeter), "ToolboxIcons.AngularMeter.ico")]
    [Core.UI.Design.ToolboxNameAttribute("Angular Meter (Advanced)")]
    [HideProperty("Font")]
    [HideProperty("ForeColor")]
    public class AngularMeter : GraphicalMeterBase
    {
        #region Private Members

        /// <summary>
        /// Shared default fonts are static and never disposed. They are compared by reference in
        /// the ShouldSerialize methods, so each default must stay the same instance.
        /// </summary>
        private static readonly Font s_meterLabelFont = new Font("Microsoft Sans Serif", 8.25F);
        private static readonly Font s_tickLabelFont = new Font("Microsoft Sans Serif", 8.25F);
        private static readonly Font s_valueFont = new Font("Microsoft Sans Serif", 8.25F);

        private const int LabelMargin = 20;
        private Point m_center;

        private float m_startDegrees;
        private float m_rangeDegrees;
        private int m_radius;
        private bool m_showInnerArc;
        private bool m_showOuterArc;
        private int m_topSpacing;
        private int m_leftSpacing;
        private Color m_innerArcColor;
        private Color m_outerArcColor;
        private int m_limitColorHeight;
        private bool m_showTickLabels;
        private int m_tickDecimalPlaces;
        private bool m_showValue;
        private string m_meterLabel;
        private string m_unitsLabel;
        private Font m_tickLabelFont;
        private Font m_valueFont;
        private Font m_meterLabelFont;
        private Color m_tickLabelFontColor;
        private Color m_valueLabelFontColor;
        private Color m_meterLabelFontColor;
        private int m_tickLabelMargin;
        private int m_valueLabelMargin;
        private int m_meterLabelMargin;
        private int m_limitColorMargin;

        #endregion //Private Members

        #region Constructors and Overloads

        /// <summary>
        /// Every property is reset to its default here so that Reset and ShouldSerialize start in
        /// agreement; each Reset also invalidates the control.
        /// </summary>
        public AngularMeter()
            : base()
        {
            ResetLimitColorMargin();
            ResetLimitColorHeight();
            ResetInnerArcColor();
            ResetOuterArcColor();
            ResetShowInnerArc();
            ResetShowOuterArc();
            ResetTopSpacing();
            ResetLeftSpacing();
            ResetStartDegrees();
            ResetRangeDegrees();
            ResetRadius();
            ResetMeterLabelFontColor();
            ResetMeterLabelFont();
            ResetMeterLabelMargin();
            ResetValueLabelMargin();
            ResetValueLabelFontColor();
            ResetShowTickLabels();
            ResetTickLabelMargin();
            ResetTickLabelFontColor();
            ResetTickLabelFont();
            ResetShowValue();
            ResetMeterLabel();
            ResetUnitsLabel();
            ResetValueFont();
        } //Constructor

        /// <summary>
        /// The default size is wide and short because the defaults show only a 60 degree arc across
        /// the top of a large circle.
        /// </summary>
        protected override Size DefaultSize { get { return new Size(272, 88); } }

        #endregion //Constructors and Overloads

        #region Public Overrides

        public override int GetDefaultPointerWidth()
        {
            return 1;
        } //GetDefaultPointerWidth

        public override int GetDefaultPointerLength()
        {
            return 210;
        } //GetDefaultPointerLength

        public override Color GetDefaultPointerColor()
        {
            return Color.Red;
        } //GetDefaultPointerColor

        public override Color GetDefaultBackColor()
        {
            return Color.White;
        } //GetDefaultBackColor

        #endregion //Public Overrides

        #region Public Properties

        /// <summary>
        /// The distance (in pixels) between the meter arc and the limit color arc.
        /// </summary>
        [Category("Limits")]
        [Description("The number of pixels between the meter arc and the limit color arc.")]
        [DisplayName("Limit Color Margin")]
        public int LimitColorMargin
        {
            // Pixel-sized properties are stored unscaled and scaled on read, so the Reset and
            // ShouldSerialize comparisons work on the scaled value.
            get { return GetScaledValue(m_limitColorMargin); }
            set
            {
                m_limitColorMargin = SetScaledValue(value);
                Invalidate();
            } //set
        } //LimitColorMargin

        /// <summary>
        /// A negative margin places the limit band inside the meter arc rather than outside it.
        /// </summary>
        public virtual int GetDefaultLimitColorMargin()
        {
            return -7;
        } //GetDefaultLimitColorMargin

        public virtual void ResetLimitColorMargin()
        {
            LimitColorMargin = GetDefaultLimitColorMargin();
        } //ResetLimitColorMargin

        public virtual bool ShouldSerializeLimitColorMargin()
        {
            return !(LimitColorMargin == GetDefaultLimitColorMargin());
        } //ShouldSerializeLimitColorMargin

        /// <summary>
        /// The height (in pixels) of the limit color arc.
        /// </summary>
        [Category("Limits")]
        [Description("The size in pixels of the limit color arc.")]
        [DisplayName("Limit Color Height")]
        public int LimitColorHeight
        {
            get { return GetScaledValue(m_limitColorHeight); }
            set
            {
                m_limitColorHeight = SetScaledValue(value);
                Invalidate();
            } //set
        } //LimitColorHeight

        public virtual int GetDefaultLimitColorHeight()
        {
            return 5;
        } //GetDefaultLimitColorHeight

        public virtual void ResetLimitColorHeight()
        {
            LimitColorHeight = GetDefaultLimitColorHeight();
        } //ResetLimitColorHeight

        public virtual bool ShouldSerializeLimitColorHeight()
        {
            return !(LimitColorHeight == GetDefaultLimitColorHeight());
        } //ShouldSerializeLimitColorHeight

        /// <summary>
        /// The color of the inner arc.
        /// </summary>
        [Category("Meter")]
        [Description("The color of the inner boundary arc.")]
        [DisplayName("Inner Arc Color")]
        public Color InnerArcColor
        {
            get { return m_innerArcColor; }
            set
            {
                m_innerArcColor = value;
                Invalidate();
            } //set
        } //InnerArcColor

        public virtual Color GetDefaultInnerArcColor()
        {
            return Color.Black;
        } //GetDefaultInnerArcColor

        public virtual void ResetInnerArcColor()
        {
            InnerArcColor = GetDefaultInnerArcColor();
        } //ResetInnerArcColor

        public virtual bool ShouldSerializeInnerArcColor()
        {
            return (InnerArcColor != GetDefaultInnerArcColor());
        } //ShouldSerializeInnerArcColor

        /// <summary>
        /// The color of the outer arc.
        /// </summary>
        [Category("Meter")]
        [Description("The color of the outer boundary arc.")]
        [DisplayName("Outer Arc Color")]
        public Color OuterArcColor
        {
            get { return m_outerArcColor; }
            set
            {
                m_outerArcColor = value;
                Invalidate();
            } //set
        } //OuterArcColor

        public virtual Color GetDefaultOuterArcColor()
        {
            return Color.Black;
        } //GetDefaultOuterArcColor

        public virtual void ResetOuterArcColor()
        {
            OuterArcColor = GetDefaultOuterArcColor();
        } //ResetOuterArcColor

        public virtual bool ShouldSerializeOuterArcColor()
        {
            return (OuterArcColor != GetDefaultOuterArcColor());
        } //ShouldSerializeOuterArcColor

        /// <summary>
        /// Displays an arc along the inside boundary of the meter.
        /// </summary>
        [Category("Meter")]
        [Description("Draws an arc to show the inside boundary of the meter arc.")]
        [DisplayName("Show Inner Arc")]
        public bool ShowInnerArc
        {
            get { return m_showInnerArc; }
            set
            {
                m_showInnerArc = value;
                Invalidate();
            } //set
        } //ShowInnerArc

        public virtual bool GetDefaultShowInnerArc()
        {
            return false;
        } //GetDefaultShowInnerArc

        public virtual void ResetShowInnerArc()
        {
            ShowInnerArc = GetDefaultShowInnerArc();
        } //ResetShowInnerArc

        public virtual bool ShouldSerializeShowInnerArc()
        {
            return !(ShowInnerArc == GetDefaultShowInnerArc());
        } //ShouldSerializeShowInnerArc

        /// <summary>
        /// Displays an arc along the outside boundary of the meter.
        /// </summary>
        [Category("Meter")]
        [Description("Draws an arc to show the outside boundary of the meter arc.")]
        [DisplayName("Show Outer Arc")]
        public bool ShowOuterArc
        {
            get { return m_showOuterArc; }
            set
            {
                m_showOuterArc = value;
                Invalidate();
            } //set
        } //ShowOuterArc

        public virtual bool GetDefaultShowOuterArc()
        {
            return false;
        } //GetDefaultShowOuterArc

        public virtual void ResetShowOuterArc()
        {
            ShowOuterArc = GetDefaultShowOuterArc();
        } //ResetShowOuterArc

        public virtual bool ShouldSerializeShowOuterArc()
        {
            return !(ShowOuterArc == GetDefaultShowOuterArc());
        } //ShouldSerializeShowOuterArc

        /// <summary>
        /// The top space the control will allocate for the gauge meter.
        /// </summary>
        [Category("Meter")]
        [Description("Adjusts the number of pixels of space between the top of the control and the meter.")]
        [DisplayName("Top Spacing")]
        public int TopSpacing
        {
            get { return GetScaledValue(m_topSpacing); }
            set
            {
                m_topSpacing = SetScaledValue(value);
                Invalidate();
            } //set
        } //TopSpacing

        public virtual int GetDefaultTopSpacing()
        {
            return 190;
        } //GetDefaultTopSpacing

        public virtual void ResetTopSpacing()
        {
            TopSpacing = GetDefaultTopSpacing();
        } //ResetTopSpacing

        public virtual bool ShouldSerializeTopSpacing()
        {
            return !(TopSpacing == GetDefaultTopSpacing());
        } //ShouldSerializeTopSpacing

        /// <summary>
        /// The left space the control will allocate for the gauge meter.
        /// </summary>
        [Category("Meter")]
        [Description("Adjusts the number of pixels between the left edge of the control and the meter.")]
        [DisplayName("Left Spacing")]
        public int LeftSpacing
        {
            get { return GetScaledValue(m_leftSpacing); }
            set
            {
                m_leftSpacing = SetScaledValue(value);
                Invalidate();
            } //set
        } //LeftSpacing

        public virtual int GetDefaultLeftSpacing()
        {
            return 0;
        } //GetDefaultLeftSpacing

        public virtual void ResetLeftSpacing()
        {
            LeftSpacing = GetDefaultLeftSpacing();
        } //ResetLeftSpacing

        public virtual bool ShouldSerializeLeftSpacing()
        {
            return !(LeftSpacing == GetDefaultLeftSpacing());
        } //ShouldSerializeLeftSpacing

        /// <summary>
        /// StartDegrees.
        /// </summary>
        [Category("Meter")]
        [Description("The position inside a circle (measured in degrees) at which the meter begins.")]
        [DisplayName("Start Degrees")]
        public float StartDegrees
        {
            get { return m_startDegrees; }
            set
            {
                m_startDegrees = value;
                Invalidate();
            } //set
        } //StartDegrees

        public virtual float GetDefaultStartDegrees()
        {
            return 240;
        } //GetDefaultStartDegrees

        public virtual void ResetStartDegrees()
        {
            StartDegrees = GetDefaultStartDegrees();
        } //ResetStartDegrees

        public virtual bool ShouldSerializeStartDegrees()
        {
            return !(StartDegrees == GetDefaultStartDegrees());
        } //ShouldSerializeStartDegrees

        /// <summary>
        /// RangeDegrees.
        /// </summary>
        [Category("Meter")]
        [Description("The number of degrees spanned by the meter arc.")]
        [DisplayName("Range Degrees")]
        public float RangeDegrees
        {
            get { return m_rangeDegrees; }
            set
            {
                m_rangeDegrees = value;
                Invalidate();
            } //set
        } //RangeDegrees

        public virtual float GetDefaultRangeDegrees()
        {
            return 60;
        } //GetDefaultRangeDegrees

        public virtual void ResetRangeDegrees()
        {
            RangeDegrees = GetDefaultRangeDegrees();
        } //ResetRangeDegrees

        public virtual bool ShouldSerializeRangeDegrees()
        {
            return !(RangeDegrees == GetDefaultRangeDegrees());
        } //ShouldSerializeRangeDegrees

        /// <summary>
        /// The radius of the meter.
        /// </summary>
        [Category("Meter")]
        [Description("The radius of the meter (in pixels) affects the overall size of the meter.")]
        public int Radius
        {
            get { return GetScaledValue(m_radius); }
            set
            {
                m_radius = SetScaledValue(value);
                Invalidate();
            } //set
        } //Radius

        public virtual int GetDefaultRadius()
        {
            return 200;
        } //GetDefaultRadius

        public virtual void ResetRadius()
        {
            Radius = GetDefaultRadius();
        } //ResetRadius

        public virtual bool ShouldSerializeRadius()
        {
            return !(Radius == GetDefaultRadius());
        } //ShouldSerializeRadius

        /// <summary>
        /// The color of the meter label.
        /// </summary>
        [Category("Labels")]
        [Description("The color used to display the meter label.")]
        [DisplayName("Meter Label Font Color")]
        public Color MeterLabelFontColor
        {
            get { return m_meterLabelFontColor; }
            set
            {
                m_meterLabelFontColor = value;
                Invalidate();
            } //set
        } //MeterLabelFontColor

        public virtual Color GetDefaultMeterLabelFontColor()
        {
            return SystemColors.ControlText;
        } //GetDefaultMeterLabelFontColor

        public virtual void ResetMeterLabelFontColor()
        {
            MeterLabelFontColor = GetDefaultMeterLabelFontColor();
        } //ResetMeterLabelFontColor

        public virtual bool ShouldSerializeMeterLabelFontColor()
        {
            return MeterLabelFontColor != GetDefaultMeterLabelFontColor();
        } //ShouldSerializeMeterLabelFontColor

        /// <summary>
        /// The font of the meter label.
        /// </summary>
        [Category("Labels")]
        [Description("The font used to display the meter label.")]
        [DisplayName("Meter Label Font")]
        public Font MeterLabelFont
        {
            // Fonts are stored through SetScaledFont and returned through GetScaledFont.
            // ShouldSerialize compares by reference, so any font that is not the identical default
            // object is serialized.
            get { return GetScaledFont(m_meterLabelFont); }
            set
            {
                m_meterLabelFont = SetScaledFont(value);
                Invalidate();
            } //set
        } //MeterLabelFont

        public virtual Font GetDefaultMeterLabelFont()
        {
            return s_meterLabelFont;
        } //GetDefaultMeterLabelFont

        public virtual void ResetMeterLabelFont()
        {
            MeterLabelFont = GetDefaultMeterLabelFont();
        } //ResetMeterLabelFont

        public virtual bool ShouldSerializeMeterLabelFont()
        {
            return MeterLabelFont != GetDefaultMeterLabelFont();
        } //ShouldSerializeMeterLabelFont

        /// <summary>
        /// The space between the top of the control and the meter label.
        /// </summary>
        [Category("Labels")]
        [Description("Adjusts the number of pixels between the top of the control and the meter label.")]
        [DisplayName("Meter Label Margin")]
        public int MeterLabelMargin
        {
            get { return GetScaledValue(m_meterLabelMargin); }
            set
            {
                m_meterLabelMargin = SetScaledValue(value);
                Invalidate();
            } //set
        } //MeterLabelMargin

        public virtual int GetDefaultMeterLabelMargin()
        {
            return 50;
        } //GetDefaultMeterLabelMargin

        public virtual void ResetMeterLabelMargin()
        {
            MeterLabelMargin = GetDefaultMeterLabelMargin();
        } //ResetMeterLabelMargin

        public virtual bool ShouldSerializeMeterLabelMargin()
        {
            return !(MeterLabelMargin == GetDefaultMeterLabelMargin());
        } //ShouldSerializeMeterLabelMargin

        /// <summary>
        /// The space between the bottom of the control and the value label.
        /// </summary>
        [Category("Labels")]
        [Description("Adjusts the number of pixels between the bottom of the control and the displayed value.")]
        [DisplayName("Value Label Margin")]
        public int ValueLabelMargin
        {
            get { return GetScaledValue(m_valueLabelMargin); }
            set
            {
                m_valueLabelMargin = SetScaledValue(value);
                Invalidate();
            } //set
        } //ValueLabelMargin

        public virtual int GetDefaultValueLabelMargin()
        {
            return 4;
        } //GetDefaultValueLabelMargin

        public virtual void ResetValueLabelMargin()
        {
            ValueLabelMargin = GetDefaultValueLabelMargin();
        } //ResetValueLabelMargin

        public virtual bool ShouldSerializeValueLabelMargin()
        {
            return !(ValueLabelMargin == GetDefaultValueLabelMargin());
        } //ShouldSerializeValueLabelMargin

        /// <summary>
        /// The color of value label.
        /// </summary>
        [Category("Labels")]
        [Description("The color used to display the value of the meter.")]
        [DisplayName("Value Label Font Color")]
        public Color ValueLabelFontColor
        {
            get { return m_valueLabelFontColor; }
            set
            {
                m_valueLabelFontColor = value;
                Invalidate();
            } //set
        } //ValueLabelFontColor

        public virtual Color GetDefaultValueLabelFontColor()
        {
            return SystemColors.ControlText;
        } //GetDefaultValueLabelFontColor

        public virtual void ResetValueLabelFontColor()
        {
            ValueLabelFontColor = GetDefaultValueLabelFontColor();
        } //ResetValueLabelFontColor

        public virtual bool ShouldSerializeValueLabelFontColor()
        {
            return (ValueLabelFontColor != GetDefaultValueLabelFontColor());
        } //ShouldSerializeValueLabelFontColor

        /// <summary>
        /// The controls whether or not to show the tick labels.
        /// </summary>
        [Category("Labels")]
        [Description("Displays labels associated with each major tick mark to indicate its value.")]
        [DisplayName("Show Tick Labels")]
        public bool ShowTickLabels
        {
            get { return m_showTickLabels; }
            set
            {
                m_showTickLabels = value;
                Invalidate();
            } //set
        } //ShowTickLabels

        public virtual bool GetDefaultShowTickLabels()
        {
            return true;
        } //GetDefaultShowTickLabels

        public virtual void ResetShowTickLabels()
        {
            ShowTickLabels = GetDefaultShowTickLabels();
        } //ResetShowTickLabels

        public virtual bool ShouldSerializeShowTickLabels()
        {
            return !(ShowTickLabels == GetDefaultShowTickLabels());
        } //ShouldSerializeShowTickLabels

        /// <summary>
        /// The space between the tick mark and the tick label.
        /// </summary>
        [Category("Labels")]
        [Description("The number of pixels between the major tick mark and its label.")]
        [DisplayName("Tick Label Margin")]
        public int TickLabelMargin
        {
            get { return GetScaledValue(m_tickLabelMargin); }
            set
            {
                m_tickLabelMargin = SetScaledValue(value);
                Invalidate();
            } //set
        } //TickLabelMargin

        public virtual int GetDefaultTickLabelMargin()
        {
            return 8;
        } //GetDefaultTickLabelMargin

        public virtual void ResetTickLabelMargin()
        {
            TickLabelMargin = GetDefaultTickLabelMargin();
        } //ResetTickLabelMargin

        public virtual bool ShouldSerializeTickLabelMargin()
        {
            return !(TickLabelMargin == GetDefaultTickLabelMargin());
        } //ShouldSerializeTickLabelMargin

        /// <summary>
        /// The color of tick label.
        /// </summary>
        [Category("Labels")]
        [Description("The color used to display the major tick labels.")]
        [DisplayName("Tick Label Font Color")]
        public Color TickLabelFontColor
        {
            get { return m_tickLabelFontColor; }
            set
            {
                m_tickLabelFontColor = value;
                Invalidate();
            } //set
        } //TickLabelFontColor

        public virtual Color GetDefaultTickLabelFontColor()
        {
            return SystemColors.ControlText;
        } //GetDefaultTickLabelFontColor

        public virtual void ResetTickLabelFontColor()
        {
            TickLabelFontColor = GetDefaultTickLabelFontColor();
        } //ResetTickLabelFontColor

        public virtual bool ShouldSerializeTickLabelFontColor()
        {
            return (TickLabelFontColor != GetDefaultTickLabelFontColor());
        } //ShouldSerializeTickLabelFontColor

        /// <summary>
        /// The font of tick label.
        /// </summary>
        [Category("Labels")]
        [Description("The font used to display the major tick labels.")]
        [DisplayName("Tick Label Font")]
        public Font TickLabelFont
        {
            get { return GetScaledFont(m_tickLabelFont); }
            set
            {
                m_tickLabelFont = SetScaledFont(value);
                Invalidate();
            } //set
        } //TickLabelFont

        public virtual Font GetDefaultTickLabelFont()
        {
            return s_tickLabelFont;
        } //GetDefaultTickLabelFont

        public virtual void ResetTickLabelFont()
        {
            TickLabelFont = GetDefaultTickLabelFont();
        } //ResetTickLabelFont

        public virtual bool ShouldSerializeTickLabelFont()
        {
            return (TickLabelFont != GetDefaultTickLabelFont());
        } //ShouldSerializeTickLabelFont

        /// <summary>
        /// The controls whether or not to show the value.
        /// </summary>
        [Category("Labels")]
        [Description("Displays the value of the meter.")]
        [DisplayName("Show Value")]
        public bool ShowValue
        {
            get { return m_showValue; }
            set
            {
                m_showValue = value;
                Invalidate();
            } //set
        } //ShowValue

        public virtual bool GetDefaultShowValue()
        {
            return true;
        } //GetDefaultShowValue

        public virtual void ResetShowValue()
        {
            ShowValue = GetDefaultShowValue();
        } //ResetShowValue

        public virtual bool ShouldSerializeShowValue()
        {
            return !(ShowValue == GetDefaultShowValue());
        } //ShouldSerializeShowValue

        /// <summary>
        /// Marked editable here even though the description says it becomes read-only when related
        /// properties are set automatically.
        /// </summary>
        [Category("Labels")]
        [Description("The name of the meter.  This is read-only if the Automatically Set Related Properties is true.")]
        [DisplayName("Meter Label")]
        [ReadOnly(false)]
        public string MeterLabel
        {
            get { return m_meterLabel; }
            set
            {
                m_meterLabel = value;
                Invalidate();
            } //set
        } //MeterLabel

        public virtual string GetDefaultMeterLabel()
        {
            return "";
        } //GetDefaultMeterLabel

        public virtual void ResetMeterLabel()
        {
            MeterLabel = GetDefaultMeterLabel();
        } //ResetMeterLabel

        public virtual bool ShouldSerializeMeterLabel()
        {
            return (MeterLabel != GetDefaultMeterLabel());
        } //ShouldSerializeMeterLabel

        [Category("Labels")]
        [Description("The units label associated with the meter.  This is read-only if the Automatically Set Related Properties is true.")]
        [DisplayName("Units Label")]
        [ReadOnly(false)]
        public string UnitsLabel
        {
            get { return m_unitsLabel; }
            set
            {
                m_unitsLabel = value;
                Invalidate();
            } //set
        } //UnitsLabel

        public virtual string GetDefaultUnitsLabel()
        {
            return "";
        } //GetDefaultUnitsLabel

        public virtual void ResetUnitsLabel()
        {
            UnitsLabel = GetDefaultUnitsLabel();
        } //ResetUnitsLabel

        public virtual bool ShouldSerializeUnitsLabel()
        {
            return (UnitsLabel != GetDefaultUnitsLabel());
        } //ShouldSerializeUnitsLabel

        /// <summary>
        /// The font of the value located inside the meter.
        /// </summary>
        [Category("Labels")]
        [Description("The font used to display the value of the meter.")]
        [DisplayName("Value Font")]
        public Font ValueFont
        {
            get { return GetScaledFont(m_valueFont); }
            set
            {
                m_valueFont = SetScaledFont(value);
                Invalidate();
            } //set
        } //ValueFont

        public virtual Font GetDefaultValueFont()
        {
            return s_valueFont;
        } //GetDefaultValueFont

        public virtual void ResetValueFont()
        {
            ValueFont = GetDefaultValueFont();
        } //ResetValueFont

        public virtual bool ShouldSerializeValueFont()
        {
            return ValueFont != GetDefaultValueFont();
        } //ShouldSerializeValueFont

        #endregion //Public Properties

        #region Protected Methods

        /// <summary>
        /// DrawMeter implementation for the gauge meter.  Draws arcs around the
        /// meter based on limits, and draws the arcs/circles around the meter.
        /// </summary>
        /// <param name="g"></param>
        protected override void DrawMeter(Graphics g)
        {
            // The centre is cached here for DrawPointer and the tick helpers, so DrawMeter must
            // run before them in each paint.
            m_center = getCenter();
            // Five adjoining bands cover the scale from minimum to maximum in limit order; the
            // middle band uses NormalColor.
            DrawColorArc(MinimumValue, SecondLowerLimit, SecondLowerLimitColor, g);
            DrawColorArc(SecondLowerLimit, FirstLowerLimit, FirstLowerLimitColor, g);
            DrawColorArc(FirstLowerLimit, FirstUpperLimit, NormalColor, g);
            DrawColorArc(FirstUpperLimit, SecondUpperLimit, FirstUpperLimitColor, g);
            DrawColorArc(SecondUpperLimit, MaximumValue, SecondUpperLimitColor, g);

            if (ShowInnerArc)
            {
                using (Pen pen = new Pen(AdjustColor(InnerArcColor)))
                {
                    g.DrawArc(pen, m_center.X - Radius, m_center.Y - Radius, Radius * 2, Radius * 2, StartDegrees, RangeDegrees);
                }
            }

            // The outer arc sits at the outer end of the major ticks, so it is drawn only when
            // MajorTickLength is positive.
            if (ShowOuterArc && (MajorTickLength > 0))
            {
                var newRadius = Radius + MajorTickLength;
                using (Pen pen = new Pen(AdjustColor(OuterArcColor)))
                {
                    g.DrawArc(pen, m_center.X - newRadius, m_center.Y - newRadius, newRadius * 2, newRadius * 2, StartDegrees, RangeDegrees);
                }
            }

            //Draw the major ticks.
            if (MajorTickCount > 0 && MajorTickLength != 0)
            {
                DrawTicks(MajorTickCount, MajorTickLength, 0, TickLabelMargin, MajorTickColor, ShowTickLabels, g);
            }

            //Draw the minor ticks.
            if (MinorTickCount > 0 && MinorTickLength != 0)
            {
                // The minor ticks are spread over the whole range including the major positions,
                // so that each gap between major ticks holds MinorTickCount minor ticks. Example:
                // 5 major ticks with 4 minor ticks per gap gives (5 - 1) * 4 + 5 = 21 evenly
                // spaced positions, with every fifth one landing on a major tick.
                int minorTickCount = ((MajorTickCount - 1) * MinorTickCount) + MajorTickCount;
                // Minor ticks never draw labels, so passing TickLabelMargin here has no visible
                // effect.
                DrawTicks(minorTickCount, MinorTickLength, 0, TickLabelMargin, MinorTickColor, false, g);
            }

            //Draw the meter label
            if (MeterLabel != null)
            {
                SizeF textSize = g.MeasureString(MeterLabel, MeterLabelFont);
                using (Brush brush = new SolidBrush(AdjustColor(MeterLabelFontColor)))
                {
                    // The label is centred horizontally across the whole control, not on the meter
                    // centre, so LeftSpacing does not move it.
                    g.DrawString(MeterLabel, MeterLabelFont, brush, (Width - textSize.Width) / 2, MeterLabelMargin);
                }
            }
        } //DrawMeter

        /// <summary>
        /// Draws the value label.
        /// </summary>
        /// <param name="g"></param>
        protected virtual void DrawValueLabel(Graphics g)
        {
            string displayValue = getValueString();
            // When a channel is linked but offline, the reading is replaced with "No Data".
            // Without a channel the raw Value is still shown.
            if ((ChannelAdaptor != null) && !ChannelAdaptor.IsOnline)
            {
                displayValue = NoData;
            }
            SizeF textLabel = g.MeasureString(displayValue, ValueFont);
            float textStartX = (Width - textLabel.Width) / 2;
            // The label is bottom-anchored: its baseline box ends ValueLabelMargin pixels above
            // the bottom of the control, horizontally centred.
            float textStartY = Height - (textLabel.Height + ValueLabelMargin);
            using (Brush brush = new SolidBrush(AdjustColor(ValueLabelFontColor)))
            {
                g.DrawString(displayValue, ValueFont, brush, textStartX, textStartY);
            }
        } //DrawValueLabel

        /// <summary>
        /// DrawPointer.
        /// </summary>
        /// <param name="g"></param>
        protected override void DrawPointer(Graphics g)
        {
            // Only the pointer angle uses the clamped value; the value label still shows the raw
            // Value.
            float truncatedValue = Value;
            TruncateValue(ref truncatedValue);

            // The value label is drawn before the pointer, so the pointer paints over the text
            // where the two overlap.
            if (ShowValue)
            {
                DrawValueLabel(g);
            }

            float adjusted = ConvertToRadians(GetPositionAngle(truncatedValue));
            // The pointer runs from the cached centre along the value's angle for PointerLength
            // pixels. With the default length of 210 it reaches just past the default radius of
            // 200.
            float newX = (float)(Math.Cos(adjusted) * PointerLength + m_center.X); //the x value of the truncated line.
            float newY = (float)(Math.Sin(adjusted) * PointerLength + m_center.Y); //the y value of the truncated line.

            // The end point is truncated to whole pixels because DrawLine is given Point values
            // here.
            Point truncated = new Point((int)newX, (int)newY);

            using (Pen pen = new Pen(AdjustColor(PointerColor), PointerWidth))
            {
                g.DrawLine(pen, m_center, truncated);
            }
        } //DrawPointer

        /// <summary>
        /// Helper for drawing ticks.  This method draws the major ticks using the provided major tick properties.
        /// </summary>
        /// <param name="tickLength">The height of the major tick.</param>
        /// <param name="tickMargin">The distance in from the top of the arc to the potential end of the major tick.</param>
        /// <param name="labelMargin">The number of pixels between the major tick mark and its label.</param>
        /// <param name="tickColor">The color to use when drawing the major tick.</param>
        /// <param name="g">The graphics object with which to render graphics.</param>
        protected virtual void DrawTicks(int tickCount, int tickLength, int tickMargin, int labelMargin, Color tickColor, bool drawLabels, Graphics g)
        {
            if(!(tickCount > 0))
            {
                return;
            }

            var angles = new float[tickCount];
            var labels = new string[tickCount];

            float value = MinimumValue;
            // Tick values step evenly from MinimumValue to MaximumValue with the first and last
            // tick on the ends, so the step is the range divided by one less than the count.
            // Example: minimum 0, maximum 100, five ticks gives a step of 25 and ticks at 0, 25,
            // 50, 75, 100. A tickCount of 1 divides by zero; because the operands are float this
            // yields infinity or NaN rather than throwing.
            float valueIncrement = (MaximumValue - MinimumValue) / (tickCount - 1);
            for (int i = 0; i < tickCount; i++)
            {
                angles[i] = GetPositionAngle(value);
                labels[i] = value.ToString($"F{TickDecimalPlaces}");
                // The value is accumulated by addition, so float rounding can build up across many
                // ticks; the label format rounds it back to TickDecimalPlaces.
                value += valueIncrement;
            }

            DrawTicks(tickCount, angles, labels, tickLength, tickMargin, labelMargin, tickColor, drawLabels, g);
        } //DrawTicks

        /// <summary>
        /// Our meter needs to draw ticks at specified angles rather than at 
        /// simple increments across the value range.
        /// </summary>
        /// <param name="angles">The angles at which to draw ticks.</param>
        /// <param name="tickLength">The height of the major tick.</param>
        /// <param name="tickMargin">The distance in from the top of the arc to the potential end of the major tick.</param>
        /// <param name="labelMargin">The number of pixels between the major tick mark and its label.</param>
        /// <param name="tickColor">The color to use when drawing the major tick.</param>
        /// <param name="g">The graphics object with which to render graphics.</param>
        protected virtual void DrawTicks(int tickCount, float[] angles, string[] labels, int tickLength, int tickMargin, int labelMargin, Color tickColor, bool drawLabels, Graphics g)
        {
            // The tick runs outward from Radius + tickMargin for tickLength pixels. Labels are
            // centred a further labelMargin pixels out along the same ray.
            int initialRadius = Radius + tickLength + tickMargin;
            int adjustedRadius = initialRadius + labelMargin;

            using (Pen pen = new Pen(AdjustColor(tickColor)))
            {
                using (var brush = new SolidBrush(AdjustColor(TickLabelFontColor)))
                {
                    for (int i = 0; i < tickCount; i++)
                    {
                        float adjusted = ConvertToRadians(angles[i]);

                        float initialX = (float)(Math.Cos(adjusted) * (Radius + tickMargin) + m_center.X); //the x value of the tick start.
                        float initialY = (float)(Math.Sin(adjusted) * (Radius + tickMargin) + m_center.Y); //the y value of the tick start.

                        float endX = (float)(Math.Cos(adjusted) * initialRadius + m_center.X); //the x value of the tick end.
                        float endY = (float)(Math.Sin(adjusted) * initialRadius + m_center.Y); //the y value of the tick end.

                        g.DrawLine(pen, initialX, initialY, endX, endY);

                        if (drawLabels)
                        {
                            string drawValue = labels[i];
                            SizeF textLabel = g.MeasureString(drawValue, TickLabelFont);

                            float labelX = (float)(Math.Cos(adjusted) * adjustedRadius + m_center.X);
                            float labelY = (float)(Math.Sin(adjusted) * adjustedRadius + m_center.Y);

                            // Subtracting half the measured size centres the text on the label
                            // point, so labels stay balanced on both sides of the arc.
                            labelX -= (float)textLabel.Width / 2;
                            labelY -= (float)textLabel.Height / 2;

                            g.DrawString(drawValue, TickLabelFont, brush, labelX, labelY);
                        }
                    }//for
                }//using
            }//using
        } //DrawTicks

        /// <summary>
        /// Draws the color indicators.  These indicate that the scale's color is in
        /// a "normal", "warning", or "danger" state.
        /// </summary>
        /// <param name="startValue">The beginning of the color arc.</param>
        /// <param name="endValue">The ending of the color arc.</param>
        /// <param name="arcColor">The color of the color indicator arc.</param>
        /// <param name="g"></param>
        protected void DrawColorArc(float startValue, float endValue, Color arcColor, Graphics g)
        {
            // Any exception while drawing a band is swallowed, so one bad band never stops the
            // rest of the meter from painting.
            try
            {
                // An empty or inverted band, such as a limit set outside the order of the others,
                // is skipped instead of being drawn backwards.
                if (startValue > endValue)
                {
                    return;
                }

                // Clamping both ends keeps a band that reaches past the minimum or maximum on the
                // meter's own arc.
                TruncateValue(ref startValue);
                TruncateValue(ref endValue);

                float realStartAngle = GetPositionAngle(startValue);
                // The sweep is the angular difference of the two ends, so it follows the sign of
                // RangeDegrees; a negative range sweeps counter-clockwise.
                float realLength = GetPositionAngle(endValue) - realStartAngle;
                // The pen is centred on the arc path, so adding half the pen width makes the band
                // extend LimitColorHeight pixels outward from Radius + LimitColorMargin. With the
                // defaults, 200 + (-7) + 5 / 2 = 195, a band spanning roughly 193 to 198, just
                // inside the meter arc. The halving is integer division.
                int smallerRadius = Radius + LimitColorMargin + (LimitColorHeight / 2);

                using (Pen pen = new Pen(AdjustColor(arcColor), LimitColorHeight))
                {
                    g.DrawArc(pen, m_center.X - smallerRadius, m_center.Y - smallerRadius, smallerRadius * 2, smallerRadius * 2, realStartAngle, realLength);
                }
            }
            catch
            { }
        } //DrawColorArc

        /// <summary>
        /// Convert Degrees to Radians
        /// </summary>
        /// <param name="degrees">An angle measured in degrees.</param>
        /// <returns>An angle measured in radians.</returns>
        public static float ConvertToRadians(float degrees)
        {
            return (float)(degrees / 180 * Math.PI);
        } //ConvertToRadians

        /// <summary>
        /// Helps position tickmarks as they are drawn.
        /// </summary>
        /// <param name="position">The position of the tick mark.</param>
        /// <returns>The angle at which the tick mark should be positioned.</returns>
        protected float GetPositionAngle(float position)
        {
            // When minimum and maximum are equal every value maps to StartDegrees, which avoids
            // dividing by zero.
            float positionRatio = 0;
            if (MinimumValue != MaximumValue)
            {
                // The ratio is not clamped, so values outside the range give angles beyond the
                // arc; callers clamp with TruncateValue first where that matters.
                positionRatio = (position - MinimumValue) / (MaximumValue - MinimumValue);
            }
            // GDI+ angles are measured clockwise from the positive x axis because y grows
            // downward. Example: with the defaults 240 and 60, the minimum maps to 240 degrees,
            // the midpoint to 270 (straight up), and the maximum to 300.
            return positionRatio * RangeDegrees + StartDegrees;
        } //GetPositionAngle

        #endregion //Protected Methods

        #region Private Methods

        /// <summary>
        /// Calculates the center of the meter based on scaling and other factors.
        /// </summary>
        /// <returns>The center of the meter.</returns>
        private Point getCenter()
        {
            // The meter centre is offset from the control centre by the spacing values. With the
            // default size 272 x 88 and TopSpacing 190, the centre is at (136, 234), far below the
            // control. Together with Radius 200 this leaves only the top of the circle visible
            // inside the control.
            return new Point(Width / 2 + LeftSpacing, Height / 2 + TopSpacing);
        } //getCenter

        /// <summary>
        /// Gets a properly-formatted value for the meter display.
        /// </summary>
        /// <returns>A string representation of the value.</returns>
        private string getValueString()
        {
            string result = Value.ToString($"F{DecimalPlaces}");
            // A null units label leaves the bare number. An empty one still appends a trailing
            // space.
            if (UnitsLabel != null)
            {
                result = result + " " + UnitsLabel;
            }

            return result;
        } //getValueString

        /// <summary>
        /// When a channel is linked, the meter label and units follow the channel's name and units.
        /// Without a channel they are set to null, which hides the meter label and drops the units
        /// suffix.
        /// </summary>
        protected override void SetAutomaticProperties(bool b)
        {
            //Give the base a chance to handle this.
            base.SetAutomaticProperties(b);

            //If we have a channel
            if (ChannelAdaptor != null)
            {
                SetAutomaticProperty("MeterLabel", ChannelAdaptor.MeterName, AutomaticallySetRelatedProperties);
                SetAutomaticProperty("UnitsLabel", ChannelAdaptor.UnitsLabel, AutomaticallySetRelatedProperties);
            }
            else
            {
                SetAutomaticProperty("MeterLabel", null, AutomaticallySetRelatedProperties);
                SetAutomaticProperty("UnitsLabel", null, AutomaticallySetRelatedProperties);
            }
        }//SetAutomaticProperties

        #endregion //Private Methods
    } //AngularMeter

    /// <summary>
    /// Adds no settings of its own and reuses every field of AngularMeterData.
    /// </summary>
    public class AngularMeterSimpleData : AngularMeterData
    {
        public AngularMeterSimpleData() { }
    }
} //CustomViews
