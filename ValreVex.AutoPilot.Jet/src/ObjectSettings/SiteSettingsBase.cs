using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.Jet.ObjectSettings
{
    /// <summary>
    /// Settings of an object that works on one site (unit) of the selected network.
    /// </summary>
    public abstract class SiteSettingsBase : NetworkSettingsBase
    {
        [FlowchartObjectProperty(1, "Site", FlowchartObjectPropertyType.SiteId, InvalidateFollowingProperties = true)]
        public int SiteId { get; set; }

        protected SiteSettingsBase(ActiveFlowchart myFlowchart)
            : base(myFlowchart)
        {
        }

        /// <summary>The selected unit, or null when it is not found.</summary>
        public IUnit GetUnit()
        {
            return GetUnit(this.SiteId);
        }

        /// <summary>The unit's name for descriptions, or the site id when the unit is not found.</summary>
        public string GetSiteName()
        {
            IUnit unit = GetUnit();
            return unit != null ? unit.ToString() : "Site " + this.SiteId;
        }

        public override bool Validate(out string message)
        {
            if (base.Validate(out message) && this.SiteId < 0)
            {
                message = "Please select a site.";
            }

            return string.IsNullOrEmpty(message);
        }
    }
}
