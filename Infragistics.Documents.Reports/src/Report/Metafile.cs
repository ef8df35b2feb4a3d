/*
 * Lays out a metafile picture as a report block. GetBounds reports the narrowest and widest outer
 * width the block can take, and Measure computes the drawn width, the scale and the scaled height,
 * then runs a state machine that either asks for a break before the block when the remaining
 * height is too small or builds a MetafileArea and adds it to the composition. The scale is kept
 * in _activeScale between calls, read through ActiveScale and set back to 100 by Reset. The _state
 * field persists across Measure calls, so a call that returned BreakBefore resumes from FreshBreak
 * on the next call.
 */
namespace Infragistics.Documents.Reports.Report
{
	using System;
	using Infragistics.Documents.Reports.Graphics;
	using Infragistics.Documents.Reports.Report.Projection;
	using Infragistics.Documents.Reports.Report.Projection.Metafile;

	/// <summary>
	/// Class representing a metafile.
	/// </summary>
    /// <exclude/>
	internal class Metafile : DecoratedBlock , IMetafile
	{
		/// <summary>
		/// The metafile to draw; the constructor rejects null, so GetBounds and Measure call
		/// GetSize on it without checks.
		/// </summary>
		private Infragistics.Documents.Reports.Graphics.Metafile _value = null;
		/// <summary>
		/// Percentage of the metafile's natural width at which it is drawn; 100 means natural size,
		/// and each Measure with a non-zero natural width recomputes it.
		/// </summary>
		private float _activeScale = 100;	//  via metafile

		/// <summary>
		/// Initializes a new instance of the <see cref="Metafile"/> class with the specified parent report and image value.
		/// </summary>
		/// <param name="report">Report that will be parent to the new instance.</param>
		/// <param name="value">The metafile.</param>
		public Metafile(Report report, Infragistics.Documents.Reports.Graphics.Metafile value) : base(report)
		{
			if ( value == null )
			{
				throw new ArgumentNullException( "metafile" );
			}

			// The default width is Auto, so a new block takes the metafile's own width and draws
			// at scale 100 until another width is assigned.
			_width = AutoWidth.Instance;
			_value = value;
			_activeScale = 100.0f;
		}

		/// <summary>
		/// Gets the scale that has been used for snapping to target pages.
		/// </summary>
		public float ActiveScale
		{
			get { return _activeScale; }
		}

		/// <summary>
		/// Gets the metafile.
		/// </summary>
		public Infragistics.Documents.Reports.Graphics.Metafile Value
		{
			get { return _value; }
		}

		/// <summary>
		/// Returns the bounds. For internal use only.
		/// </summary>
		public override Bounds GetBounds( Composition composition, IGraphics graphics )
		{
			float minWidth = 0;
			float maxWidth = 0;
			// hPad starts as the horizontal margins, which every width type adds; paddings and
			// half border widths join it only for Fixed and Auto below.
			float hPad = (this._margins != null) ? (this._margins.Left + this._margins.Right) : 0;

			switch( this._width.Type )
			{
				case WidthType.Fixed:
					minWidth = ( ( FixedWidth ) this._width ).Value;
					maxWidth = minWidth;
					break;

				// Relative takes a percentage of the scene width less margins as the maximum,
				// while the minimum stays 0 unless the constraint raises it; for example, a scene
				// of 500, margins of 10 and 10 and a value of 50 give (500 - 20) * 0.5 = 240.
				case WidthType.Relative:
					RelativeWidth relative = ( RelativeWidth ) this._width;
					maxWidth = composition.Scene.Width - hPad;
					maxWidth *= relative.Value / 100f;
					if ( relative.Constraint != null )
					{
						minWidth = relative.Constraint.Apply( minWidth );
						maxWidth = relative.Constraint.Apply( maxWidth );
					}
					break;

				// Max allows the full scene width less margins and leaves the minimum at 0.
				case WidthType.Max:
					maxWidth = composition.Scene.Width - hPad;
					break;

				// Auto pins both bounds to the natural width of the metafile.
				case WidthType.Auto:
					minWidth = _value.GetSize().Width;
					maxWidth = minWidth;
					break;
			}

			// Fixed and Auto widths describe the picture itself, so paddings and half of each side
			// border's pen width are added on top; Relative and Max widths already contain them,
			// because Measure subtracts them from that width to get the content.
			if ((this._width.Type == WidthType.Fixed) || (this._width.Type == WidthType.Auto))
			{
				if (this._paddings != null)
				{
					hPad += this._paddings.Left + this._paddings.Right;
				}
				if (this.BordersResolved.HasLeft && (this.BordersResolved.Left.Pen != null))
				{
					hPad += this.BordersResolved.Left.Pen.Width / 2;
				}
				if (this.BordersResolved.HasRight && (this.BordersResolved.Right.Pen != null))
				{
					hPad += this.BordersResolved.Right.Pen.Width / 2;

				}
			}

			// Both bounds include hPad; for example, Auto with a natural width of 200, margins of
			// 10 and 10, paddings of 5 and 5 and side pens 2 wide gives 200 + 20 + 10 + 1 + 1 =
			// 232 for both bounds.
			return new Bounds(minWidth + hPad, maxWidth + hPad);
		}

