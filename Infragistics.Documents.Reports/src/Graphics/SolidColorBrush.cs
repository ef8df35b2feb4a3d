using System;
using System.Drawing;
using Infragistics.Documents.Reports.Utils;

namespace Infragistics.Documents.Reports.Graphics
{
	/// <summary>
	/// Specifies the brush class used to fill shapes.
	/// </summary>
	public class SolidColorBrush : DirectBrush
	{
		#region Fields

		private Color _color;
		/// <summary>
		/// The native brush is held only weakly. The garbage collector may reclaim it, and it is
		/// created again on demand.
		/// </summary>
		private WeakReference _nativeBrush;

		#endregion // Fields

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the SolidColorBrush type.
		/// </summary>
		/// <param name="color"></param>
		public SolidColorBrush( Color color )
		{
			if ( color == null )
				throw new ArgumentNullException( "color" );

			// The color object is kept by reference, not copied.
			this._color = color;
		}

		/// <summary>
		/// Initializes a new instance of the SolidColorBrush type.
		/// </summary>
		/// <param name="brush"></param>
		public SolidColorBrush( SolidBrush brush )
		{
			if ( brush == null )
				throw new ArgumentNullException( "brush" );

			// The native brush is read for its color only; no link to it is kept.
			this._color = new Color( brush.Color );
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
			return new SolidColorBrush( this.Color );
		}

		#endregion // Clone

		#region ToNative

		internal override System.Drawing.Brush ToNative( )
		{
			// The returned native brush may be shared with later callers, so callers must not
			// change it.
			object nativeBrush = Utilities.GetWeakReferenceTarget( this._nativeBrush );
			if ( nativeBrush != null )
				return ( System.Drawing.Brush )nativeBrush;

			SolidBrush brush = new SolidBrush( this._color.ToNative( ) );
			this._nativeBrush = new WeakReference( brush );

			return brush;
		}

		#endregion // ToNative

		#region Type

		/// <summary>
		/// Specifies the type of brush.
		/// </summary>
		public override BrushType Type
		{
			get { return BrushType.SolidColor; }
		}

		#endregion // Type

		#endregion // Base Overrides

		#region Properties

		#region Color

		/// <summary>
		/// Gets or sets the color for this SolidColorBrush.
		/// </summary>
		public Color Color
		{
			get { return this._color; }
			set 
			{
				SealableBase.VerifyNotSealed( this );

				if ( value == null )
					throw new ArgumentNullException( );

				// The cached native brush is dropped so the next ToNative builds one with the new
				// color.
				this._color = value;

				// Clear out the native brush, it will be re-created when needed.
				this._nativeBrush = null;
			}
		}

		#endregion // Color

		#endregion // Properties
	}
}
