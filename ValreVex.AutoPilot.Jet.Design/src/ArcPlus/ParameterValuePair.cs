/*
 * Holds a parameter type with a typed value, and writes that value into the macro command
 * parameter matching that type.
 */
using ValreVex.RemoteControls.ArcPlus.Macros;

namespace ValreVex.AutoPilot.Jet.Design.ArcPlus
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
        /// Looks up the command's parameter by type and sets its value; an InvalidCastException
        /// follows if that parameter does not implement IMacroParameterValue&lt;T&gt;.
        /// </summary>
        public void AssignTo(IMacroCommand command)
        {
            ((IMacroParameterValue<T>)(object)command.FindParameter(ParameterType)).Value = Value;
        }
    }
}
