/*
 * Holds a thermometer meter's settings as plain auto-properties added to the linear meter base
 * data, covering labeling, scale, bulb size, colors and tick spacing, with no logic of its own.
 */
using System.Drawing;

namespace ValreVex.AutoPilot.CustomViews.UI
{
    public class ThermometerData : LinearMeterBaseData
    {
        public string ChannelLabel { get; set; }

        public bool ShowChannelLabel { get; set; }

        public bool ShowValue { get; set; }

        public TemperatureScale TemperatureScale { get; set; }

        public int BulbRadius { get; set; }

        public Color BaseColor { get; set; }

        public Color ActiveColor { get; set; }

        public int TickMargin { get; set; }
    }
}
