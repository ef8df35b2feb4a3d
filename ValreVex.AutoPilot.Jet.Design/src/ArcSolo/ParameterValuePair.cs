/*
 * Stores a value of type T with its parameter type and writes it into the matching parameter of a
 * macro command.
 */
using ValreVex.RemoteControls.ArcSolo.Macros;

namespace ValreVex.AutoPilot.Jet.Design.ArcSolo
{
    internal class ParameterValuePair<T> : IParameterValuePair
    {
        public T Value { get; private set; }
        public ParameterType ParameterType { get; private set; }

        public ParameterValuePair(ParameterType parameterType, T value)
        {
            ParameterType = parameterType;
            Value = value;
        }

        /// <summary>
        /// Casts the parameter found by type to IMacroParameterValue&lt;T&gt;, so a parameter with
        /// another value type throws InvalidCastException.
        /// </summary>
        public void AssignTo(IMacroCommand command)
        {
            ((IMacroParameterValue<T>)command.FindParameter(ParameterType)).Value = Value;
        }
    }
}
