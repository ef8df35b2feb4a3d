using System;
using System.Drawing.Drawing2D;
using Infragistics.Documents.Reports.Utils;

namespace Infragistics.Documents.Reports.Graphics
{
	/// <summary>
	/// Encapsulates a 3-by-3 affine matrix that represents a geometric transform.
	/// </summary>
	public class Matrix : SealableBase
	{
		#region Fields

		private float _m11;
		private float _m12;
		private float _m21;
		private float _m22;
		private float _offsetX;
		private float _offsetY;

		#endregion // Fields

		#region Constructor

		/// <summary>
		/// Constructs a new instance of the Matrix type.
		/// </summary>
		public Matrix( )
			: this( 1, 0, 0, 1, 0, 0 )
		{

		}

		/// <summary>
		/// Constructs a new instance of the Matrix type.
		/// </summary>
		/// <param name="m11">The value in the first row and first column of the new Matrix.</param>
		/// <param name="m12">The value in the first row and second column of the new Matrix.</param>
		/// <param name="m21">The value in the second row and first column of the new Matrix.</param>
		/// <param name="m22">The value in the second row and second column of the new Matrix.</param>
		/// <param name="offsetX">The x value by which to translate the transformed points of a path.</param>
		/// <param name="offsetY">The y value by which to translate the transformed points of a path.</param>
		public Matrix( float m11, float m12, float m21, float m22, float offsetX, float offsetY )
		{
			this._m11 = m11;
			this._m12 = m12;
			this._m21 = m21;
			this._m22 = m22;
			this._offsetX = offsetX;
			this._offsetY = offsetY;
		}

		/// <summary>
		/// Constructs a new instance of the Matrix type.
		/// </summary>
		/// <param name="matrix"></param>
		public Matrix( System.Drawing.Drawing2D.Matrix matrix )
		{
			if ( matrix == null )
				throw new ArgumentNullException( "matrix" );

			this._m11 = matrix.Elements[ 0 ];
			this._m12 = matrix.Elements[ 1 ];
			this._m21 = matrix.Elements[ 2 ];
			this._m22 = matrix.Elements[ 3 ];
			this._offsetX = matrix.Elements[ 4 ];
			this._offsetY = matrix.Elements[ 5 ];
		}

		#endregion // Constructor

		#region Properties

		#region IsIdentity

		/// <summary>
		/// Gets whether this Matrix is the identity Matrix.
		/// </summary>
		public bool IsIdentity
		{
			get
			{
				// This is an exact float compare, so values left by rotating back to zero degrees
				// can fail it.
				if ( this._m11 == 1
					&& this._m12 == 0
					&& this._m21 == 0
					&& this._m22 == 1
					&& this._offsetX == 0
					&& this._offsetY == 0 )
					return true;

				return false;
			}
		}

		#endregion // IsIdentity

		#region M11

		/// <summary>
		/// Gets or sets the value in the first column of the first row of this Matrix.
		/// </summary>
		public float M11
		{
			get { return this._m11; }
			set 
			{
				SealableBase.VerifyNotSealed( this );
				this._m11 = value; 
			}
		}

		#endregion // M11

		#region M12

		/// <summary>
		/// Gets or sets the value in the first column of the second row of this Matrix.
		/// </summary>
		public float M12
		{
			get { return this._m12; }
			set 
			{
				SealableBase.VerifyNotSealed( this );
				this._m12 = value; 
			}
		}

		#endregion // M12

		#region M21

		/// <summary>
		/// Gets or sets the value in the second column of the first row of this Matrix.
		/// </summary>
		public float M21
		{
			get { return this._m21; }
			set 
			{
				SealableBase.VerifyNotSealed( this );
				this._m21 = value; 
			}
		}

		#endregion // M21

		#region M22

		/// <summary>
		/// Gets or sets the value in the second column of the second row of this Matrix.
		/// </summary>
		public float M22
		{
			get { return this._m22; }
			set 
			{
				SealableBase.VerifyNotSealed( this );
				this._m22 = value; 
			}
		}

		#endregion // M22

		#region OffsetX

		/// <summary>
		/// Gets or sets the x translation value (the horizontal translation) of this Matrix.
		/// </summary>
		public float OffsetX
		{
			get { return this._offsetX; }
			set 
			{
				SealableBase.VerifyNotSealed( this );
				this._offsetX = value; 
			}
		}

