using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Infragistics.Documents.Reports.Utils;

namespace Infragistics.Documents.Reports.Graphics
{
	/// <summary>
	/// Defines a radial gradient brush.
	/// </summary>
	public class RadialGradientBrush : IndirectBrush
	{
		#region Fields

		private ColorBlend _blend;
		private float _angle;
		private Point _center;
		private float _radiusX;
		private float _radiusY;
		private Point _focus;
		private bool _circular;

		#endregion // Fields

		#region Constructor

		/// <summary>
		/// Constructs a new instance of the RadialGradientBrush type.
		/// </summary>
		public RadialGradientBrush( )
			: this( 0 )
		{

		}

		/// <summary>
		/// Constructs a new instance of the RadialGradientBrush type.
		/// </summary>
		/// <param name="angle">The angle of the gradient rotation in degrees.</param>
		public RadialGradientBrush( float angle )
		{
			this._blend = new ColorBlend( );
			this._angle = angle;
			this._center = new Point( .5f, .5f );
			this._radiusX = .5f;
			this._radiusY = .5f;
			this._focus = new Point( .5f, .5f );
			this._circular = false;
		}

		/// <summary>
		/// Constructs a new instance of the RadialGradientBrush type.
		/// </summary>
		/// <param name="startColor"></param>
		/// <param name="endColor"></param>
		public RadialGradientBrush( Color startColor, Color endColor )
			: this( startColor, endColor, 0 )
		{

		}

		/// <summary>
		/// Constructs a new instance of the RadialGradientBrush type.
		/// </summary>
		/// <param name="startColor"></param>
		/// <param name="endColor"></param>
		/// <param name="angle">The angle of the gradient rotation in degrees.</param>
		public RadialGradientBrush( Color startColor, Color endColor, float angle )
			: this( angle )
		{
			if ( startColor == null )
				throw new ArgumentNullException( "startColor" );
			if ( endColor == null )
				throw new ArgumentNullException( "endColor" );

			this._blend.Add( startColor, 0 );
			this._blend.Add( endColor, 1 );
		}

		/// <summary>
		/// Constructs a new instance of the RadialGradientBrush type.
		/// </summary>
		/// <param name="blend"></param>
		/// <param name="angle">The angle of the gradient rotation in degrees.</param>
		public RadialGradientBrush( ColorBlend blend, float angle )
		{
			if ( blend == null )
				throw new ArgumentNullException( "blend" );

			this._blend = blend;
			this._angle = angle;
			this._center = new Point( .5f, .5f );
			this._radiusX = .5f;
			this._radiusY = .5f;
			this._focus = new Point( .5f, .5f );
			this._circular = false;
		}

		#endregion // Constructor

		#region Base Overrides

		#region Clone

		/// <summary>
		/// Creates an identical copy of the Brush.
		/// </summary>
		/// <returns>A copy of the Brush.</returns>
		public override Brush Clone( )
		{
			// All settings are carried over, and the blend and points are copied, not shared.
			RadialGradientBrush brush = new RadialGradientBrush( this._blend.Clone( ), this.Angle );
			brush._center = this._center.Clone( );
			brush._focus = this._focus.Clone( );
			brush._radiusX = this._radiusX;
			brush._radiusY = this._radiusY;
			brush._circular = this._circular;
			return brush;
		}

		#endregion // Clone

		#region Seal

		/// <summary>
		/// Seals the SealableObject and prevents future modification.
		/// </summary>
		public override void Seal( )
		{
			// The child objects are sealed together with the brush, because VerifyMembersSealed
			// reports them.
			base.Seal( );
			if ( this.Blend != null )
				this.Blend.Seal( );
			if ( this.Center != null )
				this.Center.Seal( );
			if ( this.Focus != null )
				this.Focus.Seal( );
		}

		#endregion // Seal

		#region SetBounds

