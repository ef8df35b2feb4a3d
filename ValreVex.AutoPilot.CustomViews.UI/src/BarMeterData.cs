/*
 * Declares an empty data type inheriting from LinearMeterBaseData.
 */
namespace ValreVex.AutoPilot.CustomViews.UI
{
	public class BarMeterData : LinearMeterBaseData
	{
	}
}
