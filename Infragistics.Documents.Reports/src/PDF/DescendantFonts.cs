/*
 * Writes the DescendantFonts array as its own indirect object, numbered by the inherited id,
 * containing a reference to the DescendantFont assigned beforehand.
 */
using System;
using Atoms = Infragistics.Documents.Reports.PDF.Atoms;

namespace Infragistics.Documents.Reports.PDF
{
	/// <summary>
	/// The DescendantFonts array object; it always holds exactly one reference, to DescendantFont.
	/// </summary>
	internal class DescendantFonts : Object
	{
		private DescendantFont _descendantFont;
		public DescendantFont DescendantFont
		{
			get { return this._descendantFont; }
			set { this._descendantFont = value; }
		}

		public override void Write(Writer writer)
		{
			writer.Write(this._id);
			writer.Write(" 0 obj");
			Atoms.Array ar = new Atoms.Array();			
			// DescendantFont must be set, with its Id assigned, before Write, because the
			// reference is built from that object.
			ar.Add(new Infragistics.Documents.Reports.PDF.Atoms.Reference(this._descendantFont));
			ar.Write(writer);
			writer.Write((byte)'\n');
			writer.Write("endobj");
			writer.Write((byte)'\n');
		}
	}
}
