/*
 * Operand for a status channel, read from words with the "S" prefix and numbered from 1 to 256.
 */
using System;
using ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens;

namespace ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens.Operands
{
    [TokenType(TokenType.StatusChannel)]
    public class StatusValue : ChannelValueBase
    {
        public override TokenType TokenType
        {
            get { return TokenType.StatusChannel; }
        }

        public StatusValue(Int32 channel)
            : base(channel)
        {

        }

        public override string ToString()
        {
            // Round-trips with ReadWord: channel 9 prints as "S9".
            return ChannelValueBase.StatusPrefix + MyValue.ToString();
        }
    }
}
