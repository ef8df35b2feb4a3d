/*
 * Draws one list item with its bullet. ResetScene narrows the scene by the list's bullet indent so
 * the item's content starts to the right of the bullet column. Draw places the bullet beside the
 * first child area when ShowBullet is set, then draws every child area. The bullet number is the
 * item's Index plus the list's StartNumber, and List.Measure sets Index before measuring; Index 2
 * with StartNumber 1 gives 3.
 */
using System;

using Infragistics.Documents.Reports.Graphics ;
using Infragistics.Documents.Reports.Report.List ;

namespace Infragistics.Documents.Reports.Report.Projection.List
{
	internal class ItemComposition : Composition
	{
		//----------------------------------------------------------------------------------------------------

		private Infragistics.Documents.Reports.Report.List.ListItem _item;
		/// <summary>
		/// Draw puts a bullet on this composition only when this flag is true.
		/// </summary>
		private bool _showBullet;

		//----------------------------------------------------------------------------------------------------

		public ItemComposition(Infragistics.Documents.Reports.Report.List.ListItem item)
		{
			_item = item;
		}

		//----------------------------------------------------------------------------------------------------

		public bool ShowBullet
		{
			get
			{
				return _showBullet;
			}

			set
			{
				_showBullet = value;
			}
		}

		//----------------------------------------------------------------------------------------------------

		public override void Draw(IGraphics graphics)
		{
			if (_width <= 0 || _height <= 0)
			{
				return;
			}

			Point point = ClientToView(0, 0);
			float x = point.X;
			float y = point.Y;

			bool first = true;

			foreach (Area area in _content)
			{
				// The first flag limits each composition to one bullet, placed at the
				// composition's left edge (inside the indent) and level with the first area's Top.
				if (first && _showBullet)
				{
					float dx = x;
					float dy = y + area.Top;
					int number = _item.Index + _item.List.StartNumber;

					DrawBullet(graphics, _item.List.Bullets, dx, dy, number);

					first = false;
				}
				
				area.Draw(graphics);
			}
		}

		public override void ResetScene()
		{
			base.ResetScene();

			// This runs after the base reset, so the indent is reapplied on every reset; a scene
			// 400 wide with indent 20 moves right by 20 and becomes 380 wide.
			_scene.Left  += _item.List.Bullets.Indent;
			_scene.Width -= _item.List.Bullets.Indent;
		}

		//----------------------------------------------------------------------------------------------------

		private static void DrawBullet(IGraphics graphics, Bullets bullets, float x, float y, int number)
		{
			graphics.Font  = bullets.Style.Font; 
			graphics.Brush = bullets.Style.Brush;
			
			x += bullets.OffsetX;
			y += bullets.OffsetY;

			// Symbol bullets map to fixed characters, and Custom uses bullets.Glyph. Numbered
			// types leave 0 and take the text branch.
			int glyph = 0;

			switch (bullets.Type)
			{
				case BulletType.BlackCircle:
					glyph = '\u25cf';
					break;
				case BulletType.WhiteCircle:
					glyph = '\u25cb';
					break;
				case BulletType.BlackSquare:
					glyph = '\u25a0';
					break;
				case BulletType.WhiteSquare:
					glyph = '\u25a1';
					break;
				case BulletType.Asterisk:
					glyph = '\u002a';
					break;
				case BulletType.Custom:
					glyph = bullets.Glyph;
					break;
			}

			// A Custom glyph of 0 also falls through to the text branch, where no case matches and
			// an empty string is drawn.
			if (glyph > 0)
			{
				graphics.DrawString(x, y, ((char) glyph).ToString());
			}
			else
			{
				string line = "";

				switch (bullets.Type)
				{
					case BulletType.Decimal:
						// Template takes the number text as {0}; a template of "{0}." would turn 3
						// into "3.".
						line = string.Format(bullets.Template, number.ToString());
						break;
					case BulletType.SmallLetters:
						line = string.Format(bullets.Template, Utils.Converter.ToLetterNumber(number));
						break;
					case BulletType.BigLetters:
						// The upper-case styles reuse the lower-case conversion and only change
						// its case.
						line = string.Format(bullets.Template, Utils.Converter.ToLetterNumber(number).ToUpper());
						break;
					case BulletType.SmallRoman:
						line = string.Format(bullets.Template, Utils.Converter.ToRomanNumber(number));
						break;
					case BulletType.BigRoman:
						line = string.Format(bullets.Template, Utils.Converter.ToRomanNumber(number).ToUpper());
						break;
				}

				graphics.DrawString(x, y, line);
			}
		}
	}
}
