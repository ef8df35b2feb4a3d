/*
 * Describes a fill as a brush plus an optional drawing, both fixed at construction and exposed
 * only through read-only getters. A colour is wrapped in a solid brush, while brush and drawing
 * arguments are stored as given, null included.
 */
#region Using directives

#region .NET Namespaces
using System;
#endregion // .NET Namespaces

using Infragistics.Documents.Reports.Graphics;


#endregion // Using directives

namespace Infragistics.Documents.Reports.Report
{
	public class Background
	{
		#region Members

		private Brush _brush;
		private IDrawing _drawing;

		#endregion // Members

		#region Constructors

		/// <summary>
		/// Leaves both brush and drawing null.
		/// </summary>
		public Background()
		{
		}

		public Background( Color color)
		{
			if ( color == null )
				throw new ArgumentNullException( "color" );

			_brush = new SolidColorBrush( color );
		}

		public Background( Brush brush)
		{
			_brush = brush;
		}

		public Background( Brush brush, IDrawing drawing )
		{
			_brush   = brush;
			_drawing = drawing;
		}

		#endregion // Constructors

		#region Properties

		#region Brush

		public Brush Brush
		{
			get
			{
				return _brush;
			}
		}

		#endregion // Brush

		#region Drawing

		public IDrawing Drawing
		{
			get 
			{
				return _drawing;
			}
		}

		#endregion // Drawing

		#endregion // Properties
	}
}
