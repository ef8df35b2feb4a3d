/*
 * Holds a report text element as an ordered list of atoms (characters, images, date/time stamps,
 * page numbers, leaders, merge codes and link targets) and lays it out into line-broken
 * compositions. ComposeUnits turns the atoms into measured units (words, mixed-style words,
 * separators, inline images, floating frames), ComposeBody fills one TextComposition with lines
 * and frames until the units run out or the height does, and Align then sets line indents,
 * justification widths, target positions and vertical offset. Measure is a state machine driven by
 * the inherited _state: each call places at most one body and returns BreakBefore, ContentBreak or
 * Ok, so the caller keeps calling it in new areas until Ok. Between calls the cached _units, the
 * pending _frames and _marker carry the resume position, and Reset clears them for a fresh layout.
 */
using System;

using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Projection;
using Infragistics.Documents.Reports.Report.Projection.Text;
using Infragistics.Documents.Reports.Report.Targets;
using Infragistics.Documents.Reports.Report.Text.Atoms;
using Infragistics.Documents.Reports.Report.Text.Blocks;
using Infragistics.Documents.Reports.Utils;

namespace Infragistics.Documents.Reports.Report.Text
{
	/// <summary>
	/// Represents a container element, which can hold formatted texts and can be flowed across available space.
	/// </summary>
	internal class Text : DecoratedBlock, IText
	{
		/// <summary>
		/// Shared by every instance. The Style getter hands out a clone of it, but StyleResolved
		/// returns this very object, so atoms added before Style is first read keep a reference to
		/// the shared default.
		/// </summary>
		private static Style _defaultStyle = new Style(new Infragistics.Documents.Reports.Graphics.Font("Arial",12),new SolidColorBrush(Colors.Black));
		/// <summary>
		/// A single reader shared statically by all instances; AddRichContent passes it this Text
		/// and the markup.
		/// </summary>
		private static HTMLReader _htmlReader = new HTMLReader();

		#region SharedDefaults

		/// <summary>
		/// Fallbacks returned by the *Resolved properties when an instance has no value of its own,
		/// so Measure can read layout settings without allocating. Since they are shared, changing
		/// the object a Resolved property returns changes it for every Text that has no own value.
		/// </summary>
		private static Indents DefaultIndents = new Indents();
		private static Tabs DefaultTabs = new Tabs();
		private static TextAlignment DefaultAlignment = new TextAlignment();

		#endregion SharedDefaults

		/// <summary>
		/// Null means "use the default"; the Style getter creates a per-instance clone on first
		/// read.
		/// </summary>
		private Style _style;
		private TextHeading _heading = TextHeading.Normal;
		private string _caption;
		private TextAlignment _alignment;
		private float _interval;
		private Indents _indents;
		private Tabs _tabs;
		private TextLineNumbering _lineNumbering;
		private int _firstLineNumber;
		private int _lastLineNumber;
		private FirstLetter _firstLetter;
		private bool _keepSolid;
		private TextPattern _pattern;

		/// <summary>
		/// The content model in insertion order; ComposeUnits walks it each time units are rebuilt.
		/// </summary>
		private AtomCollection _atoms = new AtomCollection();

		/// <summary>
		/// Measured units built from _atoms, cached across Measure calls while one text is spread
		/// over several areas and dropped when Measure reaches End or Reset runs. ComposeBody edits
		/// this list in place when it splits a word at a line end.
		/// </summary>
		private UnitCollection _units;
		/// <summary>
		/// Frames (drop caps, left or right floated images) already met in the unit stream but not
		/// yet placed; ComposeBody moves them into a body as they fit and leaves the rest here for
		/// the next body.
		/// </summary>
		private FrameCollection _frames = new FrameCollection();

		/// <summary>
		/// First body produced by Measure; GetDestination reads its page and position, so it needs
		/// at least one body to have been laid out.
		/// </summary>
		private TextComposition _firstBody;
		/// <summary>
		/// Resume point between Measure calls: the unit index where the next body starts and the
		/// count of lines laid so far.
		/// </summary>
		private Marker _marker = new Marker();

		/// <summary>
		/// Set only through InitializeParent, which refuses null.
		/// </summary>
		private object parent;

		/// <summary>
		/// Initializes a new instance of the Text class.
		/// </summary>
		/// <param name="report">The report to associate the text to.</param>
		public Text(Report report)
			: base(report)
		{
		}

		/// <summary>
		/// Gets the default style of a text.
		/// </summary>
		public static Style DefaultStyle
		{
			get { return _defaultStyle; }
		}

		/// <summary>
		/// Gets or sets the alignment of text.
		/// </summary>
		public TextAlignment Alignment
		{
			get
			{
				// Created lazily so callers can change the returned alignment in place and have it
				// stick to this instance.
				if (_alignment == null)
				{
					_alignment = new TextAlignment();
				}
				return _alignment;
			}
			set 
			{
				// Unlike Indents, the alignment cannot be set back to null; once created,
				// AlignmentResolved always returns this instance's value.
				if (value == null)
				{
					throw new ArgumentNullException();
				}
				_alignment = value;
			}
		}

		/// <summary>
		/// Read during layout instead of Alignment so that an unset alignment uses the shared
		/// default without creating a per-instance object.
		/// </summary>
		internal TextAlignment AlignmentResolved
		{
			get
			{
				if (_alignment == null)
				{
					return DefaultAlignment;
				}
				return _alignment;
			}
		}

		/// <summary>
		/// Gets a collection of atoms which define the textual content.
		/// </summary>
		public AtomCollection Atoms
		{
			get { return _atoms; }
		}

		/// <summary>
		/// Gets or sets the caption of text.
		/// </summary>
		public string Caption
		{
			get { return _caption; }
			set { _caption = value; }
		}

		/// <summary>
		/// Gets or sets drop-cap definition.
		/// </summary>
		public FirstLetter FirstLetter
		{
			get { return _firstLetter; }
			set { _firstLetter = value; }
		}

		/// <summary>
		/// Gets or sets document outline and accessibility definition.
		/// </summary>
		public TextHeading Heading
		{
			get { return _heading; }
			set { _heading = value; }
		}

		/// <summary>
		/// Gets or sets indentation of text.
		/// </summary>
		public Indents Indents
		{
			get
			{
				// Lazily created so in-place edits stick. The setter accepts null, which makes
				// IndentsResolved fall back to the default and the next get create a fresh
				// Indents.
				if (_indents == null)
				{
					_indents = new Indents();
				}
				return _indents;
			}
			set { _indents = value; }
		}

		internal Indents IndentsResolved
		{
			get
			{
				if (_indents == null)
				{
					return DefaultIndents;
				}
				return _indents;
			}
		}

		/// <summary>
		/// Gets or sets the interval between paragraphs in points.
		/// </summary>
		public float Interval
		{
			// Vertical gap in points that ComposeBody adds after each placed line (not after the
			// final line or a line break on the last unit) and that Align adds when stepping down
			// lines to position targets.
			get { return _interval; }
			set { _interval = value; }
		}

		/// <summary>
		/// Gets or sets whether the body should not be cut apart whithin a page.
		/// </summary>
		public bool KeepSolid
		{
			// When true, Measure's Layout state turns a partial fit into a BreakBefore on a
			// non-fresh area, so the whole text moves to the next area instead of being split.
			get { return _keepSolid; }
			set { _keepSolid = value; }
		}

		/// <summary>
		/// Gets the last number of the line.
		/// </summary>
		public int LastLineNumber
		{
			// Set at the end of Measure only when LineNumbering is set: First plus lines laid
			// minus one. Example: First 10 and 5 lines gives 14.
			get { return _lastLineNumber; }
		}

		/// <summary>
		/// Gets or sets line numbering format.
		/// </summary>
		public TextLineNumbering LineNumbering
		{
			get { return _lineNumbering; }
			set { _lineNumbering = value; }
		}

		/// <summary>
		/// Gets the parent object of the text.
		/// </summary>
		public object Parent
		{
			get { return parent; }
		}

		/// <summary>
		/// Gets the styled-pattern of a text.
		/// </summary>
		public TextPattern Pattern
		{
			// Only ApplyPattern sets this.
			get { return _pattern; }
		}

		/// <summary>
		/// Gets or sets a style of text.
		/// </summary>
		public Style Style
		{
			get
			{
				if (_style == null)
				{
					// Cloned so that editing this instance's style never changes the shared
					// default.
					_style = _defaultStyle.Clone();
				}
				return _style;
			}
			set { _style = value; }
		}

		/// <summary>
		/// Gets the style of the text, or the default style if none is set.
		/// </summary>
		public Style StyleResolved
		{
			get
			{
				if (_style == null)
				{
					// Returns the shared default itself, not a copy, when no style was created;
					// the AddContent overloads pass this as the atom style.
					return _defaultStyle;
				}
				return _style;
			}
		}

		/// <summary>
		/// Gets or sets a set of tab-stops of a text.
		/// </summary>
		public Tabs Tabs
		{
			get
			{
				if (_tabs == null)
				{
					_tabs = new Tabs();
				}
				return _tabs;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException();
				}
				_tabs = value;
			}
		}

		internal Tabs TabsResolved
		{
			get
			{
				if (_tabs == null)
				{
					return DefaultTabs;
				}
				return _tabs;
			}
		}

		/// <summary>
		/// Adds a character to the text.
		/// </summary>
		/// <param name="ch">The character to add.</param>
		public void AddContent(char ch)
		{
			// All the AddContent, AddDateTime, AddLeader, AddMergeCode and AddPageNumber overloads
			// funnel into their widest form; the style is taken at call time and stored by
			// reference in the atom, so later replacing Style does not restyle atoms already
			// added.
			AddContent(ch, StyleResolved, null);
		}

		/// <summary>
		/// Adds a character to the text.
		/// </summary>
		/// <param name="ch">The character to add.</param>
		/// <param name="style">The style of the character.</param>
		public void AddContent(char ch, Style style)
		{
			AddContent(ch, style, null);
		}

		/// <summary>
		/// Adds a character to the text.
		/// </summary>
		/// <param name="ch">The character to add.</param>
		/// <param name="hyperlink">The hyperlink.</param>
		public void AddContent(char ch, Hyperlink hyperlink)
		{
			AddContent(ch, StyleResolved, hyperlink);
		}

		/// <summary>
		/// Adds a character to the text.
		/// </summary>
		/// <param name="ch">The character to add.</param>
		/// <param name="style">The style of the character.</param>
		/// <param name="hyperlink">The hyperlink</param>
		public void AddContent(char ch, Style style, Hyperlink hyperlink)
		{
			// A null style falls back to the resolved text style rather than failing.
			if (style == null)
			{
				style = StyleResolved;
			}

			_atoms.Add(new Atoms.Char(ch, style, hyperlink));
		}

