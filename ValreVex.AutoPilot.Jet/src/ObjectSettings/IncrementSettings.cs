using ValreVex.AutoPilot.Framework;

namespace ValreVex.AutoPilot.Jet.ObjectSettings
{
    /// <summary>
    /// Action that adds one to a memory location numbered from 1 to 256.
    /// </summary>
    [FlowchartSettingsType(FlowchartObjectType.Action, FlowchartSettingsObjectType.Increment, "Increment")]
    public class IncrementSettings : MemorySettingsBase
    {
        public IncrementSettings(ActiveFlowchart myFlowchart) : base(myFlowchart)
        {
        }

        public override string GetDescription()
        {
            // The memory index is already one-based and is shown unchanged.
            return "Increment memory " + this.MemoryIndex;
        }
    }
}
