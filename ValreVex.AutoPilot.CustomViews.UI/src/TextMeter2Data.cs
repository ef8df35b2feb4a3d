/*
 * Declares TextMeter2Data, which inherits all of TextMeterData and adds no members of its own.
 */
using ValreVex.Core.UI.Design;

namespace ValreVex.AutoPilot.CustomViews.UI
{
	public class TextMeter2Data : TextMeterData
	{
	}
}
