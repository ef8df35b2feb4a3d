/*
 * Adds LinearMeter's gradient, pointer offset and pointer style to the LinearMeterBaseData fields.
 */
using Newtonsoft.Json;
using ValreVex.AutoPilot.CustomViews;
using System.Drawing.Drawing2D;

namespace ValreVex.AutoPilot.CustomViews.UI
{
	public class LinearMeterData : LinearMeterBaseData
	{
		public bool UseGradient { get; set; }
		public int PointerOffset { get; set; }
		public MeterPointerStyle PointerStyle { get; set; }
	}
}
