/*
 * Names weather map regions in implicit order: National is 0, then twelve regional areas follow,
 * up to Southeast at 12.
 */
namespace ValreVex.AutoPilot.CustomViews.UI
{
    public enum WeatherMapRegion
    {
        National,
        Alaska,
        PacificNorthwest,
        NorthRockies,
        UpperMississippi,
        CentralGreatLakes,
        Northeast,
        Hawaii,
        PacificSouthwest,
        SouthernRockies,
        SouthernPlains,
        SouthernMississippi,
        Southeast
    }
}
