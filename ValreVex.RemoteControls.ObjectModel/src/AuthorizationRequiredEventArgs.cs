/*
 * Lets handlers decide whether a serial number and auth code are accepted. Authorized starts true,
 * so a handler must set it false to refuse. Override forces Authorized to read true whatever a
 * handler sets.
 */
using System;

namespace ValreVex.RemoteControls.ObjectModel
{
    public class AuthorizationRequiredEventArgs : EventArgs
    {
        public string SerialNumber { get; protected set; }
        public string AuthCode { get; protected set; }

        public bool Override { get; protected set; }

        bool m_authorized;
        public bool Authorized 
        { 
            get
            {
                // With Override true, setting Authorized false has no effect on what is read back.
                return (m_authorized || Override);
            }
            set
            {
                m_authorized = value;
            }
        }
        

        public AuthorizationRequiredEventArgs(string serialNumber, string authCode, bool overrideAuthorization)
        {
            SerialNumber = serialNumber;
            AuthCode = authCode;
            Authorized = true;
            Override = overrideAuthorization;
        }

        /// <summary>
        /// Leaves Override false, so only m_authorized decides the result.
        /// </summary>
        public AuthorizationRequiredEventArgs(string serialNumber, string authCode)
            : this(serialNumber, authCode, false)
        {
        }
    }
}
