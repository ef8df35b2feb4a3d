using ValreVex.AutoPilot.Framework;
using ValreVex.RemoteControls.ArcPlus;

namespace ValreVex.AutoPilot.Jet.ObjectSettings
{
    /// <summary>
    /// Native email action; the recipient and subject are required, but the body may be empty.
    /// </summary>
    [FlowchartSettingsType(FlowchartObjectType.Action, FlowchartSettingsObjectType.SendNativeEmail, "Send Email")]
    [SupportedRemoteControl(TargetSystems.JetNative)]
    public class NativeEmailSettings : FlowchartObjectSettingsBase
    {
        [FlowchartObjectProperty(0, "To", FlowchartObjectPropertyType.String)]
        public string To { get; set; }

        [FlowchartObjectProperty(1, "Subject", FlowchartObjectPropertyType.String)]
        public string Subject { get; set; }

        [FlowchartObjectProperty(2, "Message", FlowchartObjectPropertyType.LongString)]
        public string Message { get; set; }

        public NativeEmailSettings(ActiveFlowchart myFlowchart) : base(myFlowchart)
        {
        }

        public override bool Validate(out string message)
        {
            if (base.Validate(out message))
            {
                // Checks run in order, so a missing recipient is reported before a missing
                // subject.
                if (string.IsNullOrEmpty(this.To))
                {
                    message = "Please enter a \"to\" address.";
                }
                else if (string.IsNullOrEmpty(this.Subject))
                {
                    message = "Please enter a subject.";
                }

            }

            return string.IsNullOrEmpty(message);
        }

        public override string GetDescription()
        {
            // The description shows only the subject, so two emails with the same subject read
            // alike.
            return "Email " + this.Subject;
        }
    }
}
