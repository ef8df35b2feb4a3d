using ValreVex.AutoPilot.Framework;

namespace ValreVex.AutoPilot.Jet.ObjectSettings
{
    [FlowchartSettingsType(FlowchartObjectType.Action, FlowchartSettingsObjectType.ClearAlarms, "Clear Alarms")]
    [SupportedRemoteControl(TargetSystems.JetNative)]
    public class ClearAlarmsSettings : SiteSettingsBase
    {
        /// <summary>
        /// Redeclared only to add a JetNative property attribute; the value is still stored by the
        /// base.
        /// </summary>
        [FlowchartObjectProperty(TargetSystems.JetNative, 1, "Site", FlowchartObjectPropertyType.SiteId, InvalidateFollowingProperties = true)]
        public new int SiteId { get { return base.SiteId; } set { base.SiteId = value; } }

        public ClearAlarmsSettings(ActiveFlowchart myFlowchart) : base(myFlowchart) { }

        public override string GetDescription()
        {
            return "Clear alarms on " + GetSiteName();
        }
    }
}
