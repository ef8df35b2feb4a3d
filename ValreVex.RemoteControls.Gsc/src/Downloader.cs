/*
 * Downloads one named block from a unit through a state machine. It asks the unit to send the
 * block, checks the announced size, collects TransferData segments into one buffer and
 * acknowledges them, closes the transfer, and then checks the CRC. Download sets the first state
 * and runs the base loop, and the GscStateHandler and GscStateResponseHandler attributes tie each
 * handler to a state. The handlers share m_data, m_currentSegment and m_expectedSegments. A CRC
 * mismatch sends the machine back to the request state, and the unit is told of progress and of
 * the final outcome.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValreVex.Core;
using ValreVex.RemoteControls.Gsc.Protocol;
using ValreVex.RemoteControls.Gsc.Configuration;

namespace ValreVex.RemoteControls.Gsc
{
    /// <summary>
    /// Represents the state machine logic for downloading a block of data from the unit.
    /// </summary>
    class Downloader : GscSiteStateMachineBase
    {
        /// <summary>
        /// Supplies the site, the connection, the CRC support flag, the packet address and the
        /// progress and completion callbacks.
        /// </summary>
        GscUnit m_unit;
        SetFileName m_setFile;
        /// <summary>
        /// Name sent in QueryReceiveBlock and compared against the names in QuerySendBlock and
        /// TransferFinish replies, so packets for another block are ignored.
        /// </summary>
        string m_setFileName;
        PacketAddress m_address;
        /// <summary>
        /// m_expectedCrc and m_useCrc are taken from the QuerySendBlock reply; the CRC is enforced
        /// only when both the unit and that reply support it.
        /// </summary>
        uint m_expectedCrc;
        bool m_useCrc;
        /// <summary>
        /// Starts empty and is replaced by a buffer of the announced size once the unit answers the
        /// request.
        /// </summary>
        byte[] m_data = new byte[0];
        int m_blockSize;
        /// <summary>
        /// Number of leading segments stored so far, which is also the highest sequence the unit
        /// may send next; volatile so every read sees the latest write.
        /// </summary>
        volatile int m_currentSegment;
        int m_expectedSegments;
        bool m_success;
        /// <summary>
        /// Counts resends of the receive request over the whole download and is never reset, so
        /// once it passes MaxTries the download fails.
        /// </summary>
        int m_restartAttempts;
        /// <summary>
        /// Start time of the current try, measured against in CompleteState.
        /// </summary>
        DateTime m_autoSetTimestamp;

        private enum DownloadState
        {
            RequestReceive,
            WaitForSend,
            DataTransfer,
            Finish,
            Done
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Downloader"/> class.
        /// </summary>
        public Downloader(SetFileName setFile, GscUnit unit)
            : base(unit.MySite, typeof(DownloadState))
        {
            m_unit = unit;
            m_setFile = setFile;
            // The enum value indexes SetFile.FileNames to get the block name the unit uses.
            m_setFileName = SetFile.FileNames[(int)m_setFile];
            m_address = unit.CreatePacketAddress();
        }

        /// <summary>
        /// Begins file transfer.
        /// </summary>
        /// <returns>True if transfer succeeds, false otherwise.</returns>
        public bool Download()
        {
            // m_success is set only by HandleDone, so a run that fails returns false.
            SetState(DownloadState.RequestReceive);
            RunStateMachine();
            return m_success;
        }

        /// <summary>
        /// Sets the next try time-out according to the site's max response time.
        /// </summary>
        protected override void PrepareState()
        {
            m_autoSetTimestamp = DateTime.Now;
            // With automatic response time on, each try while TryCount is above zero lengthens the
            // site's max response time before waiting.
            if (MySite.AutoSetResponseTime && TryCount > 0)
            {
                MySite.IncreaseMaxResponseTime();
            }
        }

        protected override void CompleteState()
        {
            if (MySite.AutoSetResponseTime)
            {
                // The time from the last PrepareState to completion lets the site shorten its max
                // response time again.
                MySite.DecreaseMaxResponseTime(DateTime.Now - m_autoSetTimestamp);
            }
            base.CompleteState();
        }

        protected override void Fail()
        {
            base.Fail();
            // After the base failure handling, the transfer is counted as incomplete and reported
            // to the unit as unsuccessful.
            m_unit.MySite.Connection.DownlaodFtpMetrics.IncompleteFileTransfers++;
            m_unit.OnFileTransferComplete(m_setFile, false);
        }

        /// <summary>
        /// Sets the download state.
        /// </summary>
        /// <param name="state">The state.</param>
        private void SetState(DownloadState state)
        {
            SetState((int)state);
        }

        public byte[] GetData()
        {
            return FastArray.CloneBuffer(m_data);
        }

        [GscStateHandler((int)DownloadState.RequestReceive)]
        public void HandleRequestReceive()
        {
            // Restarting the count at 0 means any earlier partial data is overwritten from the
            // first segment.
            m_currentSegment = 0;
            TransferOptions options = m_unit.SupportsCrc ? TransferOptions.RequestCrc : TransferOptions.None;
            MySite.Connection.SendPacket(new Protocol.QueryReceiveBlock(m_address, m_setFileName, options), TryCount > 1);
            CompleteState();
        }

        [GscStateHandler((int)DownloadState.WaitForSend)]
        public void HandleWaitForSend()
        {
            // On the first try nothing is sent, because HandleRequestReceive already sent the
            // request; a retry means no matching QuerySendBlock came back in time.
            if(TryCount > 1)
            {
                if (++m_restartAttempts > MaxTries)
                {
                    Fail();
                    return;
                }

                TransferOptions options = m_unit.SupportsCrc ? TransferOptions.RequestCrc : TransferOptions.None;
                MySite.Connection.SendPacket(new Protocol.QueryReceiveBlock(m_address, m_setFileName, options), TryCount > 1);
                // Forcing the state back to WaitForSend and clearing its condition result keeps
                // the machine waiting here even when called from HandleDataTransfer; NextTry sets
                // the next timeout one max response time ahead.
                State = (int)DownloadState.WaitForSend;
                StateConditionResults[State] = false;
                NextTry = DateTime.Now.AddMilliseconds(MySite.MaxResponseTime);
            }
        }

        [GscStateHandler((int)DownloadState.DataTransfer)]
        public void HandleDataTransfer()
        {
            if(TryCount > 1)
            {
                // No segment has arrived yet, so the whole request is repeated instead of asking
                // for a resend.
                if (m_currentSegment == 0)
                {
                    HandleWaitForSend();
                }
                else
                {
                    // When every segment is already stored, Abort closes the stream; otherwise
                    // Resend with sequence value 255 asks the unit to send again.
                    TransferDataResult result = (m_currentSegment == m_expectedSegments) ? TransferDataResult.Abort : TransferDataResult.Resend;
                    MySite.Connection.SendPacket(new Protocol.TransferDataAck(m_address, result, 255), TryCount > 1);
                }
            }
            else
            {
                // On the first try this reports progress, for example 2 of 8 segments gives 0.25;
                // m_expectedSegments is at least 1 here because zero-size blocks skip this state.
                m_unit.OnFileTransferProgress(m_setFile, (double)m_currentSegment / m_expectedSegments);
            }
        }

        [GscStateHandler((int)DownloadState.Finish)]
        public void HandleFinish()
        {
            // Closes the segment stream with Abort and the index of the last stored segment, then
            // waits for TransferFinish.
            MySite.Connection.SendPacket(new Protocol.TransferDataAck(m_address, TransferDataResult.Abort, (ushort)(m_currentSegment - 1)), TryCount > 1);
        }

        [GscStateHandler((int)DownloadState.Done)]
        public void HandleDone()
        {
            uint downloadedCrc = Crc32.CalculateCrc(m_data);
            bool goodCrc = downloadedCrc == m_expectedCrc;

            // Without CRC support the computed value is ignored and any completed transfer counts
            // as a success.
            if(m_useCrc == false || goodCrc == true)
            {
                Done = true;
                m_success = true;
                m_unit.MySite.Connection.DownlaodFtpMetrics.CompletedFileTransfers++;
                m_unit.OnFileTransferComplete(m_setFile, true);
            }
            else
            {
                // A mismatch is counted as either a zero CRC or a wrong CRC, and the download
                // starts over from the request.
                if (downloadedCrc == 0)
                {
                    m_unit.MySite.Connection.DownlaodFtpMetrics.ZeroCrcs++;
                }
                else
                {
                    m_unit.MySite.Connection.DownlaodFtpMetrics.IncorrectCrcs++;
                }
                SetState(DownloadState.RequestReceive);
            }
        }

        [GscStateResponseHandler((int)DownloadState.WaitForSend)]
        public void HandleWaitForSendResponse(Protocol.Packet response)
        {
            Protocol.QuerySendBlock packet = response as Protocol.QuerySendBlock;
            // Only a QuerySendBlock that names this block is handled; other packets are ignored
            // until the next retry.
            if (packet != null && packet.BlockName == m_setFileName)
            {
                // Segments are numbered with 16-bit sequence values of 245 bytes each.
                const long maxBlockSize = (ushort.MaxValue + 1L) * Packet.MaxDataSize;
                long announcedSize = packet.BlockSize;
                if (announcedSize < 0 || announcedSize > maxBlockSize)
                {
                    // The announced size cannot be transferred; discard the packet.
                    return;
                }

                m_useCrc = m_unit.SupportsCrc && packet.UseCrc;
                m_blockSize = (int)announcedSize;

                // An empty block has nothing to transfer, so it goes straight to the completion
                // check without any acknowledgement.
                if (m_blockSize == 0)
                {
                    HandleDone();
                    return;
                }

                m_data = new byte[m_blockSize];
                // Rounds up. With a MaxDataSize of 245, a 500-byte block needs 3 segments of 245,
                // 245 and 10 bytes.
                m_expectedSegments = (int)Math.Ceiling((double)m_blockSize / Packet.MaxDataSize);
                m_expectedCrc = packet.Crc;

                // If we got back the packet then continue.
                MySite.Connection.SendPacket(new Protocol.QuerySendBlockAck(m_address), TryCount > 1);

                CompleteState();
            }
        }

        [GscStateResponseHandler((int)DownloadState.DataTransfer)]
        public void HandleDataTransferResponse(Packet response)
        {
            Protocol.TransferData dataTransfer = response as Protocol.TransferData;
            if (dataTransfer != null)
            {
                // Make sure the sequence number is in proper range and of the right size.
                int expected = m_data.Length - ((int)dataTransfer.Sequence * Packet.MaxDataSize);
                if (expected > Packet.MaxDataSize)
                {
                    expected = Packet.MaxDataSize;
                }

                // A sequence at or below m_currentSegment is accepted, so a repeated segment is
                // rewritten in place; one that skips ahead is dropped.
                if (dataTransfer.Sequence <= m_currentSegment && dataTransfer.Data.Length == expected)
                {
                    dataTransfer.Data.CopyTo(m_data, dataTransfer.Sequence * Packet.MaxDataSize);
                    m_currentSegment = dataTransfer.Sequence + 1;
                    // After the last segment the state completes without an ack from here;
                    // HandleFinish sends the closing ack.
                    if (m_currentSegment == m_expectedSegments)
                    {
                        CompleteState();
                        m_unit.OnFileTransferProgress(m_setFile, 1.0);
                    }
                    else
                    {
                        // Otherwise the state is set to itself again, and the segment just stored
                        // is acknowledged with result value 0 and its sequence.
                        SetState(State);
                        MySite.Connection.SendPacket(new Protocol.TransferDataAck(m_address, 0, (ushort)(m_currentSegment - 1)), TryCount > 1);
                    }
                }
            }

            // If we get here, the sequence was not expected, just discard the packet.
        }

        [GscStateResponseHandler((int)DownloadState.Finish)]
        public void HandleFinishResponse(Packet response)
        {
            Protocol.TransferFinish transferFinish = response as Protocol.TransferFinish;
            if (transferFinish != null)
            {
                // The finish is acknowledged only for this block's name, and completing the state
                // leads on to the CRC check in HandleDone.
                if (transferFinish.BlockName == m_setFileName)
                {
                    MySite.Connection.SendPacket(new Protocol.TransferFinishAck(m_address, Protocol.TransferFinishResult.Success), TryCount > 1);
                    CompleteState();
                }
            }
        }
    }
}
