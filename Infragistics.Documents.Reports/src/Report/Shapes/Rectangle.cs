namespace Infragistics.Documents.Reports.Report.Shapes
{
    using System;
    using Infragistics.Documents.Reports.Report;
    using Infragistics.Documents.Reports.Graphics;
    using Infragistics.Documents.Reports.Report.Projection;
    using Infragistics.Documents.Reports.Report.Projection.Shapes;

	/// <summary>
	/// Class representing a rectangle.
	/// </summary>
    /// <exclude/>
	internal class Rectangle : Element, IRectangle
	{
		private Pen _pen = null;
		private Brush _brush = null;
		private float _x = 0f;
		private float _y = 0f;
		private float _width = 0f;
		private float _height = 0f;
		private float _radius = 0f;
		private float _angle = 0f;

		/// <summary>
		/// Initializes a new instance of the <see cref="Rectangle"/> class with the specified parent report.
		/// </summary>
		/// <param name="report">Report that will be parent to the new instance.</param>
		public Rectangle( Report report ) : base( report ) { }
		/// <summary>
		/// Gets or sets the angle of rotation.
		/// </summary>
		public float Angle
		{
			get { return _angle; }
			set { _angle = value; }
		}
		/// <summary>
		/// Gets or sets a brush used to fill the rectangle.
		/// </summary>
		public Brush Brush
		{
			get { return _brush; }
			set { _brush = value; }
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
		/// Gets or sets the radius of corners.
		/// </summary>
		public float Radius
		{
			get { return _radius; }
			set
			{
				// A negative corner radius is rejected. Zero gives square corners.
				if (value < 0)
				{
					throw new ArgumentOutOfRangeException("", "[0.0, ...]");
				}
				_radius = value;
			}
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
		/// Gets the center of rectangle.
		/// </summary>
		/// <returns>The center of rectangle.</returns>
		public Point GetCenter()
		{
			// The center is the bounding-box midpoint: a 60 by 30 rectangle at (5, 5) gives (35,
			// 20). Radius and Angle do not affect it.
			float x = _x + _width / 2;
			float y = _y + _height / 2;
			return new Point(x, y);
		}
		/// <summary>
		/// Lays out the rectangle as one area sized to the current scene. Position, size, corner
		/// radius and angle come from the element.
		/// </summary>
		public override MeasureResult Measure( Composition composition, IGraphics graphics, MeasureMode mode )
		{
			RectangleArea area = null;

			while ( true )
			{
				switch ( _state )
				{
					// A rectangle never requests a break, so the first call goes straight to
					// Create.
					case MeasureState.Start:
						_state = MeasureState.Create;
						continue;

					case MeasureState.FreshBreak:
						continue;

					case MeasureState.CheckOffset:
						continue;

					case MeasureState.Create:
						// The area fills the scene and does not advance the active height, so the
						// rectangle overlays following content.
						area = new RectangleArea( this );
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
						// Once added, the state is End, so a repeated call only returns Ok.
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
			get { return ElementType.ShapesRectangle; }
		}
	}
}
