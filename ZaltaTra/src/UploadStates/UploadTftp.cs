/*
 * Sends a local file through a TFTP transfer object supplied by the caller and turns the
 * transfer's error, finished and progress events into this state's error, complete and progress
 * reports. BackgroundTask attaches the handlers, sets retry behaviour, opens the file and starts
 * the transfer, then returns while the transfer keeps running and raising events. Cancel aborts
 * the transfer and detaches the handlers before reporting a cancellation error.
 */
using System;
using System.Windows.Forms;
using Ionic.Zip;
using System.IO;
using Tftp.Net;
using System.ComponentModel;
using ValreVex.RemoteControls.ArcPlus;

namespace ZaltaTra.UploadStates
{
    public class UploadTftp : UploadStateBase
    {
        private string m_Filename;
        /// <summary>
        /// Handlers are attached only when BackgroundTask runs, so the transfer must be set before
        /// that.
        /// </summary>
        public ITftpTransfer m_Transfer;
        private long m_TotalSize;

        public UploadTftp(ITftpTransfer Transfer, string Filename)
        {
            m_Transfer = Transfer;
            m_Filename = Filename;
        }

        protected override void BackgroundTask(object sender, DoWorkEventArgs e)
        {
            m_Transfer.OnError += transfer_OnError;
            m_Transfer.OnFinished += transfer_OnFinished;
            m_Transfer.OnProgress += transfer_OnProgress;

            // A lost packet is retried after one second, up to ten times.
            m_Transfer.RetryTimeout = new TimeSpan(0,0,1);
            m_Transfer.RetryCount = 10;

            Stream fileStream = File.OpenRead(m_Filename);

            FileInfo info = new FileInfo(m_Filename);
            // The file length is kept as the denominator for progress reports.
            m_TotalSize = info.Length;
            
            OnProgress(0);
            m_Transfer.Start(fileStream);
        }

        public override void Cancel()
        {
            // Handlers are removed after the cancel so the transfer's own events cannot report
            // again after "Cancelled.".
            m_Transfer.Cancel(TftpErrorPacket.IllegalOperation);
            m_Transfer.OnError -= transfer_OnError;
            m_Transfer.OnFinished -= transfer_OnFinished;
            m_Transfer.OnProgress -= transfer_OnProgress;
            OnError("Cancelled.");
        }

        void transfer_OnProgress(ITftpTransfer transfer, TftpTransferProgress progress)
        {
            // For example, 512 bytes sent of a 2048-byte file gives 0.25.
            float fProgress = (float)progress.TransferredBytes / (float)m_TotalSize;
            OnProgress(fProgress);
        }

        void transfer_OnFinished(ITftpTransfer transfer)
        {
            OnComplete();
        }

        void transfer_OnError(ITftpTransfer transfer, TftpTransferError error)
        {
            OnError("Firmware upload failed. Please check network connectivity, verify firewall settings, and confirm that upload has been enabled on the unit to be updated.");
            // The transfer is cancelled after the error is reported, with the error packet sent to
            // the peer.
            m_Transfer.Cancel(TftpErrorPacket.IllegalOperation);
        }

        public override string Name
        {
            get { return "Uploading application..."; }
        }
    }
}
