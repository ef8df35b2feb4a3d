using System;
using System.Xml;
using System.Xml.XPath;
using ValreVex.Core;
using ValreVex.Core.Encryption;
using ValreVex.Core.IO;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.RemoteControls.Arc16
{
    /// <summary>
    /// This is the way all the different Arc16 connections types are 
    /// represented to make this easier to work with in the app.
    /// </summary>
    public class ConnectionSettings : ConnectionSettingsBase, ISupportsSave
    {
        #region Public Properties 

        /// <summary>
        /// Saved as an integer under "ConnectionMethod". Loading from XML defaults to WebInterface.
        /// </summary>
        public ConnectionMethod ConnectionType { get; set; }

        /// <summary>
        /// Retrieves or sets the name of the COMport to open.
        /// </summary>
        public string Comport { get; set; }

        /// <summary>
        /// Retrieves or sets the modem name to connect to
        /// </summary>
        public string ModemName { get; set; }

        /// <summary>
        /// Retrieves or sets modem initialization string
        /// </summary>
        public string InitializationString { get; set; }

        /// <summary>
        /// Retrieves or sets the phone number for the modem to dial
        /// </summary>
        public string PhoneNumber { get; set; }

        /// <summary>
        /// Retrieves or Sets the host name, and should not include 'http://' or anything like that.
        /// </summary>
        public string HostName { get; set; }

        /// <summary>
        /// Retrieves and Sets the port, and should be a number.
        /// </summary>
        public int Port { get; set; }

        #endregion Public Properties

        #region Internal Properties

        /// <summary>
        /// Wraps the password properly
        /// </summary>
        internal string Password
        {
            // Only the encrypted form is stored, and it is decrypted on every read. An empty
            // stored value reads back as "".
            get { return PasswordEncryptor.DecryptPassword(EncryptedPassword); }
            set { EncryptedPassword = PasswordEncryptor.EncryptPassword(value); }
        }
        #endregion Internal Properties

        #region Public Constructors

        /// <summary>
        /// Default, specifies all settings separately.  Use this when the settings are read from XMLand need to be deserialized.
        /// </summary>
        public ConnectionSettings() { }

        /// <summary>
        /// Serial (COM) port constructor
        /// </summary>
        /// <param name="password"></param>
        /// <param name="comport"></param>
        public ConnectionSettings(string password, string comport) : this(password)
        {
            ConnectionType = ConnectionMethod.Serial;
            Comport = comport;
        }

        /// <summary>
        /// Dial up modem constructor
        /// </summary>
        /// <param name="password"></param>
        /// <param name="modemName"></param>
        /// <param name="initializationString"></param>
        /// <param name="phoneNumber"></param>
        public ConnectionSettings(string password, string modemName, string initializationString, string phoneNumber) : this(password)
        {
            ConnectionType = ConnectionMethod.Modem;
            ModemName = modemName;
            PhoneNumber = phoneNumber;
            InitializationString = initializationString;
        }

        public ConnectionSettings(string password, ConnectionMethod method, string hostName, int port) : this(password)
        {
            ConnectionType = method;
            HostName = hostName;
            Port = port;
        }

        /// <summary>
        /// Shorthand for a WebInterface connection.
        /// </summary>
        public ConnectionSettings(string password, string hostName, int port) : this(password, ConnectionMethod.WebInterface, hostName, port) { }

        /// <summary>
        /// Protected constructor, password required for all connection methods encrypts the password for
        /// us and stores the encrypted data
        /// </summary>
        /// <param name="password"></param>
        protected ConnectionSettings(string password)
        {
            // Storing through Password keeps only the encrypted text. A null password makes
            // EncryptPassword throw PasswordEncryptionException.
            Password = password;
        }

        /// <summary>
        /// Constructor that reads values from xml
        /// </summary>
        /// <param name="parentNode"></param>
        public ConnectionSettings(XmlNode parentNode)
        {
            // The password is neither read here nor written by Save, so it has to be set
            // separately through SetPassword. Missing elements fall back to WebInterface, empty
            // strings and port 4095.
            ConnectionType = (ConnectionMethod)XmlProcessor.ReadValue(parentNode, "ConnectionMethod", (int)ConnectionMethod.WebInterface);
            Comport = XmlProcessor.ReadValue(parentNode, "ComPort", "");
            HostName = XmlProcessor.ReadValue(parentNode, "Hostname", "");
            Port = XmlProcessor.ReadValue(parentNode, "Port", 4095);
            ModemName = XmlProcessor.ReadValue(parentNode, "ModemName", "");
            InitializationString = XmlProcessor.ReadValue(parentNode, "ModemInitializationString", "");
            PhoneNumber = XmlProcessor.ReadValue(parentNode, "PhoneNumber", "");
        }

        #endregion Public Constructors

        #region Overrides of ConnectionSettingsBase

        public override void SetPassword(string password)
        {
            Password = password;
        }
        public override bool Equals(object obj)
        {
            ConnectionSettings settings = obj as ConnectionSettings;
            // EncryptPassword gives the same output for the same input, so comparing the encrypted
            // text compares the passwords.
            return (settings != null && this.Comport == settings.Comport && this.ConnectionType == settings.ConnectionType && this.EncryptedPassword == settings.EncryptedPassword && this.HostName == settings.HostName && this.ModemName == settings.ModemName && this.InitializationString == settings.InitializationString && this.PhoneNumber == settings.PhoneNumber && this.Port == settings.Port);
        }
         
        public override int GetHashCode()
        {
            // Null strings are hashed as "" so the hash never throws. Settings that are Equal
            // always give equal hashes.
            return (Comport ?? "").GetHashCode() ^ ConnectionType.GetHashCode() ^ (EncryptedPassword ?? "").GetHashCode() ^ (HostName ?? "").GetHashCode() ^ (ModemName ?? "").GetHashCode() ^ (InitializationString ?? "").GetHashCode() ^ (PhoneNumber ?? "").GetHashCode() ^ Port;
        }
        #endregion Overrides of ConnectionSettingsBase

        #region ISupportsSave Members

        public void Save(XmlWriter xml)
        {
            if (xml == null)
            {
                throw new ArgumentNullException("xml");
            }
            // These element names must match those read by the XmlNode constructor.
            XmlProcessor.AddSetting(xml, "ConnectionMethod", (int)ConnectionType);
            XmlProcessor.AddSetting(xml, "ComPort", Comport);
            XmlProcessor.AddSetting(xml, "Hostname", HostName);
            XmlProcessor.AddSetting(xml, "Port", Port);
            XmlProcessor.AddSetting(xml, "ModemName", ModemName);
            XmlProcessor.AddSetting(xml, "ModemInitializationString", InitializationString);
            XmlProcessor.AddSetting(xml, "PhoneNumber", PhoneNumber);
        }

        #endregion
    }
}
