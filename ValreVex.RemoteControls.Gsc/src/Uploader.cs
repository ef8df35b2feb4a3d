/*
 * Uploads a byte image of one set file to a unit by running a state machine on
 * GscResponseTimeStateMachineBase. The states are declared in the order RequestSend, DataTransfer,
 * Finish and Done. They announce the file's length, time, name and optionally CRC, send the data
 * in segments of at most Packet.MaxDataSize (one per acknowledgement), then confirm the total
 * length. Upload enters RequestSend, runs the machine and returns m_success once RunStateMachine
 * returns. Progress and the final outcome go to the IFileUploader. When auto response time is
 * enabled, retries raise the shared IAutoResponseTime limit and completed steps lower it.
 */
using System;
using ValreVex.RemoteControls.Gsc.Configuration;
using ValreVex.RemoteControls.Gsc.IO;
using ValreVex.RemoteControls.Gsc.Protocol;
using ValreVex.Core;

namespace ValreVex.RemoteControls.Gsc
{
    public class Uploader : GscResponseTimeStateMachineBase
    {
        private readonly IFileUploader m_uploader;
        private readonly SetFileName m_setFile;
        private readonly String m_setFileName;
        private readonly PacketAddress m_address;
        /// <summary>
        /// Computed once over the whole data and sent only when the target reports SupportsCrc.
        /// </summary>
        private readonly UInt32 m_crc;

        private byte[] m_data = new byte[0];

        /// <summary>
        /// Zero-based index of the segment being sent. RequestSend resets it, so a restart resends
        /// from the first byte.
        /// </summary>
        private int m_currentSegment;
        /// <summary>
        /// Rounded up so a partial last segment counts: data 2.5 times MaxDataSize long needs 3
        /// segments, and an empty array needs 0.
        /// </summary>
        private readonly int m_expectedSegments;

        private bool m_success;
        /// <summary>
        /// Start of the current state attempt. PrepareState sets it and CompleteState reads it to
        /// measure the round trip.
        /// </summary>
        private DateTime m_autoSetTimestamp;

        /// <summary>
        /// Set to construction time and sent in every send request of this upload.
        /// </summary>
        public DateTime FileModifiedTime { get; protected set; }

        public Uploader(SetFileName setFileName, IWritable setFile, GscUnit unit) : this(setFileName, setFile.GetBytes(), unit) { }

        /// <summary>
        /// The unit serves as the IFileUploader, its site as the IAutoResponseTime, and the site's
        /// connection carries the packets.
        /// </summary>
        public Uploader(SetFileName setFileName, Byte[] data, GscUnit unit)
            : this(setFileName, data, unit, unit.MySite.Connection, unit.MySite)
        { }

        public Uploader(SetFileName setFileName, Byte[] data, IFileUploader uploader, IGscConnection connection, IAutoResponseTime responseTime)
            : base(responseTime, connection, typeof(UploadState))
        {
            FileModifiedTime = DateTime.Now;
            m_data = data;
            m_crc = Crc32.CalculateCrc(data);
            m_uploader = uploader;
            m_setFile = setFileName;
            // The set-file enum's integer value indexes SetFile.FileNames to get the name sent to
            // the unit.
            m_setFileName = SetFile.FileNames[(int) m_setFile];
            // Created once, so every packet of this upload goes to the same address.
            m_address = uploader.CreatePacketAddress();
            m_expectedSegments = (int) Math.Ceiling(m_data.Length / (double)Packet.MaxDataSize);
        }

        public Uploader(SetFileName setFileName, IWritable setFile, IFileUploader uploader, IGscConnection connection, IAutoResponseTime responseTime)
            : this(setFileName, setFile.GetBytes(), uploader, connection, responseTime)
        { }

        /// <summary>
        /// Always starts at RequestSend, so a second call resends the whole file.
        /// </summary>
        public Boolean Upload()
        {
            SetState(UploadState.RequestSend);
            RunStateMachine();
            return m_success;
        }

        protected override void PrepareState()
        {
            m_autoSetTimestamp = DateTime.Now;
            // Raises the limit only when TryCount is above zero. The timestamp is reset on every
            // call, so the next CompleteState measures only the latest attempt.
            if (ResponseTime.AutoSetResponseTime)
            {
                if (TryCount > 0)
                {
                    ResponseTime.IncreaseMaxResponseTime();
                }
            }
        }

        protected override void CompleteState()
        {
            if (ResponseTime.AutoSetResponseTime)
            {
                // Passes the elapsed time since the last PrepareState so the shared limit can be
                // lowered using the measured time.
                ResponseTime.DecreaseMaxResponseTime(DateTime.Now - m_autoSetTimestamp);
            }
            base.CompleteState();
        }

        protected override void Fail()
        {
            // The base failure handling runs before the uploader is told the transfer failed.
            base.Fail();
            m_uploader.OnFileTransferComplete(m_setFile, false);
        }

        #region State handlers

        private void SetState(UploadState state)
        {
            SetState((Int32) state);
        }

        enum UploadState
        {
            RequestSend,
            DataTransfer,
            Finish,
            Done,
        }

