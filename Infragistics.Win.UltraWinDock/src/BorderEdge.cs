using System.Runtime.CompilerServices; 

namespace Infragistics.Win.UltraWinDock
{
	#region BorderEdge

	/// <summary>
	/// Specifies generic enum for specifying a border edge. <b>Infragistics internal use only!!</b>
	/// </summary>
	internal enum BorderEdge : int
	{
		/// <summary>
		/// No edge.
		/// </summary>
		None = 0,

		/// <summary>
		/// Top edge.
		/// </summary>
		Top = 1,

		/// <summary>
		/// Left border edge.
		/// </summary>
		Left = 2,

		/// <summary>
		/// Bottom border edge.
		/// </summary>
		Bottom = 3,

		/// <summary>
		/// Right border edge.
		/// </summary>
		Right = 4,

		/// <summary>
		/// Top-Left border edges.
		/// </summary>
		TopLeft = 5,

		/// <summary>
		/// Top-Right border edges.
		/// </summary>
		TopRight = 6,

		/// <summary>
		/// Bottom-Left border edges.
		/// </summary>
		BottomLeft = 7,

		/// <summary>
		/// Bottom-Right border edges.
		/// </summary>
		BottomRight = 8
	} 

	#endregion // BorderEdge 
}
