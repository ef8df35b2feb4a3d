using System;
using System.IO;

namespace TorroVia
{
	/// <summary>
	/// This object implements the BasicEncodingRules, which
	/// translates C# variables into byte sequences.
	/// </summary>
	public class BasicEncodingRules
	{
	
		//
		//Decoding Methods
		//

		/// <summary>
		/// Used to decode a Subidentifier for the ASN.1 Encoded OID.
		/// </summary>
		/// <param name="memorystream">The MemoryStream to pull the Subidentifier from.</param>
		/// <returns></returns>
		private static uint ToSid(MemoryStream memorystream)
		{
			uint ret;
			byte val = (byte)memorystream.ReadByte();
			ret = (byte)(val & 0x7F);
			
			while((val & 0x80) != 0)
			{
				ret <<= 7;
				int next = memorystream.ReadByte();
				if(next < 0)
					throw new EndOfStreamException("The OID ends inside a subidentifier.");
				val = (byte)next;
				ret |= (byte)(val & 0x7F);
			}

			return ret;
		}

		/// <summary>
		/// Used to truncate the size of a byte[] that comes from a MemoryStream.
		/// </summary>
		/// <param name="memorystream">The MemoryStream to truncate.</param>
		/// <returns></returns>
		private static byte[] TruncateToByteArray(MemoryStream memorystream)
		{
			int tbs = (int)memorystream.Length;
			byte[] newret = new byte[tbs];
			byte[] mb = memorystream.GetBuffer();
			for(int t = 0; t < newret.Length; t++)
			{
				newret[t] = mb[t];
			}
			return newret;
		}

		/// <summary>
		/// Used to reverse the order of a byte[] which comes from a MemoryStream.
		/// </summary>
		/// <param name="memorystream">The MemoryStream which holds the byte[] to reverse.</param>
		/// <returns></returns>
		private static byte[] ReverseMemoryStreamBuffer(MemoryStream memorystream)
		{
			byte[] ret = null;
			byte[] mb = memorystream.GetBuffer();
			if(memorystream.Length > 0) // guards against an infinite loop on an empty stream
			{
				bool stop = false;
				ulong i = 0;
				ulong pos = (ulong)(memorystream.Length -1);
				ret = new byte[memorystream.Length];
				while(!stop)
				{
					if(pos == 0) // stop after the first byte, the unsigned position
					{ // can never become negative
						stop = true;
					}
					ret[i] = mb[pos];
					pos--;
					i++;
				}
			}
			return ret;
		}

		//
		//Encoding Methods
		//

		/// <summary>
		/// Used to encode a data type.
		/// </summary>
		/// <param name="tag">The type to encode.</param>
		/// <returns>Byte[]</returns>
		public static byte[] FromTag(byte tag)
		{
			byte[] ret = new byte[1];
			ret[0] = tag;
			return ret;
		}

		
		/// <summary>
		/// Used to encode the null type.
		/// </summary>
		/// <returns>Byte[]</returns>
		public static byte[] FromNull()
		{
			byte[] ret = new byte[1];
			ret[0] = 0x00;
			return ret;
		}
	
		/// <summary>
		/// Used to encode a byte length.
		/// </summary>
		/// <param name="length">The length to encode.</param>
		/// <returns>byte[]</returns>
		public static byte[] FromLength(ulong length)
		{
			byte num_bytes = 0x81;
			MemoryStream ms = new MemoryStream();
			if(length > 0x7F)
			{
				ms.WriteByte((byte)length);
				while((length = (length >> 0x08)) != 0)
				{
					ms.WriteByte((byte)length);
					num_bytes++;
				}
				ms.WriteByte(num_bytes);
			}
			else
			{
				ms.WriteByte((byte)length);
			}
			return ReverseMemoryStreamBuffer(ms);
		}

		
		/// <summary>
		/// Used to encode a 32 bit integer.
		/// </summary>
		/// <param name="val">The value to encode.</param>
		/// <returns> byte[]</returns>
		public static byte[] FromInteger32(int val)
		{
			MemoryStream memorystream = new MemoryStream();
			byte num_bytes = 1;
		
			uint test = (uint)val >>7;
			memorystream.WriteByte((byte)(val));
			for(; test != 0; test >>= 8)
			{
				val >>= 8;
				memorystream.WriteByte((byte)(val));
				num_bytes++;
			}
			memorystream.WriteByte(num_bytes);
			return ReverseMemoryStreamBuffer(memorystream);
		}

