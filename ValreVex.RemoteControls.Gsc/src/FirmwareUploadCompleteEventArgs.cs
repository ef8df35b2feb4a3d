using System;

namespace ValreVex.RemoteControls.Gsc
{
    /// <summary>
    /// Event argument for firmware upload complete notifications.
    /// </summary>
    public class FirmwareUploadCompleteEventArgs : EventArgs
    {
        /// <summary>
        /// The outcome of the upload, from success to the various failure reasons.
        /// </summary>
        public FirmwareUploadResult Result { get; protected set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="FirmwareUploadCompleteEventArgs"/> class.
        /// </summary>
        public FirmwareUploadCompleteEventArgs(FirmwareUploadResult result)
        {
            Result = result;
        }
    }
}
