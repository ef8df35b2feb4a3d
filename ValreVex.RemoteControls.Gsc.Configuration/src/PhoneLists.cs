/*
 * Holds the four phone number lists of the phone list set file, read back to back from one buffer
 * and written out in the same order.
 */
using ValreVex.Core;

namespace ValreVex.RemoteControls.Gsc.Configuration
{
    public class PhoneLists : SetFile, IWritable
    {
        /// <see cref="ValreVex.RemoteControls.Gsc.Configuration.SetFile.Name"/>
        public override SetFileName Name
        {
            get { return SetFileName.PhoneList; }
        }

        #region Public Properties 
        public PhoneNumberList[] Lists { get; set; }
        #endregion

        #region Public Methods
        public PhoneLists(byte[] buffer)
        {
            this.Lists = new PhoneNumberList[PhoneNumberList.ListCount];
            int index = 0;
            // The shared index carries the position from the end of one list into the start of the
            // next.
            for (int i = 0; i < PhoneNumberList.ListCount; i++)
            {
                this.Lists[i] = new PhoneNumberList(buffer, ref index);
            }
        }

        public byte[] GetBytes()
        {
            // Each list holds five 55-byte phone number records, 275 bytes in all, so four lists
            // need 1100 bytes.
            byte[] buffer = new byte[275 * PhoneNumberList.ListCount];
            int index = 0;
            for (int i = 0; i < PhoneNumberList.ListCount; i++)
            {
                this.Lists[i].CopyToArray(buffer, ref index);
            }
            return buffer;
        }
        #endregion
    }
}
