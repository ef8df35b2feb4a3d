/*
 * Runs an ArcPlus link over a TCP data processor. Received bytes go to a TcpPacketAssembler, and
 * each assembled buffer is decrypted if a key has been derived, parsed into a PacketTcp and handed
 * to the base class; corrupt data is logged, reported and forces the connection down. File and
 * firmware images are streamed raw on thread-pool workers, which set m_loadingFirmware under
 * m_firmwareLock so SendPacket drops normal traffic until the stream ends. A one-second timer
 * checks for silence after sends and forces a timeout once repeated checks fail.
 */
using ValreVex.Core;
using ValreVex.Core.ApplicationEvents;
using ValreVex.Core.IO;
using ValreVex.RemoteControls.ArcPlus.Protocol.Messages;
using ValreVex.RemoteControls.ArcPlus.Protocol.Packets;
using Sodium;
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;

namespace ValreVex.RemoteControls.ArcPlus.IO
{
    public class TcpConnection : Connection<TcpProcessor, PacketTcp>
    {
        /// <summary>
        /// Set once a key has been derived; from then on every assembled buffer is decrypted before
        /// parsing.
        /// </summary>
        private bool m_EncryptEnable;
        private byte[] Key;

        /// <summary>
        /// A connection is dropped on the sixth consecutive due check that finds more than 60
        /// seconds without a receive while the last send is newer than the last receive.
        /// </summary>
        private const int InactivityDetectionThreshold = 5;
        private static readonly TimeSpan InactivityTimeout = TimeSpan.FromSeconds(60);

        DateTime m_nextInactivityDetectionDue = DateTime.MinValue;

        private int m_inactivityDetectionCount;


        /// <summary>
        /// m_firmwareLock guards only m_loadingFirmware, which is true while either upload worker
        /// is streaming; the two image fields hold the bytes a worker reads and are set to null
        /// when it finishes.
        /// </summary>
        private object m_firmwareLock = new object();
        private bool m_loadingFirmware;
        private byte[] m_firmwareFileData;
        private byte[] m_FileData;

        SimpleTimer m_inactivityTimer;
        TcpPacketAssembler m_assembler;

        /// <summary>
        /// Derives a 32-byte key from the password's ASCII bytes and the salt with Argon2id (ops
        /// limit 3, memory limit 8192) and passes the nonce and key to the data processor. Only
        /// after that does it turn on decryption of received packets. ASCII encoding turns any
        /// non-ASCII character into '?' before hashing.
        /// </summary>
        public override void EnableEncryption(string password, byte[] nonce, byte[] salt)
        {
            // generate key
            Key = PasswordHash.ArgonHashBinary(Encoding.ASCII.GetBytes(password), salt, 3, 8192, 32, PasswordHash.ArgonAlgorithm.Argon_2ID13);


            // enable decryption
            DataProcessor.EnableEncryption(nonce, Key);
            m_EncryptEnable = true;

        }

        public event EventHandler<FirmwareStatusEventArgs> FirmwareStatus;

        public string HostName { get { return DataProcessor.HostName; } }
        public int Port { get { return DataProcessor.Port; } }
        public bool Encrypt { get; set; }

        /// <summary>
        /// Stores the endpoint in the data processor and relays the assembler's packet, bad-packet
        /// and file-download events to this connection. It also creates a timer with
        /// RunInactivityTimer as its callback and one-second times.
        /// </summary>
        public TcpConnection(string hostName, int port)
        {
            DataProcessor.HostName = hostName;
            DataProcessor.Port = port;
            m_assembler = new TcpPacketAssembler();
            m_assembler.BadPacketReceived += new EventHandler<PacketAssembledEventArgs>(m_assembler_BadPacketReceived);
            m_assembler.PacketAssembled += new EventHandler<PacketAssembledEventArgs>(m_assembler_PacketAssembled);
            m_assembler.FileDownloadStatus += new EventHandler<FileLoadStatusEventArgs>(m_assembler_FileDownloadStatus);
            m_assembler.FileDownloaded += new EventHandler<FileFinishedEventArgs>(m_assembler_FileDownloaded);
            m_inactivityTimer = new SimpleTimer(RunInactivityTimer, TimeSpan.FromSeconds(1), TimeSpan.FromSeconds(1));
        }

