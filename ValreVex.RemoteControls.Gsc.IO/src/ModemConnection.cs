using System;
using ValreVex.Core.IO;

namespace ValreVex.RemoteControls.Gsc.IO
{
    /// <summary>
    /// Represents a <see cref="Connection"/> that establishes communications with
    /// a Global Shop Control 4002 over a modem.
    /// </summary>
    public sealed class ModemConnection : Connection<ModemProcessor>
    {
        #region Properties

        /// <summary>
        /// Gets the phone number.
        /// </summary>
        /// <value>The phone number.</value>
        public string PhoneNumber
        {
            // All modem settings live on the processor; these properties only read through to it.
            get { return DataProcessor.PhoneNumber; }
        }

        /// <summary>
        /// Gets the name of the modem.
        /// </summary>
        /// <value>The name of the modem.</value>
        public string ModemName
        {
            get { return DataProcessor.ModemName; }
        }

        /// <summary>
        /// Gets the initialization string.
        /// </summary>
        /// <value>The initialization string.</value>
        public string InitializationString
        {
            get { return DataProcessor.InitializationString; }
        }

        /// <summary>
        /// Gets the baud rate.
        /// </summary>
        /// <value>The baud rate.</value>
        public int BaudRate
        {
            get { return DataProcessor.BaudRate; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ModemConnection"/> class.
        /// </summary>
        /// <param name="modem">The modem.</param>
        /// <param name="initializationString">The initialization string.</param>
        /// <param name="phoneNumber">The phone number.</param>
        public ModemConnection(string modem, string initializationString, string phoneNumber)
        {
            // No null checks here; the values go to the processor as given and the state is left
            // unchanged.
            DataProcessor.ModemName = modem;
            DataProcessor.InitializationString = initializationString;
            DataProcessor.PhoneNumber = phoneNumber;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ModemConnection"/> class.
        /// </summary>
        /// <param name="modem">The modem.</param>
        public ModemConnection(IModem modem)
        {
            // This overload takes over a call already in progress on the modem, so it needs a
            // non-null modem.
            if (modem == null) throw new ArgumentNullException("modem");

            DataProcessor.ModemName = modem.Name;
            DataProcessor.InitializationString = modem.InitializationString;
            // The phone number is never set on this path, so PhoneNumber reads whatever the
            // processor holds.
            DataProcessor.TransferCall(modem);
            // State is set to Connecting right away because the call is handed over rather than
            // dialed.
            State = ConnectionState.Connecting;
        }

        #endregion
    }
}
