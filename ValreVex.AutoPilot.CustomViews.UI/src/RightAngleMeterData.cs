/*
 * Data holder for the right-angle meter, adding nothing to AngularMeterData.
 */
namespace ValreVex.AutoPilot.CustomViews.UI
{
    public class RightAngleMeterData : AngularMeterData
    {
    }
}
