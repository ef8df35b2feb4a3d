namespace Infragistics.Documents.Reports.PDF.Operators
{
	using System;

	using Infragistics.Documents.Reports.Graphics;

	/// <summary>
	/// The <see cref="PathOperator"/> implements drawing and filling the graphical shape.
	/// </summary>
	internal class PathOperator : Operator
	{
		Path _path;

		Boolean _fill;
		Boolean _stroke;
		Boolean _clip;
		Boolean _alternate;

		/// <summary>
		/// Initializes a new graphic path operator.
		/// </summary>
		public PathOperator()
		{
			_path = new Path();
		}

		/// <summary>
		/// Gets and sets the flag that indicates whether to use the even-odd rule to fill paths or not.
		/// </summary>
		public Boolean Alternate
		{
			get { return _alternate; }
			set { _alternate = value; }
		}

		/// <summary>
		/// Gets and sets the flag that indicates whether to clip paths or not.
		/// </summary>
		public Boolean Clip
		{
			get { return _clip; }
			set { _clip = value; }
		}

		/// <summary>
		/// Gets and sets the flag that indicates whether to fill paths or not.
		/// </summary>
		public Boolean Fill
		{
			get { return _fill; }
			set { _fill = value; }
		}

		/// <summary>
		/// Gets the path.
		/// </summary>
		public Path Path
		{
			get { return _path; }
		}

		/// <summary>
		/// Gets and sets the flag that indicates whether to stroke paths or not.
		/// </summary>
		public Boolean Stroke
		{
			get { return _stroke; }
			set { _stroke = value; }
		}

		/// <summary>
		/// Defines that the subpath are to be closed. Corresponds to the closepath PostScript operator.
		/// </summary>
		public void ClosePath()
		{
			_path.ClosePath();
		}
        
		/// <summary>
		/// Adds a cubic Bezier curve from the current point to the point <paramref name="x3"/>, <paramref name="y3"/>
		/// using the cubic Bezier interpolation using <paramref name="x1"/>, <paramref name="y1"/> and <paramref name="x2"/>, <paramref name="y2"/> as
		/// corresponding control points for each end. Then the current point will be to the point <paramref name="x3"/>, <paramref name="y3"/>.
		/// The first and the second control points are used to determine exterior boundary of the curve.
		/// </summary>
		/// <param name="x1">is an x coordinate of the first control point.</param>
		/// <param name="y1">is an y coordinate of the first control point.</param>
		/// <param name="x2">is an x coordinate of the second control point.</param>
		/// <param name="y2">is an y coordinate of the second control point.</param>
		/// <param name="x3">is an x coordinate of the destination.</param>
		/// <param name="y3">is an y coordinate of the destination.</param>
		public void CurveTo(Single x1, Single y1, Single x2, Single y2, Single x3, Single y3)
		{
			_path.CurveTo(x1, y1, x2, y2, x3, y3);
		}

		/// <summary>
		/// Adds a line from the current point to the point specified by <paramref name="x"/> and <paramref name="y"/>.
		/// Then the current point will be to the point specified by <paramref name="x"/> and <paramref name="y"/>.
		/// </summary>
		/// <param name="x">is an absolute or relative x coordinate.</param>
		/// <param name="y">is an absolute or relative y coordinate.</param>
		public void LineTo(Single x, Single y)
		{
			_path.LineTo(x, y);
		}
        
		/// <summary>
		/// Starts a new subpath. Then the current point will be to the point specified by <paramref name="x"/> and <paramref name="y"/>.
		/// </summary>
		/// <param name="x">is an absolute x coordinate.</param>
		/// <param name="y">is an absolute y coordinate.</param>
		public void MoveTo(Single x, Single y)
		{
			_path.MoveTo(x, y);
		}

		/// <summary>
		/// Outputs the path.<para>Examine all flags and set additional operators then. To save the memory all commands are removed
		/// from the path after the path is output.</para>
		/// <para>The current path is
		/// closed. The path is stroked if the flag <see cref="Stroke"/> is set, and filled if the flag <see cref="Fill"/> is set,
		/// through the even-odd rule if the flag <see cref="Alternate"/> is set, or through the non-zero winding number rule,
		/// otherwise. The path is used to clip the subsequent drawing by setting the flag <see cref="Clip"/>.</para>
		/// </summary>
		public void OutPath()
		{
			if (_active) {
				// Every command is written with absolute coordinates, whatever the parameter docs
				// say.
				foreach (IPathCommand command in _path.Commands) {
					switch(command.Type) {
						case CommandType.MoveTo: {
							MoveToCommand moveToCommand = (MoveToCommand)command;
							_writer.Write(moveToCommand.X);
							_writer.Write(" ");
							_writer.Write(moveToCommand.Y);
							_writer.Write(" m ");
							break;
						}
						case CommandType.LineTo: {
							LineToCommand lineToCommand = (LineToCommand)command;
							_writer.Write(lineToCommand.X);
							_writer.Write(" ");
							_writer.Write(lineToCommand.Y);
							_writer.Write(" l ");
							break;
						}
						case CommandType.CurveTo: {
							CurveToCommand curveToCommand = (CurveToCommand)command;
							_writer.Write(curveToCommand.X1);
							_writer.Write(" ");
							_writer.Write(curveToCommand.Y1);
							_writer.Write(" ");
							_writer.Write(curveToCommand.X2);
							_writer.Write(" ");
							_writer.Write(curveToCommand.Y2);
							_writer.Write(" ");
							_writer.Write(curveToCommand.X3);
							_writer.Write(" ");
							_writer.Write(curveToCommand.Y3);
							_writer.Write(" c ");
							break;
						}
						case CommandType.ClosePath:	{
							_writer.Write("h ");
							break;
						}
					}
				}

				// Remove all path commands
				_path.Commands.Clear();

				// Apply alternate rule
				if (_alternate) {
					if (_clip) {
						// W and W* have to come right before the painting operator; n after a
						// clip-only path sets the clip without painting anything.
						_writer.Write("W* ");
					}
					if (_fill && _stroke) {
						_writer.Write("B* ");
					}

					if (!_fill && !_stroke) {
						_writer.Write("n ");
					}
					if (_fill && !_stroke) {
						_writer.Write("f* ");
					}
					if (!_fill && _stroke) {
						// Stroking is not affected by the fill rule, so plain S is used in both
						// branches.
						_writer.Write("S ");
					}
				} else {
					if (_clip) {
						_writer.Write("W ");
					}

					if (_fill && _stroke) {
						_writer.Write("B ");
					}
					if (!_fill && !_stroke) {
						_writer.Write("n ");
					}
					if (_fill && !_stroke) {
						_writer.Write("f ");
					}
					if (!_fill && _stroke) {
						_writer.Write("S ");
					}
				}

				_writer.Write((Byte)0x0A);

				// All flags reset after each path, so callers have to set them again before every
				// OutPath.
				_fill = false;
				_stroke = false;
				_clip = false;
				_alternate = false;
				_empty = false;
			}
		}

		/// <summary>
		/// Sets the pattern to paint while filling.
		/// </summary>
		/// <param name="pattern">is a pattern.</param>
		public void SetFillPattern(Pattern pattern)		
		{
			if (pattern == null)
				throw new ArgumentNullException("pattern");

			if (_active) {
				// The Pattern colour space has to be selected before scn can name the pattern
				// resource.
				_writer.Write("/Pattern cs ");
				_writer.Write("/");
				_writer.Write(pattern.ResourceName());
				_writer.Write(" scn ");
				_writer.Write((Byte)0x0A);
				_empty = false;
			}
		}

		/// <summary>
		/// Sets the color to paint while filling.
		/// </summary>
		/// <param name="r">is the red component.</param>
		/// <param name="g">is the green component.</param>
		/// <param name="b">is the blue component.</param>
		public void SetFillColor(Single r, Single g, Single b)
		{
			// Components are expected in the 0 to 1 range that rg takes, not 0 to 255.
			if (_active) {
				_writer.Write(r);
				_writer.Write(" ");
				_writer.Write(g);
				_writer.Write(" ");
				_writer.Write(b);
				_writer.Write(" rg ");
				_empty = false;
			}
		}

		/// <summary>
		/// Sets the style of the beginning and ending of the drawing path,...
		/// </summary>
		/// <param name="value">is the <see cref="Infragistics.Documents.Reports.Graphics.Pen.Cap"/>.</param>
		public void SetLineCap(Int32 value)
		{
			if (_active) {
				_writer.Write(value);
				_writer.Write(" J ");
				_empty = false;
			}
		}

		/// <summary>
		/// Sets the style of the joint between two segments of a path.
		/// </summary>
		/// <param name="value">is the <see cref="Infragistics.Documents.Reports.Graphics.Pen.Join"/>.</param>
		public void SetLineJoin(Int32 value)
		{
			if (_active) {
				_writer.Write(value);
				_writer.Write(" j ");
				_empty = false;
			}
		}

		/// <summary>
		/// Sets the maximum height of a join (ex. spike) on a drawing path.
		/// </summary>
		/// <param name="value">is the maximum height of a join.</param>
		public void SetLineMiterLimit(Single value)
		{
			if (_active) {
				_writer.Write(value);
				_writer.Write(" M ");
				_empty = false;
			}
		}

		/// <summary>
		/// Sets the line pattern.
		/// </summary>
		/// <param name="pattern">specifies the pattern.</param>
		public void SetLinePattern(Single[] pattern)
		{
			if (pattern == null)
				throw new ArgumentNullException("pattern");

			if (_active) {
				_writer.Write("[");
				Int32 index = 0;
				Int32 length = pattern.Length;
				while (index < length) {
					_writer.Write(pattern[index]);
					if (index < length - 1) {
						_writer.Write(" ");
					}
					index++;
				}
				_writer.Write("] ");
				// The dash phase is always 0, so every dash starts at the beginning of its
				// pattern; an empty array gives a solid line.
				_writer.Write("0 d ");
				_empty = false;
			}
		}

		/// <summary>
		/// Sets the width of the line.
		/// </summary>
		/// <param name="value">is the width of the line.</param>
		public void SetLineWidth(Single value)
		{
			if (_active) {
				_writer.Write(value);
				_writer.Write(" w ");
				_empty = false;
			}
		}

		/// <summary>
		/// Sets the color to paint while striking.
		/// </summary>
		/// <param name="r">is the red component.</param>
		/// <param name="g">is the green component.</param>
		/// <param name="b">is the blue component.</param>
		public void SetStrokeColor(Single r, Single g, Single b)
		{
			if (_active) {
				_writer.Write(r);
				_writer.Write(" ");
				_writer.Write(g);
				_writer.Write(" ");
				_writer.Write(b);
				_writer.Write(" RG ");
				_empty = false;
			}
		}
	}
}
