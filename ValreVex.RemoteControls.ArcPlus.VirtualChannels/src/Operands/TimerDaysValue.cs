/*
 * Timer operand for days, read from "TD" words, numbered 1 to 64 and reporting TimerChannelDays.
 */
using System;
using ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens;

namespace ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens.Operands
{
    public class TimerDaysValue : TimerChannelBase
    {
        public TimerDaysValue(Int32 channel)
            : base(channel)
        {

        }

        public override TokenType TokenType
        {
            get { return TokenType.TimerChannelDays; }
        }

        public override string ToString()
        {
            // Prints the form ReadWord accepts, e.g. "TD2".
            return TimerDayPrefix + MyValue.ToString();
        }
    }
}
