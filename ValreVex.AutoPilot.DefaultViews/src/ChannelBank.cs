using System.Collections.Generic;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.DefaultViews {
    /// <summary>
    /// Data for populating a selector list of channel banks, e.g. "Channels 17 - 32"
    /// </summary>
    public class ChannelBank {
        
        /// <summary>
        /// Size of a bank
        /// </summary>
        public const int BankSize = 16;
        
        /// <summary>
        /// Gets the label
        /// </summary>
        public string Label { get; protected set; }
       
        /// <summary>
        /// Indicates whether the bank is enabled
        /// </summary>
        public bool Enabled { get; protected set; }

        /// <summary>
        /// Gets the bank
        /// </summary>
        public int Bank { get; protected set; }


        /// <summary>
        /// Constructor
        /// </summary>
        public ChannelBank(int bank, string label, bool enabled) {
            Bank = bank;
            Label = label;
            Enabled = enabled;
        }

        /// <summary>
        /// Returns the text representation  of the selector
        /// </summary>
        public override string ToString() {
            return Label;
        }

        /// <summary>
        /// Creates a collection of banks for the supplied unit.
        /// </summary>
        public static IEnumerable<ChannelBank> CreateChannelSelectorList(IUnit unit) {
            List<ChannelBank> banks = new List<ChannelBank>();
            // This is null when the unit does not support hidden channels, which makes every bank
            // enabled.
            var hidable = (unit as ISupportsHiddenChannels);
            
            // A unit with zero channels yields an empty list.
            for (int i = 0; i < unit.ChannelCount; i += BankSize) {
                // Labels are one-based while i is zero-based, so i = 16 gives "Channels 17 - 32".
                string label = "Channels " + (i+1).ToString() + " - " + (i + BankSize  ).ToString();
                bool enabled = false;
                for(int j =i; j < i + BankSize; j++) {
                    // The first visible channel is enough to enable the bank, so the loop stops
                    // there.
                    if(hidable == null || !hidable.IsChannelHidden(j)) {
                        enabled = true;
                        break;
                    }
                }

                // Bank receives the zero-based index of the bank's first channel (0, 16, 32 ...),
                // not the bank's ordinal.
                banks.Add(new ChannelBank(i, label, enabled));
            }

            return banks;
        }
    }
}
