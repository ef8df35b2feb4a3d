/*
 * Timer operand for total thousands of hours, read from "TTKH" words, numbered 1 to 64 and
 * reporting TimerChannelTotal1000Hours.
 */
using System;
using ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens;

namespace ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens.Operands
{
    public class TimerTotal1000Hours : TimerChannelBase
    {
        public TimerTotal1000Hours(Int32 channel)
            : base(channel)
        {

        }

        public override TokenType TokenType
        {
            get { return TokenType.TimerChannelTotal1000Hours; }
        }

        public override string ToString()
        {
            // Prints the form ReadWord accepts, e.g. "TTKH2".
            return TimerTotal1000HourPrefix + MyValue.ToString();
        }
    }
}
