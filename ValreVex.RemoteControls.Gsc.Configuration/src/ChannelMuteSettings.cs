using System;
using ValreVex.RemoteControls.Gsc.Protocol;

namespace ValreVex.RemoteControls.Gsc.Configuration
{
	/// <summary>
	/// Provides API to get and modify a GSC03 MT entry.
	/// </summary>
	public class ChannelMuteSettings : SetFileSubitem, ISwappable<ChannelMuteSettings>
    {
        /// <summary>
        /// Size of the ChannelMuteSettings on a GSC03.
        /// </summary>
        public const int Size = 4;

        /// <summary>
        /// Count of channel mute settings on a GSC03.
        /// </summary>
        public const int MuteCount = 64;

        /// <summary>
        /// Gets or sets the MuteSource for this ChannelMuteSettings.
        /// </summary>
        public MuteSource SourceType { get; set; }

        /// <summary>
        /// Gets or sets the channel index for the source of the mute event.
        /// </summary>
        public MuteSourceChannel SourceChannel { get; set; }

        /// <summary>
        /// Gets or sets the MuteTarget for this ChannelMuteSettings.
        /// </summary>
        public MuteTarget TargetType { get; set; }

        /// <summary>
        /// Gets or sets the target channel if the Target type is AlarmChannel.
        /// </summary>
        public byte TargetChannel { get; set; }

        /// <summary>
        /// Creates an instance of ChannelMuteSettings.
        /// </summary>
        /// <param name="buffer">Bytes to parse into a mute setting.</param>
        /// <param name="index">Index to start.</param>
        public ChannelMuteSettings(byte[] buffer, int index) :
            this(buffer, ref index)
        {
        }

        /// <summary>
        /// Creates an instance of ChannelMuteSettings.
        /// </summary>
        /// <param name="buffer">Bytes to parse into a mute setting.</param>
        /// <param name="index">Index to start, which is updated to the end of this object in the buffer.</param>
        public ChannelMuteSettings(byte[] buffer, ref int index)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException("buffer");
            }

            // The source type is read first because it decides how the next byte is read as a
            // source channel.
            this.SourceType = (MuteSource)buffer[index++];
            byte srcChannel = buffer[index++];
            // The channel value depends on the source type, so CreateMuteSourceChannel gets both
            // values.
            this.SourceChannel = MuteSourceChannel.CreateMuteSourceChannel(this.SourceType, srcChannel);
            this.TargetType = (MuteTarget)buffer[index++];
            // This byte is kept even when the target type is not an alarm channel, so it
            // round-trips unchanged.
            this.TargetChannel = buffer[index++];
        }

        /// <summary>
        /// Gets the byte representation of this mute setting.
        /// </summary>
        /// <returns>Bytes that represent this mute setting.</returns>
        public override byte[] GetBytes()
        {
            byte[] buffer = new byte[Size];
            int index = 0;

            // The bytes are written in the same four-byte order the constructor reads: source
            // type, source channel, target type, target channel.
            buffer[index++] = (byte)SourceType;
            buffer[index++] = SourceChannel.Value;
            buffer[index++] = (byte)TargetType;
            buffer[index++] = TargetChannel;

            return buffer;
        }

        /// <summary>
        /// Clears the contents of this mute setting.
        /// </summary>
        public void Clear()
        {
            SourceType = MuteSource.None;
            // A cleared setting must still have a non-null SourceChannel, because GetBytes and
            // CopyTo read its Value.
            SourceChannel = MuteSourceChannel.CreateMuteSourceChannel(MuteSource.None, 0);

            TargetType = MuteTarget.None;
            TargetChannel = 0;
        }

        /// <summary>
        /// Copies the contents of this mute setting to the indicated setting, and vice-versa.
        /// </summary>
        /// <param name="pair">The target setting to swap contents with.</param>
        public void Swap(ChannelMuteSettings pair)
        {
            if (pair == null)
            {
                throw new ArgumentNullException("pair");
            }

            // A snapshot of pair is taken through its bytes before pair is overwritten. Without
            // it, the second copy would read this object's values back.
            ChannelMuteSettings oldPair = new ChannelMuteSettings(pair.GetBytes(), 0);

            // The order matters. pair gets this object's values first, then this object takes the
            // snapshot.
            this.CopyTo(pair);
            oldPair.CopyTo(this);
        }

        /// <summary>
        /// Copies the contents of this channel mute setting to the indicated target mute setting.
        /// </summary>
        /// <param name="target">The target mute setting to overwrite with the values from this mute setting.</param>
        public void CopyTo(ChannelMuteSettings target)
        {
            if (target == null)
            {
                throw new ArgumentNullException("target");
            }

            target.SourceType = this.SourceType;
            // A new channel object is built instead of sharing the reference, so a later change to
            // one setting does not show up in the other.
            target.SourceChannel = MuteSourceChannel.CreateMuteSourceChannel(this.SourceType, this.SourceChannel.Value);
            target.TargetType = this.TargetType;
            target.TargetChannel = this.TargetChannel;
        }
    }
}
