/*
 * A plain property bag for LinearMeterBase's layout settings, adding them to
 * GraphicalMeterBaseData with no defaults, scaling or repaint logic, so values are copied exactly
 * as set.
 */
using System.Drawing;
using Newtonsoft.Json;
using ValreVex.AutoPilot.CustomViews;
using System.Drawing.Drawing2D;

namespace ValreVex.AutoPilot.CustomViews.UI
{
	public class LinearMeterBaseData : GraphicalMeterBaseData
	{
		public int Margin { get; set; }
		public int MeterMargin { get; set; }
		public virtual Orientation Orientation { get; set; }
		public int BandWidth { get; set; }
		public virtual LabelPosition LabelPosition { get; set; }
		public int LabelMargin { get; set; }
		public bool ShowLabels { get; set; }
		public bool ShowTicks { get; set; }
		public LabelPosition TickPosition { get; set; }
		public bool ShowBaseline { get; set; }
		public Color BaselineColor { get; set; }
	}
}
