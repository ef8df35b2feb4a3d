/*
 * Describes how to reach a site, by comport, dial-up modem or TCP host and port, along with
 * response-time tuning and a password kept only in encrypted form. The constructor for each method
 * sets Method and that method's fields. An XML constructor reads every setting by key, and Save
 * writes the same keys back. Equals and GetHashCode compare the connection fields and the
 * decrypted password.
 */
using System.Xml;
using System.Xml.XPath;
using ValreVex.Core;
using ValreVex.Core.Encryption;
using ValreVex.Core.IO;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.RemoteControls.Gsc
{
    public class ConnectionSettings : ConnectionSettingsBase, ISupportsSave
    {
        #region Properties

        public ConnectionMethod Method { get; set; }

        #region Direct

        public string Comport { get; set; }

        #endregion

        #region Dialup

        public string ModemName { get; set; }

        public string InitializationString { get; set; }

        public string PhoneNumber { get; set; }

        #endregion

        #region TCP

        public string HostName { get; set; }

        public int Port { get; set; }

        #endregion

        #region Advanced

        public bool AutoSetResponseTime { get; set; }

        public int MaxResponseTime { get; set; }

        public int MaxPacketAttempts { get; set; }

        #endregion

        /// <summary>
        /// Only EncryptedPassword is stored; every get decrypts it and every set encrypts the new
        /// value.
        /// </summary>
        internal string Password
        {
            get { return PasswordEncryptor.DecryptPassword(EncryptedPassword); }
            set { EncryptedPassword = PasswordEncryptor.EncryptPassword(value); }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Leaves every property at its default, so AutoSetResponseTime is false and Password is
        /// not assigned.
        /// </summary>
        public ConnectionSettings()
        {
        }

        public ConnectionSettings(string password, string comport)
            : this(password)
        {
            Method = ConnectionMethod.Direct;
            Comport = comport;
        }

        public ConnectionSettings(string password, string modemName, string initializationString, string phoneNumber)
            : this(password)
        {
            Method = ConnectionMethod.Dialup;
            ModemName = modemName;
            InitializationString = initializationString;
            PhoneNumber = phoneNumber;
        }

        public ConnectionSettings(string password, string hostName, int port)
            : this(password)
        {
            Method = ConnectionMethod.Tcp;
            HostName = hostName;
            Port = port;
        }

        /// <summary>
        /// All three method constructors go through here, so they share AutoSetResponseTime set to
        /// true and the encrypted password, while MaxResponseTime and MaxPacketAttempts stay 0.
        /// </summary>
        protected ConnectionSettings(string password)
        {
            AutoSetResponseTime = true;
            Password = password;
        }

        public ConnectionSettings(IXPathNavigable xml)
        {
            // Each key is read with a fallback value of its type; for example, a missing Port
            // gives 0 and a missing AutoSetResponseTime gives true.
            Method = (ConnectionMethod)XmlProcessor.ReadValue(xml, "ConnectionMethod", 0);
            Comport = XmlProcessor.ReadValue(xml, "ComPort", string.Empty);
            ModemName = XmlProcessor.ReadValue(xml, "Modem", string.Empty);
            InitializationString = XmlProcessor.ReadValue(xml, "InitializationString", string.Empty);
            PhoneNumber = XmlProcessor.ReadValue(xml, "PhoneNumber", string.Empty);
            HostName = XmlProcessor.ReadValue(xml, "Hostname", string.Empty);
            Port = XmlProcessor.ReadValue(xml, "Port", 0);
            AutoSetResponseTime = XmlProcessor.ReadValue(xml, "AutoSetResponseTime", true);
            MaxResponseTime = XmlProcessor.ReadValue(xml, "MaxResponseTime", 0);
            MaxPacketAttempts = XmlProcessor.ReadValue(xml, "MaxPacketAttempts", 0);
            // The stored text is already encrypted, so it goes straight into EncryptedPassword
            // instead of through Password.
            EncryptedPassword = XmlProcessor.ReadValue(xml, "Password", string.Empty);
        }

        #endregion

        #region Overrides

        public override bool Equals(object obj)
        {
            ConnectionSettings cs;

            // Null or another type is never equal. The
            // response-time and attempt settings do not count toward equality.
            cs = obj as ConnectionSettings;
            // Casting to object keeps the null test a reference comparison.
            if ((object)cs == null)
                return false;

            // Password is compared through the property, that is after decryption, not as stored
            // encrypted text.
            return Method == cs.Method &&
                   Comport == cs.Comport &&
                   Password == cs.Password &&
                   ModemName == cs.ModemName &&
                   InitializationString == cs.InitializationString &&
                   PhoneNumber == cs.PhoneNumber &&
                   HostName == cs.HostName &&
                   Port == cs.Port;
        }

        public override int GetHashCode()
        {
            // XORs the enum value, Port and the string hashes, with null strings hashed as empty.
            // It uses only fields that Equals compares, so equal settings hash alike; for example,
            // two settings that differ only in MaxResponseTime are equal and give the same hash.
            return (int)Method ^
                   (Password ?? string.Empty).GetHashCode() ^
                   (Comport ?? string.Empty).GetHashCode() ^
                   (ModemName ?? string.Empty).GetHashCode() ^
                   (InitializationString ?? string.Empty).GetHashCode() ^
                   (PhoneNumber ?? string.Empty).GetHashCode() ^
                   (HostName ?? string.Empty).GetHashCode() ^
                   Port;
        }

        /// <summary>
        /// Goes through Password, so the value is stored encrypted.
        /// </summary>
        public override void SetPassword(string password)
        {
            Password = password;
        }

        #endregion

        public void Save(XmlWriter xml)
        {
            XmlProcessor.AddSetting(xml, "ConnectionMethod", (int)Method);
            XmlProcessor.AddSetting(xml, "ComPort", Comport);
            XmlProcessor.AddSetting(xml, "Modem", ModemName);
            XmlProcessor.AddSetting(xml, "InitializationString", InitializationString);
            XmlProcessor.AddSetting(xml, "PhoneNumber", PhoneNumber);
            XmlProcessor.AddSetting(xml, "Hostname", HostName);
            XmlProcessor.AddSetting(xml, "Port", Port);
            // The encrypted text is written, matching what the XML constructor reads back into
            // EncryptedPassword.
            XmlProcessor.AddSetting(xml, "Password", EncryptedPassword);
            XmlProcessor.AddSetting(xml, "AutoSetResponseTime", AutoSetResponseTime);
            XmlProcessor.AddSetting(xml, "MaxResponseTime", MaxResponseTime);
            XmlProcessor.AddSetting(xml, "MaxPacketAttempts", MaxPacketAttempts);
        }
    }
}
