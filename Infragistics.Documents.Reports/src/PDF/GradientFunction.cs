namespace Infragistics.Documents.Reports.PDF
{
	using System;
	using System.IO;

	using Infragistics.Documents.Reports.PDF.Atoms;
	using Infragistics.Documents.Reports.Graphics;

	using Array = Infragistics.Documents.Reports.PDF.Atoms.Array;

	/// <summary>
	/// A gradient function is a @<see cref="IObject"/> that implements a color blending.<para>
	/// Function objects are used for multiple purposes in PDF. A gradient is any given
	/// set of colors. When a point is clicked inside a gradient, you must get a given
	/// color from the function. This is done using a <see cref="IObject"/> dictionary, which when supplied
	/// with a domain, returns a color. That's exactly what a gradient fill requires,
	/// and until someone does patterns with PostScript or creates PDF 2.0, a gradient
	/// fill is all we can do. So there's only one function type required: the <see cref="IObject"/> type.</para>
	/// </summary>
	internal class GradientFunction : Object
	{
		ColorBlend _blend;

		/// <summary>
		/// Initializes a new @<see cref="GradientFunction"/>.
		/// </summary>
		/// <param name="blend">is a @<see cref="ColorBlend"/>.</param>
		public GradientFunction(ColorBlend blend)
		{
			if (blend == null)
				throw new ArgumentNullException("blend");

			_blend = blend;
		}

		/// <summary>
		/// Converts color blend into an array that will be used for a gradient.
		/// </summary>
		/// <param name="length">is a length of array of final colors.</param>
		/// <returns>Returns an array of @<see cref="Color"/>.</returns>
		private Color[] CreateGradient(Int32 length)
		{
			// Fills length colours by linear interpolation between consecutive blend stops and
			// pads everything after the last stop with the last colour. Stops are assumed to be in
			// ascending Position order within 0 to 1.
			Color[] colors = new Color[length];

			Int32 index = 0;
			Int32 pos = 0;
            Int32 cnt = _blend.Count;

			while (index < length)
			{
				if (pos < cnt - 1)
				{
					Color c1 = _blend[pos].Color;
					Color c2 = _blend[pos + 1].Color;

					// A stop's sample index is its Position times length, truncated; with length
					// 35, Position 0.5 gives index 17.
					Int32 posx = (Int32)(_blend[pos + 1].Position * length);

					float distance = (float)(posx - index);
					// Guards against division by zero when two stops fall on the same index. No
					// samples are emitted for that segment anyway.
					if (distance == 0.0f)
					{
						distance = 1.0f;
					}

					float redstepx = (float)(c2.R - c1.R) / distance;
					float greenstep = (float)(c2.G - c1.G) / distance;
					float bluestep = (float)(c2.B - c1.B) / distance;

					float red = c1.R;
					float green = c1.G;
					float blue = c1.B;


					while (index < posx)
					{
						// The byte cast truncates, so accumulated float error can leave a channel
						// one step below the target colour.
						colors[index] = new Color((Byte)(red),
							(Byte)(green), (Byte)(blue));

						red += redstepx;
						green += greenstep;
						blue += bluestep;
						index++;
					}

					pos++;
				}
				else
				{
					Color c = _blend[pos].Color;

					while (index < length)
					{
						colors[index] = c;
						index++;
					}
				}
			}

			return colors;
		}

		/// <summary>
		/// Writes a <see cref="GradientFunction"/> to the provided @<see cref="Writer"/>.
		/// </summary>
		/// <param name="writer">is a @<see cref="Writer"/> to write to.</param>
		public override void Write(Writer writer)
		{
			writer.Write(_id);
			writer.Write(" 0 obj");
			writer.Write((Byte)0x0A);

			Dictionary dictionary = new Dictionary();
			dictionary.WrapBound = 1;

			// Type-type of function (sampled, interpolates, postscript, stitched)
			dictionary.Add(new Name("FunctionType"), new Integer(0));

			// 1,2,4, 8, 12, 16, 24, 32 -number of bits to represent each element in
			// the Contents Stream vector.
			dictionary.Add(new Name("BitsPerSample"), new Integer(8));

			Array domain = new Array();
			domain.Add(new Integer(0));
			domain.Add(new Integer(1));

			dictionary.Add(new Name("Domain"), domain);

			// 35 samples are the sampling resolution of the gradient; Size and Encode below are
			// derived from this value and must stay in step with it.
			Int32 count = 35;

			Color[] colors = CreateGradient(count);

			// Array of 1 integer, number of samples in this gradient.
			Array size = new Array();
			size.Add(new Integer(count));

			dictionary.Add(new Name("Size"), size);

			Array encode = new Array();
			encode.Add(new Integer(0));
			// Encode maps the domain 0 to 1 onto sample indices 0 to count-1.
			encode.Add(new Integer(count - 1));

			dictionary.Add(new Name("Encode"), encode);

			// Three 0 to 1 pairs give an RGB output: each byte sample is scaled into that range.
			Array range = new Array();
			range.Add(new Integer(0));
			range.Add(new Integer(1));

			range.Add(new Integer(0));
			range.Add(new Integer(1));

			range.Add(new Integer(0));
			range.Add(new Integer(1));

			dictionary.Add(new Name("Range"), range);

			MemoryStream contentStream = new MemoryStream();
			for (Int32 i = 0; i < count; i++)
			{
				Color color = colors[i];

				contentStream.WriteByte(color.R);
				contentStream.WriteByte(color.G);
				contentStream.WriteByte(color.B);
			}

			contentStream.Position = 0;

			// The samples are deflated first and encrypted second, matching the FlateDecode filter
			// declared below.
			contentStream = _document.Compressor.Deflate(contentStream);

			// Encrypt the string using the specified key.
			Encryptor encryptor = writer.Encryptor;
			if (encryptor != null)
			{
				contentStream.Position = 0;
				contentStream = Cipher.Encrypt(contentStream,
					encryptor.Key, encryptor.Document.Cipher);
			}

			dictionary.Add(new Name("Length"), new Long(contentStream.Length));
			dictionary.Add(new Name("Filter"), new Name("FlateDecode"));

			dictionary.Write(writer);
			writer.Write((Byte)0x0A);
			writer.Write("stream");
			writer.Write((Byte)0x0D);
			writer.Write((Byte)0x0A);
			writer.WriteUnchecked(contentStream.ToArray());
			writer.Write((Byte)0x0D);
			writer.Write((Byte)0x0A);
			writer.Write("endstream");
			writer.Write((Byte)0x0A);
			writer.Write("endobj");
			writer.Write((Byte)0x0A);
		}
	}
}