		/// <summary>
		/// Adds text to the text.
		/// </summary>
		/// <param name="text">The text to add.</param>
		public void AddContent(char[] text)
		{
			// Converted to a string so character arrays get the same line-ending handling as
			// strings.
			AddContent(new string(text), StyleResolved, null);
		}

		/// <summary>
		/// Adds text to the text.
		/// </summary>
		/// <param name="text">The text to add.</param>
		/// <param name="style">The style of the text.</param>
		public void AddContent(char[] text, Style style)
		{
			AddContent(new string(text), style, null);
		}

		/// <summary>
		/// Adds text to the text.
		/// </summary>
		/// <param name="text">The text to add.</param>
		/// <param name="hyperlink">The hyperlink</param>
		public void AddContent(char[] text, Hyperlink hyperlink)
		{
			AddContent(new string(text), StyleResolved, hyperlink);
		}

		/// <summary>
		/// Adds text to the text.
		/// </summary>
		/// <param name="text">The text to add.</param>
		/// <param name="style">The style of the text.</param>
		/// <param name="hyperlink">The hyperlink</param>
		public void AddContent(char[] text, Style style, Hyperlink hyperlink)
		{
			AddContent(new string(text), style, hyperlink);
		}

		/// <summary>
		/// Adds text to the text.
		/// </summary>
		/// <param name="text">The text to add.</param>
		public void AddContent(string text)
		{
			AddContent(text, StyleResolved, null);
		}

		/// <summary>
		/// Adds text to the text.
		/// </summary>
		/// <param name="text">The text to add.</param>
		/// <param name="style">The style of the text.</param>
		public void AddContent(string text, Style style)
		{
			AddContent(text, style, null);
		}

		/// <summary>
		/// Adds text to the text.
		/// </summary>
		/// <param name="text">The text to add.</param>
		/// <param name="hyperlink">The hyperlink.</param>
		public void AddContent(string text, Hyperlink hyperlink)
		{
			AddContent(text, StyleResolved, hyperlink);
		}

		/// <summary>
		/// Adds text to the text.
		/// </summary>
		/// <param name="text">The text to add.</param>
		/// <param name="style">The style of the text.</param>
		/// <param name="hyperlink">The hyperlink.</param>
		public void AddContent(string text, Style style, Hyperlink hyperlink)
		{
			// Empty strings are allowed and add no atoms.
			if (text == null)
			{
				throw new ArgumentNullException("text");
			}
			if (style == null)
			{
				style = StyleResolved;
			}

			// Collapses CRLF to a single carriage return, so one line break yields one EOL
			// separator in ComposeUnits, which treats both '\r' and '\n' as line ends. Example:
			// "a\r\nb" becomes 'a', '\r', 'b'.
			text = text.Replace("\r\n", "\r");

			char[] chars = Utilities.GetUnicodeSafeCharArray (text);

			// One Char atom per character; ComposeUnits later merges consecutive characters into
			// words.
			foreach (char ch in chars)
			{
				_atoms.Add(new Atoms.Char(ch, style, hyperlink));
			}
		}

		/// <summary>
		/// Adds an image to the text.
		/// </summary>
		/// <param name="image">The image to add.</param>
		public void AddContent(Graphics.Image image)
		{
			AddContent(image, null, null, ImageAlignment.Bottom, null);
		}

		/// <summary>
		/// Adds an image to the text.
		/// </summary>
		/// <param name="image">The image to add.</param>
		/// <param name="size">The size of the image.</param>
		public void AddContent(Graphics.Image image, Size size)
		{
			AddContent(image, size, null, ImageAlignment.Bottom, null);
		}

		/// <summary>
		/// Adds an image to the text.
		/// </summary>
		/// <param name="image">The image to add.</param>
		/// <param name="indents">The indentation of the image.</param>
		public void AddContent(Graphics.Image image, Infragistics.Documents.Reports.Report.Indents indents)
		{
			AddContent(image, null, indents, ImageAlignment.Bottom, null);
		}

		/// <summary>
		/// Adds an image to the text.
		/// </summary>
		/// <param name="image">The image to add.</param>
		/// <param name="alignment">The alignment of the image.</param>
		public void AddContent(Graphics.Image image, ImageAlignment alignment)
		{
			AddContent(image, null, null, alignment, null);
		}

		/// <summary>
		/// Adds an image to the text.
		/// </summary>
		/// <param name="image">The image to add.</param>
		/// <param name="indents">The indentation of the image.</param>
		/// <param name="alignment">The alignment of the image.</param>
		public void AddContent(Graphics.Image image, Infragistics.Documents.Reports.Report.Indents indents, ImageAlignment alignment)
		{
			AddContent(image, null, indents, alignment, null);
		}

		/// <summary>
		/// Adds an image to the text.
		/// </summary>
		/// <param name="image">The image to add.</param>
		/// <param name="size">The size of the image.</param>
		/// <param name="alignment">The alignment of the image.</param>
		public void AddContent(Graphics.Image image, Size size, ImageAlignment alignment)
		{
			AddContent(image, size, null, alignment, null);
		}

		/// <summary>
		/// Adds an image to the text.
		/// </summary>
		/// <param name="image">The image to add.</param>
		/// <param name="size">The size of the image.</param>
		/// <param name="indents">The indentation of the image.</param>
		/// <param name="alignment">The alignment of the image.</param>
		public void AddContent(Graphics.Image image, Size size, Infragistics.Documents.Reports.Report.Indents indents, ImageAlignment alignment)
		{
			AddContent(image, size, indents, alignment, null);
		}

		/// <summary>
		/// Adds an image to the text.
		/// </summary>
		/// <param name="image">The image to add.</param>
		/// <param name="size">The size of the image.</param>
		/// <param name="alignment">The alignment of the image.</param>
		/// <param name="hyperlink">The hyperlink</param>
		public void AddContent(Graphics.Image image, Size size, ImageAlignment alignment, Hyperlink hyperlink)
		{
			AddContent(image, size, null, alignment, hyperlink);
		}

		/// <summary>
		/// Adds an image to the text.
		/// </summary>
		/// <param name="image">The image to add.</param>
		/// <param name="size">The size of the image.</param>
		/// <param name="indents">The indentation of the image.</param>
		/// <param name="alignment">The alignment of the image.</param>
		/// <param name="hyperlink">The hyperlink</param>
		public void AddContent(Graphics.Image image, Size size, Infragistics.Documents.Reports.Report.Indents indents, ImageAlignment alignment, Hyperlink hyperlink)
		{
			// The full image overload is where every image overload ends up, so its defaults apply
			// to all of them.
			if (image == null)
			{
				throw new ArgumentNullException("image");
			}
			// With no size given, the image's pixel dimensions are converted to points to size it.
			if (size == null)
			{
				size = new Size(Converter.PixelsToPoints(image.Width),Converter.PixelsToPoints(image.Height));
			}
			// Each image gets its own Indents object when none is given.
			if (indents == null)
			{
				indents = new Infragistics.Documents.Reports.Report.Indents();
			}

			// Left or Right alignment makes ComposeUnits turn this atom into a floating frame; any
			// other alignment keeps it inline, where AdjustLine places it vertically within its
			// line.
			_atoms.Add(new Atoms.Image(image,size,indents,alignment,hyperlink));
		}

		/// <summary>
		/// Adds a dynamic date and time to the text.
		/// </summary>
		/// <param name="format">The format of the date and time string.</param>
		public void AddDateTime(string format)
		{
			AddDateTime(format, StyleResolved, null);
		}

		/// <summary>
		/// Adds a dynamic date and time to the text.
		/// </summary>
		/// <param name="format">The format of the date and time string.</param>
		/// <param name="style">The style of the date and time string.</param>
		public void AddDateTime(string format, Style style)
		{
			AddDateTime(format, style, null);
		}

		/// <summary>
		/// Adds a dynamic date and time to the text.
		/// </summary>
		/// <param name="format">The format of the date and time string.</param>
		/// <param name="hyperlink">The hyperlink</param>
		public void AddDateTime(string format, Hyperlink hyperlink)
		{
			AddDateTime(format, StyleResolved, hyperlink);
		}

		/// <summary>
		/// Adds a dynamic date and time to the text.
		/// </summary>
		/// <param name="format">The format of the date and time string.</param>
		/// <param name="style">The style of the date and time string.</param>
		/// <param name="hyperlink">The hyperlink</param>
		public void AddDateTime(string format, Style style, Hyperlink hyperlink)
		{
			if (style == null)
			{
				style = StyleResolved;
			}

			// Only the format is stored; ComposeUnits formats System.DateTime.Now when units are
			// built, so the stamp shows layout time.
			_atoms.Add(new Atoms.DateTime(format, style, hyperlink));
		}

		/// <summary>
		/// Adds a leader to the text.
		/// </summary>
		/// <param name="format">The format of the leader.</param>
		public void AddLeader(LeaderFormat format)
		{
			AddLeader(format, StyleResolved, null);
		}

		/// <summary>
		/// Adds a leader to the text.
		/// </summary>
		/// <param name="format">The format of the leader.</param>
		/// <param name="style">The style of the leader.</param>
		public void AddLeader(LeaderFormat format, Style style)
		{
			AddLeader(format, style, null);
		}

		/// <summary>
		/// Adds a leader to the text.
		/// </summary>
		/// <param name="format">The format of the leader.</param>
		/// <param name="hyperlink">The hyperlink</param>
		public void AddLeader(LeaderFormat format, Hyperlink hyperlink)
		{
			AddLeader(format, StyleResolved, hyperlink);
		}

		/// <summary>
		/// Adds a leader to the text.
		/// </summary>
		/// <param name="format">The format of the leader.</param>
		/// <param name="style">The style of the leader.</param>
		/// <param name="hyperlink">The hyperlink</param>
		public void AddLeader(LeaderFormat format, Style style, Hyperlink hyperlink)
		{
			if (style == null)
			{
				style = StyleResolved;
			}

			// The leader is expanded in ComposeBody to fill the rest of its line.
			_atoms.Add(new Atoms.Leader(format, style, hyperlink));
		}

		/// <summary>
		/// Adds a line break to the text.
		/// </summary>
		public void AddLineBreak()
		{
			// Added directly as a '\r' Char so it becomes one EOL separator; it bypasses the
			// string path because there is no CRLF to collapse.
			_atoms.Add(new Atoms.Char('\r',StyleResolved, null));
		}

		/// <summary>
		/// Adds a placeholder for mail merge to the text.
		/// </summary>
		/// <param name="name">The name of the placeholder.</param>
		public void AddMergeCode(string name)
		{
			AddMergeCode(name, StyleResolved, null);
		}

		/// <summary>
		/// Adds a placeholder for mail merge to the text.
		/// </summary>
		/// <param name="name">The name of the placeholder.</param>
		/// <param name="style">The style of the placeholder.</param>
		public void AddMergeCode(string name, Style style)
		{
			AddMergeCode(name, style, null);
		}

