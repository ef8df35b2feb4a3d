using System;
using Infragistics.Documents.Reports.Utils;

namespace Infragistics.Documents.Reports.Graphics
{
	#region HatchStylePattern
	/// <summary>
	/// Each array is the bitmap for the HatchStyle value of the same name, one byte per row.
	/// GetStylePattern returns these arrays themselves, not copies, so writing into a returned
	/// array changes the pattern for every brush that uses that style.
	/// </summary>
	internal static class HatchStylePattern
	{
		public static byte[] BackwardDiagonal = new byte[] { 0x01, 0x02, 0x04, 0x08, 0x10, 0x20, 0x40, 0x80 };
		public static byte[] Cross = new byte[8] { 0xff, 0x80, 0x80, 0x80, 0x80, 0x80, 0x80, 0x80 };
		public static byte[] DiagonalBrick = new byte[8] { 0x01, 0x02, 0x04, 0x08, 0x18, 0x24, 0x42, 0x81 };
		public static byte[] DiagonalCross = new byte[8] { 0x82, 0x44, 0x28, 0x10, 0x28, 0x44, 0x82, 0x01 };
		public static byte[] Divot = new byte[8] { 0x05, 0x00, 0x00, 0x50, 0x20, 0x00, 0x00, 0x02 };
		public static byte[] ForwardDiagonal = new byte[8] { 0x80, 0x40, 0x20, 0x10, 0x08, 0x04, 0x02, 0x01 };
		public static byte[] Horizontal = new byte[8] { 0xff, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
		public static byte[] HorizontalBrick = new byte[8] { 0xff, 0x88, 0x88, 0x88, 0xff, 0x22, 0x22, 0x22 };
		public static byte[] OutlinedDiamond = new byte[8] { 0x82, 0x44, 0x28, 0x10, 0x28, 0x44, 0x82, 0x01 };
		public static byte[] Percent05 = new byte[8] { 0x80, 0x00, 0x00, 0x00, 0x08, 0x00, 0x00, 0x00 };
		public static byte[] Percent10 = new byte[8] { 0x80, 0x00, 0x08, 0x00, 0x80, 0x00, 0x08, 0x00 };
		public static byte[] Percent20 = new byte[8] { 0x88, 0x00, 0x22, 0x00, 0x88, 0x00, 0x22, 0x00 };
		public static byte[] Percent25 = new byte[8] { 0x88, 0x22, 0x88, 0x22, 0x88, 0x22, 0x88, 0x22 };
		public static byte[] Percent30 = new byte[8] { 0xaa, 0x44, 0xaa, 0x11, 0xaa, 0x44, 0xaa, 0x11 };
		public static byte[] Percent40 = new byte[8] { 0xaa, 0x55, 0xaa, 0x51, 0xaa, 0x55, 0xaa, 0x15 };
		public static byte[] Percent50 = new byte[8] { 0xaa, 0x55, 0xaa, 0x55, 0xaa, 0x55, 0xaa, 0x55 };
		public static byte[] Percent60 = new byte[8] { 0xee, 0x55, 0xbb, 0x55, 0xee, 0x55, 0xbb, 0x55 };
		public static byte[] Percent70 = new byte[8] { 0x77, 0xdd, 0x77, 0xdd, 0x77, 0xdd, 0x77, 0xdd };
		public static byte[] Percent75 = new byte[8] { 0x77, 0xff, 0xdd, 0xff, 0x77, 0xff, 0xdd, 0xff };
		public static byte[] Percent80 = new byte[8] { 0xef, 0xff, 0xfe, 0xff, 0xef, 0xff, 0xfe, 0xff };
		public static byte[] Percent90 = new byte[8] { 0xff, 0xff, 0xff, 0xf7, 0xff, 0xff, 0xff, 0x7f };
		public static byte[] Shingle = new byte[8] { 0x03, 0x84, 0x48, 0x30, 0x0c, 0x02, 0x01, 0x01 };
		public static byte[] SolidDiamond = new byte[8] { 0x10, 0x38, 0x7c, 0xfe, 0x7c, 0x38, 0x10, 0x00 };
		public static byte[] Sphere = new byte[8] { 0x77, 0x89, 0x8f, 0x8f, 0x77, 0x98, 0xf8, 0xf8 };
		public static byte[] Trellis = new byte[8] { 0xff, 0x66, 0xff, 0x99, 0xff, 0x66, 0xff, 0x99 };
		public static byte[] Vertical = new byte[8] { 0x80, 0x80, 0x80, 0x80, 0x80, 0x80, 0x80, 0x80 };
		public static byte[] Wave = new byte[8] { 0x00, 0x18, 0x25, 0xc0, 0x00, 0x18, 0x25, 0xc0 };
		public static byte[] Weave = new byte[8] { 0x88, 0x54, 0x22, 0x45, 0x88, 0x14, 0x22, 0x51 };
		public static byte[] ZigZag = new byte[8] { 0x81, 0x42, 0x24, 0x18, 0x81, 0x42, 0x24, 0x18 };
	}
	#endregion HatchStylePattern
	
	/// <summary>
	/// Used internally.
	/// </summary>
	public class HatchBrush : DirectBrush
	{
		#region Member vars

		private HatchStyle _style;
		private Color _foreColor;
		private Color _backColor;
		/// <summary>
		/// Held weakly so the cached native brush can be collected while this object lives on.
		/// ToNative rebuilds it when the target is gone, and each setter clears it so the next call
		/// reflects the change.
		/// </summary>
		private WeakReference _nativeBrush;

		#endregion Member vars

