/*
 * Builds the index section of a report: an Index element holds a list of Item rows and Marker
 * headings, lays them out with a resumable state machine, and emits each page's share in a child
 * Composition flagged Fake. `_marker` records where layout stopped, so after a ContentBreak the
 * next Measure call continues on the new page from that element. Items size themselves from their
 * caption plus a list of page numbers that can wrap onto extra lines. EntryComparer orders entries
 * by path with ':' segments first, and Alphabet and IndexLevel carry the style and indents used
 * for letter markers and item rows.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Infragistics.Documents.Reports.Report.Grid;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Projection;
using Infragistics.Documents.Reports.Report.Projection.Index;
using Infragistics.Documents.Reports.Report.Targets;
using Infragistics.Documents.Reports.Report.Text;

namespace Infragistics.Documents.Reports.Report.Index
{
	/// <summary>
	/// Holds the formatting for alphabet letters; it starts with a clone of the default text style,
	/// centred alignment and fresh Indents.
	/// </summary>
	internal class Alphabet : IAlphabet 
	{
		private Style _style;
		private AlphabetAlignment _alignment;
		private Indents _indents;

		public Alphabet() 
		{
			_style = Text.Text.DefaultStyle.Clone();
			_alignment = AlphabetAlignment.Center;
			_indents = new Indents();
		}
		
		public AlphabetAlignment Alignment 
		{
			get 
			{
				return _alignment;
			}

			set
			{
				_alignment = value;
			}
		}

		public Indents Indents 
		{
			get 
			{
				return _indents;
			}
			
			// Indents and Style reject null with ArgumentNullException, so readers never see a
			// null value; Alignment accepts any value.
			set
			{
				if(value==null)
					throw new ArgumentNullException();
				_indents = value;
			}
		}
		
		public Style Style 
		{
			get 
			{
				return _style;
			}
			
			set 
			{
				if(value==null)
					throw new ArgumentNullException();
				_style = value;
			}
		}
	}

	// Summary:
	//		Class that holds the information about the index entries.
	internal class Entry
	{
		// Summary:
		//		The full path of the index entry.
		private string _path;
		// Summary:
		//		The caption, aka the last part from the full path of the index entry.
		private string _caption;
		// Summary:
		//		The level of the index entry.
		private int _level;
		// Summary:
		//		The targets of the index entry.
		private ReportTargetCollection _targets;

		// Summary:
		//		Initializes the new instance of the Entry class.
		// Parameters:
		//		path:
		//			The full path of the index entry.
		//		caption:
		//			The caption of the index entry.
		//		level:
		//			The level of the index entry.
		public Entry(string path, string caption, int level)
		{
			_path = path;
			_caption = caption;
			_level = level;
			_targets = new ReportTargetCollection();
		}

		// Summary:
		//		The caption, aka the last part from the full path of the index entry.
		public string Caption
		{
			get
			{
				return _caption;
			}
		}

		// Summary:
		//		The level of the index entry.
		public int Level
		{
			get
			{
				return _level;
			}
		}

		// Summary:
		//		The full path of the index entry.
		public string Path
		{
			get
			{
				return _path;
			}
		}

		// Summary:
		//		The targets of the index entry.
		public ReportTargetCollection Targets
		{
			get
			{
				return _targets;
			}
		}
	}

	// Summary:
	//		Class that defines the comparer for index entries.
	internal class EntryComparer : IComparer<Entry>
	{
		//Summary:
		//		Method that compares index entries.
		//Parameters:
		//		a:
		//			The first index entry.
		//		b:
		//			The second index entry.
		//Return:
		//		0 if the two entries are equal, -1 if the first entry is less than the second entry, 1 otherwise.
		#region IComparer<Entry> Members

		public int Compare(Entry a, Entry b)
		{
			int maxLength;
			int index = 0;
			// Characters are compared up to the shorter path's length. Only the first character is
			// compared case-insensitively: "apple" vs "Banana" compares 'A' with 'B' and returns
			// -1, but "aB" vs "ab" returns -1 because 'B' (66) is less than 'b' (98).
			int lena = a.Path.Length, lenb = b.Path.Length;

			maxLength = lena < lenb ? lena : lenb;
			for (; index < maxLength; index++)
			{
				char ca = a.Path[index];
				char cb = b.Path[index];

				if (index == 0)
				{
					ca = Char.ToUpper(ca);
					cb = Char.ToUpper(cb);
				}

				if (ca != cb)
				{
					// A ':' in either path always sorts first, even when its code is greater
					// than the other character. With ':' as the path separator, a parent such as
					// "A:b" then comes before "A b" or "Ab".
					if (ca == ':' || (ca < cb && cb != ':'))
						return -1;
					else
						return 1;
				}
			}

			// When one path is a prefix of the other, the shorter one sorts first, so "Art" comes
			// before "Artist".
			if (lena == lenb)
			{
				return 0;
			}
			else if (lena < lenb)
			{
				return -1;
			}
			else
			{
				return 1;
			}
		}

		#endregion
	}

	// Summary:
	//		The index element.
	internal class Index : Element,IIndex
	{
		/// <summary>
		/// `_alphabet` and `_levels` hold formatting only; `_content` is the ordered list of items
		/// and markers that is laid out.
		/// </summary>
		private Alphabet _alphabet;
		private IndexLevelCollection _levels;
		private ElementCollection _content;
		/// <summary>
		/// Index into `_content` of the first element not yet placed; it survives between Measure
		/// calls and is set back to 0 only by Reset.
		/// </summary>
		private int _marker;

		public Index(Report report) : base(report)
		{
			_alphabet = new Alphabet();
			_levels = new IndexLevelCollection();
			_content = new ElementCollection();
		}

		public IAlphabet Alphabet 
		{
			get 
			{
				return _alphabet;
			}
		}

		public IndexLevelCollection Levels 
		{
			get 
			{
				return _levels;
			}
		}

		/// <summary>
		/// The targets collection is stored in the item as given, so RemoveDuplicateTargets later
		/// edits that same collection.
		/// </summary>
		public Item AddItem(IndexLevel level,string caption, ReportTargetCollection targets) 
		{
			Item item = new Item(_report, level ,caption, targets);
			_content.Add(item);
			return item;
		}

		public IIndexLevel AddLevel() 
		{
			IndexLevel level = new IndexLevel();
			_levels.Add(level);
			return level;
		}

		public Marker AddMarker(char letter) 
		{
			Marker marker = new Marker(_report, this ,letter);
			_content.Add(marker);
			return marker;
		}

		/// <summary>
		/// Keeps the first of any targets with equal caption, name and page and drops the later
		/// ones. Walking backwards means RemoveAt(i) only shifts entries above i, which have
		/// already been checked.
		/// </summary>
		public void RemoveDuplicateTargets()
		{
			if (_content == null || _content.Count == 0)
				return;

			foreach (Element element in _content)
			{
				Item item = element as Item;
				if (item != null)
				{
					ReportTargetCollection targets = item.Targets;
					for (int i = (targets.Count - 1); i >= 0; i--)
					{
						if (IsTargetDuplicate(i, targets))
						{
							targets.RemoveAt(i);
						}
					}
				}
			}
		}

		/// <summary>
		/// Compares only against entries before index, so an element counts as a duplicate only
		/// when an earlier equal one exists. Page is compared with ==.
		/// </summary>
		private static bool IsTargetDuplicate(int index, ReportTargetCollection targets)
		{
			ReportTarget target = targets[index];
			for (int i = 0; i < index; i++)
			{
				ReportTarget refTarget = targets[i];
				if (target.Caption == refTarget.Caption && target.Name == refTarget.Name &&
					target.Destination.Page == refTarget.Destination.Page) 
				{
						return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Pages are driven by return values: BreakBefore moves the whole index to the next page,
		/// and ContentBreak means part of the content was placed and the rest resumes from
		/// `_marker`. The state is left at FreshBreak after either, so the next call knows it
		/// starts on a new page.
		/// </summary>
		public override MeasureResult Measure(Composition composition, IGraphics graphics, MeasureMode mode)
		{
			Composition fake = null;
			while (true)
			{
                switch (_state)
                {
                    case MeasureState.End:
						return MeasureResult.Ok;
					case MeasureState.Start:
						_freshBreak = false;
						switch (mode)
						{
							case MeasureMode.Normal:
								_state = MeasureState.CheckOffset;
								continue;
							// Flush places what remains only if the page still has room;
							// MasterFlush, below, does so unconditionally.
							case MeasureMode.Flush:
								if (composition.ResidualHeight > 0)
								{
									_state = MeasureState.Create;
									continue;
								}
								_state = MeasureState.End;
								continue;
							case MeasureMode.MasterFlush:
								_state = MeasureState.Create;
								continue;
						}
						continue;
					case MeasureState.FreshBreak:
						_freshBreak = true;
						switch (mode)
						{
							case MeasureMode.Normal:
								_state = MeasureState.CheckOffset;
								continue;
							case MeasureMode.Flush:
								if (composition.ResidualHeight > 0)
								{
									_state = MeasureState.Create;
									continue;
								}
								_state = MeasureState.End;
								continue;
							case MeasureMode.MasterFlush:
								_state = MeasureState.Create;
								continue;
						}
						continue;
					// A negative residual height means the page is already overfull, so the index
					// asks to start on the next page.
					case MeasureState.CheckOffset:
						if (composition.ResidualHeight < 0)
						{
							_state = MeasureState.FreshBreak;
							return MeasureResult.BreakBefore;
						}
						_state = MeasureState.Create;
						continue;
					// Children are measured into a temporary child composition that spans the free
					// area below the content already placed, so results can be dropped or trimmed
					// before joining the page.
					case MeasureState.Create:
						fake = new Composition();
						fake.Fake = true;
						fake.Parent = composition;
						fake.Left = composition.Scene.Left;
						fake.Top = composition.Scene.Top + composition.ActiveHeight;
						fake.Width = composition.Scene.Width;
						fake.Height = composition.ResidualHeight;
						fake.ResetScene();
						if(mode==MeasureMode.Normal)
						{
							_state =MeasureState.Layout;
							continue;
						}
						_state = MeasureState.Flush;
						continue;
					case MeasureState.Layout:
					{
						bool needsBreak = false;
						int index = _marker;
						int length = _content.Count;

						// True only on the first element of a fresh page. If that element still
						// refuses to fit, it is forced in with Flush and skipped; otherwise the
						// same element would break before on every page and layout would never
						// advance.
						bool firstOverflow = _freshBreak;
						while (!needsBreak && index < length)
						{
							Element element = _content[index];
							MeasureResult result = element.Measure(fake, graphics, MeasureMode.Normal);
							if (result != MeasureResult.Ok)
							{
								if (firstOverflow && result == MeasureResult.BreakBefore)
								{
									element.Measure(fake, graphics, MeasureMode.Flush);
									index++;
									if (index < length)
									{
										needsBreak = true;
									}
								}
								else
								{
									// Nothing has been placed on this pass and the page was not
									// fresh, so the whole index breaks before. The fake
									// composition is discarded and `_marker` stays unchanged.
									if (_marker == index && result == MeasureResult.BreakBefore)
									{
										_state = MeasureState.FreshBreak;
										return MeasureResult.BreakBefore;
									}
									// A PageBreak result counts its element as consumed, so layout
									// resumes after it; for other results the element is retried
									// on the next page.
									if(result == MeasureResult.PageBreak)
									{
										index++;
									}

									needsBreak = true;
								}
							}
							else
							{
								index++;
								firstOverflow = false;
							}
						}

						// An empty fake is not added, so a page with nothing placed gets no empty
						// block.
						bool isEmpty = (fake.Content.Count == 0);
						if (!isEmpty)
						{
							composition.Content.Add(fake);

							// Shrinks the block to the height actually used. For example, Height
							// 100 with residual 30 becomes 70, and the parent's ActiveHeight grows
							// by 70.
							if (fake.ResidualHeight > 0)
								fake.Height -= fake.ResidualHeight;

							composition.ActiveHeight += fake.Height;
						}

						_marker = index;
						if (needsBreak)
						{
							_state = MeasureState.FreshBreak;
							return MeasureResult.ContentBreak;
						}
						_state = MeasureState.End;
						continue;
					}
					// Forces every remaining element in MasterFlush mode into the fake, which is
					// then added even if empty, and marks all content as consumed.
					case MeasureState.Flush:
					{
						int index = _marker;
						int length = _content.Count;
						while( index < length )
						{
							Element element = _content[ index ];
							element.Measure( fake, graphics, MeasureMode.MasterFlush );
							index++;
						}
						
						composition.Content.Add(fake);

						if (fake.ResidualHeight > 0)
							fake.Height -= fake.ResidualHeight;

						composition.ActiveHeight += fake.Height;

						_marker = index;
						_state = MeasureState.End;
						continue;
					}
				}
			}
		}

		/// <summary>
		/// The visitor sees the index first, then each child in content order, then Exit, so
		/// visitors can open and close a container around the children.
		/// </summary>
		public override void Process(Visitor visitor)
		{
			visitor.Process(this);
			foreach (Element element in _content)
			{
				element.Process(visitor);
			}
			visitor.Exit(this);
		}

		public override void Reset()
		{
			foreach (Element element in _content)
			{
				element.Reset();
			}
   			// Resetting the marker makes the next layout start again from the first element, after
   			// each child has reset its own state.
   			_marker = 0;
			base.Reset();
			
		}

		public override ElementType Type 
		{
			get 
			{
				return ElementType.Index;
			}
		}
	}

    //Summary:
    //      The item that have an level.
	internal class Item : Element 
	{
        // Summary:
        //      The identation of the second line and the next lines of the index.
		internal const string INDEX_INDENTATION_STRING = "     ";
		private IndexLevel _level;
		private string _caption;
		private ReportTargetCollection _targets;
		
		/// <summary>
		/// The targets reference is kept as passed, so later changes to that collection, such as
		/// duplicate removal, show up in this item.
		/// </summary>
		public Item(Report report, IndexLevel level, string caption, ReportTargetCollection targets) : base(report)
		{
			_level = level;
			_caption = caption;
			_targets = targets;
		}

		public string Caption 
		{
			get 
			{
				return _caption;
			}
		}
	
		public IndexLevel Level 
		{
			get 
			{
				return _level;
			}
		}

		// Summary:
		//		The targets of the item.
		public ReportTargetCollection Targets
		{
			get
			{
				return _targets;
			}
		}

		#region Private Methods

		//Summary:
		//		Method for getting the number of lines for an item.
		//Parameters:
		//		composition:
		//			The current page composition.
		//		graphics:
		//			The graphics that write the items.
		//Return:
		//		The number of the lines occupied by an item.
		private int GetLinesCount(Composition composition, IGraphics graphics)
		{
			// Simulates the row as the caption plus a space followed by page numbers. Every page
			// except the last gets ", " appended, because count starts at Targets.Count - 1. An
			// item with no targets counts as one line.
			int linesCount = 1;
			Style realitemStyle= Level.Style;

			// This sets the font, brush and char spacing on the shared graphics object as a side
			// effect, so that width measurements use the level's style.
			graphics.Font = realitemStyle.Font;
			graphics.Brush = realitemStyle.Brush;
			graphics.CharSpacing = realitemStyle.CharSpacing;

			float width = composition.Scene.Width;
			float itemLength = graphics.GetStringWidth(Caption) + graphics.GetStringWidth(" ");
			float positionWidth = itemLength;

			int count = this.Targets.Count - 1;
			
			// Creates the page text areas.
			foreach (ReportTarget target in this.Targets)
			{
				Destination destination = target.Destination;

				string pageText = destination.Page.FormattedNumber();
				if (count > 0)
				{
					pageText = string.Format("{0}, ", pageText);
					count--;
				}

				float textWidth = graphics.GetStringWidth(pageText);
				
				// A page number that would overflow starts a new line, which begins at the
				// indentation string's width. For example, with width 50, caption plus space 40
				// and "3, " 8, the next page "15" (6) gives 48 + 6 > 50, so there are 2 lines and
				// the position becomes the indent width plus 6. The caption itself is never
				// wrapped.
				if (positionWidth + textWidth > width)
				{
					linesCount++;
					positionWidth = graphics.GetStringWidth(Item.INDEX_INDENTATION_STRING) + textWidth;
				}
				else
				{
					positionWidth += textWidth;
				}
			}

			return linesCount;
		}

		#endregion		//Private Methods

		/// <summary>
		/// The line count and height are recomputed on every call, before the state switch, from
		/// the current composition width and the level style.
		/// </summary>
		public override MeasureResult Measure(Composition composition, IGraphics graphics, MeasureMode mode)
		{
			ItemArea area = null;
			graphics.Font = _level.Style.Font;
			int linesCount = GetLinesCount(composition, graphics);
			// Height is the font line height times the line count plus the top and bottom indents;
			// for example, 12 × 2 + 2 + 2 = 28.
			float minHeight = graphics.FontMetrics.Height * linesCount + _level.Indents.Top + _level.Indents.Bottom;
			while (true)
			{
                switch (_state)
                {
					case MeasureState.End:
						return MeasureResult.Ok;
					case MeasureState.Start:
						_freshBreak = false;
						switch (mode)
						{
							case MeasureMode.Normal:
								_state = MeasureState.CheckOffset;
								continue;
							// Unlike Index, an Item treats MasterFlush like Flush and is placed
							// only when the composition has positive residual height.
							case MeasureMode.Flush:
							case MeasureMode.MasterFlush:
								if (composition.ResidualHeight > 0)
								{
									_state = MeasureState.Create;
									continue;
								}
								_state = MeasureState.End;
								continue;
						}
						continue;
					case MeasureState.FreshBreak:
						_freshBreak = true;
						switch (mode)
						{
							case MeasureMode.Normal:
								_state = MeasureState.CheckOffset;
								continue;
							case MeasureMode.Flush:
							case MeasureMode.MasterFlush:
								if (composition.ResidualHeight > 0)
								{
									_state = MeasureState.Create;
									continue;
								}
								_state = MeasureState.End;
								continue;
						}
						continue;
					case MeasureState.CheckOffset:
						// An item is never split: if its full height does not fit, it asks to
						// break before and keeps the FreshBreak state for the retry.
						if (composition.ResidualHeight < minHeight)
						{
							_state = MeasureState.FreshBreak;
							return MeasureResult.BreakBefore;
						}
						_state = MeasureState.Create;
						continue;
					case MeasureState.Create:
						area = new ItemArea(this);
						area.Parent = composition;
						area.Left = composition.Scene.Left;
						area.Top = composition.Scene.Top + composition.ActiveHeight;
						area.Width = composition.Scene.Width;
						area.Height = minHeight;
						// The level's indents become the area's paddings, in left, right, top,
						// bottom order.
						area.Paddings = new Paddings(_level.Indents.Left, _level.Indents.Right,
							_level.Indents.Top, _level.Indents.Bottom);
						area.ResetScene();
						_state = MeasureState.Layout;
						continue;
					case MeasureState.Layout:
						// The parent's ActiveHeight advances by the computed height, so the next
						// element is positioned directly below this row.
						composition.Content.Add(area);
						composition.ActiveHeight += minHeight;
						_state = MeasureState.End;
						continue;
				}
			}
		}

		public override void Process(Visitor visitor)
		{
			visitor.Process(this);
			visitor.Exit(this);
		}

		public override ElementType Type 
		{
			get 
			{
				return ElementType.IndexItem;
			}
		}
	}

	/// <summary>
	/// Formatting for one index level, applied to items; it starts from a clone of the default text
	/// style and fresh Indents, and both setters reject null.
	/// </summary>
	internal class IndexLevel : IIndexLevel 
	{
		private Style _style;
		private Indents _indents;

		public IndexLevel() 
		{
			_style = Text.Text.DefaultStyle.Clone();
			_indents = new Indents();
		}
		
		public Indents Indents 
		{
			get 
			{
				return _indents;
			}
			
			set 
			{
				if(value==null)
					throw new ArgumentNullException();
				_indents = value;
			}
		}
		
		public Style Style 
		{
			get 
			{
				return _style;
			}
			
			set 
			{
				if(value==null)
					throw new ArgumentNullException();
				_style = value;
			}
		}
	}

	/// <summary>
	/// A plain list of levels in insertion order, with no extra behaviour.
	/// </summary>
	internal class IndexLevelCollection : List<IndexLevel> 
	{
	}
}
