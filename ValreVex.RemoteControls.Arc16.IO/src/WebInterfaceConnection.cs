/*
 * Connects over TCP to a web interface that requires a login handshake before normal traffic.
 * Until logged in, received data is ignored except for a 5-byte frame starting with 0x7E. Its
 * bytes are used as a key to build a password reply, which is then written back. Connect blocks
 * until that handshake has happened or five seconds pass. Only after login is data handed to the
 * base handling.
 */
namespace ValreVex.RemoteControls.Arc16.IO
{
    using System;
    using System.Text;
    using System.Threading;

    using ValreVex.Core.IO;

    /// <summary>
    /// Concrete implementation of <see cref="TcpConnection"/> that makes it
    /// easy to use the Web Interface.
    /// </summary>
    public class WebInterfaceConnection
      : TcpConnection
    {
        protected bool LoggedOntoWebInterface
        {
            get;
            set;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WebInterfaceConnection"/> class.
        /// </summary>
        /// <param name="hostName">Name of the host.</param>
        /// <param name="port">The port.</param>
        public WebInterfaceConnection(string hostName, int port)
            : base(hostName, port)
        {
        }

        protected override void DataProcessor_DataReceived(object sender, DataReceivedEventArgs e)
        {
            if (e == null)
            {
                throw new ArgumentNullException(nameof(e));
            }

            var data = e.GetData();
            // Data that arrives before the key frame is dropped and never reaches the base
            // handler.
            if (!LoggedOntoWebInterface)
            {
                if (data.Length == 5 && data[0] == 0x7E)
                {
                    // The flag is set before the reply is written, which releases the wait loop in
                    // Connect.
                    LoggedOntoWebInterface = true;
                    DataProcessor.Write(CreatePassword(data));
                }
            }
            else
            {
                base.DataProcessor_DataReceived(sender, e);
            }
        }

        public override ConnectionResult Connect()
        {
            var result = base.Connect();
            // The wait runs whatever base.Connect returned, and the earlier result is kept unless
            // the handshake times out.
            var timeout = DateTime.Now.AddSeconds(5);
            while (!LoggedOntoWebInterface)
            {
                if (DateTime.Now > timeout)
                {
                    result = ConnectionResult.Timeout;
                    break;
                }

                Thread.Sleep(1);
            }

            return result;
        }

        protected internal static byte[] CreatePassword(byte[] key)
        {
            if (key == null)
            {
                throw new ArgumentNullException(nameof(key));
            }

            if (key.Length < 5)
            {
                throw new ArgumentException("Invalid key length", nameof(key));
            }

            var response = Encoding.UTF8.GetBytes("WEB_INTERFACE_SECRET_PLACEHOLDER");
            // Byte subtraction wraps, so key[1]=4 and key[2]=7 give 253.
            byte delta1 = (byte)(key[1] - key[2]);
            byte delta2 = (byte)(key[3] - key[4]);
            for (int i = 0; i < response.Length; i++)
            {
                int t = response[i];
                if (i % 2 == 0)
                {
                    t += delta1;
                }
                else
                {
                    t -= delta2;
                }

                // For example, delta1=3 turns byte 100 at an even index into 103. With delta2=8,
                // byte 5 at an odd index becomes -3, and adding 255 gives 252.
                t = t % 255; // t represents signed, true range is from (-255, 255)
                if (t < 0)
                {
                    t = 255 + t;
                }

                response[i] = (byte)t;
            }

            return response;
        }
    }
}
