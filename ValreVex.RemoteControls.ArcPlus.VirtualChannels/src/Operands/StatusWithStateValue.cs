/*
 * Operand for a status-with-state channel, read from words with the "SS" prefix and numbered from
 * 1 to 256.
 */
using System;
using ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens;

namespace ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens.Operands
{
    [TokenType(TokenType.StatusWithStateChannel)]
    public class StatusWithStateValue : ChannelValueBase
    {
        public override TokenType TokenType
        {
            get { return TokenType.StatusWithStateChannel; }
        }

        public StatusWithStateValue(Int32 channel)
            : base(channel)
        {
        }

        public override string ToString()
        {
            // Round-trips with ReadWord: channel 9 prints as "SS9".
            return StatusWithStatePrefix + MyValue.ToString();
        }
    }
}
