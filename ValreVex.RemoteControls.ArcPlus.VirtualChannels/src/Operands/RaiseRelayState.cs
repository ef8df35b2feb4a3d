/*
 * Operand for a raise relay state, read from words with the "R" prefix and numbered from 1 to 256.
 */
using System;
using ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens;

namespace ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens.Operands
{
    [TokenType(TokenType.RaiseRelayState)]
    public class RaiseRelayState : ChannelValueBase
    {
        public override TokenType TokenType
        {
            get { return TokenType.RaiseRelayState; }
        }

        public RaiseRelayState(Int32 channel)
            : base(channel)
        {

        }

        public override string ToString()
        {
            // Round-trips with ReadWord: channel 3 prints as "R3".
            return ChannelValueBase.RaisePrefix + MyValue.ToString();
        }

    }
}
