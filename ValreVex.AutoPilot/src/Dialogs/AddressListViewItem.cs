/*
 * Holds an AddressList as a list-view row captioned with the list's string form, and rebuilds that
 * list's channel definitions from a grid data source. Each rebuild discards the old definitions,
 * then adds one ChannelDefinition per row with no DBNull in any column.
 */
using ValreVex.AutoPilot.EmailAlerts;
using Infragistics.Win.UltraWinDataSource;

namespace ValreVex.AutoPilot.Dialogs {
    internal class AddressListViewItem : System.Windows.Forms.ListViewItem {
        public AddressList MyList { get; private set; }
        
        public AddressListViewItem(AddressList list)
            : base(list.ToString()) {
            MyList = list;
        }

        public void BuildChannelList(UltraDataSource dataSource) {
            // Clearing first means an empty data source leaves the list with no definitions.
            MyList.ChannelDefinitions.Clear();
            foreach (UltraDataRow row in dataSource.Rows) {
                // Determine if this data source is describing a channel (or all channels - meaning some values will be null)
                bool channelFound = true;
                foreach (UltraDataColumn column in dataSource.Band.Columns)
                    if (row[column] == System.DBNull.Value) {
                        channelFound = false;
                        break;
                    }

                    // Add a new ChannelDefinition
                if (channelFound) {
                    ChannelDefinition channel = new ChannelDefinition();
                    channel.NetworkName = (string)row["NetworkName"];
                    channel.UnitID = (int)row["UnitID"];
                    channel.EmailAlarmType = (EmailAlarmType)(int)row["ChannelType"];
                    channel.ChannelNumber = (int)row["Channel"];
                    // Only a channel number of exactly -1 sets AnyChannel; any other value names
                    // one specific channel.
                    channel.AnyChannel = (channel.ChannelNumber == -1);
                    MyList.ChannelDefinitions.Add(channel);
                }
            }
        }
    }
}
