/*
 * Holds nominal bar meter settings as plain auto-properties on top of the linear meter base data.
 */
using ValreVex.RemoteControls.ArcSolo;

namespace ValreVex.AutoPilot.CustomViews.UI
{
    public class NominalBarMeterData : LinearMeterBaseData
    {
        public int PointerOffset { get; set; }

        public bool AutoPointerLength { get; set; }

        public float NominalValue { get; set; }

        public float MaximumValueOverage { get; set; }

        /// <summary>
        /// As an overriding auto-property, this stores its own value and never calls the base
        /// accessors.
        /// </summary>
        public override float MaximumValue { get; set; }
    } //NominalBarMeterData
}
