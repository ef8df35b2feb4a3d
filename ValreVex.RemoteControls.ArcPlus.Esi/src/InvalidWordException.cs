/*
 * Raised when a parsed token is neither a number nor a vocabulary entry; the one-string
 * constructor names the token, giving for example "Unrecognized word: FOO.".
 */
using System;
using System.Runtime.Serialization;

namespace ValreVex.RemoteControls.ArcPlus.Esi
{
	[Serializable]
	public class InvalidWordException : Exception
	{
		public InvalidWordException()
			: base("Unrecognized word.")
		{
		}

		public InvalidWordException(string word)
			: base("Unrecognized word: " + word + ".")
		{
		}

		public InvalidWordException(String message, Exception innerException)
			: base(message, innerException)
		{
		}

		/// <summary>
		/// Used when a serialized instance is restored.
		/// </summary>
		protected InvalidWordException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
