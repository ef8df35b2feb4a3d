using System;

using ValreVex.Core;

namespace ValreVex.RemoteControls.Gsc.Protocol
{
    /// <summary>
    /// Class <c>InitiateConversationAck</c>
    /// </summary>
    public class InitiateConversationAck : Ack
    {
        #region Public Properties

        /// <summary>
        /// Gets a value indicating whether this <see cref="InitiateConversationAck"/> is success.
        /// </summary>
        /// <value>
        ///   <c>true</c> if success; otherwise, <c>false</c>.
        /// </value>
        public override bool Success
        {
            get
            {
                // A first value of zero means access was granted; the constructor writes 0 for
                // success and 1 for failure.
                return (Value1 == 0);
            }
        }


        /// <summary>
        /// Gets the security level.
        /// </summary>
        /// <value>
        /// The security level.
        /// </value>
        public SecurityLevel SecurityLevel
        {
            get
            {
                // The second value carries the security level and is cast straight to the enum, so
                // unknown numbers pass through as raw values.
                return (SecurityLevel)Value2;
            }
        }


        /// <summary>
        /// Gets the alias.
        /// </summary>
        /// <value>
        /// The alias.
        /// </value>
        public GscAlias Alias
        {
            get
            {
                // The alias is the first four bytes of the ack data, read big-endian; a new
                // GscAlias is built on each read.
                return new GscAlias(GscBigEndianConverter.ToUInt32(AckData, 0));
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="InitiateConversationAck" /> class.
        /// </summary>
        /// <param name="buffer">The buffer.</param>
        public InitiateConversationAck(byte[] buffer)
            : base(buffer)
        {
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="InitiateConversationAck"/> class.
        /// </summary>
        /// <param name="address">The address.</param>
        /// <param name="success">if set to <c>true</c> [success].</param>
        /// <param name="security">The security.</param>
        /// <param name="alias">The alias.</param>
        public InitiateConversationAck(PacketAddress address, bool success, SecurityLevel security, uint alias)
            : base(PacketType.InitiateConversation, address, (ushort)(success ? 0 : 1), (ushort)security,
                   GscBigEndianConverter.GetBytes(alias))
        {
        }

        #endregion

        #region Object Method Overrides

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            string result = base.ToString();

            // Level and alias are only shown on success, since a denied reply does not give them
            // meaning.
            if (Success)
            {
                result += string.Format(" [Security Level: {0}, Alias: {1}]", SecurityLevel, Alias);
            }
            else
            {
                result += " [Access denied]";
            }
            return result;
        }

        #endregion
    }
}
