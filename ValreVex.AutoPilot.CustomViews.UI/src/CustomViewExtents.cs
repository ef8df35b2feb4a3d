/*
 * A marker control with no visible shape that records, for a custom view, the pixel size of the
 * display to draw to and a flag for showing the view at 1:1. CustomViewExtentsData carries the
 * same two values as plain properties. Setting ExtentSize stores it and passes it on to the
 * IDrawExtents object from GetExtentsControl when one exists. ParentChanged rejects a second
 * instance among the siblings and then re-applies ExtentSize, while Dispose resets it to 0x0. Most
 * inherited appearance and command properties are hidden from the property grid, and fill and
 * border drawing are suppressed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ValreVex.AutoPilot.CustomViews.UI
{
	public class CustomViewExtentsData : StandardRectangleData
	{
		public System.Drawing.Size ExtentSize
		{
			get; set;
		}

		public bool ScaleOneToOne
		{
			get; set;
		}
	}

	[System.Drawing.ToolboxBitmap(typeof(CustomViewExtents),
		"ToolboxIcons.StandardRectangle.ico")]
	[ValreVex.Core.UI.Design.ToolboxName("Custom View Extents")]
	[HideProperty("Location")]
	[HideProperty("Size")]
	[ValreVex.Core.UI.Design.CategorizedToolboxItem("General")]
	public class CustomViewExtents : ShapeBase, IExtentsOfScreen
	{

		#region Private Data
		/// <summary>
		/// Backing field for ExtentSize; only the property setter also forwards the value to the
		/// extents control.
		/// </summary>
		private Size m_ExtentSize;
		/// <summary>
		/// Backing field for ScaleOneToOne; setting it neither invalidates nor forwards anything.
		/// </summary>
		private bool m_scaleCustomView;
		#endregion

		#region Browsable(False) properties
		[Browsable(false)]
		public override Color BackColor
		{
			// The getter always reports Transparent, whatever the setter stored in the base.
			get { return Color.Transparent; }
			set { base.BackColor = value; }
		}
		
		[Browsable(false)]
		public override int BorderSize
		{
			get { return base.BorderSize; }
			set { base.BorderSize = value; }
		}
		[Browsable(false)]
		public override bool AntiAliased
		{
			get
			{
				return base.AntiAliased;
			}
			set
			{
				base.AntiAliased = value;
			}
		}
		[Browsable(false)]
		public override float MyScale
		{
			get
			{
				return base.MyScale;
			}
			set
			{
				base.MyScale = value;
			}
		}
		[Browsable(false)]
		public override CommandChannelAdaptor CommandAdaptor
		{
			get
			{
				return base.CommandAdaptor;
			}
			set
			{
				base.CommandAdaptor = value;
			}
		}
		[Browsable(false)]
		public override CVKeyBindings MapToKey
		{
			get
			{
				return base.MapToKey;
			}
			set
			{
				base.MapToKey = value;
			}
		}
		[Browsable(false)]
		public override bool RequireCtrlClick
		{
			get
			{
				return base.RequireCtrlClick;
			}
			set
			{
				base.RequireCtrlClick = value;
			}
		}
		[Browsable(false)]
		public override string VerificationMessage
		{
			get
			{
				return base.VerificationMessage;
			}
			set
			{
				base.VerificationMessage = value;
			}
		}
		[Browsable(false)]
		public override Color FillColor
		{
			get
			{
				return base.FillColor;
			}
			set
			{
				base.FillColor = value;
			}
		}
		[Browsable(false)]
		public override double FillOpacity
		{
			get
			{
				return base.FillOpacity;
			}
			set
			{
				base.FillOpacity = value;
			}
		}
		[Browsable(false)]
		public override ShapeFillStyle FillStyle
		{
			get
			{
				return base.FillStyle;
			}
			set
			{
				base.FillStyle = value;
			}
		}
		[Browsable(false)]
		public override DockStyle Dock
		{
			get
			{
				return base.Dock;
			}
			set
			{
				base.Dock = value;
			}
		}
		[Browsable(false)]
		public override bool OverrideDesignMode
		{
			get
			{
				return base.OverrideDesignMode;
			}
			set
			{
				base.OverrideDesignMode = value;
			}
		}
		/// <summary>
		/// Getter-only override, hidden from the grid; the value comes from the base.
		/// </summary>
		[Browsable(false)]
		public override bool WillAdjustColor
		{
			get
			{
				return base.WillAdjustColor;
			}
			
		}
		[Browsable(false)]
		public override StatusChannelAdaptor VisibilityAdaptor
		{
			get
			{
				return base.VisibilityAdaptor;
			}
			set
			{
				base.VisibilityAdaptor = value;
			}
		}
		[Browsable(false)]
		public override StatusVisibility Visibility
		{
			get
			{
				return base.Visibility;
			}
			set
			{
				base.Visibility = value;
			}
		}
		#endregion

		/// <summary>
		/// The size of the extents as measured in Pixels. This represents
		/// the area that the monitor will draw to.
		/// </summary>
		[Category("Appearance")]
		[DisplayName("Extent Size")]
		[Description("The size of the monitor that will display this custom view.")]
		[ReadOnly(false)]
		public Size ExtentSize
		{
			get
			{
				return m_ExtentSize;
			}
			set
			{
				m_ExtentSize = value;
				// If GetExtentsControl returns null, the size is only stored here and is forwarded
				// on a later assignment.
				IDrawExtents extents = GetExtentsControl();
				if (extents != null)
				{
					extents.SetExtents(value);
				}
				Invalidate();
			}
		}


		protected override Size DefaultSize
		{
			get { return new Size(56, 16); }
		}


		[Category("Appearance")]
		[DisplayName("Aspect Ratio")]
		[Description("The aspect ratio of the bounding box.")]
		[ReadOnly(true)]
		public string AspectRatio
		{
			get
			{
				// Reduces the extent by its greatest common divisor. For example, 1920x1080 has a
				// GCD of 120 and gives "16 : 9". If either side is zero or negative the result is
				// an empty string, which also keeps zero away from GCD and the divisions.
				if (ExtentSize.Width > 0)
				{
					if (ExtentSize.Height > 0)
					{
						int gcd = GCD(ExtentSize.Width, ExtentSize.Height);
						int width = ExtentSize.Width / gcd;
						int height = ExtentSize.Height / gcd;
						return string.Format("{0} : {1}", width, height);
					}
				}
				return "";
			}
		}

		[Category("Appearance")]
		[DisplayName("Scale 1:1")]
		[Description("When enabled the custom view will show as 1:1 (no scaling).")]
		[ReadOnly(false)]
		public bool ScaleOneToOne
		{
			get { return m_scaleCustomView; }
			set { m_scaleCustomView = value; }
		}
		/// <summary>
		/// Gets the default value for the ScaleOneToOne property.
		/// </summary>
		/// <returns>
		/// The default ScaleOneToOne.
		/// </returns>
		public virtual bool GetDefaultScaleOneToOne()
		{
			// Because the default is false, ShouldSerializeScaleOneToOne writes the value only
			// when it is true.
			return false;
		}

		/// <summary>
		/// Resets the ScaleOneToOne to its default value.
		/// </summary>
		public virtual void ResetScaleOneToOne()
		{
			ScaleOneToOne = GetDefaultScaleOneToOne();
		}

		/// <summary>
		/// Determines whether the ScaleOneToOne differs from the default value.
		/// </summary>
		/// <returns>
		/// True if the ScaleOneToOne differs from the default value; else false.
		/// </returns>
		public virtual bool ShouldSerializeScaleOneToOne()
		{
			return !ScaleOneToOne.Equals(GetDefaultScaleOneToOne());
		}

		#region Calcs

		/// <summary>
		/// Euclid's algorithm by repeated remainder. GCD(1920, 1080): a becomes 840, b becomes 240,
		/// a becomes 120, b becomes 0, so it returns 120. If both inputs are zero it returns 0.
		/// </summary>
		private static int GCD(int a, int b) {
			while ((a != 0) && (b != 0)) {
				if (a > b) {
					a %= b;
				}
				else {
					b %= a;
				}
			}

			if (a != 0) {
				return a;
			}
			return b;
		}

		#endregion
		#region constructors

		public CustomViewExtents()
			: base()
		{
			// The handler is attached for the whole lifetime of the control.
			ParentChanged += new EventHandler(CustomViewExtents_ParentChanged);
		}

		/// <summary>
		/// Makes sure that there is only 1 extents object per custom view.
		/// </summary>
		private void CustomViewExtents_ParentChanged(object sender, EventArgs e)
		{
			// Throws if any other CustomViewExtents shares the new parent, so assignment under
			// that parent fails before the size is re-applied. When the parent becomes null the
			// check is skipped. After the check, ExtentSize is assigned to itself, which re-runs
			// its setter so the extents control receives the size in the new context.
			if (Parent != null)
			{
				foreach (Control control in Parent.Controls)
				{
					if (control is CustomViewExtents && !Equals(control))
					{
						throw new InvalidOperationException("There is already a Custom View Extents object on the custom view.");
					}
				}
			}
			//Refresh the resolution
			ExtentSize = ExtentSize;
		}

		#endregion constructors

		#region ShapeBase Implementation


		protected override void DrawBorder(Graphics g)
		{
			// do not use the border style of ShapeBase, as this control is invisible
		}

		protected override void DrawShape(Graphics g)
		{
			if (DesignMode)
			{
				// Design mode only: draws the ExtentSize as "(width, height)" in black, placed so
				// the text's bottom-right corner meets the control's bottom-right corner. At
				// runtime nothing is drawn.
				string dimensions = string.Format("({0}, {1})", ExtentSize.Width, ExtentSize.Height);
				SizeF size = g.MeasureString(dimensions, Font);
				Point upperLeftCorner = new Point((int)(Size.Width - size.Width), (int)(Size.Height - size.Height));
				using (Brush brush = new SolidBrush(Color.Black))
				{
					g.DrawString(dimensions, Font, brush, upperLeftCorner);
				}
			}
		}

		protected override void DrawFill(Graphics g)
		{
			// do not draw a fill as this control is not visible
		}

		protected override void Dispose(bool disposing)
		{
			// The base is disposed first; the following zero-size assignment then runs the
			// ExtentSize setter and forwards 0x0 to any extents control found.
			base.Dispose(disposing);
			//dispose of custom view resolution
			ExtentSize = new Size(0, 0);
		}
		#endregion ShapeBase Implementation
	}
}
