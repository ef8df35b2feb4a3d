/*
 * Overrides the GridView channel filter for ArcSolo units. It hides paired command channels
 * numbered 8 or higher, and any command, meter or status channel whose Visible flag is false.
 */
using System.Windows.Forms;

using ValreVex.RemoteControls.ObjectModel;
using ValreVex.RemoteControls.ArcSolo;

namespace ValreVex.AutoPilot.DefaultViews
{
    public class ArcSoloGridView : GridView
    {
        public ArcSoloGridView(IUnit unit)
            : base(unit)
        {
        }

        protected override bool IsChannelValid(IChannel Channel)
        {
            // AutoPilot doesn't show command channels that are associated with other load channels
            if (Channel is ArcSoloCommandChannel)
            {
                ArcSoloCommandChannel cc = Channel as ArcSoloCommandChannel;
                // A paired command channel numbered 8 or above is rejected before visibility is
                // checked. For example, paired channel 9 stays hidden even when Visible is true.
                if (cc.Paired && cc.ChannelNumber >= 8)
                {
                    return false;
                }
                if (!cc.Visible)
                {
                    return false;
                }
                return true;
            }

            if (Channel is ArcSoloMeterChannel)
            {
                return Channel.Visible;
            }

            if (Channel is ArcSoloStatusChannel)
            {
                return Channel.Visible;
            }

            // Any other channel type is accepted without looking at its Visible flag.
            return true;
        }
    }
}
