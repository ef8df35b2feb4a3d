/*
 * Bundles the eight controls that make up one gauge so they can be passed around and handled as a
 * unit. The constructor fills every property, and the public setters let any control be swapped
 * out afterwards.
 */
using System.Windows.Forms;
using ValreVex.AutoPilot.CustomViews.UI;
using Label = System.Windows.Forms.Label;

namespace ValreVex.AutoPilot.DefaultViews.Gsc
{
    /// <summary>
    /// Group of controls representing a single gauge.
    /// </summary>
    internal class ControlSet
    {
        public Label MeterLabel { get; set; }
        public Label UnitsLabel { get; set; }
        public LinearMeter LinearMeter { get; set; }
        public TextMeter TextMeter { get; set; }
        public RoundLed Led { get; set; }
        public Label StatusLabel { get; set; }
        public Button CommandA { get; set; }
        public Button CommandB { get; set; }

        /// <summary>
        /// Each argument is stored as given, in the same order as the properties. There are no null
        /// checks, so a missing control stays null.
        /// </summary>
        public ControlSet(Label meterLabel, Label unitsLabel, LinearMeter linearMeter, TextMeter textMeter,
            RoundLed led, Label statusLabel, Button commandA, Button commandB)
        {
            MeterLabel = meterLabel;
            UnitsLabel = unitsLabel;
            LinearMeter = linearMeter;
            TextMeter = textMeter;
            Led = led;
            StatusLabel = statusLabel;
            CommandA = commandA;
            CommandB = commandB;
        }
    }
}
