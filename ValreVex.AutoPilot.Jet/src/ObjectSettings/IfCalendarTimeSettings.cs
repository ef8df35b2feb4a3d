using System;
using ValreVex.AutoPilot.Framework;

namespace ValreVex.AutoPilot.Jet.ObjectSettings
{
    /// <summary>
    /// Compares with a calendar time such as sunrise. A calendar is only chosen and required on
    /// JetNative.
    /// </summary>
    [FlowchartSettingsType(FlowchartObjectType.Conditional, FlowchartSettingsObjectType.IfCalendarTime, "If Calendar Time")]
    public class IfCalendarTimeSettings : FlowchartObjectSettingsBase, ISupportsOperator
    {
        [FlowchartObjectProperty(0, "Operator", FlowchartObjectPropertyType.Operator)]
        public FlowchartOperator Operator { get; set; }

        [FlowchartObjectProperty(TargetSystems.JetNative, 1, "Calendar", FlowchartObjectPropertyType.Calendar)]
        public string Calendar { get; set; }

        [FlowchartObjectProperty(2, "Time", FlowchartObjectPropertyType.CalendarTime)]
        public CalendarTime Value { get; set; }

        public IfCalendarTimeSettings(ActiveFlowchart myFlowchart)
            : base(myFlowchart)
        {
        }

        public override string GetDescription()
        {
            return String.Format("If time {0} {1}",
				GetOperatorString(Operator),
                GetCalendarTime(Value));
        }

        public override bool Validate(out string message)
        {
            if (base.Validate(out message) == true)
            {
                // On other targets the Calendar property is hidden, so it is left unchecked there.
                if ((MyFlowchart.TargetSystem == FlowchartTargetSystem.JetNative) && (String.IsNullOrEmpty(Calendar) == true))
                {
                    message = "Please select a calendar.";
                }
            }

            return String.IsNullOrEmpty(message);
        }
    }
}
