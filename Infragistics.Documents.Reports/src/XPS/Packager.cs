/*
 * Writes named streams into one output stream as a compressed archive. Each AddItem checksums the
 * raw bytes, deflates them, writes a header with the compressed data right away, and records the
 * item's metadata and start offset. Seal is called after the last AddItem. It writes a directory
 * entry for each recorded item, then a trailer with the item count, the directory size and the
 * directory start.
 */
using System.Collections.Generic;
using Infragistics.Documents.Reports.Utils;
using System;
using System.IO;
using System.IO.Compression;
namespace Infragistics.Documents.Reports.XPS {
	
	
	internal class Packager {
		
		private Stream _stream;
		
		/// <summary>
		/// Items are kept in the order they were added so that Seal can list them again with their
		/// offsets.
		/// </summary>
		private List<Item> _items;
		
		private Checksum _checksum;
		
		/// <summary>
		/// Position just after the last item's data, which becomes the next item's offset and later
		/// the directory start. It starts at 0, so the output stream must be at position 0 before
		/// the first AddItem.
		/// </summary>
		private uint _offset;
		
		public Packager(Stream stream) {
			if (stream == null) {
				throw new ArgumentNullException("stream");
			}
			this._stream = stream;
			this._items = new List<Item>();
			this._checksum = new Checksum();
		}
		
		public void AddItem(string name, Stream data) {
			if (name == null) {
				throw new ArgumentNullException("name");
			}
			if (data == null) {
				throw new ArgumentNullException("data");
			}
			// Update reads from the current position to the end, so the data is rewound here and
			// again before the copy.
			data.Position = 0;
			this._checksum.Reset();
			this._checksum.Update(data);
			MemoryStream stream = new MemoryStream();
			byte[] dataArray = new byte[((int)(data.Length))];
			// Disposing the DeflateStream flushes the final compressed block, so the buffer is
			// read only after the using block ends.
			using (DeflateStream zip = new DeflateStream(stream, CompressionMode.Compress)) {
				data.Position = 0;
				data.Read(dataArray, 0, dataArray.Length);
				zip.Write(dataArray, 0, dataArray.Length);
			}
			dataArray = stream.ToArray();
			stream = null;
			Item item = new Item();
			item.Name = name;
			item.Size = ((uint)(data.Length));
			item.CompressedSize = ((uint)(dataArray.Length));
			item.Checksum = this._checksum.Value;
			item.DateTime = PackDateTime(DateTime.Now);
			item.Offset = this._offset;
			this._items.Add(item);
			// Header: fixed constants, packed time, checksum, compressed size, raw size, the
			// name's byte length and a zero, all little-endian. The ASCII name and the compressed
			// bytes follow.
			this.WriteUInt(67324752);
			this.WriteUShort(20);
			this.WriteUShort(0);
			this.WriteUShort(8);
			this.WriteUInt(item.DateTime);
			this.WriteUInt(item.Checksum);
			this.WriteUInt(item.CompressedSize);
			this.WriteUInt(item.Size);
			byte[] nameArray = EncodingProxy.ASCII.GetBytes(item.Name);
			this.WriteUShort(((ushort)(nameArray.Length)));
			this.WriteUShort(0);
			this._stream.Write(nameArray, 0, nameArray.Length);
			this._stream.Write(dataArray, 0, dataArray.Length);
			this._offset = ((uint)(this._stream.Position));
		}
		
		public void Seal() {
			// Each entry repeats the item's header fields, adds zero fields, and gives the offset
			// where that item's header was written.
			foreach (Item item in this._items) {
				this.WriteUInt(33639248);
				this.WriteUShort(20);
				this.WriteUShort(20);
				this.WriteUShort(0);
				this.WriteUShort(8);
				this.WriteUInt(item.DateTime);
				this.WriteUInt(item.Checksum);
				this.WriteUInt(item.CompressedSize);
				this.WriteUInt(item.Size);
				byte[] nameArray = EncodingProxy.ASCII.GetBytes(item.Name);
				this.WriteUShort(((ushort)(nameArray.Length)));
				this.WriteUShort(0);
				this.WriteUShort(0);
				this.WriteUShort(0);
				this.WriteUShort(0);
				this.WriteUInt(0);
				this.WriteUInt(item.Offset);
				this._stream.Write(nameArray, 0, nameArray.Length);
			}
			// _offset is still the position after the last item, which is where the directory
			// began, so this difference is the directory's length.
			uint trailerSize = ((uint)(this._stream.Position - this._offset));
			this.WriteUInt(101010256);
			this.WriteUShort(0);
			this.WriteUShort(0);
			// The count is written as 16 bits, so more than 65535 items wrap.
			this.WriteUShort(((ushort)(this._items.Count)));
			this.WriteUShort(((ushort)(this._items.Count)));
			this.WriteUInt(trailerSize);
			this.WriteUInt(this._offset);
			this.WriteUShort(0);
		}
		
