/*
 * Holds a heading level and its text, both set once in the constructor and read-only afterwards.
 */
using Infragistics.Documents.Reports.Report.Text;


namespace Infragistics.Documents.Reports.Report.Headings
{
	internal class Heading
	{
		private int _level;

		private Text.Text _text;

		public Heading(int level, Text.Text text)
		{
			_level = level;
			_text = text;
		}

		public int Level
		{
			get
			{
				return _level;
			}
		}

		public Text.Text Text
		{
			get
			{
				return _text;
			}
		}
	}
}
