using System;
using System.IO;
using System.Text;
using System.Xml;

namespace Infragistics.Documents.Reports.XPS
{
	/// <summary>
	/// Writes one XML part of the package (UTF-8) into a memory stream.
	/// </summary>
	internal class Writer
	{
		private MemoryStream _stream;
		private XmlTextWriter _writer;

		public Writer(MemoryStream stream)
		{
			_stream = stream;
			_writer = new XmlTextWriter(stream, new UTF8Encoding(false));
		}

		public MemoryStream Stream
		{
			get { return _stream; }
		}

		public void StartDocument()
		{
			_writer.WriteStartDocument();
		}

		public void EndDocument()
		{
			_writer.WriteEndDocument();
		}

		public void StartElement(string name)
		{
			_writer.WriteStartElement(name);
		}

		public void StartElementWithNamespace(string name, string ns)
		{
			_writer.WriteStartElement(name, ns);
		}

		public void SetAttribute(string name, string value)
		{
			_writer.WriteAttributeString(name, value ?? string.Empty);
		}

		public void SetAttribute(string name, int value)
		{
			_writer.WriteAttributeString(name, value.ToString(System.Globalization.CultureInfo.InvariantCulture));
		}

		public void EndElement()
		{
			_writer.WriteEndElement();
		}

		public void WriteContent(string value)
		{
			_writer.WriteString(value ?? string.Empty);
		}

		/// <summary>
		/// Dates are written in the W3C form the core properties use.
		/// </summary>
		public void WriteContent(DateTime value)
		{
			_writer.WriteString(value.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ", System.Globalization.CultureInfo.InvariantCulture));
		}

		public void WriteComment(string text)
		{
			_writer.WriteComment(text);
		}

		public void Flush()
		{
			_writer.Flush();
		}
	}
}