		#region Constructor
		/// <summary>
		/// Initializes a new instance of the HatchBrush class
		/// with the specified patterns and colors.
		/// </summary>
		public HatchBrush(HatchStyle style, Color foreColor, Color backColor)
		{
			if(foreColor == null)
				throw new ArgumentNullException("foreColor");
			if(backColor == null)
				throw new ArgumentNullException("backColor");
			_style = style;
			_foreColor = foreColor;
			_backColor = backColor;
		}
		/// <summary>
		/// Copies the style and colours out of a System.Drawing brush and keeps no reference to it.
		/// A style with no case below leaves _style at its default enum value.
		/// </summary>
		public HatchBrush(System.Drawing.Drawing2D.HatchBrush brush)
		{
			if ( brush == null )
				throw new ArgumentNullException( "brush" );

			switch( brush.HatchStyle )
			{
				case System.Drawing.Drawing2D.HatchStyle.BackwardDiagonal: _style = HatchStyle.BackwardDiagonal; break;
				case System.Drawing.Drawing2D.HatchStyle.Cross: _style = HatchStyle.Cross; break;
				case System.Drawing.Drawing2D.HatchStyle.DiagonalBrick: _style = HatchStyle.DiagonalBrick; break;
				case System.Drawing.Drawing2D.HatchStyle.DiagonalCross: _style = HatchStyle.DiagonalCross; break;
				case System.Drawing.Drawing2D.HatchStyle.Divot: _style = HatchStyle.Divot; break;
				case System.Drawing.Drawing2D.HatchStyle.ForwardDiagonal: _style = HatchStyle.ForwardDiagonal; break;
				case System.Drawing.Drawing2D.HatchStyle.Horizontal: _style = HatchStyle.Horizontal; break;
				case System.Drawing.Drawing2D.HatchStyle.HorizontalBrick: _style = HatchStyle.HorizontalBrick; break;
				case System.Drawing.Drawing2D.HatchStyle.OutlinedDiamond: _style = HatchStyle.OutlinedDiamond; break;
				case System.Drawing.Drawing2D.HatchStyle.Percent05: _style = HatchStyle.Percent05; break;
				case System.Drawing.Drawing2D.HatchStyle.Percent10: _style = HatchStyle.Percent10; break;
				case System.Drawing.Drawing2D.HatchStyle.Percent20: _style = HatchStyle.Percent20; break;
				case System.Drawing.Drawing2D.HatchStyle.Percent25: _style = HatchStyle.Percent25; break;
				case System.Drawing.Drawing2D.HatchStyle.Percent30: _style = HatchStyle.Percent30; break;
				case System.Drawing.Drawing2D.HatchStyle.Percent40: _style = HatchStyle.Percent40; break;
				case System.Drawing.Drawing2D.HatchStyle.Percent50: _style = HatchStyle.Percent50; break;
				case System.Drawing.Drawing2D.HatchStyle.Percent60: _style = HatchStyle.Percent60; break;
				case System.Drawing.Drawing2D.HatchStyle.Percent70: _style = HatchStyle.Percent70; break;
				case System.Drawing.Drawing2D.HatchStyle.Percent75: _style = HatchStyle.Percent75; break;
				case System.Drawing.Drawing2D.HatchStyle.Percent80: _style = HatchStyle.Percent80; break;
				case System.Drawing.Drawing2D.HatchStyle.Percent90: _style = HatchStyle.Percent90; break;
				case System.Drawing.Drawing2D.HatchStyle.Shingle: _style = HatchStyle.Shingle; break;
				case System.Drawing.Drawing2D.HatchStyle.SolidDiamond: _style = HatchStyle.SolidDiamond; break;
				case System.Drawing.Drawing2D.HatchStyle.Sphere: _style = HatchStyle.Sphere; break;
				case System.Drawing.Drawing2D.HatchStyle.Trellis: _style = HatchStyle.Trellis; break;
				case System.Drawing.Drawing2D.HatchStyle.Vertical: _style = HatchStyle.Vertical; break;
				case System.Drawing.Drawing2D.HatchStyle.Wave: _style = HatchStyle.Wave; break;
				case System.Drawing.Drawing2D.HatchStyle.Weave: _style = HatchStyle.Weave; break;
				case System.Drawing.Drawing2D.HatchStyle.ZigZag: _style = HatchStyle.ZigZag; break;
			}

			_foreColor = new Color( brush.ForegroundColor );
			_backColor = new Color( brush.BackgroundColor );
		}
		#endregion Constructor

		#region Properties
		/// <summary>
		/// Gets/sets the color of the hatch pattern's background.
		/// </summary>
		public Color BackColor
		{
			get{ return _backColor; }
			set
			{
				SealableBase.VerifyNotSealed( this );
				if(value == null)
					throw new ArgumentNullException();
				_backColor = value;
				_nativeBrush = null;
			}
		}

		/// <summary>
		/// Gets/sets the color of the hatch pattern itself.
		/// </summary>
		public Color ForeColor
		{
			get{ return _foreColor; }
			set
			{
				SealableBase.VerifyNotSealed( this );
				if(value == null)
					throw new ArgumentNullException();
				_foreColor = value;
				_nativeBrush = null;
			}
		}

		/// <summary>
		/// Gets/sets the hatch style of the hatch brush.
		/// </summary>
		public HatchStyle Style
		{
			get { return _style; }
			set
			{
				SealableBase.VerifyNotSealed( this );
				_style = value;
				_nativeBrush = null;
			}
		}
		#endregion Properties

		#region Methods

		/// <summary>
		/// Call this instead of MemberwiseClone() because Clone should return a plain mutable copy, not inherit sealed'ness.
		/// </summary>
		/// <returns></returns>
		public override Brush Clone()
		{
			// Passes the same Color instances to the copy. The copy does not share this brush's
			// sealed state or its cached native brush.
			return new HatchBrush(this.Style, this.ForeColor, this.BackColor);
		}

