using System;
using System.IO;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using Infragistics.Documents.Reports.PDF.Atoms;

namespace Infragistics.Documents.Reports.PDF
{
	/// <summary>
	/// The signature dictionary. It is written with room for the signature; once the whole file
	/// is written, Apply fills in the byte range and a detached PKCS #7 signature of every byte
	/// outside the Contents string.
	/// </summary>
	internal class Signature : Object
	{
		/// <summary>
		/// Hex digits kept for the signature; a signature with its certificate chain fits.
		/// </summary>
		private const int ContentsLength = 16384;
		private const int RangeWidth = 10;

		private X509Certificate2 _certificate;
		private string _reason;
		private string _location;
		private string _contactInfo;
		private long _rangePosition;
		private long _contentsPosition;

		public Signature(X509Certificate2 certificate, string reason, string location, string contactInfo)
		{
			if (certificate == null)
				throw new ArgumentNullException("certificate");
			_certificate = certificate;
			_reason = reason;
			_location = location;
			_contactInfo = contactInfo;
		}

		public override void Write(Writer writer)
		{
			writer.Write(_id);
			writer.Write(" 0 obj");
			writer.Write((byte)'\n');
			writer.Write("<<");
			writer.Write((byte)'\n');
			writer.Write("/Type /Sig /Filter /Adobe.PPKLite /SubFilter /adbe.pkcs7.detached");
			writer.Write((byte)'\n');
			writer.Write("/ByteRange [");
			_rangePosition = writer.Counter;
			writer.Write(new string(' ', 4 * (RangeWidth + 1)));
			writer.Write("]");
			writer.Write((byte)'\n');
			writer.Write("/Contents ");
			_contentsPosition = writer.Counter;
			writer.Write("<" + new string('0', ContentsLength) + ">");
			writer.Write((byte)'\n');
			WriteText(writer, "Reason", _reason);
			WriteText(writer, "Location", _location);
			WriteText(writer, "ContactInfo", _contactInfo);
			WriteText(writer, "M", "D:" + DateTime.Now.ToString("yyyyMMddHHmmss"));
			writer.Write(">>");
			writer.Write((byte)'\n');
			writer.Write("endobj");
			writer.Write((byte)'\n');
		}

		private static void WriteText(Writer writer, string key, string value)
		{
			if (string.IsNullOrEmpty(value))
				return;
			new Name(key).Write(writer);
			writer.Write(" ");
			new Atoms.String(value).Write(writer);
			writer.Write((byte)'\n');
		}

		/// <summary>
		/// Signs the finished file held in the writer's memory stream.
		/// </summary>
		public void Apply(Writer writer)
		{
			MemoryStream stream = (MemoryStream)writer.Stream;
			byte[] file = stream.ToArray();

			long contentsEnd = _contentsPosition + ContentsLength + 2;
			long[] range = { 0, _contentsPosition, contentsEnd, file.Length - contentsEnd };
			string rangeText = string.Empty;
			foreach (long value in range)
				rangeText += value.ToString().PadLeft(RangeWidth) + " ";
			byte[] rangeBytes = System.Text.Encoding.ASCII.GetBytes(rangeText.TrimEnd());
			Buffer.BlockCopy(rangeBytes, 0, file, (int)_rangePosition, rangeBytes.Length);

			byte[] signed = new byte[range[1] + range[3]];
			Buffer.BlockCopy(file, 0, signed, 0, (int)range[1]);
			Buffer.BlockCopy(file, (int)range[2], signed, (int)range[1], (int)range[3]);

			SignedCms cms = new SignedCms(new ContentInfo(signed), true);
			cms.ComputeSignature(new CmsSigner(_certificate));
			byte[] signature = cms.Encode();
			if (signature.Length * 2 > ContentsLength)
				throw new InvalidOperationException("The signature does not fit into the space kept for it.");

			string hex = BitConverter.ToString(signature).Replace("-", string.Empty);
			byte[] hexBytes = System.Text.Encoding.ASCII.GetBytes(hex);
			Buffer.BlockCopy(hexBytes, 0, file, (int)_contentsPosition + 1, hexBytes.Length);

			stream.SetLength(0);
			stream.Write(file, 0, file.Length);
		}
	}

	/// <summary>
	/// The invisible form field that holds the document's signature.
	/// </summary>
	internal class SignatureField : Object
	{
		private Signature _signature;

		public SignatureField(Signature signature)
		{
			_signature = signature;
		}

		public override void AddNotify()
		{
			_document.Add(_signature);
		}

		public override void Write(Writer writer)
		{
			writer.Write(_id);
			writer.Write(" 0 obj");
			writer.Write((byte)'\n');
			Dictionary d = new Dictionary();
			d.WrapBound = 1;
			d.Add(new Name("Type"), new Name("Annot"));
			d.Add(new Name("Subtype"), new Name("Widget"));
			d.Add(new Name("FT"), new Name("Sig"));
			d.Add(new Name("Rect"), new Atoms.Rectangle(0, 0, 0, 0));
			d.Add(new Name("T"), new Atoms.String("Signature1"));
			// 132: print and locked.
			d.Add(new Name("F"), new Integer(132));
			d.Add(new Name("V"), new Reference(_signature));
			d.Write(writer);
			writer.Write((byte)'\n');
			writer.Write("endobj");
			writer.Write((byte)'\n');
		}
	}
}
