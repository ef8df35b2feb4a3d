/*
 * Holds the stored settings of a Compass view as plain properties: tick marks, compass-point
 * labels, outline, fill and pointer appearance, direction and bearing labels, and the displayed
 * value with its label and channel adaptor.
 */
using ValreVex.Core.UI.Design;
using System.Drawing;

namespace ValreVex.AutoPilot.CustomViews.UI
{
    /// <summary>Storage for custom view "Compass" objects.</summary>
    public class CompassData : CustomViewComponentBaseData
    {
        public int TickLength { get; set; }

        public int TickOffset { get; set; }

        public Color TickColor { get; set; }

        public bool ShowTicks { get; set; }

        public int CompassPointLabelMargin { get; set; }

        public bool ShowCompassPointLabels { get; set; }

        public Color CompassOutlineColor { get; set; }

        public Color CompassFillColor { get; set; }

        public Color PointerColor { get; set; }

        public int PointerSize { get; set; }

        public Font DirectionLabelFont { get; set; }

        public Color DirectionLabelColor { get; set; }

        public bool ShowDirectionLabel { get; set; }

        public Font BearingLabelFont { get; set; }

        public Color BearingLabelColor { get; set; }

        public bool ShowBearingLabel { get; set; }

        /// <summary>
        /// The value-related members from here down are virtual so derived data classes can
        /// override them, unlike the appearance settings above.
        /// </summary>
        public virtual float Value { get; set; }

        public virtual string Label { get; set; }

        public virtual bool ShowLabel { get; set; }

        public virtual int DecimalPlaces { get; set; }

        public virtual MeterChannelAdaptor ChannelAdaptor { get; set; }
    }
}
