/*
 * Holds settings and readings for a composite power monitor view as plain auto-properties on top
 * of the shared view component data, with no logic or validation of its own.
 */
namespace ValreVex.AutoPilot.CustomViews.UI
{
    using System.Drawing;

    public class CompositePowerMonitorData : CustomViewComponentBaseData
    {
        /// <summary>
        /// Nothing here keeps the minimum below the maximum, and both start at zero.
        /// </summary>
        public float MaximumForwardPower { get; set; }

        public float MinimumForwardPower { get; set; }

        public PowerInputUnits PowerUnits { get; set; }

        public float WarningVswr { get; set; }

        public float CriticalVswr { get; set; }

        public float ForwardPower { get; set; }

        public float ReflectedPower { get; set; }
        
        public bool ShowDb { get; set; }

        /// <summary>
        /// The limits and colors are virtual so a derived class can override them, and this class
        /// keeps the limits in no particular order.
        /// </summary>
        public virtual float SecondLowerLimit { get; set; }

        public virtual float FirstLowerLimit { get; set; }

        public virtual float FirstUpperLimit { get; set; }

        public virtual float SecondUpperLimit { get; set; }

        public virtual Color SecondLowerLimitColor { get; set; }

        public virtual Color FirstLowerLimitColor { get; set; }

        public virtual Color FirstUpperLimitColor { get; set; }

        public virtual Color SecondUpperLimitColor { get; set; }

        public virtual Color NormalColor { get; set; }

        /// <summary>
        /// Both adaptors are null until assigned.
        /// </summary>
        public virtual MeterChannelAdaptor ReflectedPowerAdaptor { get; set; }

        public virtual MeterChannelAdaptor ForwardPowerAdaptor { get; set; }
    }
}
