namespace ValreVex.RemoteControls.ArcPlus
{
	public enum ConnectionMethod
	{
		Tcp,
		Modem,
		Rs232,
		Arcadia
	}
}
