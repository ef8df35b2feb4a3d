/*
 * Represents a shading pattern, PatternType 2, that points to a separate Shading object. AddNotify
 * adds the shading to the document so that it is written with its own id. Write references that id
 * and writes the pattern matrix inherited from Pattern.
 */
using System;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.PDF.Atoms;
using Infragistics.Documents.Reports.PDF;
using Array = Infragistics.Documents.Reports.PDF.Atoms.Array;

namespace Infragistics.Documents.Reports.PDF
{
	internal class ShadingPattern : Pattern
	{
		private Shading _shading;

		#region Constructor

		public ShadingPattern(int index, Shading shading):
			base(index)
		{
			if (shading == null)
				throw new ArgumentNullException("shading");

			_shading = shading;
		}

		#endregion

		#region Methods
		
		public override void AddNotify()
		{
			_document.Add(_shading);
		}

		public override void Write(Writer writer)
		{
			writer.Write(_id);
			writer.Write(" 0 obj");
			writer.Write((byte)0x0a);

			Dictionary d = new Dictionary();
			d.WrapBound = Wrappable.NONE;
			d.Add(new Name("Type"), new Name("Pattern"));
			d.Add(new Name("PatternType"), new Integer(2));
			
			Array array = new Array();
			// The six numbers are written in the order M11, M12, M21, M22, OffsetX, OffsetY, which
			// matches the a b c d e f order of a PDF matrix.
			array.Add(new Real(_matrix.M11));
			array.Add(new Real(_matrix.M12));
			array.Add(new Real(_matrix.M21));
			array.Add(new Real(_matrix.M22));
			array.Add(new Real(_matrix.OffsetX));
			array.Add(new Real(_matrix.OffsetY));

			d.Add(new Name("Matrix"), array);
			d.Add(new Name("Shading"), new Reference(_shading));
			d.Write(writer);
			writer.Write((byte)0x0a);
			writer.Write("endobj");
			writer.Write((byte)0x0a);
		}		

		#endregion
	}
}
