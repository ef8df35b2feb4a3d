using System;

namespace ValreVex.Core.IO
{
    /// <summary>
    /// Contains disconnection information.
    /// </summary>
    public class DisconnectedEventArgs : EventArgs
    {
        #region Properties (2) 

        /// <summary>
        /// Gets the reason the connection was closed.
        /// </summary>
        public DisconnectCause Cause { get; protected set; }

        /// <summary>
        /// Gets the message.
        /// </summary>
        public string Message { get; protected set; }

        #endregion Properties 

        #region Constructors (1) 

        /// <summary>
        /// Initializes an instance of the <see cref="DisconnectedEventArgs" /> class.
        /// </summary>
        /// <param name="cause">The cause.</param>
        /// <param name="message">The message.</param>
        public DisconnectedEventArgs(DisconnectCause cause, string message)
        {
            // Cause is the field consumers branch on. Message is free text, for example
            // "Connection lost", and may be null, because ForceLostConnection passes its argument
            // through unchecked.
            Cause = cause;
            Message = message;
        }

        #endregion Constructors 
    }
}
