using System;
using ValreVex.AutoPilot.Framework;

namespace ValreVex.AutoPilot.Jet.ObjectSettings
{
    /// <summary>
    /// The day of the month runs from 1 to 31, and validation does not check it.
    /// </summary>
    [FlowchartSettingsType(FlowchartObjectType.Conditional, FlowchartSettingsObjectType.IfDayOfMonth, "If Day of Month")]
    [SupportedRemoteControl(TargetSystems.JetNative | TargetSystems.ArcPlusVersion2 | TargetSystems.ArcPlusVersion3)]
    public class IfDayOfMonthSettings : FlowchartObjectSettingsBase, ISupportsOperator
    {
        [FlowchartObjectProperty(0, "Operator", FlowchartObjectPropertyType.Operator)]
        public FlowchartOperator Operator { get; set; }

        [FlowchartObjectProperty(1, "Day of Month", FlowchartObjectPropertyType.Integer, 1, 31, "")]
        public int Value { get; set; }

        public IfDayOfMonthSettings(ActiveFlowchart myFlowchart)
            : base(myFlowchart)
        {
        }

        public override string GetDescription()
        {
            return String.Format("If day of month {0} {1}",
				GetOperatorString(Operator),
                Value);
        }
    }
}
