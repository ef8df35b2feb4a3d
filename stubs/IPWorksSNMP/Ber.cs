// Stand-in for nsoftware IPWorksSNMP (README): the ASN.1 BER encoding and decoding that SNMP messages use.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace nsoftware.IPWorksSNMP
{
    /// <summary>One decoded BER element: its tag, its content bytes and where it lies in the message.</summary>
    internal sealed class BerElement
    {
        public byte Tag;
        public byte[] Buffer;
        public int Offset;
        public int Length;

        public byte[] Content()
        {
            byte[] res = new byte[Length];
            System.Buffer.BlockCopy(Buffer, Offset, res, 0, Length);
            return res;
        }

        /// <summary>The elements inside a constructed element (SEQUENCE, PDU).</summary>
        public List<BerElement> Children()
        {
            var res = new List<BerElement>();
            int index = Offset;
            while (index < Offset + Length)
            {
                res.Add(Ber.Read(Buffer, ref index));
            }
            return res;
        }

        public long ToInteger()
        {
            if (Length == 0 || Length > 8)
            {
                throw new IPWorksSNMPException("Bad integer length " + Length);
            }
            long value = (Buffer[Offset] & 0x80) != 0 ? -1 : 0;
            for (int i = 0; i < Length; i++)
            {
                value = (value << 8) | Buffer[Offset + i];
            }
            return value;
        }

        public ulong ToUnsigned()
        {
            ulong value = 0;
            for (int i = 0; i < Length; i++)
            {
                value = (value << 8) | Buffer[Offset + i];
            }
            return value;
        }

        public string ToOid()
        {
            var sb = new StringBuilder();
            ulong sub = 0;
            bool first = true;
            for (int i = Offset; i < Offset + Length; i++)
            {
                sub = (sub << 7) | (uint)(Buffer[i] & 0x7F);
                if ((Buffer[i] & 0x80) == 0)
                {
                    if (first)
                    {
                        ulong top = Math.Min(sub / 40, 2);
                        sb.Append(top).Append('.').Append(sub - top * 40);
                        first = false;
                    }
                    else
                    {
                        sb.Append('.').Append(sub);
                    }
                    sub = 0;
                }
            }
            return sb.ToString();
        }
    }

    /// <summary>BER (X.690) encoding of the few ASN.1 types SNMP uses.</summary>
    internal static class Ber
    {
        public const byte Integer = 0x02;
        public const byte OctetString = 0x04;
        public const byte Null = 0x05;
        public const byte ObjectId = 0x06;
        public const byte Sequence = 0x30;

        public static byte[] Tlv(byte tag, byte[] content)
        {
            var ms = new MemoryStream();
            ms.WriteByte(tag);
            WriteLength(ms, content.Length);
            ms.Write(content, 0, content.Length);
            return ms.ToArray();
        }

        public static byte[] Tlv(byte tag, params byte[][] parts)
        {
            var ms = new MemoryStream();
            foreach (byte[] part in parts)
            {
                ms.Write(part, 0, part.Length);
            }
            return Tlv(tag, ms.ToArray());
        }

        /// <summary>Size of the tag and length bytes that precede content of the given length.</summary>
        public static int HeaderSize(int contentLength)
        {
            if (contentLength < 0x80) return 2;
            int bytes = 0;
            for (int l = contentLength; l > 0; l >>= 8) bytes++;
            return 2 + bytes;
        }

        private static void WriteLength(Stream stream, int length)
        {
            if (length < 0x80)
            {
                stream.WriteByte((byte)length);
                return;
            }
            var bytes = new List<byte>();
            for (int l = length; l > 0; l >>= 8)
            {
                bytes.Insert(0, (byte)l);
            }
            stream.WriteByte((byte)(0x80 | bytes.Count));
            stream.Write(bytes.ToArray(), 0, bytes.Count);
        }

        public static byte[] EncodeInteger(long value)
        {
            var bytes = new List<byte>();
            do
            {
                bytes.Insert(0, (byte)value);
                value >>= 8;
            }
            // Stop once the remaining value is pure sign extension of the top bit written so far.
            while (!((value == 0 && (bytes[0] & 0x80) == 0) || (value == -1 && (bytes[0] & 0x80) != 0)));
            return Tlv(Integer, bytes.ToArray());
        }

        public static byte[] EncodeOctets(byte[] value)
        {
            return Tlv(OctetString, value ?? new byte[0]);
        }

        public static byte[] EncodeNull()
        {
            return new byte[] { Null, 0 };
        }

        public static byte[] EncodeOid(string oid)
        {
            string[] parts = oid.Trim().TrimStart('.').Split('.');
            if (parts.Length < 2)
            {
                throw new IPWorksSNMPException("Invalid OID: " + oid);
            }
            var subs = new List<ulong>();
            subs.Add(ulong.Parse(parts[0]) * 40 + ulong.Parse(parts[1]));
            for (int i = 2; i < parts.Length; i++)
            {
                subs.Add(ulong.Parse(parts[i]));
            }
            var ms = new MemoryStream();
            foreach (ulong sub in subs)
            {
                var groups = new List<byte>();
                ulong v = sub;
                groups.Insert(0, (byte)(v & 0x7F));
                while ((v >>= 7) != 0)
                {
                    groups.Insert(0, (byte)(0x80 | (v & 0x7F)));
                }
                ms.Write(groups.ToArray(), 0, groups.Count);
            }
            return Tlv(ObjectId, ms.ToArray());
        }

        public static BerElement Read(byte[] buffer, ref int index)
        {
            if (index + 2 > buffer.Length)
            {
                throw new IPWorksSNMPException("Truncated SNMP message");
            }
            var element = new BerElement { Buffer = buffer, Tag = buffer[index++] };
            int length = buffer[index++];
            if ((length & 0x80) != 0)
            {
                int count = length & 0x7F;
                length = 0;
                for (int i = 0; i < count; i++)
                {
                    length = (length << 8) | buffer[index++];
                }
            }
            if (length < 0 || index + length > buffer.Length)
            {
                throw new IPWorksSNMPException("Truncated SNMP message");
            }
            element.Offset = index;
            element.Length = length;
            index += length;
            return element;
        }
    }
}
