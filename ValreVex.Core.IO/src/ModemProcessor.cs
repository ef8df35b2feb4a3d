/*
 * Carries a communications session over a modem, either by dialing out on its own ModemDevice or
 * by taking over an existing modem through TransferCall. Connect suspends the named listener in
 * ModemManager, creates and dials a modem, and on any non-connected result detaches it, disposes
 * it and resumes the listener. Received data is forwarded to OnDataReceived. A Connected to Closed
 * change not caused by Disconnect, DSR loss, or a write I/O error is reported through
 * OnConnectionLost. m_disposeModem records ownership: a dialed modem is disposed, while a
 * transferred one is only hung up.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ROOT.CIMV2.Win32;
using System.Management;
using System.Diagnostics;

namespace ValreVex.Core.IO
{
    public sealed class ModemProcessor : CommunicationsProcessorBase
    {
        #region Member Variables
        /// <summary>
        /// Null until Connect creates a modem or TransferCall supplies one, and reset to null after
        /// a failed Connect.
        /// </summary>
        IModem m_modem = null;

        /// <summary>
        /// Set just before Dial. The next StateChanged clears it, and ModemDevice.Dial raises
        /// Closed to Dialing first.
        /// </summary>
        volatile bool m_modemDialing = false;

        /// <summary>
        /// True for a modem created by Connect, which Dispose then disposes. False for a
        /// transferred modem, which is only hung up.
        /// </summary>
        bool m_disposeModem;
        /// <summary>
        /// Set by Disconnect so that the Connected to Closed change from its own hangup is not
        /// reported as a lost connection. StateChanged clears it.
        /// </summary>
        bool m_disconnectCalled = false;
        #endregion

        #region CommunicationsProcessor Members

        public string PhoneNumber { get; set; }

        public string ModemName { get; set; }

        public string InitializationString { get; set; }

        /// <summary>
        /// Returns 0 unless a call is up. It dereferences m_modem, so ToString checks m_modem
        /// before using it.
        /// </summary>
        public int BaudRate
        {
            get
            {
                if (m_modem.State != ModemDeviceState.Connected)
                {
                    return 0;
                }

                return m_modem.ConnectionSpeed;
            }
        }

        /// <summary>
        /// The modem is not owned here. Both flags are reset before the handlers are attached.
        /// </summary>
        public void TransferCall(IModem modem)
        {
            if (modem == null)
            {
                throw new ArgumentNullException("modem");
            }

            m_disposeModem = false;
            m_disconnectCalled = false;

            m_modem = modem;
            m_modem.StateChanged += new EventHandler<ModemDeviceStateChangedEventArgs>(m_modem_StateChanged);
            m_modem.DataReceived += new EventHandler<DataReceivedEventArgs>(m_modem_DataReceived);
            m_modem.DsrChanged += new EventHandler<ModemDeviceDsrChangedEventArgs>(m_modem_DsrChanged);
        }


        void m_modem_DsrChanged(object sender, ModemDeviceDsrChangedEventArgs e)
        {
            if (e.NewState == false)
            {
                OnConnectionLost();
            }
        }

        public override ConnectionResult Connect()
        {
            // The listener is suspended before a second ModemDevice is created for the same name.
            // The finally block below or Disconnect resumes it.
            ModemManager.Instance.Suspend(this.ModemName);
            m_disposeModem = true;
            m_disconnectCalled = false;

            ConnectionResult result = ConnectionResult.Error;
            // Every exit runs the finally block: both early returns, a thrown exception (result
            // stays Error) and a failed dial. Removing handlers that were never added, as after
            // BadPhoneNumber, is harmless for C# events.
            try
            {
                m_modem = ModemDevice.CreateModem(this.ModemName, this.InitializationString);

                if (m_modem == null)
                {
                    result = ConnectionResult.ModemNotFound;
                    return result;
                }

                if (String.IsNullOrEmpty(this.PhoneNumber))
                {
                    result = ConnectionResult.BadPhoneNumber;
                    return result;
                }

                m_modem.StateChanged += new EventHandler<ModemDeviceStateChangedEventArgs>(m_modem_StateChanged);
                m_modem.DataReceived += new EventHandler<DataReceivedEventArgs>(m_modem_DataReceived);
                m_modem.DsrChanged += new EventHandler<ModemDeviceDsrChangedEventArgs>(m_modem_DsrChanged);

                m_modemDialing = true;
                result = m_modem.Dial(this.PhoneNumber);
            }
            finally
            {
                // Because this shouldn't throw, be really careful that result is being set.
                if (result != ConnectionResult.Connected)
                {
                    if (m_modem != null)
                    {
                        m_modem.StateChanged -= new EventHandler<ModemDeviceStateChangedEventArgs>(m_modem_StateChanged);
                        m_modem.DataReceived -= new EventHandler<DataReceivedEventArgs>(m_modem_DataReceived);
                        m_modem.DsrChanged -= new EventHandler<ModemDeviceDsrChangedEventArgs>(m_modem_DsrChanged);
                        m_modem.Dispose();
                        m_modem = null;
                    }
                    ModemManager.Instance.Resume(this.ModemName);
                }
            }

            return result;
        }

        /// <summary>
        /// For a connected modem, Hangup raises Connected to Closed while m_disconnectCalled is
        /// true, so no loss is reported. The listener is resumed even if Hangup throws or no modem
        /// exists.
        /// </summary>
        public override void Disconnect()
        {
            try
            {
                if (m_modem != null)
                {
                    m_disconnectCalled = true;
                    m_modem.Hangup();
                }
            }
            finally
            {
                ModemManager.Instance.Resume(this.ModemName);
            }
        }

        /// <summary>
        /// Checks the range and then copies it. For example, a 10-byte buffer with offset 8 and
        /// size 3 fails because 8 + 3 &gt; 10. Offset equal to the length fails even with size 0,
        /// so an empty buffer always throws.
        /// </summary>
        public override void Write(byte[] buffer, int offset, int size)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException("buffer");
            }
            if (offset < 0)
            {
                throw new ArgumentOutOfRangeException("offset", "Offset cannot be less than zero");
            }
            if (offset >= buffer.Length)
            {
                throw new ArgumentOutOfRangeException("offset", "Offset cannot by greater than buffer length");
            }
            if (size < 0)
            {
                throw new ArgumentOutOfRangeException("size", "Size cannot be less than zero");
            }
            if (offset + size > buffer.Length)
            {
                throw new ArgumentOutOfRangeException("size", "Size is greater than buffer length");
            }

            byte[] data = new byte[size];
            Buffer.BlockCopy(buffer, offset, data, 0, size);

            Write(data);
        }

        /// <summary>
        /// Only IOException is treated as a lost line. A write timeout or a closed port propagates
        /// to the caller.
        /// </summary>
        public override void Write(byte[] buffer)
        {
            try
            {
                m_modem.Write(buffer);
            }
            // Trying this to see if it can prevent disconnections from happening...
            catch (IOException e)
            {
                Console.WriteLine(e.ToString());
                HandleLostConnection();
            }
        }

        /// <summary>
        /// Disconnect comes first, so the hangup's own state change is suppressed and the loss is
        /// reported once.
        /// </summary>
        private void HandleLostConnection()
        {
            Disconnect();
            OnConnectionLost();
        }

        /// <summary>
        /// An owned modem is disposed, which hangs it up. A transferred one is hung up only and
        /// stays usable by its listener. Handlers are detached in both cases.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_modem != null)
                {
                    if (m_disposeModem)
                    {
                        m_modem.Dispose();
                    }
                    else
                    {
                        m_modem.Hangup();
                    }

                    m_modem.StateChanged -= new EventHandler<ModemDeviceStateChangedEventArgs>(m_modem_StateChanged);
                    m_modem.DataReceived -= new EventHandler<DataReceivedEventArgs>(m_modem_DataReceived);
                    m_modem.DsrChanged -= new EventHandler<ModemDeviceDsrChangedEventArgs>(m_modem_DsrChanged);
                }
            }

            base.Dispose(disposing);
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
            // Shows the speed only when a modem exists; BaudRate gives 0 when the modem is not
            // connected.
            if (m_modem != null)
            {
                return string.Format("{0} at {1}", this.ModemName, this.BaudRate);
            }
            else
            {
                return this.ModemName;
            }
        }

        #endregion


        void m_modem_DataReceived(object sender, DataReceivedEventArgs e)
        {
            OnDataReceived(e.GetData());
        }

        /// <summary>
        /// Reports loss only when Connected goes to Closed and neither Disconnect nor a dial start
        /// is pending. Both flags are then cleared whatever the transition was.
        /// </summary>
        void m_modem_StateChanged(object sender, ModemDeviceStateChangedEventArgs e)
        {
            if (m_disconnectCalled == false
                && m_modemDialing == false
                && e.OldState == ModemDeviceState.Connected && e.NewState == ModemDeviceState.Closed)
            {
                OnConnectionLost();
            }

            m_disconnectCalled = false;
            m_modemDialing = false;
        }


        // Static methods
        public static string[] GetModemNames()
        {
            // When WMI throws ManagementException, the list returned holds the single placeholder
            // entry "<<ERROR>>" instead of real names.
            List<string> modems = new List<string>();

            try
            {
                foreach (POTSModem modem in POTSModem.GetInstances())
                {
                    modems.Add(modem.Name);
                }
            }
            catch (ManagementException)
            {
                modems.Add("<<ERROR>>");
            }

            return modems.ToArray();
        }

        /// <summary>
        /// Returns the first installed modem whose name matches ignoring case with invariant rules,
        /// or null when none matches, including for a null name.
        /// </summary>
        internal static POTSModem FindModem(string name)
        {
            POTSModem modem = null;

            foreach (POTSModem m in POTSModem.GetInstances())
            {
                if (m.Name.Equals(name, StringComparison.InvariantCultureIgnoreCase))
                {
                    modem = m;
                    break;
                }
            }

            return modem;
        }
    }
}
