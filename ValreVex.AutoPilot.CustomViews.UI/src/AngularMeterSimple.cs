/*
 * A toolbox version of AngularMeter that hides many of its layout, tick, label and pointer
 * properties from the property grid. While it sits in the designer, it keeps its size fixed at
 * DefaultSize scaled by MyScale.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ValreVex.AutoPilot.CustomViews.UI
{
	[ToolboxBitmap(typeof(AngularMeter),
		"ToolboxIcons.AngularMeter.ico")]
	[ValreVex.Core.UI.Design.ToolboxName("Angular Meter")]
	[HideProperty("LimitColorMargin")]
	[HideProperty("LimitColorHeight")]
	[HideProperty("InnerArcColor")]
	[HideProperty("OuterArcColor")]
	[HideProperty("ShowInnerArc")]
	[HideProperty("ShowOuterArc")]
	[HideProperty("TopSpacing")]
	[HideProperty("LeftSpacing")]
	[HideProperty("StartDegrees")]
	[HideProperty("RangeDegrees")]
	[HideProperty("Radius")]
	[HideProperty("MeterLabelMargin")]
	[HideProperty("ValueLabelMargin")]
	[HideProperty("ShowTickLabels")]
	[HideProperty("TickLabelMargin")]
	[HideProperty("PointerLength")]
	[HideProperty("PointerWidth")]
	[HideProperty("ShowPointer")]
	[HideProperty("MajorTickLength")]
	[HideProperty("MinorTickLength")]
	[HideProperty("ShowValue")]
	public class AngularMeterSimple : AngularMeter
	{
		
		#region Overrides

		protected override void OnResize(EventArgs e) {
			if (DesignMode) {
				// In design mode any resize attempt is replaced by the scaled default size. For
				// example, a DefaultSize of 200x100 with MyScale 1.5 forces 300x150, so dragging
				// the control to another size has no effect.
				Size = new Size((int)(DefaultSize.Width * MyScale), (int)(DefaultSize.Height * MyScale));
				Invalidate();
			}
			else {
				// Outside the designer, the normal meter resize handling runs unchanged.
				base.OnResize(e);
			}
		}

		#endregion Overrides
	}
}
