/*
 * Invalid takes zero, so a default-initialized value of this enum reads as Invalid.
 */
namespace ValreVex.RemoteControls.ArcPlus
{
	public enum CustomSnmpTrapAlarmType
	{
		Invalid,
		MeterLowCritical,
		MeterLowWarning,
		MeterHighWarning,
		MeterHighCritical,
		StatusOn,
		StatusOff,
	}
}
