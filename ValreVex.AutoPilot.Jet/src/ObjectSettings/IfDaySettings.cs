using System;
using ValreVex.AutoPilot.Framework;

namespace ValreVex.AutoPilot.Jet.ObjectSettings
{
    /// <summary>
    /// The description prints the DayOfWeek enum name, for example "Monday".
    /// </summary>
    [FlowchartSettingsType(FlowchartObjectType.Conditional, FlowchartSettingsObjectType.IfDay, "If Day")]
    public class IfDaySettings : FlowchartObjectSettingsBase, ISupportsOperator
    {
        [FlowchartObjectProperty(0, "Operator", FlowchartObjectPropertyType.Operator)]
        public FlowchartOperator Operator { get; set; }

        [FlowchartObjectProperty(1, "Day", FlowchartObjectPropertyType.DayOfWeek)]
        public DayOfWeek Value { get; set; }

        public IfDaySettings(ActiveFlowchart myFlowchart)
            : base(myFlowchart)
        {
        }

        public override string GetDescription()
        {
            return String.Format("If day {0} {1}",
				GetOperatorString(Operator),
                Value);
        }
    }
}
