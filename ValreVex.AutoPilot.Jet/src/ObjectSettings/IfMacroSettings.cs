using System;
using ValreVex.AutoPilot.Framework;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.Jet.ObjectSettings
{
    /// <summary>
    /// Tests the on or off state of a macro.
    /// </summary>
    [FlowchartSettingsType(FlowchartObjectType.Conditional, FlowchartSettingsObjectType.IfMacro, "If Macro")]
    public class IfMacroSettings : MacroSettingsBase, ISupportsEqualityOperator
    {
        [FlowchartObjectProperty(3, "Operator", FlowchartObjectPropertyType.EqualityOperator)]
        public FlowchartEqualityOperator Operator { get; set; }

        [FlowchartObjectProperty(4, "Value", FlowchartObjectPropertyType.OffOn)]
        public OffOn Value { get; set; }

        public IfMacroSettings(ActiveFlowchart myFlowchart) : base(myFlowchart) { }

        public override string GetDescription()
        {
            IMacro macro = base.GetMacro();
            // Falls back to a name numbered from one when the macro cannot be found or has no
            // name. Example: MacroNumber 0 gives "Macro 1".
            string macroName = (macro != null && !string.IsNullOrEmpty(macro.Name)) ? macro.Name : "Macro " + (MacroNumber + 1);
            return String.Format("If macro {0} {1} {2}",
                macroName,
				GetEqualityOperatorString(Operator),
                GetOffOnString(Value));
        }
    }
}
