/*
 * Data holder for a round LED, adding only the reflection flag.
 */
namespace ValreVex.AutoPilot.CustomViews.UI
{
    public class RoundLedData : LedBaseData
    {
        public bool ShowReflection { get; set; }
    }
}
