using System;

namespace ValreVex.RemoteControls.ArcPlus.IO
{
    /// <summary>
    /// The security state of a connection to an ARC Plus: the user's password, the key the unit
    /// hands out in its ping and, on an encrypted link, the nonce and salt of the secure
    /// connection. <see cref="GetToken"/> gives the token put in every packet.
    /// </summary>
    /// <remarks>
    /// Stand-in for the unit's sign-in: the formula by which the unit derives its packet token
    /// from these values is not part of the sources, so the token sent is the key the unit
    /// handed out (zero before it has sent one).
    /// </remarks>
    public class SecurityToken
    {
        private string m_password = string.Empty;

        /// <summary>The key received from the unit; zero until it arrives.</summary>
        public uint KeyValue { get; set; }

        /// <summary>The nonce of the secure connection, or null before it arrives.</summary>
        public byte[] Nonce { get; set; }

        /// <summary>The salt of the secure connection.</summary>
        public byte[] Salt { get; set; }

        public void SetPassword(string password)
        {
            m_password = password ?? string.Empty;
        }

        /// <summary>Returns the token for the next packet.</summary>
        public uint GetToken()
        {
            return KeyValue;
        }
    }
}
