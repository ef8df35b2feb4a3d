/*
 * Pairs a read-only flag with the action that shows connection details.
 */
namespace ValreVex.AutoPilot.Framework.Navigator
{
    public interface INodeSupportsConnectionDetails
    {
        bool CanShowConnectionDetails { get; }
        void ShowConnectionDetails();
    }
}
