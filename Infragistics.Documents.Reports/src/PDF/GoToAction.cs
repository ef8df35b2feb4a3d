using Infragistics.Documents.Reports.PDF.Atoms;

namespace Infragistics.Documents.Reports.PDF
{
	/// <summary>
	/// A link to a place on a page of the same document: the page's top-down point (x, y) is
	/// shown at the top left of the window.
	/// </summary>
	internal class GoToAction : Action
	{
		private PdfPage _target;
		private float _x;
		private float _y;

		public GoToAction(PdfPage target, float x, float y)
		{
			_target = target;
			_x = x;
			_y = y;
		}

		public override void Write(Writer writer)
		{
			writer.Write(_id);
			writer.Write(" 0 obj");
			writer.Write((byte)'\n');
			Dictionary content = new Dictionary();
			content.WrapBound = 1;
			content.Add(new Name("Type"), new Name("Action"));
			content.Add(new Name("S"), new Name("GoTo"));
			Atoms.Array destination = new Atoms.Array();
			destination.Add(new Reference(_target));
			destination.Add(new Name("XYZ"));
			destination.Add(new Real(_x));
			// PDF pages count y from the bottom.
			destination.Add(new Real(_target.Height - _y));
			destination.Add(new Integer(0));
			content.Add(new Name("D"), destination);
			content.Write(writer);
			writer.Write((byte)'\n');
			writer.Write("endobj");
			writer.Write((byte)'\n');
		}
	}
}
