/*
 * Thrown by GetFlowchart when JetEngine finds nothing at the settings' FlowchartPath. As a
 * FlowchartExecutionException, it ends the helper's run with Error and puts this message in
 * LastError.
 */
using System;
using System.Runtime.Serialization;
using ValreVex.AutoPilot.Jet.ObjectSettings;

namespace ValreVex.AutoPilot.Jet.Engine.ExecutionHelpers
{
    [Serializable]
    public class FlowchartNotFoundException : FlowchartExecutionException
    {
        /// <summary>
        /// The message names the flowchart through the settings' GetFlowchartName, not through the
        /// raw FlowchartPath used for the lookup.
        /// </summary>
        public FlowchartNotFoundException(FlowchartSettingsBase settings)
            : base("Flowchart " + settings.GetFlowchartName() + " not found.")
        {
        }

        public FlowchartNotFoundException(string message)
            : base(message)
        {
        }

        public FlowchartNotFoundException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        public FlowchartNotFoundException()
        {
        }

        protected FlowchartNotFoundException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
