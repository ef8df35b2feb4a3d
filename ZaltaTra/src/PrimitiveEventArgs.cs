using System;

namespace ZaltaTra
{
    /// <summary>
    /// Carries one value with an event: a step's progress fraction or its error message.
    /// </summary>
    public class PrimitiveEventArgs<T> : EventArgs
    {
        public PrimitiveEventArgs(T data)
        {
            Data = data;
        }

        public T Data { get; private set; }
    }
}
