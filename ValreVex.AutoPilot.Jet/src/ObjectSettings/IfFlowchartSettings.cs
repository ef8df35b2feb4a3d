using System;
using ValreVex.AutoPilot.Framework;

namespace ValreVex.AutoPilot.Jet.ObjectSettings
{
    /// <summary>
    /// Tests whether another flowchart is on or off. JetNative only.
    /// </summary>
    [FlowchartSettingsType(FlowchartObjectType.Conditional, FlowchartSettingsObjectType.IfFlowchart, "If Flowchart")]
    [SupportedRemoteControl(TargetSystems.JetNative)]
    public class IfFlowchartSettings : FlowchartSettingsBase, ISupportsEqualityOperator
    {
        [FlowchartObjectProperty(1, "Operator", FlowchartObjectPropertyType.EqualityOperator)]
        public FlowchartEqualityOperator Operator { get; set; }

        [FlowchartObjectProperty(2, "Value", FlowchartObjectPropertyType.OffOn)]
        public OffOn Value { get; set; }

        public IfFlowchartSettings(ActiveFlowchart myFlowchart) : base(myFlowchart) { }

        public override string GetDescription()
        {
            return String.Format("If flowchart {0} {1} {2}",
                GetFlowchartName(),
				GetEqualityOperatorString(Operator),
                GetOffOnString(Value));
        }
    }
}
