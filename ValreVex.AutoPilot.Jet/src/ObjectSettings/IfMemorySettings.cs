using System;

namespace ValreVex.AutoPilot.Jet.ObjectSettings
{
    /// <summary>
    /// Compares a memory counter with any int value.
    /// </summary>
    [FlowchartSettingsType(FlowchartObjectType.Conditional, FlowchartSettingsObjectType.IfMemory, "If Memory")]
    public class IfMemorySettings : MemorySettingsBase, ISupportsOperator
    {
        [FlowchartObjectProperty(1, "Operator", FlowchartObjectPropertyType.Operator)]
        public FlowchartOperator Operator { get; set; }

        [FlowchartObjectProperty(2, "Value", FlowchartObjectPropertyType.Integer, int.MinValue, int.MaxValue, "")]
        public int Value { get; set; }

        public IfMemorySettings(ActiveFlowchart myFlowchart) : base(myFlowchart) { }

        public override string GetDescription()
        {
            return string.Format("If memory {0} {1} {2}",
                MemoryIndex,
                GetOperatorString(Operator),
                Value);
        }
    }
}
