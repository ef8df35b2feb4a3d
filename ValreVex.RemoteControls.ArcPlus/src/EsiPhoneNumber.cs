/*
 * Packs and unpacks a dial-out phone number held as 18 bytes, with two 4-bit codes per byte; each
 * code indexes ValidCharacters, and code 15 ends the number. The getter splits each byte high
 * nibble first and maps the codes to characters. The setter does the reverse and writes back the
 * whole buffer. The channel number combines the owning list's number with this entry's index, so
 * MyList must be set before the channel number is read.
 */
namespace ValreVex.RemoteControls.ArcPlus
{
    using System.Text;
    using ValreVex.RemoteControls.ObjectModel;

    /// <summary>
    /// Represents a phone number in the dialout list.  There are 12 instances of this class in a dialout list.
    /// </summary>
    public class EsiPhoneNumber :
        ArcPlusSettings
    {
        #region CONSTANTS

        /// <summary>
        /// The maximum phone number length in characters.
        /// </summary>
        public const int MaxPhoneNumberLength = 36;

        /// <summary>
        /// The total number of phone numbers allowed by each dialout list.
        /// </summary>
        public const int MaxPhoneNumbers = 12;

        /// <summary>
        /// String containing the valid characters in a phone number.
        /// </summary>
        public const string ValidCharacters = "0123456789#*,D";

        #endregion

        /// <summary>
        /// The list number goes in the high byte and the index in the low byte, so list 2, index 5
        /// gives 0x0205 (517).
        /// </summary>
        public override ushort PidChannelNumber => (ushort)((this.MyList.ListNumber << 8) + this.ListIndex);

        /// <summary>
        /// Gets or sets the value of this phone number as a string.
        /// </summary>
        /// <value>The value.</value>
        [PidProperty(PidParameter.EsiDialList1Number1, 18)]
        public string Value
        {
            get
            {
                byte[] data = this.ArcData[PidParameter.EsiDialList1Number1, this].Data;
                byte[] intermediate = new byte[MaxPhoneNumberLength];
                var result = new StringBuilder("");
                int index = 0;
                for (int i = 0; i < 18; i++)
                {
                    // The high nibble comes first, so byte 0x1F yields code 1 and then the
                    // terminator 15, which reads as "1".
                    intermediate[index++] = (byte)(data[i] >> 4);
                    intermediate[index++] = (byte)(data[i] & 0xf);
                }

                for (int i = 0; i < MaxPhoneNumberLength; i++)
                {
                    if (intermediate[i] == 15)
                    {
                        break;
                    }

                    // Code 14 has no character, so it is skipped rather than ending the number.
                    if (intermediate[i] < ValidCharacters.Length)
                    {
                        result.Append(ValidCharacters[intermediate[i]]);
                    }
                }

                return result.ToString();
            }

            set
            {
                if (value == null)
                {
                    value = "";
                }

                // Upper-casing lets a lowercase 'd' match the 'D' code.
                value = value.ToUpper();
                // The buffer is edited on a copy and then stored in one SetData call.
                byte[] data = this.ArcData[PidParameter.EsiDialList1Number1, this].CloneData();
                if (value.Length > MaxPhoneNumberLength)
                {
                    value = value.Substring(0, MaxPhoneNumberLength);
                }

                if (value.Length == 0)
                {
                    // Filling with 0xFF makes every nibble 15, which the getter reads back as an
                    // empty number.
                    for (int i = 0; i < 18; i++)
                    {
                        data[i] = 0xff;
                    }
                }
                else
                {
                    byte[] intermediate = new byte[MaxPhoneNumberLength];
                    int index = 0;
                    for (int i = 0; i < value.Length; i++)
                    {
                        // A character that is not in ValidCharacters produces no code, so
                        // "555-1234" is stored as "5551234".
                        for (int j = 0; j < ValidCharacters.Length; j++)
                        {
                            if (ValidCharacters[j] == value.Substring(i, 1)[0])
                            {
                                intermediate[index++] = (byte)j;
                            }
                        }
                    }

                    // Only a number shorter than 36 codes gets a terminator; a full one simply
                    // runs to the end of the buffer.
                    if (index < MaxPhoneNumberLength)
                    {
                        intermediate[index] = 0xf;
                    }

                    index = 0;
                    for (int i = 0; i < 18; i++)
                    {
                        // For example, codes 5 and 3 combine into 0x53.
                        data[i] = (byte)(intermediate[index++] << 4);
                        data[i] += intermediate[index++];
                    }
                }

                this.ArcData[PidParameter.EsiDialList1Number1, this].SetData(data);
            }
        }

        public EsiDialoutList MyList
        {
            get;
            set;
        }

        public byte ListIndex
        {
            get;
            set;
        }

        public EsiPhoneNumber(EsiDialoutList myList)
            : base(myList?.MyArcPlus)
        {
            this.MyList = myList;
        }
    }
}
