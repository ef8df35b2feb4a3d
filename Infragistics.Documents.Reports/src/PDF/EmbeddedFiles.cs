using System.Collections.Generic;
using Infragistics.Documents.Reports.PDF.Atoms;

namespace Infragistics.Documents.Reports.PDF
{
	/// <summary>
	/// The name tree of the attached files: each attachment's resource name with its file
	/// specification.
	/// </summary>
	internal class EmbeddedFiles : Object
	{
		private List<Attachment> _attachments;

		public EmbeddedFiles(List<Attachment> attachments)
		{
			_attachments = attachments;
		}

		/// <summary>
		/// The attached files become objects of the document with this tree.
		/// </summary>
		public override void AddNotify()
		{
			foreach (Attachment attachment in _attachments)
				_document.Add(attachment);
		}

		public override void Write(Writer writer)
		{
			writer.Write(_id);
			writer.Write(" 0 obj");
			writer.Write((byte)'\n');
			Dictionary d = new Dictionary();
			d.WrapBound = 1;
			Atoms.Array names = new Atoms.Array();
			names.WrapBound = 2;
			// Name trees are sorted by key; the resource names sort in the order of attaching.
			foreach (Attachment attachment in _attachments)
			{
				names.Add(new Atoms.String(attachment.ResourceName));
				names.Add(new Reference(attachment.FileSpecification));
			}
			d.Add(new Name("Names"), names);
			d.Write(writer);
			writer.Write((byte)'\n');
			writer.Write("endobj");
			writer.Write((byte)'\n');
		}
	}

	/// <summary>
	/// The file specification of an attachment: its name, description and embedded file.
	/// </summary>
	internal class FileSpecification : Object
	{
		private Attachment _attachment;

		public FileSpecification(Attachment attachment)
		{
			_attachment = attachment;
		}

		public override void Write(Writer writer)
		{
			writer.Write(_id);
			writer.Write(" 0 obj");
			writer.Write((byte)'\n');
			Dictionary d = new Dictionary();
			d.WrapBound = 1;
			d.Add(new Name("Type"), new Name("Filespec"));
			d.Add(new Name("F"), new Atoms.String(_attachment.Name));
			d.Add(new Name("UF"), new Atoms.String(_attachment.Name));
			if (!string.IsNullOrEmpty(_attachment.Description))
				d.Add(new Name("Desc"), new Atoms.String(_attachment.Description));
			Dictionary ef = new Dictionary();
			ef.Add(new Name("F"), new Reference(_attachment));
			d.Add(new Name("EF"), ef);
			d.Write(writer);
			writer.Write((byte)'\n');
			writer.Write("endobj");
			writer.Write((byte)'\n');
		}
	}
}
