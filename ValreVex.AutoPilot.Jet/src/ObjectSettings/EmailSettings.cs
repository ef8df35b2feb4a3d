using System;
using ValreVex.AutoPilot.Framework;

namespace ValreVex.AutoPilot.Jet.ObjectSettings
{
    /// <summary>
    /// Sends a fixed message, up to 32 characters long, to the chosen email list.
    /// </summary>
    [FlowchartSettingsType(FlowchartObjectType.Action, FlowchartSettingsObjectType.SendEmail, "Send Email")]
    [SupportedRemoteControl(TargetSystems.ArcPlusVersion2 | TargetSystems.ArcPlusVersion3 | TargetSystems.ArcSolo)]
    public class EmailSettings : FlowchartObjectSettingsBase
    {
        [FlowchartObjectProperty(0, "Address", FlowchartObjectPropertyType.EmailList)]
        public int EmailList { get; set; }

        [FlowchartObjectProperty(1, "Message", FlowchartObjectPropertyType.String, 32)]
        public string Message { get; set; }

        public override string GetDescription()
        {
            return String.Format("Email: \"{0}\"", Message);
        }

        public EmailSettings(ActiveFlowchart myFlowchart)
            : base(myFlowchart)
        {
        }

        public override bool Validate(out string message)
        {
            if (base.Validate(out message) == true)
            {
                // The email list is checked first, so an empty message is reported only once a
                // list has been chosen.
                if (EmailList < 0)
                {
                    message = "Please select an email list.";
                }
                else if (String.IsNullOrEmpty(Message) == true)
                {
                    message = "Please enter a message";
                }
            }

            return String.IsNullOrEmpty(message);
        }
    }
}
