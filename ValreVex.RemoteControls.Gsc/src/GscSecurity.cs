using System;
using System.Text;

namespace ValreVex.RemoteControls.Gsc
{
    /// <summary>
    /// Encrypts a unit password (1 to 8 characters) with the 16-bit key the unit hands out on
    /// request, into the nine bytes that InitiateConversation and SetPassword carry: the eight
    /// password bytes (zero padded), each XORed with the key's high and low byte in turn, and a
    /// ninth byte that is the low byte of their sum, so the unit can tell a garbled field.
    /// The units' own cipher is not known here, so a real unit would not take this log-on.
    /// </summary>
    internal static class GscSecurity
    {
        public const int PasswordLength = 8;

        public static byte[] Encrypt(string password, ushort key)
        {
            if (password == null)
            {
                throw new ArgumentNullException("password");
            }
            byte[] plain = Encoding.ASCII.GetBytes(password);
            if (plain.Length > PasswordLength)
            {
                throw new ArgumentOutOfRangeException("password");
            }

            var result = new byte[PasswordLength + 1];
            int sum = 0;
            for (int i = 0; i < PasswordLength; i++)
            {
                byte keyByte = (byte)((i % 2) == 0 ? key >> 8 : key);
                result[i] = (byte)((i < plain.Length ? plain[i] : 0) ^ keyByte);
                sum += result[i];
            }
            result[PasswordLength] = (byte)sum;
            return result;
        }
    }
}
