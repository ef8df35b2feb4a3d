/*
 * Holds one status input's channel type and its two conditions, A and B, and converts them to and
 * from a 75-byte record. Reading and writing follow the same order: the type byte, then condition
 * A, then condition B.
 */
using System;

namespace ValreVex.RemoteControls.Gsc.Configuration
{
    public class StatusChannelSettings : SetFileSubitem
    {
        public const int StatusChannelCount = 16;
        /// <summary>
        /// 1 type byte plus two 37-byte conditions gives 75.
        /// </summary>
        public const int Size = 75;

        #region Public Properties
        public StatusCondition A { get; set; }
        public StatusCondition B { get; set; }
        public StatusChannelType ChannelType { get; set; }
        #endregion

        #region Public Methods
        public StatusChannelSettings()
        {
            this.A = new StatusCondition();
            this.B = new StatusCondition();
        }
        public StatusChannelSettings(byte[] buffer, int index) :
            this(buffer, ref index)
        {
        }
        /// <summary>
        /// Advances index past the whole record so that channels can be read one after another from
        /// one buffer.
        /// </summary>
        public StatusChannelSettings(byte[] buffer, ref int index)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException("buffer");
            }

            this.ChannelType = (StatusChannelType)(buffer[index++]);
            this.A = new StatusCondition(buffer, ref index);
            this.B = new StatusCondition(buffer, ref index);
        }

        public override byte[] GetBytes()
        {
            byte[] buffer = new byte[StatusChannelSettings.Size];
            int index = 0;
            buffer[index++] = (byte)this.ChannelType;
            this.A.CopyToArray(buffer, ref index);
            this.B.CopyToArray(buffer, ref index);
            return buffer;
        }

        #region Default Generators
        /// <summary>
        /// The default is a pull-up input whose two conditions come from StatusCondition's own
        /// defaults.
        /// </summary>
        public static StatusChannelSettings CreateDefaultStatusChannelSettings()
        {
            return new StatusChannelSettings
            {
                A = StatusCondition.CreateDefaultStatusCondition(),
                B = StatusCondition.CreateDefaultStatusCondition(),
                ChannelType = StatusChannelType.PullUp
            };
        }
        #endregion
        #endregion

    }
}