		#endregion // OffsetX

		#region OffsetY

		/// <summary>
		/// Gets or sets the y translation value (the vertical translation) of this Matrix.
		/// </summary>
		public float OffsetY
		{
			get { return this._offsetY; }
			set 
			{
				SealableBase.VerifyNotSealed( this );
				this._offsetY = value; 
			}
		}

		#endregion // OffsetY

		#endregion // Properties

		#region Identity

		/// <summary>
		/// Returns an identity matrix.
		/// </summary>
		public static Matrix Identity 
		{
			get
			{
				return new Matrix( 1, 0, 0, 1, 0, 0 );
			}
		}

		#endregion // Identity

		#region Methods

		#region Public Methods

		#region ToNative

		/// <summary>
		/// Converts this Matrix to a native Matrix.
		/// </summary>
		/// <returns></returns>
		public System.Drawing.Drawing2D.Matrix ToNative( )
		{
			return new System.Drawing.Drawing2D.Matrix( 
				this._m11, this._m12, this._m21, this._m22, 
				this._offsetX, this._offsetY );
		}

		#endregion // ToNative

		#region Clone

		/// <summary>
		/// Creates an identical copy of this Matrix.
		/// </summary>
		/// <returns></returns>
		public Matrix Clone( )
		{
			return new Matrix( this._m11, this._m12, this._m21, this._m22, 	this._offsetX, this._offsetY );
		}

		#endregion // Clone

		#region Multiply

		/// <summary>
		/// Multiplies the Matrix by another Matrix object.
		/// </summary>
		/// <param name="matrix"></param>
		public void Multiply( Matrix matrix )
		{
			// The overloads without an order argument append, even though some summaries say
			// prepend.
			this.Multiply( matrix, MatrixOrder.Append );
		}

		/// <summary>
		/// Multiplies the Matrix by another Matrix object.
		/// </summary>
		/// <param name="matrix"></param>
		/// <param name="order"></param>
		public void Multiply( Matrix matrix, MatrixOrder order )
		{
			SealableBase.VerifyNotSealed( this );

			if ( matrix == null )
				throw new ArgumentNullException( "matrix" );

			// Elements are copied into locals before any field is written, because the formulas
			// read the old values of this matrix.
			float m11A;
			float m12A;
			float m21A;
			float m22A;
			float offsetXA;
			float offsetYA;

			float m11B;
			float m12B;
			float m21B;
			float m22B;
			float offsetXB;
			float offsetYB;

			// If the prepend, then current matrix is first
			if ( order == MatrixOrder.Prepend )
			{
				m11A = this._m11;
				m12A = this._m12;
				m21A = this._m21;
				m22A = this._m22;
				offsetXA = this._offsetX;
				offsetYA = this._offsetY;

				m11B = matrix.M11;
				m12B = matrix.M12;
				m21B = matrix.M21;
				m22B = matrix.M22;
				offsetXB = matrix.OffsetX;
				offsetYB = matrix.OffsetY;
			}
			else
			{
				m11A = matrix.M11;
				m12A = matrix.M12;
				m21A = matrix.M21;
				m22A = matrix.M22;
				offsetXA = matrix.OffsetX;
				offsetYA = matrix.OffsetY;

				m11B = this._m11;
				m12B = this._m12;
				m21B = this._m21;
				m22B = this._m22;
				offsetXB = this._offsetX;
				offsetYB = this._offsetY;
			}

			this._m11 = m11A * m11B + m12A * m21B;
			this._m12 = m11A * m12B + m12A * m22B;
			this._m21 = m21A * m11B + m22A * m21B;
			this._m22 = m21A * m12B + m22A * m22B;
			// Translation follows the same row-vector rule. A's offset runs through B's linear
			// part, then B's offset is added.
			this._offsetX = offsetXA * m11B + offsetYA * m21B + offsetXB;
			this._offsetY = offsetXA * m12B + offsetYA * m22B + offsetYB;
		}

		#endregion // Multiply

		#region Reset

		/// <summary>
		/// Resets this Matrix to have the elements of the identity matrix.
		/// </summary>
		public void Reset( )
		{
			SealableBase.VerifyNotSealed( this );

			this._m11 = 1;
			this._m12 = 0;
			this._m21 = 0;
			this._m22 = 1;
			this._offsetX = 0;
			this._offsetY = 0;
		}

