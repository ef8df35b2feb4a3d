using System.Drawing;
using ValreVex.Core;
using ValreVex.RemoteControls.Gsc.Protocol;

namespace ValreVex.RemoteControls.Gsc.Configuration
{
    /// <summary>
    /// Provides API to get and modify a GSC03 Display Settings item.
    /// </summary>
    public class DisplaySettings : SetFile, IWritable
    {
        /// <summary>
        /// An array of DisplaySettingsChannel that provides the settings for each channel's 
        /// display colors and digit count.
        /// </summary>
        public DisplaySettingsChannel[] DisplayChannels { get; set; }

        /// <summary>
        /// Gets the SetFileName represented by this Display Settings file.
        /// </summary>
        public override SetFileName Name
        {
            get { return SetFileName.DisplaySettings; }
        }

        /// <summary>
        /// Creates an instance of DisplaySettings.
        /// </summary>
        /// <param name="buffer">Raw data from the instrument that constitutes the Display settings file.</param>
        public DisplaySettings(byte[] buffer) :
            this()
        {
            int buffIndex = 0;
            // Always reads exactly Count channels in a row from the buffer.
            for (int index = 0; index < DisplaySettingsChannel.Count; index++)
            {
                this.DisplayChannels[index] = new DisplaySettingsChannel(buffer, ref buffIndex);
            }
        }

        protected DisplaySettings()
        {
            // Slots start null. The protected constructor lets the default factory fill them.
            this.DisplayChannels = new DisplaySettingsChannel[DisplaySettingsChannel.Count];
        }

        /// <summary>
        /// Gets the byte data representing this set file's contents.
        /// </summary>
        public byte[] GetBytes()
        {
            // The output is always 22 × 16 = 352 bytes.
            byte[] buffer = new byte[DisplaySettingsChannel.Size * DisplaySettingsChannel.Count];
            int index = 0;

            for (int i = 0; i < DisplaySettingsChannel.Count; i++)
            {
                DisplayChannels[i].CopyToArray(buffer, ref index);
            }

            return buffer;
        }

        public static DisplaySettings CreateDefaultDisplaySettings()
        {
            // IsDefault marks these settings as generated rather than read from the instrument.
            DisplaySettings settings = new DisplaySettings() { IsDefault = true };

            for (int i = 0; i < settings.DisplayChannels.Length; i++)
            {
                settings.DisplayChannels[i] = DisplaySettingsChannel.CreateDefaultDisplaySettingsChannel();
            }

            return settings;
        }
    }
}
