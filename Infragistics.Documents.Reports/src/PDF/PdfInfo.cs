namespace Infragistics.Documents.Reports.PDF
{
	using System;

	using Infragistics.Documents.Reports.PDF.Atoms;

	using String = System.String;

	/// <summary>
	/// A @<see cref="PdfInfo"/> object provides information about the document.
	/// </summary>
	internal class PdfInfo : Object, IPdfInfo
	{
		String _author;
		String _creator;
		String _producer;

		String _title;
		String _subject;
		String _keywords;

		DateTime _created;
		DateTime _modified;

		Dictionary _dictionary;

		/// <summary>
		/// Initializes a new @<see cref="PdfInfo"/>.
		/// </summary>
		public PdfInfo()
		{
			// Both dates start at construction time, so ModDate is left out unless Modified is
			// later set past Created.
			_created = DateTime.Now;
			_modified = DateTime.Now;

			_dictionary = new Dictionary();
		}

		#region IPdfInfo Members

		/// <summary>
		/// Gets and sets the author.
		/// </summary>
		public String Author
		{
			get { return _author; }
			set { _author = value; }
		}

		/// <summary>
		/// Gets and sets the created date.
		/// </summary>
		public DateTime Created
		{
			get { return _created; }
			set { _created = value; }
		}

		/// <summary>
		/// Gets and sets the creator.
		/// </summary>
		public String Creator
		{
			get { return _creator; }
			set { _creator = value; }
		}

		/// <summary>
		/// Gets and sets the keywords within document.
		/// </summary>
		public String Keywords
		{
			get	{ return _keywords; }
			set	{ _keywords = value; }
		}

		/// <summary>
		/// Gets and sets the modified date.
		/// </summary>
		public DateTime Modified
		{
			get { return _modified; }
			set	{ _modified = value; }
		}

		/// <summary>
		/// Gets and sets the producer.
		/// </summary>
		public String Producer
		{
			get { return _producer; }
			set { _producer = value; }
		}

		/// <summary>
		/// Gets and sets the subject.
		/// </summary>
		public String Subject
		{
			get { return _subject; }
			set { _subject = value; }
		}

		/// <summary>
		/// Gets and sets the title.
		/// </summary>
		public String Title
		{
			get { return _title; }
			set { _title = value; }
		}

		/// <summary>
		/// Adds a custom info's propery with its own name and value.
		/// </summary>
		/// <param name="name">is a property name.</param>
		/// <param name="value">is a property value.</param>
		public void AddProperty(String name, String value)
		{
			if (name == null)
				throw new ArgumentNullException("name");

			if (value == null)
				throw new ArgumentNullException("value");

			// Custom properties are kept apart and appended after the standard entries when
			// writing; a name that matches a standard key is added again, not replaced.
			_dictionary.Add(new Name(name), new Atoms.String(value));
		}

		#endregion

		/// <summary>
		/// Writes a <see cref="PdfInfo"/> to the provided @<see cref="Writer"/>.
		/// </summary>
		/// <param name="writer">is a @<see cref="Writer"/> to write to.</param>
		public override void Write(Writer writer)
		{
			writer.Write(_id);
			writer.Write(" 0 obj");
			writer.Write((Byte)0x0A);

			Dictionary dictionary = new Dictionary();
			dictionary.WrapBound = 1;

			// The name of the person who created the document
			if(!String.IsNullOrEmpty(_author))
				dictionary.Add(new Name("Author"),    new Atoms.String(_author));

			if(!String.IsNullOrEmpty(_creator))
				dictionary.Add(new Name("Creator"), new Atoms.String(_creator));

			if(!String.IsNullOrEmpty(_producer))
				dictionary.Add(new Name("Producer"), new Atoms.String(_producer));

			// The document's title
			if(!String.IsNullOrEmpty(_title))
				dictionary.Add(new Name("Title"),     new Atoms.String(_title));

			// The subject of the document
			if(!String.IsNullOrEmpty(_subject))
				dictionary.Add(new Name("Subject"),   new Atoms.String(_subject));

			// Keywords associated with the document
			if(!String.IsNullOrEmpty(_keywords))
				dictionary.Add(new Name("Keywords"),  new Atoms.String(_keywords));

			// The date and time the document was created
			dictionary.Add(new Name("CreationDate"), new Date(_created));

			// The date and time the document was most recently modified
			if(_modified.CompareTo(_created) > 0)
				dictionary.Add(new Name("ModDate"),   new Date(_modified));

			// User custom properies
			foreach (Dictionary.Entry entry in _dictionary)
				dictionary.Add(entry);

			dictionary.Write(writer);
			writer.Write((Byte)0x0A);
			writer.Write("endobj");
			writer.Write((Byte)0x0A);
		}
	}
}
