using System;
using ValreVex.AutoPilot.Framework;

namespace ValreVex.AutoPilot.Jet.ObjectSettings
{
    /// <summary>
    /// Alarm action for ArcPlus version 2 and 3 and GSC sites; ArcSolo sites use AlarmSoloSettings
    /// instead. Property indexes start at 2, after the site properties of the base.
    /// </summary>
    [FlowchartSettingsType(FlowchartObjectType.Action, FlowchartSettingsObjectType.Alarm, "Alarm")]
    [SupportedRemoteControl(TargetSystems.ArcPlusVersion2 | TargetSystems.ArcPlusVersion3 | TargetSystems.Gsc)]
    public class AlarmSettings : SiteSettingsBase
    {
        /// <summary>
        /// The last argument is the length limit of 20 characters, which is shorter than the 32
        /// allowed by the Solo variant.
        /// </summary>
        [FlowchartObjectProperty(2, "Message", FlowchartObjectPropertyType.String, 20)]
        public string Message { get; set; }

        [FlowchartObjectProperty(3, "Severity", FlowchartObjectPropertyType.AlarmSeverity)]
        public int Severity { get; set; }

        [FlowchartObjectProperty(4, "Dialout", FlowchartObjectPropertyType.DialoutList)]
        public int Dialout { get; set; }

        [FlowchartObjectProperty(5, "Email", FlowchartObjectPropertyType.EmailList)]
        public int Email { get; set; }

        /// <summary>
        /// Priority is limited to 1 through 255, so the default of 0 fails validation.
        /// </summary>
        [FlowchartObjectProperty(6, "Priority", FlowchartObjectPropertyType.Integer, 1, 255, "")]
        public int Priority { get; set; }

        public override string GetDescription()
        {
            return String.Format("Alarm ({0}) on {1}", Message, GetSiteName());
        }

        public AlarmSettings(ActiveFlowchart myFlowchart)
            : base(myFlowchart)
        {
        }

        public override bool Validate(out string message)
        {
            // The site checks run first, and their message wins over the checks below.
            if (base.Validate(out message) == true)
            {
                if (String.IsNullOrEmpty(Message) == true)
                {
                    message = "Please select an alarm message.";
                }
                else if (Priority <= 0)
                {
                    message = "Please select an alarm priority.";
                }
            }

            // Success is decided by the message staying empty rather than by a separate flag.
            return String.IsNullOrEmpty(message);
        }
    }
}
