using System;
using System.IO.Ports;
using System.ComponentModel;
using System.Threading;
using System.IO;

namespace ValreVex.Core.IO
{
    /// <summary>
    /// A SerialPort with guarded close and dispose and a serialised byte write. Its methods hide
    /// rather than override the base ones, so calls made through a SerialPort reference reach the
    /// base versions.
    /// </summary>
    public class SafeSerialPort : SerialPort
    {
        #region Constructors
        object myLock = new object();

        public SafeSerialPort()
            : base()
        {
        }

        public SafeSerialPort(IContainer container)
            : base(container)
        {
        }

        public SafeSerialPort(string portName)
            : base(portName)
        {
        }

        public SafeSerialPort(string portName, int baudRate)
            : base(portName, baudRate)
        {
        }

        public SafeSerialPort(string portName, int baudRate, Parity parity)
            : base(portName, baudRate, parity)
        {
        }

        public SafeSerialPort(string portName, int baudRate, Parity parity, int dataBits)
            : base(portName, baudRate, parity, dataBits)
        {
        }

        public SafeSerialPort(string portName, int baudRate, Parity parity, int dataBits, StopBits stopBits)
            : base(portName, baudRate, parity, dataBits, stopBits)
        {
        }
        #endregion

        #region overridden methods
        /// <summary>
        /// Opens a new serial port connection.
        /// </summary>
        public new void Open()
        {
            base.Open();
            // The base stream's finalizer is suppressed after opening, so it does not run on the
            // finalizer thread; Dispose re-registers it.
            GC.SuppressFinalize(this.BaseStream);
        }

        internal ConnectionResult TryOpen()
        {
            ConnectionResult result = ConnectionResult.Connected;

            try
            {
                this.Open();
            }
            catch (InvalidOperationException)
            {
                result = ConnectionResult.PortAlreadyOpen;
            }
            catch (ArgumentOutOfRangeException)
            {
                result = ConnectionResult.PortNotFound;
            }
            catch (ArgumentException)
            {
                result = ConnectionResult.PortNotFound;
            }
            catch (IOException)
            {
                result = ConnectionResult.Error;
            }
            catch (UnauthorizedAccessException)
            {
                result = ConnectionResult.PortAlreadyOpen;
            }

            return result;
        }

        /// <summary>
        /// Tries the close.
        /// </summary>
        public new void Close()
        {
            try
            {
                // Errors from closing the stream are swallowed, including when the port was never
                // opened.
                BaseStream.Close();
            }
            catch { }

            base.Close();
        }

        /// <summary>
        /// Releases all resources used by the <see cref="T:System.IO.Ports.SerialPort"/>.
        /// </summary>
        public new void Dispose()
        {
            this.Dispose(true);
        }

        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="T:System.IO.Ports.SerialPort"/> and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // Each step is guarded separately so one failure does not skip the rest or the base
            // dispose.
            try
            {
                BaseStream.Close();
            }
            catch { }

            try
            {
                BaseStream.Dispose();
            }
            catch { }

            try
            {
                GC.ReRegisterForFinalize(this.BaseStream);
            }
            catch { }

            base.Dispose(disposing);
        }
        #endregion


        public void Write(byte[] buffer)
        {
            Write(buffer, 0, buffer.Length);
        }

        public new void Write(byte[] buffer, int offset, int size)
        {
            // Byte writes are serialised on myLock. Below 19200 baud each write is followed by a
            // 150 ms pause while the lock is held. A write timeout is rethrown after a 10 ms
            // pause, so the caller sees the failure.
            lock (myLock)
            {
                // Fix for double lock
                try
                {
                    base.Write(buffer, offset, size);

                    // Slow COM ports
                    if (BaudRate < 19200)
                    {
                        System.Threading.Thread.Sleep(150);
                    }
                }
                catch (TimeoutException)
                { // Short pause for direct serial control, then the timeout reaches the caller
                    System.Threading.Thread.Sleep(10);
                    throw;
                }
            }
        }
    }
}