		/// <summary>
		/// Returns the cached native brush while the weak reference still holds it. Otherwise it
		/// builds a new one and caches that. Callers may get the same instance back on later calls.
		/// </summary>
		internal override System.Drawing.Brush ToNative()
		{
			object brush = Utilities.GetWeakReferenceTarget( _nativeBrush );

			if ( brush != null )
				return (System.Drawing.Brush)brush;

			// A style that no case matches maps to Cross, the same fallback GetStylePattern uses.
			System.Drawing.Drawing2D.HatchStyle style = System.Drawing.Drawing2D.HatchStyle.Cross;
			switch( this.Style )
			{
				case HatchStyle.BackwardDiagonal: style = System.Drawing.Drawing2D.HatchStyle.BackwardDiagonal; break;
				case HatchStyle.Cross: style = System.Drawing.Drawing2D.HatchStyle.Cross; break;
				case HatchStyle.DiagonalBrick: style = System.Drawing.Drawing2D.HatchStyle.DiagonalBrick; break;
				case HatchStyle.DiagonalCross: style = System.Drawing.Drawing2D.HatchStyle.DiagonalCross; break;
				case HatchStyle.Divot: style = System.Drawing.Drawing2D.HatchStyle.Divot; break;
				case HatchStyle.ForwardDiagonal: style = System.Drawing.Drawing2D.HatchStyle.ForwardDiagonal; break;
				case HatchStyle.Horizontal: style = System.Drawing.Drawing2D.HatchStyle.Horizontal; break;
				case HatchStyle.HorizontalBrick: style = System.Drawing.Drawing2D.HatchStyle.HorizontalBrick; break;
				case HatchStyle.OutlinedDiamond: style = System.Drawing.Drawing2D.HatchStyle.OutlinedDiamond; break;
				case HatchStyle.Percent05: style = System.Drawing.Drawing2D.HatchStyle.Percent05; break;
				case HatchStyle.Percent10: style = System.Drawing.Drawing2D.HatchStyle.Percent10; break;
				case HatchStyle.Percent20: style = System.Drawing.Drawing2D.HatchStyle.Percent20; break;
				case HatchStyle.Percent25: style = System.Drawing.Drawing2D.HatchStyle.Percent25; break;
				case HatchStyle.Percent30: style = System.Drawing.Drawing2D.HatchStyle.Percent30; break;
				case HatchStyle.Percent40: style = System.Drawing.Drawing2D.HatchStyle.Percent40; break;
				case HatchStyle.Percent50: style = System.Drawing.Drawing2D.HatchStyle.Percent50; break;
				case HatchStyle.Percent60: style = System.Drawing.Drawing2D.HatchStyle.Percent60; break;
				case HatchStyle.Percent70: style = System.Drawing.Drawing2D.HatchStyle.Percent70; break;
				case HatchStyle.Percent75: style = System.Drawing.Drawing2D.HatchStyle.Percent75; break;
				case HatchStyle.Percent80: style = System.Drawing.Drawing2D.HatchStyle.Percent80; break;
				case HatchStyle.Percent90: style = System.Drawing.Drawing2D.HatchStyle.Percent90; break;
				case HatchStyle.Shingle: style = System.Drawing.Drawing2D.HatchStyle.Shingle; break;
				case HatchStyle.SolidDiamond: style = System.Drawing.Drawing2D.HatchStyle.SolidDiamond; break;
				case HatchStyle.Sphere: style = System.Drawing.Drawing2D.HatchStyle.Sphere; break;
				case HatchStyle.Trellis: style = System.Drawing.Drawing2D.HatchStyle.Trellis; break;
				case HatchStyle.Vertical: style = System.Drawing.Drawing2D.HatchStyle.Vertical; break;
				case HatchStyle.Wave: style = System.Drawing.Drawing2D.HatchStyle.Wave; break;
				case HatchStyle.Weave: style = System.Drawing.Drawing2D.HatchStyle.Weave; break;
				case HatchStyle.ZigZag: style = System.Drawing.Drawing2D.HatchStyle.ZigZag; break;
			}

			System.Drawing.Brush nativeBrush = new System.Drawing.Drawing2D.HatchBrush( style, _foreColor.ToNative(), _backColor.ToNative() );
			_nativeBrush = new WeakReference( nativeBrush );
			return nativeBrush;
		}
		#endregion Methods

		#region DirectBrushType Implementation

		public override BrushType Type { get { return BrushType.Hatch; } }

		#endregion DirectBrushType Implementation

		/// <summary>
		/// Returns the bitmap rows for this brush's current Style. Read Style again after a change
		/// rather than keeping an earlier result.
		/// </summary>
		internal byte[] GetStylePattern()
		{
			return HatchBrush.GetStylePattern( this );
		}

