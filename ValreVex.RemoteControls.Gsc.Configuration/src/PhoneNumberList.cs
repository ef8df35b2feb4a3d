/*
 * Groups the five phone number entries of one list and converts them to and from a 275-byte block,
 * reading and writing the entries in index order.
 */
using System;

namespace ValreVex.RemoteControls.Gsc.Configuration
{
    public class PhoneNumberList : SetFileSubitem
    {
        public const int ListCount = 4;

        #region Public Properties
        public PhoneNumberSettings[] PhoneNumbers { get; set; }
        #endregion

        #region Public Methods
        public PhoneNumberList(byte[] buffer, int index) :
            this(buffer, ref index)
        {
        }
        /// <param name="buffer">Byte array of all the data to copy into phone numbers</param>
        /// <param name="index">Index to start at</param>
        public PhoneNumberList(byte[] buffer, ref int index)
        {
            // A null buffer makes the first PhoneNumberSettings constructor throw
            // ArgumentNullException, which ends construction of the list.
            this.PhoneNumbers = new PhoneNumberSettings[PhoneNumberSettings.PhoneNumberCount];
            for (int i = 0; i < PhoneNumberSettings.PhoneNumberCount; i++)
            {
                this.PhoneNumbers[i] = new PhoneNumberSettings(buffer, ref index);
            }
        }

        public override byte[] GetBytes()
        {
            // Five entries of 55 bytes give 275 bytes, matching the size PhoneLists allots to each
            // list.
            byte[] buffer = new byte[PhoneNumberSettings.PhoneNumberCount * PhoneNumberSettings.PhoneNumberSettingsLength];
            int index = 0;
            for (int i = 0; i < PhoneNumberSettings.PhoneNumberCount; i++)
            {
                this.PhoneNumbers[i].CopyToArray(buffer, ref index);
            }
            return buffer;
        }
        #endregion
    }
}
