// Stand-in for Tftp.Net (README): a transfer, its events and what they carry.
using System;
using System.IO;

namespace Tftp.Net
{
    public delegate void TftpEventHandler(ITftpTransfer transfer);
    public delegate void TftpProgressHandler(ITftpTransfer transfer, TftpTransferProgress progress);
    public delegate void TftpErrorHandler(ITftpTransfer transfer, TftpTransferError error);

    public interface ITftpTransfer
    {
        event TftpProgressHandler OnProgress;
        event TftpEventHandler OnFinished;
        event TftpErrorHandler OnError;

        /// <summary>How long to wait for an answer before a packet is sent again.</summary>
        TimeSpan RetryTimeout { get; set; }

        /// <summary>How often a packet is sent again before the transfer fails.</summary>
        int RetryCount { get; set; }

        /// <summary>Starts the transfer on its own thread and returns at once; the stream is closed at the end.</summary>
        void Start(Stream data);

        /// <summary>Stops the transfer and tells the server why with an error packet.</summary>
        void Cancel(TftpErrorPacket reason);
    }

    public class TftpTransferProgress
    {
        public TftpTransferProgress(long transferred)
        {
            TransferredBytes = transferred;
        }

        public long TransferredBytes { get; private set; }
    }

    /// <summary>Why a transfer failed: an error packet from the server, or no answer in time.</summary>
    public class TftpTransferError
    {
        private readonly string m_Description;

        public TftpTransferError(string description)
        {
            m_Description = description;
        }

        public override string ToString()
        {
            return m_Description;
        }
    }
}
