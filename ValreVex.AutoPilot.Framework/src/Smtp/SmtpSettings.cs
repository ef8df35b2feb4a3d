using System.Windows.Forms;
using MailKit.Net.Smtp;
using ValreVex.Core.Encryption;

namespace ValreVex.AutoPilot.Framework.Smtp
{
    /// <summary>Defines SMTP settings used for sending email messages.</summary>
    public sealed class SmtpSettings
    {
        /// <summary>The name of the SMTP server.</summary>
        public string ServerName { get; private set; }
        /// <summary>The port to de-facto SMTP server protocol port.</summary>
        public int Port { get; private set; }
        /// <summary>The address that email messages come from.</summary>
        public System.Net.Mail.MailAddress FromAddress { get; private set; }
        /// <summary>A value indicating if SMTP should use security.</summary>
        public bool UseSecurity { get; private set; }
        /// <summary>The username used to authenticate with the SMTP server.</summary>
        public string Username { get; private set; }
        /// <summary>The encrypted SMTP password used for authenticating with the SMTP server.</summary>
        public string EncryptedPassword { get; private set; }
        /// <summary>A value indicating whether to use StartTLS or SSL.</summary>
        public bool UseSsl { get; private set; }

        private string m_password;

        public SmtpSettings(string serverName, int port, string fromAddress, bool useSecurity,
            bool useSsl, string username, string encryptedPassword)
        {
            ServerName = serverName;
            Port = port;
            UseSecurity = useSecurity;
            Username = username;
            EncryptedPassword = encryptedPassword;
            UseSsl = useSsl;
            // Throws if fromAddress is null or malformed, so a built instance always has a
            // FromAddress. The display name is the application's product name.
            FromAddress = new System.Net.Mail.MailAddress(fromAddress, Application.ProductName);

            // Decrypted once at construction and kept for CreateSmtpClient.
            m_password = PasswordEncryptor.DecryptPassword(encryptedPassword);
        }

        public bool IsValid()
        {
            // Ports 1 to 65534 are accepted.
            return !string.IsNullOrEmpty(ServerName) && Port > 0 && Port < ushort.MaxValue && FromAddress != null;
        }

        /// <summary>
        /// Connects, and authenticates when UseSecurity is set. Port 465 uses implicit SSL; UseSsl
        /// is not consulted. The caller owns and disposes the client.
        /// </summary>
        public SmtpClient CreateSmtpClient()
        {
            var client = new SmtpClient();
            client.Connect(ServerName, Port, Port == 465);
            if (UseSecurity)
            {
                client.Authenticate(Username, m_password);
            }

            return client;
        }
    }
}
