#region Using directives

using ValreVex.AutoPilot.CustomViews;
using System.Drawing;

#endregion

namespace ValreVex.AutoPilot.CustomViews.UI
{
    /// <summary>
    /// Represents an analog meter where the pointer moves in a vertical
    /// direction on a 90 degree dial.
    /// </summary>
    [System.Drawing.ToolboxBitmap(typeof(RightAngleMeter), "ToolboxIcons.RightAngleMeter.ico")]
    [Core.UI.Design.ToolboxName("Right Angle Meter")]
    public class RightAngleMeter : AngularMeter
    {
        /// <summary>
        /// Gets the default meter label margin.
        /// </summary>
        /// <value></value>
        /// <returns>The default meter label margin.</returns>
        public override int GetDefaultMeterLabelMargin()
        {
            return 5;
        }

        /// <summary>
        /// Gets the default decimal places.
        /// </summary>
        /// <value></value>
        /// <returns>The default decimal places.</returns>
        public override int GetDefaultTickDecimalPlaces()
        {
            return 0;
        }

        /// <summary>
        /// Gets the default tick label margin.
        /// </summary>
        /// <value></value>
        /// <returns>The default tick label margin.</returns>
        public override int GetDefaultTickLabelMargin()
        {
            return 12;
        }

        /// <summary>
        /// Gets the default size of the control.
        /// </summary>
        /// <value></value>
        protected override Size DefaultSize
        {
            get
            {
                return new Size(128, 144);
            }
        }

        /// <summary>
        /// Retrieves the default left spacing.
        /// </summary>
        /// <returns>The default left spacing.</returns>
        public override int GetDefaultLeftSpacing()
        {
            return 40;
        }

        /// <summary>
        /// Retrieves the default radius.
        /// </summary>
        /// <returns>The default radius.</returns>
        public override int GetDefaultRadius()
        {
            return 70;
        }

        /// <summary>
        /// Retrieves the default degrees of the main range.
        /// </summary>
        /// <returns>The default range degrees.</returns>
        public override float GetDefaultRangeDegrees()
        {
            // A 90 degree sweep starting at 180 degrees gives a quarter circle dial.
            return 90;
        }

        /// <summary>
        /// Retrieves the default start angle for the pointer.
        /// </summary>
        /// <returns>The default start degrees.</returns>
        public override float GetDefaultStartDegrees()
        {
            return 180;
        }

        /// <summary>
        /// Retrieves the default top spacing.
        /// </summary>
        /// <returns>The default top spacing.</returns>
        public override int GetDefaultTopSpacing()
        {
            return 50;
        }

        /// <summary>
        /// Retrieves the default pointer length.
        /// </summary>
        /// <returns>The default pointer length.</returns>
        public override int GetDefaultPointerLength()
        {
            return 78;
        }

        /// <summary>
        /// Retrieves the default major tick count.
        /// </summary>
        /// <returns>The default major tick count.</returns>
        public override int GetDefaultMajorTickCount()
        {
            // These tick defaults match the quarter dial and the 70 px radius.
            return 5;
        }

        /// <summary>
        /// Retrieves the default major tick length.
        /// </summary>
        /// <returns>The default major tick length.</returns>
        public override int GetDefaultMajorTickLength()
        {
            return 8;
        }

        /// <summary>
        /// Retrieves the default minor tick count.
        /// </summary>
        /// <returns>The default minor tick count.</returns>
        public override int GetDefaultMinorTickCount()
        {
            return 3;
        }

        /// <summary>
        /// Retrieves the default minor tick length.
        /// </summary>
        /// <returns>The default minor tick length.</returns>
        public override int GetDefaultMinorTickLength()
        {
            return 4;
        }
    }
}
