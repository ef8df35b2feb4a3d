namespace ValreVex.RemoteControls.ArcPlus
{
	/// <summary>
	/// The type of connection in which to connect.
	/// </summary>
	public enum ConnectionMode
	{
		/// <summary>
		/// A full connection.
		/// </summary>
		Full,
		/// <summary>
		/// Used to establish a link to an ArcPlus unit that is programmed to answer incoming calls on a modem.
		/// </summary>
		AnswerCall,
		/// <summary>
		/// The operator initiates a call on the remote ArcPlus unit before redialing from the local ArcPlus unit. This mode is used when establishing a link to a multiple-line hunt group.
		/// </summary>
		SiteList,
		/// <summary>
		/// Performs a reconnection operation for a previously established connection.
		/// </summary>
		Reconnect,
		/// <summary>
		/// Implicit value 4. Adding a member above this one renumbers it and every later member.
		/// </summary>
		DownloadAlarms,
		/// <summary>
		/// Connects only on TCP connections and leaves the connection open after successful password verification.
		/// </summary>
		TcpOnly,
		/// <summary>
		/// Only downloads the minimum amount of configuration data required for a successful reconnection operation.
		/// </summary>
		DownloadConfiguration,
		/// <summary>
		/// Last member, with implicit value 7. Members appended after it leave existing values
		/// unchanged.
		/// </summary>
		ReconnectForUpload
	}
}