		/// <summary>
		/// Returns a DirectBrush whose bounds are translated to the specified bounds now using set bounds values such as 
		/// Angle etc..
		/// </summary>
		/// <param name="x">The horizontal coordinate of the upper left corner of the rectangle that defines the bounds.</param>
		/// <param name="y">The vertical coordinate of the upper left corner of the rectangle that defines the bounds.</param>
		/// <param name="width">The width of the rectangle that defines the bounds.</param>
		/// <param name="height">The height of the rectangle that defines the bounds.</param>
		/// <returns>New instance of a brush translated to the specified bounds.</returns>
		public override DirectBrush SetBounds( float x, float y, float width, float height )
		{
			// With no colors the brush falls back to solid black, and with one color it falls back
			// to a solid brush of that color, so the gradient math below always has at least two
			// stops.
			int colorCount = this._blend.Count;
			if ( colorCount == 0 )
				return new SolidColorBrush( Colors.Black );
			else if ( colorCount == 1 )
				return new SolidColorBrush( this._blend[ 0 ].Color );

			// Angle is stored in degrees; the trigonometry needs radians.
			double angle = this._angle * ( Math.PI / 180.0 );

			float cosAngle = ( float )Math.Cos( angle );
			float sinAngle = ( float )Math.Sin( angle );

			// The box is grown to the bounding box of the area rotated by the angle. For example,
			// a 100 by 50 area at 90 degrees gives 50 by 100; at 45 degrees each side becomes
			// about 106.
			float rotatedWidth = ( float )( width * Math.Abs( cosAngle ) + height * Math.Abs( sinAngle ) );
			float rotatedHeight = ( float )( width * Math.Abs( sinAngle ) + height * Math.Abs( cosAngle ) );

			// We need to recalculate the bounding box since we may have a rotated brush.
			x -= ( rotatedWidth - width ) / 2;
			// The grown box is re-centred on the original area, so x and y may become smaller than
			// the passed values.
			y -= ( rotatedHeight - height ) / 2;

			// Calculate the center point
			Point pt = new Point( x + rotatedWidth * this._center.X, y + rotatedHeight * this._center.Y );

			// Calculate the focus point.
			Point focus = new Point( x + rotatedWidth * this._focus.X, y + rotatedHeight * this._focus.Y );

			float radiusX;
			float radiusY;
			float aspect;

			// Center, Focus and the radii are fractions of the grown box, so a default center of
			// .5 is its middle.
			if ( this.Circular )
			{
				// The points are relative to the square around the rectangle thus the radius could
				// go out of the bounds. We need to take that into account.
				float largerRadius = ( this._radiusX > this._radiusY ) ? this._radiusX : this._radiusY;
				// In circular mode the larger radius is applied to the larger side. The circle may
				// therefore reach past the shorter side of the box.
				float largerDimention = ( rotatedWidth > rotatedHeight ) ? rotatedWidth : rotatedHeight;

				radiusX = radiusY = largerRadius * largerDimention;
				aspect = 1.0f;
			}
			else
			{
				radiusX = rotatedWidth * this._radiusX;
				radiusY = rotatedHeight * this._radiusY;

				// Ratio of vertical to horizontal radius, used to turn the ellipse into a circle
				// for the distance sums below. A zero RadiusX or zero width makes this a division
				// by zero.
				aspect = radiusY / radiusX;
			}

			// calculate the X and Y distance from the edge to the center point
			float endXDistance = Math.Max( x + rotatedWidth - pt.X, pt.X - x );
			// Distance from the center to the farther edge on each axis, so the end color covers
			// the whole box even when the center is off-middle.
			float endYDistance = Math.Max( y + rotatedHeight - pt.Y, pt.Y - y );

			// adjust the end Y point for the circle aspect ratio
			float adjEndYDistance = endYDistance / aspect;

			// Calculate the radius for drawing the end color
			float radius = ( float )Math.Sqrt( endXDistance * endXDistance + adjEndYDistance * adjEndYDistance );

			// This is the adjusted start point used for the scale origin
			float adjRadius = radius * aspect;
			
			// Apply the color blend
			ColorBlend blend = new ColorBlend( );

			// The blend is walked from its last stop down, with positions mirrored, so the stop at
			// position 1 lands at the center.
			ColorBlend localBlend = this._blend.Complete( );

			// Set the current color as endColor

			int count = localBlend.Count - 1;

			// An extra stop at 0 repeats the last color out to the outer radius, beyond the
			// ellipse the user set.
			blend.Add( localBlend[ count ].Color, 0 );

			// Calculate the factors to scale down to
			float scaleFactor = radiusX / radius;
			// The user's stops are squeezed into the outer part of the range. For example, radiusX
			// 50 and radius 80 give scaleFactor .625 and offset .375, so a stop at position 0 maps
			// to 1 and a stop at position 1 maps to .375.
			float offset = 1 - scaleFactor;

			for ( ; count >= 0; count-- )
			{
				ColorBlendEntry entry = localBlend[ count ];

				// Offset the color position according to the scale factor.
				blend.Add( entry.Color, ( 1 - entry.Position ) * scaleFactor + offset );
			}

			Matrix matrix = new Matrix();
			// This Matrix's Prepend keeps the current matrix first, so the steps run in the order
			// added: the translation by -center, then the rotation, then the translation back, so
			// the rotation happens about the center.
			matrix.Multiply( new Matrix( 1, 0, 0, 1, -pt.X, -pt.Y ), MatrixOrder.Prepend );
			matrix.Multiply( new Matrix( cosAngle, sinAngle, -sinAngle, cosAngle, 0, 0 ), MatrixOrder.Prepend );
			matrix.Multiply( new Matrix( 1, 0, 0, 1, pt.X, pt.Y ), MatrixOrder.Prepend );

			RadialGradientDirectBrush directBrush = new RadialGradientDirectBrush( blend, pt, radius, adjRadius, focus, matrix );
			// Circular is not a constructor argument of the direct brush, so it has to be copied
			// over separately.
			directBrush.Circular = this.Circular;

			return directBrush;
		}

