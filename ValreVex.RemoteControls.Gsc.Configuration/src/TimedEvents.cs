using System;
using ValreVex.Core;

namespace ValreVex.RemoteControls.Gsc.Configuration
{
    /// <summary>
    /// Represents the timed events set file.
    /// </summary>
    public class TimedEvents : SetFile, IWritable
    {
        /// <summary>
        /// Gets the name of the type of set file.
        /// </summary>
        public override SetFileName Name
        {
            get { return SetFileName.TimedEvents; }
        }

        /// <summary>
        /// Gets the array of timed events.
        /// </summary>
        public TimedEvent[] Events { get; set; }

        /// <summary>
        /// Creates a new instance of the TimedEvents class from a byte buffer.
        /// </summary>
        /// <param name="buffer">The buffered data.</param>
        public TimedEvents(Byte[] buffer)
        {
            Int32 index = 0;
            Events = new TimedEvent[TimedEvent.TimedEventsCount];

            // Always reads exactly sixty-four events; a shorter buffer throws.
            for (Int32 i = 0; i < TimedEvent.TimedEventsCount; ++i)
            {
                Events[i] = new TimedEvent(buffer, ref index);
            }
        }

        /// <summary>
        /// Gets a byte array representing the events in this set file.
        /// </summary>
        public Byte[] GetBytes()
        {
            // Sixty-four events at 9 bytes each give 576 bytes.
            Byte[] buffer = new Byte[576];
            Int32 index = 0;
            for (Int32 i = 0; i < TimedEvent.TimedEventsCount; ++i)
            {
                Events[i].CopyToArray(buffer, ref index);
            }

            return buffer;
        }

    }
}
