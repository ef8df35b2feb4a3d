/*
 * Lays out one table row inside a composition. It divides the available width among the cells and
 * measures each cell into its own area. It then makes every area as tall as the tallest cell, or
 * as the fixed height, and advances the composition's used height past the row. Measure is a
 * resumable state machine kept in _state: a call may return BreakBefore or ContentBreak, and the
 * next call continues from FreshBreak. Stretch later extends the row's areas to the scene bottom.
 * Header, footer and divider rows derive from this class and change only which cell pattern new
 * cells get.
 */
using System;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Projection;

namespace Infragistics.Documents.Reports.Report.Table
{
	class TableRow : Element, ITableRow
	{
		public TableRow( Report report, Table table )
			: base( report )
		{
			this._table = table;
			// Rows start with automatic height, which Measure resolves from the tallest cell.
			this._height = AutoHeight.Instance;
            _cells = new TableCellCollection();
		}

		#region Private Properties

		protected Table _table;
		protected Height _height;
		/// <summary>
		/// Stays null until Margins is read or assigned; layout code reads MarginsResolved, which
		/// never creates one.
		/// </summary>
		protected VerticalMargins _margins;

        protected TableCellCollection _cells;

		protected bool _keepSolid;
		protected bool _keepWithNext;

		/// <summary>
		/// Set in the Create step. _fw is the summed maximum width of fixed-width cells, _sw the
		/// same sum for all other cells, and _dw the scene width left after the fixed cells, never
		/// below zero.
		/// </summary>
		protected float _fw;
		protected float _dw;
		protected float _sw;

		/// <summary>
		/// Row height from the last Measure that placed the row, excluding its vertical margins;
		/// Reset sets it back to 0.
		/// </summary>
		protected float _activeHeight;

		/// <summary>
		/// A single instance returned for every row without its own margins, so a change to it
		/// would show in all of them.
		/// </summary>
		private static VerticalMargins DefaultMargins = new VerticalMargins();

		#endregion //Private Properties

		#region Public Properties

		public float ActiveHeight
		{
			get
			{
				return this._activeHeight;
			}
		}

		public TableCellCollection Cells
		{
			get
			{
				return this._cells;
			}
		}

		public Height Height
		{
			get
			{
				return this._height;
			}
			set
			{
				if( value == null )
				{
					throw new ArgumentNullException();
				}
				else
				{
					this._height = value;
				}
			}
		}

		public bool KeepSolid
		{
			get
			{
				return this._keepSolid;
			}
			set
			{
				this._keepSolid = value;
			}
		}

        public bool KeepWithNext
        {
            get
            {
                return this._keepWithNext;
            }
            set
            {
                this._keepWithNext = value;
            }
        }

        /// <summary>
        /// Set only through InitializeParent, and kept apart from _table, which comes from the
        /// constructor.
        /// </summary>
        private ITable parent;
		public ITable Parent
		{
			get
			{
				return this.parent;
			}
		} //Parent

		public VerticalMargins Margins
		{
			get
			{
				if( this._margins == null )
				{
					this._margins = new VerticalMargins();
				}
				return this._margins;
			}
			set
			{
				if( value == null )
				{
					throw new ArgumentNullException();
				}
				else
				{
					this._margins = value;
				}
			}
		}

		/// <summary>
		/// Unlike Margins, this getter never allocates: rows without margins get DefaultMargins.
		/// </summary>
		internal VerticalMargins MarginsResolved
		{
			get
			{
				if( this._margins == null )
				{
					return DefaultMargins;
				}
				else
				{
					return this._margins;
				}
			}
		}

		public Table Table
		{
			get
			{
				return this._table;
			}
		}

		#endregion //Public Properties

		#region Public Methods

		public ITableCell AddCell()
		{
			// The pattern is applied before the cell is added. Header, footer and divider rows
			// therefore format it from their own part of the table pattern through the
			// ApplyPattern override.
			TableCell tableCell = new TableCell( this._report, this );
			this.ApplyPattern( tableCell );
			this._cells.Add( tableCell );
			tableCell.InitializeParent( this );

			return tableCell;
		}

		public void InitializeParent( ITable parent )
		{
			if (parent == null)
				throw new ArgumentNullException( "parent" );

			this.parent = parent;
		}

