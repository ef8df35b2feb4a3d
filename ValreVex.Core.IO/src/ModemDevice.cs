/*
 * Drives one serial-port modem through the states Closed, Dialing, Connected and Listening, and
 * reports each change through StateChanged. The constructor sets up the port and hands the same
 * port to a Dialer, which does the dialing and listening work. Serial port events also move the
 * state. Loss of carrier ends a connected call. Carrier that appears while listening marks the
 * call connected and raises CallAnswered. DSR changes raise DsrChanged. Hangup sends the escape
 * sequence and ATH, then closes the port, except that a listening modem is left listening.
 */
using System;
using System.Text;
using System.IO;
using System.IO.Ports;
using System.Diagnostics;
using System.Runtime.Remoting.Messaging;
using ValreVex.Core.ApplicationEvents;
using System.Threading;

namespace ValreVex.Core.IO
{
    /// <summary>
    /// Owns its SafeSerialPort and Dialer, so it must be disposed to release the port and detach
    /// the port event handlers.
    /// </summary>
    internal class ModemDevice : IModem, IDisposable
    {
        #region Statics
        /// <summary>
        /// AT command fragments; SendHangup joins CommandPrefix and HangupCommand into "ATH", and
        /// WriteLine ends it with the "\r" NewLine set in the constructor.
        /// </summary>
        public const string CommandPrefix = "AT";
        public const string ResetCommand = "&F";
        public const string AnswerCommand = "A";
        public const string DialCommand = "DT";
        public const string HangupCommand = "H";
        /// <summary>
        /// Written by SendEscapeSequence with one second of line silence before and after, the
        /// guard time Hayes-style modems need before they return to command mode.
        /// </summary>
        public const string EscapeSequence = "+++";
        public const string AutoAnswer = "S0";

        #endregion

        #region Member Variables
        /// <summary>
        /// Also used by the Dialer. Byte writes go through SafeSerialPort.Write, which holds a lock
        /// and pauses 150 ms per write below 19200 baud.
        /// </summary>
        private SafeSerialPort m_port;
        private Dialer m_dialer;
        /// <summary>
        /// Backing field for State; change it only through the State setter so that StateChanged is
        /// raised.
        /// </summary>
        private ModemDeviceState m_state;
        #endregion

        #region Properties

        /// <summary>
        /// Set from the dialer's BaudRate only when Dial connects; it keeps its last value after
        /// the call closes.
        /// </summary>
        public int ConnectionSpeed { get; private set; }

        public string Name { get; private set; }

        public string Comport { get; private set; }

        public string InitializationString { get; set; }

        /// <summary>
        /// Gets or sets the NumberOfRings.  Not serialized as this is set from the CommunicationServer properties
        /// </summary>
        public int NumberOfRings { get; set; }

        /// <summary>
        /// Defaults to 5 seconds in the constructor; DialTimeout defaults to 2 minutes.
        /// </summary>
        public TimeSpan ResponseTimeout { get; set; }

        public TimeSpan DialTimeout { get; set; }

        /// <summary>
        /// Gets or sets the state.
        /// </summary>
        /// <value>The state.</value>
        public ModemDeviceState State
        {
            get
            {
                return m_state;
            }

            private set
            {
                // Setting the current state again raises nothing, so listeners see only real
                // transitions.
                if (value != m_state)
                {
                    ModemDeviceState oldState = m_state;
                    m_state = value;

                    // Raised synchronously after the field is updated, on whatever thread made the
                    // change; that thread may be the serial port event thread inside a port
                    // handler.
                    this.OnStateChanged(oldState, value);
                }
            }
        }


        #endregion

        #region Events

        // When connection state changes
        public event EventHandler<ModemDeviceStateChangedEventArgs> StateChanged;

        // When data has been received
        public event EventHandler<DataReceivedEventArgs> DataReceived;

        // When a call has been answered
        public event EventHandler CallAnswered;

        // When a call has been missed
        public event EventHandler CallMissed;

