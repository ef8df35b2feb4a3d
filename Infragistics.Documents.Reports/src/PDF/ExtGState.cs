using System;
using Infragistics.Documents.Reports.PDF.Atoms;

namespace Infragistics.Documents.Reports.PDF
{
	/// <summary>
	/// Extended graphics state holding the stroke (CA) and fill (ca) opacities; the document
	/// keeps one per opacity pair, found through its HashKey.
	/// </summary>
	internal class ExtGState : Object
	{
		private int _index;
		private float _strokeOpacity;
		private float _fillOpacity;

		public ExtGState(int index, float strokeOpacity, float fillOpacity)
		{
			_index = index;
			_strokeOpacity = strokeOpacity;
			_fillOpacity = fillOpacity;
		}

		public string ResourceName
		{
			get { return "GS" + _index.ToString(); }
		}

		public override void Write(Writer writer)
		{
			writer.Write(_id);
			writer.Write(" 0 obj");
			writer.Write((byte)'\n');
			Dictionary d = new Dictionary();
			d.WrapBound = 1;
			d.Add(new Name("Type"), new Name("ExtGState"));
			d.Add(new Name("CA"), new Real(_strokeOpacity));
			d.Add(new Name("ca"), new Real(_fillOpacity));
			d.Write(writer);
			writer.Write((byte)'\n');
			writer.Write("endobj");
			writer.Write((byte)'\n');
		}

		public class HashKey
		{
			private float _strokeOpacity;
			private float _fillOpacity;

			public HashKey(float strokeOpacity, float fillOpacity)
			{
				_strokeOpacity = strokeOpacity;
				_fillOpacity = fillOpacity;
			}

			public override bool Equals(object obj)
			{
				HashKey key = obj as HashKey;
				return key != null && key._strokeOpacity == _strokeOpacity && key._fillOpacity == _fillOpacity;
			}

			public override int GetHashCode()
			{
				return _strokeOpacity.GetHashCode() ^ (_fillOpacity.GetHashCode() << 1);
			}
		}
	}
}
