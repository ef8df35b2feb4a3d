namespace ValreVex.RemoteControls.Arc16.IO
{
    using System;
    using ValreVex.Core.IO;

    public sealed class ModemConnection
      : Connection<ModemProcessor>
    {
        public string PhoneNumber => DataProcessor.PhoneNumber;

        public string ModemName => DataProcessor.ModemName;

        public string ModemInitializationString => DataProcessor.InitializationString;

        /// <summary>
        /// Gets the modem signal speed.
        /// </summary>
        public int BaudRate => DataProcessor.BaudRate;

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="ModemConnection"/> class.
        /// </summary>
        public ModemConnection(string modem, string initializationString, string phoneNumber)
        {
            // Only stores the dial settings on the processor. State is left at its default.
            DataProcessor.ModemName = modem;
            DataProcessor.InitializationString = initializationString;
            DataProcessor.PhoneNumber = phoneNumber;
        }

        /// <summary>
        /// Creates a new instance of the <see cref="ModemConnection"/> class
        /// bootstrapped using an already initalized <see cref="IModem"/>.
        /// </summary>
        /// <param name="modem">The modem to use.</param>
        public ModemConnection(IModem modem)
            : base()
        {
            if (modem == null)
            {
                throw new ArgumentNullException(nameof(modem));
            }

            // Takes over a call already open on the given modem, so State is set to Connected
            // here. PhoneNumber is never set by this constructor.
            DataProcessor.TransferCall(modem);
            DataProcessor.ModemName = modem.Name;
            DataProcessor.InitializationString = modem.InitializationString;
            State = ConnectionState.Connected;
        }
        #endregion Constructors
    }
}
