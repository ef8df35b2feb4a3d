/*
 * Timer operand for total minutes, read from "TTM" words, numbered 1 to 64 and reporting
 * TimerChannelTotalMinutes.
 */
using System;
using ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens;

namespace ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens.Operands
{
    public class TimerTotalMinutesValue : TimerChannelBase
    {
        public TimerTotalMinutesValue(Int32 channel)
            : base(channel)
        {

        }

        public override TokenType TokenType
        {
            get { return TokenType.TimerChannelTotalMinutes; }
        }

        public override string ToString()
        {
            // Prints the form ReadWord accepts, e.g. "TTM2".
            return TimerTotalMinutePrefix + MyValue.ToString();
        }
    }
}
