using System;
using System.Runtime.Serialization;

namespace ValreVex.Core.Encryption
{
	/// <summary>
	/// Thrown when a password cannot be encrypted or decrypted.
	/// </summary>
	[Serializable]
	public class PasswordEncryptionException : Exception
	{
		public PasswordEncryptionException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		protected PasswordEncryptionException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
