using ValreVex.AutoPilot.Framework;
using ValreVex.RemoteControls.ArcPlus;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.Jet.ObjectSettings
{
    /// <summary>
    /// Action that turns a macro off or on.
    /// </summary>
    [FlowchartSettingsType(FlowchartObjectType.Action, FlowchartSettingsObjectType.SetMacro, "Set Macro")]
    public class SetMacroSettings : MacroSettingsBase
    {
        [FlowchartObjectProperty(3, "Value", FlowchartObjectPropertyType.OffOn)]
        public OffOn Value { get; set; }

        public SetMacroSettings(ActiveFlowchart myFlowchart) : base(myFlowchart)
        {
        }

        public override string GetDescription()
        {
            var macro = this.GetMacro();
            // An unresolved or unnamed macro falls back to a one-based label, so macro 0 reads
            // "Macro 1".
            string macroName = macro != null && !string.IsNullOrEmpty(macro.Name) ? macro.Name : "Macro " + (this.MacroNumber + 1);
            return string.Format(
                "Set macro {0} to {1}",
                macroName,
                GetOffOnString(this.Value));
        }
    }
}
