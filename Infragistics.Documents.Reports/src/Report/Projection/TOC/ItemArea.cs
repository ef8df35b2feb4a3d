/*
 * Draws one table-of-contents entry on a single line: the caption, then a run of leader
 * characters, then the destination page number at the right edge. The caption is clipped with a
 * trailing "..." when it would be too wide. The leader is sized so the line does not pass the
 * scene width. The caption and the page number are each wrapped in a hyperlink to the item's
 * destination.
 */
using System;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Text;
using Infragistics.Documents.Reports.Utils;




namespace Infragistics.Documents.Reports.Report.Projection.TOC
{
	internal class ItemArea : Area
	{


		#region Members

		private Infragistics.Documents.Reports.Report.TOC.Item _item;

		#endregion Members


		#region Constructors

		public ItemArea( Infragistics.Documents.Reports.Report.TOC.Item item )
		{
			_item = item;
		}

		#endregion Constructors


		#region Methods

		#region Public

		public override void Draw( IGraphics graphics )
		{
			// An area with zero or negative size has nothing to draw.
			if( _width <= 0f || _height <= 0f )
				return;

			Infragistics.Documents.Reports.Report.Text.Style s = _item.Level.Style;
			graphics.Font = s.Font;
			graphics.Brush = s.Brush;
			graphics.CharSpacing = s.CharSpacing;

			Infragistics.Documents.Reports.Graphics.Point p = ClientToView( 0f, 0f );
			float x = p.X + _scene.Left;
			float y = p.Y + _scene.Top;

			//
			// Caption
			//
			CharBuffer caption = new CharBuffer();
			float captionWidth = 0f;
			float dotWidth = graphics.GetStringWidth( "." );
			// Three dot widths are held back so a clipped caption still has room for "..." inside
			// the scene width.
			float reservedWidth = dotWidth * 3f;  // for dots: '...'
			float canUseWidth = _scene.Width - reservedWidth;

			if( _item.Text.Caption != null )
			{
				string c = _item.Text.Caption;
				for( int i = 0; i < c.Length; i++ )
				{
					char cChar = c[i];
					float cCharWidth = graphics.GetCharWidth( cChar );
					captionWidth += cCharWidth;
					// Example: scene width 100 and dot width 2 give canUseWidth 94. The first
					// character that pushes the sum past 94 is dropped and "..." is added instead,
					// so captionWidth becomes the drawn width, counting "..." as three dots.
					if( captionWidth > canUseWidth )
					{
						caption.Add( "..." );
						captionWidth += reservedWidth - cCharWidth;
						break;
					}
					caption.Add( cChar );
				}
			}
			else
			{
				foreach( Infragistics.Documents.Reports.Report.Text.Atoms.Atom atom in _item.Text.Atoms )
				{
					// Atoms that are not characters are drawn as spaces, and newlines and tabs
					// also become spaces, so the caption stays on one line.
					char c = ' ';
					if( atom.Type == Infragistics.Documents.Reports.Report.Text.Atoms.AtomType.Char )
						c = ( (Infragistics.Documents.Reports.Report.Text.Atoms.Char)atom ).Value;

					if( c == '\n' || c == '\t' )
						c = ' ';

					float charWidth = graphics.GetCharWidth( c );
					captionWidth += charWidth;
					if( captionWidth > canUseWidth )
					{
						caption.Add( "..." );
						captionWidth += reservedWidth - charWidth;
						break;
					}
					caption.Add( c );
				}
			}
			// The caption and the page number are linked to the same destination; the leader
			// between them is not linked.
			Destination destination = _item.Text.GetDestination();
			graphics.StartHyperlink( destination.Page.AbsoluteIndex, destination.X, destination.Y );
			graphics.DrawString( x, y, caption.ToString() );
			graphics.EndHyperlink();

			//
			// Fill
			//
			caption = new CharBuffer();
			// A leader format not listed below fills the gap with spaces.
			char ch = ' ';
			switch( _item.Level.Leader )
			{
				case Infragistics.Documents.Reports.Report.Text.LeaderFormat.Dots:
					ch = '.';
					break;
				case Infragistics.Documents.Reports.Report.Text.LeaderFormat.Dashes:
					ch = '-';
					break;
				case Infragistics.Documents.Reports.Report.Text.LeaderFormat.Lines:
					ch = '_';
					break;
			}
			dotWidth = graphics.GetStringWidth( ch.ToString() );
			// Counting one leader character in advance, then restoring the full scene width, keeps
			// the last leader inside the width. Example: scene 100, caption 80, leader width 3:
			// the sum starts at 83, and characters are added at 83, 86, ..., 98, which is six
			// characters ending at 98.
			captionWidth += dotWidth;
			canUseWidth += reservedWidth;
			while( captionWidth < canUseWidth )
			{
				caption.Add( ch );
				captionWidth += dotWidth;
			}
			// The leader is drawn without a position, unlike the caption and the number.
			graphics.DrawString( caption.ToString() );

			//
			// Number
			//
			x += _scene.Width;
			// x has been moved to the right edge of the scene, so the page number starts there.
			graphics.StartHyperlink( destination.Page.AbsoluteIndex, destination.X, destination.Y );
			graphics.DrawString( x, y, destination.Page.FormattedNumber() );
			graphics.EndHyperlink();
		}

		#endregion Public

		#endregion Methods
	}
}
