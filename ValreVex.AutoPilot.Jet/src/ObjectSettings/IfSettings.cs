using ValreVex.AutoPilot.Framework;
using ValreVex.RemoteControls.ArcPlus;
using ValreVex.RemoteControls.ObjectModel;
using ValreVex.RemoteControls.ObjectModel.Macros;

namespace ValreVex.AutoPilot.Jet.ObjectSettings
{
    /// <summary>
    /// General comparison of two typed values, limited to ARC Plus version 3 and ARC Solo.
    /// </summary>
    [FlowchartSettingsType(FlowchartObjectType.Conditional, FlowchartSettingsObjectType.If, "If")]
    [SupportedRemoteControl(TargetSystems.ArcPlusVersion3 | TargetSystems.ArcSolo)]
    public class IfSettings : TypedValueSettingsBase, ISupportsOperator
    {
        /// <summary>
        /// Both sides use the right-side value type, so either side may hold any value kind a right
        /// side accepts.
        /// </summary>
        [FlowchartObjectProperty(0, "Value", FlowchartObjectPropertyType.RightSideTypedValue)]
        public new TypedValue LeftValue { get; set; }

        [FlowchartObjectProperty(1, "Operator", FlowchartObjectPropertyType.Operator)]
        public new FlowchartOperator Operator { get; set; }

        [FlowchartObjectProperty(2, "Value", FlowchartObjectPropertyType.RightSideTypedValue)]
        public new TypedValue RightValue { get; set; }

        public override string GetDescription()
        {
            return string.Format(
                "If {0} {1} {2}",
                GetTypedValueDescription(this.LeftValue),
                GetOperatorString(this.Operator),
                GetTypedValueDescription(this.RightValue));
        }

        public IfSettings(ActiveFlowchart myFlowchart) : base(myFlowchart)
        {
        }

        /// <summary>
        /// The left side is checked first, so only its message shows when both sides are invalid.
        /// </summary>
        public override bool Validate(out string message)
        {
            if (base.Validate(out message))
            {
                if (!TypedValueIsValid(this.LeftValue))
                {
                    message = "Please enter a valid value for the left side of the comparison.";
                }
                else if (!TypedValueIsValid(this.RightValue))
                {
                    message = "Please enter a valid value for the right side of the comparison.";
                }
            }

            return string.IsNullOrEmpty(message);
        }

        /// <summary>
        /// The operator is passed as its underlying integer, so the FlowchartOperator numbering
        /// must match what ValueComparison expects.
        /// </summary>
        public ValueComparison ToValueComparison()
        {
            return new ValueComparison(
                this.LeftValue,
                this.RightValue,
                (int)this.Operator);
        }
    }
}
