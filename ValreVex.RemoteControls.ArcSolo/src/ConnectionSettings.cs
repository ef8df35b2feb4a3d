/*
 * Holds host, port, user, SSL and method settings for a site connection, and keeps the password
 * only in encrypted form.
 */
using System;
using ValreVex.Core.Encryption;
using ValreVex.Core.IO;

namespace ValreVex.RemoteControls.ArcSolo
{
    public class ConnectionSettings : ConnectionSettingsBase, ICloneable
    {
        /// <summary>
        /// MemberwiseClone makes a shallow copy, so reference-type members are shared with the
        /// original.
        /// </summary>
        public object Clone() {
            return MemberwiseClone();
        }

        public override void SetPassword(string password) {
            this.Password = password;
        }

        public string HostName { get; set; }

        public int Port { get; set; }

        public string Username { get; set; }

        /// <summary>
        /// Each read decrypts EncryptedPassword, and each write replaces it with the encrypted new
        /// value; no plain text is stored.
        /// </summary>
        public string Password {
            get {
                return PasswordEncryptor.DecryptPassword(this.EncryptedPassword);
            }
            set {
                this.EncryptedPassword = PasswordEncryptor.EncryptPassword(value);
            }
        }

        public bool UseSsl { get; set; }

        public ConnectionMethod ConnectionMethod { get; set; }
    }
}
