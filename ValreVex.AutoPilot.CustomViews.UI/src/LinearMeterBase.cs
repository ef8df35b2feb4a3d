using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ValreVex.AutoPilot.CustomViews.UI
{
    /// <summary>
    /// Base class for a LinearMeter.  This class includes main functionality specific to linear-type meters.
    /// </summary>
    public abstract class LinearMeterBase : GraphicalMeterBase
    {
        //These are the variables used by the properties.
        private Orientation m_orientation;
        private bool m_showLabels;
        private int m_bandWidth;
        private int m_margin;
        private int m_labelMargin;
        private LabelPosition m_labelPosition;
        private bool m_showTicks;
        private LabelPosition m_tickPosition;
        private bool m_showBaseline;
        private Color m_baselineColor;
        private Rectangle m_bar;

        #region Constructors and Destructors

        /// <summary>
        /// Create a new instance of this class.
        /// </summary>
        protected LinearMeterBase()
            : base()
        {
            // Each Reset call goes through its property setter, so every one of these also calls
            // Invalidate; the order matters only where a later default reads an earlier value.
            ResetMargin();
            ResetOrientation();
            ResetBandWidth();
            ResetLabelPosition();
            ResetLabelMargin();
            ResetShowLabels();
            ResetShowTicks();
            ResetTickPosition();
            ResetShowBaseline();
            ResetBaselineColor();
        }

        #endregion

        #region Properties

        /// <summary>
        /// The margin is the number of pixels between the meter and the edge of the control.
        /// </summary>
        [Category("Meter"),
         Description("The margin is the number of pixels between the meter and the edge of the control on each side.")]
        public int Margin
        {
            get
            {
                // Stored unscaled and scaled on read, so the returned value follows the current
                // scale rather than the value that was assigned.
                return GetScaledValue(m_margin);
            }
            set
            {
                // SetScaledValue converts the assigned value back to the unscaled form, so the
                // getter and setter must stay paired through these two helpers.
                m_margin = this.SetScaledValue(value);
                Invalidate();
            }
        }

        /// <summary>
        /// Gets the default <see cref="Margin"/>.
        /// </summary>
        public virtual int GetDefaultMargin()
        {
            // Pixels on each side, before scaling; GetBar subtracts twice this from the long side
            // of the band.
            return 2;
        }

        /// <summary>
        /// Resets the <see cref="Margin"/> to its default value.
        /// </summary>
        public virtual void ResetMargin()
        {
            this.Margin = this.GetDefaultMargin();
        }

        /// <summary>
        /// Determines if the <see cref="Margin"/> differs from the default and needs to be serialized.
        /// </summary>
        /// <returns>Whether the <see cref="Margin"/> differs from the default and needs to be serialized.</returns>
        public virtual bool ShouldSerializeMargin()
        {
            // Compares scaled values, so the result reflects the scale in effect when the designer
            // serializes.
            return this.Margin != this.GetDefaultMargin();
        }

        /// <summary>
        /// The margin is the number of pixels between the meter and the edge of the control.
        /// </summary>
        [Category("Meter"),
        Description("The margin is the number of pixels between the meter and the edge of the control on each side."),
        DefaultValue(2),
        DisplayName("Margin")]
        public int MeterMargin
        {
            get
            {
                return this.Margin;
            }
            set
            {
                this.Margin = value;
            }
        }

        /// <summary>
        /// The meter can be displayed vertically or horizontally.
        /// </summary>
        [Category("Meter"),
         Description("The meter can be displayed horizontally or vertically.")]
        public virtual Orientation Orientation
        {
            get
            {
                return m_orientation;
            }
            set
            {
                m_orientation = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Gets the default <see cref="Orientation"/>.
        /// </summary>
        public virtual Orientation GetDefaultOrientation()
        {
            return Orientation.Horizontal;
        }

        /// <summary>
        /// Resets the <see cref="Orientation"/> to its default value.
        /// </summary>
        public virtual void ResetOrientation()
        {
            this.Orientation = this.GetDefaultOrientation();
        }

        /// <summary>
        /// Determines if <see cref="Orientation"/> differs from the default and needs to be serialized.
        /// </summary>
        /// <returns>Whether <see cref="Orientation"/> differs from the default and needs to be serialized.</returns>
        public virtual bool ShouldSerializeOrientation()
        {
            return this.Orientation != this.GetDefaultOrientation();
        }

        /// <summary>
        /// The width of the meter in pixels.  This excludes the labels and tick marks.
        /// </summary>
        [Category("Meter"),
         Description("The width/height in pixels of the meter band."),
         DisplayName("Band Width")]
        public int BandWidth
        {
            get
            {
                return GetScaledValue(m_bandWidth);
            }
            set
            {
                m_bandWidth = this.SetScaledValue(value);
                Invalidate();
            }
        }

        /// <summary>
        /// Gets the default <see cref="BandWidth"/>.
        /// </summary>
        public virtual int GetDefaultBandWidth()
        {
            // Band thickness in unscaled pixels; tick lengths are measured against this value in
            // DrawTicks.
            return 16;
        }

        /// <summary>
        /// Resets the <see cref="BandWidth"/> to its default value.
        /// </summary>
        public virtual void ResetBandWidth()
        {
            this.BandWidth = this.GetDefaultBandWidth();
        }

        /// <summary>
        /// Determines if the <see cref="BandWidth"/> differs from the default and needs to be serialized.
        /// </summary>
        /// <returns>Whether the <see cref="BandWidth"/> differs from the default and needs to be serialized.</returns>
        public virtual bool ShouldSerializeBandWidth()
        {
            return this.BandWidth != this.GetDefaultBandWidth();
        }

        /// <summary>
        /// The label position indicates whether the labels appear above or to the left of the meter, or below or to the right of the meter..
        /// </summary>
        [Category("Labels"),
         Description("The position of the labels relative to the meter band."),
         DisplayName("Label Position")]
        public virtual LabelPosition LabelPosition
        {
            get
            {
                return m_labelPosition;
            }
            set
            {
                m_labelPosition = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Gets the default <see cref="LabelPosition"/>.
        /// </summary>
        public virtual LabelPosition GetDefaultLabelPosition()
        {
            return LabelPosition.BottomRight;
        }

        /// <summary>
        /// Resets the <see cref="LabelPosition"/> to its default value.
        /// </summary>
        public virtual void ResetLabelPosition()
        {
            this.LabelPosition = this.GetDefaultLabelPosition();
        }

        /// <summary>
        /// Determines if the <see cref="LabelPosition"/> differs from the default and needs to be serialized.
        /// </summary>
        /// <returns>Whether the <see cref="LabelPosition"/> differs from the default and needs to be serialized.</returns>
        public virtual bool ShouldSerializeLabelPosition()
        {
            return this.LabelPosition != this.GetDefaultLabelPosition();
        }

        /// <summary>
        /// The number of pixels between the meter band and the labels.
        /// </summary>
        [Category("Labels"),
         Description("The number of pixels between the meter band and the labels."),
         DisplayName("Label Margin")]
        public int LabelMargin
        {
            get
            {
                return GetScaledValue(m_labelMargin);
            }
            set
            {
                m_labelMargin = this.SetScaledValue(value);
                Invalidate();
            }
        }

        /// <summary>
        /// Gets the default <see cref="LabelMargin"/>.
        /// </summary>
        public virtual int GetDefaultLabelMargin()
        {
            // Gap in unscaled pixels; GetBar uses it only while ShowLabels is true.
            return 3;
        }

        /// <summary>
        /// Resets the <see cref="LabelMargin"/> to its default value.
        /// </summary>
        public virtual void ResetLabelMargin()
        {
            this.LabelMargin = this.GetDefaultLabelMargin();
        }

        /// <summary>
        /// Determines if the <see cref="LabelMargin"/> differs from the default and needs to be serialized.
        /// </summary>
        /// <returns>Whether the <see cref="LabelMargin"/> differs from the default and needs to be serialized.</returns>
        public virtual bool ShouldSerializeLabelMargin()
        {
            return this.LabelMargin != this.GetDefaultLabelMargin();
        }

        /// <summary>
        /// When true, labels are shown indicating the minimum and maximum values for the meter.
        /// </summary>
        [Category("Labels"),
         Description("Displays labels indicating the minimum and maximum values for the meter."),
         DisplayName("Show Labels")]
        public bool ShowLabels
        {
            get
            {
                return m_showLabels;
            }
            set
            {
                m_showLabels = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Gets the default <see cref="ShowLabels"/>.
        /// </summary>
        public virtual bool GetDefaultShowLabels()
        {
            return true;
        }

        /// <summary>
        /// Resets the <see cref="ShowLabels"/> to its default value.
        /// </summary>
        public virtual void ResetShowLabels()
        {
            this.ShowLabels = this.GetDefaultShowLabels();
        }

        /// <summary>
        /// Determines if the <see cref="ShowLabels"/> differs from the default and needs to be serialized.
        /// </summary>
        /// <returns>Whether the <see cref="ShowLabels"/> differs from the default and needs to be serialized.</returns>
        public virtual bool ShouldSerializeShowLabels()
        {
            return this.ShowLabels != this.GetDefaultShowLabels();
        }

        /// <summary>
        /// When true, a number of tick marks are shown which can be used to determine more accurately the current
        /// value of the meter.
        /// </summary>
        [Category("Tick Marks"),
         Description("Shows tick marks on the meter to help determine the current value."),
         DisplayName("Show Ticks")]
        public bool ShowTicks
        {
            get
            {
                return m_showTicks;
            }
            set
            {
                m_showTicks = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Gets the default <see cref="ShowTicks"/>.
        /// </summary>
        public virtual bool GetDefaultShowTicks()
        {
            return true;
        }

        /// <summary>
        /// Resets the <see cref="ShowTicks"/> to its default value.
        /// </summary>
        public virtual void ResetShowTicks()
        {
            this.ShowTicks = this.GetDefaultShowTicks();
        }

        /// <summary>
        /// Determines if the <see cref="ShowTicks"/> differs from the default and needs to be serialized.
        /// </summary>
        /// <returns>Whether the <see cref="ShowTicks"/> differs from the default and needs to be serialized.</returns>
        public virtual bool ShouldSerializeShowTicks()
        {
            return this.ShowTicks != this.GetDefaultShowTicks();
        }

        /// <summary>
        /// Describes the position of the tick marks.
        /// </summary>
        [Category("Tick Marks"),
         Description("The position of the tick marks relative to the meter band."),
         DisplayName("Tick Position")]
        public LabelPosition TickPosition
        {
            get
            {
                return m_tickPosition;
            }
            set
            {
                m_tickPosition = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Gets the default <see cref="TickPosition"/>.
        /// </summary>
        public virtual LabelPosition GetDefaultTickPosition()
        {
            return LabelPosition.BottomRight;
        }

        /// <summary>
        /// Resets the <see cref="TickPosition"/> to its default value.
        /// </summary>
        public virtual void ResetTickPosition()
        {
            this.TickPosition = this.GetDefaultTickPosition();
        }

        /// <summary>
        /// Determines if the <see cref="TickPosition"/> differs from the default and needs to be serialized.
        /// </summary>
        /// <returns>Whether the <see cref="TickPosition"/> differs from the default and needs to be serialized.</returns>
        public virtual bool ShouldSerializeTickPosition()
        {
            return this.TickPosition != this.GetDefaultTickPosition();
        }

        /// <summary>
        /// When true, a line is drawn parallel to the meter band and perpendicular to the direction of the tick marks.
        /// </summary>
        [Category("Tick Marks"),
         Description("Shows a line parallel to the meter band and perpendicular to the tick marks."),
         DisplayName("Show Baseline")]
        public bool ShowBaseline
        {
            get
            {
                return m_showBaseline;
            }
            set
            {
                m_showBaseline = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Gets the default <see cref="ShowBaseline"/>.
        /// </summary>
        public virtual bool GetDefaultShowBaseline()
        {
            return true;
        }

        /// <summary>
        /// Resets the <see cref="ShowBaseline"/> to its default value.
        /// </summary>
        public virtual void ResetShowBaseline()
        {
            this.ShowBaseline = this.GetDefaultShowBaseline();
        }

        /// <summary>
        /// Determines if the <see cref="ShowBaseline"/> differs from the default and needs to be serialized.
        /// </summary>
        /// <returns>Whether the <see cref="ShowBaseline"/> differs from the default and needs to be serialized.</returns>
        public virtual bool ShouldSerializeShowBaseline()
        {
            return this.ShowBaseline != this.GetDefaultShowBaseline();
        }

        /// <summary>
        /// The color of the baseline.
        /// </summary>
        [Category("Tick Marks"),
         Description("The color of the baseline."),
         DisplayName("Basline Color")]
        public Color BaselineColor
        {
            get
            {
                return m_baselineColor;
            }
            set
            {
                m_baselineColor = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Gets the default <see cref="BaselineColor"/>.
        /// </summary>
        public virtual Color GetDefaultBaselineColor()
        {
            return Color.Black;
        }

        /// <summary>
        /// Resets the <see cref="BaselineColor"/> to its default value.
        /// </summary>
        public virtual void ResetBaselineColor()
        {
            this.BaselineColor = this.GetDefaultBaselineColor();
        }

        /// <summary>
        /// Determines if the <see cref="BaselineColor"/> differs from the default and needs to be serialized.
        /// </summary>
        /// <returns>Whether the <see cref="BaselineColor"/> differs from the default and needs to be serialized.</returns>
        public virtual bool ShouldSerializeBaselineColor()
        {
            return this.BaselineColor != this.GetDefaultBaselineColor();
        }

        #endregion

        #region Private Properties

        /// <summary>
        /// Gets or sets the rectangle that represents the meter band.
        /// </summary>
        protected Rectangle Bar
        {
            // Set by the derived meter before drawing; every drawing method here reads positions
            // from it, so it must be current before they run.
            get
            {
                return m_bar;
            }
            set
            {
                m_bar = value;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Renders a bar of color on the meter.
        /// </summary>
        /// <param name="startValue">The start value of the color bar.</param>
        /// <param name="endValue">The end value of the color bar.</param>
        /// <param name="barColor">The color of the bar to be rendered.</param>
        /// <param name="g">The <see cref="System.Drawing.Graphics"/> to be used to draw the bar.</param>
        protected void DrawColorBar(float startValue, float endValue, Color barColor, Graphics g)
        {
            // Vertical meters grow upward and GetPositionFromValue maps larger values to smaller
            // Y, so swapping keeps the rectangle height positive.
            if (this.Orientation == Orientation.Vertical)
            {
                float temp = startValue;
                startValue = endValue;
                endValue = temp;
            }
            int x1 = GetPositionFromValue(startValue);
            // For a horizontal meter on a Bar at X=10 and Width=100, a range of 0 to 100 with
            // values 25 to 75 gives x1=35 and col=50.
            int col = GetPositionFromValue(endValue) - x1;
            Rectangle colorBar;
            if (this.Orientation == Orientation.Horizontal)
            {
                colorBar = new Rectangle(x1, Bar.Y, col, Bar.Height);
            }
            else
            {
                colorBar = new Rectangle(Bar.X, x1, Bar.Width, col);
            }
            using (Brush b = new SolidBrush(this.AdjustColor(barColor)))
            {
                g.FillRectangle(b, colorBar);
            }
        }

        /// <summary>
        /// Performs the drawing of the labels for the meter.
        /// </summary>
        /// <param name="g">The <see cref="System.Drawing.Graphics"/> used to draw the labels.</param>
        protected virtual void DrawLabels(System.Drawing.Graphics g)
        {
            int xPos, yPos;
            string text;
            SizeF stringSize;
            using (SolidBrush foregroundBrush = new SolidBrush(this.AdjustColor(this.ForeColor)))
            {
                // Draw minimum
                if (Orientation == Orientation.Horizontal)
                {
                    // Horizontal labels put the minimum at the left end and the maximum at the
                    // right end, both on the side chosen by LabelPosition.
                    text = MinimumValue.ToString("F" + TickDecimalPlaces.ToString());
                    stringSize = g.MeasureString(text, this.Font);
                    xPos = Bar.X;
                    if (LabelPosition == LabelPosition.BottomRight)
                    {
                        yPos = Bar.Y + Bar.Height + LabelMargin;
                    }
                    else
                    {
                        // With TopLeft, the text is raised by its own measured height plus the
                        // margin so its bottom sits LabelMargin above the band.
                        yPos = (int)(Bar.Y - (LabelMargin + stringSize.Height));
                    }
                }
                else
                {
                    // Vertical meters put the maximum at the top, matching GetPositionFromValue,
                    // where larger values sit nearer Bar.Y.
                    text = MaximumValue.ToString("F" + TickDecimalPlaces.ToString());
                    stringSize = g.MeasureString(text, this.Font);
                    yPos = Bar.Y;
                    if (LabelPosition == LabelPosition.BottomRight)
                    {
                        xPos = Bar.X + Bar.Width + LabelMargin;
                    }
                    else
                    {
                        // Shifted left by the measured text width so the label ends LabelMargin
                        // before the band.
                        xPos = (int)(Bar.X - (LabelMargin + stringSize.Width));
                    }
                }

                g.DrawString(text, Font, foregroundBrush, xPos, yPos);

                // Draw maximum
                if (Orientation == Orientation.Horizontal)
                {
                    text = MaximumValue.ToString("F" + TickDecimalPlaces.ToString());
                    stringSize = g.MeasureString(text, this.Font);
                    // Right-aligned, so the maximum label ends at the right edge of the band.
                    xPos = (int)(Bar.X + Bar.Width - stringSize.Width);
                }
                else
                {
                    text = MinimumValue.ToString("F" + TickDecimalPlaces.ToString());
                    stringSize = g.MeasureString(text, this.Font);
                    // For BottomRight, xPos keeps its value from the top label, since both labels
                    // share the same column to the right of the band.
                    if (LabelPosition == LabelPosition.TopLeft)
                    {
                        xPos = (int)(Bar.X - (LabelMargin + stringSize.Width));
                    }
                    // Bottom-aligned, so the minimum label ends at the lower edge of the band.
                    yPos = (int)(Bar.Y + Bar.Height - stringSize.Height);
                }
                g.DrawString(text, Font, foregroundBrush, xPos, yPos);
            }
        }

        /// <summary>
        /// Performs the drawing of the tick marks for the meter.
        /// </summary>
        /// <param name="g">The <see cref="System.Drawing.Graphics"/> used to draw the tick marks.</param>
        protected virtual void DrawTicks(System.Drawing.Graphics g)
        {
            // With no major ticks nothing is drawn, including minor ticks.
            if (MajorTickCount > 0)
            {
                float MajorTickValue = 0;
                float MinorTickValue = 0;
                float TickValue = (float)MinimumValue;
                float MinorValue = 0;
                int X1 = 0, X2 = 0, Y1 = 0, Y2 = 0;

                // With a single major tick the step stays 0, so only one tick is drawn, at
                // MinimumValue.
                if (MajorTickCount > 1)
                {
                    // Major ticks include both ends: 5 ticks over 0 to 100 give a step of 25, at
                    // 0, 25, 50, 75 and 100.
                    MajorTickValue = (float)(MaximumValue - MinimumValue) / (MajorTickCount - 1);
                }

                if (MinorTickCount > 0)
                {
                    if (MajorTickCount > 1)
                    {
                        // Minor ticks split each major gap into MinorTickCount + 1 parts: 3 minor
                        // ticks in a 25 gap give a step of 6.25.
                        MinorTickValue = MajorTickValue / (MinorTickCount + 1);
                    }
                    else
                    {
                        // With a single major tick, the minor ticks divide the whole range
                        // instead.
                        MinorTickValue = (float)(MaximumValue - MinimumValue) / (MinorTickCount + 1);
                    }
                }

                using (Pen majorPen = new Pen(this.AdjustColor(MajorTickColor), 1))
                {
                    using (Pen minorPen = new Pen(this.AdjustColor(MinorTickColor), 1))
                    {
                        // Draw minor and major ticks
                        for (int majorCount = 0; majorCount < MajorTickCount; majorCount++)
                        {
                            // The offset BandWidth - MajorTickLength places the tick against the
                            // band edge given by TickPosition, so a tick as long as the band spans
                            // it.
                            SetLineCoordinates(ref X1, ref X2, ref Y1, ref Y2, TickValue, MajorTickLength, BandWidth - MajorTickLength, this.TickPosition, g);
                            try
                            {
                                g.DrawLine(majorPen, X1, Y1, X2, Y2);
                            }
                            catch { };

                            // Minor ticks follow every major tick, including the last one; any
                            // that go past MaximumValue are held at the end by TruncateValue.
                            if (MinorTickCount > 0)
                            {
                                MinorValue = TickValue;
                                for (int minorCount = 0; minorCount < MinorTickCount; minorCount++)
                                {
                                    MinorValue += (float)MinorTickValue;
                                    SetLineCoordinates(ref X1, ref X2, ref Y1, ref Y2, MinorValue, MinorTickLength, BandWidth - MinorTickLength, this.TickPosition, g);
                                    try
                                    {
                                        g.DrawLine(minorPen, X1, Y1, X2, Y2);
                                    }
                                    catch { };
                                }
                            }
                            // Adding the step each time builds up float rounding, so later ticks
                            // can land a pixel off.
                            TickValue += (float)MajorTickValue;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Performs the drawing of the baseline for the meter.
        /// </summary>
        /// <param name="g">The <see cref="System.Drawing.Graphics"/> used to draw the baseline.</param>
        protected virtual void DrawBaseline(System.Drawing.Graphics g)
        {
            int X1, Y1, X2, Y2;
            // The baseline lies on the band edge on the tick side: the top or left edge for
            // TopLeft, otherwise the bottom or right edge.
            if (TickPosition == LabelPosition.TopLeft)
            {
                if (Orientation == Orientation.Horizontal)
                {
                    X1 = Bar.X;
                    Y1 = Bar.Y;
                    X2 = X1 + Bar.Width;
                    Y2 = Y1;
                }
                else
                {
                    X1 = Bar.X;
                    Y1 = Bar.Y;
                    X2 = X1;
                    Y2 = Y1 + Bar.Height;
                }
            }
            else
            {
                if (Orientation == Orientation.Horizontal)
                {
                    X1 = Bar.X;
                    Y1 = Bar.Y + Bar.Height;
                    X2 = X1 + Bar.Width;
                    Y2 = Y1;
                }
                else
                {
                    X1 = Bar.X + Bar.Width;
                    Y1 = Bar.Y;
                    X2 = X1;
                    Y2 = Y1 + Bar.Height;
                }
            }

            using (Pen baselinePen = new Pen(this.AdjustColor(BaselineColor), 1))
            {
                g.DrawLine(baselinePen, X1, Y1, X2, Y2);
            }
        }

        /// <summary>
        /// Calculates the position of the pointer and color bar based on the meter value.
        /// </summary>
        /// <param name="meterValue">The meter value used to determine the position.</param>
        /// <returns>An <see cref="System.Int32"/> that represents the pixel position for the meter value.</returns>
        protected virtual int GetPositionFromValue(float meterValue)
        {
            // Keeps the value inside the meter range, so positions never fall outside Bar.
            TruncateValue(ref meterValue);

            // Calculate position based on difference between minimum value and current value
            // relative to the range.

            float range = this.MaximumValue - this.MinimumValue;
            float percentage = 0;
            // When minimum equals maximum every value maps to the start of the band rather than
            // dividing by zero.
            if (range != 0)
            {
                percentage = (meterValue - this.MinimumValue) / range;
            }
            if (Orientation == Orientation.Horizontal)
            {
                return (int)(Bar.Width * percentage + Bar.X);
            }
            else
            {
                // Inverted so the minimum sits at the bottom: with Bar.Y=10 and Height=100, a
                // value halfway up the range maps to Y=60.
                return (int)(Bar.Height - (Bar.Height * percentage) + Bar.Y);
            }
        }

        /// <summary>
        /// Calculates the size and location of the meter band.
        /// </summary>
        /// <returns>A <see cref="Rectangle"/> value that represents the size and location of the meter band.</returns>
        protected virtual Rectangle GetBar(int pointerOffset)
        {
            int width, height, x, y;

            // Get space needed for border.
            int borderWidth = BorderMargin;

            int labelOffset;
            // Half the pointer width is kept at each end so a pointer at the minimum or maximum is
            // not clipped.
            int pointerMargin = PointerWidth / 2;
            // A temporary Graphics used only to measure text; it is disposed at the end of the
            // method.
            Graphics g = this.CreateGraphics();
            if (ShowLabels)
            {
                labelOffset = LabelMargin;
            }
            else
            {
                labelOffset = 0;
            }
            if (this.Orientation == Orientation.Horizontal)
            {
                int labelHeight = 0;
                if (ShowLabels)
                {
                    // The height of "0" stands for the height of any label, since a single font
                    // line has one height.
                    labelHeight = (int)(g.MeasureString("0", this.Font).Height);
                }

                height = this.BandWidth;
                width = this.Width - ((this.Margin + borderWidth + pointerMargin) * 2);
                x = this.Margin + borderWidth + pointerMargin;
                // Centres the band plus labels and pointer space inside the border: on a
                // 60-pixel-high control, with BandWidth 16, LabelMargin 3, labels 13, border 1 and
                // pointer 0, y = (60-34)/2 + 1 = 14.
                y = ((this.Height - (this.BandWidth + labelOffset + labelHeight + borderWidth * 2 + pointerOffset)) / 2) + borderWidth;
                if (LabelPosition == LabelPosition.TopLeft)
                {
                    // With labels above, the band moves down by the label block so the labels stay
                    // inside the centred area.
                    y += labelOffset + labelHeight;
                }
            }
            else
            {
                // Width is measured with DecimalPlaces, while DrawLabels formats with
                // TickDecimalPlaces.
                int minimumLabelWidth = (int)(g.MeasureString(this.MinimumValue.ToString("F" + this.DecimalPlaces.ToString()), this.Font).Width);
                int maximumLabelWidth = (int)(g.MeasureString(this.MaximumValue.ToString("F" + this.DecimalPlaces.ToString()), this.Font).Width);
                int labelWidth = 0;
                if (ShowLabels)
                {
                    // The wider of the two labels sets the room kept, since both sit in the same
                    // column.
                    if (maximumLabelWidth >= minimumLabelWidth)
                    {
                        labelWidth = maximumLabelWidth;
                    }
                    else
                    {
                        labelWidth = minimumLabelWidth;
                    }
                }
                height = this.Height - ((this.Margin + borderWidth + pointerMargin) * 2);
                width = this.BandWidth;
                x = ((this.Width - (this.BandWidth + labelOffset + labelWidth + borderWidth * 2 + pointerOffset)) / 2) + borderWidth;
                y = this.Margin + borderWidth + pointerMargin;
                if (LabelPosition == LabelPosition.TopLeft)
                {
                    // With labels on the left, the band moves right by the label column.
                    x += labelOffset + labelWidth;
                }
            }

            g.Dispose();
            return new Rectangle(x, y, width, height);
        }

        /// <summary>
        /// Fills in a line across the band at positionValue; offset is measured from the band edge
        /// opposite the tick side, and length counts both end pixels.
        /// </summary>
        protected virtual void SetLineCoordinates(ref int X1, ref int X2, ref int Y1, ref int Y2, float positionValue, int length, int offset, LabelPosition position, System.Drawing.Graphics g)
        {
            if (Orientation == Orientation.Horizontal)
            {
                if (position == LabelPosition.BottomRight)
                {
                    X1 = GetPositionFromValue(positionValue);
                    Y1 = Bar.Y + offset;
                    X2 = X1;
                    // Minus one so the line covers exactly length pixels including both ends.
                    Y2 = Y1 + length - 1;
                }
                else
                {
                    X1 = GetPositionFromValue(positionValue);
                    Y1 = Bar.Y + Bar.Height - offset;
                    X2 = X1;
                    Y2 = Y1 - length + 1;
                }
            }
            else
            {
                if (position == LabelPosition.BottomRight)
                {
                    X1 = Bar.X + offset;
                    Y1 = GetPositionFromValue(positionValue);
                    X2 = X1 + length - 1;
                    Y2 = Y1;
                }
                else
                {
                    X1 = Bar.X + Bar.Width - offset;
                    Y1 = GetPositionFromValue(positionValue);
                    X2 = X1 - length + 1;
                    Y2 = Y1;
                }
            }
        }
        #endregion
    }
}
