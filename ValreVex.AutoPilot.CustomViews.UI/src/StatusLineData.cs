/*
 * Adds a visibility setting, On and Off colours and a status channel adaptor to the inherited
 * LineData members.
 */
using System.Drawing;

namespace ValreVex.AutoPilot.CustomViews.UI
{
    public class StatusLineData : LineData
    {
        public StatusVisibility Visibility { get; set; }
        public virtual Color OnColor { get; set; }
        public virtual Color OffColor { get; set; }
        public virtual StatusChannelAdaptor ChannelAdaptor { get; set; }
    }
}
