/*
 * Lays out a table of contents by measuring its items one after another inside a child composition
 * created for each page. AddLevel and AddItem build the lists. Measure resumes across calls
 * through the inherited _state and _freshBreak plus _marker, the index of the first unfinished
 * item. A Normal call places as many items as fit and returns ContentBreak to ask for another
 * page. Flush modes place all remaining items in one body, Flush only when some height is left.
 * Reset rewinds every item and the marker so measuring can start again.
 */
using System;
using Infragistics.Documents.Reports.Report.Projection;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Text;

namespace Infragistics.Documents.Reports.Report.TOC
{
	internal class TOC : Element, ITOC
	{
		private LevelCollection							_levels;
		private ItemCollection							_items;
		/// <summary>
		/// Index into _items of the next item to measure; it only grows while measuring and goes
		/// back to zero in Reset.
		/// </summary>
		private int										_marker;
		
		public TOC( Report report ) :
			base( report )
		{
			this._levels = new LevelCollection();
			this._items = new ItemCollection();
		}
		
		public LevelCollection Levels
		{
			get { return this._levels; }
		}
		
		public Item AddItem( Level level, Text.Text text )
		{
			// Items are measured in the order they are added; the level is stored as given and
			// supplies font and indents only at measure time.
			Item item = new Item( this._report, level, text );
			
			this._items.Add( item );
			
			return item;
		}
		
		public ILevel AddLevel()
		{
			Level level = new Level();
			
			this._levels.Add( level );
			
			return level;
		}
		
