using System;
using ValreVex.Core;
using ValreVex.RemoteControls.Gsc.Protocol;

namespace ValreVex.RemoteControls.Gsc.Configuration
{
	/// <summary>
	/// Provides API to get and modify a GSC03 PO file.
	/// </summary>
	public class Dialout : SetFile, IWritable
    {
        /// <summary>
        /// Number of bytes the modem initialization string always takes in the file.
        /// </summary>
        public const int InitializationStringLength = 40;

        /// <summary>
        /// Gets the name of this set file.
        /// </summary>
        public override SetFileName Name
        {
            get { return SetFileName.Dialout; }
        }

        /// <summary>
        /// Gets or sets if dialing from the instrument, the line is direct.
        /// </summary>
        public bool LineIsDirect { get; set; }


        /// <summary>
        /// Gets or sets if the modem dials in the ToneDialing mode.
        /// </summary>
        public bool ToneDialing { get; set; }

        /// <summary>
        /// Gets or sets the string sent to the modem to initialize it.
        /// </summary>
        public string InitializationString { get; set; }

        /// <summary>
        /// Gets or sets an array of PhoneNumberSettings that represent the numbers the instrument dials.
        /// </summary>
        public PhoneNumberSettings[] PhoneNumbers { get; set; }

        /// <summary>
        /// Creates an instance of Dialout.
        /// </summary>
        /// <param name="buffer">Raw data from the instrument that constitutes the Dialout settings file.</param>
        public Dialout(byte[] buffer)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException("buffer");
            }

            int buffIndex = 0;

            // The first two bytes are flags. Any nonzero byte reads as true.
            this.LineIsDirect = Convert.ToBoolean(buffer[buffIndex++]);
            this.ToneDialing = Convert.ToBoolean(buffer[buffIndex++]);
            this.PhoneNumbers = new PhoneNumberSettings[PhoneNumberSettings.PhoneNumberCount];

            // Always reads MaxPhoneNumbers entries, one after another, before the initialization
            // string.
            for (int phoneNum = 0; phoneNum < PhoneNumberSettings.PhoneNumberCount; phoneNum++)
            {
                this.PhoneNumbers[phoneNum] = new PhoneNumberSettings(buffer, ref buffIndex);
            }

            // The initialization string comes last in the file, after all phone numbers.
            this.InitializationString = GscString.GetString(buffer, ref buffIndex, InitializationStringLength);
        }

        /// <summary>
        /// Gets the byte data representing this set file's contents.
        /// </summary>
        public byte[] GetBytes()
        {
            // Size = 2 flag bytes + 40 string bytes + each phone entry. This follows
            // PhoneNumbers.Length, so an array with a different count changes the file length.
            byte[] buffer = new byte[(InitializationStringLength + 2) + (PhoneNumbers.Length * PhoneNumberSettings.PhoneNumberSettingsLength)];
            int index = 0;

            // Convert.ToByte writes true as 1 and false as 0.
            buffer[index++] = Convert.ToByte(LineIsDirect);
            buffer[index++] = Convert.ToByte(ToneDialing);

            for (int phoneIndex = 0; phoneIndex < PhoneNumbers.Length; phoneIndex++)
            {
                PhoneNumbers[phoneIndex].CopyToArray(buffer, ref index);
            }

            GscString.CopyToArray(InitializationString, InitializationStringLength, buffer, ref index);

            return buffer;
        }
    }
}