		/// <summary>
		/// Adds a placeholder for mail merge to the text.
		/// </summary>
		/// <param name="name">The name of the placeholder.</param>
		/// <param name="hyperlink">The hyperlink</param>
		public void AddMergeCode(string name, Hyperlink hyperlink)
		{
			AddMergeCode(name, StyleResolved, hyperlink);
		}

		/// <summary>
		/// Adds a placeholder for mail merge to the text.
		/// </summary>
		/// <param name="name">The name of the placeholder.</param>
		/// <param name="style">The style of the placeholder.</param>
		/// <param name="hyperlink">The hyperlink</param>
		public void AddMergeCode(string name, Style style, Hyperlink hyperlink)
		{
			if (name == null)
			{
				throw new ArgumentNullException("name");
			}
			if (style == null)
			{
				style = StyleResolved;
			}

			// Resolved in ComposeUnits through Report.Callback; with no callback, or a null
			// result, the code contributes no characters.
			_atoms.Add(new MergeCode(name, style, hyperlink));
		}

		/// <summary>
		/// Adds dynamic page number to the text.
		/// </summary>
		/// <param name="format">The format of the page number format.</param>
		public void AddPageNumber(PageNumberFormat format)
		{
			AddPageNumber(format, StyleResolved, null);
		}

		/// <summary>
		/// Adds dynamic page number to the text.
		/// </summary>
		/// <param name="format">The format of the page number format.</param>
		/// <param name="style">The style of the page number format.</param>
		public void AddPageNumber(PageNumberFormat format, Style style)
		{
			AddPageNumber(format, style, null);
		}

		/// <summary>
		/// Adds dynamic page number to the text.
		/// </summary>
		/// <param name="format">The format of the page number format.</param>
		/// <param name="hyperlink">The hyperlink</param>
		public void AddPageNumber(PageNumberFormat format, Hyperlink hyperlink)
		{
			AddPageNumber(format, StyleResolved, hyperlink);
		}

		/// <summary>
		/// Adds dynamic page number to the text.
		/// </summary>
		/// <param name="format">The format of the page number format.</param>
		/// <param name="style">The style of the page number format.</param>
		/// <param name="hyperlink">The hyperlink</param>
		public void AddPageNumber(PageNumberFormat format, Style style, Hyperlink hyperlink)
		{
			if (style == null)
			{
				style = StyleResolved;
			}

			// Formatted from the page of the composition being measured when ComposeUnits runs.
			_atoms.Add(new PageNumber(format, style, hyperlink));
		}

		/// <summary>
		/// Adds HTML-formatted text to the text.
		/// </summary>
		/// <param name="text">HTML-formatted text to add.</param>
		public void AddRichContent(char[] text)
		{
			AddRichContent(new string(text), false);
		}

		/// <summary>
		/// Adds HTML-formatted text to the text.
		/// </summary>
		/// <param name="text">HTML-formatted text to add.</param>
		public void AddRichContent(string text)
		{
			AddRichContent(text, false);
		}

		/// <summary>
		/// Adds HTML-formatted text to the text.
		/// </summary>
		/// <param name="text">HTML-formatted text to add.</param>
		/// <param name="normalize">Indicates whether the text should be normalized according to HTML rules.</param>
		public void AddRichContent(char[] text, bool normalize)
		{
			AddRichContent(new string(text), normalize);
		}

		/// <summary>
		/// Adds HTML-formatted text to the text.
		/// </summary>
		/// <param name="text">HTML-formatted text to add.</param>
		/// <param name="normalize">Indicates whether the text should be normalized according to HTML rules.</param>
		public void AddRichContent(string text, bool normalize)
		{
			// Null is refused here; the actual parsing and atom creation are done by the shared
			// reader.
			if (text == null)
			{
				throw new ArgumentNullException("text");
			}
			_htmlReader.Read(this, text, normalize);
		}

		/// <summary>
		/// Adds a target to the text.
		/// </summary>
		/// <param name="name">The name of the target.</param>
		public void AddTarget(string name)
		{
			AddTarget(name, null);
		}

		/// <summary>
		/// Adds a target to the text.
		/// </summary>
		/// <param name="name">The name of the target.</param>
		/// <param name="caption">The caption of the target.</param>
		public void AddTarget(string name, string caption)
		{
			if (name == null)
			{
				throw new ArgumentNullException("name");
			}

			// One ReportTarget is both stored in the atom and registered with the report by name;
			// ComposeUnits wraps its Destination in a Blocks.Target unit whose Destination Align
			// later fills with page and Y.
			ReportTarget target = new ReportTarget(name, caption);
			_atoms.Add(new Atoms.Target(target));
			_report.AddTarget(name, target);
		}

		/// <summary>
		/// Applies a preconstructed text-pattern to a text.
		/// </summary>
		/// <param name="pattern">The pattern to apply.</param>
		public void ApplyPattern(TextPattern pattern)
		{
			// The pattern is stored even when null; only a non-null pattern is applied to this
			// text.
			_pattern = pattern;
			if (_pattern != null)
			{
				_pattern.Apply(this);
			}
		}

		/// <summary>
		/// Clears the text.
		/// </summary>
		public void Clear()
		{
			// Layout state is reset only when a previous measurement has finished (End); a text in
			// the middle of being split keeps its markers.
			_atoms.Clear();

			if (_state == MeasureState.End)
			{
				Reset();
			}
		}

		/// <summary>
		/// Initializes the text with its parent object.
		/// </summary>
		/// <param name="parent">The parent.</param>
		public void InitializeParent(object parent)
		{
			if (parent == null)
			{
				throw new ArgumentNullException("parent");
			}
			this.parent = parent;
		}

		#region IText Members

		/// <summary>
		/// Returns the destination.
		/// </summary>
		/// <returns>The created destination.</returns>
		public Infragistics.Documents.Reports.Report.Projection.Destination GetDestination()
		{
			// Uses the same position formula as Align uses for targets: page of the first body, X
			// zero, Y equal to the body's client origin in view coordinates plus the scene top.
			return new Infragistics.Documents.Reports.Report.Projection.Destination(_firstBody.Page, 0, _firstBody.ClientToView(0,0).Y + _firstBody.Scene.Top);
		}

		#endregion

		/// <summary>
		/// Returns two widths, each with horizontal margins added and rounded up: the first is the
		/// widest single unit (what cannot be narrowed without splitting), the second the widest
		/// line in total. Only Auto width measures content. Example with Auto: units 30, 5 (space),
		/// 40, EOL, 20 give line totals 75 and 20 and a widest unit 40, so with margins 10 the
		/// result is (50, 85).
		/// </summary>
		public override Bounds GetBounds(Composition composition, Graphics.IGraphics graphics)
		{
			float width = 0;
			float measure = 0;

			// Only horizontal margins count here; paddings and half border widths are added solely
			// in the Auto case.
			float margin = (_margins == null) ? 0 : _margins.Left + _margins.Right;

			switch (_width.Type)
			{
				case WidthType.Fixed :
					width = ((FixedWidth)_width).Value;
					measure = width;
					break;
				case WidthType.Relative :
					RelativeWidth rw = (RelativeWidth)_width;
					// Percentage of the scene width minus margins. Example: scene 500, margins 20,
					// value 50 gives 240.
					measure = composition.Scene.Width - margin;
					measure *= rw.Value / 100;
					if (rw.Constraint != null)
					{
						width = rw.Constraint.Apply(width);
						measure = rw.Constraint.Apply(measure);
					}
					break;
				case WidthType.Max :
					measure = composition.Scene.Width - margin;
					break;
				case WidthType.Auto :
					// Units built here are cached in _units, so Measure's Start state reuses them
					// instead of composing again.
					if (_units == null)
					{
						_units = ComposeUnits(this, composition, graphics);
					}

					float unitLineWidth	= 0;
					float unitLineTotal	= 0;
					foreach (Unit unit in _units)
					{
						// An EOL separator closes a logical line; all other units, including
						// spaces and tabs, count toward the line total and toward the widest
						// single unit.
						if (unit.Type == UnitType.Separator && ((ISeparator)unit).Type == SeparatorType.EOL)
						{
							if (width < unitLineWidth) width = unitLineWidth;
							if (measure < unitLineTotal) measure = unitLineTotal;

							unitLineWidth = 0;
							unitLineTotal = 0;
						}
						else
						{
							float unitWidth = unit.Width;
							if (unitLineWidth < unitWidth) unitLineWidth = unitWidth;
							unitLineTotal += unitWidth;
						}
					}

					// Closes the last line, which has no trailing EOL.
					if (width < unitLineWidth) width = unitLineWidth;
					if (measure < unitLineTotal) measure = unitLineTotal;

					// Paddings and half of each border pen width are counted only here, so they
					// cap the preferred width below.
					if (_paddings != null)
					{
						margin += _paddings.Left + _paddings.Right;
					}
					if (BordersResolved.HasLeft)
					{
						if (BordersResolved.Left.Pen != null) margin += BordersResolved.Left.Pen.Width / 2;
					}
					if (BordersResolved.HasRight)
					{
						if (BordersResolved.Right.Pen != null) margin += BordersResolved.Right.Pen.Width / 2;
					}
					
					// The preferred width never exceeds the scene width minus all horizontal
					// extras.
					if (measure > composition.Scene.Width - margin)
					{
						measure = composition.Scene.Width - margin;
					}
					break;
			}

			// Rounded up so a width computed from fractional glyph widths never truncates the
			// content.
			return new Bounds((float)Math.Ceiling(width + margin), (float)Math.Ceiling(measure + margin));
		}