		#endregion // SetBounds

		#region Type

		/// <summary>
		/// Specifies the type of brush.
		/// </summary>
		public override BrushType Type
		{
			get { return BrushType.RadialGradient; }
		}

		#endregion // Type

		#region VerifyMembersSealed

		internal override bool VerifyMembersSealed( )
		{
			if ( this.Blend != null && !this.Blend.IsSealed )
				return false;
			if ( this.Center != null && !this.Center.IsSealed )
				return false;
			if ( this.Focus != null && !this.Focus.IsSealed )
				return false;
			return true;
		}

		#endregion // VerifyMembersSealed

		#endregion // Base Overrides

		#region Properties

		#region Angle

		/// <summary>
		/// Gets or sets the angle of the rotation.
		/// </summary>
		public float Angle
		{
			get { return this._angle; }
			set 
			{
				SealableBase.VerifyNotSealed( this );
				this._angle = value; 
			}
		}

		#endregion // Angle

		#region Blend

		/// <summary>
		/// Gets or sets the color blend object.
		/// </summary>
		public ColorBlend Blend
		{
			get { return this._blend; }
			set 
			{
				SealableBase.VerifyNotSealed( this );
				if ( value == null )
					throw new ArgumentNullException( );

				this._blend = value;
			}
		}

		#endregion // Blend

		#region Center

		/// <summary>
		/// Gets or sets the normalized coordinates of the center point of the gradient.
		/// </summary>
		public Point Center
		{
			get { return this._center; }
			set 
			{
				SealableBase.VerifyNotSealed( this );
				if ( value == null )
					throw new ArgumentNullException( );

				this._center = value;
			}
		}

		#endregion // Center

		#region Circular

		/// <summary>
		/// Gets or sets whether the circle should map to the bounds as circle or
		/// ellipse depending on whether the bounds are square or not.
		/// </summary>
		public bool Circular
		{
			get { return this._circular; }
			set 
			{
				SealableBase.VerifyNotSealed( this );
				this._circular = value; 
			}
		}

		#endregion // Circular

		#region Focus

		/// <summary>
		/// Gets or sets the normalized coordinates of the focus point of the gradient.
		/// </summary>
		public Point Focus
		{
			get { return this._focus; }
			set 
			{
				SealableBase.VerifyNotSealed( this );
				if ( value == null )
					throw new ArgumentNullException( );

				this._focus = value;
			}
		}

		#endregion // Focus

		#region RadiusX

		/// <summary>
		/// Gets or sets the radius of the horizontal boundary of the ellipse.
		/// </summary>
		public float RadiusX
		{
			get { return this._radiusX; }
			set 
			{
				SealableBase.VerifyNotSealed( this );
				this._radiusX = value; 
			}
		}

		#endregion // RadiusX

		#region RadiusY

		/// <summary>
		/// Gets or sets the radius of the vertical boundary of the ellipse.
		/// </summary>
		public float RadiusY
		{
			get { return this._radiusY; }
			set 
			{
				SealableBase.VerifyNotSealed( this );
				this._radiusY = value; 
			}
		}

		#endregion // RadiusY

		#endregion // Properties
	}


}
