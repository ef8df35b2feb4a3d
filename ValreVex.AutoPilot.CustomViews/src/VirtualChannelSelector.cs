/*
 * Editor panel that lists the virtual channels of one value type in a drop-down and keeps the
 * inherited Network string equal to the chosen channel's FileName. The constructor fills the list
 * once; SetSource selects the entry whose FileName matches Network, and each selection change
 * writes back, an empty selection setting Network to "".
 */
using System;
using ValreVex.AutoPilot.VirtualChannels;
using System.Windows.Forms;

namespace ValreVex.AutoPilot.CustomViews
{
    public partial class VirtualChannelSelector : AdaptorEditor
    {
        public VirtualChannelSelector(VirtualChannelValueType valueType)
        {
            InitializeComponent();
            // Must be set before LoadVirtualChannels runs, because the filter compares each
            // channel's ValueType against it.
            m_valueType = valueType;
            LoadVirtualChannels();
        }

        private void LoadVirtualChannels()
        {
            cboVirtualChannel.Items.Clear();
            foreach (IVirtualChannel virtualChannel in VirtualChannelEngine.Instance.GetComponents())
            {
                if(virtualChannel.ValueType == m_valueType)
                {
                    cboVirtualChannel.Items.Add(virtualChannel);
                }
            }
        }

        public override void SetSource(ChannelAdaptor adaptor)
        {
            base.SetSource(adaptor);

            foreach (IVirtualChannel virtualChannel in cboVirtualChannel.Items)
            {
                if (virtualChannel.FileName == Network)
                {
                    // Setting SelectedItem raises SelectedIndexChanged, which writes this same
                    // FileName back to Network.
                    cboVirtualChannel.SelectedItem = virtualChannel;
                    break;
                }
            }
        }

        private void cboVirtualChannel_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cboVirtualChannel.SelectedIndex >= 0)
            {
                Network = ((IVirtualChannel)cboVirtualChannel.SelectedItem).FileName;
            }
            else
            {
                Network = "";
            }
        }

        private VirtualChannelValueType m_valueType;
    }
}
