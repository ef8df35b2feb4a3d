/*
 * Data holder for the large site control, adding no members beyond QuadColorSiteData.
 */
namespace ValreVex.AutoPilot.CustomViews.UI
{
    public class QuadColorSiteLargeData : QuadColorSiteData
    {
    }
}
