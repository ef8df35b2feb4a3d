using System;

namespace ValreVex.RemoteControls.ObjectModel
{
    /// <summary>
    /// Base for items whose values come from a unit (channels, macros). It keeps the owning unit,
    /// whether a value has arrived since the last reset and when the last one arrived.
    /// </summary>
    public abstract class UnitValueProviderBase : IUnitValueProvider
    {
        public IUnit MyUnit { get; protected set; }

        public virtual bool ValueReceived { get; set; }

        public virtual DateTime LastUpdate { get; protected set; }

        /// <summary>
        /// Marks the value as not yet received. When treated as a first update (a new connection),
        /// the time of the last update is forgotten as well, so the value counts as never read.
        /// </summary>
        public virtual void ResetValueReceived(bool treatAsFirstUpdate)
        {
            ValueReceived = false;
            if (treatAsFirstUpdate)
                LastUpdate = DateTime.MinValue;
        }

        /// <summary>
        /// Marks the value as received now.
        /// </summary>
        public virtual void SetValueReceived()
        {
            LastUpdate = DateTime.Now;
            ValueReceived = true;
        }
    }
}
