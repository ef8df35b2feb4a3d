using System;
using ValreVex.Core.Encryption;
using ValreVex.Core.IO;

namespace ValreVex.RemoteControls.ArcPlus
{
    /// <summary>
    /// How to reach an ARC Plus: the connection method with its TCP, modem or RS-232 settings, and
    /// the user's credentials. The password is kept only in its encrypted form.
    /// </summary>
    public class ConnectionSettings : ConnectionSettingsBase, ICloneable
    {
        public ConnectionSettings()
        {
            Port = 2000;
            Rs232PortSpeed = 57600;
            MaxResponseTime = TimeSpan.FromSeconds(30);
        }

        /// <summary>A TCP connection.</summary>
        public ConnectionSettings(string userName, string password, string hostName, int port)
            : this(userName, password, hostName, port, false)
        {
        }

        /// <summary>A TCP connection, encrypted or not.</summary>
        public ConnectionSettings(string userName, string password, string hostName, int port, bool encrypted)
            : this()
        {
            ConnectionMethod = ConnectionMethod.Tcp;
            UserName = userName;
            Password = password;
            HostName = hostName;
            Port = port;
            Encrypted = encrypted;
        }

        /// <summary>A modem connection.</summary>
        public ConnectionSettings(string userName, string password, string modemName, string initializationString, string phoneNumber, int dialingPause)
            : this()
        {
            ConnectionMethod = ConnectionMethod.Modem;
            UserName = userName;
            Password = password;
            ModemName = modemName;
            ModemInitializationString = initializationString;
            PhoneNumber = phoneNumber;
            DialingPause = dialingPause;
        }

        public ConnectionMethod ConnectionMethod { get; set; }

        public string UserName { get; set; }

        /// <summary>
        /// Only the encrypted form is stored, so each get decrypts it again.
        /// </summary>
        public string Password
        {
            get { return PasswordEncryptor.DecryptPassword(EncryptedPassword); }
            set { EncryptedPassword = PasswordEncryptor.EncryptPassword(value); }
        }

        /// <summary>Whether a user name and a saved password are both known.</summary>
        public bool CredentialsKnown
        {
            get { return !string.IsNullOrEmpty(UserName) && PasswordSaved; }
        }

        public string HostName { get; set; }

        public int Port { get; set; }

        public bool Encrypted { get; set; }

        public string ModemName { get; set; }

        public string ModemInitializationString { get; set; }

        public string PhoneNumber { get; set; }

        public int DialingPause { get; set; }

        public string Rs232PortName { get; set; }

        public int Rs232PortSpeed { get; set; }

        public bool LowSpeedSupportEnabled { get; set; }

        /// <summary>How long to wait for the unit to answer.</summary>
        public TimeSpan MaxResponseTime { get; set; }

        public override void SetPassword(string password)
        {
            Password = password;
        }

        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
