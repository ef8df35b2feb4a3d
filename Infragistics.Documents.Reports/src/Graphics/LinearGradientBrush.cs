using System;
using System.Drawing.Drawing2D;
using Infragistics.Documents.Reports.Utils;

namespace Infragistics.Documents.Reports.Graphics
{
	/// <summary>
	/// Defines a linear gradient brush.
	/// </summary>
	public class LinearGradientBrush : IndirectBrush
	{
		#region Fields

		private ColorBlend _blend;
		private float _angle;

		#endregion // Fields

		#region Constructor

		/// <summary>
		/// Constructs a new instance of the LinearGradientBrush type.
		/// </summary>
		public LinearGradientBrush( )
			: this( 0 )
		{

		}

		/// <summary>
		/// Constructs a new instance of the LinearGradientBrush type.
		/// </summary>
		/// <param name="angle">The angle of the gradient rotation in degrees.</param>
		public LinearGradientBrush( float angle )
		{
			this._blend = new ColorBlend( );
			this._angle = angle;
		}

		/// <summary>
		/// Constructs a new instance of the LinearGradientBrush type.
		/// </summary>
		/// <param name="startColor"></param>
		/// <param name="endColor"></param>
		public LinearGradientBrush( Color startColor, Color endColor )
			: this( startColor, endColor, 0 )
		{

		}

		/// <summary>
		/// Constructs a new instance of the LinearGradientBrush type.
		/// </summary>
		/// <param name="startColor"></param>
		/// <param name="endColor"></param>
		/// <param name="angle">The angle of the gradient rotation in degrees.</param>
		public LinearGradientBrush( Color startColor, Color endColor, float angle )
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
		/// Constructs a new instance of the LinearGradientBrush type.
		/// </summary>
		/// <param name="blend"></param>
		/// <param name="angle">The angle of the gradient rotation in degrees.</param>
		public LinearGradientBrush( ColorBlend blend, float angle )
		{
			if ( blend == null )
				throw new ArgumentNullException( "blend" );

			this._blend = blend;
			this._angle = angle;
		}

		#endregion // Constructor

		#region Properties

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

		/// <summary>
		/// Returns the ColorBlend.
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

		#endregion // Properties

		#region Methods

		#region CreateGlassBrush

		/// <summary>
		/// Mixes the color toward white by opacity/255. The opacity is clamped to 0..255 first so
		/// the result fits in a byte. For example, base R 100 at opacity 50 gives about 80.4 + 50 =
		/// 130.
		/// </summary>
		private static Color GetGlassColor( Color baseColor, int opacity )
		{
			if ( opacity < 0 )
				opacity = 0;
			if ( opacity > 255 )
				opacity = 255;
			
			float foreAlpha = opacity / 255f;
			float baseAlpha = ( 255 - opacity ) / 255f;
			
			byte r = ( byte )( baseAlpha * ( float )baseColor.R + foreAlpha * 255f );
			byte g = ( byte )( baseAlpha * ( float )baseColor.G + foreAlpha * 255f );
			byte b = ( byte )( baseAlpha * ( float )baseColor.B + foreAlpha * 255f );

			return new Color( r, g, b );
		}

