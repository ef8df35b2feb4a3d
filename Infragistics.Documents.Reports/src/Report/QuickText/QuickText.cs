/*
 * Holds a block of plain text for a report and lays it out into QuickTextComposition pieces that
 * can span several pages or areas. Measure runs a state machine: on first entry ComposeUnits turns
 * the content into words, spaces and line breaks with widths measured in the current font.
 * ComposeBody then fills lines into the height left in the parent composition, advancing _marker
 * through those units, and Align sets indents, justification spacing and the vertical offset. When
 * space runs out, Measure returns BreakBefore or ContentBreak and keeps _state and _marker, so the
 * next call resumes from the first unit not yet placed. Reset clears the marker so the text can be
 * measured again from its start.
 */
#region Using directives

using System;

using Infragistics.Documents.Reports.Report.Projection;
using Infragistics.Documents.Reports.Report.Projection.QuickText;
using Infragistics.Documents.Reports.Graphics;
using Alignment = Infragistics.Documents.Reports.Report.Alignment;
using Report = Infragistics.Documents.Reports.Report.Report;

#endregion Using directives


namespace Infragistics.Documents.Reports.Report.QuickText
{
    #region QuickText

    /// <summary>
    /// Represents a block element that is used to embed quick text in a report.
    /// </summary>
    internal class QuickText : Block, IQuickText
    {
		#region Fields

		/// <summary>
		/// Set only by the constructor; Content exposes it read-only.
		/// </summary>
		private string _content;
        private Font _font;
        private Brush _brush;
		private TextAlignment _alignment;
        private float _indent;
        private float _interval;
        private bool _keepSolid;
        /// <summary>
        /// Built from _content on the first Measure pass and reused by resumed calls. ComposeBody
        /// may replace an overlong word here with its split pieces, so indexes shift. Cleared when
        /// measuring ends or on Reset.
        /// </summary>
        private UnitCollection _units;
		/// <summary>
		/// Index of the first unit not yet placed. It moves forward only after a piece is
		/// committed, and ComposeBody adds the first-line indent only when it is 0.
		/// </summary>
		private int _marker;
        /// <summary>
        /// Stays null until InitializeParent supplies a value.
        /// </summary>
        private object parent;



		#endregion Fields

        #region Constructor

        /// <summary>
        /// Initializes a new instance of <see cref="QuickText"/>.
        /// </summary>
        /// <param name="report">The parent report.</param>
        /// <param name="content">The quick text.</param>
        public QuickText(Report report, string content) : base(report)
        {
            // Defaults keep font, brush and alignment non-null, and the setters reject null to
            // hold that, because Measure and Align read them unguarded.
            _font = Infragistics.Documents.Reports.Graphics.Fonts.Arial;
            _brush = Brushes.Black;
            _content = content;
            _alignment = new TextAlignment();
        }

        #endregion Constructor

        #region IQuickText members

        /// <summary>
        /// Gets or sets the alignment of the quick text.
        /// </summary>
        public TextAlignment Alignment
        {
            get { return _alignment; }
            set
            {
                // Align reads Horizontal and Vertical from this value without a null check.
                if (value == null) throw new ArgumentNullException();
                _alignment = value;
            }
        }

        /// <summary>
        /// Gets or sets the brush used to paint quick text.
        /// </summary>
        public Brush Brush
        {
            get { return _brush; }
            set { 
                if( value == null ) throw new ArgumentNullException();
                _brush = value; }
        }

        /// <summary>
        /// Gets the quick text content of the report element.
        /// </summary>
        public string Content
        {
            get { return _content; }
        }

        /// <summary>
        /// Gets or sets the font used to paint quick text.
        /// </summary>
        public Font Font
        {
            get { return _font; }
            set { 
                if( value == null ) throw new ArgumentNullException();
                _font = value; }
        }

        /// <summary>
        /// Gets or sets the indent applied to the first line of quick text line.
        /// </summary>
        public float Indent
        {
            get { return _indent; }
            set { _indent = value; }
        }

