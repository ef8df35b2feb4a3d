namespace ValreVex.RemoteControls.Arc16.IO
{
    using System.IO.Ports;
    using ValreVex.Core.IO;

    public class SerialConnection
      : Connection<SerialProcessor>
    {
        /// <summary>
        /// The physical RS-232 port being used.
        /// </summary>
        public string Comport => DataProcessor.Comport;

        /// <summary>
        /// The port's BaudRate.
        /// </summary>
        public int BaudRate => DataProcessor.BaudRate;

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="SerialConnection"/> class.
        /// </summary>
        /// <param name="comport">The comport.</param>
        public SerialConnection(string comport)
          : base()
        {
            // The line settings are fixed at 1200 baud, 8 data bits, one stop bit, no parity and
            // RTS/CTS handshaking. Only the port name varies.
            this.DataProcessor.Comport = comport;

            this.DataProcessor.BaudRate = 1200;
            this.DataProcessor.DataBits = 8;
            this.DataProcessor.StopBits = StopBits.One;
            this.DataProcessor.Parity = Parity.None;
            this.DataProcessor.Handshake = Handshake.RequestToSend;
        }
        #endregion Constructors
    }
}