        // When DSR has changed
        public event EventHandler<ModemDeviceDsrChangedEventArgs> DsrChanged;

        #endregion

        #region Event Callers
        /// <summary>
        /// Raises the <see cref="E:StateChanged"/> event.
        /// </summary>
        protected void OnStateChanged(ModemDeviceState oldState, ModemDeviceState newState)
        {
            if (StateChanged != null)
            {
                StateChanged(this, new ModemDeviceStateChangedEventArgs(oldState, newState));
            }
        }

        /// <summary>
        /// Raises the <see cref="E:DataReceived"/> event.
        /// </summary>
        /// <param name="data">The data.</param>
        protected void OnDataReceived(byte[] data)
        {
            if (DataReceived != null)
            {
                DataReceived(this, new DataReceivedEventArgs(data));
            }
        }

        /// <summary>
        /// WaitCallback adapter so that ThreadPool.QueueUserWorkItem can raise CallAnswered off the
        /// serial event thread; the state argument is ignored.
        /// </summary>
        private void OnCallAnswered(object state)
        {
            this.OnCallAnswered();
        }
        /// <summary>
        /// Raises the <see cref="E:CallAnswered"/> event.
        /// </summary>
        protected void OnCallAnswered()
        {
            if (CallAnswered != null)
            {
                CallAnswered(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// WaitCallback adapters for the two DSR levels, because the pool callback cannot carry the
        /// bool directly.
        /// </summary>
        protected void OnDsrChangedOn(object newState)
        {
            OnDsrChanged(true);
        }

        protected void OnDsrChangedOff(object newState)
        {
            OnDsrChanged(false);
        }

        protected void OnDsrChanged(bool newState)
        {
            if (DsrChanged != null)
            {
                DsrChanged(this, new ModemDeviceDsrChangedEventArgs(newState));
            }
        }

        /// <summary>
        /// Raises the <see cref="E:CallMissed"/> event.
        /// </summary>
        protected void OnCallMissed()
        {
            if (CallMissed != null)
            {
                CallMissed(this, EventArgs.Empty);
            }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Creates the port as 8 data bits, no parity, one stop bit, with hardware handshaking. It
        /// does not open the port.
        /// </summary>
        public ModemDevice(string name, string comport, string initializationString, int portSpeed)
        {
            ResponseTimeout = TimeSpan.FromSeconds(5.0);
            DialTimeout = TimeSpan.FromMinutes(2.0);
            NumberOfRings = 1;
            Name = name;
            Comport = comport;
            this.InitializationString = initializationString;

            // Clamps the speed. A value of 0 or less becomes 115200 and is then capped to 57600.
            // 9600 stays 9600, and 115200 becomes 57600, so the speed never exceeds 57600.
            if (portSpeed <= 0)
            {
                portSpeed = 115200;
            }

            if (portSpeed > 57600)
            {
                portSpeed = 57600;
            }

            m_port = new SafeSerialPort(comport, portSpeed, Parity.None, 8, StopBits.One);
            // RTS/CTS flow control. DTR starts disabled, and SendEscapeSequence drops it again
            // when a call is hung up.
            m_port.Handshake = Handshake.RequestToSend;
            m_port.DtrEnable = false;
            // A write blocked for 5000 ms throws TimeoutException; SendHangup swallows it, and
            // SafeSerialPort rethrows it after a 10 ms pause.
            m_port.WriteTimeout = 5000;
            m_port.NewLine = "\r";

            // These handlers are removed again in Dispose(true).
            m_port.DataReceived += new SerialDataReceivedEventHandler(m_port_DataReceived);
            m_port.PinChanged += new SerialPinChangedEventHandler(m_port_PinChanged);
            m_port.ErrorReceived += new SerialErrorReceivedEventHandler(m_port_ErrorReceived);

            m_dialer = new Dialer(this, m_port);
        }

        /// <summary>
        /// Builds the device from WMI modem data: the modem name, the port it is attached to, and
        /// its maximum serial rate, which the main constructor then clamps.
        /// </summary>
        private ModemDevice(ROOT.CIMV2.Win32.POTSModem info, string initializationString)
            : this(info.Name, info.AttachedTo, initializationString, (int)info.MaxBaudRateToSerialPort)
        {

        }

        #endregion

        #region Public Methods
        /// <summary>
        /// Returns null when no installed modem matches the name. The WMI object is disposed by the
        /// using block after its values have been copied into the new device.
        /// </summary>
        public static ModemDevice CreateModem(string name, string initializationString)
        {
            ModemDevice modem = null;

            using (ROOT.CIMV2.Win32.POTSModem info = ModemProcessor.FindModem(name))
            {
                if (info != null)
                {
                    modem = new ModemDevice(info, initializationString);
                }
            }

            return modem;
        }

        /// <summary>
        /// Dials the specified phone number.
        /// </summary>
        /// <param name="phoneNumber">The phone number.</param>
        /// <returns></returns>
        public ConnectionResult Dial(string phoneNumber)
        {
            // Dialing is allowed only from Closed. A listening, dialing or connected modem throws.
            if (this.State != ModemDeviceState.Closed)
            {
                throw new InvalidOperationException("Port is already open");
            }

            // Setting Dialing before the dial raises Closed to Dialing. ModemProcessor relies on
            // that first event to clear its dialing flag.
            this.State = ModemDeviceState.Dialing;
            ConnectionResult result = m_dialer.Dial(phoneNumber);

            // Added delay after dialing because sometimes you have to wait a little bit.
            Thread.Sleep(1000);

            // The dial result is returned unchanged. Only Connected moves the device to Connected
            // and records the negotiated speed.
            if (result == ConnectionResult.Connected)
            {
                this.State = ModemDeviceState.Connected;
                this.ConnectionSpeed = m_dialer.BaudRate;

                return result;
            }
            else
            {
                // On any other result the device goes back to Closed, so Dial or StartListening
                // can be called again, and the port is closed if the dialer left it open.
                this.State = ModemDeviceState.Closed;
                this.Hangup();

                if (m_port.IsOpen)
                {
                    m_port.Close();
                }
            }

            return
                result;
        }

        /// <summary>
        /// Calling this again while already listening does nothing. A dialing or connected modem
        /// throws.
        /// </summary>
        public void StartListening()
        {
            if (this.State == ModemDeviceState.Listening)
            {
                return;
            }

            if (this.State != ModemDeviceState.Closed)
            {
                throw new InvalidOperationException("Port is already open");
            }
            ConnectionResult connectionResult = m_dialer.StartListening();

            // If listening initialization is not successful, log the reason for the problem       
            if (connectionResult != ConnectionResult.Connected)
            { // Log the issue in case there is a configuration error on the modem 
                // DSR held means the modem is present and ready, so a failed listen setup is
                // logged only then, where a configuration problem is likely.
                if (m_port.DsrHolding == true)
                    ApplicationLog.WriteFormattedEntry(EventLogEntryType.Warning, "StartListening: " + connectionResult.ToString());
            }

            // The state becomes Listening even when the dialer did not report success.
            this.State = ModemDeviceState.Listening;
        }

        /// <summary>
        /// Does nothing unless the modem is listening, so it can be called freely before
        /// StartListening.
        /// </summary>
        public void StopListening()
        {
            if (this.State == ModemDeviceState.Listening)
            {
                m_dialer.StopListening();
                this.State = ModemDeviceState.Closed;
            }
        }

        /// <summary>
        /// Forwards to the dialer whatever the current state is.
        /// </summary>
        public void Cancel()
        {
            m_dialer.Cancel();
        }

        /// <summary>
        /// Hangs up the modem
        /// </summary>
        public void Hangup()
        {
            // From Closed, nothing happens. From Listening, the state drops to Closed and back, so
            // subscribers see two StateChanged events while the port is left as it is. From
            // Dialing or Connected, the line is hung up and the port closed.
            ModemDeviceState oldState = this.State;
            this.State = ModemDeviceState.Closed;

            switch (oldState)
            {
                case ModemDeviceState.Listening:
                    this.State = ModemDeviceState.Listening;
                    break;
                case ModemDeviceState.Dialing:
                case ModemDeviceState.Connected:
                    // Only a dial that is still in progress is cancelled before the hangup
                    // commands go out.
                    if (oldState == ModemDeviceState.Dialing && m_dialer.Busy)
                    {
                        m_dialer.Cancel();
                    }

                    // Runs before the port is closed because it writes to the port. On an already
                    // closed port the resulting InvalidOperationException is swallowed inside.
                    SendHangup();

                    if (m_port.IsOpen)
                    {
                        m_port.Close();
                    }

                    break;
            }
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Swallows timeout, closed-port and I/O errors so that Hangup always goes on to close the
        /// port.
        /// </summary>
        private void SendHangup()
        {
            try
            {
                SendEscapeSequence();
                this.WriteLine(ModemDevice.CommandPrefix + ModemDevice.HangupCommand);
            }
            catch (TimeoutException)
            {
                // DO nothing
            }
            catch (InvalidOperationException)
            {
                // DO nothing
            }
            catch (IOException)
            {
                // DO nothing
            }
        }

        /// <summary>
        /// Blocks for at least 7 seconds: 1 s silence, "+++", another 1 s, then a 5 s wait after
        /// DTR is dropped. The ATH written next by SendHangup therefore follows that pause.
        /// </summary>
        internal void SendEscapeSequence()
        {
            Thread.Sleep(1000);
            m_port.Write(ModemDevice.EscapeSequence);
            Thread.Sleep(1000);
            // Discards whatever the modem sent back so far.
            m_port.ReadExisting();
            m_port.DtrEnable = false;
            Thread.Sleep(5000);
        }
        #endregion

        #region IModem Members

        /// <summary>
        /// Writes the specified data.
        /// </summary>
        /// <param name="source">The source.</param>
        public void Write(IWritable source)
        {
            // Every byte overload ends in m_port.Write(buffer, offset, count), which is
            // SafeSerialPort's locked write.
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            this.Write(source.GetBytes());
        }

        /// <summary>
        /// Writes the specified data.
        /// </summary>
        /// <param name="buffer">The buffer.</param>
        public void Write(byte[] buffer)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException("buffer");
            }

            this.Write(buffer, 0, buffer.Length);
        }

        /// <summary>
        /// Writes the specified data.
        /// </summary>
        /// <param name="buffer">The buffer.</param>
        /// <param name="offset">The offset.</param>
        /// <param name="count">The count.</param>
        public void Write(byte[] buffer, int offset, int count)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException("buffer");
            }

            // Offset and count are not checked here; SerialPort.Write throws for a range outside
            // the buffer.
            m_port.Write(buffer, offset, count);

        }

        /// <summary>
        /// Writes the specified buffer.
        /// </summary>
        /// <param name="buffer">The buffer.</param>
        /// <param name="offset">The offset.</param>
        /// <param name="count">The count.</param>
        public void Write(char[] buffer, int offset, int count)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException("buffer");
            }