		/// <summary>
		/// Any style that no case matches falls back to the Cross pattern. This matches the Cross
		/// fallback in ToNative, so the native brush and the bitmap agree for such a style.
		/// </summary>
		internal static byte[] GetStylePattern( HatchBrush brush )
		{
			byte[] pattern = HatchStylePattern.Cross;

			HatchStyle style = brush.Style;

			switch( style )
			{
				case HatchStyle.BackwardDiagonal: pattern = HatchStylePattern.BackwardDiagonal; break;
				case HatchStyle.Cross: pattern = HatchStylePattern.Cross; break;
				case HatchStyle.DiagonalBrick: pattern = HatchStylePattern.DiagonalBrick; break;
				case HatchStyle.DiagonalCross: pattern = HatchStylePattern.DiagonalCross; break;
				case HatchStyle.Divot: pattern = HatchStylePattern.Divot; break;
				case HatchStyle.ForwardDiagonal: pattern = HatchStylePattern.ForwardDiagonal; break;
				case HatchStyle.Horizontal: pattern = HatchStylePattern.Horizontal; break;
				case HatchStyle.HorizontalBrick: pattern = HatchStylePattern.HorizontalBrick; break;
				case HatchStyle.OutlinedDiamond: pattern = HatchStylePattern.OutlinedDiamond; break;
				case HatchStyle.Percent05: pattern = HatchStylePattern.Percent05; break;
				case HatchStyle.Percent10: pattern = HatchStylePattern.Percent10; break;
				case HatchStyle.Percent20: pattern = HatchStylePattern.Percent20; break;
				case HatchStyle.Percent25: pattern = HatchStylePattern.Percent25; break;
				case HatchStyle.Percent30: pattern = HatchStylePattern.Percent30; break;
				case HatchStyle.Percent40: pattern = HatchStylePattern.Percent40; break;
				case HatchStyle.Percent50: pattern = HatchStylePattern.Percent50; break;
				case HatchStyle.Percent60: pattern = HatchStylePattern.Percent60; break;
				case HatchStyle.Percent70: pattern = HatchStylePattern.Percent70; break;
				case HatchStyle.Percent75: pattern = HatchStylePattern.Percent75; break;
				case HatchStyle.Percent80: pattern = HatchStylePattern.Percent80; break;
				case HatchStyle.Percent90: pattern = HatchStylePattern.Percent90; break;
				case HatchStyle.Shingle: pattern = HatchStylePattern.Shingle; break;
				case HatchStyle.SolidDiamond: pattern = HatchStylePattern.SolidDiamond; break;
				case HatchStyle.Sphere: pattern = HatchStylePattern.Sphere; break;
				case HatchStyle.Trellis: pattern = HatchStylePattern.Trellis; break;
				case HatchStyle.Vertical: pattern = HatchStylePattern.Vertical; break;
				case HatchStyle.Wave: pattern = HatchStylePattern.Wave; break;
				case HatchStyle.Weave: pattern = HatchStylePattern.Weave; break;
				case HatchStyle.ZigZag: pattern = HatchStylePattern.ZigZag; break;
			}

			return pattern;
		}
	}

	/// <summary>
	/// Internal use only.
	/// </summary>
	public class RadialGradientDirectBrush : DirectBrush
	{
		#region Member vars

		private ColorBlend _blend;
		private Point _center;
		private float _radiusX;
		private float _radiusY;
		private Point _focus;
		private Matrix _transform;
		private WeakReference _nativeBrush;
		private bool _circular;

		#endregion Member vars

		#region Constructor
		/// <summary>
		/// Center, focus, transform and blend are stored by reference, not copied. Changing them
		/// afterwards through their own members does not clear the cached native brush.
		/// </summary>
		public RadialGradientDirectBrush(ColorBlend blend, Point center, float radiusX, float radiusY, Point focus, Matrix transform)
		{
			if(blend == null)
				throw new ArgumentNullException("blend");
			if(center == null)
				throw new ArgumentNullException("center");
			if(focus == null)
				throw new ArgumentNullException("focus");
			if(transform == null)
				throw new ArgumentNullException("transform");
			_blend = blend;
			_center = center;
			_radiusX = radiusX;
			_radiusY = radiusY;
			_focus = focus;
			_transform = transform;
		}
		public RadialGradientDirectBrush(System.Drawing.Drawing2D.PathGradientBrush brush)
		{
			if ( brush == null )
				throw new ArgumentNullException( "brush" );

			_blend = null;
			// A PathGradientBrush with no interpolation colours set reports a single Color.Empty
			// entry. In that case, or when reading or converting the colours throws, the blend is
			// rebuilt below from the centre and surround colours.
			if (brush.InterpolationColors.Colors.Length != 1 || brush.InterpolationColors.Colors[0] != System.Drawing.Color.Empty)
			{
				try { _blend = new ColorBlend( brush.InterpolationColors ); } catch { }
			}

			if ( _blend == null )
			{
				// Two stops: CenterColor at position 0 and the first SurroundColor at position 1.
				// Any further surround colours are dropped.
				_blend = new ColorBlend();
				_blend.Add( new Color( brush.CenterColor ), 0 );
				_blend.Add( new Color( brush.SurroundColors[0] ), 1 );
			}

			// The ellipse is recovered from the path's bounding rectangle. For example, a
			// rectangle at (10,20) that is 40×30 gives radii 20 and 15 and a centre of (30,35).
			_radiusX =  brush.Rectangle.Width / 2;
			_radiusY =  brush.Rectangle.Height / 2;
			_center = new Point( brush.Rectangle.Left + _radiusX, brush.Rectangle.Top + _radiusY );
			// The native CenterPoint becomes Focus, the point the blend starts from. It is
			// separate from the geometric Center computed above.
			_focus = new Point( brush.CenterPoint.X, brush.CenterPoint.Y );
			_transform = new Matrix( brush.Transform );
		}
		#endregion Constructor

		#region Methods

		/// <summary>
		/// Call this instead of MemberwiseClone() because Clone should return a plain mutable copy, not inherit sealed'ness.
		/// </summary>
		/// <returns></returns>
		public override Brush Clone()
		{
			// Circular is not a constructor argument, so it is copied separately here. The copy
			// shares the same Blend, Center, Focus and Transform objects.
			RadialGradientDirectBrush temp = new RadialGradientDirectBrush( this.Blend, this.Center, this.RadiusX, this.RadiusY, this.Focus, this.Transform );
			temp.Circular = this.Circular;
			return temp;
		}

		/// <summary>
		/// Seals the blend and points along with the brush. VerifyMembersSealed checks the same
		/// members, so any member added to one must be added to the other.
		/// </summary>
		public override void Seal()
		{
			base.Seal();

			if (this.Blend != null)
				this.Blend.Seal();
			if (this.Center != null)
				this.Center.Seal();
			if (this.Focus != null)
				this.Focus.Seal();
		}

