/*
 * Defines a parameterless delegate type that returns a bool answer.
 */
namespace ValreVex.Core {
    public delegate bool IsDoneHandler();
}
