/*
 * Maps ConnectionResult values to user-facing status text through a lookup table built lazily the
 * first time it is needed. GetStatusMessage calls Initialize on every request, but Initialize
 * fills the dictionary only once, under a lock. Any result without an entry falls back to the enum
 * member's name.
 */
using System.Collections.Generic;

namespace ValreVex.Core.IO
{
    /// <summary>
    /// Provides a method to get connection result text.
    /// </summary>
    public static class ConnectionResultMessage
    {
        #region Fields

        /// <summary>
        /// Stays null until the first Initialize call. After it is built, the code only reads from
        /// it.
        /// </summary>
        static Dictionary<ConnectionResult, string> s_connectionResultStrings = null;
        /// <summary>
        /// Guards the one-time build so that two threads calling at once cannot both fill the
        /// dictionary; a second Add of the same key would throw.
        /// </summary>
        static object s_lock = new object();

        #endregion

        #region Methods

        /// <summary>
        /// Gets the status message.
        /// </summary>
        /// <param name="result">The result.</param>
        public static string GetStatusMessage(ConnectionResult result)
        {
            // Must run before the lookup, because the dictionary is null until it is built.
            Initialize();
            if (!s_connectionResultStrings.ContainsKey(result))
            {
                // A value with no text returns its enum identifier, so an unlisted member yields
                // its own name rather than an exception.
                return result.ToString();
            }
            return s_connectionResultStrings[result];
        }

        static void Initialize()
        {
            // The lock is taken on every call, including after the table exists, so each lookup
            // pays for one lock acquisition.
            lock (s_lock)
            {
                if (s_connectionResultStrings == null)
                {
                    // Each ConnectionResult member may be added only once, because Dictionary.Add
                    // throws ArgumentException on a duplicate key.
                    s_connectionResultStrings = new Dictionary<ConnectionResult, string>();
                    s_connectionResultStrings.Add(ConnectionResult.AccessDenied, "Your Windows user account does not have permission to make this connection");
                    s_connectionResultStrings.Add(ConnectionResult.BadPhoneNumber, "Invalid phone number");
                    s_connectionResultStrings.Add(ConnectionResult.BusySignal, "Busy signal");
                    s_connectionResultStrings.Add(ConnectionResult.CallCanceled, "The call was canceled");
                    s_connectionResultStrings.Add(ConnectionResult.Connected, "Connected");
                    s_connectionResultStrings.Add(ConnectionResult.ConnectionResetByPeer, "The connection was closed by the remote site");
                    s_connectionResultStrings.Add(ConnectionResult.DnsError, "Unable to resolve the host name");
                    s_connectionResultStrings.Add(ConnectionResult.Error, "Unknown error");
                    s_connectionResultStrings.Add(ConnectionResult.HostDown, "The remote site is down");
                    s_connectionResultStrings.Add(ConnectionResult.HostUnreachable, "The remote site is unreachable");
                    s_connectionResultStrings.Add(ConnectionResult.InvalidHostName, "Invalid host name");
                    s_connectionResultStrings.Add(ConnectionResult.InvalidPortNumber, "Invalid port number");
                    s_connectionResultStrings.Add(ConnectionResult.ModemNotFound, "Modem not found");
                    s_connectionResultStrings.Add(ConnectionResult.NetworkDown, "The network is down");
                    s_connectionResultStrings.Add(ConnectionResult.NetworkUnreachable, "The remote network is unreachable");
                    s_connectionResultStrings.Add(ConnectionResult.NoAnswer, "No answer");
                    s_connectionResultStrings.Add(ConnectionResult.NoDialtone, "No dialtone");
                    s_connectionResultStrings.Add(ConnectionResult.PortAlreadyOpen, "The COM port is in use by another connection or another application");
                    s_connectionResultStrings.Add(ConnectionResult.PortNotFound, "COM port not found");
                    s_connectionResultStrings.Add(ConnectionResult.Refused, "The connection was refused by the remote site");
                    s_connectionResultStrings.Add(ConnectionResult.SocketAlreadyConnected, "The socket is already connected");
                    s_connectionResultStrings.Add(ConnectionResult.TcpError, "Unknown TCP error");
                    s_connectionResultStrings.Add(ConnectionResult.TcpTimeout, "Network timeout");
                    s_connectionResultStrings.Add(ConnectionResult.HostNotFound, "IP or host name not found");
                    s_connectionResultStrings.Add(ConnectionResult.ModemTimeout, "No response from modem");
                    s_connectionResultStrings.Add(ConnectionResult.NoCarrier, "No carrier");
                    s_connectionResultStrings.Add(ConnectionResult.ModemCommunicationError, "Unable to communicate with the modem");
                }
            }
        }

        #endregion
    }
}
