/*
 * Represents a stream object. Its bytes collect in a MemoryStream alongside extra dictionary
 * entries. Attach moves the bytes into a FileBuffer as a length-prefixed block and frees the
 * memory, and Detach reads them back. Write deflates the bytes, encrypts them when the writer has
 * an encryptor, and adds Length and Filter. It then releases the content, so a stream is written
 * once, and only after any Detach.
 */
using System;
using System.IO;
using Infragistics.Documents.Reports.PDF;
using Infragistics.Documents.Reports.PDF.Atoms;
using Infragistics.Documents.Reports.Utils;

namespace Infragistics.Documents.Reports.PDF
{
	internal class Stream : Object
	{
		private MemoryStream		_content;
		private Dictionary	_dictionary;

		private IMarker			_marker;

		public Stream():
			base()
		{
			_content		= new MemoryStream();
			_dictionary	= new Dictionary();
		}

		public MemoryStream Content
		{
			get { return _content; }
		}

		public Dictionary Dictionary
		{
			get { return _dictionary; }
		}

		#region Methods

		public void Attach(FileBuffer fb)
		{
			if (fb != null)
			{
				// While the stream is attached, a second Attach does nothing.
				if (_marker == null)
				{
					IWriter w	= fb.GetWriter();
					byte[] b		= _content.ToArray();
					w.WriteInt(b.Length);
					w.WriteBlock(b);
					_content		= null;
					_marker		= w.Close();
				}
			}
		}

		public void Detach()
		{
			if (_marker != null)
			{
				IReader r		= _marker.FileBuffer.GetReader(_marker);
				int length	= r.ReadInt();
				byte[] b		= r.ReadBlock(length);
				_content		= new MemoryStream(b);
				_marker			= null;
			}
		}

		public void Write(Writer writer, Dictionary dictionary)
		{
			foreach (Dictionary.Entry entry in _dictionary)
				dictionary.Add(entry);

			// The stream is rewound first, since earlier writes leave the position at the end.
			_content.Position = 0;
			_content = _document.Compressor.Deflate(_content);

			Encryptor encryptor = writer.Encryptor;

			if (encryptor != null)
			{
				_content.Position = 0;
				_content = Cipher.Encrypt(_content, encryptor.Key, encryptor.Document.Cipher);
			}

			// Length is measured after compression and encryption, so it matches the bytes
			// actually written.
			dictionary.Add(new Name("Length"), new Long(_content.Length));
			dictionary.Add(new Name("Filter"), new Name("FlateDecode"));
			dictionary.Write(writer);
			writer.Write((byte)0x0a);
			writer.Write("stream");
			writer.Write((byte)0x0d);
			writer.Write((byte)0x0a);
			writer.WriteUnchecked(_content.ToArray());
			writer.Write((byte)0x0d);
			writer.Write((byte)0x0a);
			writer.Write("endstream");
			_content = null;
		}
		
		public override void Write(Writer writer)
		{
			writer.Write(_id);
			writer.Write(" 0 obj");
			writer.Write((byte)0x0a);
			
			Dictionary d = new Dictionary();
			d.WrapBound = Wrappable.NONE;
			Write(writer, d);
			
			writer.Write((byte)0x0a);
			writer.Write("endobj");
			writer.Write((byte)0x0a);
		}
		
		#endregion
	}
}
