using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.RemoteControls.ArcPlus
{
    /// <summary>
    /// Represents a user defined message.
    /// </summary>
    /// <seealso cref="ValreVex.RemoteControls.ArcPlus.ArcPlusSettings" />
    /// <seealso cref="ValreVex.RemoteControls.ArcPlus.IUserMessage" />
    public class UserMessage : ArcPlusSettings, IUserMessage
    {
        /// <summary>
        /// Ten message slots of at most 21 characters each. The Message setter enforces the length.
        /// </summary>
        public const int MaxMessages = 10;
        public const int MessageLength = 21;

        /// <summary>
        /// A message's ArcData entry is addressed by its ListIndex.
        /// </summary>
        public override ushort PidChannelNumber
        {
            get { return this.ListIndex; }
        }

        /// <summary>
        /// Gets or sets the list index.
        /// </summary>
        /// <value>
        /// The list index.
        /// </value>
        public byte ListIndex { get; set; }

        /// <summary>
        /// Gets or sets the message.
        /// </summary>
        /// <value>
        /// The message.
        /// </value>
        [PidProperty(PidParameter.MessageText, 1)]
        [RequiredPidProperty]
        public string Message
        {
            get { return this.ArcData[PidParameter.MessageText, this].ToString(); }
            set
            {
                // Null is stored as an empty string, which FindNextAvailable treats as a free
                // slot.
                if (value == null)
                {
                    value = "";
                }
                // Longer text is cut rather than rejected. For example, a 25-character value keeps
                // its first 21.
                if (value.Length > MessageLength)
                {
                    value = value.Substring(0, MessageLength);
                }
                this.ArcData[PidParameter.MessageText, this].SetData(value);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UserMessage"/> class.
        /// </summary>
        /// <param name="myArcPlus">My arc plus.</param>
        public UserMessage(ArcPlusUnit myArcPlus)
            : base(myArcPlus)
        {
        }

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            return this.Message;
        }
    }
}
