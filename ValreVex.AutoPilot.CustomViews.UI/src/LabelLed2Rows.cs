using System.ComponentModel;
using System.Drawing;

namespace ValreVex.AutoPilot.CustomViews.UI
{
	public class LabelLed2RowsData : LabelLedData
	{
		public string OnLabel2
		{
			get; set;
		}

		public string OffLabel2
		{
			get; set;
		}
	}

	/// <summary>
	/// Represents a Light Emitting Diode (LED) indicator that can be shaped
	/// with a rectangular, square, or circular faceplate, surround, and
	/// border.
	/// </summary>
	[System.Drawing.ToolboxBitmap(typeof(LabelLed2Rows),
		"ToolboxIcons.LabelLed.ico")]
	[ValreVex.Core.UI.Design.ToolboxName("Label LED (2 Lines)")]
	public class LabelLed2Rows : LabelLed
	{

		#region Private Data
		private string m_onLabel2;
		private string m_offLabel2;
		#endregion Private Data

		#region Constructor
		/// <summary>
		/// Initializes a new instance of the LabelLed2Rows control.
		/// </summary>
		public LabelLed2Rows() {
			this.Height = 32;
		}
		#endregion Constructor

		#region Properties
		/// <summary>
		/// Gets or sets the caption displayed on the LED.
		/// </summary>
		[Category("Labels")]
		[Description("The caption displayed on the LED when its value is True (On).")]
		[DisplayName("On Label 2")]
		public string OnLabel2 {
			get { return m_onLabel2; }
			set {
				m_onLabel2 = value;

				// Redraw the LED
				Invalidate();
			}
		}

		[Category("Labels")]
		[Description("The caption displayed on the LED when its value is False (Off).")]
		[DisplayName("Off Label 2")]
		public string OffLabel2 {
			get { return m_offLabel2; }
			set {
				m_offLabel2 = value;

				// Redraw the LED
				Invalidate();
			}
		}
		#endregion Properties

		#region Render
		/// <summary>
		/// Draws the caption.
		/// </summary>
		/// <param name="g">The graphics state.</param>
		protected override void DrawLabel(Graphics g) {
			// The first row shares height-based placement with the second: the block is measured
			// with the longer text and twice its line height, so both rows fit in the aligned
			// area.
			string label = Value ? OnLabel : OffLabel;
			string label2 = Value ? OnLabel2 : OffLabel2;

			if (label == null) label = "";
			if (label2 == null) label2 = "";

			// An offline channel replaces both rows with a single "No Data" line.
			if ((ChannelAdaptor != null) && (ChannelAdaptor.IsOnline == false)) {
				label = NoData;
				label2 = "";
			}
			// Determine the larger of the two labels
			string longest = (label.Length > label2.Length ? label : label2);
			// Get the height of the label (one row)
			SizeF labelSize = g.MeasureString(longest, Font);
			labelSize.Height *= 2;
			// Get the point for the label text
			PointF labelPoint = GetLabelPoint(labelSize);
			// Draw the LED label
			Color labelColor = Value ? OnLabelColor : OffLabelColor;
			using (Brush brush = new SolidBrush(AdjustColor(labelColor))) {
				g.DrawString(label, Font, brush, labelPoint.X, labelPoint.Y);
			}
			// Draw the LED label
			labelSize = g.MeasureString(label2, Font);
			labelColor = Value ? OnLabelColor : OffLabelColor;
			using (Brush brush = new SolidBrush(AdjustColor(labelColor))) {
				// The second row sits one measured line below the first; an empty second label is
				// measured with the font's line height.
				g.DrawString(label2, Font, brush, labelPoint.X, labelPoint.Y + labelSize.Height);
			}
		}
		#endregion
	}


	public class LabelLed2RowsCenteredData : LabelLed2RowsData
	{
	}


	[ValreVex.Core.UI.Design.ToolboxName("Label LED (2 Lines Centered)")]
	public class LabelLed2RowsCentered : LabelLed2Rows
	{

		#region render
		protected override void DrawLabel(Graphics g)
		{
			string label = Value ? OnLabel : OffLabel;
			string label2 = Value ? OnLabel2 : OffLabel2;

			if (label == null) label = "";
			if (label2 == null) label2 = "";

			if ((ChannelAdaptor != null) && (ChannelAdaptor.IsOnline == false))
			{
				label = NoData;
				label2 = "";
			}

			// Get the height of the first label
			SizeF labelSize = g.MeasureString(label, Font);
			// Get the point for the label text
			PointF labelPoint = GetLabelPoint(labelSize);
			// Draw the LED label
			Color labelColor = Value ? OnLabelColor : OffLabelColor;
			using (Brush brush = new SolidBrush(AdjustColor(labelColor))) {
				// Both rows are positioned as if each were alone, then moved half a line up or
				// down, so the pair straddles the centre that GetLabelPoint gives.
				g.DrawString(label, Font, brush, labelPoint.X, labelPoint.Y - labelSize.Height / 2);
			}
			// Get the height of the second label
			labelSize = g.MeasureString(label2, Font);
			// Get the point for the second label text
			labelPoint = GetLabelPoint(labelSize);
			// Draw the LED label
			labelColor = Value ? OnLabelColor : OffLabelColor;
			using (Brush brush = new SolidBrush(AdjustColor(labelColor))) {
				g.DrawString(label2, Font, brush, labelPoint.X, labelPoint.Y + labelSize.Height / 2);
			}
		}

		/// <summary>
		/// Overrides the LabelAlignment property to remove it from the description
		/// window of the property editor panel.
		/// </summary>
		[Browsable(false)]
		public override ContentAlignment LabelAlignment
		{
			get
			{
				return base.LabelAlignment;
			}
			set
			{
				base.LabelAlignment = value;
			}
		}
		#endregion render
	}
}
