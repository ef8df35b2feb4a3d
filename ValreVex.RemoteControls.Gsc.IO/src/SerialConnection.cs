using System.IO.Ports;
using ValreVex.Core.IO;

namespace ValreVex.RemoteControls.Gsc.IO
{
    /// <summary>
    /// Represents a <see cref="Connection"/> that establishes communications with
    /// a Global Shop Control 4002 over a serial port.
    /// </summary>
    public sealed class SerialConnection : Connection<SerialProcessor>
    {
        #region Properties

        /// <summary>
        /// Gets the comport used to communicate with the GSC.
        /// </summary>
        /// <value>The serial port.</value>
        public string Comport
        {
            // Read through to the processor; it is set only in the constructor.
            get { return DataProcessor.Comport; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SerialConnection"/> class.
        /// </summary>
        /// <param name="comport">The comport.</param>
        public SerialConnection(string comport)
        {
            DataProcessor.Comport = comport;
            // Fixed line settings: 19200 baud, 8 data bits, no parity, 1 stop bit, no flow
            // control. DTR, RTS and carrier detect are turned on.
            DataProcessor.BaudRate = 19200;
            DataProcessor.Parity = Parity.None;
            DataProcessor.DataBits = 8;
            DataProcessor.StopBits = StopBits.One;
            DataProcessor.Handshake = Handshake.None;
            DataProcessor.UseCarrierDetect = true;
            DataProcessor.DtrEnable = true;
            DataProcessor.RtsEnable = true;
            // The Delay unit and its effect are defined by SerialProcessor.
            DataProcessor.Delay = 1500;
        }

        #endregion
    }
}
