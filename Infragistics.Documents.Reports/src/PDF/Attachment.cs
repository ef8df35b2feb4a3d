/*
 * Writes an embedded file as a PDF stream object whose dictionary records the type, optional MIME
 * subtype, uncompressed size, final length and Flate filter. The content is compressed with the
 * document's compressor and, when the writer has an encryptor, encrypted before its length is
 * taken. AddNotify adds the file specification created in the constructor to the document.
 */
using System;
using System.IO;
using Infragistics.Documents.Reports.PDF.Atoms;
using Infragistics.Documents.Reports.Utils;
namespace Infragistics.Documents.Reports.PDF
{
    class Attachment : Object
    {
        private int _index;
        private string _name;
        private string _mimeType;
        private string _description;
        private System.IO.Stream _content;
        private FileSpecification _fs;

        public Attachment(int index, string name, string mimeType, string description, System.IO.Stream content)
        {
            if (name == null)
            {
                throw new ArgumentNullException("name");
            }
            if (content == null)
            {
                throw new ArgumentNullException("content");
            }

            _index = index;
            _name = name;
            _mimeType = mimeType;
            _description = description;
            _content = content;
            _fs = new FileSpecification(this);
        }

        public string Description
        {
            get
            {
                return _description;
            }
        }

        public FileSpecification FileSpecification
        {
            get
            {
                return _fs;
            }
        }

        public string Name
        {
            get
            {
                return _name;
            }
        }

        public string ResourceName
        {
            get
            {
                // The index is padded to four digits, so index 7 gives "Attachment0007".
                return "Attachment" + _index.ToString("d4");
            }
        }

        public override void AddNotify()
        {
            _document.Add(_fs);
        }

        public override void Write(Writer writer)
        {
            writer.Write(_id);
            writer.Write(" 0 obj");
            writer.Write((byte)0x0a);
            Dictionary dictionary = new Dictionary();
            dictionary.WrapBound = 1;
            dictionary.Add(new Name("Type"), new Name("EmbeddedFile"));
            if (!string.IsNullOrEmpty(_mimeType))
            {
                dictionary.Add(new Name("Subtype"), new Name(_mimeType));
            }
            // Rewound so the whole stream is compressed; Size below records the uncompressed
            // length.
            _content.Position = 0;
            Dictionary params0 = new Dictionary();
            params0.Add(new Name("Size"), new Integer((int)_content.Length));
            dictionary.Add(new Name("Params"), params0);
            MemoryStream content = _document.Compressor.Deflate(_content);
            Encryptor encryptor = writer.Encryptor;
            if (encryptor != null)
            {
                content.Position = 0;
                content = Cipher.Encrypt(content, encryptor.Key, encryptor.Document.Cipher);
            }
            // The source stream is dropped after use, so Write can run only once per instance.
            _content = null;
            // Length is taken after compression and encryption, so it matches the bytes written
            // between stream and endstream.
            dictionary.Add(new Name("Length"), new Long(content.Length));
            dictionary.Add(new Name("Filter"), new Name("FlateDecode"));
            dictionary.Write(writer);
            writer.Write((byte)0x0a);
            writer.Write("stream");
            writer.Write((byte)0x0d);
            writer.Write((byte)0x0a);
            writer.WriteUnchecked(content.ToArray());
            writer.Write((byte)0x0d);
            writer.Write((byte)0x0a);
            writer.Write("endstream");
            writer.Write((byte)0x0a);
            writer.Write("endobj");
            writer.Write((byte)0x0a);
        } // Write

    } // class Attachment
} // namespace