		/// <inheritdoc/>
		public override MeasureResult Measure(Composition composition, Graphics.IGraphics graphics, MeasureMode mode)
		{
			// Created in the Create state and filled by either the Layout state or the flush code
			// after the switch.
			TextComposition body = null;

			float width = 0;
			// Width of the body excluding margins; Auto asks GetBounds and fits the result to the
			// scene width before margins are removed.
			switch (_width.Type)
			{
				case WidthType.Fixed :
					width = ((FixedWidth)_width).Value;
					break;
				case WidthType.Relative :
					RelativeWidth rw = (RelativeWidth)_width;
					width = composition.Scene.Width;
					if (_margins != null)
					{
						width -= _margins.Left + _margins.Right;
					}
					width *= rw.Value / 100;
					if (rw.Constraint != null)
					{
						width = rw.Constraint.Apply(width);
					}
					break;
				case WidthType.Max :
					width = composition.Scene.Width;
					if (_margins != null)
					{
						width -= _margins.Left + _margins.Right;
					}
					break;
				case WidthType.Auto :
					width = GetBounds(composition,graphics).Fit(composition.Scene.Width);
					if (_margins != null)
					{
						width -= _margins.Left + _margins.Right;
					}
					break;
			}
			// Negative widths, possible when margins exceed the scene, clamp to zero.
			if (width < 0)
			{
				width = 0;
			}

			// Auto height in MasterFlush mode keeps this maximum instead of the residual height,
			// so the text is never limited by the remaining space.
			float height = Area.MaxHeight;
			switch (_height.Type)
			{
				case HeightType.Fixed :
					height = ((FixedHeight)_height).Value;
					break;
				case HeightType.Relative :
					RelativeHeight rh = (RelativeHeight)_height;
					// Percentage of the residual height less vertical margins, optionally
					// constrained, mirroring the Relative width case.
					height = composition.ResidualHeight;
					if (_margins != null)
					{
						height -= _margins.Top + _margins.Bottom;
					}
					height *= rh.Value / 100;
					if (rh.Constraint != null)
					{
						height = rh.Constraint.Apply(height);
					}
					break;
				case HeightType.Max :
					height = composition.ResidualHeight;
					if (_margins != null)
					{
						height -= _margins.Top + _margins.Bottom;
					}
					break;
				case HeightType.Auto :
					if (mode != MeasureMode.MasterFlush)
					{
						height = composition.ResidualHeight;
						if (_margins != null)
						{
							height -= _margins.Top + _margins.Bottom;
						}
					}
					break;
			}
			// Negative heights, from margins larger than the residual height, clamp to zero.
			if (height < 0)
			{
				height = 0;
			}

			// Loops through states until one returns or the state becomes End; each pass through
			// Create produces exactly one body.
			while (true)
			{
				switch (_state)
				{
					case MeasureState.End:
						goto exit;

					case MeasureState.Start:
						// A normal start, not one following a break this text asked for.
						_freshBreak = false;
						switch (mode)
						{
							case MeasureMode.Normal:
								_state = MeasureState.CheckOffset;
								break;
							case MeasureMode.Flush:
								// Flush with no residual height ends without placing anything.
								if (composition.ResidualHeight > 0)
								{
									_state = MeasureState.Create;
								}
								else
								{
									_state = MeasureState.End;
								}
								break;
							case MeasureMode.MasterFlush:
								_state = MeasureState.Create;
								break;
						}

						if(_state == MeasureState.End)
							continue;

						// Units may already exist from GetBounds or from an earlier call that
						// broke mid-text.
						if (_units != null)
							continue;

						_units = ComposeUnits(this, composition, graphics);

						continue;

					// Entered on the call after this text returned a break. _freshBreak tells
					// Layout the area is already new, so a BreakBefore there is answered by
					// flushing content rather than breaking again, which would repeat endlessly.
					case MeasureState.FreshBreak:
						_freshBreak = true;
						switch (mode)
						{
							case MeasureMode.Normal:
								_state = MeasureState.CheckOffset;
								break;
							case MeasureMode.Flush:
								if (composition.ResidualHeight > 0)
								{
									_state = MeasureState.Create;
								}
								else
								{
									_state = MeasureState.End;
								}
								break;
							case MeasureMode.MasterFlush:
								_state = MeasureState.Create;
								break;
						}

						continue;

					case MeasureState.CheckOffset:
						// Vertical margins plus any non-Auto height must fit the residual height.
						// Example: residual 30, margins 5 and 5, fixed height 40 gives 50 > 30, so
						// the text asks to start in the next area.
						float offset = (_margins == null) ? 0 : _margins.Top + _margins.Bottom;
						if (_height.Type != HeightType.Auto)
							offset += height;

						if (composition.ResidualHeight < offset)
						{
							_state = MeasureState.FreshBreak;
							return MeasureResult.BreakBefore;
						}

						_state = MeasureState.Create;
						continue;

					case MeasureState.Create:
						// A new body per call, parented to the composition and placed at its scene
						// origin before offsets are applied.
						body = new TextComposition(this);

						body.Parent = composition;

						body.Left = composition.Scene.Left;
						body.Top = composition.Scene.Top;
						body.Width = width;
						body.Height = height;

						body.Margins = _margins;
						body.Borders = BordersResolved;
						body.Paddings = _paddings;
						body.Background = _background;

						// Overwritten after composing; this value is from the marker before any
						// lines are added.
						body.FirstLineIndex = _marker.LineIndex;

						// Without a panel the body stacks below content already placed
						// (ActiveHeight) plus the top margin; inside a panel it uses the panel's
						// attached Left, Top and Angle, each defaulting to zero.
						if (_panel == null)
						{
							if (_margins != null)
							{
								body.Left += _margins.Left;
								body.Top += composition.ActiveHeight + _margins.Top;
							}
							else
							{
								body.Top += composition.ActiveHeight;
							}
						}
						else
						{
							PropertyCollection properties = _panel.AttachedProperties[this];

							body.Left += properties.GetValue("Left",0f);
							body.Top += properties.GetValue("Top",0f);

							body.RotationAngle = properties.GetValue("Angle",0f);
						}
						body.ResetScene();

						// Only Normal mode with Auto height goes through Layout, which may break;
						// every other combination takes the Flush path, which composes without
						// checking the height.
						if (mode == MeasureMode.Normal && _height.Type == HeightType.Auto)
						{
							_state = MeasureState.Layout;
							continue;
						}

						_state = MeasureState.Flush;
						continue;

					case MeasureState.Layout:
						bool contentBreak = false;

						// A working copy so that _marker stays untouched when this call returns
						// BreakBefore and the layout is retried.
						Marker temp = new Marker(_marker.UnitIndex,_marker.LineIndex);

						// With KeepSolid, a partial fit is only accepted on a fresh area;
						// otherwise the whole text is pushed to the next area.
						if (_keepSolid)
						{
							MeasureResult result = ComposeBody(body, graphics, _units,_frames, IndentsResolved, TabsResolved, _interval, temp, false);
							if (result == MeasureResult.BreakBefore)
							{
								_state = MeasureState.FreshBreak;
								return MeasureResult.BreakBefore;
							}
							else
								if (result == MeasureResult.ContentBreak)
								{
									if (!_freshBreak)
									{
										_state = MeasureState.FreshBreak;
										return MeasureResult.BreakBefore;
									}
									contentBreak = true;
								}
						}
						else
						{
							MeasureResult result = ComposeBody(body, graphics, _units, _frames, IndentsResolved, TabsResolved, _interval, temp, false);
							if (result != MeasureResult.Ok)
							{
								// Already on a fresh area and still nothing fits: discard the
								// partial lines and recompose with flush, which ignores the
								// residual height, so content is placed instead of breaking again.
								if (_freshBreak && result == MeasureResult.BreakBefore)
								{
									body.Lines.Clear();
									ComposeBody(body, graphics, _units,_frames, IndentsResolved, TabsResolved, _interval, temp, true);
								}
								else
								{
									if (result == MeasureResult.BreakBefore)
									{
										_state = MeasureState.FreshBreak;
										return MeasureResult.BreakBefore;
									}
									contentBreak = true;
								}
							}
						}

						// The body is added and measured before ContentBreak is returned, so the
						// lines that fit stay on this area.
						composition.Content.Add(body);
						if (_firstBody == null)
						{
							_firstBody = body;
						}

						// ComposeBody only advances UnitIndex, so the line count is added here to
						// keep the running line index.
						body.FirstLineIndex = temp.LineIndex;
						temp.LineIndex += body.Lines.Count;

						// Auto height: the body shrinks to what its lines and frames used.
						if (body.ResidualHeight > 0)
						{
							body.Height -= body.ResidualHeight;
						}

						body.ResetScene();

						// unitStart is true only for the body that begins at the first unit, so
						// the first-line indent applies once; unitEnd tells Justify that the last
						// line of the text must not be stretched.
						bool unitStart = (_marker.UnitIndex == 0);
						bool unitEnd = (temp.UnitIndex == _units.Count);
                        Align(body, IndentsResolved, _interval, AlignmentResolved, unitStart, unitEnd);

						// Panel children are positioned absolutely, so only stacked bodies push
						// the parent's active height down.
						if (_panel == null)
						{
							composition.ActiveHeight += body.Height;
							if (_margins != null)
							{
								composition.ActiveHeight += _margins.Top + _margins.Bottom;
							}
						}

						if (_report.FileBuffer != null)
						{
							body.Attach(_report.FileBuffer);
						}
						
						// The resume point is committed only after the body has been added.
						_marker = temp;
						if (contentBreak)
						{
							_state = MeasureState.FreshBreak;
							return MeasureResult.ContentBreak;
						}

						_state = MeasureState.End;
						continue;

					// Breaks out of the switch into the unconditional flush code below.
					case MeasureState.Flush:
						break;

					default:
						continue;
				}
				
				// Flush path: composes with flush set, which ignores residual height for lines and
				// frames, so every remaining unit is placed in this body.
				Marker temp2 = new Marker(_marker.UnitIndex,_marker.LineIndex);

				ComposeBody(body, graphics, _units, _frames, IndentsResolved, TabsResolved, _interval, temp2, true);

				composition.Content.Add(body);
				if (_firstBody == null)
				{
					_firstBody = body;
				}

				body.FirstLineIndex = temp2.LineIndex;
				temp2.LineIndex += body.Lines.Count;

				// Unlike Layout, only an Auto height is shrunk; fixed and relative heights keep
				// their full size.
				if (_height.Type == HeightType.Auto && body.ResidualHeight > 0)
				{
					body.Height -= body.ResidualHeight;
				}

				body.ResetScene();

				bool unitStart2 = (_marker.UnitIndex == 0);
				bool unitEnd2 = (temp2.UnitIndex == _units.Count);
                Align(body, IndentsResolved, _interval, AlignmentResolved, unitStart2, unitEnd2);

				if (_panel == null)
				{
					composition.ActiveHeight += body.Height;
					if (_margins != null)
					{
						composition.ActiveHeight += _margins.Top + _margins.Bottom;
					}
				}

				_marker = temp2;

				if (_report.FileBuffer != null)
				{
					body.Attach(_report.FileBuffer);
				}
				
				// The next loop pass sees End and leaves.
				_state = MeasureState.End;
			}

		exit:

			if (_lineNumbering != null)
			{
				// Line numbers are derived from the total lines laid; LastLineNumber is the first
				// number plus the line count minus one.
				_firstLineNumber = _lineNumbering.First;
				_lastLineNumber = _firstLineNumber + _marker.LineIndex - 1;
			}

			// Dropping the units makes the next layout rebuild them, so page numbers, dates and
			// merge codes are re-evaluated.
			_units = null;

			// Also returned when Measure is called again after reaching End, without placing
			// anything.
			return MeasureResult.Ok;
		}

		/// <inheritdoc/>
		public override void Process(Visitor visitor)
		{
			visitor.Process(this);
			visitor.Exit(this);
		}

		/// <inheritdoc/>
		public override void Reset()
		{
			// Clears the cached units, pending frames, first body and resume marker, then lets the
			// base class reset its own state.
			_units = null;
			_frames.Clear();
			_firstBody = null;
			_marker.Reset();
			base.Reset();
		}

		/// <inheritdoc/>
		public override ElementType Type
		{
			get
			{
				return ElementType.Text;
			}
		}

