/*
 * Declares one call that returns a node's tool tip text.
 */
namespace ValreVex.AutoPilot.Framework.Navigator
{
    public interface INodeSupportsToolTip
    {
        string GetToolTip();
    }
}
