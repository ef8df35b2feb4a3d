/*
 * Operand for a lower relay state, read from words with the "L" prefix and numbered from 1 to 256.
 */
using System;
using ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens;

namespace ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens.Operands
{
    [TokenType(TokenType.LowerRelayState)]
    public class LowerRelayState : ChannelValueBase
    {
        public override TokenType TokenType
        {
            get { return TokenType.LowerRelayState; }
        }

        public LowerRelayState(Int32 channel)
            : base(channel)
        {

        }

        /// <summary>
        /// Round-trips with ReadWord: channel 3 prints as "L3".
        /// </summary>
        public override string ToString()
        {
            return ChannelValueBase.LowerPrefix + MyValue.ToString();
        }
    }
}
