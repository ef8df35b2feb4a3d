using ValreVex.AutoPilot.Framework;

namespace ValreVex.AutoPilot.Jet.ObjectSettings
{
    /// <summary>
    /// Tests the maintenance mode of a site.
    /// </summary>
    [FlowchartSettingsType(FlowchartObjectType.Conditional, FlowchartSettingsObjectType.IfMaintMode, "If Maint Mode")]
    public class IfMaintModeSettings : SiteSettingsBase, ISupportsEqualityOperator
    {
        [FlowchartObjectProperty(2, "Operator", FlowchartObjectPropertyType.EqualityOperator)]
        public FlowchartEqualityOperator Operator { get; set; }

        [FlowchartObjectProperty(3, "Value", FlowchartObjectPropertyType.OffOn)]
        public OffOn Value { get; set; }

        public override string GetDescription()
        {
            return string.Format("If maintenance mode on {0} {1} {2}", GetSiteName(), GetEqualityOperatorString(Operator), GetOffOnString(Value));
        }

        public IfMaintModeSettings(ActiveFlowchart myFlowchart)
            : base(myFlowchart)
        {
        }
    }
}
