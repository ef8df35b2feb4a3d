using System;

namespace ValreVex.RemoteControls.ArcPlus
{
    /// <summary>
    /// Defines what constitutes a valid 'start' or 'end' point for Daylight Savings Time
    /// </summary>
    public class DstDateDefinition
    {
        /// <summary>
        /// Pid Data Length
        /// </summary>
        public const int Size = 4;
        /// <summary>
        /// Raw data for the structure
        /// </summary>
        public byte[] Data { get; set; }
        /// <summary>
        /// Ordinal Week ( 1-5 )
        /// </summary>
        public byte OrdinalWeek { get { return Data[0]; } set { Data[0] = value; } }
        /// <summary>
        /// Day of Week ( 0-6 )
        /// </summary>
        public byte Weekday { get { return Data[1]; } set { Data[1] = value; } }
        /// <summary>
        /// Month of Year ( 1-12 )
        /// </summary>
        public byte Month { get { return Data[2]; } set { Data[2] = value; } }
        /// <summary>
        /// Hour of Day ( 0-23 )
        /// </summary>
        public byte Hour { get { return Data[3]; } set { Data[3] = value; } }

        /// <summary>
        /// Create a structure from the raw data
        /// </summary>
        /// <param name="data"></param>
        public DstDateDefinition( byte[] data )
        {
            if ( data == null )
            {
                throw new ArgumentNullException( "data" );
            }
            // The four fields map to bytes 0 to 3, so any other length would break the accessors.
            if ( data.Length != Size )
            {
                // A wrong length is reported with DataMisalignedException rather than an argument
                // exception.
                throw new DataMisalignedException();
            }
            // The caller's array is kept, not copied, so later changes to it show through the
            // properties.
            Data = data;
        }
        /// <summary>
        /// Create a structure holding an empty data packet
        /// </summary>
        public DstDateDefinition()
        {
            // All four bytes start at zero, which lies outside the documented ranges for week and
            // month.
            Data = new byte[ Size ];
        }
    }
}
