using System;
using ValreVex.AutoPilot.Framework;

namespace ValreVex.AutoPilot.Jet.ObjectSettings
{
    /// <summary>
    /// The description prints the name of the MonthOfTheYear enum value.
    /// </summary>
    [FlowchartSettingsType(FlowchartObjectType.Conditional, FlowchartSettingsObjectType.IfMonth, "If Month")]
    [SupportedRemoteControl(TargetSystems.JetNative | TargetSystems.ArcPlusVersion2 | TargetSystems.ArcPlusVersion3)]
    public class IfMonthSettings : FlowchartObjectSettingsBase, ISupportsOperator
    {
        [FlowchartObjectProperty(0, "Operator", FlowchartObjectPropertyType.Operator)]
        public FlowchartOperator Operator { get; set; }

        [FlowchartObjectProperty(1, "Month", FlowchartObjectPropertyType.Month)]
        public MonthOfTheYear Value { get; set; }

        public IfMonthSettings(ActiveFlowchart myFlowchart) : base(myFlowchart) { }

        public override string GetDescription()
        {
            return String.Format("If month {0} {1}",
				GetOperatorString(Operator),
                Value);
        }
    }
}