		#region Support

		/// <summary>
		/// Resume position kept between Measure calls: UnitIndex is where the next body starts in
		/// _units, LineIndex the number of lines already laid.
		/// </summary>
		private class Marker
		{
			private int _unitIndex;
			private int _lineIndex;
			
			public Marker()
			{
			}

			public Marker(int unitIndex, int lineIndex)
			{
				_unitIndex = unitIndex;
				_lineIndex = lineIndex;
			}

			public int LineIndex
			{
				get { return _lineIndex; }
				set { _lineIndex = value; }
			}

			public int UnitIndex
			{
				get { return _unitIndex; }
				set { _unitIndex = value; }
			}

			public void Reset()
			{
				_unitIndex = 0;
				_lineIndex = 0;
			}
		}

		/// <summary>
		/// Fits the inline images collected for a line into its vertical metrics. The tallest image
		/// sets a target height; Middle and Bottom images may push the baseline down, then line
		/// ascent and height grow to hold both images and text descent, and each image gets a top
		/// offset by its alignment. Example: text ascent 10, height 14, one Bottom image 30 high:
		/// baseline 30, line ascent 30, height 34, image offset 0.
		/// </summary>
		private static void AdjustLine(Line line, ImageCollection images)
		{
			// Lines without inline images keep their text metrics.
			if (images.Count == 0)
			{
				return;
			}

			float ascent = 0;
			float baseLine = 0;

			foreach (Blocks.Image image in images)
			{
				if (ascent < image.Height)
				{
					ascent = image.Height;
				}
			}

			// Text taller than every image keeps its own baseline, and the images are only offset
			// inside it.
			if (ascent < line.Ascent)
			{
				ascent = line.Ascent;
				baseLine = line.Ascent;
			}
			else
			{
				foreach (Blocks.Image image in images)
				{
					float otherBaseLine = 0;
					switch (image.Alignment)
					{
						case ImageAlignment.Middle :
							// A Middle image centers the baseline between the image height and the
							// text ascent; a Top image adds no baseline demand.
							otherBaseLine = (ascent + line.Ascent) / 2;
							break;
						case ImageAlignment.Bottom :
							otherBaseLine = ascent;
							break;
					}

					if (baseLine < otherBaseLine)
					{
						baseLine = otherBaseLine;
					}
				}
			}

			// Descent is taken before ascent changes so text below the baseline keeps its space.
			float descent = line.Height - line.Ascent;

			if (line.Ascent < baseLine)
			{
				line.Ascent = baseLine;
			}

			if (line.Height < ascent)
			{
				line.Height = ascent;
			}

			// Ensures the grown ascent plus the original descent still fit in the line height.
			if (line.Ascent + descent > line.Height)
			{
				line.Height = line.Ascent + descent;
			}

			foreach (Blocks.Image image in images)
			{
				switch (image.Alignment)
				{
					case ImageAlignment.Top :
						image.Ascent = 0;
						break;
					case ImageAlignment.Middle :
						image.Ascent = (ascent - image.Height) / 2;
						break;
					case ImageAlignment.Bottom :
						image.Ascent = ascent - image.Height;
						break;
				}

				// Negative offsets, from an image shorter than... offsets below zero clamp to the
				// line top.
				if (image.Ascent < 0)
				{
					image.Ascent = 0;
				}
			}

			// Cleared because callers reuse the same collection for the next line.
			images.Clear();
		}

		/// <summary>
		/// Positions the lines of a finished body horizontally and vertically. Horizontal alignment
		/// sets each line's indent, Justify spreads spare width as ExtraWidth over units, then
		/// frame indents are added and targets receive their page and absolute Y; vertical
		/// alignment shifts the body by its unused height. The first flag gets the first-line
		/// indent, the last flag keeps the final line of the text unstretched.
		/// </summary>
		private static void Align(TextComposition body, Indents indents, float interval, TextAlignment alignment, bool first, bool last)
		{
			// A body that starts with a drop-cap frame gets no first-line indent, since the frame
			// already occupies that space.
			if (body.Frames.Count > 0 && ((IFrame)body.Frames[0]).Type == FrameType.Char)
			{
				first = false;
			}

			// Cleared first so aligning the same body again does not add justification space
			// twice.
			foreach (Line line in body.Lines)
			{
				foreach (Unit unit in line.Units)
				{
					unit.ExtraWidth = 0;
				}
			}

			// Width available to text between the paragraph indents; frame widths are already
			// inside each line's ActiveWidth.
			float width = body.Scene.Width - indents.Left - indents.Right;
			switch (alignment.Horizontal)
			{
				case Infragistics.Documents.Reports.Report.Alignment.Left :
					foreach (Line line in body.Lines)
					{
						line.Indent = indents.Left;
						if (first)
						{
							line.Indent += indents.First;
							first = false;
						}
					}
					break;
				case Infragistics.Documents.Reports.Report.Alignment.Center :
					foreach (Line line in body.Lines)
					{
						// Example: width 200, active width 120, left indent 10 gives indent 50.
						line.Indent = (width - line.ActiveWidth) / 2 + indents.Left;
						if (first)
						{
							line.Indent += indents.First;
							first = false;
						}
					}
					break;
				case Infragistics.Documents.Reports.Report.Alignment.Right :
					foreach (Line line in body.Lines)
					{
						line.Indent = width - line.ActiveWidth + indents.Left;
						if (first)
						{
							line.Indent += indents.First;
							first = false;
						}
					}
					break;
				case Infragistics.Documents.Reports.Report.Alignment.Justify :
					// Counts down so that lastLine is zero on the final line.
					int lastLine = body.Lines.Count;
					foreach (Line line in body.Lines)
					{
						lastLine--;
						// Lines ended by an EOL separator have Wrapped set and are never
						// stretched; the final line of the whole text is also skipped when last is
						// true.
						if (!line.Wrapped)
						{
							if (!last || lastLine != 0)
							{
								UnitCollection units = line.Units;

								// After a tab, only the units after it are stretched, so
								// tab-aligned columns stay in place.
								if (line.LastTabIndex != -1)
								{
									int from = line.LastTabIndex + 1;
									int to = line.ActiveCount - 1;

									if (to - from > 0)
									{
										// Spreads the spare width over the gaps between active
										// units; the last active unit gets none. Example: width
										// 200, active width 170, four active units and no tab:
										// three units each get 10.
										float offset = (width - line.ActiveWidth) / (to - from);
										for (; from < to; from++)
										{
											Unit unit = units[from];
											unit.ExtraWidth = offset;
										}
									}
								}
								else
								{
									int to = line.ActiveCount - 1;

									if (to > 0)
									{
										float offset = (width - line.ActiveWidth) / to;
										for (int from = 0; from < to; from++)
										{
											Unit unit = units[from];
											unit.ExtraWidth = offset;
										}
									}
								}
							}
						}

						line.Indent = indents.Left;
						if (first)
						{
							line.Indent += indents.First;
							first = false;
						}
					}
					break;
			}

			// Top of the body's client area in view coordinates, the base for absolute target Y
			// values.
			float top = body.ClientToView(0,0).Y + body.Scene.Top;
			ProjectionPage page = body.Page;

			float y = 0;
			foreach (Line line in body.Lines)
			{
				// Each line is indented by the widest left frame overlapping its top edge.
				line.Indent += GetLeftIndent(body.Frames,y);

				foreach (Blocks.Target target in line.Targets)
				{
					target.Destination.Page = page;
					target.Destination.Y = top + y;
				}

				// The same stepping as ComposeBody: line height plus interval.
				y += line.Height + interval;
			}

			// Middle and Bottom move the body content down by half or all of its unused height;
			// Top leaves the offset unchanged.
			switch (alignment.Vertical)
			{
				case Infragistics.Documents.Reports.Report.Alignment.Middle :
					body.OffsetY = body.ResidualHeight / 2;
					break;
				case Infragistics.Documents.Reports.Report.Alignment.Bottom :
					body.OffsetY = body.ResidualHeight;
					break;
			}
		}