		public override MeasureResult Measure( Projection.Composition composition, Graphics.IGraphics graphics, MeasureMode mode )
		{
			Projection.Composition body = null;
			
			while ( true )
			{
				switch ( this._state )
				{
					case MeasureState.End :
						
						// Do not add anything to the composition if the end was reached:
						
						goto End;
				
					case MeasureState.Start :
						
						this._freshBreak = false;
						
						switch ( mode )
						{
							case MeasureMode.Normal :
								
								this._state = MeasureState.CheckOffset;
								
								continue;
								
							// Flush skips the whole table when no height is left, while
							// MasterFlush below always creates it.
							case MeasureMode.Flush :
								
								// Fits the last page:
								
								if ( composition.ResidualHeight > 0 )
								{
									this._state = MeasureState.Create;
									
									continue;
								}
								else
								{
									this._state = MeasureState.End;
									
									continue;
								}
								
							case MeasureMode.MasterFlush :
								
								// Forced to start from the very begining:
								
								this._state = MeasureState.Create;
								
								continue;
						}
						
						break;
						
					case MeasureState.FreshBreak :
						
						this._freshBreak = true;
						
						switch ( mode )
						{
							case MeasureMode.Normal :
								
								this._state = MeasureState.CheckOffset;
								
								continue;
								
							case MeasureMode.Flush :
								
								// Fits the last page:
								
								if ( composition.ResidualHeight > 0 )
								{
									this._state = MeasureState.Create;
									
									continue;
								}
								else
								{
									this._state = MeasureState.End;
									
									continue;
								}
						
							case MeasureMode.MasterFlush :
								
								// Forced to start from the very begining:
								
								this._state = MeasureState.Create;
								
								continue;
						}
						
						break;
					
					// Only a negative residual blocks the start; a zero residual still creates a
					// body, and its items then break on their own.
					case MeasureState.CheckOffset :
						
						// Not enough space to start:

						if ( composition.ResidualHeight < 0 )
						{
							this._state = MeasureState.FreshBreak;
							
							return MeasureResult.BreakBefore;
						}
						
						this._state = MeasureState.Create;
							
						continue;
						
					case MeasureState.Create :
						
						// Create a new composition:
						
						body = new Projection.Composition();
						body.Fake = true;
						body.Parent = composition;
						
						body.Left = composition.Scene.Left;
						body.Top = composition.Scene.Top + composition.ActiveHeight;
						body.Width = composition.Scene.Width;
						// The body first takes all remaining height; after layout it is trimmed to
						// what the items used.
						body.Height = composition.ResidualHeight;
						
						body.ResetScene();
						
						if ( mode == MeasureMode.Normal )
						{
							this._state = MeasureState.Layout;
						}
						else
						{
							this._state = MeasureState.Flush;
						}
						
						continue;
						
					case MeasureState.Layout :
						
						bool toBreak = false;
						
						int i = this._marker;
						int item_count = this._items.Count;
						
						// Local copy that is true only until the first item fits on a page started
						// after a break, so forcing applies only to the first item there.
						bool freshBreak = this._freshBreak;
				
						while ( !toBreak && i < item_count )
						{
							Item item = this._items[i];
							
							MeasureResult mr = item.Measure( body, graphics, MeasureMode.Normal );
							
							if ( mr == MeasureResult.Ok )
							{
								i++;
								freshBreak = false;
								
								continue;
							}
							else if ( freshBreak && mr == MeasureResult.BreakBefore )
							{
								// On a fresh page an item that still does not fit is pushed
								// through in Flush mode instead of breaking again and again; it
								// gets an area only if the body has height left, and it counts as
								// done either way.
								item.Measure( body, graphics, MeasureMode.Flush );
								
								i++;
								
								if ( i < item_count )
								{
									toBreak = true;
								}
								
								continue;
							}
							else if ( this._marker == i && mr == MeasureResult.BreakBefore )
							{
								// Breaking before the first item
								
								this._state = MeasureState.FreshBreak;
								
								// Reached only off a fresh page: the first item of this call could
								// not start, so the whole table asks its parent for the next page.
								return MeasureResult.BreakBefore;
							}
							else if ( mr == MeasureResult.PageBreak )
							{
								// A page break inside an item consumes that item and ends this
								// page.
								i++;
								
								toBreak = true;
								
								continue;
							}
							else // BreakBefore and ContentBreak
							{
								// Breaking somewhere in the middle (too little space to fit more items):
								
								toBreak = true;
								
								continue;
							}
						}
						
						// Sum the parts:

						bool isEmptyComposition = body.Content.Count == 0;

						// An empty body is not added, but the marker still advances below.
						if ( !isEmptyComposition )
						{
							composition.Content.Add( body );

							// Example: a body created with Height 500 that reports 380 of residual
							// is cut to 120 before that height is added to the parent.
							if ( body.ResidualHeight > 0 )
							{
								body.Height -= body.ResidualHeight;
							}

							composition.ActiveHeight += body.Height;
						}

						this._marker = i;
						
						// Break out:
						
						if ( toBreak )
						{
							// ContentBreak together with the FreshBreak state makes the next call
							// resume at _marker on a new page.
							this._state = MeasureState.FreshBreak;
						
							return MeasureResult.ContentBreak;
						}

						// End the measuring:

						this._state = MeasureState.End;

						continue;
						
					case MeasureState.Flush :
						
						// Flush the remainder:
						
						int a = this._marker;
						// Every remaining item is measured with MasterFlush, and the body is then
						// added even if it is empty.
						int b = this._items.Count;
						
						while ( a < b )
						{
							Item item = this._items[a];
							
							item.Measure( body, graphics, MeasureMode.MasterFlush );
				
							a++;
						}
			
						// Sum the parts:
						
						composition.Content.Add( body );
						
						if ( body.ResidualHeight > 0 )
						{
							body.Height -= body.ResidualHeight;
						}
						
						composition.ActiveHeight += body.Height;
						
						this._marker = a;
						
						// All flushed:
						
						this._state = MeasureState.End;
						
						continue;
				}
			}
			
			End :
			
			return MeasureResult.Ok;
		}
		
		public override void Process( Visitor visitor )
		{
			visitor.Process( this );
			
			foreach ( Element item in this._items )
			{
				item.Process( visitor );
			}
			
			visitor.Exit( this );
		}
		
		public override void Reset()
		{
			// Each item is reset and the marker rewound before the base reset, so the next Measure
			// starts from the first item.
			foreach ( Element item in this._items )
			{
				item.Reset();
			}
			
			this._marker = 0;
			
			base.Reset();
		}
		
		public override ElementType Type
		{
			get
			{
				return ElementType.TOC;
			}
		}
	}
}