		/// <summary>
		/// Measures the metafile and places it into the composition.
		/// </summary>
		public override MeasureResult Measure( Composition composition, IGraphics graphics, MeasureMode mode )
		{
			MetafileArea area = null;
			Size size = _value.GetSize();

			//  width of the area
			float width = size.Width;
			// Computes the area width without margins: Fixed and Auto use their value, while
			// Relative and Max start from the scene width less margins.
			switch ( this._width.Type )
			{
				case WidthType.Fixed:
					width = ( ( FixedWidth ) this._width ).Value;
					break;

				case WidthType.Relative:
					RelativeWidth relative = ( RelativeWidth ) this._width;
					width = composition.Scene.Width;
					if ( this._margins != null )
					{
						width -= this._margins.Left + this._margins.Right;
					}
					width *= relative.Value / 100f;
					if ( relative.Constraint != null )
					{
						width = relative.Constraint.Apply( width );
					}
					break;

				case WidthType.Max:
					width = composition.Scene.Width;
					if ( this._margins != null )
					{
						width -= this._margins.Left + this._margins.Right;
					}
					break;
			}

			if ( ( this._width.Type == WidthType.Fixed ) || ( this._width.Type == WidthType.Auto ) )
			{
				if ( this._paddings != null )
				{
					width += this._paddings.Left + this._paddings.Right;
				}
				if ( this.BordersResolved.HasLeft && ( this.BordersResolved.Left.Pen != null ) )
				{
					width += this.BordersResolved.Left.Pen.Width / 2;
				}
				if ( this.BordersResolved.HasRight && ( this.BordersResolved.Right.Pen != null ) )
				{
					width += this.BordersResolved.Right.Pen.Width / 2;
				}
			}
			// Clamps the width at zero, which is reached when the margins are wider than the
			// scene.
			if ( width < 0 )
			{
				width = 0;
			}

			//  scale and height of the area
			float height = size.Height;
			// A zero natural width would divide by zero, so in that case the scale keeps its
			// previous value.
			if ( size.Width != 0 )
			{
				// The content width is the area width less paddings and half of each side border,
				// which is the space the picture itself fills.
				float contentWidth = width;
				if ( this._paddings != null )
				{
					contentWidth -= this._paddings.Left + this._paddings.Right;
				}
				if ( this.BordersResolved.HasLeft && ( this.BordersResolved.Left.Pen != null ) )
				{
					contentWidth -= this.BordersResolved.Left.Pen.Width / 2;
				}
				if ( this.BordersResolved.HasRight && ( this.BordersResolved.Right.Pen != null ) )
				{
					contentWidth -= this.BordersResolved.Right.Pen.Width / 2;
				}
				// For example, a natural width of 200 in a 232-wide area with paddings of 10 and
				// side pens 2 wide leaves 232 - 10 - 1 - 1 = 220, so the scale is 110.
				_activeScale = contentWidth / size.Width * 100;
			}
			// The height is scaled by the same factor to keep the aspect ratio, so a natural
			// height of 100 at scale 110 becomes 110 before paddings and half of the top and
			// bottom borders are added.
			height *= _activeScale / 100;
			if ( this._paddings != null )
			{
				height += this._paddings.Top + this._paddings.Bottom;
			}
			if ( this.BordersResolved.HasTop && ( this.BordersResolved.Top.Pen != null ) )
			{
				height += this.BordersResolved.Top.Pen.Width / 2;
			}
			if ( this.BordersResolved.HasBottom && ( this.BordersResolved.Bottom.Pen != null ) )
			{
				height += this.BordersResolved.Bottom.Pen.Width / 2;
			}
			if ( height < 0 )
			{
				height = 0;
			}

			while ( true )
			{
				switch ( _state )
				{
					// Start and FreshBreak differ only in the _freshBreak flag: Normal mode goes
					// on to check the fit, Flush creates the area only when some residual height
					// remains, and MasterFlush always creates it.
					case MeasureState.Start:
						_freshBreak = false;
						switch ( mode )
						{
							case MeasureMode.Normal:
								_state = MeasureState.CheckOffset;
								break;

							case MeasureMode.Flush:
								_state = ( composition.ResidualHeight > 0 ) ? MeasureState.Create : MeasureState.End;
								break;

							case MeasureMode.MasterFlush:
								_state = MeasureState.Create;
								break;
						}
						continue;

					case MeasureState.FreshBreak:
						_freshBreak = true;
						switch ( mode )
						{
							case MeasureMode.Normal:
								_state = MeasureState.CheckOffset;
								break;

							case MeasureMode.Flush:
								_state = ( composition.ResidualHeight > 0 ) ? MeasureState.Create : MeasureState.End;
								break;

							case MeasureMode.MasterFlush:
								_state = MeasureState.Create;
								break;
						}
						continue;

					case MeasureState.CheckOffset:
					{
						// The space needed is the scaled height plus the vertical margins; when
						// the residual height is smaller, the method returns BreakBefore and
						// leaves _state at FreshBreak for the next call.
						float required = height;
						if ( this._margins != null )
						{
							required += this._margins.Top + this._margins.Bottom;
						}
						if ( composition.ResidualHeight < required )
						{
							_state = MeasureState.FreshBreak;
							return MeasureResult.BreakBefore;
						}
						_state = MeasureState.Create;
						continue;
					}

					case MeasureState.Create:
						area = new MetafileArea( this );
						area.Parent = composition;
						//  configure the new area
						area.Left       = composition.Scene.Left;
						area.Top        = composition.Scene.Top;
						area.Width      = width;
						area.Height     = height;
						area.Borders    = this.BordersResolved;
						area.Margins    = this._margins;
						area.Paddings   = this._paddings;
						area.Background = this._background;
						// When the block is in the normal flow, it goes below the content already
						// placed (ActiveHeight) and is offset by its margins; inside a panel it
						// uses the panel's attached Left, Top and Angle values, each defaulting to
						// 0, and ignores ActiveHeight.
						if ( this._panel == null )
						{
							if ( this._margins != null )
							{
								area.Left += this._margins.Left;
								area.Top  += composition.ActiveHeight + this._margins.Top;
							}
							else
							{
								area.Top += composition.ActiveHeight;
							}
						}
						else
						{
							PropertyCollection properties = this._panel.AttachedProperties[ this ];
							area.Left += properties.GetValue( "Left", 0f );
							area.Top  += properties.GetValue( "Top", 0f );
							area.RotationAngle = properties.GetValue( "Angle", 0f );
						}
						area.ResetScene();
						_state = MeasureState.Layout;
						continue;

					case MeasureState.Layout:
						composition.Content.Add( area );
						// Only a block in the normal flow advances ActiveHeight, by its height
						// plus vertical margins, so the next block starts below it; a block inside
						// a panel takes no vertical space.
						if ( this._panel == null )
						{
							composition.ActiveHeight += height;
							if ( this._margins != null )
							{
								composition.ActiveHeight += this._margins.Top + this._margins.Bottom;
							}
						}
						_state = MeasureState.End;
						continue;

					case MeasureState.Flush:
						continue;

					// _state stays at End, so later calls return Ok without adding another area
					// until _state is reset.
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
			// No children are visited between Process and Exit.
			visitor.Process(this);
			visitor.Exit(this);
		}

		/// <summary>
		/// Resets the active scale to 100 and the state of the base block.
		/// </summary>
		public override void Reset()
		{
			// Restores the natural scale before the base block resets its own state.
			_activeScale = 100;
			base.Reset();
		}

		/// <summary>
		/// Gets a value representing the type of the report element.
		/// </summary>
		public override ElementType Type
		{
			get { return ElementType.Metafile; }
		}
	}
}
