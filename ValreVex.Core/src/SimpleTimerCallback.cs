/*
 * Defines a parameterless delegate type that returns nothing, used as a callback.
 */
namespace ValreVex.Core {
    public delegate void SimpleTimerCallback();
}