		#endregion // Reset

		#region Rotate

		/// <summary>
		/// Rotates the Matrix the specified angle in clockwise direction.
		/// </summary>
		/// <param name="angle"></param>
		public void Rotate( float angle )
		{
			this.Rotate( angle, MatrixOrder.Append );
		}

		/// <summary>
		/// Rotates the Matrix the specified angle in clockwise direction.
		/// </summary>
		/// <param name="angle"></param>
		/// <param name="order"></param>
		public void Rotate( float angle, MatrixOrder order )
		{
			SealableBase.VerifyNotSealed( this );

			// Degrees are turned into radians. A positive angle goes from +x toward +y, which is
			// clockwise when y points down.
			double nativeAngle = angle * ( Math.PI / 180.0 );

			float m11 = ( float )Math.Cos( nativeAngle );
			float m12 = ( float )Math.Sin( nativeAngle );
			float m21 = -m12;
			float m22 = m11;

			Matrix matrix = new Matrix( m11, m12, m21, m22, 0, 0 );

			this.Multiply( matrix, order );
		}

		/// <summary>
		/// Rotates the Matrix the specified angle about the specified point in clockwise direction.
		/// </summary>
		/// <param name="angle"></param>
		/// <param name="center"></param>
		public void RotateAt( float angle, Point center )
		{
			this.RotateAt( angle, center, MatrixOrder.Append );
		}

		/// <summary>
		/// Rotates the Matrix the specified angle about the specified point in clockwise direction.
		/// </summary>
		/// <param name="angle"></param>
		/// <param name="center"></param>
		/// <param name="order"></param>
		public void RotateAt( float angle, Point center, MatrixOrder order )
		{
			SealableBase.VerifyNotSealed( this );

			if ( center == null )
				throw new ArgumentNullException( "center" );

			double nativeAngle = angle * ( Math.PI / 180.0 );

			float m11 = ( float )Math.Cos( nativeAngle );
			float m12 = ( float )Math.Sin( nativeAngle );
			float m21 = -m12;
			float m22 = m11;

			// The matrix is built as move to the origin, then the operation, then move back. Each
			// step is prepended, so they run in that order about center.
			Matrix matrix = new Matrix( 1, 0, 0, 1, -center.X, -center.Y );
			matrix.Multiply( new Matrix( m11, m12, m21, m22, 0, 0 ), MatrixOrder.Prepend );
			matrix.Multiply( new Matrix( 1, 0, 0, 1, center.X, center.Y ), MatrixOrder.Prepend );

			this.Multiply( matrix, order );
		}

		#endregion // Rotate

		#region Scale

		/// <summary>
		/// Applies the specified scale vector to this Matrix by prepending the scale vector to this Matrix.
		/// </summary>
		/// <param name="scaleX"></param>
		/// <param name="scaleY"></param>
		public void Scale( float scaleX, float scaleY )
		{
			this.Scale( scaleX, scaleY, MatrixOrder.Append );
		}

		/// <summary>
		/// Applies the specified scale vector to this Matrix by prepending the scale vector to this Matrix.
		/// </summary>
		/// <param name="scaleX"></param>
		/// <param name="scaleY"></param>
		/// <param name="order"></param>
		public void Scale( float scaleX, float scaleY, MatrixOrder order )
		{
			SealableBase.VerifyNotSealed( this );

			Matrix matrix = new Matrix( scaleX, 0, 0, scaleY, 0, 0 );

			this.Multiply( matrix, order );
		}

		/// <summary>
		/// Sets this Matrix to a matrix that scales about the specified center point and then prepends this Matrix.
		/// </summary>
		/// <param name="scaleX"></param>
		/// <param name="scaleY"></param>
		/// <param name="center"></param>
		public void ScaleAt( float scaleX, float scaleY, Point center )
		{
			this.ScaleAt( scaleX, scaleY, center, MatrixOrder.Append );
		}

