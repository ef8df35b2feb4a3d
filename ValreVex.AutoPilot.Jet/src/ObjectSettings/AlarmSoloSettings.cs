using System;
using ValreVex.AutoPilot.Framework;

namespace ValreVex.AutoPilot.Jet.ObjectSettings
{
    /// <summary>
    /// ArcSolo version of the alarm action, with a 32 character message and no severity or
    /// priority. Index 3 is left unused.
    /// </summary>
    [FlowchartSettingsType(FlowchartObjectType.Action, FlowchartSettingsObjectType.AlarmSolo, "Alarm")]
    [SupportedRemoteControl(TargetSystems.ArcSolo)]
    public class AlarmSoloSettings : SiteSettingsBase
    {
        [FlowchartObjectProperty(2, "Message", FlowchartObjectPropertyType.String, 32)]
        public string Message { get; set; }

        [FlowchartObjectProperty(4, "Dialout", FlowchartObjectPropertyType.DialoutList)]
        public int Dialout { get; set; }

        [FlowchartObjectProperty(5, "Email", FlowchartObjectPropertyType.EmailList)]
        public int Email { get; set; }

        public override string GetDescription()
        {
            return String.Format("Alarm ({0}) on {1}", Message, GetSiteName());
        }

        public AlarmSoloSettings(ActiveFlowchart myFlowchart)
            : base(myFlowchart)
        {
        }

        public override bool Validate(out string message)
        {
            // A failing site check keeps its own message, so only one problem is reported at a
            // time.
            if (base.Validate(out message) == true)
            {
                if (String.IsNullOrEmpty(Message) == true)
                {
                    message = "Please select an alarm message.";
                }
            }

            return String.IsNullOrEmpty(message);
        }
    }

}
