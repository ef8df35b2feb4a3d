/*
 * Holds a trend arrow's settings as plain properties: up, down and neutral colors, sampling
 * period, arrow spacing and meter adaptor.
 */
using ValreVex.AutoPilot.CustomViews;
using System.Drawing;

namespace ValreVex.AutoPilot.CustomViews.UI
{
    public class TrendArrowData : CustomViewComponentBaseData
    {
        public Color UpColor { get; set; }
        public Color DownColor { get; set; }
        public Color NeutralColor { get; set; }
        public int SamplingPeriod { get; set; }
        public int ArrowSpacing { get; set; }
        public virtual MeterChannelAdaptor ChannelAdaptor { get; set; }
    }
}
