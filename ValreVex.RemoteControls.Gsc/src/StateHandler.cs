/*
 * Declares a parameterless void delegate type named StateHandler.
 */
namespace ValreVex.RemoteControls.Gsc
{
    public delegate void StateHandler();
}