		internal override System.Drawing.Brush ToNative()
		{
			object brush = Utilities.GetWeakReferenceTarget( _nativeBrush );

			if ( brush != null )
				return (System.Drawing.Brush)brush;

			// With fewer than two stops no gradient can be built, so a plain solid brush is
			// returned: black for none, and the single stop's colour for one. These solid brushes
			// are not cached and are created anew on each call.
			int count = _blend.Count;

			// degenerate cases
			if(count == 0)
				return new System.Drawing.SolidBrush(System.Drawing.Color.Black);
			if(count == 1)
				return new System.Drawing.SolidBrush(_blend[0].Color.ToNative());

			System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
			float rx, ry;
			// In circular mode the larger radius is used for both axes. For example, radii 10 and
			// 4 give a 20×20 circle about Center instead of a 20×8 ellipse.
			if ( this.Circular )
			{
				if ( _radiusX > _radiusY )
				{
					rx = ry = _radiusX;
				}
				else
				{
					rx = ry = _radiusY;
				}
			}
			else
			{
				rx = _radiusX;
				ry = _radiusY;
			}

			// The bounding box is centred on Center: its left edge is Center.X minus rx, and its
			// width is twice rx.
			path.AddEllipse( new System.Drawing.RectangleF(  _center.X - rx, _center.Y - ry, rx * 2, ry * 2 ) );
			System.Drawing.Drawing2D.PathGradientBrush nativeBrush = new System.Drawing.Drawing2D.PathGradientBrush( path );
			// Complete() is applied before conversion, and its result is what the native brush
			// receives. The stored blend is not replaced.
			nativeBrush.InterpolationColors = _blend.Complete().ToNative();
			// Set after the path is built so that it overrides the default centre that
			// PathGradientBrush takes from the ellipse.
			nativeBrush.CenterPoint = new System.Drawing.PointF( _focus.X, _focus.Y );
			nativeBrush.Transform = _transform.ToNative();
			_nativeBrush = new WeakReference( nativeBrush );
			return nativeBrush;
		}
		#endregion Methods

		#region DirectBrushType Implementation

		public override BrushType Type { get { return BrushType.RadialGradientDirect; } }

		/// <summary>
		/// Returns false while any non-null member that Seal would seal is still unsealed.
		/// </summary>
		internal override bool VerifyMembersSealed()
		{
			if (this.Blend != null && !this.Blend.IsSealed)
				return false;
			if (this.Center != null && !this.Center.IsSealed)
				return false;
			if (this.Focus != null && !this.Focus.IsSealed)
				return false;

			return true;
		}

		#endregion DirectBrushType Implementation

		#region Properties
		/// <summary>
		/// Gets the collection of colors and their relative positions within this brush.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The blend collection represents a collection of colors and their positions 
		/// within the circle of this radial brush.
		/// </para>
		/// <para class="body">
		/// The center of the circle has a relative position of 0 and the outside edge of
		/// the circle has relative position of 1. The relative positions must be monotonically 
		/// increasing and must contain start and end points.
		/// </para>
		/// <para class="body">
		/// Set the Blend property to a new value of type ColorBlend to control the 
		/// colors and their relative positions within the circle of this radial brush.
		/// </para>
		/// </remarks>
		/// <seealso cref="Center"/>
		/// <seealso cref="Focus"/>
		/// <seealso cref="RadiusX"/>
		/// <seealso cref="RadiusY"/>
		public ColorBlend Blend
		{
			get{ return _blend; }
			set
			{
				SealableBase.VerifyNotSealed( this );
				if(value == null)
					throw new ArgumentNullException();
				_blend = value;
				_nativeBrush = null;
			}
		}

		/// <summary>
		/// Gets/sets the center point of the ellipse that is shaded by this radial brush.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// Setting the Center property to a new Point value will change where the
		/// ellipse is positioned over a surface that is being filled or drawn on.
		/// </para>
		/// </remarks>
		/// <seealso cref="Blend"/>
		/// <seealso cref="Focus"/>
		/// <seealso cref="RadiusX"/>
		/// <seealso cref="RadiusY"/>
		public Point Center
		{
			get{ return _center; }
			set
			{
				SealableBase.VerifyNotSealed( this );
				if(value == null)
					throw new ArgumentNullException();
				_center = value;
				_nativeBrush = null;
			}
		}

		/// <summary>
		/// Gets/sets a flag indicating if the horizontal and vertical radii should be the same
		/// and would result in a circle. If this flag is true the greater of the two radii is
		/// used for both.
		/// </summary>
		public bool Circular
		{
			get{ return this._circular; }
			// Like the other setters, this setter clears the cached native brush.
			set
			{
				SealableBase.VerifyNotSealed( this );
				this._circular = value;
				_nativeBrush = null;
			}
		}

		/// <summary>
		/// Gets the point at which the center color of this radial brush begins its blend.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The Focus property is used to represent a secondary point within an ellipse other
		/// than the radial center that is used when determining the distribution of colors 
		/// within an ellipse that is filled or drawn.
		/// </para>
		/// <para class="body">
		/// You may move the Focus property value around within the ellipse being created by 
		/// this radial brush to create different special effects such as a spotlight effect.
		/// </para>
		/// </remarks>
		/// <seealso cref="Blend"/>
		/// <seealso cref="Center"/>
		/// <seealso cref="RadiusX"/>
		/// <seealso cref="RadiusY"/>
		public Point Focus
		{
			get{ return _focus; }
			set
			{
				SealableBase.VerifyNotSealed( this );
				if(value == null)
					throw new ArgumentNullException();
				_focus = value;
				_nativeBrush = null;
			}
		}

		/// <summary>
		/// Gets/sets the horizontal radius of the ellipse that is shaded by this radial brush.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The RadiusX and RadiusY properties are used to specify the size of the ellipse
		/// that will be drawn or filled by this radial brush. 
		/// </para>
		/// </remarks>
		/// <seealso cref="Blend"/>
		/// <seealso cref="Center"/>
		/// <seealso cref="Focus"/>
		/// <seealso cref="RadiusY"/>
		public float RadiusX
		{
			get{ return _radiusX; }
			set
			{
				SealableBase.VerifyNotSealed( this );
				_radiusX = value;
				_nativeBrush = null;
			}
		}

