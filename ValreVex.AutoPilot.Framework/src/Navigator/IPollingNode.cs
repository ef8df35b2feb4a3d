/*
 * Declares one parameterless ConfigurePolling action for a navigator node.
 */
namespace ValreVex.AutoPilot.Framework.Navigator
{
    public interface IPollingNode
    {
        void ConfigurePolling();
    }
}
