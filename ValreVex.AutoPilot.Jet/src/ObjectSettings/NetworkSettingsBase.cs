using ValreVex.AutoPilot.Framework;
using ValreVex.Core;
using ValreVex.RemoteControls.ArcPlus;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.Jet.ObjectSettings
{
    /// <summary>
    /// Base for steps that pick a unit by a numeric id within a named network.
    /// </summary>
    public abstract class NetworkSettingsBase : FlowchartObjectSettingsBase
    {
        [FlowchartObjectProperty(TargetSystems.JetNative, 0, "Network", FlowchartObjectPropertyType.NetworkName, InvalidateFollowingProperties = true)]
        public string NetworkName { get; set; }

        protected NetworkSettingsBase(ActiveFlowchart myFlowchart) : base(myFlowchart)
        {
        }

        public override bool Validate(out string message)
        {
            if (base.Validate(out message))
            {
                if (string.IsNullOrEmpty(this.NetworkName))
                {
                    message = "Please select a network.";
                }
            }

            return string.IsNullOrEmpty(message);
        }
        
        /// <summary>
        /// Returns null when no unit matches the id.
        /// </summary>
        protected IUnit GetUnit(int unitId)
        {
            IUnit unit = null;
            //Prefer the network selected in this flowchart if available
            if (SiteManager.Networks.Contains(this.NetworkName ?? ""))
            {
                unit = SiteManager.Networks[this.NetworkName].GetUnit(unitId);
            }
            else //Search all networks for a match
            {
                // Fallback search compares only the Alias of ArcUnit units and skips every other
                // unit type.
                foreach (var network in SiteManager.Networks)
                {
                    foreach (var site in network.Sites)
                    {
                        foreach (var u in site.Units)
                        {
                            var arcUnit = u as ArcUnit;
                            if(arcUnit == null) continue;

                            if (arcUnit.Alias == unitId)
                            {
                                // There is no break, so when several units share the alias the
                                // last one found wins.
                                unit = u;
                            }                            
                        }
                    }
                }
            }

            return unit;
        }
    }
}
