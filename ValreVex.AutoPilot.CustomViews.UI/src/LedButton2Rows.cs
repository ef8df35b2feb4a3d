using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ValreVex.Core;

namespace ValreVex.AutoPilot.CustomViews.UI
{
	public class LedButton2RowsData : LedButtonData
	{
		/// <summary>
		/// The second line of text in the caption label of the button.
		/// </summary>
		public string Caption2
		{
			get; set;
		}
	}


	/// <summary>
	/// Represents a Light Emitting Diode (LED) illuminated push button that can be shaped
	/// with a rectangular, square, or circular faceplate, surround, and border.
	/// </summary>
	[HideProperty("Image")]
	[HideProperty("ImageAlign")]
	[HideProperty("IsLedMuted")]
	[HideProperty("IsLedConnected")]
	[HideProperty("FlatStyle")]
	[ToolboxBitmap(typeof(LedButton2Rows), 
		"ToolboxIcons.LedButton.ico")]
	[ValreVex.Core.UI.Design.ToolboxName("LED Button (2 Lines)")]
	public class LedButton2Rows : LedButton
	{

		#region Private Data
		private string m_caption2;
		#endregion Private Data

		#region Constructors
		/// <summary>
		/// Initializes a new instance of the LedButton2Rows control.
		/// </summary>
		public LedButton2Rows() : base() {
			this.Height = 48;
		}
		#endregion Constructors


		#region Properties
		[Category("Appearance")]
		[Description("The caption displayed on the button.")]
		[DisplayName("Caption 2")]
		public string Caption2 {
			get { return m_caption2; }
			set {
				m_caption2 = value;
				InvalidateEx();
			}
		}
		#endregion Properties


		#region Render
		/// <summary>
		/// Draws the caption on the button.
		/// </summary>
		/// <param name="e">The paint event arguments.</param>
		/// <param name="caption">The rectangle in which the caption
		/// is to be drawn.</param>
		protected override void DrawCaption(PaintEventArgs e, Rectangle caption) {
			string label = Caption;
			string label2 = Caption2;

			if (label == null) label = "";
			if (label2 == null) label2 = "";

			// Determine the larger of the two labels
			string longest = (label.Length > label2.Length ? label : label2);
			// Get the size of the labels
			SizeF size = e.Graphics.MeasureString(longest, CaptionFont);
			// The caption block is sized from the longer line at double height, so alignment
			// places the two-line pair as one block.
			size.Height *= 2;
			// Get the x and y coordinate for the Text
			float at_x = GetAlignedX(caption, size, 0, CaptionAlign);
			float at_y = GetAlignedY(caption, size, 0, CaptionAlign);

			// Draw the Text
			if ((DesignMode == true) ||
				IsConnected) // enabled
			{
				using (Brush brush = new SolidBrush(ForeColor)) {
					e.Graphics.DrawString(label, CaptionFont, brush, at_x, at_y);
				}
			}
			else // disabled
			{
				// The disabled look draws a light copy one pixel down and right, then the dark
				// text on top, giving an etched effect. The decrement puts the coordinates back
				// for the second row.
				at_x++; at_y++;
				using (Brush brush = new SolidBrush(SystemColors.ControlLightLight)) {
					e.Graphics.DrawString(label, CaptionFont, brush, at_x, at_y);
				}
				at_x--; at_y--;
				using (Brush brush = new SolidBrush(SystemColors.ControlDark)) {
					e.Graphics.DrawString(label, CaptionFont, brush, at_x, at_y);
				}
			}
			// Get the size of the labels
			label = Caption2;
			// This reads Caption2 without the null guard used above; the second row is offset by
			// that line's own measured height.
			size = e.Graphics.MeasureString(label, CaptionFont);
			// Draw the Text
			if ((DesignMode == true) ||
				IsConnected) // enabled
			{
				using (Brush brush = new SolidBrush(ForeColor)) {
					e.Graphics.DrawString(label, CaptionFont, brush, at_x, at_y + size.Height);
				}
			}
			else // disabled
			{
				at_x++; at_y++;
				using (Brush brush = new SolidBrush(SystemColors.ControlLightLight)) {
					e.Graphics.DrawString(label, CaptionFont, brush, at_x, at_y + size.Height);
				}
				at_x--; at_y--;
				using (Brush brush = new SolidBrush(SystemColors.ControlDark)) {
					e.Graphics.DrawString(label, CaptionFont, brush, at_x, at_y + size.Height);
				}
			}
		}
		#endregion Render
	}


