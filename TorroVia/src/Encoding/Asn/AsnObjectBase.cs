/*
 * Base for ASN.1 objects: subclasses supply Encode and Decode over a ByteBuffer, and the Stream
 * overload writes the encoded bytes.
 */
using System.IO;

namespace TorroVia.Encoding.Asn
{
	/**
	 * An abstract class to represent an
	 * ASN.1 object.
	 */
	public abstract class AsnObjectBase
	{
		AsnApplication _application;

		public abstract byte[] Encode();
		public abstract void Decode(ByteBuffer buffer);

		public AsnObjectBase()
		{
		}

		public AsnApplication Application
		{
			get{return _application;}
			set{_application = value;}
		}
		public int Encode(Stream stream)
		{
			// Returns 0 and writes nothing when Encode yields null.
			int ret = 0;
			byte[] b = Encode();
			if(b != null)
			{
				stream.Write(b,0,b.Length);
				ret = b.Length;
			}
			return ret;
		}
	}
}