		/// <summary>
		/// Sets this Matrix to a matrix that scales about the specified center point and then prepends this Matrix.
		/// </summary>
		/// <param name="scaleX"></param>
		/// <param name="scaleY"></param>
		/// <param name="center"></param>
		/// <param name="order"></param>
		public void ScaleAt( float scaleX, float scaleY, Point center, MatrixOrder order )
		{
			SealableBase.VerifyNotSealed( this );

			if ( center == null )
				throw new ArgumentNullException( "center" );

			Matrix matrix = new Matrix( 1, 0, 0, 1, -center.X, -center.Y );
			matrix.Multiply( new Matrix( scaleX, 0, 0, scaleY, 0, 0 ), MatrixOrder.Prepend );
			matrix.Multiply( new Matrix( 1, 0, 0, 1, center.X, center.Y ), MatrixOrder.Prepend );

			this.Multiply( matrix, order );
		}

		#endregion // Scale

		#region Shear

		/// <summary>
		/// Applies the specified shear vector to this Matrix by prepending the shear transformation.
		/// </summary>
		/// <param name="shearX"></param>
		/// <param name="shearY"></param>
		public void Shear( float shearX, float shearY )
		{
			this.Shear( shearX, shearY, MatrixOrder.Append );
		}

		/// <summary>
		/// Applies the specified shear vector to this Matrix by prepending the shear transformation.
		/// </summary>
		/// <param name="shearX"></param>
		/// <param name="shearY"></param>
		/// <param name="order"></param>
		public void Shear( float shearX, float shearY, MatrixOrder order )
		{
			SealableBase.VerifyNotSealed( this );

			// shearX sits in M21, so x grows by shearX times y; shearY sits in M12, so y grows by
			// shearY times x.
			Matrix matrix = new Matrix( 1, shearY, shearX, 1, 0, 0 );

			this.Multiply( matrix, order );
		}

		/// <summary>
		/// Applies the specified shear vector to this Matrix by prepending the shear transformation.
		/// </summary>
		/// <param name="shearX"></param>
		/// <param name="shearY"></param>
		/// <param name="center"></param>
		public void ShearAt( float shearX, float shearY, Point center )
		{
			this.ShearAt( shearX, shearY, center, MatrixOrder.Append );
		}

		/// <summary>
		/// Applies the specified shear vector to this Matrix by prepending the shear transformation.
		/// </summary>
		/// <param name="shearX"></param>
		/// <param name="shearY"></param>
		/// <param name="center"></param>
		/// <param name="order"></param>
		public void ShearAt( float shearX, float shearY, Point center, MatrixOrder order )
		{
			SealableBase.VerifyNotSealed( this );

			if ( center == null )
				throw new ArgumentNullException( "center" );

			Matrix matrix = new Matrix( 1, 0, 0, 1, -center.X, -center.Y );
			matrix.Multiply( new Matrix( 1, shearY, shearX, 1, 0, 0 ), MatrixOrder.Prepend );
			matrix.Multiply( new Matrix( 1, 0, 0, 1, center.X, center.Y ), MatrixOrder.Prepend );

			this.Multiply( matrix, order );
		}

		#endregion // Shear

		#region Skew

		/// <summary>
		/// Applies the specified skew vector to this Matrix by prepending the skew transformation.
		/// </summary>
		/// <param name="skewX"></param>
		/// <param name="skewY"></param>
		public void Skew( float skewX, float skewY )
		{
			this.Skew( skewX, skewY, MatrixOrder.Append );
		}

		/// <summary>
		/// Applies the specified skew vector to this Matrix by prepending the skew transformation.
		/// </summary>
		/// <param name="skewX"></param>
		/// <param name="skewY"></param>
		/// <param name="order"></param>
		public void Skew( float skewX, float skewY, MatrixOrder order )
		{
			SealableBase.VerifyNotSealed( this );

			double nativeSkewX = skewX * ( Math.PI / 180.0 );
			double nativeSkewY = skewY * ( Math.PI / 180.0 );

			// Skew angles are degrees turned into shear factors. For example, 45 degrees gives 1.
			// The tangent grows without bound near 90 degrees.
			float shearX = ( float )Math.Tan( nativeSkewX );
			float shearY = ( float )Math.Tan( nativeSkewY );

			Matrix matrix = new Matrix( 1, shearY, shearX, 1, 0, 0 );

			this.Multiply( matrix, order );
		}

		/// <summary>
		/// Applies the specified skew vector to this Matrix by prepending the skew transformation.
		/// </summary>
		/// <param name="skewX"></param>
		/// <param name="skewY"></param>
		/// <param name="center"></param>
		public void SkewAt( float skewX, float skewY, Point center )
		{
			this.SkewAt( skewX, skewY, center, MatrixOrder.Append );
		}

