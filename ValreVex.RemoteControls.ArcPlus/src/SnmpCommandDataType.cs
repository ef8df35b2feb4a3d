/*
 * SNMP command data types numbered zero to six in declaration order; Integer is the default.
 */
namespace ValreVex.RemoteControls.ArcPlus
{
	public enum SnmpCommandDataType
	{
		Integer,
		IpAddress,
		Counter,
		String,
		MeterChannel,
		StatusChannel,
		Unsigned
	}
}
