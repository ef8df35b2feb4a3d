/*
 * Defines the exception types the expression functions raise. Both specific types derive from
 * InterpreterException, so one catch of the base type covers all three. Each class offers the
 * usual constructors plus the protected serialization constructor that [Serializable] needs to
 * rebuild it.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace ValreVex.AutoPilot.VirtualChannels
{
	[Serializable()]
	public class InterpreterException: Exception
    {
        public InterpreterException()
            : base()
        {
        }
        
        public InterpreterException(string message)
            : base(message)
        {
        }
        
        public InterpreterException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
        
		protected InterpreterException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
    }
    
	/// <summary>
	/// Thrown when a network, unit, channel, virtual channel or calendar can't be found.
	/// </summary>
	[Serializable()]
	public class TargetNotFoundException: InterpreterException
    {
        public TargetNotFoundException()
            : base()
        {
        }
        
        public TargetNotFoundException(string message)
            : base(message)
        {
        }
        
        public TargetNotFoundException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
        
		protected TargetNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
    }
    
	/// <summary>
	/// Thrown when the target exists but can't be used: a site that isn't connected, or a virtual
	/// channel whose value isn't Known.
	/// </summary>
	[Serializable()]
	public class TargetNotConnectedException : InterpreterException
    {
        public TargetNotConnectedException()
            : base()
        {
        }
        
        public TargetNotConnectedException(string message)
            : base(message)
        {
        }
        
        public TargetNotConnectedException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
        
        protected TargetNotConnectedException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
