/*
 * Raised when a parsed phrase needs more words than allowed; the int constructor builds the
 * message from the limit, so 8 gives "Phrase must be 8 words or less.".
 */
using System;
using System.Runtime.Serialization;

namespace ValreVex.RemoteControls.ArcPlus.Esi
{
	[Serializable]
	public class PhraseLengthException : Exception
	{
		public PhraseLengthException()
			: this("Phrase is too long.")
		{			
		}

		public PhraseLengthException(int maxLength)
			: this("Phrase must be " + maxLength.ToString() + " words or less.")
		{
		}

		public PhraseLengthException(String message)
			: base(message)
		{
		}

		public PhraseLengthException(String message, Exception innerException)
			: base(message, innerException)
		{
		}

		/// <summary>
		/// Used when a serialized instance is restored.
		/// </summary>
		protected PhraseLengthException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
