/*
 * Adds no members or behavior to LedBaseData, and its constructor is empty.
 */
namespace ValreVex.AutoPilot.CustomViews.UI
{
    public class StatusPanelData:LedBaseData
    {
        public StatusPanelData()
        {
            
        }

    }
}
