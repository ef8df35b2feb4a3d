/*
 * Serves as the base for PDF indirect objects, holding the owning document, an object id and an
 * optional atom value. Write frames the body as "id 0 obj" and "endobj", and subclasses override
 * it to emit their own body inside the same framing.
 */
using System;

namespace Infragistics.Documents.Reports.PDF
{
	internal class Object : IObject, Infragistics.Documents.Reports.PDF.Atoms.IAtom
	{
		#region IObject members

		protected PdfDocument _document;
		public PdfDocument Document
		{
			get { return this._document; }
			set { this._document = value; }
		}

		protected int _id;
		public int Id
		{
			get { return this._id; }
			set { this._id = value; }
		}

		/// <summary>
		/// Does nothing here and is left as a virtual hook for subclasses.
		/// </summary>
		public virtual void AddNotify()
		{
		}

		public virtual void Write(Writer writer)
		{
			writer.Write(this._id);
			writer.Write(" 0 obj");
			writer.Write((byte)'\n');
			// A null value leaves an empty body between the header and endobj.
			if (this._value != null)
				this._value.Write(writer);
			writer.Write((byte)'\n');
			writer.Write("endobj");
			writer.Write((byte)'\n');
		}
		#endregion // IObject members

		#region IAtom members
		protected Infragistics.Documents.Reports.PDF.Atoms.IAtom _value = null;
		public Object() { }

		public Object(Infragistics.Documents.Reports.PDF.Atoms.IAtom value) { this._value = value; }
		#endregion // IAtom members
	}
}
