/*
 * Collects per-CID glyph widths and writes them as a PDF indirect object that holds a single
 * array.
 */
using System;
using System.Collections.Generic;
using Atoms = Infragistics.Documents.Reports.PDF.Atoms;

namespace Infragistics.Documents.Reports.PDF
{
	internal class CIDWidthArray : Object
	{
		private Dictionary<int, int> _content;

		internal CIDWidthArray()
		{
			this._content = new Dictionary<int, int>(256);
		}

		public void Add(int cid, int value)
		{
			// Only the first width given for a CID is kept, and later Adds with the same CID are
			// ignored.
			if (!this._content.ContainsKey(cid))
				this._content.Add(cid, value);
		}

		public override void Write(Writer writer)
		{
			writer.Write(this._id);
			writer.Write(" 0 obj ");

			Atoms.Array ar = new Atoms.Array();
			// Each CID is followed by a one-element array of its width, so CID 3 with width 500
			// becomes 3 [500].
			foreach (int cid in this._content.Keys)
			{
				ar.Add(new Atoms.Integer(cid));
				Atoms.Array w = new Atoms.Array();
				w.Add(new Atoms.Integer(this._content[cid]));
				ar.Add(w);
			}

			ar.Write(writer);

			writer.Write((byte)'\n');
			writer.Write("endobj");
			writer.Write((byte)'\n');
		}
	}
}
