namespace Infragistics.Documents.Reports.PDF
{
	using System;
	using System.IO;

	using Infragistics.Documents.Reports.PDF.Atoms;
	using Infragistics.Documents.Reports.Graphics;

	using String = System.String;
	using Array = Infragistics.Documents.Reports.PDF.Atoms.Array;

	/// <summary>
	/// The <see cref="Image"/>.<para>
	/// An Image object is a PDF stream that contains sampled visual data.</para><para>
	/// PDF defines sampled images independently of the display medium (that is, as
	/// a grid of abstract sample values), leaving it up to the PDF consumer
	/// application to reconstruct the image as well as possible on a particular
	/// device. The sample values may reside in a PDF file or may be obtained
	/// from an external file.</para>
	/// </summary>
	internal class Image : Object
	{
		Int32 _index;
		Object _softMaskReference;
		bool _isSoftMask;

		Reports.Graphics.Image _image;
		Color _transparentColor;

		/// <summary>
		/// Initializes new @<see cref="Image"/>.
		/// </summary>
		/// <param name="index">is an index of the image.</param>
		/// <param name="image">is a graphic image.</param>
		public Image(Int32 index, Reports.Graphics.Image image)
		{
			if (image == null)
				throw new ArgumentNullException("image");

			_index = index;
			_image = image;
		}

		/// <summary>
		/// Sets the transparent color.
		/// </summary>
		public Color TransparentColor
		{
			set { _transparentColor = value; }
		}

		/// <summary>
		/// Sets the reference to the soft mask.
		/// </summary>
		public Object SoftMaskReference
		{
			set	{ _softMaskReference = value; }
		}
		
		/// <summary>
		/// Sets the flag indicates whether this image is a soft mask.
		/// </summary>
		public bool IsSoftMask
		{
			set { _isSoftMask = value; }
		}

		/// <summary>
		/// Returns the resource name of the image for the PDF content stream.
		/// </summary>
		/// <returns>Returns a resource name.</returns>
		public String ResourceName()
		{
			return "I" + _index.ToString();
		}

