/*
 * Holds the laid-out lines of one text block and paints them. Lines live in memory until Attach
 * writes them to a file buffer. After that, _lines is null, the line count is cached, and Lines
 * and Draw read the lines back from the buffer through the saved marker. Draw clips and fills the
 * background, paints an optional bullet or number, then walks each line's units left to right. It
 * finishes with the borders. SaveLine and LoadLine must keep the same field order, or reloaded
 * lines come back corrupted.
 */
using System;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.QuickText;
using Infragistics.Documents.Reports.Utils;

namespace Infragistics.Documents.Reports.Report.Projection.QuickText
{
	internal class QuickTextComposition : Composition
	{
		#region Initialization

		public QuickTextComposition(Graphics.Font font, Graphics.Brush brush) : base()
		{
			// -1 means "no number": Draw then paints a bullet glyph instead of a numbered label.
			this._number = -1;
			this._font = font;
			this._brush = brush;
			this._lines = new LineCollection();
		}

		#endregion

		#region Private Members

		private Graphics.Font _font;
		private Graphics.Brush _brush;
		private LineCollection _lines;
		private float _offsetX;
		private float _offsetY;
		private int _number;
		private bool _showBullet;
		/// <summary>
		/// Cached line count, because _lines is dropped by Attach and GetEmpty still needs it.
		/// </summary>
		private int _linesCount;
		/// <summary>
		/// Set once Attach has stored the lines; from then on GetLines reads from this marker.
		/// </summary>
		private IMarker _marker;
		private bool _first;
		private bool _last;
		private float _interval;
		private float _lineHeight;

		#endregion

		#region Public Properties

		public bool First
		{
			get { return this._first; }
			set { this._first = value; }
		}

		public float Interval
		{
			get { return this._interval; }
			set { this._interval = value; }
		}

		public bool Last
		{
			get { return this._last; }
			set { this._last = value; }
		}

		public float LineHeight
		{
			get { return this._lineHeight; }
			set { this._lineHeight = value; }
		}

		public LineCollection Lines
		{
			// After Attach each read builds a new collection from the buffer, so edits to the
			// returned collection are not kept.
			get { return GetLines(); }
		}

		public int Number
		{
			get { return this._number; }
			set { this._number = value; }
		}

		public float OffsetX
		{
			get { return this._offsetX; }
			set { this._offsetX = value; }
		}

		public float OffsetY
		{
			get { return this._offsetY; }
			set { this._offsetY = value; }
		}

		public bool ShowBullet
		{
			get { return this._showBullet; }
			set { this._showBullet = value; }
		}

		#endregion

		#region Implementation of Composition

		public override void Draw(IGraphics graphics)
		{
			// A zero or negative size paints nothing at all, not even the background.
			if (this._width <= 0f || this._height <= 0f)
				return;

			var absolute = this.ClientToView(0f, 0f);
			float absoluteX = absolute.X, absoluteY = absolute.Y;

			// When _fake is set, state saving, clipping, background and borders are skipped, but
			// text is still painted.
			if (!this._fake)
			{
				graphics.SaveState();

				Area.ClipBounds(graphics,
					absoluteX, absoluteY, this._width, this._height,
					this._borders);

				Area.DrawBackground(graphics,
					absoluteX, absoluteY, this._width, this._height,
					this._background);
			}

			// The scene's Left already includes OffsetX through ResetScene; OffsetY is added here
			// for vertical alignment.
			var startX = absoluteX + this._scene.Left;
			var startY = absoluteY + this._scene.Top + this._offsetY;
			var x = startX;
			var y = startY;

			graphics.Font = this._font;
			graphics.Brush = this._brush;
			graphics.CharSpacing = 0f;

			if (this._showBullet)
			{
				// The bullet sits half a line height in from the area's left edge, level with the
				// first line.
				var bulletX = absoluteX + this._lineHeight / 2f;
				var bulletY = absoluteY + this._scene.Top + this._offsetY;

				if (this._number < 0)
				{
					graphics.DrawString(bulletX, bulletY, '●'.ToString());
				}
				else
				{
					// For example, Number 3 paints "3.".
					graphics.DrawString(bulletX, bulletY, String.Format("{0}.", this._number.ToString()));
				}
			}

			var lines = GetLines();

			var index = 0;
			var max = lines.Count - 1;

			foreach (var line in lines)
			{
				// Indent applies to one line only, because x is reset to startX after each line.
				x += line.Indent;

				var counter = 0;
				foreach (var unit in line.Units)
				{
					switch (unit.Type)
					{
						case UnitType.Word:
							var word = (Word)unit;
							graphics.DrawString(x, y, word.Text.ToString());
							// Extra width after a word is painted as spacing just past the word's
							// measured width.
							if (word.ExtraWidth > 0)
							{
								graphics.TextPosition = new Point(x + word.Width, y);
								graphics.DrawSpacing(word.ExtraWidth);
							}
							break;

						case UnitType.Space:
							// counter counts every unit, not just spaces, so only spaces among the
							// first ActiveCount units get spacing painted; later spaces still
							// advance x.
							if (counter < line.ActiveCount)
							{
								graphics.TextPosition = new Point(x, y);
								graphics.DrawSpacing(unit.Width + unit.ExtraWidth);
							}
							break;
					}

					// Every unit advances x by width plus extra width, including EOL and unpainted
					// spaces.
					x += unit.Width + unit.ExtraWidth;
					counter++;
				}

				x = startX;
				y += this._lineHeight;
				// The interval goes only between lines: three lines of height 10 with interval 2
				// span 10+2+10+2+10 = 34.
				if (index < max)
					y += this._interval;

				index++;
			}

			// Borders are painted after the text so they sit on top, then RestoreState drops the
			// clip.
			if (!this._fake)
			{
				Area.DrawBorders(graphics,
					absoluteX, absoluteY, this._width, this._height,
					this._borders);

				graphics.RestoreState();
			}
		}

