/*
 * Data holder for a rectangular LED's two appearance flags, on top of LedBaseData.
 */
namespace ValreVex.AutoPilot.CustomViews.UI
{
    public class RectangularLedData : LedBaseData
    {
        public bool ShowReflection { get; set; }
        public bool UseGradient { get; set; }
    }
}
