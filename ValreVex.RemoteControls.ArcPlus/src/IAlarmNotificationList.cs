namespace ValreVex.RemoteControls.ArcPlus
{
	/// <summary>
	/// An object that represents an alarm notification list.
	/// </summary>
	public interface IAlarmNotificationList
	{
		/// <summary>
		/// Gets the list number.
		/// </summary>
		/// <value>
		/// The number of this list.
		/// </value>
		byte ListNumber { get; }
		/// <summary>
		/// Gets a value indicating whether this list is empty.
		/// </summary>
		/// <value>
		///   <c>true</c> if this list is empty; otherwise, <c>false</c>.
		/// </value>
		bool IsEmpty { get; }
		/// <summary>
		/// Gets or sets the name of the list.
		/// </summary>
		/// <value>
		/// The name of the list.
		/// </value>
		string ListName { get; set; }
	}
}
