/*
 * Holds a meter's settings as plain data on top of CustomViewComponentBaseData: a value, its
 * decimal places, two lower and two upper limits each paired with a color, a normal color, and a
 * channel adaptor. Every setter stores its input as given.
 */
namespace ValreVex.AutoPilot.CustomViews.UI
{
    public class MeterBaseData : CustomViewComponentBaseData
    {
        public virtual float Value
        {
            get;
            set;
        }

        public virtual int DecimalPlaces
        {
            get;
            set;
        }

        /// <summary>
        /// Each limit is stored on its own, so nothing here keeps the four limits in order.
        /// </summary>
        public virtual float SecondLowerLimit
        {
            get;
            set;
        }

        public virtual float FirstLowerLimit
        {
            get;
            set;
        }

        public virtual float FirstUpperLimit
        {
            get;
            set;
        }

        public virtual float SecondUpperLimit
        {
            get;
            set;
        }

        public virtual System.Drawing.Color SecondLowerLimitColor
        {
            get;
            set;
        }

        public virtual System.Drawing.Color FirstLowerLimitColor
        {
            get;
            set;
        }

        public virtual System.Drawing.Color FirstUpperLimitColor
        {
            get;
            set;
        }

        public virtual System.Drawing.Color SecondUpperLimitColor
        {
            get;
            set;
        }

        /// <summary>
        /// NormalColor is the only color not paired with a limit.
        /// </summary>
        public virtual System.Drawing.Color NormalColor
        {
            get;
            set;
        }

        public virtual MeterChannelAdaptor ChannelAdaptor
        {
            get;
            set;
        }
    }
}
