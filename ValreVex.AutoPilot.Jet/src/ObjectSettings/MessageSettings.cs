using ValreVex.AutoPilot.Framework;
using ValreVex.RemoteControls.ArcPlus;

namespace ValreVex.AutoPilot.Jet.ObjectSettings
{
    /// <summary>
    /// Action that shows a short text message of at most 32 characters on the remote control.
    /// </summary>
    [FlowchartSettingsType(FlowchartObjectType.Action, FlowchartSettingsObjectType.Message, "Message")]
    [SupportedRemoteControl(TargetSystems.ArcPlusVersion2 | TargetSystems.ArcPlusVersion3 | TargetSystems.Gsc | TargetSystems.ArcSolo)]
    public class MessageSettings : FlowchartObjectSettingsBase
    {
        [FlowchartObjectProperty(0, "Message", FlowchartObjectPropertyType.String, 32)]
        public string Message { get; set; }

        public override string GetDescription()
        {
            return "Message: " + this.Message;
        }

        public MessageSettings(ActiveFlowchart myFlowchart) : base(myFlowchart)
        {
        }

        public override bool Validate(out string message)
        {
            if (base.Validate(out message))
            {
                // A null or empty message fails validation, so the step always carries text.
                if (string.IsNullOrEmpty(this.Message))
                {
                    message = "Please enter a message.";
                }
            }

            return string.IsNullOrEmpty(message);
        }
    }
}
