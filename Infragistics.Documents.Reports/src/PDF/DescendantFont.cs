/*
 * Writes a PDF CIDFontType2 font dictionary as an indirect object that refers to three other
 * objects: a CID system info object, a font descriptor and a CID width array. The properties must
 * be set before Write is called, because Write reads the font's internal name for BaseFont and
 * builds the references from the other three.
 */
using System;
using System.Collections.Generic;
using Atoms = Infragistics.Documents.Reports.PDF.Atoms;

namespace Infragistics.Documents.Reports.PDF
{
	internal class DescendantFont : Object
	{
		private Font _font;
		public Font Font
		{
			get { return this._font; }
			set { this._font = value; }
		}

		private FontDescriptor _fontDescriptor;
		public FontDescriptor FontDescriptor
		{
			get { return this._fontDescriptor; }
			set { this._fontDescriptor = value; }
		}

		private CIDSystemInfo _cidSystemInfo;
		public CIDSystemInfo CIDSystemInfo
		{
			get { return this._cidSystemInfo; }
			set { this._cidSystemInfo = value; }
		}

		private CIDWidthArray _cidWidthArray;
		public CIDWidthArray CIDWidthArray
		{
			get { return this._cidWidthArray; }
			set { this._cidWidthArray = value; }
		}

		public override void Write(Writer writer)
		{
			writer.Write(this._id);
			writer.Write(" 0 obj");
			writer.Write((byte)'\n');

			Atoms.Dictionary dic = new Atoms.Dictionary();
			dic.WrapBound = 1;
			dic.Add(new Atoms.Name(@"BaseFont"), new Atoms.Name(this._font.InternalName));
			dic.Add(new Atoms.Name(@"Subtype"), new Atoms.Name(@"CIDFontType2"));
			dic.Add(new Atoms.Name(@"Type"), new Atoms.Name(@"Font"));
			// Under the PDF standard, an Identity CIDToGIDMap means each CID is used directly as
			// the glyph index.
			dic.Add(new Atoms.Name(@"CIDToGIDMap"), new Atoms.Name(@"Identity"));
			dic.Add(new Atoms.Name(@"CIDSystemInfo"), new Atoms.Reference(this._cidSystemInfo));
			dic.Add(new Atoms.Name(@"FontDescriptor"), new Atoms.Reference(this._fontDescriptor));
			// W is the PDF widths key, and here it points to the separate CIDWidthArray object
			// instead of an inline array.
			dic.Add(new Atoms.Name(@"W"), new Atoms.Reference(this._cidWidthArray));
			dic.Write(writer);

			writer.Write((byte)'\n');
			writer.Write("endobj");
			writer.Write((byte)'\n');
		}
	}
}
