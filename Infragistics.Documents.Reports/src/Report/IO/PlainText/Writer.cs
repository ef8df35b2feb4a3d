using System.IO;
using System.Text;
using Infragistics.Documents.Reports.Report.Text.Atoms;

namespace Infragistics.Documents.Reports.Report.IO.PlainText
{
	/// <summary>
	/// Publishes the text of a report as plain UTF-8 text: each text element, quick text and
	/// quick table text cell in the order of the report, one after another, each ending a line.
	/// </summary>
	internal class Writer : Visitor
	{
		private Report _report;
		private StringBuilder _text;

		public Writer(Report report)
		{
			_report = report;
		}

		public void Write(Stream stream)
		{
			_text = new StringBuilder();
			_report.Process(this);
			byte[] bytes = new UTF8Encoding(false).GetBytes(_text.ToString());
			stream.Write(bytes, 0, bytes.Length);
			stream.Flush();
		}

		public override void Process(Infragistics.Documents.Reports.Report.Text.Text text)
		{
			foreach (Atom atom in text.Atoms)
			{
				if (atom.Type == AtomType.Char)
				{
					char ch = ((Char)atom).Value;
					// Line ends inside a text are kept as line ends of the output.
					if (ch == '\r')
						ch = '\n';
					_text.Append(ch);
				}
			}
			_text.AppendLine();
		}

		public override void Process(Infragistics.Documents.Reports.Report.QuickText.QuickText quickText)
		{
			_text.AppendLine(quickText.Content);
		}

		public override void Process(Infragistics.Documents.Reports.Report.QuickTable.TextCell cell)
		{
			_text.AppendLine(cell.Content);
		}
	}
}
