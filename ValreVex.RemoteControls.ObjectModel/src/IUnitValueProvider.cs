using System;

namespace ValreVex.RemoteControls.ObjectModel
{
    /// <summary>
    /// Implemented by items whose values come from a unit. ValueReceived shows whether a value has
    /// arrived recently.
    /// </summary>
    public interface IUnitValueProvider
    {
        IUnit MyUnit { get; }
        /// <summary>
        /// Indicating wether the value is recently updated from the unit.
        /// </summary>
        bool ValueReceived { get; set; }
        DateTime LastUpdate { get; }
        void ResetValueReceived(bool treatAsFirstUpdate);
        void SetValueReceived();
    }
}
