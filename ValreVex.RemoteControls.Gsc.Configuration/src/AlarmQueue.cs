using System;
using ValreVex.RemoteControls.Gsc.Protocol;

namespace ValreVex.RemoteControls.Gsc.Configuration
{
    /// <summary>
    /// Provides API to get and modify a GSC03 ST file.
    /// </summary>
    public class AlarmQueue : SetFile
    {
        /// <summary>
        /// Array of alarm recordings into the GSC03 meter.
        /// </summary>
        public Alarm[] Alarms { get; set; }

        /// <summary>
        /// Gets the set file name for the Alarm Queue.
        /// </summary>
        public override SetFileName Name
        {
            get { return SetFileName.AlarmQueue; }
        }

        /// <summary>
        /// Creates an instance of AlarmQueue.
        /// </summary>
        /// <param name="buffer">Raw data from the AlarmQueue item in the GSC03 instrument.</param>
        public AlarmQueue(byte[] buffer)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException("buffer");
            }

            // Every alarm record has a fixed length, so a trailing partial record means the data
            // is misaligned rather than just short.
            if (buffer.Length % Alarm.Size != 0)
            {
                throw new System.DataMisalignedException();
            }

            int buffIndex = 0;
            // An empty buffer passes the check above and gives an empty Alarms array.
            int numAlarms = buffer.Length / Alarm.Size;
            this.Alarms = new Alarm[numAlarms];
            for (int iItem = 0; iItem < numAlarms; iItem++)
            {
                // CreateAlarm advances buffIndex by one record each time, so records are read back
                // to back.
                this.Alarms[iItem] = Alarm.CreateAlarm(buffer, ref buffIndex);
            }
        }
    }
}