        public event EventHandler<FileLoadStatusEventArgs> FileDownloadStatus;
        public event EventHandler<FileFinishedEventArgs> FileDownloaded;
        public event EventHandler<FileLoadStatusEventArgs> FileUploadStatus;
        public event EventHandler<FileUploadFinishedEventArgs> FileUploaded;

        void m_assembler_FileDownloaded(object sender, FileFinishedEventArgs e)
        {
            if (FileDownloaded != null)
            {
                FileDownloaded(this, e);
            }
        }

        void m_assembler_FileDownloadStatus(object sender, FileLoadStatusEventArgs e)
        {
            if (FileDownloadStatus != null)
            {
                FileDownloadStatus(this, e);
            }
        }

        private void OnFileUploadStatus(FileLoadStatusEventArgs e)
        {
            if (FileUploadStatus != null)
            {
                FileUploadStatus(this, e);
            }
        }

        private void OnFileUploaded(FileUploadFinishedEventArgs e)
        {
            if (FileUploaded != null)
            {
                FileUploaded(this, e);
            }
        }

        /// <summary>
        /// State reads Connecting for the duration of the base connect, then Connected on Success
        /// and Disconnected on any other result.
        /// </summary>
        public override ConnectionResult Connect()
        {
            State = ConnectionState.Connecting;
            ConnectionResult result = base.Connect();
            State = (result == ConnectionResult.Success) ? ConnectionState.Connected : ConnectionState.Disconnected;
            return result;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_inactivityTimer.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// While a file or firmware worker is streaming, packets are dropped without error; the
        /// flag is read under the lock, but the send itself happens outside it.
        /// </summary>
        public override void SendPacket(IWritable packet)
        {
            lock (m_firmwareLock)
            {
                if (m_loadingFirmware) { return; }
            }
            base.SendPacket(packet);
        }

        /// <summary>
        /// The request is queued for the Plus unit and flushed before the assembler is told to
        /// receive the file; progress and the finished data arrive through FileDownloadStatus and
        /// FileDownloaded.
        /// </summary>
        public virtual void RequestFileDownload(String Filename)
        {
            QueueMessage(new MsgRequestFileDownload(Filename), ArcUnitNumber.Plus);
            FlushQueue();
            m_assembler.ReceiveFile(this);
        }
        /// <summary>
        /// Only sends the request naming the file and its length; the bytes themselves go out
        /// through SendFile.
        /// </summary>
        public void RequestFileUpload(String Filename, int Length)
        {
            QueueMessage(new MsgRequestFileUpload(Filename, Length), ArcUnitNumber.Plus);
            FlushQueue();
        }
        /// <summary>
        /// Returns at once; RunFirmwareLoad streams the stored buffer on a thread-pool thread, and
        /// results arrive only through FirmwareStatus, raised on that thread.
        /// </summary>
        public void SendFirmware(byte[] buffer)
        {
            m_firmwareFileData = FastArray.CloneBuffer(buffer);
            ThreadPool.QueueUserWorkItem(RunFirmwareLoad);
        }
        /// <summary>
        /// Same pattern as SendFirmware, streamed by RunFileUpload and reported through
        /// FileUploadStatus and FileUploaded.
        /// </summary>
        public void SendFile(byte[] buffer)
        {
            m_FileData = FastArray.CloneBuffer(buffer);
            ThreadPool.QueueUserWorkItem(RunFileUpload);
        }

        /// <summary>
        /// Clears the count whenever something arrived within the last 60 seconds. Otherwise, if
        /// timeouts are enabled, the last send is newer than the last receive and a check is due,
        /// each check increments the count and schedules the next one KeepAliveRate later. With a
        /// 10-second rate, checks at about 60, 70, 80, 90, 100 and 110 seconds of silence make the
        /// sixth exceed the threshold of 5 and force the connection lost.
        /// </summary>
        private void RunInactivityTimer()
        {
            if (DateTime.Now - LastReceive > InactivityTimeout)
            {
                if (InactivityTimeoutEnabled && (LastSend > LastReceive) && (m_nextInactivityDetectionDue <= DateTime.Now))
                {
                    if (++m_inactivityDetectionCount > InactivityDetectionThreshold)
                    {
                        ForceLostConnection("Timeout");
                    }
                    else
                    {
                        m_nextInactivityDetectionDue = DateTime.Now.Add(KeepAliveRate);
                    }
                }
            }
            else
            {
                m_nextInactivityDetectionDue = DateTime.MinValue;
                m_inactivityDetectionCount = 0;
            }
        }
        /// <summary>
        /// Streams the file in reads of up to 1060 bytes written straight to the data processor,
        /// bypassing SendPacket, which is blocked while the flag is set. Progress is bytes read
        /// over file length: a 2500-byte file reports about 0.42, 0.85 and 1.0. An empty file makes
        /// one pass that writes nothing and reports 0/0, which is NaN in double division.
        /// </summary>
        private void RunFileUpload(object state)
        {
            var data = new byte[1060];
            bool runTimeError = false;
            try
            {
                lock (m_firmwareLock)
                {
                    m_loadingFirmware = true;
                }
                using (MemoryStream firmwareFile = new MemoryStream(m_FileData))
                {
                    long fileLength = firmwareFile.Length;
                    int totalRead = 0;
                    do
                    {
                        int read;
                        try
                        {
                            read = firmwareFile.Read(data, 0, 1060);
                            totalRead += read;
                        }
                        catch (IOException)
                        {
                            runTimeError = true;
                            OnFileUploaded(new FileUploadFinishedEventArgs(false));
                            break;
                        }
                        if (State == ConnectionState.Connected)
                        {
                            DataProcessor.Write(data, 0, read);
                            BytesSent += read;
                            LastSend = DateTime.Now;
                            OnFileUploadStatus(new FileLoadStatusEventArgs((double)totalRead / fileLength));
                        }
                        else
                        {
                            runTimeError = true;
                            OnFileUploaded(new FileUploadFinishedEventArgs(false));
                        }

                    } while (totalRead < fileLength);
                }
            }
            catch (IOException)
            {
                OnFileUploaded(new FileUploadFinishedEventArgs(false));
                runTimeError = true;
            }
            finally
            {
                // Clearing the flag in finally lets normal sends resume even if an exception other
                // than IOException escapes the loop.
                lock (m_firmwareLock)
                {
                    m_loadingFirmware = false;
                }
            }
            // Success is reported only after the flag is cleared, so a handler can send packets
            // again at once.
            m_FileData = null;
            if (!runTimeError)
            {
                OnFileUploaded(new FileUploadFinishedEventArgs(true));
            }
        }


        /// <summary>
        /// Same flow as RunFileUpload but with 512-byte reads. A 1300-byte image reports Loading at
        /// 512/1300 ≈ 0.39, 1024/1300 ≈ 0.79 and 1.0, then Complete with progress 1. Read failures
        /// report FileError and a lost connection reports TcpError, each with progress 0.
        /// </summary>
        private void RunFirmwareLoad(object state)
        {
            var data = new byte[1060];
            bool runTimeError = false;
            try
            {
                lock (m_firmwareLock)
                {
                    m_loadingFirmware = true;
                }
                using (MemoryStream firmwareFile = new MemoryStream(m_firmwareFileData))
                {
                    long fileLength = firmwareFile.Length;
                    int totalRead = 0;
                    do
                    {
                        int read;
                        try
                        {
                            read = firmwareFile.Read(data, 0, 512);
                            totalRead += read;
                        }
                        catch (IOException)
                        {
                            runTimeError = true;
                            OnFirmwareStatus(new FirmwareStatusEventArgs(0, FirmwareLoadState.FileError));
                            break;
                        }
                        if (State == ConnectionState.Connected)
                        {
                            DataProcessor.Write(data, 0, read);
                            BytesSent += read;
                            LastSend = DateTime.Now;
                            OnFirmwareStatus(new FirmwareStatusEventArgs((double)totalRead / fileLength, FirmwareLoadState.Loading));
                        }
                        else
                        {
                            runTimeError = true;
                            OnFirmwareStatus(new FirmwareStatusEventArgs(0, FirmwareLoadState.TcpError));
                        }

                    } while (totalRead < fileLength);
                }
            }
            catch (IOException)
            {
                OnFirmwareStatus(new FirmwareStatusEventArgs(0, FirmwareLoadState.FileError));
                runTimeError = true;
            }
            finally
            {
                lock (m_firmwareLock)
                {
                    m_loadingFirmware = false;
                }
            }
            m_firmwareFileData = null;
            if (!runTimeError)
            {
                OnFirmwareStatus(new FirmwareStatusEventArgs(1, FirmwareLoadState.Complete));
            }
        }

        private void OnFirmwareStatus(FirmwareStatusEventArgs e)
        {
            if (FirmwareStatus != null)
            {
                FirmwareStatus(this, e);
            }
        }
        protected void OnFileDownloadStatus(FileLoadStatusEventArgs e)
        {
            if (FileDownloadStatus != null)
            {
                FileDownloadStatus(this, e);
            }
        }
        protected void OnFileDownloaded(byte[] Data)
        {
            if (FileDownloaded != null)
            {
                FileDownloaded(this, new FileFinishedEventArgs(Data));
            }
        }

        /// <summary>
        /// Raw received bytes only feed the assembler; counting and parsing happen in its
        /// PacketAssembled and BadPacketReceived handlers.
        /// </summary>
        protected override void DataProcessor_DataReceived(object sender, ValreVex.Core.IO.DataReceivedEventArgs e)
        {
            if (e == null) { throw new ArgumentNullException("e"); }
            m_assembler.ReadData(e.GetData());
        }

        /// <summary>
        /// Counts the packet and its undecrypted length before any check, so rejected packets also
        /// appear in PacketsReceived and BytesReceived.
        /// </summary>
        void m_assembler_PacketAssembled(object sender, PacketAssembledEventArgs e)
        {
            ++PacketsReceived;
            LastReceive = DateTime.Now;
            byte[] buffer = e.GetBuffer();
            BytesReceived += buffer.Length;

            try
            {
                PacketTcp packet;
                if (m_EncryptEnable)
                {
                    byte[] decrypted;
                    try
                    {
                        // The first two bytes are left out, and the rest is opened with the
                        // token's nonce and the derived key. Any failure, including a buffer
                        // shorter than two bytes, is treated as corrupt data and drops the
                        // connection.
                        byte[] decrypt = new byte[buffer.Length-2];
                        Array.Copy(buffer,2,decrypt,0,decrypt.Length);
                        decrypted = Sodium.SecretBox.Open(decrypt,Token.Nonce, Key);
                    }
                    catch (Exception)
                    {
                        BadBytesReceived += buffer.Length;
                        ++BadPacketsReceived;
                        HandleUnreadableData(buffer);
                        return;
                    }
                    // From here the plaintext replaces the frame, so the packet and the length
                    // passed on exclude the two skipped bytes and the secret-box overhead.
                    buffer = decrypted;
                }
                packet = new PacketTcp(buffer);

                HandleReceivedPacket(packet, buffer.Length);
            }
            catch (UnreadablePacketException ex)
            {
                // An UnreadablePacketException thrown while building or handling the packet counts
                // the whole frame as bad, but reports the exception's data rather than the frame.
                BadBytesReceived += buffer.Length;
                ++BadPacketsReceived;
                HandleUnreadableData(ex.UnreadableData);
            }
        }
        void m_assembler_BadPacketReceived(object sender, PacketAssembledEventArgs e)
        {
            HandleUnreadableData(e.GetBuffer());
        }

        /// <summary>
        /// Every corrupt-data path ends here: the bytes are logged in hex with the host name,
        /// BadPacketReceived is raised, and the connection is forced down.
        /// </summary>
        private void HandleUnreadableData(byte[] data)
        {
            ApplicationLog.WriteEntry(EventLogEntryType.Warning, "Data stream corrupted on: " + HostName + ": " + BitConverter.ToString(data));
            OnBadPacketReceived(new BadPacketEventArgs(data, DateTime.Now));
            ForceLostConnection("Data stream corrupted");
        }
    }

    /// <summary>
    /// Progress is the fraction of the image sent, from 0 to 1; error states carry 0 and Complete
    /// carries 1.
    /// </summary>
    public class FirmwareStatusEventArgs : EventArgs
    {
        public double Progress { get; protected set; }
        public FirmwareLoadState Status { get; protected set; }

        public FirmwareStatusEventArgs(double progress, FirmwareLoadState status)
        {
            Progress = progress;
            Status = status;
        }
    }
}
