/*
 * Holds a named file attachment: its content stream plus an optional MIME type and description,
 * all read-only after construction.
 */
using System;
using System.IO;

namespace Infragistics.Documents.Reports.Report.Attachments
{
	internal class Attachment
	{
		private string _name;
		private string _mimeType;
		private string _description;
		private Stream _content;

		/// <summary>
		/// Name and content must be non-null; MIME type and description may be null, and the stream
		/// reference is stored as given.
		/// </summary>
		public Attachment(string name, string mimeType, string description, Stream content)
		{
			if (name == null)
				throw new ArgumentNullException("name");
			if (content == null)
				throw new ArgumentNullException("content");
			_name = name;
			_mimeType = mimeType;
			_description = description;
			_content = content;
		}

		public Stream Content
		{
			get
			{
				return _content;
			}
		}

		public string Description
		{
			get
			{
				return _description;
			}
		}

		public string MimeType
		{
			get
			{
				return _mimeType;
			}
		}

		public string Name
		{
			get
			{
				return _name;
			}
		}
	}
}