		/// <summary>
		/// Gets/sets the vertical radius of the ellipse that is shaded by this radial brush.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The RadiusX and RadiusY properties are used to specify the size of the ellipse
		/// that will be drawn or filled by this radial brush. 
		/// </para>
		/// </remarks>
		/// <seealso cref="Blend"/>
		/// <seealso cref="Center"/>
		/// <seealso cref="Focus"/>
		/// <seealso cref="RadiusX"/>
		public float RadiusY
		{
			get{ return _radiusY; }
			set
			{
				SealableBase.VerifyNotSealed( this );
				_radiusY = value;
				_nativeBrush = null;
			}
		}

		/// <summary>
		/// Gets the Matrix for this radial brush.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The Transform property is used to apply matrix transformations to the 
		/// band of colors that will be used to fill the area that is specified by 
		/// the radial brush's Center and RadiusX and RadiusY properties. 
		/// </para>
		/// <para class="body">
		/// The Transform property can be used to apply linear transformations such as 
		/// scaling and rotation to the color band of the radial brush. 
		/// </para>
		/// <para class="body">
		/// Note that you can compute and replace the Matrix for
		/// this brush by calling Matrix.Reset.
		/// </para>
		/// </remarks>
		public Matrix Transform
		{
			get{ return _transform; }
			set
			{
				SealableBase.VerifyNotSealed( this );
				if(value == null)
					throw new ArgumentNullException();
				_transform = value;
				_nativeBrush = null;
			}
		}
		#endregion Properties
	}

	/// <summary>
	/// Used internally.
	/// </summary>
	public class TextureBrush : IndirectBrush
	{
		#region Member vars

		private Image _image;
		private float _angle = 0;
		private float _scaleX = 1;
		private float _scaleY = 1;
		private float _offsetX = 0;
		private float _offsetY = 0;

		#endregion Member vars

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the TextureBrush class using an image.
		/// </summary>
		public TextureBrush(Image image) : this( image, 0, 1, 1, 0, 0 )
		{

		}

		/// <summary>
		/// Initializes a new instance of the TextureBrush class using an image.
		/// </summary>
		public TextureBrush(Image image, float angle, float scaleX, float scaleY) : this( image, angle, scaleX, scaleY, 0, 0 )
		{

		}

		/// <summary>
		/// Initializes a new instance of the TextureBrush class using an image.
		/// </summary>
		public TextureBrush(Image image, float angle, float scaleX, float scaleY, float offsetX, float offsetY)
		{
			if(image == null)
				throw new ArgumentNullException("image");
			_image = image;
			_angle = angle;
			_scaleX = scaleX;
			_scaleY = scaleY;
			_offsetX = offsetX;
			_offsetY = offsetY;
		}
		#endregion Constructor

		#region Methods

		/// <summary>
		/// Call this instead of MemberwiseClone() because Clone should return a plain mutable copy, not inherit sealed'ness.
		/// </summary>
		/// <returns></returns>
		public override Brush Clone()
		{
			return new TextureBrush( this.Image, this.Angle, this.ScaleX, this.ScaleY, this.OffsetX, this.OffsetY );
		}

		/// <summary>
		/// Used internally.
		/// </summary>
		public override DirectBrush SetBounds(float x, float y, float width, float height)
		{
			// Builds a fresh TextureDirectBrush on every call. The result shares this brush's
			// Image instance, so later changes here do not reach brushes already returned.
			Matrix overall = new Matrix();

			// Angle is in degrees. For example, 90 gives π/2 radians, so cos is 0 and sin is 1.
			double radians = _angle * Math.PI / 180;
			float cos = (float)Math.Cos( radians );
			float sin = (float)Math.Sin( radians );

			// Each matrix is prepended onto the running result, so the order of these three calls
			// decides whether scale, rotation or translation acts first. Reordering them moves or
			// turns the texture differently.
			overall.Multiply( new Matrix( _scaleX, 0, 0, _scaleY, 0, 0 ), MatrixOrder.Prepend );
			overall.Multiply( new Matrix( cos, sin, -sin, cos, 0, 0 ), MatrixOrder.Prepend );
			// The offsets are relative to the bounds origin (x, y) passed in, not absolute page
			// positions.
			overall.Multiply( new Matrix( 1, 0, 0, 1, x + _offsetX, y + _offsetY ), MatrixOrder.Prepend );
			return new TextureDirectBrush(_image, overall );
		}

		public override void Seal()
		{
			base.Seal();
			if (this.Image != null)
				this.Image.Seal();
		}

		#endregion Methods

		#region DirectBrushType Implementation

		public override BrushType Type { get { return BrushType.Texture; } }

		/// <summary>
		/// Only the image needs to be sealed; the numeric fields are plain values.
		/// </summary>
		internal override bool VerifyMembersSealed()
		{
			if (this.Image != null && !this.Image.IsSealed)
				return false;

			return true;
		}

		#endregion DirectBrushType Implementation

		#region Properties

		/// <summary>
		/// Gets/sets the angle by which the image will be rotated.
		/// </summary>
		public float Angle
		{
			get { return _angle; }
			set
			{
				SealableBase.VerifyNotSealed( this );
				_angle = value;
			}
		}

		/// <summary>
		/// Gets/sets the image to texture the surface with.
		/// </summary>
		public Image Image
		{
			get{ return _image;}
			set
			{
				SealableBase.VerifyNotSealed( this );
				if(value == null)
					throw new ArgumentNullException();
				_image = value;
			}
		}

		/// <summary>
		/// Gets/sets the horizontal offset of the texture.
		/// </summary>
		public float OffsetX
		{
			get { return _offsetX; }
			set
			{
				SealableBase.VerifyNotSealed( this );
				_offsetX = value;
			}
		}

