using ValreVex.AutoPilot.Framework;

namespace ValreVex.AutoPilot.Jet.ObjectSettings
{
    /// <summary>
    /// The description shows MemoryIndex as a raw number, without any offset.
    /// </summary>
    [FlowchartSettingsType(FlowchartObjectType.Action, FlowchartSettingsObjectType.Decrement, "Decrement")]
    public class DecrementSettings : MemorySettingsBase
    {
        public DecrementSettings(ActiveFlowchart myFlowchart) : base(myFlowchart) { }

        public override string GetDescription()
        {
            return "Decrement memory " + MemoryIndex;
        }
    }
}