		/// <summary>
		/// Fills one body with lines from units, starting at marker.UnitIndex, and places floating
		/// frames in left and right stacks. Returns Ok when all units and pending frames are
		/// placed, ContentBreak when some lines fit but the next does not, and BreakBefore when
		/// nothing could be placed. With flush set, the residual-height checks for lines are
		/// skipped. It changes units (word splits), frames (removing placed ones) and
		/// marker.UnitIndex, which ends where the next body should resume.
		/// </summary>
		private static MeasureResult ComposeBody(TextComposition body, Graphics.IGraphics graphics, UnitCollection units, FrameCollection frames, Indents indents, Tabs tabs, float interval, Marker marker, bool flush)
		{
			// Right edge for line widths, measured from the left indent.
			float right = body.Scene.Width - indents.Left - indents.Right;

			Line line = new Line();
			ImageCollection images = new ImageCollection();
			FrameCollection ignoredFrames = new FrameCollection();

			int found = 0;
			int wordCount = 0;

			bool wordFit = true;
			// True while nothing has been placed in this body; any placed line or frame clears it,
			// turning later failures into ContentBreak instead of BreakBefore.
			bool contentBreak = true;

			// The first-line indent counts only at the very start of the text; when resuming,
			// wordFit is false so frames met mid-stream are deferred.
			if (marker.UnitIndex == 0)
			{
				line.Width += indents.First;
			}
			else
			{
				wordFit = false;
			}
			line.ActiveWidth = line.Width;

			//Check leading frame(s)
			float topY = 0;
			// topY and bottomY track the bottom of the left and right frame stacks.
			float bottomY = 0;

			if (frames.Count > 0)
			{
				Frame frame = frames[0];

				// A frame left over from the previous body is placed first when it fits, or always
				// when flushing, and its width reserved on the first line.
				if (flush || frame.Height <= body.ResidualHeight)
				{
					if (frame.Alignment == FrameAlignment.Left)
					{
						frame.Y = topY;
						topY += frame.Height;
					}
					else
					{
						frame.Y = bottomY;
						bottomY += frame.Height;
					}
					body.Frames.Add(frame);
					contentBreak = false;

					frames.RemoveAt(0);

					line.Width += frame.Width;
					line.ActiveWidth = line.Width;
				}
			}

			int unitIndex = marker.UnitIndex;
			int unitCount = units.Count;
			while (unitIndex < unitCount)
			{
				Unit unit = units[unitIndex];
				unit.Reset();

				// Targets take no width; they ride on the current line so Align can give them its
				// position.
				if (unit.Type == UnitType.Target)
				{
					Blocks.Target target = (Blocks.Target)unit;
					
					line.Targets.Add(target);

					unitIndex++;
					continue;
				}

				if (unit.Type == UnitType.Frame)
				{
					Frame frame = (Frame)unit;
				
					// A frame is placed immediately only when nothing else is on this body yet,
					// such as a drop cap at the text start; later frames wait in ignoredFrames
					// until the current line ends.
					if (wordFit)
					{
						if (body.ResidualHeight < frame.Height)
						{
							return MeasureResult.BreakBefore;
						}
				
						if (marker.UnitIndex == 0)
						{
							// The frame replaces the first-line indent rather than adding to it.
							line.Width -= indents.First;
						}
						line.Width += frame.Width;
						line.ActiveWidth = line.Width;

						if (frame.Alignment == FrameAlignment.Left)
						{
							topY += frame.Height;
						}
						else
						{
							bottomY += frame.Height;
						}

						body.Frames.Add(frame);
						contentBreak = false;

						marker.UnitIndex = 1;
					}
					else
					{
						ignoredFrames.Add(frame);
					}

					wordFit = false;

					unitIndex++;
					continue;
				}
				
				wordFit = false;

				// Separators are added here but never trigger a wrap in this block; tabs and line
				// ends are handled after the unit is added.
				line.Width += unit.Width;
				if (unit.Type != UnitType.Separator)
				{
					if (line.Width > right)
					{
						line.Width -= unit.Width;

						bool contentSplit = false;
						// A unit is split only when it is the first on the line or wider than the
						// whole line by itself; otherwise it moves whole to the next line.
						if (found == 0 || unit.Width > right)
						{
							if ((unit.Type == UnitType.Word) || (unit.Type == UnitType.MixedWord))
							{
								Word word = (Word)unit;

								Word wordStart = null;
								Word wordEnd = null;

								if (unit.Type == UnitType.Word)
								{
									wordStart = new Word(word.Style,word.Hyperlink);
									wordEnd = new Word(word.Style,word.Hyperlink);
									// found == 0 forces at least one character into the start
									// piece, so a unit always makes progress even if one character
									// is wider than the space.
									SplitWord(graphics, word,wordStart,wordEnd,right - line.Width, found==0);
								}
								else
								{
									wordStart = new MixedWord(word.Style, word.Hyperlink);
									wordEnd = new MixedWord(word.Style, word.Hyperlink);
									SplitWord(graphics, (MixedWord)word, (MixedWord)wordStart, (MixedWord)wordEnd, right - line.Width,found==0);
								}

								if (wordStart.Width > 0)
								{
									wordStart.Height = word.Height;
									wordStart.Ascent = word.Ascent;
									line.Units.Add(wordStart);
									line.Width += wordStart.Width;
									line.ActiveWidth = line.Width;
									if (line.Height < wordStart.Height)
									{
										line.Height = wordStart.Height;
									}
									if (line.Ascent < wordStart.Ascent)
									{
										line.Ascent = wordStart.Ascent;
									}

									wordCount = found;
								}
								// The start piece replaces the word in the unit list and the end
								// piece is inserted after it, growing unitCount, so the next line
								// continues from the remainder.
								units.RemoveAt(unitIndex);
								units.Insert(unitIndex, wordStart);

								if (wordEnd.Width > 0)
								{
									wordEnd.Height = word.Height;
									wordEnd.Ascent = word.Ascent;
									units.Insert(unitIndex + 1, wordEnd);
									unitCount++;
								}

								contentSplit = true;
							}
						}

						// ActiveCount counts units up to and including the last one that fit,
						// leaving trailing separators out of alignment. Example: "a", " ", "b", "
						// " then overflowing "c" gives wordCount 2, so ActiveCount is 3 (a, space,
						// b).
						line.ActiveCount = wordCount + 1;
						AdjustLine(line,images);
						if (!flush && body.ResidualHeight < line.Height)
						{
							// The original unit is put back so a later body resumes with the whole
							// word.
							if (contentSplit)
							{
								units.RemoveAt(unitIndex);
								units.Insert(unitIndex, unit);
							}

							if (contentBreak)
							{
								return MeasureResult.BreakBefore;
							}

							// Before a partial break, the active height is raised to cover frames
							// placed so far.
							float height = body.ActiveHeight;
							if (height < topY) height = topY;
							if (height < bottomY) height = bottomY;
							body.ActiveHeight = height;

							return MeasureResult.ContentBreak;
						}

						body.ActiveHeight += line.Height + interval;
						body.Lines.Add(line);
						contentBreak = false;

						// Frames deferred on the finished line are queued at the end of the
						// pending list.
						foreach (Frame placedFrame in ignoredFrames)
						{
							frames.Add(placedFrame);
						}
						ignoredFrames.Clear();

						// Next, the first pending frame is tried at the bottom of its stack;
						// ActiveHeight is moved there during the check and restored to y
						// afterwards.
						float y = body.ActiveHeight;
						if (topY < y) topY = y;
						if (bottomY < y) bottomY = y;

						if (frames.Count > 0)
						{
							Frame frame = frames[0];

							if (frame.Alignment == FrameAlignment.Left)
							{
								body.ActiveHeight = topY;

								if (flush || frame.Height <= body.ResidualHeight)
								{
									frame.Y = topY;
									body.Frames.Add(frame);
									contentBreak = false;
									topY += frame.Height;
									frames.RemoveAt(0);
								}
							}
							else
							{
								body.ActiveHeight = bottomY;

								if (flush || frame.Height <= body.ResidualHeight)
								{
									frame.Y = bottomY;
									body.Frames.Add(frame);
									contentBreak = false;
									bottomY += frame.Height;
									frames.RemoveAt(0);
								}
							}
						}

						body.ActiveHeight = y;		

						line = new Line();

						found = 0;
						wordCount = 0;

						// A new line starts with the widths of frames overlapping the current
						// height.
						line.Width = GetTotalIndent(body.Frames,body.ActiveHeight);
						// After a split, the start piece stayed on the finished line and the end
						// piece, now at the next index, is handled on the new line.
						if (contentSplit)
						{
							line.ActiveWidth = line.Width;

							unitIndex++;
							marker.UnitIndex = unitIndex;
							continue;
						}

						if (unit.Type == UnitType.Leader)
						{
							// A leader that wrapped fills the whole rest of the new line.
							unit.Width = right - line.Width;
							line.Width = right;
						}
						else
						{

							// A word that does not fit even the fresh line is retried without
							// advancing unitIndex; as the first unit (found == 0) it will then be
							// split.
							if (line.Width + unit.Width > right)
							{
								if ((unit.Type == UnitType.Word) || (unit.Type == UnitType.MixedWord))
								{
									line.ActiveWidth = line.Width;
									marker.UnitIndex = unitIndex - 1;
									continue;
								}
							}

							line.Width += unit.Width;
						}

						line.ActiveWidth = line.Width;
						marker.UnitIndex = unitIndex;
					}
					else
					{
						// A leader that fits is stretched to the right edge. Example: right 300
						// and line width 180 before the leader gives leader width 120.
						if (unit.Type == UnitType.Leader)
						{
							line.Width -= unit.Width;
							unit.Width = right - line.Width;
							line.Width = right;
						}
						line.ActiveWidth = line.Width;
						// Marks this unit as the last active one on the line.
						wordCount = found;
					}
				}

				// Inline images wait for AdjustLine; every other unit raises the line height and
				// ascent directly.
				if (unit.Type == UnitType.Image)
				{
					images.Add((Blocks.Image)unit);
				}
				else
				{
					if (line.Height < unit.Height)
					{
						line.Height = unit.Height;
					}

					if (line.Ascent < unit.Ascent)
					{
						line.Ascent = unit.Ascent;
					}
				}
				line.Units.Add(unit);

				found++;

				if (unit.Type == UnitType.Separator)
				{
					bool lineBreak = false;
					switch (((ISeparator)unit).Type)
					{
						case SeparatorType.Tab :
							// The tab position is computed relative to any right frame overlapping
							// the current height, and the tab takes the leader of the stop it
							// lands on.
							float tabBase = GetRightIndent(body.Frames,body.ActiveHeight);
							Tab tab = tabs.GetTab(line.Width - tabBase);
							float unitWidth = tab.Offset + tabBase;

							((TabSeparator)unit).Leader = tab.Leader;

							if (unitWidth > right)
							{
								// A tab past the right edge with other units before it is removed
								// and the line broken; unitIndex-- together with the loop
								// increment makes the tab the first unit of the next line.
								if (found > 1)
								{
									
									line.Units.RemoveAt(line.Units.Count - 1);
									
									lineBreak = true;
									unitIndex--;
								}
								else
								{
									// A tab that is alone on its line fills the line instead of
									// wrapping endlessly.
									unit.Width = right - line.Width;
									line.Width = right;
									line.ActiveWidth = line.Width;
									wordCount = found - 1;
								}
							}
							else
							{
								unit.Width = unitWidth - line.Width;
								line.Width += unit.Width;
								line.ActiveWidth = line.Width;
								wordCount = found - 1;
							}

							if (!lineBreak)
							{
								// Recorded so Justify stretches only the units after the last tab.
								line.LastTabIndex = found - 1;
							}
							break;
						case SeparatorType.EOL :
							// Wrapped marks a line ended by an EOL separator; Justify leaves such
							// lines unstretched.
							line.Wrapped = true;
							lineBreak = true;
							break;
					}

					if (lineBreak)
					{
						line.ActiveCount = wordCount + 1;
						AdjustLine(line,images);
						if (!flush && body.ResidualHeight < line.Height)
						{
							if (contentBreak)
							{
								return MeasureResult.BreakBefore;
							}

							float height = body.ActiveHeight;
							if (height < topY) height = topY;
							if (height < bottomY) height = bottomY;
							body.ActiveHeight = height;

							return MeasureResult.ContentBreak;
						}

						// No interval follows a line break on the last unit.
						body.ActiveHeight += line.Height;
						if (unitIndex < unitCount - 1)
						{
							body.ActiveHeight += interval;
						}
						body.Lines.Add(line);
						contentBreak = false;

						foreach (Frame placedFrame in ignoredFrames)
						{
							frames.Add(placedFrame);
						}
						ignoredFrames.Clear();

						float y = body.ActiveHeight;
						if (topY < y) topY = y;
						if (bottomY < y) bottomY = y;

						if (frames.Count > 0)
						{
							Frame frame = frames[0];

							if (frame.Alignment == FrameAlignment.Left)
							{
								body.ActiveHeight = topY;

								// In this line-break path a pending frame is placed only when it
								// fits the residual height, whatever the flush setting.
								if (frame.Height <= body.ResidualHeight)
								{
									frame.Y = topY;
									body.Frames.Add(frame);
									contentBreak = false;
									topY += frame.Height;
									frames.RemoveAt(0);
								}
							}
							else
							{
								body.ActiveHeight = bottomY;

								if (frame.Height <= body.ResidualHeight)
								{
									frame.Y = bottomY;
									body.Frames.Add(frame);
									contentBreak = false;
									bottomY += frame.Height;
									frames.RemoveAt(0);
								}
							}
						}

						body.ActiveHeight = y;		

						line = new Line();
						line.Width = GetTotalIndent(body.Frames,body.ActiveHeight);
						line.ActiveWidth = line.Width;

						// The next body resumes after the separator that ended this line.
						marker.UnitIndex = unitIndex + 1;

						found = 0;
						wordCount = 0;
					}
				}

				unitIndex++;
			}

			// Closes the last line, including a line that holds only targets.
			if (line.Units.Count > 0 || line.Targets.Count > 0)
			{
				line.ActiveCount = wordCount + 1;
				AdjustLine(line,images);
				if (!flush && body.ResidualHeight < line.Height)
				{
					if (contentBreak)
					{
						return MeasureResult.BreakBefore;
					}

					float height = body.ActiveHeight;
					if (height < topY) height = topY;
					if (height < bottomY) height = bottomY;
					body.ActiveHeight = height;

					return MeasureResult.ContentBreak;
				}

				body.ActiveHeight += line.Height;
				body.Lines.Add(line);
				contentBreak = false;
			}

			// Every unit was consumed, so the resume point is the end of the list.
			marker.UnitIndex = unitIndex;

			// Frames still deferred go back to the pending list so the trailing pass below can
			// place them.
			if (ignoredFrames.Count > 0)
			{
				foreach (Frame placedFrame in ignoredFrames)
				{
					frames.Add(placedFrame);
				}
				ignoredFrames.Clear();
			}

			float textHeight = body.ActiveHeight;
			// Remaining frames stack below the text: both stack tops start at the taller of the
			// text and existing stacks.
			if (frames.Count > 0)
			{
				if (textHeight < topY) textHeight = topY;
				if (textHeight < bottomY) textHeight = bottomY;
				topY = textHeight;
				bottomY = textHeight;

				while (frames.Count > 0)
				{
					Frame frame = frames[0];
					if (frame.Alignment == FrameAlignment.Left)
					{
						body.ActiveHeight = topY;

						// Without flush, a frame that does not fit stops here; it and any later
						// frames stay pending for the next body.
						if (!flush && body.ResidualHeight < frame.Height)
						{
							if (contentBreak)
							{
								return MeasureResult.BreakBefore;
							}
								
							return MeasureResult.ContentBreak;
						}
						else
						{
							frame.Y = topY;
							body.Frames.Add(frame);
							contentBreak = false;
							topY += frame.Height;
							frames.RemoveAt(0);
						}
					}
					else
					{
						body.ActiveHeight = bottomY;

						if (!flush && body.ResidualHeight < frame.Height)
						{
							if (contentBreak)
							{
								return MeasureResult.BreakBefore;
							}

							return MeasureResult.ContentBreak;
						}
						else
						{
							frame.Y = bottomY;
							body.Frames.Add(frame);
							contentBreak = false;
							bottomY += frame.Height;
							frames.RemoveAt(0);
						}
					}
				}
			}
			// The final used height is the tallest of the text and both frame stacks.
			if (textHeight < topY) textHeight = topY;
			if (textHeight < bottomY) textHeight = bottomY;
			body.ActiveHeight = textHeight;

			return MeasureResult.Ok;
		}

