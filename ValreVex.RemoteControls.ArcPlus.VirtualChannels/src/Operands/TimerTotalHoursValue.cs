/*
 * Timer operand for total hours, read from "TTH" words, numbered 1 to 64 and reporting
 * TimerChannelTotalHours.
 */
using System;
using ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens;

namespace ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens.Operands
{
    public class TimerTotalHoursValue : TimerChannelBase
    {
        public TimerTotalHoursValue(Int32 channel)
            : base(channel)
        {

        }

        public override TokenType TokenType
        {
            get { return TokenType.TimerChannelTotalHours; }
        }

        public override string ToString()
        {
            // Prints the form ReadWord accepts, e.g. "TTH2".
            return TimerTotalHourPrefix + MyValue.ToString();
        }
    }
}