		public override bool Empty
		{
			get { return GetEmpty(); }
			set { this._empty = value; }
		}

		/// <summary>
		/// Shifts the scene right by OffsetX and narrows it by the same amount, keeping the right
		/// edge fixed: Left 0, Width 100, OffsetX 10 gives Left 10, Width 90.
		/// </summary>
		public override void ResetScene()
		{
			base.ResetScene();

			this._scene.Left += this._offsetX;
			this._scene.Width -= this._offsetX;
		}

		#endregion

		#region Internal Members

		public void Attach(FileBuffer fb)
		{
			// Only the first call writes; later calls leave the stored lines as they are.
			if (this._marker == null)
			{
				var writer = fb.GetWriter();

				this._linesCount = this._lines.Count;
				// Record layout: the line count, then each line in SaveLine order.
				writer.WriteInt(this._linesCount);

				foreach (var line in this._lines)
				{
					SaveLine(line, writer);
				}

				this._lines = null;
				this._marker = writer.Close();
			}
		}

		private bool GetEmpty()
		{
			// Before Attach the count comes from the live list; afterwards the cached value from
			// Attach is used.
			if (this._marker == null)
				this._linesCount = this._lines.Count;

			if (this._empty || this._linesCount == 0)
				return true;

			return false;
		}

		private LineCollection GetLines()
		{
			if (this._marker != null)
			{
				var reader = this._marker.FileBuffer.GetReader(this._marker);
				var lines = new LineCollection();

				var count = reader.ReadInt();
				for (var i = 0; i < count; i++)
				{
					var line = new Line();
					LoadLine(line, reader);
					lines.Add(line);
				}

				return lines;
			}

			return this._lines;
		}

		private static void LoadLine(Line line, IReader reader)
		{
			line.Indent = reader.ReadFloat();
			line.Wrapped = reader.ReadBoolean();
			line.ActiveWidth = reader.ReadFloat();
			line.ActiveCount = reader.ReadInt();

			var count = reader.ReadInt();
			for (var i = 0; i < count; i++)
			{
				// Each unit record starts with its type, which decides whether word characters
				// follow.
				var uType = (UnitType)reader.ReadInt();

				Unit unit = null;
				switch (uType)
				{
					case UnitType.Word:
						Word word = new Word();
						var wordLength = reader.ReadInt();
						for (var j = 0; j < wordLength; j++)
						{
							word.Text.Add(reader.ReadChar());
						}
						unit = word;
						break;

					case UnitType.Space:
						unit = new Space();
						break;

					case UnitType.EOL:
						unit = new EOL();
						break;
				}

				// Width and extra width come after any type-specific data, for every unit type.
				unit.Width = reader.ReadFloat();
				unit.ExtraWidth = reader.ReadFloat();

				line.Units.Add(unit);
			}
		}

		private static void SaveLine(Line line, IWriter writer)
		{
			writer.WriteFloat(line.Indent);
			writer.WriteBoolean(line.Wrapped);
			writer.WriteFloat(line.ActiveWidth);
			writer.WriteInt(line.ActiveCount);

			writer.WriteInt(line.Units.Count);
			foreach (var unit in line.Units)
			{
				// Only words carry extra data, a character count then the characters; spaces and
				// EOL carry just their widths.
				writer.WriteInt((int)unit.Type);

				if (unit.Type == UnitType.Word)
				{
					var word = (Word)unit;
					writer.WriteInt(word.Text.Count);

					foreach (var c in word.Text)
					{
						writer.WriteChar(c);
					}
				}

				writer.WriteFloat(unit.Width);
				writer.WriteFloat(unit.ExtraWidth);
			}
		}

		#endregion
	}
}
