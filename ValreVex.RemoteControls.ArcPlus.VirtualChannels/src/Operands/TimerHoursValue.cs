/*
 * Timer operand for hours, read from "TH" words, numbered 1 to 64 and reporting TimerChannelHours.
 */
using System;
using ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens;

namespace ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens.Operands
{
    public class TimerHoursValue : TimerChannelBase
    {
        public TimerHoursValue(Int32 channel)
            : base(channel)
        {

        }

        public override TokenType TokenType
        {
            get { return TokenType.TimerChannelHours; }
        }

        public override string ToString()
        {
            // Prints the form ReadWord accepts, e.g. "TH2".
            return TimerHourPrefix + MyValue.ToString();
        }
    }
}
