/*
 * Contract for a named, file-linked component with a settable timestamp, a needs-processing check
 * and a process step.
 */
using System;

namespace ValreVex.AutoPilot.Jet.ObjectModel
{
    public interface IEngineComponent
    {
        DateTime FileTimestamp { get; set; }
        string Name { get; }
        string FileName { get; }

        bool RequiresProcessing();

        void Process();
    }
}