        /// <summary>
        /// Gets or sets the inter-line interval of the report element.
        /// </summary>
        public float Interval
        {
            get { return _interval; }
            set { _interval = value; }
        }

        /// <summary>
        /// Gets or sets whether page breaks are avoided within the report element.
        /// </summary>
        public bool KeepSolid
        {
            get { return _keepSolid; }
            set { _keepSolid = value; }
        }

        /// <summary>
        /// Gets the parent page element or body element.
        /// </summary>
        public object Parent
        {
            get { return parent; }
        }

        /// <summary>
        /// Initializes the parent page element or body element.
        /// </summary>
        /// <param name="parent">The parent page element or body element.</param>
        public void InitializeParent(object parent)
        {
            // A null argument is rejected, so Parent is null only before this call.
            if (parent == null) 
				  throw new ArgumentNullException("parent");
            this.parent = parent;
        }
        
        #endregion IQuickText members

        #region Measure members

		/// <summary>
		/// Each call places at most one piece of the text in the composition's remaining height.
		/// When it returns BreakBefore or ContentBreak, _state is FreshBreak, and the next call,
		/// made for a new area, continues from _marker. It returns Ok only after reaching End,
		/// having dropped the units.
		/// </summary>
		public override MeasureResult Measure(Composition composition, IGraphics graphics, MeasureMode mode)
		{
			QuickTextComposition quickTextPres = null;
			
			// The font must be set before ComposeUnits and ComposeBody read character widths and
			// FontMetrics.Height, and a zero char spacing keeps those widths unpadded.
			graphics.Font = _font;
			graphics.CharSpacing = 0; 

			while ( _state != MeasureState.End ) 
			{
				switch (_state) 
				{
					// First entry. Normal mode checks that the margins fit. Flush creates a piece
					// only while height remains, and MasterFlush always creates one.
					case MeasureState.Start:
						_freshBreak = false;
						switch (mode) 
						{
							case MeasureMode.Normal:
								_state = MeasureState.CheckOffset;
								
								break;

							case MeasureMode.Flush:
								if (composition.ResidualHeight > 0)
									_state = MeasureState.Create;
								else
									_state = MeasureState.End;
								
								break;

							case MeasureMode.MasterFlush:
								_state = MeasureState.Create;
								
								break;
						}

						if (_state == MeasureState.End) 
							continue;

						// Units are composed once per measuring run, so a resumed call continues
						// over the same list and indexes that _marker refers to.
						if (_units == null)
							_units = ComposeUnits(_content, graphics);

						continue;

					// Reached on the call after a break, when the text starts in a new area.
					// _freshBreak makes Layout accept partial or forced placement instead of
					// breaking again.
					case MeasureState.FreshBreak:
						_freshBreak = true;
						switch (mode) 
						{
							case MeasureMode.Normal:
								_state = MeasureState.CheckOffset;
								continue;

							case MeasureMode.Flush:
								if (composition.ResidualHeight > 0)
									_state = MeasureState.Create;
								else
									_state = MeasureState.End; 
								continue;

							case MeasureMode.MasterFlush:
								_state = MeasureState.Create;
								continue;
						}
						continue;

					case MeasureState.CheckOffset:
						float offset;
						// The total vertical margin must fit before any text. For example, with
						// top and bottom margins of 5 and a residual height of 8, nothing is
						// placed and a break is requested.
						offset = _margins != null ? _margins.Top + _margins.Bottom : 0;
						
						if (composition.ResidualHeight < offset) 
						{
							_state = MeasureState.FreshBreak;
							return MeasureResult.BreakBefore;	
						}
						else
						{
							_state = MeasureState.Create;
						}

						continue;

					// The piece is sized from the parent's scene and is positioned below the
					// content already placed there.
					case MeasureState.Create:
						// We know the top; we know the left and width from the scene; we know 
						// the height from the residual height, which is equally to the scene.

						quickTextPres = new QuickTextComposition(
							_font, _brush);
						quickTextPres.Fake = true;
						quickTextPres.Parent = composition;

						if (_margins != null) 
						{
							// We must apply the offset for margins.

							quickTextPres.Left = composition.Scene.Left + _margins.Left;
							// For example, scene top 100, active height 40 and top margin 5 give a
							// top of 145.
							quickTextPres.Top = composition.Scene.Top + composition.ActiveHeight + _margins.Top;
							quickTextPres.Width = composition.Scene.Width - _margins.Left - _margins.Right;
							// The piece first takes all remaining height; after layout it is
							// trimmed to the height actually used.
							quickTextPres.Height = composition.ResidualHeight - _margins.Top - _margins.Bottom;
						} 
						else 
						{
							quickTextPres.Left = composition.Scene.Left;
							quickTextPres.Top = composition.Scene.Top + composition.ActiveHeight;
							quickTextPres.Width = composition.Scene.Width;
							quickTextPres.Height = composition.ResidualHeight;
						}

						quickTextPres.Margins = _margins;

						quickTextPres.ResetScene();

						// Only Normal mode lays out with break checks. Both flush modes force the
						// remaining text in.
						if (mode == MeasureMode.Normal) 
							_state = MeasureState.Layout;
						else
							_state = MeasureState.Flush;
						
						
						continue;

					case MeasureState.Layout:
						bool fresh;
						fresh = false;

                        int tempMarker;
						// ComposeBody advances a copy, so _marker moves only once the piece is
						// committed. A discarded attempt leaves it unchanged, and the same units
						// are retried.
						tempMarker = _marker;

						// With KeepSolid, a partial fit in an area that is not fresh is discarded
						// and the whole text moves on. In a fresh area the partial piece is kept,
						// because it would not fit any better.
						if (_keepSolid) 
						{
							MeasureResult res = 
								ComposeBody(quickTextPres, graphics, _units, _indent, _interval, ref tempMarker, false);
                            if (res == MeasureResult.BreakBefore)
                            {
                                _state = MeasureState.FreshBreak;
                                return MeasureResult.BreakBefore;
                            }
                            else if (res == MeasureResult.ContentBreak)
                            {
                                if (!_freshBreak)
                                {
                                    _state = MeasureState.FreshBreak;
                                    return MeasureResult.BreakBefore;
                                }
                                fresh = true;
                            }
						}
						else 
						{
							MeasureResult res = 
								ComposeBody(quickTextPres, graphics, _units, _indent, _interval, ref tempMarker, false);

                            if (res != MeasureResult.Ok)
                            {
                                // In a fresh area where not even one line fits, the layout is
                                // redone with flush set, so the text is placed even when it
                                // overflows rather than breaking on every page. A BreakBefore
                                // result has added no lines and moved no marker, so clearing Lines
                                // is enough.
                                if (_freshBreak && res == MeasureResult.BreakBefore)
                                {
                                    quickTextPres.Lines.Clear();
									ComposeBody(quickTextPres, graphics, _units, _indent, _interval, ref tempMarker, true);
                                }
                                else
                                {
                                    if (res == MeasureResult.BreakBefore)
                                    {
                                        _state = MeasureState.FreshBreak;
                                        return MeasureResult.BreakBefore;
                                    }
                                    // Some lines fit. They are kept, and the rest continues in the
                                    // next area after the ContentBreak return.
                                    fresh = true;
                                }
                            }
						}

                        // We add report element to parent's content.
                        composition.Content.Add(quickTextPres);

                        // Drops the unused part of the height, so the parent advances only by what
                        // the text occupies.
                        if (quickTextPres.ResidualHeight > 0)
                            quickTextPres.Height -= quickTextPres.ResidualHeight;

                        quickTextPres.ResetScene();

                        bool firstLine;
                        bool lastLine;

                        // firstLine makes Align apply the indent only in the piece that holds the
                        // text's first line. lastLine lets Justify leave the very last line of the
                        // text unstretched.
                        firstLine = _marker == 0;
                        lastLine = tempMarker == _units.Count;

						Align(quickTextPres, 
							_indent, _interval, 
							_alignment.Horizontal, _alignment.Vertical,
							firstLine, lastLine);

                        // The parent's used height grows by the piece height plus the margin
                        // spacing, so the next element starts below it.
                        composition.ActiveHeight += quickTextPres.Height;

                        // We must add the extra height for spacing between 
                        // master-detail areas.
                        if (_margins != null)
                            composition.ActiveHeight += _margins.Top + _margins.Bottom;

						if (_report.FileBuffer != null) 
							quickTextPres.Attach(_report.FileBuffer);
						
						// Committed only after the piece has been added to the parent's content.
						_marker = tempMarker;
                        // Returning ContentBreak with state FreshBreak makes the next call lay out
                        // the remaining units in a fresh area.
                        if (fresh)
                        {
                            _state = MeasureState.FreshBreak;
                            return MeasureResult.ContentBreak;
                        }
                        _state = MeasureState.End;

                        continue;

					// Places every unit from _marker on, with no height checks, then trims, aligns
					// and commits exactly as Layout does. The break out of the switch ends the
					// loop, because the state is now End.
					case MeasureState.Flush:
                        {
                            int tempResultMarker;
                            tempResultMarker = _marker;
                            ComposeBody(quickTextPres, graphics, _units, _indent, _interval, ref tempResultMarker, true);
                            composition.Content.Add(quickTextPres);

                            if (quickTextPres.ResidualHeight > 0)
                                quickTextPres.Height -= quickTextPres.ResidualHeight;

                            quickTextPres.ResetScene();

                            bool firstFlushLine;
                            bool lastFlushLine;

                            firstFlushLine = _marker == 0;
                            lastFlushLine = tempResultMarker == _units.Count;

                            Align(quickTextPres,
                                _indent, _interval,
                                _alignment.Horizontal, _alignment.Vertical,
                                firstFlushLine, lastFlushLine);

                            composition.ActiveHeight += quickTextPres.Height;

                            // We must add the extra height for spacing between 
                            // master-detail areas.
                            if (_margins != null)
                                composition.ActiveHeight += _margins.Top + _margins.Bottom;

                            _marker = tempResultMarker;

                            if (_report.FileBuffer != null)
                                quickTextPres.Attach(_report.FileBuffer);

                            _state = MeasureState.End;

                            break;
                        }
					default:
						continue;
				}
			}

			// Dropping the units makes the next measuring run compose them again from _content
			// with the current font.
			_units = null;
			return MeasureResult.Ok;
		}

