using ValreVex.AutoPilot.Framework;
using ValreVex.RemoteControls.ArcPlus;

namespace ValreVex.AutoPilot.Jet.ObjectSettings
{
    /// <summary>
    /// Native-only action that turns another flowchart off or on.
    /// </summary>
    [FlowchartSettingsType(FlowchartObjectType.Action, FlowchartSettingsObjectType.SetFlowchart, "Set Flowchart")]
    [SupportedRemoteControl(TargetSystems.JetNative)]
    public class SetFlowchartSettings : FlowchartSettingsBase
    {
        [FlowchartObjectProperty(1, "Value", FlowchartObjectPropertyType.OffOn)]
        public OffOn Value { get; set; }

        public SetFlowchartSettings(ActiveFlowchart myFlowchart) : base(myFlowchart)
        {
        }

        public override string GetDescription()
        {
            return string.Format(
                "Set flowchart {0} to {1}",
                GetFlowchartName(),
                GetOffOnString(this.Value));
        }
    }
}
