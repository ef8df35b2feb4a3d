using System;
using System.IO;
using System.IO.Ports;
using System.Threading;

namespace ValreVex.Core.IO
{
    /// <summary>
    /// Moves bytes over a serial port. Received chunks are handed on as they arrive; the framing
    /// is left to the connection's packet assembler.
    /// </summary>
    public class SerialProcessor : CommunicationsProcessorBase
    {
        private readonly object m_sync = new object();
        private SafeSerialPort m_port;
        private volatile bool m_disconnecting;

        public SerialProcessor()
        {
            BaudRate = 9600;
            DataBits = 8;
            StopBits = StopBits.One;
            Parity = Parity.None;
            Handshake = Handshake.None;
        }

        public string Comport { get; set; }

        public int BaudRate { get; set; }

        public int DataBits { get; set; }

        public StopBits StopBits { get; set; }

        public Parity Parity { get; set; }

        public Handshake Handshake { get; set; }

        public bool DtrEnable { get; set; }

        public bool RtsEnable { get; set; }

        /// <summary>
        /// Gets or sets whether a carrier (CD) drop counts as a lost connection.
        /// </summary>
        public bool UseCarrierDetect { get; set; }

        /// <summary>
        /// Gets or sets the milliseconds to wait after opening the port (and raising DTR/RTS)
        /// before the connection is reported, so the unit on the line is ready to talk.
        /// </summary>
        public int Delay { get; set; }

        public override ConnectionResult Connect()
        {
            if (String.IsNullOrEmpty(Comport))
            {
                return ConnectionResult.PortNotFound;
            }

            SafeSerialPort port;
            lock (m_sync)
            {
                if (m_port != null)
                {
                    return ConnectionResult.PortAlreadyOpen;
                }

                port = new SafeSerialPort(Comport, BaudRate, Parity, DataBits, StopBits);
                port.Handshake = Handshake;
                port.DtrEnable = DtrEnable;
                port.RtsEnable = RtsEnable;
                port.WriteTimeout = 5000;

                ConnectionResult result = port.TryOpen();
                if (result != ConnectionResult.Connected)
                {
                    port.Dispose();
                    return result;
                }

                m_disconnecting = false;
                m_port = port;
                port.DataReceived += Port_DataReceived;
                port.PinChanged += Port_PinChanged;
            }

            if (Delay > 0)
            {
                Thread.Sleep(Delay);
            }

            return ConnectionResult.Connected;
        }

        private void Port_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            SafeSerialPort port = (SafeSerialPort)sender;
            try
            {
                int count = port.BytesToRead;
                if (count > 0)
                {
                    byte[] data = new byte[count];
                    int read = port.Read(data, 0, count);
                    if (read < count)
                    {
                        Array.Resize(ref data, read);
                    }
                    OnDataReceived(data);
                }
            }
            catch (TimeoutException) { }
            catch (InvalidOperationException) { }
            catch (IOException)
            {
                HandleLostConnection(port);
            }
        }

        private void Port_PinChanged(object sender, SerialPinChangedEventArgs e)
        {
            SafeSerialPort port = (SafeSerialPort)sender;
            try
            {
                if (UseCarrierDetect && e.EventType == SerialPinChange.CDChanged && !port.CDHolding)
                {
                    HandleLostConnection(port);
                }
            }
            catch (InvalidOperationException) { }
        }

        private void HandleLostConnection(SafeSerialPort port)
        {
            if (!m_disconnecting && ReferenceEquals(port, m_port))
            {
                ClosePort();
                OnConnectionLost();
            }
        }

        public override void Disconnect()
        {
            m_disconnecting = true;
            ClosePort();
        }

        private void ClosePort()
        {
            lock (m_sync)
            {
                if (m_port != null)
                {
                    m_port.DataReceived -= Port_DataReceived;
                    m_port.PinChanged -= Port_PinChanged;
                    if (m_port.IsOpen)
                    {
                        m_port.Close();
                    }
                    m_port.Dispose();
                    m_port = null;
                }
            }
        }

        public override void Write(byte[] buffer, int offset, int size)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException("buffer");
            }

            SafeSerialPort port = m_port;
            if (port == null)
            {
                throw new InvalidOperationException("Not connected.");
            }
            port.Write(buffer, offset, size);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Disconnect();
            }
            base.Dispose(disposing);
        }

        public override string ToString()
        {
            return string.Format("{0} at {1}", Comport, BaudRate);
        }
    }
}