        #endregion Measure members

		#region Process members
		
		/// <summary>
		/// Process the element by the specified visitor.
		/// </summary>
		public override void Process(Visitor visitor)
		{
			// The visitor sees this element and then its exit, with no children visited in
			// between.
			visitor.Process(this);
			visitor.Exit(this);
		}
		
		#endregion Process members

		#region Other

        /// <summary>
        /// Clears the units and the marker so the next measurement starts again from the first unit
        /// of the content.
        /// </summary>
        public override void Reset()
		{
			_units = null;
			_marker = 0;
			
			base.Reset();
		}

        public override ElementType Type
        {
          get { return ElementType.QuickText; }
        }



		#endregion Other

        #region Statics

        /// <summary>
        /// Every ExtraWidth is reset first, so only the Justify case leaves extra spacing. The
        /// first flag is consumed by whichever line receives the indent, so at most one line per
        /// call gets it.
        /// </summary>
        public static void Align(QuickTextComposition body, float indent, float interval, Alignment h, Alignment v, bool first, bool last)
        {
            foreach (Line line in body.Lines)
            {
                foreach (Unit unit in line.Units)
                    unit.ExtraWidth = 0;
            }

            float bodyWidth;
            bodyWidth = body.Scene.Width;

            // Horizontal alignment.

            switch (h)
            {
                case Infragistics.Documents.Reports.Report.Alignment.Left:
                    foreach (Line line in body.Lines)
                    {
                        // Left alignment starts each line at 0, plus the indent on the text's
                        // first line.
                        line.Indent = 0;
                        if (first)
                        {
                            line.Indent += indent;
                            first = false;
                        }
                    }
                    break;

                case Infragistics.Documents.Reports.Report.Alignment.Center:
                    foreach (Line line in body.Lines)
                    {
                        // The line is centered in the free width. For example, body width 200 and
                        // active width 120 give an indent of 40.
                        line.Indent = (bodyWidth - line.ActiveWidth) / 2;
                        if (first)
                        {
                            line.Indent += indent;
                            first = false;
                        }
                    }
                    break;

                case Infragistics.Documents.Reports.Report.Alignment.Right:
                    foreach (Line line in body.Lines)
                    {
                        // The free width is put before the line so that it ends at the right edge.
                        line.Indent = bodyWidth - line.ActiveWidth;
                        if (first)
                        {
                            line.Indent += indent;
                            first = false;
                        }
                    }
                    break;

                // count falls to 0 on the last line of this piece. Lines ended by a line break
                // (Wrapped) are not stretched, and neither is the piece's last line when it is
                // also the text's last.
                case Infragistics.Documents.Reports.Report.Alignment.Justify:
                    int count;
                    count = body.Lines.Count;

                    foreach (Line line in body.Lines)
                    {
                        count--;
                        if (!line.Wrapped)
                        {
                            if (!last || count != 0)
                            {
                                UnitCollection units;
                                units = line.Units;
                                int lineCount;
                                // The spare width goes to the gaps after each active unit except
                                // the last one. For example, body 200, active 170 and ActiveCount
                                // 4 give 10 extra to each of the first 3 units; a single-unit line
                                // gets none.
                                lineCount = line.ActiveCount - 1;

								if(lineCount > 0)
								{
									float extra;
									extra = (bodyWidth - line.ActiveWidth) / lineCount;

									for (int i = 0; i < lineCount; i++)
									{
										Unit unit;
										unit = units[i];

										unit.ExtraWidth = extra;
									}
								}
                            }
                        }
						line.Indent = 0;

						if (first)
						{
							line.Indent += indent;
							first = false;
						}
                    }
                    break;
            }

            // The interval is set before vertical alignment, because vertical Justify may replace
            // it.
            body.Interval = interval;

            switch (v)
            {
                case Infragistics.Documents.Reports.Report.Alignment.Middle:
                    // Top alignment leaves OffsetY as it is; Middle and Bottom shift the lines
                    // down by half or all of the unused height.
                    body.OffsetY = body.ResidualHeight / 2;
                    break;

                case Infragistics.Documents.Reports.Report.Alignment.Bottom:
                    body.OffsetY = body.ResidualHeight;
                    break;

                case Infragistics.Documents.Reports.Report.Alignment.Justify:
                    // Spreads the lines over the scene height. For example, scene 100, line height
                    // 20 and 3 lines give an interval of (100-60)/2 = 20. A single line keeps the
                    // given interval.
                    int count = body.Lines.Count;
                    if (count > 1)
                    {
                        body.Interval = 
							(body.Scene.Height - (body.LineHeight * count)) / (count - 1);
                    }
                    break;
            }
        }