		/// <summary>
		/// Gets/sets the vertical offset of the texture.
		/// </summary>
		public float OffsetY
		{
			get { return _offsetY; }
			set
			{
				SealableBase.VerifyNotSealed( this );
				_offsetY = value;
			}
		}

		/// <summary>
		/// Gets/sets the horizontal scaling of the texture.
		/// </summary>
		public float ScaleX
		{
			get { return _scaleX; }
			set
			{
				SealableBase.VerifyNotSealed( this );
				_scaleX = value;
			}
		}

		/// <summary>
		/// Gets/sets the vertical scaling of the texture.
		/// </summary>
		public float ScaleY
		{
			get { return _scaleY; }
			set
			{
				SealableBase.VerifyNotSealed( this );
				_scaleY = value;
			}
		}
		#endregion Properties
	}

	/// <summary>
	/// Used internally.
	/// </summary>
	public class LinearGradientDirectBrush : DirectBrush
	{
		#region Member vars

		private ColorBlend _blend;
		private Rectangle _rectangle;
		private Matrix _transform;
		private WeakReference _nativeBrush;

		#endregion Member vars

		#region Constructor
		/// <summary>
		/// Blend, rectangle and transform are stored by reference. Changes made through their own
		/// members do not clear the cached native brush.
		/// </summary>
		public LinearGradientDirectBrush(ColorBlend blend, Rectangle rectangle, Matrix transform)
		{
			if(blend == null)
				throw new ArgumentNullException("blend");
			if(rectangle == null)
				throw new ArgumentNullException("rectangle");
			if(transform == null)
				throw new ArgumentNullException("transform");
			_blend = blend;
			_rectangle = rectangle;
			_transform = transform;
		}
		public LinearGradientDirectBrush(System.Drawing.Drawing2D.LinearGradientBrush brush)
		{
			if ( brush == null )
				throw new ArgumentNullException( "brush" );

			// If reading or converting InterpolationColors throws, the blend falls back to the
			// brush's two LinearColors at positions 0 and 1.
			try { _blend = new ColorBlend( brush.InterpolationColors ); }
			catch
			{
				_blend = new ColorBlend();
				_blend.Add( new Color( brush.LinearColors[0] ), 0 );
				_blend.Add( new Color( brush.LinearColors[1] ), 1 );
			}

			// The rectangle and transform are copied into new library objects, so later changes to
			// the System.Drawing brush have no effect here.
			_rectangle = new Rectangle( brush.Rectangle );
			_transform = new Matrix( brush.Transform );
		}
		#endregion Constructor

		#region Properties
		/// <summary>
		/// Gets the collection of colors and their relative positions within this brush.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The blend collection represents a collection of colors and their relative positions 
		/// along the length of the band of colors in this linear brush.
		/// </para>
		/// <para class="body">
		/// A value of 0 for a relative position represents the starting point or edge 
		/// of the band, while a value of 1 would represent the ending edge. The relative
		/// position settings must be monotonically increasing and must contain start
		/// and end points.
		/// </para>
		/// <para class="body">
		/// Set the Blend property to a new value of type ColorBlend to control the colors
		/// and their relative positions along the band of this linear brush.
		/// </para>
		/// </remarks>
		/// <seealso cref="Rectangle"/>
		/// <seealso cref="Transform"/>
		public ColorBlend Blend
		{
			get{ return _blend; }
			set
			{
				SealableBase.VerifyNotSealed( this );
				if(value == null)
					throw new ArgumentNullException();
				_blend = value;
				_nativeBrush = null;
			}
		}

		/// <summary>
		/// Gets/sets the rectangle that defines the starting and ending edges of the bounding box
		/// for this linear brush.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The starting and ending edges of the bounding box for this linear brush
		/// defines the area that will be shaded by this brush. The starting and ending edges of
		/// the bounding box are defined using a Rectangle value.
		/// </para>
		/// <para class="body">
		/// The border of the Rectangle is determined by the Left, Right, Top, and Bottom
		/// properties of the Rectangle structure.
		/// </para>
		/// </remarks>
		/// <seealso cref="Blend"/>
		/// <seealso cref="Transform"/>
		public Rectangle Rectangle
		{
			get{ return _rectangle;}
			set
			{
				SealableBase.VerifyNotSealed( this );
				if(value == null)
					throw new ArgumentNullException();
				_rectangle = value;
				_nativeBrush = null;
			}
		}

		/// <summary>
		/// Gets the Matrix for this linear brush.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The Transform property can be used to apply linear transformations
		/// such as scaling and rotation to the color gradient of a linear brush.
		/// </para>
		/// <para class="body">
		/// Note that you can compute and replace the Matrix for
		/// this brush by calling Matrix.Reset. 
		/// </para>
		/// </remarks>
		/// <seealso cref="Blend"/>
		/// <seealso cref="Rectangle"/>
		public Matrix Transform
		{
			get{ return _transform; }
			set
			{
				SealableBase.VerifyNotSealed( this );
				if(value == null)
					throw new ArgumentNullException();
				_transform = value;
				_nativeBrush = null;
			}
		}
		#endregion Properties

		#region Methods

		/// <summary>
		/// Call this instead of MemberwiseClone() because Clone should return a plain mutable copy, not inherit sealed'ness.
		/// </summary>
		/// <returns></returns>
		public override Brush Clone()
		{
			return new LinearGradientDirectBrush( this.Blend, this.Rectangle, this.Transform );
		}

		/// <summary>
		/// Seals the blend, rectangle and transform as well. VerifyMembersSealed checks the same
		/// three, so the two must be kept in step.
		/// </summary>
		public override void Seal()
		{
			base.Seal();
			if (this.Blend != null)
				this.Blend.Seal();
			if (this.Rectangle != null)
				this.Rectangle.Seal();
			if (this.Transform != null)
				this.Transform.Seal();
		}

