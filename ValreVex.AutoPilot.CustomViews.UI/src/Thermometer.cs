/*
 * Draws a vertical thermometer control on top of LinearMeterBase: a tube with a bulb at its base,
 * a filled column for the current value, optional ticks and tick labels, a channel name above and
 * a value-with-unit readout below. DrawMeter first recomputes the tube rectangle with GetBar and
 * stores it in Bar, and each Draw helper then positions itself relative to that rectangle, so
 * GetBar has to reserve the same room the helpers later draw into. Each property this class adds
 * follows the designer pattern of a default getter, a Reset method and a ShouldSerialize method,
 * and every setter calls Invalidate so a change repaints. Inherited pointer and limit-band
 * properties are hidden from the property grid and default to zero or black.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.ComponentModel;
using ValreVex.Core.UI.Design;
using ValreVex.AutoPilot.CustomViews;

namespace ValreVex.AutoPilot.CustomViews.UI
{
    [ToolboxBitmap(typeof(Thermometer), "ToolboxIcons.Thermometer.ico")]
    [ToolboxNameAttribute("Thermometer")]
	public class Thermometer : LinearMeterBase
	{
        /// <summary>
        /// Pixels by which the bulb's bounding circle starts above the tube's bottom edge, so bulb
        /// and tube join without a gap; GetBar and DrawValueLabel subtract the same amount when
        /// working out how far the bulb reaches below the tube.
        /// </summary>
        private const int BulbOverlap = 2;
        private int m_bulbRadius;
        private Color m_baseColor;
        private Color m_activeColor;
        private int m_tickMargin;

        private string m_channelLabel;
        private bool m_showChannelLabel;
        private bool m_showValue;

        private TemperatureScale m_temperatureScale;

        /// <summary>
        /// Each Reset call goes through the public setter, so every field holds its default before
        /// the first paint, and each call also triggers Invalidate.
        /// </summary>
        public Thermometer() : base()
        {
            ResetChannelLabel();
            ResetShowChannelLabel();
            ResetShowValue();

            ResetTemperatureScale();

            ResetBulbRadius();
            ResetBaseColor();
            ResetActiveColor();
            ResetTickMargin();
        }

        /// <summary>
        /// 104 by 184 pixels, a tall shape that suits the fixed vertical orientation.
        /// </summary>
        protected override Size DefaultSize
        {
            get
            {
                return new Size(104, 184);
            }
        }

        /// <summary>
        /// Pointer size defaults to zero; DrawPointer here fills a column and reads neither
        /// PointerLength nor PointerWidth.
        /// </summary>
        public override int GetDefaultPointerLength()
        {
            return 0;
        }

        public override int GetDefaultPointerWidth()
        {
            return 0;
        }

        public override Color GetDefaultPointerColor()
        {
            return Color.Black;
        }

        /// <summary>
        /// Every limit color and limit value defaults to black or zero; the overrides further down
        /// hide these properties from the property grid, and no drawing code in this class reads
        /// them.
        /// </summary>
        public override Color GetDefaultSecondLowerLimitColor()
        {
            return Color.Black;
        }

        public override Color GetDefaultFirstLowerLimitColor()
        {
            return Color.Black;
        }

        public override Color GetDefaultNormalColor()
        {
            return Color.Black;
        }

        public override Color GetDefaultFirstUpperLimitColor()
        {
            return Color.Black;
        }

        public override Color GetDefaultSecondUpperLimitColor()
        {
            return Color.Black;
        }

        public override float GetDefaultSecondLowerLimit()
        {
            return 0;
        }

        public override float GetDefaultFirstLowerLimit()
        {
            return 0;
        }

        public override float GetDefaultFirstUpperLimit()
        {
            return 0;
        }

        public override float GetDefaultSecondUpperLimit()
        {
            return 0;
        }

        /// <summary>
        /// Four pixels is the default tube width; GetBar uses BandWidth as the bar's width, and it
        /// is also the diameter of the round caps on top of the tube and the column.
        /// </summary>
        public override int GetDefaultBandWidth()
        {
            return 4;
        }

        public override bool GetDefaultShowBaseline()
        {
            return false;
        }

        public override Color GetDefaultBackColor()
        {
            return Color.White;
        }

        /// <summary>
        /// Changing the label can move the tube, since GetBar reserves 1.5 label heights plus
        /// LabelMargin above it whenever the label is shown and non-empty.
        /// </summary>
        [Category("Labels")]
        [Description("The name of the channel associated with the control.  This is read-only if the Automatically Set Related Properties is true.")]
        [DisplayName("Channel Label")]
        [ReadOnly(false)]
        public string ChannelLabel
        {
            get
            {
                return m_channelLabel;
            }

            set
            {
                m_channelLabel = value;
                Invalidate();
            }
        }

        /// <summary>
        /// The Reset and ShouldSerialize methods below follow the WinForms designer naming
        /// convention, so the property grid's Reset command and designer serialization use them; a
        /// value equal to the default is not written out.
        /// </summary>
        public virtual string GetDefaultChannelLabel()
        {
            return "Temperature";
        }

        public virtual void ResetChannelLabel()
        {
            ChannelLabel = GetDefaultChannelLabel();
        }

        public virtual bool ShouldSerializeChannelLabel()
        {
            return ChannelLabel != GetDefaultChannelLabel();
        }

        [Category("Labels")]
        [Description("Displays the channel label.")]
        [DisplayName("Show Channel Label")]
        public bool ShowChannelLabel
        {
            get
            {
                return m_showChannelLabel;
            }

            set
            {
                m_showChannelLabel = value;
                Invalidate();
            }
        }

        public virtual bool GetDefaultShowChannelLabel()
        {
            return true;
        }

        public virtual void ResetShowChannelLabel()
        {
            ShowChannelLabel = GetDefaultShowChannelLabel();
        }

        public virtual bool ShouldSerializeShowChannelLabel()
        {
            return ShowChannelLabel != GetDefaultShowChannelLabel();
        }

        /// <summary>
        /// When on, GetBar reserves one text height plus LabelMargin at the bottom for the readout
        /// drawn by DrawValueLabel.
        /// </summary>
        [Category("Labels")]
        [Description("Displays the value of the meter associated with the control.")]
        [DisplayName("Show Value")]
        public bool ShowValue
        {
            get
            {
                return m_showValue;
            }

            set
            {
                m_showValue = value;
                Invalidate();
            }
        }

        public virtual bool GetDefaultShowValue()
        {
            return true;
        }

        public virtual void ResetShowValue()
        {
            ShowValue = GetDefaultShowValue();
        }

        public virtual bool ShouldSerializeShowValue()
        {
            return ShowValue != GetDefaultShowValue();
        }

        /// <summary>
        /// Only chooses the unit suffix that DrawValueLabel appends; the value itself is not
        /// converted between scales.
        /// </summary>
        [Category("Meter")]
        [Description("The temperature scale used by the meter.")]
        [DisplayName("Temerature Scale")]
        public TemperatureScale TemperatureScale
        {
            get
            {
                return m_temperatureScale;
            }

            set
            {
                m_temperatureScale = value;
                Invalidate();
            }
        }

        public virtual TemperatureScale GetDefaultTemperatureScale()
        {
            return TemperatureScale.Fahrenheit;
        }

        public virtual void ResetTemperatureScale()
        {
            TemperatureScale = GetDefaultTemperatureScale();
        }

        public virtual bool ShouldSerializeTemperatureScale()
        {
            return TemperatureScale != GetDefaultTemperatureScale();
        }

        /// <summary>
        /// The field holds what SetScaledValue returns and the getter reads it back through
        /// GetScaledValue, so ShouldSerializeBulbRadius compares that read-back value with the
        /// default of 8.
        /// </summary>
        [Category("Meter")]
        [Description("The radius (in pixels) of the bulb at the base of the thermometer.")]
        [DisplayName("Bulb Radius")]
        public int BulbRadius
        {
            get
            {
                return GetScaledValue(m_bulbRadius);
            }

            set
            {
                m_bulbRadius = SetScaledValue(value);
                Invalidate();
            }
        }

        public virtual int GetDefaultBulbRadius()
        {
            return 8;
        }

        public virtual void ResetBulbRadius()
        {
            BulbRadius = GetDefaultBulbRadius();
        }

        public virtual bool ShouldSerializeBulbRadius()
        {
            return BulbRadius != GetDefaultBulbRadius();
        }

        [Category("Meter")]
        [Description("The color used to display the inactive part of the thermometer.")]
        [DisplayName("Base Color")]
        public Color BaseColor
        {
            get
            {
                return m_baseColor;
            }

            set
            {
                m_baseColor = value;
                Invalidate();
            }
        }

        public virtual Color GetDefaultBaseColor()
        {
            return Color.LightGray;
        }

        public virtual void ResetBaseColor()
        {
            BaseColor = GetDefaultBaseColor();
        }

        public virtual bool ShouldSerializeBaseColor()
        {
            return BaseColor != GetDefaultBaseColor();
        }

        [Category("Meter")]
        [Description("The color used to display the active (filled) part of the thermometer.")]
        [DisplayName("Active Color")]
        public Color ActiveColor
        {
            get
            {
                return m_activeColor;
            }

            set
            {
                m_activeColor = value;
                Invalidate();
            }
        }

        public virtual Color GetDefaultActiveColor()
        {
            return Color.Red;
        }

        public virtual void ResetActiveColor()
        {
            ActiveColor = GetDefaultActiveColor();
        }

        public virtual bool ShouldSerializeActiveColor()
        {
            return ActiveColor != GetDefaultActiveColor();
        }

        /// <summary>
        /// Used as a pixel offset: the gap between the tube and its ticks and baseline, and part of
        /// the horizontal room GetBar reserves beside the tube.
        /// </summary>
        [Category("Tick Marks")]
        [Description("The number of tick marks displayed along the thermometer.")]
        [DisplayName("Tick Margin")]
        public int TickMargin
        {
            get
            {
                return m_tickMargin;
            }

            set
            {
                m_tickMargin = value;
                Invalidate();
            }
        }

        public virtual int GetDefaultTickMargin()
        {
            return 16;
        }

        public virtual void ResetTickMargin()
        {
            TickMargin = GetDefaultTickMargin();
        }

        public virtual bool ShouldSerializeTickMargin()
        {
            return TickMargin != GetDefaultTickMargin();
        }

        /// <summary>
        /// These overrides only pass through to the base, adding Browsable(false) so the pointer
        /// and limit properties disappear from the property grid.
        /// </summary>
        [Browsable(false)]
        public override Color PointerColor
        {
            get
            {
                return base.PointerColor;
            }
            set
            {
                base.PointerColor = value;
            }
        }

        [Browsable(false)]
        public override int PointerLength
        {
            get
            {
                return base.PointerLength;
            }
            set
            {
                base.PointerLength = value;
            }
        }

        [Browsable(false)]
        public override int PointerWidth
        {
            get
            {
                return base.PointerWidth;
            }
            set
            {
                base.PointerWidth = value;
            }
        }

        [Browsable(false)]
        public override float FirstLowerLimit
        {
            get
            {
                return base.FirstLowerLimit;
            }
            set
            {
                base.FirstLowerLimit = value;
            }
        }

        [Browsable(false)]
        public override float SecondLowerLimit
        {
            get
            {
                return base.SecondLowerLimit;
            }
            set
            {
                base.SecondLowerLimit = value;
            }
        }

        [Browsable(false)]
        public override float FirstUpperLimit
        {
            get
            {
                return base.FirstUpperLimit;
            }
            set
            {
                base.FirstUpperLimit = value;
            }
        }

        [Browsable(false)]
        public override float SecondUpperLimit
        {
            get
            {
                return base.SecondUpperLimit;
            }
            set
            {
                base.SecondUpperLimit = value;
            }
        }

        [Browsable(false)]
        public override Color SecondLowerLimitColor
        {
            get
            {
                return base.SecondLowerLimitColor;
            }
            set
            {
                base.SecondLowerLimitColor = value;
            }
        }

        [Browsable(false)]
        public override Color FirstLowerLimitColor
        {
            get
            {
                return base.FirstLowerLimitColor;
            }
            set
            {
                base.FirstLowerLimitColor = value;
            }
        }

        [Browsable(false)]
        public override Color FirstUpperLimitColor
        {
            get
            {
                return base.FirstUpperLimitColor;
            }
            set
            {
                base.FirstUpperLimitColor = value;
            }
        }

        [Browsable(false)]
        public override Color SecondUpperLimitColor
        {
            get
            {
                return base.SecondUpperLimitColor;
            }
            set
            {
                base.SecondUpperLimitColor = value;
            }
        }

        [Browsable(false)]
        public override Color NormalColor
        {
            get
            {
                return base.NormalColor;
            }
            set
            {
                base.NormalColor = value;
            }
        }

        /// <summary>
        /// The getter always returns Vertical and the setter discards its value, so the layout code
        /// in this class can assume a vertical tube.
        /// </summary>
        [Browsable(false)]
        public override Orientation Orientation
        {
            get
            {
                return Orientation.Vertical;
            }
            set
            {
            }
        }

        /// <summary>
        /// Labels always sit on the same side as the ticks; the setter discards its value.
        /// </summary>
        [Browsable(false)]
        public override LabelPosition LabelPosition
        {
            get
            {
                return TickPosition;
            }
            set
            {
            }
        }

        /// <summary>
        /// Bar is recomputed on every paint before anything is drawn, because the control size, the
        /// font and the label settings all feed GetBar. The bulb is drawn before the tube, so the
        /// tube's fill covers the BulbOverlap strip where the two meet.
        /// </summary>
        protected override void DrawMeter(Graphics g)
        {
            Bar = GetBar(0);

            DrawBulb(g);
            DrawBar(g);

            if (ShowTicks)
            {
                DrawTicks(g);
            }

            if (ShowBaseline)
            {
                DrawBaseline(g);
            }

            if (ShowLabels)
            {
                DrawLabels(g);
            }

            // Same condition GetBar uses to decide whether to reserve space above the tube.
            if (ShowChannelLabel && !string.IsNullOrEmpty(ChannelLabel))
            {
                DrawChannelLabel(g);
            }

            if (ShowValue)
            {
                DrawValueLabel(g);
            }
        }

        /// <summary>
        /// Fills the column in ActiveColor from the value's position down to MinimumValue's
        /// position, then caps its top with a BandWidth circle centred on the top edge. For
        /// example, if MinimumValue maps to y 150 and the value maps to y 90, the fill is 60 pixels
        /// tall, and with BandWidth 4 the cap spans y 88 to 92. Relies on Bar having been set, as
        /// DrawMeter does.
        /// </summary>
        protected override void DrawPointer(Graphics g)
        {
            using (var brush = new SolidBrush(AdjustColor(ActiveColor)))
            {
                // Copied into a local because TruncateValue takes its argument by reference; Value
                // itself is left as it is.
                float value = Value;

                TruncateValue(ref value);

                int top = GetPositionFromValue(value);
                int height = GetPositionFromValue(MinimumValue) - top;

                var fill = new Rectangle(Bar.X, top, Bar.Width, height);

                g.FillRectangle(brush, fill);

                int y = fill.Y - BandWidth / 2;

                g.FillEllipse(brush, fill.X, y, BandWidth, BandWidth);
            }
        }

        /// <summary>
        /// The circle's left edge sits BulbRadius minus half of BandWidth to the left of the tube,
        /// which centres it on the tube: with BulbRadius 8 and BandWidth 4, x is Bar.X - 6 and the
        /// 16-pixel circle's centre is Bar.X + 2, the middle of the 4-pixel tube. The bulb always
        /// uses ActiveColor, whatever the value.
        /// </summary>
        protected void DrawBulb(Graphics g)
        {
            int x = Bar.X - (BulbRadius - BandWidth / 2);
            int y = Bar.Y + Bar.Height - BulbOverlap;
            int size = BulbRadius * 2;

            var bulb = new Rectangle(x, y, size, size);

            using (var brush = new SolidBrush(AdjustColor(ActiveColor)))
            {
                g.FillEllipse(brush, bulb);
            }

            // The reflection and border are drawn after the fill so they lie on top of it.
            DrawReflection(bulb, g);

            DrawRoundBorder(bulb, CVBorderStyle.Single, g);
        }

        /// <summary>
        /// Paints the whole tube in BaseColor, with a circular cap of BandWidth diameter centred on
        /// its top edge, the same shape DrawPointer uses for the filled part.
        /// </summary>
        protected void DrawBar(Graphics g)
        {
            using (var brush = new SolidBrush(AdjustColor(BaseColor)))
            {
                g.FillRectangle(brush, Bar);

                int y = Bar.Y - BandWidth / 2;

                g.FillEllipse(brush, Bar.X, y, BandWidth, BandWidth);
            }
        }

        /// <summary>
        /// Spaces MajorTickCount ticks evenly from MinimumValue to MaximumValue and splits each
        /// interval into MinorTickCount + 1 steps. For a range of 0 to 100 with 5 majors and 4
        /// minors, majorIncrement is 100 / 4 = 25 and minorIncrement is 25 / 5 = 5, giving minors
        /// at 5, 10, 15 and 20 after the first major. With a single major, majorIncrement stays 0
        /// and the minors divide the whole range: 4 minors land at 20, 40, 60 and 80.
        /// </summary>
        protected override void DrawTicks(Graphics g)
        {
            if (MajorTickCount <= 0)
            {
                return;
            }

            float majorIncrement = 0;
            float minorIncrement = 0;

            float value = MinimumValue;
            float is_ = 0;

            int x1 = 0;
            int y1 = 0;
            int x2 = 0;
            int y2 = 0;

            if (MajorTickCount > 1)
            {
                majorIncrement = (MaximumValue - MinimumValue) / (MajorTickCount - 1);
            }

            if (MinorTickCount > 0)
            {
                if (MajorTickCount > 1)
                {
                    minorIncrement = majorIncrement / (MinorTickCount + 1);
                }
                else
                {
                    minorIncrement = (MaximumValue - MinimumValue) / (MinorTickCount + 1);
                }
            }

            using (var majorPen = new Pen(AdjustColor(MajorTickColor), 1.0f))
            using (var minorPen = new Pen(AdjustColor(MinorTickColor), 1.0f))
            {
                // Draw major ticks
                for (int i = 0; i < MajorTickCount; i++)
                {
                    // Minor ticks are not drawn after the last major, so they stay within
                    // MaximumValue; with only one major they span the whole range.
                    SetLineCoordinates(ref x1, ref x2, ref y1, ref y2, value,
                        MajorTickLength, TickMargin, TickPosition, g);

                    g.DrawLine(majorPen, x1, y1, x2, y2);

                    // Draw minor ticks
                    if (MinorTickCount > 0 && (i < MajorTickCount - 1 || MajorTickCount == 1))
                    {
                        // The minor position restarts from the current major's value for each
                        // interval.
                        is_ = value;

                        for (int j = 0; j < MinorTickCount; j++)
                        {
                            is_ += minorIncrement;

                            SetLineCoordinates(ref x1, ref x2, ref y1, ref y2, is_,
                                MinorTickLength, TickMargin, TickPosition, g);

                            g.DrawLine(minorPen, x1, y1, x2, y2);
                        }
                    }

                    // With a single major, majorIncrement is 0, so value stays at MinimumValue.
                    value += majorIncrement;
                }
            }
        }

        /// <summary>
        /// With ticks at TopLeft the line sits TickMargin to the left of the tube's right edge: for
        /// TickMargin 16 and a 4-pixel tube at X 40, x is 40 - 16 + 4 = 28. Otherwise it sits
        /// TickMargin to the right of the tube's left edge, at 56. It spans the tube's height only,
        /// not the bulb.
        /// </summary>
        protected override void DrawBaseline(Graphics g)
        {
            int x1;
            int y1;
            int x2;
            int y2;

            if (TickPosition == LabelPosition.TopLeft)
            {
                x1 = Bar.X - TickMargin + Bar.Width;
                y1 = Bar.Y;
                x2 = x1;
                y2 = y1 + Bar.Height;
            }
            else
            {
                x1 = Bar.X + TickMargin;
                y1 = Bar.Y;
                x2 = x1;
                y2 = y1 + Bar.Height;
            }

            using (var pen = new Pen(AdjustColor(BaselineColor), 1.0f))
            {
                g.DrawLine(pen, x1, y1, x2, y2);
            }
        }

        /// <summary>
        /// Labels sit beyond the ticks: on the right, x starts after the tube, TickMargin, the
        /// major tick length and LabelMargin; on the left, the same distance is taken from the
        /// tube's left edge and each string's width is subtracted so the text ends there.
        /// </summary>
        protected override void DrawLabels(Graphics g)
        {
            if (MajorTickCount <= 0)
            {
                return;
            }

            float majorIncrement = 0;

            float value = MinimumValue;

            using (var brush = new SolidBrush(AdjustColor(ForeColor)))
            {
                // Half the height of the minimum value's text, subtracted from each tick's y so
                // the label is vertically centred on its tick.
                int labelHeight = (int)g.MeasureString(MinimumValue.ToString("F" + TickDecimalPlaces),
                    Font).Height / 2;

                int x;

                if (TickPosition == LabelPosition.BottomRight)
                {
                    x = Bar.X + BandWidth + TickMargin + MajorTickLength + LabelMargin;
                }
                else
                {
                    x = Bar.X - (TickMargin + MajorTickLength + LabelMargin);
                }

                // Same increment as DrawTicks, so labels line up with the major ticks; with a
                // single major only the minimum is labelled.
                if (MajorTickCount > 1)
                {
                    majorIncrement = (MaximumValue - MinimumValue) / (MajorTickCount - 1);
                }

                for (int i = 0; i < MajorTickCount; i++)
                {
                    var str = value.ToString("F" + TickDecimalPlaces);
                    var size = g.MeasureString(str, Font);
                    var y = GetPositionFromValue(value) - labelHeight;

                    if (TickPosition == LabelPosition.BottomRight)
                    {
                        g.DrawString(str, Font, brush, x, y);
                    }
                    else
                    {
                        g.DrawString(str, Font, brush, x - size.Width, y);
                    }

                    value += majorIncrement;
                }
            }
        }

        /// <summary>
        /// Centred horizontally; its top lies LabelMargin plus 1.5 text heights above the tube,
        /// which is the space GetBar reserves as baselineMargin.
        /// </summary>
        protected void DrawChannelLabel(Graphics g)
        {
            var size = g.MeasureString(ChannelLabel, Font);
            const int row = 1;
            var x = (Width - size.Width) / 2;
            var y = Bar.Y - (LabelMargin + (row * size.Height) + (size.Height / 2));

            using (var brush = new SolidBrush(AdjustColor(ForeColor)))
            {
                g.DrawString(ChannelLabel, Font, brush, x, y);
            }
        }

        /// <summary>
        /// Formats Value with DecimalPlaces and a °F or °C suffix chosen by TemperatureScale; when
        /// an adaptor is attached but offline, the whole text becomes NoData, while a null adaptor
        /// keeps the number. The text is centred below the bulb, which reaches BulbRadius * 2 -
        /// BulbOverlap below the tube's bottom, so with radius 8 the text starts 14 pixels plus
        /// LabelMargin below the tube.
        /// </summary>
        protected void DrawValueLabel(Graphics g)
        {
            var str = Value.ToString("F" + DecimalPlaces);

            if (TemperatureScale == TemperatureScale.Fahrenheit)
            {
                str += " °F";
            }
            else
            {
                str += " °C";
            }

            if (ChannelAdaptor != null && ChannelAdaptor.IsOnline == false)
            {
                str = NoData;
            }

            var size = g.MeasureString(str, Font);
            var x = (Width - size.Width) / 2;
            var y = Bar.Y + Bar.Height + (BulbRadius * 2 - BulbOverlap) + LabelMargin;

            using (var brush = new SolidBrush(AdjustColor(ForeColor)))
            {
                g.DrawString(str, Font, brush, (float)x, (float)y);
            }
        }

        /// <summary>
        /// Derives the tube rectangle from the control size minus the room each optional element
        /// needs. The top is pushed down by Margin, BorderMargin, half a label height (the offset
        /// DrawLabels applies) and the channel-label space. The height also loses the value-readout
        /// space, the bulb's visible height and half of BandWidth for the top cap. The
        /// pointerOffset argument is not read.
        /// </summary>
        protected override Rectangle GetBar(int pointerOffset)
        {
            int border = BorderMargin;
            // This Graphics is used only to measure text and is disposed before returning.
            var g = CreateGraphics();
            int tickMaxMargin = 0;
            int minWidth = (int)g.MeasureString(MinimumValue.ToString("F" + DecimalPlaces),
                Font).Width;
            int maxWidth = (int)g.MeasureString(MaximumValue.ToString("F" + DecimalPlaces),
                Font).Width;
            int labelMargin = 0;
            int yOffset = 0;
            int baselineMargin = 0;
            int availableHeight = 0;

            if (ShowChannelLabel && !string.IsNullOrEmpty(ChannelLabel))
            {
                baselineMargin = (int)(g.MeasureString(ChannelLabel, Font).Height * 1.5 + LabelMargin);
            }

            if (ShowValue)
            {
                availableHeight = (int)g.MeasureString(MinimumValue.ToString(), Font).Height +
                    LabelMargin;
            }

            // Room for labels is the wider of the formatted minimum and maximum, plus LabelMargin.
            if (ShowLabels)
            {
                if (maxWidth >= minWidth)
                {
                    labelMargin = maxWidth;
                }
                else
                {
                    labelMargin = minWidth;
                }

                labelMargin += LabelMargin;

                yOffset = (int)(g.MeasureString(MinimumValue.ToString(),
                    Font).Height / 2F);
            }

            // Room for ticks is TickMargin plus the longer of the major and minor tick lengths.
            if (ShowTicks)
            {
                tickMaxMargin = TickMargin;

                if (MajorTickLength > MinorTickLength)
                {
                    tickMaxMargin = tickMaxMargin + MajorTickLength;
                }
                else
                {
                    tickMaxMargin = tickMaxMargin + MinorTickLength;
                }
            }

            int height = Height - ((Margin + border) * 2 + yOffset +
                baselineMargin + availableHeight);

            height = height - (BulbRadius * 2 - BulbOverlap) - BandWidth / 2;

            int width = BandWidth;
            // x starts centred and then moves half of labelMargin + tickMaxMargin away from the
            // side the ticks are on, so the tube, ticks and labels are centred as a group. For
            // example, with Width 104, BandWidth 4 and 54 pixels of side room, x is 50, then 23
            // with BottomRight ticks, or otherwise 50 + 27 - 4 = 73.
            int x = (Width - BandWidth) / 2;

            if (TickPosition == LabelPosition.BottomRight)
            {
                x = x - ((labelMargin + tickMaxMargin) / 2);
            }
            else
            {
                x = x + ((labelMargin + tickMaxMargin) / 2) - BandWidth;
            }

            int y = Margin + border + yOffset + baselineMargin;

            g.Dispose();

            return new Rectangle(x, y, width, height);
        }

        /// <summary>
        /// After the base handling, passes SetAutomaticProperty the adaptor's MeterName for
        /// ChannelLabel, or null when no adaptor is attached, together with
        /// AutomaticallySetRelatedProperties.
        /// </summary>
        protected override void SetAutomaticProperties(bool b)
        {
            base.SetAutomaticProperties(b);

            if (ChannelAdaptor != null)
            {
                SetAutomaticProperty("ChannelLabel", ChannelAdaptor.MeterName,
                    AutomaticallySetRelatedProperties);
            }
            else
            {
                SetAutomaticProperty("ChannelLabel", null,
                    AutomaticallySetRelatedProperties);
            }
        }
    }
}