        /// <summary>
        /// Fills lines greedily from marker. It returns Ok when every unit is placed, BreakBefore
        /// when the first line does not fit and nothing has been added, and ContentBreak when lines
        /// were added before space ran out. With flush set, the height checks are skipped. On
        /// return, marker indexes the first unplaced unit, and it is unchanged when BreakBefore is
        /// returned.
        /// </summary>
        public static MeasureResult ComposeBody(QuickTextComposition body, IGraphics graphics, UnitCollection units, float indent, float interval, ref int marker, bool flush)
        {
			float bodyWidth;
			bodyWidth = body.Scene.Width;

			Line line;
			line = new Line();

			float lineWidth;
			lineWidth = 0;

			float height;
			height = graphics.FontMetrics.Height;
			body.LineHeight = height;

			int lineCount;
			lineCount = 0;

			int lastWrap;
			lastWrap = 0;
			 
			bool fresh;
			fresh = true;

			// The indent counts toward the width of the text's first line only.
			if(marker == 0)
				lineWidth += indent;
			
			line.ActiveWidth = lineWidth;

			int i;
			i = marker;

			int n;
			n = units.Count;

			while(i < n)
			{
				Unit unit;
				unit = units[i];

                // Every unit's width counts toward the line, but only words cause a wrap.
                lineWidth += unit.Width;
				
                switch (unit.Type)
				{
					case UnitType.Word:

						if (lineWidth > bodyWidth) 
						{ 
							// The width of the word happens to exceed the body width combined with 
                            // the previous elements. We must check if this is the first word in the
                            // current line. If that's the case, we must split the word and add 
							// the first part to the current line and put the rest to the next line.

							lineWidth -= unit.Width;

							bool reconstruct;
							reconstruct = false;

							bool tailInserted;
							tailInserted = false;

							// A word is split only when it starts the line or is wider than the
							// body by itself. Otherwise it moves whole to the next line.
							if (lineCount == 0 || unit.Width > bodyWidth)
							{
								Word w;
								w = (Word)unit;
								
								Word w1;
								w1 = new Word();
								Word w2;
								w2 = new Word();

								// Passing lineCount == 0 forces at least one character into w1, so
								// a line that begins with an overlong word always makes progress.
								SplitWord(graphics, w, w1, w2, bodyWidth - lineWidth, lineCount == 0); 
								if(w1.Width > 0)
								{
									line.Units.Add(w1);
									lineWidth += w1.Width;
									line.ActiveWidth = lineWidth;

									lastWrap = lineCount;
								}
											
								// The word is replaced in the shared list by its head and, when
								// the tail is non-empty, its tail, so later passes and resumed
								// calls see the pieces.
								units.RemoveAt(i);
								units.Insert(i, w1);

								if(w2.Width > 0)
								{
									units.Insert(i + 1, w2);
									n ++;
									tailInserted = true;
								}

								reconstruct = true;
							}
							
							// lastWrap is the position in the line of the last word that fit.
							// ActiveCount counts units up to that word, so Justify leaves out
							// trailing spaces.
							line.ActiveCount = lastWrap + 1;
								
							// When the next line does not fit, the list is restored and the result
							// depends on whether any line was added.
							if(!flush && (body.ResidualHeight < height))
							{ 
								// We are unable to allocate enough space for the minimum of one line, 
								// so we render a break.

								if(reconstruct)
								{
									// Before reporting a break, the unsplit word is put back so
									// the next attempt measures it against the new page width. w2
									// is removed when it was inserted.
									if(tailInserted)
									{
										units.RemoveAt(i + 1);
										n --;
									}
									units.RemoveAt(i);
									units.Insert(i, unit);
								}

								if(fresh)
									return MeasureResult.BreakBefore;
								else
									return MeasureResult.ContentBreak;
							}

							// The line is committed with the line interval after it.
							body.ActiveHeight += height + interval;

							body.Lines.Add(line);
							fresh = false;

							line = new Line();
							lineWidth = 0;
							lineCount = 0;
							lastWrap = 0;

							// If we split the word encounted because the width
							// exceeds the body area available, we step forward
							// and add the first part of the split word to 
							// the active line.
							
							if(reconstruct)
							{
								// The head stays on the finished line, and i now points at the
								// tail, which starts the new line.
								line.ActiveWidth = lineWidth;

								i ++;
								marker = i;
								continue;
							} 
							else
							{
								if(lineWidth + unit.Width > bodyWidth)
								{
									line.ActiveWidth = lineWidth;

									marker = i - 1;
									continue;
								}
								else 
								{
									// The word becomes the first unit of the new line and is added
									// below like any other unit.
									lineWidth += unit.Width;
									line.ActiveWidth = lineWidth;
									
									marker = i;
								}
							}
						}
						else
						{
							// The word fits, so it becomes the new last word for justification.
							line.ActiveWidth = lineWidth;
							lastWrap = lineCount;
						}

						break;
				}

				line.Units.Add(unit);
				lineCount ++;
				
				if (unit.Type == UnitType.EOL) 
				{
					// Wrapped marks a line ended by a line break, which Justify never stretches.
					line.Wrapped = true;
					line.ActiveCount = lastWrap + 1;

					if(!flush && (body.ResidualHeight < height))
					{ 
						// We are unable to allocate enough space for the minimum of one line, 
						// so we render a break.

						if(fresh)
							return MeasureResult.BreakBefore;
						else
							return MeasureResult.ContentBreak;
					}

					body.ActiveHeight += height;

					// The interval is added only when more units follow the break.
					if(i < n - 1)
						body.ActiveHeight += interval;

					body.Lines.Add(line);
					fresh = false;
					
					line = new Line();
					lineWidth = 0;
					marker = i + 1;
					lineCount = 0;
					lastWrap = 0;
				}

				i ++;
			}


			// Places the final partial line, which has no line break after it.
			if(line.Units.Count > 0)
			{ 
				line.ActiveCount = lastWrap + 1;

				if(!flush && (body.ResidualHeight < height))
				{ 
					// We are unable to allocate enough space for the minimum of one line, 
					// so we render a break.

					if(fresh)
						return MeasureResult.BreakBefore;
					else
						return MeasureResult.ContentBreak;
				}

				body.ActiveHeight += height;
				body.Lines.Add(line);

				fresh = false;
			}

			// Here i equals the unit count, which Measure compares with _units.Count to detect the
			// text's last line.
			marker = i;
			return MeasureResult.Ok;
		}

