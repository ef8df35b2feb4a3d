using System;
using ValreVex.Core;
using ValreVex.RemoteControls.ObjectModel;
using ValreVex.Core.ApplicationEvents;

namespace ValreVex.AutoPilot.Jet.ObjectModel
{
    /// <summary>
    /// This interface allows the Jet engine to use classes that are.
    ///  - Written in the UI layer
    ///  - All of which contain a list of units
    ///  - Backed by a file
    ///  - May be watched for change and re-evaluated
    /// </summary>
    public interface IEngineComponent
    {
        /// <summary>
        /// The settable timestamp of the backing file. RequiresProcessing and Process let the
        /// engine re-evaluate the component.
        /// </summary>
        DateTime FileTimestamp { get; set; }
        String Name { get; }
        String FileName { get; }
        bool RequiresProcessing();
        void Process();
    }
}
