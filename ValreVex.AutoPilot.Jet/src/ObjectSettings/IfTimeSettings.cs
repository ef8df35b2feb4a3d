using ValreVex.AutoPilot.Framework;

namespace ValreVex.AutoPilot.Jet.ObjectSettings
{
    /// <summary>
    /// Condition on time of day; only the hour and minute show in the description, in the current
    /// culture's short time format.
    /// </summary>
    [FlowchartSettingsType(FlowchartObjectType.Conditional, FlowchartSettingsObjectType.IfTime, "If Time")]
    public class IfTimeSettings : FlowchartObjectSettingsBase, ISupportsOperator
    {
        [FlowchartObjectProperty(0, "Operator", FlowchartObjectPropertyType.Operator)]
        public FlowchartOperator Operator { get; set; }

        [FlowchartObjectProperty(1, "Time", FlowchartObjectPropertyType.Time)]
        public System.DateTime Value { get; set; }

        public IfTimeSettings(ActiveFlowchart myFlowchart) : base(myFlowchart)
        {
        }

        public override string GetDescription()
        {
            return string.Format(
                "If time {0} {1}",
                GetOperatorString(this.Operator),
                this.Value.ToShortTimeString());
        }
    }
}
