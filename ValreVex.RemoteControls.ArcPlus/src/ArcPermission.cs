namespace ValreVex.RemoteControls.ArcPlus
{
	/// <summary>
	/// Represents the permission level of a user.
	/// </summary>
	public enum ArcPermission
	{
		/// <summary>
		/// Gets the value of 'other.'
		/// </summary>
		Other,
		/// <summary>
		/// Gets the value of 'observer.'
		/// </summary>
		Observer,
		/// <summary>
		/// Gets the value of 'operator.'
		/// </summary>
		Operator,
		/// <summary>
		/// Gets the value of 'system.'
		/// </summary>
		System,
	}
}
