using ValreVex.AutoPilot.Framework;
using ValreVex.RemoteControls.ArcPlus;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.Jet.ObjectSettings
{
    /// <summary>
    /// Shared base for steps that address a macro on a site's unit.
    /// </summary>
    public abstract class MacroSettingsBase : SiteSettingsBase
    {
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

        [FlowchartObjectProperty(2, "Macro", FlowchartObjectPropertyType.Macro)]
        public int MacroNumber { get; set; }

        /// <summary>
        /// Returns null if the unit does not support macros or the zero-based macro index is out of
        /// range.
        /// </summary>
        public IMacro GetMacro()
        {
	        ISupportsMacros unit = GetUnit() as ISupportsMacros;
            if (unit == null || unit.Macros == null || this.MacroNumber >= unit.Macros.Count || this.MacroNumber < 0)
            {
                return null;
            }
            return unit.Macros[this.MacroNumber];
        }

        protected MacroSettingsBase(ActiveFlowchart myFlowchart) : base(myFlowchart)
        {
        }

        public override bool Validate(out string message)
        {
            if (base.Validate(out message))
            {
                if (this.MacroNumber < 0)
                {
                    message = "Please select a macro.";
                }
            }

            return string.IsNullOrEmpty(message);
        }
    }
}
