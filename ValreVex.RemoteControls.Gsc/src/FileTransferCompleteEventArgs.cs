using System;

namespace ValreVex.RemoteControls.Gsc
{
    /// <summary>
    /// Event argument for file transfer complete notifications.
    /// </summary>
    public class FileTransferCompleteEventArgs : EventArgs
    {
        /// <summary>
        /// Whether or not the file transfer was successful.
        /// </summary>
        public bool Success { get; set; }

        /// <summary>
        /// Gets or sets the set file.
        /// </summary>
        /// <value>The set file.</value>
        public ValreVex.RemoteControls.Gsc.Configuration.SetFileName SetFile { get; set; }

        /// <summary>
        /// The unit number of the unit that transferred the file.
        /// </summary>
        public int UnitNumber { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="FileTransferCompleteEventArgs"/> class.
        /// </summary>
        public FileTransferCompleteEventArgs(bool success, int unitNumber, Configuration.SetFileName setFile)
        {
            Success = success;
            SetFile = setFile;
            UnitNumber = unitNumber;
        }
    }
}
