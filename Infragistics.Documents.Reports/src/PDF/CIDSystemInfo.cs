/*
 * Writes a PDF indirect object whose dictionary body holds the Ordering, Registry and Supplement
 * entries, each written as a raw name atom on its own line between "<<" and ">>".
 */
using System;
using Atoms = Infragistics.Documents.Reports.PDF.Atoms;

namespace Infragistics.Documents.Reports.PDF
{
	internal class CIDSystemInfo : Object
	{
		#region IAtom members
		public override void Write(Writer writer)
		{
			// The header uses generation number 0, the same framing the base Object.Write emits.
			writer.Write(this._id);
			writer.Write(" 0 obj");
			writer.Write((byte)'\n');
			writer.Write("<<");
			writer.Write((byte)'\n');
			Atoms.Name name = new Atoms.Name(@"Ordering(Identity)", false);
			name.Write(writer);
			writer.Write((byte)'\n');
			name = new Atoms.Name(@"Registry(Adobe)", false);
			name.Write(writer);
			writer.Write((byte)'\n');
			name = new Atoms.Name(@"Supplement 0", false);
			name.Write(writer);
			writer.Write((byte)'\n');
			writer.Write(">>");
			writer.Write((byte)'\n');

			writer.Write("endobj");
			writer.Write((byte)'\n');
		}
		#endregion // IAtom members
	}
}
