/*
 * Holds an ASN.1 octet string as raw bytes, converting strings with the platform default encoding.
 * Encode emits the OctetString tag, the length and the bytes. Decode peeks at the tag, then reads
 * the tag and the length, and cuts that many bytes off the front of the buffer.
 */
using System;
using System.Text;

namespace TorroVia.Encoding.Asn
{
	public class AsnOctetString : AsnObjectBase
	{
		byte[] _octetstring;
		public AsnOctetString(string octetstring):this(System.Text.Encoding.Default.GetBytes(octetstring))
		{
		}
		public AsnOctetString(byte[] octetstring)
		{
			_octetstring = octetstring;
		}
		public AsnOctetString()
		{
		}

		public string Value 
		{ 
			get
			{ 
				string ret = "";
				if(_octetstring != null)
				{
					ret = System.Text.Encoding.Default.GetString(_octetstring);
				}
				return ret;
			}
		}
		public byte[] ValueByteArray
		{
			get{return _octetstring;}
			set{_octetstring = value;}
		}
		
		public override byte[] Encode()
		{
			ByteBuffer octetstringb = new ByteBuffer();
			
			octetstringb.Write(AsnType.OctetString);
			
			if (_octetstring != null) 
			{
				octetstringb.Write(AsnLength.Encode((uint)_octetstring.Length));
				// line added to support empty strings
				if(_octetstring.Length > 0)
				{
					octetstringb.Write(_octetstring);
				}
			}
			else
			{
				// With no value set, a single zero length byte follows the tag.
				octetstringb.Write((byte)0x00);
			}
			
			return octetstringb.Cut(0,octetstringb.Length);
		}
		public override void Decode(ByteBuffer buffer)
		{
			if(AsnType.Decode(buffer, false) == AsnType.OctetString)
			{
				AsnType.Decode(buffer);
				uint length = AsnLength.Decode(buffer);
				// Cut removes the bytes, so the next object starts at index 0. It returns null
				// when no bytes remain or fewer remain than the length.
				byte[] bytes = buffer.Cut(0, (int)length);
				// fix in case of zero-length octetstring
				if(bytes == null)
				{
					bytes = new byte[0];
				}
				_octetstring = bytes;
			}
			else
			{
				throw new AsnException("Not an ASN.1 Octet String type");
			}
		}

	}
}
