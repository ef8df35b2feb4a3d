using System;

namespace TorroVia.Encoding.Asn
{
	public class AsnSet : AsnObjectBase
	{
		AsnObjectCollection _objects = new AsnObjectCollection();
		public AsnSet() : base()
		{
		}

		public AsnObjectCollection AsnObjects{ get{return _objects;} }

		public override byte[] Encode()
		{
			ByteBuffer sequenceobjb = new ByteBuffer();
			foreach(AsnObjectBase aob in _objects)
			{
				sequenceobjb.Write(aob.Encode());
			}
			ByteBuffer sequenceb = new ByteBuffer();
			sequenceb.Write(AsnType.SetOf);
			sequenceb.Write(AsnLength.Encode((uint)sequenceobjb.Length));
			sequenceb.Write(sequenceobjb.Cut(0,sequenceobjb.Length));
			return sequenceb.Cut(0,sequenceb.Length);
		}
		public override void Decode(ByteBuffer buffer)
		{
			if(AsnType.Decode(buffer, false) == AsnType.SetOf)
			{
				_objects.Clear();
				AsnType.Decode(buffer);
				bool indefinate = false;
				uint length = AsnLength.Decode(buffer);
				byte[] seqbytes = null;
				if(length > 0)
				{
					seqbytes = buffer.Cut(0, (int)length);
				}
				else
				{
					if(!AsnLength.Indefinate)
					{
						return; // empty set (length 0): its length byte is already read
					}
					else
					{
						seqbytes = buffer.Cut(0, buffer.Length);
						indefinate = true;
					}
				}
				ByteBuffer seqbuff = new ByteBuffer(seqbytes,false);
				byte type = 0x00;
				while(seqbuff.Length > 0)
				{
					type = AsnType.Decode(seqbuff, false);
					// we're assuming that looking for the zero directly after a sequence is
					// not the same as the default zero, since they're out of context
					if(indefinate && type == 0)
					{
						seqbuff.Cut(0,2);
						break;
					}

					AsnObjectBase obj = Application.CreateAsnObjectFromTag(type);
					if(obj != null)
					{
						obj.Decode(seqbuff);
						if(!obj.GetType().Equals(typeof(AsnSpecialZero)))
						{
							_objects.Add(obj);
						}
					}
					else
					{
						throw new AsnException("Unknown ASN.1 Type: " + type.ToString("X"));
					}
				}
				// pass back any extra data that we received
				// which was not part of this structure
				if(indefinate && type == 0)
				{
					buffer.Clear();
					buffer.Write(seqbuff.Cut(0,seqbuff.Length));
				}
			}
			else
			{
				throw new AsnException("Not an ASN.1 Sequence type");
			}
		}
	}
}
