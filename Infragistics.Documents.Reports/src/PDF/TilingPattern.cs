/*
 * Emits a coloured tiling pattern that repeats one image across an area. The constructor keeps the
 * caller's image, AddNotify exchanges it for the document's shared PDF image object, and Write
 * references that object from the pattern's resources and draws it once inside the pattern cell.
 * AddNotify has to run before Write, since Write asks the shared image for its resource name.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace Infragistics.Documents.Reports.PDF
{
	/// <summary>
	/// Class representing a PDF Pattern.
	/// </summary>
	internal class TilingPattern : Infragistics.Documents.Reports.PDF.Pattern
	{
		/// <summary>
		/// Class constructor.
		/// </summary>
		/// <param name="index">The index of the pattern.</param>
		/// <param name="image">The source image.</param>
		public TilingPattern(int index, Infragistics.Documents.Reports.Graphics.Image image)
			: base(index)
		{
			if (image == null)
				throw new ArgumentNullException("image");
			_internalImage = image;
		}

		/// <summary>
		/// Adds a notification to the object.
		/// </summary>
		public override void  AddNotify()
		{
			// Looks up the document-level image for this source image; Write dereferences the
			// result both for the resource entry and for drawing.
			_image = _document.GetImage(_internalImage);
		}

		/// <summary>
		/// Writes to PDF Writer.
		/// </summary>
		/// <param name="writer">The PDF writer</param>
		public override void  Write(Infragistics.Documents.Reports.PDF.Writer writer)
		{
			writer.Write(_id);
			writer.Write(" 0 obj");
			writer.Write((byte)'\n');
			PDF.Atoms.Dictionary content = new PDF.Atoms.Dictionary();
			content.WrapBound = 1;
			content.Add(new PDF.Atoms.Name("Type"), new PDF.Atoms.Name("Pattern"));
			// PatternType 1 is a tiling pattern, PaintType 1 means the cell paints its own
			// colours, and TilingType 1 asks for constant spacing.
			content.Add(new PDF.Atoms.Name("PatternType"), new PDF.Atoms.Integer(1));
			content.Add(new PDF.Atoms.Name("PaintType"), new PDF.Atoms.Integer(1));
			content.Add(new PDF.Atoms.Name("TilingType"), new PDF.Atoms.Integer(1));
			// The cell box and both steps equal the image size, so tiles abut with no gap: a 40 by
			// 30 image repeats every 40 units across and every 30 units up.
			content.Add(new PDF.Atoms.Name("BBox"), new PDF.Atoms.Rectangle(0, 0, _internalImage.Width, _internalImage.Height));
			content.Add(new PDF.Atoms.Name("XStep"), new PDF.Atoms.Real(_internalImage.Width));
			content.Add(new PDF.Atoms.Name("YStep"), new PDF.Atoms.Real(_internalImage.Height));
			PDF.Atoms.Array matrix = new PDF.Atoms.Array();
			// The inherited matrix is written in the order M11, M12, M21, M22, OffsetX, OffsetY,
			// mapping pattern space into the parent content's default space.
			matrix.Add(new Atoms.Real(_matrix.M11));
			matrix.Add(new PDF.Atoms.Real(_matrix.M12));
			matrix.Add(new PDF.Atoms.Real(_matrix.M21));
			matrix.Add(new PDF.Atoms.Real(_matrix.M22));
			matrix.Add(new PDF.Atoms.Real(_matrix.OffsetX));
			matrix.Add(new PDF.Atoms.Real(_matrix.OffsetY));
			content.Add(new PDF.Atoms.Name("Matrix"), matrix);
			PDF.Atoms.Dictionary resources = new PDF.Atoms.Dictionary();
			resources.WrapBound = 1;
			PDF.Atoms.Array procSet = new PDF.Atoms.Array();
			procSet.Add(new PDF.Atoms.Name("PDF"));
			procSet.Add(new PDF.Atoms.Name("ImageC"));
			resources.Add(new PDF.Atoms.Name("ProcSet"), procSet);
			PDF.Atoms.Dictionary image = new PDF.Atoms.Dictionary();
			image.Add(new PDF.Atoms.Name(_image.ResourceName()), new Atoms.Reference(_image));
			resources.Add(new PDF.Atoms.Name("XObject"), image);
			content.Add(new PDF.Atoms.Name("Resources"), resources);
			PDF.Stream stream = new Infragistics.Documents.Reports.PDF.Stream();
			stream.Document = _document;
			PDF.Operators.StateOperator state = new Infragistics.Documents.Reports.PDF.Operators.StateOperator();
			PDF.Operators.ImageOperator image2 = new PDF.Operators.ImageOperator();
			Infragistics.Documents.Reports.PDF.Operators.Semaphore semaphore = new PDF.Operators.Semaphore(stream);
			// Graphics state is saved before the image is drawn at the origin with the cell's size
			// and restored afterwards, so drawing the image leaves no state behind in the cell's
			// content.
			semaphore.Select(state);
			state.Save();
			semaphore.Select(image2);
			image2.SetPosition(0, 0);
			image2.SetSize(_internalImage.Width, _internalImage.Height);
			image2.OutImage(_image);
			semaphore.Select(state);
			state.Restore();
			semaphore.Select(null);
			// Writes the dictionary together with the content stream built above.
			stream.Write(writer, content);
			writer.Write((byte)'\n');
			writer.Write("endobj");
			writer.Write((byte)'\n');
		}

		// original image
		private Infragistics.Documents.Reports.Graphics.Image _internalImage;
		// internal Singleton image object
		private PDF.Image _image;
	}
}