		/// <summary>
		/// Applies the specified skew vector to this Matrix by prepending the skew transformation.
		/// </summary>
		/// <param name="skewX"></param>
		/// <param name="skewY"></param>
		/// <param name="center"></param>
		/// <param name="order"></param>
		public void SkewAt( float skewX, float skewY, Point center, MatrixOrder order )
		{
			SealableBase.VerifyNotSealed( this );

			if ( center == null )
				throw new ArgumentNullException( "center" );

			double nativeSkewX = skewX * ( Math.PI / 180.0 );
			double nativeSkewY = skewY * ( Math.PI / 180.0 );

			float shearX = ( float )Math.Tan( nativeSkewX );
			float shearY = ( float )Math.Tan( nativeSkewY );

			Matrix matrix = new Matrix( 1, 0, 0, 1, -center.X, -center.Y );
			matrix.Multiply( new Matrix( 1, shearY, shearX, 1, 0, 0 ), MatrixOrder.Prepend );
			matrix.Multiply( new Matrix( 1, 0, 0, 1, center.X, center.Y ), MatrixOrder.Prepend );

			this.Multiply( matrix, order );
		}

		#endregion // Skew

		#region TransformPoint

		/// <summary>
		/// Applies the geometric transform represented by this Matrix to a specified point.
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <returns></returns>
		public Point TransformPoint( float x, float y )
		{
			// Row-vector transform: the point times the 2x2 matrix plus the offset. For example,
			// Translate(5,0) maps (1,1) to (6,1).
			float tx = x * this._m11 + y * this._m21 + this._offsetX;
			float ty = x * this._m12 + y * this._m22 + this._offsetY;

			return new Point( tx, ty );
		}

		/// <summary>
		/// Applies the geometric transform represented by this Matrix to a specified point.
		/// </summary>
		/// <param name="point"></param>
		/// <returns></returns>
		public Point TransformPoint( Point point )
		{
			if ( point == null )
				throw new ArgumentNullException( "point" );

			return this.TransformPoint( point.X, point.Y );
		}

		/// <summary>
		/// Applies the geometric transform represented by this Matrix to an array of points.
		/// </summary>
		/// <param name="points"></param>
		public void TransformPoints( Point[] points )
		{
			if ( points == null )
				throw new ArgumentNullException( "points" );

			// Each Point is changed in place, so other holders of the same Point objects see the
			// new coordinates.
			foreach ( Point point in points )
			{
				float tx = point.X * this._m11 + point.Y * this._m21 + this._offsetX;
				float ty = point.X * this._m12 + point.Y * this._m22 + this._offsetY;

				point.X = tx;
				point.Y = ty;
			}
		}

		/// <summary>
		/// Applies the geometric transform represented by this Matrix to a collection of points.
		/// </summary>
		/// <param name="points"></param>
		public void TransformPoints( PointCollection points )
		{
			if ( points == null )
				throw new ArgumentNullException( "points" );

			foreach ( Point point in points )
			{
				float tx = point.X * this._m11 + point.Y * this._m21 + this._offsetX;
				float ty = point.X * this._m12 + point.Y * this._m22 + this._offsetY;

				point.X = tx;
				point.Y = ty;
			}
		}

		#endregion // TransformPoint

		#region Translate

		/// <summary>
		/// Updates the Matrix with the product of itself and a translation Matrix that has the given vector as the translation component by prepending the translation operation.
		/// </summary>
		/// <param name="offsetX"></param>
		/// <param name="offsetY"></param>
		public void Translate( float offsetX, float offsetY )
		{
			this.Translate( offsetX, offsetY, MatrixOrder.Append );
		}

		/// <summary>
		/// Updates the Matrix with the product of itself and a translation Matrix that has the given vector as the translation component in the specified order.
		/// </summary>
		/// <param name="offsetX"></param>
		/// <param name="offsetY"></param>
		/// <param name="order"></param>
		public void Translate( float offsetX, float offsetY, MatrixOrder order )
		{
			SealableBase.VerifyNotSealed( this );

			Matrix matrix = new Matrix( 1, 0, 0, 1, offsetX, offsetY );

			this.Multiply( matrix, order );
		}

		#endregion // Translate

		#endregion // Public Methods

		#endregion // Methods
	}
}