		/// <summary>
		/// Makes this row's cells reach the bottom of the composition's scene. It takes the row's
		/// areas to be the last _cells.Count entries in Content, one per cell in cell order.
		/// </summary>
		public void Stretch( Composition composition )
		{
			float h = composition.Scene.Top + composition.Scene.Height;
			int index = composition.Content.Count - this._cells.Count;

			foreach( TableCell tableCell in this._cells )
			{
				// get the area for the current cell
				// and align it to the end of the row
				 Area area = composition.Content[ index ];

				// Example: scene Top 100 and Height 400 give h = 500, so an area at Top 320
				// becomes 180 tall.
				area.Height = h - area.Top;

				if( area is Composition )
				{
					// The area's scene is reset to its new size before its content is realigned to
					// the cell's alignment.
					area.ResetScene();

					Composition c = (Composition)area;

                    Composition.AlignHorizontal( c, tableCell.AlignmentResolved, Layout.Vertical );
                    Composition.AlignVertical( c, tableCell.AlignmentResolved, Layout.Vertical );
				}

				index++;
			}
		}

		#endregion //Public Methods

		#region Private Methods

		/// <summary>
		/// Ordinary rows take the table pattern's row cell pattern; with no table pattern the cell
		/// keeps its own defaults.
		/// </summary>
		protected virtual void ApplyPattern( ITableCell cell )
		{
			if( this._table.Pattern != null )
			{
				this._table.Pattern.Row.Cell.Apply( cell );
			}

		} //ApplyPattern

		#endregion //Private Methods

		#region Base Overrides

		#region GetBounds

		/// <summary>
		/// Sums the cells' minimum and maximum widths. For example, cells with bounds (20,100) and
		/// (30,50) give (50,150), and a row with no cells gives (0,0).
		/// </summary>
		public override Bounds GetBounds( Composition composition, IGraphics graphics )
		{
			float min = 0;
			float max = 0;
			for( int i = 0; i < this._cells.Count; i++ )
			{
				TableCell cell = this._cells[ i ];
				Bounds bounds = cell.GetBounds( composition, graphics );

				min += bounds.Min;
				max += bounds.Max;
			}

			return new Bounds( min, max );
		} //GetBounds

        #endregion //GetBounds

        #region Measure