		/// <summary>
		/// Writes a <see cref="Image"/> to the provided @<see cref="Writer"/>.
		/// </summary>
		/// <param name="writer">is a @<see cref="Writer"/> to write to.</param>
		public override void Write(Writer writer)
		{
			writer.Write(_id);
			writer.Write(" 0 obj");
			// The object header ends in a line feed so the dictionary starts on its own line.
			writer.Write((Byte)0x0A);

			Dictionary dictionary = new Dictionary();
			dictionary.WrapBound = 1;

			// Name is only permitted in external objects
			dictionary.Add(new Name("Name"), new Name(this.ResourceName()));
			// The value of Type is permitted only for the XObject objects
			dictionary.Add(new Name("Type"), new Name("XObject"));
			dictionary.Add(new Name("Subtype"), new Name("Image"));

			// Write a specified width and height
			dictionary.Add(new Name("Width"), new Integer(_image.Width));
			dictionary.Add(new Name("Height"), new Integer(_image.Height));

			// Write a referenced soft mask if one is.
			if (_softMaskReference != null) {
				// An image that refers to a soft mask takes its transparency from that mask, so no
				// colour-key Mask is added below in this case.
				dictionary.Add(new Name("SMask"), new Reference(_softMaskReference));
			} 	// Write a specified matte color if there is a soft mask.
				else if (_isSoftMask) {
				// A soft mask gets a black Matte entry of three zeros, one per component of the
				// DeviceRGB colour space it is paired with.
				Array matte = new Array();
				matte.Add(new Integer(0));
				matte.Add(new Integer(0));
				matte.Add(new Integer(0));
				dictionary.Add(new Name("Matte"), matte);
			}

			MemoryStream data = _image.Preferences.Compressor.
				Compress(_image, _image.Preferences.Converter);

			// Encryption happens after compression, so Length must be taken from the encrypted
			// stream rather than from the compressed one.
			Encryptor encryptor = writer.Encryptor;
			if (encryptor != null) {
				data.Position = 0;
				data = Cipher.Encrypt(data,	encryptor.Key, encryptor.Document.Cipher);
			}

			// Length counts only the bytes between the stream and endstream keywords, not the
			// surrounding CR LF pairs.
			dictionary.Add(new Name("Length"), new Long(data.Length));

			// The Filter, ColorSpace and BitsPerComponent entries must agree with what the
			// compressor and converter actually produced, or a reader will decode the samples
			// wrongly.
			switch(_image.Preferences.Compressor.Type) {
				case CompressorType.JPEG: {
					dictionary.Add(new Name("Filter"), new Name("DCTDecode"));
					dictionary.Add(new Name("ColorSpace"), new Name("DeviceRGB"));
					dictionary.Add(new Name("BitsPerComponent"), new Integer(8));
					break;
				}
				case CompressorType.Flate: {
					dictionary.Add(new Name("Filter"), new Name("FlateDecode"));

					switch(_image.Preferences.Converter.Type) {
						case ConverterType.RGB:
							dictionary.Add(new Name("ColorSpace"), new Name("DeviceRGB"));
							dictionary.Add(new Name("BitsPerComponent"), new Integer(8));
							break;

						case ConverterType.Grey:
							dictionary.Add(new Name("ColorSpace"), new Name("DeviceGray"));
							dictionary.Add(new Name("BitsPerComponent"), new Integer(8));
							break;

						case ConverterType.BW:
							dictionary.Add(new Name("ColorSpace"), new Name("DeviceGray"));
							dictionary.Add(new Name("BitsPerComponent"), new Integer(1));
							break;
					}
					break;
				}
			}

			// Write a specified transpatent color if it exists.
			if (_transparentColor != null && !_isSoftMask && _softMaskReference == null) {
				Byte R = _transparentColor.R;
				Byte G = _transparentColor.G;
				Byte B = _transparentColor.B;
				// Convert color to the same conversion type as ConverterType.Grey
				Int32 grey = (R * 3 + G * 6 + B) / 10;

				Array mask = new Array();

				// A colour-key Mask holds a min and max pair for each component; here min equals
				// max, so only that exact colour is masked.
				if(_image.Preferences.Compressor.Type == CompressorType.JPEG) {
					// The JPEG compressor always returns RGB
					mask.Add(new Integer(R));
					mask.Add(new Integer(R));
					mask.Add(new Integer(G));
					mask.Add(new Integer(G));
					mask.Add(new Integer(B));
					mask.Add(new Integer(B));
				} else {
					switch(_image.Preferences.Converter.Type) {
						case ConverterType.RGB:
							mask.Add(new Integer(R));
							mask.Add(new Integer(R));
							mask.Add(new Integer(G));
							mask.Add(new Integer(G));
							mask.Add(new Integer(B));
							mask.Add(new Integer(B));
							break;

						case ConverterType.Grey:
							mask.Add(new Integer(grey));
							mask.Add(new Integer(grey));
							break;

						case ConverterType.BW:
							// For 1-bit samples the grey value is turned into 0 or 1 as the converter does.
							BWImageConverter bw = (BWImageConverter)_image.Preferences.Converter;
							Int32 bit = (grey > bw.Level) != bw.Invert ? 1 : 0;
							mask.Add(new Integer(bit));
							mask.Add(new Integer(bit));
							break;
					}
				}

				dictionary.Add(new Name("Mask"), mask);
			}
			
			dictionary.Write(writer);
			writer.Write((Byte)0x0A);
			writer.Write("stream");
			// The stream keyword is followed by CR LF before the raw bytes, which are written
			// unescaped.
			writer.Write((Byte)0x0D);
			writer.Write((Byte)0x0A);
			writer.WriteUnchecked(data.ToArray());
			writer.Write((Byte)0x0D);
			writer.Write((Byte)0x0A);
			writer.Write("endstream");
			writer.Write((Byte)0x0A);
			writer.Write("endobj");
			writer.Write((Byte)0x0A);
		}
	}
}
