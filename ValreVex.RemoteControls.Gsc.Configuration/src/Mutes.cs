/*
 * Holds the mute set file as an array of per-channel mute settings. They are read in sequence from
 * one buffer with a shared index and written back in the same order into a 256-byte array.
 */
using ValreVex.Core;

namespace ValreVex.RemoteControls.Gsc.Configuration
{
    public class Mutes : SetFile, IWritable
    {
        /// <see cref="ValreVex.RemoteControls.Gsc.Configuration.SetFile.Name"/>
        public override SetFileName Name
        {
            get { return SetFileName.Mutes; }
        }

        #region Public Properties
        public ChannelMuteSettings[] MuteChannels { get; set; }
        #endregion

        #region Public Methods

        public Mutes(byte[] buffer)
        {
            int index = 0;
            // Each record advances the shared index, so records must appear in the buffer in
            // channel order.
            this.MuteChannels = new ChannelMuteSettings[ChannelMuteSettings.MuteCount];
            for (int i = 0; i < ChannelMuteSettings.MuteCount; i++)
            {
                this.MuteChannels[i] = new ChannelMuteSettings(buffer, ref index);
            }
        }
        public byte[] GetBytes()
        {
            byte[] buffer = new byte[256];
            int index = 0;
            for (int i = 0; i < ChannelMuteSettings.MuteCount; i++)
            {
                this.MuteChannels[i].CopyToArray(buffer, ref index);
            }
            return buffer;
        }
        #endregion
    }
}
