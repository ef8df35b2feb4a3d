/*
 * A unit that exposes its macros as a list of IMacro entries.
 */
using System.Collections.Generic;

namespace ValreVex.RemoteControls.ObjectModel
{
    public interface ISupportsMacros : IUnit
    {
        IList<IMacro> Macros { get; }
    }
}
