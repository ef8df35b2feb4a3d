/*
 * Plain data holder extending PictureData with a device's ping state and type, four state colors,
 * a PingAdaptor and a maximum ping response time; its auto-properties do no validation or change
 * notification.
 */
using ValreVex.AutoPilot.CustomViews.UI;
using System.Drawing;

namespace ValreVex.AutoPilot.CustomViews.UI
{
    public class NetworkDeviceData : PictureData
    {
        public PingDeviceState Value { get; set; }

        public NetworkDeviceType DeviceType { get; set; }

        public Color OnColor { get; set; }

        public Color OfflineColor { get; set; }

        public Color ResponseTooLongColor { get; set; }

        public Color MissingResponseColor { get; set; }

        public virtual PingAdaptor ChannelAdaptor { get; set; }

        public virtual int MaxPingResponseTime { get; set; }
    }
}
