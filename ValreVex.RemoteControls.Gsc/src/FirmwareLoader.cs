/*
 * Uploads a list of firmware parts to a unit over a serial connection, using a state machine that
 * runs on a delegate started by BeginLoadFirmware. Its handlers open the port, locate the unit,
 * fetch an encryption key, log on, enter initialization mode, send each part as a named block in
 * 32-byte segments, and reboot the unit. Response handlers advance the state or fail it. A timeout
 * while locating the unit or fetching the key sets m_memoryReset, and later login steps then pass
 * without asking the unit. Every ending goes through Fail or HandleUploadComplete, which tear down
 * the connection and raise UploadComplete.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using ValreVex.RemoteControls.Gsc.Protocol;
using System.Diagnostics;
using ValreVex.Core.IO;
using ValreVex.RemoteControls.Gsc.IO;

namespace ValreVex.RemoteControls.Gsc
{
    /// <summary>
    /// Loads firmware into a Gsc remote.
    /// </summary>
    public sealed class FirmwareLoader : GscStateMachineBase, IDisposable
    {
        /// <summary>
        /// UploadComplete is raised with the failure reason from Fail or with Success from
        /// HandleUploadComplete. UploadProgress reports sent bytes over total bytes for unit 0 and
        /// the Firmware file.
        /// </summary>
        public event EventHandler<FirmwareUploadCompleteEventArgs> UploadComplete;
        public event EventHandler<FileTransferProgressEventArgs> UploadProgress;

        public string Comport { get; private set; }
        /// <summary>
        /// Both constructors give the base a SerialConnection, so this cast matches what was passed
        /// in.
        /// </summary>
        public SerialConnection MyConnection
        {
            get { return (SerialConnection)base.MyConnection; }
        }

        /// <summary>
        /// Bytes per TransferData segment; SendCurrentSegment and HandleRequestSend both split each
        /// part on this size.
        /// </summary>
        public const int MaxFirmwarePayloadSize = 32;

        private PacketAddress m_address;
        /// <summary>
        /// m_data holds the parts in send order, m_currentFilePart is the index of the part being
        /// sent, and m_currentSegment is the segment index within that part.
        /// </summary>
        private IList<byte[]> m_data;

        private int m_currentSegment;
        private int m_expectedSegments;
        private string m_password;
        /// <summary>
        /// Filled from RequestEncryptionKeyAck and combined with m_password in HandleLogOn.
        /// </summary>
        private ushort m_encryptionKey;

        /// <summary>
        /// m_loginSuccess comes from the logon reply; m_memoryReset is set by Timeout and makes the
        /// key, logon and password steps pass without contacting the unit.
        /// </summary>
        private bool m_loginSuccess;
        private bool m_memoryReset;

        private int m_currentFilePart;
        /// <summary>
        /// Bytes counted across all parts against m_totalBytes to form the progress fraction.
        /// </summary>
        private int m_bytesSent;
        private int m_totalBytes;
        /// <summary>
        /// True only when this loader created the connection itself, so Dispose closes only
        /// connections it owns.
        /// </summary>
        private bool m_disposeConnection;

        /// <summary>
        /// Gets the list of arrays of data from the raw firmware file.
        /// </summary>
        /// <param name="rawData">The file content to parse.</param>
        /// <returns>A list of data arrays in the file.</returns>
        public static IList<byte[]> ParseData(byte[] rawData)
        {
            // Format: a ushort part count, then for each part an Int32 length, that many bytes and
            // a UInt32 additive checksum. The result is null when any checksum differs or the
            // stream ends early.
            List<byte[]> retVal = new List<byte[]>();
            try
            {
                using(MemoryStream memoryStream = new MemoryStream(rawData))
                {
                    using(BinaryReader reader = new BinaryReader(memoryStream))
                    {
                        ushort parts = reader.ReadUInt16();
                        for(int i = 0; i < parts; i++)
                        {
                            int partSize = reader.ReadInt32();
                            byte[] part = reader.ReadBytes(partSize);
                            uint checksum = reader.ReadUInt32();
                            // One bad part rejects the whole file rather than returning the parts
                            // read so far.
                            if(checksum != GetChecksum(part))
                            {
                                retVal = null;
                                break;
                            }
                            retVal.Add(part);
                        }
                    }
                }
            }
            catch(EndOfStreamException)
            {
                // A count or length that runs past the end of the data makes a read throw, and
                // this is treated like a bad checksum.
                retVal = null;
            }

            return retVal;
        }

        /// <summary>
        /// Calculates an additive checksum for the specified data.
        /// </summary>
        /// <param name="data">The data to checksum.</param>
        /// <returns>The checksum.</returns>
        private static uint GetChecksum(byte[] data)
        {
            // Plain sum of the byte values, for example bytes 1, 2 and 3 give 6.
            uint checksum = 0;
            for(int i = 0; i < data.Length; i++)
            {
                checksum = checksum + data[i];
            }
            return checksum;
        }

        private delegate void LoadFirmwareHandler();

        /// <summary>
        /// Initializes a new instance of the <see cref="FirmwareLoader"/> class.
        /// </summary>
        /// <param name="comport">The comport.</param>
        /// <param name="data">The data.</param>
        public FirmwareLoader(string comport, string password, IList<byte[]> data)
            : this(new SerialConnection(comport), data, null)
        {
            // Runs after the chained constructor has checked the data and summed its size; this
            // loader owns the connection it created, so Dispose will close it.
            m_password = password;
            m_disposeConnection = true;
        }

        /// <summary>
        /// Source network and node written into every PacketAddress this loader builds.
        /// </summary>
        int m_sourceNetwork = 198;
        int m_sourceNode = 85;

        /// <summary>
        /// Initializes a new instance of the <see cref="FirmwareLoader"/> class.
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <param name="data">The data.</param>
        /// <param name="address">The address.</param>
        public FirmwareLoader(SerialConnection connection, IList<byte[]> data, PacketAddress address)
            : base(connection, 5, 3000, typeof(FirmwareUploadState))
        {
            // Both arguments are checked before any field is set, so a null throws without leaving
            // a half-built loader.
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }
            if (connection == null)
            {
                throw new ArgumentNullException("connection");
            }

            Comport = connection.Comport;
            m_data = data;
            m_address = address;
            m_totalBytes = 0;
            // Total of all part lengths, the denominator for every progress report; it is 0 when
            // every part is empty.
            foreach (byte[] part in data)
            {
                m_totalBytes += part.Length;
            }
        }

        protected override void connection_Disconnected(object sender, DisconnectedEventArgs e)
        {
            // A lost connection at any point ends the upload with ConnectionLost.
            Fail(FirmwareUploadResult.ConnectionLost);
        }

        /// <summary>
        /// Begins the load firmware operation.
        /// </summary>
        /// <returns>The async result.</returns>
        public IAsyncResult BeginLoadFirmware()
        {
            // LoadFirmware runs through the delegate's asynchronous invoke, and EndLoadFirmware is
            // the completion callback.
            LoadFirmwareHandler method = LoadFirmware;
            return method.BeginInvoke(EndLoadFirmware, method);
        }

        /// <summary>
        /// The delegate travels as AsyncState so the callback can call EndInvoke on the same
        /// instance that started the call.
        /// </summary>
        private void EndLoadFirmware(IAsyncResult result)
        {
            ((LoadFirmwareHandler)result.AsyncState).EndInvoke(result);
        }

        private void LoadFirmware()
        {
            m_currentFilePart = 0;
            // A connection that is already Ready skips opening the port and locating the unit and
            // starts at initialization mode.
            if (MyConnection.State == ConnectionState.Ready)
            {
                SetState(FirmwareUploadState.InitializationMode);
            }
            else
            {
                SetState(FirmwareUploadState.OpenPort);
            }

            Stopwatch stopWatch = new Stopwatch();
            stopWatch.Start();
            RunStateMachine();
            stopWatch.Stop();
        }

        /// <summary>
        /// Handles a response time-out.
        /// </summary>
        protected override void Timeout()
        {
            // No reply while locating the unit or fetching the key is not fatal: the state
            // completes and m_memoryReset makes the later login steps pass. A timeout in any other
            // state fails the upload.
            if (State == (int)FirmwareUploadState.FindLocalUnit || State == (int)FirmwareUploadState.RequestEncryptionKey)
            {
                CompleteState();
                m_memoryReset = true;
            }
            else
            {
                Fail(FirmwareUploadResult.UploadError);
            }
        }

        /// <summary>
        /// Sets the state.
        /// </summary>
        /// <param name="state">The state.</param>
        private void SetState(FirmwareUploadState state)
        {
            SetState((int)state);
        }

        /// <summary>
        /// Sets the state.
        /// </summary>
        /// <param name="state">The state.</param>
        private void SetState(FirmwareUploadState state, int tryCount)
        {
            SetState((int)state, tryCount);
        }

        /// <summary>
        /// Cancels the firmware upload in progress.
        /// </summary>
        public override void Cancel()
        {
            Fail(FirmwareUploadResult.Canceled);
        }

        private void OnUploadComplete(FirmwareUploadResult result)
        {
            // Reads the current handler list atomically; a null result means nobody subscribed.
            if (Interlocked.CompareExchange(ref UploadComplete, null, null) != null)
            {
                UploadComplete(this, new FirmwareUploadCompleteEventArgs(result));
            }
        }

        private void OnUploadProgress(double progress)
        {
            if (Interlocked.CompareExchange(ref UploadProgress, null, null) != null)
            {
                UploadProgress(this, new FileTransferProgressEventArgs(0, Configuration.SetFileName.Firmware, progress));
            }
        }

        /// <summary>
        /// Shared failure path: base failure, then connection teardown, then the UploadComplete
        /// event with the given result.
        /// </summary>
        private void Fail(FirmwareUploadResult result)
        {
            Fail();
            
            // Unhooking first means the Disconnect below cannot re-enter Fail through
            // connection_Disconnected.
            MyConnection.Disconnected -= connection_Disconnected;
            if (MyConnection.State == ConnectionState.Ready)
            {
                MyConnection.Disconnect();
            }
            MyConnection.Dispose();

           
            OnUploadComplete(result);
        }

        private void SendCurrentSegment()
        {
            byte[] part = m_data[m_currentFilePart];
            // Bytes left from this segment's offset, capped at 32. A 70-byte part sends 32, 32 and
            // then 6 bytes for segments 0, 1 and 2.
            int payloadSize = part.Length - (m_currentSegment * MaxFirmwarePayloadSize);
            if (payloadSize > MaxFirmwarePayloadSize)
            {
                payloadSize = MaxFirmwarePayloadSize;
            }

            byte[] payload = new byte[payloadSize];
            Buffer.BlockCopy(part, m_currentSegment * MaxFirmwarePayloadSize, payload, 0, payloadSize);

            // Bytes are counted only on the first try, so a retried segment does not count twice
            // in the progress.
            if(TryCount == 1)
            {
                m_bytesSent += payloadSize;
            }
    
            MyConnection.SendPacket(new TransferData(m_address, payload, (ushort)m_currentSegment), TryCount > 1);
            OnUploadProgress((double)m_bytesSent / m_totalBytes);
        }

        private string GetCurrentFileName()
        {
            // One-based two-digit part name: index 0 gives "F01" and index 11 gives "F12".
            return "F" + String.Format("{0:00}", m_currentFilePart + 1);
        }

        /// <summary>
        /// Handles the state <see cref="FirmwareUploadState.OpenPort"/>
        /// </summary>
        [GscStateHandler((int)FirmwareUploadState.OpenPort)]
        public void HandleOpenPort()
        {
                // A failed open ends the upload with PortOpenFailed; a successful one moves on to
                // locating the unit.
                if (MyConnection.Connect() != ConnectionResult.Success)
                {
                    Fail(FirmwareUploadResult.PortOpenFailed);
                }
                else
                {
                    CompleteState();
                }
        }

        /// <summary>
        /// Handles the state <see cref="FirmwareUploadState.FindLocalUnit"/>
        /// </summary>
        [GscStateHandler((int)FirmwareUploadState.FindLocalUnit)]
        public void HandleFindLocalUnit()
        {
            // The query uses a fixed destination; HandleFindLocalUnitResponse replaces the address
            // with the network and node the unit reports.
            m_address = new PacketAddress(0, 31 /* 0x1F */, m_sourceNetwork, m_sourceNode);
            MyConnection.SendPacket(new Packet(PacketType.EntryAddressQuery, m_address), TryCount > 1);
        }

        /// <summary>
        /// Handles the state <see cref="FirmwareUploadState.RequestEncryptionKey"/>
        /// </summary>
        [GscStateHandler((int)FirmwareUploadState.RequestEncryptionKey)]
        public void HandleRequestEncryptionKey()
        {
            // After a timeout marked the memory as reset, no key is requested.
            if(m_memoryReset)
            {
                CompleteState();
                return;
            }

            MyConnection.SendPacket(new Packet(PacketType.RequestEncryptionKey, m_address), TryCount > 1);
        }

        /// <summary>
        /// Handles the state <see cref="FirmwareUploadState.LogOn"/>
        /// </summary>
        [GscStateHandler((int)FirmwareUploadState.LogOn)]
        public void HandleLogOn()
        {
            if(m_memoryReset)
            {
                CompleteState();
                return;
            }

            // The password is encrypted with the key from the previous step, so the key must have
            // arrived before this runs.
            byte[] macAndKey = GscSecurity.Encrypt(m_password, m_encryptionKey);
            MyConnection.SendPacket(new Protocol.InitiateConversation(m_address, macAndKey), TryCount > 1);
        }
        
        /// <summary>
        /// Handles the state <see cref="FirmwareUploadState.CheckPassword"/>
        /// </summary>
        [GscStateHandler((int)FirmwareUploadState.CheckPassword)]
        public void HandleCheckPassword()
        {
            // Passes when the unit accepted the logon or when m_memoryReset skipped the logon;
            // otherwise it fails with InvalidPassword.
            if(m_loginSuccess || m_memoryReset == true)
            {
                CompleteState();
            }
            else
            {
                Fail(FirmwareUploadResult.InvalidPassword);
            }
        }

        /// <summary>
        /// Handles the state <see cref="FirmwareUploadState.InitializationMode"/>
        /// </summary>
        [GscStateHandler((int)FirmwareUploadState.InitializationMode)]
        public void HandleInitializationMode()
        {
            MyConnection.SendPacket(new Packet(PacketType.EnterInitializationMode, m_address), TryCount > 1);
        }

        /// <summary>
        /// Handles the state <see cref="FirmwareUploadState.RequestSend"/>
        /// </summary>
        [GscStateHandler((int)FirmwareUploadState.RequestSend)]
        public void HandleRequestSend()
        {
            // Segment count for the current part, rounded up; a 70-byte part gives 3.
            // HandleDataTransferResponse compares against it.
            m_expectedSegments = (int)Math.Ceiling((double)m_data[m_currentFilePart].Length / MaxFirmwarePayloadSize);
            string fileName = GetCurrentFileName();
            MyConnection.SendPacket(new QuerySendBlock(m_address, (uint)(m_data[m_currentFilePart].Length), DateTime.Now, fileName), TryCount > 1);
            OnUploadProgress((double)m_bytesSent / m_totalBytes);
        }

        /// <summary>
        /// Handles the state <see cref="FirmwareUploadState.DataTransfer"/>
        /// </summary>
        [GscStateHandler((int)FirmwareUploadState.DataTransfer)]
        public void HandleDataTransfer()
        {
            SendCurrentSegment();
        }

        /// <summary>
        /// Handles the state <see cref="FirmwareUploadState.Finish"/>
        /// </summary>
        [GscStateHandler((int)FirmwareUploadState.Finish)]
        public void HandleFinish()
        {
            // Announces the end of the current part by its length and name; the reply decides
            // whether another part follows.
            MyConnection.SendPacket(new TransferFinish(m_address, (uint)(m_data[m_currentFilePart].Length), GetCurrentFileName()), TryCount > 1);
        }

        /// <summary>
        /// Handles the state <see cref="FirmwareUploadState.Reboot"/>
        /// </summary>
        [GscStateHandler((int)FirmwareUploadState.Reboot)]
        public void HandleReboot()
        {
            MyConnection.SendPacket(new Packet(PacketType.Reboot, m_address), TryCount > 1);
        }

        /// <summary>
        /// Handles the state <see cref="FirmwareUploadState.UploadComplete"/>
        /// </summary>
        [GscStateHandler((int)FirmwareUploadState.UploadComplete)]
        public void HandleUploadComplete()
        {
            // Same teardown as Fail, then the machine is marked done and success is reported.
            MyConnection.Disconnected -= connection_Disconnected;
            if (MyConnection.State == ConnectionState.Ready)
            {
                MyConnection.Disconnect();
            }
            MyConnection.Dispose();

            Done = true;
            OnUploadComplete(FirmwareUploadResult.Success);
        }

        /// <summary>
        /// Response entry handler for <see cref="FirmwareUploadState.FindLocalUnit"/>.
        /// </summary>
        [GscStateResponseHandler((int)FirmwareUploadState.FindLocalUnit)]
        public void HandleFindLocalUnitResponse(Gsc.Protocol.Packet response)
        {
            Protocol.EntryAddressAck packet = response as Protocol.EntryAddressAck;
            if (packet != null)
            {
                // From now on packets go to the network and node that answered, with this loader's
                // source.
                m_address = new Protocol.PacketAddress(packet.NetworkNumber, packet.NodeNumber, (byte)m_sourceNetwork, (byte)m_sourceNode);
                CompleteState();
            }
        }

        /// <summary>
        /// Response entry handler for <see cref="FirmwareUploadState.RequestEncryptionKey"/>
        /// </summary>
        [GscStateResponseHandler((int)FirmwareUploadState.RequestEncryptionKey)]
        public void HandleRequestEncryptionKeyResponse(Protocol.Packet response)
        {
            Protocol.RequestEncryptionKeyAck packet = response as Protocol.RequestEncryptionKeyAck;
            if (packet != null)
            {
                m_encryptionKey = packet.EncryptionKey;
                CompleteState();
            }
        }

        /// <summary>
        /// Response entry handler for <see cref="FirmwareUploadState.LogOn"/>
        /// </summary>
        [GscStateResponseHandler((int)FirmwareUploadState.LogOn)]
        public void HandleLogOnResponse(Protocol.Packet response)
        {
            Protocol.InitiateConversationAck packet = response as Protocol.InitiateConversationAck;
            if (packet != null)
            {
                // Only security level 0 is allowed; any other level ends the upload with
                // AccessDenied. The success flag is judged later in HandleCheckPassword.
                if (packet.SecurityLevel == 0)
                {
                    m_loginSuccess = packet.Success;
                    CompleteState();
                }
                else
                {
                    Fail(FirmwareUploadResult.AccessDenied);
                }
            }
        }


        /// <summary>
        /// Response entry handler for <see cref="FirmwareUploadState.InitializationMode"/>
        /// </summary>
        [GscStateResponseHandler((int)FirmwareUploadState.InitializationMode)]
        public void HandleInitializationModeResponse(Protocol.Packet response)
        {
            Protocol.Ack packet = response as Protocol.Ack;
            if (packet != null)
            {
                // Only an Ack for EnterInitializationMode counts; acks for other packet types are
                // ignored.
                if (packet.PacketType == PacketType.EnterInitializationMode)
                {
                    CompleteState();
                }
            }
        }

        /// <summary>
        /// Response entry handler for <see cref="FirmwareUploadState.RequestSend"/>
        /// </summary>
        [GscStateResponseHandler((int)FirmwareUploadState.RequestSend)]
        public void HandleRequestSendResponse(Protocol.Packet response)
        {
            Protocol.QuerySendBlockAck packet = response as Protocol.QuerySendBlockAck;
            if (packet != null)
            {
                // A QuerySendBlockAck without success is ignored and the request is retried on
                // timeout.
                if (packet.Success)
                {
                    CompleteState();
                }
            }
        }

        /// <summary>
        /// Response entry handler for <see cref="FirmwareUploadState.DataTransfer"/>
        /// </summary>
        [GscStateResponseHandler((int)FirmwareUploadState.DataTransfer)]
        public void HandleDataTransferResponse(Packet response)
        {
            Protocol.TransferDataAck packet = response as Protocol.TransferDataAck;
            if (packet != null)
            {
                switch(packet.Result)
                {
                    case TransferDataResult.Resend:                        
                        // Resend restarts from the reported LastSequence, or from 0 when it is
                        // 255. Keeping TryCount avoids counting the resent bytes again.
                        m_currentSegment = packet.LastSequence == 255 ? 0 : packet.LastSequence;
                        base.SetState(State, TryCount);
                        break;
                    case TransferDataResult.Error:
                        Fail(FirmwareUploadResult.UploadError);
                        break;
                    case TransferDataResult.Abort:
                    case TransferDataResult.Acknowledgment:
                        // Each Acknowledgment advances one segment; while more remain, the state
                        // is entered again to send the next. For 3 segments, the third ack makes
                        // m_currentSegment 3 and completes the state.
                        if(packet.Result == TransferDataResult.Acknowledgment && ++m_currentSegment != m_expectedSegments)
                        {
                            SetState(State);
                        }
                        else
                        {
                            // Abort or the last ack completes the part, and the segment index is
                            // reset to 0 for the next part.
                            m_currentSegment = 0;
                            CompleteState();
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Response entry handler for <see cref="FirmwareUploadState.Finish"/>
        /// </summary>
        [GscStateResponseHandler((int)FirmwareUploadState.Finish)]
        public void HandleFinishResponse(Protocol.Packet response)
        {
            Protocol.TransferFinishAck packet = response as Protocol.TransferFinishAck;
            if (packet != null)
            {
                TransferFinishResult result = packet.Result;
                switch (result)
                {
                    case TransferFinishResult.Success:
                        // When all parts are done the state completes. Otherwise the three
                        // per-part states have their results cleared so they run again for the
                        // next part.
                        m_currentFilePart++; // Last part complete.
                        if(m_currentFilePart == m_data.Count)
                        {
                            CompleteState();
                        }
                        else
                        {
                            StateConditionResults[(int)FirmwareUploadState.RequestSend] = false;
                            StateConditionResults[(int)FirmwareUploadState.DataTransfer] = false;
                            StateConditionResults[(int)FirmwareUploadState.Finish] = false;
                            SetState(FirmwareUploadState.RequestSend);
                        }
                        break;
                    default:
                        Fail(FirmwareUploadResult.UploadError);
                        break;
                }
            }
        }

        /// <summary>
        /// Response entry handler for <see cref="FirmwareUploadState.Reboot"/>
        /// </summary>
        [GscStateResponseHandler((int)FirmwareUploadState.Reboot)]
        public void HandleRebootResponse(Protocol.Packet response)
        {
            Protocol.Ack packet = response as Protocol.Ack;
            if (packet != null)
            {
                // Only an Ack for the Reboot packet completes the state.
                if (packet.PacketType == PacketType.Reboot)
                {
                    CompleteState();
                }
            }
        }

        public void Dispose()
        {
            // A connection passed in by the caller is left open for the caller to manage.
            if (m_disposeConnection)
            {
                MyConnection.Dispose();
            }
        }
    }
}