        public override MeasureResult Measure( Composition composition, IGraphics graphics, MeasureMode mode ) 
		{
			// h is the target height without margins; Auto leaves it 0. Relative takes a
			// percentage of the remaining height less the margins. For example, ResidualHeight 500
			// with margins 10 and 10 at 50 percent gives (500-20)*0.5 = 240 before any constraint.
			float h = 0;
            switch( this._height.Type )
            {
                case HeightType.Fixed:
                    h = ((FixedHeight)this._height).Value;
                    break;
                case HeightType.Relative:
                    RelativeHeight relativeHeight = (RelativeHeight)this._height;

					h = composition.ResidualHeight - this.MarginsResolved.Top - this.MarginsResolved.Bottom;
                    h *= ( relativeHeight.Value / 100F );

                    if( relativeHeight.Constraint != null )
                    {
                        h = relativeHeight.Constraint.Apply( h );
                    }
                    break;
                case HeightType.Max:
					h = composition.ResidualHeight - this.MarginsResolved.Top - this.MarginsResolved.Bottom;
                    break;
                default:
                    break;
            }

            // Clamped so that a residual height smaller than the margins cannot give a negative
            // height.
            if( h < 0 )
                h = 0;

			// Each pass runs one state, and the loop repeats until a state returns. _state
			// persists between calls, so a row that broke resumes where it stopped.
			while ( true )
			{
				switch ( this._state )
				{
					case MeasureState.End:
						return MeasureResult.Ok;

					// A first attempt clears _freshBreak. Normal mode checks the fit first, while
					// both flush modes skip the check and go straight to Create.
					case MeasureState.Start:
						this._freshBreak = false;


						switch( mode )
						{
							case MeasureMode.Normal:
								this._state = MeasureState.CheckOffset;
								break;

							case MeasureMode.Flush:
                            case MeasureMode.MasterFlush:
								this._state = MeasureState.Create;
								break;
						}
						break;

					// Reached on the call after the row returned BreakBefore or ContentBreak.
					// _freshBreak records this for the KeepSolid and repeated-break checks in
					// Layout.
					case MeasureState.FreshBreak:
						this._freshBreak = true;

						switch( mode )
						{
							case MeasureMode.Normal:
								this._state = MeasureState.CheckOffset;
								break;

							case MeasureMode.Flush:
                            case MeasureMode.MasterFlush:
								this._state = MeasureState.Create;
								break;
						}
						break;

					// check whether the max height or fixed height is going to fit
					case MeasureState.CheckOffset:
						// The space needed is both margins plus h for non-Auto heights. Example:
						// ResidualHeight 100, margins 10 and 10, and a fixed height of 90 need
						// 110, so the row breaks before itself.
						float offset = this.MarginsResolved.Top + this.MarginsResolved.Bottom;
						if( this._height.Type != HeightType.Auto )
						{
							offset += h;
						}

						if ( composition.ResidualHeight < offset )
						{
							this._state = MeasureState.FreshBreak;
							return MeasureResult.BreakBefore;
						}
						else
						{
							this._state = MeasureState.Create;
						}
						break;

					case MeasureState.Create:
						// The scene is saved so that Layout and Flush can restore it. Meanwhile it
						// is moved below the content already placed plus the top margin, and given
						// the remaining height less both margins.
						composition.SaveScene();

						composition.Scene.Top += composition.ActiveHeight + this.MarginsResolved.Top;
                        composition.Scene.Height = composition.ResidualHeight - this.MarginsResolved.Top - this.MarginsResolved.Bottom;

						this._fw = 0;
						this._sw = 0;

						// fixed and scalable widths are measured in one pass
						foreach( TableCell tableCell in this._cells )
						{
							switch( tableCell.Width.Type )
							{
								case WidthType.Fixed:
									this._fw += tableCell.GetBounds( composition, graphics ).Max;
									break;
                                case WidthType.Relative:
                                case WidthType.Max:
								case WidthType.Auto:
									this._sw += tableCell.GetBounds( composition, graphics ).Max;
									break;
							}
						}

						// Example: a scene width of 500 with fixed cells totalling 200 leaves 300
						// to share among the other cells.
						this._dw = composition.Scene.Width - this._fw;
						if( this._dw < 0 )
                        {
							this._dw = 0;
                        }

						// Only Normal mode with Auto height goes to Layout, which may break. All
						// other heights, and both flush modes, go to Flush, which places the row
						// without returning a break.
						if( mode == MeasureMode.Normal && this._height.Type == HeightType.Auto )
						{
							this._state = MeasureState.Layout;
						}
						else
						{
							this._state = MeasureState.Flush;
						}
						break;

					case MeasureState.Layout:
						// count marks where this row's areas begin in Content, so they can be
						// removed or sized together.
						int count = composition.Content.Count;
						bool @break = false;
						bool contentBreak = false;
						float rowHeight = 0;
						bool empty = true;

						for( int i = 0; !@break && i < this._cells.Count; i++ )
						{
							TableCell tableCell = this._cells[ i ];
							if( !tableCell.Measured )
							{
								switch( tableCell.Width.Type )
								{
									case WidthType.Fixed:
										tableCell.ActiveWidth = ((FixedWidth)tableCell.Width).Value;
										break;

                                    case WidthType.Relative:
                                    case WidthType.Max:
									case WidthType.Auto:
										// Non-fixed cells split _dw in proportion to their maximum
										// width, less their own horizontal margins. Example: _dw
										// 300 with maxima 100 and 200 (_sw 300) gives 100 and 200;
										// with _dw 600 they get 200 and 400. When _sw is 0,
										// ActiveWidth is left unchanged.
										if( this._sw > 0 )
										{
											tableCell.ActiveWidth = ( ( tableCell.GetBounds( composition, graphics ).Max * this._dw ) / this._sw ) - tableCell.MarginsResolved.Left - tableCell.MarginsResolved.Right;
										}   
										break;
								}

								// BreakBefore stops the loop and leaves later cells unmeasured.
								// ContentBreak only notes that a cell split, and the loop goes on.
								MeasureResult r = tableCell.Measure( composition, graphics, MeasureMode.Normal );
								switch( r )
								{
									case MeasureResult.BreakBefore:
										@break = true;
										break;

									case MeasureResult.ContentBreak:
										contentBreak = true;
										break;
								}

								if( !@break )
								{
									// The newest area is taken as the one this cell just added;
									// the tallest non-empty area sets the row height.
									Area area =  composition.Content[ composition.Content.Count - 1 ];
									if( !area.Empty )
									{
										float h2 = area.Height;
										if( rowHeight < h2 )
										{
											rowHeight = h2;
										}

										empty = false;
									}
								}
							}
							else
							{
								// An already measured cell gets an empty area with the same
								// position, width, borders, margins, paddings and background, so
								// each cell still has exactly one area.
								Area area = new Area();
								area.Left = composition.Scene.Left + tableCell.MarginsResolved.Left;
								area.Top = composition.Scene.Top;
								area.Width = tableCell.ActiveWidth;
								area.Borders = tableCell.BordersResolved;

								if( tableCell.MarginsResolved.Left > 0 || tableCell.MarginsResolved.Right > 0 )
								{
									area.Margins = new Margins( tableCell.MarginsResolved.Left, tableCell.MarginsResolved.Right,  0, 0 ); 
								}

								area.Paddings = tableCell.Paddings;
								area.Background = tableCell.Background;

								composition.Content.Add( area );
                                area.Parent = composition;
							}

							// Moves the scene past this cell and both its margins, so the next
							// cell starts beside it.
							composition.Scene.Left += tableCell.ActiveWidth + tableCell.MarginsResolved.Left + tableCell.MarginsResolved.Right;
						}

						// KeepSolid turns a cell split into a break of the whole row, but only on
						// a first attempt; after a fresh break the row is allowed to split.
						if( !this._freshBreak && this._keepSolid )
						{
							if( contentBreak )
							{
								@break = true;
							}
						}

                        if( @break )
                        {
							// Every cell and the row are reset, and all areas added for the row
							// are dropped, so the next attempt starts clean.
							this.Reset();

							composition.Content.RemoveRange( count, composition.Content.Count - count );
							composition.RestoreScene();

							// A first attempt asks to move. If the row already broke once, it is
							// forced out through Flush instead, reusing the widths from Create.
							if( !this._freshBreak )
							{
								this._state = MeasureState.FreshBreak;
								return MeasureResult.BreakBefore;
							}
							else
							{
								composition.SaveScene();
								composition.Scene.Top += composition.ActiveHeight + this.MarginsResolved.Top;
								composition.Scene.Height = composition.ResidualHeight - this.MarginsResolved.Top - this.MarginsResolved.Bottom;
								this._state = MeasureState.Flush;
							}
                        }
                        else
                        {
							if( empty )
							{
								// No cell produced visible content, so the row leaves no areas and
								// adds no height.
								composition.Content.RemoveRange( count, composition.Content.Count - count );
							}
							else
							{
								for( int i = count; i < composition.Content.Count; i++ )
								{
									// Area i - count is paired with cell i - count, which relies
									// on one area per cell in cell order.
									TableCell tableCell = this._cells[ i - count ];
									Area area = composition.Content[ i ];

									// Every area gets the tallest cell's height so that all cells
									// in the row are the same height.
									area.Height = rowHeight;

									if( area is Composition )
									{
										area.ResetScene();

										Composition c = (Composition)area;

                                        Composition.AlignHorizontal( c, tableCell.AlignmentResolved, Layout.Vertical );
                                        Composition.AlignVertical( c, tableCell.AlignmentResolved, Layout.Vertical );
									}
								}

								// The row height plus both margins is added to the composition's
								// used height before the scene is restored.
								composition.ActiveHeight +=  rowHeight + this.MarginsResolved.Top + this.MarginsResolved.Bottom;
							}

							this._activeHeight = rowHeight;
							composition.RestoreScene();

							// After a content split, the next call resumes at FreshBreak to place
							// the rest of the row.
							if( contentBreak )
							{
								this._state = MeasureState.FreshBreak;
								return MeasureResult.ContentBreak;
							}
							else
							{
								this._state = MeasureState.End;
							}
                        }
						break;

					case MeasureState.Flush:
                        // Places cells as Layout does, but measures them in MasterFlush mode and
                        // never returns a break.
                        count = composition.Content.Count;
                        rowHeight = 0;
                        empty = true;

						for( int i = 0; i < this._cells.Count; i++ )
						{
							TableCell tableCell = this._cells[ i ];
                            bool draw = true;

							if( !tableCell.Measured )
							{
								switch( tableCell.Width.Type )
								{
									case WidthType.Fixed:
										tableCell.ActiveWidth = ((FixedWidth)tableCell.Width).Value;
										break;

                                    case WidthType.Relative:
                                    case WidthType.Max:
									case WidthType.Auto:
										if( this._sw > 0 )
										{
                                            tableCell.ActiveWidth = ( ( tableCell.GetBounds( composition, graphics ).Max * this._dw ) / this._sw ) - tableCell.MarginsResolved.Left - tableCell.MarginsResolved.Right;
										}   

										break;
								}

                                int countBefore = composition.Content.Count;

								tableCell.Measure( composition, graphics, MeasureMode.MasterFlush );

                                int countAfter = composition.Content.Count;
                                // Only an area the cell actually added counts toward the row
                                // height; if the cell added none, a placeholder area is drawn
                                // instead.
                                if( countBefore < countAfter )
                                {
                                    Area area = composition.Content[ composition.Content.Count - 1 ];
                                    if( !area.Empty )
                                    {
                                        float h2 = area.Height;
                                        if( rowHeight < h2 )
                                        {
                                            rowHeight = h2;
                                        }

                                        empty = false;
                                    }

                                    draw = false;
                                }
							}

                            if( draw )
                            {
                                Area area = new Area();
								area.Left = composition.Scene.Left + tableCell.MarginsResolved.Left;
								area.Top = composition.Scene.Top;
								area.Width = tableCell.ActiveWidth;
                                area.Borders = tableCell.BordersResolved;

								if( tableCell.MarginsResolved.Left > 0 || tableCell.MarginsResolved.Right > 0 )
								{
									area.Margins = new Margins( tableCell.MarginsResolved.Left, tableCell.MarginsResolved.Right,  0, 0 ); 
								}

                                area.Paddings = tableCell.Paddings;
                                area.Background = tableCell.Background;

                                composition.Content.Add( area );
                                area.Parent = composition;
                            }

                            composition.Scene.Left += tableCell.ActiveWidth + tableCell.MarginsResolved.Left + tableCell.MarginsResolved.Right;
						}

						if( empty )
						{
							composition.Content.RemoveRange( count, composition.Content.Count - count );
						}
						else
                        { 
							// For non-Auto heights, h replaces the measured height. A fixed height
							// of 50 makes every area 50 tall even when the tallest cell measured
							// 80.
							if( this._height.Type != HeightType.Auto )
							{
								rowHeight = h;
							}

							for( int i = count; i < composition.Content.Count; i++ )
                            {
								TableCell tableCell = this._cells[ i - count ];
								Area area = composition.Content[ i ];

								area.Height = rowHeight;

								if( area is Composition )
								{
									area.ResetScene();

									Composition c = (Composition)area;

                                    Composition.AlignHorizontal( c, tableCell.AlignmentResolved, Layout.Vertical );
                                    Composition.AlignVertical( c, tableCell.AlignmentResolved, Layout.Vertical );
								}
                            }

							composition.ActiveHeight +=  rowHeight + this.MarginsResolved.Top + this.MarginsResolved.Bottom;
						}

						this._activeHeight = rowHeight;
                        composition.RestoreScene();
                        this._state = MeasureState.End;
						break;
				}
			}
		} //Measure

        #endregion //Measure

        #region Process

        public override void Process( Visitor visitor )
		{
			// Visitors see the row, then each cell in order, then the row's Exit.
			visitor.Process( this );

			foreach( TableCell cell in this._cells )
			{
				cell.Process( visitor );
			}

			visitor.Exit( this );
		}

		#endregion //Process

		#region Reset

		public override void Reset()
		{
			// Cells are reset before the row's own state. _fw, _sw and _dw are not cleared here.
			foreach( TableCell cell in this._cells )
			{
				cell.Reset();
			}

			this._activeHeight = 0;

			base.Reset();
		} //Reset

		#endregion //Reset

		#region Type

		public override ElementType Type
		{
			get
			{
				return ElementType.TableRow;
			}
		} //Type
        
		#endregion //Type

		#endregion //Base Overrides
	}
}
