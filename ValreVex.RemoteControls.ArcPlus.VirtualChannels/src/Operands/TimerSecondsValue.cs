/*
 * Timer operand for seconds, read from "TS" words, numbered 1 to 64 and reporting
 * TimerChannelSeconds.
 */
using System;
using ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens;

namespace ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens.Operands
{
    public class TimerSecondsValue : TimerChannelBase
    {
        public TimerSecondsValue(Int32 channel)
            : base(channel)
        {

        }

        public override TokenType TokenType
        {
            get { return TokenType.TimerChannelSeconds; }
        }

        public override string ToString()
        {
            // Prints the form ReadWord accepts, e.g. "TS2".
            return TimerSecondPrefix + MyValue.ToString();
        }
    }
}
