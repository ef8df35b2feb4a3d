/*
 * Pairs a name and a MIME type with a content stream. The name and content are required, but the
 * MIME type may be null. AttachmentCollection is a plain list of attachments with no added
 * behaviour.
 */
using System;
using System.IO;
using System.Collections.Generic;
namespace Infragistics.Documents.Reports.XPS {
	
	
	internal class Attachment {
		
		private string _name;
		
		private string _mimeType;
		
		private Stream _content;
		
		public Attachment(string name, string mimeType, Stream content) {
			if (name == null) {
				throw new ArgumentNullException("name");
			}
			if (content == null) {
				throw new ArgumentNullException("content");
			}
			this._name = name;
			this._mimeType = mimeType;
			this._content = content;
		}
		
		public Stream Content {
			get {
				return this._content;
			}
		}
		
		public string MimeType {
			get {
				return this._mimeType;
			}
		}
		
		public string Name {
			get {
				return this._name;
			}
		}
	}
	
	
	internal class AttachmentCollection : List<Attachment> {
	}
}