		/// <summary>
		/// Converts the atoms into measured units. Each text-producing atom sets newText, newStyle
		/// and newHyperlink, and the shared code below measures the characters: runs of characters
		/// in the same style and hyperlink form one Word, a change inside a word turns it into a
		/// MixedWord with one brick per run, and spaces, tabs and line ends become separators.
		/// Targets, images, frames and the drop cap end any open word.
		/// </summary>
		private static UnitCollection ComposeUnits(Text text, Composition composition, Graphics.IGraphics graphics)
		{
			UnitCollection units = new UnitCollection();

			char[] newText = null;
			Style newStyle = DefaultStyle;
			Hyperlink newHyperlink = null;

			Style prevStyle = null;
			Style prevSmallCapsStyle = null;
			Style restStyle = null;
			Hyperlink prevHyperlink = null;

			float baseline = 0;
			float bottomline = 0;
			float height = 0;
				
			Word word = null;
			MixedWord mixedWord = null;
			MixedWord.Brick brick = null;

			bool textStart = true;

			foreach (Atom atom in text.Atoms)
			{
				switch (atom.Type)
				{
					case AtomType.MergeCode :
						MergeCode merge = (MergeCode)atom;
						// Without a callback, or when it returns null, the merge code produces no
						// characters.
						if (text.Report.Callback != null)
						{
							string result = text.Report.Callback.OnMergeCode(merge.Name);
							if (result != null)
							{
								result = result.Replace("\r\n","\r");

								char[] chars = result.ToCharArray();

								newText = chars;
							}
						}
						newStyle = merge.Style;
						newHyperlink = merge.Hyperlink;
						break;

					case AtomType.DateTime :
						Atoms.DateTime date = (Atoms.DateTime)atom;

						// The stamp reflects the time units are built.
						System.DateTime now = System.DateTime.Now;
						string timestamp = now.ToString(date.Format);

						char[] tempText2 = timestamp.ToCharArray();
						newText = tempText2;
						newStyle = date.Style;
						newHyperlink = date.Hyperlink;
						break;

					case AtomType.PageNumber :
						PageNumber page = (PageNumber)atom;
						
						// The page number comes from the page of the composition being measured.
						string pageNumber = composition.Page.FormattedNumber(page.Format,"{0}");

						char[] tempText3 = pageNumber.ToCharArray();
						newText = tempText3;
						newStyle = page.Style;
						newHyperlink = page.Hyperlink;
						break;

					case AtomType.Leader :
						Atoms.Leader leader = (Atoms.Leader)atom;

						newText = new char[1];
						switch (leader.Format)
						{
							case LeaderFormat.Dots :
								newText[0] = '.';
								break;
							case LeaderFormat.Dashes :
								newText[0] = '-';
								break;
							case LeaderFormat.Lines :
								newText[0] = '_';
								break;
							case LeaderFormat.Spaces :
								newText[0] = ' ';
								break;
						}
						newStyle = leader.Style;
						newHyperlink = leader.Hyperlink;
						break;

					case AtomType.Target :
						Atoms.Target target = (Atoms.Target)atom;
						// A zero-width unit; the run state is reset so following text starts a new
						// word.
						units.Add(new Infragistics.Documents.Reports.Report.Text.Blocks.Target(target.Value.Destination));

						prevStyle = null;
						prevHyperlink = null;
						word = null;

						break;
		
					case AtomType.Char :
						Atoms.Char ch = (Atoms.Char)atom;

						// textStart is cleared after the first atom whatever its type, so the drop
						// cap applies only when the very first atom is a character; that character
						// becomes a CharFrame and is not added as text.
						if (textStart)
						{
							FirstLetter first = text.FirstLetter;
							if (first != null)
							{
								graphics.Font = first.Style.Font;

								CharFrame letter = new CharFrame(first.Style,ch.Hyperlink, ch.Value,first.Indents);
								// Frame size is the character's measured width and the font
								// height, each plus the drop cap's indents.
								letter.Width = graphics.GetCharWidth(letter.Value) + first.Indents.Left + first.Indents.Right;
								letter.Height = graphics.FontMetrics.Height + first.Indents.Top + first.Indents.Bottom;
								units.Add(letter);

								prevStyle = null;
								prevHyperlink = null;
								word = null;
								break;
							}
						}

						newText = new char[1];
						newText[0] = ch.Value;
						newStyle = ch.Style;
						newHyperlink = ch.Hyperlink;
						break;

					case AtomType.Image :
						Atoms.Image image = (Atoms.Image)atom;

						// Left and Right images become floating frames; all other alignments stay
						// inline units positioned by AdjustLine.
						if (image.Alignment == ImageAlignment.Left || image.Alignment == ImageAlignment.Right)
						{
							ImageFrame imageFrame;
							if (image.Alignment == ImageAlignment.Left)
							{
								imageFrame = new ImageFrame(image.Hyperlink, image.Value, image.Indents, FrameAlignment.Left);
							}
							else
							{
								imageFrame = new ImageFrame(image.Hyperlink, image.Value, image.Indents, FrameAlignment.Right);
							}
							imageFrame.Width = image.Size.Width + image.Indents.Left + image.Indents.Right;
							imageFrame.Height = image.Size.Height + image.Indents.Top + image.Indents.Bottom;

							units.Add(imageFrame);
						}
						else
						{
							Blocks.Image imageUnit = new Blocks.Image(image.Hyperlink, image.Value, image.Indents, image.Alignment);
							imageUnit.Width = image.Size.Width + image.Indents.Left + image.Indents.Right;
							imageUnit.Height = image.Size.Height + image.Indents.Top + image.Indents.Bottom;
							units.Add(imageUnit);
						}

						prevStyle = null;
						prevHyperlink = null;
						word = null;

						break;
				}

				if (newText != null)
				{
					//Measure the melded style-run
					bool runStyleChange = false;
					// Style changes are detected by reference, so equal styles held in separate
					// objects still start a new run and re-read the font metrics.
					if (((object) prevStyle) != newStyle)
					{
						prevStyle = newStyle;
						runStyleChange = true;

						graphics.Font = prevStyle.Font;
						graphics.CharSpacing = prevStyle.CharSpacing;
						FontMetrics metrics = graphics.FontMetrics;
						baseline = metrics.Ascent;
						bottomline = metrics.Descent;
						height = metrics.Height;

						// Subscript keeps the normal font's descent but takes its baseline from
						// the GetFont() font height; superscript only switches the font used to
						// measure widths.
						if (prevStyle.FontVariant == FontVariant.Subscript)
						{
							graphics.Font = prevStyle.GetFont();
							baseline = graphics.FontMetrics.Height - bottomline;
						}
						else
							if (prevStyle.FontVariant == FontVariant.Superscript)
						{
							graphics.Font = prevStyle.GetFont();
						}
					}

					//Measure the smallcaps
					bool smallCaps = true;

					//Measure the hyperlink melds
					bool runHyperlink = false;
					if (((object) prevHyperlink) != newHyperlink)
					{
						prevHyperlink = newHyperlink;
						runHyperlink = true;
					}

					//Measure the chars
					if (atom.Type == AtomType.Leader)
					{
						char ch = newText[0];
						float chWidth = graphics.GetCharWidth(ch);

						Blocks.Leader leader = new Infragistics.Documents.Reports.Report.Text.Blocks.Leader(prevStyle, prevHyperlink, ch, chWidth);
						// A leader unit starts at three character widths; ComposeBody stretches it
						// to the line end.
						leader.FixedWidth = chWidth * 3;
						leader.Height = height;
						leader.Ascent = baseline;
						units.Add(leader);

						word = null;
					}
					else
					{
					
						// Small caps builds two styles from the run style: restStyle with the full
						// font for characters that are not lowercase, and prevSmallCapsStyle with
						// GetFont() for lowercase characters, which are uppercased. Because
						// prevStyle becomes restStyle, the next atom always counts as a style
						// change.
						if (prevStyle.FontVariant == FontVariant.SmallCaps)
						{
							restStyle = new Style(prevStyle.Font,prevStyle.Brush);
							restStyle.CharSpacing = prevStyle.CharSpacing;
							restStyle.WordSpacing = prevStyle.WordSpacing;

							prevSmallCapsStyle = new Style(prevStyle.GetFont(),prevStyle.Brush);
							prevSmallCapsStyle.CharSpacing = prevStyle.CharSpacing;
							prevSmallCapsStyle.WordSpacing = prevStyle.WordSpacing;

							prevStyle = restStyle;
						}

						int textLength = newText.Length;
						for (int index = 0; index < textLength; index++)
						{
							char ch = newText[index];

							if (newStyle.FontVariant == FontVariant.AllCaps)
							{
								// All caps only uppercases; the font and metrics stay those of the
								// style.
								ch = char.ToUpper(ch);
							}
							else
								if (newStyle.FontVariant == FontVariant.SmallCaps)
							{
								// Despite its name, upper is true for an originally lowercase
								// character, which is then shown uppercase in the smaller style.
								bool upper = char.IsLower(ch);
								if (upper)
								{
									ch = char.ToUpper(ch);
									if (smallCaps)
									{
										prevStyle = prevSmallCapsStyle;
										runStyleChange = true;
										smallCaps = false;
									}
								}
								else
								{
									if (!smallCaps)
									{
										prevStyle = restStyle;
										runStyleChange = true;
										smallCaps = true;
									}
								}
								// Metrics are re-read whenever small caps switches between its two
								// styles mid-run.
								if (runStyleChange)
								{
									graphics.Font = prevStyle.Font;
									graphics.CharSpacing = prevStyle.CharSpacing;
									FontMetrics metrics = graphics.FontMetrics;
									baseline = metrics.Ascent;
									bottomline = metrics.Descent;
									height = metrics.Height;
								}
							}
							float charWidth = graphics.GetCharWidth(ch);

							Separator separator = null;
							// Line ends get a fixed width of 10, tabs get their width later from
							// the tab stops in ComposeBody, and spaces use the style's WordSpacing
							// when non-zero, otherwise the measured space width.
							switch (ch)
							{
								case '\r' :
								case '\n' :
									separator = new EOLSeparator(prevStyle, prevHyperlink);
									separator.Width = 10;
									break;

								case '\t' :
									separator = new TabSeparator(prevStyle, prevHyperlink);
									break;

								case ' ' :
									separator = new SpaceSeparator(prevStyle, prevHyperlink);
									if (prevStyle.WordSpacing != 0)
									{
										separator.Width = prevStyle.WordSpacing;
									}
									else
									{
										separator.Width = charWidth;
									}
									break;
							}

							if (separator != null)
							{
								separator.Height = height;
								separator.Ascent = baseline;
								units.Add(separator);

								word = null;
							}
							else
							{
								// A style or hyperlink change inside an open word converts it to a
								// MixedWord: the existing text becomes the first brick, the plain
								// word is replaced in the unit list, and a new brick starts for
								// the new run.
								if (word == null || runStyleChange || runHyperlink)
								{
									if (word == null)
									{
										word = new Word(prevStyle, prevHyperlink);
										units.Add(word);
									}
									else
									{
										if (word.Type == UnitType.Word)
										{
											mixedWord = new MixedWord(word.Style,word.Hyperlink, word.Text);
											mixedWord.Width = word.Width;
											mixedWord.Height = word.Height;
											mixedWord.Ascent = word.Ascent;

											brick = new MixedWord.Brick(word.Style,word.Hyperlink, word.Text.Clone());
											brick.Width = word.Width;
											brick.Height = word.Height;
											brick.Ascent = word.Ascent;
											mixedWord.Bricks.Add(brick);

											units.RemoveAt(units.Count - 1);
											units.Add(mixedWord);
										}
										else
										{
											mixedWord = (MixedWord)word;
										}
										brick = new MixedWord.Brick(prevStyle, prevHyperlink);
										brick.Height = height;
										brick.Ascent = baseline;
										mixedWord.Bricks.Add(brick);
										word = mixedWord;
									}

									// A word's height and ascent are the largest of its runs.
									if (word.Ascent < baseline)
									{
										word.Ascent = baseline;
									}

									if (word.Height < height)
									{
										word.Height = height;
									}
								}

								// Each character extends both the word and, for mixed words, the
								// current brick.
								word.Width += charWidth;
								word.Text.Add(ch);

								if (word.Type == UnitType.MixedWord)
								{									
									brick.Width += charWidth;
									brick.Text.Add(ch);
								}
							}

							// Cleared so the following characters of the same run join the current
							// word and brick.
							runStyleChange = false;
							runHyperlink = false;
						}
					}
					newText = null;
				}
				textStart = false;
			}

			return units;
		}

