namespace Infragistics.Documents.Reports.Report.Shapes
{
    using System;
    using Infragistics.Documents.Reports.Report;
    using Infragistics.Documents.Reports.Graphics;
    using Infragistics.Documents.Reports.Report.Projection;
    using Infragistics.Documents.Reports.Report.Projection.Shapes;

	/// <summary>
	/// Class representing a pie.
	/// </summary>
    /// <exclude/>
	internal class Pie : Element, IPie
	{
		private Pen _pen = null;
		private Brush _brush = null;
		private float _x = 0f;
		private float _y = 0f;
		private float _width = 0f;
		private float _height = 0f;
		private float _startAngle = 0f;
		private float _endAngle = 0f;
		private float _angle = 0f;

		/// <summary>
		/// Initializes a new instance of the <see cref="Pie"/> class with the specified parent report.
		/// </summary>
		/// <param name="report">Report that will be parent to the new instance.</param>
		public Pie( Report report ) : base( report ) { }
		/// <summary>
		/// Gets or sets the angle of rotation.
		/// </summary>
		public float Angle
		{
			get { return _angle; }
			set { _angle = value; }
		}
		/// <summary>
		/// Gets or sets a brush used to fill the pie.
		/// </summary>
		public Brush Brush
		{
			get { return _brush; }
			set { _brush = value; }
		}
		/// <summary>
		/// Gets or sets the last angle in degrees (going clockwise in X axis direction).
		/// </summary>
		public float EndAngle
		{
			// The angles are not range-checked. Values above 360 or below 0 are stored as given.
			get { return _endAngle; }
			set { _endAngle = value; }
		}
		/// <summary>
		/// Gets or sets the height.
		/// </summary>
		public float Height
		{
			get { return _height; }
			set
			{
				// A negative height is rejected. Zero is accepted.
				if (value < 0)
				{
					throw new ArgumentOutOfRangeException("", "[0.0, ...]");
				}
				_height = value;
			}
		}
		/// <summary>
		/// Gets or sets a pen used to draw outlines.
		/// </summary>
		public Pen Pen
		{
			get { return _pen; }
			set { _pen = value; }
		}
		/// <summary>
		/// Gets or sets the first angle in degrees (going clockwise in X axis direction).
		/// </summary>
		public float StartAngle
		{
			get { return _startAngle; }
			set { _startAngle = value; }
		}
		/// <summary>
		/// Gets or sets the width.
		/// </summary>
		public float Width
		{
			get { return _width; }
			set
			{
				// A negative width is rejected. Zero is accepted.
				if (value < 0)
				{
					throw new ArgumentOutOfRangeException("", "[0.0, ...]");
				}
				_width = value;
			}
		}
		/// <summary>
		/// Gets or sets the x coordinate.
		/// </summary>
		public float X
		{
			get { return _x; }
			set { _x = value; }
		}
		/// <summary>
		/// Gets or sets the y coordinate.
		/// </summary>
		public float Y
		{
			get { return _y; }
			set { _y = value; }
		}
		 /// <summary>
		/// Gets the center of pie.
		/// </summary>
		/// <returns>The center of pie.</returns>
		public Point GetCenter()
		{
			// The center is the middle of the bounding box, not of the slice. For a 100 by 50 box
			// at (0, 0) it is (50, 25) whatever the angles are.
			float x = _x + _width / 2;
			float y = _y + _height / 2;
			return new Point(x, y);
		}
		/// <summary>
		/// Lays out the pie as one area the size of the current scene. Start, end and rotation
		/// angles are carried by the element itself.
		/// </summary>
		public override MeasureResult Measure( Composition composition, IGraphics graphics, MeasureMode mode )
		{
			PieArea area = null;

			while ( true )
			{
				switch ( _state )
				{
					// A pie never requests a page break, so Start leads directly to Create.
					case MeasureState.Start:
						_state = MeasureState.Create;
						continue;

					case MeasureState.FreshBreak:
						continue;

					case MeasureState.CheckOffset:
						continue;

					case MeasureState.Create:
						// The area fills the scene and the active height is not advanced, so the
						// pie overlays whatever follows it.
						area = new PieArea( this );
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
						// Once added, the state becomes End, so further calls return Ok without
						// adding a second area.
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
			get { return ElementType.ShapesPie; }
		}
	}
}