        private void SendCurrentSegment()
        {
            // Remaining bytes from this segment's start, capped at MaxDataSize. With data 2.5
            // segments long, segment 2 starts at 2 × MaxDataSize and carries the last half
            // segment.
            Int32 segmentLength = m_data.Length - m_currentSegment * Packet.MaxDataSize;
            if (segmentLength > Packet.MaxDataSize)
            {
                segmentLength = Packet.MaxDataSize;
            }
            Byte[] segment = new Byte[segmentLength];
            Buffer.BlockCopy(m_data, m_currentSegment * Packet.MaxDataSize, segment, 0, segmentLength);
            // The segment index is sent as a UInt16 sequence number, so indexes above 65535 wrap
            // in the cast.
            MyConnection.SendPacket(new TransferData(m_address, segment, (UInt16) m_currentSegment), TryCount > 1);
            // Progress counts the segment just sent: sending segment 2 of 3 reports 1.0 before its
            // acknowledgement arrives.
            m_uploader.OnFileTransferProgress
                (m_setFile
                , (double) (m_currentSegment + 1) /
                  (double) m_expectedSegments
                );
        }

        #region RequestSend (0)

        [GscStateHandler((Int32) UploadState.RequestSend)]
        public void HandleRequestSend()
        {
            // Reset here so that entering this state, whether the first time or after a checksum
            // error, restarts the transfer from segment 0.
            m_currentSegment = 0;
            Packet requestSend;
            // The CRC overload of QuerySendBlock is used only when the target supports it.
            if (m_uploader.SupportsCrc)
            {
                requestSend = new QuerySendBlock(m_address, (UInt32) m_data.Length, FileModifiedTime, m_setFileName,
                    m_crc);
            }
            else
            {
                requestSend = new QuerySendBlock(m_address, (UInt32)m_data.Length, FileModifiedTime, m_setFileName);
            }
            MyConnection.SendPacket(requestSend, TryCount > 1);
            // Reports progress 0, since m_currentSegment was just reset.
            m_uploader.OnFileTransferProgress
                (m_setFile
                , (double) m_currentSegment /
                  (double) m_expectedSegments
                );
        }

        [GscStateResponseHandler((Int32) UploadState.RequestSend)]
        public void HandleRequestSendResponse(Packet response)
        {
            QuerySendBlockAck ack = response as QuerySendBlockAck;
            // Only a successful QuerySendBlockAck completes this state; any other packet or a
            // failed ack is ignored here.
            if (ack != null && ack.Success)
            {
                CompleteState();
            }
        }

        #endregion

        #region DataTransfer (1)

        [GscStateHandler((Int32) UploadState.DataTransfer)]
        public void HandleDataTransfer()
        {
            SendCurrentSegment();
        }

        [GscStateResponseHandler((Int32) UploadState.DataTransfer)]
        public void HandleDataTransferResponse(Packet response)
        {
            TransferDataAck transferSegmentAck = response as TransferDataAck;

            if (transferSegmentAck != null)
            {
                switch (transferSegmentAck.Result)
                {
                    case TransferDataResult.Success: // Next segment
                        // Success advances the index and re-enters DataTransfer to send the next
                        // segment. With 3 segments, the acks for 0 and 1 re-enter, and the ack for
                        // 2 raises the index to 3 and completes the state.
                        if (++m_currentSegment < m_expectedSegments)
                        {
                            SetState(State);
                        }
                        else
                        {
                            CompleteState();
                        }
                        break;
                    // Completes the transfer state at once, skipping any segments not yet sent.
                    case TransferDataResult.AlreadyReceived: // Already received (?)
                        CompleteState();
                        break;
                    case TransferDataResult.BadSequence: // Bad sync.  Go to previous sync and try again.
                        // LastSequence 0xff restarts from segment 0. A sequence below the segment
                        // count resumes there (LastSequence 2 of 5 resends segment 2), and any
                        // larger value completes the state. The state is then re-entered keeping
                        // the current TryCount.
                        if (transferSegmentAck.LastSequence == 0xff)
                            m_currentSegment = 0;
                        else if (transferSegmentAck.LastSequence < m_expectedSegments)
                            m_currentSegment = transferSegmentAck.LastSequence;
                        else
                            CompleteState();
                        SetState(State, TryCount);
                        break;

                    default:
                        // Any other result ends the upload through Fail.
                        Fail();
                        break;
                }
            }
        }

        #endregion

        #region Finish (2)

        [GscStateHandler((Int32) UploadState.Finish)]
        public void HandleFinish()
        {
            // Sends the total byte count and file name to end the transfer.
            MyConnection.SendPacket(new TransferFinish(m_address, (UInt32) m_data.Length, m_setFileName), TryCount > 1);
        }

        [GscStateResponseHandler((Int32) UploadState.Finish)]
        public void HandleFinishResponse(Packet response)
        {
            TransferFinishAck finishAck = response as TransferFinishAck;
            if (finishAck != null)
            {
                switch (finishAck.Result)
                {
                    case TransferFinishResult.Success:
                        CompleteState();
                        break;

                    // A checksum error restarts from RequestSend, which resets the segment index
                    // and resends the whole file.
                    case TransferFinishResult.ChecksumError:
                        SetState(UploadState.RequestSend);
                        break;
                    default:
                        // Any other finish result fails the upload.
                        Fail();
                        break;
                }
            }
        }

        #endregion

        #region Done (3)

        [GscStateHandler((Int32) UploadState.Done)]
        public void HandleDone()
        {
            Done = true;
            m_success = true;
            m_uploader.OnFileTransferComplete(m_setFile, true);
        }

        #endregion

        #endregion
    }
}
