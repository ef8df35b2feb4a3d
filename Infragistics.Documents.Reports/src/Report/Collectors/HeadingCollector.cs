/*
 * Records each visited text element marked with a heading level from H1 through H9 as a Heading
 * carrying that numeric level, adding them to one collection in the order Process is called. Text
 * with any other heading value adds nothing.
 */
using Infragistics.Documents.Reports.Report.Headings;
using Infragistics.Documents.Reports.Report.Text;

namespace Infragistics.Documents.Reports.Report.Collectors
{
	/// <summary>
	/// 	The HeadingCollector class implements the collection of headings from the visited text elements.
	/// </summary>
	internal class HeadingCollector : Visitor
	{
// ------------------------------------ FIELDS ------------------------------------

		private HeadingCollection _headings;

// ------------------------------------ CONSTRUCTORS ------------------------------------

		public HeadingCollector()
		{
			// The collection is created once per collector, so reusing a collector for a second
			// traversal keeps the headings from the first.
			_headings = new HeadingCollection();
		}

// ------------------------------------ PROPERTIES ------------------------------------

		public HeadingCollection Headings
		{
			// Returns the collector's own collection, so later Process calls keep adding to it.
			get { return _headings; }
		}

// ------------------------------------ METHODS ------------------------------------

		public override void Process(Text.Text text)
		{
			// The numeric level matches the enum name, e.g. text marked H3 is stored as Heading(3,
			// text).
			switch (text.Heading)
			{
				case TextHeading.H1:
					_headings.Add(new Heading(1, text));
					break;
				case TextHeading.H2:
					_headings.Add(new Heading(2, text));
					break;
				case TextHeading.H3:
					_headings.Add(new Heading(3, text));
					break;
				case TextHeading.H4:
					_headings.Add(new Heading(4, text));
					break;
				case TextHeading.H5:
					_headings.Add(new Heading(5, text));
					break;
				case TextHeading.H6:
					_headings.Add(new Heading(6, text));
					break;
				case TextHeading.H7:
					_headings.Add(new Heading(7, text));
					break;
				case TextHeading.H8:
					_headings.Add(new Heading(8, text));
					break;
				case TextHeading.H9:
					_headings.Add(new Heading(9, text));
					break;
			}
		}
	}
}
