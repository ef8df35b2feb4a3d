using System;
using ValreVex.RemoteControls.Gsc.Configuration;

namespace ValreVex.RemoteControls.Gsc
{
    /// <summary>
    /// Event argument for file transfer progress notifications.
    /// </summary>
    public class FileTransferProgressEventArgs : EventArgs
    {
        /// <summary>
        /// Relative unit number; FirmwareLoader always passes 0.
        /// </summary>
        private int m_unit;
        private SetFileName m_file;
        private double m_progress;

        /// <summary>
        /// The relative unit number.
        /// </summary>
        public int Unit
        {
            get { return m_unit; }
        }

        /// <summary>
        /// Gets the file being transferred.
        /// </summary>
        public SetFileName File
        {
            get { return m_file; }
        }

        /// <summary>
        /// Gets the transfer progress as a decimal between 0 and 1.
        /// </summary>
        public double Progress
        {
            get { return m_progress; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FileTransferProgressEventArgs"/> class.
        /// </summary>
        public FileTransferProgressEventArgs(int unit, SetFileName file, double progress)
        {
            this.m_unit = unit;
            this.m_file = file;
            this.m_progress = progress;
        }
    }
}
