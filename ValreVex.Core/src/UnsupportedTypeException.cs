using System;

namespace ValreVex.Core
{
    /// <summary>
    /// Thrown by GenericBitConverter for a type it has no conversion for.
    /// </summary>
    public class UnsupportedTypeException : NotSupportedException
    {
        public UnsupportedTypeException(Type type)
            : base(string.Format("The type {0} is not supported.", type))
        {
        }
    }
}
