/*
 * Encodes and decodes an ASN.1 sequence that holds an ordered list of child objects. Encode joins
 * each child's own encoding, then prefixes the sequence tag and the length of that joined body.
 * Decode checks the tag and consumes the tag and length, then cuts the body out of the buffer. It
 * decodes the children one by one through Application.CreateAsnObjectFromTag until the body runs
 * out or, for indefinite length, an end-of-contents marker appears.
 */
using System;

namespace TorroVia.Encoding.Asn
{
	public class AsnSequence : AsnObjectBase
	{
		private AsnObjectCollection _objects = new AsnObjectCollection();

		public AsnSequence()
		{
		}

		public AsnObjectCollection AsnObjects
		{
			get
			{
				return _objects;
			}
		}

		public override byte[] Encode()
		{
			ByteBuffer temp = new ByteBuffer();
			foreach(AsnObjectBase o in _objects)
			{
				temp.Write(o.Encode());
			}
			ByteBuffer buffer = new ByteBuffer();
			buffer.Write(AsnType.Sequence);
			buffer.Write(AsnLength.Encode((uint)temp.Length));
			buffer.Write(temp.Cut(0,temp.Length));
			return buffer.Cut(0,buffer.Length);
		}

		public override void Decode(ByteBuffer buffer)
		{
			// Reads the tag without consuming it, and the Decode call below removes it, so a
			// non-sequence tag leaves the buffer as it was.
			byte type = AsnType.Decode(buffer,false);
			if(type == AsnType.Sequence)
			{
                _objects.Clear();
				AsnType.Decode(buffer); // *=* This gets rid of the sequence type (we already know what it is)
				bool indefinateFlag = false;
				uint size = AsnLength.Decode(buffer);
				byte[] data = null;
				if(size > 0)
				{
					// Rejects a length larger than the bytes left in the buffer, so the Cut below
					// never runs past the data.
					if(size > buffer.Length)
					{
						throw new AsnException("ASN.1 Sequence length exceeds available data");
					}
					data = buffer.Cut(0,(int)size);
				}
				else
				{
                    // A zero length has two meanings: in the indefinite form the body runs to the
                    // end of the buffer, while otherwise the sequence is truly empty.
                    if(AsnLength.Indefinate)
					{
						data = buffer.Cut(0,buffer.Length);
						indefinateFlag = true;
					}
					else // Empty sequence (length 0): its length byte is already read
					{
						return;
					}
				}
				ByteBuffer temp = new ByteBuffer(data,false);
				byte newtype = 0;
				while(temp.Length > 0)
				{
					newtype = AsnType.Decode(temp,false);
					if(indefinateFlag && newtype == 0) // *=* This means end of seq with indefinate size
					{
						temp.Cut(0,2); // *=* need to take off 0x00 0x00
						break;
					}
					AsnObjectBase obj = Application.CreateAsnObjectFromTag(newtype);
					if(obj != null)
					{
						obj.Decode(temp);
						// AsnSpecialZero objects are decoded so their bytes are consumed, but they
						// are not kept as children.
						if(!obj.GetType().Equals(typeof(AsnSpecialZero)))
						{
							_objects.Add(obj);
						}
					}
					else
					{
						throw new AsnException("Unknown ASN.1 Type: "+newtype.ToString("X"));
					}
				}
				// In the indefinite form the whole remaining buffer was taken, so any bytes after
				// the end marker are written back into the caller's buffer for the next decoder.
				if(indefinateFlag && newtype == 0)
				{
					buffer.Clear();
					buffer.Write(temp.Cut(0,temp.Length));
					return;
				}
			}
			else
			{
				throw new AsnException("Not an ASN.1 Sequence type");
			}
		}
	}
}
