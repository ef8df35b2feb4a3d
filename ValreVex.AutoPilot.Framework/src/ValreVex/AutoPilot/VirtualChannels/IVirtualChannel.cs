using System;
using System.Collections.Generic;
using ValreVex.AutoPilot.Jet.ObjectModel;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.VirtualChannels
{
    public enum VirtualChannelValueType
    {
        Meter,
        Status
    }

    public enum VirtualChannelState
    {
        /// <summary>
        /// Uninitialized is the zero value, so a default state reads as Uninitialized.
        /// </summary>
        Uninitialized,

        OK,
        
        Error
    }

    public interface IVirtualChannel:IEngineComponent
    {
        String                  Definition                  { get; }
        String                  RawDefinition               { get; set; }
        Object                  Value                       { get; }
        VirtualChannelValueType ValueType                   { get; set; }        
        DateTime                NextEvalDueUtc              { get; }
        VirtualChannelState     State                       { get; }
        String                  LastError                   { get; }

        IEnumerable<IUnit>      GetRequiredUnits();

        bool                    ToBoolean();
        double                  ToDouble();

        void Save();
    }
}
