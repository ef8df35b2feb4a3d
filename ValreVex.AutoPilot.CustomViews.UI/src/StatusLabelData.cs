/*
 * Holds the stored StatusLabel settings on top of LabelData: On and Off captions and colours plus
 * the status channel adaptor. Value has no counterpart here.
 */
using System.Drawing;

namespace ValreVex.AutoPilot.CustomViews.UI
{
    public class StatusLabelData : LabelData
    {
        public virtual string OnCaption { get; set; }
        public virtual string OffCaption { get; set; }
        public virtual Color OnBackColor { get; set; }
        public virtual Color OffBackColor { get; set; }
        public virtual Color OnForeColor { get; set; }
        public virtual Color OffForeColor { get; set; }
        public virtual StatusChannelAdaptor ChannelAdaptor { get; set; }
    }
}
