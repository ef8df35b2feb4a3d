namespace Infragistics.Documents.Reports.Report.Shapes
{
	using Infragistics.Documents.Reports.Report;
	using Infragistics.Documents.Reports.Graphics;
    using Infragistics.Documents.Reports.Report.Projection;
    using Infragistics.Documents.Reports.Report.Projection.Shapes;

	/// <summary>
	/// Class representing a line.
	/// </summary>
    /// <exclude/>
	internal class Line : Element, ILine
	{
		/// <summary>
		/// Coordinates are not validated. Endpoints may lie anywhere, including at negative values.
		/// </summary>
		private Pen _pen = null;
		private float _x1 = 0f;
		private float _y1 = 0f;
		private float _x2 = 0f;
		private float _y2 = 0f;

		/// <summary>
		/// Initializes a new instance of the <see cref="Line"/> class with the specified parent report.
		/// </summary>
		/// <param name="report">Report that will be parent to the new instance.</param>
		public Line( Report report ) : base( report ) { }
		/// <summary>
		/// Gets or sets a pen used to draw outlines.
		/// </summary>
		public Pen Pen
		{
			get { return _pen; }
			set { _pen = value; }
		}

		/// <summary>
		/// Gets or sets the first x coordinate.
		/// </summary>
		public float X1
		{
			get { return _x1; }
			set { _x1 = value; }
		}
		/// <summary>
		/// Gets or sets the second x coordinate.
		/// </summary>
		public float X2
		{
			get { return _x2; }
			set { _x2 = value; }
		}
		/// <summary>
		/// Gets or sets the first y coordinate.
		/// </summary>
		public float Y1
		{
			get { return _y1; }
			set { _y1 = value; }
		}
		/// <summary>
		/// Gets or sets the second y coordinate.
		/// </summary>
		public float Y2
		{
			get { return _y2; }
			set { _y2 = value; }
		}
		/// <summary>
		/// Lays out the line as one area spanning the current scene. The endpoints stay on the
		/// element and are not checked against the scene bounds.
		/// </summary>
		public override MeasureResult Measure( Composition composition, IGraphics graphics, MeasureMode mode )
		{
			LineArea area = null;

			while ( true )
			{
				switch ( _state )
				{
					// A line never asks for a break, so the first call goes straight to Create.
					case MeasureState.Start:
						_state = MeasureState.Create;
						continue;

					case MeasureState.FreshBreak:
						continue;

					case MeasureState.CheckOffset:
						continue;

					case MeasureState.Create:
						// The area takes the full scene rectangle. The composition's active height
						// is left unchanged, so the line overlays other content.
						area = new LineArea( this );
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
						// After the area is added the state is End, so a repeated call adds
						// nothing.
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
			get { return ElementType.ShapesLine; }
		}
	}
}
