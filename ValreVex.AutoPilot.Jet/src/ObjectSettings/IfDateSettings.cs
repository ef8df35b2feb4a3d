using System;
using ValreVex.AutoPilot.Framework;

namespace ValreVex.AutoPilot.Jet.ObjectSettings
{
    /// <summary>
    /// Compares with a fixed date.
    /// </summary>
    [FlowchartSettingsType(FlowchartObjectType.Conditional, FlowchartSettingsObjectType.IfDate, "If Date")]
    public class IfDateSettings : FlowchartObjectSettingsBase, ISupportsOperator
    {
        [FlowchartObjectProperty(0, "Operator", FlowchartObjectPropertyType.Operator)]
        public FlowchartOperator Operator { get; set; }

        [FlowchartObjectProperty(1, "Date", FlowchartObjectPropertyType.Date)]
        public DateTime Value { get; set; }

        public IfDateSettings(ActiveFlowchart myFlowchart)
            : base(myFlowchart)
        {
        }

        public override string GetDescription()
        {
            return String.Format("If date {0} {1}",
				GetOperatorString(Operator),
                Value.ToShortDateString());
        }

        public override bool Validate(out string message)
        {
            if (base.Validate(out message) == true)
            {
                // DateTime.MinValue, the default, is treated as "no date chosen".
                if (Value == DateTime.MinValue)
                {
                    message = "Please select a date.";
                }
            }

            return String.IsNullOrEmpty(message);
        }
    }
}