	public class LedButton2RowsCenteredData : LedButton2RowsData
	{

	}


	/// <summary>
	/// Represents a Light Emitting Diode (LED) illuminated push button that can be shaped
	/// with a rectangular, square, or circular faceplate, surround, and border.
	/// </summary>
	[ValreVex.Core.UI.Design.ToolboxName("LED Button (2 Lines Centered)")]
	public class LedButton2RowsCentered : LedButton2Rows
	{
		/// <summary>
		/// Draws the caption on the button.
		/// </summary>
		/// <param name="e">The paint event arguments.</param>
		/// <param name="caption">The rectangle in which the caption
		/// is to be drawn.</param>
		protected override void DrawCaption(PaintEventArgs e, Rectangle caption)
		{
			string label = Caption;
			string label2 = Caption2;

			if (label == null) label = "";
			if (label2 == null) label2 = "";

			// Get the size of the labels
			SizeF size = e.Graphics.MeasureString(label, CaptionFont);
			SizeF size2 = e.Graphics.MeasureString(label2, CaptionFont);
			// Each line is aligned on its own doubled-height box, so with centred alignment line
			// one sits a half line above the centre and line two, shifted by half its box, sits
			// below.
			size.Height *= 2;
			size2.Height *= 2;
			// Get the x and y coordinate for the Text
			float at_x = GetAlignedX(caption, size, 0, CaptionAlign);
			float at_y = GetAlignedY(caption, size, 0, CaptionAlign);

			// Draw the Text
			if ((DesignMode == true) ||
				IsConnected) // enabled
			{
				using (Brush brush = new SolidBrush(ForeColor))
				{
					e.Graphics.DrawString(label, CaptionFont, brush, at_x, at_y);
				}
			}
			else // disabled
			{
				at_x++; at_y++;
				using (Brush brush = new SolidBrush(SystemColors.ControlLightLight))
				{
					e.Graphics.DrawString(label, CaptionFont, brush, at_x, at_y);
				}
				at_x--; at_y--;
				using (Brush brush = new SolidBrush(SystemColors.ControlDark))
				{
					e.Graphics.DrawString(label, CaptionFont, brush, at_x, at_y);
				}
			}
			// Get the size of the labels
			label = Caption2;
			// Get the x and y coordinate for the Text
			at_x = GetAlignedX(caption, size2, 0, CaptionAlign);
			at_y = GetAlignedY(caption, size2, 0, CaptionAlign);
			// Draw the Text
			if ((DesignMode == true) || 
				IsConnected) // enabled
			{
				using (Brush brush = new SolidBrush(ForeColor))
				{
					e.Graphics.DrawString(label, CaptionFont, brush, at_x, at_y + size2.Height / 2);
				}
			}
			else // disabled
			{
				at_x++; at_y++;
				using (Brush brush = new SolidBrush(SystemColors.ControlLightLight))
				{
					e.Graphics.DrawString(label, CaptionFont, brush, at_x, at_y + size2.Height / 2);
				}
				at_x--; at_y--;
				using (Brush brush = new SolidBrush(SystemColors.ControlDark))
				{
					e.Graphics.DrawString(label, CaptionFont, brush, at_x, at_y + size2.Height / 2);
				}
			}
		}
	}
}
