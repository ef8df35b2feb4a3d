using ValreVex.AutoPilot.Framework;
using ValreVex.RemoteControls.ArcPlus;


namespace ValreVex.AutoPilot.Jet.ObjectSettings
{
    /// <summary>
    /// Action that turns the site limits off or on for ARC Plus units.
    /// </summary>
    [FlowchartSettingsType(FlowchartObjectType.Action, FlowchartSettingsObjectType.SetSiteLimits, "Set Site Limits")]
    [SupportedRemoteControl(TargetSystems.ArcPlus)]
    public class SetSiteLimits : SiteSettingsBase
    {
        [FlowchartObjectProperty(2, "Value", FlowchartObjectPropertyType.OffOn)]
        public OffOn Value { get; set; }

        public SetSiteLimits(ActiveFlowchart myFlowchart) : base(myFlowchart)
        {
        }

        public override string GetDescription()
        {
            // The value is formatted with the enum's own name rather than the GetOffOnString
            // helper.
            return string.Format("Set Site Limits on {0} to {1}", GetSiteName(), Value);
        }
    }
}
