/*
 * Serializes an image as a standalone PDF object whose dictionary holds Width, Height, Length and,
 * for JPEG or Flate compression, Filter, ColorSpace and BitsPerComponent, followed by the
 * compressed pixel data as a stream. The image's own preferences choose both the compressor and
 * the colour converter, so the dictionary entries come from the same settings that produced the
 * bytes.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace Infragistics.Documents.Reports.PDF
{
	/// <summary>
	/// Class representing a PDF Thumbnail.
	/// </summary>
	internal class Thumbnail : Infragistics.Documents.Reports.PDF.Object
	{
		// Internal image object.
		private Infragistics.Documents.Reports.Graphics.Image _image;
		/// <summary>
		/// Class constructor.
		/// </summary>
		/// <param name="image">Internal image object.</param>
		public Thumbnail(Infragistics.Documents.Reports.Graphics.Image image)
		{
			if (image == null)
				throw new ArgumentNullException("image");
			_image = image;
		}
		/// <summary>
		/// Writes to PDF Writer.
		/// </summary>
		/// <param name="writer">The PDF writer</param>
		public override void Write(Infragistics.Documents.Reports.PDF.Writer writer)
		{
			// The object header uses the inherited id with generation 0 and is closed by the
			// endobj written last.
			writer.Write(_id);
			writer.Write(" 0 obj");
			writer.Write((byte)'\n');
			PDF.Atoms.Dictionary content = new PDF.Atoms.Dictionary();
			content.WrapBound = 1;
			content.Add(new PDF.Atoms.Name("Width"), new PDF.Atoms.Integer(_image.Width));
			content.Add(new PDF.Atoms.Name("Height"), new PDF.Atoms.Integer(_image.Height));
			// The image is compressed before the dictionary is finished because Length has to
			// describe the final byte count.
			MemoryStream ms = _image.Preferences.Compressor.Compress(_image, _image.Preferences.Converter);
			PDF.Encryptor e = writer.Encryptor;
			if (e != null)
			{
				// Rewind so the cipher reads the compressed data from its start; the encrypted
				// stream replaces it, so Length below counts encrypted bytes.
				ms.Position = 0;
				ms = PDF.Cipher.Encrypt(ms, e.Key, e.Document.Cipher);
			}
			content.Add(new PDF.Atoms.Name("Length"), new PDF.Atoms.Long(ms.Length));
			// Compressor types other than JPEG and Flate add no Filter or ColorSpace entries. For
			// example, a Flate image converted with BW is declared DeviceGray at 1 bit per
			// component, while Grey gets 8.
			switch (_image.Preferences.Compressor.Type)
			{
				case Infragistics.Documents.Reports.Graphics.CompressorType.JPEG:
				{
					content.Add(new PDF.Atoms.Name("Filter"), new PDF.Atoms.Name("DCTDecode"));
					content.Add(new PDF.Atoms.Name("ColorSpace"), new PDF.Atoms.Name("DeviceRGB"));
					content.Add(new PDF.Atoms.Name("BitsPerComponent"), new PDF.Atoms.Integer(8));
					break;
				}
				case Infragistics.Documents.Reports.Graphics.CompressorType.Flate:
				{
					content.Add(new PDF.Atoms.Name("Filter"), new PDF.Atoms.Name("FlateDecode"));
					switch (_image.Preferences.Converter.Type)
					{
						case Infragistics.Documents.Reports.Graphics.ConverterType.RGB:
						{
							content.Add(new PDF.Atoms.Name("ColorSpace"), new PDF.Atoms.Name("DeviceRGB"));
							content.Add(new PDF.Atoms.Name("BitsPerComponent"), new PDF.Atoms.Integer(8));
							break;
						}
						case Infragistics.Documents.Reports.Graphics.ConverterType.Grey:
						{
							content.Add(new PDF.Atoms.Name("ColorSpace"), new PDF.Atoms.Name("DeviceGray"));
							content.Add(new PDF.Atoms.Name("BitsPerComponent"), new PDF.Atoms.Integer(8));
							break;
						}
						case Infragistics.Documents.Reports.Graphics.ConverterType.BW:
						{
							content.Add(new PDF.Atoms.Name("ColorSpace"), new PDF.Atoms.Name("DeviceGray"));
							content.Add(new PDF.Atoms.Name("BitsPerComponent"), new PDF.Atoms.Integer(1));
							break;
						}
					}
					break;
				}
			}
			content.Write(writer);
			writer.Write((byte)'\n');
			writer.Write("stream");
			writer.Write((byte)'\r');
			writer.Write((byte)'\n');
			// Raw bytes bypass the writer's Hex or Escape formatting so the stream matches the
			// declared Length, while the writer's counter still advances.
			writer.WriteUnchecked(ms.ToArray());
			writer.Write((byte)'\r');
			writer.Write((byte)'\n');
			writer.Write("endstream");
			writer.Write((byte)'\n');
			writer.Write("endobj");
			writer.Write((byte)'\n');
		}
	}
}