		/// <summary>
		/// Used to encode a Unsigned32 (this is an application type).
		/// </summary>
		/// <param name="val">The value to encode.</param>
		/// <returns> byte[]</returns>
		public static byte[] FromUnsignedInteger32(uint val)
		{
			MemoryStream memorystream = new MemoryStream();
			byte num_bytes = 1;
			
			memorystream.WriteByte((byte)(val));
			while((val = (val >> 7)) != 0)
			{
				val >>= 1;
				memorystream.WriteByte((byte)(val));
				num_bytes++;
			}
			memorystream.WriteByte(num_bytes);
			return ReverseMemoryStreamBuffer(memorystream);
		}

		/// <summary>
		/// Used to encode a Counter64 value.
		/// </summary>
		/// <param name="val">The value to encode.</param>
		/// <returns> byte[]</returns>
		public static byte[] FromUnsignedInteger64(ulong val)
		{
			MemoryStream memorystream = new MemoryStream();
			byte num_bytes = 1;
			memorystream.WriteByte((byte)(val));
			while((val = (val >> 7)) != 0)
			{
				val >>= 1;
				memorystream.WriteByte((byte)(val));
				num_bytes++;
			}
			memorystream.WriteByte(num_bytes);
			return ReverseMemoryStreamBuffer(memorystream);
		}


		/// <summary>
		/// Used to encode the Object Identifier for SNMP.
		/// </summary>
		/// <param name="oid">The string representation of the OID to encode.</param>
		/// <returns>byte[]</returns>
		public static byte[] FromOID(string oid)
		{
			byte[] ret = null;
			// the data is written in reverse order, so it is
			// reversed and prefixed with its length once all
			// subidentifiers have been encoded
			MemoryStream memorystream = new MemoryStream();
			string[] soid = oid.Split(new char[]{'.'});
			if(soid.Length > 0)
			{
				bool stop = false;
				uint subid = 0;
				uint byteCount = 0;
				bool writeit;
				for(int i = soid.Length - 1; !stop; i--)
				{
					writeit = false;
					if(i == 0)
					{
						stop = true;
						subid = UInt32.Parse(soid[i]);
						subid *= 40;
						if(soid.Length > 1)
						{
							subid += UInt32.Parse(soid[i+1]);
						}
						writeit = true;
					}
					else if(i > 1)
					{
						subid = UInt32.Parse(soid[i]);
						writeit = true;
					}
					if(writeit)
					{
						byteCount++;
						memorystream.WriteByte((byte)(subid & 0x7F));
						while((subid = (subid >> 7)) != 0)
						{
							byteCount++;
							memorystream.WriteByte((byte)(subid | 0x80));
						}
					}
				}
				byte[] length = FromLength(byteCount);
				byte[] overalldata = ReverseMemoryStreamBuffer(memorystream);
				memorystream.SetLength(0);
				memorystream.Write(length, 0, length.Length);
				memorystream.Write(overalldata, 0, overalldata.Length);
				// must truncate array before we return it
				ret = TruncateToByteArray(memorystream);
			}
			return ret;
		}

		
		/// <summary>
		/// Used to encode an OctetString.
		/// </summary>
		/// <param name="octet">The string to encode.</param>
		/// <returns>byte[]</returns>
		public static byte[] FromOctetString(string octet)
		{
			byte[] ret = null;
			if(octet.Length > 0)
			{
				// we'll do this encoding using an ASCII character mapping
				// to convert the string into an array of bytes
				byte[] tmp = new System.Text.ASCIIEncoding().GetBytes(octet);
				
				// encode the length of the OctetString before the data
				byte[] octetlength = FromLength((ulong)tmp.Length); // length of string we are transmitting

				MemoryStream memorystream = new MemoryStream();
				memorystream.Write(octetlength, 0, octetlength.Length);
				memorystream.Write(tmp, 0, tmp.Length);
				// must truncate array before we return it
				ret = TruncateToByteArray(memorystream);
			}
			return ret;
		}

		/// <summary>
		/// Used to encode an IP Address.
		/// </summary>
		/// <param name="ipaddress">The string to encode.</param>
		/// <returns>byte[]</returns>
		public static byte[] FromIpAddress(string ipaddress)
		{
			byte[] ret = null;
			string[] sipaddr = ipaddress.Split(new char[]{'.'});
			if(sipaddr.Length == 4)
			{
				MemoryStream memorystream = new MemoryStream();
				byte[] octlen = FromLength(4);
				memorystream.Write(octlen, 0, octlen.Length);
				for(int i = 0; i < 4; i++)
				{
					memorystream.WriteByte(Byte.Parse(sipaddr[i]));
				}
				// must truncate array before we return it
				ret = TruncateToByteArray(memorystream);
			}	
			return ret;
		}

