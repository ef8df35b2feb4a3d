/*
 * Measures one table-of-contents entry as a single fixed-height area and places it in the
 * composition it is given. Measure is a resumable state machine over the inherited _state and
 * _freshBreak. In Normal mode it returns BreakBefore when the entry does not fit. In flush modes
 * it places the entry wherever any height is left. After Layout the state stays End, so later
 * calls add nothing and return Ok until the element is reset.
 */
using System;
using Infragistics.Documents.Reports.Report.Projection;
using Infragistics.Documents.Reports.Report.Projection.TOC;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Text;


namespace Infragistics.Documents.Reports.Report.TOC
{
	internal class Item : Element
	{
		private Level										_level;
		private Text.Text									_text;
		
		public Item( Report report, Level level, Text.Text text ) :
			base( report )
		{
			this._level = level;
			this._text = text;
		}
		
		public Level Level
		{
			get { return this._level; }
		}
		
		public Text.Text Text
		{
			get { return this._text; }
		}
		
		public override MeasureResult Measure( Projection.Composition composition, Graphics.IGraphics graphics, MeasureMode mode )
		{
			ItemArea a = null;
			
			// The font must be set before FontMetrics is read, because gap is the line height plus
			// the level's top and bottom indents; for example, a 12-unit line with indents 2 and 3
			// gives a gap of 17.
			graphics.Font = this._level.Style.Font;
			float gap = graphics.FontMetrics.Height + this._level.Indents.Top + this._level.Indents.Bottom;
			
			while ( true )
			{
				switch ( this._state )
				{
					case MeasureState.Start :
						
						this._freshBreak = false;
						
						switch ( mode )
						{
							case MeasureMode.Normal :
								
								this._state = MeasureState.CheckOffset;
								
								continue;
								
							case MeasureMode.Flush :
							case MeasureMode.MasterFlush :
								
								// Has to be on the same page as the TOC:
								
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
						}
						
						continue;
						
					case MeasureState.FreshBreak :
						
						this._freshBreak = true;
						
						switch ( mode )
						{
							case MeasureMode.Normal :
								
								this._state = MeasureState.CheckOffset;
								
								continue;
								
							case MeasureMode.Flush :
							case MeasureMode.MasterFlush :
								
								// Has to be on the same page as the TOC:
								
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
						}
						
						continue;
						
					case MeasureState.CheckOffset :
						
						// Normal mode needs room for the whole gap: with a gap of 17 and 15 units
						// left, the entry asks for the next page and resumes from FreshBreak on
						// the following call.
						if ( composition.ResidualHeight < gap )
						{
							this._state = MeasureState.FreshBreak;
							
							return MeasureResult.BreakBefore;
						}
						
						this._state = MeasureState.Create;
						
						continue;
				
					case MeasureState.Create :
						
						a = new ItemArea( this );
						a.Parent = composition;
						
						// The area spans the parent's scene width directly below its used height,
						// and the level's four indents become its paddings.
						a.Left = composition.Scene.Left;
						a.Top = composition.Scene.Top + composition.ActiveHeight;
						a.Width = composition.Scene.Width;
						a.Height = gap;
						a.Paddings = new Paddings( this._level.Indents.Left, this._level.Indents.Right, this._level.Indents.Top, this._level.Indents.Bottom );
						
						a.ResetScene();
						
						this._state = MeasureState.Layout;
					
						continue;
						
					case MeasureState.Layout :
						
						// Create always continues straight into Layout in the same call, which
						// matters because the new area is held only in the local a.
						composition.Content.Add( a );
						composition.ActiveHeight += gap;
						
						this._state = MeasureState.End;
						
						break;
				}
						
				// Do not add anything to the composition if the end or layout stage was reached:
				
				break;
			}
			
			return MeasureResult.Ok;
		}
		
		public override void Process( Visitor visitor )
		{
			visitor.Process( this );
			visitor.Exit( this );
		}
		
		public override ElementType Type
		{
			get
			{
				return ElementType.TOCItem;
			}
		}
	}
}
