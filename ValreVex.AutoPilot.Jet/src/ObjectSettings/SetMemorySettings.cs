using ValreVex.AutoPilot.Framework;

namespace ValreVex.AutoPilot.Jet.ObjectSettings
{
    /// <summary>
    /// Action that stores any 32-bit integer in a memory location.
    /// </summary>
    [FlowchartSettingsType(FlowchartObjectType.Action, FlowchartSettingsObjectType.SetMemory, "Set Memory")]
    public class SetMemorySettings : MemorySettingsBase
    {
        [FlowchartObjectProperty(1, "Value", FlowchartObjectPropertyType.Integer, int.MinValue, int.MaxValue, "")]
        public int Value { get; set; }

        public SetMemorySettings(ActiveFlowchart myFlowchart) : base(myFlowchart)
        {
        }

        public override string GetDescription()
        {
            return string.Format(
                "Set memory {0} to {1}",
                this.MemoryIndex,
                this.Value);
        }
    }
}
