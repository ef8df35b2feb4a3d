/*
 * Defines the exception for a failed database upgrade, with a default message for the
 * parameterless constructor and a protected constructor for serialization.
 */
using System;
using ValreVex.AutoPilot.Framework;
using System.Runtime.Serialization;

namespace ValreVex.AutoPilot.Logging
{
	[Serializable]
	public class DatabaseUpgradeException : Exception
	{
		public DatabaseUpgradeException()
			: this( "Database upgrade failed." )
		{
		}
		public DatabaseUpgradeException( String message )
			: base( message )
		{
		}

		public DatabaseUpgradeException( String message, Exception innerException )
			: base( message, innerException )
		{
		}

		protected DatabaseUpgradeException( SerializationInfo info,
									StreamingContext context )
			: base( info, context )
		{
		}
	}
}