            m_port.Write(buffer, offset, count);
        }

        /// <summary>
        /// Writes the specified text.
        /// </summary>
        /// <param name="text">The text.</param>
        public void Write(string text)
        {
            // The string is encoded with the port's Encoding, which is ASCII for SerialPort unless
            // changed.
            m_port.Write(text);
        }

        /// <summary>
        /// Writes the line.
        /// </summary>
        /// <param name="text">The text.</param>
        public void WriteLine(string text)
        {
            // Appends the port's NewLine, "\r", which ends an AT command.
            m_port.WriteLine(text);
        }

        #endregion

        #region System.Object Members

        /// <summary>
        /// Returns a <see cref="T:System.String"></see> that represents the current <see cref="T:System.Object"></see>.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.String"></see> that represents the current <see cref="T:System.Object"></see>.
        /// </returns>
        public override string ToString()
        {
            return Name;
        }

        #endregion

        #region Event Handlers for port events
        /// <summary>
        /// Runs on the serial port's event thread. Bytes are read only while Connected, so modem
        /// responses during dialing or listening are left unread here.
        /// </summary>
        private void m_port_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            try
            {
                if (this.State == ModemDeviceState.Connected)
                {
                    // Sizes the read from the bytes available now. Bytes that arrive later raise
                    // another event. If nothing is waiting, an empty array is delivered.
                    byte[] data = new byte[m_port.BytesToRead];
                    m_port.Read(data, 0, data.Length);
                    this.OnDataReceived(data);
                }
            }
            catch (TimeoutException)
            {
                // This is ok, there was a timeout reading serial port
            }
            catch (InvalidOperationException)
            {
                // Port must not have been open
            }
        }

        /// <summary>
        /// Carrier changes are acted on only while DSR is held. Carrier loss during a call closes
        /// it. Carrier gain while listening becomes an answered call.
        /// </summary>
        private void m_port_PinChanged(object sender, SerialPinChangedEventArgs e)
        {
            if (e.EventType == SerialPinChange.CDChanged && m_port.DsrHolding)
            {
                // CD has changed to OFF and DSR is ON
                if (this.State == ModemDeviceState.Connected && !m_port.CDHolding)
                {
                    this.State = ModemDeviceState.Closed;

                    if (m_port.IsOpen)
                    {
                        m_port.Close();
                    }
                }
                // CD has changed to ON when listening
                else if (this.State == ModemDeviceState.Listening && m_port.CDHolding)
                {
                    // One-second check against a brief carrier pulse. It blocks the serial event
                    // thread, and the call is accepted only if the port is still open and carrier
                    // is still present.
                    Thread.Sleep(1000);
                    if (m_port.IsOpen && m_port.CDHolding)
                    {
                        this.State = ModemDeviceState.Connected;
                        // StateChanged has already been raised synchronously on this thread;
                        // CallAnswered is queued so its handlers do not hold up port events.
                        ThreadPool.QueueUserWorkItem(new WaitCallback(this.OnCallAnswered));
                    }
                }
            }

            // DSR changes are reported only while Listening or Connected. Reading DsrHolding on a
            // closed port throws InvalidOperationException, which is caught below.
            if (e.EventType == SerialPinChange.DsrChanged)
            {
                lock (m_port) //sometimes the port class seems to lock 
                {
                    // DSR has changed
                    try
                    {
                        if (this.State == ModemDeviceState.Listening || this.State == ModemDeviceState.Connected)
                        {

                            if (m_port.DsrHolding)
                            {
                                ThreadPool.QueueUserWorkItem(new WaitCallback(this.OnDsrChangedOn));
                            }
                            else
                            {
                                ThreadPool.QueueUserWorkItem(new WaitCallback(this.OnDsrChangedOff));
                            }
                        }
                    }
                    catch (InvalidOperationException)
                    {
                        // Port not open
                    }
                }
            }
        }

        /// <summary>
        /// Any serial error reported during a call ends it the same way loss of carrier does. In
        /// other states it is ignored.
        /// </summary>
        private void m_port_ErrorReceived(object sender, SerialErrorReceivedEventArgs e)
        {
            if (this.State == ModemDeviceState.Connected)
            {
                this.State = ModemDeviceState.Closed;

                if (m_port.IsOpen)
                {
                    m_port.Close();
                }
            }
        }
        #endregion

        #region IDisposable Members
        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Hangs up first while the port is still usable, then detaches the handlers before
        /// disposing the port so that no port event reaches a disposed device.
        /// </summary>
        protected void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.Hangup();

                m_port.DataReceived -= new SerialDataReceivedEventHandler(m_port_DataReceived);
                m_port.PinChanged -= new SerialPinChangedEventHandler(m_port_PinChanged);
                m_port.ErrorReceived -= new SerialErrorReceivedEventHandler(m_port_ErrorReceived);
                m_port.Dispose();
            }
        }

        ~ModemDevice()
        {
            Dispose(false);
        }

        #endregion
    }
}