		/// <summary>
		/// Low byte first: 0x1234 is written as 0x34 and then 0x12.
		/// </summary>
		public void WriteUShort(ushort value) {
			byte byte1 = ((byte)(value));
			byte byte2 = ((byte)(value >> 8));
			this._stream.WriteByte(byte1);
			this._stream.WriteByte(byte2);
		}
		
		/// <summary>
		/// Years since 1980 go in the top 7 bits, followed by month, day, hour and minute. Seconds
		/// are halved into the low 5 bits, so 59 seconds is stored as 29.
		/// </summary>
		private static uint PackDateTime(DateTime value) {
			return ((uint)((((((value.Year - 1980) & 127) << 25) | (value.Month << 21)) | (value.Day << 16)) | (((value.Hour << 11) | (value.Minute << 5)) | (value.Second >> 1))));
		}
		
		private void WriteUInt(uint value) {
			byte byte1 = ((byte)(value));
			byte byte2 = ((byte)(value >> 8));
			byte byte3 = ((byte)(value >> 16));
			byte byte4 = ((byte)(value >> 24));
			this._stream.WriteByte(byte1);
			this._stream.WriteByte(byte2);
			this._stream.WriteByte(byte3);
			this._stream.WriteByte(byte4);
		}
		
		
		/// <summary>
		/// The static table holds, for each byte value, the result of eight
		/// shift-and-conditional-xor steps, so Update handles one byte per lookup.
		/// </summary>
		private class Checksum {
			
			private static uint Seed;
			
			private uint _value;
			
			private static uint[] Table;
			
			static Checksum() {
				Seed = 4294967295;
				Table = new uint[256];
				for (uint n = 0; n < 256; ++n) {
					uint c = n;
					for (int k = 0; k < 8; ++k) {
						if ((c & 1) == 1) {
							c = (((((c & 4294967294) >> 1) & 2147483647) ^ 3988292384));
						}
						else {
							c = (((c & 4294967294) >> 1) & 2147483647);
						}
					}
					Table[n] = c;
				}
			}
			
			public uint Value {
				get {
					return this._value;
				}
			}
			
			/// <summary>
			/// Update continues from the current value, so Reset must come first for each new item.
			/// </summary>
			public void Reset() {
				this._value = 0;
			}
			
			public void Update(Stream stream) {
				this._value = (this._value ^ Seed);
				for (long i = stream.Position; i < stream.Length; ++i) {
					byte data = ((byte)(stream.ReadByte()));
					this._value = (Table[(this._value ^ data) & 255] ^ (this._value >> 8));
				}
				this._value = (this._value ^ Seed);
			}
		}
		
		private class Item {
			
			private string _name;
			
			private uint _size;
			
			private uint _compressedSize;
			
			private uint _checksum;
			
			private uint _dateTime;
			
			private uint _offset;
			
			public uint Checksum {
				get {
					return this._checksum;
				}
				set {
					this._checksum = value;
				}
			}
			
			public uint CompressedSize {
				get {
					return this._compressedSize;
				}
				set {
					this._compressedSize = value;
				}
			}
			
			public uint DateTime {
				get {
					return this._dateTime;
				}
				set {
					this._dateTime = value;
				}
			}
			
			public string Name {
				get {
					return this._name;
				}
				set {
					this._name = value;
				}
			}
			
			public uint Offset {
				get {
					return this._offset;
				}
				set {
					this._offset = value;
				}
			}
			
			public uint Size {
				get {
					return this._size;
				}
				set {
					this._size = value;
				}
			}
		}
	}
}
