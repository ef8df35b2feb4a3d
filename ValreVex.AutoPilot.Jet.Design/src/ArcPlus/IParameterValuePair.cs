/*
 * Declares one operation that writes a stored value into a macro command.
 */
using ValreVex.RemoteControls.ArcPlus.Macros;

namespace ValreVex.AutoPilot.Jet.Design.ArcPlus
{
    internal interface IParameterValuePair
    {
        void AssignTo(IMacroCommand command);
    }
}
