/*
 * Timer operand for minutes, read from "TM" words, numbered 1 to 64 and reporting
 * TimerChannelMinutes.
 */
using System;
using ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens;

namespace ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens.Operands
{
    public class TimerMinutesValue : TimerChannelBase
    {
        public TimerMinutesValue(Int32 channel)
            : base(channel)
        {

        }

        public override TokenType TokenType
        {
            get { return TokenType.TimerChannelMinutes; }
        }

        public override string ToString()
        {
            // Prints the form ReadWord accepts, e.g. "TM2".
            return TimerMinutePrefix + MyValue.ToString();
        }
    }
}
