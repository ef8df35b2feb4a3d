namespace ValreVex.RemoteControls.ArcPlus
{
	/// <summary>
	/// Transport used to reach a site. Udp shares Tcp's value, so the two compare equal.
	/// </summary>
	public enum ConnectionMethod
	{
		Tcp,
		Modem,
		Rs232,
		Arcadia,
		// The poller's name: polls go over UDP to the TCP endpoint (as ArcSite.SendUpdCommand sends).
		Udp = Tcp
	}
}
