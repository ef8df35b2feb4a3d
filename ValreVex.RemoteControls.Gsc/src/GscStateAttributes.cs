/*
 * Marks public methods of a GscStateMachineBase subclass with a state number, which its
 * constructor uses to register them as the action for that state or as its packet handler.
 */
using System;

namespace ValreVex.RemoteControls.Gsc
{
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class GscStateHandlerAttribute : GscStateAttribute
    {
        public GscStateHandlerAttribute(int state)
            : base(state)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class GscStateResponseHandlerAttribute : GscStateAttribute
    {
        public GscStateResponseHandlerAttribute(int state)
            : base(state)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public abstract class GscStateAttribute : Attribute
    {
        /// <summary>
        /// Compared against the machine's State; each number may appear on at most one method of
        /// each kind per class.
        /// </summary>
        public int State { get; protected set; }

        protected GscStateAttribute(int state)
        {
            State = state;
        }
    }
}
