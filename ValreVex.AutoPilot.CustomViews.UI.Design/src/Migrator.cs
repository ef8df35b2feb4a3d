/*
 * Re-targets the channel adaptors of a control tree to one network and unit and shifts their
 * channel numbers by a fixed offset. Migrate recurses through child controls until it meets a
 * control whose type derives from CustomViewComponentBase, then tries five adaptor-carrying
 * interfaces on it; each interface overload unwraps its adaptor and hands it to the shared
 * ChannelAdaptor overload, which does the rewrite.
 */
using ValreVex.AutoPilot.CustomViews;
using ValreVex.RemoteControls.ObjectModel;

using System.Windows.Forms;

namespace ValreVex.AutoPilot.CustomViews.UI.Design
{
    static class Migrator
    {
        public static void Migrate(Control c, INetwork net, IUnit unit, int channelOffset)
        {
            // IsSubclassOf is false for CustomViewComponentBase itself, and a matching control's
            // own child controls are not visited.
            if (c.GetType().IsSubclassOf(typeof(CustomViewComponentBase)))
            {
                // Each as cast yields null for an interface the control lacks, and every overload
                // ignores null; the static type of each cast picks the overload.
                MigrateChannelAdaptor(c as ISupportsCommandAdaptor, net, unit, channelOffset);
                MigrateChannelAdaptor(c as ISupportsMeterChannelAdaptor, net, unit, channelOffset);
                MigrateChannelAdaptor(c as ISupportsStatusChannelAdaptor, net, unit, channelOffset);
                MigrateChannelAdaptor(c as ISupportsPingAdaptor, net, unit, channelOffset);
                MigrateChannelAdaptor(c as ISupportsStringChannelAdaptor, net, unit, channelOffset);
            }
            else
            {
                foreach (Control i in c.Controls)
                {
                    Migrate(i, net, unit, channelOffset);
                }
            }
        }

        private static void MigrateChannelAdaptor(ChannelAdaptor adaptor, INetwork net, IUnit unit, int channelOffset)
        {
            if (adaptor != null)
            {
                // Adaptors with an empty NetworkName are left untouched; otherwise, e.g., a
                // ChannelNumber of 5 with an offset of 16 becomes 21.
                if (adaptor.NetworkName.Length > 0)
                {
                    adaptor.NetworkName = net.NetworkName;
                    adaptor.UnitNumber = unit.UnitId;
                    adaptor.ChannelNumber += channelOffset;
                }
            }
        }

        private static void MigrateChannelAdaptor(ISupportsCommandAdaptor adaptor, INetwork net, IUnit unit, int channelOffset)
        {
            if (adaptor != null)
            {
                MigrateChannelAdaptor(adaptor.CommandAdaptor, net, unit, channelOffset);
            }
        }

        private static void MigrateChannelAdaptor(ISupportsMeterChannelAdaptor adaptor, INetwork net, IUnit unit, int channelOffset)
        {
            if (adaptor != null)
            {
                MigrateChannelAdaptor(adaptor.ChannelAdaptor, net, unit, channelOffset);
            }
        }

        private static void MigrateChannelAdaptor(ISupportsStatusChannelAdaptor adaptor, INetwork net, IUnit unit, int channelOffset)
        {
            if (adaptor != null)
            {
                MigrateChannelAdaptor(adaptor.ChannelAdaptor, net, unit, channelOffset);
            }
        }

        private static void MigrateChannelAdaptor(ISupportsPingAdaptor adaptor, INetwork net, IUnit unit, int channelOffset)
        {
            if (adaptor != null)
            {
                MigrateChannelAdaptor(adaptor.ChannelAdaptor, net, unit, channelOffset);
            }
        }

        private static void MigrateChannelAdaptor(ISupportsStringChannelAdaptor adaptor, INetwork net, IUnit unit, int channelOffset)
        {
            if (adaptor != null)
            {
                MigrateChannelAdaptor(adaptor.ChannelAdaptor, net, unit, channelOffset);
            }
        }
    }
}
