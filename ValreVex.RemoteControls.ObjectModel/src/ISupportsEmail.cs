/*
 * A unit whose email settings are exposed as a list of IEmail entries.
 */
using System.Collections.Generic;

namespace ValreVex.RemoteControls.ObjectModel
{
    public interface ISupportsEmail : IUnit
    {
        IList<IEmail> EmailSettings { get; }
    }
}
