/*
 * Declares the contract for a virtual channel engine component: definition text, typed value,
 * evaluation state with last error, and required units.
 */
namespace ValreVex.AutoPilot.VirtualChannels
{
    using ValreVex.AutoPilot.Jet.ObjectModel;
    using ValreVex.RemoteControls.ObjectModel;
    using System;
    using System.Collections.Generic;

    public interface IVirtualChannel : IEngineComponent
    {
        string Definition { get; }

        string RawDefinition { get; set; }

        object Value { get; }

        /// <summary>
        /// Only two distinct values exist; Double, StatusApp and Telemetry alias Meter or Status.
        /// </summary>
        VirtualChannelValueType ValueType { get; set; }

        DateTime NextEvalDueUtc { get; }

        VirtualChannelState State { get; }

        string LastError { get; }

        IEnumerable<IUnit> GetRequiredUnits();

        bool ToBoolean();

        double ToDouble();

        void Save();
    }
}