		internal override System.Drawing.Brush ToNative()
		{
			object brush = Utilities.GetWeakReferenceTarget( _nativeBrush );

			if ( brush != null )
				return (System.Drawing.Brush)brush;

			// With fewer than two stops a solid brush is returned instead: black when empty, and
			// the stop's colour for one stop. It is not cached.
			int count = _blend.Count;

			// degenerate cases
			if(count == 0)
				return new System.Drawing.SolidBrush(System.Drawing.Color.Black);
			if(count == 1)
				return new System.Drawing.SolidBrush(_blend[0].Color.ToNative());

			// The first two stop colours and the 0° angle are only needed to construct the brush.
			// The InterpolationColors assignment on the next line replaces those colours with the
			// full blend. At least two stops are required here, which the count checks above
			// guarantee.
			System.Drawing.Drawing2D.LinearGradientBrush nativeBrush = new System.Drawing.Drawing2D.LinearGradientBrush( _rectangle.ToNative(), _blend[0].Color.ToNative(), _blend[1].Color.ToNative(), 0f );
			nativeBrush.InterpolationColors = _blend.Complete().ToNative();
			nativeBrush.Transform = _transform.ToNative();
			_nativeBrush = new WeakReference( nativeBrush );
			return nativeBrush;
		}

		#endregion Methods

		#region DirectBrushType Implementation

		public override BrushType Type { get { return BrushType.LinearGradientDirect; } }

		internal override bool VerifyMembersSealed()
		{
			if (this.Blend != null && !this.Blend.IsSealed)
				return false;
			if (this.Rectangle != null && !this.Rectangle.IsSealed)
				return false;
			if (this.Transform != null && !this.Transform.IsSealed)
				return false;

			return true;
		}

		#endregion DirectBrushType Implementation
	}

	/// <summary>
	/// Internal use only.
	/// </summary>
	public class TextureDirectBrush : DirectBrush
	{
		/// <summary>
		/// Initializes a new instance of the TextureDirectBrush class using an image.
		/// </summary>
		public TextureDirectBrush(Image image, Matrix transform)
		{
			if(image == null)
				throw new ArgumentNullException("image");
			if(transform == null)
				throw new ArgumentNullException("transform");
			_image = image;
			_transform = transform;
		}

		/// <summary>
		/// The image and transform are wrapped in new library objects and no reference to the
		/// System.Drawing brush is kept.
		/// </summary>
		public TextureDirectBrush(System.Drawing.TextureBrush brush)
		{
			if ( brush == null )
				throw new ArgumentNullException( "brush" );

			_image = new Image( brush.Image );
			_transform = new Matrix( brush.Transform );
		}

		#region Methods

		/// <summary>
		/// Call this instead of MemberwiseClone() because Clone should return a plain mutable copy, not inherit sealed'ness.
		/// </summary>
		/// <returns></returns>
		public override Brush Clone()
		{
			return new TextureDirectBrush( this.Image, this.Transform );
		}

		/// <summary>
		/// Seals the image and transform along with the brush, matching what VerifyMembersSealed
		/// checks.
		/// </summary>
		public override void Seal()
		{
			base.Seal();
			if (this.Image != null)
				this.Image.Seal();
			if (this.Transform != null)
				this.Transform.Seal();
		}

		/// <summary>
		/// Cached weakly like the other direct brushes. A rebuild converts the image again with
		/// _image.ToNative().
		/// </summary>
		internal override System.Drawing.Brush ToNative()
		{
			object brush = Utilities.GetWeakReferenceTarget( _nativeBrush );

			if ( brush != null )
				return (System.Drawing.Brush)brush;

			// The transform is assigned after construction so that it applies to the whole tiled
			// image.
			System.Drawing.TextureBrush nativeBrush = new System.Drawing.TextureBrush( _image.ToNative() );
			nativeBrush.Transform = _transform.ToNative();
			_nativeBrush = new WeakReference( nativeBrush );
			return nativeBrush;
		}

		#endregion Methods

		#region DirectBrushType Implementation

		public override BrushType Type { get { return BrushType.TextureDirect; } }

		internal override bool VerifyMembersSealed()
		{
			if (this.Image != null && !this.Image.IsSealed)
				return false;
			if (this.Transform != null && !this.Transform.IsSealed)
				return false;

			return true;
		}

		#endregion DirectBrushType Implementation

		#region Properties

		/// <summary>
		/// Gets/sets the image to texture the surface with.
		/// </summary>
		public Image Image
		{
			get{ return _image;}
			set
			{
				SealableBase.VerifyNotSealed( this );
				if(value == null)
					throw new ArgumentNullException();
				_image = value;
				_nativeBrush = null;
			}
		}

		/// <summary>
		/// Gets the transform applied to the image before being used to texture the surface.
		/// </summary>
		public Matrix Transform
		{
			get{ return _transform; }
			set
			{
				SealableBase.VerifyNotSealed( this );
				if(value == null)
					throw new ArgumentNullException();
				_transform = value;
				_nativeBrush = null;
			}
		}

		#endregion

		#region Member vars

		private Image _image;
		private Matrix _transform;
		private WeakReference _nativeBrush;

		#endregion Member vars
	}

	/// <summary>
	/// Used internally.
	/// </summary>
	public class FontMetrics
	{
		public FontMetrics( float ascent, float descent, float height )
		{
			_ascent = ascent;
			_descent = descent;
			_height = height;
		}

		public float Ascent
		{
			get { return _ascent; }
			set { _ascent = value; }
		}

		public float Descent
		{
			get { return _descent; }
			set { _descent = value; }
		}

		public float Height
		{
			get { return _height; }
			set { _height = value; }
		}

		private float _ascent;
		private float _descent;
		private float _height;
	}
}
