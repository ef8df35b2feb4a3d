/*
 * Represents the source that drives a mute: none, a status input or a command relay, each stored
 * as one raw byte. The factory picks the subclass from the source type. The subclasses decode that
 * byte into a zero-based channel number plus a state, with two byte values per channel.
 */
using System;

using ValreVex.RemoteControls.Gsc.Protocol;

namespace ValreVex.RemoteControls.Gsc.Configuration
{
    public class MuteSourceChannel
    {
        public virtual MuteSource ChannelType
        {
            get { return MuteSource.None; }
        }
        public byte Value { get; set; }
        public MuteSourceChannel(byte channel)
        {
            this.Value = channel;
        }
        /// <summary>
        /// A source type of None, or any unknown type, yields the base class with Value 0 and
        /// discards sourceChannel.
        /// </summary>
        public static MuteSourceChannel CreateMuteSourceChannel(MuteSource sourceType, byte sourceChannel)
        {
            MuteSourceChannel muteChannel;
            switch (sourceType)
            {
                case MuteSource.Status:
                    muteChannel = new StatusMuteSource(sourceChannel);
                    break;
                case MuteSource.Command:
                    muteChannel = new CommandMuteSource(sourceChannel);
                    break;
                case MuteSource.None:
                default:
                    muteChannel = new MuteSourceChannel(0);
                    break;
            }
            return muteChannel;
        }

    }

    public class StatusMuteSource : MuteSourceChannel
    {
        public override MuteSource ChannelType
        {
            get { return MuteSource.Status; }
        }

        public int ChannelNumber
        {
            // Values pair up per channel: 1 and 2 give channel 0, and 3 and 4 give channel 1. For
            // Value 5, (5+1)/2-1 = 2.
            get { return (this.Value % 2 == 0 ? this.Value / 2 : (this.Value + 1) / 2) - 1; }
        }

        public StatusChannelValue StatusValue
        {
            get
            {
                // Even values mean High and odd values mean Low, so Value 5 shows as "Status 3
                // Low" and Value 6 as "Status 3 High".
                if ((this.Value % 2) == 0)
                {
                    return StatusChannelValue.High;
                }
                else
                {
                    return StatusChannelValue.Low;
                }
            }
        }

        public StatusMuteSource(byte channel)
            :
            base(channel)
        {
        }

        /// <see cref="System.Object.ToString"/>
        public override string ToString()
        {
            return string.Format("Status {0} {1}", this.ChannelNumber + 1, this.StatusValue == StatusChannelValue.Low ? "Low" : "High");
        }
    }

    public class CommandMuteSource : MuteSourceChannel
    {
        public override MuteSource ChannelType
        {
            get { return MuteSource.Command; }
        }

        public int ChannelNumber
        {
            get { return (this.Value % 2 == 0 ? this.Value / 2 : (this.Value + 1) / 2) - 1; }
        }

        public RelayState RelayState
        {
            get
            {
                // Odd values mean relay A and even values relay B, so Value 3 shows as "Command
                // 2A" and Value 4 as "Command 2B".
                if ((this.Value % 2) != 0)
                {
                    return RelayState.A;
                }
                else
                {
                    return RelayState.B;
                }
            }
        }

        /// <see cref="System.Object.ToString"/>
        public override string ToString()
        {
            string stateString = this.RelayState == RelayState.A ? "A" : "B";
            return "Command " + (this.ChannelNumber + 1) + stateString;
        }

        public CommandMuteSource(byte channel)
            : base(channel)
        {
        }
    }
}
