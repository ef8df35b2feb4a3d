using System;
using System.Text;
using ValreVex.RemoteControls.Gsc.Protocol;

namespace ValreVex.RemoteControls.Gsc.Configuration
{
	/// <summary>
	/// Represents a short string that labels a instrument command channel.
	/// </summary>
    public class CommandChannelSettings : SetFileSubitem
    {
        /// <summary>
        /// Length in characters of each command item on the GSC03.
        /// </summary>
        public const int LabelLength = 32;

        /// <summary>
        /// Total size in bytes of each command channel item on a GSC03.
        /// </summary>
        public const int Size = (1 + 1 + LabelLength + LabelLength);

        /// <summary>
        /// Count of command channels on a GSC03.
        /// </summary>
        public const int CommandCount = 16;

        /// <summary>
        /// Gets or sets the command mode, indicating Menu or Latch.
        /// </summary>
        public CommandMode Mode { get; set; }

        /// <summary>
        /// Gets or sets the duration a latch command enters the instrument's alarm queue.
        /// </summary>
        public GscDuration Duration { get; set; }

        /// <summary>
        /// Gets or sets the command A label, the first choice for the command.
        /// </summary>
        public string ALabel { get; set; }

        /// <summary>
        /// Gets or sets the command BLabel, the second choice for the command.
        /// </summary>
        public string BLabel { get; set; }

        /// <summary>
        /// Creates an empty instance of CommandChannelSettings, with default values.
        /// </summary>
        public CommandChannelSettings()
        {
            // Labels start as empty strings, not null, so GetBytes can always write them.
            this.Duration = new GscDuration(0);
            this.ALabel = "";
            this.BLabel = "";
        }

        /// <summary>
        /// Creates an instance of CommandChannelSettings.
        /// </summary>
        /// <param name="buffer">Raw data from the Commands item in a GSC03 instrument.</param>
        /// <param name="index">Index into the buffer to start reading bytes for this command channel.</param>
        public CommandChannelSettings(byte[] buffer, int index) :
            this(buffer, ref index)
        {
        }

        /// <summary>
        /// Creates an instance of CommandChannelSettings.
        /// </summary>
        /// <param name="buffer">Raw data from the Commands item in a GSC03 instrument.</param>
        /// <param name="index">Index into the buffer to start reading bytes for this command channel.  
        /// On exit, updated to point to the next location in the buffer.</param>
        public CommandChannelSettings(byte[] buffer, ref int index)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException("buffer");
            }

            // The read order is mode, duration, A label, B label. This matches GetBytes.
            this.Mode = (CommandMode)buffer[index++];
            this.Duration = new GscDuration(buffer[index++]);
            // Each label always takes LabelLength bytes in the buffer, whatever the text length.
            this.ALabel = GscString.GetString(buffer, ref index, LabelLength);
            this.BLabel = GscString.GetString(buffer, ref index, LabelLength);
        }

        /// <summary>
        /// Gets the data that represents this CommandChannelSettings item.
        /// </summary>
        public override byte[] GetBytes()
        {
            byte[] buffer = new byte[Size];
            int index = 0;

            buffer[index++] = (byte)Mode;
            buffer[index++] = Duration.DurationByte;
            // The label is written into a field of exactly LabelLength bytes, which keeps every
            // later field at a fixed offset.
            GscString.CopyToArray(ALabel, LabelLength, buffer, ref index);
            GscString.CopyToArray(BLabel, LabelLength, buffer, ref index);

            return buffer;
        }

        /// <summary>
        /// Defaults are momentary mode with a duration of one tenth of a second and blank labels.
        /// </summary>
        public static CommandChannelSettings CreateDefaultCommandChannelSettings()
        {
            return new CommandChannelSettings()
            {
                ALabel = "",
                BLabel = "",
                Duration = new GscDuration(1),
                Mode = CommandMode.Momentary
            };
        }
    }
}
