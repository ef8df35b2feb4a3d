using ValreVex.Core;

namespace ValreVex.RemoteControls.Gsc.Configuration
{
	/// <summary>
	/// Provides API to get and modify a GSC03 CN file.
	/// </summary>
	public class Commands : SetFile, IWritable
    {
        /// <summary>
        /// Gets or sets array of CommandChannelSettings objects contained in this file.
        /// </summary>
        public CommandChannelSettings[] Channels { get; set; }

        /// <summary>
        /// Gets the SetFileName for this file type.
        /// </summary>
        public override SetFileName Name
        {
            get { return SetFileName.Commands; }
        }

        /// <summary>
        /// Creates an instance of Commands.
        /// </summary>
        public Commands()
        {
            // The slots are allocated but left null. Callers must fill every entry before
            // GetBytes, or CopyToArray throws NullReferenceException.
            this.Channels = new CommandChannelSettings[CommandChannelSettings.CommandCount];
        }

        /// <summary>
        /// Creates an instance of Commands from the raw data of the instrument.
        /// </summary>
        /// <param name="buffer">Raw data from the instrument that constitutes the Commands settings file.</param>
        public Commands(byte[] buffer) :
            this()
        {
            int index = 0;
            // Always reads exactly 16 channels in sequence. The buffer must hold at least 16 × 66
            // = 1056 bytes.
            for (int i = 0; i < CommandChannelSettings.CommandCount; i++)
            {
                this.Channels[i] = new CommandChannelSettings(buffer, ref index);
            }
        }

        /// <summary>
        /// Gets the byte data representing this set file's contents.
        /// </summary>
        public byte[] GetBytes()
        {
            // The output is always 16 × 66 = 1056 bytes.
            byte[] data = new byte[CommandChannelSettings.Size * CommandChannelSettings.CommandCount];
            int index = 0;

            for (int channel = 0; channel < CommandChannelSettings.CommandCount; channel++)
            {
                Channels[channel].CopyToArray(data, ref index);
            }

            return data;
        }

        public static Commands CreateDefaultCommands()
        {
            // IsDefault marks this file as generated rather than read from an instrument.
            Commands item = new Commands() { IsDefault = true };

            for (int i = 0; i < item.Channels.Length; i++)
            {
                item.Channels[i] = CommandChannelSettings.CreateDefaultCommandChannelSettings();
            }

            return item;
        }
    }
}
