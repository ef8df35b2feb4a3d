/*
 * Timer operand for total seconds, read from "TTS" words, numbered 1 to 64 and reporting
 * TimerChannelTotalSeconds.
 */
using System;
using ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens;

namespace ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens.Operands
{
    public class TimerTotalSecondsValue : TimerChannelBase
    {
        public TimerTotalSecondsValue(Int32 channel)
            : base(channel)
        {

        }

        public override TokenType TokenType
        {
            get { return TokenType.TimerChannelTotalSeconds; }
        }

        public override string ToString()
        {
            // Prints the form ReadWord accepts, e.g. "TTS2".
            return TimerTotalSecondPrefix + MyValue.ToString();
        }
    }
}
