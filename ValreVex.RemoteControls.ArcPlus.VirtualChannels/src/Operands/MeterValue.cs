/*
 * Operand for a meter channel, read from words with the "M" prefix and numbered from 1 to 256.
 */
using System;
using ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens;

namespace ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens.Operands
{
    [TokenType(TokenType.MeterChannel)]
    public class MeterValue : ChannelValueBase
    {
        public override TokenType TokenType
        {
            get { return TokenType.MeterChannel; }
        }

        public MeterValue(Int32 channel)
            : base(channel)
        {

        }

        public override string ToString()
        {
            // Round-trips with ReadWord: channel 7 prints as "M7".
            return ChannelValueBase.MeterPrefix + MyValue.ToString();
        }
    }
}
