/*
 * Declares two serializable exception types that differ only in their default message; each
 * forwards its message, inner exception or serialization data unchanged to Exception.
 */
using System;
using System.Runtime.Serialization;

namespace ValreVex.RemoteControls.ArcPlus
{
	[Serializable]
	public class ArcPlusCommunicationException : Exception
	{
		/// <summary>
		/// Chains to the message constructor, so an exception built without arguments still carries
		/// a fixed non-empty message.
		/// </summary>
		public ArcPlusCommunicationException()
			: this("Communications error.")
		{
		}

		public ArcPlusCommunicationException(string message)
			: base(message)
		{
		}

		public ArcPlusCommunicationException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		/// <summary>
		/// Lets serialization rebuild the exception, as the Serializable attribute expects; the
		/// base restores message and inner exception.
		/// </summary>
		protected ArcPlusCommunicationException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	[Serializable]
	public class MaintenanceModeException : Exception
	{
		/// <summary>
		/// Same chaining as above, with its own default text.
		/// </summary>
		public MaintenanceModeException()
			: this("Site is in maintenance mode.")
		{
		}

		public MaintenanceModeException(string message)
			: base(message)
		{
		}

		public MaintenanceModeException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		protected MaintenanceModeException(SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}
	}
}
