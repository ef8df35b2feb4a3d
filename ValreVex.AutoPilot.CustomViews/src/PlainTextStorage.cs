using System;
using System.IO;
using System.Xml;

namespace ValreVex.AutoPilot.CustomViews
{
	/// <summary>
	/// Storage provider that stores the charts in plain text.
	/// </summary>
	public class PlainTextStorage : CustomViewStorage
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="PlainTextStorage" /> class.
		/// </summary>
		public PlainTextStorage()
		{
		}

		/// <inheritdoc />
		public override Guid Id
		{
			get
			{
				return new Guid("{9B96C9A1-982A-4E2D-8404-7F36DC0762F1}");
			}
		}

		/// <inheritdoc />
		protected override XmlDocument ReadInternal(Stream stream)
		{
			XmlDocument result = new XmlDocument();
			result.Load(stream);
			return (result);
		}

		public override void Write(XmlDocument content, Stream stream)
		{
			// The file is the 16 bytes of Id followed by the XML. ReadInternal starts after those
			// bytes, which Load or Read have already consumed.
			byte[] id = Id.ToByteArray();
			stream.Write(id, 0, id.Length);
			content.Save(stream);
		}
	}
}
