namespace Infragistics.Documents.Reports.Report.Shapes
{
    using System;
    using Infragistics.Documents.Reports.Report;
    using Infragistics.Documents.Reports.Graphics;
    using Infragistics.Documents.Reports.Report.Projection;
    using Infragistics.Documents.Reports.Report.Projection.Shapes;

	/// <summary>
	/// Class representing a polyline.
	/// </summary>
    /// <exclude/>
	internal class Polyline : Element, IPolyline
	{
		private Pen _pen = null;
		private Point[] _points = null;

		/// <summary>
		/// Initializes a new instance of the <see cref="Polyline"/> class with the specified parent report.
		/// </summary>
		/// <param name="report">Report that will be parent to the new instance.</param>
		public Polyline(Report report) : base(report) { }
		/// <summary>
		/// Gets or sets a pen used to draw outlines.
		/// </summary>
		public Pen Pen
		{
			get { return _pen; }
			set { _pen = value; }
		}
		/// <summary>
		/// Gets or sets an array of Point structures that represents vertexes of the polyline.
		/// </summary>
		public Point[] Points
		{
			get { return _points; }
			set
			{
				// A null array is rejected here, but the field starts out null, so Points can
				// still read null before it is first set.
				if (value == null)
				{
					throw new ArgumentNullException();
				}
				// At least two vertexes are required to form a segment. The array is stored by
				// reference, not copied.
				if (value.Length < 2)
				{
					throw new ArgumentOutOfRangeException("", "[2, ...]");
				}
				_points = value;
			}
		}
		/// <summary>
		/// Lays out the polyline as one area covering the current scene. The vertexes are used as
		/// given, with no clipping.
		/// </summary>
		public override MeasureResult Measure( Composition composition, IGraphics graphics, MeasureMode mode )
		{
			PolylineArea area = null;

			while ( true )
			{
				switch ( _state )
				{
					// A polyline never asks for a break, so Start goes straight to Create.
					case MeasureState.Start:
						_state = MeasureState.Create;
						continue;

					case MeasureState.FreshBreak:
						continue;

					case MeasureState.CheckOffset:
						continue;

					case MeasureState.Create:
						// The area spans the whole scene and does not advance the active height.
						area = new PolylineArea( this );
						area.Parent = composition;
						//  configure the new area
						area.Left   = composition.Scene.Left;
						area.Top    = composition.Scene.Top;
						area.Width  = composition.Scene.Width;
						area.Height = composition.Scene.Height;
						area.ResetScene();
						_state = MeasureState.Layout;
						continue;

					case MeasureState.Layout:
						// After this the state is End, so later calls add nothing.
						composition.Content.Add( area );
						_state = MeasureState.End;
						continue;

					case MeasureState.Flush:
						continue;

					case MeasureState.End:
						return MeasureResult.Ok;
				}
			}
		}
		/// <summary>
		/// Used in the visitor pattern.
		/// </summary>
		/// <param name="visitor">The visitor.</param>
		public override void Process(Visitor visitor)
		{
			visitor.Process(this);
			visitor.Exit(this);
		}
		/// <summary>
		/// Gets a value representing the type of the report element.
		/// </summary>
		public override ElementType Type
		{
			get { return ElementType.ShapesPolyline; }
		}
	}
}