		/// <summary>
		/// Widest left-aligned frame whose vertical span [Y, Y + Height) contains y, or 0 if none.
		/// Example: a frame at Y 0, height 50, width 40 gives 40 at y 49 and 0 at y 50.
		/// </summary>
		private static float GetLeftIndent(FrameCollection frames, float y)
		{
			float indent = 0;

			foreach (Frame frame in frames)
			{
				if (frame.Alignment == FrameAlignment.Left 
					&& y >= frame.Y && y < frame.Y + frame.Height && indent < frame.Width)
				{
					indent = frame.Width;
				}
			}
			return indent;
		}

		/// <summary>
		/// Right-side counterpart of GetLeftIndent with the same half-open span test.
		/// </summary>
		private static float GetRightIndent(FrameCollection frames, float y)
		{
			float indent = 0;

			foreach (Frame frame in frames)
			{
				if (frame.Alignment == FrameAlignment.Right 
					&& y >= frame.Y && y < frame.Y + frame.Height && indent < frame.Width)
				{
					indent = frame.Width;
				}
			}
			return indent;
		}

		/// <summary>
		/// Sum of the widest left and the widest right frame overlapping y, which is the width a
		/// new line starts with.
		/// </summary>
		private static float GetTotalIndent(FrameCollection frames, float y)
		{
			float left = 0;
			float right = 0;

			foreach (Frame frame in frames)
			{
				if (y >= frame.Y && y < frame.Y + frame.Height)
				{
					if (frame.Alignment == FrameAlignment.Left)
					{
						if (left < frame.Width)
						{
							left = frame.Width;
						}
					}
					else
						if (right < frame.Width)
					{
						right = frame.Width;
					}
				}
			}
			return left + right;
		}

		/// <summary>
		/// Splits a plain word at width. Characters are measured with the style's GetFont() font
		/// and go to the start piece while the running width stays within width; the first
		/// overflowing character and everything after go to the end piece. When first is true the
		/// first character is kept even if too wide. Example: width 25 and three characters of 10
		/// each give a start of two characters (20) and an end of one (10).
		/// </summary>
		private static void SplitWord(Graphics.IGraphics graphics, Word word, Word wordStart, Word wordEnd, float width, bool first)
		{
			graphics.Font = word.Style.GetFont();
			graphics.CharSpacing = word.Style.CharSpacing;

			bool clip = true;

			float offset = 0;

			foreach (char ch in word.Text)
			{
				float charWidth = graphics.GetCharWidth(ch);
				if (clip)
				{
					offset += charWidth;
					if (offset <= width || first)
					{
						wordStart.Text.Add(ch);
						wordStart.Width = offset;
						first = false;
					}
					else
					{
						clip = false;
					}
				}
				if (!clip)
				{
					wordEnd.Text.Add(ch);
					wordEnd.Width += charWidth;
				}
			}
		}

		/// <summary>
		/// Splits a mixed word at width. Whole bricks go to the start while they fit; the first
		/// brick that does not fit is split character by character into a new start brick and end
		/// brick, and all later bricks go to the end unchanged. Heights and ascents of each piece
		/// are the largest of its bricks; the first flag forces one character into the start as in
		/// the plain version.
		/// </summary>
		private static void SplitWord(Graphics.IGraphics graphics, MixedWord word, MixedWord wordStart, MixedWord wordEnd, float width, bool first)
		{
			bool clip = true;

			float offset = 0;

			foreach (MixedWord.Brick brick in word.Bricks)
			{
				if (clip)
				{
					if (offset + brick.Width <= width)
					{
						offset += brick.Width;

						wordStart.Bricks.Add(brick);
						wordStart.Text.Add(brick.Text);
						wordStart.Width = offset;

						if (wordStart.Height < brick.Height)
						{
							wordStart.Height = brick.Height;
						}
						if (wordStart.Ascent < brick.Ascent)
						{
							wordStart.Ascent = brick.Ascent;
						}

						first = false;
					}
					else
					{
						graphics.Font = brick.Style.GetFont();
						graphics.CharSpacing = brick.Style.CharSpacing;

						MixedWord.Brick startBrick = new MixedWord.Brick(brick.Style,brick.Hyperlink);
						startBrick.Height = brick.Height;
						startBrick.Ascent = brick.Ascent;
						wordStart.Bricks.Add(startBrick);
						
						MixedWord.Brick endBrick = new MixedWord.Brick(brick.Style, brick.Hyperlink);
						endBrick.Height = brick.Height;
						endBrick.Ascent = brick.Ascent;
						wordEnd.Bricks.Add(endBrick);

						foreach (char ch in brick.Text)
						{
							float charWidth = graphics.GetCharWidth(ch);
							if (clip)
							{
								offset += charWidth;
								if (offset <= width || first)
								{
									wordStart.Text.Add(ch);
									startBrick.Text.Add(ch);
									wordStart.Width = offset;
									startBrick.Width += charWidth;
									first = false;
								}
								else
								{
									clip = false;
								}
							}
							if (!clip)
							{
								wordEnd.Text.Add(ch);
								endBrick.Text.Add(ch);

								wordEnd.Width += charWidth;
								endBrick.Width += charWidth;
							}
						}

						if (wordStart.Height < startBrick.Height)
						{
							wordStart.Height = startBrick.Height;
						}
						if (wordStart.Ascent < startBrick.Ascent)
						{
							wordStart.Ascent = startBrick.Ascent;
						}

						if (wordEnd.Height < endBrick.Height)
						{
							wordEnd.Height = endBrick.Height;
						}
						if (wordEnd.Ascent < endBrick.Ascent)
						{
							wordEnd.Ascent = endBrick.Ascent;
						}

						// Only one brick is ever split; all following bricks go to the end piece
						// whole.
						clip = false;
					}
				}
				else
				{
					wordEnd.Bricks.Add(brick);
					wordEnd.Text.Add(brick.Text);
					wordEnd.Width += brick.Width;

					if (wordEnd.Ascent < brick.Ascent)
					{
						wordEnd.Ascent = brick.Ascent;
					}
					if (wordEnd.Height < brick.Height)
					{
						wordEnd.Height = brick.Height;
					}
				}
			}
		}
		#endregion Support
	}
}
