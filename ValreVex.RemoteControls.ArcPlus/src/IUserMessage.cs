namespace ValreVex.RemoteControls.ArcPlus
{
	/// <summary>
	/// Represents an user defined message.
	/// </summary>
	public interface IUserMessage
	{
		/// <summary>
		/// Gets the list index.
		/// </summary>
		/// <value>
		/// The list index.
		/// </value>
		byte ListIndex { get; }
		/// <summary>
		/// Gets or sets the message.
		/// </summary>
		/// <value>
		/// The message.
		/// </value>
		string Message { get; set; }

	}
}
