using System;
using ValreVex.Core;

namespace ValreVex.RemoteControls.Gsc.Configuration
{
    /// <summary>
    /// Represents the status channel configuration set file.
    /// </summary>
    public class Status : SetFile, IWritable
    {
        /// <summary>
        /// Gets the name of the set file.
        /// </summary>
        public override SetFileName Name
        {
            get { return SetFileName.Status; }
        }

        /// <summary>
        /// Gets and sets the channels contained in this set file.
        /// </summary>
        public StatusChannelSettings[] Channels { get; set; }

        /// <summary>
        /// Creates a new instance of the StatusSetFile class.
        /// </summary>
        public Status()
        {
            // Slots start null; callers must fill all sixteen before GetBytes.
            Channels = new StatusChannelSettings[StatusChannelSettings.StatusChannelCount];
        }

        /// <summary>
        /// Creates a new instance of the Status set file class.
        /// </summary>
        public Status(Byte[] buffer)
            : this()
        {
            Int32 index = 0;

            // Reads sixteen consecutive channel records, each advancing index by its own size.
            for (Int32 i = 0; i < StatusChannelSettings.StatusChannelCount; ++i)
            {
                Channels[i] = new StatusChannelSettings(buffer, ref index);
            }
        }

        /// <summary>
        /// Gets a byte array representing the channels in this set file.
        /// </summary>
        public Byte[] GetBytes()
        {
            // Fixed size for sixteen channels, so each channel record is expected to take 75
            // bytes.
            Byte[] buffer = new Byte[1200];
            
            Int32 index = 0;

            for (Int32 i = 0; i < StatusChannelSettings.StatusChannelCount; ++i)
            {
                Channels[i].CopyToArray(buffer, ref index);
            }

            return buffer;
        }

        /// <summary>
        /// Creates a set of default status channel set files.
        /// </summary>
        public static Status CreateDefaultStatus()
        {
            Status s = new Status();
            s.IsDefault = true;

            for (Int32 i = 0; i < s.Channels.Length; ++i)
            {
                // Every slot is replaced with default settings, so GetBytes works without further
                // setup.
                s.Channels[i] = StatusChannelSettings.CreateDefaultStatusChannelSettings();
            }

            return s;
        }
    }
}
