using System;
using System.Text;
using ValreVex.Core;
using ValreVex.RemoteControls.Gsc.Protocol;

namespace ValreVex.RemoteControls.Gsc.Configuration
{
    /// <summary>
    /// Represents the set file for the Voice interface.
    /// </summary>
    public class VoiceInterface : SetFile, IWritable
    {
        /// <summary>
        /// The length of the welcome and goobye greetings.
        /// </summary>
        public const Int32 GreetingLength = 256;

        /// <summary>
        /// The name of the set file.
        /// </summary>
        public override SetFileName Name
        {
            get { return SetFileName.VoiceInterface; }
        }

        /// <summary>
        /// Gets and sets the voice personality.
        /// </summary>
        public VoicePersonality Personality { get; set; }

        /// <summary>
        /// Gets and sets the volume.
        /// </summary>
        public Byte Volume { get; set; }

        /// <summary>
        /// Gets and sets the tone.
        /// </summary>
        public VoiceTone Tone { get; set; }

        /// <summary>
        /// Gets and sets the speem.
        /// </summary>
        public Byte Speed { get; set; }

        /// <summary>
        /// Gets and sets the number of rings before a connection is made.
        /// </summary>
        public Byte NumberOfRings { get; set; }

        /// <summary>
        /// Gets and sets the command escape delay time.
        /// </summary>
        public Byte CommandEscapeDelay { get; set; }

        /// <summary>
        /// Gets and sets the inactivity timeout.
        /// </summary>
        public Byte InactivityTimeout { get; set; }

        /// <summary>
        /// Gets and sets the audio input timeout.
        /// </summary>
        public Byte AudioInputTimeout { get; set; }

        /// <summary>
        /// Gets and sets the welcome message.
        /// </summary>
        public String WelcomeMessage { get; set; }

        /// <summary>
        /// Gets and sets the goodbye message.
        /// </summary>
        public String GoodbyeMessage { get; set; }

        /// <summary>
        /// Creates a new instance of the VoiceInterface class from a byte buffer.
        /// </summary>
        /// <param name="buffer">The buffered data.</param>
        public VoiceInterface(Byte[] buffer)
        {
            if (buffer == null) throw new ArgumentNullException("buffer");

            /*
            byte 1      voice personality VOI_PAn
                        0 perfect paul
                        1 Vader
                        2 big bob
                        3 precise pete
                        4 ricochet randy
            byte 2      volume VOI_VOL 0-10
            byte 3      tone VOI_TON 0=Bass, 1=Normal, 2=Treble
            byte 4      speed VOI_SPD 1..16
            byte 5      no. rings before connection VOI_RIN 0..16
            byte 6      command escape delay VOI_CCD 0..255 sec
            byte 7      inactivity timeout VOI_IDC 0..255 sec
            byte 8      audio input timeout VOI_AIC 0..9 sec
            byte 9-264  Welcome greeting VOI_BWW 256 bytes
            byte 265-520 Goodbye greeting VOI_BWG 256 bytes
            */
            Int32 index = 0;

            // Fields are read in this fixed order; casts store any byte value even when it has no
            // named enum member.
            Personality = (VoicePersonality) buffer[index++];

            Volume = buffer[index++];

            Tone = (VoiceTone) buffer[index++];

            Speed = buffer[index++];

            NumberOfRings = buffer[index++];

            CommandEscapeDelay = buffer[index++];

            InactivityTimeout = buffer[index++];

            AudioInputTimeout = buffer[index++];

            // Greetings start at offset 8 and take 256 bytes each, so the whole file is 520 bytes.
            WelcomeMessage = GscString.GetString(buffer, ref index, GreetingLength);

            GoodbyeMessage = GscString.GetString(buffer, ref index, GreetingLength);
        }

        /// <summary>
        /// Provides a buffer of bytes containing the data in this file.
        /// </summary>
        /// <returns>The bytes representing this set file.</returns>
        public Byte[] GetBytes()
        {
            Int32 index = 0;
            // Eight one-byte settings plus two 256-byte greetings give 520 bytes, matching the
            // reader.
            Byte[] buffer = new Byte[8 + GreetingLength*2];

            buffer[index++] = (Byte) Personality;

            buffer[index++] = Volume;

            buffer[index++] = (Byte) Tone;

            buffer[index++] = Speed;

            buffer[index++] = NumberOfRings;

            buffer[index++] = CommandEscapeDelay;

            buffer[index++] = InactivityTimeout;

            buffer[index++] = AudioInputTimeout;

            GscString.CopyToArray(WelcomeMessage, GreetingLength, buffer, ref index);

            GscString.CopyToArray(GoodbyeMessage, GreetingLength, buffer, ref index);

            return buffer;
        }
    }

    /// <summary>
    /// Defines the various voice personalities available in the VoiceInterface set file.
    /// </summary>
    public enum VoicePersonality : byte
    { 
        /// <summary>
        /// Values follow the byte codes 0 to 4 stored in the file.
        /// </summary>
        PerfectPaul,
        Vader,
        BigBob,
        PrecisePete,
        RicochetRandy
    }

    /// <summary>
    /// Defines the various voice tones available in the VoiceInterface set file.
    /// </summary>
    public enum VoiceTone : byte
    {
        /// <summary>
        /// Values follow the stored tone codes 0, 1 and 2.
        /// </summary>
        Bass,
        Normal,
        Treble
    }
}
