/*
 * Declares the same value-writing operation for the other macro command type.
 */
using ValreVex.RemoteControls.ArcSolo.Macros;

namespace ValreVex.AutoPilot.Jet.Design.ArcSolo
{
    internal interface IParameterValuePair
    {
        void AssignTo(IMacroCommand command);
    }
}
