using ValreVex.AutoPilot.Framework;
using ValreVex.RemoteControls.ArcPlus;
using ValreVex.RemoteControls.ObjectModel.Macros;

namespace ValreVex.AutoPilot.Jet.ObjectSettings
{
    /// <summary>
    /// Action that copies a source value into a target value, limited to ARC Plus version 3.
    /// </summary>
    [FlowchartSettingsType(FlowchartObjectType.Action, FlowchartSettingsObjectType.Set, "Set")]
    [SupportedRemoteControl(TargetSystems.ArcPlusVersion3)]
    public class SetSettings : TypedValueSettingsBase
    {
        /// <summary>
        /// The target uses the left-side value type, because only certain kinds of value can be
        /// written to.
        /// </summary>
        [FlowchartObjectProperty(0, "Set", FlowchartObjectPropertyType.LeftSideTypedValue)]
        public new TypedValue TargetValue { get; set; }

        [FlowchartObjectProperty(1, "To", FlowchartObjectPropertyType.RightSideTypedValue)]
        public new TypedValue SourceValue { get; set; }

        public override string GetDescription()
        {
            return string.Format("Set {0} to {1}", GetTypedValueDescription(TargetValue), GetTypedValueDescription(SourceValue));
        }

        public SetSettings(ActiveFlowchart myFlowchart) : base(myFlowchart)
        {
        }

        /// <summary>
        /// The target is checked before the source, so only the first problem is reported.
        /// </summary>
        public override bool Validate(out string message)
        {
            if (base.Validate(out message))
            {
                if (!this.TypedValueIsValid(this.TargetValue))
                {
                    message = "Please select a valid target.";
                }
                else if (!this.TypedValueIsValid(this.SourceValue))
                {
                    message = "Please select a valid source.";
                }
            }

            return string.IsNullOrEmpty(message);
        }
    }
}
