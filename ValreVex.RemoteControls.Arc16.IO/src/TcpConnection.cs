namespace ValreVex.RemoteControls.Arc16.IO
{
    using ValreVex.Core.IO;

    public class TcpConnection
      : Connection<TcpProcessor>
    {
        public string HostName => DataProcessor.HostName;

        public int Port => DataProcessor.Port;

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="TcpConnection"/> class.
        /// </summary>
        /// <param name="hostName">Name of the host.</param>
        /// <param name="port">The port.</param>
        public TcpConnection(string hostName, int port)
          : base()
        {
            // Stores the endpoint on the processor without validating the host name or port.
            this.DataProcessor.HostName = hostName;
            this.DataProcessor.Port = port;
        }
        #endregion Constructors
    }
}
