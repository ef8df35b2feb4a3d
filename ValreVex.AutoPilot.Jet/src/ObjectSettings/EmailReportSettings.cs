using System;
using ValreVex.AutoPilot.Framework;

namespace ValreVex.AutoPilot.Jet.ObjectSettings
{
    /// <summary>
    /// Only for ArcPlus version 3 and ArcSolo. Template holds an index from 0 to 100.
    /// </summary>
    [FlowchartSettingsType(FlowchartObjectType.Action, FlowchartSettingsObjectType.EmailReport, "Email Report")]
    [SupportedRemoteControl(TargetSystems.ArcPlusVersion3 | TargetSystems.ArcSolo)]
    public class EmailReportSettings : FlowchartObjectSettingsBase
    {
        [FlowchartObjectProperty(0, "Address", FlowchartObjectPropertyType.EmailList)]
        public int EmailList { get; set; }

        [FlowchartObjectProperty(1, "Template", FlowchartObjectPropertyType.EmailTemplate, 0, 100, "")]
        public int Template { get; set; }
        
        /// <summary>
        /// This has no property attribute, so it is not edited as a step property. It is used only
        /// to make the description readable.
        /// </summary>
        public string TemplateName { get; set; }

        public override string GetDescription()
        {
            if (string.IsNullOrEmpty(TemplateName) == true)
            {
                // Templates are shown counted from one, so a Template of 0 is shown as "template
                // 1".
                return string.Format("Email report using template {0}", Template + 1);
            }
            else
            {
                return string.Format("Email report using {0}", TemplateName);
            }
        }

        public EmailReportSettings(ActiveFlowchart myFlowchart)
            : base(myFlowchart)
        {
        }

        public override bool Validate(out string message)
        {
            if (base.Validate(out message) == true)
            {
                // A negative number means that nothing has been chosen; 0 counts as a real list
                // and a real template.
                if (EmailList < 0)
                {
                    message = "Please select an email list.";
                }
                else if (Template < 0)
                {
                    message = "Please select a report template";
                }
            }

            return string.IsNullOrEmpty(message);
        }
    }
}
