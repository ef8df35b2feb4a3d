using System.Drawing;

namespace ValreVex.Core.UI.Design
{
	/// <summary>
	/// Defines members that must be implemented by controls that draw lines.
	/// </summary>
	public interface ILineControl
	{
		/// <summary>
		/// Determines whether the specified point is near the line.
		/// </summary>
		bool IsNearby(PointF point);

		/// <summary>
		/// Determines whether the specified point is near the line.
		/// </summary>
		bool IsNearby(PointF point, out double distance);

		/// <summary>
		/// Determines whether the specified rectangle is near the line.
		/// </summary>
		bool IsNearby(RectangleF rect);

		/// <summary>
		/// Determines whether the specified rectangle intersects the line.
		/// </summary>
		bool IntersectsRectangle(RectangleF rect);

		/// <summary>
		/// Gets the bounding rectangle.
		/// </summary>
		Rectangle GetContainmentBounds();
	}
}
