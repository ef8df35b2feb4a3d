/*
 * Represents the page tree root, a page list that is itself a PDF object. Write emits one flat
 * Pages node whose Kids reference every page in list order and whose Count is the list length. Id
 * and Document are set from outside, and AddNotify does nothing.
 */
using System.Collections.Generic;
using Infragistics.Documents.Reports.PDF.Atoms;

namespace Infragistics.Documents.Reports.PDF
{
	internal class PdfPageCollection : List<PdfPage>, IObject
	{
		private PdfDocument _document;

		private int _id;

		#region Constructor

		#endregion

		#region Properties

		public PdfDocument Document
		{
			get { return _document; }
			set { _document = value; }
		}

		public int Id
		{
			get { return _id; }
			set { _id = value; }
		}

		#endregion

		#region Methods

		public void AddNotify()
		{
		}

		public void Write(Writer writer)
		{
			writer.Write(_id);
			writer.Write(" 0 obj");
			writer.Write((byte)0x0a);

			Dictionary d = new Dictionary();
			d.WrapBound = Wrappable.NONE;
			d.Add(new Name("Type"), new Name("Pages"));
			
			Array array = new Array();
			array.WrapBound = Wrappable.PARENT;
		
			// Each page is written as a reference, so it must already have its id.
			foreach (PdfPage page in this)
				array.Add(new Reference(page));
			
			d.Add(new Name("Kids"), array);
			d.Add(new Name("Count"), new Integer(Count));
			d.Write(writer);
			writer.Write((byte)0x0a);
			writer.Write("endobj");
			writer.Write((byte)0x0a);
		}
		
		#endregion
	}
}
