/*
 * Holds one unit's meter and status mapping bytes, one pair per channel, and converts them to and
 * from a 32-byte record in which each channel's two bytes are interleaved.
 */
using System;

using ValreVex.RemoteControls.Gsc.Protocol;

namespace ValreVex.RemoteControls.Gsc.Configuration
{
    public class PhoneListMappingUnit : SetFileSubitem
    {
        public const int UnitCount = 16;
        public const int ChannelCount = 16;

        #region Public Properties
        public byte[] MeterMappings { get; set; }
        public byte[] StatusMappings { get; set; }
        #endregion

        #region Public Methods

        public PhoneListMappingUnit(byte[] buffer, int index) :
            this(buffer, ref index)
        {
        }
        /// <param name="index">Index to start at</param>
        public PhoneListMappingUnit(byte[] buffer, ref int index)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException("buffer");
            }

            this.MeterMappings = new byte[ChannelCount];
            this.StatusMappings = new byte[ChannelCount];
            // Bytes alternate meter then status, so channel i's meter byte sits at offset 2i from
            // the start index and its status byte at 2i+1.
            for (int i = 0; i < ChannelCount; i++)
            {
                this.MeterMappings[i] = buffer[index++];
                this.StatusMappings[i] = buffer[index++];
            }
        }

        /// <summary>
        /// True only when every meter and status mapping is zero; the scan stops at the first
        /// non-zero byte.
        /// </summary>
        public bool IsEmpty()
        {
            bool returnValue = true;
            for (int i = 0; i < ChannelCount; i++)
            {
                if (this.MeterMappings[i] != 0 || this.StatusMappings[i] != 0)
                {
                    returnValue = false;
                    break;
                }
            }
            return returnValue;
        }
        public override byte[] GetBytes()
        {
            // Sixteen channels times two bytes gives the 32-byte record.
            byte[] buffer = new byte[32];
            int index = 0;
            for (int i = 0; i < ChannelCount; i++)
            {
                buffer[index++] = this.MeterMappings[i];
                buffer[index++] = this.StatusMappings[i];
            }
            return buffer;
        }
        #endregion
    }
}
