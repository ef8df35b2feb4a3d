/*
 * Exception type whose default message reports that no ARC Plus was found; the other constructors
 * pass a message, inner exception or serialized state to System.Exception.
 */
namespace ValreVex.RemoteControls.ArcPlus
{
	[System.Serializable]
    public class ArcPlusNotFoundException : System.Exception
    {
        public ArcPlusNotFoundException() : this("No ARC Plus found on this site.") { }
        public ArcPlusNotFoundException(string message) : base(message) { }
        public ArcPlusNotFoundException(string message, System.Exception innerException) : base(message, innerException) { }
        /// <summary>
        /// Deserialization constructor that goes with the Serializable attribute; the base class
        /// restores the message and inner exception.
        /// </summary>
        protected ArcPlusNotFoundException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { } 
	}
}
