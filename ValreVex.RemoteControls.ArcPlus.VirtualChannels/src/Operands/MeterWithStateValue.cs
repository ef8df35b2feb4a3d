/*
 * Operand for a meter-with-state channel, read from words with the "MM" prefix and numbered from 1
 * to 256.
 */
using System;
using ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens;

namespace ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens.Operands
{
    [TokenType(TokenType.MeterWithStateChannel)]
    public class MeterWithStateValue : ChannelValueBase
    {
        public override TokenType TokenType
        {
            get { return TokenType.MeterWithStateChannel; }
        }

        public MeterWithStateValue(Int32 channel)
            : base(channel)
        {

        }

        public override string ToString()
        {
            // Round-trips with ReadWord: channel 7 prints as "MM7".
            return MeterWithStatePrefix + MyValue.ToString();
        }

    }
}
