/*
 * Adds a channel adaptor property to the LabelData members, with the same name and type as the one
 * on SnmpStringValue.
 */
namespace ValreVex.AutoPilot.CustomViews.UI
{
    public class SnmpStringValueData : LabelData
    {
        public virtual StringChannelAdaptor ChannelAdaptor { get; set; }
    }
}
