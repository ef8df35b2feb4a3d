/*
 * Event data that carries a failure message; the message is set in the constructor and only this
 * class can change it.
 */
using System;

namespace ValreVex.RemoteControls.ArcPlus
{
    public class FirmwareUploadFailedEventArgs : EventArgs
    {
        public string Message
        {
            get;
            private set;
        }

        public FirmwareUploadFailedEventArgs(string message)
        {
            Message = message;
        }
    }
}
