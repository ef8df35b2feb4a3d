using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Reports.PDF
{
	/// <summary>
	/// Class representing a PDF Widths.
	/// </summary>
	internal class Widths : Infragistics.Documents.Reports.PDF.Object
	{
		// Char widths.
		private IList<int> _content;
		// A flag indicationg preferences.
		private bool _solid;
		/// <summary>
		/// Class constructor.
		/// </summary>
		/// <param name="solid">The solid flag.</param>
		public Widths(bool solid)
			: base()
		{
			_content = new List<int>(256);
			_solid = solid;
		}
		/// <summary>
		/// Adds the int value to char widths.
		/// </summary>
		/// <param name="value">The value to add.</param>
		public void Add(int value)
		{
			_content.Add(value);
		}
		/// <summary>
		/// Writes to PDF Writer.
		/// </summary>
		/// <param name="writer">The PDF writer</param>
		public override void Write(Writer writer)
		{
			writer.Write(_id);
			writer.Write(" 0 obj");
			writer.Write((byte)'\n');
			PDF.Atoms.Array content = new PDF.Atoms.Array();
			content.WrapBound = 16;
			int count = _content.Count;
			// Solid writes the widths exactly as added; otherwise six widths of 500 are inserted
			// before index 26.
			if (_solid)
			{
				for (int i = 0; i < count; i++)
				{
					content.Add(new PDF.Atoms.Integer(_content[i]));
				}
			}
			else
			{
				for (int i = 0; i < count; i++)
				{
					// With 30 widths added, the output holds 36: entries 0 to 25, six of 500, then
					// entries 26 to 29. With 26 or fewer, nothing is inserted.
					if (i == 26)
					{
						for (int j = 0; j < 6; j++)
						{
							content.Add(new PDF.Atoms.Integer(500));
						}
					}
					content.Add(new PDF.Atoms.Integer(_content[i]));
				}
			}
			content.Write(writer);
			writer.Write((byte)'\n');
			writer.Write("endobj");
			writer.Write((byte)'\n');
		}
	}
}
