using ValreVex.AutoPilot.Framework;
using ValreVex.RemoteControls.ArcPlus;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.Jet.ObjectSettings
{
    /// <summary>
    /// Action that writes a message to a site's event log, offered only on the native target.
    /// </summary>
    [FlowchartSettingsType(FlowchartObjectType.Action, FlowchartSettingsObjectType.LogMessage, "Log Message")]
    [SupportedRemoteControl(TargetSystems.JetNative)]
    public class LogMessageSettings : SiteSettingsBase
    {
        /// <summary>
        /// Changing the site invalidates later properties, since those properties depend on the
        /// selected unit.
        /// </summary>
        [FlowchartObjectProperty(TargetSystems.JetNative, 1, "Site", FlowchartObjectPropertyType.SiteId, InvalidateFollowingProperties = true)]
        public new int SiteId
        {
            get
            {
                return base.SiteId;
            }
            set
            {
                base.SiteId = value;
            }
        }

        /// <summary>
        /// The editor caps the message at 255 characters.
        /// </summary>
        [FlowchartObjectProperty(2, "Message", FlowchartObjectPropertyType.String, 255)]
        public string Message { get; set; }

        public LogMessageSettings(ActiveFlowchart myFlowchart) : base(myFlowchart)
        {
        }

        public override string GetDescription()
        {
            return string.Format(
                "Log message \"{0}\" on {1}",
                this.Message,
                this.GetSiteName());
        }

        public override bool Validate(out string message)
        {
            if (base.Validate(out message))
            {
                // A target system of zero skips the event-support check; otherwise the selected
                // unit must implement ISupportsEvents.
                if (!(this.GetUnit() is ISupportsEvents) && this.MyFlowchart.TargetSystem != 0)
                {
                    message = "The selected site does not support logging events. Please select an ARC Plus, ARC-16, GSC3000 or VRC2500.";
                }
                else if (string.IsNullOrEmpty(this.Message))
                {
                    message = "Please enter a log message.";
                }
            }

            return string.IsNullOrEmpty(message);
        }
    }
}
