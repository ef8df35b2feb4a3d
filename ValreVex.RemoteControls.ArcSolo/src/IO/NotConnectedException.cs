/*
 * Exception carrying either a caller-supplied message or a default not-connected message.
 */
using System;

namespace ValreVex.RemoteControls.ArcSolo.IO
{
    public class NotConnectedException : Exception
    {
        /// <summary>
        /// Chains to the string overload with a fixed default text.
        /// </summary>
        public NotConnectedException()
            : this("Not connected.")
        {
        }

        public NotConnectedException(string message)
            : base(message)
        {
        }
    }
}
