/*
 * Draws a meter reading as text in a small rectangle: the formatted value with an optional units
 * suffix, an optional meter label, a background and a border. Each setting is a designer property
 * with matching GetDefault, Reset and ShouldSerialize methods, and every setter calls Invalidate
 * so the change reaches the next OnPaint. Label text comes from stored fields, or from
 * ChannelAdaptor.Meter when AutomaticallySetLabels is on. When BackColorUsesLimit is on,
 * DrawBackColor and getForeColor place Value in the same limit bands, so text and background
 * colors change together.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ValreVex.Core.UI.Design;
using ValreVex.AutoPilot.CustomViews;

namespace ValreVex.AutoPilot.CustomViews.UI
{
    /// <summary>
    /// Plain property bag with the same setting names as TextMeter's own properties; it only holds
    /// values and applies none of the meter's alignment swap, label lookup or repaint behavior.
    /// </summary>
    public class TextMeterData : MeterBaseData
    {
        public string UnitsLabel { get; set; }

        public ContentAlignment Alignment { get; set; }

        public string MeterLabel { get; set; }

        public bool AutomaticallySetLabels { get; set; }

        public ContentAlignment LabelAlignment { get; set; }

        public bool BackColorUsesLimit { get; set; }

        public Color SecondLowerLimitForeColor { get; set; }

        public Color FirstLowerLimitForeColor { get; set; }

        public Color FirstUpperLimitForeColor { get; set; }

        public Color SecondUpperLimitForeColor { get; set; }

        public Color NormalForeColor { get; set; }
    }

    [ToolboxName("Text Meter", true)]
    public class TextMeter : MeterBase
    {
        /// <summary>
        /// Every Reset call goes through its property setter, so each one calls Invalidate and the
        /// alignment clash handling applies. After this constructor, Alignment is MiddleCenter and
        /// LabelAlignment is MiddleLeft.
        /// </summary>
        public TextMeter()
        {
            ResetUnitsLabel();
            ResetAlignment();
            // The reset order matters for alignment: ResetAlignment runs before
            // ResetLabelAlignment, and with both defaults MiddleLeft the second setter sees a
            // clash and, with no label alignment set yet, moves the value to MiddleCenter.
            ResetBackColorUsesLimit();
            ResetSecondLowerLimitForeColor();
            ResetFirstLowerLimitForeColor();
            ResetFirstUpperLimitForeColor();
            ResetSecondUpperLimitForeColor();
            ResetNormalForeColor();
            ResetMeterLabel();
            ResetLabelAlignment();
            ResetAutomaticallySetLabels();
        }

        protected override Size DefaultSize
        {
            get
            {
                return new Size(72, 24);
            }
        }

        /// <summary>
        /// Band background defaults used by DrawBackColor: red for the second (critical) limits,
        /// yellow for the first (warning) limits, and the system window color for the normal band,
        /// the same as GetDefaultBackColor.
        /// </summary>
        public override Color GetDefaultSecondLowerLimitColor()
        {
            return Color.Red;
        }

        public override Color GetDefaultFirstLowerLimitColor()
        {
            return Color.Yellow;
        }

        public override Color GetDefaultNormalColor()
        {
            return SystemColors.Window;
        }

        public override Color GetDefaultFirstUpperLimitColor()
        {
            return Color.Yellow;
        }

        public override Color GetDefaultSecondUpperLimitColor()
        {
            return Color.Red;
        }

        public override Color GetDefaultBackColor()
        {
            return SystemColors.Window;
        }

        /// <summary>
        /// Alignment of the value text. Both alignment setters keep it different from
        /// m_meterAlignment, because the value and the label are drawn into the same rectangle and
        /// equal alignments would put them at the same spot.
        /// </summary>
        private ContentAlignment m_alignment;
        /// <summary>
        /// Stored units text. It is kept even while AutomaticallySetLabels makes the getter ignore
        /// it, so turning the flag off brings the stored text back.
        /// </summary>
        private string m_unitsLabel;
        [Category("Meter")]
        [Description("The units label associated with the meter.")]
        [DisplayName("Units Label")]
        public string UnitsLabel
        {
            get
            {
                // With automatic labels on, the channel meter's units are returned. A missing
                // ChannelAdaptor or Meter gives an empty string rather than the stored field, so
                // DrawValue appends nothing.
                if (AutomaticallySetLabels)
                {
                    if (ChannelAdaptor != null)
                    {
                        if (ChannelAdaptor.Meter != null)
                        {
                            return ChannelAdaptor.Meter.Units;
                        }
                    }
                    return "";
                }
                else
                {
                    return m_unitsLabel;
                }
            }
            set
            {
                m_unitsLabel = value;
                Invalidate();
            }
        }

        public virtual string GetDefaultUnitsLabel()
        {
            return "";
        }

        public virtual void ResetUnitsLabel()
        {
            UnitsLabel = GetDefaultUnitsLabel();
        }

        /// <summary>
        /// Compares the getter's result, so while AutomaticallySetLabels is on the outcome depends
        /// on the channel's units, not on m_unitsLabel.
        /// </summary>
        public virtual bool ShouldSerializeUnitsLabel()
        {
            return UnitsLabel != GetDefaultUnitsLabel();
        }

        [Category("Appearance")]
        [Description("Determines the position of the value inside the control.")]
        [DisplayName("Units Label Alignment")]
        public ContentAlignment Alignment
        {
            get
            {
                return m_alignment;
            }
            set
            {
                // If the new value is already used by the label, the label takes the old value
                // alignment, swapping the two. Example: with Alignment MiddleRight and
                // LabelAlignment MiddleLeft, setting Alignment to MiddleLeft moves the label to
                // MiddleRight.
                if (value == m_meterAlignment)
                {
                    m_meterAlignment = m_alignment;
                }
                m_alignment = value;
                Invalidate();
            }
        }

        public virtual ContentAlignment GetDefaultAlignment()
        {
            return ContentAlignment.MiddleLeft;
        }

        public virtual void ResetAlignment()
        {
            Alignment = GetDefaultAlignment();
        }

        public virtual bool ShouldSerializeAlignment()
        {
            // Always true, so Alignment is written even when it equals GetDefaultAlignment. After
            // construction it is MiddleCenter, not MiddleLeft.
            return true;
        }

        string m_meterLabel;
        [Category("Meter")]
        [Description("The meter label associated with the meter.")]
        [DisplayName("Meter Label")]
        public string MeterLabel
        {
            get
            {
                // Follows the same source rules as UnitsLabel: the channel meter's Label when
                // automatic labels are on, an empty string if the adaptor or meter is missing, and
                // otherwise the stored field.
                if (AutomaticallySetLabels)
                {
                    if (ChannelAdaptor != null)
                    {
                        if (ChannelAdaptor.Meter != null)
                        {
                            return ChannelAdaptor.Meter.Label;
                        }
                    }
                    return "";
                }
                else
                {
                    return m_meterLabel;
                }
            }
            set
            {
                m_meterLabel = value;
                Invalidate();
            }
        }

        public virtual string GetDefaultMeterLabel()
        {
            return "";
        }

        public virtual void ResetMeterLabel()
        {
            MeterLabel = GetDefaultMeterLabel();
        }

        public virtual bool ShouldSerializeMeterLabel()
        {
            // Uses the getter, so with AutomaticallySetLabels on it reports the channel's label
            // rather than m_meterLabel.
            return MeterLabel != GetDefaultMeterLabel();
        }

        /// <summary>
        /// Switches both the UnitsLabel and MeterLabel getters between stored text and
        /// ChannelAdaptor.Meter. The setter only repaints and leaves the stored fields unchanged.
        /// </summary>
        bool m_AutomaticallySetLabels;
        [Category("Meter")]
        [Description("Assign the default meter label and units.")]
        [DisplayName("Automatically Set Labels")]
        public bool AutomaticallySetLabels
        {
            get
            {
                return m_AutomaticallySetLabels;
            }
            set
            {
                m_AutomaticallySetLabels = value;
                Invalidate();
            }
        }

        public virtual bool GetAutomaticallySetLabels()
        {
            return false;
        }

        public virtual void ResetAutomaticallySetLabels()
        {
            AutomaticallySetLabels = GetAutomaticallySetLabels();
        }

        public virtual bool ShouldSerializeAutomaticallySetLabels()
        {
            return AutomaticallySetLabels != GetAutomaticallySetLabels();
        }

        private ContentAlignment m_meterAlignment;
        [Category("Appearance")]
        [Description("Determines the position of the value inside the control.")]
        [DisplayName("Meter Label Alignment")]
        public ContentAlignment LabelAlignment
        {
            get
            {
                return m_meterAlignment;
            }
            set
            {
                // On a clash, the value alignment moves to the label's previous alignment, or to
                // MiddleCenter when the label field is still 0. Example: with Alignment
                // MiddleRight and LabelAlignment TopLeft, setting LabelAlignment to MiddleRight
                // moves Alignment to TopLeft.
                if (value == m_alignment)
                {
                    m_alignment = m_meterAlignment != 0 ? m_meterAlignment : ContentAlignment.MiddleCenter;
                }

                m_meterAlignment = value;
                Invalidate();
            }
        }

        public virtual ContentAlignment GetDefaultLabelAlignment()
        {
            return ContentAlignment.MiddleLeft;
        }

        public virtual void ResetLabelAlignment()
        {
            LabelAlignment = GetDefaultLabelAlignment();
        }

        public virtual bool ShouldSerializeLabelAlignment()
        {
            // Compared against MiddleLeft. An Alignment change that swaps the label's alignment
            // also changes this result.
            return LabelAlignment != GetDefaultLabelAlignment();
        }

        /// <summary>
        /// When true, DrawBackColor and getForeColor take their colors from the limit bands instead
        /// of BackColor and ForeColor.
        /// </summary>
        bool m_backColorUsesLimit;

        [Category("Appearance")]
        [Description("Assigns the background color based on the value of the meter using the specified limits.")]
        [DisplayName("Background Color Uses Limit")]
        public bool BackColorUsesLimit
        {
            get
            {
                return m_backColorUsesLimit;
            }
            set
            {
                m_backColorUsesLimit = value;
                Invalidate();
            }
        }

        public virtual bool GetDefaultBackColorUsesLimit()
        {
            return false;
        }

        public virtual void ResetBackColorUsesLimit()
        {
            BackColorUsesLimit = GetDefaultBackColorUsesLimit();
        }

        public virtual bool ShouldSerializeBackColorUsesLimit()
        {
            return BackColorUsesLimit != GetDefaultBackColorUsesLimit();
        }

        /// <summary>
        /// The five foreground colors pair with the base class's band background colors.
        /// getForeColor uses them only while BackColorUsesLimit is on.
        /// </summary>
        private Color m_secondLowerLimitForeColor;
        [Category("Limits")]
        [Description("The color used to display the value when meter is below the second (critical) lower limit.")]
        [DisplayName("Second Lower Limit Foreground Color")]
        public Color SecondLowerLimitForeColor
        {
            get
            {
                return m_secondLowerLimitForeColor;
            }
            set
            {
                m_secondLowerLimitForeColor = value;
                Invalidate();
            }
        }

        /// <summary>
        /// White text for the critical band, set against the red critical background default.
        /// </summary>
        public virtual Color GetDefaultSecondLowerLimitForeColor()
        {
            return Color.White;
        }

        public virtual void ResetSecondLowerLimitForeColor()
        {
            SecondLowerLimitForeColor = GetDefaultSecondLowerLimitForeColor();
        }

        public virtual bool ShouldSerializeSecondLowerLimitForeColor()
        {
            return SecondLowerLimitForeColor != GetDefaultSecondLowerLimitForeColor();
        }

        private Color m_firstLowerLimitForeColor;
        [Category("Limits")]
        [Description("The color used to display the value when the meter is below the first (warning) lower limit.")]
        [DisplayName("First Lower Limit Foreground Color")]
        public Color FirstLowerLimitForeColor
        {
            get
            {
                return m_firstLowerLimitForeColor;
            }
            set
            {
                m_firstLowerLimitForeColor = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Black text for the warning band, set against the yellow warning background default.
        /// </summary>
        public virtual Color GetDefaultFirstLowerLimitForeColor()
        {
            return Color.Black;
        }

        public virtual void ResetFirstLowerLimitForeColor()
        {
            FirstLowerLimitForeColor = GetDefaultFirstLowerLimitForeColor();
        }

        public virtual bool ShouldSerializeFirstLowerLimitForeColor()
        {
            return FirstLowerLimitForeColor != GetDefaultFirstLowerLimitForeColor();
        }

        private Color m_firstUpperLimitForeColor;
        [Category("Limits")]
        [Description("The color used to display the value when the meter is above the first (warning) upper limit.")]
        [DisplayName("First Upper Limit Foreground Color")]
        public Color FirstUpperLimitForeColor
        {
            get
            {
                return m_firstUpperLimitForeColor;
            }
            set
            {
                m_firstUpperLimitForeColor = value;
                Invalidate();
            }
        }

        public virtual Color GetDefaultFirstUpperLimitForeColor()
        {
            return Color.Black;
        }

        public virtual void ResetFirstUpperLimitForeColor()
        {
            FirstUpperLimitForeColor = GetDefaultFirstUpperLimitForeColor();
        }

        public virtual bool ShouldSerializeFirstUpperLimitForeColor()
        {
            return FirstUpperLimitForeColor != GetDefaultFirstUpperLimitForeColor();
        }

        private Color m_secondUpperLimitForeColor;
        [Category("Limits")]
        [Description("The color used to display the value when the meter is above the second (critical) upper limit.")]
        [DisplayName("Second Upper Limit Foreground Color")]
        public Color SecondUpperLimitForeColor
        {
            get
            {
                return m_secondUpperLimitForeColor;
            }
            set
            {
                m_secondUpperLimitForeColor = value;
                Invalidate();
            }
        }

        public virtual Color GetDefaultSecondUpperLimitForeColor()
        {
            return Color.White;
        }

        public virtual void ResetSecondUpperLimitForeColor()
        {
            SecondUpperLimitForeColor = GetDefaultSecondUpperLimitForeColor();
        }

        public virtual bool ShouldSerializeSecondUpperLimitForeColor()
        {
            return SecondUpperLimitForeColor != GetDefaultSecondUpperLimitForeColor();
        }

        private Color m_normalForeColor;
        [Category("Limits")]
        [Description("The color used to display the value when the meter is within normal bounds.")]
        [DisplayName("Normal Foreground Color")]
        public Color NormalForeColor
        {
            get
            {
                return m_normalForeColor;
            }
            set
            {
                m_normalForeColor = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Normal-band text uses the system control text color on the system window background
        /// default.
        /// </summary>
        public virtual Color GetDefaultNormalForeColor()
        {
            return SystemColors.ControlText;
        }

        public virtual void ResetNormalForeColor()
        {
            NormalForeColor = GetDefaultNormalForeColor();
        }

        public virtual bool ShouldSerializeNormalForeColor()
        {
            return NormalForeColor != GetDefaultNormalForeColor();
        }

        /// <summary>
        /// Draw order sets the layering: the background goes first, then the value and label text
        /// on top of it, and the border last so the text never covers it.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            DrawBackColor(e.Graphics);
            DrawValue(e.Graphics);
            DrawLabel(e.Graphics);
            DrawBorder(e.Graphics);
        }

        /// <summary>
        /// When the meter is disconnected it shows NoData with no units. When connected it appends
        /// a space and UnitsLabel, but only if UnitsLabel is non-empty; for example "7.00" with
        /// units "V" becomes "7.00 V".
        /// </summary>
        protected void DrawValue(Graphics g)
        {
            string valToDraw = GetValueString();
            if (!IsConnected)
            {
                valToDraw = NoData;
            }
            else
            {
                if (!string.IsNullOrEmpty(UnitsLabel))
                {
                    valToDraw += " " + UnitsLabel;
                }
            }

            // Drawn into the whole client rectangle with BorderMargin. Alignment picks the
            // position, and the color comes from the same band logic as the background.
            DrawAlignedString(g, valToDraw, Font, AdjustColor(getForeColor()),
                new Rectangle(0, 0, Width, Height), BorderMargin, Alignment);
        }

        private void DrawLabel(Graphics g)
        {
            // The label is skipped when empty, which includes the case where automatic labels are
            // on but no channel meter is available. It shares the value's color and rectangle and
            // differs only in LabelAlignment.
            if (!string.IsNullOrEmpty(MeterLabel))
            {
                DrawAlignedString(g, MeterLabel, Font, AdjustColor(getForeColor()),
                    new Rectangle(0, 0, Width, Height), BorderMargin, LabelAlignment);
            }
        }

        /// <summary>
        /// Fixed-point format with DecimalPlaces digits in the current culture; for example,
        /// DecimalPlaces 2 formats a value of 7 as "7.00".
        /// </summary>
        protected virtual string GetValueString()
        {
            return Value.ToString("F" + DecimalPlaces);
        }

        protected void DrawBackColor(Graphics g)
        {
            Color backColor;
            if (BackColorUsesLimit)
            {

                float val = Value;
                // Bands are tested lowest first, with second limits before first limits, so a
                // critical band wins and lower limits win over upper ones. All comparisons are
                // strict. Example with SecondLower 0, FirstLower 10, FirstUpper 90 and SecondUpper
                // 100: -5 gives SecondLowerLimitColor, 5 gives FirstLowerLimitColor, 105 gives
                // SecondUpperLimitColor, 95 gives FirstUpperLimitColor, and 10 or 90 gives
                // NormalColor.
                if (val < SecondLowerLimit)
                {
                    //second lower limit
                    backColor = SecondLowerLimitColor;
                }
                else if (val < FirstLowerLimit)
                {
                    // first lower
                    backColor = FirstLowerLimitColor;
                }
                else if (val > SecondUpperLimit)
                {
                    // second upper limit
                    backColor = SecondUpperLimitColor;
                }
                else if (val > FirstUpperLimit)
                {
                    backColor = FirstUpperLimitColor;
                }
                else
                {
                    // back color always normal color when in normal limit
                    backColor = NormalColor;
                }

            }
            else
            {
                // Without limit coloring, BackColor is used. A disconnected meter whose background
                // has white's red, green and blue components is drawn gray instead; alpha is not
                // compared.
                backColor = BackColor;
                if (!IsConnected)
                {
                    if (backColor.R == Color.White.R)
                    {
                        if (backColor.G == Color.White.G)
                        {
                            if (backColor.B == Color.White.B)
                            {
                                backColor = Color.Gray;
                            }
                        }
                    }
                }
            }

            // AdjustColor is applied to the chosen color before filling, and the brush is disposed
            // after each paint.
            using (SolidBrush backBrush = new SolidBrush(AdjustColor(backColor)))
            {
                g.FillRectangle(backBrush, 0, 0, Width, Height);
            }
        }

        /// <summary>
        /// Follows DrawBackColor's band order and strict comparisons, so the text color always
        /// belongs to the same band as the background. It does not check IsConnected.
        /// </summary>
        private Color getForeColor()
        {
            if (BackColorUsesLimit)
            {
                float val = Value;
                if (val < SecondLowerLimit)
                {

                    return SecondLowerLimitForeColor;
                }
                else if (val < FirstLowerLimit)
                {
                    return FirstLowerLimitForeColor;
                }
                else if (val > SecondUpperLimit)
                {
                    return SecondUpperLimitForeColor;
                }
                else if (val > FirstUpperLimit)
                {
                    return FirstUpperLimitForeColor;
                }
                else
                {
                    return NormalForeColor;
                }
            }
            else
            {
                // Without limit coloring, the control's ForeColor is used for both the value and
                // the label.
                return ForeColor;
            }
        }
    }
}