		/// <summary>
		/// Creates a LinearGradientBrush given a back color, back color 2 and gradient style.
		/// </summary>
		/// <param name="backColor">The first back color to use.</param>
		/// <param name="backColor2">The second back color to use.</param>
		/// <param name="gradientStyle">Specifies the gradient style to use when creating the brush.</param>
		/// <returns></returns>
		public static LinearGradientBrush CreateGlassBrush( Color backColor, Color backColor2, GlassGradientStyle gradientStyle )
		{
			// The styles listed below are the non-Bright variants. They use the weaker overlay
			// opacities; every other style, including unknown ones, is treated as the bright glass
			// look.
			bool glass = true;
			switch ( gradientStyle )
			{
				case GlassGradientStyle.GlassTop20:
				case GlassGradientStyle.GlassTop37:
				case GlassGradientStyle.GlassTop50:
				case GlassGradientStyle.GlassBottom20:
				case GlassGradientStyle.GlassBottom37:
				case GlassGradientStyle.GlassBottom50:
				case GlassGradientStyle.GlassLeft20:
				case GlassGradientStyle.GlassLeft37:
				case GlassGradientStyle.GlassLeft50:
				case GlassGradientStyle.GlassRight20:
				case GlassGradientStyle.GlassRight37:
				case GlassGradientStyle.GlassRight50:
					glass = false;
					break;
			}

			// Split point of the blend. An unknown style leaves it at 0.
			float percent = 0f;
			switch ( gradientStyle )
			{
				case GlassGradientStyle.GlassTop20:
				case GlassGradientStyle.GlassBottom20:
				case GlassGradientStyle.GlassLeft20:
				case GlassGradientStyle.GlassRight20:
				case GlassGradientStyle.GlassTop20Bright:
				case GlassGradientStyle.GlassBottom20Bright:
				case GlassGradientStyle.GlassLeft20Bright:
				case GlassGradientStyle.GlassRight20Bright:
					percent = .2f;
					break;
				case GlassGradientStyle.GlassTop37:
				case GlassGradientStyle.GlassBottom37:
				case GlassGradientStyle.GlassLeft37:
				case GlassGradientStyle.GlassRight37:
				case GlassGradientStyle.GlassTop37Bright:
				case GlassGradientStyle.GlassBottom37Bright:
				case GlassGradientStyle.GlassLeft37Bright:
				case GlassGradientStyle.GlassRight37Bright:
					percent = .375f;
					break;
				case GlassGradientStyle.GlassTop50:
				case GlassGradientStyle.GlassBottom50:
				case GlassGradientStyle.GlassLeft50:
				case GlassGradientStyle.GlassRight50:
				case GlassGradientStyle.GlassTop50Bright:
				case GlassGradientStyle.GlassBottom50Bright:
				case GlassGradientStyle.GlassLeft50Bright:
				case GlassGradientStyle.GlassRight50Bright:
					percent = .5f;
					break;
			}

			float angle;
			switch ( gradientStyle )
			{
				case GlassGradientStyle.GlassBottom20:
				case GlassGradientStyle.GlassBottom37:
				case GlassGradientStyle.GlassBottom50:
				case GlassGradientStyle.GlassBottom20Bright:
				case GlassGradientStyle.GlassBottom37Bright:
				case GlassGradientStyle.GlassBottom50Bright:
					angle = -90f;
					break;
				case GlassGradientStyle.GlassLeft20:
				case GlassGradientStyle.GlassLeft37:
				case GlassGradientStyle.GlassLeft50:
				case GlassGradientStyle.GlassLeft20Bright:
				case GlassGradientStyle.GlassLeft37Bright:
				case GlassGradientStyle.GlassLeft50Bright:
					angle = 0f;
					break;
				case GlassGradientStyle.GlassRight20:
				case GlassGradientStyle.GlassRight37:
				case GlassGradientStyle.GlassRight50:
				case GlassGradientStyle.GlassRight20Bright:
				case GlassGradientStyle.GlassRight37Bright:
				case GlassGradientStyle.GlassRight50Bright:
					angle = 180f;
					break;
				case GlassGradientStyle.GlassTop20:
				// Top and any unrecognized style use 90 degrees.
				default:
					angle = 90f;
					break;
			}

			LinearGradientBrush brush = new LinearGradientBrush( );
			brush.Angle = angle;

			int topOpacity = glass ? 50 : 20;
			int bottomOpacity = glass ? 240 : 140;

			Color topColor = GetGlassColor( backColor, topOpacity );
			Color bottomColor = GetGlassColor( backColor, bottomOpacity );

			ColorBlend blend = brush.Blend;

			// The same percent is used for two stops, which gives a hard edge between the glass
			// band and the plain colors. Only backColor is lightened; backColor2 is used
			// unchanged.
			blend.Add( bottomColor, 0f );
			blend.Add( topColor, percent );
			blend.Add( backColor, percent );
			blend.Add( backColor2, 1f );

			// The brush comes back sealed, so callers must Clone it before changing anything.
			brush.Seal( );

			return brush;
		}
		#endregion // CreateGlassBrush

		#region Base Overrides

		#region Clone

		/// <summary>
		/// Creates an identical copy of the Brush.
		/// </summary>
		/// <returns>A copy of the Brush.</returns>
		public override Brush Clone( )
		{
			// The blend is copied, not shared.
			return new LinearGradientBrush( this._blend.Clone( ), this.Angle );
		}

		#endregion // Clone

		#region Seal

		/// <summary>
		/// Seals the SealableObject and prevents future modification.
		/// </summary>
		public override void Seal( )
		{
			base.Seal( );
			if ( this.Blend != null )
				this.Blend.Seal( );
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
			int colorCount = this._blend.Count;
			if ( colorCount == 0 )
				return new SolidColorBrush( Colors.Black );
			else if ( colorCount == 1 )
				return new SolidColorBrush( this._blend[ 0 ].Color );

			// Rotation and scaling are about the center of the area.
			float centerX = x + width / 2;
			float centerY = y + height / 2;

			double angle = this._angle * ( Math.PI / 180.0 );

			float cosAngle = ( float )Math.Cos( angle );
			float sinAngle = ( float )Math.Sin( angle );

			// Stretches the gradient so that after rotation it still covers the area's bounding
			// box. For example, at 45 degrees a 100 by 50 area gives scaleX of about 1.06 and
			// scaleY of about 2.12. A zero width or height divides by zero.
			float scaleX = ( float )( width * Math.Abs( cosAngle ) + height * Math.Abs( sinAngle ) ) / width;
			float scaleY = ( float )( width * Math.Abs( sinAngle ) + height * Math.Abs( cosAngle ) ) / height;

			Matrix matrix = new Matrix();
			// This Matrix's Prepend keeps the current matrix first, so the steps run in the order
			// added: a point is moved to the center, scaled, rotated, then moved back.
			matrix.Multiply( new Matrix( 1, 0, 0, 1, -centerX, -centerY ), MatrixOrder.Prepend );
			matrix.Multiply( new Matrix( scaleX, 0, 0, scaleY, 0, 0 ), MatrixOrder.Prepend );
			matrix.Multiply( new Matrix( cosAngle, sinAngle, -sinAngle, cosAngle, 0, 0 ), MatrixOrder.Prepend );
			matrix.Multiply( new Matrix( 1, 0, 0, 1, centerX, centerY ), MatrixOrder.Prepend );

			// The blend object is passed through uncopied.
			return new LinearGradientDirectBrush( this._blend, new Rectangle( x, y, width, height ), matrix );
		}

		#endregion // SetBounds

		#region Type

		/// <summary>
		/// Specifies the type of brush.
		/// </summary>
		public override BrushType Type
		{
			get { return BrushType.LinearGradient; }
		}

		#endregion // Type

		#region VerifyMembersSealed

		internal override bool VerifyMembersSealed( )
		{
			if ( this.Blend != null && !this.Blend.IsSealed )
				return false;
			return true;
		}

		#endregion // VerifyMembersSealed

		#endregion // Base Overrides

		#endregion // Methods
	}
}
