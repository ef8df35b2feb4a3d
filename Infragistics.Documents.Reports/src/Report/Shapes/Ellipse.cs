namespace Infragistics.Documents.Reports.Report.Shapes
{
    using System;
    using Infragistics.Documents.Reports.Report;
    using Infragistics.Documents.Reports.Graphics;
    using Infragistics.Documents.Reports.Report.Projection;
    using Infragistics.Documents.Reports.Report.Projection.Shapes;

	/// <summary>
	/// Class representing an ellipse.
	/// </summary>
    /// <exclude/>
	internal class Ellipse : Element, IEllipse
	{
		private Pen _pen = null;
		private Brush _brush = null;
		private float _x = 0f;
		private float _y = 0f;
		private float _width = 0f;
		private float _height = 0f;
		private float _angle = 0f;

		/// <summary>
		/// Initializes a new instance of the <see cref="Ellipse"/> class with the specified parent report.
		/// </summary>
		/// <param name="report">Report that will be parent to the new instance.</param>
		public Ellipse(Report report) : base(report) { }
		/// <summary>
		/// Gets or sets the angle of rotation.
		/// </summary>
		public float Angle
		{
			get { return _angle; }
			set { _angle = value; }
		}
		/// <summary>
		/// Gets or sets a brush used to fill the ellipse.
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
				// A negative height is rejected. Zero is allowed and gives a flat ellipse.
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
		/// Gets or sets the width.
		/// </summary>
		public float Width
		{
			get { return _width; }
			set
			{
				// A negative width is rejected. Zero is allowed.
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
		/// Gets the center of ellipse.
		/// </summary>
		/// <returns>The center of ellipse.</returns>
		public Point GetCenter()
		{
			// The center is the midpoint of the bounding box, so a 40 by 20 ellipse at (10, 10)
			// gives (30, 20). Angle is not applied here.
			float x = _x + _width / 2;
			float y = _y + _height / 2;
			return new Point(x, y);
		}
		/// <summary>
		/// Lays out the ellipse as a single area the size of the current scene. Geometry is read
		/// from the element later, when the area is drawn.
		/// </summary>
		public override MeasureResult Measure( Composition composition, IGraphics graphics, MeasureMode mode )
		{
			EllipseArea area = null;

			while ( true )
			{
				switch ( _state )
				{
					// The first call moves straight to creating the area. A shape never asks for a
					// page break.
					case MeasureState.Start:
						_state = MeasureState.Create;
						continue;

					case MeasureState.FreshBreak:
						continue;

					case MeasureState.CheckOffset:
						continue;

					case MeasureState.Create:
						// The area covers the whole scene and does not move the composition's
						// active height, so following content is not pushed down.
						area = new EllipseArea( this );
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
						// Adding the area and then moving to End means a later call on this state
						// only returns Ok and adds nothing.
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
			get { return ElementType.ShapesEllipse; }
		}
	}
}
