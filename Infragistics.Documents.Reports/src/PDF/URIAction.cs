using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Reports.PDF
{
	/// <summary>
	/// Class representing a PDF URIAction.
	/// </summary>
	internal class URIAction : Infragistics.Documents.Reports.PDF.Action
	{
		// Uri representing an Action.
		private string _uri;
		/// <summary>
		/// Class constructor.
		/// </summary>
		/// <param name="uri">The uri of the destination.</param>
		public URIAction(string uri)
		{
			if (uri == null)
				throw new ArgumentNullException("uri");
			_uri = uri;
		}
		/// <summary>
		/// Writes to a PDF Writer.
		/// </summary>
		/// <param name="writer">The PDF Writer</param>
		public override void Write(Writer writer)
		{
			writer.Write(_id);
			writer.Write(" 0 obj");
			writer.Write((byte)'\n');
			PDF.Atoms.Dictionary content = new PDF.Atoms.Dictionary();
			content.WrapBound = 1;
			content.Add(new PDF.Atoms.Name("Type"), new PDF.Atoms.Name("Action"));
			// S names the action type, and the URI entry holds the target string.
			content.Add(new PDF.Atoms.Name("S"), new PDF.Atoms.Name("URI"));
			content.Add(new PDF.Atoms.Name("URI"), new PDF.Atoms.String(_uri));
			content.Write(writer);
			writer.Write((byte)'\n');
			writer.Write("endobj");
			writer.Write((byte)'\n');
		}
	}
}
