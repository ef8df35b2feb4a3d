/*
 * Declares one parameterless operation that switches the implementer's full-screen state.
 */
namespace ValreVex.Core
{
    public interface IToggleFullScreen
    {
        void ToggleFullScreen();
    }
}
