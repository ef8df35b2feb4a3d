using System;
using System.Drawing;

namespace Infragistics.Documents.Reports.Graphics
{
	/// <summary>
	/// Defines an object used to fill the interior of graphical shapes.
	/// </summary>
	public abstract class Brush : SealableBase
	{
		/// <summary>
		/// Returns the type of the brush.
		/// </summary>
		public abstract BrushType Type { get; }

		#region Methods

		/// <summary>
		/// Creates an identical copy of this brush.
		/// </summary>
		public abstract Brush Clone();

		/// <summary>
		/// Converts to a System.Drawing brush; indirect brushes have no native form until bounds
		/// are given.
		/// </summary>
		internal abstract System.Drawing.Brush ToNative();
		#endregion
	}

	/// <summary>
	/// Defines an object used to fill the interior of graphical shapes.
	/// </summary>
	public abstract class DirectBrush : Brush
	{
	}

	/// <summary>
	/// Defines an object used to fill the interior of graphical shapes. This brush sets it bounds based on the way its used.
	/// </summary>
	public abstract class IndirectBrush : Brush
	{
		#region Methods

		/// <summary>
		/// Sets the bounds for the region .Used for applying effects.
		/// </summary>
		public abstract DirectBrush SetBounds(float x, float y, float width, float height);

		#endregion

		/// <summary>
		/// Always null, so callers must first call SetBounds and convert the returned DirectBrush.
		/// </summary>
		internal override System.Drawing.Brush ToNative()
		{
			return null;
		}

	}

}