		/// <summary>
		/// Used to decode a tag.
		/// </summary>
		/// <param name="memorystream">MemoryStream to decode from.</param>
		/// <returns>byte</returns>
		public static byte ToTag(MemoryStream memorystream)
		{
			return (byte)memorystream.ReadByte();
		}

		/// <summary>
		/// Used to decode a null.
		/// </summary>
		/// <param name="memorystream">MemoryStream to decode from.</param>
		/// <returns>byte</returns>
		public static byte ToNull(MemoryStream memorystream)
		{
			return (byte)memorystream.ReadByte();
		}
		
		/// <summary>
		/// Used to decode a byte length.
		/// </summary>
		/// <param name="memorystream">MemoryStream to decode from.</param>
		/// <returns>ulong</returns>
		public static ulong ToLength(MemoryStream memorystream)
		{
			ulong Ret = 0;
			byte val = (byte)memorystream.ReadByte();
			if(val < 128) // it was 0x80
				Ret = val;
			else
			{
				ulong r = (byte)memorystream.ReadByte();
				val &= 0x7F; // don't care about the high bit
				val -= 1; // ignore 10000000b - 1 byte
				while(val > 0)
				{
					r <<= 8;
					r |= (byte)memorystream.ReadByte();
					val--;
				}
				Ret = r;
			}
			return Ret;
		}
		

		/// <summary>
		/// Used to decode a 32 bit integer.
		/// </summary>
		/// <param name="memorystream">MemoryStream to decode from.</param>
		/// <returns>int</returns>
		public static int ToInteger32(MemoryStream memorystream)
		{
			ulong length = ToLength(memorystream);
			int Ret = 0;
			
			if(length > 0)
			{
				Ret = (sbyte)memorystream.ReadByte(); // the first byte carries the sign
				length--;
				while(length > 0)
				{
					Ret <<= 8;
					Ret |= (byte)memorystream.ReadByte();
					length--;
				}
			}

			return Ret;
		}

		/// <summary>
		/// Used to decode a Unsigned32.
		/// </summary>
		/// <param name="memorystream">MemoryStream to decode from.</param>
		/// <returns>uint</returns>
		public static uint ToUnsignedInteger32(MemoryStream memorystream)
		{
			return (uint)ToUnsignedInteger64(memorystream);
		}

		/// <summary>
		/// Used to decode a Counter64.
		/// </summary>
		/// <param name="memorystream">MemoryStream to decode from.</param>
		/// <returns>ulong</returns>
		public static ulong ToUnsignedInteger64(MemoryStream memorystream)
		{
			ulong length = ToLength(memorystream);
			ulong Ret = 0;
			
			if(length > 0)
			{
				Ret = (byte)memorystream.ReadByte();
				length--;
				while(length > 0)
				{
					Ret <<= 8;
					Ret |= (byte)memorystream.ReadByte();
					length--;
				}
			}

			return Ret;
		}

		
		/// <summary>
		/// Used to decode an Object Identifier.
		/// </summary>
		/// <param name="memorystream">MemoryStream to decode from.</param>
		/// <returns>string</returns>
		public static string ToOID(MemoryStream memorystream)
		{
			string ret = "";
			MemoryStream tmpstream = new MemoryStream();
			ulong tmp = 0;

			ulong length = ToLength(memorystream);
			uint id;

			for(tmp = 0; tmp < length; tmp++)
			{
				tmpstream.WriteByte((byte)memorystream.ReadByte());
			}
			tmpstream.Position = 0;
			id = ToSid(tmpstream);
			
			ret += (id / 40).ToString();
			ret += ".";
			ret += (id % 40).ToString();

			while(tmpstream.Length != tmpstream.Position)
			{
				ret += ".";
				id = ToSid(tmpstream);
				ret += id.ToString();
			}

			return ret;
		}

		/// <summary>
		/// Used to decode an OctetString.
		/// </summary>
		/// <param name="memorystream">MemoryStream to decode from.</param>
		/// <returns>string</returns>
		public static string ToOctetString(MemoryStream memorystream)
		{
			string ret = "";

			ulong length = ToLength(memorystream);
			for(ulong i = 0; i < length; i++)
			{
				ret += (char)memorystream.ReadByte();
			}
			return ret;
		}

		/// <summary>
		/// Used to decode an IP Address.
		/// </summary>
		/// <param name="memorystream">MemoryStream to decode from.</param>
		/// <returns>string</returns>
		public static string ToIpAddress(MemoryStream memorystream)
		{
			string ret = "";
			bool first = true;
			
			ulong length = ToLength(memorystream);
			for(ulong i = 0; i < length; i++)
			{
				if(first)
					first = false;
				else
					ret += ".";
				ret += memorystream.ReadByte().ToString();
			}
			return ret;
		}
	}
}
