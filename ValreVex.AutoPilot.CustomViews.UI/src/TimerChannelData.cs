/*
 * Settings for a timer channel view: extends CustomViewComponentBaseData with an adaptor, a
 * content alignment, a TimerFormat and a label.
 */
namespace ValreVex.AutoPilot.CustomViews.UI
{
    public class TimerChannelData : CustomViewComponentBaseData
    {
        public virtual TimerChannelAdaptor ChannelAdaptor { get; set; }
        public System.Drawing.ContentAlignment Alignment { get; set; }
        public TimerFormat Format { get; set; }
        public string Label { get; set; }
    }
}
