/*
 * Holds the sixteen meter channel records of the meters set file and converts the whole set to and
 * from one byte array. The buffer constructor reads the channels back to back with one shared
 * index. GetBytes writes them in the same order into a 1360-byte array.
 */
using ValreVex.RemoteControls.Gsc.Protocol;

using ValreVex.Core;

namespace ValreVex.RemoteControls.Gsc.Configuration
{
    public class Meters : SetFile, IWritable
    {
        /// <see cref="ValreVex.RemoteControls.Gsc.Configuration.SetFile.Name"/>
        public override SetFileName Name
        {
            get { return SetFileName.Meters; }
        }

        #region Public Properties
        /// <remarks>
        /// <see cref="ValreVex.RemoteControls.Gsc.Configuration.MeterChannelSettings"/>
        /// </remarks>
        public MeterChannelSettings[] Channels { get; set; }
        #endregion

        #region Public Methods
        public Meters()
        {
            // Slots start out null, and GetBytes needs every slot filled, either by the buffer
            // constructor or by CreateDefaultMeters.
            this.Channels = new MeterChannelSettings[MeterChannelSettings.MeterChannelCount];
        }
        public Meters(byte[] buffer)
            : this()
        {
            int index = 0;
            for (int i = 0; i < MeterChannelSettings.MeterChannelCount; i++)
            {
                this.Channels[i] = new MeterChannelSettings(buffer, ref index);
            }
        }

        public byte[] GetBytes()
        {
            // 85 bytes per channel times sixteen channels gives 1360 bytes.
            byte[] buffer = new byte[85 * MeterChannelSettings.MeterChannelCount];

            int index = 0;
            for (int i = 0; i < MeterChannelSettings.MeterChannelCount; i++)
            {
                this.Channels[i].CopyToArray(buffer, ref index);
            }
            return buffer;
        }

        #region Default Generators
        public static Meters CreateDefaultMeters()
        {
            Meters meters = new Meters();
            meters.IsDefault = true;
            for (int i = 0; i < meters.Channels.Length; i++)
            {
                meters.Channels[i] = MeterChannelSettings.CreateDefaultMeterChannelSettings();
            }
            return meters;
        }
        #endregion
        #endregion
    }
}
