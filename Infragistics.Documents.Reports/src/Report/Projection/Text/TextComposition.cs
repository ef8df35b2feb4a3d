/*
 * Draws the lines and floating frames of one text block and can move its lines out of memory. Draw
 * works in three passes over the same coordinates: frames first, then highlight rectangles for
 * every line, then line numbers and unit text. It opens and closes hyperlink regions on the
 * graphics object whenever the current link changes. Attach writes the lines to a FileBuffer
 * through SaveLine and drops the in-memory collection; from then on GetLines rebuilds a new
 * collection through LoadLine on every call. SaveLine and LoadLine must write and read fields in
 * the same order; styles and hyperlinks travel as indexes into lists on the Report, and images as
 * positions in an in-memory collection.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Targets;
using Infragistics.Documents.Reports.Report.Text;
using Infragistics.Documents.Reports.Report.Text.Blocks;
using Infragistics.Documents.Reports.Utils;

namespace Infragistics.Documents.Reports.Report.Projection.Text
{
	/// <summary>
	/// Lines and Frames are filled by callers. This class paints them and can page the lines out to
	/// a file buffer.
	/// </summary>
	internal class TextComposition : Composition
	{
		/// <summary>
		/// Starts with empty collections and no marker, so the lines stay in memory until Attach is
		/// called.
		/// </summary>
		public TextComposition(Infragistics.Documents.Reports.Report.Text.Text text)
		{
			_text = text;
			_lines = new LineCollection();
			_frames = new FrameCollection();
		}
		
		Infragistics.Documents.Reports.Report.Text.Text _text;
		LineCollection _lines;
		FrameCollection _frames;
		/// <summary>
		/// Added to the printed line number together with the numbering's First value and the
		/// line's position. For example, First 1 and this value 10 make the first line print 11.
		/// </summary>
		int _firstLineIndex = 0;
		/// <summary>
		/// Vertical shift added to the scene top for everything Draw paints, frames and lines
		/// alike.
		/// </summary>
		float _offsetY = 0;
		/// <summary>
		/// Cached line count, which Empty needs once Attach has set _lines to null.
		/// </summary>
		int _linesCount = 0;
		/// <summary>
		/// Created by Attach. SaveLine stores each image's position in this collection and LoadLine
		/// reads it back, so the collection must live as long as the marker.
		/// </summary>
		ImageCollection _images;
		/// <summary>
		/// Non-null once Attach has written the lines. It locates the serialized block in the
		/// FileBuffer and switches GetLines and Empty to their paged-out paths.
		/// </summary>
		IMarker _marker;
		
		public int FirstLineIndex
		{
			get { return _firstLineIndex; }
			set { _firstLineIndex = value; }
		}
		
		public FrameCollection Frames
		{
			get { return _frames; }
		}
		
		/// <summary>
		/// Goes through GetLines, so after Attach each read deserializes a new collection of new
		/// Line objects.
		/// </summary>
		public LineCollection Lines
		{
			get { return GetLines(); }
		}
		
		public float OffsetY
		{
			get { return _offsetY; }
			set { _offsetY = value; }
		}
		
		/// <summary>
		/// Returns early when the area has no width or height. Highlights are painted in their own
		/// pass before any unit text, so they sit beneath every glyph. Graphics state is saved
		/// first and restored last, so the clip set here does not reach later drawing.
		/// </summary>
		public override void Draw(IGraphics graphics)
		{
			if (_width <= 0 || _height <= 0)
				return;

			graphics.SaveState();
			
			// Client origin converted to view coordinates; every later position is an offset from
			// this point.
			Point point = ClientToView(0, 0);
			float x = point.X;
			float y = point.Y;

			Area.ClipBounds(graphics, x, y, _width, _height, _borders);			
			Area.DrawBackground(graphics, x, y, _width, _height, _background);
			// These remember what the graphics object currently holds, so a link is restarted only
			// when the link changes, and font, brush and spacing are set only when the style
			// changes.
			Hyperlink hyperlink = null;
			Style style = null;
			float xx, yy;
			
			// подложки
			xx = x + _scene.Left;
			// The scene's top-left corner plus OffsetY is the starting point for the frame pass
			// and both line passes.
			yy = y + _scene.Top + _offsetY;
			
			foreach (Frame frame in _frames)
			{
				#region гиперссылки
				
				// When the link differs from the previous frame's, any open region is ended and
				// the new one opened; consecutive frames that share a link stay in one region.
				if (hyperlink != frame.Hyperlink)
				{
					hyperlink = frame.Hyperlink;
					
					if (graphics.HyperlinkStarted)
						graphics.EndHyperlink();
					
					if (hyperlink != null)
					{
						// A leading '#' marks an internal link. After "Page:", one parameter sets
						// the page, two set page and Y, and three set page, X and Y; any other
						// count keeps page 1 at 0,0. Pages are 1-based, hence page - 1, so
						// "Page:3" starts a link to page index 2.
						if (hyperlink.Reference[0] == '#')
						{
							string name = hyperlink.Reference.Substring(1);
							
							if (name.StartsWith("Page:"))
							{
								string[] pars = Converter.Split(name.Substring(5));
								
								int page = 1;
								float X = 0f;
								float Y = 0f;
								
								switch (pars.Length)
								{
									case 1:
										page = Converter.ToInt(pars[0]);
										break;
										
									case 2:
										page = Converter.ToInt(pars[0]);
										Y = Converter.ToPoints(pars[1]);
										break;
										
									case 3:
										page = Converter.ToInt(pars[0]);
										X = Converter.ToPoints(pars[1]);
										Y = Converter.ToPoints(pars[2]);
										break;
								}
								
								graphics.StartHyperlink(page - 1, X, Y);
							}
							else
							{
								// Any other name is looked up as a report target; a null result
								// starts no link, even though hyperlink has already changed.
								IList<ReportTarget> targets = _text.Report.GetTarget(name);
								
								if (targets != null)
									for (int index = 0; index < targets.Count; index++)
									{
										ReportTarget target = targets[index];
										graphics.StartHyperlink(target.Destination.Page.AbsoluteIndex, target.Destination.X, target.Destination.Y);
									}
							}
						}
						else
						{
							// References without '#' are passed to the graphics object unchanged
							// as external links.
							graphics.StartHyperlink(hyperlink.Reference);
						}
					}
				}
				
				#endregion
				
				// Char frames hold a single character positioned by its own indents plus the
				// text's left indent; any other frame is cast to an image frame.
				if (((IFrame)frame).Type == FrameType.Char)
				{
					#region CharFrame
				
					CharFrame charFrame = (CharFrame)frame;
					
					float frameX = xx + charFrame.Indents.Left + _text.IndentsResolved.Left;
					float frameY = yy + charFrame.Indents.Top;
					// Inner size after removing the indents on both sides, used only for the
					// highlight rectangle.
					float dx = charFrame.Width - charFrame.Indents.Left - charFrame.Indents.Right;
					float dy = charFrame.Height - charFrame.Indents.Top - charFrame.Indents.Bottom;
					
					if (style != charFrame.Style)
					{
						style = charFrame.Style;
						
						graphics.Font = style.GetFont();
						graphics.Brush = style.Brush;
						graphics.CharSpacing = style.CharSpacing;
					}
					
					// The highlight is filled with its own brush, and the text brush is put back
					// before drawing, so the cached style still matches the graphics state.
					if (style.Highlight != null)
					{
						graphics.Brush = style.Highlight;
						graphics.FillRectangle(frameX, frameY, dx, dy);
						graphics.Brush = style.Brush;
					}
					
					graphics.DrawString(frameX, frameY, charFrame.Value.ToString());
					
					#endregion
				}
				else
				{
					#region ImageFrame
				
					ImageFrame imageFrame = (ImageFrame)frame;
	
					float frameX = xx + imageFrame.Indents.Left;
					float frameY = yy + imageFrame.Y + imageFrame.Indents.Top;
					float dx = imageFrame.Width - imageFrame.Indents.Left - imageFrame.Indents.Right;
					float dy = imageFrame.Height - imageFrame.Indents.Top - imageFrame.Indents.Bottom;
	
					// Left-aligned frames get the text's left indent; any other alignment pushes
					// the frame right. For example, frame indent 5, scene width 200, frame width
					// 50 and right indent 10 give frameX = xx + 5 + 200 - 50 - 10 = xx + 145.
					if (imageFrame.Alignment == FrameAlignment.Left)
						frameX += _text.IndentsResolved.Left;
					else
						frameX = frameX + _scene.Width - imageFrame.Width - _text.IndentsResolved.Right;
	
					graphics.DrawImage(imageFrame.Value, frameX, frameY, dx, dy);
					// The image rectangle becomes a clickable area while a link is open.
					if (graphics.HyperlinkStarted)
						graphics.AddHyperlinkArea(frameX, frameY, dx, dy);
					
					#endregion
				}
			}
					
			// подложки под блоки
			float sx = xx;
			float sy = yy;
			// Fetched once and reused by both line passes, since after Attach each GetLines call
			// deserializes again.
			LineCollection lines = GetLines();
			
			// j is the last line index, so Interval is added between lines but not after the last
			// one. Heights of 10 with interval 2 put three lines at offsets 0, 12 and 24.
			int i = 0, j = lines.Count - 1;
			
			foreach (Line line in lines)
			{
				// Units are placed at sy + line ascent minus their own ascent so their baselines
				// line up. Line ascent 12 and word ascent 9 put the word top at sy + 3.
				float ascent = line.Ascent;
				
				sx += line.Indent;
				// k is the unit's position in the line, compared with ActiveCount to leave out
				// units at or past it.
				int k = 0;
				
				foreach (Unit unit in line.Units)
				{
					switch (unit.Type)
					{
						case UnitType.Word:
						{
							Word word = (Word)unit;
							
							if (word.Style.Highlight != null)
							{
								float unitX = sx;
								float unitY = sy + ascent;
								
								graphics.Brush = word.Style.Highlight;
								// The width includes ExtraWidth, so justification space after the
								// word is highlighted too.
								graphics.FillRectangle(unitX, unitY - word.Ascent, word.Width + word.ExtraWidth, word.Height);
							}
							break;
						}
						
						case UnitType.MixedWord:
						{
							MixedWord mixedWord = (MixedWord)unit;
							
							float unitX = sx;
							float unitY = sy + ascent;
							// n counts down so it reaches 0 on the last brick, the only one whose
							// rectangle also covers the word's ExtraWidth.
							int n = mixedWord.Bricks.Count;
							
							foreach (MixedWord.Brick brick in mixedWord.Bricks)
							{
								n--;
								
								if (brick.Style.Highlight != null)
								{
									graphics.Brush = brick.Style.Highlight;
									
									if (n == 0)
										graphics.FillRectangle(unitX, unitY - mixedWord.Ascent, brick.Width + mixedWord.ExtraWidth, mixedWord.Height);
									else
										graphics.FillRectangle(unitX, unitY - mixedWord.Ascent, brick.Width, mixedWord.Height);
								}
								
								unitX += brick.Width;
							}
							break;
						}
						
						case UnitType.Separator:
						{
							Separator separator = (Separator)unit;
							
							// Separators at positions at or past ActiveCount get no highlight.
							if (k < line.ActiveCount && separator.Style.Highlight != null)
							{
								float unitX = sx;
								float unitY = sy + ascent - separator.Ascent;
								
								graphics.Brush = separator.Style.Highlight;
								graphics.FillRectangle(unitX, unitY, separator.Width + separator.ExtraWidth, separator.Height);
							}
							break;
						}
						
						case UnitType.Leader:
						{
							Leader leader = (Leader)unit;
						
							if (leader.Width > 0 && leader.Style.Highlight != null)
							{
								float unitX = sx;
								float unitY = sy + ascent - leader.Ascent;
							
								graphics.Brush = leader.Style.Highlight;
								graphics.FillRectangle(unitX, unitY, leader.Width, leader.Height);
							}
							break;
						}
					}
					
					// Advances for every unit type, including ExtraWidth, so x positions match
					// those in the text pass.
					sx += unit.Width;
					sx += unit.ExtraWidth;
					
					k++;
				}
				
				// Back to the scene's left edge; the next line's Indent is added when that line
				// starts.
				sx = xx;
				sy += line.Height;
				
				if (i < j)
					sy += _text.Interval;
				
				i++;
			}
			
			// блоки
			style = null;
			sx = xx;
			sy = yy;
			i = 0;

			foreach (Line line in lines)
			{
				float ascent = line.Ascent;

				// имя линии
				TextLineNumbering lineNumbering = _text.LineNumbering;
				
				// An open link is ended before the number is drawn, and hyperlink is cleared so
				// the next unit opens its link again.
				if (lineNumbering != null)
				{
					if (graphics.HyperlinkStarted)
					{
						graphics.EndHyperlink();
						hyperlink = null;
					}
					
					if (style != lineNumbering.Style)
					{
						style = lineNumbering.Style;
						
						graphics.Brush = style.Brush;
						graphics.CharSpacing = style.CharSpacing;
					}
					
					// The number uses style.Font, then the font is replaced with style.GetFont().
					// style keeps the numbering style, so the next unit with another style resets
					// all settings.
					graphics.Font = style.Font;
					
					// The number starts at the scene's left edge plus OffsetX, moved left by the
					// left padding and by half the left border pen's width. Its y places the
					// current font's ascent on the line's baseline, shifted by OffsetY.
					float _x = _paddings == null ? 0 : _paddings.Left;
					float lineX = sx + lineNumbering.OffsetX - _x;
					float lineY = sy + ascent - graphics.FontMetrics.Ascent + lineNumbering.OffsetY;
					
					if (_borders.HasLeft && _borders.Left.Pen != null)
						lineX -= _borders.Left.Pen.Width / 2;
					
					// For example, First 1, the third line (i = 2) and FirstLineIndex 0 print 3.
					int n = lineNumbering.First + i + _firstLineIndex;
					graphics.DrawString(lineX, lineY, n.ToString());
					
					graphics.Font = style.GetFont();
				}
				
				sx += line.Indent;
				int k = 0;
				
				foreach (Unit unit in line.Units)
				{
					#region гиперссылки
				
					// Units change links the same way frames do, and the link state carries over
					// from the frame pass and from the previous line.
					if (hyperlink != unit.Hyperlink)
					{
						hyperlink = unit.Hyperlink;
						
						if (graphics.HyperlinkStarted)
							graphics.EndHyperlink();
						
						if (hyperlink != null)
						{
							if (hyperlink.Reference[0] == '#')
							{
								string name = hyperlink.Reference.Substring(1);
								
								if (name.StartsWith("Page:"))
								{
									string[] pars = Converter.Split(name.Substring(5));
									
									int page = 1;
									float X = 0f;
									float Y = 0f;
									
									switch (pars.Length)
									{
										case 1:
											page = Converter.ToInt(pars[0]);
											break;
											
										case 2:
											page = Converter.ToInt(pars[0]);
											Y = Converter.ToPoints(pars[1]);
											break;
											
										case 3:
											page = Converter.ToInt(pars[0]);
											X = Converter.ToPoints(pars[1]);
											Y = Converter.ToPoints(pars[2]);
											break;
									}
									
									graphics.StartHyperlink(page - 1, X, Y);
								}
								else
								{
									IList<ReportTarget> targets = _text.Report.GetTarget(name);

									if (targets != null)
										for (int index = 0; index < targets.Count; index++)
										{
											ReportTarget target = targets[index];
											graphics.StartHyperlink(target.Destination.Page.AbsoluteIndex, target.Destination.X, target.Destination.Y);
										}
								}
							}
							else
							{
								graphics.StartHyperlink(hyperlink.Reference);
							}
						}
					}
					
					#endregion
				
					if (style != unit.Style)
					{
						style = unit.Style;
						
						graphics.Font = style.GetFont();
						graphics.Brush = style.Brush;
						graphics.CharSpacing = style.CharSpacing;
					}
					
					switch (unit.Type)
					{
						case UnitType.Word:
						{
							Word word = (Word)unit;
							
							float unitX = sx;
							float unitY = sy + ascent;
							
							graphics.DrawString(unitX, unitY - word.Ascent, word.Text.ToString());
							
							// When the word has justification space, the gap is emitted with
							// DrawSpacing from the word's right edge at its top. If the word is
							// before ActiveCount, the gap is added to the open link area so the
							// link spans it.
							if (word.ExtraWidth <= 0)
								break;
							
							unitX += word.Width;
							unitY -= word.Ascent;
							
							graphics.TextPosition = new Point(unitX, unitY);
							graphics.DrawSpacing(word.ExtraWidth);
							
							if (graphics.HyperlinkStarted && k < line.ActiveCount)
								graphics.AddHyperlinkArea(unitX, unitY, word.ExtraWidth, word.Height);
							
							break;
						}
						
						case UnitType.MixedWord:
						{
							MixedWord mixedWord = (MixedWord)unit;
							
							float unitX = sx;
							float unitY = sy + ascent;
							int n = mixedWord.Bricks.Count;
							
							// Each brick may carry its own link and style and is drawn in
							// sequence, advancing by its width. The last brick also emits the
							// mixed word's ExtraWidth gap.
							foreach (MixedWord.Brick brick in mixedWord.Bricks)
							{
								n--;
								
								#region гиперссылки
								
								if (hyperlink != brick.Hyperlink)
								{
									hyperlink = brick.Hyperlink;
									
									if (graphics.HyperlinkStarted)
										graphics.EndHyperlink();
									
									if (hyperlink != null)
									{
										if (hyperlink.Reference[0] == '#')
										{
											string name = hyperlink.Reference.Substring(1);
											
											if (name.StartsWith("Page:"))
											{
												string[] pars = Converter.Split(name.Substring(5));
												
												int page = 1;
												float X = 0f;
												float Y = 0f;
												
												switch (pars.Length)
												{
													case 1:
														page = Converter.ToInt(pars[0]);
														break;
														
													case 2:
														page = Converter.ToInt(pars[0]);
														Y = Converter.ToPoints(pars[1]);
														break;
														
													case 3:
														page = Converter.ToInt(pars[0]);
														X = Converter.ToPoints(pars[1]);
														Y = Converter.ToPoints(pars[2]);
														break;
												}
												
												graphics.StartHyperlink(page - 1, X, Y);
											}
											else
											{
												IList<ReportTarget> targets = _text.Report.GetTarget(name);
												
												if (targets != null)
													for (int index = 0; index < targets.Count; index++)
													{
														ReportTarget target = targets[index];
														graphics.StartHyperlink(target.Destination.Page.AbsoluteIndex, target.Destination.X, target.Destination.Y);
													}
											}
										}
										else
										{
											graphics.StartHyperlink(hyperlink.Reference);
										}
									}
								}
								
								#endregion
								
								if (style != brick.Style)
								{
									style = brick.Style;
									
									graphics.Font = style.GetFont();
									graphics.Brush = style.Brush;
									graphics.CharSpacing = style.CharSpacing;
								}
								
								graphics.DrawString(unitX, unitY - brick.Ascent, brick.Text.ToString());
								unitX += brick.Width;

								if (n == 0 && mixedWord.ExtraWidth > 0)
								{
									unitY -= brick.Ascent;

									graphics.TextPosition = new Point(unitX, unitY);
									graphics.DrawSpacing(mixedWord.ExtraWidth);
									
									if (graphics.HyperlinkStarted && k < line.ActiveCount)
										graphics.AddHyperlinkArea(unitX, unitY, mixedWord.ExtraWidth, brick.Height);
								}
							}
							break;
						}
						
						case UnitType.Separator:
						{
							Separator separator = (Separator)unit;
							
							// Tabs are handled before the ActiveCount check, so they draw a leader
							// even past it; a tab with no width draws nothing.
							if (((ISeparator)separator).Type == SeparatorType.Tab)
							{
								TabSeparator tab = (TabSeparator)separator;
								
								if (tab.Width <= 0)
									break;
								
								#region leaders
								
								CharBuffer leader = new CharBuffer();
								
								char cc = ' ';
								
								// Leader formats not listed here keep the space character.
								switch (tab.Leader)
								{
									case LeaderFormat.Dots:    cc = '.'; break;
									case LeaderFormat.Dashes:  cc = '-'; break;
									case LeaderFormat.Lines:   cc = '_'; break;
								}
								
								// Characters are added while pp stays within the tab width, then
								// the leftover is drawn as spacing first. Width 25 and char width
								// 4 give 6 characters, pp ends at 28, and spacing 25 - 28 + 4 = 1,
								// so the characters end at the tab's right edge.
								float ww = graphics.GetCharWidth(cc);
								float pp = ww;
								
								while (pp <= tab.Width)
								{
									leader.Add(cc);
									pp += ww;
								}
								
								float unitX = sx;
								float unitY = sy + ascent - separator.Ascent;
								
								graphics.TextPosition = new Point(unitX, unitY);
								graphics.DrawSpacing(tab.Width - pp + ww);
								graphics.DrawString(leader.ToString());
								
								#endregion
								
								break;
							}
						
							// Space and EOL separators at or past ActiveCount draw nothing. Others
							// emit their width plus ExtraWidth as spacing and join the open link
							// area.
							if (k >= line.ActiveCount)
								break;
							
							float unitXX = sx;
							float unitYY = sy + ascent - separator.Ascent;
							
							graphics.TextPosition = new Point(unitXX, unitYY);
							graphics.DrawSpacing(separator.Width + separator.ExtraWidth);
							
							if (graphics.HyperlinkStarted)
								graphics.AddHyperlinkArea(unitXX, unitYY, separator.Width + separator.ExtraWidth, separator.Height);
			
							break;
						}
						
						case UnitType.Image:
						{
							Infragistics.Documents.Reports.Report.Text.Blocks.Image image = (Infragistics.Documents.Reports.Report.Text.Blocks.Image)unit;
							
							// The image sits at sx plus its left indent, and its y comes from its
							// own ascent plus the top indent; its size is the unit size minus the
							// indents.
							float unitX = sx + image.Indents.Left;
							float unitY = sy + image.Ascent + image.Indents.Top;
							float dx = image.Width - image.Indents.Left - image.Indents.Right;
							float dy = image.Height - image.Indents.Top - image.Indents.Bottom;
							
							graphics.DrawImage(image.Value, unitX, unitY, dx, dy);
							
							if (graphics.HyperlinkStarted)
								graphics.AddHyperlinkArea(unitX, unitY, dx, dy);
							
							break;
						}
						
						case UnitType.Leader:
						{
							Leader leaderr = (Leader)unit;
							
							// Repeats the stored character while pp stays within the width. Width
							// 10 and char width 3 give 3 characters, drawn from the unit's left
							// edge with no leading spacing, unlike tab leaders.
							if (leaderr.Width > 0)
							{
								CharBuffer leader = new CharBuffer();
								
								char cc = leaderr.Char;
								float ww = leaderr.CharWidth;
								float pp = ww;
								
								while (pp <= leaderr.Width)
								{
									leader.Add(cc);
									pp += ww;
								}
								
								float unitX = sx;
								float unitY = sy + ascent - leaderr.Ascent;
								
								graphics.DrawString(unitX, unitY, leader.ToString());
							}
							break;
						}
					}
					
					sx += unit.Width;
					sx += unit.ExtraWidth;
					
					k++;
				}
				
				sx = xx;
				sy += line.Height;
				
				if (i < j)
					sy += _text.Interval;
				
				i++;
			}
			
			#region конец гиперссылок

			// Closes a link still open after the last unit so it does not continue into later
			// drawing.
			if (graphics.HyperlinkStarted)
				graphics.EndHyperlink();
			
			#endregion
			
			// Borders are drawn after the content so they cover it.
			Area.DrawBorders(graphics, x, y, _width, _height, _borders);
			
			graphics.RestoreState();
		}
		
		/// <summary>
		/// While the lines are in memory the count is refreshed; after Attach the cached count
		/// stands in for _lines. The composition is empty when flagged or when it has neither lines
		/// nor frames.
		/// </summary>
		public override bool Empty
		{
			get
			{
				if (_marker == null)
					_linesCount = _lines.Count;
				
				if (_empty || (_linesCount == 0 && _frames.Count == 0))
					return true;
				
				return false;
			}
			
			set
			{
				_empty = value;
			}
		}
		
		/// <summary>
		/// Once the marker is set, later calls do nothing. Writes the line count followed by each
		/// line, then drops _lines and keeps the marker returned by Close. Frames are not written
		/// and stay in memory.
		/// </summary>
		public void Attach(FileBuffer fb)
		{
			if (_marker == null)
			{
				IWriter writer = fb.GetWriter();
				
				_images = new ImageCollection();
				_linesCount = _lines.Count;
				
				writer.WriteInt(_linesCount);
				
				foreach (Line line in _lines)
					SaveLine(_text.Report, line, _images, writer);
				
				_lines = null;
				_marker = writer.Close();
			}
		}
		
		/// <summary>
		/// Reads from the marker's position and builds new Line objects each time, so changes made
		/// to them are not written back.
		/// </summary>
		LineCollection GetLines()
		{
			if (_marker != null)
			{
				IReader reader = _marker.FileBuffer.GetReader(_marker);
				LineCollection lines = new LineCollection();
				
				int count = reader.ReadInt();
				
				for (int i = 0; i < count; i++)
				{
					Line line = new Line();
					LoadLine(_text.Report, line, _images, reader);
					lines.Add(line);
				}
				
				return lines;
			}
			else
				return _lines;
		}

		/// <summary>
		/// Reads exactly what SaveLine writes: line measures, a unit count, then per unit the type,
		/// a style flag and index, a hyperlink flag and index, type-specific data and four trailing
		/// measures.
		/// </summary>
		static void LoadLine(Report report, Line line, ImageCollection images, IReader reader)
		{
			line.Width = reader.ReadFloat();
			line.Height = reader.ReadFloat();
			line.Ascent = reader.ReadFloat();
			line.Indent = reader.ReadFloat();
			line.Wrapped = reader.ReadBoolean();
			line.ActiveWidth = reader.ReadFloat();
			line.ActiveCount = reader.ReadInt();
			line.LastTabIndex = reader.ReadInt();
			
			int count = reader.ReadInt();
			
			for (int i = 0; i < count; i++)
			{
				UnitType unitType = (UnitType)reader.ReadInt();
				Unit unit = null;
				
				Style _style = null;
				
				if (reader.ReadBoolean())
				{
					_style = report.Styles[reader.ReadInt()];
				}
				
				Hyperlink _hyperlink = null;
				
				if (reader.ReadBoolean())
				{
					_hyperlink = report.Hyperlinks[reader.ReadInt()];
				}
				
				switch (unitType)
				{
					case UnitType.Word:
						Word word = new Word(_style, _hyperlink);
						
						int charCount = reader.ReadInt();
						
						for (int j = 0; j < charCount; j++)
							word.Text.Add(reader.ReadChar());
						
						unit = word;
						break;
						
					case UnitType.MixedWord:
						// The mixed word keeps the unit-level style and link; _style and
						// _hyperlink are then reused for the bricks. Brick characters are also
						// appended to the word's Text, so bricks "ab" and "c" give "abc".
						MixedWord mixedWord = new MixedWord(_style, _hyperlink);
						
						int brickCount = reader.ReadInt();
						
						for (int j = 0; j < brickCount; j++)
						{
							_style = null;
							_hyperlink = null;
							
							if (reader.ReadBoolean())
							{
								_style = report.Styles[reader.ReadInt()];
							}
							
							if (reader.ReadBoolean())
							{
								_hyperlink = report.Hyperlinks[reader.ReadInt()];
							}
							
							MixedWord.Brick brick = new MixedWord.Brick(_style, _hyperlink);

							brick.Width = reader.ReadFloat();
							brick.Height = reader.ReadFloat();
							brick.Ascent = reader.ReadFloat();
							int brickCharCount = reader.ReadInt();
							
							for (int k = 0; k < brickCharCount; k++)
							{
								char c = reader.ReadChar();
								brick.Text.Add(c);
								mixedWord.Text.Add(c);
							}
							
							mixedWord.Bricks.Add(brick);
						}
						
						unit = mixedWord;
						break;
						
					case UnitType.Separator:
						SeparatorType separatorType = (SeparatorType)reader.ReadInt();
						
						switch (separatorType)
						{
							case SeparatorType.Space:
								unit = new SpaceSeparator(_style, _hyperlink);
								break;
								
							case SeparatorType.Tab:
								TabSeparator tw = new TabSeparator(_style, _hyperlink);
								tw.Leader = (LeaderFormat)reader.ReadInt();
								unit = tw;
								break;
								
							case SeparatorType.EOL:
								unit = new EOLSeparator(_style, _hyperlink);
								break;
						}
						break;

					case UnitType.Leader:
						char cs = reader.ReadChar();
						float ww = reader.ReadFloat();
						// The character and its width go to the constructor, then FixedWidth is
						// read.
						Leader ld = new Leader(_style, _hyperlink, cs, ww);
						ld.FixedWidth = reader.ReadFloat();
						unit = ld;
						break;

					case UnitType.Image:
						// Images are not serialized; the stored number is their position in the
						// images collection.
						unit = images[reader.ReadInt()];
						break;
				}
				
				// Measures shared by every unit type come after the type data.
				unit.Width = reader.ReadFloat();
				unit.Height = reader.ReadFloat();
				unit.Ascent = reader.ReadFloat();
				unit.ExtraWidth = reader.ReadFloat();
				line.Units.Add(unit);
			}
		}
		
		/// <summary>
		/// Interns styles and hyperlinks on the report: the first time one is seen, it gets the
		/// map's current size as its index and is appended to the list, so LoadLine can find it by
		/// that index.
		/// </summary>
		static void SaveLine(Report report, Line line, ImageCollection images, IWriter writer)
		{
			writer.WriteFloat(line.Width);
			writer.WriteFloat(line.Height);
			writer.WriteFloat(line.Ascent);
			writer.WriteFloat(line.Indent);
			writer.WriteBoolean(line.Wrapped);
			writer.WriteFloat(line.ActiveWidth);
			writer.WriteInt(line.ActiveCount);
			writer.WriteInt(line.LastTabIndex);
			
			writer.WriteInt(line.Units.Count);
			
			foreach (Unit unit in line.Units)
			{
				writer.WriteInt((int)unit.Type);
				
				#region save style & hyperlink
				
				if (unit.Style != null)
				{
					writer.WriteBoolean(true);
					
					if (report.StyleIndexes.ContainsKey(unit.Style))
					{
						writer.WriteInt(report.StyleIndexes[unit.Style]);
					}
					else
					{
						// For example, with 3 styles already mapped, a new style gets index 3.
						int index = report.StyleIndexes.Count;
						report.StyleIndexes.Add(unit.Style, index);
						report.Styles.Add(unit.Style);
						writer.WriteInt(index);
					}
				}
				else
				{
					writer.WriteBoolean(false);
				}
				
				if (unit.Hyperlink != null)
				{
					writer.WriteBoolean(true);
					
					if (report.HyperlinkIndexes.ContainsKey(unit.Hyperlink))
					{
						writer.WriteInt(report.HyperlinkIndexes[unit.Hyperlink]);
					}
					else
					{
						int index = report.HyperlinkIndexes.Count;
						report.HyperlinkIndexes.Add(unit.Hyperlink, index);
						report.Hyperlinks.Add(unit.Hyperlink);
						writer.WriteInt(index);
					}
				}
				else
				{
					writer.WriteBoolean(false);
				}
				
				#endregion
				
				switch (unit.Type)
				{
					case UnitType.Word:
						Word word = (Word)unit;
						writer.WriteInt(word.Text.Count);
						
						foreach (char c in word.Text)
							writer.WriteChar(c);
						
						break;
						
					case UnitType.MixedWord:
						MixedWord mixedWord = (MixedWord)unit;
						writer.WriteInt(mixedWord.Bricks.Count);
						
						foreach (MixedWord.Brick brick in mixedWord.Bricks)
						{
							#region save style & hyperlink brick
				
							if (brick.Style != null)
							{
								writer.WriteBoolean(true);
								
								if (report.StyleIndexes.ContainsKey(brick.Style))
								{
									writer.WriteInt(report.StyleIndexes[brick.Style]);
								}
								else
								{
									int index = report.StyleIndexes.Count;
									report.StyleIndexes.Add(brick.Style, index);
									report.Styles.Add(brick.Style);
									writer.WriteInt(index);
								}
							}
							else
							{
								writer.WriteBoolean(false);
							}
							
							if (brick.Hyperlink != null)
							{
								writer.WriteBoolean(true);
								
								if (report.HyperlinkIndexes.ContainsKey(brick.Hyperlink))
								{
									writer.WriteInt(report.HyperlinkIndexes[brick.Hyperlink]);
								}
								else
								{
									int index = report.HyperlinkIndexes.Count;
									report.HyperlinkIndexes.Add(brick.Hyperlink, index);
									report.Hyperlinks.Add(brick.Hyperlink);
									writer.WriteInt(index);
								}
							}
							else
							{
								writer.WriteBoolean(false);
							}
			
							#endregion
			
							writer.WriteFloat(brick.Width);
							writer.WriteFloat(brick.Height);
							writer.WriteFloat(brick.Ascent);
							writer.WriteInt(brick.Text.Count);
							
							foreach (char c in brick.Text)
								writer.WriteChar(c);
						}
						break;
						
					case UnitType.Separator:
						Separator separator = (Separator)unit;
						// Every separator writes its subtype; only tabs add their leader format.
						SeparatorType separatorType = ((ISeparator)separator).Type;
						
						writer.WriteInt((int)separatorType);
						
						if (separatorType == SeparatorType.Tab)
						{
							TabSeparator tw = (TabSeparator)separator;
							writer.WriteInt((int)tw.Leader);
						}
						break;
						
					case UnitType.Leader:
						Leader ld = (Leader)unit;
						writer.WriteChar(ld.Char);
						writer.WriteFloat(ld.CharWidth);
						writer.WriteFloat(ld.FixedWidth);
						break;
						
					case UnitType.Image:
						Infragistics.Documents.Reports.Report.Text.Blocks.Image image = (Infragistics.Documents.Reports.Report.Text.Blocks.Image)unit;
						// The count is written before the image is added, so it equals the image's
						// index: the first image gets 0, the second 1.
						writer.WriteInt(images.Count);
						images.Add(image);
						break;
				}
				
				// Written for every unit, in the order LoadLine reads them.
				writer.WriteFloat(unit.Width);
				writer.WriteFloat(unit.Height);
				writer.WriteFloat(unit.Ascent);
				writer.WriteFloat(unit.ExtraWidth);
			}
		}
	}
}
