using System;
using System.Text;
using System.Threading;
using ValreVex.Core;
using ValreVex.Core.IO;
using ValreVex.RemoteControls.ArcPlus.Protocol.Packets;


namespace ValreVex.RemoteControls.ArcPlus.IO
{
    /// <summary>
    /// Represents a connection to an ARC+ unit using a modem connection.
    /// </summary>
    public sealed class ModemConnection : Connection<ModemProcessor, PacketSerial>
    {
        /// <summary>
        /// The amount of time to inactivate if there is no communications established.
        /// </summary>
        private static readonly TimeSpan InactivityTimeout = TimeSpan.FromSeconds(60);

        /// <summary>
        /// The number of seconds to pause when dialing.
        /// </summary>
        private const int PauseLength = 2;

        /// <summary>
        /// The data mode command.
        /// </summary>
        public const string DataModeCommand = "020";

        private SerialPacketAssembler m_assembler;
        private SimpleTimer m_inactivityTimer;

        #region Properties

        /// <summary>
        /// Gets the name of the modem being communicated with.
        /// </summary>
        public string ModemName
        {
            get { return DataProcessor.ModemName; }
        }

        /// <summary>
        /// Gets the initialization string for the modem being communicated with.
        /// </summary>
        public string InitializationString
        {
            get { return DataProcessor.InitializationString; }
        }

        /// <summary>
        /// Gets the phone number or dialing string for the modem being communicated with.
        /// </summary>
        public string PhoneNumber
        {
            get { return DataProcessor.PhoneNumber; }
        }

        /// <summary>
        /// Gets the number of seconds to pause when dialing.
        /// </summary>
        public int DialingPause { get; private set; }
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="ModemConnection"/> class.
        /// </summary>
        /// <param name="modemName">The name of the modem being communicated with.</param>
        /// <param name="initializationString">The initialization string of the modem being communicated with.</param>
        /// <param name="phoneNumber">The phone number to call in order to communicate with a remote ARC+ unit.</param>
        /// <param name="dialingPause">The number seconds to pause when dialing.</param>
        public ModemConnection(string modemName, string initializationString, string phoneNumber, int dialingPause)
        {
            // The stored pause is the raw value in seconds. PhoneNumber holds the expanded dialing
            // string built from it.
            DialingPause = dialingPause;
            DataProcessor.ModemName = modemName;
            DataProcessor.InitializationString = initializationString;
            DataProcessor.PhoneNumber = BuildDialingString(phoneNumber, dialingPause);

            // Initialize must run after DataProcessor is configured. It also disables the
            // inactivity timeout until the first packet arrives.
            Initialize();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ModemConnection"/> class.
        /// </summary>
        /// <param name="modem">The existing connected <see cref="IModem"/> to communicate through.</param>
        public ModemConnection(IModem modem)
        {
            if (modem == null)
                throw new ArgumentNullException("modem");
            DataProcessor.ModemName = modem.Name;
            DataProcessor.InitializationString = modem.InitializationString;
            DataProcessor.TransferCall(modem);
            // TransferCall takes over a call that is already established, so no dialing happens
            // and the state is set to Connected directly.
            State = ConnectionState.Connected;

            Initialize();
        }

        private static string BuildDialingString(string phoneNumber, int dialingPause)
        {
            var sb = new StringBuilder(phoneNumber);
            if (dialingPause > 0)
            {
                // Each comma adds one PauseLength (2 s) wait, so the count is rounded up. For
                // example, a 5 s pause gives Ceiling(2.5) = 3 commas, and the string becomes
                // "555,,,020". With no pause, the number is returned unchanged, with no data mode
                // command.
                int total = (int)Math.Ceiling(dialingPause / (double)PauseLength);
                for (int i = 0; i < total; i++)
                {
                    sb.Append(",");
                }
                sb.Append(DataModeCommand);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Handles the data received from the modem.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="ValreVex.Core.IO.DataReceivedEventArgs"/>.</param>
        /// <exception cref="ArgumentNullException">Thrown if <paramref name="e"/> is null.</exception>
        protected override void DataProcessor_DataReceived(object sender, DataReceivedEventArgs e)
        {
            if (e == null)
                throw new ArgumentNullException("e");

            // Raw bytes are fed to the assembler. Whole packets come back through PacketAssembled
            // or BadPacketReceived, possibly on this same thread.
            m_assembler.ReadData(e.GetData());
        }

        #region Private methods

        private void m_assembler_PacketAssembled(object sender, PacketAssembledEventArgs e)
        {
            byte[] buffer = e.GetBuffer();

            try
            {
                // PacketSerial throws UnreadablePacketException for a framed but invalid buffer.
                // The statistics and LastReceive are updated only after parsing succeeds.
                var packet = new PacketSerial(buffer);
                BytesReceived += buffer.Length;
                PacketsReceived++;
                LastReceive = DateTime.Now;
                // The first valid packet turns the inactivity timeout on. Until then a silent link
                // is never dropped.
                InactivityTimeoutEnabled = true;

                // The ack must be marked before PacketReceived is raised, so handlers see the
                // queue already updated.
                MarkMessageAsAcked(packet);
                OnPacketReceived(new PacketEventArgs<Packet>(packet, buffer.Length, DateTime.Now));
            }
            catch (UnreadablePacketException)
            {
                BadBytesReceived += buffer.Length;
                BadPacketsReceived++;
                OnBadPacketReceived(new BadPacketEventArgs(buffer, DateTime.Now));
            }
        }

        private void m_assembler_BadPacketReceived(object sender, PacketAssembledEventArgs e)
        {
            // Frames the assembler rejects go straight to the event. They are not counted in the
            // bad byte or packet statistics.
            OnBadPacketReceived(new BadPacketEventArgs(e.GetBuffer(), DateTime.Now));
        }

        private void Initialize()
        {
            m_assembler = new SerialPacketAssembler();
            m_assembler.BadPacketReceived += m_assembler_BadPacketReceived;
            m_assembler.PacketAssembled += m_assembler_PacketAssembled;

            // This overrides the base default of true. A dial-up link must receive once before it
            // can time out.
            InactivityTimeoutEnabled = false;
            m_inactivityTimer = new SimpleTimer(RunInactivityTimer, TimeSpan.FromSeconds(1), TimeSpan.FromSeconds(1));
        }

        #endregion

        /// <summary>
        /// Frees resources used by the <see cref="ModemConnection"/>.
        /// </summary>
        /// <param name="disposing">Indicates if managed resources should be disposed.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_inactivityTimer.Dispose();
            }
            base.Dispose(disposing);
        }

        private void RunInactivityTimer()
        {
            // All three conditions are required. Silence past 60 s only drops the link when the
            // timeout is enabled and something was sent after the last receive, meaning a reply is
            // pending. A link idle in both directions is kept.
            if (DateTime.Now - LastReceive > InactivityTimeout && InactivityTimeoutEnabled && LastSend > LastReceive)
            {
                ForceLostConnection("Timeout");
                return;
            }
        }
    }
}
