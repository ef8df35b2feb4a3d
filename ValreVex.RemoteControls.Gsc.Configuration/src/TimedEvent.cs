/*
 * Pairs a schedule pattern with the command it triggers, stored as a 9-byte record of six time
 * bytes followed by three command bytes.
 */
using ValreVex.RemoteControls.Gsc.Protocol;

namespace ValreVex.RemoteControls.Gsc.Configuration
{
    public class TimedEvent : SetFileSubitem
    {
        public const int TimedEventsCount = 64;

        public TimeS ScheduledTime { get; set; }
        /// <remarks>
        /// <see cref="ValreVex.RemoteControls.Gsc.Configuration.SCommand"/>
        /// </remarks>
        public SCommand Command { get; set; }

        public TimedEvent(byte[] buffer, int index) :
            this(buffer, ref index)
        {
        }
        public TimedEvent(byte[] buffer, ref int index)
        {
            // The TimeS constructor throws ArgumentException on an invalid pattern, which stops
            // this event from being read.
            this.ScheduledTime = new TimeS(buffer, ref index);
            this.Command = new SCommand(buffer, ref index);
        }

        public override byte[] GetBytes()
        {
            byte[] returnValue = new byte[TimeS.Size + SCommand.Size];
            int index = 0;
            this.ScheduledTime.CopyToArray(returnValue, ref index);
            this.Command.CopyToArray(returnValue, ref index);
            return returnValue;
        }
    }
}