		/// <summary>
		/// Tabs and spaces become Space units with their character width. '\r', '\n' and "\r\n"
		/// each become one EOL, and runs of other characters form Word units. For example, "ab
		/// c\r\nd" gives Word, Space, Word, EOL, Word.
		/// </summary>
		public static UnitCollection ComposeUnits(string content, IGraphics graphics)
		{
			UnitCollection units;
			units = new UnitCollection();

			Word word;
			word = null;
			// Remembers the last character so the '\n' of "\r\n" is not counted as a second break;
			// "\n\r" still gives two.
			char previous = '\0';

			foreach(char c in content)
			{ 
				// Get the width of the symbol by the current font.
				float width;
				// Measured for every character, though line breaks use a fixed width instead.
				width = graphics.GetCharWidth(c);

				switch(c)
				{
					case '\t':
						Space space;
						space = new Space();
						space.Width = width;

						units.Add(space);
						word = null;
						break;
					case '\n':
					case '\r':
						// "\r\n" is one line break: its '\n' adds no second EOL.
						if (c == '\n' && previous == '\r')
							break;
						EOL eol;
						eol = new EOL();
						// A line break has a fixed width of 10 whatever the font.
						eol.Width = 10;

						units.Add(eol);
						word = null;
						break;
					case ' ':
						Space space2;
						space2 = new Space();
						space2.Width = width;

						units.Add(space2);
						word = null;
						break;
					default:
						if (word == null) 
						{
							word = new Word();
							units.Add(word);
						}
						word.Width += width;
						word.Text.Add(c); 

						break;
				}
				previous = c;
			}

			// Empty content still yields one empty word, so layout produces a single line of font
			// height.
			if(units.Count == 0)
			{
				units.Add(new Word());
				return units;
			}

			return units;
		}

		/// <summary>
		/// Characters go into wordStart while their running width stays within the given width.
		/// When first is set, the opening character goes in even if it is too wide. After the first
		/// character that does not fit, every remaining character goes to wordEnd. For example,
		/// with width 25, "abcd" at 10 per character splits into "ab" (20) and "cd" (20).
		/// </summary>
		private static void SplitWord(IGraphics graphics, Word word, Word wordStart, Word wordEnd, float width, bool first)
		{
			bool start = true;
			float accum = 0;

			foreach(char c in word.Text)
			{ 
				float charWidth;
				charWidth = graphics.GetCharWidth(c);

				if(start)
				{
					accum += charWidth;
					if(accum <= width || first)
					{
						wordStart.Text.Add(c);
						// The head's width is the running total, and the tail's width is summed
						// separately.
						wordStart.Width = accum;

						first = false;
					}
					else
						start = false;
				}

				if(!start)
				{
					wordEnd.Text.Add(c);
					wordEnd.Width += charWidth;
				}
			}
		}
		#endregion Statics 
    }
		
	#endregion QuickText
}
